using System;
using System.IO;
using System.ServiceProcess;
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
    }
}
