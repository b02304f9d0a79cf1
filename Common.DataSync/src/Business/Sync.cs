using System;
using System.Collections.Generic;
using System.IO;
using Common.Types.DataSync;
using Common.DataSync.Infrastructure;
using Microsoft.Practices.Unity;

namespace Common.DataSync.Business
{
    /// <summary>
    /// A manual data exchange session of the store with its parent (Synchronize Now, and step 3 of
    /// Setup, the first synchronization): it sends the store's events not yet sent, receives what
    /// the parent has uploaded for this store, processes it and brings the statuses of both sides up
    /// to date, so that a package is sent and applied once. Progress is reported through
    /// SyncStatusUpdated; a failure is thrown to the caller.
    /// </summary>
    public class Sync
    {
        private readonly List<string> _noSyncTables;

        public event EventHandler<SyncStatusUpdatedEventArgs> SyncStatusUpdated;

        /// <param name="noSyncTables">Tables the caller leaves out of the synchronization.</param>
        public Sync(List<string> noSyncTables)
        {
            _noSyncTables = noSyncTables ?? new List<string>();
        }

        public void Execute(object state)
        {
            if (_noSyncTables.Count > 0)
                OnSyncStatusUpdated("Tables left out: " + string.Join(", ", _noSyncTables));

            Session session = (Session)SessionManager.CreateSession(RunMode.Manual);
            FlatFileLogger logger = (FlatFileLogger)VeldeBex.Unity.Instance.Resolve<ILogger>();
            OnSyncStatusUpdated(string.Format("Data exchange session {0} started.", session.SessionID));
            try
            {
                session.InitializeSession();
                OnSyncStatusUpdated("Sending data to the parent...");
                Transmit(session);
                OnSyncStatusUpdated("Receiving data from the parent...");
                new Receiver().Receive(session, null, false);
                OnSyncStatusUpdated("Processing the received data...");
                new ReceivedDataProcessor().Process(session);
                OnSyncStatusUpdated("Updating the data exchange status...");
                new StatusSynchronizer().Sync(session);
            }
            finally
            {
                session.CloseSession();
                logger.FlushToFile();
                // The session's log row names the file its lines went to (the dashboard's Show logs
                // reads it), as the session leaves it: a logged error renames it ..._Error.log.
                SessionManager.UpdateLogFile(Path.Combine(logger.LogFilePath, logger.LogFileName + ".log"), session.SessionID);
                OnSyncStatusUpdated(string.Format("Data exchange session {0} closed.", session.SessionID));
            }
        }

        /// <summary>
        /// Gathers the events not yet sent into one package for the parent, kept as a local send,
        /// then uploads the sends not yet uploaded to the web database.
        /// </summary>
        private static void Transmit(Session session)
        {
            PeerManagerNPOS peerManager = new PeerManagerNPOS();
            foreach (IPeer peer in peerManager.GetPeers())
            {
                if (peer == null)
                    continue;
                int maxEventTrackId;
                List<IDataExchangeEvent> events = new UnpublishedEventsNPOS().Retrieve(session, peer, out maxEventTrackId,
                    peerManager.GetLastSendDataStatus(peer.PeerCUID));
                if (events.Count == 0)
                    continue;
                QueuedPublisher publisher = new QueuedPublisher();
                events.ForEach(publisher.Enqueue);
                publisher.Publish(session, maxEventTrackId);
            }
            new Transmitter().Transmit(session);
        }

        private void OnSyncStatusUpdated(string status)
        {
            EventHandler<SyncStatusUpdatedEventArgs> handler = SyncStatusUpdated;
            if (handler != null)
                handler(this, new SyncStatusUpdatedEventArgs(status));
        }
    }
}
