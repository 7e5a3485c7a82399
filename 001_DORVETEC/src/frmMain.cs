/*
 * Builds the main window and drives the program's start and end. The constructor loads the
 * parameters and starts logging before any text is made, then lays out the menu, four log tabs, a
 * device tab and the status label handed to TLogs. Load starts the server-mode services and fills
 * the log tabs. Closing stops the Modbus readers, closes the search and saves the parameters. The
 * one TUDPSearch object is shared by the device search and the closing step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using ZalroVik;

namespace DORVETEC
{
    /// <summary>
    /// The program's main window. It loads the settings and, in server mode, starts serving the
    /// recorders: the adapter check, the polling of the recorders, their file transfers and the
    /// SQL database. Its menu opens the recorder list, the adapters, the working mode, the
    /// printing settings, the device search, the logs and the version.
    /// </summary>
    public class frmMain : Form
    {
        private TabControl tabLogs;
        /// <summary>
        /// One list per log tab, indexed in the order SERVER, SQL, TCP, FTP that both the
        /// constructor and ShowLogs use.
        /// </summary>
        private ListBox[] listLogs = new ListBox[4];
        private ListBox listDevices;
        private TUDPSearch Search = new TUDPSearch();

        public frmMain()
        {
            // These two calls come first because the title below reads GeneralParam and
            // TUtils.Lang asks TLogs for the language.
            TDevMan.LoadParams();
            TLogs.Init();
            // The conditional takes the whole concatenation as its second branch, so server mode
            // shows only "SERVER" while normal mode shows "NORMAL" followed by the data path.
            Text = "DORVETEC " + About.Version + " - " + (TDevMan.GeneralParam.WorkingMode == TWorkingMode.modeServer
                ? TUtils.Lang("SUNUCU", "SERVER") : TUtils.Lang("NORMAL", "NORMAL") + " " + TDevMan.DataPath());
            ClientSize = new Size(800, 500);

            MenuStrip Menu = new MenuStrip();
            Menu.Items.Add(TUtils.Lang("Kayıt Cihazları", "Recorders"), null, delegate { using (frmPR100 F = new frmPR100()) F.ShowDialog(); });
            Menu.Items.Add(TUtils.Lang("Adaptörler", "Adapters"), null, delegate { using (frmTCPPort F = new frmTCPPort()) F.ShowDialog(); });
            Menu.Items.Add(TUtils.Lang("Çalışma Modu", "Instance Mode"), null, delegate { using (frmServer F = new frmServer()) F.ShowDialog(); });
            Menu.Items.Add(TUtils.Lang("Yazdırma", "Printing"), null, delegate { using (DataExplorer.PRINTPAR F = new DataExplorer.PRINTPAR()) F.ShowDialog(); });
            Menu.Items.Add(TUtils.Lang("Cihaz Ara", "Search Devices"), null, delegate { SearchDevices(); });
            Menu.Items.Add(TUtils.Lang("Kayıtlar", "Logs"), null, delegate { ShowLogs(); });
            Menu.Items.Add(TUtils.Lang("Hakkında", "About"), null, delegate { using (About F = new About()) F.ShowDialog(); });
            Menu.Items.Add(TUtils.Lang("Çıkış", "Exit"), null, delegate { Close(); });

            tabLogs = new TabControl();
            tabLogs.SetBounds(0, 30, 800, 440);
            string[] Names = { TUtils.Lang("SUNUCU", "SERVER"), "SQL", "TCP", "FTP" };
            for (int i = 0; i < 4; i++)
            {
                TabPage P = new TabPage(Names[i]);
                listLogs[i] = new ListBox();
                listLogs[i].Dock = DockStyle.Fill;
                P.Controls.Add(listLogs[i]);
                tabLogs.TabPages.Add(P);
            }
            TabPage Devices = new TabPage(TUtils.Lang("CİHAZLAR", "DEVICES"));
            listDevices = new ListBox();
            listDevices.Dock = DockStyle.Fill;
            Devices.Controls.Add(listDevices);
            tabLogs.TabPages.Add(Devices);

            // TLogs holds this label in a static field, and it is set here before Load starts the
            // services.
            TLogs.lblMessage = new Label();
            TLogs.lblMessage.SetBounds(5, 475, 790, 20);
            Controls.Add(tabLogs);
            Controls.Add(TLogs.lblMessage);
            Controls.Add(Menu);
            MainMenuStrip = Menu;
            Load += new EventHandler(frmMain_Load);
            FormClosing += new FormClosingEventHandler(frmMain_FormClosing);
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // Services start only in server mode; in normal mode Load just fills the log tabs.
            if (TDevMan.GeneralParam.WorkingMode == TWorkingMode.modeServer)
            {
                // IsConnected is asked only when adapters are configured, and start-up goes on
                // whatever the user does in the dialog.
                if (!frmTCPPort.IsConfigured() || !frmTCPPort.IsConnected(frmSelectNetwork.getAdapters()))
                {
                    TLogs.ServerLog.AddILog("frmMain", TUtils.Lang("Adaptörler ayarlanmalı !!!", "Adapters must be set !!!"));
                    using (frmTCPPort F = new frmTCPPort()) F.ShowDialog();
                }
                TCPModbusMaster.InitReaders();
                TDevMan.DeviceParam.InitFTP();
                TDatabase.Init();
                TDatabase.RecordTimer = new System.Windows.Forms.Timer();
                // Frequency is in seconds and is raised to at least one: 0 or -5 give 1000 ms, and
                // 30 gives 30000 ms.
                TDatabase.RecordTimer.Interval = Math.Max(1, TDevMan.SQLParam.Frequency) * 1000;
                TDatabase.RecordTimer.Tick += new EventHandler(TDatabase.Timer_Tick);
                TDatabase.RecordTimer.Enabled = true;
            }
            ShowLogs();
        }

        /// <summary>
        /// Fills the four log tabs, newest entry first.
        /// </summary>
        private void ShowLogs()
        {
            // Same order as the tab names, so each manager's entries land in their own tab.
            TILogMan[] Logs = { TLogs.ServerLog, TLogs.SQLLog, TLogs.TCPLog, TLogs.FTPLog };
            for (int i = 0; i < 4; i++)
            {
                listLogs[i].Items.Clear();
                foreach (TILog L in Logs[i].Read())
                    listLogs[i].Items.Add(TLogs.filterMessage(L.ToString()));
            }
        }

        /// <summary>
        /// Asks the recorders reachable from a chosen adapter who they are, and lists their
        /// answers (tag and address).
        /// </summary>
        private void SearchDevices()
        {
            string IP = "";
            // A cancelled adapter choice leaves the device list as it was.
            if (!frmSelectNetwork.SelectAdaptor(ref IP)) return;
            listDevices.Items.Clear();
            Search.Dev.Clear();
            if (!Search.SetIP(IP, true))
            {
                TUtils.Message(TUtils.Lang("Adaptör kullanılamıyor", "The adapter cannot be used"));
                return;
            }
            // Port 502 is the Modbus TCP port, and the address comes from the settings.
            Search.target = new IPEndPoint(IPAddress.Parse(TDevMan.GeneralParam.SearchAddress), 502);
            Search.Search();
            // Blocks the window thread for two seconds so the recorders can answer before
            // Search.Dev is read.
            Thread.Sleep(2000);
            // Walks a copy of Search.Dev, so a change to that list does not disturb the loop.
            foreach (TDeviceInf D in new List<TDeviceInf>(Search.Dev))
                listDevices.Items.Add(D.Tag + "   " + D.IP);
            // Index 4 is the DEVICES tab, added after the four log tabs.
            tabLogs.SelectedIndex = 4;
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stop is called in both modes, even though InitReaders runs only in server mode.
            TCPModbusMaster.Stop();
            Search.Close();
            TDevMan.SaveParams();
        }
    }
}
