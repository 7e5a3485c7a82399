using System;
using System.IO;
using System.Threading;
using Xunit;
using ZalroVik;

// The programs keep their state in static classes, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A fresh archive folder for ZalroVik's file classes, and polling for background writers.</summary>
    public static class TestArchive
    {
        public static string Create()
        {
            string dir = Path.Combine(Path.GetTempPath(), "rec" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            TUtils.MainPathDirectorty = dir;
            TUtils.CreateDirectories();
            return dir;
        }

        public static void WaitFor(Func<bool> done, int milliseconds = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out waiting");
                Thread.Sleep(50);
            }
        }
    }
}
