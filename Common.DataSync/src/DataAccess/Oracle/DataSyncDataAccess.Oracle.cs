using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Transactions;
using System.ComponentModel.Design;
using System.Diagnostics;

using Common.Types.DataSync;
using VeldeBex.Core;
using AppContext = VeldeBex.AppContext;

using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.Unity;
using VeldeBex;
using Common.DataSync.Infrastructure;

using log4net;
using Oracle.ManagedDataAccess.Client;
using Oracle.ManagedDataAccess.Types;

namespace Common.DataSync.DataAccess.Oracle
{
    /// <summary>
    /// This class encapsulates the functionality that requires interactions with (ALMEREL)database.
    /// </summary>
    public partial class DataSyncDataAccess : DataAccessBaseOracle, IDataSyncDataAccess
    {
        #region Class variables and constructor

        ILogger _logger;
        SqlDatabase WebDB;
        int _OracleBufferLength;
        int _WebDBBufferLength;
        int _commandTimeout;
        private Common.DataSync.Business.QueryReaderALMEREL _queryReader;
        

        /// <summary>
        /// Default Constructor
        /// </summary>
        public DataSyncDataAccess()
            : base()
        {   
            // The logger is resolved from the Unity container, so ILogger must be registered
            // before this class is created.
            _logger = VeldeBex.Unity.Instance.Resolve<ILogger>();

            string webConnectionString = AppContext.WebConnectionString;
            WebDB = new SqlDatabase(webConnectionString);

            // The CommandTimeout value comes from the settings indexer. An empty value falls back
            // to 300 seconds, and so does an unparsable one through the converter default.
            string commandTimeout = AppContext.AppSettings.Settings.AllKeys.Contains("CommandTimeout") ? AppContext.AppSettings.Settings["CommandTimeout"].Value : null;
            if (!string.IsNullOrEmpty(commandTimeout))
                _commandTimeout = DBValueToCLRConverter.ToInt(commandTimeout,300);
            else
                _commandTimeout = 300;

            // The buffer length sets the chunk size for blob writes. It defaults to 65536 when the
            // key is absent, empty or not a number.
            _OracleBufferLength = 65536;
            if (AppContext.AppSettings.Settings.AllKeys.Contains("OracleBufferLength"))
            {
                string length = AppContext.AppSettings.Settings["OracleBufferLength"].Value;
                if(!string.IsNullOrEmpty(length))
                    _OracleBufferLength = DBValueToCLRConverter.ToInt(length, 65536);
            }

            // The web buffer length defaults to 65536 in the same way as the Oracle buffer length.
            _WebDBBufferLength = 65536;
            if (AppContext.AppSettings.Settings.AllKeys.Contains("WebDBBufferLength"))
            {
                string length = AppContext.AppSettings.Settings["WebDBBufferLength"].Value;
                if(!string.IsNullOrEmpty(length))
                    _WebDBBufferLength = DBValueToCLRConverter.ToInt(length, 65536);
            }
            _queryReader = new Common.DataSync.Business.QueryReaderALMEREL();
        }

        #endregion

        #region Implementation of IDataSyncDataAccess

        /// <summary>
        /// Retrieves EventTrack Id with which the published events will be tagged
        /// </summary>
        /// <param name="lastDataSendStatus">Last sent DxSend Status</param>
        /// <returns>Max EventTrackId</returns>
        public int GetMaxEventTrackId(int? lastDataSendStatus)
        {
            int maxEventTrackId = 0;
            DataSet evTrack = null;
            // MAX over no matching rows still returns one row holding null, which converts to 0.
            // So an empty or untagged table gives 0.
            evTrack = LoggedGetDataSet("V_PSITE_EVENT", new ColumnList(new[] { "Max(CODE)" }), new FilterCriteria("DXSessionLogId IS NOT NULL"), null);
            if (evTrack.Tables[0].Rows.Count > 0)
                maxEventTrackId = DBValueToCLRConverter.ToInt(evTrack.Tables[0].Rows[0][0], 0);
            return maxEventTrackId;
        }

        /// <summary>
        /// Tag the events in PsiteEvent table with sessionId in the column DXSessionLogId
        /// </summary>
        /// <param name="sessionId">SessionId to be updated in the column DXSessionLogId</param>
        /// <param name="lastDataSendStatus">Last sent DxSend Status</param>
        public void MarkCommittedEvents(int sessionId, int? lastDataSendStatus)
        {
            DbCommand command = null;
            // There is no WHERE clause, so every row in PSITE_EVENT receives this session ID.
            string sqlString = "Update PSITE_EVENT set DXSessionLogId = " + sessionId;
            command = POSDB.GetSqlStringCommand(sqlString);
            RunLoggedExecuteNonQuery_Local(command);
        }

