/*
 * Edits the email settings held in TDevMan.Param.EMail through a four-tab form of KeyTextButton
 * fields. Callers construct the form and then call Init, which first reshapes the fields and sets
 * their captions through LoadLanguage, then copies the current settings into them through Load.
 * Pressing SAVE runs Save, which writes every field back into the same TEMail in one pass. CLOSE
 * only closes the form. Load and Save use the same fixed mapping: four recipients at indices 0 to
 * 3 and eight event sources at indices 0 to 7.
 */
using System;
using System.Windows.Forms;
using ZalroVik;

namespace LorroBex
{
    public partial class frmEMail : Form
    {
        public frmEMail()
        {
            InitializeComponent();
        }

        /// <summary>
        /// LoadLanguage runs before Load so that every field has its final kind, limits and option
        /// list before a value is put into it. The designer leaves all fields as KeyAlpha with
        /// MaxLen 15, while LoadLanguage raises text limits to 50, makes the port numeric and turns
        /// SSL and the event flags into OFF/ON choices.
        /// </summary>
        public void Init()
        {
            LoadLanguage();
            Load();
        }

        void Load()
        {
            // Reads the settings field by field. The fixed indices require Recipients to hold at
            // least four entries and Events at least eight, or the indexing fails before the form
            // is filled.
            TEMail Mail = TDevMan.Param.EMail;

            this.textServerName.Text = Mail.ServerName;
            // The port goes through NumValue rather than Text because LoadLanguage makes this
            // field numeric with a range of 0 to 65000.
            this.textPort.NumValue = Mail.PortNo;
            // TOnOff is cast to int and used as the option value. The two options added in
            // LoadLanguage are "OFF" first and "ON" second, so the enum's numeric values line up
            // with those positions. Save casts the value back the same way.
            this.textSSL.Value = (int)Mail.SSL;
            this.textUserName.Text = Mail.UserName;
            this.textPassword.Text = Mail.Password;
            this.textRecipient1.Text = Mail.Recipients[0];
            this.textRecipient2.Text = Mail.Recipients[1];
            this.textRecipient3.Text = Mail.Recipients[2];
            this.textRecipient4.Text = Mail.Recipients[3];
            // Source fields carry their selection in Source instead of Text, and each one is
            // copied to the Events slot with the same number minus one, so textSource1 maps to
            // Events[0].
            this.textSource1.Source = Mail.Events[0];
            this.textSource2.Source = Mail.Events[1];
            this.textSource3.Source = Mail.Events[2];
            this.textSource4.Source = Mail.Events[3];
            this.textSource5.Source = Mail.Events[4];
            this.textSource6.Source = Mail.Events[5];
            this.textSource7.Source = Mail.Events[6];
            this.textSource8.Source = Mail.Events[7];
            this.textAlarm.Value = (int)Mail.OnNewAlarm;
            this.textILog.Value = (int)Mail.OnNewILog;
            this.textOLog.Value = (int)Mail.OnNewOLog;
            this.textDLog.Value = (int)Mail.OnNewDLog;
        }

        void Save()
        {
            // Mirrors Load line for line. Each field is assigned straight from its control without
            // any checks beyond the limits the controls were given in LoadLanguage.
            TEMail Mail = TDevMan.Param.EMail;

            Mail.ServerName = this.textServerName.Text;
            // If NumValue carries a fraction, the int cast drops it, so 25.9 would be stored as
            // 25.
            Mail.PortNo = (int)this.textPort.NumValue;
            Mail.SSL = (TOnOff)this.textSSL.Value;
            Mail.UserName = this.textUserName.Text;
            Mail.Password = this.textPassword.Text;
            Mail.Recipients[0] = this.textRecipient1.Text;
            Mail.Recipients[1] = this.textRecipient2.Text;
            Mail.Recipients[2] = this.textRecipient3.Text;
            Mail.Recipients[3] = this.textRecipient4.Text;
            Mail.Events[0] = this.textSource1.Source;
            Mail.Events[1] = this.textSource2.Source;
            Mail.Events[2] = this.textSource3.Source;
            Mail.Events[3] = this.textSource4.Source;
            Mail.Events[4] = this.textSource5.Source;
            Mail.Events[5] = this.textSource6.Source;
            Mail.Events[6] = this.textSource7.Source;
            Mail.Events[7] = this.textSource8.Source;
            Mail.OnNewAlarm = (TOnOff)this.textAlarm.Value;
            Mail.OnNewILog = (TOnOff)this.textILog.Value;
            Mail.OnNewOLog = (TOnOff)this.textOLog.Value;
            Mail.OnNewDLog = (TOnOff)this.textDLog.Value;
        }
        
