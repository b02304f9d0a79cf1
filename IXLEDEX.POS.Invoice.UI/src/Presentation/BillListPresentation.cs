/*
 * Shows the bills matched by a query string and runs one operation on the selected bill: Void,
 * Reprint or Return, fixed when the model is built. The constructor resolves the invoice, task and
 * terminal services from the container and wires a BindingSource. It then loads the bills through
 * BindToDomainModels. Each bill action reads the binding source's current DataRowView and takes
 * its POSBillId, and a CurrentChanged handler caches that id for the detail dialog. The search and
 * return views are added to the TaskPad region only once, by name, while ActionButtonText and
 * ActionButtonEnabled are derived from the operation string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Microsoft.Practices.Unity;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Security.Business;
using  NPOS.Types;
using IXLEDEX.Common;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.Report.UI;
using NPOS.Types.Terminal;
using IXLEDEX.POS.Invoice.Business;
using AppContext = VeldeBex.AppContext;

using NPOS.Types.RegionNames;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class BillListPresentation : PresentationModelBase
    {
        #region Constructor

        /// <summary>
        /// Business service used here for listing, voiding, reprint counting, return checks and
        /// permission checks.
        /// </summary>
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;

        /// <summary>
        /// Passed unchanged to _invoice.GetBills when the list is loaded.
        /// </summary>
        private string _query;
        /// <summary>
        /// Drives the button caption and enabling, and is passed on to the BillSearch view.
        /// </summary>
        private string _billOperation;

        /// <summary>
        /// Table returned by GetBills; it is the binding source's data source and the table
        /// VoidBill removes voided rows from.
        /// </summary>
        private POSBillItemCollection.BillSearchListDataTable billList;

        /// <summary>
        /// The binding source must exist before BindToDomainModels runs, because that method
        /// assigns its DataSource and would throw on a null field.
        /// </summary>
        public BillListPresentation(string queryString, string billOperation)
        {
            _invoice = AppContext.Container.Resolve<IInvoice>();
            _task = AppContext.Container.Resolve<ITask>();
            _terminal = AppContext.Container.Resolve<ICurrentTerminal>();

            _query = queryString;
            _billOperation = billOperation;
            _invoiceListBindingSource = new BindingSource();
            _invoiceListBindingSource.CurrentChanged += new EventHandler(_invoiceListBindingSource_CurrentChanged);


            DisplayName = "List of Bills";

            BindToDomainModels();
        }

        /// <summary>
        /// UnbindFromDomainModels is empty in this class, so disposal only reaches the base
        /// cleanup.
        /// </summary>
        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion Constructor

        private BindingSource _invoiceListBindingSource;
        /// <summary>
        /// Binding source the view's grid binds to; its Current row is the bill every operation
        /// acts on.
        /// </summary>
        public BindingSource BillList
        {
            get { return _invoiceListBindingSource; }
        }

        #region Display Details
        /// <summary>
        /// A new BillSearch is resolved on each call with the operation as a constructor override.
        /// It is added and shown only if the region has no view named "BillSearch" yet, but Focus
        /// is always called on the new instance.
        /// </summary>
        public void ShowBillSearch()
        {
            ViewPart billSearch = AppContext.Container.Resolve<BillSearch>("billOperation",
                new ParameterOverride("billOperation",_billOperation)
            );

            if (!RegionManager.Instance.GetRegion(POSRegions.TaskPad).ContainsView("BillSearch"))
            {
                RegionManager.Instance.GetRegion(POSRegions.TaskPad).AddView(billSearch, "BillSearch");
                RegionManager.Instance.GetRegion(POSRegions.TaskPad).ShowView("BillSearch");
            }
            billSearch.Focus();
        }
        #endregion Display Details

        #region Bill Operations
        /// <summary>
        /// Warns and stops when no row is selected. Otherwise it gets a reason or a confirmation,
        /// checks for a wallet payment, voids the bill, drops the row and, if policy allows, prints
        /// a void slip.
        /// </summary>
        public void VoidBill()
        {
            if (_invoiceListBindingSource.Current == null)
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_BillSelection")),
                    MessageBoxIcon.Warning, MessageBoxButtons.OK);
            }
            else
            {
				#region Get Void Reason
				// When this policy is true, a reason dialog replaces the plain Yes/No
				// confirmation.
				bool askForReasonIfVoid = PolicySettingReader.Read("IsVoidBillReasonRequired").ToBoolean();

                string selectedReasonId = string.Empty;
                string voidRemarks = string.Empty;

                if (askForReasonIfVoid == true)
				{
                    var presenter = new Presenter.VoidBillReasonPresenter();
                    Form reasonForm = WindowsHelper.LoadControlInForm(presenter.UI, "Select Reason", true);
                    reasonForm.MaximizeBox = false;
                    reasonForm.MinimizeBox = false;
                    reasonForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                    
                    DialogResult reasonResult = reasonForm.ShowDialog();
                    WindowsHelper.UnloadControlFromForm(reasonForm, presenter.UI);
                    reasonForm.Dispose();

                    if (reasonResult == DialogResult.OK)
					{
                        selectedReasonId = presenter.SelectedReasonId;
                        voidRemarks = presenter.Remarks;
					}

                    // Cancelling the reason dialog aborts the void, because the policy makes a
                    // reason mandatory.
                    if (reasonResult == DialogResult.Cancel)
					{
                        WindowsHelper.ShowMessage("Reason entry is mandatory to void a bill as per policy. Void operation was not performed.", MessageBoxIcon.Warning);
                        return;
					}
                }
				else
				{
                    // Answering No to the confirmation ends the void before any data is touched.
                    if (WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_VoidBill_AskToPerformVoid")),
                            MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No)
                        return;
				}

				#endregion Get Void Reason

				// The row is read only after the dialogs close, so the bill voided is the one
				// still selected then.
				DataRow billRow = ((DataRowView)_invoiceListBindingSource.Current).Row;
                int posBillId = billRow["POSBillId"].ToInt();

                // Uses a fixed payment code to ask whether the bill was paid by wallet. If it was,
                // the user is warned that the refund is not automatic, and No aborts.
                bool isBillalreadySettledByWallet = _invoice.IsWalletPaymentDone("00230", posBillId);
                if (isBillalreadySettledByWallet == true)
                {
                    if (WindowsHelper.ShowMessage(string.Format("Wallet refund will not be done automatically, for wallet refund you have to make contact with \'JIO MONEY team.{0}Do you want to proceed?", Environment.NewLine),
                        MessageBoxIcon.Warning, MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                }

                _invoice.VoidBill(posBillId, selectedReasonId, voidRemarks);
                // Removing the row from billList takes the voided bill out of the bound grid
                // without reloading the query.
                billList.Rows.Remove(billRow);

                WindowsHelper.ShowMessage("Bill is made void successfully.", MessageBoxIcon.Information);

                // The void slip is printed as one copy only when this policy is true.
                bool allowVoidBillPrinting = PolicySettingReader.Read("AllowVoidBillPrinting").ToBoolean();
                if (allowVoidBillPrinting == false)
                {
                    return;
                }

                TerminalPrintManager.Print(ReportType.BillVoid, posBillId, _invoice.OnlinePrintingState, 1);
            }
        }

        /// <summary>
        /// Prints one standard copy and then raises the stored print count by the same number. If
        /// Print throws, the count is not incremented, and the error is logged and shown with the
        /// exception type and message.
        /// </summary>
        public void ReprintBill()
        {
            if (_invoiceListBindingSource.Current == null)
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_BillSelection")),
                    MessageBoxIcon.Warning, MessageBoxButtons.OK);
            }
            else
            {
                DataRow billRow = ((DataRowView)_invoiceListBindingSource.Current).Row;
                int posBillId = billRow["POSBillId"].ToInt();
                try
                {
                    int numberOfCopies = 1;
                    TerminalPrintManager.Print(ReportType.Standard, posBillId, _invoice.OnlinePrintingState, numberOfCopies);
                    _invoice.IncrementPrintCount(posBillId, numberOfCopies);
                }
                catch (Exception ex)
                {
                    Logger.LogToFile("Error while printing invoice - BillListPresentation.ReprintBill()...");
                    Logger.LogError(ex);
                    string logs = "Error occured while printing the bill. Reason is specified below. For detailed error information, refer the log file.";
                    logs += Environment.NewLine + Environment.NewLine + ex.GetType().Name + ": " + ex.Message;
                    WindowsHelper.ShowMessage(logs, MessageBoxIcon.Stop);

                }

            }
        }

        public void SetPrinterOffOnError()
        {
            _invoice.SetPrinterState();
        }

        /// <summary>
        /// Returns true only when the return view has been focused. It returns false with a message
        /// when no row is selected, when CanReturnBill rejects the bill (showing its resCode), or
        /// when the bill is past the expiry policy.
        /// </summary>
        public bool ShowReturnMode()
        {
            if (_invoiceListBindingSource.Current == null)
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_BillSelection")),
                    MessageBoxIcon.Warning, MessageBoxButtons.OK);
                return false;
            }

            DataRow billRow = ((DataRowView)_invoiceListBindingSource.Current).Row;
            int posBillId = billRow["POSBillId"].ToInt();
            string billNo = billRow["BillNo"].ToString("");

            string resCode = string.Empty;
            if (_invoice.CanReturnBill(posBillId, out resCode) == false)
            {
                WindowsHelper.ShowMessage(resCode, MessageBoxIcon.Stop);
                
                return false;
            }

            // The expiry check runs only if the BillExpiry setting exists. Both dates are cut to
            // .Date, so the time of day is ignored. Example: expiry 7, bill on the 1st, today the
            // 9th gives 8 days, and 8 > 7 rejects the return; on the 8th it gives 7, which is
            // allowed.
            if (PolicySettingReader.IsSettingValueDefined("BillExpiry"))
            {
                int? policyBillExpiry = Convert.ToInt32(PolicySettingReader.Read("BillExpiry"));
                DateTime billDate = billRow["BillDate"].ToDateTime(DateTime.Now);

                int daysElapsed = (AppContext.CurrentDate.Date - billDate.Date).Days;

                if (daysElapsed > policyBillExpiry)
                {
                    WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_ExpiredBill")),
                        MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                    return false;
                }
            }

            int billId = billRow["POSBillId"].ToInt(0);

            ParameterOverride billIdOverride = new ParameterOverride("billId", billId);
            // BillReturn receives the bill id through a constructor override and follows the same
            // add-once-then-focus region pattern as the search view.
            ViewPart billReturn = AppContext.Container.Resolve<BillReturn>("billId", billIdOverride);

            if (!RegionManager.Instance.GetRegion(POSRegions.TaskPad).ContainsView("BillReturn"))
            {
                RegionManager.Instance.GetRegion(POSRegions.TaskPad).AddView(billReturn, "BillReturn");
                RegionManager.Instance.GetRegion(POSRegions.TaskPad).ShowView("BillReturn");
            }
            billReturn.Focus();
            return true;
        }

        #endregion Bill Operations

        #region MVP Properties

        /// <summary>
        /// The leading "&amp;" makes the first letter a mnemonic, e.g. "Void" becomes "&amp;Void",
        /// giving Alt+V.
        /// </summary>
        public string ActionButtonText { get { return "&" + _billOperation; } }
        public bool AllowEditing { get { return false; } }
        /// <summary>
        /// Void and Reprint check a permission whose name depends on the terminal mode, with a
        /// different name in BOS mode. Return is always enabled, and any other operation string,
        /// compared case-sensitively, disables the button.
        /// </summary>
        public bool ActionButtonEnabled
        {
            get
            {
                if (_billOperation == "Void")
                {
                    if (_terminal.POSMode == POSMode.BOS)
                        return _invoice.IsExecuteAllowed("POSBillVoid");
                    else
                        return _invoice.IsExecuteAllowed("Void");
                }
                else if (_billOperation == "Reprint")
                {
                    if (_terminal.POSMode == POSMode.BOS)
                        return _invoice.IsExecuteAllowed("POSBillReprint");
                    else
                        return _invoice.IsExecuteAllowed("Reprint");
                }
                else if (_billOperation == "Return")
                {
                    return true;
                }
                return false;
            }
        }

        #region Data Binding

        /// <summary>
        /// The placeholder table is replaced at once by the GetBills result. The rest only attaches
        /// extended grid properties: hidden id and selection columns, captions, date/time formats,
        /// and widths that add up to 100% (30+25+20+25). The terminal column gets a caption but no
        /// width. OnDataBindingChanged then tells the base class to refresh.
        /// </summary>
        protected override void BindToDomainModels()
        {           

            billList = new POSBillItemCollection.BillSearchListDataTable();
            billList = _invoice.GetBills(_query); // Get list of bills within query range.
            _invoiceListBindingSource.DataSource = billList;

            Utilities.AddTableProperty(billList, ExtendedTableProperties.CurrentRowPointer, false);
            Utilities.AddTableProperty(billList, ExtendedTableProperties.GridLines, "N");
            Utilities.AddTableProperty(billList, ExtendedTableProperties.ListMode, true);
            Utilities.AddTableProperty(billList, ExtendedTableProperties.RowHeight, 25);

            //Set visibility of the columns of table
            Utilities.AddColumnProperty(billList.POSBillIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(billList.SelectionColumn, ExtendedColumnProperties.Visible, false);

            //Set caption to the columns of table
            Utilities.AddColumnProperty(billList.BillNoColumn, ExtendedColumnProperties.Caption, "Bill No.");
            Utilities.AddColumnProperty(billList.BillDateColumn, ExtendedColumnProperties.Caption, "Bill Date");
            Utilities.AddColumnProperty(billList.BillTimeColumn, ExtendedColumnProperties.Caption, "Bill Time");
            Utilities.AddColumnProperty(billList.NetAmtColumn, ExtendedColumnProperties.Caption, "Net Amount");
            Utilities.AddColumnProperty(billList.TerminalNameColumn, ExtendedColumnProperties.Caption, "Terminal");

            //Formatting the column display
            Utilities.AddColumnProperty(billList.BillDateColumn, ExtendedColumnProperties.Format, "dd/MM/yyyy");
            Utilities.AddColumnProperty(billList.BillTimeColumn, ExtendedColumnProperties.Format, "HH:mm:ss");

            //Set column width for display
            Utilities.AddColumnProperty(billList.BillNoColumn, ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(billList.BillDateColumn, ExtendedColumnProperties.WidthInPercentage, 25);
            Utilities.AddColumnProperty(billList.BillTimeColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(billList.NetAmtColumn, ExtendedColumnProperties.WidthInPercentage, 25);

            Utilities.AddTableProperty(billList, ExtendedTableProperties.FilterStyle, 'D');

            //Update the base with the modified bindings
            base.OnDataBindingChanged();
        }

        protected override void UnbindFromDomainModels()
        {
        }

        #endregion Data Binding

        #endregion MVP Properties

        /// <summary>
        /// Maps a locked-document type to a user-facing label and returns "Unknown Document Type"
        /// for any value not listed.
        /// </summary>
        private string GetLockedDocumentTypeDisplay(LockedDocumentTypes documentType)
        {
            if (documentType == LockedDocumentTypes.AuditCycle)
                return "Audit Cycle";
            else if (documentType == LockedDocumentTypes.AuditJournal)
                return "Audit Journal";
            else if (documentType == LockedDocumentTypes.DirectGoodsReceiveDocument)
                return "Goods Receive Document";
            else if (documentType == LockedDocumentTypes.DirectGoodsReturnDocument)
                return "Goods Return Document";
            else if (documentType == LockedDocumentTypes.GoodsReceiveAdvicePacket)
                return "Goods Receive Advice Packet";
            else if (documentType == LockedDocumentTypes.Invoice)
                return "Bill";
            else if (documentType == LockedDocumentTypes.POSCreditNote)
                return "Credit Note";
            else if (documentType == LockedDocumentTypes.POSSettlement)
                return "Settlement";
            else if (documentType == LockedDocumentTypes.StockTransfer)
                return "Stock Transfer";
            else
                return "Unknown Document Type";
        }

        /// <summary>
        /// Id of the bill in the binding source's current row, or 0 when there is none;
        /// ShowBillDetail reads it.
        /// </summary>
        private int _poBillId;
        /// <summary>
        /// Keeps _poBillId in step with the selection, so the detail dialog needs no access to the
        /// row.
        /// </summary>
        private void _invoiceListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_invoiceListBindingSource.Current == null)
            {
                _poBillId = 0;
                return;
            }
            DataRow billRow = ((DataRowView)_invoiceListBindingSource.Current).Row;
            _poBillId = billRow["POSBillId"].ToInt(0);
        }

        /// <summary>
        /// Opens the detail dialog only for a positive cached id. The detail is loaded before the
        /// modal form opens, and the form and presenter are disposed after it closes.
        /// </summary>
        public void ShowBillDetail()
        {
            var presenter = new Presenter.BillDetailPresenter(_poBillId);
            if (_poBillId > 0)
            {
                presenter.LoadBillDet(_poBillId);
                Form reasonForm = WindowsHelper.LoadControlInForm(presenter.UI, "Bill Detail", true);
                reasonForm.MaximizeBox = false;
                reasonForm.MinimizeBox = false;
                reasonForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                DialogResult reasonResult = reasonForm.ShowDialog();
                WindowsHelper.UnloadControlFromForm(reasonForm, presenter.UI);
                reasonForm.Dispose();
                presenter.Dispose();
            }
        }
    }
}
