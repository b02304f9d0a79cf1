/*
 * Reads data-exchange send and receive records for a dashboard and maintains them, mostly through
 * the inherited POSDB, which the BLOB and purge methods reach through Oracle connections; one
 * status update goes instead to the separate database held in WebDB. The dashboard queries build a
 * fixed column list and a date filter, have the query reader turn them into SQL text, and merge
 * the first result table into a typed table. Other methods read stored file data as BLOBs, rewrite
 * a status along with a hash signature of status and id, and delete single or aged records inside
 * a transaction scope, data rows before their parent rows. Dates reach the SQL as TO_DATE literals
 * built by ToOracleDate.
 */
using Common.DataSync.Business;
using Common.Types.DataExchangeDashboard;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Oracle.ManagedDataAccess.Client;
using Oracle.ManagedDataAccess.Types;
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Transactions;
using AppContext = VeldeBex.AppContext;
using ColumnList = VeldeBex.Core.ColumnList;
using Logger = VeldeBex.Logger;

namespace Common.DataExchange.DataAccess.Oracle
{
    public class DataExchangeDashboardDataAccess : DataAccessBaseOracle, IDataExchangeDashboardDataAccess
    {
        /// <summary>
        /// Turns a column list, filter and sort order into the SQL text for the send and receive
        /// views; every dashboard and unprocessed-data query goes through it.
        /// </summary>
        private QueryReaderALMEREL _queryReader;
        /// <summary>
        /// Second database, opened from AppContext.WebConnectionString; only
        /// UpdateDataExchangeStatus_Web writes to it, while every other method uses the inherited
        /// POSDB.
        /// </summary>
        private SqlDatabase WebDB;
        public DataExchangeDashboardDataAccess()
        {
            _queryReader = new QueryReaderALMEREL();
            string connString = AppContext.WebConnectionString;
            WebDB = new SqlDatabase(connString);
        }

        /// <summary>
        /// Formats with the invariant culture so the text always matches the TO_DATE mask, whatever
        /// the thread culture; for example 2:05:09 PM renders as 14:05:09 under HH:mm:ss, which
        /// HH24:MI:SS reads back. The result is an SQL fragment that callers wrap in TRUNC to drop
        /// the time of day.
        /// </summary>
        private static string ToOracleDate(DateTime value)
        {
            return "TO_DATE('" + value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "', 'YYYY-MM-DD HH24:MI:SS')";
        }

        public DataExchangeDashboardCollection.ReceiveDataDataTable GetReceiveData(ColumnList columnList, FilterCriteria criteria, SortOrder order)
        {
            // The query always selects these fifteen columns; they are the source columns merged
            // into the typed receive table below.
            ColumnList columnList1 = new ColumnList(
                "SenderName",
                "SenderCUID",
                "DxReceiveId",
                "WebDxId",
                "SendDxId",
                "Status",
                "StatusDisplay",
                "DxReceiveSessionId",
                "ReceiveSessionStartTime",
                "ReceiveSessionEndTime",
                "DxProcessSessionId",
                "ProcessSessionStartTime",
                "ProcessSessionEndTime",
                "ReceiveError",
                "DxEvents"
            );

            // The cutoff is midnight seven calendar days before now, so a call made late in the
            // day covers nearly eight days of LASTMODIFIEDON values; the caller's sort order is
            // passed through unchanged.
            DateTime oneWeekbackDate = DateTime.Now.AddDays(-7);
            FilterCriteria criteria1 = new FilterCriteria("LASTMODIFIEDON >= TRUNC(" + ToOracleDate(oneWeekbackDate) + ")");

            string sqlText = _queryReader.ReadDXReceiveQuery(string.Empty, columnList1, criteria1, order);

            DataExchangeDashboardCollection.ReceiveDataDataTable resultTable = new DataExchangeDashboardCollection.ReceiveDataDataTable();

            // Merge copies the first result table into the typed table; MissingSchemaAction.Ignore
            // drops any result column the typed schema lacks instead of adding it, and passing
            // false for preserveChanges lets the incoming values win.
            resultTable.Merge(GetDataSet(sqlText).Tables[0], false, MissingSchemaAction.Ignore);

            return resultTable;
        }

