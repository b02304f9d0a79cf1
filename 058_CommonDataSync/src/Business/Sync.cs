using System;
using System.Collections.Generic;
using System.IO;
using Common.Types.DataSync;
using Common.DataSync.Infrastructure;
using Microsoft.Practices.Unity;

namespace Common.DataSync.Business
{
    /// <summary>
    /// The first synchronization of a new store with its parent (step 3 of Setup): one manual data
    /// exchange session that receives what the parent has uploaded for this store, processes it and
    /// brings the statuses of both sides up to date, so that a package is applied once. Progress is reported through SyncStatusUpdated; a failure is thrown to the caller.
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
            // The session's log row names the file its lines go to (the dashboard's Show logs reads it).
            FlatFileLogger logger = (FlatFileLogger)VeldeBex.Unity.Instance.Resolve<ILogger>();
            SessionManager.UpdateLogFile(Path.Combine(logger.LogFilePath, logger.LogFileName + ".log"), session.SessionID);
            OnSyncStatusUpdated(string.Format("Data exchange session {0} started.", session.SessionID));
            try
            {
                session.InitializeSession();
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
                OnSyncStatusUpdated(string.Format("Data exchange session {0} closed.", session.SessionID));
            }
        }

        private void OnSyncStatusUpdated(string status)
        {
            EventHandler<SyncStatusUpdatedEventArgs> handler = SyncStatusUpdated;
            if (handler != null)
                handler(this, new SyncStatusUpdatedEventArgs(status));
        }
    }
}
