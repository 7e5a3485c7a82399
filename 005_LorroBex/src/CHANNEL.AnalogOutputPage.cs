/*
 * Builds the "Analog Output" tab of the CHANNEL form the first time it is needed, and does nothing
 * on later calls. A per-tab flag in TabLoaded guards the work. The first call puts nine label and
 * text-box pairs on the tab (Name, Description, Source, Type, Min, Max, Zero, Span and FaultValue)
 * and sets each one's position, size and input settings. It then passes the finished tab to
 * ScaleTab. The form's other tab loaders share the TabLoaded array, and slot 10 belongs to this
 * tab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroVik;
namespace LorroBex
{
    public partial class CHANNEL : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true only on the call that actually builds the tab, and false on every later
        /// call, so the caller can tell whether the controls were just created.
        /// </summary>
        bool LoadTabAOut()
        {
            // Slot 10 of TabLoaded is this tab's flag, and a set flag means the controls are
            // already on tabAOUT. Adding them again is skipped.
            if (TabLoaded[10])
                return false;
            // The flag is set before any control is added. If a step below throws, later calls
            // still return false and do not retry a half-built tab.
            TabLoaded[10] = true;
            // The order of these Add calls does not follow the on-screen order. Where each control
            // appears is decided by the Location values set below, so Name shows at the top even
            // though it is added after Source and Description.
            this.tabAOUT.Controls.Add(this.textAOUTSource);
            this.tabAOUT.Controls.Add(this.lblAOUTSource);
            this.tabAOUT.Controls.Add(this.textAOUTDesc);
            this.tabAOUT.Controls.Add(this.lblAOUTDesc);
            this.tabAOUT.Controls.Add(this.textAOUTName);
            this.tabAOUT.Controls.Add(this.lblAOUTName);
            this.tabAOUT.Controls.Add(this.textAOUTType);
            this.tabAOUT.Controls.Add(this.lblAOUTType);
            this.tabAOUT.Controls.Add(this.textAOUTMin);
            this.tabAOUT.Controls.Add(this.lblAOUTMin);
            this.tabAOUT.Controls.Add(this.textAOUTMax);
            this.tabAOUT.Controls.Add(this.lblAOUTMax);
            this.tabAOUT.Controls.Add(this.textAOUTZero);
            this.tabAOUT.Controls.Add(this.lblAOUTZero);
            this.tabAOUT.Controls.Add(this.textAOUTSpan);
            this.tabAOUT.Controls.Add(this.lblAOUTSpan);
            this.tabAOUT.Controls.Add(this.textAOUTFaultValue);
            this.tabAOUT.Controls.Add(this.lblAOUTFaultValue);
            // The tab is 550 by 348. Every text box spans x=99 to 462 (99 + 363), and the lowest
            // row ends at y=320, so all controls fit inside the tab.
            this.tabAOUT.Location = new System.Drawing.Point(4, 25);
            this.tabAOUT.Size = new System.Drawing.Size(550, 348);
            this.tabAOUT.Text = "Analog Output";
            // 
            // textAOUTSource
            // 
            this.textAOUTSource.DP = 0;
            this.textAOUTSource.KType = 1;
            this.textAOUTSource.Location = new System.Drawing.Point(99, 88);
            this.textAOUTSource.MaxLen = 15;
            this.textAOUTSource.MaxValue = 0;
            this.textAOUTSource.MinValue = 0;
            this.textAOUTSource.Size = new System.Drawing.Size(363, 28);
            this.textAOUTSource.TabIndex = 114;
            // 
            // lblAOUTSource
            // 
            this.lblAOUTSource.Location = new System.Drawing.Point(5, 88);
            this.lblAOUTSource.Size = new System.Drawing.Size(88, 20);
            this.lblAOUTSource.Text = "Source";
            // 
            // textAOUTDesc
            // 
            this.textAOUTDesc.DP = 0;
            this.textAOUTDesc.KType = 1;
            this.textAOUTDesc.Location = new System.Drawing.Point(99, 54);
            this.textAOUTDesc.MaxLen = 15;
            this.textAOUTDesc.MaxValue = 0;
            this.textAOUTDesc.MinValue = 0;
            this.textAOUTDesc.Size = new System.Drawing.Size(363, 28);
            this.textAOUTDesc.TabIndex = 113;
            // 
            // lblAOUTDesc
            // 
            this.lblAOUTDesc.Location = new System.Drawing.Point(5, 54);
            this.lblAOUTDesc.Size = new System.Drawing.Size(72, 20);
            this.lblAOUTDesc.Text = "Description";
            // 
            // textAOUTName
            // 
            this.textAOUTName.DP = 0;
            this.textAOUTName.KType = 1;
            // Name is the top row at y=23. The next row, Description, is at 54, so the gap is 31.
            // After that the rows step down by 34: 54, 88, 122 and so on.
            this.textAOUTName.Location = new System.Drawing.Point(99, 23);
            this.textAOUTName.MaxLen = 15;
            this.textAOUTName.MaxValue = 0;
            this.textAOUTName.MinValue = 0;
            this.textAOUTName.Size = new System.Drawing.Size(363, 28);
            this.textAOUTName.TabIndex = 112;
            // 
            // lblAOUTName
            // 
            this.lblAOUTName.Location = new System.Drawing.Point(5, 23);
            this.lblAOUTName.Size = new System.Drawing.Size(72, 20);
            this.lblAOUTName.Text = "Name";
            // 
            // textAOUTType
            // 
            this.textAOUTType.DP = 0;
            this.textAOUTType.KType = 1;
            this.textAOUTType.Location = new System.Drawing.Point(99, 122);
            this.textAOUTType.MaxLen = 15;
            this.textAOUTType.MaxValue = 0;
            this.textAOUTType.MinValue = 0;
            this.textAOUTType.Size = new System.Drawing.Size(363, 28);
            this.textAOUTType.TabIndex = 114;
            // Type, Min, Max, Zero, Span and FaultValue all send SelectionEvent to the same
            // handler, textAINName_SelectionEvent. Name, Description and Source are given no
            // SelectionEvent handler here.
            this.textAOUTType.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            // 
            // lblAOUTType
            // 
            this.lblAOUTType.Location = new System.Drawing.Point(5, 122);
            this.lblAOUTType.Size = new System.Drawing.Size(88, 20);
            this.lblAOUTType.Text = "Type";
            // 
            // textAOUTMin
            // 
            this.textAOUTMin.DP = 0;
            this.textAOUTMin.KType = 1;
            // Rows 34 apart with 28-high text boxes leave a 6-pixel gap between boxes. For
            // example, Type spans 122 to 150 and Min starts at 156.
            this.textAOUTMin.Location = new System.Drawing.Point(99, 156);
            this.textAOUTMin.MaxLen = 15;
            this.textAOUTMin.MaxValue = 0;
            this.textAOUTMin.MinValue = 0;
            this.textAOUTMin.Size = new System.Drawing.Size(363, 28);
            this.textAOUTMin.TabIndex = 114;
            this.textAOUTMin.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            // 
            // lblAOUTMin
            // 
            this.lblAOUTMin.Location = new System.Drawing.Point(5, 156);
            this.lblAOUTMin.Size = new System.Drawing.Size(88, 20);
            this.lblAOUTMin.Text = "Min";
            // 
            // textAOUTMax
            // 
            this.textAOUTMax.DP = 0;
            this.textAOUTMax.KType = 1;
            this.textAOUTMax.Location = new System.Drawing.Point(99, 190);
            this.textAOUTMax.MaxLen = 15;
            this.textAOUTMax.MaxValue = 0;
            this.textAOUTMax.MinValue = 0;
            this.textAOUTMax.Size = new System.Drawing.Size(363, 28);
            this.textAOUTMax.TabIndex = 114;
            this.textAOUTMax.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            // 
            // lblAOUTMax
            // 
            this.lblAOUTMax.Location = new System.Drawing.Point(5, 190);
            this.lblAOUTMax.Size = new System.Drawing.Size(88, 20);
            this.lblAOUTMax.Text = "Max";
            // 
            // textAOUTZero
            // 
            this.textAOUTZero.DP = 0;
            this.textAOUTZero.KType = 1;
            this.textAOUTZero.Location = new System.Drawing.Point(99, 224);
            this.textAOUTZero.MaxLen = 15;
            this.textAOUTZero.MaxValue = 0;
            this.textAOUTZero.MinValue = 0;
            this.textAOUTZero.Size = new System.Drawing.Size(363, 28);
            this.textAOUTZero.TabIndex = 114;
            this.textAOUTZero.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            // 
            // lblAOUTZero
            // 
            this.lblAOUTZero.Location = new System.Drawing.Point(5, 224);
            this.lblAOUTZero.Size = new System.Drawing.Size(88, 20);
            this.lblAOUTZero.Text = "Zero";
            // 
            // textAOUTSpan
            // 
            this.textAOUTSpan.DP = 0;
            this.textAOUTSpan.KType = 1;
            this.textAOUTSpan.Location = new System.Drawing.Point(99, 258);
            this.textAOUTSpan.MaxLen = 15;
            this.textAOUTSpan.MaxValue = 0;
            this.textAOUTSpan.MinValue = 0;
            this.textAOUTSpan.Size = new System.Drawing.Size(363, 28);
            this.textAOUTSpan.TabIndex = 114;
            this.textAOUTSpan.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            // 
            // lblAOUTSpan
            // 
            this.lblAOUTSpan.Location = new System.Drawing.Point(5, 258);
            this.lblAOUTSpan.Size = new System.Drawing.Size(88, 20);
            this.lblAOUTSpan.Text = "Span";
            // 
            // textAOUTFaultValue
            // 
            this.textAOUTFaultValue.DP = 0;
            this.textAOUTFaultValue.KType = 1;
            // FaultValue is the last row. At y=292 with height 28 it ends at 320, which leaves 28
            // pixels below it within the 348-high tab.
            this.textAOUTFaultValue.Location = new System.Drawing.Point(99, 292);
            this.textAOUTFaultValue.MaxLen = 15;
            this.textAOUTFaultValue.MaxValue = 0;
            this.textAOUTFaultValue.MinValue = 0;
            this.textAOUTFaultValue.Size = new System.Drawing.Size(363, 28);
            this.textAOUTFaultValue.TabIndex = 114;
            this.textAOUTFaultValue.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            // 
            // lblAOUTFaultValue
            // 
            this.lblAOUTFaultValue.Location = new System.Drawing.Point(5, 292);
            this.lblAOUTFaultValue.Size = new System.Drawing.Size(88, 20);
            this.lblAOUTFaultValue.Text = "FaultValue";
            // ScaleTab runs only after every control on the tab has been added and given its final
            // location and size, so it sees the complete layout.
            this.ScaleTab(tabAOUT);
            // Reached only on the first call, once the tab has been filled and scaled.
            return true;
        }
    }
}
