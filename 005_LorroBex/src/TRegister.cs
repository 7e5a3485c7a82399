/*
 * Maps register addresses to byte arrays that hold the current values of device sources, so the
 * values can be served as 16-bit registers. Register is the entry point. Addresses below 100 go to
 * RegisterE, a fixed layout that also exposes configuration and log counters. Addresses from 100
 * to MAX_ADRESS go through RegisterN and FindSrc to an ESource, which FindBytes then encodes.
 * Addresses from 400 to 2000 are read from the shared ModbusTable, which has to be assigned and
 * initialised first. Each call also sets RegNo to the word of the returned multi-word value that
 * the address points at.
 */
using System;
using System.Text;
using System.Resources;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Forms;
using System.IO.Ports;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using ZalroVik;


namespace LorroBex
{
    /// <summary>
    /// A raw store of two bytes per register for addresses StartAddress to EndAddress inclusive,
    /// which is 1601 registers.
    /// </summary>
    public class TModbusTable
    {
        public const int StartAddress = 400;
        public const int EndAddress = 2000;

        /// <summary>
        /// Stays null until Init runs, so Get throws before then.
        /// </summary>
        public byte[] Table;

        public byte Get(int i)
        {
            return Table[i];
        }

        public void Init()
        {
            // (2000 - 400) * 2 + 2 = 3202 bytes: two bytes for each of the 1601 addresses, the
            // last one included.
            Table = new byte[(EndAddress - StartAddress) * 2 + 2];
        }
    }

    public static class TRegister
    {
        /// <summary>
        /// Returns the value of the source as bytes. Analog values take 4 bytes, either a float or
        /// a packed scaled integer. Digital and fault groups take a 4-byte uint. Totalizers take 8
        /// bytes, either a double or a scaled Int64. Any other type gives 2 zero bytes.
        /// </summary>
        public static byte[] FindBytes(ESource S, bool Float)
        {
            if (TSourceManager.IsAnalog(S))
            {
                float PV;
                Int16 DP;

                // A missing analog source reads as value 0 with 0 decimals rather than failing.
                if (TSourceManager.IsSourceExists(S))
                {
                    TSource Src = TSourceManager.SourceGroups[(int)S.Type, S.SNo].Sources[S.CNo];
                    PV = (float)Src.PV;
                    DP = (Int16)Src.DP;
                }
                else
                {
                    PV = 0;
                    DP = 0;

                }
                if (Float)
                {
                    return BitConverter.GetBytes(PV);
                }
                // Scales the value to an integer by its decimal places. For example, PV 12.34 with
                // DP 2 gives 1234.
                Int16 S1 = (Int16)(PV * Math.Pow(10, DP));

                // Packs the scaled value into the high 16 bits and DP into the low 16 bits. For
                // example, 1234 * 65536 + 2 = 80871426.
                int I = S1 * 0x10000 + DP;
                return BitConverter.GetBytes(I);
            }

            if (TSourceManager.IsDigital(S) || TSourceManager.IsFault(S))
            {
                uint V;
                if (TSourceManager.IsDigital(S))
                    V = TSourceManager.GroupDigitalPV(S, 0);
                else
                    V = TSourceManager.GroupErrorPV(S, 0);


                return BitConverter.GetBytes(V);
            }

            if (TSourceManager.IsTot(S))
            {
                // The cast assumes any entry in a totalizer group is a TTOTParam. The null checks
                // below then make a missing entry read as 0.
                TTOTParam TOT = (TTOTParam)TSourceManager.SourceGroups[(int)S.Type, S.SNo].Sources[S.CNo];
                double PV = 0;
                if (TOT != null)
                    PV = TOT.PV;

                if (Float)
                {
                    return BitConverter.GetBytes(PV);
                }
                int TotDP = TOT != null ? TOT.GetDP() : 0;
                Int64 S1 = (Int64)(PV * Math.Pow(10, TotDP));
                return BitConverter.GetBytes(S1);

            }


            return new byte[sizeof(Int16)];

        }

