/*
 * Exception for delivery slip errors whose text is kept in its own field and read back through
 * MessageText.
 */
using System;

namespace IXLEDEX.POS.Invoice.Business
{
    public class InvalidDeliverySlipException:Exception
    {
        string _message;
        public InvalidDeliverySlipException(string message)
        {
            _message = message;
        }

        public string MessageText
        {
            get  { return _message; }
        }
    }
}
