using System;

namespace NPOS.Types.Customer
{
    /// <summary>
    /// Raised when a loyalty customer has been downloaded from the web database into this store.
    /// </summary>
    public delegate void LoyaltyCustomerDownloadedEventHandler(object sender, LoyaltyCustomerDownloadedEventArgs e);

    /// <summary>
    /// The id of the downloaded customer.
    /// </summary>
    public class LoyaltyCustomerDownloadedEventArgs : EventArgs
    {
        public LoyaltyCustomerDownloadedEventArgs(string customerId)
        {
            CustomerId = customerId;
        }

        public string CustomerId { get; private set; }
    }
}
