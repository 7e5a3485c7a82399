/*
 * Keeps one plotted line as a fixed row of pixel columns covering the ScreenWidth ticks that end
 * at CurrentDrawTime, with the newest time in the last column. AddPoint and AddEvent map a
 * timestamp to a column and merge into it, while ShiftData scrolls the columns as the drawing time
 * moves. The Find methods scan from either end for the first occupied column. CurrentDrawTime and
 * ScreenWidth must be set before adding data, and ScreenWidth must be at least PIXEL_COUNT, or
 * TickPerPixel is zero and the mapping divides by zero.
 */
using System;

namespace ZalroVik
{
        public class TLine
        {
                public TPixel[] Pixels;
                public long CurrentDrawTime;
                public long ScreenWidth;

                /// <summary>
                /// A positive N moves contents toward index 0, the older end, and empties the N
                /// columns at the newest end. A negative N moves them the other way and empties the
                /// oldest columns.
                /// </summary>
                public void ShiftData(int N)
                {
                        if (N == 0) return; // Don't do anything
                        
                        int positive = N;
                        bool isReverse = false;
                        if (positive < 0)
                        {
                                positive = positive * -1;
                                isReverse = true;
                        }

                        // Data shifted off the screen shouldn't count
                        if (positive >= ScreenConstants.PIXEL_COUNT)
                        {
                                Clear();
                                return;
                        }

                        // The forward copy walks upward and the reverse copy walks downward, so
                        // each source column is read before it is overwritten. For example, with N
                        // = 2, column 0 takes column 2, then column 1 takes column 3, and so on.
                        if (!isReverse)
                        {
                                for (int j = positive; j < ScreenConstants.PIXEL_COUNT; j++)
                                        Pixels[j - positive].Assign(Pixels[j]);

                                // Vacated columns are flagged isNULL and their events cleared,
                                // as in Clear.
                                for (int k = ScreenConstants.PIXEL_COUNT - positive; k < ScreenConstants.PIXEL_COUNT; k++)
                                {
                                        Pixels[k].isNULL = true;
                                        Pixels[k].Events.Clear();
                                }
                        }
                        else
                        {
                                // Reverse version
                                for (int j = ScreenConstants.PIXEL_COUNT - 1; j >= positive; j--)
                                        Pixels[j].Assign(Pixels[j - positive]);

                                for (int k = positive - 1; k >= 0; k--)
                                {
                                        Pixels[k].isNULL = true;
                                        Pixels[k].Events.Clear();
                                }
                        }
                }
                /// <summary>
                /// Gives the MinTime of the oldest occupied column. An empty line falls back to the
                /// right edge, CurrentDrawTime.
                /// </summary>
                public long FindMinDate()
                {
                        for (int i = 0; i < ScreenConstants.PIXEL_COUNT; i++)
                                if (!Pixels[i].isNULL)
                                        return Pixels[i].MinTime;

                        return CurrentDrawTime;
                }
                /// <summary>
                /// Gives the MaxTime of the newest occupied column. An empty line falls back to the
                /// left edge, CurrentDrawTime minus ScreenWidth.
                /// </summary>
                public long FindMaxDate()
                {
                        for (int i = ScreenConstants.PIXEL_COUNT - 1; i >= 0; i--)
                                if (!Pixels[i].isNULL)
                                        return Pixels[i].MaxTime;

                        return CurrentDrawTime - ScreenWidth;
                }
                /// <summary>
                /// Value is left unchanged when every column is empty.
                /// </summary>
                public bool FindPenValue(ref float Value) // Returns true if it finds a value
                {
                        for (int i = ScreenConstants.PIXEL_COUNT - 1; i >= 0; i--)
                                if (!Pixels[i].isNULL)
                                {
                                        Value = Pixels[i].Last;
                                        return true;
                                }

                        return false;
                }
                public void Clear()
                {
                        for (int i = 0; i < ScreenConstants.PIXEL_COUNT; i++)
                        {
                                Pixels[i].isNULL = true;
                                Pixels[i].Events.Clear();
                        }
                }
                /// <summary>
                /// Integer division, so any remainder of ScreenWidth is dropped from the per-column
                /// span.
                /// </summary>
                public long TickPerPixel()
                {
                        return ScreenWidth / ScreenConstants.PIXEL_COUNT;
                }
                public void AddPoint(long Time, float Value, TSampleRate SR)
                {
                        // In batch mode, samples are dropped if they come before the batch start,
                        // or after its end once the batch is stopped. Both dates are OLE
                        // Automation dates, converted to DateTime ticks to compare with Time.
                        if (TLineGraph.BatchMode) // Filter out data not belonging to the Batch
                        {                                
                                if (TLineGraph.CBatch.State == TBatchStates.Stopped && Time > DateTime.FromOADate(TLineGraph.CBatch.EndDate).Ticks) return;
                                if (Time < DateTime.FromOADate(TLineGraph.CBatch.Date).Ticks) return;
                        }

                        // This counts columns back from the newest. For example, at 10 ticks per
                        // pixel, a sample 250 ticks before CurrentDrawTime gives 25 and lands at
                        // index PIXEL_COUNT - 26. Division truncates toward zero, so a time less
                        // than one pixel ahead of CurrentDrawTime still gives 0.
                        long PixelTime = (CurrentDrawTime - Time) / TickPerPixel();
                        if (PixelTime >= ScreenConstants.PIXEL_COUNT || PixelTime < 0) return;

                        TPixel P = Pixels[ScreenConstants.PIXEL_COUNT - 1 - PixelTime];
                        // The first sample in an empty column seeds every aggregate. Later samples
                        // widen Min and Max, and replace First or Last only when they are strictly
                        // earlier or later than the stored times.
                        if (P.isNULL)
                        {
                                P.isNULL = false;
                                P.Min = Value;
                                P.Max = Value;
                                P.Last = Value;
                                P.First = Value;
                                P.MinTime = Time;
                                P.MaxTime = Time;
                        }
                        else
                        {
                                if (Value < P.Min) P.Min = Value;
                                if (Value > P.Max) P.Max = Value;
                                if (Time < P.MinTime)
                                {
                                        P.MinTime = Time;
                                        P.First = Value;
                                }
                                if (Time > P.MaxTime)
                                {
                                        P.MaxTime = Time;
                                        P.Last = Value;
                                }
                        }
                        // SR is taken from the most recent call, whatever its timestamp.
                        P.SR = SR;
                }
                /// <summary>
                /// Uses the same batch filter and column mapping as AddPoint.
                /// </summary>
                public void AddEvent(long Time, TSampleRate SR, string Message)
                {
                        if (TLineGraph.BatchMode)
                        {                                
                                if (TLineGraph.CBatch.State == TBatchStates.Stopped && Time > DateTime.FromOADate(TLineGraph.CBatch.EndDate).Ticks) return;
                                if (Time < DateTime.FromOADate(TLineGraph.CBatch.Date).Ticks) return;
                        }

                        long PixelTime = (CurrentDrawTime - Time) / TickPerPixel();
                        if (PixelTime >= ScreenConstants.PIXEL_COUNT || PixelTime < 0) return;

                        TPixel P = Pixels[ScreenConstants.PIXEL_COUNT - 1 - PixelTime];
                        // This marks the column occupied without setting Min, Max, First, Last or
                        // their times.
                        P.isNULL = false;
                        P.Events.Add(Message);
                        P.SR = SR;
                }
                public TLine()
                {
                        // Every slot gets a TPixel, so the other methods can index any column
                        // without null checks.
                        Pixels = new TPixel[ScreenConstants.PIXEL_COUNT];
                        for (int i = 0; i < ScreenConstants.PIXEL_COUNT; i++)
                                Pixels[i] = new TPixel();
                }
        }      
        
}
