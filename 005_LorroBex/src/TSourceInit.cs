using ZalroVik;

namespace LorroBex
{
    /// <summary>
    /// Builds the source registry (TSourceManager.SourceGroups) from the device parameters: one
    /// group per card function of each slot, and the math, Modbus, PID, profile and real-time
    /// sources on slot 0. The groups hold the parameter objects themselves, so the sources
    /// calculate into the registry.
    /// </summary>
    public class TSourceInit
    {
        /// <summary>
        /// Stores each group at [type, slot]; a later Add with the same type and slot replaces the
        /// earlier group.
        /// </summary>
        private static void Add(TSourceGroup[,] SG, TSourceType Type, int Slot, string Name, TSource[] Sources, int CC,
            TDAType DA, TIOType IO, TRecordStatus Rec, TLogStatus Log)
        {
            TSourceGroup G = new TSourceGroup(Name);
            G.Sources = Sources;
            G.CC = CC;
            G.Type = Type;
            G.Slot = Slot;
            G.DAType = DA;
            G.IOType = IO;
            G.Recordable = Rec;
            G.Logable = Log;
            SG[(int)Type, Slot] = G;
        }

        /// <summary>
        /// Analog groups are recordable and may log on any event.
        /// </summary>
        private static void AddAnalog(TSourceGroup[,] SG, TSourceType Type, int Slot, string Name, TSource[] Sources, int CC, TIOType IO)
        {
            Add(SG, Type, Slot, Name, Sources, CC, TDAType.srcANALOG, IO, TRecordStatus.recYES, TLogStatus.recANY);
        }

        /// <summary>
        /// Digital groups are not recordable here; Log picks the event class they are logged under.
        /// </summary>
        private static void AddDigital(TSourceGroup[,] SG, TSourceType Type, int Slot, string Name, TSource[] Sources, int CC, TIOType IO, TLogStatus Log)
        {
            Add(SG, Type, Slot, Name, Sources, CC, TDAType.srcDIGITAL, IO, TRecordStatus.recNO, Log);
        }

        /// <summary>
        /// Totalizer groups are inputs, are not recordable, and are logged as totals.
        /// </summary>
        private static void AddTotal(TSourceGroup[,] SG, TSourceType Type, int Slot, string Name, TSource[] Sources, int CC)
        {
            Add(SG, Type, Slot, Name, Sources, CC, TDAType.srcTOTAL, TIOType.srcINPUT, TRecordStatus.recNO, TLogStatus.recTotal);
        }

