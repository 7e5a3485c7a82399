using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalroVik;

namespace DORVETEC
{
    public class frmPR100 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.DataGridView Grid1;
        private System.Windows.Forms.Button comClose;
        private System.Windows.Forms.Timer timer1;
        DataGridViewTextBoxColumn colNo;
        DataGridViewButtonColumn colType;
        DataGridViewTextBoxColumn colTag;
        DataGridViewCheckBoxColumn colAktif;
        DataGridViewTextBoxColumn colIP;
        DataGridViewTextBoxColumn colPort;
        DataGridViewTextBoxColumn colVersion;
        DataGridViewButtonColumn colAdjust;

        List<AdapterStatus> adapterStatus = new List<AdapterStatus>();

        bool Configured = false;

        int count = 0;

        private System.ComponentModel.IContainer components = null;

        public frmPR100()
        {
            InitializeComponent();
            adapterStatus = frmSelectNetwork.getAdapters();
            LoadLanguage();
            LoadData();
            ChangeView();
        }
        

        private void LoadData()
        {
            Grid1.RowCount = 128;
            
            TRDevice parameter;

            for (int index = 0; index < 128; index++)
            {
                parameter = TDevMan.DeviceParam.Device[index];

                Grid1.Rows[index].Cells["colNo"].Value = (index + 1).ToString();
                Grid1.Rows[index].Cells["colIP"].Value = parameter.IP;
                Grid1.Rows[index].Cells["colPort"].Value = TDevMan.PortParam.Items[parameter.TCPPort].IPAddress;

                System.Windows.Forms.DataGridViewCheckBoxCell dgvButtonCell = (DataGridViewCheckBoxCell)Grid1.Rows[index].Cells["colAktif"];
                dgvButtonCell.Value = parameter.Aktif;
                Grid1.Rows[index].Cells["colAktif"].Style.SelectionBackColor = Color.Transparent;
                
                Grid1.Rows[index].Cells["colTag"].Value = parameter.Tag.Trim();
                Grid1.Rows[index].Cells["colType"].Value = parameter.Type.ToString();
                Grid1.Rows[index].Cells["colAdjust"].Value = TUtils.Lang("...", "...");
            }

            LoadColors();
        }

