using System;
using System.Linq;
using System.IO;
using System.Data.SqlClient;
using System.Data;
using VeldeBex.Core;
using Microsoft.Practices.Unity;

namespace VeldeBex.SQLDBManager
{
    /// <summary>
    /// Startup gate that decides whether work may continue, based on backup history, the backup
    /// policy and the backup files on disk.
    /// </summary>
    public static class NPOSDBBackupChecker
    {
        /// <summary>
        /// This primary method of this class. It checks if a full backup is taken and if the backup can be considered as correct.
        /// Below are the checks it performs :
        /// 1) Check if the a full backup is taken by checking history in SQL Server
        /// 2) Check if the last full backup was taken within the duration specified in policy. For example if the duration in policy is 15 , then the last backup 
        /// should not be older that 15 days. Retrieved the full backup duration threshold from database
        /// 3) If the check 1&2 passes then we proceed for the following checks. 
        /// 4) If the current application is running as the server or from the network, we proceed with backup file existence check. For this we receive the
        /// primary backup path from configuration file (If not specified then we use the default path). We receive the store cuid from store table. Using the path 
        /// and cuid we check for existence of backup file. If file not found then we show backup validation failure message
        /// 5) If the backup file exists then we check that the last write time of the backup file should not be older than the last backup date. For example date of last 
        /// full backup from database is 12/10/2013 and the last write time of backup file is 12/09/2013 then we show backup validation failure message
        /// 6) Now, we proceed for differntial backup file check in the same path by appending store cuid with Diff_ as specified in store cuid.If it is not found 
        /// then we show backup validation failure message
        /// </summary>
        /// <param name="errReason">It contains the message if any validation that is failed</param>
        /// <returns></returns>
        public static bool IsCorrectBackupFound(out string errReason)
        {
            string sqlStmt;
            SqlCommand cmd;
            object obj;
            DateTime currDate;

            errReason = string.Empty;
            // Create connection
            SqlConnection conn = new SqlConnection(AppContext.ConnectionString);
            SqlConnectionStringBuilder cnBldr;
            cnBldr = new SqlConnectionStringBuilder(AppContext.ConnectionString);

            try
            {
                conn.Open();

                // Type 'D' in msdb backupset marks full database backups; only the newest finish
                // date is needed.
                sqlStmt = "select top 1 backup_finish_date from msdb.dbo.backupset where type = 'D' and database_name = @databaseName order by backup_finish_date DESC";
                cmd = new SqlCommand(sqlStmt, conn);
                cmd.Parameters.AddWithValue("@databaseName", cnBldr.InitialCatalog);
                obj = cmd.ExecuteScalar();
                // ExecuteScalar gives null when no row exists; a database NULL is handled by the
                // converter, so both mean no known full backup.
                DateTime? lastFullBackupDate = (obj == null) ? null : DBValueToCLRConverter.ToNullableDateTime(obj) ;

                if (!lastFullBackupDate.HasValue)
                {
                    errReason = "The system could not determine when the last FULL backup was taken. It can happen when you are running the system for the first time." + "\n\n"
                        + "It is risky to continue working without a proper and valid backup. You have to take a full backup now before you can work with the system." + "\n\n"
                        + "Please Go to System -> Database in Administration section (from Server machine) to perform a full backup.";
                    Logger.LogToFile(errReason);
                    return false;
                }
                
                currDate = AppContext.CurrentDate;

                sqlStmt = "select value from MDMasterpolicy where SYS_PolicySettingCode = 'FullBackupThreshold'";
                cmd = new SqlCommand(sqlStmt, conn);
                // A missing policy row becomes a zero-day threshold, so any full backup older than
                // one whole day fails the check.
                int gracePeriod = DBValueToCLRConverter.ToInt(cmd.ExecuteScalar(), 0);

                // Days counts whole days only. For example, with a threshold of 15, a backup taken
                // 15 days and 23 hours ago still passes.
                if ((currDate - lastFullBackupDate.Value).Days > gracePeriod)
                {
                    errReason = string.Format("Full backup of the current database has not been done for '{0}' days. " + "\n" + "As per policy, full backup should be performed atleast once within every '{1}' days. " + "\n\n"
                        + "Go to System -> Database in Administration section (from Server machine) to perform a full backup."
                        , (currDate - lastFullBackupDate.Value).Days, gracePeriod);
                    Logger.LogToFile(errReason);
                    return false;
                }

                IServerMachineDetectionService svrDetectionSvc = Unity.Instance.Resolve<IServerMachineDetectionService>();                
                // The file checks run only on the server machine or when the application runs from
                // a network location; other clients stop after the history and age checks.
                if (svrDetectionSvc.IsServerMachine() || IsRunningFromNetwork(AppContext.ApplicationPath))
                {
                    string failureMsg = string.Empty;
                    if (!IsCorrectFullBackupFileFound(lastFullBackupDate, out failureMsg))
                    {
                        Logger.LogToFile(failureMsg);
                        errReason = failureMsg;
                        return false;
                    }
                }
            }         
            catch(Exception ex){
                      // Any failure, including a lost connection or a service that cannot be
                      // resolved, turns into a false result carrying the exception message, never
                      // into an exception for the caller.
                      errReason = ex.Message;
                      Logger.LogToFile(errReason);
                      return false;
            }
            finally
            {
                conn.Close();
            }
            return true;
        }

