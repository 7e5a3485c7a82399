using System;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Threading;

namespace ZalroVik
{
    /// <summary>
    /// Background UDP responder that answers discovery requests with Tag.
    /// </summary>
    public class TUDPClient
    {
        public string Tag = "HELLO";
        public string UDPIP;
        public UdpClient socket;
        private System.Threading.Thread Worker;
        public bool ConnectionSuccess;

        /// <summary>
        /// Restarts the listener only when the address changes or Close is set; otherwise the
        /// running worker is kept. ConnectionSuccess is set before the restart.
        /// </summary>
        public bool SetIP(string IP, bool Close)
        {
            try
            {
                ConnectionSuccess = true;
                if (UDPIP != IP || Close)
                {
                    // The field is cleared before the previous socket is closed, so that worker, whose
                    // Receive then fails, exits without touching the state of the worker started here.
                    UdpClient Old = socket;
                    socket = null;
                    if (Old != null) Old.Close();
                    UDPIP = IP;

                    // Each call starts a new thread.
                    Worker = new Thread(Start);
                    Worker.Priority = System.Threading.ThreadPriority.Lowest;
                    Worker.IsBackground = true;
                    Worker.Start();
                }
                return true;
            } catch (Exception)
            {
                return false;
            }
            
        }

        public void Start()
        {
            try
            {
                // Binds to the given local address on port 502; a bad address string or a failed
                // bind clears ConnectionSuccess and ends the worker. The worker keeps its own socket,
                // as SetIP may hand the shared field to a newer worker.
                UdpClient Own = socket = new System.Net.Sockets.UdpClient(new IPEndPoint(IPAddress.Parse(UDPIP), 502));

                
                IPEndPoint remoteIPEndPoint = new IPEndPoint(IPAddress.Any, 502);
       
                while ( true )
                {
                    try
                    {
                        Byte[] receiveBytes = Own.Receive(ref remoteIPEndPoint);
                        if (receiveBytes == null || receiveBytes.Length == 0) break;

                        // Requests are UTF-16 text and must equal "WHOYOUARE" exactly, with no
                        // terminator.
                        string RawMessage = Encoding.Unicode.GetString(receiveBytes, 0, receiveBytes.Length);
                        if (RawMessage == "WHOYOUARE")
                        {
                            string SS = Tag;
                            Byte[] outBuffer = Encoding.Unicode.GetBytes(Tag);
                            Own.Send(outBuffer, outBuffer.Length, remoteIPEndPoint);
                        }
                    } catch (Exception ex)
                    {
                        // Any receive or send failure stops listening until SetIP is called again;
                        // it clears ConnectionSuccess unless a newer worker has taken over.
                        if (socket == Own) ConnectionSuccess = false;
                        Own.Close();
                        break;
                    }
                }
            } catch (Exception ex)
            {
                ConnectionSuccess = false;
            }
                
        }
    }
}
