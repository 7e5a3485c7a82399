/*
 * Keeps a fixed 600-slot window of float samples for one source, where EConstants.OVERFLOW marks a
 * slot with no value. CreateBuffers must run first, because both arrays stay null until then.
 * SetValue fills slots and records the latest index written. TransferBuffer copies Buffer into the
 * WBuffer snapshot under locker. GetABuffer and GetWBuffer reduce either array into blocks of
 * Interval samples, each block giving its first valid value, minimum, maximum or mean.
 */
using System;

namespace ZalroVik
{
    public class TSourceBuffer
    {
        public object locker = new object();

        public float[] Buffer;
        public float[] WBuffer;
        public bool BufferReady;
        public bool Created;
        public DateTime TransferDate;
        public DateTime LastSetTime;
        public int LastSet;
        
        public TSourceBuffer()
        {
            BufferReady = false;
            Created = false;
            // -100 marks a buffer that was never reset; ResetValues later sets -1. Both are below
            // zero, so TransferBuffer skips padding and the block loop of a CheckFree read does
            // not run.
            LastSet = -100;
        }

        public void CreateBuffers()
        {
            Buffer = new float[600];
            WBuffer = new float[600];
            ResetValues();
            Created = true;
        }

        public void TransferBuffer(DateTime TDate)
        {
            lock (locker)
            {
                for (int i = 0; i < 600; i++)
                {
                    WBuffer[i] = Buffer[i];
                }

                // Slots after the latest write are padded with that write's value, so the snapshot
                // has no OVERFLOW gap past it. For example, LastSet 5 copies WBuffer[5] into slots
                // 6 to 599.
                if (LastSet >= 0)
                    for (int i = LastSet + 1; i < 600; i++)
                    {
                        WBuffer[i] = WBuffer[LastSet];
                    }

                BufferReady = true;
                TransferDate = TDate;
            }
        }

        /// <summary>
        /// Fills any array with OVERFLOW under the same lock, leaving LastSet unchanged.
        /// </summary>
        public void ResetValues(ref float[] B)
        {
            lock (locker)
                for (int i = 0; i < B.Length; i++)
                {
                    B[i] = EConstants.OVERFLOW;
                }
        }
        public void ResetValues()
        {
            lock (locker)
            {
                for (int i = 0; i < 600; i++)
                {
                    Buffer[i] = EConstants.OVERFLOW;
                }

                LastSet = -1;
            }
        }

        public void SetValue(int I, float Value, DateTime SetDate)
        {

            Buffer[I] = Value;
            // This is the latest index written, not the highest: writing slot 10 then slot 3
            // leaves it at 3.
            LastSet = I;

            LastSetTime = SetDate;
        }

        public float GetValue(int I)
        {
            return Buffer[I];
        }

        public void GetABuffer(float[] NBuffer, ref int Length, TFilterStyle Style, int Frequency, bool CheckFree)
        {
            GetBuffer(Buffer, NBuffer, ref Length, Style, Frequency, CheckFree);
        }

        public void GetWBuffer(float[] NBuffer, ref int Length, TFilterStyle Style, int Frequency, bool CheckFree)
        {
            GetBuffer(WBuffer, NBuffer, ref Length, Style, Frequency, CheckFree);
        }

        public void GetBuffer(float[] RBuffer, float[] NBuffer, ref int Length, TFilterStyle Style, int Frequency, bool CheckFree)
        {
            int Interval = TUtils.GetInterval((TSampleRate)Frequency);
            if (CheckFree)
            {
                // Only whole blocks up to the latest write count. With Interval 10 and LastSet 34,
                // Length is 35/10 = 3, covering slots 0 to 29, and slots 30 to 34 are dropped.
                // NBuffer must hold at least Length entries.
                Length = (LastSet + 1) / Interval;
            }
            else
            {
                Length = 600 / Interval;
            }

            for (int i = 0; i < Length; i++)
            {
                float Tmin, Tmax;
                double RTavr;
                float Inst;
                RTavr = EConstants.OVERFLOW;
                Tmin = EConstants.OVERFLOW;
                Tmax = EConstants.OVERFLOW;
                Inst = EConstants.OVERFLOW;
                int len = 1;

                bool bb = false;

                // A block with no valid sample leaves every statistic at OVERFLOW, so every style
                // returns OVERFLOW for it. Inst keeps the block's first valid sample.
                for (int j = (i * Interval); j < (i + 1) * Interval; j++)
                {
                    if (RBuffer[j] != EConstants.OVERFLOW)
                    {
                        if (!bb)
                        {
                            Tmin = RBuffer[j];
                            Tmax = RBuffer[j];
                            RTavr = RBuffer[j];
                            Inst = RBuffer[j];
                            bb = true;
                            len = 1;
                        }
                        else
                        {
                            if (RBuffer[j] < Tmin) Tmin = RBuffer[j];
                            if (RBuffer[j] > Tmax) Tmax = RBuffer[j];
                            len++;
                            RTavr = RTavr + RBuffer[j];
                        }

                    }
                }

                // The mean counts valid samples only, so 2, OVERFLOW, 4 averages to 3. It is
                // summed in double and narrowed when stored.
                if (bb) RTavr = RTavr / len;



                switch (Style)
                {
                    case TFilterStyle.fltrInstantaneous: NBuffer[i] = Inst; break;
                    case TFilterStyle.fltrMin: NBuffer[i] = Tmin; break;
                    case TFilterStyle.fltrMax: NBuffer[i] = Tmax; break;
                    case TFilterStyle.fltrAverage: NBuffer[i] = (float)RTavr; break;
                    default: NBuffer[i] = EConstants.OVERFLOW; break;

                }

            }
        }
    }
}