        /// <summary>
        /// Decodes an offset from address 100 into a source and into RegNo, the word index within
        /// that source's value. Sources with 4-byte values take 2 words, and totalizers and Analog
        /// 1 take 4 words.
        /// </summary>
        public static ESource FindSrc(int i, ref Int32 RegNo)
        {
            ESource Source = new ESource();

            // 4 slots of 18 words each, which is 9 sources of 2 words. For example, i = 23 gives
            // SNo 1, no (23 % 18) / 2 = 2 and RegNo 1, which is input channel 2 of slot 1.
            if (i < 72)//Analog 0
            {
                RegNo = i % 2;
                Source.SNo = i / 9 / 2;
                int no = (i % 18) / 2;
                // Only the first three positions have a channel number. The remaining positions
                // pick a source type alone.
                if (no < 3)
                {
                    Source.Type = TSourceType.srcAIN;
					Source.CNo = no;
                }
				else if (no == 3)    Source.Type = TSourceType.SRC_AI_RTD;
				else if (no == 4)    Source.Type = TSourceType.SRC_AI_FRQ;
				else if (no == 5)    Source.Type = TSourceType.SRC_AI_RES;
                else if (no == 6) Source.Type = TSourceType.SRC_AI_VIRTUAL;
                else if (no == 7)    Source.Type = TSourceType.SRC_AI_MATH;
				else if (no == 8) Source.Type = TSourceType.SRC_AI_MGA; 
            }
            else if (i < 94)//Digital 0
            {
                // 11 sources of 2 words: eight input channels, then three combined sources.
                Source.SNo = 0;
                RegNo = (i - 72) % 2;
                int no = (i - 72) / 2;
                if (no < 8)
                {
                    Source.Type = TSourceType.srcDIN;
                    Source.CNo = no;
                }
                else if (no == 8)
                    Source.Type = TSourceType.SRC_D_OR;
                else if (no == 9)
                    Source.Type = TSourceType.SRC_D_PLS;
                else if (no == 10)
                    Source.Type = TSourceType.SRC_D_DINT;
            }
            else if (i < 98)//Errors 0
            {
                // Two error sources of 2 words each.
                Source.SNo = 0;
                int no = (i - 94) / 2;
                RegNo = (i - 94) % 2;
                if (no == 0)
                    Source.Type = TSourceType.SRC_SYSERR;
                else if (no == 1)
                    Source.Type = TSourceType.SRC_MODERR;
            }
            else if (i < 120)//Digital 1
            {
                // Same 11-source layout as Digital 0, using the DINT types.
                Source.SNo = 0;
                int no = (i - 98) / 2;
                RegNo = (i - 98) % 2;
                if (no < 8)
                {
                    Source.Type = TSourceType.SRC_DINT;
                    Source.CNo = no;
                }
                else if (no == 8) Source.Type = TSourceType.SRC_DINT_OR;
                else if (no == 9) Source.Type = TSourceType.SRC_DINT_PLS;
                else if (no == 10) Source.Type = TSourceType.SRC_DINT_DINT;
            }
            else if (i < 168)//Analog 1
            {
                // 4 slots of 12 words, which is three channels of 4 words each. For example, i =
                // 137 gives offset 17, SNo 1, RegNo 1 and channel 5 / 4 = 1.
                Source.SNo = (i - 120) / 12;
                RegNo = (i - 120) % 4;

                int no = (i - 120) % 12 / 4;
                Source.Type = TSourceType.SRC_AINT;
                Source.CNo = no;
            }
            else if (i < 200)//Totalizers
            {
                // Eight totalizers of 4 words, matching the 8-byte values FindBytes returns for
                // them.
                Source.SNo = 0;
                RegNo = (i - 168) % 4;
                int no = (i - 168) / 4;          
                Source.Type = TSourceType.SRC_TOT;
                Source.CNo = no;
            }
            else if (i <= MAX_ADRESS)//AI Totals
            {
                // This branch compares the offset, not the address, with MAX_ADRESS. With
                // MAX_ADRESS 331, RegisterN passes offsets of at most 231, so channels 0 to 7 are
                // reachable.
                Source.SNo = 0;
                RegNo = (i - 200) % 4;
                int no = (i - 200) / 4;
                Source.Type = TSourceType.srcAINTOT;
                Source.CNo = no;
            }


            return Source;
        }

        public static byte[] RegisterN(Int32 i, ref Int32 RegNo, bool Float)
        {
            // Rejects its own out-of-range addresses, so it returns 2 zero bytes even when called
            // directly.
            if (i < 100 || i > MAX_ADRESS)
            {
                RegNo = 0;
                return new byte[sizeof(Int16)];
            }

            i -= 100;

            ESource Source = FindSrc(i, ref RegNo);
            return FindBytes(Source, Float);
        }


        /// <summary>
        /// Must be assigned and initialised before any address from 400 to 2000 is read.
        /// </summary>
        public static TModbusTable ModbusTable;
        /// <summary>
        /// Public and writable. Changing it moves the upper bound that both Register and RegisterN
        /// use.
        /// </summary>
        public static int MAX_ADRESS = 331;

        public static byte[] Register(Int32 i, ref Int32 RegNo, bool Float)
        {
            if (i < 100)
                return RegisterE(i, ref RegNo, Float);
            else if (i <= MAX_ADRESS)
                return RegisterN(i, ref RegNo, Float);

            // Addresses 332 to 399 and anything above 2000 fall through to the zero reply below.
            if (i >= 400 && i <= 2000)
            {
                RegNo = 0;
                // For example, address 401 gives index 2 and returns Table[3] followed by
                // Table[2], so the two stored bytes come out in reverse order.
                int index = ((int)(i - TModbusTable.StartAddress)) * 2;
                return new byte[] { ModbusTable.Get(index + 1), ModbusTable.Get(index) };
            }
            else
            {
                RegNo = 0;
                byte[] bytes = new byte[sizeof(Int16)];              
                return bytes;
            }
        }

