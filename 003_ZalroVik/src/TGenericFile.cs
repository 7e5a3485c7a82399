/*
 * Keeps an append-only store of fixed-size records of type T on disk, numbered in sequence, with
 * an hourly date index beside them. Add numbers each record and queues it in memory; a background
 * thread started by Init wakes on a full-buffer signal or every 15 seconds and moves the queue
 * into numbered data files, where each slot holds the marshaled record plus a 4-byte CRC. It also
 * stores the first record number of each hour in a per-month index file. Reads merge still-queued
 * records with file contents, and date reads first turn the index into a number range. Two locks
 * share the work: locker covers the files and the shared reader and writer objects, bufferlocker
 * covers the queue and the running number, and wherever both are held locker is taken first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Drawing;
using System.Data;

namespace ZalroVik
{
    /// <summary>
    /// T must be a class deriving from MyGenericRecord with a parameterless constructor, because
    /// records are created with new T(), copied with Copy and stored by their marshaled layout.
    /// </summary>
    public class TGenericFile<T> : TGenericWriterBaseClass where T : MyGenericRecord,new()
    {
        /// <summary>
        /// Records accepted by Add but not yet written, in ascending number order; guarded by
        /// bufferlocker and consulted by Read and Update before the files.
        /// </summary>
        private List<T> ABuffer = new List<T>();
        /// <summary>
        /// Snapshot of ABuffer taken by WriteBuffer; only the flush path and InitFromFile touch it.
        /// </summary>
        private List<T> WBuffer = new List<T>();

        /// <summary>
        /// Serializes all file work, including use of the single FileR and FileW objects; take it
        /// before bufferlocker when both are needed.
        /// </summary>
        public object locker = new object();
        /// <summary>
        /// Guards ABuffer and the running number RNo. Code holding it must not wait for locker,
        /// since Read and WriteBuffer hold locker while waiting for this one.
        /// </summary>
        public object bufferlocker = new object();

        /// <summary>
        /// Set by Add to wake the writer thread early; auto-reset, so each Set releases one wait.
        /// </summary>
        public AutoResetEvent BufferFull = new AutoResetEvent(false);
        Thread Writer;
        public TFileIOReader FileR;
        public TFileIOWriter FileW;

        /// <summary>
        /// Baseline for the average interval computed in Add; set once when the object is made.
        /// </summary>
        public long LastWriteTick = DateTime.Now.Ticks;
        /// <summary>
        /// Count of Add calls since construction, the divisor of that average.
        /// </summary>
        int AddCount = 0;
        public delegate void NewRecordEvent(ref T t);
        /// <summary>
        /// Called by Add for each new record while bufferlocker is held. The handler sees the
        /// queued copy, so changing its fields changes what gets written, while assigning a new
        /// object to the ref only replaces Add's local. It must not take locker.
        /// </summary>
        public NewRecordEvent OnNewRecord;

        public TGenericFile():base()
        {
            FileR = new TFileIOReader();
            FileW = new TFileIOWriter();
        }

        /// <summary>
        /// Returns the position of the entry whose file name without extension is the largest
        /// number and writes that number to Value; non-numeric names are skipped, and with none
        /// found it returns -1 and leaves Value at 0. Used for data files and for month index
        /// files.
        /// </summary>
        public int FindMaxFileName(string[] Items, ref int Value)
        {
            Value = 0;
            int index = -1;
            for (int i = 0; i < Items.Length; i++)
            {
                if (TUtils.IsNumeric(Path.GetFileNameWithoutExtension(Items[i])))
                {
                    if (index == -1 || Convert.ToInt32(Path.GetFileNameWithoutExtension(Items[i])) > Convert.ToInt32(Path.GetFileNameWithoutExtension(Items[index])))
                    {
                        index = i;
                        Value = Convert.ToInt32(Path.GetFileNameWithoutExtension(Items[index]));
                    }
                }
            }
            return index;
        }
        /// <summary>
        /// Same search, but the number is the text after the first StartIndex characters, so full
        /// paths can be compared past a shared prefix: "X/Data/007" with StartIndex the length of
        /// "X/Data/" compares as 7.
        /// </summary>
        public static int FindMaxIndex(string[] Items, int StartIndex, ref int Value)
        {
            Value = 0;
            int index = -1;
            for (int i = 0; i < Items.Length; i++)
            {
                if (TUtils.IsNumeric(Items[i].Substring(StartIndex)))
                {
                    if (index == -1 || Convert.ToInt32(Items[i].Substring(StartIndex)) > Convert.ToInt32(Items[index].Substring(StartIndex)))
                    {
                        index = i;
                        Value = Convert.ToInt32(Items[index].Substring(StartIndex));
                    }
                }
            }
            return index;
        }
        /// <summary>
        /// Reads a whole data file beginning at record number No, the first number that file holds,
        /// and returns the number of its last slot that passed the CRC and number checks, or -1
        /// when the file can't be read or has no such slot.
        /// </summary>
        private int CheckFile(int No)
        {
            T[] t = new T[MAX_RECORD_INAFILE];
            for (int i = 0; i < MAX_RECORD_INAFILE; i++) t[i] = new T();
            if (ReadData(t, No, 0, MAX_RECORD_INAFILE))
            {
                for (int i = MAX_RECORD_INAFILE - 1; i >= 0; i--) if (t[i].Valid == 1) return t[i].No;
            }
            return -1;
        }
        /// <summary>
        /// Recovers the running number at startup from the newest data file: the highest-numbered
        /// directory, then its highest-numbered file, whose last valid record becomes RNo. An empty
        /// directory, one without numeric file names, or a file without a valid record is deleted
        /// and the search runs again, for at most 100 passes. With no data directory or no numeric
        /// subdirectory RNo becomes -1, so the next Add gives number 0.
        /// </summary>
        public bool CheckData()
        {
            bool Res = false;
            int Cnt = 0;

            do
            {
                Cnt++;

                #region Check Directories

                string SafeDir = DataMainDirectory();
                if (!Directory.Exists(SafeDir)) { RNo = -1; return true; }
                string[] Dirs = Directory.GetDirectories(DataMainDirectory());
                if (Dirs.Length == 0) { RNo = -1; return true; }
                int DirIndex = 0;
                int DirValue = 0;

                // Dirs holds full paths, so the DataMainDirectory prefix is cut off before the
                // three-digit directory numbers are compared.
                DirIndex = FindMaxIndex(Dirs, DataMainDirectory().Length, ref DirValue);
                if (DirIndex < 0) { RNo = -1; return true; }

                string[] Files = Directory.GetFiles(Dirs[DirIndex]);
                if (Files.Length == 0)
                {
                    // Removing the empty newest directory makes the next pass fall back to the one
                    // before it.
                    Directory.Delete(Dirs[DirIndex]); Res = true;
                }
                else
                {
                    int FileIndex = 0;
                    int FileValue = 0;
                    FileIndex = FindMaxFileName(Files, ref FileValue);

                    if (FileIndex >= 0)
                    {
                        // File names are global file numbers, so FileValue times the records per
                        // file is the number of the file's first record; ReadData rebuilds the
                        // path from that number.
                        int TA = CheckFile(FileValue * MAX_RECORD_INAFILE);
                        if (TA >= 0)
                        {
                            RNo = TA;
                            return true;
                        }
                        else
                        {
                            // A newest file with no valid record is dropped and the loop retries
                            // on what remains.
                            File.Delete(Files[FileIndex]);
                            Res = true;
                        }
                    }
                    else
                    {
                        //Delete Directory
                        Directory.Delete(Dirs[DirIndex]);
                        Res = true;
                    }
                }

                #endregion

            } while (Res && Cnt < 100);
            
            return true;
        }

        /// <summary>
        /// Gives a copy of the record the next number and queues it; the caller's object is not
        /// changed, and the data reaches disk later through the writer thread. TTT is the ticks
        /// elapsed since LastWriteTick divided by the number of Add calls; at 100 ns a tick,
        /// 100000000 means more than 10 seconds on average. The writer is woken once more than 100
        /// records wait or that average is exceeded.
        /// </summary>
        public bool Add(ref T t)
        {
            lock (bufferlocker)
            {
                AddCount++;
                long TTT = (DateTime.Now.Ticks - LastWriteTick) / AddCount;
                RNo++;
                T AT = new T();
                AT.Copy(t);
                AT.No = RNo;
                AT.Valid = 1;
                ABuffer.Add(AT);
                if (ABuffer.Count > 100 || TTT > 100000000)
                {
                    BufferFull.Set();
                }

                if (OnNewRecord != null) {
                    OnNewRecord(ref AT);
                }

                return true;
            }
        }

        /// <summary>
        /// Restores RNo from the data files and checks the newest index file, then starts the
        /// writer; a later call repeats the checks but starts no second thread.
        /// </summary>
        public override void Init()
        {
            CheckData();
            CheckIndex();
            if (Writer == null)
            {
                Writer = new Thread(BufferWriter);
                // Background, so the endless loop in BufferWriter does not keep the process alive.
                Writer.IsBackground = true;
                Writer.Start();
            }
        }
        /// <summary>
        /// Replaces record number No with a copy of t. If that number is still queued, the queued
        /// entry is swapped and nothing touches disk; otherwise the copy is written straight to a
        /// file slot found from the copy's own No field, and the hour index is not updated.
        /// </summary>
        public bool Update(ref T t, int No, bool LastFirst)
        {
            T AT = new T();
            AT.Copy(t);
            // Only bufferlocker is held for the scan, and it is released before locker is taken,
            // which keeps the locker-then-bufferlocker order.
            lock (bufferlocker)
            {
                for (int i = 0; i < ABuffer.Count; i++)
                {
                    if (No == ABuffer[i].No)
                    {
                        ABuffer[i] = AT;
                        return true;
                    }
                }
            }
            lock (locker)
            {
                T[] x = new T[1];
                x[0] = AT;
                return WriteData(x, 0, 1);
            }
        }
        /// <summary>
        /// Records stored so far, RNo plus one, capped at MAX_RECORD_COUNT; with RNo at -1 it is 0.
        /// </summary>
        public int Count()
        {
            int W = RNo + 1;
            if (W > MAX_RECORD_COUNT) W = MAX_RECORD_COUNT;
            return W;
        }
        /// <summary>
        /// Reports the count and the last number; it checks nothing and returns true.
        /// </summary>
        public bool CheckFile(bool Repair, ref int Cnt, ref int Index)
        {
            Cnt = Count();
            Index = RNo;
            return true;
        }
        /// <summary>
        /// Fills RData with the records dated from Start to End and returns how many it filled. The
        /// hourly index gives a number range, and with no end number found the latest number RNo is
        /// used. A range wider than 20 files returns 0. The range is widened to whole hundreds, so
        /// 250 to 430 becomes 200 to 500, and it is read in blocks of 100 that are then filtered by
        /// date. When RData is full, its length is returned.
        /// </summary>
        public int Read(T[] RData, DateTime Start, DateTime End)
        {
            int StartIndex = -1;
            int EndIndex = -1;
            if (ReadIndex(Start, End, ref StartIndex, ref EndIndex))
            {
                if (EndIndex == -1) EndIndex = RNo;
                if ((EndIndex - StartIndex) > 20 * MAX_RECORD_INAFILE) return 0;
                else
                {
                    T[] Records = new T[100];
                    for (int i = 0; i < 100; i++)
                    {
                        Records[i] = new T();
                    }
                    int JJ = -1;
                    StartIndex = (int)Math.Floor(StartIndex / 100d) * 100;
                    EndIndex = (int)Math.Ceiling(EndIndex / 100d) * 100;
                    for (int i = StartIndex; i <= EndIndex; i += 100)
                    {
                        if (Read(Records, i, 100, false))
                        {
                            for (int j = 0; j < 100; j++)
                            {
                                if (Records[j].Valid == 1)
                                {
                                    // Date holds an OLE Automation date number.
                                    DateTime DT = DateTime.FromOADate(Records[j].Date);
                                    if (DT >= Start && DT <= End)
                                    {
                                        JJ++;
                                        if (JJ >= RData.Length) return JJ;
                                        RData[JJ].Copy(Records[j]);
                                    }
                                }
                            }
                        }
                    }
                    return JJ + 1;
                }

            }
            else return 0;
        }
        /// <summary>
        /// Copies N consecutive records into ts. With LastFirst false they are numbers Start to
        /// Start+N-1; with LastFirst true Start counts back from the newest and the result is
        /// reversed so ts[0] is the newest. Queued records are taken first, newest down, and the
        /// rest below them come from the files, split where the file number changes because
        /// ReadData reads one file at a time. Slots served from files that fail their checks get
        /// Valid 0, so callers test Valid.
        /// </summary>
        public bool Read(T[] ts, int Start, int N, bool LastFirst)
        {
            lock (locker)
            {
                int FirstIndex, LastIndex, EndIndex;
                lock (bufferlocker)
                {
                    if (LastFirst)
                    {
                        // With RNo 1050, Start 0 and N 10: LastIndex 1050, FirstIndex 1041.
                        LastIndex = RNo - Start;
                        FirstIndex = LastIndex - N + 1;
                    }
                    else
                    {
                        FirstIndex = Start;
                        LastIndex = Start + N - 1;
                    }
                    EndIndex = LastIndex;
                    // Now we'll look at the waiting buffer
                    for (int i = ABuffer.Count - 1; i >= 0; i--)
                    {
                        if (ABuffer[i].No >= FirstIndex && ABuffer[i].No <= LastIndex)
                        {
                            // S is the record's offset from FirstIndex, because FirstIndex equals
                            // LastIndex minus N plus 1; with the numbers above, record 1046 lands
                            // in ts[5].
                            int S = N - LastIndex + ABuffer[i].No - 1;
                            ts[S].Copy(ABuffer[i]);
                            // Lowers the top of what must still come from files; the scan treats
                            // queued records as consecutive up to the newest, so if 1046 to 1050
                            // are queued only 1041 to 1045 are read from disk.
                            EndIndex = ABuffer[i].No - 1;

                        }
                        if (EndIndex < FirstIndex) break;
                    }

                }
                LastIndex = EndIndex;
                // If All data is in the memory, we don't need to go to the file
                if (LastIndex >= FirstIndex)
                {
                    // First Block
                    int TStartIndex = FirstIndex;
                    for (int i = FirstIndex + 1; i <= LastIndex; i++)
                    {
                        // A file boundary between i-1 and i ends the current run, whose slots
                        // start at offset TStartIndex minus FirstIndex in ts.
                        if (FNo(TStartIndex) != FNo(i))
                        {
                            ReadData(ts, TStartIndex, TStartIndex - FirstIndex, i - TStartIndex);
                            TStartIndex = i;
                        }
                    }
                    ReadData(ts, TStartIndex, TStartIndex - FirstIndex, LastIndex - TStartIndex + 1);
                }
                if (LastFirst)
                {
                    // In-place reversal; for odd N the middle entry stays put.
                    for (int i = 0; i < N / 2; i++)
                    {
                        T AT = ts[N - i - 1];
                        ts[N - i - 1] = ts[i];
                        ts[i] = AT;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Moves queued records to the files. The snapshot is taken under bufferlocker alone; then,
        /// with locker held, that many entries are removed from the front of the queue, and the
        /// disk writes run holding only locker so Add can keep queuing. Each run of records in one
        /// file is written as one block at its first record's slot, relying on the consecutive
        /// numbers Add assigns, and the hour index is updated for that run.
        /// </summary>
        private void WriteBuffer()
        {
            lock (bufferlocker)
            {
                WBuffer.Clear();
                for (int i = 0; i < ABuffer.Count; i++)
                {
                    WBuffer.Add(ABuffer[i]);
                }
            }
            if (WBuffer.Count > 0)
            {
                lock (locker)
                {
                    lock (bufferlocker)
                    {
                        // Only the snapshotted records are removed from the front. Records added
                        // after the snapshot stay in ABuffer for the next pass. Entries replaced by
                        // Update since the snapshot are taken again before they are removed.
                        for (int i = 0; i < Math.Min(WBuffer.Count, ABuffer.Count); i++) WBuffer[i] = ABuffer[i];
                        ABuffer.RemoveRange(0, Math.Min(WBuffer.Count, ABuffer.Count));
                    }
                    T[] W = new T[WBuffer.Count];

                    int StartIndex = 0;
                    for (int i = 0; i < WBuffer.Count; i++)
                    {
                        W[i] = WBuffer[i];
                        // When record i lies in another file, the run from StartIndex to i-1 is
                        // written and indexed; the final run is handled after the loop.
                        if (FNo(WBuffer[i].No) != FNo(WBuffer[StartIndex].No))
                        {
                            WriteData(W, StartIndex, i - StartIndex);
                            RefreshIndexes(W, StartIndex, i - StartIndex);
                            StartIndex = i;
                        }
                    }
                    WriteData(W, StartIndex, WBuffer.Count - StartIndex);
                    RefreshIndexes(W, StartIndex, WBuffer.Count - StartIndex);
                }
            }
        }
        /// <summary>
        /// Writer thread body: waits up to 15000 ms for BufferFull, then flushes whether signaled
        /// or timed out, forever.
        /// </summary>
        private void BufferWriter()
        {
            while (true)
            {
                BufferFull.WaitOne(15000, false);
                WriteBuffer();
            }
        }
        /// <summary>
        /// Updates the hourly index for a run written together, using each record's Date. The first
        /// record's number is stored in its hour slot only when that slot can't be read, is -1 or
        /// holds a larger number, so an earlier record of the same hour is kept. After that, each
        /// record whose hour differs from the previous one stores its number without a check. Any
        /// exception gives false.
        /// </summary>
        public bool RefreshIndexes(T[] t, int StartIndex, int Count)
        {
            try
            {
                DateTime LastDate = DateTime.FromOADate(t[StartIndex].Date);
                int[] Indexes = new int[1];
                // Day*24+Hour is the slot inside the month file; day 3, hour 5 is slot 77.
                int Hour = LastDate.Day * 24 + LastDate.Hour;
                bool Res = ReadIndex(LastDate, Hour, Hour, ref Indexes);
                if (!Res || Indexes[0] == -1 || Indexes[0] > t[StartIndex].No)
                {
                    WriteIndex(LastDate, t[StartIndex].No);
                }
                for (int i = 1; i < Count; i++)
                {
                    DateTime DT = DateTime.FromOADate(t[StartIndex + i].Date);
                    // Day of year is used here only to notice a change of hour, including one
                    // across a month boundary.
                    if (DT.DayOfYear * 24 + DT.Hour != LastDate.DayOfYear * 24 + LastDate.Hour)
                    {
                        WriteIndex(DT, t[StartIndex + i].No);
                        LastDate = DT;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Marshaled size of T, the byte length of a stored record without its checksum.
        /// </summary>
        public int BlockSize()
        {
            return Marshal.SizeOf(typeof(T));
        }
        /// <summary>
        /// Each stored record is followed by a 4-byte CRC of its bytes.
        /// </summary>
        public int RecordLength() { return BlockSize() + 4; }
        //--------------Info Managements ------------------

        public bool ReadData(T[] RData, int StartNo, int BStart, int Count)
        {
            // Reads Count records starting with number StartNo into RData from position BStart,
            // all from the file holding StartNo, so callers must split ranges at file boundaries.
            // A slot is valid only when its CRC matches and its stored No equals the expected
            // number; the result is true if at least one slot is valid. Valid slots are replaced
            // in RData with newly deserialized objects rather than filled in.
            lock (locker)
            {
                try
                {
                    int Len = RecordLength();
                    byte[] B = new byte[Len * Count];
                    // Every target slot starts invalid, so a missing file or failed read leaves
                    // them all at Valid 0.
                    for (int i = 0; i < Count; i++)
                    {
                        RData[BStart + i].Valid = 0;
                    }
                    string FileName = DataFileName(StartNo);
                    if (!File.Exists(FileName)) return false;
                    int SRecordNo = RecordNo(StartNo);
                    bool B1 = FileR.Open(FileName);
                    // Byte offset is the slot within the file times the record length including
                    // CRC.
                    B1 &= FileR.Seek(SRecordNo * Len);
                    B1 &= FileR.Read(B, B.Length);
                    B1 &= FileR.Close();
                    if (!B1)
                    {
                        return false;
                    }
                    bool BRes = false;
                    for (int i = 0; i < Count; i++)
                    {
                        if (ConvertToT(ref RData[BStart + i], B, i * RecordLength()) && RData[BStart + i].No == StartNo + i)
                        {
                            RData[BStart + i].Valid = 1;
                            BRes = true;
                        }
                    }
                    return BRes;
                }
                catch (Exception e)
                {
                    TRecorder.AddRecorderExceptionToLog("ReadData", e);
                    return false;
                }
                finally
                {
                    // Closing again in finally releases the shared reader after an exception too.
                    FileR.Close();
                }
            }
        }
        /// <summary>
        /// Writes records sorted by No, splitting at file boundaries and updating the index for
        /// each run; it returns true whatever the writes return.
        /// </summary>
        public bool WriteData(T[] WData) //Should be sorted
        {
            int FStart = 0;
            for (int i = 0; i < WData.Length; i++)
            {
                if (FNo(WData[i].No) != FNo(WData[FStart].No))
                {
                    WriteData(WData, FStart, i - FStart);
                    RefreshIndexes(WData, FStart, i - FStart);
                    FStart = i;
                }
            }
            WriteData(WData, FStart, WData.Length - FStart);
            RefreshIndexes(WData, FStart, WData.Length - FStart);
            return true;
        }
        /// <summary>
        /// Serializes Count records from WData[BStart] on into one byte block written at the slot
        /// of the first record, so the records must have consecutive numbers within one file. A
        /// missing file is created at full size first; errors are logged and give false, and
        /// indexing is left to the caller.
        /// </summary>
        public bool WriteData(T[] WData, int BStart, int Count)
        {
            lock (locker)
            {
                try
                {
                    int Len = RecordLength();
                    byte[] B = new byte[Len * Count];
                    byte[] TA = new byte[Len];
                    for (int i = 0; i < Count; i++)
                    {
                        // Each record's image with CRC is copied to offset i times the record
                        // length in the block.
                        ConvertToByteArray(WData[i + BStart], ref TA);
                        for (int j = 0; j < Len; j++)
                        {
                            B[i * Len + j] = TA[j];
                        }
                    }
                    string FileName = DataFileName(WData[BStart].No);
                    if (!File.Exists(FileName))
                    {
                        // Pre-filling the file lets the seek below land inside it for any slot.
                        CreateDataFile(FileName);
                    }
                    int WStart = RecordNo(WData[BStart].No);
                    FileW.Open(FileName);
                    FileW.Seek(WStart * Len);
                    FileW.Write(B, Len * Count);
                    FileW.Close();
                    return true;
                }
                catch (Exception e)
                {
                    TRecorder.AddRecorderExceptionToLog("WriteData", e);
                    return false;
                }
                finally
                {
                    FileW.Close();
                }
            }
        }
        //--------------Info Procedures ------------------
        public bool CreateDataFile(string FileName)
        {
            // Creates a data file holding MAX_RECORD_INAFILE copies of a default T, each with its
            // CRC, so every slot exists before any seek; errors are logged and give false.
            lock (locker)
            {
                try
                {
                    int Len = RecordLength();
                    byte[] RData = new byte[Len * MAX_RECORD_INAFILE];
                    byte[] TA = new byte[Len];
                    T TC = new T();
                    ConvertToByteArray(TC, ref TA);
                    for (int i = 0; i < RData.Length; i++)
                    {
                        RData[i] = TA[i % Len];
                    }
                    FileW.Open(FileName);
                    FileW.Write(RData, RData.Length);
                    FileW.Close();
                    return true;
                }
                catch (Exception e)
                {
                    TRecorder.AddRecorderExceptionToLog("CheckDataFile", e);
                    return false;
                }
                finally
                {
                    FileW.Close();
                }
            }
        }
        /// <summary>
        /// Data files live under FileName/Data/, one subdirectory per DirNo with a three-digit
        /// name.
        /// </summary>
        public string DataMainDirectory()
        {
            return FileName + "/Data/";
        }
        public string DataDirectoryName(int No)
        {
            return DataMainDirectory() + DirNo(No).ToString("000") + "/";
        }
        /// <summary>
        /// With 1000 records a file and 100 files a directory, record 123456 goes to
        /// Data/001/123.dat at slot 456; the file number counts across directories, not within one.
        /// </summary>
        public string DataFileName(int No)
        {
            return DataDirectoryName(No) + FNo(No).ToString() + ".dat";
        }
        public int FNo(int No)
        {
            return (int)(No / MAX_RECORD_INAFILE);
        }
        public int DirNo(int No)
        {
            return (int)(No / (MAX_RECORD_INAFILE * MAX_FILE_INADIR));
        }
        public int RecordNo(int No)
        {
            return (int)(No % MAX_RECORD_INAFILE);
        }
        //--------------------------------
        public bool ConvertToT(ref T t, byte[] RB, int Start)
        {
            // Compares the CRC of the record bytes at Start with the 4 bytes after them and only
            // then deserializes into t, replacing the object t refers to; on a mismatch t is left
            // alone and the result is false.
            int FCRC = TUtils.ArraySubCRC(RB, Start, BlockSize());
            int RCRC = BitConverter.ToInt32(RB, Start + BlockSize());
            if (FCRC == RCRC)
            {
                t = (T)TUtils.RawDeserializeEx(RB, typeof(T), Start);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Serializes t into the start of OBuffer, which must be RecordLength bytes long, and puts
        /// the CRC of the record bytes in the last 4, in the byte order ConvertToT reads back.
        /// </summary>
        public bool ConvertToByteArray(T t, ref byte[] OBuffer)
        {
            TUtils.SerializeExact(t, OBuffer);
            int FCRC = TUtils.ArraySubCRC(OBuffer, 0, BlockSize());
            OBuffer[RecordLength() - 4] = BitConverter.GetBytes(FCRC)[0];
            OBuffer[RecordLength() - 3] = BitConverter.GetBytes(FCRC)[1];
            OBuffer[RecordLength() - 2] = BitConverter.GetBytes(FCRC)[2];
            OBuffer[RecordLength() - 1] = BitConverter.GetBytes(FCRC)[3];
            return true;
        }

        /// <summary>
        /// Applies a message of records from elsewhere: bytes 10 to 13 hold the first record
        /// number, 14 and 15 the count, and records follow from byte 16 as raw marshaled T without
        /// CRC. The message is rejected when too short, the start or count is negative, more
        /// records are claimed than bytes follow, or the last number would pass int.MaxValue.
        /// </summary>
        public override bool TakeData(byte[] Message)
        {
            if (Message == null || Message.Length < 16) return false;
            int SRNo = TUtils.TakeInt32(ref Message, 10);
            int C = TUtils.TakeShort(ref Message, 14);
            int Available = (Message.Length - 16) / Marshal.SizeOf(typeof(T));
            if (SRNo < 0 || C < 0 || C > Available || SRNo > int.MaxValue - C) return false;
            for (int i = 0; i < C; i++)
            {
                T TC = (T)TUtils.RawDeserializeEx(Message, typeof(T), 16 + i * Marshal.SizeOf(typeof(T)));

                if (TC.No < 0) continue;
                if (TC.No > RNo)
                {
                    // Setting RNo one below the record's own number makes Add give it exactly that
                    // number; with RNo 100 and a record numbered 105, numbers 101 to 104 are
                    // skipped.
                    RNo = TC.No - 1;
                    Add(ref TC);
                }
                else
                {
                    // Numbers already given are replaced, in the queue or on disk.
                    Update(ref TC, TC.No, false);
                }
            }
            // The counter ends at the last number the header covers, start 500 with count 3 giving
            // 502, even when that is lower than before.
            RNo = SRNo + C - 1;
            return true;
        }
        //==================== INIT ==================
        public bool InitFromFile(string FName)
        {
            // Rebuilds the store from a file of raw records without CRC: the whole directory under
            // FileName is deleted, then each whole block is added with numbers from 0 and flushed
            // at once. Both locks are held throughout; they are reentrant, so Add and WriteBuffer
            // take them again freely, and the writer thread waits until the rebuild ends. False
            // when the source is missing or won't open, the old directory persists, or an error is
            // logged.
            lock (locker)
            {
                lock (bufferlocker)
                {
                    try
                    {
                        byte[] B = new byte[BlockSize()];
                        if (TUtils.FileExists(FName))
                        {
                            if (FileR.Open(FName))
                            {
                                if (Directory.Exists(FileName))
                                {
                                    Directory.Delete(FileName, true);
                                    // Deletion is polled every 100 ms up to 200 times, about 20
                                    // seconds.
                                    int Counter = 0;
                                    do
                                    {
                                        Thread.Sleep(100);
                                        Counter++;
                                    } while (Directory.Exists(FileName) && Counter < 200);
                                    if (Directory.Exists(FileName)) return false;
                                }
                                WBuffer.Clear();
                                ABuffer.Clear();
                                RNo = -1;
                                T Rec = new T();
                                // A trailing partial block is dropped by the integer division.
                                int TotalBlocks = (int)(FileR.Size() / BlockSize());
                                for (int i = 0; i < TotalBlocks; i++)
                                {
                                    FileR.Read(B, B.Length);
                                    Rec = (T)TUtils.RawDeserialize(B, typeof(T));
                                    Add(ref Rec);
                                }
                                WriteBuffer();
                                return true;
                            }
                        }

                    }
                    catch (Exception e)
                    {
                        TRecorder.AddRecorderExceptionToLog("Init From File", e);
                        return false;
                    }
                    finally
                    {
                        FileR.Close();
                    }
                    return false;
                }
            }
        }
//--------------------------------- Index Procedures------------------
        public string IndexDirectoryName()
        {
            // Index files sit under FileName/Index/, one per month, named by four-digit year and
            // two-digit month.
            return FileName + "/Index/";
        }
        public static string DateIndexFileName(int Year, int Month)
        {
            return Year.ToString("0000") + Month.ToString("00");
        }
        public string IndexFileName(DateTime D)
        {
            return IndexDirectoryName() + DateIndexFileName(D.Year, D.Month) + ".idx";
        }
        public int IndexSize()
        {
            // 32 day rows of 24 hourly int slots, 3072 bytes; a time's slot is Day*24+Hour, so row
            // 0 stays unused.
            return 32 * 24 * Marshal.SizeOf(typeof(int));
        }
        /// <summary>
        /// Creates a month file with every slot -1, meaning no record starts in that hour.
        /// </summary>
        public bool CreateIndex(DateTime D)
        {
            try
            {
                byte[] B = new byte[IndexSize()];
                int V = -1;
                byte[] C = BitConverter.GetBytes(V);
                for (int i = 0; i < B.Length; i++)
                {
                    B[i] = C[i % 4];
                }
                return TUtils.CreateFile(IndexFileName(D), B, false);
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Returns whatever TUtils.RecoverFile reports for the expected index size.
        /// </summary>
        public bool CheckIndex(string FileName)
        {
            return TUtils.RecoverFile(FileName, IndexSize());
        }
        /// <summary>
        /// Checks index files newest month first; each one failing the check is deleted and the
        /// next newest tried, stopping at the first that passes or when none are left. False only
        /// when the index directory is missing.
        /// </summary>
        public bool CheckIndex()
        {
            lock (locker)
            {
                int I = 0;
                int DirIndex = -1;
                bool Res;

                do
                {
                    Res = false;
                    if (!Directory.Exists(Path.GetDirectoryName(IndexDirectoryName()))) return false;
                    string[] Files = Directory.GetFiles(IndexDirectoryName());
                    DirIndex = FindMaxFileName(Files, ref I);
                    if (DirIndex >= 0)
                    {
                        string F = Files[DirIndex];
                        Res = CheckIndex(F);
                        if (!Res) File.Delete(F);
                    }
                } while (DirIndex >= 0 && !Res);
                return true;
            }
        }
        /// <summary>
        /// Stores No in the slot for D's day and hour, creating the month file first when needed,
        /// then calls TUtils.WriteCRC over the index size.
        /// </summary>
        public bool WriteIndex(DateTime D, int No)
        {
            lock (locker)
            {
                try
                {
                    // Proceeds when the file already exists or was just created.
                    if ((!TUtils.FileExists(IndexFileName(D)) && CreateIndex(D)) || TUtils.FileExists(IndexFileName(D)))
                    {
                        int Pos = (D.Day * 24 + D.Hour) * Marshal.SizeOf(typeof(int));
                        string FN = IndexFileName(D);
                        FileW.Open(FN);
                        FileW.Seek(Pos);
                        FileW.WriteInt(No);
                        FileW.Close();
                        TUtils.WriteCRC(IndexFileName(D), IndexSize());
                    }
                    return false;
                }
                catch (Exception e)
                {
                    TRecorder.AddRecorderExceptionToLog("WriteIndex", e);
                    return false;
                }
                finally
                {
                    FileW.Close();
                }
            }
        }
        /// <summary>
        /// Reads slots HS to HE inclusive from D's month file into a new array of HE-HS+1 ints, so
        /// HS equal to HE reads one slot; false when the file won't open or the seek or read fails.
        /// </summary>
        public bool ReadIndex(DateTime D, int HS, int HE, ref int[] Read)
        {
            lock (locker)
            {
                try
                {
                    string FN = IndexFileName(D);
                    if (FileR.Open(FN))
                    {
                        int Count = HE - HS + 1;
                        byte[] B = new byte[Count * 4];
                        Read = new int[Count];
                        bool Res = FileR.Seek(HS * 4);
                        Res &= FileR.Read(B, Count * 4);
                        TUtils.ConvertToIntArray(B, ref Read, Count);
                        return Res;
                    }
                    return false;
                }
                catch (Exception e)
                {
                    TRecorder.AddRecorderExceptionToLog("ReadIndex", e);
                    return false;
                }
                finally
                {
                    FileR.Close();
                }
            }
        }
        /// <summary>
        /// Turns a date range into record numbers: the first and last non-negative slots from
        /// Start's hour through the hour after End. That extra hour supplies the first number after
        /// End's hour, so records late in End's hour stay in range. When the months differ, Start's
        /// month from its slot on and End's month from its beginning are joined. If first and last
        /// match, EndIndex becomes -1, which Read replaces with RNo; no number found gives false.
        /// </summary>
        public bool ReadIndex(DateTime Start, DateTime End, ref int StartIndex, ref int EndIndex)
        {
            try
            {
                if ((End.Ticks - Start.Ticks) > 0 || (End.Ticks - Start.Ticks) < 720000000000L)
                {
                    int HS = Start.Day * 24 + Start.Hour;
                    int HE = End.Day * 24 + End.Hour + 1;
                    List<int> MainIndex = new List<int>();
                    int[] Indexes1 = null;
                    int[] Indexes2 = null;
                    if (Start.Month != End.Month)
                    {
                        if (ReadIndex(Start, HS, 32 * 24, ref Indexes1) && ReadIndex(End, 0, HE, ref Indexes2))
                        {
                            TUtils.AddToIntList(MainIndex, Indexes1);
                            TUtils.AddToIntList(MainIndex, Indexes2);
                        }
                    }
                    else
                    {
                        if (ReadIndex(Start, HS, HE, ref Indexes1))
                        {
                            TUtils.AddToIntList(MainIndex, Indexes1);
                        }
                    }
                    StartIndex = -1;
                    EndIndex = -1;
                    for (int i = 0; i < MainIndex.Count; i++)
                    {
                        if (MainIndex[i] >= 0)
                        {
                            StartIndex = MainIndex[i];
                            break;
                        }
                    }
                    for (int i = MainIndex.Count - 1; i >= 0; i--)
                    {
                        if (MainIndex[i] >= 0)
                        {
                            EndIndex = MainIndex[i];
                            break;
                        }
                    }
                    if (EndIndex == StartIndex) EndIndex = -1;
                    return StartIndex >= 0;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                FileR.Close();
            }
        }
        /// <summary>
        /// Returns the number of the first record indexed at or after SD's hour, searching month
        /// files from SD's month through the current month; -1 if none.
        /// </summary>
        public int FindNo(DateTime SD)
        {
            DateTime FD = new DateTime(SD.Year, SD.Month, SD.Day, SD.Hour, 0, 0);
            DateTime ND = DateTime.Now;
            int I;
            int[] Indexes = null;
            for (int i = FD.Year; i <= ND.Year; i++)
            {
                if (i == FD.Year) I = FD.Month;
                else I = 1;
                int E;
                if (i == ND.Year) E = ND.Month;
                else E = 12;
                for (int j = I; j <= E; j++)
                {
                    DateTime DT = new DateTime(i, j, 1);
                    bool TB = ReadIndex(DT, 0, 32 * 24, ref Indexes);
                    if (TB)
                    {
                        for (int K = 0; K < Indexes.Length; K++)
                        {
                            // K/24 is the day of the month and K%24 the hour; row 0 is skipped and
                            // a row past the month's last day ends that month.
                            int Y = K / 24;
                            if (Y <= 0) continue;
                            if (Y > DateTime.DaysInMonth(i, j)) break;
                            DateTime DU = new DateTime(i, j, K / 24, K % 24, 0, 0);
                            if (Indexes[K] >= 0 && DU >= FD)
                            {
                                return Indexes[K];
                            }
                        }
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Writes a header line, then one line per record read with LastFirst, so the newest Count
        /// records come out newest first; errors are logged, not thrown.
        /// </summary>
        public override void SaveAsCSV(string FileName, TLanguage Lang, ref TSourceGroup[,] SG)
        {
            TextWriter TW = null;
            FileStream FS = null;
            try
            {
                FS = System.IO.File.Open(FileName, FileMode.Create, FileAccess.Write);
                TW = new StreamWriter(FS, Encoding.UTF8);
                string S = "";
                T Rec = new T();
                TW.WriteLine(Rec.HeaderText(Lang));

                int Count = this.Count();
                T[] Ts = new T[Count];
                for (int i = 0; i < Count; i++) Ts[i] = new T();
                Read(Ts, 0, Count, true);
                for (int i = 0; i < Count; i++)
                {
                    Rec = Ts[i];
                    S = Rec.ToString(ref SG);
                    TW.WriteLine(S);
                }
                TW.Flush();
                TW.Close();
            }
            catch (Exception e)
            {
                TRecorder.AddRecorderExceptionToLog("SaveasCSV", e);
            }
            finally
            {
                if (TW != null) TW.Close();
                if (FS != null) FS.Close();
            }
        }
    }
}
