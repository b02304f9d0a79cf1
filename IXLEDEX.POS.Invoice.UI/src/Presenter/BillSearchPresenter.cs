/*
 * Runs a bill search screen for one of three operations chosen at construction: return, void or
 * reprint. It searches either regular bills or void bills. The constructor wires control events,
 * resolves the invoice service and adapts the screen to the operation. btnSearch_Click builds SQL
 * text from the filters and loads _billList or _voidBillList, and every later action reads those
 * tables. The operation button, a grid double-click or Enter sends the selected or marked rows to
 * Return, VoidBill or ReprintBill, and _allowMultiSelect decides which of the two sets is used.
 */
using C1.Win.C1FlexGrid;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Security.Business;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms.Lookup;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using IXLEDEX.Common;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Terminal.UI;
using IXLEDEX.Report.UI;
using IXLEDEX.SharedUI;
using NPOS.Types;
using NPOS.Types.DocNumberingScheme;
using static IXLEDEX.POS.Invoice.Business.POSBillItemCollection;
using CustomMessageBox = IXLEDEX.Report.UI.CustomMessageBox;
using Keys = System.Windows.Forms.Keys;
namespace IXLEDEX.POS.Invoice.UI.Presenter {
    /// <summary>
    /// Presenter for the xctlBillSearch control. The constructor assigns the control to the
    /// inherited UI property and keeps a typed copy in _ui, so named child controls can be reached
    /// without casting.
    /// </summary>
    public class BillSearchPresenter : PresenterBase {

        #region internal variables

        /// <summary>
        /// Same object as UI, cast once to xctlBillSearch. Every handler uses it to reach the
        /// grids, radio buttons, filter boxes and labels.
        /// </summary>
        private xctlBillSearch _ui;
        /// <summary>
        /// Resolved from the container again at the start of every search, just before the wildcard
        /// setting is read from it.
        /// </summary>
        IDocNumberingSchemeDataAccess _IDocNumberingSchemeDataAccess;
        IInvoice _invoice;
        ITask _task;
        private ICurrentTerminal _terminal;
        /// <summary>
        /// Customer id from the last lookup selection. The customer text box shows only the name,
        /// so this id is what a search filters on; an empty value means no customer filter.
        /// </summary>
        private string _customerId;
        /// <summary>
        /// When true, reprint and resend act on rows whose Selection value is 1. When false, they
        /// act on the grid's first selected row. It starts false and can be changed only by F2 in
        /// REPRINT mode or by the multi-select link.
        /// </summary>
        private bool _allowMultiSelect;
        /// <summary>
        /// SQL text from the last search. btnSearch_Click builds it in one of many branches and
        /// appends an ORDER BY clause just before it is sent to the invoice service.
        /// </summary>
        private string _query;
        /// <summary>
        /// Operation name given to the constructor. Every check upper-cases it first, so "void" and
        /// "VOID" behave the same. A value other than RETURN, VOID or REPRINT leaves the operation
        /// button with nothing to run.
        /// </summary>
        private string _billOperation;
        /// <summary>
        /// Back-date limit for reprints, in days, read from policy only in REPRINT mode; null means
        /// no limit. Example: with a value of 7 and a current date of the 10th, bills dated before
        /// the 3rd are refused.
        /// </summary>
        private int? _allowedDaysForReprint = null;
        /// <summary>
        /// Copy of the AllowVoidBillPrinting policy taken in REPRINT mode. Its only use is to
        /// enable the void bill radio button.
        /// </summary>
        bool _allowVoidBillPrinting = false;
        /// <summary>
        /// Data behind the regular bill grid. A search replaces it with the table the service
        /// returns, so code that keeps an earlier reference would see a stale table.
        /// </summary>
        private BillSearchListDataTable _billList;
        /// <summary>
        /// Data behind the void bill grid. It is replaced on a void bill search in the same way as
        /// _billList.
        /// </summary>
        private VoidBillSearchListDataTable _voidBillList;
        private BindingSource _invoiceListBindingSource;

        #endregion

        #region public methods
        /// <summary>
        /// Builds the control, wires its events, binds two empty tables and then shows or hides
        /// controls to suit billOperation. REPRINT mode also reads two policy settings here. Policy
        /// changes made later therefore take effect only in a new presenter.
        /// </summary>
        public BillSearchPresenter(string billOperation) {
            this.UI = new xctlBillSearch();
            this._ui = ( xctlBillSearch ) this.UI;
            _billOperation = billOperation;

            #region Register UI Events        
            // Both radio buttons share one CheckedChanged handler, which clears the two tables.
            // Results from one bill type are never shown after switching to the other.
            this._ui.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this._ui.radPOSBill.CheckedChanged += new EventHandler(RadPOSBill_CheckedChanged);
            this._ui.radVoidPOSBill.CheckedChanged += new EventHandler(RadPOSBill_CheckedChanged);
            this._ui.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this._ui.btnReset.Click += new EventHandler(this.btnReset_Click);
            this._ui.btnBillOperations.Click += new EventHandler(this.btnBillOperations_Click);
            this._ui.gvBillList.KeyDown += new KeyEventHandler(gvBillList_KeyDown);
            this._ui.gvVoidBillList.KeyDown += new KeyEventHandler(gvVoidBillList_KeyDown);
            this._ui.btnCustomerList.Click += new EventHandler(btnCustomerList_Click);
            this._ui.xctlhlinkMultiselect.Click += new EventHandler(xctlhlinkMultiselect_Click);
            this._ui.gvBillList.DataSourceChanged += new EventHandler(gvBillList_DataSourceChanged);
            this._ui.gvVoidBillList.DataSourceChanged += new EventHandler(gvVoidBillList_DataSourceChanged);
            this._ui.xctlhlMarkAll.Click += new EventHandler(xctlhlMarkAll_Click);
            this._ui.xctlhlUnmarkAll.Click += new EventHandler(xctlhlUnmarkAll_Click);
            this._ui.gvBillList.DoubleClick += new EventHandler(gvBillList_DoubleClick);
            this._ui.gvVoidBillList.DoubleClick += new EventHandler(gvVoidBillList_DoubleClick);
            this._ui.btnBillDetail.Click += new EventHandler(this.BtnBillDetail_Click);
            this._ui.btnResendNotification.Click += new EventHandler(btnResendNotification_Click);
            this._ui.radPOSBill.Click += new EventHandler(radio_Click);
            this._ui.radVoidPOSBill.Click += new EventHandler(radio_Click);
            _ui.txtAmtFrom.Enter += new EventHandler(txtAmtFrom_Enter);
            _ui.txtAmtTo.Enter += new EventHandler(txtAmtTo_Enter);
            #endregion

            // Empty tables are bound before any search, so both grids have a data source and later
            // Clear and Select calls never run on null.
            _billList = new BillSearchListDataTable();
            _voidBillList = new VoidBillSearchListDataTable();
            _ui.xctlBillList.DataSource = _billList;
            _ui.xctlVoidBill.DataSource = _voidBillList;

            _ui.xctlBillList.TabStop = false;
            // Keys pressed on the control itself drive Escape, F2, F3, F4 and Enter handling. See
            // _ui_KeyDown.
            this._ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            this._invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            this._task = VeldeBex.Unity.Instance.Resolve<ITask>();
            this._terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();
            // Both date pickers start at today, so an untouched search covers a single day.
            _ui.dtDateFrom.DateTime = System.DateTime.Now;
            _ui.dtDateTo.DateTime = System.DateTime.Now;

            // RETURN keeps default controls but hides the first grid column. Multi-select mode
            // shows that column for marking rows.
            if (_billOperation.ToUpper() == "RETURN") {
                _ui.btnBillOperations.Text = "&Return";
                _ui.gvBillList.Columns[0].Visible = false;
            }
            // VOID works on single selection only. All multi-select links and their key hints are
            // hidden and _allowMultiSelect is forced false. Enter is advertised as the void key.
            if (_billOperation.ToUpper() == "VOID") {
                _ui.btnBillOperations.Text = "&Void";
                _ui.lblReprint.Text = "Void";
                _ui.gvBillList.Columns[0].Visible = false;
                _ui.xctlhlMarkAll.Visible = false;
                _ui.xctlhlUnmarkAll.Visible = false;
                _ui.xctlhlinkMultiselect.Visible = false;
                _ui.lblF2.Visible = false;
                _ui.lblF3.Visible = false;
                _ui.lblF4.Visible = false;
                _ui.lblReprint.Visible = true;
                _ui.lblEnter.Visible = true;
                _allowMultiSelect = false;
            }

            // REPRINT starts in single-selection mode with the marking column hidden in both
            // grids. The mark links and F3/F4 hints stay hidden until F2 or the link turns
            // multi-select on.
            if (_billOperation.ToUpper() == "REPRINT") {
                _ui.btnBillOperations.Text = "&Reprint";
                _ui.gvBillList.Columns[0].Visible = false;
                _ui.gvVoidBillList.Columns[0].Visible = false;
                _ui.xctlhlMarkAll.Visible = false;
                _ui.xctlhlUnmarkAll.Visible = false;
                _allowMultiSelect = false;
                _ui.lblF3.Visible = false;
                _ui.lblF4.Visible = false;

                // Read once here; null leaves reprinting unrestricted by date, both in the search
                // check and in ReprintPOSBill.
                _allowedDaysForReprint = (int?)PolicySettingReader.Read("AllowBackDatedReprintPosBill");
                _allowVoidBillPrinting = (bool)PolicySettingReader.Read("AllowVoidBillPrinting");
                // Void bills can be searched for reprint only when the AllowVoidBillPrinting
                // policy is on.
                _ui.radVoidPOSBill.Enabled = _allowVoidBillPrinting;
            }

            // Key columns for the initial tables. btnSearch_Click sets them again on each table it
            // loads, because each search returns a new table instance.
            _billList.SetPrimaryKey("POSBillId");
            _voidBillList.SetPrimaryKey("POSBillVoidId");
        }
        #endregion

