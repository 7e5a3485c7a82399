using System.Runtime.InteropServices;
using ZalroVik;

namespace LorroBex
{
    /// <summary>
    /// The device's memory state, read through coredll.
    /// </summary>
    public class MemoryInfo
    {
        [DllImport("coredll.dll")]
        private static extern void GlobalMemoryStatus(ref MEMORYSTATUS lpBuffer);

        public static void GetMemoryStatus(ref MEMORYSTATUS Status)
        {
            // dwLength must hold the structure size before the call.
            Status.dwLength = (uint)Marshal.SizeOf(typeof(MEMORYSTATUS));
            GlobalMemoryStatus(ref Status);
        }
    }
}
