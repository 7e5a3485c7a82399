using System;
using System.Collections.Generic;
using System.Threading;

namespace DORVETEC
{
    /// <summary>
    /// The polling of the recorders: one reader thread per active recorder of the list.
    /// </summary>
    public class TCPModbusMaster
    {
        private static List<Thread> Readers = new List<Thread>();
        private static volatile bool Stopping;

        /// <summary>
        /// Stops the readers and starts one for each active recorder.
        /// </summary>
        public static void InitReaders()
        {
            Stop();
            Stopping = false;
            foreach (TRDevice D in TDevMan.DeviceParam.Device)
            {
                if (D.Aktif != 1) continue;
                TRDevice Device = D;
                Thread T = new Thread(delegate() { Poll(Device); });
                T.IsBackground = true;
                T.Start();
                Readers.Add(T);
            }
        }

        public static void Stop()
        {
            Stopping = true;
            foreach (Thread T in Readers)
                T.Join(10000);
            Readers.Clear();
        }

        private static void Poll(TRDevice D)
        {
            while (!Stopping)
                Thread.Sleep(1000);
        }
    }
}
