/*
 * Runs the store's side programs in-process against the test database: the backup manager, the
 * scheduler service, the custom type registrar, the log manager, the web status updater and the
 * data exchange screens. Private members are reached by reflection where the test needs a step the
 * programs take on their own, such as the service's start and timer handler or the log manager's
 * lists. Several tests save AppContext's log path, log file name and application name first and
 * restore them in finally, so what these programs set there does not carry over into later tests.
 * The tests remove the rows, files and directories they create.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DBBackup.Business;
using NPOS.Types.MyStore;
using VeldeBex.Windows.Forms.Composite;
using Xunit;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// The side programs at their work on this machine, which the stand-ins' start makes the
    /// store server (the scheduler service is installed in the service control manager's stand-in).
    /// </summary>
    [Collection("Program database")]
    public class SideProgramsTests
    {
        public SideProgramsTests()
        {
            // xUnit builds the class anew for each test, so the types are registered before every
            // one.
            TestData.RegisterTypes();
        }

        [Fact]
        public void DBBackupsManagerTakesAFullBackupWithItsHistory()
        {
            BackupManager manager = new BackupManager();
            // The test needs the scheduler service installed; below, it also needs it running.
            Assert.True(manager.IsSchedulerServiceInstalled());
            string reason;
            bool prerequisites, primary, secondary;
            Exception error;
            // As the backup screen's user does: the scheduler service is stopped for the backup
            // (the manager refuses while it runs) and started again after it.
            Assert.True(manager.IsSchedulerServiceRunning(out reason));
            // The first toggle stops the running service; the toggle in finally starts it again
            // even if the backup throws.
            manager.ToggleSchedulerServiceState();
            try
            {
                // NotRequired skips verifying the backup; the reason and the exception go into the
                // failure message.
                Assert.True(manager.StartBackup(VerifyBackupOptions.NotRequired, out reason, out prerequisites, out primary, out secondary, out error), reason + " " + error);
            }
            finally
            {
                manager.ToggleSchedulerServiceState();
            }
            // primary reports that the backup reached the primary path.
            Assert.True(primary);
            // The zipped backup file, and its history as the main program's backup check reads it.
            Assert.True(File.Exists(Path.Combine(manager.PrimaryBackupPath, "POSFullBackup_" + MyStoreInfo.Get().CUID + ".zip")));
            // The main program's backup check reads the history; the last full backup must have
            // ended within the last five minutes.
            IXLEDEX.SQLDBManager.Backup backupCheck = new IXLEDEX.SQLDBManager.Backup();
            backupCheck.Refresh();
            Assert.True(backupCheck.LastFullBackupEndTime > DateTime.Now.AddMinutes(-5));
        }

        [Fact]
        public void SchedulerServiceFiresItsDataSyncJob()
        {
            // The Windows event log that the service's jobs write to: Mono keeps it in files there.
            string logPath = AppContext.ApplicationLogPath, logFileName = AppContext.ApplicationLogFileName, applicationName = AppContext.ApplicationName;
            // A unique temp directory per run, deleted in finally.
            string eventLog = Path.Combine(Path.GetTempPath(), "npos-tests-eventlog-" + Guid.NewGuid().ToString("N"));
            // Set before any EventLog is used, so the service's entries and the check below use
            // the same file store.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + eventLog);
            VeldeBex.Scheduler.VeldeBexcheduler service = new VeldeBex.Scheduler.VeldeBexcheduler();
            try
            {
                // As the service's start does; its timer's first database check comes at once here.
                typeof(ServiceBase).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, new object[] { new string[0] });
                // The timer handler is called directly with a null sender and null arguments, so
                // the first database check does not wait for the timer.
                typeof(VeldeBex.Scheduler.VeldeBexcheduler).GetMethod("_ticker_Elapsed", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, new object[] { null, null });

                bool fired = false;
                // Polls up to 40 × 250 ms, about ten seconds, and stops at the first completion
                // entry.
                for (int i = 0; i < 40 && !fired; i++)
                {
                    Thread.Sleep(250);
                    // A new EventLog on each pass reads the entries written since the last one.
                    fired = new EventLog("Application").Entries.Cast<EventLogEntry>().Any(entry => entry.Message.StartsWith("Data Sync job completed at"));
                }
                Assert.True(fired);
            }
            finally
            {
                // The service's work is stopped before the variable and directory are removed.
                typeof(VeldeBex.Scheduler.VeldeBexcheduler).GetMethod("StopService", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, null);
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
                if (Directory.Exists(eventLog))
                    Directory.Delete(eventLog, true);
                AppContext.ApplicationLogPath = logPath;
                AppContext.ApplicationLogFileName = logFileName;
                AppContext.ApplicationName = applicationName;
            }
        }

        [Fact]
        public void SchedulerFiresThroughoutAWeeklyMinuteWindow()
        {
            string logPath = AppContext.ApplicationLogPath, logFileName = AppContext.ApplicationLogFileName, applicationName = AppContext.ApplicationName;
            VeldeBex.Scheduler.VeldeBexcheduler service = new VeldeBex.Scheduler.VeldeBexcheduler();
            try
            {
                // Mondays from 09:00 to 11:30, every 10 minutes: after 10:39 on a Monday it fires at 10:40.
                DateTime monday = new DateTime(2027, 1, 4, 10, 39, 0);
                // GetCronString yields one or more cron expressions, and the earliest time after
                // the start across all of them is the next firing. With slots every 10 minutes
                // from 09:00 (…10:30, 10:40…) to 11:30, the first after 10:39 is 10:40. UTC keeps
                // any local offset out of the times.
                DateTime next = service.GetCronString("RECURRING|WEEKLY|1|MON|DAILYRECURRING||10|MINUTE|09:00|11:30|15/12/2026|NOEND|")
                    .Select(cron => new Quartz.CronExpression(cron) { TimeZone = TimeZoneInfo.Utc }.GetTimeAfter(monday).Value).Min();
                Assert.Equal(new DateTime(2027, 1, 4, 10, 40, 0), next);
            }
            finally
            {
                // Disposed so the service's resources do not outlive the test.
                service.Dispose();
                AppContext.ApplicationLogPath = logPath;
                AppContext.ApplicationLogFileName = logFileName;
                AppContext.ApplicationName = applicationName;
            }
        }

        [Fact]
        public void SchedulerTakesAOnceADayScheduleWithoutAnInterval()
        {
            // Mondays at 07:30: the schedule leaves its interval (field 6) empty.
            object[] arguments = { "RECURRING|WEEKLY|1|MON|DAILYONCE|07:30|||||15/12/2026|NOEND|", null };
            // The method is static and private; the null in the array fills its second parameter.
            // An empty interval field must give 0 rather than an error.
            Assert.Equal(0, typeof(VeldeBex.Scheduler.VeldeBexcheduler).GetMethod("GetIntervalTime", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, arguments));
        }

        [Fact]
        public void CustomTypeRegistrarAddsTwoTypesAndListsThem()
        {
            // The registrar's start checks its database through the Oracle client, which hands
            // this machine's data source on to PostgreSQL.
            Assert.True((bool)Type.GetType("CustomTypeRegistrar.Program, CustomTypeRegistrar").GetMethod("IsDBAccessible", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null));

            // On this store's SQL Server database the registrar's SQL data access adds and lists.
            CustomTypeRegistrar.DAL.SQL.CustomTypeDataAccess dataAccess = new CustomTypeRegistrar.DAL.SQL.CustomTypeDataAccess();
            // A random category keeps other rows out of the listing, so it holds just these two.
            string category = "Test " + Guid.NewGuid().ToString("N").Substring(0, 8);
            dataAccess.InsertCustomType("Store A", category, "VeldeBex.Core.IReportDataService", "VeldeBex", "A.Service", "A", "A", "TRANSIENT", 0, 0, "SideProgramsTests", "");
            dataAccess.InsertCustomType("Store B", category, "VeldeBex.Core.IReportDataService", "VeldeBex", "B.Service", "B", "B", "TRANSIENT", 0, 0, "SideProgramsTests", "");
            // Listed before the assertion, so finally deletes exactly these rows even when the
            // check fails.
            DataTable listed = dataAccess.GetType(category).Tables[0];
            try
            {
                // Sorted by name, so the order in which the rows are returned does not matter.
                Assert.Equal(new[] { "Store A", "Store B" }, listed.Rows.Cast<DataRow>().Select(row => row["CustomerName"].ToString()).OrderBy(name => name));
            }
            finally
            {
                foreach (DataRow row in listed.Rows)
                    dataAccess.DeleteCustomType(Convert.ToInt32(row["Id"]));
            }
        }

        [Fact]
        public void LogManagerListsTheLogTheSchedulerWrote()
        {
            string logPath = AppContext.ApplicationLogPath, logFileName = AppContext.ApplicationLogFileName, applicationName = AppContext.ApplicationName;
            LogManager.LogFileManager logManager = new LogManager.LogFileManager();
            try
            {
                // The scheduler service writes its log as it is made.
                new VeldeBex.Scheduler.VeldeBexcheduler().Dispose();
                // The form is shown and its pending messages run before its private members are
                // used.
                logManager.Show();
                System.Windows.Forms.Application.DoEvents();
                // The folder the log manager's tree shows under its log root.
                string root = (string)typeof(LogManager.LogFileManager).GetField("_tordarixLogRootFolderPath", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(logManager);
                // Fills the file list for the scheduler's folder with the *.log pattern, as
                // choosing that folder in the tree would.
                typeof(LogManager.LogFileManager).GetMethod("PrepareLogFileLists", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(logManager, new object[] { Path.Combine(root, "TORDARIXSchedulerService"), "*.log" });
                DataTable listed = (DataTable)typeof(LogManager.LogFileManager).GetField("_logFilesStructure", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(logManager);
                // The scheduler's log is named by today's date in yyyyMMdd form.
                Assert.Contains(listed.Rows.Cast<DataRow>(), row => row["FileName"].ToString() == "TORDARIXSchedulerService_" + DateTime.Today.ToString("yyyyMMdd") + ".log");
            }
            finally
            {
                // Closed in finally, so the form does not stay open after a failure.
                logManager.Close();
                AppContext.ApplicationLogPath = logPath;
                AppContext.ApplicationLogFileName = logFileName;
                AppContext.ApplicationName = applicationName;
            }
        }

        [Fact]
        public void WebDBStatusUpdaterChangesARowsStatus()
        {
            // A data exchange row as the sync leaves it in the web database (served by the
            // program's database here): uploaded, its signature the hash of 10 and its DxsendId.
            VeldeBex.Core.DataAccessBaseSQL database = new VeldeBex.Core.DataAccessBaseSQL();
            // The insert and SELECT MAX(Id) run as one batch, returning the new row's id; the
            // signature hashes '10' followed by the DXSendId 4711.
            int id = Convert.ToInt32(database.GetDataSet("INSERT INTO DataExchange (DXSendId, SenderCUID, ReceiverCUID, Signature, CreatedOn) VALUES (4711, 'ST000001', 'HO000001', HASHBYTES('MD5', '104711'), GETDATE()); SELECT MAX(Id) FROM DataExchange").Tables[0].Rows[0][0]);
            WebDBStatusUpdater.GIN11WEBDataSetTableAdapters.v_DataExchangeTableAdapter adapter = new WebDBStatusUpdater.GIN11WEBDataSetTableAdapters.v_DataExchangeTableAdapter();
            // Pointed at the program's database before the adapter's first query.
            adapter.Connection.ConnectionString = AppContext.ConnectionString;
            // The adapter's view shows the new row as UPLOADED.
            Assert.Equal("UPLOADED", adapter.GetDataById(id).Rows[0]["StatusDisplay"]);

            // "Manage Status" opens its dialog on the row; the user picks RESEND PENDING.
            WebDBStatusUpdater.SignatureDecoder dialog = new WebDBStatusUpdater.SignatureDecoder(adapter, (WebDBStatusUpdater.GIN11WEBDataSet.v_DataExchangeRow)adapter.GetDataById(id).Rows[0]);
            try
            {
                dialog.Show();
                // Found by name anywhere in the dialog's control tree.
                System.Windows.Forms.ComboBox status = (System.Windows.Forms.ComboBox)dialog.Controls.Find("cmbStatus", true)[0];
                status.SelectedIndex = status.FindStringExact("RESEND PENDING");
                ((System.Windows.Forms.Button)dialog.Controls.Find("btnChangeStatus", true)[0]).PerformClick();
            }
            finally
            {
                // Closed even if the status change throws.
                dialog.Close();
            }
            // Read back before the cleanup delete, so the assertions check what the dialog saved.
            DataRow row = adapter.GetDataById(id).Rows[0];
            System.Data.Common.DbCommand delete = database.POSDB.GetSqlStringCommand("DELETE FROM DataExchange WHERE Id = @Id");
            database.POSDB.AddInParameter(delete, "Id", DbType.Int32, id);
            database.POSDB.ExecuteNonQuery(delete);
            Assert.Equal("RESEND PENDING", row["StatusDisplay"]);
            // RESEND PENDING is stored as status code 40.
            Assert.Equal(40, Convert.ToInt32(row["Status"]));
        }

        [Fact]
        public void DataExchangeLogViewOpensForAReceivedPackage()
        {
            // A package received in a session whose log row names its file, as Synchronize Now's
            // session records it.
            TestData.LogInAsAdmin();
            // A random session id in the range 100000–899999 names both the log file and the rows.
            int session = new Random().Next(100000, 900000);
            string logFile = Path.Combine(Path.GetTempPath(), "DX_" + session + "_M.log");
            // The text the log dialog must show for this session.
            File.WriteAllText(logFile, "Receiver: Data receiving completed.");
            TestData.Execute("INSERT INTO DXSessionLog (Id, StartTime, EndTime, RunMode, LogFile) VALUES (@session, GETDATE(), GETDATE(), 'M', @logFile)", "@session", session, "@logFile", logFile);
            // WebDxId and the receive session id are both the session number, so the grid row can
            // be found by it.
            TestData.Execute("INSERT INTO DXReceive (SenderCUID, WebDxId, DxReceiveSessionId, DxEvents, CreatedOn) VALUES ('HO000001', @session, @session, 'ITEMCHANGE', GETDATE())", "@session", session);
            TestData.Execute("INSERT INTO DXReceiveData (DXReceiveId, FileData) SELECT Id, NULL FROM DXReceive WHERE WebDxId = @session", "@session", session);
            string shown = null;
            try
            {
                ViewPart page = Views.Show("DataExchange");
                C1FlexGrid grid = Views.Find<C1FlexGrid>(page, "flexReceiveDataExchange");
                // Selects the row whose WebDxId matches the session, searching from the first data
                // row; the button acts on the selected row.
                grid.Row = grid.FindRow(session.ToString(), grid.Rows.Fixed, grid.Cols["WebDxId"].Index, false, true, false);
                // The log dialog's text is captured while the dialog is open.
                Dialogs.HandleWhile(() => Views.Press(page, "btnShowReceiveLogs"), dialog => shown = Views.Find<TextBox>(dialog, "txtLog").Text);
            }
            finally
            {
                // Cleanup runs before the assertion, so rows and file go even when the dialog
                // failed.
                TestData.Execute("DELETE FROM DXReceive WHERE WebDxId = @session", "@session", session);
                TestData.Execute("DELETE FROM DXSessionLog WHERE Id = @session", "@session", session);
                File.Delete(logFile);
            }
            Assert.Equal("Receiver: Data receiving completed.", shown);
        }

        [Fact]
        public void SynchronizeNowRunsASessionToItsEnd()
        {
            // The parent's web database is this machine's, as the settings file points it.
            TestData.LogInAsAdmin();
            ViewPart page = Views.Show("DataExchange");
            string status = null;
            // The sync dialog's status text is captured while the dialog is open.
            Dialogs.HandleWhile(() => Views.Press(page, "btnSync"), dialog => status = Views.Find<TextBox>(dialog, "txtStatus").Text);

            // The latest manual ('M') session is taken as the one this press started.
            int session = Convert.ToInt32(TestData.Read("SELECT MAX(Id) FROM DXSessionLog WHERE RunMode = 'M'"));
            Assert.Contains("Data exchange session " + session + " closed.", status);
            Assert.Contains("Synchronization complete.", status);
            // A DateTime EndTime rather than a database null shows that the session ended.
            Assert.IsType<DateTime>(TestData.Read("SELECT EndTime FROM DXSessionLog WHERE Id = @session", "@session", session));
        }
    }
}
