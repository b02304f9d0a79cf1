/*
 * Starts the point-of-sale client: Main claims a named mutex, fills AppContext with folders and
 * formats, then runs ordered gate checks on configuration, prerequisites, database reachability,
 * shutdown policy, transaction timeout, versions, setup, web database and patches, many of which
 * end Main with a message. After the splash and login it extracts the terminal's print layouts,
 * runs encrypted custom SQL, reconciles data-exchange markers and data state, loads SMS, mail,
 * wallet, EMR and API settings into AppContext, and runs the main form. The helpers read v_SysInfo
 * values, test the database, parse a binary key/value file and a type-registration list, and
 * unpack zipped layouts.
 */
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security.Business;
using VeldeBex.Types;
using VeldeBex.Windows;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.Unity;
using Microsoft.Win32;
using IXLEDEX.Common;
using IXLEDEX.Common.UI;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.SharedBusiness.Business;
using IXLEDEX.SharedBusiness.DataAccess.SQL;
using NPOS.Types;
using NPOS.Types.DataAccess;
using NPOS.Types.Terminal;
using NPOSMain.Views;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.ServiceProcess;
using ServiceController = ServiceControlManager.ServiceController;
using System.Threading;
using System.Windows.Forms;
using System.Configuration;
using IXLEDEX.Report.UI;
using Ionic.Zip;
using System.Security.Principal;
using System.Reflection;
using System.Transactions;
using System.Xml;
using Common.Types.ReportLayout;
using System.IO;
using System.Text.RegularExpressions;
using AppContext = VeldeBex.AppContext;
using IDataSyncDataAccess = Common.Types.DataSync.IDataSyncDataAccess;

namespace NPOSMain
{
    /// <summary>
    /// Holds only static members; the version strings, store info and database fields below are
    /// process-wide state written during Main or by GetDatabaseUserMode, and other classes reach
    /// them through the public and internal members.
    /// </summary>
    static class Program
    {
        # region squelch
        /// <summary>
        /// Unpadded software version such as "1.2.3", assigned in Main from NPOS.version before the
        /// version match is checked; null until Main reaches that point.
        /// </summary>
        private static string _swVersion;
        public static string SWVersion
        {
            get { return _swVersion; }
            private set { _swVersion = value; }
        }

        /// <summary>
        /// Raw CP value from v_SysInfo as copied in Main; empty when the view has no row or the
        /// column is null, and null before Main reaches the version checks.
        /// </summary>
        private static string _CP;
        public static string CP
        {
            get { return _CP; }
            private set { _CP = value; }
        }
        #endregion

        /// <summary>
        /// Store record loaded once in Main after type registration; the time-zone and
        /// terminal-setup checks read it, and internal access lets other classes of this assembly
        /// use the same instance.
        /// </summary>
        internal static NPOS.Types.MyStore.MyStoreInfo _myStoreInfo;
        /// <summary>
        /// Catalog name taken from the POSLiteSQL connection string, set as a side effect of
        /// GetDatabaseUserMode.
        /// </summary>
        private static string _dbName;

        #region Main
        /// <summary>
        /// Windows Forms and its common dialogs need a single-threaded COM apartment. Every early
        /// return below exits the process without opening the main form, and an exception from any
        /// step inside the try reaches the catch at the end of Main.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Redirects configuration to VeldeBex.config before anything reads AppContext settings.
            VeldeBex.AppConfig.Change(Path.Combine(AppContext.ApplicationPath, "VeldeBex.config"));

            // Visual styles and the text rendering default must be set before the first window is
            // created, and the multi-instance password dialog below may already create one.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The thread-exception handler and CatchException mode are wired before any form
            // exists, because Windows Forms refuses a change of the unhandled-exception mode once
            // controls have been created.
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            // NOTE:  Add an event handler to catch exceptions in the thread where a WinForm thread would run.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            System.AppDomain.CurrentDomain.UnhandledException +=
                new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            // NOTE:  Add an event handler to catch exceptions from non-WinForm threads.

            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);

            #region Multi-Instance
            bool createdNew;
            // The mutex is requested as initially owned; createdNew is false when another process
            // already holds this name, which is how a second instance is detected, and in that
            // case this thread does not own it.
            Mutex mutex = new Mutex(true, "TORDARIX POS", out createdNew);
            if (!createdNew)
            {
                // showMessage starts true, so without the override key, with a cancelled dialog or
                // with a wrong password the second instance always exits.
                bool showMessage = true;
                // TORDARIX POS is already running in this system; however check if 
                // an override has been provided in the VeldeBex.config file and if
                // the system support password matches
                if (AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.POSSettings.AllowMultiInstance))
                {
                    // Only the presence of the multi-instance override key in the configuration is
                    // tested; its value is never read.
                    frmSupportPassword objPassword = new frmSupportPassword();
                    DialogResult diagResult = objPassword.ShowDialog();
                    if (diagResult == DialogResult.OK)
                    {
                        // The comparison is case-sensitive (ignoreCase false); on a match the
                        // second instance continues without owning the mutex.
                        if (string.Compare(objPassword.Password, "<MULTI_INSTANCE_PASSWORD>", false) == 0)
                            showMessage = false;
                        else
                            MessageBox.Show("Invalid multi instance password.",
                                "TORDARIX POS",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                    }
                }

                if (showMessage)
                {
                    MessageBox.Show("Another instance is already running."
                        , "TORDARIX POS");
                    return;
                }
            }
            #endregion

            // Everything from here to Application.Run shares the catch at the end of Main, so an
            // exception in any check ends startup with a logged message instead of a crash.
            try
            {
                #region Create Tordarix directories if it is not existing
                // Move temp path to %appdata%
                string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // Temp and report paths sit under the user's roaming application data, while logs
                // go under the machine-wide common application data; only the temp, report,
                // offline, layout and custom-assembly folders are created below.
                AppContext.ApplicationTempPath = Path.Combine(appDataPath, "Tordarix");
                // Move log path to %programdata%
                string logFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TORDARIX");
                AppContext.ApplicationLogPath = Path.Combine(logFilePath, "Logs");
                AppContext.SystemReportPath = Path.Combine(AppContext.ApplicationPath, "Reports");
                AppContext.ApplicationReportPath = Path.Combine(AppContext.ApplicationTempPath, "Reports");
                AppContext.OfflineReportPath = Path.Combine(AppContext.ApplicationReportPath, "OfflineReports");
                AppContext.ReportLayoutPath = Path.Combine(AppContext.ApplicationReportPath, "ReportLayout");
                AppContext.CustomAssemblyPath = Path.Combine(AppContext.ApplicationReportPath, "CustomAssemblies");

                string tmpPath = AppContext.ApplicationTempPath;
                // Directory.CreateDirectory also creates missing parents, so each call needs only
                // its own existence test and the order of these blocks does not matter.
                if (!Directory.Exists(tmpPath)) Directory.CreateDirectory(AppContext.ApplicationTempPath);

                string reportPath = AppContext.ApplicationReportPath;
                if (!Directory.Exists(reportPath)) Directory.CreateDirectory(AppContext.ApplicationReportPath);

                string offlineReportPath = AppContext.OfflineReportPath;
                if (!Directory.Exists(offlineReportPath)) Directory.CreateDirectory(AppContext.OfflineReportPath);

                string layoutPath = AppContext.ReportLayoutPath;
                if (!Directory.Exists(layoutPath)) Directory.CreateDirectory(AppContext.ReportLayoutPath);

                string customAssemblyPath = AppContext.CustomAssemblyPath;
                if (!Directory.Exists(customAssemblyPath)) Directory.CreateDirectory(customAssemblyPath);
                #endregion

                #region Set meta data for AppContext
                // Set before any of the checks below, so every later step sees the same caption,
                // log file name, date, number and currency formats.
                AppContext.ApplicationName = "TORDARIX POS";
                AppContext.WinFormErrorMessageCaption = AppContext.ApplicationName + " - Error";
                AppContext.WinFormWarningMessageCaption = AppContext.ApplicationName + " - Warning";
                AppContext.WinFormDefaultMessageCaption = AppContext.ApplicationName;
                AppContext.DefaultObjectAuthorizationMode = DefaultObjectAuthorizationMode.AlwaysDeny;
                AppContext.ApplicationLogFileName = "TORDARIX_POS";
                AppContext.ShortDateFormat = "dd/MM/yyyy";
                AppContext.ShortDateTimeFormat = "dd/MM/yyyy hh:mm:ss tt";
                AppContext.LongDateFormat = "dd-MMM-yyyy";
                AppContext.LongDateTimeFormat = "dd-MMM-yyyy hh:mm:ss tt";
                // In these custom formats "0" is a mandatory digit and "#" an optional one:
                // NumberFormatAmount turns 1234.5 into "1234.50" and 0 into "0.00", while
                // NumberFormatQuantity turns 2.5 into "2.5" and 0 into an empty string because
                // none of its digits is mandatory.
                AppContext.NumberFormatAge = "###";
                AppContext.NumberFormatRate2Decimal = "######0.00";
                AppContext.NumberFormatRate3Decimal = "######0.000";
                AppContext.NumberFormatQuantity = "######.###";
                AppContext.NumberFormatAmount = "#######0.00";
                AppContext.NumberFormatAmountTotal = "#########0.00";
                AppContext.NumberFormatPIN = "######";
                AppContext.CurrencySymbol = "Rs.";
                #endregion

                Logger.LogToFile(string.Format(
                    "Checking if VeldeBex.config file exists in application path ({0})...",
                    AppContext.ApplicationPath));
                // This check runs before any database work, so a missing configuration file stops
                // startup with only a log entry and a message.
                if (File.Exists("VeldeBex.config") == false)
                {
                    Logger.LogToFile(string.Format("VeldeBex configuration file does not exist."));
                    WindowsHelper.ShowMessage(string.Format("VeldeBex configuration file does not exist."), MessageBoxIcon.Error);
                    return;
                }

                #region Check if its a Tordarix shared application

                // Shared-mode and prerequisite checks run only when no debugger is attached;
                // outside shared mode the explanatory dialog is shown and Main ends.
                if (!Debugger.IsAttached)
                {
                    if (!VeldeBex.Utilities.IsRunningInSharedMode(AppContext.ApplicationPath))
                    {
                        SharedModeMessageBox sharedMsg = new SharedModeMessageBox();
                        sharedMsg.StartPosition = FormStartPosition.CenterScreen;
                        sharedMsg.ShowDialog();
                        return;
                    }
                    // Both prerequisite checks can only show download-information dialogs; neither
                    // stops startup.
                    CheckDotNetFrameworkFromRegistry();
                    IsCR13Installed();
                }

                #endregion

                #region Check if Database is configured.

                Logger.LogToFile("Checking if database is configured...");
                // An empty connection string starts the locator utility without waiting for it and
                // exits, so the user has to restart the application after configuring the
                // database.
                if (AppContext.ConnectionString.Length == 0)
                {
                    Logger.LogToFile("Database is not configured.");
                    WindowsHelper.ShowMessage("Database is not configured. Please use the database locator utility to configure the database."
                        , MessageBoxIcon.Warning);

                    Logger.LogToFile("Starting database locator...");
                    Process objProcess = new Process();
                    objProcess.StartInfo.FileName = "DatabaseLocator.exe";
                    objProcess.Start();

                    Logger.LogToFile("Database connection was not configured, exiting application.");
                    return;
                }
                Logger.LogToFile("Database connection configured. Testing connectivity...");
                // A configured but unreachable database takes the same path; IsDBAccessible only
                // tries to open a connection.
                if (IsDBAccessible() == false)
                {
                    Logger.LogToFile("Database is not accessible. Closing application...");
                    WindowsHelper.ShowMessage("Database is not accessible. Please use the database locator utility to configure the database."
                        , MessageBoxIcon.Warning);

                    Logger.LogToFile("Starting database locator...");
                    Process objProcess = new Process();
                    objProcess.StartInfo.FileName = "DatabaseLocator.exe";
                    objProcess.Start();

                    Logger.LogToFile("Database was not accessible, exiting application.");
                    return;
                }
                Logger.LogToFile("Database connection OK.");

                #endregion

                #region Check if an abnormal shutdown has occurred.

                // The shutdown time and the policy are read even under a debugger, so a missing
                // v_SysInfo row still throws here; only the reaction below is skipped while
                // debugging.
                DateTime? shutdownTime = GetAbnormalShutdownTime();
                DataAccessBaseSQL objData = new DataAccessBaseSQL();
                string abnormalShutdownValidationMode = "";
                // Only the first policy row's Value is used; with no row the mode stays empty and
                // a detected shutdown is only logged.
                string sql = "SELECT * FROM MDMASTERPOLICY WHERE SYS_POLICYSETTINGCODE = 'POSActionAfterAbnormalShutdown'";
                DataSet ds = objData.GetDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    abnormalShutdownValidationMode = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Value"], "");
                }

