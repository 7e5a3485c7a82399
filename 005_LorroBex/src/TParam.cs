/*
 * Holds the whole device configuration as one object: system and panel settings, four I/O slots,
 * real-time sources, 16-entry math and Modbus channel sets, PID, profile and curve data, and
 * global blocks such as security, archive, e-mail and network. The constructor builds every array
 * and tags each element with its source type and index, then runs Default to fill factory values
 * and Init to finish setup. Init also pads PID, Modbus and math arrays that hold fewer than 16
 * entries. Files are read through TFileIO with an XmlSerializer at Param.xml in the run path, and
 * writes happen under TDevMan.lockerParam. The remaining methods send Modbus requests to the slot
 * cards over TDevMan.IntBus: ScanCards identifies each card, reads its calibration registers and
 * sends its input gain settings, and InitCards repeats those steps for slot types already
 * recorded.
 */
using System;
using ZalroVik;
using System.Xml.Serialization;
using EASendMail;
using System.Windows.Forms;
using System.Drawing;

namespace LorroBex
{
    /// <summary>
    /// All state is in public fields. Each array field gets a fixed size in the constructor, and
    /// the loops in Default and Init index by those sizes, so changing a length means changing the
    /// matching loop bounds as well.
    /// </summary>
    public class TParam : MyBlock, MyBlockInterface
    {
        #region ## System Params ##

        public TOnOff passwordProtection;
        public TOnOff serialDiagnostic;
        /// <summary>
        /// Twelve entries, created in the constructor and filled in Default by
        /// TUtils.DefeaultColors, with Color.White passed in.
        /// </summary>
        public int[] ChannelColors;
        public TDrawingOptions DrawingOptions;
        public string Version;
        public TLanguage Lang;
        public string DeviceTag;
        public TDeviceType DeviceType;
        public TSerialParam SerialParam;

        #endregion

        #region ## Panel Params ##

        /// <summary>
        /// Default sets brightness 3, turns the screen saver on and sets its interval to 5.
        /// </summary>
        public int ScreenBrightness;
        public TOnOff ScreenSaverEnabled;
        public int ScreenSaverInterval;
        public TOnOff TimeSync;
        /// <summary>
        /// Default sets a pool host here. Init replaces an empty string with a fixed fallback host.
        /// A null value is left as it is, because the test compares only with String.Empty.
        /// </summary>
        public string TimeServer;
        /// <summary>
        /// Exactly four slots. ScanCards, InitCards, Default and Init all loop over indexes 0 to 3.
        /// </summary>
        public TSlot[] Slot;

        #endregion

        #region ## Math ##

        /// <summary>
        /// Twelve real-time sources, each tagged with srcREALTIME and its own index.
        /// </summary>
        public TRealTimeSource[] RTCSources;
        /// <summary>
        /// These five math analog arrays are parallel. Index i in MathAnalog, MathAnalogFault,
        /// MathAlarm1, MathAlarm2 and MathTOT describes one channel, and MathTOT[i].AINSrc is set
        /// to MathAnalog[i]'s source. They start with 16 entries, and Init pads them back to 16
        /// together.
        /// </summary>
        public TMathAnalog[] MathAnalog;
        public TAlarmSource[]MathAlarm1;
        public TAlarmSource[]MathAlarm2;
        public TTOTParam[] MathTOT;
        /// <summary>
        /// The five Modbus arrays follow the same parallel layout as the math ones, with
        /// ModbusTOT[i].AINSrc set to the Modbus analog channel of the same index.
        /// </summary>
        public TModbusAnalog[] ModbusAnalog;
        public TAlarmSource[] ModbusAlarm1;
        public TAlarmSource[] ModbusAlarm2;
        public TTOTParam[] ModbusTOT;
        public TModbusFaultSource[] ModbusAnalogFault;
        public TMathFaultSource[] MathAnalogFault;
        /// <summary>
        /// MathDigital and MathDigitalFault are parallel by index. Init pads them only when
        /// MathAnalog is short, so they are never padded on their own.
        /// </summary>
        public TMathDigital[] MathDigital;
        public TMathFaultSource[] MathDigitalFault;

        #endregion

        #region ## Global ##

        public TSecurity Security;
        public TGroups Groups;
        public TArchive Archive;
        public TEMail EMail;
        public CustomTableArr CustomTables;
        public TNetwork Network;
        /// <summary>
        /// Holds DateTime.Now.Ticks, taken in WriteToFileXXX just before saving. The value counts
        /// 100-nanosecond steps of local time.
        /// </summary>
        public Int64 ConfigurationDate;
        public TPIDSource[] PID;
        /// <summary>
        /// Sixteen profiles, each handed the Curves array in Init. Curves has ten entries, and
        /// Default gives each curve its index.
        /// </summary>
        public TProfileSource[] Profile;
        public TProfileCurve[] Curves;
        #endregion

        #region ### YY ###

