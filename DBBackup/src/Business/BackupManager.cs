/*
 * Runs a full SQL Server database backup through SMO, zips it in a primary folder, starts a
 * differential backup, and copies the resulting zips to an optional secondary folder. It also
 * exposes details of the last full and differential backups, read from backup history. The
 * constructor resolves the primary folder and store identifier, then calls Refresh, which queries
 * the latest backup sets and passes them to Load to fill the status fields and the secondary path.
 * StartBackup runs prerequisite and integrity checks, takes the full backup into a timestamped
 * file, renames and zips it, reports the outcome through several out flags, and calls Refresh
 * again so the properties show the new backup. Every log line goes through WriteLog, which also
 * raises AfterLog, and SMO percent notifications are relayed through the Progress event.
 */
using System;
using System.Collections.Generic;
using VeldeBex;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using DBBackup.SQL;
using System.IO;
using VeldeBex.Windows.Forms;
using IXLEDEX.SQLDBManager;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using System.ServiceProcess;
using ServiceController = ServiceControlManager.ServiceController;
using Microsoft.Practices.Unity;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using System.Linq;
using VeldeBex.AppSettings.Business;
using NPOS.Types;
using System.Threading;
using AppContext = VeldeBex.AppContext;
using MyStore = NPOS.Types.MyStore;

namespace DBBackup.Business
{
    /// <summary>
    /// Each instance keeps the latest backup status and the file paths of the current run in fields
    /// that StartBackup, Refresh and CopyFile overwrite on every call.
    /// </summary>
    public class BackupManager
    {
        /// <summary>
        /// Raised by WriteLog for each logged line, carrying the text in GlobalEventArgs. The
        /// constructor also registers this event with the application event broker under the name
        /// AfterLog, so other components can subscribe without a direct reference.
        /// </summary>
        public event EventHandler<GlobalEventArgs> AfterLog;
        private void OnAfterLog(object sender, GlobalEventArgs e)
        {
            // The null check avoids invoking a delegate when nobody has subscribed.
            if (this.AfterLog != null)
                this.AfterLog(sender, e);
        }

        /// <summary>
        /// Base names without extension for the full and differential backup files. Refresh builds
        /// them from a fixed prefix and _cuid, and StartBackup appends .bak or .zip to them.
        /// </summary>
        private string FULLBACKUP_FILE_NAME;
        private string DIFFBACKUP_FILE_NAME;

        #region Private Members

        /// <summary>
        /// Data access for backup history, policies, integrity checks and error records. It is
        /// created in the constructor before Refresh, which depends on it.
        /// </summary>
        private BackupDataAccess _DAL;
        /// <summary>
        /// Folder that holds the temporary and renamed backup files and the zips. It defaults to a
        /// Backup subfolder of the application folder unless the PrimaryBackupPath setting
        /// overrides it.
        /// </summary>
        private string _primaryBackupPath;
        /// <summary>
        /// Copy destination read from the BackupCopyLocation setting in Load. An empty value means
        /// no secondary copy is configured, and StartBackup counts that as secondary success.
        /// </summary>
        private string _secondaryBackupPath;
        private string _databaseName;
        /// <summary>
        /// Full paths of the fixed-name .bak files in each folder, rebuilt at the start of every
        /// StartBackup run from the base names.
        /// </summary>
        private string _primaryFullBackupFile;
        private string _secondaryFullBackupFile;
        private string _primaryDiffBackupFile;
        private string _secondaryDiffBackupFile;
        private string _configFilePath;
        private string _versionFilePath;
        /// <summary>
        /// Start and finish times of the latest full and differential backup sets. They are null
        /// when history has no such set, which also makes IsFullBackupNewerThanDifferentialBackup
        /// return false.
        /// </summary>
        private DateTime? _lastFullBackupStartTime;
        private DateTime? _lastFullBackupEndTime;
        private DateTime? _lastDifferentialBackupStartTime;
        private DateTime? _lastDifferentialBackupEndTime;
        private string _lastFullBackupMediaName;
        private string _lastFullBackupLocation;
        /// <summary>
        /// Text built in Load as days, hours and minutes since the latest full backup finished.
        /// </summary>
        private string _daySinceLastBackup;
        private string _lastDifferentialBackupMediaName;
        private string _lastDifferentialBackupLocation;
        /// <summary>
        /// Non-empty only when the configuration has a non-empty PrimaryBackupPath value.
        /// StartBackup applies its trailing-backslash, existence and drive-type checks only in that
        /// case.
        /// </summary>
        private string _alternatePrimaryBackupPathFromConfig = string.Empty;
        /// <summary>
        /// Loaded from the FullBackupThreshold master policy. It keeps its previous value (0 on a
        /// new instance) when that policy returns no row.
        /// </summary>
        private int _fullBackupThreshholdDays;
        /// <summary>
        /// Sizes in megabytes, computed in Load by dividing the byte count by 1048576 (1024 ×
        /// 1024).
        /// </summary>
        private decimal _lastFullBackupSize;
        private decimal _lastDifferentialBackupSize;
        private bool _verifyBackupPolicy;
        /// <summary>
        /// Store identifier appended to the backup base names; it is read once in the constructor.
        /// </summary>
        private string _cuid = string.Empty;
        /// <summary>
        /// Outcome of the most recent CopyFile call. StartBackup ANDs it into the secondary success
        /// flag after each copy.
        /// </summary>
        private bool _lastCopySucceeded;

        #endregion

        #region Ctor