        /// <summary>
        /// lastBackupDate must have a value, because every branch reads .Value; the only caller
        /// checks this first.
        /// </summary>
        private static bool IsCorrectFullBackupFileFound(DateTime? lastBackupDate, out string failureMessage)
        {
            failureMessage = string.Empty;
            string primaryBackupPath = "";
            string fullBackupFileName = "";
            string diffBackupFileName = "";

            #region

            #region Separator1
            // ------------ Verify backup path begins -----------------------
            if (AppContext.AppSettings.Settings.AllKeys.Contains("PrimaryBackupPath"))
                primaryBackupPath = AppContext.AppSettings.Settings["PrimaryBackupPath"].Value;
            #endregion Separator1
            #region Separator1
            if (!string.IsNullOrEmpty(primaryBackupPath))
            {
                // The file name is joined to this path, and the configured value is required to
                // end with a backslash.
                if (!primaryBackupPath.EndsWith("\\"))
                {
                    failureMessage = "You have specified alternate backup path in VeldeBex.config file. Alternate backup path must end with a '\\' character";
                    return false;
                }

                if (!Directory.Exists(primaryBackupPath))
                {
                    failureMessage = "You have specified alternate backup path in VeldeBex.config file. Alternate backup path does not exist";
                    return false;
                }

                DriveInfo[] allDrives = DriveInfo.GetDrives();

                foreach (DriveInfo d in allDrives)
                {
                    // DriveInfo.Name is a root such as "C:\", so it is compared with the path
                    // root. A UNC root never matches any drive and passes this loop.
                    if (d.Name == Path.GetPathRoot(primaryBackupPath))
                    {
                        if (d.DriveType == DriveType.Network)
                        {
                            string message = string.Format("The alternate backup path '{0}' specified in the configuration file points to a network path. Alternate backup path can only point to local drives.",
                                                primaryBackupPath);
                            failureMessage = message;
                            return false;
                        }
                    }
                }
            }
            #endregion Separator1

            if (string.IsNullOrEmpty(primaryBackupPath))
            {
                // With no configured path, files are expected under a Backup folder in the
                // application directory. GetStoreCUID runs a query on every call, so here it
                // queries twice.
                fullBackupFileName = Path.Combine(AppContext.ApplicationPath, "Backup\\POSFullBackup_" + GetStoreCUID() + ".zip");
                diffBackupFileName = Path.Combine(AppContext.ApplicationPath, "Backup\\POSDiffBackup_" + GetStoreCUID() + ".zip");
            }
            else
            {
                fullBackupFileName = Path.Combine(primaryBackupPath, "POSFullBackup_" + GetStoreCUID() + ".zip");
                diffBackupFileName = Path.Combine(primaryBackupPath, "POSDiffBackup_" + GetStoreCUID() + ".zip");
            }
            #endregion

            Logger.LogToFile("Full Backup File Path : " + fullBackupFileName);


            if (File.Exists(fullBackupFileName))
            {
                Logger.LogToFile("Full Backup File exists, going to check the last modification date.");
                DateTime lastWriteTimeStamp = File.GetLastWriteTime(fullBackupFileName);

                // Only calendar dates are compared, so a file written earlier on the same day as
                // the recorded backup still counts as current.
                if (lastWriteTimeStamp.Date < lastBackupDate.Value.Date)
                {
                    failureMessage = string.Format("According to the information from the database, the last full backup date is '{0}' " +
                        "but the backup file date (Last Modification Date) in primary backup path is '{1}'. They seem to be inconsistent and it appears that the backup file is out of date or obsolete. " +
                        "It is risky to accept the backup file as valid and you should take a FULL backup immediately." + "\n\n" +
                        "Please go to System -> Database in Administration section to perform a full backup.",
                        lastBackupDate.Value.Date, lastWriteTimeStamp.Date);
                    return false;
                }

                #region Seperator2
                // The differential file is only checked for existence; its date is not compared.
                if (File.Exists(diffBackupFileName))
                {
                    //All good
                }
                else
                {
                    failureMessage = string.Format("According to the information from the database, the last full backup date is '{0}' " +
                        "but the differential backup file generated at the same timewas not found in the primary backup path. It appears that the differential backup file is missing. " +
                        "It is risky to continue without a backup and you should take a FULL backup immediately." + "\n\n" +
                        "Please go to System -> Database in Administration section to perform a full backup.",
                        lastBackupDate.Value.Date);
                    return false;
                }
                #endregion Seperator2
            }
            else
            {
                failureMessage = string.Format("According to the information from the database, the last full backup date is '{0}' " +
                    "but the backup file was not found in the primary backup path. It appears that the backup file is missing. " +
                    "It is risky to continue without a backup and you should take a FULL backup immediately." + "\n\n" +
                    "Please go to System -> Database in Administration section to perform a full backup.",
                    lastBackupDate.Value.Date);
                return false;
            }

            return true;
        }

