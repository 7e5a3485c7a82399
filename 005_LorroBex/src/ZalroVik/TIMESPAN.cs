/*
 * Shows a modal dialog for editing a duration as days, hours, minutes and seconds, and returns it
 * as a tick count. AskTimeSpan puts the caller's value into the static CurTimeSpan, centers the
 * form and shows it. On load the form splits that value into the four fields. Save rebuilds a
 * TimeSpan from the fields and writes its ticks back. Cancel only closes, leaving the incoming
 * value in place.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroVik
{
    public class TIMESPAN : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.textDay = new ZalroVik.KeyTextButton();
            this.lblDay = new System.Windows.Forms.Label();
            this.textHour = new ZalroVik.KeyTextButton();
            this.lblHour = new System.Windows.Forms.Label();
            this.textMinute = new ZalroVik.KeyTextButton();
            this.textSecond = new ZalroVik.KeyTextButton();
            this.lblMinute = new System.Windows.Forms.Label();
            this.lblSecond = new System.Windows.Forms.Label();
            this.comCancel = new System.Windows.Forms.Button();
            this.comSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // textDay
            //
            this.textDay.DP = 0;
            this.textDay.Font = new Font("Arial", 24f, FontStyle.Regular);
            this.textDay.KType = KeyTextButton.TKeyType.KeyAlpha;
            this.textDay.Location = new System.Drawing.Point(19, 35);
            this.textDay.MaxLen = 15;
            this.textDay.MaxValue = 0;
            this.textDay.MinValue = 0;
            this.textDay.Name = "textDay";
            this.textDay.Size = new System.Drawing.Size(110, 90);
            this.textDay.TabIndex = 187;
            //
            // lblDay
            //
            this.lblDay.Location = new System.Drawing.Point(19, 12);
            this.lblDay.Name = "lblDay";
            this.lblDay.Size = new System.Drawing.Size(102, 20);
            this.lblDay.Text = "DAYS";
            //
            // textHour
            //
            this.textHour.DP = 0;
            this.textHour.Font = new Font("Arial", 24f, FontStyle.Regular);
            this.textHour.KType = KeyTextButton.TKeyType.KeyAlpha;
            this.textHour.Location = new System.Drawing.Point(138, 35);
            this.textHour.MaxLen = 15;
            this.textHour.MaxValue = 0;
            this.textHour.MinValue = 0;
            this.textHour.Name = "textHour";
            this.textHour.Size = new System.Drawing.Size(110, 90);
            this.textHour.TabIndex = 190;
            //
            // lblHour
            //
            this.lblHour.Location = new System.Drawing.Point(138, 12);
            this.lblHour.Name = "lblHour";
            this.lblHour.Size = new System.Drawing.Size(102, 20);
            this.lblHour.Text = "HOURS";
            //
            // textMinute
            //
            this.textMinute.DP = 0;
            this.textMinute.Font = new Font("Arial", 24f, FontStyle.Regular);
            this.textMinute.KType = KeyTextButton.TKeyType.KeyAlpha;
            this.textMinute.Location = new System.Drawing.Point(259, 35);
            this.textMinute.MaxLen = 15;
            this.textMinute.MaxValue = 0;
            this.textMinute.MinValue = 0;
            this.textMinute.Name = "textMinute";
            this.textMinute.Size = new System.Drawing.Size(110, 90);
            this.textMinute.TabIndex = 192;
            //
            // textSecond
            //
            this.textSecond.DP = 0;
            this.textSecond.Font = new Font("Arial", 24f, FontStyle.Regular);
            this.textSecond.KType = KeyTextButton.TKeyType.KeyAlpha;
            this.textSecond.Location = new System.Drawing.Point(380, 35);
            this.textSecond.MaxLen = 15;
            this.textSecond.MaxValue = 0;
            this.textSecond.MinValue = 0;
            this.textSecond.Name = "textSecond";
            this.textSecond.Size = new System.Drawing.Size(110, 90);
            this.textSecond.TabIndex = 193;
            //
            // lblMinute
            //
            this.lblMinute.Location = new System.Drawing.Point(259, 12);
            this.lblMinute.Name = "lblMinute";
            this.lblMinute.Size = new System.Drawing.Size(102, 20);
            this.lblMinute.Text = "MINUTES";
            //
            // lblSecond
            //
            this.lblSecond.Location = new System.Drawing.Point(380, 12);
            this.lblSecond.Name = "lblSecond";
            this.lblSecond.Size = new System.Drawing.Size(102, 20);
            this.lblSecond.Text = "SECONDS";
            //
            // comCancel
            //
            this.comCancel.Location = new System.Drawing.Point(391, 156);
            this.comCancel.Name = "comCancel";
            this.comCancel.Size = new System.Drawing.Size(99, 30);
            this.comCancel.TabIndex = 198;
            this.comCancel.Text = "CANCEL";
            this.comCancel.Click += new System.EventHandler(this.comCancel_Click_1);
            //
            // comSave
            //
            this.comSave.Location = new System.Drawing.Point(270, 156);
            this.comSave.Name = "comSave";
            this.comSave.Size = new System.Drawing.Size(99, 30);
            this.comSave.TabIndex = 199;
            this.comSave.Text = "SAVE";
            this.comSave.Click += new System.EventHandler(this.comSave_Click);
            //
            // TIMESPAN
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(515, 205);
            this.ControlBox = false;
            this.Controls.Add(this.comSave);
            this.Controls.Add(this.comCancel);
            this.Controls.Add(this.lblSecond);
            this.Controls.Add(this.lblMinute);
            this.Controls.Add(this.textSecond);
            this.Controls.Add(this.textMinute);
            this.Controls.Add(this.textHour);
            this.Controls.Add(this.lblHour);
            this.Controls.Add(this.textDay);
            this.Controls.Add(this.lblDay);
            this.Name = "TIMESPAN";
            this.Text = "TIMESPAN";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.TIMESPAN_Load);
            this.ResumeLayout(false);
        }
        #endregion

        #region FIELDS
        private System.Windows.Forms.MainMenu mainMenu1;
        private ZalroVik.KeyTextButton textDay;
        private System.Windows.Forms.Label lblDay;
        private ZalroVik.KeyTextButton textHour;
        private System.Windows.Forms.Label lblHour;
        private ZalroVik.KeyTextButton textMinute;
        private ZalroVik.KeyTextButton textSecond;
        private System.Windows.Forms.Label lblMinute;
        private System.Windows.Forms.Label lblSecond;
        private System.Windows.Forms.Button comCancel;
        private System.Windows.Forms.Button comSave;
        /// <summary>
        /// Shared by AskTimeSpan and the handlers: it holds the input before the dialog opens and
        /// the result after it closes.
        /// </summary>
        public static long CurTimeSpan = 0;
        #endregion

        public TIMESPAN()
        {
            InitializeComponent();
        }
        public static long AskTimeSpan(long Current)
        {
            CurTimeSpan = Current;

            TIMESPAN frm = new TIMESPAN();
            // Centers the dialog using the width and height reported by TScreen.
            frm.Left = (TScreen.Width - frm.Width) / 2;
            frm.Top = (TScreen.Height - frm.Height) / 2;
            frm.ShowDialog();

            // ShowDialog blocks until the form closes, so this returns the saved ticks, or Current
            // unchanged after Cancel.
            return CurTimeSpan;
        }

        void textSyncDir_SelectionEvent(object sender, EventArgs e)
        {

        }
        private void LoadLanguage()
        {
            // Replaces the designer's captions at load, choosing one of two texts per control
            // through TUtils.Lang.
            this.Text = TUtils.Lang("SÜRE", "TIME SPAN");
            lblDay.Text = TUtils.Lang("GÜN", "DAYS");
            lblHour.Text = TUtils.Lang("SAAT", "HOURS");
            lblMinute.Text = TUtils.Lang("DAKİKA", "MINUTES");
            lblSecond.Text = TUtils.Lang("SANİYE", "SECONDS");

            comSave.Text = TUtils.Lang("KAYDET", "SAVE");
            comCancel.Text = TUtils.Lang("KAPAT", "CLOSE");
        }
        private void LoadKeyboards()
        {
            // Replaces the designer's KeyAlpha setup with numeric keys limited to 0–99 days, 0–23
            // hours and 0–59 minutes and seconds.
            textDay.KType = KeyTextButton.TKeyType.KeyNumeric;
            textDay.MinValue = 0;
            textDay.MaxValue = 99;
            textDay.DP = 0;

            textHour.KType = KeyTextButton.TKeyType.KeyNumeric;
            textHour.MinValue = 0;
            textHour.MaxValue = 23;
            textHour.DP = 0;

            textMinute.KType = KeyTextButton.TKeyType.KeyNumeric;
            textMinute.MinValue = 0;
            textMinute.MaxValue = 59;
            textMinute.DP = 0;

            textSecond.KType = KeyTextButton.TKeyType.KeyNumeric;
            textSecond.MinValue = 0;
            textSecond.MaxValue = 59;
            textSecond.DP = 0;
        }
        private void comCancel_Click(object sender, EventArgs e)
        {
        }
        private void comSave_Click(object sender, EventArgs e)
        {            
            // Example: 1 day, 2 h, 3 min and 4 s is 93,784 s, which is 937,840,000,000 ticks.
            TimeSpan tmp = new TimeSpan((int)textDay.NumValue, (int)textHour.NumValue, (int)textMinute.NumValue, (int)textSecond.NumValue, 0);
            CurTimeSpan = tmp.Ticks;
            Close();
        }

        private void comCancel_Click_1(object sender, EventArgs e)
        {
            this.Close();
        }

        private void TIMESPAN_Load(object sender, EventArgs e)
        {
            LoadKeyboards();
            LoadLanguage();

            // Only whole seconds are shown, so any millisecond remainder in the input is dropped
            // if the user saves.
            TimeSpan tmp = new TimeSpan(CurTimeSpan);
            textDay.NumValue = tmp.Days;
            textHour.NumValue = tmp.Hours;
            textMinute.NumValue = tmp.Minutes;
            textSecond.NumValue = tmp.Seconds;
        }
    }
}