        /// <summary>
        /// Order matters here: the primary path, _DAL and _cuid must all be set before Refresh,
        /// because Refresh queries through _DAL and builds the file base names from _cuid. The log
        /// indent is raised for the body and restored in finally, even when a step throws.
        /// </summary>
        public BackupManager()
        {
            try
            {
                Logger.LogSeparator();
                WriteLog(3, "Starting backup process", true);
                Logger.LogSeparator();
                Logger.IndentLevel++;

                ApplicationEventBroker.Instance.RegisterPublisher("AfterLog", this, "AfterLog");

                WriteLog(3, string.Format("Building backup locations..."), true);
                WriteLog(3, string.Format("Start reading backup information from database..."), true);

                // Example: with the application in C:\App the default becomes C:\App\Backup; a
                // non-empty PrimaryBackupPath setting replaces it.
                _primaryBackupPath = Path.Combine(AppContext.ApplicationPath, "Backup");

                // AllKeys is checked first so a missing setting is never indexed. An empty value
                // leaves the default path in place.
                if (AppContext.AppSettings.Settings.AllKeys.Contains("PrimaryBackupPath"))
                    _alternatePrimaryBackupPathFromConfig = AppContext.AppSettings.Settings["PrimaryBackupPath"].Value;

                if (!string.IsNullOrEmpty(_alternatePrimaryBackupPathFromConfig))
                    _primaryBackupPath = _alternatePrimaryBackupPathFromConfig;

                _DAL = new BackupDataAccess();

                _cuid = MyStore.MyStoreInfo.Get().CUID;

                this.Refresh();
                WriteLog(3, string.Format("Reading backup information completed."), true);
            }
            finally
            {
                Logger.IndentLevel--;
            }

        }

        /// <summary>
        /// Removes the AfterLog publisher registration that the constructor added, once the
        /// instance is finalized.
        /// </summary>
        ~BackupManager()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("AfterLog", this, "AfterLog");
        }

        #endregion

        #region Public Members

        public string DataBase
        {
            get { return _databaseName; }
        }

        public DateTime? LastFullBackupTakenOn
        {
            get { return _lastFullBackupStartTime; }
            private set { _lastFullBackupStartTime = value; }
        }

        public string LastFullBackupPath
        {
            get { return _lastFullBackupLocation; }
            private set { _lastFullBackupLocation = value; }
        }

        public DateTime? LastDifferentialBackupTakenOn
        {
            get { return _lastDifferentialBackupStartTime; }
            private set { _lastDifferentialBackupStartTime = value; }
        }

        public string LastDifferentialBackupPath
        {
            get { return _lastDifferentialBackupLocation; }
            private set { _lastDifferentialBackupLocation = value; }
        }

        public int FullBackupThreshholdDays
        {
            get { return _fullBackupThreshholdDays; }
        }

        /// <summary>
        /// It reports how long it has been since the last full backup.
        /// </summary>
        public string DaySinceLastFullBackup
        {
            get { return _daySinceLastBackup; }
            private set { _daySinceLastBackup = value; }
        }

        public string LastFullBackupSize
        {
            // Zero is handled separately because the #####.## format prints nothing for zero.
            // Other values lose leading and trailing zeros: 500 gives "500 MB", 1536.5 gives
            // "1536.5 MB" and 0.5 gives ".5 MB".
            get { return (_lastFullBackupSize == 0M) ? "0 MB" : (_lastFullBackupSize.ToString("#####.##") + " MB"); }
        }

        public string LastDifferentialBackupSize
        {
            // Same formatting rules as LastFullBackupSize.
            get { return (_lastDifferentialBackupSize == 0M) ? "0 MB" : (_lastDifferentialBackupSize.ToString("#####.##") + " MB"); }
        }

        public string PrimaryBackupPath
        {
            get { return _primaryBackupPath; }
        }

        public string SecondaryBackupPath
        {
            get { return _secondaryBackupPath; }
        }

        public bool VerifyBackupPolicy
        {
            get { return _verifyBackupPolicy; }
        }

