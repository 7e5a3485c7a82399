/*
 * A modal touch dialog for browsing folders below a root. The label shows the current folder and
 * the list shows its subfolders, and LoadDirs refreshes both after each move. OPEN steps into the
 * selected subfolder, UP steps to the parent while it stays within the root, and NEW, when
 * allowed, creates a subfolder and steps into it. Select shows the dialog and returns the current
 * folder only if OK was pressed.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ZalroVik
{
    /// <summary>
    /// Choice of a folder under a root folder: open a folder from the list, go up, and, where
    /// allowed, make a new folder.
    /// </summary>
    public class SELECTDIR : Form
    {
        private string Root;
        private string Current;
        private Label lblPath;
        private ListBox listDirs;
        private bool Accepted;

        public SELECTDIR(string RootDir, string Start, bool AllowNew)
        {
            TouchForm.Setup(this, TUtils.Lang("KLASÖR SEÇ", "SELECT FOLDER"), 600, 420);
            // A missing root falls back to the root of the drive that holds the current working
            // directory.
            Root = Directory.Exists(RootDir) ? RootDir : Path.GetPathRoot(Path.GetFullPath("."));
            // The start folder is used only when it is given and exists; otherwise browsing starts
            // at the root.
            Current = (Start != null && Start != "" && Directory.Exists(Start)) ? Start : Root;
            lblPath = new Label();
            lblPath.Font = TouchForm.KeyFont;
            lblPath.SetBounds(10, 10, 580, 30);
            listDirs = new ListBox();
            listDirs.Font = TouchForm.KeyFont;
            listDirs.SetBounds(10, 45, 420, 310);
            Controls.Add(lblPath);
            Controls.Add(listDirs);
            TouchForm.AddButton(this, TUtils.Lang("AÇ", "OPEN"), 440, 45, 150, 50, Open_Click);
            TouchForm.AddButton(this, TUtils.Lang("YUKARI", "UP"), 440, 100, 150, 50, Up_Click);
            if (AllowNew)
                TouchForm.AddButton(this, TUtils.Lang("YENİ", "NEW"), 440, 155, 150, 50, New_Click);
            TouchForm.AddButton(this, TUtils.Lang("İPTAL", "CANCEL"), 280, 365, 150, 45, Cancel_Click);
            TouchForm.AddButton(this, "OK", 440, 365, 150, 45, Ok_Click);
            LoadDirs();
        }

        /// <summary>
        /// A listing error, such as denied access, leaves the list empty and appends the error
        /// message to the path label.
        /// </summary>
        private void LoadDirs()
        {
            lblPath.Text = Current;
            listDirs.Items.Clear();
            try
            {
                foreach (string D in Directory.GetDirectories(Current))
                    listDirs.Items.Add(Path.GetFileName(D));
            }
            catch (Exception e)
            {
                lblPath.Text = Current + " : " + e.Message;
            }
        }

        private void Open_Click(object sender, EventArgs e)
        {
            if (listDirs.SelectedIndex < 0) return;
            // The list holds bare folder names, so the full path is rebuilt from the current
            // folder.
            Current = Path.Combine(Current, (string)listDirs.SelectedItem);
            LoadDirs();
        }

        /// <summary>
        /// Goes to the parent folder, but never above the root.
        /// </summary>
        private void Up_Click(object sender, EventArgs e)
        {
            // A trailing separator is dropped first, since GetDirectoryName of C:\Data\Logs\ would
            // give C:\Data\Logs itself; trimmed, it gives C:\Data.
            string Parent = Path.GetDirectoryName(Current.TrimEnd(Path.DirectorySeparatorChar));
            // With root C:\Data, going up from C:\Data\Logs reaches C:\Data, but from C:\Data the
            // parent C:\ does not start with the root text and is refused. At a drive root the
            // parent is null and nothing happens.
            if (Parent == null || !Path.GetFullPath(Parent + Path.DirectorySeparatorChar).StartsWith(Path.GetFullPath(Root)))
                return;
            Current = Parent;
            LoadDirs();
        }

        private void New_Click(object sender, EventArgs e)
        {
            // An empty or blank name does nothing.
            string Name = Keyboard.ShowKeyboard("", Keyboard.KeyboardType.Standard, 32, 0, 0, 0, '\0').Trim();
            if (Name == "") return;
            try
            {
                // The dialog moves into the new folder only when it was created. On failure the
                // message is shown and the current folder stays.
                Directory.CreateDirectory(Path.Combine(Current, Name));
                Current = Path.Combine(Current, Name);
            }
            catch (Exception ex)
            {
                TUtils.Message(ex.Message);
            }
            LoadDirs();
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            Accepted = true;
            Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The chosen folder, without a closing separator, or Start when cancelled.
        /// </summary>
        public static string Select(string RootDir, string Start, bool AllowNew)
        {
            using (SELECTDIR F = new SELECTDIR(RootDir, Start, AllowNew))
            {
                F.ShowDialog();
                // The trailing separator is trimmed, so callers get the same form whether or not
                // the path ended with one.
                return F.Accepted ? F.Current.TrimEnd(Path.DirectorySeparatorChar) : Start;
            }
        }
    }
}
