/*
 * Reads and writes data-sync session records, terminal server flags and license data in two
 * databases: the Oracle store database reached through the inherited POSDB object, and a SQL
 * Server web database opened in the constructor from the web connection string. Sessions are
 * inserted and closed through stored procedures, while most reads build SQL text and run it
 * through the private GetDataSet overloads, which apply the configured command timeout. License
 * allocation is kept as a BLOB in ADMCMP and is read and written with Oracle-specific commands and
 * transactions. Several interface members throw NotSupportedException or do nothing.
 */
namespace Common.DataSync.DataAccess.Oracle
{
    using VeldeBex;
    using VeldeBex.Core;
    using VeldeBex.Security;
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using Common.Types.DataSync;
    using System.Transactions;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using global::Oracle.ManagedDataAccess.Client;
    using AppContext = VeldeBex.AppContext;
    using SortOrder = VeldeBex.Core.SortOrder;

    public class SessionManagerDataAccess : DataAccessBaseOracle, ISessionManagerDataAccess
    {
        /// <summary>
        /// SQL Server database for the web side; commands sent through it use @-prefixed
        /// parameters, while POSDB commands use Oracle's colon prefix.
        /// </summary>
        private Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase WebDB;
        /// <summary>
        /// Set once in the constructor and applied to most commands on the instance.
        /// </summary>
        private int _commandTimeout;
        public SessionManagerDataAccess()
        {
            this.WebDB = new Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase(AppContext.WebConnectionString);
            // Indexing Settings["CommandTimeout"] yields null when the key is absent; that reads
            // as an empty value.
            string cmdTimeout = AppContext.AppSettings.Settings["CommandTimeout"]?.Value;
            // For example, a setting of 60 gives 60-second commands, and an empty or absent
            // setting gives 300; other text goes to the converter with 300 as its default.
            if (!string.IsNullOrEmpty(cmdTimeout))
                _commandTimeout = DBValueToCLRConverter.ToInt(cmdTimeout, 300);
            else
                _commandTimeout = 300;
        }

        public void CreateSession(int sessionId, DateTime startTime, string runMode, string baseLogFile, string terminalName)
        {
            string procName = "P_DXSESSIONLOG_INS";
            // The p_ names must match the arguments of the stored procedure.
            DbCommand dbCommand = POSDB.GetStoredProcCommand(procName);

            POSDB.AddInParameter(dbCommand, "p_id", DbType.Int32, sessionId);
            POSDB.AddInParameter(dbCommand, "p_starttime", DbType.DateTime, startTime);
            POSDB.AddInParameter(dbCommand, "p_logfile", DbType.String, baseLogFile);
            POSDB.AddInParameter(dbCommand, "p_runmode", DbType.String, runMode);
            POSDB.AddInParameter(dbCommand, "p_terminalname", DbType.String, terminalName);
            dbCommand.CommandTimeout = _commandTimeout;
            POSDB.ExecuteNonQuery(dbCommand);
        }

        public void CloseSession(int sessionId, DateTime closeTime)
        {
            // Keyed by the same p_id that CreateSession inserted, so it only updates a session
            // that was created first.
            string procName = "P_DXSESSIONLOG_UPD";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(procName);

            POSDB.AddInParameter(dbCommand, "p_id", DbType.Int32, sessionId);
            POSDB.AddInParameter(dbCommand, "p_endtime", DbType.DateTime, closeTime);
            dbCommand.CommandTimeout = _commandTimeout;
            POSDB.ExecuteNonQuery(dbCommand);
        }

        public void UpdateLogFile(string logFileName, int sessionId)
        {
            // The id is an int, so it is joined into the text as digits; the file name is bound as
            // a parameter. No CommandTimeout is set, so this command keeps the default it gets
            // from POSDB.
            string query = "UPDATE DXSessionLog SET LogFile = :p_logfile WHERE Id = " + sessionId;
            DbCommand dbCommand = POSDB.GetSqlStringCommand(query);
            POSDB.AddInParameter(dbCommand, "p_logfile", DbType.String, logFileName);
            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Does nothing; callers return without touching either database.
        /// </summary>
        public void UpdateBackupStatus(string backupStatus, int sessionId)
        {
        }

        public DataSet GetSessionInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("V_DXSESSIONLOG", columnsToFetch, criteria, sortOrder);
        }

