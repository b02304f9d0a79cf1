/*
 * Exception signalling an expired card, carrying a message and optionally an inner cause, with no
 * members beyond System.Exception.
 */
using System;

namespace IXLEDEX.Common
{
    /// <summary>
    /// Exception for card expired
    /// </summary>
    public class CardExpiredException : System.Exception
    {
        public CardExpiredException(string message)
              : base(message)
        {
        }

        public CardExpiredException(string message, System.Exception inner)
             : base(message, inner)
        {

        }
    }
}
