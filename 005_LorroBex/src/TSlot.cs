/*
 * Models one I/O card slot. It owns fixed-size arrays of channel source objects, and each one is
 * tagged with its source type, slot number and channel index. CreateSlot, which both constructors
 * run, allocates those arrays and then calls Default and Init, so those two methods assume the
 * arrays already exist. For polling, FindSlotMessage fills a TModbusMessage according to the
 * slot's Type. TakeData then reads the answered message back into channel values and communication
 * flags while holding TDevMan.locker. Output frames carry bit masks built by the Find* helpers,
 * which substitute test values when the simulation fields are set.
 */
using System;
using System.Windows.Forms;

namespace LorroBex
{
    /// <summary>
    /// Every channel array has a length fixed by CreateSlot: 6 relays, 16 DIN, 16 DOUT, 6 AIN with
    /// their alarm, fault and TOT companions, 8 AINS with theirs, and 4 AOUT with 4 fault and 4
    /// relay sources. Default, Init and the Find* helpers use the same literal bounds, so changing
    /// a count means changing every loop that walks that array.
    /// </summary>
    public class TSlot
    {
        /// <summary>
        /// Number of AIN channels polled and decoded. FindSlotMessage sizes the read request from
        /// it, and TakeData's AIN branch loops only while i &lt; CC, so channels at or above CC
        /// keep their previous values. Default sets it to 3.
        /// </summary>
        public int CC;
        public TRelaySource[] Relay;
        public TAINSource[] AIN;
        public ZalroVik.TAlarmSource[] AINAlarm1;
        public ZalroVik.TAlarmSource[] AINAlarm2;
        public TAINFaultSource[] AINFault;
        /// <summary>
        /// Each TOT entry carries two source tags: its own srcAINTOT tag and, in AINSrc, the srcAIN
        /// tag of the channel with the same index.
        /// </summary>
        public ZalroVik.TTOTParam[] AINTOT;
        /// <summary>
        /// AINS has the same companion layout as AIN but 8 entries, and it is filled from one
        /// 9-register read in which all eight channels share a single Kanal5 value.
        /// </summary>
        public TAINSource[] AINS;
        public ZalroVik.TAlarmSource[] AINSAlarm1;
        public ZalroVik.TAlarmSource[] AINSAlarm2;
        public TAINFaultSource[] AINSFault;
        public ZalroVik.TTOTParam[] AINSTOT;
        public TDINSource[] DIN;
        public TDOUTSource[] DOUT;
        public TAOUTSource[] AOUT;
        public ZalroVik.TDigitalSource[] AOUTFault;
        public TRelaySource[] AOUTRelay;
        /// <summary>
        /// Written into every channel's Src tag by CreateSlot and by Init's AIN growth step.
        /// Assigning it afterwards does not retag channels that already exist.
        /// </summary>
        public int SlotNo;
        /// <summary>
        /// Selects the branch taken by FindSlotMessage, TakeData and both label methods. Default
        /// resets it to cEMPTY; for that type FindSlotMessage adds nothing after M.Init() and
        /// TakeData changes nothing.
        /// </summary>
        public TSlotType Type;

        // Simülasyon
        public bool OnTest;
        /// <summary>
        /// A negative value means no analog output is under test. Otherwise TestChannel % 4 picks
        /// the channel. FindAOutType clears that channel's type bit for values 0–3 and sets it for
        /// values of 4 and above, and FindSlotMessage sends that channel's CalValue instead of
        /// Out(). Init does not reset this field.
        /// </summary>
        public Int32 TestChannel;
        /// <summary>
        /// Raw mask that FindRelayOut and FindDOut return in place of the computed mask while
        /// OnTest is true. Init clears both OnTest and this value.
        /// </summary>
        public Int16 TestValue;

        // AOUT Version
        public int Version;

        /// <summary>
        /// SlotNo still holds the int default 0 at this point, so the parameterless form builds a
        /// slot numbered 0.
        /// </summary>
        public TSlot()
        {
            CreateSlot(SlotNo);
        }

