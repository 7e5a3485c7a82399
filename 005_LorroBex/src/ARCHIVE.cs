/*
 * Windows Forms dialog that moves the device's archive between the device and a removable disk,
 * edits backup settings, and copies the parameter file to and from a USB disk. It can also wipe
 * the archive and convert data kept in an older layout. Device-to-disk sync runs through
 * TDirSychronization. Disk-to-device sync, old-data conversion and reset run on their own threads;
 * these first take a nested set of shared file locks and, on success, end by rebooting the device.
 * Worker threads report back only through AddMessage and OnError, which marshal onto the UI thread
 * with Invoke, and settings are read from and written to the shared TDevMan.Param object.
 */
namespace LorroBex
{
    using ZalroVik;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    /// <summary>
    /// The form has two tabs. The Sychronization tab holds the direction, folder, type and
    /// start-date pickers plus the result list, and the Backup tab holds the backup folder, type
    /// and period. Controls are built in InitializeComponent, LoadLanguage then overwrites their
    /// texts and option lists, and ARCHIVE_Load fills their values from TDevMan.Param.
    /// </summary>
    public class ARCHIVE : Form
    {
        private Button comClose;
        /// <summary>
        /// Designer container; Dispose releases it only when it is non-null.
        /// </summary>
        private IContainer components = null;
        private TabPage tabSync;
        private TabControl tabSychronization;
        private TabPage tabBackup;

        private Label lblSycDirName;
        private KeyTextButton textSycDirName;
        private Label lblBackupDirName;
        private KeyTextButton textBackupPeriod;
        private Label lblBackupPeriod;
        private KeyTextButton textBackupType;
        private Label lblBackupType;
        private Button comSave;
        private KeyTextButton textBackupDirName;
        private Label label1;
        private KeyTextButton textFrom;
        private Label lblFrom;
        private KeyTextButton textType;
        private Label lblType;
        private Label lblSyncDir;
        private Button comSychronize;
        private Button comCancel;
        private ListBox listResult;
        private Label label2;
        private KeyTextButton textSyncDir;
        private Button comOldFormat;
        private Button comReset;
        private Button comLoad;
        private Button comBackup;
        private OpenFileDialog open1;
        /// <summary>
        /// Navigator created in the constructor; Init runs before SetMainForm hands it this form.
        /// </summary>
        private TFormNavigator Nav;
        /// <summary>
        /// True when a last-sync date was read from the selected disk folder. Only
        /// textSycDirName_SelectionEvent sets it, and only while the direction is device-to-disk.
        /// comSychronize_Click refuses the UP TO DATE type (textType.Value 1) while it is false.
        /// </summary>
        private bool DateFound;
        /// <summary>
        /// Chooses what Cancel stops. 0 is set when a sync starts and makes comCancel_Click_2 call
        /// DiskSync.Stop. 1 is set before an old-data conversion and makes it abort
        /// ConverterThread. The field starts at 0.
        /// </summary>
        private int CancelOperation;
        /// <summary>
        /// Synchronizer for the latest sync run. Every Sychronize click creates a new instance and
        /// attaches fresh event handlers, so handlers never pile up on one object.
        /// </summary>
        private TDirSychronization DiskSync;
        /// <summary>
        /// Thread running DataConverter; ConvertFromOldData creates it, and comCancel_Click_2
        /// aborts it when CancelOperation is 1.
        /// </summary>
        private Thread ConverterThread;

