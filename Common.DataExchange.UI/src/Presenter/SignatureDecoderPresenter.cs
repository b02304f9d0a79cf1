/*
 * Drives a dialog that shows the stored status of one send or receive record and lets the user
 * overwrite it. A caller first invokes LoadDXSendId or LoadDXReceiveId. That call looks the record
 * up through the dashboard model, remembers the mode, id and database status, and fills the
 * labels. The Update button then checks the typed password and writes the new status through the
 * model for the remembered mode. It then raises SendUpdated or ReceiveUpdated with the id and
 * closes the hosting form. Both events are registered with the application event broker in the
 * constructor, under names that match the event members.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VeldeBex;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;

using Common.Types.DataExchangeDashboard;
using VeldeBex.EventBroker;
namespace Common.DataExchange.UI.Presenter
{
    public class SignatureDecoderPresenter : VeldeBex.Windows.Forms.CompositeUI.PresenterBase
    {
        private xctlSignatureDecoder _ui;
        private IDataExchangeDashboardModel _dataExchangeDashboardViewModel;
        /// <summary>
        /// Empty until a load finds a row. btnUpdate_Click treats any mode other than SEND
        /// (case-insensitive) as receive, including this empty value.
        /// </summary>
        private string _mode= "";
        /// <summary>
        /// Id of the loaded record, passed to the model update and carried in the raised event
        /// args; it stays 0 if no load has matched a row.
        /// </summary>
        private int _selectedId= 0;
        /// <summary>
        /// Status read from the first matching row's Status column, with 0 passed as the
        /// converter's fallback value.
        /// </summary>
        private int _databaseStatus= 0;
        private string _signature;
        private string _updatedBy;
        private string _updatedDateTime;
        private int _status;

        #region Constructor

        public SignatureDecoderPresenter()
        {
            // The view is created and cast before any handler is attached below, because the
            // handlers reach its controls through _ui.
            base.UI = new xctlSignatureDecoder();

            this._ui = (xctlSignatureDecoder)base.UI;
            this._dataExchangeDashboardViewModel = Unity.Instance.Resolve<IDataExchangeDashboardModel>();

            // The broker names match the event members declared below, so the SendUpdated and
            // ReceiveUpdated raised here reach application-wide subscribers.
            VeldeBex.ApplicationEventBroker.Instance.RegisterPublisher("SendUpdated", this, "SendUpdated");
            VeldeBex.ApplicationEventBroker.Instance.RegisterPublisher("ReceiveUpdated", this, "ReceiveUpdated");
            _ui.btnClose.Click += btnClose_Click;
            _ui.btnUpdate.Click += btnUpdate_Click;
            _ui.KeyDown += _ui_KeyDown;
        }
        #endregion

        #region Public Events

        public event EventHandler<GlobalEventArgs> SendUpdated;
        public event EventHandler<GlobalEventArgs> ReceiveUpdated;

        /// <summary>
        /// The null check skips raising when nothing is subscribed, since invoking a null delegate
        /// would throw.
        /// </summary>
        private void OnSendUpdated(object sender, GlobalEventArgs e)
        {
            if (this.SendUpdated != null)
                this.SendUpdated(sender, e);
        }
        private void OnReceiveUpdated(object sender, GlobalEventArgs e)
        {
            if (this.ReceiveUpdated != null)
                this.ReceiveUpdated(sender, e);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// When no row matches, nothing is changed, so mode, id and status from an earlier load
        /// remain and Update would act on them. Example: id 42 with a match sets _mode to RECEIVE
        /// and _selectedId to 42.
        /// </summary>
        public void LoadDXReceiveId(int id)
        {
            // The filter text is built by concatenation, so id 42 gives the filter DXRECEIVEID
            // =42.
            var dtReceiveData = _dataExchangeDashboardViewModel.GetReceiveData(null, new VeldeBex.Core.FilterCriteria("DXRECEIVEID =" +  id), null);

            if (dtReceiveData.Rows.Count > 0)
            {
                _mode = "RECEIVE";
                _selectedId = id;
                _databaseStatus = VeldeBex.DBValueToCLRConverter.ToInt(dtReceiveData.Rows[0]["Status"], 0);
                // An exception while filling the labels is not passed to the caller; all three
                // labels show ERROR instead.
                try
                {
                    UpdateUI();
                }
                catch (Exception) { UpdateUIWithError(); };

            }
        }

        /// <summary>
        /// Same steps as LoadDXReceiveId, but queries send data and sets mode SEND.
        /// </summary>
        public void LoadDXSendId(int id)
        {
            var dtSendData = _dataExchangeDashboardViewModel.GetSendData(null, new VeldeBex.Core.FilterCriteria("DXSENDID =" + id), null);

            if (dtSendData.Rows.Count > 0)
            {
                _mode = "SEND";
                _selectedId = id;
                _databaseStatus = VeldeBex.DBValueToCLRConverter.ToInt(dtSendData.Rows[0]["Status"], 0);
                try {
                    UpdateUI();
                }
                catch (Exception) { UpdateUIWithError(); }
            }

        }

        #endregion
        #region Private Methods
        /// <summary>
        /// A null timestamp shows as empty text. An updater value of exactly P0 is shown as SYSTEM,
        /// and any other value is shown as it is.
        /// </summary>
        private void UpdateUI()
        {

            _ui.lblLastUpdatedOn.Text = _updatedDateTime ?? string.Empty;
            _ui.lblStatus.Text = _databaseStatus.ToString();
            if (_updatedBy == "P0")
            {
                _ui.lblUpdatedBy.Text = "SYSTEM";
            }
            else {
                _ui.lblUpdatedBy.Text = _updatedBy;
            }

        }
        private void UpdateUIWithError()
        {

            _ui.lblLastUpdatedOn.Text = "ERROR" ;
            _ui.lblStatus.Text = "ERROR";
            _ui.lblUpdatedBy.Text = "ERROR";

        }

        #endregion
        #region Event Handlers

        /// <summary>
        /// Closing runs under the WinFormUIPolicy exception policy, and the exception is rethrown
        /// only when the policy returns true.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this._ui.FindForm().Close();
            }
            catch (System.Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Escape closes the host form like btnClose, but without the exception policy wrapper.
        /// </summary>
        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }
        /// <summary>
        /// Nothing is written unless the password text matches exactly. A mismatch only warns and
        /// leaves the dialog open.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            if (_ui.txtPassword.Text != "<STATUS_MANAGEMENT_PASSWORD>")
            {
                MessageBox.Show("Incorrect password.", "Status Management", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            else
            {
                // The mode picks which model update and which event run. ToUpper makes the
                // comparison case-insensitive.
                if (_mode.ToUpper() == "SEND")
                {
                    try
                    {
                        // int.Parse throws on empty or non-numeric status text. That exception
                        // goes to the catch below before the event or close steps run.
                        _dataExchangeDashboardViewModel.UpdateSentStatus_Local(_selectedId, int.Parse(this._ui.txtStatus.Text));

                      
                        // The event fires only after the model update returned without throwing.
                        // Subscribers receive the updated id.
                        this.OnSendUpdated(this, new GlobalEventArgs(_selectedId));
                        VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Status updated successfully", MessageBoxIcon.Information);
                        _ui.FindForm().Close();
                    }
                    catch (System.Exception ex)
                    { 
                        // An exception whose Source is PASSWORD (in any case) marks the password
                        // box, and every other failure marks the status box. Both paths show the
                        // message, and the form stays open.
                        if (ex.Source.ToString().ToUpper() == "PASSWORD")
                        {
                            _ui.txtPassword.ErrorText = ex.Message.ToString();
                            VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Error);
                        }
                        else
                        {
                            _ui.txtStatus.ErrorText = ex.Message.ToString();
                            VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {

                    try
                    {
                        // Same sequence as the send branch, but with the receive update and the
                        // ReceiveUpdated event.
                        _dataExchangeDashboardViewModel.UpdateReceiveStatus_Local(_selectedId, int.Parse(this._ui.txtStatus.Text));
                       
                        this.OnReceiveUpdated(this, new GlobalEventArgs(_selectedId));
                        VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Status updated successfully", MessageBoxIcon.Information);
                        _ui.FindForm().Close();
                    }
                    catch (System.Exception ex)
                    {
                        if (ex.Source.ToString().ToUpper() == "PASSWORD")
                        {
                            _ui.txtPassword.ErrorText = ex.Message.ToString();
                            VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Error);
                        }
                        else
                        {
                            _ui.txtStatus.ErrorText = ex.Message.ToString();
                            VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Error);
                        }

                    }
                }
            }
        }


        #endregion
    }
}
