// Stand-in for Microsoft Enterprise Library Exception Handling Application Block: ExceptionPolicy.
// The policies are fixed here instead of read from configuration (see the table below).
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    /// <summary>
    /// Handles an exception by the named policy: logs it and answers whether the caller rethrows.
    /// </summary>
    /// <remarks>
    /// Policies (as the callers use them):
    /// <list type="table">
    /// <item><term>WinFormUIPolicy</term><description>the UI boundary (button and menu handlers,
    /// presenters): log, show the message to the user and swallow; returns false, so the view
    /// stays open.</description></item>
    /// <item><term>BLLPolicy</term><description>the business layer: log and pass on to the UI;
    /// returns true (rethrow).</description></item>
    /// <item><term>any other name</term><description>log and rethrow; returns true.</description></item>
    /// </list>
    /// The log goes to the trace source "ExceptionHandling"; when the configuration gives it no
    /// listener, to Logs/ExceptionHandling.log under the program's folder.
    /// </remarks>
    public static class ExceptionPolicy
    {
        public const string WinFormUIPolicyName = "WinFormUIPolicy";
        public const string BllPolicyName = "BLLPolicy";

        private static readonly object sync = new object();
        private static TraceSource traceSource;

        /// <summary>Handles the exception; returns true when the caller should rethrow it.</summary>
        public static bool HandleException(Exception exceptionToHandle, string policyName)
        {
            if (exceptionToHandle == null) throw new ArgumentNullException("exceptionToHandle");
            if (policyName == null) throw new ArgumentNullException("policyName");

            Log(exceptionToHandle, policyName);
            if (!string.Equals(policyName, WinFormUIPolicyName, StringComparison.Ordinal))
                return true;
            System.Windows.Forms.MessageBox.Show(exceptionToHandle.GetBaseException().Message, System.Windows.Forms.Application.ProductName,
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            return false;
        }

        private static void Log(Exception exception, string policyName)
        {
            try
            {
                lock (sync)
                {
                    TraceSource source = GetTraceSource();
                    source.TraceEvent(TraceEventType.Error, 0, Format(exception, policyName));
                    source.Flush();
                }
            }
            catch (Exception)
            {
                // Logging must never replace the exception being handled.
            }
        }

        private static TraceSource GetTraceSource()
        {
            if (traceSource != null)
                return traceSource;

            TraceSource source = new TraceSource("ExceptionHandling", SourceLevels.All);
            bool configured = false;
            foreach (TraceListener listener in source.Listeners)
            {
                if (!(listener is DefaultTraceListener))
                    configured = true;
            }
            if (!configured)
            {
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
                Directory.CreateDirectory(folder);
                source.Listeners.Add(new TextWriterTraceListener(Path.Combine(folder, "ExceptionHandling.log")));
            }
            traceSource = source;
            return source;
        }

        private static string Format(Exception exception, string policyName)
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} Policy: {1}", DateTime.Now, policyName));
            int depth = 0;
            for (Exception current = exception; current != null; current = current.InnerException, depth++)
            {
                if (depth > 0)
                    text.AppendLine("--- Inner exception ---");
                text.AppendLine(current.GetType().FullName + ": " + current.Message);
                if (current.StackTrace != null)
                    text.AppendLine(current.StackTrace);
            }
            return text.ToString();
        }
    }
}
