/*
 * Abstract base for writers that take byte messages, initialize, and save data as CSV, with public
 * limits of 256 records per file, 32 files per directory and 65536 records.
 */
using System.Windows.Forms;

namespace ZalroVik
{
    public abstract class TGenericWriterBaseClass
    {
        public int RNo;
        public abstract bool TakeData(byte[] Message);
        public abstract void Init();
        public abstract void SaveAsCSV(string FileName, TLanguage Lang, ref TSourceGroup[,] SG);


        public int MAX_RECORD_INAFILE = 256;
        public int MAX_FILE_INADIR = 32;
        public int MAX_RECORD_COUNT =65536;
        public string FileName;
        public int Tag = 0;
    }

}
