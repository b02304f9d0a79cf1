using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using DBBackup.Business;
using NPOS.Types.MyStore;
using VeldeBex.Types;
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
            TypeRegistrar.RegisterTypesFromDatabase("NPOS");
        }

        [Fact]
        public void DBBackupsManagerTakesAFullBackupWithItsHistory()
        {
            BackupManager manager = new BackupManager();
            Assert.True(manager.IsSchedulerServiceInstalled());
            string reason;
            bool prerequisites, primary, secondary;
            Exception error;
            // As the backup screen's user does: the scheduler service is stopped for the backup
            // (the manager refuses while it runs) and started again after it.
            Assert.True(manager.IsSchedulerServiceRunning(out reason));
            manager.ToggleSchedulerServiceState();
            try
            {
                Assert.True(manager.StartBackup(VerifyBackupOptions.NotRequired, out reason, out prerequisites, out primary, out secondary, out error), reason + " " + error);
            }
            finally
            {
                manager.ToggleSchedulerServiceState();
            }
            Assert.True(primary);
            // The zipped backup file, and its history as the main program's backup check reads it.
            Assert.True(File.Exists(Path.Combine(manager.PrimaryBackupPath, "POSFullBackup_" + MyStoreInfo.Get().CUID + ".zip")));
            IXLEDEX.SQLDBManager.Backup backupCheck = new IXLEDEX.SQLDBManager.Backup();
            backupCheck.Refresh();
            Assert.True(backupCheck.LastFullBackupEndTime > DateTime.Now.AddMinutes(-5));
        }

        [Fact]
        public void SchedulerServiceFiresItsDataSyncJob()
        {
            // The Windows event log that the service's jobs write to: Mono keeps it in files there.
            string eventLog = Path.Combine(Path.GetTempPath(), "npos-tests-eventlog-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + eventLog);
            VeldeBex.Scheduler.VeldeBexcheduler service = new VeldeBex.Scheduler.VeldeBexcheduler();
            try
            {
                // As the service's start does; its timer's first database check comes at once here.
                typeof(ServiceBase).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, new object[] { new string[0] });
                typeof(VeldeBex.Scheduler.VeldeBexcheduler).GetMethod("_ticker_Elapsed", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, new object[] { null, null });

                bool fired = false;
                for (int i = 0; i < 40 && !fired; i++)
                {
                    Thread.Sleep(250);
                    fired = new EventLog("Application").Entries.Cast<EventLogEntry>().Any(entry => entry.Message.StartsWith("Data Sync job completed at"));
                }
                Assert.True(fired);
            }
            finally
            {
                typeof(VeldeBex.Scheduler.VeldeBexcheduler).GetMethod("StopService", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, null);
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
                if (Directory.Exists(eventLog))
                    Directory.Delete(eventLog, true);
            }
        }
    }
}
