/*
 * Builds a fixed-size dialog, centred on its parent, that shows the program name and assembly
 * version, with an OK button that closes it.
 */
using System.Windows.Forms;

namespace DORVETEC
{
    /// <summary>
    /// The program's version, and a window that shows it.
    /// </summary>
    public class About : Form
    {
        /// <summary>
        /// Read once from the assembly's version number when the class is first used.
        /// </summary>
        public static string Version = typeof(About).Assembly.GetName().Version.ToString();

        public About()
        {
            Text = TUtils.Lang("HAKKINDA", "ABOUT");
            ClientSize = new System.Drawing.Size(300, 110);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Label lblVersion = new Label();
            lblVersion.Text = "DORVETEC " + TUtils.Lang("Versiyon ", "Version ") + Version;
            lblVersion.SetBounds(10, 20, 280, 24);
            Controls.Add(lblVersion);
            Button comOk = new Button();
            comOk.Text = "OK";
            comOk.SetBounds(110, 65, 80, 28);
            // Setting DialogResult makes a click close the dialog when it was opened with
            // ShowDialog.
            comOk.DialogResult = DialogResult.OK;
            Controls.Add(comOk);
        }
    }
}