        /// <summary>
        /// Serves the fixed layout below address 100. Words 0 to 83 carry source values and words
        /// 84 to 99 carry device counters.
        /// </summary>
        public static byte[] RegisterE(Int32 i, ref Int32 RegNo, bool Float)
        {
            float PV = 0;
            Int16 DP = 0;
            if (i < 0)
            {
                RegNo = 0;
                return new byte[sizeof(Int16)];
            }

            if (i > 83)
            {
                // rno 0 to 3 is the configuration date. After that, each pair of words selects the
                // next counter in the order used below.
                Int32 rno = i - 84;
                if (rno < 4)
                {
                    RegNo = rno % 2;
                    return BitConverter.GetBytes(TDevMan.Param.ConfigurationDate);
                }
                else if (rno < 6)
                {
                    RegNo = rno % 2;
                    return BitConverter.GetBytes(GCNF.IntEmbeddedVersion);
                }
                else if (rno < 8)
                {
                    RegNo = rno % 2;
                    return BitConverter.GetBytes(TAlarms.Filer.RNo);
                }
                else if (rno < 10)
                {
                    RegNo = rno % 2;
                    return BitConverter.GetBytes(TDINLogs.Filer.RNo);
                }
                else if (rno < 12)
                {
                    RegNo = rno % 2;
                    return BitConverter.GetBytes(TTotMan.Filer.RNo);
                }
                else if (rno < 14)
                {
                    RegNo = rno % 2;
                    return BitConverter.GetBytes(TILogMan.Filer.RNo);
                }
                else if (rno < 16)
                {
                    RegNo = rno % 2;
                    return BitConverter.GetBytes(TOLogMan.Filer.RNo);
                }
                else
                {
                    // Reached only when rno is 16 or more, which Register never passes because it
                    // sends only addresses below 100 here.
                    RegNo = 0;
                    return new byte[sizeof(Int16)];
                }
            }
            else
            {
                int slot;
                int no;
                TSourceType type;

                RegNo = i % 2;

                if (i < 32)
                {
                    // 4 slots of 8 words, which is four channels of 2 words each. For example, i =
                    // 13 gives slot 1, channel 2 and RegNo 1.
                    slot = i / 8;
                    no = (i % 8) / 2;
                    type = TSourceType.srcAIN;
                }
                else if (i < 44)
                {
                    slot = 0;
                    // Words 32 to 43 cover six digital channels, and the branches below give six
                    // error entries and then fourteen DINT entries.
                    no = (i - 32) / 2;
                    type = TSourceType.srcDIN;
                }
                else if (i < 56)
                {
                    slot = 0;
                    no = (i - 44) / 2;
                    type = TSourceType.SRC_SYSERR;
                }
                else
                {
                    slot = 0;
                    no = (i - 56) / 2;
                    type = TSourceType.SRC_DINT;
                }

                // Channel 3 of an analog slot is not read from the source groups. It takes the
                // slot's FindDINPV value with 0 decimals.
                if (type == TSourceType.srcAIN && no == 3)
                {
                    PV = TDevMan.Param.Slot[slot].FindDINPV();
                    DP = 0;

                }
                else
                {
                    if (TSourceManager.IsSourceExists(new ESource() { CNo = no, SNo = slot, Type = type }))
                    {
                        TSource Src = TSourceManager.SourceGroups[(int)type, slot].Sources[no];
                        PV = (float)Src.PV;
                        DP = (Int16)Src.DP;
                    }
                    else
                    {
                        PV = 0;
                        DP = 0;

                    }
                }



                if (Float)
                {
                    // Unlike FindBytes, the float bytes are returned in reverse order of
                    // BitConverter's output.
                    byte[] bytes = BitConverter.GetBytes(PV);
                    byte[] bytes2 = new byte[4];
                    bytes2[3] = bytes[0];
                    bytes2[2] = bytes[1];
                    bytes2[1] = bytes[2];
                    bytes2[0] = bytes[3];
                    return bytes2;
                }
                // Same packing as FindBytes: the scaled value in the high 16 bits and DP in the
                // low 16 bits.
                Int16 S = (Int16)(PV * Math.Pow(10, DP));

                int I = S * 0x10000 + DP;
                return BitConverter.GetBytes(I);
            }
        }
    }




    /// <summary>
    /// P/Invoke declarations for coredll.dll calls that read and set how many memory pages are
    /// split between storage and RAM.
    /// </summary>
    class NativeMethods
    {

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool GetSystemMemoryDivision(ref Int32 lpdwStorePages, ref Int32 lpdwRamPages, ref Int32 lpdwPageSize);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool SetSystemMemoryDivision(Int32 dwStorePages);
    }


}
