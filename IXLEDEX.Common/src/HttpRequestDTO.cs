/*
 * Data shapes for API settings and for the JSON bodies the data-sync service returns, with
 * lower-case property names that follow the reply's keys. APIResponse carries reconcile data in
 * result, while APIFailedResponse carries an Error that may hold an InnerError.
 */
using System;

namespace IXLEDEX.Common
{
    public class APIConfigData
    {

        public string APIKey { get; set; }
        public string HOBaseURL { get; set; }
        public DateTime EffectiveFrom { get; set; }
    }

    public class Error
    {
        public string code { get; set; }
        public string message { get; set; }
        public string target { get; set; }
        /// <summary>
        /// detail, result, dataversion and error are typed as object here, so their content stays
        /// untyped and the caller must cast it or re-read it.
        /// </summary>
        public object detail { get; set; }
        public InnerError innerError { get; set; }
    }

    public class InnerError
    {
        public string code { get; set; }
        public object error { get; set; }
    }

    public class APIFailedResponse
    { 
        public int status { get; set; }
        public DateTime timestamp { get; set; }
        public string message { get; set; }
        public object result { get; set; }
        public object dataversion { get; set; }
        public Error error { get; set; }
        public bool success { get; set; }

    }

    public class Result
    {
        public HOToPOSReconcileData hOToPOSReconcileData { get; set; }
    }

    public class APIResponse
    {
        public int status { get; set; }
        public DateTime timestamp { get; set; }
        public string message { get; set; }
        public HOToPOSReconcileData result { get; set; }
        public object  dataversion { get; set; }
        public object error { get; set; }
        public bool success { get; set; }
    }

    /// <summary>
    /// Holds the last ids and statuses on the send side and the receive side. Both ids start at 0
    /// until a value is assigned.
    /// </summary>
    public class HOToPOSReconcileData
    {
        public long LastDxsend2Id { get; set; } = 0;
        public int LastDxSend2Status { get; set; }
        public int LastDxReceive2Status { get; set; }
        public long LastDxReceive2Id { get; set; } = 0;

    }

}