        public bool IsServiceInstalledInMultipleTerminal()
        {
            // True only when two or more terminals have IsServer = 1; one or none gives false.
            DataSet dsTerminalDetails = GetDataSet("ADMTERMINAL", null, new FilterCriteria("IsServer = 1"), null);
            return dsTerminalDetails.Tables[0].Rows.Count > 1 ? true : false;
        }

        /// <summary>
        /// Sets ISSERVER to 1 or 0 on the row whose TERMINALCODE matches. A null id is passed as
        /// a database null parameter, so no row matches it.
        /// </summary>
        public void MarkCurrentTerminalAsServer(int? currentTerminalId, bool isServer)
        {
            // isServer true gives "SET ISSERVER = 1", false gives "SET ISSERVER = 0".
            int serverFlag = isServer ? 1 : 0;
            string query = "UPDATE ADMTERMINAL SET ISSERVER = " + serverFlag + " WHERE TERMINALCODE = :p_terminalcode";
            DbCommand dbCommand = POSDB.GetSqlStringCommand(query);
            POSDB.AddInParameter(dbCommand, "p_terminalcode", DbType.Int32, (object)currentTerminalId ?? DBNull.Value);
            POSDB.ExecuteNonQuery(dbCommand);
        }

        public int GetCurrentTerminalId(string terminalName)
        {
            DbCommand dbCommand = POSDB.GetSqlStringCommand("SELECT * FROM ADMTERMINAL WHERE TERMINALNAME = :p_terminalname");
            POSDB.AddInParameter(dbCommand, "p_terminalname", DbType.String, terminalName);
            dbCommand.CommandTimeout = _commandTimeout;
            DataSet dsCurrentTerminal = GetDataSet(dbCommand);
            // An unknown terminal name yields 0. If several rows share the name, the first row
            // returned decides. A null TERMINALCODE converts to the default 0.
            if (dsCurrentTerminal.Tables[0].Rows.Count == 0)
                return 0;
            return DBValueToCLRConverter.ToInt(dsCurrentTerminal.Tables[0].Rows[0]["TERMINALCODE"], 0);
        }

        public string GetWebCPInHO()
        {
            // Reads only the first row; if PackDef has no rows, Rows[0] throws.
            DataSet dsWebCP = GetDataSet("select WebCP from GateWay.PackDef");
            return DBValueToCLRConverter.ToString(dsWebCP.Tables[0].Rows[0]["WEBCP"], "");
        }

        public string GetWebCP()
        {
            string webCP = "";
            SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder();
            connectionStringBuilder.ConnectionString = AppContext.WebConnectionString;
            // The database name comes from the Initial Catalog of the web connection string. For
            // example, a catalog named Web gives "Select * from Web.sys.Tables where name =
            // 'Web_Info'".
            string databaseName = connectionStringBuilder.InitialCatalog;
            DataSet dsIt = WebDB.ExecuteDataSet(CommandType.Text, "Select * from " + databaseName + ".sys.Tables where name = 'Web_Info'");
            // Web_Info is queried only after sys.Tables confirms that it exists. A missing table,
            // or an empty one, returns "" instead of failing.
            if (dsIt.Tables[0].Rows.Count > 0)
            {
                dsIt = WebDB.ExecuteDataSet(CommandType.Text, "Select WebCP from Web_Info");
                if (dsIt.Tables[0].Rows.Count > 0)
                    webCP = DBValueToCLRConverter.ToString(dsIt.Tables[0].Rows[0]["WebCP"], "");
            }
            return webCP;
        }

        public string GetWebCPInStore()
        {
            // Always returns an empty string.
            return "";
        }

        public DataSet GetLicenseDetails()
        {
            // Returns the whole table: no column list, filter or sort.
            return GetDataSet("Gateway.Packdef", null, null, null);
        }

