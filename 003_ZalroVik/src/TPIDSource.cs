using System;

namespace ZalroVik
{
    public class TPIDSource : TAnalogSource
    {
        public double P;
        public double I;
        public double D;     // main PID settings
        // Filter time constant is not used
        // Derivative is always used
        public double MaxSet; // Max Setpoint scale from and source
        public double MinSet;
        public double MaxOut;  // Max Out (Implememented Caps it to the limit)
        public double MinOut;
        public double CycleTime;
        public double ManualReset; // The general value of Iout to
                                   // be assigned before PID is started    

        // Source Selections
        public ESource InputSource;  // Analog Source to be evaluated
        public ESource SetSource;    // Set is taken from
        public ESource EnableSource; // Enable 
        public double Set;           // Setting
        public TPIDSetType SetType;  // Set is a setting or a Source

        public TControlForm ControlForm; // Fordward o Reverse

        public TPIDOutType AutoMan;  // Out Manual or AUTO   // Run mode
        public double ManualOut;

        private long TotalTick;
        private double PreviousError;
        private double Integral;
        private double Derivative;
        private double Proportional;

        public TOnOff Run;  //On Run
        public DateTime StartTime;
        public double ProfileTime;
        private bool SetReached;
        public TPIDSource()
        {
            InputSource = new ESource();
            SetSource = new ESource();
            EnableSource = new ESource();
            SetType = TPIDSetType.setInternal;
        }

        //Setting and Flags

        public void Default()
        {
            base.Default();
            SetSource.Reset();
            P = 20;
            I = 10;
            D = 5;
            Set = 0;
            MinSet = 0;
            MaxSet = 100;
            MinOut = 0;
            MaxOut = 100;
            ManualReset = 50;
            ManualOut = 100;
            SetType = TPIDSetType.setInternal;
            ControlForm = TControlForm.formReverse;
            InputSource.Reset();
            CycleTime = 2;

        }

        public void Init()
        {
            base.Init();
            Reset();
            Run = TOnOff.opON;
        }
        public double GetIntegral()
        {
            return Integral;
        }
        public double GetDerivative()
        {
            return Derivative;
        }

        // Reseting Integral and Derivation Block
        public void Reset()
        {
            TotalTick = 0;
            PreviousError = 0;
            Integral = 0;
        }

        // Calculates PID PV's in the Sources list Calculating 
        // means computing teh value wich also may require PV of other Sources
        // Such as PID uses Set value, Input value.
        public void PVHSP(long Tick)
        {
            if (AutoMan == TPIDOutType.outMANUAL)
            {
                PV = ManualOut;
            }
            else
            {
                // No input, a P of 0 or less, or Run off sends the output to its safe end: 100 for
                // forward, 0 for reverse. The loop state is also reset.
                if (IsConfigured() == false || P <= 0 || Run == TOnOff.opOFF)  // There is no input make it zero
                {
                    if (ControlForm == TControlForm.formForward)
                    {
                        PV = 100;
                    }
                    else
                    {
                        PV = 0;
                    }
                    Reset();
                }
                else
                {
                    TSource S = ISource();

                    TotalTick += Tick;

                    double Sec = TotalTick / 1000d;

                    double Error = 0;

                    if (ControlForm == TControlForm.formForward)
                    {
                        Error = S.PV - SetValue();
                    }
                    else
                    {
                        Error = SetValue() - S.PV;
                    }

                    // P is a proportional band in percent. An error equal to P gives 100% output.
                    Proportional = Error * 100 / P;

                    // Integral
                    if (I == 0)
                    {
                        Integral = ManualReset;
                    }
                    else
                    {
                        double I1 = Error * (double)Tick / ((double)I * 1000d);
                        Integral += I1 * 100 / P;
                    }

                    // The output is recomputed only after CycleTime seconds. The derivative uses
                    // the error change over that whole interval.
                    if (Sec > CycleTime) // Deadtime
                    {
                        double DP = (Error - PreviousError) * D / (Sec);
                        Derivative = DP * 100 / P;

                        double NewOut = Limit(Proportional + Derivative) + Integral;
                        double LimittedNewOut = Limit(NewOut);
                        // Anti-windup: the amount of output cut off by the limit is taken back out
                        // of the integral.
                        Integral += LimittedNewOut - NewOut;
                        NewOut = Proportional + Integral;

                        // Beyond ±200, the sum is not limited before the derivative is added. The
                        // final Limit still clamps it.
                        if (Math.Abs(NewOut) > 200) // '% 100 + % 100
                        {
                            NewOut += Derivative;
                        }
                        else
                        {
                            NewOut = Limit(NewOut);
                            NewOut += Derivative;
                        }
                        NewOut = Limit(NewOut);


                        PV = NewOut;
                        PreviousError = Error;
                        TotalTick = 0;
                    }
                }
            }

        }

        // Limits the PID PV's to MinOut  and MaxOut
        private double Limit(double Out)
        {
            if (Out > MaxOut)
                return MaxOut;
            else if (Out < MinOut)
                return MinOut;
            else
                return Out;
        }




        // Checks if the input source assigned to Source i is configured
        public bool IsConfigured()
        {
            TSource S = TSourceManager.Source(InputSource);
            return (S != null);
        }

        // Return the Input Source i
        public TSource ISource()
        {
            return TSourceManager.Source(InputSource);
        }

        // Return the Input Source's DP
        public int IDP()
        {
            if (IsConfigured())
            {
                TSource S = TSourceManager.Source(InputSource);
                return S.DP;
            }
            else
                return 0;

        }

        // Returns the Set Value
        public double SetValue()
        {
            if (SetType == TPIDSetType.setInternal)
                return Set;
            else
            {
                TSource S = TSourceManager.Source(SetSource);
                if (S == null)
                {
                    return 0;
                }
                else
                {
                    return S.PV;
                }
            }
        }

        // Returns the string of the selected Value
        public string SetString()
        {
            if (AutoMan == TPIDOutType.outMANUAL)
            {
                return "%" + ManualOut.ToString(TUtils.NokForm(1));
            }
            else
            {
                TSource S = TSourceManager.Source(InputSource);
                if (S == null)
                {
                    return "FAULT";
                }
                else
                {
                    if (SetType == TPIDSetType.setInternal)
                        return Set.ToString(TUtils.NokForm(S.DP));
                    else
                    {
                        TSource SetS = TSourceManager.Source(SetSource);
                        if (SetS == null)
                        {
                            return "FAULT";
                        }
                        else
                        {
                            return SetS.PV.ToString(TUtils.NokForm(S.DP));
                        }
                    }
                }
            }
        }
    }
}
