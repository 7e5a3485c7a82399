/*
 * Lays out the relay test dialog: sixteen relay button and label rows plus a close button on a
 * top-most form with no control box. Every relay button starts as "OFF" and is wired to
 * comRelay1_Click, which flips that button between ON and OFF and rebuilds the slot's TestValue
 * from the texts of the visible buttons. The constructor puts these controls into the Labels and
 * Buttons arrays and hides the rows beyond the slot's output count.
 */
using ZalroVik;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LorroBex
{
    public partial class RELAYTEST : Form
    {
        /// <summary>
        /// Assigned once in the constructor after LoadLanguage, then initialised with Init and
        /// SetMainForm.
        /// </summary>
        readonly TFormNavigator Nav;

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The components container is disposed only when disposing is true and it exists;
        /// base.Dispose runs in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Button comClose;
        private System.Windows.Forms.Button comRelay1;
        private System.Windows.Forms.Label lblRelay1;
        private System.Windows.Forms.Button comRelay2;
        private System.Windows.Forms.Label lblRelay2;
        private System.Windows.Forms.Button comRelay3;
        private System.Windows.Forms.Label lblRelay3;
        private System.Windows.Forms.Button comRelay4;
        private System.Windows.Forms.Label lblRelay4;
        private System.Windows.Forms.Button comRelay5;
        private System.Windows.Forms.Label lblRelay5;
        private System.Windows.Forms.Button comRelay6;
        private System.Windows.Forms.Label lblRelay6;
        private System.Windows.Forms.Button comRelay12;
        private System.Windows.Forms.Label lblRelay12;
        private System.Windows.Forms.Button comRelay11;
        private System.Windows.Forms.Label lblRelay11;
        private System.Windows.Forms.Button comRelay10;
        private System.Windows.Forms.Label lblRelay10;
        private System.Windows.Forms.Button comRelay9;
        private System.Windows.Forms.Label lblRelay9;
        private System.Windows.Forms.Button comRelay8;
        private System.Windows.Forms.Label lblRelay8;
        private System.Windows.Forms.Button comRelay7;
        private System.Windows.Forms.Label lblRelay7;
        private System.Windows.Forms.Button comRelay16;
        private System.Windows.Forms.Label lblRelay16;
        private System.Windows.Forms.Button comRelay15;
        private System.Windows.Forms.Label lblRelay15;
        private System.Windows.Forms.Button comRelay14;
        private System.Windows.Forms.Label lblRelay14;
        private System.Windows.Forms.Button comRelay13;
        private System.Windows.Forms.Label lblRelay13;

        /// <summary>
        /// Must run before the constructor fills the Labels and Buttons arrays, since those fields
        /// stay null until it runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.comClose = new System.Windows.Forms.Button();
            this.comRelay1 = new System.Windows.Forms.Button();
            this.lblRelay1 = new System.Windows.Forms.Label();
            this.comRelay2 = new System.Windows.Forms.Button();
            this.lblRelay2 = new System.Windows.Forms.Label();
            this.comRelay3 = new System.Windows.Forms.Button();
            this.lblRelay3 = new System.Windows.Forms.Label();
            this.comRelay4 = new System.Windows.Forms.Button();
            this.lblRelay4 = new System.Windows.Forms.Label();
            this.comRelay5 = new System.Windows.Forms.Button();
            this.lblRelay5 = new System.Windows.Forms.Label();
            this.comRelay6 = new System.Windows.Forms.Button();
            this.lblRelay6 = new System.Windows.Forms.Label();
            this.comRelay12 = new System.Windows.Forms.Button();
            this.lblRelay12 = new System.Windows.Forms.Label();
            this.comRelay11 = new System.Windows.Forms.Button();
            this.lblRelay11 = new System.Windows.Forms.Label();
            this.comRelay10 = new System.Windows.Forms.Button();
            this.lblRelay10 = new System.Windows.Forms.Label();
            this.comRelay9 = new System.Windows.Forms.Button();
            this.lblRelay9 = new System.Windows.Forms.Label();
            this.comRelay8 = new System.Windows.Forms.Button();
            this.lblRelay8 = new System.Windows.Forms.Label();
            this.comRelay7 = new System.Windows.Forms.Button();
            this.lblRelay7 = new System.Windows.Forms.Label();
            this.comRelay16 = new System.Windows.Forms.Button();
            this.lblRelay16 = new System.Windows.Forms.Label();
            this.comRelay15 = new System.Windows.Forms.Button();
            this.lblRelay15 = new System.Windows.Forms.Label();
            this.comRelay14 = new System.Windows.Forms.Button();
            this.lblRelay14 = new System.Windows.Forms.Label();
            this.comRelay13 = new System.Windows.Forms.Button();
            this.lblRelay13 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // comClose
            // 
            this.comClose.Location = new System.Drawing.Point(521, 411);
            this.comClose.Name = "comClose";
            this.comClose.Size = new System.Drawing.Size(99, 30);
            this.comClose.TabIndex = 79;
            this.comClose.Text = "CLOSE";
            this.comClose.Click += new System.EventHandler(comClose_Click);
            // 
            // comRelay1
            // 
            this.comRelay1.Location = new System.Drawing.Point(117, 5);
            this.comRelay1.Name = "comRelay1";
            this.comRelay1.Size = new System.Drawing.Size(148, 24);
            this.comRelay1.TabIndex = 78;
            this.comRelay1.Tag = "0";
            this.comRelay1.Text = "OFF";
            this.comRelay1.Click += new System.EventHandler(comRelay1_Click);
            // 
            // lblRelay1
            // 
            this.lblRelay1.Location = new System.Drawing.Point(28, 5);
            this.lblRelay1.Name = "lblRelay1";
            this.lblRelay1.Size = new System.Drawing.Size(83, 20);
            this.lblRelay1.Text = "RELAY 1";
            // 
            // comRelay2
            // 
            this.comRelay2.Location = new System.Drawing.Point(117, 31);
            this.comRelay2.Name = "comRelay2";
            this.comRelay2.Size = new System.Drawing.Size(148, 24);
            this.comRelay2.TabIndex = 82;
            this.comRelay2.Tag = "1";
            this.comRelay2.Text = "OFF";
            this.comRelay2.Click += new System.EventHandler(comRelay1_Click);
            // 
            // lblRelay2
            // 
            this.lblRelay2.Location = new System.Drawing.Point(28, 31);
            this.lblRelay2.Name = "lblRelay2";
            this.lblRelay2.Size = new System.Drawing.Size(83, 20);
            this.lblRelay2.Text = "RELAY 2";
            // 
            // comRelay3
            // 
            this.comRelay3.Location = new System.Drawing.Point(117, 57);
            this.comRelay3.Name = "comRelay3";
            this.comRelay3.Size = new System.Drawing.Size(148, 24);
            this.comRelay3.TabIndex = 85;
            this.comRelay3.Tag = "2";
            this.comRelay3.Text = "OFF";
            this.comRelay3.Click += new System.EventHandler(comRelay1_Click);
            // 
            // lblRelay3
            // 
            this.lblRelay3.Location = new System.Drawing.Point(28, 57);
            this.lblRelay3.Name = "lblRelay3";
            this.lblRelay3.Size = new System.Drawing.Size(83, 20);
            this.lblRelay3.Text = "RELAY 3";
            // 
            // comRelay4
            // 
            this.comRelay4.Location = new System.Drawing.Point(117, 83);
            this.comRelay4.Name = "comRelay4";
            this.comRelay4.Size = new System.Drawing.Size(148, 24);
            this.comRelay4.TabIndex = 88;
            this.comRelay4.Tag = "3";
            this.comRelay4.Text = "OFF";
            this.comRelay4.Click += new System.EventHandler(comRelay1_Click);
            // 
            // lblRelay4
            // 
            this.lblRelay4.Location = new System.Drawing.Point(28, 83);
            this.lblRelay4.Name = "lblRelay4";
            this.lblRelay4.Size = new System.Drawing.Size(83, 20);
            this.lblRelay4.Text = "RELAY 4";
            // 
            // comRelay5
            // 
            this.comRelay5.Location = new System.Drawing.Point(117, 109);
            this.comRelay5.Name = "comRelay5";
            this.comRelay5.Size = new System.Drawing.Size(148, 24);
            this.comRelay5.TabIndex = 91;
            this.comRelay5.Tag = "4";
            this.comRelay5.Text = "OFF";
            this.comRelay5.Click += new System.EventHandler(comRelay1_Click);
            // 
            // lblRelay5
            // 
            this.lblRelay5.Location = new System.Drawing.Point(28, 109);
            this.lblRelay5.Name = "lblRelay5";
            this.lblRelay5.Size = new System.Drawing.Size(83, 20);
            this.lblRelay5.Text = "RELAY 5";
            // 
            // comRelay6
            // 
            this.comRelay6.Location = new System.Drawing.Point(117, 135);
            this.comRelay6.Name = "comRelay6";
            this.comRelay6.Size = new System.Drawing.Size(148, 24);
            this.comRelay6.TabIndex = 94;
            this.comRelay6.Tag = "5";
            this.comRelay6.Text = "OFF";
            this.comRelay6.Click += new System.EventHandler(comRelay1_Click);
            // 
            // lblRelay6
            // 
            this.lblRelay6.Location = new System.Drawing.Point(28, 135);
            this.lblRelay6.Name = "lblRelay6";
            this.lblRelay6.Size = new System.Drawing.Size(83, 20);
            this.lblRelay6.Text = "RELAY 6";
            // 
            // comRelay12
            // 
            this.comRelay12.Location = new System.Drawing.Point(117, 291);
            this.comRelay12.Name = "comRelay12";
            this.comRelay12.Size = new System.Drawing.Size(148, 24);
            this.comRelay12.TabIndex = 112;
            this.comRelay12.Tag = "11";
            this.comRelay12.Text = "OFF";
            this.comRelay12.Click += new System.EventHandler(comRelay1_Click);
            // 
            // lblRelay12
            // 
            this.lblRelay12.Location = new System.Drawing.Point(28, 291);
            this.lblRelay12.Name = "lblRelay12";
            this.lblRelay12.Size = new System.Drawing.Size(83, 20);
            this.lblRelay12.Text = "RELAY 12";
            // 
            // comRelay11
            // 
            this.comRelay11.Location = new System.Drawing.Point(117, 265);
            this.comRelay11.Name = "comRelay11";
            this.comRelay11.Size = new System.Drawing.Size(148, 24);
            this.comRelay11.TabIndex = 111;
            this.comRelay11.Tag = "10";
            this.comRelay11.Text = "OFF";
            this.comRelay11.Click += new System.EventHandler(comRelay1_Click);
            // 
            // lblRelay11
            // 
            this.lblRelay11.Location = new System.Drawing.Point(28, 265);
            this.lblRelay11.Name = "lblRelay11";
            this.lblRelay11.Size = new System.Drawing.Size(83, 20);
            this.lblRelay11.Text = "RELAY 11";
            // 
            // comRelay10
            // 
            this.comRelay10.Location = new System.Drawing.Point(117, 239);
            this.comRelay10.Name = "comRelay10";
            this.comRelay10.Size = new System.Drawing.Size(148, 24);
            this.comRelay10.TabIndex = 110;
            this.comRelay10.Tag = "9";
            this.comRelay10.Text = "OFF";
            this.comRelay10.Click += new System.EventHandler(comRelay1_Click);
            // 
            // lblRelay10
            // 
            this.lblRelay10.Location = new System.Drawing.Point(28, 239);
            this.lblRelay10.Name = "lblRelay10";
            this.lblRelay10.Size = new System.Drawing.Size(83, 20);
            this.lblRelay10.Text = "RELAY 10";
            // 
            // comRelay9
            // 
            this.comRelay9.Location = new System.Drawing.Point(117, 213);
            this.comRelay9.Name = "comRelay9";
            this.comRelay9.Size = new System.Drawing.Size(148, 24);
            this.comRelay9.TabIndex = 109;
            this.comRelay9.Tag = "8";
            this.comRelay9.Text = "OFF";
            this.comRelay9.Click += new System.EventHandler(comRelay1_Click);
            // 
            // lblRelay9
            // 
            this.lblRelay9.Location = new System.Drawing.Point(28, 213);
            this.lblRelay9.Name = "lblRelay9";
            this.lblRelay9.Size = new System.Drawing.Size(83, 20);
            this.lblRelay9.Text = "RELAY 9";
            // 
            // comRelay8
            // 
            this.comRelay8.Location = new System.Drawing.Point(117, 187);
            this.comRelay8.Name = "comRelay8";
            this.comRelay8.Size = new System.Drawing.Size(148, 24);
            this.comRelay8.TabIndex = 108;
            this.comRelay8.Tag = "7";
            this.comRelay8.Text = "OFF";
            this.comRelay8.Click += new System.EventHandler(comRelay1_Click);
            // 
            // lblRelay8
            // 
            this.lblRelay8.Location = new System.Drawing.Point(28, 187);
            this.lblRelay8.Name = "lblRelay8";
            this.lblRelay8.Size = new System.Drawing.Size(83, 20);
            this.lblRelay8.Text = "RELAY 8";
            // 
            // comRelay7
            // 
            this.comRelay7.Location = new System.Drawing.Point(117, 161);
            this.comRelay7.Name = "comRelay7";
            this.comRelay7.Size = new System.Drawing.Size(148, 24);
            this.comRelay7.TabIndex = 107;
            this.comRelay7.Tag = "6";
            this.comRelay7.Text = "OFF";
            this.comRelay7.Click += new System.EventHandler(comRelay1_Click);
            // 
            // lblRelay7
            // 
            this.lblRelay7.Location = new System.Drawing.Point(28, 161);
            this.lblRelay7.Name = "lblRelay7";
            this.lblRelay7.Size = new System.Drawing.Size(83, 20);
            this.lblRelay7.Text = "RELAY 7";
            // 
            // comRelay16
            // 
            this.comRelay16.Location = new System.Drawing.Point(117, 395);
            this.comRelay16.Name = "comRelay16";
            this.comRelay16.Size = new System.Drawing.Size(148, 24);
            this.comRelay16.TabIndex = 126;
            this.comRelay16.Tag = "15";
            this.comRelay16.Text = "OFF";
            this.comRelay16.Click += new System.EventHandler(comRelay1_Click);
            // 
            // lblRelay16
            // 
            this.lblRelay16.Location = new System.Drawing.Point(28, 395);
            this.lblRelay16.Name = "lblRelay16";
            this.lblRelay16.Size = new System.Drawing.Size(83, 20);
            this.lblRelay16.Text = "RELAY 16";
            // 
            // comRelay15
            // 
            this.comRelay15.Location = new System.Drawing.Point(117, 369);
            this.comRelay15.Name = "comRelay15";
            this.comRelay15.Size = new System.Drawing.Size(148, 24);
            this.comRelay15.TabIndex = 125;
            this.comRelay15.Tag = "14";
            this.comRelay15.Text = "OFF";
            this.comRelay15.Click += new System.EventHandler(comRelay1_Click);
            // 
            // lblRelay15
            // 
            this.lblRelay15.Location = new System.Drawing.Point(28, 369);
            this.lblRelay15.Name = "lblRelay15";
            this.lblRelay15.Size = new System.Drawing.Size(83, 20);
            this.lblRelay15.Text = "RELAY 15";
            // 
            // comRelay14
            // 
            this.comRelay14.Location = new System.Drawing.Point(117, 343);
            this.comRelay14.Name = "comRelay14";
            this.comRelay14.Size = new System.Drawing.Size(148, 24);
            this.comRelay14.TabIndex = 124;
            this.comRelay14.Tag = "13";
            this.comRelay14.Text = "OFF";
            this.comRelay14.Click += new System.EventHandler(comRelay1_Click);
            // 
            // lblRelay14
            // 
            this.lblRelay14.Location = new System.Drawing.Point(28, 343);
            this.lblRelay14.Name = "lblRelay14";
            this.lblRelay14.Size = new System.Drawing.Size(83, 20);
            this.lblRelay14.Text = "RELAY 14";
            // 
            // comRelay13
            // 
            this.comRelay13.Location = new System.Drawing.Point(117, 317);
            this.comRelay13.Name = "comRelay13";
            this.comRelay13.Size = new System.Drawing.Size(148, 24);
            this.comRelay13.TabIndex = 123;
            this.comRelay13.Tag = "12";
            this.comRelay13.Text = "OFF";
            this.comRelay13.Click += new System.EventHandler(comRelay1_Click);
            // 
            // lblRelay13
            // 
            this.lblRelay13.Location = new System.Drawing.Point(28, 317);
            this.lblRelay13.Name = "lblRelay13";
            this.lblRelay13.Size = new System.Drawing.Size(83, 20);
            this.lblRelay13.Text = "RELAY 13";
            // 
            // RELAYTEST
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.comRelay16);
            this.Controls.Add(this.lblRelay16);
            this.Controls.Add(this.comRelay15);
            this.Controls.Add(this.lblRelay15);
            this.Controls.Add(this.comRelay14);
            this.Controls.Add(this.lblRelay14);
            this.Controls.Add(this.comRelay13);
            this.Controls.Add(this.lblRelay13);
            this.Controls.Add(this.comRelay12);
            this.Controls.Add(this.lblRelay12);
            this.Controls.Add(this.comRelay11);
            this.Controls.Add(this.lblRelay11);
            this.Controls.Add(this.comRelay10);
            this.Controls.Add(this.lblRelay10);
            this.Controls.Add(this.comRelay9);
            this.Controls.Add(this.lblRelay9);
            this.Controls.Add(this.comRelay8);
            this.Controls.Add(this.lblRelay8);
            this.Controls.Add(this.comRelay7);
            this.Controls.Add(this.lblRelay7);
            this.Controls.Add(this.comRelay6);
            this.Controls.Add(this.lblRelay6);
            this.Controls.Add(this.comRelay5);
            this.Controls.Add(this.lblRelay5);
            this.Controls.Add(this.comRelay4);
            this.Controls.Add(this.lblRelay4);
            this.Controls.Add(this.comRelay3);
            this.Controls.Add(this.lblRelay3);
            this.Controls.Add(this.comRelay2);
            this.Controls.Add(this.lblRelay2);
            this.Controls.Add(this.comClose);
            this.Controls.Add(this.comRelay1);
            this.Controls.Add(this.lblRelay1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RELAYTEST";
            this.Text = "RELAY CARD TEST";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
