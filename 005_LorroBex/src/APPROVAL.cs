/*
 * Shows a fixed, topmost dialog with a message and NO and YES buttons, and reports whether YES was
 * pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroVik;

namespace LorroBex
{
    /// <summary>
    /// A question with YES and NO buttons.
    /// </summary>
    public class APPROVAL : Form
    {
        /// <summary>
        /// Stays false unless Yes_Click runs, so closing the dialog by NO gives false.
        /// </summary>
        private bool Approved;

        public APPROVAL(string Message)
        {
            TouchForm.Setup(this, TUtils.Lang("ONAY", "APPROVAL"), 480, 200);
            Label lblMessage = new Label();
            lblMessage.Font = TouchForm.KeyFont;
            lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            lblMessage.SetBounds(10, 10, 460, 120);
            lblMessage.Text = Message;
            Controls.Add(lblMessage);
            TouchForm.AddButton(this, TUtils.Lang("HAYIR", "NO"), 90, 140, 140, 50, No_Click);
            TouchForm.AddButton(this, TUtils.Lang("EVET", "YES"), 250, 140, 140, 50, Yes_Click);
        }

        private void Yes_Click(object sender, EventArgs e)
        {
            Approved = true;
            Close();
        }

        private void No_Click(object sender, EventArgs e)
        {
            Close();
        }

        public static bool ShowApproval(string Message)
        {
            using (APPROVAL F = new APPROVAL(Message))
            {
                F.ShowDialog();
                // Read after ShowDialog returns; the form is disposed only when the using block
                // ends, so the field can still be read here.
                return F.Approved;
            }
        }
    }
}
