/*
 * Reads SQL Server backup history from msdb, records and clears backup error rows, runs DBCC
 * integrity checks, and updates backup-related flags in the local database and in a separate web
 * database. The constructor captures the database name, command timeout and web connection once,
 * and the later queries depend on them. Most queries and commands go through private logging
 * wrappers. These write the SQL at log level 4 and apply the configured timeout. On failure they
 * log the text and the exception, then rethrow. Backup history rows are merged into typed tables,
 * so any column outside a table's schema is dropped.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using DBBackup.Business;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace DBBackup.SQL
{
    public class BackupDataAccess : VeldeBex.Core.DataAccessBaseSQL
    {
        /// <summary>
        /// Initial Catalog of the application connection string; it scopes the last-backup queries
        /// and the msdb history deletion to this one database.
        /// </summary>
        private string _databaseName;
        /// <summary>
        /// Timeout in seconds applied to every command built by the logging wrappers; commands
        /// executed directly on a database object keep their default timeout.
        /// </summary>
        private int _commandTimeout;
        /// <summary>
        /// Connection to the web database, used by UpdateLastFullBackupTime_Web and
        /// RunLoggedExecuteNonQuery_Web; every other member works through POSDB.
        /// </summary>
        private SqlDatabase WebDB;

        /// <summary>
        /// All three fields are set here, so the constructor must succeed before any query runs; a
        /// malformed connection string makes the builder throw.
        /// </summary>
        public BackupDataAccess()
        {
            WriteLog(3, string.Format("Retrieving database name..."), true);

            //Retrieve database name from connection string.
            System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(VeldeBex.AppContext.ConnectionString);
            _databaseName = builder.InitialCatalog;

            WriteLog(3, string.Format("Database name = {0}", _databaseName), true);

            //Retrieve command timeout from app.config
            string strCommandTimeout = VeldeBex.AppContext.AppSettings.Settings["CommandTimeout"]?.Value;

            // A missing or empty CommandTimeout setting yields 300 seconds directly; a non-empty
            // value is converted, with 300 passed to the converter as its fallback.
            if (!string.IsNullOrEmpty(strCommandTimeout))
                _commandTimeout = VeldeBex.DBValueToCLRConverter.ToInt(strCommandTimeout, 300);
            else
                _commandTimeout = 300;

            WebDB = new SqlDatabase(VeldeBex.AppContext.WebConnectionString);
        }

        public BackupDBCollection.BackupSetDataTable GetBackupSetInfo(VeldeBex.Core.FilterCriteria criteria)
        {
            // No column list or sort order is passed, so every column of msdb.dbo.backupset that
            // matches the criteria is fetched.
            DataSet dst = LoggedGetDataSet("msdb.dbo.backupset", null, criteria, null);
            BackupDBCollection.BackupSetDataTable backupSetInfo = new BackupDBCollection.BackupSetDataTable();
            // With preserveChanges false, incoming values overwrite existing ones, and with
            // MissingSchemaAction.Ignore, result columns absent from the typed table are skipped
            // rather than added.
            backupSetInfo.Merge(dst.Tables[0], false, MissingSchemaAction.Ignore);

            return backupSetInfo;
        }

        public BackupDBCollection.BackupSetDataTable GetLastFullBackupSetInfo()
        {
            // In msdb.dbo.backupset, type 'D' marks a full database backup; TOP 1 with a
            // descending start date keeps only the most recent one, and the merged table is empty
            // when none exists.
            String strSQL = "select top 1 * from msdb.dbo.backupset where database_name = '" + EscapeSqlLiteral(_databaseName) + "' AND type = 'D' order by backup_start_date desc";

            DataSet dstBackupSet = LoggedGetDataSet(strSQL);

            BackupDBCollection.BackupSetDataTable backupSetInfo = new BackupDBCollection.BackupSetDataTable();
            backupSetInfo.Merge(dstBackupSet.Tables[0], false, MissingSchemaAction.Ignore);

            return backupSetInfo;
        }

        public BackupDBCollection.BackupSetDataTable GetLastDifferentialBackupSetInfo()
        {
            // Same query as the full-backup lookup but with type 'I', the differential backup
            // type, so it returns the newest differential backup or an empty table.
            String strSQL = "select top 1 * from msdb.dbo.backupset where database_name = '" + EscapeSqlLiteral(_databaseName) + "' AND type = 'I' order by backup_start_date desc";
            DataSet dstBackupSet = LoggedGetDataSet(strSQL);

            BackupDBCollection.BackupSetDataTable backupSetInfo = new BackupDBCollection.BackupSetDataTable();
            backupSetInfo.Merge(dstBackupSet.Tables[0], false, MissingSchemaAction.Ignore);

            return backupSetInfo;
        }

        public BackupDBCollection.BackupMediaSetDataTable GetBackupMediaSetInfo(VeldeBex.Core.FilterCriteria criteria)
        {
            DataSet dst = LoggedGetDataSet("msdb.dbo.backupmediaset", null, criteria, null);
            BackupDBCollection.BackupMediaSetDataTable backupMediaSetInfo = new BackupDBCollection.BackupMediaSetDataTable();
            backupMediaSetInfo.Merge(dst.Tables[0], false, MissingSchemaAction.Ignore);

            return backupMediaSetInfo;
        }

        public BackupDBCollection.BackupMediaFamilyDataTable GetBackupMediaFamilyInfo(VeldeBex.Core.FilterCriteria criteria)
        {
            DataSet dst = LoggedGetDataSet("msdb.dbo.backupmediafamily", null, criteria, null);
            BackupDBCollection.BackupMediaFamilyDataTable backupMediaFamilyInfo = new BackupDBCollection.BackupMediaFamilyDataTable();
            backupMediaFamilyInfo.Merge(dst.Tables[0], false, MissingSchemaAction.Ignore);

            return backupMediaFamilyInfo;
        }
        public void ClearBackupHistory()
        {
            // sp_delete_database_backuphistory removes the backup and restore history that msdb
            // holds for the named database; USE msdb runs it in that database whatever the
            // connection's default.
            string strSQL = "USE msdb; " + Environment.NewLine + " EXEC sp_delete_database_backuphistory '" + EscapeSqlLiteral(_databaseName) + "'";
            DbCommand cmd = POSDB.GetSqlStringCommand(strSQL);

            RunLoggedExecuteNonQuery_Local(cmd);
        }

        public void UpsertBackupError(string databaseName,  string errorCode, string errorMessage)
        {
            // A single timestamp is taken so that FirstOccurrence and LastOccurrence are equal on
            // insert.
            DateTime dtmCurrentDB = VeldeBex.AppContext.CurrentDate;
            DbCommand cmd;
            string strProcName = String.Empty;

            // The existence check and the insert or update run as two separate round trips. A new
            // error starts with a count of 1. A repeat goes to the update procedure with only the
            // LastOccurrence timestamp.
            if (IsErrorExists(databaseName, errorCode) == false)
            {

                strProcName = "spBackupErrorIns";
                cmd = POSDB.GetStoredProcCommand(strProcName);

                POSDB.AddInParameter(cmd, "DatabaseName", DbType.String, databaseName);
                POSDB.AddInParameter(cmd, "ErrCode", DbType.String, errorCode);
                POSDB.AddInParameter(cmd, "ErrMessage", DbType.String, errorMessage);
                POSDB.AddInParameter(cmd, "FirstOccurrence", DbType.DateTime, dtmCurrentDB);
                POSDB.AddInParameter(cmd, "LastOccurrence", DbType.DateTime, dtmCurrentDB);
                POSDB.AddInParameter(cmd, "OccurrenceCount", DbType.Int32, 1);
                
             } else
                {
                    strProcName = "spBackupErrorUpd";
                    cmd = POSDB.GetStoredProcCommand(strProcName);

                    POSDB.AddInParameter(cmd, "DatabaseName", DbType.String, databaseName);
                    POSDB.AddInParameter(cmd, "ErrCode", DbType.String, errorCode);
                    POSDB.AddInParameter(cmd, "LastOccurrence", DbType.DateTime, dtmCurrentDB);
                }

            RunLoggedExecuteNonQuery_Local(cmd);
        }
        /// <summary>
        /// Removes the row for the backup error code; DeleteCopyError calls the same procedure with
        /// the copy error code, so each clears only its own kind of error.
        /// </summary>
        public void DeleteBackupError(string databaseName)
        {
            DbCommand cmd;
            string strProcName = "spBackupErrorDel";
            cmd = POSDB.GetStoredProcCommand(strProcName);

            POSDB.AddInParameter(cmd, "DatabaseName", DbType.String, databaseName);
            // The enum member is cast to int, and that numeric code identifies the row, matching
            // the form IsBackupErrorExists compares against.
            POSDB.AddInParameter(cmd, "ErrorCode", DbType.String, (int)IXLEDEX.SQLDBManager.BackRestResponse.BackupError);

            RunLoggedExecuteNonQuery_Local(cmd);
        }

        public void DeleteCopyError(string databaseName)
        {
            DbCommand cmd;
            string strProcName = "spBackupErrorDel";
            cmd = POSDB.GetStoredProcCommand(strProcName);

            POSDB.AddInParameter(cmd, "DatabaseName", DbType.String, databaseName);
            POSDB.AddInParameter(cmd, "ErrorCode", DbType.String, (int)IXLEDEX.SQLDBManager.BackRestResponse.BackupCopyError);

            RunLoggedExecuteNonQuery_Local(cmd);
        }

        public bool IsErrorExists(string databaseName, string errorCode)
        {
            bool isExist = false;

            // Both values are quote-escaped before being placed in the literal; the result is true
            // as soon as one matching row comes back.
            string strSQL = "select * from v_BackupError where ErrCode = '" + EscapeSqlLiteral(errorCode) + "' and DatabaseName = '" + EscapeSqlLiteral(databaseName) + "'";
            DataSet dst = LoggedGetDataSet(strSQL);
            if (dst.Tables[0].Rows.Count > 0)
            {
                isExist = true;
            }

            return isExist;

        }

        public DataSet GetMasterPolicy(string applicationPolicy)
        {
            // Goes through the base GetDataSet, not LoggedGetDataSet, so the query is not written
            // to the log and the configured timeout is not applied here.
            return GetDataSet("v_MDMasterPolicy", null,
                new FilterCriteria("PolicySettingCode = '" + EscapeSqlLiteral(applicationPolicy) + "'"),
                null);
        }
        

        public bool IsBackupErrorExists(string databaseName)
        {
            bool isExist = false;

            // Any error row for the database counts except the copy error, so a database whose
            // only error is a failed copy returns false.
            string strSQL = "select * from v_BackupError where DatabaseName = '" + EscapeSqlLiteral(databaseName) + "' and ErrCode != '" + (int)IXLEDEX.SQLDBManager.BackRestResponse.BackupCopyError + "'";
            DataSet dst = LoggedGetDataSet(strSQL);
            if (dst.Tables[0].Rows.Count > 0)
            {
                isExist = true;
            }

            return isExist;

        }

        public void CheckMasterDBIntegrity()
        {
            // NO_INFOMSGS suppresses informational output and ALL_ERRORMSGS reports every error
            // per object; the three methods that follow differ only in the database named.
            string strSQL = "DBCC CHECKDB(master) WITH NO_INFOMSGS, ALL_ERRORMSGS";
            DbCommand cmd = POSDB.GetSqlStringCommand(strSQL);

            RunLoggedExecuteNonQuery_Local(cmd);

        }

        public void CheckMsdbDBIntegrity()
        {
            string strSQL = "DBCC CHECKDB(msdb) WITH NO_INFOMSGS, ALL_ERRORMSGS";
            DbCommand cmd = POSDB.GetSqlStringCommand(strSQL);

            RunLoggedExecuteNonQuery_Local(cmd);

        }

        public void CheckModelDBIntegrity()
        {
            string strSQL = "DBCC CHECKDB(model) WITH NO_INFOMSGS, ALL_ERRORMSGS";
            DbCommand cmd = POSDB.GetSqlStringCommand(strSQL);

            RunLoggedExecuteNonQuery_Local(cmd);

        }

        public void ChecktempDBIntegrity()
        {
            string strSQL = "DBCC CHECKDB(tempdb) WITH NO_INFOMSGS, ALL_ERRORMSGS";
            DbCommand cmd = POSDB.GetSqlStringCommand(strSQL);

            RunLoggedExecuteNonQuery_Local(cmd);

        }

        public void CheckDatabaseIntegrity()
        {
            // With no database named, CHECKDB checks the connection's current database.
            string strSQL = "DBCC CHECKDB WITH NO_INFOMSGS, ALL_ERRORMSGS";
            DbCommand cmd = POSDB.GetSqlStringCommand(strSQL);

            RunLoggedExecuteNonQuery_Local(cmd);

        }

        public void UpdateLastFullBackupTime_Web()
        {
            // Stays 0 when v_Store returns no rows, and the UPDATE then targets StoreId 0.
            int storeId = 0;

            //Get the local store from the v_Store view
            DataSet dst = LoggedGetDataSet("v_Store", 
                new ColumnList(new string[] { "StoreId" }), null, null);

            // Only the first row is read, so with several stores the first one returned is used.
            if (dst.Tables[0].Rows.Count > 0)
                storeId = VeldeBex.DBValueToCLRConverter.ToInt(dst.Tables[0].Rows[0]["StoreId"], 0);

            // Update SITE.LastFullBackupEndTime in web
            String strSQL = "UPDATE SITE SET LastFullBackupEndTime = "
                        + VeldeBex.Utilities.CreateSQLDateString(VeldeBex.AppContext.CurrentDate, true)
                        + " Where StoreId = " + storeId;
            // Executed straight on WebDB, bypassing the logging wrapper, so a failure is neither
            // logged here nor given the configured timeout.
            DbCommand cmd = WebDB.GetSqlStringCommand(strSQL);


            WebDB.ExecuteNonQuery(cmd);
        }

        public void ResetFlagForAbnormalShutdown()
        {
            // No WHERE clause, so FORCERESTORE is cleared on every SYSINFO row.
            String strSQL = "UPDATE SYSINFO SET FORCERESTORE  = NULL";
            DbCommand cmd = POSDB.GetSqlStringCommand(strSQL);

            POSDB.ExecuteNonQuery(cmd);
        }

        public bool GetAutoSyncStartPolicy()
        {
            bool policyinfo;

            String strSQL = "  SELECT VALUE FROM MDMasterPolicy WHERE SYS_PolicySettingCode = 'AutoStartSyncPostBackUp'";

            DataSet dstinfo = LoggedGetDataSet(strSQL);
            // A missing policy row means false; otherwise the first row's value decides. The
            // lowercase "value" still finds the VALUE column because DataTable column lookup
            // ignores case when the name is unambiguous.
            if (dstinfo.Tables[0].Rows.Count == 0)
                policyinfo = false;
            else
                policyinfo = VeldeBex.DBValueToCLRConverter.ToBoolean(dstinfo.Tables[0].Rows[0]["value"]);

            return policyinfo;
        }

            #region -------------=={[  PRIVATE METHODS ]}==-------------

            /// <summary>
            /// Builds the SELECT from the source, columns, criteria and order with the base GetSQL.
            /// sqlText starts empty, so a failure inside GetSQL logs an empty statement before the
            /// exception. The bare throw rethrows with the original stack trace.
            /// </summary>
            private DataSet LoggedGetDataSet(string source, ColumnList columnsToFetch,
           FilterCriteria criteria, SortOrder order)
        {
            string sqlText = "";

            try
            {
                sqlText = GetSQL(source, columnsToFetch, criteria, order);
                WriteLog(4, sqlText, true);

                DbCommand cmd = POSDB.GetSqlStringCommand(sqlText);
                cmd.CommandTimeout = _commandTimeout;

                return GetDataSet(cmd);
            }
            catch (Exception ex)
            {
                WriteLog(0, sqlText, true);
                LogError(ex);
                throw;
            }
            finally
            {
                // WriteLog sets the logger's indent level to the level it is given, and this
                // finally block lowers that level by one whether the query succeeded or threw.
                VeldeBex.Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Same flow as the overload above but for a complete SQL statement; the statement is
        /// logged at level 4, and again at level 0 if execution fails.
        /// </summary>
        private DataSet LoggedGetDataSet(string query)
        {
            try
            {
                WriteLog(4, query, true);

                DbCommand cmd = POSDB.GetSqlStringCommand(query);
                cmd.CommandTimeout = _commandTimeout;

                return GetDataSet(cmd);
            }
            catch (Exception ex)
            {
                WriteLog(0, query, true);
                LogError(ex);
                throw;
            }
            finally
            {
                VeldeBex.Logger.IndentLevel--;
            }
        }

        private void RunLoggedExecuteNonQuery_Local(DbCommand command)
        {
            try
            {

                // For a stored procedure command, CommandText holds just the procedure name, so
                // the parameter values are only logged when the call fails.
                WriteLog(4, string.Format("Running command: {0}", command.CommandText), true);

                command.CommandTimeout = _commandTimeout;
                POSDB.ExecuteNonQuery(command);
            }
            catch (Exception ex)
            {
                // Dumps each parameter's name, DbType and value to the log before the exception is
                // logged and rethrown, so a failing call can be reproduced from the log.
                string stateMsg = "Parameter collection state: " + Environment.NewLine;

                foreach (DbParameter param in command.Parameters)
                {
                    stateMsg += "Name: " + param.ParameterName
                        + " Type: " + param.DbType
                        + " Value: " + param.Value + Environment.NewLine;
                }

                WriteLog(0, stateMsg, true);
                LogError(ex);
                throw;
            }
            finally
            {
                VeldeBex.Logger.IndentLevel--;
            }
        }
        /// <summary>
        /// Takes raw SQL text and builds the command itself; unlike the DbCommand overload, it logs
        /// the text on failure rather than parameters.
        /// </summary>
        private void RunLoggedExecuteNonQuery_Local(string sqlText)
        {
            try
            {
                WriteLog(4, sqlText, true);

                DbCommand command = POSDB.GetSqlStringCommand(sqlText);
                command.CommandTimeout = _commandTimeout;

                POSDB.ExecuteNonQuery(command);
            }
            catch (Exception ex)
            {
                WriteLog(0, sqlText, true);
                LogError(ex);
                throw;
            }
            finally
            {
                VeldeBex.Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Same logging, timeout and rethrow pattern as the local string runner, but the command is
        /// built and run on WebDB.
        /// </summary>
        private void RunLoggedExecuteNonQuery_Web(string sqlText)
        {
            try
            {
                WriteLog(4, sqlText, true);

                DbCommand command = WebDB.GetSqlStringCommand(sqlText);
                command.CommandTimeout = _commandTimeout;

                WebDB.ExecuteNonQuery(command);
            }
            catch (Exception ex)
            {
                WriteLog(0, sqlText, true);
                LogError(ex);
                throw;
            }
            finally
            {
                VeldeBex.Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a SQL string literal.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // For example, it's becomes it''s. A null input returns null, which string
            // concatenation turns into an empty literal ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Writes to log file
        /// </summary>
        private void WriteLog(int logLevel, string text, bool withTimeStamp)
        {
            // The indent level is assigned rather than adjusted, and the logging wrappers lower it
            // again in their finally blocks.
            VeldeBex.Logger.IndentLevel = logLevel;
            VeldeBex.Logger.LogToFile(text);
        }

        /// <summary>
        /// Logs the error.
        /// </summary>
        /// <param name="ex"></param>
        private void LogError(Exception ex)
        {
            // Forwards the exception to the shared logger; the wrappers call this after logging
            // the failing SQL and then rethrow.
            VeldeBex.Logger.LogError(ex);
        }

        #endregion
    }
}
