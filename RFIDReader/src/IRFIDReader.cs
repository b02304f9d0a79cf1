using System;
using System.Linq;
using System.IO.Ports;

namespace RFIDReader
{
    /// <summary>
    /// Interface for RFID reader, which reports a card read event and CardRead event argument singleton actually holds a card ID.
    /// The upper application should start the reader and read the card ID.
    /// </summary>
    public interface IRFIDReader
    {
        /// <summary>
        /// Raised when a poll throws; scanning continues after it.
        /// </summary>
        event EventHandler<CardReadErrorEventArgs> CardReadError;

        /// <summary>
        /// Raised only for a non-empty card ID, on whatever thread polls the reader.
        /// </summary>
        event EventHandler<CardReadEventArgs> CardRead;

        /// <summary>
        /// Time interval in ms during which the RFIDReader should scan for RFID cards
        /// </summary>
        int CardScanInterval { get; set; }

        /// <summary>
        /// COM port to communicate with the RFID reader - Here, just mentioning the name of the port like COM1.
        /// </summary>
        string Port { get; set; }

        /// <summary>
        /// Baud rate for the COM port connected to the RFID card reader
        /// </summary>
        int BaudRate { get; set; }

        /// <summary>
        /// Parity of the COM port connected to the RFID card reader
        /// </summary>
        Parity Parity { get; set; }

        /// <summary>
        /// Number of data bits of the COM port connected to the RFID card reader
        /// </summary>
        int DataBits { get; set; }

        /// <summary>
        /// Stop bits of the COM port connected to the RFID card reader
        /// </summary>
        StopBits StopBits { get; set; }

        /// <summary>
        /// Read timeout for the COM port connected to the RFID card reader
        /// </summary>
        int ReadTimeout { get; set; }

        /// <summary>
        /// Number of received bytes threshold required to trigger an event from the COM port connected to the RFID card reader
        /// </summary>
        int ReceivedBytesThresHold { get; set; }

        /// <summary>
        /// DTR control on the COM port connected to the RFID card reader
        /// </summary>
        bool DtrEnable { get; set; }

        /// <summary>
        /// RTS control on the COM port connected to the RFID card reader
        /// </summary>
        bool RtsEnable { get; set; }

        /// <summary>
        /// Opens the COM port and starts reading the RFID card
        /// </summary>
        void StartReading();
        /// <summary>
        /// Closes the COM port which controls the RFID card reader
        /// </summary>
        void StopReading();
    }
}
