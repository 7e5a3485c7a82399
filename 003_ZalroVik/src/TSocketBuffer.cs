/*
 * A fixed 4096-byte array used as an append buffer, with Count as the write cursor. The Add
 * methods write at Count and advance it. The Get methods read at any index and ignore Count. Clear
 * only rewinds the cursor and leaves old bytes in place. Short and Int32 values use big-endian
 * order, while Int64 values use BitConverter's host order.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;

namespace ZalroVik
{
    public class TSocketBuffer
    {
        /// <summary>
        /// Static, so changing it only affects buffers created afterwards; an Add past the end
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static int BUFFER_SIZE = 4096;
        public Byte[] data = new Byte[BUFFER_SIZE];
        public int Count = 0;


        public TSocketBuffer()
        {
            Count = 0;
        }

        
        public Byte this[int i]
        {
            get
            {
                return data[i];
            }
            set
            {
                data[i] = value;
            }
        }


        public void Clear()
        {
            Count = 0;
        }

        public void Add(Byte Value)
        {
            data[Count] = Value;            
            Count++;
        }


        /// <summary>
        /// Writes the high byte first: -2 (0xFFFE) becomes 0xFF, 0xFE.
        /// </summary>
        public void AddShort(Int16 Value)
        {
            Add((Byte)((Value & 0xFF00) / 256));
            Add((Byte)(Value & 0xFF));
        }

        public void AddInt(Int32 Value)
        {
            Add((Byte)((Value & 0xFF000000) >> 24));
            Add((Byte)((Value & 0xFF0000) >> 16));
            Add((Byte)((Value & 0xFF00) >> 8));
            Add((Byte)(Value & 0xFF));
        }

        public void AddInt64(Int64 Value)
        {
            Byte[] B = BitConverter.GetBytes(Value);
            for (int i = 0; i < 8; i++) Add(B[i]);
         }

        /// <summary>
        /// The value is built as unsigned and then cast, so bytes 0xFF, 0xFE give 65534, which
        /// becomes -2.
        /// </summary>
        public Int16 GetShort(int Index)
        {
            Int16 L = (Int16)(data[Index] * 256 + data[Index + 1]);
            return L;
        }



        public Int32 GetInt32(int i)
        {
            return ((data[i] * 256 + data[i + 1]) * 65536) + (data[i + 2] * 256) + data[i + 3];
         }

        public Int64 GetInt64(int i)
        {
            return BitConverter.ToInt64(data, i);
        }


    }
}
