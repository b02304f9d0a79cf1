/*
 * Exception the data-access classes throw when a command cannot be built or run, carrying the
 * provider's exception as its inner exception when there is one.
 */
using System;
using System.Runtime.Serialization;

namespace VeldeBex.Core
{
    [Serializable]
    public class DALException : Exception
    {
        public DALException() { }
        public DALException(string message) : base(message) { }
        public DALException(string message, Exception inner) : base(message, inner) { }
        protected DALException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
