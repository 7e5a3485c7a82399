using System;
using System.Runtime.InteropServices;

namespace LorroBex
{
    /// <summary>
    /// The device's software version and its system clock.
    /// </summary>
    public class GCNF
    {
        [DllImport("coredll.dll")]
        private static extern bool SetLocalTime(ref TimeMan.SYSTEMTIME lpSystemTime);

        /// <summary>
        /// The version of this program as text, e.g. "1.0.0.0".
        /// </summary>
        public static string EmbeddedVersion()
        {
            return typeof(GCNF).Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// The version as one number: major * 1000 + minor * 100 + build, e.g. 1.2.3 gives 1203.
        /// </summary>
        public static int IntEmbeddedVersion
        {
            get
            {
                Version V = typeof(GCNF).Assembly.GetName().Version;
                return V.Major * 1000 + V.Minor * 100 + V.Build;
            }
        }

        /// <summary>
        /// Sets the system clock to local time D.
        /// </summary>
        public static bool SetDateTime(DateTime D)
        {
            TimeMan.SYSTEMTIME T = new TimeMan.SYSTEMTIME();
            T.wYear = (short)D.Year;
            T.wMonth = (short)D.Month;
            T.wDayOfWeek = (short)D.DayOfWeek;
            T.wDay = (short)D.Day;
            T.wHour = (short)D.Hour;
            T.wMinute = (short)D.Minute;
            T.wSecond = (short)D.Second;
            T.wMilliseconds = (short)D.Millisecond;
            return SetLocalTime(ref T);
        }
    }
}