        /// <summary>
        /// Retrieves all the unpublished bulk events
        /// </summary>
        /// <param name="destinationCUID">Destination peer server CUID</param>
        /// <param name="maxEventTrackId">Maximum DxEventTrackId to be collected</param>
        /// <param name="sessionId">Data collection session ID</param>
        /// <param name="lastDataSendStatus">Last sent DxSend Status</param>
        /// <returns>Unpublished bulk events from PsiteEvent table</returns>
        public DataSet GetUnpublishedBulkEvents(string destinationCUID, int maxEventTrackId, int sessionId, int? lastDataSendStatus)
        {
            // When the status is 40, only events already linked to a DXSend are returned.
            // Otherwise all events of the session up to the maximum code are returned.
            if (lastDataSendStatus == (int)DataSendStatus.Resend)
            {
                // Bulk events are ordered by BULKGATHERSEQUENCE so they are serialised in gather
                // order.
                return LoggedGetDataSet("V_PSITE_EVENT", null, new FilterCriteria("CUID = '" + EscapeSqlLiteral(destinationCUID) + "' AND BULKGATHER = 1" + " AND CODE <= " + maxEventTrackId + " AND DXSessionLogId = " + sessionId + " AND DXSENDID is not null"), new SortOrder("BULKGATHERSEQUENCE"));
            }
            else
            {
                return LoggedGetDataSet("V_PSITE_EVENT", null, new FilterCriteria("CUID = '" + EscapeSqlLiteral(destinationCUID) + "' AND BULKGATHER = 1" + " AND CODE <= " + maxEventTrackId + " AND DXSessionLogId = " + sessionId), new SortOrder("BULKGATHERSEQUENCE"));
            }
        }

        /// <summary>
        /// Retrieves all the unpublished non bulk events
        /// </summary>
        /// <param name="destinationCUID">Destination peer server CUID</param>
        /// <param name="maxEventTrackId">Maximum DxEventTrackId to be collected</param>
        /// <param name="sessionId">Data collection session ID</param>
        /// <param name="lastDataSendStatus">Last sent DxSend Status</param>
        /// <returns>Unpublished non bulk events from PsiteEvent table</returns>
        public DataSet GetUnpublishedNonBulkEvents(string destinationCUID, int maxEventTrackId, int sessionId, int? lastDataSendStatus)
        {
            // When the status is 40, only events already linked to a DXSend are returned.
            // Otherwise all events of the session up to the maximum code are returned.
            if (lastDataSendStatus == (int)DataSendStatus.Resend)
            {
                // Non-bulk events are ordered by EVENT_TRACK_CODE so they are replayed in the
                // order they were tracked.
                return LoggedGetDataSet("V_PSITE_EVENT", null, new FilterCriteria("CUID = '" + EscapeSqlLiteral(destinationCUID) + "' AND BULKGATHER = 0" + " AND CODE <= " + maxEventTrackId + " AND DXSessionLogId = " + sessionId + " AND DXSENDID is not null"), new SortOrder("EVENT_TRACK_CODE"));
            }
            else
            {
                return LoggedGetDataSet("V_PSITE_EVENT", null, new FilterCriteria("CUID = '" + EscapeSqlLiteral(destinationCUID) + "' AND BULKGATHER = 0" + " AND CODE <= " + maxEventTrackId + " AND DXSessionLogId = " + sessionId), new SortOrder("EVENT_TRACK_CODE"));
            }
        }

        /// <summary>
        /// Retrieves all the unpublished events in the destination ALMEREL database i.e. in Web Database tables. This method is only executed when web site is up and running and is having database connection.
        /// </summary>
        /// <param name="sqlString">SqlString, that needs to be executed, for retriving the data from PSITE_WEB_EVENT table for the respective destinations based on the configuration parameter - WebUploadCriteria</param>
        /// <returns>Unpublished events from PsiteWebEvent table</returns>
        public DataSet GetUnpublishedEvents_Web(string sqlString)
        {
            return LoggedGetDataSet(sqlString);
        }

