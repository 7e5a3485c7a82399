/*
 * Defines a calibration record that turns a channel offset into a register address, and a Modbus
 * TCP client that sends one request and waits for its reply on port 502. SendMessage drives the
 * exchange: it reconnects when needed, sends, then receives. Each step blocks on an AutoResetEvent
 * that the matching async callback sets after writing shared flags (connected, DataSent,
 * DataRecieved, ByteRead). On failure it drops the socket and retries up to the message's try
 * count.
 */
using System;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

#pragma warning disable 114
namespace LorroBex
{
    public class ECalibrationStructEx
    {
        public string CalName;
        public int RegStartAddress;
        public int ADKanal;
        public Int16 Gain;
        public ECalibrationStructEx()
        { }

        public ECalibrationStructEx(string CN,int RSA,int AK, Int16 G)
        {
            CalName = CN;
            RegStartAddress = RSA;
            ADKanal = AK;
            Gain = G;
        }
        
        /// <summary>
        /// Adds offset C to the start address and casts to 16 bits; start 100 with C 3 gives 103.
        /// </summary>
        public Int16 RegAdres(int C)
        {
            return (Int16)(RegStartAddress+C);
        }
    }

    public class TTCPModbusMaster
    {
        public int timeout { set { _timeout = value; } get { return _timeout; } }
        public bool connected { set { _connected = value; } get { return _connected; } }

        public string IP { set { _ipaddress = value; } get { return _ipaddress; } }

        private bool _connected;
        private string _ipaddress;
        public AutoResetEvent recieved;
        public AutoResetEvent sent;
        public AutoResetEvent connectioncompleted;
        public bool DataSent;
        public bool DataRecieved;
        public int ByteRead = 0;

        /// <summary>
        /// Serves as the wait limit for both send and receive; Connect overwrites it with the
        /// caller's value.
        /// </summary>
        private int _timeout = 500;


        public TTCPModbusMaster()
        {
            recieved = new AutoResetEvent(false);
            sent = new AutoResetEvent(false);
            connectioncompleted = new AutoResetEvent(false);
        }
        /// <summary>
        /// Each receive reads at most 1024 bytes into this buffer, and SendMessage copies ByteRead
        /// bytes out of it.
        /// </summary>
        public byte[] tcpSynClBuffer = new byte[1024];
        Socket tcpSynCl;
        IPEndPoint EndPoint;
        AsyncCallback CallBack;
        List<byte> WriteData = new List<byte>();


        public bool Connect(string I, int T)
        {
            // Sokette bağlan.
            try
            {
                // The socket and endpoint are rebuilt only when absent or when the target IP or
                // timeout changed; otherwise the existing socket is reused.
                if (tcpSynCl == null || IP != I || timeout != T)
                {
                    IP = I;
                    timeout = T;
                    EndPoint = new IPEndPoint(IPAddress.Parse(_ipaddress), 502);
                    CallBack = OnConnect;
                    tcpSynCl = new Socket(IPAddress.Parse(_ipaddress).AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                }
                // Bağlantıyı başlat BeginConnect kullanılıyor.
                tcpSynCl.BeginConnect(EndPoint, CallBack, tcpSynCl);
                // True only means the connect was started; whether it succeeded is recorded later
                // in OnConnect.
                return true;
            }
            catch (Exception)
            {
                Disconnect();
                return false;
            }
        }

        /// <summary>
        /// Closes the socket only if it is connected, but always clears the reference so the next
        /// Connect builds a new socket.
        /// </summary>
        private bool Disconnect()
        {
            // Sokette bağlantıyı kes.
            if (tcpSynCl != null)
            {
                if (tcpSynCl.Connected)
                {
                    tcpSynCl.Close();
                }
                tcpSynCl = null;
                _connected = false;
            }
            return true;
        }

        private void OnConnect(IAsyncResult result)
        {
            // Starts from IsCompleted and is cleared if EndConnect throws. The event is set in
            // every case, because SendMessage waits on it with no timeout.
            connected = result.IsCompleted;
            try
            {
                Socket client = (Socket)result.AsyncState;
                client.EndConnect(result);
            }
            catch (Exception)
            {
                connected = false;
            }
            connectioncompleted.Set();
        }

        private void OnSend(IAsyncResult result)
        {
            DataSent = result.IsCompleted;
            try
            {
                Socket client = (Socket)result.AsyncState;
                client.EndSend(result);
            }
            catch (Exception)
            {
                DataSent = false;
            }
            sent.Set();
        }


        private void OnReceive(IAsyncResult result)
        {
            // ByteRead holds the count from this single receive only.
            DataRecieved = result.IsCompleted;
            try
            {
                Socket client = (Socket)result.AsyncState;
                ByteRead = client.EndReceive(result);
            }
            catch (Exception)
            {
                DataRecieved = false;
            }
            recieved.Set();
        }

        public bool SendMessage(ref ZalroVik.TModbusMessage M)
        {
            M.Result = ZalroVik.TModbusResult.mrERROR;
            int Tries = 0;
            while ((M.Result != ZalroVik.TModbusResult.mrOK) && (Tries < M.TRY_COUNT))
            {
                Tries++;
                try
                {
                    if (!connected || tcpSynCl == null || !tcpSynCl.Connected || IP != M.IP || timeout != M.EstimatedResponseTime)
                    {
                        // Reset first so a stale signal cannot release the wait before this
                        // connect finishes.
                        connectioncompleted.Reset();
                        if (Connect(M.IP, M.EstimatedResponseTime))
                        {
                            connectioncompleted.WaitOne();
                        }
                    }
                    if (connected)
                    {
                        DataRecieved = false;
                        DataSent = false;
                        sent.Reset();
                        ByteRead = 0;
                        // The events are reset before each begin call so that only this request's
                        // callbacks release the waits.
                        tcpSynCl.BeginSend(M.Sent.ToArray(), 0, M.Sent.Count, SocketFlags.None, new AsyncCallback(OnSend), tcpSynCl);
                        if (sent.WaitOne(_timeout, false) && DataSent)
                        {
                            recieved.Reset();
                            tcpSynCl.BeginReceive(tcpSynClBuffer, 0, tcpSynClBuffer.Length, SocketFlags.None, new AsyncCallback(OnReceive), tcpSynCl);
                            if (recieved.WaitOne(_timeout, false) && DataRecieved)
                            {
                                // The register count comes from request bytes 10 and 11, high byte
                                // first. The reply must be 9 header bytes plus 2 per register;
                                // with Sent[10]=0 and Sent[11]=10, W is 10 and 29 bytes are
                                // expected.
                                int W = M.Sent[10] * 256 + M.Sent[11];
                                if (ByteRead == (W * 2) + 9)
                                {
                                    M.Recieved.Clear();
                                    for (int J = 0; J < ByteRead; J++)
                                    {
                                        M.Recieved.Add(tcpSynClBuffer[J]);
                                    }
                                    M.Result = ZalroVik.TModbusResult.mrOK;
                                    // The break leaves the retry loop with mrOK. Any other path
                                    // falls through, marks an error and drops the connection
                                    // before the next try.
                                    break;
                                }
                            }
                        }
                    }
                    M.Result = ZalroVik.TModbusResult.mrERROR;
                    Disconnect();
                }
                catch (System.SystemException)
                {
                    Disconnect();
                    M.Result = ZalroVik.TModbusResult.mrERROR;
                }
            }
            // True only if some try received a reply of the expected length.
            return M.Result == ZalroVik.TModbusResult.mrOK;
        }
    }
}
