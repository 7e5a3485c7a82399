using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ZalroVik;

namespace DORVETEC
{
    /// <summary>
    /// The polling of the recorders: one reader thread per active recorder of the list. Each
    /// reader connects from the adapter of the recorder's TCPPort to its port 502 and cycles
    /// through the requests of TPR100StateObject: instant values (or a parameter upload request
    /// while the recorder's parameters are not loaded), the pages of every log that has new
    /// records, and then the trend of each recorded channel.
    /// </summary>
    public class TCPModbusMaster
    {
        private static List<Thread> Readers = new List<Thread>();
        private static volatile bool Stopping;
        /// <summary>
        /// Trend files are written by ZalroVik's recorder, which looks the channel up in
        /// TSourceManager's registry, so one recorder's layout stands there at a time.
        /// </summary>
        private static readonly object TrendLocker = new object();
        /// <summary>Where the value block starts in an instant reply: after the header and the byte count.</summary>
        public const int BlockOffset = 9;
        /// <summary>Where the trend reply of TRecorder.ReadFile starts: after the header.</summary>
        public const int TrendOffset = 8;

        /// <summary>
        /// Stops the readers and starts one for each active recorder.
        /// </summary>
        public static void InitReaders()
        {
            Stop();
            Stopping = false;
            TRecorder.Init();
            foreach (TRDevice D in TDevMan.DeviceParam.Device)
            {
                if (D.Aktif != 1) continue;
                TRDevice Device = D;
                Thread T = new Thread(delegate() { Poll(Device); });
                T.IsBackground = true;
                T.Start();
                Readers.Add(T);
            }
        }

        public static void Stop()
        {
            Stopping = true;
            foreach (Thread T in Readers)
                T.Join(10000);
            Readers.Clear();
        }

        private static void Poll(TRDevice D)
        {
            TPR100StateObject S = new TPR100StateObject();
            S.ID = D.ID;
            D.CreateWriters();
            bool Reported = false;
            while (!Stopping)
            {
                try
                {
                    if (S.TCP == null)
                        Connect(S, D);
                    Exchange(S, D);
                    S.NextMessage();
                    if (S.MessageType == TMessageType.mesInstant)
                    {
                        for (D.LastChannel = 0; D.ParamLoaded && D.LastChannel < D.RecordingSource.Length && !Stopping; D.LastChannel++)
                        {
                            S.MessageType = TMessageType.mesTrend;
                            Exchange(S, D);
                        }
                        S.MessageType = TMessageType.mesInstant;
                        Thread.Sleep(1000);
                    }
                }
                catch (Exception E)
                {
                    // Once per off-line spell: the first failure, and then only when the recorder was
                    // on-line or the connection had been made.
                    if (!Reported || D.TCPCom || S.ConnectionState == TConnectionState.staConnected)
                        TLogs.TCPLog.AddILog("TCPModbusMaster", D.IP + " : " + E.Message);
                    Reported = true;
                    D.TCPCom = false;
                    Close(S);
                    S.MessageType = TMessageType.mesInstant;
                    for (int i = 0; i < 50 && !Stopping; i++) Thread.Sleep(100);
                }
            }
            Close(S);
        }

        private static void Connect(TPR100StateObject S, TRDevice D)
        {
            IPAddress Local = IPAddress.Any;
            if (D.TCPPort >= 0 && D.TCPPort < TDevMan.PortParam.Items.Length)
                IPAddress.TryParse(TDevMan.PortParam.Items[D.TCPPort].IPAddress, out Local);
            S.TCP = new TcpClient(new IPEndPoint(Local ?? IPAddress.Any, 0));
            S.TCP.ReceiveTimeout = 5000;
            S.TCP.SendTimeout = 5000;
            S.TCP.Connect(IPAddress.Parse(D.IP), 502);
            S.ConnectionState = TConnectionState.staConnected;
            TLogs.TCPLog.AddILog("TCPModbusMaster", D.IP + " " + TUtils.Lang("bağlandı", "connected"));
        }

        private static void Close(TPR100StateObject S)
        {
            if (S.TCP != null) S.TCP.Close();
            S.TCP = null;
            S.ConnectionState = TConnectionState.staDisconnected;
        }

        /// <summary>
        /// Sends the request of the current message type, reads the whole reply into S.buffer and
        /// hands it on.
        /// </summary>
        private static void Exchange(TPR100StateObject S, TRDevice D)
        {
            S.FindMessage();
            NetworkStream N = S.TCP.GetStream();
            N.Write(S.sentbuffer, 0, S.Message.Sent.Count);
            ReadFully(N, S.buffer, 0, 6);
            int Length = 6 + ((S.buffer[4] << 8) | S.buffer[5]);
            if (Length < 8 || Length > S.buffer.Length)
                throw new IOException(TUtils.Lang("Geçersiz cevap", "Invalid reply"));
            ReadFully(N, S.buffer, 6, Length - 6);
            S.LastRecieved = DateTime.Now;
            bool Error = (S.buffer[7] & 0x80) != 0;

            if (S.MessageType == TMessageType.mesInstant)
            {
                if (Error) throw new IOException(TUtils.Lang("Hata kodu ", "Error code ") + S.buffer[8]);
                if (S.buffer[7] == 16)
                    LoadParam(D);
                else
                    TakeInstant(S.buffer, D);
            }
            else if (S.MessageType == TMessageType.mesTrend)
                TakeTrend(S.buffer, Length, Error, D);
            else if (!Error)
            {
                byte[] Page = new byte[Length];
                Array.Copy(S.buffer, Page, Length);
                int LogType = (int)S.MessageType - 2;
                if (!D.Writers[LogType].TakeData(Page))
                    TLogs.TCPLog.AddILog("TCPModbusMaster", D.IP + " : " + TUtils.Lang("geçersiz kayıt sayfası ", "invalid log page ") + LogType);
            }
        }

