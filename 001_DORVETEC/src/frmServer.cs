/*
 * Lets the user choose between server and normal working mode and set a server data folder, both
 * read from and written to TDevMan.GeneralParam. The constructor rebuilds the mode list in the
 * current language before LoadData selects the stored mode, because the list position is cast
 * directly to and from TWorkingMode. SAVE asks for approval and copies the choices into the
 * parameters. It writes them to file only if that copy succeeds, and the new settings take effect
 * after a restart.
 */
using System;
using System.Windows.Forms;

namespace DORVETEC
{
    public partial class frmServer : Form
    {
        public int Tab = 0;

        public frmServer()
        {
            InitializeComponent();
            LoadLanguage();
            LoadData();
        }

        private void LoadData()
        {
            TGeneralParam General = TDevMan.GeneralParam;

            textServer.Text = General.ServerPath;
            // WorkingMode must be 0 (server) or 1 (normal), the two items LoadLanguage adds; any
            // other value makes SelectedIndex throw.
            cmbMode.SelectedIndex = (int)General.WorkingMode;
            // Called directly so the path box and browse button match the loaded mode.
            cmbMode_SelectedIndexChanged(null, null);
        }

        private bool SaveData()
        {
            TGeneralParam General = TDevMan.GeneralParam;
            try
            {
                General.ServerPath = textServer.Text;
                General.WorkingMode = (TWorkingMode)cmbMode.SelectedIndex;
                TUtils.Message(TUtils.Lang("Değişiklikler aktif olması icin programı kapatıp yeniden baslatıniz?", "Please terminate and restart the software in order to activate new settings"));
                return true;
            }
            catch (Exception ex)
            {
                // A failure is logged and reported as false, so button1_Click skips writing the
                // file.
                TLogs.SQLLog.AddILog("Options::SaveData", "Data format hatası : " + ex.Message);
                return false;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {

            if (TUtils.Approval("Değişiklikler kaydedilecek , emin misiniz?"))
            {
                if (SaveData())
                {
                    TDevMan.GeneralParam.WriteToFile<TGeneralParam>();
                }
            }
        }

        private void LoadLanguage()
        {
            Text = TUtils.Lang("ÇALIŞMA MODU", "INSTANCE MODE");
            lblInstance.Text = TUtils.Lang("Mode", "Instance");
            lblServer.Text = TUtils.Lang("Sunucu Yolu", "Server Path");
            // The English variant is empty, and the designer keeps this box hidden.
            textBox1.Text = TUtils.Lang("Kayıt cihazlarına birden fazla 'DATA EXPLOLERER PRO' yazılımının \r\n            'Sunucu' modu ile bağlantı kurması cihazların çalışma performansını \r\n             olumsuz etkileyebilir. Bu nedenle birden fazla bilgisayardan izleme\r\n             yapılacak ise sacede bir bilgisayar 'Sunucu' modunda çalışmalı diğerleri\r\n            bu bilgisayar üzerinden verilere ulaşmalıdır. Bu işlem için Çalışma Modu \r\n            'Normal' olarak ayarlanır ve 'Sunucu Yolu' bölümüne 'Çalışma Modu' \r\n            'Sunucu' olarak ayarlanan bilgisayarın veri klasörü atanmalıdır.\r\n            Veri klasörünün atanabilmesi için daha önce Sunucu üzerinden paylaştırılmış\r\n            olmalıdır. Sunucu bilgisayarda veri klasörü 'Belgelerim\\Quarerix\\DATAEXPLORERPRO' yolundadır. \r\n            Bu klasörü paylaşıma açmak için klasöre ulaşılarak paylaşım ayarları yapılmalıdır.",
                "");
            
            cmbMode.Items.Clear();
            cmbMode.Items.Add(TUtils.Lang("SUNUCU", "SERVER"));
            cmbMode.Items.Add(TUtils.Lang("NORMAL", "NORMAL"));

            comSave.Text = TUtils.Lang("KAYDET", "SAVE");
            comClose.Text = TUtils.Lang("KAPAT", "CLOSE");
        }

        private void button3_Click(object sender, EventArgs e)
        {
            if (Open.ShowDialog() == DialogResult.OK)
            {
                textServer.Text = Open.SelectedPath;
            } 
        }

        private void cmbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only normal mode (index 1) lets the user type or browse for a server path; server
            // mode disables both.
            textServer.Enabled = (cmbMode.SelectedIndex == 1);
            button3.Enabled = (cmbMode.SelectedIndex == 1);
        }
    }
}