        /// <summary>
        /// The groups of one slot, after its card type; an empty slot has none.
        /// </summary>
        private static void AddSlot(TSourceGroup[,] SG, TSlot S, int k)
        {
            string N = TUtils.Lang("KART ", "SLOT ") + (k + 1) + " ";
            switch (S.Type)
            {
                case TSlotType.cAIN:
                    // The AIN card's channel count comes from S.CC, not from the array length as
                    // with the other cards.
                    AddAnalog(SG, TSourceType.srcAIN, k, N + "AIN", S.AIN, S.CC, TIOType.srcINPUT);
                    AddDigital(SG, TSourceType.srcAINALARMA, k, N + "AIN ALARM 1", S.AINAlarm1, S.CC, TIOType.srcINPUT, TLogStatus.recAlarm);
                    AddDigital(SG, TSourceType.srcAINALARMB, k, N + "AIN ALARM 2", S.AINAlarm2, S.CC, TIOType.srcINPUT, TLogStatus.recAlarm);
                    AddDigital(SG, TSourceType.srcAINFAULT, k, N + "AIN FAULT", S.AINFault, S.CC, TIOType.srcINPUT, TLogStatus.recAlarm);
                    AddTotal(SG, TSourceType.srcAINTOT, k, N + "AIN TOT", S.AINTOT, S.CC);
                    break;
                case TSlotType.cAINS:
                    AddAnalog(SG, TSourceType.srcAINS, k, N + "AIN8", S.AINS, S.AINS.Length, TIOType.srcINPUT);
                    AddDigital(SG, TSourceType.srcAINSALARMA, k, N + "AIN8 ALARM 1", S.AINSAlarm1, S.AINS.Length, TIOType.srcINPUT, TLogStatus.recAlarm);
                    AddDigital(SG, TSourceType.srcAINSALARMB, k, N + "AIN8 ALARM 2", S.AINSAlarm2, S.AINS.Length, TIOType.srcINPUT, TLogStatus.recAlarm);
                    AddDigital(SG, TSourceType.srcAINSFAULT, k, N + "AIN8 FAULT", S.AINSFault, S.AINS.Length, TIOType.srcINPUT, TLogStatus.recAlarm);
                    AddTotal(SG, TSourceType.srcAINSTOT, k, N + "AIN8 TOT", S.AINSTOT, S.AINS.Length);
                    break;
                case TSlotType.cRELAY:
                    AddDigital(SG, TSourceType.srcRELAY, k, N + "RELAY", S.Relay, S.Relay.Length, TIOType.srcOUTPUT, TLogStatus.recDigital);
                    break;
                case TSlotType.cDOUT:
                    AddDigital(SG, TSourceType.srcDOUT, k, N + "DOUT", S.DOUT, S.DOUT.Length, TIOType.srcOUTPUT, TLogStatus.recDigital);
                    break;
                case TSlotType.cDIN:
                case TSlotType.cDINV2:
                    AddDigital(SG, TSourceType.srcDIN, k, N + "DIN", S.DIN, S.DIN.Length, TIOType.srcINPUT, TLogStatus.recDigital);
                    // AddDigital always sets recNO, so DIN groups are made recordable afterwards;
                    // they are the only digital groups that are.
                    SG[(int)TSourceType.srcDIN, k].Recordable = TRecordStatus.recYES;
                    break;
                case TSlotType.cINOUT:
                    // The input/output card always counts 8 inputs and 8 outputs, whatever the
                    // array lengths are.
                    AddDigital(SG, TSourceType.srcDIN, k, N + "DIN", S.DIN, 8, TIOType.srcINPUT, TLogStatus.recDigital);
                    SG[(int)TSourceType.srcDIN, k].Recordable = TRecordStatus.recYES;
                    AddDigital(SG, TSourceType.srcDOUT, k, N + "DOUT", S.DOUT, 8, TIOType.srcOUTPUT, TLogStatus.recDigital);
                    break;
                case TSlotType.cAOUT:
                    AddAnalog(SG, TSourceType.srcAOUT, k, N + "AOUT", S.AOUT, S.AOUT.Length, TIOType.srcOUTPUT);
                    AddDigital(SG, TSourceType.srcAOUTFAULT, k, N + "AOUT FAULT", S.AOUTFault, S.AOUTFault.Length, TIOType.srcOUTPUT, TLogStatus.recAlarm);
                    AddDigital(SG, TSourceType.srcAOUTRELAY, k, N + "AOUT RELAY", S.AOUTRelay, S.AOUTRelay.Length, TIOType.srcOUTPUT, TLogStatus.recDigital);
                    break;
            }
        }

