/*
 * Restores a backup file into a new database on a SQL Server instance through SMO, and reads or
 * verifies backup files without restoring them. The constructor builds the shared ServerConnection
 * and Server, and every public method sends exceptions to the "BLLPolicy" exception policy.
 * RestoreDB refuses to overwrite an existing database. It places each file from the backup under
 * the server's master data and log directories, named after the new database, and relays percent
 * progress through PercentEventHandler to the Progress event. ReadBackupFiles, ReadMediaHeader and
 * VerifyBackup each set up a Restore on the file and return SMO's result. When an error is
 * swallowed, they return null or false.
 */
using System;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using System.Data;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Core;

namespace VeldeBex.SQLDBManager
{
    public class RestoreManager
    {
        string dbServer;
        string dbUser;
        string dbPassword;

        ServerConnection conn;
        /// <summary>
        /// Server object built once in the constructor and used by every method.
        /// </summary>
        Server POSLiteSQLServer;

        public RestoreManager(string serverInstance, string userName, string password)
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

        /// <summary>
        /// Raised from PercentEventHandler while SqlRestore runs.
        /// </summary>
        public event ProgressEventHandler Progress;

        public void RestoreDB(string databaseName, string backupPath)
        {
            try
            {
                // Restoring only into a new name means the ReplaceDatabase flag below never
                // overwrites a database that already exists under this name.
                if (POSLiteSQLServer.Databases.Contains(databaseName))
                    throw new BLLException("Specified database already exists. Please enter a different database name.");

                Restore res;
                // This Database object only holds the name and is not created on the server by
                // itself.
                Database db = new Database();
                db.Name = databaseName;
                res = new Restore();
                res.Action = RestoreActionType.Database;
                res.Database = db.Name;
                BackupDeviceItem bdItem = new BackupDeviceItem(backupPath, DeviceType.File);
                res.Devices.Add(bdItem);
                res.PercentCompleteNotification = 1;
                // Lets a backup taken from a database with another name be restored under
                // databaseName.
                res.ReplaceDatabase = true;

                // New files go beside the master database's files, so databaseName "Shop" gives
                // Shop.mdf and Shop.ldf.
                string mdfPath = Path.Combine(POSLiteSQLServer.Information.MasterDBPath, databaseName + ".mdf");
                string ldfPath = Path.Combine(POSLiteSQLServer.Information.MasterDBLogPath, databaseName + ".ldf");

                // One row per logical file in the backup; the Type column tells data ("D") from
                // log ("L") files, and rows of any other type get no relocation.
                DataTable dt = res.ReadFileList(POSLiteSQLServer);
                int dataIndex = 0;
                int logIndex = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    // The first data file goes to the mdf path and the first log file to the ldf
                    // path; any further files get a numbered name so that no two share a path.
                    if (dr["Type"].ToString() == "D")
                    {
                        // For example, three data files become Shop.mdf, Shop_1.ndf and
                        // Shop_2.ndf.
                        string dataPath = dataIndex == 0 ? mdfPath : Path.Combine(POSLiteSQLServer.Information.MasterDBPath, databaseName + "_" + dataIndex + ".ndf");
                        dataIndex++;
                        res.RelocateFiles.Add(new RelocateFile(dr["LogicalName"].ToString(), dataPath));
                    }
                    if (dr["Type"].ToString() == "L")
                    {
                        string logPath = logIndex == 0 ? ldfPath : Path.Combine(POSLiteSQLServer.Information.MasterDBLogPath, databaseName + "_" + logIndex + ".ldf");
                        logIndex++;
                        res.RelocateFiles.Add(new RelocateFile(dr["LogicalName"].ToString(), logPath));
                    }
                }

                res.UnloadTapeAfter = true;
                // Subscribed before SqlRestore, which runs synchronously, so Progress fires during
                // that call.
                res.PercentComplete += new PercentCompleteEventHandler(PercentEventHandler);
                res.SqlRestore(POSLiteSQLServer);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "BLLPolicy");
                if (rethrow) throw;
            }
        }

        public DataTable ReadBackupFiles(string backupPath)
        {
            try
            {
                if (!File.Exists(backupPath)) throw new BLLException("Specified backup file not found.");

                Restore res;
                res = new Restore();
                res.Action = RestoreActionType.Database;
                // Only reads the backup, so the database name set here is never created.
                res.Database = "Temp";
                BackupDeviceItem bdItem = new BackupDeviceItem(backupPath, DeviceType.File);
                res.Devices.Add(bdItem);
                // Returns the backup's file list, with one row for each data or log file it
                // contains.
                return res.ReadFileList(POSLiteSQLServer);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "BLLPolicy");
                if (rethrow) throw;
            }
            // Reached only when the policy swallows the exception.
            return null;
        }

        public DataTable ReadMediaHeader(string backupPath)
        {
            try
            {
                if (!File.Exists(backupPath)) throw new BLLException("Specified backup file not found.");

                Restore res;
                res = new Restore();
                res.Action = RestoreActionType.Database;
                res.Database = "Temp";
                BackupDeviceItem bdItem = new BackupDeviceItem(backupPath, DeviceType.File);
                res.Devices.Add(bdItem);
                // Returns the media header table describing the backup media in the file.
                return res.ReadMediaHeader(POSLiteSQLServer);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "BLLPolicy");
                if (rethrow) throw;
            }
            // Reached only when the policy swallows the exception.
            return null;
        }

        public bool VerifyBackup(string backupPath)
        {
            try
            {
                if (!File.Exists(backupPath)) throw new BLLException("Specified backup file not found.");

                Restore res;
                res = new Restore();
                res.Action = RestoreActionType.Database;
                res.Database = "Temp";
                BackupDeviceItem bdItem = new BackupDeviceItem(backupPath, DeviceType.File);
                res.Devices.Add(bdItem);
                string commandResult;
                // The backup in the given file is verified; the failure text in
                // commandResult is discarded, so callers receive only true or false.
                return res.SqlVerify(POSLiteSQLServer, out commandResult);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "BLLPolicy");
                if (rethrow) throw;
            }
            // Reached only when the policy swallows the exception, so the caller cannot tell an
            // error from a failed verification.
            return false;
        }

        #region Private helper methods

        /// <summary>
        /// Forwards SMO's percent and error to Progress, doing nothing when no one has subscribed.
        /// </summary>
        private void PercentEventHandler(object sender, PercentCompleteEventArgs e)
        {
            if (Progress != null)
                Progress(this, new ProgressEventArgs(e.Percent, e.Error));
        }

        #endregion

        /// <summary>
        /// A separate nested type from BackupManager.BackupMethod, so values of the two do not
        /// convert implicitly.
        /// </summary>
        public enum BackupMethod
        {
            Full,
            Differential
        }

        /// <summary>
        /// A separate nested delegate type from BackupManager's; a method with this signature can
        /// still subscribe to both events.
        /// </summary>
        public delegate void ProgressEventHandler(object sender, ProgressEventArgs a);
    }
}
