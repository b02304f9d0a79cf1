/*
 * Decides whether work may continue on the SQL Server database, based on its backup state.
 * IsCorrectBackupFound reads the newest full backup time from msdb and compares its age in whole
 * days with a day limit stored in MDMasterpolicy. When the code runs on the server machine or from
 * a network path, it also hands that date to IsCorrectFullBackupFileFound to confirm the backup
 * zip files on disk. The file check builds file names from the store CUID read by GetStoreCUID,
 * and may take its folder from the PrimaryBackupPath app setting. Each path that returns false
 * first sets the out message, and IsCorrectBackupFound logs it.
 */
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Resources;

namespace Common.DataSync.Business
{
    /// <summary>
    /// Summary description for NPOSDBBackupChecker
    /// </summary>
    public static class NPOSDBBackupChecker
    {
        /// <summary>
        /// Checks whether the current backup is correct, 
        /// if not user would not be able to work with the database.
        /// </summary>
        public static bool IsCorrectBackupFound(out string errReason)
        {
            // The out value stays empty on success; callers should read it as a reason only when
            // false is returned.
            errReason = string.Empty;

            // One connection string serves both the connection and the builder, whose
            // InitialCatalog names the database to look up in the backup history.
            SqlConnection conn = new SqlConnection(VeldeBex.AppContext.ConnectionString);
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(VeldeBex.AppContext.ConnectionString);

            try
            {
                // The connection is opened inside the try, so a failure to connect is caught below
                // and reported as the reason; the finally closes the connection on every exit.
                conn.Open();

                // Type 'D' rows in msdb.dbo.backupset are full database backups. Top 1 ordered by
                // finish date descending yields the newest one, or no row at all if this database
                // was never fully backed up.
                SqlCommand cmd = new SqlCommand(@"select top 1 backup_finish_date from msdb.dbo.backupset where type = 'D' and database_name = @databaseName order by backup_finish_date DESC", conn);
                cmd.Parameters.AddWithValue("@databaseName", sqlBuilder.InitialCatalog);
                object obj = cmd.ExecuteScalar();
                // ExecuteScalar returns null when no row matches, which becomes an empty DateTime?
                // and leads to the first-run message below.
                DateTime? lastFullBackupDate = (obj == null ? null : obj.ToNullableDateTime());
                if (!lastFullBackupDate.HasValue)
                {
                    errReason = @"The system could not determine when the last FULL backup was taken. It can happen when you are running the system for the first time.

It is risky to continue working without a proper and valid backup. You have to take a full backup now before you can work with the system.

Please Go to System -> Database in Administration section (from Server machine) to perform a full backup.";
                    VeldeBex.Logger.LogToFile(errReason);
                    return false;
                }

                // The age check measures from the application's current date, not the database
                // server's clock.
                DateTime cDate = VeldeBex.AppContext.CurrentDate;

                SqlCommand cmd2 = new SqlCommand("select value from MDMasterpolicy where SYS_PolicySettingCode = 'FullBackupThreshold'", conn);
                // The threshold is a number of days held as a policy setting value.
                int fullBackupThreshold = cmd2.ExecuteScalar().ToInt();

                // TimeSpan.Days counts whole days and drops the remainder. Example: with a
                // threshold of 7, a backup 7 days 20 hours old gives Days = 7 and passes, while
                // one 8 days old gives 8 and fails.
                if ((cDate - lastFullBackupDate.Value).Days > fullBackupThreshold)
                {
                    errReason = String.Format(@"Full backup of the current database has not been done for '{0}' days. 
As per policy, full backup should be performed atleast once within every '{1}' days. 

Go to System -> Database in Administration section (from Server machine) to perform a full backup.", (cDate - lastFullBackupDate.Value).Days, fullBackupThreshold);
                    VeldeBex.Logger.LogToFile(errReason);
                    return false;
                }

                // we need to check for backup file only if we are running from server machine
                IServerMachineDetectionService detectionService = VeldeBex.Unity.Instance.Resolve<IServerMachineDetectionService>();
                // The file check runs on the server machine, and also when the application itself
                // runs from a network location. Only a client running from a local path skips it
                // and is accepted on the database checks alone.
                if (!detectionService.IsServerMachine() && !IsRunningFromNetwork(VeldeBex.AppContext.ApplicationPath))
                {
                    return true;
                }

                string strErrorMessage = string.Empty;
                // lastFullBackupDate is known to have a value here, and the file check relies on
                // that when it reads .Value.
                if (!IsCorrectFullBackupFileFound(lastFullBackupDate, out strErrorMessage))
                {
                    VeldeBex.Logger.LogToFile(strErrorMessage);
                    errReason = strErrorMessage;
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                // Any exception from the queries, the service resolution or the file check becomes
                // the reason text and makes the result false.
                errReason = e.Message;
                VeldeBex.Logger.LogToFile(errReason);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Confirms that the full backup zip exists and is not older, by calendar date, than the
        /// database's newest full backup. The folder is the PrimaryBackupPath setting when present,
        /// otherwise the Backup folder under the application path. lastBackupDate must have a
        /// value.
        /// </summary>
        static bool IsCorrectFullBackupFileFound(DateTime? lastBackupDate, out string failureMessage)
        {
            failureMessage = string.Empty;
            string prmBackupFolder = "";
            string psprimarybackuppath = "";
            string psDiffPrimarybackuppath = "";
            // The key is tested first, so an absent setting leaves the folder empty and selects
            // the default location.
            if (VeldeBex.AppContext.AppSettings.Settings.AllKeys.Contains<string>("PrimaryBackupPath"))
                prmBackupFolder = VeldeBex.AppContext.AppSettings.Settings["PrimaryBackupPath"].Value;

            // check if the primary backup path is OK
            if (!string.IsNullOrEmpty(prmBackupFolder))
            {
                // The setting must end in a backslash: 'D:\Backups\' passes, while 'D:\Backups' is
                // rejected before any other test.
                if (!prmBackupFolder.EndsWith("\\"))
                {
                    failureMessage = "You have specified alternate backup path in VeldeBex.config file. Alternate backup path must end with a '\\' character";
                    return false;
                }

                if (!System.IO.Directory.Exists(prmBackupFolder))
                {
                    failureMessage = "You have specified alternate backup path in VeldeBex.config file. Alternate backup path does not exist";
                    return false;
                }

                // check whether we are pointing to a local drive
                DriveInfo[] dInfos = DriveInfo.GetDrives();
                // Finds the drive whose Name equals the folder's root. For example, folder
                // 'E:\Bak\' has root 'E:\', the same text as that drive's Name, and the folder is
                // rejected if that drive is a mapped network drive.
                foreach (DriveInfo info in dInfos)
                {
                    if (info.Name == Path.GetPathRoot(prmBackupFolder))
                    {
                        if (info.DriveType == DriveType.Network)
                        {
                            string errMsg = string.Format(@"The alternate backup path '{0}' specified in the configuration file points to a network path. Alternate backup path can only point to local drives.", prmBackupFolder);
                            failureMessage = errMsg;
                            return false;
                        }
                    }
                }
            }

            // Both file names carry the store CUID. With CUID 'S1', the default full backup is the
            // application path plus Backup\POSFullBackup_S1.zip. GetStoreCUID queries the database
            // on every call, so either branch makes two queries.
            if (string.IsNullOrEmpty(prmBackupFolder))
            {
                // set default backup file name
                psprimarybackuppath = Path.Combine(VeldeBex.AppContext.ApplicationPath, @"Backup\POSFullBackup_" + GetStoreCUID() + ".zip");
                psDiffPrimarybackuppath = Path.Combine(VeldeBex.AppContext.ApplicationPath, @"Backup\POSDiffBackup_" + GetStoreCUID() + ".zip");
            }
            else
            {
                // user has specified backup path in veldebex.config file
                psprimarybackuppath = Path.Combine(prmBackupFolder, @"POSFullBackup_" + GetStoreCUID() + ".zip");
                psDiffPrimarybackuppath = Path.Combine(prmBackupFolder, @"POSDiffBackup_" + GetStoreCUID() + ".zip");
            }

            // The chosen full backup path is logged before testing it, so a missing-file failure
            // can be traced to the exact location searched.
            VeldeBex.Logger.LogToFile("Full Backup File Path : " + psprimarybackuppath);

            if (File.Exists(psprimarybackuppath))
            {
                VeldeBex.Logger.LogToFile("Full Backup File exists, going to check the last modification date.");
                // check last-mod date of the file, to see whether the file is more-or-less in sync with the db records
                System.DateTime lastModDate = File.GetLastWriteTime(psprimarybackuppath);
                // the time of the file is unlikely to match with the time in db, so we only check the date
                if (lastModDate.Date < lastBackupDate.Value.Date)
                {
                    // out of date
                    failureMessage = string.Format(@"According to the information from the database, the last full backup date is '{0}' but the backup file date (Last Modification Date) in primary backup path is '{1}'. They seem to be inconsistent and it appears that the backup file is out of date or obsolete. It is risky to accept the backup file as valid and you should take a FULL backup immediately.

Please go to System -> Database in Administration section to perform a full backup.", lastBackupDate.Value.Date, lastModDate.Date);
                    return false;
                }

                if (File.Exists(psDiffPrimarybackuppath))
                {
                }
                else
                {
                    failureMessage = string.Format(@"According to the information from the database, the last full backup date is '{0}' but the differential backup file generated at the same timewas not found in the primary backup path. It appears that the differential backup file is missing. It is risky to continue without a backup and you should take a FULL backup immediately.

Please go to System -> Database in Administration section to perform a full backup.", lastBackupDate.Value.Date);
                }
            }
            else
            {
                // A missing full backup file fails on its own, whatever the state of the
                // differential file.
                failureMessage = string.Format(@"According to the information from the database, the last full backup date is '{0}' but the backup file was not found in the primary backup path. It appears that the backup file is missing. It is risky to continue without a backup and you should take a FULL backup immediately.

Please go to System -> Database in Administration section to perform a full backup.", lastBackupDate.Value.Date);
                return false;
            }

            return true;
        }



        /// <summary>
        /// Reports whether a path lives on the network. A UNC root such as '\\server\share' counts
        /// at once; otherwise the drive type of the root is checked, so a mapped network drive also
        /// counts.
        /// </summary>
        static bool IsRunningFromNetwork(string path)
        {
            string pathRoot = Path.GetPathRoot(path);
            if (pathRoot.StartsWith(@"\\"))
                return true;
            else
            {
                DriveInfo dInfo = new DriveInfo(pathRoot);
                if (dInfo.DriveType == DriveType.Network)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Reads the store's CUID from the first row of the Store table. ISNULL turns a NULL column
        /// into an empty string, and an empty result set also gives an empty string, which would
        /// make the file names end in '_.zip'.
        /// </summary>
        static string GetStoreCUID()
        {
            string cuid = string.Empty;
            DataSet ds = new DataSet();

            string sql = "SELECT ISNULL(CUID, '') FROM Store";
            SqlCommand cmd = new SqlCommand(sql);

            // Instead of looking into queries based on database like ["QMSQueryForMS"," QMSQueryForOracle"]. Used plain english query
            VeldeBex.Core.DataAccessBase _dataAccess = new VeldeBex.Core.DataAccessBaseSQL();
            ds = _dataAccess.GetDataSet(cmd);

            // Both counts are checked before the first cell is read, so an empty result returns
            // the empty default instead of throwing.
            if (ds.Tables.Count > 0)
                if (ds.Tables[0].Rows.Count > 0)
                    cuid = ds.Tables[0].Rows[0][0].ToString();

            return cuid;
        }
    }
}