        #region  ui events
        /// <summary>
        /// Opens the detail dialog for one bill. In single mode it takes the grid's first selected
        /// row. In multi-select mode it does the same only when exactly one row is marked, and it
        /// still reads the id from the selected row, not from the marked one. Several marked rows
        /// give a warning; zero marked rows do nothing.
        /// </summary>
        private void BtnBillDetail_Click(object sender, EventArgs e) {
            int BillId;
            BillSearchListRow[] selectedData = null;
            try {
                if (_ui.gvBillList.RowCount > 0) {
                    BillId = 0;
                    // Marked rows are collected before the mode check but counted only in the
                    // multi-select branch.
                    selectedData = ( BillSearchListRow[] ) _billList.Select("Selection = 1");
                    if (_allowMultiSelect == false) {
                        int[] selectedRows = _ui.gvBillList.GetSelectedRows();
                        // A missing or non-numeric POSBillId becomes 0 through the converter
                        // default.
                        BillId = VeldeBex.DBValueToCLRConverter.ToInt(_ui.gvBillList.GetRowCellValue(selectedRows[0], "POSBillId"), 0);
                        ShowBillDetail(BillId);
                    } else {
                        if (selectedData.Count() == 1 && _allowMultiSelect == true) {
                            int[] selectedRows = _ui.gvBillList.GetSelectedRows();
                            BillId = VeldeBex.DBValueToCLRConverter.ToInt(_ui.gvBillList.GetRowCellValue(selectedRows[0], "POSBillId"), 0);
                            ShowBillDetail(BillId);
                        } else if (selectedData.Count() > 1 && _allowMultiSelect == true) {
                            WindowsHelper.ShowMessage("You cannot view the Bill Detail while Multiple Bills are selected.", MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                            return;
                        }
                    }
                } else {
                    // An empty grid shows the resource message keyed Invoice_BillSelection and
                    // opens nothing.
                    WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_BillSelection")),
                                   MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                    return;
                }
            } catch (Exception ex) {
                // Exceptions go to the "WinFormUIPolicy" handling policy. It returns whether the
                // exception must be rethrown, and only then is it thrown on with its original
                // stack. Every other handler below uses the same pattern.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }
        /// <summary>
        /// Sets Cancel as the host form's result before closing it, so the code that opened the
        /// form can tell the screen was dismissed.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e) {
            try {
                _ui.FindForm().DialogResult = System.Windows.Forms.DialogResult.Cancel;
                _ui.FindForm().Close();
            } catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }
        /// <summary>
        /// Clears every filter, including the hidden customer id, and empties both result tables.
        /// Dates go back to today and focus returns to the From date so a new search can start at
        /// once.
        /// </summary>
        private void btnReset_Click(object sender, System.EventArgs e) {
            try {
                this._ui.txtItemBarcode.Text = string.Empty;
                _ui.txtCustomer.Text = string.Empty;
                _ui.txtAmtFrom.Text = null;
                _ui.txtAmtTo.Text = null;
                this._customerId = string.Empty;
                this._ui.txtBillNo.Text = string.Empty;
                this._ui.dtDateFrom.DateTime = System.DateTime.Now;
                this._ui.dtDateTo.DateTime = System.DateTime.Now;
                if (_billList != null) _billList.Reset();
                if (_voidBillList != null) _voidBillList.Reset();
                _ui.dtDateFrom.Focus();
            } catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }
        /// <summary>
        /// Validates the filters and turns them into SQL fragments. It picks one of many query
        /// shapes from four things: whether a customer was chosen, the operation, the bill type and
        /// the wildcard setting. It then loads the matching table and brings its grid to the front.
        /// </summary>
        private void btnSearch_Click(object sender, System.EventArgs e) {
            string _fromDate;
            string _toDate;
            string _strBillNo;
            string _strBarcode;
            string _strcustomerId;
            string _strcustomerName;
            DateTime? fromDate = null;
            DateTime? toDate = null;
            string sqldatefrom = string.Empty;
            string sqlDateTo = string.Empty;
            string strAmountFrom = string.Empty;
            string strAmountTo = string.Empty;
            // The numbering-scheme service is resolved here on every search, not in the
            // constructor.
            _IDocNumberingSchemeDataAccess = VeldeBex.Unity.Instance.Resolve<IDocNumberingSchemeDataAccess>();
            int? iWildCardCharacter = default(int?);
            BillSearchType SearchType;

            // The POS radio selects regular bills; any other state searches void bills.
            SearchType = _ui.radPOSBill.Checked ? BillSearchType.POSBills : BillSearchType.VoidPOSBills;
            fromDate = _ui.dtDateFrom.DateTime;
            toDate = _ui.dtDateTo.DateTime;

            // Both tables are emptied before validation. A search refused by any check below
            // leaves both grids empty.
            if (_billList != null) _billList.Clear();
            if (_voidBillList != null) _voidBillList.Clear();

            // The back-date limit applies only to regular bills in REPRINT mode. Void bill
            // searches and other operations are not limited here.
            if (_billOperation.ToUpper() == "REPRINT" && SearchType == BillSearchType.POSBills) {
                if (_allowedDaysForReprint != null) {
                    // Subtracts the allowed days from the application's current date, not the
                    // system clock. Example: a limit of 30 on a current date of 31 March gives 1
                    // March, so a From date of 28 February is refused.
                    DateTime allowedDate = VeldeBex.AppContext.CurrentDate.AddDays(-Convert.ToInt32(_allowedDaysForReprint));
                    if (fromDate.Value.Date < allowedDate.Date) {
                        WindowsHelper.ShowMessage($"The policy settings do not allow to search bills prior to {allowedDate.Date.ToString("dd-MMM-yyyy")}. Please change the date.", MessageBoxIcon.Warning, MessageBoxButtons.OK);
                        return;
                    }
                }
            }
            // Compares dates only, so equal days with different times pass.
            if (fromDate.Value.Date > toDate.Value.Date) {
                WindowsHelper.ShowMessage("From Date can not be greater than To Date",
                                MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            // Amount order is checked only when both boxes have text. A single bound is accepted
            // as an open range.
            if (!string.IsNullOrEmpty(_ui.txtAmtFrom.Text) && !string.IsNullOrEmpty(_ui.txtAmtTo.Text)) {
                if (Convert.ToDouble(_ui.txtAmtFrom.Text) > Convert.ToDouble(_ui.txtAmtTo.Text)) {
                    WindowsHelper.ShowMessage("Amount From can not be greater than Amount To",
                                    MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return;
                }
            }

            _fromDate = (!fromDate.HasValue) ? "NULL" : "'" + string.Format("{0:yyyy-MM-dd}", fromDate) + "'";
            _toDate = (_ui.dtDateTo.DateTime == null) ? "NULL" : "'" + string.Format("{0:yyyy-MM-dd}", toDate) + "'";
            // Text filters become SQL literals. Single quotes are doubled, and an empty box
            // becomes NULL, which the isnull(...) terms below turn into a match on the column
            // itself. Example: bill number AB'1 becomes '%AB''1%', a contains match. The barcode
            // and customer id below get no percent signs and so need an exact match.
            _strBillNo = (string.IsNullOrEmpty(this._ui.txtBillNo.Text)) ? "NULL" : "'%" + this._ui.txtBillNo.Text.Replace("'", "''") + "%'";
            _strBarcode = (string.IsNullOrEmpty(this._ui.txtItemBarcode.Text)) ? "NULL" : "'" + this._ui.txtItemBarcode.Text.Replace("'", "''") + "'";
            _strcustomerId = (string.IsNullOrEmpty(this._customerId)) ? "NULL" : "'" + this._customerId.Replace("'", "''") + "'";
            _strcustomerName = (string.IsNullOrEmpty(_ui.txtCustomer.Text)) ? "NULL" : "'%" + _ui.txtCustomer.Text.Replace("'", "''") + "%'";

            // The date filter targets b2.BillDate for bill searches and v1.VoidBillDate for void
            // bill searches. These aliases must match the ones in the query chosen below.
            string fromdatecolmn = (SearchType == BillSearchType.POSBills ? "b2.BillDate" : "v1.VoidBillDate");
            // CreateSQLDateFilter returns the condition text, and " AND" is put in front so it can
            // be appended after other conditions. Both dates always come from the pickers, so the
            // NULL branches here never leave the filter out.
            if (fromDate != null)
                sqldatefrom = " AND" + Utilities.CreateSQLDateFilter(fromdatecolmn, ">=", fromDate.Value, false);
            else
                sqldatefrom = "";
            if (toDate != null)
                sqlDateTo = " AND" + Utilities.CreateSQLDateFilter(fromdatecolmn, "<=", toDate.Value, false);
            else
                sqlDateTo = "";
            // Amounts are parsed in the current culture but written in the invariant culture, so
            // the SQL always uses a dot for decimals. Example: 1250.5 gives " AND NetAmt
            // >=1250.5".
            if (!string.IsNullOrEmpty(_ui.txtAmtFrom.Text))
                strAmountFrom = " AND NetAmt >=" + Convert.ToDouble(_ui.txtAmtFrom.Text).ToString(System.Globalization.CultureInfo.InvariantCulture);
            else
                strAmountFrom = "";
            if (!string.IsNullOrEmpty(_ui.txtAmtTo.Text))
                strAmountTo = " AND NetAmt <=" + Convert.ToDouble(_ui.txtAmtTo.Text).ToString(System.Globalization.CultureInfo.InvariantCulture);
            else
                strAmountTo = "";


            // Any failure to read the wildcard setting is logged and rethrown. No query runs, and
            // both tables stay cleared from the step above.
            try {
                iWildCardCharacter = _IDocNumberingSchemeDataAccess.CheckForWildCardCharacter();
            } catch (Exception Ex) {
                Logger.LogToFile("Problem in fetching Doc Numbering Scheme information. Error message: " + Ex.Message);
                throw (Ex);
            }

            // With a customer chosen, every query adds a CustomerId condition. Without one, that
            // condition is left out entirely, so bills with no customer can still match.
            if (!string.IsNullOrEmpty(_customerId)) {
                if (_billOperation.ToUpper() == "RETURN") {
                    // With the wildcard setting at 1, the characters [, ], _ and * are stripped
                    // from both the stored bill number and the typed text before LIKE. In SQL
                    // Server LIKE, [ ] and _ are pattern characters. Example: typed A_12 and
                    // stored A12 both become A12, and '%A12%' matches.
                    if (iWildCardCharacter == 1) {
                        // Return candidates: an outer select on v_POSBill, limited to ids that the
                        // item search view finds under the filters. PendingQty > 0 keeps only
                        // bills where at least one item line still has quantity left to return.
                        _query = "SELECT 0 as Selection, b1.POSBillId,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt, b1.CustomerName as Customer, b1.LPCardNo as 'Card No.',b1.TerminalName FROM v_POSBill b1 " +
                                 "WHERE b1.POSBillId in (SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                                 "WHERE  replace(replace(replace(replace(b2.BillNo,'[',''),']',''),'_',''),'*','') Like replace(replace(replace(replace(isnull(" + _strBillNo + ",b2.BillNo),'[',''),']',''),'_',''),'*','')" +
                                    "AND (b2.Barcode = isnull(" + _strBarcode + ",b2.Barcode) OR b2.ItemId = isnull(" + _strBarcode + ",b2.ItemId)) " + sqldatefrom + sqlDateTo + strAmountFrom + strAmountTo +
                                 " AND b2.CustomerId = isnull(" + _strcustomerId + ",b2.CustomerId)" +
                                 " AND b2.PendingQty > 0)";
                    } else {
                        // Same return query with a plain LIKE on the bill number, so any [, ] or _
                        // typed by the user acts as a LIKE pattern character.
                        _query = "SELECT 0 as Selection, b1.POSBillId,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt, b1.CustomerName as Customer, b1.LPCardNo as 'Card No.',b1.TerminalName FROM v_POSBill b1 " +
                                 "WHERE b1.POSBillId in (SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                                 "WHERE  b2.BillNo Like isnull(" + _strBillNo + ",BillNo)" +
                                    "AND (b2.Barcode = isnull(" + _strBarcode + ",b2.Barcode) OR b2.ItemId = isnull(" + _strBarcode + ",b2.ItemId)) " + sqldatefrom + sqlDateTo + strAmountFrom + strAmountTo +
                                 " AND b2.CustomerId = isnull(" + _strcustomerId + ",b2.CustomerId)" +
                                 " AND b2.PendingQty > 0)";
                    }

                } else if (_billOperation.ToUpper() == "VOID") {
                    if (iWildCardCharacter == 1) {
                        // Void candidates also bring GUID and Mobile through a left join to
                        // customer, so bills without a customer row still appear. Rows whose
                        // POSStlmId is set are excluded.
                        _query = "SELECT 0 as Selection, b1.POSBillId,b1.GUID,c1.Mobile,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime ,b1.NetPayable NetAmt,b1.TerminalName FROM v_POSBill b1 left outer join customer c1 on b1.CustomerId = c1.CustomerId " +
                                     "WHERE b1.POSStlmId is null AND b1.POSBillId in (SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                                     "WHERE  replace(replace(replace(replace(b2.BillNo,'[',''),']',''),'_',''),'*','') Like replace(replace(replace(replace(isnull(" + _strBillNo + ",b2.BillNo),'[',''),']',''),'_',''),'*','') " +
                                     "AND (b2.Barcode = isnull(" + _strBarcode + ",b2.Barcode) OR b2.ItemId = isnull(" + _strBarcode + ",b2.ItemId)) " + sqldatefrom + sqlDateTo + strAmountFrom + strAmountTo +
                                     " AND b2.CustomerId = isnull(" + _strcustomerId + ",b2.CustomerId))";
                    } else {
                        _query = "SELECT 0 as Selection, b1.POSBillId,b1.GUID,c1.Mobile,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime ,b1.NetPayable NetAmt,b1.TerminalName FROM v_POSBill b1 left outer join customer c1 on b1.CustomerId = c1.CustomerId " +
                                      "WHERE b1.POSStlmId is null AND b1.POSBillId in (SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                                      "WHERE  b2.BillNo Like isnull(" + _strBillNo + ",BillNo) " +
                                      "AND (b2.Barcode = isnull(" + _strBarcode + ",b2.Barcode) OR b2.ItemId = isnull(" + _strBarcode + ",b2.ItemId)) " + sqldatefrom + sqlDateTo + strAmountFrom + strAmountTo +
                                      " AND b2.CustomerId = isnull(" + _strcustomerId + ",b2.CustomerId))";
                    }

                } else if (_billOperation.ToUpper() == "REPRINT") {
                    // In reprint mode the bill type decides the source: bill views for regular
                    // bills, or v_POSBillVoid and its item view for void bills.
                    if (SearchType == BillSearchType.POSBills) {
                        if (iWildCardCharacter == 1) {
                            _query = "SELECT 0 as Selection, b1.POSBillId,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt,b1.TerminalName FROM v_POSBill b1 " +
                                     "WHERE b1.POSBillId in (SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                                     "WHERE  replace(replace(replace(replace(b2.BillNo,'[',''),']',''),'_',''),'*','') Like replace(replace(replace(replace(isnull(" + _strBillNo + ",b2.BillNo),'[',''),']',''),'_',''),'*','') " +
                                     "AND (b2.Barcode = isnull(" + _strBarcode + ",b2.Barcode) OR b2.ItemId = isnull(" + _strBarcode + ",b2.ItemId)) " + sqldatefrom + sqlDateTo + strAmountFrom + strAmountTo +
                                     " AND b2.CustomerId = isnull(" + _strcustomerId + ",b2.CustomerId))";
                        } else {
                            _query = "SELECT 0 as Selection, b1.POSBillId,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt,b1.TerminalName FROM v_POSBill b1 " +
                                     "WHERE b1.POSBillId in (SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                                     "WHERE  b2.BillNo Like isnull(" + _strBillNo + ",BillNo) " +
                                     "AND (b2.Barcode = isnull(" + _strBarcode + ",b2.Barcode) OR b2.ItemId = isnull(" + _strBarcode + ",b2.ItemId)) " + sqldatefrom + sqlDateTo + strAmountFrom + strAmountTo +
                                     " AND b2.CustomerId = isnull(" + _strcustomerId + ",b2.CustomerId))";
                        }
                    } else {
                        if (iWildCardCharacter == 1) {
                            // For void bills the number, customer, date and amount conditions sit
                            // on the outer v1 query. The item subquery only applies the barcode or
                            // item id match. The appended fragments therefore refer to v1 columns.
                            _query = "SELECT 0 as Selection, v1.POSBillVoidId, v1.VoidBillNo, v1.VoidBillDate BillDate,v1.VoidBillDate BillTime, v1.NetPayable NetAmt,v1.TerminalName  FROM v_POSBillVoid v1 " +
                                     "WHERE replace(replace(replace(replace(v1.VoidBillNo,'[',''),']',''),'_',''),'*','') Like replace(replace(replace(replace(isnull(" + _strBillNo + ",v1.VoidBillNo),'[',''),']',''),'_',''),'*','') " +
                                     " AND v1.CustomerId like isnull(" + _strcustomerId + ",v1.CustomerId) AND v1.POSBillVoidId in (SELECT  v2.POSBillVoidId " +
                                     " FROM v_POSBillItemVoid v2 WHERE    (v2.Barcode = isnull(" + _strBarcode + ",v2.Barcode) OR v2.ItemId = isnull(" + _strBarcode + ",v2.ItemId))) " + sqldatefrom + sqlDateTo + strAmountFrom + strAmountTo;
                        } else {
                            _query = "SELECT 0 as Selection, v1.POSBillVoidId, v1.VoidBillNo, v1.VoidBillDate BillDate,v1.VoidBillDate BillTime, v1.NetPayable NetAmt,v1.TerminalName  FROM v_POSBillVoid v1 " +
                                     "WHERE v1.VoidBillNo Like isnull(" + _strBillNo + ",v1.VoidBillNo) " +
                                     "AND v1.CustomerId like isnull(" + _strcustomerId + ",v1.CustomerId) AND v1.POSBillVoidId in (SELECT  v2.POSBillVoidId " +
                                     " FROM v_POSBillItemVoid v2 WHERE    (v2.Barcode = isnull(" + _strBarcode + ",v2.Barcode) OR v2.ItemId = isnull(" + _strBarcode + ",v2.ItemId))) " + sqldatefrom + sqlDateTo + strAmountFrom + strAmountTo;
                        }
                    }
                }
            } else {
                // No customer chosen: same query shapes as above, without the CustomerId
                // condition.
                if (_billOperation.ToUpper() == "RETURN") {
                    if (iWildCardCharacter == 1) {
                        _query = "SELECT 0 as Selection, b1.POSBillId,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt,b1.CustomerName as Customer, b1.LPCardNo as 'Card No.',b1.TerminalName FROM v_POSBill b1 " +
                                "WHERE b1.POSBillId in (SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                                "WHERE  replace(replace(replace(replace(b2.BillNo,'[',''),']',''),'_',''),'*','') Like replace(replace(replace(replace(isnull(" + _strBillNo + ",b2.BillNo),'[',''),']',''),'_',''),'*','') " +
                                "AND (b2.Barcode = isnull(" + _strBarcode + ",b2.Barcode) OR b2.ItemId = isnull(" + _strBarcode + ",b2.ItemId)) " + sqldatefrom + sqlDateTo + strAmountFrom + strAmountTo + " AND b2.PendingQty > 0)";
                    } else {
                        _query = "SELECT 0 as Selection, b1.POSBillId,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt,b1.CustomerName as Customer, b1.LPCardNo as 'Card No.',b1.TerminalName FROM v_POSBill b1 " +
                                "WHERE b1.POSBillId in (SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                                "WHERE  b2.BillNo Like isnull(" + _strBillNo + ",BillNo) " +
                                "AND (b2.Barcode = isnull(" + _strBarcode + ",b2.Barcode) OR b2.ItemId = isnull(" + _strBarcode + ",b2.ItemId)) " + sqldatefrom + sqlDateTo + strAmountFrom + strAmountTo + " AND b2.PendingQty > 0)";
                    }
                } else {
                    // VOID without customer: same columns and POSStlmId restriction as the
                    // customer branch.
                    if (_billOperation.ToUpper() == "VOID") {
                        if (iWildCardCharacter == 1) {
                            _query = "SELECT 0 as Selection, b1.POSBillId,b1.GUID,c1.Mobile,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt,b1.TerminalName FROM v_POSBill b1 left outer join customer c1 on b1.CustomerId = c1.CustomerId " +
                                         "WHERE b1.POSStlmId is null AND b1.POSBillId in (SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                                         "WHERE  replace(replace(replace(replace(b2.BillNo,'[',''),']',''),'_',''),'*','') Like replace(replace(replace(replace(isnull(" + _strBillNo + ",b2.BillNo),'[',''),']',''),'_',''),'*','') " +
                                         "AND (b2.Barcode = isnull(" + _strBarcode + ",b2.Barcode) OR b2.ItemId = isnull(" + _strBarcode + ",b2.ItemId)) " + sqldatefrom + sqlDateTo + strAmountFrom + strAmountTo + ")";
                        } else {
                            _query = "SELECT 0 as Selection, b1.POSBillId,b1.GUID,c1.Mobile,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt,b1.TerminalName FROM v_POSBill b1 left outer join customer c1 on b1.CustomerId = c1.CustomerId " +
                                         "WHERE b1.POSStlmId is null AND b1.POSBillId in (SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                                         "WHERE  b2.BillNo Like isnull(" + _strBillNo + ",BillNo) " +
                                         "AND (b2.Barcode = isnull(" + _strBarcode + ",b2.Barcode) OR b2.ItemId = isnull(" + _strBarcode + ",b2.ItemId)) " + sqldatefrom + sqlDateTo + strAmountFrom + strAmountTo + ")";
                        }
                    } else {
                        // Any operation other than RETURN or VOID reaches this branch, and the
                        // bill type radio picks the source.
                        if (SearchType == BillSearchType.POSBills) {
                            if (iWildCardCharacter == 1) {
                                _query = "SELECT 0 as Selection, b1.POSBillId,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt,b1.TerminalName FROM v_POSBill b1 " +
                                         "WHERE b1.POSBillId in (SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 " +
                                         "WHERE  replace(replace(replace(replace(b2.BillNo,'[',''),']',''),'_',''),'*','') Like replace(replace(replace(replace(isnull(" + _strBillNo + ",b2.BillNo),'[',''),']',''),'_',''),'*','') " +
                                        "AND (b2.Barcode = isnull(" + _strBarcode + ",b2.Barcode) OR b2.ItemId = isnull(" + _strBarcode + ",b2.ItemId)) " + sqldatefrom + sqlDateTo + strAmountFrom + strAmountTo + ")";
                            } else {
                                _query = "SELECT 0 as Selection, b1.POSBillId,b1.BillNo,b1.BillDate BillDate,b1.BillDate BillTime,b1.NetPayable NetAmt,b1.TerminalName FROM v_POSBill b1 " +
                                         "WHERE b1.POSBillId in (SELECT  b2.POSBillId FROM v_POSBillItemSearch b2 WHERE  b2.BillNo Like isnull(" + _strBillNo + ",BillNo) " +
                                        "AND (b2.Barcode = isnull(" + _strBarcode + ",b2.Barcode) OR b2.ItemId = isnull(" + _strBarcode + ",b2.ItemId)) " + sqldatefrom + sqlDateTo + strAmountFrom + strAmountTo + ")";
                            }
                        } else {
                            if (iWildCardCharacter == 1) {
                                // This void bill query names its date column VoidBillDate, while
                                // the customer branch names it BillDate.
                                _query = "SELECT 0 as Selection, v1.POSBillVoidId,v1.VoidBillNo,v1.VoidBillDate VoidBillDate,v1.VoidBillDate BillTime,v1.NetPayable NetAmt,v1.TerminalName FROM v_POSBillVoid v1 " +
                                "WHERE replace(replace(replace(replace(v1.VoidBillNo,'[',''),']',''),'_',''),'*','') Like replace(replace(replace(replace(isnull(" + _strBillNo + ",v1.VoidBillNo),'[',''),']',''),'_',''),'*','') " +
                                "AND v1.POSBillVoidId in (SELECT  v2.POSBillVoidId  FROM v_POSBillItemVoid v2 " +
                                                           "WHERE    (v2.Barcode = isnull(" + _strBarcode + ",v2.Barcode) OR v2.ItemId = isnull(" + _strBarcode + ",v2.ItemId))) " + sqldatefrom + sqlDateTo + strAmountFrom + strAmountTo;
                            } else {
                                _query = "SELECT 0 as Selection, v1.POSBillVoidId,v1.VoidBillNo,v1.VoidBillDate VoidBillDate,v1.VoidBillDate BillTime,v1.NetPayable NetAmt,v1.TerminalName FROM v_POSBillVoid v1 " +
                                "WHERE v1.VoidBillNo Like isnull(" + _strBillNo + ",VoidBillNo) AND v1.POSBillVoidId in (SELECT  v2.POSBillVoidId  FROM v_POSBillItemVoid v2 " +
                                                           "WHERE    (v2.Barcode = isnull(" + _strBarcode + ",v2.Barcode) OR v2.ItemId = isnull(" + _strBarcode + ",v2.ItemId))) " + sqldatefrom + sqlDateTo + strAmountFrom + strAmountTo;
                            }
                        }
                    }
                }
            }




            // Runs the query for the chosen bill type. The other table is cleared and the matching
            // grid is brought to the front. Rows come highest id first because of the ORDER BY
            // added here.
            if (SearchType == BillSearchType.POSBills) {
                _voidBillList.Clear();
                _ui.xctlBillList.BringToFront();
                _query = _query + " order by b1.POSBillId desc";
                // GetBills returns a new table. The key is set on it and it is bound again, so
                // later Select calls by POSBillId work on the current results.
                _billList = _invoice.GetBills(_query);
                _billList.SetPrimaryKey("POSBillId");
                _ui.xctlBillList.DataSource = _billList;
                // Focus moves into the grid only when rows came back, so Enter can act on the
                // first row at once.
                if (_billList.Rows.Count > 0)
                    _ui.xctlBillList.Focus();
            } else {
                _billList.Clear();
                _ui.xctlVoidBill.BringToFront();
                _query = _query + " order by v1.POSBillVoidId desc";
                // Void bill results follow the same pattern, keyed by POSBillVoidId.
                _voidBillList = _invoice.GetVoidBills(_query);
                _voidBillList.SetPrimaryKey("POSBillVoidId");
                _ui.xctlVoidBill.DataSource = _voidBillList;
                if (_voidBillList.Rows.Count > 0)
                    _ui.xctlVoidBill.Focus();
            }
        }
        /// <summary>
        /// Sends the operation button to the action for the mode given at construction. Grid
        /// double-clicks also arrive here through PerformClick.
        /// </summary>
        private void btnBillOperations_Click(object sender, System.EventArgs e) {
            if (_billOperation.ToUpper() == "RETURN") {
                Return();
            } else if (_billOperation.ToUpper() == "VOID") {
                VoidBill();
            } else if (_billOperation.ToUpper() == "REPRINT") {
                ReprintBill();
            }
        }
        /// <summary>
        /// Opens the customer lookup in single-selection mode and takes the first selected row.
        /// </summary>
        private void btnCustomerList_Click(object sender, EventArgs e) {
            LookupManager lookUp;
            DataRow SelectedRow;

            lookUp = new LookupManager();
            lookUp.Show(ApplicationLookups.CustomerLookup, LookupSelectionModes.Single);
            // A closed lookup with no selection keeps the previous customer id and name unchanged.
            if (lookUp.GetSelection().Length == 0) return;
            SelectedRow = lookUp.GetSelection()[0];

            // The id goes to _customerId for the search filter; the text box only shows the name.
            _customerId = DBValueToCLRConverter.ToString(SelectedRow["CustomerID"], ""); ;
            _ui.txtCustomer.Text = DBValueToCLRConverter.ToString(SelectedRow["CustomerName"], "");
        }
        #endregion
        #region Form Control Events
        private void gvBillList_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return)
                return;
        }
        private void gvVoidBillList_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return)
                return;
        }
        /// <summary>
        /// Escape cancels the form in every mode. In REPRINT mode F2 toggles multi-select, F3 and
        /// F4 mark or unmark all rows, and Enter reprints or toggles a mark. In VOID mode Enter
        /// voids the selected bill.
        /// </summary>
        private void _ui_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            try {
                if (e.KeyCode == System.Windows.Forms.Keys.Escape) this._ui.btnCancel.PerformClick();
                if (_billOperation.ToUpper() == "REPRINT") {
                    // F2 flips _allowMultiSelect; the block below then shows or hides the matching
                    // controls.
                    if (e.KeyCode == Keys.F2) {
                        if (_allowMultiSelect == true)
                            _allowMultiSelect = false;
                        else
                            _allowMultiSelect = true;
                    }
                    // This runs on every key press in REPRINT mode, not only on F2. The visible
                    // controls are always set again from the current value of _allowMultiSelect.
                    if (_allowMultiSelect == true) {
                        if (_ui.radPOSBill.Checked)
                            _ui.gvBillList.Columns[0].Visible = true;
                        else
                            _ui.gvVoidBillList.Columns[0].Visible = true;

                        _ui.xctlhlMarkAll.Visible = true;
                        _ui.xctlhlUnmarkAll.Visible = true;
                        _ui.lblF3.Visible = true;
                        _ui.lblF4.Visible = true;
                        _ui.lblReprint.Text = "Select";
                        // The row count is read from _billList, even when the void grid is the one
                        // getting focus on its first column.
                        if (_billList.Rows.Count > 0) {
                            if (_ui.radPOSBill.Checked)
                                _ui.gvBillList.FocusedColumn = _ui.gvBillList.Columns[0];
                            else
                                _ui.gvVoidBillList.FocusedColumn = _ui.gvVoidBillList.Columns[0];
                        }
                        // F3 and F4 act only while multi-select is on, because this block runs
                        // only in that state.
                        if (e.KeyCode == Keys.F3) {
                            MarkAll();
                        }
                        if (e.KeyCode == Keys.F4) {
                            UnMarkAll();
                        }
                    } else {
                        if (_ui.radPOSBill.Checked)
                            _ui.gvBillList.Columns[0].Visible = false;
                        else
                            _ui.gvVoidBillList.Columns[0].Visible = false;

                        _ui.xctlhlMarkAll.Visible = false;
                        _ui.xctlhlUnmarkAll.Visible = false;
                        _ui.lblF3.Visible = false;
                        _ui.lblF4.Visible = false;
                        // In single mode, every key except Enter clears all marks. Rows marked
                        // earlier in multi-select mode are not carried into a single reprint.
                        if (e.KeyCode != Keys.Return) UnMarkAll();
                        _ui.lblReprint.Text = "Reprint";
                    }
                    // Enter reprints when multi-select is off.
                    if (e.KeyCode == Keys.Return && !_allowMultiSelect) {
                        ReprintBill();
                    }
                    // With multi-select on, Enter sends a Space keystroke to the active control
                    // instead of printing.
                    if (e.KeyCode == Keys.Return && _allowMultiSelect) {
                        SendKeys.Send(" ");
                    }
                }
                // In VOID mode Enter voids the selected bill without pressing the button.
                if (_billOperation.ToUpper() == "VOID") {
                    if (e.KeyCode == Keys.Return) {
                        VoidBill();
                    }
                }
            } catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }
        /// <summary>
        /// Selecting the whole text on entry lets a typed amount replace the previous one.
        /// </summary>
        private void txtAmtFrom_Enter(object sender, EventArgs e) {
            _ui.txtAmtFrom.SelectAll();
        }
        private void txtAmtTo_Enter(object sender, EventArgs e) {
            _ui.txtAmtTo.SelectAll();
        }