        /// <summary>
        /// Resets values to factory defaults in place and creates no objects. Its loops use fixed
        /// counts rather than array lengths: 16 profiles, 10 curves, 16 PIDs, 4 slots, 12 real-time
        /// sources, and 16 math and Modbus channels. It therefore needs every array to exist at its
        /// constructor size.
        /// </summary>
        public void Default()
        {
            Version = "1.0";
            ScreenBrightness = 3;
            ScreenSaverEnabled = TOnOff.opON;
            ScreenSaverInterval = 5;
            TimeSync = TOnOff.opOFF;
            TimeServer = "tr.pool.ntp.org";
            DeviceTag = "";
            DrawingOptions.Default();
            for (int k = 0; k < 16; k++)
            {
                Profile[k].Default();
            }
            for (int i = 0; i < 10; i++)
            {
                Curves[i].Default(i);
            }
            for (int i = 0; i < 16; i++)
            {
                PID[i].Default();
            }
            for (int i = 0; i < 16; i++)
            {
                PID[i].Default();
            }
            for (int i = 0; i < 4; i++)
            {
                Slot[i].Default();
            }
            for (int i = 0; i < 12; i++)
            {
                RTCSources[i].Default();
            }
            for (int i = 0; i < 16; i++)
            {
                MathDigital[i].Default();
            }
            for (int i = 0; i < 16; i++)
            {
                MathDigitalFault[i].Default();
            }
            for (int i = 0; i < 16; i++)
            {
                MathAnalog[i].Default();
                MathAnalogFault[i].Default();
                MathAlarm1[i].Default();
                MathAlarm2[i].Default();
                MathTOT[i].Default();
            }
            for (int i = 0; i < 16; i++)
            {
                ModbusAnalog[i].Default();
                ModbusAnalogFault[i].Default();
                ModbusAlarm1[i].Default();
                ModbusAlarm2[i].Default();
                ModbusTOT[i].Default();
            }
            Security.Default();
            Groups.Default();
            Archive.Default();
            EMail.Defaults();
            Network.Default();
            SerialParam.Default();
            CustomTables.Default();
            // The colour array is passed by ref, so the helper may replace the array itself as
            // well as its contents.
            ZalroVik.TUtils.DefeaultColors(ref ChannelColors, Color.White);
        }
        /// <summary>
        /// Completes setup after Default, or after data has been placed into the fields. PID, the
        /// Modbus arrays and the math arrays are padded up to 16 when short; each padded entry gets
        /// its source tag, Default and Init, just as in the constructor. Slots and real-time
        /// sources are indexed with the fixed counts 4 and 12, so those arrays must already hold
        /// that many.
        /// </summary>
        public void Init()
        {
            DrawingOptions.Init();

            // Example: with 10 PIDs, entries 0 to 9 are kept and entries 10 to 15 are created,
            // tagged srcPID with their index, and defaulted. The loop below then calls Init on all
            // 16, so new entries get Init twice.
            if (PID.Length < 16)
            {
                int u = PID.Length;
                Array.Resize<TPIDSource>(ref PID, 16);
                for (int q = u; q < 16; q++)
                {
                    PID[q] = new TPIDSource();
                    PID[q].Src.Set(TSourceType.srcPID, 0, q);
                    PID[q].Default();
                    PID[q].Init();
                }
            }
            for (int u = 0; u < 16; u++)
            {
                PID[u].Init();
            }
            if (this.TimeServer == String.Empty)
            {
                this.TimeServer = "time.nist.gov";
            }
            for (int k = 0; k < 4; k++ )
            {
                Slot[k].Init();
            }
            for (int i = 0; i < 12; i++)
            {
                RTCSources[i].Init();
            }
            // This loop uses MathAnalog.Length as the bound for all five parallel arrays, so each
            // of them must be at least that long at this point. Padding to 16 happens only further
            // down, after the existing entries have been initialised.
            for (int i = 0; i < MathAnalog.Length; i++)
            {
                MathAnalog[i].Init();
                MathAnalogFault[i].Init();
                MathAlarm1[i].Init();
                MathAlarm2[i].Init();
                MathTOT[i].Init();
            }
            for (int i = 0; i < ModbusAnalog.Length; i++)
            {
                ModbusAnalog[i].Init();
                ModbusAnalogFault[i].Init();
                ModbusAlarm1[i].Init();
                ModbusAlarm2[i].Init();
                ModbusTOT[i].Init();
            }
            // Each profile is handed the same Curves array reference.
            for (int i = 0; i < Profile.Length; i++)
            {
                Profile[i].Init();
                Profile[i].SetCurves(Curves);
            }
            for (int i = 0; i < Curves.Length; i++)
            {
                Curves[i].Init();
            }
            // Runs only when ModbusAnalog is short. The other four Modbus arrays are resized to 16
            // with it; existing entries are kept, and any array longer than 16 is cut down. Only
            // indexes from the old ModbusAnalog length upward are refilled. Example: with length
            // 8, channels 8 to 15 are created and tagged, and ModbusTOT[q].AINSrc points at
            // ModbusAnalog[q].
            if (ModbusAnalog.Length < 16)
            {
                int oldmL = ModbusAnalog.Length;
                Array.Resize<TModbusAnalog>(ref ModbusAnalog, 16);
                Array.Resize<TModbusFaultSource>(ref ModbusAnalogFault, 16);
                Array.Resize<TAlarmSource>(ref ModbusAlarm1, 16);
                Array.Resize<TAlarmSource>(ref ModbusAlarm2, 16);
                Array.Resize<TTOTParam>(ref ModbusTOT, 16);
                for (int q = oldmL; q < 16; q++)
                {
                    ModbusAnalog[q] = new TModbusAnalog();
                    ModbusAnalog[q].Src.Set(TSourceType.srcMODBUSANALOG, 0, q);
                    ModbusAnalogFault[q] = new TModbusFaultSource();
                    ModbusAnalogFault[q].Src.Set(TSourceType.srcMODBUSANALOGFAULT, 0, q);
                    ModbusAlarm1[q] = new TAlarmSource();
                    ModbusAlarm1[q].Src.Set(TSourceType.srcMODBUSANALOGALARMA, 0, q);
                    ModbusAlarm2[q] = new TAlarmSource();
                    ModbusAlarm2[q].Src.Set(TSourceType.srcMODBUSANALOGALARMB, 0, q);
                    ModbusTOT[q] = new TTOTParam();
                    ModbusTOT[q].Src.Set(TSourceType.srcMODBUSTOT, 0, q);
                    ModbusTOT[q].AINSrc.Set(TSourceType.srcMODBUSANALOG, 0, q);
                    ModbusAnalog[q].Default();
                    ModbusAnalogFault[q].Default();
                    ModbusAlarm1[q].Default();
                    ModbusAlarm2[q].Default();
                    ModbusTOT[q].Default();
                    ModbusAnalog[q].Init();
                    ModbusAnalogFault[q].Init();
                    ModbusAlarm1[q].Init();
                    ModbusAlarm2[q].Init();
                    ModbusTOT[q].Init();
                }
            }
            // MathDigital is looped by its own length, so MathDigitalFault must be at least as
            // long.
            for (int q = 0; q < MathDigital.Length; q++)
            {
                MathDigital[q].Init();
                MathDigitalFault[q].Init();
            }
            // The test looks at MathAnalog alone. When it is short, all seven math arrays, the two
            // digital ones included, are resized to 16 and refilled from the old MathAnalog length
            // upward.
            if (MathAnalog.Length < 16)
            {
                int oldmL = MathAnalog.Length;
                Array.Resize<TMathAnalog>(ref MathAnalog, 16);
                Array.Resize<TMathFaultSource>(ref MathAnalogFault, 16);
                Array.Resize<TAlarmSource>(ref MathAlarm1, 16);
                Array.Resize<TAlarmSource>(ref MathAlarm2, 16);
                Array.Resize<TTOTParam>(ref MathTOT, 16);
                Array.Resize<TMathDigital>(ref MathDigital, 16);
                Array.Resize<TMathFaultSource>(ref MathDigitalFault, 16);
                for (int q = oldmL; q < 16; q++)
                {
                    MathAnalog[q] = new TMathAnalog();
                    MathAnalog[q].Src.Set(TSourceType.srcMATHANALOG, 0, q);
                    MathAnalogFault[q] = new TMathFaultSource();
                    MathAnalogFault[q].Src.Set(TSourceType.srcMATHANALOGFAULT, 0, q);
                    MathAlarm1[q] = new TAlarmSource();
                    MathAlarm1[q].Src.Set(TSourceType.srcMATHANALOGALARMA, 0, q);
                    MathAlarm2[q] = new TAlarmSource();
                    MathAlarm2[q].Src.Set(TSourceType.srcMATHANALOGALARMB, 0, q);
                    MathTOT[q] = new TTOTParam();
                    MathTOT[q].AINSrc.Set(TSourceType.srcMATHANALOG, 0, q);
                    MathTOT[q].Src.Set(TSourceType.srcMATHTOT, 0, q);
                    MathDigital[q] = new TMathDigital();
                    MathDigital[q].Src.Set(TSourceType.srcMATHDIGITAL, 0, q);
                    MathDigitalFault[q] = new TMathFaultSource();
                    MathDigitalFault[q].Src.Set(TSourceType.srcMATHDIGITALFAULT, 0, q);
                    MathAnalog[q].Default();
                    MathAnalogFault[q].Default();
                    MathAlarm1[q].Default();
                    MathAlarm2[q].Default();
                    MathTOT[q].Default();
                    MathDigital[q].Default();
                    MathDigitalFault[q].Default();
                    MathAnalog[q].Init();
                    MathAnalogFault[q].Init();
                    MathAlarm1[q].Init();
                    MathAlarm2[q].Init();
                    MathTOT[q].Init();
                    MathDigital[q].Init();
                    MathDigitalFault[q].Init();
                }
            }

            // The global blocks are initialised last, after every channel array is complete.
            Security.Init();
            CustomTables.Init();
            Groups.Init();
            Archive.Init();
            EMail.Init();
            Network.Init();
            SerialParam.Init();
        }

