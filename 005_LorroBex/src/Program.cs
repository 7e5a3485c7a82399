/*
 * Runs Form1 on the UI message loop after hooking an app-domain handler for unhandled exceptions.
 * The handler flags a disk device error when the message is exactly "Disk Error", logs and shows
 * the exception, and then calls TRecorder.handleFatalError.
 */
using System;
using System.Windows.Forms;
using ZalroVik;
namespace LorroBex
{
    static class Program
    {

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(MyHandler);
              Application.Run(new  Form1());

        }
        static void MyHandler(object sender, UnhandledExceptionEventArgs args)
        {


            try
            {
                Exception ex = (Exception)args.ExceptionObject;
                if (ex.Message == "Disk Error")
                { TDevMan.setDeviceError(TDeviceErrors.Disk, true); }
                TRecorder.AddRecorderExceptionToLog(sender.ToString(), ex);
                TRecorder.ErrorLogger();
                ERROR.ShowError(ex.Message, 30);
            }
            catch (Exception) { }
            finally
            {
                // Sits in finally so it still runs when the cast, logging or display above throws
                // and the empty catch swallows that exception.
                TRecorder.handleFatalError();
            }



        }



    }
}
