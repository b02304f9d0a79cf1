/*
 * Reads and maintains data-exchange records for a dashboard, working against two databases. The
 * POSDB connection inherited from the base class holds the local send and receive tables, while
 * WebDB, built in the constructor, holds the DataExchange table. Read methods build SQL text
 * through a QueryReaderNPOS instance, run it with the base class's GetDataSet and merge the first
 * result table into a typed dashboard table. Binary file content is streamed out of the send and
 * receive data views in fixed-size chunks. Status updates rewrite a row's Status together with an
 * MD5 signature over the status and id, and purge methods delete data rows before their header
 * rows inside one transaction scope.
 */
using Common.DataSync.Business;
using Common.Types.DataExchangeDashboard;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Data.SqlClient;
using System.Transactions;
using VeldeBex.Types;
using SortOrder = VeldeBex.Core.SortOrder;

namespace Common.DataExchange.DataAccess.SQL
{
    public class DataExchangeDashboardDataAccess : DataAccessBaseSQL, IDataExchangeDashboardDataAccess
    {
        #region Public constructor

        /// <summary>
        /// Chunk size, in bytes, for each GetBytes call in the binary readers; a chunk shorter than
        /// this ends the read loop.
        /// </summary>
        private const int SQLServerBufferLength = 4096;
        /// <summary>
        /// Builds the send and receive query text for the Get*Data and GetUnprocessed*Data methods;
        /// created once per instance.
        /// </summary>
        private QueryReaderNPOS _queryReader;
        /// <summary>
        /// Database holding the web-side DataExchange table, used only by
        /// UpdateDataExchangeStatus_Web; the other queries here go through POSDB.
        /// </summary>
        Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase WebDB;
        public DataExchangeDashboardDataAccess()
        {
            _queryReader = new QueryReaderNPOS();

            // The web connection string is read once at construction, so a later change to it is
            // not seen by this instance.
            string connectionString = VeldeBex.AppContext.WebConnectionString;
            WebDB = new Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase(connectionString);
        }
        #endregion
        /// <summary>
        /// Returns receive rows whose session ended within the last seven days, counted in whole
        /// days: whatever the time now, the cutoff is the calendar day seven days back and every
        /// row ending on or after that day is kept, in the given sort order.
        /// </summary>
        public DataExchangeDashboardCollection.ReceiveDataDataTable GetReceiveData(ColumnList columnList, FilterCriteria criteria, SortOrder order)
        {
            ColumnList viewColList = new VeldeBex.Core.ColumnList(new[] { "SenderName", "SenderCUID", "DxReceiveId", "WebDxId", "SendDxId", "StatusDisplay", "DxReceiveSessionId", "ReceiveSessionStartTime", "ReceiveSessionEndTime", "DxProcessSessionId", "ProcessSessionStartTime", "ProcessSessionEndTime", "ReceiveError", "DxEvents" });

            DateTime boundDate = DateTime.Now.AddDays(-7);
            // CONVERT to date drops the time part of ReceiveSessionEndTime, so the comparison is
            // by day and a session that ended late on the cutoff day still matches.
            FilterCriteria viewFliter = new FilterCriteria("CONVERT(date, ReceiveSessionEndTime, 112) >= " + Utilities.CreateSQLDateString(Convert.ToDateTime(boundDate)));

            string queryText = _queryReader.ReadDXReceiveQuery(string.Empty, viewColList, viewFliter, order);

            DataExchangeDashboardCollection.ReceiveDataDataTable retVal = new DataExchangeDashboardCollection.ReceiveDataDataTable();
            // Only the first table of the returned DataSet is used; Merge adds its rows to the
            // empty typed table, matching columns by name, so callers get the dashboard schema.
            retVal.Merge(this.GetDataSet(queryText).Tables[0]);

            return retVal;
        }
        /// <summary>
        /// Returns receive rows whose session end day lies between dateFrom and dateTo, both ends
        /// included because BETWEEN includes its bounds, newest DxReceiveId first; dateFrom and
        /// dateTo on the same day return just that day's sessions.
        /// </summary>
        public DataExchangeDashboardCollection.ReceiveDataDataTable GetReceiveData(DateTime dateFrom, DateTime dateTo)
        {
            var cl = new ColumnList(new[] { "SenderName", "SenderCUID", "DxReceiveId", "WebDxId", "SendDxId", "StatusDisplay", "DxReceiveSessionId", "ReceiveSessionStartTime", "ReceiveSessionEndTime", "DxProcessSessionId", "ProcessSessionStartTime", "ProcessSessionEndTime", "ReceiveError", "DxEvents" });

            var critera = new FilterCriteria("CONVERT(date ,ReceiveSessionEndTime, 112) BETWEEN " + Utilities.CreateSQLDateString(Convert.ToDateTime(dateFrom)) + " AND " + Utilities.CreateSQLDateString(Convert.ToDateTime(dateTo)));

            var qry = _queryReader.ReadDXReceiveQuery(string.Empty, cl, critera, new SortOrder(new[] { "DxReceiveId DESC" }));

            var retVal = new DataExchangeDashboardCollection.ReceiveDataDataTable();
            retVal.Merge(this.GetDataSet(qry).Tables[0]);

            return retVal;
        }