        /// <summary>
        /// The grid takes part in Tab order only when it has rows, so tabbing through the filters
        /// skips an empty result list.
        /// </summary>
        private void gvBillList_DataSourceChanged(object sender, EventArgs e) {
            _ui.xctlBillList.TabStop = _ui.gvBillList.RowCount > 0;
        }
        private void gvVoidBillList_DataSourceChanged(object sender, EventArgs e) {
            _ui.xctlVoidBill.TabStop = _ui.gvVoidBillList.RowCount > 0;
        }
        /// <summary>
        /// Switching bill type empties both tables and hides the marking column of the grid now in
        /// front. The multi-select flag itself is left unchanged.
        /// </summary>
        private void RadPOSBill_CheckedChanged(object sender, EventArgs e) {
            try {
                _billList.Clear();
                _voidBillList.Clear();
                if (_ui.radPOSBill.Checked) {
                    _ui.gvBillList.Columns[0].Visible = false;
                } else {
                    _ui.gvVoidBillList.Columns[0].Visible = false;
                }
            } catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }
        /// <summary>
        /// Marks every row of the grid in front by writing 1 into its Selection column. The row
        /// handles 0 to RowCount - 1 map to the bound DataRows.
        /// </summary>
        private void MarkAll() {
            if (_ui.radPOSBill.Checked) {
                // Focus leaves every row before values are written.
                _ui.gvBillList.FocusedRowHandle = -1;
                for (int i = 0; i < _ui.gvBillList.RowCount; i++) {
                    // "SELECTION" finds the Selection column because DataTable column lookup falls
                    // back to a case-insensitive match. The Select("Selection = 1") calls
                    // elsewhere read these values.
                    _ui.gvBillList.GetDataRow(i)["SELECTION"] = 1;
                }
            } else {
                _ui.gvVoidBillList.FocusedRowHandle = -1;
                for (int i = 0; i < _ui.gvVoidBillList.RowCount; i++) {
                    _ui.gvVoidBillList.GetDataRow(i)["SELECTION"] = 1;
                }
            }
        }
        /// <summary>
        /// Clears every mark in the grid in front by writing 0, moving focus off the rows first in
        /// the same way as MarkAll.
        /// </summary>
        private void UnMarkAll() {
            if (_ui.radPOSBill.Checked) {
                _ui.gvBillList.FocusedRowHandle = -1;
                for (int i = 0; i < _ui.gvBillList.RowCount; i++) {
                    _ui.gvBillList.GetDataRow(i)["SELECTION"] = 0;
                }
            } else {
                _ui.gvVoidBillList.FocusedRowHandle = -1;
                for (int i = 0; i < _ui.gvVoidBillList.RowCount; i++) {
                    _ui.gvVoidBillList.GetDataRow(i)["SELECTION"] = 0;
                }
            }
        }
        /// <summary>
        /// Toggles multi-select from the link, in the same way as F2 but in any mode where the link
        /// is visible. Turning it off hides the marking column and clears all marks.
        /// </summary>
        private void xctlhlinkMultiselect_Click(object sender, EventArgs e) {
            try {
                if (_allowMultiSelect == true)
                    _allowMultiSelect = false;
                else
                    _allowMultiSelect = true;
                if (_allowMultiSelect == true) {
                    if (_ui.radPOSBill.Checked) {
                        _ui.gvBillList.Columns[0].Visible = true;
                    } else {
                        _ui.gvVoidBillList.Columns[0].Visible = true;
                    }
                    _ui.xctlhlMarkAll.Visible = true;
                    _ui.xctlhlUnmarkAll.Visible = true;
                    _ui.lblF3.Visible = true;
                    _ui.lblF4.Visible = true;
                    _ui.lblReprint.Text = "Select";
                } else {
                    if (_ui.radPOSBill.Checked) {
                        _ui.gvBillList.Columns[0].Visible = false;
                    } else {
                        _ui.gvVoidBillList.Columns[0].Visible = false;
                    }

                    _ui.xctlhlMarkAll.Visible = false;
                    _ui.xctlhlUnmarkAll.Visible = false;
                    _ui.lblF3.Visible = false;
                    _ui.lblF4.Visible = false;
                    UnMarkAll();
                }
            } catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }
        /// <summary>
        /// Clears all marks through UnMarkAll, under the shared exception policy.
        /// </summary>
        private void xctlhlUnmarkAll_Click(object sender, EventArgs e) {
            try {
                UnMarkAll();
            } catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }
        /// <summary>
        /// Marks all rows through MarkAll, under the shared exception policy.
        /// </summary>
        private void xctlhlMarkAll_Click(object sender, EventArgs e) {
            try {
                MarkAll();
            } catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }
        /// <summary>
        /// Checks that the grid in front has a selected row, then hands off to ReprintPOSBill or
        /// ReprintVoidBill. Each bill type has its own resource message for an empty selection.
        /// </summary>
        private void ReprintBill() {
            int[] selectedVoidRows = null;
            if (_ui.radPOSBill.Checked) {
                selectedVoidRows = _ui.gvBillList.GetSelectedRows();
                if (selectedVoidRows.Length == 0) {
                    WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_BillSelection")),
                               MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                    return;
                } else
                    ReprintPOSBill();
            } else {
                selectedVoidRows = _ui.gvVoidBillList.GetSelectedRows();
                if (selectedVoidRows.Length == 0) {
                    WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_VoidBillSelection")),
                                   MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                    return;
                } else
                    ReprintVoidBill();
            }
        }
        /// <summary>
        /// Voids each selected bill in turn. After the reason or confirmation step, it checks
        /// policy for each bill, records the void, sends the void to the third-party loyalty
        /// integration when needed, removes the row and optionally prints a void copy. After the
        /// loop it releases any coupons held in application settings. Any exception is shown as a
        /// message and not rethrown.
        /// </summary>
        private void VoidBill() {
            try {
                int BillId;
                // An empty grid stops here, before any reason dialog or confirmation.
                if (_ui.gvBillList.RowCount == 0) {
                    WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_BillSelection")),
                               MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                    return;
                }
                // Policy decides between a mandatory reason dialog and a plain Yes/No
                // confirmation. The reason, when given, applies to every bill voided in this call.
                bool IsVoidReasonRequired = VeldeBex.DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("IsVoidBillReasonRequired"));
                string ReasonId = string.Empty;
                string ReasonRemarks = string.Empty;
                if (IsVoidReasonRequired) {
                    VoidBillReasonPresenter voidBillReasonModel = new VoidBillReasonPresenter();
                    Form controlForm = WindowsHelper.LoadControlInForm(voidBillReasonModel.UI, "Select Reason", true);
                    controlForm.MaximizeBox = false;
                    controlForm.MinimizeBox = false;
                    controlForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                    DialogResult result = controlForm.ShowDialog();
                    // The reason control is taken off its host form and the form is disposed
                    // before the result is read. Only the presenter's reason and remarks
                    // properties are used afterwards.
                    WindowsHelper.UnloadControlFromForm(controlForm, voidBillReasonModel.UI);
                    controlForm.Dispose();
                    // OK supplies the reason id and remarks. Cancel aborts with a warning. Any
                    // other dialog result goes on with empty reason fields.
                    if (result == DialogResult.OK) {
                        ReasonId = voidBillReasonModel.SelectedReasonId;
                        ReasonRemarks = voidBillReasonModel.Remarks;
                    }
                    if (result == DialogResult.Cancel) {
                        WindowsHelper.ShowMessage("Reason entry is mandatory to void a bill as per policy. Void operation was not performed.", MessageBoxIcon.Warning);
                        return;
                    }
                } else {
                    //if Reason not required then directly ask to void
                    if (WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_VoidBill_AskToPerformVoid")),
                                MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No)
                        return;
                }
                // Normally one row, since VOID mode hides the multi-select controls. A return
                // inside the loop stops the remaining bills, but bills already voided stay voided.
                int[] rows = _ui.gvBillList.GetSelectedRows();
                for (int i = 0; i < rows.Length; i++) {
                    BillId = VeldeBex.DBValueToCLRConverter.ToInt(_ui.gvBillList.GetRowCellValue(rows[i], "POSBillId"), 0);

                    // A bill with a credit note stops the whole run unless the
                    // AllowVoidPOSBillagnstCNissued policy is true. The policy is read again for
                    // each such bill.
                    bool CNIExists = _invoice.IsCNIexists(BillId);
                    if (CNIExists == true) {
                        bool AllowVoidAgstCNissued = VeldeBex.DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("AllowVoidPOSBillagnstCNissued"));
                        if (AllowVoidAgstCNissued == false) {
                            WindowsHelper.ShowMessage("You are not allowed to void bills in which credit note was issued as per your current policy setting.", MessageBoxIcon.Error, MessageBoxButtons.OK);
                            return;
                        }
                    }

                    // When _invoice.IsWalletPaymentDone reports a wallet payment for the bill
                    // under a fixed code, the user must confirm. The refund is not made
                    // automatically, and No stops the run.
                    if (_invoice.IsWalletPaymentDone("00230", BillId)) {
                        if (WindowsHelper.ShowMessage("Wallet refund will not be done automatically, for wallet refund you have to make contact with 'JIO MONEY team." + Environment.NewLine + "Do you want to proceed?",
                                    MessageBoxIcon.Warning, MessageBoxButtons.YesNo) == DialogResult.No)
                            return;
                    }

                    // Submission status is read before VoidBill. The loyalty step below sends a
                    // void only for bills that this check found submitted.
                    bool IsSubmittedToEMR = _invoice.IsBillSubmittedToEMR(BillId);
                    _invoice.VoidBill(BillId, ReasonId, ReasonRemarks);
                    // The third-party loyalty value from policy is stored on the void bill right
                    // after the void is recorded.
                    _invoice.UpdateThirdPartyInVoidBill(Convert.ToString(PolicySettingReader.Read("ThirdPartyLoyalty")), BillId);
                    // Loyalty errors are caught here, so a failure in this block still lets the
                    // row be removed, the success message be shown and the void copy be printed.
                    try {
                        DataTable voidBillInfo = _invoice.GetPosBillVoidForEMR(BillId);
                        if (voidBillInfo != null && voidBillInfo.Rows.Count > 0) {
                            DataRow voidRow = voidBillInfo.Rows[0];
                            string BillGuid = VeldeBex.DBValueToCLRConverter.ToString(voidRow["GUID"], "");
                            // A missing bill date falls back to the application's current date
                            // before being turned into text for the submission.
                            string BillDate = VeldeBex.DBValueToCLRConverter.ToDateTime(voidRow["BillDate"], VeldeBex.AppContext.CurrentDate).ToString();
                            string Mobile = VeldeBex.DBValueToCLRConverter.ToString(voidRow["Mobile"], "");
                            string ISDCode = VeldeBex.DBValueToCLRConverter.ToString(voidRow["ISDCode"], "");
                            string BillNo = VeldeBex.DBValueToCLRConverter.ToString(voidRow["BillNo"], "");
                            string VoidDate = VeldeBex.DBValueToCLRConverter.ToString(voidRow["VoidDate"], "");
                            string MembershipNo = VeldeBex.DBValueToCLRConverter.ToString(voidRow["LoyaltyMembershipNo"], "");
                            int IsEmployee = VeldeBex.DBValueToCLRConverter.ToInt(voidRow["IsEmployee"], 0);
                            string EMRResponse = string.Empty;
                            int IsSubmitted = 0;
                            NPOS.Types.EMRIntegrator.APITransactionLogInfo logInfo = new NPOS.Types.EMRIntegrator.APITransactionLogInfo();
                            // The integration runs only when the invoice service reports EMR as
                            // its third-party loyalty. Otherwise the step is only logged.
                            if (_invoice.ThirdPartyLoyalty == Business.ThirdPartyLoyalty.EMR) {
                                if (IsSubmittedToEMR) {
                                    EMRIntegrator emrIntegrator = VeldeBex.Unity.Instance.Resolve<EMRIntegrator>();
                                    emrIntegrator.LoadSettings();
                                    // The call fills logInfo, which is stored through
                                    // InsertEMRAPITransactionLog whether or not a response came
                                    // back.
                                    emrIntegrator.SubmitVoidBill(BillGuid, BillNo, BillDate, VoidDate, Mobile, ISDCode, MembershipNo, IsEmployee, logInfo, out EMRResponse);
                                    _invoice.InsertEMRAPITransactionLog(logInfo);
                                    if (string.IsNullOrEmpty(EMRResponse))
                                        Logger.LogToFile("VoidBill submission is not successful.");
                                    else {
                                        // A non-empty response counts as success and sets the flag
                                        // written into the void bill record below. An empty
                                        // response leaves it at 0.
                                        IsSubmitted = 1;
                                        Logger.LogToFile("VoidBill submission is successful.");
                                    }
                                }
                                // The EMR info is updated even for bills that were never
                                // submitted, with IsSubmitted 0.
                                _invoice.UpdateEMRInfoInVoidBill(BillGuid, Convert.ToString(PolicySettingReader.Read("ThirdPartyLoyalty")), IsSubmitted);
                            } else {
                                Logger.LogToFile("System is not EMR integrated. Skipping EMR CRM.");
                            }
                        } else {
                            Logger.LogToFile("No void bill found for bill id = " + BillId);
                        }
                    } catch (Exception loyaltyEx) {
                        // The message says the invoice was saved, although the void has already
                        // been recorded by this point.
                        string msg = "Tordarix POS - Error\n\nInvoice saved successfully but with an error from loyalty integration. You need to logout from POS and login again to prevent this error.  Error:\n\n" + loyaltyEx.Message;
                        Logger.LogToFile("Error Occured :" + msg);
                        Logger.LogError(loyaltyEx);
                        WindowsHelper.ShowMessage(msg, MessageBoxIcon.Warning);
                    }
                    // The voided bill is removed from the list by its POSBillId. Because POSBillId
                    // is the key, at most one row matches.
                    DataRow[] drs = _billList.Select("POSBillId = " + BillId);
                    _billList.Rows.Remove(drs[0]);


                    WindowsHelper.ShowMessage("Bill is made void successfully", MessageBoxIcon.Information);

                    // Policy is read for each bill. When printing is off, the loop goes straight
                    // to the next bill.
                    bool AllowVoidBillPrinting = VeldeBex.DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("AllowVoidBillPrinting"));
                    if (AllowVoidBillPrinting == false) continue;
                    // One copy of the void invoice, printed online or offline according to the
                    // invoice service's current printing state.
                    IXLEDEX.Report.UI.TerminalPrintManager.Print(
                       IXLEDEX.Report.UI.ReportType.VoidPOSInvoice,
                       BillId,
                       _invoice.OnlinePrintingState,
                       1
                       );
                }
                // After all bills, a coupon stored under "ERCoupon" is released through the
                // rewards integrator and the setting is removed. A failed release gives a warning
                // but the setting is still removed.
                if (VeldeBex.AppContext.HasSettings<string>("ERCoupon")) {
                    EasyRewardzCoupon erCoupon = VeldeBex.AppContext.GetSetting<EasyRewardzCoupon>("ERCoupon");
                    EasyRewardIntegrator currentCollection = VeldeBex.Unity.Instance.Resolve<EasyRewardIntegrator>();
                    Logger.LogToFile("Loading EasyRewardz settings...");
                    currentCollection.LoadSettings();
                    Logger.LogToFile("EasyRewardz settings are loaded...");
                    string ErrorNo = string.Empty;
                    string ErrorMsg = string.Empty;
                    Logger.LogToFile("Releasing coupon..");
                    currentCollection.UnblockCoupon(erCoupon.RequestId, erCoupon.CouponCode,
                        out ErrorNo, out ErrorMsg
                    );
                    if (string.IsNullOrEmpty(ErrorNo))
                        Logger.LogToFile("Coupon is released.");
                    else {
                        WindowsHelper.ShowMessage("Coupon not released.Reason : " + ErrorNo, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                        Logger.LogToFile("Coupon not released.Reason : " + ErrorNo);
                    }
                    VeldeBex.AppContext.RemoveSetting<EasyRewardzCoupon>("ERCoupon");
                }


                // For EMR loyalty, any held EMR coupon redemption is cleared and its setting
                // removed. The EasyRewardzSettings and EMRPointResponseData settings are also
                // removed when present.
                if (_invoice.ThirdPartyLoyalty == Business.ThirdPartyLoyalty.EMR) {
                    if (VeldeBex.AppContext.HasSettings<EMRCoupon>("EMRCoupon")) {
                        EMRIntegrator emrCurrentCollection = VeldeBex.Unity.Instance.Resolve<EMRIntegrator>();
                        Logger.LogToFile("Loading EMR settings...");
                        emrCurrentCollection.LoadSettings();
                        Logger.LogToFile("EMR settings are loaded...");
                        string ErrorNo = string.Empty, ErrorMsg = string.Empty;
                        Logger.LogToFile("Releasing coupon..");
                        // Success here is judged on ErrorMsg, while the release above is judged on
                        // ErrorNo.
                        emrCurrentCollection.ClearCouponRedemption(out ErrorNo, out ErrorMsg);

                        if (string.IsNullOrEmpty(ErrorMsg))
                            Logger.LogToFile("Coupon is released.");
                        else {
                            WindowsHelper.ShowMessage(
                                "Coupon not released.Reason : " + ErrorMsg, MessageBoxIcon.Warning, MessageBoxButtons.OK
                            );
                            Logger.LogToFile("Coupon not released.Reason : " + ErrorMsg);
                        }
                        VeldeBex.AppContext.RemoveSetting<EMRCoupon>("EMRCoupon");
                    }
                    if (VeldeBex.AppContext.HasSettings<string>("EasyRewardzSettings"))
                        VeldeBex.AppContext.RemoveSetting<EasyRewardzSettings>("EasyRewardzSettings");
                    if (VeldeBex.AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
                        VeldeBex.AppContext.RemoveSetting<EMRPointResponseData>("EMRPointResponseData");
                }


            } catch (Exception ex) {
                WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Opens a modal return dialog for each selected bill in turn, loading that bill's items
        /// first. Dialog results are not read, and any exception ends the loop with an error
        /// message.
        /// </summary>
        private void Return() {
            try {
                int BillId;
                int[] rows = _ui.gvBillList.GetSelectedRows();
                for (int i = 0; i < rows.Length; i++) {
                    BillId = VeldeBex.DBValueToCLRConverter.ToInt(_ui.gvBillList.GetRowCellValue(rows[i], "POSBillId"), 0);
                    BillReturnPresenter billReturnPresenter = new BillReturnPresenter();
                    billReturnPresenter.LoadBillItems(BillId);

                    Form controlForm = WindowsHelper.LoadControlInForm(billReturnPresenter.UI, "Return Bills", true);
                    controlForm.MaximizeBox = false;
                    controlForm.MinimizeBox = false;
                    controlForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                    DialogResult result = controlForm.ShowDialog();
                    WindowsHelper.UnloadControlFromForm(controlForm, billReturnPresenter.UI);
                    controlForm.Dispose();
                }
            } catch (Exception ex) {
                WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Double-clicking a row runs the current operation as if its button were pressed. The same
        /// applies to the void grid below.
        /// </summary>
        private void gvBillList_DoubleClick(object sender, EventArgs e) {
            _ui.btnBillOperations.PerformClick();
        }
        private void gvVoidBillList_DoubleClick(object sender, EventArgs e) {
            _ui.btnBillOperations.PerformClick();
        }
        /// <summary>
        /// Reprints regular bills: the marked rows in multi-select mode, otherwise the grid's first
        /// selected row. Each bill is checked against the back-date limit, printed once, and has
        /// its print count and reprint audit updated. A failed bill either asks whether to go on
        /// or, if it was the last one, only reports.
        /// </summary>
        private void ReprintPOSBill() {
            int BillId;
            BillSearchListRow[] selectedData = null;
            if (_allowMultiSelect)
                selectedData = (BillSearchListRow[])_billList.Select("Selection = 1");
            else {
                int[] rows = _ui.gvBillList.GetSelectedRows();
                BillId = VeldeBex.DBValueToCLRConverter.ToInt(_ui.gvBillList.GetRowCellValue(rows[0], "POSBillId"), 0);
                // Selecting by key turns the single selected row into a one-element array, so one
                // loop serves both modes. With multi-select on and nothing marked, the array is
                // empty and nothing prints.
                selectedData = (BillSearchListRow[])_billList.Select("POSBillId = " + BillId);
            }
            int cnt = 0;
            if (_allowMultiSelect == true) {
                // Per-bill offline printing messages are turned off for a multi-select run. After
                // the loop one summary window is shown when printing is offline, and then the
                // messages are turned back on.
                IXLEDEX.Report.UI.TerminalPrintManager.SetOfflinePrintingMessageOff();
            }
            foreach (DataRow dr in selectedData) {
                BillId = VeldeBex.DBValueToCLRConverter.ToInt(dr["POSBillId"], 0);
                string BillNo = VeldeBex.DBValueToCLRConverter.ToString(dr["BillNo"], "");
                DateTime BillDate = VeldeBex.DBValueToCLRConverter.ToDateTime(dr["BillDate"], VeldeBex.AppContext.CurrentDate);
                // Focus follows the bill being printed, using the row's index in the table as the
                // grid row handle.
                _ui.gvBillList.FocusedRowHandle = _billList.Rows.IndexOf(dr);
                ++cnt;
                try {
                    DateTime? allowedDate = null;
                    // The limit is checked again for each bill. A bill older than the limit is
                    // skipped with an error, and the loop goes on to the next one.
                    if (_allowedDaysForReprint != null)
                        allowedDate = VeldeBex.AppContext.CurrentDate.AddDays(-Convert.ToInt32(_allowedDaysForReprint));
                    if (allowedDate != null && BillDate.Date < allowedDate.Value.Date) {
                        WindowsHelper.ShowMessage($"Bill '{BillNo}' of date '{BillDate.Date}' is not allowed to reprint.", MessageBoxIcon.Error, MessageBoxButtons.OK);
                        continue;
                    }
                    int copyCount = 1;
                    IXLEDEX.Report.UI.TerminalPrintManager.Print(
                        IXLEDEX.Report.UI.ReportType.POSInvoice,
                        BillId,
                        _invoice.OnlinePrintingState,
                        copyCount
                        );
                    // Print count and reprint audit are written only after Print returns without
                    // an exception, so a failed print leaves both unchanged.
                    _invoice.IncrementPrintCount(BillId, copyCount);
                    _invoice.InsertReprintBillAuditDet(BillId, copyCount);
                } catch (Exception ex) {
                    Logger.LogToFile("Error while printing invoice - BillSearchPresenter.ReprintBill()...");
                    Logger.LogError(ex);
                    // cnt counts bills reached so far. Example: with 3 bills, a failure on the 2nd
                    // (cnt 2 < 3) asks whether to go on, and No returns at once. A failure on the
                    // 3rd (cnt 3) only shows the error.
                    if (cnt < selectedData.Length) {
                        string msg = "Error occured while printing the bill (Bill No : '" + BillNo + "'. Bill Date : '" + BillDate + "').\r\n" +
                                    "Reason is specified below. For detailed error information, refer the log file.\r\n\r\n" + ex.GetType().Name + ": " + ex.Message + "\r\nDo you want to continue?";
                        if (WindowsHelper.ShowMessage(msg, MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No) {
                            return;
                        }
                    } else {
                        string msg = "Error occured while printing the bill (Bill No : '" + BillNo + "'. Bill Date : '" + BillDate + "').\r\n" +
                                    "Reason is specified below. For detailed error information, refer the log file.\r\n\r\n" +
                                    ex.GetType().Name + ": " + ex.Message;
                        WindowsHelper.ShowMessage(msg, MessageBoxIcon.Error);
                    }
                }
            }
            // The offline summary shows the report path from application settings, and only for an
            // offline multi-select run.
            if (!_invoice.OnlinePrintingState && _allowMultiSelect) {
                var dummyReport = VeldeBex.AppContext.OfflineReportPath;
                CustomMessageBox wnd = new CustomMessageBox("", dummyReport);
                wnd.ShowDialog();
                IXLEDEX.Report.UI.TerminalPrintManager.SetOfflinePrintingMessageOn();
            }
        }
        /// <summary>
        /// Reprints void bills by POSBillVoidId, with the same selection and error-handling pattern
        /// as ReprintPOSBill. It has no date limit and does not update print counts or audit
        /// records.
        /// </summary>
        private void ReprintVoidBill() {
            int BillId = 0;
            int cnt = 0;
            VoidBillSearchListRow[] selectedVoidData = null;
            if (_allowMultiSelect) {
                selectedVoidData = (VoidBillSearchListRow[])_voidBillList.Select("Selection = 1");
            } else {
                int[] voidrows = _ui.gvVoidBillList.GetSelectedRows();
                BillId = VeldeBex.DBValueToCLRConverter.ToInt(_ui.gvVoidBillList.GetRowCellValue(voidrows[0], "POSBillVoidId"), 0);
                selectedVoidData = (VoidBillSearchListRow[])_voidBillList.Select("POSBillVoidId = " + BillId);
            }
            cnt = 0;
            // Here offline messages are turned off only when more than one row is marked. The
            // closing block still runs for any offline multi-select run.
            if (selectedVoidData.Length > 1 && _allowMultiSelect == true) {
                IXLEDEX.Report.UI.TerminalPrintManager.SetOfflinePrintingMessageOff();
            }
            foreach (DataRow dr in selectedVoidData) {
                BillId = VeldeBex.DBValueToCLRConverter.ToInt(dr["POSBillVoidId"], 0);
                string BillNo = VeldeBex.DBValueToCLRConverter.ToString(dr["VoidBillNo"], "");
                DateTime BillDate = VeldeBex.DBValueToCLRConverter.ToDateTime(dr["VoidBillDate"], VeldeBex.AppContext.CurrentDate);
                _ui.gvVoidBillList.FocusedRowHandle = _voidBillList.Rows.IndexOf(dr);
                ++cnt;
                try {
                    int copyCount = 1;
                    IXLEDEX.Report.UI.TerminalPrintManager.Print(
                        IXLEDEX.Report.UI.ReportType.VoidPOSInvoice,
                        BillId,
                        _invoice.OnlinePrintingState,
                        copyCount
                        );
                } catch (Exception ex) {
                    Logger.LogToFile("Error while printing invoice - BillSearchPresenter.ReprintBill()...");
                    Logger.LogError(ex);
                    if (cnt < selectedVoidData.Length) {
                        string msg = "Error occured while printing the void bill (Void Bill No : '" + BillNo + "'. Void Bill Date : '" + BillDate + "').\r\n" +
                                    "Reason is specified below. For detailed error information, refer the log file.\r\n\r\n" + ex.GetType().Name + ": " + ex.Message + "\r\nDo you want to continue?";
                        if (WindowsHelper.ShowMessage(msg, MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No) {
                            return;
                        }
                    } else {
                        string msg = "Error occured while printing the bill (Void Bill No : '" + BillNo + "'. Void Bill Date : '" + BillDate + "').\r\n" +
                                    "Reason is specified below. For detailed error information, refer the log file.\r\n\r\n" +
                                    ex.GetType().Name + ": " + ex.Message;
                        WindowsHelper.ShowMessage(msg, MessageBoxIcon.Error);
                    }

                }
            }
            if (!_invoice.OnlinePrintingState && _allowMultiSelect) {
                var dummyReport = VeldeBex.AppContext.OfflineReportPath;
                CustomMessageBox wnd = new CustomMessageBox("", dummyReport);
                wnd.ShowDialog();
                IXLEDEX.Report.UI.TerminalPrintManager.SetOfflinePrintingMessageOn();
            }
        }
        /// <summary>
        /// Loads the bill into a detail presenter and shows it modally in a fixed-size window. It
        /// then unloads and disposes both the form and the presenter.
        /// </summary>
        private void ShowBillDetail(int BillId) {
            BillDetailPresenter ControlClass = new BillDetailPresenter(BillId);
            ControlClass.LoadBillDet(BillId);
            Form CtrlForm = WindowsHelper.LoadControlInForm(ControlClass.UI, "Bill Detail", true);

            CtrlForm.MaximizeBox = false;
            CtrlForm.MinimizeBox = false;
            CtrlForm.FormBorderStyle = FormBorderStyle.FixedSingle;
            DialogResult result = CtrlForm.ShowDialog();
            WindowsHelper.UnloadControlFromForm(CtrlForm, ControlClass.UI);
            CtrlForm.Dispose();
            ControlClass.Dispose();
        }
        /// <summary>
        /// Sends the invoice notification again for each chosen bill. Rows are chosen the same way
        /// as in ReprintPOSBill. Each bill gets its own success or failure message.
        /// </summary>
        private void ResendNotificationsPOSBill() {
            int BillId;
            BillSearchListRow[] selectedData = null;

            if (_allowMultiSelect)
                selectedData = (BillSearchListRow[])_billList.Select("Selection = 1");
            else {
                int[] rows = _ui.gvBillList.GetSelectedRows();
                BillId = VeldeBex.DBValueToCLRConverter.ToInt(_ui.gvBillList.GetRowCellValue(rows[0], "POSBillId"), 0);
                selectedData = (BillSearchListRow[])_billList.Select("POSBillId = " + BillId);
            }
            int cnt = 0;
            foreach (DataRow dr in selectedData) {
                BillId = VeldeBex.DBValueToCLRConverter.ToInt(dr["POSBillId"], 0);
                string BillNo = VeldeBex.DBValueToCLRConverter.ToString(dr["BillNo"], "");
                DateTime BillDate = VeldeBex.DBValueToCLRConverter.ToDateTime(dr["BillDate"], VeldeBex.AppContext.CurrentDate);
                _ui.gvBillList.FocusedRowHandle = _billList.Rows.IndexOf(dr);
                ++cnt;
                try {                 
                // The invoice file path is built in the system temp folder from the bill id.
                // Example: bill 1523 gives POSInvoice_1523.pdf.
                string filePath = Path.Combine(Path.GetTempPath(), "POSInvoice_"+ BillId + ".pdf"); ;
                    // Notify's boolean result picks the message. A false result shows an error but
                    // does not ask whether to continue; only an exception does.
                    if(POSNotify.Notify(
                        BillId,
                        "POSInvoiceReport",
                        filePath
                        ))
                    {
                        WindowsHelper.ShowMessage("Resend notifications successfully.", MessageBoxIcon.Information);
                    }
                    else
                    {
                        WindowsHelper.ShowMessage("Problem Occured while sending SMS notification.",MessageBoxIcon.Error);
                    }
                } catch (Exception ex) {
                    Logger.LogToFile("Error while resend notification for invoice - BillSearchPresenter.ResendNotificationsPOSBill()...");
                    Logger.LogError(ex);
                    if (cnt < selectedData.Length) {
                        string msg = "Error occured while resending notification for the bill (Bill No : '" + BillNo + "'. Bill Date : '" + BillDate + "').\r\n" +
                                    "Reason is specified below. For detailed error information, refer the log file.\r\n\r\n" + ex.GetType().Name + ": " + ex.Message + "\r\nDo you want to continue?";
                        if (WindowsHelper.ShowMessage(msg, MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No) {
                            // No ends the loop with break; this method has no later steps to skip.
                            break;
                        }
                    } else {
                        string msg = "Error occured while resending notification for the bill (Bill No : '" + BillNo + "'. Bill Date : '" + BillDate + "').\r\n" +
                                    "Reason is specified below. For detailed error information, refer the log file.\r\n\r\n" +
                                    ex.GetType().Name + ": " + ex.Message;
                        WindowsHelper.ShowMessage(msg, MessageBoxIcon.Error);
                    }
                }
            }
        }
        /// <summary>
        /// Checks for a selected row and resends only for regular bills. With the void radio
        /// checked nothing happens; radio_Click also disables the button in that state.
        /// </summary>
        private void Resend() {

            int[] selectedVoidRows = null;
            if (_ui.radPOSBill.Checked) {
                selectedVoidRows = _ui.gvBillList.GetSelectedRows();
                if (selectedVoidRows.Length == 0) {
                    WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_BillSelection")),
                               MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                    return;
                } else
                    ResendNotificationsPOSBill();
            }
        }
        #endregion
        private void btnResendNotification_Click(object sender, EventArgs e) {
            try {
                Resend();
            } catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }
        /// <summary>
        /// Enables resend for regular bills and disables it for void bills. It runs on a click of
        /// either radio button.
        /// </summary>
        private void radio_Click(object sender, System.EventArgs e) {
            try {
                if (_ui.radPOSBill.Checked) {
                    _ui.btnResendNotification.Enabled = true;
                }
                if (_ui.radVoidPOSBill.Checked) {
                    _ui.btnResendNotification.Enabled = false;
                }

            } catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
        }
        /// <summary>
        /// Serializes the bill currently held by the invoice service, not a row of the search
        /// results, into JSON. Bill, item, payment and customer tables are gathered into one
        /// DataSet. Problems are reported through error or the log, and an empty string is returned
        /// in those cases.
        /// </summary>
        private string GenerateBillDetailJSON(int billId, out string error) {
            string json = string.Empty;
            error = string.Empty;
            try {
                DataTable billTable = new DataTable("POSBILL");
                billTable.Columns.Add("BillId", typeof(int));
                billTable.Columns.Add("BillNo", typeof(string));
                billTable.Columns.Add("BillDate", typeof(DateTime));
                string[] billTextColumns = {
                    "TerminalId", "customerId", "cardNo", "StockPointId", "DiscountId", "MRPAmt", "BasicAmt",
                    "PromoAmt", "SaleAmt", "ReturnAmt", "GrossAmt", "LPDiscountAmt", "discountBenefitId",
                    "pointBenefit", "DiscountAmt", "NetAmt", "ChargeAmt", "NetPayable", "RoundOff", "ExTaxAmt",
                    "PromoCode", "PromoBenefit", "BillGUID", "MDiscountAmt", "EMRREDCouponRef"
                };
                foreach (string columnName in billTextColumns)
                    billTable.Columns.Add(columnName, typeof(string));

                string cardNo = "";
                string discountId = "";
                string pointBenefitId = "";
                string discountBenefitId = "";
                string emrCouponRef = "";
                string customerId = "";
                // Customer and card fields default to empty strings. The discount id is read only
                // when the customer has a card.
                if (_invoice.Customer.HasValue)
                    customerId = _invoice.Customer.CustomerId;
                if (_invoice.Customer.Card != null) {
                    cardNo = string.IsNullOrEmpty(_invoice.Customer.Card.CardNo) ? "" : _invoice.Customer.Card.CardNo;
                    discountId = string.IsNullOrEmpty(_invoice.InvoiceDiscount.DiscountId) ? "" : _invoice.InvoiceDiscount.DiscountId;
                    pointBenefitId = _invoice.Customer.Card.PointBenefit == null ? "" : _invoice.Customer.Card.PointBenefit.LPBenefitId;
                    discountBenefitId = _invoice.Customer.Card.DiscountBenefit == null ? "" : _invoice.Customer.Card.DiscountBenefit.LPBenefitId;
                }
                if (VeldeBex.AppContext.HasSettings<string>("EMRCoupon"))
                    emrCouponRef = VeldeBex.AppContext.GetSetting<EMRCoupon>("EMRCoupon").ReferenceNo;

                // Values are matched to columns by position: 3 typed columns, then the 25 text
                // columns in array order, 28 values in all. Adding or reordering a column means
                // changing both lists together.
                billTable.Rows.Add(_invoice.POSBillId, _invoice.BillNo, _invoice.BillDate, _terminal.TerminalId, customerId, cardNo,
                    _terminal.StockPoint.StockPointId, discountId, _invoice.MRPAmt, _invoice.BasicAmt, _invoice.PromoAmt, _invoice.SaleAmt,
                    _invoice.ReturnAmt, _invoice.GrossAmt, _invoice.LPDiscountAmt, discountBenefitId, pointBenefitId, _invoice.DiscountAmt,
                    _invoice.NetAmt, _invoice.ChargeAmt, _invoice.NetPayable, _invoice.RoundOff, _invoice.ExTaxAmt, _invoice.PromoCode,
                    _invoice.PromoBenefit, _invoice.GUID, _invoice.MDiscountAmt, emrCouponRef);

                // A bill with no items stops here with an error text and an empty result. The bill
                // table built above is discarded.
                if (_invoice.POSBillItems.Rows.Count == 0) {
                    error = "PosBillItems cannot contain 0 rows.";
                    return json;
                }
                // ToTable with true keeps only the listed columns and removes rows that are
                // identical across all of them.
                DataTable itemTable = _invoice.POSBillItems.DefaultView.ToTable(true, new string[] {
                    "POSBillItemId", "ItemId", "BarCode", "ItemName", "Division", "Section", "Department", "Article",
                    "Qty", "RtQty", "MRP", "RSP", "ESP", "MRPAmt", "BasicAmt", "PromoAmt", "GrossAmt", "IDiscountDisplay",
                    "IDiscountAmt", "SalePrice", "IGrossAmt", "MDiscountAmt", "DiscountAmt", "NetAmt", "TaxPercent",
                    "TaxAmt", "TaxableAmt", "IDiscountFactor", "MDiscountFactor", "PromoCode", "PromoDiscountFactor",
                    "RefPOSBillItemId", "LPDiscountBenefit", "LPPointBenefit", "MGrossAmt", "LPDiscountAmt",
                    "LPAmountSpendFactor", "LPPointEarnedFactor", "LPPointsCalculated", "LPDiscountFactor", "RefBillNo"
                });

                DataTable mopTable = new DataTable("POSBillMOP");
                if (_invoice.POSBillMOPs.Rows.Count == 0) {
                    Logger.LogToFile("This bill contains no MOP.");
                } else {
                    // Only payment rows with a non-zero BaseTender are kept. No rows left, or no
                    // payments at all, leaves the payment table out of the DataSet.
                    DataRow[] tenderedMops = _invoice.POSBillMOPs.Select("BaseTender <> 0");
                    if (tenderedMops.Length != 0)
                        mopTable = tenderedMops.CopyToDataTable();
                    else
                        Logger.LogToFile("This bill contains no MOP.");
                }

                DataTable customerTable = new DataTable("POSCustomer");
                customerTable.Columns.Add("firstfame", typeof(string));
                customerTable.Columns.Add("lastname", typeof(string));
                customerTable.Columns.Add("dateofbirth ", typeof(DateTime));
                customerTable.Columns.Add("pincode", typeof(string));
                customerTable.Columns.Add("emailid", typeof(string));
                customerTable.Columns.Add("mobile", typeof(string));
                customerTable.Columns.Add("gender", typeof(string));
                customerTable.Columns.Add("membershipcardnumber", typeof(string));
                // The customer table always goes into the output, with one row when a customer is
                // set and none otherwise.
                if (_invoice.Customer.HasValue)
                    customerTable.Rows.Add(_invoice.Customer.FName, _invoice.Customer.LName, _invoice.Customer.DOB, _invoice.Customer.Pincode,
                        _invoice.Customer.EMail, _invoice.Customer.Mobile, _invoice.Customer.Gender, _invoice.Customer.Card.CardNo);

                DataSet billData = new DataSet();
                billData.Tables.Add(billTable);
                billData.Tables.Add(itemTable);
                if (mopTable.Rows.Count != 0) {
                    billData.Tables.Add(mopTable.DefaultView.ToTable(true, new string[] {
                        "POSBillMOPId", "MOPId", "MOPName", "MOPType", "CurrencyId", "BaseTender", "BaseBalance", "BaseAmt", "Tender", "CCNo"
                    }));
                    // The payment table is always third, after bill and items, so index 2 names
                    // it. The customer table then lands at index 3, or at index 2 when there are
                    // no payments.
                    billData.Tables[2].TableName = "POSBillMOP";
                }
                billData.Tables.Add(customerTable);
                // Newtonsoft writes the DataSet as one object with a property per table name, each
                // holding an array of row objects.
                json = JsonConvert.SerializeObject(billData);
            } catch (Exception ex) {
                // Errors are only logged; error stays empty and json keeps whatever it held, so a
                // caller sees an empty result with no error text.
                Logger.LogError(ex);
            }
            return json;
        }
        /// <summary>
        /// Picks the source for btnSearch_Click from the radio buttons: regular bill views, or void
        /// bill views.
        /// </summary>
        private enum BillSearchType {
            POSBills = 0,
            VoidPOSBills = 1
        }
    }
}