        /// <summary>
        /// Resets configuration: CC to 3, Type to cEMPTY, and each channel through its own Default.
        /// It indexes every array, so CreateSlot must have allocated them first. SlotNo, Version,
        /// TestChannel and the simulation flags are left unchanged.
        /// </summary>
        public void Default()
        {
            CC = 3;
            Type = TSlotType.cEMPTY;

            for (int i = 0; i < 6; i++)
            {
                Relay[i].Default();
            }

            for (int i = 0; i < 16; i++)
            {
                DIN[i].Default();
            }

            for (int i = 0; i < 16; i++)
            {
                DOUT[i].Default();
            }

            // Unlike Init, this method does not grow AIN, so AIN arrays holding fewer than 6
            // entries must go through Init before Default reaches this loop.
            for (int i = 0; i < 6; i++)
            {
                AIN[i].Default();
                AINAlarm1[i].Default();
                AINAlarm2[i].Default();
                AINFault[i].Default();
                AINTOT[i].Default();
            }

            for (int i = 0; i < 8; i++)
            {
                AINS[i].Default();
                AINSAlarm1[i].Default();
                AINSAlarm2[i].Default();
                AINSFault[i].Default();
                AINSTOT[i].Default();
            }

            for (int i = 0; i < 4; i++)
            {
                AOUT[i].Default();
                AOUTFault[i].Default();
            }

            for (int i = 0; i < 4; i++)
            {
                AOUTRelay[i].Default();
            }
        }
 
        /// <summary>
        /// Resets runtime state rather than configuration: it clears OnTest and TestValue and calls
        /// Init on every channel. Before the AIN loops it first extends AIN groups shorter than 6
        /// entries, so those loops, and any later Default, find 6 entries.
        /// </summary>
        public void Init()
        {
            OnTest = false;
            TestValue = 0;

            for (int i = 0; i < 6; i++)
            {
                Relay[i].Init();
            }

            for (int i = 0; i < 16; i++)
            {
                DIN[i].Init();
            }

            for (int i = 0; i < 16; i++)
            {
                DOUT[i].Init();
            }

            for (int i = 0; i < 8; i++)
            {
                AINS[i].Init();
                AINSAlarm1[i].Init();
                AINSAlarm2[i].Init();
                AINSFault[i].Init();
                AINSTOT[i].Init();
            }

            for (int i = 0; i < 4; i++)
            {
                AOUTRelay[i].Init();
            }

            // Array.Resize keeps the existing entries and leaves the new tail null, so the loop
            // below builds those entries the same way CreateSlot does. For example, with
            // AIN.Length 4, k runs over 4 and 5 only. Only AIN's length is checked, and all five
            // arrays are resized to 6.
            if (AIN.Length < 6)
            {
                int i = AIN.Length;
                Array.Resize(ref AIN, 6);
                Array.Resize(ref AINFault, 6);
                Array.Resize(ref AINAlarm1, 6);
                Array.Resize(ref AINAlarm2, 6);
                Array.Resize(ref AINTOT, 6);
                for (int k = i; k < 6; k++)
                {
                    AIN[k] = new TAINSource();
                    AIN[k].Src.Set(ZalroVik.TSourceType.srcAIN, SlotNo, k);

                    AINFault[k] = new TAINFaultSource();
                    AINFault[k].Src.Set(ZalroVik.TSourceType.srcAINFAULT, SlotNo, k);

                    AINAlarm1[k] = new ZalroVik.TAlarmSource();
                    AINAlarm1[k].Src.Set(ZalroVik.TSourceType.srcAINALARMA, SlotNo, k);

                    AINAlarm2[k] = new ZalroVik.TAlarmSource();
                    AINAlarm2[k].Src.Set(ZalroVik.TSourceType.srcAINALARMB, SlotNo, k);

                    AINTOT[k] = new ZalroVik.TTOTParam();
                    AINTOT[k].Src.Set(ZalroVik.TSourceType.srcAINTOT, SlotNo, k);
                    AINTOT[k].AINSrc.Set(ZalroVik.TSourceType.srcAIN, SlotNo, k);

                    // New entries get defaults and then Init here; the loop after this block calls
                    // Init on them a second time, together with the older entries.
                    AIN[k].Default();
                    AINFault[k].Default();
                    AINAlarm1[k].Default();
                    AINAlarm2[k].Default();
                    AINTOT[k].Default();

                    AIN[k].Init();
                    AINFault[k].Init();
                    AINAlarm1[k].Init();
                    AINAlarm2[k].Init();
                    AINTOT[k].Init();
                }
            }

            for (int i = 0; i < 6; i++)
            {
                AIN[i].Init();
                AINAlarm1[i].Init();
                AINAlarm2[i].Init();
                AINFault[i].Init();
                AINTOT[i].Init();
            }

            for (int i = 0; i < 4; i++)
            {
                AOUT[i].Init();
                AOUTFault[i].Init();
            }
        }

        public TSlot(int S)
        {
            CreateSlot(S);
        }

