using System;
using System.Runtime.Serialization;

namespace VeldeBex.Core
{
    /// <summary>
    /// A business rule or business layer failure; its message is meant for the user.
    /// </summary>
    [Serializable]
    public class BLLException : Exception
    {
        public BLLException() { }
        public BLLException(string message) : base(message) { }
        public BLLException(string message, Exception inner) : base(message, inner) { }
        public BLLException(string message, InformationType informationType) : base(message) { InformationType = informationType; }

        /// <summary>
        /// How the message is shown to the user (warning, error, information).
        /// </summary>
        public InformationType InformationType { get; private set; }
        protected BLLException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
