/*
 * Runs socat to link two pseudo-terminals and waits until both links exist. Side B opens as a
 * serial port with the line settings of the RTU slave test, and socat is killed on dispose. Static
 * helpers build Modbus RTU frames with their CRC and read an exact number of bytes from a port.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;

namespace Tests
{
    /// <summary>Two linked pseudo-terminals made by socat, standing in for an RS-485 line.</summary>
    public class PtyPair : IDisposable
    {
        readonly Process socat;
        public readonly string A, B;

        public PtyPair()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pty" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            A = Path.Combine(dir, "A");
            B = Path.Combine(dir, "B");
            // raw,echo=0 keeps the terminals from translating or echoing bytes, so frames pass
            // through unchanged.
            socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + A + " pty,raw,echo=0,link=" + B) { UseShellExecute = false });
            TestArchive.WaitFor(() => File.Exists(A) && File.Exists(B), 5000);
        }

        public SerialPort OpenB()
        {
            // The 5 second ReadTimeout makes Read throw instead of hanging when the slave stays
            // silent.
            SerialPort port = new SerialPort(B, 38400, Parity.Even, 8, StopBits.One) { ReadTimeout = 5000 };
            port.Open();
            return port;
        }

        public void Dispose()
        {
            if (!socat.HasExited) socat.Kill();
        }

        /// <summary>Modbus RTU CRC-16, low byte first.</summary>
        public static byte[] WithCrc(params byte[] frame)
        {
            // Starts at 0xFFFF; each byte is XORed in and shifted right eight times, with the
            // reflected polynomial 0xA001 XORed in whenever the bit shifted out was 1.
            ushort crc = 0xFFFF;
            foreach (byte b in frame)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            byte[] all = new byte[frame.Length + 2];
            frame.CopyTo(all, 0);
            all[frame.Length] = (byte)crc;
            all[frame.Length + 1] = (byte)(crc >> 8);
            return all;
        }

        public static byte[] Read(SerialPort port, int count)
        {
            byte[] buffer = new byte[count];
            // Read may return fewer bytes than asked, so the loop continues until count bytes have
            // arrived.
            for (int got = 0; got < count; )
                got += port.Read(buffer, got, count - got);
            return buffer;
        }
    }
}
