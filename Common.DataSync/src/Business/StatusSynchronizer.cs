/*
 * Reconciles data-exchange status between the local store and the web in both directions for the
 * base peer. Sync first pulls web status back into each peer's most recent local send record, then
 * pushes the status of locally received data up to the matching web records. All database work
 * goes through IDataSyncDataAccess. Peer lookups go through IPeerManager, whose BasePeer supplies
 * this installation's own CUID. Every filter is built as a string with single quotes doubled. The
 * two public flags record whether either direction wrote anything during the latest Sync.
 */
using Microsoft.Practices.Unity;
using Common.Types.DataSync;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Linq;
using VeldeBex.Core;

namespace Common.DataSync.Business
{
    public class StatusSynchronizer : IStatusSynchronizer
    {
        /// <summary>
        /// Collaborators resolved once from the Unity container in the constructor and shared by
        /// both sync directions.
        /// </summary>
        private IDataSyncDataAccess _DAL;
        private IPeerManager _peerManager;
        /// <summary>
        /// Assigned at the start of every Sync call; nothing is resolved for it in the constructor.
        /// </summary>
        private ISession _session;
        private ILogger _logger;
        private bool _localStatusUpdated;
        private bool _webStatusUpdated;

        #region Constructor
        /// <summary>
        /// Resolves the data access, peer manager and logger from the global container, so those
        /// registrations must exist before construction.
        /// </summary>
        public StatusSynchronizer()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncDataAccess>();
            _peerManager = VeldeBex.Unity.Instance.Resolve<IPeerManager>();
            _logger = VeldeBex.Unity.Instance.Resolve<ILogger>();
        }
        #endregion

        #region Local Variables
        /// <summary>
        /// Both flags are cleared at the start of Sync and set to true only after a successful
        /// write, so they describe the most recent run alone.
        /// </summary>
        public bool LocalStatusUpdated { get { return _localStatusUpdated; } private set { _localStatusUpdated = value; } }
        public bool WebStatusUpdated { get { return _webStatusUpdated; } private set { _webStatusUpdated = value; } }
        #endregion

        #region Public Functions
        /// <summary>
        /// Runs the web-to-local pass before the local-to-web pass. Neither pass catches
        /// exceptions, so an exception in the first pass ends Sync before the second pass starts.
        /// Each finally block restores the logger indent it raised.
        /// </summary>
        public void Sync(ISession session)
        {
            _session = session;
            try
            {
                _logger.IndentLevel++;
                this.LocalStatusUpdated = false;
                this.WebStatusUpdated = false;
                _logger.Log(Severity.INFORMATIONAL, "StatusSynchronizer: Getting updated status of sent data from web...");
                UpdateSentDataStatusFromWeb();
                _logger.Log(Severity.INFORMATIONAL, "StatusSynchronizer: Completed sent data status update from web.");
            }
            finally { _logger.IndentLevel--; }
            try
            {
                _logger.IndentLevel++;
                _logger.Log(Severity.INFORMATIONAL, "StatusSynchronizer: Updating received data status in web...");
                UpdateReceivedDataStatusInWeb();
                _logger.Log(Severity.INFORMATIONAL, "StatusSynchronizer: Received data status updated in web.");
            }
            finally { _logger.IndentLevel--; }
        } 

        #endregion

