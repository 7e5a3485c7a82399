/*
 * Holds the state that a profile keeps between ticks and between restarts. TProfileStep is one
 * timed ramp target. TProfileRecord is the position of one profile, and its setters keep the
 * previous value in a matching Prev_ field. TProfileStates groups 16 records, and TProfileMan
 * loads them from Profile.xml. On save, TProfileMan serializes the live records, compares the
 * bytes with the last saved copy and writes the file only when they differ.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace ZalroVik
{
    #region defined data types ...
    public class TProfileStep
    {
        /// <summary>
        /// Step duration in the units PVHSP advances by; a step under 10,000,000 units ends its
        /// curve.
        /// </summary>
        public long Time;
        public double Set;
        public double Max_Deviation;
        public TOnOff DeviationControl;
        public int StepNo;
        public TProfileStep() { Time = 0; Set = 0; StepNo = 0; Max_Deviation = 5.0; DeviationControl = TOnOff.opOFF; }
    }
    #endregion defined data types ...


    public class TProfileRecord
    {
        public TProfileState State;
        public int CurveProgramNo;
        public int Step;
        public int CurveRepeat;
        public int Repeat;

        public TProfileState Prev_State;
        public int Prev_CurveProgramNo;
        public int Prev_Step;
        public int Prev_CurveRepeat;
        public int Prev_Repeat;

        public long Time;



        public bool StartAssigned;
        public bool Triggered;
        public double StartValue; // Assigned at the beginning of the measured step
                                    // if assigned
        public bool Going;

        /// <summary>
        /// Each setter copies the current value into its Prev_ field before replacing it; Reset and
        /// Default assign the fields directly and leave the Prev_ fields unchanged.
        /// </summary>
        public void Set_State(TProfileState S)
        {
            Prev_State = State; State = S;
        }
        public void Set_CurveProgramNo(int CPN)
        {
            Prev_CurveProgramNo = CurveProgramNo; CurveProgramNo = CPN;
        }
        public void Set_Step(int ST)
        {
            Prev_Step = Step; Step = ST;
        }
        public void Set_CurveRepeat(int CR)
        {
            Prev_CurveRepeat = CurveRepeat; CurveRepeat = CR;
        }
        public void Set_Repeat(int R)
        {
            Prev_Repeat = Repeat; Repeat = R;
        }

        public TProfileState Get_State()
        {
            return State;
        }
        public int Get_CurveProgramNo()
        {
            return CurveProgramNo;
        }
        public int Get_Step()
        {
            return Step;
        }
        public int Get_CurveRepeat()
        {
            return CurveRepeat;
        }
        public int Get_Repeat()
        {
            return Repeat;
        }

        public TProfileRecord() { Default(); Init(); }
        public void Default()
        {
            State = TProfileState.profileStop;
            Step = 0;
            Time = 0;
        }

        public void Init()
        {
        }
        /// <summary>
        /// Clears the position, the repeat counts and the start value, but keeps State and
        /// Triggered, so callers set the state afterwards; Default instead forces the stopped
        /// state.
        /// </summary>
        public void Reset()
        {
            Step = 0;
            Time = 0;
            StartValue = 0;
            StartAssigned = false;
            CurveProgramNo = 0;
            CurveRepeat = 0;
            Repeat = 0;
            Going = false;
        }
    }
    public class TProfileStates : MyBlock, MyBlockInterface
    {
        public TProfileRecord[] Profiles;
        public TProfileStates()
        {
            // Sixteen records, one per channel; TProfileSource picks its record by Src.CNo.
            Profiles = new TProfileRecord[16];
            for (int i = 0; i < 16; i++)
            {
                Profiles[i] = new TProfileRecord();
            }
        }
        public void Init()
        {
            for (int i = 0; i < 16; i++)
            {
                Profiles[i].Init();
            }
        }
        public void Default()
        {
            for (int i = 0; i < 16; i++)
            {
                Profiles[i].Default();
            }
        }
        public void WriteToFile()
        {
        }
    }

    public static class TProfileMan
    {
        public static TProfileStates ProfileStates;
        private static TProfileStates PrevProfileStates;
        public static XmlSerializer CF = new XmlSerializer(typeof(TProfileStates)); // Compile the serializer assembly


        public static void LoadFromFile()
        {
            TFileIO<TProfileStates> FProfileStates = new TFileIO<TProfileStates>(TUtils.RunPath() + "Profile.xml");
            ProfileStates = FProfileStates.Read(CF);
            // The second read fills the snapshot that SaveToFile compares the live records
            // against.
            PrevProfileStates = FProfileStates.Read(CF);

            Init();

        }

        private static bool CompareMemoryStreams(MemoryStream ms1, MemoryStream ms2)
        {
            // Streams of different length fail at once; equal lengths are then compared byte by
            // byte.
            if (ms1.Length != ms2.Length)
                return false;
            ms1.Position = 0;
            ms2.Position = 0;

            byte[] msArray1 = ms1.ToArray();
            byte[] msArray2 = ms2.ToArray();

            // the following is roughly equivalent to
            // return StructuralComparisons.
            //    StructuralEqualityComparer.Equals(m1, m2);
            // but without a reference to System.Collections

            if (msArray1.Length != msArray2.Length)
                return false;
            for (int i = 0; i < msArray1.Length; i++)
            {
                if (msArray1[i] != msArray2[i])
                {
                    return false;
                }
            }
            return true;
        }

        public static void SaveToFile()
        {

            MemoryStream ms = new MemoryStream();
            CF.Serialize(ms, ProfileStates);

            MemoryStream ms2 = new MemoryStream();
            CF.Serialize(ms2, PrevProfileStates);
            // Identical bytes mean nothing has changed since the last save, so the file is not
            // rewritten.
            if (CompareMemoryStreams(ms, ms2))
            {
                return;
            }

            ms.Position = 0;
            // Deserializing the bytes just produced gives a separate copy of the live records to
            // serve as the new snapshot.
            PrevProfileStates = (TProfileStates)CF.Deserialize(ms);

            // Only the file write holds the profile lock, so it cannot overlap a PVHSP update.
            lock (TProfileSource.lockerProfile)
            {
                TFileIO<TProfileStates> FAlarms = new TFileIO<TProfileStates>(TUtils.RunPath() + "Profile.xml");
                FAlarms.Write(ProfileStates, FAlarms.FileName, CF);
            }

        }
        public static void Init()
        {
            ProfileStates.Init();
        }
    }
}
