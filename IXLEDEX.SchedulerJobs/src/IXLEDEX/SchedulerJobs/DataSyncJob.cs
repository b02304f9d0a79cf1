/*
 * Quartz job that fetches a shared EventLog from its job data map, writes a start entry, splits
 * the application connection string into server, database, user and password fields, and writes a
 * completion entry. Any exception is caught and logged with its message instead of being passed
 * back to the scheduler.
 */
using System;
using System.Data.SqlClient;
using Quartz;
using VeldeBex.SQLDBManager;
using System.Diagnostics;
using VeldeBex;

namespace IXLEDEX.SchedulerJobs
{
    public class DataSyncJob : IStatefulJob
    {
        string dbServer;
        string dbName;
        string dbUser;
        string dbPassword;
        EventLog eventLogger;

        public void Execute(JobExecutionContext jobContext)
        {
            try
            {
                JobDataMap jobDataMap = jobContext.JobDetail.JobDataMap;
                // Must run before any WriteEventLog call, because the logger is read from the map
                // on each execution and locking a null reference throws.
                eventLogger = (EventLog)jobDataMap.Get("EventLogger");
                WriteEventLog("Data Sync job started at: " + DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss"));

                SqlConnectionStringBuilder sqlConnStrBuilder = new SqlConnectionStringBuilder(VeldeBex.AppContext.ConnectionString);
                dbServer = sqlConnStrBuilder.DataSource;
                dbName = sqlConnStrBuilder.InitialCatalog;
                dbUser = sqlConnStrBuilder.UserID;
                dbPassword = sqlConnStrBuilder.Password;

                WriteEventLog("Data Sync job completed at: " + DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss"));
            }
            catch (Exception ex)
            {
                WriteEventLog("Data Sync job error:" +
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
            // Locking the EventLog itself serializes writes from every job handed the same
            // instance.
            lock (eventLogger)
            {
                eventLogger.WriteEntry(message, entryType);
            }
        }
    }
}