        #region Helper Functions
        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted literal in a filter expression,
        /// e.g. ab'c becomes ab''c. Null stays null, and string.Format writes it as empty.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// For each peer, looks at the latest local send record. If it is still NEW, SENT or
        /// FAILED, the method fetches the web record for the same DXSendId and, when the web side
        /// has moved on, copies the web status, receive id and error into the local record. Every
        /// skip uses continue inside nested try/finally blocks, so indent levels stay balanced.
        /// </summary>
        private void UpdateSentDataStatusFromWeb()
        {
            int intDataExchangeId, intWebDxReceiveId, intWebDXId, intStatus, intReceivedDxSendId;
            DataSet dsLocalDataExchange, dsWebDX;
            string strFilter, strDXError;
            List<IPeer> lstPeers;
            try
            {
                _logger.IndentLevel++;
                _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: Getting all peers..."));
                lstPeers = _peerManager.GetPeers();
                _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: List of peers obtained. Total {0} peers found. Starting processing each peer...", lstPeers.Count));

                foreach (IPeer peer in lstPeers)
                {
                    try
                    {
                        _logger.IndentLevel++;
                        _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: Synchronizing sent data status with {0}...", peer.PeerName));
                        try
                        {
                            _logger.IndentLevel++;
                            _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: Getting last sent data status..."));
                            // Only the first row of the result is used as the last send for this
                            // peer; an empty table means nothing was ever sent to it.
                            dsLocalDataExchange = _DAL.GetLastSendInfo_Local(peer.PeerCUID);
                            if (dsLocalDataExchange.Tables[0].Rows.Count == 0)
                            {
                                _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: No data has been sent till now.", peer.PeerName));
                                continue;
                            }
                            // Missing or null columns fall back to 0 through the converter's
                            // default argument.
                            intStatus = VeldeBex.DBValueToCLRConverter.ToInt(dsLocalDataExchange.Tables[0].Rows[0]["Status"], 0);
                            intReceivedDxSendId = VeldeBex.DBValueToCLRConverter.ToInt(dsLocalDataExchange.Tables[0].Rows[0]["DXSendID"], 0);
                            // Any other local status counts as final, and no web lookup is made.
                            if (intStatus != DXStatus.NEW && intStatus != DXStatus.SENT && intStatus != DXStatus.FAILED)
                            {
                                _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: Last sent data (DXSendId = '{0}') is in '{1}' state. No need to update status.", intReceivedDxSendId, DXStatus.GetStatusName(intStatus).ToUpper()));
                                continue;
                            }
                            // Matches on this installation's CUID as sender, e.g. SenderCUID = 'X'
                            // AND DXSendId = 42.
                            strFilter = string.Format("SenderCUID = '{0}' AND DXSendId = {1}", EscapeFilterValue(_peerManager.BasePeer.PeerCUID), intReceivedDxSendId);
                            _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: Found last sent data in '{0}' state. Checking latest status in web using condition: '{1}')", DXStatus.GetStatusName(intStatus), strFilter));
                            dsWebDX = _DAL.GetWebDXInfo(filter: new FilterCriteria(strFilter));

                            // A local record awaiting status with no web counterpart is reported
                            // between separators and left unchanged.
                            if (dsWebDX.Tables[0].Rows.Count == 0)
                            {	
                                _logger.LogSeparator();
                                _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: ERROR: LAST SENT DATA IS IN '{0}' STATE (IN LOCAL) BUT NO RECORD FOUND IN WEB. PLEASE CONTACT ADMINISTRATOR.", DXStatus.GetStatusName(intStatus)));
                                _logger.LogSeparator();
                                continue;
                            }
                            // Despite its name, intWebDXId holds the web row's Status value, and
                            // that value is what later gets written to local.
                            intWebDXId = VeldeBex.DBValueToCLRConverter.ToInt(dsWebDX.Tables[0].Rows[0]["Status"], 0);
                            // A web status of -99 is logged as an error and the peer is skipped
                            // without any update.
                            if (intWebDXId == -99)
                            {
                                _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer:  ERROR: LAST SENT DATA IN WEB IS TAMPERED BY USER. PLEASE CONTACT ADMINISTRATOR."), true);
                                continue;
                            }
                            // Only the exact SENT/SENT pair waits. A locally SENT record with any
                            // other web status falls through to the update.
                            if (intStatus == DXStatus.SENT && intWebDXId == DXStatus.SENT)
                            {
                                _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: Last sent data is not yet processed."));
                                continue;
                            }

                            // For a FAILED local record, only a web status of RESEND or RESOLVED
                            // is copied back; every other web status leaves local untouched.
                            if (intStatus == DXStatus.FAILED)
                            {
                                if (intWebDXId == DXStatus.RESEND || intWebDXId == DXStatus.RESOLVED)
                                {
                                    _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: Last sent data is FAILED in local but web status is '{0}'. Data has been updated by Tech. Support, proceeding to update in local.", intWebDXId));
                                }
                                else
                                {
                                    _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: Last sent data is FAILED in local, web status is '{0}'. No need to update local.", intWebDXId));
                                    continue;
                                }
                            }
                            // NEW is only logged. Any web status, including NEW, proceeds to the
                            // local update.
                            if (intStatus == DXStatus.NEW)
                            {
                                _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: Last sent data is NEW in local but web status is '{0}'.", intWebDXId));
                            }

                            intDataExchangeId = VeldeBex.DBValueToCLRConverter.ToInt(dsWebDX.Tables[0].Rows[0]["DataExchangeId"], 0);
                            intWebDxReceiveId = VeldeBex.DBValueToCLRConverter.ToInt(dsWebDX.Tables[0].Rows[0]["DxReceiveId"], 0);
                            strDXError = VeldeBex.DBValueToCLRConverter.ToString(dsWebDX.Tables[0].Rows[0]["Error"], "");
                            _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: Last sent data status is found updated as '{0}' in web. Updating local status...", DXStatus.GetStatusName(intWebDXId).ToUpper()));
                            // Writes the web receive id, error text and web status into the local
                            // send row identified by its DXSendId.
                            _DAL.UpdateReceiveInfoInDxSend(intReceivedDxSendId, intWebDxReceiveId, strDXError, intWebDXId);
                            _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: Last sent data status updated successfully in local."));
                            this.LocalStatusUpdated = true;
                        }
                        finally { _logger.IndentLevel--; }

                        // Skipped whenever the peer was left through continue, so this completion
                        // message appears only after an update.
                        _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: Completed synchronizing sent data status with {0}...", peer.PeerName));
                    }
                    finally { _logger.IndentLevel--; }
                }
            }
            finally { _logger.IndentLevel--; }
        }

        /// <summary>
        /// Fetches every web record addressed to the base peer that is still SENT or FAILED. For
        /// each one, it finds the local receive record by sender and send id and pushes the local
        /// status and receive error to the web once local processing has moved past NEW or
        /// DOWNLOADED. It returns early when the web has no such records.
        /// </summary>
        private void UpdateReceivedDataStatusInWeb()
        {
            int intWebDXId = 0, intLocalDXId = 0, intDxReceiveId = 0, intLocalIndex;
            string strSender = "", strSenderName = "", strReceiveError = "";
            string strFilter;
            DataSet dsWebDX, dsLocalErDX;
            try
            {
                _logger.IndentLevel++;
                // E.g. with SENT=1 and FAILED=2 this builds Status in (1,2) AND ReceiverCUID =
                // 'X', escaping the CUID.
                strFilter = string.Format("Status in ({0},{1}) AND ReceiverCUID = '{2}'", DXStatus.SENT, DXStatus.FAILED, EscapeFilterValue(_peerManager.BasePeer.PeerCUID));
                _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: Checking for data in 'UPLOADED' or 'FAILED 'state for '{0}' in web using condition: '{1}'", _peerManager.BasePeer.PeerName, strFilter));
                dsWebDX = _DAL.GetWebDXInfo(filter: new FilterCriteria(strFilter));

                if (dsWebDX.Tables[0].Rows.Count == 0)
                {
                    _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: No data found in 'UPLOADED' or 'FAILED' state for {0} in web.", _peerManager.BasePeer.PeerName));
                    return;
                }
                _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: {0} records found in 'UPLOADED' or 'FAILED' state for {1} in web. Checking for updated status in local...", dsWebDX.Tables[0].Rows.Count, _peerManager.BasePeer.PeerName));
                // The variables declared above are shared across iterations, but each one is
                // reassigned before it is read within an iteration.
                foreach (DataRow drWebDX in dsWebDX.Tables[0].Rows)
                {
                    try
                    {
                        _logger.IndentLevel++;
                        _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: Obtaining row information...", intWebDXId));
                        // The web DataExchangeId is the key later used for both the local WebDXId
                        // correction and the web status update.
                        intWebDXId = VeldeBex.DBValueToCLRConverter.ToInt(drWebDX["DataExchangeId"], 0);
                        intLocalDXId = VeldeBex.DBValueToCLRConverter.ToInt(drWebDX["DXSendId"], 0);
                        strSender = VeldeBex.DBValueToCLRConverter.ToString(drWebDX["SenderCUID"], "");
                        // Rows from senders the peer manager does not know are skipped with a log
                        // entry.
                        IPeer peer = _peerManager.GetPeer(strSender);
                        if (peer == null)
                        {
                            _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: No data found for the peer {0}.", strSender));
                            continue; 
                        }
                        strSenderName = _peerManager.GetPeer(strSender).PeerName;
                        _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: Checking for updated status for DxSendId = {0} and sender = {1} in local...", intLocalDXId, strSender));
                        // The local receive table stores the sender's id in SendDXId, which pairs
                        // with the web DXSendId read above.
                        dsLocalErDX = _DAL.GetDXReceiveInfo(filter: new FilterCriteria("SenderCUID = '" + EscapeFilterValue(strSender) + "' AND SendDXId = " + intLocalDXId));
                        if (dsLocalErDX.Tables[0].Rows.Count == 0)
                        {
                            _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: File with DxSendId = {0} from {1} is not yet downloaded.", intLocalDXId, strSenderName));
                            continue;
                        }
                        intLocalIndex = VeldeBex.DBValueToCLRConverter.ToInt(dsLocalErDX.Tables[0].Rows[0]["Status"], 0);
                        // A local status of -99 is logged as an error, and that web record is left
                        // unchanged.
                        if (intLocalIndex == -99)
                        {
                            _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: ERROR: LAST RECEIVED DATA IN LOCAL IS TAMPERED BY USER. PLEASE CONTACT ADMINISTRATOR."), true);
                            continue;
                        }
                        // These two local states mean processing has not finished, so the web
                        // keeps its SENT or FAILED status.
                        if (intLocalIndex == DXStatus.DOWNLOADED || intLocalIndex == DXStatus.NEW)
                        {
                            _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: Last received data from {0} is not yet processed. No need to update status.", strSenderName));
                            continue;
                        }
                        strReceiveError = VeldeBex.DBValueToCLRConverter.ToString(dsLocalErDX.Tables[0].Rows[0]["ReceiveError"], "");
                        intDxReceiveId = VeldeBex.DBValueToCLRConverter.ToInt(dsLocalErDX.Tables[0].Rows[0]["DxReceiveId"], 0);
                        int intLocalDataExchangeId = VeldeBex.DBValueToCLRConverter.ToInt(dsLocalErDX.Tables[0].Rows[0]["WebDXId"], 0);
                        _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: WebDXId in web is {0} and WebDXId in local receive= {1}.", intWebDXId, intLocalDataExchangeId));
                        // Realigns the local receive row with the web DataExchangeId before the
                        // web update, so both sides reference the same exchange afterwards.
                        if (intWebDXId != intLocalDataExchangeId)
                        {
                            _DAL.UpdateWebDXIdInReceive(intWebDXId, intDxReceiveId);
                        }
                        _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: Updated status found (Status = {0}) in local for webDXId = {1} from {2}. Updating in web...", DXStatus.GetStatusName(intLocalIndex), intWebDXId, strSenderName));
                        // Sends the local status and receive error to the web record, identified
                        // by the web DataExchangeId and local DxReceiveId.
                        _DAL.UpdateReceiveStatus_Web(intWebDXId, intDxReceiveId, intLocalIndex, strReceiveError);
                        _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: Received data status successfully updated in web."));
                        this.WebStatusUpdated = true;
                    }
                    finally { _logger.IndentLevel--; }
                }
                _logger.Log(Severity.INFORMATIONAL, string.Format("StatusSynchronizer: All updated received data status successfully updated in web."));
            }
            finally { _logger.IndentLevel--; }
        }
        #endregion
    }
}
