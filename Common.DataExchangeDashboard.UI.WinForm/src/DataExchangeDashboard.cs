/*
 * Shows receive, send and open-session grids bound to a presentation model, and sends button,
 * context-menu and key actions to that model. The constructor stores the model and subscribes to
 * its DataBindingChanged event. Data bindings are created only when the view is shown, in
 * ViewPart_Showing. When the view closes, they are removed and the model is disposed. Each action
 * handler calls one model method inside a try/catch that passes exceptions to the Enterprise
 * Library exception policy. Which detail or log view opens depends on the selected tab and, for
 * logs, the checked radio button.
 */
using System;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Windows.Forms.Composite;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using Common.DataExchangeDashboard.UI.WinForm.Presentation;
using VeldeBex.Windows.Forms;

namespace Common.DataExchangeDashboard.UI.WinForm
{
	/// <summary>
	/// View Part.
	/// </summary>
	public partial class DataExchangeDashboard : ViewPart
	{
		/// <summary>
		/// Set in the constructor and kept until UnbindFromPresentationModel disposes it and sets
		/// it to null.
		/// </summary>
		private DataExchangeDashboardPresentation _pmodel;

		#region Constructor
		public DataExchangeDashboard(DataExchangeDashboardPresentation pmodel)
		{
			InitializeComponent();
			_pmodel = pmodel;
            // Double-clicking either data grid triggers btnViewData, whose handler picks the
            // DxReceive or DxSend detail view from the selected tab.
            flexReceiveDataExchange.DoubleClickActionButton = btnViewData;
            flexSendDataExchange.DoubleClickActionButton = btnViewData;
            // The two radios sit on different tab pages, so both can be checked at once. The
            // designer hides the process and collection radios, so these defaults decide which log
            // btnShowLogs_Click opens.
            radReceiveSession.Checked = true;
            radSendSession.Checked = true;
			BindToPresentationModel();
		}		

		private void BindToPresentationModel()
		{
			// With a null model the view subscribes to nothing, and UnbindFromPresentationModel
			// returns early for the same reason.
			if (_pmodel == null) return;

			_pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
		}

		private void UnbindFromPresentationModel()
		{
            if (_pmodel == null) return;

			_pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;

            // Bindings are cleared before the model they point at is disposed, after the event
            // handler has been removed.
            this.ClearDataBinding();
            _pmodel.Dispose();
            _pmodel = null;			
		}

        private void SetDataBinding()
        {
            // Earlier bindings are cleared first, so showing the view again does not add a second
            // binding for the same property.
            this.ClearDataBinding();

            flexReceiveDataExchange.SetDataBinding(_pmodel.ReceiveList, "");
            flexSendDataExchange.SetDataBinding(_pmodel.SendList, "");
            flexOpenSessions.SetDataBinding(_pmodel.OpenSessionList, "");

            txtReceive.DataBindings.Add("Text", _pmodel, "ReceiveDescription");
            txtSend.DataBindings.Add("Text", _pmodel, "SendDescription");
            // The Synchronize Now button is enabled only while the model's IsServerMachine value
            // is true.
            btnSync.DataBindings.Add("Enabled", _pmodel, "IsServerMachine");

            DataBindings.Add("DisplayName", _pmodel, "DisplayName"); //bind title bar
        }

        public override bool IsDirty
        {
            get { return _pmodel.IsDirty; }
        }	

		protected override void ViewPart_Showing()
		{
            SetDataBinding();
		}

		protected override void ViewPart_Closing()
		{
			UnbindFromPresentationModel();
		}

		#endregion	

		#region Region and action subscription
		protected override void Register_Actions()
		{
			
		}

		protected override void Register_Regions()
		{

		}		

		protected override void Unregister_Regions()
		{

		} 
	
		#endregion	

		#region Non-BindingSource event handlers
		void cmdCancel_Click(object sender, EventArgs e)
		{
			try
			{
				HostRegion.RemoveView(RegisteredName, true);
			}
			catch (Exception ex)
			{
				// HandleException returns true when the policy asks for a rethrow, and the bare
				// throw keeps the original stack trace. Otherwise the exception is swallowed here.
				if (ExceptionPolicy.HandleException(ex, WinInfo.WinFormUIPolicy)) throw;
			}
		}

		#endregion

		#region	BindingSource / Presentation Model Event Handlers
		void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
		{
		}

		#endregion

        #region button event handling

        private void btnSync_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ShowDataSyncStatus();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, WinInfo.WinFormUIPolicy)) throw;
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.RefreshStatus();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, WinInfo.WinFormUIPolicy)) throw;
            }
        }

        private void btnCleanLog_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ShowLogCleanerUI();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, WinInfo.WinFormUIPolicy)) throw;
            }        
        }

        private void btnCloseSession_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.CloseSession();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, WinInfo.WinFormUIPolicy)) throw;
            }
        }

        private void btnViewData_Click(object sender, EventArgs e)
        {
            try
            {
                // Both checks run. With the Open Sessions tab selected neither matches, so the
                // click does nothing.
                if (tabCtrlDataExchange.SelectedTab == cdpReceiveDataExchange)
                    _pmodel.ShowDataExchangeDetailViewUI("DxReceive");
                if (tabCtrlDataExchange.SelectedTab == cdpSendDataExchange)
                    _pmodel.ShowDataExchangeDetailViewUI("DxSend");
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, WinInfo.WinFormUIPolicy)) throw;
            }                   
        }

        private void btnShowLogs_Click(object sender, EventArgs e)
        {
            try
            {
                // Both Show logs buttons share this handler, so the selected tab decides, not the
                // sender. Example: Receive tab selected and radReceiveSession checked gives
                // ShowDataExchangeLogView("DxReceive", "receivesession"). Send tab selected and
                // radSendSession checked gives ("DxSend", "sendsession").
                if (radReceiveSession.Checked && tabCtrlDataExchange.SelectedTab == cdpReceiveDataExchange)
                    _pmodel.ShowDataExchangeLogView("DxReceive", "receivesession");
                if (radProcessSession.Checked && tabCtrlDataExchange.SelectedTab == cdpReceiveDataExchange)
                    _pmodel.ShowDataExchangeLogView("DxReceive", "processsession");
                if (radSendSession.Checked && tabCtrlDataExchange.SelectedTab == cdpSendDataExchange)
                    _pmodel.ShowDataExchangeLogView("DxSend", "sendsession");
                if (radCollectionSession.Checked && tabCtrlDataExchange.SelectedTab == cdpSendDataExchange)
                    _pmodel.ShowDataExchangeLogView("DxSend", "collectionsession");
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, WinInfo.WinFormUIPolicy)) throw;
            }
        }

        #endregion

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Ctrl+Shift+D closes a session only while the open-sessions grid is the active
            // control. It calls the close handler directly, even though the designer hides
            // btnCloseSession.
            if (GetActiveControl() == flexOpenSessions)
            {
                if (e.KeyCode == Keys.D && e.Modifiers == (Keys.Shift | Keys.Control))
                {
                    btnCloseSession_Click(sender, e);
                }
            }
        }

        private void cntbtnSendMangestatus_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ViewSendManageStatus();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, WinInfo.WinFormUIPolicy)) throw;
            }
        }

        private void cntbtnManageReceiveStatus_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ViewReceiveMangeStatus();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, WinInfo.WinFormUIPolicy)) throw;
            }        
        }
	}
}
