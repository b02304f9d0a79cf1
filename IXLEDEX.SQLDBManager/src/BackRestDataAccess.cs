/*
 * Reads backup history and backup error records for the SQL Server database named in the
 * application connection string, and runs full and differential backups of that database. The
 * constructor takes the catalog name from that connection string and a command timeout from app
 * settings, and opens a second SqlDatabase on the web connection string. The msdb history queries,
 * backups and v_BackupError calls run on POSDB through the private logged wrappers. Each wrapper
 * applies the timeout, raises the logger indent for the duration of the call, logs the SQL at
 * level 4, and on failure logs at level 0 and rethrows. The web methods run on WebDB with neither
 * the wrappers nor the timeout.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using VeldeBex;
using VeldeBex.Core;
using Common.Types;
using Common.Types.DataSync;
using System.Data.Common;
using System.Data;
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using AppContext = VeldeBex.AppContext;
using SortOrder = VeldeBex.Core.SortOrder;

namespace IXLEDEX.SQLDBManager
{
    public class BackRestDataAccess : DataAccessBaseSQL
    {
        /// <summary>
        /// Initial Catalog of AppContext.ConnectionString. It is the backup target and the filter
        /// for the msdb history queries, and the backup methods throw when it is empty.
        /// </summary>
        private string _databaseName;

        private ILogger _logger;

        /// <summary>
        /// Built from AppContext.WebConnectionString and used only by the web methods. Its commands
        /// keep the provider's default timeout and are not logged.
        /// </summary>
        SqlDatabase WebDB;

        /// <summary>
        /// Timeout in seconds, as ADO.NET's CommandTimeout expects. The logged wrappers stamp it
        /// onto every command they run.
        /// </summary>
        int _commandTimeout;

        /// <summary>
        /// The logger is assigned first because the WriteLog calls below depend on it. A null
        /// logger is accepted, and logging is then silently skipped.
        /// </summary>
        public BackRestDataAccess(ILogger logger)
        {
            _logger = logger;

            // Get database name for BackupSet table access
            WriteLog(3, string.Format("Retrieving database name..."), true);

            // SqlConnectionStringBuilder returns an empty InitialCatalog when the connection
            // string names no catalog, which leaves _databaseName empty.
            SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder(AppContext.ConnectionString);
            _databaseName = cs.InitialCatalog;

            WriteLog(3, string.Format("Database name = {0}", _databaseName), true);

            //***** Retrieve command timeout from App. Setting. If none defined set 5 minutes as default.*****//
            string commandTimeOut = AppContext.AppSettings.Settings["CommandTimeout"]?.Value;

            // A missing or empty setting yields 300 seconds. A value such as "600" is converted by
            // ToInt, with 300 passed as its fallback.
            if (!string.IsNullOrEmpty(commandTimeOut))
                _commandTimeout = DBValueToCLRConverter.ToInt(commandTimeOut, 300);  // Default to five minutes
            else
                _commandTimeout = 300;
            //****************************************************************//

            //**********Initilization for the NPOSWEB Connectiong ************//
            string WebConnectionString = AppContext.WebConnectionString;
            this.WebDB = new SqlDatabase(WebConnectionString);

        }

        /// <summary>
        /// Replaces the logger used by every later logging and indent call.
        /// </summary>
        public void SetLogger(ILogger logger)
        {
            _logger = logger;
        }
        #region "BackupSet Methods"    //(sys.backupset of msdb.dbo)

        // BackupSet Methods
        public BackRestCollections.BackupSetDataTable GetBackupSetInfo(FilterCriteria criteria)
        {
            // GetSQL builds the SELECT over msdb.dbo.backupset with no column list. The criteria
            // alone decide which rows are returned.
            DataSet dataSet = LoggedGetDataSet("msdb.dbo.backupset", null, criteria, null);

            BackRestCollections.BackupSetDataTable dataTable = new BackRestCollections.BackupSetDataTable();

            // With MissingSchemaAction.Ignore, result columns that the typed table does not define
            // are dropped rather than added. preserveChanges false lets the incoming values win.
            dataTable.Merge(dataSet.Tables[0], false, MissingSchemaAction.Ignore);

            return dataTable;
        }

        // 최근의 Full Backup list
        public BackRestCollections.BackupSetDataTable GetLastFullBackupSetInfo()
        {
            // In msdb.dbo.backupset, type 'D' marks a full database backup. TOP 1 with a
            // descending start date keeps only the newest one, and the table stays empty if none
            // exists.
            string query = "select top 1 * from msdb.dbo.backupset where database_name = @DatabaseName AND type = 'D' order by backup_start_date desc";

            DbCommand dbCommand = POSDB.GetSqlStringCommand(query);
            POSDB.AddInParameter(dbCommand, "@DatabaseName", System.Data.DbType.String, _databaseName);

            DataSet dataSet = LoggedGetDataSet(dbCommand);

            BackRestCollections.BackupSetDataTable dataTable = new BackRestCollections.BackupSetDataTable();
            
            dataTable.Merge(dataSet.Tables[0], false, MissingSchemaAction.Ignore);

            return dataTable;
        }

        // 최근의 Diff Backup list
        public BackRestCollections.BackupSetDataTable GetLastDifferentialBackupSetInfo()
        {
            // Type 'I' marks a differential backup. Otherwise this works like the full-backup
            // query: newest row only, empty when there is none.
            string query = "select top 1 * from msdb.dbo.backupset where database_name = @DatabaseName" +
                " AND type = 'I' order by backup_start_date desc";

            DbCommand dbCommand = POSDB.GetSqlStringCommand(query);
            POSDB.AddInParameter(dbCommand, "@DatabaseName", System.Data.DbType.String, _databaseName);

            DataSet dataSet = LoggedGetDataSet(dbCommand);

            BackRestCollections.BackupSetDataTable dataTable = new BackRestCollections.BackupSetDataTable();

            dataTable.Merge(dataSet.Tables[0], false, MissingSchemaAction.Ignore);

            return dataTable;
        }
        #endregion

        #region "BackupMediaSet Methods"

        // BackupMediaSet Methods
        public BackRestCollections.BackupMediaSetDataTable GetBackupMediaSetInfo(FilterCriteria criteria)
        {
            DataSet dataSet = LoggedGetDataSet("msdb.dbo.backupmediaset", null, criteria, null);

            BackRestCollections.BackupMediaSetDataTable dataTable = new BackRestCollections.BackupMediaSetDataTable();

            dataTable.Merge(dataSet.Tables[0], false, MissingSchemaAction.Ignore);

            return dataTable;
        }

        #endregion

        #region "BackupMediaFamily Methods"

        // BackupMediaFamily Methods
        public BackRestCollections.BackupMediaFamilyDataTable GetBackupMediaFamilyInfo(FilterCriteria criteria)
        {
            DataSet dataSet = LoggedGetDataSet("msdb.dbo.backupmediafamily", null, criteria, null);

            BackRestCollections.BackupMediaFamilyDataTable dataTable = new BackRestCollections.BackupMediaFamilyDataTable();

            dataTable.Merge(dataSet.Tables[0], false, MissingSchemaAction.Ignore);

            return dataTable;
        }

        #endregion

        #region  "Backup Methods"
        
        public void PerformFullBackup(string backupFilePath)
        {
            // Checked before building the command, so an empty catalog fails here with a clear
            // message instead of inside SQL Server.
            if (string.IsNullOrEmpty(_databaseName))
                throw new Exception("Database name not found from connection string.");

            string query = "";

            // 사용자의 DB Recovery Mode와 상관 없이 Full 백업을 수행한다.
            query = "BACKUP DATABASE @DatabaseName TO DISK = @BackupFilePath  WITH FORMAT, NAME = 'NPOS Full Backup'";
                
            // BACKUP accepts variables for both the database name and the disk path, so both are
            // passed as parameters. WITH FORMAT writes a new media header, so the file ends up
            // holding only this backup.
            DbCommand dbCommand = POSDB.GetSqlStringCommand(query);
            POSDB.AddInParameter(dbCommand, "@DatabaseName", System.Data.DbType.String, _databaseName);
            POSDB.AddInParameter(dbCommand, "@BackupFilePath", System.Data.DbType.String, backupFilePath);

            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void PerformDifferentialbackup(string backupFilePath)
        {
            if (string.IsNullOrEmpty(_databaseName))
                throw new Exception("Database name not found from connection string.");

            string query = "";

            // 사용자의 DB Recovery Mode와 상관 없이 Differential 백업을 수행한다.
            query = "BACKUP DATABASE @DatabaseName TO DISK  = @BackupFilePath  WITH  DIFFERENTIAL,  FORMAT,  NAME = 'NPOS Differential Backup'";

            // A differential backup records the changes since the last full backup of the
            // database, so a full backup must already exist for this to succeed.
            DbCommand dbCommand = POSDB.GetSqlStringCommand(query);
            POSDB.AddInParameter(dbCommand, "@DatabaseName", System.Data.DbType.String, _databaseName);
            POSDB.AddInParameter(dbCommand, "@BackupFilePath", System.Data.DbType.String, backupFilePath);

            RunLoggedExecuteNonQuery_Local(dbCommand);
        }
        #endregion

        public void ClearBackupHistory()
        {
            // USE msdb switches context so that the history procedure resolves. It removes this
            // database's rows from the msdb backup tables, after which the GetLast…BackupSetInfo
            // methods return empty tables.
            string sqlText = "USE msdb; " + Environment.NewLine + " EXEC sp_delete_database_backuphistory @DatabaseName";

            DbCommand dbCommand = POSDB.GetSqlStringCommand(sqlText);
            POSDB.AddInParameter(dbCommand, "@DatabaseName", System.Data.DbType.String, _databaseName);

            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        #region "BackupError Methods"
        /// <summary>
        /// True when v_BackupError has any row for the database whose code differs from the
        /// copy-error code. It is the complement of IsCopyErrorExists within one database.
        /// </summary>
        public bool IsBackupErrorExists(string databaseName)
        {
            bool result = false;

            // The enum member is cast to int and embedded as a quoted literal, so the comparison
            // is against its numeric text.
            string query = "select * from v_BackupError where DatabaseName = @DatabaseName and ErrCode != '"+(int)BackRestResponse.BackupCopyError+"'";

            DbCommand dbCommand = POSDB.GetSqlStringCommand(query);
            POSDB.AddInParameter(dbCommand, "@DatabaseName", System.Data.DbType.String, databaseName);

            DataSet dataSet = LoggedGetDataSet(dbCommand);

            if (dataSet.Tables[0].Rows.Count > 0)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// True only for rows whose code equals the copy-error code.
        /// </summary>
        public bool IsCopyErrorExists(string databaseName)
        {
            bool result = false;

            string query = "select * from v_BackupError where DatabaseName = @DatabaseName and ErrCode = '" + (int)BackRestResponse.BackupCopyError + "'";

            DbCommand dbCommand = POSDB.GetSqlStringCommand(query);
            POSDB.AddInParameter(dbCommand, "@DatabaseName", System.Data.DbType.String, databaseName);

            DataSet dataSet = LoggedGetDataSet(dbCommand);

            if (dataSet.Tables[0].Rows.Count > 0)
            {
                result = true;
            }
            return result;
        } 

        /// <summary>
        /// Exact match on both the error code and the database name. UpsertBackupError uses it to
        /// choose between insert and update.
        /// </summary>
        public bool IsErrorExists(string databaseName, string errorCode)
        {
            bool result = false;

            string query = "select * from v_BackupError where ErrCode = @ErrCode and DatabaseName = @DatabaseName";

            DbCommand dbCommand = POSDB.GetSqlStringCommand(query);
            POSDB.AddInParameter(dbCommand, "@ErrCode", System.Data.DbType.String, errorCode);
            POSDB.AddInParameter(dbCommand, "@DatabaseName", System.Data.DbType.String, databaseName);

            DataSet dataSet = LoggedGetDataSet(dbCommand);


            if (dataSet.Tables[0].Rows.Count > 0)
            {
                result = true;
            }
            return result;
        }

        public void UpsertBackupError(string databaseName, string errorCode, string errorMessage)
        {
            DateTime currentDate = AppContext.CurrentDate;
            
            DbCommand dbCommand;
            string sqlCommandText = string.Empty;


            // The existence check and the write are separate round trips. The branch is chosen
            // from the state seen at the check.
            if (!IsErrorExists(databaseName, errorCode))
            {
                // A new row starts with the first and last occurrence both set to the current date
                // and a count of 1.
                sqlCommandText = "spBackupErrorIns";
                dbCommand = POSDB.GetStoredProcCommand(sqlCommandText);
                
                POSDB.AddInParameter(dbCommand, "DatabaseName", System.Data.DbType.String, databaseName);
                POSDB.AddInParameter(dbCommand, "ErrCode", System.Data.DbType.String, errorCode);
                POSDB.AddInParameter(dbCommand, "ErrMessage", System.Data.DbType.String, errorMessage);
                POSDB.AddInParameter(dbCommand, "FirstOccurrence", System.Data.DbType.DateTime, currentDate);
                POSDB.AddInParameter(dbCommand, "LastOccurrence", System.Data.DbType.DateTime, currentDate);
                POSDB.AddInParameter(dbCommand, "OccurrenceCount", System.Data.DbType.Int32, 1);
            }
            else
            {
                // The update sends only the key and the new last-occurrence time. The stored
                // message and first occurrence are not passed.
                sqlCommandText = "spBackupErrorUpd";
                dbCommand = POSDB.GetStoredProcCommand(sqlCommandText);

                POSDB.AddInParameter(dbCommand, "DatabaseName", System.Data.DbType.String, databaseName);
                POSDB.AddInParameter(dbCommand, "ErrCode", System.Data.DbType.String, errorCode);
                POSDB.AddInParameter(dbCommand, "LastOccurrence", System.Data.DbType.DateTime, currentDate);
            }
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        /// <summary>
        /// Removes the database's row for the backup-error code through the shared delete
        /// procedure.
        /// </summary>
        public void DeleteBackupError(string databaseName)
        {
            DbCommand dbCommand;
            string sqlCommandText = "spBackupErrorDel";

            dbCommand = POSDB.GetStoredProcCommand(sqlCommandText);
            POSDB.AddInParameter(dbCommand, "DatabaseName", System.Data.DbType.String, databaseName);
            POSDB.AddInParameter(dbCommand, "ErrorCode", System.Data.DbType.String, (int)BackRestResponse.BackupError);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }
        
        /// <summary>
        /// Same procedure as DeleteBackupError, but keyed by the copy-error code, so the two kinds
        /// of error are cleared independently.
        /// </summary>
        public void DeleteCopyError(string databaseName)
        {
            DbCommand dbCommand;
            string sqlCommandText = "spBackupErrorDel";

            dbCommand = POSDB.GetStoredProcCommand(sqlCommandText);
            POSDB.AddInParameter(dbCommand, "DatabaseName", System.Data.DbType.String, databaseName);
            POSDB.AddInParameter(dbCommand, "ErrorCode", System.Data.DbType.String, (int)BackRestResponse.BackupCopyError);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }
        #endregion

        #region "SQLExecute for Web

        /// <summary>
        /// Store Information - from NPOS and NPOSWEB
        /// </summary>
        public DataSet GetStoreInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Selects the StoreName and CUID columns of v_Store through the base GetDataSet, so
            // the wrappers' timeout and logging do not apply.
            return this.GetDataSet("v_Store", new ColumnList("StoreName", "CUID"), criteria, sortOrder);
        }

        /// <summary>
        /// NPOS System Infomation - from NPOS and NPOSWEB
        /// </summary>
        public DataSet GetSysInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Fixed Version and CP columns of v_SYSInfo, read through the base GetDataSet and not
            // logged.
            return this.GetDataSet("v_SYSInfo", new ColumnList("Version", "CP"), criteria, sortOrder);
        }


        /// <summary>
        /// DataExchange Send Information - from NPOS
        /// </summary>
        public DataSet GetDXSendInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Uses the caller's columns, filter and order on DXSend, read through the base
            // GetDataSet.
            return this.GetDataSet("DXSend", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// DataExchange Receive Information - from NPOS
        /// </summary>
        public DataSet GetDXReceiveInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return this.GetDataSet("DXReceive", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// DataExchange Send Information - from NPOSWEB
        /// </summary>
        public DataSet GetWEBDXSendInfo(string cp)
        {
            // MAX over the rows that match CP. The result is one row whose value is NULL when
            // nothing matches, so callers must handle DBNull.
            string sqlText = "SELECT Max(DXSendId) LastWEBDXSendId From v_DataExchange "
            + " WHERE CP = @CP";
            
            DbCommand dbCommand = WebDB.GetSqlStringCommand(sqlText);
            WebDB.AddInParameter(dbCommand, "@CP", System.Data.DbType.String, cp);

            return WebDB.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// DataExchange Receive Information - from NPOSWEB
        /// </summary>
        public DataSet GetWEBDXReceiveInfo(string cp)
        {
            // Same shape as GetWEBDXSendInfo, but over DXReceiveId.
            string sqlText = "SELECT Max(DXReceiveId) LastWEBDXReceiveId From v_DataExchange "
            + " WHERE CP = @CP";

            DbCommand dbCommand = WebDB.GetSqlStringCommand(sqlText);
            WebDB.AddInParameter(dbCommand, "@CP", System.Data.DbType.String, cp);

            return WebDB.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// Update Last Differential Backup Time - in NPOSWEB
        /// </summary>
        public void UpdateLastDiffBackupTime_Web()
        {
            // Stays 0 when v_Store returns no rows. Only the first row is read when several exist.
            int storeID = 0;
            //------------- Retrieve the StoreID -------------
            
            DataSet dataset = LoggedGetDataSet("v_Store", new ColumnList("StoreId"), null, null);

            if (dataset.Tables[0].Rows.Count > 0)
                storeID =
                    DBValueToCLRConverter.ToInt(
                        dataset.Tables[0].Rows[0]["StoreId"],
                        0);
            // The current date is formatted by Utilities.CreateSQLDateString and the store id is
            // concatenated into the statement, which then runs on WebDB.
            string query =
                "UPDATE SITE SET LastDiffBackupEndTime = " + Utilities.CreateSQLDateString(AppContext.CurrentDate, true)
                + " Where StoreId = " + storeID;

            DbCommand dbCommand = WebDB.GetSqlStringCommand(query);
            WebDB.ExecuteNonQuery(dbCommand);
        }

        #endregion

        #region "Logged-Wrapper SqlDataAccess Methods"

        /// <summary>
        /// qry starts empty so that the catch block has something to log if GetSQL itself throws.
        /// The indent goes up inside try and back down in finally, keeping nested log output
        /// balanced on both success and failure.
        /// </summary>
        private DataSet LoggedGetDataSet(string source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            string qry = "";

            DbCommand cmd;

            try
            {
                if (_logger != null)
                    _logger.IndentLevel += 1;

                qry = GetSQL(source, columnsToFetch, criteria, order);

                WriteLog(4, qry, true);

                cmd = POSDB.GetSqlStringCommand(qry);
                cmd.CommandTimeout = _commandTimeout;

                return GetDataSet(cmd);
            }
            catch (Exception ex)
            {
                // Logged again at level 0 so that the failing SQL appears even when the level-4
                // trace is filtered out.
                WriteLog(0, qry, true);

                LogError(ex);

                throw;
            }
            finally
            {
                if (_logger != null)
                    _logger.IndentLevel -= 1;
            }
        }

        /// <summary>
        /// Same pattern as the criteria overload, but the caller supplies the finished SQL text.
        /// </summary>
        private DataSet LoggedGetDataSet(string query)
        {
            DbCommand cmd;

            try
            {
                if (_logger != null)
                    _logger.IndentLevel += 1;

                WriteLog(4, query, true);

                cmd = POSDB.GetSqlStringCommand(query);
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
                if (_logger != null)
                    _logger.IndentLevel -= 1;
            }
        }

        /// <summary>
        /// The timeout is written onto the caller's command, replacing any value it already had.
        /// The parameterized queries in this class pass through here.
        /// </summary>
        private DataSet LoggedGetDataSet(DbCommand command)
        {
            try
            {
                if (_logger != null)
                    _logger.IndentLevel += 1;

                WriteLog(4, command.CommandText, true);

                command.CommandTimeout = _commandTimeout;

                return GetDataSet(command);
            }
            catch (Exception ex)
            {
                WriteLog(0, command.CommandText, true);

                LogError(ex);

                throw;
            }
            finally
            {
                if (_logger != null)
                    _logger.IndentLevel -= 1;
            }
        }

        /// <summary>
        /// Every backup, history cleanup and error-record write goes through this method.
        /// </summary>
        private void RunLoggedExecuteNonQuery_Local(DbCommand command)
        {
            try
            {
                if (_logger != null)
                    _logger.IndentLevel += 1;

                WriteLog(4, string.Format("Running command: {0}", command.CommandText), true);

                command.CommandTimeout = _commandTimeout;

                POSDB.ExecuteNonQuery(command);
            }
            catch (Exception e)
            {
                // CommandText alone shows only placeholders such as @BackupFilePath. The failure
                // log therefore lists each parameter's name, type and value to record what was
                // actually sent.
                string msg = "Parameter collection state: " + Environment.NewLine;
                foreach (DbParameter p in command.Parameters)
                {
                    msg += "Name: " + p.ParameterName + " Type: " + p.DbType +
                        " Value: " + p.Value + Environment.NewLine;
                }
                WriteLog(0, msg, true);

                LogError(e);

                throw;
            }
            finally
            {
                if (_logger != null)
                    _logger.IndentLevel -= 1;
            }
        }

        /// <summary>
        /// The text overload builds its own command and logs only the raw SQL on failure, because
        /// it has no parameters.
        /// </summary>
        private void RunLoggedExecuteNonQuery_Local(string sqlText)
        {
            DbCommand cmd;

            try
            {
                if (_logger != null)
                    _logger.IndentLevel += 1;

                WriteLog(4, sqlText, true);

                cmd = POSDB.GetSqlStringCommand(sqlText);
                cmd.CommandTimeout = _commandTimeout;

                POSDB.ExecuteNonQuery(cmd);
            }
            catch (Exception ex)
            {
                WriteLog(0, sqlText, true);

                LogError(ex);

                throw;
            }
            finally
            {
                if (_logger != null)
                    _logger.IndentLevel -= 1;
            }
        }
        #endregion

        #region "Logging Helper Methods"
        /// <summary>
        /// Without a logger this does nothing. The level is passed through unchanged, with 0 for
        /// failures and 3 or 4 for trace messages.
        /// </summary>
        private void WriteLog(int logLevel, string text, bool withTimeStamp)
        {
            if (_logger != null)
                _logger.Log(logLevel, text, true);
        }

        /// <summary>
        /// Does nothing when no logger is set. The callers still rethrow the exception.
        /// </summary>
        private void LogError(Exception ex)
        {
            if (_logger != null)
                _logger.LogError(ex);
        }
        #endregion



    } // End of Class
} // End of Namespace
