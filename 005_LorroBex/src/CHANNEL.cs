/*
 * Declares the controls of a Windows Forms window that edits channel settings, grouped in regions
 * named AIN, DIN, Relay, MODBUS Input, MATH ANALOG, MATH DIGITAL and AOUT, where nearly every
 * setting is a KeyTextButton paired by name with a Label. CreateObjects constructs each of those
 * region fields with a plain constructor and nothing more, so they stay null until it runs and
 * must not be read before then. The remaining fields hold selection and layout state: slot and
 * channel button arrays, the selected slot and channel numbers, a TFormNavigator, page counters,
 * sixteen channel buttons, eleven tab pages and the Save, Cancel and Apply buttons. CreateObjects
 * assigns none of that state, and no member in this file reads it.
 */
using System.Windows.Forms;
using ZalroVik;  
namespace LorroBex
{
	public partial class CHANNEL : System.Windows.Forms.Form
	{ 

		#region "AIN"
		/// <summary>
		/// The AIN fields from here through lblAINCJSource carry an explicit public modifier, so
		/// code outside CHANNEL can read or replace them; every control field after them has no
		/// modifier and is therefore private to the class by C# default.
		/// </summary>
		public KeyTextButton textAINShift;
		public Label lblAINShift;
		public KeyTextButton textAINSbrk;
		public KeyTextButton textAINDP;
		public KeyTextButton textAINLinz;
		public KeyTextButton textAINInput;
		public KeyTextButton textAINUnit;
		public Label lblAINUnit;
		public Label lblAINSbrk;
		public KeyTextButton textAINSpan;
		public Label lblAINSpan;
		public KeyTextButton textAINZero;
		public Label lblAINZero;
		public Label lblAINDP;
		public Label lblAINLinz;
		public KeyTextButton textAINRangeHigh;
		public Label lblAINRangeHigh;
		public KeyTextButton textAINRangeLow;
		public Label lblAINRangeLow;
		public Label lblAINInput;
		public KeyTextButton textAINDesc;
		public Label lblAINDesc;
		public KeyTextButton textAINName;
		public Label lblAINName;
		public KeyTextButton textAINCJType;
		public Label lblAINCJType;
		public KeyTextButton textAINCJTemp;
		public Label lblAINCJTemp;
		public KeyTextButton textAINCJSource;
		public Label lblAINCJSource;
		/// <summary>
		/// From here on, fields have no access modifier and are private. The ALR1 and ALR2 blocks
		/// declare the same members (type, on, off, hys, set, name, filter, derivation time, delay,
		/// latch and three unit labels). A control added to one block has no counterpart in the
		/// other, or in CreateObjects, until it is added there as well.
		/// </summary>
		KeyTextButton textAINALR1Type;
		KeyTextButton textAINALR1On;
		Label lblAINALR1On;
		KeyTextButton textAINALR1Off;
		Label lblAINALR1Off;
		KeyTextButton textAINALR1Hys;
		Label lblAINALR1Hys;
		Label lblAINALR1Type;
		KeyTextButton textAINALR1Set;
		Label lblAINALR1Set;
		KeyTextButton textAINALR1Name;
		Label lblAINALR1Name;
		KeyTextButton textAINALR1Filter;
		Label lblAINALR1Filter;
		KeyTextButton textAINALR1DerivationTime;
		Label lblAINALR1DerivationTime;
		KeyTextButton textAINALR1Delay;
		Label lblAINALR1Delay;
		KeyTextButton textAINALR1Latch;
		Label lblAINALR1Latch;
		/// <summary>
		/// These three unit labels have no KeyTextButton of their own, unlike the other labels in
		/// the ALR1 block; ALR2 declares the same three.
		/// </summary>
		Label lblAINALR1DelayUnit;
		Label lblAINALR1FilterUnit;
		Label lblAINALR1DerivationTimeUnit;
		KeyTextButton textAINALR2Type;
		KeyTextButton textAINALR2On;
		Label lblAINALR2On;
		KeyTextButton textAINALR2Off;
		Label lblAINALR2Off;
		KeyTextButton textAINALR2Hys;
		Label lblAINALR2Hys;
		Label lblAINALR2Type;
		KeyTextButton textAINALR2Set;
		Label lblAINALR2Set;
		KeyTextButton textAINALR2Name;
		Label lblAINALR2Name;
		Label lblAINALR2DelayUnit;
		Label lblAINALR2FilterUnit;
		Label lblAINALR2DerivationTimeUnit;
		KeyTextButton textAINALR2Filter;
		Label lblAINALR2Filter;
		KeyTextButton textAINALR2DerivationTime;
		Label lblAINALR2DerivationTime;
		KeyTextButton textAINALR2Delay;
		Label lblAINALR2Delay;
		KeyTextButton textAINALR2Latch;
		Label lblAINALR2Latch;
		/// <summary>
		/// The TOT group is seven KeyTextButton and Label pairs: reset source, log source, period,
		/// enable, unit, cutoff and name. The period and enable buttons are declared ahead of their
		/// labels, but pairing goes by name, not by position.
		/// </summary>
		KeyTextButton textAINTOTResetSource;
		Label lblAINTOTResetSource;
		KeyTextButton textAINTOTLogSource;
		Label lblAINTOTLogSource;
		KeyTextButton textAINTOTPeriod;
		KeyTextButton textAINTOTEnable;
		KeyTextButton textAINTOTUnit;
		Label lblAINTOTUnit;
		KeyTextButton textAINTOTCutoff;
		Label lblAINTOTCutoff;
		Label lblAINTOTPeriod;
		Label lblAINTOTEnable;
		KeyTextButton textAINTOTName;
		Label lblAINTOTName;
		/// <summary>
		/// Filter, sampling and recording close the AIN region as three pairs; CreateObjects builds
		/// them last among the AIN controls.
		/// </summary>
		KeyTextButton textAINFilter;
		KeyTextButton textAINSampling;
		KeyTextButton textAINRecording;
		Label lblAINFilter;
		Label lblAINSampling;
		Label lblAINRecording;
		#endregion
		#region "DIN"
		/// <summary>
		/// The DIN region holds four pairs: description, name, on message and off message.
		/// </summary>
		KeyTextButton textDINDesc;
		KeyTextButton textDINName;
		Label lblDINDesc;
		Label lblDINName;
		KeyTextButton textDINOnMessage;
		Label lblDINOnMessage;
		KeyTextButton textDINOffMessage;
		Label lblDINOffMessage;
		#endregion
		#region "Relay"
		/// <summary>
		/// The relay sources are declared from 5 down to 1, and CreateObjects constructs them in
		/// that same descending order.
		/// </summary>
		KeyTextButton textRelaySource5;
		Label lblRelaySource5;
		KeyTextButton textRelaySource4;
		Label lblRelaySource4;
		KeyTextButton textRelaySource3;
		Label lblRelaySource3;
		KeyTextButton textRelaySource2;
		Label lblRelaySource2;
		KeyTextButton textRelaySource1;
		Label lblRelaySource1;
		KeyTextButton textRelayDesc;
		Label lblRelayDesc;
		KeyTextButton textRelayName;
		Label lblRelayName;
		KeyTextButton textRelayOnMessage;
		Label lblRelayOnMessage;
		KeyTextButton textRelayOffMessage;
		Label lblRelayOffMessage;
		/// <summary>
		/// lblRelayPeriod sits between textRelayPWMSource and textRelayPeriod, and
		/// lblRelayPWMSource comes after both, so a label's partner must be found by name rather
		/// than by neighbour.
		/// </summary>
		KeyTextButton textRelayPWMSource;
		Label lblRelayPeriod;
		KeyTextButton textRelayPeriod;
		Label lblRelayPWMSource;
		/// <summary>
		/// These two unit labels lack the Relay prefix, yet they belong to the Relay region and are
		/// constructed at the start of its block in CreateObjects.
		/// </summary>
		Label lblPWMUnit;
		Label lblPeriodUnit;
		#endregion
		#region "MODBUS Input"
		/// <summary>
		/// The MODBUS Input region is fourteen KeyTextButton and Label pairs in mixed declaration
		/// order. For example, textMDBDeviceAddress is declared well below its label
		/// lblMDBDeviceAddress.
		/// </summary>
		KeyTextButton textMDBFaultValue;
		Label lblMDBFaultValue;
		KeyTextButton textMDBRegAddress;
		Label lblMDBRegAddress;
		KeyTextButton textMDBFunction;
		Label lblMDBFunction;
		KeyTextButton textMDBDP;
		KeyTextButton textMDBTimeOut;
		KeyTextButton textMDBUnit;
		Label lblMDBUnit;
		Label lblMDBDP;
		Label lblMDBDeviceAddress;
		KeyTextButton textMDBDesc;
		Label lblMDBDesc;
		KeyTextButton textMDBName;
		Label lblMDBName;
		KeyTextButton textMDBConnection;
		Label lblMDBConnection;
		KeyTextButton textMDBRegCount;
		Label lblMDBRegCount;
		KeyTextButton textMDBRegIndex;
		Label lblMDBRegIndex;
		KeyTextButton textMDBDeviceAddress;
		Label lblMDBTimeOut;
		KeyTextButton textMDBRegType;
		Label lblMDBRegType;
		KeyTextButton textMDBIPAddress;
		Label lblMDBIPAddress;
		#endregion
		#region "MATH ANALOG"
		/// <summary>
		/// The MATH ANALOG region holds six pairs: fault value, DP, equation, unit, description and
		/// name.
		/// </summary>
		KeyTextButton textMATHAFaultValue;
		Label lblMATHAFaultValue;
		KeyTextButton textMATHADP;
		KeyTextButton textMATHAEquation;
		KeyTextButton textMATHAUnit;
		Label lblMATHAUnit;
		Label lblMATHADP;
		Label lblMATHAEquation;
		KeyTextButton textMATHADesc;
		Label lblMATHADesc;
		KeyTextButton textMATHAName;
		Label lblMATHAName;
		#endregion
		#region "MATH DIGITAL"
		/// <summary>
		/// The equation label here is named lblMATHDEqu rather than lblMATHDEquation, so a search
		/// by the full word finds only the button.
		/// </summary>
		KeyTextButton textMATHDEquation;
		Label lblMATHDEqu;
		KeyTextButton textMATHDDesc;
		Label lblMATHDDesc;
		KeyTextButton textMATHDName;
		Label lblMATHDName;
		KeyTextButton textMATHDOnMessage;
		Label lblMATHDOnMessage;
		KeyTextButton textMATHDOffMessage;
		Label lblMATHDOffMessage;
		#endregion
		#region "AOUT"
		/// <summary>
		/// The AOUT region holds nine pairs: source, description, name, type, min, max, zero, span
		/// and fault value.
		/// </summary>
		KeyTextButton textAOUTSource;
		Label lblAOUTSource;
		KeyTextButton textAOUTDesc;
		Label lblAOUTDesc;
		KeyTextButton textAOUTName;
		Label lblAOUTName;
		KeyTextButton textAOUTType;
		Label lblAOUTType;
		KeyTextButton textAOUTMin;
		Label lblAOUTMin;
		KeyTextButton textAOUTMax;
		Label lblAOUTMax;
		KeyTextButton textAOUTZero;
		Label lblAOUTZero;
		KeyTextButton textAOUTSpan;
		Label lblAOUTSpan;
		KeyTextButton textAOUTFaultValue;
		Label lblAOUTFaultValue;
		#endregion
		/// <summary>
		/// Both arrays are declared without a length and are not assigned in this file, so each
		/// stays null until some member assigns an array to it.
		/// </summary>
		Button[] Slots;
		Button[] Channels;
		/// <summary>
		/// SSlot and Channel are plain ints that start at zero by C# default and are not written in
		/// this file.
		/// </summary>
		int SSlot;
		int Channel;
		/// <summary>
		/// The navigator reference is null until assigned; CreateObjects does not construct it.
		/// </summary>
		TFormNavigator Nav;
		/// <summary>
		/// PageNo and PageCount both start at zero, which also makes them equal before either is
		/// set.
		/// </summary>
		int PageNo;
		int PageCount;
		/// <summary>
		/// The explicitly private System.Windows.Forms fields from here to the end of the list are
		/// not constructed by CreateObjects. The channel buttons run from comChannel1 to
		/// comChannel16, sixteen in all, and are declared in groups out of numeric order.
		/// </summary>
		private System.Windows.Forms.Button comCancel;
		private System.Windows.Forms.Button comSave;
		private System.Windows.Forms.Button comChannel6;
		private System.Windows.Forms.Button comChannel5;
		private System.Windows.Forms.Button comChannel4;
		private System.Windows.Forms.Button comChannel3;
		private System.Windows.Forms.Button comChannel2;
		private System.Windows.Forms.Button comChannel1;
		/// <summary>
		/// One TabControl and eleven TabPage fields are declared. Declaring a page does not add it
		/// to tabAIN; a page appears in the control only after it is added to the control's pages.
		/// </summary>
		private System.Windows.Forms.TabControl tabAIN;
		private System.Windows.Forms.TabPage tabAINInput;
		private System.Windows.Forms.TabPage tabAlarm1;
		private System.Windows.Forms.TabPage tabAlarm2;
		private System.Windows.Forms.TabPage tabTotal;
		private System.Windows.Forms.TabPage tabRecord;
		private System.Windows.Forms.Button comChannel12;
		private System.Windows.Forms.Button comChannel11;
		private System.Windows.Forms.Button comChannel10;
		private System.Windows.Forms.Button comChannel9;
		private System.Windows.Forms.Button comChannel8;
		private System.Windows.Forms.Button comChannel7;
		private System.Windows.Forms.Button comChannel16;
		private System.Windows.Forms.Button comChannel15;
		private System.Windows.Forms.Button comChannel14;
		private System.Windows.Forms.Button comChannel13;
		private System.Windows.Forms.TabPage tabDigitalInput;
		private System.Windows.Forms.TabPage tabModbusInput;
		private System.Windows.Forms.TabPage tabMathAnalog;
		private System.Windows.Forms.TabPage tabMathDigital;
		private System.Windows.Forms.TabPage tabAOUT;
		/// <summary>
		/// Despite its cmb prefix, this field is typed as a KeyTextButton, not as a ComboBox.
		/// </summary>
		private ZalroVik.KeyTextButton cmbSlot;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TabPage tabRelay;
		private System.Windows.Forms.Button comApply;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Constructs one new instance for each Label and KeyTextButton field declared in the seven
		/// channel-type regions, and does nothing else. It sets no text, size, location, parent,
		/// event handler or tab placement, so the new controls are not displayed until another
		/// member configures them and adds them to a container. Any member that dereferences these
		/// fields must run after this method. Calling it a second time replaces every reference
		/// with a new instance.
		/// </summary>
		void CreateObjects()
		{
			// These first thirty constructions cover the public AIN fields, in exactly the order
			// they are declared.
			this.textAINShift = new KeyTextButton();
			this.lblAINShift = new System.Windows.Forms.Label();
			this.textAINSbrk = new KeyTextButton();
			this.textAINDP = new KeyTextButton();
			this.textAINLinz = new KeyTextButton();
			this.textAINInput = new KeyTextButton();
			this.textAINUnit = new KeyTextButton();
			this.lblAINUnit = new System.Windows.Forms.Label();
			this.lblAINSbrk = new System.Windows.Forms.Label();
			this.textAINSpan = new KeyTextButton();
			this.lblAINSpan = new System.Windows.Forms.Label();
			this.textAINZero = new KeyTextButton();
			this.lblAINZero = new System.Windows.Forms.Label();
			this.lblAINDP = new System.Windows.Forms.Label();
			this.lblAINLinz = new System.Windows.Forms.Label();
			this.textAINRangeHigh = new KeyTextButton();
			this.lblAINRangeHigh = new System.Windows.Forms.Label();
			this.textAINRangeLow = new KeyTextButton();
			this.lblAINRangeLow = new System.Windows.Forms.Label();
			this.lblAINInput = new System.Windows.Forms.Label();
			this.textAINDesc = new KeyTextButton();
			this.lblAINDesc = new System.Windows.Forms.Label();
			this.textAINName = new KeyTextButton();
			this.lblAINName = new System.Windows.Forms.Label();
			this.textAINCJType = new KeyTextButton();
			this.lblAINCJType = new System.Windows.Forms.Label();
			this.textAINCJTemp = new KeyTextButton();
			this.lblAINCJTemp = new System.Windows.Forms.Label();
			this.textAINCJSource = new KeyTextButton();
			this.lblAINCJSource = new System.Windows.Forms.Label();
			// The ALR1 block starts with its three unit labels, while its declarations list them
			// near the end. Construction order has no visible effect here because no constructor
			// call refers to another field.
			this.lblAINALR1DelayUnit = new System.Windows.Forms.Label();
			this.lblAINALR1FilterUnit = new System.Windows.Forms.Label();
			this.lblAINALR1DerivationTimeUnit = new System.Windows.Forms.Label();
			this.textAINALR1Filter = new ZalroVik.KeyTextButton();
			this.lblAINALR1Filter = new System.Windows.Forms.Label();
			this.textAINALR1DerivationTime = new ZalroVik.KeyTextButton();
			this.lblAINALR1DerivationTime = new System.Windows.Forms.Label();
			this.textAINALR1Delay = new ZalroVik.KeyTextButton();
			this.lblAINALR1Delay = new System.Windows.Forms.Label();
			this.textAINALR1Latch = new ZalroVik.KeyTextButton();
			this.lblAINALR1Latch = new System.Windows.Forms.Label();
			this.textAINALR1Type = new ZalroVik.KeyTextButton();
			this.textAINALR1On = new ZalroVik.KeyTextButton();
			this.lblAINALR1On = new System.Windows.Forms.Label();
			this.textAINALR1Off = new ZalroVik.KeyTextButton();
			this.lblAINALR1Off = new System.Windows.Forms.Label();
			this.textAINALR1Hys = new ZalroVik.KeyTextButton();
			this.lblAINALR1Hys = new System.Windows.Forms.Label();
			this.lblAINALR1Type = new System.Windows.Forms.Label();
			this.textAINALR1Set = new ZalroVik.KeyTextButton();
			this.lblAINALR1Set = new System.Windows.Forms.Label();
			this.textAINALR1Name = new ZalroVik.KeyTextButton();
			this.lblAINALR1Name = new System.Windows.Forms.Label();
			// ALR2 is built in the same member order as ALR1, which makes it easy to check line by
			// line that both blocks are complete.
			this.lblAINALR2DelayUnit = new System.Windows.Forms.Label();
			this.lblAINALR2FilterUnit = new System.Windows.Forms.Label();
			this.lblAINALR2DerivationTimeUnit = new System.Windows.Forms.Label();
			this.textAINALR2Filter = new ZalroVik.KeyTextButton();
			this.lblAINALR2Filter = new System.Windows.Forms.Label();
			this.textAINALR2DerivationTime = new ZalroVik.KeyTextButton();
			this.lblAINALR2DerivationTime = new System.Windows.Forms.Label();
			this.textAINALR2Delay = new ZalroVik.KeyTextButton();
			this.lblAINALR2Delay = new System.Windows.Forms.Label();
			this.textAINALR2Latch = new ZalroVik.KeyTextButton();
			this.lblAINALR2Latch = new System.Windows.Forms.Label();
			this.textAINALR2Type = new ZalroVik.KeyTextButton();
			this.textAINALR2On = new ZalroVik.KeyTextButton();
			this.lblAINALR2On = new System.Windows.Forms.Label();
			this.textAINALR2Off = new ZalroVik.KeyTextButton();
			this.lblAINALR2Off = new System.Windows.Forms.Label();
			this.textAINALR2Hys = new ZalroVik.KeyTextButton();
			this.lblAINALR2Hys = new System.Windows.Forms.Label();
			this.lblAINALR2Type = new System.Windows.Forms.Label();
			this.textAINALR2Set = new ZalroVik.KeyTextButton();
			this.lblAINALR2Set = new System.Windows.Forms.Label();
			this.textAINALR2Name = new ZalroVik.KeyTextButton();
			this.lblAINALR2Name = new System.Windows.Forms.Label();
			// The TOT pairs are constructed as a group before the three filter, sampling and
			// recording pairs that finish the AIN section.
			this.textAINTOTResetSource = new ZalroVik.KeyTextButton();
			this.lblAINTOTResetSource = new System.Windows.Forms.Label();
			this.textAINTOTLogSource = new ZalroVik.KeyTextButton();
			this.lblAINTOTLogSource = new System.Windows.Forms.Label();
			this.textAINTOTPeriod = new ZalroVik.KeyTextButton();
			this.textAINTOTEnable = new ZalroVik.KeyTextButton();
			this.textAINTOTUnit = new ZalroVik.KeyTextButton();
			this.lblAINTOTUnit = new System.Windows.Forms.Label();
			this.textAINTOTCutoff = new ZalroVik.KeyTextButton();
			this.lblAINTOTCutoff = new System.Windows.Forms.Label();
			this.lblAINTOTPeriod = new System.Windows.Forms.Label();
			this.lblAINTOTEnable = new System.Windows.Forms.Label();
			this.textAINTOTName = new ZalroVik.KeyTextButton();
			this.lblAINTOTName = new System.Windows.Forms.Label();
			this.textAINFilter = new ZalroVik.KeyTextButton();
			this.textAINSampling = new ZalroVik.KeyTextButton();
			this.textAINRecording = new ZalroVik.KeyTextButton();
			this.lblAINFilter = new System.Windows.Forms.Label();
			this.lblAINSampling = new System.Windows.Forms.Label();
			this.lblAINRecording = new System.Windows.Forms.Label();
			// The DIN block builds the on and off message pairs before description and name, the
			// reverse of their declaration order.
			this.textDINOnMessage = new ZalroVik.KeyTextButton();
			this.lblDINOnMessage = new System.Windows.Forms.Label();
			this.textDINOffMessage = new ZalroVik.KeyTextButton();
			this.lblDINOffMessage = new System.Windows.Forms.Label();
			this.textDINDesc = new ZalroVik.KeyTextButton();
			this.textDINName = new ZalroVik.KeyTextButton();
			this.lblDINDesc = new System.Windows.Forms.Label();
			this.lblDINName = new System.Windows.Forms.Label();
			// The relay block begins with the two unprefixed unit labels, then the PWM source and
			// period pairs, then the message pairs.
			this.lblPWMUnit = new System.Windows.Forms.Label();
			this.lblPeriodUnit = new System.Windows.Forms.Label();
			this.textRelayPWMSource = new ZalroVik.KeyTextButton();
			this.lblRelayPeriod = new System.Windows.Forms.Label();
			this.textRelayPeriod = new ZalroVik.KeyTextButton();
			this.lblRelayPWMSource = new System.Windows.Forms.Label();
			this.textRelayOnMessage = new ZalroVik.KeyTextButton();
			this.lblRelayOnMessage = new System.Windows.Forms.Label();
			this.textRelayOffMessage = new ZalroVik.KeyTextButton();
			this.lblRelayOffMessage = new System.Windows.Forms.Label();
			// Sources 5 down to 1 are built in descending order, matching their declarations.
			this.textRelaySource5 = new ZalroVik.KeyTextButton();
			this.lblRelaySource5 = new System.Windows.Forms.Label();
			this.textRelaySource4 = new ZalroVik.KeyTextButton();
			this.lblRelaySource4 = new System.Windows.Forms.Label();
			this.textRelaySource3 = new ZalroVik.KeyTextButton();
			this.lblRelaySource3 = new System.Windows.Forms.Label();
			this.textRelaySource2 = new ZalroVik.KeyTextButton();
			this.lblRelaySource2 = new System.Windows.Forms.Label();
			this.textRelaySource1 = new ZalroVik.KeyTextButton();
			this.lblRelaySource1 = new System.Windows.Forms.Label();
			this.textRelayDesc = new ZalroVik.KeyTextButton();
			this.lblRelayDesc = new System.Windows.Forms.Label();
			this.textRelayName = new ZalroVik.KeyTextButton();
			this.lblRelayName = new System.Windows.Forms.Label();
			// The MODBUS construction order differs from the declaration order, so a missing field
			// is easier to spot by checking each name than by comparing positions.
			this.textMDBIPAddress = new ZalroVik.KeyTextButton();
			this.lblMDBIPAddress = new System.Windows.Forms.Label();
			this.textMDBDeviceAddress = new ZalroVik.KeyTextButton();
			this.lblMDBTimeOut = new System.Windows.Forms.Label();
			this.textMDBRegType = new ZalroVik.KeyTextButton();
			this.lblMDBRegType = new System.Windows.Forms.Label();
			this.textMDBRegIndex = new ZalroVik.KeyTextButton();
			this.lblMDBRegIndex = new System.Windows.Forms.Label();
			this.textMDBRegCount = new ZalroVik.KeyTextButton();
			this.lblMDBRegCount = new System.Windows.Forms.Label();
			this.textMDBConnection = new ZalroVik.KeyTextButton();
			this.lblMDBConnection = new System.Windows.Forms.Label();
			this.textMDBFaultValue = new ZalroVik.KeyTextButton();
			this.lblMDBFaultValue = new System.Windows.Forms.Label();
			this.textMDBRegAddress = new ZalroVik.KeyTextButton();
			this.lblMDBRegAddress = new System.Windows.Forms.Label();
			this.textMDBFunction = new ZalroVik.KeyTextButton();
			this.lblMDBFunction = new System.Windows.Forms.Label();
			this.textMDBDP = new ZalroVik.KeyTextButton();
			this.textMDBTimeOut = new ZalroVik.KeyTextButton();
			this.textMDBUnit = new ZalroVik.KeyTextButton();
			this.lblMDBUnit = new System.Windows.Forms.Label();
			this.lblMDBDP = new System.Windows.Forms.Label();
			this.lblMDBDeviceAddress = new System.Windows.Forms.Label();
			this.textMDBDesc = new ZalroVik.KeyTextButton();
			this.lblMDBDesc = new System.Windows.Forms.Label();
			this.textMDBName = new ZalroVik.KeyTextButton();
			this.lblMDBName = new System.Windows.Forms.Label();
			// MATH ANALOG constructs its six pairs, and MATH DIGITAL follows with its five.
			this.textMATHAFaultValue = new ZalroVik.KeyTextButton();
			this.lblMATHAFaultValue = new System.Windows.Forms.Label();
			this.textMATHADP = new ZalroVik.KeyTextButton();
			this.textMATHAEquation = new ZalroVik.KeyTextButton();
			this.textMATHAUnit = new ZalroVik.KeyTextButton();
			this.lblMATHAUnit = new System.Windows.Forms.Label();
			this.lblMATHADP = new System.Windows.Forms.Label();
			this.lblMATHAEquation = new System.Windows.Forms.Label();
			this.textMATHADesc = new ZalroVik.KeyTextButton();
			this.lblMATHADesc = new System.Windows.Forms.Label();
			this.textMATHAName = new ZalroVik.KeyTextButton();
			this.lblMATHAName = new System.Windows.Forms.Label();
			this.textMATHDOnMessage = new ZalroVik.KeyTextButton();
			this.lblMATHDOnMessage = new System.Windows.Forms.Label();
			this.textMATHDOffMessage = new ZalroVik.KeyTextButton();
			this.lblMATHDOffMessage = new System.Windows.Forms.Label();
			this.textMATHDEquation = new ZalroVik.KeyTextButton();
			this.lblMATHDEqu = new System.Windows.Forms.Label();
			this.textMATHDDesc = new ZalroVik.KeyTextButton();
			this.lblMATHDDesc = new System.Windows.Forms.Label();
			this.textMATHDName = new ZalroVik.KeyTextButton();
			this.lblMATHDName = new System.Windows.Forms.Label();
			// The AOUT pairs end the method. The tab pages, channel buttons, cmbSlot, the save,
			// cancel and apply buttons, the arrays and the navigator keep whatever values they
			// already held.
			this.textAOUTSource = new ZalroVik.KeyTextButton();
			this.lblAOUTSource = new System.Windows.Forms.Label();
			this.textAOUTDesc = new ZalroVik.KeyTextButton();
			this.lblAOUTDesc = new System.Windows.Forms.Label();
			this.textAOUTName = new ZalroVik.KeyTextButton();
			this.lblAOUTName = new System.Windows.Forms.Label();
			this.textAOUTType = new ZalroVik.KeyTextButton();
			this.lblAOUTType = new System.Windows.Forms.Label();
			this.textAOUTMin = new ZalroVik.KeyTextButton();
			this.lblAOUTMin = new System.Windows.Forms.Label();
			this.textAOUTMax = new ZalroVik.KeyTextButton();
			this.lblAOUTMax = new System.Windows.Forms.Label();
			this.textAOUTZero = new ZalroVik.KeyTextButton();
			this.lblAOUTZero = new System.Windows.Forms.Label();
			this.textAOUTSpan = new ZalroVik.KeyTextButton();
			this.lblAOUTSpan = new System.Windows.Forms.Label();
			this.textAOUTFaultValue = new ZalroVik.KeyTextButton();
			this.lblAOUTFaultValue = new System.Windows.Forms.Label();
		}
	}
}
