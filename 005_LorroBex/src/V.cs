/*
 * Provides an editing form for one entry of TDevMan.Param.PID at a time, chosen by the index in
 * cmbPIDSource. After construction, Init fills captions and option lists, copies the chosen entry
 * into the editor controls, and then sets each editor's input type and limits. The selection event
 * on cmbPIDSource reloads the editors from the newly chosen entry. The selection event on most
 * other editors re-applies enabled states and recomputes limits. Save copies the editor values
 * back into the entry at the current index.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using ZalroVik;

namespace LorroBex
{
	public class V : System.Windows.Forms.Form
	{
      private IContainer components;

		/// <summary>
		/// The constructor only builds the controls. Captions, option lists, loaded values and
		/// input limits keep their designer defaults until Init is called.
		/// </summary>
		public V()
		{
			InitializeComponent();
		}

		//make form load
      public void Init()
      {
         // Order matters. LoadOptions fills the set-type and control-form lists and sets
         // cmbPIDSource.Value to 0 before LoadData reads that index and assigns option values.
         // LoadKeyboards runs last so its cross-linked min/max limits use the loaded values.
         LoadLanguage();
         LoadOptions();
			LoadData();
			LoadKeyboards();
      }

		//make form load
		private void LoadOptions()
		{
         // The option position becomes Value: 0 is internal and 1 is external. ChangeView tests
         // these numbers, and SaveData casts them to TPIDSetType.
         textSetType.KType = 3; //options
         textSetType.Options.Clear();
         textSetType.Options.Add(TUtils.Lang("INTERNAL", "INTERNAL"));
         textSetType.Options.Add(TUtils.Lang("EXTERNAL", "EXTERNAL"));

			textControlForm.KType = 3; //options
			textControlForm.Options.Clear();
			// The position in this list is what LoadData and SaveData cast to and from
			// TControlForm, so reordering these entries changes the stored value.
			textControlForm.Options.Add(TUtils.Lang("FORWARD", "FORWARD"));
			textControlForm.Options.Add(TUtils.Lang("REVERSE", "REVERSE"));

			cmbPIDSource.KType = 3; //options
			cmbPIDSource.Options.Clear();
			// Sixteen entries give indices 0 to 15, and each index is used directly into
			// TDevMan.Param.PID by LoadData, LoadKeyboards and SaveData.
			for(int i = 0; i < 16; i++)
			{
				cmbPIDSource.Options.Add(TUtils.Lang("KAYNAK-" + (i + 1).ToString() , "SOURCE-" + (i + 1).ToString()));		
			}
			// Each call to LoadOptions puts the selection back on the first entry.
			cmbPIDSource.Value = 0;
		}

		//tüm keyleri ayarla
		private void LoadKeyboards()
		{
			//source index
			int pidSourceIndex = cmbPIDSource.Value;

			//source
			TPIDSource pidSource = TDevMan.Param.PID[pidSourceIndex];

         textName.KType = 1; //text
         textName.MaxLen = 12;

         textDescription.KType = 1; //text
         textDescription.MaxLen = 50;

         textInputSource.KType = 2; //source
         textInputSource.IO = TIOType.srcIOANY;
         textInputSource.DA = (TDAType) 1;
         textInputSource.Rec = TRecordStatus.recANY;

         textProportional.KType = 0; //num
         textProportional.MinValue = -9999;
         textProportional.MaxValue = 9999;
			textProportional.DP = 3;

         textIntegral.KType = 0; //num
         textIntegral.MinValue = 0;
         textIntegral.MaxValue = 9999;
         textIntegral.DP = 0;

         textDerivative.KType = 0; //num
         textDerivative.MinValue = 0;
         textDerivative.MaxValue = 9999;
			textDerivative.DP = 0;

         textSetSource.KType = 2; //source
         textSetSource.IO = TIOType.srcIOANY;
         textSetSource.DA = (TDAType) 1;
         textSetSource.Rec = TRecordStatus.recANY;

			textMinSet.KType = 0; //num
         textMinSet.MinValue = -9999;
         // Min and max set limit each other through their current values. For example, with min 10
         // and max 50, min accepts -9999 to 50 and max accepts 10 to 9999. These limits are read
         // only once per call, so they stay current only because selection events call this method
         // again.
         textMinSet.MaxValue = textMaxSet.NumValue;
			// Both set limits take their decimal places from the selected entry's IDP(), so they
			// change when a different entry is selected.
			textMinSet.DP = pidSource.IDP();

         textMaxSet.KType = 0; //num
         textMaxSet.MinValue = textMinSet.NumValue;
         textMaxSet.MaxValue = 9999;
			textMaxSet.DP = pidSource.IDP();

			textMinOut.KType = 0; //num
			textMinOut.MinValue = 0;
         // The output limits work the same way within 0 to 100 with one decimal place. For
         // example, with min 20 and max 80, min accepts 0 to 80 and max accepts 20 to 100.
         textMinOut.MaxValue = textMaxOut.NumValue;
			textMinOut.DP = 1;

			textMaxOut.KType = 0; //num
         textMaxOut.MinValue = textMinOut.NumValue;
         textMaxOut.MaxValue = 100;
			textMaxOut.DP = 1;

			textCycleTime.KType = 0; //num
			textCycleTime.MinValue = 1;
			textCycleTime.MaxValue = 120;
			textCycleTime.DP = 0;

			textManuelReset.KType = 0; //num
			textManuelReset.MinValue = 0;
			textManuelReset.MaxValue = 100;
			textManuelReset.DP = 1;
      }

		//tüm labellere dil yükle
		private void LoadLanguage()
      {
         this.Text = TUtils.Lang("PID KONTROL KANALLARI", "PID CONTROL CHANNELS");
         lblPIDSource.Text = TUtils.Lang("PID Kaynağı", "PID Source");
			lblName.Text = TUtils.Lang("Adı", "Name");
         lblDescription.Text = TUtils.Lang("Tanım", "Description");
         lblInputSource.Text = TUtils.Lang("Giriş Kaynağı", "Input Source");
         lblProportional.Text = TUtils.Lang("Oransal Band", "Proportional Band");
         lblIntegral.Text = TUtils.Lang("İntegral Zamanı", "Integral Time");
         lblDerivative.Text = TUtils.Lang("Türev Zamanı", "Derivative Time");
         lblSetType.Text = TUtils.Lang("Set Tipi", "Set Type");
         lblSetSource.Text = TUtils.Lang("Set Kaynağı", "Set Source");
         lblMinSet.Text = TUtils.Lang("Min. Set", "Min. Set");
         lblMaxSet.Text = TUtils.Lang("Maks. Set", "Max. Set");
			lblMinOut.Text = TUtils.Lang("Min. Çıkış", "Min. Out");
			lblMaxOut.Text = TUtils.Lang("Maks. Çıkış", "Max. Out");
			lblCycleTime.Text = TUtils.Lang("Çevrim Süresi", "Cycle Time");
			lblManuelReset.Text = TUtils.Lang("Manuel Reset", "Manual Reset");
			lblControlForm.Text = TUtils.Lang("Kontrol Formu", "Control Form");
         comSave.Text = TUtils.Lang("KAYDET", "SAVE");
         comCancel.Text = TUtils.Lang("KAPAT", "CLOSE");
      }

      //kaydedilen datayı forma hazırla
      private void LoadData()
      {
			//source index
			int pidSourceIndex = cmbPIDSource.Value;

			//source
			TPIDSource pidSource = TDevMan.Param.PID[pidSourceIndex];

			// Each stored field is copied into its editor. Enum fields become option indices
			// through an int cast, the reverse of SaveData.
			textName.Text = pidSource.Name;
			textDescription.Text = pidSource.Description;
			textInputSource.Source = pidSource.InputSource;
			textProportional.NumValue = pidSource.P;
			textIntegral.NumValue = pidSource.I;
			textDerivative.NumValue = pidSource.D;
			textSetType.Value = (int) pidSource.SetType;
			textSetSource.Source = pidSource.SetSource;
			textMinSet.NumValue = pidSource.MinSet;
			textMaxSet.NumValue = pidSource.MaxSet;
			textMinOut.NumValue = pidSource.MinOut;
			textMaxOut.NumValue = pidSource.MaxOut;
			textCycleTime.NumValue = pidSource.CycleTime;
			textManuelReset.NumValue = pidSource.ManualReset;
			textControlForm.Value = (int)pidSource.ControlForm;

			//change view 
			ChangeView();
		}

      //değişikliklere göre sayfayı değiştir
      private void ChangeView()
      {
         // A set type of 1 enables only the set source, and 0 enables only min and max set. Any
         // other value disables all three.
         textSetSource.Enabled = (textSetType.Value == 1); //external
         textMinSet.Enabled = (textSetType.Value == 0);
         textMaxSet.Enabled = (textSetType.Value == 0);
      }

		//datayı kaydet
		private void SaveData()
		{
			//source index
			int pidSourceIndex = cmbPIDSource.Value;

			//source
			TPIDSource pidSource = TDevMan.Param.PID[pidSourceIndex];

			// The target entry is chosen by the current cmbPIDSource.Value. Switching the
			// selection runs LoadData first, so edits that were not saved are replaced by the new
			// entry's stored values.
			pidSource.Name				= textName.Text;
			pidSource.Description	= textDescription.Text;
			pidSource.InputSource   = textInputSource.Source;
			pidSource.P					= textProportional.NumValue;
			pidSource.I					= textIntegral.NumValue;
			pidSource.D					= textDerivative.NumValue;
			pidSource.SetType			= (TPIDSetType) textSetType.Value;
			pidSource.SetSource		= textSetSource.Source;   
			pidSource.MinSet			= textMinSet.NumValue;
			pidSource.MaxSet			= textMaxSet.NumValue;
			pidSource.MinOut			= textMinOut.NumValue;
			pidSource.MaxOut			= textMaxOut.NumValue;
			pidSource.CycleTime		= textCycleTime.NumValue;
			pidSource.ManualReset	= textManuelReset.NumValue;
			pidSource.ControlForm	= (TControlForm) textControlForm.Value;
		}

		#region  Windows Form Designer generated code
		/// <summary>
		/// The components container is disposed only when disposing is true. The base class then
		/// disposes the form and its child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion Windows Form Designer generated code

		private void frmPID_Load(object sender, EventArgs e)
		{

		}

		private void cmbRTCSource_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void textPeriod_SelectionEvent(object sender, System.EventArgs e)
		{

		}

		private void comSave_Click(object sender, System.EventArgs e)
		{
		
		}

		private void comCancel_Click(object sender, System.EventArgs e)
		{
		
		}

		private System.Windows.Forms.MainMenu mainMenu1;
		/// <summary>
		/// Its Value is the index into TDevMan.Param.PID that all load and save methods use.
		/// </summary>
		internal ZalroVik.KeyTextButton cmbPIDSource;
		private ZalroVik.KeyTextButton textInputSource;
		private ZalroVik.KeyTextButton textName;
		private System.Windows.Forms.Label lblName;
		private ZalroVik.KeyTextButton textDerivative;
		private System.Windows.Forms.Label lblDerivative;
		private ZalroVik.KeyTextButton textIntegral;
		private System.Windows.Forms.Label lblIntegral;
		private System.Windows.Forms.Label lblProportional;
		private System.Windows.Forms.Label lblPIDSource;
		private System.Windows.Forms.Label lblInputSource;
		private ZalroVik.KeyTextButton textProportional;
		private ZalroVik.KeyTextButton textSetType;
		private System.Windows.Forms.Label lblSetType;
		private ZalroVik.KeyTextButton textSetSource;
		private System.Windows.Forms.Label lblSetSource;
		private System.Windows.Forms.Button comSave;
		private System.Windows.Forms.Button comCancel;
		private ZalroVik.KeyTextButton textDescription;
		private System.Windows.Forms.Label lblDescription;
		private ZalroVik.KeyTextButton textMaxSet;
		private System.Windows.Forms.Label lblMaxSet;
		private ZalroVik.KeyTextButton textMinSet;
		private System.Windows.Forms.Label lblMinSet;
		private ZalroVik.KeyTextButton textMaxOut;
		private System.Windows.Forms.Label lblMaxOut;
		private ZalroVik.KeyTextButton textMinOut;
		private System.Windows.Forms.Label lblMinOut;
		private ZalroVik.KeyTextButton textManuelReset;
		private System.Windows.Forms.Label lblManuelReset;
		private ZalroVik.KeyTextButton textCycleTime;
		private System.Windows.Forms.Label lblCycleTime;
		/// <summary>
		/// InitializeComponent attaches no SelectionEvent handler to this editor, so changing it
		/// does not run ChangeView or LoadKeyboards.
		/// </summary>
		private ZalroVik.KeyTextButton textControlForm;
		private System.Windows.Forms.Label lblControlForm;

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.cmbPIDSource = new ZalroVik.KeyTextButton();
			this.textInputSource = new ZalroVik.KeyTextButton();
			this.textName = new ZalroVik.KeyTextButton();
			this.lblName = new System.Windows.Forms.Label();
			this.textDerivative = new ZalroVik.KeyTextButton();
			this.lblDerivative = new System.Windows.Forms.Label();
			this.textIntegral = new ZalroVik.KeyTextButton();
			this.lblIntegral = new System.Windows.Forms.Label();
			this.lblProportional = new System.Windows.Forms.Label();
			this.lblPIDSource = new System.Windows.Forms.Label();
			this.lblInputSource = new System.Windows.Forms.Label();
			this.textProportional = new ZalroVik.KeyTextButton();
			this.textSetType = new ZalroVik.KeyTextButton();
			this.lblSetType = new System.Windows.Forms.Label();
			this.textSetSource = new ZalroVik.KeyTextButton();
			this.lblSetSource = new System.Windows.Forms.Label();
			this.comSave = new System.Windows.Forms.Button();
			this.comCancel = new System.Windows.Forms.Button();
			this.textDescription = new ZalroVik.KeyTextButton();
			this.lblDescription = new System.Windows.Forms.Label();
			this.textMaxSet = new ZalroVik.KeyTextButton();
			this.lblMaxSet = new System.Windows.Forms.Label();
			this.textMinSet = new ZalroVik.KeyTextButton();
			this.lblMinSet = new System.Windows.Forms.Label();
			this.textMaxOut = new ZalroVik.KeyTextButton();
			this.lblMaxOut = new System.Windows.Forms.Label();
			this.textMinOut = new ZalroVik.KeyTextButton();
			this.lblMinOut = new System.Windows.Forms.Label();
			this.textManuelReset = new ZalroVik.KeyTextButton();
			this.lblManuelReset = new System.Windows.Forms.Label();
			this.textCycleTime = new ZalroVik.KeyTextButton();
			this.lblCycleTime = new System.Windows.Forms.Label();
			this.textControlForm = new ZalroVik.KeyTextButton();
			this.lblControlForm = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(8, 87);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(123, 20);
			this.lblName.Text = "Name";
			// 
			// lblDerivative
			// 
			this.lblDerivative.Location = new System.Drawing.Point(316, 155);
			this.lblDerivative.Name = "lblDerivative";
			this.lblDerivative.Size = new System.Drawing.Size(124, 20);
			this.lblDerivative.Text = "Derivative Time";
			// 
			// lblIntegral
			// 
			this.lblIntegral.Location = new System.Drawing.Point(316, 121);
			this.lblIntegral.Name = "lblIntegral";
			this.lblIntegral.Size = new System.Drawing.Size(124, 20);
			this.lblIntegral.Text = "Integral Time";
			// 
			// lblProportional
			// 
			this.lblProportional.Location = new System.Drawing.Point(316, 87);
			this.lblProportional.Name = "lblProportional";
			this.lblProportional.Size = new System.Drawing.Size(123, 20);
			this.lblProportional.Text = "Propartional Band";
			// 
			// lblPIDSource
			// 
			this.lblPIDSource.Location = new System.Drawing.Point(16, 18);
			this.lblPIDSource.Name = "lblPIDSource";
			this.lblPIDSource.Size = new System.Drawing.Size(153, 20);
			this.lblPIDSource.Text = "PID Source";
			// 
			// lblInputSource
			// 
			this.lblInputSource.Location = new System.Drawing.Point(8, 155);
			this.lblInputSource.Name = "lblInputSource";
			this.lblInputSource.Size = new System.Drawing.Size(105, 20);
			this.lblInputSource.Text = "Input Source";
			// 
			// lblSetType
			// 
			this.lblSetType.Location = new System.Drawing.Point(8, 189);
			this.lblSetType.Name = "lblSetType";
			this.lblSetType.Size = new System.Drawing.Size(124, 20);
			this.lblSetType.Text = "Set Type";
			// 
			// lblSetSource
			// 
			this.lblSetSource.Location = new System.Drawing.Point(316, 189);
			this.lblSetSource.Name = "lblSetSource";
			this.lblSetSource.Size = new System.Drawing.Size(124, 20);
			this.lblSetSource.Text = "Set Source";
			// 
			// comSave
			// 
			this.comSave.Location = new System.Drawing.Point(402, 408);
			this.comSave.Name = "comSave";
			this.comSave.Size = new System.Drawing.Size(99, 30);
			this.comSave.TabIndex = 256;
			this.comSave.Text = "SAVE";
			this.comSave.Click += new System.EventHandler(this.comSave_Click_1);
			// 
			// comCancel
			// 
			this.comCancel.Location = new System.Drawing.Point(517, 408);
			this.comCancel.Name = "comCancel";
			this.comCancel.Size = new System.Drawing.Size(99, 30);
			this.comCancel.TabIndex = 255;
			this.comCancel.Text = "CLOSE";
			this.comCancel.Click += new System.EventHandler(this.comCancel_Click_1);
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(8, 121);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(105, 20);
			this.lblDescription.Text = "Description";
			// 
			// lblMaxSet
			// 
			this.lblMaxSet.Location = new System.Drawing.Point(316, 223);
			this.lblMaxSet.Name = "lblMaxSet";
			this.lblMaxSet.Size = new System.Drawing.Size(124, 20);
			this.lblMaxSet.Text = "Max. Set";
			// 
			// lblMinSet
			// 
			this.lblMinSet.Location = new System.Drawing.Point(8, 223);
			this.lblMinSet.Name = "lblMinSet";
			this.lblMinSet.Size = new System.Drawing.Size(124, 20);
			this.lblMinSet.Text = "Min. Set";
			// 
			// lblMaxOut
			// 
			this.lblMaxOut.Location = new System.Drawing.Point(316, 257);
			this.lblMaxOut.Name = "lblMaxOut";
			this.lblMaxOut.Size = new System.Drawing.Size(124, 20);
			this.lblMaxOut.Text = "Max. Out";
			// 
			// lblMinOut
			// 
			this.lblMinOut.Location = new System.Drawing.Point(8, 257);
			this.lblMinOut.Name = "lblMinOut";
			this.lblMinOut.Size = new System.Drawing.Size(124, 20);
			this.lblMinOut.Text = "Min. Out";
			// 
			// lblManuelReset
			// 
			this.lblManuelReset.Location = new System.Drawing.Point(316, 291);
			this.lblManuelReset.Name = "lblManuelReset";
			this.lblManuelReset.Size = new System.Drawing.Size(124, 20);
			this.lblManuelReset.Text = "Manuel Reset";
			// 
			// lblCycleTime
			// 
			this.lblCycleTime.Location = new System.Drawing.Point(8, 291);
			this.lblCycleTime.Name = "lblCycleTime";
			this.lblCycleTime.Size = new System.Drawing.Size(124, 20);
			this.lblCycleTime.Text = "Cycle Time";
			// 
			// textManuelReset
			// 
			this.textManuelReset.DP = 0;
			this.textManuelReset.KType = 1;
			this.textManuelReset.Location = new System.Drawing.Point(427, 283);
			this.textManuelReset.MaxLen = 15;
			this.textManuelReset.MaxValue = 0;
			this.textManuelReset.MinValue = 0;
			this.textManuelReset.Name = "textManuelReset";
			this.textManuelReset.Size = new System.Drawing.Size(189, 28);
			this.textManuelReset.TabIndex = 283;
			this.textManuelReset.SelectionEvent += new System.EventHandler(this.textSetType_SelectionEvent);
			// 
			// textCycleTime
			// 
			this.textCycleTime.DP = 0;
			this.textCycleTime.KType = 1;
			this.textCycleTime.Location = new System.Drawing.Point(119, 283);
			this.textCycleTime.MaxLen = 15;
			this.textCycleTime.MaxValue = 0;
			this.textCycleTime.MinValue = 0;
			this.textCycleTime.Name = "textCycleTime";
			this.textCycleTime.Size = new System.Drawing.Size(189, 28);
			this.textCycleTime.TabIndex = 282;
			this.textCycleTime.SelectionEvent += new System.EventHandler(this.textSetType_SelectionEvent);
			// 
			// textMaxOut
			// 
			this.textMaxOut.DP = 0;
			this.textMaxOut.KType = 1;
			this.textMaxOut.Location = new System.Drawing.Point(427, 249);
			this.textMaxOut.MaxLen = 15;
			this.textMaxOut.MaxValue = 0;
			this.textMaxOut.MinValue = 0;
			this.textMaxOut.Name = "textMaxOut";
			this.textMaxOut.Size = new System.Drawing.Size(189, 28);
			this.textMaxOut.TabIndex = 277;
			this.textMaxOut.SelectionEvent += new System.EventHandler(this.textSetType_SelectionEvent);
			// 
			// textMinOut
			// 
			this.textMinOut.DP = 0;
			this.textMinOut.KType = 1;
			this.textMinOut.Location = new System.Drawing.Point(119, 249);
			this.textMinOut.MaxLen = 15;
			this.textMinOut.MaxValue = 0;
			this.textMinOut.MinValue = 0;
			this.textMinOut.Name = "textMinOut";
			this.textMinOut.Size = new System.Drawing.Size(189, 28);
			this.textMinOut.TabIndex = 276;
			this.textMinOut.SelectionEvent += new System.EventHandler(this.textSetType_SelectionEvent);
			// 
			// textMaxSet
			// 
			this.textMaxSet.DP = 0;
			this.textMaxSet.KType = 1;
			this.textMaxSet.Location = new System.Drawing.Point(427, 215);
			this.textMaxSet.MaxLen = 15;
			this.textMaxSet.MaxValue = 0;
			this.textMaxSet.MinValue = 0;
			this.textMaxSet.Name = "textMaxSet";
			this.textMaxSet.Size = new System.Drawing.Size(189, 28);
			this.textMaxSet.TabIndex = 271;
			this.textMaxSet.SelectionEvent += new System.EventHandler(this.textSetType_SelectionEvent);
			// 
			// textMinSet
			// 
			this.textMinSet.DP = 0;
			this.textMinSet.KType = 1;
			this.textMinSet.Location = new System.Drawing.Point(119, 215);
			this.textMinSet.MaxLen = 15;
			this.textMinSet.MaxValue = 0;
			this.textMinSet.MinValue = 0;
			this.textMinSet.Name = "textMinSet";
			this.textMinSet.Size = new System.Drawing.Size(189, 28);
			this.textMinSet.TabIndex = 270;
			this.textMinSet.SelectionEvent += new System.EventHandler(this.textSetType_SelectionEvent);
			// 
			// textDescription
			// 
			this.textDescription.DP = 0;
			this.textDescription.KType = 1;
			this.textDescription.Location = new System.Drawing.Point(119, 113);
			this.textDescription.MaxLen = 15;
			this.textDescription.MaxValue = 0;
			this.textDescription.MinValue = 0;
			this.textDescription.Name = "textDescription";
			this.textDescription.Size = new System.Drawing.Size(189, 28);
			this.textDescription.TabIndex = 258;
			this.textDescription.SelectionEvent += new System.EventHandler(this.textSetType_SelectionEvent);
			// 
			// textSetSource
			// 
			this.textSetSource.DP = 0;
			this.textSetSource.KType = 1;
			this.textSetSource.Location = new System.Drawing.Point(427, 181);
			this.textSetSource.MaxLen = 15;
			this.textSetSource.MaxValue = 0;
			this.textSetSource.MinValue = 0;
			this.textSetSource.Name = "textSetSource";
			this.textSetSource.Size = new System.Drawing.Size(189, 28);
			this.textSetSource.TabIndex = 253;
			this.textSetSource.SelectionEvent += new System.EventHandler(this.textSetType_SelectionEvent);
			// 
			// textSetType
			// 
			this.textSetType.DP = 0;
			this.textSetType.KType = 1;
			this.textSetType.Location = new System.Drawing.Point(119, 181);
			this.textSetType.MaxLen = 15;
			this.textSetType.MaxValue = 0;
			this.textSetType.MinValue = 0;
			this.textSetType.Name = "textSetType";
			this.textSetType.Size = new System.Drawing.Size(189, 28);
			this.textSetType.TabIndex = 250;
			this.textSetType.SelectionEvent += new System.EventHandler(this.textSetType_SelectionEvent);
			// 
			// textProportional
			// 
			this.textProportional.DP = 0;
			this.textProportional.KType = 1;
			this.textProportional.Location = new System.Drawing.Point(427, 79);
			this.textProportional.MaxLen = 15;
			this.textProportional.MaxValue = 0;
			this.textProportional.MinValue = 0;
			this.textProportional.Name = "textProportional";
			this.textProportional.Size = new System.Drawing.Size(189, 28);
			this.textProportional.TabIndex = 248;
			this.textProportional.SelectionEvent += new System.EventHandler(this.textSetType_SelectionEvent);
			// 
			// cmbPIDSource
			// 
			this.cmbPIDSource.DP = 0;
			this.cmbPIDSource.KType = 1;
			this.cmbPIDSource.Location = new System.Drawing.Point(175, 10);
			this.cmbPIDSource.MaxLen = 15;
			this.cmbPIDSource.MaxValue = 0;
			this.cmbPIDSource.MinValue = 0;
			this.cmbPIDSource.Name = "cmbPIDSource";
			this.cmbPIDSource.PasswordChar = '\0';
			this.cmbPIDSource.Size = new System.Drawing.Size(293, 28);
			this.cmbPIDSource.TabIndex = 240;
			this.cmbPIDSource.SelectionEvent += new System.EventHandler(this.cmbPIDSource_SelectionEvent);
			// 
			// textInputSource
			// 
			this.textInputSource.DP = 0;
			this.textInputSource.KType = 1;
			this.textInputSource.Location = new System.Drawing.Point(119, 147);
			this.textInputSource.MaxLen = 15;
			this.textInputSource.MaxValue = 0;
			this.textInputSource.MinValue = 0;
			this.textInputSource.Name = "textInputSource";
			this.textInputSource.Size = new System.Drawing.Size(189, 28);
			this.textInputSource.TabIndex = 239;
			this.textInputSource.SelectionEvent += new System.EventHandler(this.textSetType_SelectionEvent);
			// 
			// textName
			// 
			this.textName.DP = 0;
			this.textName.KType = 1;
			this.textName.Location = new System.Drawing.Point(119, 79);
			this.textName.MaxLen = 15;
			this.textName.MaxValue = 0;
			this.textName.MinValue = 0;
			this.textName.Name = "textName";
			this.textName.Size = new System.Drawing.Size(189, 28);
			this.textName.TabIndex = 238;
			this.textName.SelectionEvent += new System.EventHandler(this.textSetType_SelectionEvent);
			// 
			// textDerivative
			// 
			this.textDerivative.DP = 0;
			this.textDerivative.KType = 1;
			this.textDerivative.Location = new System.Drawing.Point(427, 147);
			this.textDerivative.MaxLen = 15;
			this.textDerivative.MaxValue = 0;
			this.textDerivative.MinValue = 0;
			this.textDerivative.Name = "textDerivative";
			this.textDerivative.Size = new System.Drawing.Size(189, 28);
			this.textDerivative.TabIndex = 237;
			this.textDerivative.SelectionEvent += new System.EventHandler(this.textSetType_SelectionEvent);
			// 
			// textIntegral
			// 
			this.textIntegral.DP = 0;
			this.textIntegral.KType = 1;
			this.textIntegral.Location = new System.Drawing.Point(427, 113);
			this.textIntegral.MaxLen = 15;
			this.textIntegral.MaxValue = 0;
			this.textIntegral.MinValue = 0;
			this.textIntegral.Name = "textIntegral";
			this.textIntegral.Size = new System.Drawing.Size(189, 28);
			this.textIntegral.TabIndex = 236;
			this.textIntegral.SelectionEvent += new System.EventHandler(this.textSetType_SelectionEvent);
			// 
			// textControlForm
			// 
			this.textControlForm.DP = 0;
			this.textControlForm.KType = 1;
			this.textControlForm.Location = new System.Drawing.Point(119, 317);
			this.textControlForm.MaxLen = 15;
			this.textControlForm.MaxValue = 0;
			this.textControlForm.MinValue = 0;
			this.textControlForm.Name = "textControlForm";
			this.textControlForm.Size = new System.Drawing.Size(189, 28);
			this.textControlForm.TabIndex = 287;
			// 
			// lblControlForm
			// 
			this.lblControlForm.Location = new System.Drawing.Point(8, 325);
			this.lblControlForm.Name = "lblControlForm";
			this.lblControlForm.Size = new System.Drawing.Size(124, 20);
			this.lblControlForm.Text = "Control From";
			// 
			// V
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.ControlBox = false;
			this.Controls.Add(this.textControlForm);
			this.Controls.Add(this.lblControlForm);
			this.Controls.Add(this.textManuelReset);
			this.Controls.Add(this.lblManuelReset);
			this.Controls.Add(this.textCycleTime);
			this.Controls.Add(this.lblCycleTime);
			this.Controls.Add(this.textMaxOut);
			this.Controls.Add(this.lblMaxOut);
			this.Controls.Add(this.textMinOut);
			this.Controls.Add(this.lblMinOut);
			this.Controls.Add(this.textMaxSet);
			this.Controls.Add(this.lblMaxSet);
			this.Controls.Add(this.textMinSet);
			this.Controls.Add(this.lblMinSet);
			this.Controls.Add(this.textDescription);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.comSave);
			this.Controls.Add(this.comCancel);
			this.Controls.Add(this.textSetSource);
			this.Controls.Add(this.lblSetSource);
			this.Controls.Add(this.textSetType);
			this.Controls.Add(this.lblSetType);
			this.Controls.Add(this.textProportional);
			this.Controls.Add(this.cmbPIDSource);
			this.Controls.Add(this.textInputSource);
			this.Controls.Add(this.lblInputSource);
			this.Controls.Add(this.textName);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.textDerivative);
			this.Controls.Add(this.lblDerivative);
			this.Controls.Add(this.textIntegral);
			this.Controls.Add(this.lblIntegral);
			this.Controls.Add(this.lblProportional);
			this.Controls.Add(this.lblPIDSource);
			this.Name = "V";
			this.Text = "PID SOURCES";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmPID_Load);
			this.ResumeLayout(false);

		}

		private void comSave_Click_1(object sender, System.EventArgs e)
		{
         // This only stores the values; the form stays open.
         SaveData();
		}

		private void textSetType_SelectionEvent(object sender, System.EventArgs e)
		{
			// Most editors' SelectionEvent is wired here, all except cmbPIDSource and
			// textControlForm. Any edit therefore re-applies enabled states and recomputes limits
			// from the latest values.
			ChangeView();
			LoadKeyboards();
		}

		private void comCancel_Click_1(object sender, System.EventArgs e)
		{
			// Closes without calling SaveData, so editor values that were not saved are not
			// written back.
			this.Close();
		}

		private void cmbPIDSource_SelectionEvent(object sender, System.EventArgs e)
		{
			// LoadData runs before LoadKeyboards so the new entry's values and IDP() set the
			// limits.
			LoadData();	
			LoadKeyboards();
		}

	}
}
