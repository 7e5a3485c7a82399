namespace LorroBex
{
    partial class EUASfrm
    {
        /// <summary>
        /// Gerekli tasarımcı değişkeni.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Kullanılan tüm kaynakları temizleyin.
        /// </summary>
        /// <param name="disposing">yönetilen kaynaklar dispose edilmeliyse doğru; aksi halde yanlış.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Tasarımcı desteği için gerekli metot - bu metodun 
        /// içeriğini kod düzenleyici ile değiştirmeyin.
        /// </summary>
        private void InitializeComponent() {
            this.lblName = new System.Windows.Forms.Label();
            this.comSave = new System.Windows.Forms.Button();
            this.comCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblInd5 = new System.Windows.Forms.Label();
            this.lblInd4 = new System.Windows.Forms.Label();
            this.lblInd3 = new System.Windows.Forms.Label();
            this.lblInd2 = new System.Windows.Forms.Label();
            this.lblInd1 = new System.Windows.Forms.Label();
            this.lblInd0 = new System.Windows.Forms.Label();
            this.lblMax = new System.Windows.Forms.Label();
            this.lblMin = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.keyTextButton16 = new ZalroVik.KeyTextButton();
            this.keyTextButton15 = new ZalroVik.KeyTextButton();
            this.keyTextButton13 = new ZalroVik.KeyTextButton();
            this.keyTextButton14 = new ZalroVik.KeyTextButton();
            this.keyTextButton8 = new ZalroVik.KeyTextButton();
            this.keyTextButton7 = new ZalroVik.KeyTextButton();
            this.keyTextButton3 = new ZalroVik.KeyTextButton();
            this.keyTextButton6 = new ZalroVik.KeyTextButton();
            this.keyTextButton4 = new ZalroVik.KeyTextButton();
            this.keyTextButton5 = new ZalroVik.KeyTextButton();
            this.keyTextButton12 = new ZalroVik.KeyTextButton();
            this.keyTextButton10 = new ZalroVik.KeyTextButton();
            this.keyTextButton11 = new ZalroVik.KeyTextButton();
            this.keyTextButton9 = new ZalroVik.KeyTextButton();
            this.keyTextButton1 = new ZalroVik.KeyTextButton();
            this.keyTextButton2 = new ZalroVik.KeyTextButton();
            this.textKap = new ZalroVik.KeyTextButton();
            this.textUnite = new ZalroVik.KeyTextButton();
            this.textName = new ZalroVik.KeyTextButton();
            this.keyTextButton17 = new ZalroVik.KeyTextButton();
            this.keyTextButton18 = new ZalroVik.KeyTextButton();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(13, 11);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(53, 20);
            this.lblName.Text = "Santral";
            // 
            // comSave
            // 
            this.comSave.Location = new System.Drawing.Point(193, 401);
            this.comSave.Name = "comSave";
            this.comSave.Size = new System.Drawing.Size(99, 30);
            this.comSave.TabIndex = 159;
            this.comSave.Text = "KAYIT";
            this.comSave.Click += new System.EventHandler(this.comSAVE_Click);
            // 
            // comCancel
            // 
            this.comCancel.Location = new System.Drawing.Point(376, 401);
            this.comCancel.Name = "comCancel";
            this.comCancel.Size = new System.Drawing.Size(99, 30);
            this.comCancel.TabIndex = 158;
            this.comCancel.Text = "KAPAT";
            this.comCancel.Click += new System.EventHandler(this.comCancel_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 20);
            this.label1.Text = "Ünite No";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(39, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 20);
            this.label2.Text = "Güç";
            // 
            // lblInd5
            // 
            this.lblInd5.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblInd5.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblInd5.Location = new System.Drawing.Point(134, 267);
            this.lblInd5.Name = "lblInd5";
            this.lblInd5.Size = new System.Drawing.Size(130, 24);
            this.lblInd5.Text = "Islem Modu";
            this.lblInd5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInd4
            // 
            this.lblInd4.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblInd4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblInd4.Location = new System.Drawing.Point(134, 240);
            this.lblInd4.Name = "lblInd4";
            this.lblInd4.Size = new System.Drawing.Size(130, 24);
            this.lblInd4.Text = "MCB";
            this.lblInd4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInd3
            // 
            this.lblInd3.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblInd3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblInd3.Location = new System.Drawing.Point(134, 211);
            this.lblInd3.Name = "lblInd3";
            this.lblInd3.Size = new System.Drawing.Size(130, 24);
            this.lblInd3.Text = "PFCO";
            this.lblInd3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInd2
            // 
            this.lblInd2.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblInd2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblInd2.Location = new System.Drawing.Point(134, 183);
            this.lblInd2.Name = "lblInd2";
            this.lblInd2.Size = new System.Drawing.Size(130, 24);
            this.lblInd2.Text = "Aktif";
            this.lblInd2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInd1
            // 
            this.lblInd1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblInd1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblInd1.Location = new System.Drawing.Point(134, 154);
            this.lblInd1.Name = "lblInd1";
            this.lblInd1.Size = new System.Drawing.Size(130, 24);
            this.lblInd1.Text = "PSet";
            this.lblInd1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInd0
            // 
            this.lblInd0.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblInd0.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblInd0.Location = new System.Drawing.Point(134, 126);
            this.lblInd0.Name = "lblInd0";
            this.lblInd0.Size = new System.Drawing.Size(130, 24);
            this.lblInd0.Text = "Frekans";
            this.lblInd0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMax
            // 
            this.lblMax.Location = new System.Drawing.Point(404, 103);
            this.lblMax.Name = "lblMax";
            this.lblMax.Size = new System.Drawing.Size(72, 20);
            this.lblMax.Text = "KANAL NO";
            // 
            // lblMin
            // 
            this.lblMin.Location = new System.Drawing.Point(293, 103);
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new System.Drawing.Size(72, 20);
            this.lblMin.Text = "SLOT";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(134, 295);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(130, 24);
            this.label3.Text = "Hız Egimi";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(134, 323);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(130, 24);
            this.label4.Text = "Olu Band";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // keyTextButton16
            // 
            this.keyTextButton16.DP = 0;
            this.keyTextButton16.KType = 1;
            this.keyTextButton16.Location = new System.Drawing.Point(381, 323);
            this.keyTextButton16.MaxLen = 15;
            this.keyTextButton16.MaxValue = 0D;
            this.keyTextButton16.MinValue = 0D;
            this.keyTextButton16.Name = "keyTextButton16";
            this.keyTextButton16.Size = new System.Drawing.Size(106, 22);
            this.keyTextButton16.TabIndex = 202;
            // 
            // keyTextButton15
            // 
            this.keyTextButton15.DP = 0;
            this.keyTextButton15.KType = 1;
            this.keyTextButton15.Location = new System.Drawing.Point(270, 323);
            this.keyTextButton15.MaxLen = 15;
            this.keyTextButton15.MaxValue = 0D;
            this.keyTextButton15.MinValue = 0D;
            this.keyTextButton15.Name = "keyTextButton15";
            this.keyTextButton15.Size = new System.Drawing.Size(106, 22);
            this.keyTextButton15.TabIndex = 201;
            // 
            // keyTextButton13
            // 
            this.keyTextButton13.DP = 0;
            this.keyTextButton13.KType = 1;
            this.keyTextButton13.Location = new System.Drawing.Point(270, 295);
            this.keyTextButton13.MaxLen = 15;
            this.keyTextButton13.MaxValue = 0D;
            this.keyTextButton13.MinValue = 0D;
            this.keyTextButton13.Name = "keyTextButton13";
            this.keyTextButton13.Size = new System.Drawing.Size(106, 22);
            this.keyTextButton13.TabIndex = 199;
            // 
            // keyTextButton14
            // 
            this.keyTextButton14.DP = 0;
            this.keyTextButton14.KType = 1;
            this.keyTextButton14.Location = new System.Drawing.Point(381, 295);
            this.keyTextButton14.MaxLen = 15;
            this.keyTextButton14.MaxValue = 0D;
            this.keyTextButton14.MinValue = 0D;
            this.keyTextButton14.Name = "keyTextButton14";
            this.keyTextButton14.Size = new System.Drawing.Size(106, 22);
            this.keyTextButton14.TabIndex = 198;
            // 
            // keyTextButton8
            // 
            this.keyTextButton8.DP = 0;
            this.keyTextButton8.KType = 1;
            this.keyTextButton8.Location = new System.Drawing.Point(381, 210);
            this.keyTextButton8.MaxLen = 15;
            this.keyTextButton8.MaxValue = 0D;
            this.keyTextButton8.MinValue = 0D;
            this.keyTextButton8.Name = "keyTextButton8";
            this.keyTextButton8.Size = new System.Drawing.Size(106, 22);
            this.keyTextButton8.TabIndex = 187;
            // 
            // keyTextButton7
            // 
            this.keyTextButton7.DP = 0;
            this.keyTextButton7.KType = 1;
            this.keyTextButton7.Location = new System.Drawing.Point(270, 211);
            this.keyTextButton7.MaxLen = 15;
            this.keyTextButton7.MaxValue = 0D;
            this.keyTextButton7.MinValue = 0D;
            this.keyTextButton7.Name = "keyTextButton7";
            this.keyTextButton7.Size = new System.Drawing.Size(106, 22);
            this.keyTextButton7.TabIndex = 186;
            // 
            // keyTextButton3
            // 
            this.keyTextButton3.DP = 0;
            this.keyTextButton3.KType = 1;
            this.keyTextButton3.Location = new System.Drawing.Point(270, 154);
            this.keyTextButton3.MaxLen = 15;
            this.keyTextButton3.MaxValue = 0D;
            this.keyTextButton3.MinValue = 0D;
            this.keyTextButton3.Name = "keyTextButton3";
            this.keyTextButton3.Size = new System.Drawing.Size(106, 22);
            this.keyTextButton3.TabIndex = 188;
            // 
            // keyTextButton6
            // 
            this.keyTextButton6.DP = 0;
            this.keyTextButton6.KType = 1;
            this.keyTextButton6.Location = new System.Drawing.Point(381, 182);
            this.keyTextButton6.MaxLen = 15;
            this.keyTextButton6.MaxValue = 0D;
            this.keyTextButton6.MinValue = 0D;
            this.keyTextButton6.Name = "keyTextButton6";
            this.keyTextButton6.Size = new System.Drawing.Size(106, 22);
            this.keyTextButton6.TabIndex = 181;
            // 
            // keyTextButton4
            // 
            this.keyTextButton4.DP = 0;
            this.keyTextButton4.KType = 1;
            this.keyTextButton4.Location = new System.Drawing.Point(381, 154);
            this.keyTextButton4.MaxLen = 15;
            this.keyTextButton4.MaxValue = 0D;
            this.keyTextButton4.MinValue = 0D;
            this.keyTextButton4.Name = "keyTextButton4";
            this.keyTextButton4.Size = new System.Drawing.Size(106, 22);
            this.keyTextButton4.TabIndex = 185;
            // 
            // keyTextButton5
            // 
            this.keyTextButton5.DP = 0;
            this.keyTextButton5.KType = 1;
            this.keyTextButton5.Location = new System.Drawing.Point(270, 183);
            this.keyTextButton5.MaxLen = 15;
            this.keyTextButton5.MaxValue = 0D;
            this.keyTextButton5.MinValue = 0D;
            this.keyTextButton5.Name = "keyTextButton5";
            this.keyTextButton5.Size = new System.Drawing.Size(106, 22);
            this.keyTextButton5.TabIndex = 178;
            // 
            // keyTextButton12
            // 
            this.keyTextButton12.DP = 0;
            this.keyTextButton12.KType = 1;
            this.keyTextButton12.Location = new System.Drawing.Point(381, 267);
            this.keyTextButton12.MaxLen = 15;
            this.keyTextButton12.MaxValue = 0D;
            this.keyTextButton12.MinValue = 0D;
            this.keyTextButton12.Name = "keyTextButton12";
            this.keyTextButton12.Size = new System.Drawing.Size(106, 22);
            this.keyTextButton12.TabIndex = 183;
            // 
            // keyTextButton10
            // 
            this.keyTextButton10.DP = 0;
            this.keyTextButton10.KType = 1;
            this.keyTextButton10.Location = new System.Drawing.Point(381, 239);
            this.keyTextButton10.MaxLen = 15;
            this.keyTextButton10.MaxValue = 0D;
            this.keyTextButton10.MinValue = 0D;
            this.keyTextButton10.Name = "keyTextButton10";
            this.keyTextButton10.Size = new System.Drawing.Size(106, 22);
            this.keyTextButton10.TabIndex = 184;
            // 
            // keyTextButton11
            // 
            this.keyTextButton11.DP = 0;
            this.keyTextButton11.KType = 1;
            this.keyTextButton11.Location = new System.Drawing.Point(270, 267);
            this.keyTextButton11.MaxLen = 15;
            this.keyTextButton11.MaxValue = 0D;
            this.keyTextButton11.MinValue = 0D;
            this.keyTextButton11.Name = "keyTextButton11";
            this.keyTextButton11.Size = new System.Drawing.Size(106, 22);
            this.keyTextButton11.TabIndex = 177;
            // 
            // keyTextButton9
            // 
            this.keyTextButton9.DP = 0;
            this.keyTextButton9.KType = 1;
            this.keyTextButton9.Location = new System.Drawing.Point(270, 239);
            this.keyTextButton9.MaxLen = 15;
            this.keyTextButton9.MaxValue = 0D;
            this.keyTextButton9.MinValue = 0D;
            this.keyTextButton9.Name = "keyTextButton9";
            this.keyTextButton9.Size = new System.Drawing.Size(106, 22);
            this.keyTextButton9.TabIndex = 179;
            // 
            // keyTextButton1
            // 
            this.keyTextButton1.DP = 0;
            this.keyTextButton1.KType = 1;
            this.keyTextButton1.Location = new System.Drawing.Point(270, 126);
            this.keyTextButton1.MaxLen = 15;
            this.keyTextButton1.MaxValue = 0D;
            this.keyTextButton1.MinValue = 0D;
            this.keyTextButton1.Name = "keyTextButton1";
            this.keyTextButton1.Size = new System.Drawing.Size(106, 22);
            this.keyTextButton1.TabIndex = 182;
            // 
            // keyTextButton2
            // 
            this.keyTextButton2.DP = 0;
            this.keyTextButton2.KType = 1;
            this.keyTextButton2.Location = new System.Drawing.Point(381, 126);
            this.keyTextButton2.MaxLen = 15;
            this.keyTextButton2.MaxValue = 0D;
            this.keyTextButton2.MinValue = 0D;
            this.keyTextButton2.Name = "keyTextButton2";
            this.keyTextButton2.Size = new System.Drawing.Size(106, 22);
            this.keyTextButton2.TabIndex = 180;
            // 
            // textKap
            // 
            this.textKap.DP = 0;
            this.textKap.KType = 1;
            this.textKap.Location = new System.Drawing.Point(71, 76);
            this.textKap.MaxLen = 15;
            this.textKap.MaxValue = 0D;
            this.textKap.MinValue = 0D;
            this.textKap.Name = "textKap";
            this.textKap.Size = new System.Drawing.Size(177, 28);
            this.textKap.TabIndex = 165;
            // 
            // textUnite
            // 
            this.textUnite.DP = 0;
            this.textUnite.KType = 1;
            this.textUnite.Location = new System.Drawing.Point(72, 41);
            this.textUnite.MaxLen = 15;
            this.textUnite.MaxValue = 0D;
            this.textUnite.MinValue = 0D;
            this.textUnite.Name = "textUnite";
            this.textUnite.Size = new System.Drawing.Size(69, 28);
            this.textUnite.TabIndex = 162;
            // 
            // textName
            // 
            this.textName.DP = 0;
            this.textName.KType = 1;
            this.textName.Location = new System.Drawing.Point(72, 9);
            this.textName.MaxLen = 15;
            this.textName.MaxValue = 0D;
            this.textName.MinValue = 0D;
            this.textName.Name = "textName";
            this.textName.Size = new System.Drawing.Size(259, 28);
            this.textName.TabIndex = 0;
            // 
            // keyTextButton17
            // 
            this.keyTextButton17.DP = 0;
            this.keyTextButton17.KType = 1;
            this.keyTextButton17.Location = new System.Drawing.Point(270, 351);
            this.keyTextButton17.MaxLen = 15;
            this.keyTextButton17.MaxValue = 0D;
            this.keyTextButton17.MinValue = 0D;
            this.keyTextButton17.Name = "keyTextButton17";
            this.keyTextButton17.Size = new System.Drawing.Size(106, 22);
            this.keyTextButton17.TabIndex = 215;
            // 
            // keyTextButton18
            // 
            this.keyTextButton18.DP = 0;
            this.keyTextButton18.KType = 1;
            this.keyTextButton18.Location = new System.Drawing.Point(382, 351);
            this.keyTextButton18.MaxLen = 15;
            this.keyTextButton18.MaxValue = 0D;
            this.keyTextButton18.MinValue = 0D;
            this.keyTextButton18.Name = "keyTextButton18";
            this.keyTextButton18.Size = new System.Drawing.Size(106, 22);
            this.keyTextButton18.TabIndex = 216;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label5.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(134, 351);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(130, 24);
            this.label5.Text = "PFC REZERV";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // EUASfrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.keyTextButton18);
            this.Controls.Add(this.keyTextButton17);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.keyTextButton16);
            this.Controls.Add(this.keyTextButton15);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.keyTextButton13);
            this.Controls.Add(this.keyTextButton14);
            this.Controls.Add(this.lblInd5);
            this.Controls.Add(this.lblInd4);
            this.Controls.Add(this.lblInd3);
            this.Controls.Add(this.lblInd2);
            this.Controls.Add(this.lblInd1);
            this.Controls.Add(this.lblInd0);
            this.Controls.Add(this.keyTextButton8);
            this.Controls.Add(this.keyTextButton7);
            this.Controls.Add(this.keyTextButton3);
            this.Controls.Add(this.keyTextButton6);
            this.Controls.Add(this.keyTextButton4);
            this.Controls.Add(this.keyTextButton5);
            this.Controls.Add(this.keyTextButton12);
            this.Controls.Add(this.keyTextButton10);
            this.Controls.Add(this.keyTextButton11);
            this.Controls.Add(this.keyTextButton9);
            this.Controls.Add(this.keyTextButton1);
            this.Controls.Add(this.keyTextButton2);
            this.Controls.Add(this.lblMax);
            this.Controls.Add(this.lblMin);
            this.Controls.Add(this.textKap);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textUnite);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comSave);
            this.Controls.Add(this.comCancel);
            this.Controls.Add(this.textName);
            this.Controls.Add(this.lblName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EUASfrm";
            this.Text = "EUASfrm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.EUASfrm_Load);
            this.ResumeLayout(false);
        }

        #endregion
        private ZalroVik.KeyTextButton textName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Button comSave;
        private System.Windows.Forms.Button comCancel;
        private ZalroVik.KeyTextButton textUnite;
        private System.Windows.Forms.Label label1;
        private ZalroVik.KeyTextButton textKap;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblInd5;
        private System.Windows.Forms.Label lblInd4;
        private System.Windows.Forms.Label lblInd3;
        private System.Windows.Forms.Label lblInd2;
        private System.Windows.Forms.Label lblInd1;
        private System.Windows.Forms.Label lblInd0;
        private ZalroVik.KeyTextButton keyTextButton8;
        private ZalroVik.KeyTextButton keyTextButton7;
        private ZalroVik.KeyTextButton keyTextButton3;
        private ZalroVik.KeyTextButton keyTextButton6;
        private ZalroVik.KeyTextButton keyTextButton4;
        private ZalroVik.KeyTextButton keyTextButton5;
        private ZalroVik.KeyTextButton keyTextButton12;
        private ZalroVik.KeyTextButton keyTextButton10;
        private ZalroVik.KeyTextButton keyTextButton11;
        private ZalroVik.KeyTextButton keyTextButton9;
        private ZalroVik.KeyTextButton keyTextButton1;
        private ZalroVik.KeyTextButton keyTextButton2;
        private System.Windows.Forms.Label lblMax;
        private System.Windows.Forms.Label lblMin;
        private System.Windows.Forms.Label label3;
        private ZalroVik.KeyTextButton keyTextButton13;
        private ZalroVik.KeyTextButton keyTextButton14;
        private ZalroVik.KeyTextButton keyTextButton15; 
        private ZalroVik.KeyTextButton keyTextButton16;
        private System.Windows.Forms.Label label4;
        private ZalroVik.KeyTextButton keyTextButton17;
        private ZalroVik.KeyTextButton keyTextButton18;
        private System.Windows.Forms.Label label5;
    }
}
