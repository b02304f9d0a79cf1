/*
 * Collects outgoing data-exchange events for one receiving peer and publishes them as a single
 * zipped batch. Callers Enqueue events, call Publish once with the session and a tracking id, then
 * call FlushQueue before reusing the instance. Publish rebuilds the temp Send folder and writes
 * each event's files into a folder named after the receiver's CUID. It zips that folder and stores
 * the bytes either as a new DXSend row or as an update to the receiver's last row when that row is
 * marked for resend. It then stamps every event with the resulting DXSendInfo, trims old send
 * records and passes each event to an optional published-event handler.
 */
using Common.Types.DataSync;
using VeldeBex;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Microsoft.Practices.Unity;
using static VeldeBex.Unity;

namespace Common.DataSync.Business
{
    public class QueuedPublisher : IQueuedPublisher
    {
        /// <summary>
        /// Number of send records PurgeDXSendRecords is asked to keep for the sender and receiver
        /// CUIDs passed to it; the purge runs after every Publish.
        /// </summary>
        const int DX_SEND_FILES_TO_KEEP = 100;

        /// <summary>
        /// Incremented by Enqueue and never lowered; FlushQueue leaves it untouched, so it counts
        /// every event enqueued over the instance's lifetime.
        /// </summary>
        private int _queueCount;
        private IDataSyncDataAccess _DAL;
        /// <summary>
        /// Set from the receiver of the most recently enqueued event, and Publish sends the whole
        /// queue to this one peer. Publish and IsResendingRequired therefore need at least one
        /// prior Enqueue.
        /// </summary>
        private IPeer _destinationPeer;
        private ILogger _logger;
        private IPeerManager _peerManager;
        private List<IDataExchangeEvent> _eventList; //hold events to publish
        /// <summary>
        /// Not reset between Publish calls; FlushQueue clears it before the instance is reused
        /// for a new batch.
        /// </summary>
        private List<string> _distinctEventList = new List<string>();
        /// <summary>
        /// Comma-joined copy of the distinct event names, stored with the DXSend row; only
        /// FlushQueue sets it back to empty.
        /// </summary>
        private string _distinctEventString = "";

        public QueuedPublisher()
        {
            _DAL = Instance.Resolve<IDataSyncDataAccess>();
            _logger = Instance.Resolve<ILogger>();
            _eventList = new List<IDataExchangeEvent>();
            _distinctEventList = new List<string>();
            _distinctEventString = "";
            _peerManager = Instance.Resolve<IPeerManager>();
        }

        public int QueueCount
        {
            get
            {
                return _queueCount;
            }
            private set
            {
                _queueCount = value;
            }
        }

        //to queue events or simply track
        public void Enqueue(IDataExchangeEvent dxEvent)
        {
            _queueCount++;
            _eventList.Add(dxEvent);
            _destinationPeer = dxEvent.Receiver;
         }

