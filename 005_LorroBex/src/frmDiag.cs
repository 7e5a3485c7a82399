/*
 * Shows serial diagnostic counters in a window that refreshes from ZalroVik.TDiagMan.Diag every
 * second, with the Internal counters in the left column and the External counters in the right.
 * InitializeComponent builds the controls and starts timer1, whose Tick handler copies each
 * counter into a read-only text box. RESET clears both counter sets and then calls TDiagMan.Write,
 * and CLOSE closes the form. Dispose stops the timer before the form is torn down.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace LorroBex
{
	/// <summary>
	/// Always-on-top window that mirrors the External and Internal serial counters held by
	/// ZalroVik.TDiagMan.Diag.
	/// </summary>
	public class frmDiag : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private Button comCancel;
		private System.Windows.Forms.Timer timer1;
		private TextBox textIntTotal;
		private Label lblType;
		private Label label1;
		private Label label2;
		private TextBox textExtTotal;
		private TextBox textExtOK;
		private TextBox textIntOK;
		private Label label3;
		private TextBox textExtERROR;
		private TextBox textIntERROR;
		private Label label4;
		private TextBox textExtNO;
		private TextBox textINTNO;
		private Label label5;
		private Button button1;
		private TextBox EI0;
		private Label label6;
		private TextBox EI1;
		private Label label7;
		private TextBox EI2;
		private Label label8;
		private TextBox EE2;
		private TextBox EE1;
		private TextBox EE0;
		private TextBox EE5;
		private TextBox EE4;
		private TextBox EE3;
		private TextBox EI5;
		private Label label9;
		private TextBox EI4;
		private Label label10;
		private TextBox EI3;
		private Label label11;
		private TextBox EE8;
		private TextBox EE7;
		private TextBox EE6;
		private TextBox EI8;
		private Label label12;
		private TextBox EI7;
		private Label label13;
		private TextBox EI6;
		private Label label14;

		public frmDiag()
		{
			// The designer code sets timer1.Enabled to true, so refreshing starts as soon as the
			// form is built, with no separate start call.
			this.InitializeComponent();
		}

		private void comSave2_Click_1(object sender, System.EventArgs e)
		{
		
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
		
		}

		private void textType_GotFocus(object sender, System.EventArgs e)
		{
		
		}

		private void lblType_ParentChanged(object sender, System.EventArgs e)
		{
		
		}

		private void label1_ParentChanged(object sender, System.EventArgs e)
		{
		
		}

		private void textType_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void label2_ParentChanged(object sender, System.EventArgs e)
		{
		
		}

		private void comCancel_Click(object sender, System.EventArgs e)
		{
			// ControlBox is false, so this button is the only close control the form itself shows.
			this.Close();
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Diag.External is read again on every tick, so the boxes always show the current
			// counters rather than a copy taken when the form opened.
			ZalroVik.TSerialDiagnostic s_dig = ZalroVik.TDiagMan.Diag.External;
			textExtTotal.Text		= s_dig.TotalSent.ToString();
			textExtOK.Text			= s_dig.TotalOK.ToString();
			textExtERROR.Text		= s_dig.TotalCRCError.ToString();
			textExtNO.Text			= s_dig.TotalNoResponse.ToString();

			// AddressError index i goes to box EEi, which sits beside the label "ERROR AT i+1":
			// for example, AddressError[0] shows in the "ERROR AT 1" row. The array must hold at
			// least nine entries, or this tick throws.
			EE0.Text = s_dig.AddressError[0].ToString();
			EE1.Text = s_dig.AddressError[1].ToString();
			EE2.Text = s_dig.AddressError[2].ToString();
			EE3.Text = s_dig.AddressError[3].ToString();
			EE4.Text = s_dig.AddressError[4].ToString();
			EE5.Text = s_dig.AddressError[5].ToString();
			EE6.Text = s_dig.AddressError[6].ToString();
			EE7.Text = s_dig.AddressError[7].ToString();
			EE8.Text = s_dig.AddressError[8].ToString();

			// The same local is reused for Internal. Its boxes form the left column at x 170,
			// while the External boxes above form the right column at x 340.
			s_dig = ZalroVik.TDiagMan.Diag.Internal;
			textIntTotal.Text		= s_dig.TotalSent.ToString();
			textIntOK.Text			= s_dig.TotalOK.ToString();
			textIntERROR.Text		= s_dig.TotalCRCError.ToString();
			textINTNO.Text			= s_dig.TotalNoResponse.ToString();

			EI0.Text = s_dig.AddressError[0].ToString();
			EI1.Text = s_dig.AddressError[1].ToString();
			EI2.Text = s_dig.AddressError[2].ToString();
			EI3.Text = s_dig.AddressError[3].ToString();
			EI4.Text = s_dig.AddressError[4].ToString();
			EI5.Text = s_dig.AddressError[5].ToString();
			EI6.Text = s_dig.AddressError[6].ToString();
			EI7.Text = s_dig.AddressError[7].ToString();
			EI8.Text = s_dig.AddressError[8].ToString();

		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Write runs only after both Reset calls, so it sees the reset state of both sets. The
			// text boxes keep their old values until the next tick, which can be up to one second
			// later.
			ZalroVik.TDiagMan.Diag.External.Reset();
			ZalroVik.TDiagMan.Diag.Internal.Reset();
			ZalroVik.TDiagMan.Write();
		}

		private void EI0_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void textBox13_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// timer1 is created without a container, so components.Dispose does not reach it.
				// Disabling it first stops further ticks from writing into controls that are being
				// disposed.
				if (timer1 != null)
				{
					timer1.Enabled = false;
					timer1.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.comCancel = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer();
			this.textIntTotal = new System.Windows.Forms.TextBox();
			this.lblType = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textExtTotal = new System.Windows.Forms.TextBox();
			this.textExtOK = new System.Windows.Forms.TextBox();
			this.textIntOK = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textExtERROR = new System.Windows.Forms.TextBox();
			this.textIntERROR = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.textExtNO = new System.Windows.Forms.TextBox();
			this.textINTNO = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.EI0 = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.EI1 = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.EI2 = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.EE2 = new System.Windows.Forms.TextBox();
			this.EE1 = new System.Windows.Forms.TextBox();
			this.EE0 = new System.Windows.Forms.TextBox();
			this.EE5 = new System.Windows.Forms.TextBox();
			this.EE4 = new System.Windows.Forms.TextBox();
			this.EE3 = new System.Windows.Forms.TextBox();
			this.EI5 = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.EI4 = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.EI3 = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.EE8 = new System.Windows.Forms.TextBox();
			this.EE7 = new System.Windows.Forms.TextBox();
			this.EE6 = new System.Windows.Forms.TextBox();
			this.EI8 = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.EI7 = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.EI6 = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// comCancel
			// 
			this.comCancel.Location = new System.Drawing.Point(516, 412);
			this.comCancel.Name = "comCancel";
			this.comCancel.Size = new System.Drawing.Size(99, 30);
			this.comCancel.TabIndex = 187;
			this.comCancel.Text = "CLOSE";
			this.comCancel.Click += new System.EventHandler(this.comCancel_Click);
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// textIntTotal
			// 
			this.textIntTotal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.textIntTotal.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.textIntTotal.Location = new System.Drawing.Point(170, 31);
			this.textIntTotal.Name = "textIntTotal";
			this.textIntTotal.ReadOnly = true;
			this.textIntTotal.Size = new System.Drawing.Size(164, 23);
			this.textIntTotal.TabIndex = 190;
			this.textIntTotal.Text = "0";
			this.textIntTotal.TextChanged += new System.EventHandler(this.textType_TextChanged);
			// 
			// lblType
			// 
			this.lblType.Location = new System.Drawing.Point(15, 31);
			this.lblType.Name = "lblType";
			this.lblType.Size = new System.Drawing.Size(93, 20);
			this.lblType.Text = "Total Message";
			this.lblType.ParentChanged += new System.EventHandler(this.lblType_ParentChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(170, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(93, 20);
			this.label1.Text = "Internal";
			this.label1.ParentChanged += new System.EventHandler(this.label1_ParentChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(340, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(93, 20);
			this.label2.Text = "External";
			this.label2.ParentChanged += new System.EventHandler(this.label2_ParentChanged);
			// 
			// textExtTotal
			// 
			this.textExtTotal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.textExtTotal.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.textExtTotal.Location = new System.Drawing.Point(340, 31);
			this.textExtTotal.Name = "textExtTotal";
			this.textExtTotal.ReadOnly = true;
			this.textExtTotal.Size = new System.Drawing.Size(164, 23);
			this.textExtTotal.TabIndex = 195;
			this.textExtTotal.Text = "0";
			// 
			// textExtOK
			// 
			this.textExtOK.BackColor = System.Drawing.Color.SpringGreen;
			this.textExtOK.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.textExtOK.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.textExtOK.Location = new System.Drawing.Point(340, 60);
			this.textExtOK.Name = "textExtOK";
			this.textExtOK.ReadOnly = true;
			this.textExtOK.Size = new System.Drawing.Size(164, 23);
			this.textExtOK.TabIndex = 199;
			this.textExtOK.Text = "0";
			// 
			// textIntOK
			// 
			this.textIntOK.BackColor = System.Drawing.Color.SpringGreen;
			this.textIntOK.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.textIntOK.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.textIntOK.Location = new System.Drawing.Point(170, 60);
			this.textIntOK.Name = "textIntOK";
			this.textIntOK.ReadOnly = true;
			this.textIntOK.Size = new System.Drawing.Size(164, 23);
			this.textIntOK.TabIndex = 198;
			this.textIntOK.Text = "0";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(15, 60);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(93, 20);
			this.label3.Text = "OK";
			// 
			// textExtERROR
			// 
			this.textExtERROR.BackColor = System.Drawing.Color.Salmon;
			this.textExtERROR.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.textExtERROR.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.textExtERROR.Location = new System.Drawing.Point(340, 89);
			this.textExtERROR.Name = "textExtERROR";
			this.textExtERROR.ReadOnly = true;
			this.textExtERROR.Size = new System.Drawing.Size(164, 23);
			this.textExtERROR.TabIndex = 203;
			this.textExtERROR.Text = "0";
			// 
			// textIntERROR
			// 
			this.textIntERROR.BackColor = System.Drawing.Color.Salmon;
			this.textIntERROR.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.textIntERROR.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.textIntERROR.Location = new System.Drawing.Point(170, 89);
			this.textIntERROR.Name = "textIntERROR";
			this.textIntERROR.ReadOnly = true;
			this.textIntERROR.Size = new System.Drawing.Size(164, 23);
			this.textIntERROR.TabIndex = 202;
			this.textIntERROR.Text = "0";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(15, 89);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(93, 20);
			this.label4.Text = "ERROR";
			// 
			// textExtNO
			// 
			this.textExtNO.BackColor = System.Drawing.Color.Salmon;
			this.textExtNO.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.textExtNO.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.textExtNO.Location = new System.Drawing.Point(340, 118);
			this.textExtNO.Name = "textExtNO";
			this.textExtNO.ReadOnly = true;
			this.textExtNO.Size = new System.Drawing.Size(164, 23);
			this.textExtNO.TabIndex = 207;
			this.textExtNO.Text = "0";
			// 
			// textINTNO
			// 
			this.textINTNO.BackColor = System.Drawing.Color.Salmon;
			this.textINTNO.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.textINTNO.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.textINTNO.Location = new System.Drawing.Point(170, 118);
			this.textINTNO.Name = "textINTNO";
			this.textINTNO.ReadOnly = true;
			this.textINTNO.Size = new System.Drawing.Size(164, 23);
			this.textINTNO.TabIndex = 206;
			this.textINTNO.Text = "0";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(15, 118);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(112, 20);
			this.label5.Text = "NO RESPONSE";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(394, 412);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(99, 30);
			this.button1.TabIndex = 214;
			this.button1.Text = "RESET";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// EI0
			// 
			this.EI0.BackColor = System.Drawing.Color.DarkOrange;
			this.EI0.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.EI0.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.EI0.Location = new System.Drawing.Point(170, 147);
			this.EI0.Name = "EI0";
			this.EI0.ReadOnly = true;
			this.EI0.Size = new System.Drawing.Size(164, 23);
			this.EI0.TabIndex = 222;
			this.EI0.Text = "0";
			this.EI0.TextChanged += new System.EventHandler(this.EI0_TextChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(15, 147);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(112, 20);
			this.label6.Text = "ERROR AT 1";
			// 
			// EI1
			// 
			this.EI1.BackColor = System.Drawing.Color.DarkOrange;
			this.EI1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.EI1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.EI1.Location = new System.Drawing.Point(170, 176);
			this.EI1.Name = "EI1";
			this.EI1.ReadOnly = true;
			this.EI1.Size = new System.Drawing.Size(164, 23);
			this.EI1.TabIndex = 225;
			this.EI1.Text = "0";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(15, 176);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(112, 20);
			this.label7.Text = "ERROR AT 2";
			// 
			// EI2
			// 
			this.EI2.BackColor = System.Drawing.Color.DarkOrange;
			this.EI2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.EI2.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.EI2.Location = new System.Drawing.Point(170, 205);
			this.EI2.Name = "EI2";
			this.EI2.ReadOnly = true;
			this.EI2.Size = new System.Drawing.Size(164, 23);
			this.EI2.TabIndex = 228;
			this.EI2.Text = "0";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(15, 205);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(112, 20);
			this.label8.Text = "ERROR AT 3";
			// 
			// EE2
			// 
			this.EE2.BackColor = System.Drawing.Color.DarkOrange;
			this.EE2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.EE2.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.EE2.Location = new System.Drawing.Point(340, 205);
			this.EE2.Name = "EE2";
			this.EE2.ReadOnly = true;
			this.EE2.Size = new System.Drawing.Size(164, 23);
			this.EE2.TabIndex = 232;
			this.EE2.Text = "0";
			// 
			// EE1
			// 
			this.EE1.BackColor = System.Drawing.Color.DarkOrange;
			this.EE1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.EE1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.EE1.Location = new System.Drawing.Point(340, 176);
			this.EE1.Name = "EE1";
			this.EE1.ReadOnly = true;
			this.EE1.Size = new System.Drawing.Size(164, 23);
			this.EE1.TabIndex = 231;
			this.EE1.Text = "0";
			// 
			// EE0
			// 
			this.EE0.BackColor = System.Drawing.Color.DarkOrange;
			this.EE0.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.EE0.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.EE0.Location = new System.Drawing.Point(340, 147);
			this.EE0.Name = "EE0";
			this.EE0.ReadOnly = true;
			this.EE0.Size = new System.Drawing.Size(164, 23);
			this.EE0.TabIndex = 230;
			this.EE0.Text = "0";
			// 
			// EE5
			// 
			this.EE5.BackColor = System.Drawing.Color.DarkOrange;
			this.EE5.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.EE5.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.EE5.Location = new System.Drawing.Point(340, 292);
			this.EE5.Name = "EE5";
			this.EE5.ReadOnly = true;
			this.EE5.Size = new System.Drawing.Size(164, 23);
			this.EE5.TabIndex = 241;
			this.EE5.Text = "0";
			// 
			// EE4
			// 
			this.EE4.BackColor = System.Drawing.Color.DarkOrange;
			this.EE4.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.EE4.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.EE4.Location = new System.Drawing.Point(340, 263);
			this.EE4.Name = "EE4";
			this.EE4.ReadOnly = true;
			this.EE4.Size = new System.Drawing.Size(164, 23);
			this.EE4.TabIndex = 240;
			this.EE4.Text = "0";
			// 
			// EE3
			// 
			this.EE3.BackColor = System.Drawing.Color.DarkOrange;
			this.EE3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.EE3.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.EE3.Location = new System.Drawing.Point(340, 234);
			this.EE3.Name = "EE3";
			this.EE3.ReadOnly = true;
			this.EE3.Size = new System.Drawing.Size(164, 23);
			this.EE3.TabIndex = 239;
			this.EE3.Text = "0";
			// 
			// EI5
			// 
			this.EI5.BackColor = System.Drawing.Color.DarkOrange;
			this.EI5.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.EI5.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.EI5.Location = new System.Drawing.Point(170, 292);
			this.EI5.Name = "EI5";
			this.EI5.ReadOnly = true;
			this.EI5.Size = new System.Drawing.Size(164, 23);
			this.EI5.TabIndex = 238;
			this.EI5.Text = "0";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(15, 292);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(112, 20);
			this.label9.Text = "ERROR AT 6";
			// 
			// EI4
			// 
			this.EI4.BackColor = System.Drawing.Color.DarkOrange;
			this.EI4.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.EI4.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.EI4.Location = new System.Drawing.Point(170, 263);
			this.EI4.Name = "EI4";
			this.EI4.ReadOnly = true;
			this.EI4.Size = new System.Drawing.Size(164, 23);
			this.EI4.TabIndex = 237;
			this.EI4.Text = "0";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(15, 263);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(112, 20);
			this.label10.Text = "ERROR AT 5";
			// 
			// EI3
			// 
			this.EI3.BackColor = System.Drawing.Color.DarkOrange;
			this.EI3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.EI3.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.EI3.Location = new System.Drawing.Point(170, 234);
			this.EI3.Name = "EI3";
			this.EI3.ReadOnly = true;
			this.EI3.Size = new System.Drawing.Size(164, 23);
			this.EI3.TabIndex = 236;
			this.EI3.Text = "0";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(15, 234);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(112, 20);
			this.label11.Text = "ERROR AT 4";
			// 
			// EE8
			// 
			this.EE8.BackColor = System.Drawing.Color.DarkOrange;
			this.EE8.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.EE8.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.EE8.Location = new System.Drawing.Point(340, 379);
			this.EE8.Name = "EE8";
			this.EE8.ReadOnly = true;
			this.EE8.Size = new System.Drawing.Size(164, 23);
			this.EE8.TabIndex = 253;
			this.EE8.Text = "0";
			this.EE8.TextChanged += new System.EventHandler(this.textBox13_TextChanged);
			// 
			// EE7
			// 
			this.EE7.BackColor = System.Drawing.Color.DarkOrange;
			this.EE7.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.EE7.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.EE7.Location = new System.Drawing.Point(340, 350);
			this.EE7.Name = "EE7";
			this.EE7.ReadOnly = true;
			this.EE7.Size = new System.Drawing.Size(164, 23);
			this.EE7.TabIndex = 252;
			this.EE7.Text = "0";
			// 
			// EE6
			// 
			this.EE6.BackColor = System.Drawing.Color.DarkOrange;
			this.EE6.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.EE6.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.EE6.Location = new System.Drawing.Point(340, 321);
			this.EE6.Name = "EE6";
			this.EE6.ReadOnly = true;
			this.EE6.Size = new System.Drawing.Size(164, 23);
			this.EE6.TabIndex = 251;
			this.EE6.Text = "0";
			// 
			// EI8
			// 
			this.EI8.BackColor = System.Drawing.Color.DarkOrange;
			this.EI8.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.EI8.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.EI8.Location = new System.Drawing.Point(170, 379);
			this.EI8.Name = "EI8";
			this.EI8.ReadOnly = true;
			this.EI8.Size = new System.Drawing.Size(164, 23);
			this.EI8.TabIndex = 250;
			this.EI8.Text = "0";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(15, 379);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(112, 20);
			this.label12.Text = "ERROR AT 9";
			// 
			// EI7
			// 
			this.EI7.BackColor = System.Drawing.Color.DarkOrange;
			this.EI7.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.EI7.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.EI7.Location = new System.Drawing.Point(170, 350);
			this.EI7.Name = "EI7";
			this.EI7.ReadOnly = true;
			this.EI7.Size = new System.Drawing.Size(164, 23);
			this.EI7.TabIndex = 249;
			this.EI7.Text = "0";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(15, 350);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(112, 20);
			this.label13.Text = "ERROR AT 8";
			// 
			// EI6
			// 
			this.EI6.BackColor = System.Drawing.Color.DarkOrange;
			this.EI6.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.EI6.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.EI6.Location = new System.Drawing.Point(170, 321);
			this.EI6.Name = "EI6";
			this.EI6.ReadOnly = true;
			this.EI6.Size = new System.Drawing.Size(164, 23);
			this.EI6.TabIndex = 248;
			this.EI6.Text = "0";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(15, 321);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(112, 20);
			this.label14.Text = "ERROR AT 7";
			// 
			// frmDiag
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.ControlBox = false;
			this.Controls.Add(this.EE8);
			this.Controls.Add(this.EE7);
			this.Controls.Add(this.EE6);
			this.Controls.Add(this.EI8);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.EI7);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.EI6);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.EE5);
			this.Controls.Add(this.EE4);
			this.Controls.Add(this.EE3);
			this.Controls.Add(this.EI5);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.EI4);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.EI3);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.EE2);
			this.Controls.Add(this.EE1);
			this.Controls.Add(this.EE0);
			this.Controls.Add(this.EI2);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.EI1);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.EI0);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.textExtNO);
			this.Controls.Add(this.textINTNO);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.textExtERROR);
			this.Controls.Add(this.textIntERROR);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textExtOK);
			this.Controls.Add(this.textIntOK);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textExtTotal);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textIntTotal);
			this.Controls.Add(this.lblType);
			this.Controls.Add(this.comCancel);
			this.Name = "frmDiag";
			this.Text = "DIAGNOSTIC";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion		

	}
}
