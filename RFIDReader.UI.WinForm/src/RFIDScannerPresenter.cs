/*
 * Shows an RFID scanning control and connects it to a card reader created by reflection and
 * started on the given port. When a card is read, the handler moves onto the control's thread and
 * raises RFIDEntered with the card ID. It then puts the ID in the read-only text box and closes
 * the hosting form. Reader errors are shown in a message box and logged to a file.
 * StopRFIDScanning detaches the reader's handlers and stops reading.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace RFIDReader.UI.WinForm
{
    /// <summary>
    /// Carries the card ID from the reader to RFIDEntered subscribers.
    /// </summary>
    public class RFIDEnteredEventArgs : EventArgs
    {
        private System.String _RFID;

        public RFIDEnteredEventArgs(string RFID)
        {
            _RFID = RFID;
        }

        public System.String RFID
        {
            get { return _RFID; }
            set { _RFID = value; }
        }
    }

    namespace Presenter
    {
        public class RFIDScannerPresenter : PresenterBase
        {
            public event EventHandler<RFIDEnteredEventArgs> RFIDEntered;

            /// <summary>
            /// Raises RFIDEntered only when at least one handler is attached.
            /// </summary>
            private void OnRFIDEntered(RFIDEnteredEventArgs eventArgs)
            {
                if (RFIDEntered != null)
                    RFIDEntered(this, eventArgs);
            }

            private xctlRFIDScanner _ui;
            private IRFIDReader _rfidReader;

            /// <summary>
            /// Lets SetText be passed to Control.Invoke with the card ID as its one argument.
            /// </summary>
            private delegate void SetTextCallback(string text);

            /// <summary>
            /// Creates the view and makes it the presenter's UI, then wires the Close button and
            /// Escape key. The reader's port and handlers are set before StartReading is called.
            /// </summary>
            public RFIDScannerPresenter(string RFIDPort)
            {
                base.UI = new xctlRFIDScanner();
                _ui = (xctlRFIDScanner) this.UI;
                _rfidReader = new VelsarelDigitalsReader();


                _ui.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
                _ui.KeyDown += new System.Windows.Forms.KeyEventHandler(this._ui_KeyDown);

                // The reader type is found by its assembly-qualified name at run time, and this
                // instance replaces the one assigned above.
                Type type = Type.GetType("RFIDReader.VelsarelDigitalsReader, RFIDReader");
                _rfidReader = (IRFIDReader)Activator.CreateInstance(type);
                _rfidReader.Port = RFIDPort;
                _rfidReader.CardRead += new EventHandler<CardReadEventArgs>(_rfidReader_CardRead);
                _rfidReader.CardReadError += new EventHandler<CardReadErrorEventArgs>(_rfidReader_CardReadError);
                _rfidReader.StartReading();
            }

            private string _selectedRFID;

            public string SelectedRFID
            {
                get { return _selectedRFID; }
                private set { _selectedRFID = value; }
            }

            /// <summary>
            /// Removes the same two handlers the constructor added, then stops the reader; it does
            /// nothing when no reader exists.
            /// </summary>
            public void StopRFIDScanning()
            {
                if (_rfidReader != null)
                {
                    _rfidReader.CardRead -= new EventHandler<CardReadEventArgs>(_rfidReader_CardRead);
                    _rfidReader.CardReadError -= new EventHandler<CardReadErrorEventArgs>(_rfidReader_CardReadError);
                    _rfidReader.StopReading();
                }
            }

            /// <summary>
            /// Marks the dialog as cancelled, then closes the hosting form. Any exception goes to
            /// the WinFormUIPolicy exception policy, whose result decides whether it is rethrown.
            /// </summary>
            private void btnCancel_Click(object sender, System.EventArgs e)
            {
                try
                {
                    _ui.FindForm().DialogResult = DialogResult.Cancel;
                    _ui.FindForm().Close();
                }
                catch (Exception ex)
                {
                    bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");

                    if (rethrow)
                        throw;
                }
            }

            /// <summary>
            /// Escape closes the hosting form without setting DialogResult here.
            /// </summary>
            private void _ui_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Escape)
                    _ui.FindForm().Close();
            }

            private void ClearUI()
            {
                _ui.txtRFID.ResetText();
            }

            /// <summary>
            /// Reader events may arrive on another thread, so this method re-invokes itself on the
            /// control's thread and returns. The rest of the method then runs on the UI thread.
            /// </summary>
            private void _rfidReader_CardRead(object sender, CardReadEventArgs e)
            {
                if (_ui.InvokeRequired)
                {
                    _ui.Invoke(new EventHandler<CardReadEventArgs>(_rfidReader_CardRead), sender, e);
                    return;
                }

                try
                {
                    // Subscribers receive the card ID before the text box is updated and the form
                    // is closed.
                    this.OnRFIDEntered(new RFIDEnteredEventArgs(e.CardID));

                    if (_ui.txtRFID.InvokeRequired)
                    {
                        SetTextCallback d = new SetTextCallback(this.SetText);
                        _ui.txtRFID.Invoke(d, new object[] {e.CardID});
                    }
                    else
                    {
                        _ui.txtRFID.Text = e.CardID;
                    }

                    // Closing the form, on its own thread, ends the scan after the first card;
                    // DialogResult is left as set elsewhere, unlike the Close button.
                    Form form = _ui.FindForm();
                    if (form != null)
                        form.Invoke(new MethodInvoker(form.Close));
                }
                catch (Exception ex)
                {
                    // Exceptions from subscribers or UI updates are caught here, shown to the user
                    // and logged, so they do not leave the handler.
                    WindowsHelper.ShowMessage("An error has occured while reading the card.\n\n" + ex.Message,
                        MessageBoxIcon.Error);
                    Logger.LogError(ex);
                }
            }

            /// <summary>
            /// Shows the error text reported by the reader and writes it, with its stack trace, to
            /// the file log. The form stays open, so scanning can continue.
            /// </summary>
            private void _rfidReader_CardReadError(object sender, CardReadErrorEventArgs e)
            {
                WindowsHelper.ShowMessage("An error has occured while reading the card.\n\n" + e.ErrorText,
                    MessageBoxIcon.Error);
                Logger.LogToFile("An error has occured while reading the card.\n\n" + e.ErrorText + "\n\n" +
                                 e.StackTrace);
            }

            /// <summary>
            /// Runs through SetTextCallback when the text box must be updated on its own thread.
            /// </summary>
            private void SetText(string text)
            {
                _ui.txtRFID.Text = text;
            }
        }
    }
}
