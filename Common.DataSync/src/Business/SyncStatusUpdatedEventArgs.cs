/*
 * Event arguments that carry one sync status string, set at construction and exposed read-only.
 */
using System;

namespace Common.DataSync.Business
{
    public class SyncStatusUpdatedEventArgs : EventArgs
    {
        private string _status;

        public SyncStatusUpdatedEventArgs(string status)
        {
            _status = status;
        }

        public string Status
        {
            get { return _status; }
        }
    }
}
