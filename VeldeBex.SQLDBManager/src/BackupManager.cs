/*
 * Takes a full or differential backup of a SQL Server database into a file through SMO, optionally
 * verifies it, and relays progress to subscribers. The constructor builds the ServerConnection and
 * Server used by every later call. BackupDB checks the option combination, configures and runs a
 * Backup, then, if asked, verifies the newest backup set in the file with a Restore. SMO percent
 * notifications pass through PercentEventHandler to the Progress event. Exceptions in the
 * constructor and in BackupDB go to the "BLLPolicy" exception policy, and if it does not ask for a
 * rethrow, the call returns normally.
 */
using System;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Core;

namespace VeldeBex.SQLDBManager
{
    public class BackupManager
    {
        string dbServer;
        string dbUser;
        string dbPassword;

        ServerConnection conn;
        /// <summary>
        /// Server object built once in the constructor; both the backup and the verification step
        /// run against it.
        /// </summary>
        Server POSLiteSQLServer;

        public event ProgressEventHandler Progress;

        public BackupManager(string serverInstance, string userName, string password)
        {
            try
            {
                dbServer = serverInstance;
                dbUser = userName;
                dbPassword = password;

                conn = new ServerConnection(dbServer, dbUser, dbPassword);
                POSLiteSQLServer = new Server(conn);
            }
            catch (Exception ex)
            {
                // If the policy does not rethrow, construction completes with only the fields set
                // before the failure.
                bool rethrow = ExceptionPolicy.HandleException(ex, "BLLPolicy");
                if (rethrow) throw;
            }
        }

        public void BackupDB(string databaseName, string backupPath, BackupMethod method, bool copyOnly, bool truncateLog, bool verifyBackup)
        {
            try
            {
                // Differential with copyOnly is rejected, and so is copyOnly with truncateLog; for
                // example Differential plus copyOnly=true throws here, and the exception then goes
                // through BLLPolicy like any other.
                if (method == BackupMethod.Differential & copyOnly)
                    throw new BLLException("Cannot create a CopyOnly backup, when Differential method is specified.");

                if (copyOnly & truncateLog) 
                    throw new BLLException("Cannot truncate log while creating a CopyOnly backup.");

                // Checked before the indexer below so that an unknown name gives this message.
                if (!POSLiteSQLServer.Databases.Contains(databaseName)) 
                    throw new BLLException("Specified database does not exist.");

                Database db = POSLiteSQLServer.Databases[databaseName];
                Backup bkup = new Backup();
                bkup.Action = BackupActionType.Database;
                // In SMO, Incremental=true makes this a differential backup.
                bkup.Incremental = (method == BackupMethod.Differential);
                bkup.CopyOnly = copyOnly;
                bkup.BackupSetDescription = "Full backup of " + db.Name;
                bkup.BackupSetName = "POS Lite Backup";
                bkup.Database = db.Name;
                BackupDeviceItem bdItem = new BackupDeviceItem(backupPath, DeviceType.File);
                bkup.Devices.Add(bdItem);

                if (truncateLog)
                    bkup.LogTruncation = BackupTruncateLogType.Truncate;
                else
                    bkup.LogTruncation = BackupTruncateLogType.NoTruncate;

                // Starts the media afresh, so existing backup sets in the file are overwritten and
                // the file holds only this backup.
                bkup.Initialize = true;
                bkup.MediaName = "POS Lite Backup";
                bkup.MediaDescription = "POS Lite File Backup";
                // Asks SMO for a notification at every 1 percent of progress.
                bkup.PercentCompleteNotification = 1;
                // Retention days come from the server's configured media retention run value.
                bkup.RetainDays = db.Parent.Configuration.MediaRetention.RunValue;
                bkup.SkipTapeHeader = true;
                bkup.UnloadTapeAfter = true;
                // Subscribed before SqlBackup, which runs synchronously, so Progress fires during
                // that call.
                bkup.PercentComplete += new PercentCompleteEventHandler(PercentEventHandler);
                bkup.SqlBackup(POSLiteSQLServer); // Start backup

                if (verifyBackup)
                {
                    string commandResult;
                    bool verifyResult;
                    Restore res = new Restore();
                    res.Database = databaseName;
                    res.Devices.AddDevice(backupPath, DeviceType.File);
                    // Verifies the latest backup set on the file; on false, the server's message
                    // text is put into the exception below.
                    verifyResult = res.SqlVerifyLatest(POSLiteSQLServer, SqlVerifyAction.Verify, out commandResult);
                    if (!verifyResult)
                    {
                        throw new BLLException("Backup verification failed. " + Environment.NewLine + commandResult);
                    }
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "BLLPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Forwards SMO's percent and error to Progress, doing nothing when no one has subscribed.
        /// </summary>
        private void PercentEventHandler(object sender, PercentCompleteEventArgs e)
        {
            if (Progress != null)
                Progress(this, new ProgressEventArgs(e.Percent, e.Error));
        }

        public enum BackupMethod
        {
            Full,
            Differential
        }

        public delegate void ProgressEventHandler(object sender, ProgressEventArgs a);
    }
}
