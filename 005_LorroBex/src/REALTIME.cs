/*
 * Edits one entry of TDevMan.Param.RTCSources, chosen by index from the twelve options of
 * cmbRTCSource. The constructor only sets labels, input limits and selection index 0, and Init
 * must be called to fill the fields through LoadData. Picking another source reloads the fields
 * from that entry. SAVE writes them back through SaveData, and CLOSE leaves without saving. The
 * period choice decides whether the custom period field can be edited.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZalroVik;

namespace LorroBex
{
	public class REALTIME : System.Windows.Forms.Form
	{
	 	
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button comSave;
        private ZalroVik.KeyTextButton textStart;
        private System.Windows.Forms.Label lblStart;
        private ZalroVik.KeyTextButton textPeriod;
        private System.Windows.Forms.Label lblPeriod;
        private System.Windows.Forms.Button comCancel;
        private System.Windows.Forms.Label lblRTCSource;
        private ZalroVik.KeyTextButton textEnd;
        private System.Windows.Forms.Label lblEnd;
        private ZalroVik.KeyTextButton textDesc;
        private System.Windows.Forms.Label lblDesc;
        private ZalroVik.KeyTextButton textName;
        private System.Windows.Forms.Label lblName;
        internal ZalroVik.KeyTextButton cmbRTCSource;
        private KeyTextButton textCustom;
	    private TFormNavigator Nav;

        public REALTIME()
		{
            InitializeComponent();

			LoadLanguage();			
			// Runs after InitializeComponent, so the KType, MaxLen and range values set here
			// replace the designer values, such as MaxLen 15.
			LoadKeyboards();
            cmbRTCSource.Value = 0;
			Nav = new TFormNavigator();
			Nav.Init();
			Nav.SetMainForm(this);		

		}
		/// <summary>
		/// Must be called after construction, because the constructor never loads the fields from
		/// RTCSources.
		/// </summary>
		public void Init()
		{
			LoadData();
        }
		void LoadKeyboards()
		{
			
            textName.KType = 1;
            textName.MaxLen = 12;
            textDesc.KType = 1;
            textDesc.MaxLen = 50;

            // Option order must match the TRealTimePeriod values, because LoadData and SaveData
            // convert between them with plain int casts; for example, option 1, Every Hour, stands
            // for enum value 1.
            textPeriod.KType = 3;
            textPeriod.Options.Clear();
            textPeriod.Options.Add(TUtils.Lang("Her Dakika", "Every Minute"));
            textPeriod.Options.Add(TUtils.Lang("Her Saat", "Every Hour"));
            textPeriod.Options.Add(TUtils.Lang("Her Gün", "Every Day"));
            textPeriod.Options.Add(TUtils.Lang("Her Hafta", "Every Week"));
            textPeriod.Options.Add(TUtils.Lang("Her Ay", "Every Month"));
            textPeriod.Options.Add(TUtils.Lang("Diğer", "Other"));

            textCustom.KType = 0;
            textCustom.MinValue = 1;
            textCustom.MaxValue = 2500000;
            textCustom.DP = 0;

            textStart.KType = 0;
            textStart.MinValue = 0;
            textStart.MaxValue = 2500000;
            textStart.DP = 0;

            textEnd.KType = 0;
            textEnd.MinValue = 1;
            textEnd.MaxValue = 2500000;
            textEnd.DP = 0;


            cmbRTCSource.KType = 3;
            cmbRTCSource.Options.Clear();
            // Option index i is shown as SOURCE-(i+1), so Value 0 shows SOURCE-1 and is also the
            // index used into RTCSources.
            for (int i = 0; i < 12; i++)
            {
                cmbRTCSource.Options.Add(TUtils.Lang("KAYNAK-" + (i + 1), "SOURCE-" + (i + 1)));
            }

		}
		void LoadLanguage()
		{
			Text=TUtils.Lang("GERÇEK ZAMAN KANALLARI","REAL TIME CHANNELS");
			lblName.Text=TUtils.Lang("Adı","Name");   
			lblDesc.Text=TUtils.Lang("Tanım","Description");   
			lblRTCSource.Text=TUtils.Lang("Kaynak","Source");   
			lblPeriod.Text=TUtils.Lang("Periyod","Period");   
			lblStart.Text=TUtils.Lang("Başlangıç","Start");   
            lblEnd.Text=TUtils.Lang("Bitiş","End");   
			comSave.Text=TUtils.Lang("KAYDET","SAVE"); 
			comCancel.Text=TUtils.Lang("KAPAT","CLOSE");   
		}

        /// <summary>
        /// Overwrites every field from the entry at the selected index, so any edits not yet saved
        /// for the previous source are lost.
        /// </summary>
        void LoadData()
		{
			int Index=cmbRTCSource.Value;
			TRealTimeSource X=TDevMan.Param.RTCSources[Index];
			textName.Text=X.Name;
			textDesc.Text=X.Description;
			textPeriod.Value=(int)X.Period;
            textStart.NumValue  = X.StartInSecond;
            textEnd.NumValue = X.EndInSecond;
            textCustom.NumValue = X.CustomPeriod;
			// Index 5 is the Other option, and only then is the custom period editable.
			textCustom.Enabled=textPeriod.Value==5;
		}
        /// <summary>
        /// Writes the fields back to the entry at the current index; numeric values are cast to
        /// long, which cuts off any fraction.
        /// </summary>
        void SaveData()
		{
            int Index = cmbRTCSource.Value;
			TRealTimeSource X=TDevMan.Param.RTCSources[Index];
			X.Name=textName.Text;
			X.Description=textDesc.Text;
            X.Period = (TRealTimePeriod)textPeriod.Value;
            X.StartInSecond = (long)textStart.NumValue;
            X.EndInSecond = (long)textEnd.NumValue;
            X.CustomPeriod = (long)textCustom.NumValue;            
        }
        private void comSave_Click(object sender, System.EventArgs e)
        {
            SaveData();
        }
        /// <summary>
        /// Wired to the SelectionEvent of cmbRTCSource, so each change of source reloads the fields
        /// without saving the old ones.
        /// </summary>
        private void cmbRTCSource_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            LoadData();
        }
		/// <summary>
		/// Closes without calling SaveData, so unsaved edits are dropped.
		/// </summary>
		private void comCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void REALTIME_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void textPeriod_SelectionEvent(object sender, System.EventArgs e)
		{
            // Keeps the same rule as LoadData: the custom field is enabled only while Other, index
            // 5, is chosen.
            textCustom.Enabled = textPeriod.Value == 5;		
		}

		private void REALTIME_Load(object sender, System.EventArgs e)
		{
           
		}

		private void REALTIME_Activated(object sender, System.EventArgs e)
		{
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.comSave = new System.Windows.Forms.Button();
            this.lblStart = new System.Windows.Forms.Label();
            this.lblPeriod = new System.Windows.Forms.Label();
            this.comCancel = new System.Windows.Forms.Button();
            this.lblRTCSource = new System.Windows.Forms.Label();
            this.lblEnd = new System.Windows.Forms.Label();
            this.lblDesc = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.cmbRTCSource = new ZalroVik.KeyTextButton();
            this.textDesc = new ZalroVik.KeyTextButton();
            this.textName = new ZalroVik.KeyTextButton();
            this.textEnd = new ZalroVik.KeyTextButton();
            this.textStart = new ZalroVik.KeyTextButton();
            this.textPeriod = new ZalroVik.KeyTextButton();
            this.textCustom = new ZalroVik.KeyTextButton();
            this.SuspendLayout();
            // 
            // comSave
            // 
            this.comSave.Location = new System.Drawing.Point(412, 414);
            this.comSave.Name = "comSave";
            this.comSave.Size = new System.Drawing.Size(99, 30);
            this.comSave.TabIndex = 192;
            this.comSave.Text = "SAVE";
            this.comSave.Click += new System.EventHandler(this.comSave_Click);
            // 
            // lblStart
            // 
            this.lblStart.Location = new System.Drawing.Point(22, 168);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(91, 20);
            this.lblStart.Text = "Start";
            // 
            // lblPeriod
            // 
            this.lblPeriod.Location = new System.Drawing.Point(22, 134);
            this.lblPeriod.Name = "lblPeriod";
            this.lblPeriod.Size = new System.Drawing.Size(72, 20);
            this.lblPeriod.Text = "Period";
            // 
            // comCancel
            // 
            this.comCancel.Location = new System.Drawing.Point(527, 414);
            this.comCancel.Name = "comCancel";
            this.comCancel.Size = new System.Drawing.Size(99, 30);
            this.comCancel.TabIndex = 172;
            this.comCancel.Text = "CLOSE";
            this.comCancel.Click += new System.EventHandler(this.comCancel_Click);
            // 
            // lblRTCSource
            // 
            this.lblRTCSource.Location = new System.Drawing.Point(22, 14);
            this.lblRTCSource.Name = "lblRTCSource";
            this.lblRTCSource.Size = new System.Drawing.Size(102, 20);
            this.lblRTCSource.Text = "RTC Source";
            // 
            // lblEnd
            // 
            this.lblEnd.Location = new System.Drawing.Point(22, 202);
            this.lblEnd.Name = "lblEnd";
            this.lblEnd.Size = new System.Drawing.Size(91, 20);
            this.lblEnd.Text = "End";
            // 
            // lblDesc
            // 
            this.lblDesc.Location = new System.Drawing.Point(22, 100);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(91, 20);
            this.lblDesc.Text = "Description";
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(22, 66);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(72, 20);
            this.lblName.Text = "Name";
            // 
            // cmbRTCSource
            // 
            this.cmbRTCSource.DP = 0;
            this.cmbRTCSource.KType = 1;
            this.cmbRTCSource.Location = new System.Drawing.Point(130, 9);
            this.cmbRTCSource.MaxLen = 15;
            this.cmbRTCSource.MaxValue = 0D;
            this.cmbRTCSource.MinValue = 0D;
            this.cmbRTCSource.Name = "cmbRTCSource";
            this.cmbRTCSource.PasswordChar = '\0';
            this.cmbRTCSource.Size = new System.Drawing.Size(293, 28);
            this.cmbRTCSource.TabIndex = 221;
            this.cmbRTCSource.SelectionEvent += new System.EventHandler(this.cmbRTCSource_SelectedIndexChanged);
            // 
            // textDesc
            // 
            this.textDesc.DP = 0;
            this.textDesc.KType = 1;
            this.textDesc.Location = new System.Drawing.Point(130, 100);
            this.textDesc.MaxLen = 15;
            this.textDesc.MaxValue = 0D;
            this.textDesc.MinValue = 0D;
            this.textDesc.Name = "textDesc";
            this.textDesc.Size = new System.Drawing.Size(293, 28);
            this.textDesc.TabIndex = 214;
            // 
            // textName
            // 
            this.textName.DP = 0;
            this.textName.KType = 1;
            this.textName.Location = new System.Drawing.Point(130, 66);
            this.textName.MaxLen = 15;
            this.textName.MaxValue = 0D;
            this.textName.MinValue = 0D;
            this.textName.Name = "textName";
            this.textName.Size = new System.Drawing.Size(293, 28);
            this.textName.TabIndex = 213;
            // 
            // textEnd
            // 
            this.textEnd.DP = 0;
            this.textEnd.KType = 1;
            this.textEnd.Location = new System.Drawing.Point(130, 202);
            this.textEnd.MaxLen = 15;
            this.textEnd.MaxValue = 0D;
            this.textEnd.MinValue = 0D;
            this.textEnd.Name = "textEnd";
            this.textEnd.Size = new System.Drawing.Size(293, 28);
            this.textEnd.TabIndex = 206;
            // 
            // textStart
            // 
            this.textStart.DP = 0;
            this.textStart.KType = 1;
            this.textStart.Location = new System.Drawing.Point(130, 168);
            this.textStart.MaxLen = 15;
            this.textStart.MaxValue = 0D;
            this.textStart.MinValue = 0D;
            this.textStart.Name = "textStart";
            this.textStart.Size = new System.Drawing.Size(293, 28);
            this.textStart.TabIndex = 191;
            // 
            // textPeriod
            // 
            this.textPeriod.DP = 0;
            this.textPeriod.KType = 1;
            this.textPeriod.Location = new System.Drawing.Point(130, 134);
            this.textPeriod.MaxLen = 15;
            this.textPeriod.MaxValue = 0D;
            this.textPeriod.MinValue = 0D;
            this.textPeriod.Name = "textPeriod";
            this.textPeriod.Size = new System.Drawing.Size(166, 28);
            this.textPeriod.TabIndex = 190;
            this.textPeriod.SelectionEvent += new System.EventHandler(this.textPeriod_SelectionEvent);
            // 
            // textCustom
            // 
            this.textCustom.DP = 0;
            this.textCustom.KType = 1;
            this.textCustom.Location = new System.Drawing.Point(302, 134);
            this.textCustom.MaxLen = 15;
            this.textCustom.MaxValue = 0D;
            this.textCustom.MinValue = 0D;
            this.textCustom.Name = "textCustom";
            this.textCustom.Size = new System.Drawing.Size(121, 28);
            this.textCustom.TabIndex = 228;
            // 
            // REALTIME
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.textCustom);
            this.Controls.Add(this.cmbRTCSource);
            this.Controls.Add(this.textDesc);
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.textName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.textEnd);
            this.Controls.Add(this.lblEnd);
            this.Controls.Add(this.comSave);
            this.Controls.Add(this.textStart);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.textPeriod);
            this.Controls.Add(this.lblPeriod);
            this.Controls.Add(this.comCancel);
            this.Controls.Add(this.lblRTCSource);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "REALTIME";
            this.Text = "REAL TIME SOURCES";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.REALTIME_Load);
            this.Activated += new System.EventHandler(this.REALTIME_Activated);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.REALTIME_KeyDown);
            this.ResumeLayout(false);

		}

		#endregion

		
      
      
	}
}
