/*
 * A data model for measurement sources, each holding a process value (PV), status flags and
 * configuration. TSource is the base. TAnalogSource adds scaling and cold-junction fields.
 * TModbusAnalog builds Modbus requests and parses replies into PV. TTOTParam integrates another
 * source's PV into a running total and logs snapshots of it. Each constructor calls Default
 * (configuration) and then Init (runtime status). Because the derived Default and Init hide rather
 * than override the base methods, the base constructor runs only the base versions, and each
 * derived constructor reapplies the whole chain of defaults.
 */
using System;

namespace ZalroVik
{
    public class TSource
    {

        public int ComSyc;
        public bool Fault;
        public bool Com;
        public bool RComFault;
        public bool Ofl;
        public bool Ufl;
        public string Name;
        public string Description;
        public double PV;
        public TOnOff Recording;
        public TSampleRate SampleRate;
        public TFilterStyle Filter;
        public ESource Src;
        public String Equation;
        public int DP;

        /// <summary>
        /// Analog, output, profile, math and Modbus analog types use their own Recording flag. For
        /// srcDIN the flag is read from the source with the same type and SNo but channel 0, so
        /// every digital channel in a slot follows channel 0; a missing lookup gives false. All
        /// other types return false.
        /// </summary>
        public bool IsRecording()
        {
            if (Src.Type == TSourceType.srcAIN)
                return (Recording == TOnOff.opON);
            else if (Src.Type == TSourceType.srcAOUT)
                return (Recording == TOnOff.opON);
            else if (Src.Type == TSourceType.srcAINS)
                return (Recording == TOnOff.opON);
            else if (Src.Type == TSourceType.srcPROFILE)
                return (Recording == TOnOff.opON);
            else if (Src.Type == TSourceType.srcMATHANALOG)
                return (Recording == TOnOff.opON);
            else if (Src.Type == TSourceType.srcMODBUSANALOG)
                return (Recording == TOnOff.opON);
            else if (Src.Type == TSourceType.srcDIN)
            {
                TSource S = TSourceManager.Source(new ESource(Src.Type, Src.SNo, 0));
                return (S != null && S.Recording == TOnOff.opON);
            }
            else return false;
        }
        public void Default()
        {

            Name = DefaultName();
            Description = "";
            Recording = TOnOff.opOFF;
            SampleRate = TSampleRate.s1sec;
            Filter = TFilterStyle.fltrInstantaneous;
            Equation = "";
            DP = 0;
        }
        public void Init()
        {

            Fault = false;
            Com = true;
            Ofl = false;
            Ufl = false;
            PV = 0;
            ComSyc = 0;
        }
        public void SetDigitalPV(int NewPV)
        {
            PV = NewPV;
        }
        /// <summary>
        /// SNo and CNo are zero-based but printed one-based, e.g. srcAIN with SNo 0 and CNo 2 gives
        /// "AIN_S1C3". srcAOUTFAULT appends the number directly ("AOUT_FAULT1"). Types not listed
        /// return "".
        /// </summary>
        public string DefaultName()
        {
            switch (Src.Type)
            {
                case TSourceType.srcAIN:
                    {
                        return "AIN_S" + (Src.SNo + 1) + "C" + (Src.CNo + 1);
                    }
                case TSourceType.srcAINALARMA:
                    {
                        return "AINALR1_S" + (Src.SNo + 1) + "C" + (Src.CNo + 1);
                    }
                case TSourceType.srcAINALARMB:
                    {
                        return "AINALR2_S" + (Src.SNo + 1) + "C" + (Src.CNo + 1);
                    }
                case TSourceType.srcAINFAULT:
                    {
                        return "AINFAULT_S" + (Src.SNo + 1) + "C" + (Src.CNo + 1);
                    }
                case TSourceType.srcAINTOT:
                    {
                        return "AINTOT_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcAINS:
                    {
                        return "AIN8_S" + (Src.SNo + 1) + "C" + (Src.CNo + 1);
                    }
                case TSourceType.srcAINSALARMA:
                    {
                        return "AIN8ALR1_S" + (Src.SNo + 1) + "C" + (Src.CNo + 1);
                    }
                case TSourceType.srcAINSALARMB:
                    {

                        return "AIN8ALR2_S" + (Src.SNo + 1) + "C" + (Src.CNo + 1);
                    }
                case TSourceType.srcAINSFAULT:
                    {
                        return "AIN8FAULT_S" + (Src.SNo + 1) + "C" + (Src.CNo + 1);
                    }
                case TSourceType.srcAINSTOT:
                    {
                        return "AIN8TOT_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcMATHANALOG:
                    {
                        return "MATHA_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcMATHANALOGALARMA:
                    {
                        return "MATHALR1_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcMATHANALOGALARMB:
                    {
                        return "MATHALR2_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcMATHANALOGFAULT:
                    {
                        return "MATHAFAULT_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcMATHDIGITAL:
                    {
                        return "MATHD_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcMATHDIGITALFAULT:
                    {

                        return "MATHDFAULT_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcMATHTOT:
                    {
                        return "MATHTOT_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcREALTIME:
                    {
                        return "RTC_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcRELAY:
                    {
                        return "RELAY_S" + (Src.SNo + 1) + "C" + (Src.CNo + 1);
                    }
                case TSourceType.srcMODBUSANALOG:
                    {
                        return "MODBUS_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcMODBUSANALOGALARMA:
                    {
                        return "MODBUSALR1_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcMODBUSANALOGALARMB:
                    {

                        return "MODBUSALR2_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcMODBUSANALOGFAULT:
                    {
                        return "MODBUSAFAULT_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcMODBUSTOT:
                    {
                        return "MODBUSTOT_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcDIN:
                    {
                        return "DIN_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcDOUT:
                    {
                        return "DOUT_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcPID:
                    {
                        return "PID_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcPROFILE:
                    {
                        return "PRFL_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcAOUT:
                    {
                        return "AOUT_C" + (Src.CNo + 1);
                    }
                case TSourceType.srcAOUTFAULT:
                    {
                        return "AOUT_FAULT" + (Src.CNo + 1);
                    }
                case TSourceType.srcAOUTRELAY:
                    {
                        return "AOUTRELAY_C" + (Src.CNo + 1);
                    }
                default:
                    return "";
            }
        }
        public double GetPV()
        {
            return PV;
        }
        void SetPV(double Value)
        {
            PV = Value;
        }
        /// <summary>
        /// Status text wins over the value in this order: lost communication ("CERR"), RComFault,
        /// Fault, underflow, then overflow. Only a source with none of these shows PV, formatted
        /// with the pattern TUtils.NokForm builds from DP.
        /// </summary>
        public String GetPVString()
        {
            if (!Com)
            {
                return "CERR";
            }
            else if (RComFault)
            {
                return "NOC";
            }
            else if (Fault)
            {
                return "FAULT";
            }
            else if (Ufl)
            {
                return "UFL";
            }
            else if (Ofl)
            {
                return "OFL";
            }
            else
            {
                return PV.ToString(TUtils.NokForm(DP));
            }
        }
        /// <summary>
        /// Packs the status into a bit mask: bit 0 for lost communication, bit 1 Fault, bit 2
        /// overflow, bit 3 underflow. For example, Com false with Ofl true gives 1 + 4 = 5.
        /// RComFault is not included, and it is not counted by IsFault either.
        /// </summary>
        public int ErrorPV()
        {
            int pv = 0;
            if (!Com)
                pv += (int)Math.Pow(2.0, (double)(0));
            if (Fault)
                pv += (int)Math.Pow(2.0, (double)(1));
            if (Ofl)
                pv += (int)Math.Pow(2.0, (double)(2));
            if (Ufl)
                pv += (int)Math.Pow(2.0, (double)(3));
            return pv;
        }
        public bool IsFault()
        {
            return (!Com) || (Fault) || (Ofl) || (Ufl);
        }
        /// <summary>
        /// The constructor is non-virtual, so this calls TSource.Default and TSource.Init even when
        /// a derived class is being built; Src must exist first because DefaultName reads it.
        /// </summary>
        public TSource() : base()
        {
            Src = new ESource();
            Default();
            Init();
        }
    }

    public class TAnalogSource : TSource
    {

        public double TOT;
        public String Unit;
        public double Zero;
        public double Span;
        public double Shift;

        public double CJTemp;
        public TCJType CJType;
        public double CJConstantTemp;
        public ESource CJSource;
        public double MicroVolt;

        /// <summary>
        /// Hides TSource.Default, so it runs only when called through a TAnalogSource-typed
        /// reference or from a derived class. CJSource must already be assigned because Reset is
        /// called on it.
        /// </summary>
        public void Default()
        {

            base.Default();
            TOT = 0;
            CJTemp = 0.0;
            CJConstantTemp = 0.0;
            CJType = TCJType.cjEXTERNAL;
            Unit = "";
            Zero = 0.0;
            Span = 400.0;
            Shift = 0.0;
            CJSource.Reset();

        }
        public void Init()
        {
            base.Init();
            CJTemp = 0.0;
        }
        public TAnalogSource()
            : base()
        {
            // Created before Default because TAnalogSource.Default calls CJSource.Reset.
            CJSource = new ESource();
            Default();
            Init();
        }
    }

    public class TModbusAnalog : TAnalogSource
    {

        public int DeviceAddress;
        public int RegAddress;
        public int RegCount;
        public TRegisterType RegType;
        public TModbusConnectionType ModConType;
        public int Timeout;
        public int RegIndex;
        public String IP;
        public TFunctionCode Function;

        public TModbusAnalog()
            : base()
        {
            Default();
            Init();
        }
        public void Default()
        {
            base.Default();
            DeviceAddress = 1;
            RegAddress = 1;
            ModConType = TModbusConnectionType.NoConnection;
            RegType = TRegisterType.regInteger;
            ModConType = TModbusConnectionType.NoConnection;
            Function = TFunctionCode.fun03;
            Timeout = 500;
            RegIndex = 0;
            RegCount = 1;
            IP = "127.0.0.1";
        }

        /// <summary>
        /// Number of 16-bit Modbus registers one value occupies: 1 for shorts, 2 for 32-bit and
        /// float, 4 for long; unknown types count as 1.
        /// </summary>
        int RegSize(TRegisterType RT)
        {
            switch (RT)
            {
                case TRegisterType.regUnsignedShort: return 1;
                case TRegisterType.regShort: return 1;
                case TRegisterType.regFloat: return 2;
                case TRegisterType.regInteger: return 2;
                case TRegisterType.regUnsignedInteger: return 2;
                case TRegisterType.regLong: return 4;
                case TRegisterType.regUnsignedLong: return 4;
                default: return 1;
            }
        }
        int RegSize()
        {
            return RegSize(RegType);
        }


        public void Init()
        {
            base.Init();
        }
        public void PVHSP()
        {
        }
        /// <summary>
        /// Two sources match only with the same connection type. For RS-485 they also need the same
        /// device, start register and count; for TCP the same IP, start register and count, without
        /// comparing device address. NoConnection never matches.
        /// </summary>
        public bool InSameGroup(TModbusAnalog MA)
        {
            return (ModConType == MA.ModConType &&
                ((ModConType == TModbusConnectionType.modbus485 && DeviceAddress == MA.DeviceAddress && RegAddress == MA.RegAddress && RegCount == MA.RegCount) ||
                (ModConType == TModbusConnectionType.modbusTCP && IP == MA.IP && RegAddress == MA.RegAddress && RegCount == MA.RegCount)));
        }

        /// <summary>
        /// Fills M with a read request for RegCount values of RegType starting at RegAddress, with
        /// 3 tries. The register quantity is RegCount × RegSize, e.g. 3 floats request 6 registers.
        /// The function byte is the Function enum's integer value plus 3.
        /// </summary>
        public void FindMessage(TModbusMessage M)
        {
            M.Init();
            M.Type = ModConType;
            M.IP = IP;
            M.EstimatedResponseTime = Timeout;
            M.TRY_COUNT = 3;
            M.RegType = RegType;
            if (ModConType == TModbusConnectionType.modbus485)
            {
                M.Add((byte)(DeviceAddress));
                M.Add((byte)((int)Function + 3));
                M.AddShort((short)RegAddress);
                M.AddShort((short)(RegCount * RegSize()));
            }
            else
            {
                // Modbus TCP header: transaction id 0, protocol id 0, then length 6, which counts
                // the unit id, function code and the two 16-bit fields that follow.
                M.Add(0);
                M.Add(0);
                M.Add(0);
                M.Add(0);
                M.Add(0);
                M.Add(6);
                M.Add((byte)(DeviceAddress));
                M.Add((byte)((int)Function + 3));
                M.AddShort((short)RegAddress);
                M.AddShort((short)(RegCount * RegSize()));
            }


        }

        /// <summary>
        /// On success, decodes the value at RegIndex in the reply and clears the failure counter.
        /// On failure, it counts up and marks communication lost once the limit is passed. Any
        /// resulting fault forces PV to Zero.
        /// </summary>
        public void TakeData(TModbusMessage M)
        {
            if (M.Result == TModbusResult.mrOK)
            {
                int Start;

                // Reply data starts after address, function and byte count (3 bytes) for RS-485,
                // or after the 7-byte TCP header, function and byte count (9 bytes) for TCP.
                if (M.Type == TModbusConnectionType.modbus485)
                    Start = 3;
                else
                    Start = 9;
                switch (M.RegType)
                {
                    case TRegisterType.regFloat:
                        PV = M.TakeFloat(Start, (int)RegIndex);
                        break;
                    case TRegisterType.regUnsignedInteger:
                        // Integer register types are scaled by 10^DP, e.g. a raw 12345 with DP 2
                        // gives 123.45; floats are stored unscaled.
                        PV = M.TakeUnsignedInt32(Start, (int)RegIndex) / Math.Pow(10, DP);
                        break;
                    case TRegisterType.regInteger:
                        PV = M.TakeInt32(Start, (int)RegIndex) / Math.Pow(10, DP);
                        break;
                    case TRegisterType.regShort:
                        PV = M.TakeShort(Start, (int)RegIndex) / Math.Pow(10, DP);
                        break;
                    case TRegisterType.regUnsignedShort:
                        PV = M.TakeUnsignedShort(Start, (int)RegIndex) / Math.Pow(10, DP);
                        break;
                    case TRegisterType.regLong:
                        PV = M.TakeLongInt(Start, (int)RegIndex) / Math.Pow(10, DP);
                        break;
                    case TRegisterType.regUnsignedLong:
                        PV = M.TakeUnsignedLongInt(Start, (int)RegIndex) / Math.Pow(10, DP);
                        break;
                    default:
                        PV = M.TakeShort(Start, (int)RegIndex) / Math.Pow(10, DP);
                        break;
                }
                Com = true;
                ComSyc = 0;
            }
            else
            {
                // Tolerated failures before Com goes false: with ComSyc starting at 0, TCP fails
                // on the second consecutive bad reply and RS-485 on the eleventh. Only a
                // successful reply sets Com back to true.
                int Count;
                if (M.Type == TModbusConnectionType.modbusTCP)
                    Count = 1;
                else
                    Count = 10;
                if (ComSyc < Count)
                    ComSyc++;
                else
                {
                    Com = false;
                }
            }
            if (IsFault())
            {
                PV = Zero;
            }

        }

    }

    /// <summary>
    /// A totaliser source: PVHSP adds another source's value over time into PV, clears it while a
    /// reset source is active and logs PV when a log source rises.
    /// </summary>
    public class TTOTParam : TSource
    {

        public String Unit;
        public TTOTPeriod Period;
        public TOnOff Enable;
        public double CutOff;
        public double TOT;
        public ESource AINSrc;
        public ESource LogSource;
        public ESource ResetSource;
        public double LastStateofLogSource;
        public void Default()
        {

            base.Default();
            Unit = "";
            Period = TTOTPeriod.perSecond;
            Enable = TOnOff.opOFF;
            CutOff = 0.0;
            // LogSource and ResetSource must already be constructed, which is why the constructor
            // creates them before calling Default.
            LogSource.Set(TSourceType.srcEMPTY, -1, -1);
            ResetSource.Set(TSourceType.srcEMPTY, -1, -1);

        }
        public void Init()
        {
            base.Init();
            LastStateofLogSource = 0.0;
        }
        public TTOTParam()
            : base()
        {
            LogSource = new ESource();
            ResetSource = new ESource();
            AINSrc = new ESource();
            Default();
            Init();
        }
        /// <summary>
        /// AINSrc must resolve to a TAnalogSource or to nothing; a source of another type makes the
        /// cast throw. With no source the total is shown with 0 decimals.
        /// </summary>
        public int GetDP()
        {
            TAnalogSource A = (TAnalogSource)TSourceManager.Source(AINSrc);
            if (A != null)
            {
                return A.DP;
            }
            else return (0);
        }

        int PeriodInSeconds()
        {
            switch (Period)
            {
                case TTOTPeriod.perSecond: return (1);
                case TTOTPeriod.perMinute: return (60);
                case TTOTPeriod.perHour: return (3600);
                default: return (1);
            }
        }
        /// <summary>
        /// Milliseconds per period, so the Tick passed to PVHSP is in milliseconds.
        /// </summary>
        public int PeriodInTick() { return (PeriodInSeconds() * 1000); }

        /// <summary>
        /// Adds ASource.PV × Tick / period milliseconds when enabled, above CutOff and not faulted.
        /// For example, 120 per minute with Tick 500 adds 120 × 500 / 60000 = 1.0. Above 99999999
        /// the total wraps by subtracting 99999999.
        /// </summary>
        public void PVHSP(TSource ASource, int Tick)
        {
            if (Enable == TOnOff.opON)
            {
                if (ASource.PV > CutOff)
                {
                    if (!ASource.IsFault())
                    {
                        PV = PV + (ASource.PV * Tick) / PeriodInTick();
                        if (PV > 99999999)
                        {
                            PV = PV - 99999999;
                        }
                    }
                }
            }
            // Checked after accumulation on every call, so while the reset source's PV is above 0
            // the total stays at 0.
            if (TSourceManager.Source(ResetSource) != null)
            {
                if (TSourceManager.Source(ResetSource).PV > 0)
                {
                    PV = 0;
                }
            }
            if (TSourceManager.Source(LogSource) != null)
            {
                // Logs only on a rising edge, when the previous PV was 0 and the current PV is
                // positive; the stored state is updated on every call where the log source exists.
                if ((TSourceManager.Source(LogSource).PV > 0) && (LastStateofLogSource == 0))
                {
                    TTot tot = new TTot();
                    tot.CNo = Src.CNo;
                    tot.SNo = Src.SNo;
                    tot.Type = (int)Src.Type;
                    // The timestamp is stored as an OLE Automation date (days as a double).
                    tot.Date = DateTime.Now.ToOADate();
                    tot.Value = PV;
                    TTotMan.AddTOT(ref tot);
                }
                LastStateofLogSource = TSourceManager.Source(LogSource).PV;
            }
        }

    }
}
