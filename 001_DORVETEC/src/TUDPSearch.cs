/*
 * Finds devices on the local network by UDP broadcast on port 502. SetIP binds a socket to the
 * chosen local address and starts an asynchronous receive. Search then broadcasts the text
 * WHOYOUARE as UTF-16, and OnUdpData stores each reply's text with its sender's address in Dev
 * before listening again. SetIP has to succeed before Search, because Search uses socket and
 * target directly.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Collections.Generic;

namespace DORVETEC {
    public class TUDPSearch {
        public UdpClient socket;
        public IPEndPoint target;
        public string UDPIP;
        public Thread Worker;
        public bool ConnectionSuccess;

        public List<TDeviceInf> Dev = new List<TDeviceInf>();

        public bool SetIP(string IP, bool Close) {
            try {
                // Rebinds only when the address changes or Close forces it; otherwise the running
                // socket and its receive loop stay as they are.
                if (UDPIP != IP || Close) {
                    if (socket != null) {
                        socket.Close();
                    }

                    UDPIP = IP;
                    socket = new UdpClient(new IPEndPoint(IPAddress.Parse(UDPIP), 502));
                    target = new IPEndPoint(IPAddress.Broadcast, 502);
                    socket.EnableBroadcast = true;
                    socket.BeginReceive(OnUdpData, socket);
                }
                return true;
            } catch (System.Exception) {
                return false;
            }

        }

        public void OnUdpData(IAsyncResult result) {
            UdpClient socket = result.AsyncState as UdpClient;
            IPEndPoint source = new IPEndPoint(0, 0);

            try {
                if (socket != null) {
                    byte[] message = socket.EndReceive(result, ref source);
                    if (message != null) {
                        string message2 = Encoding.Unicode.GetString(message, 0, message.Length);
                        // Receiving is re-armed only after a non-empty reply; an empty reply or
                        // any exception ends the loop until SetIP binds again.
                        if (message2 != null && message2.Length > 0) {
                            Dev.Add(new TDeviceInf(message2, source.Address.ToString()));
                            socket.BeginReceive(OnUdpData, socket);
                        }
                    }
                }
            } catch (System.Exception) {
            }

        }

        public void Search() {
            string message = "WHOYOUARE";
            byte[] data = Encoding.Unicode.GetBytes(message);
            socket.Send(data, data.Length, target);

        }

        public void Close() {
            if (socket != null) {
                socket.Close();
            }
        }

    }
}
