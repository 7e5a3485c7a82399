/*
 * Runs Modbus RTU request and reply exchanges over one serial port on a dedicated background
 * thread. A caller builds a TModbusMessage and passes it to SendMessage. SendMessage waits until
 * the worker signals ready, stores the message in the shared Task field, signals go and blocks on
 * sent. The worker appends the CRC, writes the frame, waits the message's response time, finds the
 * reply start, checks its CRC and records Result, repeating up to TRY_COUNT times and updating
 * optional diagnostic counters. Configure must run first to open the port and start the worker,
 * and Close stops both.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
namespace ZalroVik
{
    public class TModbus
    {
        /// <summary>
        /// These constructor settings are replaced by Configure before the port is opened.
        /// </summary>
        private SerialPort Serial;
        /// <summary>
        /// Handshake events between SendMessage and Sender: the worker sets ready when idle, the
        /// caller sets go once Task holds a new message, and the worker sets sent when all tries
        /// are finished.
        /// </summary>
        public AutoResetEvent ready, go, sent;

        /// <summary>
        /// Message being handled, shared by both threads: the caller writes it only after ready,
        /// and the worker reads it only after go.
        /// </summary>
        private TModbusMessage Task;
        private Thread Worker;
        /// <summary>
        /// Optional; each counter method does nothing while it is null.
        /// </summary>
        public TSerialDiagnostic Diag;

        public void IncTotalSent()
        {
            if (Diag != null)
            {
                Diag.TotalSent++;
            }
        }
        /// <summary>
        /// Per-address counts cover slave addresses 1 to 16 only, so address 5 goes to
        /// AddressError[4]; any other address reaches only the total.
        /// </summary>
        public void IncTotalCRCError()
        {
            if (Diag != null)
            {
                Diag.TotalCRCError++;
                if ((Task.Sent[0] >= 1) && (Task.Sent[0] <= 16) && (Diag.AddressError != null))
                {
                    Diag.AddressError[Task.Sent[0] - 1]++;
                }
            }
        }
        /// <summary>
        /// Same counting as IncTotalCRCError, but for tries where no reply frame start was found.
        /// </summary>
        public void IncTotalNoResponse()
        {
            if (Diag != null)
            {
                Diag.TotalNoResponse++;
                if ((Task.Sent[0] >= 1) && (Task.Sent[0] <= 16) && (Diag.AddressError != null))
                {
                    Diag.AddressError[Task.Sent[0] - 1]++;
                }
            }
        }
        public void IncTotalOK()
        {
            if (Diag != null)
            {
                Diag.TotalOK++;
            }
        }


        /// <summary>
        /// The worker resets this and then waits on it for up to EstimatedResponseTime ms after
        /// each write, so setting it from another thread during the wait ends the wait early.
        /// </summary>
        public ManualResetEvent WaitEvent = new ManualResetEvent(false);
        /// <summary>
        /// The worker checks Stop at the top of its loop and again right after waking on go.
        /// </summary>
        public bool Stop = false;
        public bool Started = false;

        public TModbus()
        {
            Serial = new SerialPort("COM1", 38400, Parity.Even, 8, StopBits.One);
            Task = new TModbusMessage();
            ready = new AutoResetEvent(false);
            go = new AutoResetEvent(false);
            sent = new AutoResetEvent(false);
        }
        /// <summary>
        /// Applies the settings with no handshake and a 1000 ms write timeout, opens the port, then
        /// starts a high-priority background worker; if Open throws, no worker is started and
        /// Started is left as it was.
        /// </summary>
        public void Configure(string PortName, int Baud, Parity Prty, int DataBits, StopBits StopBit)
        {
            if (Serial.IsOpen) Serial.Close();
            Serial.PortName = PortName;
            Serial.BaudRate = Baud;
            Serial.Parity = Prty;
            Serial.DataBits = DataBits;
            Serial.StopBits = StopBit;
            Serial.Handshake = Handshake.None;
            Serial.WriteTimeout = 1000;
            Serial.ReadBufferSize = 1024;

            Serial.Open();

            Stop = false;
            Worker = new Thread(Sender);
            Worker.IsBackground = true;
            Worker.Priority = ThreadPriority.Highest;
            Started = true;
            Worker.Start();
        }

        public void Close()
        {
            // Stop is set before go is signalled, so the woken worker leaves the loop without
            // sending.
            Stop = true;
            if (Started)
            {
                go.Set();
                if (!Worker.Join(0))
                {
                    Worker.Join();
                }
                Started = false;
            }
            Serial.Close();


        }

        /// <summary>
        /// Modbus CRC-16: starts at 0xFFFF, XORs each byte into the low bits, then shifts right
        /// eight times, XORing 0xA001 whenever a 1 bit drops out; what 1 selects the high byte and
        /// any other value the low byte.
        /// </summary>
        private UInt16 CRC(List<byte> Data, int what)
        {
            UInt16 CrcWord = 0xffff;
            UInt16 odd;
            UInt16 temp;
            for (int i = 0; i < Data.Count; i++)
            {
                temp = Data[i];
                CrcWord ^= temp;
                for (int j = 0; j < 8; j++)
                {
                    odd = (UInt16)(CrcWord & 0x0001);
                    CrcWord >>= 1;
                    if (odd == 1)
                        CrcWord ^= 0xa001;
                }
            }

            // For a CRC of 0x1241 this gives 0x12, and the low-byte branch gives 0x41.
            if (what == 1) return (UInt16)((CrcWord & 0xFF00) / 256);
            else return (UInt16)((CrcWord & 0x00FF));
        }
        /// <summary>
        /// Blocks until the worker has finished every try, after which M.Result and M.Recieved hold
        /// the outcome; Configure must have started the worker, otherwise ready is never set and
        /// this waits forever.
        /// </summary>
        public void SendMessage(TModbusMessage M)
        {
            ready.WaitOne();
            ready.Reset();
            Task = M;
            go.Set();
            sent.Reset();
            sent.WaitOne();
        }
        /// <summary>
        /// Reads Count registers from SourceAddress with function 3, then writes the same words to
        /// DestAddress on the same slave with function 16; returns true only when both exchanges
        /// succeed.
        /// </summary>
        public bool BlockCopy(short Address, short SourceAddress, short DestAddress, short Count)
        {
            TModbusMessage M = new TModbusMessage();

            M.Add((byte)(Address));
            M.Add(0x03);
            M.AddShort(SourceAddress);
            M.AddShort(Count);
            SendMessage(M);
            if (M.Result == TModbusResult.mrOK)
            {
                TModbusMessage N = new TModbusMessage();
                N.Add((byte)Address);
                N.Add(16);
                N.AddShort(DestAddress);
                N.AddShort(Count);
                N.Add((byte)(2 * Count));
                // Register data in a function 3 reply starts after the address, function code and
                // byte count, so Count 2 copies Recieved[3] to Recieved[6].
                for (int i = 0; i < (2 * Count); i++)
                {
                    N.Add(M.Recieved[3 + i]);
                }
                SendMessage(N);
                if (N.Result == TModbusResult.mrOK)
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Writes one register with function 6 and returns the exchange's Result.
        /// </summary>
        public TModbusResult SendWord(short Adres, short RegAdres, short Value)
        {
            TModbusMessage M = new TModbusMessage();

            M.Add((byte)(Adres));
            M.Add(0x06);
            M.AddShort(RegAdres);
            M.AddShort(Value);
            SendMessage(M);

            return M.Result;
        }

        /// <summary>
        /// Worker loop: announces it is idle, sleeps until go, then performs the exchange for Task
        /// and releases the caller.
        /// </summary>
        private void Sender()
        {
            while (!Stop)
            {
                ready.Set();
                go.WaitOne();
                if (Stop) break;
                int TryCount = Task.TRY_COUNT;
                bool OK = false;
                // The CRC covers the request bytes only and is appended low byte first, as Modbus
                // expects; Sent keeps these two bytes afterwards, so a message sent again must be
                // rebuilt or passed through Init first.
                UInt16 crc0 = CRC(Task.Sent, 0);
                UInt16 crc1 = CRC(Task.Sent, 1);
                Task.Sent.Add((byte)crc0);
                Task.Sent.Add((byte)crc1);

                while ((TryCount > 0) && !OK)
                {
                    TryCount--;
                    Serial.RtsEnable = true;
                    Serial.Write(Task.Sent.ToArray(), 0, Task.Sent.Count);

                    IncTotalSent();

                    Serial.RtsEnable = false;
                    // Drops bytes still buffered from earlier traffic so they are not parsed as
                    // this reply.
                    Serial.DiscardInBuffer();
                    WaitEvent.Reset();
                    WaitEvent.WaitOne(Task.EstimatedResponseTime, false);


                    Task.Recieved.Clear();
                    byte ActualRecieve;
                    byte PreviousRecieve = 0xFF;

                    // Bytes are skipped until a pair matches the request's address and function
                    // code, and everything after that goes into Recieved. A reply whose function
                    // byte differs from the request's is never matched and counts as no response.
                    // Only bytes already buffered when the wait ends are read.
                    bool FrameBeginFound = false;
                    while (Serial.BytesToRead > 0)
                    {
                        ActualRecieve = (byte)Serial.ReadByte();
                        if (FrameBeginFound)
                        {
                            Task.Recieved.Add(ActualRecieve);
                        }
                        else
                        {
                            if ((ActualRecieve == Task.Sent[1]) && (PreviousRecieve == Task.Sent[0]))
                            {
                                Task.Recieved.Add(PreviousRecieve);
                                Task.Recieved.Add(ActualRecieve);
                                FrameBeginFound = true;
                            }
                            else
                            {
                                PreviousRecieve = ActualRecieve;
                            }
                        }
                    }

                    if (Task.Recieved.Count > 0)
                    {
                        if (CheckCRC(Task.Recieved))
                        {
                            if ((Task.Recieved.Count > 2) && (Task.Sent.Count > 2) && (Task.Recieved[1] == Task.Sent[1]))
                            {
                                Task.Result = TModbusResult.mrOK;
                                OK = true;

                                IncTotalOK();
                            }
                        }
                        else
                        {
                            Task.Result = TModbusResult.mrERROR;
                            IncTotalCRCError();
                        }
                    }
                    else
                    {
                        Task.Result = TModbusResult.mrNORESPONSE;
                        IncTotalNoResponse();
                    }
                }

                // Releases the caller in SendMessage; the loop then sets ready again for the next
                // message.
                sent.Set();
                go.Reset();
            }

        }

        /// <summary>
        /// Running the CRC over a frame that includes its own two CRC bytes gives zero when the
        /// frame is intact, so both halves are compared with zero.
        /// </summary>
        private bool CheckCRC(List<byte> Data)
        {
            return ((CRC(Data, 0) == 0) & ((CRC(Data, 1) == 0)));
        }




    }

}
