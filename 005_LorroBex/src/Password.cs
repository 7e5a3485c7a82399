using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroVik;

namespace LorroBex
{
    /// <summary>
    /// Log-in: the user is chosen from the users of the parameters and gives his password. A
    /// right password makes him the current user (Security.CurrentUser).
    /// </summary>
    public class Password : Form
    {
        private KeyTextButton cmbUser;
        private KeyTextButton textPassword;
        private Label lblResult;
        private bool Accepted;

        public Password(int User)
        {
            TouchForm.Setup(this, TUtils.Lang("ŞİFRE", "PASSWORD"), 480, 230);
            Label lblUser = new Label();
            lblUser.Text = TUtils.Lang("Kullanıcı", "User");
            lblUser.SetBounds(10, 15, 140, 28);
            Label lblPassword = new Label();
            lblPassword.Text = TUtils.Lang("Şifre", "Password");
            lblPassword.SetBounds(10, 60, 140, 28);
            cmbUser = new KeyTextButton();
            cmbUser.KType = KeyTextButton.TKeyType.KeyOptions;
            cmbUser.SetBounds(160, 10, 300, 36);
            // Each option's index equals the user's index in Security.User, and Ok_Click relies on
            // this to look up the password.
            foreach (TUser U in TDevMan.Param.Security.User)
                cmbUser.Options.Add(U.Name);
            // A User outside the list offers user 0 first.
            cmbUser.Value = (User >= 0 && User < cmbUser.Options.Count) ? User : 0;
            textPassword = new KeyTextButton();
            textPassword.KType = KeyTextButton.TKeyType.KeyAlpha;
            textPassword.PasswordChar = '*';
            // The password entry takes at most 15 characters.
            textPassword.MaxLen = 15;
            textPassword.SetBounds(160, 55, 300, 36);
            lblResult = new Label();
            lblResult.ForeColor = Color.Red;
            lblResult.SetBounds(10, 100, 460, 28);
            Controls.Add(lblUser);
            Controls.Add(lblPassword);
            Controls.Add(cmbUser);
            Controls.Add(textPassword);
            Controls.Add(lblResult);
            TouchForm.AddButton(this, TUtils.Lang("İPTAL", "CANCEL"), 170, 170, 140, 50, Cancel_Click);
            TouchForm.AddButton(this, "OK", 320, 170, 140, 50, Ok_Click);
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            if (textPassword.Text == TDevMan.Param.Security.User[cmbUser.Value].Password)
            {
                // CurrentUser is set before the log entry is built, so the login is recorded under
                // the new user's name.
                Security.CurrentUser = cmbUser.Value;
                TOLog Log = new TOLog();
                Log.Operator = Security.CurrentUserName();
                Log.Def = TUtils.Lang("GİRİŞ", "LOGIN");
                TOLogMan.AddOLog(ref Log);
                Accepted = true;
                Close();
            }
            else
            {
                lblResult.Text = TUtils.Lang("YANLIŞ ŞİFRE!", "WRONG PASSWORD!");
                // A wrong password clears the entry and keeps the form open for another try.
                textPassword.Text = "";
            }
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// True when a user logged in with his password; User is the one offered first.
        /// </summary>
        public static bool Ask(int User)
        {
            using (Password F = new Password(User))
            {
                F.ShowDialog();
                return F.Accepted;
            }
        }
    }
}
