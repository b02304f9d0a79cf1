/*
 * Uploads every locally queued NEW send record to the web, in DXSendId order. For each row it
 * resolves the receiver peer. It then either inserts a new web record or, when a web record
 * already exists in RESEND state, overwrites that record. Finally it marks the local row SENT with
 * the session id and web id. Failures are logged per row without stopping the loop, and any
 * exception outside the loop is logged and swallowed. TransmitCount reports how many rows reached
 * the web.
 */
using Microsoft.Practices.Unity;
using Common.Types.DataSync;
using System;
using System.Data;
using VeldeBex.Core;

namespace Common.DataSync.Business
{
    public class Transmitter : ITransmitter
    {
        private IDataSyncDataAccess _DAL;
        private ILogger _logger;
        private IPeerManager _peerManager;
        private int _transmitCount;

        /// <summary>
        /// Resolves the data access, logger and peer manager from the global container, so those
        /// registrations must exist before construction.
        /// </summary>
        public Transmitter()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncDataAccess>();
            _logger = VeldeBex.Unity.Instance.Resolve<ILogger>();
            _peerManager = VeldeBex.Unity.Instance.Resolve<IPeerManager>();
        }

        /// <summary>
        /// Set back to 0 only after at least one NEW row is found, then incremented once per row
        /// that reached the web.
        /// </summary>
        public int TransmitCount { get { return _transmitCount; } private set { _transmitCount = value; } }