        /// <summary>
        /// Retrieves additional data for events from [V_PSITE_EVENT_DATA]
        /// </summary>
        /// <param name="criteria">Criteria can be any valid filter, e.g. eventtrackid = 474</param>
        public DataSet GetEventMetaData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return LoggedGetDataSet("V_PSITE_EVENT_DATA", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// This method gets dataset for the passed query
        /// This method is used for package information
        /// </summary>
        public DataSet GetData(string qry)
        {
            return LoggedGetDataSet(qry);
        }

        /// <summary>
        /// Saves an entry with the specified session detail in DXSessionLog table
        /// </summary>
        /// <param name="sessionId">The uniquely identifying generated number for a session</param>
        /// <param name="startTime">The time at which the session has started</param>
        /// <param name="runMode">The runMode a session is running in</param>
        /// <param name="baseLogFile">The path of the base log file</param>
        public void CreateSession(int sessionId, DateTime startTime, string runMode, string baseLogFile)
        {
            string sqlString = "P_DXSESSIONLOG_INS";
            DbCommand command = null;
            command = POSDB.GetStoredProcCommand(sqlString);
            POSDB.AddInParameter(command, "p_id", DbType.Int32, sessionId);
            POSDB.AddInParameter(command, "p_starttime", DbType.DateTime, startTime);
            POSDB.AddInParameter(command, "p_logfile", DbType.String, baseLogFile);
            POSDB.AddInParameter(command, "p_runmode", DbType.String, runMode);
            RunLoggedExecuteNonQuery_Local(command);
        }

        /// <summary>
        /// Updates an entry in DXSessionLog table for the specified session detail
        /// </summary>
        /// <param name="sessionId">The uniquely identifying generated number for a session</param>
        /// <param name="closeTime">The time at which the session has ended</param>
        public void CloseSession(int sessionId, DateTime closeTime)
        {
            string sqlString = "P_DXSESSIONLOG_UPD";
            DbCommand command = null;
            command = POSDB.GetStoredProcCommand(sqlString);
            POSDB.AddInParameter(command, "p_id", DbType.Int32, sessionId);
            POSDB.AddInParameter(command, "p_endtime", DbType.DateTime, closeTime);
            RunLoggedExecuteNonQuery_Local(command);
        }

        /// <summary>
        /// Gets the session information for caller
        /// </summary>
        /// <param name="columnsToFetch">Column list that should be fetched from DXSessionLog Table</param>
        /// <param name="criteria">Filter criteria</param>
        /// <param name="sortOrder">Column based on which the result needs to be sorted</param>
        public DataSet GetSessionInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return LoggedGetDataSet("V_DXSESSIONLOG", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Gets the information about target Peer server
        /// </summary>
        /// <param name="criteria">Filter criteria</param>
        /// <param name="sortOrder">Column based on which the result needs to be sorted</param>
        /// <returns>Information about target Peer server</returns>
        public DataSet GetPeerInfo(FilterCriteria criteria, SortOrder sortOrder)
        {
            // The columns are aliased to PeerName and PeerCUID so callers read the same names as
            // in GetBasePeer.
            return LoggedGetDataSet("V_PSITE", new ColumnList("SiteName AS PeerName", "CUID AS PeerCUID", "Version Version", "CP", "TimeZone"), criteria, sortOrder);
        }

        /// <summary>
        /// Retrieves information about all the sites published to the web
        /// </summary>
        /// <returns>Count of the sites published to the web</returns>
        public int GetPublishedSiteCount_Web()
        {
            DataSet publishedSites = LoggedGetDataSetWeb("V_SITE", null, null, null);
            return publishedSites.Tables[0].Rows.Count;
        }

        /// <summary>
        /// Retrieves information about all the sites published to the web
        /// </summary>
        /// <returns>Count of the sites published to the web</returns>
        public int GetPublishedSiteCount_Local()
        {
            DataSet publishedSites = LoggedGetDataSet("V_PSITE", null, new FilterCriteria("IsPublished = 'Y'"), null);
            return publishedSites.Tables[0].Rows.Count;
        }
        /// <summary>
        /// Gets Event Reference code
        /// </summary>
        /// <param name="eventType">Event type whose entries are required</param>
        public DataSet GetEventRefCode_Local(string eventType)
        {
            // The event type is upper-cased before matching, and a null eventType throws on
            // ToUpper.
            return LoggedGetDataSet("PSITE_WEB_EVENT", null, new FilterCriteria("EventType = '" + EscapeSqlLiteral(eventType.ToUpper()) + "'"), null);
        }
        

        /// <summary>
        /// Retrieves the Parent CUID from the respective database
        /// </summary>
        public DataSet GetBasePeer()
        {
            string sqlString = string.Empty;
            
            // The presence of this file switches the query to the LORMEVIA schema and to active
            // companies only.
            string lormeViaPath = Path.Combine(AppContext.ApplicationPath, "LormeVia.txt");
            if (File.Exists(lormeViaPath))
                sqlString = @"Select CMPINIT as PeerCUID, CMPName as PeerName from LORMEVIA.ADMCMP where Active = 'Y'";
            else
                sqlString = @"Select CMPINIT as PeerCUID, CMPName as PeerName from ADMCMP";

            return LoggedGetDataSet(sqlString);
        }

        /// <summary>
        /// Find ParentPeer
        /// </summary>
        public DataSet GetParentPeer()
        {
            throw new NotImplementedException("This method is not applicable for ALMEREL.");
        }

        /// <summary>
        /// Gets the information about the last sync received from a Peer server
        /// </summary>
        /// <param name="columnsToFetch">Columns to fetch</param>
        /// <param name="criteria">Criteria to apply on DXReceive</param>
        /// <param name="sortOrder">sortOrder to apply on DXReceive</param>
        /// <returns>The last DataExchange information about a Peer server</returns>
        public DataSet GetDXReceiveInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            string sqlString = _queryReader.ReadDXReceiveQuery(string.Empty, columnsToFetch, criteria, sortOrder);
            return LoggedGetDataSet(sqlString);
        }
        /// <summary>
        /// Gets the information about the last sync send to a Peer server
        /// </summary>
        /// <param name="columnsToFetch">Columns to fetch</param>
        /// <param name="criteria">Criteria to apply on DXSend</param>
        /// <param name="sortOrder">sortOrder to apply on DXSend</param>
        /// <returns>The last DataExchange information about a Peer server</returns>
        public DataSet GetDXSendInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            string sqlString = _queryReader.ReadDXSendQuery(string.Empty, columnsToFetch, criteria, sortOrder);
            return LoggedGetDataSet(sqlString);
        }

