namespace ZalroVik
{
    /// <summary>
    /// Liveness flags of the worker threads. Each thread sets its flag on every pass; the watchdog
    /// counts 50 ms ticks while a flag stays clear and fails once the count passes flagWait. A
    /// counter of -1 means the thread has not started and is not watched.
    /// </summary>
    public class TWatchdog
    {
        public enum watchdogFlagType
        {
            FileWriter = 0,
            Calculation,
            SlotExternalDraw,
            ExternalSerialDraw,
            Count
        }

        public static bool[] watchdogFlags = new bool[(int)watchdogFlagType.Count];
        public static int[] FlagCounter = new int[] { -1, -1, -1, -1 };
        /// <summary>60 s for every thread.</summary>
        public static int[] flagWait = new int[] { 1200, 1200, 1200, 1200 };
    }
}
