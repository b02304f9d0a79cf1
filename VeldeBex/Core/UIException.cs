using System;

namespace VeldeBex.Core
{
    /// <summary>
    /// A failure in the user interface layer (e.g. a view's model could not be obtained).
    /// </summary>
    [Serializable]
    public class UIException : Exception
    {
        public UIException(string message) : base(message) { }
    }
}
