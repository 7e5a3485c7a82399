/*
 * Copies files from SourceDir to DestinationDir, either as a full recursive mirror or, from
 * SyncStartDate onward, as the top-level files plus the trend, log and batch archives dated from
 * that date up to now. Sychronize picks the mode from Complete and reports progress, failure and
 * completion through the Output, Error and Completed delegates. SychronizeThread runs it on a
 * background thread, and Stop ends that thread. Every copy goes through CopyFileEx, which maps a
 * source path to the destination by swapping the SourceDir prefix for DestinationDir. SourceDir
 * and DestinationDir must be set, with matching trailing separators, before any call.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;

namespace ZalroVik
{
    public class TDirSychronization
    {
        /// <summary>
        /// Signature shared by the three callbacks; each one is invoked only when it is non-null.
        /// </summary>
        public delegate void AddOutput(string Message);
        public string SourceDir;
        public string DestinationDir;
        public AddOutput Output;
        public AddOutput Error;
        public AddOutput Completed;
        public DateTime SyncStartDate;
        System.Threading.Thread Downloader;

        /// <summary>
        /// Default count of BATCH_n archives that Sychronize passes into SychronizeFromDate, giving
        /// BATCH_0 through BATCH_11.
        /// </summary>
        public int MaxGroup = 12;
        /// <summary>
        /// When true, Sychronize copies the whole tree; when false, it copies only records dated
        /// from SyncStartDate onward.
        /// </summary>
        public bool Complete;

        public void Sychronize()
        {
            try
            {
                // Completed and WriteSyncDate are reached only when the chosen copy finishes
                // without an exception; any exception skips them and goes to Error instead.
                if (Complete)
                    Sychronize(SourceDir, true);
                else
                    SychronizeFromDate(MaxGroup);
                AddMessage(TUtils.Lang("Eşitleme başarıyla tamamlandı", "Successfully Completed"));
                TUtils.WriteSyncDate(DestinationDir);
                if (Completed != null)
                    Completed(TUtils.Lang("Eşitleme başarıyla tamamlandı", "Successfully Completed"));
            }
            catch (Exception Ex)
            {
                AddMessage(Ex.Message);
                if (Error != null)
                    Error(Ex.Message);
            }
        }
        public void SychronizeThread()
        {
            // The thread runs the parameterless Sychronize, so SourceDir, DestinationDir and the
            // mode must be set before this call.
            Downloader = new System.Threading.Thread(Sychronize);
            Downloader.IsBackground = true;
            Downloader.Start();
        }
        public void Stop()
        {
            if (Downloader != null)
            {
                // Completed is raised with "Terminated" right after the abort, whether or not a
                // copy was still running.
                Downloader.Abort();
                if (Completed != null)
                    Completed("Terminated");
            }
        }

        public void AddMessage(string Message)
        {
            if (Output != null)
            {
                Output(Message);
            }
        }
        public string[] GetDirectories(string DirPath)
        {
            return System.IO.Directory.GetDirectories(DirPath);
        }
        public string[] GetFiles(string DirPath)
        {
            return System.IO.Directory.GetFiles(DirPath);
        }
        /// <summary>
        /// Uses exact, case-sensitive string equality, so a path built with a different separator
        /// or case from the one the directory listing returns will not match.
        /// </summary>
        public bool Exists(string Value, string[] Items)
        {
            foreach (var Item in Items)
                if (Item == Value)
                    return true;
            return false;
        }
        public void SycnhronizeGenericFile<T>(string Name, string[] Dirs, DateTime Start, DateTime End, int MAX) where T : MyGenericRecord, new()
        {
            // SourceDir + Name matches a GetDirectories entry only when SourceDir already ends in
            // a separator; when it doesn't, the whole archive is silently skipped.
            if (Exists(SourceDir + Name, Dirs))
            {
                int StartMonth, EndMonth;
                string Dir = SourceDir + Name + "/";
                string IndexDir = SourceDir + Name + "/" + "Index" + "/";
                string DataDir = SourceDir + Name + "/" + "Data" + "/";
                string[] IndexFiles = GetFiles(IndexDir);
                // Walks every month from Start to End; for example, Start in month 11 and End in
                // month 2 of the next year visits months 11 and 12 of the first year and then
                // months 1 and 2 of the second.
                for (int Year = Start.Year; Year <= End.Year; Year++)
                {
                    if (Year == Start.Year)
                        StartMonth = Start.Month;
                    else
                        StartMonth = 1;
                    if (Year == End.Year)
                        EndMonth = End.Month;
                    else
                        EndMonth = 12;
                    for (int Month = StartMonth; Month <= EndMonth; Month++)
                    {
                        // Index files are named by zero-padded year and month, so year 7 and month
                        // 3 give 000703.idx.
                        string D = IndexDir + Year.ToString("0000") + Month.ToString("00") + ".idx";
                        if (Exists(D, IndexFiles))
                        {
                            string Temp = D.Substring(SourceDir.Length);
                            Temp = DestinationDir + Temp;
                            CopyFileEx(D, Temp);
                        }
                    }
                }
                // Opens the archive that was just copied to DestinationDir + Name, so FindNo
                // locates Start in the destination's index files, not the source's.
                TGenericFile<T> File = new TGenericFile<T>();
                File.FileName = DestinationDir + Name;
                File.MAX_RECORD_COUNT = MAX;
                File.CheckData();
                File.CheckIndex();
                int No = File.FindNo(Start);
                // A negative No means no record was found for Start, so no data files are copied
                // for this archive.
                if (No > -1)
                {
                    int LDir = File.DirNo(No);
                    int LFile = File.FNo(No);
                    string[] DataDirectories = GetDirectories(DataDir);
                    for (int j = 0; j < DataDirectories.Length; j++)
                    {
                        // Data subdirectory names must be plain integers; any other name throws
                        // here, and the exception surfaces through Sychronize's Error path.
                        int Dir_ = Convert.ToInt32(DataDirectories[j].Substring(DataDir.Length));
                        if (Dir_ >= LDir)
                        {
                            string[] Files = GetFiles(DataDirectories[j]);
                            for (int i = 0; i < Files.Length; i++)
                            {
                                string A = Files[i];
                                int F = Convert.ToInt32(Path.GetFileNameWithoutExtension(A));
                                // The file-number threshold LFile is applied in every directory
                                // from LDir upward, not only in directory LDir itself.
                                if (F >= LFile)
                                {
                                    string Temp = Files[i].Substring(SourceDir.Length);
                                    Temp = DestinationDir + Temp;
                                    CopyFileEx(Files[i], Temp);
                                }
                            }
                        }
                    }
                }
            }
        }
        public void SycnhronizeTrend(DateTime Start, DateTime End)
        {
            int StartMonth, EndMonth;
            string dir = SourceDir + "TREND/";
            string[] Dirs = GetDirectories(dir);
            for (int Year = Start.Year; Year <= End.Year; Year++)
            {
                if (Year == Start.Year)
                    StartMonth = Start.Month;
                else
                    StartMonth = 1;
                if (Year == End.Year)
                    EndMonth = End.Month;
                else
                    EndMonth = 12;
                for (int Month = StartMonth; Month <= EndMonth; Month++)
                {

                    string Temp_;
                    // TRecorder.DateDirectory gives each month's folder name under TREND; months
                    // that have no folder are skipped.
                    if (Exists(dir + TRecorder.DateDirectory(Year, Month), Dirs))
                    {
                        string[] SDirs = GetDirectories(dir + TRecorder.DateDirectory(Year, Month));
                        for (int ii = 0; ii < SDirs.Length; ii++)
                        {
                            string[] Files = GetFiles(SDirs[ii]);
                            for (int j = 0; j < Files.Length; j++)
                            {
                                string File = Files[j];
                                // The first two characters of each trend file name are read as the
                                // day of the month, so a file name that does not start with a
                                // valid day throws.
                                int Day = Convert.ToInt32(Path.GetFileName(File).Substring(0, 2));
                                DateTime D = new DateTime(Year, Month, Day);
                                // Compares whole days only, so every file dated Start's day
                                // through End's day is copied, whatever the time of day in Start
                                // and End.
                                if (D.Date >= Start.Date & D <= End.Date)
                                {
                                    Temp_ = Files[j].Substring(SourceDir.Length);
                                    Temp_ = DestinationDir + Temp_;
                                    CopyFileEx(Files[j], Temp_);
                                }
                            }
                        }
                    }

                }
            }
        }
        /// <summary>
        /// The parameter shadows the MaxGroup field; Sychronize passes the field's value through.
        /// </summary>
        public void SychronizeFromDate(int MaxGroup)
        {
            DateTime Start = SyncStartDate;
            // With Sub false, this copies only the files directly in SourceDir; the dated archive
            // folders are handled selectively below.
            Sychronize(SourceDir, false);
            DateTime LogStart = Start;
            DateTime EndTime = System.DateTime.Now;
            string[] Dirs = Directory.GetDirectories(SourceDir);
            if (Exists(SourceDir + "TREND", Dirs))
            {
                SycnhronizeTrend(LogStart, EndTime);
            }
            // Each archive is opened with its own record type, and all of them use a record limit
            // of 10000.
            SycnhronizeGenericFile<TILog>("ILOG", Dirs, LogStart, EndTime, 10000);
            SycnhronizeGenericFile<TOLog>("OLOG", Dirs, LogStart, EndTime, 10000);
            SycnhronizeGenericFile<TAlarm>("DLOG", Dirs, LogStart, EndTime, 10000);
            SycnhronizeGenericFile<TAlarm>("ALARM", Dirs, LogStart, EndTime, 10000);
            SycnhronizeGenericFile<TTot>("TOTLOG", Dirs, LogStart, EndTime, 10000);
            for (int i = 0; i < MaxGroup; i++)
            {
                SycnhronizeGenericFile<TBatch>("BATCH_" + i.ToString(), Dirs, LogStart, EndTime, 10000);
            }
        }
        /// <summary>
        /// Copies the file when the destination is missing, and replaces it when the two last-write
        /// times differ; because File.Copy carries the source's last-write time over, a file that
        /// has not changed is skipped on the next run.
        /// </summary>
        public void CopyFileEx(string Source, string Dest)
        {
            try
            {
                if (!File.Exists(Dest))
                {
                    // Creates any missing parent folders first, because File.Copy does not create
                    // them.
                    Directory.CreateDirectory(Path.GetDirectoryName(Dest));
                    File.Copy(Source, Dest);
                    AddMessage(TUtils.Lang("Kopyalanıyor", "Copying") + "..." + Source);
                }
                else
                {
                    if (File.GetLastWriteTime(Source) != File.GetLastWriteTime(Dest))
                    {
                        File.Delete(Dest);
                        File.Copy(Source, Dest);
                        AddMessage(TUtils.Lang("Kopyalanıyor", "Copying") + "..." + Source);
                    }
                }
            }
            catch (Exception E)
            {
                throw E;
            }
        }
        /// <summary>
        /// With Sub true, this recurses depth-first into every subdirectory before copying the
        /// files at this level.
        /// </summary>
        public void Sychronize(string SubDir, bool Sub)
        {
            if (Sub)
            {
                string[] Dirs = Directory.GetDirectories(SubDir, "*.*");
                for (int i = 0; i < Dirs.Length; i++)
                    Sychronize(Dirs[i], true);
            }
            string[] Files = Directory.GetFiles(SubDir, "*.*");
            for (int i = 0; i < Files.Length; i++)
            {
                // Works only when every path returned by the directory listing starts with
                // SourceDir exactly.
                string Temp = Files[i].Substring(SourceDir.Length);
                Temp = DestinationDir + Temp;
                CopyFileEx(Files[i], Temp);
            }
        }

    }

}