        public byte[] GetLicenseAllocation_Local()
        {
            byte[] licenseAllocation = null;
            // Uses its own connection rather than POSDB so the column can be read through
            // OracleDataReader as an OracleBlob.
            OracleConnection conn = new OracleConnection(POSDB.ConnectionString);
            conn.Open();
            string strSQL = "Select CMPALLOC from ADMCMP";
            OracleCommand cmd = new OracleCommand(strSQL, conn);

            global::Oracle.ManagedDataAccess.Types.OracleBlob licenseData = null;
            try
            {
                cmd.Transaction = cmd.Connection.BeginTransaction();
                using (OracleDataReader reader = cmd.ExecuteReader())
                {
                    // Only the first ADMCMP row is read. With no rows, Read returns false and
                    // GetOracleBlob throws; the finally block still releases the connection and
                    // command.
                    reader.Read();

                    licenseData = reader.GetOracleBlob(0);

                    // The buffer is sized from the BLOB length, and Convert.ToInt32 throws if that
                    // length is beyond int range.
                    licenseAllocation = new byte[licenseData.Length];
                    licenseData.Read(licenseAllocation, 0, Convert.ToInt32(licenseData.Length));
                }
                cmd.Transaction.Commit();
            }
            finally
            {
                // The BLOB is disposed before its connection is closed.
                if (licenseData != null)
                    licenseData.Dispose();
                conn.Close();
                cmd.Dispose();
                conn.Dispose();
            }
            return licenseAllocation;
        }

        public DataSet GetLicenseData_Local()
        {
            string sql = string.Empty;

            sql = "Select SW_LicenseData from Gateway.PackDef";

            return GetDataSet(sql);
        }

        public void UpdateLICSData_Siteparent_Web(string licenseData)
        {
            // No WHERE clause, so every SiteParent row gets the same LD value.
            string updateSQL = "UPDATE SiteParent SET LD = @LD";
            DbCommand dbCmd = WebDB.GetSqlStringCommand(updateSQL);
            WebDB.AddInParameter(dbCmd, "@LD", DbType.String, licenseData);
            WebDB.ExecuteNonQuery(dbCmd);
        }

        public void UpdateLICSACKData_Site_Web(int storeId, string licenseData)
        {
            // This member and the others that throw NotSupportedException fail on every call.
            throw new NotSupportedException();
        }

        public void UpdateSiteLICS_Local(string licenseData)
        {
            throw new NotSupportedException();
        }

        public void UpdateLicenseAllocation_Web(int storeId, string licenseAllocation)
        {
            // storeId is joined into the text as digits, while the TI value is bound as a
            // parameter.
            string strSQL = "UPDATE Site SET TI = @TI where storeId = " + storeId;
            DbCommand dbCmd = WebDB.GetSqlStringCommand(strSQL);
            WebDB.AddInParameter(dbCmd, "@TI", DbType.String, licenseAllocation);
            WebDB.ExecuteNonQuery(dbCmd);
        }

        public void UpdateLicsData(byte[] licsData)
        {
            using (TransactionScope TS = TransactionScopeFactory.CreateTransactionScope())
            {
                // Takes the connection tied to the ambient transaction for POSDB, so this update
                // joins any work already done in the same scope. It is opened only if still
                // closed.
                DbConnection conn = TransactionScopeConnections.GetConnection(POSDB).Connection;
                if (conn.State != ConnectionState.Open)
                    conn.Open();

                // No WHERE clause, so every ADMCMP row receives the same bytes.
                string strSQL = "UPDATE ADMCMP SET CMPALLOC = :LICDATA";
                // Built as an OracleCommand so the byte array can be bound with OracleDbType.Blob.
                OracleCommand cmd = new OracleCommand(strSQL, (OracleConnection)conn);
                OracleParameter param = cmd.Parameters.Add(":LICDATA", OracleDbType.Blob);
                param.Direction = ParameterDirection.Input;
                param.Value = licsData;
                
                cmd.ExecuteNonQuery();
                // Reached only when the update succeeds; if ExecuteNonQuery throws, the scope is
                // disposed without Complete and the transaction rolls back.
                TS.Complete();
            }
        }

        public DataSet GetSiteInfo_Local()
        {
            throw new NotSupportedException();
        }

        public void UpdateSiteParent_Local(string licenseData)
        {
            throw new NotSupportedException();
        }

        public void UpdateSiteParentInfo_Local(int? passwordExpiryDays, string isStrongPassEnforced)
        {
            throw new NotSupportedException();
        }


        public DataSet GetSite_Local(int siteCode)
        {
            string sql = string.Empty;
            // siteCode is an int, so the text holds only digits.
            sql = "Select * from AdmSite where code = " + siteCode;
            return GetDataSet(sql);
        }

