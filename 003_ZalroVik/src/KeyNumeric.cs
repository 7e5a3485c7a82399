using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ZalroVik
{
    /// <summary>
    /// The on-screen numeric keypad. It accepts a number only inside the field's limits and
    /// returns it with the field's decimals. K is the one instance, made ahead by the splash
    /// screen or on first use.
    /// </summary>
    public class KeyNumeric : Form
    {
        public static KeyNumeric K;

        private TextBox textValue;
        private Label lblLimits;
        private double Min, Max;
        private int DP, MaxLen;
        private string Result;

        public KeyNumeric()
        {
            TouchForm.Setup(this, TUtils.Lang("SAYI", "NUMBER"), 330, 430);
            textValue = new TextBox();
            textValue.Font = new Font("Arial", 20F, FontStyle.Regular);
            textValue.TextAlign = HorizontalAlignment.Right;
            textValue.SetBounds(10, 10, 310, 40);
            lblLimits = new Label();
            lblLimits.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            lblLimits.SetBounds(10, 55, 310, 25);
            Controls.Add(textValue);
            Controls.Add(lblLimits);
            string[] Keys = { "7", "8", "9", "4", "5", "6", "1", "2", "3", "-", "0", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator };
            for (int i = 0; i < Keys.Length; i++)
                TouchForm.AddButton(this, Keys[i], 10 + (i % 3) * 105, 85 + (i / 3) * 60, 100, 55, Key_Click);
            TouchForm.AddButton(this, "<-", 10, 325, 100, 45, Back_Click);
            TouchForm.AddButton(this, TUtils.Lang("SİL", "CLEAR"), 115, 325, 100, 45, Clear_Click);
            TouchForm.AddButton(this, TUtils.Lang("İPTAL", "CANCEL"), 10, 375, 150, 45, Cancel_Click);
            TouchForm.AddButton(this, "OK", 170, 375, 150, 45, Ok_Click);
        }

        private void Key_Click(object sender, EventArgs e)
        {
            if (MaxLen > 0 && textValue.Text.Length >= MaxLen) return;
            textValue.Text += ((Button)sender).Text;
        }

        private void Back_Click(object sender, EventArgs e)
        {
            if (textValue.Text.Length > 0)
                textValue.Text = textValue.Text.Substring(0, textValue.Text.Length - 1);
        }

        private void Clear_Click(object sender, EventArgs e) { textValue.Text = ""; }
        private void Cancel_Click(object sender, EventArgs e) { Close(); }

        /// <summary>
        /// Takes the entry when it is a number inside the limits; otherwise the keypad stays open
        /// and says why.
        /// </summary>
        private void Ok_Click(object sender, EventArgs e)
        {
            Result = Check(textValue.Text, Min, Max, DP);
            if (Result != null)
                Close();
            else
            {
                lblLimits.ForeColor = Color.Red;
                lblLimits.Text = TUtils.Lang("GEÇERSİZ DEĞER! ", "INVALID VALUE! ") + Limits();
            }
        }

        /// <summary>
        /// Entry as the field shows it (rounded to DP decimals), or null when it is not a number
        /// or lies outside Min..Max. Equal limits mean no limits.
        /// </summary>
        public static string Check(string Entry, double Min, double Max, int DP)
        {
            double V;
            if (!double.TryParse(Entry, NumberStyles.Float, CultureInfo.CurrentCulture, out V))
                return null;
            V = Math.Round(V, Math.Max(0, Math.Min(DP, 15)));
            if (Min != Max && (V < Min || V > Max))
                return null;
            return V.ToString(TUtils.NokForm(DP));
        }

        private string Limits()
        {
            return Min == Max ? "" : "MIN: " + Min.ToString(TUtils.NokForm(DP)) + "  MAX: " + Max.ToString(TUtils.NokForm(DP));
        }

        /// <summary>
        /// Shows the keypad and returns the accepted number as text, or Text when cancelled.
        /// </summary>
        public static string ShowKeyboard(string Text, Keyboard.KeyboardType Type, int MaxLen, double Min, double Max, int DP, char PasswordChar)
        {
            if (K == null || K.IsDisposed)
                K = new KeyNumeric();
            K.Min = Min;
            K.Max = Max;
            K.DP = DP;
            K.MaxLen = MaxLen;
            K.Result = null;
            K.textValue.Text = Text;
            K.textValue.PasswordChar = PasswordChar;
            K.lblLimits.ForeColor = Color.Black;
            K.lblLimits.Text = K.Limits();
            K.ShowDialog();
            return K.Result ?? Text;
        }
    }
}
