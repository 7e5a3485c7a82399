/*
 * Shows a bold message in a fixed dialog with no control box, and closes it on OK or when its
 * timer ticks. ShowError sets the message and the timer before showing the window modally, and
 * disposes it afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroVik
{
    /// <summary>
    /// A message window that closes itself after a few seconds, or at OK.
    /// </summary>
    public class ERROR : Form
    {
        private Label lblMessage;
        private Button comOk;
        private Timer timerClose;

        public ERROR()
        {
            lblMessage = new Label();
            comOk = new Button();
            timerClose = new Timer();
            lblMessage.Font = new Font("Tahoma", 14F, FontStyle.Bold);
            lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            lblMessage.SetBounds(10, 10, 460, 120);
            comOk.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            comOk.Text = "OK";
            comOk.SetBounds(180, 140, 120, 45);
            comOk.Click += new EventHandler(Close_Event);
            timerClose.Tick += new EventHandler(Close_Event);
            ClientSize = new Size(480, 195);
            // Without the control box, OK and the timer are the only ways to close the window.
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(lblMessage);
            Controls.Add(comOk);
        }

        /// <summary>
        /// Shared by OK and the timer; disabling the timer first keeps a later tick from calling
        /// Close again.
        /// </summary>
        private void Close_Event(object sender, EventArgs e)
        {
            timerClose.Enabled = false;
            Close();
        }

        public static void ShowError(string Message)
        {
            ShowError(Message, 5);
        }

        public static void ShowError(string Message, int Seconds)
        {
            using (ERROR F = new ERROR())
            {
                F.Text = TUtils.Lang("HATA", "ERROR");
                F.lblMessage.Text = Message;
                // At least one second: 0 gives 1000 ms, and the default 5 gives 5000 ms.
                F.timerClose.Interval = Math.Max(1, Seconds) * 1000;
                F.timerClose.Enabled = true;
                F.ShowDialog();
            }
        }
    }
}
