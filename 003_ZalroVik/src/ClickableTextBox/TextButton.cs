/*
 * A custom-drawn clickable text control. It paints its own background, left-aligned text and a
 * one-pixel border, and it can mask the text with a password character. Mouse down sets a pushed
 * flag and mouse up clears it. Each change, like each change to Enabled or Text, calls Invalidate
 * so that OnPaint redraws with the matching colours. All fonts, brushes, pens and string formats
 * are static and shared by every instance.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ClickableTextBox
{
    public class TextButton : Control
    {
        /// <summary>
        /// Set by OnMouseDown and cleared by OnMouseUp; while true and the control is enabled,
        /// OnPaint fills green and draws white text.
        /// </summary>
        bool bPushed;

        /// <summary>
        /// These statics are shared by every TextButton, so changing one changes all of them;
        /// OnPaint draws with the control's own Font, not drawFont.
        /// </summary>
        public static Font drawFont = new Font("Arial", 16, FontStyle.Bold);
        public static Brush disabled = new SolidBrush(Color.DarkGray);
        public static Brush front = new SolidBrush(Color.Black);
        public static Brush backPressed = new SolidBrush(Color.Green);
        public static Brush frontPressed = new SolidBrush(Color.White);
        public static Pen pen = new Pen(Color.Black);
        public static StringFormat STRING_FORMAT = new StringFormat(StringFormatFlags.NoWrap);
        public static StringFormat STRING_CENTER_FORMAT = new StringFormat(StringFormatFlags.NoWrap);
        public static StringFormat STRING_RIGHT_FORMAT = new StringFormat(StringFormatFlags.NoWrap);
        public static StringFormat STRING_LEFT_FORMAT = new StringFormat(StringFormatFlags.NoWrap);
        public static StringFormat STRING_LEFT_BOTTOM_FORMAT = new StringFormat(StringFormatFlags.NoWrap);
        public static StringFormat STRING_RIGHT_BOTTOM_FORMAT = new StringFormat(StringFormatFlags.NoWrap);

        /// <summary>
        /// Only STRING_LEFT_FORMAT is configured here (vertically centred, left aligned), and it is
        /// the format OnPaint uses in every state.
        /// </summary>
        static TextButton()
        {
            STRING_LEFT_FORMAT.LineAlignment = StringAlignment.Center;
            STRING_LEFT_FORMAT.Alignment = StringAlignment.Near;
        }
        /// <summary>
        /// '\0' means no masking; any other character replaces each character of Text, e.g. '*'
        /// with "abc" paints "***" while Text itself is unchanged.
        /// </summary>
        public char PasswordChar = '\0';

        public TextButton()
        {
            this.bPushed = false;
            this.Size = new System.Drawing.Size(21, 21);
            // STRING_FORMAT is static, so every new instance writes the same values into the one
            // shared object.
            STRING_FORMAT.LineAlignment = StringAlignment.Near;
            STRING_FORMAT.Alignment = StringAlignment.Center;
        }
        protected override void OnPaint(PaintEventArgs e)
        {

            string showText = Text;
            if (PasswordChar != 0)
            {
                showText = new string(PasswordChar, Text.Length);
            }

            Graphics g = e.Graphics;
            Rectangle r = new Rectangle(0, 0, this.Width, this.Height);
            // The text box is offset 2 px from the top-left, but its size shrinks by only 2 px, so
            // it still reaches the right and bottom edges.
            Rectangle r1 = new Rectangle(2, 2, this.Width - 2, this.Height - 2);
            // Disabled takes precedence over pushed: a disabled control is grey with white text
            // even if bPushed is still true.
            if (!this.Enabled)
            {
                g.FillRectangle(disabled, 0, 0, this.Width, this.Height);
                g.DrawString(showText, this.Font, frontPressed, r1, STRING_LEFT_FORMAT);
            }
            else
            {
                Brush b = new SolidBrush(this.BackColor);
                if (bPushed)
                {
                    g.FillRectangle(backPressed, 0, 0, this.Width, this.Height);
                    g.DrawString(showText, this.Font, frontPressed, r1, STRING_LEFT_FORMAT);
                }
                else
                {
                    g.FillRectangle(b, 0, 0, this.Width, this.Height);
                    g.DrawString(showText, this.Font, front, r1, STRING_LEFT_FORMAT);
                }
            }
            g.DrawRectangle(pen, 0, 0, this.Width, this.Height);
            base.OnPaint(e);
        }
        /// <summary>
        /// Left empty because every branch of OnPaint fills the whole client area itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The flag is set and a repaint queued before the base call raises MouseDown, so the
            // pressed look does not depend on any handler.
            bPushed = true;
            Invalidate();
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            bPushed = false;
            Invalidate();
            base.OnMouseUp(e);
        }


    }
}
