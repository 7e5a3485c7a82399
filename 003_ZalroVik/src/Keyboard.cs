/*
 * A touch keyboard of letter, digit and symbol keys over one text box. Keys append through Type,
 * which holds the length limit, and the case key flips every single-letter key with Turkish
 * casing. ShowKeyboard reuses the single instance K, resetting its text, limit, mask and result
 * before each showing. A numeric request goes to the numeric keypad instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroVik
{
    /// <summary>
    /// The on-screen keyboard for text fields. K is the one instance, made ahead by the splash
    /// screen or on first use.
    /// </summary>
    public class Keyboard : Form
    {
        public enum KeyboardType
        {
            Standard,
            kybNumeric
        }

        public static Keyboard K;

        static readonly string[] Rows = { "1234567890", "QWERTYUIOPĞÜ", "ASDFGHJKLŞİ", "ZXCVBNMÖÇ.,", "-_@/:#*+()=" };
        static readonly System.Globalization.CultureInfo Turkish = new System.Globalization.CultureInfo("tr-TR");
        private TextBox textValue;
        private bool Accepted;
        /// <summary>
        /// ShowKeyboard does not reset this, so the case chosen last stays for the next showing.
        /// </summary>
        private bool Lower = false;

        public Keyboard()
        {
            TouchForm.Setup(this, TUtils.Lang("KLAVYE", "KEYBOARD"), 638, 420);
            textValue = new TextBox();
            textValue.Font = new Font("Arial", 20F, FontStyle.Regular);
            textValue.SetBounds(10, 10, 618, 40);
            Controls.Add(textValue);
            for (int r = 0; r < Rows.Length; r++)
            {
                for (int c = 0; c < Rows[r].Length; c++)
                    TouchForm.AddButton(this, Rows[r][c].ToString(), 10 + c * 52, 60 + r * 55, 50, 50, Key_Click);
            }
            TouchForm.AddButton(this, "abc", 10, 340, 80, 50, Case_Click);
            TouchForm.AddButton(this, TUtils.Lang("BOŞLUK", "SPACE"), 95, 340, 150, 50, Space_Click);
            TouchForm.AddButton(this, "<-", 250, 340, 70, 50, Back_Click);
            TouchForm.AddButton(this, TUtils.Lang("SİL", "CLEAR"), 325, 340, 90, 50, Clear_Click);
            TouchForm.AddButton(this, TUtils.Lang("İPTAL", "CANCEL"), 420, 340, 100, 50, Cancel_Click);
            TouchForm.AddButton(this, "OK", 525, 340, 103, 50, Ok_Click);
        }

        private void Type(string S)
        {
            // TextBox.MaxLength limits only typing into the box, not text set by code, so the
            // check is made here: with MaxLength 15 and 14 characters, one key is added and the
            // next is ignored.
            if (textValue.MaxLength > 0 && textValue.Text.Length + S.Length > textValue.MaxLength) return;
            textValue.Text += S;
        }

        private void Key_Click(object sender, EventArgs e) { Type(((Button)sender).Text); }
        private void Space_Click(object sender, EventArgs e) { Type(" "); }
        private void Clear_Click(object sender, EventArgs e) { textValue.Text = ""; }
        private void Cancel_Click(object sender, EventArgs e) { Close(); }

        private void Back_Click(object sender, EventArgs e)
        {
            if (textValue.Text.Length > 0)
                textValue.Text = textValue.Text.Substring(0, textValue.Text.Length - 1);
        }

        /// <summary>
        /// Switches the letter keys between upper and lower case.
        /// </summary>
        private void Case_Click(object sender, EventArgs e)
        {
            Lower = !Lower;
            ((Button)sender).Text = Lower ? "ABC" : "abc";
            SetLetterCase(this);
        }

        private void SetLetterCase(Control C)
        {
            // Looks only at the form's direct controls; "abc", "SPACE" and the digit and symbol
            // keys fail the one-letter test and keep their text.
            foreach (Control B in C.Controls)
            {
                if (B is Button && B.Text.Length == 1 && char.IsLetter(B.Text[0]))
                    B.Text = Lower ? B.Text.ToLower(Turkish) : B.Text.ToUpper(Turkish);
            }
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            Accepted = true;
            Close();
        }

        /// <summary>
        /// Shows Text for editing and returns the edited text, or Text when cancelled. A numeric
        /// type opens the numeric keypad instead.
        /// </summary>
        public static string ShowKeyboard(string Text, KeyboardType Type, int MaxLen, double Min, double Max, int DP, char PasswordChar)
        {
            if (Type == KeyboardType.kybNumeric)
                return KeyNumeric.ShowKeyboard(Text, Type, MaxLen, Min, Max, DP, PasswordChar);
            if (K == null || K.IsDisposed)
                K = new Keyboard();
            K.textValue.Text = Text;
            // 0 or less gives 32767, the TextBox default.
            K.textValue.MaxLength = MaxLen > 0 ? MaxLen : 32767;
            K.textValue.PasswordChar = PasswordChar;
            // K is reused, so an OK from an earlier showing would otherwise count as accepted
            // after a cancel.
            K.Accepted = false;
            K.ShowDialog();
            return K.Accepted ? K.textValue.Text : Text;
        }
    }
}