        //Publish function is used to create folder structure , delete old files from outgoing folder
        // to create dx XML files & pack them in zip
        //and to save data for sending in DataExchange,& DataExchangeEvent table
        public void Publish(ISession currentSession, int maxEventTrackId)
        {
            int dataExchangeId = 0;

            try
            {
                // Raised here and lowered in the outer finally, so the log indent is restored even
                // when a file or database step throws. Only purge failures are caught in this
                // method; everything else reaches the caller.
                _logger.IndentLevel++;

                //Check the <baseFolder>\Send exists or not
                string baseSendFolderPath = Path.Combine(VeldeBex.AppContext.ApplicationTempPath, "DataExchange", "Send");

                DirectoryInfo baseSendFolder = new DirectoryInfo(baseSendFolderPath);

                //if base folder does not exist, create it
                if (!baseSendFolder.Exists)
                {
                    _logger.Log($"QueuedPublisher: Creating 'Send' folder {baseSendFolderPath}...");
                    baseSendFolder.Create();
                }

                // Everything under Send is removed, not just this receiver's folder and zip, so
                // the folder only holds the batch being built now.
                if (baseSendFolder.GetDirectories().Length > 0)
                {
                    //Delete Folder exists in baseFolder
                    _logger.Log($"QueuedPublisher: Cleaning up folders under {baseSendFolderPath}...");
                    foreach (DirectoryInfo exFolder in baseSendFolder.GetDirectories())
                    {
                        exFolder.Delete(true);
                    }
                }

                if (baseSendFolder.GetFiles().Length > 0)
                {
                    //Delete Zip files in baseFolder
                    _logger.Log($"QueuedPublisher: Cleaning up zip files in {baseSendFolderPath}...");
                    foreach (FileInfo exZip in baseSendFolder.GetFiles())
                    {
                        System.IO.File.Delete(exZip.FullName);
                    }
                }

                //Create Destination folder
                string destFolder = Path.Combine(baseSendFolderPath, _destinationPeer.PeerCUID);
                _logger.Log($"QueuedPublisher: Creating folder to store XML files at {destFolder}");
                Directory.CreateDirectory(destFolder);


                //Write events to folder
                _logger.Log($"QueuedPublisher: Writing XML files ({_eventList.Count} in total)...");
                // to store distinct eventNames
                foreach (var item in _eventList)
                {
                    item.Write(destFolder);
                    // Keeps first-seen order: events named A, B, A give the list [A, B] and the
                    // stored string "A,B". An empty queue leaves the previous string in place.
                    if (!_distinctEventList.Contains(item.EventName))
                        _distinctEventList.Add(item.EventName);
                }

                //create string to store in db
                if (_distinctEventList.Count > 0)
                    _distinctEventString = string.Join(",", _distinctEventList);
              
                //Generate the ZipFile
                string zipPath = Path.Combine(baseSendFolderPath, _destinationPeer.PeerCUID + ".zip");
                _logger.Log($"QueuedPublisher: Creating ZIP file {zipPath}...");
                // The zip is written beside the folder it packs, as <receiver CUID>.zip, and its
                // bytes are what gets stored in the database.
                Utilities.Zip(destFolder,zipPath);

                //Load the Zip as binary stream
                _logger.Log($"QueuedPublisher: Reading ZIP file {zipPath} as binary stream...");
                byte[] zipInBinary = Utilities.ReadAsBinary(zipPath);

                //Check if we are resend case or not 
                //If resend case do not insert into dxsend tbl just update .
                //other case invoke insertDxsend()
                bool isResendCase = false;
                // Only the most recent send to this receiver is checked. If its Status equals
                // DXStatus.RESEND, that row's DXSendId is reused and the row is updated with the
                // new zip, events and tracking id; otherwise a new row is inserted.
                DataSet dsLatestSendInfo = _DAL.GetLastSendInfo_Local(_destinationPeer.PeerCUID);
                if (dsLatestSendInfo.Tables[0].Rows.Count > 0)
                {
                    int status = DBValueToCLRConverter.ToInt(dsLatestSendInfo.Tables[0].Rows[0]["Status"]);
                    if (status == DXStatus.RESEND)
                    {
                        isResendCase = true;
                        dataExchangeId = DBValueToCLRConverter.ToInt(dsLatestSendInfo.Tables[0].Rows[0]["DXSendId"]);
                    }
                }

                if (!isResendCase)
                {
                    //Send to local data base 
                    _logger.Log($"QueuedPublisher: Inserting data into local DxSend");

                    // InsertDXSend returns the id of the new row, which is then logged and
                    // attached to the events below.
                    dataExchangeId = _DAL.InsertDXSend(currentSession.SessionID, _destinationPeer.PeerCUID, 
                        _peerManager.BasePeer.CP, zipInBinary, _eventList, maxEventTrackId,_distinctEventString);
                }
                else
                {
                    _logger.Log($"QueuedPublisher: updating data into local DxSend");
                    _DAL.UpdateDXSend(dataExchangeId, _destinationPeer.PeerCUID, 0, currentSession.SessionID,
                        _peerManager.BasePeer.CP, zipInBinary, _eventList, maxEventTrackId, _distinctEventString);

                }

                _logger.Log($"QueuedPublisher: Data published in DXSend, DXSendId = {dataExchangeId}. " +
                                        String.Format("Assigning publishing information to events...).", dataExchangeId));
                // Looked up once and shared by every queued event, so the handlers invoked below
                // already see the send each event belongs to.
                DXSendInfo dxSendInfo = DXSendInfo.GetDxSendInfo(dataExchangeId);

                //Assign the dataExchangeId to _eventList elements
                foreach (var item in _eventList)
                {
                    item.DXSendInfo = dxSendInfo;
                }

                _logger.Log($"QueuedPublisher: Data published to local db successfully for {_destinationPeer.PeerName}.");

                //Purge send records for the destination
                try
                {
                    _logger.Log($"Purging sent records more than {DX_SEND_FILES_TO_KEEP}...");
                    // A failure here is logged and swallowed; the batch is already stored, so
                    // Publish carries on to the handlers.
                    _DAL.PurgeDXSendRecords(DX_SEND_FILES_TO_KEEP, _peerManager.BasePeer.PeerCUID, _destinationPeer.PeerCUID);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex);
                    _logger.Log("ERROR. COULD NOT PURGE RECORDS. PLEASE CONTACT SUPPORT.");
                }

                #region EVENT PUBLISHED

                _logger.Log($"Checking and invoking EVENT PUBLISHED event handler...");

                try
                {
                    _logger.IndentLevel++;

                    foreach (IDataExchangeEvent item in _eventList)
                    {
                        // Registration is checked for each event. With no handler registered, the
                        // message is logged once per event and nothing is invoked; with one
                        // registered, it is resolved and called for each event in queue order.
                        if (!Instance.IsRegistered<IDXEventPublishedHandler>())
                        {
                            _logger.Log($"No EVENT PUBLISHED event handler is registered...");
                            continue;
                        }

                        _logger.Log($"Getting event handler for {item.EventName}...");

                        IDXEventPublishedHandler eventPublishedHandler = Instance.Resolve<IDXEventPublishedHandler>();

                        _logger.Log($"Invoking EVENT PUBLISHED handler for {item.EventName}...");

                        eventPublishedHandler.Handle(item);

                        _logger.Log($"EVENT PUBLISHED handling for {item.EventName} completed.");
                    }
                }
                finally
                {
                    _logger.IndentLevel--;
                }

                _logger.Log( $"EVENT PUBLISHED event handling completed.");

                #endregion EVENT PUBLISHED
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Returns the field itself, so changes made by the caller affect what Publish writes and
        /// what FlushQueue clears.
        /// </summary>
        public List<IDataExchangeEvent> GetQueue()
        {
            return this._eventList;
        }

        /// <summary>
        /// Maps each queued event's EventId to its name; Dictionary.Add throws ArgumentException if
        /// two queued events share an EventId.
        /// </summary>
        private Dictionary<int, string> GetEventsToArchieve()
        {
            Dictionary<int, string> eventList = new Dictionary<int, string>();
            foreach (IDataExchangeEvent dxEvent in GetQueue())
            {
                eventList.Add(dxEvent.EventId, dxEvent.EventName);
            }
            return eventList;
        }

        /// <summary>
        /// True when the latest send record for the current destination peer has Status
        /// DXStatus.RESEND.
        /// </summary>
        private bool IsResendingRequired(string receiverCUID)
        {
            bool isResendingRequired = false;
            DataSet dsLatestSendInfo = _DAL.GetLastSendInfo_Local(_destinationPeer.PeerCUID);
            if (dsLatestSendInfo.Tables[0].Rows.Count > 0)
            {
                int status = DBValueToCLRConverter.ToInt(dsLatestSendInfo.Tables[0].Rows[0]["Status"]);
                if (status == DXStatus.RESEND)
                    isResendingRequired = true;
            }
            return isResendingRequired;
        }

        /// <summary>
        /// Empties the queue and the distinct-name state so the next batch starts fresh. QueueCount
        /// and the destination peer keep their values until the next Enqueue.
        /// </summary>
        public void FlushQueue()
        {
            _eventList.Clear();
            _distinctEventList.Clear();
            _distinctEventString = "";
        }
    }
}
