/*
 * Moves channel settings between the device parameter model (TDevMan.Param and the
 * ZalroVik.TSourceManager lookups) and the edit controls of this form, for whichever slot cmbSlot
 * selects. LoadSlot rebuilds the tab pages for that slot's type, sets up paging and then calls
 * LoadChannel, which highlights one channel button and fills the controls through a type-specific
 * Load method. The Save methods read the same controls back into the model, so a load and the
 * matching save must run while the same slot is selected. Several controls are shared between
 * channel kinds: the relay controls serve relay, analog-output relay and digital-output channels,
 * and the recording and sampling controls serve analog, digital-input and Modbus channels. SaveAIN
 * and SaveMODBUS ask the user for approval before a sample-rate change on a recorded channel, and
 * they abort if it is declined.
 */
using System;


using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace LorroBex
{
    public partial class CHANNEL : System.Windows.Forms.Form
    
    {
        /* *
         * 
         * Private Methods
         * 
         * */
        #region Private Methods

        private void LoadSlot()
        {
            // The tab-change handler is detached while pages are cleared and re-added, so that
            // page changes during the rebuild do not trigger it; it is attached again as the last
            // step of this method.
            tabAIN.SelectedIndexChanged -= new System.EventHandler(this.tabAIN_SelectedIndexChanged);

            int Sum = ChannelCount();

            PageNo = 0;
            // Channels are paged 16 at a time, and the count is rounded up: 20 channels give
            // Ceiling(1.25) = 2 pages, 16 give 1 page and 0 give 0 pages.
            PageCount = (int)Math.Ceiling(Sum / 16.0);

            // The two paging buttons are shown only when there is more than one page to move
            // between.
            if (PageCount > 1)
            {
                button1.Visible = true;
                button2.Visible = true;
            }
            else
            {
                button1.Visible = false;
                button2.Visible = false;
            }

            // This runs after PageNo has been reset to the first page and PageCount has been
            // recomputed for the new slot.
            LoadChannelNumber();

            tabAIN.TabPages.Clear();

            // The apply button is shown only when factory access is enabled and the slot is an
            // analog-input slot of either kind.
            comApply.Visible = Security.FactoryEnabled && 
                ((STypes[cmbSlot.Value].Type == TSlotType.cAIN) || (STypes[cmbSlot.Value].Type == TSlotType.cAINS));

            // Each case adds only the pages that its slot type uses, in display order, and then
            // fills them. Slot types without a case are left with no pages.
            switch (STypes[cmbSlot.Value].Type)
            {
                case TSlotType.cAIN:
                case TSlotType.cAINS:
                    {
                        tabAIN.TabPages.Add(tabAINInput);
                        tabAIN.TabPages.Add(tabAlarm1);
                        tabAIN.TabPages.Add(tabAlarm2);
                        tabAIN.TabPages.Add(tabTotal);                        
                        tabAIN.TabPages.Add(tabRecord);

                        // The non-short-circuit | makes every LoadTab call run even when an
                        // earlier one returns true, and ChangeLang then runs once if any of them
                        // returned true. Here LoadTabRecording is called on its own, so its result
                        // does not trigger ChangeLang.
                        if (LoadTabAIN() | LoadTabAlarm1() | LoadTabAlarm2() | LoadTabTot()) { ChangeLang(); }

                        LoadTabRecording();

                        // The cold-junction type is loaded only for analog-input slots.
                        LoadCJType();

                        break;
                    }

                case TSlotType.cRELAY:
                    {
                        tabAIN.TabPages.Add(tabRelay);

                        if (LoadTabRelay()) { ChangeLang(); }

                        break;
                    }

                case TSlotType.cINOUT:
                    {
                        tabAIN.TabPages.Add(tabRelay);
                        tabAIN.TabPages.Add(tabDigitalInput);
                        tabAIN.TabPages.Add(tabRecord);

                        // The combined slot shows both the relay page and the digital-input page,
                        // and the recording page is also filled, all through non-short-circuit |.
                        if (LoadTabRelay() | LoadTabDigitalInput() | LoadTabRecording()) { ChangeLang(); }

                        break;
                    }

                case TSlotType.cDOUT:
                    {
                        tabAIN.TabPages.Add(tabRelay);

                        if (LoadTabRelay()) { ChangeLang(); }

                        break;
                    }

                case TSlotType.cDIN:
                case TSlotType.cDINV2:
                    {
                        tabAIN.TabPages.Add(tabDigitalInput);
                        tabAIN.TabPages.Add(tabRecord);

                        if (LoadTabDigitalInput() | LoadTabRecording()) { ChangeLang(); }

                        break;
                    }

                case TSlotType.cMODBUS:
                    {
                        tabAIN.TabPages.Add(tabModbusInput);
                        tabAIN.TabPages.Add(tabAlarm1);
                        tabAIN.TabPages.Add(tabAlarm2);
                        tabAIN.TabPages.Add(tabTotal);                        
                        tabAIN.TabPages.Add(tabRecord);

                        if (LoadTabModbusInput() | LoadTabAlarm1() | LoadTabAlarm2() | LoadTabTot() | LoadTabRecording()) { ChangeLang(); }

                        break;
                    }

                case TSlotType.cMATHA:
                    {
                        tabAIN.TabPages.Add(tabMathAnalog);
                        tabAIN.TabPages.Add(tabAlarm1);
                        tabAIN.TabPages.Add(tabAlarm2);
                        tabAIN.TabPages.Add(tabTotal);                        
                        tabAIN.TabPages.Add(tabRecord);

                        if (LoadTabMathAnalog() | LoadTabAlarm1() | LoadTabAlarm2() | LoadTabTot() | LoadTabRecording()) { ChangeLang(); }

                        break;
                    }
                case TSlotType.cMATHD:
                    {
                        tabAIN.TabPages.Add(tabMathDigital);

                        if (LoadTabMathDigital()) { ChangeLang(); }

                        break;
                    }
                case TSlotType.cAOUT:
                    {
                        tabAIN.TabPages.Add(tabAOUT);                        
                        tabAIN.TabPages.Add(tabRecord);

                        if (LoadTabAOut() | LoadTabRecording()) { ChangeLang(); }

                        break;
                    }
            }

            // The first channel is loaded only when the slot has channels. Otherwise Channel is
            // set to -1, which marks that no channel is selected.
            if (Sum > 0) { LoadChannel(0); }
            else { Channel = -1; }

            tabAIN.SelectedIndexChanged += new System.EventHandler(this.tabAIN_SelectedIndexChanged);
        }

        /// <summary>
        /// Selects channel i of the current slot: it updates the button highlight and Channel, then
        /// fills the controls by slot type.
        /// </summary>
        private void LoadChannel(int i)
        {
            // There are exactly 16 channel buttons. All are greyed, then the button for i within
            // its page turns blue; for example, i = 21 highlights button 21 % 16 = 5.
            for (int j = 0; j < 16; j++) { Channels[j].BackColor = Color.Gray; }

            Channels[i % 16].BackColor = Color.Blue;

            Channel = i;

            switch (STypes[cmbSlot.Value].Type)
            {
                case TSlotType.cAIN:
                case TSlotType.cAINS:
                    {
                        LoadAIN(i);
                        break;
                    }
                case TSlotType.cRELAY:
                    {
                        LoadRelay(i);
                        break;
                    }
                case TSlotType.cDIN:
                case TSlotType.cDINV2:
                    {
                        LoadDIN(i);
                        break;
                    }
                case TSlotType.cDOUT:
                    {
                        LoadDOUT(i);
                        break;
                    }
                case TSlotType.cINOUT:
                    {
                        // The combined slot loads both kinds for the same index. LoadDOUT fills
                        // the relay controls and LoadDIN fills the digital-input controls, so the
                        // two calls do not overwrite each other.
                        LoadDIN(i);
                        LoadDOUT(i);
                        break;
                    }
                case TSlotType.cMODBUS:
                    {
                        LoadMODBUS(i);
                        break;
                    }
                case TSlotType.cMATHA:
                    {
                        LoadMATHA(i);
                        break;
                    }
                case TSlotType.cMATHD:
                    {
                        LoadMATHD(i);
                        break;
                    }
                case TSlotType.cAOUT:
                    {
                        LoadAOUT(i);
                        break;
                    }
            }

            // This runs after the type-specific controls are filled, so it sees the values of the
            // channel just loaded.
            SetMinMaxDPEnableMaxLen();
        }

        /// <summary>
        /// Fills the linearisation list for the given input type and selects the stored choice. The
        /// list position is the enum value, because the value is set from an enum cast to int and
        /// TakeLinz casts it straight back, so the order of Options.Add calls must match the enum
        /// order.
        /// </summary>
        private void LoadLinz(int Type, TAINSource S)
        {
            textAINLinz.Options.Clear();
            
            // Input types without a case leave the list empty and the selection untouched.
            switch ((TAInputType)Type)
            {
                case TAInputType.inpTC:
                    {                        
                        textAINLinz.Options.Add(TUtils.Lang("Tip B", "Type B"));
                        textAINLinz.Options.Add(TUtils.Lang("Tip E", "Type E"));
                        textAINLinz.Options.Add(TUtils.Lang("Tip J", "Type J"));
                        textAINLinz.Options.Add(TUtils.Lang("Tip K", "Type K"));
                        textAINLinz.Options.Add(TUtils.Lang("Tip L", "Type L"));
                        textAINLinz.Options.Add(TUtils.Lang("Tip N", "Type N"));
                        textAINLinz.Options.Add(TUtils.Lang("Tip R", "Type R"));
                        textAINLinz.Options.Add(TUtils.Lang("Tip S", "Type S"));
                        textAINLinz.Options.Add(TUtils.Lang("Tip T", "Type T"));
                        textAINLinz.Options.Add(TUtils.Lang("Tip U", "Type U"));
                        textAINLinz.Options.Add(TUtils.Lang("Tip L V2", "Type L V2"));

                        // The thermocouple choice is stored in its own field, TCLinz, separate
                        // from the RTD and linear choices, so switching input type keeps each
                        // stored choice.
                        textAINLinz.Value = (int)S.TCLinz;

                        break;
                    }

                case TAInputType.inpRT:
                    {
                        textAINLinz.Options.Add(TUtils.Lang("Pt 50", "Pt 50"));
                        textAINLinz.Options.Add(TUtils.Lang("Pt 100", "Pt 100"));
                        textAINLinz.Options.Add(TUtils.Lang("Pt 500", "Pt 500"));
                        textAINLinz.Options.Add(TUtils.Lang("Pt 1000", "Pt 1000"));
                        textAINLinz.Options.Add(TUtils.Lang("Ni 100", "Ni 100"));
                        textAINLinz.Options.Add(TUtils.Lang("Ni 200", "Ni 200"));
                        textAINLinz.Options.Add(TUtils.Lang("Ni 500", "Ni 500"));
                        textAINLinz.Options.Add(TUtils.Lang("Ni 1000", "Ni 1000"));
                        textAINLinz.Options.Add(TUtils.Lang("R 50", "R 50"));
                        textAINLinz.Options.Add(TUtils.Lang("R 53", "R 53"));

                        textAINLinz.Value = (int)S.PTLinz;

                        break;
                    }

                case TAInputType.inpOHM:
                case TAInputType.inpMV:
                case TAInputType.inpMA:
                case TAInputType.inpVOLT:
                    {
                        // For these input types, Linear and square root are positions 0 and 1, and
                        // the ten custom table names follow at positions 2 to 11.
                        textAINLinz.Options.Add(TUtils.Lang("Lineer", "Linear"));
                        textAINLinz.Options.Add(TUtils.Lang("Karekök", "SquareRoot"));
                        // Each custom table name is passed as both language variants, so it shows
                        // as stored whatever the language.
                        textAINLinz.Options.Add(TUtils.Lang(TDevMan.Param.CustomTables.Tables[0].TableName, TDevMan.Param.CustomTables.Tables[0].TableName));
                        textAINLinz.Options.Add(TUtils.Lang(TDevMan.Param.CustomTables.Tables[1].TableName, TDevMan.Param.CustomTables.Tables[1].TableName));
                        textAINLinz.Options.Add(TUtils.Lang(TDevMan.Param.CustomTables.Tables[2].TableName, TDevMan.Param.CustomTables.Tables[2].TableName));
                        textAINLinz.Options.Add(TUtils.Lang(TDevMan.Param.CustomTables.Tables[3].TableName, TDevMan.Param.CustomTables.Tables[3].TableName));
                        textAINLinz.Options.Add(TUtils.Lang(TDevMan.Param.CustomTables.Tables[4].TableName, TDevMan.Param.CustomTables.Tables[4].TableName));
                        textAINLinz.Options.Add(TUtils.Lang(TDevMan.Param.CustomTables.Tables[5].TableName, TDevMan.Param.CustomTables.Tables[5].TableName));
                        textAINLinz.Options.Add(TUtils.Lang(TDevMan.Param.CustomTables.Tables[6].TableName, TDevMan.Param.CustomTables.Tables[6].TableName));
                        textAINLinz.Options.Add(TUtils.Lang(TDevMan.Param.CustomTables.Tables[7].TableName, TDevMan.Param.CustomTables.Tables[7].TableName));
                        textAINLinz.Options.Add(TUtils.Lang(TDevMan.Param.CustomTables.Tables[8].TableName, TDevMan.Param.CustomTables.Tables[8].TableName));
                        textAINLinz.Options.Add(TUtils.Lang(TDevMan.Param.CustomTables.Tables[9].TableName, TDevMan.Param.CustomTables.Tables[9].TableName));

                        textAINLinz.Value = (int)S.LineerLinz;

                        break;
                    }
            }
        }

        /// <summary>
        /// Copies one alarm's settings into the first-alarm controls. SaveAlarm1 reads the same
        /// controls back in the same field order.
        /// </summary>
        private void LoadAlarm1(ZalroVik.TAlarmSource ALR1)
        {
            textAINALR1Name.Text = ALR1.Name;
            textAINALR1Type.Value = (int)ALR1.Type;
            textAINALR1Set.NumValue = ALR1.Set;
            textAINALR1Hys.NumValue = ALR1.Hys;
            textAINALR1Latch.Value = (int)ALR1.Latch;
            textAINALR1Delay.NumValue = ALR1.Delay;
            textAINALR1DerivationTime.NumValue = ALR1.DerivationTime;
            textAINALR1Filter.NumValue = ALR1.AlarmFilter;
            textAINALR1Off.Text = ALR1.OffMessage;
            textAINALR1On.Text = ALR1.OnMessage;
        }

        /// <summary>
        /// The ref parameter lets the caller pass an array element directly, as SaveMODBUS does.
        /// SaveName false keeps the stored name, so SaveAINToAll can copy settings to many channels
        /// without renaming them.
        /// </summary>
        private void SaveAlarm1(ref ZalroVik.TAlarmSource ALR1, bool SaveName)
        {
            if (SaveName) ALR1.Name = textAINALR1Name.Text;
            ALR1.Type = (ZalroVik.TAlarmType)textAINALR1Type.Value;
            ALR1.Set = textAINALR1Set.NumValue;
            ALR1.Hys = textAINALR1Hys.NumValue;
            ALR1.Latch = (ZalroVik.TOnOff)textAINALR1Latch.Value;
            ALR1.Delay = textAINALR1Delay.NumValue;
            ALR1.DerivationTime = textAINALR1DerivationTime.NumValue;
            ALR1.AlarmFilter = textAINALR1Filter.NumValue;
            ALR1.OffMessage = textAINALR1Off.Text;
            ALR1.OnMessage = textAINALR1On.Text;
        }

        /// <summary>
        /// Mirrors LoadAlarm1 for the second alarm, using its own set of controls.
        /// </summary>
        private void LoadAlarm2(ZalroVik.TAlarmSource ALR2)
        {
            textAINALR2Name.Text = ALR2.Name;
            textAINALR2Type.Value = (int)ALR2.Type;
            textAINALR2Set.NumValue = ALR2.Set;
            textAINALR2Hys.NumValue = ALR2.Hys;
            textAINALR2Latch.Value = (int)ALR2.Latch;
            textAINALR2Delay.NumValue = ALR2.Delay;
            textAINALR2DerivationTime.NumValue = ALR2.DerivationTime;
            textAINALR2Filter.NumValue = ALR2.AlarmFilter;
            textAINALR2Off.Text = ALR2.OffMessage;
            textAINALR2On.Text = ALR2.OnMessage;
        }

        /// <summary>
        /// Mirrors SaveAlarm1 for the second alarm. SaveName has the same meaning.
        /// </summary>
        private void SaveAlarm2(ref ZalroVik.TAlarmSource ALR2, bool SaveName)
        {
            if (SaveName) ALR2.Name = textAINALR2Name.Text;
            ALR2.Type = (ZalroVik.TAlarmType)textAINALR2Type.Value;
            ALR2.Set = textAINALR2Set.NumValue;
            ALR2.Hys = textAINALR2Hys.NumValue;
            ALR2.Latch = (ZalroVik.TOnOff)textAINALR2Latch.Value;
            ALR2.Delay = textAINALR2Delay.NumValue;
            ALR2.DerivationTime = textAINALR2DerivationTime.NumValue;
            ALR2.AlarmFilter = textAINALR2Filter.NumValue;
            ALR2.OffMessage = textAINALR2Off.Text;
            ALR2.OnMessage = textAINALR2On.Text;
        }

        /// <summary>
        /// Picks the AINS or AIN array by the type of the slot selected in cmbSlot, not by the Slot
        /// argument. For any other slot type the result is null, so callers must use it only on
        /// analog-input slots.
        /// </summary>
        private TAINSource AIN(int Slot, int i)
        {
            TAINSource S = null;

            if (STypes[cmbSlot.Value].Type == TSlotType.cAINS)
            {
                S = TDevMan.Param.Slot[Slot].AINS[i];
            }
            else
                if (STypes[cmbSlot.Value].Type == TSlotType.cAIN)
                {
                    S = TDevMan.Param.Slot[Slot].AIN[i];
                }

            return S;
        }

        /// <summary>
        /// Builds the source identifier used for alarm and totaliser lookups. It starts as srcAIN,
        /// so any type other than cAINS yields an srcAIN identifier.
        /// </summary>
        private ZalroVik.ESource AINS(int Slot, int i)
        {
            ZalroVik.TSourceType T = ZalroVik.TSourceType.srcAIN;

            if (STypes[cmbSlot.Value].Type == TSlotType.cAINS) { T = ZalroVik.TSourceType.srcAINS; }
            else
                if (STypes[cmbSlot.Value].Type == TSlotType.cAIN) { T = ZalroVik.TSourceType.srcAIN; }

            return new ZalroVik.ESource(T, Slot, i);
        }

        private void LoadAIN(int i)
        {
            // Src and S address the same channel: S holds the input settings, while Src is the key
            // for looking up its alarms and totaliser.
            ZalroVik.ESource Src = AINS(STypes[cmbSlot.Value].Slot, i);
            TAINSource S = AIN(STypes[cmbSlot.Value].Slot, i);

            textAINName.Text = S.Name;
            textAINDesc.Text = S.Description;
            textAINInput.Value = (int)S.Input;
            textAINRangeLow.NumValue = S.RangeLow;
            textAINRangeHigh.NumValue = S.RangeHigh;

            // This runs after textAINInput is set, because the list of linearisation options
            // depends on the input type.
            LoadLinz((int)S.Input, S);

            textAINDP.Value = S.DP;
            textAINZero.NumValue = S.Zero;
            textAINSpan.NumValue = S.Span;
            textAINSbrk.Value = (int)S.SensorBreak;
            textAINShift.NumValue = S.Shift;
            textAINUnit.Text = S.Unit;
            textAINCJType.Value = (int)S.CJType;
            textAINCJTemp.NumValue = S.CJConstantTemp;
            textAINCJSource.Source = S.CJSource;

            LoadAlarm1(ZalroVik.TSourceManager.ALR1(Src));
            LoadAlarm2(ZalroVik.TSourceManager.ALR2(Src));

            // The totaliser fields are written into the textAINTOT controls, which are shared with
            // LoadMODBUS.
            ZalroVik.TTOTParam TOT = ZalroVik.TSourceManager.TOT(Src);

            textAINTOTName.Text = TOT.Name;
            textAINTOTEnable.Value = (int)TOT.Enable;
            textAINTOTPeriod.Value = (int)TOT.Period;
            textAINTOTCutoff.NumValue = TOT.CutOff;
            textAINTOTUnit.Text = TOT.Unit;
            textAINTOTLogSource.Source = TOT.LogSource;
            textAINTOTResetSource.Source = TOT.ResetSource;

            textAINRecording.Value = (int)S.Recording;
            textAINSampling.Value = (int)S.SampleRate;
            textAINFilter.Value = (int)S.Filter;
        }

        /// <summary>
        /// The inverse of LoadLinz. It writes the selected index only into the field that matches
        /// the input type, and the other linearisation fields are left as they were.
        /// </summary>
        private void TakeLinz(int Type, TAINSource S)
        {
            switch ((TAInputType)Type)
            {
                case TAInputType.inpTC:
                    {
                        S.TCLinz = (TTCTypes)textAINLinz.Value;
                        break;
                    }

                case TAInputType.inpRT:
                    {
                        S.PTLinz = (TRTTypes)textAINLinz.Value;
                        break;
                    }

                case TAInputType.inpOHM:
                case TAInputType.inpMV:
                case TAInputType.inpMA:
                case TAInputType.inpVOLT:
                    {
                        S.LineerLinz = (TLineerTypes)textAINLinz.Value;
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns true without asking unless recording is on and the sampling control differs from
        /// the stored rate. For example, with recording on, a stored rate of 2 and a control value
        /// of 3, the user is asked, and a refusal returns false. It compares stored values against
        /// the control, so it must be called before the new rate is written.
        /// </summary>
        public bool SampleRateWarning(ZalroVik.TOnOff Recording, ZalroVik.TSampleRate SampleRate)
        {
            bool Result = true;

            if ((Recording == ZalroVik.TOnOff.opON) && ((int)SampleRate != textAINSampling.Value)) 
                Result = TUtils.Approval(TUtils.Lang("Kayıt sıklığını değiştirmek bugün içerisinde alınan kayıtların silinmesine sebep olur. Devam etmek istiyor musunuz?", "Modification of channel sample rate causes loss of records saved up to now in the day. Do you want to continue?"));

            return Result;
        }

        /// <summary>
        /// Applies the current analog-input controls to every channel of each analog-input slot
        /// among slots 0 to 3. Names, descriptions and the totaliser name are not copied, and
        /// alarms are saved with SaveName false, so each channel keeps its own labels.
        /// </summary>
        private void SaveAINToAll(int i)
        {
            for (int Slot = 0; Slot < 4; Slot++)
            {
                // The source-group index is fixed at 15 for every slot, and only slots of an
                // analog-input type are visited.
                int k = 15;

                if ((TDevMan.Param.Slot[Slot].Type == TSlotType.cAIN) || (TDevMan.Param.Slot[Slot].Type == TSlotType.cAINS))
                {
                    for (int j = 0; j < ZalroVik.TSourceManager.SourceGroups[k, Slot].Sources.Length; j++)
                    {
                        // The cast assumes that every source in this group is a TAINSource.
                        TAINSource S = (TAINSource)ZalroVik.TSourceManager.SourceGroups[k, Slot].Sources[j];

                        S.Input = (TAInputType)textAINInput.Value;
                        S.RangeLow = textAINRangeLow.NumValue;
                        S.RangeHigh = textAINRangeHigh.NumValue;

                        // This runs after S.Input is assigned, so the linearisation choice is
                        // stored in the field that matches the new input type.
                        TakeLinz((int)S.Input, S);

                        S.DP = textAINDP.Value;
                        S.Zero = textAINZero.NumValue;
                        S.Span = textAINSpan.NumValue;
                        S.SensorBreak = (TSensorBreak)textAINSbrk.Value;
                        S.Shift = textAINShift.NumValue;
                        S.Unit = textAINUnit.Text;
                        S.CJType = (ZalroVik.TCJType)textAINCJType.Value;
                        S.CJConstantTemp = textAINCJTemp.NumValue;
                        S.CJSource = textAINCJSource.Source;

                        ZalroVik.TAlarmSource ALR1 = ZalroVik.TSourceManager.ALR1(S.Src);
                        ZalroVik.TAlarmSource ALR2 = ZalroVik.TSourceManager.ALR2(S.Src);

                        // Channels without an alarm or totaliser entry are skipped rather than
                        // written.
                        if (ALR1 != null) SaveAlarm1(ref ALR1, false);
                        if (ALR2 != null) SaveAlarm2(ref ALR2, false);

                        ZalroVik.TTOTParam TOT = ZalroVik.TSourceManager.TOT(S.Src);

                        if (TOT != null)
                        {
                            TOT.Enable = (ZalroVik.TOnOff)textAINTOTEnable.Value;
                            TOT.Period = (ZalroVik.TTOTPeriod)textAINTOTPeriod.Value;
                            TOT.CutOff = textAINTOTCutoff.NumValue;
                            TOT.Unit = textAINTOTUnit.Text;
                            TOT.LogSource = textAINTOTLogSource.Source;
                            TOT.ResetSource = textAINTOTResetSource.Source;
                        }

                        S.Recording = (ZalroVik.TOnOff)textAINRecording.Value;
                        S.SampleRate = (ZalroVik.TSampleRate)textAINSampling.Value;
                        S.Filter = (ZalroVik.TFilterStyle)textAINFilter.Value;
                    }
                }
            }
        }

        private void SaveAIN(int i)
        {
            TAINSource S = AIN(STypes[cmbSlot.Value].Slot, i);
            ZalroVik.ESource ALR = AINS(STypes[cmbSlot.Value].Slot, i);

            // The check runs before any field is written, so declining leaves the channel exactly
            // as it was.
            if (!SampleRateWarning(S.Recording, S.SampleRate)) return;
            
            S.Name = textAINName.Text;
            S.Description = textAINDesc.Text;
            S.Input = (TAInputType)textAINInput.Value;
            S.RangeLow = textAINRangeLow.NumValue;
            S.RangeHigh = textAINRangeHigh.NumValue;

            // The linearisation choice is taken after Input is set, for the same reason as in
            // SaveAINToAll.
            TakeLinz((int)S.Input, S);

            S.DP = textAINDP.Value;
            S.Zero = textAINZero.NumValue;
            S.Span = textAINSpan.NumValue;
            S.SensorBreak = (TSensorBreak)textAINSbrk.Value;
            S.Shift = textAINShift.NumValue;
            S.Unit = textAINUnit.Text;
            S.CJType = (ZalroVik.TCJType)textAINCJType.Value;
            S.CJConstantTemp = textAINCJTemp.NumValue;
            S.CJSource = textAINCJSource.Source;

            ZalroVik.TAlarmSource ALR1 = ZalroVik.TSourceManager.ALR1(ALR);
            ZalroVik.TAlarmSource ALR2 = ZalroVik.TSourceManager.ALR2(ALR);

            // Unlike SaveAINToAll, the alarms and totaliser are written here without null checks,
            // and their names are saved as well.
            SaveAlarm1(ref ALR1, true);
            SaveAlarm2(ref ALR2, true);

            ZalroVik.TTOTParam TOT = ZalroVik.TSourceManager.TOT(ALR);

            TOT.Name = textAINTOTName.Text;
            TOT.Enable = (ZalroVik.TOnOff)textAINTOTEnable.Value;
            TOT.Period = (ZalroVik.TTOTPeriod)textAINTOTPeriod.Value;
            TOT.CutOff = textAINTOTCutoff.NumValue;
            TOT.Unit = textAINTOTUnit.Text;
            TOT.LogSource = textAINTOTLogSource.Source;
            TOT.ResetSource = textAINTOTResetSource.Source;

            S.Recording = (ZalroVik.TOnOff)textAINRecording.Value;
            S.SampleRate = (ZalroVik.TSampleRate)textAINSampling.Value;
            S.Filter = (ZalroVik.TFilterStyle)textAINFilter.Value;
        }

        /// <summary>
        /// Analog-output relays are edited with the same relay controls as ordinary relays, but
        /// they are read from the slot's AOUTRelay array.
        /// </summary>
        private void LoadAOUTRelay(int i)
        {
            TRelaySource Relay = TDevMan.Param.Slot[STypes[cmbSlot.Value].Slot].AOUTRelay[i];

            textRelayName.Text = Relay.Name;
            textRelayDesc.Text = Relay.Description;
            textRelayOffMessage.Text = Relay.OffMessage;
            textRelayOnMessage.Text = Relay.OnMessage;
            // Exactly five source pickers map to Sources indices 0 to 4.
            textRelaySource1.Source = Relay.Sources[0];
            textRelaySource2.Source = Relay.Sources[1];
            textRelaySource3.Source = Relay.Sources[2];
            textRelaySource4.Source = Relay.Sources[3];
            textRelaySource5.Source = Relay.Sources[4];
            textRelayPeriod.NumValue = Relay.PWMPeriod;
            textRelayPWMSource.Source = Relay.PWMSource;
        }

        private void LoadRelay(int i)
        {
            TRelaySource Relay = TDevMan.Param.Slot[STypes[cmbSlot.Value].Slot].Relay[i];

            textRelayName.Text = Relay.Name;
            textRelayDesc.Text = Relay.Description;
            textRelayOffMessage.Text = Relay.OffMessage;
            textRelayOnMessage.Text = Relay.OnMessage;
            textRelaySource1.Source = Relay.Sources[0];
            textRelaySource2.Source = Relay.Sources[1];
            textRelaySource3.Source = Relay.Sources[2];
            textRelaySource4.Source = Relay.Sources[3];
            textRelaySource5.Source = Relay.Sources[4];
            textRelayPeriod.NumValue = Relay.PWMPeriod;
            textRelayPWMSource.Source = Relay.PWMSource;
        }

        /// <summary>
        /// Writes the relay controls back in the same field order as LoadRelay reads them.
        /// </summary>
        private void SaveRelay(int i)
        {
            TRelaySource Relay = TDevMan.Param.Slot[STypes[cmbSlot.Value].Slot].Relay[i];

            Relay.Name = textRelayName.Text;
            Relay.Description = textRelayDesc.Text;
            Relay.OffMessage = textRelayOffMessage.Text;
            Relay.OnMessage = textRelayOnMessage.Text;
            Relay.Sources[0] = textRelaySource1.Source;
            Relay.Sources[1] = textRelaySource2.Source;
            Relay.Sources[2] = textRelaySource3.Source;
            Relay.Sources[3] = textRelaySource4.Source;
            Relay.Sources[4] = textRelaySource5.Source;
            Relay.PWMPeriod = textRelayPeriod.NumValue;
            Relay.PWMSource = textRelayPWMSource.Source;
        }

        /// <summary>
        /// Same as SaveRelay, but it writes to the AOUTRelay array.
        /// </summary>
        private void SaveAOUTRelay(int i)
        {
            TRelaySource Relay = TDevMan.Param.Slot[STypes[cmbSlot.Value].Slot].AOUTRelay[i];

            Relay.Name = textRelayName.Text;
            Relay.Description = textRelayDesc.Text;
            Relay.OffMessage = textRelayOffMessage.Text;
            Relay.OnMessage = textRelayOnMessage.Text;
            Relay.Sources[0] = textRelaySource1.Source;
            Relay.Sources[1] = textRelaySource2.Source;
            Relay.Sources[2] = textRelaySource3.Source;
            Relay.Sources[3] = textRelaySource4.Source;
            Relay.Sources[4] = textRelaySource5.Source;
            Relay.PWMPeriod = textRelayPeriod.NumValue;
            Relay.PWMSource = textRelayPWMSource.Source;
        }

        /// <summary>
        /// Digital outputs reuse the relay controls but have no PWM fields, so the period and
        /// PWM-source controls keep whatever the last relay load put there.
        /// </summary>
        private void LoadDOUT(int i)
        {
            TDOUTSource DOUT = TDevMan.Param.Slot[STypes[cmbSlot.Value].Slot].DOUT[i];

            textRelayName.Text = DOUT.Name;
            textRelayDesc.Text = DOUT.Description;
            textRelayOffMessage.Text = DOUT.OffMessage;
            textRelayOnMessage.Text = DOUT.OnMessage;
            textRelaySource1.Source = DOUT.Sources[0];
            textRelaySource2.Source = DOUT.Sources[1];
            textRelaySource3.Source = DOUT.Sources[2];
            textRelaySource4.Source = DOUT.Sources[3];
            textRelaySource5.Source = DOUT.Sources[4];
        }

        /// <summary>
        /// Saves only the fields that LoadDOUT fills, so the PWM controls are ignored for digital
        /// outputs.
        /// </summary>
        private void SaveDOUT(int i)
        {
            TDOUTSource DOUT = TDevMan.Param.Slot[STypes[cmbSlot.Value].Slot].DOUT[i];

            DOUT.Name = textRelayName.Text;
            DOUT.Description = textRelayDesc.Text;
            DOUT.OffMessage = textRelayOffMessage.Text;
            DOUT.OnMessage = textRelayOnMessage.Text;
            DOUT.Sources[0] = textRelaySource1.Source;
            DOUT.Sources[1] = textRelaySource2.Source;
            DOUT.Sources[2] = textRelaySource3.Source;
            DOUT.Sources[3] = textRelaySource4.Source;
            DOUT.Sources[4] = textRelaySource5.Source;
        }

        private void LoadDIN(int i)
        {
            TDINSource DIN = TDevMan.Param.Slot[STypes[cmbSlot.Value].Slot].DIN[i];

            textDINName.Text = DIN.Name;
            textDINDesc.Text = DIN.Description;
            textDINOffMessage.Text = DIN.OffMessage;
            textDINOnMessage.Text = DIN.OnMessage;

            // Recording and sample rate are read from DIN[0] whatever i is, because SaveDIN writes
            // the same values to all 16 digital inputs of the slot. They use the recording and
            // sampling controls shared with analog channels.
            textAINRecording.Value = (int)TDevMan.Param.Slot[STypes[cmbSlot.Value].Slot].DIN[0].Recording;
            textAINSampling.Value = (int)TDevMan.Param.Slot[STypes[cmbSlot.Value].Slot].DIN[0].SampleRate;
        }

        private void SaveDIN(int i)
        {
            TDINSource DIN = TDevMan.Param.Slot[STypes[cmbSlot.Value].Slot].DIN[i];

            DIN.Name = textDINName.Text;
            DIN.Description = textDINDesc.Text;
            DIN.OffMessage = textDINOffMessage.Text;
            DIN.OnMessage = textDINOnMessage.Text;

            // The recording setting is slot-wide: every one of the 16 digital inputs gets the
            // current recording and sampling values, not just channel i.
            for (int j = 0; j < 16; j++)
            {
                TDevMan.Param.Slot[STypes[cmbSlot.Value].Slot].DIN[j].Recording = (ZalroVik.TOnOff)textAINRecording.Value;
                TDevMan.Param.Slot[STypes[cmbSlot.Value].Slot].DIN[j].SampleRate = (ZalroVik.TSampleRate)textAINSampling.Value;
            }
        }

        /// <summary>
        /// Modbus channels are indexed in global arrays on TDevMan.Param rather than per slot.
        /// ModbusAnalog, ModbusAlarm1, ModbusAlarm2 and ModbusTOT share the index i.
        /// </summary>
        private void LoadMODBUS(int i)
        {
            ZalroVik.TModbusAnalog AI = TDevMan.Param.ModbusAnalog[i];

            textMDBName.Text = AI.Name;
            textMDBDesc.Text = AI.Description;
            textMDBConnection.Value = (int)AI.ModConType;
            textMDBTimeOut.NumValue = AI.Timeout;
            textMDBDeviceAddress.NumValue = AI.DeviceAddress;
            textMDBIPAddress.IP = AI.IP;
            textMDBRegAddress.NumValue = AI.RegAddress;
            textMDBFunction.Value = (int)AI.Function;
            textMDBRegCount.NumValue = AI.RegCount;
            textMDBRegIndex.NumValue = AI.RegIndex;
            textMDBRegType.Value = (int)AI.RegType;

            textMDBDP.Value = AI.DP;
            // The fault-value control is stored in the Zero field of the Modbus channel.
            textMDBFaultValue.NumValue = AI.Zero;
            textMDBUnit.Text = AI.Unit;

            LoadAlarm1(TDevMan.Param.ModbusAlarm1[i]);
            LoadAlarm2(TDevMan.Param.ModbusAlarm2[i]);

            // The totaliser uses the same textAINTOT controls as analog channels.
            ZalroVik.TTOTParam TOT = TDevMan.Param.ModbusTOT[i];

            textAINTOTName.Text = TOT.Name;
            textAINTOTEnable.Value = (int)TOT.Enable;
            textAINTOTPeriod.Value = (int)TOT.Period;
            textAINTOTCutoff.NumValue = TOT.CutOff;
            textAINTOTUnit.Text = TOT.Unit;
            textAINTOTLogSource.Source = TOT.LogSource;
            textAINTOTResetSource.Source = TOT.ResetSource;

            textAINRecording.Value = (int)AI.Recording;
            textAINSampling.Value = (int)AI.SampleRate;
            textAINFilter.Value = (int)AI.Filter;
        }

        private void SaveMODBUS(int i)
        {
            ZalroVik.TModbusAnalog AI = TDevMan.Param.ModbusAnalog[i];

            // As in SaveAIN, the approval check runs before any field is written, and a refusal
            // leaves the Modbus channel unchanged.
            if (!SampleRateWarning(AI.Recording, AI.SampleRate)) return;
            
            AI.Name = textMDBName.Text;
            AI.Description = textMDBDesc.Text;
            AI.ModConType = (ZalroVik.TModbusConnectionType)textMDBConnection.Value;
            // Numeric controls are cast to int for these Modbus integer fields.
            AI.Timeout = (int)textMDBTimeOut.NumValue;
            AI.DeviceAddress = (int)textMDBDeviceAddress.NumValue;
            AI.IP = textMDBIPAddress.IP;
            AI.RegAddress = (int)textMDBRegAddress.NumValue;
            AI.Function = (ZalroVik.TFunctionCode)textMDBFunction.Value;
            AI.RegCount = (int)textMDBRegCount.NumValue;
            AI.RegIndex = (int)textMDBRegIndex.NumValue;
            AI.RegType = (ZalroVik.TRegisterType)textMDBRegType.Value;

            AI.DP = textMDBDP.Value;
            AI.Zero = textMDBFaultValue.NumValue;
            AI.Unit = textMDBUnit.Text;

            // The alarm array elements are passed by ref, so SaveAlarm1 and SaveAlarm2 write
            // straight into the stored Modbus alarm entries.
            SaveAlarm1(ref TDevMan.Param.ModbusAlarm1[i], true);
            SaveAlarm2(ref TDevMan.Param.ModbusAlarm2[i], true);

            ZalroVik.TTOTParam TOT = TDevMan.Param.ModbusTOT[i];

            TOT.Name = textAINTOTName.Text;
            TOT.Enable = (ZalroVik.TOnOff)textAINTOTEnable.Value;
            TOT.Period = (ZalroVik.TTOTPeriod)textAINTOTPeriod.Value;
            TOT.CutOff = textAINTOTCutoff.NumValue;
            TOT.Unit = textAINTOTUnit.Text;
            TOT.LogSource = textAINTOTLogSource.Source;
            TOT.ResetSource = textAINTOTResetSource.Source;

            // Recording and sample rate are written last, after the approval that was given at the
            // start of the method.
            AI.Recording = (ZalroVik.TOnOff)textAINRecording.Value;
            AI.SampleRate = (ZalroVik.TSampleRate)textAINSampling.Value;
            AI.Filter = (ZalroVik.TFilterStyle)textAINFilter.Value;
        }
        #endregion            
    }
}
