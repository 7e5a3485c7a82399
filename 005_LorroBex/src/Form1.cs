using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZalroVik;

namespace LorroBex
{
    /// <summary>
    /// The recorder's main display and start-up. It starts the device (archive, logs, parameters,
    /// sources, recorder, buses, threads), then shows the current display group's channels with
    /// their values and units, refreshed every second, and a status line with the device errors.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>The front LED's fade pattern (0 to 15) that the watchdog thread plays.</summary>
        public static int FadingValue = 15;

        private Label lblGroup;
        private Label lblTime;
        private Label lblStatus;
        private Panel panelValues;
        private Timer timerRefresh;
        private Button comMenu;
        private int Ticks;
        private static System.Threading.Thread Exporter;

        public Form1()
        {
            Text = "PR-110";
            ClientSize = new Size(TScreen.Width, TScreen.Height);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            BackColor = ScreenConstants.HH_BACK_COLOR;
            lblGroup = HeaderLabel(10, 260);
            lblTime = HeaderLabel(275, 180);
            TouchForm.AddButton(this, "<", 460, 5, 50, 40, delegate { SetGroup((TScreen.Group + 5) % 6, false); });
            TouchForm.AddButton(this, ">", 515, 5, 50, 40, delegate { SetGroup((TScreen.Group + 1) % 6, false); });
            comMenu = TouchForm.AddButton(this, "MENU", 570, 5, 65, 40, Menu_Click);
            comMenu.Font = ScreenConstants.ARIAL_10_BOLD;
            panelValues = new Panel();
            panelValues.SetBounds(0, 50, TScreen.Width, TScreen.Height - 80);
            panelValues.BackColor = ScreenConstants.DD_FILL_COLOR;
            panelValues.Paint += new PaintEventHandler(Values_Paint);
            panelValues.MouseClick += new MouseEventHandler(Values_MouseClick);
            lblStatus = HeaderLabel(10, TScreen.Width - 20);
            lblStatus.Top = TScreen.Height - 28;
            Controls.Add(panelValues);
            timerRefresh = new Timer();
            timerRefresh.Interval = 1000;
            timerRefresh.Tick += new EventHandler(Refresh_Tick);
            Load += new EventHandler(Form1_Load);
            TScreen.DrawForm = this;
        }

        private Label HeaderLabel(int Left, int Width)
        {
            Label L = new Label();
            L.Font = ScreenConstants.HH_FONT;
            L.ForeColor = ScreenConstants.HH_FONT_COLOR;
            L.SetBounds(Left, 12, Width, 26);
            Controls.Add(L);
            return L;
        }

        /// <summary>
        /// Starts the device, in the order the parts need each other: the archive folder, the
        /// logs, the parameters and totals, the source registry, the profile states, the recorder,
        /// the e-mail sender, the buses and threads, Wi-Fi status and the time zone.
        /// </summary>
        public static void StartDevice()
        {
            // The archive lives on the SD card; where there is none, in "SD Card" in the working folder.
            if (!Directory.Exists(ZalroVik.TUtils.MainPathDirectorty))
            {
                ZalroVik.TUtils.MainPathDirectorty = Path.Combine(Environment.CurrentDirectory, "SD Card") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(ZalroVik.TUtils.MainPathDirectorty);
            }
            TUtils.CreateDirectories();
            TTables.CreateTables();
            // The EUAS export uses the CF card; where there is none, the archive folder.
            if (!Directory.Exists(T_DRAVIDOR.WritePath))
                T_DRAVIDOR.ReadPath = T_DRAVIDOR.WritePath = T_DRAVIDOR.SettingsPath = TUtils.ArchivePath();
            T_DRAVIDOR.ReadSettings();
            TDiagMan.Init();
            TOLogMan.Init();
            TILogMan.Init();
            TAlarms.Init();
            TDINLogs.Init();
            TTotMan.Init();
            TBatchMan.Init();
            try
            {
                TDevMan.Init();
            }
            catch (Exception E)
            {
                // Init ends by writing the FTP/HTTP password settings into the system registry,
                // which a host other than the device may refuse; the rest of Init has run then.
                TRecorder.AddRecorderExceptionToLog("TDevMan.Init", E);
            }
            TDevMan.Param.ScanCards(false, null);
            TSourceInit.AssignSourceGroups();
            TSourceInit.AssignValues();
            TUtils.WriteVersions();
            TDevMan.Param.Groups.InitBatches();
            TProfileMan.LoadFromFile();
            TRecorder.Init();
            TRecorder.Start();
            TEMailSender.Init();
            TDevMan.InitExternalPort();
            TDevMan.Start();
            TDevMan.StartWatchDog();
            WifiUtil.InitUtil();
            TIMEZONE.checkDefault();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            StartDevice();
            comMenu.Text = TUtils.Lang("MENÜ", "MENU");
            using (Splash S = new Splash())
                S.ShowDialog();
            Refresh_Tick(this, EventArgs.Empty);
            timerRefresh.Enabled = true;
        }

