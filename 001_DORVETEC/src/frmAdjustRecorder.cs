/*
 * Settings form for a single recorder, chosen by the static device index, which must be set before
 * the form is built. S refers to the shared entry in TDevMan.DeviceParam.Device, so every edit
 * lands in that list at once, and saveData writes the whole list to file. The send buttons do not
 * transfer anything themselves; they set S.ParamUpload and zero the matching result counter.
 * timer2 then reads a positive confSend or firmwareSend as success and a negative one as failure,
 * shows the result in label4, and zeroes the counter. timer1 refreshes which buttons are enabled
 * and the tag colour from S's connection flags.
 */
namespace DORVETEC
{
    using System;
    using System.Windows.Forms;
    using ZalroVik;
    using DORVETEC;

    public class frmAdjustRecorder : Form
    {
        private Button comUpdate;
        private Button comPassword;
        private Button comDisk;
        private Button comConf;
        private Button comClear;
        private FolderBrowserDialog FB;
        private Button comClose;
        private Label lblIP;
        private Label lblOnline;
        private Label lblAdapter;
        private TextBox textIP;
        private ComboBox cmbAdapter;
        private Button comSave;
        private CheckBox checkOnline;
        private Label label1;
        private Label label2;
        private Label lblTag;
        private Timer timer1;
        private Button comSend;
        private OpenFileDialog OF;
        private Timer timer2;
        private Label label3;
        private Label label4;
        private Timer timer3;
        private Button comRemote;
        /// <summary>
        /// Read in the constructor as an index into the device list. It is also shown in the title
        /// as device + 1 and passed to RECORDERDEF.Configure.
        /// </summary>
        public static int device;
        /// <summary>
        /// A shared reference, not a copy, so Clear and the password button change the live device
        /// entry even if Save is never pressed.
        /// </summary>
        public TRDevice S;
        private System.ComponentModel.IContainer components = null;

        public frmAdjustRecorder()
        {
            // This order is required. loadData sets cmbAdapter.SelectedIndex, which needs the four
            // items LoadLanguage adds; against an empty list any index other than -1 throws
            // ArgumentOutOfRangeException.
            this.S = TDevMan.DeviceParam.Device[device];
            this.InitializeComponent();
            this.LoadLanguage();
            this.loadData();
        }

        /// <summary>
        /// Checks the typed password against the first user's password for PR100 and PR200. Any
        /// other device type is checked against an empty string.
        /// </summary>
        private bool AskRecorderPassword()
        {
            string str = "";
            if (this.S.Type == TDeviceType.PR100)
            {
                str = this.S.PR100Param.Security.User[0].Password;
            }
            else if (this.S.Type == TDeviceType.PR200)
            {
                str = this.S.PR200Param.Security.User[0].Password;
            }
            return Ask.AskPassword(str);
        }

        private string getExeName()
        {
            if (this.S.Type == TDeviceType.PR100)
            {
                return "PR100.exe";
            }
            if (this.S.Type == TDeviceType.PR200)
            {
                return "PR200.exe";
            }
            return "";
        }

