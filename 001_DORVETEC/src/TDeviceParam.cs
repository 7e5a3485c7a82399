using System;
using System.IO;
using System.Threading;

namespace DORVETEC
{
    /// <summary>
    /// The recorder list (128 places), and the file transfers queued on its recorders.
    /// </summary>
    public class TDeviceParam : MyBlock, MyBlockInterface
    {
        public const int MAX_DEVICE = 128;
        public TRDevice[] Device;
        private static Thread FTPWorker;

        public TDeviceParam()
        {
            Device = new TRDevice[MAX_DEVICE];
            for (int i = 0; i < MAX_DEVICE; i++)
                Device[i] = new TRDevice();
        }

        /// <summary>
        /// Starts the transfer worker once; it serves every recorder of the current list, so
        /// a changed list needs no new worker.
        /// </summary>
        public void InitFTP()
        {
            if (FTPWorker != null) return;
            FTPWorker = new Thread(Transfers);
            FTPWorker.IsBackground = true;
            FTPWorker.Start();
        }

        /// <summary>
        /// Uploads a file to the recorder over FTP with its admin password; the password never
        /// reaches the log.
        /// </summary>
        public static bool Upload(TRDevice D, string Source, string Target)
        {
            string Url = D.FtpUrl(Target);
            try
            {
                using (MyWebClient Client = new MyWebClient())
                    Client.UploadFile(Url, Source);
                TLogs.FTPLog.AddILog("FTP", TLogs.filterMessage(Url + " <- " + Source));
                return true;
            }
            catch (Exception E)
            {
                TLogs.FTPLog.AddILog("FTP", TLogs.filterMessage(Url + " !!! " + E.Message));
                return false;
            }
        }

        /// <summary>
        /// A recorder takes a new configuration or program from its Archive/UpdateParam or
        /// Archive/Update folder once Complete.txt (8 bytes) is there, and restarts with it.
        /// </summary>
        private static bool Send(TRDevice D, string File, string Folder, string Name)
        {
            string Complete = Path.Combine(Path.GetTempPath(), "Complete.txt");
            System.IO.File.WriteAllText(Complete, "Complete");
            return Upload(D, File, "Archive/" + Folder + "/" + Name)
                && Upload(D, Complete, "Archive/" + Folder + "/Complete.txt");
        }

        private static void Transfers()
        {
            while (true)
            {
                Thread.Sleep(1000);
                foreach (TRDevice D in TDevMan.DeviceParam.Device)
                {
                    if (D.ParamUpload == TParamUploadState.SendFile)
                    {
                        string F = D.ArchiveDirectory() + "param.xml";
                        if (!File.Exists(F)) F = D.ArchiveDirectory() + "Param.xml";
                        D.ParamUpload = TParamUploadState.noUpload;
                        D.confSend = Send(D, F, "UpdateParam", "Param.xml") ? 1 : -1;
                    }
                    else if (D.ParamUpload == TParamUploadState.UploadFirmware)
                    {
                        string Name = D.Type == ZalroVik.TDeviceType.PR100 ? "PR100.exe" : "PR200.exe";
                        D.ParamUpload = TParamUploadState.noUpload;
                        D.firmwareSend = Send(D, Path.Combine(D.FirmwareDirectory, Name), "Update", Name) ? 1 : -1;
                    }
                }
            }
        }
    }
}
