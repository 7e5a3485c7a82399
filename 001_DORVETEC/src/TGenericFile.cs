/*
 * Keeps a fixed-size ring of T records in one binary file. The file has a 16-byte header of four
 * ints, followed by MAX_RECORD_COUNT slots, each holding the marshaled size of T plus one checksum
 * byte. Add advances an absolute Index, rewrites the header and overwrites slot Index %
 * MAX_RECORD_COUNT, so once the ring is full each new record replaces the oldest. Update, Count
 * and Read call CheckFile first to validate the header and the file size, then map a position
 * counted from the oldest or the newest record onto a slot. Every public operation runs under one
 * static lock and reuses the shared Buffer and the reader and writer objects.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using ZalroVik;

namespace DORVETEC
{
//*****************************************************************************
	public class TGenericFile<T> where  T : MyGenericRecord,new()
	{
        /// <summary>
        /// The lock is static in a generic class, so it is shared by all instances with the same T
        /// but not across different T. C# locks are re-entrant, so Add, Update and Read can call
        /// CheckFile while already holding it.
        /// </summary>
        public static object locker = new object();
		/// <summary>
		/// Sets how many slots the ring has; Init sets it to 1000. A file created with one value
		/// fails the CheckFile size test when opened with another.
		/// </summary>
		public int MAX_RECORD_COUNT;

        public string FileName;
        /// <summary>
        /// Holds exactly one record and is reused by every read and write, so it must only be
        /// touched inside the lock.
        /// </summary>
        public byte[] Buffer;

        public TFileIOReader  FileR;
        public TFileIOWriter FileW;

        public T BT;
        public T[] BBT;


		public TGenericFile()
		{
            Init();
        }
        public void Init()
        {
            MAX_RECORD_COUNT = 1000;
            // RecordLength() depends only on T, so the buffer size stays fixed for the life of the
            // object.
            Buffer = new byte[RecordLength()];
            FileR = new TFileIOReader();
            FileW = new TFileIOWriter();

            BT = new T();
            BBT = new T[1];
            BBT[0] = new T();
        }
        public bool Update(ref T t, int No, bool LastFirst)
        {
            lock (locker)
            {
                int Count = 0;
                int Index = 0;
                if (CheckFile(true, ref Count, ref Index))
                {
                    // No must name a stored record: with Count 3, No may be 0 to 2. Otherwise
                    // nothing is written and false is returned.
                    if (Count > No)
                    {
                        int p;
                        if (!LastFirst)
                        {
                            // Oldest-first: the oldest slot is Count slots back from the one after
                            // the newest, so record No sits No slots past Index+1-Count, wrapped.
                            // With 1000 slots, Index 1005 and No 0 gives slot 6.
                            p = (Index + 1 - Count + No + MAX_RECORD_COUNT) % MAX_RECORD_COUNT;
                        }
                        else
                        {
                            // Newest-first: No steps back from the newest slot, and adding
                            // MAX_RECORD_COUNT keeps the value non-negative before the modulo.
                            // With Index 1005 and No 2 this gives slot 3.
                            p = (Index - No + MAX_RECORD_COUNT) % MAX_RECORD_COUNT;
                        }
                        try
                        {
                            if (!FileW.Open(FileName))
                            {
                                return false;
                            }
                            // The checksum byte is recomputed over the first BlockSize() bytes so
                            // that Read accepts the replaced record.
                            TUtils.SerializeExact(t, Buffer);
                            Buffer[RecordLength() - 1] = (byte)TUtils.ArraySubCRC(Buffer, 0, BlockSize());
                            // Only this record's slot is overwritten and the header is left alone,
                            // so Count and Index do not change.
                            return (FileW.Seek(HeaderLength() + p * RecordLength())) & (FileW.Write(Buffer, Buffer.Length));
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                        finally
                        {
                            FileW.Close();
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// datalar 1000 adet-los
        /// </summary>
        public bool Add(ref T t)
        {
            lock (locker)
            {
                int Count = 0;
                int Index = -1;
                // A missing or invalid file is rebuilt empty, and any records a damaged file held
                // are lost. A freshly created file still holds Index -1, which CheckFile rejects,
                // so the first Add after CreateFile rebuilds it once more before writing.
                if (!CheckFile(true, ref Count, ref Index))
                {
                    if (!CreateFile()) return false;
                    Count = 0;
                    Index = -1;
                }
                try
                {
                    if (!FileW.Open(FileName))
                    {
                        return false;
                    }
                    // Count grows by one until it reaches MAX_RECORD_COUNT and then stays there,
                    // while Index keeps growing. From then on, each add overwrites the oldest
                    // record.
                    Count++;
                    if (Count > MAX_RECORD_COUNT)
                        Count = MAX_RECORD_COUNT;      //Count
                    int c = Count + 99;
                    Index++;     //Index End To Start, Cyclic Nature
                    // The caller's object receives its absolute record number.
                    t.No = Index;   //Assign Absolute No
                    if (!FileW.Seek(0))
                        return false;
                    int k = Index + 99;
                    c = Count + 99;
                    // Header layout is Index, Index+99, Count, Count+99, and the +99 copies let
                    // CheckFile detect a damaged header. After the first add to an empty file it
                    // holds 0, 99, 1, 100.
                    bool res = FileW.WriteInt(Index) & FileW.WriteInt(k) & FileW.WriteInt(Count) & FileW.WriteInt(c);
                    if (!res)
                        return false;
                    TUtils.SerializeExact(t, Buffer);
                    Buffer[RecordLength() - 1] = (byte)TUtils.ArraySubCRC(Buffer, 0, BlockSize());
                    // Example: with Index 1000 the record goes to slot 0 at byte offset 16,
                    // replacing the record written with Index 0.
                    return (FileW.Seek(HeaderLength() + (Index % MAX_RECORD_COUNT) * RecordLength())) & (FileW.Write(Buffer, Buffer.Length));
                }
                catch (Exception)
                {
                    return false;
                }
                finally
                {
                    FileW.Close();
                }
            }
        }
        public bool CreateFile()
        {
            lock (locker)
            {
                if (TUtils.FileExists(FileName))
                {
                    // The existing file is deleted first, so every stored record is lost.
                    File.Delete(FileName);
                }
                try
                {
                    FileW.Open(FileName);

                    int Count = 0;
                    int c = Count + 99;

                    int Index = -1;
                    int k = Index + 99;

                    // Writes an empty header: Index -1 and Count 0, each followed by its +99 check
                    // value.
                    bool res = FileW.WriteInt(Index) & FileW.WriteInt(k) & FileW.WriteInt(Count) & FileW.WriteInt(c);
                    if (!res)
                        return false;
                    T tt = new T();
                    TUtils.SerializeExact(tt, Buffer);
                    Buffer[RecordLength() - 1] = (byte)TUtils.ArraySubCRC(Buffer, 0, BlockSize());
                    // Every slot is pre-filled with a default T and its checksum, so the file
                    // reaches the full size CheckFile expects.
                    for (int i = 0; i < MAX_RECORD_COUNT; i++)
                    {
                        FileW.Write(Buffer, Buffer.Length);
                    }
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
                finally
                {
                    FileW.Close();
                }
            }
        }

        /// <summary>
        /// Returns the number of stored records, at most MAX_RECORD_COUNT, or -1 when the file is
        /// missing or fails CheckFile.
        /// </summary>
        public int Count()
        {
            lock (locker)
            {
                bool Repair = true;
                int Count = 0;
                int Index = 0;
                if (CheckFile(true, ref Count, ref Index))
                {
                    return Count;
                }
                return -1;
            }
        }
        /// <summary>
        /// Like Count(), but also returns the absolute Index of the newest record through the ref
        /// argument. That value is only meaningful when the result is not -1.
        /// </summary>
        public int Count(ref int Index)
        {
            lock (locker)
            {
                bool Repair = true;
                int Count = 0;
                if (CheckFile(true, ref Count, ref Index))
                {
                    return Count;
                }
                return -1;
            }
        }
        /// <summary>
        /// Returns true only if the file exists, both header copies match, Index and Count are
        /// consistent, and the size equals the header plus MAX_RECORD_COUNT records. Count and
        /// Index receive the header values as they are read, so ignore them when the result is
        /// false.
        /// </summary>
        public bool CheckFile(bool Repair, ref int Count, ref int Index)
        {
            lock (locker)
            {
                Count = 0;
                Index = -1;
                if (!TUtils.FileExists(FileName))
                {
                    return false;
                }
                try
                {
                    if (!FileR.Open(FileName))
                    {
                        return false;
                    }
                    long N = FileR.Size();
                    if (N < HeaderLength())
                    {
                        return false;       //err-5
                    }
                    int Count1 = 0;
                    int Index1 = 0;
                    if (!FileR.ReadInt(ref Index)) return false;
                    if (!FileR.ReadInt(ref Index1)) return false;
                    if (!FileR.ReadInt(ref Count)) return false;
                    if (!FileR.ReadInt(ref Count1)) return false;

                    if ((Index + 99) != Index1) return false;
                    if ((Count + 99) != Count1) return false;
                    // Index is absolute and must not be negative. Before the ring fills, Index
                    // must be below Count: Count 5 allows Index up to 4. An empty file (Index -1)
                    // fails here.
                    if (Index < 0 || (Count < MAX_RECORD_COUNT && Index >= Count))
                    {
                        return false;       //err-9
                    }
                    // With a 40-byte T, each record is 41 bytes and the file must be exactly 41016
                    // bytes.
                    if (N != MAX_RECORD_COUNT * RecordLength() + HeaderLength())
                    {
                        return false;       //err-13
                    }
                    return true;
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
        }
        /// <summary>
        /// Fills ts[0..N-1] with N consecutive records starting at position Start, counted from the
        /// oldest record or, with LastFirst, from the newest. ts must hold at least N elements.
        /// </summary>
        public bool Read(T[] ts, int Start, int N, bool LastFirst)
        {
            lock (locker)
            {
                int Count = 0;
                int Index = 0;
                if (CheckFile(true, ref Count, ref Index))
                {
                    if (Count <= 0)
                        return false;
                    // The whole range must lie within the stored records: with Count 10, Start 8
                    // and N 3 the call is refused.
                    if (Start >= Count || ((Start + N) > Count))
                        return false;
                    try
                    {
                        if (!FileR.Open(FileName))
                        {
                            return false;
                        }
                        for (int i = 0; i < N; i++)
                        {
                            int p;
                            if (!LastFirst)
                            {
                                // Oldest-first, as in Update: with Count 3, Index 2 and Start 0, i
                                // runs over slots 0, 1 and 2.
                                p = (Index + 1 - Count + Start + i + MAX_RECORD_COUNT) % MAX_RECORD_COUNT;
                            }
                            else
                            {
                                p = (Index - Start - i + MAX_RECORD_COUNT) % MAX_RECORD_COUNT;
                            }
                            FileR.Seek(HeaderLength() + p * RecordLength());
                            FileR.Read(Buffer, Buffer.Length);
                            // A record whose checksum byte does not match is not deserialized.
                            // ts[i] keeps its previous object and is only flagged Valid 0, and the
                            // call still returns true.
                            if ((Buffer[RecordLength() - 1] == (byte)TUtils.ArraySubCRC(Buffer, 0, BlockSize())))
                            {
                                ts[i] = (T)TUtils.RawDeserialize(Buffer, typeof(T));
                                ts[i].Valid = 1;
                            }
                            else
                            {
                                ts[i].Valid = 0;
                            }
                        }
                        return true;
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
                return false;
            }
        }

        /// <summary>
        /// Marshaled size of T, which fixes the record size on disk. Changing the fields of T
        /// changes it, and existing files then fail the size check.
        /// </summary>
        public int BlockSize()
        {
            return Marshal.SizeOf(typeof(T));
        }
        public int RecordLength()
        {
            return BlockSize() + 1;
        }
        public int HeaderLength()
        {
            // Four 32-bit ints, so 16 bytes.
            return 4 * Marshal.SizeOf(Type.GetType("System.Int32"));
        }
    }

    //***************************************************************************
}
