using System.Windows.Forms;

namespace DORVETEC
{
    /// <summary>
    /// A window that asks for a password.
    /// </summary>
    public class Ask : Form
    {
        private TextBox textPassword;

        public Ask()
        {
            Text = TUtils.Lang("ŞİFRE", "PASSWORD");
            ClientSize = new System.Drawing.Size(300, 90);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            textPassword = new TextBox();
            textPassword.PasswordChar = '*';
            textPassword.SetBounds(10, 15, 280, 24);
            Controls.Add(textPassword);
            Button comOk = new Button();
            comOk.Text = "OK";
            comOk.SetBounds(110, 50, 80, 28);
            comOk.DialogResult = DialogResult.OK;
            Controls.Add(comOk);
            AcceptButton = comOk;
        }

        /// <summary>
        /// The password typed, or null when the window is closed without OK.
        /// </summary>
        public static string enterPassword()
        {
            using (Ask F = new Ask())
                return F.ShowDialog() == DialogResult.OK ? F.textPassword.Text : null;
        }

        /// <summary>
        /// True when the password typed is Stored.
        /// </summary>
        public static bool AskPassword(string Stored)
        {
            string Typed = enterPassword();
            if (Typed == null) return false;
            if (Typed == Stored) return true;
            TUtils.Message(TUtils.Lang("Yanlış şifre", "Wrong password"));
            return false;
        }
    }
}