        /// <summary>
        /// Sets SlotNo, allocates each array at its fixed length, creates every entry and tags its
        /// Src with a source type, S and the channel index. It then runs Default and then Init.
        /// Calling it again replaces every array with new objects.
        /// </summary>
        public void CreateSlot(int S)
        {
            SlotNo = S;
            Relay = new TRelaySource[6];
            for (int i = 0; i < 6; i++)
            {
                Relay[i] = new TRelaySource();
                Relay[i].Src.Set(ZalroVik.TSourceType.srcRELAY, SlotNo, i);
            }

            DIN = new TDINSource[16];
            for (int i = 0; i < 16; i++)
            {
                DIN[i] = new TDINSource();
                DIN[i].Src.Set(ZalroVik.TSourceType.srcDIN, SlotNo, i);
            }

            DOUT = new TDOUTSource[16];
            for (int i = 0; i < 16; i++)
            {
                DOUT[i] = new TDOUTSource();
                DOUT[i].Src.Set(ZalroVik.TSourceType.srcDOUT, SlotNo, i);
            }

            AIN = new TAINSource[6];
            for (int i = 0; i < 6; i++)
            {
                AIN[i] = new TAINSource();
                AIN[i].Src.Set(ZalroVik.TSourceType.srcAIN, SlotNo, i);
            }

            AINAlarm1 = new ZalroVik.TAlarmSource[6];
            for (int i = 0; i < 6; i++)
            {
                AINAlarm1[i] = new ZalroVik.TAlarmSource();
                AINAlarm1[i].Src.Set(ZalroVik.TSourceType.srcAINALARMA, SlotNo, i);
            }

            AINAlarm2 = new ZalroVik.TAlarmSource[6];
            for (int i = 0; i < 6; i++)
            {
                AINAlarm2[i] = new ZalroVik.TAlarmSource();
                AINAlarm2[i].Src.Set(ZalroVik.TSourceType.srcAINALARMB, SlotNo, i);
            }

            AINFault = new TAINFaultSource[6];
            for (int i = 0; i < 6; i++)
            {
                AINFault[i] = new TAINFaultSource();
                AINFault[i].Src.Set(ZalroVik.TSourceType.srcAINFAULT, SlotNo, i);
            }

            AINTOT = new ZalroVik.TTOTParam[6];
            for (int i = 0; i < 6; i++)
            {
                AINTOT[i] = new ZalroVik.TTOTParam();
                AINTOT[i].Src.Set(ZalroVik.TSourceType.srcAINTOT, SlotNo, i);
                AINTOT[i].AINSrc.Set(ZalroVik.TSourceType.srcAIN, SlotNo, i);
            }

            AINS = new TAINSource[8];
            for (int i = 0; i < 8; i++)
            {
                AINS[i] = new TAINSource();
                AINS[i].Src.Set(ZalroVik.TSourceType.srcAINS, SlotNo, i);
            }

            AINSAlarm1 = new ZalroVik.TAlarmSource[8];
            for (int i = 0; i < 8; i++)
            {
                AINSAlarm1[i] = new ZalroVik.TAlarmSource();
                AINSAlarm1[i].Src.Set(ZalroVik.TSourceType.srcAINSALARMA, SlotNo, i);
            }

            AINSAlarm2 = new ZalroVik.TAlarmSource[8];
            for (int i = 0; i < 8; i++)
            {
                AINSAlarm2[i] = new ZalroVik.TAlarmSource();
                AINSAlarm2[i].Src.Set(ZalroVik.TSourceType.srcAINSALARMB, SlotNo, i);
            }

            AINSFault = new TAINFaultSource[8];
            for (int i = 0; i < 8; i++)
            {
                AINSFault[i] = new TAINFaultSource();
                AINSFault[i].Src.Set(ZalroVik.TSourceType.srcAINSFAULT, SlotNo, i);
            }

            AINSTOT = new ZalroVik.TTOTParam[8];
            for (int i = 0; i < 8; i++)
            {
                AINSTOT[i] = new ZalroVik.TTOTParam();
                AINSTOT[i].Src.Set(ZalroVik.TSourceType.srcAINSTOT, SlotNo, i);
                AINSTOT[i].AINSrc.Set(ZalroVik.TSourceType.srcAINS, SlotNo, i);
            }

            // AOUT and AOUTFault are filled in the same loop, so index i in each refers to the
            // same output.
            AOUT = new TAOUTSource[4];
            AOUTFault = new ZalroVik.TDigitalSource[4];
            for (int i = 0; i < 4; i++)
            {
                AOUT[i] = new TAOUTSource();
                AOUT[i].Src.Set(ZalroVik.TSourceType.srcAOUT, SlotNo, i);

                AOUTFault[i] = new ZalroVik.TDigitalSource();
                AOUTFault[i].Src.Set(ZalroVik.TSourceType.srcAOUTFAULT, SlotNo, i);
            }

            AOUTRelay = new TRelaySource[4];
            for (int i = 0; i < 4; i++)
            {
                AOUTRelay[i] = new TRelaySource();
                AOUTRelay[i].Src.Set(ZalroVik.TSourceType.srcAOUTRELAY, SlotNo, i);
            }

            // Both calls index every array without null checks, so they can only run once all
            // arrays above have been filled.
            Default();
            Init();
        }

