/*
 * Runs a scan dialog: construction builds the scanner control, creates the reader by type name and
 * starts polling at once. Each reported card is passed on through RFIDEntered and shown in the
 * text box and last-scanned label; in auto-close mode the form then closes, otherwise the text box
 * is cleared after half a second. Reader events arrive off the UI thread, so control updates go
 * through Invoke. Nothing here stops the reader when the dialog closes; the owner calls
 * StopRFIDScanning for that.
 */
using System;
using VeldeBex.Windows.Forms.CompositeUI;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using VeldeBex;

namespace RFIDReader.UI.Presenter
{
    public class RFIDScannerPresenter : PresenterBase
    {
        private xctlRFIDScanner _ui;
        private IRFIDReader _rfidReader;
        private bool _isAutoClose;

        public event EventHandler<RFIDEnteredEventArgs> RFIDEntered;
        private void OnRFIDEntered(RFIDEnteredEventArgs eventArgs)
        {
            if (RFIDEntered != null)
            {
                RFIDEntered(this, eventArgs);
            }
        }

        /// <summary>
        /// AutoClose defaults to true, so the dialog closes after the first card.
        /// </summary>
        public RFIDScannerPresenter(string RFIDPort)
        {
            RFIDScannerPresenterInitializer(RFIDPort, true);
        }

        public RFIDScannerPresenter(string RFIDPort, bool AutoClose)
        {
            RFIDScannerPresenterInitializer(RFIDPort, AutoClose);
        }

        public string SelectedRFID
        {
            get;
            private set;
        }

        /// <summary>
        /// Handlers are detached before StopReading so later reader events no longer reach this
        /// presenter.
        /// </summary>
        public void StopRFIDScanning()
        {
            if (_rfidReader != null)
            {
                _rfidReader.CardRead -= _rfidReader_CardRead;
                _rfidReader.CardReadError -= _rfidReader_CardReadError;
                _rfidReader.StopReading();
            }
        }

        #region Private Methods

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns without closing when called off the UI thread, since the form belongs to
                // that thread.
                if (_ui.txtRFID.InvokeRequired) return;

                _ui.FindForm().DialogResult = System.Windows.Forms.DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // The WinFormUIPolicy exception policy decides whether the original exception is
                // rethrown.
                bool RethrowException = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (RethrowException) throw;
            }
        }

        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) _ui.FindForm().Close();
        }

        private void ClearUI()
        {
            _ui.txtRFID.ResetText();
        }

        /// <summary>
        /// Called on the reader's timer thread, so RFIDEntered subscribers also run there, before
        /// the text box changes.
        /// </summary>
        private void _rfidReader_CardRead(object sender, CardReadEventArgs e)
        {
            try
            {
                System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;

                OnRFIDEntered(new RFIDEnteredEventArgs(e.CardID));

                if (_ui.txtRFID.InvokeRequired)
                {
                    // Invoke blocks until the UI thread has set the text, and is skipped while the
                    // control has no hosting form.
                    SetTextCallback d = new SetTextCallback(SetText);
                    if (_ui.FindForm() != null)
                        _ui.txtRFID.Invoke(d, new object[] { e.CardID });

                    //If autoclose is disabled then clear the RFID text field
                    if (!_isAutoClose)
                    {
                        // The scan timer stays stopped during this callback, so this sleep delays
                        // the next poll by 500 ms.
                        System.Threading.Thread.Sleep(500);
                        if (_ui.FindForm() != null)
                            _ui.txtRFID.Invoke(d, new object[] { "" });
                    }
                }
                else
                {
                    _ui.txtRFID.Text = e.CardID;

                    //If autoclose is disabled then clear the RFID text field
                    if (!_isAutoClose)
                    {
                        System.Threading.Thread.Sleep(500);
                        _ui.txtRFID.Text = String.Empty;
                    }
                }

                // Runs on the UI thread: records the card in the last-scanned label and, in
                // auto-close mode, closes the hosting form.
                MethodInvoker finish = delegate
                {
                    _ui.lblLastScanItem.Text = e.CardID;
                    Form form = _ui.FindForm();
                    if (_isAutoClose && form != null) form.Close();
                };
                if (_ui.InvokeRequired)
                {
                    if (_ui.FindForm() != null)
                        _ui.Invoke(finish);
                }
                else
                {
                    finish();
                }

                System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = true;
            }
            catch(Exception ex)
            {
                // Failures are shown and logged here instead of reaching the reader, whose catch
                // would raise them as CardReadError.
                WindowsHelper.ShowMessage("An error has occured while reading the card.\n\n" + ex.Message, MessageBoxIcon.Error);
                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Also called on the timer thread; the message box shows only the text, while the log also
        /// gets the stack trace.
        /// </summary>
        void _rfidReader_CardReadError(object sender, CardReadErrorEventArgs e)
        {
            WindowsHelper.ShowMessage("An error has occured while reading the card.\n\n" + e.ErrorText, MessageBoxIcon.Error);
            Logger.LogToFile("An error has occured while reading the card.\n\n" + e.ErrorText + "\n\n" + e.StackTrace);
        }

        private void SetText(string text)
        {
            _ui.txtRFID.Text = text;
        }

        private delegate void SetTextCallback(string text);

        /// <summary>
        /// Only Port is set on the reader, so every other serial setting keeps the reader's
        /// defaults. StartReading opens the port here, so an open or reset failure throws out of
        /// the constructor.
        /// </summary>
        private void RFIDScannerPresenterInitializer(string RFIDPort, bool AutoClose)
        {
            UI = new xctlRFIDScanner();
            _ui = (xctlRFIDScanner)UI;

            _rfidReader = new VelsarelDigitalsReader();

            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);

            Type rfidReaderType = Type.GetType("RFIDReader.VelsarelDigitalsReader, RFIDReader");
            _rfidReader = (IRFIDReader)Activator.CreateInstance(rfidReaderType);

            _rfidReader.Port = RFIDPort;
            _isAutoClose = AutoClose;
            _rfidReader.CardRead += new EventHandler<CardReadEventArgs>(_rfidReader_CardRead);
            _rfidReader.CardReadError += new EventHandler<CardReadErrorEventArgs>(_rfidReader_CardReadError);
            _rfidReader.StartReading();
        }

        #endregion
    }
}
