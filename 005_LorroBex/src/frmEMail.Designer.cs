namespace LorroBex
{
    partial class frmEMail
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabServer;
        private System.Windows.Forms.TabPage tabRecipients;
        private System.Windows.Forms.TabPage tabSources;
        private System.Windows.Forms.Button comCancel;
        private System.Windows.Forms.Button comSave;
        private ZalroVik.KeyTextButton textSSL;
        private System.Windows.Forms.Label lblSSL;
        private ZalroVik.KeyTextButton textPort;
        private System.Windows.Forms.Label lblPort;
        private ZalroVik.KeyTextButton textServerName;
        private System.Windows.Forms.Label lblServer;
        private ZalroVik.KeyTextButton textRecipient1;
        private System.Windows.Forms.Label lblRecipient1;
        private ZalroVik.KeyTextButton textRecipient4;
        private System.Windows.Forms.Label lblRecipient4;
        private ZalroVik.KeyTextButton textRecipient3;
        private System.Windows.Forms.Label lblRecipient3;
        private ZalroVik.KeyTextButton textRecipient2;
        private System.Windows.Forms.Label lblRecipient2;
        private ZalroVik.KeyTextButton textSource7;
        private System.Windows.Forms.Label lblSource7;
        private ZalroVik.KeyTextButton textSource6;
        private System.Windows.Forms.Label lblSource6;
        private ZalroVik.KeyTextButton textSource5;
        private System.Windows.Forms.Label lblSource5;
        private ZalroVik.KeyTextButton textSource4;
        private System.Windows.Forms.Label lblSource4;
        private ZalroVik.KeyTextButton textSource3;
        private System.Windows.Forms.Label lblSource3;
        private ZalroVik.KeyTextButton textSource2;
        private System.Windows.Forms.Label lblSource2;
        private ZalroVik.KeyTextButton textSource1;
        private System.Windows.Forms.Label lblSource1;
        private ZalroVik.KeyTextButton textSource8;
        private System.Windows.Forms.Label lblSource8;
        private ZalroVik.KeyTextButton textPassword;
        private System.Windows.Forms.Label lblPassword;
        private ZalroVik.KeyTextButton textUserName;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TabPage tabEvents;
        private ZalroVik.KeyTextButton textDLog;
        private System.Windows.Forms.Label lblDLog;
        private ZalroVik.KeyTextButton textOLog;
        private System.Windows.Forms.Label lblOLog;
        private ZalroVik.KeyTextButton textILog;
        private System.Windows.Forms.Label lblILog;
        private ZalroVik.KeyTextButton textAlarm;
        private System.Windows.Forms.Label lblAlarm;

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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabServer = new System.Windows.Forms.TabPage();
            this.textPassword = new ZalroVik.KeyTextButton();
            this.lblPassword = new System.Windows.Forms.Label();
            this.textUserName = new ZalroVik.KeyTextButton();
            this.lblUserName = new System.Windows.Forms.Label();
            this.textSSL = new ZalroVik.KeyTextButton();
            this.lblSSL = new System.Windows.Forms.Label();
            this.textPort = new ZalroVik.KeyTextButton();
            this.lblPort = new System.Windows.Forms.Label();
            this.textServerName = new ZalroVik.KeyTextButton();
            this.lblServer = new System.Windows.Forms.Label();
            this.tabRecipients = new System.Windows.Forms.TabPage();
            this.textRecipient4 = new ZalroVik.KeyTextButton();
            this.lblRecipient4 = new System.Windows.Forms.Label();
            this.textRecipient3 = new ZalroVik.KeyTextButton();
            this.lblRecipient3 = new System.Windows.Forms.Label();
            this.textRecipient2 = new ZalroVik.KeyTextButton();
            this.lblRecipient2 = new System.Windows.Forms.Label();
            this.textRecipient1 = new ZalroVik.KeyTextButton();
            this.lblRecipient1 = new System.Windows.Forms.Label();
            this.tabSources = new System.Windows.Forms.TabPage();
            this.textSource8 = new ZalroVik.KeyTextButton();
            this.lblSource8 = new System.Windows.Forms.Label();
            this.textSource7 = new ZalroVik.KeyTextButton();
            this.lblSource7 = new System.Windows.Forms.Label();
            this.textSource6 = new ZalroVik.KeyTextButton();
            this.lblSource6 = new System.Windows.Forms.Label();
            this.textSource5 = new ZalroVik.KeyTextButton();
            this.lblSource5 = new System.Windows.Forms.Label();
            this.textSource4 = new ZalroVik.KeyTextButton();
            this.lblSource4 = new System.Windows.Forms.Label();
            this.textSource3 = new ZalroVik.KeyTextButton();
            this.lblSource3 = new System.Windows.Forms.Label();
            this.textSource2 = new ZalroVik.KeyTextButton();
            this.lblSource2 = new System.Windows.Forms.Label();
            this.textSource1 = new ZalroVik.KeyTextButton();
            this.lblSource1 = new System.Windows.Forms.Label();
            this.tabEvents = new System.Windows.Forms.TabPage();
            this.textDLog = new ZalroVik.KeyTextButton();
            this.lblDLog = new System.Windows.Forms.Label();
            this.textOLog = new ZalroVik.KeyTextButton();
            this.lblOLog = new System.Windows.Forms.Label();
            this.textILog = new ZalroVik.KeyTextButton();
            this.lblILog = new System.Windows.Forms.Label();
            this.textAlarm = new ZalroVik.KeyTextButton();
            this.lblAlarm = new System.Windows.Forms.Label();
            this.comCancel = new System.Windows.Forms.Button();
            this.comSave = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabServer.SuspendLayout();
            this.tabRecipients.SuspendLayout();
            this.tabSources.SuspendLayout();
            this.tabEvents.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabServer);
            this.tabControl1.Controls.Add(this.tabRecipients);
            this.tabControl1.Controls.Add(this.tabSources);
            this.tabControl1.Controls.Add(this.tabEvents);
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(618, 382);
            this.tabControl1.TabIndex = 0;
            // 
            // tabServer
            // 
            this.tabServer.Controls.Add(this.textPassword);
            this.tabServer.Controls.Add(this.lblPassword);
            this.tabServer.Controls.Add(this.textUserName);
            this.tabServer.Controls.Add(this.lblUserName);
            this.tabServer.Controls.Add(this.textSSL);
            this.tabServer.Controls.Add(this.lblSSL);
            this.tabServer.Controls.Add(this.textPort);
            this.tabServer.Controls.Add(this.lblPort);
            this.tabServer.Controls.Add(this.textServerName);
            this.tabServer.Controls.Add(this.lblServer);
            this.tabServer.Location = new System.Drawing.Point(4, 25);
            this.tabServer.Name = "tabServer";
            this.tabServer.Size = new System.Drawing.Size(610, 353);
            this.tabServer.Text = "Server";
            this.tabServer.Click += new System.EventHandler(this.tabPage1_Click);
            // 
            // textPassword
            // 
            this.textPassword.DP = 0;
            this.textPassword.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textPassword.Location = new System.Drawing.Point(115, 158);
            this.textPassword.MaxLen = 15;
            this.textPassword.MaxValue = 0;
            this.textPassword.MinValue = 0;
            this.textPassword.Name = "textPassword";
            this.textPassword.Size = new System.Drawing.Size(363, 28);
            this.textPassword.TabIndex = 42;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(21, 158);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(72, 20);
            this.lblPassword.Text = "Password";
            // 
            // textUserName
            // 
            this.textUserName.DP = 0;
            this.textUserName.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textUserName.Location = new System.Drawing.Point(115, 124);
            this.textUserName.MaxLen = 15;
            this.textUserName.MaxValue = 0;
            this.textUserName.MinValue = 0;
            this.textUserName.Name = "textUserName";
            this.textUserName.Size = new System.Drawing.Size(363, 28);
            this.textUserName.TabIndex = 39;
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(21, 124);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(72, 20);
            this.lblUserName.Text = "UserName";
            // 
            // textSSL
            // 
            this.textSSL.DP = 0;
            this.textSSL.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textSSL.Location = new System.Drawing.Point(115, 90);
            this.textSSL.MaxLen = 15;
            this.textSSL.MaxValue = 0;
            this.textSSL.MinValue = 0;
            this.textSSL.Name = "textSSL";
            this.textSSL.Size = new System.Drawing.Size(363, 28);
            this.textSSL.TabIndex = 36;
            // 
            // lblSSL
            // 
            this.lblSSL.Location = new System.Drawing.Point(21, 90);
            this.lblSSL.Name = "lblSSL";
            this.lblSSL.Size = new System.Drawing.Size(72, 20);
            this.lblSSL.Text = "SSL";
            // 
            // textPort
            // 
            this.textPort.DP = 0;
            this.textPort.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textPort.Location = new System.Drawing.Point(115, 56);
            this.textPort.MaxLen = 15;
            this.textPort.MaxValue = 0;
            this.textPort.MinValue = 0;
            this.textPort.Name = "textPort";
            this.textPort.Size = new System.Drawing.Size(363, 28);
            this.textPort.TabIndex = 33;
            // 
            // lblPort
            // 
            this.lblPort.Location = new System.Drawing.Point(21, 56);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(72, 20);
            this.lblPort.Text = "Port";
            this.lblPort.ParentChanged += new System.EventHandler(this.label1_ParentChanged);
            // 
            // textServerName
            // 
            this.textServerName.DP = 0;
            this.textServerName.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textServerName.Location = new System.Drawing.Point(115, 22);
            this.textServerName.MaxLen = 15;
            this.textServerName.MaxValue = 0;
            this.textServerName.MinValue = 0;
            this.textServerName.Name = "textServerName";
            this.textServerName.Size = new System.Drawing.Size(363, 28);
            this.textServerName.TabIndex = 30;
            // 
            // lblServer
            // 
            this.lblServer.Location = new System.Drawing.Point(21, 22);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(72, 20);
            this.lblServer.Text = "Server";
            // 
            // tabRecipients
            // 
            this.tabRecipients.Controls.Add(this.textRecipient4);
            this.tabRecipients.Controls.Add(this.lblRecipient4);
            this.tabRecipients.Controls.Add(this.textRecipient3);
            this.tabRecipients.Controls.Add(this.lblRecipient3);
            this.tabRecipients.Controls.Add(this.textRecipient2);
            this.tabRecipients.Controls.Add(this.lblRecipient2);
            this.tabRecipients.Controls.Add(this.textRecipient1);
            this.tabRecipients.Controls.Add(this.lblRecipient1);
            this.tabRecipients.Location = new System.Drawing.Point(4, 25);
            this.tabRecipients.Name = "tabRecipients";
            this.tabRecipients.Size = new System.Drawing.Size(610, 353);
            this.tabRecipients.Text = "Recipients";
            // 
            // textRecipient4
            // 
            this.textRecipient4.DP = 0;
            this.textRecipient4.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textRecipient4.Location = new System.Drawing.Point(116, 124);
            this.textRecipient4.MaxLen = 15;
            this.textRecipient4.MaxValue = 0;
            this.textRecipient4.MinValue = 0;
            this.textRecipient4.Name = "textRecipient4";
            this.textRecipient4.Size = new System.Drawing.Size(363, 28);
            this.textRecipient4.TabIndex = 41;
            // 
            // lblRecipient4
            // 
            this.lblRecipient4.Location = new System.Drawing.Point(10, 124);
            this.lblRecipient4.Name = "lblRecipient4";
            this.lblRecipient4.Size = new System.Drawing.Size(100, 20);
            this.lblRecipient4.Text = "Recipient 4";
            // 
            // textRecipient3
            // 
            this.textRecipient3.DP = 0;
            this.textRecipient3.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textRecipient3.Location = new System.Drawing.Point(116, 90);
            this.textRecipient3.MaxLen = 15;
            this.textRecipient3.MaxValue = 0;
            this.textRecipient3.MinValue = 0;
            this.textRecipient3.Name = "textRecipient3";
            this.textRecipient3.Size = new System.Drawing.Size(363, 28);
            this.textRecipient3.TabIndex = 38;
            // 
            // lblRecipient3
            // 
            this.lblRecipient3.Location = new System.Drawing.Point(10, 90);
            this.lblRecipient3.Name = "lblRecipient3";
            this.lblRecipient3.Size = new System.Drawing.Size(100, 20);
            this.lblRecipient3.Text = "Recipient 3";
            // 
            // textRecipient2
            // 
            this.textRecipient2.DP = 0;
            this.textRecipient2.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textRecipient2.Location = new System.Drawing.Point(116, 56);
            this.textRecipient2.MaxLen = 15;
            this.textRecipient2.MaxValue = 0;
            this.textRecipient2.MinValue = 0;
            this.textRecipient2.Name = "textRecipient2";
            this.textRecipient2.Size = new System.Drawing.Size(363, 28);
            this.textRecipient2.TabIndex = 35;
            // 
            // lblRecipient2
            // 
            this.lblRecipient2.Location = new System.Drawing.Point(10, 56);
            this.lblRecipient2.Name = "lblRecipient2";
            this.lblRecipient2.Size = new System.Drawing.Size(100, 20);
            this.lblRecipient2.Text = "Recipient 2";
            // 
            // textRecipient1
            // 
            this.textRecipient1.DP = 0;
            this.textRecipient1.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textRecipient1.Location = new System.Drawing.Point(116, 22);
            this.textRecipient1.MaxLen = 15;
            this.textRecipient1.MaxValue = 0;
            this.textRecipient1.MinValue = 0;
            this.textRecipient1.Name = "textRecipient1";
            this.textRecipient1.Size = new System.Drawing.Size(363, 28);
            this.textRecipient1.TabIndex = 32;
            this.textRecipient1.Click += new System.EventHandler(this.keyTextButton3_Click);
            // 
            // lblRecipient1
            // 
            this.lblRecipient1.Location = new System.Drawing.Point(10, 22);
            this.lblRecipient1.Name = "lblRecipient1";
            this.lblRecipient1.Size = new System.Drawing.Size(100, 20);
            this.lblRecipient1.Text = "Recipient 1";
            this.lblRecipient1.ParentChanged += new System.EventHandler(this.label3_ParentChanged);
            // 
            // tabSources
            // 
            this.tabSources.Controls.Add(this.textSource8);
            this.tabSources.Controls.Add(this.lblSource8);
            this.tabSources.Controls.Add(this.textSource7);
            this.tabSources.Controls.Add(this.lblSource7);
            this.tabSources.Controls.Add(this.textSource6);
            this.tabSources.Controls.Add(this.lblSource6);
            this.tabSources.Controls.Add(this.textSource5);
            this.tabSources.Controls.Add(this.lblSource5);
            this.tabSources.Controls.Add(this.textSource4);
            this.tabSources.Controls.Add(this.lblSource4);
            this.tabSources.Controls.Add(this.textSource3);
            this.tabSources.Controls.Add(this.lblSource3);
            this.tabSources.Controls.Add(this.textSource2);
            this.tabSources.Controls.Add(this.lblSource2);
            this.tabSources.Controls.Add(this.textSource1);
            this.tabSources.Controls.Add(this.lblSource1);
            this.tabSources.Location = new System.Drawing.Point(4, 25);
            this.tabSources.Name = "tabSources";
            this.tabSources.Size = new System.Drawing.Size(610, 353);
            this.tabSources.Text = "Sources";
            // 
            // textSource8
            // 
            this.textSource8.DP = 0;
            this.textSource8.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textSource8.Location = new System.Drawing.Point(113, 261);
            this.textSource8.MaxLen = 15;
            this.textSource8.MaxValue = 0;
            this.textSource8.MinValue = 0;
            this.textSource8.Name = "textSource8";
            this.textSource8.Size = new System.Drawing.Size(363, 28);
            this.textSource8.TabIndex = 55;
            // 
            // lblSource8
            // 
            this.lblSource8.Location = new System.Drawing.Point(24, 261);
            this.lblSource8.Name = "lblSource8";
            this.lblSource8.Size = new System.Drawing.Size(105, 20);
            this.lblSource8.Text = "Source 8";
            // 
            // textSource7
            // 
            this.textSource7.DP = 0;
            this.textSource7.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textSource7.Location = new System.Drawing.Point(113, 227);
            this.textSource7.MaxLen = 15;
            this.textSource7.MaxValue = 0;
            this.textSource7.MinValue = 0;
            this.textSource7.Name = "textSource7";
            this.textSource7.Size = new System.Drawing.Size(363, 28);
            this.textSource7.TabIndex = 52;
            // 
            // lblSource7
            // 
            this.lblSource7.Location = new System.Drawing.Point(24, 227);
            this.lblSource7.Name = "lblSource7";
            this.lblSource7.Size = new System.Drawing.Size(105, 20);
            this.lblSource7.Text = "Source 7";
            // 
            // textSource6
            // 
            this.textSource6.DP = 0;
            this.textSource6.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textSource6.Location = new System.Drawing.Point(113, 193);
            this.textSource6.MaxLen = 15;
            this.textSource6.MaxValue = 0;
            this.textSource6.MinValue = 0;
            this.textSource6.Name = "textSource6";
            this.textSource6.Size = new System.Drawing.Size(363, 28);
            this.textSource6.TabIndex = 49;
            // 
            // lblSource6
            // 
            this.lblSource6.Location = new System.Drawing.Point(24, 193);
            this.lblSource6.Name = "lblSource6";
            this.lblSource6.Size = new System.Drawing.Size(105, 20);
            this.lblSource6.Text = "Source 6";
            // 
            // textSource5
            // 
            this.textSource5.DP = 0;
            this.textSource5.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textSource5.Location = new System.Drawing.Point(113, 159);
            this.textSource5.MaxLen = 15;
            this.textSource5.MaxValue = 0;
            this.textSource5.MinValue = 0;
            this.textSource5.Name = "textSource5";
            this.textSource5.Size = new System.Drawing.Size(363, 28);
            this.textSource5.TabIndex = 46;
            // 
            // lblSource5
            // 
            this.lblSource5.Location = new System.Drawing.Point(24, 159);
            this.lblSource5.Name = "lblSource5";
            this.lblSource5.Size = new System.Drawing.Size(105, 20);
            this.lblSource5.Text = "Source 5";
            // 
            // textSource4
            // 
            this.textSource4.DP = 0;
            this.textSource4.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textSource4.Location = new System.Drawing.Point(113, 125);
            this.textSource4.MaxLen = 15;
            this.textSource4.MaxValue = 0;
            this.textSource4.MinValue = 0;
            this.textSource4.Name = "textSource4";
            this.textSource4.Size = new System.Drawing.Size(363, 28);
            this.textSource4.TabIndex = 43;
            // 
            // lblSource4
            // 
            this.lblSource4.Location = new System.Drawing.Point(24, 125);
            this.lblSource4.Name = "lblSource4";
            this.lblSource4.Size = new System.Drawing.Size(105, 20);
            this.lblSource4.Text = "Source 4";
            // 
            // textSource3
            // 
            this.textSource3.DP = 0;
            this.textSource3.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textSource3.Location = new System.Drawing.Point(113, 91);
            this.textSource3.MaxLen = 15;
            this.textSource3.MaxValue = 0;
            this.textSource3.MinValue = 0;
            this.textSource3.Name = "textSource3";
            this.textSource3.Size = new System.Drawing.Size(363, 28);
            this.textSource3.TabIndex = 40;
            // 
            // lblSource3
            // 
            this.lblSource3.Location = new System.Drawing.Point(24, 91);
            this.lblSource3.Name = "lblSource3";
            this.lblSource3.Size = new System.Drawing.Size(105, 20);
            this.lblSource3.Text = "Source 3";
            // 
            // textSource2
            // 
            this.textSource2.DP = 0;
            this.textSource2.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textSource2.Location = new System.Drawing.Point(113, 57);
            this.textSource2.MaxLen = 15;
            this.textSource2.MaxValue = 0;
            this.textSource2.MinValue = 0;
            this.textSource2.Name = "textSource2";
            this.textSource2.Size = new System.Drawing.Size(363, 28);
            this.textSource2.TabIndex = 37;
            // 
            // lblSource2
            // 
            this.lblSource2.Location = new System.Drawing.Point(24, 57);
            this.lblSource2.Name = "lblSource2";
            this.lblSource2.Size = new System.Drawing.Size(105, 20);
            this.lblSource2.Text = "Source 2";
            // 
            // textSource1
            // 
            this.textSource1.DP = 0;
            this.textSource1.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textSource1.Location = new System.Drawing.Point(113, 23);
            this.textSource1.MaxLen = 15;
            this.textSource1.MaxValue = 0;
            this.textSource1.MinValue = 0;
            this.textSource1.Name = "textSource1";
            this.textSource1.Size = new System.Drawing.Size(363, 28);
            this.textSource1.TabIndex = 34;
            // 
            // lblSource1
            // 
            this.lblSource1.Location = new System.Drawing.Point(24, 23);
            this.lblSource1.Name = "lblSource1";
            this.lblSource1.Size = new System.Drawing.Size(105, 20);
            this.lblSource1.Text = "Source 1";
            // 
            // tabEvents
            // 
            this.tabEvents.Controls.Add(this.textDLog);
            this.tabEvents.Controls.Add(this.lblDLog);
            this.tabEvents.Controls.Add(this.textOLog);
            this.tabEvents.Controls.Add(this.lblOLog);
            this.tabEvents.Controls.Add(this.textILog);
            this.tabEvents.Controls.Add(this.lblILog);
            this.tabEvents.Controls.Add(this.textAlarm);
            this.tabEvents.Controls.Add(this.lblAlarm);
            this.tabEvents.Location = new System.Drawing.Point(4, 25);
            this.tabEvents.Name = "tabEvents";
            this.tabEvents.Size = new System.Drawing.Size(610, 353);
            this.tabEvents.Text = "Events";
            // 
            // textDLog
            // 
            this.textDLog.DP = 0;
            this.textDLog.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textDLog.Location = new System.Drawing.Point(203, 124);
            this.textDLog.MaxLen = 15;
            this.textDLog.MaxValue = 0;
            this.textDLog.MinValue = 0;
            this.textDLog.Name = "textDLog";
            this.textDLog.Size = new System.Drawing.Size(283, 28);
            this.textDLog.TabIndex = 47;
            // 
            // lblDLog
            // 
            this.lblDLog.Location = new System.Drawing.Point(14, 124);
            this.lblDLog.Name = "lblDLog";
            this.lblDLog.Size = new System.Drawing.Size(174, 20);
            this.lblDLog.Text = "On New Digital Input Log";
            // 
            // textOLog
            // 
            this.textOLog.DP = 0;
            this.textOLog.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textOLog.Location = new System.Drawing.Point(203, 90);
            this.textOLog.MaxLen = 15;
            this.textOLog.MaxValue = 0;
            this.textOLog.MinValue = 0;
            this.textOLog.Name = "textOLog";
            this.textOLog.Size = new System.Drawing.Size(283, 28);
            this.textOLog.TabIndex = 44;
            // 
            // lblOLog
            // 
            this.lblOLog.Location = new System.Drawing.Point(14, 90);
            this.lblOLog.Name = "lblOLog";
            this.lblOLog.Size = new System.Drawing.Size(174, 20);
            this.lblOLog.Text = "On New Operator Log";
            // 
            // textILog
            // 
            this.textILog.DP = 0;
            this.textILog.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textILog.Location = new System.Drawing.Point(203, 56);
            this.textILog.MaxLen = 15;
            this.textILog.MaxValue = 0;
            this.textILog.MinValue = 0;
            this.textILog.Name = "textILog";
            this.textILog.Size = new System.Drawing.Size(283, 28);
            this.textILog.TabIndex = 41;
            // 
            // lblILog
            // 
            this.lblILog.Location = new System.Drawing.Point(14, 56);
            this.lblILog.Name = "lblILog";
            this.lblILog.Size = new System.Drawing.Size(174, 20);
            this.lblILog.Text = "On New Instrument Log";
            // 
            // textAlarm
            // 
            this.textAlarm.DP = 0;
            this.textAlarm.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textAlarm.Location = new System.Drawing.Point(203, 23);
            this.textAlarm.MaxLen = 15;
            this.textAlarm.MaxValue = 0;
            this.textAlarm.MinValue = 0;
            this.textAlarm.Name = "textAlarm";
            this.textAlarm.Size = new System.Drawing.Size(283, 28);
            this.textAlarm.TabIndex = 38;
            // 
            // lblAlarm
            // 
            this.lblAlarm.Location = new System.Drawing.Point(14, 23);
            this.lblAlarm.Name = "lblAlarm";
            this.lblAlarm.Size = new System.Drawing.Size(104, 20);
            this.lblAlarm.Text = "On New Alarm";
            // 
            // comCancel
            // 
            this.comCancel.Location = new System.Drawing.Point(530, 403);
            this.comCancel.Name = "comCancel";
            this.comCancel.Size = new System.Drawing.Size(99, 30);
            this.comCancel.TabIndex = 38;
            this.comCancel.Text = "CLOSE";
            this.comCancel.Click += new System.EventHandler(this.comCancel_Click);
            // 
            // comSave
            // 
            this.comSave.Location = new System.Drawing.Point(424, 403);
            this.comSave.Name = "comSave";
            this.comSave.Size = new System.Drawing.Size(100, 30);
            this.comSave.TabIndex = 37;
            this.comSave.Text = "SAVE";
            this.comSave.Click += new System.EventHandler(this.comSave_Click);
            // 
            // frmEMail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.comCancel);
            this.Controls.Add(this.comSave);
            this.Controls.Add(this.tabControl1);
            this.Name = "frmEMail";
            this.Text = "frmEMail";
            this.TopMost = true;
            this.tabControl1.ResumeLayout(false);
            this.tabServer.ResumeLayout(false);
            this.tabRecipients.ResumeLayout(false);
            this.tabSources.ResumeLayout(false);
            this.tabEvents.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