        public DataSet GetSiteInfo_Web(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Builds the view query with the inherited GetSQL and runs it on the web database
            // rather than POSDB.
            string getQuery = GetSQL("v_Site", null, null, null);
            DataSet dsSite = WebDB.ExecuteDataSet(CommandType.Text, getQuery);
            return dsSite;
        }

        public DataSet GetSiteParentInfo_Web()
        {
            string getQuery = GetSQL("v_SiteParent", null, null, null);
            DataSet dsSite = WebDB.ExecuteDataSet(CommandType.Text, getQuery);
            return dsSite;
        }

        public DataSet GetSiteParentInfo_Local()
        {
            throw new NotSupportedException();
        }


        public DataSet GetLastFullBackupSetInfo(string databaseName)
        {
            throw new NotSupportedException();
        }

        public DataSet GetBackupMediaFamilyInfo(FilterCriteria criteria)
        {
            throw new NotSupportedException();
        }

        public DataSet GetDXReceiveInfo()
        {
            throw new NotSupportedException();
        }

        public DataSet GetStoreParent_Local()
        {
            string sql = string.Empty;
            // Returns only the password-policy columns of ADMCMPPROF.
            sql = "SELECT PASSWORDEXPIRYDAYS, ISSTRONGPASSENFORCED FROM ADMCMPPROF";
            return GetDataSet(sql);
        }

        /// <summary>
        /// Turns a table or view name plus optional columns, filter and sort into SQL through
        /// GetSQL, then runs it on POSDB with the configured timeout.
        /// </summary>
        private DataSet GetDataSet(string source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            string query = "";
            query = GetSQL(source, columnsToFetch, criteria, order);
            DbCommand dbStrCmd = POSDB.GetSqlStringCommand(query);
            dbStrCmd.CommandTimeout = _commandTimeout;
            return GetDataSet(dbStrCmd);
        }

        /// <summary>
        /// Runs ready-made SQL text on POSDB with the configured timeout.
        /// </summary>
        private DataSet GetDataSet(string query)
        {
            DbCommand dbStrCmd = POSDB.GetSqlStringCommand(query);
            dbStrCmd.CommandTimeout = _commandTimeout;
            return GetDataSet(dbStrCmd);
        }

        private void ExecuteNonQuery(DbCommand command)
        {
            command.CommandTimeout = _commandTimeout;

            // A command that already has a connection runs on it directly, for example one
            // attached to an open transaction; otherwise POSDB supplies and manages the
            // connection.
            if (command.Connection != null)
                command.ExecuteNonQuery();
            else
                POSDB.ExecuteNonQuery(command);
        }

        private void ExecuteNonQuery(string sqlText)
        {
            DbCommand dbStrCmd = POSDB.GetSqlStringCommand(sqlText);
            dbStrCmd.CommandTimeout = _commandTimeout;
            POSDB.ExecuteNonQuery(dbStrCmd);
        }

        public void UpdateStoreParent_Web(int? passwordExpiryDays, string isStrongPassEnforced)
        {
            string strSQL = "UPDATE SITEPARENT SET PASSWORDEXPIRYDAYS = @PASSWORDEXPIRYDAYS, ISSTRONGPASSENFORCED = @ISSTRONGPASSENFORCED";

            DbCommand dbCmd = WebDB.GetSqlStringCommand(strSQL);
            // A null expiry becomes DBNull, so the column is cleared rather than set to 0. The
            // update has no WHERE clause and touches every SITEPARENT row.
            WebDB.AddInParameter(dbCmd, "@PASSWORDEXPIRYDAYS", DbType.Int32, passwordExpiryDays.HasValue ? (object)passwordExpiryDays.Value : DBNull.Value);
            WebDB.AddInParameter(dbCmd, "@ISSTRONGPASSENFORCED", DbType.String, (object)isStrongPassEnforced ?? DBNull.Value);
            WebDB.ExecuteNonQuery(dbCmd);
        }

        /// <summary>
        /// Unlike the int? overload, which throws NotSupportedException, this string overload does
        /// nothing.
        /// </summary>
        public void UpdateSiteParentInfo_Local(string passwordExpiryDays, string isStrongPassEnforced)
        {

        }
    }
}
