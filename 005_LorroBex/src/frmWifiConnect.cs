/*
 * A modal dialog takes an SSID and password and passes them to WifiUtil to replace the device's
 * wireless connection. ConnectWifiNetwork builds the form, sets its texts and shows it. On load
 * the fields are cleared and the label shows the address TNetwork returns for the named adapter.
 * Connect checks the input, deletes existing connections, then creates one named after the SSID,
 * and closes the dialog only if creation succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LorroBex
{
    public class frmWifiConnect : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private Button comWifiConnect;
        private Panel panel1;
        private ZalroVik.KeyTextButton textWifiPassword;
        private ZalroVik.KeyTextButton textWifiSSID;
        private Label lblPassword;
        private Label lblSSID;
        private Button comCancel;
        private Label lblIP;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.comWifiConnect = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textWifiPassword = new ZalroVik.KeyTextButton();
            this.textWifiSSID = new ZalroVik.KeyTextButton();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblSSID = new System.Windows.Forms.Label();
            this.comCancel = new System.Windows.Forms.Button();
            this.lblIP = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // comWifiConnect
            // 
            this.comWifiConnect.Location = new System.Drawing.Point(157, 223);
            this.comWifiConnect.Name = "comWifiConnect";
            this.comWifiConnect.Size = new System.Drawing.Size(121, 30);
            this.comWifiConnect.TabIndex = 45;
            this.comWifiConnect.Text = "Connect";
            this.comWifiConnect.Click += new System.EventHandler(this.comWifiConnect_Click_1);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.textWifiPassword);
            this.panel1.Controls.Add(this.textWifiSSID);
            this.panel1.Controls.Add(this.lblPassword);
            this.panel1.Controls.Add(this.lblSSID);
            this.panel1.Location = new System.Drawing.Point(17, 13);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(261, 161);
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
            this.textWifiSSID.MaxLen = 30;
            this.textWifiSSID.MaxValue = 0D;
            this.textWifiSSID.MinValue = 0D;
            this.textWifiSSID.Name = "textWifiSSID";
            this.textWifiSSID.Size = new System.Drawing.Size(224, 28);
            this.textWifiSSID.TabIndex = 197;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(22, 77);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(190, 20);
            this.lblPassword.Text = "Password";
            // 
            // lblSSID
            // 
            this.lblSSID.Location = new System.Drawing.Point(22, 11);
            this.lblSSID.Name = "lblSSID";
            this.lblSSID.Size = new System.Drawing.Size(190, 20);
            this.lblSSID.Text = "Network SSID";
            // 
            // comCancel
            // 
            this.comCancel.Location = new System.Drawing.Point(17, 223);
            this.comCancel.Name = "comCancel";
            this.comCancel.Size = new System.Drawing.Size(121, 30);
            this.comCancel.TabIndex = 47;
            this.comCancel.Text = "Cancel";
            this.comCancel.Click += new System.EventHandler(this.comCancel_Click);
            // 
            // lblIP
            // 
            this.lblIP.Location = new System.Drawing.Point(17, 186);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(190, 20);
            this.lblIP.Text = "0.0.0.0";
            // 
            // frmWifiConnect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(296, 270);
            this.Controls.Add(this.lblIP);
            this.Controls.Add(this.comCancel);
            this.Controls.Add(this.comWifiConnect);
            this.Controls.Add(this.panel1);
            this.Name = "frmWifiConnect";
            this.Text = "frmWifiConnect";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmWifiConnect_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public frmWifiConnect()
        {
            InitializeComponent();
        }

        void LoadLanguage()
        {
            this.Text = TUtils.Lang("KABLOSUZ AĞ", "WIRELESS NETWORK");
            comWifiConnect.Text = TUtils.Lang("Bağlan", "Connect");
            comCancel.Text = TUtils.Lang("İptal", "Cancel");
            lblSSID.Text = TUtils.Lang("SSID", "SSID");
            lblPassword.Text = TUtils.Lang("Şifre", "Password");
        }

        /// <summary>
        /// LoadLanguage runs before ShowDialog, so the texts are in place when the form appears;
        /// this call blocks until the dialog closes.
        /// </summary>
        public static void ConnectWifiNetwork()
        {
            frmWifiConnect frm = new frmWifiConnect();
            frm.LoadLanguage();
            frm.ShowDialog();
        }

        private void frmWifiConnect_Load(object sender, EventArgs e)
        {
            textWifiPassword.Text = "";
            textWifiSSID.Text = "";
            lblIP.Text = TNetwork.GetWifiIPAddress("NETRTWLANU1");
        }

        private void comWifiConnect_Click(object sender, EventArgs e)
        {
        }

        private void comWifiSave_Click(object sender, EventArgs e)
        {
        }

        private void comWifiCancel_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checks run in order, and each failure shows a message and returns: first an empty SSID,
        /// then a password shorter than 8 characters, so a 7-character key never reaches WifiUtil.
        /// </summary>
        private void comWifiConnect_Click_1(object sender, EventArgs e)
        {
            if (textWifiSSID.Text == "") {
                TUtils.Message(TUtils.Lang("Lütfen SSID giriniz", "Please enter SSID"));
                return;
            }
            if (textWifiPassword.Text.Length < 8) {
                TUtils.Message(TUtils.Lang("Lütfen 8 karekter uzunluğunda şifre giriniz", "Please enter a 8 character long password"));
                return;
            }

            // A failed delete is reported but does not stop the create step that follows.
            if (!WifiUtil.DeleteConnection()) {
                TUtils.Message(TUtils.Lang("Varolan bağlantılar silinemedi!", "Existing connections could not be removed!"));
            }

            // The connection name is the SSID followed by " Connection", so "Lab" becomes "Lab
            // Connection"; on failure the form stays open so the input can be corrected.
            if (WifiUtil.CreateConnection(textWifiSSID.Text + " Connection", textWifiSSID.Text, textWifiPassword.Text)) {
                TUtils.Message(TUtils.Lang("Bağlantı oluşturuldu", "Connection was succesfully created "));
                this.Close();
            }
            else {
                TUtils.Message(TUtils.Lang("Bağlantı oluşturulamadı!", "Connection could not be created!"));
            }
        }

        private void comCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
