/*
 * Turns an analog reading into a digital alarm state, using filtering, hysteresis, rate detection,
 * an on-delay and latching. Each cycle PVHSP smooths the reading through FilterPV, and FindAlarm
 * then picks the wanted state for the configured alarm type. The rate types get their deviation
 * from CalculateRate, which tracks a timed period in RatePeriodTick and PeriodStartPV. A change to
 * on goes through SetAlarm, which waits out Delay before setting PV to 1 and logging. A change to
 * off goes through ClearAlarm, unless Latch holds the alarm until UnLock.
 */
using System;
using System.Xml.Serialization;

namespace ZalroVik
{
    public class TAlarmSource : TDigitalSource
    {
        [NonSerialized]
        public double FilteredPV = 0;
        [NonSerialized]
        public double[] PVBuffer = new double[10];
        public TAlarmType Type;  // PV'nin Doðal Degeri
        public double Set;       //Set Nokta
        public double Hys;       // Histerezisi
        public double Delay;     // Delay
        [NonSerialized]
        public int DelayCounter = 0; // Internal Delay State
        [NonSerialized]
        public int PassedTick = 0;  // Internal Passed Tick
        public TOnOff Latch;      // Kilitli
                         // Kilitli konumda, alarm melum oranda tehlikeye dustugunde
                         // normale donmus olsa bile bir alarm kaydedilir.
        public double AlarmFilter;

        [NonSerialized]
        public int RatePeriodTick = 0;
        [NonSerialized]
        public double PeriodStartPV;
        [NonSerialized]
        private TAlarmType LastAlarmType;
        /// <summary>
        /// Rate period length; CalculateRate truncates it to a whole number before multiplying by
        /// 1000, so 2.7 acts as 2000 ticks.
        /// </summary>
        public double DerivationTime;

        public bool CalculateRate(int Tick, ref double Deviation)
        {
            // A zero tick only rebases the period, so after a type change the first rate period
            // starts from the current value.
            if (Tick == 0)
            {
                PeriodStartPV = FilteredPV;
                Deviation = 0;
                return false;
            }

            RatePeriodTick += Tick;

            Deviation = Math.Abs(FilteredPV - PeriodStartPV);
            int Dtm = ((int)DerivationTime) * 1000;
            // Example: DerivationTime 5 gives 5000; with ticks of 1200 the fifth call reaches
            // 6000, returns true and carries 1000 into the next period.
            if (RatePeriodTick >= Dtm)
            {
                RatePeriodTick -= Dtm;
                PeriodStartPV = FilteredPV;
                return true;
            }
            else
                return false;

        }

        public void FilterPV(TAnalogSource ASource)
        {
            for (int i = 10 - 2; i >= 0; i--)
            {
                PVBuffer[i + 1] = PVBuffer[i];
            }
            PVBuffer[0] = ASource.PV;
            // The window is AlarmFilter truncated and held to 1 to 10 readings; 0.5 truncates to 0
            // without being raised, so the loop is empty and the raw PV is used.
            int fl = (int)AlarmFilter;
            if (AlarmFilter <= 0) fl = 1;
            if (AlarmFilter > 10) fl = 10;
            double t = 0;
            int c = 0;
            for (int i = 0; i < fl; i++)
            {
                // Example: window 3 over 12, 10, -32768 averages only the two real readings,
                // giving 11.
                if (PVBuffer[i] != -32768)
                {
                    t += PVBuffer[i];
                    c++;
                }
            }
            if (c > 0)
                FilteredPV = t / c;
            else
                FilteredPV = ASource.PV;
        }

        public void UnLock()
        {
            if (Latch == TOnOff.opON && PV > 0)
            {
                ClearAlarm();
            }
        }

        public void Default()
        {
            // Default and Init hide the base methods rather than overriding them, so each calls
            // its base explicitly.
            base.Default();
            Type = TAlarmType.slrOFF;
            Set = 0;
            Hys = 0;
            Latch = TOnOff.opOFF;
            Delay = 0;
            AlarmFilter = 1;
            DerivationTime = 5;
        }

        public void Init()
        {
            base.Init();
            for (int i = 0; i < 10; i++)
            {
                PVBuffer[i] = -32768;
            }
        }

        public TAlarmSource()
        {

            Default();
            Init();
        }