        /// <summary>
        /// Send-side counterpart of the seven-day GetReceiveData, filtering on SendSessionEndTime
        /// and returning both SendError and ReceiveError.
        /// </summary>
        public DataExchangeDashboardCollection.SendDataDataTable GetSendData(ColumnList columnList, FilterCriteria criteria, SortOrder order)
        {
            ColumnList viewColList = new VeldeBex.Core.ColumnList(new[] { "ReceiverName", "ReceiverCUID", "DxSendId", "WebDxId", "ReceiveDxId", "StatusDisplay", "DxSendSessionId", "SendSessionStartTime", "SendSessionEndTime", "DxCollectionSessionId", "CollectionSessionStartTime", "CollectionSessionEndTime", "SendError", "ReceiveError", "DxEvents" });

            DateTime boundDate = DateTime.Now.AddDays(-7);
            FilterCriteria viewFliter = new FilterCriteria("CONVERT(date, SendSessionEndTime, 112) >= " + Utilities.CreateSQLDateString(Convert.ToDateTime(boundDate)));


            string queryText = _queryReader.ReadDXSendQuery(string.Empty, viewColList, viewFliter, order);

            DataExchangeDashboardCollection.SendDataDataTable retVal = new DataExchangeDashboardCollection.SendDataDataTable();
            retVal.Merge(this.GetDataSet(queryText).Tables[0]);

            return retVal;
        }
        /// <summary>
        /// Send-side counterpart of the date-range GetReceiveData, ordered by DxSendId descending.
        /// </summary>
        public DataExchangeDashboardCollection.SendDataDataTable GetSendData(DateTime dateFrom,DateTime dateTo)
        {
            ColumnList viewColList = new VeldeBex.Core.ColumnList(new[] { "ReceiverName", "ReceiverCUID", "DxSendId", "WebDxId", "ReceiveDxId", "StatusDisplay", "DxSendSessionId", "SendSessionStartTime", "SendSessionEndTime", "DxCollectionSessionId", "CollectionSessionStartTime", "CollectionSessionEndTime", "SendError", "ReceiveError", "DxEvents" });

            var viewFliter = new FilterCriteria("CONVERT(date, SendSessionEndTime, 112) BETWEEN " + Utilities.CreateSQLDateString(Convert.ToDateTime(dateFrom)) + " AND " + Utilities.CreateSQLDateString(Convert.ToDateTime(dateTo)));


            string queryText = _queryReader.ReadDXSendQuery(string.Empty, viewColList, viewFliter, new SortOrder(new[] { "DxSendId DESC" }));

            DataExchangeDashboardCollection.SendDataDataTable retVal = new DataExchangeDashboardCollection.SendDataDataTable();
            retVal.Merge(this.GetDataSet(queryText).Tables[0]);

            return retVal;
        }

        public DataSet GetSites()
        {
            // Lists published, non-extinct sites from POSDB, with a constant Selected column of 0
            // added in front of every row.
            string query = "Select 0 as Selected,SiteCode, SiteName, CUID from v_psite where IsPublished = 'Y' and Isextinct = 0";
            return POSDB.ExecuteDataSet(System.Data.CommandType.Text, query);
        }

