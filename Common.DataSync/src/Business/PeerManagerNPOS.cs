using VeldeBex.Core;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Data;
using Common.Types.DataSync;
using VeldeBex;

namespace Common.DataSync.Business
{
    /// <summary>
    /// This manager works with one parent peer and checks local send and receive records against
    /// the web.
    /// </summary>
    public class PeerManagerNPOS : IPeerManager
    {
        private IDataSyncDataAccess _DAL;
        private IPeer _basePeer;
        private ILogger _logger;

        public IPeer BasePeer
        {
            get
            {
                // The base peer is loaded once and cached. A null result is not cached, so the
                // lookup repeats until a row exists.
                if (_basePeer == null)
                    _basePeer = GetBasePeer();
                return _basePeer;
            }
        }

        public PeerManagerNPOS()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncDataAccess>();
            _logger = Unity.Instance.Resolve<ILogger>();
        }

        /// <summary>
        /// This list always holds exactly one entry, which can be null when no parent is stored.
        /// </summary>
        public List<IPeer> GetPeers()
        {
            IPeer peer = GetPeer(null);
            List<IPeer> peers = new List<IPeer>();
            peers.Add(peer);
            return peers;
        }

        /// <summary>
        /// The argument is ignored. The single parent row is always returned, or null when none is
        /// stored.
        /// </summary>
        public IPeer GetPeer(string peerCUID)
        {
            IPeer peer;
            DataSet dsPeerInfo = _DAL.GetParentPeer();
            string parentCP = _DAL.GetParentCP_Local();    // JIRA - QA Defects - UNC, UNC Share

            string parentVersion = _DAL.GetParentVersion_Local();    // JIRA - QA Defects - App Version Sync Mapping

            if (dsPeerInfo.Tables[0].Rows.Count == 0)
            {
                peer = null;
            }
            else
            {
                // JIRA - QA Defects - UNC, UNC Share
                peer = new Peer(DBValueToCLRConverter.ToString(dsPeerInfo.Tables[0].Rows[0]["PeerCUID"], ""),
                                DBValueToCLRConverter.ToString(dsPeerInfo.Tables[0].Rows[0]["PeerName"], ""),
                                parentVersion,
                                parentCP,
                                DBValueToCLRConverter.ToString(dsPeerInfo.Tables[0].Rows[0]["TimeZone"], ""));
            }
            
            return peer;
        }

        public bool IsPeerReadyToReceiveData(string destinationPeerCUID)
        {
            bool peerReady = true;
            DataSet dsSentTo = _DAL.GetLastSendInfo_Local(destinationPeerCUID);

            // With no send history, the peer counts as ready. Otherwise it is ready only if the
            // last send succeeded.
            if (dsSentTo.Tables[0].Rows.Count > 0)
            {
                int status = DBValueToCLRConverter.ToInt(dsSentTo.Tables[0].Rows[0]["Status"], 0);
                if (status != DXStatus.PROCESS_SUCCESS)
                    peerReady = false;
            }
            return peerReady;
        }

        /// <summary>
        /// Tries to get last data send status by querying DXSend table in local.
        /// </summary>
        public int? GetLastSendDataStatus(string destinationPeerCUID)
        {
            int? dxStatus = null;
            DataSet dsSentTo = _DAL.GetLastSendInfo_Local(destinationPeerCUID);

            // This returns null when nothing has been sent, which callers can tell apart from a
            // recorded status.
            if (dsSentTo.Tables[0].Rows.Count > 0)
                dxStatus = DBValueToCLRConverter.ToInt(dsSentTo.Tables[0].Rows[0]["Status"], 0);

            return dxStatus;
        }

        public bool IsLastReceivedDataProcessed(string sourcePeerId)
        {
            bool lastReceivedDataProcessed = true;
            DataSet dsReceivedOn = _DAL.GetLastReceiveInfo_Local(sourcePeerId);

            // With no receive history, the last data counts as processed.
            if (dsReceivedOn.Tables[0].Rows.Count > 0)
            {
                int status = DBValueToCLRConverter.ToInt(dsReceivedOn.Tables[0].Rows[0]["Status"], 0);
                if (status != DXStatus.PROCESS_SUCCESS)
                    lastReceivedDataProcessed = false;
            }
            return lastReceivedDataProcessed;
        }

