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

        /// <summary>
        /// Ends the receive loop of a UDP socket of the code under test with an empty datagram,
        /// before the test closes that socket. Mono retries a receive that a close interrupts on
        /// the same descriptor number, which a later socket of the test run may have taken by then.
        /// </summary>
        public static void EndReceiveLoop(System.Net.Sockets.UdpClient socket)
        {
            using (System.Net.Sockets.UdpClient sender = new System.Net.Sockets.UdpClient())
                sender.Send(new byte[0], 0, (System.Net.IPEndPoint)socket.Client.LocalEndPoint);
            WaitFor(() => !socket.Client.Poll(0, System.Net.Sockets.SelectMode.SelectRead));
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