        /// <summary>
        /// Gets the information about the WebDX i.e. either target or source server
        /// </summary>
        /// <param name="columnsToFetch">Columns to fetch</param>
        /// <param name="criteria">Criteria to apply on WebDX</param>
        /// <param name="sortOrder">sortOrder to apply on WebDX</param>
        /// <returns>The last WebDX information about a Peer server</returns>
        public DataSet GetWebDXInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // The web read is wrapped in a scope that is never completed. Because the call only
            // reads, nothing depends on a commit.
            using (TransactionScopeFactory.CreateTransactionScope())
            {
                string sqlString = _queryReader.ReadWebDataExchangeQuery(string.Empty, columnsToFetch, criteria, sortOrder);
                return LoggedGetDataSetWeb(sqlString);
            }
        }

        /// <summary>
        /// Gets the information about the last sync received from a Peer server
        /// </summary>
        /// <param name="sourcePeerID">Id of the Peer server whose last sync info is required</param>
        /// <returns>The last sync information about a Peer server</returns>

        public DataSet GetLastReceiveInfo_Local(string sourcePeerID)
        {
            // The subquery picks the DXReceive with the highest ID from this sender, so at most
            // one exchange is returned.
            string filterCriteriaString = string.Format(" DxReceiveID = (Select MAX(ID) From DXRECEIVE Where SenderCUID = '{0}')", EscapeSqlLiteral(sourcePeerID));
            string sqlString = _queryReader.ReadDXReceiveQuery(string.Empty, null, new FilterCriteria(filterCriteriaString), null);
            return LoggedGetDataSet(sqlString);

        }

        /// <summary>
        /// Gets the information about the last sync sent to a Peer server
        /// </summary>
        /// <param name="destinationPeerID">Id of the Peer server whose last sync info is required</param>
        /// <returns>The last sync information about a Peer server</returns>
        public DataSet GetLastSendInfo_Local(string destinationPeerID)
        {
            // The subquery picks the DXSend with the highest ID for this receiver, so at most one
            // exchange is returned.
            string filterCriteriaString = string.Format(" DxSendID = (Select MAX(ID) From dxsend Where ReceiverCUID = '{0}')", EscapeSqlLiteral(destinationPeerID));
            string sqlString = _queryReader.ReadDXSendQuery(string.Empty, null, new FilterCriteria(filterCriteriaString), null);
            return LoggedGetDataSet(sqlString);
        }

        /// <summary>
        /// Gets the information about the last sync received from a Peer server
        /// </summary>
        /// <param name="sourcePeerID">Id of the Peer server whose last sync info is required</param>
        /// <returns>The last sync information about a Peer server</returns>
        public DataSet GetLastReceiveInfo_Web(string sourcePeerID)
        {
            string filterCriteriaString = " SenderCUID = '" + EscapeSqlLiteral(sourcePeerID) + "'";
            // TOP 1 with a descending DataExchangeID sort returns only the latest exchange from
            // this sender in the web database.
            string sqlString = _queryReader.ReadWebDataExchangeQuery("TOP 1", null, new FilterCriteria(filterCriteriaString), new SortOrder(" DataExchangeID DESC"));
            return LoggedGetDataSetWeb(sqlString);
        }

        /// <summary>
        /// Gets the information about the last sync sent to a Peer server
        /// </summary>
        /// <param name="destinationPeerID">Id of the Peer server whose last sync info is required</param>
        /// <returns>The last sync information about a Peer server</returns>
        public DataSet GetLastSendInfo_Web(string destinationPeerID)
        {
            string filterCriteriaString = " ReceiverCUID = '" + EscapeSqlLiteral(destinationPeerID) + "'";
            // TOP 1 with a descending DataExchangeID sort returns only the latest exchange to this
            // receiver in the web database.
            string sqlString = _queryReader.ReadWebDataExchangeQuery("TOP 1", null, new FilterCriteria(filterCriteriaString), new SortOrder(" DataExchangeID DESC"));
            return LoggedGetDataSetWeb(sqlString);
        }

        /// <summary>
        /// Gets the SiteCode of the given server
        /// </summary>
        /// <param name="destinationPeerID">Id of the Peer server whose SiteCode is required</param>
        /// <returns>The SiteCode of the given Peer server</returns>
        public int GetSiteCode(string destinationPeerID)
        {
            // The CUID must exist in V_PSITE, because reading Rows[0] of an empty result throws.
            DataSet siteInfo = LoggedGetDataSet("V_PSITE", new ColumnList("SiteCode"), new FilterCriteria("CUID = '" + EscapeSqlLiteral(destinationPeerID) + "'"), null);
            return DBValueToCLRConverter.ToInt(siteInfo.Tables[0].Rows[0]["SiteCode"], 0);
        }

