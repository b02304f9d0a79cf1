/*
 * Quartz job that backs up the application database through BackupManager and can copy the
 * resulting file to a second folder. Options come from the job data map as strings, while server,
 * database and credentials come from the application connection string. The job builds the path
 * from the backup folder and database name, runs the backup, then makes the copy, writing start,
 * path, completion and error messages to a shared EventLog.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quartz;
using VeldeBex.SQLDBManager;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace VeldeBex.Scheduler.Jobs
{
    public class BackupJob : IStatefulJob
    {
        string dbServer;
        string dbName;
        string dbUser;
        string dbPassword;
        string backupMethod;
        string backupLocation;
        string copyLocation;
        string backupFile;
        string backupFileCopy;
        bool copyOnlyBackup;
        bool truncateLog;
        bool verifyBackup;
        EventLog eventLogger;
        
        public void Execute(JobExecutionContext jobContext)
        {
            try
            {
                JobDataMap jobDataMap = jobContext.JobDetail.JobDataMap;
                eventLogger = (EventLog)jobDataMap.Get("EventLogger");
                WriteEventLog("Backup job started at: " + DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss"));
                backupMethod = jobDataMap.GetString("BACKUPMETHOD");
                backupLocation = jobDataMap.GetString("BACKUPLOCATION");
                copyLocation = jobDataMap.GetString("BACKUPCOPYLOCATION");
                // Only the exact, case-sensitive string "Y" turns a flag on, so "y", "Yes" or "N"
                // all give false.
                copyOnlyBackup = (jobDataMap.GetString("BACKUPISCOPYONLY") == "Y" ? true : false);
                truncateLog = (jobDataMap.GetString("BACKUPTRUNCATELOG") == "Y" ? true : false);
                verifyBackup = (jobDataMap.GetString("BACKUPVERIFY") == "Y" ? true : false);

                SqlConnectionStringBuilder sqlConnStrBuilder = new SqlConnectionStringBuilder(AppContext.ConnectionString);
                dbServer = sqlConnStrBuilder.DataSource;
                dbName = sqlConnStrBuilder.InitialCatalog;
                dbUser = sqlConnStrBuilder.UserID;
                dbPassword = sqlConnStrBuilder.Password;

                BackupManager bm = new BackupManager(dbServer, dbUser, dbPassword);
                // The name is the database name plus "backup.bak", so database Sales with folder
                // D:\Bak gives D:\Bak\Salesbackup.bak, the same path on every run.
                backupFile = Path.Combine(backupLocation, dbName + "backup.bak");
                WriteEventLog("Backup path created..." + backupFile);
                // Any value other than exactly "Full", such as "full" or an empty string, selects
                // a differential backup.
                if (backupMethod == "Full")
                    bm.BackupDB(dbName, backupFile, BackupManager.BackupMethod.Full, copyOnlyBackup, truncateLog, verifyBackup);
                else
                    bm.BackupDB(dbName, backupFile, BackupManager.BackupMethod.Differential, copyOnlyBackup, truncateLog, verifyBackup);


                // An empty string skips the copy, and the copy runs only after BackupDB returns,
                // overwriting any file of the same name at the destination.
                if (copyLocation != "")
                {
                    backupFileCopy = Path.Combine(copyLocation, dbName + "backup.bak");
                    File.Copy(backupFile, backupFileCopy, true);
                }
            
                WriteEventLog("Backup job completed at: " + DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss"));
            }
            catch (Exception ex)
            {
                WriteEventLog("Backup job error:" +
                    "\nError Time: " + DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss") +
                    "\nError Message: " + ex.Message);
            }
        }

        void WriteEventLog(string message)
        {
            WriteEventLog(message, EventLogEntryType.Information);
        }

        void WriteEventLog(string message, EventLogEntryType entryType)
        {
            lock (eventLogger)
            {
                eventLogger.WriteEntry(message, entryType);
            }
        }
    }
}
