/*
 * Plain data classes for API replies: a successful reply carries reconcile data in result, while a
 * failed reply leaves result untyped and puts its details in error. Both share the status,
 * timestamp, message, dataversion and success fields.
 */
using System;

namespace DBRestore
{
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
        /// <summary>
        /// Typed as the reconcile data itself, not through the Result wrapper.
        /// </summary>
        public HOToPOSReconcileData result { get; set; }
        public object dataversion { get; set; }
        public object error { get; set; }
        public bool success { get; set; }
    }
}