        /// <summary>
        /// Gets the information about the WebDX
        /// </summary>
        /// <param name="columnsToFetch">Columns that should be fetched from WebDX</param>
        /// <param name="criteria">Filter criteria based on which the WebDX information needs to be sorted</param>
        /// <param name="sortOrder">Column based on which the result needs to be sorted</param>
        /// <returns>WebDX information</returns>
        public DataSet GetWebDX(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            string sqlString = _queryReader.ReadWebDataExchangeQuery(string.Empty, columnsToFetch, criteria, sortOrder);
            return LoggedGetDataSetWeb(sqlString);
        }

        public bool IsVersionUpdated()
        {
            DataSet packInfo = LoggedGetDataSet("GATEWAY.PACKDEF", new ColumnList("VersionUpdated"), null, null);
            // This reads the first PACKDEF row only, and throws if the table is empty.
            return DBValueToCLRConverter.ToBoolean(packInfo.Tables[0].Rows[0]["VersionUpdated"]);
        }


        /// <summary>
        /// Updates the DxSend table with the received DDX.
        /// </summary>
        /// <param name="dxSendId">The DXSend ID for which the receive ID has to be updated.</param>
        /// <param name="status">The status of the data exchange.</param>
        /// <param name="sendSessionId">The SessionId in which the Send operation was performed.</param>
        /// <param name="webDxId">The DataExchangeId generated in the web database.</param>
        /// <param name="sendError">Informational message for the Send error.</param>
        public void UpdateSentStatus_Local(int dxSendId, int status, int sendSessionId, int? webDxId, string sendError)
        {
            // The signature is the status text followed by the DXSend ID. For example, status 30
            // and ID 125 give "30125".
            var signature = DBValueToCLRConverter.ToString(status) + DBValueToCLRConverter.ToString(dxSendId);
            DbCommand command = null;
            string sqlString = "P_DXSEND_UPD";
            command = POSDB.GetStoredProcCommand(sqlString);
            POSDB.AddInParameter(command, "p_dxsendid", DbType.Int32, dxSendId);
            POSDB.AddInParameter(command, "p_status", DbType.Int32, status);
            POSDB.AddInParameter(command, "p_dxsendsessionid", DbType.Int32, sendSessionId);
            POSDB.AddInParameter(command, "p_senderror", DbType.String, CLRToDBValueConverter.ConvertString(sendError));
            POSDB.AddInParameter(command, "p_webdxid", DbType.Int32, webDxId);
            POSDB.AddInParameter(command, "p_lastmodifiedon", DbType.DateTime, DateTime.Now);
            POSDB.AddInParameter(command, "p_signature", DbType.String, signature);
            RunLoggedExecuteNonQuery_Local(command);
        }

        /// <summary>
        /// Updates the DxSend table with the received DDX.
        /// </summary>
        /// <param name="dxSendId">The DXSend ID for which the receive ID has to be updated.</param>
        /// <param name="status">The status of the data exchange.</param>
        public void UpdateSentStatus_Local(int dxSendId, int status, int webDxId)
        {            
            DbCommand command = null;
            var signature = DBValueToCLRConverter.ToString(status) + DBValueToCLRConverter.ToString(dxSendId);

            // The same status-plus-ID string is hashed in Oracle with DBMS_CRYPTO.HASH before it
            // is stored. The stored procedure overload passes the plain string instead.
            string sqlString = "Update DXSend set Status = " + status + ", WebDXId = " + webDxId + ", signature = (select  DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('" + signature + "'),2) from dual) where Id = " + dxSendId;
            command = POSDB.GetSqlStringCommand(sqlString);
            
            RunLoggedExecuteNonQuery_Local(command);
        }

        /// <summary>
        /// Updates the DxSend table with the received DDX.
        /// </summary>
        /// <param name="dxSendId">The DXSend ID for which the receive ID has to be updated.</param>
        /// <param name="status">The status of the data exchange.</param>
        public void UpdateSentStatus_Local(int dxSendId, int status)
        {
            DbCommand command = null;
            var signature = DBValueToCLRConverter.ToString(status) + DBValueToCLRConverter.ToString(dxSendId);

            string sqlString = "Update DXSend set Status = " + status + ", signature = (select  DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('" + signature + "'),2) from dual) where Id = " + dxSendId;
            command = POSDB.GetSqlStringCommand(sqlString);

            RunLoggedExecuteNonQuery_Local(command);
        }

