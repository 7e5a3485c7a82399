namespace DataExplorer
{
    partial class PRINTPAR
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.GPrint = new System.Windows.Forms.DataGridView();
            this.colNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colDefault = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblParameters = new System.Windows.Forms.Label();
            this.comClose = new System.Windows.Forms.Button();
            this.comSave = new System.Windows.Forms.Button();
            this.cmbParams = new System.Windows.Forms.ComboBox();
            this.lblHeader = new System.Windows.Forms.Label();
            this.textHeader = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.GPrint)).BeginInit();
            this.SuspendLayout();
            // 
            // GPrint
            // 
            this.GPrint.AllowUserToAddRows = false;
            this.GPrint.AllowUserToDeleteRows = false;
            this.GPrint.AllowUserToResizeRows = false;
            this.GPrint.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GPrint.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colNo,
            this.colName,
            this.colType,
            this.colDefault});
            this.GPrint.Location = new System.Drawing.Point(15, 61);
            this.GPrint.Name = "GPrint";
            this.GPrint.Size = new System.Drawing.Size(576, 356);
            this.GPrint.TabIndex = 0;
            // 
            // colNo
            // 
            this.colNo.HeaderText = "#";
            this.colNo.Name = "colNo";
            this.colNo.Width = 25;
            // 
            // colName
            // 
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.Width = 150;
            // 
            // colType
            // 
            this.colType.HeaderText = "Type";
            this.colType.Items.AddRange(new object[] {
            "Not Used",
            "Date and Time",
            "Group Name",
            "Batch No",
            "Batch Name",
            "Batch Start",
            "Batch End",
            "Batch Serial No",
            "Batch Part No",
            "Operator Name",
            "Standart Text"});
            this.colType.Name = "colType";
            this.colType.Width = 150;
            // 
            // colDefault
            // 
            this.colDefault.HeaderText = "Default Value";
            this.colDefault.Name = "colDefault";
            this.colDefault.Width = 200;
            // 
            // lblParameters
            // 
            this.lblParameters.AutoSize = true;
            this.lblParameters.Location = new System.Drawing.Point(12, 9);
            this.lblParameters.Name = "lblParameters";
            this.lblParameters.Size = new System.Drawing.Size(97, 13);
            this.lblParameters.TabIndex = 1;
            this.lblParameters.Text = "Printing Information";
            this.lblParameters.Click += new System.EventHandler(this.lblParameters_Click);
            // 
            // comClose
            // 
            this.comClose.Location = new System.Drawing.Point(478, 423);
            this.comClose.Name = "comClose";
            this.comClose.Size = new System.Drawing.Size(101, 26);
            this.comClose.TabIndex = 7;
            this.comClose.Text = "CLOSE";
            this.comClose.UseVisualStyleBackColor = true;
            this.comClose.Click += new System.EventHandler(this.button2_Click);
            // 
            // comSave
            // 
            this.comSave.Location = new System.Drawing.Point(361, 423);
            this.comSave.Name = "comSave";
            this.comSave.Size = new System.Drawing.Size(101, 26);
            this.comSave.TabIndex = 6;
            this.comSave.Text = "SAVE";
            this.comSave.UseVisualStyleBackColor = true;
            this.comSave.Click += new System.EventHandler(this.button1_Click);
            // 
            // cmbParams
            // 
            this.cmbParams.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbParams.FormattingEnabled = true;
            this.cmbParams.Location = new System.Drawing.Point(139, 6);
            this.cmbParams.Name = "cmbParams";
            this.cmbParams.Size = new System.Drawing.Size(458, 21);
            this.cmbParams.TabIndex = 8;
            this.cmbParams.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Location = new System.Drawing.Point(12, 38);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(42, 13);
            this.lblHeader.TabIndex = 9;
            this.lblHeader.Text = "Header";
            // 
            // textHeader
            // 
            this.textHeader.Location = new System.Drawing.Point(139, 35);
            this.textHeader.Name = "textHeader";
            this.textHeader.Size = new System.Drawing.Size(458, 20);
            this.textHeader.TabIndex = 10;
            // 
            // PRINTPAR
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(609, 459);
            this.ControlBox = false;
            this.Controls.Add(this.textHeader);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.cmbParams);
            this.Controls.Add(this.comClose);
            this.Controls.Add(this.comSave);
            this.Controls.Add(this.lblParameters);
            this.Controls.Add(this.GPrint);
            this.Name = "PRINTPAR";
            this.Text = "PRINTING OPTIONS";
            this.Load += new System.EventHandler(this.PRINTPAR_Load);
            ((System.ComponentModel.ISupportInitialize)(this.GPrint)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView GPrint;
        private System.Windows.Forms.Label lblParameters;
        private System.Windows.Forms.Button comClose;
        private System.Windows.Forms.Button comSave;
        private System.Windows.Forms.ComboBox cmbParams;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewComboBoxColumn colType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDefault;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.TextBox textHeader;
    }
}
