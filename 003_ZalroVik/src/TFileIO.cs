using System;
using System.IO;
using System.Xml.Serialization;

namespace ZalroVik
{
    /// <summary>
    /// Reads and writes one object as an XML file.
    /// </summary>
    public class TFileIO<T> where T : new()
    {
        public string FileName;

        public TFileIO(string FName)
        {
            FileName = FName;
        }

        /// <summary>
        /// A missing or unreadable file gives a new object with its defaults.
        /// </summary>
        public T Read(XmlSerializer CF)
        {
            try
            {
                if (File.Exists(FileName))
                {
                    using (FileStream FS = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        return (T)CF.Deserialize(FS);
                    }
                }
            }
            catch (Exception e)
            {
                TRecorder.AddRecorderExceptionToLog("TFileIO.Read " + FileName, e);
            }
            return new T();
        }

        public void Write(T t, string FName, XmlSerializer CF)
        {
            using (FileStream FS = new FileStream(FName, FileMode.Create, FileAccess.Write))
            {
                CF.Serialize(FS, t);
            }
        }

        /// <summary>
        /// Serializes into memory first, so a failing serialization leaves the file as it was.
        /// </summary>
        public void WriteFileOverMemory(T t, string FName, XmlSerializer CF)
        {
            MemoryStream MS = new MemoryStream();
            CF.Serialize(MS, t);
            File.WriteAllBytes(FName, MS.ToArray());
        }
    }
}