        /// <summary>
        /// Updates the DxReceive table with the processed DDX.
        /// </summary>
        /// <param name="dxReceiveId">The receive ID of the DDX entry to be updated.</param>
        /// <param name="status">The status of the data exchange.</param>
        public void UpdateReceiveStatus_Local(int dxReceiveId, int status)
        {
            DbCommand command = null;
            var signature = DBValueToCLRConverter.ToString(status) + DBValueToCLRConverter.ToString(dxReceiveId);
            
            string sqlString = "Update DXReceive set Status = " + status + ", signature = (select  DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('" + signature + "'),2) from dual) where Id = " + dxReceiveId;
            command = POSDB.GetSqlStringCommand(sqlString);

            RunLoggedExecuteNonQuery_Local(command);
            
        }

        /// <summary>
        /// Updates the Settlement Status
        /// </summary>
        public void UpdateSettlementStatus(int siteCode)
        {
            // Every settlement row of the site dated after the latest 'R' row is set to 'R'. If
            // the site has no 'R' row, MAX returns null, the comparison matches nothing, and no
            // row changes.
            var sqlString = @"Update psite_posstlm set Status = 'R' where admsite_code = " + siteCode + " and stlmfor > (select Max(stlmfor) from psite_posstlm where Status = 'R' and admsite_code = " + siteCode + ")";
            RunLoggedExecuteNonQuery_Local(sqlString);
        }