        /// <summary>
        /// Standard form cleanup: the designer container is disposed only on an explicit Dispose
        /// (disposing true), then Form releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the wiring here matters when editing handlers. The CLOSE button calls
        /// comCancel_Click, which closes the form. The sync tab's Cancel button calls
        /// comCancel_Click_2, which stops a running job. RESET ARCHIVE calls button1_Click_1. GET
        /// FROM OLD FORMAT and Cancel start hidden. Texts set here are replaced by LoadLanguage,
        /// which also changes the KType of several pickers.
        /// </summary>
        private void InitializeComponent()
        {
            this.comClose = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tabSychronization = new System.Windows.Forms.TabControl();
            this.tabSync = new System.Windows.Forms.TabPage();
            this.comOldFormat = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textSyncDir = new ZalroVik.KeyTextButton();
            this.lblSyncDir = new System.Windows.Forms.Label();
            this.comCancel = new System.Windows.Forms.Button();
            this.listResult = new System.Windows.Forms.ListBox();
            this.textFrom = new ZalroVik.KeyTextButton();
            this.lblFrom = new System.Windows.Forms.Label();
            this.textType = new ZalroVik.KeyTextButton();
            this.lblType = new System.Windows.Forms.Label();
            this.textSycDirName = new ZalroVik.KeyTextButton();
            this.comSychronize = new System.Windows.Forms.Button();
            this.lblSycDirName = new System.Windows.Forms.Label();
            this.tabBackup = new System.Windows.Forms.TabPage();
            this.comSave = new System.Windows.Forms.Button();
            this.textBackupPeriod = new ZalroVik.KeyTextButton();
            this.lblBackupPeriod = new System.Windows.Forms.Label();
            this.textBackupType = new ZalroVik.KeyTextButton();
            this.lblBackupType = new System.Windows.Forms.Label();
            this.textBackupDirName = new ZalroVik.KeyTextButton();
            this.lblBackupDirName = new System.Windows.Forms.Label();
            this.comReset = new System.Windows.Forms.Button();
            this.comBackup = new System.Windows.Forms.Button();
            this.comLoad = new System.Windows.Forms.Button();
            this.open1 = new System.Windows.Forms.OpenFileDialog();
            this.tabSychronization.SuspendLayout();
            this.tabSync.SuspendLayout();
            this.tabBackup.SuspendLayout();
            this.SuspendLayout();
            // 
            // comClose
            // 
            this.comClose.Location = new System.Drawing.Point(525, 410);
            this.comClose.Name = "comClose";
            this.comClose.Size = new System.Drawing.Size(99, 30);
            this.comClose.TabIndex = 21;
            this.comClose.Text = "CLOSE";
            this.comClose.Click += new System.EventHandler(this.comCancel_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 57);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 20);
            // 
            // tabSychronization
            // 
            this.tabSychronization.Controls.Add(this.tabSync);
            this.tabSychronization.Controls.Add(this.tabBackup);
            this.tabSychronization.Location = new System.Drawing.Point(16, 16);
            this.tabSychronization.Name = "tabSychronization";
            this.tabSychronization.SelectedIndex = 0;
            this.tabSychronization.Size = new System.Drawing.Size(608, 388);
            this.tabSychronization.TabIndex = 162;
            // 
            // tabSync
            // 
            this.tabSync.Controls.Add(this.comLoad);
            this.tabSync.Controls.Add(this.comBackup);
            this.tabSync.Controls.Add(this.comOldFormat);
            this.tabSync.Controls.Add(this.label2);
            this.tabSync.Controls.Add(this.textSyncDir);
            this.tabSync.Controls.Add(this.lblSyncDir);
            this.tabSync.Controls.Add(this.comCancel);
            this.tabSync.Controls.Add(this.listResult);
            this.tabSync.Controls.Add(this.textFrom);
            this.tabSync.Controls.Add(this.lblFrom);
            this.tabSync.Controls.Add(this.textType);
            this.tabSync.Controls.Add(this.lblType);
            this.tabSync.Controls.Add(this.textSycDirName);
            this.tabSync.Controls.Add(this.comSychronize);
            this.tabSync.Controls.Add(this.lblSycDirName);
            this.tabSync.Location = new System.Drawing.Point(4, 25);
            this.tabSync.Name = "tabSync";
            this.tabSync.Size = new System.Drawing.Size(600, 359);
            this.tabSync.Text = "Sychronization";
            this.tabSync.Click += new System.EventHandler(this.tabPage1_Click);
            // 
            // comOldFormat
            // 
            this.comOldFormat.Location = new System.Drawing.Point(536, 42);
            this.comOldFormat.Name = "comOldFormat";
            this.comOldFormat.Size = new System.Drawing.Size(61, 30);
            this.comOldFormat.TabIndex = 190;
            this.comOldFormat.Text = "GET FROM OLD FORMAT";
            this.comOldFormat.Visible = false;
            this.comOldFormat.Click += new System.EventHandler(this.comOldFormat_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 152);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(508, 21);
            this.label2.Text = "label2";
            // 
            // textSyncDir
            // 
            this.textSyncDir.DP = 0;
            this.textSyncDir.KType = 1;
            this.textSyncDir.Location = new System.Drawing.Point(125, 10);
            this.textSyncDir.MaxLen = 15;
            this.textSyncDir.MaxValue = 0;
            this.textSyncDir.MinValue = 0;
            this.textSyncDir.Name = "textSyncDir";
            this.textSyncDir.Size = new System.Drawing.Size(391, 28);
            this.textSyncDir.TabIndex = 185;
            this.textSyncDir.SelectionEvent += new System.EventHandler(this.textSyncDir_SelectionEvent);
            // 
            // lblSyncDir
            // 
            this.lblSyncDir.Location = new System.Drawing.Point(8, 16);
            this.lblSyncDir.Name = "lblSyncDir";
            this.lblSyncDir.Size = new System.Drawing.Size(102, 20);
            this.lblSyncDir.Text = "Sync. Direction";
            // 
            // comCancel
            // 
            this.comCancel.Location = new System.Drawing.Point(505, 325);
            this.comCancel.Name = "comCancel";
            this.comCancel.Size = new System.Drawing.Size(82, 30);
            this.comCancel.TabIndex = 179;
            this.comCancel.Text = "Cancel";
            this.comCancel.Visible = false;
            this.comCancel.Click += new System.EventHandler(this.comCancel_Click_2);
            // 
            // listResult
            // 
            this.listResult.BackColor = System.Drawing.SystemColors.WindowText;
            this.listResult.ForeColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.listResult.Location = new System.Drawing.Point(7, 176);
            this.listResult.Name = "listResult";
            this.listResult.Size = new System.Drawing.Size(581, 146);
            this.listResult.TabIndex = 178;
            // 
            // textFrom
            // 
            this.textFrom.DP = 0;
            this.textFrom.KType = 1;
            this.textFrom.Location = new System.Drawing.Point(125, 112);
            this.textFrom.MaxLen = 15;
            this.textFrom.MaxValue = 0;
            this.textFrom.MinValue = 0;
            this.textFrom.Name = "textFrom";
            this.textFrom.Size = new System.Drawing.Size(391, 28);
            this.textFrom.TabIndex = 173;
            // 
            // lblFrom
            // 
            this.lblFrom.Location = new System.Drawing.Point(8, 122);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(102, 20);
            this.lblFrom.Text = "From";
            // 
            // textType
            // 
            this.textType.DP = 0;
            this.textType.KType = 1;
            this.textType.Location = new System.Drawing.Point(125, 78);
            this.textType.MaxLen = 15;
            this.textType.MaxValue = 0;
            this.textType.MinValue = 0;
            this.textType.Name = "textType";
            this.textType.Size = new System.Drawing.Size(391, 28);
            this.textType.TabIndex = 169;
            this.textType.SelectionEvent += new System.EventHandler(this.textType_SelectionEvent);
            // 
            // lblType
            // 
            this.lblType.Location = new System.Drawing.Point(8, 84);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(102, 20);
            this.lblType.Text = "Sync. Type";
            // 
            // textSycDirName
            // 
            this.textSycDirName.DP = 0;
            this.textSycDirName.KType = 1;
            this.textSycDirName.Location = new System.Drawing.Point(125, 44);
            this.textSycDirName.MaxLen = 15;
            this.textSycDirName.MaxValue = 0;
            this.textSycDirName.MinValue = 0;
            this.textSycDirName.Name = "textSycDirName";
            this.textSycDirName.Size = new System.Drawing.Size(391, 28);
            this.textSycDirName.TabIndex = 162;
            this.textSycDirName.SelectionEvent += new System.EventHandler(this.textSycDirName_SelectionEvent);
            // 
            // comSychronize
            // 
            this.comSychronize.Location = new System.Drawing.Point(328, 325);
            this.comSychronize.Name = "comSychronize";
            this.comSychronize.Size = new System.Drawing.Size(175, 30);
            this.comSychronize.TabIndex = 160;
            this.comSychronize.Text = "Sychronize";
            this.comSychronize.Click += new System.EventHandler(this.comSychronize_Click);
            // 
            // lblSycDirName
            // 
            this.lblSycDirName.Location = new System.Drawing.Point(8, 50);
            this.lblSycDirName.Name = "lblSycDirName";
            this.lblSycDirName.Size = new System.Drawing.Size(102, 20);
            this.lblSycDirName.Text = "Directory Name";
            // 
            // tabBackup
            // 
            this.tabBackup.Controls.Add(this.comSave);
            this.tabBackup.Controls.Add(this.textBackupPeriod);
            this.tabBackup.Controls.Add(this.lblBackupPeriod);
            this.tabBackup.Controls.Add(this.textBackupType);
            this.tabBackup.Controls.Add(this.lblBackupType);
            this.tabBackup.Controls.Add(this.textBackupDirName);
            this.tabBackup.Controls.Add(this.lblBackupDirName);
            this.tabBackup.Location = new System.Drawing.Point(4, 25);
            this.tabBackup.Name = "tabBackup";
            this.tabBackup.Size = new System.Drawing.Size(600, 359);
            this.tabBackup.Text = "Backup";
            // 
            // comSave
            // 
            this.comSave.Location = new System.Drawing.Point(469, 311);
            this.comSave.Name = "comSave";
            this.comSave.Size = new System.Drawing.Size(119, 30);
            this.comSave.TabIndex = 173;
            this.comSave.Text = "SAVE";
            this.comSave.Click += new System.EventHandler(this.comSave_Click_1);
            // 
            // textBackupPeriod
            // 
            this.textBackupPeriod.DP = 0;
            this.textBackupPeriod.KType = 1;
            this.textBackupPeriod.Location = new System.Drawing.Point(185, 86);
            this.textBackupPeriod.MaxLen = 15;
            this.textBackupPeriod.MaxValue = 0;
            this.textBackupPeriod.MinValue = 0;
            this.textBackupPeriod.Name = "textBackupPeriod";
            this.textBackupPeriod.Size = new System.Drawing.Size(339, 28);
            this.textBackupPeriod.TabIndex = 171;
            // 
            // lblBackupPeriod
            // 
            this.lblBackupPeriod.Location = new System.Drawing.Point(16, 92);
            this.lblBackupPeriod.Name = "lblBackupPeriod";
            this.lblBackupPeriod.Size = new System.Drawing.Size(163, 20);
            this.lblBackupPeriod.Text = "Backup Period";
            // 
            // textBackupType
            // 
            this.textBackupType.DP = 0;
            this.textBackupType.KType = 1;
            this.textBackupType.Location = new System.Drawing.Point(185, 50);
            this.textBackupType.MaxLen = 15;
            this.textBackupType.MaxValue = 0;
            this.textBackupType.MinValue = 0;
            this.textBackupType.Name = "textBackupType";
            this.textBackupType.Size = new System.Drawing.Size(339, 28);
            this.textBackupType.TabIndex = 165;
            // 
            // lblBackupType
            // 
            this.lblBackupType.Location = new System.Drawing.Point(16, 58);
            this.lblBackupType.Name = "lblBackupType";
            this.lblBackupType.Size = new System.Drawing.Size(163, 20);
            this.lblBackupType.Text = "Backup Type";
            // 
            // textBackupDirName
            // 
            this.textBackupDirName.DP = 0;
            this.textBackupDirName.KType = 1;
            this.textBackupDirName.Location = new System.Drawing.Point(185, 16);
            this.textBackupDirName.MaxLen = 15;
            this.textBackupDirName.MaxValue = 0;
            this.textBackupDirName.MinValue = 0;
            this.textBackupDirName.Name = "textBackupDirName";
            this.textBackupDirName.Size = new System.Drawing.Size(339, 28);
            this.textBackupDirName.TabIndex = 163;
            // 
            // lblBackupDirName
            // 
            this.lblBackupDirName.Location = new System.Drawing.Point(16, 24);
            this.lblBackupDirName.Name = "lblBackupDirName";
            this.lblBackupDirName.Size = new System.Drawing.Size(163, 20);
            this.lblBackupDirName.Text = "Directory Name";
            // 
            // comReset
            // 
            this.comReset.BackColor = System.Drawing.Color.Red;
            this.comReset.Location = new System.Drawing.Point(16, 410);
            this.comReset.Name = "comReset";
            this.comReset.Size = new System.Drawing.Size(187, 30);
            this.comReset.TabIndex = 164;
            this.comReset.Text = "RESET ARCHIVE";
            this.comReset.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // comBackup
            // 
            this.comBackup.Location = new System.Drawing.Point(8, 326);
            this.comBackup.Name = "comBackup";
            this.comBackup.Size = new System.Drawing.Size(154, 30);
            this.comBackup.TabIndex = 196;
            this.comBackup.Text = "Backup Configuration";
            this.comBackup.Click += new System.EventHandler(this.comBackup_Click);
            // 
            // comLoad
            // 
            this.comLoad.Location = new System.Drawing.Point(168, 325);
            this.comLoad.Name = "comLoad";
            this.comLoad.Size = new System.Drawing.Size(154, 30);
            this.comLoad.TabIndex = 197;
            this.comLoad.Text = "Load Configuration";
            this.comLoad.Click += new System.EventHandler(this.comLoad_Click);
            // 
            // open1
            // 
            this.open1.FileName = "openFileDialog1";
            // 
            // ARCHIVE
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.comReset);
            this.Controls.Add(this.tabSychronization);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ARCHIVE";
            this.Text = "ARCHIVE MANAGER";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ARCHIVE_Load);
            this.tabSychronization.ResumeLayout(false);
            this.tabSync.ResumeLayout(false);
            this.tabBackup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The order matters. Controls must exist before LoadLanguage sets their texts and option
        /// lists, and those lists must be in place before ARCHIVE_Load assigns index values to
        /// them.
        /// </summary>
        public ARCHIVE()
        {
            this.InitializeComponent();
            this.LoadLanguage();
            this.textSycDirName.Text = "";
            this.Nav = new TFormNavigator();
            this.Nav.Init();
            this.Nav.SetMainForm(this);
        }

        /// <summary>
        /// Sets every visible text through TUtils.Lang, which is given a Turkish and an English
        /// string, and fills the option pickers. The order of each Options list is a contract. For
        /// textSyncDir, index 0 is device-to-disk and 1 is disk-to-device. For textType, 0, 1 and 2
        /// are complete, up to date and from a date. The backup type and period lists line up with
        /// the enum values cast in LoadValues and SaveValues. Reordering any Add breaks those
        /// comparisons and casts.
        /// </summary>
        private void LoadLanguage()
        {
            this.Text = TUtils.Lang("ARŞİV", "ARCHIVE");
            this.comClose.Text = TUtils.Lang("KAPAT", "CLOSE");
            this.tabSync.Text = TUtils.Lang("Senkronizasyon", "Sychronization");
            this.lblSyncDir.Text = TUtils.Lang("Sync. Yönü", "Sync. Direction");
            this.textSyncDir.KType = 3;
            this.textSyncDir.Options.Clear();
            this.textSyncDir.Options.Add(TUtils.Lang("CİHAZDAN DİSKE", "DEVICE TO DISK"));
            this.textSyncDir.Options.Add(TUtils.Lang("DİSKTEN CİHAZA", "DISK TO DEVICE"));
            this.lblSycDirName.Text = TUtils.Lang("Klasör Adı", "Directory Name");
            this.lblType.Text = TUtils.Lang("Senk. Tipi", "Sync. Type");
            this.textType.KType = 3;
            this.textType.Options.Clear();
            this.textType.Options.Add(TUtils.Lang("BÜTÜNSEL", "COMPLETE"));
            this.textType.Options.Add(TUtils.Lang("GÜNCEL", "UP TO DATE"));
            this.textType.Options.Add(TUtils.Lang("TARİHTEN İTİBAREN", "FROM A DATE"));
            this.lblFrom.Text = TUtils.Lang("İtibaren", "From");
            this.textFrom.KType = 4;
            this.textFrom.TimeEnable = false;
            this.comSychronize.Text = TUtils.Lang("SENKRONİZE ET", "SYCHRONIZE");
            this.comBackup.Text = TUtils.Lang("Konfigürasyon Yedekle", "Backup Configuration");
            this.comLoad.Text = TUtils.Lang("Konfigürasyon Yükle", "Load Configuration");
            this.comOldFormat.Text = TUtils.Lang("ESKİ FORMAT DATALARI AL", "GET FROM OLD FORMAT");
            this.tabBackup.Text = TUtils.Lang("Yedek", "Backup");
            this.lblBackupDirName.Text = TUtils.Lang("Klasör Adı", "Directory Name");
            this.lblBackupType.Text = TUtils.Lang("Yedek Tipi", "Backup Type");
            this.lblBackupPeriod.Text = TUtils.Lang("Yedekleme Periyodu", "Backup Period");
            this.comCancel.Text = TUtils.Lang("İPTAL", "CANCEL");
            this.comSave.Text = TUtils.Lang("KAYDET", "SAVE");
            this.comReset.Text = TUtils.Lang("ARŞİVİ SİL", "RESET ARCHIVE");
            // The status line starts empty; the sync and selection handlers later write green or
            // red messages into it.
            this.label2.Text = "";
            this.textSycDirName.KType = 5;
            this.textBackupDirName.KType = 5;
            // The backup folder picker is rooted at "\"; the sync folder picker gets the same root
            // in LoadValues.
            this.textBackupDirName.RootDir = @"\";
            this.textBackupType.KType = 3;
            this.textBackupType.Options.Clear();
            this.textBackupType.Options.Add(TUtils.Lang("BÜTÜNSEL YEDEKLEME", "COMPLETE BACKUP"));
            this.textBackupType.Options.Add(TUtils.Lang("TAŞAN DOSYA", "DISK EXTENSION"));
            this.textBackupPeriod.KType = 3;
            this.textBackupPeriod.Options.Clear();
            this.textBackupPeriod.Options.Add(TUtils.Lang("HER GÜN", "EACH DAY"));
            this.textBackupPeriod.Options.Add(TUtils.Lang("HER HAFTA", "EACH WEEK"));
            this.textBackupPeriod.Options.Add(TUtils.Lang("HER AY", "EACH MONTH"));
        }

        /// <summary>
        /// Runs from the Load event. Backup settings come from the shared Archive object, and their
        /// enum values are cast straight to option indices, so enum value n shows the n-th option.
        /// The sync pickers are reset on every load: type COMPLETE, direction device-to-disk, and
        /// From set to now. From is disabled because only type 2 (FROM A DATE) enables it.
        /// </summary>
        private void LoadValues()
        {
            TArchive archive = TDevMan.Param.Archive;
            this.textBackupDirName.DirName = archive.BackupPath;
            this.textBackupType.Value = (int) archive.BackupType;
            this.textBackupPeriod.Value = (int) archive.BackupPeriod;
            this.textType.Value = 0;
            this.textFrom.DValue = DateTime.Now;
            this.textFrom.Enabled = this.textType.Value == 2;
            this.textSyncDir.Value = 0;
            this.textSycDirName.RootDir = @"\";
        }

        private void SaveValues()
        {
            // Writes the three backup settings back onto the shared TDevMan.Param.Archive object
            // in memory; this method writes no file itself. Casting the option index back to
            // TBackupType and TBackupPeriod relies on the option order matching the enum values.
            TArchive archive = TDevMan.Param.Archive;
            archive.BackupPath = this.textBackupDirName.DirName;
            archive.BackupType = (TBackupType) this.textBackupType.Value;
            archive.BackupPeriod = (TBackupPeriod) this.textBackupPeriod.Value;
        }

        private void comCancel_Click_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handler of the CLOSE button. Every job start disables that button until OnError runs, so
        /// the form can only be closed between jobs.
        /// </summary>
        private void comCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void cmbGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void comSAVE_Click(object sender, EventArgs e)
        {
        }

        private void label2_ParentChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Wired to tabSync.Click in InitializeComponent; has no body.
        /// </summary>
        private void tabPage1_Click(object sender, EventArgs e)
        {
        }

        private void textAINName_SelectionEvent(object sender, EventArgs e)
        {
        }

        public static string SyncDirectory(string Drive)
        {
            // Builds the per-device archive folder on a disk. For example, drive "/USB HD" and
            // DeviceTag "A1" give "/USB HD/E-PR-110-A1/Archive/", with the trailing separator
            // included. The same path is used for writing and for reading the last sync date.
            return (Drive + @"/E-PR-110-" + TDevMan.Param.DeviceTag + @"/Archive/");
        }

        /// <summary>
        /// Validates the input, then starts a sync. A missing or empty folder, or UP TO DATE with
        /// no last-sync date found, only writes a red status and returns. Otherwise the buttons are
        /// locked and Cancel is shown. DiskSync reports through AddMessage, and both its Completed
        /// and Error events go to OnError, which unlocks the buttons. Device-to-disk (direction 0)
        /// copies TUtils.ArchivePath into the per-device folder from SyncDirectory. Disk-to-device
        /// copies the chosen folder into the archive under the shared locks.
        /// </summary>
        private void comSychronize_Click(object sender, EventArgs e)
        {
            // Routes a later Cancel press to DiskSync.Stop.
            this.CancelOperation = 0;
            if ((this.textSycDirName.Text == "") || !Directory.Exists(this.textSycDirName.Text))
            {
                this.label2.Text = TUtils.Lang("Lütfen bir aygıt seçiniz.", "Please select a device");
                this.label2.ForeColor = Color.Red;
            }
            else if (!this.DateFound && (this.textType.Value == 1))
            {
                this.label2.Text = TUtils.Lang("Senkronazayon tarihi bulunamadığından işlem başlatılamadı!", "Sync does not start as the last sync. date could not be found!");
                this.label2.ForeColor = Color.Red;
            }
            else
            {
                // Repaints the status line and lets queued UI messages run before the controls are
                // locked and the sync is set up.
                this.label2.Invalidate();
                Application.DoEvents();
                // Default source for disk-to-device; device-to-disk replaces it with the
                // per-device path. For example, folder "\USB HD" gives "\USB HD/".
                string targetPath = this.textSycDirName.Text + @"/";
                this.DiskSync = new TDirSychronization();
                this.listResult.Items.Clear();
                this.DiskSync.Output += new TDirSychronization.AddOutput(this.AddMessage);
                this.DiskSync.Completed += new TDirSychronization.AddOutput(this.OnError);
                this.DiskSync.Error += new TDirSychronization.AddOutput(this.OnError);
                this.comSychronize.Enabled = false;
                this.comCancel.Visible = true;
                this.comClose.Enabled = false;
                this.comOldFormat.Enabled = false;
                // Type 0 copies everything. Types 1 and 2 both copy from textFrom's date, which
                // for type 1 is the date textSycDirName_SelectionEvent read from the disk.
                if (this.textType.Value == 0)
                {
                    this.DiskSync.Complete = true;
                }
                else
                {
                    this.DiskSync.SyncStartDate = this.textFrom.DValue;
                    this.DiskSync.Complete = false;
                }
                if (this.textSyncDir.Value == 0)
                {
                    targetPath = SyncDirectory(this.textSycDirName.Text);
                    // If the folder cannot be created, this branch must undo the button locking
                    // itself: it returns before DiskSync is started, so no DiskSync event will
                    // fire. OnError("") restores the controls.
                    if (!Directory.Exists(targetPath))
                    {
                        try
                        {
                            Directory.CreateDirectory(targetPath);
                        }
                        catch (Exception)
                        {
                            this.label2.Text = TUtils.Lang("Hedef klasör oluşturulamadı", "Target Directory could not be created");
                            this.label2.ForeColor = Color.Red;
                            this.OnError("");
                            return;
                        }
                    }
                    this.DiskSync.DestinationDir = targetPath;
                    this.DiskSync.SourceDir = TUtils.ArchivePath();
                    // This direction takes none of the file locks used for disk-to-device, and no
                    // reboot follows in this path.
                    this.DiskSync.SychronizeThread();
                }
                else
                {
                    this.DiskSync.DestinationDir = TUtils.ArchivePath();
                    this.DiskSync.SourceDir = targetPath;
                    // Disk-to-device writes into the live archive, so it goes through LockedSync,
                    // which holds the file locks for the whole copy and reboots afterwards.
                    this.LockedSync();
                }
            }
        }

        /// <summary>
        /// Thread body for disk-to-device sync. It takes the parameter, TOT, log, alarm, DIN-log
        /// and recorder locks in the same nesting order as DataConverter, so any other code that
        /// needs one of them waits until Sychronize returns. Sychronize is called directly on this
        /// thread, not through SychronizeThread.
        /// </summary>
        private void LockedSyncer()
        {
            lock (TDevMan.lockerParam)
            {
                lock (TDevMan.lockerTOT)
                {
                    lock (TILogMan.Filer.locker)
                    {
                        lock (TAlarms.Filer.locker)
                        {
                            lock (TOLogMan.Filer.locker)
                            {
                                lock (TTotMan.Filer.locker)
                                {
                                    lock (TDINLogs.Filer.locker)
                                    {
                                        lock (TRecorder.FileLocker)
                                        {
                                            this.DiskSync.Sychronize();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached only after all the locks are released. AddMessage uses Invoke, which waits
            // for the UI thread, so the restart message is in the list before the 5 ms pause and
            // the reboot.
            this.AddMessage(TUtils.Lang("Cihaz yeniden başlayacak.", "The recorder will restart."));
            Thread.Sleep(5);
            TUtils.Reboot();
        }

        /// <summary>
        /// Locks the same controls as comSychronize_Click and runs LockedSyncer on a background
        /// thread. The UI keeps responding while the locks are held, and the thread does not keep
        /// the process alive on exit.
        /// </summary>
        private void LockedSync()
        {
            this.comSychronize.Enabled = false;
            this.comCancel.Visible = true;
            this.comClose.Enabled = false;
            this.comOldFormat.Enabled = false;
            Thread thread = new Thread(new ThreadStart(this.LockedSyncer));
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Copies the common TSource settings from OS (old) onto NS (current), field by field. NS
        /// is passed by ref, but only its members are assigned. The Transfer methods for derived
        /// types call this one for their base part.
        /// </summary>
        private void TransferSource(ref ZalroVik.TSource NS, ZalroVik.TSource OS)
        {
            NS.ComSyc = OS.ComSyc;
            NS.Fault = OS.Fault;
            NS.Com = OS.Com;
            NS.Ofl = OS.Ofl;
            NS.Ufl = OS.Ufl;
            NS.Name = OS.Name;
            NS.Description = OS.Description;
            NS.PV = OS.PV;
            NS.Recording = OS.Recording;
            NS.SampleRate = OS.SampleRate;
            NS.Filter = OS.Filter;
            NS.Src = OS.Src;
            NS.Equation = OS.Equation;
            NS.DP = OS.DP;
        }

        /// <summary>
        /// Each derived Transfer method follows the same layering. It copies the base part through
        /// a local typed as the base class, then copies the fields its own level adds: here the
        /// TSource fields first, then the on and off messages.
        /// </summary>
        private void TransferDigitalSource(ref ZalroVik.TDigitalSource NS, ZalroVik.TDigitalSource OS)
        {
            ZalroVik.TSource NS2 = NS;
            ZalroVik.TSource OS2 = OS;
            this.TransferSource(ref NS2, OS2);
            NS.OffMessage = OS.OffMessage;
            NS.OnMessage = OS.OnMessage;
        }

        /// <summary>
        /// Alarm level: digital and TSource fields through TransferDigitalSource, then Type, Set
        /// and Hys.
        /// </summary>
        private void TransferAlarmSource(ref ZalroVik.TAlarmSource NS, ZalroVik.TAlarmSource OS)
        {
            ZalroVik.TDigitalSource NS2 = NS;
            ZalroVik.TDigitalSource OS2 = OS;
            this.TransferDigitalSource(ref NS2, OS2);
            NS.Type = OS.Type;
            NS.Set = OS.Set;
            NS.Hys = OS.Hys;
        }

        /// <summary>
        /// TTOTParam level: TSource fields first, then the nine fields this type adds, copied as
        /// they are, from Unit through LastStateofLogSource.
        /// </summary>
        private void TransferTotParam(ref ZalroVik.TTOTParam NS, ZalroVik.TTOTParam OS)
        {
            ZalroVik.TSource NS2 = NS;
            ZalroVik.TSource OS2 = OS;
            this.TransferSource(ref NS2, OS2);
            NS.Unit = OS.Unit;
            NS.Period = OS.Period;
            NS.Enable = OS.Enable;
            NS.CutOff = OS.CutOff;
            NS.TOT = OS.TOT;
            NS.AINSrc = OS.AINSrc;
            NS.LogSource = OS.LogSource;
            NS.ResetSource = OS.ResetSource;
            NS.LastStateofLogSource = OS.LastStateofLogSource;
        }

        /// <summary>
        /// Analog level: TSource fields, then TOT, Zero, Span, Shift and Unit.
        /// </summary>
        private void TransferAnalogSource(ref ZalroVik.TAnalogSource NS, ZalroVik.TAnalogSource OS)
        {
            ZalroVik.TSource NS2 = NS;
            ZalroVik.TSource OS2 = OS;
            this.TransferSource(ref NS2, OS2);
            NS.TOT = OS.TOT;
            NS.Zero = OS.Zero;
            NS.Span = OS.Span;
            NS.Shift = OS.Shift;
            NS.Unit = OS.Unit;
        }

        /// <summary>
        /// TAINSource level: analog fields via TransferAnalogSource, then every remaining field
        /// from Input through BKanal5, copied unchanged.
        /// </summary>
        private void TransferAINSource(ref TAINSource NS, TAINSource OS)
        {
            ZalroVik.TAnalogSource NS2 = NS;
            ZalroVik.TAnalogSource OS2 = OS;
            this.TransferAnalogSource(ref NS2, OS2);
            NS.Input = OS.Input;
            NS.TCLinz = OS.TCLinz;
            NS.PTLinz = OS.PTLinz;
            NS.LineerLinz = OS.LineerLinz;
            NS.RangeLow = OS.RangeLow;
            NS.RangeHigh = OS.RangeHigh;
            NS.SensorBreak = OS.SensorBreak;
            NS.MV50CR = OS.MV50CR;
            NS.DEG0CR = OS.DEG0CR;
            NS.AMBCR = OS.AMBCR;
            NS.MA20CR = OS.MA20CR;
            NS.V10CR = OS.V10CR;
            NS.R390CR = OS.R390CR;
            NS.L390CR = OS.L390CR;
            NS.Kanal1 = OS.Kanal1;
            NS.Kanal2 = OS.Kanal2;
            NS.Kanal5 = OS.Kanal5;
            NS.BKanal1 = OS.BKanal1;
            NS.BKanal2 = OS.BKanal2;
            NS.BKanal5 = OS.BKanal5;
        }

        /// <summary>
        /// Copies an older-layout TParam into the live TDevMan.Param object in place, section by
        /// section, then saves it with WriteToFileXXX. Each loop is bounded by the old array's
        /// length and indexes the current array with the same index, so every current array must be
        /// at least as long as the old one. Any exception escapes to DataConverter, which reports
        /// the transfer as failed, and the save at the end is then skipped. Objects already in
        /// TDevMan.Param are updated, not replaced.
        /// </summary>
        private void TransferParam(TParam OldParam)
        {
            TParam param = TDevMan.Param;
            param.Version = OldParam.Version;
            param.Lang = OldParam.Lang;
            TSerialParam serialParam = OldParam.SerialParam;
            TSerialParam param4 = param.SerialParam;
            param4.BaudRate = serialParam.BaudRate;
            param4.ParityBit = serialParam.ParityBit;
            param4.Stop = serialParam.Stop;
            param.ScreenBrightness = OldParam.ScreenBrightness;
            // Each slot is copied in turn. First come its type and number, then, for each analog
            // channel, its input, two alarms, TTOTParam and fault source. Relays follow with their
            // source lists, then the DIN and DOUT lists where the old slot has them.
            for (int i = 0; i < OldParam.Slot.Length; i++)
            {
                TSlot slot = OldParam.Slot[i];
                TSlot slot2 = param.Slot[i];
                slot2.Type = slot.Type;
                slot2.SlotNo = slot.SlotNo;
                for (int j = 0; j < OldParam.Slot[i].AIN.Length; j++)
                {
                    TAINSource oS = OldParam.Slot[i].AIN[j];
                    TAINSource nS = param.Slot[i].AIN[j];
                    this.TransferAINSource(ref nS, oS);
                    ZalroVik.TAlarmSource source3 = OldParam.Slot[i].AINAlarm1[j];
                    ZalroVik.TAlarmSource source4 = param.Slot[i].AINAlarm1[j];
                    this.TransferAlarmSource(ref source4, source3);
                    ZalroVik.TAlarmSource source5 = OldParam.Slot[i].AINAlarm2[j];
                    ZalroVik.TAlarmSource source6 = param.Slot[i].AINAlarm2[j];
                    this.TransferAlarmSource(ref source6, source5);
                    ZalroVik.TTOTParam param2 = OldParam.Slot[i].AINTOT[j];
                    ZalroVik.TTOTParam param3 = param.Slot[i].AINTOT[j];
                    this.TransferTotParam(ref param3, param2);
                    TAINFaultSource source7 = OldParam.Slot[i].AINFault[j];
                    TAINFaultSource source8 = param.Slot[i].AINFault[j];
                    ZalroVik.TDigitalSource faultOS = source7;
                    ZalroVik.TDigitalSource faultNS = source8;
                    this.TransferDigitalSource(ref faultNS, faultOS);
                }
                for (int k = 0; k < OldParam.Slot[i].Relay.Length; k++)
                {
                    TRelaySource source9 = OldParam.Slot[i].Relay[k];
                    TRelaySource source10 = param.Slot[i].Relay[k];
                    ZalroVik.TDigitalSource source11 = source9;
                    ZalroVik.TDigitalSource source12 = source10;
                    this.TransferDigitalSource(ref source12, source11);
                    // Relay source lists are copied element by element into the existing array,
                    // bounded by the old list's length.
                    for (int m = 0; m < source9.Sources.Length; m++)
                    {
                        source10.Sources[m] = source9.Sources[m];
                    }
                }
                // An old slot may have no DIN or DOUT array; those current lists are then left as
                // they are.
                if (OldParam.Slot[i].DIN != null)
                {
                    for (int m = 0; m < OldParam.Slot[i].DIN.Length; m++)
                    {
                        TDINSource source13 = OldParam.Slot[i].DIN[m];
                        TDINSource source14 = param.Slot[i].DIN[m];
                        ZalroVik.TDigitalSource source17 = source13;
                        ZalroVik.TDigitalSource source18 = source14;
                        this.TransferDigitalSource(ref source18, source17);
                    }
                }
                if (OldParam.Slot[i].DOUT != null)
                {
                    for (int m = 0; m < OldParam.Slot[i].DOUT.Length; m++)
                    {
                        TDOUTSource source15 = OldParam.Slot[i].DOUT[m];
                        TDOUTSource source16 = param.Slot[i].DOUT[m];
                        ZalroVik.TDigitalSource source19 = source15;
                        ZalroVik.TDigitalSource source20 = source16;
                        this.TransferDigitalSource(ref source20, source19);
                        for (int n = 0; n < source15.Sources.Length; n++)
                        {
                            source16.Sources[n] = source15.Sources[n];
                        }
                    }
                }
            }
            // RTC sources copy their own timing fields first, then the digital-source part.
            for (int i = 0; i < OldParam.RTCSources.Length; i++)
            {
                TRealTimeSource source21 = OldParam.RTCSources[i];
                TRealTimeSource source22 = param.RTCSources[i];
                source22.Period = source21.Period;
                source22.StartInSecond = source21.StartInSecond;
                source22.EndInSecond = source21.EndInSecond;
                ZalroVik.TDigitalSource oS = source21;
                ZalroVik.TDigitalSource nS = source22;
                this.TransferDigitalSource(ref nS, oS);
            }
            // Each math analog channel is handled like an analog input (TMathAnalog is passed as
            // TAINSource), along with its two alarms, TTOTParam and fault source.
            for (int i = 0; i < OldParam.MathAnalog.Length; i++)
            {
                TMathAnalog source23 = OldParam.MathAnalog[i];
                TMathAnalog source24 = param.MathAnalog[i];
                TAINSource oS = source23;
                TAINSource nS = source24;
                this.TransferAINSource(ref nS, oS);
                ZalroVik.TAlarmSource source25 = OldParam.MathAlarm1[i];
                ZalroVik.TAlarmSource source26 = param.MathAlarm1[i];
                this.TransferAlarmSource(ref source26, source25);
                ZalroVik.TAlarmSource source27 = OldParam.MathAlarm2[i];
                ZalroVik.TAlarmSource source28 = param.MathAlarm2[i];
                this.TransferAlarmSource(ref source28, source27);
                ZalroVik.TTOTParam source29 = OldParam.MathTOT[i];
                ZalroVik.TTOTParam source30 = param.MathTOT[i];
                this.TransferTotParam(ref source30, source29);
                TMathFaultSource source31 = OldParam.MathAnalogFault[i];
                TMathFaultSource source32 = param.MathAnalogFault[i];
                ZalroVik.TDigitalSource source33 = source31;
                ZalroVik.TDigitalSource source34 = source32;
                this.TransferDigitalSource(ref source34, source33);
            }
            // Modbus channels add their device and register addresses on top of the analog part.
            for (int i = 0; i < OldParam.ModbusAnalog.Length; i++)
            {
                ZalroVik.TModbusAnalog source35 = OldParam.ModbusAnalog[i];
                ZalroVik.TModbusAnalog source36 = param.ModbusAnalog[i];
                ZalroVik.TAnalogSource oS = source35;
                ZalroVik.TAnalogSource nS = source36;
                this.TransferAnalogSource(ref nS, oS);
                source36.DeviceAddress = source35.DeviceAddress;
                source36.RegAddress = source35.RegAddress;
                ZalroVik.TAlarmSource source37 = OldParam.ModbusAlarm1[i];
                ZalroVik.TAlarmSource source38 = param.ModbusAlarm1[i];
                this.TransferAlarmSource(ref source38, source37);
                ZalroVik.TAlarmSource source39 = OldParam.ModbusAlarm2[i];
                ZalroVik.TAlarmSource source40 = param.ModbusAlarm2[i];
                this.TransferAlarmSource(ref source40, source39);
                ZalroVik.TTOTParam source41 = OldParam.ModbusTOT[i];
                ZalroVik.TTOTParam source42 = param.ModbusTOT[i];
                this.TransferTotParam(ref source42, source41);
                TModbusFaultSource source43 = OldParam.ModbusAnalogFault[i];
                TModbusFaultSource source44 = param.ModbusAnalogFault[i];
                ZalroVik.TDigitalSource source45 = source43;
                ZalroVik.TDigitalSource source46 = source44;
                this.TransferDigitalSource(ref source46, source45);
            }
            for (int i = 0; i < OldParam.MathDigital.Length; i++)
            {
                TMathDigital source47 = OldParam.MathDigital[i];
                TMathDigital source48 = param.MathDigital[i];
                ZalroVik.TDigitalSource oS = source47;
                ZalroVik.TDigitalSource nS = source48;
                this.TransferDigitalSource(ref nS, oS);
                TMathFaultSource source49 = OldParam.MathDigitalFault[i];
                TMathFaultSource source50 = param.MathDigitalFault[i];
                ZalroVik.TDigitalSource source51 = source49;
                ZalroVik.TDigitalSource source52 = source50;
                this.TransferDigitalSource(ref source52, source51);
            }
            // Users keep their name, password and access. The network and archive settings that
            // follow overwrite the current ones, including LastBackupDate.
            for (int i = 0; i < OldParam.Security.User.Length; i++)
            {
                TUser user = OldParam.Security.User[i];
                TUser user2 = param.Security.User[i];
                user2.Name = user.Name;
                user2.Password = user.Password;
                user2.Access = user.Access;
            }
            TNetwork network = OldParam.Network;
            TNetwork network2 = param.Network;
            network2.IPType = network.IPType;
            network2.IPAddress = network.IPAddress;
            network2.SubnetMask = network.SubnetMask;
            network2.DefaultGateway = network.DefaultGateway;
            network2.PrimaryDNS = network.PrimaryDNS;
            network2.SecondaryDNS = network.SecondaryDNS;
            network2.PrimaryWins = network.PrimaryWins;
            network2.SecondaryWins = network.SecondaryWins;
            TArchive archive = OldParam.Archive;
            TArchive archive2 = TDevMan.Param.Archive;
            archive2.BackupPath = archive.BackupPath;
            archive2.BackupType = archive.BackupType;
            archive2.Automatic = archive.Automatic;
            archive2.BackupPeriod = archive.BackupPeriod;
            archive2.LastBackupDate = archive.LastBackupDate;
            // Groups copy their name and description, each item's Source, Min, Max and
            // AxisVisible, then the remaining display and batch fields.
            TGroups groups = OldParam.Groups;
            TGroups groups2 = TDevMan.Param.Groups;
            for (int k = 0; k < groups.Group.Length; k++)
            {
                ZalroVik.TGroup group = groups.Group[k];
                ZalroVik.TGroup group2 = groups2.Group[k];
                group2.Name = group.Name;
                group2.Description = group.Description;
                for (int n = 0; n < group.Items.Length; n++)
                {
                    ZalroVik.TGroupItem item = group.Items[n];
                    ZalroVik.TGroupItem item2 = group2.Items[n];
                    item2.Source = item.Source;
                    item2.Min = item.Min;
                    item2.Max = item.Max;
                    item2.AxisVisible = item.AxisVisible;
                }
                group2.Type = group.Type;
                group2.ScreenIndex = group.ScreenIndex;
                group2.AxisNo = group.AxisNo;
                group2.History = group.History;
                group2.Date = group.Date;
                group2.BatchNo = group.BatchNo;
                group2.BatchActive = group.BatchActive;
                group2.Reload = group.Reload;
                group2.Redraw = group.Redraw;
                group2.ReRead = group.ReRead;
            }
            // Reached only when every copy above succeeded.
            param.WriteToFileXXX();
        }

        /// <summary>
        /// Loads one custom table text file into TDevMan.Param.CustomTables. The last character of
        /// the file name picks the table, counting from one: "Table3.txt" gives "Table3", then "3",
        /// then index 2. Line one holds the table name before the first ';' and line two the sample
        /// count. The next 51 lines (j from 0 to 50) hold X;Y pairs. Any failure, such as a
        /// non-digit last character, a short file or a bad number, is swallowed. Values already
        /// assigned stay, and the reader is still closed.
        /// </summary>
        private void ReadCustomTable(string FName)
        {
            StreamReader reader = null;
            try
            {
                string tstr = Path.GetFileNameWithoutExtension(FName);
                int index = Convert.ToInt32(tstr.Substring(tstr.Length - 1)) - 1;
                CustomTable item = TDevMan.Param.CustomTables.Tables[index];
                reader = File.OpenText(FName);
                tstr = reader.ReadLine();
                string[] strArray = tstr.Split(new char[] { ';' });
                item.TableName = strArray[0];
                tstr = reader.ReadLine();
                strArray = tstr.Split(new char[] { ';' });
                item.SampleCount = Convert.ToInt32(strArray[0]);
                for (int j = 0; j <= 50; j++)
                {
                    tstr = reader.ReadLine();
                    strArray = tstr.Split(new char[] { ';' });
                    item.X[j] = Convert.ToDouble(strArray[0]);
                    item.Y[j] = Convert.ToDouble(strArray[1]);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Converter thread body; it holds the same nested locks as LockedSyncer throughout. It
        /// imports custom tables, moves trend files from the SLOT_n folders into the current
        /// layout, converts the old parameters and loads the old log files, then reboots. A failure
        /// in the parameter and log step is reported and the run still reaches the success message
        /// and reboot. A failure elsewhere is reported and skips the reboot. The finally always
        /// calls OnError to unlock the buttons, including after an abort from the Cancel button.
        /// </summary>
        private void DataConverter()
        {
            lock (TDevMan.lockerParam)
            {
                lock (TDevMan.lockerTOT)
                {
                    lock (TILogMan.Filer.locker)
                    {
                        lock (TAlarms.Filer.locker)
                        {
                            lock (TOLogMan.Filer.locker)
                            {
                                lock (TTotMan.Filer.locker)
                                {
                                    lock (TDINLogs.Filer.locker)
                                    {
                                        lock (TRecorder.FileLocker)
                                        {
                                            try
                                            {
                                                // Each table file is deleted right after reading,
                                                // whether or not ReadCustomTable managed to parse
                                                // it.
                                                string[] files = Directory.GetFiles(TUtils.ArchivePath(), "Table*.txt");
                                                if (files != null)
                                                {
                                                    for (int num = 0; num < files.Length; num++)
                                                    {
                                                        this.ReadCustomTable(files[num]);
                                                        File.Delete(files[num]);
                                                    }
                                                }
                                                // One ESource is reused for every moved file; Type,
                                                // CNo and SNo are all set before each use.
                                                string[] directories = Directory.GetDirectories(TUtils.ArchivePath(), @"SLOT_*");
                                                ESource tsource = new ESource();
                                                if (directories != null)
                                                {
                                                    for (int k = 0; k < directories.Length; k++)
                                                    {
                                                        // The slot number is only the folder name's last
                                                        // character, e.g. "SLOT_2" gives 2. A folder whose
                                                        // last character is not numeric is skipped, but it
                                                        // is still deleted below.
                                                        string str2 = directories[k].Substring(directories[k].Length - 1);
                                                        if (TUtils.IsNumeric(str2))
                                                        {
                                                            int slotno = Convert.ToInt32(str2);
                                                            string[] strArray2 = Directory.GetDirectories(directories[k]);
                                                            if (strArray2 != null)
                                                            {
                                                                for (int num3 = 0; num3 < strArray2.Length; num3++)
                                                                {
                                                                    // Subfolder name relative to the slot folder: the
                                                                    // slot path plus "/NAME" gives "NAME", which is
                                                                    // turned into a source type. Names that map to
                                                                    // srcEMPTY are skipped.
                                                                    string stype = strArray2[num3].Substring(directories[k].Length + 1);
                                                                    TSourceType type = ESource.FindType(stype);
                                                                    if (type != TSourceType.srcEMPTY)
                                                                    {
                                                                        string[] strArray3 = Directory.GetFiles(strArray2[num3]);
                                                                        if (strArray3 != null)
                                                                        {
                                                                            for (int num5 = 0; num5 < strArray3.Length; num5++)
                                                                            {
                                                                                string fileName = Path.GetFileName(strArray3[num5]);
                                                                                DateTime now = DateTime.Now;
                                                                                int num6 = 0;
                                                                                // When FindDate accepts the file name, the date and
                                                                                // number it returns select the destination through
                                                                                // TRecorder.FileName. Files it rejects are not moved
                                                                                // and disappear with the slot folder.
                                                                                if (TRecorder.FindDate(fileName, ref now, ref num6))
                                                                                {
                                                                                    // Math digital files are always filed under channel
                                                                                    // 0.
                                                                                    if (type == TSourceType.srcMATHDIGITAL)
                                                                                    {
                                                                                        num6 = 0;
                                                                                    }
                                                                                    tsource.Type = type;
                                                                                    tsource.CNo = num6;
                                                                                    tsource.SNo = slotno;
                                                                                    string destFileName = TRecorder.FileName(TUtils.ArchivePath(), tsource, now);
                                                                                    if (!Directory.Exists(Path.GetDirectoryName(destFileName)))
                                                                                    {
                                                                                        Directory.CreateDirectory(Path.GetDirectoryName(destFileName));
                                                                                    }
                                                                                    // File.Move throws when the destination exists, so
                                                                                    // an existing file at the new location is deleted
                                                                                    // and replaced by the moved one.
                                                                                    if (File.Exists(destFileName))
                                                                                    {
                                                                                        File.Delete(destFileName);
                                                                                    }
                                                                                    File.Move(strArray3[num5], destFileName);
                                                                                    this.AddMessage(TUtils.Lang("Taşınıyor", "Moving") + "..." + strArray3[num5]);
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // Deletes the whole old slot folder recursively,
                                                        // including anything left unmoved.
                                                        Directory.Delete(directories[k], true);
                                                    }
                                                }
                                                try
                                                {
                                                    string path = TUtils.ArchivePath() + @"old.xml";
                                                    string str5 = TUtils.ArchivePath() + @"result.txt";
                                                    // When old.xml is missing, oldparam.exe is started
                                                    // and the thread waits for result.txt. The old
                                                    // result.txt is deleted first so a leftover copy
                                                    // cannot end the wait early. The thread checks once
                                                    // a second and gives up after 100 tries, about 100
                                                    // seconds. One more second passes before the file is
                                                    // read, and each of its lines is shown. If
                                                    // result.txt never appears, opening it throws and
                                                    // the inner catch reports the failure.
                                                    if (!File.Exists(path))
                                                    {
                                                        File.Delete(str5);
                                                        System.Diagnostics.Process.Start(@"\FlashDisk\oldbinary\oldparam.exe", "");
                                                        this.AddMessage(TUtils.Lang("Lutfen bekleyiniz...", "Please wait..."));
                                                        int waitCount = 0;
                                                        do
                                                        {
                                                            Thread.Sleep(1000);
                                                            waitCount++;
                                                        }
                                                        while (!File.Exists(str5) && (waitCount < 100));
                                                        Thread.Sleep(1000);
                                                        StreamReader reader = new StreamReader(str5);
                                                        string oo = null;
                                                        while ((oo = reader.ReadLine()) != null)
                                                        {
                                                            this.AddMessage(oo);
                                                        }
                                                        reader.Close();
                                                    }
                                                    // The old XML is read as the current TParam type and
                                                    // then copied field by field into the live
                                                    // parameters.
                                                    XmlSerializer xmls = new XmlSerializer(typeof(TParam));
                                                    TParam oldParam = TParam.LoadFromFile(path, xmls);
                                                    string str6 = oldParam.Slot[0].AIN[0].Name;
                                                    this.TransferParam(oldParam);
                                                    this.AddMessage(TUtils.Lang("Parametreler transfer edildi", "The parameters transferred"));
                                                    // Each log manager is initialized from an old binary
                                                    // file at a fixed path on the card.
                                                    string str8 = @"\cf card\archive\oldalarm.bin";
                                                    this.AddMessage(TUtils.Lang("Alarmlar taşınıyor", "Alarm logs are being transferred "));
                                                    TAlarms.Filer.InitFromFile(str8);
                                                    string str9 = @"\cf card\archive\oldilog.bin";
                                                    this.AddMessage(TUtils.Lang("Cihaz logları taşınıyor", "Instrument logs are being transferred "));
                                                    TILogMan.Filer.InitFromFile(str9);
                                                    string str10 = @"\cf card\archive\oldtotlog.bin";
                                                    this.AddMessage(TUtils.Lang("Toplayıcı logları taşınıyor", "Totalizer logs are being transferred "));
                                                    TTotMan.Filer.InitFromFile(str10);
                                                    string str11 = @"\cf card\archive\OldBatchDate_";
                                                    this.AddMessage(TUtils.Lang("Batch logları taşınıyor", "Batch logs are being transferred "));
                                                    // Batch logs use six files, OldBatchDate_0.bin
                                                    // through OldBatchDate_5.bin, one per
                                                    // TBatchMan.Files entry.
                                                    for (int num8 = 0; num8 < 6; num8++)
                                                    {
                                                        string fname = str11 + num8.ToString() + ".bin";
                                                        TBatchMan.Files[num8].InitFromFile(fname);
                                                    }
                                                }
                                                catch (Exception exception)
                                                {
                                                    this.AddMessage(exception.Message + TUtils.Lang("Parametreler transfer edilemedi", "The parameters could not be transferred"));
                                                }
                                                // Reached even when the parameter step failed,
                                                // because its catch does not rethrow. The 5000 ms
                                                // pause leaves the messages on screen before the
                                                // reboot.
                                                this.AddMessage(TUtils.Lang("İşlem başarıyla tamamlandı", "The operation succesfully completed"));
                                                this.AddMessage(TUtils.Lang("Cihaz yeniden başlayacak.", "The recorder will restart."));
                                                Thread.Sleep(5000);
                                                TUtils.Reboot();
                                            }
                                            catch (Exception exception2)
                                            {
                                                this.AddMessage(exception2.Message);
                                            }
                                            finally
                                            {
                                                this.OnError("");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Locks the controls, then starts DataConverter on a background thread only if Param.bin
        /// exists in the archive folder. Otherwise OnError unlocks the controls at once and nothing
        /// else happens.
        /// </summary>
        private void ConvertFromOldData()
        {
            this.comSychronize.Enabled = false;
            this.comCancel.Visible = true;
            this.comClose.Enabled = false;
            this.comOldFormat.Enabled = false;
            if (File.Exists(TUtils.ArchivePath() + @"Param.bin"))
            {
                this.ConverterThread = new Thread(new ThreadStart(this.DataConverter));
                this.ConverterThread.IsBackground = true;
                this.ConverterThread.Start();
            }
            else
            {
                this.OnError("");
            }
        }

        /// <summary>
        /// Called from worker threads and from DiskSync events, for completion as well as failure;
        /// the message argument is ignored. Invoke runs the body on the UI thread and blocks the
        /// caller until the buttons are re-enabled and Cancel is hidden.
        /// </summary>
        private void OnError(string oo)
        {
            base.Invoke(new ThreadStart(() => {
                this.comSychronize.Enabled = true;
                this.comClose.Enabled = true;
                this.comOldFormat.Enabled = true;
                this.comCancel.Visible = false;
            }));
        }

        /// <summary>
        /// Adds a line to the result list from any thread through Invoke. The newest line goes on
        /// top, and the list is capped at 100: inserting the 101st line removes the bottom, oldest
        /// one. Exceptions from Invoke, such as when the form's handle is gone, are swallowed so
        /// the calling worker keeps running.
        /// </summary>
        private void AddMessage(string oo)
        {
            ThreadStart method = null;
            try
            {
                if (method == null)
                {
                    method = () => {
                        this.listResult.Items.Insert(0, oo);
                        if (this.listResult.Items.Count > 100)
                        {
                            this.listResult.Items.RemoveAt(this.listResult.Items.Count - 1);
                        }
                    };
                }
                base.Invoke(method);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// SAVE button on the Backup tab; it updates the in-memory settings through SaveValues.
        /// </summary>
        private void comSave_Click_1(object sender, EventArgs e)
        {
            this.SaveValues();
        }

        /// <summary>
        /// Only FROM A DATE (index 2) lets the user edit the start date. For UP TO DATE the date
        /// comes from the disk.
        /// </summary>
        private void textType_SelectionEvent(object sender, EventArgs e)
        {
            this.textFrom.Enabled = this.textType.Value == 2;
        }

        /// <summary>
        /// When a disk folder is picked for device-to-disk, reads the last sync date stored under
        /// its per-device path. If a date is found, it becomes the From date and the type switches
        /// to UP TO DATE. Otherwise DateFound is false, and the red message warns that UP TO DATE
        /// cannot start. Selections made while the direction is disk-to-device leave DateFound
        /// unchanged.
        /// </summary>
        private void textSycDirName_SelectionEvent(object sender, EventArgs e)
        {
            if (this.textSyncDir.Value == 0)
            {
                DateTime dt = DateTime.Now;
                this.DateFound = TUtils.ReadSyncDate(SyncDirectory(this.textSycDirName.Text), ref dt);
                if (this.DateFound)
                {
                    this.textFrom.DValue = dt;
                    this.label2.Text = TUtils.Lang("Senkronizasyon tarihi bulundu", "Synchronization date found");
                    this.label2.ForeColor = Color.Green;
                    // Index 1 is UP TO DATE in the textType option list.
                    this.textType.Value = 1;
                }
                else
                {
                    this.label2.Text = TUtils.Lang("Senkronizasyon tarihi bulunamadı!", "Synchronization date could not be found!");
                    this.label2.ForeColor = Color.Red;
                }
            }
        }

        private void ARCHIVE_Load(object sender, EventArgs e)
        {
            this.LoadValues();
        }

        /// <summary>
        /// Cancel button. CancelOperation picks the target: a running sync is asked to stop through
        /// DiskSync.Stop, and a conversion thread is aborted. DataConverter's finally then unlocks
        /// the controls.
        /// </summary>
        private void comCancel_Click_2(object sender, EventArgs e)
        {
            if (this.CancelOperation == 0)
            {
                this.DiskSync.Stop();
            }
            else
            {
                this.ConverterThread.Abort();
            }
        }

        /// <summary>
        /// Changing direction clears the status line; a date found earlier stays in DateFound.
        /// </summary>
        private void textSyncDir_SelectionEvent(object sender, EventArgs e)
        {
            this.label2.Text = "";
            this.textFrom.Enabled = this.textType.Value == 2;
        }

        /// <summary>
        /// Asks for confirmation, then marks the job as a conversion, so Cancel aborts
        /// ConverterThread, and starts it.
        /// </summary>
        private void ConvertOld()
        {
            if (TUtils.Approval(TUtils.Lang("Bu işlem eski format(1.7.X den once) konfigürasyon, log ve trend datalarını yeni formata dönüştürür Mevcut konfigürasyon ve log  verileri eskisi ile değiştirilir. Eski trend verileri mevcut verilere eklenir Devam etmek istiyor musunuz?", "This operation converts old format(before 1.7.X) configuration, log and trend data to the new format. Current configuration and logs will be replaced with old ones and old trend data will be added to current trend archive. Do you want to continue?")))
            {
                this.CancelOperation = 1;
                this.ConvertFromOldData();
            }
        }

        private void comOldFormat_Click(object sender, EventArgs e)
        {
            this.ConvertOld();
        }

        /// <summary>
        /// Two confirmations are needed before ResetArchive runs on a new thread; that thread is
        /// not marked as background.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            if (TUtils.Approval(TUtils.Lang("Resetlemek istediğinize emin misiniz?", "Are you sure to reset archive compeletely?")) && TUtils.Approval(TUtils.Lang("Bütün kayıtlar silinecek?", "All records will be deleted?")))
            {
                Thread thread = new Thread(new ThreadStart(this.ResetArchive));
                thread.Start();
            }
        }

        /// <summary>
        /// Deletes every subdirectory of the archive folder recursively. It holds the log, first
        /// batch-file, alarm, TOT, DIN-log and recorder locks, so other code taking any of them
        /// waits. Files lying directly in the archive folder are not deleted. The first failure is
        /// reported and ends the reset without a reboot, leaving the later directories in place. On
        /// success it waits 2000 ms (0x7d0) and reboots.
        /// </summary>
        public void ResetArchive()
        {
            // Posted before any lock is awaited, so the message is visible while the thread waits.
            this.AddMessage(TUtils.Lang("Dosyalar silinirken lütfen bekleyiniz!!!", "Please wait while file are being deleted!!!"));
            lock (TILogMan.Filer.locker)
            {
                lock (TBatchMan.Files[0].locker)
                {
                    lock (TAlarms.Filer.locker)
                    {
                        lock (TOLogMan.Filer.locker)
                        {
                            lock (TTotMan.Filer.locker)
                            {
                                lock (TDINLogs.Filer.locker)
                                {
                                    lock (TRecorder.FileLocker)
                                    {
                                        try
                                        {
                                            string path = TUtils.ArchivePath();
                                            string[] directories = Directory.GetDirectories(path);
                                            if ((directories != null) && (directories.Length > 0))
                                            {
                                                for (int i = 0; i < directories.Length; i++)
                                                {
                                                    this.AddMessage(TUtils.Lang("Klasör siliniyor:", "Deleting directory:") + directories[i]);
                                                    Directory.Delete(directories[i], true);
                                                }
                                            }
                                        }
                                        catch (Exception exception)
                                        {
                                            this.AddMessage(exception.Message);
                                            return;
                                        }
                                        this.AddMessage(TUtils.Lang("Arşiv başarıyla resetlendi", "Archive was resetted successfully!!!"));
                                        Thread.Sleep(0x7d0);
                                        TUtils.Reboot();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. Copies the live parameter file from TParam.FileName() to "\USB
        /// HD/CONFIGURATION_OF_&lt;DeviceTag&gt;/Param.xml". It creates the folder when needed and
        /// asks before replacing an existing copy. Each outcome is written to the result list. The
        /// finally re-enables the button even when an unexpected exception is swallowed.
        /// </summary>
        private void comBackup_Click(object sender, EventArgs e)
        {
            this.comBackup.Enabled = false;
            try
            {
                this.listResult.Items.Clear();
                string path = @"\USB HD";
                if (!Directory.Exists(path))
                {
                    this.listResult.Items.Add(TUtils.Lang("USB diske erişilemedi", "Could not be accessed to USB disk!"));
                }
                else if (TDevMan.Param.DeviceTag == "")
                {
                    // The device tag must be non-empty because it names the target folder.
                    this.listResult.Items.Add(TUtils.Lang("", "Device Tag must not be empty!"));
                }
                else
                {
                    // For example, DeviceTag "A1" gives "\USB HD/CONFIGURATION_OF_A1".
                    string str2 = path + @"/CONFIGURATION_OF_" + TDevMan.Param.DeviceTag;
                    try
                    {
                        if (!Directory.Exists(str2))
                        {
                            Directory.CreateDirectory(str2);
                        }
                        string destFileName = str2 + @"/Param.xml";
                        // Short-circuit: the overwrite prompt appears only when the file already
                        // exists.
                        if (!File.Exists(destFileName) || TUtils.Approval(TUtils.Lang("Varolan dosyanın üzerine yazılsın mı?", "Overwrite on existing parameter file?")))
                        {
                            try
                            {
                                File.Copy(TParam.FileName(), destFileName, true);
                                this.listResult.Items.Add(TUtils.Lang("Konfigurasyon başarıyla kopyalandı!", "Configuration file was copied successfully!"));
                            }
                            catch (Exception)
                            {
                                this.listResult.Items.Add(TUtils.Lang("Konfigurasyon dosyası kopyalanamadı!", "Configuration file could not be copied!"));
                            }
                        }
                    }
                    catch (Exception)
                    {
                        this.listResult.Items.Add(TUtils.Lang("", "Configuration directory could not be created!"));
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                this.comBackup.Enabled = true;
            }
        }

        /// <summary>
        /// Lets the user pick a folder under "\USB HD\" through SELECTDIR. If the folder holds
        /// Param.xml and the user confirms, the file is copied over the live parameter file, the
        /// method waits 2000 ms and the device reboots. Declining leaves everything unchanged, a
        /// copy failure is reported, and the finally re-enables the button.
        /// </summary>
        private void comLoad_Click(object sender, EventArgs e)
        {
            this.comLoad.Enabled = false;
            try
            {
                this.listResult.Items.Clear();
                string str = @"\USB HD\";
                if (!Directory.Exists(str))
                {
                    this.listResult.Items.Add(TUtils.Lang("USB diske erişilemedi", "Could not be accessed to USB disk!"));
                }
                else
                {
                    string str2 = SELECTDIR.Select(str, "", false);
                    try
                    {
                        // Param.xml is the same name comBackup_Click writes, so a folder made by a
                        // backup can be loaded here.
                        string sourceFileName = str2 + @"/Param.xml";
                        if (!File.Exists(sourceFileName))
                        {
                            this.listResult.Items.Add(TUtils.Lang("Parametre dosyası bulunamadı!", "Parameter file could not be found!"));
                        }
                        else
                        {
                            try
                            {
                                if (TUtils.Approval(TUtils.Lang("Tüm parametreler değişecek ve cihaz yeniden başlayacak. Onaylıyor musunuz?", "All parameters will be modified and device will restart. Are you sure?")))
                                {
                                    File.Copy(sourceFileName, TParam.FileName(), true);
                                    Thread.Sleep(0x7d0);
                                    TUtils.Reboot();
                                }
                            }
                            catch (Exception)
                            {
                                this.listResult.Items.Add(TUtils.Lang("Konfigurasyon dosyası kopyalanamadı!", "Configuration file could not be copied!"));
                            }
                        }
                    }
                    catch (Exception)
                    {
                        this.listResult.Items.Add(TUtils.Lang("", "Configuration directory could not be created!"));
                    }
                }
            }
            finally
            {
                this.comLoad.Enabled = true;
            }
        }
    }
}