        #endregion IYII
        

        /// <summary>
        /// Builds every array and element and tags each one with its source type and index. Default
        /// must come after the allocations because it indexes with fixed counts. All arrays are
        /// already at full length here, so Init's padding branches do nothing on this path.
        /// </summary>
        public TParam()
        {
            DrawingOptions = new TDrawingOptions();
            ChannelColors = new int[12];
            Curves = new TProfileCurve[10];
            for (int i = 0; i < Curves.Length; i++)
            {
                Curves[i] = new TProfileCurve();
            }
            Profile = new TProfileSource[16];
            for (int i = 0; i < 16; i++)
            {
                Profile[i] = new TProfileSource();
                Profile[i].Src.Set(TSourceType.srcPROFILE, 0, i);
            }
            PID = new TPIDSource[16];
            for (int i = 0; i < 16; i++)
            {
                PID[i] = new TPIDSource();
                PID[i].Src.Set(TSourceType.srcPID, 0, i);
            }
            RTCSources = new TRealTimeSource[12];
            for (int i = 0; i < 12; i++)
            {
                RTCSources[i] = new TRealTimeSource();
                RTCSources[i].Src.Set(TSourceType.srcREALTIME, 0, i);

            }
            Slot = new TSlot[4];
            for (int k = 0; k < 4; k++)
            {
                // Slots receive their index through the TSlot constructor instead of Src.Set.
                Slot[k] = new TSlot(k);
            }
            MathAnalog = new TMathAnalog[16];
            for (int i = 0; i < 16; i++)
            {
                MathAnalog[i] = new TMathAnalog();
                MathAnalog[i].Src.Set(TSourceType.srcMATHANALOG, 0, i);
            }
            MathAnalogFault = new TMathFaultSource[16];
            for (int i = 0; i < 16; i++)
            {
                MathAnalogFault[i] = new TMathFaultSource();
                MathAnalogFault[i].Src.Set(TSourceType.srcMATHANALOGFAULT, 0, i);
            }
            ModbusAnalog = new TModbusAnalog[16];
            for (int i = 0; i < 16; i++)
            {
                ModbusAnalog[i] = new TModbusAnalog();
                ModbusAnalog[i].Src.Set(TSourceType.srcMODBUSANALOG, 0, i);
            }
            ModbusAnalogFault = new TModbusFaultSource[16];
            for (int i = 0; i < 16; i++)
            {
                ModbusAnalogFault[i] = new TModbusFaultSource();
                ModbusAnalogFault[i].Src.Set(TSourceType.srcMODBUSANALOGFAULT, 0, i);
            }
            ModbusAlarm1 = new TAlarmSource[16];
            for (int i = 0; i < 16; i++)
            {
                ModbusAlarm1[i] = new TAlarmSource();
                ModbusAlarm1[i].Src.Set(TSourceType.srcMODBUSANALOGALARMA, 0, i);
            }
            ModbusAlarm2 = new TAlarmSource[16];
            for (int i = 0; i < 16; i++)
            {
                ModbusAlarm2[i] = new TAlarmSource();
                ModbusAlarm2[i].Src.Set(TSourceType.srcMODBUSANALOGALARMB, 0, i);
            }
            ModbusTOT = new TTOTParam[16];
            for (int i = 0; i < 16; i++)
            {
                ModbusTOT[i] = new TTOTParam();
                ModbusTOT[i].Src.Set(TSourceType.srcMODBUSTOT, 0, i);
                // Each totaliser carries two sources: its own srcMODBUSTOT tag, and AINSrc set to
                // the Modbus analog channel of the same index.
                ModbusTOT[i].AINSrc.Set(TSourceType.srcMODBUSANALOG, 0, i);
            }
            MathDigital = new TMathDigital[16];
            for (int i = 0; i < 16; i++)
            {
                MathDigital[i] = new TMathDigital();
                MathDigital[i].Src.Set(TSourceType.srcMATHDIGITAL, 0, i);
            }
            MathDigitalFault = new TMathFaultSource[16];
            for (int i = 0; i < 16; i++)
            {
                MathDigitalFault[i] = new TMathFaultSource();
                MathDigitalFault[i].Src.Set(TSourceType.srcMATHDIGITALFAULT, 0, i);
            }
            MathAlarm1 = new TAlarmSource[16];
            for (int i = 0; i < 16; i++)
            {
                MathAlarm1[i] = new TAlarmSource();
                MathAlarm1[i].Src.Set(TSourceType.srcMATHANALOGALARMA, 0, i);
            }
            MathAlarm2 = new TAlarmSource[16];
            for (int i = 0; i < 16; i++)
            {
                MathAlarm2[i] = new TAlarmSource();
                MathAlarm2[i].Src.Set(TSourceType.srcMATHANALOGALARMB, 0, i);
            }
            MathTOT = new TTOTParam[16];
            for (int i = 0; i < 16; i++)
            {
                MathTOT[i] = new TTOTParam();
                MathTOT[i].Src.Set(TSourceType.srcMATHTOT, 0, i);
                MathTOT[i].AINSrc.Set(TSourceType.srcMATHANALOG, 0, i);
            }
            Security = new TSecurity();
            Groups = new TGroups();
            Archive = new TArchive();
            EMail = new TEMail();
            Network = new TNetwork();
            SerialParam = new TSerialParam();
            CustomTables = new CustomTableArr();
            Default();
            Init();
        }
        /// <summary>
        /// Saves this object to FileName() while holding TDevMan.lockerParam, setting
        /// ConfigurationDate first. A blank DeviceTag is replaced with "Tag_" plus the time as
        /// ddMMyy_HHmmss, which is 13 characters. Both the check and the assignment go through
        /// TDevMan.Param, not this instance, so they affect this object only when it is
        /// TDevMan.Param.
        /// </summary>
        public void WriteToFileXXX()
        {
            lock (TDevMan.lockerParam)
            {
                ConfigurationDate = DateTime.Now.Ticks;
                string FName = FileName();
                TFileIO<TParam> fio = new TFileIO<TParam>(FName);
                if (TDevMan.Param.DeviceTag.Trim() == "")
                {
                    TDevMan.Param.DeviceTag = "Tag_" + DateTime.Now.ToString("ddMMyy_HHmmss");
                }
                
                fio.WriteFileOverMemory(this, FName, TDevMan.CF);
            }
        }
        /// <summary>
        /// Performs no I/O itself; it only sets TDevMan.Write to true.
        /// </summary>
        public void WriteToFile()
        {
            TDevMan.Write = true;
        }
        public void WriteToMemoryFile()
        {
        }
        /// <summary>
        /// Reads a TParam through TFileIO with the given serializer and returns whatever
        /// TFileIO.Read gives back, unchanged.
        /// </summary>
        public static TParam LoadFromFile(string FName, XmlSerializer CF)
        {
            TFileIO<TParam> fio = new TFileIO<TParam>(FName);
            TParam p = fio.Read(CF);
            return p;                
        }
        public static TParam LoadFromFile(XmlSerializer CF)
        {            
            return LoadFromFile(FileName(), CF);
        }
        public static void Defaults()
        {
        }
        /// <summary>
        /// Joins TUtils.RunPath() and "Param.xml" with nothing in between, so the path is correct
        /// only if RunPath's result already ends in a separator.
        /// </summary>
        public static string FileName()
        {
            return TUtils.RunPath() + "Param.xml";
        }

