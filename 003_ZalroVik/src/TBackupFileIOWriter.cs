/*
 * Mirrors every open, write, seek and close to a main file and a backup file whose name comes from
 * TUtils.BackupFileNameEx. Each call goes to the main writer first, and because of the &&
 * short-circuit the backup call runs only when the main call returns true.
 */
using System.Windows.Forms;

namespace ZalroVik
{
    #region TBackupFileIOWriter
    public class TBackupFileIOWriter
    {
        public void Init()
        {

        }

        TFileIOWriter Main = new TFileIOWriter();
        TFileIOWriter Backup = new TFileIOWriter();

        string FileName;

        public TBackupFileIOWriter()
        {
            Init();
        }

        /// <summary>
        /// If the main open succeeds but the backup open fails, this returns false with the main
        /// file still open.
        /// </summary>
        public bool Open(string FN)
        {
            return Main.Open(FN) && Backup.Open(TUtils.BackupFileNameEx(FN));
        }

        public bool Close(string FN)
        {
            return Main.Close() && Backup.Close();
        }      

        /// <summary>
        /// The same Count bytes from BUFFER go to both files.
        /// </summary>
        public bool Write(byte[] BUFFER, int Count)
        {
            return Main.Write(BUFFER, Count) && Backup.Write(BUFFER, Count);
        }

        public bool WriteInt(int Value)
        {
            return Main.WriteInt(Value) && Backup.WriteInt(Value);
        }

        public bool Seek(int Pos)
        {
            return Main.Seek(Pos) && Backup.Seek(Pos);
        }

    }
    #endregion
}