        /// <summary>
        /// This method contains the logic to detect if the application is running from the network.
        /// </summary>
        /// <param name="path">AppContext.ApplicationPath value will be passed</param>
        /// <returns>True if it's running from the network or false if it's running locally</returns>
        private static bool IsRunningFromNetwork(string path)
        {
            // A UNC path such as \\host\share is network by definition and never reaches the
            // DriveInfo lookup below.
            string pathRoot = Path.GetPathRoot(path);
            if (pathRoot.StartsWith(@"\\"))
                return true;

            // DriveInfo throws for a root that is not a drive letter, for example an empty root
            // from a relative path; the caller's catch turns this into a failed check.
            DriveInfo d = new DriveInfo(pathRoot);
            if (d.DriveType == DriveType.Network)
                return true;

            return false;
        }

        /// <summary>
        /// Returns the CUID of the first Store row, or an empty string when the table has no rows,
        /// which gives file names such as "POSFullBackup_.zip".
        /// </summary>
        private static string GetStoreCUID()
        {
            string cuid = string.Empty;
            DataSet ds = new DataSet();
            string sqlStmt = "SELECT ISNULL(CUID, '') FROM Store";
            SqlCommand cmd = new SqlCommand(sqlStmt);
            DataAccessBase db = new DataAccessBaseSQL();
            ds = db.GetDataSet(cmd);

            if (ds.Tables.Count > 0) if (ds.Tables[0].Rows.Count > 0)
                    cuid = ds.Tables[0].Rows[0][0].ToString();
            return cuid;
        }

    }
}
