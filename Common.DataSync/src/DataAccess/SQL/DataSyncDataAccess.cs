using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using System.IO;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Security;
using Ionic.Zip;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Common.Types.DataSync;
using Common.DataSync.Business;
using System.Transactions;
using Microsoft.Practices.Unity;
using System.Text;
using VeldeBex;
using SortOrder = VeldeBex.Core.SortOrder;

namespace Common.DataSync.DataAccess.SQL
{
    public partial class DataSyncDataAccess : DataAccessBaseSQL, IDataSyncDataAccess
    {
        /// <summary>
        /// Resolved once from the Unity container in the constructor. Nearly every method raises
        /// IndentLevel on entry and lowers it in a finally block, so log lines show nesting and the
        /// level returns to where it was even when an exception escapes.
        /// </summary>
        private ILogger _logger;
        /// <summary>
        /// Handle on the web database, created from VeldeBex.AppContext.WebConnectionString. The
        /// _Web methods, the DataExchange upload path and the web blob readers work through it,
        /// while the local side uses the inherited POSDB.
        /// </summary>
        private Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase WebDB;
        /// <summary>
        /// Chunk size in bytes for reading local blobs and for the .WRITE loops in InsertDXSend,
        /// UpdateDXSend, InsertDXReceive, InsertCustomPatch_Local and UpdateWebDX; 65536 unless the
        /// SQLServerBufferLength setting gives another value.
        /// </summary>
        private int _SQLServerBufferLength;
        /// <summary>
        /// Chunk size in bytes for reading web blobs and for the .WRITE loops in InsertWebDX,
        /// RestoreWebDX and InsertGatheredDataInWeb; 65536 unless the WebDBBufferLength setting
        /// gives another value.
        /// </summary>
        private int _WebDBBufferLength;
        /// <summary>
        /// Timeout in seconds given to commands built by the logged helpers and runners and to the
        /// web blob commands; commands created directly as SqlCommand elsewhere keep whatever
        /// timeout they were built with.
        /// </summary>
        private int _commandTimeout;
        /// <summary>
        /// Builds SELECT text for the DXReceive, DXSend and web DataExchange queries from a top
        /// clause, a column list, a filter and a sort order; several methods pass "TOP 1" or an
        /// empty string as the top clause.
        /// </summary>
        private QueryReaderNPOS _queryReader;
        /// <summary>
        /// Row cap for the GetUnpublished* event reads: 0 means no cap, any other value is written
        /// into a TOP clause.
        /// </summary>
        private int _batchSize;

        /// <summary>
        /// Reads every tunable once at construction, so later changes to the app settings only
        /// reach instances created afterwards.
        /// </summary>
        public DataSyncDataAccess() : base()
        {
            _logger = VeldeBex.Unity.Instance.Resolve<ILogger>();

            string WebDBConnection = VeldeBex.AppContext.WebConnectionString;
            WebDB = new Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase(WebDBConnection);

            // The null-conditional lets a missing CommandTimeout key and an empty value both land
            // on the 300-second default; any other text goes to the converter with 300 as its
            // fallback.
            string commandTimeout = VeldeBex.AppContext.AppSettings.Settings["CommandTimeout"]?.Value;
            if (!String.IsNullOrEmpty(commandTimeout))
                _commandTimeout = VeldeBex.DBValueToCLRConverter.ToInt(commandTimeout, 300);
            else
                _commandTimeout = 300; //300 seconds or 5 minutes.

            // Each buffer size starts at 64 KB (1024 * 64 = 65536 bytes) and is replaced only when
            // the key exists and its value is non-empty; the converter gets 65536 as its fallback
            // for text it cannot convert.
            _SQLServerBufferLength = 1024 * 64;
            if (VeldeBex.AppContext.AppSettings.Settings.AllKeys.Contains("SQLServerBufferLength"))
            {
                var len = VeldeBex.AppContext.AppSettings.Settings["SQLServerBufferLength"].Value;
                if (!String.IsNullOrEmpty(len))
                    _SQLServerBufferLength = VeldeBex.DBValueToCLRConverter.ToInt(len, 1024 * 64);
            }
            _WebDBBufferLength = 1024 * 64;
            if (VeldeBex.AppContext.AppSettings.Settings.AllKeys.Contains("WebDBBufferLength"))
            {
                var len = VeldeBex.AppContext.AppSettings.Settings["WebDBBufferLength"].Value;
                if (!String.IsNullOrEmpty(len))
                    _WebDBBufferLength = VeldeBex.DBValueToCLRConverter.ToInt(len, 1024 * 64);
            }

            // Unlike the buffer settings, an existing DataUploadBatchSize key is handed to the
            // converter even when its value is empty, with 0 as the fallback; a missing key sets 0
            // directly, which leaves the event reads uncapped.
            if (VeldeBex.AppContext.AppSettings.Settings.AllKeys.Contains("DataUploadBatchSize"))
                _batchSize = VeldeBex.DBValueToCLRConverter.ToInt(VeldeBex.AppContext.AppSettings.Settings["DataUploadBatchSize"].Value, 0);
            else
                _batchSize = 0;

            // The query reader is created once and shared by every method that needs DXReceive,
            // DXSend or DataExchange query text.
            _queryReader = new QueryReaderNPOS();

        }

        /// <summary>
        /// Returns the highest EventTrackId among events already stamped with a session, so the
        /// GetUnpublished* reads and InsertDXSend can use it as an upper bound and rows added after
        /// this call fall outside that batch.
        /// </summary>
        public int GetMaxEventTrackId(int? lastDataSendStatus)
        {
            int maxEvents = 0;
            DataSet dstMaxId = null;
            // In resend mode only events already bound to a DXSend count; otherwise any event
            // carrying a DXSessionLogId does.
            if (lastDataSendStatus == (int)DataSendStatus.Resend)
            {
                dstMaxId = LoggedGetDataSet("v_EventTrack", new ColumnList("Max(EventTrackId)"),
                new FilterCriteria("DxSendId IS NOT NULL AND DXSessionLogId IS NOT NULL"), null);
            }
            else
            {
                dstMaxId = LoggedGetDataSet("v_EventTrack", new ColumnList("Max(EventTrackId)"),
                new FilterCriteria("DXSessionLogId IS NOT NULL"), null);
            }

            // MAX over no matching rows still yields one row holding NULL, so the count check
            // passes and the converter's fallback of 0 is what gets returned in that case.
            if (dstMaxId.Tables[0].Rows.Count > 0)
                maxEvents = VeldeBex.DBValueToCLRConverter.ToInt(dstMaxId.Tables[0].Rows[0][0],0);

            return maxEvents;
        }

        /// <summary>
        /// Stamps EventTrack rows with the session id, which is what the DXSessionLogId filters in
        /// GetMaxEventTrackId and the GetUnpublished* reads look for. In the normal branch every
        /// row is restamped, including rows stamped by an earlier session; in the resend branch
        /// only rows already tied to a DXSend are.
        /// </summary>
        public void MarkCommittedEvents(int sessionId, int? lastDataSendStatus)
        {
            DbCommand cmd = null;
            if (lastDataSendStatus == (int)DataSendStatus.Resend)
            {
                // The session id is an int, so concatenating it produces plain digits, e.g.
                // session 42 gives "... set DXSessionLogId = 42 Where DXSendId is not null".
                string qry = "Update EventTrack set DXSessionLogId = " + sessionId + " Where DXSendId is not null";
                cmd = POSDB.GetSqlStringCommand(qry);
            }
            else
            {
                string qry = "Update EventTrack set DXSessionLogId = " + sessionId;
                cmd = POSDB.GetSqlStringCommand(qry);
            }

            // No Connection is set on this command, so the runner executes it through POSDB on its
            // own connection with the deadlock retry.
            RunLoggedExecuteNonQuery_Local(cmd);
        }

        /// <summary>
        /// Reads bulk-gathered events (BulkGather = 1) stamped with sessionId whose EventTrackId
        /// does not pass maxEventTrackId, ordered by BulkGatherSequence; the resend branch further
        /// requires a DXSendId, matching the rows MarkCommittedEvents stamps in that mode.
        /// </summary>
        public DataSet GetUnpublishedBulkEvents(string destinationCUID, int maxEventTrackId, int sessionId, int? lastDataSendStatus)
        {
            if (lastDataSendStatus == (int)DataSendStatus.Resend)
            {
                // A batch size of 0 returns every match; otherwise the column list becomes, for a
                // size of 500, "Top 500*", and EventTrackId is added to the sort so rows that
                // share a BulkGatherSequence come back in a fixed order when TOP cuts the set.
                if (_batchSize == 0)
                    return LoggedGetDataSet("v_EventTrack", null,
                                        new FilterCriteria("BulkGather = 1 AND EventTrackId <= " + maxEventTrackId + " AND DXSessionLogId = " + sessionId + " AND DXSENDID is not null"),
                                        new SortOrder("BulkGatherSequence"));
                else
                    return LoggedGetDataSet("v_EventTrack", new ColumnList("Top " + _batchSize + "*"),
                                        new FilterCriteria("BulkGather = 1 AND EventTrackId <= " + maxEventTrackId + " AND DXSessionLogId = " + sessionId + " AND DXSENDID is not null"),
                                        new SortOrder("BulkGatherSequence, EventTrackId"));
            }
            else
            {
                // Same pair of queries as the resend branch without the DXSENDID condition, so
                // events not yet bound to any send are included.
                if (_batchSize == 0)
                    return LoggedGetDataSet("v_EventTrack", null,
                         new FilterCriteria("BulkGather = 1 AND EventTrackId <= " + maxEventTrackId + " AND DXSessionLogId = " + sessionId),
                         new SortOrder("BulkGatherSequence"));
                else
                    return LoggedGetDataSet("v_EventTrack", new ColumnList("Top " + _batchSize + "*"),
                         new FilterCriteria("BulkGather = 1 AND EventTrackId <= " + maxEventTrackId + " AND DXSessionLogId = " + sessionId),
                         new SortOrder("BulkGatherSequence, EventTrackId"));
            }
        }

        /// <summary>
        /// Counterpart of GetUnpublishedBulkEvents for events with BulkGather = 0; both the capped
        /// and the uncapped form sort by EventTrackId alone.
        /// </summary>
        public DataSet GetUnpublishedNonBulkEvents(string destinationCUID, int maxEventTrackId, int sessionId, int? lastDataSendStatus)
        {
            // Resend mode again limits the read to events that already carry a DXSendId.
            if (lastDataSendStatus == (int)DataSendStatus.Resend)
            {
                if (_batchSize == 0)
                    return LoggedGetDataSet("v_EventTrack", null,
                                        new FilterCriteria("BulkGather = 0 AND EventTrackId <= " + maxEventTrackId + " AND DXSessionLogId = " + sessionId + " AND DXSENDID is not null"),
                                        new SortOrder("EventTrackId"));
                else
                    return LoggedGetDataSet("v_EventTrack", new ColumnList("Top " + _batchSize + "*"),
                                        new FilterCriteria("BulkGather = 0 AND EventTrackId <= " + maxEventTrackId + " AND DXSessionLogId = " + sessionId + " AND DXSENDID is not null"),
                                        new SortOrder("EventTrackId"));
            }
            else
            {
                // Normal mode: every non-bulk event of this session up to the bound, capped by TOP
                // when a batch size is set.
                if (_batchSize == 0)
                    return LoggedGetDataSet("v_EventTrack", null,
                         new FilterCriteria("BulkGather = 0 AND EventTrackId <= " + maxEventTrackId + " AND DXSessionLogId = " + sessionId),
                         new SortOrder("EventTrackId"));
                else
                    return LoggedGetDataSet("v_EventTrack", new ColumnList("Top " + _batchSize + "*"),
                         new FilterCriteria("BulkGather = 0 AND EventTrackId <= " + maxEventTrackId + " AND DXSessionLogId = " + sessionId),
                         new SortOrder("EventTrackId"));
            }
        }

        /// <summary>
        /// Pass-through to the logged query helper over the v_MDEventData view; columns, filter and
        /// sort come from the caller unchanged.
        /// </summary>
        public DataSet GetEventMetaData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return LoggedGetDataSet("v_MDEventData", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Runs caller-supplied SQL text as it stands against the local database, with logging and
        /// the configured command timeout.
        /// </summary>
        public DataSet GetData(string qry)
        {
            return LoggedGetDataSet(qry);
        }

        public void CreateSession(int sessionId, DateTime startTime, string runMode, string baseLogFile)
        {
            string sqlCommand = "spDxSessionlogIns";
            DbCommand command = POSDB.GetStoredProcCommand(sqlCommand);

            POSDB.AddInParameter(command, "@DxSessionlogId", DbType.Int32, sessionId);
            POSDB.AddInParameter(command, "@StartTime", DbType.DateTime, startTime);
            POSDB.AddInParameter(command, "@RunMode", DbType.String, runMode);
            POSDB.AddInParameter(command, "@LogFile", DbType.String, baseLogFile);

            RunLoggedExecuteNonQuery_Local(command);
        }

        public void CloseSession(int sessionId, DateTime closeTime)
        {
            string sqlCommand = "spDxSessionlogUpd";
            DbCommand command = POSDB.GetStoredProcCommand(sqlCommand);

            POSDB.AddInParameter(command, "@DxSessionlogId", DbType.Int32, sessionId);
            POSDB.AddInParameter(command, "@Endtime", DbType.DateTime, closeTime);

            RunLoggedExecuteNonQuery_Local(command);
        }

        /// <summary>
        /// Logged read over V_DXSESSIONLOG with caller-supplied columns, filter and sort.
        /// </summary>
        public DataSet GetSessionInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return LoggedGetDataSet("V_DXSESSIONLOG", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Returns the store's parent aliased as PeerCUID and PeerName from v_Store; GetBasePeer
        /// and GetParentPeer use the same aliases so callers read one column layout.
        /// </summary>
        public DataSet GetPeerInfo(FilterCriteria criteria, SortOrder sortOrder)
        {
            string query = "Select ParentCUID as PeerCUID, ParentName as PeerName from v_Store";
            return LoggedGetDataSet(query);
        }

        /// <summary>
        /// The store itself as a peer, with its time zone; RestoreChild takes the sender CUID from
        /// the first row of this result.
        /// </summary>
        public DataSet GetBasePeer()
        {
            string query = "Select CUID as PeerCUID, StoreName as PeerName, TimeZone from v_Store";
            return LoggedGetDataSet(query);
        }

        /// <summary>
        /// Same as GetPeerInfo with the TimeZone column added.
        /// </summary>
        public DataSet GetParentPeer()
        {
            string query = "Select ParentCUID as PeerCUID, ParentName as PeerName, TimeZone from v_Store";
            return LoggedGetDataSet(query);
        }

        public DataSet GetDXReceiveInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // An empty top clause means the query reader emits no row cap.
            var Query = _queryReader.ReadDXReceiveQuery(string.Empty, columnsToFetch, criteria, sortOrder);
            return LoggedGetDataSet(Query);
        }

        public DataSet GetDXSendInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Same pattern over DXSend: no row cap, caller-supplied columns, filter and sort.
            var Query = _queryReader.ReadDXSendQuery(string.Empty, columnsToFetch, criteria, sortOrder);
            return LoggedGetDataSet(Query);
        }

        /// <summary>
        /// Runs the web DataExchange query inside a scope from TransactionScopeFactory; the scope
        /// is disposed without Complete, which for this read ends as a rollback with nothing to
        /// undo.
        /// </summary>
        public DataSet GetWebDXInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {

            TransactionOptions trxnOptions = new TransactionOptions();
            trxnOptions.IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted;
            using (TransactionScope transactionScopeInner = TransactionScopeFactory.CreateTransactionScope())
            {
                var Query = _queryReader.ReadWebDataExchangeQuery(string.Empty, columnsToFetch, criteria, sortOrder);
                return LoggedGetDataSetWeb(Query);

            }
        }

        /// <summary>
        /// Fetches the most recent DXReceive row from one sender: the reader gets "TOP 1" and a
        /// descending DxReceiveID sort, so at most one row comes back and an unknown sender gives
        /// an empty table.
        /// </summary>
        public DataSet GetLastReceiveInfo_Local(string sourcePeerID)
        {
            string Condition = " SenderCUID = '" + EscapeSqlLiteral(sourcePeerID) + "' ";
            string Query = _queryReader.ReadDXReceiveQuery("TOP 1", null, new FilterCriteria(Condition), new SortOrder(" DxReceiveID DESC"));
            return LoggedGetDataSet(Query);
        }

        /// <summary>
        /// Most recent DXSend row addressed to one receiver, picked by "TOP 1" with a descending
        /// DxSendID sort.
        /// </summary>
        public DataSet GetLastSendInfo_Local(string destinationPeerID)
        {
            string Condition = " ReceiverCUID = '" + EscapeSqlLiteral(destinationPeerID) + "' ";
            string Query = _queryReader.ReadDXSendQuery("TOP 1", null, new FilterCriteria(Condition), new SortOrder(" DxSendID DESC"));
            return LoggedGetDataSet(Query);
        }

        /// <summary>
        /// Reads the web DataExchange table for the newest row whose ReceiverCUID matches, ordered
        /// by DataExchangeID descending.
        /// </summary>
        public DataSet GetLastSendInfo_Web(string destinationPeerID)
        {
            string Condition = " ReceiverCUID = '" + EscapeSqlLiteral(destinationPeerID) + "' ";
            string Query = _queryReader.ReadWebDataExchangeQuery("TOP 1", null, new FilterCriteria(Condition), new SortOrder(" DataExchangeID DESC"));
            return LoggedGetDataSetWeb(Query);
        }

        /// <summary>
        /// Same web table as GetLastSendInfo_Web, matched on SenderCUID instead, so one table
        /// serves both directions.
        /// </summary>
        public DataSet GetLastReceiveInfo_Web(string sourcePeerID)
        {
            string Condition = " SenderCUID = '" + EscapeSqlLiteral(sourcePeerID) + "' ";
            string Query = _queryReader.ReadWebDataExchangeQuery("TOP 1", null, new FilterCriteria(Condition), new SortOrder(" DataExchangeID DESC"));
            return LoggedGetDataSetWeb(Query);
        }

        /// <summary>
        /// Uncapped read of web DataExchange rows through the query reader and the logged web
        /// helper.
        /// </summary>
        public DataSet GetWebDX(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            var Query = _queryReader.ReadWebDataExchangeQuery(string.Empty, columnsToFetch, criteria, sortOrder);
            return LoggedGetDataSetWeb(Query);
        }

        /// <summary>
        /// Always throws NotImplementedException, so no caller of this class can obtain a site
        /// code.
        /// </summary>
        public int GetSiteCode(string destinationPeerID)
        {
            throw new NotImplementedException("SiteCode is not applicable for NPOS");
        }

        
        public void UpdateSentStatus_Local(int dxSendId, int status, int sendSessionId, int? webDxId, string sendError)
        {
            string currentSignature = VeldeBex.DBValueToCLRConverter.ToString(status, string.Empty) + VeldeBex.DBValueToCLRConverter.ToString(dxSendId, string.Empty);

            DbCommand command = null;
            string sqlCommand = "spDXSendUpd";
            command = POSDB.GetStoredProcCommand(sqlCommand);
            POSDB.AddInParameter(command, "@dxsendid", DbType.Int32, dxSendId);
            POSDB.AddInParameter(command, "@status", DbType.Int32, status);
            POSDB.AddInParameter(command, "@dxsendsessionid", DbType.Int32, sendSessionId);
            POSDB.AddInParameter(command, "@senderror", DbType.String, sendError);
            POSDB.AddInParameter(command, "@webdxid", DbType.Int32, webDxId);
            // @lastmodifiedon takes the machine clock here, while InsertDXSend and
            // UpdateReceiveStatus_Local stamp VeldeBex.AppContext.CurrentDate.
            POSDB.AddInParameter(command, "@lastmodifiedon", DbType.DateTime, DateTime.Now);
            POSDB.AddInParameter(command, "@Signature", DbType.String, currentSignature);
            RunLoggedExecuteNonQuery_Local(command);

        }