        public DataExchangeDashboardCollection.SendDataDataTable GetSendData(ColumnList columnList, FilterCriteria criteria, SortOrder order)
        {
            // Sixteen columns, the receive list's counterparts plus SendError, feed the typed send
            // table.
            ColumnList columnList1 = new ColumnList(
                "ReceiverName",
                "ReceiverCUID",
                "DxSendId",
                "WebDxId",
                "ReceiveDxId",
                "Status",
                "StatusDisplay",
                "DxSendSessionId",
                "SendSessionStartTime",
                "SendSessionEndTime",
                "DxCollectionSessionId",
                "CollectionSessionStartTime",
                "CollectionSessionEndTime",
                "SendError",
                "ReceiveError",
                "DxEvents"
            );

            // Same seven-day LASTMODIFIEDON window as the receive query, counted from midnight.
            DateTime oneWeekbackDate = DateTime.Now.AddDays(-7);
            FilterCriteria criteria1 = new FilterCriteria("LASTMODIFIEDON >= TRUNC(" + ToOracleDate(oneWeekbackDate) + ")");

            string sqlText = _queryReader.ReadDXSendQuery(string.Empty, columnList1, criteria1, order);

            DataExchangeDashboardCollection.SendDataDataTable resultTable = new DataExchangeDashboardCollection.SendDataDataTable();

            resultTable.Merge(GetDataSet(sqlText).Tables[0], false, MissingSchemaAction.Ignore);

            return resultTable;
        }

        public DataExchangeDashboardCollection.SendDataDataTable GetSendData(DateTime dateFrom, DateTime dateTo)
        {
            ColumnList columnList1 = new ColumnList(
                "ReceiverName",
                "ReceiverCUID",
                "DxSendId",
                "WebDxId",
                "ReceiveDxId",
                "Status",
                "StatusDisplay",
                "DxSendSessionId",
                "SendSessionStartTime",
                "SendSessionEndTime",
                "DxCollectionSessionId",
                "CollectionSessionStartTime",
                "CollectionSessionEndTime",
                "SendError",
                "ReceiveError",
                "DxEvents"
            );

            // Both bounds are truncated to midnight. Rows ending any time on the dateTo day are
            // included, because the upper bound is midnight of the following day.
            FilterCriteria criteria1 = new FilterCriteria("SendSessionEndTime >= TRUNC(" + ToOracleDate(dateFrom) + ") AND SendSessionEndTime < TRUNC(" + ToOracleDate(dateTo) + ") + 1");
            // Rows come back with the highest DxSendId first.
            string sqlText = _queryReader.ReadDXSendQuery(string.Empty, columnList1, criteria1, new SortOrder("DxSendId DESC"));

            DataExchangeDashboardCollection.SendDataDataTable resultTable = new DataExchangeDashboardCollection.SendDataDataTable();

            resultTable.Merge(GetDataSet(sqlText).Tables[0], false, MissingSchemaAction.Ignore);

            return resultTable;
        }

        public DataExchangeDashboardCollection.ReceiveDataDataTable GetReceiveData(DateTime dateFrom, DateTime dateTo)
        {
            ColumnList columnList1 = new ColumnList(
                "SenderName",
                "SenderCUID",
                "DxReceiveId",
                "WebDxId",
                "SendDxId",
                "Status",
                "StatusDisplay",
                "DxReceiveSessionId",
                "ReceiveSessionStartTime",
                "ReceiveSessionEndTime",
                "DxProcessSessionId",
                "ProcessSessionStartTime",
                "ProcessSessionEndTime",
                "ReceiveError",
                "DxEvents"
            );

            // The same bounds apply to receive session end times: the whole dateTo day is included.
            FilterCriteria criteria1 = new FilterCriteria("ReceiveSessionEndTime >= TRUNC(" + ToOracleDate(dateFrom) + ") AND ReceiveSessionEndTime < TRUNC(" + ToOracleDate(dateTo) + ") + 1");
            // Rows come back with the highest DxReceiveId first.
            string sqlText = _queryReader.ReadDXReceiveQuery(string.Empty, columnList1, criteria1, new SortOrder("DxReceiveId DESC"));

            DataExchangeDashboardCollection.ReceiveDataDataTable resultTable = new DataExchangeDashboardCollection.ReceiveDataDataTable();

            resultTable.Merge(GetDataSet(sqlText).Tables[0], false, MissingSchemaAction.Ignore);

            return resultTable;
        }

