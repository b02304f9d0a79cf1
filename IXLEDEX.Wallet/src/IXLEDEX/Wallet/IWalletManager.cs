using System.Collections.Generic;

namespace IXLEDEX.Wallet
{
    public interface IWalletManager
    {
        /// <summary>
        /// Success is reported through isPaymentSuccessful, with returnMessage carrying the status
        /// text and debitResponse the reply fields.
        /// </summary>
        void WithdrawMoney(string mobileNumber, decimal amount, string GUID, string mopShortCode, out string returnMessage, out Dictionary<string, string> debitResponse, out bool isPaymentSuccessful);
        /// <summary>
        /// The same withdrawal for the customer with the GUID (empty when the customer is not
        /// debited by GUID).
        /// </summary>
        void WithdrawMoney(string mobileNumber, decimal amount, string mopShortCode, string GUID, string customerGUID, out string returnMessage, out Dictionary<string, string> debitResponse, out bool isPaymentSuccessful);
        /// <summary>
        /// withdrawRefNumber ties the refund to an earlier withdrawal.
        /// </summary>
        void RefundMoney(string mobileNumber, decimal amount, string GUID, string withdrawRefNumber, string mopShortCode, out string returnMessage, out string refundRefId, out bool isSuccessful);
    }
}
