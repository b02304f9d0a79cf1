using System;

namespace VeldeBex.DataAccess
{
    /// <summary>
    /// Exception type thrown by the data access classes, normally wrapping the provider exception
    /// as the inner exception.
    /// </summary>
    public class DALException : Exception
    {
        public DALException() { }
        public DALException(string message) : base(message) { }
        public DALException(string message, Exception inner) : base(message, inner) { }
    }
}