        /// <summary>
        /// Packs the 16 digital inputs into one mask, with bit i set when DIN[i].GetPV() is above
        /// zero. For example, inputs 0 and 3 on give 1 + 8 = 9. The int mask is returned as a
        /// float.
        /// </summary>
        public float FindDINPV()
        {
            int Bits = 0;
            for(int i=0; i<16; i++)
            {
                if (DIN[i].GetPV() > 0)
                {
                    Bits += (int)Math.Pow(2, i);
                }
            }
            return Bits;
        }

        /// <summary>
        /// Returns the relay command word written by the relay frame. Bits 0–5 follow
        /// Relay[0..5].GetPV() &gt; 0, so relays 1 and 2 on give 2 + 4 = 6. While OnTest is true
        /// the relays are ignored and TestValue is returned unchanged.
        /// </summary>
        public Int16 FindRelayOut()
        {
            if (!OnTest)
            {
                int Bits = 0;
                for (int i = 0; i < 6; i++)
                {
                    if (Relay[i].GetPV() > 0)
                    {
                        Bits += (int)Math.Pow(2, i);
                    }
                }
                return (Int16)Bits;
            }
            else
            {
                return (Int16)TestValue;
            }
        }

        /// <summary>
        /// Sets bit i when AOUT[i].Type is outVoltage, then applies the test override. For example,
        /// channels 0 and 2 on voltage give 5. TestChannel 2 makes Mask 4 and clears that bit,
        /// giving 1. TestChannel 6 also maps to channel 2, but it sets the bit again, giving 5.
        /// </summary>
        public Int16 FindAOutType()
        {
            int Bits = 0;
            for (int i = 0; i < 4; i++)
            {
                if (AOUT[i].Type == TAOUTType.outVoltage)
                {
                    Bits += (int)Math.Pow(2, i);
                }
            }
            if (TestChannel < 0)
            {
                return (Int16)Bits;
            }
            else
            {
                Int16 Mask = (Int16)Math.Pow(2, TestChannel % 4);
                Bits = Bits & ~Mask;
                if (TestChannel >= 4)
                    Bits = Bits | Mask;
                return (Int16)Bits;
            }
        }


        

        /// <summary>
        /// Same scheme as FindRelayOut over the 16 DOUT channels: a mask from DOUT[i].GetPV() &gt;
        /// 0, or TestValue while OnTest is true. The INOUT and DOUT frames send this value.
        /// </summary>
        public Int16 FindDOut()
        {
            if (!OnTest)
            {
                int Bits = 0;
                for (int i = 0; i < 16; i++)
                {
                    if (DOUT[i].GetPV() > 0)
                    {
                        Bits += (int)Math.Pow(2, i);
                    }
                }
                return (Int16)Bits;
            }
            else
            {
                return (Int16)TestValue;
            }
        }

        /// <summary>
        /// Short label for Type, passed to TUtils.Lang as a Turkish and an English form. Any Type
        /// value not listed yields an empty string.
        /// </summary>
        public string SlotTypeString()
        {
            switch (Type)
            {
                case TSlotType.cEMPTY:
                    return TUtils.Lang("Boş", "Empty");
                case TSlotType.cAIN:
                    return TUtils.Lang("AIN", "AIN");
                case TSlotType.cRELAY:
                    return TUtils.Lang("RÖLE", "RELAY");
                case TSlotType.cDINV2:
                    return TUtils.Lang("DINV2", "DINV2");
                case TSlotType.cINOUT:
                    return TUtils.Lang("IN8OUT8", "IN8OUT8");
                case TSlotType.cDIN:
                    return TUtils.Lang("DIN", "DIN");
                case TSlotType.cDOUT:
                    return TUtils.Lang("DOUT", "DOUT");
                case TSlotType.cAINS:
                    return TUtils.Lang("AIN8IN", "AIN8IN");
                case TSlotType.cAOUT:
                    return TUtils.Lang("AOUT4R4", "AOUT4R4");
                case TSlotType.cUNKNOWN:
                    return TUtils.Lang("Bilinmeyen Kart", "Unknown Card");
                default:
                    return "";
            }
        }