        /// <summary>
        /// Reads v_DxSessionLog through the base class's GetDataSet overload using the caller's
        /// columns, filter and sort; GetBaseLogFile runs the same query.
        /// </summary>
        public DataSet GetOpenSessions(ColumnList columnList, FilterCriteria criteria, SortOrder order)
        {
            return this.GetDataSet("v_DxSessionLog", columnList, criteria, order);
        }

        public DataSet GetBaseLogFile(ColumnList columnList, FilterCriteria criteria, SortOrder order)
        {
            return this.GetDataSet("v_DxSessionLog", columnList, criteria, order);
        }

        public void CloseSession(int sessionId)
        {
            string sqlStr = "spDxsessionlogEndtimeUpd";

            DbCommand cmd = this.POSDB.GetStoredProcCommand(sqlStr);

            this.POSDB.AddInParameter(cmd, "DxSessionlogId", DbType.Int32, sessionId);

            this.POSDB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Returns the FileData bytes for one send record by copying the column in
        /// SQLServerBufferLength chunks into a memory stream; the reader and connection are
        /// disposed in finally whether or not the read succeeds.
        /// </summary>
        public byte[] GetBinaryDataFromDXSend(int dxSendId)
        {
            SqlConnection conn = null;
            SqlDataReader dataReader = null;
            try
            {

                string dbStr = "Select FileData from v_DXSendData where DXSendId = " + dxSendId;

                conn = (SqlConnection)POSDB.CreateConnection();
                SqlCommand cmd = new SqlCommand(dbStr, conn);
                conn.Open();
                dataReader = cmd.ExecuteReader();
                // If no row matches, Read returns false and the GetBytes call below throws, so the
                // caller gets an exception rather than an empty array.
                dataReader.Read();
                MemoryStream stream = new MemoryStream();
                long offset = 0;
                int bufferLength = SQLServerBufferLength;
                while (true)
                {
                    byte[] buffer = new byte[bufferLength];

                    // Column 0 is FileData; each call copies up to bufferLength bytes starting at
                    // offset into a fresh buffer and returns how many it copied.
                    long bytesRead = dataReader.GetBytes(0, offset, buffer, 0, bufferLength);

                    stream.Write(buffer, 0, (int)bytesRead);

                    offset += bytesRead;

                    // A short chunk marks the end: for 10,000 bytes the loop reads 4096, 4096,
                    // then 1808 and stops. For an exact multiple such as 8192, a final call
                    // returns 0, nothing is written and the loop stops.
                    if (bytesRead != bufferLength)
                        break;
                }

                // ToArray copies the buffered bytes out before the stream is disposed.
                var retVal = stream.ToArray();
                stream.Dispose();
                return retVal;
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Dispose();
                if (conn != null)
                    conn.Dispose();
            }
        }

        /// <summary>
        /// Same chunked read as GetBinaryDataFromDXSend, against v_DXReceiveData keyed by
        /// DXReceiveId.
        /// </summary>
        public byte[] GetBinaryDataFromDXReceive(int dxReceiveId)
        {
            SqlConnection conn = null;
            SqlDataReader dataReader = null;
            try
            {

                string dbStr = "Select FileData from v_DXReceiveData where DXReceiveId = " + dxReceiveId;

                conn = (SqlConnection)POSDB.CreateConnection();
                SqlCommand cmd = new SqlCommand(dbStr, conn);
                conn.Open();
                dataReader = cmd.ExecuteReader();
                dataReader.Read();
                MemoryStream stream = new MemoryStream();
                long offset = 0;
                int bufferLength = SQLServerBufferLength;
                while (true)
                {
                    byte[] buffer = new byte[bufferLength];

                    long bytesRead = dataReader.GetBytes(0, offset, buffer, 0, bufferLength);

                    stream.Write(buffer, 0, (int)bytesRead);

                    offset += bytesRead;

                    if (bytesRead != bufferLength)
                        break;
                }

                var retVal = stream.ToArray();
                stream.Dispose();
                return retVal;
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Dispose();
                if (conn != null)
                    conn.Dispose();
            }
        }

        /// <summary>
        /// Sets a DXSend row's Status and recomputes its signature with SQL Server's HASHBYTES MD5
        /// over the status text followed by the id text; status 20 with id 15 hashes the string
        /// "2015".
        /// </summary>
        public void UpdateSentStatus_Local(int dxSendId, int status)
        {
            DbCommand cmd = null;

            string signatureKey = VeldeBex.DBValueToCLRConverter.ToString(status, string.Empty) + VeldeBex.DBValueToCLRConverter.ToString(dxSendId, string.Empty);
            string cmdText = "Update DXSend set Status = " + status + ", signature = (select HASHBYTES('MD5', '" + signatureKey + "')) where Id = " + dxSendId;

            cmd = POSDB.GetSqlStringCommand(cmdText);

            // Allows up to 300 seconds before the command times out.
            cmd.CommandTimeout = 300;

            // A command from GetSqlStringCommand normally has no connection attached, so the
            // database object opens one, runs the command and closes it; the first branch runs
            // only when a connection is already set.
            if (cmd.Connection != null)
                cmd.ExecuteNonQuery();
            else
                this.POSDB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Same update and signature scheme as UpdateSentStatus_Local, applied to the DXReceive row
        /// with the given id.
        /// </summary>
        public void UpdateReceiveStatus_Local(int dxReceiveId, int status)
        {
            DbCommand cmd = null;

            string signatureKey = VeldeBex.DBValueToCLRConverter.ToString(status, string.Empty) + VeldeBex.DBValueToCLRConverter.ToString(dxReceiveId, string.Empty);
            string cmdText = "Update DXReceive set Status = " + status + ", signature = (select HASHBYTES('MD5', '" + signatureKey + "')) where Id = " + dxReceiveId;

            cmd = POSDB.GetSqlStringCommand(cmdText);

            cmd.CommandTimeout = 300;

            if (cmd.Connection != null)
                cmd.ExecuteNonQuery();
            else
                this.POSDB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Updates the DataExchange row in the web database matching both dxWebId and dxSendId; the
        /// signature key uses status and dxSendId, not dxWebId, so it matches the key
        /// UpdateSentStatus_Local builds for the same send record and status.
        /// </summary>
        public void UpdateDataExchangeStatus_Web(int dxWebId, int dxSendId, int status)
        {
            DbCommand cmd = null;

            string signatureKey = VeldeBex.DBValueToCLRConverter.ToString(status, string.Empty) + VeldeBex.DBValueToCLRConverter.ToString(dxSendId, string.Empty);
            string cmdText = "Update DataExchange set Status = " + status + ", signature = (select HASHBYTES('MD5', '" + signatureKey + "')) where DXSendId = " + dxSendId + " and Id =" + dxWebId;

            cmd = WebDB.GetSqlStringCommand(cmdText);

            cmd.CommandTimeout = 300;

            if (cmd.Connection != null)
                cmd.ExecuteNonQuery();
            else
                WebDB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Deletes one receive record and its data rows in a single transaction: if either delete
        /// throws, Complete is skipped and disposing the scope rolls both back.
        /// </summary>
        public void PurgeDXReceiveRecords(int dxReceiveId)
        {
            string cmdText;
            DbConnection conn;


            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                // The connection is created and opened inside the scope so it enlists in the
                // ambient transaction; opened before the using block, the deletes would run
                // outside it.
                conn = this.POSDB.CreateConnection();
                if (!(conn.State == ConnectionState.Open))
                {
                    conn.Open();
                }

                try
                {
                    // DXReceiveData rows go first so that no data row is left referring to a
                    // header that has already been deleted.
                    cmdText = "DELETE FROM DXReceiveData WHERE DxReceiveId = " + dxReceiveId;
                    SqlCommand cmdDXReceiveData = new SqlCommand(cmdText);
                    cmdDXReceiveData.Connection = (SqlConnection)conn;
                    if (cmdDXReceiveData.Connection != null)
                        cmdDXReceiveData.ExecuteNonQuery();
                    else
                        WebDB.ExecuteNonQuery(cmdDXReceiveData);

                    cmdText = "DELETE FROM DXReceive WHERE Id = " + dxReceiveId;
                    SqlCommand cmdDXReceive = new SqlCommand(cmdText);
                    cmdDXReceive.Connection = (SqlConnection)conn;
                    if (cmdDXReceive.Connection != null)
                        cmdDXReceive.ExecuteNonQuery();
                    else
                        WebDB.ExecuteNonQuery(cmdDXReceive);

                    scope.Complete();

                }
                finally
                {
                    // Closing here happens before the scope is disposed; the commit or rollback is
                    // decided at disposal by whether Complete was reached, not by the close.
                    if ((conn != null) && (conn.State == ConnectionState.Open))
                    {
                        conn.Close();
                    }
                }

            }
        }

        /// <summary>
        /// Returns the LD column of every storeparent row from POSDB.
        /// </summary>
        public DataSet GetLICSData()
        {
            string query = "Select LD from storeparent";

            return this.POSDB.ExecuteDataSet(CommandType.Text, query);
        }

        /// <summary>
        /// Runs its fixed query text against the store table in POSDB and returns the result as a
        /// DataSet.
        /// </summary>
        public DataSet GetIssuedTILCount()
        {
            string query = "Select 0TI from store";

            return this.POSDB.ExecuteDataSet(CommandType.Text, query);
        }

        /// <summary>
        /// Removes receive and send records, with their data rows, whose LASTMODIFIEDON day is
        /// before now minus daysToPurge days, all in one transaction; with daysToPurge 30, rows
        /// modified on the day 30 days back or later stay and older ones go.
        /// </summary>
        public void PurgeOldDXRecords(int daysToPurge)
        {
            string cmdText = "";
            
            DbConnection conn;


            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                conn = this.POSDB.CreateConnection();
                if (!(conn.State == ConnectionState.Open))
                {
                    conn.Open();
                }

                try
                {
                    Logger.LogToFile(string.Format("Going to purge DXReceiveData."));
                    DateTime boundDate = DateTime.Now.AddDays(-daysToPurge);
                    // The filter selects the rows to keep, and each delete targets everything NOT
                    // IN that set; a row whose LASTMODIFIEDON is NULL fails the comparison, is not
                    // in the kept set, and so is deleted.
                    var filter = new FilterCriteria("CONVERT(date, LASTMODIFIEDON, 112) >= " + Utilities.CreateSQLDateString(Convert.ToDateTime(boundDate)));
                    // Data rows must be removed before their DXReceive headers, because this
                    // subquery finds them through the header ids, which are gone once DXReceive is
                    // purged.
                    cmdText = string.Format("DELETE FROM DXReceiveData WHERE DxReceiveId IN (SELECT ID FROM DXReceive WHERE Id NOT IN (SELECT Id FROM DXReceive WHERE {0}) )", filter);
                    SqlCommand cmdDXReceiveData = new SqlCommand(cmdText);
                    cmdDXReceiveData.Connection = (SqlConnection)conn;
                    cmdDXReceiveData.ExecuteNonQuery();
                    Logger.LogToFile(string.Format("DXReceiveData purged."));

                    cmdText = string.Format("DELETE FROM DXReceive WHERE Id NOT IN (SELECT Id FROM DXReceive WHERE {0})", filter);
                    SqlCommand cmdDXReceive = new SqlCommand(cmdText);
                    cmdDXReceive.Connection = (SqlConnection)conn;
                    cmdDXReceive.ExecuteNonQuery();
                    Logger.LogToFile(string.Format("DXReceive purged."));


                    Logger.LogToFile(string.Format("Going to purge DXSendData."));
                    // filter2 repeats the same cutoff for the send tables; boundDate is shared, so
                    // both halves purge against one cutoff.
                    var filter2 = new FilterCriteria("CONVERT(date, LASTMODIFIEDON,112) >= " + Utilities.CreateSQLDateString(Convert.ToDateTime(boundDate)));
                    cmdText = string.Format("DELETE FROM DxSendData WHERE DxSendId IN (SELECT ID FROM DxSend WHERE Id NOT IN (SELECT Id FROM DxSend WHERE {0}) )", filter2);
                    SqlCommand cmdDXSendData = new SqlCommand(cmdText);
                    cmdDXSendData.Connection = (SqlConnection)conn;
                    cmdDXSendData.ExecuteNonQuery();
                    Logger.LogToFile(string.Format("DXSendData purged."));

                    cmdText = string.Format("DELETE FROM DxSend WHERE Id NOT IN (SELECT Id FROM DxSend WHERE {0})", filter2);
                    SqlCommand cmdDXSend = new SqlCommand(cmdText);
                    cmdDXSend.Connection = (SqlConnection)conn;
                    cmdDXSend.ExecuteNonQuery();
                    Logger.LogToFile(string.Format("DxSend purged."));


                    // Reached only if all four deletes succeed; any exception before here leaves
                    // the scope incomplete, and all four deletes are rolled back.
                    scope.Complete();

                }
                finally
                {
                    if ((conn != null) && (conn.State == ConnectionState.Open))
                    {
                        conn.Close();
                    }
                }

            }
        }

        /// <summary>
        /// Send-only version of PurgeOldDXRecords, with the same cutoff rule and data-before-header
        /// order; receive records are left untouched.
        /// </summary>
        public void PurgeOldDXSendRecords(int daysToPurge)
        {
            string cmdText = "";

            DbConnection conn;


            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                conn = this.POSDB.CreateConnection();
                if (!(conn.State == ConnectionState.Open))
                {
                    conn.Open();
                }

                try
                {

                    Logger.LogToFile(string.Format("Going to purge DXSendData."));
                    DateTime boundDate = DateTime.Now.AddDays(-daysToPurge);
                    var filter = new FilterCriteria("CONVERT(date, LASTMODIFIEDON, 112) >= " + Utilities.CreateSQLDateString(Convert.ToDateTime(boundDate)));
                    cmdText = string.Format("DELETE FROM DxSendData WHERE DxSendId IN (SELECT ID FROM DxSend WHERE Id NOT IN (SELECT Id FROM DxSend WHERE {0}) )", filter);
                    SqlCommand cmdDXSendData = new SqlCommand(cmdText);
                    cmdDXSendData.Connection = (SqlConnection)conn;
                    cmdDXSendData.ExecuteNonQuery();
                    Logger.LogToFile(string.Format("DXSendData purged."));

                    cmdText = string.Format("DELETE FROM DxSend WHERE Id NOT IN (SELECT Id FROM DxSend WHERE {0})", filter);
                    SqlCommand cmdDXSend = new SqlCommand(cmdText);
                    cmdDXSend.Connection = (SqlConnection)conn;
                    cmdDXSend.ExecuteNonQuery();
                    Logger.LogToFile(string.Format("DxSend purged."));

                    scope.Complete();

                }
                finally
                {
                    if ((conn != null) && (conn.State == ConnectionState.Open))
                    {
                        conn.Close();
                    }
                }

            }
        }

        /// <summary>
        /// Returns send rows with a status other than 30 whose session ended on a day before now
        /// minus daysToKeep days; the strict less-than leaves out the cutoff day itself. A null
        /// column list and sort order are passed to the query reader.
        /// </summary>
        public DataSet GetUnprocessedSendData(int daysToKeep)
        {
            DateTime boundDate = DateTime.Now.AddDays(-daysToKeep);
            string critertia = "status != 30 and CONVERT(date, SendSessionEndTime, 112) <" + Utilities.CreateSQLDateString(Convert.ToDateTime(boundDate));
            string queryText = _queryReader.ReadDXSendQuery(string.Empty, null, new FilterCriteria(critertia), null);

            return this.GetDataSet(queryText);

        }
        /// <summary>
        /// Receive-side counterpart of GetUnprocessedSendData, testing ReceiveSessionEndTime
        /// instead.
        /// </summary>
        public DataSet GetUnprocessedReceiveData(int daysToKeep)
        {
            DateTime boundDate = DateTime.Now.AddDays(-daysToKeep);
            string critertia = "status != 30 and CONVERT(date, ReceiveSessionEndTime, 112) <" + Utilities.CreateSQLDateString(Convert.ToDateTime(boundDate));
            string queryText = _queryReader.ReadDXReceiveQuery(string.Empty, null, new FilterCriteria(critertia), null);

            return this.GetDataSet(queryText);

        }
    }
}
