/*
 * Carries an error message and its matching stack trace text from the reader to CardReadError
 * subscribers; both are plain settable strings, stored exactly as passed.
 */
using System;

namespace RFIDReader
{
    public class CardReadErrorEventArgs : EventArgs
    {
        private string _errorText;
        private string _stackTrace;

        public CardReadErrorEventArgs(string errorText, string callStack)
        {
            _errorText = errorText;
            _stackTrace = callStack;
        }

        public string StackTrace
        {
            get { return _stackTrace; }
            set { _stackTrace = value; }
        }

        public string ErrorText
        {
            get { return _errorText; }
            set { _errorText = value; }
        }
    }
}
