namespace LorroBex
{
    public partial class CHANNEL : System.Windows.Forms.Form
    {
        private enum Tabs {
            tabAIN, tabAlarm1, tabAlarm2, tabTOT, tabREC, tabModbus, tabMathAnalog, tabMathDigital, tabRelay, tabDigital, tabAOUT};

        private void InitializeComponent()
        {
            this.comCancel = new System.Windows.Forms.Button();
            this.comSave = new System.Windows.Forms.Button();
            this.comChannel6 = new System.Windows.Forms.Button();
            this.comChannel5 = new System.Windows.Forms.Button();
            this.comChannel4 = new System.Windows.Forms.Button();
            this.comChannel3 = new System.Windows.Forms.Button();
            this.comChannel2 = new System.Windows.Forms.Button();
            this.comChannel1 = new System.Windows.Forms.Button();
            this.tabAIN = new System.Windows.Forms.TabControl();
            this.tabAINInput = new System.Windows.Forms.TabPage();
            this.tabAlarm1 = new System.Windows.Forms.TabPage();
            this.tabAlarm2 = new System.Windows.Forms.TabPage();
            this.tabTotal = new System.Windows.Forms.TabPage();
            this.tabRecord = new System.Windows.Forms.TabPage();
            this.tabDigitalInput = new System.Windows.Forms.TabPage();
            this.tabRelay = new System.Windows.Forms.TabPage();
            this.tabModbusInput = new System.Windows.Forms.TabPage();
            this.tabMathAnalog = new System.Windows.Forms.TabPage();
            this.tabMathDigital = new System.Windows.Forms.TabPage();
            this.tabAOUT = new System.Windows.Forms.TabPage();
            this.comChannel12 = new System.Windows.Forms.Button();
            this.comChannel11 = new System.Windows.Forms.Button();
            this.comChannel10 = new System.Windows.Forms.Button();
            this.comChannel9 = new System.Windows.Forms.Button();
            this.comChannel8 = new System.Windows.Forms.Button();
            this.comChannel7 = new System.Windows.Forms.Button();
            this.comChannel16 = new System.Windows.Forms.Button();
            this.comChannel15 = new System.Windows.Forms.Button();
            this.comChannel14 = new System.Windows.Forms.Button();
            this.comChannel13 = new System.Windows.Forms.Button();
            this.cmbSlot = new ZalroVik.KeyTextButton();
            this.label1 = new System.Windows.Forms.Label();
            this.comApply = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.tabAIN.SuspendLayout();
            this.SuspendLayout();
            // 
            // comCancel
            // 
            this.comCancel.Location = new System.Drawing.Point(536, 422);
            this.comCancel.Name = "comCancel";
            this.comCancel.Size = new System.Drawing.Size(99, 30);
            this.comCancel.TabIndex = 36;
            this.comCancel.Text = "CLOSE";
            this.comCancel.Click += new System.EventHandler(this.comCancel_Click_1);
            // 
            // comSave
            // 
            this.comSave.Location = new System.Drawing.Point(430, 422);
            this.comSave.Name = "comSave";
            this.comSave.Size = new System.Drawing.Size(100, 30);
            this.comSave.TabIndex = 35;
            this.comSave.Text = "SAVE";
            this.comSave.Click += new System.EventHandler(this.comSave_Click_1);
            // 
            // comChannel6
            // 
            this.comChannel6.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.comChannel6.Location = new System.Drawing.Point(3, 162);
            this.comChannel6.Name = "comChannel6";
            this.comChannel6.Size = new System.Drawing.Size(68, 22);
            this.comChannel6.TabIndex = 34;
            this.comChannel6.Tag = "5";
            this.comChannel6.Text = "6";
            this.comChannel6.Click += new System.EventHandler(this.comChannel1_Click);
            // 
            // comChannel5
            // 
            this.comChannel5.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.comChannel5.Location = new System.Drawing.Point(3, 138);
            this.comChannel5.Name = "comChannel5";
            this.comChannel5.Size = new System.Drawing.Size(68, 22);
            this.comChannel5.TabIndex = 33;
            this.comChannel5.Tag = "4";
            this.comChannel5.Text = "5";
            this.comChannel5.Click += new System.EventHandler(this.comChannel1_Click);
            // 
            // comChannel4
            // 
            this.comChannel4.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.comChannel4.Location = new System.Drawing.Point(3, 114);
            this.comChannel4.Name = "comChannel4";
            this.comChannel4.Size = new System.Drawing.Size(68, 22);
            this.comChannel4.TabIndex = 32;
            this.comChannel4.Tag = "3";
            this.comChannel4.Text = "4";
            this.comChannel4.Click += new System.EventHandler(this.comChannel1_Click);
            // 
            // comChannel3
            // 
            this.comChannel3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.comChannel3.Location = new System.Drawing.Point(3, 90);
            this.comChannel3.Name = "comChannel3";
            this.comChannel3.Size = new System.Drawing.Size(68, 22);
            this.comChannel3.TabIndex = 31;
            this.comChannel3.Tag = "2";
            this.comChannel3.Text = "3";
            this.comChannel3.Click += new System.EventHandler(this.comChannel1_Click);
            // 
            // comChannel2
            // 
            this.comChannel2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.comChannel2.Location = new System.Drawing.Point(3, 66);
            this.comChannel2.Name = "comChannel2";
            this.comChannel2.Size = new System.Drawing.Size(68, 22);
            this.comChannel2.TabIndex = 30;
            this.comChannel2.Tag = "1";
            this.comChannel2.Text = "2";
            this.comChannel2.Click += new System.EventHandler(this.comChannel1_Click);
            // 
            // comChannel1
            // 
            this.comChannel1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.comChannel1.Location = new System.Drawing.Point(3, 42);
            this.comChannel1.Name = "comChannel1";
            this.comChannel1.Size = new System.Drawing.Size(68, 22);
            this.comChannel1.TabIndex = 29;
            this.comChannel1.Tag = "0";
            this.comChannel1.Text = "1";
            this.comChannel1.Click += new System.EventHandler(this.comChannel1_Click);
            // 
            // tabAIN
            // 
            this.tabAIN.Controls.Add(this.tabAINInput);
            this.tabAIN.Controls.Add(this.tabAlarm1);
            this.tabAIN.Controls.Add(this.tabAlarm2);
            this.tabAIN.Controls.Add(this.tabTotal);
            this.tabAIN.Controls.Add(this.tabRecord);
            this.tabAIN.Controls.Add(this.tabDigitalInput);
            this.tabAIN.Controls.Add(this.tabRelay);
            this.tabAIN.Controls.Add(this.tabModbusInput);
            this.tabAIN.Controls.Add(this.tabMathAnalog);
            this.tabAIN.Controls.Add(this.tabMathDigital);
            this.tabAIN.Controls.Add(this.tabAOUT);
            this.tabAIN.Location = new System.Drawing.Point(77, 42);
            this.tabAIN.Name = "tabAIN";
            this.tabAIN.SelectedIndex = 0;
            this.tabAIN.Size = new System.Drawing.Size(558, 377);
            this.tabAIN.TabIndex = 28;
            this.tabAIN.Tag = "8";
            // 
            // tabAINInput
            // 
            this.tabAINInput.Location = new System.Drawing.Point(4, 25);
            this.tabAINInput.Name = "tabAINInput";
            this.tabAINInput.Size = new System.Drawing.Size(550, 348);
            this.tabAINInput.Tag = "0";
            this.tabAINInput.Text = "AINInput";
            // 
            // tabAlarm1
            // 
            this.tabAlarm1.Location = new System.Drawing.Point(4, 25);
            this.tabAlarm1.Name = "tabAlarm1";
            this.tabAlarm1.Size = new System.Drawing.Size(550, 348);
            this.tabAlarm1.Tag = "1";
            this.tabAlarm1.Text = "Alarm 1";
            // 
            // tabAlarm2
            // 
            this.tabAlarm2.Location = new System.Drawing.Point(4, 25);
            this.tabAlarm2.Name = "tabAlarm2";
            this.tabAlarm2.Size = new System.Drawing.Size(550, 348);
            this.tabAlarm2.Tag = "2";
            this.tabAlarm2.Text = "Alarm2";
            // 
            // tabTotal
            // 
            this.tabTotal.Location = new System.Drawing.Point(4, 25);
            this.tabTotal.Name = "tabTotal";
            this.tabTotal.Size = new System.Drawing.Size(550, 348);
            this.tabTotal.Tag = "3";
            this.tabTotal.Text = "Totalizer";
            // 
            // tabRecord
            // 
            this.tabRecord.Location = new System.Drawing.Point(4, 25);
            this.tabRecord.Name = "tabRecord";
            this.tabRecord.Size = new System.Drawing.Size(550, 348);
            this.tabRecord.Tag = "4";
            this.tabRecord.Text = "Recording";
            // 
            // tabDigitalInput
            // 
            this.tabDigitalInput.Location = new System.Drawing.Point(4, 25);
            this.tabDigitalInput.Name = "tabDigitalInput";
            this.tabDigitalInput.Size = new System.Drawing.Size(550, 348);
            this.tabDigitalInput.Tag = "5";
            this.tabDigitalInput.Text = "Digital Input";
            // 
            // tabRelay
            // 
            this.tabRelay.Location = new System.Drawing.Point(4, 25);
            this.tabRelay.Name = "tabRelay";
            this.tabRelay.Size = new System.Drawing.Size(550, 348);
            this.tabRelay.Tag = "6";
            this.tabRelay.Text = "Output";
            // 
            // tabModbusInput
            // 
            this.tabModbusInput.Location = new System.Drawing.Point(4, 25);
            this.tabModbusInput.Name = "tabModbusInput";
            this.tabModbusInput.Size = new System.Drawing.Size(550, 348);
            this.tabModbusInput.Tag = "7";
            this.tabModbusInput.Text = "Modbus Input";
            // 
            // tabMathAnalog
            // 
            this.tabMathAnalog.Location = new System.Drawing.Point(4, 25);
            this.tabMathAnalog.Name = "tabMathAnalog";
            this.tabMathAnalog.Size = new System.Drawing.Size(550, 348);
            this.tabMathAnalog.Tag = "8";
            this.tabMathAnalog.Text = "Math Analog Input";
            this.tabMathAnalog.Click += new System.EventHandler(this.tabPage4_Click);
            // 
            // tabMathDigital
            // 
            this.tabMathDigital.Location = new System.Drawing.Point(4, 25);
            this.tabMathDigital.Name = "tabMathDigital";
            this.tabMathDigital.Size = new System.Drawing.Size(550, 348);
            this.tabMathDigital.Tag = "9";
            this.tabMathDigital.Text = "Math Digital Input";
            // 
            // tabAOUT
            // 
            this.tabAOUT.Location = new System.Drawing.Point(4, 25);
            this.tabAOUT.Name = "tabAOUT";
            this.tabAOUT.Size = new System.Drawing.Size(550, 348);
            this.tabAOUT.Tag = "10";
            this.tabAOUT.Text = "Analog Output";
            // 
            // comChannel12
            // 
            this.comChannel12.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.comChannel12.Location = new System.Drawing.Point(3, 307);
            this.comChannel12.Name = "comChannel12";
            this.comChannel12.Size = new System.Drawing.Size(68, 22);
            this.comChannel12.TabIndex = 43;
            this.comChannel12.Tag = "11";
            this.comChannel12.Text = "12";
            this.comChannel12.Click += new System.EventHandler(this.comChannel1_Click);
            // 
            // comChannel11
            // 
            this.comChannel11.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.comChannel11.Location = new System.Drawing.Point(3, 283);
            this.comChannel11.Name = "comChannel11";
            this.comChannel11.Size = new System.Drawing.Size(68, 22);
            this.comChannel11.TabIndex = 42;
            this.comChannel11.Tag = "10";
            this.comChannel11.Text = "11";
            this.comChannel11.Click += new System.EventHandler(this.comChannel1_Click);
            // 
            // comChannel10
            // 
            this.comChannel10.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.comChannel10.Location = new System.Drawing.Point(3, 259);
            this.comChannel10.Name = "comChannel10";
            this.comChannel10.Size = new System.Drawing.Size(68, 22);
            this.comChannel10.TabIndex = 41;
            this.comChannel10.Tag = "9";
            this.comChannel10.Text = "10";
            this.comChannel10.Click += new System.EventHandler(this.comChannel1_Click);
            // 
            // comChannel9
            // 
            this.comChannel9.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.comChannel9.Location = new System.Drawing.Point(3, 235);
            this.comChannel9.Name = "comChannel9";
            this.comChannel9.Size = new System.Drawing.Size(68, 22);
            this.comChannel9.TabIndex = 40;
            this.comChannel9.Tag = "8";
            this.comChannel9.Text = "9";
            this.comChannel9.Click += new System.EventHandler(this.comChannel1_Click);
            // 
            // comChannel8
            // 
            this.comChannel8.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.comChannel8.Location = new System.Drawing.Point(3, 211);
            this.comChannel8.Name = "comChannel8";
            this.comChannel8.Size = new System.Drawing.Size(68, 22);
            this.comChannel8.TabIndex = 39;
            this.comChannel8.Tag = "7";
            this.comChannel8.Text = "8";
            this.comChannel8.Click += new System.EventHandler(this.comChannel1_Click);
            // 
            // comChannel7
            // 
            this.comChannel7.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.comChannel7.Location = new System.Drawing.Point(3, 187);
            this.comChannel7.Name = "comChannel7";
            this.comChannel7.Size = new System.Drawing.Size(68, 22);
            this.comChannel7.TabIndex = 38;
            this.comChannel7.Tag = "6";
            this.comChannel7.Text = "7";
            this.comChannel7.Click += new System.EventHandler(this.comChannel1_Click);
            // 
            // comChannel16
            // 
            this.comChannel16.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.comChannel16.Location = new System.Drawing.Point(3, 405);
            this.comChannel16.Name = "comChannel16";
            this.comChannel16.Size = new System.Drawing.Size(68, 22);
            this.comChannel16.TabIndex = 47;
            this.comChannel16.Tag = "15";
            this.comChannel16.Text = "16";
            this.comChannel16.Click += new System.EventHandler(this.comChannel1_Click);
            // 
            // comChannel15
            // 
            this.comChannel15.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.comChannel15.Location = new System.Drawing.Point(3, 381);
            this.comChannel15.Name = "comChannel15";
            this.comChannel15.Size = new System.Drawing.Size(68, 22);
            this.comChannel15.TabIndex = 46;
            this.comChannel15.Tag = "14";
            this.comChannel15.Text = "15";
            this.comChannel15.Click += new System.EventHandler(this.comChannel1_Click);
            // 
            // comChannel14
            // 
            this.comChannel14.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.comChannel14.Location = new System.Drawing.Point(3, 357);
            this.comChannel14.Name = "comChannel14";
            this.comChannel14.Size = new System.Drawing.Size(68, 22);
            this.comChannel14.TabIndex = 45;
            this.comChannel14.Tag = "13";
            this.comChannel14.Text = "14";
            this.comChannel14.Click += new System.EventHandler(this.comChannel1_Click);
            // 
            // comChannel13
            // 
            this.comChannel13.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.comChannel13.Location = new System.Drawing.Point(3, 333);
            this.comChannel13.Name = "comChannel13";
            this.comChannel13.Size = new System.Drawing.Size(68, 22);
            this.comChannel13.TabIndex = 44;
            this.comChannel13.Tag = "12";
            this.comChannel13.Text = "13";
            this.comChannel13.Click += new System.EventHandler(this.comChannel1_Click);
            // 
            // cmbSlot
            // 
            this.cmbSlot.DP = 0;
            this.cmbSlot.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.cmbSlot.Location = new System.Drawing.Point(153, 7);
            this.cmbSlot.MaxLen = 15;
            this.cmbSlot.MaxValue = 0;
            this.cmbSlot.MinValue = 0;
            this.cmbSlot.Name = "cmbSlot";
            this.cmbSlot.Size = new System.Drawing.Size(222, 28);
            this.cmbSlot.TabIndex = 48;
            this.cmbSlot.SelectionEvent += new System.EventHandler(this.cmbSlot_SelectionEvent);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(79, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 20);
            this.label1.Text = "Slot";
            // 
            // comApply
            // 
            this.comApply.Location = new System.Drawing.Point(223, 422);
            this.comApply.Name = "comApply";
            this.comApply.Size = new System.Drawing.Size(184, 30);
            this.comApply.TabIndex = 49;
            this.comApply.Text = "APPLY TO ALL SLOTS";
            this.comApply.Click += new System.EventHandler(this.comApply_Click);
            // 
            // button2
            // 
            this.button2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.button2.Location = new System.Drawing.Point(151, 425);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(68, 22);
            this.button2.TabIndex = 52;
            this.button2.Tag = "15";
            this.button2.Text = "->";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.button1.Location = new System.Drawing.Point(77, 425);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(68, 22);
            this.button1.TabIndex = 51;
            this.button1.Tag = "15";
            this.button1.Text = "<-";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // CHANNEL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comApply);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbSlot);
            this.Controls.Add(this.comChannel16);
            this.Controls.Add(this.comChannel15);
            this.Controls.Add(this.comChannel14);
            this.Controls.Add(this.comChannel13);
            this.Controls.Add(this.comChannel12);
            this.Controls.Add(this.comChannel11);
            this.Controls.Add(this.comChannel10);
            this.Controls.Add(this.comChannel9);
            this.Controls.Add(this.comChannel8);
            this.Controls.Add(this.comChannel7);
            this.Controls.Add(this.comCancel);
            this.Controls.Add(this.comSave);
            this.Controls.Add(this.comChannel6);
            this.Controls.Add(this.comChannel5);
            this.Controls.Add(this.comChannel4);
            this.Controls.Add(this.comChannel3);
            this.Controls.Add(this.comChannel2);
            this.Controls.Add(this.comChannel1);
            this.Controls.Add(this.tabAIN);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CHANNEL";
            this.Text = "CHANNEL CONFIGURATION";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.CHANNEL_Load);
            this.tabAIN.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