        public bool IsSendDataValid(out string failureReason)
        {
            failureReason = string.Empty;
            bool dataPayloadCorrect = false;

            // Only the highest send id in the web for this peer is compared. The check passes when
            // there is no such row or when the web value is null.
            DataSet dsSentTo = _DAL.GetWebDXInfo(new ColumnList("Max(DXSendId) MaxWebDXSendId"), new FilterCriteria("SenderCUID = '" + (BasePeer.PeerCUID ?? "").Replace("'", "''") + "'"), null);
            int? maxWebDXSendId = dsSentTo.Tables[0].Rows.Count > 0 ? DBValueToCLRConverter.ToNullableInt(dsSentTo.Tables[0].Rows[0]["MaxWebDXSendId"]) : null;

            // If there is data from last time - check from last time Sent id in web matches with last send info row in local, otherwise do not do anything in this call as all data would already be sent successfully in last call.
            // Because there are two calls - Receive data and then send data. As soon as receive call get successfull, in next call we can assume that send call would be successfull.
            if (maxWebDXSendId != null)
            {
                // The web id must exist locally. A missing id means the local send records do not
                // match the web, and sync must stop.
                DataSet dsSendToCheck = _DAL.GetDXSendInfo(null, new FilterCriteria("DXSendId = " + maxWebDXSendId), null);
                if (dsSendToCheck.Tables[0].Rows.Count == 0)
                {
                    dataPayloadCorrect = false;
                    failureReason = string.Format("ERROR: LAST SEND ID IN WEB ('{0}') DOES NOT FOUND IN LOCAL. " +
                                                                            "PLEASE CONTACT ADMINISTRATOR. EXITING SYNC.", maxWebDXSendId);
                }
                else
                    dataPayloadCorrect = true;
            }
            else
                dataPayloadCorrect = true;

            return dataPayloadCorrect;
        }