        /// <summary>
        /// Longer label built on the same TUtils.Lang pattern; cAINS maps to "?" in both forms.
        /// </summary>
        public string SlotLongTypeString()
        {
            switch (Type)
            {
                case TSlotType.cEMPTY:
                    return TUtils.Lang("Boş", "Empty");
                case TSlotType.cAIN:
                    return TUtils.Lang("ANALOG GİRİŞ", "ANALOG INPUT");
                case TSlotType.cRELAY:
                    return TUtils.Lang("RÖLE ÇIKIŞ", "RELAY OUTPUT");
                case TSlotType.cDIN:
                    return TUtils.Lang("SAYISAL GİRİŞ", "DIGITAL INPUT");
                case TSlotType.cINOUT:
                    return TUtils.Lang("SAYISAL GİRİŞ/ÇIKIŞ", "DIGITAL INPUT/OUTPUT");
                case TSlotType.cDINV2:
                    return TUtils.Lang("SAYISAL GİRİŞ V2", "DIGITAL INPUT V2");
                case TSlotType.cDOUT:
                    return TUtils.Lang("SAYISAL ÇIKIŞ", "DIGITAL OUTPUT");
                case TSlotType.cAINS:
                    return TUtils.Lang("?", "?");
                case TSlotType.cAOUT:
                    return TUtils.Lang("ANALOG ÇIKIŞ", "ANALOG OUTPUT");
                case TSlotType.cUNKNOWN:
                    return TUtils.Lang("Bilinmeyen Kart", "Unknown Card");
                default:
                    return "";
            }
        }

