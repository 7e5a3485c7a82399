/*
 * Builds four tab pages of the CHANNEL form on demand: the totalizer page, the recording page, the
 * digital input page and the relay page captioned Output. Each loader checks its own slot in the
 * shared TabLoaded array and marks it. It then adds its labels and entry fields to the page, lays
 * them out in fixed pixel coordinates on a 550 by 348 page, and passes the page to ScaleTab. A
 * loader returns true only on the call that built the page and false on every later call, so the
 * form can ask for a page as often as it likes without building it twice. Entry fields on the
 * totalizer and recording pages, and one on the relay page, share the SelectionEvent handler
 * textAINName_SelectionEvent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LorroBex {
	public partial class CHANNEL : Form {
		#region " LoadTabTotal "
		
		/// <summary>
		/// Builds the Totalizer page using slot 3 of TabLoaded. The slots are not in page order:
		/// recording uses 4, relay 8 and digital input 9. Each loader needs a slot of its own,
		/// because a loader that found another loader's flag already set would return false without
		/// building anything.
		/// </summary>
		private bool LoadTabTot() {
			// Once slot 3 is set, the method returns false before touching any control. This guard
			// keeps the SelectionEvent subscriptions below from being added a second time, which
			// would make the shared handler run twice for one selection.
			if (TabLoaded[3]) return false;

			// The flag is raised before any work is done. If a later step throws, the slot stays
			// true and every further call returns false, leaving the page only as far built as it
			// got.
			TabLoaded[3]	= true;

			// All fourteen children go into the page's Controls collection before any of them is
			// positioned, so the page already holds every child when ScaleTab receives it at the
			// end.
			tabTotal.Controls.Add(textAINTOTResetSource);
			tabTotal.Controls.Add(lblAINTOTResetSource);
			tabTotal.Controls.Add(textAINTOTLogSource);
			tabTotal.Controls.Add(lblAINTOTLogSource);
			tabTotal.Controls.Add(textAINTOTPeriod);
			tabTotal.Controls.Add(textAINTOTEnable);
			tabTotal.Controls.Add(textAINTOTUnit);
			tabTotal.Controls.Add(lblAINTOTUnit);
			tabTotal.Controls.Add(textAINTOTCutoff);
			tabTotal.Controls.Add(lblAINTOTCutoff);
			tabTotal.Controls.Add(lblAINTOTPeriod);
			tabTotal.Controls.Add(lblAINTOTEnable);
			tabTotal.Controls.Add(textAINTOTName);
			tabTotal.Controls.Add(lblAINTOTName);

			//
			// tabTotal
			//
			tabTotal.Location = new System.Drawing.Point(4, 25);
			// All four pages in this file get the same location and the same 550 by 348 size, and
			// every coordinate below fits inside it. Here the entry fields start at x 111 and are
			// 363 wide, so they end at x 474.
			tabTotal.Size = new System.Drawing.Size(550, 348);
			tabTotal.Text = "Totalizer";

			// 
			// textAINTOTResetSource
			//
			this.textAINTOTResetSource.DP = 0;
			// Every entry field in this file gets the same settings as this one: DP 0, KType
			// KeyAlpha, MaxLen 15, and MinValue and MaxValue both 0. Only Location, Size, TabIndex
			// and whether a SelectionEvent handler is attached differ.
			this.textAINTOTResetSource.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			// Rows on this page step down by about 32 pixels: Name at y 4, Enable 36, Period 68,
			// Cutoff 100, Unit 132, Reset Source 165 and Logging Source 198. With fields 28 high,
			// this leaves a 4 or 5 pixel gap between rows.
			this.textAINTOTResetSource.Location = new System.Drawing.Point(111, 165);
			this.textAINTOTResetSource.MaxLen = 15;
			this.textAINTOTResetSource.MaxValue = 0;
			this.textAINTOTResetSource.MinValue = 0;
			this.textAINTOTResetSource.Size = new System.Drawing.Size(363, 28);
			this.textAINTOTResetSource.TabIndex = 118;
			// Every totalizer field is wired to this same handler, so a change to
			// textAINName_SelectionEvent affects all seven of them.
			this.textAINTOTResetSource.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// lblAINTOTResetSource
			//
			this.lblAINTOTResetSource.Location = new System.Drawing.Point(17, 165);
			// The two source labels are 98 wide to fit their longer captions, while the other
			// labels on this page are 72 wide.
			this.lblAINTOTResetSource.Size = new System.Drawing.Size(98, 20);
			this.lblAINTOTResetSource.Text = "Reset Source";
			// 
			// textAINTOTLogSource
			//
			this.textAINTOTLogSource.DP = 0;
			this.textAINTOTLogSource.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textAINTOTLogSource.Location = new System.Drawing.Point(111, 198);
			this.textAINTOTLogSource.MaxLen = 15;
			this.textAINTOTLogSource.MaxValue = 0;
			this.textAINTOTLogSource.MinValue = 0;
			this.textAINTOTLogSource.Size = new System.Drawing.Size(363, 28);
			this.textAINTOTLogSource.TabIndex = 110;
			// This line is written without the this. prefix, but it subscribes the same handler in
			// the same way as the other fields.
			textAINTOTLogSource.SelectionEvent += new System.EventHandler(textAINName_SelectionEvent);
			// 
			// lblAINTOTLogSource
			//
			this.lblAINTOTLogSource.Location = new System.Drawing.Point(17, 198);
			this.lblAINTOTLogSource.Size = new System.Drawing.Size(98, 20);
			this.lblAINTOTLogSource.Text = "Logging Source";
			// 
			// textAINTOTPeriod
			//
			this.textAINTOTPeriod.DP = 0;
			this.textAINTOTPeriod.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textAINTOTPeriod.Location = new System.Drawing.Point(111, 68);
			this.textAINTOTPeriod.MaxLen = 15;
			this.textAINTOTPeriod.MaxValue = 0;
			this.textAINTOTPeriod.MinValue = 0;
			this.textAINTOTPeriod.Size = new System.Drawing.Size(363, 28);
			this.textAINTOTPeriod.TabIndex = 103;
			this.textAINTOTPeriod.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// textAINTOTEnable
			//
			this.textAINTOTEnable.DP = 0;
			this.textAINTOTEnable.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textAINTOTEnable.Location = new System.Drawing.Point(111, 36);
			this.textAINTOTEnable.MaxLen = 15;
			this.textAINTOTEnable.MaxValue = 0;
			this.textAINTOTEnable.MinValue = 0;
			this.textAINTOTEnable.Size = new System.Drawing.Size(363, 28);
			this.textAINTOTEnable.TabIndex = 102;
			this.textAINTOTEnable.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// textAINTOTUnit
			//
			this.textAINTOTUnit.DP = 0;
			this.textAINTOTUnit.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textAINTOTUnit.Location = new System.Drawing.Point(111, 132);
			this.textAINTOTUnit.MaxLen = 15;
			this.textAINTOTUnit.MaxValue = 0;
			this.textAINTOTUnit.MinValue = 0;
			this.textAINTOTUnit.Size = new System.Drawing.Size(363, 28);
			this.textAINTOTUnit.TabIndex = 100;
			this.textAINTOTUnit.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// lblAINTOTUnit
			//
			this.lblAINTOTUnit.Location = new System.Drawing.Point(17, 132);
			this.lblAINTOTUnit.Size = new System.Drawing.Size(72, 20);
			this.lblAINTOTUnit.Text = "Unit";
			// 
			// textAINTOTCutoff
			//
			this.textAINTOTCutoff.DP = 0;
			this.textAINTOTCutoff.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textAINTOTCutoff.Location = new System.Drawing.Point(111, 100);
			this.textAINTOTCutoff.MaxLen = 15;
			this.textAINTOTCutoff.MaxValue = 0;
			this.textAINTOTCutoff.MinValue = 0;
			this.textAINTOTCutoff.Size = new System.Drawing.Size(363, 28);
			this.textAINTOTCutoff.TabIndex = 97;
			this.textAINTOTCutoff.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// lblAINTOTCutoff
			//
			this.lblAINTOTCutoff.Location = new System.Drawing.Point(17, 100);
			this.lblAINTOTCutoff.Size = new System.Drawing.Size(72, 20);
			this.lblAINTOTCutoff.Text = "Cutoff";
			// 
			// lblAINTOTPeriod
			// 			
			this.lblAINTOTPeriod.Location = new System.Drawing.Point(17, 68);
			this.lblAINTOTPeriod.Size = new System.Drawing.Size(72, 20);
			this.lblAINTOTPeriod.Text = "Period";
			// 
			// lblAINTOTEnable
			//
			this.lblAINTOTEnable.Location = new System.Drawing.Point(17, 35);
			this.lblAINTOTEnable.Size = new System.Drawing.Size(72, 20);
			this.lblAINTOTEnable.Text = "Enable";
			// 
			// textAINTOTName
			//
			this.textAINTOTName.DP = 0;
			this.textAINTOTName.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textAINTOTName.Location = new System.Drawing.Point(111, 4);
			this.textAINTOTName.MaxLen = 15;
			this.textAINTOTName.MaxValue = 0;
			this.textAINTOTName.MinValue = 0;
			this.textAINTOTName.Size = new System.Drawing.Size(363, 28);
			// Sorted by TabIndex, the totalizer fields run Name 89, Cutoff 97, Unit 100, Enable
			// 102, Period 103, Logging Source 110, Reset Source 118. That is not their
			// top-to-bottom order on the page, and renumbering any one of them changes where
			// keyboard focus moves.
			this.textAINTOTName.TabIndex = 89;
			// 
			// lblAINTOTName
			//
			this.lblAINTOTName.Location = new System.Drawing.Point(17, 4);
			this.lblAINTOTName.Size = new System.Drawing.Size(72, 20);
			this.lblAINTOTName.Text = "Name";
			// The name field's handler is attached here, after its label is set up, instead of
			// next to the field's other settings. The position makes no difference, because the
			// subscription still happens before ScaleTab and before the method returns.
			textAINTOTName.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);


			// Scaling runs once, after every child has its unscaled Location and Size, so the
			// pixel values above are what ScaleTab receives.
			this.ScaleTab(this.tabTotal);
			// True tells the caller that this call built the page; a repeat call returns false
			// from the guard at the top.
			return true;
		}
		#endregion

		#region " LoadTabRecording "
		
		/// <summary>
		/// Builds the Recording page using slot 4 of TabLoaded, with the same guard, add, lay out
		/// and scale sequence as the totalizer loader.
		/// </summary>
		private bool LoadTabRecording() {
			if (TabLoaded[4]) return false;

			// As on the other pages, the flag is set before any control is added, so a failure
			// later in this method still counts the page as loaded.
			TabLoaded[4]	= true;

			// The page has six children: three entry fields and their three labels.
			tabRecord.Controls.Add(textAINFilter);
			tabRecord.Controls.Add(textAINSampling);
			tabRecord.Controls.Add(textAINRecording);
			tabRecord.Controls.Add(lblAINFilter);
			tabRecord.Controls.Add(lblAINSampling);
			tabRecord.Controls.Add(lblAINRecording);

			//
			// tabRecord
			//
			tabRecord.Location = new System.Drawing.Point(4, 25);
			tabRecord.Size = new System.Drawing.Size(550, 348);
			tabRecord.Text = "Recording";

			// 
			// textAINFilter
			//
			this.textAINFilter.DP = 0;
			this.textAINFilter.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			// This page uses a wider label column. The fields start at x 139 and are 323 wide,
			// ending at x 462. The 116-wide label captioned Recording Interval starts at x 17 and
			// ends at 133, before the field column begins.
			this.textAINFilter.Location = new System.Drawing.Point(139, 73);
			this.textAINFilter.MaxLen = 15;
			this.textAINFilter.MaxValue = 0;
			this.textAINFilter.MinValue = 0;
			this.textAINFilter.Size = new System.Drawing.Size(323, 28);
			this.textAINFilter.TabIndex = 109;
			// All three recording fields share the textAINName_SelectionEvent handler with the
			// totalizer fields.
			this.textAINFilter.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// textAINSampling
			//
			this.textAINSampling.DP = 0;
			this.textAINSampling.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			// Rows run Recording at y 9, Sampling at 41 and Filter at 73, which is 32 pixels apart
			// with 28-high fields.
			this.textAINSampling.Location = new System.Drawing.Point(139, 41);
			this.textAINSampling.MaxLen = 15;
			this.textAINSampling.MaxValue = 0;
			this.textAINSampling.MinValue = 0;
			this.textAINSampling.Size = new System.Drawing.Size(323, 28);
			this.textAINSampling.TabIndex = 108;
			this.textAINSampling.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// textAINRecording
			//
			this.textAINRecording.DP = 0;
			this.textAINRecording.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textAINRecording.Location = new System.Drawing.Point(139, 9);
			this.textAINRecording.MaxLen = 15;
			this.textAINRecording.MaxValue = 0;
			this.textAINRecording.MinValue = 0;
			this.textAINRecording.Size = new System.Drawing.Size(323, 28);
			this.textAINRecording.TabIndex = 107;
			this.textAINRecording.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 
			// lblAINFilter
			//
			this.lblAINFilter.Location = new System.Drawing.Point(18, 77);
			this.lblAINFilter.Size = new System.Drawing.Size(72, 20);
			this.lblAINFilter.Text = "Filter";
			// 
			// lblAINSampling
			//
			this.lblAINSampling.Location = new System.Drawing.Point(17, 43);
			// This label carries the caption Recording Interval, so the name shown on screen for
			// this setting differs from the field name textAINSampling.
			this.lblAINSampling.Size = new System.Drawing.Size(116, 20);
			this.lblAINSampling.Text = "Recording Interval";
			// 
			// lblAINRecording
			//
			this.lblAINRecording.Location = new System.Drawing.Point(17, 10);
			this.lblAINRecording.Size = new System.Drawing.Size(72, 20);
			this.lblAINRecording.Text = "Recording";

			// Scaling runs once, after all six children are positioned.
			this.ScaleTab(this.tabRecord);
			return true;
		}
		#endregion

		#region " LoadTabDINPUT "
		
		/// <summary>
		/// Builds the Digital Input page using slot 9 of TabLoaded, with the same guard-then-build
		/// sequence as the other loaders.
		/// </summary>
		private bool LoadTabDigitalInput() {
			if (TabLoaded[9]) return false;

			TabLoaded[9]	= true;

			// The page has eight children: name, description, off message and on message, each as
			// a field with its label.
			tabDigitalInput.Controls.Add(this.textDINOnMessage);
			tabDigitalInput.Controls.Add(this.lblDINOnMessage);
			tabDigitalInput.Controls.Add(this.textDINOffMessage);
			tabDigitalInput.Controls.Add(this.lblDINOffMessage);
			tabDigitalInput.Controls.Add(this.textDINDesc);
			tabDigitalInput.Controls.Add(this.textDINName);
			tabDigitalInput.Controls.Add(this.lblDINDesc);
			tabDigitalInput.Controls.Add(this.lblDINName);

			//
			// tabDigitalInput
			//
			tabDigitalInput.Location = new System.Drawing.Point(4, 25);
			tabDigitalInput.Size = new System.Drawing.Size(550, 348);
			tabDigitalInput.Text = "Digital Input";

			// 
			// textDINOnMessage
			//
			this.textDINOnMessage.DP = 0;
			// None of the digital input fields gets a SelectionEvent handler, unlike the totalizer
			// and recording fields, so selecting one of them never reaches
			// textAINName_SelectionEvent.
			this.textDINOnMessage.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			// Rows run Name 22, Description 53, Off Message 89 and On Message 121. The off message
			// sits above the on message even though the on message controls are added to the page
			// first.
			this.textDINOnMessage.Location = new System.Drawing.Point(111, 121);
			this.textDINOnMessage.MaxLen = 15;
			this.textDINOnMessage.MaxValue = 0;
			this.textDINOnMessage.MinValue = 0;
			this.textDINOnMessage.Size = new System.Drawing.Size(363, 28);
			// The TabIndex values 38, 39, 80 and 81 put Name, Description, Off Message and On
			// Message in that order, which matches their top-to-bottom placement.
			this.textDINOnMessage.TabIndex = 81;
			// 
			// lblDINOnMessage
			//
			this.lblDINOnMessage.Location = new System.Drawing.Point(17, 121);
			// The two message labels are 88 wide to fit their captions, against 72 for Name and
			// Description.
			this.lblDINOnMessage.Size = new System.Drawing.Size(88, 20);
			this.lblDINOnMessage.Text = "On Message";
			// 
			// textDINOffMessage
			//
			this.textDINOffMessage.DP = 0;
			this.textDINOffMessage.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textDINOffMessage.Location = new System.Drawing.Point(111, 89);
			this.textDINOffMessage.MaxLen = 15;
			this.textDINOffMessage.MaxValue = 0;
			this.textDINOffMessage.MinValue = 0;
			this.textDINOffMessage.Size = new System.Drawing.Size(363, 28);
			this.textDINOffMessage.TabIndex = 80;
			// 
			// lblDINOffMessage
			//
			this.lblDINOffMessage.Location = new System.Drawing.Point(17, 89);
			this.lblDINOffMessage.Size = new System.Drawing.Size(88, 20);
			this.lblDINOffMessage.Text = "Off Message";
			// 
			// textDINDesc
			//
			this.textDINDesc.DP = 0;
			this.textDINDesc.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textDINDesc.Location = new System.Drawing.Point(111, 53);
			this.textDINDesc.MaxLen = 15;
			this.textDINDesc.MaxValue = 0;
			this.textDINDesc.MinValue = 0;
			this.textDINDesc.Size = new System.Drawing.Size(363, 28);
			this.textDINDesc.TabIndex = 39;
			// 
			// textDINName
			//
			this.textDINName.DP = 0;
			this.textDINName.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textDINName.Location = new System.Drawing.Point(111, 22);
			this.textDINName.MaxLen = 15;
			this.textDINName.MaxValue = 0;
			this.textDINName.MinValue = 0;
			this.textDINName.Size = new System.Drawing.Size(363, 28);
			this.textDINName.TabIndex = 38;
			// 
			// lblDINDesc
			//
			this.lblDINDesc.Location = new System.Drawing.Point(17, 53);
			this.lblDINDesc.Size = new System.Drawing.Size(72, 20);
			this.lblDINDesc.Text = "Description";
			// 
			// lblDINName
			//
			this.lblDINName.Location = new System.Drawing.Point(17, 22);
			this.lblDINName.Size = new System.Drawing.Size(72, 20);
			this.lblDINName.Text = "Name";

			// Scaling runs once, after all eight children have their positions.
			this.ScaleTab(this.tabDigitalInput);
			return true;
		}
		#endregion

		#region " LoadTabRelay "
		
		/// <summary>
		/// Builds the relay page, captioned Output, using slot 8 of TabLoaded. It is the fullest
		/// page, with twenty-four children.
		/// </summary>
		private bool LoadTabRelay() {
			if (TabLoaded[8]) return false;

			TabLoaded[8]	= true;

			// The two unit labels are added first. Their place in the collection does not decide
			// where they appear, since each gets an explicit Location below.
			tabRelay.Controls.Add(this.lblPWMUnit);
			tabRelay.Controls.Add(this.lblPeriodUnit);
			tabRelay.Controls.Add(this.textRelayPWMSource);
			tabRelay.Controls.Add(this.lblRelayPeriod);
			tabRelay.Controls.Add(this.textRelayPeriod);
			tabRelay.Controls.Add(this.lblRelayPWMSource);
			tabRelay.Controls.Add(this.textRelayOnMessage);
			tabRelay.Controls.Add(this.lblRelayOnMessage);
			tabRelay.Controls.Add(this.textRelayOffMessage);
			tabRelay.Controls.Add(this.lblRelayOffMessage);
			tabRelay.Controls.Add(this.textRelaySource5);
			tabRelay.Controls.Add(this.lblRelaySource5);
			tabRelay.Controls.Add(this.textRelaySource4);
			tabRelay.Controls.Add(this.lblRelaySource4);
			tabRelay.Controls.Add(this.textRelaySource3);
			tabRelay.Controls.Add(this.lblRelaySource3);
			tabRelay.Controls.Add(this.textRelaySource2);
			tabRelay.Controls.Add(this.lblRelaySource2);
			tabRelay.Controls.Add(this.textRelaySource1);
			tabRelay.Controls.Add(this.lblRelaySource1);
			tabRelay.Controls.Add(this.textRelayDesc);
			tabRelay.Controls.Add(this.lblRelayDesc);
			tabRelay.Controls.Add(this.textRelayName);
			tabRelay.Controls.Add(this.lblRelayName);

			//
			// tabRelay
			//
			tabRelay.Location = new System.Drawing.Point(4, 25);
			// This page uses nearly the whole 348-pixel height: the Period row at y 317, with its
			// 28-high field, ends at 345.
			tabRelay.Size = new System.Drawing.Size(550, 348);
			tabRelay.Text = "Output";


			// 
			// lblPWMUnit
			//
			this.lblPWMUnit.Location = new System.Drawing.Point(485, 292);
			// The unit labels sit to the right of the field column, which ends at 114 + 363 = 477.
			// The percent label at x 485, 62 wide, ends at 547, and the seconds label at x 483
			// ends at 545, so both stay inside the 550-wide page.
			this.lblPWMUnit.Size = new System.Drawing.Size(62, 20);
			this.lblPWMUnit.Text = "%";
			// 
			// lblPeriodUnit
			//
			this.lblPeriodUnit.Location = new System.Drawing.Point(483, 325);
			this.lblPeriodUnit.Size = new System.Drawing.Size(62, 20);
			this.lblPeriodUnit.Text = "seconds";
			// 
			// textRelayPWMSource
			//
			this.textRelayPWMSource.DP = 0;
			this.textRelayPWMSource.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			// Rows on this page are about 31 pixels apart: Name 4, Description 35, Off Message 66,
			// On Message 98, Sources 1 to 5 from 131 to 255, PWM Source 286 and Period 317.
			this.textRelayPWMSource.Location = new System.Drawing.Point(114, 286);
			this.textRelayPWMSource.MaxLen = 15;
			this.textRelayPWMSource.MaxValue = 0;
			this.textRelayPWMSource.MinValue = 0;
			this.textRelayPWMSource.Size = new System.Drawing.Size(363, 28);
			this.textRelayPWMSource.TabIndex = 99;
			// The PWM source field is the only field on this page wired to
			// textAINName_SelectionEvent; the name, description, message, source and period fields
			// have no SelectionEvent handler.
			this.textRelayPWMSource.SelectionEvent += new System.EventHandler(this.textAINName_SelectionEvent);
			// 																
			// lblRelayPeriod
			//
			this.lblRelayPeriod.Location = new System.Drawing.Point(13, 321);
			this.lblRelayPeriod.Size = new System.Drawing.Size(97, 20);
			this.lblRelayPeriod.Text = "Period";
			// 
			// textRelayPeriod
			//
			this.textRelayPeriod.DP = 0;
			this.textRelayPeriod.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textRelayPeriod.Location = new System.Drawing.Point(114, 317);
			this.textRelayPeriod.MaxLen = 15;
			this.textRelayPeriod.MaxValue = 0;
			this.textRelayPeriod.MinValue = 0;
			this.textRelayPeriod.Size = new System.Drawing.Size(363, 28);
			// Sorted by TabIndex, the relay fields run Name 60, Description 61, Sources 1 to 5 at
			// 62 to 66, Off Message 84, On Message 85, Period 96 and PWM Source 99. That differs
			// from their top-to-bottom order, so focus passes the five sources before the two
			// messages placed above them.
			this.textRelayPeriod.TabIndex = 96;
			// 
			// lblRelayPWMSource
			//
			this.lblRelayPWMSource.Location = new System.Drawing.Point(11, 290);
			this.lblRelayPWMSource.Size = new System.Drawing.Size(97, 20);
			// The PWM Source and Period labels are 97 wide, wider than the 72 used for most labels
			// here.
			this.lblRelayPWMSource.Text = "PWM Source";
			// 
			// textRelayOnMessage
			//
			this.textRelayOnMessage.DP = 0;
			this.textRelayOnMessage.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textRelayOnMessage.Location = new System.Drawing.Point(114, 98);
			this.textRelayOnMessage.MaxLen = 15;
			this.textRelayOnMessage.MaxValue = 0;
			this.textRelayOnMessage.MinValue = 0;
			this.textRelayOnMessage.Size = new System.Drawing.Size(363, 28);
			this.textRelayOnMessage.TabIndex = 85;
			// 
			// lblRelayOnMessage
			//
			this.lblRelayOnMessage.Location = new System.Drawing.Point(11, 98);
			this.lblRelayOnMessage.Size = new System.Drawing.Size(88, 20);
			this.lblRelayOnMessage.Text = "On Message";
			// 
			// textRelayOffMessage
			//
			this.textRelayOffMessage.DP = 0;
			this.textRelayOffMessage.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textRelayOffMessage.Location = new System.Drawing.Point(114, 66);
			this.textRelayOffMessage.MaxLen = 15;
			this.textRelayOffMessage.MaxValue = 0;
			this.textRelayOffMessage.MinValue = 0;
			this.textRelayOffMessage.Size = new System.Drawing.Size(363, 28);
			this.textRelayOffMessage.TabIndex = 84;
			// 
			// lblRelayOffMessage
			//
			this.lblRelayOffMessage.Location = new System.Drawing.Point(11, 66);
			this.lblRelayOffMessage.Size = new System.Drawing.Size(88, 20);
			this.lblRelayOffMessage.Text = "Off Message";
			// 
			// textRelaySource5
			//
			this.textRelaySource5.DP = 0;
			this.textRelaySource5.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textRelaySource5.Location = new System.Drawing.Point(114, 255);
			this.textRelaySource5.MaxLen = 15;
			this.textRelaySource5.MaxValue = 0;
			this.textRelaySource5.MinValue = 0;
			this.textRelaySource5.Size = new System.Drawing.Size(363, 28);
			this.textRelaySource5.TabIndex = 66;
			// 
			// lblRelaySource5
			//
			this.lblRelaySource5.Location = new System.Drawing.Point(11, 255);
			this.lblRelaySource5.Size = new System.Drawing.Size(72, 20);
			this.lblRelaySource5.Text = "Source 5";
			// 
			// textRelaySource4
			//
			this.textRelaySource4.DP = 0;
			this.textRelaySource4.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textRelaySource4.Location = new System.Drawing.Point(114, 224);
			this.textRelaySource4.MaxLen = 15;
			this.textRelaySource4.MaxValue = 0;
			this.textRelaySource4.MinValue = 0;
			this.textRelaySource4.Size = new System.Drawing.Size(363, 28);
			this.textRelaySource4.TabIndex = 65;
			// 
			// lblRelaySource4
			//
			this.lblRelaySource4.Location = new System.Drawing.Point(11, 224);
			this.lblRelaySource4.Size = new System.Drawing.Size(72, 20);
			this.lblRelaySource4.Text = "Source 4";
			// 
			// textRelaySource3
			//
			this.textRelaySource3.DP = 0;
			this.textRelaySource3.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textRelaySource3.Location = new System.Drawing.Point(114, 193);
			this.textRelaySource3.MaxLen = 15;
			this.textRelaySource3.MaxValue = 0;
			this.textRelaySource3.MinValue = 0;
			this.textRelaySource3.Size = new System.Drawing.Size(363, 28);
			this.textRelaySource3.TabIndex = 64;
			// 
			// lblRelaySource3
			//
			this.lblRelaySource3.Location = new System.Drawing.Point(11, 193);
			this.lblRelaySource3.Size = new System.Drawing.Size(72, 20);
			this.lblRelaySource3.Text = "Source 3";
			// 
			// textRelaySource2
			//
			this.textRelaySource2.DP = 0;
			this.textRelaySource2.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textRelaySource2.Location = new System.Drawing.Point(114, 162);
			this.textRelaySource2.MaxLen = 15;
			this.textRelaySource2.MaxValue = 0;
			this.textRelaySource2.MinValue = 0;
			this.textRelaySource2.Size = new System.Drawing.Size(363, 28);
			this.textRelaySource2.TabIndex = 63;
			// 
			// lblRelaySource2
			//
			this.lblRelaySource2.Location = new System.Drawing.Point(11, 162);
			this.lblRelaySource2.Size = new System.Drawing.Size(72, 20);
			this.lblRelaySource2.Text = "Source 2";
			// 
			// textRelaySource1
			//
			this.textRelaySource1.DP = 0;
			this.textRelaySource1.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textRelaySource1.Location = new System.Drawing.Point(114, 131);
			this.textRelaySource1.MaxLen = 15;
			this.textRelaySource1.MaxValue = 0;
			this.textRelaySource1.MinValue = 0;
			this.textRelaySource1.Size = new System.Drawing.Size(363, 28);
			this.textRelaySource1.TabIndex = 62;
			// 
			// lblRelaySource1
			//
			this.lblRelaySource1.Location = new System.Drawing.Point(11, 131);
			this.lblRelaySource1.Size = new System.Drawing.Size(72, 20);
			this.lblRelaySource1.Text = "Source 1";
			// 
			// textRelayDesc
			//
			this.textRelayDesc.DP = 0;
			this.textRelayDesc.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textRelayDesc.Location = new System.Drawing.Point(114, 35);
			this.textRelayDesc.MaxLen = 15;
			this.textRelayDesc.MaxValue = 0;
			this.textRelayDesc.MinValue = 0;
			this.textRelayDesc.Size = new System.Drawing.Size(363, 28);
			this.textRelayDesc.TabIndex = 61;
			// 
			// lblRelayDesc
			//
			this.lblRelayDesc.Location = new System.Drawing.Point(11, 35);
			this.lblRelayDesc.Size = new System.Drawing.Size(72, 20);
			this.lblRelayDesc.Text = "Description";
			// 
			// textRelayName
			//
			this.textRelayName.DP = 0;
			this.textRelayName.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
			this.textRelayName.Location = new System.Drawing.Point(114, 4);
			this.textRelayName.MaxLen = 15;
			this.textRelayName.MaxValue = 0;
			this.textRelayName.MinValue = 0;
			this.textRelayName.Size = new System.Drawing.Size(363, 28);
			this.textRelayName.TabIndex = 60;
			// 
			// lblRelayName
			//
			this.lblRelayName.Location = new System.Drawing.Point(11, 4);
			this.lblRelayName.Size = new System.Drawing.Size(72, 20);
			this.lblRelayName.Text = "Name";

			// Scaling runs once, after all twenty-four children have their positions.
			this.ScaleTab(this.tabRelay);
			// True marks this call as the one that built the page; any repeat call returns false
			// from the guard on slot 8.
			return true;
		}
		#endregion
	}
}
