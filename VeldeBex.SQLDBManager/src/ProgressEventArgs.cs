/*
 * Carries one progress notification from a backup or restore, namely the percent done and the SQL
 * error reported with it, as copied from SMO's PercentCompleteEventArgs by both managers.
 */
using System;

namespace VeldeBex.SQLDBManager
{
    public class ProgressEventArgs : EventArgs
    {
        private int percentComplete;
        private System.Data.SqlClient.SqlError error;
        
        public ProgressEventArgs(int percent, System.Data.SqlClient.SqlError err)
        {
            percentComplete = percent;
            error = err;
        }

        public int PercentComplete
        {
            get { return percentComplete; }
            set { percentComplete = value; }
        }

        public System.Data.SqlClient.SqlError Error
        {
            get { return error; }
            set { error = value; }
        }
    }
}
