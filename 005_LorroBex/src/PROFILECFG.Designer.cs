namespace LorroBex
{
    partial class PROFILECFG
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PROFILECFG));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.comSave = new System.Windows.Forms.Button();
            this.comCancel = new System.Windows.Forms.Button();
            this.textSet0 = new ZalroVik.KeyTextButton();
            this.cmbProfileSource = new ZalroVik.KeyTextButton();
            this.textTime0 = new ZalroVik.KeyTextButton();
            this.lblTime = new System.Windows.Forms.Label();
            this.lblSet = new System.Windows.Forms.Label();
            this.lblProfileSource = new System.Windows.Forms.Label();
            this.lblNo0 = new System.Windows.Forms.Label();
            this.lblNo1 = new System.Windows.Forms.Label();
            this.textSet1 = new ZalroVik.KeyTextButton();
            this.textTime1 = new ZalroVik.KeyTextButton();
            this.lblNo3 = new System.Windows.Forms.Label();
            this.textSet3 = new ZalroVik.KeyTextButton();
            this.textTime3 = new ZalroVik.KeyTextButton();
            this.lblNo2 = new System.Windows.Forms.Label();
            this.textSet2 = new ZalroVik.KeyTextButton();
            this.textTime2 = new ZalroVik.KeyTextButton();
            this.lblNo7 = new System.Windows.Forms.Label();
            this.textSet7 = new ZalroVik.KeyTextButton();
            this.textTime7 = new ZalroVik.KeyTextButton();
            this.lblNo6 = new System.Windows.Forms.Label();
            this.textSet6 = new ZalroVik.KeyTextButton();
            this.textTime6 = new ZalroVik.KeyTextButton();
            this.lblNo5 = new System.Windows.Forms.Label();
            this.textSet5 = new ZalroVik.KeyTextButton();
            this.textTime5 = new ZalroVik.KeyTextButton();
            this.lblNo4 = new System.Windows.Forms.Label();
            this.textSet4 = new ZalroVik.KeyTextButton();
            this.textTime4 = new ZalroVik.KeyTextButton();
            this.lblNo9 = new System.Windows.Forms.Label();
            this.textSet9 = new ZalroVik.KeyTextButton();
            this.textTime9 = new ZalroVik.KeyTextButton();
            this.lblNo8 = new System.Windows.Forms.Label();
            this.textSet8 = new ZalroVik.KeyTextButton();
            this.textTime8 = new ZalroVik.KeyTextButton();
            this.textName = new ZalroVik.KeyTextButton();
            this.lblName = new System.Windows.Forms.Label();
            this.textMaxDev9 = new ZalroVik.KeyTextButton();
            this.textMaxDev8 = new ZalroVik.KeyTextButton();
            this.textMaxDev7 = new ZalroVik.KeyTextButton();
            this.textMaxDev6 = new ZalroVik.KeyTextButton();
            this.textMaxDev5 = new ZalroVik.KeyTextButton();
            this.textMaxDev4 = new ZalroVik.KeyTextButton();
            this.textMaxDev3 = new ZalroVik.KeyTextButton();
            this.textMaxDev2 = new ZalroVik.KeyTextButton();
            this.textMaxDev1 = new ZalroVik.KeyTextButton();
            this.textMaxDev0 = new ZalroVik.KeyTextButton();
            this.lblMaxDev = new System.Windows.Forms.Label();
            this.picSetUp = new System.Windows.Forms.PictureBox();
            this.picSetDown = new System.Windows.Forms.PictureBox();
            this.textDevCon9 = new ZalroVik.KeyTextButton();
            this.textDevCon8 = new ZalroVik.KeyTextButton();
            this.textDevCon7 = new ZalroVik.KeyTextButton();
            this.textDevCon6 = new ZalroVik.KeyTextButton();
            this.textDevCon5 = new ZalroVik.KeyTextButton();
            this.textDevCon4 = new ZalroVik.KeyTextButton();
            this.textDevCon3 = new ZalroVik.KeyTextButton();
            this.textDevCon2 = new ZalroVik.KeyTextButton();
            this.textDevCon1 = new ZalroVik.KeyTextButton();
            this.textDevCon0 = new ZalroVik.KeyTextButton();
            this.lblDevCon = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // comSave
            // 
            this.comSave.Location = new System.Drawing.Point(407, 416);
            this.comSave.Name = "comSave";
            this.comSave.Size = new System.Drawing.Size(99, 30);
            this.comSave.TabIndex = 269;
            this.comSave.Text = "SAVE";
            this.comSave.Click += new System.EventHandler(this.comSave_Click);
            // 
            // comCancel
            // 
            this.comCancel.Location = new System.Drawing.Point(522, 416);
            this.comCancel.Name = "comCancel";
            this.comCancel.Size = new System.Drawing.Size(99, 30);
            this.comCancel.TabIndex = 268;
            this.comCancel.Text = "CLOSE";
            this.comCancel.Click += new System.EventHandler(this.comCancel_Click);
            // 
            // textSet0
            // 
            this.textSet0.DP = 0;
            this.textSet0.KType = 1;
            this.textSet0.Location = new System.Drawing.Point(228, 104);
            this.textSet0.MaxLen = 15;
            this.textSet0.MaxValue = 0;
            this.textSet0.MinValue = 0;
            this.textSet0.Name = "textSet0";
            this.textSet0.Size = new System.Drawing.Size(98, 28);
            this.textSet0.TabIndex = 267;
            // 
            // cmbProfileSource
            // 
            this.cmbProfileSource.DP = 0;
            this.cmbProfileSource.KType = 1;
            this.cmbProfileSource.Location = new System.Drawing.Point(85, 7);
            this.cmbProfileSource.MaxLen = 15;
            this.cmbProfileSource.MaxValue = 0;
            this.cmbProfileSource.MinValue = 0;
            this.cmbProfileSource.Name = "cmbProfileSource";
            this.cmbProfileSource.PasswordChar = '\0';
            this.cmbProfileSource.Size = new System.Drawing.Size(241, 28);
            this.cmbProfileSource.TabIndex = 266;
            this.cmbProfileSource.SelectionEvent += new System.EventHandler(this.cmbProfileSource_SelectionEvent);
            // 
            // textTime0
            // 
            this.textTime0.DP = 0;
            this.textTime0.KType = 1;
            this.textTime0.Location = new System.Drawing.Point(65, 104);
            this.textTime0.MaxLen = 15;
            this.textTime0.MaxValue = 0;
            this.textTime0.MinValue = 0;
            this.textTime0.Name = "textTime0";
            this.textTime0.Size = new System.Drawing.Size(157, 28);
            this.textTime0.TabIndex = 265;
            this.textTime0.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // lblTime
            // 
            this.lblTime.Location = new System.Drawing.Point(65, 81);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(111, 20);
            this.lblTime.Text = "Time";
            // 
            // lblSet
            // 
            this.lblSet.Location = new System.Drawing.Point(228, 81);
            this.lblSet.Name = "lblSet";
            this.lblSet.Size = new System.Drawing.Size(64, 20);
            this.lblSet.Text = "Set";
            // 
            // lblProfileSource
            // 
            this.lblProfileSource.Location = new System.Drawing.Point(23, 11);
            this.lblProfileSource.Name = "lblProfileSource";
            this.lblProfileSource.Size = new System.Drawing.Size(53, 20);
            this.lblProfileSource.Text = "Curve";
            // 
            // lblNo0
            // 
            this.lblNo0.Location = new System.Drawing.Point(37, 107);
            this.lblNo0.Name = "lblNo0";
            this.lblNo0.Size = new System.Drawing.Size(20, 20);
            this.lblNo0.Text = "1";
            // 
            // lblNo1
            // 
            this.lblNo1.Location = new System.Drawing.Point(37, 137);
            this.lblNo1.Name = "lblNo1";
            this.lblNo1.Size = new System.Drawing.Size(20, 20);
            this.lblNo1.Text = "2";
            this.lblNo1.ParentChanged += new System.EventHandler(this.label3_ParentChanged);
            // 
            // textSet1
            // 
            this.textSet1.DP = 0;
            this.textSet1.KType = 1;
            this.textSet1.Location = new System.Drawing.Point(228, 134);
            this.textSet1.MaxLen = 15;
            this.textSet1.MaxValue = 0;
            this.textSet1.MinValue = 0;
            this.textSet1.Name = "textSet1";
            this.textSet1.Size = new System.Drawing.Size(98, 28);
            this.textSet1.TabIndex = 283;
            // 
            // textTime1
            // 
            this.textTime1.DP = 0;
            this.textTime1.KType = 1;
            this.textTime1.Location = new System.Drawing.Point(65, 134);
            this.textTime1.MaxLen = 15;
            this.textTime1.MaxValue = 0;
            this.textTime1.MinValue = 0;
            this.textTime1.Name = "textTime1";
            this.textTime1.Size = new System.Drawing.Size(157, 28);
            this.textTime1.TabIndex = 282;
            this.textTime1.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // lblNo3
            // 
            this.lblNo3.Location = new System.Drawing.Point(37, 197);
            this.lblNo3.Name = "lblNo3";
            this.lblNo3.Size = new System.Drawing.Size(20, 20);
            this.lblNo3.Text = "4";
            // 
            // textSet3
            // 
            this.textSet3.DP = 0;
            this.textSet3.KType = 1;
            this.textSet3.Location = new System.Drawing.Point(228, 194);
            this.textSet3.MaxLen = 15;
            this.textSet3.MaxValue = 0;
            this.textSet3.MinValue = 0;
            this.textSet3.Name = "textSet3";
            this.textSet3.Size = new System.Drawing.Size(98, 28);
            this.textSet3.TabIndex = 290;
            this.textSet3.Click += new System.EventHandler(this.keyTextButton4_Click);
            // 
            // textTime3
            // 
            this.textTime3.DP = 0;
            this.textTime3.KType = 1;
            this.textTime3.Location = new System.Drawing.Point(65, 194);
            this.textTime3.MaxLen = 15;
            this.textTime3.MaxValue = 0;
            this.textTime3.MinValue = 0;
            this.textTime3.Name = "textTime3";
            this.textTime3.Size = new System.Drawing.Size(157, 28);
            this.textTime3.TabIndex = 289;
            this.textTime3.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // lblNo2
            // 
            this.lblNo2.Location = new System.Drawing.Point(37, 167);
            this.lblNo2.Name = "lblNo2";
            this.lblNo2.Size = new System.Drawing.Size(20, 20);
            this.lblNo2.Text = "3";
            // 
            // textSet2
            // 
            this.textSet2.DP = 0;
            this.textSet2.KType = 1;
            this.textSet2.Location = new System.Drawing.Point(228, 164);
            this.textSet2.MaxLen = 15;
            this.textSet2.MaxValue = 0;
            this.textSet2.MinValue = 0;
            this.textSet2.Name = "textSet2";
            this.textSet2.Size = new System.Drawing.Size(98, 28);
            this.textSet2.TabIndex = 288;
            // 
            // textTime2
            // 
            this.textTime2.DP = 0;
            this.textTime2.KType = 1;
            this.textTime2.Location = new System.Drawing.Point(65, 164);
            this.textTime2.MaxLen = 15;
            this.textTime2.MaxValue = 0;
            this.textTime2.MinValue = 0;
            this.textTime2.Name = "textTime2";
            this.textTime2.Size = new System.Drawing.Size(157, 28);
            this.textTime2.TabIndex = 287;
            this.textTime2.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // lblNo7
            // 
            this.lblNo7.Location = new System.Drawing.Point(37, 317);
            this.lblNo7.Name = "lblNo7";
            this.lblNo7.Size = new System.Drawing.Size(20, 20);
            this.lblNo7.Text = "8";
            // 
            // textSet7
            // 
            this.textSet7.DP = 0;
            this.textSet7.KType = 1;
            this.textSet7.Location = new System.Drawing.Point(228, 314);
            this.textSet7.MaxLen = 15;
            this.textSet7.MaxValue = 0;
            this.textSet7.MinValue = 0;
            this.textSet7.Name = "textSet7";
            this.textSet7.Size = new System.Drawing.Size(98, 28);
            this.textSet7.TabIndex = 304;
            // 
            // textTime7
            // 
            this.textTime7.DP = 0;
            this.textTime7.KType = 1;
            this.textTime7.Location = new System.Drawing.Point(65, 314);
            this.textTime7.MaxLen = 15;
            this.textTime7.MaxValue = 0;
            this.textTime7.MinValue = 0;
            this.textTime7.Name = "textTime7";
            this.textTime7.Size = new System.Drawing.Size(157, 28);
            this.textTime7.TabIndex = 303;
            this.textTime7.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // lblNo6
            // 
            this.lblNo6.Location = new System.Drawing.Point(37, 287);
            this.lblNo6.Name = "lblNo6";
            this.lblNo6.Size = new System.Drawing.Size(20, 20);
            this.lblNo6.Text = "7";
            // 
            // textSet6
            // 
            this.textSet6.DP = 0;
            this.textSet6.KType = 1;
            this.textSet6.Location = new System.Drawing.Point(228, 284);
            this.textSet6.MaxLen = 15;
            this.textSet6.MaxValue = 0;
            this.textSet6.MinValue = 0;
            this.textSet6.Name = "textSet6";
            this.textSet6.Size = new System.Drawing.Size(98, 28);
            this.textSet6.TabIndex = 302;
            // 
            // textTime6
            // 
            this.textTime6.DP = 0;
            this.textTime6.KType = 1;
            this.textTime6.Location = new System.Drawing.Point(65, 284);
            this.textTime6.MaxLen = 15;
            this.textTime6.MaxValue = 0;
            this.textTime6.MinValue = 0;
            this.textTime6.Name = "textTime6";
            this.textTime6.Size = new System.Drawing.Size(157, 28);
            this.textTime6.TabIndex = 301;
            this.textTime6.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // lblNo5
            // 
            this.lblNo5.Location = new System.Drawing.Point(37, 257);
            this.lblNo5.Name = "lblNo5";
            this.lblNo5.Size = new System.Drawing.Size(20, 20);
            this.lblNo5.Text = "6";
            // 
            // textSet5
            // 
            this.textSet5.DP = 0;
            this.textSet5.KType = 1;
            this.textSet5.Location = new System.Drawing.Point(228, 254);
            this.textSet5.MaxLen = 15;
            this.textSet5.MaxValue = 0;
            this.textSet5.MinValue = 0;
            this.textSet5.Name = "textSet5";
            this.textSet5.Size = new System.Drawing.Size(98, 28);
            this.textSet5.TabIndex = 300;
            // 
            // textTime5
            // 
            this.textTime5.DP = 0;
            this.textTime5.KType = 1;
            this.textTime5.Location = new System.Drawing.Point(65, 254);
            this.textTime5.MaxLen = 15;
            this.textTime5.MaxValue = 0;
            this.textTime5.MinValue = 0;
            this.textTime5.Name = "textTime5";
            this.textTime5.Size = new System.Drawing.Size(157, 28);
            this.textTime5.TabIndex = 299;
            this.textTime5.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // lblNo4
            // 
            this.lblNo4.Location = new System.Drawing.Point(37, 227);
            this.lblNo4.Name = "lblNo4";
            this.lblNo4.Size = new System.Drawing.Size(20, 20);
            this.lblNo4.Text = "5";
            // 
            // textSet4
            // 
            this.textSet4.DP = 0;
            this.textSet4.KType = 1;
            this.textSet4.Location = new System.Drawing.Point(228, 224);
            this.textSet4.MaxLen = 15;
            this.textSet4.MaxValue = 0;
            this.textSet4.MinValue = 0;
            this.textSet4.Name = "textSet4";
            this.textSet4.Size = new System.Drawing.Size(98, 28);
            this.textSet4.TabIndex = 298;
            // 
            // textTime4
            // 
            this.textTime4.DP = 0;
            this.textTime4.KType = 1;
            this.textTime4.Location = new System.Drawing.Point(65, 224);
            this.textTime4.MaxLen = 15;
            this.textTime4.MaxValue = 0;
            this.textTime4.MinValue = 0;
            this.textTime4.Name = "textTime4";
            this.textTime4.Size = new System.Drawing.Size(157, 28);
            this.textTime4.TabIndex = 297;
            this.textTime4.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // lblNo9
            // 
            this.lblNo9.Location = new System.Drawing.Point(37, 377);
            this.lblNo9.Name = "lblNo9";
            this.lblNo9.Size = new System.Drawing.Size(20, 20);
            this.lblNo9.Text = "10";
            // 
            // textSet9
            // 
            this.textSet9.DP = 0;
            this.textSet9.KType = 1;
            this.textSet9.Location = new System.Drawing.Point(228, 374);
            this.textSet9.MaxLen = 15;
            this.textSet9.MaxValue = 0;
            this.textSet9.MinValue = 0;
            this.textSet9.Name = "textSet9";
            this.textSet9.Size = new System.Drawing.Size(98, 28);
            this.textSet9.TabIndex = 314;
            this.textSet9.Click += new System.EventHandler(this.keyTextButton16_Click);
            // 
            // textTime9
            // 
            this.textTime9.DP = 0;
            this.textTime9.KType = 1;
            this.textTime9.Location = new System.Drawing.Point(65, 374);
            this.textTime9.MaxLen = 15;
            this.textTime9.MaxValue = 0;
            this.textTime9.MinValue = 0;
            this.textTime9.Name = "textTime9";
            this.textTime9.Size = new System.Drawing.Size(157, 28);
            this.textTime9.TabIndex = 313;
            this.textTime9.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // lblNo8
            // 
            this.lblNo8.Location = new System.Drawing.Point(37, 347);
            this.lblNo8.Name = "lblNo8";
            this.lblNo8.Size = new System.Drawing.Size(20, 20);
            this.lblNo8.Text = "9";
            // 
            // textSet8
            // 
            this.textSet8.DP = 0;
            this.textSet8.KType = 1;
            this.textSet8.Location = new System.Drawing.Point(228, 344);
            this.textSet8.MaxLen = 15;
            this.textSet8.MaxValue = 0;
            this.textSet8.MinValue = 0;
            this.textSet8.Name = "textSet8";
            this.textSet8.Size = new System.Drawing.Size(98, 28);
            this.textSet8.TabIndex = 312;
            // 
            // textTime8
            // 
            this.textTime8.DP = 0;
            this.textTime8.KType = 1;
            this.textTime8.Location = new System.Drawing.Point(65, 344);
            this.textTime8.MaxLen = 15;
            this.textTime8.MaxValue = 0;
            this.textTime8.MinValue = 0;
            this.textTime8.Name = "textTime8";
            this.textTime8.Size = new System.Drawing.Size(157, 28);
            this.textTime8.TabIndex = 311;
            this.textTime8.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // textName
            // 
            this.textName.DP = 0;
            this.textName.KType = 1;
            this.textName.Location = new System.Drawing.Point(85, 43);
            this.textName.MaxLen = 15;
            this.textName.MaxValue = 0;
            this.textName.MinValue = 0;
            this.textName.Name = "textName";
            this.textName.PasswordChar = '\0';
            this.textName.Size = new System.Drawing.Size(241, 28);
            this.textName.TabIndex = 318;
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(23, 48);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(52, 20);
            this.lblName.Text = "Name";
            // 
            // textMaxDev9
            // 
            this.textMaxDev9.DP = 0;
            this.textMaxDev9.KType = 1;
            this.textMaxDev9.Location = new System.Drawing.Point(436, 374);
            this.textMaxDev9.MaxLen = 15;
            this.textMaxDev9.MaxValue = 0;
            this.textMaxDev9.MinValue = 0;
            this.textMaxDev9.Name = "textMaxDev9";
            this.textMaxDev9.Size = new System.Drawing.Size(96, 28);
            this.textMaxDev9.TabIndex = 343;
            // 
            // textMaxDev8
            // 
            this.textMaxDev8.DP = 0;
            this.textMaxDev8.KType = 1;
            this.textMaxDev8.Location = new System.Drawing.Point(436, 344);
            this.textMaxDev8.MaxLen = 15;
            this.textMaxDev8.MaxValue = 0;
            this.textMaxDev8.MinValue = 0;
            this.textMaxDev8.Name = "textMaxDev8";
            this.textMaxDev8.Size = new System.Drawing.Size(96, 28);
            this.textMaxDev8.TabIndex = 342;
            // 
            // textMaxDev7
            // 
            this.textMaxDev7.DP = 0;
            this.textMaxDev7.KType = 1;
            this.textMaxDev7.Location = new System.Drawing.Point(436, 314);
            this.textMaxDev7.MaxLen = 15;
            this.textMaxDev7.MaxValue = 0;
            this.textMaxDev7.MinValue = 0;
            this.textMaxDev7.Name = "textMaxDev7";
            this.textMaxDev7.Size = new System.Drawing.Size(96, 28);
            this.textMaxDev7.TabIndex = 341;
            // 
            // textMaxDev6
            // 
            this.textMaxDev6.DP = 0;
            this.textMaxDev6.KType = 1;
            this.textMaxDev6.Location = new System.Drawing.Point(436, 284);
            this.textMaxDev6.MaxLen = 15;
            this.textMaxDev6.MaxValue = 0;
            this.textMaxDev6.MinValue = 0;
            this.textMaxDev6.Name = "textMaxDev6";
            this.textMaxDev6.Size = new System.Drawing.Size(96, 28);
            this.textMaxDev6.TabIndex = 340;
            // 
            // textMaxDev5
            // 
            this.textMaxDev5.DP = 0;
            this.textMaxDev5.KType = 1;
            this.textMaxDev5.Location = new System.Drawing.Point(436, 254);
            this.textMaxDev5.MaxLen = 15;
            this.textMaxDev5.MaxValue = 0;
            this.textMaxDev5.MinValue = 0;
            this.textMaxDev5.Name = "textMaxDev5";
            this.textMaxDev5.Size = new System.Drawing.Size(96, 28);
            this.textMaxDev5.TabIndex = 339;
            // 
            // textMaxDev4
            // 
            this.textMaxDev4.DP = 0;
            this.textMaxDev4.KType = 1;
            this.textMaxDev4.Location = new System.Drawing.Point(436, 224);
            this.textMaxDev4.MaxLen = 15;
            this.textMaxDev4.MaxValue = 0;
            this.textMaxDev4.MinValue = 0;
            this.textMaxDev4.Name = "textMaxDev4";
            this.textMaxDev4.Size = new System.Drawing.Size(96, 28);
            this.textMaxDev4.TabIndex = 338;
            // 
            // textMaxDev3
            // 
            this.textMaxDev3.DP = 0;
            this.textMaxDev3.KType = 1;
            this.textMaxDev3.Location = new System.Drawing.Point(436, 194);
            this.textMaxDev3.MaxLen = 15;
            this.textMaxDev3.MaxValue = 0;
            this.textMaxDev3.MinValue = 0;
            this.textMaxDev3.Name = "textMaxDev3";
            this.textMaxDev3.Size = new System.Drawing.Size(96, 28);
            this.textMaxDev3.TabIndex = 337;
            // 
            // textMaxDev2
            // 
            this.textMaxDev2.DP = 0;
            this.textMaxDev2.KType = 1;
            this.textMaxDev2.Location = new System.Drawing.Point(436, 164);
            this.textMaxDev2.MaxLen = 15;
            this.textMaxDev2.MaxValue = 0;
            this.textMaxDev2.MinValue = 0;
            this.textMaxDev2.Name = "textMaxDev2";
            this.textMaxDev2.Size = new System.Drawing.Size(96, 28);
            this.textMaxDev2.TabIndex = 336;
            // 
            // textMaxDev1
            // 
            this.textMaxDev1.DP = 0;
            this.textMaxDev1.KType = 1;
            this.textMaxDev1.Location = new System.Drawing.Point(436, 134);
            this.textMaxDev1.MaxLen = 15;
            this.textMaxDev1.MaxValue = 0;
            this.textMaxDev1.MinValue = 0;
            this.textMaxDev1.Name = "textMaxDev1";
            this.textMaxDev1.Size = new System.Drawing.Size(96, 28);
            this.textMaxDev1.TabIndex = 335;
            this.textMaxDev1.Click += new System.EventHandler(this.keyTextButton9_Click);
            // 
            // textMaxDev0
            // 
            this.textMaxDev0.DP = 0;
            this.textMaxDev0.KType = 1;
            this.textMaxDev0.Location = new System.Drawing.Point(436, 104);
            this.textMaxDev0.MaxLen = 15;
            this.textMaxDev0.MaxValue = 0;
            this.textMaxDev0.MinValue = 0;
            this.textMaxDev0.Name = "textMaxDev0";
            this.textMaxDev0.Size = new System.Drawing.Size(96, 28);
            this.textMaxDev0.TabIndex = 334;
            // 
            // lblMaxDev
            // 
            this.lblMaxDev.Location = new System.Drawing.Point(436, 81);
            this.lblMaxDev.Name = "lblMaxDev";
            this.lblMaxDev.Size = new System.Drawing.Size(128, 20);
            this.lblMaxDev.Text = "Deviation";
            // 
            // picSetUp
            // 
            this.picSetUp.Image = ((System.Drawing.Image)(resources.GetObject("picSetUp.Image")));
            this.picSetUp.Location = new System.Drawing.Point(538, 104);
            this.picSetUp.Name = "picSetUp";
            this.picSetUp.Size = new System.Drawing.Size(52, 45);
            this.picSetUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picSetUp.Click += new System.EventHandler(this.picSetUp_Click);
            // 
            // picSetDown
            // 
            this.picSetDown.Image = ((System.Drawing.Image)(resources.GetObject("picSetDown.Image")));
            this.picSetDown.Location = new System.Drawing.Point(537, 357);
            this.picSetDown.Name = "picSetDown";
            this.picSetDown.Size = new System.Drawing.Size(53, 45);
            this.picSetDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picSetDown.Click += new System.EventHandler(this.picSetDown_Click_1);
            // 
            // textDevCon9
            // 
            this.textDevCon9.DP = 0;
            this.textDevCon9.KType = 1;
            this.textDevCon9.Location = new System.Drawing.Point(332, 374);
            this.textDevCon9.MaxLen = 15;
            this.textDevCon9.MaxValue = 0;
            this.textDevCon9.MinValue = 0;
            this.textDevCon9.Name = "textDevCon9";
            this.textDevCon9.Size = new System.Drawing.Size(98, 28);
            this.textDevCon9.TabIndex = 369;
            this.textDevCon9.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // textDevCon8
            // 
            this.textDevCon8.DP = 0;
            this.textDevCon8.KType = 1;
            this.textDevCon8.Location = new System.Drawing.Point(332, 344);
            this.textDevCon8.MaxLen = 15;
            this.textDevCon8.MaxValue = 0;
            this.textDevCon8.MinValue = 0;
            this.textDevCon8.Name = "textDevCon8";
            this.textDevCon8.Size = new System.Drawing.Size(98, 28);
            this.textDevCon8.TabIndex = 368;
            this.textDevCon8.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // textDevCon7
            // 
            this.textDevCon7.DP = 0;
            this.textDevCon7.KType = 1;
            this.textDevCon7.Location = new System.Drawing.Point(332, 314);
            this.textDevCon7.MaxLen = 15;
            this.textDevCon7.MaxValue = 0;
            this.textDevCon7.MinValue = 0;
            this.textDevCon7.Name = "textDevCon7";
            this.textDevCon7.Size = new System.Drawing.Size(98, 28);
            this.textDevCon7.TabIndex = 367;
            this.textDevCon7.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // textDevCon6
            // 
            this.textDevCon6.DP = 0;
            this.textDevCon6.KType = 1;
            this.textDevCon6.Location = new System.Drawing.Point(332, 284);
            this.textDevCon6.MaxLen = 15;
            this.textDevCon6.MaxValue = 0;
            this.textDevCon6.MinValue = 0;
            this.textDevCon6.Name = "textDevCon6";
            this.textDevCon6.Size = new System.Drawing.Size(98, 28);
            this.textDevCon6.TabIndex = 366;
            this.textDevCon6.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // textDevCon5
            // 
            this.textDevCon5.DP = 0;
            this.textDevCon5.KType = 1;
            this.textDevCon5.Location = new System.Drawing.Point(332, 254);
            this.textDevCon5.MaxLen = 15;
            this.textDevCon5.MaxValue = 0;
            this.textDevCon5.MinValue = 0;
            this.textDevCon5.Name = "textDevCon5";
            this.textDevCon5.Size = new System.Drawing.Size(98, 28);
            this.textDevCon5.TabIndex = 365;
            this.textDevCon5.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // textDevCon4
            // 
            this.textDevCon4.DP = 0;
            this.textDevCon4.KType = 1;
            this.textDevCon4.Location = new System.Drawing.Point(332, 224);
            this.textDevCon4.MaxLen = 15;
            this.textDevCon4.MaxValue = 0;
            this.textDevCon4.MinValue = 0;
            this.textDevCon4.Name = "textDevCon4";
            this.textDevCon4.Size = new System.Drawing.Size(98, 28);
            this.textDevCon4.TabIndex = 364;
            this.textDevCon4.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // textDevCon3
            // 
            this.textDevCon3.DP = 0;
            this.textDevCon3.KType = 1;
            this.textDevCon3.Location = new System.Drawing.Point(332, 194);
            this.textDevCon3.MaxLen = 15;
            this.textDevCon3.MaxValue = 0;
            this.textDevCon3.MinValue = 0;
            this.textDevCon3.Name = "textDevCon3";
            this.textDevCon3.Size = new System.Drawing.Size(98, 28);
            this.textDevCon3.TabIndex = 363;
            this.textDevCon3.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // textDevCon2
            // 
            this.textDevCon2.DP = 0;
            this.textDevCon2.KType = 1;
            this.textDevCon2.Location = new System.Drawing.Point(332, 164);
            this.textDevCon2.MaxLen = 15;
            this.textDevCon2.MaxValue = 0;
            this.textDevCon2.MinValue = 0;
            this.textDevCon2.Name = "textDevCon2";
            this.textDevCon2.Size = new System.Drawing.Size(98, 28);
            this.textDevCon2.TabIndex = 362;
            this.textDevCon2.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // textDevCon1
            // 
            this.textDevCon1.DP = 0;
            this.textDevCon1.KType = 1;
            this.textDevCon1.Location = new System.Drawing.Point(332, 134);
            this.textDevCon1.MaxLen = 15;
            this.textDevCon1.MaxValue = 0;
            this.textDevCon1.MinValue = 0;
            this.textDevCon1.Name = "textDevCon1";
            this.textDevCon1.Size = new System.Drawing.Size(98, 28);
            this.textDevCon1.TabIndex = 361;
            this.textDevCon1.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // textDevCon0
            // 
            this.textDevCon0.DP = 0;
            this.textDevCon0.KType = 1;
            this.textDevCon0.Location = new System.Drawing.Point(332, 104);
            this.textDevCon0.MaxLen = 15;
            this.textDevCon0.MaxValue = 0;
            this.textDevCon0.MinValue = 0;
            this.textDevCon0.Name = "textDevCon0";
            this.textDevCon0.Size = new System.Drawing.Size(98, 28);
            this.textDevCon0.TabIndex = 360;
            this.textDevCon0.SelectionEvent += new System.EventHandler(this.textTime0_SelectionEvent);
            // 
            // lblDevCon
            // 
            this.lblDevCon.Location = new System.Drawing.Point(332, 81);
            this.lblDevCon.Name = "lblDevCon";
            this.lblDevCon.Size = new System.Drawing.Size(98, 20);
            this.lblDevCon.Text = "Dev.  Control";
            // 
            // PROFILECFG
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.textDevCon9);
            this.Controls.Add(this.textDevCon8);
            this.Controls.Add(this.textDevCon7);
            this.Controls.Add(this.textDevCon6);
            this.Controls.Add(this.textDevCon5);
            this.Controls.Add(this.textDevCon4);
            this.Controls.Add(this.textDevCon3);
            this.Controls.Add(this.textDevCon2);
            this.Controls.Add(this.textDevCon1);
            this.Controls.Add(this.textDevCon0);
            this.Controls.Add(this.lblDevCon);
            this.Controls.Add(this.picSetUp);
            this.Controls.Add(this.picSetDown);
            this.Controls.Add(this.textMaxDev9);
            this.Controls.Add(this.textMaxDev8);
            this.Controls.Add(this.textMaxDev7);
            this.Controls.Add(this.textMaxDev6);
            this.Controls.Add(this.textMaxDev5);
            this.Controls.Add(this.textMaxDev4);
            this.Controls.Add(this.textMaxDev3);
            this.Controls.Add(this.textMaxDev2);
            this.Controls.Add(this.textMaxDev1);
            this.Controls.Add(this.textMaxDev0);
            this.Controls.Add(this.lblMaxDev);
            this.Controls.Add(this.textName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblNo9);
            this.Controls.Add(this.textSet9);
            this.Controls.Add(this.textTime9);
            this.Controls.Add(this.lblNo8);
            this.Controls.Add(this.textSet8);
            this.Controls.Add(this.textTime8);
            this.Controls.Add(this.lblNo7);
            this.Controls.Add(this.textSet7);
            this.Controls.Add(this.textTime7);
            this.Controls.Add(this.lblNo6);
            this.Controls.Add(this.textSet6);
            this.Controls.Add(this.textTime6);
            this.Controls.Add(this.lblNo5);
            this.Controls.Add(this.textSet5);
            this.Controls.Add(this.textTime5);
            this.Controls.Add(this.lblNo4);
            this.Controls.Add(this.textSet4);
            this.Controls.Add(this.textTime4);
            this.Controls.Add(this.lblNo3);
            this.Controls.Add(this.textSet3);
            this.Controls.Add(this.textTime3);
            this.Controls.Add(this.lblNo2);
            this.Controls.Add(this.textSet2);
            this.Controls.Add(this.textTime2);
            this.Controls.Add(this.lblNo1);
            this.Controls.Add(this.textSet1);
            this.Controls.Add(this.textTime1);
            this.Controls.Add(this.lblNo0);
            this.Controls.Add(this.comSave);
            this.Controls.Add(this.comCancel);
            this.Controls.Add(this.textSet0);
            this.Controls.Add(this.cmbProfileSource);
            this.Controls.Add(this.textTime0);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.lblSet);
            this.Controls.Add(this.lblProfileSource);
            this.Name = "PROFILECFG";
            this.Text = "PROFILES";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Button comSave;
        private System.Windows.Forms.Button comCancel;
        private ZalroVik.KeyTextButton textSet0;
        internal ZalroVik.KeyTextButton cmbProfileSource;
        private ZalroVik.KeyTextButton textTime0;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Label lblSet;
        private System.Windows.Forms.Label lblProfileSource;
        private System.Windows.Forms.Label lblNo0;
        private System.Windows.Forms.Label lblNo1;
        private ZalroVik.KeyTextButton textSet1;
        private ZalroVik.KeyTextButton textTime1;
        private System.Windows.Forms.Label lblNo3;
        private ZalroVik.KeyTextButton textSet3;
        private ZalroVik.KeyTextButton textTime3;
        private System.Windows.Forms.Label lblNo2;
        private ZalroVik.KeyTextButton textSet2;
        private ZalroVik.KeyTextButton textTime2;
        private System.Windows.Forms.Label lblNo7;
        private ZalroVik.KeyTextButton textSet7;
        private ZalroVik.KeyTextButton textTime7;
        private System.Windows.Forms.Label lblNo6;
        private ZalroVik.KeyTextButton textSet6;
        private ZalroVik.KeyTextButton textTime6;
        private System.Windows.Forms.Label lblNo5;
        private ZalroVik.KeyTextButton textSet5;
        private ZalroVik.KeyTextButton textTime5;
        private System.Windows.Forms.Label lblNo4;
        private ZalroVik.KeyTextButton textSet4;
        private ZalroVik.KeyTextButton textTime4;
        private System.Windows.Forms.Label lblNo9;
        private ZalroVik.KeyTextButton textSet9;
        private ZalroVik.KeyTextButton textTime9;
        private System.Windows.Forms.Label lblNo8;
        private ZalroVik.KeyTextButton textSet8;
        private ZalroVik.KeyTextButton textTime8;
        internal ZalroVik.KeyTextButton textName;
        private System.Windows.Forms.Label lblName;
        private ZalroVik.KeyTextButton textMaxDev9;
        private ZalroVik.KeyTextButton textMaxDev8;
        private ZalroVik.KeyTextButton textMaxDev7;
        private ZalroVik.KeyTextButton textMaxDev6;
        private ZalroVik.KeyTextButton textMaxDev5;
        private ZalroVik.KeyTextButton textMaxDev4;
        private ZalroVik.KeyTextButton textMaxDev3;
        private ZalroVik.KeyTextButton textMaxDev2;
        private ZalroVik.KeyTextButton textMaxDev1;
        private ZalroVik.KeyTextButton textMaxDev0;
        private System.Windows.Forms.Label lblMaxDev;
        private System.Windows.Forms.PictureBox picSetUp;
        private System.Windows.Forms.PictureBox picSetDown;
        private ZalroVik.KeyTextButton textDevCon9;
        private ZalroVik.KeyTextButton textDevCon8;
        private ZalroVik.KeyTextButton textDevCon7;
        private ZalroVik.KeyTextButton textDevCon6;
        private ZalroVik.KeyTextButton textDevCon5;
        private ZalroVik.KeyTextButton textDevCon4;
        private ZalroVik.KeyTextButton textDevCon3;
        private ZalroVik.KeyTextButton textDevCon2;
        private ZalroVik.KeyTextButton textDevCon1;
        private ZalroVik.KeyTextButton textDevCon0;
        private System.Windows.Forms.Label lblDevCon;
    }
}
