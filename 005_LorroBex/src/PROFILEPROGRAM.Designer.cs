namespace LorroBex
{
    partial class PROFILEPROGRAM
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        internal ZalroVik.KeyTextButton textStartValueSource;
        private System.Windows.Forms.Label lblStartValueSource;
        internal ZalroVik.KeyTextButton textStartValue;
        private System.Windows.Forms.Label lblStartValue;
        internal ZalroVik.KeyTextButton textStopValue;
        private System.Windows.Forms.Label lblStopValue;
        internal ZalroVik.KeyTextButton textPowerOn;
        private System.Windows.Forms.Label lblPowerOn;
        internal ZalroVik.KeyTextButton textProgramRepeat;
        private System.Windows.Forms.Label lblProgramRepeat;
        internal ZalroVik.KeyTextButton textName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.MainMenu mainMenu2;
        private System.Windows.Forms.Label label10;
        private ZalroVik.KeyTextButton textRepeat9;
        private ZalroVik.KeyTextButton textCurve9;
        private System.Windows.Forms.Label label11;
        private ZalroVik.KeyTextButton textRepeat8;
        private ZalroVik.KeyTextButton textCurve8;
        private System.Windows.Forms.Label label6;
        private ZalroVik.KeyTextButton textRepeat7;
        private ZalroVik.KeyTextButton textCurve7;
        private System.Windows.Forms.Label label7;
        private ZalroVik.KeyTextButton textRepeat6;
        private ZalroVik.KeyTextButton textCurve6;
        private System.Windows.Forms.Label label8;
        private ZalroVik.KeyTextButton textRepeat5;
        private ZalroVik.KeyTextButton textCurve5;
        private System.Windows.Forms.Label label9;
        private ZalroVik.KeyTextButton textRepeat4;
        private ZalroVik.KeyTextButton textCurve4;
        private System.Windows.Forms.Label label4;
        private ZalroVik.KeyTextButton textRepeat3;
        private ZalroVik.KeyTextButton textCurve3;
        private System.Windows.Forms.Label label5;
        private ZalroVik.KeyTextButton textRepeat2;
        private ZalroVik.KeyTextButton textCurve2;
        private System.Windows.Forms.Label label3;
        private ZalroVik.KeyTextButton textRepeat1;
        private ZalroVik.KeyTextButton textCurve1;
        private System.Windows.Forms.Label label2;
        internal ZalroVik.KeyTextButton textStartSource;
        private System.Windows.Forms.Label lblStartSource;
        private System.Windows.Forms.Button comSave;
        private System.Windows.Forms.Button comCancel;
        private ZalroVik.KeyTextButton textRepeat0;
        internal ZalroVik.KeyTextButton cmbProfileSource;
        private ZalroVik.KeyTextButton textCurve0;
        private System.Windows.Forms.Label lblCurve;
        private System.Windows.Forms.Label lblRepeat;
        private System.Windows.Forms.Label lblProfileSource;
        internal ZalroVik.KeyTextButton textDP;
        private System.Windows.Forms.Label lblDP;
        internal ZalroVik.KeyTextButton textRecording;
        private System.Windows.Forms.Label lblRecording;
        internal ZalroVik.KeyTextButton textSampling;
        private System.Windows.Forms.Label lblSampling;
        internal ZalroVik.KeyTextButton textStopAtLast;
        private System.Windows.Forms.Label lblStopAtLast;
        private System.Windows.Forms.Label lblCont;
        internal ZalroVik.KeyTextButton textCont;
        private System.Windows.Forms.Button comCurves;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.lblStartValueSource = new System.Windows.Forms.Label();
            this.lblStartValue = new System.Windows.Forms.Label();
            this.lblStopValue = new System.Windows.Forms.Label();
            this.lblPowerOn = new System.Windows.Forms.Label();
            this.lblProgramRepeat = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.mainMenu2 = new System.Windows.Forms.MainMenu();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblStartSource = new System.Windows.Forms.Label();
            this.comSave = new System.Windows.Forms.Button();
            this.comCancel = new System.Windows.Forms.Button();
            this.lblCurve = new System.Windows.Forms.Label();
            this.lblRepeat = new System.Windows.Forms.Label();
            this.lblProfileSource = new System.Windows.Forms.Label();
            this.lblDP = new System.Windows.Forms.Label();
            this.lblRecording = new System.Windows.Forms.Label();
            this.lblSampling = new System.Windows.Forms.Label();
            this.lblStopAtLast = new System.Windows.Forms.Label();
            this.textStopAtLast = new ZalroVik.KeyTextButton();
            this.textSampling = new ZalroVik.KeyTextButton();
            this.textRecording = new ZalroVik.KeyTextButton();
            this.textDP = new ZalroVik.KeyTextButton();
            this.textStartValueSource = new ZalroVik.KeyTextButton();
            this.textStartValue = new ZalroVik.KeyTextButton();
            this.textStopValue = new ZalroVik.KeyTextButton();
            this.textPowerOn = new ZalroVik.KeyTextButton();
            this.textProgramRepeat = new ZalroVik.KeyTextButton();
            this.textName = new ZalroVik.KeyTextButton();
            this.textRepeat9 = new ZalroVik.KeyTextButton();
            this.textCurve9 = new ZalroVik.KeyTextButton();
            this.textRepeat8 = new ZalroVik.KeyTextButton();
            this.textCurve8 = new ZalroVik.KeyTextButton();
            this.textRepeat7 = new ZalroVik.KeyTextButton();
            this.textCurve7 = new ZalroVik.KeyTextButton();
            this.textRepeat6 = new ZalroVik.KeyTextButton();
            this.textCurve6 = new ZalroVik.KeyTextButton();
            this.textRepeat5 = new ZalroVik.KeyTextButton();
            this.textCurve5 = new ZalroVik.KeyTextButton();
            this.textRepeat4 = new ZalroVik.KeyTextButton();
            this.textCurve4 = new ZalroVik.KeyTextButton();
            this.textRepeat3 = new ZalroVik.KeyTextButton();
            this.textCurve3 = new ZalroVik.KeyTextButton();
            this.textRepeat2 = new ZalroVik.KeyTextButton();
            this.textCurve2 = new ZalroVik.KeyTextButton();
            this.textRepeat1 = new ZalroVik.KeyTextButton();
            this.textCurve1 = new ZalroVik.KeyTextButton();
            this.textStartSource = new ZalroVik.KeyTextButton();
            this.textRepeat0 = new ZalroVik.KeyTextButton();
            this.cmbProfileSource = new ZalroVik.KeyTextButton();
            this.textCurve0 = new ZalroVik.KeyTextButton();
            this.textCont = new ZalroVik.KeyTextButton();
            this.lblCont = new System.Windows.Forms.Label();
            this.comCurves = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblStartValueSource
            // 
            this.lblStartValueSource.Location = new System.Drawing.Point(20, 252);
            this.lblStartValueSource.Name = "lblStartValueSource";
            this.lblStartValueSource.Size = new System.Drawing.Size(125, 20);
            this.lblStartValueSource.Text = "Start Value Source ";
            // 
            // lblStartValue
            // 
            this.lblStartValue.Location = new System.Drawing.Point(159, 253);
            this.lblStartValue.Name = "lblStartValue";
            this.lblStartValue.Size = new System.Drawing.Size(124, 20);
            this.lblStartValue.Text = "Start Value";
            // 
            // lblStopValue
            // 
            this.lblStopValue.Location = new System.Drawing.Point(159, 311);
            this.lblStopValue.Name = "lblStopValue";
            this.lblStopValue.Size = new System.Drawing.Size(82, 20);
            this.lblStopValue.Text = "Stop Value";
            // 
            // lblPowerOn
            // 
            this.lblPowerOn.Location = new System.Drawing.Point(159, 146);
            this.lblPowerOn.Name = "lblPowerOn";
            this.lblPowerOn.Size = new System.Drawing.Size(141, 20);
            this.lblPowerOn.Text = "Power-On Behaviour ";
            // 
            // lblProgramRepeat
            // 
            this.lblProgramRepeat.Location = new System.Drawing.Point(159, 92);
            this.lblProgramRepeat.Name = "lblProgramRepeat";
            this.lblProgramRepeat.Size = new System.Drawing.Size(115, 20);
            this.lblProgramRepeat.Text = "Program Repeat";
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(20, 42);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(153, 20);
            this.lblName.Text = "Name";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(332, 335);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(21, 20);
            this.label10.Text = "10";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(332, 305);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(21, 20);
            this.label11.Text = "9";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(332, 275);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(21, 20);
            this.label6.Text = "8";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(332, 245);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(21, 20);
            this.label7.Text = "7";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(332, 215);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(21, 20);
            this.label8.Text = "6";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(332, 185);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(21, 20);
            this.label9.Text = "5";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(332, 155);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(21, 20);
            this.label4.Text = "4";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(332, 125);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(21, 20);
            this.label5.Text = "3";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(332, 95);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(21, 20);
            this.label3.Text = "2";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(332, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(21, 20);
            this.label2.Text = "1";
            // 
            // lblStartSource
            // 
            this.lblStartSource.Location = new System.Drawing.Point(20, 198);
            this.lblStartSource.Name = "lblStartSource";
            this.lblStartSource.Size = new System.Drawing.Size(153, 20);
            this.lblStartSource.Text = "Start Source";
            // 
            // comSave
            // 
            this.comSave.Location = new System.Drawing.Point(415, 413);
            this.comSave.Name = "comSave";
            this.comSave.Size = new System.Drawing.Size(99, 30);
            this.comSave.TabIndex = 372;
            this.comSave.Text = "SAVE";
            this.comSave.Click += new System.EventHandler(this.comSave_Click_1);
            // 
            // comCancel
            // 
            this.comCancel.Location = new System.Drawing.Point(519, 413);
            this.comCancel.Name = "comCancel";
            this.comCancel.Size = new System.Drawing.Size(99, 30);
            this.comCancel.TabIndex = 371;
            this.comCancel.Text = "CLOSE";
            this.comCancel.Click += new System.EventHandler(this.comCancel_Click_2);
            // 
            // lblCurve
            // 
            this.lblCurve.Location = new System.Drawing.Point(458, 42);
            this.lblCurve.Name = "lblCurve";
            this.lblCurve.Size = new System.Drawing.Size(69, 20);
            this.lblCurve.Text = "Curve";
            // 
            // lblRepeat
            // 
            this.lblRepeat.Location = new System.Drawing.Point(359, 42);
            this.lblRepeat.Name = "lblRepeat";
            this.lblRepeat.Size = new System.Drawing.Size(93, 20);
            this.lblRepeat.Text = "Repeat";
            // 
            // lblProfileSource
            // 
            this.lblProfileSource.Location = new System.Drawing.Point(20, 9);
            this.lblProfileSource.Name = "lblProfileSource";
            this.lblProfileSource.Size = new System.Drawing.Size(102, 20);
            this.lblProfileSource.Text = "Profile Source";
            // 
            // lblDP
            // 
            this.lblDP.Location = new System.Drawing.Point(20, 146);
            this.lblDP.Name = "lblDP";
            this.lblDP.Size = new System.Drawing.Size(102, 20);
            this.lblDP.Text = "Decimal Point";
            // 
            // lblRecording
            // 
            this.lblRecording.Location = new System.Drawing.Point(20, 362);
            this.lblRecording.Name = "lblRecording";
            this.lblRecording.Size = new System.Drawing.Size(102, 20);
            this.lblRecording.Text = "Recording";
            // 
            // lblSampling
            // 
            this.lblSampling.Location = new System.Drawing.Point(160, 362);
            this.lblSampling.Name = "lblSampling";
            this.lblSampling.Size = new System.Drawing.Size(156, 20);
            this.lblSampling.Text = "Recording";
            // 
            // lblStopAtLast
            // 
            this.lblStopAtLast.Location = new System.Drawing.Point(20, 311);
            this.lblStopAtLast.Name = "lblStopAtLast";
            this.lblStopAtLast.Size = new System.Drawing.Size(126, 20);
            this.lblStopAtLast.Text = "Last Step Value";
            // 
            // textStopAtLast
            // 
            this.textStopAtLast.DP = 0;
            this.textStopAtLast.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textStopAtLast.Location = new System.Drawing.Point(20, 330);
            this.textStopAtLast.MaxLen = 15;
            this.textStopAtLast.MaxValue = 0;
            this.textStopAtLast.MinValue = 0;
            this.textStopAtLast.Name = "textStopAtLast";
            this.textStopAtLast.PasswordChar = '\0';
            this.textStopAtLast.Size = new System.Drawing.Size(126, 28);
            this.textStopAtLast.TabIndex = 470;
            this.textStopAtLast.SelectionEvent += new System.EventHandler(this.textStopAtLast_SelectionEvent);
            // 
            // textSampling
            // 
            this.textSampling.DP = 0;
            this.textSampling.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textSampling.Location = new System.Drawing.Point(159, 383);
            this.textSampling.MaxLen = 15;
            this.textSampling.MaxValue = 0;
            this.textSampling.MinValue = 0;
            this.textSampling.Name = "textSampling";
            this.textSampling.PasswordChar = '\0';
            this.textSampling.Size = new System.Drawing.Size(125, 28);
            this.textSampling.TabIndex = 445;
            // 
            // textRecording
            // 
            this.textRecording.DP = 0;
            this.textRecording.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textRecording.Location = new System.Drawing.Point(20, 383);
            this.textRecording.MaxLen = 15;
            this.textRecording.MaxValue = 0;
            this.textRecording.MinValue = 0;
            this.textRecording.Name = "textRecording";
            this.textRecording.PasswordChar = '\0';
            this.textRecording.Size = new System.Drawing.Size(125, 28);
            this.textRecording.TabIndex = 442;
            // 
            // textDP
            // 
            this.textDP.DP = 0;
            this.textDP.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textDP.Location = new System.Drawing.Point(20, 167);
            this.textDP.MaxLen = 15;
            this.textDP.MaxValue = 0;
            this.textDP.MinValue = 0;
            this.textDP.Name = "textDP";
            this.textDP.PasswordChar = '\0';
            this.textDP.Size = new System.Drawing.Size(125, 28);
            this.textDP.TabIndex = 419;
            // 
            // textStartValueSource
            // 
            this.textStartValueSource.DP = 0;
            this.textStartValueSource.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textStartValueSource.Location = new System.Drawing.Point(20, 275);
            this.textStartValueSource.MaxLen = 15;
            this.textStartValueSource.MaxValue = 0;
            this.textStartValueSource.MinValue = 0;
            this.textStartValueSource.Name = "textStartValueSource";
            this.textStartValueSource.PasswordChar = '\0';
            this.textStartValueSource.Size = new System.Drawing.Size(125, 28);
            this.textStartValueSource.TabIndex = 397;
            this.textStartValueSource.SelectionEvent += new System.EventHandler(this.textRepeat0_SelectionEvent);
            // 
            // textStartValue
            // 
            this.textStartValue.DP = 0;
            this.textStartValue.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textStartValue.Location = new System.Drawing.Point(159, 275);
            this.textStartValue.MaxLen = 15;
            this.textStartValue.MaxValue = 0;
            this.textStartValue.MinValue = 0;
            this.textStartValue.Name = "textStartValue";
            this.textStartValue.PasswordChar = '\0';
            this.textStartValue.Size = new System.Drawing.Size(125, 28);
            this.textStartValue.TabIndex = 396;
            // 
            // textStopValue
            // 
            this.textStopValue.DP = 0;
            this.textStopValue.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textStopValue.Location = new System.Drawing.Point(159, 330);
            this.textStopValue.MaxLen = 15;
            this.textStopValue.MaxValue = 0;
            this.textStopValue.MinValue = 0;
            this.textStopValue.Name = "textStopValue";
            this.textStopValue.PasswordChar = '\0';
            this.textStopValue.Size = new System.Drawing.Size(126, 28);
            this.textStopValue.TabIndex = 395;
            // 
            // textPowerOn
            // 
            this.textPowerOn.DP = 0;
            this.textPowerOn.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textPowerOn.Location = new System.Drawing.Point(159, 167);
            this.textPowerOn.MaxLen = 15;
            this.textPowerOn.MaxValue = 0;
            this.textPowerOn.MinValue = 0;
            this.textPowerOn.Name = "textPowerOn";
            this.textPowerOn.PasswordChar = '\0';
            this.textPowerOn.Size = new System.Drawing.Size(126, 28);
            this.textPowerOn.TabIndex = 394;
            // 
            // textProgramRepeat
            // 
            this.textProgramRepeat.DP = 0;
            this.textProgramRepeat.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textProgramRepeat.Location = new System.Drawing.Point(159, 113);
            this.textProgramRepeat.MaxLen = 15;
            this.textProgramRepeat.MaxValue = 0;
            this.textProgramRepeat.MinValue = 0;
            this.textProgramRepeat.Name = "textProgramRepeat";
            this.textProgramRepeat.PasswordChar = '\0';
            this.textProgramRepeat.Size = new System.Drawing.Size(126, 28);
            this.textProgramRepeat.TabIndex = 393;
            this.textProgramRepeat.SelectionEvent += new System.EventHandler(this.textRepeat0_SelectionEvent);
            // 
            // textName
            // 
            this.textName.DP = 0;
            this.textName.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textName.Location = new System.Drawing.Point(20, 61);
            this.textName.MaxLen = 15;
            this.textName.MaxValue = 0;
            this.textName.MinValue = 0;
            this.textName.Name = "textName";
            this.textName.PasswordChar = '\0';
            this.textName.Size = new System.Drawing.Size(266, 28);
            this.textName.TabIndex = 392;
            // 
            // textRepeat9
            // 
            this.textRepeat9.DP = 0;
            this.textRepeat9.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textRepeat9.Location = new System.Drawing.Point(359, 335);
            this.textRepeat9.MaxLen = 15;
            this.textRepeat9.MaxValue = 0;
            this.textRepeat9.MinValue = 0;
            this.textRepeat9.Name = "textRepeat9";
            this.textRepeat9.Size = new System.Drawing.Size(93, 28);
            this.textRepeat9.TabIndex = 391;
            this.textRepeat9.SelectionEvent += new System.EventHandler(this.textRepeat0_SelectionEvent);
            // 
            // textCurve9
            // 
            this.textCurve9.DP = 0;
            this.textCurve9.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textCurve9.Location = new System.Drawing.Point(458, 335);
            this.textCurve9.MaxLen = 15;
            this.textCurve9.MaxValue = 0;
            this.textCurve9.MinValue = 0;
            this.textCurve9.Name = "textCurve9";
            this.textCurve9.Size = new System.Drawing.Size(157, 28);
            this.textCurve9.TabIndex = 390;
            // 
            // textRepeat8
            // 
            this.textRepeat8.DP = 0;
            this.textRepeat8.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textRepeat8.Location = new System.Drawing.Point(359, 305);
            this.textRepeat8.MaxLen = 15;
            this.textRepeat8.MaxValue = 0;
            this.textRepeat8.MinValue = 0;
            this.textRepeat8.Name = "textRepeat8";
            this.textRepeat8.Size = new System.Drawing.Size(93, 28);
            this.textRepeat8.TabIndex = 389;
            this.textRepeat8.SelectionEvent += new System.EventHandler(this.textRepeat0_SelectionEvent);
            // 
            // textCurve8
            // 
            this.textCurve8.DP = 0;
            this.textCurve8.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textCurve8.Location = new System.Drawing.Point(458, 305);
            this.textCurve8.MaxLen = 15;
            this.textCurve8.MaxValue = 0;
            this.textCurve8.MinValue = 0;
            this.textCurve8.Name = "textCurve8";
            this.textCurve8.Size = new System.Drawing.Size(157, 28);
            this.textCurve8.TabIndex = 388;
            // 
            // textRepeat7
            // 
            this.textRepeat7.DP = 0;
            this.textRepeat7.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textRepeat7.Location = new System.Drawing.Point(359, 275);
            this.textRepeat7.MaxLen = 15;
            this.textRepeat7.MaxValue = 0;
            this.textRepeat7.MinValue = 0;
            this.textRepeat7.Name = "textRepeat7";
            this.textRepeat7.Size = new System.Drawing.Size(93, 28);
            this.textRepeat7.TabIndex = 387;
            this.textRepeat7.SelectionEvent += new System.EventHandler(this.textRepeat0_SelectionEvent);
            // 
            // textCurve7
            // 
            this.textCurve7.DP = 0;
            this.textCurve7.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textCurve7.Location = new System.Drawing.Point(458, 275);
            this.textCurve7.MaxLen = 15;
            this.textCurve7.MaxValue = 0;
            this.textCurve7.MinValue = 0;
            this.textCurve7.Name = "textCurve7";
            this.textCurve7.Size = new System.Drawing.Size(157, 28);
            this.textCurve7.TabIndex = 386;
            // 
            // textRepeat6
            // 
            this.textRepeat6.DP = 0;
            this.textRepeat6.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textRepeat6.Location = new System.Drawing.Point(359, 245);
            this.textRepeat6.MaxLen = 15;
            this.textRepeat6.MaxValue = 0;
            this.textRepeat6.MinValue = 0;
            this.textRepeat6.Name = "textRepeat6";
            this.textRepeat6.Size = new System.Drawing.Size(93, 28);
            this.textRepeat6.TabIndex = 385;
            this.textRepeat6.SelectionEvent += new System.EventHandler(this.textRepeat0_SelectionEvent);
            // 
            // textCurve6
            // 
            this.textCurve6.DP = 0;
            this.textCurve6.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textCurve6.Location = new System.Drawing.Point(458, 245);
            this.textCurve6.MaxLen = 15;
            this.textCurve6.MaxValue = 0;
            this.textCurve6.MinValue = 0;
            this.textCurve6.Name = "textCurve6";
            this.textCurve6.Size = new System.Drawing.Size(157, 28);
            this.textCurve6.TabIndex = 384;
            // 
            // textRepeat5
            // 
            this.textRepeat5.DP = 0;
            this.textRepeat5.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textRepeat5.Location = new System.Drawing.Point(359, 215);
            this.textRepeat5.MaxLen = 15;
            this.textRepeat5.MaxValue = 0;
            this.textRepeat5.MinValue = 0;
            this.textRepeat5.Name = "textRepeat5";
            this.textRepeat5.Size = new System.Drawing.Size(93, 28);
            this.textRepeat5.TabIndex = 383;
            this.textRepeat5.SelectionEvent += new System.EventHandler(this.textRepeat0_SelectionEvent);
            // 
            // textCurve5
            // 
            this.textCurve5.DP = 0;
            this.textCurve5.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textCurve5.Location = new System.Drawing.Point(458, 215);
            this.textCurve5.MaxLen = 15;
            this.textCurve5.MaxValue = 0;
            this.textCurve5.MinValue = 0;
            this.textCurve5.Name = "textCurve5";
            this.textCurve5.Size = new System.Drawing.Size(157, 28);
            this.textCurve5.TabIndex = 382;
            // 
            // textRepeat4
            // 
            this.textRepeat4.DP = 0;
            this.textRepeat4.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textRepeat4.Location = new System.Drawing.Point(359, 185);
            this.textRepeat4.MaxLen = 15;
            this.textRepeat4.MaxValue = 0;
            this.textRepeat4.MinValue = 0;
            this.textRepeat4.Name = "textRepeat4";
            this.textRepeat4.Size = new System.Drawing.Size(93, 28);
            this.textRepeat4.TabIndex = 381;
            this.textRepeat4.SelectionEvent += new System.EventHandler(this.textRepeat0_SelectionEvent);
            // 
            // textCurve4
            // 
            this.textCurve4.DP = 0;
            this.textCurve4.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textCurve4.Location = new System.Drawing.Point(458, 185);
            this.textCurve4.MaxLen = 15;
            this.textCurve4.MaxValue = 0;
            this.textCurve4.MinValue = 0;
            this.textCurve4.Name = "textCurve4";
            this.textCurve4.Size = new System.Drawing.Size(157, 28);
            this.textCurve4.TabIndex = 380;
            // 
            // textRepeat3
            // 
            this.textRepeat3.DP = 0;
            this.textRepeat3.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textRepeat3.Location = new System.Drawing.Point(359, 155);
            this.textRepeat3.MaxLen = 15;
            this.textRepeat3.MaxValue = 0;
            this.textRepeat3.MinValue = 0;
            this.textRepeat3.Name = "textRepeat3";
            this.textRepeat3.Size = new System.Drawing.Size(93, 28);
            this.textRepeat3.TabIndex = 379;
            this.textRepeat3.SelectionEvent += new System.EventHandler(this.textRepeat0_SelectionEvent);
            // 
            // textCurve3
            // 
            this.textCurve3.DP = 0;
            this.textCurve3.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textCurve3.Location = new System.Drawing.Point(458, 155);
            this.textCurve3.MaxLen = 15;
            this.textCurve3.MaxValue = 0;
            this.textCurve3.MinValue = 0;
            this.textCurve3.Name = "textCurve3";
            this.textCurve3.Size = new System.Drawing.Size(157, 28);
            this.textCurve3.TabIndex = 378;
            // 
            // textRepeat2
            // 
            this.textRepeat2.DP = 0;
            this.textRepeat2.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textRepeat2.Location = new System.Drawing.Point(359, 125);
            this.textRepeat2.MaxLen = 15;
            this.textRepeat2.MaxValue = 0;
            this.textRepeat2.MinValue = 0;
            this.textRepeat2.Name = "textRepeat2";
            this.textRepeat2.Size = new System.Drawing.Size(93, 28);
            this.textRepeat2.TabIndex = 377;
            this.textRepeat2.SelectionEvent += new System.EventHandler(this.textRepeat0_SelectionEvent);
            // 
            // textCurve2
            // 
            this.textCurve2.DP = 0;
            this.textCurve2.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textCurve2.Location = new System.Drawing.Point(458, 125);
            this.textCurve2.MaxLen = 15;
            this.textCurve2.MaxValue = 0;
            this.textCurve2.MinValue = 0;
            this.textCurve2.Name = "textCurve2";
            this.textCurve2.Size = new System.Drawing.Size(157, 28);
            this.textCurve2.TabIndex = 376;
            // 
            // textRepeat1
            // 
            this.textRepeat1.DP = 0;
            this.textRepeat1.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textRepeat1.Location = new System.Drawing.Point(359, 95);
            this.textRepeat1.MaxLen = 15;
            this.textRepeat1.MaxValue = 0;
            this.textRepeat1.MinValue = 0;
            this.textRepeat1.Name = "textRepeat1";
            this.textRepeat1.Size = new System.Drawing.Size(93, 28);
            this.textRepeat1.TabIndex = 375;
            this.textRepeat1.SelectionEvent += new System.EventHandler(this.textRepeat0_SelectionEvent);
            // 
            // textCurve1
            // 
            this.textCurve1.DP = 0;
            this.textCurve1.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textCurve1.Location = new System.Drawing.Point(458, 95);
            this.textCurve1.MaxLen = 15;
            this.textCurve1.MaxValue = 0;
            this.textCurve1.MinValue = 0;
            this.textCurve1.Name = "textCurve1";
            this.textCurve1.Size = new System.Drawing.Size(157, 28);
            this.textCurve1.TabIndex = 374;
            // 
            // textStartSource
            // 
            this.textStartSource.DP = 0;
            this.textStartSource.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textStartSource.Location = new System.Drawing.Point(20, 218);
            this.textStartSource.MaxLen = 15;
            this.textStartSource.MaxValue = 0;
            this.textStartSource.MinValue = 0;
            this.textStartSource.Name = "textStartSource";
            this.textStartSource.PasswordChar = '\0';
            this.textStartSource.Size = new System.Drawing.Size(265, 28);
            this.textStartSource.TabIndex = 373;
            // 
            // textRepeat0
            // 
            this.textRepeat0.DP = 0;
            this.textRepeat0.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textRepeat0.Location = new System.Drawing.Point(359, 65);
            this.textRepeat0.MaxLen = 15;
            this.textRepeat0.MaxValue = 0;
            this.textRepeat0.MinValue = 0;
            this.textRepeat0.Name = "textRepeat0";
            this.textRepeat0.Size = new System.Drawing.Size(93, 28);
            this.textRepeat0.TabIndex = 370;
            this.textRepeat0.SelectionEvent += new System.EventHandler(this.textRepeat0_SelectionEvent);
            // 
            // cmbProfileSource
            // 
            this.cmbProfileSource.DP = 0;
            this.cmbProfileSource.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.cmbProfileSource.Location = new System.Drawing.Point(128, 5);
            this.cmbProfileSource.MaxLen = 15;
            this.cmbProfileSource.MaxValue = 0;
            this.cmbProfileSource.MinValue = 0;
            this.cmbProfileSource.Name = "cmbProfileSource";
            this.cmbProfileSource.PasswordChar = '\0';
            this.cmbProfileSource.Size = new System.Drawing.Size(225, 28);
            this.cmbProfileSource.TabIndex = 369;
            this.cmbProfileSource.SelectionEvent += new System.EventHandler(this.cmbProfileSource_SelectionEvent_1);
            // 
            // textCurve0
            // 
            this.textCurve0.DP = 0;
            this.textCurve0.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textCurve0.Location = new System.Drawing.Point(458, 65);
            this.textCurve0.MaxLen = 15;
            this.textCurve0.MaxValue = 0;
            this.textCurve0.MinValue = 0;
            this.textCurve0.Name = "textCurve0";
            this.textCurve0.Size = new System.Drawing.Size(157, 28);
            this.textCurve0.TabIndex = 368;
            // 
            // textCont
            // 
            this.textCont.DP = 0;
            this.textCont.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textCont.Location = new System.Drawing.Point(20, 113);
            this.textCont.MaxLen = 15;
            this.textCont.MaxValue = 0;
            this.textCont.MinValue = 0;
            this.textCont.Name = "textCont";
            this.textCont.PasswordChar = '\0';
            this.textCont.Size = new System.Drawing.Size(126, 28);
            this.textCont.TabIndex = 496;
            this.textCont.SelectionEvent += new System.EventHandler(this.textCont_SelectionEvent);
            // 
            // lblCont
            // 
            this.lblCont.Location = new System.Drawing.Point(20, 92);
            this.lblCont.Name = "lblCont";
            this.lblCont.Size = new System.Drawing.Size(115, 20);
            this.lblCont.Text = "Continuous";
            // 
            // comCurves
            // 
            this.comCurves.Location = new System.Drawing.Point(310, 413);
            this.comCurves.Name = "comCurves";
            this.comCurves.Size = new System.Drawing.Size(99, 30);
            this.comCurves.TabIndex = 498;
            this.comCurves.Text = "CURVES";
            this.comCurves.Click += new System.EventHandler(this.comCurves_Click);
            // 
            // PROFILEPROGRAM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.comCurves);
            this.Controls.Add(this.textCont);
            this.Controls.Add(this.lblCont);
            this.Controls.Add(this.textStopAtLast);
            this.Controls.Add(this.lblStopAtLast);
            this.Controls.Add(this.textSampling);
            this.Controls.Add(this.lblSampling);
            this.Controls.Add(this.textRecording);
            this.Controls.Add(this.lblRecording);
            this.Controls.Add(this.textDP);
            this.Controls.Add(this.lblDP);
            this.Controls.Add(this.textStartValueSource);
            this.Controls.Add(this.lblStartValueSource);
            this.Controls.Add(this.textStartValue);
            this.Controls.Add(this.lblStartValue);
            this.Controls.Add(this.textStopValue);
            this.Controls.Add(this.lblStopValue);
            this.Controls.Add(this.textPowerOn);
            this.Controls.Add(this.lblPowerOn);
            this.Controls.Add(this.textProgramRepeat);
            this.Controls.Add(this.lblProgramRepeat);
            this.Controls.Add(this.textName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.textRepeat9);
            this.Controls.Add(this.textCurve9);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.textRepeat8);
            this.Controls.Add(this.textCurve8);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textRepeat7);
            this.Controls.Add(this.textCurve7);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textRepeat6);
            this.Controls.Add(this.textCurve6);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.textRepeat5);
            this.Controls.Add(this.textCurve5);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.textRepeat4);
            this.Controls.Add(this.textCurve4);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textRepeat3);
            this.Controls.Add(this.textCurve3);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textRepeat2);
            this.Controls.Add(this.textCurve2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textRepeat1);
            this.Controls.Add(this.textCurve1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textStartSource);
            this.Controls.Add(this.lblStartSource);
            this.Controls.Add(this.comSave);
            this.Controls.Add(this.comCancel);
            this.Controls.Add(this.textRepeat0);
            this.Controls.Add(this.cmbProfileSource);
            this.Controls.Add(this.textCurve0);
            this.Controls.Add(this.lblCurve);
            this.Controls.Add(this.lblRepeat);
            this.Controls.Add(this.lblProfileSource);
            this.Name = "PROFILEPROGRAM";
            this.Text = "PROFILEPROGRAM";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
