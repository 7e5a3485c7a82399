/*
 * Sets the input rules and enabled state of the channel form's editing controls for whichever slot
 * type is selected in cmbSlot. One method switches on that slot's type and sets each relevant
 * control's KType, MaxLen, DP, MinValue and MaxValue, or its DA/IO/Rec source filters. Several
 * limits and enables are read from the current values of sibling controls, such as the
 * decimal-places field, a type selector or the opposite end of a range, so the results hold only
 * for the values present at the time of the call. The alarm, totalizer and recording controls
 * named textAIN... are shared: the analog input, Modbus and math-analog slot types each configure
 * them again.
 */
namespace LorroBex

{
    using System;







    using System.Net.Sockets;


    using System.Windows.Forms;



    using ZalroVik;



    

    public partial class CHANNEL : System.Windows.Forms.Form {
        
        /// <summary>
        /// Returns nothing and only writes control properties. Most branches set these patterns:
        /// KType 1 fields get a MaxLen, KType 0 fields get DP and a Min/Max range, KType 2 fields
        /// get DA, IO and Rec filters, and KType 3, 6 and 7 fields get only their KType.
        /// </summary>
        private void SetMinMaxDPEnableMaxLen() {
            // A slot type with no matching case falls through the switch, so no control is
            // touched.
            switch (STypes[cmbSlot.Value].Type) {
                case TSlotType.cAOUT:
                    textAOUTName.KType = 1;
                    textAOUTName.MaxLen = 12;
                    textAOUTDesc.KType = 1;
                    textAOUTDesc.MaxLen = 50;
                    // The source picker is limited to analog sources, with any IO type and any
                    // record status.
                    textAOUTSource.KType = 2;
                    textAOUTSource.DA = ZalroVik.TDAType.srcANALOG;
                    textAOUTSource.IO = ZalroVik.TIOType.srcIOANY;
                    textAOUTSource.Rec = ZalroVik.TRecordStatus.recANY;
                    textAOUTType.KType = 3;
                    textAOUTMin.KType = 0;
                    textAOUTMin.DP = 1;
                    textAOUTMin.MinValue = 0;
                    textAOUTMax.KType = 0;
                    textAOUTMax.DP = 1;
                    textAOUTMax.MinValue = 0;
                    // Output type 0 allows a maximum of 20 and any other type allows 10; both Min
                    // and Max take one decimal place and a floor of 0.
                    if ((textAOUTType.Value == 0)) {
                        textAOUTMax.MaxValue = 20;
                    }
                    else {
                        textAOUTMax.MaxValue = 10;
                    }
                    // Min's ceiling is copied from Max's ceiling, not from the value entered in
                    // Max, so Min may still be set above the current Max value.
                    textAOUTMin.MaxValue = textAOUTMax.MaxValue;
                    // Zero and span take three decimals within ±32000, whatever the output type.
                    textAOUTZero.KType = 0;
                    textAOUTZero.DP = 3;
                    textAOUTZero.MinValue = -32000;
                    textAOUTZero.MaxValue = 32000;
                    textAOUTSpan.KType = 0;
                    textAOUTSpan.DP = 3;
                    textAOUTSpan.MinValue = -32000;
                    textAOUTSpan.MaxValue = 32000;
                    textAOUTFaultValue.KType = 0;
                    textAOUTFaultValue.DP = 1;
                    textAOUTFaultValue.MinValue = 0;
                    // The fault value ceiling is 1.1 times the output maximum chosen above: 22 for
                    // type 0 and 11 otherwise.
                    if ((textAOUTType.Value == 0)) {
                        textAOUTFaultValue.MaxValue = 22;
                    }
                    else {
                        textAOUTFaultValue.MaxValue = 11;
                    }
                    // The recording page is configured after the output fields, as the last step
                    // of this case.
                    this.ConfigureRecordingPage();
                    break;

                case TSlotType.cMODBUS:
                    textMDBName.KType = 1;
                    textMDBName.MaxLen = 12;
                    textMDBDesc.KType = 1;
                    textMDBDesc.MaxLen = 50;
                    // The connection selector's value gates the next three fields. 0 disables all
                    // three, 1 enables timeout and IP address, and 2 enables timeout and device
                    // address.
                    textMDBConnection.KType = 3;
                    textMDBTimeOut.KType = 0;
                    textMDBTimeOut.DP = 0;
                    // Timeout is a whole number from 100 to 30000, editable for any connection
                    // value above 0.
                    textMDBTimeOut.MinValue = 100;
                    textMDBTimeOut.MaxValue = 30000;
                    textMDBTimeOut.Enabled = (textMDBConnection.Value > 0);
                    textMDBDeviceAddress.KType = 0;
                    textMDBDeviceAddress.DP = 0;
                    textMDBDeviceAddress.MinValue = 1;
                    textMDBDeviceAddress.MaxValue = 127;
                    textMDBDeviceAddress.Enabled = (textMDBConnection.Value == 2);
                    // The IP address field uses KType 7 and has no range set here.
                    textMDBIPAddress.KType = 7;
                    textMDBIPAddress.Enabled = (textMDBConnection.Value == 1);
                    textMDBRegAddress.KType = 0;
                    textMDBRegAddress.DP = 0;
                    textMDBRegAddress.MinValue = 0;
                    textMDBRegAddress.MaxValue = 65535;
                    textMDBRegCount.KType = 0;
                    textMDBRegCount.DP = 0;
                    // Register count and register index bound each other from their current
                    // numbers. With index 2, count may run from 3 to 32; with count 4, index may
                    // run from 0 to 3.
                    textMDBRegCount.MinValue = (textMDBRegIndex.NumValue + 1);
                    textMDBRegCount.MaxValue = 32;
                    textMDBRegIndex.KType = 0;
                    textMDBRegIndex.DP = 0;
                    textMDBRegIndex.MinValue = 0;
                    textMDBRegIndex.MaxValue = (textMDBRegCount.NumValue - 1);
                    // With a count of 0 or 1 there is only one register to pick, so index is
                    // disabled and forced back to 0. This happens after count's minimum was
                    // already taken from the old index.
                    textMDBRegIndex.Enabled = (textMDBRegCount.NumValue > 1);
                    if ((textMDBRegCount.NumValue <= 1)) {
                        textMDBRegIndex.NumValue = 0;
                    }
                    textMDBRegType.KType = 3;
                    textMDBFunction.KType = 3;
                    textMDBDP.KType = 3;
                    textMDBFaultValue.KType = 0;
                    // The fault value's decimals come from the Modbus decimal field's NumValue,
                    // cast to int.
                    textMDBFaultValue.DP = ((int)(textMDBDP.NumValue));
                    textMDBFaultValue.MinValue = -32768;
                    textMDBFaultValue.MaxValue = 32768;
                    textMDBUnit.KType = 1;
                    textMDBUnit.MaxLen = 10;
                    // DPPow and Mul are declared in this section, but switch sections share one
                    // scope, so the math-analog and analog-input sections assign them again. Each
                    // section must assign them before use. For example, DPPow 2 gives Mul 100.
                    int DPPow = textMDBDP.Value;
                    float Mul = ((float)(Math.Pow(10, DPPow)));
                    textAINALR1Name.KType = 1;
                    textAINALR1Name.MaxLen = 12;
                    textAINALR1Type.KType = 3;
                    textAINALR1Set.KType = 0;
                    textAINALR1Set.DP = DPPow;
                    // The raw ±32000 range is scaled down by the decimal count. With DPPow 2 the
                    // set point may run from -320.00 to 320.00, and with DPPow 0 from -32000 to
                    // 32000.
                    textAINALR1Set.MinValue = (-32000d 
                                / Mul);
                    textAINALR1Set.MaxValue = (32000d 
                                / Mul);
                    textAINALR1Hys.KType = 0;
                    textAINALR1Hys.DP = DPPow;
                    // Hysteresis uses a narrower raw span of ±1000. With DPPow 1 it runs from
                    // -100.0 to 100.0.
                    textAINALR1Hys.MinValue = (-1000d 
                                / Mul);
                    textAINALR1Hys.MaxValue = (1000d 
                                / Mul);
                    textAINALR1Latch.KType = 3;
                    // Delay and derivation time both take one decimal place and run from 0 to
                    // 9999.
                    textAINALR1Delay.KType = 0;
                    textAINALR1Delay.DP = 1;
                    textAINALR1Delay.MinValue = 0;
                    textAINALR1Delay.MaxValue = 9999;
                    textAINALR1DerivationTime.KType = 0;
                    textAINALR1DerivationTime.DP = 1;
                    textAINALR1DerivationTime.MinValue = 0;
                    textAINALR1DerivationTime.MaxValue = 9999;
                    // The alarm filter is a whole number from 1 to 10.
                    textAINALR1Filter.KType = 0;
                    textAINALR1Filter.DP = 0;
                    textAINALR1Filter.MinValue = 1;
                    textAINALR1Filter.MaxValue = 10;
                    textAINALR1Off.KType = 1;
                    textAINALR1Off.MaxLen = 100;
                    textAINALR1On.KType = 1;
                    textAINALR1On.MaxLen = 100;
                    // Alarm type 0 disables every alarm field except name and type. Any positive
                    // type enables set, off/on messages, latch, delay and filter.
                    textAINALR1Set.Enabled = (textAINALR1Type.Value > 0);
                    // Hysteresis is editable only for alarm types 1 and 2.
                    textAINALR1Hys.Enabled = ((textAINALR1Type.Value > 0) 
                                && (textAINALR1Type.Value 
                                < 3));
                    textAINALR1Off.Enabled = (textAINALR1Type.Value > 0);
                    textAINALR1On.Enabled = (textAINALR1Type.Value > 0);
                    textAINALR1Latch.Enabled = (textAINALR1Type.Value > 0);
                    textAINALR1Delay.Enabled = (textAINALR1Type.Value > 0);
                    // Derivation time is editable only for types above 2, the same types that
                    // relabel the set field below.
                    textAINALR1DerivationTime.Enabled = (textAINALR1Type.Value 
                                > 2);
                    textAINALR1Filter.Enabled = (textAINALR1Type.Value > 0);
                    // For types above 2 the set field is labelled as a deviation, otherwise as a
                    // set point; TUtils.Lang receives both texts of each label.
                    if ((textAINALR1Type.Value > 2)) {
                        lblAINALR1Set.Text = TUtils.Lang("Sapma", "Deviation");
                    }
                    else {
                        lblAINALR1Set.Text = TUtils.Lang("Set", "Set");
                    }
                    // Alarm 2 repeats alarm 1's limits and enable rules exactly, on its own
                    // controls.
                    textAINALR2Name.KType = 1;
                    textAINALR2Name.MaxLen = 12;
                    textAINALR2Type.KType = 3;
                    textAINALR2Set.KType = 0;
                    textAINALR2Set.DP = DPPow;
                    textAINALR2Set.MinValue = (-32000d 
                                / Mul);
                    textAINALR2Set.MaxValue = (32000d 
                                / Mul);
                    textAINALR2Hys.KType = 0;
                    textAINALR2Hys.DP = DPPow;
                    textAINALR2Hys.MinValue = (-1000d 
                                / Mul);
                    textAINALR2Hys.MaxValue = (1000d 
                                / Mul);
                    textAINALR2Latch.KType = 3;
                    textAINALR2Delay.KType = 0;
                    textAINALR2Delay.DP = 1;
                    textAINALR2Delay.MinValue = 0;
                    textAINALR2Delay.MaxValue = 9999;
                    textAINALR2DerivationTime.KType = 0;
                    textAINALR2DerivationTime.DP = 1;
                    textAINALR2DerivationTime.MinValue = 0;
                    textAINALR2DerivationTime.MaxValue = 9999;
                    textAINALR2Filter.KType = 0;
                    textAINALR2Filter.DP = 0;
                    textAINALR2Filter.MinValue = 1;
                    textAINALR2Filter.MaxValue = 10;
                    textAINALR2Off.KType = 1;
                    textAINALR2Off.MaxLen = 100;
                    textAINALR2On.KType = 1;
                    textAINALR2On.MaxLen = 100;
                    textAINALR2Set.Enabled = (textAINALR2Type.Value > 0);
                    textAINALR2Hys.Enabled = ((textAINALR2Type.Value > 0) 
                                && (textAINALR2Type.Value 
                                < 3));
                    textAINALR2Off.Enabled = (textAINALR2Type.Value > 0);
                    textAINALR2On.Enabled = (textAINALR2Type.Value > 0);
                    textAINALR2Latch.Enabled = (textAINALR2Type.Value > 0);
                    textAINALR2Delay.Enabled = (textAINALR2Type.Value > 0);
                    textAINALR2DerivationTime.Enabled = (textAINALR2Type.Value 
                                > 2);
                    textAINALR2Filter.Enabled = (textAINALR2Type.Value > 0);
                    if ((textAINALR2Type.Value > 2)) {
                        lblAINALR2Set.Text = TUtils.Lang("Sapma", "Deviation");
                    }
                    else {
                        lblAINALR2Set.Text = TUtils.Lang("Set", "Set");
                    }
                    // The totalizer cutoff uses the same ±32000/Mul span as the set point here.
                    // The analog input section bounds it by zero and span instead.
                    textAINTOTName.KType = 1;
                    textAINTOTName.MaxLen = 12;
                    textAINTOTEnable.KType = 3;
                    textAINTOTPeriod.KType = 3;
                    textAINTOTCutoff.KType = 0;
                    textAINTOTCutoff.DP = DPPow;
                    textAINTOTCutoff.MinValue = (-32000d 
                                / Mul);
                    textAINTOTCutoff.MaxValue = (32000d 
                                / Mul);
                    textAINTOTUnit.KType = 1;
                    textAINTOTUnit.MaxLen = 10;
                    // The log and reset source pickers get DA 0 rather than the analog filter,
                    // with any IO type and any record status.
                    textAINTOTLogSource.KType = 2;
                    textAINTOTLogSource.DA = 0;
                    textAINTOTLogSource.IO = ZalroVik.TIOType.srcIOANY;
                    textAINTOTLogSource.Rec = ZalroVik.TRecordStatus.recANY;
                    textAINTOTResetSource.KType = 2;
                    textAINTOTResetSource.DA = 0;
                    textAINTOTResetSource.IO = ZalroVik.TIOType.srcIOANY;
                    textAINTOTResetSource.Rec = ZalroVik.TRecordStatus.recANY;
                    // The totalizer enable selector gates every totalizer field except the name
                    // and the enable selector itself; a value of 0 disables all of them.
                    textAINTOTPeriod.Enabled = (textAINTOTEnable.Value > 0);
                    textAINTOTCutoff.Enabled = (textAINTOTEnable.Value > 0);
                    textAINTOTUnit.Enabled = (textAINTOTEnable.Value > 0);
                    textAINTOTLogSource.Enabled = (textAINTOTEnable.Value > 0);
                    textAINTOTResetSource.Enabled = (textAINTOTEnable.Value > 0);
                    // Sampling and filter are editable only when the recording selector is above
                    // 0.
                    textAINRecording.KType = 3;
                    textAINSampling.KType = 3;
                    textAINFilter.KType = 3;
                    textAINSampling.Enabled = (textAINRecording.Value > 0);
                    textAINFilter.Enabled = (textAINRecording.Value > 0);
                    break;

                // The math-analog slot has its own name, description, equation and fault fields,
                // then configures the shared alarm, totalizer and recording controls with the same
                // rules as the Modbus case.
                case TSlotType.cMATHA:
                    textMATHAName.KType = 1;
                    textMATHAName.MaxLen = 12;
                    textMATHADesc.KType = 1;
                    textMATHADesc.MaxLen = 50;
                    textMATHAEquation.KType = 6;
                    textMATHADP.KType = 3;
                    textMATHAFaultValue.KType = 0;
                    // The fault value decimals, and DPPow below, are taken from textMATHADP, this
                    // slot's own decimal field.
                    textMATHAFaultValue.DP = ((int)(textMATHADP.NumValue));
                    textMATHAFaultValue.MinValue = -32768;
                    textMATHAFaultValue.MaxValue = 32768;
                    textMATHAUnit.KType = 1;
                    textMATHAUnit.MaxLen = 10;
                    // These are assignments to the variables declared in the Modbus section; this
                    // section scales its alarm and cutoff limits by its own decimal field.
                    DPPow = textMATHADP.Value;
                    Mul = ((float)(Math.Pow(10, DPPow)));
                    textAINALR1Name.KType = 1;
                    textAINALR1Name.MaxLen = 12;
                    textAINALR1Type.KType = 3;
                    textAINALR1Set.KType = 0;
                    textAINALR1Set.DP = DPPow;
                    textAINALR1Set.MinValue = (-32000d 
                                / Mul);
                    textAINALR1Set.MaxValue = (32000d 
                                / Mul);
                    textAINALR1Hys.KType = 0;
                    textAINALR1Hys.DP = DPPow;
                    textAINALR1Hys.MinValue = (-1000d 
                                / Mul);
                    textAINALR1Hys.MaxValue = (1000d 
                                / Mul);
                    textAINALR1Latch.KType = 3;
                    textAINALR1Delay.KType = 0;
                    textAINALR1Delay.DP = 1;
                    textAINALR1Delay.MinValue = 0;
                    textAINALR1Delay.MaxValue = 9999;
                    textAINALR1DerivationTime.KType = 0;
                    textAINALR1DerivationTime.DP = 1;
                    textAINALR1DerivationTime.MinValue = 0;
                    textAINALR1DerivationTime.MaxValue = 9999;
                    textAINALR1Filter.KType = 0;
                    textAINALR1Filter.DP = 0;
                    textAINALR1Filter.MinValue = 1;
                    textAINALR1Filter.MaxValue = 10;
                    textAINALR1Off.KType = 1;
                    textAINALR1Off.MaxLen = 100;
                    textAINALR1On.KType = 1;
                    textAINALR1On.MaxLen = 100;
                    textAINALR1Set.Enabled = (textAINALR1Type.Value > 0);
                    textAINALR1Hys.Enabled = ((textAINALR1Type.Value > 0) 
                                && (textAINALR1Type.Value 
                                < 3));
                    textAINALR1Off.Enabled = (textAINALR1Type.Value > 0);
                    textAINALR1On.Enabled = (textAINALR1Type.Value > 0);
                    textAINALR1Latch.Enabled = (textAINALR1Type.Value > 0);
                    textAINALR1Delay.Enabled = (textAINALR1Type.Value > 0);
                    textAINALR1DerivationTime.Enabled = (textAINALR1Type.Value 
                                > 2);
                    textAINALR1Filter.Enabled = (textAINALR1Type.Value > 0);
                    if ((textAINALR1Type.Value > 2)) {
                        lblAINALR1Set.Text = TUtils.Lang("Sapma", "Deviation");
                    }
                    else {
                        lblAINALR1Set.Text = TUtils.Lang("Set", "Set");
                    }
                    textAINALR2Name.KType = 1;
                    textAINALR2Name.MaxLen = 12;
                    textAINALR2Type.KType = 3;
                    textAINALR2Set.KType = 0;
                    textAINALR2Set.DP = DPPow;
                    textAINALR2Set.MinValue = (-32000d 
                                / Mul);
                    textAINALR2Set.MaxValue = (32000d 
                                / Mul);
                    textAINALR2Hys.KType = 0;
                    textAINALR2Hys.DP = DPPow;
                    textAINALR2Hys.MinValue = (-1000d 
                                / Mul);
                    textAINALR2Hys.MaxValue = (1000d 
                                / Mul);
                    textAINALR2Latch.KType = 3;
                    textAINALR2Delay.KType = 0;
                    textAINALR2Delay.DP = 1;
                    textAINALR2Delay.MinValue = 0;
                    textAINALR2Delay.MaxValue = 9999;
                    textAINALR2DerivationTime.KType = 0;
                    textAINALR2DerivationTime.DP = 1;
                    textAINALR2DerivationTime.MinValue = 0;
                    textAINALR2DerivationTime.MaxValue = 9999;
                    textAINALR2Filter.KType = 0;
                    textAINALR2Filter.DP = 0;
                    textAINALR2Filter.MinValue = 1;
                    textAINALR2Filter.MaxValue = 10;
                    textAINALR2Off.KType = 1;
                    textAINALR2Off.MaxLen = 100;
                    textAINALR2On.KType = 1;
                    textAINALR2On.MaxLen = 100;
                    textAINALR2Set.Enabled = (textAINALR2Type.Value > 0);
                    textAINALR2Hys.Enabled = ((textAINALR2Type.Value > 0) 
                                && (textAINALR2Type.Value 
                                < 3));
                    textAINALR2Off.Enabled = (textAINALR2Type.Value > 0);
                    textAINALR2On.Enabled = (textAINALR2Type.Value > 0);
                    textAINALR2Latch.Enabled = (textAINALR2Type.Value > 0);
                    textAINALR2Delay.Enabled = (textAINALR2Type.Value > 0);
                    textAINALR2DerivationTime.Enabled = (textAINALR2Type.Value 
                                > 2);
                    textAINALR2Filter.Enabled = (textAINALR2Type.Value > 0);
                    if ((textAINALR2Type.Value > 2)) {
                        lblAINALR2Set.Text = TUtils.Lang("Sapma", "Deviation");
                    }
                    else {
                        lblAINALR2Set.Text = TUtils.Lang("Set", "Set");
                    }
                    textAINTOTName.KType = 1;
                    textAINTOTName.MaxLen = 12;
                    textAINTOTEnable.KType = 3;
                    textAINTOTPeriod.KType = 3;
                    textAINTOTCutoff.KType = 0;
                    textAINTOTCutoff.DP = DPPow;
                    textAINTOTCutoff.MinValue = (-32000d 
                                / Mul);
                    textAINTOTCutoff.MaxValue = (32000d 
                                / Mul);
                    textAINTOTUnit.KType = 1;
                    textAINTOTUnit.MaxLen = 10;
                    textAINTOTLogSource.KType = 2;
                    textAINTOTLogSource.DA = 0;
                    textAINTOTLogSource.IO = ZalroVik.TIOType.srcIOANY;
                    textAINTOTLogSource.Rec = ZalroVik.TRecordStatus.recANY;
                    textAINTOTResetSource.KType = 2;
                    textAINTOTResetSource.DA = 0;
                    textAINTOTResetSource.IO = ZalroVik.TIOType.srcIOANY;
                    textAINTOTResetSource.Rec = ZalroVik.TRecordStatus.recANY;
                    textAINTOTPeriod.Enabled = (textAINTOTEnable.Value > 0);
                    textAINTOTCutoff.Enabled = (textAINTOTEnable.Value > 0);
                    textAINTOTUnit.Enabled = (textAINTOTEnable.Value > 0);
                    textAINTOTLogSource.Enabled = (textAINTOTEnable.Value > 0);
                    textAINTOTResetSource.Enabled = (textAINTOTEnable.Value > 0);
                    textAINRecording.KType = 3;
                    textAINSampling.KType = 3;
                    textAINFilter.KType = 3;
                    textAINSampling.Enabled = (textAINRecording.Value > 0);
                    textAINFilter.Enabled = (textAINRecording.Value > 0);
                    break;

                // The math-digital slot sets only text lengths and the equation field's KType. It
                // configures no alarms, totalizer or recording controls.
                case TSlotType.cMATHD:
                    textMATHDName.KType = 1;
                    textMATHDName.MaxLen = 12;
                    textMATHDDesc.KType = 1;
                    textMATHDDesc.MaxLen = 50;
                    textMATHDOffMessage.KType = 1;
                    textMATHDOffMessage.MaxLen = 100;
                    textMATHDOnMessage.KType = 1;
                    textMATHDOnMessage.MaxLen = 100;
                    textMATHDEquation.KType = 6;
                    break;

                // The combined input/output slot configures both the input page and the relay
                // output page, in that order.
                case TSlotType.cINOUT:
                    this.ConfigureInputPage();
                    this.ConfigureRelayOutputPage();
                    break;

                // Both digital input variants share the input page setup.
                case TSlotType.cDIN:
                case TSlotType.cDINV2:
                    this.ConfigureInputPage();
                    break;

                // Relay and digital output slots share the relay output page setup.
                case TSlotType.cRELAY:
                case TSlotType.cDOUT:
                    this.ConfigureRelayOutputPage();
                    break;

                // Analog input and its variant configure their own fields, then the same shared
                // alarm, totalizer and recording controls as the Modbus case. Several of their
                // limits are taken from the entered range, zero and span text.
                case TSlotType.cAIN:
                case TSlotType.cAINS:
                    textAINName.KType = 1;
                    textAINName.MaxLen = 12;
                    textAINDesc.KType = 1;
                    textAINDesc.MaxLen = 50;
                    textAINInput.KType = 3;
                    textAINRangeLow.KType = 0;
                    textAINRangeHigh.KType = 0;
                    // The input type decides whether the range fields are editable and what their
                    // outer limits are. An input type not listed here leaves the range fields'
                    // enabled state and limits as they were.
                    switch (((TAInputType)(textAINInput.Value))) {
                        case TAInputType.inpTC:
                            // Thermocouple and RT input types disable both range fields and set no
                            // limits for them.
                            textAINRangeLow.Enabled = false;
                            textAINRangeHigh.Enabled = false;
                            break;
                        case TAInputType.inpRT:
                            textAINRangeLow.Enabled = false;
                            textAINRangeHigh.Enabled = false;
                            break;
                        case TAInputType.inpMA:
                            // The mA range uses two decimals within -20 to 20.
                            textAINRangeLow.Enabled = true;
                            textAINRangeLow.DP = 2;
                            textAINRangeLow.MinValue = -20;
                            textAINRangeLow.MaxValue = Convert.ToDouble(textAINRangeHigh.Text);//text to number
                            textAINRangeHigh.Enabled = true;
                            textAINRangeHigh.DP = 2;
                            textAINRangeHigh.MinValue = Convert.ToDouble(textAINRangeLow.Text);//text to number
                            textAINRangeHigh.MaxValue = 20;
                            break;
                        case TAInputType.inpMV:
                            // The mV range uses one decimal within -2000 to 2000, with the same
                            // cross-linked inner bounds.
                            textAINRangeLow.Enabled = true;
                            textAINRangeLow.DP = 1;
                            textAINRangeLow.MinValue = -2000;
                            textAINRangeLow.MaxValue = Convert.ToDouble(textAINRangeHigh.Text);//text to number
                            textAINRangeHigh.Enabled = true;
                            textAINRangeHigh.DP = 1;
                            textAINRangeHigh.MinValue = Convert.ToDouble(textAINRangeLow.Text);//text to number
                            textAINRangeHigh.MaxValue = 2000;
                            break;
                        case TAInputType.inpOHM:
                            // The ohm range uses one decimal from 0 to 5000, with the same
                            // cross-linked inner bounds.
                            textAINRangeLow.Enabled = true;
                            textAINRangeLow.DP = 1;
                            textAINRangeLow.MinValue = 0;
                            textAINRangeLow.MaxValue = Convert.ToDouble(textAINRangeHigh.Text);//text to number
                            textAINRangeHigh.Enabled = true;
                            textAINRangeHigh.DP = 1;
                            textAINRangeHigh.MinValue = Convert.ToDouble(textAINRangeLow.Text);//text to number
                            textAINRangeHigh.MaxValue = 5000;
                            break;
                        case TAInputType.inpVOLT:
                            // The volt range uses two decimals within -10 to 10, with the same
                            // cross-linked inner bounds.
                            textAINRangeLow.Enabled = true;
                            textAINRangeLow.DP = 2;
                            textAINRangeLow.MinValue = -10;
                            textAINRangeLow.MaxValue = Convert.ToDouble(textAINRangeHigh.Text);//text to number
                            textAINRangeHigh.Enabled = true;
                            textAINRangeHigh.DP = 2;
                            textAINRangeHigh.MinValue = Convert.ToDouble(textAINRangeLow.Text);//text to number
                            textAINRangeHigh.MaxValue = 10;
                            break;
                    }
                    textAINLinz.KType = 3;
                    // The linearisation list is loaded for the chosen input type, together with
                    // the AIN result for the selected slot's Slot and this form's Channel. This
                    // call comes after the input selector is read.
                    this.LoadLinz(textAINInput.Value, this.AIN(this.STypes[this.cmbSlot.Value].Slot, this.Channel));
                    textAINDP.KType = 3;
                    // Zero, span, shift, alarm and cutoff decimals all follow the analog decimal
                    // field from here. With DPPow 1, Mul is 10.
                    DPPow = textAINDP.Value;
                    Mul = ((float)(Math.Pow(10, DPPow)));
                    textAINZero.KType = 0;
                    textAINSpan.KType = 0;
                    // Zero and span bound each other from their current text, inside the outer
                    // ±32000/Mul span. With DPPow 1 and span text 500, zero may run from -3200 to
                    // 500. Here -32000 / Mul is an int divided by a float, so the result is a
                    // float.
                    if (((textAINInput.Value == ((int)(TAInputType.inpTC))) 
                                || (textAINInput.Value == ((int)(TAInputType.inpRT))))) {
                        textAINZero.Enabled = true;
                        textAINZero.DP = DPPow;
                        textAINZero.MinValue = (-32000 
                                    / Mul);
                        textAINZero.MaxValue = Convert.ToDouble(textAINSpan.Text);//text to number
                        textAINSpan.Enabled = true;
                        textAINSpan.DP = DPPow;
                        textAINSpan.MinValue = Convert.ToDouble(textAINZero.Text);//text to number
                        textAINSpan.MaxValue = (32000 
                                    / Mul);
                    }
                    else {
                        // Other input types get the same zero/span limits and enables as the
                        // thermocouple and RT branch above.
                        textAINZero.Enabled = true;
                        textAINZero.DP = DPPow;
                        textAINZero.MinValue = (-32000 
                                    / Mul);
                        textAINZero.MaxValue = Convert.ToDouble(textAINSpan.Text);//text to number
                        textAINSpan.Enabled = true;
                        textAINSpan.DP = DPPow;
                        textAINSpan.MinValue = Convert.ToDouble(textAINZero.Text);//text to number
                        textAINSpan.MaxValue = (32000 
                                    / Mul);
                    }
                    // Sensor break is editable for RT, TC, mV and ohm inputs, but not for mA or
                    // volt inputs.
                    textAINSbrk.KType = 3;
                    TAInputType siType = (TAInputType)textAINInput.Value;
                    textAINSbrk.Enabled = siType == TAInputType.inpRT || siType == TAInputType.inpTC || siType == TAInputType.inpMV || siType == TAInputType.inpOHM;
                    // Shift uses the full ±32000/Mul span. With DPPow 2 that is -320.00 to 320.00.
                    textAINShift.DP = DPPow;
                    textAINShift.KType = 0;
                    textAINShift.MinValue = (-32000 
                                / Mul);
                    textAINShift.MaxValue = (32000 
                                / Mul);
                    textAINUnit.KType = 1;
                    textAINUnit.MaxLen = 10;
                    textAINCJType.KType = 3;
                    // The input type is read again before the cold-junction rules. Only
                    // thermocouple input makes them editable.
                    siType = (TAInputType)textAINInput.Value;
                    textAINCJType.Enabled = siType == TAInputType.inpTC;
                    textAINCJTemp.DP = 1;
                    textAINCJTemp.KType = 0;
                    textAINCJTemp.MinValue = -100;
                    textAINCJTemp.MaxValue = 100;
                    // The cold-junction temperature is editable only when the thermocouple's
                    // cold-junction type is 1. It takes one decimal place within ±100.
                    textAINCJTemp.Enabled = siType == TAInputType.inpTC && textAINCJType.Value == 1;
                    textAINCJSource.KType = 2;
                    textAINCJSource.DA = ZalroVik.TDAType.srcANALOG;
                    textAINCJSource.IO = 0;
                    textAINCJSource.Rec = ZalroVik.TRecordStatus.recANY;
                    // The cold-junction source is editable only for cold-junction types 4 and 5.
                    // It takes analog sources with IO 0 and any record status.
                    textAINCJSource.Enabled = siType == TAInputType.inpTC && (textAINCJType.Value == 5 || textAINCJType.Value == 4);
                    // The alarm limits and enables repeat the Modbus case exactly, scaled by this
                    // input's DPPow.
                    textAINALR1Name.KType = 1;
                    textAINALR1Name.MaxLen = 12;
                    textAINALR1Type.KType = 3;
                    textAINALR1Set.KType = 0;
                    textAINALR1Set.DP = DPPow;
                    textAINALR1Set.MinValue = (-32000d 
                                / Mul);
                    textAINALR1Set.MaxValue = (32000d 
                                / Mul);
                    textAINALR1Hys.KType = 0;
                    textAINALR1Hys.DP = DPPow;
                    textAINALR1Hys.MinValue = (-1000d 
                                / Mul);
                    textAINALR1Hys.MaxValue = (1000d 
                                / Mul);
                    textAINALR1Latch.KType = 3;
                    textAINALR1Delay.KType = 0;
                    textAINALR1Delay.DP = 1;
                    textAINALR1Delay.MinValue = 0;
                    textAINALR1Delay.MaxValue = 9999;
                    textAINALR1DerivationTime.KType = 0;
                    textAINALR1DerivationTime.DP = 1;
                    textAINALR1DerivationTime.MinValue = 0;
                    textAINALR1DerivationTime.MaxValue = 9999;
                    textAINALR1Filter.KType = 0;
                    textAINALR1Filter.DP = 0;
                    textAINALR1Filter.MinValue = 1;
                    textAINALR1Filter.MaxValue = 10;
                    textAINALR1Off.KType = 1;
                    textAINALR1Off.MaxLen = 100;
                    textAINALR1On.KType = 1;
                    textAINALR1On.MaxLen = 100;
                    textAINALR1Set.Enabled = (textAINALR1Type.Value > 0);
                    textAINALR1Hys.Enabled = ((textAINALR1Type.Value > 0) 
                                && (textAINALR1Type.Value 
                                < 3));
                    textAINALR1Off.Enabled = (textAINALR1Type.Value > 0);
                    textAINALR1On.Enabled = (textAINALR1Type.Value > 0);
                    textAINALR1Latch.Enabled = (textAINALR1Type.Value > 0);
                    textAINALR1Delay.Enabled = (textAINALR1Type.Value > 0);
                    textAINALR1DerivationTime.Enabled = (textAINALR1Type.Value 
                                > 2);
                    textAINALR1Filter.Enabled = (textAINALR1Type.Value > 0);
                    if ((textAINALR1Type.Value > 2)) {
                        lblAINALR1Set.Text = TUtils.Lang("Sapma", "Deviation");
                    }
                    else {
                        lblAINALR1Set.Text = TUtils.Lang("Set", "Set");
                    }
                    textAINALR2Name.KType = 1;
                    textAINALR2Name.MaxLen = 12;
                    textAINALR2Type.KType = 3;
                    textAINALR2Set.KType = 0;
                    textAINALR2Set.DP = DPPow;
                    textAINALR2Set.MinValue = (-32000d 
                                / Mul);
                    textAINALR2Set.MaxValue = (32000d 
                                / Mul);
                    textAINALR2Hys.KType = 0;
                    textAINALR2Hys.DP = DPPow;
                    textAINALR2Hys.MinValue = (-1000d 
                                / Mul);
                    textAINALR2Hys.MaxValue = (1000d 
                                / Mul);
                    textAINALR2Latch.KType = 3;
                    textAINALR2Delay.KType = 0;
                    textAINALR2Delay.DP = 1;
                    textAINALR2Delay.MinValue = 0;
                    textAINALR2Delay.MaxValue = 9999;
                    textAINALR2DerivationTime.KType = 0;
                    textAINALR2DerivationTime.DP = 1;
                    textAINALR2DerivationTime.MinValue = 0;
                    textAINALR2DerivationTime.MaxValue = 9999;
                    textAINALR2Filter.KType = 0;
                    textAINALR2Filter.DP = 0;
                    textAINALR2Filter.MinValue = 1;
                    textAINALR2Filter.MaxValue = 10;
                    textAINALR2Off.KType = 1;
                    textAINALR2Off.MaxLen = 100;
                    textAINALR2On.KType = 1;
                    textAINALR2On.MaxLen = 100;
                    textAINALR2Set.Enabled = (textAINALR2Type.Value > 0);
                    textAINALR2Hys.Enabled = ((textAINALR2Type.Value > 0) 
                                && (textAINALR2Type.Value 
                                < 3));
                    textAINALR2Off.Enabled = (textAINALR2Type.Value > 0);
                    textAINALR2On.Enabled = (textAINALR2Type.Value > 0);
                    textAINALR2Latch.Enabled = (textAINALR2Type.Value > 0);
                    textAINALR2Delay.Enabled = (textAINALR2Type.Value > 0);
                    textAINALR2DerivationTime.Enabled = (textAINALR2Type.Value 
                                > 2);
                    textAINALR2Filter.Enabled = (textAINALR2Type.Value > 0);
                    if ((textAINALR2Type.Value > 2)) {
                        lblAINALR2Set.Text = TUtils.Lang("Sapma", "Deviation");
                    }
                    else {
                        lblAINALR2Set.Text = TUtils.Lang("Set", "Set");
                    }
                    textAINTOTName.KType = 1;
                    textAINTOTName.MaxLen = 12;
                    textAINTOTEnable.KType = 3;
                    textAINTOTPeriod.KType = 3;
                    textAINTOTCutoff.KType = 0;
                    textAINTOTCutoff.DP = DPPow;
                    // The cutoff range follows the zero and span text parsed as numbers, so it
                    // stays within the scaled input range. Its limits do not change until this
                    // method runs again after zero or span changes.
                    textAINTOTCutoff.MinValue = Convert.ToDouble(textAINZero.Text);//text to number
                    textAINTOTCutoff.MaxValue = Convert.ToDouble(textAINSpan.Text);//text to number
                    textAINTOTUnit.KType = 1;
                    textAINTOTUnit.MaxLen = 10;
                    textAINTOTLogSource.KType = 2;
                    textAINTOTLogSource.DA = 0;
                    textAINTOTLogSource.IO = ZalroVik.TIOType.srcIOANY;
                    textAINTOTLogSource.Rec = ZalroVik.TRecordStatus.recANY;
                    textAINTOTResetSource.KType = 2;
                    textAINTOTResetSource.DA = 0;
                    textAINTOTResetSource.IO = ZalroVik.TIOType.srcIOANY;
                    textAINTOTResetSource.Rec = ZalroVik.TRecordStatus.recANY;
                    textAINTOTPeriod.Enabled = (textAINTOTEnable.Value > 0);
                    textAINTOTCutoff.Enabled = (textAINTOTEnable.Value > 0);
                    textAINTOTUnit.Enabled = (textAINTOTEnable.Value > 0);
                    textAINTOTLogSource.Enabled = (textAINTOTEnable.Value > 0);
                    textAINTOTResetSource.Enabled = (textAINTOTEnable.Value > 0);
                    // The recording rules match the other analog-style cases: sampling and filter
                    // depend on the recording selector being above 0.
                    textAINRecording.KType = 3;
                    textAINSampling.KType = 3;
                    textAINFilter.KType = 3;
                    textAINSampling.Enabled = (textAINRecording.Value > 0);
                    textAINFilter.Enabled = (textAINRecording.Value > 0);
                    break;
            }
        }
    }
}