        /// <summary>
        /// M.Init() runs first, and a Type with no case, such as cEMPTY or cUNKNOWN, gets nothing
        /// more added. Type, Version, TestChannel and the Find* masks come from this instance. CC
        /// and the relay and AOUT sources are read from TDevMan.Param.Slot[S], so S is expected to
        /// be this slot's index there.
        /// </summary>
        public void FindSlotMessage(ZalroVik.TModbusMessage M, Int32 S)
        {
            M.Init();
            Byte ID = TDevMan.SlotAddress(S);
            switch (Type)
            {
                // Function 0x03 read starting at register 4 + CC, count CC * 4. Each channel takes
                // four registers, matching TakeData's i * 4 offsets. For example, CC 3 reads 12
                // registers starting at 7.
                case TSlotType.cAIN:
                    {
                        M.Add(ID);
                        M.Add(0x03);
                        M.AddShort((Int16)(4 + TDevMan.Param.Slot[S].CC));
                        M.AddShort((Int16)(TDevMan.Param.Slot[S].CC * 4));
                        M.TRY_COUNT = 1;
                        M.EstimatedResponseTime = 50;
                    } break;
                // Reads 9 registers starting at 90: one shared register, then one register per
                // AINS channel, in the order TakeData decodes them.
                case TSlotType.cAINS:
                    {
                        M.Add(ID);
                        M.Add(0x03);
                        M.AddShort((Int16)(90));
                        M.AddShort((Int16)(9));
                        M.TRY_COUNT = 1;
                        M.EstimatedResponseTime = 50;
                    } break;
                // Function 0x10 writes 13 registers starting at 61, with byte count 26 (13 * 2).
                // The data is the relay mask word, then six PWM cycle words, then six PWM duty
                // words, in relay order. Adding a word means changing both the register count and
                // the byte count.
                case TSlotType.cRELAY:
                    {
                        M.Add(ID);
                        M.Add(0x10);
                        M.AddShort((Int16)(60 + 1));
                        M.AddShort((Int16)(12 + 1));
                        M.Add((Byte)(26));
                        M.AddShort(FindRelayOut());
                        for (int i = 0; i < 6; i++)
                        {
                            TRelaySource R = TDevMan.Param.Slot[S].Relay[i];
                            M.AddShort(R.PWMCycle());
                        }
                        for (int i = 0; i < 6; i++)
                        {
                            TRelaySource R = TDevMan.Param.Slot[S].Relay[i];
                            M.AddShort(R.PWMDuty());
                        }
                        M.TRY_COUNT = 1;
                        M.EstimatedResponseTime = 50;
                    } break;
                case TSlotType.cAOUT:
                    {
                        // Version 0 uses function 0x10 to write 5 registers starting at 10, byte
                        // count 10: the type word, then four output values.
                        if (Version == 0)
                        {
                            M.Add(ID);
                            M.Add(0x10);
                            M.AddShort(10);
                            M.AddShort(5);
                            M.Add(10);
                            M.AddShort(FindAOutType());
                            for (int i = 0; i < 4; i++)
                            {
                                TAOUTSource Source = TDevMan.Param.Slot[S].AOUT[i];
                                // The channel chosen by TestChannel % 4 sends CalValue; with
                                // TestChannel negative, every channel sends Out().
                                if (TestChannel < 0 || TestChannel % 4 != i)
                                {
                                    M.AddShort(Source.Out());
                                }
                                else
                                {
                                    M.AddShort(Source.CalValue);
                                }
                            }
                        }
                        else
                        {
                            // Any other Version uses function 0x17 (read/write). It reads 1
                            // register at 9 and writes 9 registers starting at 10, byte count 0x12
                            // (18): the type word, four outputs and four fault words.
                            M.Add(ID);
                            M.Add(0x17);
                            M.AddShort(10 - 1);
                            M.AddShort(1);
                            M.AddShort(10);
                            M.AddShort(8 + 1);
                            M.Add(0x12);
                            M.AddShort(FindAOutType());
                            for (int i = 0; i < 4; i++)
                            {
                                TAOUTSource Source = TDevMan.Param.Slot[S].AOUT[i];
                                if (TestChannel < 0 || TestChannel % 4 != i)
                                {
                                    M.AddShort(Source.Out());
                                }
                                else
                                {
                                    M.AddShort(Source.CalValue);
                                }
                            }
                            for (int i = 0; i < 4; i++)
                            {
                                TAOUTSource Source = TDevMan.Param.Slot[S].AOUT[i];
                                M.AddShort(Source.GetFault());
                            }

                        }
                        M.TRY_COUNT = 1;
                        M.EstimatedResponseTime = 50;
                    } break;
                // Function 0x17 reads the input word at 51 and writes the DOUT mask to 61 (1
                // register, 2 bytes) in one exchange. TakeData therefore decodes this reply with
                // the DIN branch.
                case TSlotType.cINOUT:
                    {
                        M.Add(ID);
                        M.Add(0x17);
                        M.AddShort(51);
                        M.AddShort(1);
                        M.AddShort(61);
                        M.AddShort(0 + 1);
                        M.Add(0x02);
                        M.AddShort(FindDOut());
                        M.TRY_COUNT = 1;
                        M.EstimatedResponseTime = 50;
                    } break;
                case TSlotType.cDIN:
                    {
                        M.Add(ID);
                        M.Add(0x03);
                        M.AddShort(51);
                        M.AddShort(1);
                        M.TRY_COUNT = 1;
                        M.EstimatedResponseTime = 50;
                    } break;
                // Reads 9 registers starting at 71: the input bit word, then eight registers
                // carrying the per-input 8-bit counters that the DINV2 branch unpacks.
                case TSlotType.cDINV2:
                    {
                        M.Add(ID);
                        M.Add(0x03);
                        M.AddShort(71);
                        M.AddShort(1 + 8);
                        M.TRY_COUNT = 1;
                        M.EstimatedResponseTime = 50;
                    } break;
                // Function 0x06 writes the DOUT mask to the single register 61.
                case TSlotType.cDOUT:
                    {
                        M.Add(ID);
                        M.Add(0x06);
                        M.AddShort(60 + 1);
                        M.AddShort(FindDOut());
                        M.TRY_COUNT = 1;
                        M.EstimatedResponseTime = 50;
                    } break;
            }
        }