        /// <summary>
        /// Firmware upload, possible only while S has TCP communication. The chosen folder must
        /// contain the executable that matches the device type.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (this.S.TCPCom)
            {
                string str = this.getExeName();
                if (this.AskRecorderPassword())
                {
                    this.FB.SelectedPath = TUtils.RunExePath() + "firmware";
                    if (this.FB.ShowDialog() == DialogResult.OK)
                    {
                        // With an empty exe name this checks the folder path plus a trailing
                        // separator, so the result then depends on File.Exists for that path.
                        if (!System.IO.File.Exists(this.FB.SelectedPath + "/" + str))
                        {
                            TUtils.Message(TUtils.Lang("Uygun olmayan yazılım.", "Incorrect software"));
                        }
                        else
                        {
                            // Zeroing firmwareSend clears any old result, so timer2 reports only
                            // the outcome of this upload.
                            this.S.ParamUpload = TParamUploadState.UploadFirmware;
                            this.S.firmwareSend = 0;
                            this.S.FirmwareDirectory = this.FB.SelectedPath;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// loadData runs before saveData; otherwise saveData would copy the values the controls
        /// held before Configure back over S.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            RECORDERDEF.Configure(device);
            this.loadData();
            this.saveData();
        }

        /// <summary>
        /// Clears the entry in memory only. Aktif 0 unchecks Online once loadData runs, and the
        /// file keeps the old values until Save.
        /// </summary>
        private void comClear_Click(object sender, EventArgs e)
        {
            this.S.Tag = "";
            this.S.IP = "0.0.0.0";
            this.S.Password = "";
            this.S.Aktif = 0;
            this.loadData();
        }

        private void comConf_Click(object sender, EventArgs e)
        {
            // Short-circuit order: Configure is called only when TCP is up and parameters are
            // loaded, and the send is queued only when Configure returns true.
            if (this.S.TCPCom && this.S.ParamLoaded && this.S.Configure())
            {
                this.S.ParamUpload = TParamUploadState.SendFile;
                this.S.confSend = 0;
            }
        }

        private void comPassword_Click(object sender, EventArgs e)
        {
            // The password is stored in S without saving to file. timer2 displays only its length,
            // as asterisks.
            string tmp = Ask.enterPassword();
            this.S.Password = tmp;
        }

        private void comClose_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.comUpdate = new System.Windows.Forms.Button();
            this.comPassword = new System.Windows.Forms.Button();
            this.comDisk = new System.Windows.Forms.Button();
            this.comConf = new System.Windows.Forms.Button();
            this.comClear = new System.Windows.Forms.Button();
            this.FB = new System.Windows.Forms.FolderBrowserDialog();
            this.comClose = new System.Windows.Forms.Button();
            this.lblIP = new System.Windows.Forms.Label();
            this.lblOnline = new System.Windows.Forms.Label();
            this.lblAdapter = new System.Windows.Forms.Label();
            this.textIP = new System.Windows.Forms.TextBox();
            this.cmbAdapter = new System.Windows.Forms.ComboBox();
            this.comSave = new System.Windows.Forms.Button();
            this.checkOnline = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblTag = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.comSend = new System.Windows.Forms.Button();
            this.OF = new System.Windows.Forms.OpenFileDialog();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.timer3 = new System.Windows.Forms.Timer(this.components);
            this.comRemote = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // comUpdate
            // 
            this.comUpdate.Location = new System.Drawing.Point(90, 468);
            this.comUpdate.Name = "comUpdate";
            this.comUpdate.Size = new System.Drawing.Size(210, 36);
            this.comUpdate.TabIndex = 0;
            this.comUpdate.Text = "Firmware Update";
            this.comUpdate.UseVisualStyleBackColor = true;
            this.comUpdate.Click += new System.EventHandler(this.button1_Click);
            // 
            // comPassword
            // 
            this.comPassword.Location = new System.Drawing.Point(141, 145);
            this.comPassword.Name = "comPassword";
            this.comPassword.Size = new System.Drawing.Size(210, 36);
            this.comPassword.TabIndex = 1;
            this.comPassword.Text = "Enter Password";
            this.comPassword.UseVisualStyleBackColor = true;
            this.comPassword.Click += new System.EventHandler(this.comPassword_Click);
            // 
            // comDisk
            // 
            this.comDisk.Location = new System.Drawing.Point(90, 329);
            this.comDisk.Name = "comDisk";
            this.comDisk.Size = new System.Drawing.Size(210, 36);
            this.comDisk.TabIndex = 2;
            this.comDisk.Text = "Disk Data Transfer";
            this.comDisk.UseVisualStyleBackColor = true;
            this.comDisk.Click += new System.EventHandler(this.button3_Click);
            // 
            // comConf
            // 
            this.comConf.Location = new System.Drawing.Point(90, 375);
            this.comConf.Name = "comConf";
            this.comConf.Size = new System.Drawing.Size(210, 36);
            this.comConf.TabIndex = 3;
            this.comConf.Text = "Remote Configuration";
            this.comConf.UseVisualStyleBackColor = true;
            this.comConf.Click += new System.EventHandler(this.comConf_Click);
            // 
            // comClear
            // 
            this.comClear.Location = new System.Drawing.Point(32, 275);
            this.comClear.Name = "comClear";
            this.comClear.Size = new System.Drawing.Size(89, 36);
            this.comClear.TabIndex = 4;
            this.comClear.Text = "Clear Tag";
            this.comClear.UseVisualStyleBackColor = true;
            this.comClear.Click += new System.EventHandler(this.comClear_Click);
            // 
            // comClose
            // 
            this.comClose.Location = new System.Drawing.Point(260, 275);
            this.comClose.Name = "comClose";
            this.comClose.Size = new System.Drawing.Size(91, 36);
            this.comClose.TabIndex = 5;
            this.comClose.Text = "Close";
            this.comClose.UseVisualStyleBackColor = true;
            this.comClose.Click += new System.EventHandler(this.comClose_Click);
            // 
            // lblIP
            // 
            this.lblIP.AutoSize = true;
            this.lblIP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblIP.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblIP.Location = new System.Drawing.Point(29, 83);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(84, 16);
            this.lblIP.TabIndex = 27;
            this.lblIP.Text = "IP Address";
            // 
            // lblOnline
            // 
            this.lblOnline.AutoSize = true;
            this.lblOnline.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblOnline.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblOnline.Location = new System.Drawing.Point(29, 19);
            this.lblOnline.Name = "lblOnline";
            this.lblOnline.Size = new System.Drawing.Size(52, 16);
            this.lblOnline.TabIndex = 28;
            this.lblOnline.Text = "Online";
            // 
            // lblAdapter
            // 
            this.lblAdapter.AutoSize = true;
            this.lblAdapter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblAdapter.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblAdapter.Location = new System.Drawing.Point(29, 112);
            this.lblAdapter.Name = "lblAdapter";
            this.lblAdapter.Size = new System.Drawing.Size(63, 16);
            this.lblAdapter.TabIndex = 29;
            this.lblAdapter.Text = "Adapter";
            // 
            // textIP
            // 
            this.textIP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.textIP.Location = new System.Drawing.Point(141, 82);
            this.textIP.Name = "textIP";
            this.textIP.Size = new System.Drawing.Size(210, 22);
            this.textIP.TabIndex = 30;
            // 
            // cmbAdapter
            // 
            this.cmbAdapter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAdapter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.cmbAdapter.FormattingEnabled = true;
            this.cmbAdapter.Location = new System.Drawing.Point(141, 112);
            this.cmbAdapter.Name = "cmbAdapter";
            this.cmbAdapter.Size = new System.Drawing.Size(210, 24);
            this.cmbAdapter.TabIndex = 31;
            // 
            // comSave
            // 
            this.comSave.Location = new System.Drawing.Point(151, 275);
            this.comSave.Name = "comSave";
            this.comSave.Size = new System.Drawing.Size(91, 36);
            this.comSave.TabIndex = 33;
            this.comSave.Text = "Save";
            this.comSave.UseVisualStyleBackColor = true;
            this.comSave.Click += new System.EventHandler(this.comSave_Click);
            // 
            // checkOnline
            // 
            this.checkOnline.AutoSize = true;
            this.checkOnline.Location = new System.Drawing.Point(141, 21);
            this.checkOnline.Name = "checkOnline";
            this.checkOnline.Size = new System.Drawing.Size(15, 14);
            this.checkOnline.TabIndex = 34;
            this.checkOnline.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label1.ForeColor = System.Drawing.SystemColors.Desktop;
            this.label1.Location = new System.Drawing.Point(29, 145);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 16);
            this.label1.TabIndex = 35;
            this.label1.Text = "Password";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label2.ForeColor = System.Drawing.SystemColors.Desktop;
            this.label2.Location = new System.Drawing.Point(29, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 16);
            this.label2.TabIndex = 36;
            this.label2.Text = "Tag";
            // 
            // lblTag
            // 
            this.lblTag.BackColor = System.Drawing.Color.White;
            this.lblTag.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTag.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblTag.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblTag.Location = new System.Drawing.Point(141, 49);
            this.lblTag.Name = "lblTag";
            this.lblTag.Size = new System.Drawing.Size(210, 24);
            this.lblTag.TabIndex = 37;
            this.lblTag.TextChanged += new System.EventHandler(this.lblTag_TextChanged);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 50;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // comSend
            // 
            this.comSend.Location = new System.Drawing.Point(90, 421);
            this.comSend.Name = "comSend";
            this.comSend.Size = new System.Drawing.Size(210, 36);
            this.comSend.TabIndex = 38;
            this.comSend.Text = "Send Configuration File";
            this.comSend.UseVisualStyleBackColor = true;
            this.comSend.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // OF
            // 
            this.OF.Filter = "XML files (*.xml)|*.xml";
            // 
            // timer2
            // 
            this.timer2.Enabled = true;
            this.timer2.Interval = 1000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label3.ForeColor = System.Drawing.SystemColors.Desktop;
            this.label3.Location = new System.Drawing.Point(29, 189);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(338, 77);
            this.label3.TabIndex = 39;
            this.label3.Text = "If you enabled Password Protection for HTTP/FTP in the Security Menu of your devi" +
                "ce, please enter Admin Password otherwise enter space for disabling password pro" +
                "tection";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(0, 565);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(379, 24);
            this.label4.TabIndex = 40;
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timer3
            // 
            this.timer3.Interval = 5000;
            this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
            // 
            // comRemote
            // 
            this.comRemote.Location = new System.Drawing.Point(90, 515);
            this.comRemote.Name = "comRemote";
            this.comRemote.Size = new System.Drawing.Size(210, 36);
            this.comRemote.TabIndex = 41;
            this.comRemote.Text = "Remote Desktop";
            this.comRemote.UseVisualStyleBackColor = true;
            this.comRemote.Click += new System.EventHandler(this.comRemote_Click);
            // 
            // frmAdjustRecorder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(379, 589);
            this.ControlBox = false;
            this.Controls.Add(this.comRemote);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comSend);
            this.Controls.Add(this.lblTag);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkOnline);
            this.Controls.Add(this.comSave);
            this.Controls.Add(this.cmbAdapter);
            this.Controls.Add(this.textIP);
            this.Controls.Add(this.lblAdapter);
            this.Controls.Add(this.lblOnline);
            this.Controls.Add(this.lblIP);
            this.Controls.Add(this.comClose);
            this.Controls.Add(this.comClear);
            this.Controls.Add(this.comConf);
            this.Controls.Add(this.comDisk);
            this.Controls.Add(this.comPassword);
            this.Controls.Add(this.comUpdate);
            this.Name = "frmAdjustRecorder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "RECORDER ADJUSTMENTS";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void loadData()
        {
            this.textIP.Text = this.S.IP;
            this.checkOnline.Checked = this.S.Aktif > 0;
            // TCPPort is used directly as the combo index, so it must be -1 or 0 to 3.
            this.cmbAdapter.SelectedIndex = this.S.TCPPort;
        }