        /// <summary>
        /// Updates the Settlement Status
        /// </summary>        
        public void UpdateSettlementStatus()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Updates the dx send table with the received dxid and if status is applied then archives the events.
        /// </summary>
        /// <param name="dxSendId">Send request id</param>
        /// <param name="dxReceiveId">Response id</param> 
        /// <param name="receiveError">Informational message which will be logged into dxsend to update received error</param>
        /// <param name="status">Status of DataExchange </param>
        public void UpdateReceiveInfoInDxSend(int dxSendId, int dxReceiveId, string receiveError, int status)
        {
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                // The connection is opened inside the scope and passed to both the update and
                // ArchiveEvent, so they run in one transaction.
                using (DbConnection connection = POSDB.CreateConnection())
                {
                    if (connection.State != ConnectionState.Open)
                        connection.Open();

                    string signature = DBValueToCLRConverter.ToString(status) + DBValueToCLRConverter.ToString(dxSendId);
                    DbCommand command = null;
                    string sqlString = "p_dxsend_ReceiveInfo_upd";
                    command = POSDB.GetStoredProcCommand(sqlString);
                    POSDB.AddInParameter(command, "p_dxsendid", DbType.Int32, dxSendId);
                    POSDB.AddInParameter(command, "p_receivedxid", DbType.Int32, dxReceiveId);
                    POSDB.AddInParameter(command, "p_receiveerror", DbType.String, CLRToDBValueConverter.ConvertString(receiveError));
                    POSDB.AddInParameter(command, "p_status", DbType.Int32, status);
                    POSDB.AddInParameter(command, "p_lastmodifiedon", DbType.DateTime, DateTime.Now);
                    POSDB.AddInParameter(command, "p_signature", DbType.String, signature);
                    command.Connection = connection;
                    RunLoggedExecuteNonQuery_Local(command);

                    // Status 30 also archives the events of this DXSend on the same connection. The
                    // archive and the DXSend update therefore commit together when the scope
                    // completes.
                    if (status == (int)DataReceiveStatus.Processed)
                    {
                        _logger.Log(LogLevel.Error, string.Format("Archiving events for DXSendId {0}...", dxSendId), true);
                        ArchiveEvent(dxSendId, connection);
                    }

                    scope.Complete();
                }
            }
        }

        /// <summary>
        /// Updates the DxReceive table with the processed DDX.
        /// </summary>
        /// <param name="dxReceiveId">The receive ID of the DDX entry to be updated.</param>
        /// <param name="status">The status of the data exchange.</param>
        public void UpdateReceiveStatus_Local(int dxReceiveId, int status, string error, int processSessionID)
        {            
            // Like the other status updates, the signature is the status text followed by the
            // receive ID.
            string signature = DBValueToCLRConverter.ToString(status) + DBValueToCLRConverter.ToString(dxReceiveId);
            DbCommand command = null;
            string sqlString = "P_DXRECEIVE_UPD";
            command = POSDB.GetStoredProcCommand(sqlString);
            POSDB.AddInParameter(command, "p_id", DbType.Int32, dxReceiveId);
            POSDB.AddInParameter(command, "p_dxprocesssessionid", DbType.Int32, processSessionID);
            POSDB.AddInParameter(command, "p_status", DbType.Int32, status);
            POSDB.AddInParameter(command, "p_receiveerror", DbType.String, error);
            // This uses AppContext.CurrentDate as the modification time, while the DXSend updates
            // use DateTime.Now.
            POSDB.AddInParameter(command, "p_lastmodifiedon", DbType.DateTime, AppContext.CurrentDate);
            POSDB.AddInParameter(command, "p_signature", DbType.String, signature);
            RunLoggedExecuteNonQuery_Local(command);
        }

        /// <summary>
        /// Updates the DataExchange table in the specified Database with the input status.
        /// </summary>
        /// <param name="webDXId">The Web dataexchange id</param>
        /// <param name="status">The latest status of the DataExchange</param>
        /// <param name="error">Informational message for the Receive error</param>
        /// <param name="dxReceiveId">The receive ID of the data exchange</param>
        public void UpdateReceiveStatus_Web(int webDXId, int dxReceiveId, int status, string error)
        {
            int dxSendId = 0;

            // The web signature is built from the DXSend ID stored on the DataExchange row, not
            // from webDXId. If no row is found, the ID stays 0, and status 20 then signs as "200".
            DataSet input = LoggedGetDataSetWeb(@"Select DxsendId from DataExchange where Id = " + webDXId);
            if (input.Tables.Count > 0)
                if (input.Tables[0].Rows.Count > 0)
                    dxSendId = DBValueToCLRConverter.ToInt(input.Tables[0].Rows[0]["DxsendId"], 0);

            // If no DataExchange row matched above, the DXSend ID part of the signature is 0.
            var signature = DBValueToCLRConverter.ToString(status) + DBValueToCLRConverter.ToString(dxSendId);

            DbCommand command;
            string sqlString = "spDataExchangeUpd";
            command = WebDB.GetStoredProcCommand(sqlString);
            WebDB.AddInParameter(command, "@Id", DbType.Int32, webDXId);
            WebDB.AddInParameter(command, "@Status", DbType.Int32, status);
            WebDB.AddInParameter(command, "@DxReceiveId", DbType.Int32, dxReceiveId);
            WebDB.AddInParameter(command, "@Error", DbType.String, error);
            WebDB.AddInParameter(command, "@LastModifiedOn", DbType.DateTime, DateTime.Now);
            WebDB.AddInParameter(command, "@Signature", DbType.String, signature);
            RunLoggedExecuteNonQuery_Web(command);
        }

        /// <summary>
        /// Inserts a row in the DXSend table with the specified binary collection.
        /// Stores the binary serialized data as a blob in the table to avoid any OS usage.
        /// </summary>
        /// <param name="collectionSessionId">The session identifier under which the collection is being done.</param>
        /// <param name="destinationPeerID">Destination peer identifier for this collection.</param>
        /// <param name="CP">Country Package with which the site is configured.</param>
        /// <param name="binaryData">Serialized data</param>
        /// <param name="_eventList">List of events that are getting serialized</param>
        /// <param name="maxEventTrackId">Maximum EventId to be collected</param>
        /// <param name="distinctEventList">Distinct Events that are getting serialized</param>
        /// <returns>DxSendId</returns>

        public int InsertDXSend(int collectionSessionId, string destinationPeerID, string CP, byte[] binaryData, List<IDataExchangeEvent> _eventList, int maxEventTrackId, string distinctEventList)
        {
            int dxSendId = 0;
            DateTime now = AppContext.CurrentDate;
            // Site code is looked up before the transaction opens, and it throws if the
            // destination CUID has no V_PSITE row.
            int siteCode = GetSiteCode(destinationPeerID);

            // DXSend, DXSendData and the event tagging all share this scope and one open
            // connection, so they commit or roll back together.
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                DbConnection connection = POSDB.CreateConnection();
                if (connection.State != ConnectionState.Open)
                    connection.Open();

                try
                {
                    _logger.IndentLevel += 1;

                    //Insert into DXSend
                    OracleCommand maxDXSendCMD = new OracleCommand("SELECT MAX(ID) as DXSendID FROM DXSend");
                    maxDXSendCMD.Connection = (OracleConnection)connection;

                    OracleDataAdapter ad = new OracleDataAdapter(maxDXSendCMD);
                    DataSet maxDXs = new DataSet();

                    ad.Fill(maxDXs);
                    if (maxDXs.Tables[0].Rows.Count > 0)
                        dxSendId = DBValueToCLRConverter.ToInt(maxDXs.Tables[0].Rows[0]["DXSendID"], 0);

                    // The new ID is MAX(ID) + 1, so an empty DXSend table yields 1. It is read on
                    // the same connection inside the scope so that the insert below uses the value
                    // just read.
                    dxSendId++;

                    // The signature is the status text followed by the ID. A new row has status 0,
                    // so ID 57 gives "057".
                    string signature = DBValueToCLRConverter.ToString((int)DataSendStatus.Prepared) + DBValueToCLRConverter.ToString(dxSendId);

                    _logger.Log(LogLevel.Debug, string.Format("DataSyncDataAccess: Executing stored procedure 'P_DXSEND_INS' to insert in DXSend..."));

                    string sqlString = "P_DXSEND_INS";
                    DbCommand command = null;
                    command = POSDB.GetStoredProcCommand(sqlString);
                    POSDB.AddInParameter(command, "p_id", DbType.Int32, dxSendId);
                    POSDB.AddInParameter(command, "p_dxcollectionsessionid", DbType.Int32, collectionSessionId);
                    POSDB.AddInParameter(command, "p_receivercuid", DbType.String, destinationPeerID);
                    POSDB.AddInParameter(command, "p_status", DbType.Int32, (int)DataSendStatus.Prepared);
                    POSDB.AddInParameter(command, "p_cp", DbType.String, CP);
                    POSDB.AddInParameter(command, "p_uploadtrycount", DbType.Int32, 0);
                    POSDB.AddInParameter(command, "p_createdon", DbType.DateTime, now);
                    POSDB.AddInParameter(command, "p_signature", DbType.String, signature);
                    POSDB.AddInParameter(command, "p_distinctevents", DbType.String, distinctEventList);                    
                    command.Connection = connection;
                    RunLoggedExecuteNonQuery_Local(command);

                    _logger.Log(LogLevel.Debug, string.Format("DataSyncDataAccess: Insert in DXSend complete. ID = {0}. Starting insert in DXSendData...", dxSendId));

                    //Insert into DXSendData
                    string sqlQuery = @"INSERT into DXSENDDATA(DXSENDID,FILEDATA) values(" + dxSendId + @", :BlobParameter )";
                    OracleCommand insertDXSendDataCMD = new OracleCommand(sqlQuery, (OracleConnection)connection);
                    // The parameter name differs from the placeholder in the SQL. This works
                    // because the command binds parameters by position, and there is only one.
                    OracleParameter blobP = new OracleParameter(":blob", OracleDbType.Blob, ParameterDirection.Input);
                    OracleBlob tempBlob = new OracleBlob((OracleConnection)connection);

                    //Chunk data
                    int CurrentIndex = 0;
                    int CurrentChunkSize = 0;
                    int length = _OracleBufferLength;

                    try
                    {
                        _logger.IndentLevel += 1;

                        _logger.Log(LogLevel.Debug, string.Format("DataSyncDataAccess: Chunk data insertion begins for DXSendData file. Bytes to write {0}...", binaryData.Length));

                        tempBlob.BeginChunkWrite();
                        do
                        {
                            // Each pass writes at most one buffer; the last pass writes the
                            // remainder. For example, 150000 bytes with a 65536 buffer go in as
                            // 65536, 65536 and 18928 bytes. With an empty array the do-while still
                            // runs once and writes zero bytes, so the blob is created empty.
                            CurrentChunkSize = (CurrentIndex + length > binaryData.Length) ? binaryData.Length - CurrentIndex : length;
                            tempBlob.Write(binaryData, CurrentIndex, CurrentChunkSize);
                            CurrentIndex = CurrentIndex + CurrentChunkSize;
                        }
                        while (CurrentIndex < binaryData.Length);
                        tempBlob.EndChunkWrite();

                        _logger.Log(LogLevel.Debug, string.Format("DataSyncDataAccess: Chunk data insertion completed."));
                    }
                    finally
                    {
                        _logger.IndentLevel -= 1;
                    }

                    blobP.Value = tempBlob;
                    insertDXSendDataCMD.Parameters.Add(blobP);
                    insertDXSendDataCMD.ExecuteNonQuery();
                    insertDXSendDataCMD.Dispose();
                    // The temporary blob is only disposed after the insert has copied it into the
                    // row.
                    tempBlob.Dispose();

                    _logger.Log(LogLevel.Debug, string.Format("DataSyncDataAccess: Insert in DXSendData complete."));

                    _logger.Log(LogLevel.Info, string.Format("DataSyncDataAccess: Starting updating DXSendId in EVENTTRACK..."));

                    // Only events of the destination site, up to the collected maximum and tagged
                    // by this collection session, are tied to the new DXSend. This keeps later
                    // events for the next send.
                    string sqlText = "Update PSITE_EVENT set DXSENDID = " + dxSendId + " where ADMSITE_CODE = " + siteCode + " and CODE <= " + maxEventTrackId + " AND DXSessionLogId = " + collectionSessionId;
                    OracleCommand insertDXSendEventTrackCMD = new OracleCommand(sqlText, (OracleConnection)connection);
                    RunLoggedExecuteNonQuery_Local(insertDXSendEventTrackCMD);

                    _logger.Log(LogLevel.Info, string.Format("DataSyncDataAccess: Completed DXSendId updation in EventTrack."));

                    // Complete is called before CreateZip. Once Complete has run, disposing the
                    // scope commits, so the DXSend, DXSendData and PSITE_EVENT changes are kept
                    // even if CreateZip throws.
                    scope.Complete();

                    CreateZip(dxSendId, "DXSEND", binaryData);
                }
                finally
                {
                    // The connection is closed here whether or not the steps succeeded. The scope
                    // still decides commit or rollback when it is disposed.
                    if (connection != null && connection.State == ConnectionState.Open)
                        connection.Close();

                    _logger.IndentLevel -= 1;
                }
            }

            return dxSendId;
        }
        #endregion

        /// <summary>
        /// Doubles single quotes so that a value can be placed inside a SQL string literal
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Single quotes are doubled so that O'Neil becomes O''Neil inside a SQL literal. Null
            // is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