        // Me Called By Function PV SetPoint function To Calculate Last Source
        // And Stored PV
        public void PVHSP(TAnalogSource ASource, int Tick)
        {
            FilterPV(ASource);

            // A type change clears the counters and evaluates with a zero tick, which rebases the
            // rate period and adds no delay time.
            if (LastAlarmType != Type)
            {
                LastAlarmType = Type;
                PassedTick = 0;
                RatePeriodTick = 0;
                DelayCounter = 0;
                FindAlarm(ASource,0);
            }
            else
            {
                FindAlarm(ASource,Tick);
            }

        }

        // Bazen bir alarm kaydedilip kaydedilmeyecegini saptamak ic 
        // Alarm Durumund Delay kadar beklenir.
        public void FindAlarm(TAnalogSource ASource, int Tick)
        {
            int NPV = 0;
            if (Type == TAlarmType.slrOFF)
            {
                NPV = 0;
            }

            else if (Type == TAlarmType.alrLOW)
            {
                // Hysteresis band: with Set 50 and Hys 2, a reading of 49 turns the alarm on, 52.5
                // turns it off, and 51 keeps the current state.
                if (FilteredPV < Set)
                {
                    NPV = 1;
                }
                else if (FilteredPV - Set > Hys)
                {
                    NPV = 0;
                }
                else
                {
                    NPV = (int)PV;
                }
            }
            else if (Type == TAlarmType.alrHIGH)
            {
                if (FilteredPV > Set)
                {
                    NPV = 1;

                }
                else if (Set - FilteredPV > Hys)
                {
                    NPV = 0;
                }
                else
                {
                    NPV = (int)PV;
                }
            }
            else if (Type == TAlarmType.alrRATEHIGH)
            {
                double Der = 0;

                bool N = CalculateRate(Tick, ref Der);
                // Fires as soon as the change within a period reaches the magnitude of Set, then
                // restarts the period; it clears only when a whole period ends below that change.
                if (Der >= Math.Abs(Set))
                {
                    NPV = 1;
                    RatePeriodTick = 0;
                    PeriodStartPV = FilteredPV;
                }
                else
                {
                    if (N == false)
                        NPV = (int)PV;
                    else
                        NPV = 0;
                }
            }
            else if (Type == TAlarmType.alrRATELOW)
            {
                double Der = 0;

                bool N = CalculateRate(Tick, ref Der);
                // Clears whenever the change reaches Set, and turns on only after a full period
                // with less change.
                if (Der >= Set)
                {
                    NPV = 0;
                }
                else
                {
                    if (N == true)
                    {
                        NPV = 1;
                    }
                    else
                    {
                        NPV = (int)PV;
                    }

                }
            }

            int CV = (int)PV;

            // Any off result restarts the on-delay, so the condition must hold unbroken for the
            // whole Delay.
            if (NPV == 0)
                PassedTick = 0;

            // Records are written only on transitions, but SetAlarm runs every cycle while on is
            // wanted and PV is still 0, so the delay can accumulate.
            if (CV != NPV)
            {
                if (NPV == 1)
                {
                    SetAlarm(Tick);
                }
                else
                {
                    if (Latch == TOnOff.opOFF)
                        ClearAlarm();
                }
            }
        }

        private void ClearAlarm()
        {
            TAlarm AlarmRecord = new TAlarm();
            AlarmRecord.Ack = 1;
            AlarmRecord.State = 1;
            AlarmRecord.Date = DateTime.Now.ToOADate();
            AlarmRecord.SNo = Src.SNo;
            AlarmRecord.Type = (int)Src.Type;
            AlarmRecord.CNo = Src.CNo;

            AlarmRecord.Def = Name + " " + OffMessage;
            TAlarms.AddAlarm(ref AlarmRecord);
            PV = 0;
        }

        private void SetAlarm(int Tick)
        {
            PassedTick += Tick;
            // Delay is scaled by 1000 into tick units, and PassedTick is capped there; with Delay
            // 3 and ticks of 1000, the third on cycle logs.
            if (PassedTick >= (Delay * 1000))
            {
                PassedTick = (int)(Delay * 1000);
                TAlarm AlarmRecord = new TAlarm();
                AlarmRecord.Ack = 0;
                AlarmRecord.State = 1;
                AlarmRecord.Date = DateTime.Now.ToOADate();
                AlarmRecord.SNo = Src.SNo;
                AlarmRecord.Type = (int)Src.Type;
                AlarmRecord.CNo = Src.CNo;
                AlarmRecord.Def = Name + " " + OnMessage;
                PV = 1;

                TAlarms.AddAlarm(ref AlarmRecord);
            }
        }
    }

}