        /// <summary>
        /// Sets status and WebDXId on a DXSend row by inline SQL; RestoreChild calls this after its
        /// web uploads have committed, to point each local send at its new web row.
        /// </summary>
        public void UpdateSentStatus_Local(int dxSendId, int status, int webDxId)
        {
            string currentSignature = VeldeBex.DBValueToCLRConverter.ToString(status, string.Empty) + VeldeBex.DBValueToCLRConverter.ToString(dxSendId, string.Empty);

            DbCommand command = null;
            // HASHBYTES('MD5', ...) is evaluated by SQL Server on the signature literal, so the
            // Signature column receives the 16-byte digest, not the text; e.g. status 3 and id 57
            // store MD5 of '357'.
            string Query = "Update DXSend set Status = " + status + ", WebDXId = " + webDxId + ", signature = (select HASHBYTES('MD5', '"
                + currentSignature + "')) where Id = " + dxSendId;
            command = POSDB.GetSqlStringCommand(Query);
            RunLoggedExecuteNonQuery_Local(command);
        }

        /// <summary>
        /// Same inline hashed update as the previous overload, leaving WebDXId untouched.
        /// </summary>
        public void UpdateSentStatus_Local(int dxSendId, int status)
        {
            string currentSignature = VeldeBex.DBValueToCLRConverter.ToString(status, string.Empty) + VeldeBex.DBValueToCLRConverter.ToString(dxSendId, string.Empty);

            DbCommand command = null;
            string Query = "Update DXSend set Status = " + status + ", signature = (select HASHBYTES('MD5', '"
                + currentSignature + "')) where Id = " + dxSendId;
            command = POSDB.GetSqlStringCommand(Query);
            RunLoggedExecuteNonQuery_Local(command);


        }

        /// <summary>
        /// Updates DXReceive status and its MD5 signature, which here is keyed on the receive id
        /// rather than a send id.
        /// </summary>
        public void UpdateReceiveStatus_Local(int dxReceiveId, int status)
        {
            string currentSignature = VeldeBex.DBValueToCLRConverter.ToString(status, string.Empty) + VeldeBex.DBValueToCLRConverter.ToString(dxReceiveId, string.Empty);

            DbCommand command = null;
            string Query = "Update DXReceive set Status = " + status + ", signature = (select HASHBYTES('MD5', '"
                + currentSignature + "')) where Id = " + dxReceiveId;
            command = POSDB.GetSqlStringCommand(Query);
            RunLoggedExecuteNonQuery_Local(command);
        }

        public void UpdateSettlementStatus()
        {
            // Marks as 'O' every settlement row dated after the latest row already marked 'O'.
            // When no row is 'O', the subquery's MAX is NULL, the comparison is never true and
            // nothing changes.
            string Qry = "Update posstlm set Status = 'O' where stlmfor > (select Max(stlmfor) from posstlm where Status = 'O')";
            RunLoggedExecuteNonQuery_Local(Qry);
        }

        /// <summary>
        /// Records the receiver's result on a DXSend row and, when the status is Processed, moves
        /// that send's events into EventArchive, all in one transaction so the status change and
        /// the archive commit or roll back together.
        /// </summary>
        public void UpdateReceiveInfoInDxSend(int dxSendId, int dxReceiveId, string receiveError, int status)
        {
            using (TransactionScope transactionScope = TransactionScopeFactory.CreateTransactionScope())
            {
                // The connection is opened inside the scope so it enlists in the ambient
                // transaction; it must not be closed in a finally block here, so closing is left
                // to CloseWhenTransactionCompletes.
                DbConnection transactionScopeConnection = POSDB.CreateConnection();
                if (!(transactionScopeConnection.State == ConnectionState.Open))
                    transactionScopeConnection.Open();
                CloseWhenTransactionCompletes(transactionScopeConnection);

                string currentSignature = VeldeBex.DBValueToCLRConverter.ToString(status, string.Empty) + VeldeBex.DBValueToCLRConverter.ToString(dxSendId, string.Empty);

                DbCommand command = null;

                string sqlCommand = "spdxSendReceiveInfoUpd";
                command = POSDB.GetStoredProcCommand(sqlCommand);

                POSDB.AddInParameter(command, "@dxsendid", DbType.Int32, dxSendId);
                POSDB.AddInParameter(command, "@receivedxid", DbType.Int32, dxReceiveId);
                // ConvertString from the VeldeBex library prepares receiveError for the database;
                // the other string parameters in this class are passed as they are.
                POSDB.AddInParameter(command, "@receiveerror", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(receiveError));
                POSDB.AddInParameter(command, "@status", DbType.Int32, status);
                POSDB.AddInParameter(command, "@lastmodifiedon", DbType.DateTime, DateTime.Now);
                POSDB.AddInParameter(command, "@Signature", DbType.String, currentSignature);
                // Setting Connection makes RunLoggedExecuteNonQuery_Local run the command on this
                // enlisted connection instead of opening one through POSDB.
                command.Connection = transactionScopeConnection;
                RunLoggedExecuteNonQuery_Local(command);

                // Only a Processed result archives; any other status just updates the row.
                if (status == (int)DataReceiveStatus.Processed)
                {
                    _logger.Log(LogCategory.Info, String.Format("Archiving events for DXSendId {0}...", dxSendId), true);
                    // ArchiveEvent receives the same connection so its read, insert and delete
                    // take part in this transaction.
                    ArchiveEvent(dxSendId, transactionScopeConnection);
                }

                // Complete only marks the scope; the commit happens when the using block disposes
                // it, after which the completion handler closes the connection.
                transactionScope.Complete();
            }
        }

        public void UpdateReceiveStatus_Local(int dxReceiveId, int status, string error, int processSessionID)
        {
            string CurrentSignature = VeldeBex.DBValueToCLRConverter.ToString(status, string.Empty) + VeldeBex.DBValueToCLRConverter.ToString(dxReceiveId, string.Empty);

            DbCommand command = null;
            string sqlCommand = "spDxReceiveUpd";
            command = POSDB.GetStoredProcCommand(sqlCommand);
            POSDB.AddInParameter(command, "DxReceiveId", DbType.Int32, dxReceiveId);
            POSDB.AddInParameter(command, "DxprocessSessionId", DbType.Int32, processSessionID);
            POSDB.AddInParameter(command, "Status", DbType.Int32, status);
            POSDB.AddInParameter(command, "Receiveerror", DbType.String, error);
            POSDB.AddInParameter(command, "Lastmodifiedon", DbType.DateTime, VeldeBex.AppContext.CurrentDate);
            POSDB.AddInParameter(command, "Signature", DbType.String, CurrentSignature);

            RunLoggedExecuteNonQuery_Local(command);

        }

        /// <summary>
        /// Writes a receiver's result onto the web DataExchange row through spDataExchangeUpd.
        /// </summary>
        public void UpdateReceiveStatus_Web(int webDXId, int dxReceiveId, int status,
            string error)
        {

            int dxSendId = 0;
            

            // Reads the row's DxsendId first because the web signature is keyed on the send id,
            // the same way InsertWebDX signs the row; e.g. status 5 with DxsendId 12 gives "512".
            // A missing row leaves 0, so the signature ends in "0".
            DataSet dstSend = LoggedGetDataSetWeb("Select DxsendId from DataExchange where Id = " + webDXId);
            if (dstSend.Tables.Count > 0)
                if (dstSend.Tables[0].Rows.Count > 0)
                    dxSendId = VeldeBex.DBValueToCLRConverter.ToInt(dstSend.Tables[0].Rows[0]["DxsendId"],0);

            string CurrentSignature = VeldeBex.DBValueToCLRConverter.ToString(status, string.Empty) + VeldeBex.DBValueToCLRConverter.ToString(dxSendId, string.Empty);

            string sqlCommand = "spDataExchangeUpd";
            DbCommand command = WebDB.GetStoredProcCommand(sqlCommand);
            WebDB.AddInParameter(command, "@Id", DbType.Int32, webDXId);
            WebDB.AddInParameter(command, "@Status", DbType.Int32, status);
            WebDB.AddInParameter(command, "@DxReceiveId", DbType.Int32, dxReceiveId);
            WebDB.AddInParameter(command, "@Error", DbType.String, error);
            WebDB.AddInParameter(command, "@LastModifiedOn", DbType.DateTime, DateTime.Now);
            WebDB.AddInParameter(command, "@Signature", DbType.String, CurrentSignature);
            // No Connection is set, so the web runner executes the command through WebDB with the
            // deadlock retry.
            RunLoggedExecuteNonQuery_Web(command);
        }

        /// <summary>
        /// Creates a DXSend header with status Prepared, stores the packed event data in DXSendData
        /// and binds the batch's EventTrack rows to the new id, all in one local transaction.
        /// Returns the new DXSendId; any failure escapes as an exception and the scope rolls
        /// everything back.
        /// </summary>
        public int InsertDXSend(int collectionSessionId, string destinationPeerID,
                            string CP, byte[] binaryData, List<IDataExchangeEvent> _eventList, int maxEventTrackId, string distinctEventList)
        {
            int dxSendId = 0;
            DateTime now = VeldeBex.AppContext.CurrentDate;

            // Every command below is attached to the connection opened in this scope, so the id
            // lookup, the header, the blob and the EventTrack update commit as one unit.
            using (TransactionScope transactionScope = TransactionScopeFactory.CreateTransactionScope())
            {
                DbConnection transactionScopeConnection = POSDB.CreateConnection();
                if (!(transactionScopeConnection.State == ConnectionState.Open))
                    transactionScopeConnection.Open();
                CloseWhenTransactionCompletes(transactionScopeConnection);

                try
                {
                    // Raised here and lowered in the outer finally, so the nested chunk loop logs
                    // one level deeper still.
                    _logger.IndentLevel++;

                    // The next id is MAX(ID) + 1 read on the enlisted connection; an empty DXSend
                    // gives MAX NULL, the converter's fallback 0, and so id 1.
                    SqlCommand cmdMaxId = new SqlCommand("SELECT MAX(ID) as DXSendID FROM DXSend");
                    cmdMaxId.Connection = (SqlConnection)transactionScopeConnection;
                    SqlDataAdapter Adap = new SqlDataAdapter(cmdMaxId);
                    DataSet ds = new DataSet();
                    Adap.Fill(ds);
                    if (ds.Tables[0].Rows.Count > 0)
                        dxSendId = VeldeBex.DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["DXSendID"], 0);

                    dxSendId = dxSendId + 1;
                    // A new send is signed with the Prepared status, e.g. Prepared text followed
                    // by "58" for the new id 58.
                    string currentSignature = VeldeBex.DBValueToCLRConverter.ToString((int)DataSendStatus.Prepared, string.Empty) + VeldeBex.DBValueToCLRConverter.ToString(dxSendId, string.Empty);

                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Executing stored procedure 'spDxSendIns' to insert in DXSend..."), true);
                    DbCommand command = null;

                    string sqlCommand = "spDxSendIns";
                    command = POSDB.GetStoredProcCommand(sqlCommand);
                    POSDB.AddInParameter(command, "DxSendId", DbType.Int32, dxSendId);
                    POSDB.AddInParameter(command, "DxCollectionSessionId", DbType.Int32, collectionSessionId);
                    POSDB.AddInParameter(command, "ReceiverCUID", DbType.String, destinationPeerID);
                    POSDB.AddInParameter(command, "Status", DbType.Int32, (int)DataSendStatus.Prepared);
                    POSDB.AddInParameter(command, "CP", DbType.String, CP);
                    POSDB.AddInParameter(command, "UploadTryCount", DbType.Int32, 0);
                    POSDB.AddInParameter(command, "Createdon", DbType.DateTime, now);
                    POSDB.AddInParameter(command, "Signature", DbType.String, currentSignature);
                    POSDB.AddInParameter(command, "DistinctEvents", DbType.String, distinctEventList);
                    // Attaching the enlisted connection makes the runner execute the stored
                    // procedure inside this transaction.
                    command.Connection = transactionScopeConnection;
                    RunLoggedExecuteNonQuery_Local(command);
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Insert in DXSend complete. ID = {0}. Starting insert in DXSendData...", dxSendId), true);

                    //Insert dummy record and update the records one by one as mentioed in MSDN article
                    sqlCommand = "INSERT into DXSendData(DXSENDID,FILEDATA) values(@DXSendId, 0x0);";
                    // The placeholder holds one byte (0x0) because .WRITE cannot act on a NULL
                    // value; the first chunk, written at offset 0 with a length of bufferLength,
                    // replaces that byte, since a length that runs past the end of the value
                    // replaces everything up to the end.
                    SqlCommand insertCommand = new SqlCommand(sqlCommand, (SqlConnection)transactionScopeConnection);
                    insertCommand.Parameters.Add("@DXSendId", SqlDbType.Int).Value = dxSendId;
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Retrieving pointer for DXSendData..."), true);
                    // Runs directly on the enlisted connection, outside the retrying runner.
                    insertCommand.ExecuteNonQuery();

                    sqlCommand = "UPDATE DXSendData SET FileData .WRITE(@data, @offset, @length) WHERE DXSendId = @DXSendId";
                    // One parameterised UPDATE is reused for every chunk; only the parameter
                    // values change between executions.
                    SqlCommand writeCommand = new SqlCommand(sqlCommand, (SqlConnection)transactionScopeConnection);

                    //Create a parameter for the binary data
                    SqlParameter paramData = writeCommand.Parameters.Add("@data", SqlDbType.VarBinary);

                    //Create a parameter for the byte offset into the file
                    SqlParameter paramOffset = writeCommand.Parameters.Add("@offset", SqlDbType.BigInt);

                    //Create a parameter for the length of data to write
                    SqlParameter paramLength = writeCommand.Parameters.Add("@length", SqlDbType.BigInt);

                    //Create a parameter for the DXSendId
                    SqlParameter paramDXSendId = writeCommand.Parameters.Add("@DXSendId", SqlDbType.Int);

                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Reading binary stream from binary data..."), true);

                    // The byte array is wrapped in a stream so BinaryReader.ReadBytes can hand it
                    // out in chunks; ReadBytes returns fewer bytes at the end and an empty array
                    // once the stream is exhausted.
                    MemoryStream stream = new MemoryStream(binaryData);
                    BinaryReader reader = new BinaryReader(stream);
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Binary data length {0} bytes, Stream length {1} bytes.", binaryData.Length, reader.BaseStream.Length), true);
                    // Local blobs are chunked with the SQL Server buffer size.
                    int bufferLength = _SQLServerBufferLength;

                    //Get a buffer of data from the input
                    byte[] outbyte = reader.ReadBytes(bufferLength);
                    // Offset into the stored value where the next chunk lands; each write appends
                    // at the current end because the offset grows by the chunk size.
                    int FileOffset = 0;
                    try
                    {
                        _logger.IndentLevel++;
                        _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Chunk data insertion begins for DXSendData file. Bytes to write {0}...", binaryData.Length), true);
                        // With 150000 bytes and a 65536-byte buffer the loop writes at offsets 0,
                        // 65536 and 131072 (65536, 65536 and 18928 bytes) and stops when ReadBytes
                        // returns an empty array. Empty input skips the loop, so the stored value
                        // keeps its one-byte placeholder.
                        while (outbyte.Length != 0)
                        {
                            //Insert the data into the database
                            paramData.Value = outbyte;
                            paramData.Size = bufferLength;
                            paramOffset.Value = FileOffset;
                            paramLength.Value = bufferLength;
                            paramDXSendId.Value = dxSendId;

                            writeCommand.ExecuteNonQuery();
                            _logger.Log(LogCategory.Verbose, string.Format("DataSyncDataAccess: {0} bytes written.", bufferLength), true);
                            //Increment total bytes
                            FileOffset = FileOffset + bufferLength;

                            //Get the next buffer of data from the input
                            outbyte = reader.ReadBytes(bufferLength);
                        }

                        _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Chunk data insertion completed."), true);
                    }
                    finally
                    {
                        // Closing here runs whether or not a write failed, and also undoes the
                        // inner indent raise.
                        reader.Close();
                        stream.Close();
                        _logger.IndentLevel--;
                    }
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Insert in DXSendData complete."), true);
                    //Update Events with this DXSendId to DataTable (EVENTTRACK)
                    _logger.Log(LogCategory.Trace, string.Format("DataSyncDataAccess: Starting updating DXSendId in EVENTTRACK..."), true);
                    // Binds the batch's events to the new send: rows of the collection session up
                    // to maxEventTrackId, the same bound the GetUnpublished* reads use, so events
                    // stamped later stay unbound.
                    sqlCommand = "Update EVENTTRACK set DXSENDID = " + dxSendId + " Where ID <= " + maxEventTrackId
                                 + " AND DXSessionLogId = " + collectionSessionId;
                    insertCommand = new SqlCommand(sqlCommand, (SqlConnection)transactionScopeConnection);
                    // This SqlCommand carries the enlisted connection, so the runner executes it
                    // inside the scope with the deadlock retry.
                    RunLoggedExecuteNonQuery_Local(insertCommand);
                    _logger.Log(LogCategory.Trace, string.Format("DataSyncDataAccess: Completed DXSendId updation in EventTrack."), true);

                    // Reached only after every step above has succeeded; any exception leaves the
                    // scope uncompleted and the whole insert rolls back when it is disposed.
                    transactionScope.Complete();

                }
                finally
                {
                    _logger.IndentLevel--;
                }
            }

            // Returned after the scope has been disposed, which is when the commit has actually
            // happened.
            return dxSendId;
        }

