using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalroVik;

namespace DORVETEC
{
    public class frmTCPPort : Form
    {
        private System.Windows.Forms.DataGridView Grid1;
        private System.Windows.Forms.Button comClose;
        private System.Windows.Forms.Button comSave;
        private DataGridViewTextBoxColumn colNo;
        private DataGridViewTextBoxColumn colTag;
        private DataGridViewTextBoxColumn colIP;
        private DataGridViewButtonColumn colConf;

        private System.ComponentModel.IContainer components = null;

        List<AdapterStatus> adapterStatus = new List<AdapterStatus>();
        public frmTCPPort()
        {
            InitializeComponent();
            LoadData();
            LoadLanguage();
        }

        private void LoadLanguage()
        {
            this.Text = TUtils.Lang("TCP PORT SEÇİMLERİ","TCP PORT SELECTIONS");
            Grid1.Columns["colNo"].HeaderText = TUtils.Lang("No", "Num");
            Grid1.Columns["colTag"].HeaderText = TUtils.Lang("Adı", "Name");
            Grid1.Columns["colIP"].HeaderText = TUtils.Lang("IP", "IP");
            comSave.Text = TUtils.Lang("KAYDET", "SAVE");
            comClose.Text = TUtils.Lang("KAPAT", "CLOSE");
        }

        public static bool IsConfigured()
        {
            TTCPPort parameter;
            for (int index = 0; index < 4; index++)
            {
                parameter = TDevMan.PortParam.Items[index];

                if (parameter.IPAddress != "0.0.0.0")
                {
                    return true;
                }
            }

            return false;
        }
        public static bool IsConnected(List<AdapterStatus> adapters)
        {
            TTCPPort parameter;
            for (int index = 0; index < 4; index++)
            {
                parameter = TDevMan.PortParam.Items[index];

                if (parameter.IPAddress != "0.0.0.0")
                {
                    if (!frmSelectNetwork.checkIP(parameter.IPAddress, adapters))
                    {
                        return false;
                    }
                }

            }

            return true;
        }



        private void LoadData()
        {
            adapterStatus = frmSelectNetwork.getAdapters();

            Grid1.RowCount = 4;

            TTCPPort parameter;

            for (int index = 0; index < 4; index++)
            {
                parameter = TDevMan.PortParam.Items[index];

                Grid1.Rows[index].Cells["colNo"].Value = (index + 1).ToString();
                Grid1.Rows[index].Cells["colTag"].Value = parameter.Name;
                Grid1.Rows[index].Cells["colIP"].Value = parameter.IPAddress;
                Grid1.Rows[index].Cells["colConf"].Value = TUtils.Lang("Seç","Select");

                if (parameter.IPAddress != "0.0.0.0")
                {
                    if (!frmSelectNetwork.checkIP(parameter.IPAddress, adapterStatus))
                    {
                        Grid1.Rows[index].Cells["colIP"].Style.BackColor = Color.Red;
                    }
                    else
                    {
                        Grid1.Rows[index].Cells["colIP"].Style.BackColor = Color.Green;
                    }
                }
                else
                {
                    Grid1.Rows[index].Cells["colIP"].Style.BackColor = Color.White;
                }
            }
        }

        private void SaveData()
        {

            try
            {
                TTCPPort parameter;

                for (int index = 0; index < 4; index++)
                {
                    parameter = TDevMan.PortParam.Items[index];

                    parameter.Name = Grid1.Rows[index].Cells["colTag"].Value.ToString();
                    parameter.IPAddress = Grid1.Rows[index].Cells["colIP"].Value.ToString();
                }

                TDevMan.PortParam.WriteToFile<TPortParam>();

                LoadData();
            }
            catch (Exception e)
            {
                TUtils.Message(TUtils.Lang("Bilgiler uygun formattda değil : ", "Wrong Input Data : ") + e.Message);
            }

        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void comSave_Click(object sender, EventArgs e)
        {
            if (TUtils.Approval(TUtils.Lang("Değişiklikler kaydedilecek , emin misiniz?", "Are you sure to save?")))
            {
                Grid1.ClearSelection();
                SaveData();
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
        }

        private void Grid1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void Grid1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void Grid1_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        private void Grid1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
        }

        private void Grid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void comClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Grid1_CellClick_1(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                if (e.ColumnIndex == 3)
                {


                    String ip = Grid1.Rows[e.RowIndex].Cells["colIP"].Value.ToString();

                    if (frmSelectNetwork.SelectAdaptor(ref ip))
                    {
                        Grid1.Rows[e.RowIndex].Cells["colIP"].Value = ip;
                    }
                }
            }
            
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

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.Grid1 = new System.Windows.Forms.DataGridView();
            this.colNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colConf = new System.Windows.Forms.DataGridViewButtonColumn();
            this.comClose = new System.Windows.Forms.Button();
            this.comSave = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.Grid1)).BeginInit();
            this.SuspendLayout();
            // 
            // Grid1
            // 
            this.Grid1.AllowUserToAddRows = false;
            this.Grid1.AllowUserToDeleteRows = false;
            this.Grid1.AllowUserToResizeColumns = false;
            this.Grid1.AllowUserToResizeRows = false;
            this.Grid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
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
            this.colTag,
            this.colIP,
            this.colConf});
            this.Grid1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.Grid1.Location = new System.Drawing.Point(2, 3);
            this.Grid1.Name = "Grid1";
            this.Grid1.RowHeadersVisible = false;
            this.Grid1.Size = new System.Drawing.Size(498, 241);
            this.Grid1.TabIndex = 5;
            this.Grid1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid1_CellClick_1);
            // 
            // colNo
            // 
            this.colNo.HeaderText = "No";
            this.colNo.Name = "colNo";
            this.colNo.ReadOnly = true;
            this.colNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colNo.Width = 50;
            // 
            // colTag
            // 
            this.colTag.HeaderText = "Adı";
            this.colTag.Name = "colTag";
            this.colTag.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colTag.Width = 150;
            // 
            // colIP
            // 
            this.colIP.HeaderText = "IP Adresi";
            this.colIP.Name = "colIP";
            this.colIP.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colIP.Width = 150;
            // 
            // colConf
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.colConf.DefaultCellStyle = dataGridViewCellStyle2;
            this.colConf.HeaderText = "...";
            this.colConf.Name = "colConf";
            // 
            // comClose
            // 
            this.comClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.comClose.Location = new System.Drawing.Point(398, 259);
            this.comClose.Name = "comClose";
            this.comClose.Size = new System.Drawing.Size(102, 23);
            this.comClose.TabIndex = 8;
            this.comClose.Text = "Kapat";
            this.comClose.UseVisualStyleBackColor = true;
            this.comClose.Click += new System.EventHandler(this.comClose_Click);
            // 
            // comSave
            // 
            this.comSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.comSave.Location = new System.Drawing.Point(276, 259);
            this.comSave.Name = "comSave";
            this.comSave.Size = new System.Drawing.Size(102, 23);
            this.comSave.TabIndex = 7;
            this.comSave.Text = "Kaydet";
            this.comSave.UseVisualStyleBackColor = true;
            this.comSave.Click += new System.EventHandler(this.comSave_Click);
            // 
            // frmTCPPort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(503, 294);
            this.Controls.Add(this.comClose);
            this.Controls.Add(this.comSave);
            this.Controls.Add(this.Grid1);
            this.Name = "frmTCPPort";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TCP Port Ayarları";
            ((System.ComponentModel.ISupportInitialize)(this.Grid1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
