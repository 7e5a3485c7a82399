/*
 * Fills three pages of the channel form on first use: one for Modbus input settings and two for
 * math-based analog and digital inputs. Each loader checks its own slot in the shared TabLoaded
 * array and sets that slot. It then moves a fixed set of label and text-box fields, which it uses
 * but does not create, onto its page, positions and configures them, and finally passes the page
 * to ScaleTab. A loader returns true only on the call that builds its page, and false on every
 * later call while its slot stays set, so the controls are never added or wired a second time. The
 * three loaders share no state except that array, and they use slots 5, 6 and 7.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Serial = System.IO.Ports.SerialPort;
using System.Runtime.InteropServices;

using ZalroVik;
using EASendMail;

namespace LorroBex
{
    public partial class CHANNEL : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds the Modbus input page on the first call, with fourteen text boxes and fourteen
        /// labels laid out as two label-and-box columns. It returns false at once if slot 5 of
        /// TabLoaded is already set. Otherwise it sets the slot before doing any work and returns
        /// true after the page has been scaled.
        /// </summary>
        private bool LoadTabModbusInput()
        {
            // This guard keeps the += subscriptions below from being attached again; if the slot
            // were cleared and this method ran a second time, every handler here would run twice
            // per event.
            if (TabLoaded[5]) return false;
            // The flag is set before the page is built, so if a later step throws, further calls
            // still return false and the page is not rebuilt.
            TabLoaded[5] = true;
            
            // Every control is put on the page first and configured afterwards. The add order only
            // sets the order within the page's Controls collection, because none of the positions
            // given below overlap.
            tabModbusInput.Controls.Add(textMDBIPAddress);
            tabModbusInput.Controls.Add(lblMDBIPAddress);
            tabModbusInput.Controls.Add(textMDBDeviceAddress);
            tabModbusInput.Controls.Add(lblMDBTimeOut);
            tabModbusInput.Controls.Add(textMDBRegType);
            tabModbusInput.Controls.Add(lblMDBRegType);
            tabModbusInput.Controls.Add(textMDBRegIndex);
            tabModbusInput.Controls.Add(lblMDBRegIndex);
            tabModbusInput.Controls.Add(textMDBRegCount);
            tabModbusInput.Controls.Add(lblMDBRegCount);
            tabModbusInput.Controls.Add(textMDBConnection);
            tabModbusInput.Controls.Add(lblMDBConnection);
            tabModbusInput.Controls.Add(textMDBFaultValue);
            tabModbusInput.Controls.Add(lblMDBFaultValue);
            tabModbusInput.Controls.Add(textMDBRegAddress);
            tabModbusInput.Controls.Add(lblMDBRegAddress);
            tabModbusInput.Controls.Add(textMDBFunction);
            tabModbusInput.Controls.Add(lblMDBFunction);
            tabModbusInput.Controls.Add(textMDBDP);
            tabModbusInput.Controls.Add(textMDBTimeOut);
            tabModbusInput.Controls.Add(textMDBUnit);
            tabModbusInput.Controls.Add(lblMDBUnit);
            tabModbusInput.Controls.Add(lblMDBDP);
            tabModbusInput.Controls.Add(lblMDBDeviceAddress);
            tabModbusInput.Controls.Add(textMDBDesc);
            tabModbusInput.Controls.Add(lblMDBDesc);
            tabModbusInput.Controls.Add(textMDBName);
            tabModbusInput.Controls.Add(lblMDBName);
            // The page is placed at (4, 25) and sized 550 x 348, the same values the two math
            // pages use.
            tabModbusInput.Location = new System.Drawing.Point(4, 25);
            tabModbusInput.Size = new System.Drawing.Size(550, 348);
            tabModbusInput.Text = "Modbus Input";
            // 
            // textMDBIPAddress
            // 
            textMDBIPAddress.DP = 0;
            // KType, DP, MaxLen, MaxValue and MinValue get the same values (1, 0, 15, 0, 0) on
            // every text box in all three loaders; only position, size, tab index and events
            // differ between boxes.
            textMDBIPAddress.KType = 1;
            // Grid used on this page: labels sit at x 16 in the left column or x 270 in the right
            // column, and boxes start at x 122 or x 380. A 363-wide box starting at 122 ends at
            // 485, the same right edge as a 105-wide box at 380 (380 + 105 = 485), so wide and
            // narrow rows line up.
            textMDBIPAddress.Location = new System.Drawing.Point(122, 137);
            textMDBIPAddress.MaxLen = 15;
            textMDBIPAddress.MaxValue = 0;
            textMDBIPAddress.MinValue = 0;
            textMDBIPAddress.Size = new System.Drawing.Size(363, 28);
            textMDBIPAddress.TabIndex = 131;
            // All fourteen Modbus text boxes send SelectionEvent to the one
            // textAINName_SelectionEvent handler, so that handler can tell the fields apart only
            // through its sender argument.
            textMDBIPAddress.SelectionEvent += new System.EventHandler(textAINName_SelectionEvent);
            // 
            // lblMDBIPAddress
            // 
            lblMDBIPAddress.Location = new System.Drawing.Point(16, 137);
            lblMDBIPAddress.Size = new System.Drawing.Size(88, 20);
            lblMDBIPAddress.Text = "IP Address";
            // 
            // textMDBDeviceAddress
            // 
            textMDBDeviceAddress.DP = 0;
            textMDBDeviceAddress.KType = 1;
            textMDBDeviceAddress.Location = new System.Drawing.Point(122, 103);
            textMDBDeviceAddress.MaxLen = 15;
            textMDBDeviceAddress.MaxValue = 0;
            textMDBDeviceAddress.MinValue = 0;
            textMDBDeviceAddress.Size = new System.Drawing.Size(363, 28);
            textMDBDeviceAddress.TabIndex = 128;
            textMDBDeviceAddress.SelectionEvent += new System.EventHandler(textAINName_SelectionEvent);
            // 
            // lblMDBTimeOut
            // 
            lblMDBTimeOut.Location = new System.Drawing.Point(270, 69);
            lblMDBTimeOut.Size = new System.Drawing.Size(73, 20);
            lblMDBTimeOut.Text = "Time Out";
            // This subscription is made after the label was already added to the page above, so
            // that first change of parent does not reach label5_ParentChanged; only later parent
            // changes do. Moving it above the Controls.Add call would change which events it sees.
            lblMDBTimeOut.ParentChanged += new System.EventHandler(this.label5_ParentChanged);
            // 
            // textMDBRegType
            // 
            textMDBRegType.DP = 0;
            textMDBRegType.KType = 1;
            // Rows on this page run top to bottom at y 5, 36, 69, 103, 137, 172, 206, 240, 278 and
            // 312. With boxes 28 high, the last row ends at 340, inside the page height of 348.
            textMDBRegType.Location = new System.Drawing.Point(122, 240);
            textMDBRegType.MaxLen = 15;
            textMDBRegType.MaxValue = 0;
            textMDBRegType.MinValue = 0;
            textMDBRegType.Size = new System.Drawing.Size(363, 28);
            textMDBRegType.TabIndex = 125;
            textMDBRegType.SelectionEvent += new System.EventHandler(textAINName_SelectionEvent);
            // 
            // lblMDBRegType
            // 
            lblMDBRegType.Location = new System.Drawing.Point(16, 240);
            lblMDBRegType.Size = new System.Drawing.Size(88, 20);
            lblMDBRegType.Text = "Reg. Type";
            // 
            // textMDBRegIndex
            // 
            textMDBRegIndex.DP = 0;
            textMDBRegIndex.KType = 1;
            textMDBRegIndex.Location = new System.Drawing.Point(380, 206);
            textMDBRegIndex.MaxLen = 15;
            textMDBRegIndex.MaxValue = 0;
            textMDBRegIndex.MinValue = 0;
            textMDBRegIndex.Size = new System.Drawing.Size(105, 28);
            textMDBRegIndex.TabIndex = 122;
            // Besides the shared selection handler, this box also has its own Click handler. The
            // register start address box is the only other Modbus box that has one.
            textMDBRegIndex.Click += new System.EventHandler(this.keyTextButton3_Click);
            textMDBRegIndex.SelectionEvent += new System.EventHandler(textAINName_SelectionEvent);
            // 
            // lblMDBRegIndex
            // 
            lblMDBRegIndex.Location = new System.Drawing.Point(270, 205);
            lblMDBRegIndex.Size = new System.Drawing.Size(41, 20);
            lblMDBRegIndex.Text = "Index";
            // 
            // textMDBRegCount
            // 
            textMDBRegCount.DP = 0;
            textMDBRegCount.KType = 1;
            textMDBRegCount.Location = new System.Drawing.Point(122, 206);
            textMDBRegCount.MaxLen = 15;
            textMDBRegCount.MaxValue = 0;
            textMDBRegCount.MinValue = 0;
            textMDBRegCount.Name = "textMDBRegCount";
            textMDBRegCount.Size = new System.Drawing.Size(105, 28);
            textMDBRegCount.TabIndex = 119;
            textMDBRegCount.SelectionEvent += new System.EventHandler(textAINName_SelectionEvent);
            // 
            // lblMDBRegCount
            // 
            lblMDBRegCount.Location = new System.Drawing.Point(16, 206);
            // At width 105 from x 16, this label reaches x 121, one pixel short of the box at x
            // 122. This is the widest a left-column label can be without touching its box.
            lblMDBRegCount.Size = new System.Drawing.Size(105, 20);
            lblMDBRegCount.Text = "Register Count";
            // 
            // textMDBConnection
            // 
            textMDBConnection.DP = 0;
            textMDBConnection.KType = 1;
            // Connection shares row y 69 with the time-out field in the right column, and the
            // device address and IP address rows below it use wide boxes.
            textMDBConnection.Location = new System.Drawing.Point(122, 69);
            textMDBConnection.MaxLen = 15;
            textMDBConnection.MaxValue = 0;
            textMDBConnection.MinValue = 0;
            textMDBConnection.Size = new System.Drawing.Size(105, 28);
            textMDBConnection.TabIndex = 116;
            textMDBConnection.SelectionEvent += new System.EventHandler(textAINName_SelectionEvent);
            // 
            // lblMDBConnection
            // 
            lblMDBConnection.Location = new System.Drawing.Point(16, 69);
            lblMDBConnection.Size = new System.Drawing.Size(91, 20);
            lblMDBConnection.Text = "Connection";
            // 
            // textMDBFaultValue
            // 
            textMDBFaultValue.DP = 0;
            textMDBFaultValue.KType = 1;
            textMDBFaultValue.Location = new System.Drawing.Point(380, 278);
            textMDBFaultValue.MaxLen = 15;
            textMDBFaultValue.MaxValue = 0;
            textMDBFaultValue.MinValue = 0;
            textMDBFaultValue.Size = new System.Drawing.Size(105, 28);
            textMDBFaultValue.TabIndex = 106;
            textMDBFaultValue.SelectionEvent += new System.EventHandler(textAINName_SelectionEvent);
            // 
            // lblMDBFaultValue
            // 
            lblMDBFaultValue.Location = new System.Drawing.Point(270, 278);
            lblMDBFaultValue.Size = new System.Drawing.Size(88, 20);
            lblMDBFaultValue.Text = "Fault Value";
            // 
            // textMDBRegAddress
            // 
            textMDBRegAddress.DP = 0;
            textMDBRegAddress.KType = 1;
            // The register start address shares row y 172 with Function, and Index shares row y
            // 206 with Register Count, so each of those rows holds two narrow fields.
            textMDBRegAddress.Location = new System.Drawing.Point(380, 172);
            textMDBRegAddress.MaxLen = 15;
            textMDBRegAddress.MaxValue = 0;
            textMDBRegAddress.MinValue = 0;
            textMDBRegAddress.Size = new System.Drawing.Size(105, 28);
            textMDBRegAddress.TabIndex = 104;
            // Click is routed to textMDBRegAddress_Click in addition to the shared SelectionEvent
            // handler that follows.
            textMDBRegAddress.Click += new System.EventHandler(this.textMDBRegAddress_Click);
            textMDBRegAddress.SelectionEvent += new System.EventHandler(textAINName_SelectionEvent);
            // 
            // lblMDBRegAddress
            // 
            lblMDBRegAddress.Location = new System.Drawing.Point(270, 172);
            lblMDBRegAddress.Size = new System.Drawing.Size(105, 20);
            lblMDBRegAddress.Text = "Reg. Start Adr.";
            // 
            // textMDBFunction
            // 
            textMDBFunction.DP = 0;
            textMDBFunction.KType = 1;
            textMDBFunction.Location = new System.Drawing.Point(122, 172);
            textMDBFunction.MaxLen = 15;
            textMDBFunction.MaxValue = 0;
            textMDBFunction.MinValue = 0;
            textMDBFunction.Size = new System.Drawing.Size(105, 28);
            textMDBFunction.TabIndex = 104;
            textMDBFunction.SelectionEvent += new System.EventHandler(textAINName_SelectionEvent);
            // 
            // lblMDBFunction
            // 
            lblMDBFunction.Location = new System.Drawing.Point(16, 172);
            lblMDBFunction.Size = new System.Drawing.Size(105, 20);
            lblMDBFunction.Text = "Function";
            // 
            // textMDBDP
            // 
            textMDBDP.DP = 0;
            textMDBDP.KType = 1;
            textMDBDP.Location = new System.Drawing.Point(122, 278);
            textMDBDP.MaxLen = 15;
            textMDBDP.MaxValue = 0;
            textMDBDP.MinValue = 0;
            textMDBDP.Size = new System.Drawing.Size(105, 28);
            textMDBDP.TabIndex = 103;
            textMDBDP.SelectionEvent += new System.EventHandler(textAINName_SelectionEvent);
            // 
            // textMDBTimeOut
            // 
            textMDBTimeOut.DP = 0;
            textMDBTimeOut.KType = 1;
            // The time-out box sits at (380, 69), to the right of lblMDBTimeOut at x 270, on the
            // same row as Connection.
            textMDBTimeOut.Location = new System.Drawing.Point(380, 69);
            textMDBTimeOut.MaxLen = 15;
            textMDBTimeOut.MaxValue = 0;
            textMDBTimeOut.MinValue = 0;
            textMDBTimeOut.Size = new System.Drawing.Size(105, 28);
            textMDBTimeOut.TabIndex = 102;
            textMDBTimeOut.SelectionEvent += new System.EventHandler(textAINName_SelectionEvent);
            // 
            // textMDBUnit
            // 
            textMDBUnit.DP = 0;
            textMDBUnit.KType = 1;
            textMDBUnit.Location = new System.Drawing.Point(122, 312);
            textMDBUnit.MaxLen = 15;
            textMDBUnit.MaxValue = 0;
            textMDBUnit.MinValue = 0;
            textMDBUnit.Size = new System.Drawing.Size(363, 28);
            textMDBUnit.TabIndex = 101;
            textMDBUnit.SelectionEvent += new System.EventHandler(textAINName_SelectionEvent);
            // 
            // lblMDBUnit
            // 
            lblMDBUnit.Location = new System.Drawing.Point(16, 312);
            lblMDBUnit.Size = new System.Drawing.Size(72, 20);
            lblMDBUnit.Text = "Unit";
            // 
            // lblMDBDP
            // 
            lblMDBDP.Location = new System.Drawing.Point(16, 278);
            lblMDBDP.Size = new System.Drawing.Size(88, 20);
            lblMDBDP.Text = "Decimal Point";
            // As with the time-out label, this label was added to the page before the handler was
            // attached, so lblMDBDP_ParentChanged is not raised for that first parenting.
            lblMDBDP.ParentChanged += new System.EventHandler(this.lblMDBDP_ParentChanged);
            // 
            // lblMDBDeviceAddress
            // 
            lblMDBDeviceAddress.Location = new System.Drawing.Point(16, 103);
            lblMDBDeviceAddress.Size = new System.Drawing.Size(58, 20);
            lblMDBDeviceAddress.Text = "Address";
            // 
            // textMDBDesc
            // 
            textMDBDesc.DP = 0;
            textMDBDesc.KType = 1;
            textMDBDesc.Location = new System.Drawing.Point(122, 36);
            textMDBDesc.MaxLen = 15;
            textMDBDesc.MaxValue = 0;
            textMDBDesc.MinValue = 0;
            textMDBDesc.Size = new System.Drawing.Size(363, 28);
            textMDBDesc.TabIndex = 100;
            textMDBDesc.SelectionEvent += new System.EventHandler(textAINName_SelectionEvent);
            // 
            // lblMDBDesc
            // 
            lblMDBDesc.Location = new System.Drawing.Point(16, 36);
            lblMDBDesc.Size = new System.Drawing.Size(72, 20);
            lblMDBDesc.Text = "Description";
            // 
            // textMDBName
            // 
            textMDBName.DP = 0;
            textMDBName.KType = 1;
            textMDBName.Location = new System.Drawing.Point(122, 5);
            textMDBName.MaxLen = 15;
            textMDBName.MaxValue = 0;
            textMDBName.MinValue = 0;
            textMDBName.Size = new System.Drawing.Size(363, 28);
            textMDBName.TabIndex = 99;
            textMDBName.SelectionEvent += new System.EventHandler(textAINName_SelectionEvent);
            // 
            // lblMDBName
            // 
            lblMDBName.Location = new System.Drawing.Point(16, 5);
            lblMDBName.Size = new System.Drawing.Size(72, 20);
            lblMDBName.Text = "Name";
            // ScaleTab runs only on this first-load path, after every Location and Size on the
            // page has been set. It therefore receives the finished layout, and receives it once
            // while slot 5 stays set.
            ScaleTab(tabModbusInput);
            // True tells the caller that this call is the one that built the page.
            return true;
        }

        /// <summary>
        /// Builds the Math Analog Input page on first use, guarded by slot 6 of TabLoaded in the
        /// same way as the Modbus page. Six labelled fields are placed in a single column, with
        /// labels at x 17 and boxes at x 111. Unlike on the Modbus page, no box here subscribes to
        /// SelectionEvent; the only event wired is Click on the page itself.
        /// </summary>
        private bool LoadTabMathAnalog()
        {
            // Each loader owns a different slot (5, 6 or 7), so loading one page never marks
            // another as loaded.
            if (TabLoaded[6]) return false;
            TabLoaded[6] = true;
            // SuspendLayout is called only after the guard, so the early return above never leaves
            // a layout suspended. The ResumeLayout on the same tabAIN control, just before the
            // final return, closes it.
            tabAIN.SuspendLayout();
            tabMathAnalog.Controls.Add(textMATHAFaultValue);
            tabMathAnalog.Controls.Add(lblMATHAFaultValue);
            tabMathAnalog.Controls.Add(textMATHADP);
            tabMathAnalog.Controls.Add(textMATHAEquation);
            tabMathAnalog.Controls.Add(textMATHAUnit);
            tabMathAnalog.Controls.Add(lblMATHAUnit);
            tabMathAnalog.Controls.Add(lblMATHADP);
            tabMathAnalog.Controls.Add(lblMATHAEquation);
            tabMathAnalog.Controls.Add(textMATHADesc);
            tabMathAnalog.Controls.Add(lblMATHADesc);
            tabMathAnalog.Controls.Add(textMATHAName);
            tabMathAnalog.Controls.Add(lblMATHAName);
            tabMathAnalog.Location = new System.Drawing.Point(4, 25);
            tabMathAnalog.Size = new System.Drawing.Size(550, 348);
            tabMathAnalog.Text = "Math Analog Input";
            // Click on the page itself goes to tabPage4_Click. Like the other subscriptions, it is
            // attached only once because of the slot 6 guard.
            tabMathAnalog.Click += new System.EventHandler(this.tabPage4_Click);
            // 
            // textMATHAFaultValue
            // 
            textMATHAFaultValue.DP = 0;
            textMATHAFaultValue.KType = 1;
            // Rows on this page from top to bottom: Name 24, Description 55, Equation 86, Decimal
            // Point 118, Fault Value 150, Unit 183. The last box ends at 183 + 28 = 211, well
            // inside the 348-pixel-high page.
            textMATHAFaultValue.Location = new System.Drawing.Point(111, 150);
            textMATHAFaultValue.MaxLen = 15;
            textMATHAFaultValue.MaxValue = 0;
            textMATHAFaultValue.MinValue = 0;
            textMATHAFaultValue.Size = new System.Drawing.Size(363, 28);
            // TabIndex sets focus order independently of vertical order: Name 80, Description 81,
            // Unit 82, Equation 83, Decimal Point 84, Fault Value 85. Tab therefore moves from
            // Description to the bottom Unit box before coming back up to Equation.
            textMATHAFaultValue.TabIndex = 85;
            // 
            // lblMATHAFaultValue
            // 
            lblMATHAFaultValue.Location = new System.Drawing.Point(17, 150);
            lblMATHAFaultValue.Size = new System.Drawing.Size(88, 20);
            lblMATHAFaultValue.Text = "Fault Value";
            // 
            // textMATHADP
            // 
            textMATHADP.DP = 0;
            textMATHADP.KType = 1;
            textMATHADP.Location = new System.Drawing.Point(111, 118);
            textMATHADP.MaxLen = 15;
            textMATHADP.MaxValue = 0;
            textMATHADP.MinValue = 0;
            textMATHADP.Size = new System.Drawing.Size(363, 28);
            textMATHADP.TabIndex = 84;
            // 
            // textMATHAEquation
            // 
            textMATHAEquation.DP = 0;
            textMATHAEquation.KType = 1;
            textMATHAEquation.Location = new System.Drawing.Point(111, 86);
            textMATHAEquation.MaxLen = 15;
            textMATHAEquation.MaxValue = 0;
            textMATHAEquation.MinValue = 0;
            textMATHAEquation.Size = new System.Drawing.Size(363, 28);
            textMATHAEquation.TabIndex = 83;
            // 
            // textMATHAUnit
            // 
            textMATHAUnit.DP = 0;
            textMATHAUnit.KType = 1;
            textMATHAUnit.Location = new System.Drawing.Point(111, 183);
            textMATHAUnit.MaxLen = 15;
            textMATHAUnit.MaxValue = 0;
            textMATHAUnit.MinValue = 0;
            textMATHAUnit.Size = new System.Drawing.Size(363, 28);
            textMATHAUnit.TabIndex = 82;
            // 
            // lblMATHAUnit
            // 
            lblMATHAUnit.Location = new System.Drawing.Point(17, 183);
            lblMATHAUnit.Size = new System.Drawing.Size(72, 20);
            lblMATHAUnit.Text = "Unit";
            // 
            // lblMATHADP
            // 
            lblMATHADP.Location = new System.Drawing.Point(17, 118);
            lblMATHADP.Size = new System.Drawing.Size(88, 20);
            lblMATHADP.Text = "Decimal Point";
            // 
            // lblMATHAEquation
            // 
            lblMATHAEquation.Location = new System.Drawing.Point(17, 86);
            lblMATHAEquation.Size = new System.Drawing.Size(72, 20);
            lblMATHAEquation.Text = "Equation";
            // 
            // textMATHADesc
            // 
            textMATHADesc.DP = 0;
            textMATHADesc.KType = 1;
            textMATHADesc.Location = new System.Drawing.Point(111, 55);
            textMATHADesc.MaxLen = 15;
            textMATHADesc.MaxValue = 0;
            textMATHADesc.MinValue = 0;
            textMATHADesc.Size = new System.Drawing.Size(363, 28);
            textMATHADesc.TabIndex = 81;
            // 
            // lblMATHADesc
            // 
            lblMATHADesc.Location = new System.Drawing.Point(17, 55);
            lblMATHADesc.Size = new System.Drawing.Size(72, 20);
            lblMATHADesc.Text = "Description";
            // 
            // textMATHAName
            // 
            textMATHAName.DP = 0;
            textMATHAName.KType = 1;
            textMATHAName.Location = new System.Drawing.Point(111, 24);
            textMATHAName.MaxLen = 15;
            textMATHAName.MaxValue = 0;
            textMATHAName.MinValue = 0;
            textMATHAName.Size = new System.Drawing.Size(363, 28);
            textMATHAName.TabIndex = 80;
            // 
            // lblMATHAName
            // 
            lblMATHAName.Location = new System.Drawing.Point(17, 24);
            lblMATHAName.Size = new System.Drawing.Size(72, 20);
            lblMATHAName.Text = "Name";
            // Scaling happens after all six boxes and labels have their final Location and Size,
            // and before the suspended layout is resumed.
            ScaleTab(tabMathAnalog);
            tabAIN.ResumeLayout();
            // Returns true only on the building call; later calls return false from the guard
            // without touching the page.
            return true;
        }

        /// <summary>
        /// Builds the Math Digital Input page on first use, guarded by slot 7. Five labelled fields
        /// sit in one column, with labels at x 13 and boxes at x 107. No event handlers are
        /// attached on this page, and it uses no layout suspension.
        /// </summary>
        private bool LoadTabMathDigital()
        {
            // Same first-call guard as the other two loaders, using this page's own slot 7.
            if (TabLoaded[7]) return false;
            TabLoaded[7] = true;
            // The On Message box is added first even though it sits fourth from the top. Add order
            // has no effect on where a control appears; position comes only from the Location
            // values set below.
            tabMathDigital.Controls.Add(textMATHDOnMessage);
            tabMathDigital.Controls.Add(lblMATHDOnMessage);
            tabMathDigital.Controls.Add(textMATHDOffMessage);
            tabMathDigital.Controls.Add(lblMATHDOffMessage);
            tabMathDigital.Controls.Add(textMATHDEquation);
            tabMathDigital.Controls.Add(lblMATHDEqu);
            tabMathDigital.Controls.Add(textMATHDDesc);
            tabMathDigital.Controls.Add(lblMATHDDesc);
            tabMathDigital.Controls.Add(textMATHDName);
            tabMathDigital.Controls.Add(lblMATHDName);
            tabMathDigital.Location = new System.Drawing.Point(4, 25);
            tabMathDigital.Size = new System.Drawing.Size(550, 348);
            tabMathDigital.Text = "Math Digital Input";
            // 
            // textMATHDOnMessage
            // 
            textMATHDOnMessage.DP = 0;
            textMATHDOnMessage.KType = 1;
            // Vertical order on this page: Name 22, Description 53, Off Message 87, On Message
            // 119, Equation 153. The Equation box ends at 153 + 28 = 181.
            textMATHDOnMessage.Location = new System.Drawing.Point(107, 119);
            textMATHDOnMessage.MaxLen = 15;
            textMATHDOnMessage.MaxValue = 0;
            textMATHDOnMessage.MinValue = 0;
            textMATHDOnMessage.Size = new System.Drawing.Size(363, 28);
            // Focus order by TabIndex is Name 100, Description 101, Equation 102, Off Message 108,
            // On Message 109. Tab therefore jumps from Description down to Equation before
            // reaching the two message boxes.
            textMATHDOnMessage.TabIndex = 109;
            // 
            // lblMATHDOnMessage
            // 
            lblMATHDOnMessage.Location = new System.Drawing.Point(13, 119);
            lblMATHDOnMessage.Size = new System.Drawing.Size(88, 20);
            lblMATHDOnMessage.Text = "On Message";
            // 
            // textMATHDOffMessage
            // 
            textMATHDOffMessage.DP = 0;
            textMATHDOffMessage.KType = 1;
            textMATHDOffMessage.Location = new System.Drawing.Point(107, 87);
            textMATHDOffMessage.MaxLen = 15;
            textMATHDOffMessage.MaxValue = 0;
            textMATHDOffMessage.MinValue = 0;
            textMATHDOffMessage.Size = new System.Drawing.Size(363, 28);
            textMATHDOffMessage.TabIndex = 108;
            // 
            // lblMATHDOffMessage
            // 
            lblMATHDOffMessage.Location = new System.Drawing.Point(13, 87);
            lblMATHDOffMessage.Size = new System.Drawing.Size(88, 20);
            lblMATHDOffMessage.Text = "Off Message";
            // 
            // textMATHDEquation
            // 
            textMATHDEquation.DP = 0;
            textMATHDEquation.KType = 1;
            textMATHDEquation.Location = new System.Drawing.Point(107, 153);
            textMATHDEquation.MaxLen = 15;
            textMATHDEquation.MaxValue = 0;
            textMATHDEquation.MinValue = 0;
            // The Equation box is as wide as the other fields on this page (363), so it ends at x
            // 107 + 363 = 470.
            textMATHDEquation.Size = new System.Drawing.Size(363, 28);
            textMATHDEquation.TabIndex = 102;
            // 
            // lblMATHDEqu
            // 
            lblMATHDEqu.Location = new System.Drawing.Point(13, 153);
            lblMATHDEqu.Size = new System.Drawing.Size(72, 20);
            lblMATHDEqu.Text = "Equation";
            // 
            // textMATHDDesc
            // 
            textMATHDDesc.DP = 0;
            textMATHDDesc.KType = 1;
            textMATHDDesc.Location = new System.Drawing.Point(107, 53);
            textMATHDDesc.MaxLen = 15;
            textMATHDDesc.MaxValue = 0;
            textMATHDDesc.MinValue = 0;
            textMATHDDesc.Size = new System.Drawing.Size(363, 28);
            textMATHDDesc.TabIndex = 101;
            // 
            // lblMATHDDesc
            // 
            lblMATHDDesc.Location = new System.Drawing.Point(13, 53);
            lblMATHDDesc.Size = new System.Drawing.Size(72, 20);
            lblMATHDDesc.Text = "Description";
            // 
            // textMATHDName
            // 
            textMATHDName.DP = 0;
            textMATHDName.KType = 1;
            textMATHDName.Location = new System.Drawing.Point(107, 22);
            textMATHDName.MaxLen = 15;
            textMATHDName.MaxValue = 0;
            textMATHDName.MinValue = 0;
            textMATHDName.Size = new System.Drawing.Size(363, 28);
            textMATHDName.TabIndex = 100;
            // 
            // lblMATHDName
            // 
            lblMATHDName.Location = new System.Drawing.Point(13, 22);
            lblMATHDName.Size = new System.Drawing.Size(72, 20);
            lblMATHDName.Text = "Name";
            // As in the other loaders, the page is scaled once, after every field has its final
            // Location and Size.
            ScaleTab(tabMathDigital);
            // True marks the call that built the page; every later call while slot 7 is set
            // returns false from the guard.
            return true;
        }
        }//END class CHANNEL
}//END LorroBex
