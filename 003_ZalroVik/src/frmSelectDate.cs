/*
 * A modal dialog for picking a date and, optionally, a time, returned through the static
 * SelectDate call. SelectDate stores the start value and the time flag in static fields, shows the
 * form, and returns the static value once the dialog closes. Load copies those fields into the two
 * pickers. OK writes the combined date and time back, while Cancel leaves the start value as it
 * was. Four picture boxes each focus a picker and send it a key press through TUtils.keybd_event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroVik
{
    public class frmSelectDate : System.Windows.Forms.Form
    {
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.DateTimePicker cmbDate;
        private System.Windows.Forms.Button comOk;
        private System.Windows.Forms.Button comCancel;
        private System.Windows.Forms.DateTimePicker cmbTime;
        private System.Windows.Forms.PictureBox picSetUp;
        private System.Windows.Forms.PictureBox picSetDown;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        /// <summary>
        /// These fields are static so SelectDate can still read the result after the form instance
        /// has closed. Opening a second dialog while one is showing would overwrite them.
        /// </summary>
        private static DateTime Current;
        private static bool TimeEnable;
    
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer supported method - do not modify.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectDate));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.cmbDate = new System.Windows.Forms.DateTimePicker();
            this.comOk = new System.Windows.Forms.Button();
            this.comCancel = new System.Windows.Forms.Button();
            this.cmbTime = new System.Windows.Forms.DateTimePicker();
            this.picSetUp = new System.Windows.Forms.PictureBox();
            this.picSetDown = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // cmbDate
            // 
            this.cmbDate.CalendarFont = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular);
            this.cmbDate.CustomFormat = "dd/MM/yyyy";
            this.cmbDate.Font = new System.Drawing.Font("Arial", 48F, System.Drawing.FontStyle.Regular);
            this.cmbDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.cmbDate.Location = new System.Drawing.Point(103, 17);
            this.cmbDate.Name = "cmbDate";
            this.cmbDate.Size = new System.Drawing.Size(421, 81);
            this.cmbDate.TabIndex = 2;
            this.cmbDate.ValueChanged += new System.EventHandler(this.dateTimePicker2_ValueChanged);
            // 
            // comOk
            // 
            this.comOk.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.comOk.Location = new System.Drawing.Point(417, 213);
            this.comOk.Name = "comOk";
            this.comOk.Size = new System.Drawing.Size(111, 43);
            this.comOk.TabIndex = 3;
            this.comOk.Text = "OK";
            this.comOk.Click += new System.EventHandler(this.comOk_Click);
            // 
            // comCancel
            // 
            this.comCancel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.comCancel.Location = new System.Drawing.Point(300, 213);
            this.comCancel.Name = "comCancel";
            this.comCancel.Size = new System.Drawing.Size(111, 43);
            this.comCancel.TabIndex = 4;
            this.comCancel.Text = "CANCEL";
            this.comCancel.Click += new System.EventHandler(this.comCancel_Click);
            // 
            // cmbTime
            // 
            this.cmbTime.CalendarFont = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular);
            this.cmbTime.CustomFormat = "HH:mm:ss";
            this.cmbTime.Font = new System.Drawing.Font("Arial", 48F, System.Drawing.FontStyle.Regular);
            this.cmbTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.cmbTime.Location = new System.Drawing.Point(103, 104);
            this.cmbTime.Name = "cmbTime";
            this.cmbTime.Size = new System.Drawing.Size(421, 81);
            this.cmbTime.TabIndex = 5;
            // 
            // picSetUp
            // 
            this.picSetUp.Image = ((System.Drawing.Image)(resources.GetObject("picSetUp.Image")));
            this.picSetUp.Location = new System.Drawing.Point(444, 17);
            this.picSetUp.Name = "picSetUp";
            this.picSetUp.Size = new System.Drawing.Size(84, 81);
            this.picSetUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picSetUp.Click += new System.EventHandler(this.button1_Click);
            // 
            // picSetDown
            // 
            this.picSetDown.Image = ((System.Drawing.Image)(resources.GetObject("picSetDown.Image")));
            this.picSetDown.Location = new System.Drawing.Point(18, 18);
            this.picSetDown.Name = "picSetDown";
            this.picSetDown.Size = new System.Drawing.Size(85, 80);
            this.picSetDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picSetDown.Click += new System.EventHandler(this.picSetDown_Click_1);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(444, 104);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(84, 81);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(18, 106);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(85, 80);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // frmSelectDate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(550, 279);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.picSetUp);
            this.Controls.Add(this.picSetDown);
            this.Controls.Add(this.cmbTime);
            this.Controls.Add(this.comCancel);
            this.Controls.Add(this.comOk);
            this.Controls.Add(this.cmbDate);
            this.ForeColor = System.Drawing.Color.Turquoise;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectDate";
            this.Text = "Form1";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        public frmSelectDate()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        void LoadLanguage()
        {
            this.Text=TUtils.Lang("Tarih Seçiniz","Select Date");
            comOk.Text=TUtils.Lang("TAMAM","OK");
            comCancel.Text=TUtils.Lang("İPTAL","CANCEL");
        }

        /// <summary>
        /// ShowDialog blocks until the form closes. If the user cancels, the Date passed in is
        /// returned unchanged.
        /// </summary>
        public static DateTime SelectDate(DateTime Date,bool TimeEn)
        {
            Current=Date;
            TimeEnable=TimeEn;
            frmSelectDate frm=new frmSelectDate();
            TUtils.CenterForm(frm);
            frm.ShowDialog();
            return Current;
        }

        private void dateTimePicker2_ValueChanged(object sender, EventArgs e)
        {
          
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // When TimeEn is false the time picker is disabled but still loaded with Current, so
            // OK keeps the original time of day.
            cmbTime.Enabled=TimeEnable;
            cmbDate.Value=Current;
            cmbTime.Value=Current;
            LoadLanguage();
        }

        private void comCancel_Click(object sender, EventArgs e)
        {
           Close();
        }

        private void comOk_Click(object sender, EventArgs e)
        {
            // The result is the date picker's midnight plus the time picker's offset from its own
            // midnight. For example, a time of 10:30:15 on date D gives D at 10:30:15.
            Current=new DateTime(cmbDate.Value.Date.Ticks+cmbTime.Value.Ticks-cmbTime.Value.Date.Ticks);
            Close();
        }

        private void cmbMonth_DateChanged(object sender, DateRangeEventArgs e)
        {
          
        }

        private void button1_Click(object sender, EventArgs e)
        {
            cmbDate.Focus();
            // Focus comes first so the key press goes to the date picker. Only a key-down is sent,
            // since the flags are 0.
            TUtils.keybd_event(38,0,0,0);
          
        }

        private void picSetUp_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void picSetDown_Click(object sender, EventArgs e)
        {
            
        }

        private void picSetDown_MouseDown(object sender, MouseEventArgs e)
        {
            
        }

        private void picSetDown_Click_1(object sender, EventArgs e)
        {
            cmbDate.Focus();
            TUtils.keybd_event(40, 0, 0, 0);
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            cmbTime.Focus();
            TUtils.keybd_event(38, 0, 0, 0);
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            cmbTime.Focus();
            TUtils.keybd_event(40, 0, 0, 0);
        }
    }
}
