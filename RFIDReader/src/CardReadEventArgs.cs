/*
 * Carries one scanned card ID to CardRead subscribers; outside code can read it but not change it.
 */
using System;

namespace RFIDReader
{
    public class CardReadEventArgs : EventArgs
    {
        private string _cardID;

        public CardReadEventArgs(string cardID)
        {
            _cardID = cardID;
        }

        public string CardID
        {
            get { return _cardID; }
            private set { _cardID = value; }
        }
    }
}