                if (Debugger.IsAttached == false)
                {
                    if (shutdownTime.HasValue)
                    {
                        Logger.LogToFile(string.Format("AN ABNORMAL SHUTDOWN HAS BEEN DETECTED. SHUTDOWNTIME :{0}", shutdownTime));
                        // Only RESTRICT and BASIC, in any case, block startup; any other mode lets
                        // it continue after the log entry. Both answers end Main, Yes after
                        // starting DBBackup.exe, whose completion is not awaited.
                        if (abnormalShutdownValidationMode.ToUpper() == "RESTRICT" || abnormalShutdownValidationMode.ToUpper() == "BASIC")
                        {
                            Exception e = new Exception("An abnormal shutdown has been detected for SQL Server. Please restore from your last data backup to proceed.");
                            Logger.LogError(e);
                            string text = "An abnormal shutdown has been detected for SQL Server.\n\n";
                            // The two blocking modes differ only in the wording: RESTRICT asks for
                            // a restore, BASIC for a full backup.
                            text += abnormalShutdownValidationMode.ToUpper() == "RESTRICT" ? "Please restore from last data backup to proceed." : "Please take a full database backup to proceed.";
                            text += "\n\nTake Database Backup now?";
                            DialogResult resultMessageBox = WindowsHelper.ShowMessage(text, MessageBoxIcon.Error, MessageBoxButtons.YesNo);
                            if (resultMessageBox == DialogResult.No)
                            {
                                return;
                            }

                            Process.Start("DBBackup.exe");
                            return;
                        }
                    }
                }
                #endregion

                #region Check if the program is running with Administrator privilege and if the transaction timeout is 10 hours or more

                // Administrator membership decides whether the machine configuration is rewritten
                // automatically below or only a warning is shown.
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                bool isAdministrator = principal.IsInRole(WindowsBuiltInRole.Administrator);