        private void LoadColors()
        {
            for (int index = 0; index < Grid1.RowCount; index++)
            {
                TRDevice parameter = TDevMan.DeviceParam.Device[index];

                if (parameter.Aktif == 1)
                {
                    if (!parameter.TCPCom)
                    {
                        Grid1.Rows[index].Cells["colTag"].Style.BackColor = Color.Red;
                        Grid1.Rows[index].Cells["colIP"].Style.BackColor = Color.Red;
                        Grid1.Rows[index].Cells["colVersion"].Value = "---";
                    }
                    else if (!parameter.ParamLoaded)
                    {
                        Grid1.Rows[index].Cells["colTag"].Style.BackColor = Color.Yellow;
                        Grid1.Rows[index].Cells["colIP"].Style.BackColor = Color.Yellow;
                    }
                    else
                    {
                        Grid1.Rows[index].Cells["colTag"].Style.BackColor = Color.LightGreen;
                        Grid1.Rows[index].Cells["colIP"].Style.BackColor = Color.LightGreen;
                    }

                    //Port
                    if (!frmSelectNetwork.checkIP(TDevMan.PortParam.Items[parameter.TCPPort].IPAddress))
                    {
                        Grid1.Rows[index].Cells["colPort"].Style.BackColor = Color.Red;
                    }
                    else
                    {
                        Grid1.Rows[index].Cells["colPort"].Style.BackColor = Color.LightGreen;
                    }

                    Grid1.Rows[index].Cells["colVersion"].Value = parameter.Version;

                    Grid1.Rows[index].Cells["colType"].Value = parameter.Type.ToString()+ " Model:"+ parameter.ModelNumber;
                }
                else
                {
                    Grid1.Rows[index].Cells["colVersion"].Value = "---";
                    Grid1.Rows[index].Cells["colPort"].Style.BackColor = Color.White;
                    Grid1.Rows[index].Cells["colTag"].Style.BackColor = Color.White;
                    Grid1.Rows[index].Cells["colIP"].Style.BackColor = Color.White;
                }

                
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void comSave_Click(object sender, EventArgs e)
        {
        }
        
        private void Grid1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void comClose_Click(object sender, EventArgs e)
        {   
            this.Close();
        }

        private void timer1_Tick_1(object sender, EventArgs e)
        {
            count++;
            if (count > 10)
            {
                adapterStatus = frmSelectNetwork.getAdapters();
                
                count = 0;
            }

            LoadData();
        }

        private void Grid1_CellClick_1(object sender, DataGridViewCellEventArgs e)
        {
            Int32 index= e.RowIndex;
            if (index < 0) return;

            // -> Ayarlama ekranı
            if (e.ColumnIndex == 7)
            {
                frmAdjustRecorder.device = index;
                frmAdjustRecorder RecorderForm = new frmAdjustRecorder();
                RecorderForm.ShowDialog();
                
                // Parametreleri güncelle (Aktif gibi parametreler değişmiş olabilir.)
                LoadData();
                Configured = false;
            }
        }

        private void LoadLanguage()
        {
            this.Text = TUtils.Lang("KAYIT CİHAZI TANIMLARI Version:" + About.Version, "RECORDER DEFINITIONS Version:" + About.Version);
            comClose.Text = TUtils.Lang("Kapat","Close");
            Grid1.Columns["colNo"].HeaderText = TUtils.Lang("No","No");
            Grid1.Columns["colVersion"].HeaderText = TUtils.Lang("Versiyon", "Version");
            Grid1.Columns["colAktif"].HeaderText = TUtils.Lang("Online", "Online");
            Grid1.Columns["colIP"].HeaderText = TUtils.Lang("IP", "IP");
            Grid1.Columns["colPort"].HeaderText = TUtils.Lang("Adaptör", "Adaptor");
            Grid1.Columns["colTag"].HeaderText = TUtils.Lang("Tag", "Tag");
            Grid1.Columns["colType"].HeaderText = TUtils.Lang("Tip", "Type");
            Grid1.Columns["colAdjust"].HeaderText = TUtils.Lang("Ayarla", "Adjust");           
        }

        private void ChangeButtonColor(DataGridViewButtonCell B, Color C)
        {
        }

        private void Grid1_CellValueChanged_1(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void Grid1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
        }

        private void ChangeView()
        {
        }

        private void Grid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void frmPR100_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(Configured)
            {
                Configured = false;
            }
        }

        private void timer2_Tick(object sender, EventArgs e)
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.Grid1 = new System.Windows.Forms.DataGridView();
            this.colNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colType = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colTag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAktif = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colIP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAdjust = new System.Windows.Forms.DataGridViewButtonColumn();
            this.comClose = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.Grid1)).BeginInit();
            this.SuspendLayout();
            // 
            // Grid1
            // 
            this.Grid1.AllowUserToAddRows = false;
            this.Grid1.AllowUserToDeleteRows = false;
            this.Grid1.AllowUserToResizeColumns = false;
            this.Grid1.AllowUserToResizeRows = false;
            this.Grid1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Grid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colNo,
            this.colType,
            this.colTag,
            this.colAktif,
            this.colIP,
            this.colPort,
            this.colVersion,
            this.colAdjust});
            this.Grid1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.Grid1.Location = new System.Drawing.Point(138, 6);
            this.Grid1.Name = "Grid1";
            this.Grid1.RowHeadersVisible = false;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.Grid1.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.Grid1.Size = new System.Drawing.Size(912, 490);
            this.Grid1.TabIndex = 4;
            this.Grid1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid1_CellValueChanged_1);
            this.Grid1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid1_CellClick_1);
            this.Grid1.CurrentCellDirtyStateChanged += new System.EventHandler(this.Grid1_CurrentCellDirtyStateChanged);
            this.Grid1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid1_CellContentClick);
            // 
            // colNo
            // 
            this.colNo.HeaderText = "No";
            this.colNo.Name = "colNo";
            this.colNo.ReadOnly = true;
            this.colNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colNo.Width = 50;
            // 
            // colType
            // 
            this.colType.HeaderText = "Type";
            this.colType.Name = "colType";
            this.colType.ReadOnly = true;
            this.colType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colType.Width = 200;
            // 
            // colTag
            // 
            this.colTag.HeaderText = "Tag";
            this.colTag.Name = "colTag";
            this.colTag.ReadOnly = true;
            this.colTag.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colTag.Width = 150;
            // 
            // colAktif
            // 
            this.colAktif.HeaderText = "Aktif";
            this.colAktif.Name = "colAktif";
            this.colAktif.ReadOnly = true;
            this.colAktif.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colAktif.Width = 50;
            // 
            // colIP
            // 
            this.colIP.HeaderText = "IP Adresi";
            this.colIP.Name = "colIP";
            this.colIP.ReadOnly = true;
            this.colIP.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colIP.Width = 125;
            // 
            // colPort
            // 
            this.colPort.HeaderText = "Bağlantı Portu";
            this.colPort.Name = "colPort";
            this.colPort.ReadOnly = true;
            this.colPort.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colPort.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colPort.Width = 125;
            // 
            // colVersion
            // 
            this.colVersion.HeaderText = "Version";
            this.colVersion.Name = "colVersion";
            this.colVersion.ReadOnly = true;
            this.colVersion.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colVersion.Width = 60;
            // 
            // colAdjust
            // 
            this.colAdjust.HeaderText = "Adjust";
            this.colAdjust.Name = "colAdjust";
            this.colAdjust.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colAdjust.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // comClose
            // 
            this.comClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.comClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.comClose.Location = new System.Drawing.Point(926, 518);
            this.comClose.Name = "comClose";
            this.comClose.Size = new System.Drawing.Size(124, 27);
            this.comClose.TabIndex = 6;
            this.comClose.Text = "Kapat";
            this.comClose.UseVisualStyleBackColor = true;
            this.comClose.Click += new System.EventHandler(this.comClose_Click);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick_1);
            // 
            // frmPR100
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Teal;
            this.ClientSize = new System.Drawing.Size(1078, 583);
            this.Controls.Add(this.Grid1);
            this.Controls.Add(this.comClose);
            this.MinimizeBox = false;
            this.Name = "frmPR100";
            this.Text = "RECORDER DEFINITIONS";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPR100_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.Grid1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
