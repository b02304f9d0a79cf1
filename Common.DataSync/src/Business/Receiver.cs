/*
 * Pulls pending uploads addressed to the local peer from the web-side exchange table and records
 * each accepted one as a local DXReceive row. Receive queries web rows for this peer's CUID with
 * Status 10. It then filters each row by selected sites, known sender, whether the sender's
 * previous data has been processed, and a case-insensitive CP match. A row whose sender CP sorts
 * lower is flagged for resend on the web side. A matching row gets a new id from
 * GetNextDXReceiveID and is inserted locally, and ReceiveCount counts these inserts.
 */
using Common.Types.DataSync;
using VeldeBex;
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.Unity;
using Common.DataSync.Infrastructure;
using VeldeBex.Core;
using static VeldeBex.Unity;

namespace Common.DataSync.Business
{
    public class Receiver : IReceiver
    {
        private IDataSyncDataAccess _DAL;
        private IPeerManager _peerManager;
        private ILogger _logger;
        private ISession _currentSession;

        private int _receiveCount = 0;
        public Receiver()
        {
            _DAL = Instance.Resolve<IDataSyncDataAccess>();
            _peerManager = Instance.Resolve<IPeerManager>();
            _logger = Instance.Resolve<ILogger>();
        }

        public int ReceiveCount
        {
            get
            {
                return this._receiveCount;
            }
            private set
            {
                _receiveCount = value;
            }
        }

        //It receives the DXSend info from web and loads the all into local (DXReceive db)
        //It sets DXReceive=>'InTransit' and DXSend(web)=>'UploadedToLocal' in the end
        // After the receiving tread processes the records then it gets removed from DXSend(web) table  
        public void Receive(ISession currentSession, List<string> selectedSites, bool isRunningAtParent)
        {
     
            // Reset on each call, so ReceiveCount reflects only the rows inserted by this Receive.
            _receiveCount = 0;
            string loggedInCUID = _peerManager.BasePeer.PeerCUID;
            string senderCUID = "";
            string senderName = "";
            string error = "";
            try
            {
                _logger.IndentLevel++;
                this._currentSession = currentSession;
                //Check for new files
                _logger.Log($"Receiver: Checking if any data is uploaded for {_peerManager.BasePeer.PeerName}...");
                // Single quotes in the CUID are doubled so it stays one quoted literal inside the
                // filter expression; for example, ab'c becomes ab''c.
                string filter = $"ReceiverCUID = '{loggedInCUID?.Replace("'", "''")}' AND Status = {10}";
                DataSet ds = _DAL.GetWebDXInfo(null, new FilterCriteria(filter), null);
                int recordCount = ds.Tables[0].Rows.Count;
                if (recordCount == 0)
                {
                    _logger.Log($"Receiver: No data in UPLOADED status for {_peerManager.BasePeer.PeerName} in web.");
                    return;
                }

                _logger.Log($"Receiver: Uploaded data found. Files to receive = {recordCount}.");

                int webDxID = 0;
                int dxSendID = 0;
                int dxReceiveID = 0;
                string cp = "";
                string dxEvents = ""; //distinct DX events associated with this send operation
                int fileSize = 0;
                // Each row is handled on its own. Skipping a row with continue leaves its web row
                // as it is, except in the resend case below.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    try
                    {
                        _logger.IndentLevel++;

                        webDxID = DBValueToCLRConverter.ToInt(dr["DataExchangeId"]);
                        dxSendID = DBValueToCLRConverter.ToInt(dr["DXSendId"]);
                        dxReceiveID = DBValueToCLRConverter.ToInt(dr["DXReceiveId"]);
                        senderCUID = DBValueToCLRConverter.ToString(dr["SenderCUID"]);
                        dxEvents= DBValueToCLRConverter.ToString(dr["DxEvents"]);
                        // Site filtering applies only at the parent and only when sites were
                        // selected; an empty list accepts every sender.
                        if (isRunningAtParent && selectedSites.Count > 0)
                        {
                            if (!selectedSites.Contains(senderCUID))
                            {
                                continue;
                            }
                        }

                        IPeer senderPeer = _peerManager.GetPeer(senderCUID);
                        if (senderPeer == null)
                        {
                            _logger.Log($"StatusSynchronizer: No data found for the peer {senderCUID}.");
                            continue;
                        }

                        senderName = _peerManager.GetPeer(senderCUID).PeerName;
                        cp = DBValueToCLRConverter.ToString(dr["CP"]);
                        fileSize = DBValueToCLRConverter.ToInt(dr["FileSize"]);
                        error = DBValueToCLRConverter.ToString(dr["Error"]);
                        //if last received data was processed then only move forward to receive
                        if (!_peerManager.IsLastReceivedDataProcessed(senderCUID))
                        {
                            _logger.Log($"Cannot receive data from {senderName}. Last sent data is not processed yet.");
                            continue;
                        }

                        //Check the CP if it is valid or duplicate ...
                        //Receiving and sending site 's CP should be same.
                        //Resend status = 40
                        int cpinformationStatus = System.String.Compare(_peerManager.BasePeer.CP, cp, true, System.Globalization.CultureInfo.InvariantCulture);
                        if (cpinformationStatus > 0)
                        {
                            _logger.Log($"Sender CP is lower than receiver CP. Receiving not possible. Resend required.");

                            _DAL.UpdateResendStatus_Web(webDxID, dxSendID, dxReceiveID, DXStatus.RESEND, error);

                            _logger.Log($"Web status updated for resending.");

                            continue;
                        }
                        // A sender CP ahead of the local one is skipped without touching the web
                        // row.
                        if (cpinformationStatus < 0)
                        {
                            _logger.Log($"Sender CP is greater than receiver CP. Receiving not possible.");
                            continue;
                        }

                        // Only failures while generating the id or inserting are caught, after
                        // which the loop moves on to the next row. Errors earlier in the row, such
                        // as from GetPeer or the resend update, end the whole Receive.
                        try
                        {
                            _logger.Log($"Receiver: Generating ID for DXReceive...");
                            // The web row's DXReceiveId serves only the resend update. It is
                            // cleared here so that, if GetNextDXReceiveID throws, the error log
                            // reports 0 rather than that value.
                            dxReceiveID = 0;
                            dxReceiveID = GetNextDXReceiveID();
                            _logger.Log($"Receiver: Inserting data from web into local (WebDxID = {webDxID}, DXReceiveID = {dxReceiveID}).");
                            _DAL.InsertDXReceive(dxReceiveID, webDxID, dxSendID, cp, currentSession.SessionID, senderCUID,dxEvents);
                            ReceiveCount++;
                        }
                        catch (Exception receiveException)
                        {
                            _logger.Log($"Receiver: Receiving data from web (DXReceiveId = {dxReceiveID}) is unsuccessful for sender {senderName}...");
                            _logger.LogError(receiveException);                          
                        }
                    }
                    finally
                    {
                        _logger.IndentLevel--;
                    }
                }
                _logger.Log($"Receiver: Data receiving completed.");
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// The next id is one past the current MAX(ID) in DXRECEIVE, so 41 gives 42; an empty
        /// result set gives 1. The id is read here and used by a separate insert in Receive.
        /// </summary>
        public int GetNextDXReceiveID()
        {
            int maxId;       
            DataSet ds = _DAL.GetData("Select MAX(ID) as DXReceiveID from DXRECEIVE");
            if (ds.Tables[0].Rows.Count == 0)
            {
                maxId = 1;
            }
            else
            {
                maxId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["DXReceiveID"]);
                maxId++;
            }
            return maxId;
        }
    }
}
