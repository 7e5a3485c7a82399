/*
 * Records source values into per-day binary trend files and reads them back, keeping all of its
 * state in static fields. After Init and Start, the BufferWriter thread stores each recording
 * source's value into a 600-slot-per-minute tick buffer and hands the finished minute over when
 * the tick wraps. The FileWriter thread then writes each ready minute into that minute's slot in
 * the day file, and the CleanDisk thread moves or deletes the oldest month folders when free space
 * is low. A day file is a 16-byte header followed by one record per minute, from its start minute
 * to 1439; each record is a flag int, the float samples and a CRC. InitReader followed by repeated
 * Next calls walks one time range across days through a single shared cursor, while ReadFile
 * copies raw records into a socket buffer. The shared reader and writer objects are used only
 * under FileLocker, and exceptions are collected in ErrorReports and written to disk about once a
 * second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace ZalroVik
{
    /// <summary>
    /// Every member is static, so a process has one recorder: one read cursor, one pair of I/O
    /// objects and one set of worker threads.
    /// </summary>
    public class TRecorder
    {
        public static object locker = new object();
        /// <summary>
        /// Held around every use of the shared FileRead and FileWrite objects, which are opened and
        /// closed inside each call, so the writer thread, the reader methods and ReadFile never
        /// interleave on them.
        /// </summary>
        public static object FileLocker = new object();
        public static object BufferLocker = new object();
        /// <summary>
        /// Guards ErrorReports while AddRecorderExceptionToLog appends and while
        /// ErrorLogger(string) writes the list out; readErrorFileToString takes it too.
        /// </summary>
        public static object ErrorLocker = new object();

        public static TBackupType BackupType;
        public static string BackupPath;
        /// <summary>
        /// One record's values as bytes; 2400 bytes hold 600 four-byte floats, enough for a
        /// SampleCount of up to 600.
        /// </summary>
        private static byte[] ByteBuffer;
        /// <summary>
        /// Block of whole records loaded by ReadToBuffer; its 500000 bytes set how many records one
        /// refill can hold.
        /// </summary>
        private static byte[] ReadBuffer;
        /// <summary>
        /// Staging area for CreateFile's empty records, written to disk each time it is nearly
        /// full.
        /// </summary>
        private static byte[] WriteBuffer;
        /// <summary>
        /// Reader cursor counted in records: BufferPos is the next record in ReadBuffer and
        /// BufferLength is how many ReadToBuffer loaded; equal values force a refill.
        /// </summary>
        private static int BufferPos;
        private static int BufferLength;
        /// <summary>
        /// Minute of the day (0..1439) that Next returns next; CurrentStartMinute is the first
        /// minute stored in the open day file, so their difference is the record index within that
        /// file.
        /// </summary>
        private static int CurrentMinute;
        private static int CurrentStartMinute;
        /// <summary>
        /// Sample rate read from the current day file's header; it is cast to TSampleRate to size
        /// the records.
        /// </summary>
        private static int CurrentSampleRate;
        private static TimeSpan Span;
        private static DateTime CurrentDay;
        /// <summary>
        /// Requested read range set by InitReader; Next stops once a returned minute lies after ET.
        /// </summary>
        private static DateTime ST;
        private static DateTime ET;
        private static ESource ReadedSource;
        /// <summary>
        /// Scratch buffer shared by CreateFile, which fills empty records with its reset values,
        /// and FlushChannelBuffer, which stages samples in it.
        /// </summary>
        private static TSourceBuffer SBuffer;
        private static Thread Worker;
        private static Thread Writer;
        private static Thread DiskCleaner;
        /// <summary>
        /// GSrc is the key object reused by the loops on the BufferWriter thread; FSrc is a
        /// separate one, used by FlushBuffers on the FileWriter thread.
        /// </summary>
        private static ESource GSrc;
        private static ESource FSrc;
        /// <summary>
        /// Set to -1 by Init; BufferWriter stores the minute of each tick it processes.
        /// </summary>
        private static int LastRefreshMinute;
        private static TFileIOReader FileRead;
        private static TFileIOWriter FileWrite;

        public class TErrorReport
        {
            public string Source;
            public string Definition;
            public DateTime Date;
        };

        /// <summary>
        /// Filled by AddRecorderExceptionToLog and emptied by ErrorLogger() after each write to
        /// disk.
        /// </summary>
        public static List<TErrorReport> ErrorReports = new List<TErrorReport>();

        /// <summary>
        /// Only appends to the in-memory list; nothing reaches disk until the FileWriter thread
        /// calls ErrorLogger. The definition keeps both the stack trace and the message.
        /// </summary>
        public static void AddRecorderExceptionToLog(string FunctionName, Exception E)
        {
            TErrorReport Err;

            lock (ErrorLocker)
            {
                Err = new TErrorReport();
                Err.Date = DateTime.Now;
                Err.Source = FunctionName;
                Err.Definition = "Stack Trace:" + E.StackTrace +", Message:"+E.Message;

                ErrorReports.Add(Err);
            }
        }

        /// <summary>
        /// The date argument does not change the result: every report goes to the same relative
        /// folder. ErrorLogger(string) joins this string directly to file names, so it needs the
        /// trailing slash.
        /// </summary>
        public static string ErrorLoggerFileName(DateTime D)
        {
            return "ErrorLogs/";
        }

        public static string ErrorLoggerFileName2(DateTime D)
        {
            return "ErrorLogs2/";
        }

        /// <summary>
        /// Stamps the current time into the reset file so that handleFatalError can tell how
        /// recently a reboot happened. FileMode.OpenOrCreate does not truncate, but this format
        /// always yields 19 characters, so a new stamp fully covers the old one.
        /// </summary>
        public static void WriteResetDate()
        {
            string fileName = "\\FlashDisk\\resetstamp.txt";
            FileStream F1 = new FileStream(fileName, FileMode.OpenOrCreate);
            StreamWriter sw;
            sw = new StreamWriter(F1);

            sw.Write(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"));

            sw.Close();
            F1.Close();
        }

        /// <summary>
        /// Returns true and sets D only when the file exists and its first line parses in the exact
        /// format WriteResetDate writes; otherwise D keeps the caller's value.
        /// </summary>
        public static bool ReadResetDate(ref DateTime D)
        {

            string fileName = "\\FlashDisk\\resetstamp.txt";

            if (File.Exists(fileName))
            {
                FileStream F1 = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                StreamReader sr;
                sr = new StreamReader(F1);

                try {
                    string date_string = sr.ReadLine();
                    // ParseExact throws on a null first line (an empty file) or on any other text,
                    // and the catch turns that into false.
                    D = DateTime.ParseExact(date_string, "dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
                    return true;
                }
                catch (Exception eOO)
                {
                    return false;
                }
                finally {
                    sr.Close();
                    F1.Close();
                }
            }

            return false;
        }

        /// <summary>
        /// Running total of reported errors since start. It is only ever incremented, so it counts
        /// over the whole process lifetime, not over a time window.
        /// </summary>
        private static int totalError = 0;
        /// <summary>
        /// Called about once a second by FileWriter. Example: three batches of 40 reports bring
        /// totalError to 120, and the third call, after writing and clearing that batch, triggers
        /// handleFatalError.
        /// </summary>
        public static void ErrorLogger()
        {
            try
            {
                if (ErrorReports.Count > 0)
                {
                    totalError += ErrorReports.Count;
                    DateTime N;
                    N = DateTime.Now;

                    ErrorLogger(ErrorLoggerFileName(N));

                    // Clearing after the write means each batch is written to disk once.
                    ErrorReports.Clear();

                    if (totalError > 100) {
                        handleFatalError();
                    }
                }
            }
            catch (Exception E)
            {
            }
        }

        /// <summary>
        /// Writes a fresh reset stamp and reboots. If the previous stamp is less than 60 seconds
        /// old, which means a reboot has just happened, it first waits 30 seconds, slowing down a
        /// chain of back-to-back reboots.
        /// </summary>
        public static void handleFatalError() {
            DateTime reset_date = DateTime.Now;
            bool bRead = ReadResetDate( ref reset_date );
            bool reboot_OK = true;

            if (bRead) {
                DateTime dtNow = DateTime.Now;
                // Ticks are 100 ns units, so dividing by TicksPerSecond gives whole seconds since
                // the stamp; a stamp 45 s old gives 45 and takes the 30 s wait.
                long secs = (dtNow.Ticks - reset_date.Ticks) / TimeSpan.TicksPerSecond;
                if (secs < 60) {
                    Thread.Sleep(30000);
                    reboot_OK = true;
                }
            }

            if (reboot_OK) { 
                WriteResetDate();
                // The new stamp is already on disk before the reboot call, so the next start can
                // measure the gap.
                Thread.Sleep(5000);
                TUtils.Reboot();
            }
        }

        /// <summary>
        /// Appends each line of the file to the caller's list, in order; a missing file leaves the
        /// list as it was. Taking ErrorLocker keeps ErrorLogger(string) from rewriting the file
        /// while it is read.
        /// </summary>
        public static void readErrorFileToString(List<string> sw, string fileName) {
            lock (ErrorLocker) {
                if (File.Exists(fileName)) {
                    using (StreamReader sr = new StreamReader(fileName)) {
                        String line;
                        while ((line = sr.ReadLine()) != null) {
                            sw.Add( line );
                        }
                        sr.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Writes pending reports to error.txt under the given folder prefix. The prefix is
        /// concatenated, not combined with Path, so it must end with a separator.
        /// </summary>
        public static void ErrorLogger(String dirName)
        {
            lock (ErrorLocker)
            {
                // For "ErrorLogs/", GetDirectoryName yields "ErrorLogs", so the check looks at the
                // folder itself.
                if (!Directory.Exists(Path.GetDirectoryName(dirName)))
                {
                    Directory.CreateDirectory(dirName);
                }

                string S;
                string S2;
                StreamWriter sw;

                S = dirName + "error.txt";
                S2 = dirName + "backup_error.txt";

                // Rotation: once error.txt exceeds 32768 bytes it replaces backup_error.txt and a
                // new file is started, so the two files together stay near twice that size plus
                // one batch.
                if (File.Exists(S))
                {
                    if (TUtils.FileSize(S) > 32768)
                    {
                        File.Copy(S, S2, true);
                        File.Delete(S);
                    }
                }

                if (File.Exists(S))
                {
                    sw = File.AppendText(S);
                }
                else
                {
                    sw = File.CreateText(S);
                }

                // Consecutive reports from the same source are collapsed, and only the first of
                // each run is written. Example: sources A, A, B, A produce three entries: A, B, A.
                string last_source = "";
                for (int i = 0; i < ErrorReports.Count; i++)
                {
                    if (last_source != ErrorReports[i].Source)
                    {
                        sw.WriteLine("Date:" + ErrorReports[i].Date.ToString("dd/MM/yy HH:mm:ss"));
                        sw.WriteLine("Source:" + ErrorReports[i].Source);
                        sw.WriteLine("Definition:" + ErrorReports[i].Definition);
                        sw.WriteLine("************************************************************");
                    }
                    last_source = ErrorReports[i].Source;
                }
                sw.Close();
            }
        }

        /// <summary>
        /// Loads the next run of records for the reader into ReadBuffer, starting at CurrentMinute
        /// of CurrentDay, and resets BufferPos. Returns false at the end of the range or on a read
        /// error.
        /// </summary>
        public static bool ReadToBuffer()
        {
            int RC = RecordPlusCRCLength((TSampleRate)CurrentSampleRate);
            // MC is the number of whole records that fit in ReadBuffer; with 248-byte records it
            // is 500000 / 248 = 2016, more than a full day, so one refill usually covers a day.
            int MC = 500000 / RC;

            int FillCount;
            // Before the last day the rest of the day is wanted; on the last day only minutes up
            // to ET's minute, inclusive. Example: ET at 10:30 and CurrentMinute 600 give 630 - 600
            // + 1 = 31 records.
            if (CurrentDay < ET.Date)
            {
                FillCount = 1440 - CurrentMinute;
            }
            else
            {
                FillCount = ((ET.Hour * 60) + ET.Minute) - CurrentMinute + 1;
            }

            // Nothing is left today, so step forward day by day from minute 0 until a valid file
            // is found or the day passes ET; FindInFile also reloads CurrentSampleRate and
            // CurrentStartMinute for the new file.
            if (FillCount <= 0)
            {
                do
                {
                    CurrentDay = CurrentDay.AddDays(1);
                    CurrentMinute = 0;
                } while (!FindInFile(ReadedSource, CurrentDay, CurrentMinute) && (CurrentDay < ET));

                // The recursive call recomputes FillCount and MC with the new day's sample rate.
                if (CurrentDay < ET)
                    return ReadToBuffer();
                else
                    return false;
            }

            int Count;
            if (FillCount > MC)
                Count = MC;
            else
                Count = FillCount;

            string FileName;

            lock (FileLocker)
            {
                FileName = TRecorder.FileName(TUtils.ArchivePath(), ReadedSource, CurrentDay);

                try
                {
                    FileRead.Open(FileName);
                    // The record for CurrentMinute sits after the 16-byte header at index
                    // CurrentMinute - CurrentStartMinute. Example: start minute 480, current
                    // minute 500 and 248-byte records give offset 16 + 248 * 20 = 4976.
                    FileRead.Seek(HeaderLength() + RecordPlusCRCLength((TSampleRate)CurrentSampleRate) * (CurrentMinute - CurrentStartMinute));
                    FileRead.Read(ReadBuffer, Count * RecordPlusCRCLength((TSampleRate)CurrentSampleRate));

                    // The counts are set only after a successful read, so a failure leaves the old
                    // cursor values in place.
                    BufferLength = Count;
                    BufferPos = 0;
                }
                catch (Exception E)
                {
                    AddRecorderExceptionToLog("ReadToBuffer", E);
                    return false;
                }
                finally
                {
                    FileRead.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Returns one minute's record: its samples in Data (which must hold SampleCount floats),
        /// its time in Date, its rate in SR, and in OK whether it held valid data. Returns false
        /// when the range is used up, the minute lies beyond ET, or an error occurs.
        /// </summary>
        public static bool Next(float[] Data, ref DateTime Date, ref TSampleRate SR, ref bool OK)
        {
            int i;
            int ValueLength;
            int CRCValue;
            int BufCRC;

            try
            {
                // The buffer is used up, so refill and retry; the recursive call reads the first
                // record of the new block.
                if (BufferPos >= BufferLength)
                {
                    if (ReadToBuffer())
                        return Next(Data, ref Date, ref SR, ref OK);
                    else
                        return false;
                }

                // Each record starts with an int flag: CreateFile writes 0 for minutes never
                // filled, and the flush methods write 1.
                int RecordPos = BitConverter.ToInt32(ReadBuffer, BufferPos * RecordPlusCRCLength((TSampleRate)CurrentSampleRate));
                // Empty minute: OK is false and Data is left unchanged, but the cursor still
                // advances below, so the caller receives every minute of the range.
                if (RecordPos == 0)
                {
                    OK = false;
                }
                else
                {
                    ValueLength = SampleCount((TSampleRate)CurrentSampleRate);
                    for (i = 0; i < ValueLength; i++)
                    {
                        // Samples follow the 4-byte flag; sample i sits at record start + 4 + i *
                        // 4.
                        Data[i] = BitConverter.ToSingle(ReadBuffer, BufferPos * RecordPlusCRCLength((TSampleRate)CurrentSampleRate) + i * 4 + 4);
                    }

                    // The stored CRC follows the samples and covers only the sample bytes,
                    // matching how the flush methods compute it with ArraySubCRC.
                    CRCValue = BitConverter.ToInt32(ReadBuffer, BufferPos * RecordPlusCRCLength((TSampleRate)CurrentSampleRate) + RecordLength((TSampleRate)CurrentSampleRate) + 4);
                    BufCRC = TUtils.ArraySubCRC(ReadBuffer, BufferPos * RecordPlusCRCLength((TSampleRate)CurrentSampleRate) + 4, RecordLength((TSampleRate)CurrentSampleRate));
                    if (CRCValue != BufCRC)
                    {
                        OK = false;
                    }
                    else
                    {
                        OK = true;
                    }
                }

                SR = (TSampleRate)CurrentSampleRate;
                // Date is taken before the minute advances, so it names the record just decoded.
                Date = CurrentDay.AddMinutes(CurrentMinute);

                BufferPos++;
                CurrentMinute++;

                // The record past ET is still decoded into Data, but false tells the caller to
                // stop.
                if (Date > ET)
                    return false;
                else
                    return true;
            }
            catch (Exception E)
            {
                AddRecorderExceptionToLog("Next", E);
                return false;
            }
        }

        /// <summary>
        /// Positions the single reader cursor for source Src between S and E, and must run before
        /// Next. It searches from S's date to E's date for the first day with a valid file; only on
        /// S's own date does the search start at S's minute, and later days start at minute 0.
        /// Returns false if no such file exists.
        /// </summary>
        public static bool InitReader(ESource Src, DateTime S, DateTime E)
        {
            // Zeroing both makes the first Next call ReadToBuffer.
            BufferPos = 0;
            BufferLength = 0;

            ReadedSource = Src;
            ST = S;
            ET = E;

            CurrentMinute = ST.Hour * 60 + ST.Minute;

            DateTime DS;
            DateTime DE;
            TimeSpan IntervalSpan;

            DS = new DateTime(ST.Year, ST.Month, ST.Day);
            DE = new DateTime(ET.Year, ET.Month, ET.Day);
            IntervalSpan = new TimeSpan(1, 0, 0, 0);

            for (DateTime i = DS; i <= DE; i += IntervalSpan)
            {
                if (FindInFile(Src, i, CurrentMinute))
                {
                    CurrentDay = i;
                    return true;
                }
                else
                {
                    // Days after the first are searched from their beginning.
                    CurrentMinute = 0;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks that the day file exists and has a valid header and size, then loads its start
        /// minute and rate into the reader state. CurrentMinute becomes the later of the wanted
        /// minute and the file's start minute, since earlier minutes have no record. Example:
        /// wanted 300 and a file starting at 480 give 480.
        /// </summary>
        public static bool FindInFile(ESource S, DateTime T, int Minute)
        {
            string FileName = TRecorder.FileName(TUtils.ArchivePath(), S, T);

            int StartMinute = 0;
            // Reset first, because CheckFile sets the rate only on success; a failed check leaves
            // 0 rather than the previous file's rate.
            CurrentSampleRate = 0;

            if (!TRecorder.CheckFile(S, T, ref StartMinute, ref CurrentSampleRate, TUtils.ArchivePath()))
                return false;

            if (Minute > StartMinute)
                CurrentMinute = Minute;
            else
                CurrentMinute = StartMinute;

            CurrentStartMinute = StartMinute;

            return true;
        }

        /// <summary>
        /// Must run before Start and before any reader or writer method, since those use the I/O
        /// objects and buffers created here.
        /// </summary>
        public static void Init()
        {
            FileRead = new TFileIOReader();
            FileWrite = new TFileIOWriter();

            ByteBuffer = new byte[2400];
            ReadBuffer = new byte[500000];
            WriteBuffer = new byte[500000];

            SBuffer = new TSourceBuffer();
            SBuffer.CreateBuffers();

            LastRefreshMinute = -1;

            GSrc = new ESource();
            FSrc = new ESource();
            Span = new TimeSpan();
        }

        /// <summary>
        /// Launches the three worker threads; as background threads they do not keep the process
        /// alive.
        /// </summary>
        public static void Start()
        {
            Worker = new Thread(BufferWriter);
            Worker.IsBackground = true;
            Worker.Priority = ThreadPriority.AboveNormal;

            Writer = new Thread(FileWriter);
            Writer.IsBackground = true;
            Writer.Priority = ThreadPriority.Normal;

            DiskCleaner = new Thread(CleanDisk);
            DiskCleaner.IsBackground = true;
            DiskCleaner.Priority = ThreadPriority.Normal;
            DiskCleaner.Start();

            Worker.Start();
            Writer.Start();
        }

        /// <summary>
        /// Once a minute, while the free space available to the caller is under 1 GiB, removes the
        /// oldest numeric month folder under TREND, at most 10 folders per pass. With flood backup
        /// and a backup path set, the folder is moved into the backup's Archive folder; otherwise,
        /// or if the move fails, it is deleted. Exceptions are caught, so the loop keeps running.
        /// </summary>
        public static void CleanDisk()
        {
            while (true)
            {
                try
                {
                    ulong CSpace = 1024 * 1024 * 1024;
                    ulong cFa = 0;
                    ulong cF = 0;
                    ulong tF = 0;
                    int DiskInf = 0;
                    // Disk info is read again after every removal, so the loop stops as soon as
                    // space is back above the limit; GetDiskInf must return a positive value for
                    // the loop to run at all.
                    while ((TUtils.GetDiskInf(ref cFa, ref cF, ref tF) > 0) && (cFa < CSpace) && (DiskInf < 10))
                    {
                        DiskInf++;

                        String archive_path = TUtils.ArchivePath() + "TREND/";
                        String[] fa = Directory.GetDirectories(archive_path);
                        if (fa.Length > 0)
                        {
                            int i = 0;
                            // Folders whose name is not numeric are skipped; if none is numeric,
                            // nothing is removed in this pass.
                            while ((i < fa.Length) && !TUtils.IsNumeric(fa[i].Substring(archive_path.Length)))
                                i++;
                            if (i >= fa.Length)
                                break;

                            // Month folders are named YYYYMM by DateDirectory, so the smallest
                            // number is the oldest month.
                            int min_date = Convert.ToInt32(fa[i].Substring(archive_path.Length));
                            int min_index = i;
                            for (int j = i + 1; j < fa.Length; j++)
                            {
                                if (TUtils.IsNumeric(fa[j].Substring(archive_path.Length)))
                                    if (min_date > Convert.ToInt32(fa[j].Substring(archive_path.Length)))
                                    {
                                        min_date = Convert.ToInt32(fa[j].Substring(archive_path.Length));
                                        min_index = j;
                                    }
                            }

                            bool bDone = false;
                            try
                            {
                                if (BackupType == TBackupType.buFlood && BackupPath != "")
                                {
                                    String BackupArchivePath = BackupPath + "/Archive/";
                                    if (!Directory.Exists(Path.GetDirectoryName(BackupArchivePath)))
                                        Directory.CreateDirectory(Path.GetDirectoryName(BackupArchivePath));
                                    Directory.Move(fa[min_index], BackupArchivePath + fa[min_index].Substring(archive_path.Length));
                                    bDone = true;
                                }
                            }
                            catch (Exception E)
                            {
                            }

                            // Deletion happens only when the move did not succeed, so a folder is
                            // never both moved and deleted.
                            if (!bDone)
                            {
                                try
                                {
                                    Directory.Delete(fa[min_index], true);
                                }
                                catch (Exception E) { }
                            }
                        }
                    }
                }
                catch (Exception E)
                {
                }
                Thread.Sleep(60 * 1000);
            }
        }

        /// <summary>
        /// Loops every 100 ms: it signals watchdog slot 0, flushes any ready channel buffers, and
        /// writes the error log on every 10th pass.
        /// </summary>
        private static void FileWriter()
        {
            int lCounter = 0;
            TWatchdog.FlagCounter[0] = 0;
            while (true)
            {
                TWatchdog.watchdogFlags[0] = true;

                // Cycles 1..9, 0, so the error log is written every tenth pass, about once a
                // second plus the time the flushes take.
                lCounter = (lCounter + 1) % 10;
                
                Thread.Sleep(100);
                FlushBuffers();

                if (lCounter == 0)
                    ErrorLogger();
            }
        }

        /// <summary>
        /// Sampling clock. After a 5 s start delay it polls every 10 ms and turns wall time into a
        /// tick from 0 to 599 per minute (second * 10 + tenths), counting tenths with
        /// Environment.TickCount from the last change of the second.
        /// </summary>
        private static void BufferWriter()
        {
            while (true)
            {
                int lLastSecond = -1;

                int NewTick;
                int lCount = 0;
                int lOldTick = -1;

                bool bActive = false;

                Thread.Sleep(5000);

                while (true)
                {
                    Thread.Sleep(10);

                    DateTime lNow = DateTime.Now;

                    // Start-up sync: note the current second, wait until it changes, and take
                    // TickCount at that boundary, so tenths are counted from a real second edge.
                    if (bActive == false)
                    {
                        if (lLastSecond == -1)
                        {
                            lLastSecond = lNow.Second;
                        }
                        else { 
                            NewTick = lNow.Second;
                        
                            if (NewTick == lLastSecond)
                                continue;
                        
                            bActive = true;
                            lCount = Environment.TickCount;
                            lLastSecond = NewTick;
                        }
                        continue;
                    }

                    NewTick = lNow.Second;

                    // A new second resets the TickCount base; this pass produces no tick, and the
                    // next pass starts the second at tenth 0.
                    if (NewTick != lLastSecond)
                    {
                        lCount = Environment.TickCount;
                        lLastSecond = NewTick;
                        continue;
                    }
                    
                    // Milliseconds since the second began, divided by 100 and capped at 9, so a
                    // long second cannot spill into the next second's tick. Example: second 42 and
                    // 730 ms give 42 * 10 + 7 = 427.
                    int curLocalCount = (Environment.TickCount - lCount)/100;
                    if (curLocalCount >= 10)
                        curLocalCount = 9;

                    NewTick = NewTick * 10 + curLocalCount;

                    // Only a changed tick is processed, so 10 ms polling writes each slot once.
                    if (NewTick != lOldTick)
                    {
                        // A smaller tick means the minute has wrapped (for example from 599 to 0):
                        // the minute that just ended is handed over with its start time, then the
                        // buffers are reset for the new minute.
                        if (NewTick < lOldTick)
                        {
                            // From here on lNow holds the time one minute earlier, and that is the
                            // value passed to SetBuffers and stored in LastRefreshMinute for this
                            // tick.
                            lNow = DateTime.Now.AddMinutes(-1);
                            DateTime lOneMinuteBefore = new DateTime( lNow.Year, lNow.Month, lNow.Day, lNow.Hour, lNow.Minute, 0 );
                            TransferBuffers(lOneMinuteBefore);
                            ResetBuffers();
                        }

                        SetBuffers(NewTick, lNow);
                    
                        lOldTick = NewTick;
                        LastRefreshMinute = lNow.Minute;
                    }
                }
                
            }
        }

        /// <summary>
        /// Writes the current value of every recording source into tick slot NewTick of its buffer.
        /// Digital groups store the group's combined value for each member, and other groups store
        /// the source's PV. Ticks skipped since the last write are back-filled with the same value.
        /// Any exception is logged and returns false, ending the pass partway.
        /// </summary>
        public static bool SetBuffers(int NewTick, DateTime SetDate)
        {
            try
            {
                for (int b = 0; b < TSourceManager.SourceGroups.GetLength(1); b++)
                {
                    // n runs over the first index of SourceGroups, 25 values cast to TSourceType,
                    // and b over the group number.
                    for (int n = 0; n < 25; n++)
                    {
                        TSourceGroup sourceGroup = TSourceManager.SourceGroups[n, b];
                        if ((sourceGroup != null) && (sourceGroup.Sources != null) && (sourceGroup.Exist))
                        {
                            for (int i = 0; i < sourceGroup.Sources.Length; i++)
                            {
                                GSrc.Set((TSourceType)n, b, i);
                                TSource source = TSourceManager.Source(GSrc);

                                if ((source != null) && (source.Recording == TOnOff.opON))
                                {
                                    // Buffers are created the first time a source is recorded.
                                    if (sourceGroup.Buffers[i].Created == false)
                                    {
                                        sourceGroup.Buffers[i].CreateBuffers();
                                    }


                                    float Val;

                                    if (sourceGroup.DAType == TDAType.srcDIGITAL)
                                    {
                                        Val = (float)TSourceManager.GroupDigitalPV(sourceGroup);
                                    }
                                    else
                                    {
                                        Val = (float)source.PV;
                                    }

                                    // Back-fill: with LastSet 12 and NewTick 15, slots 13 and 14
                                    // get Val before slot 15 does. The fill runs only when LastSet
                                    // is above -10.
                                    if (sourceGroup.Buffers[i].LastSet > -10)
                                    {
                                        for (int j = sourceGroup.Buffers[i].LastSet + 1; j < NewTick; j++)
                                        {
                                            sourceGroup.Buffers[i].SetValue(j, Val, SetDate);
                                        }
                                    }

                                    sourceGroup.Buffers[i].SetValue(NewTick, Val, SetDate);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception E)
            {
                AddRecorderExceptionToLog("SetBuffers",E);
                return false;
            }


            return true;
        }

        /// <summary>
        /// Returns false instead of throwing when the folder cannot be created; CreateFile ignores
        /// the result.
        /// </summary>
        public static bool CreateDirectory(string MainPath, ESource S, DateTime T)
        {
            try
            {
                if (!Directory.Exists(DirectoryName(MainPath, S, T)))
                {
                    Directory.CreateDirectory(DirectoryName(MainPath, S, T));
                }

                return true;
            }
            catch (Exception E)
            {
                return false;
            }
        }

        /// <summary>
        /// Parses a file name made of tokens separated by underscores or dots: a type word, a
        /// channel number and three date numbers. C or S give the date as day, month, year; CHANNEL
        /// or SLOT as year, month, day. Example: C_3_DD_MM_YYYY.dat sets CNo to 3 and D to that
        /// day. Returns false for any other type word, a non-numeric token, or fewer than four
        /// numbers.
        /// </summary>
        public static bool FindDate(string FileName, ref DateTime D, ref int CNo)
        {
            int Y;
            int M;
            int B;
            int A;
            int PointCount;
            int TypeCount;
            int TypeValue;
            int DNo;
            string ST;
            bool bValueReading;
            int i;

            Y = 0;
            M = 0;
            B = 0;
            A = 0;
            TypeValue = 0;
            PointCount = -1;
            ST = "";
            bValueReading = false;

            i = 0;
            while (i < FileName.Length)
            {
                // A token ends only at a separator, so the fourth number must be followed by '_'
                // or '.'; a name without an extension stops one token short and returns false.
                if ((FileName.Substring(i, 1) != "_") && (FileName.Substring(i, 1) != "."))
                {
                    ST += FileName.Substring(i, 1);
                    bValueReading = true;
                }
                else
                {
                    if (bValueReading)
                    {
                        bValueReading = false;
                        // PointCount counts finished tokens and starts at -1, so the first token
                        // is number 0; repeated separators end no new token because bValueReading
                        // is then false.
                        PointCount++;

                        if (PointCount == 0)
                        {
                            if (ST == "C")
                                TypeValue = 2;
                            else if (ST == "S")
                                TypeValue = 2;
                            else if (ST == "CHANNEL")
                                TypeValue = 1;
                            else if (ST == "SLOT")
                                TypeValue = 1;
                            else
                                return false;
                            ST = "";
                        }
                        else
                        {
                            if (!TUtils.IsNumeric(ST))
                                return false;

                            int Val = Convert.ToInt32(ST);

                            switch (PointCount)
                            {
                                case 1:
                                    CNo = Val;
                                    break;
                                case 2:
                                    B = Val;
                                    break;
                                case 3:
                                    M = Val;
                                    break;
                                case 4:
                                    A = Val;
                                    // An invalid day or month makes the DateTime constructor
                                    // throw, and the exception reaches the caller.
                                    if (TypeValue == 1)
                                        D = new DateTime(B, M, A);
                                    else if (TypeValue == 2)
                                        D = new DateTime(A, M, B);
                                    return true;
                            }
                            ST = "";
                        }
                    }
                }
                i++;
            }

            return false;
        }

        /// <summary>
        /// Month folder name YYYYMM; the fixed width keeps numeric order and text order the same,
        /// which CleanDisk and FindOldestRecordDate rely on.
        /// </summary>
        public static string DateDirectory(int Year, int Month)
        {
            return Year.ToString("0000") + Month.ToString("00");
        }
        /// <summary>
        /// Path layout: MainPath + TREND/YYYYMM/ + SNo + DirName() + two-digit channel + /. Digital
        /// input sources always use channel 00, so one folder holds their whole group.
        /// </summary>
        public static string DirectoryName(string MainPath, ESource S, DateTime T)
        {
            int i = S.CNo;

            if (S.Type == TSourceType.srcDIN)
                i = 0;

            return MainPath + "TREND/" + DateDirectory(T.Year, T.Month) + "/" + S.SNo.ToString("0") + S.DirName() + i.ToString("00") + "/";
        }
        /// <summary>
        /// Day file named DDMMYYYY.dat inside the source's month folder; FindOldestRecordDate sorts
        /// these by their first two characters, the day.
        /// </summary>
        public static string FileName(string MainPath, ESource S, DateTime T)
        {
            return DirectoryName(MainPath, S, T) + T.Day.ToString("00") + T.Month.ToString("00") + T.Year.ToString("0000") + ".dat";
        }

        /// <summary>
        /// Samples stored per minute record: 600, which equals the 0..599 tick slots BufferWriter
        /// fills per minute, divided by GetInterval(S). An interval of 10 gives 60 samples.
        /// </summary>
        public static int SampleCount(TSampleRate S)
        {
            return 600 / TUtils.GetInterval(S);
        }

        /// <summary>
        /// Four bytes per float sample, so 60 samples give 240 bytes.
        /// </summary>
        public static int RecordLength(TSampleRate S)
        {
            return SampleCount(S) * 4;
        }

        /// <summary>
        /// Adds the leading flag int and the trailing CRC int: 240 + 8 = 248 bytes.
        /// </summary>
        public static int RecordPlusCRCLength(TSampleRate S)
        {
            return RecordLength(S) + 2 * Marshal.SizeOf(typeof(int));
        }

        /// <summary>
        /// Four ints: start minute, start minute + 99, sample rate, sample rate + 99.
        /// </summary>
        public static int HeaderLength()
        {
            return Marshal.SizeOf(typeof(int)) * 4;
        }

        /// <summary>
        /// True only when disk info is available and the free space for the caller exceeds ten
        /// full-day files at the s100ms rate, rounded up to 512-byte blocks. Example: 1000-byte
        /// records give 1,440,000 bytes, which becomes 2813 * 512 = 1,440,256; the rounding adds a
        /// block even for an exact multiple.
        /// </summary>
        public static bool CheckSpace()
        {
            ulong DwFreeBytesAvailableToCaller = 0;
            ulong DwTotalNumberOfBytes = 0;
            ulong DwTotalNumberOfFreeBytes = 0;
            int Info;

            Info = TUtils.GetDiskInf(ref DwFreeBytesAvailableToCaller, ref DwTotalNumberOfBytes, ref DwTotalNumberOfFreeBytes);
            if (Info > 0)
            {
                ulong MinSize = (ulong)RecordPlusCRCLength(TSampleRate.s100ms) * 1440;
                MinSize = (MinSize / 512 + 1) * 512;
                if (DwFreeBytesAvailableToCaller > 10 * MinSize)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Creates, or replaces, the day file for S, with a header and empty records from T's
        /// minute through 1439. The records carry flag 0, the reset buffer values and a CRC, so
        /// readers see them as missing data and later flushes overwrite the slots in place. Returns
        /// false when free space is short or writing fails.
        /// </summary>
        public static bool CreateFile(ESource S, DateTime T, string MainPath)
        {
            try
            {
                CreateDirectory(MainPath, S, T);

                TSource SC = TSourceManager.Source(S);

                if (!CheckSpace())
                    return false;

                string FileName = TRecorder.FileName(MainPath, S, T);

                lock (FileLocker)
                {
                    try
                    {
                        
                        // An existing file for that day is deleted, so data already recorded in it
                        // is lost.
                        if (File.Exists(FileName))
                            File.Delete(FileName);
                        FileWrite.Open(FileName);

                        // The file starts at T's minute, not at midnight; a file created at 08:00
                        // holds records for minutes 480 to 1439.
                        int StartMinute = T.Hour * 60 + T.Minute;
                        FileWrite.WriteInt(StartMinute);
                        FileWrite.WriteInt(StartMinute + 99);
                        FileWrite.WriteInt((int)SC.SampleRate);
                        FileWrite.WriteInt((int)SC.SampleRate + 99);

                        SBuffer.ResetValues();
                        int ValueLength = SampleCount(SC.SampleRate);

                        int CRCValue = 0;
                        TUtils.ConvertToByteArray(SBuffer.Buffer, ByteBuffer, ValueLength);
                        // This local BufferPos is a byte offset in WriteBuffer and hides the
                        // static reader field of the same name.
                        int BufferPos = 0;

                        byte[] IBuf = new byte[4];

                        // Fill Records
                        for (int i = StartMinute; i < 1440; i++)
                        {
                            // CRCValue stays 0 and is written as the record's flag, marking the
                            // minute as not yet recorded.
                            IBuf = System.BitConverter.GetBytes(CRCValue);
                            TUtils.CopyByteArray(WriteBuffer, BufferPos, IBuf, 0, 4);
                            BufferPos += 4;

                            TUtils.CopyByteArray(WriteBuffer, BufferPos, ByteBuffer, 0, RecordLength(SC.SampleRate));
                            BufferPos += RecordLength(SC.SampleRate);

                            // The empty-record CRC uses ArrayCRC over all of ByteBuffer, not
                            // ArraySubCRC over the record bytes as the flushes do; Next does not
                            // check it because the flag is 0.
                            IBuf = System.BitConverter.GetBytes(TUtils.ArrayCRC(ByteBuffer));
                            TUtils.CopyByteArray(WriteBuffer, BufferPos, IBuf, 0, 4);
                            BufferPos += 4;

                            // Write out the staged bytes when the next record would not fit in the
                            // 500000-byte staging buffer.
                            if ((BufferPos + RecordLength(SC.SampleRate) + 2 * 4) > (500000))
                            {
                                FileWrite.Write(WriteBuffer, BufferPos);
                                BufferPos = 0;
                            }
                        }
                        if (BufferPos > 0)
                        {
                            FileWrite.Write(WriteBuffer, BufferPos);
                        }
                    }
                    catch (Exception E)
                    {
                        AddRecorderExceptionToLog("CreateFile", E);
                        return false;
                    }
                    finally
                    {
                        FileWrite.Close();
                    }
                }
                return true;
            }
            catch (Exception E)
            {
                AddRecorderExceptionToLog("CreateFile", E);
                return false;
            }
        }

        /// <summary>
        /// Exact size of a valid day file. Example: start minute 480 and 248-byte records give 16 +
        /// 960 * 248 = 238,096 bytes.
        /// </summary>
        public static int FileSize(int Start, TSampleRate S)
        {
            return HeaderLength() + (1440 - Start) * (RecordPlusCRCLength((TSampleRate)S));
        }

        /// <summary>
        /// Validates a day file and returns its start minute and rate through SM and SR, which
        /// change only on success. A file fails when it is missing, when either header pair does
        /// not differ by 99, or when its length differs from FileSize; any exception also yields
        /// false.
        /// </summary>
        public static bool CheckFile(ESource S, DateTime T, ref int SM, ref int SR, string MainPath)
        {
            try
            {
                string FileName = TRecorder.FileName(MainPath, S, T);

                if (!File.Exists(FileName))
                    return false;

                lock (FileLocker)
                {
                    try
                    {
                        FileRead.Open(FileName);
                    
                        int StartMinute1 = 0;
                        FileRead.ReadInt(ref StartMinute1);

                        int EndMinute1 = 0;
                        FileRead.ReadInt(ref EndMinute1);

                        // A header whose pairs do not match is rejected before the size check.
                        if ((StartMinute1 + 99) != EndMinute1)
                            return false;

                        int SampleRate1 = 0;
                        FileRead.ReadInt(ref SampleRate1);

                        int SampleRate2 = 0;
                        FileRead.ReadInt(ref SampleRate2);

                        if ((SampleRate1 + 99) != SampleRate2)
                            return false;

                        // On a size mismatch the file counts as invalid, and the flush methods
                        // then recreate it through CreateFile.
                        if ((int)FileRead.Size() != TRecorder.FileSize(StartMinute1, (TSampleRate)SampleRate1))
                            return false;
                    
                        SM = StartMinute1;
                        SR = SampleRate1;
                   
                        return true;
                        
                    }
                    catch (Exception E)
                    {
                        AddRecorderExceptionToLog("CheckFile", E);
                        return false;
                    }
                    finally
                    {
                        FileRead.Close();
                    }
                }

            }
            catch (Exception E)
            {
                return false;
            }
        }


        /// <summary>
        /// Drops entries whose field at Start, Digit characters long, does not convert to an int,
        /// then sorts the rest in ascending order of that number with an exchange sort.
        /// </summary>
        public static void Sort(ref List<String> V, int Start, int Digit)
        {
            if (V.Count == 0)
                return;

            int i = 0;
            do
            {
                try {
                    int DigitValue = Convert.ToInt32(V[i].Substring(Start, Digit));
                } catch (Exception eOO) {
                    // After a removal, i is stepped back so the loop checks the entry that has
                    // moved into position i.
                    V.RemoveAt( i );
                    i--;
                }
                i++;
            } while (i < V.Count);

            // Swaps whenever a later entry is smaller, so after pass i position i holds the
            // smallest of the remaining entries.
            for (i = 0; i < V.Count; i++)
            {
                for (int j = i + 1; j < V.Count; j++)
                {
                    if (Convert.ToInt32(V[j].Substring(Start, Digit)) < Convert.ToInt32(V[i].Substring(Start, Digit)))
                    {
                        String T = V[i];
                        V[i] = V[j];
                        V[j] = T;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the earliest day with a file for source S. It walks month folders oldest first
        /// and, in the first one that holds the source's folder with files, takes the lowest day
        /// number. Returns false if none is found; D is set only on success.
        /// </summary>
        public static bool FindOldestRecordDate(ESource S, ref DateTime D)
        {
            String archive_path = TUtils.ArchivePath() + "TREND/";

            if (Directory.Exists(archive_path))
            {
                List<String> R = new List<String>(Directory.GetDirectories(archive_path));
                if (R != null)
                {
                    Sort(ref R, archive_path.Length, 6);
                    for (int i = 0; i < R.Count; i++)
                    {
                        // After Sort every remaining name has six digits after the prefix, read
                        // here as year (4) and month (2).
                        int Year = Convert.ToInt32(R[i].Substring(archive_path.Length, 4));
                        int Month = Convert.ToInt32(R[i].Substring(archive_path.Length + 4, 2));
                        int CNo = S.CNo;

                        if (S.Type == TSourceType.srcDIN)
                        {
                            CNo = 0;
                        }

                        String SearchPath = R[i] + "/" + S.SNo.ToString("0") + S.DirName() + CNo.ToString("00") + "/";
                        if (Directory.Exists(SearchPath))
                        {
                            List<String> F = new List<String>(Directory.GetFiles(SearchPath));
                            if (F != null)
                            {
                                // Files are sorted by the two-digit day at the start of
                                // DDMMYYYY.dat; names that are not numeric there are dropped.
                                Sort(ref F, SearchPath.Length, 2);
                                if (F.Count > 0)
                                {
                                    int Day = Convert.ToInt32(F[0].Substring(SearchPath.Length, 2));
                                    D = new DateTime(Year, Month, Day);
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Appends raw day-file records for source S and day D to a socket buffer, after a 14-byte
        /// header: start minute, record count and sample rate as shorts, then the current time in
        /// ticks. Returns 0 on success, 7 when the source is unreachable or the start lies past the
        /// day, 10 when the file is missing or invalid, and 2 on a read error.
        /// </summary>
        public static int ReadFile(ESource S, DateTime D, int StartRead, int Count, TSocketBuffer buffer)
        {
            if (!TSourceManager.IsReachable(S))
                return 7;

            int SR = -1;
            int SM = -1;

            if (!TRecorder.CheckFile(S, D, ref SM, ref SR, TUtils.ArchivePath()))
            {
                return 10;
            }

            // Negative or too-early starts are moved to the file's first minute. Example: SM 480
            // and StartRead -1 give 480.
            if (StartRead < 0 || (StartRead < SM))
                StartRead = SM;

            if (StartRead >= 1440)
            {
                return 7;
            }

            int RPCL = TRecorder.RecordPlusCRCLength((TSampleRate)SR);
            // Counts the records that fit in the buffer's free space after holding back 20 bytes,
            // which cover the 14-byte header added below.
            int MC = (buffer.data.Length - buffer.Count - 20) / RPCL;

            // A negative Count means as many as fit. The count is then capped at the minutes left
            // in the day; StartRead 1400 allows at most 40.
            if ((Count < 0) || (Count > MC))
                Count = MC;


            if (Count > (1440 - StartRead))
                Count = 1440 - StartRead;

            String FileName = TRecorder.FileName(TUtils.ArchivePath(), S, D);
            DateTime FileDateTime;
            lock (FileLocker)
            {
                FileDateTime = File.GetLastWriteTime(FileName);

                buffer.AddShort((short)StartRead);
                buffer.AddShort((short)Count);
                buffer.AddShort((short)SR);
                buffer.AddInt64(DateTime.Now.Ticks);

                try
                {
                    FileRead.Open(FileName);
                    FileRead.Seek(TRecorder.HeaderLength() + TRecorder.RecordPlusCRCLength((TSampleRate)SR) * (StartRead - SM));
                    // Records are copied as stored, flag and CRC included, so the receiver decodes
                    // them the way Next does.
                    FileRead.Read(buffer.data, buffer.Count, Count * TRecorder.RecordPlusCRCLength((TSampleRate)SR));

                    buffer.Count += Count * TRecorder.RecordPlusCRCLength((TSampleRate)SR);

                    return 0;
                }
                catch (Exception E)
                {
                    TRecorder.AddRecorderExceptionToLog("ReadFile", E);
                    return 2;
                }
                finally
                {
                    FileRead.Close();
                }
            }
        }

        /// <summary>
        /// Uses the day file's last write time as the last recorded time; with no file it returns
        /// midnight of RecorderDate.
        /// </summary>
        public static DateTime FindLastSetTime(String MainPath, TSource SC, DateTime RecorderDate)
        {
            string FileName = TRecorder.FileName(MainPath, SC.Src, RecorderDate);
            lock (FileLocker)
            {
                if (!File.Exists(FileName))
                {
                    return RecorderDate.Date;
                }
                else
                {
                    DateTime Dat;
                    Dat = File.GetLastWriteTime(FileName);
                    return Dat;
                }
            }
        }
        /// <summary>
        /// Writes one prepared minute of samples from SB into the day file under MainPath, at
        /// SB.TransferDate's minute. The samples are taken as they stand in SB.Buffer, SampleCount
        /// of the source's rate, with no filter applied. Returns true also when SB is not ready,
        /// since nothing is then due.
        /// </summary>
        public static bool FlushChannelBufferFromTCP(String MainPath, TSource SC, ref TSourceBuffer SB)
        {
            try
            {
                ESource S = SC.Src;

                if (SB.BufferReady)
                {
                    int SR = -1;
                    int SM = -1;
                    bool bFileReady = false;

                    int Minute = SB.TransferDate.Hour * 60 + SB.TransferDate.Minute;

                    // The file is recreated when it is missing or invalid, or when the minute
                    // comes before the file's start and so has no slot. After recreation the file
                    // starts at this minute, and the record lands at index 0.
                    if (!TRecorder.CheckFile(S, SB.TransferDate, ref SM, ref SR, MainPath) ||
                        (Minute < SM))
                    {
                        if (!TRecorder.CreateFile(S, SB.TransferDate, MainPath))
                            return false;
                        SM = SB.TransferDate.Hour * 60 + SB.TransferDate.Minute;
                        bFileReady = true;
                    }
                    if (!bFileReady)
                    {
                        // A file with a different sample rate is also recreated, since its record
                        // size no longer matches.
                        if (SR != (int)SC.SampleRate)
                        {
                            if (!TRecorder.CreateFile(S, SB.TransferDate, MainPath))
                                return false;
                            SM = SB.TransferDate.Hour * 60 + SB.TransferDate.Minute;
                        }
                    }

                    int BufferCount = 0;
                    BufferCount = TRecorder.SampleCount(SC.SampleRate);

                    TUtils.ConvertToByteArray(SB.Buffer, TRecorder.ByteBuffer, BufferCount);
                    String FileName = TRecorder.FileName(MainPath, S, SB.TransferDate);

                    lock (FileLocker)
                    {
                        try
                        {
                            FileWrite.Open(FileName);

                            // Slot index is Minute - SM; after a recreation both equal
                            // TransferDate's minute, giving offset HeaderLength.
                            FileWrite.Seek(TRecorder.HeaderLength() + TRecorder.RecordPlusCRCLength(SC.SampleRate) * (Minute - SM));
                            int HasData = 1;
                            FileWrite.WriteInt(HasData);
                            FileWrite.Write(TRecorder.ByteBuffer, TRecorder.RecordLength(SC.SampleRate));
                            int CRCValue = TUtils.ArraySubCRC(TRecorder.ByteBuffer, 0, TRecorder.RecordLength(SC.SampleRate));

                            FileWrite.WriteInt(CRCValue);
                        }
                        catch (Exception EOO)
                        {
                            TRecorder.AddRecorderExceptionToLog("FlushChannelBufferFromTCP", EOO);
                            return false;
                        }
                        finally
                        {
                            FileWrite.Close();
                        }
                        // Read-back check: BufferReady is cleared only if the flag reads back as
                        // 1, so a failed write stays ready and is tried again on a later call.
                        try
                        {
                            FileRead.Open(FileName);
                            FileRead.Seek(TRecorder.HeaderLength() + TRecorder.RecordPlusCRCLength(SC.SampleRate) * (Minute - SM));

                            int ReadData = 0;
                            bool bR = FileRead.ReadInt(ref ReadData);
                            SB.BufferReady = !((ReadData == 1) && bR);
                        }
                        catch (Exception EOO)
                        {
                            TRecorder.AddRecorderExceptionToLog("FlushChannelBufferFromTCP", EOO);
                            return false;
                        }
                        finally
                        {
                            FileRead.Close();
                        }
                    }
                }
                return true;
            }
            catch (Exception E)
            {
                TRecorder.AddRecorderExceptionToLog("FlushChannelBufferFromTCP", E);
                return false;
            }
        }
        /// <summary>
        /// Same write and read-back as FlushChannelBufferFromTCP, but for the live buffer of source
        /// S in the main archive. GetWBuffer fills SBuffer.Buffer and BufferCount from the channel
        /// buffer, given the source's filter and rate, before the samples are written.
        /// </summary>
        public static bool FlushChannelBuffer(ESource S)
        {
            try
            {
                TSourceGroup SG;
                TSourceBuffer SB;
                TSource SC;

                // Indexed [type, group] as in the recording loops, with the channel buffer chosen
                // by CNo.
                SG = TSourceManager.SourceGroups[(int)S.Type, S.SNo];
                SB = SG.Buffers[S.CNo];
                SC = TSourceManager.Source(S);
                if (SB.BufferReady)
                {
                    int SR = -1;
                    int SM = -1;
                    bool bFileReady = false;

                    int Minute = SB.TransferDate.Hour * 60 + SB.TransferDate.Minute;
                    if (!TRecorder.CheckFile(S, SB.TransferDate, ref SM, ref SR, TUtils.ArchivePath()) ||
                        (Minute < SM))
                    {
                        if (!TRecorder.CreateFile(S, SB.TransferDate, TUtils.ArchivePath()))
                            return false;
                        SM = SB.TransferDate.Hour * 60 + SB.TransferDate.Minute;
                        bFileReady = true;
                    }
                    if (!bFileReady)
                    {
                        if (SR != (int)SC.SampleRate)
                        {
                            if (!TRecorder.CreateFile(S, SB.TransferDate, TUtils.ArchivePath()))
                                return false;
                            SM = SB.TransferDate.Hour * 60 + SB.TransferDate.Minute;
                        }
                    }

                    int BufferCount = 0;
                    // The shared SBuffer holds the samples only until they are converted into
                    // ByteBuffer below.
                    SB.GetWBuffer(SBuffer.Buffer, ref BufferCount, SC.Filter, (int)SC.SampleRate, false);

                    TUtils.ConvertToByteArray(SBuffer.Buffer, TRecorder.ByteBuffer, BufferCount);
                    String FileName = TRecorder.FileName(TUtils.ArchivePath(), S, SB.TransferDate);

                    lock (FileLocker)
                    {
                        try
                        {
                            FileWrite.Open(FileName);

                            FileWrite.Seek(TRecorder.HeaderLength() + TRecorder.RecordPlusCRCLength(SC.SampleRate) * (Minute - SM));
                            int HasData = 1;
                            FileWrite.WriteInt(HasData);
                            FileWrite.Write(TRecorder.ByteBuffer, TRecorder.RecordLength(SC.SampleRate));
                            int CRCValue = TUtils.ArraySubCRC(TRecorder.ByteBuffer, 0, TRecorder.RecordLength(SC.SampleRate));

                            FileWrite.WriteInt(CRCValue);
                        }
                        catch (Exception E)
                        {
                            AddRecorderExceptionToLog("FlushChannelBuffer", E);
                            return false;
                        }
                        finally
                        {
                            FileWrite.Close();
                        }
                        try
                        {
                            FileRead.Open(FileName);
                            FileRead.Seek(TRecorder.HeaderLength() + TRecorder.RecordPlusCRCLength(SC.SampleRate) * (Minute - SM));
                            
                            int ReadData = 0;
                            bool bR = FileRead.ReadInt(ref ReadData);
                            
                            SB.BufferReady = !(((int)ReadData == 1) && bR);
                        }
                        catch (Exception E)
                        {
                            AddRecorderExceptionToLog("FlushChannelBuffer", E);
                            return false;
                        }
                        finally
                        {
                            FileRead.Close();
                        }
                    }

                    // A 100 ms pause follows each written record, so every ready channel lengthens
                    // the FileWriter cycle by that much.
                    Thread.Sleep(100);
                }
                return true;
            }
            catch (Exception E)
            {
                AddRecorderExceptionToLog("FlushChannelBuffer", E);
                return false;
            }
        }

        /// <summary>
        /// Called by FileWriter; it visits every recording source, and FlushChannelBuffer writes
        /// only the ones whose buffer is ready. It uses FSrc rather than GSrc, because the
        /// BufferWriter thread fills GSrc at the same time.
        /// </summary>
        public static bool FlushBuffers()
        {
            try
            {
                for (int i = 0; i < TSourceManager.SourceGroups.GetLength(1); i++)
                {
                    for (int j = 0; j < 25; j++)
                    {
                        TSourceGroup sourceGroup = TSourceManager.SourceGroups[j, i];
                        if ((sourceGroup != null) && (sourceGroup.Sources != null) && (sourceGroup.Exist))
                        {
                            for (int k = 0; k < sourceGroup.Sources.Length; k++)
                            {
                                FSrc.Set((TSourceType)j, i, k);
                                TSource source = TSourceManager.Source(FSrc);

                                if ((source != null) && (source.Recording == TOnOff.opON))
                                {
                                    FlushChannelBuffer(FSrc);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception E)
            {
                AddRecorderExceptionToLog("FlushBuffer", E);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Called by BufferWriter when the tick wraps, with the start of the minute that just
        /// ended, for the buffer of every recording source; FlushChannelBuffer later writes buffers
        /// according to their BufferReady flag and TransferDate.
        /// </summary>
        private static bool TransferBuffers(DateTime Date)
        {
            try
            {
                for (int b = 0; b < TSourceManager.SourceGroups.GetLength(1); b++)
                {
                    for (int n = 0; n < 25; n++)
                    {
                        TSourceGroup sourceGroup = TSourceManager.SourceGroups[n, b];
                        if ((sourceGroup != null) && (sourceGroup.Sources != null) && (sourceGroup.Exist))
                        {
                            for (int i = 0; i < sourceGroup.Sources.Length; i++)
                            {
                                GSrc.Set((TSourceType)n, b, i);
                                TSource source = TSourceManager.Source(GSrc);

                                if ((source != null) && (source.Recording == TOnOff.opON))
                                {
                                    sourceGroup.Buffers[i].TransferBuffer(Date);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception E)
            {
                AddRecorderExceptionToLog("TransferBuffer",E);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Runs right after TransferBuffers, so each recording buffer starts the new minute from
        /// reset values; buffers of sources whose recording is off are left as they are.
        /// </summary>
        private static bool ResetBuffers()
        {
            try
            {
                for (int b = 0; b < TSourceManager.SourceGroups.GetLength(1); b++)
                {
                    for (int n = 0; n < 25; n++)
                    {
                        TSourceGroup sourceGroup = TSourceManager.SourceGroups[n, b];
                        if ((sourceGroup != null) && (sourceGroup.Sources != null) && (sourceGroup.Exist))
                        {
                            for (int i = 0; i < sourceGroup.Sources.Length; i++)
                            {
                                GSrc.Set((TSourceType)n, b, i);

                                TSource source = TSourceManager.Source(GSrc);

                                if ((source != null) && (source.Recording == TOnOff.opON))
                                {
                                    sourceGroup.Buffers[i].ResetValues();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception E)
            {
                AddRecorderExceptionToLog("ResetBuffer",E);
                return false;
            }
            return true;
        }


    }
}