        public void UpdateDXSend(int dxSendId, string destinationPeerID, int status, int collectionSessionId,
                                    string CP, byte[] rawData, List<IDataExchangeEvent> _eventList, int maxEventTrackId, string distinctEventList)
        {
            DateTime Now = VeldeBex.AppContext.CurrentDate;

            using (TransactionScope transactionScope = TransactionScopeFactory.CreateTransactionScope())
            {
                DbConnection transactionScopeConnection = POSDB.CreateConnection();
                if (!(transactionScopeConnection.State == ConnectionState.Open))
                    transactionScopeConnection.Open();
                CloseWhenTransactionCompletes(transactionScopeConnection);

                try
                {
                    _logger.IndentLevel++;

                    //Update statement
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Executing stored procedure 'spDXSendUpd' to update in DXSend..."), true);

                    // The signature uses the status passed in, not Prepared, e.g. status 4 for id
                    // 57 gives "457".
                    string CurrentSignature = VeldeBex.DBValueToCLRConverter.ToString(status, string.Empty) + VeldeBex.DBValueToCLRConverter.ToString(dxSendId, string.Empty);

                    DbCommand command = null;

                    string sqlCommand = "spDXSendUpdResendInfo";
                    command = POSDB.GetStoredProcCommand(sqlCommand);
                    POSDB.AddInParameter(command, "@dxsendid", DbType.Int32, dxSendId);
                    POSDB.AddInParameter(command, "@status", DbType.Int32, status);
                    // Passing null clears the send and receive errors and the web and receive
                    // links left by the earlier attempt.
                    POSDB.AddInParameter(command, "@senderror", DbType.String, null);
                    POSDB.AddInParameter(command, "@receiveerror", DbType.String, null);
                    POSDB.AddInParameter(command, "@lastmodifiedon", DbType.DateTime, DateTime.Now);
                    POSDB.AddInParameter(command, "@dxcollectionsessionid", DbType.Int32, collectionSessionId);
                    POSDB.AddInParameter(command, "@webdxid", DbType.Int32, null);
                    POSDB.AddInParameter(command, "@ReceiveDxId", DbType.Int32, null);
                    POSDB.AddInParameter(command, "@cp", DbType.String, CP);
                    POSDB.AddInParameter(command, "@Signature", DbType.String, CurrentSignature);
                    POSDB.AddInParameter(command, "@DistinctEvents", DbType.String, distinctEventList);



                    // Attaching the enlisted connection keeps the header update inside this
                    // method's transaction.
                    command.Connection = transactionScopeConnection;
                    RunLoggedExecuteNonQuery_Local(command);
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: update in DXSend complete for DXSendId {0}.", dxSendId), true);

                    //Delete and re create the record in DXSendData for first insert pointer
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Delete DXSendData for DXSendId {0}...", dxSendId), true);
                    // Deleting first leaves no older row for this id, so the placeholder insert
                    // and the .WRITE updates that match on DXSendId act only on the fresh value
                    // instead of on the old bytes.
                    sqlCommand = "Delete from DXSendData where DXSendId = " + dxSendId;
                    SqlCommand deleteCommand = new SqlCommand(sqlCommand, (SqlConnection)transactionScopeConnection);
                    // The command carries the local enlisted connection, so the runner executes it
                    // directly inside the scope.
                    RunLoggedExecuteNonQuery_Local(deleteCommand);
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: DXSendData deleted for DXSendId {0}.", dxSendId), true);

                    // Same one-byte placeholder as InsertDXSend, because .WRITE needs a non-NULL
                    // value to write into.
                    sqlCommand = "INSERT into DXSendData(DXSENDID,FILEDATA) values(@DXSendId, 0x0);";
                    deleteCommand = new SqlCommand(sqlCommand, (SqlConnection)transactionScopeConnection);
                    deleteCommand.Parameters.Add("@DXSendId", SqlDbType.Int).Value = dxSendId;
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Retrieving pointer for DXSendData..."), true);
                    deleteCommand.ExecuteNonQuery();

                    // Reused for every chunk; offsets start at 0 so the first chunk replaces the
                    // placeholder byte.
                    sqlCommand = "UPDATE DXSendData SET FileData .WRITE(@data, @offset, @length) WHERE DXSendId = @DXSendId";
                    SqlCommand writeCommand = new SqlCommand(sqlCommand, (SqlConnection)transactionScopeConnection);

                    //Create a parameter for the binary data
                    SqlParameter paramData = writeCommand.Parameters.Add("@data", SqlDbType.VarBinary);

                    //Create a parameter for the byte offset into the file
                    SqlParameter paramOffset = writeCommand.Parameters.Add("@offset", SqlDbType.BigInt);

                    //Create a parameter for the length of data to write
                    SqlParameter paramLength = writeCommand.Parameters.Add("@length", SqlDbType.BigInt);

                    //Create a parameter for the DXSendId
                    SqlParameter paramDXSendId = writeCommand.Parameters.Add("@DXSendId", SqlDbType.Int);

                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Reading binary stream from binary data..."), true);

                    MemoryStream stream = new MemoryStream(rawData);
                    BinaryReader reader = new BinaryReader(stream);
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Binary data length {0} bytes, Stream length {1} bytes.", rawData.Length, reader.BaseStream.Length), true);
                    // Uses the SQL Server buffer size, like InsertDXSend.
                    int bufferLength = _SQLServerBufferLength;

                    //Get a buffer of data from the input
                    byte[] outbyte = reader.ReadBytes(bufferLength);
                    int FileOffset = 0;
                    try
                    {
                        _logger.IndentLevel++;
                        _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Chunk data insertion begins for DXSendData file. Bytes to write {0}...", rawData.Length), true);
                        // Same chunk sequence as InsertDXSend: e.g. 100000 bytes with a 65536
                        // buffer gives writes at offsets 0 and 65536 of 65536 and 34464 bytes.
                        while (outbyte.Length != 0)
                        {
                            //Insert the data into the database
                            paramData.Value = outbyte;
                            paramData.Size = bufferLength;
                            paramOffset.Value = FileOffset;
                            paramLength.Value = bufferLength;
                            paramDXSendId.Value = dxSendId;

                            writeCommand.ExecuteNonQuery();
                            _logger.Log(LogCategory.Verbose, string.Format("DataSyncDataAccess: {0} bytes written.", bufferLength), true);
                            //Increment total bytes
                            FileOffset = FileOffset + bufferLength;

                            //Get the next buffer of data from the input
                            outbyte = reader.ReadBytes(bufferLength);
                        }

                        _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Chunk data insertion completed."), true);
                    }
                    finally
                    {
                        reader.Close();
                        stream.Close();
                        _logger.IndentLevel--;
                    }
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Insert in DXSendData complete."), true);
                    // Complete is reached only when every write succeeded; an exception leaves the
                    // scope uncompleted and the header update and blob rewrite roll back together.
                    transactionScope.Complete();
                }
                finally
                {
                    _logger.IndentLevel--;
                }
            }
        }

        /// <summary>
        /// Downloads a web DataExchange blob and stores it locally as a DXReceive header with
        /// status InProgress plus a DXReceiveData blob, then checks the stored size against the
        /// download. Returns 1 on every normal return; a size mismatch or any other failure
        /// surfaces as an exception and rolls back the local inserts.
        /// </summary>
        public int InsertDXReceive(int id, int webDXId, int sendDXId, string CP, int receiveSessionId,
                                    string senderCUID, string distinctEventList)
        {
            #region Prepare Date
            DateTime Now = VeldeBex.AppContext.CurrentDate;
            #endregion

            #region Get binarydata
            //Get data from Web DataExchange
            byte[] rawData = GetBinaryDataFromWeb(webDXId);
            // The blob was fetched from the web above, before this method's scope opens, so the
            // web connection it used is not enlisted in the local transaction.
            _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: File size to receive: {0} bytes for WebDXId {1}.", rawData.Length, webDXId), true);
            #endregion

            int recievedSize = 0;
            int result = 0;
            // Header, placeholder, chunks and size check all run on the one connection opened in
            // this scope, so a failed check rolls back all of them.
            using (TransactionScope transactionScope = TransactionScopeFactory.CreateTransactionScope())
            {
                DbConnection transactionScopeConnection = POSDB.CreateConnection();
                if (!(transactionScopeConnection.State == ConnectionState.Open))
                    transactionScopeConnection.Open();
                CloseWhenTransactionCompletes(transactionScopeConnection);

                try
                {
                    _logger.IndentLevel++;

                    #region Insert DXReceive
                    // Signed with the InProgress status and the receive id given by the caller,
                    // not the sender's DXSend id.
                    string currentSignature = VeldeBex.DBValueToCLRConverter.ToString((int)DataReceiveStatus.InProgress, string.Empty) + VeldeBex.DBValueToCLRConverter.ToString(id, string.Empty);

                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Executing stored procedure 'spDxReceiveIns' to insert in DXReceive..."), true);
                    DbCommand command = null;

                    string sqlCommand = "spDxReceiveIns";
                    command = POSDB.GetStoredProcCommand(sqlCommand);
                    // The caller supplies the DXReceive id; no id is computed here.
                    POSDB.AddInParameter(command, "DXReceiveId", DbType.Int32, id);
                    POSDB.AddInParameter(command, "WebDXId", DbType.Int32, webDXId);
                    POSDB.AddInParameter(command, "SendDXId", DbType.Int32, sendDXId);
                    POSDB.AddInParameter(command, "DXReceiveSessionId", DbType.Int32, receiveSessionId);
                    POSDB.AddInParameter(command, "SenderCUID", DbType.String, senderCUID);
                    POSDB.AddInParameter(command, "Status", DbType.Int32, (int)DataReceiveStatus.InProgress);
                    POSDB.AddInParameter(command, "CP", DbType.String, CP);
                    POSDB.AddInParameter(command, "CreatedOn", DbType.DateTime, Now);
                    POSDB.AddInParameter(command, "Signature", DbType.String, currentSignature);
                    POSDB.AddInParameter(command, "DistinctEvents", DbType.String, distinctEventList);
                    command.Connection = transactionScopeConnection;
                    RunLoggedExecuteNonQuery_Local(command);
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Insert in DXReceive complete. ID = {0}. Starting insert in DXReceiveData...", id), true);

                    #endregion

                    #region Insert File
                    //Insert dummy record and update the records one by one as mentioed in MSDN article
                    string sqlCommand1 = "INSERT into DXReceiveData(DXRECEIVEID, FILEDATA) values(@DXReceiveId, 0x0);";
                    // The one-byte placeholder gives .WRITE a non-NULL value to write into; the
                    // first chunk at offset 0 replaces it.
                    SqlCommand insertCommand = new SqlCommand(sqlCommand1, (SqlConnection)transactionScopeConnection);
                    insertCommand.Parameters.Add("@DXReceiveId", SqlDbType.Int).Value = id;
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Retrieving pointer for DXReceiveData..."), true);
                    insertCommand.ExecuteNonQuery();

                    //Now write blob one chunck at a time into the DXReceiveData
                    sqlCommand1 = "UPDATE DXReceiveData SET FileData .WRITE(@data, @offset, @length) WHERE DXReceiveId = @DXReceiveId";
                    SqlCommand writeCommand = new SqlCommand(sqlCommand1, (SqlConnection)transactionScopeConnection);

                    //Create a parameter for the binary data
                    SqlParameter paramData = writeCommand.Parameters.Add("@data", SqlDbType.VarBinary);

                    //Create a parameter for the byte offset into the file
                    SqlParameter paramOffset = writeCommand.Parameters.Add("@offset", SqlDbType.BigInt);

                    //Create a parameter for the length of data to write
                    SqlParameter paramLength = writeCommand.Parameters.Add("@length", SqlDbType.BigInt);

                    //Create a parameter for the DXReceiveId
                    SqlParameter paramDXReceiveId = writeCommand.Parameters.Add("@DXReceiveId", SqlDbType.Int);

                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Reading binary stream from binary data..."), true);

                    MemoryStream stream = new MemoryStream(rawData);
                    BinaryReader reader = new BinaryReader(stream);
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Binary data length {0} bytes, Stream length {1} bytes.", rawData.Length, reader.BaseStream.Length), true);
                    // Local writes use the SQL Server buffer size even though the data came from
                    // the web.
                    int bufferLength = _SQLServerBufferLength;

                    //Get a buffer of data from the input
                    byte[] outbyte = reader.ReadBytes(bufferLength);
                    int FileOffset = 0;

                    try
                    {
                        _logger.IndentLevel++;
                        _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Chunk data insertion begins for DXReceiveData file. Bytes to write {0}...", rawData.Length), true);
                        // e.g. 70000 downloaded bytes with a 65536 buffer gives two writes, 65536
                        // bytes at offset 0 and 4464 bytes at offset 65536.
                        while (outbyte.Length != 0)
                        {
                            //Insert the data into the database
                            paramData.Value = outbyte;
                            paramData.Size = bufferLength;
                            paramOffset.Value = FileOffset;
                            paramLength.Value = bufferLength;
                            paramDXReceiveId.Value = id;

                            writeCommand.ExecuteNonQuery();
                            _logger.Log(LogCategory.Verbose, string.Format("DataSyncDataAccess: {0} bytes written.", bufferLength), true);
                            //Increment total bytes
                            FileOffset = FileOffset + bufferLength;

                            //Get the next buffer of data from the input
                            outbyte = reader.ReadBytes(bufferLength);
                        }

                        _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Chunk data insertion completed."), true);

                        //Check the stored file size against the received data
                        SqlCommand readCommand = new SqlCommand(_queryReader.ReadDXReceiveQuery(string.Empty, new ColumnList
                                                (" FileSize "), new FilterCriteria(" DXReceiveId = " + id), null));
                        // The size check reads through the same enlisted connection, so it sees
                        // the uncommitted bytes written above.
                        readCommand.Connection = (SqlConnection)transactionScopeConnection;
                        SqlDataAdapter sqlAdap = new SqlDataAdapter(readCommand);
                        DataSet ds = new DataSet();
                        sqlAdap.Fill(ds);
                        if (ds.Tables[0].Rows.Count > 0)
                            recievedSize = VeldeBex.DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["FileSize"], 0);
                        // A mismatch throws before Complete, so disposing the scope rolls back the
                        // DXReceive header together with the partial blob; e.g. 70000 downloaded
                        // against a stored FileSize of 65536 fails here.
                        if (rawData.Length != recievedSize)
                        {
                            _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Actual file size and downloaded file size are not same, rolling back the transmission. Local size {0} bytes, Uploaded size {1} bytes.", rawData.Length, recievedSize), true);
                            result = 0;
                            throw new Exception(string.Format("DataSyncDataAccess: Downloading failed from {0}...", sendDXId));

                        }
                        // Marks the scope; the commit happens when the using block disposes it,
                        // after the finally blocks below have run.
                        transactionScope.Complete();
                        _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Binary data downloaded from Web (WebDXId = {0}), Downloaded size = {1} bytes.", webDXId, recievedSize), true);
                        result = 1;
                    }
                    finally
                    {
                        reader.Close();
                        stream.Close();
                        _logger.IndentLevel--;
                    }
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Insert in DXReceiveData complete."), true);
                    #endregion
                }
                finally
                {
                    _logger.IndentLevel--;
                }
            }

