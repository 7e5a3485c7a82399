using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroVik
{
	public partial class SELECTCOLOR : Form
	{
		private IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.mainMenu1 = new MainMenu();
			this.button9 = new Button();
			this.button10 = new Button();
			this.button11 = new Button();
			this.button12 = new Button();
			this.button5 = new Button();
			this.button6 = new Button();
			this.button7 = new Button();
			this.button8 = new Button();
			this.button4 = new Button();
			this.button3 = new Button();
			this.button2 = new Button();
			this.button1 = new Button();
			this.comCancel = new Button();
			base.SuspendLayout();
			this.button9.BackColor = Color.Cyan;
			this.button9.Font = new Font("Tahoma", 14f, FontStyle.Bold);
			this.button9.ForeColor = Color.Cyan;
			this.button9.Location = new Point(4, 278);
			this.button9.Name = "button9";
			this.button9.Size = new Size(184, 49);
			this.button9.TabIndex = 23;
			this.button9.Text = "Cyan";
			this.button9.Click += new EventHandler(button1_Click);
			this.button10.BackColor = Color.SlateBlue;
			this.button10.Font = new Font("Tahoma", 14f, FontStyle.Bold);
			this.button10.ForeColor = Color.SlateBlue;
			this.button10.Location = new Point(193, 58);
			this.button10.Name = "button10";
			this.button10.Size = new Size(184, 49);
			this.button10.TabIndex = 22;
			this.button10.Text = "Slate Blue";
			this.button10.Click += new EventHandler(button1_Click);
			this.button11.BackColor = Color.Maroon;
			this.button11.Font = new Font("Tahoma", 14f, FontStyle.Bold);
			this.button11.ForeColor = Color.Maroon;
			this.button11.Location = new Point(193, 3);
			this.button11.Name = "button11";
			this.button11.Size = new Size(184, 49);
			this.button11.TabIndex = 21;
			this.button11.Text = "Maroon";
			this.button11.Click += new EventHandler(button1_Click);
			this.button12.BackColor = Color.DarkOrange;
			this.button12.Font = new Font("Tahoma", 14f, FontStyle.Bold);
			this.button12.ForeColor = Color.DarkOrange;
			this.button12.Location = new Point(3, 168);
			this.button12.Name = "button12";
			this.button12.Size = new Size(184, 49);
			this.button12.TabIndex = 20;
			this.button12.Text = "Orange";
			this.button12.Click += new EventHandler(button1_Click);
			this.button5.BackColor = Color.LightCoral;
			this.button5.Font = new Font("Tahoma", 14f, FontStyle.Bold);
			this.button5.ForeColor = Color.LightCoral;
			this.button5.Location = new Point(193, 168);
			this.button5.Name = "button5";
			this.button5.Size = new Size(184, 49);
			this.button5.TabIndex = 19;
			this.button5.Text = "Light Corol";
			this.button5.Click += new EventHandler(button1_Click);
			this.button6.BackColor = Color.Yellow;
			this.button6.Font = new Font("Tahoma", 14f, FontStyle.Bold);
			this.button6.ForeColor = Color.Yellow;
			this.button6.Location = new Point(193, 113);
			this.button6.Name = "button6";
			this.button6.Size = new Size(184, 49);
			this.button6.TabIndex = 18;
			this.button6.Text = "Yellow";
			this.button6.Click += new EventHandler(button1_Click);
			this.button7.BackColor = Color.DarkGreen;
			this.button7.Font = new Font("Tahoma", 14f, FontStyle.Bold);
			this.button7.ForeColor = Color.DarkGreen;
			this.button7.Location = new Point(194, 278);
			this.button7.Name = "button7";
			this.button7.Size = new Size(184, 49);
			this.button7.TabIndex = 17;
			this.button7.Text = "DarkGreen";
			this.button7.Click += new EventHandler(button1_Click);
			this.button8.BackColor = Color.Blue;
			this.button8.Font = new Font("Tahoma", 14f, FontStyle.Bold);
			this.button8.ForeColor = Color.Blue;
			this.button8.Location = new Point(3, 58);
			this.button8.Name = "button8";
			this.button8.Size = new Size(184, 49);
			this.button8.TabIndex = 16;
			this.button8.Text = "Blue";
			this.button8.Click += new EventHandler(button1_Click);
			this.button4.BackColor = Color.Lime;
			this.button4.Font = new Font("Tahoma", 14f, FontStyle.Bold);
			this.button4.ForeColor = Color.Lime;
			this.button4.Location = new Point(3, 113);
			this.button4.Name = "button4";
			this.button4.Size = new Size(184, 49);
			this.button4.TabIndex = 15;
			this.button4.Text = "Green";
			this.button4.Click += new EventHandler(button1_Click);
			this.button3.BackColor = Color.DarkCyan;
			this.button3.Font = new Font("Tahoma", 14f, FontStyle.Bold);
			this.button3.ForeColor = Color.DarkCyan;
			this.button3.Location = new Point(194, 223);
			this.button3.Name = "button3";
			this.button3.Size = new Size(184, 49);
			this.button3.TabIndex = 14;
			this.button3.Text = "DarkCyan";
			this.button3.Click += new EventHandler(button1_Click);
			this.button2.BackColor = Color.Magenta;
			this.button2.Font = new Font("Tahoma", 14f, FontStyle.Bold);
			this.button2.ForeColor = Color.Magenta;
			this.button2.Location = new Point(3, 223);
			this.button2.Name = "button2";
			this.button2.Size = new Size(184, 49);
			this.button2.TabIndex = 13;
			this.button2.Text = "Magenta";
			this.button2.Click += new EventHandler(button1_Click);
			this.button1.BackColor = Color.Red;
			this.button1.Font = new Font("Tahoma", 14f, FontStyle.Bold);
			this.button1.ForeColor = Color.Red;
			this.button1.Location = new Point(3, 3);
			this.button1.Name = "button1";
			this.button1.Size = new Size(184, 49);
			this.button1.TabIndex = 12;
			this.button1.Text = "Red";
			this.button1.Click += new EventHandler(button1_Click);
			this.comCancel.Location = new Point(279, 333);
			this.comCancel.Name = "comCancel";
			this.comCancel.Size = new Size(99, 30);
			this.comCancel.TabIndex = 25;
			this.comCancel.Text = "CANCEL";
			this.comCancel.Click += new EventHandler(comCancel_Click_1);
			base.AutoScaleDimensions = new SizeF(96f, 96f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.AutoScroll = true;
			base.ClientSize = new Size(381, 377);
			base.ControlBox = false;
			base.Controls.Add(this.comCancel);
			base.Controls.Add(this.button9);
			base.Controls.Add(this.button10);
			base.Controls.Add(this.button11);
			base.Controls.Add(this.button12);
			base.Controls.Add(this.button5);
			base.Controls.Add(this.button6);
			base.Controls.Add(this.button7);
			base.Controls.Add(this.button8);
			base.Controls.Add(this.button4);
			base.Controls.Add(this.button3);
			base.Controls.Add(this.button2);
			base.Controls.Add(this.button1);
			base.Name = "SELECTCOLOR";
			this.Text = "SELECT COLOR";
			base.TopMost = true;
			base.ResumeLayout(false);
		}
	}
}