        /// <summary>
        /// It refreshes the information from database.
        /// </summary>
        public void Refresh()
        {
            // Both history queries run before the base names are rebuilt and Load runs, so a
            // failing query leaves the earlier names and status untouched. Errors are logged here
            // and not rethrown to the caller.
            try
            {
                Logger.IndentLevel++;
                WriteLog(3, string.Format("Retrieving backup information from database..."), true);
                BackupDBCollection.BackupSetDataTable lastFullBackup = _DAL.GetLastFullBackupSetInfo();
                BackupDBCollection.BackupSetDataTable lastDifferentialBackup = _DAL.GetLastDifferentialBackupSetInfo();
                // Example: a _cuid of ABC gives base names POSFullBackup_ABC and
                // POSDiffBackup_ABC.
                FULLBACKUP_FILE_NAME = "POSFullBackup_" + _cuid;
                DIFFBACKUP_FILE_NAME = "POSDiffBackup_" + _cuid;
                WriteLog(3, string.Format("Backup information retrieved. Start loading..."), true);
                Load(lastFullBackup, lastDifferentialBackup);
            }
            catch (Exception exp)
            {
                LogError(exp);
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// It starts the backup process
        /// </summary>
        public bool StartBackup(VerifyBackupOptions verifyBackupOption, out string failureReason, out bool isPrerequisiteCheckPassed, out bool isPrimaryBackupSuccessful, out bool isSecondaryBackupSuccessful, out Exception exp)
        {
            // Returns true only when the full backup, the differential backup and the secondary
            // copy step all succeed. The out flags tell the caller how far the run got,
            // failureReason holds a readable message, and exp holds the caught exception.
            // Validation and prerequisite failures return false early without throwing. Failures
            // after the pre-checks are caught and turned into failureReason.
            isPrimaryBackupSuccessful = false;
            bool isDifferentialBackupSuccessful = false;
            isSecondaryBackupSuccessful = false;
            isPrerequisiteCheckPassed = false;
            bool returnValue = false;
            failureReason = string.Empty;
            string primaryFullBackupZipFile = string.Empty;
            string primaryDiffBackupZipFile = string.Empty;
            string secondaryFullBackupZipFile = string.Empty;
            string secondaryDiffBackupZipFile = string.Empty;
            exp = null;

            // These checks apply only when the configuration supplied an alternate primary folder;
            // the default folder under the application path is not validated here.
            if (!string.IsNullOrEmpty(_alternatePrimaryBackupPathFromConfig))
            {
                // A configured path must end with a backslash: for example, D:\Backups\ passes and
                // D:\Backups is refused.
                if (!_primaryBackupPath.EndsWith(@"\"))
                {
                    failureReason = "You have specified alternate backup path in VeldeBex.config file. Alternate backup path must end with a '\\' character.";
                    return false;
                }

                if (!Directory.Exists(_primaryBackupPath))
                {
                    failureReason = "You have specified alternate backup path in VeldeBex.config file. Alternate backup path does not exists.";
                    return false;
                }

                // Each drive's name is compared with the path root. For example, D:\Backups\ has
                // root D:\, which matches the drive named D:\; if that drive is a network drive,
                // the run is refused.
                DriveInfo[] allDrives = DriveInfo.GetDrives();

                foreach (DriveInfo d in allDrives)
                {
                    if (d.Name == Path.GetPathRoot(_primaryBackupPath))
                    {
                        if (d.DriveType == DriveType.Network)
                        {
                            var msg = $"The alternate backup path '{_primaryBackupPath}' specified in the configuration file points to a network path. Alternate backup path can only point to local drives.";
                            failureReason = msg;
                            return false;
                        }
                    }
                }
            }

            // SMO connects with the server, user and password taken from the application
            // connection string. The database object is looked up by the initial catalog name.
            SqlConnectionStringBuilder connStrBuilder = new SqlConnectionStringBuilder(AppContext.ConnectionString);
            ServerConnection serverConnection = new ServerConnection(connStrBuilder.DataSource, connStrBuilder.UserID, connStrBuilder.Password);
            // A statement timeout of 0 removes the time limit, so a long backup is not cut off.
            serverConnection.StatementTimeout = 0;
            Server svr = new Server(serverConnection);
            Database tordarix = svr.Databases[connStrBuilder.InitialCatalog];

            // Garbage collector
            GC.Collect();

            try
            {
                Logger.IndentLevel++;
                Logger.LogSeparator();
                WriteLog(3, "Starting Main database backup process", true);
                Logger.LogSeparator();

                // Pre-checks run in a fixed order: server machine, scheduler stopped, no data
                // synchronization, writable primary folder, reachable database. Each of these
                // returns false with failureReason set. The integrity checks that follow throw
                // instead, and the outer catch handles them.
                WriteLog(3, "Checking pre-requisites for running backup task...", false);

                // The detection service comes from the Unity container, so its implementation
                // depends on the container registration.
                IServerMachineDetectionService serverMachineDetectionService = VeldeBex.Unity.Instance.Resolve<IServerMachineDetectionService>();
                if (!serverMachineDetectionService.IsServerMachine())
                {
                    LogError(new Exception("Current machine is not a server. Backup application can be executed only from server."));
                    failureReason = "Current machine is not a server. Backup can be taken only from server.";
                    return false;
                }

                // IsSchedulerServiceRunning returns true when the scheduler is running and fills
                // failureReason, so true here means stop.
                if (IsSchedulerServiceRunning(out failureReason))
                {
                    LogError(new Exception(failureReason));
                    return false;
                }

                try
                {
                    // OpenExisting throws when no mutex with that name exists, and the empty catch
                    // treats that as "not running". Finding the mutex is taken as synchronization
                    // in progress, and the backup stops.
                    Mutex m = Mutex.OpenExisting(@"Global\DataSync");
                    if (m != null)
                    {
                        LogError(new Exception("Data synchronization is running. Backup cannot proceed."));
                        failureReason = "Data synchronization is running. Backup cannot proceed.";
                        return false;
                    }
                }
                catch
                {
                    // do nothing
                }

                // Checking primary backup location existance
                if (!Directory.Exists(_primaryBackupPath))
                    Directory.CreateDirectory(_primaryBackupPath);

                // Fixed-name .bak paths for this run. The secondary paths are set only when a
                // secondary folder is configured.
                if (!string.IsNullOrEmpty(_primaryBackupPath))
                {
                    _primaryFullBackupFile = Path.Combine(_primaryBackupPath, FULLBACKUP_FILE_NAME + ".bak");
                    _primaryDiffBackupFile = Path.Combine(_primaryBackupPath, DIFFBACKUP_FILE_NAME + ".bak");
                }

                if (!string.IsNullOrEmpty(_secondaryBackupPath))
                {
                    _secondaryFullBackupFile = Path.Combine(_secondaryBackupPath, FULLBACKUP_FILE_NAME + ".bak");
                    _secondaryDiffBackupFile = Path.Combine(_secondaryBackupPath, DIFFBACKUP_FILE_NAME + ".bak");
                }

                // Checking for write permission on the primary backup location
                string dummyFileName = string.Empty;

                try
                {
                    // Creating and closing a file with DeleteOnClose shows the folder is writable
                    // without leaving the file behind. Any failure ends the run, with the
                    // exception message as the reason.
                    dummyFileName = Path.Combine(_primaryBackupPath, "Dummy.txt");
                    FileStream f = File.Create(dummyFileName, 1, FileOptions.DeleteOnClose);
                    f.Close();
                }
                catch (Exception exc)
                {
                    LogError(exc);
                    failureReason = exc.Message;
                    return false;
                }

                // A failed connection attempt returns false with a retry message before any
                // integrity check or backup starts.
                if (!IsDBAccessible())
                {
                    LogError(new Exception("Database is not accessible."));
                    failureReason = "Database is not accessible. Retry after some time.";
                    return false;
                }

                WriteLog(3, "Pre-requisites for running backup task completed.", false);

                WriteLog(3, "Checking database integrity...", false);

                // Each integrity check is wrapped so the message names the database that failed.
                // The new exception carries only the message text, so StartBackup's catch reports
                // it through the outer message.
                try { _DAL.CheckDatabaseIntegrity(); }
                catch (Exception exc) { throw new Exception("Database integrity checking failed. Stopping backup operation.\nReason:\n" + exc.Message); }

                try
                {
                    WriteLog(3, "Checking master database integrity...", false);
                    _DAL.CheckMasterDBIntegrity();
                }
                catch (Exception exc) { throw new Exception("Master Database integrity checking failed. Stopping backup operation.\nReason:\n" + exc.Message); }

                try
                {
                    WriteLog(3, "Checking msdb database integrity...", false);
                    _DAL.CheckMsdbDBIntegrity();
                }
                catch (Exception exc) { throw new Exception("msdb database integrity checking failed. Stopping backup operation.\nReason:\n" + exc.Message); }

                try
                {
                    WriteLog(3, "Checking model database integrity...", false);
                    _DAL.CheckModelDBIntegrity();
                }
                catch (Exception exc) { throw new Exception("model database integrity checking failed. Stopping backup operation.\nReason:\n" + exc.Message); }

                try
                {
                    WriteLog(3, "Checking temp database integrity...", false);
                    _DAL.ChecktempDBIntegrity();
                }
                catch (Exception exc) { throw new Exception("temp database integrity checking failed. Stopping backup operation.\nReason:\n" + exc.Message); }

                WriteLog(3, "Database integrity checking completed.", false);
                // Set only after all five integrity checks pass, so a caller can tell a
                // prerequisite failure from a later backup failure.
                isPrerequisiteCheckPassed = true;

                WriteLog(3, string.Format("Starting to cleanup backup history..."), true);
                // History is cleared before the backup, so a failure here stops the run before any
                // backup file is written.
                _DAL.ClearBackupHistory();
                WriteLog(3, string.Format("Backup history cleared."), true);

                // Primary backup file
                string tempPrimaryBackupFile = Path.Combine(_primaryBackupPath, FULLBACKUP_FILE_NAME + "_" + AppContext.CurrentDate.ToString("ddMMMyyyy_HH_mm_ss") + ".bak");

                // The backup goes to a timestamped file (day, abbreviated month, year, then hours,
                // minutes and seconds). This leaves the previous fixed-name file in place until
                // the new backup completes. Backup throws on failure, so its return value is not
                // needed to decide whether to continue.
                Backup(tordarix, svr, tempPrimaryBackupFile, verifyBackupOption, out failureReason);

                //Backup result = true; if Backup failed it should throws an exception.

                WriteLog(3, string.Format("Backup verification successfully completed."), true);

                // A stored backup error for this database, such as one recorded by
                // HandleBackupError, is removed once a backup succeeds.
                if (_DAL.IsBackupErrorExists(tordarix.Name))
                {
                    _DAL.DeleteBackupError(tordarix.Name);
                    WriteLog(3, string.Format(tordarix.Name + " backup error deleted."), true);
                }

                // Need to delete following files since we need to rename the backup file with name POSFullbackup.bak

                if (Directory.Exists(_primaryBackupPath))
                {
                    try
                    {
                        WriteLog(3, string.Format("Removing old backup file(s)."), true);

                        // Delete zip if any exists
                        string[] zipFileNames = Directory.GetFiles(_primaryBackupPath, "*.zip", SearchOption.AllDirectories);
                        // Old zips and log files anywhere under the primary folder, including
                        // subfolders, are removed before the new zip is made. A failure here
                        // rethrows and leaves the new backup under its temporary name.
                        Utilities.DeleteFiles(zipFileNames, true);

                        // Delete log files if any exists
                        zipFileNames = Directory.GetFiles(_primaryBackupPath, "*.log", SearchOption.AllDirectories);
                        Utilities.DeleteFiles(zipFileNames, true);

                        // Delete existing POSFullBackup.bak
                        if (File.Exists(_primaryFullBackupFile))
                            Utilities.DeleteFile(_primaryFullBackupFile, true);

                        WriteLog(3, string.Format("Old backup file(s) removed."), true);
                    }
                    catch (Exception exp1)
                    {
                        WriteLog(3, string.Format("Can not delete previous backup files. Backup is taken in temporary location. \nReason: " + exp1.Message), true);
                        throw exp1;
                    }
                }

                try
                {
                    // Rename temp backup file to pos backup file
                    WriteLog(3, string.Format("Renaming temporary full backup file as POSFullbackup.bak."), true);
                    // File.Move does not overwrite an existing target, which is why the old
                    // fixed-name .bak was deleted first. A failure leaves the backup under its
                    // temporary name and ends the run through the outer catch.
                    File.Move(tempPrimaryBackupFile, _primaryFullBackupFile);
                }
                catch (Exception exp1)
                {
                    WriteLog(3, string.Format("Can not move temporary backup file. Backup is taken in temporary location. \nReason: " + exp1.Message), true);
                    throw exp1;
                }

                // Perform Zipping
                List<string> fileNames = new List<string>();
                WriteLog(3, string.Format("Zip the '" + FULLBACKUP_FILE_NAME + "' file."), true);

                // To ensure that the ZipFile Creates Zip in Correct Path and for that 
                // We Need to Add Full Path Because Relative Path Will Not Work If We
                // Just Set The Current Directory.

                Environment.CurrentDirectory = _primaryBackupPath;
                fileNames.Add(FULLBACKUP_FILE_NAME + ".bak");
                // The zip gets the same base name with .zip and is created relative to the primary
                // folder. Later steps append the log file to it and copy it to the secondary
                // folder.
                Utilities.Zip(fileNames, FULLBACKUP_FILE_NAME + ".zip", true, true);

                // The differential zip path is built the same way. The secondary copy step copies
                // it only if a file exists at that path when the step runs.
                primaryFullBackupZipFile = Path.Combine(_primaryBackupPath, FULLBACKUP_FILE_NAME + ".zip");
                primaryDiffBackupZipFile = Path.Combine(_primaryBackupPath, DIFFBACKUP_FILE_NAME + ".zip");

                try
                {
                    WriteLog(3, string.Format("Updating backup information in web database..."), true);
                    // A failure to report the backup time to the web database is logged with its
                    // message and stack trace, but it does not fail the run.
                    _DAL.UpdateLastFullBackupTime_Web();
                    WriteLog(3, string.Format("Backup information updated in web database."), true);
                }
                catch (Exception exp1)
                {
                    WriteLog(3, new string('-', 40), true);
                    WriteLog(3, "ERROR:", true);
                    WriteLog(3, new string('-', 40), true);
                    WriteLog(3, "AN ERROR OCCURRED WHILE UPDATING LAST FULL BACKUP STATUS TO WEB...", true);
                    WriteLog(3, string.Format(exp1.Message), true);
                    WriteLog(3, string.IsNullOrEmpty(exp1.StackTrace) ? "" : exp1.StackTrace, true);
                }

                //Differential Backup
                WriteLog(3, string.Format("Taking the differential Backup."), true);
                // The differential backup runs through a separate component. If Start throws,
                // neither the differential nor the primary flag is set, and the outer catch
                // records the reason.
                IXLEDEX.SQLDBManager.Backup backup = new IXLEDEX.SQLDBManager.Backup();
                backup.Start();
                isDifferentialBackupSuccessful = true;
                WriteLog(3, string.Format("Differential Backup successful."), true);

                // Primary success is declared only after the differential backup returns. This is
                // what enables the log-append and secondary-copy steps in finally.
                isPrimaryBackupSuccessful = true;
                try
                {
                    // Removes an alert by its identifier and deletes the .bak, which is now inside
                    // the zip. Failures here are only logged, since the zipped backup already
                    // exists.
                    Common.Alerts.UI.WinForm.AlertManager.DeleteAlert("1005");
                    WriteLog(3, string.Format("Zip completed. Deleting the renamed backup file and the respective log file."), true);
                    Utilities.DeleteFile(_primaryFullBackupFile, true);
                }
                catch (Exception exp1)
                {
                    WriteLog(3, string.Format("Deletion of the renamed backup file failed. \nReason: " + exp1.Message), true);
                }
                WriteLog(3, string.Format("Refreshing backup information..."), true);
                // Reloads the last backup details so the public properties reflect this run.
                this.Refresh();

                Logger.LogSeparator();
                WriteLog(3, string.Format("End of Main database backup."), true);
                Logger.LogSeparator();
            }
            catch (Exception exp1)
            {
                // When the primary backup already succeeded, the reason is prefixed to show that
                // the backup exists but a later step failed. An inner exception's message is
                // preferred over the outer one; an integrity wrapper, which has no inner
                // exception, reports its own message.
                exp = exp1;
                returnValue = false;
                if (isPrimaryBackupSuccessful)
                    failureReason = "Backup completed with some error. \n\nReason: \n";

                if (exp1.InnerException != null)
                    failureReason = failureReason + exp1.InnerException.Message;
                else
                    failureReason = failureReason + exp1.Message;
            }
            finally
            {
                // The log and secondary steps run whenever the primary backup succeeded, even if a
                // later step threw, so the zip still receives the log and the copies are still
                // made.
                if (isPrimaryBackupSuccessful)
                {
                    WriteLog(3, string.Format("Copying the respective log file to primary backup location."), true);

                    // copy the log file to primary backup zip
                    if (!string.IsNullOrEmpty(_primaryBackupPath))
                    {
                        // The current log file is copied into the primary folder under its own
                        // name, appended to the full backup zip by relative name (hence the
                        // current directory change), and then deleted. An existing copy is removed
                        // first.
                        string tempLogFile = Path.Combine(_primaryBackupPath, Logger.LogFileName);

                        if (File.Exists(tempLogFile))
                            Utilities.DeleteFile(tempLogFile, true);

                        Utilities.CopyFile(Logger.LogFilePath, tempLogFile, true, true);

                        WriteLog(3, string.Format("Append the respective log file to POSFullBackup.Zip in primary backup location."), true);
                        List<string> fileNames = new List<string>();
                        Environment.CurrentDirectory = _primaryBackupPath;
                        Utilities.AddFileToZip(Logger.LogFileName, primaryFullBackupZipFile, true);
                        Utilities.DeleteFile(tempLogFile, true);
                        WriteLog(3, string.Format("Append complete."), true);
                    }

                    // The secondary flag starts true, and each copy ANDs in _lastCopySucceeded.
                    // Example: if the full zip copies but the differential copy fails, the flag
                    // ends false. A missing zip is skipped and does not lower the flag.
                    if (Directory.Exists(_secondaryBackupPath))
                    {
                        isSecondaryBackupSuccessful = true;
                        // delete all files in the secondary backup location
                        try
                        {
                            WriteLog(3, string.Format("Removing old backup file(s)."), true);
                            // Every file in the secondary folder and its subfolders is deleted
                            // before copying, not just earlier backups. A failure is logged, and
                            // the copies are still attempted.
                            string[] backupFiles = Directory.GetFiles(_secondaryBackupPath, "*.*", SearchOption.AllDirectories);
                            Utilities.DeleteFiles(backupFiles, true);
                            WriteLog(3, string.Format("Old backup file(s) removed."), true);
                        }
                        catch (Exception exp1)
                        {
                            WriteLog(3, string.Format("Can not delete previous backup files. \nReason: " + exp1.Message), true);
                        }

                        WriteLog(3, string.Format("Copy backup files to secondary backup location {0}...", _secondaryBackupPath), true);

                        // Copy zip files to secondary location
                        if (File.Exists(primaryFullBackupZipFile))
                        {
                            secondaryFullBackupZipFile = Path.Combine(_secondaryBackupPath, FULLBACKUP_FILE_NAME + ".zip");
                            WriteLog(3, string.Format("Copying full backup zip file to secondary location..."), true);
                            CopyFile(primaryFullBackupZipFile, secondaryFullBackupZipFile, tordarix.Name);
                            isSecondaryBackupSuccessful &= _lastCopySucceeded;
                        }

                        if (File.Exists(primaryDiffBackupZipFile))
                        {
                            secondaryDiffBackupZipFile = Path.Combine(_secondaryBackupPath, DIFFBACKUP_FILE_NAME + ".zip");
                            WriteLog(3, string.Format("Copying differential backup zip file to secondary location..."), true);
                            CopyFile(primaryDiffBackupZipFile, secondaryDiffBackupZipFile, tordarix.Name);
                            isSecondaryBackupSuccessful &= _lastCopySucceeded;
                        }
                    }
                    else
                    {
                        WriteLog(3, string.Format("Secondary backup location is not defined."), true);
                        // A blank secondary path counts as success, while a configured path whose
                        // folder does not exist counts as failure.
                        isSecondaryBackupSuccessful = string.IsNullOrEmpty(_secondaryBackupPath);
                    }

                    // CopyFile logs copy failures instead of throwing, and records the outcome in
                    // _lastCopySucceeded, which the secondary flag above takes into account.
                    Environment.CurrentDirectory = AppContext.ApplicationPath;
                    Logger.IndentLevel--;

                    Logger.LogSeparator();
                    WriteLog(3, string.Format("End of backup process"), true);
                    Logger.LogSeparator();
                }
            }

            // The non-short-circuit & evaluates all three flags. The result is true only when
            // primary, differential and secondary all succeeded. Early validation returns never
            // reach this line.
            if ((isPrimaryBackupSuccessful == true) & (isSecondaryBackupSuccessful == true) & (isDifferentialBackupSuccessful == true))
                returnValue = true;

            // Garbage collector
            GC.Collect();

            return returnValue;
        }

        #endregion

        #region Event Handlers

        public event ProgressEventHandler Progress;

        /// <summary>
        /// Relays each SMO PercentComplete notification as a ProgressEventArgs holding the percent
        /// and error, with this manager as sender. With PercentCompleteNotification set to 1, this
        /// happens about once per percent.
        /// </summary>
        private void PercentEventHandler(object sender, PercentCompleteEventArgs e)
        {
            if (Progress != null)
                Progress(this, new ProgressEventArgs(e.Percent, e.Error));
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Compares finish times. Example: if the full backup finished after the differential, it
        /// returns true; equal times, or a missing time on either side, return false.
        /// </summary>
        public bool IsFullBackupNewerThanDifferentialBackup()
        {
            if (_lastFullBackupEndTime.HasValue && _lastDifferentialBackupEndTime.HasValue)
                return (DateTime.Compare(_lastFullBackupEndTime.Value, _lastDifferentialBackupEndTime.Value) > 0);
            else
                return false;
        }

        public bool IsSchedulerServiceRunning(out string failureReason)
        {
            failureReason = string.Empty;
            bool returnValue;

            // Looks up the scheduler service by its service name. True means the service is
            // running and failureReason has been set for the caller.
            ServiceController sc = new ServiceController("TORDARIXPOSScheduler");
            if (sc.Status == ServiceControllerStatus.Running)
            {
                LogError(new Exception("Scheduler service is running. Backup cannot continue. Please stop the scheduler service first."));
                failureReason = "Scheduler service is running. Backup cannot continue. Please stop the scheduler service first.";
                returnValue = true;
            }
            else
                returnValue = false;

            return returnValue;
        }

        public bool IsSchedulerServiceInstalled()
        {
            bool installed = false;
            // Scans all installed services for an exact, case-sensitive name match and stops at
            // the first one found.
            ServiceController[] allServices = ServiceController.GetServices();
            foreach (ServiceController s in allServices)
            {
                if (s.ServiceName == "TORDARIXPOSScheduler")
                {
                    installed = true;
                    break;
                }
            }
            return installed;
        }

        public void ToggleSchedulerServiceState()
        {
            // Waits up to 30 seconds for the new state. A service in a pending state matches
            // neither branch and is left alone.
            TimeSpan timeout = new TimeSpan(0, 0, 30);
            ServiceController sc = new ServiceController("TORDARIXPOSScheduler");
            if (sc.Status == ServiceControllerStatus.Running)
            {
                sc.Stop();

                // Wait for specified number of seconds        
                sc.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
            }
            else if (sc.Status == ServiceControllerStatus.Stopped)
            {
                sc.Start();

                // Wait for specified number of seconds      
                sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
            }
        }

        public void ResetFlagForAbnormalShutdown()
        {
            // Delegates directly to the data access layer; no field of this class changes.
            _DAL.ResetFlagForAbnormalShutdown();
        }

        public bool IsAutoSyncNeeded()
        {
            return _DAL.GetAutoSyncStartPolicy();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// It writes log to with the given text to log file.
        /// </summary>
        /// <param name="text"></param>
        private void WriteLog(int logLevel, string text, bool withTimeStamp)
        {
            // Each message goes to the log file first and is then raised through AfterLog with the
            // same text, so listeners receive lines in log order.
            Logger.LogToFile(text);
            OnAfterLog(this, new GlobalEventArgs(text));
        }

        /// <summary>
        /// Fills the status fields from the two history tables, using only the first row of each.
        /// Errors are logged and shown to the user in a message box instead of being rethrown, so
        /// Refresh sees no exception from here.
        /// </summary>
        private void Load(BackupDBCollection.BackupSetDataTable lastFullBackup, BackupDBCollection.BackupSetDataTable lastDifferentialBackup)
        {
            try
            {
                Logger.IndentLevel++;
                BackupDBCollection.BackupMediaSetDataTable lastFullBackupMediaSets = new BackupDBCollection.BackupMediaSetDataTable();
                BackupDBCollection.BackupMediaFamilyDataTable lastFullBackupMediaFamilies = new BackupDBCollection.BackupMediaFamilyDataTable();
                BackupDBCollection.BackupMediaSetDataTable lastDifferentialBackupMediaSets = new BackupDBCollection.BackupMediaSetDataTable();
                BackupDBCollection.BackupMediaFamilyDataTable lastDifferentialBackupMediaFamilies = new BackupDBCollection.BackupMediaFamilyDataTable();
                SqlConnectionStringBuilder connStrBuilder = new SqlConnectionStringBuilder(AppContext.ConnectionString);
                ServerConnection serverConnection = new ServerConnection(connStrBuilder.DataSource, connStrBuilder.UserID, connStrBuilder.Password);
                // The database name comes from the initial catalog of the application connection
                // string.
                _databaseName = connStrBuilder.InitialCatalog;

                DataSet dSetMasterPolicy = _DAL.GetMasterPolicy("FullBackupThreshold");
                // Only the Value column of the first policy row is read.
                if (dSetMasterPolicy.Tables[0].Rows.Count > 0)
                    _fullBackupThreshholdDays = DBValueToCLRConverter.ToInt(dSetMasterPolicy.Tables[0].Rows[0]["Value"], 0);

                #region Refresh the Full backup status

                // With no full backup row, the times are cleared and the names emptied, so the
                // properties report that no backup exists.
                if (lastFullBackup.Rows.Count == 0)
                {
                    WriteLog(3, string.Format("Last Full backup information NOT FOUND."), true);
                    _lastFullBackupStartTime = null;
                    _lastFullBackupEndTime = null;
                    _lastFullBackupMediaName = "";
                    _lastFullBackupLocation = "";
                }
                else
                {
                    BackupDBCollection.BackupSetRow backupSetRow = (BackupDBCollection.BackupSetRow)lastFullBackup.Rows[0];
                    _lastFullBackupStartTime = backupSetRow.backup_start_date;
                    _lastFullBackupEndTime = backupSetRow.backup_finish_date;
                    // Example: a backup that finished 1 day, 2 hours and 3 minutes before the
                    // current application time gives "1 days 2 hours 3 minutes".
                    TimeSpan timeSpan = AppContext.CurrentDate - backupSetRow.backup_finish_date;
                    _daySinceLastBackup = timeSpan.Days + " days " + timeSpan.Hours + " hours " + timeSpan.Minutes + " minutes";
                    // Example: 524288000 bytes / 1048576 = 500 MB.
                    _lastFullBackupSize = backupSetRow.backup_size / 1048576;

                    WriteLog(3, string.Format("Last Full backup started at {0}, completed at {1}.", _lastFullBackupStartTime.Value.ToString(AppContext.ShortDateTimeFormat), _lastFullBackupEndTime.Value.ToString(AppContext.ShortDateTimeFormat)), true);

                    // Media set and media family rows are fetched by the backup set's
                    // media_set_id. Their first rows supply the media name and the physical file
                    // path.
                    lastFullBackupMediaSets = _DAL.GetBackupMediaSetInfo(new FilterCriteria("media_set_id = " + backupSetRow.media_set_id));
                    lastFullBackupMediaFamilies = _DAL.GetBackupMediaFamilyInfo(new FilterCriteria("media_set_id = " + backupSetRow.media_set_id));
                    if (lastFullBackupMediaSets.Rows.Count > 0)
                        _lastFullBackupMediaName = DBValueToCLRConverter.ToString(lastFullBackupMediaSets.Rows[0]["name"], "");
                    if (lastFullBackupMediaFamilies.Rows.Count > 0)
                        _lastFullBackupLocation = DBValueToCLRConverter.ToString(lastFullBackupMediaFamilies.Rows[0]["physical_device_name"], "");

                    // The secondary path is read inside the full-backup branch, so it is set only
                    // when history holds a full backup.
                    _secondaryBackupPath = AppSettingsReader.Read("BackupCopyLocation").ToString();

                    WriteLog(3, string.Format("Last Full backup Media Name = {0}.", _lastFullBackupMediaName), true);
                    WriteLog(3, string.Format("Last Full backup Location = {0}.", _lastFullBackupLocation), true);
                }

                #endregion

                #region Refresh the Differential backup status

                // Same steps as the full-backup branch, without the elapsed-time text and the
                // secondary path.
                if (lastDifferentialBackup.Rows.Count == 0)
                {
                    WriteLog(3, string.Format("Last differential backup information NOT FOUND."), true);
                    _lastDifferentialBackupStartTime = null;
                    _lastDifferentialBackupEndTime = null;
                    _lastDifferentialBackupMediaName = "";
                    _lastDifferentialBackupLocation = null;
                }
                else
                {
                    BackupDBCollection.BackupSetRow backupSetRow = (BackupDBCollection.BackupSetRow)lastDifferentialBackup.Rows[0];
                    _lastDifferentialBackupStartTime = backupSetRow.backup_start_date;
                    _lastDifferentialBackupEndTime = backupSetRow.backup_finish_date;
                    _lastDifferentialBackupSize = backupSetRow.backup_size / 1048576;

                    WriteLog(3, string.Format("Last Differential backup started at {0}, completed at {1}.", _lastDifferentialBackupStartTime.Value.ToString(AppContext.ShortDateTimeFormat), _lastDifferentialBackupEndTime.Value.ToString(AppContext.ShortDateTimeFormat)), true);

                    lastDifferentialBackupMediaSets = _DAL.GetBackupMediaSetInfo(new FilterCriteria("media_set_id = " + backupSetRow.media_set_id));
                    lastDifferentialBackupMediaFamilies = _DAL.GetBackupMediaFamilyInfo(new FilterCriteria("media_set_id = " + backupSetRow.media_set_id));
                    if (lastDifferentialBackupMediaSets.Rows.Count > 0)
                        _lastDifferentialBackupMediaName = DBValueToCLRConverter.ToString(lastDifferentialBackupMediaSets.Rows[0]["name"], "");
                    if (lastDifferentialBackupMediaFamilies.Rows.Count > 0)
                        _lastDifferentialBackupLocation = DBValueToCLRConverter.ToString(lastDifferentialBackupMediaFamilies.Rows[0]["physical_device_name"], "");

                    WriteLog(3, string.Format("Last Differential backup Media Name = {0}.", _lastDifferentialBackupMediaName), true);
                    WriteLog(3, string.Format("Last Differential backup Location = {0}.", _lastDifferentialBackupLocation), true);
                }

                #endregion
            }
            catch (Exception exc)
            {
                this.LogError(exc);
                WindowsHelper.ShowMessage("Problem occured in opening 'Backup' application.\n\n Reason: " + exc.Message, MessageBoxIcon.Error);
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        private void LogError(Exception ex)
        {
            Logger.LogError(ex);
        }

        /// <summary>
        /// It copies source file to the target file location
        /// </summary>
        private void CopyFile(string source, string target, string database)
        {
            // Copy failures are logged and not rethrown. The result is kept in _lastCopySucceeded
            // for the caller to check.
            try
            {
                Logger.IndentLevel++;
                Utilities.CopyFile(source, target, true, true);
                _lastCopySucceeded = true;
                WriteLog(3, string.Format("'{0}' file copied successfully.", Path.GetFileName(source)), true);
            }
            catch (Exception exp)
            {
                _lastCopySucceeded = false;
                this.LogError(exp);
                WriteLog(3, string.Format("'{0}' file not copied successfully.", Path.GetFileName(source)), true);
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Records a backup error for the database, then asks the user whether to send an error
        /// report. The stored error number is the SQL Server error number when the exception or its
        /// base exception is a SqlException, and 0 otherwise. A null exception is ignored.
        /// </summary>
        public void HandleBackupError(Exception ex, string database)
        {
            if (ex == null)
                return;

            this.LogError(ex);

            try
            {
                Logger.IndentLevel++;
                Int32 sqlErrNumber = 0;
                Exception sqlErr = ex.GetBaseException();

                if ((ex.GetType() == typeof(SqlException)) || (sqlErr != null && sqlErr.GetType() == typeof(SqlException)))
                {
                    // Example: an exception wrapping a SqlException numbered 42 stores "42"; a
                    // plain IOException stores "0".
                    sqlErrNumber = (ex.GetType() == typeof(SqlException) ? (SqlException)ex : (SqlException)sqlErr).Number;
                }

                _DAL.UpsertBackupError(database, sqlErrNumber.ToString(), ex.Message);

                if (WindowsHelper.ShowMessage(string.Format("Backup failed for database '{0}'.\nDo you wish to send error report to TORDARIX?", database), MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    WriteLog(3, "Sending backup error report to TORDARIX...", false);
                    BackupErrorMailSender sender = new BackupErrorMailSender();
                    sender.Send();
                    WriteLog(3, "Backup error report successfully sent to TORDARIX...", false);
                }
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Returns true if a connection can be opened with the application connection string. Any
        /// exception counts as not accessible, and the connection is closed and disposed either
        /// way.
        /// </summary>
        private static bool IsDBAccessible()
        {
            bool isOpen = false;
            string server = AppContext.ConnectionString;
            SqlConnection cnn = new SqlConnection(server);
            try
            {
                cnn.Open();
                isOpen = true;

            }
            catch (Exception)
            {
                isOpen = false;
            }
            finally
            {
                if (cnn.State == ConnectionState.Open)
                    cnn.Close();
                cnn.Dispose();
            }

            return isOpen;
        }

        /// <summary>
        /// Configures an SMO full database backup (not incremental, not copy-only) to a single file
        /// and runs it synchronously. It returns true on success, and on failure it rethrows after
        /// putting the message in failureReason.
        /// </summary>
        private bool Backup(Database db, Server server, string tempBackupFile, VerifyBackupOptions verifyBackupOption, out string failureReason)
        {
            Microsoft.SqlServer.Management.Smo.Backup backup;
            BackupDeviceItem backupDevice;
            bool returnVal = false;
            failureReason = string.Empty;

            try
            {
                Logger.IndentLevel++;
                WriteLog(3, string.Format("Initializing backup operation..."), true);
                backup = new Microsoft.SqlServer.Management.Smo.Backup();
                backup.Action = BackupActionType.Database;
                backup.Incremental = false;
                backup.CopyOnly = false;

                // Checksums are requested only for the Checksum option; other options leave the
                // SMO default.
                if (verifyBackupOption == VerifyBackupOptions.Checksum)
                    backup.Checksum = true;

                backup.BackupSetDescription = "Full backup of " + db.Name;
                backup.BackupSetName = db.Name + " Full Backup";
                backup.Database = db.Name;

                backupDevice = new BackupDeviceItem(tempBackupFile, DeviceType.File);
                backup.Devices.Add(backupDevice);
                backup.LogTruncation = BackupTruncateLogType.Truncate;
                // Initialize overwrites any backup sets already in the target file, so the
                // temporary file holds only this backup.
                backup.Initialize = true;
                backup.MediaName = "POS Full Backup";
                backup.MediaDescription = "POS Full File Backup";

                // In every 1% of progress, we will receive event notification
                // This will notify us to whether backup is progressing or not
                // so event PercentComplete is very important
                backup.PercentCompleteNotification = 1;
                backup.SkipTapeHeader = true;
                backup.UnloadTapeAfter = true;

                // The handler is attached before SqlBackup so that progress events from this run
                // reach Progress.
                backup.PercentComplete += new PercentCompleteEventHandler(PercentEventHandler);

                // If MailTester.txt exists in the application folder, the method throws before
                // backing up, which sends StartBackup down its failure path.
                if (File.Exists(Path.Combine(AppContext.ApplicationPath, "MailTester.txt")))
                    throw new Exception("Test Mail");

                WriteLog(3, string.Format("Backup started."), true);

                // SqlBackup blocks until the server finishes. The statement timeout of 0 set in
                // StartBackup keeps a long backup from timing out.
                backup.SqlBackup(server);

                WriteLog(3, string.Format("Backup completed successfully."), true);
                WriteLog(3, string.Format("Backup file name: {0}.", tempBackupFile), true);
                returnVal = true;

                return returnVal;
            }
            catch (Exception exp)
            {
                returnVal = false;
                failureReason = exp.Message;
                throw exp;
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        #endregion

        #region Delegates

        #region ProgressEventHandler

        /// <summary>
        /// Signature of the Progress event raised by PercentEventHandler.
        /// </summary>
        public delegate void ProgressEventHandler(object sender, ProgressEventArgs a);

        #endregion

        #endregion
    }
}