        /// <summary>
        /// Doubles single quotes for use inside a quoted filter literal, e.g. ab'c becomes ab''c;
        /// null stays null.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region Transmitter Service Execute Method
        /// <summary>
        /// The outermost finally balances the first indent increment on every exit path, including
        /// the early return when there is nothing to send and the swallowed exception.
        /// </summary>
        public void Transmit(ISession currentSession)
        {
            int intLocalDXId = 0, unitSize = 0, intWebDXId = 0;
            string strReceiver = string.Empty, strReceiverName = string.Empty, strSender = string.Empty, strCP = string.Empty, strDxEvents = string.Empty;
            try
            {
                _logger.IndentLevel++;
                _logger.Log(Severity.INFORMATIONAL, string.Format("Transmitter: Transmitting data to web..."));
                string strFilter = string.Format("Status = {0}", DXStatus.NEW);
                // Sorting by DXSendId sends older queued records first.
                DataSet dsLocalDX = _DAL.GetDXSendInfo(filter: new FilterCriteria(strFilter), sort: new SortOrder("DXSendId"));
                if (dsLocalDX.Tables[0].Rows.Count == 0)
                {
                    _logger.Log(Severity.INFORMATIONAL, string.Format("Transmitter: No data found for transmission."));
                    return;
                }

                _logger.Log(Severity.INFORMATIONAL, string.Format("UnpublishedEventsNPOS: {0} data found for transmission. Starting transmission...", dsLocalDX.Tables[0].Rows.Count));
                try
                {
                    _logger.IndentLevel++;
                    TransmitCount = 0;
                    foreach (DataRow drLocaDX in dsLocalDX.Tables[0].Rows)
                    {
                        try
                        {
                            _logger.IndentLevel++;
                            intLocalDXId = VeldeBex.DBValueToCLRConverter.ToInt(drLocaDX["DXSendId"], 0);
                            strReceiver = VeldeBex.DBValueToCLRConverter.ToString(drLocaDX["ReceiverCUID"], "");
                            strDxEvents = VeldeBex.DBValueToCLRConverter.ToString(drLocaDX["DxEvents"], "");
                            strSender = _peerManager.BasePeer.PeerCUID;
                            IPeer peer = _peerManager.GetPeer(strReceiver);
                            // A row whose receiver is unknown stays NEW locally and is picked up
                            // again on the next Transmit.
                            if (peer == null)
                            {
                                _logger.Log(Severity.INFORMATIONAL, string.Format("Transmitter: Receiver {0} is not found to transmit unsent data.", strReceiver));
                                continue;
                            }
                            strReceiverName = peer.PeerName;
                            strCP = VeldeBex.DBValueToCLRConverter.ToString(drLocaDX["CP"], "");
                            unitSize = VeldeBex.DBValueToCLRConverter.ToInt(drLocaDX["FileSize"], 0);
                            try
                            {
                                _logger.Log(Severity.INFORMATIONAL, string.Format("Transmitter: Transferring data to web (DXSendId = {0}) for receiver {1}, bytes to send {2}...", intLocalDXId, peer.PeerName, unitSize));
                                strFilter = string.Format("SenderCUID = '{0}' AND DXSendId = {1}", EscapeFilterValue(_peerManager.BasePeer.PeerCUID), intLocalDXId);
                                // An existing web row for this sender and DXSendId means the
                                // record was uploaded before. Only a RESEND state allows the
                                // upload to repeat.
                                DataSet dsWebDX = _DAL.GetWebDX(filter: new FilterCriteria(strFilter));
                                int? webDxReceiverId;
                                if (dsWebDX.Tables[0].Rows.Count > 0)
                                {
                                    int intWebStatus = VeldeBex.DBValueToCLRConverter.ToInt(dsWebDX.Tables[0].Rows[0]["Status"], 0);
                                    intWebDXId = VeldeBex.DBValueToCLRConverter.ToInt(dsWebDX.Tables[0].Rows[0]["DataExchangeId"], 0);
                                    // Any web state other than RESEND leaves both web and local
                                    // untouched, so the local row stays NEW.
                                    if (intWebStatus != DXStatus.RESEND)
                                    {
                                        _logger.Log(Severity.INFORMATIONAL, string.Format("Transmitter: Last sent data state is NEW in Local while record found in Web is in '{0}' state. This is an ABNORMAL state after version 1.28.0, taking no action.", DXStatus.GetStatusName(intWebStatus).ToUpper()));
                                        continue;
                                    }
                                    else if (intWebStatus == DXStatus.RESEND)
                                    {
                                        _logger.Log(Severity.INFORMATIONAL, string.Format("Transmitter: Transmitting resend data. Updating Web data Exchange of WebDXId {0}...", intWebDXId));
                                        // Reuses the existing web DataExchangeId and refreshes its
                                        // receiver, CP and DxEvents.
                                        _DAL.UpdateWebDX(intWebDXId, intLocalDXId, strReceiver, strCP, strDxEvents);
                                    }
                                }
                                else
                                {
                                    // InsertWebDX returns the new web DataExchangeId, which is
                                    // then stored locally.
                                    intWebDXId = _DAL.InsertWebDX(intLocalDXId, strSender, strReceiver, strCP, strDxEvents);
                                }
                                // Counted before the local status update, so a row whose local
                                // update throws is still included in TransmitCount.
                                TransmitCount++;
                                // A web id of 0 is stored as null, e.g. 57 is passed through but 0
                                // becomes null.
                                webDxReceiverId = intWebDXId == 0 ? (Int32?)null : intWebDXId;
                                _logger.Log(Severity.INFORMATIONAL, string.Format("Transmitter: Sent data to {0} transmitted successfully.", peer.PeerName));
                                _logger.Log(Severity.INFORMATIONAL, string.Format("Transmitter: Updating sent data status in local..."));
                                // Moving the row to SENT removes it from the NEW filter, so it is
                                // not uploaded again on the next run.
                                _DAL.UpdateSentStatus_Local(intLocalDXId, DXStatus.SENT, currentSession.SessionID, webDxReceiverId, "");
                            }
                            catch (Exception ex)
                            {
                                _logger.Log(Severity.INFORMATIONAL, string.Format("Transmitter: Transferring data to web (DXSendId = {0}) is unsuccessful for receiver {1}...", intLocalDXId, strReceiverName));
                                _logger.LogError(ex);
                            }
                        }
                        finally { _logger.IndentLevel--; }
                    }
                }
                finally { _logger.IndentLevel--; }
                _logger.Log(Severity.INFORMATIONAL, string.Format("Transmitter: Data transmission completed."));
            }
            catch (Exception exc)
            {
                _logger.LogError(exc);
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }
        #endregion
    }
}
