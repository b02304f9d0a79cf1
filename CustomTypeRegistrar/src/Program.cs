/*
 * Starts the registrar desktop application: it allows one running instance through a named system
 * mutex, points configuration at VeldeBex.config, fills the shared AppContext with names, folders,
 * captions and display formats, and installs unhandled-exception handling. It then checks that the
 * config file exists, creates the Reports and Attachments folders, and tests the database by
 * opening an Oracle connection. If no connection string is set or the database cannot be reached,
 * it launches DatabaseLocator.exe and returns from Main; otherwise it runs the type-registration
 * step and opens the CustomTypeList window.
 */
using System.Data;
using System.Data.Common;
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Data;
using VeldeBex.Windows.Forms;
using Oracle.ManagedDataAccess.Client;
using VeldeBex;
using AppContext = VeldeBex.AppContext;

namespace CustomTypeRegistrar
{
    static class Program
    {
        /// <summary>
        /// Holds the mutex created by IsSingleInstance in a static field, so it stays referenced,
        /// and owned by this process, while the process runs.
        /// </summary>
        private static System.Threading.Mutex _m;
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Runs before any setup, so a second instance shows only the warning and exits with
            // nothing configured.
            if(!IsSingleInstance())
            {
                MessageBox.Show("Another instance is running.", "SMTP Mailer Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Turns off the WinForms check that throws when a control is accessed from a thread
            // other than the one that created it.
            Control.CheckForIllegalCrossThreadCalls = false;

            // Change application config file
            AppConfig.Change(Path.Combine(Application.StartupPath, "VeldeBex.config"));

            // Must be set before the caption assignments below, which build on this name.
            AppContext.ApplicationName = "Custom Type Registrar";

            #region Configuring application paths

            // Create the SMTP Mailer directory within %ProgramData% (typically - C:\ProgramData)
            // This is the application space where temporary files (if any) will be kept, as well as
            // the log files.
            string ProgramDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // Creates the folder under the common application data folder if it is missing;
            // CreateDirectory also creates any missing parent folders.
            AppContext.ApplicationTempPath = System.IO.Path.Combine(ProgramDataPath,"SMTPMailer");
            if (!System.IO.Directory.Exists(AppContext.ApplicationTempPath)) System.IO.Directory.CreateDirectory(AppContext.ApplicationTempPath);

            AppContext.ApplicationLogPath = System.IO.Path.Combine(AppContext.ApplicationTempPath,"Logs"); // This path will be within %ProgramData%\SMTPMailer
            // Unlike the temp and log paths, Reports sits under the application's own path, not
            // under the common application data folder.
            AppContext.ApplicationReportPath = System.IO.Path.Combine(AppContext.ApplicationPath, "Reports");

            #endregion

            AppContext.WinFormErrorMessageCaption = AppContext.ApplicationName + @" - Error";
            AppContext.WinFormWarningMessageCaption = AppContext.ApplicationName + @" - Warning";
            AppContext.WinFormDefaultMessageCaption = AppContext.ApplicationName;
            AppContext.DefaultObjectAuthorizationMode = VeldeBex.DefaultObjectAuthorizationMode.None;

            AppContext.ApplicationLogFileName = "SMTPMailer";

            // Custom .NET format strings; "dd" and "MM" are zero-padded day and month, "MMM" is
            // the abbreviated month name, and "hh" with "tt" gives a 12-hour clock with AM/PM.
            AppContext.ShortDateFormat = "dd/MM/yyyy";
            AppContext.ShortDateTimeFormat = "dd/MM/yyyy hh:mm:ss tt";
            AppContext.LongDateFormat = "dd-MMM-yyyy";
            AppContext.LongDateTimeFormat = "dd-MMM-yyyy hh:mm:ss tt";
            AppContext.NumberFormatAge = "###";
            // "0" forces a digit while "#" drops it when it isn't significant, so 12.5 shows as
            // "12.50" here but as "12.5" with the quantity format.
            AppContext.NumberFormatRate2Decimal = "######0.00";
            AppContext.NumberFormatRate3Decimal = "######0.000";
            AppContext.NumberFormatQuantity = "######.###";
            AppContext.NumberFormatAmount = "#######0.00";
            AppContext.NumberFormatAmountTotal = "#########0.00";
            AppContext.NumberFormatPIN = "######";
            AppContext.CurrencySymbol = "Rs.";
            
            // Sends exceptions from the UI thread to Application.ThreadException instead of the
            // AppDomain handler; this mode must be set before any window is created.
            Application.SetUnhandledExceptionMode (UnhandledExceptionMode.CatchException);

            // Catches exceptions thrown on threads that the UI-thread mode above does not cover.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            Logger.LogToFile(string.Format(@"Checking if VeldeBex.config file exists in application path ({0})...",AppContext.ApplicationPath));
            // Check if VeldeBex.Config in application path exists. If it doesn't, the application cannot continue.

            if (!System.IO.File.Exists(Path.Combine(Application.StartupPath, "VeldeBex.config")))
            {
                // Returning here ends the application before any folder is created or the database
                // is checked.
                Logger.LogToFile(string.Format(@"VeldeBex configuration file does not exist.",AppContext.ApplicationPath));
                WindowsHelper.ShowMessage(string.Format(@"VeldeBex configuration file does not exist.",AppContext.ApplicationPath),MessageBoxIcon.Error); // Error
                return;
            }

            Logger.LogToFile(string.Format(@"Checking if 'Reports' path exists ({0})...",AppContext.ApplicationReportPath));
            // Check if 'Reports' folder within application exists
            if (!System.IO.Directory.Exists(AppContext.ApplicationReportPath))
            {
                Logger.LogToFile(string.Format(@"Creating folder ({0})...",AppContext.ApplicationReportPath));
                System.IO.Directory.CreateDirectory(AppContext.ApplicationReportPath);
            }

            Logger.LogToFile(string.Format(@"Checking if 'Attachments' folder exists in application path ({0})...",AppContext.ApplicationPath));
            // Check if 'Attachments' folder within application exists
            if (!System.IO.Directory.Exists(AppContext.ApplicationPath + @"\Attachments"))
            {
                Logger.LogToFile(string.Format(@"Creating folder ({0})...", AppContext.ApplicationPath + @"\Attachments"));
                System.IO.Directory.CreateDirectory(AppContext.ApplicationPath + @"\Attachments");
            }

            // ---------------- C O N N E C T I O N    C H E C K -----------------------
            Logger.LogToFile("Checking if database is configured...");
            // An empty connection string counts as not configured; no connection attempt is made
            // in that case.
            if (AppContext.ConnectionString.Length == 0)
            {
                Logger.LogToFile("Database is not configured.");
                WindowsHelper.ShowMessage("Database is not configured. Please use the database locator utility to configure the database.", MessageBoxIcon.Warning);
                Logger.LogToFile("Starting database locator...");
                System.Diagnostics.Process DBLocator = new System.Diagnostics.Process();
                DBLocator.StartInfo.FileName = "DatabaseLocator.exe";
                // The locator runs as a separate process; Main then reaches its end, so this
                // application closes while the locator stays open.
                DBLocator.Start();
                Logger.LogToFile("Database connection was not configured, exiting application.");
            }
            else
            {
                Logger.LogToFile("Database connection configured. Testing connectivity...");
                if (!IsDBAccessible())
                {
                    Logger.LogToFile("Database is not accessible. Closing application...");
                    WindowsHelper.ShowMessage("Database is not accessible. Please use the database locator utility to configure the database.", MessageBoxIcon.Warning);
                    Logger.LogToFile("Starting database locator...");
                    System.Diagnostics.Process DBLocator = new System.Diagnostics.Process();
                    DBLocator.StartInfo.FileName = "DatabaseLocator.exe";
                    // As in the unconfigured case, the locator is started and Main falls through
                    // to its end.
                    DBLocator.Start();
                    Logger.LogToFile("Database was not accessible, exiting application.");
                }
                else
                {
                    Logger.LogToFile("Database connection OK.");

                    #region Type Registration
                    try
                    {
                    }
                    catch (Exception ex)
                    {
                        Logger.LogSeparator();
                        Logger.LogToFile("An error occured while registering the types. Error is logged below.");
                        Logger.LogSeparator();
                        Logger.LogError(ex);
                        WindowsHelper.ShowMessage("An error occured while registering the types. Please see the log for detail.\n\nReason:\n\n" + ex.Message, MessageBoxIcon.Error);
                        // A registration failure is logged and shown, and the type list window is
                        // never opened.
                        return;
                    }
                    #endregion

                    Logger.LogToFile("Type registration is done.");

                    // Reached only when the connection string is set, the database answered, and
                    // registration did not throw; blocks until the window closes.
                    Application.Run(new CustomTypeList());
                }
            }
        }

        /// <summary>
        /// Forwards AppDomain-level unhandled exceptions to the shared WinForms exception manager
        /// for logging and display.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Output error log

            WinFormUnhandledExceptionManager.HandleAppDomainException(sender, e);
        }
        /// <summary>
        /// Reports whether a connection built from AppContext.ConnectionString can be opened; the
        /// connection is opened only as a test and released before returning.
        /// </summary>
        static bool IsDBAccessible()
        {
            bool state = false;

            string connString = AppContext.ConnectionString;

            OracleConnection OdpConn = new OracleConnection(connString);
            try
            {
                OdpConn.Open();
                state = true;
            }
            catch (Exception)
            {
                // Any exception while opening, whether a bad connection string or an unreachable
                // server, counts as not accessible.
                state = false;
            }
            finally
            {
                // Runs whether or not Open succeeded: it closes only an open connection and always
                // disposes it.
                if (OdpConn.State == ConnectionState.Open) OdpConn.Close();
                OdpConn.Dispose();
            }
            return state;
        }
        /// <summary>
        /// Returns true and takes ownership of a new named mutex when none exists; returns false
        /// when another process already holds that name.
        /// </summary>
        static bool IsSingleInstance()
        {
            try
            {
                // OpenExisting throws when no mutex has this name, which is the path that leads to
                // the catch below; the "Global\" prefix puts the name in the machine-wide
                // namespace, so instances in other user sessions are detected too.
                System.Threading.Mutex.OpenExisting("Global\\SMTPMailer");          // Check if this mutex name exists
            }
            catch
            {
                // Failed to get the mutex. So the instance is not running. Hence create mutex, and start a new instance.
                _m = new System.Threading.Mutex(true, "Global\\SMTPMailer");
                // The new mutex is created with initial ownership, so this process holds it until
                // it exits.
                return true;
            }
            // OpenExisting succeeded, meaning another process created the mutex.
            return false;
        }
    }
}
