/*
 * Carries the id and mobile number of a downloaded customer to event handlers; both values are set
 * once in the constructor and are exposed only through read-only properties.
 */
using System;

namespace IXLEDEX.POS.Invoice.Business
{
    public class CustomerDownloadedEventArgs : EventArgs
    {
        private string _customerId;
        private string _mobile;

        public CustomerDownloadedEventArgs(string customerId,string mobile)
        {
            this._customerId = customerId;
            this._mobile = mobile;
        }

        public string CustomerId
        {
            get
            {
                return _customerId;
            }
        }

        public string Mobile
        {
            get
            {
                return _mobile;
            }
        }
    }
}
