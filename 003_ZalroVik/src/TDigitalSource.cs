/*
 * Gives digital sources their text display, fault messages, logging of on/off transitions and PWM
 * timing. PWMCycle and PWMDuty look up the source named by PWMSource and give the period and the
 * on-time in hundredths of a second. GetPVString turns those two values into a percentage.
 * SetFaultPVWithErrorMessageEx writes a record only on a state change and routes it to the alarm
 * log or the digital log, according to the source group's Logable setting.
 */
using System;
using System.Xml.Serialization;

namespace ZalroVik
{
    public class TDigitalSource : TSource
    {
        public double PWMPeriod;   // Sec
        public ESource PWMSource;
        public String OffMessage;
        public String OnMessage;

        public void Default()
        {
            base.Default();

            OffMessage = "OFF";
            OnMessage = "ON";

            PWMSource.Reset();
        }

        public void Init()
        {
            base.Init();

        }

        public TDigitalSource()
        {
            PWMSource = new ESource();

            Default();

            Init();
        }

        public String GetPVString()
        {
            // Lost communication wins; otherwise a configured PWM shows its duty as a percentage,
            // so a duty of 80 in a cycle of 200 gives 40.0%.
            if (Com == false) return "OPEN";
            else
            {
                if (PWMCycle() > 0)
                {
                    return ((double)PWMDuty() / PWMCycle() * 100).ToString("0.0") + "%";
                }
                else if (PV > 0)
                    return OnMessage;
                else
                    return OffMessage;
            }
        }

        public void FindFaultMessage()
        {
            // Only the first matching flag is reported, checked in the order communication, fault,
            // underflow, overflow; the result replaces OnMessage and is empty when no flag is set.
            String er = "";
            if (Com == false)
            {
                er += "CERR ";
            }
            else if (Fault == true)
            {
                er += "OPEN ";
            }
            else if (Ufl == true)
            {
                er += "UFL ";
            }
            else if (Ofl == true)
            {
                er += "OFL ";
            }
            OnMessage = er;
        }

        // Set Fault PV with Error Message
        public void SetFaultPVWithErrorMessage(int NewPV)
        {
            SetFaultPVWithErrorMessageEx(NewPV, (int)PV);
        }
        // Set Fault PV with Error Message
        public void SetFaultPVWithErrorMessageEx(int NewPV, int Old)
        {
            // Equal old and new values write nothing, so repeated calls with the same state log
            // only once.
            if (Old != NewPV)
            {
                PV = NewPV;

                TAlarm AlarmRecord = new TAlarm();
                if (NewPV > 0)
                {
                    AlarmRecord.Ack = 0;
                    AlarmRecord.State = 1;
                    AlarmRecord.Date = DateTime.Now.ToOADate();
                    AlarmRecord.SNo = Src.SNo;
                    AlarmRecord.Type = (int)Src.Type;
                    AlarmRecord.CNo = Src.CNo;
                    AlarmRecord.Def = Name + " " + OnMessage;
                }
                else
                {
                    AlarmRecord.Ack = 1;
                    AlarmRecord.State = 0;
                    AlarmRecord.Date = DateTime.Now.ToOADate();
                    AlarmRecord.SNo = Src.SNo;
                    AlarmRecord.Type = (int)Src.Type;
                    AlarmRecord.CNo = Src.CNo;
                    AlarmRecord.Def = Name + " " + OffMessage;
                }
                // A group whose Logable is neither recAlarm nor recDigital still gets the new PV,
                // but no record is written.
                if (TSourceManager.SourceGroups[(int)Src.Type, Src.SNo].Logable == TLogStatus.recAlarm)
                {
                    TAlarms.AddAlarm(ref AlarmRecord);
                }
                else if (TSourceManager.SourceGroups[(int)Src.Type, Src.SNo].Logable == TLogStatus.recDigital)
                {
                    TDINLogs.AddAlarm(ref AlarmRecord);
                }
            }
        }


        public short PWMCycle()
        {
            TSource PWMSrc = TSourceManager.Source(PWMSource);
            if (PWMSrc != null)
            {
                if (PWMSource.Type == TSourceType.srcPID)
                {
                    TPIDSource s = (TPIDSource)PWMSrc;
                    // A CycleTime of 2 gives 200, and the cast to short drops any fraction below a
                    // hundredth; non-PID sources use this source's own PWMPeriod.
                    return (short)(s.CycleTime * 100);
                }
                else
                {
                    return (short)(PWMPeriod * 100);
                }

            }
            else return 0;
        }

        // Returns in Hundreds of Secs
        public short PWMDuty()
        {
            TSource PWMSrc = TSourceManager.Source(PWMSource);
            if (PWMSrc != null)
            {
                double Period = 0;
                if (PWMSource.Type == TSourceType.srcPID)
                {
                    TPIDSource s = (TPIDSource)PWMSrc;
                    // The period keeps its fractional part, so a period of 2.5 s
                    // counts as 2.5.
                    Period = s.CycleTime;
                }
                else
                {
                    Period = PWMPeriod;
                }

                // PV is taken as a percentage, so PV times seconds gives hundredths of a
                // second. Example: 40% of 2 s gives 80.
                short PVDuty = (short)(PWMSrc.PV * Period);
                // On-times of 1 to 4 hundredths snap to 0, and those within 5 of the full period
                // snap to full; with a 2 s period, PV 98 gives 196, which becomes 200.
                if (PVDuty > 0 && PVDuty < 5) PVDuty = 0;
                if (PVDuty < Period * 100 && (Period * 100 - PVDuty) < 5) PVDuty = (short)(Period * 100);
                return PVDuty;
            }
            else return 0;
        }




    }

}
