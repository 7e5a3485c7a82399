/*
 * Static helpers for a device application: paths built on a main folder, text chosen by the
 * current language setting, message and approval dialogs, struct and array marshaling to bytes,
 * and file utilities. Checksummed files share one layout: a data block followed by a 4-byte int
 * holding the XOR of the block's bytes. CreateFile and WriteCRC produce that layout and CheckFile
 * validates it. Process launches and a registry write cover device-level actions.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices; 
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using ZalroVik;
using Microsoft.Win32;


namespace LorroBex
{
    public class TUtils
    {

        /// <summary>
        /// The Win32 call returns nonzero on success and fills the three byte counts; GetDiskInf
        /// exposes it.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        private static extern int GetDiskFreeSpaceEx(string lpDirectoryName, out ulong lpFreeBytesAvailable, out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes);

        [DllImport("io.dll")]
        public static extern void ReStart(bool coldBoot);

        /// <summary>
        /// Path pieces such as "Archive/" are appended directly to this value, so it is expected to
        /// end with a separator.
        /// </summary>
        public static string MainPath()
        {
            return ZalroVik.TUtils.MainPath();
        }
    
        public static bool FileExists(string FileName)
        {
            return File.Exists(FileName);
        }

        /// <summary>
        /// Only the archive folder is created; RunPath resolves to the same folder.
        /// </summary>
        public static void CreateDirectories()
        {                                                 
            if (!Directory.Exists(ArchivePath()))
                Directory.CreateDirectory(ArchivePath());       
        }

        /// <summary>
        /// Returns the same folder as ArchivePath, so logs and Version.txt land there.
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
        /// Parses with Convert.ToInt32: "42" gives true and "4a" gives false. Null converts to 0
        /// and gives true. A value beyond the int range throws OverflowException, which is not
        /// caught here.
        /// </summary>
        public static bool IsNumeric(string Value)
        {
            try
            {
                Convert.ToInt32(Value);
                return true;
            }
            catch (System.FormatException)
            {
                return false;
            }
        }
    
        /// <summary>
        /// Builds a numeric format pattern with DP decimal places; for example, DP 2 gives "0.00".
        /// Any DP outside 0 to 3 falls back to "0".
        /// </summary>
        public static string NokForm(int DP)
        {
            switch(DP)
            {
                case 0: return "0";
                case 1: return "0.0";
                case 2: return "0.00";
                case 3: return "0.000";
            }
            return "0";
        }

        /// <summary>
        /// Works like NokForm but uses a comma as the decimal mark; for example, DP 2 gives "0,00".
        /// </summary>
        public static string NokFormExcell(int DP)
        {
            switch (DP)
            {
                case 0: return "0";
                case 1: return "0,0";
                case 2: return "0,00";
                case 3: return "0,000";
            }
            return "0";
        }

        /// <summary>
        /// Returns a power of ten as a double: 3 gives 1000 and -2 gives 0.01.
        /// </summary>
        public static double Pow(int i)
        {
            return Math.Pow(10, i);
        }

        public static void Message(string Message)
        {
            ERROR.ShowError(Message);
        }
  
        public static void MessageWait(string Message, int W)
        {
            ERROR.ShowError(Message,W);
        }
    
        /// <summary>
        /// Shows a success or failure text in the current language through Message.
        /// </summary>
        public static void MessageSuccess(bool result)
        {
            if (result == true)
                Message(Lang("BAŞARILI.","SUCCESS."));
            else
                Message(Lang("BAŞARISIZ OLDU!", "FAILED!"));    
        }

        public static bool Approval(string Message)
        {
            bool ret = APPROVAL.ShowApproval(Message);
            return ret;
        }

        /// <summary>
        /// Picks the text by TDevMan.Param.Lang. Turkish is returned while Param is null, and
        /// English for any language value other than the two handled cases.
        /// </summary>
        public static string Lang(string Turkish, string English)
        {
            if (TDevMan.Param != null)
            {
              switch(TDevMan.Param.Lang)
              {                                     
                  case TLanguage.langTurkish:return Turkish;
                  case TLanguage.langEnglish: return English; 
            }
          return English;
            }
            return Turkish;
        }

        /// <summary>
        /// Marshals a formatted struct into unmanaged memory and copies its Marshal.SizeOf bytes
        /// into Dest from index 0, so Dest must be at least that long. fDeleteOld is false because
        /// the buffer is freshly allocated.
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
        /// Works like SerializeExact, but the bytes go to Dest starting at Start, so Dest needs
        /// Start plus the struct size in bytes.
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
        /// Returns the last access time, not the write time. A missing file yields a fixed fallback
        /// date, so callers always get a value.
        /// </summary>
        public static DateTime FileDate(string Path)
        {
            if (File.Exists(Path))
            {
                FileInfo fileInfo = new FileInfo(Path);
                return fileInfo.LastAccessTime; 
            }
            return new DateTime(2002, 1, 1);
        }

        /// <summary>
        /// Packs Count floats as 4 bytes each in BitConverter order. Float i occupies Dest[4*i] to
        /// Dest[4*i+3], so Dest needs 4*Count bytes.
        /// </summary>
        public static void ConvertToByteArray(float[] Source, byte[] Dest, int Count)
        {
            byte[] FlotAsArray = new byte[4];
            for (int i = 0; i < Count; i++)
            {
                FlotAsArray = System.BitConverter.GetBytes(Source[i]);
                for (int j = 0; j < 4; j++)
                    Dest[4 * i + j] = FlotAsArray[j];
            }
        }

        /// <summary>
        /// Uses the same packing for doubles at 8 bytes each, so Dest needs 8*Count bytes.
        /// </summary>
        public static void ConvertDoubleToByteArray(double[] Source, byte[] Dest, int Count)
        {
            byte[] FlotAsArray = new byte[8];
            for (int i = 0; i < Count; i++)
            {
                FlotAsArray = System.BitConverter.GetBytes(Source[i]);
                for (int j = 0; j < 8; j++)
                    Dest[8 * i + j] = FlotAsArray[j];
            }
        }    

        /// <summary>
        /// Reverses ConvertToByteArray, reading float i from byte offset 4*i; Source needs 4*Count
        /// bytes.
        /// </summary>
        public static void ConvertToFloatArray(byte[] Source, float[] Dest, int Count)
        {
            float temp;
            for (int i = 0; i < Count; i++)
            {
                temp = System.BitConverter.ToSingle(Source, 4 * i);
                Dest[i] = temp;
            }
        }
    
        /// <summary>
        /// Returns null instead of throwing when the array is shorter than the struct; extra
        /// trailing bytes are ignored.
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
        /// A missing file and any error both give 0, so 0 does not tell an empty file apart.
        /// </summary>
        public static long FileSize(string Path)
        {          
            try
            {         
                if (File.Exists(Path))
                {
                    FileInfo fileInfo = new FileInfo(Path);
                    return fileInfo.Length;  
                }
                else
                    return 0;
            }
            catch(Exception)
            {
                return 0;    
            }            
        }
    
        /// <summary>
        /// Returns the XOR of all bytes, so the result stays in 0 to 255; for example, {0x01, 0x03,
        /// 0x04} gives 0x06. Zero bytes do not change it, and an empty array gives 0.
        /// </summary>
        public static int ArrayCRC(byte[] Array)
        {
            int C = 0;
            for (int i = 0; i < Array.Length; i++)
                C ^= Array[i];
                return C;
        }

        /// <summary>
        /// Takes the XOR over Array[Start] to Array[Start+Count-1]; a Count of 0 gives 0.
        /// </summary>
        public static int ArraySubCRC(byte[] Array, int Start, int Count)
        {
            int C = 0;
            for (int i = Start; i < Start + Count; i++)
                C ^= Array[i];
            return C;
        }

        /// <summary>
        /// Copies Count bytes from Source at SStart into Dest at Start. For example, with Start 4,
        /// SStart 0 and Count 2, Dest[4]=Source[0] and Dest[5]=Source[1].
        /// </summary>
        public static void CopyByteArray(byte[] Dest, int Start, byte[] Source, int SStart, int Count)
        {
            for(int i=Start;i<Start+Count;i++)
                Dest[i] = Source[SStart+ i- Start];
        }
    
        /// <summary>
        /// Reads the first eight characters as bits, with B[7] as the lowest, so "00000101" gives
        /// 5. Any character other than '1' counts as 0, and a string shorter than eight characters
        /// throws.
        /// </summary>
        public static byte Binary(string B)
        {
            int R = 0;
            for (int i = 0; i < 8; i++)
            {
                if (B[7-i] == '1')
                    R = R + (int)Math.Pow(2, i);
            }
            return (byte)R; 
        }
    
        public static string DiskName()
        {
            return @"\FlashDisk";
        }
        
        /// <summary>
        /// Queries the \FlashDisk volume. The return value is the Win32 result, nonzero on success.
        /// </summary>
        public static int GetDiskInf(ref ulong freeBytesAvailable, ref ulong totalBytes, ref ulong freeBytes)
        {             
            return GetDiskFreeSpaceEx(DiskName(),out freeBytesAvailable,out totalBytes,out freeBytes); 
        }

        /// <summary>
        /// Drops the remainder modulo 60000000, so 125000000 becomes 120000000. Because C# keeps
        /// the dividend's sign in %, negative values round toward zero.
        /// </summary>
        public static long RemoveSeconds(long Time)
        {
            return Time - (Time % 60000000);    
        }

        /// <summary>
        /// Returns a pattern for DateTime.ToString, not a formatted date.
        /// </summary>
        public static string DateString()
        {
            return "dd/MM/yy HH:mm:ss";
        }

        /// <summary>
        /// Registry.SetValue with an int stores a DWORD, 1 to enable and 0 to disable. The outcome,
        /// or the exception message, is shown in a message box.
        /// </summary>
        public static void SetPerfCounters(bool perfOn)
        {
            string root = "HKEY_LOCAL_MACHINE";
            string keypath = @"SOFTWARE\Microsoft\.NETCompactFramework\PerfMonitor";
            string key = root + @"\" + keypath;
            int on;
            if (perfOn)
                on = 0x00000001;
            else
                on = 0x00000000;
            try
            {
                Registry.SetValue(key, "Counters", on);
                if (perfOn) 
                    MessageBox.Show("Performance Counters On");
                else 
                    MessageBox.Show("Performance Counters Off"); 
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message);
            }
        }

        public static void Reboot()
        {
            Process.Start("update.exe", "/rc");    
        }

        /// <summary>
        /// Launches only when the executable exists on the flash disk; otherwise the call does
        /// nothing.
        /// </summary>
        public static void remoteDesktop()
        {
            string path = "\\flashdisk\\autorun\\recorder\\cerdisp.exe";
            if (File.Exists(path))
                Process.Start(path, "-w -c");       
        }

        public static void SaveReg()
        {
            Process.Start("update.exe", "/fu");
        }

        public static void WriteVersions()
        {
            FileStream SW = new FileStream(RunPath() + "Version.txt", FileMode.OpenOrCreate);
            StreamWriter W = new StreamWriter(SW);  
            W.Write("Embedded Version : " + GCNF.EmbeddedVersion());
            W.Close();
            SW.Close();
        }

        /// <summary>
        /// Prefixes only the file-name part, so data.bin in a folder becomes BU_data.bin in the
        /// same folder. This differs from BackupFileName, which prefixes the whole string.
        /// </summary>
        public static string BackupFileNameEx(string FileName)
        {
            return Path.GetDirectoryName(FileName) + "/BU_" + Path.GetFileName(FileName);
        }

        /// <summary>
        /// Copies when Dest is missing, creating its folder first, or overwrites when the two
        /// last-write times differ. Equal times skip the copy. Any exception gives false.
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
                        File.Copy(Source, Dest, true);
                }
                return true;
            }  
            catch (Exception)
            { 
                return false; 
            }
        }    

        /// <summary>
        /// Directory is joined to "Sync.txt" directly, so it must end with a separator. Only the
        /// first line is parsed, as "dd.MM.yyyy HH:mm:ss", and D changes only when parsing
        /// succeeds.
        /// </summary>
        public static bool ReadSyncDate(string Directory, ref DateTime D)
        {            
            string FileName = Directory + "Sync.txt";
            if (File.Exists(FileName))
            {
                FileStream SR = new FileStream(FileName, FileMode.OpenOrCreate,FileAccess.ReadWrite,FileShare.ReadWrite);
                StreamReader R = new StreamReader(SR);    
                try
                {
                    string Line = R.ReadLine();
                    D =DateTime.ParseExact(Line,"dd.MM.yyyy HH:mm:ss",CultureInfo.CurrentCulture);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
                finally
                {
                    R.Close();
                    SR.Close();    
                }
            }
            return false;
        }

        /// <summary>
        /// Appends one line to a file in RunPath. FileShare.ReadWrite lets other handles read or
        /// write the file meanwhile.
        /// </summary>
        public static void AddLog(string Message, string FileName)
        {
            FileStream FS = new FileStream(RunPath() + FileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
            StreamWriter SW = new StreamWriter(FS);
            SW.WriteLine(Message);
            SW.Close();
            FS.Close();  
        }

        /// <summary>
        /// Reads BlockSize bytes, then the stored int, and compares that int with the XOR of the
        /// block. The block is allocated 4 bytes larger, but those bytes stay zero and leave the
        /// XOR unchanged, so the value matches what WriteCRC and CreateFile store. A missing file,
        /// a failed ReadInt or any exception gives false.
        /// </summary>
        public static bool CheckFile(string FileName, int BlockSize)
        { 
            TFileIOReader Reader = new TFileIOReader();
            try
            {
                if (File.Exists(FileName))
                {
                    Reader.Open(FileName);
                    byte[] Block = new byte[BlockSize + 4];
                    Reader.Read(Block, BlockSize);
                    int C=0;
                    if (Reader.ReadInt(ref C))
                    {
                        int NCRC = ArrayCRC(Block);
                        return (NCRC == C);        
                    }    
                }
                return false;
            }
            catch (Exception)
            {
                return false; 
            }
            finally
            {
                Reader.Close();
            }
        }  

        /// <summary>
        /// Computes the XOR of the first BlockSize bytes and writes it as an int at offset
        /// BlockSize. The reader is closed before the writer opens the same file, so the two
        /// handles do not overlap.
        /// </summary>
        public static bool WriteCRC(string FileName, int BlockSize)
        {
            TFileIOWriter Writer = new TFileIOWriter();
            TFileIOReader Reader = new TFileIOReader();
            try
            {
                if (File.Exists(FileName))
                {
                    Reader.Open(FileName);
                    byte[] Block = new byte[BlockSize];
                    Reader.Read(Block, BlockSize);
                    int C = ArrayCRC(Block);
                    Reader.Close();
                    Writer.Open(FileName);
                    Writer.Seek(BlockSize);
                    Writer.WriteInt(C);
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;  
            }
            finally
            {
                Reader.Close();  
                Writer.Close();    
            }
        }

        /// <summary>
        /// Only validates through CheckFile and returns that result; it does not restore anything
        /// from a backup.
        /// </summary>
        public static bool RecoverFile(string FileName, int BlockSize)
        {                            
            try
            {
                bool ret = CheckFile(FileName, BlockSize);
                return ret;
            }
            catch (Exception)
            {
                return false;   
            }
        }
   
        
        /// <summary>
        /// Prefixes the whole string, so "dir/a.bin" becomes "BU_dir/a.bin"; BackupFileNameEx
        /// prefixes just the file name.
        /// </summary>
        public static string BackupFileName(string FileName)
        {
            return "BU_"+FileName;
        }

        /// <summary>
        /// Writes Buffer followed by its XOR as an int, which is the layout CheckFile expects with
        /// BlockSize equal to Buffer.Length. With Backup set, the same bytes also go to the BU_
        /// file named by BackupFileNameEx. Any exception gives false, possibly after the main file
        /// was already written.
        /// </summary>
        public static bool CreateFile(string FileName, byte[] Buffer , bool Backup)
        { 
            TFileIOWriter Writer = new TFileIOWriter();        
            try
            {
                int C = TUtils.ArrayCRC(Buffer);
                Writer.Open(FileName);     
                Writer.Write(Buffer, Buffer.Length);  
                Writer.WriteInt(C);
                Writer.Close();
                if (Backup)
                {
                    Writer.Open(BackupFileNameEx(FileName));
                    Writer.Write(Buffer, Buffer.Length);
                    Writer.WriteInt(C);
                    Writer.Close();    
                }
                return true;
            }
            catch (Exception)
            {
                return false;    
            }
            finally
            {
                Writer.Close();
            }
        }

        /// <summary>
        /// Appends the array's values to L in order.
        /// </summary>
        public static void AddToIntList(List<int> L, int[] Array)
        {
             for(int i=0;i<Array.Length;i++)
                L.Add(Array[i]);    
        }
     
        /// <summary>
        /// Works like RawDeserialize but starts reading at offset Start. For example, with an
        /// 8-byte struct, Start 3 and a 10-byte array, 3+8 exceeds 10 and null is returned.
        /// </summary>
        public static object RawDeserializeEx(byte[] rawdatas, Type anytype, int Start)
        {
            int rawsize = Marshal.SizeOf(anytype);
            if (Start + rawsize > rawdatas.Length)
                return null;
            IntPtr buffer = Marshal.AllocHGlobal(rawsize);
            Marshal.Copy(rawdatas, Start, buffer, rawsize);
            object retobj = Marshal.PtrToStructure(buffer, anytype);
            Marshal.FreeHGlobal(buffer);
            return retobj;
        }
    
        /// <summary>
        /// Replaces Dest with a new array of Count ints, reading int i from byte offset 4*i in
        /// BitConverter order.
        /// </summary>
        public static void ConvertToIntArray(byte[] Source, ref int[] Dest, int Count)
        {
            Dest = new int[Count]; 
            int temp;
            for (int i = 0; i < Count; i++)
            {
                temp = System.BitConverter.ToInt32(Source, 4 * i);
                Dest[i] = temp;
            }
        }

        public static string HTMLEncodeSpecialChars(string text) 
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text) 
            {
                // Only characters above 127 become numeric entities, for example 'ş' gives
                // "&#351;". ASCII, including '<' and '&', passes through unchanged.
                if (c > 127)
                    sb.Append(string.Format("&#{0};", (int)c));
                else 
                    sb.Append(c);
            }
            return sb.ToString();
        }

    }
}