        public bool IsReceiveDataValid(out string failureReason)
        {
            failureReason = string.Empty;
            bool dataPayloadCorrect = false;

            //Get last DXReceive from web and local both.
            DataSet dsReceivedOn = _DAL.GetWebDXInfo(new ColumnList("TOP 1 * "), new FilterCriteria("ReceiverCUID = '" + (BasePeer.PeerCUID ?? "").Replace("'", "''") + "'"), new SortOrder("DxReceiveId DESC"));
            // The local query has no receiver filter, so it picks the newest local receive from
            // any sender.
            DataSet dsReceivedOnLocal = _DAL.GetDXReceiveInfo(new ColumnList("TOP 1 * "), null, new SortOrder("DxReceiveId DESC"));

            int? webReceiveId = dsReceivedOn.Tables[0].Rows.Count == 0 ? (int?)null : DBValueToCLRConverter.ToNullableInt(dsReceivedOn.Tables[0].Rows[0]["DXReceiveId"]);
            int? webDataExchangeId = dsReceivedOn.Tables[0].Rows.Count == 0 ? (int?)null : DBValueToCLRConverter.ToNullableInt(dsReceivedOn.Tables[0].Rows[0]["DataExchangeId"]);
            int? localReceiveId = dsReceivedOnLocal.Tables[0].Rows.Count == 0 ? (int?)null : DBValueToCLRConverter.ToNullableInt(dsReceivedOnLocal.Tables[0].Rows[0]["DxReceiveId"]);
            int webStatus = dsReceivedOn.Tables[0].Rows.Count == 0 ? 0 : DBValueToCLRConverter.ToInt(dsReceivedOn.Tables[0].Rows[0]["Status"], 0);
            int localStatus = dsReceivedOnLocal.Tables[0].Rows.Count == 0 ? 0 : DBValueToCLRConverter.ToInt(dsReceivedOnLocal.Tables[0].Rows[0]["Status"], 0);

            if (webReceiveId != null)
            {
                //Check if we have record in webReceiveId, if not - there might be two cases.
                //1. Either this is first sync on this machine, so its ok that we dont have it at all. In this case we just need to continue.
                //2. We had records but user by mistake or whatever destroys the database and prepares it from scratch. In this case we need to put proper error and inform user to contact admin.
                DataSet dsReceiveToCheck = _DAL.GetDXReceiveInfo(null, new FilterCriteria("DXReceiveId = " + webReceiveId), null);
                if (dsReceiveToCheck.Tables[0].Rows.Count == 0)
                {
                    // This covers a web id that is not found locally. A gap of more than one is an
                    // error. Example: web 10 and local 8 fail, while web 10 and local 9 go on to
                    // the status check. If there is no local row, the difference is null, the
                    // comparison is false, and the status check decides.
                    if (webReceiveId - localReceiveId > 1)
                    {
                        dataPayloadCorrect = false;
                        failureReason = string.Format("ERROR: LAST RECEIVE ID IN LOCAL = '{0}' AND LAST RECEIVE ID IN WEB = '{1}'. EXITING SYNC. PLEASE CONTACT ADMINISTRATOR.", localReceiveId, webReceiveId);
                    }
                    else
                    {

                        // A single missing receive is accepted only when the web shows the package
                        // as sent to or received by this peer, so it is still waiting to arrive.
                        if (webStatus == DXStatus.SEND_TO_PEER_COMPLETE || webStatus == DXStatus.RECEIVED_BY_PEER)
                            dataPayloadCorrect = true;
                        else
                        {
                            dataPayloadCorrect = false;
                            failureReason = string.Format("ERROR: THE STATUS OF LAST RECEIVE ID IN WEB = '{0}' IS '{1}'. EXITING SYNC. PLEASE CONTACT ADMINISTRATOR.", webReceiveId, webStatus);
                        }
                    }
                }
                else
                {
                    dataPayloadCorrect = true;
                    // If the local record shows success and the web status is -99, the web row is
                    // overwritten with success. Only this case writes to the web during
                    // validation.
                    if (localStatus == DXStatus.PROCESS_SUCCESS && webStatus == -99)
                    {
                        _DAL.UpdateReceiveStatus_Web(webDataExchangeId.Value, localReceiveId.Value, DXStatus.PROCESS_SUCCESS, "Auto corrected TAMPERED status in web as local status is PROCESSED");
                        _logger.Log(0, string.Format("IMPORTANT NOTE: Auto corrected TAMPERED status in web as local status is PROCESSED for DataExchangeId = {0} and DXReceiveId = {1}", webDataExchangeId.Value, localReceiveId.Value));
                    }
                }
            }
            else
                dataPayloadCorrect = true;

            return dataPayloadCorrect;
        }

        /// <summary>
        /// This returns null when no base peer row exists. The validation methods read PeerCUID
        /// from it without a null check.
        /// </summary>
        private IPeer GetBasePeer()
        {
            IPeer peer;

            DataSet dsPeerInfo = _DAL.GetBasePeer();
            string selfCP = _DAL.GetSelfCP_Local();     // JIRA - QA Defects - UNC, UNC Share
            string selfVersion = _DAL.GetSelfVersion_Local();   // JIRA - QA Defects - App Version Sync Mapping

            if (dsPeerInfo.Tables[0].Rows.Count == 0)
            {
                peer = null;
            }
            else
            {
                // JIRA - QA Defects - UNC, UNC Share
                peer = new Peer(DBValueToCLRConverter.ToString(dsPeerInfo.Tables[0].Rows[0]["PeerCUID"], ""),
                                DBValueToCLRConverter.ToString(dsPeerInfo.Tables[0].Rows[0]["PeerName"], ""),
                                selfVersion,
                                selfCP,
                                DBValueToCLRConverter.ToString(dsPeerInfo.Tables[0].Rows[0]["TimeZone"], ""));
            }

            return peer;
        }
    }
}