        private void LoadLanguage()
        {
            // For device 0 the English title reads "1.RECORDER SETTINGS".
            this.Text = (device + 1).ToString() + TUtils.Lang(".KAYIT CİHAZI AYARLARI", ".RECORDER SETTINGS");
            this.lblAdapter.Text = TUtils.Lang("Adaptör", "Adaptor");
            this.lblIP.Text = TUtils.Lang("IP Adresi", "IP Address");
            this.comSave.Text = TUtils.Lang("Kaydet", "Save");
            this.comClose.Text = TUtils.Lang("Kapat", "Close");
            this.comUpdate.Text = TUtils.Lang("Firmware Yükle", "Firmware Update");
            this.comConf.Text = TUtils.Lang("Uzak Konfigürasyon", "Remote Configuration");
            this.comSend.Text = TUtils.Lang("Konfigürasyon Gönder", "Send Configuration");
            this.comPassword.Text = TUtils.Lang("Admin Password", "Admin Password");
            this.comDisk.Text = TUtils.Lang("Diskten Senkronize Et", "Sync. From  Disk");
            this.comRemote.Text = TUtils.Lang("Uzak Masaüstü", "Remote Desktop");
            this.comClear.Text = TUtils.Lang("Temizle", "Clean");
            this.label3.Text = TUtils.Lang("Şayet cihazınızın GÜVENLİK menüsündeki HTTP/FTP için şifre korumasını aktif etti iseniz, cihazın Admin şifresini giriniz. Aksi durumda boş şifre girerek şifre korumayı iptal ediniz", "If you enabled Password Protection for HTTP/FTP in the Security Menu of your device, please enter Admin Password otherwise enter space to disable password protection");
            this.cmbAdapter.Items.Clear();
            // Requires at least four entries in PortParam.Items. Combo index i stands for
            // PortParam.Items[i], which is how TCPPort maps to an adapter.
            for (int i = 0; i < 4; i++)
            {
                this.cmbAdapter.Items.Add(TDevMan.PortParam.Items[i].IPAddress);
            }
        }