        #region ## Panel Network ## YYYYY

        /// <summary>
        /// Writes the input gain words for the analog input card in slot i with Modbus function 16
        /// (write multiple registers). The request holds start register 0x4, register count CC and
        /// byte count CC*2, then one FindGain word per channel. Example: CC = 6 sends count 6, byte
        /// count 12 and six words. The result is read from M after SendMessage returns and handed
        /// back.
        /// </summary>
        public TModbusResult SendAINInputs(int i)
        {
            TModbusMessage M = new TModbusMessage();
            M.Add(TDevMan.SlotAddress(i));
            M.Add((byte)16);
            M.AddShort(0x4);
            // CC is narrowed to short, and CC*2 is narrowed to a byte for the byte count. Both fit
            // for small channel counts such as the 3 or 6 that ScanCards assigns.
            M.AddShort((short)Slot[i].CC);
            M.Add((byte)(Slot[i].CC * 2));
            for (int k = 0; k < Slot[i].CC; k++)
            {
                M.AddShort(Slot[i].AIN[k].FindGain());
            }
            // Ten tries and an expected response time of 50 are set on each message. The
            // calibration reads below use 100 for the response time instead.
            M.TRY_COUNT = 10;
            M.EstimatedResponseTime = 50;
            TDevMan.IntBus.SendMessage(M);
            TModbusResult Temp = M.Result;
            return Temp;
        }
        /// <summary>
        /// The same write for the eight-channel card type: nine registers from 0x51 with byte count
        /// 18. The first register is written as 0 and the next eight carry the per-channel gain
        /// words.
        /// </summary>
        public TModbusResult SendAINInputsS(int i)
        {
            TModbusMessage M = new TModbusMessage();
            M.Add(TDevMan.SlotAddress(i));
            M.Add((byte)16);
            M.AddShort(0x51);
            M.AddShort((short)9);
            M.Add((byte)18);
            M.AddShort(0);
            for (int k = 0; k < 8; k++)
            {
                Int16 v = Slot[i].AINS[k].FindGain();
                // Clears bits 4 and 5 of each gain word before sending. The cast to unsigned
                // applies the mask to the raw 16 bits. Example: 0x0035 becomes 0x0005.
                v = (Int16)((UInt16)v & ~0x30);
                M.AddShort(v);
            }
            M.TRY_COUNT = 10;
            M.EstimatedResponseTime = 50;
            TDevMan.IntBus.SendMessage(M);
            TModbusResult Temp = M.Result;
            return Temp;
        }
        /// <summary>
        /// Reads calibration registers with function 3. The start address is sent as a zero high
        /// byte and a low byte: 4 + CC*5 for the normal area, or 0x64 when Factory is true. The
        /// register count is CC*7. Example: CC = 3 reads 21 registers from 19, and CC = 6 reads 42
        /// from 34. The start byte stays under 256 for these counts.
        /// </summary>
        public TModbusResult TakeCalibrationData(int i, bool Factory)
        {
            TModbusMessage M = new TModbusMessage();
            M.Add(TDevMan.SlotAddress(i));
            M.Add((byte)3);
            M.Add((byte)(0));
            if (!Factory)
            {
                M.Add((byte)(4 + (Slot[i].CC * 5)));
            }
            else
            {
                M.Add((byte)(0x64));
            }
            M.Add((byte)(0));
            M.Add((byte)(Slot[i].CC * 7));
            M.TRY_COUNT = 10;
            M.EstimatedResponseTime = 100;
            TDevMan.IntBus.SendMessage(M);
            if (M.Result == TModbusResult.mrOK)
            {
                for (int k = 0; k < Slot[i].CC; k++)
                {
                    // On mrOK the reply is split into seven blocks of CC words, one block per
                    // value, so channel k of block j is word j*CC + k. Example with CC = 3,
                    // channel 1: MV50CR is word 1, DEG0CR word 4, AMBCR word 7, and L390CR word
                    // 19. On any other result the fields keep their old values.
                    Slot[i].AIN[k].MV50CR = M.TakeShort(3, k);
                    Slot[i].AIN[k].DEG0CR = M.TakeShort(3, Slot[i].CC + k);
                    Slot[i].AIN[k].AMBCR = M.TakeShort(3, Slot[i].CC * 2 + k);
                    Slot[i].AIN[k].MA20CR = M.TakeShort(3, Slot[i].CC * 3 + k);
                    Slot[i].AIN[k].V10CR = M.TakeShort(3, Slot[i].CC * 4 + k);
                    Slot[i].AIN[k].R390CR = M.TakeShort(3, Slot[i].CC * 5 + k);
                    Slot[i].AIN[k].L390CR = M.TakeShort(3, Slot[i].CC * 6 + k);
                }
            }
            return M.Result;
        }
        /// <summary>
        /// Passes the card address, the normal area start (4 + CC*5), the factory area start (0x64)
        /// and the count CC*7 to BlockCopy. These are the same ranges TakeCalibrationData reads.
        /// SaveFromFactoryData passes the two start addresses in the opposite order.
        /// </summary>
        public Boolean SaveFactoryData(int i)
        {
            return TDevMan.IntBus.BlockCopy((short)TDevMan.SlotAddress(i), (short)((4 + (Slot[i].CC * 5))), (short)(0x64), (short)((Slot[i].CC * 7)));
        }
        public Boolean SaveFromFactoryData(int i)
        {
            return TDevMan.IntBus.BlockCopy((short)TDevMan.SlotAddress(i), (short)(0x64), (short)((4 + (Slot[i].CC * 5))), (short)((Slot[i].CC * 7)));
        }
        /// <summary>
        /// Reads 35 registers from 0x63 on an eight-channel card. Words 0 to 2 hold one shared
        /// MV50CR, DEG0CR and AMBCR. Four blocks of eight per-channel words follow: MA20CR at 3–10,
        /// V0CR at 11–18, V10CR at 19–26 and R390CR at 27–34, which gives 3 + 4*8 = 35.
        /// </summary>
        public TModbusResult TakeCalibrationDataS(int S)
        {
            TModbusMessage M = new TModbusMessage();
            M.Add(TDevMan.SlotAddress(S));
            M.Add((byte)3);
            M.Add((byte)(0));
            M.Add((byte)(0x63));
            M.Add((byte)(0));
            M.Add((byte)(35));
            M.TRY_COUNT = 10;
            M.EstimatedResponseTime = 100;
            TDevMan.IntBus.SendMessage(M);
            if (M.Result == TModbusResult.mrOK)
            {
                Slot[S].AINS[0].MV50CR = M.TakeShort(3, 0);
                Slot[S].AINS[0].DEG0CR = M.TakeShort(3, 1);
                Slot[S].AINS[0].AMBCR = M.TakeShort(3, 2);
                // The three shared values are stored on channel 0 first and then copied to all
                // eight channels, channel 0 included. Example: channel 5 takes V10CR from word 24.
                for (int i = 0; i < 8; i++)
                {
                    Slot[S].AINS[i].MV50CR = Slot[S].AINS[0].MV50CR;
                    Slot[S].AINS[i].DEG0CR = Slot[S].AINS[0].DEG0CR;
                    Slot[S].AINS[i].AMBCR = Slot[S].AINS[0].AMBCR;
                    Slot[S].AINS[i].MA20CR = M.TakeShort(3, 3 + i);
                    Slot[S].AINS[i].V0CR = M.TakeShort(3, 11 + i);
                    Slot[S].AINS[i].V10CR = M.TakeShort(3, 19 + i);
                    Slot[S].AINS[i].R390CR = M.TakeShort(3, 27 + i);
                }
            }
            return M.Result;
        }
        /// <summary>
        /// Reads 16 registers of an analog output card, starting at 20, or at 100 when Factory is
        /// true. They form four blocks of four: ILow, VLow, IHigh and VHigh for outputs 0 to 3.
        /// Example: output 2 takes IHigh from word 10.
        /// </summary>
        public TModbusResult TakeCalibrationDataAOut(int S, bool Factory)
        {
            TModbusMessage M = new TModbusMessage();
            M.Add(TDevMan.SlotAddress(S));
            M.Add((byte)3);
            M.Add((byte)(0));
            if (!Factory)
                M.Add((byte)(20));
            else
                M.Add((byte)(100));
            M.Add((byte)(0));
            M.Add((byte)(16));
            M.TRY_COUNT = 10;
            M.EstimatedResponseTime = 100;
            TDevMan.IntBus.SendMessage(M);
            if (M.Result == TModbusResult.mrOK)
            {
                for (int i = 0; i < 4; i++)
                {
                    Slot[S].AOUT[i].ILow = M.TakeShort(3, i);
                    Slot[S].AOUT[i].VLow = M.TakeShort(3, 4 + i);
                    Slot[S].AOUT[i].IHigh = M.TakeShort(3, 8 + i);
                    Slot[S].AOUT[i].VHigh = M.TakeShort(3, 12 + i);
                }
            }
            return M.Result;
        }

