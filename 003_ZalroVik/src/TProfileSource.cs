/*
 * Runs setpoint profiles, sources whose PV ramps linearly through the timed steps of stored
 * curves. TProfileCurve holds up to 20 steps, and TProfileCurveProgram picks a curve and how many
 * passes it runs. TProfileSource chains up to ten program entries and repeats the whole chain. The
 * moving position lives in a shared TProfileRecord chosen by Src.CNo; PVHSP advances it each tick,
 * and the time, name and repeat queries read it back for display. An optional start source gates
 * running, and an optional process source can hold the clock while the deviation is too large.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ZalroVik
{
    /// <summary>
    /// A curve is a fixed array of MAX_STEP steps; the first step below the time threshold ends it,
    /// both for the time sums and for PVHSP.
    /// </summary>
    public class TProfileCurve
    {
        public const int MAX_STEP = 20;
        public string Name;
        public TProfileStep[] Steps;
        public TPowerOnOptions PowerOnOptions;

        public TProfileCurve()
        {
            Steps = new TProfileStep[MAX_STEP];
            for (int i = 0; i < MAX_STEP; i++)
            {
                Steps[i] = new TProfileStep();
            }
            Default(0);
        }

        public void Init()
        {

        }

        /// <summary>
        /// Step d gets time 300 × (d + 1) and target 100 × (d + 1); the argument only sets the
        /// name, so 0 gives CURVE-1.
        /// </summary>
        public void Default(int i)
        {
            PowerOnOptions = TPowerOnOptions.ponContinue;
            for (int d = 0; d < MAX_STEP; d++)
            {
                Steps[d].StepNo = d;
                Steps[d].Time = 300 * (d + 1);
                Steps[d].Set = (d + 1) * 100;
            }
            Name = "CURVE-" + (i + 1).ToString();
        }
    }

    /// <summary>
    /// CurveNo indexes the curve array passed to SetCurves, and Repeat counts the passes; an entry
    /// with Repeat 0 ends the chain.
    /// </summary>
    public class TProfileCurveProgram
    {
        public int Repeat;
        public int CurveNo;

        public TProfileCurveProgram()
        {
        }

        public void Init()
        {

        }

        public void Default()
        {
            Repeat = 0;
            CurveNo = 0;
        }
    }

    public class TProfileSource : TAnalogSource
    {
        public const int MAX_CURVE = 10;
        public ESource StartSource;
        public double StartValue;  // Degreee assigned atrun time,
        // if a startsource is assigned this value is not used.

        public double StopValue;  // Degreee assigned atrun time,
        // if a startsource is assigned this value is not used.

        public ESource StartValueSource;
        // if a startsourvalue is assigned this value is not used.


        public int Repeat; // 0 = CONTINUOS
        public TOnOff Cont;
        public TOnOff StopAtLast;

        public TProfileCurveProgram[] CurvePrograms; // All elements are zero start with Program 1
        /// <summary>
        /// Supplied through SetCurves and not created here, so every query that reads Curves needs
        /// SetCurves to have run first.
        /// </summary>
        private TProfileCurve[] Curves;

        public TPowerOnOptions PowerOnOptions;

        /// <summary>
        /// Static, so all profile sources share it; the file write in TProfileMan.SaveToFile takes
        /// the same lock and cannot run while PVHSP is updating a record.
        /// </summary>
        public static object lockerProfile = new object();

        public void SetCurves(TProfileCurve[] CS)
        {
            Curves = CS;
        }

        public TProfileSource()
        {
            StartSource = new ESource();
            StartValueSource = new ESource();
            CurvePrograms = new TProfileCurveProgram[MAX_CURVE];
            for (int i = 0; i < MAX_CURVE; i++)
            {
                CurvePrograms[i] = new TProfileCurveProgram();
            }
            Cont = TOnOff.opOFF;

            Default();
        }


        public TProfileRecord ProfileRecord()
        {
            TProfileRecord TB;
            // Indexed by Src.CNo into the table of 16 records, so the channel number must stay
            // below 16.
            TB = TProfileMan.ProfileStates.Profiles[Src.CNo];
            return TB;
        }

        /// <summary>
        /// Total Time including all 10 Curves
        /// Repeats are also included
        /// </summary>
        //---------------------------------------------------------------------------   
        public long ProgramTotalTime()
        {
            TProfileRecord Profile = ProfileRecord();
            int CPNo = Profile.Get_CurveProgramNo();
            TProfileCurveProgram P = CurvePrograms[CPNo];
            TProfileCurve C = Curves[P.CurveNo];

            // Sums each entry's curve time, which already includes that entry's own Repeat, up to
            // the first entry with Repeat 0, then multiplies by the program Repeat. Example:
            // repeats 2 and 1 over curves of 100 and 50 units give (200 + 50) × Repeat; with the
            // Default entries, which all have Repeat 0, the total is 0.
            long T = 0;
            for (int d = 0; d < MAX_CURVE; d++)
            {
                if (CurvePrograms[d].Repeat == 0)
                {
                    break;
                }
                T += CurveTotalTime(d);
            }
            T *= Repeat;

            return T;
        }

        /// <summary>
        /// Elapsed Time including all 10 Curves
        /// Repeats are also included
        /// </summary>
        //---------------------------------------------------------------------------   
        public long ProgramElapsedTime()
        {
            TProfileRecord Profile = ProfileRecord();
            int CPNo = Profile.Get_CurveProgramNo();
            TProfileCurveProgram P = CurvePrograms[CPNo];
            TProfileCurve C = Curves[P.CurveNo];

            long T = 0;
            int d = 0;
            for (d = 0; d < MAX_CURVE; d++)
            {
                if (CurvePrograms[d].Repeat == 0)
                {
                    break;
                }

                T += CurveTotalTime(d);

            }
            // Elapsed time is the full program passes already done, plus the full totals of the
            // entries before the current one, plus the time spent in the current entry's curve.
            T *= Profile.Get_Repeat();
            for (d = 0; d < Profile.Get_CurveProgramNo(); d++)
            {
                T += CurveTotalTime(d);
            }

            T += CurveElapsedTime();

            return T;
        }

        /// <summary>
        /// Remaining Time including all 10 curves
        /// Repeats are also included
        /// </summary>
        //---------------------------------------------------------------------------   
        public long ProgramRemainnigTime()
        {
            return ProgramTotalTime() - ProgramElapsedTime();
        }

        /// <summary>
        /// Displayed as a Fraction of  Repeat/TotalRepeat
        /// </summary>
        //---------------------------------------------------------------------------   
        public string CurveRepeat()
        {
            TProfileRecord Profile = ProfileRecord();
            int CPNo = Profile.Get_CurveProgramNo();
            TProfileCurveProgram P = CurvePrograms[CPNo];
            TProfileCurve C = Curves[P.CurveNo];
            // Completed passes of the current entry against its configured Repeat, for example
            // 1/3.
            return Profile.Get_CurveRepeat().ToString() + "/" + P.Repeat.ToString();
        }
        /// <summary>
        /// Displayed as a Fraction of  Repeat/TotalRepeat
        /// </summary>
        //---------------------------------------------------------------------------   
        public string ProgramRepeat()
        {
            // Only a negative Repeat shows CONT; otherwise the completed program passes are shown
            // over Repeat.
            if (Repeat < 0) // Continous
            {
                return "CONT";
            }
            else
            {
                TProfileRecord Profile = ProfileRecord();
                int CPNo = Profile.Get_CurveProgramNo();
                TProfileCurveProgram P = CurvePrograms[CPNo];
                TProfileCurve C = Curves[P.CurveNo];
                return Profile.Get_Repeat().ToString() + "/" + Repeat.ToString();
            }
        }



        /// <summary>
        /// Name of the running curve
        /// </summary>
        //---------------------------------------------------------------------------   
        public string CurveName()
        {
            TProfileRecord Profile = ProfileRecord();
            int CPNo = Profile.Get_CurveProgramNo();
            TProfileCurveProgram P = CurvePrograms[CPNo];
            TProfileCurve C = Curves[P.CurveNo];

            return C.Name;
        }

        /// <summary>
        /// Total Time including all Repeats
        /// </summary>
        //---------------------------------------------------------------------------   
        public long CurveTotalTime()
        {
            TProfileRecord Profile = ProfileRecord();
            int CPNo = Profile.Get_CurveProgramNo();
            TProfileCurveProgram P = CurvePrograms[CPNo];
            TProfileCurve C = Curves[P.CurveNo];

            long T = 0;
            for (int d = 0; d < TProfileCurve.MAX_STEP; d++)
            {
                // A step counts only if its Time reaches 10,000,000 units, the same threshold
                // PVHSP uses to end a curve; with the Default step times of 300 to 6000, the first
                // step already fails it and the curve totals 0.
                if ((C.Steps[d].Time / 10000000L) == 0) // Sec
                {
                    break;
                }
                T += C.Steps[d].Time;
            }
            T *= P.Repeat;

            return T;
        }

        /// <summary>
        /// Total Time including all Repeats
        /// </summary>
        //---------------------------------------------------------------------------   
        public long CurveTotalTime(int CPNo)
        {
            return CurveTotalTime(CPNo, true);
        }

        /// <summary>
        /// Total Time including all Repeats
        /// </summary>
        //---------------------------------------------------------------------------   
        public long CurveTotalTime(int CPNo, bool Repeat)
        {
            TProfileRecord Profile = ProfileRecord();
            TProfileCurveProgram P = CurvePrograms[CPNo];
            TProfileCurve C = Curves[P.CurveNo];

            long T = 0;
            for (int d = 0; d < TProfileCurve.MAX_STEP; d++)
            {
                if ((C.Steps[d].Time / 10000000L) == 0) // Sec
                {
                    break;
                }
                T += C.Steps[d].Time;
            }
            // Without repeats this gives one pass of the curve, which CurveElapsedTime multiplies
            // by the passes already completed.
            if (Repeat)
                T *= P.Repeat;

            return T;
        }


        /// <summary>
        /// Elapsed Time in this curve
        /// </summary>
        //---------------------------------------------------------------------------   
        public long CurveElapsedTime()
        {
            TProfileRecord Profile = ProfileRecord();
            int CPNo = Profile.Get_CurveProgramNo();
            TProfileCurveProgram P = CurvePrograms[CPNo];
            TProfileCurve C = Curves[P.CurveNo];

            long T = 0;
            // Adds the full times of the finished steps, the time spent in the current step and
            // one full pass for each completed repeat of this curve.
            for (int d = 0; d < Profile.Get_Step(); d++)
            {
                T += C.Steps[d].Time;
            }
            T += Profile.Time;

            T += (Profile.Get_CurveRepeat()) * CurveTotalTime(CPNo, false);

            return T;
        }

        /// <summary>
        /// Remnainning Time in this curve
        /// </summary>
        //---------------------------------------------------------------------------   
        public long CurveRemainnigTime()
        {
            return CurveTotalTime() - CurveElapsedTime();
        }

        /// <summary>
        /// Returns total time of the step
        /// </summary>
        //---------------------------------------------------------------------------   
        public long TotalStepTime()
        {
            TProfileRecord Profile = ProfileRecord();
            int CPNo = Profile.Get_CurveProgramNo();
            TProfileCurveProgram P = CurvePrograms[CPNo];
            TProfileCurve C = Curves[P.CurveNo];

            return C.Steps[Profile.Get_Step()].Time;
        }

        /// <summary>
        /// Remainning Time in this step
        /// </summary>
        //---------------------------------------------------------------------------   
        public long RemainningStepTime()
        {
            TProfileRecord Profile = ProfileRecord();
            int CPNo = Profile.Get_CurveProgramNo();
            TProfileCurveProgram P = CurvePrograms[CPNo];
            TProfileCurve C = Curves[P.CurveNo];

            // Can go negative for a moment, because PVHSP only moves to the next step once Time is
            // strictly past the step's end.
            return C.Steps[Profile.Get_Step()].Time - Profile.Time;
        }

        /// <summary>
        /// Elapsed Time in this step
        /// </summary>
        //---------------------------------------------------------------------------   
        public long ElapsedStepTime()
        {
            TProfileRecord Profile = ProfileRecord();
            return Profile.Time;
        }

        /// <summary>
        /// Curve Step Number, 0 based
        /// </summary>
        //---------------------------------------------------------------------------   
        public int StepNo()
        {
            TProfileRecord Profile = ProfileRecord();
            return Profile.Get_Step();
        }
        /// <summary>
        /// Curve Step Number, 1 based
        /// </summary>
        //---------------------------------------------------------------------------   
        public String StepState()
        {
            TProfileRecord Profile = ProfileRecord();
            int CPNo = Profile.Get_CurveProgramNo();
            TProfileCurveProgram P = CurvePrograms[CPNo];
            TProfileCurve C = Curves[P.CurveNo];

            return (Profile.Get_Step() + 1).ToString();
        }


        //---------------------------------------------------------------------------   
        public string StateString()
        {
            TProfileRecord Profile = ProfileRecord();
            switch (Profile.Get_State())
            {
                  case TProfileState.profileRunning: return TUtils.Lang("ÇALIŞIYOR", "RUNNING");
                  case TProfileState.profileStop: return TUtils.Lang("DURUYOR", "STOP");
                  case TProfileState.profileSuspend: return TUtils.Lang("BEKLİYOR", "SUSPEND");
                default: return TUtils.Lang("???", "???");
            }
        }

        /// <summary>
        /// Finds Start value of the profile
        /// </summary>
        //---------------------------------------------------------------------------   
        private double FindStartValue()
        {
            // An existing process source supplies the start value, so the first ramp begins from
            // the measured value rather than from the fixed StartValue.
            if (TSourceManager.IsSourceExists(StartValueSource)) //  HSP
            {
                TSource S = TSourceManager.Source(StartValueSource);
                return S.PV;
            }
            else
            {
                return StartValue;
            }

        }

        /// <summary>
        /// Finds Stop value of the profile
        /// </summary>
        //---------------------------------------------------------------------------   
        public double SetStopValue()
        {
            // With StopAtLast on, the stop value is the target of the last active step; otherwise
            // it is the fixed StopValue.
            if (StopAtLast == TOnOff.opON)
            {
                return FindStopValue();
            }
            else
            {
                return StopValue;
            }
        }

        /// <summary>
        /// Finds Stop value of the profile
        /// </summary>
        //---------------------------------------------------------------------------   
        public double FindStopValue()
        {
            int SCurveNo = -1;
            // Finds the last active program entry: the one just before the first zero-repeat
            // entry, or entry 9 if it is still active. Example: repeats 2, 1, 0 give entry 1; if
            // entry 0 has Repeat 0, nothing is found and 0 is returned.
            for (int d = 0; d < MAX_CURVE; d++)
            {
                if (CurvePrograms[d].Repeat == 0 && d > 0)
                {
                    TProfileCurveProgram PCP = CurvePrograms[d - 1];
                    if (PCP.Repeat > 0)
                    {
                        SCurveNo = d - 1;
                        break;
                    }
                }
                else if (CurvePrograms[d].Repeat > 0 && d == 9)
                {
                    SCurveNo = 9;
                }
            }
            if (SCurveNo >= 0)
            {
                TProfileCurveProgram P = CurvePrograms[SCurveNo];
                TProfileCurve C = Curves[P.CurveNo];
                // Within that curve, the stop value is the target of the last counted step before
                // the first uncounted one, or of step 19 when every step counts; otherwise the
                // result is 0.
                for (int d = 0; d < TProfileCurve.MAX_STEP; d++)
                {
                    if ((C.Steps[d].Time / 10000000L) == 0)
                    {
                        if (d > 0 && C.Steps[d - 1].Time / 10000000L > 0)
                            return C.Steps[d - 1].Set;
                    }
                    else if ((C.Steps[d].Time / 10000000L) > 0 && d == 19)
                    {
                        return C.Steps[d].Set;
                    }
                }
            }
            return 0;
        }


        /// <summary>
        /// Finds Start Process of the profile
        /// </summary>
        //---------------------------------------------------------------------------   
        private double FindProcess()
        {
            // Gives 0 when no process source exists, but PVHSP calls it only after
            // IsProcessAssigned has returned true.
            if (TSourceManager.IsSourceExists(StartValueSource))
            {
                TSource S = TSourceManager.Source(StartValueSource);
                return S.PV;
            }
            else
            {
                return 0;
            }

        }

        /// <summary>
        /// Finds Process is Assigned
        /// </summary>
        //---------------------------------------------------------------------------   
        public bool IsProcessAssigned()
        {
            return TSourceManager.IsSourceExists(StartValueSource);
        }



        /// <summary>
        /// Starts the profile
        /// </summary>
        //---------------------------------------------------------------------------   
        public void Start()
        {
            TProfileRecord Profile = ProfileRecord();
            // Clears the position, the repeat counts and the start value, so the next PVHSP takes
            // a new start value and begins at step 0 of entry 0.
            Profile.Reset();
            Profile.Set_State(TProfileState.profileRunning);
        }

        /// <summary>
        /// Stops  the profile
        /// Profile PV is set to the stop value
        /// </summary>
        //---------------------------------------------------------------------------   
        public void Stop()
        {
            TProfileRecord Profile = ProfileRecord();
            // Also forces PV to the stop value; PVHSP calls this on every tick that finds a zero
            // state value or no program time, so PV keeps following the stop value.
            Profile.Reset();
            Profile.Set_State(TProfileState.profileStop);
            PV = SetStopValue();
        }


        /// <summary>
        /// Suspends  the profile
        /// </summary>
        //---------------------------------------------------------------------------   
        public void Suspend()
        {
            TProfileRecord Profile = ProfileRecord();
            Profile.Set_State(TProfileState.profileSuspend);
        }
        /// <summary>
        /// Suspends or resumes the profile
        /// </summary>
        //---------------------------------------------------------------------------   
        public void SuspendResume()
        {
            TProfileRecord Profile = ProfileRecord();
            // Toggles only between running and suspended; a stopped profile is left stopped.
            if (Profile.Get_State() == TProfileState.profileRunning)
            {
                Profile.Set_State(TProfileState.profileSuspend);
            }
            else if (Profile.Get_State() == TProfileState.profileSuspend)
            {
                Profile.Set_State(TProfileState.profileRunning);
            }

        }



        /// <summary>
        /// Return if the start source if configured
        /// </summary>
        //---------------------------------------------------------------------------   
        public bool StartSourceExists()
        {
            if (TSourceManager.IsSourceExists(StartSource))
            {
                return true;
            }
            else return false;
        }


        /// <summary>
        /// Computes the PV Value of the Profile Source
        /// </summary>
        //---------------------------------------------------------------------------   
        public void PVHSP(long Tick)
        {
            lock (lockerProfile)
            {
                TProfileRecord Profile = ProfileRecord();
                // A start source drives the state unless the profile is suspended. A positive
                // value sets Running once, and Triggered stops a held signal from setting it
                // again. A value of 0 or below stops the profile and re-arms the trigger. Setting
                // Running here does not reset the record, so the profile continues from the stored
                // position.
                if (TSourceManager.IsSourceExists(StartSource))
                {
                    TSource S = TSourceManager.Source(StartSource);
                    int T = (int)S.PV;
                    if (Profile.Get_State() != TProfileState.profileSuspend)
                    {
                        if (T > 0)
                        {
                            if (Profile.Triggered == false)
                            {
                                Profile.Set_State(TProfileState.profileRunning);
                                Profile.Triggered = true;
                            }
                        }
                        else
                        {
                            Profile.Set_State(TProfileState.profileStop);
                            Profile.Triggered = false;
                        }
                    }
                }

                // A zero state value, or a program with no counted time, stops the profile and
                // leaves the method.
                if ((int)Profile.Get_State() == 0 || ProgramTotalTime() / 10000000L == 0) //Stop or Error
                {
                    Stop();
                    return;
                }

                // Running
                int CPNo = Profile.Get_CurveProgramNo();
                TProfileCurveProgram P = CurvePrograms[CPNo];
                TProfileCurve C = Curves[P.CurveNo];

                if (Profile.Get_State() != TProfileState.profileSuspend)
                {
                    // Deviation hold: with a process source assigned and DeviationControl on for
                    // this step, the clock stops while the process differs from the profile PV by
                    // more than Max_Deviation, so the ramp waits for the process.
                    double MaxDeviation = C.Steps[Profile.Get_Step()].Max_Deviation;
                    bool Going = true;
                    if (IsProcessAssigned())
                    {
                        if (C.Steps[Profile.Get_Step()].DeviationControl == TOnOff.opON)
                        {
                            double Process = FindProcess();
                            if (Math.Abs(Process - PV) > MaxDeviation)
                            {
                                Going = false;
                            }
                        }
                    }
                    Profile.Going = Going;
                    if (Going)
                        Profile.Time = Profile.Time + Tick * 10000L;
                    // Time past the end of a step carries into the next step, and the finished
                    // step's target becomes the next start value; only one step boundary is
                    // crossed per call.
                    if (Profile.Time > C.Steps[Profile.Get_Step()].Time)
                    {
                        Profile.StartValue = C.Steps[Profile.Get_Step()].Set;
                        Profile.Time = Profile.Time - C.Steps[Profile.Get_Step()].Time;
                        Profile.Set_Step(Profile.Get_Step() + 1);
                    }
                    // The step-count test comes first, so Steps is never read at index MAX_STEP;
                    // reaching the end or an uncounted step ends one pass of the curve.
                    if (Profile.Get_Step() == TProfileCurve.MAX_STEP || C.Steps[Profile.Get_Step()].Time / 10000000L == 0) // Sec
                    {
                        Profile.Set_CurveRepeat(Profile.Get_CurveRepeat() + 1);
                        Profile.Set_Step(0);
                        // Passes roll up in order: curve repeats, then the next program entry,
                        // then a full program pass starting again at entry 0. With Cont off the
                        // profile stops after Repeat full passes; with Cont on it keeps going.
                        if (Profile.Get_CurveRepeat() >= P.Repeat)
                        {

                            Profile.Set_CurveProgramNo(Profile.Get_CurveProgramNo() + 1);
                            Profile.Set_CurveRepeat(0);
                            if ((Profile.Get_CurveProgramNo() == MAX_CURVE ||
                                CurvePrograms[Profile.Get_CurveProgramNo()].Repeat == 0))
                            {

                                Profile.Set_Repeat(Profile.Get_Repeat() + 1);
                                Profile.Set_CurveProgramNo(0);
                                if ((Profile.Get_Repeat() >= Repeat))
                                {
                                    if (Cont == TOnOff.opOFF)
                                    {
                                        Stop();
                                        return;
                                    }
                                }
                            }

                            // Re-read because the chain may have moved to another entry and curve.
                            CPNo = Profile.Get_CurveProgramNo();
                            P = CurvePrograms[CPNo];
                            C = Curves[P.CurveNo];
                        }
                    }

                    double StartValue = 0;
                    // After a reset the start value comes from FindStartValue once; after that it
                    // follows the targets of finished steps, so a repeated curve starts from its
                    // last step's target.
                    if (!Profile.StartAssigned)
                    {
                        StartValue = FindStartValue();
                        Profile.StartValue = StartValue;
                        Profile.StartAssigned = true;
                    }
                    else
                    {
                        StartValue = Profile.StartValue;
                    }
                    // Linear ramp from the start value to the step target: start 20, target 100,
                    // step Time 600 and 150 elapsed give 20 + 0.25 × 80 = 40.
                    PV = StartValue + ((double)Profile.Time / (double)C.Steps[Profile.Get_Step()].Time) * (C.Steps[Profile.Get_Step()].Set - StartValue);
                }
            }
        }


        //---------------------------------------------------------------------------   
        public void Init()
        {
            base.Init();

            // Skipped while ProfileStates is still null. The options act only on a profile whose
            // record says it is running, and ponContinue leaves it to resume where it was.
            if (TProfileMan.ProfileStates != null)
            {
                TProfileRecord Profile = ProfileRecord();
                if (PowerOnOptions == TPowerOnOptions.ponRestart && Profile.Get_State() == TProfileState.profileRunning)
                {
                    Start();
                }
                else if (PowerOnOptions == TPowerOnOptions.ponStop && Profile.Get_State() == TProfileState.profileRunning)
                {
                    Stop();
                }
                else if (PowerOnOptions == TPowerOnOptions.ponSuspend && Profile.Get_State() == TProfileState.profileRunning)
                {
                    Suspend();
                }
            }
        }

        public void Default()
        {
            base.Default();
            // Each entry points at the curve with its own index and has Repeat 0, so the chain
            // starts empty.
            PowerOnOptions = TPowerOnOptions.ponContinue;
            Repeat = 1;
            for (int i = 0; i < MAX_CURVE; i++)
            {
                CurvePrograms[i].CurveNo = i; // at first there is aone one ant only in1 repeat
                CurvePrograms[i].Repeat = 0;
            }
        }



    }
}