        /// <summary>
        /// Holds TDevMan.locker for the whole update. Each branch follows one rule: a good reply
        /// resets ComSyc to 0 and sets Com. A failed reply increments ComSyc up to 10, and only a
        /// failure with ComSyc already at 10 clears Com. Starting from a success, the 11th
        /// consecutive failure is therefore the first to drop Com.
        /// </summary>
        public void TakeData(ZalroVik.TModbusMessage M)
        {
            lock (TDevMan.locker)
            {
                switch (Type)
                {
                    case TSlotType.cAIN:
                        {
                            if (M.Result == ZalroVik.TModbusResult.mrOK)
                            {
                                // The first three words of each channel go into the B* buffers.
                                // The live Kanal values are copied from them only when the fourth
                                // word is above zero. A zero fourth word counts like a failed poll
                                // for that channel, so the old Kanal values stay while ComSyc
                                // rises.
                                for (int i = 0; i < CC; i++)
                                {
                                    AIN[i].BKanal1 = M.TakeShort(3, i * 4 + 0);
                                    AIN[i].BKanal2 = M.TakeShort(3, i * 4 + 1);
                                    AIN[i].BKanal5 = M.TakeShort(3, i * 4 + 2);
                                    bool Connected = M.TakeShort(3, i * 4 + 3) > 0;
                                    if (Connected)
                                    {
                                        AIN[i].Com = true;
                                        AIN[i].ComSyc = 0;
                                        AIN[i].Kanal1 = AIN[i].BKanal1;
                                        AIN[i].Kanal2 = AIN[i].BKanal2;
                                        AIN[i].Kanal5 = AIN[i].BKanal5;
                                    }
                                    else if (AIN[i].ComSyc < 10)
                                    {
                                        AIN[i].ComSyc++;
                                    }
                                    else
                                    {
                                        AIN[i].Com = false;
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i < CC; i++)
                                {
                                    if (AIN[i].ComSyc < 10)
                                    {
                                        AIN[i].ComSyc++;
                                    }
                                    else
                                    {
                                        AIN[i].Com = false;
                                    }
                                }
                            }
                        } break;
                    case TSlotType.cAINS:
                        {
                            if (M.Result == ZalroVik.TModbusResult.mrOK)
                            {
                                // Word 0 becomes Kanal5 for all eight channels, words 1–8 give
                                // each channel's Kanal1, and Kanal2 is forced to 0. One good reply
                                // marks all eight channels connected.
                                AINS[0].BKanal5 = M.TakeShort(3, 0);
                                for (int i = 0; i < 8; i++)
                                {
                                    AINS[i].BKanal1 = M.TakeShort(3, i + 1);
                                    AINS[i].Com = true;
                                    AINS[i].ComSyc = 0;
                                    AINS[i].Kanal1 = AINS[i].BKanal1;
                                    AINS[i].Kanal2 = 0;
                                    AINS[i].Kanal5 = AINS[0].BKanal5;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < 8; i++)
                                {
                                    if (AINS[i].ComSyc < 10)
                                    {
                                        AINS[i].ComSyc++;
                                    }
                                    else
                                    {
                                        AINS[i].Com = false;
                                    }
                                }
                            }
                        } break;
                    case TSlotType.cDIN:
                    case TSlotType.cINOUT:
                        {
                            // Bit i of word 0 drives DIN[i]. On the failure path, once Com is
                            // cleared, PV is also forced to 0, so a lost card reads as all inputs
                            // off.
                            if (M.Result == ZalroVik.TModbusResult.mrOK)
                            {
                                Int16 Data = M.TakeShort(3, 0);
                                for (int i = 0; i < 16; i++)
                                {
                                    bool B = (Data & (1 << i)) > 0;
                                    DIN[i].SetFaultPVWithErrorMessage(Convert.ToInt32(B));
                                    DIN[i].ComSyc = 0;
                                    DIN[i].Com = true;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < 16; i++)
                                {
                                    if (DIN[i].ComSyc < 10)
                                    {
                                        DIN[i].ComSyc++;
                                    }
                                    else
                                    {
                                        DIN[i].Com = false;
                                        DIN[i].PV = 0;
                                    }
                                }
                            }
                        } break;

                    case TSlotType.cDINV2:
                        {
                            if (M.Result == ZalroVik.TModbusResult.mrOK)
                            {
                                for (int i = 0; i < 16; i++)
                                {
                                    // Swaps each even/odd index pair (0→1, 1→0, 2→3, 3→2, and so
                                    // on), so input 0 takes byte 6 of M.Recieved and input 1 takes
                                    // byte 5.
                                    Int32 ReorderI = ((i >> 1) << 1) + (((i % 2) + 1) % 2);
                                    DIN[i].CountBuffer = M.Recieved[5 + ReorderI];
                                }
                                Int16 Data = M.TakeShort(3, 0);
                                for (int i = 0; i < 16; i++)
                                {
                                    bool NewState = (Data & (1 << i)) > 0;
                                    // Count holds the counter from the previous good reply, or -1
                                    // when there is none. With no baseline, only the new state is
                                    // recorded.
                                    if (DIN[i].Count >= 0)
                                    {
                                        // Counter change modulo 256, which absorbs wraparound:
                                        // Count 254 and CountBuffer 1 give (1 - 254 + 256) % 256 =
                                        // 3. An odd change means an odd number of flips, so the
                                        // expected state is LastLogState inverted.
                                        Int32 Diff = (DIN[i].CountBuffer - DIN[i].Count + 256) % 256;
                                        bool LastState = DIN[i].LastLogState;
                                        if ((Diff % 2) > 0)
                                            LastState = !LastState;
                                        // When the reported state matches the expected one, each
                                        // counted toggle is replayed through
                                        // SetFaultPVWithErrorMessageEx with the new and the
                                        // previous logged state. This passes on every edge since
                                        // the last poll, not just the final state. For example,
                                        // LastLogState false, Diff 3 and NewState true replay
                                        // true, false, true. PV ends at 1 when Diff is above 1 and
                                        // otherwise at NewState; with Diff 0 the loop does
                                        // nothing.
                                        if (NewState == LastState)
                                        {
                                            LastState = DIN[i].LastLogState;
                                            for (int j = 0; j < Diff; j++)
                                            {
                                                LastState = !LastState;
                                                DIN[i].SetFaultPVWithErrorMessageEx(Convert.ToInt32(LastState), Convert.ToInt32(DIN[i].LastLogState));
                                                DIN[i].LastLogState = LastState;
                                            }
                                            if (Diff > 1)
                                                DIN[i].PV = 1;
                                            else
                                                DIN[i].PV = Convert.ToInt32(NewState);
                                        }
                                        else
                                        {
                                            // State and counter disagree, so the edges cannot be
                                            // replayed; only the current state is applied, once.
                                            DIN[i].SetFaultPVWithErrorMessageEx(Convert.ToInt32(NewState), Convert.ToInt32(DIN[i].LastLogState));
                                            DIN[i].LastLogState = NewState;
                                        }
                                    }
                                    else
                                    {
                                        DIN[i].SetFaultPVWithErrorMessageEx(Convert.ToInt32(NewState), Convert.ToInt32(DIN[i].LastLogState));
                                        DIN[i].LastLogState = NewState;
                                    }
                                    DIN[i].ComSyc = 0;
                                    DIN[i].Com = true;
                                }
                                // Counters are committed only after all 16 inputs are processed,
                                // and they become the next poll's baseline.
                                for (int i = 0; i < 16; i++)
                                {
                                    DIN[i].Count = DIN[i].CountBuffer;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < 16; i++)
                                {
                                    if (DIN[i].ComSyc < 10)
                                    {
                                        DIN[i].ComSyc++;
                                    }
                                    else
                                    {
                                        // After the failure limit, the baseline (Count -1) is
                                        // dropped along with Com, PV and LastLogState. The next
                                        // good reply then takes the no-baseline path instead of
                                        // replaying a counter difference.
                                        for (int j = 0; j < 16; j++)
                                        {
                                            DIN[i].Count = -1;
                                        }
                                        DIN[i].Com = false;
                                        DIN[i].PV = 0;
                                        DIN[i].LastLogState = false;
                                    }
                                }
                            }
                        } break;
                        

                    case TSlotType.cAOUT:
                        {
                            if (M.Result == ZalroVik.TModbusResult.mrOK)
                            {
                                // Only Version 1 replies carry the fault word. A Version 0 reply
                                // has none, so its fault bits read clear. Any other successful
                                // reply leaves AOUT fault and Com state as they were.
                                if (Version == 1 || Version == 0)
                                {
                                    Int16 Data = Version == 1 ? M.TakeShort(3, 0) : (Int16)0;
                                    for (int i = 0; i < 4; i++)
                                    {
                                        // Bit i of the fault word sets both AOUTFault[i]'s PV and
                                        // AOUT[i].Fault.
                                        bool B = (Data & (1 << i)) > 0;
                                        AOUTFault[i].SetFaultPVWithErrorMessage(Convert.ToInt32(B));
                                        AOUT[i].Fault = B;
                                        AOUT[i].ComSyc = 0;
                                        AOUT[i].Com = true;
                                    }
                                }
                            }
                            else
                            {
                                // Unlike the input cards, this failure path also reports a fault
                                // once Com drops: AOUTFault's PV is set to 1 and Fault to true.
                                for (int i = 0; i < 4; i++)
                                {
                                    if (AOUT[i].ComSyc < 10)
                                    {
                                        AOUT[i].ComSyc++;
                                    }
                                    else
                                    {
                                        AOUTFault[i].SetFaultPVWithErrorMessage(1);
                                        AOUT[i].Com = false;
                                        AOUT[i].Fault = true;
                                    }
                                }
                            }
                        } break;
                }
            }
        }
    }
}
