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
                    if (socket != null) socket.Close();
                    UDPIP = IP;

                    // Each call starts a new thread; the previous socket is closed first so its
                    // Receive fails and that worker exits.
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
                // Binds to the given local address on port 502; a bad address string ends the
                // worker silently.
                socket = new System.Net.Sockets.UdpClient(new IPEndPoint(IPAddress.Parse(UDPIP), 502));

                
                IPEndPoint remoteIPEndPoint = new IPEndPoint(IPAddress.Any, 502);
       
                while ( true )
                {
                    try
                    {
                        Byte[] receiveBytes = socket.Receive(ref remoteIPEndPoint);
                        if (receiveBytes == null || receiveBytes.Length == 0) break;

                        // Requests are UTF-16 text and must equal "WHOYOUARE" exactly, with no
                        // terminator.
                        string RawMessage = Encoding.Unicode.GetString(receiveBytes, 0, receiveBytes.Length);
                        if (RawMessage == "WHOYOUARE")
                        {
                            string SS = Tag;
                            Byte[] outBuffer = Encoding.Unicode.GetBytes(Tag);
                            socket.Send(outBuffer, outBuffer.Length, remoteIPEndPoint);
                        }
                    } catch (Exception ex)
                    {
                        // Any receive or send failure clears ConnectionSuccess and stops listening
                        // until SetIP is called again.
                        ConnectionSuccess = false;
                        if (socket != null) socket.Close();
                        break;
                    }
                }
            } catch (Exception ex)
            {
                
            }
                
        }
    }
}
