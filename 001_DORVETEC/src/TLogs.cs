/*
 * Holds process-wide logging state: four TILogMan instances, each bound to its own .bin file,
 * per-channel flags choosing between error-only and full logging, and a UI label for status
 * messages. Init must run before the log managers are used, and ShowMessage does nothing until
 * lblMessage is set.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

namespace DORVETEC
{
    public class TLogs
    {
        public static ZalroVik.TLanguage Lang()
        {
            // Falls back to English while TDevMan.GeneralParam has not been set.
            if (TDevMan.GeneralParam == null) return ZalroVik.TLanguage.langEnglish;
            return TDevMan.GeneralParam.Lang;
        }

        public static TILogMan SQLLog;
        public static TILogMan TCPLog;
        public static TILogMan FTPLog;
        public static TILogMan ServerLog;

        public static bool SQLLogError;
        public static bool SQLLogAll;

        public static bool TCPLogError;
        public static bool TCPLogAll;

        public static bool FTPLogError;
        public static bool FTPLogAll;

        public static void Init()
        {
            SQLLog = new TILogMan("ILOG.bin");
            TCPLog = new TILogMan("TCP.bin");
            FTPLog = new TILogMan("FTP.bin");
            ServerLog = new TILogMan("Server.bin");

            // By default every flagged channel logs errors, and full logging is off.
            SQLLogError = true;
            SQLLogAll = false;

            TCPLogError = true;
            TCPLogAll = false;

            FTPLogError = true;
            FTPLogAll = false;
        }
        //***************************************************************************
        public static Label lblMessage;


        public static void ShowMessage(string oo)
        {
            try
            {
                if (lblMessage != null)
                {
                    // Invoke runs the update on the label's UI thread and waits for it, so
                    // ShowMessage can be called from worker threads. Any exception, for example
                    // from a disposed label, is swallowed.
                    lblMessage.Invoke(new ThreadStart(() => {
                        // A message containing "!!!" is shown in red; any other message is shown
                        // in green.
                        if (oo.Contains("!!!"))
                        {
                            lblMessage.ForeColor = Color.Red;
                        }
                        else
                        {
                            lblMessage.ForeColor = Color.Green;
                        }
                        lblMessage.Text = filterMessage(oo);
                    }));
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// custom add, "this listener, this ftp srv server" yazan yerdeki parolayý as.
        /// </summary>
        public static string filterMessage(string message)
        {
            try
            {
                if (message.Contains("@") && message.Contains("ftp://") && message.Contains(":"))
                {
                    int id = message.IndexOf("ftp://");
                    int pid = message.IndexOf("@");
                    if (id >= 0 && pid >= 0 && pid > id)
                    { // username:pass arasina gizle.
                        string temp = message.Substring(0, id + 6) + message.Substring(pid + 1);
                        return temp;
                    }
                }
                return message;
            }
            catch (Exception)
            {
                return message;
            }
        }

        //*********************************************************************

    }
}