        private void saveData()
        {
            this.S.IP = this.textIP.Text;
            // Convert.ToInt32 turns the checkbox into 1 or 0, matching the Aktif == 1 tests.
            this.S.Aktif = Convert.ToInt32(this.checkOnline.Checked);
            this.S.TCPPort = this.cmbAdapter.SelectedIndex;
            // S is updated before this check, so new values stay in memory even when an online
            // recorder on a non-working adapter blocks the file write.
            if ((this.S.Aktif == 1) && !frmSelectNetwork.checkIP(this.cmbAdapter.Text))
            {
                TUtils.Message(TUtils.Lang("Adaptör çalışmıyor!", "Adaptör does not working!"));
            }
            else
            {
                try
                {
                    // Writes every device's settings, not only this one. Errors are shown to the
                    // user rather than thrown.
                    TDevMan.DeviceParam.WriteToFile<TDeviceParam>();
                }
                catch (Exception exception)
                {
                    TUtils.Message(TUtils.Lang("Bilgiler uygun formattda değil : ", "Wrong Input Data : ") + exception.Message);
                }
            }
        }

        /// <summary>
        /// The first tick comes after 50 ms so the state shows almost at once; after that the
        /// interval is 1 s.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.comUpdate.Enabled = this.S.TCPCom;
            this.comRemote.Enabled = this.S.TCPCom;
            this.comConf.Enabled = this.S.TCPCom && this.S.ParamLoaded;
            this.comSend.Enabled = this.S.TCPCom && this.S.ParamLoaded;
            this.comPassword.Enabled = true;
            this.comDisk.Enabled = !this.S.TCPCom;
            this.comClear.Enabled = true;
            this.lblTag.Text = this.S.Tag;
            // Colours the tag only for online recorders: red with no TCP, green with TCP and
            // loaded parameters, yellow with TCP alone. When offline, the last colour stays.
            if (this.S.Aktif == 1)
            {
                if (!this.S.TCPCom)
                {
                    this.lblTag.BackColor = System.Drawing.Color.Red;
                }
                else if (this.S.ParamLoaded)
                {
                    this.lblTag.BackColor = System.Drawing.Color.LightGreen;
                }
                else
                {
                    this.lblTag.BackColor = System.Drawing.Color.Yellow;
                }
            }
            this.timer1.Interval = 1000;
        }

