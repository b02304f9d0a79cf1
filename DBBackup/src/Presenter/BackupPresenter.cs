/*
 * Runs a backup screen that takes a database backup through the BackupManager model and then
 * checks it by restoring it into a separate verification database. The constructor builds the
 * view, stores the web database connection string as an application setting, and binds the model
 * to the form. It also routes the model's progress events to the progress bar and warns when the
 * last full backup file is missing or its date disagrees with the database. The start button calls
 * the model's StartBackup with the chosen verification level. On success it unzips the full and
 * differential archives and restores them one after the other with SMO, showing restore
 * percentages on the form. Verification keeps its paths, restore objects and backup tables in
 * fields, so VerifyBackupByRestoring must fill them before RestoreFullBackUp and RestoreDiffBackUp
 * run, and the full restore must come before the differential one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms;
using VeldeBex.Core;
using System.Data;
using VeldeBex.EventBroker;
using DBBackup.UI;
using System.ServiceProcess;
using ServiceController = ServiceControlManager.ServiceController;
using DBBackup.Business;
using System.Data.SqlClient;
using System.IO;
using VeldeBex;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using DevExpress.XtraEditors.Controls;
using Ionic.Zip;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using System.Windows.Forms;
using System.Globalization;
using Common.Types.DataSync;
using SortOrder = VeldeBex.Core.SortOrder;

#region Namespace

#endregion //Namespace

namespace DBBackup.Presenter
{    
    /// <summary>
    /// Presenter that owns the xctlBackup view and the BackupManager model, and keeps the view's
    /// labels, buttons, progress bar and scheduler status in step with them.
    /// </summary>
    public class BackupPresenter : PresenterBase
    {
        #region Declarations

        /// <summary>
        /// Windows service name used when the form starts the scheduler itself on close or
        /// auto-close, and when IsSchedulerServiceRunning checks its state.
        /// </summary>
        private const string SCHEDULER_SERVICE_NAME = "TORDARIXPOSScheduler";
        private const string BACKUP_VERIFY_DB_NAME="NPOS_Verify";
        private const string StoreName = "StoreName";
        private const string CUID = "CUID";
        private const string LastDXSendIDLocal = "LastDXSendIDLocal";
        private const string LastDXSendIDWeb = "LastDXSendIDWeb";
        private const string LastDXReceiveIDLocal = "LastDXReceiveIDLocal";
        private const string LastDXReceiveIDWeb = "LastDXReceiveIDWeb";
        private const string DBVersion = "DBVersion";
        private const string CP = "CP";
        /// <summary>
        /// Key in the BackupInfo.txt dictionary; its value must parse in yyyyMMdd_HHmmss form or
        /// verification fails.
        /// </summary>
        private const string BackupDateTime = "BackupDateTime";
        /// <summary>
        /// Same object as base.UI, cast once so the typed controls can be reached without casting
        /// each time.
        /// </summary>
        private DBBackup.UI.xctlBackup _ui;
        /// <summary>
        /// Set as the binding source's data source, so ResetBindings after a backup makes the form
        /// re-read its properties.
        /// </summary>
        private BackupManager _backupModel;

        #region Verify DB

        /// <summary>
        /// SMO server built fresh on each verification run from the application connection string;
        /// both restores run against it.
        /// </summary>
        private Server _server;
        /// <summary>
        /// Each restore object carries exactly one file device, the extracted .bak of its kind.
        /// </summary>
        private Restore _restoreFull;
        private Restore _restoreDiff;

        /// <summary>
        /// Root backup folder: the PrimaryBackupPath setting if it is present and non-empty,
        /// otherwise the application's Backup folder.
        /// </summary>
        private string _backupPath;
        /// <summary>
        /// Verify subfolder of the backup root; the relocated data and log files of the
        /// verification database are written here.
        /// </summary>
        private string _restorePath;
        private string _extractPath;

        /// <summary>
        /// Header and file-list tables read from the two .bak files; only the full backup's file
        /// list is used later, to find logical file names.
        /// </summary>
        private DataTable _dtFullBackupHeader;
        private DataTable _dtFullBackupFiles;
        private DataTable _dtDiffBackupHeader;
        private DataTable _dtDiffBackupFiles;

        /// <summary>
        /// Map the backup's logical data and log file names onto physical files in the Verify
        /// folder, so the restore does not overwrite the live database files.
        /// </summary>
        private RelocateFile _relocateMDFFile;
        private RelocateFile _relocateLDFFile;

        private string _targetMDFFilePath;
        private string _targetLDFFilePath;
        private string _targetDatabase;

        #endregion

        #region Backup File Names

        /// <summary>
        /// Archive and .bak base names with the store CUID appended, set in the constructor; a CUID
        /// of S01 gives POSFullBackup_S01.zip and POSFullBackup_S01.bak.
        /// </summary>
        private string _FULLBACKUP_FILE_NAME;
        private string _DIFFBACKUP_FILE_NAME;

        #endregion

        /// <summary>
        /// Store CUID read once in the constructor; every per-store file name is built from it.
        /// </summary>
        private string _cuid;

        #endregion


        /// <summary>
        /// Wires the view and model together and sets the initial warning labels and scheduler
        /// status; ConfigureWebDB runs before the model is created, so the WEBDBConnectionString
        /// setting already exists at that point.
        /// </summary>
        public BackupPresenter()
        {
            base.UI = new xctlBackup();
            _ui = (xctlBackup)base.UI;
            ConfigureWebDB();

            _backupModel = new BackupManager();

            _backupModel.Progress += new BackupManager.ProgressEventHandler(_backupRestoreManager_Progress);
            _ui.backupManagerBindingSource.DataSource = _backupModel;

            // Index 1 maps to VerifyBackupOptions.Checksum in btnStartBackup_Click, so checksum
            // verification is the default choice.
            _ui.radGrpVerifyBackup.SelectedIndex = 1;

            // A 0..100 range lets the model's PercentComplete values be used directly as bar
            // positions.
            _ui.progressBarBackup.Properties.Step = 1;
            _ui.progressBarBackup.Properties.PercentView = true;

            _ui.progressBarBackup.Properties.Maximum = 100;
            _ui.progressBarBackup.Properties.Minimum = 0;
            _ui.lblFullBackupPath.Visible = false;
            
            //retrieve last full backup path, choose file name based on the store CUID
            string lastFullBackupPath = string.Empty;
            // The CUID must be known before the file names below are built, because the
            // constructor, the start button and verification all look for files by these names.
            _cuid = NPOS.Types.MyStore.MyStoreInfo.Get().CUID;

            _FULLBACKUP_FILE_NAME = "POSFullBackup_" + _cuid;
            _DIFFBACKUP_FILE_NAME = "POSDiffBackup_" + _cuid;

            bool fullBackupFileFound = false;
            // With no primary path there is nowhere to look for the archive, so only the path
            // warning is shown.
            if (!string.IsNullOrEmpty(_backupModel.PrimaryBackupPath))
            {
                // Looks for the per-store archive first and falls back to the older
                // POSFullBackup.zip name without a CUID.
                lastFullBackupPath = Path.Combine(_backupModel.PrimaryBackupPath, _FULLBACKUP_FILE_NAME + ".zip");

                //look for new style flies, with store CUID
                if (File.Exists(lastFullBackupPath))
                    fullBackupFileFound = true;
                else
                {
                    //look for the old style file
                    lastFullBackupPath = Path.Combine(_backupModel.PrimaryBackupPath, "POSFullBackup.zip");
                    // When the CUID name is missing, lastFullBackupPath keeps the older file's
                    // path, so the date check below compares against whichever file was found.
                    if (File.Exists(lastFullBackupPath))
                        fullBackupFileFound = true;
                    
                }

                if (!fullBackupFileFound)
                {
                    _ui.lblFullBackupPath.Text = "Full backup file was not found at backup location.";
                    _ui.lblFullBackupPath.Visible = true;
                }
                else
                {
                    // The date check runs only when the model has a recorded full backup date;
                    // without one, a found file raises no warning.
                    if (_backupModel.LastFullBackupTakenOn.HasValue)
                    {
                        //if date on the backup file and date taken from the DB do not match
                        if (File.GetLastAccessTime(lastFullBackupPath).Date != _backupModel.LastFullBackupTakenOn.Value.Date)
                        {
                            _ui.lblFullBackupPath.Text = "Full backup date (from database) and full backup file date are not same.";
                            _ui.lblFullBackupPath.Visible = true;
                        }
                    }
                }
            }
            else
            {
                _ui.lblFullBackupPath.Text = "Primary backup path does not exist.";
                _ui.lblFullBackupPath.Visible = true;
            }            

            // The differential label is shown only when the model has no differential backup path.
            if (string.IsNullOrEmpty(_backupModel.LastDifferentialBackupPath))
                _ui.lblDifferentialBackupPath.Visible = true;

            // The differential size is hidden when the full backup is newer, because that
            // differential belongs to an earlier full backup.
            _ui.lastDifferentialBackupSize.Visible = !_backupModel.IsFullBackupNewerThanDifferentialBackup();
            

            string message = string.Empty;
            // Three states: installed and running, installed and stopped, or not installed; only
            // the last one disables the service button.
            if (_backupModel.IsSchedulerServiceInstalled())
            {
                if (_backupModel.IsSchedulerServiceRunning(out message))
                {
                    _ui.btnService.Text = "&Stop Scheduler Service";
                    _ui.lblStatus.Text = "Running";
                }
                else
                {
                    _ui.btnService.Text = "&Start Scheduler Service";
                    _ui.lblStatus.Text = "Stopped";
                }
            }
            else
            {
                _ui.btnService.Text = "&Start Scheduler Service";
                _ui.lblStatus.Text = "Not Found";
                _ui.btnService.Enabled = false;
            }

            try
            {
                // If IsAutoSyncNeeded throws, the exception is swallowed and auto-close is left
                // unchecked, so a failed check cannot stop the form from opening.
                _ui.chkbxAutoClose.Checked = _backupModel.IsAutoSyncNeeded();
            }
            catch (Exception)
            {
                //Precausionary to set check box value
                _ui.chkbxAutoClose.Checked = false;
            }


            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            _ui.btnStartBackup.Click += new EventHandler(btnStartBackup_Click);
            _ui.btnClose.Click += new EventHandler(btnCancel_Click);
            _ui.btnService.Click += new EventHandler(btnService_Click);
            // Log lines published on the application event broker under AfterLog are appended to
            // the remarks box while the form is open.
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("AfterLog", new EventHandler<GlobalEventArgs>(HandleAfterLog));
         }

        /// <summary>
        /// Detaches the handlers added in the constructor; removing a newly built delegate works
        /// because delegates for the same target and method compare equal.
        /// </summary>
        protected override void OnDispose()
        {
            _ui.KeyDown -= new KeyEventHandler(_ui_KeyDown);
            _ui.btnStartBackup.Click -= new EventHandler(btnStartBackup_Click);
            _ui.btnClose.Click -= new EventHandler(btnCancel_Click);
            _backupModel.Progress -= new BackupManager.ProgressEventHandler(_backupRestoreManager_Progress);
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("AfterLog", new EventHandler<GlobalEventArgs>(HandleAfterLog));
            base.OnDispose();
        }

        /// <summary>
        /// Runs the whole backup synchronously on the UI thread: disables input, calls the model,
        /// verifies by restore on success, then re-enables the controls.
        /// </summary>
        private void btnStartBackup_Click(object sender, EventArgs e)
        {
            string errorMessage = string.Empty;
            bool success = false; //To retain status of the operation
            bool partialBackup = false; //Indicates if backup completed partially with some error(s) e.g. (COPY_ONLY failed to be taken) 
            bool attemptAbnormalHandling = false;

            // Clears BackupProgress Label and Remarks
            _ui.lblBackupProgress.Text = string.Empty;
            _ui.txtRemarks.Text = string.Empty;
            // Controls are disabled so the backup cannot be started twice or the form closed while
            // it runs; Refresh repaints them at once, since the busy UI thread would otherwise
            // delay painting.
            _ui.btnClose.Enabled = false;
            _ui.btnStartBackup.Enabled = false;
            _ui.btnService.Enabled = false;
            _ui.chkbxAutoClose.Enabled = false;
            // Issues While Refreshing CLose button.
            _ui.btnClose.Refresh();
            _ui.btnService.Refresh();
            _ui.lblBackupProgress.Refresh();
            //Start backup
            try
            {
                // Radio indexes 0, 1 and 2 map to NotRequired, Checksum and RestoreToBackupDB; any
                // other index keeps NotRequired.
                VerifyBackupOptions backupVerifyOption = VerifyBackupOptions.NotRequired;
                if (_ui.radGrpVerifyBackup.SelectedIndex == 0)
                    backupVerifyOption = VerifyBackupOptions.NotRequired;
                else if (_ui.radGrpVerifyBackup.SelectedIndex == 1)
                    backupVerifyOption = VerifyBackupOptions.Checksum;
                else if (_ui.radGrpVerifyBackup.SelectedIndex == 2)
                    backupVerifyOption = VerifyBackupOptions.RestoreToBackupDB;

                bool operationSuccess = false;
                Exception exBackup = null;
                // Besides the overall result, the model reports the error text, whether the backup
                // itself succeeded, whether it was partial, the exception, and whether
                // abnormal-failure handling should follow.
                operationSuccess = _backupModel.StartBackup(backupVerifyOption, out errorMessage, out attemptAbnormalHandling, out success,out partialBackup,out exBackup);

                if (!operationSuccess)
                {
                    WindowsHelper.ShowMessage(errorMessage, MessageBoxIcon.Error);
                    _ui.txtRemarks.Text += errorMessage;

                    if (success && !partialBackup)
                        _ui.lblBackupProgress.Text = "Backup completed but with some error(s).";

                    if (!success)
                        _ui.lblBackupProgress.Text = "Backup failed.";

                    // Abnormal handling is handed to the model only when the backup itself failed
                    // and the model asked for it, passing the caught exception and the database.
                    if (!success && attemptAbnormalHandling)
                        _backupModel.HandleBackupError(exBackup, _backupModel.DataBase);
                }
                else
                {
                    // Restore verification runs after every successful StartBackup, whichever
                    // verification option was chosen.
                    bool res = VerifyBackupByRestoring();
                    
                    if (res)
                    {
                        // With auto-close checked, the success message box is skipped so the form
                        // can close without waiting for the user.
                        if (!_ui.chkbxAutoClose.Checked)
                        {
                            WindowsHelper.ShowMessage("Backup successful.", MessageBoxIcon.Information);
                            _ui.lblBackupProgress.Text = "Backup successful.";
                        }

                        // ResetBindings(false) makes the bound controls re-read the model's
                        // values, such as the new backup paths and dates.
                        _ui.backupManagerBindingSource.ResetBindings(false);

                        if (!string.IsNullOrEmpty(_backupModel.LastFullBackupPath))
                            _ui.lblFullBackupPath.Visible = false;

                        _ui.lastDifferentialBackupSize.Visible = false;
                        // The session backup status is recorded first and the abnormal-shutdown
                        // flag is reset afterwards, and both happen only after verification has
                        // succeeded.
                        UpdateBackupStatus();
                        _backupModel.ResetFlagForAbnormalShutdown();
                        if (_ui.chkbxAutoClose.Checked)
                        {
                            // Auto-close only closes the form when the scheduler was not running;
                            // it starts the service first, and if the service is already running
                            // the form stays open.
                            if (IsSchedulerServiceRunning() == false)
                            {
                                //Start the service if it is not running
                                StartService(SCHEDULER_SERVICE_NAME);
                                //Close the form
                                _ui.FindForm().DialogResult = DialogResult.Cancel;
                                // If StartService throws, Close is never reached; the outer catch
                                // shows the error and the form stays open.
                                _ui.FindForm().Close();
                            }
                        }
                    }
                    else
                    {
                        //Backup verification failed
                        WindowsHelper.ShowMessage("Backup failed.", MessageBoxIcon.Information);
                        _ui.lblBackupProgress.Text = "Backup failed.";

                        if (!string.IsNullOrEmpty(_backupModel.LastFullBackupPath))
                            _ui.lblFullBackupPath.Visible = false;

                        _ui.lastDifferentialBackupSize.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from verification or from starting the service,
                // ends up here; the controls are re-enabled below in every case.
                WindowsHelper.ShowMessage("An error occured. \nReason:" + ex.Message, MessageBoxIcon.Error);
            }


            _ui.btnClose.Enabled = true;
            _ui.btnStartBackup.Enabled = true;
            _ui.btnService.Enabled = true;
            _ui.btnClose.Refresh();
            _ui.btnService.Refresh();
            _ui.chkbxAutoClose.Enabled = true;
        }
        /// <summary>
        /// Before closing, offers to start the scheduler if it is installed but not running; a
        /// failed start throws before Close, so the form stays open and shows the error.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsSchedulerServiceRunning()==false)
                {
                    string textChange = string.Format("TORDARIX POS Scheduler Service is NOT running.\n\nDo you want to start it now?");
                    DialogResult d = Program.ShowMessage(textChange, MessageBoxIcon.Question, MessageBoxButtons.YesNo);
                    if (d == DialogResult.Yes)
                    { 
                        //Start service
                        StartService(SCHEDULER_SERVICE_NAME); 
                    }
                }
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                WindowsHelper.ShowMessage("An error occured. \nReason:" + ex.Message, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Escape goes through the close button, so it gets the same scheduler prompt and close
        /// logic.
        /// </summary>
        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                _ui.btnClose.PerformClick();
        }
        
        /// <summary>
        /// Shows "n % backup completed..." below 100 and switches to the verifying text at 100,
        /// since restore verification follows at that point.
        /// </summary>
        private void _backupRestoreManager_Progress(object sender, DBBackup.Business.ProgressEventArgs e)
        {
            _ui.lblBackupProgress.Visible = true;
            if(e.PercentComplete< 100)
                _ui.lblBackupProgress.Text = e.PercentComplete + " % backup completed...";
            else
                _ui.lblBackupProgress.Text = "100 % backup completed. Verifying backup...";
            // Position is set to the reported percent, and PerformStep then adds Step (1); a
            // report of 40 leaves the bar at 41, and Maximum caps it at 100.
            _ui.progressBarBackup.Position = e.PercentComplete;
            _ui.progressBarBackup.PerformStep();
            // Update forces an immediate repaint, because these events arrive while the UI thread
            // is busy with the backup.
            _ui.progressBarBackup.Update();
            _ui.lblBackupProgress.Update();
        }

        /// <summary>
        /// Ignores events with no data; otherwise appends the data's text as a new line and
        /// repaints the remarks box at once.
        /// </summary>
        private void HandleAfterLog(object sender, GlobalEventArgs e)
        {
            if (e.EventData != null)
            {
                _ui.txtRemarks.Text += (e.EventData.ToString() + System.Environment.NewLine);
                _ui.txtRemarks.Update();
            }
        }


        /// <summary>
        /// Toggles the service through the model, then asks the model for the actual state instead
        /// of assuming the toggle worked.
        /// </summary>
        private void btnService_Click(object sender, EventArgs e)
        {
            string message = string.Empty;
            try
            {
                _backupModel.ToggleSchedulerServiceState();
                if(_backupModel.IsSchedulerServiceRunning(out message)==false)
                {
                    _ui.btnService.Text = "&Start Scheduler Service";
                    _ui.lblStatus.Text = "Stopped";
                }
                else
                {
                    _ui.btnService.Text = "&Stop Scheduler Service";
                    _ui.lblStatus.Text = "Running";
                }
            }
            catch (Exception ex)
            {
                WindowsHelper.ShowMessage("Unable to start/ stop scheduler service. \nReason:" + ex.Message, MessageBoxIcon.Error);
            }
        }

        #region Services Manangemnt

        /// <summary>
        /// Does nothing if the service is already running; otherwise starts it, waits up to 30
        /// seconds for Running, and throws if the status is still not Running.
        /// </summary>
        private void StartService(string serviceName)
        {
            ServiceController svcController = new ServiceController(serviceName);
            if (svcController.Status != ServiceControllerStatus.Running)
            {
                svcController.Start();
                TimeSpan svcTimeout = new TimeSpan(0, 0, 30);
                svcController.WaitForStatus(ServiceControllerStatus.Running, svcTimeout);
                if (svcController.Status != ServiceControllerStatus.Running)
                {
                    throw new Exception(string.Format("Service {0} could not be started in 30 seconds.", serviceName));
                }
            }
        }

        /// <summary>
        /// Stop specified windows services by name.
        /// </summary>
        /// <param name="serviceName">Service name</param>
        private void StopService(string serviceName)
        {
            // Acts only on a running service; it waits up to 30 seconds for Stopped and throws if
            // that status is not reached.
            ServiceController svcController = new ServiceController(serviceName);
            if (svcController.Status == ServiceControllerStatus.Running)
            {
                svcController.Stop();
                TimeSpan svcTimeout = new TimeSpan(0, 0, 30);
                svcController.WaitForStatus(ServiceControllerStatus.Stopped, svcTimeout);
                if (svcController.Status != ServiceControllerStatus.Stopped)
                {
                    throw new Exception(string.Format("Service {0} could not be stopped in 30 seconds.", serviceName));
                }
            }
        }

        /// <summary>
        /// Checks that the service is installed before building a controller for it, so a missing
        /// service counts as not running.
        /// </summary>
        private bool IsSchedulerServiceRunning()
        {
            if (IsServiceInstalled(SCHEDULER_SERVICE_NAME) == true)
            {
                ServiceController svcController = new ServiceController(SCHEDULER_SERVICE_NAME);
                if (svcController.Status == ServiceControllerStatus.Running)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
        /// <summary>
        /// Check if specified service is installed on current machine.
        /// </summary>
        /// <param name="serviceName">Service name</param>
        /// <returns>True when specified service is installed.</returns>
        private bool IsServiceInstalled(string serviceName)
        {
            // Scans every installed service and compares names with exact, case-sensitive string
            // equality.
            bool isServiceInstalled = false;
            ServiceController[] serviceControllerArray = ServiceController.GetServices();
            
            foreach (ServiceController serviceController in serviceControllerArray)
            {
                if (serviceController.ServiceName == serviceName)
                    isServiceInstalled = true;
            }
            return isServiceInstalled;
        }

        #endregion Services Manangemnt
        /// <summary>
        /// Finds the most recent completed session and passes its id, plus an encrypted copy of
        /// that id as the key, to SessionManager.UpdateBackupStatus; when no rows come back,
        /// nothing is updated.
        /// </summary>
        private void UpdateBackupStatus()
        {
            int lastSessionId = 0;
            string backupStatus = "";
            string cp = "";
            int maxSessionId = 0;
            int lastSessionID = 0;
            ISessionManagerDataAccess _dataAccess = new Common.DataSync.DataAccess.SQL.SessionManagerDataAccess();
            IEncryptionProvider enc = VeldeBex.Unity.Instance.Resolve<IEncryptionProvider>();
            // The filter text adds GROUP BY BackupStatus and ORDER BY after the EndTime condition,
            // so the first row is the status group holding the highest finished session id.
            DataSet ds = _dataAccess.GetSessionInfo(new ColumnList(new string[] { "MAX(DXSessionLogId) AS LastSessionID", "BackupStatus" }),
                                                    new FilterCriteria("EndTime is not null group by BackupStatus order by LastSessionID desc"),
                                                    (SortOrder)null);
            if (ds.Tables[0].Rows.Count > 0)
            {
                backupStatus = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["BackupStatus"], "");
                maxSessionId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["LastSessionID"], 0);
                lastSessionId = maxSessionId;
            }
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The key is the session id as text, encrypted by the IEncryptionProvider resolved
                // from the Unity container.
                string key = enc.Encrypt(lastSessionId.ToString());
                Common.DataSync.Business.SessionManager.UpdateBackupStatus(key, lastSessionId);

            }
        }

        #region Verify DB

        /// <summary>
        /// Verify Backup By Restoring It To NPOS_Verify DataBase.
        /// </summary>
        public bool VerifyBackupByRestoring()
        {
            // Rebuilds the verification folders, unzips both archives, reads the backup metadata
            // and BackupInfo.txt, then restores into NPOS_Verify; each failure shows a message and
            // returns false.
            string primaryBackupPath = string.Empty;
            _backupPath= Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"Backup");
            _backupPath = Path.Combine(VeldeBex.AppContext.ApplicationPath, "Backup");
            if (VeldeBex.AppContext.AppSettings.Settings.AllKeys.Contains("PrimaryBackupPath"))
            {
                primaryBackupPath = VeldeBex.AppContext.AppSettings.Settings["PrimaryBackupPath"].Value;
            }
            if (!String.IsNullOrEmpty(primaryBackupPath))
                _backupPath = primaryBackupPath;

            // With a backup root of D:\Bk, files are extracted to D:\Bk\Verify\Temp, and the
            // verification database files go to D:\Bk\Verify\NPOS_Verify.mdf and
            // NPOS_Verify_Log.ldf.
            _restorePath = Path.Combine(_backupPath, "Verify");
            _extractPath = Path.Combine(_backupPath, @"Verify\Temp");

            _targetMDFFilePath = Path.Combine(_restorePath, "NPOS_Verify.mdf");
            _targetLDFFilePath = Path.Combine(_restorePath, "NPOS_Verify_Log.ldf");

            // CreateDirectory also creates the Verify parent folder when it is missing.
            if (!Directory.Exists(_extractPath))
                Directory.CreateDirectory(_extractPath);

            // Only the CUID-suffixed archive names are used here, not the older name the
            // constructor also accepts.
            string FULLBACKUP_ZIP_FILE = Path.Combine(_backupPath, _FULLBACKUP_FILE_NAME + ".zip");
            string DIFFBACKUP_ZIP_FILE = Path.Combine(_backupPath, _DIFFBACKUP_FILE_NAME + ".zip");

            ZipFile fullBackupBakFile = new ZipFile(FULLBACKUP_ZIP_FILE);
            fullBackupBakFile.Password = "<zip-password>";
            ZipFile diffBackupBakFile = new ZipFile(DIFFBACKUP_ZIP_FILE);
            diffBackupBakFile.Password = "<zip-password>";

            #region Uncompress backup

            try
            {
                // Files left from an earlier run are overwritten without prompting, so each
                // verification uses the newly extracted .bak files.
                fullBackupBakFile.ExtractAll(_extractPath, ExtractExistingFileAction.OverwriteSilently);
                diffBackupBakFile.ExtractAll(_extractPath, ExtractExistingFileAction.OverwriteSilently);
            }
            catch (Exception ex)
            {
                Program.ShowMessage(string.Format("Backup could not be verified. An error occured while extracting the backup.\n\nError: {0}", ex.Message), MessageBoxIcon.Error);
                return false;
            }

            fullBackupBakFile.Dispose();
            diffBackupBakFile.Dispose();
            fullBackupBakFile = null;
            diffBackupBakFile = null;

            #endregion

            string FULL_BACKUP_FILE = Path.Combine(_extractPath, _FULLBACKUP_FILE_NAME +  ".bak");
            string DIFFBACKUP_FILE = Path.Combine(_extractPath, _DIFFBACKUP_FILE_NAME + ".bak");

            string backupInfo = Path.Combine(_extractPath, "BackupInfo.txt");

            // Both .bak files must exist after extraction, because the differential restore needs
            // the full backup underneath it.
            if (!File.Exists(FULL_BACKUP_FILE) || !File.Exists(DIFFBACKUP_FILE))
            {
                Program.ShowMessage(string.Format("Backup could not be verified. Required backup files were not found in the {0} folder after uncompressing.", _extractPath), MessageBoxIcon.Warning);
                return false;
            }

            // Create a Server object instance and set the defaults.
            ServerConnection svrConn = new ServerConnection(new SqlConnection(VeldeBex.AppContext.ConnectionString));
            // A StatementTimeout of 0 means SMO applies no statement timeout, so long restores are
            // not cut off.
            svrConn.StatementTimeout = 0;

            _server = new Server(svrConn);

            _restoreFull = new Restore();
            _restoreFull.Devices.AddDevice(FULL_BACKUP_FILE, DeviceType.File);
            _restoreDiff = new Restore();
            _restoreDiff.Devices.AddDevice(DIFFBACKUP_FILE, DeviceType.File);


            #region Read Backup DataTables
            try
            {
                // These calls fail if a .bak file is unreadable by the server; the base
                // exception's message is shown because it carries the server's own error.
                _dtFullBackupHeader = _restoreFull.ReadBackupHeader(_server);
                _dtFullBackupFiles = _restoreFull.ReadFileList(_server);
                _dtDiffBackupHeader = _restoreDiff.ReadBackupHeader(_server);
                _dtDiffBackupFiles = _restoreDiff.ReadFileList(_server);
            }
            catch (Exception ex)
            {
                Program.ShowMessage(string.Format("Backup could not be verified. An error occured while reading the backup information.\n\nError: {0}", ex.GetBaseException().Message), MessageBoxIcon.Error);
                return false;
            }
            #endregion

            #region Read BackupInfo

            if (File.Exists(backupInfo))
            {
                try
                {
                    // Besides being present, BackupInfo.txt must hold a BackupDateTime entry in
                    // yyyyMMdd_HHmmss form; a missing key or a bad value throws and fails
                    // verification.
                    Dictionary<string, string> FullBackUpInfo = (Dictionary<string, string>)Read(backupInfo);
                    DateTime _dBackupDateTime = DateTime.ParseExact(FullBackUpInfo[BackupDateTime].ToString(), "yyyyMMdd_HHmmss", CultureInfo.InvariantCulture);
                }
                catch (Exception ex)
                {
                    Program.ShowMessage(string.Format("Backup could not be verified. Error occured while loading backup information.\n\nError:\n{0}", ex.Message), MessageBoxIcon.Error);
                    return false;
                }
            }
            else
            {
                Program.ShowMessage("Backup could not be verified. BackupInfo file was not found in the extraction folder after uncompressing.", MessageBoxIcon.Warning);
                return false;
            }

            #endregion

            #region Get Relocation SQL files

            _relocateMDFFile = new RelocateFile();
            _relocateLDFFile = new RelocateFile();
            string temp = "";
            // In the full backup's file list, Type D rows are data files and Type L rows are log
            // files; if several rows share a type, the last one wins.
            foreach (DataRow row in _dtFullBackupFiles.Rows)
            {
                temp = row["LogicalName"].ToString();
                if (row["Type"].ToString() == "D")
                {
                    _relocateMDFFile.LogicalFileName = temp;
                }
                if (row["Type"].ToString() == "L")
                {
                    _relocateLDFFile.LogicalFileName = temp;
                }
            }
            #endregion
            // Both restores target this database name and share the same relocation entries, so
            // the differential restore lands on the files the full restore created.
            _targetDatabase = "NPOS_Verify";
            _relocateMDFFile.PhysicalFileName = _targetMDFFilePath;
            _relocateLDFFile.PhysicalFileName = _targetLDFFilePath;
            try
            {
                // The wait cursor stays on for both restores and is reset in finally, whether or
                // not a restore throws.
                this.UI.Cursor = Cursors.WaitCursor;
                DateTime startTime = DateTime.Now;
                RestoreFullBackUp();
                RestoreDiffBackUp();
                DateTime endTime = DateTime.Now;
                TimeSpan timeSpan = endTime - startTime;
            }
            catch (Exception ex)
            {
                Program.ShowMessage(string.Format("Backup could not be verified. An error occured while trying to restore the backup.\n\nError: {0}", ex.Message + "\n\n" + ex.GetBaseException().Message), MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                this.UI.Cursor = Cursors.Default;
            }
            return true;
        }

        #region Functions To Backup and Restore

        /// <summary>
        /// Restores the full backup into the verification database WITH REPLACE, so an earlier
        /// verification copy is overwritten, and WITH NORECOVERY, which leaves it able to take the
        /// differential.
        /// </summary>
        private void RestoreFullBackUp()
        {
            try
            {
                //Restore Full

                _restoreFull.RelocateFiles.Clear();
                _restoreFull.RelocateFiles.Add(_relocateMDFFile);
                _restoreFull.RelocateFiles.Add(_relocateLDFFile);

                _restoreFull.Database = _targetDatabase;
                _restoreFull.Action = RestoreActionType.Database;
                _restoreFull.ReplaceDatabase = true;
                _restoreFull.NoRecovery = true;

                // With a notification interval of 10, SMO raises PercentComplete about every tenth
                // of the way, which drives the on-form percent label.
                _restoreFull.PercentCompleteNotification = 10;
                _restoreFull.PercentComplete += new PercentCompleteEventHandler(_restoreFull_PercentComplete);
                _ui.lblRestoringText.Visible = true;
                _ui.lblRestoringPercent.Visible = true;
                _ui.lblRestoringText.Text = "Restoring FULL backup:";
                _ui.lblRestoringPercent.Text="0%";
                _restoreFull.SqlRestore(_server);                
            }
            catch (Exception ex)
            {
                // Rethrown to VerifyBackupByRestoring, which shows the message and returns false.
                throw ex;
            }
            finally
            {
                _restoreDiff.PercentComplete -= new PercentCompleteEventHandler(_restoreFull_PercentComplete);
                _ui.lblRestoringText.Visible = false;
                _ui.lblRestoringPercent.Visible = false;
            }
        }


        /// <summary>
        /// Applies the differential on top of the full restore, with the same target, relocation
        /// and REPLACE/NORECOVERY settings.
        /// </summary>
        private void RestoreDiffBackUp()
        {
            try
            {
                //Diff
                _restoreDiff.RelocateFiles.Clear();
                _restoreDiff.RelocateFiles.Add(_relocateMDFFile);
                _restoreDiff.RelocateFiles.Add(_relocateLDFFile);

                _restoreDiff.Database = _targetDatabase;
                _restoreDiff.Action = RestoreActionType.Database;
                _restoreDiff.ReplaceDatabase = true;
                _restoreDiff.NoRecovery = true;
                _restoreDiff.PercentCompleteNotification = 10;
                _restoreDiff.PercentComplete += new PercentCompleteEventHandler(_restoreDiff_PercentComplete);
                _ui.lblRestoringText.Visible = true; 
                _ui.lblRestoringPercent.Visible = true;
                _ui.lblRestoringText.Text="Restoring DIFF backup:";
                _ui.lblRestoringPercent.Text = "0%";
                _restoreDiff.SqlRestore(_server);
                _ui.lblRestoringText.Visible = false;
                _ui.lblRestoringPercent.Visible=false;

            }
            catch (Exception ex)
            {

                // Shows its own error message and then rethrows, so the caller shows a second
                // message for the same failure.
                Program.ShowMessage("Error: " + ex.Message, MessageBoxIcon.Error);
                throw ex;
            }
            finally
            {
                _restoreDiff.PercentComplete -= new PercentCompleteEventHandler(_restoreDiff_PercentComplete);
            }
        }

        /// <summary>
        /// DoEvents pumps pending window messages so the new percent text paints while SqlRestore
        /// blocks the UI thread.
        /// </summary>
        private void _restoreDiff_PercentComplete(object sender, PercentCompleteEventArgs e)
        {
            _ui.lblRestoringPercent.Text =  e.Percent + "%";            
            Application.DoEvents();
        }

        private void _restoreFull_PercentComplete(object sender, PercentCompleteEventArgs e)
        {
            _ui.lblRestoringPercent.Text = e.Percent + "%";
            Application.DoEvents();
        }
        /// <summary>
        /// Reads the binary layout BinaryWriter produces: an Int32 entry count, then pairs of
        /// length-prefixed strings; a repeated key keeps its last value, and a short file throws.
        /// </summary>
        private Dictionary<string, string> Read(string file)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();

            using (FileStream stream = File.OpenRead(file))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    int count = reader.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        string key = reader.ReadString();
                        string value = reader.ReadString();
                        dictionary[key] = value;
                    }
                }
            }

            return dictionary;
        }

        #endregion

        #endregion

        #region schedule
        /// <summary>
        /// Fetches all connection related data from webconfiguration table
        /// </summary>
        /// <returns> A DataSet containing required info </returns>
        public DataSet GetWEBConnFromDB()
        {
            // Returns the newest WebDBConfiguration credentials whose EffectiveDate is not in the
            // future; grouping means each distinct credential set appears once, newest first.
            DataSet dsConnInfo = new DataSet();
            int commandTimeout = 0;
            string appCmdTimeout = "";
            try
            {
                if (VeldeBex.AppContext.AppSettings.Settings.AllKeys.Contains("CommandTimeout"))
                {
                    appCmdTimeout = VeldeBex.AppContext.AppSettings.Settings["CommandTimeout"].Value;
                }
                // The CommandTimeout setting overrides the default of 300, which is also passed to
                // the converter as its fallback value.
                if (!String.IsNullOrEmpty(appCmdTimeout))
                    commandTimeout = DBValueToCLRConverter.ToInt(appCmdTimeout, 300);
                else
                    commandTimeout = 300;

                DataAccessBase dataAccess = new DataAccessBaseSQL();
                string selectStr = "SELECT hostname,Port, Username,[Password], [Database], Max(EffectiveDate) FROM WebDBConfiguration where EffectiveDate <= Convert(date,GetDate()) group by hostname, Port, Username,[Password], [Database]  order by Max(EffectiveDate) desc";
                SqlCommand cmd = new SqlCommand(selectStr);
                cmd.CommandTimeout = commandTimeout;
                dsConnInfo = dataAccess.GetDataSet(cmd);
            }
            catch (Exception ex)
            {
                // Errors are logged rather than thrown, so the caller receives an empty DataSet
                // and falls back to the configured connection string.
                Logger.LogError(ex);
            }
            return dsConnInfo;
        }
        /// <summary>
        /// Builds the web database connection string from the first, newest row, or uses the WEBDB
        /// entry from configuration when no row is returned, and stores the result under
        /// WEBDBConnectionString.
        /// </summary>
        private void ConfigureWebDB()
        {
            DataRow webDBInfoRow = null;
            DataSet dsConnInfo = GetWEBConnFromDB();
            string connectionString = "";

            if (dsConnInfo.Tables.Count > 0 && dsConnInfo.Tables[0].Rows.Count > 0)
            {
                webDBInfoRow = dsConnInfo.Tables[0].Rows[0];
                SqlConnectionStringBuilder sqlConnStrBldr = new SqlConnectionStringBuilder();
                sqlConnStrBldr.DataSource = webDBInfoRow["HostName"].ToString();
                sqlConnStrBldr.UserID = webDBInfoRow["UserName"].ToString();
                sqlConnStrBldr.Password = webDBInfoRow["Password"].ToString();
                sqlConnStrBldr.InitialCatalog = webDBInfoRow["Database"].ToString();
                connectionString = sqlConnStrBldr.ConnectionString;
            }
            else
            {
                // This branch also runs when GetWEBConnFromDB failed, since its empty DataSet has
                // no tables.
                connectionString = VeldeBex.AppContext.CurrentConfiguration.ConnectionStrings.ConnectionStrings["WEBDB"].ToString();
            }

            VeldeBex.AppContext.AddSetting<string>("WEBDBConnectionString", connectionString);
        }
        #endregion schedule

    }
}