                // TransactionManager.MaximumTimeout comes from the machineSettings maxTimeout of
                // the machine configuration; anything under ten hours triggers the repair or the
                // warning, and startup continues in both cases.
                TimeSpan maxTimeoutSpan = TransactionManager.MaximumTimeout;
                if (maxTimeoutSpan.TotalHours < 10)
                {
                    string msg = "The maximum Transaction Timeout value as obtained from the .NET configuration settings is not sufficient. ";
                    msg += "TORDARIX POS requires a maximum Transaction Timeout value of 10 hours. The configuration needs to be changed.";
                    if (isAdministrator)
                    {
                        msg += "\n\nThe system will attempt to change the system configuration automatically. If it fails then you will have to change the configuration manually.\n\nRefer to knowledgebase topic 'Changing Max Transaction Timeout' for instructions on how to do this.";
                        MessageBox.Show(msg
                            , "Incorrect .NET configuration detected"
                            , MessageBoxButtons.OK
                            , MessageBoxIcon.Warning);

                        // Change the system.transactions setting in Machine.config
                        // Get the non-application specific configuration settings
                        System.Configuration.Configuration machineConfig = ConfigurationManager.OpenMachineConfiguration();

                        // Open the config file to modify it.
                        XmlDocument oXD = new XmlDocument();
                        // The machine configuration is loaded as plain XML from the path
                        // ConfigurationManager reports, so the edit below writes the file directly
                        // instead of going through the configuration API.
                        oXD.Load(machineConfig.FilePath);

                        XmlNode oNode = null;

                        // Get the configuration node
                        XmlNode rootNode = oXD.SelectSingleNode("configuration");
                        // Try to get the system.transactions node
                        oNode = rootNode.SelectSingleNode(".//system.transactions");
                        // When system.transactions is absent a new section with a machineSettings
                        // child is appended to the root; when present, only the maxTimeout
                        // attribute of its machineSettings child is set, leaving its other
                        // attributes as they were.
                        if (oNode == null) // If the node does not exist create a new node with the required attributes
                        {
                            // Create a node for system.transactions
                            XmlElement systemTransactionsNode = oXD.CreateElement("system.transactions");

                            // Create a node for machineSettings and assign the needed attribute.
                            XmlElement machineSettingsNode = oXD.CreateElement("machineSettings");
                            machineSettingsNode.SetAttribute("maxTimeout", "10:00:00");

                            // Append the above two nodes to make it as below.
                            // <system.transactions>
                            //  <machineSettings maxTimeout="10:00:00" />
                            // </system.transactions>
                            systemTransactionsNode.AppendChild(machineSettingsNode);

                            // Append the system.transactions node to the root configuration node
                            rootNode.AppendChild(systemTransactionsNode);
                        }
                        else // if the node exists then just set the maxTimeout attribute
                        {
                            XmlElement machineSettingsNode = (XmlElement)oNode.SelectSingleNode("machineSettings");
                            machineSettingsNode.SetAttribute("maxTimeout", "10:00:00");
                        }

                        // Save the modified xml file.
                        try
                        {
                            // Writing the machine configuration needs write access to that file; a
                            // failure is reported with the exception message and startup still
                            // continues.
                            oXD.Save(machineConfig.FilePath);
                            MessageBox.Show(string.Format("Configuration changed successfully.")
                                , "TORDARIX POS"
                                , MessageBoxButtons.OK
                                , MessageBoxIcon.Information);
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show(string.Format("The changed configuration cannot be saved successfully for the reason below. Please contact GARDEREL support.\nReason:\n" + e.Message)
                                , "TORDARIX POS"
                                , MessageBoxButtons.OK
                                , MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        // Without administrator rights nothing is changed; the message explains
                        // how to run elevated and startup continues.
                        msg += "\n\nThe system cannot change the system configuration automatically as you are not logged in with 'Administrator' privilege. ";
                        msg += "Either log in by right clicking the TORDARIX POS program icon and clicking 'Run As Administrator' or if you do not have ";
                        msg += "Administrator privilege then ask the system administrator to change the setting.";
                        msg += "\n\nRefer to knowledgebase topic 'Changing Max Transaction Timeout' for instructions on how to do this.";
                        MessageBox.Show(msg
                            , "Incorrect .NET configuration detected"
                            , MessageBoxButtons.OK
                            , MessageBoxIcon.Warning);
                    }
                }

                #endregion

                #region Check if Software and Database versions match
                // Get the software version from NPOS.version
                string softwareVersion = GetSoftwareVersion();
                // Get the database version from the database
                string dbVersion = GetDBVersion();
                // This local CP hides the static property of the same name; the static field is
                // assigned from it further down.
                string CP = GetCP();

                // Check the data version against the Enforced version
                string enforcedVersion = GetEnforcedVersion();
                // Computed now but acted on only after the setup, web database and backup checks,
                // so a data version below the enforced one still passes those first.
                EnforcedVersionStates enforcedVersionState
                    = GetDataWithEnforcedVersionState(dbVersion, enforcedVersion);

                // Convert versions to unpadded string for display & logging
                string swVersion = GetUnpaddedVersion(softwareVersion);
                // Versions are stored as three-digit fields, so "001002003" is shown and logged as
                // "1.2.3" and a six-character "001002" as "1.2.0".
                string sqlVersion = GetUnpaddedVersion(dbVersion);
                // Convert versions to unpadded string for knowing the recommended version
                string recommendedVersion = string.IsNullOrEmpty(enforcedVersion)
                                                ? "" : GetUnpaddedVersion(enforcedVersion);

                Logger.LogToFile(string.Format("Software version : {0}", swVersion));
                Logger.LogToFile(string.Format("DB version. {0}", sqlVersion));
                Logger.LogToFile(string.Format("Enforced version. {0}", recommendedVersion));
                Logger.LogToFile(string.Format("CP {0}", CP));
                

                // The fields are set before the match check, so SWVersion and CP hold values even
                // when the mismatch below ends startup.
                _CP = CP;
                _swVersion = swVersion;

                // Compare with database version and find out if AutoUpdate is needed
                VersionStates softwareVersionState = GetVersionState();
                if (softwareVersionState != VersionStates.SoftwareAndDataSame)
                {
                    string updateMessage
                        = string.Format("Software version is '{0}'.\nData version is '{1}'." +
                                        "\n\nPlease run AutoUpdate to update your software to the latest version first before running {2}."
                                        , swVersion
                                        , sqlVersion
                                        , AppContext.ApplicationName);

                    WindowsHelper.ShowMessage(updateMessage, MessageBoxIcon.Error, MessageBoxButtons.OK);
                    Logger.LogToFile(updateMessage);
                    return;
                }

                // Snapshot isolation being off only opens SnapshotIsolationUI; startup continues
                // after that dialog closes.
                bool IsDBSnapshotIsolationUpdated = IsDBSnapshotIsolationEnabled();
                if (!IsDBSnapshotIsolationUpdated)
                {
                    SnapshotIsolationUI objSSIsolation = new SnapshotIsolationUI();
                    objSSIsolation.ShowDialog();
                }
                #endregion

                #region Register Types
                try
                {
                    // A failure in database type registration is logged and startup continues, so
                    // a missing registration only shows up later when that type is resolved.
                    VeldeBex.Types.TypeRegistrar.RegisterTypesFromDatabase("NPOS");
                }
                catch (Exception e)
                {
                    Logger.LogSeparator();
                    Logger.LogToFile("An error occured while registering the types. Error is logged below.");
                    Logger.LogSeparator();
                    Logger.LogError(e);
                }
                #endregion

                #region Register additional types

                Logger.LogToFile("Registering additional types...");
                // File-based registrations run after the database ones, so for the same type and
                // name the later Unity registration replaces the earlier; the two named types are
                // then registered as container-controlled singletons.
                RegisterAdditionalTypes();
                Unity.Instance.RegisterType(Type.GetType("IXLEDEX.Common.EMRIntegrator, IXLEDEX.Common"), new ContainerControlledLifetimeManager());
                Unity.Instance.RegisterType(Type.GetType("IXLEDEX.Common.EasyRewardzSettings, IXLEDEX.Common"), new ContainerControlledLifetimeManager());

                #endregion

                #region Get my store object

                Logger.LogToFile(string.Format("Getting my store info object..."));
                // Retrieve the 'MyStoreInfo' object and store it in the private variable.
                _myStoreInfo = NPOS.Types.MyStore.MyStoreInfo.Get();
                #endregion

                #region Check if the system time zone matches the Head-Office controlled time zone
                // The time-zone check only warns: an unknown id and a mismatch each show a
                // message, and an empty store id skips the check entirely.
                string storeTimeZoneId = _myStoreInfo.TimeZone;
                string storeTimeZoneName = string.Empty;
                string localTimeZoneId = TimeZoneInfo.Local.Id;
                string localTimeZoneName = TimeZoneInfo.Local.DisplayName;
                bool isTimeZoneAvailable = false;
                if (!string.IsNullOrEmpty(storeTimeZoneId))
                {
                    try
                    {
                        // FindSystemTimeZoneById throws when the operating system does not know
                        // the id; converting the found TimeZoneInfo to text gives its display name
                        // for the message.
                        storeTimeZoneName = DBValueToCLRConverter.ToString(TimeZoneInfo.FindSystemTimeZoneById(storeTimeZoneId), "");
                        isTimeZoneAvailable = true;
                    }
                    catch (Exception)
                    {
                        string timeZoneMsg = string.Format("Current time zone of your system is {0}." + Environment.NewLine +
                                                           "Head office controlled time zone id is {1}." + Environment.NewLine +
                                                           "Time zone id {1} is not available in your operating system. Please contact your Head Office for correct time zone setting."
                                                           , localTimeZoneName
                                                           , storeTimeZoneId);
                        WindowsHelper.ShowMessage(timeZoneMsg, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                        Logger.LogToFile(timeZoneMsg);
                        isTimeZoneAvailable = false;
                    }

                    if (isTimeZoneAvailable)
                    {
                        // Ids are compared ignoring case and surrounding spaces, so "India
                        // Standard Time " and "india standard time" count as equal and raise no
                        // warning.
                        if (storeTimeZoneId.ToUpper().Trim() != localTimeZoneId.ToUpper().Trim())
                        {
                            string timeZoneMsg = string.Format("Current time zone of your system is {0}." + Environment.NewLine +
                                                               "Head-Office controlled time zone is {1}." + Environment.NewLine + Environment.NewLine +
                                                               "Please change your time zone from 'Control Panel\\Date Time Properties' to match with Head Office controlled time zone."
                                                               , localTimeZoneName
                                                               , storeTimeZoneName);
                            string importantNote = "-------------" + Environment.NewLine + "IMPORTANT:" + Environment.NewLine + "-------------" + Environment.NewLine +
                                                   "Please note that changing the timezone of your system may change the system Date and Time. Please verify the system DateTime setting after changing the timezone.";
                            WindowsHelper.ShowMessage(timeZoneMsg + "\n\n" + importantNote, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                            Logger.LogToFile(timeZoneMsg);
                        }
                    }
                }
                #endregion

                #region Check if the server machine setup has been completed from server

                Logger.LogToFile(string.Format("Checking if running from server..."));
                IServerMachineDetectionService serverDetectionService;
                // Determine if we are running on the server, or a client/terminal/POS
                serverDetectionService = Unity.Instance.Resolve<IServerMachineDetectionService>();
                // A server must finish the setup wizard here, while a terminal only checks that
                // the server already created the store and completed its first sync.
                if (serverDetectionService.IsServerMachine())
                {
                    Logger.LogToFile(string.Format("Running from Server. Checking software setup status..."));
                    // Server, so we must run the setup first. We need to run the setup over and
                    // over until we succeed, or the user decides to quit the application
                    Setup objSETUP = new Setup();
                    if (objSETUP.IsSetupComplete() == false)
                    {
                        Logger.LogToFile(string.Format("Software setup not complete. Entering setup..."));
                        // The setup dialog is reopened until it reports complete or the user
                        // agrees to exit; on completion the application is relaunched through
                        // Start.exe with the arguments "NPOS.exe NPOS.exe 0" and this instance
                        // returns.
                        while (true)
                        {
                            objSETUP.ShowDialog();
                            if (objSETUP.IsSetupComplete() == true)
                            {
                                Logger.LogToFile(string.Format("Setup complete. Restarting application..."));
                                // All Ok, restart the application

                                string autoUpdatePath = Path.Combine(Application.StartupPath, "Start.exe");
                                string startArgs = "NPOS.exe NPOS.exe 0";
                                ProcessStartInfo pInfo = new ProcessStartInfo(autoUpdatePath, startArgs);
                                pInfo.WorkingDirectory = Application.StartupPath;
                                Process.Start(pInfo);

                                // Exit the application
                                return;
                            }
                            else
                            {
                                if (WindowsHelper.ShowMessage("Setup is not yet complete. Do you want to exit application now?",
                                    MessageBoxIcon.Question,
                                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    Logger.LogToFile(string.Format("Setup not complete. User chosen to exit application."));
                                    // Setup is incomplete and person has chosen to quit application. Exit now.
                                    return;
                                }
                            }
                        }
                    }
                    // Reached only when setup was already complete at the first check, since every
                    // way out of the loop returns from Main.
                    objSETUP.Close();
                    objSETUP.Dispose();
                    objSETUP = null;
                }
                else
                {
                    Logger.LogToFile(string.Format("Running from Terminal. Checking software setup status..."));
                    bool allOk = true;
                    // Terminal, make sure that setup completed from the server
                    if (_myStoreInfo.HasValue == false)
                    {
                        Logger.LogToFile(string.Format(
                            "Store not created. TORDARIX POS 1-2-3 not completed from Server. Exiting application..."));

                        allOk = false;
                    }
                    if ((_myStoreInfo.HasValue == true) && (_myStoreInfo.IsFirstSyncDone == false))
                    {
                        Logger.LogToFile(string.Format(
                            "Store created but first sync not done. TORDARIX POS 1-2-3 not completed from Server. Exiting application..."));

                        allOk = false;
                    }
                    if (allOk == false)
                    {
                        WindowsHelper.ShowMessage(
                            "TORDARIX POS setup is not complete. Please setup the software from server first.",
                            MessageBoxIcon.Exclamation);

                        return;
                    }
                }
                #endregion

                #region Check if Web database configuration
                // An empty web connection string starts the web locator without waiting for it and
                // ends startup.
                if (string.IsNullOrEmpty(AppContext.WebConnectionString))
                {
                    WindowsHelper.ShowMessage("Web database connection details not found. Please select the web configuration file supplied by Head office from the 'Web Database Locator' utility."
                       , MessageBoxIcon.Warning);

                    Logger.LogToFile("Web database connection is not configured. Starting web database locator...");
                    Process objProcess = new Process();
                    objProcess.StartInfo.FileName = "WebDatabaseLocator.exe";
                    objProcess.Start();

                    return;
                }
                #endregion

                #region Release All Locks
                // Release all locks
                PessimisticLocker.ReleaseAllLocks();
                #endregion

                #region Instantiation of required classes

                // Resolving these interfaces here makes a missing Unity registration throw into
                // the outer catch before the splash and login appear.
                IMasterDataAccess loginDA = Unity.Instance.Resolve<IMasterDataAccess>();
                ITransactionDataAccess transactionDA = Unity.Instance.Resolve<ITransactionDataAccess>();
                IReportDataAccess reportDA = Unity.Instance.Resolve<IReportDataAccess>();
                IDataSyncDataAccess dataSyncDA = Unity.Instance.Resolve<IDataSyncDataAccess>();

                #endregion

                #region Check if correct backup setting has been done
                string warningMessage = string.Empty;
                string primaryBackupPath = string.Empty;
                if (AppContext.AppSettings.Settings.AllKeys.Contains("PrimaryBackupPath"))
                    primaryBackupPath = AppContext.AppSettings.Settings["PrimaryBackupPath"].Value;
                // doCheck is true when PrimaryBackupPath is configured; the backup check then runs
                // only on the server, while without the key it runs on every machine. A failed
                // check only inserts alert 1005 and never stops startup.
                bool doCheck = AppContext.AppSettings.Settings.AllKeys.Contains("PrimaryBackupPath");
                if (!doCheck || (doCheck && serverDetectionService.IsServerMachine()))
                {
                    if (!NPOSDBBackupChecker.IsCorrectBackupFound(out warningMessage))
                        Common.Alerts.UI.WinForm.AlertManager.InsertAlert("1005", "SYSTEM", 10, warningMessage);
                }
                #endregion

                #region Check if enforced version is greater than current data version
                // A data version below the enforced one exits the process after the warning;
                // Environment.Exit ends it at once, so the return after it is never reached.
                if (enforcedVersionState == EnforcedVersionStates.DataVersionLowerThanEnforcedVersion)
                {
                    Logger.LogToFile("Data version is lower than enforced version.");

                    string changedConfigs;
                    changedConfigs = string.Format("The Head-Office has recommended to update your system to version {0}."
                                        + "The current data version of your system is {1}. It is recommended that you run AutoUpdate to update your system to the recommended version."
                                        , recommendedVersion
                                        , sqlVersion);

                    WindowsHelper.ShowMessage(changedConfigs, MessageBoxIcon.Warning);
                    Environment.Exit(0);
                    return;
                }

                // Data newer than the enforced version ends startup without any message, leaving
                // only a log entry.
                if (enforcedVersionState == EnforcedVersionStates.DataVersionHigherThanEnforcedVersion)
                {
                    Logger.LogToFile("Unusual case. Data version is higher than enforced version.");
                    return;
                }
                #endregion

                #region Check if custom patch has been generated
                // Only patches with status 20 that are not flagged as CustomDataGatherer are
                // returned; the DataTable.Select filter then splits them on the Mandatory column.
                DataSet uninstalledCustomPatches = GetUninstalledCustomPatches();
                string warningMsg;
                if (uninstalledCustomPatches.Tables[0].Rows.Count > 0)
                {
                    // Check if mandatory patches are present
                    if (uninstalledCustomPatches.Tables[0].Select("Mandatory = 1").Length > 0)
                    {
                        Logger.LogToFile("Mandatory patch present. Without running AutoUpdate application can not be started.");

                        // Mandatory patches never let startup continue: on the server the only
                        // choice is whether AutoUpdate is launched before exiting, and a terminal
                        // always exits after the message.
                        if (serverDetectionService.IsServerMachine())
                        {

                            warningMsg = string.Format("If you would like to run the database patches now using AutoUpdate click 'Yes' or click 'No' to exit from the system. Do you want to run Auto Update now?");
                            Logger.LogToFile(warningMsg);
                            if (WindowsHelper.ShowMessage(warningMsg,
                                            MessageBoxIcon.Warning,
                                            MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                Logger.LogToFile("Preparing to run AutoUpdate...");
                                Process autoUpdate = new Process();
                                autoUpdate.StartInfo.FileName = "AutoUpdate.exe";
                                autoUpdate.Start();
                                Environment.Exit(0);
                                return;
                            }
                            else
                            {
                                Logger.LogToFile("Exiting from application...");
                                Environment.Exit(0);
                                return;
                            }
                        }
                        else
                        {
                            warningMsg = string.Format("The Head-Office has supplied some database patches "
                                        + "that must be executed first before running the system. "
                     + "\n\nIt is recommended to run the database patches from the application server using AutoUpdate."
                                        , primaryBackupPath);

                            WindowsHelper.ShowMessage(warningMsg,
                                                MessageBoxIcon.Warning,
                                                MessageBoxButtons.OK);
                            Logger.LogToFile(warningMsg);
                            Environment.Exit(0);
                            return;
                        }
                    }
                    else
                    {
                        Logger.LogToFile("Unapplied patch present.");

                        // With only optional patches, on the server Yes launches AutoUpdate and
                        // exits while No continues startup; a terminal only shows the
                        // recommendation and continues.
                        if (serverDetectionService.IsServerMachine())
                        {
                            warningMsg = string.Format("The Head-Office has supplied some database patches."
                                        + "\n\nIt is recommended that you run the database patches using AutoUpdate. Do you want to run Auto Update now?"
                                        , primaryBackupPath);
                            Logger.LogToFile(warningMsg);

                            if (WindowsHelper.ShowMessage(warningMsg,
                                MessageBoxIcon.Warning,
                                MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                Logger.LogToFile("Preparing to run AutoUpdate...");
                                Process autoUpdate = new Process();
                                autoUpdate.StartInfo.FileName = "AutoUpdate.exe";
                                autoUpdate.Start();
                                Environment.Exit(0);
                                return;
                            }
                        }
                        else
                        {
                            warningMsg = string.Format("The Head-Office has supplied some database patches."
                                        + "\n\nIt is recommended that you run the database patches from the application server using AutoUpdate.");
                            Logger.LogToFile(warningMsg);

                            WindowsHelper.ShowMessage(warningMsg, MessageBoxIcon.Warning);
                        }
                    }
                }
                #endregion

                #region Show Splash
                // Show Splash
                Logger.LogToFile(string.Format("About to show splash..."));
                // The splash is modal, so the steps below wait until it closes.
                Splash objSplash = new Splash();
                objSplash.ShowDialog();
                #endregion

                #region Gather System Info for this day once
                Logger.LogToFile(string.Format("Checking if running from server..."));

                // Runs only on the server and is skipped when SystemInfoGatherer reports the
                // information already gathered today; a gather or publish error is logged without
                // stopping startup.
                if (serverDetectionService.IsServerMachine())
                {
                    if (!SystemInfoGatherer.IsSysInfoGatheredToday())
                    {
                        try
                        {
                            Logger.LogToFile(string.Format("About to gather system information..."));
                            SystemInfoGatherer.Gather();
                            Logger.LogToFile(string.Format("About to publish system information..."));
                            SystemInfoGatherer.Publish();
                        }
                        catch (Exception e)
                        {
                            Logger.LogError(e);
                        }
                    }
                    else
                    {
                        Logger.LogToFile(string.Format("System information already gathered for the day."));
                    }
                }

                #endregion

                #region Launch the login UI...
                Logger.LogToFile(string.Format("About to show login..."));
                frmLogin objLogin = new frmLogin();
                // The server flag is set before ShowDialog so the form has it while open. After
                // the dialog closes, an unlicensed result or an unauthenticated AppContext.User
                // ends Main.
                objLogin._isServer = serverDetectionService.IsServerMachine();
                objLogin.ShowDialog();

                if (objLogin._islicensed == false)
                    return;

                if (!AppContext.User.Identity.IsAuthenticated)
                    return;

                #region  --> Extract Report Layout
                IReportLayoutDataAccess layoutDataAccess = Unity.Instance.Resolve<IReportLayoutDataAccess>();
                
                #region POS Bill

                // The terminal record is looked up by machine name. The invoice, order, GRT, gift
                // voucher, deposit and refund settings below are dereferenced without a null test,
                // while each later settings object is tested for null first.
                NPOS.Types.Terminal.TerminalInfo thisTerminal = NPOS.Types.Terminal.TerminalInfo.Get(System.Environment.MachineName);            
                TerminalPrintManager.ExtractAllPOSReportLayouts();
              
                #region --> Extract text mode POS invoice layout if assigned
                
                if (thisTerminal.POSReportSettings.ReportLayout.HasValue == false)
                    Logger.LogToFile(
                        string.Format("POS Invoice report layout is not assigned to this terminal {0}.", System.Environment.MachineName));

                // The nested if is the whole body of this statement, so the text-mode invoice
                // extraction runs only with an assigned layout whose printing mode is "T" and
                // whose text DLL name is non-empty.
                if (thisTerminal.POSReportSettings.ReportLayout.HasValue == true)
                
                    if (thisTerminal.POSReportSettings.ReportLayout.PrintingMode == "T" &&
                        !string.IsNullOrEmpty(thisTerminal.POSReportSettings.ReportLayout.TextReportDLLName))
                        TerminalPrintManager.ExtractReportLayout(thisTerminal.POSReportSettings, ReportType.POSInvoice);
                #endregion
                
                #endregion
                                                
                #region POS Order Layout
                
                TerminalPrintManager.ExtractAllPOSOrderReportLayouts();
              
                #region --> Log if POS order layout is not assigned
                
                if (thisTerminal.POSOrderReportSettings.ReportLayout.HasValue == false)
                    Logger.LogToFile(
                        string.Format("POS order report layout is not assigned to this terminal {0}.", System.Environment.MachineName));
                    #endregion
                
                #endregion

                #region GRT
                // Each remaining block follows one pattern: extract the assigned layout for its
                // ReportType, or log that none is assigned; an exception from an extraction
                // reaches the outer catch and ends startup.
                if (thisTerminal.GRTReportSettings.ReportLayout.HasValue == true)
                {
                    Logger.LogToFile(string.Format("Extracting GRT report layout..."));
                    TerminalPrintManager.ExtractReportLayout(thisTerminal.GRTReportSettings, ReportType.GRT);
                    Logger.LogToFile(string.Format("GRT report extracted."));
                }
                else
                {
                    Logger.LogToFile(
                        string.Format("GRT report layout is not assigned to this terminal {0}.",
                        System.Environment.MachineName));
                }
                #endregion

                #region Gift Voucher Train: Extract Gift Voucher Report Layout

                if (thisTerminal.GVReportSettings.ReportLayout.HasValue == true)
                {
                    Logger.LogToFile(string.Format("Extracting Gift voucher report layout..."));
                    TerminalPrintManager.ExtractReportLayout(thisTerminal.GVReportSettings, ReportType.GVBill);
                    Logger.LogToFile(string.Format("Gift Voucher report extracted."));
                }
                else
                {
                    Logger.LogToFile(
                        string.Format("Gift Voucher report layout is not assigned to this terminal {0}.",
                        System.Environment.MachineName));
                }

                #endregion

                #region Advance Collection Train: Extract Deposit Bill Report Layout

                if (thisTerminal.DepositBillReportSettings.ReportLayout.HasValue == true)
                {
                    Logger.LogToFile(string.Format("Extracting Deposit Bill report layout..."));
                    TerminalPrintManager.ExtractReportLayout(
                        thisTerminal.DepositBillReportSettings, ReportType.DepositBill);
                    Logger.LogToFile(string.Format("Deposit Bill report extracted."));
                }
                else
                {
                    Logger.LogToFile(
                        string.Format("Deposit Bill report layout is not assigned to this terminal {0}.",
                        System.Environment.MachineName));
                }

                #endregion

                #region Refund Report Layout

                if (thisTerminal.RefundBillReportSettings.ReportLayout.HasValue == true)
                {
                    Logger.LogToFile(string.Format("Extracting Refund Bill report layout..."));
                    TerminalPrintManager.ExtractReportLayout(
                        thisTerminal.RefundBillReportSettings, ReportType.RefundBill);
                    Logger.LogToFile(string.Format("Refund Bill report extracted."));
                }
                else
                {
                    Logger.LogToFile(
                        string.Format("Refund Bill report layout is not assigned to this terminal {0}.",
                        System.Environment.MachineName));
                }

                #endregion

                #region PTC Bill Report Layout

                // From this block on, a null settings object skips its block without any log
                // entry.
                if (thisTerminal.PTCBillReportSettings != null)
                {
                    if (thisTerminal.PTCBillReportSettings.ReportLayout.HasValue == true)
                    {
                        Logger.LogToFile(string.Format("Extracting PTCBill report layout..."));
                        TerminalPrintManager.ExtractReportLayout(
                            thisTerminal.PTCBillReportSettings, ReportType.PTCBill);
                        Logger.LogToFile(string.Format("PTCBill report extracted."));
                    }
                    else
                    {
                        Logger.LogToFile(
                            string.Format("PTC Bill report layout is not assigned to this terminal {0}.",
                            System.Environment.MachineName));
                    }
                }

                #endregion

                #region Void Bill Report Layout

                if (thisTerminal.VoidBillReportSettings != null)
                {
                    if (thisTerminal.VoidBillReportSettings.ReportLayout.HasValue == true)
                    {
                        Logger.LogToFile(string.Format("Extracting VoidBill report layout..."));
                        TerminalPrintManager.ExtractReportLayout(
                            thisTerminal.VoidBillReportSettings, ReportType.VoidPOSBill);
                        Logger.LogToFile(string.Format("VoidBill report extracted."));
                    }
                    else
                    {
                        Logger.LogToFile(
                            string.Format("Void Bill report layout is not assigned to this terminal {0}.",
                            System.Environment.MachineName));
                    }
                }

                #endregion

                #region Extract Delivery Slip Report Layout

                if (thisTerminal.DeliverySlipReportSettings != null)
                {
                    if (thisTerminal.DeliverySlipReportSettings.ReportLayout.HasValue == true)
                    {
                        Logger.LogToFile(string.Format("Extracting Delivery Slip report layout..."));
                        TerminalPrintManager.ExtractReportLayout(
                            thisTerminal.DeliverySlipReportSettings, ReportType.DeliverySlip);
                        Logger.LogToFile(string.Format("Delivery Slip report extracted."));
                    }
                    else
                    {
                        Logger.LogToFile(
                            string.Format("Delivery Slip report layout is not assigned to this terminal {0}.",
                            System.Environment.MachineName));
                    }
                }

                #endregion

                #region Extract Delivery Slip Void Report Layout

                if (thisTerminal.DeliverySlipVoidReportSettings != null)
                {
                    if (thisTerminal.DeliverySlipVoidReportSettings.ReportLayout.HasValue == true)
                    {
                        Logger.LogToFile(string.Format("Extracting DeliverySlipVoid report layout..."));
                        TerminalPrintManager.ExtractReportLayout(
                            thisTerminal.DeliverySlipVoidReportSettings, ReportType.DeliverySlipVoid);
                        Logger.LogToFile(string.Format("DeliverySlipVoid report extracted."));
                    }
                    else
                    {
                        Logger.LogToFile(
                            string.Format("Delivery Slip Void report layout is not assigned to this terminal {0}.",
                            System.Environment.MachineName));
                    }
                }

                #endregion

                #region Extract Hold POS Report Layout

                if (thisTerminal.HoldPosBillReportSettings != null)
                {
                    if (thisTerminal.HoldPosBillReportSettings.ReportLayout.HasValue == true)
                    {
                        Logger.LogToFile(string.Format("Extracting HoldPOSBill report layout..."));
                        TerminalPrintManager.ExtractReportLayout(
                            thisTerminal.HoldPosBillReportSettings, ReportType.HoldPOSBill);
                        Logger.LogToFile(string.Format("HoldPOSBill report extracted."));
                    }
                    else
                    {
                        Logger.LogToFile(
                            string.Format("HoldPOSBill report layout is not assigned to this terminal {0}.",
                            System.Environment.MachineName));
                    }
                }

                #endregion

                #region Extract Packet Report Layout

                if (thisTerminal.PacketReportSettings != null)
                {
                    if (thisTerminal.PacketReportSettings.ReportLayout.HasValue == true)
                    {
                        Logger.LogToFile(string.Format("Extracting Packet report layout..."));
                        TerminalPrintManager.ExtractReportLayout(
                            thisTerminal.PacketReportSettings, ReportType.Packet);
                        Logger.LogToFile(string.Format("Packet report extracted."));
                    }
                    else
                    {
                        Logger.LogToFile(
                            string.Format("Packet report layout is not assigned to this terminal {0}.",
                            System.Environment.MachineName));
                    }
                }

                #endregion

                #region Extract StockPointTransfer Report Layout

                if (thisTerminal.StockPointTransferReportSettings != null)
                {
                    if (thisTerminal.StockPointTransferReportSettings.ReportLayout.HasValue == true)
                    {
                        Logger.LogToFile(string.Format("Extracting StockPointTransfer report layout..."));
                        TerminalPrintManager.ExtractReportLayout(
                            thisTerminal.StockPointTransferReportSettings, ReportType.StockPointTransfer);
                        Logger.LogToFile(string.Format("StockPointTransfer report extracted."));
                    }
                    else
                    {
                        Logger.LogToFile(
                            string.Format("StockPointTransfer report layout is not assigned to this terminal {0}.",
                            System.Environment.MachineName));
                    }
                }

                #endregion

                #region Extract GoodsReceivedNote Report Layout

                if (thisTerminal.GRCReportSettings != null)
                {
                    if (thisTerminal.GRCReportSettings.ReportLayout.HasValue == true)
                    {
                        Logger.LogToFile(string.Format("Extracting Goods Receive Document Report layout..."));
                        TerminalPrintManager.ExtractReportLayout(thisTerminal.GRCReportSettings, ReportType.GoodsReceive);
                        Logger.LogToFile(string.Format("Goods Receive Document Report extracted."));
                    }
                    else
                    {
                        Logger.LogToFile(
                            string.Format("Goods Receive Document Report layout is not assigned to this terminal {0}.",
                            System.Environment.MachineName));
                    }
                }

                #endregion

                #region Extract BelroZaInOut Report Layout

                if (thisTerminal.BelroZaInOutReportSettings != null)
                {
                    if (thisTerminal.BelroZaInOutReportSettings.ReportLayout.HasValue == true)
                    {
                        Logger.LogToFile(string.Format("Extracting Pay In/Out Document Report layout..."));
                        TerminalPrintManager.ExtractReportLayout(thisTerminal.BelroZaInOutReportSettings, ReportType.BelroZaInOut);
                        Logger.LogToFile(string.Format("Pay In/Out Document Report extracted."));
                    }
                    else
                    {
                        Logger.LogToFile(
                            string.Format("Pay In/Out Document Report layout is not assigned to this terminal {0}.",
                            System.Environment.MachineName));
                    }
                }

                #endregion
                #region Extract BelroZaDrop Report Layout

                if (thisTerminal.BelroZaDropReportSettings != null)
                {
                    if (thisTerminal.BelroZaDropReportSettings.ReportLayout.HasValue == true)
                    {
                        Logger.LogToFile(string.Format("Extracting Pay Drop Document Report layout..."));
                        TerminalPrintManager.ExtractReportLayout(thisTerminal.BelroZaDropReportSettings, ReportType.BelroZaDrop);
                        Logger.LogToFile(string.Format("Pay Drop Document Report extracted."));
                    }
                    else
                    {
                        Logger.LogToFile(
                            string.Format("Pay Drop Document Report layout is not assigned to this terminal {0}.",
                            System.Environment.MachineName));
                    }
                }

                #endregion

                #endregion

                // Runs only after a successful login; failures inside are only logged, so startup
                // continues whatever happens to the custom SQL files.
                DecryptSQLForCustomSPReport();

                #region Show alerts
                // Alerts stored for this machine name in category 10 are shown before the
                // data-exchange and data-state checks below.
                if (Common.Alerts.UI.WinForm.AlertManager.HasAlert(System.Environment.MachineName, 10))
                {
                    Common.Alerts.UI.WinForm.AlertManager.ShowAlert(System.Environment.MachineName, 10);
                }
                #endregion
                #region Initialisation of EDS Card Reader

                // The terminal record is fetched again here just for its RFID port.
                string strPort = NPOS.Types.Terminal.TerminalInfo.Get(System.Environment.MachineName).RFIDPort;
                string CRMRFIDService = DBValueToCLRConverter.ToString(
                                        VeldeBex.Security.Business.PolicySettingReader.Read("CRMRFIDService"), "");

                // When both the CRMRFIDService policy and the port are non-empty, cross-thread
                // checks on controls are switched off for the whole process, not only for the
                // reader.
                if (CRMRFIDService.Trim() != ""
                    && !string.IsNullOrEmpty(strPort))
                    System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
                #endregion

                string syspath = Path.Combine(AppContext.ApplicationPath, "Sysbck.dll");

                DataAccessBaseSQL objDAL = new DataAccessBaseSQL();
                // One row combines store name, CUID, version and CP with the highest DXSend and
                // DXReceive ids; MAX over an empty table yields NULL, which ToInt turns into 0.
                string query = "select s.StoreName, s.CUID, si.Version, si.CP,(select max(Id)from DXSend)LastDXSendId,(select max(Id)from DXReceive)LastDXReceiveId from v_Store s, SysInfo si";
                Logger.LogToFile(query);
                DataSet dsDataExchange = objDAL.GetDataSet(query);

                if (dsDataExchange.Tables[0].Rows.Count > 0)
                {
                    int LastDXSendIDFromDb = DBValueToCLRConverter.ToInt(dsDataExchange.Tables[0].Rows[0]["LastDXSendId"], 0);
                    int LastDXReceiveIDFromDb = DBValueToCLRConverter.ToInt(dsDataExchange.Tables[0].Rows[0]["LastDXReceiveId"], 0);
                    
                    Logger.LogToFile("LastDXSendID in Database is :" + LastDXSendIDFromDb +
                        " and LastDXReceiveID in Database is : " + LastDXReceiveIDFromDb);

                    string connStrFilePath = System.IO.Path.Combine(AppContext.ApplicationPath, "Sysbck.dll");

                    try
                    {
                        // Sysbck.dll is read as a binary key/value file by Read; a missing file or
                        // a missing LastDXReceiveIDLocal or LastDXSendIDLocal key throws and lands
                        // in the catch, which only shows the SYNC warning.
                        Dictionary<string, string> LocalConfig = Read(connStrFilePath);
                        int LastDXReceiveIDFromLocal = DBValueToCLRConverter.ToInt(LocalConfig["LastDXReceiveIDLocal"],0);
                        int LastDXSendIDFromLocal= DBValueToCLRConverter.ToInt(LocalConfig["LastDXSendIDLocal"], 0);

                        Logger.LogToFile("LastDXSendID in Local is :" + LastDXSendIDFromLocal +
                            " and LastDXReceiveID in Local is : " + LastDXReceiveIDFromLocal);

                        // If either local marker is behind the database the file is deleted and
                        // rewritten by WriteDataState; for example a local send id of 120 against
                        // 125 in the database rewrites it, while equal or higher local values
                        // leave it alone.
                        if (LastDXSendIDFromLocal < LastDXSendIDFromDb || LastDXReceiveIDFromLocal < LastDXReceiveIDFromDb)
                        {
                            File.Delete(syspath);
                            SystemInfoGatherer.WriteDataState(syspath, DateTime.Now);
                        }
                    }
                    catch (Exception)
                    {
                        string syncWarningMsg = string.Format("The system could not detect if your local data is compatible with your head-office (HO) data. You need to run SYNC once to allow the system to automatically verify the same. This is a one time process and you will not be able to perform any other operation in the software before running SYNC.\n\nPlease perform SYNC once and then restart the software to resume normal operations.");
                        WindowsHelper.ShowMessage(syncWarningMsg, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                    }
                }

                #region Check the consistency of the data. Version 1.2.0.6b

                // The new instance is replaced by the out argument of CheckDataState.
                DataStateInfo dataState = new DataStateInfo();
                DataStates localDataState = SystemInfoGatherer.CheckDataState(out dataState);

                // Four states share the SYNC message and OutOfSyncLocal gets its own; both paths
                // store IsBackupConsistent as false in AppContext and startup continues.
                if (localDataState == DataStates.Undetermined ||
                    localDataState == DataStates.ConnectingDescrepencyExists || 
                    localDataState == DataStates.DirtyDataExists ||
                    localDataState == DataStates.DataRestorationFaulty)
                {
                    WindowsHelper.ShowMessage("The system could not detect if your local data is compatible with your head-office (HO) data. You need to run SYNC once to allow the system to automatically verify the same. This is a one time process and you will not be able to perform any other operation in the software before running SYNC.\n\nPlease perform SYNC once and then restart the software to resume normal operations.", MessageBoxIcon.Warning, MessageBoxButtons.OK);
                    AppContext.AddSetting<bool>("IsBackupConsistent", false);
                }
                else if (localDataState == DataStates.OutOfSyncLocal)
                {
                    WindowsHelper.ShowMessage("The system has detected that the data is inconsistent with your head-office (HO) data. It might happen if you have recently restored your application from another location. In that case, please run SYNC once to correct the state. If that is not the case then please contact your TORDARIX Administrator immediately. No further operation will be allowed till the data state is verified.\n\nPlease perform SYNC once and then restart the software to resume normal operations.", MessageBoxIcon.Warning, MessageBoxButtons.OK);
                    AppContext.AddSetting<bool>("IsBackupConsistent", false);
                }

                #region If data state needs to be reset then show the BackupStateUI
                // Any state other than IsConsistent opens BackupStateUI, passing true when the
                // ResetDataState key is in the configuration and false otherwise.
                if (localDataState != DataStates.IsConsistent)
                {
                    if (AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.POSSettings.ResetDataState))
                    {
                        BackupStateUI objBackupState = new BackupStateUI(true);
                        objBackupState.ShowDialog();
                    }
                    else
                    {
                        BackupStateUI objBackupState = new BackupStateUI(false);
                        objBackupState.ShowDialog();
                    }
                }

                // While the ResetDataState key is present Main always ends here, consistent data
                // or not, so the key must be removed from the configuration before normal use.
                if (AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.POSSettings.ResetDataState))
                {
                    MessageBox.Show("Please switch off 'Reset Data State' mode to run application."
                                    , "Data State Checker"
                                    , MessageBoxButtons.OK
                                    , MessageBoxIcon.Warning);
                    return;
                }
                #endregion
                #endregion

                #region SMS Gateway

                // HTTPRequestTimeout comes from the configuration when present; a missing key and
                // a value ToInt cannot convert both give 5000.
                int reqTimeout;
                if (AppContext.AppSettings.Settings.AllKeys.Contains("HTTPRequestTimeout"))
                    reqTimeout = DBValueToCLRConverter.ToInt(AppContext.AppSettings.Settings["HTTPRequestTimeout"].Value, 5000);
                else
                    reqTimeout = 5000;

                // Only the first row of the SMS gateway and mailer tables is used, and each
                // settings object is added to AppContext only when its table has at least one row.
                SharedDataAccess objSD = new SharedDataAccess();
                SMSGatewaySettings objSMS = new SMSGatewaySettings();
                DataTable dt = new DataTable();
                dt = objSD.GetSMSGateway();
                if (dt.Rows.Count > 0)
                {
                    objSMS.URL = DBValueToCLRConverter.ToString(dt.Rows[0]["URL"], string.Empty);
                    objSMS.UserName = DBValueToCLRConverter.ToString(dt.Rows[0]["UserName"], string.Empty);
                    objSMS.Password = DBValueToCLRConverter.ToString(dt.Rows[0]["Password"], string.Empty);
                    objSMS.Port = DBValueToCLRConverter.ToString(dt.Rows[0]["Port"], string.Empty);
                    objSMS.CountryPrefix = DBValueToCLRConverter.ToInt(dt.Rows[0]["CountryPrefix"], 0);
                    objSMS.IncludeISDCode = DBValueToCLRConverter.ToInt(dt.Rows[0]["IncludeISDCode"], 0);
                    objSMS.HTTPRequestTimeout = reqTimeout;
                    AppContext.AddSetting<SMSGatewaySettings>("SMSGatewaySettings", objSMS);
                }

                SMTPMailerSetttings objSMTP = new SMTPMailerSetttings();
                DataTable dtMailer = new DataTable();
                dtMailer = objSD.GetMailerConfig();
                if (dtMailer.Rows.Count > 0)
                {
                    objSMTP.SMTPHost = DBValueToCLRConverter.ToString(dtMailer.Rows[0]["SMTPHost"], string.Empty);
                    objSMTP.UserId = DBValueToCLRConverter.ToString(dtMailer.Rows[0]["UserId"], string.Empty);
                    objSMTP.Password = DBValueToCLRConverter.ToString(dtMailer.Rows[0]["Pwd"], string.Empty);
                    objSMTP.Port = DBValueToCLRConverter.ToString(dtMailer.Rows[0]["Port"], string.Empty);
                    objSMTP.MailFrom = DBValueToCLRConverter.ToString(dtMailer.Rows[0]["MailFrom"], string.Empty);
                    objSMTP.UseSSL = DBValueToCLRConverter.ToInt(dtMailer.Rows[0]["UseSSL"], 0);
                    AppContext.AddSetting<SMTPMailerSetttings>("SMTPMailerSetttings", objSMTP);
                }
                #endregion

                #region Wallet MOP Config
                // An exception anywhere in this block, including a missing store row, abandons the
                // remaining wallet modes and shows one error; startup continues.
                try
                {
                    NPOS.Types.MOP.IMOPDataAccess targetDA = Unity.Instance.Resolve<NPOS.Types.MOP.IMOPDataAccess>();

                    NPOS.Types.MyStore.IMyStoreDataAccess myStoreDataAccess = Unity.Instance.Resolve<NPOS.Types.MyStore.IMyStoreDataAccess>();
                    System.Data.DataSet dsMOP = targetDA.GetMOPs(null,
                                                                new VeldeBex.Core.FilterCriteria("Type = 'WLT' AND IsExtinct = 0"),
                                                                null);
                    DataSet dsStore = myStoreDataAccess.GetMyStore(
                                                              new VeldeBex.Core.ColumnList(
                                                                      new string[] { "StoreId", "CUID" }),
                                                              null,
                                                              null);
                    // The first store row's StoreId is later added as POSID to each wallet's site
                    // configuration.
                    string posId = DBValueToCLRConverter.ToString(dsStore.Tables[0].Rows[0]["StoreId"],"");
                    foreach (DataRow row in dsMOP.Tables[0].Rows)
                    {
                        string walletMOPConfig = string.Empty;
                        string walletSiteConfig = string.Empty;
                        string shortCode = string.Empty;
                        Dictionary<string, string> dictWalletMOPConfig = new Dictionary<string, string>();
                        Dictionary<string, string> dictWLTSiteConfig = new Dictionary<string, string>();
                        Dictionary<string, string> dictWalletConfig = new Dictionary<string, string>();
                        walletMOPConfig = DBValueToCLRConverter.ToString(row["WalletMOPConfig"], "");
                        walletSiteConfig = DBValueToCLRConverter.ToString(row["WalletSiteConfig"], "");
                        shortCode = DBValueToCLRConverter.ToString(row["Shortcode"], "");
                        // Each wallet column is decrypted, has its escaped characters restored by
                        // ParseXML and is then read as XML with a MOPCONFIGS root; every child
                        // element yields a pair from its first attribute (key) and second
                        // attribute (value), so a repeated key throws ArgumentException.
                        walletMOPConfig = IXLEDEX.Common.SecurityProvider.Decrypt(walletMOPConfig, "");
                        walletMOPConfig = ParseXML(walletMOPConfig);
                        if (!string.IsNullOrEmpty(walletMOPConfig))
                        {
                            XmlDocument xmlDoc = new XmlDocument();
                            xmlDoc.LoadXml(walletMOPConfig);
                            XmlNodeList xmlList = xmlDoc.SelectNodes("/MOPCONFIGS/*");
                            foreach (XmlNode node in xmlList)
                            {
                                dictWalletMOPConfig.Add(node.Attributes[0].Value, node.Attributes[1].Value);
                            }
                        }
                        walletSiteConfig = IXLEDEX.Common.SecurityProvider.Decrypt(walletSiteConfig, "");
                        walletSiteConfig = ParseXML(walletSiteConfig);
                        if (!string.IsNullOrEmpty(walletSiteConfig))
                        {
                            XmlDocument xmlDoc = new XmlDocument();
                            xmlDoc.LoadXml(walletSiteConfig);
                            XmlNodeList xmlList = xmlDoc.SelectNodes("/MOPCONFIGS/*");
                            foreach (XmlNode node in xmlList)
                            {
                                dictWLTSiteConfig.Add(node.Attributes[0].Value, node.Attributes[1].Value);
                            }
                            // POSID is added whenever the site text is non-empty, even when its
                            // XML holds no entries.
                            dictWLTSiteConfig.Add("POSID", posId);
                        }
                        // Site entries come first and win; MOP entries are appended only for keys
                        // the site lacks. For example site {URL=a, POSID=7} and MOP {URL=b,
                        // Mode=x} give {URL=a, POSID=7, Mode=x}.
                        if (dictWalletMOPConfig.Count != 0 && dictWLTSiteConfig.Count != 0)
                        {
                            dictWalletConfig = dictWLTSiteConfig.Concat(dictWalletMOPConfig.Where(kvp => !dictWLTSiteConfig.ContainsKey(kvp.Key)))
                           .ToDictionary(x => x.Key, x => x.Value);

                        }
                        if (dictWLTSiteConfig.Count != 0 && dictWalletMOPConfig.Count == 0)
                            dictWalletConfig = dictWLTSiteConfig;

                        if (dictWLTSiteConfig.Count == 0 && dictWalletMOPConfig.Count != 0)
                            dictWalletConfig = dictWalletMOPConfig;
                        if (dictWalletConfig.Count != 0)
                        {
                            // The setting key is the short code followed by "WalletConfig", for
                            // example "PAYWalletConfig"; a wallet with both dictionaries empty
                            // adds nothing.
                            string key = shortCode + "WalletConfig";
                            AppContext.AddSetting<Dictionary<string, string>>(key, dictWalletConfig);
                        }

                    }

                }
                catch (Exception ex)
                {
                    Logger.LogToFile("Error Occurred while creating wallet config: " + ex.Message);
                    Logger.LogError(ex);
                    WindowsHelper.ShowMessage("MOP Configuration detils for one or many Wallet type mode is invalid." +
                        Environment.NewLine + "Please contact head office for re-syncing mode of payments. Error Details:" +
                        Environment.NewLine + ex.Message, MessageBoxIcon.Error);
                }
                #endregion
                #region Get EMR Configuration Details
                // These defaults matter when a key is absent: TryGetValue then sets its out value
                // to null, and the following tests put "False" back.
                string EMRIsEnabled = "False";
                string MembershipIsEnabled = "False";
                string CustomerNameIsEnabled = "False";
                try
                {
                    DataTable EMRConfigDetails = new DataTable();
                    Dictionary<string, string> TempkeyValuePair = new Dictionary<string, string>();
                    EMRConfigDetails = objSD.GetEMRConfigDetails();

                    // With no rows only IsEMREnabled is stored, as false; the membership and
                    // customer-name settings are added only when the table has rows.
                    // Convert.ToBoolean accepts only true or false text, ignoring case, so any
                    // other value throws into the catch.
                    if (EMRConfigDetails.Rows.Count > 0)
                    {
                        foreach (DataRow row in EMRConfigDetails.Rows)
                        {
                            // A repeated ConfigName throws ArgumentException, which the catch
                            // reports as an EMR configuration warning.
                            TempkeyValuePair.Add(row["ConfigName"].ToString(), row["ConfigValue"].ToString());
                        }
                        AppContext.AddSetting<Dictionary<string, string>>("EMRConfigDetails", TempkeyValuePair);
                        TempkeyValuePair.TryGetValue("ISENABLED", out EMRIsEnabled);
                        if (String.IsNullOrEmpty(EMRIsEnabled)) EMRIsEnabled = "False";
                        AppContext.AddSetting<bool>("IsEMREnabled", Convert.ToBoolean(EMRIsEnabled));
                        TempkeyValuePair.TryGetValue("ISMEMBERSHIPENABLED", out MembershipIsEnabled);
                        
                        if (String.IsNullOrEmpty(MembershipIsEnabled)) MembershipIsEnabled = "False";
                        AppContext.AddSetting<bool>("ISMEMBERSHIPENABLED", Convert.ToBoolean(MembershipIsEnabled));

                        TempkeyValuePair.TryGetValue("ISCUSTOMERNAMEENABLED", out CustomerNameIsEnabled);
                        if (String.IsNullOrEmpty(CustomerNameIsEnabled)) CustomerNameIsEnabled = "False";
                        AppContext.AddSetting<bool>("ISCUSTOMERNAMEENABLED", Convert.ToBoolean(CustomerNameIsEnabled));

                    }
                    else
                    {
                        AppContext.AddSetting<bool>("IsEMREnabled", Convert.ToBoolean(EMRIsEnabled));
                    }
                }

                catch (Exception ex)
                {
                    Logger.LogToFile("Error Occurred while creating the EMR config: " + ex.Message);
                    Logger.LogError(ex);
                    WindowsHelper.ShowMessage("EMR could not be configured." +
                        Environment.NewLine + "Please contact head office for re-syncing the EMR Configuration details. Error Details:" +
                        Environment.NewLine + ex.Message, MessageBoxIcon.Warning);
                    AppContext.AddSetting<bool>("IsEMREnabled", Convert.ToBoolean(EMRIsEnabled));
                }
                #endregion
                #region API Config
                // The API settings come from the first row only; a null EffectiveFrom defaults to
                // the current time, and nothing is stored when the table is empty.
                APIConfigSettings objPOSAPIConfig = new APIConfigSettings();
                DataSet dtPOSAPIConfig = new DataSet();
                dtPOSAPIConfig = objSD.GetAPIConfiguration();
                if (dtPOSAPIConfig.Tables[0].Rows.Count > 0)
                {
                    objPOSAPIConfig.URL = DBValueToCLRConverter.ToString(dtPOSAPIConfig.Tables[0].Rows[0]["HOBaseURL"], string.Empty);
                    objPOSAPIConfig.APIKey = DBValueToCLRConverter.ToString(dtPOSAPIConfig.Tables[0].Rows[0]["APIKey"], string.Empty);
                    objPOSAPIConfig.EffectiveFrom = DBValueToCLRConverter.ToDateTime(dtPOSAPIConfig.Tables[0].Rows[0]["EffectiveFrom"], DateTime.Now);
                    Logger.LogToFile("POS API Configurations: " + objPOSAPIConfig.URL + "-" + objPOSAPIConfig.EffectiveFrom + "-" + dtPOSAPIConfig.Tables[0].Rows.Count);
                    AppContext.AddSetting<APIConfigSettings>("APIConfigSettings", objPOSAPIConfig);
                }
                #endregion

                #region Session Manager Info
                // Only a terminal with a current session id loads that session and stores it under
                // SessionInfo.
                if (thisTerminal.CurrentPOSSessionId.HasValue == true)
                {
                    int sessionId = Convert.ToInt32(thisTerminal.CurrentPOSSessionId);
                    IXLEDEX.POS.Terminal.Business.POSSessionInfo posSessionInfo = IXLEDEX.POS.Terminal.Business.POSSessionInfo.Get(sessionId);
                    AppContext.AddSetting<IXLEDEX.POS.Terminal.Business.POSSessionInfo>("SessionInfo", posSessionInfo);
                }
                #endregion

                #region Starting Procedures sp_StartupHistory whould be executed or not.
                try
                {
                    // Both scripts come from the assembly's resources and run in the master
                    // database: the procedure script only when the procedure is absent, the option
                    // script on every start. A failure is logged and does not stop startup.
                    string procSettings = NPOSMain.Properties.Resources.sp_procoption;
                    string sp_StartupHistorySP = NPOSMain.Properties.Resources.sp_StartupHistory;
                    if (!objSD.IsSpStartupHistoryExists())
                    {
                        Logger.LogToFile("Procedure 'sp_StartupHistory' not found at 'Master' database. Executing the procedure...");
                        objSD.ExecuteSQL_MasterDB(sp_StartupHistorySP);
                    }                    
                    Logger.LogToFile("Procedure 'sp_StartupHistory' is not configured. Configuring 'sp_StartupHistory'... ");
                    objSD.ExecuteSQL_MasterDB(procSettings);

                }
                catch (Exception ex)
                {
                    Logger.LogToFile("Error Occurred: Not able to create/configure Procedure 'sp_StartupHistory' at 'Master' database." +
                                    Environment.NewLine +
                                    "Reason:" + ex.Message);
                }
                #endregion

                Logger.LogToFile(string.Format("Starting application..."));

                // Blocks until the main form closes and the message loop ends.
                Application.Run(new NPOSMain.Views.NPOSMainForm());

                // Keeps the mutex referenced until the message loop has ended, so the garbage
                // collector cannot collect and release it while the application is still running.
                System.GC.KeepAlive(mutex);
                #endregion
            }
            catch (Exception e)
            {
                // Any exception from the startup chain ends here: it is logged, its message is
                // shown, and Main returns.
                Logger.LogToFile("Error Occurred: " + e.Message);
                Logger.LogError(e);

                WindowsHelper.ShowMessage(e.Message, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Application event handlers
        /// <summary>
        /// Releases the pessimistic locks again when the message loop exits, matching the release
        /// done during startup.
        /// </summary>
        static void Application_ApplicationExit(object sender, EventArgs e)
        {
            PessimisticLocker.ReleaseAllLocks();
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // GetBaseException follows InnerException to the innermost exception, and the type
            // tests below are exact matches, so a subclass of BLLException or SecurityException
            // goes to the generic handler.
            Type exceptionType = e.Exception.GetBaseException().GetType();

            Logger.LogToFile("Error Occurred: " + e.Exception.Message);
            Logger.LogError(e.Exception);
            Logger.LogToFile(e.Exception.StackTrace);

            // A BLLException whose InformationType is none of the three handled values is logged
            // but shows no message.
            if (exceptionType == typeof(BLLException))
            {
                string message = e.Exception.GetBaseException().Message;
                BLLException bllException = (BLLException)e.Exception.GetBaseException();
                if (bllException.InformationType == InformationType.Warning)
                    WindowsHelper.ShowMessage(message, MessageBoxIcon.Warning);
                else if (bllException.InformationType == InformationType.Error)
                    WindowsHelper.ShowMessage(message, MessageBoxIcon.Error);
                else if (bllException.InformationType == InformationType.Information)
                    WindowsHelper.ShowMessage(message, MessageBoxIcon.Information);
            }
            else if (exceptionType == typeof(System.Security.SecurityException))
            {
                string message = e.Exception.GetBaseException().Message;
                WindowsHelper.ShowMessage(message, MessageBoxIcon.Error);
            }
            else
            {
                WinFormUnhandledExceptionManager.HandleThreadException(sender, e);
            }
        }

        /// <summary>
        /// Exceptions from non-UI threads go straight to the shared manager, without the logging
        /// done for UI-thread exceptions.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            WinFormUnhandledExceptionManager.HandleAppDomainException(sender, e);
        }
        #endregion

        #region Database checks
        /// <summary>
        /// Reads the catalog name from the POSLiteSQL connection string and looks up its snapshot
        /// isolation state. Returns false for no row or an empty state and true for every state
        /// except OFF, so the transitional states count as enabled.
        /// </summary>
        private static bool IsDBSnapshotIsolationEnabled()
        {
            string connectionString = AppContext.CurrentConfiguration.ConnectionStrings.ConnectionStrings["POSLiteSQL"].ConnectionString;
            SqlConnectionStringBuilder conString = new SqlConnectionStringBuilder(connectionString);
            string databaseName = conString.InitialCatalog;

            DataAccessBaseSQL data = new DataAccessBaseSQL();
            // Apostrophes in the name are doubled, so a catalog named O'Shop is queried as
            // 'O''Shop'.
            string query = string.Format("SELECT snapshot_isolation_state_desc from sys.databases where name = '{0}'", databaseName.Replace("'", "''"));
            DataSet resultSet = data.GetDataSet(query);

            string snapshotState = string.Empty;
            if (resultSet.Tables[0].Rows.Count > 0)
                snapshotState = DBValueToCLRConverter.ToString(resultSet.Tables[0].Rows[0]["snapshot_isolation_state_desc"], "");

            if (string.IsNullOrEmpty(snapshotState))
                return false;

            return snapshotState != "OFF";
        }

        /// <summary>
        /// Any failure to open, not only a network error, yields false; the finally block closes
        /// and disposes the connection in every case.
        /// </summary>
        private static bool IsDBAccessible()
        {
            bool isAccessible = false;
            SqlConnection connection = new SqlConnection(AppContext.ConnectionString);
            try
            {
                connection.Open();
                isAccessible = true;
            }
            catch (Exception)
            {
                isAccessible = false;
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                    connection.Close();
                connection.Dispose();
            }
            return isAccessible;
        }
        #endregion

        #region Windows services
        /// <summary>
        /// Records the status before any change, stops a running service with a one-minute wait,
        /// then launches sc.exe delete without waiting for it or checking its exit code. Every
        /// failure is rethrown as a BLLException, so the timeout message ends up nested as "Could
        /// not uninstall service X. Reason: Service X could not be stopped in 1 minute."
        /// </summary>
        private static void UninstallService(string serviceName, out ServiceControllerStatus statusBeforeUninstall)
        {
            ServiceController service = new ServiceController(serviceName);
            statusBeforeUninstall = service.Status;
            try
            {
                if (service.Status == ServiceControllerStatus.Running)
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0));
                    if (service.Status != ServiceControllerStatus.Stopped)
                        throw new BLLException(string.Format("Service {0} could not be stopped in 1 minute.", serviceName));
                }

                using (Process scProcess = new Process())
                {
                    scProcess.StartInfo.FileName = "sc.exe";
                    scProcess.StartInfo.Arguments = "delete " + QuoteArgument(serviceName);
                    scProcess.StartInfo.CreateNoWindow = true;
                    scProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    scProcess.Start();
                }
            }
            catch (Exception ex)
            {
                throw new BLLException(string.Format("Could not uninstall service {0}.\n\nReason: {1}", serviceName, ex.Message));
            }
        }

        /// <summary>
        /// Builds an sc.exe create command, where sc needs the space after each "name=" token. For
        /// name Svc, path C:\App\svc.exe and display name My Svc the arguments are: create "Svc"
        /// start= auto binPath= "C:\App\svc.exe" DisplayName= "My Svc". The process is started but
        /// neither awaited nor checked.
        /// </summary>
        private static void InstallService(string serviceName, string serviceDisplayName, string serviceBinPath)
        {
            string arguments = "create " + QuoteArgument(serviceName)
                               + " start= auto binPath= " + QuoteArgument(serviceBinPath)
                               + " DisplayName= " + QuoteArgument(serviceDisplayName);

            using (Process scProcess = new Process())
            {
                scProcess.StartInfo.FileName = "sc.exe";
                scProcess.StartInfo.Arguments = arguments;
                scProcess.StartInfo.CreateNoWindow = true;
                scProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                scProcess.Start();
            }
        }

        /// <summary>
        /// Wraps one argument in double quotes after removing any embedded ones; null becomes ""
        /// and a"b becomes "ab".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("\"", string.Empty) + "\"";
        }

        /// <summary>
        /// Starts the service only when it is not already running and waits up to one minute; the
        /// timeout BLLException is caught and rewrapped, so its text appears as the Reason of the
        /// outer message.
        /// </summary>
        private static void StartService(string serviceName)
        {
            ServiceController service = new ServiceController(serviceName);
            try
            {
                if (service.Status != ServiceControllerStatus.Running)
                {
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 1, 0));
                    if (service.Status != ServiceControllerStatus.Running)
                        throw new BLLException(string.Format("Service {0} could not be started in 1 minute.", serviceName));
                }
            }
            catch (Exception ex)
            {
                throw new BLLException(string.Format("Could not start service {0}.\n\nReason: {1}", serviceName, ex.Message));
            }
        }