        private void comSave_Click(object sender, EventArgs e)
        {
            this.saveData();
            // Re-run after saveData even when the file write was blocked, because S already holds
            // the new values.
            TDevMan.DeviceParam.InitFTP();
            TCPModbusMaster.InitReaders();
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            if (this.AskRecorderPassword() && (this.OF.ShowDialog() == DialogResult.OK))
            {
                string fileName = this.OF.FileName;
                // The file name must be param.xml, compared after trimming and lower-casing, so
                // "PARAM.XML" passes.
                if (System.IO.Path.GetFileName(fileName).Trim().ToLower() != "param.xml")
                {
                    System.Windows.Forms.MessageBox.Show(TUtils.Lang("Geçersiz Dosya", "Invalid File"));
                }
                else
                {
                    string destFileName = this.S.MainDirectory() + "Archive/param.xml";
                    // Overwrites Archive/param.xml under the device's main directory before the
                    // send is queued.
                    System.IO.File.Copy(fileName, destFileName, true);
                    this.S.ParamUpload = TParamUploadState.SendFile;
                    this.S.confSend = 0;
                }
            }
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            // 0 means no result is pending; the sign tells success from failure.
            if (this.S.firmwareSend != 0)
            {
                if (this.S.firmwareSend > 0)
                {
                    this.showMessage(TUtils.Lang("Firmware yüklendi", "Firmware was sent"));
                }
                else
                {
                    this.showMessage(TUtils.Lang("Firmware yüklenemedi!", "Firmware could not be sent!"));
                }
                this.S.firmwareSend = 0;
            }
            if (this.S.confSend != 0)
            {
                if (this.S.confSend > 0)
                {
                    this.showMessage(TUtils.Lang("Konfigürasyon yüklendi", "Configuration was sent"));
                }
                else
                {
                    this.showMessage(TUtils.Lang("Konfigürasyon yüklenemedi!", "Configuration could not be sent!"));
                }
                this.S.confSend = 0;
            }
            // A password "abc" shows as "Admin Password=***".
            this.comPassword.Text = TUtils.Lang("Admin Password", "Admin Password") + "=" + new string('*', this.S.Password.Length);
        }

