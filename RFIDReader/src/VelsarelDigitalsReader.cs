/*
 * Polls a serial RFID reader for card IDs. StartReading copies the settings into the SerialPort,
 * opens it, checks the reset reply and starts a timer; each tick sends the read command, raises
 * CardRead when an ID comes back and CardReadError when the exchange throws. The timer stops
 * itself for the length of each tick and restarts only while reading is on, with _timerLock
 * keeping that check in step with StopReading. Events are raised on the timer's thread-pool
 * thread, not a UI thread.
 */
using System;
using System.Text;
using System.IO.Ports;
using System.Timers;
using System.Threading;

namespace RFIDReader
{
    public class VelsarelDigitalsReader : IRFIDReader
    {
        public event EventHandler<CardReadEventArgs> CardRead;
        private void OnCardRead(CardReadEventArgs eventArgs)
        {
            if (CardRead != null)
            {
                CardRead(this, eventArgs);
            }
        }

        public event EventHandler<CardReadErrorEventArgs> CardReadError;
        private void OnCardReadError(CardReadErrorEventArgs eventArgs)
        {
            if (CardReadError != null)
            {
                CardReadError(this, eventArgs);
            }
        }

        private const string CMD_READ_CARDID = "R100000";
        private const string CMD_RESET_READER = "t";

        private System.Timers.Timer _cardScanTimer;
        private SerialPort _serialPort;
        /// <summary>
        /// Guards _reading together with starting or stopping the timer, so a tick that ends after
        /// StopReading cannot restart polling.
        /// </summary>
        private readonly object _timerLock = new object();
        private bool _reading;

        public VelsarelDigitalsReader()
        {
            CardScanInterval = 500; //Scan every 0.5s
            Port = "";
            BaudRate = 115200;
            Parity = Parity.None;
            DataBits = 8;
            StopBits = StopBits.One;
            ReadTimeout = 1000; //Read command timeout - 1s
            ReceivedBytesThresHold = 1;
            DtrEnable = true;
            RtsEnable = true;

            _cardScanTimer = new System.Timers.Timer();
            // The interval is copied once here, so setting CardScanInterval later does not change
            // the polling rate.
            _cardScanTimer.Interval = CardScanInterval;
            _cardScanTimer.Elapsed += new System.Timers.ElapsedEventHandler(_cardScanTimer_Elapsed);

            _serialPort = new System.IO.Ports.SerialPort();
        }

        public int CardScanInterval { get; set; }

        public string Port { get; set; }

        public int BaudRate { get; set; }

        public Parity Parity { get; set; }

        public int DataBits { get; set; }

        public StopBits StopBits { get; set; }

        public int ReadTimeout { get; set; }

        public int ReceivedBytesThresHold { get; set; }

        public bool DtrEnable { get; set; }

        public bool RtsEnable { get; set; }

        public void StartReading()
        {
            _serialPort.PortName = Port;
            _serialPort.BaudRate = BaudRate;
            _serialPort.Parity = Parity;
            _serialPort.DataBits = DataBits;
            _serialPort.StopBits = StopBits;
            _serialPort.ReadTimeout = ReadTimeout;
            try { _serialPort.ReceivedBytesThreshold = ReceivedBytesThresHold; } catch (NotImplementedException) { } // Mono's SerialPort has no setter
            _serialPort.DtrEnable = DtrEnable;
            _serialPort.RtsEnable = RtsEnable;
            _serialPort.Open();

            if (!_serialPort.IsOpen)
                throw new Exception(string.Format("Could not open port {0}.", Port));

            string response = SendCommand(CMD_RESET_READER);

            // The reader must answer the reset with exactly "0" after trimming, or StartReading
            // throws and polling never starts.
            if (response != "0")
                throw new Exception(string.Format("The RFID reader is having some problem. Reset ('t') command not working."));

            lock (_timerLock)
            {
                _reading = true;
                _cardScanTimer.Start();
            }
        }

        public void StopReading()
        {
            lock (_timerLock)
            {
                _reading = false;
                _cardScanTimer.Stop();
            }
            _serialPort.Close();
        }

        void _cardScanTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopping first keeps ticks from overlapping while a slow exchange or a subscriber's
            // handler runs.
            _cardScanTimer.Stop();
            try
            {
                string cardID = SendCommand(CMD_READ_CARDID);
                // An empty result means no card was present, so no event is raised.
                if (!string.IsNullOrEmpty(cardID))
                {
                    OnCardRead(new CardReadEventArgs(cardID));
                }
            }
            catch (Exception ex)
            {
                // Timeouts and port errors from SendCommand, and exceptions thrown by CardRead
                // subscribers, all end up here.
                OnCardReadError(new CardReadErrorEventArgs(ex.Message, ex.StackTrace));
            }

            lock (_timerLock)
            {
                if (_reading)
                    _cardScanTimer.Start();
            }
        }

        private string SendCommand(string command)
        {
            // Both commands clear the buffers, send the command with a carriage return and wait
            // 150 ms for the reply; any other command string throws.
            if (command == CMD_RESET_READER) //Reset command
            {
                _serialPort.DiscardInBuffer();
                _serialPort.DiscardOutBuffer();
                _serialPort.Write(command + "\r");
                Thread.Sleep(150);
                String responseText = _serialPort.ReadExisting();
                responseText = responseText.Trim();
                return responseText;
            }
            else if (command == CMD_READ_CARDID) //Read RFID command
            {
                _serialPort.DiscardInBuffer();
                _serialPort.DiscardOutBuffer();
                _serialPort.Write(command + "\r");
                Thread.Sleep(150);
                byte[] buffer = new byte[5];
                // Reads up to five bytes, and positions not filled stay zero; if nothing arrives
                // within ReadTimeout ms the read throws.
                _serialPort.Read(buffer, 0, 5);

                // NULs are removed before the check, so a lone "1" reply still matches when fewer
                // than five bytes arrived.
                string response = System.Text.Encoding.GetEncoding("Windows-1252").GetString(buffer).Replace("\0", "").Trim();

                //1 - No RFID
                if (response == "1")
                    return "";
                else
                {
                    String cardID = "";
                    // Bytes 4 down to 1 become hex digits without zero padding and byte 0 is
                    // unused; for example bytes 00 0A 1B 02 FF give "FF" + "2" + "1B" + "A" =
                    // "FF21BA".
                    for (int i = 4; i > 0; i--)
                        cardID += buffer[i].ToString("X");

                    return cardID;
                }
            }
            else
                throw new Exception("Unknown command issued.");
        }
    }
}
