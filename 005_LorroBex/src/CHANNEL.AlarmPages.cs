/*
 * Builds the CHANNEL form's two alarm tab pages on demand: each loader fills its tab with ten
 * entry boxes, their labels and three unit labels, then sets positions, sizes, texts, input
 * settings and event handlers. Each loader first checks and sets its own slot in the shared
 * TabLoaded array, so once a tab is built, later calls return false without touching it while that
 * flag stays set. Controls are added to the tab before their properties are set, and ScaleTab is
 * called on the tab last. Every entry box sends its SelectionEvent to the one
 * textAINName_SelectionEvent handler, and a few controls also get their own Click or ParentChanged
 * handlers.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Net.Sockets;
using ZalroVik;

namespace LorroBex
{
    public partial class CHANNEL : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills the first alarm tab with its controls on the first call and returns true; any
        /// later call returns false at once and leaves the tab as it is, so the caller can tell
        /// from the result whether the page was just built. TabLoaded[1] is this tab's slot, and
        /// since LoadTabAlarm2 reads index 2 the array needs at least three entries.
        /// </summary>
        bool LoadTabAlarm1()
        {
            // The flag is set before any control is touched, so a repeat call cannot add the
            // controls again or subscribe the handlers a second time, which with += would make
            // each handler run twice per event. If a step below throws, the flag stays true and
            // the page is not rebuilt on the next call.
            if (TabLoaded[1]) return false; else TabLoaded[1] = true;

            // Each Add sets the control's Parent to the tab before any of its properties below are
            // assigned; the order of these calls also sets each child's index in the collection,
            // and in Windows Forms the first child added sits at the front of the z-order.
            this.tabAlarm1.Controls.Add(this.lblAINALR1DelayUnit);
            this.tabAlarm1.Controls.Add(this.lblAINALR1FilterUnit);
            this.tabAlarm1.Controls.Add(this.lblAINALR1DerivationTimeUnit);
            this.tabAlarm1.Controls.Add(this.textAINALR1Filter);
            this.tabAlarm1.Controls.Add(this.lblAINALR1Filter);
            this.tabAlarm1.Controls.Add(this.textAINALR1DerivationTime);
            this.tabAlarm1.Controls.Add(this.lblAINALR1DerivationTime);
            this.tabAlarm1.Controls.Add(this.textAINALR1Delay);
            this.tabAlarm1.Controls.Add(this.lblAINALR1Delay);
            this.tabAlarm1.Controls.Add(this.textAINALR1Latch);
            this.tabAlarm1.Controls.Add(this.lblAINALR1Latch);
            this.tabAlarm1.Controls.Add(this.textAINALR1Type);
            this.tabAlarm1.Controls.Add(this.textAINALR1On);
            this.tabAlarm1.Controls.Add(this.lblAINALR1On);
            this.tabAlarm1.Controls.Add(this.textAINALR1Off);
            this.tabAlarm1.Controls.Add(this.lblAINALR1Off);
            this.tabAlarm1.Controls.Add(this.textAINALR1Hys);
            this.tabAlarm1.Controls.Add(this.lblAINALR1Hys);
            this.tabAlarm1.Controls.Add(this.lblAINALR1Type);
            this.tabAlarm1.Controls.Add(this.textAINALR1Set);
            this.tabAlarm1.Controls.Add(this.lblAINALR1Set);
            this.tabAlarm1.Controls.Add(this.textAINALR1Name);
            this.tabAlarm1.Controls.Add(this.lblAINALR1Name);
            //
            // tabAlarm1
            //
            this.tabAlarm1.Location = new System.Drawing.Point(4, 25);
            // The page is 550 by 348 pixels; the lowest entry box, On Message at y 298 and 28
            // high, ends at 326, leaving 22 pixels of space below it.
            this.tabAlarm1.Size = new System.Drawing.Size(550, 348);
            this.tabAlarm1.Text = "Alarm 1";
            //
            // lblAINALR1DelayUnit
            //
            this.lblAINALR1DelayUnit.Location = new System.Drawing.Point(432, 172);
            // Unit labels start at x 432, six pixels past the right edge of the entry boxes (126 +
            // 300 = 426), and sit 8 pixels below their box's top: the Delay box is at y 164 and
            // its unit at 172.
            this.lblAINALR1DelayUnit.Size = new System.Drawing.Size(82, 20);
            this.lblAINALR1DelayUnit.Text = "seconds";
            //
            // lblAINALR1FilterUnit
            //
            this.lblAINALR1FilterUnit.Location = new System.Drawing.Point(432, 240);
            this.lblAINALR1FilterUnit.Size = new System.Drawing.Size(82, 20);
            this.lblAINALR1FilterUnit.Text = "samples";
            //
            // lblAINALR1DerivationTimeUnit
            //
            this.lblAINALR1DerivationTimeUnit.Location = new System.Drawing.Point(432, 206);
            // Likewise the derivation time unit at y 206 pairs with its box at 198, and the filter
            // unit at 240 with its box at 232.
            this.lblAINALR1DerivationTimeUnit.Size = new System.Drawing.Size(82, 20);
            this.lblAINALR1DerivationTimeUnit.Text = "seconds";
            //
            // textAINALR1Filter
            //
            this.textAINALR1Filter.DP = 0;
            this.textAINALR1Filter.KType = 1;
            // Labels sit at x 17 and entry boxes at x 126, each box 300 wide and 28 high, in rows
            // at y 4, 36, 67, 99, 132, 164, 198, 232, 266 and 298; this box takes the eighth row
            // from the top even though it is the first box added.
            this.textAINALR1Filter.Location = new System.Drawing.Point(126, 232);
            this.textAINALR1Filter.MaxLen = 15;
            this.textAINALR1Filter.MaxValue = 0;
            this.textAINALR1Filter.MinValue = 0;
            this.textAINALR1Filter.Size = new System.Drawing.Size(300, 28);
            // The Tab key moves through ascending TabIndex, not the order of the Add calls or of
            // the rows: on this page it runs Name 64, Set 65, Hysterisis 71, Off 74, On 77, Type
            // 79, Latch 87, Delay 90, Derivation Time 93, Filter 96, so Type is reached after the
            // two message boxes below it. Only the relative order of the numbers matters, so the
            // gaps between them have no effect.
            this.textAINALR1Filter.TabIndex = 96;
            // Apart from the shared SelectionEvent, the Filter box and the Off Message box are the
            // only ones on this page with a Click handler of their own.
            this.textAINALR1Filter.Click += new System.EventHandler(this.textAINALR1Filter_Click);
            // All ten boxes share this one SelectionEvent handler, so the box that raised the
            // event arrives as its sender argument.
            this.textAINALR1Filter.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // lblAINALR1Filter
            //
            this.lblAINALR1Filter.Location = new System.Drawing.Point(17, 232);
            this.lblAINALR1Filter.Size = new System.Drawing.Size(72, 20);
            this.lblAINALR1Filter.Text = "Filter";
            // This handler is attached after the label was already added to the tab above, so it
            // does not run for that Add; it runs only if the label's parent changes again later.
            // Subscribing before the Add calls would make it run during this method.
            this.lblAINALR1Filter.ParentChanged += new System.EventHandler(this.lbl_ParentChanged);
            //
            // textAINALR1DerivationTime
            //
            this.textAINALR1DerivationTime.DP = 0;
            this.textAINALR1DerivationTime.KType = 1;
            this.textAINALR1DerivationTime.Location = new System.Drawing.Point(126, 198);
            this.textAINALR1DerivationTime.MaxLen = 15;
            this.textAINALR1DerivationTime.MaxValue = 0;
            this.textAINALR1DerivationTime.MinValue = 0;
            this.textAINALR1DerivationTime.Size = new System.Drawing.Size(300, 28);
            this.textAINALR1DerivationTime.TabIndex = 93;
            this.textAINALR1DerivationTime.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // lblAINALR1DerivationTime
            //
            this.lblAINALR1DerivationTime.Location = new System.Drawing.Point(17, 198);
            // The Derivation Time label is 103 wide rather than the 72 used for short labels, and
            // ends at x 120, six pixels short of the box at 126.
            this.lblAINALR1DerivationTime.Size = new System.Drawing.Size(103, 20);
            this.lblAINALR1DerivationTime.Text = "Derivation Time";
            //
            // textAINALR1Delay
            //
            this.textAINALR1Delay.DP = 0;
            this.textAINALR1Delay.KType = 1;
            this.textAINALR1Delay.Location = new System.Drawing.Point(126, 164);
            this.textAINALR1Delay.MaxLen = 15;
            this.textAINALR1Delay.MaxValue = 0;
            this.textAINALR1Delay.MinValue = 0;
            this.textAINALR1Delay.Size = new System.Drawing.Size(300, 28);
            this.textAINALR1Delay.TabIndex = 90;
            this.textAINALR1Delay.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // lblAINALR1Delay
            //
            this.lblAINALR1Delay.Location = new System.Drawing.Point(17, 164);
            this.lblAINALR1Delay.Size = new System.Drawing.Size(72, 20);
            this.lblAINALR1Delay.Text = "Delay";
            //
            // textAINALR1Latch
            //
            this.textAINALR1Latch.DP = 0;
            this.textAINALR1Latch.KType = 1;
            this.textAINALR1Latch.Location = new System.Drawing.Point(126, 132);
            this.textAINALR1Latch.MaxLen = 15;
            this.textAINALR1Latch.MaxValue = 0;
            this.textAINALR1Latch.MinValue = 0;
            this.textAINALR1Latch.Size = new System.Drawing.Size(300, 28);
            this.textAINALR1Latch.TabIndex = 87;
            this.textAINALR1Latch.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // lblAINALR1Latch
            //
            this.lblAINALR1Latch.Location = new System.Drawing.Point(17, 132);
            // Labels with longer text, Latch Enable and the two message labels, get 88 pixels of
            // width instead of 72.
            this.lblAINALR1Latch.Size = new System.Drawing.Size(88, 20);
            this.lblAINALR1Latch.Text = "Latch Enable";
            //
            // textAINALR1Type
            //
            this.textAINALR1Type.DP = 0;
            this.textAINALR1Type.KType = 1;
            // The Type box takes the second row, directly under Name (4 + 28 + 4 = 36), although
            // it is added to the tab after Latch.
            this.textAINALR1Type.Location = new System.Drawing.Point(126, 36);
            this.textAINALR1Type.MaxLen = 15;
            this.textAINALR1Type.MaxValue = 0;
            this.textAINALR1Type.MinValue = 0;
            this.textAINALR1Type.Size = new System.Drawing.Size(300, 28);
            this.textAINALR1Type.TabIndex = 79;
            this.textAINALR1Type.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // textAINALR1On
            //
            this.textAINALR1On.DP = 0;
            this.textAINALR1On.KType = 1;
            this.textAINALR1On.Location = new System.Drawing.Point(126, 298);
            this.textAINALR1On.MaxLen = 15;
            this.textAINALR1On.MaxValue = 0;
            this.textAINALR1On.MinValue = 0;
            this.textAINALR1On.Size = new System.Drawing.Size(300, 28);
            this.textAINALR1On.TabIndex = 77;
            this.textAINALR1On.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // lblAINALR1On
            //
            this.lblAINALR1On.Location = new System.Drawing.Point(17, 298);
            this.lblAINALR1On.Size = new System.Drawing.Size(88, 20);
            this.lblAINALR1On.Text = "On Message";
            //
            // textAINALR1Off
            //
            this.textAINALR1Off.DP = 0;
            this.textAINALR1Off.KType = 1;
            this.textAINALR1Off.Location = new System.Drawing.Point(126, 266);
            this.textAINALR1Off.MaxLen = 15;
            this.textAINALR1Off.MaxValue = 0;
            this.textAINALR1Off.MinValue = 0;
            this.textAINALR1Off.Size = new System.Drawing.Size(300, 28);
            this.textAINALR1Off.TabIndex = 74;
            // This Click handler is attached in addition to the shared SelectionEvent handler
            // below, so a click on the Off Message box can reach both.
            this.textAINALR1Off.Click += new System.EventHandler(this.textAINALR1Off_Click);
            this.textAINALR1Off.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // lblAINALR1Off
            //
            this.lblAINALR1Off.Location = new System.Drawing.Point(17, 266);
            this.lblAINALR1Off.Size = new System.Drawing.Size(88, 20);
            this.lblAINALR1Off.Text = "Off Message";
            //
            // textAINALR1Hys
            //
            this.textAINALR1Hys.DP = 0;
            this.textAINALR1Hys.KType = 1;
            this.textAINALR1Hys.Location = new System.Drawing.Point(126, 99);
            this.textAINALR1Hys.MaxLen = 15;
            this.textAINALR1Hys.MaxValue = 0;
            this.textAINALR1Hys.MinValue = 0;
            this.textAINALR1Hys.Size = new System.Drawing.Size(300, 28);
            this.textAINALR1Hys.TabIndex = 71;
            this.textAINALR1Hys.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // lblAINALR1Hys
            //
            this.lblAINALR1Hys.Location = new System.Drawing.Point(17, 99);
            this.lblAINALR1Hys.Size = new System.Drawing.Size(72, 20);
            this.lblAINALR1Hys.Text = "Hysterisis";
            //
            // lblAINALR1Type
            //
            this.lblAINALR1Type.Location = new System.Drawing.Point(17, 35);
            this.lblAINALR1Type.Size = new System.Drawing.Size(72, 20);
            this.lblAINALR1Type.Text = "Type";
            // As with the Filter label, this ParentChanged handler is subscribed after the label
            // was added to the tab, so it runs only on a later change of parent.
            this.lblAINALR1Type.ParentChanged += new System.EventHandler(this.lblAINALR1Type_ParentChanged);
            //
            // textAINALR1Set
            //
            this.textAINALR1Set.DP = 0;
            this.textAINALR1Set.KType = 1;
            this.textAINALR1Set.Location = new System.Drawing.Point(126, 67);
            this.textAINALR1Set.MaxLen = 15;
            this.textAINALR1Set.MaxValue = 0;
            this.textAINALR1Set.MinValue = 0;
            this.textAINALR1Set.Size = new System.Drawing.Size(300, 28);
            this.textAINALR1Set.TabIndex = 65;
            this.textAINALR1Set.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // lblAINALR1Set
            //
            this.lblAINALR1Set.Location = new System.Drawing.Point(17, 67);
            this.lblAINALR1Set.Size = new System.Drawing.Size(72, 20);
            this.lblAINALR1Set.Text = "Set";
            //
            // textAINALR1Name
            //
            this.textAINALR1Name.DP = 0;
            this.textAINALR1Name.KType = 1;
            this.textAINALR1Name.Location = new System.Drawing.Point(126, 4);
            this.textAINALR1Name.MaxLen = 15;
            this.textAINALR1Name.MaxValue = 0;
            this.textAINALR1Name.MinValue = 0;
            this.textAINALR1Name.Size = new System.Drawing.Size(300, 28);
            this.textAINALR1Name.TabIndex = 64;
            this.textAINALR1Name.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // lblAINALR1Name
            //
            this.lblAINALR1Name.Location = new System.Drawing.Point(17, 4);
            this.lblAINALR1Name.Size = new System.Drawing.Size(72, 20);
            this.lblAINALR1Name.Text = "Name";
            // ScaleTab gets the tab only after every Location and Size on it has been assigned, so
            // any change it makes to those values is not overwritten by the assignments above.
            this.ScaleTab(this.tabAlarm1);
            // True tells the caller that this call built the page.
            return true;
        }

        /// <summary>
        /// Builds the second alarm tab the same way as LoadTabAlarm1, guarded by TabLoaded[2]
        /// instead, so the two tabs load independently, each on its own first call. The layout is
        /// one pixel off the first tab's: boxes at x 125, unit labels at 431, labels at 16 or 17,
        /// and rows from y 4 to 299.
        /// </summary>
        bool LoadTabAlarm2()
        {
            // Same rule as the first tab: the flag is set before building, so a failure partway
            // leaves it set and later calls return false.
            if (TabLoaded[2]) return false; else TabLoaded[2] = true;

            // The Add order matches the first tab's, so both pages end up with the same child
            // indexes and z-order for corresponding fields.
            this.tabAlarm2.Controls.Add(this.lblAINALR2DelayUnit);
            this.tabAlarm2.Controls.Add(this.lblAINALR2FilterUnit);
            this.tabAlarm2.Controls.Add(this.lblAINALR2DerivationTimeUnit);
            this.tabAlarm2.Controls.Add(this.textAINALR2Filter);
            this.tabAlarm2.Controls.Add(this.lblAINALR2Filter);
            this.tabAlarm2.Controls.Add(this.textAINALR2DerivationTime);
            this.tabAlarm2.Controls.Add(this.lblAINALR2DerivationTime);
            this.tabAlarm2.Controls.Add(this.textAINALR2Delay);
            this.tabAlarm2.Controls.Add(this.lblAINALR2Delay);
            this.tabAlarm2.Controls.Add(this.textAINALR2Latch);
            this.tabAlarm2.Controls.Add(this.lblAINALR2Latch);
            this.tabAlarm2.Controls.Add(this.textAINALR2Type);
            this.tabAlarm2.Controls.Add(this.textAINALR2On);
            this.tabAlarm2.Controls.Add(this.lblAINALR2On);
            this.tabAlarm2.Controls.Add(this.textAINALR2Off);
            this.tabAlarm2.Controls.Add(this.lblAINALR2Off);
            this.tabAlarm2.Controls.Add(this.textAINALR2Hys);
            this.tabAlarm2.Controls.Add(this.lblAINALR2Hys);
            this.tabAlarm2.Controls.Add(this.lblAINALR2Type);
            this.tabAlarm2.Controls.Add(this.textAINALR2Set);
            this.tabAlarm2.Controls.Add(this.lblAINALR2Set);
            this.tabAlarm2.Controls.Add(this.textAINALR2Name);
            this.tabAlarm2.Controls.Add(this.lblAINALR2Name);
            //
            // tabAlarm2
            //
            this.tabAlarm2.Location = new System.Drawing.Point(4, 25);
            this.tabAlarm2.Size = new System.Drawing.Size(550, 348);
            this.tabAlarm2.Text = "Alarm2";
            //
            // lblAINALR2DelayUnit
            //
            this.lblAINALR2DelayUnit.Location = new System.Drawing.Point(431, 173);
            // At x 431 the unit label again leaves six pixels after the box edge (125 + 300 =
            // 425), and at y 173 it sits 8 below the Delay box at 165.
            this.lblAINALR2DelayUnit.Size = new System.Drawing.Size(82, 20);
            this.lblAINALR2DelayUnit.Text = "seconds";
            //
            // lblAINALR2FilterUnit
            //
            this.lblAINALR2FilterUnit.Location = new System.Drawing.Point(431, 241);
            this.lblAINALR2FilterUnit.Size = new System.Drawing.Size(82, 20);
            this.lblAINALR2FilterUnit.Text = "samples";
            // On this page the ParentChanged handler is on the filter unit label rather than the
            // filter label; subscribed after the Add above, it runs only on a later parent change.
            this.lblAINALR2FilterUnit.ParentChanged += new System.EventHandler(this.label2_ParentChanged);
            //
            // lblAINALR2DerivationTimeUnit
            //
            this.lblAINALR2DerivationTimeUnit.Location = new System.Drawing.Point(431, 207);
            this.lblAINALR2DerivationTimeUnit.Size = new System.Drawing.Size(82, 20);
            this.lblAINALR2DerivationTimeUnit.Text = "seconds";
            //
            // textAINALR2Filter
            //
            this.textAINALR2Filter.DP = 0;
            this.textAINALR2Filter.KType = 1;
            this.textAINALR2Filter.Location = new System.Drawing.Point(125, 233);
            this.textAINALR2Filter.MaxLen = 15;
            this.textAINALR2Filter.MaxValue = 0;
            this.textAINALR2Filter.MinValue = 0;
            this.textAINALR2Filter.Size = new System.Drawing.Size(300, 28);
            // Tab order here runs Name 84, Set 85, Hysterisis 87, Off 88, On 89, Type 96, Latch
            // 110, Delay 111, Derivation Time 112, Filter 113, the same sequence of fields as on
            // the first tab.
            this.textAINALR2Filter.TabIndex = 113;
            this.textAINALR2Filter.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // lblAINALR2Filter
            //
            this.lblAINALR2Filter.Location = new System.Drawing.Point(16, 233);
            this.lblAINALR2Filter.Size = new System.Drawing.Size(72, 20);
            this.lblAINALR2Filter.Text = "Filter";
            //
            // textAINALR2DerivationTime
            //
            this.textAINALR2DerivationTime.DP = 0;
            this.textAINALR2DerivationTime.KType = 1;
            this.textAINALR2DerivationTime.Location = new System.Drawing.Point(125, 199);
            this.textAINALR2DerivationTime.MaxLen = 15;
            this.textAINALR2DerivationTime.MaxValue = 0;
            this.textAINALR2DerivationTime.MinValue = 0;
            this.textAINALR2DerivationTime.Size = new System.Drawing.Size(300, 28);
            this.textAINALR2DerivationTime.TabIndex = 112;
            this.textAINALR2DerivationTime.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // lblAINALR2DerivationTime
            //
            this.lblAINALR2DerivationTime.Location = new System.Drawing.Point(16, 199);
            this.lblAINALR2DerivationTime.Size = new System.Drawing.Size(103, 20);
            this.lblAINALR2DerivationTime.Text = "Derivation Time";
            // Subscribed after the label was added to the tab, so this handler does not run for
            // that Add, only for a later parent change.
            this.lblAINALR2DerivationTime.ParentChanged += new System.EventHandler(this.label5_ParentChanged_1);
            //
            // textAINALR2Delay
            //
            this.textAINALR2Delay.DP = 0;
            this.textAINALR2Delay.KType = 1;
            this.textAINALR2Delay.Location = new System.Drawing.Point(125, 165);
            this.textAINALR2Delay.MaxLen = 15;
            this.textAINALR2Delay.MaxValue = 0;
            this.textAINALR2Delay.MinValue = 0;
            this.textAINALR2Delay.Size = new System.Drawing.Size(300, 28);
            this.textAINALR2Delay.TabIndex = 111;
            this.textAINALR2Delay.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // lblAINALR2Delay
            //
            this.lblAINALR2Delay.Location = new System.Drawing.Point(16, 165);
            this.lblAINALR2Delay.Size = new System.Drawing.Size(72, 20);
            this.lblAINALR2Delay.Text = "Delay";
            //
            // textAINALR2Latch
            //
            this.textAINALR2Latch.DP = 0;
            this.textAINALR2Latch.KType = 1;
            this.textAINALR2Latch.Location = new System.Drawing.Point(125, 133);
            this.textAINALR2Latch.MaxLen = 15;
            this.textAINALR2Latch.MaxValue = 0;
            this.textAINALR2Latch.MinValue = 0;
            this.textAINALR2Latch.Size = new System.Drawing.Size(300, 28);
            this.textAINALR2Latch.TabIndex = 110;
            // The Latch box is the only one on this page with its own Click handler, and neither
            // the Filter nor the Off Message box here gets the Click handlers their first-tab
            // counterparts have.
            this.textAINALR2Latch.Click += new System.EventHandler(this.keyTextButton4_Click);
            this.textAINALR2Latch.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // lblAINALR2Latch
            //
            this.lblAINALR2Latch.Location = new System.Drawing.Point(16, 133);
            this.lblAINALR2Latch.Size = new System.Drawing.Size(88, 20);
            this.lblAINALR2Latch.Text = "Latch Enable";
            //
            // textAINALR2Type
            //
            this.textAINALR2Type.DP = 0;
            this.textAINALR2Type.KType = 1;
            this.textAINALR2Type.Location = new System.Drawing.Point(125, 36);
            this.textAINALR2Type.MaxLen = 15;
            this.textAINALR2Type.MaxValue = 0;
            this.textAINALR2Type.MinValue = 0;
            this.textAINALR2Type.Size = new System.Drawing.Size(300, 28);
            this.textAINALR2Type.TabIndex = 96;
            this.textAINALR2Type.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // textAINALR2On
            //
            this.textAINALR2On.DP = 0;
            this.textAINALR2On.KType = 1;
            this.textAINALR2On.Location = new System.Drawing.Point(125, 299);
            this.textAINALR2On.MaxLen = 15;
            this.textAINALR2On.MaxValue = 0;
            this.textAINALR2On.MinValue = 0;
            this.textAINALR2On.Size = new System.Drawing.Size(300, 28);
            this.textAINALR2On.TabIndex = 89;
            this.textAINALR2On.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // lblAINALR2On
            //
            this.lblAINALR2On.Location = new System.Drawing.Point(17, 299);
            this.lblAINALR2On.Size = new System.Drawing.Size(88, 20);
            this.lblAINALR2On.Text = "On Message";
            //
            // textAINALR2Off
            //
            this.textAINALR2Off.DP = 0;
            this.textAINALR2Off.KType = 1;
            this.textAINALR2Off.Location = new System.Drawing.Point(125, 267);
            this.textAINALR2Off.MaxLen = 15;
            this.textAINALR2Off.MaxValue = 0;
            this.textAINALR2Off.MinValue = 0;
            this.textAINALR2Off.Size = new System.Drawing.Size(300, 28);
            this.textAINALR2Off.TabIndex = 88;
            this.textAINALR2Off.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // lblAINALR2Off
            //
            this.lblAINALR2Off.Location = new System.Drawing.Point(17, 267);
            this.lblAINALR2Off.Size = new System.Drawing.Size(88, 20);
            this.lblAINALR2Off.Text = "Off Message";
            //
            // textAINALR2Hys
            //
            this.textAINALR2Hys.DP = 0;
            this.textAINALR2Hys.KType = 1;
            this.textAINALR2Hys.Location = new System.Drawing.Point(125, 99);
            this.textAINALR2Hys.MaxLen = 15;
            this.textAINALR2Hys.MaxValue = 0;
            this.textAINALR2Hys.MinValue = 0;
            this.textAINALR2Hys.Size = new System.Drawing.Size(300, 28);
            this.textAINALR2Hys.TabIndex = 87;
            this.textAINALR2Hys.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // lblAINALR2Hys
            //
            this.lblAINALR2Hys.Location = new System.Drawing.Point(17, 99);
            this.lblAINALR2Hys.Size = new System.Drawing.Size(72, 20);
            this.lblAINALR2Hys.Text = "Hysterisis";
            //
            // lblAINALR2Type
            //
            this.lblAINALR2Type.Location = new System.Drawing.Point(17, 35);
            this.lblAINALR2Type.Size = new System.Drawing.Size(72, 20);
            this.lblAINALR2Type.Text = "Type";
            //
            // textAINALR2Set
            //
            this.textAINALR2Set.DP = 0;
            this.textAINALR2Set.KType = 1;
            this.textAINALR2Set.Location = new System.Drawing.Point(125, 67);
            this.textAINALR2Set.MaxLen = 15;
            this.textAINALR2Set.MaxValue = 0;
            this.textAINALR2Set.MinValue = 0;
            this.textAINALR2Set.Size = new System.Drawing.Size(300, 28);
            this.textAINALR2Set.TabIndex = 85;
            this.textAINALR2Set.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // lblAINALR2Set
            //
            this.lblAINALR2Set.Location = new System.Drawing.Point(17, 67);
            this.lblAINALR2Set.Size = new System.Drawing.Size(72, 20);
            this.lblAINALR2Set.Text = "Set";
            //
            // textAINALR2Name
            //
            this.textAINALR2Name.DP = 0;
            this.textAINALR2Name.KType = 1;
            this.textAINALR2Name.Location = new System.Drawing.Point(125, 4);
            this.textAINALR2Name.MaxLen = 15;
            this.textAINALR2Name.MaxValue = 0;
            this.textAINALR2Name.MinValue = 0;
            this.textAINALR2Name.Size = new System.Drawing.Size(300, 28);
            this.textAINALR2Name.TabIndex = 84;
            this.textAINALR2Name.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
            //
            // lblAINALR2Name
            //
            this.lblAINALR2Name.Location = new System.Drawing.Point(17, 4);
            this.lblAINALR2Name.Size = new System.Drawing.Size(72, 20);
            this.lblAINALR2Name.Text = "Name";
            // Called last for the same reason as on the first tab: every Location and Size is
            // already final when ScaleTab sees the page.
            this.ScaleTab(this.tabAlarm2);
            // Reached only on the call that set TabLoaded[2], so true means the page was built
            // just now.
            return true;

        }
    }
}