        /// <summary>
        /// Compares ServiceName exactly and case-sensitively against every installed service; the
        /// loop keeps going after a match.
        /// </summary>
        private static bool IsServiceInstalled(string serviceName)
        {
            bool isInstalled = false;
            foreach (ServiceController service in ServiceController.GetServices())
            {
                if (service.ServiceName == serviceName)
                    isInstalled = true;
            }
            return isInstalled;
        }
        #endregion

        #region Register additional types
        /// <summary>
        /// Each non-empty line not starting with // is split on '|' into from type, to type, name
        /// and lifetime, as in "IFoo, Lib|Foo, Lib|main|x". Any non-empty fourth column means a
        /// container-controlled singleton, whatever its text. Combinations other than the five
        /// handled, such as a name without a to type, are ignored, as is a whitespace-only line,
        /// whose trimmed from type is empty. Type.GetType with true throws for an unknown type,
        /// which reaches Main's outer catch.
        /// </summary>
        private static void RegisterAdditionalTypes()
        {
            string filePath = Path.Combine(AppContext.ApplicationPath, "RegisterAdditionalTypes.txt");
            if (!File.Exists(filePath))
                return;

            using (StreamReader reader = new StreamReader(filePath))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (string.IsNullOrEmpty(line) || line.StartsWith("//"))
                        continue;

                    // Line format: FromType|ToType|Name|Lifetime
                    string[] parts = line.Split('|');
                    string fromTypeName = parts.Length >= 1 ? parts[0].Trim() : "";
                    string toTypeName = parts.Length >= 2 ? parts[1].Trim() : "";
                    string registrationName = parts.Length >= 3 ? parts[2].Trim() : "";
                    string lifetime = parts.Length >= 4 ? parts[3].Trim() : "";

                    bool hasFrom = !string.IsNullOrEmpty(fromTypeName);
                    bool hasTo = !string.IsNullOrEmpty(toTypeName);
                    bool hasName = !string.IsNullOrEmpty(registrationName);
                    bool hasLifetime = !string.IsNullOrEmpty(lifetime);

                    // A fresh manager is created for each line, so every registration gets its own
                    // singleton instance.
                    ContainerControlledLifetimeManager lifetimeManager = new ContainerControlledLifetimeManager();

                    if (hasFrom && hasTo && hasName && hasLifetime)
                        Unity.Instance.RegisterType(Type.GetType(fromTypeName, true), Type.GetType(toTypeName, true), registrationName, lifetimeManager);
                    else if (hasFrom && hasTo && hasName && !hasLifetime)
                        Unity.Instance.RegisterType(Type.GetType(fromTypeName, true), Type.GetType(toTypeName, true), registrationName);
                    else if (hasFrom && hasTo && !hasName && hasLifetime)
                        Unity.Instance.RegisterType(Type.GetType(fromTypeName, true), Type.GetType(toTypeName, true), lifetimeManager);
                    else if (hasFrom && hasTo && !hasName && !hasLifetime)
                        Unity.Instance.RegisterType(Type.GetType(fromTypeName, true), Type.GetType(toTypeName, true));
                    else if (hasFrom && !hasTo && !hasName && !hasLifetime)
                        Unity.Instance.RegisterType(Type.GetType(fromTypeName, true));
                }
            }
        }
        #endregion

        #region Report layout extraction
        /// <summary>
        /// Recreates the temp ReportLayout folder empty, writes the bytes to SuppliedLayout.zip in
        /// the temp folder and extracts them there, then copies the result: "G" to the temp Reports
        /// folder, "T" to the application folder, and any other mode leaves the files only in the
        /// layout folder. An extraction error is rethrown as a "File is Corrupted" exception
        /// carrying the original message.
        /// </summary>
        public static void ExtractReportLayout(byte[] layoutData, string printingMode)
        {
            string layoutFolder = Path.Combine(AppContext.ApplicationTempPath, "ReportLayout");
            if (Directory.Exists(layoutFolder))
            {
                Logger.LogToFile(string.Format("Cleaning up directory {0}...", layoutFolder));
                Directory.Delete(layoutFolder, true);
            }
            Directory.CreateDirectory(layoutFolder);

            string zipFilePath = Path.Combine(AppContext.ApplicationTempPath, "SuppliedLayout.zip");
            Logger.LogToFile(string.Format("Writing binary stream of supplied layout to {0}...", zipFilePath));
            WriteToZipFile(layoutData, zipFilePath);

            try
            {
                ExtractZipFile(zipFilePath, layoutFolder);
            }
            catch (Exception ex)
            {
                throw new Exception("File is Corrupted." + Environment.NewLine + Environment.NewLine +
                    "Reason: " + Environment.NewLine + ex.Message);
            }

            if (printingMode == "G")
            {
                Logger.LogToFile(string.Format("Moving graphics reports..."));
                MoveGraphicsReports(layoutFolder);
                Logger.LogToFile(string.Format("Graphics reports moved."));
            }
            else if (printingMode == "T")
            {
                Logger.LogToFile(string.Format("Moving text reports..."));
                MoveTextReports(layoutFolder);
                Logger.LogToFile(string.Format("Text reports moved."));
            }
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file; closing the writer also closes the
        /// underlying stream.
        /// </summary>
        private static void WriteToZipFile(byte[] bytes, string zipFileName)
        {
            FileStream fileStream = new FileStream(zipFileName, FileMode.Create, FileAccess.Write);
            BinaryWriter writer = new BinaryWriter(fileStream);
            writer.Write(bytes);
            writer.Close();
        }

        /// <summary>
        /// The zip path is combined with the parent of the extract folder, but when zipFile is
        /// already absolute, as ExtractReportLayout passes it, Path.Combine returns it unchanged.
        /// The extract location must contain a backslash, otherwise LastIndexOf gives -1 and
        /// Substring throws. Existing files are overwritten silently.
        /// </summary>
        private static void ExtractZipFile(string zipFile, string extractLocation)
        {
            string parentFolder = extractLocation.Substring(0, extractLocation.LastIndexOf("\\"));
            string zipFilePath = Path.Combine(parentFolder, zipFile);
            using (ZipFile zip = ZipFile.Read(zipFilePath))
            {
                zip.ExtractAll(extractLocation, ExtractExistingFileAction.OverwriteSilently);
            }
        }

        /// <summary>
        /// Deletes .xml and .jpg files at the top level only, then copies every remaining file from
        /// all subfolders, flattened by file name, into the temp Reports folder; two files with the
        /// same name in different subfolders map to one target path.
        /// </summary>
        private static void MoveGraphicsReports(string sourceFolder)
        {
            foreach (string xmlFile in Directory.GetFiles(sourceFolder, "*.xml"))
                VeldeBex.Utilities.DeleteFile(xmlFile, true);

            foreach (string imageFile in Directory.GetFiles(sourceFolder, "*.jpg"))
                VeldeBex.Utilities.DeleteFile(imageFile, true);

            // Graphics reports go to the temporary reports folder
            string targetFolder = Path.Combine(AppContext.ApplicationTempPath, "Reports");
            foreach (string sourceFile in Directory.GetFiles(sourceFolder, "*.*", SearchOption.AllDirectories))
            {
                string targetFile = Path.Combine(targetFolder, Path.GetFileName(sourceFile));
                VeldeBex.Utilities.CopyFile(sourceFile, targetFile, true, true);
            }
        }

        /// <summary>
        /// Same steps as MoveGraphicsReports, except that the files are copied into the application
        /// folder.
        /// </summary>
        private static void MoveTextReports(string sourceFolder)
        {
            foreach (string xmlFile in Directory.GetFiles(sourceFolder, "*.xml"))
                VeldeBex.Utilities.DeleteFile(xmlFile, true);

            foreach (string imageFile in Directory.GetFiles(sourceFolder, "*.jpg"))
                VeldeBex.Utilities.DeleteFile(imageFile, true);

            // Text reports go to the application folder
            string targetFolder = AppContext.ApplicationPath;
            foreach (string sourceFile in Directory.GetFiles(sourceFolder, "*.*", SearchOption.AllDirectories))
            {
                string targetFile = Path.Combine(targetFolder, Path.GetFileName(sourceFile));
                VeldeBex.Utilities.CopyFile(sourceFile, targetFile, true, true);
            }
        }
        #endregion

        /// <summary>
        /// Launches AutoUpdate.exe from the startup folder with "NPOS.exe", the callee and 1 or 0
        /// for copyFiles, so Restart("NPOS.exe", true) passes "NPOS.exe NPOS.exe 1". The current
        /// process is not ended here.
        /// </summary>
        private static void Restart(string callee, bool copyFiles)
        {
            string autoUpdatePath = Path.Combine(Application.StartupPath, "AutoUpdate.exe");
            string startArgs = "NPOS.exe " + callee + (copyFiles ? " 1" : " 0");
            ProcessStartInfo pInfo = new ProcessStartInfo(autoUpdatePath, startArgs);
            pInfo.WorkingDirectory = Application.StartupPath;
            Process.Start(pInfo);
        }

        #region Version information
        /// <summary>
        /// Takes Version from the first v_SysInfo row; no row throws a BLLException, which Main's
        /// outer catch reports, and a null value becomes an empty string.
        /// </summary>
        private static string GetDBVersion()
        {
            DataAccessBaseSQL data = new DataAccessBaseSQL();
            DataSet resultSet = data.GetDataSet("SELECT * FROM v_SysInfo");
            if (resultSet.Tables[0].Rows.Count == 0)
                throw new BLLException("Local database version information not found.");

            return DBValueToCLRConverter.ToString(resultSet.Tables[0].Rows[0]["Version"], "");
        }

        /// <summary>
        /// A non-null ForceRestore is read as the abnormal shutdown time, and null means none was
        /// recorded; no row throws like GetDBVersion.
        /// </summary>
        private static DateTime? GetAbnormalShutdownTime()
        {
            DataAccessBaseSQL data = new DataAccessBaseSQL();
            DataSet resultSet = data.GetDataSet("SELECT ForceRestore FROM v_SysInfo");
            if (resultSet.Tables[0].Rows.Count == 0)
                throw new BLLException("Local database version information not found.");

            return DBValueToCLRConverter.ToNullableDateTime(resultSet.Tables[0].Rows[0]["ForceRestore"]);
        }

        /// <summary>
        /// Only the first line of NPOS.version is used; a missing file or an empty first line
        /// throws BLLException.
        /// </summary>
        private static string GetSoftwareVersion()
        {
            string versionFilePath = Path.Combine(AppContext.ApplicationPath, "NPOS.version");
            if (!File.Exists(versionFilePath))
                throw new BLLException("TORDARIX POS software version information not found.");

            StreamReader reader = File.OpenText(versionFilePath);
            string version = reader.ReadLine();
            reader.Close();

            if (string.IsNullOrEmpty(version))
                throw new BLLException("TORDARIX POS software version information is damaged.");

            return version;
        }

        /// <summary>
        /// Compares the padded strings ignoring case with the invariant culture; because every
        /// field has three digits the text order follows the numeric order, so "001002003" is lower
        /// than "001010000".
        /// </summary>
        private static VersionStates GetVersionState()
        {
            string softwareVersion = GetSoftwareVersion();
            string dbVersion = GetDBVersion();
            int result = string.Compare(softwareVersion, dbVersion, true, CultureInfo.InvariantCulture);

            if (result == 0)
                return VersionStates.SoftwareAndDataSame;
            else if (result < 0)
                return VersionStates.SoftwareLowerThanData;
            else
                return VersionStates.SoftwareHigherThanData;
        }

        /// <summary>
        /// Expects six digits or more in three-digit groups: "010002" gives "10.2.0". A seven- or
        /// eight-character string makes the third Substring throw, and non-digits make int.Parse
        /// throw.
        /// </summary>
        private static string GetUnpaddedVersion(string version)
        {
            string major = int.Parse(version.Substring(0, 3)).ToString();
            string minor = int.Parse(version.Substring(3, 3)).ToString();
            string build = version.Length > 6 ? int.Parse(version.Substring(6, 3)).ToString() : "0";
            return major + "." + minor + "." + build;
        }

        /// <summary>
        /// Adds a Selected column fixed at 0 and an empty UpdateStatus column to each returned row.
        /// </summary>
        private static DataSet GetUninstalledCustomPatches()
        {
            DataAccessBaseSQL data = new DataAccessBaseSQL();
            return data.GetDataSet("Select 0 as Selected, *, '' as UpdateStatus From v_CustomPatchCirculation Where STATUS = 20 and CustomDataGatherer != 1");
        }

        /// <summary>
        /// Returns empty when there is no row or the value is null, which Main treats as no
        /// enforced version at all.
        /// </summary>
        private static string GetEnforcedVersion()
        {
            string enforcedVersion = "";
            DataAccessBaseSQL data = new DataAccessBaseSQL();
            DataSet resultSet = data.GetDataSet("Select EnforcedVersion from v_SysInfo");
            if (resultSet.Tables[0].Rows.Count > 0)
                enforcedVersion = DBValueToCLRConverter.ToString(resultSet.Tables[0].Rows[0]["EnforcedVersion"], "");
            return enforcedVersion;
        }

        private static string GetCP()
        {
            string cp = "";
            DataAccessBaseSQL data = new DataAccessBaseSQL();
            DataSet resultSet = data.GetDataSet("Select CP from v_SysInfo");
            if (resultSet.Tables[0].Rows.Count > 0)
                cp = DBValueToCLRConverter.ToString(resultSet.Tables[0].Rows[0]["CP"], "");
            return cp;
        }

        /// <summary>
        /// Uses the same padded-string comparison as GetVersionState: data "001002003" against
        /// enforced "001003000" gives DataVersionLowerThanEnforcedVersion, which makes Main exit.
        /// </summary>
        private static EnforcedVersionStates GetDataWithEnforcedVersionState(string dbVersion, string enforcedVersion)
        {
            if (string.IsNullOrEmpty(enforcedVersion))
                return EnforcedVersionStates.EnforceVersionNotApplicable;

            int result = string.Compare(dbVersion, enforcedVersion, true, CultureInfo.InvariantCulture);
            if (result == 0)
                return EnforcedVersionStates.DataVersionSameWithEnforcedVersion;
            else if (result < 0)
                return EnforcedVersionStates.DataVersionLowerThanEnforcedVersion;
            else
                return EnforcedVersionStates.DataVersionHigherThanEnforcedVersion;
        }
        #endregion

        #region Prerequisite checks
        /// <summary>
        /// Loading the report engine assembly by its full strong name checks for that exact
        /// version; only FileNotFoundException opens the runtime download dialog with the processor
        /// architecture. Any other exception is swallowed, including the one thrown when
        /// PROCESSOR_ARCHITECTURE is unset, which also skips the load.
        /// </summary>
        private static void IsCR13Installed()
        {
            string processorArchitecture = "";
            try
            {
                processorArchitecture = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE").ToString();
                Assembly.Load("CrystalDecisions.CrystalReports.Engine, Version=13.0.2000.0, Culture=neutral,PublicKeyToken=692fbea5521e1304");
            }
            catch (FileNotFoundException)
            {
                frmCRRuntimeDownloadInfo objCRRuntimeInfo = new frmCRRuntimeDownloadInfo(processorArchitecture);
                objCRRuntimeInfo.ShowDialog();
            }
            catch
            {
            }
        }

        /// <summary>
        /// A missing NDP v4 Full key opens the download dialog. When the key exists, the inner
        /// branch runs only without a Release value, and CheckFor45DotVersion then returns false
        /// for null, so the dialog opens; a present Release value shows nothing.
        /// </summary>
        private static void CheckDotNetFrameworkFromRegistry()
        {
            RegistryKey ndpKey = Registry.LocalMachine
                .OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\");
            if (ndpKey == null)
            {
                frmSoftwareDownloadInfo objDownloadInfo = new frmSoftwareDownloadInfo();
                objDownloadInfo.ShowDialog();
            }
            else
            {
                int? releaseKey = DBValueToCLRConverter.ToNullableInt(ndpKey.GetValue("Release"));
                if (!releaseKey.HasValue)
                {
                    if (!CheckFor45DotVersion(releaseKey))
                    {
                        frmSoftwareDownloadInfo objDownloadInfo = new frmSoftwareDownloadInfo();
                        objDownloadInfo.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Null gives false; otherwise the value only has to reach the smallest of the three
        /// thresholds, since any value that passes a higher one passes it too.
        /// </summary>
        private static bool CheckFor45DotVersion(int? releaseKey)
        {
            if (!releaseKey.HasValue)
                return false;

            if (releaseKey >= 379893)
                return true;
            if (releaseKey >= 378675)
                return true;
            if (releaseKey >= 378389)
                return true;

            return false;
        }

        /// <summary>
        /// An empty machine name makes OpenRemoteBaseKey open the local registry; returns true when
        /// any subkey of the .NETFramework key starts with "v4.0.30319".
        /// </summary>
        private static bool CheckFromRegistry()
        {
            bool isInstalled = false;
            using (RegistryKey frameworkKey = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, "")
                .OpenSubKey("SOFTWARE\\Microsoft\\.NETFramework"))
            {
                foreach (string versionKeyName in frameworkKey.GetSubKeyNames())
                {
                    if (versionKeyName.StartsWith("v4.0.30319"))
                        isInstalled = true;
                }
            }
            return isInstalled;
        }
        #endregion

        /// <summary>
        /// Expects a 32-bit count followed by that many key/value pairs, each string
        /// length-prefixed as BinaryWriter.Write(string) writes it. A repeated key keeps its last
        /// value, and a file shorter than the count promises throws EndOfStreamException.
        /// </summary>
        private static Dictionary<string, string> Read(string filePath)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            using (FileStream stream = File.OpenRead(filePath))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    string key = reader.ReadString();
                    string value = reader.ReadString();
                    values[key] = value;
                }
            }
            return values;
        }

        #region Get DB user Mode
        /// <summary>
        /// Also creates POSDB and stores the catalog in _dbName as side effects. Returns the
        /// database's user_access_desc from sys.databases, such as MULTI_USER or SINGLE_USER, or
        /// empty when no row matches; apostrophes in the name are doubled as in
        /// IsDBSnapshotIsolationEnabled.
        /// </summary>
        public static string GetDatabaseUserMode()
        {
            string strModeValue = string.Empty;
            string connectionString = AppContext.CurrentConfiguration.ConnectionStrings.ConnectionStrings["POSLiteSQL"].ConnectionString;

            POSDB = new SqlDatabase(connectionString);

            SqlConnectionStringBuilder conString = new SqlConnectionStringBuilder(connectionString);
            _dbName = conString.InitialCatalog;

            DataAccessBaseSQL data = new DataAccessBaseSQL();
            DataSet resultSet = data.GetDataSet(string.Format("SELECT user_access_desc FROM SYS.databases WHERE name = '{0}'", _dbName.Replace("'", "''")));
            if (resultSet.Tables[0].Rows.Count > 0) // We found the required data. Let's inform the system that its good...
            {
                strModeValue = Convert.ToString(resultSet.Tables[0].Rows[0]["user_access_desc"]);
            }

            return strModeValue;
        }
        #endregion

        private static string _webDBConnectionString = "";
        /// <summary>
        /// Assigned by GetDatabaseUserMode from the POSLiteSQL connection string.
        /// </summary>
        private static SqlDatabase POSDB;

        /// <summary>
        /// This method replaces special characters in a string with their corresponding escape sequence 
        /// so we can safely use it when grabbing XmlNode.InnerXML values to save to the database
        /// </summary>
        /// <param name="xmlstring">The string to sanitize.</param>
        /// <returns></returns>
        public static string ProcessForSaveXML(string xmlstring)
        {
            if (!string.IsNullOrEmpty(xmlstring))
            {
                // "&" is replaced first so the ampersands in the entities added afterwards are not
                // escaped a second time. For example "<a&b>" becomes "&lt;a&amp;b&gt;".
                xmlstring =
                    xmlstring.Replace("&", "&amp;").Replace("<", "&lt;")
                        .Replace(">", "&gt;")
                        .Replace("\"", "&quot;")
                        .Replace("'", "&apos;");
            }
            // Null and empty input are returned unchanged.
            return xmlstring;
        }

        /// <summary>
        /// Reverses four entities, so "&amp;lt;K A=&amp;quot;x&amp;quot;/&amp;gt;" becomes &lt;K
        /// A="x"/&gt;; null or empty input is returned unchanged.
        /// </summary>
        public static string ParseXML(string xmlstring)
        {
            if (!string.IsNullOrEmpty(xmlstring))
            {
                xmlstring =
                    xmlstring.Replace("&lt;", "<")
                             .Replace("&gt;", ">")
                             .Replace("&quot;", "\"")
                             .Replace("&apos;", "'");
            }
            return xmlstring;
        }

        /// <summary>
        /// Each *.sql file directly under Reports\CustomSP in the startup folder is decrypted,
        /// stripped of its first line and executed as one text command on its own connection. The
        /// try covers the whole loop, so the first failing file stops the remaining ones and the
        /// error is only logged.
        /// </summary>
        private static void DecryptSQLForCustomSPReport()
        {
            try
            {
                var currentDirectoryName = Path.GetFullPath(Application.StartupPath);
                string sysStoredProceduresPath = currentDirectoryName + @"\Reports\CustomSP";

                if (Directory.Exists(sysStoredProceduresPath))
                {
                    var directory = new DirectoryInfo(sysStoredProceduresPath);
                    var myFiles = directory.GetFiles("*.sql");

                    foreach (var fileInfo in myFiles)
                    {
                        FileInfo whichFileInfo = new FileInfo(fileInfo.FullName);
                        string fileContent = whichFileInfo.OpenText().ReadToEnd();                                            

                        //Decrypting SQL Statement
                        string DecryptedSqlStatement = VeldeBex.Utilities.DecryptAES(fileContent, false);
                        //Remove First Line
                        string FinalExecution = RemoveFirstLines(DecryptedSqlStatement, 1);
                        //Execute SQL Statement

                        using (SqlConnection conn = new SqlConnection(AppContext.ConnectionString))
                        {
                            conn.Open();
                            SqlCommand cmd = new SqlCommand(FinalExecution, conn);
                            cmd.CommandType = CommandType.Text;
                            cmd.ExecuteNonQuery();
                        }
                    }

                }
            }
            catch (Exception ex)
            {                
                Logger.LogToFile("Error Occurred: " + ex.Message);
                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Splits on CRLF, CR or LF, drops the first linesCount lines and joins the rest with
        /// Environment.NewLine, so "x\nSELECT 1\nSELECT 2" with 1 gives the two SELECT lines; fewer
        /// lines than linesCount give an empty string.
        /// </summary>
        private static string RemoveFirstLines(string text, int linesCount)
        {

            IEnumerable<string> lines = Regex.Split(text, "\r\n|\r|\n").Skip(linesCount);
            return String.Join(Environment.NewLine, lines.ToArray());
        }
    }
}
