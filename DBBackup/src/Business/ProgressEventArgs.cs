using System;

namespace DBBackup.Business
{

    /// <summary>
    /// Carries information about the progress of the backup
    /// Set the PercentComplete property to the percentage completion.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Create the ProgressEventArgs
        /// </summary>
        public ProgressEventArgs(int percent, System.Data.SqlClient.SqlError err)
        {
            // Stored as given with no range check, so callers must keep the value in the 0 to 100
            // range themselves.
            this.percentComplete = percent;
            // May be null when the report carries only progress and the server sent no error.
            this.error = err;
        }
        private int percentComplete;

        /// <summary>
        /// Set PercentComplete to the value of percentage completion
        /// </summary>
        public int PercentComplete
        {
            get { return percentComplete; }
            set { percentComplete = value; }
        }
        private System.Data.SqlClient.SqlError error;

        /// <summary>
        /// The server error for this report, or null when there is none.
        /// </summary>
        public System.Data.SqlClient.SqlError Error
        {
            get { return error; }
            set { error = value; }
        }

    }
}
