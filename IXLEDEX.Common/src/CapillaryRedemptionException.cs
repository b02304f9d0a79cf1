/*
 * Exception type for the Capillary redemption process, carrying a message and optionally the
 * exception that caused it, with nothing added to System.Exception.
 */
using System;

namespace IXLEDEX.Common
{
    /// <summary>
    /// Exception for Capillary redemption process.
    /// </summary>
    public class CapillaryRedemptionException : System.Exception
    {
        public CapillaryRedemptionException(string message)
              : base(message)
        {
        }

        public CapillaryRedemptionException(string message, System.Exception inner)
             : base(message, inner)
        {

        }
    }
}
