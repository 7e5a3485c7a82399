/*
 * Shows a modal dialog for viewing and editing one PID source's setpoint or manual output and its
 * profile time, and for saving, starting or stopping that source. SetProfile stores the chosen
 * source in the static Src. Init then fills the captions and values. Most handlers look the source
 * up again through TSourceManager by Src. AutoMan decides whether textSet holds the setpoint
 * (MinSet/MaxSet limits, IDP decimals) or the manual output (MinOut/MaxOut limits, one decimal).
 * Save, Run and Stop all call SaveValues before persisting the parameters and closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ZalroVik;
using System.Drawing.Imaging;

namespace LorroBex
{
	public class PROFILE : Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MainMenu mainMenu1;
		private Label lblSet;
		private Label lblTime;
		private Button comRun;
		private Button comStop;
		private Button comSave;
		private Button comClose;
		private ClickableTextBox.ClickableTextBox textSet;
		private PictureBox picSetDown;
		private PictureBox picSetUp;
		private PictureBox picTimeUp;
		private PictureBox picTimeDown;
		/// <summary>
		/// Static and shared by all instances; SetProfile assigns it before the form is built, so
		/// Init and every handler read the source chosen there.
		/// </summary>
		public static ESource Src;
		private ClickableTextBox.ClickableTextBox textTime;
		private Panel panel1;
		private Button comAM;

		private bool SetLost = true;
		private bool TimeLost = true;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose (disposing);
		}

		/// <summary>
		/// The time box, its arrows, Run and Stop all sit inside panel1, which starts hidden, so
		/// the visible controls are the set editor, Save, Close and the mode button.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PROFILE));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.lblSet = new System.Windows.Forms.Label();
			this.comRun = new System.Windows.Forms.Button();
			this.comStop = new System.Windows.Forms.Button();
			this.comSave = new System.Windows.Forms.Button();
			this.comClose = new System.Windows.Forms.Button();
			this.picSetDown = new System.Windows.Forms.PictureBox();
			this.picSetUp = new System.Windows.Forms.PictureBox();
			this.picTimeUp = new System.Windows.Forms.PictureBox();
			this.picTimeDown = new System.Windows.Forms.PictureBox();
			this.lblTime = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.comAM = new System.Windows.Forms.Button();
			this.textTime = new ClickableTextBox.ClickableTextBox();
			this.textSet = new ClickableTextBox.ClickableTextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblSet
			// 
			this.lblSet.Font = new System.Drawing.Font("Arial", 14,  System.Drawing.FontStyle.Bold);
			this.lblSet.Location = new System.Drawing.Point(202, 8);
			this.lblSet.Name = "lblSet";
			this.lblSet.Size = new System.Drawing.Size(62, 20);
			this.lblSet.Text = "SET";
			this.lblSet.TextAlign = ContentAlignment.TopCenter;
			// 
			// comRun
			// 
			this.comRun.Font = new System.Drawing.Font("Arial", 14,  System.Drawing.FontStyle.Bold);
			this.comRun.Location = new System.Drawing.Point(21, 72);
			this.comRun.Name = "comRun";
			this.comRun.Size = new System.Drawing.Size(98, 58);
			this.comRun.TabIndex = 228;
			this.comRun.Text = "RUN";
			this.comRun.Visible = false;
			this.comRun.Click += new System.EventHandler(this.comRun_Click);
			// 
			// comStop
			// 
			this.comStop.Font = new System.Drawing.Font("Arial", 14,  System.Drawing.FontStyle.Bold);
			this.comStop.Location = new System.Drawing.Point(133, 72);
			this.comStop.Name = "comStop";
			this.comStop.Size = new System.Drawing.Size(98, 58);
			this.comStop.TabIndex = 229;
			this.comStop.Text = "STOP";
			this.comStop.Visible = false;
			this.comStop.Click += new System.EventHandler(this.comStop_Click);
			// 
			// comSave
			// 
			this.comSave.Font = new System.Drawing.Font("Arial", 14,  System.Drawing.FontStyle.Bold);
			this.comSave.Location = new System.Drawing.Point(128, 128);
			this.comSave.Name = "comSave";
			this.comSave.Size = new System.Drawing.Size(98, 58);
			this.comSave.TabIndex = 230;
			this.comSave.Text = "SAVE";
			this.comSave.Click += new System.EventHandler(this.comSave_Click);
			// 
			// comClose
			// 
			this.comClose.Font = new System.Drawing.Font("Arial", 14,  System.Drawing.FontStyle.Bold);
			this.comClose.Location = new System.Drawing.Point(232, 128);
			this.comClose.Name = "comClose";
			this.comClose.Size = new System.Drawing.Size(98, 58);
			this.comClose.TabIndex = 231;
			this.comClose.Text = "CLOSE";
			this.comClose.Click += new System.EventHandler(this.comClose_Click);
			// 
			// picSetDown
			// 
			this.picSetDown.Image = ((System.Drawing.Image)(resources.GetObject("picSetDown.Image")));
			this.picSetDown.Location = new System.Drawing.Point(326, 31);
			this.picSetDown.Name = "picSetDown";
			this.picSetDown.Size = new System.Drawing.Size(85, 80);
			this.picSetDown.SizeMode = PictureBoxSizeMode.StretchImage;
			this.picSetDown.Click += new System.EventHandler(this.picSetDown_Click);
			this.picSetDown.MouseDown += new MouseEventHandler(this.picSetDown_MouseDown);
			// 
			// picSetUp
			// 
			this.picSetUp.Image = ((System.Drawing.Image)(resources.GetObject("picSetUp.Image")));
			this.picSetUp.Location = new System.Drawing.Point(54, 31);
			this.picSetUp.Name = "picSetUp";
			this.picSetUp.Size = new System.Drawing.Size(84, 80);
			this.picSetUp.SizeMode = PictureBoxSizeMode.StretchImage;
			this.picSetUp.MouseDown += new MouseEventHandler(this.picSetUp_MouseDown);
			// 
			// picTimeUp
			// 
			this.picTimeUp.Image = ((System.Drawing.Image)(resources.GetObject("picTimeUp.Image")));
			this.picTimeUp.Location = new System.Drawing.Point(9, 12);
			this.picTimeUp.Name = "picTimeUp";
			this.picTimeUp.Size = new System.Drawing.Size(84, 80);
			this.picTimeUp.SizeMode = PictureBoxSizeMode.StretchImage;
			this.picTimeUp.Visible = false;
			this.picTimeUp.MouseDown += new MouseEventHandler(this.picTimeUp_MouseDown);
			// 
			// picTimeDown
			// 
			this.picTimeDown.Image = ((System.Drawing.Image)(resources.GetObject("picTimeDown.Image")));
			this.picTimeDown.Location = new System.Drawing.Point(281, 12);
			this.picTimeDown.Name = "picTimeDown";
			this.picTimeDown.Size = new System.Drawing.Size(85, 80);
			this.picTimeDown.SizeMode = PictureBoxSizeMode.StretchImage;
			this.picTimeDown.Visible = false;
			this.picTimeDown.MouseDown += new MouseEventHandler(this.picTimeDown_MouseDown);
			// 
			// lblTime
			// 
			this.lblTime.Font = new System.Drawing.Font("Arial", 14,  System.Drawing.FontStyle.Bold);
			this.lblTime.Location = new System.Drawing.Point(154, -11);
			this.lblTime.Name = "lblTime";
			this.lblTime.Size = new System.Drawing.Size(73, 20);
			this.lblTime.Text = "TIME";
			this.lblTime.TextAlign = ContentAlignment.TopCenter;
			this.lblTime.Visible = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.textTime);
			this.panel1.Controls.Add(this.picTimeUp);
			this.panel1.Controls.Add(this.lblTime);
			this.panel1.Controls.Add(this.picTimeDown);
			this.panel1.Controls.Add(this.comRun);
			this.panel1.Controls.Add(this.comStop);
			this.panel1.Location = new System.Drawing.Point(50, 128);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(88, 70);
			this.panel1.Visible = false;
			// 
			// comAM
			// 
			this.comAM.Font = new System.Drawing.Font("Arial", 14,  System.Drawing.FontStyle.Bold);
			this.comAM.Location = new System.Drawing.Point(336, 128);
			this.comAM.Name = "comAM";
			this.comAM.Size = new System.Drawing.Size(98, 58);
			this.comAM.TabIndex = 236;
			this.comAM.Text = "AUTO";
			this.comAM.Click += new System.EventHandler(this.comAM_Click);
			// 
			// textTime
			// 
			this.textTime.BackColor = System.Drawing.Color.MediumVioletRed;
			this.textTime.Font = new System.Drawing.Font("Arial", 48,  System.Drawing.FontStyle.Bold);
			this.textTime.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.textTime.Location = new System.Drawing.Point(99, 12);
			this.textTime.Name = "textTime";
			this.textTime.Size = new System.Drawing.Size(176, 80);
			this.textTime.TabIndex = 241;
			this.textTime.Text = "9999";
			this.textTime.Visible = false;
			this.textTime.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.textTime_GotFocus);
			// 
			// textSet
			// 
			this.textSet.BackColor = System.Drawing.Color.DodgerBlue;
			this.textSet.Font = new System.Drawing.Font("Arial", 48,  System.Drawing.FontStyle.Bold);
			this.textSet.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.textSet.Location = new System.Drawing.Point(144, 31);
			this.textSet.Name = "textSet";
			this.textSet.Size = new System.Drawing.Size(176, 80);
			this.textSet.TabIndex = 234;
			this.textSet.Text = "9999";
			this.textSet.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.textSet_Clicked);
			this.textSet.TextChanged += new EventHandler(this.textSet_TextChanged);
			// 
			// PROFILE
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.ClientSize = new System.Drawing.Size(479, 208);
			this.ControlBox = false;
			this.Controls.Add(this.comAM);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.picSetUp);
			this.Controls.Add(this.picSetDown);
			this.Controls.Add(this.textSet);
			this.Controls.Add(this.comClose);
			this.Controls.Add(this.comSave);
			this.Controls.Add(this.lblSet);
			this.Name = "PROFILE";
			this.Text = "PROFILE";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.PROFILE_Load);
			this.Click += new System.EventHandler(this.textSet_GotFocus);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		public PROFILE()
		{
			InitializeComponent();
 		}
		
		/// <summary>
		/// Src is assigned even when the source is missing or not configured; in that case no
		/// dialog opens. Centring assumes a 640x480 screen, so a form 480 wide gets Left
		/// (640-480)/2 = 80.
		/// </summary>
		public static void SetProfile(ESource S)
		{
			TPIDSource Source;
			Src = S;
			Source = (TPIDSource)TSourceManager.Source(S);
			// The nested ifs mean IsConfigured is called only on a non-null source.
			if (Source != null) if (Source.IsConfigured())
			{
				PROFILE profile = new PROFILE();
				profile.Init();
				profile.Left = (640 - profile.Width) / 2;
				profile.Top = (480 - profile.Height) / 2;
				profile.ShowDialog();
			}
		}

		/// <summary>
		/// LoadValues must run after LoadLanguage because it overwrites lblSet's caption according
		/// to the current mode.
		/// </summary>
		public void Init()
		{
			LoadLanguage();
			LoadKeyboards();
			LoadValues();
		}

		private void LoadLanguage()
		{
			this.Text = TUtils.Lang("PID KONTROL", "PID CONTROL");
			lblSet.Text = TUtils.Lang("SET", "SET");
			lblTime.Text = TUtils.Lang("ZAMAN", "TIME");
			comRun.Text = TUtils.Lang("RUN", "RUN");
			comStop.Text = TUtils.Lang("STOP", "STOP");
			comSave.Text = TUtils.Lang("KAYDET", "SAVE");
			comClose.Text = TUtils.Lang("KAPAT", "CLOSE");
		}
		
		private void LoadKeyboards()
		{
		}
		
		private void LoadValues()
		{
			TPIDSource Source = (TPIDSource)TSourceManager.Source(Src);
			if (Source.AutoMan == TPIDOutType.outAUTO)
			{
				lblSet.Text = TUtils.Lang("SET", "SET");
				textSet.Text = Source.Set.ToString(TUtils.NokForm(Source.IDP()));
				comAM.Text = TUtils.Lang("OTO", "AUTO");
			}
			else
			{
				lblSet.Text = TUtils.Lang("OUT", "OUT");
				comAM.Text = TUtils.Lang("MANUEL", "MANUAL");
				textSet.Text = Source.ManualOut.ToString(TUtils.NokForm(1));
			}
			textTime.Text = Source.ProfileTime.ToString();
			// Run and Stop are enabled opposite to each other, following the source's Run state.
			comRun.Enabled = Source.Run == TOnOff.opOFF;
			comStop.Enabled = Source.Run == TOnOff.opON;
		}

		private void SaveValues()
		{
			TPIDSource Source = (TPIDSource)TSourceManager.Source(Src);
			if (Source.AutoMan == TPIDOutType.outAUTO)
			{
				Source.Set = Convert.ToDouble(textSet.Text);
			}
			else
			{
				Source.ManualOut = Convert.ToDouble(textSet.Text);
			}
			Source.ProfileTime = Convert.ToDouble(textTime.Text);
		}

		private void comClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Edits are saved first. The batch is attached to the group and graph only when StartBatch
		/// returns zero or more, yet Run is set on in either case.
		/// </summary>
		private void comRun_Click(object sender, EventArgs e)
		{
			TGroup group;
			TBatch batch = new TBatch();
			TPIDSource Source = (TPIDSource)TSourceManager.Source(Src);

			SaveValues();
			group = TDevMan.Param.Groups.Group[TScreen.Group];
			if (ADDBATCHFORM.StartBatch(TScreen.Group, ref batch) >= 0)
			{
				group.BatchActive = true;
				TLineGraph.CBatch = batch;
			}
			Source.Run = TOnOff.opON;
			TDevMan.Param.WriteToFileXXX();
			this.Close();
		}

		private void comStop_Click(object sender, EventArgs e)
		{
			TBatch batch = new TBatch();
			TPIDSource Source = (TPIDSource)TSourceManager.Source(Src);

			SaveValues();
			Source.Run = TOnOff.opOFF;
			// Only the group's last batch is stopped, and only if its State is 1.
			if (TBatchMan.ReadLastBatch(TScreen.Group, ref batch))
			{
				if (batch.State == 1)
				{
					TBatchMan.StopBatch(TScreen.Group, batch.No, ref batch);
				}
			}
			TDevMan.Param.WriteToFile();
			this.Close();
		}

		private void comSave_Click(object sender, EventArgs e)
		{
			TPIDSource Source = (TPIDSource)TSourceManager.Source(Src);
			SaveValues();
			TDevMan.Param.WriteToFile();
			this.Close();
		}

		private void textSet_GotFocus(object sender, EventArgs e)
		{
		}

		private void textTime_GotFocus(object sender, EventArgs e)
		{
			// The limits are 0 to 999 with no decimals, the same range the time arrows clamp to.
			textTime.Text = KeyNumeric.ShowKeyboard(textTime.Text, ZalroVik.Keyboard.KeyboardType.Standard, 10, 0, 999.0, 0, '\0');
		}

		/// <summary>
		/// Adds one and clamps to the active mode's maximum; for example, 99.5 with MaxSet 100
		/// becomes 100.5 and is clamped to 100.
		/// </summary>
		private void picSetUp_MouseDown(object sender, MouseEventArgs e)
		{
			TPIDSource Source = (TPIDSource)TSourceManager.Source(Src);
			if (Source.AutoMan == TPIDOutType.outAUTO)
			{
				double f = Convert.ToDouble(textSet.Text);
				f = f + 1;
				if (f > Source.MaxSet)
					f = Source.MaxSet;
				textSet.Text = f.ToString(TUtils.NokForm(Source.IDP()));
			}
			else
			{
				double f = Convert.ToDouble(textSet.Text);
				f = f + 1;
				if (f > Source.MaxOut)
					f = Source.MaxOut;
				textSet.Text = f.ToString(TUtils.NokForm(1));
			}
		}

		private void picSetDown_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Subtracts one and clamps to the active mode's minimum, then reformats with the mode's
		/// decimal count.
		/// </summary>
		private void picSetDown_MouseDown(object sender, MouseEventArgs e)
		{
			TPIDSource Source = (TPIDSource)TSourceManager.Source(Src);
			if (Source.AutoMan == TPIDOutType.outAUTO)
			{
				double f = Convert.ToDouble(textSet.Text);
				f = f - 1;
				if (f < Source.MinSet)
					f = Source.MinSet;
				textSet.Text = f.ToString(TUtils.NokForm(Source.IDP()));
			}
			else
			{
				double f = Convert.ToDouble(textSet.Text);
				f = f - 1;
				if (f < Source.MinOut)
					f = Source.MinOut;
				textSet.Text = f.ToString(TUtils.NokForm(1));
			}
		}

		/// <summary>
		/// For example, 999 becomes 1000 and is clamped back to 999.
		/// </summary>
		private void picTimeUp_MouseDown(object sender, MouseEventArgs e)
		{
			double f = Convert.ToDouble(textTime.Text);
			f = f + 1;
			if (f > 999)
				f = 999;
			textTime.Text = f.ToString();
		}

		private void picTimeDown_MouseDown(object sender, MouseEventArgs e)
		{
			double f = Convert.ToDouble(textTime.Text);
			f = f - 1;
			if (f < 0)
				f = 0;
			textTime.Text = f.ToString();
		}

		private void textSet_LostFocus(object sender, EventArgs e)
		{
			SetLost = true;
		}

		private void textTime_LostFocus(object sender, EventArgs e)
		{
			TimeLost = true;
		}

		private void button1_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The keyboard receives the same limits and decimals as the arrow buttons for the current
		/// mode.
		/// </summary>
		private void textSet_Clicked(object sender, EventArgs e)
		{
			TPIDSource Source = (TPIDSource)TSourceManager.Source(Src);
			if (Source.AutoMan == TPIDOutType.outAUTO)
			{
				textSet.Text = KeyNumeric.ShowKeyboard(textSet.Text, ZalroVik.Keyboard.KeyboardType.Standard, 10, Source.MinSet, Source.MaxSet, Source.IDP(), '\0');
			}
			else
			{
				textSet.Text = KeyNumeric.ShowKeyboard(textSet.Text, ZalroVik.Keyboard.KeyboardType.Standard, 10, Source.MinOut, Source.MaxOut, 1, '\0');
			}
		}

		private void PROFILE_Load(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// The mode change applies to the source object at once, even if the dialog is then closed
		/// with CLOSE. LoadValues replaces textSet with the other mode's stored value, so any
		/// unsaved edit is discarded.
		/// </summary>
		private void comAM_Click(object sender, EventArgs e)
		{
			TPIDSource Source = (TPIDSource)TSourceManager.Source(Src);
			if (Source.AutoMan == TPIDOutType.outAUTO)
			{
				Source.AutoMan = TPIDOutType.outMANUAL;
			}
			else
			{
				Source.AutoMan = TPIDOutType.outAUTO;
			}
			LoadValues();
		}

		private void textSet_TextChanged(object sender, EventArgs e)
		{

		}
	}
}
