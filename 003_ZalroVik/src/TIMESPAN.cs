/*
 * Shows a modal dialog for editing a duration stored as ticks. AskTimeSpan puts the incoming value
 * in the static CurTimeSpan, centres the form on TScreen and returns CurTimeSpan once the dialog
 * closes. On load the value is split into two-digit day, hour, minute and second boxes, and
 * tapping a box opens a numeric keyboard. Save rebuilds the ticks from the four boxes, while Close
 * leaves CurTimeSpan untouched, so the caller gets its original value back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing.Imaging;

namespace ZalroVik
{
	public class TIMESPAN : Form
	{
		/// <summary>
		/// Carries the value in from AskTimeSpan and the result back out of the instance handlers,
		/// so it must be set before the form loads.
		/// </summary>
		public static long CurTimeSpan;
		private MainMenu mainMenu1;
		private Label lblDay;
		private Label lblHour;
		private Label lblMinute;
		private Label lblSecond;
		private Button comCancel;
		private Button comSave;
		private ClickableTextBox.ClickableTextBox textDay;
		private ClickableTextBox.ClickableTextBox textHour;
		private ClickableTextBox.ClickableTextBox textMinute;
		private ClickableTextBox.ClickableTextBox textSecond;
		private System.ComponentModel.IContainer components = null;
		
		public TIMESPAN()
		{	
			InitializeComponent();			
		}
		
		/// <summary>
		/// Returns Current unchanged unless Save is pressed.
		/// </summary>
		public static long AskTimeSpan(long Current)
		{
			CurTimeSpan=Current;
			TIMESPAN f=new TIMESPAN();
			f.Left=(TScreen.Width-f.Width)/2;
			f.Top=(TScreen.Height-f.Height)/2;
			f.ShowDialog();
			return CurTimeSpan;
		}
		
		private void textSyncDir_SelectionEvent(object sender, System.EventArgs e)
		{
		}
		
		private void LoadLanguage()
		{
			this.Text = TUtils.Lang("SÜRE","TIME SPAN");
			this.lblDay.Text = TUtils.Lang("GÜN","DAYS");
			this.lblHour.Text = TUtils.Lang("SAAT","HOURS");
			this.lblMinute.Text = TUtils.Lang("DAKİKA","MINUTES");
			this.lblSecond.Text = TUtils.Lang("SANİYE","SECONDS");
			this.comSave.Text = TUtils.Lang("KAYDET","SAVE");
			this.comCancel.Text = TUtils.Lang("KAPAT","CLOSE");
		}
		
		private void LoadKeyboards()
		{
		}
		
		void comCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		
		void comSave_Click(object sender, EventArgs e)
		{			
			// Days 1, hours 2, minutes 3, seconds 4 give 93784 seconds, stored as 937840000000
			// ticks.
			TimeSpan span=new TimeSpan(Convert.ToInt32(textDay.Text),Convert.ToInt32(textHour.Text),Convert.ToInt32(textMinute.Text),Convert.ToInt32(textSecond.Text),0);
			CurTimeSpan=span.Ticks;
			this.Close();
		}
		
		void comCancel_Click_1(object sender, EventArgs e)
		{
			
		}
		
		void TIMESPAN_Load(object sender, EventArgs e)
		{
			LoadKeyboards();
			LoadLanguage();
			// Days above 99 still show in full, because the "00" format only pads and never
			// truncates.
			TimeSpan span=new TimeSpan(CurTimeSpan);
			textDay.Text=span.Days.ToString("00");
			textHour.Text=span.Hours.ToString("00");
			textMinute.Text=span.Minutes.ToString("00");
			textSecond.Text=span.Seconds.ToString("00");
		}
		
		private void button1_Click(object sender, EventArgs e)
		{
		}

		void textDay_Clicked(object sender, EventArgs e)
		{
			// The keyboard result is parsed and padded back to two digits. The 99 here becomes 23
			// for hours and 59 for minutes and seconds, matching each field's range.
			textDay.Text= Convert.ToInt32(KeyNumeric.ShowKeyboard(textDay.Text,Keyboard.KeyboardType.kybNumeric,2, 0d, 99d, 0, '\0')).ToString("00");
		}

		void textHour_Clicked(object sender, EventArgs e)
		{
			textHour.Text= Convert.ToInt32(KeyNumeric.ShowKeyboard(textHour.Text,Keyboard.KeyboardType.kybNumeric,2, 0d, 23d, 0, '\0')).ToString("00");
		}

		void textMinute_Clicked(object sender, EventArgs e)
		{
			textMinute.Text= Convert.ToInt32(KeyNumeric.ShowKeyboard(textMinute.Text,Keyboard.KeyboardType.kybNumeric,2, 0d, 59d, 0, '\0')).ToString("00");
		}

		void textSecond_Clicked(object sender, EventArgs e)
		{
			textSecond.Text= Convert.ToInt32(KeyNumeric.ShowKeyboard(textSecond.Text,Keyboard.KeyboardType.kybNumeric,2, 0d, 59d, 0, '\0')).ToString("00");
		}
		#region Windows Form Designer generated code
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// The "99" texts set here are replaced by TIMESPAN_Load before the form is shown.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.lblDay = new System.Windows.Forms.Label();
			this.lblHour = new System.Windows.Forms.Label();
			this.lblMinute = new System.Windows.Forms.Label();
			this.lblSecond = new System.Windows.Forms.Label();
			this.comCancel = new System.Windows.Forms.Button();
			this.comSave = new System.Windows.Forms.Button();
			this.textDay = new global::ClickableTextBox.ClickableTextBox();
			this.textHour = new global::ClickableTextBox.ClickableTextBox();
			this.textMinute = new global::ClickableTextBox.ClickableTextBox();
			this.textSecond = new global::ClickableTextBox.ClickableTextBox();
			this.SuspendLayout();
			// 
			// lblDay
			// 
			this.lblDay.Location = new System.Drawing.Point(19, 12);
			this.lblDay.Name = "lblDay";
			this.lblDay.Size = new System.Drawing.Size(102, 20);
			this.lblDay.Text = "DAYS";
			// 
			// lblHour
			// 
			this.lblHour.Location = new System.Drawing.Point(138, 12);
			this.lblHour.Name = "lblHour";
			this.lblHour.Size = new System.Drawing.Size(102, 20);
			this.lblHour.Text = "HOURS";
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
			this.comCancel.Click += new System.EventHandler(this.comCancel_Click);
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
			// textDay
			// 
			this.textDay.Font = new System.Drawing.Font("Tahoma",48F,System.Drawing.FontStyle.Bold);
			this.textDay.Location = new System.Drawing.Point(19, 44);
			this.textDay.Name = "textDay";
			this.textDay.Size = new System.Drawing.Size(110, 90);
			this.textDay.TabIndex = 204;
			this.textDay.Text = "99";
			this.textDay.Clicked += new global::ClickableTextBox.ClickableTextBox.onClick(this.textDay_Clicked);
			// 
			// textHour
			// 
			this.textHour.Font = new System.Drawing.Font("Tahoma",48F,System.Drawing.FontStyle.Bold);
			this.textHour.Location = new System.Drawing.Point(138, 44);
			this.textHour.Name = "textHour";
			this.textHour.Size = new System.Drawing.Size(110, 90);
			this.textHour.TabIndex = 205;
			this.textHour.Text = "99";
			this.textHour.Clicked += new global::ClickableTextBox.ClickableTextBox.onClick(this.textHour_Clicked);
			// 
			// textMinute
			// 
			this.textMinute.Font = new System.Drawing.Font("Tahoma",48F,System.Drawing.FontStyle.Bold);
			this.textMinute.Location = new System.Drawing.Point(259, 44);
			this.textMinute.Name = "textMinute";
			this.textMinute.Size = new System.Drawing.Size(110, 90);
			this.textMinute.TabIndex = 206;
			this.textMinute.Text = "99";
			this.textMinute.Clicked += new global::ClickableTextBox.ClickableTextBox.onClick(this.textMinute_Clicked);
			// 
			// textSecond
			// 
			this.textSecond.Font = new System.Drawing.Font("Tahoma",48F,System.Drawing.FontStyle.Bold);
			this.textSecond.Location = new System.Drawing.Point(380, 44);
			this.textSecond.Name = "textSecond";
			this.textSecond.Size = new System.Drawing.Size(110, 90);
			this.textSecond.TabIndex = 207;
			this.textSecond.Text = "99";
			this.textSecond.Clicked += new global::ClickableTextBox.ClickableTextBox.onClick(this.textSecond_Clicked);
			// 
			// TIMESPAN
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F,96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(515,205);
			this.ControlBox = false;
			this.Controls.Add(this.textSecond);
			this.Controls.Add(this.textMinute);
			this.Controls.Add(this.textHour);
			this.Controls.Add(this.textDay);
			this.Controls.Add(this.comSave);
			this.Controls.Add(this.comCancel);
			this.Controls.Add(this.lblSecond);
			this.Controls.Add(this.lblMinute);
			this.Controls.Add(this.lblHour);
			this.Controls.Add(this.lblDay);
			this.Name = "TIMESPAN";
			this.Text = "TIMESPAN";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.TIMESPAN_Load);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
