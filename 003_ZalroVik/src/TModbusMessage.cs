/*
 * Holds one Modbus exchange: the request bytes built by the Add methods, the reply bytes filled in
 * by the sender, the outcome, and a per-message retry count and response wait in milliseconds. The
 * builders write values most significant byte first. The Take readers decode big-endian values
 * from Recieved or a given buffer by reversing the bytes before BitConverter reads them in host
 * order, so they assume a little-endian host. A new message defaults to one try, 50 ms, RS-485 and
 * integer registers, and reports mrNORESPONSE until it is sent.
 */
using System;
using System.Collections.Generic;

namespace ZalroVik
{
    public class TModbusMessage
    {
        public TModbusResult Result;
        public List<byte> Sent;
        public List<byte> Recieved;
        public int TRY_COUNT;
        public int EstimatedResponseTime;
        public string IP;

        public TModbusConnectionType Type;
        public TRegisterType RegType;

        /// <summary>
        /// Copies only the settings; the request bytes, reply bytes and Result stay as they are.
        /// </summary>
        public void Copy(TModbusMessage V)
        {
            TRY_COUNT = V.TRY_COUNT;
            EstimatedResponseTime = V.EstimatedResponseTime;
            IP = V.IP;
            Type = V.Type;
            RegType = V.RegType;
        }
        public TModbusMessage()
        {
            Result = TModbusResult.mrNORESPONSE;
            Sent = new List<byte>();
            Recieved = new List<byte>();
            TRY_COUNT = 1;
            EstimatedResponseTime = 50;
            Type = TModbusConnectionType.modbus485;
            RegType = TRegisterType.regInteger;
        }
        /// <summary>
        /// Prepares the message for reuse, which also removes the CRC bytes the sender appended to
        /// Sent.
        /// </summary>
        public void Init()
        {
            Result = TModbusResult.mrNORESPONSE;
            Sent.Clear();
            Recieved.Clear();
        }
        public void Add(byte Value)
        {
            Sent.Add(Value);
        }
        /// <summary>
        /// 0x1234 gives bytes 0x12, 0x34; -2 gives 0xFF, 0xFE.
        /// </summary>
        public void AddShort(Int16 Value)
        {
            Sent.Add((byte)((Value & 0xff00) / 256));
            Sent.Add((byte)(Value & 0x00ff));

        }
        /// <summary>
        /// 0x12345678 gives bytes 0x12, 0x34, 0x56, 0x78.
        /// </summary>
        public void AddInt(int Value)
        {
            Sent.Add((byte)((Value & 0xff000000) >> 24));
            Sent.Add((byte)((Value & 0x00ff0000) >> 16));
            Sent.Add((byte)((Value & 0x0000ff00) >> 8));
            Sent.Add((byte)(Value & 0x000000ff));

        }
        /// <summary>
        /// Reads register i of consecutive two-byte registers starting at Ofset: Ofset 3 and i 1
        /// read Recieved[5] and [6]; bytes 0xFF, 0xFE give 65534, which the cast turns into -2.
        /// </summary>
        public Int16 TakeShort(int Ofset, int i)
        {
            return (Int16)(Recieved[Ofset + (i * 2)] * 256 + Recieved[Ofset + (i * 2) + 1]);
        }
        public UInt16 TakeUnsignedShort(int Ofset, int i)
        {
            return (UInt16)(Recieved[Ofset + (i * 2)] * 256 + Recieved[Ofset + (i * 2) + 1]);
        }
        /// <summary>
        /// Reads at a byte offset in the given buffer rather than counting items from Recieved.
        /// </summary>
        public static int TakeInt32(ref byte[] Buffer, int Ofset)
        {
            var result = BitConverter.ToInt32(new byte[] { Buffer[Ofset + 3], Buffer[Ofset + 2], Buffer[Ofset + 1], Buffer[Ofset] }, 0);
            return result;
        }
        /// <summary>
        /// i counts four-byte items, so Ofset 3 and i 2 read Recieved[11] to [14].
        /// </summary>
        public UInt32 TakeUnsignedInt32(int Ofset, int i)
        {
            var result = BitConverter.ToUInt32(new byte[] { Recieved[Ofset + (i * 4) + 3], Recieved[Ofset + (i * 4) + 2], Recieved[Ofset + (i * 4) + 1], Recieved[Ofset + (i * 4)] }, 0);
            return result;
        }
        /// <summary>
        /// Each byte becomes the char with the same code, so 0x41 gives 'A'; Length 0 gives an
        /// empty string.
        /// </summary>
        public string TakeString(int Start, Int32 Length)
        {
            char[] Result = new char[Length];

            for (int i = 0; i < Length; i++)
                Result[i] = (char)Recieved[Start + i];

            return new string(Result, 0, Length);
        }
        public Int32 TakeInt32(Int32 Ofset, int i)
        {
            var result = BitConverter.ToInt32(new byte[] { Recieved[Ofset + (i * 4) + 3], Recieved[Ofset + (i * 4) + 2], Recieved[Ofset + (i * 4) + 1], Recieved[Ofset + (i * 4)] }, 0);
            return result;
        }
        public Single TakeFloat(Int32 Ofset, int i)
        {
            var result = BitConverter.ToSingle(new byte[] { Recieved[Ofset + (i * 4) + 3], Recieved[Ofset + (i * 4) + 2], Recieved[Ofset + (i * 4) + 1], Recieved[Ofset + (i * 4)] }, 0);
            return result;
        }
        public static Single TakeFloat(ref byte[] Buffer, int Ofset)
        {
            var result = BitConverter.ToSingle(new byte[] { Buffer[Ofset + 3], Buffer[Ofset + 2], Buffer[Ofset + 1], Buffer[Ofset] }, 0);
            return result;
        }
        /// <summary>
        /// i counts eight-byte items, so Ofset 3 and i 1 read Recieved[11] to [18].
        /// </summary>
        public Double TakeDouble(Int32 Ofset, int i)
        {
            var result = BitConverter.ToDouble(new byte[] { Recieved[Ofset + (i * 8) + 7], Recieved[Ofset + (i * 8) + 6], Recieved[Ofset + (i * 8) + 5], Recieved[Ofset + (i * 8) + 4], Recieved[Ofset + (i * 8) + 3], Recieved[Ofset + (i * 8) + 2], Recieved[Ofset + (i * 8) + 1], Recieved[Ofset + (i * 8)] }, 0);
            return result;
        }
        public static Double TakeDouble(ref byte[] Buffer, int Ofset)
        {
            var result = BitConverter.ToDouble(new byte[] { Buffer[Ofset + 7], Buffer[Ofset + 6], Buffer[Ofset + 5], Buffer[Ofset + 4], Buffer[Ofset + 3], Buffer[Ofset + 2], Buffer[Ofset + 1], Buffer[Ofset] }, 0);
            return result;
        }
        public Int64 TakeLongInt(Int32 Ofset, int i)
        {
            var result = BitConverter.ToInt64(new byte[] { Recieved[Ofset + (i * 8) + 7], Recieved[Ofset + (i * 8) + 6], Recieved[Ofset + (i * 8) + 5], Recieved[Ofset + (i * 8) + 4], Recieved[Ofset + (i * 8) + 3], Recieved[Ofset + (i * 8) + 2], Recieved[Ofset + (i * 8) + 1], Recieved[Ofset + (i * 8)] }, 0);
            return result;
        }
        /// <summary>
        /// Unlike the Take readers, this copies the bytes without reversing them, reading from the
        /// absolute index i, so the value is decoded in host byte order.
        /// </summary>
        public Int64 GetInt64(int i)
        {
            byte[] t = new byte[8];
            for (int ii = 0; ii < 8; ii++) t[ii] = Recieved[i + ii];
            return BitConverter.ToInt64(t, 0);
        }
        public UInt64 TakeUnsignedLongInt(Int32 Ofset, int i)
        {
            var result = BitConverter.ToUInt64(new byte[] { Recieved[Ofset + (i * 8) + 7], Recieved[Ofset + (i * 8) + 6], Recieved[Ofset + (i * 8) + 5], Recieved[Ofset + (i * 8) + 4], Recieved[Ofset + (i * 8) + 3], Recieved[Ofset + (i * 8) + 2], Recieved[Ofset + (i * 8) + 1], Recieved[Ofset + (i * 8)] }, 0);
            return result;
        }
    }
}
