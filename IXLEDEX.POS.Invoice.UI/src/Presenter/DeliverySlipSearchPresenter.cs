/*
 * Presents a search screen for delivery slips and runs one operation on the selected grid rows,
 * chosen by the operation string given to the constructor: PICK adds slip items to the current
 * invoice, VOID voids slips, and REPRINT prints a slip again. A separate button voids the selected
 * slips and loads their items into a fresh invoice, and a link exports one slip's report data and
 * template to the desktop. The constructor builds the xctlSearchDeliverySlip control, wires its
 * buttons and grid events, resolves the invoice, task and terminal services through Unity, and
 * sets button text, layout and date-field state for the operation. A search builds SQL text from
 * the filter fields and the invoice's customer, fetches rows through IInvoice.GetDeliverySlips and
 * binds them to the grid. The deliverySlipList table is shared state: each search replaces it, and
 * both void paths remove voided rows from it so the grid drops them without a new search.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Reporting;
using VeldeBex.Security.Business;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using IXLEDEX.Common;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.DataAccess;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.Report.UI;
using NPOS.Types.Reporting.POS;
using NPOS.Types.Terminal;

using CustomerInfo = NPOS.Types.Customer.CustomerInfo;
namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    public class DeliverySlipSearchPresenter : PresenterBase
    {
        /// <summary>
        /// Holds the same object as the inherited UI property, typed as the concrete control so its
        /// buttons, fields and grid view can be reached directly.
        /// </summary>
        private IXLEDEX.POS.Invoice.UI.xctlSearchDeliverySlip _ui;
        /// <summary>
        /// The three services are resolved once in the constructor and used by every handler;
        /// _invoice is the current bill that picked slips and recreated items are written into.
        /// </summary>
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
        /// <summary>
        /// SQL text for the single-slip lookup built inside the void-and-recreate loop; only that
        /// method writes it.
        /// </summary>
        private string _query;
        /// <summary>
        /// Compared after ToUpper, so "pick", "Pick" and "PICK" behave the same; a value other than
        /// PICK, VOID or REPRINT leaves the main button with no action.
        /// </summary>
        private string _deliverySlipOperation;
        private string _barCode;
        /// <summary>
        /// _priceSelected, _applicableRSP and _applicableMRP are written only by
        /// HandleMultiPriceListClosed, from the comma-separated text it receives.
        /// </summary>
        private decimal? _applicableMRP;
        private decimal? _applicableRSP;
        private decimal? _finalQty;
        private decimal? _finalRSP;
        private int _priceSelected;
        private int _priceAndQtyChangeAccepted;
        private int _selectedItemSerial;
        /// <summary>
        /// Set to true at the start of the void-and-recreate handler, before the user confirms.
        /// </summary>
        private bool itemRePopulationFlag;

        /// <summary>
        /// Rows of the last search and the grid's data source; null until the first search, emptied
        /// by Reset, and trimmed row by row as slips are voided.
        /// </summary>
        POSBillItemCollection.DeliverySlipListDataTable deliverySlipList;
        POSBillItemCollection.POSBillDeliverySlipsDataTable deliverySlip;

        /// <summary>
        /// Raised once for every slip added in PICK mode; the constructor also registers this event
        /// with ApplicationEventBroker under the same name, so broker subscribers receive it as
        /// well.
        /// </summary>
        public event EventHandler<GlobalEventArgs> DeliverySlipPicked;
        private void OnDeliverySlipPicked(object sender, GlobalEventArgs e)
        {
            // The null check keeps raising the event from throwing when nothing is subscribed.
            if (DeliverySlipPicked != null)
                DeliverySlipPicked(sender, e);
        }

        /// <summary>
        /// Follows the same null-checked raising pattern as DeliverySlipPicked.
        /// </summary>
        public event EventHandler<GlobalEventArgs> DeliverySlipRemoved;
        private void OnDeliverySlipRemoved(object sender, GlobalEventArgs e)
        {
            if (DeliverySlipRemoved != null)
                DeliverySlipRemoved(sender, e);
        }

        /// <summary>
        /// deliverySlipOperation selects the mode for the lifetime of this presenter; it must not
        /// be null, because every mode check calls ToUpper on it.
        /// </summary>
        public DeliverySlipSearchPresenter(string deliverySlipOperation)
        {
            UI = new IXLEDEX.POS.Invoice.UI.xctlSearchDeliverySlip();

            // UI must be assigned before the cast, since _ui is only a typed view of that same
            // control.
            _ui = (IXLEDEX.POS.Invoice.UI.xctlSearchDeliverySlip)UI;
            _deliverySlipOperation = deliverySlipOperation;

            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.btnSearch.Click += new EventHandler(btnSearch_Click);
            _ui.btnReset.Click += new EventHandler(btnReset_Click);
            _ui.btnDSOperations.Click += new EventHandler(btnDSOperations_Click);

            _ui.gridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(gridView1_KeyDown);
            _ui.gridView1.DoubleClick += new EventHandler(gridView1_DoubleClick);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            _ui.gridView1.DataSourceChanged += new EventHandler(gridView1_DataSourceChanged);
            // The button named btnExportReportData runs btnVoidRecreate_Click, the
            // void-and-recreate operation, while the link next to it runs the data export.
            _ui.btnExportReportData.Click += new EventHandler(btnVoidRecreate_Click);
            _ui.lnkExportReportData.Click += new EventHandler(lnkExportReportData_Click);

            // The result list is left out of the tab order until the grid has rows;
            // gridView1_DataSourceChanged turns it back on.
            _ui.xctlDeliverySlipList.TabStop = false;

            _ui.txtAmtFrom.Enter += new EventHandler(txtAmtFrom_Enter);
            _ui.txtAmtTo.Enter += new EventHandler(txtAmtTo_Enter);

            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();

            // The date pickers are disabled in PICK mode, but the search still adds both of them
            // as conditions, so the range stays at the values set below and on Reset.
            if (_deliverySlipOperation.ToUpper() == "PICK")
            {
                _ui.dtDateFrom.Enabled = false;
                _ui.dtDateTo.Enabled = false;
                _ui.btnDSOperations.Text = "&Add";
            }
            // This if/else runs for every mode: only VOID shows the extra button beside the main
            // one, and PICK, REPRINT and any other value fall into the else branch, which hides it
            // and moves the main button.
            if (_deliverySlipOperation.ToUpper() == "VOID")
            {
                _ui.btnExportReportData.Visible = true;
                // Fixed pixel positions in the control's client area place the two buttons side by
                // side; the else branch moves the main button into the hidden button's place.
                _ui.btnExportReportData.Location = new System.Drawing.Point(283, 496);
                _ui.btnDSOperations.Location = new System.Drawing.Point(202, 496);
                _ui.btnDSOperations.Text = "&Void";
            }
            else
            {
                _ui.btnExportReportData.Visible = false;
                _ui.btnExportReportData.Location = new System.Drawing.Point(202, 496);
                _ui.btnDSOperations.Location = new System.Drawing.Point(390, 496);
            }

            // REPRINT locks the date range in the same way as PICK.
            if (_deliverySlipOperation.ToUpper() == "REPRINT")
            {
                _ui.dtDateFrom.Enabled = false;
                _ui.dtDateTo.Enabled = false;
                _ui.btnDSOperations.Text = "&Reprint";
            }

            // Both pickers start at the current date and time; btnReset_Click restores the same
            // values.
            _ui.dtDateFrom.DateTime = DateTime.Now;
            _ui.dtDateTo.DateTime = DateTime.Now;

            // Lets broker subscribers listen for DeliverySlipPicked without holding a reference to
            // this presenter.
            ApplicationEventBroker.Instance.RegisterPublisher("DeliverySlipPicked", this, "DeliverySlipPicked");
        }

        /// <summary>
        /// Setting DialogResult before Close lets the code that showed the hosting form through
        /// ShowDialog see Cancel.
        /// </summary>
        void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                _ui.FindForm().DialogResult = System.Windows.Forms.DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // The exception policy decides whether the error is handled here; a true result
                // rethrows with "throw;", which keeps the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Restores every filter to its starting value and empties the current results without
        /// running a new search.
        /// </summary>
        void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                _ui.txtBarcode.Text = string.Empty;
                _ui.txtDeliverySlip.Text = string.Empty;
                _ui.dtDateFrom.DateTime = DateTime.Now;
                _ui.dtDateTo.DateTime = DateTime.Now;
                _ui.txtAmtFrom.Text = null;
                _ui.txtAmtTo.Text = null;
                // The null check covers Reset being pressed before any search; DataTable.Reset
                // drops the table's rows and also its columns.
                if (deliverySlipList != null)
                    deliverySlipList.Reset();
                _ui.dtDateFrom.Focus();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        void btnSearch_Click(object sender, EventArgs e)
        {
            ApplyFilterInDSList();
        }

        /// <summary>
        /// Builds one SQL string from the filter fields, the mode and the invoice's customer, runs
        /// it through _invoice.GetDeliverySlips and binds the returned table to the grid. An empty
        /// filter field becomes the SQL literal NULL, so isnull(NULL, column) compares the column
        /// with itself and that condition matches every row.
        /// </summary>
        void ApplyFilterInDSList()
        {
            string whereClause = String.Empty;
            string query = string.Empty;

            string deliverySlipFilter = string.Empty;
            string barcodeItemFilter = string.Empty;
            string dateFilter = string.Empty;
            string amountFilter = string.Empty;

            // Example: "A12" becomes '%A12%', so slipno LIKE '%A12%' matches any slip number
            // containing A12. Single quotes are doubled to keep the literal closed, and a field
            // holding only spaces trims to '%%', which matches any slip number.
            deliverySlipFilter = string.IsNullOrEmpty(_ui.txtDeliverySlip.Text) ? "NULL" : "'%" + _ui.txtDeliverySlip.Text.Trim().Replace("'", "''") + "%'";
            // The barcode is not trimmed and is matched exactly, either against the item's Barcode
            // or against its ItemId, so an item id typed here also finds the slip.
            barcodeItemFilter = string.IsNullOrEmpty(_ui.txtBarcode.Text) ? "NULL" : "'" + _ui.txtBarcode.Text.Replace("'", "''") + "'";

            if (!string.IsNullOrEmpty(_ui.txtAmtFrom.Text) && !string.IsNullOrEmpty(_ui.txtAmtTo.Text))
            {
                // Example: From 500 and To 100 shows the error and returns before querying, so the
                // grid keeps the previous results.
                if (Convert.ToDouble(_ui.txtAmtFrom.Text) > Convert.ToDouble(_ui.txtAmtTo.Text))
                {
                    WindowsHelper.ShowMessage("Amount From can not be greater than Amount To", MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return;
                }
            }

            // The DateTime value is boxed into an object, so this null check and the one for
            // toDate are always true, and both date conditions are always added.
            object fromDate = _ui.dtDateFrom.DateTime;

            if (fromDate != null)
                dateFilter = " AND" + Utilities.CreateSQLDateFilter("b2.SlipDate", ">=", _ui.dtDateFrom.DateTime);
            else
                dateFilter = "";

            object toDate = _ui.dtDateTo.DateTime;

            if (toDate != null)
                dateFilter += " AND" + Utilities.CreateSQLDateFilter("b2.SlipDate", "<=", DBValueToCLRConverter.ToDateTime(_ui.dtDateTo.DateTime, DateTime.Now));
            else
                dateFilter += "";

            // Parsing uses the current culture while output uses the invariant culture, so the SQL
            // always gets a '.' decimal point; for example, 99.5 gives " AND DSNetAmt >=99.5".
            if (!string.IsNullOrEmpty(_ui.txtAmtFrom.Text))
                amountFilter = " AND DSNetAmt >=" + Convert.ToDouble(_ui.txtAmtFrom.Text).ToString(System.Globalization.CultureInfo.InvariantCulture);
            else
                amountFilter = "";

            if (!string.IsNullOrEmpty(_ui.txtAmtTo.Text))
                amountFilter += " AND DSNetAmt <=" + Convert.ToDouble(_ui.txtAmtTo.Text).ToString(System.Globalization.CultureInfo.InvariantCulture);
            else
                amountFilter += "";

            // When the invoice has a customer, this condition is appended only to the last SELECT
            // of the UNION below, so that branch returns only slips without a customer.
            string customerFilter = string.Empty;
            if (_invoice.Customer.CustomerId != null && _invoice.Customer.CustomerId.Trim() != "")
                customerFilter = " AND b1.CustomerId IS NULL";
            else customerFilter = "";

            // With a customer set, the query is two SELECTs joined by UNION: the first is limited
            // to that customer's slips, the second is completed after the mode branches. Every
            // branch keeps only slips whose items have no POSBillId, meaning slips not yet tied to
            // a bill.
            if (_deliverySlipOperation.ToUpper() == "PICK")
            {
                if (_invoice.Customer.CustomerId != null && _invoice.Customer.CustomerId.Trim() != "")
                    query = "SELECT b1.DeliverySlipId,b1.slipno,b1.slipdate,b1.DSNetAmt, b1.NetQty, b1.TerminalId, b1.TerMinalName, b1.StockPointId, b1.StockPointName, b1.StockPointType, b1.Remarks, b1.CustomerId, b1.CustomerName, b1.Mobile "
                    + " FROM v_DeliverySlip b1 "
                    + " WHERE b1.DeliverySlipId in "
                    + " (SELECT  b2.DeliverySlipId FROM v_DeliverySlipItem b2 "
                    + " WHERE  b2.slipno Like isnull(" + deliverySlipFilter
                    + ",slipno) AND (b2.Barcode = isnull(" + barcodeItemFilter + ",b2.Barcode) OR b2.ItemId = isnull("
                    + barcodeItemFilter + ",b2.ItemId)) " + dateFilter + amountFilter
                    + "AND POSBillId is null) "
                    + amountFilter + " AND b1.CustomerId = '" + _invoice.Customer.CustomerId.Replace("'", "''") + "' UNION ";

                // The subquery of this SELECT is left open on purpose; the line after the mode
                // branches appends the closing parenthesis, the outer amount and customer filters,
                // and the sort order.
                query += "SELECT b1.DeliverySlipId,b1.slipno,b1.slipdate,b1.DSNetAmt, b1.NetQty, b1.TerminalId, b1.TerMinalName, b1.StockPointId, b1.StockPointName, b1.StockPointType, b1.Remarks, b1.CustomerId, b1.CustomerName, b1.Mobile "
                   + " FROM v_DeliverySlip b1 "
                   + " WHERE b1.DeliverySlipId in "
                   + " (SELECT  b2.DeliverySlipId FROM v_DeliverySlipItem b2 "
                   + " WHERE  b2.slipno Like isnull(" + deliverySlipFilter
                   + ",slipno) AND (b2.Barcode = isnull(" + barcodeItemFilter + ",b2.Barcode) OR b2.ItemId = isnull("
                   + barcodeItemFilter + ",b2.ItemId)) " + dateFilter + amountFilter
                   + "AND POSBillId is null ";
            }
            else
            {
                // VOID mode builds the same text as PICK, with the amount filter both inside the
                // subquery and on the outer rows.
                if (_deliverySlipOperation.ToUpper() == "VOID")
                {
                    if (_invoice.Customer.CustomerId != null && _invoice.Customer.CustomerId.Trim() != "")
                        query = "SELECT b1.DeliverySlipId,b1.slipno,b1.slipdate,b1.DSNetAmt, b1.NetQty, b1.TerminalId, b1.TerMinalName, b1.StockPointId, b1.StockPointName, b1.StockPointType, b1.Remarks, b1.CustomerId, b1.CustomerName, b1.Mobile "
                    + " FROM v_DeliverySlip b1 "
                    + " WHERE b1.DeliverySlipId in "
                    + " (SELECT  b2.DeliverySlipId FROM v_DeliverySlipItem b2 "
                    + " WHERE  b2.slipno Like isnull(" + deliverySlipFilter
                    + ",slipno) AND (b2.Barcode = isnull(" + barcodeItemFilter + ",b2.Barcode) OR b2.ItemId = isnull("
                    + barcodeItemFilter + ",b2.ItemId)) " + dateFilter + amountFilter
                    + "AND POSBillId is null) "
                    + amountFilter + " AND b1.CustomerId = '" + _invoice.Customer.CustomerId.Replace("'", "''") + "' UNION ";

                    query += "SELECT b1.DeliverySlipId,b1.slipno,b1.slipdate,b1.DSNetAmt, b1.NetQty, b1.TerminalId, b1.TerMinalName, b1.StockPointId, b1.StockPointName, b1.StockPointType, b1.Remarks, b1.CustomerId, b1.CustomerName, b1.Mobile "
                       + " FROM v_DeliverySlip b1 "
                       + " WHERE b1.DeliverySlipId in "
                       + " (SELECT  b2.DeliverySlipId FROM v_DeliverySlipItem b2 "
                       + " WHERE  b2.slipno Like isnull(" + deliverySlipFilter
                       + ",slipno) AND (b2.Barcode = isnull(" + barcodeItemFilter + ",b2.Barcode) OR b2.ItemId = isnull("
                       + barcodeItemFilter + ",b2.ItemId)) " + dateFilter + amountFilter
                       + "AND POSBillId is null ";
                }
                else
                {
                    // Any other mode, such as REPRINT, leaves amountFilter out of the subquery, so
                    // amounts are checked only on the outer b1 rows.
                    if (_invoice.Customer.CustomerId != null && _invoice.Customer.CustomerId.Trim() != "")
                        query = "SELECT b1.DeliverySlipId,b1.slipno,b1.slipdate,b1.DSNetAmt, b1.NetQty, b1.TerminalId, b1.TerMinalName, b1.StockPointId, b1.StockPointName, b1.StockPointType, b1.Remarks,  b1.CustomerId, b1.CustomerName, b1.Mobile "
                    + " FROM v_DeliverySlip b1 "
                    + " WHERE b1.DeliverySlipId in "
                    + " (SELECT  b2.DeliverySlipId FROM v_DeliverySlipItem b2 "
                    + " WHERE  b2.slipno Like isnull(" + deliverySlipFilter
                    + ",slipno) AND (b2.Barcode = isnull(" + barcodeItemFilter + ",b2.Barcode) OR b2.ItemId = isnull("
                    + barcodeItemFilter + ",b2.ItemId)) " + dateFilter
                    + "AND POSBillId is null) "
                    + amountFilter + " AND b1.CustomerId = '" + _invoice.Customer.CustomerId.Replace("'", "''") + "' UNION ";

                    query += "SELECT b1.DeliverySlipId,b1.slipno,b1.slipdate,b1.DSNetAmt, b1.NetQty, b1.TerminalId, b1.TerMinalName, b1.StockPointId, b1.StockPointName, b1.StockPointType, b1.Remarks, b1.CustomerId, b1.CustomerName, b1.Mobile "
                       + " FROM v_DeliverySlip b1 "
                       + " WHERE b1.DeliverySlipId in "
                       + " (SELECT  b2.DeliverySlipId FROM v_DeliverySlipItem b2 "
                       + " WHERE  b2.slipno Like isnull(" + deliverySlipFilter
                       + ",slipno) AND (b2.Barcode = isnull(" + barcodeItemFilter + ",b2.Barcode) OR b2.ItemId = isnull("
                       + barcodeItemFilter + ",b2.ItemId)) " + dateFilter
                       + "AND POSBillId is null ";
                }
            }

            // Trace with customer C: the query ends as "... b1.CustomerId = 'C' UNION SELECT ...
            // (subquery) AND DSNetAmt ... AND b1.CustomerId IS NULL order by ...", so the results
            // are C's slips plus slips with no customer. Without a customer, only the single
            // SELECT runs, with no customer condition. Rows are sorted by customer and then newest
            // first.
            query += ")" + amountFilter + customerFilter + " order by b1.CustomerId desc, b1.slipdate desc, b1.slipno desc";

            // The new empty table is replaced at once by the table GetDeliverySlips returns.
            deliverySlipList = new POSBillItemCollection.DeliverySlipListDataTable();

            deliverySlipList = _invoice.GetDeliverySlips(query);

            _ui.DeliverySlipBindingSource.DataSource = deliverySlipList;

            // Focus moves to the list only when rows came back, so Enter or a double-click can act
            // on them at once.
            if (deliverySlipList.Rows.Count > 0)
                _ui.xctlDeliverySlipList.Focus();
        }

        /// <summary>
        /// Dispatches on the mode string; every branch reads its values from the grid's currently
        /// selected rows.
        /// </summary>
        void btnDSOperations_Click(object sender, EventArgs e)
        {
            if (_deliverySlipOperation.ToUpper() == "PICK")
            {
                try
                {
                    // All slip numbers and customer ids are read by row handle before the loop
                    // starts adding anything.
                    int[] selectedRow = _ui.gridView1.GetSelectedRows();
                    string[] slipNos = selectedRow.Select(h => Convert.ToString(_ui.gridView1.GetRowCellValue(h, "SlipNo"))).ToArray();
                    string[] custIds = selectedRow.Select(h => Convert.ToString(_ui.gridView1.GetRowCellValue(h, "CustomerId"))).ToArray();
                    for (int s = 0; s < selectedRow.Length; s++)
                    {
                        string slipNo = slipNos[s];
                        string custId = custIds[s];

                        // Both the invoice and the slip have a customer: a mismatch stops the loop
                        // at that slip. Example: invoice customer A with selected slips of A and
                        // then B adds the A slip and rejects the B slip.
                        if (!string.IsNullOrEmpty(_invoice.Customer.CustomerId) && !string.IsNullOrEmpty(custId))
                        {
                            if (_invoice.Customer.CustomerId != custId)
                            {
                                WindowsHelper.ShowMessage("You cannot tag different customer's delivery slip in a single bill.", MessageBoxIcon.Error);
                                return;
                            }
                        }

                        // The invoice has no customer but the slip does: OK loads that customer
                        // onto the invoice, so later slips in the loop meet the mismatch check
                        // above; Cancel stops the loop, and slips added earlier stay on the
                        // invoice.
                        if (string.IsNullOrEmpty(_invoice.Customer.CustomerId) && !string.IsNullOrEmpty(custId))
                        {
                            if (WindowsHelper.ShowMessage("Do you want to add customer as defined in Delivery Slip?", MessageBoxIcon.Question, MessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                var cust = CustomerInfo.Get(custId);

                                // For EMR loyalty, the display text from the EMR lookup replaces
                                // the customer's EMRCustomerInfoDisplay only when the lookup
                                // returned some text.
                                if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
                                {
                                    var emrCustomerDisplay = "";
                                    var emr = Unity.Instance.Resolve<EMRIntegrator>();
                                    emr.LoadSettings();
                                    emr.GetCustomerInfo(cust.Mobile, cust.ISDCode, cust.MembershipNumber, cust.IsEmployee, out emrCustomerDisplay);
                                    if (!string.IsNullOrEmpty(emrCustomerDisplay))
                                        cust.EMRCustomerInfoDisplay = emrCustomerDisplay;
                                }

                                _invoice.AssignCustomer(cust, false);
                            }
                            else
                                return;
                        }

                        // Adds the slip's items to the current invoice; the picked event then
                        // fires once for each slip.
                        _invoice.AddItemsByDeliverySlip(slipNo, DeliverySlipOperations.Add);
                        OnDeliverySlipPicked(this, new GlobalEventArgs(EventArgs.Empty));
                        // Re-running the search rebinds the grid. The slip numbers and customers
                        // were read before the loop, so later iterations do not depend on the
                        // refreshed grid.
                        ApplyFilterInDSList();
                    }
                }
                catch (InvalidDeliverySlipException idsEx)
                {
                    // InvalidDeliverySlipException shows its own MessageText; any other exception
                    // shows its Message. In both cases the loop stops at the failing slip.
                    WindowsHelper.ShowMessage(idsEx.MessageText, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Error, MessageBoxButtons.OK);
                }
            }
            else if (_deliverySlipOperation.ToUpper() == "VOID")
            {
                try
                {
                    // Returns with no prompt when the grid has no rows.
                    if (_ui.gridView1.RowCount == 0)
                        return;

                    // The VoidSlipReasonRequired policy chooses between a reason dialog and a
                    // plain Yes/No confirmation; the reason and remarks default to empty strings
                    // when no dialog is shown.
                    bool isReasonRequired = DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("VoidSlipReasonRequired"));
                    string reasonId = string.Empty;
                    string remarks = string.Empty;
                    if (isReasonRequired)
                    {

                        var reasonPres = new VoidDeliverySlipReasonPresenter();
                        Form frm = WindowsHelper.LoadControlInForm(reasonPres.UI, "Select Reason", true);
                        frm.MaximizeBox = false;
                        frm.MinimizeBox = false;
                        frm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                        // The dialog blocks until it closes; the control is detached and the form
                        // disposed before SelectedReasonId and Remarks are read from the
                        // presenter.
                        DialogResult res = frm.ShowDialog();
                        WindowsHelper.UnloadControlFromForm(frm, reasonPres.UI);
                        frm.Dispose();
                        if (res == DialogResult.OK)
                        {
                            reasonId = reasonPres.SelectedReasonId;
                            remarks = reasonPres.Remarks;
                        }
                        // Only Cancel aborts; a result other than OK or Cancel continues with an
                        // empty reason and remarks.
                        if (res == DialogResult.Cancel)
                        {
                            WindowsHelper.ShowMessage("Reason entry is mandatory to void a delivery slip as per policy. Void operation was not performed.", MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else
                    {
                        if (WindowsHelper.ShowMessage("Are you sure you want to void this Delivery Slip?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No)
                            return;
                    }

                    int[] selectedRow = _ui.gridView1.GetSelectedRows();
                    // The ids are read before the loop because the loop removes rows from the
                    // bound table, which changes the grid's row handles.
                    int[] dsIds = selectedRow.Select(h => Convert.ToInt32(_ui.gridView1.GetRowCellValue(h, "DeliverySlipId"))).ToArray();
                    for (int s = 0; s < selectedRow.Length; s++)
                    {
                        int DSId = dsIds[s];
                        string errorDetail = string.Empty;

                        // A slip that cannot be voided shows the detail text and stops the loop;
                        // slips voided earlier in the loop stay voided and out of the list.
                        if (!_invoice.CanVoidDeliverySlip(DSId, out errorDetail))
                        {
                            WindowsHelper.ShowMessage(errorDetail, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                            return;
                        }
                        _invoice.VoidDeliverySlip(DSId, reasonId, remarks);

                        // Removes the voided slip from the bound table so the grid drops it
                        // without a new search; no row is removed when the id is not in the table.
                        DataRow[] row = deliverySlipList.Select("DeliverySlipId = " + DSId);
                        if (row.Length > 0)
                            deliverySlipList.Rows.Remove(row[0]);

                        // The AllowVoidSlipPrinting policy is read for every slip, and when it is
                        // set one copy of the voided slip is printed.
                        bool allowPrint = DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("AllowVoidSlipPrinting"));
                        if(allowPrint)
                            TerminalPrintManager.Print(ReportType.VoidedDeliverySlip, DSId, _invoice.OnlinePrintingState, 1);
                    }
                    // Shown once, after every selected slip has been voided.
                    WindowsHelper.ShowMessage("Delivery slip is made void successfully", MessageBoxIcon.Information);
                }
                catch (InvalidDeliverySlipException idsEx)
                {
                    WindowsHelper.ShowMessage(idsEx.MessageText, MessageBoxIcon.Error, MessageBoxButtons.OK);
                }
                catch (Exception ex)
                {
                    WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Error, MessageBoxButtons.OK);
                }
            }
            else if (_deliverySlipOperation.ToUpper() == "REPRINT")
            {
                // REPRINT prints only the first selected row, even when several rows are selected.
                int[] selectedRow = _ui.gridView1.GetSelectedRows();
                if (selectedRow.Length == 0)
                {
                    WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_BillSelection")), MessageBoxIcon.Warning, MessageBoxButtons.OK);
                    return;
                }

                int deliverySlipId = Convert.ToInt32(_ui.gridView1.GetRowCellValue(selectedRow[0], "DeliverySlipId"));

                try
                {
                    int printCount = 1;

                    // The print count is raised only after Print returns; if printing throws, the
                    // count stays unchanged.
                    TerminalPrintManager.Print(ReportType.DeliverySlip, deliverySlipId, _invoice.OnlinePrintingState, printCount);
                    _invoice.IncrementDeliverySlipPrintCount(deliverySlipId, printCount);
                }
                catch (Exception ex)
                {
                    // The error is logged to file before the user sees its type and message.
                    Logger.LogToFile("Error while printing delivery slip - DeliverySlipSearchPresentation.ReprintBill()...");
                    Logger.LogError(ex);

                    string message = "Error occured while printing the Delivery Slip. Reason is specified below. For detailed error information, refer the log file." + Environment.NewLine + Environment.NewLine + ex.GetType().Name + ": " + ex.Message;
                    WindowsHelper.ShowMessage(message, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Enter on the grid runs the mode's main button, just as a double-click on a row does.
        /// </summary>
        void gridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                _ui.btnDSOperations.PerformClick();
            }
        }

        /// <summary>
        /// Works out what was under the mouse so that double-clicks on headers or empty space do
        /// nothing.
        /// </summary>
        void gridView1_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                GridView view = (GridView)sender;
                System.Drawing.Point pt = view.GridControl.PointToClient(Control.MousePosition);
                GridHitInfo info = view.CalcHitInfo(pt);
                if (!info.InRow && !info.InRowCell) return;

                _ui.btnDSOperations.PerformClick();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Escape anywhere in the control cancels; Enter sends a TAB keystroke, which moves focus
        /// to the next control.
        /// </summary>
        void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                _ui.btnCancel.PerformClick();
            if (e.KeyCode == Keys.Return)
            {
                SendKeys.Send("{TAB}");
            }
        }

        private void gridView1_DataSourceChanged(object sender, EventArgs e)
        {
            // Keeps the result list in the tab order only while the grid has rows.
            _ui.xctlDeliverySlipList.TabStop = _ui.gridView1.RowCount > 0;
        }

        /// <summary>
        /// Selecting the whole text on entry lets a typed amount replace the old one.
        /// </summary>
        private void txtAmtFrom_Enter(object sender, EventArgs e)
        {
            _ui.txtAmtFrom.SelectAll();
        }

        private void txtAmtTo_Enter(object sender, EventArgs e)
        {
            _ui.txtAmtTo.SelectAll();
        }

        /// <summary>
        /// Voids each selected slip and loads its items into a freshly cleared invoice. This runs
        /// only when the slip belongs to this terminal's stock point or has no customer. It stops
        /// at the first slip that fails a check, and slips handled before that one stay voided with
        /// their items loaded.
        /// </summary>
        private void btnVoidRecreate_Click(object sender, EventArgs e)
        {
            int[] selectedRow = _ui.gridView1.GetSelectedRows();
            if (selectedRow.Length != 0)
            {
                IInvoiceDataAccess dataAccess;
                DataSet TradesSet = new DataSet();
                dataAccess = Unity.Instance.Resolve<IInvoiceDataAccess>();
                DataSet ewTransResultSet = new DataSet();

                POSBillItemCollection.DeliverySlipListDataTable tblDeliverySlip = new POSBillItemCollection.DeliverySlipListDataTable();
                string dsCustomerId = string.Empty;
                string dsRemarks = string.Empty;
                // The current terminal's stock point is read once and compared with each slip's
                // stock point inside the loop.
                int currSPId = _terminal.StockPoint.StockPointId;

                itemRePopulationFlag = true;

                try
                {
                    if (_ui.gridView1.RowCount == 0)
                        return;

                    bool isReasonRequired = DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("VoidSlipReasonRequired"));
                    string reasonId = string.Empty;
                    string remarks = string.Empty;
                    if (isReasonRequired)
                    {

                        var reasonPres = new VoidDeliverySlipReasonPresenter();
                        Form frm = WindowsHelper.LoadControlInForm(reasonPres.UI, "Select Reason", true);
                        frm.MaximizeBox = false;
                        frm.MinimizeBox = false;
                        frm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                        DialogResult res = frm.ShowDialog();
                        WindowsHelper.UnloadControlFromForm(frm, reasonPres.UI);
                        frm.Dispose();
                        if (res == DialogResult.OK)
                        {
                            reasonId = reasonPres.SelectedReasonId;
                            remarks = reasonPres.Remarks;
                        }
                        if (res == DialogResult.Cancel)
                        {
                            WindowsHelper.ShowMessage("Reason entry is mandatory to void a delivery slip as per policy. Void operation was not performed.", MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else
                    {
                        if (WindowsHelper.ShowMessage("Are you sure you want to void and recreate this Delivery Slip? It will clear all the existing information.", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No)
                            return;
                    }
                    // The invoice is cleared only after the user confirms, so cancelling the
                    // reason dialog or answering No leaves the current bill untouched.
                    _invoice.clearDictionary();
                    _invoice.New();

                    int[] dsIds = selectedRow.Select(h => Convert.ToInt32(_ui.gridView1.GetRowCellValue(h, "DeliverySlipId"))).ToArray();
                    string[] dsNos = selectedRow.Select(h => Convert.ToString(_ui.gridView1.GetRowCellValue(h, "SlipNo"))).ToArray();
                    for (int s = 0; s < selectedRow.Length; s++)
                    {
                        int DSId = dsIds[s];
                        string DSNo = dsNos[s];

                        // Looks up the slip's header by its number, with Remarks and CustomerId
                        // turned into empty strings when they are null.
                        _query = "SELECT DeliverySlipId, SlipNo, SlipDate, TerminalId, TerMinalName, StockPointId, StockPointName, StockPointType, isnull(Remarks, '') as Remarks, isnull(CustomerId, '') as CustomerId, CustomerName, mobile, NetQty, DSNetAmt "
                               + " FROM v_DeliverySlip WHERE SlipNo = '" + DSNo.Replace("'", "''") + "'";

                        tblDeliverySlip = _invoice.GetDeliverySlips(_query);

                        // First() throws when the lookup returns no rows; the general catch below
                        // turns that into the error message.
                        int spId = DBValueToCLRConverter.ToInt(tblDeliverySlip.Select(d => d.StockPointId).Distinct().First(), 0);
                        string spName = DBValueToCLRConverter.ToString(tblDeliverySlip.Select(d => d.StockPointName).Distinct().First(), "");

                        if (tblDeliverySlip.Select(dsCustId => dsCustId.CustomerId).Distinct().Count() > 0)
                            dsCustomerId = DBValueToCLRConverter.ToString(tblDeliverySlip.Select(dsCustId => dsCustId.CustomerId).Distinct().First(), "");

                        if (tblDeliverySlip.Select(dsRmrks => dsRmrks.Remarks).Distinct().Count() > 0)
                            dsRemarks = DBValueToCLRConverter.ToString(tblDeliverySlip.Select(dsRmrks => dsRmrks.Remarks).Distinct().First(), "");

                        // Example: terminal stock point 5 with a slip from stock point 7 and
                        // customer "C1" shows the error and stops; the same slip with no customer
                        // is allowed.
                        if (currSPId == spId || string.IsNullOrEmpty(dsCustomerId))
                        {
                            string errorDetail = string.Empty;
                            if (!_invoice.CanVoidDeliverySlip(DSId, out errorDetail))
                            {
                                WindowsHelper.ShowMessage(errorDetail, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                                return;
                            }
                            // The slip's items are loaded into the new invoice before the slip is
                            // voided, and DeliverySlipOperations.None is passed rather than Add.
                            _invoice.AddItemsByDeliverySlipBeforeVoid(DSNo, DeliverySlipOperations.None);
                            _invoice.VoidDeliverySlip(DSId, reasonId, remarks);

                            DataRow[] row = deliverySlipList.Select("DeliverySlipId = " + DSId);
                            if (row.Length > 0)
                                deliverySlipList.Rows.Remove(row[0]);

                            bool allowPrint = DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("AllowVoidSlipPrinting"));
                            if(allowPrint)
                                TerminalPrintManager.Print(ReportType.VoidedDeliverySlip, DSId, _invoice.OnlinePrintingState, 1);
                        }
                        else
                        {
                            // Stops the loop here; slips already handled in earlier iterations are
                            // not rolled back.
                            WindowsHelper.ShowMessage("The stock points of the delivery slip(" + spName + ") and the current terminal are different. You can only use the Void option in this scenario.", MessageBoxIcon.Error, MessageBoxButtons.OK);
                            return;
                        }
                    }
                }
                catch (InvalidDeliverySlipException idsEx)
                {
                    // Both catches return, so the success message below appears only when the loop
                    // finishes without an error or an early return.
                    WindowsHelper.ShowMessage(idsEx.MessageText, MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return;
                }
                catch (Exception ex)
                {
                    WindowsHelper.ShowMessage("Error occurred while Void and Recreate operation, please try again. " + Convert.ToString(ex.Message), MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return;
                }
                WindowsHelper.ShowMessage("Delivery slip is made void and item(s) Recreated successfully.", MessageBoxIcon.Information);
            }
            else
            {
                // Nothing was selected; the invoice and the flag set above are left as they are.
                WindowsHelper.ShowMessage("Please select a Delivery slip to perform 'Void & Recreate' operation.", MessageBoxIcon.Information);
                return;
            }
        }

        /// <summary>
        /// Needs exactly one selected slip. It loads that slip's report data through the
        /// "DeliverySlipReport" data service and copies the terminal's report template into
        /// Desktop\DeliverySlipReportDesignData. It then writes the data there as XML with its
        /// schema. It has no try/catch of its own, so lnkExportReportData_Click handles its errors.
        /// </summary>
        public void ExportReportDesignData()
        {
            int[] selectedRow = _ui.gridView1.GetSelectedRows();

            if (selectedRow.Length > 1)
            {
                WindowsHelper.ShowMessage("Please select only one Delivery slip to export.", MessageBoxIcon.Error);
                return;
            }

            // No selection gives id 0, so an empty selection and a non-positive id both get the
            // same prompt.
            int deliverySlipId = selectedRow.Length == 0 ? 0 : Convert.ToInt32(_ui.gridView1.GetRowCellValue(selectedRow[0], "DeliverySlipId"));
            if (deliverySlipId <= 0)
            {
                WindowsHelper.ShowMessage("Please select a record to proceed.", MessageBoxIcon.Error);
                return;
            }

            string dataLoaderName = "DeliverySlipReport";
            IReportDataService reportGenerator = Unity.Instance.Resolve<IReportDataService>(dataLoaderName);
            IReportParameter parameter = new DeliverySlipDocumentParamId(deliverySlipId);
            DataSet dataSet = reportGenerator.GetReportData(parameter);

            string reportTemplate;
            // Terminal settings are looked up by machine name; without a configured layout the
            // default template from the system report path is used, otherwise the layout name plus
            // its report type is used as the file name.
            NPOS.Types.Terminal.TerminalInfo terminalInfo = NPOS.Types.Terminal.TerminalInfo.Get(Environment.MachineName);
            if (!terminalInfo.DeliverySlipReportSettings.ReportLayout.HasValue)
                reportTemplate = System.IO.Path.Combine(VeldeBex.AppContext.SystemReportPath, "DeliverySlipDefault.rpt");
            else
                reportTemplate = System.IO.Path.Combine(VeldeBex.AppContext.ReportLayoutPath, terminalInfo.DeliverySlipReportSettings.ReportLayout.LayoutName + terminalInfo.DeliverySlipReportSettings.ReportLayout.ReportType);

            string currentPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            // The folder is created on the first export and reused after that.
            string directory = currentPath + @"\" + dataLoaderName + "DesignData";
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            // The template keeps its file name and extension, and File.Copy with overwrite set to
            // true replaces the copy left by an earlier export.
            string destinationReport = directory + @"\" + System.IO.Path.GetFileNameWithoutExtension(reportTemplate) + System.IO.Path.GetExtension(reportTemplate);
            File.Copy(reportTemplate, destinationReport, true);

            // The XML file is named after the DataSet's name; any earlier file is deleted, and
            // WriteSchema stores the table structure together with the rows.
            string path = System.IO.Path.Combine(directory, dataSet.DataSetName + ".xml");

            if (File.Exists(path))
                File.Delete(path);

            dataSet.WriteXml(path, XmlWriteMode.WriteSchema);

            WindowsHelper.ShowMessage("Data exported successfully to Desktop\\DeliverySlipReportDesignData folder.", MessageBoxIcon.Information);
        }

        /// <summary>
        /// Sends export errors through the WinFormUIPolicy exception policy, which decides whether
        /// to rethrow.
        /// </summary>
        private void lnkExportReportData_Click(object sender, EventArgs e)
        {
            try
            {
                ExportReportDesignData();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        #region PopupUtilityMethods
        /// <summary>
        /// Splits a weight barcode of the form code, separator, quantity. Examples with '*':
        /// "12345" returns true with barcode left empty, so the caller keeps the scanned text;
        /// "12345*1.5" gives barcode "12345" and quantity 1.5; "12345*" gives quantity 0 and
        /// returns true; "1*2*3", "12345*abc" and "12345*0" return false. Only the first character
        /// of separatorCharacter is used, so an empty separator throws.
        /// </summary>
        private bool IsScannedBarcodeValid(string scannedString, string separatorCharacter, out string barcode, out decimal weightedQty)
        {
            barcode = string.Empty;
            weightedQty = 0;

            char delChar = separatorCharacter[0];

            if (scannedString.IndexOf(delChar) < 0)
                return true; //this is not a weight barcode

            // The separator test above runs on the untrimmed text, while the split runs on the
            // trimmed text.
            var scannedStrings = scannedString.Trim().Split(delChar);
            if (scannedStrings.Length > 2) //check if it can be a valid weight barcode with a single delimiting character
                return false;

            barcode = scannedStrings[0];

            string qty = scannedStrings[1];
            if (!string.IsNullOrEmpty(qty))
            {
                decimal temp;
                if (!Decimal.TryParse(qty, out temp)) //barcode weight must be numeric
                    return false;

                // TryParse has already rejected non-numeric text, so this conversion only sees
                // numbers; zero and negative weights are rejected next.
                weightedQty = DBValueToCLRConverter.ToDecimal(qty, 0);
                if (weightedQty <= 0)
                    return false;
            }

            return true;
        }
        #endregion

        #region Event handlers for PopupOpened event

        /// <summary>
        /// The event data must be text with at least three comma-separated parts, in the order
        /// price selection, RSP, MRP; for example "2,99.50,120" stores 2, 99.50 and 120, and fewer
        /// parts throw IndexOutOfRangeException.
        /// </summary>
        void HandleMultiPriceListClosed(object sender, GlobalEventArgs e)
        {
            string[] prices = ((string)e.EventData).Split(',');
            _priceSelected = DBValueToCLRConverter.ToInt(prices[0]);
            _applicableRSP = DBValueToCLRConverter.ToDecimal(prices[1]);
            _applicableMRP = DBValueToCLRConverter.ToDecimal(prices[2]);
        }
        #endregion

        #region Utility Routines
        /// <summary>
        /// An item set to "Policy" (case-sensitive) takes the mode from the NegativeStockCheckMode
        /// policy setting; any other value is returned as the item's own mode.
        /// </summary>
        private string DeriveNegativeStockMode(NPOS.Types.ItemMaster.ItemInfo item)
        {
            if (item.NegativeStockAlert == "Policy")
                return PolicySettingReader.Read("NegativeStockCheckMode").ToString();
            return item.NegativeStockAlert;
        }
        #endregion

        /// <summary>
        /// Raised only through OnItemSelectionChanged, which skips raising it when there are no
        /// subscribers.
        /// </summary>
        public event EventHandler<GlobalEventArgs> ItemSelectionChanged;

        private void OnItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            if (ItemSelectionChanged != null)
                ItemSelectionChanged(sender, e);
        }
    }
}
