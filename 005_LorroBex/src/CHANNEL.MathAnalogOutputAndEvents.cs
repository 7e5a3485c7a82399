/*
 * Moves math analog, math digital and analog output channel settings between the shared parameter
 * store in TDevMan.Param and the form's editor controls, and handles the form's buttons, slot
 * selection and tab changes. Each Load method copies one record at an index into the controls, and
 * the matching Save method copies the controls back into the same record. The save button picks
 * the Save routine from the type of the selected slot. Paging buttons step PageNo and reload
 * channels in blocks of 16. Many event handlers have empty bodies.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalroVik;
namespace LorroBex
{
	/// <summary>
	/// Summary description for CHANNEL.
	/// </summary>
	public partial class CHANNEL : System.Windows.Forms.Form
	{
		#region Old MATHA Screen Functions
		/// <summary>
		/// Fills the math analog page for entry i of MathAnalog. The alarm, totaliser and recording
		/// fields are shown in the textAIN* controls that the analog input editor also uses, so
		/// whichever channel was loaded last decides what those shared controls hold.
		/// </summary>
		private void LoadMATHA(int i)
		{
			TMathAnalog a = TDevMan.Param.MathAnalog[i];
			this.textMATHAName.Text = a.Name;
			this.textMATHADesc.Text = a.Description;
			this.textMATHAEquation.Equation = a.Equation;
			this.textMATHADP.Value = a.DP;
			this.textMATHAFaultValue.NumValue = a.Zero;
			this.textMATHAUnit.Text = a.Unit;
			// Alarm 1 and alarm 2 are kept in their own arrays, MathAlarm1 and MathAlarm2, under
			// the same index i as the MathAnalog record.
			this.LoadAlarm1(TDevMan.Param.MathAlarm1[i]);
			this.LoadAlarm2(TDevMan.Param.MathAlarm2[i]);
			TTOTParam TOT = TDevMan.Param.MathTOT[i];
			this.textAINTOTName.Text = TOT.Name;
			this.textAINTOTEnable.Value = (int)TOT.Enable;
			this.textAINTOTPeriod.Value = (int)TOT.Period;
			this.textAINTOTCutoff.NumValue = TOT.CutOff;
			this.textAINTOTUnit.Text = TOT.Unit;
			this.textAINTOTLogSource.Source = TOT.LogSource;
			this.textAINTOTResetSource.Source = TOT.ResetSource;
			this.textAINRecording.Value = (int)a.Recording;
			this.textAINSampling.Value = (int)a.SampleRate;
			this.textAINFilter.Value = (int)a.Filter;
		}
		private void SaveMATHA(int i)
		{
			TMathAnalog ai = TDevMan.Param.MathAnalog[i];
			// The check runs on the Recording and SampleRate already stored, not on the values now
			// in the controls. If it returns false, the method saves nothing, including the alarms
			// and the totaliser.
			if (this.SampleRateWarning(ai.Recording, ai.SampleRate) == false) return;

			ai.Name = this.textMATHAName.Text;
			ai.Description = this.textMATHADesc.Text;
			ai.Equation = this.textMATHAEquation.Equation;
			ai.DP = this.textMATHADP.Value;
			// The fault value control is written back into Zero, which matches LoadMATHA filling
			// that control from Zero.
			ai.Zero = this.textMATHAFaultValue.NumValue;
			ai.Unit = this.textMATHAUnit.Text;
			// Passing the array element by ref lets SaveAlarm1 write straight into MathAlarm1[i].
			// This works even if the alarm type is a value type, where a local copy would be lost.
			this.SaveAlarm1(ref TDevMan.Param.MathAlarm1[i], true);
			this.SaveAlarm2(ref TDevMan.Param.MathAlarm2[i], true);
			TTOTParam TOT = TDevMan.Param.MathTOT[i];
			TOT.Name = this.textAINTOTName.Text;
			TOT.Enable = (TOnOff) this.textAINTOTEnable.Value;
			TOT.Period = (TTOTPeriod) this.textAINTOTPeriod.Value;
			TOT.CutOff = this.textAINTOTCutoff.NumValue;
			TOT.Unit = this.textAINTOTUnit.Text;
			TOT.LogSource = this.textAINTOTLogSource.Source;
			TOT.ResetSource = this.textAINTOTResetSource.Source;
			ai.Recording = (TOnOff)  this.textAINRecording.Value;
			ai.SampleRate = (TSampleRate) this.textAINSampling.Value;
			ai.Filter = (TFilterStyle) this.textAINFilter.Value;
		}
		#endregion
		#region MATHD
		private void LoadMATHD(int i)
		{
			// A math digital channel has only a name, a description, on and off messages and an
			// equation. It has no alarms, totaliser or recording settings.
			TMathDigital a = TDevMan.Param.MathDigital[i];
			this.textMATHDName.Text = a.Name;
			this.textMATHDDesc.Text = a.Description;
			this.textMATHDOffMessage.Text = a.OffMessage;
			this.textMATHDOnMessage.Text = a.OnMessage;
			this.textMATHDEquation.Equation = a.Equation;
		}
		private void SaveMATHD(int i)
		{
			TMathDigital ai = TDevMan.Param.MathDigital[i];
				ai.Name = this.textMATHDName.Text;
				ai.Description = this.textMATHDDesc.Text;
			ai.OffMessage  = this.textMATHDOffMessage.Text;
			ai.OnMessage = this.textMATHDOnMessage.Text;
			ai.Equation = this.textMATHDEquation.Equation;
		}
		private void LoadAOUT(int i)
		{
			// The record is found in two steps. First STypes[cmbSlot.Value].Slot gives the
			// physical slot, then i indexes that slot's AOUT array. If cmbSlot changes between
			// this load and SaveAOUT, the save goes into a different slot's record.
			TAOUTSource a = TDevMan.Param.Slot[this.STypes[this.cmbSlot.Value].Slot].AOUT[i];
			this.textAOUTName.Text = a.Name;
			this.textAOUTDesc.Text = a.Description;
			this.textAOUTSource.Source  = a.Source;
			this.textAOUTType.Value = (int)a.Type;
			this.textAOUTMin.NumValue = a.Min;
			this.textAOUTMax.NumValue = a.Max;
			this.textAOUTZero.NumValue = a.Zero;
			this.textAOUTSpan.NumValue = a.Span;
			this.textAOUTFaultValue.NumValue = a.FaultValue;
			this.textAOUTFaultValue.NumValue = a.FaultValue ;
			this.textAINRecording.Value = (int)a.Recording;
			this.textAINSampling.Value = (int)a.SampleRate;
			this.textAINFilter.Value = (int)a.Filter;
		}
		private void SaveAOUT(int i)
		{
			// This uses the same slot lookup as LoadAOUT, so it writes back to the record that was
			// loaded as long as cmbSlot has not changed.
			TAOUTSource ai = TDevMan.Param.Slot[this.STypes[this.cmbSlot.Value].Slot].AOUT[i];
			// As in SaveMATHA, an early return here leaves every field of the record unchanged.
			if (this.SampleRateWarning(ai.Recording, ai.SampleRate) == false) return;
			ai.Name = this.textAOUTName.Text;
			ai.Description = this.textAOUTDesc.Text;
			ai.Source = this.textAOUTSource.Source;
			ai.Type =  (TAOUTType) this.textAOUTType.Value;
			ai.Min = this.textAOUTMin.NumValue;
			ai.Max = this.textAOUTMax.NumValue;
			ai.Zero = this.textAOUTZero.NumValue;
			ai.Span = this.textAOUTSpan.NumValue;
			ai.FaultValue = this.textAOUTFaultValue.NumValue;
			ai.Recording = (TOnOff) this.textAINRecording.Value;
			ai.SampleRate = (TSampleRate) this.textAINSampling.Value;
			ai.Filter = (TFilterStyle) this.textAINFilter.Value;
		}
		#endregion

		#region Form Stuff
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit dispose, when disposing is true, and not
			// when Dispose is reached from finalization. The base form disposes in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		private void comCancel_Click(object sender, System.EventArgs e)
		{
		}

		private void comSave_Click(object sender, System.EventArgs e)
		{
		}

		private void comSave_Click_1(object sender, System.EventArgs e)
		{

			// A negative Channel means no channel is loaded, so nothing is saved.
			if (Channel < 0) return;


			// Several slot types share a routine: cAIN and cAINS both use SaveAIN, and cDIN and
			// cDINV2 both use SaveDIN. For cINOUT the same channel index is saved twice, first as
			// an output and then as an input. A slot type with no case here saves nothing, without
			// any message.
			switch (STypes[cmbSlot.Value].Type)
			{
				case TSlotType.cAIN:
					this.SaveAIN(Channel);
					break;
				case TSlotType.cAINS:
					this.SaveAIN(Channel);
					break;
				case TSlotType.cRELAY:
					this.SaveRelay(Channel);
					break;
				case TSlotType.cDOUT:
					this.SaveDOUT(Channel);
					break;
				case TSlotType.cINOUT:
					this.SaveDOUT(Channel);
					this.SaveDIN(Channel);
					break;
				case TSlotType.cDIN:
				case TSlotType.cDINV2:
					this.SaveDIN(Channel);
					break;
				case TSlotType.cMODBUS:
					this.SaveMODBUS(Channel);
					break;
				case TSlotType.cMATHA:
					this.SaveMATHA(Channel);
					break;
				case TSlotType.cMATHD:
					this.SaveMATHD(Channel);
					break;
				case TSlotType.cAOUT:
					this.SaveAOUT(Channel);
					break;
			}
		}

		private void label1_ParentChanged(object sender, System.EventArgs e)
		{

		}

		private void cmbUser_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void tabRecord_Click(object sender, System.EventArgs e)
		{

		}

		private void label31_ParentChanged(object sender, System.EventArgs e)
		{

		}

		private void comboBox11_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void comSlot1_Click(object sender, System.EventArgs e)
		{
			this.LoadSlot();
		}

		private void comCancel_Click_1(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void comChannel1_Click(object sender, System.EventArgs e)
		{
			// The channel number comes from the clicked button's Tag, so every button wired to
			// this handler needs a numeric Tag. A null Tag converts to 0, and non-numeric text
			// throws.
			Button c = (Button)sender;
			int s = Convert.ToInt32(c.Tag);
			this.LoadChannel(s);
		}

		private void textAINName_SelectionEvent(object sender, System.EventArgs e)
		{
			this.SetMinMaxDPEnableMaxLen();
		}

		private void lblAINRangeHigh_ParentChanged(object sender, System.EventArgs e)
		{

		}

		private void textAINRangeHigh_Click(object sender, System.EventArgs e)
		{

		}

		private void CHANNEL_Load(object sender, System.EventArgs e)
		{
			LoadSlot();
		}

		private void tabDigitalRecord_Click(object sender, System.EventArgs e)
		{

		}

		private void tabDIGITAL_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void tabPage4_Click(object sender, System.EventArgs e)
		{

		}

		private void textAINRegAddress_Click(object sender, System.EventArgs e)
		{

		}

		private void label1_ParentChanged_1(object sender, System.EventArgs e)
		{

		}

		private void textAINDP_Click(object sender, System.EventArgs e)
		{

		}

		private void textAINDeviceAddress_Click(object sender, System.EventArgs e)
		{

		}

		private void lblAINDP_ParentChanged(object sender, System.EventArgs e)
		{

		}

		private void lblEquation_ParentChanged(object sender, System.EventArgs e)
		{

		}

		private void lblAINName_ParentChanged(object sender, System.EventArgs e)
		{

		}

		private void textAINFaultValue_Click(object sender, System.EventArgs e)
		{

		}

		private void keyTextButton3_Click(object sender, System.EventArgs e)
		{

		}

		private void label5_ParentChanged(object sender, System.EventArgs e)
		{

		}

		private void lblMDBDP_ParentChanged(object sender, System.EventArgs e)
		{

		}

		private void textMDBRegAddress_Click(object sender, System.EventArgs e)
		{

		}

		private void lblAINALR1Type_ParentChanged(object sender, System.EventArgs e)
		{

		}

		private void lbl_ParentChanged(object sender, System.EventArgs e)
		{

		}

		private void textAINALR1Off_Click(object sender, System.EventArgs e)
		{

		}

		private void label5_ParentChanged_1(object sender, System.EventArgs e)
		{

		}

		private void keyTextButton4_Click(object sender, System.EventArgs e)
		{

		}

		private void label2_ParentChanged(object sender, System.EventArgs e)
		{

		}

		private void textAINALR1Filter_Click(object sender, System.EventArgs e)
		{

		}

		private void cmbSlot_SelectionEvent(object sender, System.EventArgs e)
		{
			LoadSlot();
		}

		private void tabAIN_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when no tab is selected, and indexing TabPages with it would
			// throw.
			if (this.tabAIN.SelectedIndex < 0) return;
			// The page's Tag, not its position, decides what loads. Tabs can therefore be
			// reordered, but each Tag must match a case below. A null Tag converts to 0 and loads
			// the analog input tab, and an unmatched ID loads nothing.
			int TabID = Convert.ToInt32(this.tabAIN.TabPages[this.tabAIN.SelectedIndex].Tag);
			switch (TabID)
			{
				case 0: //Analog Input
					this.LoadTabAIN();
					break;
				case 1: //Analog Input Alarm 1
					this.LoadTabAlarm1();
					break;
				case 2: //Analog Input Alarm 2
					this.LoadTabAlarm2();
					break;
				case 3: //Analog Input Tot
					this.LoadTabTot();
					break;
				case 4: //Analog Input Recording
					this.LoadTabRecording();
					break;
				case 5: //Digital Input
					this.LoadTabDigitalInput();
					break;
				case 6: //Relay
					this.LoadTabRelay();
					break;
				case 7: //Modbus Input
					this.LoadTabModbusInput();
					break;
				case 8: //Math Analog
					this.LoadTabMathAnalog();
					break;
				case 9: //Math Digital
					this.LoadTabMathDigital();
					break;
				case 10: //Analog Out
					this.LoadTabAOut();
					break;
			}
		}

		private void comApply_Click(object sender, System.EventArgs e)
		{
			// This uses the same no-channel guard as the save button.
			if (this.Channel < 0) return;
			this.SaveAINToAll(this.Channel);
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// PageNo stops at 0, but the page is still reloaded even when it was already the
			// first.
			if (this.PageNo > 0)
			{
				this.PageNo--;
				
			}
			this.LoadChannelNumber();
			// Each page covers 16 channels, so its first channel is PageNo * 16. For example,
			// PageNo 2 starts at channel 32.
			this.LoadChannel(this.PageNo * 16);
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			// The upper limit is PageCount - 1. For example, with PageCount 4 the last page is 3,
			// and it loads from channel 48.
			if (this.PageNo < (this.PageCount - 1))
			{
				this.PageNo++;
			}
			this.LoadChannelNumber();
			this.LoadChannel(this.PageNo * 16);
		}

	}
}