        /// <summary>
        /// Shows display group Group; with Reload its channels are read again.
        /// </summary>
        public static void SetGroup(int Group, bool Reload)
        {
            TScreen.Group = Group;
            if (Reload)
                TDevMan.Param.Groups.Group[Group].Reload = true;
            if (TScreen.DrawForm != null && TScreen.DrawForm.IsHandleCreated)
                TScreen.DrawForm.BeginInvoke(new EventHandler(((Form1)TScreen.DrawForm).Refresh_Tick), null, EventArgs.Empty);
        }

        private void Refresh_Tick(object sender, EventArgs e)
        {
            TGroup G = TDevMan.Param.Groups.Group[TScreen.Group];
            G.Reload = false;
            lblGroup.Text = (TScreen.Group + 1) + " - " + G.Name;
            lblTime.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
            string Errors = TDevMan.getDeviceError();
            lblStatus.Text = (Errors == "" ? "" : TUtils.Lang("HATA: ", "ERROR: ") + Errors + "  ")
                + (TScreen.NewAlarm ? TUtils.Lang("YENİ ALARM", "NEW ALARM") : "");
            lblStatus.ForeColor = (Errors != "" || TScreen.NewAlarm) ? Color.Red : ScreenConstants.HH_FONT_COLOR;
            panelValues.Invalidate();
            // Once a minute: the previous day's EUAS export when it is not there yet, and the automatic
            // backup, which copies the archive on its own thread: not while an export writes into it.
            if (++Ticks % 60 == 0)
            {
                DateTime Yesterday = DateTime.Today.AddDays(-1);
                if (Exporter == null && !File.Exists(T_DRAVIDOR.WritePath + Yesterday.ToString("yyyMMdd") + "U01.zip"))
                {
                    Exporter = new System.Threading.Thread(delegate()
                    {
                        try { T_DRAVIDOR.DosyaOlustur(Yesterday); }
                        catch (Exception E) { TRecorder.AddRecorderExceptionToLog("EUAS", E); }
                        Exporter = null;
                    });
                    Exporter.IsBackground = true;
                    Exporter.Start();
                }
                if (Exporter == null)
                    TDevMan.Backup();
            }
        }

        /// <summary>
        /// One box per channel of the group: its name, its value and its unit, in three columns.
        /// </summary>
        private void Values_Paint(object sender, PaintEventArgs e)
        {
            TGroup G = TDevMan.Param.Groups.Group[TScreen.Group];
            int W = panelValues.Width / 3, H = panelValues.Height / ((G.Items.Length + 2) / 3);
            for (int i = 0; i < G.Items.Length; i++)
            {
                TSource S = TSourceManager.Source(G.Items[i].Source);
                Rectangle R = new Rectangle((i % 3) * W + 4, (i / 3) * H + 4, W - 8, H - 8);
                using (Pen P = new Pen(ScreenConstants.DD_BORDER_LINE_COLOR))
                    e.Graphics.DrawRectangle(P, R);
                if (S == null) continue;
                using (Brush Header = new SolidBrush(ScreenConstants.DD_HEADER_COLOR))
                    e.Graphics.FillRectangle(Header, R.X + 1, R.Y + 1, R.Width - 1, 30);
                using (Brush Text = new SolidBrush(ScreenConstants.DD_HEADER_FONT_COLOR))
                    e.Graphics.DrawString(S.Name, ScreenConstants.ARIAL_12_BOLD, Text, R.X + 6, R.Y + 6);
                using (Brush Value = new SolidBrush(S.IsFault() ? Color.Red : ScreenConstants.DD_PV_FONT_COLOR))
                    e.Graphics.DrawString(S.GetPVString(), ScreenConstants.DD_PV_FONT2, Value, R.X + 6, R.Y + 45);
                TAnalogSource A = S as TAnalogSource;
                if (A != null)
                    using (Brush Unit = new SolidBrush(ScreenConstants.DD_UNIT_FONT_COLOR))
                        e.Graphics.DrawString(A.Unit, ScreenConstants.DD_UNIT_FONT, Unit, R.X + 6, R.Bottom - 26);
            }
        }

        /// <summary>
        /// Touching the box of a PID channel opens its faceplate.
        /// </summary>
        private void Values_MouseClick(object sender, MouseEventArgs e)
        {
            TGroup G = TDevMan.Param.Groups.Group[TScreen.Group];
            int W = panelValues.Width / 3, H = panelValues.Height / ((G.Items.Length + 2) / 3);
            int i = (e.Y / H) * 3 + e.X / W;
            if (i < G.Items.Length && TSourceManager.Source(G.Items[i].Source) is TPIDSource)
                PROFILE.SetProfile(G.Items[i].Source);
        }

        private void Menu_Click(object sender, EventArgs e)
        {
            using (MainMenu M = new MainMenu())
                M.ShowDialog();
            TScreen.NewAlarm = false;
        }
    }
}