            // Only reached when no exception escaped, by which point result has been set to 1.
            return result;
        }

        /// <summary>
        /// Downloads a custom patch file from the web and stores it locally as CustomPatch,
        /// CustomPatchCirculation and CustomPatchData rows in one transaction, checking the stored
        /// size against the download before completing. Several parameters are accepted without
        /// being written anywhere.
        /// </summary>
        public void InsertCustomPatch_Local(int patchCirculationId, int patchId, string patchName, string patchDescription, int ismandatory, string errorText, string senderCUID, string receiverCUID,
                                DateTime? executedOn, int status, DateTime createdOn, int customGatherer)
        {
            #region Prepare Date
            DateTime Now = VeldeBex.AppContext.CurrentDate;
            #endregion

            #region Get binarydata
            //Get data from Web CustomPatchData
            byte[] rawData = GetBinaryDataFromCustomPatchData_Web(patchId);
            // The download happened above, before this method's scope opens, so the web connection
            // is not part of the local transaction.
            _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: File size to receive for custom patch: {0} bytes.", rawData.Length), true);
            #endregion

            int recievedSize = 0;
            using (TransactionScope transactionScope = TransactionScopeFactory.CreateTransactionScope())
            {
                DbConnection transactionScopeConnection = POSDB.CreateConnection();
                if (!(transactionScopeConnection.State == ConnectionState.Open))
                    transactionScopeConnection.Open();
                CloseWhenTransactionCompletes(transactionScopeConnection);

                try
                {
                    _logger.IndentLevel++;

                    #region Insert CustomPatch
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Executing stored procedure 'spDxCustomPatchIns' to insert in CustomPatch..."), true);
                    DbCommand command = null;

                    string sqlCommand = "spDxCustomPatchIns";
                    command = POSDB.GetStoredProcCommand(sqlCommand);
                    POSDB.AddInParameter(command, "PatchId", DbType.Int32, patchId);
                    POSDB.AddInParameter(command, "Name", DbType.String, patchName);
                    POSDB.AddInParameter(command, "Description", DbType.String, patchDescription);
                    POSDB.AddInParameter(command, "IsMandatory", DbType.Int32, ismandatory);
                    POSDB.AddInParameter(command, "CustomDataGatherer", DbType.Int32, customGatherer);
                    command.Connection = transactionScopeConnection;
                    // Run on the enlisted connection so the patch header joins this transaction.
                    RunLoggedExecuteNonQuery_Local(command);
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Insert in CustomPatch complete. ID = {0}. Starting insert in Patch circulation...", patchId), true);

                    //Insert in custompatchcirculation

                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Executing stored procedure 'spDxCustomPatchCirculationIns' to insert in custom patch circulation..."), true);

                    sqlCommand = "spDxCustomPatchCirculationIns";
                    command = POSDB.GetStoredProcCommand(sqlCommand);
                    POSDB.AddInParameter(command, "PatchCirculationId", DbType.Int32, patchCirculationId);
                    POSDB.AddInParameter(command, "Patchid", DbType.Int32, patchId);
                    // The circulation row starts as InProgress, the same status a new DXReceive
                    // gets.
                    POSDB.AddInParameter(command, "Status", DbType.String, (int)DataReceiveStatus.InProgress);
                    POSDB.AddInParameter(command, "CreatedOn", DbType.DateTime, createdOn);
                    POSDB.AddInParameter(command, "NewId", DbType.Int32, 10);
                    command.Connection = transactionScopeConnection;
                    // The circulation insert shares the connection, so it rolls back with the
                    // header if the file step fails.
                    RunLoggedExecuteNonQuery_Local(command);
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Insert in custom patch circulation complete. ID = {0}. Starting insert in custom patch data...", patchCirculationId), true);
                    #endregion

                    #region Insert File
                    //Insert dummy record and update the records one by one as mentioed in MSDN article
                    string sqlCommand1 = "INSERT into CustomPatchData(PATCHID, DATAFILE) values(@PatchId, 0x0);";
                    // One-byte placeholder for .WRITE, keyed by PatchId rather than the
                    // circulation id.
                    SqlCommand insertCommand = new SqlCommand(sqlCommand1, (SqlConnection)transactionScopeConnection);
                    insertCommand.Parameters.Add("@PatchId", SqlDbType.Int).Value = patchId;
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Retrieving pointer for DXReceiveData..."), true);
                    insertCommand.ExecuteNonQuery();

                    //Now write blob one chunck at a time into the CustomPatchData
                    sqlCommand1 = "UPDATE CustomPatchData SET DATAFILE .WRITE(@data, @offset, @length) WHERE PatchId = @PatchId";
                    SqlCommand writeCommand = new SqlCommand(sqlCommand1, (SqlConnection)transactionScopeConnection);

                    //Create a parameter for the binary data
                    SqlParameter paramData = writeCommand.Parameters.Add("@data", SqlDbType.VarBinary);

                    //Create a parameter for the byte offset into the file
                    SqlParameter paramOffset = writeCommand.Parameters.Add("@offset", SqlDbType.BigInt);

                    //Create a parameter for the length of data to write
                    SqlParameter paramLength = writeCommand.Parameters.Add("@length", SqlDbType.BigInt);

                    //Create a parameter for the PatchId
                    SqlParameter paramDXReceiveId = writeCommand.Parameters.Add("@PatchId", SqlDbType.Int);

                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Reading binary stream from binary data for custom patch..."), true);

                    MemoryStream stream = new MemoryStream(rawData);
                    BinaryReader reader = new BinaryReader(stream);
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Binary data length {0} bytes, Stream length {1} bytes.", rawData.Length, reader.BaseStream.Length), true);
                    // Local writes use the SQL Server buffer size.
                    int bufferLength = _SQLServerBufferLength;

                    //Get a buffer of data from the input
                    byte[] outbyte = reader.ReadBytes(bufferLength);
                    int FileOffset = 0;

                    try
                    {
                        _logger.IndentLevel++;
                        _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Chunk data insertion begins for DXReceiveData file. Bytes to write {0}...", rawData.Length), true);
                        // Same chunk loop as the other writers: offsets 0, bufferLength, 2 *
                        // bufferLength and so on until ReadBytes returns an empty array.
                        while (outbyte.Length != 0)
                        {
                            //Insert the data into the database
                            paramData.Value = outbyte;
                            paramData.Size = bufferLength;
                            paramOffset.Value = FileOffset;
                            paramLength.Value = bufferLength;
                            paramDXReceiveId.Value = patchId;

                            writeCommand.ExecuteNonQuery();
                            _logger.Log(LogCategory.Verbose, string.Format("DataSyncDataAccess: {0} bytes written.", bufferLength), true);
                            //Increment total bytes
                            FileOffset = FileOffset + bufferLength;

                            //Get the next buffer of data from the input
                            outbyte = reader.ReadBytes(bufferLength);
                        }

                        _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Chunk data insertion completed."), true);

                        //Taking the entire CustomPatch file
                        SqlCommand readCommand = new SqlCommand(Convert.ToString("SELECT FileSize FROM v_CustomPatch WHERE PatchId = ") + patchId);
                        // The size query runs on the enlisted connection so it sees this
                        // transaction's uncommitted blob.
                        readCommand.Connection = (SqlConnection)transactionScopeConnection;
                        SqlDataAdapter sqlAdap = new SqlDataAdapter(readCommand);
                        DataSet ds = new DataSet();
                        sqlAdap.Fill(ds);
                        if (ds.Tables[0].Rows.Count > 0)
                            recievedSize = VeldeBex.DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["FileSize"], 0);
                        // A mismatch throws before Complete, so both patch rows and the file roll
                        // back together.
                        if (rawData.Length != recievedSize)
                        {
                            _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Actual file size and downloaded file size are not same, rolling back the transmission. Local size {0} bytes, Uploaded size {1} bytes.", rawData.Length, recievedSize), true);
                            throw new Exception(string.Format("DataSyncDataAccess: Downloading failed from {0}...", patchId));

                        }
                        transactionScope.Complete();
                        _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Binary data downloaded Downloaded size = {0} bytes.", recievedSize), true);
                    }
                    finally
                    {
                        reader.Close();
                        stream.Close();
                        _logger.IndentLevel--;
                    }
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Insert in CustomPatchData complete."), true);
                    #endregion
                }
                finally
                {
                    _logger.IndentLevel--;
                }
            }
        }

        /// <summary>
        /// Uploads a local DXSend blob to the web as a DataExchange row plus a DataExchangeFile
        /// blob, checks the uploaded size and returns the new web id. The whole upload is one web
        /// transaction; a failed size check rolls it back and surfaces as an exception.
        /// </summary>
        public int InsertWebDX(int dxSendID,
                                string senderCUID, string destinationPeerID, string cp, string distinctEventList)
        {
            int webDXId = 0;

            _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Getting binary data to send from DXSendData, DXSendId = {0}...", dxSendID), true);
            // The local blob is read before the web scope opens, so the local connection stays
            // outside the web transaction.
            byte[] binaryDataToSend = GetBinaryDataFromDXSend(dxSendID);

            int recievedSize = 0;
            using (TransactionScope transactionScope = TransactionScopeFactory.CreateTransactionScope())
            {
                // Opened on WebDB, so this scope covers web writes only.
                DbConnection transactionScopeConnection = WebDB.CreateConnection();
                if (!(transactionScopeConnection.State == ConnectionState.Open))
                    transactionScopeConnection.Open();
                CloseWhenTransactionCompletes(transactionScopeConnection);

                try
                {
                    _logger.IndentLevel++;

                    #region Insert DataExchange
                    // Web rows are signed with the Uploaded status and the local DXSend id, the
                    // same key UpdateReceiveStatus_Web later rebuilds from DataExchange.DxsendId.
                    string currentSignature = VeldeBex.DBValueToCLRConverter.ToString((int)DataSendStatus.Uploaded, string.Empty) + VeldeBex.DBValueToCLRConverter.ToString(dxSendID, string.Empty);

                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Executing stored procedure 'spDataExchangeIns' to insert in DataExchange..."), true);
                    DbCommand command = null;

                    string sqlCommand = "spDataExchangeIns";
                    command = WebDB.GetStoredProcCommand(sqlCommand);
                    WebDB.AddInParameter(command, "DXSendId", DbType.Int32, dxSendID);
                    WebDB.AddInParameter(command, "SenderCUID", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(senderCUID));
                    WebDB.AddInParameter(command, "ReceiverCUID", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(destinationPeerID));
                    WebDB.AddInParameter(command, "Status", DbType.Int32, (int)DataSendStatus.Uploaded);
                    WebDB.AddInParameter(command, "CP", DbType.String, cp);
                    WebDB.AddInParameter(command, "CreatedOn", DbType.DateTime, DateTime.Now);
                    WebDB.AddInParameter(command, "Signature", DbType.String, currentSignature);
                    WebDB.AddInParameter(command, "DistinctEvents", DbType.String, distinctEventList);
                    // The stored procedure returns the new DataExchange id through this output
                    // parameter; the 10 is the parameter size given to the library.
                    WebDB.AddOutParameter(command, "NewId", DbType.Int32, 10);
                    command.Connection = transactionScopeConnection;
                    RunLoggedExecuteNonQuery_Web(command);
                    // The output value is parsed after execution; a DBNull output would turn into
                    // an empty string and make int.Parse throw FormatException.
                    webDXId = int.Parse(WebDB.GetParameterValue(command, "NewId").ToString());
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Insert in DataExchange complete. webDXID = {0}. Starting insert in DataExchangeFile...", webDXId), true);
                    #endregion

                    #region Insert File

                    //Insert dummy record and update the records one by one as mentioed in MSDN article
                    string sqlCommand1 = "INSERT into DataExchangeFile(DataExchangeId, FileData) values(@DataExchangeId, 0x0);";
                    SqlCommand insertCommand = new SqlCommand(sqlCommand1, (SqlConnection)transactionScopeConnection);
                    // Web blob commands get the configured timeout explicitly because they are
                    // plain SqlCommands that the runners never touch.
                    insertCommand.CommandTimeout = _commandTimeout;
                    insertCommand.Parameters.Add("@DataExchangeId", SqlDbType.Int).Value = webDXId;
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Retrieving pointer for DataExchangeFile..."), true);
                    // The one-byte placeholder lets .WRITE act on a non-NULL value; the first
                    // chunk at offset 0 replaces it.
                    insertCommand.ExecuteNonQuery();

                    sqlCommand1 = "UPDATE DataExchangeFile SET FileData .WRITE(@data, @offset, @length) WHERE DataExchangeId = @DataExchangeId";
                    SqlCommand writeCommand = new SqlCommand(sqlCommand1, (SqlConnection)transactionScopeConnection);
                    writeCommand.CommandTimeout = _commandTimeout;

                    //Create a parameter for the binary data
                    SqlParameter paramData = writeCommand.Parameters.Add("@data", SqlDbType.VarBinary);

                    //Create a parameter for the byte offset into the file
                    SqlParameter paramOffset = writeCommand.Parameters.Add("@offset", SqlDbType.BigInt);

                    //Create a parameter for the length of data to write
                    SqlParameter paramLength = writeCommand.Parameters.Add("@length", SqlDbType.BigInt);

                    //Create a parameter for the DxExchangeId
                    SqlParameter paramDataExchangeId = writeCommand.Parameters.Add("@DataExchangeId", SqlDbType.Int);

                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Reading binary stream from binary data..."), true);

                    MemoryStream stream = new MemoryStream(binaryDataToSend);
                    BinaryReader reader = new BinaryReader(stream);
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Binary data length {0} bytes, Stream length {1} bytes.", binaryDataToSend.Length, reader.BaseStream.Length), true);
                    // Web uploads here are chunked with the web buffer size.
                    int bufferLength = _WebDBBufferLength;

                    //Get a buffer of data from the input
                    byte[] outbyte = reader.ReadBytes(bufferLength);
                    int FileOffset = 0;

                    try
                    {
                        _logger.IndentLevel++;
                        _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Chunk data insertion begins for DataExchangeFile. Bytes to write {0}...", binaryDataToSend.Length), true);
                        // With a 65536 buffer and 200000 bytes: writes at 0, 65536 and 131072 of
                        // 65536 bytes, then 3392 bytes at 196608, then ReadBytes returns an empty
                        // array and the loop ends.
                        while (outbyte.Length != 0)
                        {
                            //Insert the data into the database
                            paramData.Value = outbyte;
                            paramData.Size = bufferLength;
                            paramOffset.Value = FileOffset;
                            paramLength.Value = bufferLength;
                            paramDataExchangeId.Value = webDXId;

                            writeCommand.ExecuteNonQuery();
                            _logger.Log(LogCategory.Verbose, string.Format("DataSyncDataAccess: Written {0} bytes.", bufferLength), true);
                            //Increment total bytes
                            FileOffset = FileOffset + bufferLength;

                            //Get the next buffer of data from the input
                            outbyte = reader.ReadBytes(bufferLength);
                        }

                        _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Checking parity. Getting uploaded file size from Web for WebDXId = {0}.", webDXId), true);
                        SqlCommand readCommand = new SqlCommand(_queryReader.ReadWebDataExchangeQuery(string.Empty, new ColumnList
                                                (" FileSize "), new FilterCriteria(" DataExchangeId = " + webDXId), null));
                        // Read back on the enlisted web connection so the uncommitted file is
                        // visible to the size check.
                        readCommand.Connection = (SqlConnection)transactionScopeConnection;
                        SqlDataAdapter sqlAdap = new SqlDataAdapter(readCommand);
                        DataSet ds = new DataSet();
                        sqlAdap.Fill(ds);
                        if (ds.Tables[0].Rows.Count > 0)
                            recievedSize = VeldeBex.DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["FileSize"], 0);
                        // A size mismatch throws before Complete, so the DataExchange row and its
                        // file roll back together and no web id reaches the caller.
                        if (binaryDataToSend.Length != recievedSize)
                        {
                            _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Sent file and transmitted data file size are not same, rolling back the transmission. Local size {0} bytes, Uploaded size {1} bytes.", binaryDataToSend.Length, recievedSize), true);
                            webDXId = 0;
                            throw new Exception(string.Format("Transmission failed for receiver {0}...", destinationPeerID));
                        }
                        // Marks the scope; the commit happens when the using block disposes it.
                        transactionScope.Complete();
                        _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Binary data uploaded in Web for WebDXId = {0}, Uploaded size = {1} bytes.", webDXId, recievedSize), true);
                    }
                    finally
                    {
                        reader.Close();
                        stream.Close();
                        _logger.IndentLevel--;
                    }
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Insert in DataExchangeFile complete."), true);
                    #endregion

                }
                finally
                {
                    _logger.IndentLevel--;
                }
            }

            return webDXId;
        }

        public void InsertCustomPatch_Web(int patchCirculationId, int patchId, string patchName, string patchDescription, int ismandatory, string errorText,
            string receiverCUID, DateTime? executedOn, int status, DateTime createdOn, int customGatherer)
        {
            //Insertion of custom patch to web in site is not allowed.
        }

        /// <summary>
        /// Re-uploads a DXSend blob over an existing web DataExchange row: updates the row through
        /// spDataExchangeUpdResendInfo with its errors and receive link cleared, deletes and
        /// recreates its file, writes the chunks and checks the size, all in one web transaction.
        /// </summary>
        public void UpdateWebDX(int webDXID, int dxSendID,
                                string destinationPeerID, string cp, string distinctEventList)
        {
            _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Getting binary data to send from DXSendData, DXSendId = {0}...", dxSendID), true);
            byte[] binaryDataToSend = GetBinaryDataFromDXSend(dxSendID);

            int recievedSize = 0;
            using (TransactionScope transactionScope = TransactionScopeFactory.CreateTransactionScope())
            {
                DbConnection transactionScopeConnection = WebDB.CreateConnection();
                if (!(transactionScopeConnection.State == ConnectionState.Open))
                    transactionScopeConnection.Open();
                CloseWhenTransactionCompletes(transactionScopeConnection);

                try
                {
                    _logger.IndentLevel++;

                    #region Update DataExchange
                    // Signed with Uploaded and the local DXSend id, the same as a first upload by
                    // InsertWebDX.
                    string currentSignature = VeldeBex.DBValueToCLRConverter.ToString((int)DataSendStatus.Uploaded, string.Empty) + VeldeBex.DBValueToCLRConverter.ToString(dxSendID, string.Empty);

                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Executing stored procedure 'spDataExchangeIns' to insert in DataExchange..."), true);
                    DbCommand command = null;

                    string sqlCommand = "spDataExchangeUpdResendInfo";
                    command = WebDB.GetStoredProcCommand(sqlCommand);
                    WebDB.AddInParameter(command, "DataExchangeId", DbType.Int32, webDXID);
                    WebDB.AddInParameter(command, "Status", DbType.Int32, (int)DataSendStatus.Uploaded);
                    WebDB.AddInParameter(command, "Error", DbType.String, null);
                    WebDB.AddInParameter(command, "InternalError", DbType.String, null);
                    WebDB.AddInParameter(command, "CP", DbType.String, cp);
                    WebDB.AddInParameter(command, "LastModifiedOn", DbType.DateTime, DateTime.Now);
                    WebDB.AddInParameter(command, "DXReceiveId", DbType.Int32, null);
                    WebDB.AddInParameter(command, "Signature", DbType.String, currentSignature);
                    WebDB.AddInParameter(command, "DistinctEvents", DbType.String, distinctEventList);
                    command.Connection = transactionScopeConnection;
                    RunLoggedExecuteNonQuery_Web(command);
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Insert in DataExchange complete. webDXID = {0}. Starting insert in DataExchangeFile...", webDXID), true);
                    #endregion

                    #region Insert File

                    //Delete the existing file data
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Delete DataExchangeFile for WebDXId {0}...", webDXID), true);
                    // Deleting first leaves no older file row for this id, so the later
                    // placeholder insert and .WRITE updates match only the new value.
                    sqlCommand = "Delete from DataExchangeFile where DataExchangeId = " + webDXID;
                    SqlCommand deleteCommand = new SqlCommand(sqlCommand, (SqlConnection)transactionScopeConnection);
                    // The command carries the web connection, so the _Local runner executes it
                    // directly on that connection rather than through POSDB.
                    RunLoggedExecuteNonQuery_Local(deleteCommand);
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: DataExchangeFile data deleted for WebDXId {0}...", webDXID), true);

                    //Insert dummy record and update the records one by one as mentioed in MSDN article
                    sqlCommand = "INSERT into DataExchangeFile(DataExchangeId, FileData) values(@DataExchangeId, 0x0);";
                    deleteCommand = new SqlCommand(sqlCommand, (SqlConnection)transactionScopeConnection);
                    deleteCommand.CommandTimeout = _commandTimeout;
                    deleteCommand.Parameters.Add("@DataExchangeId", SqlDbType.Int).Value = webDXID;
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Retrieving pointer for DataExchangeFile..."), true);
                    // One-byte placeholder for .WRITE, written on the enlisted web connection.
                    deleteCommand.ExecuteNonQuery();

                    sqlCommand = "UPDATE DataExchangeFile SET FileData .WRITE(@data, @offset, @length) WHERE DataExchangeId = @DataExchangeId";
                    SqlCommand writeCommand = new SqlCommand(sqlCommand, (SqlConnection)transactionScopeConnection);
                    writeCommand.CommandTimeout = _commandTimeout;

                    //Create a parameter for the binary data
                    SqlParameter paramData = writeCommand.Parameters.Add("@data", SqlDbType.VarBinary);

                    //Create a parameter for the byte offset into the file
                    SqlParameter paramOffset = writeCommand.Parameters.Add("@offset", SqlDbType.BigInt);

                    //Create a parameter for the length of data to write
                    SqlParameter paramLength = writeCommand.Parameters.Add("@length", SqlDbType.BigInt);

                    //Create a parameter for the DxExchangeId
                    SqlParameter paramDataExchangeId = writeCommand.Parameters.Add("@DataExchangeId", SqlDbType.Int);

                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Reading binary stream from binary data..."), true);

                    MemoryStream stream = new MemoryStream(binaryDataToSend);
                    BinaryReader reader = new BinaryReader(stream);
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Binary data length {0} bytes, Stream length {1} bytes.", binaryDataToSend.Length, reader.BaseStream.Length), true);
                    int bufferLength = _SQLServerBufferLength;

                    //Get a buffer of data from the input
                    byte[] outbyte = reader.ReadBytes(bufferLength);
                    int FileOffset = 0;

                    try
                    {
                        _logger.IndentLevel++;
                        _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Chunk data insertion begins for DataExchangeFile. Bytes to write {0}...", binaryDataToSend.Length), true);
                        // Offsets advance by bufferLength each pass, so every chunk lands at the
                        // current end of the value.
                        while (outbyte.Length != 0)
                        {
                            //Insert the data into the database
                            paramData.Value = outbyte;
                            paramData.Size = bufferLength;
                            paramOffset.Value = FileOffset;
                            paramLength.Value = bufferLength;
                            paramDataExchangeId.Value = webDXID;

                            writeCommand.ExecuteNonQuery();
                            _logger.Log(LogCategory.Verbose, string.Format("DataSyncDataAccess: Written {0} bytes.", bufferLength), true);
                            //Increment total bytes
                            FileOffset = FileOffset + bufferLength;

                            //Get the next buffer of data from the input
                            outbyte = reader.ReadBytes(bufferLength);
                        }

                        _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Checking parity. Getting uploaded file size from Web for WebDXId = {0}.", webDXID), true);
                        SqlCommand readCommand = new SqlCommand(_queryReader.ReadWebDataExchangeQuery(string.Empty, new ColumnList
                                                (" FileSize "), new FilterCriteria(" DataExchangeId = " + webDXID), null));
                        // Reads the uploaded size on the same web connection so the uncommitted
                        // bytes are counted.
                        readCommand.Connection = (SqlConnection)transactionScopeConnection;
                        SqlDataAdapter sqlAdap = new SqlDataAdapter(readCommand);
                        DataSet ds = new DataSet();
                        sqlAdap.Fill(ds);
                        if (ds.Tables[0].Rows.Count > 0)
                            recievedSize = VeldeBex.DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["FileSize"], 0);
                        // A mismatch throws before Complete, so the header update, the delete and
                        // the new file all roll back.
                        if (binaryDataToSend.Length != recievedSize)
                        {
                            _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Sent file and transmitted data file size are not same, rolling back the transmission. Local size {0} bytes, Uploaded size {1} bytes.", binaryDataToSend.Length, recievedSize), true);
                            webDXID = 0;
                            throw new Exception(string.Format("Transmission failed for receiver {0}...", destinationPeerID));
                        }
                        transactionScope.Complete();
                        _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Binary data uploaded in Web for WebDXId = {0}, Uploaded size = {1} bytes.", webDXID, recievedSize), true);
                    }
                    finally
                    {
                        reader.Close();
                        stream.Close();
                        _logger.IndentLevel--;
                    }
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Insert in DataExchangeFile complete."), true);
                    #endregion

                }
                finally
                {
                    _logger.IndentLevel--;
                }
            }
        }

        public void UpdateDXSendID(string targetTabletToUpdate, int dxSendId, string targetTableJoinColumn, string joinColumnValue)
        {
            // Sets DXSEND_ID on rows of the named table whose join column equals the given value;
            // the table and column names go into the SQL text as they are, and only the value is
            // quote-escaped.
            string updateQuery = "UPDATE " + targetTabletToUpdate + " SET DXSEND_ID = " + dxSendId + " WHERE " + targetTableJoinColumn + " = '" + EscapeSqlLiteral(joinColumnValue) + "'";
            RunLoggedExecuteNonQuery_Local(updateQuery);
        }

        /// <summary>
        /// Mono's SqlClient commits or rolls back through the enlisted connection when its scope
        /// ends, and a Close inside a completed scope throws there: a connection opened in a scope
        /// is closed once the scope's transaction has completed (where a close stood in the finally
        /// blocks).
        /// </summary>
        private static void CloseWhenTransactionCompletes(DbConnection connection)
        {
            // The handler runs when the ambient transaction commits or aborts, so the connection
            // is closed in both cases. Transaction.Current must exist when this is called, which
            // is why every call sits inside a using TransactionScope, after the connection is
            // opened.
            Transaction.Current.TransactionCompleted += (sender, e) => connection.Close();
        }

        /// <summary>
        /// Downloads one DataExchangeFile blob from the web into a byte array by reading column 0
        /// of the first row in chunks of the web buffer size. It uses its own connection, disposed
        /// by the using block, so it takes no part in any transaction opened later by the caller.
        /// </summary>
        public byte[] GetBinaryDataFromWeb(int webDXId)
        {
            try
            {
                _logger.IndentLevel++;
                // The id is an int, so concatenation yields plain digits in the WHERE clause.
                string sqlCommand = "Select FileData from v_DataExchangeFile where DataExchangeId = " + webDXId;
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Reading chunk data for DataFile from WebDataExchange. Buffer size is {0}...", _WebDBBufferLength), true);
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Creating WebDB connection..."), true);
                using (SqlConnection readerConnection = (SqlConnection)WebDB.CreateConnection())
                {
                SqlCommand readCommand = new SqlCommand(sqlCommand, readerConnection);
                readCommand.CommandTimeout = _commandTimeout;
                readerConnection.Open();
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: WebDB connection established."), true);
                SqlDataReader reader = readCommand.ExecuteReader();
                // Read() moves to the first row; if the query returns no row, the following
                // GetBytes call has no current row and throws.
                reader.Read();

                MemoryStream ms = new MemoryStream();
                try
                {
                    _logger.IndentLevel++;
                    long startIndex = 0; // Start Index for reading from far side
                    int chunkSize = _WebDBBufferLength;
                    // Each pass asks for chunkSize bytes starting at startIndex. With 150000 bytes
                    // and 65536: 65536, 65536, then 18928, which is short and ends the loop. With
                    // exactly 131072 bytes a third call returns 0, writes nothing and ends the
                    // loop.
                    while (true)
                    {
                        byte[] buffer = new byte[chunkSize];
                        long retrievedBytes = reader.GetBytes(0, startIndex, buffer, 0, chunkSize);  // Assuming, here, that we're interested in the 1st column                         
                        ms.Write(buffer, 0, (int)(retrievedBytes));
                        startIndex += retrievedBytes;
                        // A short read is taken as the end of the value; a full chunk always
                        // triggers one more read.
                        if (retrievedBytes != chunkSize)
                        {
                            break;
                        }
                    }
                }
                finally
                {
                    _logger.IndentLevel--;
                }
                // ToArray copies only the bytes written, so the result length equals the stored
                // value's length.
                byte[] rawData = ms.ToArray();
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Total retrieved {0} bytes.", rawData.Length), true);
                ms.Dispose();
                return rawData;
                }
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Same chunked reader as GetBinaryDataFromWeb, over v_CustomPatchData on the web and keyed
        /// by PatchId; InsertCustomPatch_Local uses it to fetch the patch file.
        /// </summary>
        public byte[] GetBinaryDataFromCustomPatchData_Web(int patchId)
        {
            try
            {
                _logger.IndentLevel++;
                string sqlCommand = "Select DataFile from v_CustomPatchData where PatchId = " + patchId;
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Reading chunk data for DataFile from WebDataExchange. Buffer size is {0}...", _WebDBBufferLength), true);
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Creating WebDB connection..."), true);
                using (SqlConnection readerConnection = (SqlConnection)WebDB.CreateConnection())
                {
                SqlCommand readCommand = new SqlCommand(sqlCommand, readerConnection);
                readCommand.CommandTimeout = _commandTimeout;
                readerConnection.Open();
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: WebDB connection established."), true);
                SqlDataReader reader = readCommand.ExecuteReader();
                reader.Read();

                MemoryStream ms = new MemoryStream();
                try
                {
                    _logger.IndentLevel++;
                    long startIndex = 0; // Start Index for reading from far side
                    int chunkSize = _WebDBBufferLength;
                    while (true)
                    {
                        byte[] buffer = new byte[chunkSize];
                        long retrievedBytes = reader.GetBytes(0, startIndex, buffer, 0, chunkSize);  // Assuming, here, that we're interested in the 1st column                         
                        ms.Write(buffer, 0, (int)(retrievedBytes));
                        startIndex += retrievedBytes;
                        if (retrievedBytes != chunkSize)
                        {
                            break;
                        }
                    }
                }
                finally
                {
                    _logger.IndentLevel--;
                }
                byte[] rawData = ms.ToArray();
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Total retrieved {0} bytes.", rawData.Length), true);
                ms.Dispose();
                return rawData;
                }
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Reads a local DXReceiveData blob in chunks of the SQL Server buffer size, on a
        /// connection of its own that the using block disposes.
        /// </summary>
        public byte[] GetBinaryDataFromDXReceive(int dxReceiveId)
        {
            try
            {
                _logger.IndentLevel++;
                string Query = "Select FileData from v_DXReceiveData where DXReceiveId=" + dxReceiveId;
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Reading chunk data for DataFile from DXReceiveData. Buffer size is {0}...", _SQLServerBufferLength), true);
                using (SqlConnection readerConnection = (SqlConnection)POSDB.CreateConnection())
                {
                SqlCommand readCommand = new SqlCommand(Query, readerConnection);
                readerConnection.Open();
                SqlDataReader reader = readCommand.ExecuteReader();
                reader.Read();

                MemoryStream ms = new MemoryStream();
                long startIndex = 0; // Start Index for reading from far side
                int chunkSize = _SQLServerBufferLength;
                // Stops on the first read shorter than chunkSize, so a length that is an exact
                // multiple of the chunk size costs one extra read of 0 bytes.
                while (true)
                {
                    byte[] buffer = new byte[chunkSize];
                    long retrievedBytes = reader.GetBytes(0, startIndex, buffer, 0, chunkSize);  // Assuming, here, that we're interested in the 1st column                         
                    ms.Write(buffer, 0, (int)(retrievedBytes));
                    startIndex += retrievedBytes;
                    if (retrievedBytes != chunkSize)
                    {
                        break;
                    }
                }
                byte[] rawData = ms.ToArray();
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Total retrieved {0} bytes.", rawData.Length), true);
                ms.Dispose();
                return rawData;
                }
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Trims the web DataExchange table to the newest recordsToKeep rows for one sender and
        /// receiver pair, leaving rows of other pairs untouched.
        /// </summary>
        public void PurgeDXSendRecords(int recordsToKeep, string senderPeerId, string receiverPeerID)
        {
            using (TransactionScope transactionScope = TransactionScopeFactory.CreateTransactionScope())
            {
                DbConnection transactionScopeConnection = WebDB.CreateConnection();
                if (!(transactionScopeConnection.State == ConnectionState.Open))
                    transactionScopeConnection.Open();
                CloseWhenTransactionCompletes(transactionScopeConnection);

                try
                {
                    _logger.IndentLevel++;

                    // Keeps the top recordsToKeep ids in descending order and deletes the rest of
                    // the pair. E.g. ids 1 to 5 with recordsToKeep 3 keep 3, 4 and 5 and delete 1
                    // and 2; recordsToKeep 0 makes the subquery empty, so every row of the pair is
                    // deleted.
                    string deleteSendFromLocal = "DELETE FROM DataExchange WHERE Id NOT IN (SELECT TOP " +
                        recordsToKeep + " Id FROM DataExchange WHERE SenderCUID = '" + EscapeSqlLiteral(senderPeerId) +
                        "' AND ReceiverCUID = '" + EscapeSqlLiteral(receiverPeerID) + "' ORDER BY Id DESC) AND SenderCUID = '" +
                        EscapeSqlLiteral(senderPeerId) + "' AND ReceiverCUID = '" + EscapeSqlLiteral(receiverPeerID) + "'";

                    SqlCommand deleteCommand = new SqlCommand(deleteSendFromLocal);
                    deleteCommand.Connection = (SqlConnection)transactionScopeConnection;

                    _logger.Log(LogCategory.Debug, String.Format("DataSyncDataAccess: Purging data from DataExchange..."), true);
                    _logger.Log(LogCategory.Debug, String.Format(deleteSendFromLocal), true);
                    // The command carries the enlisted web connection, so the runner executes it
                    // inside the scope.
                    RunLoggedExecuteNonQuery_Web(deleteCommand);
                    _logger.Log(LogCategory.Debug, String.Format("DataSyncDataAccess: DataExchange purged."), true);
                    _logger.Log(LogCategory.Debug, String.Format("DataSyncDataAccess: Send data purging from WEB complete."), true);

                    transactionScope.Complete();
                }
                finally
                {
                    _logger.IndentLevel--;
                }
            }

        }

        /// <summary>
        /// Trims local receive history for one sender to the newest recordsToKeep DXReceive rows,
        /// deleting the matching DXReceiveData rows first, in one transaction.
        /// </summary>
        public void PurgeDXReceiveRecords(int recordsToKeep, string senderPeerID)
        {
            using (TransactionScope transactionScope = TransactionScopeFactory.CreateTransactionScope())
            {
                DbConnection transactionScopeConnection = POSDB.CreateConnection();
                if (!(transactionScopeConnection.State == ConnectionState.Open))
                    transactionScopeConnection.Open();
                CloseWhenTransactionCompletes(transactionScopeConnection);

                try
                {
                    _logger.IndentLevel++;

                    // The data rows go first because this subquery finds them through DXReceive;
                    // with the DXReceive rows already deleted it would match nothing and the data
                    // rows would remain.
                    string deleteInDXReceiveData = "DELETE FROM DXReceiveData WHERE DxReceiveId IN " +
                        "(SELECT ID FROM DXReceive WHERE Id NOT IN (SELECT TOP " + recordsToKeep + " Id " +
                        "FROM DXReceive WHERE SenderCUID = '" + EscapeSqlLiteral(senderPeerID) + "' ORDER BY Id DESC) AND SenderCUID = '"
                        + EscapeSqlLiteral(senderPeerID) + "')";

                    SqlCommand deleteCommandDXReceiveData = new SqlCommand(deleteInDXReceiveData);
                    deleteCommandDXReceiveData.Connection = (SqlConnection)transactionScopeConnection;

                    _logger.Log(LogCategory.Debug, String.Format("DataSyncDataAccess: Purging data from DXReceiveData..."), true);
                    _logger.Log(LogCategory.Debug, String.Format(deleteInDXReceiveData), true);
                    RunLoggedExecuteNonQuery_Local(deleteCommandDXReceiveData);
                    _logger.Log(LogCategory.Debug, String.Format("DataSyncDataAccess: DXReceiveData purged."), true);

                    // Same keep-newest rule as the first delete: recordsToKeep 2 with ids 10, 11
                    // and 12 from this sender deletes only 10.
                    string deleteInDXReceive = "DELETE FROM DXReceive WHERE Id NOT IN (SELECT TOP " + recordsToKeep + " Id " +
                        "FROM DXReceive WHERE SenderCUID = '" + EscapeSqlLiteral(senderPeerID) + "' ORDER BY Id DESC) AND SenderCUID = '"
                        + EscapeSqlLiteral(senderPeerID) + "'";

                    SqlCommand deleteCommandDXReceive = new SqlCommand(deleteInDXReceive);
                    deleteCommandDXReceive.Connection = (SqlConnection)transactionScopeConnection;

                    _logger.Log(LogCategory.Debug, String.Format("DataSyncDataAccess: Purging data from DXReceive..."), true);
                    _logger.Log(LogCategory.Debug, String.Format(deleteInDXReceive), true);
                    RunLoggedExecuteNonQuery_Local(deleteCommandDXReceive);
                    _logger.Log(LogCategory.Debug, String.Format("DataSyncDataAccess: DXReceive purged."), true);
                    _logger.Log(LogCategory.Debug, String.Format("DataSyncDataAccess: Received data purging complete."), true);

                    // Both deletes ran on the enlisted connection, so completing here commits them
                    // together.
                    transactionScope.Complete();
                }
                finally
                {
                    _logger.IndentLevel--;
                }
            }

        }

        /// <summary>
        /// Runs straight through WebDB.ExecuteDataSet, so unlike the logged helpers it neither logs
        /// the query nor sets the configured timeout.
        /// </summary>
        public DataSet GetCentralRestorationInfo()
        {
            string query = GetSQL("v_CentralRestorationMode", null, null, null);
            return WebDB.ExecuteDataSet(CommandType.Text, query);
        }



        /// <summary>
        /// Unlogged read of v_SiteParent on the web; UpdateParentVersions takes the first row of
        /// this result.
        /// </summary>
        public DataSet GetSiteParentInfo_Web()
        {
            string query = GetSQL("v_SiteParent", null, null, null);
            DataSet dstSiteParent = WebDB.ExecuteDataSet(CommandType.Text, query);
            return dstSiteParent;
        }

        public DataSet GetAllSite()
        {
            string query = GetSQL("v_psite", null, null, null);
            return LoggedGetDataSet(query);
        }

        /// <summary>
        /// Local counterpart of GetSiteParentInfo_Web; UpdateParentVersions decides between INSERT
        /// and UPDATE on whether this returns a row.
        /// </summary>
        public DataSet GetSiteParentInfo_Local()
        {
            string query = GetSQL("v_StoreParent", null, null, null);
            return LoggedGetDataSet(query);
        }

        /// <summary>
        /// Finds DXSend rows whose stored Signature equals MD5 of '10' or '40' followed by the
        /// row's own id. STR pads the number to ten characters and LTRIM/RTRIM strip the padding,
        /// so id 57 is compared with HASHBYTES('MD5', '1057') and HASHBYTES('MD5', '4057').
        /// </summary>
        public DataSet GetUnprocessedSendData()
        {
            string filter = " (Signature = HASHBYTES('MD5', '10' + LTRIM(RTRIM(STR(DXSENDId))))"
                            + " OR Signature = HASHBYTES('MD5', '40' + LTRIM(RTRIM(STR(DXSENDId))))" + ") ";

            string Query = _queryReader.ReadDXSendQuery(string.Empty, null, new FilterCriteria(filter), null);
            return LoggedGetDataSet(Query);
        }

        public void RestoreParent()
        {
        }

        public void SetParentRestorationMode()
        {
        }

        public void ClearParentRestorationMode()
        {
        }

        /// <summary>
        /// Links a local DXReceive row to a web DataExchange id by inline update, without touching
        /// its signature.
        /// </summary>
        public void UpdateWebDXIdInReceive(int webDxId, int receiveDxId)
        {
            DbCommand command = null;
            string Query = "Update DXReceive set WebDXId = " + webDxId + " where Id = " + receiveDxId;
            command = POSDB.GetSqlStringCommand(Query);
            RunLoggedExecuteNonQuery_Local(command);
        }

        /// <summary>
        /// Re-uploads every local send found by GetUnprocessedSendData into the web, clears the web
        /// recovery flag for this site, and only after that web transaction commits points each
        /// local DXSend at its new web id. With nothing to upload it only clears the flag.
        /// </summary>
        public void RestoreChild()
        {
            int sentDxId = 0;
            int sentFileSize = 0;
            int webDxId = 0;
            int status = 0;
            string siteCUID = "";
            string destinationCUID = "";
            string cp = "";
            DbConnection transactionScopeConnection;
            bool commit = false;
            string error = string.Empty;
            string InternalError = string.Empty;
            int recievedSize = 0;
            string dxEvents = "";
            string connectionString = VeldeBex.AppContext.WebConnectionString;
            // Despite its name, localDb is built on the web connection string, so the uploads and
            // the flag reset below share one web connection.
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase localDb = new Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase(connectionString);


            // Kept outside the scope so the id pairs survive it and can drive the local updates
            // after the commit.
            Dictionary<int, int> dxSendToWebDxIdMap = new Dictionary<int, int>();
            // Blobs are read into this map before the web scope opens, so the local reads stay out
            // of the web transaction.
            Dictionary<int, byte[]> dxSendToDataMap = new Dictionary<int, byte[]>();
            DateTime Now = VeldeBex.AppContext.CurrentDate;

            // The site's own CUID becomes the sender on every re-uploaded row; with no v_Store row
            // it stays empty.
            DataSet dstSiteInfo = GetBasePeer();
            if (dstSiteInfo.Tables[0].Rows.Count > 0)
                siteCUID = VeldeBex.DBValueToCLRConverter.ToString(dstSiteInfo.Tables[0].Rows[0]["PeerCUID"], "");

            DataSet dstSend = GetUnprocessedSendData();
            if (dstSend.Tables[0].Rows.Count == 0)
            {
                #region No Data to retore
                _logger.Log(LogCategory.Info, String.Format("DataSyncDataAccess: No Unprocessed data found for restoration."), true);
                //Set the restoration mode off
                try
                {
                    _logger.IndentLevel++;
                    _logger.Log(LogCategory.Info, String.Format("DataSyncDataAccess: Setting recovery mode off of the site {0}...", siteCUID), true);
                    // A null connection makes RemoveChildRestoreFlag run its update through WebDB
                    // on a connection of its own, outside any scope of this method.
                    RemoveChildRestoreFlag(siteCUID, null);
                    _logger.Log(LogCategory.Info, String.Format("DataSyncDataAccess:Recovery mode set to off."), true);
                }
                finally
                {
                    _logger.IndentLevel--;
                }
                _logger.Log(LogCategory.Debug, String.Format("DataSyncDataAccess: Data is now restored."), true);
                #endregion
            }
            else
            {
                #region Get the Bytes
                // Loads every blob before opening the transaction; a DXSendId appearing twice in
                // the result would make Dictionary.Add throw ArgumentException.
                foreach (DataRow drSend in dstSend.Tables[0].Rows)
                {
                    byte[] byteArrayToSend = null;
                    sentDxId = VeldeBex.DBValueToCLRConverter.ToInt(drSend["DXSendId"], 0);
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Getting binary data to send from DXSendData, DXSendId = {0}...", sentDxId), true);
                    byteArrayToSend = GetBinaryDataFromDXSend(sentDxId);
                    dxSendToDataMap.Add(sentDxId, byteArrayToSend);
                    _logger.Log(LogCategory.Info, String.Format("DataSyncDataAccess: Bynary data added in the dictionary for DxSendId {0}. Bynary data length is {1}.", sentDxId, byteArrayToSend.Length), true);
                }
                #endregion

                #region Upload all sent Data
                using (TransactionScope transactionScope = TransactionScopeFactory.CreateTransactionScope())
                {
                    // The web connection is opened inside the scope and passed to RestoreWebDX and
                    // RemoveChildRestoreFlag, so all uploads and the flag reset commit or roll
                    // back as one unit.
                    transactionScopeConnection = localDb.CreateConnection();
                    if (!(transactionScopeConnection.State == ConnectionState.Open))
                        transactionScopeConnection.Open();
                    CloseWhenTransactionCompletes(transactionScopeConnection);

                    try
                    {
                        _logger.IndentLevel++;
                        _logger.Log(LogCategory.Info, String.Format("DataSyncDataAccess: Upload all send data (Status = Uploaded && Status = Resend) in WebDataExchange."), true);
                        try
                        {
                            _logger.IndentLevel++;
                            foreach (DataRow drSend in dstSend.Tables[0].Rows)
                            {
                                webDxId = 0;
                                sentDxId = VeldeBex.DBValueToCLRConverter.ToInt(drSend["DXSendId"], 0);
                                destinationCUID = VeldeBex.DBValueToCLRConverter.ToString(drSend["ReceiverCUID"], "");
                                sentFileSize = VeldeBex.DBValueToCLRConverter.ToInt(drSend["FileSize"], 0);
                                dxEvents = VeldeBex.DBValueToCLRConverter.ToString(drSend["DxEvents"], "");

                                _logger.Log(LogCategory.Info, String.Format("DataSyncDataAccess: Transferring data to web (DXSendId = {0}) for receiver {1}, bytes to send {2}...", sentDxId, destinationCUID, sentFileSize), true);
                                byte[] rawData = dxSendToDataMap[sentDxId];
                                // cp stays an empty string here, so every re-uploaded row gets an
                                // empty CP.
                                webDxId = RestoreWebDX(sentDxId, siteCUID, destinationCUID, cp, rawData, transactionScopeConnection, dxEvents);
                                // Records the new web id per local send; applied to local DXSend
                                // rows only after the commit.
                                dxSendToWebDxIdMap.Add(sentDxId, webDxId);
                            }
                            _logger.Log(LogCategory.Info, String.Format("DataSyncDataAccess: Previous sent data has been uploaded again successfully in web."), true);
                        }
                        finally
                        {
                            _logger.IndentLevel--;
                        }

                        //Set the restoration mode off
                        try
                        {
                            _logger.IndentLevel++;
                            _logger.Log(LogCategory.Info, String.Format("DataSyncDataAccess: Setting recovery mode off of the site {0}...", siteCUID), true);
                            // Clearing the flag inside the same transaction means the site leaves
                            // recovery mode only if every upload succeeded.
                            RemoveChildRestoreFlag(siteCUID, transactionScopeConnection);
                            _logger.Log(LogCategory.Info, String.Format("DataSyncDataAccess:Recovery mode set to off."), true);
                        }
                        finally
                        {
                            _logger.IndentLevel--;
                        }

                        _logger.Log(LogCategory.Debug, String.Format("DataSyncDataAccess: Data is now restored."), true);


                        transactionScope.Complete();
                        // Set only when Complete has been reached; an exception before it, or one
                        // thrown while the scope disposes, leaves the method before the local
                        // updates run.
                        commit = true;
                    }
                    finally
                    {
                        _logger.IndentLevel--;
                    }
                }
                #endregion

                #region Update local sent data with correct webDxId
                // Local DXSend rows are updated after the web commit, so a failed upload leaves
                // local data untouched.
                if (commit)
                {
                    _logger.Log(LogCategory.Info, String.Format("DataSyncDataAccess: Updating sent data info in local..."), true);
                    try
                    {
                        _logger.IndentLevel++;
                        foreach (KeyValuePair<int, int> kvp in dxSendToWebDxIdMap)
                        {
                            int localSendDxId = kvp.Key;
                            int sendWebDxId = kvp.Value;
                            _logger.Log(LogCategory.Info, String.Format("DataSyncDataAccess: Updating sent data for dxsendid {0} with webdxid {1}, status {2}...", localSendDxId, sendWebDxId, (int)DataSendStatus.Uploaded), true);
                            // Each update runs on its own local connection through the inline
                            // overload, so these writes are not one transaction.
                            UpdateSentStatus_Local(localSendDxId, (int)DataSendStatus.Uploaded, sendWebDxId);
                        }
                        _logger.Log(LogCategory.Info, String.Format("DataSyncDataAccess: Send data updated."), true);
                    }
                    finally
                    {
                        _logger.IndentLevel--;
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Same upload as InsertWebDX but on a connection and transaction owned by the caller: no
        /// scope is opened here, and a thrown exception is left for the caller's scope to roll
        /// back.
        /// </summary>
        private int RestoreWebDX(int dxSendID,
                                string senderCUID, string destinationPeerID, string cp, byte[] binaryDataToSend, DbConnection transactionScopeConnection, string distinctEventList)
        {
            int webDXId = 0;
            int recievedSize = 0;

            try
            {
                _logger.IndentLevel++;

                #region Insert DataExchange
                string currentSignature = VeldeBex.DBValueToCLRConverter.ToString((int)DataSendStatus.Uploaded, string.Empty) + VeldeBex.DBValueToCLRConverter.ToString(dxSendID, string.Empty);

                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Executing stored procedure 'spDataExchangeIns' to insert in DataExchange..."), true);
                DbCommand command = null;

                string sqlCommand = "spDataExchangeIns";
                command = WebDB.GetStoredProcCommand(sqlCommand);
                WebDB.AddInParameter(command, "DXSendId", DbType.Int32, dxSendID);
                WebDB.AddInParameter(command, "SenderCUID", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(senderCUID));
                WebDB.AddInParameter(command, "ReceiverCUID", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(destinationPeerID));
                WebDB.AddInParameter(command, "Status", DbType.Int32, (int)DataSendStatus.Uploaded);
                WebDB.AddInParameter(command, "CP", DbType.String, cp);
                WebDB.AddInParameter(command, "CreatedOn", DbType.DateTime, DateTime.Now);
                WebDB.AddInParameter(command, "Signature", DbType.String, currentSignature);
                WebDB.AddOutParameter(command, "NewId", DbType.Int32, 10);
                WebDB.AddInParameter(command, "DistinctEvents", DbType.String, distinctEventList);
                // The caller's enlisted web connection is attached so the insert belongs to
                // RestoreChild's transaction.
                command.Connection = transactionScopeConnection;
                RunLoggedExecuteNonQuery_Web(command);
                // The new web id comes back through the NewId output parameter, as in InsertWebDX.
                webDXId = int.Parse(WebDB.GetParameterValue(command, "NewId").ToString());
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Insert in DataExchange complete. webDXID = {0}. Starting insert in DataExchangeFile...", webDXId), true);
                #endregion

                #region Insert File
                //Insert dummy record and update the records one by one as mentioed in MSDN article
                string sqlCommand1 = "INSERT into DataExchangeFile(DataExchangeId, FileData) values(@DataExchangeId, 0x0);";
                SqlCommand insertCommand = new SqlCommand(sqlCommand1, (SqlConnection)transactionScopeConnection);
                insertCommand.CommandTimeout = _commandTimeout;
                insertCommand.Parameters.Add("@DataExchangeId", SqlDbType.Int).Value = webDXId;
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Retrieving pointer for DataExchangeFile..."), true);
                insertCommand.ExecuteNonQuery();

                sqlCommand1 = "UPDATE DataExchangeFile SET FileData .WRITE(@data, @offset, @length) WHERE DataExchangeId = @DataExchangeId";
                SqlCommand writeCommand = new SqlCommand(sqlCommand1, (SqlConnection)transactionScopeConnection);
                writeCommand.CommandTimeout = _commandTimeout;

                //Create a parameter for the binary data
                SqlParameter paramData = writeCommand.Parameters.Add("@data", SqlDbType.VarBinary);

                //Create a parameter for the byte offset into the file
                SqlParameter paramOffset = writeCommand.Parameters.Add("@offset", SqlDbType.BigInt);

                //Create a parameter for the length of data to write
                SqlParameter paramLength = writeCommand.Parameters.Add("@length", SqlDbType.BigInt);

                //Create a parameter for the DxExchangeId
                SqlParameter paramDataExchangeId = writeCommand.Parameters.Add("@DataExchangeId", SqlDbType.Int);

                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Reading binary stream from binary data..."), true);

                MemoryStream stream = new MemoryStream(binaryDataToSend);
                BinaryReader reader = new BinaryReader(stream);
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Binary data length {0} bytes, Stream length {1} bytes.", binaryDataToSend.Length, reader.BaseStream.Length), true);
                // Uses the web buffer size, like InsertWebDX.
                int bufferLength = _WebDBBufferLength;

                //Get a buffer of data from the input
                byte[] outbyte = reader.ReadBytes(bufferLength);
                int FileOffset = 0;

                try
                {
                    _logger.IndentLevel++;
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Chunk data insertion begins for DataExchangeFile. Bytes to write {0}...", binaryDataToSend.Length), true);
                    // Chunks land at offsets 0, bufferLength, 2 * bufferLength and so on until
                    // ReadBytes returns an empty array.
                    while (outbyte.Length != 0)
                    {
                        //Insert the data into the database
                        paramData.Value = outbyte;
                        paramData.Size = bufferLength;
                        paramOffset.Value = FileOffset;
                        paramLength.Value = bufferLength;
                        paramDataExchangeId.Value = webDXId;

                        writeCommand.ExecuteNonQuery();
                        _logger.Log(LogCategory.Verbose, string.Format("DataSyncDataAccess: {0} bytes written.", bufferLength), true);
                        //Increment total bytes
                        FileOffset = FileOffset + bufferLength;

                        //Get the next buffer of data from the input
                        outbyte = reader.ReadBytes(bufferLength);
                    }

                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Checking parity. Getting uploaded file size from Web for WebDXId = {0}.", webDXId), true);
                    SqlCommand readCommand = new SqlCommand(_queryReader.ReadWebDataExchangeQuery(string.Empty, new ColumnList
                                                (" FileSize "), new FilterCriteria(" DataExchangeId = " + webDXId), null));
                    // Reads the uploaded size on the caller's connection so the uncommitted file
                    // is counted.
                    readCommand.Connection = (SqlConnection)transactionScopeConnection;
                    SqlDataAdapter sqlAdap = new SqlDataAdapter(readCommand);
                    DataSet ds = new DataSet();
                    sqlAdap.Fill(ds);
                    if (ds.Tables[0].Rows.Count > 0)
                        recievedSize = VeldeBex.DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["FileSize"], 0);
                    // A mismatch throws; since this method owns no scope, it is the caller's
                    // uncompleted scope that rolls back every upload made so far.
                    if (binaryDataToSend.Length != recievedSize)
                    {
                        _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Sent file and transmitted data file size are not same, rolling back the transmission. Local size {0} bytes, Uploaded size {1} bytes.", binaryDataToSend.Length, recievedSize), true);
                        webDXId = 0;
                        throw new Exception(string.Format("Transmission parity check failed."));
                    }
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Binary data uploaded in Web for WebDXId = {0}, Uploaded size = {1} bytes.", webDXId, recievedSize), true);
                }
                finally
                {
                    reader.Close();
                    stream.Close();
                    _logger.IndentLevel--;
                }
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Insert in DataExchangeFile complete."), true);
                #endregion
            }
            finally
            {
                _logger.IndentLevel--;
            }

            return webDXId;
        }

        /// <summary>
        /// Sets RecoveryMode to 0 on the web site row for this CUID, on the given enlisted
        /// connection or, when it is null, through WebDB directly.
        /// </summary>
        private void RemoveChildRestoreFlag(string siteCUID, DbConnection transactionScopeConnection)
        {
            _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: removing child restore flag..."), true);
            // The CUID is trimmed before matching, so surrounding spaces from the source row do
            // not stop the match; a null CUID would throw at Trim.
            string updateQuery = "update site set RecoveryMode = 0 where CUID = '" + EscapeSqlLiteral(siteCUID.Trim()) + "'";
            DbCommand updateCommand = WebDB.GetSqlStringCommand(updateQuery);
            // Attaching the connection makes the web runner execute inside the caller's
            // transaction instead of through WebDB.
            if (transactionScopeConnection != null)
                updateCommand.Connection = transactionScopeConnection;
            RunLoggedExecuteNonQuery_Web(updateCommand);
            _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: child restore flag removed."), true);

        }

        public DataSet GetSiteInfo_Web(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return LoggedGetDataSetWeb("v_Site", null, criteria, null);
        }

        public void InsertSiteParent(string CUID, string version, string SWName)
        {
        }

        /// <summary>
        /// Reads the parent's version from the web; the result must have a row, since an empty
        /// table makes Rows[0] throw.
        /// </summary>
        public string GetParentVersion_Web()
        {
            DataSet ds = LoggedGetDataSetWeb("v_SiteParent", new ColumnList("Version"), null, null);
            return VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Version"], "");
        }

        /// <summary>
        /// Same single-row read against the local v_StoreParent view; an empty table throws at
        /// Rows[0].
        /// </summary>
        public string GetParentVersion_Local()
        {
            DataSet ds = LoggedGetDataSet("v_StoreParent", new ColumnList("Version"), null, null);
            return VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Version"], "");
        }

        /// <summary>
        /// Parent CP from the web; like the version reads it expects at least one row.
        /// </summary>
        public string GetParentCP_Web()
        {
            DataSet ds = LoggedGetDataSetWeb("v_SiteParent", new ColumnList("CP"), null, null);
            return VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CP"], "");
        }

        public string GetParentCP_Local()
        {
            DataSet ds = LoggedGetDataSet("v_StoreParent", new ColumnList("CP"), null, null);
            return VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CP"], "");
        }

        /// <summary>
        /// The version of one site on the web, matched by CUID; an unknown CUID leaves no row and
        /// Rows[0] throws.
        /// </summary>
        public string GetSelfVersion_Web(string CUID)
        {
            DataSet ds = LoggedGetDataSetWeb("v_Site", new ColumnList("Version"), new FilterCriteria("CUID = '" + EscapeSqlLiteral(CUID) + "'"), null);
            return VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Version"], "");
        }

        /// <summary>
        /// Counts web sites by fetching every row of V_SITE and taking the row count.
        /// </summary>
        public int GetPublishedSiteCount_Web()
        {
            DataSet ds = LoggedGetDataSetWeb("V_SITE", null, null, null);
            return ds.Tables[0].Rows.Count;
        }

        /// <summary>
        /// Local counterpart that counts the rows of V_PSITE.
        /// </summary>
        public int GetPublishedSiteCount_Local()
        {
            DataSet ds = LoggedGetDataSet("V_PSITE", null, null, null);
            return ds.Tables[0].Rows.Count;
        }

        /// <summary>
        /// The local system's own version from v_SYSInfo, first row only.
        /// </summary>
        public string GetSelfVersion_Local()
        {
            DataSet ds = LoggedGetDataSet("v_SYSInfo", new ColumnList("Version"), null, null);
            return VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Version"], "");
        }
        
        public string GetSelfCP_Web(string CUID)
        {
            DataSet ds = LoggedGetDataSetWeb("v_Site", new ColumnList("CP"), new FilterCriteria("CUID = '" + EscapeSqlLiteral(CUID) + "'"), null);
            return VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CP"], "");
        }

        public string GetSelfCP_Local()
        {
            DataSet ds = LoggedGetDataSet("v_SYSInfo", new ColumnList("CP"), null, null);
            return VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CP"], "");
        }

        /// <summary>
        /// Reads the local VersionUpdated flag; SetVersionUpdatedFlagOff clears it again.
        /// </summary>
        public bool IsVersionUpdated()
        {
            DataSet ds = LoggedGetDataSet("v_SysInfo", new ColumnList("VersionUpdated"), null, null);
            return VeldeBex.DBValueToCLRConverter.ToBoolean(ds.Tables[0].Rows[0]["VersionUpdated"]);
        }

        /// <summary>
        /// Publishes this site's CP and version to the web and raises VersionUpdated there; all
        /// three values are quote-escaped.
        /// </summary>
        public void UpdateSelfCPAndVersion_Web(string CUID, string selfCP, string selfVersion)
        {
            string updateQuery = "UPDATE SITE SET Version = '" + EscapeSqlLiteral(selfVersion) + "', CP = '" + EscapeSqlLiteral(selfCP) + "', VersionUpdated = 1 where CUID = '" + EscapeSqlLiteral(CUID) + "'";
            RunLoggedExecuteNonQuery_Web(updateQuery);
        }

        public void SetVersionUpdatedFlagOff()
        {
            // No WHERE clause, so every SYSINFO row gets VersionUpdated = 0.
            string updateQuery = "UPDATE SYSINFO SET VersionUpdated = 0";
            RunLoggedExecuteNonQuery_Local(updateQuery);
        }

        /// <summary>
        /// Same web update as UpdateReceiveStatus_Web, but the caller supplies dxSendId, so no
        /// lookup of DataExchange is needed to build the signature.
        /// </summary>
        public void UpdateResendStatus_Web(int webDXId, int dxSendId, int dxReceiveId, int status, string error)
        {
            string currentSignature = VeldeBex.DBValueToCLRConverter.ToString(status, string.Empty) + VeldeBex.DBValueToCLRConverter.ToString(dxSendId, string.Empty);

            string sqlCommand = "spDataExchangeUpd";
            DbCommand command = WebDB.GetStoredProcCommand(sqlCommand);
            WebDB.AddInParameter(command, "@Id", DbType.Int32, webDXId);
            WebDB.AddInParameter(command, "@Status", DbType.Int32, status);
            WebDB.AddInParameter(command, "@DxReceiveId", DbType.Int32, dxReceiveId);
            WebDB.AddInParameter(command, "@Error", DbType.String, error);
            WebDB.AddInParameter(command, "@LastModifiedOn", DbType.DateTime, DateTime.Now);
            WebDB.AddInParameter(command, "@Signature", DbType.String, currentSignature);
            RunLoggedExecuteNonQuery_Web(command);

        }

        /// <summary>
        /// Copies the parent's CUID, name, CP and version from the web into the local StoreParent
        /// table, inserting a row when none exists and updating otherwise.
        /// </summary>
        public void UpdateParentVersions()
        {
            string parentCP = string.Empty;
            DataSet ds;
            string sqlQuery, parentCUID, parentName, parentVersion;
            try
            {
                _logger.IndentLevel++;
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Getting Parent information from web..."), true);
                ds = GetSiteParentInfo_Web();
                // An empty web result is treated as an error and thrown, so nothing local changes.
                if (ds.Tables[0].Rows.Count == 0)
                    throw new Exception("Parent infomation in web not found.");
                parentCUID = VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CUID"], "");
                parentName = VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["NAME"], "");
                parentCP = VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CP"], "");
                parentVersion = VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Version"], "");
                DataSet dsLocal = GetSiteParentInfo_Local();

                if (dsLocal.Tables[0].Rows.Count == 0)
                {
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Insert Parent versions..."), true);
                    // The INSERT lists no column names, so the four values must match
                    // StoreParent's column order: CUID, name, CP, version.
                    sqlQuery = "Insert into StoreParent Values( '" + EscapeSqlLiteral(parentCUID) + "','" + EscapeSqlLiteral(parentName) + "','" + EscapeSqlLiteral(parentCP) + "','" + EscapeSqlLiteral(parentVersion) + "')";
                }
                else
                {
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Updating Parent versions..."), true);
                    // This UPDATE has no WHERE clause, so every StoreParent row receives the
                    // parent's version and CP.
                    sqlQuery = "UPDATE StoreParent SET Version = '" + EscapeSqlLiteral(parentVersion) + "', CP = '" + EscapeSqlLiteral(parentCP) + "'";
                }

                RunLoggedExecuteNonQuery_Local(sqlQuery);

            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Copies the enforced version of this site from the web into the local SysInfo table,
        /// leaving it unchanged when the web value is empty.
        /// </summary>
        public void UpdateEnforcedVersionFromWeb(string basePeerCUID)
        {
            string sqlQuery = string.Empty;
            DataSet ds;
            string enforcedVersion;
            try
            {
                _logger.IndentLevel++;
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Getting enforced version information from web..."), true);
                ds = GetSiteInfo_Web(new ColumnList("CUID", "Name", "EnforcedVersion"), new FilterCriteria("CUID = '" + EscapeSqlLiteral(basePeerCUID) + "'"), null);
                // A CUID not found on the web throws with the CUID in the message.
                if (ds.Tables[0].Rows.Count == 0)
                    throw new Exception(string.Format("Site infomation for Site CUID {0} not found in web.", basePeerCUID));
                enforcedVersion = VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["EnforcedVersion"], "");
                // Only a non-empty enforced version is written, so an empty web value never clears
                // the local one.
                if (!String.IsNullOrEmpty(enforcedVersion))
                {
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Updating enforced version in SysInfo..."), true);
                    sqlQuery = string.Format("UPDATE SysInfo SET EnforcedVersion = '{0}'", EscapeSqlLiteral(enforcedVersion));
                    RunLoggedExecuteNonQuery_Local(sqlQuery);
                }
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Exposes the inherited AppTransactionTimeOut value to callers.
        /// </summary>
        public TimeSpan GetAppTransactionTimeOut()
        {
            return AppTransactionTimeOut;
        }

        public DataSet GetUnCirculatedPatches_Local()
        {
            return LoggedGetDataSet("v_CustomPatch", null, new FilterCriteria("Status = 0"), null);
        }

        public DataSet GetUploadedPatches_Local(FilterCriteria criteria)
        {
            return null;
        }

        public DataSet GetAllExecutedPatches_Local()
        {
            return LoggedGetDataSet("v_CustomPatchCirculation", null, new FilterCriteria("Status != 20"), null);
        }

        public DataSet GetUploadedPatches_Web(string receiverCUID)
        {
            return LoggedGetDataSetWeb("v_CustomPatchCirculation", null, new FilterCriteria("ReceiverCUID = '" + EscapeSqlLiteral(receiverCUID) + "' and status = 10"),
                                        new SortOrder("PATCHCIRCULATIONID"));
        }

        /// <summary>
        /// Filters on PATCHCIRCULATIONID with the number passed in.
        /// </summary>
        public DataSet GetCustomPatchInfo_Local(int patchid)
        {
            return LoggedGetDataSet("V_CUSTOMPATCHCIRCULATION", null, new FilterCriteria("PATCHCIRCULATIONID = " + patchid), null);
        }

        public DataSet GetCirculatedPatches_Web(int patchCirculationId)
        {
            return LoggedGetDataSetWeb("v_CustomPatch", null, new FilterCriteria("PatchCirculationId = " + patchCirculationId), null);
        }

        /// <summary>
        /// Writes a patch execution result locally; the status is written as a quoted value and the
        /// date goes through Utilities.CreateSQLDateString.
        /// </summary>
        public void UpdateSendPatchInfo_Local(int patchCirculationId, int status, DateTime executedOn, string errorText)
        {
            string updateQuery = "UPDATE CUSTOMPATCHCIRCULATION SET "
                                + "STATUS = '" + status + "' , "
                                + "ExecutedOn = " + Utilities.CreateSQLDateString(Convert.ToDateTime(executedOn), true)

                                + " , "
                                + "ERRORTEXT = '" + EscapeSqlLiteral(errorText) + "' "
                                + "WHERE PATCHCIRCULATIONID = " + patchCirculationId;
            RunLoggedExecuteNonQuery_Local(updateQuery);
        }

        public void UpdateSendPatchStatus_Local(int patchCirculationId, int status)
        {

        }

        public void UpdateReceivedPatchStatus_Web(int patchCirculationId, int status, DateTime? executedOn, string errorText)
        {
            string updateQuery = "";

            // With no execution time the ExecutedOn column is left unchanged and only status and
            // error text are written.
            if (executedOn != null)
                updateQuery = "UPDATE CUSTOMPATCHCIRCULATION SET "
                                    + "STATUS = '" + status + "' , "
                                    + "ExecutedOn = " + Utilities.CreateSQLDateString(Convert.ToDateTime(executedOn), true)

                                    + " , "
                                    + "ERRORTEXT = '" + EscapeSqlLiteral(errorText) + "' "
                                    + "WHERE PATCHCIRCULATIONID = " + patchCirculationId;
            else
                updateQuery = "UPDATE CUSTOMPATCHCIRCULATION SET "
                                + "STATUS = '" + status + "' , "
                                + "ERRORTEXT = '" + EscapeSqlLiteral(errorText) + "' "
                                + "WHERE PATCHCIRCULATIONID = " + patchCirculationId;
            RunLoggedExecuteNonQuery_Web(updateQuery);
        }

        public byte[] GetCustomPatchData_Local(int patchId)
        {
            return null;

        }

        /// <summary>
        /// Chunked web read of a CustomPatchData file, keyed on its CustomPatchId column with the
        /// number passed in; the loop ends on the first read shorter than the web buffer size.
        /// </summary>
        public byte[] GetCustomPatchData_Web(int patchCirculationId)
        {
            try
            {
                _logger.IndentLevel++;
                // The id is an int, so the WHERE clause receives plain digits.
                string sqlCommand = "Select DataFile from CustomPatchData where CustomPatchId = " + patchCirculationId;
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Reading chunk data for DataFile from Web CustomPatchData File. Buffer size is {0}...", _WebDBBufferLength), true);
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Creating WebDB connection..."), true);
                using (SqlConnection readerConnection = (SqlConnection)WebDB.CreateConnection())
                {
                SqlCommand readCommand = new SqlCommand(sqlCommand, readerConnection);
                readCommand.CommandTimeout = _commandTimeout;
                readerConnection.Open();
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: WebDB connection established."), true);
                SqlDataReader reader = readCommand.ExecuteReader();
                // With no matching row, Read returns false and the GetBytes call below throws.
                reader.Read();

                MemoryStream ms = new MemoryStream();
                try
                {
                    _logger.IndentLevel++;
                    long startIndex = 0; // Start Index for reading from far side
                    int chunkSize = _WebDBBufferLength;
                    while (true)
                    {
                        byte[] buffer = new byte[chunkSize];
                        long retrievedBytes = reader.GetBytes(0, startIndex, buffer, 0, chunkSize);  // Assuming, here, that we're interested in the 1st column                         
                        ms.Write(buffer, 0, (int)(retrievedBytes));
                        startIndex += retrievedBytes;
                        if (retrievedBytes != chunkSize)
                        {
                            break;
                        }
                    }
                }
                finally
                {
                    _logger.IndentLevel--;
                }
                byte[] rawData = ms.ToArray();
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Total retrieved {0} bytes.", rawData.Length), true);
                ms.Dispose();
                return rawData;
                }
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        public DataSet GetUnSyncronisedBenefits_Local()
        {
            return LoggedGetDataSet("v_LPBENEFIT", null, new FilterCriteria("SYNCPENDING = " + true.ToString()), null);
        }

        /// <summary>
        /// One benefit row from the web, matched on benefitId.
        /// </summary>
        public DataSet GetBenefits_Web(int benefitId)
        {
            return LoggedGetDataSetWeb("v_LPBENEFIT", null, new FilterCriteria("benefitId = " + benefitId), null);
        }

        /// <summary>
        /// Runs the given SQL against the local database, not the web one, through the logged local
        /// helper.
        /// </summary>
        public DataSet GetUnpublishedEvents_Web(string sqlString)
        {
            return LoggedGetDataSet(sqlString);
        }

        public void UpsertBenefit_Web(string benefitId, string benefit, string mode, string description, decimal disFactor, decimal pntAmountSpend, decimal pntPointEarned, decimal pntPointRemeemed, decimal pntAmountRewarded, string isApplicableForBillPromoItem, int isExtinct, string roundBasis, decimal? roundMultiples, int? roundLimit, int isApplonItemPromo, int isOTPEnabled)
        {
            string sqlCommand = "spGetLPCardAndRelatedInfo";
            DbCommand command = WebDB.GetStoredProcCommand(sqlCommand);           
            WebDB.AddInParameter(command, "CardNo", DbType.String, "+0010");
            DataSet ds = WebDB.ExecuteDataSet(command);
        }

        public void DeleteBenefitExceptionDetail_Web(string benefitId)
        {
        }

        public void insertBenefitExceptionDetail_Web(string benefitExpDetailId, string benefitId, string divisionId, string sectionId, string departmentId,
            string articleId, string CCode1, string CCode2, string CCode3, string CCode4, string CCode5, string CCode6, decimal disFactor, decimal pntAmountSpend,
            decimal pntPointEarned)
        {
        }

        public void UpsertLPCard_Web(DataTable LPCard)
        {
        }

        public void UpsertLPCardBenefitDiscount_Web(DataTable benefitDiscount)
        {
        }

        public void UpsertLPCardBenefitPoint_Web(DataTable benefitPoint)
        {
        }

        public void InsertGVLeaves_Web(int GVLeavesId, string categoryName, string GVNo, int? seq, string GVNoUDF, string GVBookletNo, int? value, DateTime? validUpto, DateTime? expiresOn)
        {
        }

        public void UpdateGVLeaves_Web(int GVLeavesId, string GVBookletNo,DateTime? expiresOn,DateTime? validUpto)
        {
        }

        public void UpsertGVLeaves_Web(DataTable GVLeaves)
        {
        }

        /// <summary>
        /// Deletes local psite_web_event rows of one event type whose code does not exceed maxCode,
        /// e.g. maxCode 100 removes codes up to and including 100.
        /// </summary>
        public void DeleteWebEvent_Local(string eventType, int maxCode)
        {
            _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Deleting web events. ..."), true);
            string Query = "Delete from psite_web_event where eventtype = '" + EscapeSqlLiteral(eventType) + "' and code <= " + maxCode;
            RunLoggedExecuteNonQuery_Local(Query);
        }

        public void TruncateStagingTables_Local()
        {
        }

        public void DeleteEvents(string eventType)
        {
            // Only rows not yet bound to a send (DxSendId null) are deleted, so events already
            // packed into a DXSend stay.
            string Query = "Delete from EventTrack where SYS_EventType = '" + EscapeSqlLiteral(eventType) + "' and DxSendId is null";
            RunLoggedExecuteNonQuery_Local(Query);
        }

        /// <summary>
        /// Deletes one received record and its data, returning false instead of throwing when
        /// anything fails.
        /// </summary>
        public bool DeleteReceiveInfo_Local(int dxReceiveId)
        {
            bool result = false;
            try
            {
                using (TransactionScope transactionScopeInner = TransactionScopeFactory.CreateTransactionScope())
                {
                    // The data row goes before its DXReceive row; both deletes run through POSDB
                    // on connections that enlist in this scope.
                    string Query = "Delete from DXRECEIVEDATA where DxReceiveid = " + dxReceiveId;
                    RunLoggedExecuteNonQuery_Local(Query);
                    Query = "Delete from DXRECEIVE where id = " + dxReceiveId;
                    RunLoggedExecuteNonQuery_Local(Query);
                    // result becomes true only once both deletes have run and the scope has been
                    // marked complete.
                    transactionScopeInner.Complete();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged here and not rethrown, so callers see only the false
                // result.
                _logger.LogError(ex);
            }
            return result;
        }

        /// <summary>
        /// Stamps the web SITE row of this store with the current application date as its last sync
        /// end time.
        /// </summary>
        public void UpdateLastSyncTime_Web()
        {
            int Storeid = 0;
            DataSet ds = LoggedGetDataSet("v_Store", new ColumnList("StoreId"), null, null);
            // The store id is read from the local v_Store; with no row it stays 0 and the web
            // update matches StoreId = 0.
            if (ds.Tables[0].Rows.Count > 0)
                Storeid = VeldeBex.DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["StoreId"], 0);

            string query = "";
            query = "UPDATE SITE SET LastSyncEndTime = " + Utilities.CreateSQLDateString(VeldeBex.AppContext.CurrentDate, true)
                                                    + " Where StoreId = " + Storeid;

            RunLoggedExecuteNonQuery_Web(query);
        }

        /// <summary>
        /// Chunked read of a custom data gatherer file from the local v_CustomPatchData view by
        /// circulation id, using the web buffer size as chunk size.
        /// </summary>
        public byte[] GetBinaryDataForCustomDataGathererPatch(int patchCirculationId)
        {
            try
            {
                _logger.IndentLevel++;
                string Query = "Select DataFile from v_CustomPatchData where PatchCirculationId =" + patchCirculationId;
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Reading chunk data for DataFile from v_CustomPatchData. Buffer size is {0}...", _WebDBBufferLength), true);
                using (SqlConnection readerConnection = (SqlConnection)POSDB.CreateConnection())
                {
                SqlCommand readCommand = new SqlCommand(Query, readerConnection);

                readerConnection.Open();
                SqlDataReader reader = readCommand.ExecuteReader();
                reader.Read();

                MemoryStream ms = new MemoryStream();
                long startIndex = 0; // Start Index for reading from far side
                int chunkSize = _WebDBBufferLength;
                while (true)
                {
                    byte[] buffer = new byte[chunkSize];
                    long retrievedBytes = reader.GetBytes(0, startIndex, buffer, 0, chunkSize);  // Assuming, here, that we're interested in the 1st column                         
                    ms.Write(buffer, 0, (int)(retrievedBytes));
                    startIndex += retrievedBytes;
                    if (retrievedBytes != chunkSize)
                    {
                        break;
                    }
                }
                byte[] rawData = ms.ToArray();
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Total retrieved {0} bytes.", rawData.Length), true);
                ms.Dispose();
                return rawData;
                }
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Writes license data into every local STOREPARENT row; RunExecuteNonQuery_Local never
        /// writes the SQL text, and so the license data, to the log.
        /// </summary>
        public void UpdateSiteParent_Local(string licenseData)
        {
            string Qry = "";
            Qry = "UPDATE STOREPARENT SET LD = '" + EscapeSqlLiteral(licenseData) + "'";
            RunExecuteNonQuery_Local(Qry);
        }

        public DataSet GetSiteInfo_Local()
        {
            return LoggedGetDataSet("STORE", null, null, null);
        }

        /// <summary>
        /// Writes license acknowledgement data to the web site row of one store, also through a
        /// runner that does not log the SQL text.
        /// </summary>
        public void UpdateLICSACKData_Site_Web(int storeId, string licenseData)
        {
            string Qry = "UPDATE Site SET TA = '" + EscapeSqlLiteral(licenseData) + "' where storeId = " + storeId;
            RunExecuteNonQuery_Web(Qry);
        }

        /// <summary>
        /// Local STORE counterpart; no WHERE clause, so every STORE row gets the value.
        /// </summary>
        public void UpdateSiteLICS_Local(string licenseData)
        {
            string Qry = "";
            Qry = "UPDATE STORE SET TI = '" + EscapeSqlLiteral(licenseData) + "'";
            RunExecuteNonQuery_Local(Qry);
        }

        /// <summary>
        /// Uploads gathered custom data for a patch circulation into the web
        /// CustomDataGatherPatchData table, checks the stored length and sets the circulation
        /// status to 30, all in one web transaction.
        /// </summary>
        public void InsertGatheredDataInWeb(int patchCirculationId, Byte[] bytesToWrite)
        {
            using (TransactionScope transactionScopeInner = TransactionScopeFactory.CreateTransactionScope())
            {
                // Opened on WebDB inside the scope, so the blob, the size check and the status
                // update commit together.
                DbConnection transactionScopeConnection = WebDB.CreateConnection();
                if (!(transactionScopeConnection.State == ConnectionState.Open))
                    transactionScopeConnection.Open();
                CloseWhenTransactionCompletes(transactionScopeConnection);
                try
                {
                    #region Insert File
                    //Insert dummy record and update the records one by one as mentioed in MSDN article
                    string sqlCommand1 = "INSERT into CustomDataGatherPatchData(PatchCirculationId, CustomData) values(@PatchCirculationId, 0x0);";
                    // One-byte placeholder keyed by the circulation id; the first .WRITE at offset
                    // 0 replaces it.
                    SqlCommand insertCommand = new SqlCommand(sqlCommand1, (SqlConnection)transactionScopeConnection);
                    insertCommand.Parameters.Add("@PatchCirculationId", SqlDbType.Int).Value = patchCirculationId;
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Retrieving pointer for CustomDataGatherPatchData..."), true);
                    insertCommand.ExecuteNonQuery();

                    sqlCommand1 = "UPDATE CustomDataGatherPatchData SET CUSTOMDATA .WRITE(@data, @offset, @length) WHERE PatchCirculationId = @PatchCirculationId";
                    SqlCommand writeCommand = new SqlCommand(sqlCommand1, (SqlConnection)transactionScopeConnection);

                    //Create a parameter for the binary data
                    SqlParameter paramData = writeCommand.Parameters.Add("@data", SqlDbType.VarBinary);

                    //Create a parameter for the byte offset into the file
                    SqlParameter paramOffset = writeCommand.Parameters.Add("@offset", SqlDbType.BigInt);

                    //Create a parameter for the length of data to write
                    SqlParameter paramLength = writeCommand.Parameters.Add("@length", SqlDbType.BigInt);

                    //Create a parameter for the PatchCirculationId
                    SqlParameter paramPatchCirculationId = writeCommand.Parameters.Add("@PatchCirculationId", SqlDbType.Int);

                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Reading binary stream from binary data for custom data gatherer patch..."), true);

                    MemoryStream stream = new MemoryStream(bytesToWrite);
                    BinaryReader reader = new BinaryReader(stream);
                    _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Binary data length {0} bytes, Stream length {1} bytes.", bytesToWrite.Length, reader.BaseStream.Length), true);
                    // Web writes use the web buffer size.
                    int bufferLength = _WebDBBufferLength;

                    //Get a buffer of data from the input
                    byte[] outbyte = reader.ReadBytes(bufferLength);
                    int FileOffset = 0;

                    try
                    {
                        _logger.IndentLevel++;
                        _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Chunk data insertion begins for CustomGatherData file. Bytes to write {0}...", bytesToWrite.Length), true);
                        // e.g. 10000 bytes with a 65536 buffer take one write at offset 0, then
                        // ReadBytes returns an empty array and the loop ends.
                        while (outbyte.Length != 0)
                        {
                            //Insert the data into the database
                            paramData.Value = outbyte;
                            paramData.Size = bufferLength;
                            paramOffset.Value = FileOffset;
                            paramLength.Value = bufferLength;
                            paramPatchCirculationId.Value = patchCirculationId;

                            writeCommand.ExecuteNonQuery();
                            _logger.Log(LogCategory.Verbose, string.Format("DataSyncDataAccess: {0} bytes written.", bufferLength), true);
                            //Increment total bytes
                            FileOffset = FileOffset + bufferLength;

                            //Get the next buffer of data from the input
                            outbyte = reader.ReadBytes(bufferLength);
                        }

                        _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Chunk data insertion completed."), true);
                        SqlCommand readCommand = new SqlCommand(Convert.ToString(@"SELECT LEN(CustomDataGatherPatchData.CustomData) FileSize
                                FROM CustomDataGatherPatchData WHERE PatchCirculationId = ") + patchCirculationId);
                        // The length query runs on the enlisted connection so it sees the
                        // uncommitted data.
                        readCommand.Connection = (SqlConnection)transactionScopeConnection;
                        SqlDataAdapter sqlAdap = new SqlDataAdapter(readCommand);
                        DataSet ds = new DataSet();
                        sqlAdap.Fill(ds);
                        int recievedSize = 0;
                        if (ds.Tables[0].Rows.Count > 0)
                            recievedSize = VeldeBex.DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["FileSize"], 0);
                        // A mismatch throws before the status update and before Complete, so the
                        // uploaded data is rolled back.
                        if (bytesToWrite.Length != recievedSize)
                        {
                            _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Actual file size and downloaded file size are not same, rolling back the transmission. Local size {0} bytes, Uploaded size {1} bytes.", bytesToWrite.Length, recievedSize), true);
                            throw new Exception(string.Format("DataSyncDataAccess: Downloading failed from {0}...", patchCirculationId));
                        }
                        //Set Patch status to ready to implement
                        sqlCommand1 = "Update CustomPatchCirculation set Status = 30 where PatchCirculationId = " + patchCirculationId;
                        // Runs on the same web connection, so the status change commits only
                        // together with the data.
                        insertCommand = new SqlCommand(sqlCommand1, (SqlConnection)transactionScopeConnection);
                        insertCommand.ExecuteNonQuery();

                        transactionScopeInner.Complete();
                    }
                    finally
                    {
                        reader.Close();
                        stream.Close();
                        _logger.IndentLevel--;
                    }
                    #endregion
                }
                finally
                {
                    _logger.IndentLevel--;
                }
            }
            // Logged after the using block, so it is written only once the scope has been disposed
            // without an exception.
            _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Insert in CustomDataGatherPatchData complete."), true);
        }

        public void UpdateCustomDataGatherPatchStatusInLocal(int patchCirculationId, int status)
        {
            // Runs straight through POSDB, with neither logging nor deadlock retry.
            POSDB.ExecuteNonQuery(CommandType.Text, string.Format(@"Update CustomPatchCirculation set Status = {0} 
                                    where PatchCirculationId = {1}", status, patchCirculationId));
        }

        private void DeleteEventForSite(int eventCode, DbConnection transactionScopeConnection)
        {

            string Query = "Delete from EventTrack where id = " + eventCode;
            DbCommand cmd = POSDB.GetSqlStringCommand(Query);
            cmd.Connection = transactionScopeConnection;
            RunLoggedExecuteNonQuery_Local(cmd);
        }

        /// <summary>
        /// Copies every EventTrack row bound to a send into EventArchive with the server's
        /// SYSDATETIME as archive time, then deletes them from EventTrack, all on the caller's
        /// enlisted connection.
        /// </summary>
        private void ArchiveEvent(int dxSendID, DbConnection transactionScopeConnection)
        {
            string Query;
            DbCommand cmd = null;

            _logger.Log(LogCategory.Trace, String.Format("DataSyncDataAccess: getting event information from EVENTTRACK for DXSendId {0}", dxSendID), true);
            SqlCommand readEvents = new SqlCommand(Convert.ToString("SELECT * FROM EVENTTRACK WHERE DXSENDID = ") + dxSendID);
            // The read shares the caller's connection so it sees the rows as the surrounding
            // transaction does.
            readEvents.Connection = (SqlConnection)transactionScopeConnection;
            SqlDataAdapter sqlAdap = new SqlDataAdapter(readEvents);
            DataSet ds = new DataSet();
            sqlAdap.Fill(ds);
            // With no events for this send it returns before logging, inserting or deleting
            // anything.
            if (ds.Tables[0].Rows.Count == 0)
                return;
            _logger.Log(LogCategory.Trace, String.Format("DataSyncDataAccess: Total {0} events found for archiving...", ds.Tables[0].Rows.Count), true);

            try
            {
                _logger.IndentLevel++;
                _logger.Log(LogCategory.Trace, String.Format("DataSyncDataAccess: Archiving event. DXSendId = {0}...", dxSendID), true);
                // The insert must precede the delete: both select rows by DxSendId, so deleting
                // first would leave nothing to archive.
                Query = "Insert into EventArchive(ID, SYS_EventType, RefCode, DxSendId, EventTime,ArchiveTime) select id, SYS_EventType,RefCode,DxSendId,EventTime,SYSDATETIME() from EventTrack WHERE DxSendId = " + dxSendID;
                cmd = POSDB.GetSqlStringCommand(Query);
                cmd.Connection = transactionScopeConnection;
                RunLoggedExecuteNonQuery_Local(cmd);
                Query = "Delete from EventTrack where DxSendId = " + dxSendID;
                cmd = POSDB.GetSqlStringCommand(Query);
                cmd.Connection = transactionScopeConnection;
                RunLoggedExecuteNonQuery_Local(cmd);
            }
            finally
            {
                _logger.IndentLevel--;
            }
            _logger.Log(LogCategory.Info, String.Format("DataSyncDataAccess: All events for DxSendId {0} archived successfully.", dxSendID), true);
        }

        /// <summary>
        /// Reads a local DXSendData blob in chunks of the SQL Server buffer size on its own
        /// connection; InsertWebDX, UpdateWebDX and RestoreChild get their upload bytes from it.
        /// </summary>
        private byte[] GetBinaryDataFromDXSend(int dxSendId)
        {
            try
            {
                _logger.IndentLevel++;
                string Query = "Select FileData from v_DXSendData where DXSendId = " + dxSendId;
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Reading chunk data for DataFile from DXSendData. Buffer size is {0}...", _SQLServerBufferLength), true);
                using (SqlConnection readerConnection = (SqlConnection)POSDB.CreateConnection())
                {
                SqlCommand readCommand = new SqlCommand(Query, readerConnection);

                readerConnection.Open();
                SqlDataReader reader = readCommand.ExecuteReader();
                reader.Read();

                MemoryStream ms = new MemoryStream();
                // Index into the stored value where the next GetBytes call starts, advanced by
                // each read's returned count.
                long startIndex = 0; // Start Index for reading from far side
                int chunkSize = _SQLServerBufferLength;
                while (true)
                {
                    byte[] buffer = new byte[chunkSize];
                    long retrievedBytes = reader.GetBytes(0, startIndex, buffer, 0, chunkSize);  // Assuming, here, that we're interested in the 1st column                         
                    ms.Write(buffer, 0, (int)(retrievedBytes));
                    startIndex += retrievedBytes;
                    if (retrievedBytes != chunkSize)
                    {
                        break;
                    }
                }
                byte[] rawData = ms.ToArray();
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Total retrieved {0} bytes.", rawData.Length), true);
                ms.Dispose();
                return rawData;
                }
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        private void WriteToZipFile(byte[] bytes, string zipFileName)
        {
            FileStream stream = new FileStream(zipFileName, FileMode.Create, FileAccess.Write);
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(bytes);
            writer.Close();
        }

        private void CreateZip(int dxId, string dxType, byte[] dataFile)
        {
            try
            {
                string physicalFileName = "";
                string physicalPath = System.IO.Path.Combine(VeldeBex.AppContext.ApplicationPath, "DXArchive");
                if (dxType.ToUpper() == "DXSEND")
                {
                    physicalFileName = "DXSEND_" + dxId;
                    physicalPath = System.IO.Path.Combine(physicalPath, "Send");
                }
                if (dxType.ToUpper() == "DXRECEIVE")
                {
                    physicalFileName = "DXRECEIVE_" + dxId;
                    physicalPath = System.IO.Path.Combine(physicalPath, "Receive");
                }
                string extention = physicalFileName + ".zip";
                if (!Directory.Exists(physicalPath))
                {
                    Directory.CreateDirectory(physicalPath);
                }
                physicalFileName = System.IO.Path.Combine(physicalPath, extention);
                WriteToZipFile(dataFile, System.IO.Path.Combine(physicalPath, physicalFileName));
                _logger.Log(LogCategory.Debug, String.Format("DataSyncDataAccess: Physical file created successfully. File name : '{0}'", physicalFileName), true);
            }
            catch (Exception ex)
            {
                _logger.Log(LogCategory.Debug, String.Format("DataSyncDataAccess: Physical file for DXId : {0} creation failed. Reason : {1}", dxId, ex.Message), true);
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. it's
        /// becomes it''s. Null stays null, and concatenating null in C# adds nothing, so a null
        /// CUID yields the literal ''.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds the query text with the inherited GetSQL, logs it, runs it against the local
        /// database with the configured timeout and returns the DataSet; on failure it logs the
        /// text and the exception and rethrows.
        /// </summary>
        private DataSet LoggedGetDataSet(string source, ColumnList columnsToFetch,
                                                        FilterCriteria criteria, SortOrder order)
        {
            // Declared outside the try so the catch block can log whatever text GetSQL produced
            // before the failure.
            string qry = "";
            try
            {
                _logger.IndentLevel++;
                qry = GetSQL(source, columnsToFetch, criteria, order);
                _logger.Log(LogCategory.Information, qry);

                DbCommand cmd = POSDB.GetSqlStringCommand(qry);
                cmd.CommandTimeout = _commandTimeout;
                return GetDataSet(cmd);
            }
            catch (Exception ex)
            {
                _logger.Log(LogCategory.Error, qry);
                _logger.LogError(ex);
                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Same as the overload above for ready-made SQL text.
        /// </summary>
        private DataSet LoggedGetDataSet(string query)
        {
            try
            {
                _logger.IndentLevel++;
                _logger.Log(LogCategory.Information, query);
                DbCommand cmd = POSDB.GetSqlStringCommand(query);

                cmd.CommandTimeout = _commandTimeout;
                return GetDataSet(cmd);
            }
            catch (Exception ex)
            {
                _logger.Log(LogCategory.Error, query);
                _logger.LogError(ex);
                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }


        /// <summary>
        /// Web counterpart of LoggedGetDataSet, executing through WebDB.ExecuteDataSet rather than
        /// the inherited GetDataSet.
        /// </summary>
        private DataSet LoggedGetDataSetWeb(string source, ColumnList columnsToFetch,
                                                FilterCriteria criteria, SortOrder order)
        {
            string qry = "";
            try
            {
                _logger.IndentLevel++;
                qry = GetSQL(source, columnsToFetch, criteria, order, -1);
                _logger.Log(LogCategory.Information, qry);

                DbCommand cmd = WebDB.GetSqlStringCommand(qry);
                cmd.CommandTimeout = _commandTimeout;
                return WebDB.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                _logger.Log(LogCategory.Error, qry);
                _logger.LogError(ex);
                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Web counterpart for ready-made SQL text.
        /// </summary>
        private DataSet LoggedGetDataSetWeb(string query)
        {
            try
            {
                _logger.IndentLevel++;
                _logger.Log(LogCategory.Information, query);
                DbCommand cmd = WebDB.GetSqlStringCommand(query);

                cmd.CommandTimeout = _commandTimeout;
                return WebDB.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                _logger.Log(LogCategory.Error, query);
                _logger.LogError(ex);
                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Executes a local command with logging and deadlock retry. A command that already carries
        /// a connection runs on it directly, which keeps it inside the caller's transaction;
        /// otherwise POSDB executes it on a connection of its own.
        /// </summary>
        private void RunLoggedExecuteNonQuery_Local(DbCommand command)
        {
            try
            {
                _logger.IndentLevel++;

                // For stored procedure commands CommandText holds only the procedure name, so
                // parameter values appear in the log only if the command fails.
                _logger.Log(LogCategory.Information, "Running command: " + command.CommandText);
                // Overwrites any timeout already set on the command.
                command.CommandTimeout = _commandTimeout;

                //Initialize Deadlock management with retries and wait randoms
                bool result = true;
                int startTry = 1;
                int tryCount = 5;
                // tryCount 5: a deadlock-class error on tries 1 to 4 sleeps 100 to 999 ms and
                // retries, and one on try 5 is rethrown; at most four sleeps, under 4 seconds in
                // total.
                while (startTry <= tryCount)
                {
                    try
                    {
                        result = true;
                        // Commands that carry a connection run on it, which is how callers keep
                        // several steps on one enlisted connection.
                        if (command.Connection != null)
                            command.ExecuteNonQuery();
                        else
                            POSDB.ExecuteNonQuery(command);
                    }
                    catch (SqlException SQLException)
                    {
                        // 1205 - SQL Server Deadlock Error Number 
                        if (SQLException.Number == 1205 || SQLException.Number == 1213)
                        {
                            result = false;
                            // On the last try the deadlock error is rethrown rather than waited
                            // on.
                            if (startTry == tryCount)
                                throw;
                            Random rnd = new Random();
                            // Random.Next(100, 1000) returns 100 to 999, so the pause is under one
                            // second.
                            int r = rnd.Next(100, 1000);
                            _logger.Log(LogCategory.Information, "DEADLOCK occured: Try - " + startTry + ", Waiting random..." + r.ToString() + " milliseconds.");
                            System.Threading.Thread.Sleep(r);
                        }
                        else
                        {
                            throw;
                        }
                    }
                    // result is false only after a handled deadlock; success and rethrown errors
                    // both leave the loop.
                    if (result)
                        break;
                    else
                        startTry++;
                }
            }
            catch (Exception ex)
            {
                // Logs each parameter's name, type and value before rethrowing, so a failed call
                // can be traced even though only the command text was logged beforehand.
                string paramBuilder = "Parameter collection state: " + Environment.NewLine;
                foreach(DbParameter param in command.Parameters)
                {
                    paramBuilder = paramBuilder + "Name: " + param.ParameterName  + " Type: " + param.DbType + " Value: " + param.Value + Environment.NewLine;
                } 
                _logger.Log(LogCategory.Error, paramBuilder);
                _logger.LogError(ex);
                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// String overload of the local runner: builds the command from the text and always
        /// executes through POSDB on its own connection, retrying deadlock-class errors up to five
        /// times.
        /// </summary>
        private void RunLoggedExecuteNonQuery_Local(string sqlText)
        {
            try
            {
                _logger.IndentLevel++;
                _logger.Log(LogCategory.Information, sqlText);
                DbCommand cmd = POSDB.GetSqlStringCommand(sqlText);
                cmd.CommandTimeout = _commandTimeout;


                //Initialize Deadlock management with retries and wait randoms
                bool result = true;
                int startTry = 1;
                int tryCount = 5;
                while (startTry <= tryCount)
                {
                    try
                    {
                        result = true;
                        // No connection is ever attached here, so this overload cannot run inside
                        // a connection a caller opened.
                        POSDB.ExecuteNonQuery(cmd);
                    }
                    catch (SqlException SQLException)
                    {
                        // 1205 - SQL Server Deadlock Error Number 
                        if (SQLException.Number == 1205 || SQLException.Number == 1213)
                        {
                            result = false;
                            if (startTry == tryCount)
                                throw;
                            Random rnd = new Random();
                            int r = rnd.Next(100, 1000);
                            _logger.Log(LogCategory.Information, "DEADLOCK occured: Try - " + startTry + ", Waiting random..." + r.ToString() + " milliseconds.");
                            System.Threading.Thread.Sleep(r);
                        }
                        else
                        {
                            throw;
                        }
                    }
                    if (result)
                        break;
                    else
                        startTry++;
                }
            }
            catch (Exception ex)
            {
                _logger.Log(LogCategory.Error, sqlText);
                _logger.LogError(ex);
                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Same retry loop as RunLoggedExecuteNonQuery_Local, but it never writes the SQL text to
        /// the log; only the exception message and the exception are logged on failure.
        /// </summary>
        private void RunExecuteNonQuery_Local(string sqlText)
        {
            try
            {
                _logger.IndentLevel++;
                DbCommand cmd = POSDB.GetSqlStringCommand(sqlText);
                cmd.CommandTimeout = _commandTimeout;

                //Initialize Deadlock management with retries and wait randoms
                bool result = true;
                int startTry = 1;
                int tryCount = 5;
                while (startTry <= tryCount)
                {
                    try
                    {
                        result = true;
                        POSDB.ExecuteNonQuery(cmd);
                    }
                    catch (SqlException SQLException)
                    {
                        // 1205 - SQL Server Deadlock Error Number 
                        if (SQLException.Number == 1205 || SQLException.Number == 1213)
                        {
                            result = false;
                            if (startTry == tryCount)
                                throw;
                            Random rnd = new Random();
                            int r = rnd.Next(100, 1000);
                            _logger.Log(LogCategory.Information, "DEADLOCK occured: Try - " + startTry + ", Waiting random..." + r.ToString() + " milliseconds.");
                            System.Threading.Thread.Sleep(r);
                        }
                        else
                        {
                            throw;
                        }
                    }
                    if (result)
                        break;
                    else
                        startTry++;
                }
            }
            catch (Exception ex)
            {
                _logger.Log(LogCategory.Error, ex.Message);
                _logger.LogError(ex);
                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Web counterpart of the command runner: a command that carries a connection runs on it
        /// directly, otherwise WebDB executes it; deadlock-class errors are retried up to five
        /// times with random pauses.
        /// </summary>
        private void RunLoggedExecuteNonQuery_Web(DbCommand command)
        {
            try
            {
                _logger.IndentLevel++;

                
                _logger.Log(LogCategory.Information, "Running command: " + command.CommandText);
                command.CommandTimeout = _commandTimeout;


                //Initialize Deadlock management with retries and wait randoms
                bool result = true;
                int startTry = 1;
                int tryCount = 5;
                while (startTry <= tryCount)
                {
                    try
                    {
                        result = true;
                        // RestoreChild and the purge and upload methods rely on this branch to
                        // keep their web commands inside their scopes.
                        if (command.Connection != null)
                            command.ExecuteNonQuery();
                        else
                            WebDB.ExecuteNonQuery(command);
                    }
                    catch (SqlException SQLException)
                    {
                        // 1205 - SQL Server Deadlock Error Number 
                        if (SQLException.Number == 1205 || SQLException.Number == 1213)
                        {
                            result = false;
                            if (startTry == tryCount)
                                throw;
                            Random rnd = new Random();
                            int r = rnd.Next(100, 1000);
                            _logger.Log(LogCategory.Information, "DEADLOCK occured: Try - " + startTry + ", Waiting random..." + r.ToString() + " milliseconds.");
                            System.Threading.Thread.Sleep(r);
                        }
                        else
                        {
                            throw;
                        }
                    }
                    if (result)
                        break;
                    else
                        startTry++;
                }
            }
            catch (Exception ex)
            {
                // Unlike the local runner, the parameter values are not logged on failure.
                _logger.LogError(ex);
                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Web string runner: logs the SQL text, then executes through WebDB on a connection of its
        /// own with the deadlock retry.
        /// </summary>
        private void RunLoggedExecuteNonQuery_Web(string sqlText)
        {
            try
            {
                _logger.IndentLevel++;
                _logger.Log(LogCategory.Information, sqlText);
                DbCommand cmd = WebDB.GetSqlStringCommand(sqlText);
                cmd.CommandTimeout = _commandTimeout;

                //Initialize Deadlock management with retries and wait randoms
                bool result = true;
                int startTry = 1;
                int tryCount = 5;
                while (startTry <= tryCount)
                {
                    try
                    {
                        result = true;
                        WebDB.ExecuteNonQuery(cmd);
                    }
                    catch (SqlException SQLException)
                    {
                        // 1205 - SQL Server Deadlock Error Number 
                        if (SQLException.Number == 1205 || SQLException.Number == 1213)
                        {
                            result = false;
                            if (startTry == tryCount)
                                throw;
                            Random rnd = new Random();
                            int r = rnd.Next(100, 1000);
                            _logger.Log(LogCategory.Information, "DEADLOCK occured: Try - " + startTry + ", Waiting random..." + r.ToString() + " milliseconds.");
                            System.Threading.Thread.Sleep(r);
                        }
                        else
                        {
                            throw;
                        }
                    }
                    if (result)
                        break;
                    else
                        startTry++;
                }
            }
            catch (Exception ex)
            {
                _logger.Log(LogCategory.Error, sqlText);
                _logger.LogError(ex);
                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Web runner that keeps the SQL text out of the log, used for writing license data to the
        /// web site row.
        /// </summary>
        private void RunExecuteNonQuery_Web(string sqlText)
        {
            try
            {
                _logger.IndentLevel++;
                DbCommand cmd = WebDB.GetSqlStringCommand(sqlText);
                cmd.CommandTimeout = _commandTimeout;

                //Initialize Deadlock management with retries and wait randoms
                bool result = true;
                int startTry = 1;
                int tryCount = 5;
                while (startTry <= tryCount)
                {
                    try
                    {
                        result = true;
                        WebDB.ExecuteNonQuery(cmd);
                    }
                    catch (SqlException SQLException)
                    {
                        // 1205 - SQL Server Deadlock Error Number
                        if (SQLException.Number == 1205 || SQLException.Number == 1213)
                        {
                            result = false;
                            if (startTry == tryCount)
                                throw;
                            Random rnd = new Random();
                            int r = rnd.Next(100, 1000);
                            _logger.Log(LogCategory.Information, "DEADLOCK occured: Try - " + startTry + ", Waiting random..." + r.ToString() + " milliseconds.");
                            System.Threading.Thread.Sleep(r);
                        }
                        else
                        {
                            throw;
                        }
                    }
                    if (result)
                        break;
                    else
                        startTry++;
                }
            }
            catch (Exception ex)
            {
                _logger.Log(LogCategory.Error, ex.Message);
                _logger.LogError(ex);
                throw;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        public string GetPivotLayoutData(int layoutId)
        {
            return "";
        }

        public string GetChartLayoutData(int layoutId)
        {
            return "";
        }

        public byte[] GetReportLayoutData(int layoutId)
        {
            return null;
        }
    }
}