        public DataSet GetSites()
        {
            // Adds a constant Selected column of 0 to each published, non-extinct site, so every
            // row starts unselected.
            string query = "Select 0 as Selected,SiteCode, SiteName, CUID from v_psite where IsPublished = 'Y' and Isextinct = 0";
            return POSDB.ExecuteDataSet(System.Data.CommandType.Text, query);
        }

        /// <summary>
        /// Reads v_DxSessionLog with the caller's columns, filter and order; GetBaseLogFile runs
        /// the same call.
        /// </summary>
        public DataSet GetOpenSessions(ColumnList columnList, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_DxSessionLog", columnList, criteria, order);
        }

        /// <summary>
        /// Reads ADMSITE with the caller's columns, filter and order.
        /// </summary>
        public DataSet GetLastBackupSyncInfo(ColumnList columnList, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("ADMSITE", columnList, criteria, order);
        }

        public DataSet GetBaseLogFile(ColumnList columnList, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_DxSessionLog", columnList, criteria, order);
        }

        /// <summary>
        /// Runs the stored procedure p_dxsessionlogendtime_upd, passing sessionId as its only input
        /// parameter, p_dxsessionlogid.
        /// </summary>
        public void CloseSession(int sessionId)
        {
            string storedProcName = "p_dxsessionlogendtime_upd";
            DbCommand command = POSDB.GetStoredProcCommand(storedProcName);
            POSDB.AddInParameter(command, "p_dxsessionlogid", DbType.Int32, sessionId);
            POSDB.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Opens its own Oracle connection from POSDB's connection string and copies the FileData
        /// BLOB of one send row into a new byte array.
        /// </summary>
        public byte[] GetBinaryDataFromDXSend(int dxSendId)
        {
            byte[] data = null;
            OracleConnection connection = new OracleConnection(POSDB.ConnectionString);
            connection.Open();

            string query = "Select FileData from v_DXSendData where DXSendId = :dxSendId";

            OracleCommand command = new OracleCommand(query, connection);
            command.Parameters.Add(new OracleParameter("dxSendId", dxSendId));
            OracleBlob oblob = null;
            try
            {
                // The read runs inside a local transaction that is committed once the bytes are
                // copied, before the finally block closes the connection.
                command.Transaction = command.Connection.BeginTransaction();
                using (OracleDataReader dr = command.ExecuteReader())
                {
                    // Only the first row is read, and a matching row is expected.
                    dr.Read();
                    oblob = dr.GetOracleBlob(0);
                    data = new byte[oblob.Length];
                    // Convert.ToInt32 throws OverflowException for a BLOB longer than
                    // 2,147,483,647 bytes, so files of that size cannot be returned.
                    oblob.Read(data, 0, Convert.ToInt32(oblob.Length));
                }
                command.Transaction.Commit();
            }
            finally
            {
                // Cleanup runs on success or failure: the BLOB is disposed first, then the
                // connection and command.
                if (oblob != null)
                    oblob.Dispose();

                connection.Close();
                command.Dispose();
                connection.Dispose();
            }
            return data;
        }

        /// <summary>
        /// Mirrors GetBinaryDataFromDXSend for the receive view, keyed by DXReceiveId, with the
        /// same single-row read and length limit.
        /// </summary>
        public byte[] GetBinaryDataFromDXReceive(int dxReceiveId)
        {
            byte[] data = null;
            OracleConnection connection = new OracleConnection(POSDB.ConnectionString);
            connection.Open();

            string query = "Select FileData from v_DXReceiveData where DXReceiveId = :dxReceiveId";

            OracleCommand command = new OracleCommand(query, connection);
            command.Parameters.Add(new OracleParameter("dxReceiveId", dxReceiveId));
            OracleBlob oblob = null;
            try
            {
                command.Transaction = command.Connection.BeginTransaction();
                using (OracleDataReader dr = command.ExecuteReader())
                {
                    dr.Read();
                    oblob = dr.GetOracleBlob(0);
                    data = new byte[oblob.Length];
                    oblob.Read(data, 0, Convert.ToInt32(oblob.Length));
                }
                command.Transaction.Commit();
            }
            finally
            {
                if (oblob != null)
                    oblob.Dispose();

                connection.Close();
                command.Dispose();
                connection.Dispose();
            }
            return data;
        }

        public void UpdateSentStatus_Local(int dxSendId, int status)
        {
            DbCommand cmd = null;
            // The signature input is the status text followed directly by the id text, so status
            // 30 with id 125 yields "30125".
            string signatureSource = (DBValueToCLRConverter.ToString(status, string.Empty) + DBValueToCLRConverter.ToString(dxSendId, string.Empty));
            // The hash is computed inside the database from dual with DBMS_CRYPTO.HASH, so the new
            // status and its signature are written in one statement.
            string query = "Update DXSend set Status = " + status + ", " + "signature = (select  DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('"
                + signatureSource + "'),2) from dual) where Id = " + dxSendId;

            cmd = POSDB.GetSqlStringCommand(query);
            // Allows up to 300 seconds for the update.
            cmd.CommandTimeout = 300;

            // A command that already carries a connection runs on it directly; otherwise the
            // database object supplies the connection and runs it.
            if (cmd.Connection != null)
                cmd.ExecuteNonQuery();
            else
                POSDB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Same status-and-signature update as UpdateSentStatus_Local, applied to DXReceive and
        /// keyed by dxReceiveId.
        /// </summary>
        public void UpdateReceiveStatus_Local(int dxReceiveId, int status)
        {
            DbCommand cmd = null;
            string signatureSource = (DBValueToCLRConverter.ToString(status, string.Empty) + DBValueToCLRConverter.ToString(dxReceiveId, string.Empty));
            string query = "Update DXReceive set Status = " + status + ", " + "signature = (select  DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('"
                + signatureSource + "'),2) from dual) where Id = " + dxReceiveId;
            cmd = POSDB.GetSqlStringCommand(query);
            cmd.CommandTimeout = 300;

            if (cmd.Connection != null)
                cmd.ExecuteNonQuery();
            else
                POSDB.ExecuteNonQuery(cmd);
        }

        public void UpdateDataExchangeStatus_Web(int dxWebId, int dxSendId, int status)
        {
            DbCommand cmd = null;
            // The signature uses status and dxSendId, not dxWebId, while the row is matched on
            // both DXSendId and Id.
            string signatureSource = (DBValueToCLRConverter.ToString(status, string.Empty) + DBValueToCLRConverter.ToString(dxSendId, string.Empty));
            // This statement runs against WebDB and hashes with HASHBYTES('MD5', ...), so the same
            // status and send id give the signature an MD5 digest of the same concatenated text.
            string query = "Update DataExchange set Status = " + status + ", " + "signature = (select HASHBYTES('MD5', '"
                + signatureSource + "')) where DXSendId = " + dxSendId + " and Id =" + dxWebId;
            cmd = WebDB.GetSqlStringCommand(query);
            cmd.CommandTimeout = 300;

            if (cmd.Connection != null)
                cmd.ExecuteNonQuery();
            else
                WebDB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Deletes one received record and its data rows as a single unit.
        /// </summary>
        public void PurgeDXReceiveRecords(int dxReceiveId)
        {
            string query;
            DbConnection dbCon;
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                // The connection is created and opened inside the scope, so both deletes run under
                // that scope.
                dbCon = base.POSDB.CreateConnection();
                if (dbCon.State != ConnectionState.Open)
                    dbCon.Open();

                try
                {
                    // Data rows go first so that nothing in DXReceiveData is left pointing at a
                    // removed DXReceive row.
                    query = "DELETE FROM DXReceiveData WHERE DxReceiveId = :dxReceiveId";
                    OracleCommand command = new OracleCommand(query, (OracleConnection)dbCon);
                    command.Parameters.Add(new OracleParameter("dxReceiveId", dxReceiveId));
                    command.CommandTimeout = 300;

                    if (command.Connection != null)
                        command.ExecuteNonQuery();
                    else
                        base.POSDB.ExecuteNonQuery(command);

                    query = "DELETE FROM DXReceive WHERE Id = :dxReceiveId";
                    command = new OracleCommand(query, (OracleConnection)dbCon);
                    command.Parameters.Add(new OracleParameter("dxReceiveId", dxReceiveId));
                    command.CommandTimeout = 300;
                    if (command.Connection != null)
                        command.ExecuteNonQuery();
                    else
                        base.POSDB.ExecuteNonQuery(command);

                    // Complete is the last step in the try block, so if either delete throws, the
                    // scope is disposed uncompleted and neither delete is committed.
                    scope.Complete();
                }
                finally
                {
                    // The connection is closed even when a delete fails, before the scope itself
                    // is disposed.
                    if (dbCon != null && dbCon.State == System.Data.ConnectionState.Open)
                        dbCon.Close();
                }
            }
        }

        /// <summary>
        /// Deletes every send and receive record, with its data rows, whose LASTMODIFIEDON is not
        /// after the cutoff, all in one transaction scope.
        /// </summary>
        public void PurgeOldDXRecords(int daysToKeep)
        {
            string query;
            DbConnection connection;
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                connection = POSDB.CreateConnection();
                if (connection.State != ConnectionState.Open)
                    connection.Open();

                try
                {
                    // The cutoff is midnight daysToKeep days ago, and the strict > keeps only rows
                    // modified after it. For example, daysToKeep 30 keeps rows changed after 00:00
                    // thirty days back, and a row stamped exactly at that midnight is deleted.
                    // With daysToKeep 0 only rows changed after today's midnight survive.
                    DateTime oneWeekbackDate = DateTime.Now.AddDays(-daysToKeep);
                    FilterCriteria criteria = new FilterCriteria("LASTMODIFIEDON > TRUNC(" + ToOracleDate(oneWeekbackDate) + ")");

                    // Data rows are removed before their parents because this delete finds its
                    // targets through DxSend; deleting DxSend first would leave the subquery empty
                    // and the data rows behind.
                    query = $"DELETE FROM DxSendData WHERE DxSendId IN (SELECT Id FROM DxSend WHERE Id NOT IN (SELECT Id FROM DxSend WHERE{criteria}))";
                    OracleCommand command = new OracleCommand(query, (OracleConnection)connection);
                    command.ExecuteNonQuery();
                    Logger.LogToFile(string.Format("DXSend data purged."));

                    // Parent send rows are deleted by the same keep rule that the data delete just
                    // used.
                    query = $"DELETE FROM DxSend WHERE Id NOT IN (SELECT Id FROM DxSend WHERE{criteria})";
                    command = new OracleCommand(query, (OracleConnection)connection);
                    command.ExecuteNonQuery();
                    Logger.LogToFile(string.Format("DXSend purged."));

                    // The receive side repeats the same order, data rows first, then parents.
                    query = $"DELETE FROM DxReceiveData WHERE DxReceiveId IN (SELECT Id FROM DxReceive WHERE Id NOT IN (SELECT Id FROM DxReceive WHERE{criteria}))";
                    command = new OracleCommand(query, (OracleConnection)connection);
                    command.ExecuteNonQuery();
                    Logger.LogToFile(string.Format("DxReceive data purged."));

                    query = $"DELETE FROM DxReceive WHERE Id NOT IN (SELECT Id FROM DxReceive WHERE{criteria})";
                    command = new OracleCommand(query, (OracleConnection)connection);
                    command.ExecuteNonQuery();
                    Logger.LogToFile(string.Format("DxReceive purged."));

                    // Reached only after all four deletes succeed; an earlier exception leaves the
                    // scope uncompleted and nothing is committed.
                    scope.Complete();
                }
                finally
                {
                    if (connection != null && connection.State == System.Data.ConnectionState.Open)
                        connection.Close();
                }
            }
        }

        /// <summary>
        /// Purges only the send tables, DxSendData and DxSend, by the same age rule as
        /// PurgeOldDXRecords.
        /// </summary>
        public void PurgeOldDXSendRecords(int daysToKeep)
        {
            string query;
            DbConnection connection;
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                connection = POSDB.CreateConnection();
                if (connection.State != ConnectionState.Open)
                    connection.Open();

                try
                {
                    // The cutoff, strict comparison and data-before-parent order match
                    // PurgeOldDXRecords, and the receive tables are left untouched.
                    DateTime oneWeekbackDate = DateTime.Now.AddDays(-daysToKeep);
                    FilterCriteria criteria = new FilterCriteria("LASTMODIFIEDON > TRUNC(" + ToOracleDate(oneWeekbackDate) + ")");

                    query = $"DELETE FROM DxSendData WHERE DxSendId IN (SELECT Id FROM DxSend WHERE Id NOT IN (SELECT Id FROM DxSend WHERE{criteria}))";
                    OracleCommand command = new OracleCommand(query, (OracleConnection)connection);
                    command.ExecuteNonQuery();
                    Logger.LogToFile(string.Format("DXSend data purged."));

                    query = $"DELETE FROM DxSend WHERE Id NOT IN (SELECT Id FROM DxSend WHERE{criteria})";
                    command = new OracleCommand(query, (OracleConnection)connection);
                    command.ExecuteNonQuery();

                    Logger.LogToFile(string.Format("DXSend purged."));
                    // Completed only after both deletes succeed.
                    scope.Complete();
                }
                finally
                {
                    if (connection != null && connection.State == System.Data.ConnectionState.Open)
                        connection.Close();
                }
            }
        }