        /// <summary>
        /// Each TUtils.Lang call receives a Turkish and an English wording of the same caption, and
        /// the returned text replaces the designer's caption. The method also overrides the
        /// designer's field setup, so any change to a field's kind or length belongs here and not
        /// in the designer file.
        /// </summary>
        void LoadLanguage()
        {
            this.Text = TUtils.Lang("E-MAIL", "E-MAIL");
            this.tabServer.Text = TUtils.Lang("Sunucu", "Server");
            this.lblServer.Text = TUtils.Lang("Sunucu", "Server");
            this.textServerName.KType = KeyTextButton.TKeyType.KeyAlpha;
            this.textServerName.MaxLen = 50;
            this.lblPort.Text = TUtils.Lang("Port", "Port");
            this.textPort.KType = KeyTextButton.TKeyType.KeyNumeric;
            this.textPort.MinValue = 0;
            this.textPort.MaxValue = 65000;
            this.lblSSL.Text = TUtils.Lang("SSL", "SSL");
            this.textSSL.KType = KeyTextButton.TKeyType.KeyOptions;
            // Clearing first keeps the list at exactly OFF and ON even if Init, and with it this
            // method, runs more than once on the same form.
            this.textSSL.Options.Clear();
            this.textSSL.Options.Add("OFF");
            this.textSSL.Options.Add("ON");
            this.lblUserName.Text = TUtils.Lang("Kullanıcı", "User");
            this.textUserName.KType = KeyTextButton.TKeyType.KeyAlpha;
            this.textUserName.MaxLen = 50;
            this.lblPassword.Text = TUtils.Lang("Şifre", "Password");
            this.textPassword.KType = KeyTextButton.TKeyType.KeyAlpha;
            this.textPassword.PasswordChar = '*';
            // The password allows 50 characters, like the server, user and recipient fields.
            this.textPassword.MaxLen = 50;
            this.tabRecipients.Text = TUtils.Lang("Alıcılar", "Recipients");
            this.lblRecipient1.Text = TUtils.Lang("Alıcı 1", "Recipient 1");
            this.textRecipient1.KType = KeyTextButton.TKeyType.KeyAlpha;
            this.textRecipient1.MaxLen = 50;
            this.lblRecipient2.Text = TUtils.Lang("Alıcı 2", "Recipient 2");
            this.textRecipient2.KType = KeyTextButton.TKeyType.KeyAlpha;
            this.textRecipient2.MaxLen = 50;
            this.lblRecipient3.Text = TUtils.Lang("Alıcı 3", "Recipient 3");
            this.textRecipient3.KType = KeyTextButton.TKeyType.KeyAlpha;
            this.textRecipient3.MaxLen = 50;
            this.lblRecipient4.Text = TUtils.Lang("Alıcı 4", "Recipient 4");
            this.textRecipient4.KType = KeyTextButton.TKeyType.KeyAlpha;
            this.textRecipient4.MaxLen = 50;
            this.tabSources.Text = TUtils.Lang("Kaynaklar", "Sources");
            this.lblSource1.Text = TUtils.Lang("Kaynak 1", "Source 1");
            // KeySource turns the field into a source picker. DA, IO and Rec are set identically
            // on all eight source fields and define which sources the picker offers.
            this.textSource1.KType = KeyTextButton.TKeyType.KeySource;
            this.textSource1.DA = TDAType.srcANALOG;
            this.textSource1.IO = TIOType.srcIOANY;
            this.textSource1.Rec = TRecordStatus.recANY;
            this.lblSource2.Text = TUtils.Lang("Kaynak 2", "Source 2");
            this.textSource2.KType = KeyTextButton.TKeyType.KeySource;
            this.textSource2.DA = TDAType.srcANALOG;
            this.textSource2.IO = TIOType.srcIOANY;
            this.textSource2.Rec = TRecordStatus.recANY;
            this.lblSource3.Text = TUtils.Lang("Kaynak 3", "Source 3");
            this.textSource3.KType = KeyTextButton.TKeyType.KeySource;
            this.textSource3.DA = TDAType.srcANALOG;
            this.textSource3.IO = TIOType.srcIOANY;
            this.textSource3.Rec = TRecordStatus.recANY;
            this.lblSource4.Text = TUtils.Lang("Kaynak 4", "Source 4");
            this.textSource4.KType = KeyTextButton.TKeyType.KeySource;
            this.textSource4.DA = TDAType.srcANALOG;
            this.textSource4.IO = TIOType.srcIOANY;
            this.textSource4.Rec = TRecordStatus.recANY;
            this.lblSource5.Text = TUtils.Lang("Kaynak 5", "Source 5");
            this.textSource5.KType = KeyTextButton.TKeyType.KeySource;
            this.textSource5.DA = TDAType.srcANALOG;
            this.textSource5.IO = TIOType.srcIOANY;
            this.textSource5.Rec = TRecordStatus.recANY;
            this.lblSource6.Text = TUtils.Lang("Kaynak 6", "Source 6");
            this.textSource6.KType = KeyTextButton.TKeyType.KeySource;
            this.textSource6.DA = TDAType.srcANALOG;
            this.textSource6.IO = TIOType.srcIOANY;
            this.textSource6.Rec = TRecordStatus.recANY;
            this.lblSource7.Text = TUtils.Lang("Kaynak 7", "Source 7");
            this.textSource7.KType = KeyTextButton.TKeyType.KeySource;
            this.textSource7.DA = TDAType.srcANALOG;
            this.textSource7.IO = TIOType.srcIOANY;
            this.textSource7.Rec = TRecordStatus.recANY;
            this.lblSource8.Text = TUtils.Lang("Kaynak 8", "Source 8");
            this.textSource8.KType = KeyTextButton.TKeyType.KeySource;
            this.textSource8.DA = TDAType.srcANALOG;
            this.textSource8.IO = TIOType.srcIOANY;
            this.textSource8.Rec = TRecordStatus.recANY;
            this.tabEvents.Text = TUtils.Lang("Olaylar", "Events");
            this.lblAlarm.Text = TUtils.Lang("Yeni Alarm", "On New Alarm");
            this.textAlarm.KType = KeyTextButton.TKeyType.KeyOptions;
            this.textAlarm.Options.Clear();
            this.textAlarm.Options.Add("OFF");
            this.textAlarm.Options.Add("ON");
            this.lblILog.Text = TUtils.Lang("Yeni Cihaz Log", "On New Instrument Log");
            this.textILog.KType = KeyTextButton.TKeyType.KeyOptions;
            this.textILog.Options.Clear();
            this.textILog.Options.Add("OFF");
            this.textILog.Options.Add("ON");
            this.lblOLog.Text = TUtils.Lang("Yeni Operatör Log", "On New Operator Log");
            this.textOLog.KType = KeyTextButton.TKeyType.KeyOptions;
            this.textOLog.Options.Clear();
            this.textOLog.Options.Add("OFF");
            this.textOLog.Options.Add("ON");
            // This replaces the designer caption "On New Digital Input Log" at runtime, so the
            // designer text is never what the user sees.
            this.lblDLog.Text = TUtils.Lang("Yeni Sayısal Log", "On New Digital Log");
            this.textDLog.KType = KeyTextButton.TKeyType.KeyOptions;
            this.textDLog.Options.Clear();
            this.textDLog.Options.Add("OFF");
            this.textDLog.Options.Add("ON");
            this.comSave.Text = TUtils.Lang("KAYDET", "SAVE");
            this.comCancel.Text = TUtils.Lang("KAPAT", "CLOSE");
        }

        /// <summary>
        /// This handler and the three empty handlers below are subscribed in InitializeComponent.
        /// Deleting one of them also requires deleting its subscription there, or the form no
        /// longer compiles.
        /// </summary>
        private void label3_ParentChanged(object sender, EventArgs e)
        {

        }

        private void keyTextButton3_Click(object sender, EventArgs e)
        {

        }

        private void label1_ParentChanged(object sender, EventArgs e)
        {

        }

        private void tabPage1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Closing does not call Save, so edits made since the last SAVE stay only in the controls
        /// and are lost with the form. The designer turns off ControlBox, which makes this button
        /// the form's own way to dismiss it.
        /// </summary>
        private void comCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void comSave_Click(object sender, EventArgs e)
        {
            // Saving leaves the form open, so the user can keep editing and save again before
            // pressing CLOSE.
            Save();
        }
    }
}
