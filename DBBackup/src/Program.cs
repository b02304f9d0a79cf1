/*
 * Controls start-up of the backup tool and then runs MainForm. Main points configuration at
 * VeldeBex.config, sets the caption names and a log folder, then checks these in turn: the config
 * file exists, a connection string is set, the database opens, the abnormal-shutdown policy allows
 * use, types register, a single-instance guard is obtained, and the data state is NeedBackup with
 * no reset-data-state setting. A failed check logs, shows a message, a dialog or
 * DatabaseLocator.exe, and ends start-up. The other static helpers pick message box captions by
 * icon, test connectivity and read the database user access mode.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DBBackup.UI;
using VeldeBex;
using VeldeBex.Windows.Forms;
using IXLEDEX.Common.UI;
using System.Linq;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using System.Data.SqlClient;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data;
using DataState = IXLEDEX.Common.DataStates;
using AppContext = VeldeBex.AppContext;
using IXLEDEX.Common;

namespace DBBackup
{
    static class Program
    {
        /// <summary>
        /// _dbName is set by GetDatabaseUserMode from the initial catalog of the POSLiteSQL
        /// connection string.
        /// </summary>
        private static string _dbName, userMode;
        /// <summary>
        /// Replaced with a new instance on each GetDatabaseUserMode call.
        /// </summary>
        private static SqlDatabase POSDB;
        
        [STAThread]
        static void Main()
        {
            //We need to teach the application about config file at runtime because it is launched by a different root level application
            AppConfig.Change(Path.Combine(AppContext.ApplicationPath, "VeldeBex.config"));
            
            // Both calls come before any form or message box is shown, because
            // SetCompatibleTextRenderingDefault must run before the first window is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Temp and log folders sit under the machine-wide common application data folder, so
            // every user of the machine shares the same TORDARIX folder.
            string _appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            AppContext.ApplicationTempPath = System.IO.Path.Combine(_appDataFolderPath, "TORDARIX");

            // The captions derive from ApplicationName; for example, the error caption becomes
            // "Backup - Error". ShowMessage picks among these three by icon.
            AppContext.ApplicationName = "Backup";
            AppContext.WinFormErrorMessageCaption = AppContext.ApplicationName + " - Error";
            AppContext.WinFormWarningMessageCaption = AppContext.ApplicationName + " - Warning";
            AppContext.WinFormDefaultMessageCaption = AppContext.ApplicationName;

            // The log path and file name are set here, before the first LogToFile call below.
            AppContext.ApplicationLogPath = System.IO.Path.Combine(AppContext.ApplicationTempPath, "Logs");
            AppContext.ApplicationLogFileName = "Backup";
            AppContext.IgnoreTimeInLogFileName = true;

            Logger.LogToFile(string.Format("Checking if VeldeBex.config file exists in application path ({0})...", AppContext.ApplicationPath));

            //Checking if Veldebex config file exists
            if  (!File.Exists(Path.Combine(AppContext.ApplicationPath, "VeldeBex.config")))
            {
                // Main ends here with no further checks, since the database steps below depend on
                // settings from this file.
                Logger.LogToFile(string.Format("VeldeBex configuration file does not exist."));
                WindowsHelper.ShowMessage(string.Format("VeldeBex configuration file does not exist."), MessageBoxIcon.Error);
                return;
            }

            //====================
            //I) Database Section
            //====================
            //AppContext.ConnectionString comes from Veldebex configuration file filled in by Database Locator.Check if connection is configured in Database Locator. If not configured, there won't be any connection string
            Logger.LogToFile("Checking if database is configured...");

            // An empty connection string means none has been configured. The user is told, the
            // locator is started without waiting, and Main returns.
            if (AppContext.ConnectionString.Length == 0)
            {
                Logger.LogToFile("Database is not configured.");
                WindowsHelper.ShowMessage("Database is not configured. Please use the database locator utility to configure the database.",
                    MessageBoxIcon.Warning);

                InvokeDatabaseLocator();
                Logger.LogToFile("Database connection was not configured, exiting application.");
                return;
            }

            Logger.LogToFile("Database connection configured. Testing connectivity...");
            // Any exception while opening counts as inaccessible; as above, the locator is started
            // and Main returns.
            if (!IsDBAccessible())
            {
                Logger.LogToFile("Database is not accessible. Closing application...");
                WindowsHelper.ShowMessage("Database is not accessible. Please use the database locator utility to configure the database.",
                    MessageBoxIcon.Warning);
               
                InvokeDatabaseLocator();
                Logger.LogToFile("Database was not accessible, exiting application.");
                return;
            }
            Logger.LogToFile("Database connection OK.");
            
            //Check abnormal shutdown

            DateTime? shutDownTime = GetAbnormalShutdownTime();
            DataAccessBaseSQL db = new DataAccessBaseSQL();
            // Stays empty when no policy row exists, which the RESTRICT test below treats as no
            // restriction.
            string sysPolicyActionAfterAbnormalShutdown = "";

            // Only the Value column of the first matching row is read; further rows with the same
            // setting code are ignored.
            string sqlSysPolicyActionAfterAbnormalShutdown = "SELECT * FROM MDMASTERPOLICY WHERE SYS_POLICYSETTINGCODE = 'POSActionAfterAbnormalShutdown'";

            DataSet dsSysPolicyActionAfterAbnormalShutdown = db.GetDataSet(sqlSysPolicyActionAfterAbnormalShutdown);

            if (dsSysPolicyActionAfterAbnormalShutdown.Tables[0].Rows.Count > 0)
            {
                sysPolicyActionAfterAbnormalShutdown = DBValueToCLRConverter.ToString(dsSysPolicyActionAfterAbnormalShutdown.Tables[0].Rows[0]["Value"], "");
            }
            // A non-null ForceRestore date from v_SysInfo marks an abnormal shutdown. With any
            // policy value other than RESTRICT, it is only logged and start-up continues.
            if (shutDownTime != null)
            {
                //Abnormal ShutDown Detected

                Logger.LogToFile(string.Format("AN ABNORMAL SHUTDOWN HAS BEEN DETECTED. SHUTDOWNTIME :{0}", shutDownTime));


                // The comparison ignores case through ToUpper, so "restrict" and "Restrict" both
                // block start-up here.
                if (sysPolicyActionAfterAbnormalShutdown.ToUpper() == "RESTRICT")
                {
                    // The exception is built only so LogError can record it; it is not thrown.
                    Exception myex = new Exception("An abnormal shutdown has been detected for SQL Server. Please restore from your last data backup to proceed.");
                    Logger.LogError(myex);

                    string msg = "An abnormal shutdown has been detected for SQL Server. Please restore from your last data backup to proceed.\n\nTo view the startup and shutdown histories of SQL Server please run the Database Locator and click the 'Startup/Shutdown Log' button.\n\nRun 'Database Locator' now?";

                    DialogResult r;
                    // Either answer ends Main: No simply returns, while Yes first starts
                    // DatabaseLocator.exe.
                    r = WindowsHelper.ShowMessage(msg, MessageBoxIcon.Error, MessageBoxButtons.YesNo);
                    if (r == System.Windows.Forms.DialogResult.No)
                    {
                        return;
                    }

                    Process.Start("DatabaseLocator.exe");
                    return;
                }
            }

            //===================
            //II) Registered Types
            //===================
            //We've got to register all types before proceeding because API will break without this step.
            try
            {
                Logger.LogToFile("Registering types...");
                VeldeBex.Types.TypeRegistrar.RegisterTypesFromDatabase("NPOS");
            }
            catch (Exception ex)
            {
                // The full exception is logged between separators, while the user sees only its
                // Message before Main returns.
                Logger.LogSeparator();
                Logger.LogToFile("An error occured while registering the types. Error is logged below.");
                Logger.LogSeparator();
                Logger.LogError(ex);
                WindowsHelper.ShowMessage("An error occured while registering types.\n\n" + ex.Message, MessageBoxIcon.Warning);
                return;
            }

            //==============
            //III) Main Form
            //==============

            try
            {
                //Make sure that only one instance of Backup is running.
                var backupSingleInstance = new Business.BackupGlobalSingleInstance(100);
                Logger.LogToFile("Mutex obtained. No currently running instance found.");
            }
            catch (Exception ex)
            {
                // Any exception from the BackupGlobalSingleInstance constructor is read as another
                // instance holding the guard, and Main returns.
                Logger.LogToFile("ERROR: Mutex cannot be obtained. " + ex.Message);
                MessageBox.Show("Another instance of Backup application is possibly running. Please try later.");
                return;
            }

            

            IXLEDEX.Common.DataStateInfo dbInfo;
            // Only NeedBackup lets start-up reach MainForm; every other state ends in
            // BackupStateUI and process exit below.
            DataState dataState = IXLEDEX.Common.SystemInfoGatherer.CheckDataState(out dbInfo);

            switch (dataState)
            {
                // These four states share one message asking the user to run SYNC. Any state not
                // listed in this switch gets no message here.
                case DataState.NotSeeded:
                case DataState.Crashed:
                case DataState.StockDataIncompatible:
                case DataState.SyncDataBaseMissing:
                    string crashedMsg = "The system could not detect if your local data is compatible with your head-office (HO) data. You need to run SYNC once to allow the system to automatically verify the same. This is a one time process and you will not be able to perform a backup before running SYNC.\n\nPlease perform SYNC once and then try taking the backup.";
                    WindowsHelper.ShowMessage(crashedMsg, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                    break;
                case DataState.Tampered:
                    string tamperedMsg = "The system has detected that the data is inconsistent with your head-office (HO) data. It might happen if you have recently restored your application from another location. In that case, please run SYNC once to correct the state. If that is not the case then please contact your TORDARIX Administrator immediately. You cannot take a backup untill the data state is verified.\n\nPlease perform SYNC once and then try taking the backup.";
                    WindowsHelper.ShowMessage(tamperedMsg, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                    break;
            }

            // Every state except NeedBackup opens BackupStateUI modally and then ends the process
            // with exit code 0. Reset mode is used when the ResetDataState key exists in app
            // settings.
            if (dataState != DataState.NeedBackup)
            {
                //check if "Reset Data State" appsetting is available and launch the UI by passing that to constructor
                if (AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.POSSettings.ResetDataState))
                {
                    //launch UI in "Reset Data State" mode
                    BackupStateUI stateUIResetMode = new BackupStateUI(true);
                    stateUIResetMode.ShowDialog();
                }
                else
                {
                    //launch normal UI

                    BackupStateUI stateUI = new BackupStateUI(false);
                    stateUI.ShowDialog();
                }
                //We dont allow anybody to do anything after this UI because this UI needs to complete its operation and do the necessary reset if needed.
                Environment.Exit(0);
            }

            //Now check if "Reset Data State" mode appsetting is available. If it is, we don't allow anybody to use the application properly.

            if (AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.POSSettings.ResetDataState))
            {
                // Only the key's presence matters, not its value, here and in the check above;
                // with the key present, MainForm never opens.
                MessageBox.Show("Please switch off 'Reset Data State' mode to run application.", "Data State Checker", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Environment.Exit(0);
            }
            // Reached only after every check has passed; the message loop runs until MainForm
            // closes.
            Application.Run(new MainForm());
        }
        /// <summary>
        /// Shows ex.Message followed by the message of the innermost exception under the error
        /// caption.
        /// </summary>
        public static void ShowException(Exception ex)
        {
            string msg = "An error has occured.\n\n";

            msg += ex.Message + "\n\n";

            if (ex.GetBaseException() != null)
            {
                msg += ex.GetBaseException().Message;
            }

            ShowMessage(msg, MessageBoxIcon.Error);
        }
        public static void ShowException(string customMessage, Exception ex)
        {
            string msg = customMessage + "\n\n";
            msg += ex.Message + "\n\n";

            if (ex.GetBaseException() != null)
            {
                // The innermost message is added only when its type differs from ex's type. For
                // example, a SqlException wrapped in a BLLException shows both messages, while an
                // exception with no inner exception shows its own message once.
                if (ex.GetBaseException().GetType() != ex.GetType())
                    msg += ex.GetBaseException().Message;
            }
            ShowMessage(msg, MessageBoxIcon.Error);
        }

        public static DialogResult ShowMessage(string msg, MessageBoxIcon msgBoxIcon)
        {
            // Defaults to a single OK button.
            return ShowMessage(msg, msgBoxIcon, MessageBoxButtons.OK);
        }

        public static DialogResult ShowMessage(string msg, MessageBoxIcon msgBoxIcon, MessageBoxButtons msgBoxButtons)
        {
            // Defaults to the first button as the default button.
            return ShowMessage(msg, msgBoxIcon, msgBoxButtons, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// The caption follows the icon: Warning and Error use the captions set in Main, such as
        /// "Backup - Warning", and every other icon uses the default caption. These captions hold
        /// their values only after Main has set them.
        /// </summary>
        public static DialogResult ShowMessage(string msg, MessageBoxIcon msgBoxIcon, MessageBoxButtons msgBoxButtons, MessageBoxDefaultButton defaultButton)
        {
            DialogResult result = DialogResult.None;

            if (msgBoxIcon == MessageBoxIcon.Warning)
            {
                result = MessageBox.Show(msg, AppContext.WinFormWarningMessageCaption, msgBoxButtons, msgBoxIcon, defaultButton);
            }
            else if (msgBoxIcon == MessageBoxIcon.Error)
            {
                result = MessageBox.Show(msg, AppContext.WinFormErrorMessageCaption, msgBoxButtons, msgBoxIcon, defaultButton);
            }
            else
            {
                result = MessageBox.Show(msg, AppContext.WinFormDefaultMessageCaption, msgBoxButtons, msgBoxIcon, defaultButton);
            }

            return result;
        }

        /// <summary>
        /// Returns true only if a connection with AppContext.ConnectionString opens. The attempt is
        /// logged with any password replaced by asterisks.
        /// </summary>
        private static bool IsDBAccessible()
        {
            bool r = false;

            string sqlConnectionString = AppContext.ConnectionString;
            // A separate builder is masked for the log, so the unmasked string still reaches
            // SqlConnection below.
            SqlConnectionStringBuilder logBuilder = new SqlConnectionStringBuilder(sqlConnectionString);
            if (!string.IsNullOrEmpty(logBuilder.Password))
                logBuilder.Password = "*****";
            Logger.LogToFile("Database connection string : " + logBuilder.ConnectionString);

            SqlConnection sqlCon = new SqlConnection(sqlConnectionString);

            try
            {
                sqlCon.Open();
                r = true;
            }
            catch (Exception)
            {
                // Any exception, such as a timeout or a login failure, yields false instead of
                // propagating.
                r = false;
            }
            finally
            {
                // In the finally block, the connection is closed if still open and then disposed,
                // whether or not Open succeeded.
                if (sqlCon.State == ConnectionState.Open)
                    sqlCon.Close();

                sqlCon.Dispose();
            }

            return r;
        }

        /// <summary>
        /// Starts DatabaseLocator.exe by relative file name and returns at once without waiting for
        /// it; each caller returns from Main right after.
        /// </summary>
        private static void InvokeDatabaseLocator()
        {
            Logger.LogToFile("Starting database locator...");
            Process loc = new Process();
            loc.StartInfo.FileName = "DatabaseLocator.exe";
            loc.Start();
        }
        /// <summary>
        /// Returns user_access_desc from sys.databases for the initial catalog of the POSLiteSQL
        /// connection string, or an empty string when no row matches. As a side effect it stores
        /// that catalog in _dbName and a new SqlDatabase in POSDB.
        /// </summary>
        public static string GetDatabaseUserMode()
        {
            string sqlConnectionString = string.Empty;
            string dbUserMode = string.Empty;

            sqlConnectionString = AppContext.CurrentConfiguration.ConnectionStrings.ConnectionStrings["POSLiteSQL"].ConnectionString;
            POSDB = new SqlDatabase(sqlConnectionString);
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(sqlConnectionString);
            _dbName = builder.InitialCatalog;

            DataAccessBaseSQL dBase = new DataAccessBaseSQL();
            // Single quotes in the name are doubled so it stays inside the SQL literal; for
            // example, a'b becomes a''b.
            DataSet dSet = dBase.GetDataSet(string.Format("SELECT user_access_desc FROM SYS.databases WHERE name = '{0}'", (_dbName ?? string.Empty).Replace("'", "''")));
            if (dSet.Tables[0].Rows.Count > 0)
            {
                dbUserMode = Convert.ToString(dSet.Tables[0].Rows[0]["user_access_desc"]);
            }

            return dbUserMode;
        }

        /// <summary>
        /// Returns the ForceRestore value of the first v_SysInfo row, where null means no abnormal
        /// shutdown. Throws BLLException when the view returns no rows.
        /// </summary>
        private static DateTime? GetAbnormalShutdownTime()
        {
            DataAccessBaseSQL dataAccessBase = new DataAccessBaseSQL();

            DataSet dsInfo = dataAccessBase.GetDataSet("SELECT ForceRestore FROM v_SysInfo");
            if (dsInfo.Tables[0].Rows.Count == 0)
                throw new BLLException("Local database version information not found.");

            DateTime? forceRestoreDate = DBValueToCLRConverter.ToNullableDateTime(dsInfo.Tables[0].Rows[0]["ForceRestore"]);


            return forceRestoreDate;


        }

    }
}