        /// <summary>
        /// Passes 20, then 100, as the two start addresses with count 16, matching the two areas
        /// TakeCalibrationDataAOut reads. The next method passes them in reverse order.
        /// </summary>
        public bool SaveFactoryDataAOut(int i)
        {
            return TDevMan.IntBus.BlockCopy((short)TDevMan.SlotAddress(i), 20, 100, 16);
        }
        public bool SaveFromFactoryDataAOut(int i)
        {
            return TDevMan.IntBus.BlockCopy((short)TDevMan.SlotAddress(i), 100, 20, 16);
        }
        /// <summary>
        /// Repeats the per-card setup for the slot types already recorded, without rescanning.
        /// Analog input cards get a calibration read and then a gain write; the eight-channel type
        /// does the same with its S variants; analog output cards get only a calibration read.
        /// Every result is ignored, and other slot types are skipped.
        /// </summary>
        public void InitCards()
        {
            for (int i = 0; i < 4; i++)
            {
                if (Slot[i].Type == TSlotType.cAIN)
                {
                    TakeCalibrationData(i, false);
                    SendAINInputs(i);
                }
                else if (Slot[i].Type == TSlotType.cAINS)
                {
                    TakeCalibrationDataS(i);
                    SendAINInputsS(i);
                }
                else if (Slot[i].Type == TSlotType.cAOUT)
                {
                    TakeCalibrationDataAOut(i, false);
                }
            }
        }
        /// <summary>
        /// Probes each of the four slots by reading one register at address 1 with function 3 and
        /// classifies the card from that word. Analog types then get the same calibration and gain
        /// steps as in InitCards. The list box is touched only when Show is true, so L may be null
        /// otherwise. A slot that does not reply with mrOK is marked cEMPTY.
        /// </summary>
        public void ScanCards(Boolean Show, ListBox L)
        {
            if (Show)
            {
                L.Items.Clear();
            }
            for (int i = 0; i < 4; i++)
            {
                if (Show)
                {
                    // Each log line is given to TUtils.Lang in two text forms, and the list shows
                    // what Lang returns.
                    L.Items.Add(TUtils.Lang("Slot " + (i + 1).ToString() + " taranıyor...", "Scanning slot " + (i + 1).ToString() + " ..."));
                }
                TModbusMessage M = new TModbusMessage();
                M.Add(TDevMan.SlotAddress(i));
                M.Add((byte)3);
                M.AddShort((Int16)1);
                M.AddShort((Int16)1);
                M.TRY_COUNT = 10;
                M.EstimatedResponseTime = 50;
                TDevMan.IntBus.SendMessage(M);
                if (M.Result == TModbusResult.mrOK)
                {
                    // The bit tests run in a fixed order and the first match wins. Examples: 0x11
                    // gives cAIN with 3 channels because bit 0x1 is tested first; 0x50 gives
                    // cDINV2 and 0x90 gives cINOUT because those pairs are tested before 0x10
                    // alone; 0x40 alone gives cAINS. CC is set only for cAIN, so other types keep
                    // their previous CC.
                    Int16 CardType = (Int16)(M.TakeShort(3, 0));
                    if ((CardType & 0x1) > 0)
                    {
                        Slot[i].Type = TSlotType.cAIN;
                        Slot[i].CC = 3;
                    }
                    else if ((CardType & 0x4) > 0)
                    {
                        Slot[i].Type = TSlotType.cAIN;
                        Slot[i].CC = 6;
                    }
                    else if ((CardType & 0x2) > 0)
                    {
                        Slot[i].Type = TSlotType.cRELAY;
                    }
                    else if (((CardType & 0x10) > 0) && ((CardType & 0x40) > 0))
                    {
                        Slot[i].Type = TSlotType.cDINV2;
                    }
                    else if (((CardType & 0x10) > 0) && ((CardType & 0x80) > 0))
                    {
                        Slot[i].Type = TSlotType.cINOUT;
                    }
                    else if ((CardType & 0x10) > 0)
                    {
                        Slot[i].Type = TSlotType.cDIN;
                    }
                    else if ((CardType & 0x20) > 0)
                    {
                        Slot[i].Type = TSlotType.cDOUT;
                    }
                    else if ((CardType & 0x40) > 0)
                    {
                        Slot[i].Type = TSlotType.cAINS;
                    }
                    else if ((CardType & 0x80) > 0)
                    {
                        Slot[i].Type = TSlotType.cAOUT;
                    }
                    else
                    {
                        Slot[i].Type = TSlotType.cUNKNOWN;
                    }
                    if (Slot[i].Type == TSlotType.cAOUT)
                    {
                        // For output cards, a function 23 (read/write multiple registers) request
                        // reads one register at 1 and writes the value 99 to one register at 3,
                        // with byte count 2. An mrOK reply sets Version to 1, and any other result
                        // sets 0.
                        TModbusMessage M2 = new TModbusMessage();
                        M2.Add(TDevMan.SlotAddress(i));
                        M2.Add((byte)23);
                        M2.AddShort((Int16)1);
                        M2.AddShort((Int16)1);
                        M2.AddShort((Int16)3);
                        M2.AddShort((Int16)1);
                        M2.Add((byte)2);
                        M2.AddShort((Int16)99);
                        M2.TRY_COUNT = 10;
                        M2.EstimatedResponseTime = 50;
                        TDevMan.IntBus.SendMessage(M2);
                        if (M2.Result == TModbusResult.mrOK)
                        {
                            Slot[i].Version = 1;
                        }
                        else
                        {
                            Slot[i].Version = 0;
                        }
                    }
                    else
                    {
                        Slot[i].Version = 0;
                    }
                }
                else
                {
                    // Version is not reset here, so an empty slot keeps the Version it had before.
                    Slot[i].Type = TSlotType.cEMPTY;
                }
                if (Show)
                {
                    // SlotLongTypeString is called after the type has been set, so the log shows
                    // the newly detected type.
                    L.Items.Add(Slot[i].SlotLongTypeString() + TUtils.Lang(" bulundu...", " found..."));
                }

                // Calibration is read before the input types are sent, in the same order as
                // InitCards. A failed read does not stop the gain write that follows.
                if (Slot[i].Type == TSlotType.cAIN)
                {
                    if (Show)
                    {
                        L.Items.Add(TUtils.Lang(Slot[i].SlotLongTypeString() + " kalibrasyon bilgileri alınıyor...", Slot[i].SlotLongTypeString() + " calibration values are being extracted"));
                    }
                    TModbusResult res1 = TakeCalibrationData(i, false);
                    if (Show)
                    {
                        if (res1 == TModbusResult.mrOK)
                        {
                            L.Items.Add(TUtils.Lang(Slot[i].SlotLongTypeString() + " kalibrasyon bilgileri alındı", Slot[i].SlotLongTypeString() + " calibration values were taken"));
                        }
                        else
                        {
                            L.Items.Add(TUtils.Lang(Slot[i].SlotLongTypeString() + " kalibrasyon bilgileri alınamadı", Slot[i].SlotLongTypeString() + " calibration values could not be taken"));
                        }
                    }
                    if (Show)
                    {
                        L.Items.Add(TUtils.Lang(Slot[i].SlotLongTypeString() + " giriş tipleri gönderiliyor...", Slot[i].SlotLongTypeString() + " input types are being sent"));
                    }
                    TModbusResult res2 = SendAINInputs(i);
                    if (Show)
                    {
                        if (res2 == TModbusResult.mrOK)
                        {
                            L.Items.Add(TUtils.Lang(Slot[i].SlotLongTypeString() + " giriş tipleri gönderildi", Slot[i].SlotLongTypeString() + " input types were sent"));
                        }
                        else
                        {
                            L.Items.Add(TUtils.Lang(Slot[i].SlotLongTypeString() + " giriş tipleri gönderilemedi", Slot[i].SlotLongTypeString() + " input types could not be sent"));
                        }
                    }
                }
                if (Slot[i].Type == TSlotType.cAINS)
                {
                    if (Show)
                    {
                        L.Items.Add(TUtils.Lang(Slot[i].SlotLongTypeString() + " kalibrasyon bilgileri alınıyor...", Slot[i].SlotLongTypeString() + " calibration values are being extracted"));
                    }
                    TModbusResult res1 = TakeCalibrationDataS(i);
                    if (Show)
                    {
                        if (res1 == TModbusResult.mrOK)
                        {
                            L.Items.Add(TUtils.Lang(Slot[i].SlotLongTypeString() + " kalibrasyon bilgileri alındı", Slot[i].SlotLongTypeString() + " calibration values were taken"));
                        }
                        else
                        {
                            L.Items.Add(TUtils.Lang(Slot[i].SlotLongTypeString() + " kalibrasyon bilgileri alınamadı", Slot[i].SlotLongTypeString() + " calibration values could not be taken"));
                        }
                    }
                    if (Show)
                    {
                        L.Items.Add(TUtils.Lang(Slot[i].SlotLongTypeString() + " giriş tipleri gönderiliyor...", Slot[i].SlotLongTypeString() + " input types are being sent"));
                    }
                    TModbusResult res2 = SendAINInputsS(i);
                    if (Show)
                    {
                        if (res2 == TModbusResult.mrOK)
                        {
                            L.Items.Add(TUtils.Lang(Slot[i].SlotLongTypeString() + " giriş tipleri gönderildi", Slot[i].SlotLongTypeString() + " input types were sent"));
                        }
                        else
                        {
                            L.Items.Add(TUtils.Lang(Slot[i].SlotLongTypeString() + " giriş tipleri gönderilemedi", Slot[i].SlotLongTypeString() + " input types could not be sent"));
                        }
                    }
                }
                if (Slot[i].Type == TSlotType.cAOUT)
                {
                    if (Show)
                    {
                        L.Items.Add(TUtils.Lang(Slot[i].SlotLongTypeString() + " kalibrasyon bilgileri alınıyor...", Slot[i].SlotLongTypeString() + " calibration values are being extracted"));
                    }
                    TModbusResult res1 = TakeCalibrationDataAOut(i, false);
                    if (Show)
                    {
                        if (res1 == TModbusResult.mrOK)
                        {
                            L.Items.Add(TUtils.Lang(Slot[i].SlotLongTypeString() + " kalibrasyon bilgileri alındı", Slot[i].SlotLongTypeString() + " calibration values were taken"));
                        }
                        else
                        {
                            L.Items.Add(TUtils.Lang(Slot[i].SlotLongTypeString() + " kalibrasyon bilgileri alınamadı", Slot[i].SlotLongTypeString() + " calibration values could not be taken"));
                        }
                    }
                }
            }
        }
        #endregion
    }
}