        /// <summary>
        /// Returns every send view row whose status is not 30 and whose SendSessionEndTime falls
        /// before midnight daysToKeep days ago, with no column list or sort order.
        /// </summary>
        public DataSet GetUnprocessedSendData(int daysToKeep)
        {
            DateTime oneWeekbackDate = DateTime.Now.AddDays(-daysToKeep);
            // The strict < leaves out sessions that ended at or after the cutoff midnight; rows
            // with a null SendSessionEndTime fail the comparison and are not returned.
            string filter = "status != 30 and SendSessionEndTime < TRUNC(" + ToOracleDate(oneWeekbackDate) + ")";

            string sqlText = _queryReader.ReadDXSendQuery(string.Empty, null, new FilterCriteria(filter), null);

            return GetDataSet(sqlText);
        }

        /// <summary>
        /// Same selection as GetUnprocessedSendData, applied to the receive view and
        /// ReceiveSessionEndTime.
        /// </summary>
        public DataSet GetUnprocessedReceiveData(int daysToKeep)
        {
            DateTime oneWeekbackDate = DateTime.Now.AddDays(-daysToKeep);
            string filter = "status != 30 and ReceiveSessionEndTime < TRUNC(" + ToOracleDate(oneWeekbackDate) + ")";
            string sqlText = _queryReader.ReadDXReceiveQuery(string.Empty, null, new FilterCriteria(filter), null);

            return GetDataSet(sqlText);
        }
    }
}
