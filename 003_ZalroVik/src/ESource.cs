using System;

namespace ZalroVik
{
    /// <summary>
    /// The address of one source: its type, slot number and channel number. An empty source is
    /// srcEMPTY on slot -1, channel -1.
    /// </summary>
    public class ESource
    {
        public TSourceType Type;
        public int SNo;
        public int CNo;

        public ESource()
        {
            Reset();
        }

        public ESource(TSourceType T, int S, int C)
        {
            Set(T, S, C);
        }

        public void Set(TSourceType T, int S, int C)
        {
            Type = T;
            SNo = S;
            CNo = C;
        }

        public void Reset()
        {
            Set(TSourceType.srcEMPTY, -1, -1);
        }

        /// <summary>
        /// The word of the source type in trend folder names: the type name without its "src"
        /// prefix, e.g. "AIN" in "0AIN03".
        /// </summary>
        public string DirName()
        {
            return Type.ToString().Substring(3);
        }

        /// <summary>
        /// The source type whose DirName is Name, or srcEMPTY when there is none.
        /// </summary>
        public static TSourceType FindType(string Name)
        {
            foreach (TSourceType T in Enum.GetValues(typeof(TSourceType)))
            {
                if (T != TSourceType.srcEMPTY && string.Compare(new ESource(T, 0, 0).DirName(), Name, true) == 0)
                    return T;
            }
            return TSourceType.srcEMPTY;
        }
    }
}