        private static void ReadFully(NetworkStream N, byte[] B, int Offset, int Count)
        {
            while (Count > 0)
            {
                int R = N.Read(B, Offset, Count);
                if (R <= 0) throw new IOException(TUtils.Lang("Bağlantı kapandı", "Connection closed"));
                Offset += R;
                Count -= R;
            }
        }

        /// <summary>
        /// The header of the value block as TSourceManager.WriteToBuffer writes it (big-endian):
        /// type, tag, configuration date, version, the newest record of each log, the
        /// recorder's clock, status and model; then the values, once the layout is known.
        /// </summary>
        public static void TakeInstant(byte[] B, TRDevice D)
        {
            int O = BlockOffset;
            D.Type = (TDeviceType)TUtils.TakeInt32(ref B, O);
            // Twelve characters, one byte each, padded with blanks.
            D.Tag = System.Text.Encoding.GetEncoding(28591).GetString(B, O + 4, 12).Trim();
            long ConfigDate = ((long)TUtils.TakeInt32(ref B, O + 16) << 32) | (uint)TUtils.TakeInt32(ref B, O + 20);
            int V = TUtils.TakeInt32(ref B, O + 24);
            D.Version = (V / 1000) + "." + (V % 1000 / 100) + "." + (V % 100);
            for (int i = 0; i < 5; i++)
                D.LogCount[i] = TUtils.TakeInt32(ref B, O + 28 + 4 * i);
            for (int i = 0; i < 16; i++)
                D.LogCount[5 + i] = TUtils.TakeInt32(ref B, O + 48 + 4 * i);
            D.ModelNumber = TUtils.TakeInt32(ref B, O + 124);
            if (D.ParamLoaded && ConfigDate != D.ConfigurationDate)
                D.ParamLoaded = false;
            if (D.ParamLoaded)
                TSourceManager.ReadFromBuffer(B, ref D.SourceGroups, O);
            else if (D.ParamUpload == TParamUploadState.noUpload)
                D.ParamUpload = TParamUploadState.LoadParam;
            D.TCPCom = true;
        }

        /// <summary>
        /// The recorder has put its parameters in its archive: they are copied over FTP into the
        /// recorder's archive copy and give the layout of its values.
        /// </summary>
        private static void LoadParam(TRDevice D)
        {
            D.ParamUpload = TParamUploadState.noUpload;
            string Url = D.FtpUrl("Archive/Param.xml");
            Directory.CreateDirectory(D.ArchiveDirectory());
            using (MyWebClient Client = new MyWebClient())
                Client.DownloadFile(Url, D.ArchiveDirectory() + "Param.xml");
            TLogs.FTPLog.AddILog("FTP", TLogs.filterMessage(Url + " -> " + D.ArchiveDirectory()));
            D.LoadSources();
            D.ParamLoaded = true;
        }

        /// <summary>
        /// A trend reply as TRecorder.ReadFile fills it: first minute, count, sample rate, the
        /// recorder's clock, then per minute a has-data flag, the samples and their checksum.
        /// Each minute with data is stored with TRecorder.FlushChannelBufferFromTCP; a day with
        /// no more data moves the request to the next day.
        /// </summary>
        public static void TakeTrend(byte[] B, int Length, bool Error, TRDevice D)
        {
            TSource SC = D.RecordingSource[D.LastChannel];
            TSourceBuffer SB = D.SourceBuffer(SC.Src);
            DateTime Day = SB.LastSetTime.Date;
            DateTime Next = Day;
            if (!Error)
            {
                int Start = TUtils.TakeShort(ref B, TrendOffset);
                int Count = TUtils.TakeShort(ref B, TrendOffset + 2);
                TSampleRate SR = (TSampleRate)TUtils.TakeShort(ref B, TrendOffset + 4);
                int RL = TRecorder.RecordPlusCRCLength(SR);
                Next = Day.AddMinutes(Start + Count);
                for (int k = 0; k < Count; k++)
                {
                    int O = TrendOffset + 14 + k * RL;
                    if (O + RL > Length || BitConverter.ToInt32(B, O) != 1) continue;
                    for (int i = 0; i < TRecorder.SampleCount(SR); i++)
                        SB.Buffer[i] = BitConverter.ToSingle(B, O + 4 + 4 * i);
                    SC.SampleRate = SR;
                    SB.TransferDate = Day.AddMinutes(Start + k);
                    SB.BufferReady = true;
                    lock (TrendLocker)
                    {
                        TSourceManager.SourceGroups = D.SourceGroups;
                        if (!TRecorder.FlushChannelBufferFromTCP(D.ArchiveDirectory(), SC, ref SB)) return;
                    }
                    SB.LastSetTime = SB.TransferDate.AddMinutes(1);
                }
            }
            else if (Day < DateTime.Today)
                Next = Day.AddDays(1);
            // Minutes without data are passed once they are well over.
            if (SB.LastSetTime < Next && Next < DateTime.Now.AddMinutes(-2))
                SB.LastSetTime = Next;
        }
    }
}
