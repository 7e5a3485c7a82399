using System.IO;
using System.Windows.Forms;
using ZalroVik;

namespace DORVETEC
{
    /// <summary>
    /// Takes a recorder's data from its disk: the archive folder copied from the recorder's card
    /// is synchronised into the recorder's archive copy, and its tag and type are read from it.
    /// </summary>
    public class RECORDERDEF
    {
        /// <summary>
        /// Copies Source (a recorder's archive folder) into device No's archive copy and takes
        /// the tag and type from its Param.xml. False when Source is no recorder archive.
        /// </summary>
        public static bool Configure(int No, string Source)
        {
            if (!File.Exists(Path.Combine(Source, "Param.xml"))) return false;
            TRDevice D = TDevMan.DeviceParam.Device[No];
            D.ID = No;
            Directory.CreateDirectory(D.ArchiveDirectory());
            TDirSychronization Sync = new TDirSychronization();
            Sync.SourceDir = Source.TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            Sync.DestinationDir = D.ArchiveDirectory();
            Sync.Complete = true;
            Sync.Sychronize();
            TParam P = TParam.Read(D.ArchiveDirectory() + "Param.xml");
            D.Tag = P.DeviceTag;
            D.Type = P.DeviceType;
            return true;
        }

        /// <summary>
        /// Asks for the folder and takes the recorder's data from it.
        /// </summary>
        public static void Configure(int No)
        {
            using (FolderBrowserDialog FB = new FolderBrowserDialog())
            {
                if (FB.ShowDialog() != DialogResult.OK) return;
                if (!Configure(No, FB.SelectedPath))
                    TUtils.Message(TUtils.Lang("Kayıt cihazı arşivi bulunamadı", "No recorder archive in that folder"));
            }
        }
    }
}
