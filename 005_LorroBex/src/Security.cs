/*
 * A Windows Forms dialog for editing the name, password and access rights of each user slot in
 * TDevMan.Param.Security.User, plus the device-wide HTTP/FTP password protection switch. The
 * constructor fills the option lists, applies the language texts (which also select slot 0), and
 * then runs LoadUser to copy that slot into the editors. Choosing another slot reloads the editors
 * through LoadUser. Save writes them back into the same TUser through SaveUser. Changing the
 * protection option asks for approval first: approval runs adjustProtection, and refusal restores
 * the stored value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroVik;

namespace LorroBex
{
    /// <summary>
	/// Summary description for Security.
	/// </summary>
	public class Security : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblPass;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Button comCancel;
		private System.Windows.Forms.Button comSave;
		private ZalroVik.KeyTextButton textName;
		internal ZalroVik.KeyTextButton textPass;
		private System.Windows.Forms.Label lblRights;
		internal ZalroVik.KeyTextButton chkDevice;
		private ZalroVik.KeyTextButton cmbUser;
		private System.Windows.Forms.Label lblDevice;
		private System.Windows.Forms.Label lblArchive;
		private System.Windows.Forms.Label lblDisplay;
		private System.Windows.Forms.Label lblChannel;
		private System.Windows.Forms.Label lblTest;
		internal ZalroVik.KeyTextButton chkArchive;
		internal ZalroVik.KeyTextButton chkDisplay;
		internal ZalroVik.KeyTextButton chkChannel;
		internal ZalroVik.KeyTextButton chkTest;
		internal ZalroVik.KeyTextButton textPassAgain;
		private System.Windows.Forms.Label lblPassAgain;
		private ZalroVik.KeyTextButton textPasswordProtection;
		private System.Windows.Forms.Label lblPasswordProtection;
		private TFormNavigator Nav;

		public static int CurrentUser = -1;				// -1 means Not Logged in
														// 0  means Manager
		public static bool FactoryEnabled = false;

		/// <summary>
		/// Any non-negative CurrentUser is used directly as an index into the User table, with no
		/// bounds check here.
		/// </summary>
		public static string CurrentUserName()
		{
			if (CurrentUser >=0)
				return TDevMan.Param.Security.User[CurrentUser].Name;
			else 
				return "";
		}

		private void LoadLanguage()
		{
			this.Text = TUtils.Lang("GÜVENLİK AYARLARI","SECURITY SETTINGS"); 
			lblUser.Text = TUtils.Lang("Kullanıcı","User"); 
			lblName.Text = TUtils.Lang("Adı","Name"); 
			lblPass.Text = TUtils.Lang("Şifre","Password"); 
			lblPassAgain.Text = TUtils.Lang("Şifre Tekrar","Re-enter Password");
			lblRights.Text = TUtils.Lang("ERİŞİM HAKLARI","ACCESS RIGHTS"); 
			lblTest.Text = TUtils.Lang("Donanım","Hardware"); 
			lblChannel.Text = TUtils.Lang("Kanal Ayarları","Channel Settings"); 
			lblDisplay.Text = TUtils.Lang("Grup Ayarları","Group Settings"); 
			lblDevice.Text = TUtils.Lang("Cihaz Bilgileri","Device Settings"); 
			lblArchive.Text = TUtils.Lang("Arşiv","Archive"); 

			lblPasswordProtection.Text = TUtils.Lang("HTTP/FTP Password Koruma","HTTP/FTP Password Protection"); 


			comSave.Text = TUtils.Lang("KAYDET","SAVE"); 
			comCancel.Text = TUtils.Lang("KAPAT","CLOSE");

            // Selecting slot 0 here means the LoadUser call that follows in the constructor shows
            // the admin entry first.
            cmbUser.Value = 0;
        }
		private void LoadKeyboardsAndOptions()
		{
            cmbUser.KType = KeyTextButton.TKeyType.KeyOptions;
            cmbUser.Options.Clear();
            cmbUser.Options.Add(TUtils.Lang("Admin","Admin"));
            // Slot 0 is Admin and i=1..5 adds "User 2" to "User 6", so there are six entries and
            // cmbUser.Value runs from 0 to 5, indexing the User table directly.
            for(int i=1;i<=5;i++)
                cmbUser.Options.Add(TUtils.Lang("Kullanıcı "+(i+1),"User "+(i+1)));

            // Each right gets a two-entry list, so its Value is 0 for OFF and 1 for ON; that
            // integer goes to GetAccess and SetAccess.
            chkDevice.KType = KeyTextButton.TKeyType.KeyOptions;
			chkDevice.Options.Clear();
			chkDevice.Options.Add(TUtils.Lang("OFF","OFF"));
			chkDevice.Options.Add(TUtils.Lang("ON","ON"));

			chkTest.KType = KeyTextButton.TKeyType.KeyOptions;
			chkTest.Options.Clear();
			chkTest.Options.Add(TUtils.Lang("OFF","OFF"));
			chkTest.Options.Add(TUtils.Lang("ON","ON"));

			chkChannel.KType = KeyTextButton.TKeyType.KeyOptions;
			chkChannel.Options.Clear();
			chkChannel.Options.Add(TUtils.Lang("OFF","OFF"));
			chkChannel.Options.Add(TUtils.Lang("ON","ON"));

			chkDisplay.KType = KeyTextButton.TKeyType.KeyOptions;
			chkDisplay.Options.Clear();
			chkDisplay.Options.Add(TUtils.Lang("OFF","OFF"));
			chkDisplay.Options.Add(TUtils.Lang("ON","ON"));

			chkArchive.KType = KeyTextButton.TKeyType.KeyOptions;
			chkArchive.Options.Clear();
			chkArchive.Options.Add(TUtils.Lang("OFF","OFF"));
			chkArchive.Options.Add(TUtils.Lang("ON","ON"));

			// The designer declares this control as KeyAlpha, and it is switched to an option list
			// here. Its index is later cast to TOnOff and compared with the stored enum as an int.
			textPasswordProtection.KType = KeyTextButton.TKeyType.KeyOptions;
			textPasswordProtection.Options.Clear();
			textPasswordProtection.Options.Add(TUtils.Lang("OFF","OFF"));
			textPasswordProtection.Options.Add(TUtils.Lang("ON","ON"));
		}
		/// <summary>
		/// The order matters. Options must exist before LoadLanguage sets cmbUser.Value and before
		/// LoadUser reads it, and the protection index is assigned only after its OFF/ON list is
		/// built.
		/// </summary>
		public Security()
		{
			InitializeComponent();
			LoadKeyboardsAndOptions();
			LoadLanguage();
			LoadUser();
			textPasswordProtection.Value = (int) TDevMan.Param.passwordProtection;

			Nav = new TFormNavigator();
			Nav.Init();
			Nav.SetMainForm(this);
		}
		private void LoadUser()
		{
			int iUser = cmbUser.Value;

			TUser User = TDevMan.Param.Security.User[iUser];

			textName.Text = User.Name;
			textPass.Text = User.Password;
			textPassAgain.Text = User.Password;
			// These limits replace the designer's 15: 12 characters for the name and 10 for each
			// password field.
			textName.MaxLen = 12;
			textPass.MaxLen = 10;
			textPassAgain.MaxLen = 10;


			// For the admin slot, every rights editor shows OFF and is disabled, and the early
			// return skips GetAccess entirely.
			if (iUser == 0)
			{
				chkDevice.Value		= 0;
				chkTest.Value		= 0;
				chkChannel.Value	= 0;
				chkDisplay.Value	= 0;
				chkArchive.Value	= 0;

				chkDevice.Enabled	= false;
				chkTest.Enabled		= false;
				chkChannel.Enabled	= false;
				chkDisplay.Enabled	= false;
				chkArchive.Enabled	= false;
				return;
			}

			chkDevice.Value		= User.GetAccess(TOperations.opDevice);
			chkTest.Value		= User.GetAccess(TOperations.opCalibration);
			chkChannel.Value	= User.GetAccess(TOperations.opChannel);
			chkDisplay.Value	= User.GetAccess(TOperations.opDisplay);
			chkArchive.Value	= User.GetAccess(TOperations.opArchiveConf);

			chkDevice.Enabled	= true;
			chkTest.Enabled		= true;
			chkChannel.Enabled	= true;
			chkDisplay.Enabled	= true;
			chkArchive.Enabled	= true;
		}

		private void SaveUser()
		{
			// A mismatch returns before any field is written, so the selected TUser stays
			// unchanged.
			if (textPass.Text != textPassAgain.Text)
			{
				TUtils.Message(TUtils.Lang("Şifreler uyuşmuyor","Passwords do not match"));
                return;
			}

			int iUser = cmbUser.Value;

			// Edits go straight into the TUser object held in TDevMan.Param. Nothing in this
			// method writes a file.
			TUser User = TDevMan.Param.Security.User[iUser];

			User.Name		= textName.Text;
			User.Password	= textPass.Text;

			// For slot 0, the disabled editors still hold 0 from LoadUser, so every right of the
			// admin is stored as 0.
			User.SetAccess(TOperations.opDevice,	chkDevice.Value);
			User.SetAccess(TOperations.opCalibration,	chkTest.Value);
			User.SetAccess(TOperations.opChannel,	chkChannel.Value);
			User.SetAccess(TOperations.opDisplay,	chkDisplay.Value);
			User.SetAccess(TOperations.opArchiveConf,	chkArchive.Value);

			// The admin password is also passed to TDevMan.AddUser under the fixed name "admin".
			if (iUser == 0)
				TDevMan.AddUser("admin",User.Password);
		}
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Security));
			this.lblUser = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.textPassAgain = new ZalroVik.KeyTextButton();
			this.lblPassAgain = new System.Windows.Forms.Label();
			this.chkArchive = new ZalroVik.KeyTextButton();
			this.chkDisplay = new ZalroVik.KeyTextButton();
			this.chkChannel = new ZalroVik.KeyTextButton();
			this.chkTest = new ZalroVik.KeyTextButton();
			this.lblArchive = new System.Windows.Forms.Label();
			this.lblDisplay = new System.Windows.Forms.Label();
			this.lblChannel = new System.Windows.Forms.Label();
			this.lblTest = new System.Windows.Forms.Label();
			this.lblDevice = new System.Windows.Forms.Label();
			this.chkDevice = new ZalroVik.KeyTextButton();
			this.lblRights = new System.Windows.Forms.Label();
			this.textPass = new ZalroVik.KeyTextButton();
			this.textName = new ZalroVik.KeyTextButton();
			this.lblPass = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.comCancel = new System.Windows.Forms.Button();
			this.comSave = new System.Windows.Forms.Button();
			this.cmbUser = new ZalroVik.KeyTextButton();
			this.textPasswordProtection = new ZalroVik.KeyTextButton();
			this.lblPasswordProtection = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblUser
			// 
			resources.ApplyResources(this.lblUser, "lblUser");
			this.lblUser.Name = "lblUser";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.textPassAgain);
			this.panel1.Controls.Add(this.lblPassAgain);
			this.panel1.Controls.Add(this.chkArchive);
			this.panel1.Controls.Add(this.chkDisplay);
			this.panel1.Controls.Add(this.chkChannel);
			this.panel1.Controls.Add(this.chkTest);
			this.panel1.Controls.Add(this.lblArchive);
			this.panel1.Controls.Add(this.lblDisplay);
			this.panel1.Controls.Add(this.lblChannel);
			this.panel1.Controls.Add(this.lblTest);
			this.panel1.Controls.Add(this.lblDevice);
			this.panel1.Controls.Add(this.chkDevice);
			this.panel1.Controls.Add(this.lblRights);
			this.panel1.Controls.Add(this.textPass);
			this.panel1.Controls.Add(this.textName);
			this.panel1.Controls.Add(this.lblPass);
			this.panel1.Controls.Add(this.lblName);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// textPassAgain
			// 
			this.textPassAgain.DP = 0;
			this.textPassAgain.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			resources.ApplyResources(this.textPassAgain, "textPassAgain");
			this.textPassAgain.MaxLen = 15;
			this.textPassAgain.MaxValue = 0;
			this.textPassAgain.MinValue = 0;
			this.textPassAgain.Name = "textPassAgain";
			this.textPassAgain.PasswordChar = '*';
			// 
			// lblPassAgain
			// 
			resources.ApplyResources(this.lblPassAgain, "lblPassAgain");
			this.lblPassAgain.Name = "lblPassAgain";
			// 
			// chkArchive
			// 
			this.chkArchive.DP = 0;
			this.chkArchive.KType = ZalroVik.KeyTextButton.TKeyType.KeyOptions;
			resources.ApplyResources(this.chkArchive, "chkArchive");
			this.chkArchive.MaxLen = 15;
			this.chkArchive.MaxValue = 0;
			this.chkArchive.MinValue = 0;
			this.chkArchive.Name = "chkArchive";
			this.chkArchive.PasswordChar = '\0';
			// 
			// chkDisplay
			// 
			this.chkDisplay.DP = 0;
			this.chkDisplay.KType = ZalroVik.KeyTextButton.TKeyType.KeyOptions;
			resources.ApplyResources(this.chkDisplay, "chkDisplay");
			this.chkDisplay.MaxLen = 15;
			this.chkDisplay.MaxValue = 0;
			this.chkDisplay.MinValue = 0;
			this.chkDisplay.Name = "chkDisplay";
			this.chkDisplay.PasswordChar = '\0';
			// 
			// chkChannel
			// 
			this.chkChannel.DP = 0;
			this.chkChannel.KType = ZalroVik.KeyTextButton.TKeyType.KeyOptions;
			resources.ApplyResources(this.chkChannel, "chkChannel");
			this.chkChannel.MaxLen = 15;
			this.chkChannel.MaxValue = 0;
			this.chkChannel.MinValue = 0;
			this.chkChannel.Name = "chkChannel";
			this.chkChannel.PasswordChar = '\0';
			this.chkChannel.Click += new System.EventHandler(this.chkChannel_Click);
			// 
			// chkTest
			// 
			this.chkTest.DP = 0;
			this.chkTest.KType = ZalroVik.KeyTextButton.TKeyType.KeyOptions;
			resources.ApplyResources(this.chkTest, "chkTest");
			this.chkTest.MaxLen = 15;
			this.chkTest.MaxValue = 0;
			this.chkTest.MinValue = 0;
			this.chkTest.Name = "chkTest";
			this.chkTest.PasswordChar = '\0';
			// 
			// lblArchive
			// 
			resources.ApplyResources(this.lblArchive, "lblArchive");
			this.lblArchive.Name = "lblArchive";
			// 
			// lblDisplay
			// 
			resources.ApplyResources(this.lblDisplay, "lblDisplay");
			this.lblDisplay.Name = "lblDisplay";
			// 
			// lblChannel
			// 
			resources.ApplyResources(this.lblChannel, "lblChannel");
			this.lblChannel.Name = "lblChannel";
			// 
			// lblTest
			// 
			resources.ApplyResources(this.lblTest, "lblTest");
			this.lblTest.Name = "lblTest";
			// 
			// lblDevice
			// 
			resources.ApplyResources(this.lblDevice, "lblDevice");
			this.lblDevice.Name = "lblDevice";
			// 
			// chkDevice
			// 
			this.chkDevice.DP = 0;
			this.chkDevice.KType = ZalroVik.KeyTextButton.TKeyType.KeyOptions;
			resources.ApplyResources(this.chkDevice, "chkDevice");
			this.chkDevice.MaxLen = 15;
			this.chkDevice.MaxValue = 0;
			this.chkDevice.MinValue = 0;
			this.chkDevice.Name = "chkDevice";
			this.chkDevice.PasswordChar = '\0';
			// 
			// lblRights
			// 
			resources.ApplyResources(this.lblRights, "lblRights");
			this.lblRights.Name = "lblRights";
			// 
			// textPass
			// 
			this.textPass.DP = 0;
			this.textPass.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			resources.ApplyResources(this.textPass, "textPass");
			this.textPass.MaxLen = 15;
			this.textPass.MaxValue = 0;
			this.textPass.MinValue = 0;
			this.textPass.Name = "textPass";
			this.textPass.PasswordChar = '*';
			// 
			// textName
			// 
			this.textName.DP = 0;
			this.textName.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			resources.ApplyResources(this.textName, "textName");
			this.textName.MaxLen = 15;
			this.textName.MaxValue = 0;
			this.textName.MinValue = 0;
			this.textName.Name = "textName";
			// 
			// lblPass
			// 
			resources.ApplyResources(this.lblPass, "lblPass");
			this.lblPass.Name = "lblPass";
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, "lblName");
			this.lblName.Name = "lblName";
			// 
			// comCancel
			// 
			resources.ApplyResources(this.comCancel, "comCancel");
			this.comCancel.Name = "comCancel";
			this.comCancel.Click += new System.EventHandler(this.comCancel_Click);
			// 
			// comSave
			// 
			resources.ApplyResources(this.comSave, "comSave");
			this.comSave.Name = "comSave";
			this.comSave.Click += new System.EventHandler(this.comSave_Click);
			// 
			// cmbUser
			// 
			this.cmbUser.DP = 0;
			this.cmbUser.KType = ZalroVik.KeyTextButton.TKeyType.KeyOptions;
			resources.ApplyResources(this.cmbUser, "cmbUser");
			this.cmbUser.MaxLen = 15;
			this.cmbUser.MaxValue = 0;
			this.cmbUser.MinValue = 0;
			this.cmbUser.Name = "cmbUser";
			this.cmbUser.SelectionEvent += new System.EventHandler(this.cmbUser_SelectedIndexChanged);
			// 
			// textPasswordProtection
			// 
			this.textPasswordProtection.DP = 0;
			this.textPasswordProtection.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			resources.ApplyResources(this.textPasswordProtection, "textPasswordProtection");
			this.textPasswordProtection.MaxLen = 15;
			this.textPasswordProtection.MaxValue = 0;
			this.textPasswordProtection.MinValue = 0;
			this.textPasswordProtection.Name = "textPasswordProtection";
			this.textPasswordProtection.SelectionEvent += new System.EventHandler(this.textPasswordProtection_SelectionEvent);
			// 
			// lblPasswordProtection
			// 
			resources.ApplyResources(this.lblPasswordProtection, "lblPasswordProtection");
			this.lblPasswordProtection.Name = "lblPasswordProtection";
			// 
			// Security
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.ControlBox = false;
			this.Controls.Add(this.textPasswordProtection);
			this.Controls.Add(this.lblPasswordProtection);
			this.Controls.Add(this.cmbUser);
			this.Controls.Add(this.comCancel);
			this.Controls.Add(this.comSave);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lblUser);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Security";
			this.TopMost = true;
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Releases the designer container when disposing explicitly, then lets the base form
		/// release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void comSave_Click(object sender, System.EventArgs e)
		{
			SaveUser();
		}

		public void adjustProtection()
		{
			// The new setting is written to file before it is applied, so it is stored even if the
			// enable or disable call below throws.
			TDevMan.Param.passwordProtection = (ZalroVik.TOnOff)textPasswordProtection.Value;
			TDevMan.Param.WriteToFileXXX();

			// Any exception from the switch is logged and swallowed, so the dialog stays open and
			// the saved setting is kept.
			try
			{
				if (TDevMan.Param.passwordProtection == ZalroVik.TOnOff.opON)
					TDevMan.EnablePasswordProtection();
				else
					TDevMan.DisbablePasswordProtection();
			}
			catch (Exception E)
			{
				// A host other than the device may refuse the system registry keys of the protection.
				ZalroVik.TRecorder.AddRecorderExceptionToLog("Security.adjustProtection", E);
			}
		}

		private void cmbUser_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Reloading discards any unsaved edits made to the previously selected slot.
			LoadUser();
		}

		private void comCancel_Click(object sender, System.EventArgs e)
		{
			// Closing does not save. Changes already applied by SaveUser remain in the TUser
			// objects.
			this.Close();
		}

		private void chkChannel_Click(object sender, System.EventArgs e)
		{
		
		}

		private void textPasswordProtection_SelectionEvent(object sender, System.EventArgs e)
		{
			// Nothing happens when the chosen option already equals the stored value, so
			// re-selecting the current state asks no question.
			if ((int)TDevMan.Param.passwordProtection != textPasswordProtection.Value)
			{

				if (TUtils.Approval(TUtils.Lang("Bu değişiklik cihazın kapanıp açılmasını gerektirir. Onaylıyor musunuz?","Changing this setting requires your device to restart. Do you approve?")))
					adjustProtection();
				else
					textPasswordProtection.Value = (int)TDevMan.Param.passwordProtection;
			}
		}
	}
}
