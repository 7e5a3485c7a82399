using System.IO;
using System.Windows.Forms;

namespace DORVETEC
{
    /// <summary>
    /// The PC program's helpers: those of ZalroVik.TUtils, with texts in the program's language
    /// and messages and questions as message boxes.
    /// </summary>
    public class TUtils : ZalroVik.TUtils
    {
        public static new string Lang(string Turkish, string English)
        {
            return TLogs.Lang() == ZalroVik.TLanguage.langTurkish ? Turkish : English;
        }

        public static new void Message(string Message)
        {
            MessageBox.Show(Message);
        }

        public static bool Approval(string Message)
        {
            return MessageBox.Show(Message, "", MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        /// <summary>
        /// The program's folder, with a closing separator.
        /// </summary>
        public static string RunExePath()
        {
            return Application.StartupPath + Path.DirectorySeparatorChar;
        }
    }
}
