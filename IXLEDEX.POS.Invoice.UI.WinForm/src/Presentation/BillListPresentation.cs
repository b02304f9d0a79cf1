/*
 * Shows the bills returned for a query string and runs one operation on the selected row: void,
 * reprint or return. The operation name given to the constructor sets the action button's caption
 * and decides whether the button is enabled. The constructor resolves the invoice, task and
 * terminal services from the Unity container, then loads the bills into a data table that the view
 * binds to through a BindingSource. Each action reads the selected row from that source's Current.
 * Voiding removes the row from the loaded table, while reprint and return leave the list
 * unchanged.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using IXLEDEX.Report.UI.WinForm;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using C1.Win.C1FlexGrid;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Task.Business;
using NPOS.Types;
using IXLEDEX.POS.Invoice.UI.WinForm.Presenter;

namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
	public class BillListPresentation : PresentationModelBase
	{
        private IInvoice _invoice;
        private ITask _task;
		private ICurrentTerminal _terminal;
		private String _query;
		private string _billOperation;

		/// <summary>
		/// Table the binding source shows; VoidBill removes rows from it directly, so the grid
		/// drops a voided bill without reloading.
		/// </summary>
		private POSBillItemCollection.BillSearchListDataTable billList;
		private BindingSource _invoiceListBindingSource;

        /// <summary>
        /// queryString goes unchanged to IInvoice.GetBills; billOperation is compared
        /// case-sensitively against "Void", "Reprint" and "Return" by ActionButtonEnabled.
        /// </summary>
        public BillListPresentation(String queryString, string billOperation)
		{
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();
			_query = queryString;
			_billOperation = billOperation;
			_invoiceListBindingSource = new BindingSource();
			DisplayName = "List of Bills";
			
			// Runs last so the services and the binding source exist before GetBills is called and
			// the table is attached.
			BindToDomainModels();
		}
		
		protected override void OnDispose()
		{
			UnbindFromDomainModels();
		
			base.OnDispose();
		}

		#region Public Properties
		
		public BindingSource BillList
		{
			get{return _invoiceListBindingSource;}
		}
		#endregion

		#region Public Methods

		public void ShowBillSearch()
		{
			// The override supplies _billOperation as the "billOperation" constructor argument of
			// the resolved search view.
			ParameterOverride parameterOverride = new ParameterOverride("billOperation", _billOperation);

			ViewPart billSearch = VeldeBex.Unity.Instance.Resolve<BillSearch>("billOperation",parameterOverride);

			// The view is added and shown only when the TaskPad holds no view named "BillSearch";
			// otherwise the region keeps the view it already has.
			if (!(RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("BillSearch")))
            {
				RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(billSearch,"BillSearch");
				RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("BillSearch");
            }
			
			billSearch.Focus();
		}
		
		public void VoidBill()
		{
			// Every action starts with this guard: with no selected row it warns and does nothing.
			if (_invoiceListBindingSource.Current == null)
            {
				WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_BillSelection")), MessageBoxIcon.Warning, MessageBoxButtons.OK);
				return;
			}

            // When this policy is set, a reason dialog replaces the plain Yes/No confirmation
            // below.
            bool isVoidReasonRequired = DBValueToCLRConverter.ToBoolean(VeldeBex.Security.Business.PolicySettingReader.Read("IsVoidBillReasonRequired"));
			string reasonId = string.Empty;
			string remarks = string.Empty;

			if (isVoidReasonRequired)
            {
				VoidBillReasonPresenter voidBillReasonPresenter = new VoidBillReasonPresenter();
				Form VoidBillReasonForm = WindowsHelper.LoadControlInForm(voidBillReasonPresenter.UI, "Select Reason", true);
				VoidBillReasonForm.MaximizeBox = false;
				VoidBillReasonForm.MinimizeBox = false;
				VoidBillReasonForm.FormBorderStyle = FormBorderStyle.FixedSingle;
				DialogResult reasonDialogResult = VoidBillReasonForm.ShowDialog();
				WindowsHelper.UnloadControlFromForm(VoidBillReasonForm, voidBillReasonPresenter.UI);
				VoidBillReasonForm.Dispose();
				
				if (reasonDialogResult == DialogResult.OK)
                {
					reasonId = voidBillReasonPresenter.SelectedReasonId;
					remarks = voidBillReasonPresenter.Remarks;
				}

				// Cancel aborts the void; a result other than OK or Cancel continues with empty
				// reasonId and remarks.
				if (reasonDialogResult == DialogResult.Cancel)
                {
					WindowsHelper.ShowMessage("Reason entry is mandatory to void a bill as per policy. Void operation was not performed.", MessageBoxIcon.Warning);
					return;
				}
            }
            else
            {
                // Without the reason policy, answering No aborts before any row is read.
                if (WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_VoidBill_AskToPerformVoid")), MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No)
                    return;
            }
			
			// The row is read only after the dialogs close, from whatever row is current at that
			// point.
			DataRow currentRow = ((DataRowView)_invoiceListBindingSource.Current).Row;
			
			// 0 is passed as the fallback value for the bill id.
			int billId = DBValueToCLRConverter.ToInt(currentRow["POSBillId"], 0);
			
			_invoice.VoidBill(billId, reasonId, remarks);
			
			// The row is removed only after VoidBill returns; if the service throws, the exception
			// leaves this method and the row stays in the list.
			billList.Rows.Remove(currentRow);

            bool allowBillVoidPrinting = DBValueToCLRConverter.ToBoolean(VeldeBex.Security.Business.PolicySettingReader.Read("AllowVoidBillPrinting"));
			// Printing the void slip depends on a second policy, checked after the void has
			// already been stored.
			if (!(allowBillVoidPrinting))    return;
			
			TerminalPrintManager.Print(ReportType.VoidBill, billId, true);
		}

		public void ReprintBill()
		{
			if (_invoiceListBindingSource.Current == null)
            {
				WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_BillSelection")), MessageBoxIcon.Warning, MessageBoxButtons.OK);
				return;
			}
			
			DataRow currentRow = ((DataRowView)_invoiceListBindingSource.Current).Row;

			int billId = DBValueToCLRConverter.ToInt(currentRow["POSBillId"], 0);
			// The print count is incremented only if Print returns without throwing; any failure
			// is logged and shown, not rethrown.
			try
			{
				TerminalPrintManager.Print(ReportType.POSBill, billId, true);
				_invoice.IncrementPrintCount(billId, 1);
			}
			catch (Exception ex)
			{
				Logger.LogToFile("Error while printing invoice - BillListPresentation.ReprintBill()...");
				Logger.LogError(ex);

				string message = "Error occured while printing the bill. Reason is specified below. For detailed error information, refer the log file." +
					Environment.NewLine + Environment.NewLine + ex.GetType().Name + ": " + ex.Message;

				WindowsHelper.ShowMessage(message, MessageBoxIcon.Error);
			}
		}
		public void SetPrinterOffOnError()
		{
			_invoice.SetPrinterState();
		}
		/// <summary>
		/// Returns true only when the return view was opened; each refusal shows a message and
		/// returns false.
		/// </summary>
		public bool ShowReturnMode()
		{
			if (_invoiceListBindingSource.Current == null)
            {
				WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_BillSelection")), MessageBoxIcon.Warning, MessageBoxButtons.OK);
				return false;
			}
			
			DataRow currentRow = ((DataRowView)_invoiceListBindingSource.Current).Row;
			int billId = DBValueToCLRConverter.ToInt(currentRow["POSBillId"], 0);
			string billNo = DBValueToCLRConverter.ToString(currentRow["BillNo"], "");
			
			string message = string.Empty;
			
			// The service fills message with the reason a return is refused, and that text is
			// shown as is.
			if (!(_invoice.CanReturnBill(billId, out message)))
            {
				WindowsHelper.ShowMessage(message, MessageBoxIcon.Error);
				return false;
			}

			
			// The expiry check runs only when the BillExpiry policy is defined; both dates are cut
			// to .Date, so times of day are ignored.
			if (VeldeBex.Security.Business.PolicySettingReader.IsSettingValueDefined("BillExpiry"))
			{
				int? billExpiryDays = Convert.ToInt32(VeldeBex.Security.Business.PolicySettingReader.Read("BillExpiry"));
				DateTime billDate = DBValueToCLRConverter.ToDateTime(currentRow["BillDate"], DateTime.Now);
				DateTime currentDate = AppContext.CurrentDate;
				// Example: a bill 10 days old with BillExpiry 7 gives 10 > 7 and is refused; with
				// BillExpiry 10 it is still allowed, because the test is strictly greater.
				int days = (currentDate.Date - billDate.Date).Days;
				
				if (days > billExpiryDays)
                {
                    WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_ExpiredBill")), MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
					return false;
				}
			}

            billId = DBValueToCLRConverter.ToInt(currentRow["POSBillId"], 0);
            // The override passes the selected bill id into the return view's "billId" constructor
            // parameter.
            ParameterOverride billIdOverride = new ParameterOverride("billId", billId);
            ViewPart billReturnView = VeldeBex.Unity.Instance.Resolve<BillReturn>("billId", billIdOverride);

            if (!(RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("BillReturn")))
            {
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(billReturnView, "BillReturn");
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("BillReturn");
            }

            billReturnView.Focus();
            return true;
        }


		/// <summary>
		/// The "&amp;" prefix makes the first letter the WinForms mnemonic, so "Void" becomes
		/// "&amp;Void" and is reachable with Alt+V.
		/// </summary>
		public string ActionButtonText
		{
			get{return "&" + _billOperation;}
		}

        public bool AllowEditing
		{
			get
			{return false;}
		}
		
        /// <summary>
        /// Void and Reprint are tied to the permissions "POSBillVoid" and "POSBillReprint"; Return
        /// is always enabled, and any other operation string disables the button.
        /// </summary>
        public bool ActionButtonEnabled
		{
			get
			{
				if(_billOperation == "Void")
				{
					return _invoice.IsExecuteAllowed("POSBillVoid");
				}
				else if(_billOperation == "Reprint")
				{
					return _invoice.IsExecuteAllowed("POSBillReprint");
				}
				else if(_billOperation == "Return")
				{
					return true;
				}
				return false;
			}
		}

		#endregion
		
		#region Private Methods

		protected override void BindToDomainModels()
		{
			billList = new POSBillItemCollection.BillSearchListDataTable();
				billList = _invoice.GetBills(_query);

            // The binding source is pointed at the table returned by GetBills, which the view then
            // displays.
            _invoiceListBindingSource.DataSource = billList;

            // These extended properties are stored on the table and its columns for the grid to
            // read; the id column is hidden, and the three visible widths add up to 100 percent
            // (30 + 40 + 30).
            Utilities.AddTableProperty(billList, ExtendedTableProperties.CurrentRowPointer, false);
			Utilities.AddTableProperty(billList, ExtendedTableProperties.GridLines, "N");
			Utilities.AddTableProperty(billList, ExtendedTableProperties.ListMode, true);
			Utilities.AddTableProperty(billList, ExtendedTableProperties.RowHeight, 25);

			Utilities.AddColumnProperty(billList.POSBillIdColumn, ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(billList.BillNoColumn, ExtendedColumnProperties.Caption, "Bill No.");
			Utilities.AddColumnProperty(billList.BillDateColumn, ExtendedColumnProperties.Caption, "Bill Date");
			Utilities.AddColumnProperty(billList.NetAmtColumn, ExtendedColumnProperties.Caption, "Net Amount");
			
			Utilities.AddColumnProperty(billList.BillDateColumn, ExtendedColumnProperties.Format, "dd/MM/yyyy");
			
			Utilities.AddColumnProperty(billList.BillNoColumn, ExtendedColumnProperties.WidthInPercentage, 30);
			Utilities.AddColumnProperty(billList.BillDateColumn, ExtendedColumnProperties.WidthInPercentage, 40);
			Utilities.AddColumnProperty(billList.NetAmtColumn, ExtendedColumnProperties.WidthInPercentage, 30);

			Utilities.AddTableProperty(billList, ExtendedTableProperties.FilterStyle, 'D');



			// Tells bound views that the data source changed so they rebind to the new table.
			OnDataBindingChanged();
		}
		
		protected override void UnbindFromDomainModels()
		{

		}

		/// <summary>
		/// Any enum value not listed here maps to "Unknown Document Type".
		/// </summary>
		private string GetLockedDocumentTypeDisplay(LockedDocumentTypes documentType)
        {
            if (documentType == LockedDocumentTypes.AuditCycleDocument) return "Audit Cycle";
            else if (documentType == LockedDocumentTypes.AuditJournalDocument) return "Audit Journal";
            else if (documentType == LockedDocumentTypes.GoodsReceiveDocument) return "Goods Receive Document";
            else if (documentType == LockedDocumentTypes.GoodsReturnDocument) return "Goods Return Document";
            else if (documentType == LockedDocumentTypes.GoodsReceiveAdvicePacket) return "Goods Receive Advice Packet";
            else if (documentType == LockedDocumentTypes.POSBillDocument) return "Bill";
            else if (documentType == LockedDocumentTypes.POSCreditNoteDocument) return "Credit Note";
            else if (documentType == LockedDocumentTypes.POSSettlementDocument) return "Settlement";
            else if (documentType == LockedDocumentTypes.StockTransferDocument) return "Stock Transfer";
            else return "Unknown Document Type";
        }

		#endregion
	}
}
