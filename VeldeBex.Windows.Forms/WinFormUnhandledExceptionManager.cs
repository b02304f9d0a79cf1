using System;
using System.Threading;
using System.Windows.Forms;

namespace VeldeBex.Windows.Forms
{
    /// <summary>
    /// Last handler of a WinForms program's unhandled exceptions: logs the exception and tells the
    /// user.
    /// </summary>
    public static class WinFormUnhandledExceptionManager
    {
        /// <summary>
        /// For Application.ThreadException (an exception on the UI thread).
        /// </summary>
        public static void HandleThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Report(e.Exception);
        }

        /// <summary>
        /// For AppDomain.UnhandledException (an exception on any thread).
        /// </summary>
        public static void HandleAppDomainException(object sender, UnhandledExceptionEventArgs e)
        {
            Report(e.ExceptionObject as Exception);
        }

        private static void Report(Exception ex)
        {
            if (ex == null)
                return;
            try
            {
                Logger.LogError(ex);
            }
            catch (Exception)
            {
                // The message below is still shown when the log cannot be written.
            }
            WindowsHelper.ShowMessage("An unexpected error has occured.\n\n" + ex.GetBaseException().Message, MessageBoxIcon.Error);
        }
    }
}
