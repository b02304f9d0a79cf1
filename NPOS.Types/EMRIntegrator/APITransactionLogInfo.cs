using System;

namespace NPOS.Types.EMRIntegrator
{
    /// <summary>
    /// One call to the loyalty (EMR) web API as it is logged: what was asked, when, and what came
    /// back.
    /// </summary>
    public class APITransactionLogInfo
    {
        public string APIName { get; set; }

        public int TerminalID { get; set; }

        public string RequestBy { get; set; }

        public string TransactionType { get; set; }

        public string TransactionGUID { get; set; }

        public string APIRequest { get; set; }

        public DateTime RequestTime { get; set; }

        public string APIResponse { get; set; }

        public DateTime? APIResponseTime { get; set; }

        public string APIReferenceNo { get; set; }
    }
}
