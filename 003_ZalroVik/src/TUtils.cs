/*
 * Static helpers for a Windows CE program, which imports coredll.dll. Storage paths all derive
 * from MainPath, which throws when the card folder is missing. Byte-level helpers convert between
 * primitives, marshalled structs and byte arrays. An XOR checksum backs a file layout of a data
 * block followed by a 4-byte checksum: CreateFile writes it, WriteCRC rewrites the checksum and
 * CheckFile verifies it. The rest covers language-dependent text chosen by the shared UtilsLang
 * field and WinForms helpers that scale, re-font and center controls against TScreen.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Globalization;

using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;

namespace ZalroVik
{
    public class TUtils
    {

        [DllImport("io.dll")]
        public static extern bool SelectNativeColor(ref Int32 Color, IntPtr Hwnd);
        [DllImport("coredll.dll")]
        public static extern void keybd_event(byte bVk, byte bScan, Int32 dwFlags, Int32 dwExtraInfo);
        [DllImport("io.dll")]
        public static extern void ReStart(bool coldBoot);
        /// <summary>
        /// Win32 returns nonzero on success and zero on failure; GetDiskInf passes that result
        /// through unchanged.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        private static extern int GetDiskFreeSpaceEx(string lpDirectoryName,
            out ulong lpFreeBytesAvailable,
            out ulong lpTotalNumberOfBytes,
            out ulong lpTotalNumberOfFreeBytes);

        /// <summary>
        /// Shared language switch read by Lang; changing it affects every later Lang call.
        /// </summary>
        public static TLanguage UtilsLang = TLanguage.langEnglish;

        public static bool SelectColor(ref Color C, IntPtr Hwnd)
        {
            Int32 lColor;
            lColor = C.ToArgb();
            if (SelectNativeColor(ref lColor, Hwnd))
            {
                // The native value is unpacked with red in the lowest byte, green next and blue
                // third: 0x00FF8040 gives R=0x40, G=0x80, B=0xFF. The alpha byte is dropped.
                C = Color.FromArgb((Int32)(lColor & 0xFF), (Int32)((lColor & 0xFF00) >> 8), (Int32)((lColor & 0xFF0000) >> 16));
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Root for every path helper below; paths are built by plain concatenation, so it must
        /// keep its trailing separator.
        /// </summary>
        public static string MainPathDirectorty = @"\SD Card\";
        
        /// <summary>
        /// Throws instead of returning an empty path, so RunPath, ArchivePath, CreateDirectories
        /// and the log, version and CRC writers all throw when the folder is missing.
        /// </summary>
        public static string MainPath()
        {
            if (!Directory.Exists(MainPathDirectorty))
            {
                throw (new System.Exception("Disk Error"));
            }
            return MainPathDirectorty;
        }

        public static bool FileExists(string FileName)
        {
            return File.Exists(FileName);
        }



        /// <summary>
        /// Creates the archive folder only if absent; Directory.CreateDirectory also creates any
        /// missing parent folders.
        /// </summary>
        public static void CreateDirectories()
        {
            if (!Directory.Exists(ArchivePath()))
            {
                Directory.CreateDirectory(ArchivePath());
            }
        }

        /// <summary>
        /// Returns the same folder as ArchivePath, so AddLog and WriteVersions write into the
        /// archive folder.
        /// </summary>
        public static string RunPath()
        {
            return MainPath() + "Archive/";
        }


        public static string ArchivePath()
        {
            return MainPath() + "Archive/";
        }

        /// <summary>
        /// Only FormatException is caught, so text too large for Int32 throws OverflowException
        /// rather than returning false. A null string converts to 0 and returns true.
        /// </summary>
        public static bool IsNumeric(string Value)
        {
            try
            {
                int i = Convert.ToInt32(Value);
                return true;
            }
            catch (FormatException)
            {

                return false;
            }
        }


        /// <summary>
        /// Maps 0 to 5 decimal places to a .NET format pattern, for example 2 gives "0.00". Any
        /// other count, including negatives, falls back to "0".
        /// </summary>
        public static string NokForm(int DP)
        {
            switch (DP)
            {
                case 0: { return "0"; }
                case 1: { return "0.0"; }
                case 2: { return "0.00"; }
                case 3: { return "0.000"; }
                case 4: { return "0.0000"; }
                case 5: { return "0.00000"; }
                default: { return "0"; }
            }

        }


        /// <summary>
        /// Same mapping as NokForm, but with a comma where NokForm uses a point; out-of-range
        /// counts also give "0".
        /// </summary>
        public static string NokFormExcell(int DP)
        {
            switch (DP)
            {
                case 0: { return "0"; }
                case 1: { return "0,0"; }
                case 2: { return "0,00"; }
                case 3: { return "0,000"; }
                case 4: { return "0,0000"; }
                case 5: { return "0,00000"; }
                default: { return "0"; }
            }

        }


        /// <summary>
        /// Power of ten as a double, for example Pow(3) is 1000.0 and Pow(-2) is 0.01.
        /// </summary>
        public static double Pow(int i)
        {
            return Math.Pow(10, i);
        }



        /// <summary>
        /// Only langTurkish selects the first argument; any other UtilsLang value, including ones
        /// not listed, returns the English text.
        /// </summary>
        public static string Lang(string Turkish, string English)
        {
            switch (UtilsLang)
            {
                case TLanguage.langTurkish:
                    {
                        return Turkish;
                    }
                case TLanguage.langEnglish:
                    {
                        return English;
                    }

            }

            return English;
        }


        /// <summary>
        /// Marshals the struct into temporary unmanaged memory and copies its Marshal.SizeOf bytes
        /// to the start of Dest. Dest must hold at least that many bytes, otherwise Marshal.Copy
        /// throws. If Copy throws, the unmanaged buffer is not freed.
        /// </summary>
        public static void SerializeExact(object anything, byte[] Dest)
        {
            int rawsize = Marshal.SizeOf(anything);
            IntPtr buffer = Marshal.AllocHGlobal(rawsize);
            Marshal.StructureToPtr(anything, buffer, false);
            Marshal.Copy(buffer, Dest, 0, rawsize);
            Marshal.FreeHGlobal(buffer);
        }

        /// <summary>
        /// Same as SerializeExact but writes at Start, so Dest needs Start + SizeOf bytes.
        /// </summary>
        public static void SerializeExactEx(object anything, byte[] Dest, int Start)
        {
            int rawsize = Marshal.SizeOf(anything);
            IntPtr buffer = Marshal.AllocHGlobal(rawsize);
            Marshal.StructureToPtr(anything, buffer, false);
            Marshal.Copy(buffer, Dest, Start, rawsize);
            Marshal.FreeHGlobal(buffer);
        }


        


        /// <summary>
        /// Uses the last access time, not the write time. A missing file returns a fixed early date
        /// instead of throwing.
        /// </summary>
        public static DateTime FileDate(string Path)
        {
            if (File.Exists(Path))
            {
                FileInfo FI = new FileInfo(Path);
                return FI.LastAccessTime;
            }
            return new DateTime(2002, 1, 1);
        }

        /// <summary>
        /// Each float takes 4 bytes in BitConverter's host order at offset 4*i, so Dest needs at
        /// least 4*Count bytes.
        /// </summary>
        public static void ConvertToByteArray(float[] Source, byte[] Dest, int Count)
        {
            byte[] DS = new byte[4];
            for (int i = 0; i < Count; i++)
            {
                DS = BitConverter.GetBytes(Source[i]);
                for (int k = 0; k < 4; k++)
                {
                    Dest[4 * i + k] = (byte)DS[k];
                }
            }
        }


        /// <summary>
        /// Forwards the text to ERROR.ShowError.
        /// </summary>
        public static void Message(string Message)
        {
            ERROR.ShowError(Message);
        }


        /// <summary>
        /// Same layout as ConvertToByteArray with 8 bytes per double, so Dest needs 8*Count bytes.
        /// </summary>
        public static void ConvertDoubleToByteArray(double[] Source, byte[] Dest, int Count)
        {
            byte[] DS = new byte[8];
            for (int i = 0; i < Count; i++)
            {
                DS = BitConverter.GetBytes(Source[i]);
                for (int k = 0; k < 8; k++)
                {
                    Dest[8 * i + k] = (byte)DS[k];
                }
            }
        }

        /// <summary>
        /// Reverse of ConvertToByteArray: float i is read from offset 4*i, so Source needs 4*Count
        /// bytes.
        /// </summary>
        public static void ConvertToFloatArray(byte[] Source, float[] Dest, int Count)
        {
            byte[] DS = new byte[4];
            float S;
            for (int i = 0; i < Count; i++)
            {
                S = BitConverter.ToSingle(Source, 4 * i);
                Dest[i] = S;
            }
        }


        /// <summary>
        /// Returns null when the array is shorter than the struct's marshalled size; otherwise the
        /// object is built from the first SizeOf bytes.
        /// </summary>
        public static object RawDeserialize(byte[] rawdatas, Type anytype)
        {
            int rawsize = Marshal.SizeOf(anytype);
            if (rawsize > rawdatas.Length)
                return null;
            IntPtr buffer = Marshal.AllocHGlobal(rawsize);
            Marshal.Copy(rawdatas, 0, buffer, rawsize);
            object retobj = Marshal.PtrToStructure(buffer, anytype);
            Marshal.FreeHGlobal(buffer);
            return retobj;
        }

        /// <summary>
        /// Returns 0 both for a missing file and for any exception, so a 0 result cannot tell an
        /// empty file from a failed lookup.
        /// </summary>
        public static long FileSize(string Path)
        {
            try
            {
                if (File.Exists(Path))
                {
                    FileInfo FI = new FileInfo(Path);
                    return FI.Length;
                }
                return 0;
            }
            catch (Exception)
            {
                return 0;
            }

        }



        /// <summary>
        /// XOR of every byte, so the result always lies in 0..255. An empty array gives 0. Example:
        /// {0x12, 0x34} gives 0x26. Zero bytes never change the result.
        /// </summary>
        public static int ArrayCRC(byte[] Array)
        {
            int Count = 0;
            for (int i = 0; i < Array.Length; i++)
            {
                Count = Count ^ Array[i];
            }
            return Count;
        }


        /// <summary>
        /// XOR over indices Start to Start+Count-1; a Count of 0 gives 0.
        /// </summary>
        public static int ArraySubCRC(byte[] Array, int Start, int Count)
        {
            int crcCount = 0;
            for (int i = Start; i < Start + Count; i++)
            {
                crcCount = crcCount ^ Array[i];
            }
            return crcCount;
        }

        /// <summary>
        /// Copies element by element: Dest[Start+j] = Source[SStart+j] for j from 0 to Count-1.
        /// </summary>
        public static void CopyByteArray(byte[] Dest, int Start, byte[] Source, int SStart, int Count)
        {
            for (int i = Start; i < Start + Count; i++)
            {
                Dest[i] = Source[SStart + i - Start];
            }
        }

        /// <summary>
        /// Reads the first 8 characters most significant bit first, so "00000101" gives 5. Any
        /// character other than '1' counts as 0, and a string shorter than 8 throws.
        /// </summary>
        public static byte Binary(string B)
        {
            int R = 0;
            for (int i = 0; i < 8; i++)
            {
                if (B[7 - i] == '1')
                    R = R + (int)(System.Math.Pow(2, i));
            }
            return (byte)(R);
        }

        public static string DiskName()
        {
            return "\\SD Card";
        }

        public static int GetDiskInf(ref ulong freeBytesAvailable, ref ulong totalBytes, ref ulong freeBytes)
        {
            return GetDiskFreeSpaceEx(DiskName(),
                out freeBytesAvailable,
                out totalBytes,
                out freeBytes);

        }


        /// <summary>
        /// Rounds down to a multiple of 60000000: 125000000 gives 120000000. For negative input the
        /// % keeps the sign, so the value moves toward zero.
        /// </summary>
        public static long RemoveSeconds(long Time)
        {
            return Time - Time % 60000000;

        }

        /// <summary>
        /// Returns a format pattern for DateTime.ToString, not a formatted date.
        /// </summary>
        public static string DateString()
        {
            return "dd/MM/yy HH:mm:ss";
        }


        /// <summary>
        /// Writes the Counters flag as 1 or 0 under the Compact Framework PerfMonitor key. The
        /// outcome or the exception text is shown in a message box, so the method never throws.
        /// </summary>
        public static void SetPerfCounters(bool perfOn)
        {
            string hklm = @"HKEY_LOCAL_MACHINE";
            string netCfSub = @"SOFTWARE\Microsoft\.NETCompactFramework\PerfMonitor";
            string netCfKey = hklm + @"\" + netCfSub;
            int counterFlag = (perfOn) ? 1 : 0;
            try
            {
                Registry.SetValue(netCfKey, "Counters", counterFlag);
                if (perfOn) System.Windows.Forms.MessageBox.Show("Performance Counters On");
                else System.Windows.Forms.MessageBox.Show("Performance Counters Off");
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Starts update.exe with the given argument and returns at once without waiting for it.
        /// </summary>
        public static void Reboot()
        {
            System.Diagnostics.Process.Start("update.exe", "/rc");
        }


        public static void SaveReg()
        {
            System.Diagnostics.Process.Start("update.exe", "/fu");
        }

        public static void WriteVersions()
        {
            FileStream fs = new FileStream(RunPath() + "Version.txt", FileMode.OpenOrCreate);
            StreamWriter sw = new StreamWriter(fs);
            sw.Write("Embedded Version : " + TSourceManager.Version);
            sw.Close();
            fs.Close();
        }

        /// <summary>
        /// Writes the current local time in the exact pattern ReadSyncDate parses. Directory is
        /// joined by concatenation, so it must end with a separator.
        /// </summary>
        public static void WriteSyncDate(string Directory)
        {
            string DT = Directory + "Sync.txt";
            FileStream fs = new FileStream(DT, FileMode.OpenOrCreate);
            StreamWriter sw = new StreamWriter(fs);
            sw.Write(System.DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"));
            sw.Close();
            fs.Close();
        }

        /// <summary>
        /// Inserts the prefix before the file name and keeps the folder: "\SD Card\Archive\a.dat"
        /// gives "\SD Card\Archive/BU_a.dat".
        /// </summary>
        public static string BackupFileNameEx(string FileName)
        {
            return Path.GetDirectoryName(FileName) +
                        "/BU_" +
                        Path.GetFileName(FileName);
        }
        /// <summary>
        /// Copies when the destination is missing, creating its folder first. An existing
        /// destination is overwritten only when the last write times differ. Any exception returns
        /// false.
        /// </summary>
        public static bool CopyFile(string Source, string Dest)
        {
            try
            {
                if (!File.Exists(Dest))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Dest));
                    File.Copy(Source, Dest);
                }
                else
                {
                    if (File.GetLastWriteTime(Source) != File.GetLastWriteTime(Dest))
                    {
                        File.Copy(Source, Dest, true);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                string S = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Parses the dd.MM.yyyy HH:mm:ss stamp. A missing or unparsable file returns false and leaves D
        /// unchanged.
        /// </summary>
        public static bool ReadSyncDate(string Directory, ref DateTime D)
        {
            string DT = Directory + "Sync.txt";
            if (File.Exists(DT))
            {
                // FileShare.ReadWrite lets other handles keep the file open during the read. The
                // finally block closes both streams even after the returns inside try or catch.
                FileStream fs = new FileStream(DT, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                StreamReader sr = new StreamReader(fs);
                try
                {
                    string Line = sr.ReadLine();
                    D = DateTime.ParseExact(Line, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
                finally
                {
                    sr.Close();
                    fs.Close();
                }
            }
            return false;
        }

        /// <summary>
        /// FileMode.Append creates the file if needed and adds one line at its end under RunPath.
        /// </summary>
        public static void AddLog(string Message, string FileName)
        {
            FileStream fs = new FileStream(RunPath() + FileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
            StreamWriter sw = new StreamWriter(fs);
            sw.WriteLine(Message);
            sw.Close();
            fs.Close();
        }




        /// <summary>
        /// Expects the layout written by CreateFile: BlockSize data bytes followed by a 4-byte
        /// checksum. Returns false for a missing file, a missing checksum, a mismatch or any logged
        /// exception.
        /// </summary>
        public static bool CheckFile(string FileName, int BlockSize)
        {
            TFileIOReader FR = new TFileIOReader();
            try
            {
                if (File.Exists(FileName))
                {
                    FR.Open(FileName);
                    // The 4 extra bytes, if left zero, do not change the XOR, so the checksum
                    // effectively covers the data block.
                    byte[] B = new byte[BlockSize + 4];
                    FR.Read(B, BlockSize);
                    int Val = 0;
                    if (FR.ReadInt(ref Val))
                    {
                        int CRC = TUtils.ArrayCRC(B);
                        return (CRC == Val);
                    }                    
                }
                return false;
            }
            catch (Exception ex)
            {
                TRecorder.AddRecorderExceptionToLog("CheckFile", ex);
                return false;
            }
            finally
            {
                FR.Close();
            }
        }

        /// <summary>
        /// Recomputes the XOR over the first BlockSize bytes and writes it as an int right after
        /// the block, giving the layout CheckFile verifies.
        /// </summary>
        public static bool WriteCRC(string FileName, int BlockSize)
        {
            TFileIOWriter FW = new TFileIOWriter();
            TFileIOReader FR = new TFileIOReader();
            try
            {
                if (File.Exists(FileName))
                {
                    FR.Open(FileName);
                    byte[] B = new byte[BlockSize];
                    FR.Read(B, BlockSize);
                    int CRC = TUtils.ArrayCRC(B);
                    // The reader is closed before the writer opens, so the same file is never held
                    // by both handles at once.
                    FR.Close();
                    FW.Open(FileName);
                    FW.Seek(BlockSize);
                    FW.WriteInt(CRC);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                TRecorder.AddRecorderExceptionToLog("WriteCRC", ex);
                return false;
            }
            finally
            {
                FR.Close();
                FW.Close();
            }
        }



        /// <summary>
        /// Only runs CheckFile and returns its verdict; nothing is repaired.
        /// </summary>
        public static bool RecoverFile(string FileName, int BlockSize)
        {
            try
            {                
                bool R = CheckFile(FileName, BlockSize);                
                return R;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Prefixes the bare name only, unlike BackupFileNameEx, which keeps the folder part.
        /// </summary>
        public static string BackupFileName(string FileName)
        {
            return "BU_" + FileName;
        }


        /// <summary>
        /// Writes the buffer followed by its XOR checksum, optionally repeating both into the BU_
        /// copy. An exception, even one during the backup after the main file is written, is logged
        /// and returns false.
        /// </summary>
        public static bool CreateFile(string FileName, byte[] Buffer, bool Backup)
        {
            TFileIOWriter FW = new TFileIOWriter();
            try
            {
                int CRC = ArrayCRC(Buffer);
                FW.Open(FileName);
                FW.Write(Buffer, Buffer.Length);
                FW.WriteInt(CRC);
                FW.Close();
                if (Backup)
                {
                    FW.Open(BackupFileNameEx(FileName));
                    FW.Write(Buffer, Buffer.Length);
                    FW.WriteInt(CRC);
                    FW.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                TRecorder.AddRecorderExceptionToLog("CreateFile", ex);
                return false;
            }
            finally
            {
                FW.Close();
            }
        }


        public static void AddToIntList(List<Int32> L, int[] Array)
        {
            for (int i = 0; i < Array.Length; i++)
            {
                L.Add(Array[i]);
            }
        }


        /// <summary>
        /// Reads the struct from offset Start. The null check compares the struct size with the
        /// whole array length, not with the bytes left after Start.
        /// </summary>
        public static object RawDeserializeEx(byte[] rawdatas, Type anytype, int Start)
        {            
            int rawsize = Marshal.SizeOf(anytype);
            if (rawsize > rawdatas.Length)
                return null;
            IntPtr buffer = Marshal.AllocHGlobal(rawsize);
            Marshal.Copy(rawdatas, Start, buffer, rawsize);
            object retobj = Marshal.PtrToStructure(buffer, anytype);
            Marshal.FreeHGlobal(buffer);
            return retobj;
        }


        /// <summary>
        /// Replaces the caller's array with a new one of Count ints read in host order from offset
        /// 4*i; Source needs 4*Count bytes.
        /// </summary>
        public static void ConvertToIntArray(byte[] Source, ref int[] Dest, int Count)
        {
            byte[] DS = new byte[4];
            Int32 I;
            Dest = new int[Count];
            for (int i = 0; i < Count; i++)
            {
                I = BitConverter.ToInt32(Source, 4 * i);
                Dest[i] = I;
            }
        }


        /// <summary>
        /// Only characters above 127 become numeric entities, for example 'ç' (231) becomes
        /// "&amp;#231;". ASCII characters such as '&lt;' and '&amp;' pass through unchanged. Null
        /// gives an empty string.
        /// </summary>
        public static string HTMLEncodeSpecialChars(string text)
        {
            if (text == null)
                return "";

            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                if (c > 127)
                    sb.Append(string.Format("&#{0};", (int)c));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }


        /// <summary>
        /// Maps sample-rate ordinals 0 to 8 onto 1, 5, 10, 20, 50, 100, 150, 300 and 600; any other
        /// ordinal gives 1.
        /// </summary>
        public static int GetInterval(TSampleRate S)
        {
            switch ((int)S)
            {
                case 0: { return 1; }
                case 1: { return 5; }
                case 2: { return 10; }
                case 3: { return 20; }
                case 4: { return 50; }
                case 5: { return 100; }
                case 6: { return 150; }
                case 7: { return 300; }
                case 8: { return 600; }
                default: { return 1; }
            }
        }

        /// <summary>
        /// Reads a big-endian int by reversing the bytes for BitConverter on a little-endian host:
        /// {0x00, 0x00, 0x01, 0x02} at offset 0 gives 258. Too few bytes return 0, the same as a
        /// real zero.
        /// </summary>
        public static int TakeInt32(ref byte[] Buffer, int Ofset)
        {
            int R = 0;
            if (!((Buffer.Length) < (Ofset + 4)))
            {
                byte[] B = new byte[4] { Buffer[Ofset + 3], Buffer[Ofset + 2], Buffer[Ofset + 1], Buffer[Ofset] };
                R = BitConverter.ToInt32(B, 0);
            }
            return R;
        }

        /// <summary>
        /// Big-endian 16-bit read with sign extension: {0xFF, 0xFE} gives -2. A short buffer
        /// returns 0.
        /// </summary>
        public static int TakeShort(ref byte[] Buffer, int Ofset)
        {
            int R = 0;
            if (!((Buffer.Length) < (Ofset + 2)))
            {
                byte[] B = new byte[2] { Buffer[Ofset + 1], Buffer[Ofset] };
                R = BitConverter.ToInt16(B, 0);
            }
            return R;
        }


        /// <summary>
        /// Recurses into every child; an exception while setting one control's font is swallowed,
        /// so the rest of the tree is still processed.
        /// </summary>
        public static void ScaleFonts(Control C, Font NewFont)
        {
            try
            {
                C.Font = NewFont;
            }
            catch (Exception) { }

            if (C.Controls.Count > 0)
            {
                foreach (Control T in C.Controls)
                {
                    ScaleFonts(T, NewFont);
                }
            }
        }


        /// <summary>
        /// Scales position and size and truncates toward zero: Width 75 at scale 1.33 becomes 99.
        /// Children are scaled recursively, and failures are swallowed per control.
        /// </summary>
        public static void ScaleForm(Control C, SizeF scale)
        {
            try
            {
                C.Left = (int)(C.Left * scale.Width);
                C.Top = (int)(C.Top * scale.Height);
                C.Width = (int)(C.Width * scale.Width);
                C.Height = (int)(C.Height * scale.Height);
            }
            catch (Exception) { }

            if (C.Controls.Count > 0)
            {

                foreach (Control T in C.Controls)
                {
                    ScaleForm(T, scale);
                }
            }
        }

        /// <summary>
        /// Scales only the children, leaving C itself at its current position and size.
        /// </summary>
        public static void ScaleFormEx(Control C, SizeF scale)
        {
            if (C.Controls.Count > 0)
            {

                foreach (Control T in C.Controls)
                {
                    ScaleForm(T, scale);
                }
            }

        }
        



        /// <summary>
        /// Creates the form only when the reference is null and hooks OnPaint once, so the form is
        /// recentred on every repaint.
        /// </summary>
        public static void CheckForm<T>(ref T t) where T : System.Windows.Forms.Form, new()
        {
            if (t == null)
            {
                t = new T();
                t.Paint += new PaintEventHandler(OnPaint);
            }

        }

        /// <summary>
        /// Centers the form on TScreen and assigns only when a value differs. Example: a 240x320
        /// screen and a 200x100 form give Left 20 and Top 110.
        /// </summary>
        public static void OnPaint(Object sender, PaintEventArgs e)
        {
            Form FR = (Form)sender;
            int Mx = TScreen.Width;
            int My = TScreen.Height;
            int Dx = (Mx - FR.Width) / 2;
            int Dy = (My - FR.Height) / 2;
            if (FR.Top != Dy) FR.Top = Dy;
            if (FR.Left != Dx) FR.Left = Dx;
        }

        public static void DisposeForm<T>(ref T t) where T : System.Windows.Forms.Form, new()
        {
        }

        /// <summary>
        /// Same centering as OnPaint but assigned unconditionally; a form larger than the screen
        /// gets negative offsets.
        /// </summary>
        public static void CenterForm(Control F)
        {
            int Mx = TScreen.Width;
            int My = TScreen.Height;
            F.Left = (Mx - F.Width) / 2;
            F.Top = (My - F.Height) / 2;
        }


        /// <summary>
        /// Fills exactly 12 slots, so the array needs at least 12 entries. Slot 5 takes the given
        /// foreground color.
        /// </summary>
        public static void DefeaultColors(ref int[] ChannelColors, Color ForeGround)
        {
            ChannelColors[0] = Color.Green.ToArgb();
            ChannelColors[1] = Color.Red.ToArgb();
            ChannelColors[2] = Color.Orange.ToArgb();
            ChannelColors[3] = Color.Blue.ToArgb();
            ChannelColors[4] = Color.Magenta.ToArgb();
            ChannelColors[5] = ForeGround.ToArgb();
            ChannelColors[6] = Color.Yellow.ToArgb();
            ChannelColors[7] = Color.Maroon.ToArgb();
            ChannelColors[8] = Color.Olive.ToArgb();
            ChannelColors[9] = Color.DarkViolet.ToArgb();
            ChannelColors[10] = Color.Turquoise.ToArgb();
            ChannelColors[11] = Color.RoyalBlue.ToArgb();

        }



        /// <summary>
        /// Copies 12 colors into ScreenConstants.ChannelColors and installs the drawing options on
        /// TScreen.
        /// </summary>
        public static void SetScreenColors(int[] ChannelColors, TDrawingOptions DO)
        {
            if (ChannelColors == null)
            {
                // The replacement array is local to this call, so the caller's null reference
                // stays null; only the screen constants receive the defaults with a white
                // foreground.
                ChannelColors = new int[12];
                DefeaultColors(ref ChannelColors, Color.White);
            }
            for (int i = 0; i < 12; i++)
            {
                ScreenConstants.ChannelColors[i] = Color.FromArgb(ChannelColors[i]);
            }
            TScreen.DrawingOptions = DO;

        }


        /// <summary>
        /// Every vertical scrollbar inside the grid is set to 40 wide. The grid is narrowed by 30
        /// and widened by 30 around this, so its net width is unchanged.
        /// </summary>
        public static void ShowScroll(DataGrid Grid)
        {
            foreach (Control C in Grid.Controls)
            {
                if (C.GetType() == typeof(VScrollBar))
                {
                    Grid.Width = Grid.Width - 30;
                    C.Width = 40;
                    Grid.Width = Grid.Width + 30;
                }
            }
        }


    }
}
