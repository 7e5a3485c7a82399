/*
 * Polls Wi-Fi status through a native library on a background thread and replaces that thread if a
 * poll hangs. InitUtil creates three auto-reset events, then starts Worker, which loops in
 * UpdateStatus, and Watcher, which loops in WatchWifi. In each round Watcher sets ready; Worker
 * waits 5 s, sets go, queries the native status, and sets done. Results stay in shared static
 * fields: Interface, SSIDString, Connected and RSSI.
 */
namespace LorroBex
{
	using System;
	using System.Text;
	using System.Runtime.InteropServices;
	using System.Threading;
	
    internal class WifiUtil
    {
        /// <summary>
        /// Entry points in io.dll. The SSID byte array is a buffer the native call fills, and the
        /// ref parameters receive the interface, connection and signal-strength values.
        /// </summary>
        [DllImport("io.dll", EntryPoint = "CreateConnection")]
        public static extern bool CreateConnection(string ConnectionName, string SSID, string Password);
        [DllImport("io.dll", EntryPoint = "DeleteConnection")]
        public static extern bool DeleteConnection();
        [DllImport("io.dll", EntryPoint = "GetStatus")]
        public static extern bool GetStatus(
            ref bool Interface,
            byte[] SSID,
            ref bool Connected,
            ref int RSSI
            );
        [DllImport("io.dll", EntryPoint = "Test")]
        public static extern bool Test(string Name, char[] ConnectionName);
        [DllImport("io.dll", EntryPoint = "EnableWifi")]
        public static extern void EnableWifi(int State);


        public static bool Interface;
        public static byte[] SSID = new byte[100];
        public static string SSIDString;
        public static bool Connected;
        public static int RSSI;
        public static AutoResetEvent ready;
        public static AutoResetEvent go;
        public static AutoResetEvent done;

        public static Thread Worker;
        public static Thread Watcher;

        public static void InitUtil()
        {
            // The events must exist before either thread starts, and Worker must exist before
            // Watcher, which may abort it.
            ready = new AutoResetEvent(false);
            go = new AutoResetEvent(false);
            done = new AutoResetEvent(false);
            
            StartWorker();
            
            Watcher = new Thread(new ThreadStart(WatchWifi));
            Watcher.IsBackground = true;
            Watcher.Priority = ThreadPriority.BelowNormal;
            Watcher.Start();
        }

        public static void UpdateStatus()
        {
            int E = 0;
            while (true)
            {
                ready.WaitOne();
                // The 5 s pause comes before go, so it sets the poll interval without counting
                // toward the 10 s limit.
                System.Threading.Thread.Sleep(5000);
                go.Set();
                GetStatus();
                done.Set();
                if (Interface)
                {
                    if (Connected)
                    {
                        continue;
                    }
                }
                E++;
            }
        }

        /// <summary>
        /// Times each status call from the go signal. If done is not set within 10 s, Wi-Fi is
        /// re-enabled and Worker is aborted and replaced by a new one.
        /// </summary>
        public static void WatchWifi()
        {
            while (true)
            {
                ready.Set();
                go.WaitOne();
                if (!done.WaitOne(10000, false))
                {
                    // The replacement Worker blocks until this loop sets ready again.
                    EnableWifi(1);
                    Worker.Abort();
                    StartWorker();
                }
            }
        }

        private static void StartWorker()
        {
            Worker = new Thread(new ThreadStart(UpdateStatus));
            Worker.IsBackground = true;
            Worker.Priority = ThreadPriority.BelowNormal;
            Worker.Start();
        }


        /// <summary>
        /// Parameterless overload: clears the 100-byte SSID buffer so a shorter name leaves no old
        /// bytes, then calls the native GetStatus with the static fields. SSIDString is refreshed,
        /// with trailing NULs and surrounding spaces trimmed, only when the native call returns
        /// true.
        /// </summary>
        public static void GetStatus()
        {
            for (int i = 0; i < 100; i++)
            {
                SSID[i] = 0;
            }

            if (GetStatus(ref Interface, SSID, ref Connected, ref RSSI))
            {
                SSIDString = ASCIIEncoding.ASCII.GetString(SSID, 0, 100).TrimEnd('\0').Trim();
            }
        }


        
    };

}
