/*
 * Shows the cash-session action buttons beside the invoice screen and forwards each click to the
 * invoice UI, or, for a blind close, to the presentation model. The presentation model sets which
 * buttons are enabled and the text of the print toggle through data bindings. Those bindings are
 * first built when the view is shown and rebuilt whenever the model raises DataBindingChanged or
 * the invoice business object reports a user switch. Closing the view detaches both handlers,
 * clears the bindings and disposes the model.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.Business;
using NPOS.Types;
using IXLEDEX.POS.Invoice.UI.Presentation;

namespace IXLEDEX.POS.Invoice.UI
{
	public partial class TaskActionsForCC : VeldeBex.Windows.Forms.Composite.ViewPart
	{
		#region Context

		private InvoicePresentation _pmodel;
		private Invoice _invoiceUI;
		private IInvoice _invoice;

		#endregion

		#region Constructor

		public TaskActionsForCC(InvoicePresentation pmodel, Invoice invoiceUI)
		{
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();
            _pmodel = pmodel;
            _invoiceUI = invoiceUI;
			// The business invoice comes from the shared Unity container, not from the caller, and
			// is used only for its UserSwitched event.
			_invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();

			BindToPresentationModel();
		}

		#endregion

		private void BindToPresentationModel()
		{

			// With no model, neither event is subscribed, so bindings are never rebuilt after the
			// first show.
			if (_pmodel == null)
				return;

			_invoice.UserSwitched += new IXLEDEX.POS.Invoice.Business.UserSwitchedEventHandler(_invoice_UserSwitched);
			_pmodel.DataBindingChanged += new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
		}

		private void UnbindFromPresentationModel()
		{
			if (_pmodel == null)
				return;

			// A new delegate instance still detaches the handler, because delegate equality
			// compares the target and the method.
			_invoice.UserSwitched -= new IXLEDEX.POS.Invoice.Business.UserSwitchedEventHandler(_invoice_UserSwitched);
			_pmodel.DataBindingChanged -= new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
			VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);
			// The view owns the model it was given: after closing, that model is disposed and
			// cannot be reused by another view.
			_pmodel.Dispose();
			_pmodel = null;
		}

		private void SetDataBinding()
		{
			// Existing bindings are cleared first so that repeated calls, one per model change or
			// user switch, do not stack duplicate bindings on the same property.
			VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);

			// This button gets two bindings, Text here and Enabled below.
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.btnTaskToggleOnlinePrint, _pmodel, "Text", "PrintButtonText");

			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.btnTaskDrawerSummary, _pmodel, "Enabled", "AllowDrawerSummaryView");
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.btnTaskCloseSessionBlind, _pmodel, "Enabled", "AllowBlindSessionClosure");
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.btnTaskEnterOpening, _pmodel, "Enabled", "OpeningAmountEntryEnabled");
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.btnTaskEnterClosing, _pmodel, "Enabled", "ClosingAmountEntryEnabled");
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.btnTaskToggleOnlinePrint, _pmodel, "Enabled", "OnlinePrintingEnabled");
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.btnTaskCloseSession, _pmodel, "Enabled", "CloseSessionEnabled");
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.btnTaskCreateSession, _pmodel, "Enabled", "CreateSessionEnabled");
			// Pay In and Pay Out read the same model property, so they are always enabled or
			// disabled together.
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.btnTaskPayIn, _pmodel, "Enabled", "BelroZaInOutEnabled");
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.btnTaskPayOut, _pmodel, "Enabled", "BelroZaInOutEnabled");
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.btnTaskPayDrop, _pmodel, "Enabled", "BelroZaDropEnabled");
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.btnTakeDeposit, _pmodel, "Enabled", "DepositBillCreationAllowed");
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.btnOpenCashDrawer, _pmodel, "Enabled", "CashDrawerOpenEnabled");
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this, _pmodel, "DisplayName", "DisplayName");
		}

	
		public override bool IsDirty
		{
			get
			{
				return _pmodel.IsDirty;
			}
		}

		#region ViewPart overrides


		protected override void ViewPart_Showing()
		{
			try
			{
				SetDataBinding();
			}
			catch (Exception ex)
			{
				// The named policy decides whether to rethrow; if it does not, the view shows with
				// whatever bindings were added before the failure.
				bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow)
					throw;
			}

		}

		protected override void ViewPart_Closing()
		{
			UnbindFromPresentationModel();
		}

		protected override void Register_Regions()
		{
		}

		protected override void Unregister_Regions()
		{
		}

		protected override void Register_Actions()
		{
		}

		#endregion


		public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
		{
			// Escape reaches the invoice UI twice, first here and then through
			// HandleFunctionKeyPress, because it is also in the list below.
			if (e.KeyCode == Keys.Escape)
				_invoiceUI.HandleEscapeKeyPress();
                
			// Only F2 to F9 and Escape are passed on, always with false as the second argument;
			// other keys are ignored here.
			if ((e.KeyCode == Keys.F2 ||
				e.KeyCode == Keys.F3 ||
				e.KeyCode == Keys.F4 ||
				e.KeyCode == Keys.F5 ||
				e.KeyCode == Keys.F6 ||
				e.KeyCode == Keys.F7 ||
				e.KeyCode == Keys.F8 ||
				e.KeyCode == Keys.F9 ||
				e.KeyCode == Keys.Escape))
			{
				_invoiceUI.HandleFunctionKeyPress(e.KeyCode, false);
			}
		}

		private void _pmodel_DataBindingChanged(object sender, VeldeBex.DataBindingChangedEventArgs e)
		{
			SetDataBinding();
		}

		private void btnTaskEnterOpening_Click(object sender, EventArgs e)
		{
            _invoiceUI.ShowOpeningAmt();
		}

		private void btnTaskEnterClosing_Click(object sender, EventArgs e)
		{
            _invoiceUI.ShowClosingAmt();
		}
	

		private void btnTaskCloseSession_Click(object sender, EventArgs e)
		{
            _invoiceUI.CloseSession(false);
		}
        private void btnTaskDrawerSummary_Click(object sender, EventArgs e)
		{
            _invoiceUI.DrawerSummary();
		}

		private void btnTaskReprintLastBill_Click(object sender, EventArgs e)
		{
			_invoiceUI.ReprintLastBill();
		}

		private void btnTaskShowStock_Click(object sender, EventArgs e)
		{
			
		}

		private void btnTaskOnlinePrintOnOff_Click(object sender, EventArgs e)
		{
            _invoiceUI.SetPrinterState();
		}

		private void btnTaskCloseSessionBlind_Click(object sender, EventArgs e)
		{
			// Unlike the normal close, which goes through the invoice UI with false, the blind
			// close calls the model directly with true and then returns focus to the barcode
			// entry.
			_pmodel.CloseSession(true);
            _invoiceUI.SetFocusToBarcode();
		}

		private void btnTaskCreateSession_Click(object sender, EventArgs e)
		{
            _invoiceUI.CreateSession();
		}

		private void btnTaskReturnModeSetting_Click(object sender, EventArgs e)
		{
			_invoiceUI.SetReturnMode();
		}

		private void btnTaskSwitchUser_Click(object sender, EventArgs e)
		{
            _invoiceUI.SwitchUser();    
		}

		private void _invoice_UserSwitched(object sender, IXLEDEX.POS.Invoice.Business.UserSwitchedEventArgs e)
		{
			// Rebuilding the bindings makes the buttons read the model's values again after the
			// user changes.
			SetDataBinding();
		}

		private void btnTakeDeposit_Click(object sender, EventArgs e)
		{
			_invoiceUI.ShowDepositUI();
		}

		private void btnOpenCashDrawer_Click(object sender, EventArgs e)
		{
            _invoiceUI.OpenCashDrawer();
		}

		private void btnTaskPayIn_Click(object sender, EventArgs e)
		{
            // One shared method serves both directions: "I" here and "O" for Pay Out.
            _invoiceUI.OpenPayinPayout("I");
		}

		private void btnTaskPayOut_Click(object sender, EventArgs e)
		{
			_invoiceUI.OpenPayinPayout("O");			
		}

		private void btnTaskPayDrop_Click(object sender, EventArgs e)
		{
			_invoiceUI.ShowPayDropUI();
		}
	}
}
