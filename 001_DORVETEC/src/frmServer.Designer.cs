namespace DORVETEC
{
    partial class frmServer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmServer));
            this.textServer = new System.Windows.Forms.TextBox();
            this.lblServer = new System.Windows.Forms.Label();
            this.cmbMode = new System.Windows.Forms.ComboBox();
            this.lblInstance = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.comSave = new System.Windows.Forms.Button();
            this.comClose = new System.Windows.Forms.Button();
            this.Open = new System.Windows.Forms.FolderBrowserDialog();
            this.button3 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textServer
            // 
            this.textServer.Location = new System.Drawing.Point(183, 45);
            this.textServer.Name = "textServer";
            this.textServer.Size = new System.Drawing.Size(387, 20);
            this.textServer.TabIndex = 1;
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(12, 48);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(63, 13);
            this.lblServer.TabIndex = 0;
            this.lblServer.Text = "Server Path";
            // 
            // cmbMode
            // 
            this.cmbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMode.FormattingEnabled = true;
            this.cmbMode.Items.AddRange(new object[] {
            "01 saniye",
            "05 saniye",
            "10 saniye",
            "15 saniye",
            "30 saniye",
            "60 saniye"});
            this.cmbMode.Location = new System.Drawing.Point(183, 18);
            this.cmbMode.Name = "cmbMode";
            this.cmbMode.Size = new System.Drawing.Size(196, 21);
            this.cmbMode.TabIndex = 2;
            this.cmbMode.SelectedIndexChanged += new System.EventHandler(this.cmbMode_SelectedIndexChanged);
            // 
            // lblInstance
            // 
            this.lblInstance.AutoSize = true;
            this.lblInstance.Location = new System.Drawing.Point(12, 21);
            this.lblInstance.Name = "lblInstance";
            this.lblInstance.Size = new System.Drawing.Size(78, 13);
            this.lblInstance.TabIndex = 1;
            this.lblInstance.Text = "Instance Mode";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Server Name";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(115, 21);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(196, 20);
            this.textBox2.TabIndex = 1;
            // 
            // comSave
            // 
            this.comSave.Location = new System.Drawing.Point(413, 83);
            this.comSave.Name = "comSave";
            this.comSave.Size = new System.Drawing.Size(100, 23);
            this.comSave.TabIndex = 1;
            this.comSave.Text = "Save";
            this.comSave.UseVisualStyleBackColor = true;
            this.comSave.Click += new System.EventHandler(this.button1_Click);
            // 
            // comClose
            // 
            this.comClose.Location = new System.Drawing.Point(519, 83);
            this.comClose.Name = "comClose";
            this.comClose.Size = new System.Drawing.Size(100, 23);
            this.comClose.TabIndex = 2;
            this.comClose.Text = "Close";
            this.comClose.UseVisualStyleBackColor = true;
            this.comClose.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(576, 45);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(43, 21);
            this.button3.TabIndex = 3;
            this.button3.Text = "...";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.Black;
            this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.textBox1.ForeColor = System.Drawing.Color.GreenYellow;
            this.textBox1.Location = new System.Drawing.Point(424, 11);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(36, 28);
            this.textBox1.TabIndex = 4;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            this.textBox1.Visible = false;
            // 
            // frmServer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(627, 132);
            this.ControlBox = false;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.comClose);
            this.Controls.Add(this.comSave);
            this.Controls.Add(this.cmbMode);
            this.Controls.Add(this.lblInstance);
            this.Controls.Add(this.textServer);
            this.Controls.Add(this.lblServer);
            this.Name = "frmServer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "INSTANCE MODE";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textServer;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button comSave;
        private System.Windows.Forms.Button comClose;
        private System.Windows.Forms.ComboBox cmbMode;
        private System.Windows.Forms.Label lblInstance;
        private System.Windows.Forms.FolderBrowserDialog Open;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.TextBox textBox1;
    }
}
