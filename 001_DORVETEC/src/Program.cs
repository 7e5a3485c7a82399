/*
 * Opens the application's main window after routing unhandled exceptions to a handler that shows
 * the error, logs it and ends the program.
 */
using System;
using System.Windows.Forms;
using DORVETEC;
using System.Security.Cryptography;
using ZalroVik;

namespace DORVETEC
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(MyHandler);
            Application.Run(new frmMain());
        }


        static void MyHandler(object sender, UnhandledExceptionEventArgs args)
        {
            // Failures while reporting are swallowed, so the finally block still calls
            // TRecorder.handleFatalError in every case.
            try
            {
                Exception e = (Exception)args.ExceptionObject;
                System.Windows.Forms.MessageBox.Show(e.Message + "====" + e.StackTrace);
                // The exception is logged before ErrorLogger runs and before Application.Exit is
                // asked to close the windows.
                TRecorder.AddRecorderExceptionToLog(sender.ToString(), e);
                TRecorder.ErrorLogger();
                Application.Exit();
            }
            catch (Exception)
            {

            }
            finally
            {
                TRecorder.handleFatalError();
            }
        }

    }
}
