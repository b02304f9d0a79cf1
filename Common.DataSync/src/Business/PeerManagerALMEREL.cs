/*
 * Reads peer records through the data access layer resolved from the Unity container and wraps
 * rows in Peer objects. Lookups use only the first table of each returned DataSet, and readiness
 * checks compare the latest local send or receive status with DXStatus.PROCESS_SUCCESS. BasePeer
 * caches the local peer built by GetBasePeer.
 */
namespace Common.DataSync.Business
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using VeldeBex.Core;
    using Common.Types.DataSync;
    using Microsoft.Practices.Unity;
    using VeldeBex;
    public class PeerManagerALMEREL : IPeerManager
    {
        private IDataSyncDataAccess _DAL;
        private IPeer _basePeer;
        private ILogger _logger;
        #region IPeerManager Interface
        /// <summary>
        /// Lazy: GetBasePeer runs on first access and its result is kept; when it returns null
        /// because no base peer row exists, the field stays null and the next access queries the
        /// database again.
        /// </summary>
        public IPeer BasePeer
        {
            get
            {
                if (_basePeer == null)
                    _basePeer = GetBasePeer();

                return _basePeer;
            }
        }

        public PeerManagerALMEREL()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncDataAccess>();
        }

        public List<IPeer> GetPeers()
        {

            IPeer peer;
            // Only live peers are listed: not extinct, sync not stopped, and published flag 'Y'.
            FilterCriteria filterCriteria = new FilterCriteria(@"IsExtinct = 0 and StopSync = 0 and IsPublished = 'Y'");
            DataSet peerDetails = _DAL.GetPeerInfo(filterCriteria, null);

            List<IPeer> peerList = new List<IPeer>();
            foreach (DataRow dr in peerDetails.Tables[0].Rows)
            {
                peer = new Peer(DBValueToCLRConverter.ToString(dr["PeerCUID"], ""), DBValueToCLRConverter.ToString(dr["PeerName"], ""), DBValueToCLRConverter.ToString(dr["Version"], ""),
                                DBValueToCLRConverter.ToString(dr["CP"], ""), DBValueToCLRConverter.ToString(dr["TimeZone"], ""));
                peerList.Add(peer);
            }

            return peerList;
        }

        public IPeer GetPeer(string peerCUID)
        {
            IPeer peer;
            // Single quotes in the CUID are doubled so the value stays inside the filter's string
            // literal, e.g. a'b becomes a''b.
            string filter = $"CUID = '{peerCUID?.Replace("'", "''")}' and IsExtinct = 0";
            FilterCriteria filterCriteria = new FilterCriteria(filter);

            DataSet peerDetails = _DAL.GetPeerInfo(filterCriteria, null);

            // No matching row yields null; if several rows match, only the first is used.
            if (peerDetails.Tables[0].Rows.Count == 0)
            {
                peer = null;
            }
            else
            {
                peer = new Peer(DBValueToCLRConverter.ToString(peerDetails.Tables[0].Rows[0]["PeerCUID"], ""), DBValueToCLRConverter.ToString(peerDetails.Tables[0].Rows[0]["PeerName"], ""), DBValueToCLRConverter.ToString(peerDetails.Tables[0].Rows[0]["Version"], ""),
                                DBValueToCLRConverter.ToString(peerDetails.Tables[0].Rows[0]["CP"], ""), DBValueToCLRConverter.ToString(peerDetails.Tables[0].Rows[0]["TimeZone"], ""));
            }
            return peer;
        }

        public bool IsPeerReadyToReceiveData(string destinationPeerCUID)
        {
            DataSet lastSendRecord = _DAL.GetLastSendInfo_Local(destinationPeerCUID);
            // No send record yet counts as ready, so the first transfer to a new peer is not
            // blocked; otherwise only a last status equal to PROCESS_SUCCESS allows sending.
            if (lastSendRecord.Tables[0].Rows.Count == 0)
                return true;
            else
            {
                int status = DBValueToCLRConverter.ToInt(lastSendRecord.Tables[0].Rows[0]["Status"], 0);

                if (status != DXStatus.PROCESS_SUCCESS)
                    return false;
                else
                    return true;
            }
        }

        public bool IsLastReceivedDataProcessed(string sourcePeerId)
        {
            DataSet receivedRecord = _DAL.GetLastReceiveInfo_Local(sourcePeerId);

            // Same rule as IsPeerReadyToReceiveData, applied to the last received record of the
            // source peer.
            if (receivedRecord.Tables[0].Rows.Count == 0)
                return true;
            else
            {
                int status = DBValueToCLRConverter.ToInt(receivedRecord.Tables[0].Rows[0]["Status"], 0);

                if (status != DXStatus.PROCESS_SUCCESS)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Returns null when there is no send record, so callers can tell "never sent" apart from
        /// any stored status; a null Status column is read with fallback 0.
        /// </summary>
        public int? GetLastSendDataStatus(string destinationPeerCUID)
        {
            int? lastSendStatus;
            lastSendStatus = null;

            DataSet lastSendRecord = _DAL.GetLastSendInfo_Local(destinationPeerCUID);
            if (lastSendRecord.Tables[0].Rows.Count > 0)
            {
                lastSendStatus = DBValueToCLRConverter.ToInt(lastSendRecord.Tables[0].Rows[0]["Status"], 0);
            }

            return lastSendStatus;
        }

        /// <summary>
        /// Both validity checks report success with an empty reason on every call, so neither
        /// blocks a send or receive here.
        /// </summary>
        public bool IsSendDataValid(out string failureReason)
        {
            failureReason = string.Empty;
            return true;
        }

        public bool IsReceiveDataValid(out string failureReason)
        {
            failureReason = string.Empty;
            return true;
        }
        #endregion

        /// <summary>
        /// Combines the stored base peer's CUID and name with the local CP, version and the
        /// machine's local time zone id; the local lookups run even when no base peer row exists,
        /// and null is returned in that case.
        /// </summary>
        private IPeer GetBasePeer()
        {
            IPeer basePeer;
            DataSet peerDetails = _DAL.GetBasePeer();
            string peerCP = _DAL.GetSelfCP_Local();
            string peerVersion = _DAL.GetSelfVersion_Local();
            string peerTimeZone = TimeZoneInfo.Local.Id;

            if (peerDetails.Tables[0].Rows.Count == 0)
            {
                basePeer = null;
            }
            else
            {
                basePeer = new Peer(DBValueToCLRConverter.ToString(peerDetails.Tables[0].Rows[0]["PeerCUID"], ""), DBValueToCLRConverter.ToString(peerDetails.Tables[0].Rows[0]["PeerName"], ""), peerVersion, peerCP, peerTimeZone);
            }

            return basePeer;
        }
    }
}
