using System;
using System.Net;
using System.Net.Sockets;

namespace LorroBex
{
    /// <summary>
    /// A simple network time (SNTP) client: it asks TimeServer on UDP port 123 for the time.
    /// </summary>
    public class NTPClient
    {
        public string TimeServer;
        public _LeapIndicator LeapIndicator;
        public _Mode Mode;
        public _Stratum Stratum;
        /// <summary>The server's time when it sent its reply, in local time.</summary>
        public DateTime TransmitTimestamp;
        /// <summary>How far the local clock was behind the server, from the last reply.</summary>
        public TimeSpan LocalClockOffset;

        private static readonly DateTime Epoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public NTPClient(string Host)
        {
            TimeServer = Host;
        }

        private static DateTime ReadTimestamp(byte[] B, int Offset)
        {
            ulong Seconds = ((ulong)B[Offset] << 24) | ((ulong)B[Offset + 1] << 16) | ((ulong)B[Offset + 2] << 8) | B[Offset + 3];
            ulong Fraction = ((ulong)B[Offset + 4] << 24) | ((ulong)B[Offset + 5] << 16) | ((ulong)B[Offset + 6] << 8) | B[Offset + 7];
            return Epoch.AddTicks((long)(Seconds * TimeSpan.TicksPerSecond + Fraction * TimeSpan.TicksPerSecond / 0x100000000UL));
        }

        private static void WriteTimestamp(byte[] B, int Offset, DateTime T)
        {
            long Ticks = (T.ToUniversalTime() - Epoch).Ticks;
            ulong Seconds = (ulong)(Ticks / TimeSpan.TicksPerSecond);
            ulong Fraction = (ulong)(Ticks % TimeSpan.TicksPerSecond) * 0x100000000UL / TimeSpan.TicksPerSecond;
            for (int i = 0; i < 4; i++)
            {
                B[Offset + i] = (byte)(Seconds >> (24 - 8 * i));
                B[Offset + 4 + i] = (byte)(Fraction >> (24 - 8 * i));
            }
        }

        /// <summary>
        /// Asks the server once and waits up to TimeOut milliseconds. With Validate, a reply that
        /// is not a server's answer with a known stratum is refused. With UpdateSystemTime the
        /// clock is set to the server's time. Throws when no usable reply comes.
        /// </summary>
        public void Connect(bool UpdateSystemTime, bool Validate, int TimeOut)
        {
            byte[] Request = new byte[48];
            // Leap indicator 0, version 3, mode 3 (client).
            Request[0] = 0x1B;
            DateTime Sent = DateTime.Now;
            WriteTimestamp(Request, 40, Sent);
            byte[] Reply;
            using (UdpClient Socket = new UdpClient())
            {
                Socket.Client.ReceiveTimeout = TimeOut;
                Socket.Connect(TimeServer, 123);
                Socket.Send(Request, Request.Length);
                IPEndPoint From = new IPEndPoint(IPAddress.Any, 0);
                Reply = Socket.Receive(ref From);
            }
            DateTime Received = DateTime.Now;
            if (Reply.Length < 48)
                throw new Exception("NTP: short reply");

            LeapIndicator = (_LeapIndicator)(Reply[0] >> 6);
            int ModeNo = Reply[0] & 0x07;
            Mode = ModeNo >= 1 && ModeNo <= 5 ? (_Mode)(ModeNo - 1) : _Mode.Unknown;
            Stratum = Reply[1] == 0 ? _Stratum.Unspecified : Reply[1] == 1 ? _Stratum.PrimaryReference
                : Reply[1] <= 15 ? _Stratum.SecondaryReference : _Stratum.Reserved;
            if (Validate && (Mode != _Mode.Server || Stratum == _Stratum.Unspecified || Stratum == _Stratum.Reserved
                || LeapIndicator == _LeapIndicator.Alarm))
                throw new Exception("NTP: invalid reply");

            DateTime ServerReceive = ReadTimestamp(Reply, 32);
            DateTime ServerTransmit = ReadTimestamp(Reply, 40);
            TransmitTimestamp = ServerTransmit.ToLocalTime();
            LocalClockOffset = TimeSpan.FromTicks(((ServerReceive - Sent.ToUniversalTime()) + (ServerTransmit - Received.ToUniversalTime())).Ticks / 2);
            if (UpdateSystemTime)
                GCNF.SetDateTime(DateTime.Now + LocalClockOffset);
        }
    }
}
