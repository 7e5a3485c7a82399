/*
 * Shows nearby wireless access points and manages the adapter's preferred networks through
 * OpenNETCF. On load it binds the first interface whose description matches one of two names, sets
 * the texts, clears the designer's sample list items and starts a 3-second timer. Each tick
 * rebuilds the list from the adapter's nearby access points. The associated network is marked, the
 * bare SSID is kept in Tag, and an icon is picked from signal strength. Connect, delete and save
 * all act on INw, which only LoadNetwork assigns, so they need at least one tick to have run
 * first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.Net.NetworkInformation;
using System.Threading;

namespace LorroBex
{
    public class frmWifi : Form
    {
        /// <summary>
        /// Set from Interface on each LoadNetwork call; the button handlers use it to change
        /// preferred networks.
        /// </summary>
        private WirelessZeroConfigNetworkInterface INw;
        private AccessPointCollection accessPointCollection;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private Label lblSSID;
        private Label lblWifiStatus;
        private Label lblWifiIP;
        private Button comClose;
        private Button comWifiConnect;
        private Label lblPassword;
        private Button comWifiDeleteNetwork;
        private Panel panel1;
        private Button comWifiAddNetwork;
        private ListView listNetworks;
        private ImageList imageList1;
        private System.Windows.Forms.Timer timer1;
        private ZalroVik.KeyTextButton textWifiPassword;
        private ZalroVik.KeyTextButton textWifiSSID;
        private Label lblWifiNetworks;
        private Button comWifiCancel;
        private Button comWifiSave;
        /// <summary>
        /// Adapter picked and bound by InitCard; it stays null if no description matched.
        /// </summary>
        private INetworkInterface Interface;

        public frmWifi()
        {
            InitializeComponent();
        }


        private void button4_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Raises both field limits from the designer's 15 to 20 and removes the designer's six
        /// sample items before the first refresh.
        /// </summary>
        private void Form2_Load(object sender, EventArgs e)
        {
            InitCard();
            textWifiSSID.MaxLen = 20;
            textWifiPassword.MaxLen = 20;
            LoadLanguage();
            listNetworks.Items.Clear();
            timer1.Enabled = true;
        }

        /// <summary>
        /// Takes the first interface whose Description equals either name, binds it and returns
        /// true; it returns false when none match, and Form2_Load ignores that result.
        /// </summary>
        bool InitCard()
        {
            foreach (INetworkInterface d in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (d.Description.Equals("RWLPSDIO1") || d.Description.Equals("NETRTWLANU1"))
                {
                    Interface = d;
                    Interface.Bind();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Maps a dB reading to a level from 0 to 5 using falling thresholds: -50 fails &gt; -40
        /// but passes &gt; -55, so it gives 3, and -80 or lower gives 0.
        /// </summary>
        int FindRSSI(int dB)
        {
            if (dB > -35) return 5;
            if (dB > -40) return 4;
            if (dB > -55) return 3;
            if (dB > -70) return 2;
            if (dB > -80) return 1;
            return 0;
        }

        /// <summary>
        /// Adds two to any nonzero level and caps it at 5, so -75 gives 1+2=3 and -50 gives 3+2=5,
        /// while 0 stays 0; the result indexes imageList1's six images.
        /// </summary>
        int FindRSSIEx(int dB)
        {
            int c = FindRSSI(dB);
            if (c != 0) {
                c += 2;
                if (c > 5)
                    c = 5;
            }
            return c;
        }

        bool LoadNetwork()
        {
            try {
                lblWifiStatus.Text = Interface.InterfaceOperationalStatus.ToString();
                try {
                    // If the cast fails, the status label gets the error text appended and INw
                    // keeps whatever value it had before.
                    INw = (WirelessZeroConfigNetworkInterface)Interface;
                }
                catch {
                    lblWifiStatus.Text += "Status:Error";
                }
                accessPointCollection = INw.NearbyAccessPoints.AssociatedAdapter.NearbyAccessPoints;
                INw.Refresh();

                // Only the position of the selection is remembered; it is reselected after the
                // rebuild if it is still within the new item count.
                int selectedIndex = -1;
                if (listNetworks.SelectedIndices.Count > 0) {
                    selectedIndex = listNetworks.SelectedIndices [0];
                }

                listNetworks.Items.Clear();

                foreach (IAccessPoint item in accessPointCollection) {
                    string name = item.Name;
                    ListViewItem lvi = new ListViewItem();
                    // The associated network is shown in angle brackets, for example <Lab>, while
                    // Tag keeps the bare name for the connect and delete buttons.
                    if (INw.AssociatedAccessPoint != null && INw.AssociatedAccessPoint == item.Name) {
                        name = "<" + name + ">";
                    }
                    lvi.Text = name;
                    lvi.Tag = item.Name;
                    lvi.ImageIndex = FindRSSIEx(item.SignalStrength.Decibels);
                    listNetworks.Items.Add(lvi);
                }
                if (selectedIndex >= 0 && selectedIndex < listNetworks.Items.Count) {
                    listNetworks.Items [selectedIndex].Selected = true;
                }
                return true;
            }
            catch (Exception) {
                return true;
            }
        }


        /// <summary>
        /// Acts only while the panel is hidden: it shows the panel, enables Save and empties both
        /// fields, so a panel that is already open keeps what was typed.
        /// </summary>
        private void comWifiAddNetwork_Click(object sender, EventArgs e)
        {
            if (panel1.Visible == false) {
                panel1.Visible = true;
                comWifiSave.Enabled = true;
                textWifiPassword.Text = "";
                textWifiSSID.Text = "";
            }
        }


        private void timer1_Tick(object sender, EventArgs e)
        {
            LoadNetwork();
        }


        private void comWifiConnect_Click(object sender, EventArgs e)
        {
            if (listNetworks.SelectedIndices.Count > 0) {
                // Reads Tag rather than Text so the angle brackets around the associated entry are
                // not passed as the SSID.
                string strSSID = (string)listNetworks.Items [listNetworks.SelectedIndices [0]].Tag;
                INw.ConnectToPreferredNetwork(strSSID);
            }
        }

        private void comWifiDeleteNetwork_Click(object sender, EventArgs e)
        {
            if (listNetworks.SelectedIndices.Count > 0) {
                INw.RemovePreferredNetwork((string)listNetworks.Items [listNetworks.SelectedIndices [0]].Tag);
            }
        }

        void LoadLanguage()
        {
            this.Text = TUtils.Lang("KABLOSUZ AĞ AYARLARI", "WIRELESS NETWORK CONFIGURATION");
            comWifiConnect.Text = TUtils.Lang("Bağlan", "Connect");
            comWifiDeleteNetwork.Text = TUtils.Lang("Wifi Ağı Sil", "Delete Wıfı Network");
            comWifiAddNetwork.Text = TUtils.Lang("Wifi Ağı Ekle", "Add Wifi Network");
            lblWifiNetworks.Text = TUtils.Lang("Ağlar", "SSID");
            lblSSID.Text = TUtils.Lang("SSID", "SSID");
            lblPassword.Text = TUtils.Lang("Şifre", "Password");
            comWifiSave.Text = TUtils.Lang("Kaydet", "Save");
            comWifiCancel.Text = TUtils.Lang("İptal", "Cancel");
            comClose.Text = TUtils.Lang("KAPAT", "CLOSE");
            comClose.Text = TUtils.Lang("KAPAT", "CLOSE");
        }

        private void comClose_Click(object sender, EventArgs e)
        {
            this.Close();
            timer1.Enabled = false;
        }

        private void comWifiCancel_Click(object sender, EventArgs e)
        {
            panel1.Visible = false;
        }

        private void comWifiSave_Click(object sender, EventArgs e)
        {
            try {
                // Adds the typed SSID and key as a WPA2-PSK network with AES; the panel hides only
                // when the call returns, and an exception leaves it open with no message.
                INw.AddPreferredNetwork(textWifiSSID.Text, true, textWifiPassword.Text,
                    ushort.Parse("1"), AuthenticationMode.WPA2PSK, WEPStatus.AESEnabled, null);
                panel1.Visible = false;
            }
            catch (Exception) {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem();
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem();
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem();
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem();
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem();
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWifi));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.lblSSID = new System.Windows.Forms.Label();
            this.lblWifiStatus = new System.Windows.Forms.Label();
            this.lblWifiIP = new System.Windows.Forms.Label();
            this.comClose = new System.Windows.Forms.Button();
            this.comWifiConnect = new System.Windows.Forms.Button();
            this.lblPassword = new System.Windows.Forms.Label();
            this.comWifiDeleteNetwork = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comWifiSave = new System.Windows.Forms.Button();
            this.comWifiCancel = new System.Windows.Forms.Button();
            this.textWifiPassword = new ZalroVik.KeyTextButton();
            this.textWifiSSID = new ZalroVik.KeyTextButton();
            this.comWifiAddNetwork = new System.Windows.Forms.Button();
            this.listNetworks = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.timer1 = new System.Windows.Forms.Timer();
            this.lblWifiNetworks = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSSID
            // 
            this.lblSSID.Location = new System.Drawing.Point(22, 11);
            this.lblSSID.Name = "lblSSID";
            this.lblSSID.Size = new System.Drawing.Size(190, 20);
            this.lblSSID.Text = "Network SSID";
            // 
            // lblWifiStatus
            // 
            this.lblWifiStatus.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblWifiStatus.ForeColor = System.Drawing.Color.ForestGreen;
            this.lblWifiStatus.Location = new System.Drawing.Point(349, 45);
            this.lblWifiStatus.Name = "lblWifiStatus";
            this.lblWifiStatus.Size = new System.Drawing.Size(261, 20);
            this.lblWifiStatus.Text = "label4";
            this.lblWifiStatus.Visible = false;
            // 
            // lblWifiIP
            // 
            this.lblWifiIP.Location = new System.Drawing.Point(349, 25);
            this.lblWifiIP.Name = "lblWifiIP";
            this.lblWifiIP.Size = new System.Drawing.Size(261, 20);
            this.lblWifiIP.Text = "192.168.42.10";
            this.lblWifiIP.Visible = false;
            // 
            // comClose
            // 
            this.comClose.Location = new System.Drawing.Point(349, 410);
            this.comClose.Name = "comClose";
            this.comClose.Size = new System.Drawing.Size(261, 30);
            this.comClose.TabIndex = 44;
            this.comClose.Text = "Close";
            this.comClose.Click += new System.EventHandler(this.comClose_Click);
            // 
            // comWifiConnect
            // 
            this.comWifiConnect.Location = new System.Drawing.Point(349, 81);
            this.comWifiConnect.Name = "comWifiConnect";
            this.comWifiConnect.Size = new System.Drawing.Size(261, 30);
            this.comWifiConnect.TabIndex = 43;
            this.comWifiConnect.Text = "Connect";
            this.comWifiConnect.Click += new System.EventHandler(this.comWifiConnect_Click);
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(22, 77);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(190, 20);
            this.lblPassword.Text = "Password";
            // 
            // comWifiDeleteNetwork
            // 
            this.comWifiDeleteNetwork.Location = new System.Drawing.Point(349, 117);
            this.comWifiDeleteNetwork.Name = "comWifiDeleteNetwork";
            this.comWifiDeleteNetwork.Size = new System.Drawing.Size(261, 30);
            this.comWifiDeleteNetwork.TabIndex = 42;
            this.comWifiDeleteNetwork.Text = "Delete Network";
            this.comWifiDeleteNetwork.Click += new System.EventHandler(this.comWifiDeleteNetwork_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comWifiSave);
            this.panel1.Controls.Add(this.comWifiCancel);
            this.panel1.Controls.Add(this.textWifiPassword);
            this.panel1.Controls.Add(this.textWifiSSID);
            this.panel1.Controls.Add(this.lblPassword);
            this.panel1.Controls.Add(this.lblSSID);
            this.panel1.Location = new System.Drawing.Point(349, 189);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(261, 202);
            this.panel1.Visible = false;
            // 
            // comWifiSave
            // 
            this.comWifiSave.Enabled = false;
            this.comWifiSave.Location = new System.Drawing.Point(135, 153);
            this.comWifiSave.Name = "comWifiSave";
            this.comWifiSave.Size = new System.Drawing.Size(107, 30);
            this.comWifiSave.TabIndex = 202;
            this.comWifiSave.Text = "Save";
            this.comWifiSave.Click += new System.EventHandler(this.comWifiSave_Click);
            // 
            // comWifiCancel
            // 
            this.comWifiCancel.Location = new System.Drawing.Point(18, 153);
            this.comWifiCancel.Name = "comWifiCancel";
            this.comWifiCancel.Size = new System.Drawing.Size(107, 30);
            this.comWifiCancel.TabIndex = 201;
            this.comWifiCancel.Text = "Cancel";
            this.comWifiCancel.Click += new System.EventHandler(this.comWifiCancel_Click);
            // 
            // textWifiPassword
            // 
            this.textWifiPassword.DP = 0;
            this.textWifiPassword.KType = 1;
            this.textWifiPassword.Location = new System.Drawing.Point(18, 108);
            this.textWifiPassword.MaxLen = 15;
            this.textWifiPassword.MaxValue = 0D;
            this.textWifiPassword.MinValue = 0D;
            this.textWifiPassword.Name = "textWifiPassword";
            this.textWifiPassword.PasswordChar = '*';
            this.textWifiPassword.Size = new System.Drawing.Size(224, 28);
            this.textWifiPassword.TabIndex = 198;
            // 
            // textWifiSSID
            // 
            this.textWifiSSID.DP = 0;
            this.textWifiSSID.KType = 1;
            this.textWifiSSID.Location = new System.Drawing.Point(18, 42);
            this.textWifiSSID.MaxLen = 15;
            this.textWifiSSID.MaxValue = 0D;
            this.textWifiSSID.MinValue = 0D;
            this.textWifiSSID.Name = "textWifiSSID";
            this.textWifiSSID.Size = new System.Drawing.Size(224, 28);
            this.textWifiSSID.TabIndex = 197;
            // 
            // comWifiAddNetwork
            // 
            this.comWifiAddNetwork.Location = new System.Drawing.Point(349, 153);
            this.comWifiAddNetwork.Name = "comWifiAddNetwork";
            this.comWifiAddNetwork.Size = new System.Drawing.Size(261, 30);
            this.comWifiAddNetwork.TabIndex = 41;
            this.comWifiAddNetwork.Text = "Add New Network";
            this.comWifiAddNetwork.Click += new System.EventHandler(this.comWifiAddNetwork_Click);
            // 
            // listNetworks
            // 
            listViewItem1.ImageIndex = 0;
            listViewItem1.Tag = "";
            listViewItem1.Text = "Malta";
            listViewItem2.ImageIndex = 1;
            listViewItem2.Tag = "PR100";
            listViewItem2.Text = "PR100";
            listViewItem3.ImageIndex = 2;
            listViewItem3.Text = "";
            listViewItem4.ImageIndex = 3;
            listViewItem4.Text = "";
            listViewItem5.ImageIndex = 4;
            listViewItem5.Text = "";
            listViewItem6.ImageIndex = 5;
            listViewItem6.Text = "";
            this.listNetworks.Items.Add(listViewItem1);
            this.listNetworks.Items.Add(listViewItem2);
            this.listNetworks.Items.Add(listViewItem3);
            this.listNetworks.Items.Add(listViewItem4);
            this.listNetworks.Items.Add(listViewItem5);
            this.listNetworks.Items.Add(listViewItem6);
            this.listNetworks.LargeImageList = this.imageList1;
            this.listNetworks.Location = new System.Drawing.Point(16, 25);
            this.listNetworks.Name = "listNetworks";
            this.listNetworks.Size = new System.Drawing.Size(314, 417);
            this.listNetworks.SmallImageList = this.imageList1;
            this.listNetworks.TabIndex = 46;
            this.listNetworks.View = System.Windows.Forms.View.Tile;
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(50, 50);
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 3000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lblWifiNetworks
            // 
            this.lblWifiNetworks.Location = new System.Drawing.Point(16, 2);
            this.lblWifiNetworks.Name = "lblWifiNetworks";
            this.lblWifiNetworks.Size = new System.Drawing.Size(314, 20);
            this.lblWifiNetworks.Text = "Networks:";
            // 
            // frmWifi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.lblWifiNetworks);
            this.Controls.Add(this.listNetworks);
            this.Controls.Add(this.lblWifiStatus);
            this.Controls.Add(this.lblWifiIP);
            this.Controls.Add(this.comClose);
            this.Controls.Add(this.comWifiConnect);
            this.Controls.Add(this.comWifiDeleteNetwork);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.comWifiAddNetwork);
            this.Name = "frmWifi";
            this.Text = "WIRELESS CONFIGURATION";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form2_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
