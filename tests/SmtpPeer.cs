/*
 * Plays a scripted SMTP server for one client, accepted on a background thread on a free loopback
 * port. Each line is stored in Commands and answered by Reply, unless a Replies entry overrides
 * it. After a 354 reply to DATA, the body up to the lone dot is stored in Data. Tests read Port to
 * aim the client, and dispose waits up to 5 seconds for the session before stopping the listener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests
{
    /// <summary>A one-session SMTP peer on 127.0.0.1 that records what the client sends.</summary>
    public class SmtpPeer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which Port reads back after Start.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly Thread thread;
        public readonly List<string> Commands = new List<string>();
        public string Data = "";
        /// <summary>Replies that replace the normal one for a command starting with the key.</summary>
        public readonly Dictionary<string, string> Replies = new Dictionary<string, string>();

        public SmtpPeer()
        {
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        void Serve()
        {
            using (TcpClient client = listener.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                writer.WriteLine("220 peer ready");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Commands is locked so that a reader on another thread sees a consistent
                    // list.
                    lock (Commands) Commands.Add(line);
                    string reply = Reply(line);
                    // When several keys match, the last one enumerated wins.
                    foreach (KeyValuePair<string, string> r in Replies)
                        if (line.StartsWith(r.Key, StringComparison.OrdinalIgnoreCase)) reply = r.Value;
                    writer.WriteLine(reply);
                    // Only a 354 reply starts the body, so an override that refuses DATA leaves
                    // Data empty.
                    if (line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase) && reply.StartsWith("354"))
                    {
                        StringBuilder sb = new StringBuilder();
                        while ((line = reader.ReadLine()) != null && line != ".")
                            sb.Append(line).Append("\r\n");
                        Data = sb.ToString();
                        writer.WriteLine("250 queued");
                    }
                    // line is null when the client closed during the body; QUIT ends the session
                    // after its 221 reply.
                    if (line == null || line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase)) break;
                }
            }
        }

        /// <summary>The replies still owed to an AUTH exchange, one per line the client sends.</summary>
        readonly Queue<string> authReplies = new Queue<string>();

        string Reply(string line)
        {
            // Queued AUTH replies answer the next client lines before any parsing, so the encoded
            // credential lines are never taken as commands.
            if (authReplies.Count > 0)
                return authReplies.Dequeue();
            switch (line.Split(' ')[0].ToUpperInvariant())
            {
                case "EHLO": return "250-peer\r\n250-AUTH LOGIN PLAIN\r\n250 OK";
                case "AUTH":
                    // AUTH LOGIN takes two more lines, the username and then the password, so two
                    // replies are queued; any other AUTH form gets one.
                    if (line.ToUpperInvariant().StartsWith("AUTH LOGIN"))
                    {
                        authReplies.Enqueue("334 UGFzc3dvcmQ6");
                        authReplies.Enqueue("235 accepted");
                        return "334 VXNlcm5hbWU6";
                    }
                    authReplies.Enqueue("235 accepted");
                    return "334 go on";
                case "DATA": return "354 go on";
                case "QUIT": return "221 bye";
                case "HELO": case "MAIL": case "RCPT": return "250 OK";
                default: return "500 unknown";
            }
        }

        public void Dispose()
        {
            // Join waits for the session to finish before Stop closes the listener.
            thread.Join(5000);
            listener.Stop();
        }
    }
}