        private void showMessage(string mes)
        {
            this.label4.Text = mes;
            // The colour follows the text: the failure messages end with "!" and show red, and the
            // others show green.
            if (this.label4.Text.Contains("!"))
            {
                this.label4.BackColor = System.Drawing.Color.Red;
            }
            else
            {
                this.label4.BackColor = System.Drawing.Color.Green;
            }
            this.label4.ForeColor = System.Drawing.Color.White;
            // timer3 clears the message after 5 s and then switches itself off.
            this.timer3.Enabled = true;
        }

        private void lblTag_TextChanged(object sender, EventArgs e)
        {
        }

        private void timer3_Tick(object sender, EventArgs e)
        {
            this.label4.Text = "";
            this.label4.BackColor = System.Drawing.Color.White;
            this.timer3.Enabled = false;
        }

        private void comRemote_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show(TUtils.Lang("Bu işlem Cerhost uyglamasını başlatacaktır. Cerhost uygulamasının File menüsünden Connect alt menüsünü tıklayınız ve cihazınızın IP adresini girererek bağlantı kurunuz. İşiniz bitince yine aynı menüden Disconnect seçerek bağlatıyı bitiriniz. ", "Cerhost application will be started. Select Connect from File menu and enter IP address of your device to start connection. After compeleting your work, select Disconnect from same menu."));
            // Starts cerhost.exe by bare name, so it is resolved from the working directory or the
            // search path.
            System.Diagnostics.Process.Start("cerhost.exe");
        }
    }
}
