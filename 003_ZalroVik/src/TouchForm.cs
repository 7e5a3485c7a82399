using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroVik
{
    /// <summary>
    /// Layout help for the touch editors that are built in code: a fixed dialog in the middle of
    /// the screen and large buttons.
    /// </summary>
    public static class TouchForm
    {
        public static readonly Font KeyFont = new Font("Tahoma", 14F, FontStyle.Bold);

        public static void Setup(Form F, string Caption, int Width, int Height)
        {
            F.Text = Caption;
            F.ClientSize = new Size(Width, Height);
            F.ControlBox = false;
            F.FormBorderStyle = FormBorderStyle.FixedDialog;
            F.StartPosition = FormStartPosition.CenterScreen;
            F.TopMost = true;
        }

        public static Button AddButton(Control Parent, string Text, int X, int Y, int W, int H, EventHandler Click)
        {
            Button B = new Button();
            B.Text = Text;
            B.Font = KeyFont;
            B.SetBounds(X, Y, W, H);
            B.Click += Click;
            Parent.Controls.Add(B);
            return B;
        }
    }
}