        public static void AssignSourceGroups()
        {
            TParam P = TDevMan.Param;
            TSourceGroup[,] SG = null;
            // The registry is sized by the number of slots, so every slot index k has a place for
            // each source type.
            TSourceManager.CreateSourceGroups(ref SG, P.Slot.Length);
            for (int k = 0; k < P.Slot.Length; k++)
                AddSlot(SG, P.Slot[k], k);

            // Device-wide sources all sit on slot 0; their own source types keep them apart from
            // the groups of the card in slot 0.
            AddDigital(SG, TSourceType.srcREALTIME, 0, TUtils.Lang("ZAMAN", "REAL TIME"), P.RTCSources, P.RTCSources.Length, TIOType.srcINPUT, TLogStatus.recDigital);
            AddAnalog(SG, TSourceType.srcMATHANALOG, 0, TUtils.Lang("MATEMATİK ANALOG", "MATH ANALOG"), P.MathAnalog, P.MathAnalog.Length, TIOType.srcINPUT);
            AddDigital(SG, TSourceType.srcMATHANALOGALARMA, 0, TUtils.Lang("MATEMATİK ALARM 1", "MATH ALARM 1"), P.MathAlarm1, P.MathAlarm1.Length, TIOType.srcINPUT, TLogStatus.recAlarm);
            AddDigital(SG, TSourceType.srcMATHANALOGALARMB, 0, TUtils.Lang("MATEMATİK ALARM 2", "MATH ALARM 2"), P.MathAlarm2, P.MathAlarm2.Length, TIOType.srcINPUT, TLogStatus.recAlarm);
            AddDigital(SG, TSourceType.srcMATHANALOGFAULT, 0, TUtils.Lang("MATEMATİK ANALOG HATA", "MATH ANALOG FAULT"), P.MathAnalogFault, P.MathAnalogFault.Length, TIOType.srcINPUT, TLogStatus.recAlarm);
            AddTotal(SG, TSourceType.srcMATHTOT, 0, TUtils.Lang("MATEMATİK TOPLAYICI", "MATH TOT"), P.MathTOT, P.MathTOT.Length);
            AddDigital(SG, TSourceType.srcMATHDIGITAL, 0, TUtils.Lang("MATEMATİK DİJİTAL", "MATH DIGITAL"), P.MathDigital, P.MathDigital.Length, TIOType.srcINPUT, TLogStatus.recDigital);
            AddDigital(SG, TSourceType.srcMATHDIGITALFAULT, 0, TUtils.Lang("MATEMATİK DİJİTAL HATA", "MATH DIGITAL FAULT"), P.MathDigitalFault, P.MathDigitalFault.Length, TIOType.srcINPUT, TLogStatus.recAlarm);
            AddAnalog(SG, TSourceType.srcMODBUSANALOG, 0, "MODBUS", P.ModbusAnalog, P.ModbusAnalog.Length, TIOType.srcINPUT);
            AddDigital(SG, TSourceType.srcMODBUSANALOGALARMA, 0, "MODBUS ALARM 1", P.ModbusAlarm1, P.ModbusAlarm1.Length, TIOType.srcINPUT, TLogStatus.recAlarm);
            AddDigital(SG, TSourceType.srcMODBUSANALOGALARMB, 0, "MODBUS ALARM 2", P.ModbusAlarm2, P.ModbusAlarm2.Length, TIOType.srcINPUT, TLogStatus.recAlarm);
            AddDigital(SG, TSourceType.srcMODBUSANALOGFAULT, 0, TUtils.Lang("MODBUS HATA", "MODBUS FAULT"), P.ModbusAnalogFault, P.ModbusAnalogFault.Length, TIOType.srcINPUT, TLogStatus.recAlarm);
            AddTotal(SG, TSourceType.srcMODBUSTOT, 0, TUtils.Lang("MODBUS TOPLAYICI", "MODBUS TOT"), P.ModbusTOT, P.ModbusTOT.Length);
            AddAnalog(SG, TSourceType.srcPID, 0, "PID", P.PID, P.PID.Length, TIOType.srcOUTPUT);
            AddAnalog(SG, TSourceType.srcPROFILE, 0, TUtils.Lang("PROFİL", "PROFILE"), P.Profile, P.Profile.Length, TIOType.srcOUTPUT);

            // Buffers are created only after every group is in place.
            TSourceManager.CreateBuffers(ref SG);
            TSourceManager.MAX_SLOT = P.Slot.Length;
            // Initialized is set only after the groups, buffers and MAX_SLOT are assigned.
            TSourceManager.SourceGroups = SG;
            TSourceManager.Initialized = true;
        }

        /// <summary>
        /// Takes the device values that the registry reports (tag, type, configuration date,
        /// version, model, status) and the language from the parameters, after they are loaded
        /// or saved.
        /// </summary>
        public static void AssignValues()
        {
            TParam P = TDevMan.Param;
            TSourceManager.DeviceTag = P.DeviceTag;
            TSourceManager.DeviceType = P.DeviceType;
            TSourceManager.ConfigurationDate = P.ConfigurationDate;
            // Version and model number come from the program and the device, not from the
            // parameters.
            TSourceManager.Version = GCNF.IntEmbeddedVersion;
            TSourceManager.ModelNumber = TDevMan.getModelNumber();
            TSourceManager.DeviceStatus = TDevMan.DeviceStatus;
            // The language from the parameters also sets the language of the ZalroVik utilities,
            // including TUtils.Lang.
            ZalroVik.TUtils.UtilsLang = P.Lang;
        }
    }
}
