/*
 * Builds the AIN tab's input page on first demand: LoadTabAIN adds label and field pairs to
 * tabAINInput, then sets each one's position, size and text, or for fields the DP, KType, length
 * and value limits, tab order and selection handler. A TabLoaded[0] flag makes the build run once;
 * later calls return false at once. The layout has two columns, with labels at x 17 and 241 and
 * fields at x 111 and 336, on rows about 31 pixels apart. After placing everything the method
 * hands the page to ScaleTab, whose body is empty, and resumes layout on tabAIN.
 */
using ZalroVik;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Authentication;
using System.Net.NetworkInformation;
using System.Net.Mime;

namespace LorroBex
{
	public partial class CHANNEL : System.Windows.Forms.Form
	{
		private bool LoadTabAIN()
		{
			// The flag is shared state in TabLoaded, and slot 0 belongs to this tab. A false
			// return tells the caller this call built nothing, so a second call never adds the
			// controls twice or hooks the selection handler a second time.
			if (TabLoaded[0]) return false;
			// The flag is set before any control is touched. If a later step throws, the flag
			// stays true and a later call will not try the build again.
			TabLoaded[0] = true;

			// This is paired with the ResumeLayout just before the final return. No return sits
			// between them, so layout on tabAIN cannot be left suspended.
			this.tabAIN.SuspendLayout();

			// Controls are added before their properties are set. In WinForms the first control
			// added ends up at the front of the z-order, so textAINShift sits on top and
			// lblAINCJSource at the back.
			this.tabAINInput.Controls.Add(this.textAINShift);
			this.tabAINInput.Controls.Add(this.lblAINShift);
			this.tabAINInput.Controls.Add(this.textAINSbrk);
			this.tabAINInput.Controls.Add(this.textAINDP);
			this.tabAINInput.Controls.Add(this.textAINLinz);
			this.tabAINInput.Controls.Add(this.textAINInput);
			this.tabAINInput.Controls.Add(this.textAINUnit);
			this.tabAINInput.Controls.Add(this.lblAINUnit);
			this.tabAINInput.Controls.Add(this.lblAINSbrk);
			this.tabAINInput.Controls.Add(this.textAINSpan);
			this.tabAINInput.Controls.Add(this.lblAINSpan);
			this.tabAINInput.Controls.Add(this.textAINZero);
			this.tabAINInput.Controls.Add(this.lblAINZero);
			this.tabAINInput.Controls.Add(this.lblAINDP);
			this.tabAINInput.Controls.Add(this.lblAINLinz);
			this.tabAINInput.Controls.Add(this.textAINRangeHigh);
			this.tabAINInput.Controls.Add(this.lblAINRangeHigh);
			this.tabAINInput.Controls.Add(this.textAINRangeLow);
			this.tabAINInput.Controls.Add(this.lblAINRangeLow);
			this.tabAINInput.Controls.Add(this.lblAINInput);
			this.tabAINInput.Controls.Add(this.textAINDesc);
			this.tabAINInput.Controls.Add(this.lblAINDesc);
			this.tabAINInput.Controls.Add(this.textAINName);
			this.tabAINInput.Controls.Add(this.lblAINName);
			this.tabAINInput.Controls.Add(this.textAINCJType);
			this.tabAINInput.Controls.Add(this.lblAINCJType);
			this.tabAINInput.Controls.Add(this.textAINCJTemp);
			this.tabAINInput.Controls.Add(this.lblAINCJTemp);
			this.tabAINInput.Controls.Add(this.textAINCJSource);
			this.tabAINInput.Controls.Add(this.lblAINCJSource);

			// Every field in this method gets the same DP 0, KType 1, MaxLen 15 and MinValue and
			// MaxValue 0. Only location, size, tab index and the handler hookup differ between
			// fields.
			this.textAINShift.DP = 0;
			this.textAINShift.KType = 1;
			// This field is in the right column on the 220 row, the same row as the Sensor Break
			// field at x 111. Its label at x 241 with width 88 ends at 329, just before this field
			// starts at 336.
			this.textAINShift.Location = new System.Drawing.Point(336, 221);
			this.textAINShift.MaxLen = 15;
			this.textAINShift.MaxValue = 0;
			this.textAINShift.MinValue = 0;
			this.textAINShift.Size = new System.Drawing.Size(139, 28);
			this.textAINShift.TabIndex = 80;
			// All fields but textAINLinz use this one handler. The handler has to read the sender
			// to tell which field raised the event.
			this.textAINShift.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// lblAINShift
			// 
			this.lblAINShift.Location = new System.Drawing.Point(241, 220);
			this.lblAINShift.Size = new System.Drawing.Size(88, 20);
			this.lblAINShift.Text = "Sensor Shift";

			// 
			// textAINSbrk
			// 
			this.textAINSbrk.DP = 0;
			this.textAINSbrk.KType = 1;
			// This is the narrow left-column width. It starts at 111 and with width 124 ends at
			// 235, which keeps it clear of the right-hand label at x 241.
			this.textAINSbrk.Location = new System.Drawing.Point(111, 220);
			this.textAINSbrk.MaxLen = 15;
			this.textAINSbrk.MaxValue = 0;
			this.textAINSbrk.MinValue = 0;
			this.textAINSbrk.Size = new System.Drawing.Size(124, 28);
			this.textAINSbrk.TabIndex = 67;
			this.textAINSbrk.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// textAINDP
			// 
			this.textAINDP.DP = 0;
			this.textAINDP.KType = 1;
			this.textAINDP.Location = new System.Drawing.Point(111, 159);
			this.textAINDP.MaxLen = 15;
			this.textAINDP.MaxValue = 0;
			this.textAINDP.MinValue = 0;
			// This is the full-width size: 111 + 363 = 474, which lines up with the right edge of
			// the right-column fields (336 + 138 = 474).
			this.textAINDP.Size = new System.Drawing.Size(363, 28);
			this.textAINDP.TabIndex = 66;
			this.textAINDP.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// textAINLinz
			// 
			this.textAINLinz.DP = 0;
			this.textAINLinz.KType = 1;
			this.textAINLinz.Location = new System.Drawing.Point(111, 128);
			this.textAINLinz.MaxLen = 15;
			this.textAINLinz.MaxValue = 0;
			this.textAINLinz.MinValue = 0;
			this.textAINLinz.Size = new System.Drawing.Size(363, 28);
			// No SelectionEvent handler is attached to this field. Selecting it does not reach
			// textAINName_SelectionEvent as the other fields do.
			this.textAINLinz.TabIndex = 65;
			// 
			// textAINInput
			// 
			this.textAINInput.DP = 0;
			this.textAINInput.KType = 1;
			this.textAINInput.Location = new System.Drawing.Point(111, 66);
			this.textAINInput.MaxLen = 15;
			this.textAINInput.MaxValue = 0;
			this.textAINInput.MinValue = 0;
			this.textAINInput.Size = new System.Drawing.Size(363, 28);
			// Tab order follows TabIndex, not position on the page. This Input Type field (64) is
			// reached after Unit (58), even though it sits higher up the page.
			this.textAINInput.TabIndex = 64;
			this.textAINInput.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// textAINUnit
			// 
			this.textAINUnit.DP = 0;
			this.textAINUnit.KType = 1;
			this.textAINUnit.Location = new System.Drawing.Point(111, 251);
			this.textAINUnit.MaxLen = 15;
			this.textAINUnit.MaxValue = 0;
			this.textAINUnit.MinValue = 0;
			this.textAINUnit.Size = new System.Drawing.Size(363, 28);
			this.textAINUnit.TabIndex = 58;
			this.textAINUnit.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// lblAINUnit
			// 
			this.lblAINUnit.Location = new System.Drawing.Point(17, 251);
			this.lblAINUnit.Size = new System.Drawing.Size(72, 20);
			this.lblAINUnit.Text = "Unit";
			// 
			// lblAINSbrk
			// 
			this.lblAINSbrk.Location = new System.Drawing.Point(17, 220);
			this.lblAINSbrk.Size = new System.Drawing.Size(100, 20);
			this.lblAINSbrk.Text = "Sensor Break";
			// 
			// textAINSpan
			// 
			this.textAINSpan.DP = 0;
			this.textAINSpan.KType = 1;
			this.textAINSpan.Location = new System.Drawing.Point(336, 190);
			this.textAINSpan.MaxLen = 15;
			this.textAINSpan.MaxValue = 0;
			this.textAINSpan.MinValue = 0;
			this.textAINSpan.Size = new System.Drawing.Size(138, 28);
			this.textAINSpan.TabIndex = 52;
			this.textAINSpan.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// lblAINSpan
			// 
			this.lblAINSpan.Location = new System.Drawing.Point(241, 190);
			this.lblAINSpan.Size = new System.Drawing.Size(72, 20);
			this.lblAINSpan.Text = "Span";
			// 
			// textAINZero
			// 
			this.textAINZero.DP = 0;
			this.textAINZero.KType = 1;
			this.textAINZero.Location = new System.Drawing.Point(111, 190);
			this.textAINZero.MaxLen = 15;
			this.textAINZero.MaxValue = 0;
			this.textAINZero.MinValue = 0;
			this.textAINZero.Size = new System.Drawing.Size(124, 28);
			this.textAINZero.TabIndex = 49;
			this.textAINZero.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// lblAINZero
			// 
			this.lblAINZero.Location = new System.Drawing.Point(17, 190);
			this.lblAINZero.Size = new System.Drawing.Size(72, 20);
			this.lblAINZero.Text = "Zero";
			// 
			// lblAINDP
			// 
			this.lblAINDP.Location = new System.Drawing.Point(17, 159);
			this.lblAINDP.Size = new System.Drawing.Size(88, 20);
			this.lblAINDP.Text = "Decimal Point";
			// 
			// lblAINLinz
			// 
			this.lblAINLinz.Location = new System.Drawing.Point(17, 128);
			this.lblAINLinz.Size = new System.Drawing.Size(88, 20);
			this.lblAINLinz.Text = "Lineerization";
			// 
			// textAINRangeHigh
			// 
			this.textAINRangeHigh.DP = 0;
			this.textAINRangeHigh.KType = 1;
			this.textAINRangeHigh.Location = new System.Drawing.Point(336, 97);
			this.textAINRangeHigh.MaxLen = 15;
			this.textAINRangeHigh.MaxValue = 0;
			this.textAINRangeHigh.MinValue = 0;
			this.textAINRangeHigh.Size = new System.Drawing.Size(138, 28);
			this.textAINRangeHigh.TabIndex = 40;
			this.textAINRangeHigh.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// lblAINRangeHigh
			// 
			this.lblAINRangeHigh.Location = new System.Drawing.Point(241, 97);
			this.lblAINRangeHigh.Size = new System.Drawing.Size(89, 20);
			this.lblAINRangeHigh.Text = "Range High";
			// 
			// textAINRangeLow
			// 
			this.textAINRangeLow.DP = 0;
			this.textAINRangeLow.KType = 1;
			this.textAINRangeLow.Location = new System.Drawing.Point(111, 97);
			this.textAINRangeLow.MaxLen = 15;
			this.textAINRangeLow.MaxValue = 0;
			this.textAINRangeLow.MinValue = 0;
			this.textAINRangeLow.Size = new System.Drawing.Size(124, 28);
			this.textAINRangeLow.TabIndex = 37;
			this.textAINRangeLow.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// lblAINRangeLow
			// 
			this.lblAINRangeLow.Location = new System.Drawing.Point(17, 97);
			this.lblAINRangeLow.Size = new System.Drawing.Size(72, 20);
			this.lblAINRangeLow.Text = "Range Low";
			// 
			// lblAINInput
			// 
			this.lblAINInput.Location = new System.Drawing.Point(17, 66);
			this.lblAINInput.Size = new System.Drawing.Size(72, 20);
			this.lblAINInput.Text = "Input Type";
			// 
			// textAINDesc
			// 
			this.textAINDesc.DP = 0;
			this.textAINDesc.KType = 1;
			this.textAINDesc.Location = new System.Drawing.Point(111, 35);
			this.textAINDesc.MaxLen = 15;
			this.textAINDesc.MaxValue = 0;
			this.textAINDesc.MinValue = 0;
			this.textAINDesc.Size = new System.Drawing.Size(363, 28);
			this.textAINDesc.TabIndex = 31;
			this.textAINDesc.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// lblAINDesc
			// 
			this.lblAINDesc.Location = new System.Drawing.Point(17, 35);
			this.lblAINDesc.Size = new System.Drawing.Size(72, 20);
			this.lblAINDesc.Text = "Description";
			// 
			// textAINName
			// 
			this.textAINName.DP = 0;
			this.textAINName.KType = 1;
			// Name is the top row at y 4. Each row below it moves down about 31 pixels: 35, 66, 97
			// and so on, down to 313 for the CJ Source row.
			this.textAINName.Location = new System.Drawing.Point(111, 4);
			this.textAINName.MaxLen = 15;
			this.textAINName.MaxValue = 0;
			this.textAINName.MinValue = 0;
			this.textAINName.Size = new System.Drawing.Size(363, 28);
			this.textAINName.TabIndex = 28;
			this.textAINName.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// lblAINName
			// 
			this.lblAINName.Location = new System.Drawing.Point(17, 4);
			this.lblAINName.Size = new System.Drawing.Size(72, 20);
			this.lblAINName.Text = "Name";
			// 
			// textAINCJType
			// 
			this.textAINCJType.DP = 0;
			this.textAINCJType.KType = 1;
			this.textAINCJType.Location = new System.Drawing.Point(111, 282);
			this.textAINCJType.MaxLen = 15;
			this.textAINCJType.MaxValue = 0;
			this.textAINCJType.MinValue = 0;
			this.textAINCJType.Size = new System.Drawing.Size(124, 28);
			// This value matches textAINRangeHigh's 40, and the CJ Temp field shares 37 with
			// textAINRangeLow. When tab indexes tie, WinForms orders the fields by z-order.
			this.textAINCJType.TabIndex = 40;
			this.textAINCJType.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// lblAINCJType
			// 
			this.lblAINCJType.Location = new System.Drawing.Point(17, 282);
			this.lblAINCJType.Size = new System.Drawing.Size(89, 20);
			this.lblAINCJType.Text = "CJ Type";
			// 
			// textAINCJTemp
			// 
			this.textAINCJTemp.DP = 0;
			this.textAINCJTemp.KType = 1;
			this.textAINCJTemp.Location = new System.Drawing.Point(336, 282);
			this.textAINCJTemp.MaxLen = 15;
			this.textAINCJTemp.MaxValue = 0;
			this.textAINCJTemp.MinValue = 0;
			this.textAINCJTemp.Size = new System.Drawing.Size(138, 28);
			this.textAINCJTemp.TabIndex = 37;
			this.textAINCJTemp.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// lblAINCJTemp
			// 
			this.lblAINCJTemp.Location = new System.Drawing.Point(241, 282);
			this.lblAINCJTemp.Size = new System.Drawing.Size(72, 20);
			this.lblAINCJTemp.Text = "CJ Temp";
			// 
			// textAINCJSource
			// 
			this.textAINCJSource.DP = 0;
			this.textAINCJSource.KType = 1;
			// This is the lowest row, at y 313. With height 28 it reaches y 341, the bottom of the
			// controls on this page.
			this.textAINCJSource.Location = new System.Drawing.Point(111, 313);
			this.textAINCJSource.MaxLen = 15;
			this.textAINCJSource.MaxValue = 0;
			this.textAINCJSource.MinValue = 0;
			this.textAINCJSource.Size = new System.Drawing.Size(363, 28);
			this.textAINCJSource.TabIndex = 31;
			this.textAINCJSource.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// lblAINCJSource
			// 
			this.lblAINCJSource.Location = new System.Drawing.Point(17, 313);
			this.lblAINCJSource.Size = new System.Drawing.Size(72, 20);
			this.lblAINCJSource.Text = "Description";

			// The call comes after every control has its final location and size, so the page it
			// receives is fully laid out.
			ScaleTab(tabAINInput);
			this.tabAIN.ResumeLayout();
			// True tells the caller that this call built the page. The only other result is the
			// false return from the early guard.
			return true;

		}

		/// <summary>
		/// The body is empty, so the call from LoadTabAIN leaves the positions and sizes of the
		/// page's controls as they were set.
		/// </summary>
		private void ScaleTab(System.Windows.Forms.TabPage T)
		{
		}
	}
}
