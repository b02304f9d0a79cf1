/*
 * Reads and writes session, terminal, store and backup records for a data-sync process against two
 * SQL Server databases: the local one reached through the inherited POSDB, and a web one held in
 * WebDB. A session row in DXSessionLog is created by CreateSession, amended by UpdateLogFile and
 * UpdateBackupStatus, and closed by CloseSession, all located by the sessionId the caller passes
 * in. Most reads build SQL through the base GetSQL and run it through the private GetDataSet
 * helpers, which apply the configured command timeout. WebDB serves GetWebCP and the _Web methods
 * that have a body; every other query goes to POSDB.
 */
namespace Common.DataSync.DataAccess.SQL
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using VeldeBex;
    using VeldeBex.Core;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
    using Common.Types.DataSync;
    using SortOrder = VeldeBex.Core.SortOrder;
    
    public partial class SessionManagerDataAccess : DataAccessBaseSQL, ISessionManagerDataAccess
    {
		/// <summary>
		/// Timeout in seconds applied to most POSDB commands; it is set once in the constructor and
		/// not changed afterwards.
		/// </summary>
		int _commandTimeout;
        /// <summary>
        /// Built from the web connection string; commands run on it never receive _commandTimeout,
        /// so they keep the provider's default timeout.
        /// </summary>
        SqlDatabase WebDB;
        public SessionManagerDataAccess()
		{
            WebDB = new SqlDatabase(VeldeBex.AppContext.WebConnectionString);
			
            // The ?. yields null when the CommandTimeout key is absent, so a missing or empty
            // setting takes the 300-second branch instead of throwing; otherwise the text is
            // converted with 300 passed as the fallback, e.g. "600" gives 600.
            string strCommandTimeout = VeldeBex.AppContext.AppSettings.Settings["CommandTimeout"]?.Value;
            if (!string.IsNullOrEmpty(strCommandTimeout))
				_commandTimeout = DBValueToCLRConverter.ToInt(strCommandTimeout, 300);
			else
				_commandTimeout = 300;
		}

		/// <summary>
		/// The caller supplies the session id, and later calls to UpdateLogFile, UpdateBackupStatus
		/// and CloseSession must pass the same sessionId to reach this row.
		/// </summary>
		public void CreateSession(int sessionId, 
							      DateTime startTime, 
							      string runMode, 
							      string baseLogFile,
                                  string terminalName)
		{
			string storedProcedureName = "spDxSessionlogIns";
			DbCommand command = POSDB.GetStoredProcCommand(storedProcedureName);
            POSDB.AddInParameter(command, "@DxSessionlogId", System.Data.DbType.Int32, sessionId);
            POSDB.AddInParameter(command, "@StartTime", System.Data.DbType.DateTime, startTime);
            POSDB.AddInParameter(command, "@RunMode", System.Data.DbType.String, runMode);
            POSDB.AddInParameter(command, "@LogFile", System.Data.DbType.String, baseLogFile);
            POSDB.AddInParameter(command, "@TerminalName", System.Data.DbType.String, terminalName);
			command.CommandTimeout = _commandTimeout;
			POSDB.ExecuteNonQuery(command);
		}

		 /// <summary>
		 /// This update and UpdateBackupStatus don't set _commandTimeout, unlike the stored
		 /// procedure calls. A null file name is stored as an empty string, and if no row has this
		 /// Id nothing changes and no error is raised.
		 /// </summary>
		 public void UpdateLogFile(string logFileName, int sessionId)
		{
            string sql = "UPDATE DXSessionLog SET LogFile = @LogFile WHERE Id = @Id";
            DbCommand command = POSDB.GetSqlStringCommand(sql);
            POSDB.AddInParameter(command, "@LogFile", System.Data.DbType.String, logFileName ?? string.Empty);
            POSDB.AddInParameter(command, "@Id", System.Data.DbType.Int32, sessionId);
            POSDB.ExecuteNonQuery(command);
		}

        /// <summary>
        /// Same pattern as UpdateLogFile, but for the BackupStatus column; a null status is stored
        /// as an empty string.
        /// </summary>
        public void UpdateBackupStatus(string backupStatus, int sessionId)
        {
            string sql = "UPDATE DXSessionLog SET BackupStatus = @BackupStatus WHERE Id = @Id";
            DbCommand command = POSDB.GetSqlStringCommand(sql);
            POSDB.AddInParameter(command, "@BackupStatus", System.Data.DbType.String, backupStatus ?? string.Empty);
            POSDB.AddInParameter(command, "@Id", System.Data.DbType.Int32, sessionId);
            POSDB.ExecuteNonQuery(command);
        }

		/// <summary>
		/// Only the end time is sent, keyed by the same id that CreateSession inserted.
		/// </summary>
		public void CloseSession(int sessionId, DateTime closeTime)
		{
			string storedProcedureName = "spDxSessionlogUpd";
			DbCommand command = POSDB.GetStoredProcCommand(storedProcedureName);
			POSDB.AddInParameter(command, "@DxSessionlogId", System.Data.DbType.Int32, sessionId);
			POSDB.AddInParameter(command, "@Endtime", System.Data.DbType.DateTime, closeTime);
			command.CommandTimeout = _commandTimeout;
			POSDB.ExecuteNonQuery(command);
		}

		public DataSet GetSessionInfo(ColumnList columnsToFetch, 
									  FilterCriteria criteria, 
									  SortOrder sortOrder)
		{
			return GetDataSet("V_DXSESSIONLOG", columnsToFetch, criteria, sortOrder);
		}

        /// <summary>
        /// Returns true only when at least two terminals carry IsServer = 1; one or none gives
        /// false.
        /// </summary>
        public System.Boolean IsServiceInstalledInMultipleTerminal()
        {
            DataSet ds = GetDataSet("v_Terminal", null,
                                                new FilterCriteria("IsServer = 1"), 	 
                                                null);
            return ds.Tables[0].Rows.Count > 1;
        }

        public void MarkCurrentTerminalAsServer(int? currentTerminalId, System.Boolean isServer)
        {
            // Because serverFlag comes from a bool, only the literal 1 or 0 can be placed into the
            // SQL text.
            int serverFlag = isServer ? 1 : 0;
            // A null currentTerminalId is passed as a database null parameter, so no row matches
            // it.
            string sql = "UPDATE v_Terminal SET IsServer = " + serverFlag + " WHERE TerminalId = @TerminalId";
            DbCommand command = POSDB.GetSqlStringCommand(sql);
            POSDB.AddInParameter(command, "@TerminalId", DbType.Int32, (object)currentTerminalId ?? DBNull.Value);
            POSDB.ExecuteNonQuery(command);
        }

        /// <summary>
        /// A null name is sent as an empty string. No match returns 0, and when several terminals
        /// share the name, the Id of the first returned row is used.
        /// </summary>
        public System.Int32 GetCurrentTerminalId(System.String terminalName)
        {
            string sql = "SELECT * FROM TERMINAL WHERE NAME = @Name";
            DbCommand command = POSDB.GetSqlStringCommand(sql);
            command.CommandTimeout = _commandTimeout;
            POSDB.AddInParameter(command, "@Name", System.Data.DbType.String, terminalName ?? string.Empty);
            DataSet ds = GetDataSet(command);

            if (ds.Tables[0].Rows.Count == 0)
                return 0;

            return DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["Id"], 0);
        }

        public System.String GetWebCPInHO()
        {
            return "";
        }

        public System.String GetWebCP()
        {
            string WebCP = "";

            SqlConnectionStringBuilder str = new SqlConnectionStringBuilder();
            str.ConnectionString = VeldeBex.AppContext.WebConnectionString;
            string dnsName = str.InitialCatalog;

            // Checks sys.tables of the catalog named in the web connection string before reading
            // Web_Info, so a web database without that table yields an empty string rather than an
            // error. Any ] in the catalog name is doubled so it stays inside the bracketed
            // identifier, e.g. Web]Db becomes [Web]]Db].
            DataSet ds = WebDB.ExecuteDataSet(System.Data.CommandType.Text, "Select * from [" + dnsName.Replace("]", "]]") + "].sys.Tables where name = 'Web_Info'");

            if (ds.Tables[0].Rows.Count > 0)
            {
                ds = WebDB.ExecuteDataSet(System.Data.CommandType.Text, "Select WebCP from Web_Info");

                // Only the first row is read, and a database null becomes an empty string through
                // the fallback.
                if (ds.Tables[0].Rows.Count > 0)
                    WebCP = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["WebCP"], "");
            }
            return WebCP;
        }

        /// <summary>
        /// Row 0 is indexed without checking the count, so v_SysInfo must return at least one row,
        /// otherwise this throws.
        /// </summary>
        public System.String GetWebCPInStore()
        {
            string sql = "select WebCP from v_SysInfo";
            DataSet ds = this.GetDataSet(sql);
            return DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["WEBCP"], "");
        }

        /// <summary>
        /// The SQL built by the base class runs on WebDB rather than POSDB, and it gets no
        /// _commandTimeout.
        /// </summary>
        public System.Data.DataSet GetSiteInfo_Web(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            string sql = base.GetSQL("v_Site", columnsToFetch, criteria, sortOrder);
            DataSet ds = WebDB.ExecuteDataSet(System.Data.CommandType.Text, sql);
            return ds;
        }

        /// <summary>
        /// Reads the local v_StoreParent view; GetSiteParentInfo_Web reads v_SiteParent on the web
        /// database.
        /// </summary>
        public System.Data.DataSet GetSiteParentInfo_Local()
        {
            string sql = base.GetSQL("v_StoreParent", null, null, null);
            return this.GetDataSet(sql);
        }

        public System.Data.DataSet GetSiteParentInfo_Web()
        {
            string sql = base.GetSQL("v_SiteParent", null, null, null);
            DataSet ds = WebDB.ExecuteDataSet(System.Data.CommandType.Text, sql);
            return ds;
        }

        public System.Data.DataSet GetLicenseDetails()
        {
            return null;
        }

        /// <summary>
        /// Having no WHERE clause, the update writes LD to every STOREPARENT row. A null value
        /// becomes an empty string, and the private ExecuteNonQuery applies the timeout.
        /// </summary>
        public void UpdateSiteParent_Local(string licenseData)
        {
            string sPlugIn = "";
            sPlugIn = "UPDATE STOREPARENT SET LD = @LD";

            DbCommand command = POSDB.GetSqlStringCommand(sPlugIn);
            POSDB.AddInParameter(command, "@LD", System.Data.DbType.String, licenseData ?? string.Empty);
            ExecuteNonQuery(command);
        }

        /// <summary>
        /// Unlike the other updates, nulls here are written as database NULL rather than empty
        /// strings; every STOREPARENT row is updated.
        /// </summary>
        public void UpdateSiteParentInfo_Local(int? passwordExpiryDays, string isStrongPassEnforced)
        {
            String sPlugIn = "";
            sPlugIn = "UPDATE STOREPARENT SET PASSWORDEXPIRYDAYS = @PasswordExpiryDays, ISSTRONGPASSENFORCED = @IsStrongPassEnforced";

            DbCommand command = POSDB.GetSqlStringCommand(sPlugIn);
            POSDB.AddInParameter(command, "@PasswordExpiryDays", System.Data.DbType.Int32,
                                 passwordExpiryDays.HasValue ? (object)passwordExpiryDays.Value : DBNull.Value);
            POSDB.AddInParameter(command, "@IsStrongPassEnforced", System.Data.DbType.String,
                                 (object)isStrongPassEnforced ?? DBNull.Value);
            ExecuteNonQuery(command);
        }

        public System.Data.DataSet GetSiteInfo_Local()
        {
            return GetDataSet("STORE", null, null, null);
        }

        /// <summary>
        /// Only the Site row matching storeId is changed. The update calls WebDB's own
        /// ExecuteNonQuery because the private helper always targets POSDB.
        /// </summary>
        public void UpdateLICSACKData_Site_Web(int storeId, string licenseData)
        {
            string sql = "UPDATE Site SET TA = @TA where storeId = @StoreId";
            DbCommand command = WebDB.GetSqlStringCommand(sql);
            WebDB.AddInParameter(command, "@TA", System.Data.DbType.String, licenseData ?? string.Empty);
            WebDB.AddInParameter(command, "@StoreId", System.Data.DbType.Int32, storeId);
            WebDB.ExecuteNonQuery (command);
        }

        /// <summary>
        /// With no WHERE clause, every STORE row receives the TI value; a null becomes an empty
        /// string.
        /// </summary>
        public void UpdateSiteLICS_Local(string licenseData)
        {
            string sPlugIn = "";
            sPlugIn = "UPDATE STORE SET TI = @TI";

            DbCommand command = POSDB.GetSqlStringCommand(sPlugIn);
            POSDB.AddInParameter(command, "@TI", System.Data.DbType.String, licenseData ?? string.Empty);
            ExecuteNonQuery(command);
        }

        public System.Data.DataSet GetLastFullBackupSetInfo(System.String databaseName)
        {
            // In msdb.dbo.backupset, type 'D' marks full database backups; top 1 with descending
            // backup_start_date keeps the newest, and an empty table comes back when none exists.
            string sql = "select top 1 * from msdb.dbo.backupset where database_name = @DatabaseName AND type = 'D' order by backup_start_date desc";
            DbCommand command = POSDB.GetSqlStringCommand(sql);
            command.CommandTimeout = _commandTimeout;
            POSDB.AddInParameter(command, "@DatabaseName", System.Data.DbType.String, databaseName ?? string.Empty);
            return GetDataSet(command);
        }

        public System.Data.DataSet GetBackupMediaFamilyInfo(VeldeBex.Core.FilterCriteria criteria)
        {
            // Queries msdb on the server behind POSDB, so the login used there needs read access
            // to msdb.
            return this.GetDataSet("msdb.dbo.backupmediafamily", null, criteria, null);
        }

        public System.Data.DataSet GetDXReceiveInfo()
        {
            // Yields one row whose ReceiveCount column counts the dxreceive rows with status 30.
            string sql = "select count(*) ReceiveCount from dxreceive where status = 30";
            return this.GetDataSet(sql);
        }

        public void UpdateStoreParent_Web(int? passwordExpiryDays, string isStrongPassEnforced)
        {
            
        }

        #region Private
		/// <summary>
		/// Builds the text with base.GetSQL, then hands the command to the DbCommand overload, so
		/// every read routed through here uses _commandTimeout.
		/// </summary>
		DataSet GetDataSet(string source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
		{
			string sqlText = "";
			sqlText = base.GetSQL (source, columnsToFetch, criteria, order);
			DbCommand command = POSDB.GetSqlStringCommand(sqlText);
			command.CommandTimeout = _commandTimeout;
			return GetDataSet(command);
		}

        /// <summary>
        /// Runs raw SQL text as a read on POSDB with the configured timeout.
        /// </summary>
        DataSet GetDataSet(string query)
        {
            DbCommand command = POSDB.GetSqlStringCommand(query);
            command.CommandTimeout = _commandTimeout; 
            return GetDataSet(command);
        }

        void ExecuteNonQuery(DbCommand command)
        {
            command.CommandTimeout = _commandTimeout;
            // A command without a connection is run by POSDB, which opens and closes its own; a
            // command already bound to a connection runs on it directly, and that connection must
            // already be open.
            if (command.Connection == null)
                POSDB.ExecuteNonQuery(command);
            else
                command.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs raw SQL text as a non-query on POSDB with the configured timeout.
        /// </summary>
        void ExecuteNonQuery(string sqlText)
        {
            DbCommand command = POSDB.GetSqlStringCommand(sqlText);
            command.CommandTimeout = _commandTimeout; 
            POSDB.ExecuteNonQuery(command);
        }
        #endregion
    }
}
