/*
 * Drives a point-of-sale return screen: the user picks a past bill line and it is handed to the
 * current invoice as a return. Search checks the criteria, then fills a POSBillSearch dataset with
 * rows from a local database query built from a resource template. When "other store" is checked,
 * it first fills the dataset from a remote JSON API and then merges in local rows. The BillDetail
 * table is bound to the grid through the view's binding source, filtered to lines with stock left
 * to return, and laid out. Populate runs from the button, a row double-click or Enter. It copies
 * the current row, strips ID prefixes and computes the quantity still returnable, then calls the
 * invoice's return method. The invoice object is shared state: it supplies the customer mobile and
 * receives the search results.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using System.Data;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using Newtonsoft.Json;
using NPOS.Types;
using NPOS.Types.MyStore;
using System.Configuration;
using Newtonsoft.Json.Serialization;
using IXLEDEX.SharedBusiness.Business;
using System.Text;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.DataAccess;

namespace IXLEDEX.POS.Invoice.UI.Presenter
{   
    /// <summary>
    /// Presenter owning one xctlSearchReturnBill view; all behaviour is wired to the view's
    /// controls in the constructor.
    /// </summary>
    public class SearchReturnBillPresenter : PresenterBase
    {
        /// <summary>
        /// Typed handle on the same object assigned to base.UI, used so controls can be reached
        /// without casting each time.
        /// </summary>
        private xctlSearchReturnBill _ui = null;
        /// <summary>
        /// Resolved from the Unity container; its Customer seeds the mobile field, it receives
        /// POSBillSearchItems after each search, and it performs the actual return.
        /// </summary>
        private IInvoice _invoice = null;
        /// <summary>
        /// Runs the local SQL text produced by BuildFilterCriteria.
        /// </summary>
        private IInvoiceDataAccess _DAL = null;
        /// <summary>
        /// Read once at construction; its StoreId is sent as siteCode in every search.
        /// </summary>
        private MyStoreInfo _myStore = null;
        
        BindingSource posBillBindingSource = new BindingSource();
        BindingSource posBillItemBindingSource = new BindingSource();

        public SearchReturnBillPresenter() : base()
        {
            // base.UI must be assigned before the cast on the next line, which reads it back.
            base.UI = new xctlSearchReturnBill();
            this._ui = (xctlSearchReturnBill)this.UI;
            this._invoice = Unity.Instance.Resolve<IInvoice>();
            this._DAL = Unity.Instance.Resolve<IInvoiceDataAccess>();
            this._ui.btnSearch.Click += btnSearch_Click;
            this._ui.btnPopulate.Click += btnPopulate_Click;
            this._ui.btnClear.Click += btnClear_Click;
            this._ui.btnCancel.Click += btnCancel_Click;

            this._ui.gridViewSearchResults.MouseDown += gridViewSearchResults_MouseDown;
            this._ui.gridViewSearchResults.KeyDown += gridViewSearchResults_KeyDown;
            this._ui.btnClear.Leave += btnClear_Leave;

            this._ui.gridSearchResults.KeyDown += gridSearchResults_KeyDown;
            this._ui.gridSearchResults.KeyUp += gridSearchResults_KeyUp;
            this._ui.Load += _ui_Load;

            // Store info is not refreshed later, so a store change needs a new presenter.
            this._myStore = MyStoreInfo.Get();

            // The grid stays bound to this binding source; searches swap results by changing the
            // binding source's DataSource, not the grid's.
            this._ui.gridSearchResults.DataSource = this._ui.bindingSourceSearchResults;
            // The mobile box is locked: with a customer on the invoice the search is tied to that
            // mobile, and without one it stays empty, so Search then demands a bill number.
            this._ui.txtMobile.Text = this._invoice.Customer == null ? "" : this._invoice.Customer.Mobile;
            this._ui.txtMobile.Enabled = false;
            this._ui.txtBillNo.Focus();
            this._ui.txtBillNo.Select();
        }

        /// <summary>
        /// A left double-click on a column header is marked handled so the grid skips its own
        /// header action; a left double-click on a data row acts like pressing Populate.
        /// </summary>
        void gridViewSearchResults_MouseDown(object sender, MouseEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = view.CalcHitInfo(e.Location);
            if (info.InColumn && e.Clicks == 2 && e.Button == MouseButtons.Left)
            {
                (e as DevExpress.Utils.DXMouseEventArgs).Handled = true;
            }
            else if (info != null && info.InRow && e.Clicks == 2 && e.Button == MouseButtons.Left)
            {
                this._ui.btnPopulate.PerformClick();
            }
        }

        /// <summary>
        /// On first display, sets a default range of the last 30 days ending now and makes Esc
        /// trigger Cancel; FindForm needs the control to be hosted on a form by this point.
        /// </summary>
        void _ui_Load(object sender, EventArgs e)
        {
            DateTime dt = DateTime.Now;
            DateTime df = dt.AddDays(-30);
            this._ui.txtBillNo.Focus();
            this._ui.txtBillNo.Select();
            this._ui.dtToBillDate.DateTime = dt;
            this._ui.dtFromBillDate.DateTime = df;            
            var form = this._ui.FindForm();
            form.CancelButton = this._ui.btnCancel;
        }

        /// <summary>
        /// While the grid holds rows, any key pressed on it moves focus to the next tab-stop
        /// control, wrapping round at the end.
        /// </summary>
        void gridSearchResults_KeyDown(object sender, KeyEventArgs e)
        {
            if (this._ui.gridViewSearchResults.RowCount > 0)
            {
                this._ui.gridSearchResults.SelectNextControl((Control)sender, true, true, true, true);
            }
        }

        /// <summary>
        /// While rows exist, each key release pushes the grid control to the back of the z-order.
        /// </summary>
        void gridSearchResults_KeyUp(object sender, KeyEventArgs e)
        {
            if (this._ui.gridViewSearchResults.RowCount > 0)
            {
                this._ui.gridSearchResults.SendToBack();
            }
        }

        /// <summary>
        /// Tabbing past Clear returns the user to the bill number with its text selected for
        /// overtyping.
        /// </summary>
        void btnClear_Leave(object sender, EventArgs e)
        {
            this._ui.txtBillNo.Focus();
            this._ui.txtBillNo.SelectAll();
        }

        /// <summary>
        /// Enter on the focused row behaves like Populate, matching the row double-click.
        /// </summary>
        void gridViewSearchResults_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Return)
                this._ui.btnPopulate.PerformClick();
        }

        /// <summary>
        /// True only when num has a fractional part: 2.5 % 1 is 0.5, so true; 3 % 1 is 0, so false;
        /// -1.5 % 1 is -0.5, so also true.
        /// </summary>
        public static bool IsDecimal(decimal num)
        {
            if (num % 1 == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this._ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // HandleException returns true when the named policy asks for a rethrow; the bare
                // throw keeps the original stack trace.
                bool ret = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (ret) { throw; }
            }
        }

        /// <summary>
        /// Restores the screen to its load state: empty criteria, the default 30-day range, no
        /// results and the focus on bill number.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            DateTime dt = DateTime.Now;
            DateTime df = dt.AddDays(-30);
            this._ui.txtBarcode.Text = "";
            this._ui.txtBillNo.Text = "";            
            this._ui.txtFromAmt.Text = "";
            this._ui.chkOtherStore.Checked = false;
            this._ui.txtBillNo.Focus();
            this._ui.txtToAmt.Text = "";
            // The date texts are cleared and then given fresh values, so both pickers end up
            // holding the default range.
            this._ui.dtFromBillDate.Text = "";
            this._ui.dtToBillDate.Text = "";
            this._ui.dtToBillDate.DateTime = dt;
            this._ui.dtFromBillDate.DateTime = df;
            // Detaching the data and regenerating columns removes the previous result layout.
            this._ui.bindingSourceSearchResults.DataSource = null;
            this._ui.gridViewSearchResults.PopulateColumns();
            // A mobile that came from the invoice customer is kept; only a free mobile is cleared.
            if (this._invoice.Customer == null)
                this._ui.txtMobile.Text = "";
        }

        private void btnPopulate_Click(object sender, EventArgs e)
        {
            try
            {
                VeldeBex.Logger.LogToFile("Going to add the return item to the bill...");
                // Nothing is selected (for example, an empty or fully filtered grid), so there is
                // nothing to return.
                if (this._ui.bindingSourceSearchResults.Current == null)
                    return;

                //Copy the selected row from grid control
                IXLEDEX.POS.Invoice.Business.POSBillSearch.BillDetailRow selectedBillRow =
                    ((IXLEDEX.POS.Invoice.Business.POSBillSearch.BillDetailRow)((DataRowView)this._ui.bindingSourceSearchResults.Current).Row);

                // The row is imported into a fresh table so the ID edits below change a copy, not
                // the row shown in the grid.
                IXLEDEX.POS.Invoice.Business.POSBillSearch.BillDetailDataTable selectedRow = new POSBillSearch.BillDetailDataTable();
                selectedRow.ImportRow(selectedBillRow);
                selectedBillRow = (IXLEDEX.POS.Invoice.Business.POSBillSearch.BillDetailRow)selectedRow.Rows[0];
                VeldeBex.Logger.LogToFile("Selected item for return: " + selectedBillRow.BARCODE + "-" + selectedBillRow.ITEMNAME);

                // A hyphen in the bill ID means the IDs carry a prefix: each listed ID keeps only
                // the text after its own first hyphen, so "AB-1001" becomes "1001". An ID with no
                // hyphen is unchanged, because IndexOf gives -1 and Substring(0) returns the whole
                // string.
                if (selectedBillRow.POSBILLID.IndexOf("-") >= 0)
                {
                    selectedBillRow.POSBILLID = selectedBillRow.POSBILLID.ToString().Substring(selectedBillRow.POSBILLID.ToString().IndexOf("-") + 1);
                    selectedBillRow.POSBILLITEMID = selectedBillRow.POSBILLITEMID.ToString().Substring(selectedBillRow.POSBILLITEMID.ToString().IndexOf("-") + 1);
                    selectedBillRow.POSSESSIONID = selectedBillRow.POSSESSIONID.ToString().Substring(selectedBillRow.POSSESSIONID.ToString().IndexOf("-") + 1);

                    // Order, delivery slip and discount benefit IDs are optional; the typed-row
                    // null checks come first because reading a null column through a typed dataset
                    // property throws.
                    if (!selectedBillRow.IsPOSORDERIDNull())
                    {
                        selectedBillRow.POSORDERID = selectedBillRow.POSORDERID.ToString().Substring(selectedBillRow.POSORDERID.ToString().IndexOf("-") + 1);
                        selectedBillRow.POSORDERITEMID = selectedBillRow.POSORDERITEMID.ToString().Substring(selectedBillRow.POSORDERITEMID.ToString().IndexOf("-") + 1);
                    }

                    if (!selectedBillRow.IsDELIVERYSLIPIDNull())
                    {
                        selectedBillRow.DELIVERYSLIPID = selectedBillRow.DELIVERYSLIPID.ToString().Substring(selectedBillRow.DELIVERYSLIPID.ToString().IndexOf("-") + 1);
                        selectedBillRow.DELIVERYSLIPITEMID = selectedBillRow.DELIVERYSLIPITEMID.ToString().Substring(selectedBillRow.DELIVERYSLIPITEMID.ToString().IndexOf("-") + 1);
                    }

                    if (!selectedBillRow.IsLPDISCOUNTBENEFITIDNull())
                    {
                        selectedBillRow.LPDISCOUNTBENEFITID = selectedBillRow.LPDISCOUNTBENEFITID.ToString().Substring(selectedBillRow.LPDISCOUNTBENEFITID.ToString().IndexOf("-") + 1);
                    }
                }
                //Create billitem row from the selected row from the grid control
                POSBillItemCollection.POSBillItemDataTable posBillItemDT = new POSBillItemCollection.POSBillItemDataTable();
                // The adjusted copy is imported into a bill-item table, so the item built for the
                // invoice carries the stripped IDs.
                posBillItemDT.ImportRow(selectedBillRow);
                POSBillItemCollection.POSBillItem posBillItem = (POSBillItemCollection.POSBillItem)posBillItemDT.Rows[0];

                // if returned qty is not sent to the API, then the available qty is the sold qty
                decimal returnedQty = 0.0M;
                // RTQTY can be absent; it then counts as nothing returned, so the whole sold
                // quantity is available.
                if(!selectedBillRow.IsRTQTYNull())
                {
                    returnedQty = VeldeBex.DBValueToCLRConverter.ToDecimal(selectedBillRow.RTQTY, 0.0M);
                }
                // The quantity still returnable is sold minus returned, e.g. QTY 5 and RTQTY 2
                // give 3.
                decimal availableQty = VeldeBex.DBValueToCLRConverter.ToDecimal(selectedBillRow.QTY, 0.0M) - returnedQty;

                decimal qty = 0.0M;
                // A sale factor with a fraction (e.g. 0.5) sends the whole available quantity; a
                // whole factor (e.g. 1) sends the factor itself as the quantity.
                if (IsDecimal(selectedBillRow.SALEFACTOR))
                {
                    this._invoice.ReturnSingleItemFromBillGlobal(selectedBillRow, posBillItem, availableQty, out qty);
                }
                else
                {
                    this._invoice.ReturnSingleItemFromBillGlobal(selectedBillRow, posBillItem, selectedBillRow.SALEFACTOR, out qty);
                }                    
            }
            catch (Exception ex)
            {
                // Any failure while preparing or returning the item is shown to the user and not
                // rethrown, so the dialog stays open.
                WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Error);
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Old results are detached first, so a search that fails validation leaves the
                // grid empty.
                this._ui.bindingSourceSearchResults.DataSource = null;
                Cursor.Current = Cursors.WaitCursor;
                ReturnBillSearchParameters searchParms = null;

                #region SearchParmsValidation
                // At least one of mobile or bill number must be given, or the search would cover
                // every bill in the range.
                if (this._ui.txtMobile.Text == "" && this._ui.txtBillNo.Text == "")
                {
                    throw new Exception("Customer mobile number (or) Bill no. is required.");
                }

                if (string.IsNullOrEmpty(this._ui.dtFromBillDate.Text)
                    || string.IsNullOrEmpty(this._ui.dtToBillDate.Text))
                {
                    throw new Exception("Bill date range is Mandatory.");
                }

                DateTime fromDate = Convert.ToDateTime(this._ui.dtFromBillDate.DateTime);
                DateTime toDate = Convert.ToDateTime(this._ui.dtToBillDate.DateTime);
                // TotalDays includes the time of day: the defaults (now and now minus 30 days)
                // give exactly 30 and pass, while 30.5 days is rejected.
                double dateDiff = (toDate - fromDate).TotalDays;
                if (dateDiff >30)
                {
                    throw new Exception("Bill date range cannot be more than 30 days.");
                }


                if (!string.IsNullOrEmpty(this._ui.txtFromAmt.Text)
                    && !string.IsNullOrEmpty(this._ui.txtToAmt.Text))
                {
                    // Amounts are parsed as whole numbers here; text such as "10.5" raises a
                    // format error, which the catch below shows as a warning.
                    if (Convert.ToInt64(this._ui.txtFromAmt.Text) > Convert.ToInt64(this._ui.txtToAmt.Text))
                    {
                        throw new Exception("Bill amount range is not proper.");
                    }
                }

                // The API parameters take the raw text of each field; empty boxes are passed as
                // empty strings.
                searchParms = new ReturnBillSearchParameters(
                this._ui.txtBarcode.Text, this._ui.txtBillNo.Text, this._ui.txtFromAmt.Text, this._ui.txtToAmt.Text, this._ui.txtMobile.Text, this._ui.dtFromBillDate.DateTime, this._ui.dtToBillDate.DateTime);
                searchParms.siteCode = this._myStore.StoreId;
                #endregion

                this._ui.gridViewSearchResults.PopulateColumns();
                // GetReturnBills returns null after showing its own error, and LoadBillsInGrid
                // then adds the no-bills warning for that null.
                this.LoadBillsInGrid(this.GetReturnBills(searchParms));
                Cursor.Current = Cursors.Default;                
            }
            catch (Exception ex)
            {
                WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Warning);
                this._ui.txtBillNo.Focus();
            }
        }

        /// <summary>
        /// Binds the search result, hides lines with nothing left to return, and fixes captions,
        /// formats, column order and sort; any problem is shown as a warning and focus goes back to
        /// bill number.
        /// </summary>
        private void LoadBillsInGrid(POSBillSearch returnBills)
        {
            try
            {
                if (returnBills == null)
                {
                    throw new Exception("No pending bills are available to be returned as per the specified criteria.");
                }

                if (returnBills.Tables[0].Rows.Count == 0)
                {
                    throw new Exception("No pending bills are available to be returned as per the specified criteria.");
                }

                // The grid shows the BillDetail table even though the emptiness check above looks
                // at the dataset's first table.
                this._ui.bindingSourceSearchResults.DataSource = returnBills.BillDetail;
                this._ui.gridViewSearchResults.BestFitColumns();

                // The barcode is quoted with single quotes doubled, so O'Neil becomes 'O''Neil' in
                // the filter expression; either way, only lines with AVAILABLEQTY above zero stay
                // visible.
                if (!string.IsNullOrEmpty(this._ui.txtBarcode.Text))
                    this._ui.bindingSourceSearchResults.Filter = "BARCODE = '" + this._ui.txtBarcode.Text.Replace("'", "''") + "' AND AVAILABLEQTY > 0";
                else
                    this._ui.bindingSourceSearchResults.Filter = "AVAILABLEQTY > 0";

                //Apply column visibility filter
                string[] visibleCols = { "BILLDATE", "STORENAME", "BILLNETAMT", "BILLTYPE", "BARCODE", "ITEMNAME", "PRICE", "QTY","RTQTY","AVAILABLEQTY" };
                // Every column outside the list is hidden, including ones the search adds later.
                foreach (DevExpress.XtraGrid.Columns.GridColumn col in this._ui.gridViewSearchResults.Columns)
                {
                    if (!visibleCols.Contains(col.FieldName))
                        col.Visible = false;
                }


                // Columns are looked up by field name, so each of these fields must be present in
                // BillDetail; a missing one makes the lookup return null and the assignment throw
                // into the catch.
                this._ui.gridViewSearchResults.Columns["BILLNO"].Caption = "Bill No.";
                this._ui.gridViewSearchResults.Columns["BILLDATE"].Caption = "Bill Date";
                this._ui.gridViewSearchResults.Columns["STORENAME"].Caption = "Store Name";
                this._ui.gridViewSearchResults.Columns["BILLNETAMT"].Caption = "Bill Net Amt.";
                this._ui.gridViewSearchResults.Columns["BILLTYPE"].Caption = "Bill Type";
                this._ui.gridViewSearchResults.Columns["BARCODE"].Caption = "Barcode";
                this._ui.gridViewSearchResults.Columns["ITEMNAME"].Caption = "Item Name";
                this._ui.gridViewSearchResults.Columns["PRICE"].Caption = "Price";
                this._ui.gridViewSearchResults.Columns["QTY"].Caption = "Sold";
                this._ui.gridViewSearchResults.Columns["RTQTY"].Caption = "Returned";
                this._ui.gridViewSearchResults.Columns["AVAILABLEQTY"].Caption = "Available";

                this._ui.gridViewSearchResults.Columns["BILLNETAMT"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
                this._ui.gridViewSearchResults.Columns["PRICE"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
                this._ui.gridViewSearchResults.Columns["QTY"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
                this._ui.gridViewSearchResults.Columns["RTQTY"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
                this._ui.gridViewSearchResults.Columns["AVAILABLEQTY"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;

                // The "n2" format shows two decimals with group separators, e.g. 3 shows as
                // "3.00".
                this._ui.gridViewSearchResults.Columns["QTY"].DisplayFormat.FormatType = FormatType.Numeric;
                this._ui.gridViewSearchResults.Columns["QTY"].DisplayFormat.FormatString = "n2";
                this._ui.gridViewSearchResults.Columns["BILLNETAMT"].DisplayFormat.FormatType = FormatType.Numeric;
                this._ui.gridViewSearchResults.Columns["BILLNETAMT"].DisplayFormat.FormatString = "n2";
                this._ui.gridViewSearchResults.Columns["RTQTY"].DisplayFormat.FormatType = FormatType.Numeric;
                this._ui.gridViewSearchResults.Columns["RTQTY"].DisplayFormat.FormatString = "n2";
                this._ui.gridViewSearchResults.Columns["AVAILABLEQTY"].DisplayFormat.FormatType = FormatType.Numeric;
                this._ui.gridViewSearchResults.Columns["AVAILABLEQTY"].DisplayFormat.FormatString = "n2";

                // Giving a column a non-negative VisibleIndex also shows it in DevExpress, which
                // is how BILLNO, left out of the list above, is displayed first.
                this._ui.gridViewSearchResults.Columns["BILLNO"].VisibleIndex = 0;
                this._ui.gridViewSearchResults.Columns["BILLDATE"].VisibleIndex = 1;
                this._ui.gridViewSearchResults.Columns["STORENAME"].VisibleIndex = 2;
                this._ui.gridViewSearchResults.Columns["BILLNETAMT"].VisibleIndex = 3;
                this._ui.gridViewSearchResults.Columns["BILLTYPE"].VisibleIndex = 4;
                this._ui.gridViewSearchResults.Columns["BARCODE"].VisibleIndex = 5;
                this._ui.gridViewSearchResults.Columns["ITEMNAME"].VisibleIndex = 6;
                this._ui.gridViewSearchResults.Columns["PRICE"].VisibleIndex = 7;
                this._ui.gridViewSearchResults.Columns["QTY"].VisibleIndex = 8;
                this._ui.gridViewSearchResults.Columns["RTQTY"].VisibleIndex = 9;
                this._ui.gridViewSearchResults.Columns["AVAILABLEQTY"].VisibleIndex = 10;

                // The newest bills come first, with the bill number breaking ties within a date.
                this._ui.gridViewSearchResults.Columns["BILLDATE"].SortOrder = ColumnSortOrder.Descending;
                this._ui.gridViewSearchResults.Columns["BILLNO"].SortOrder = ColumnSortOrder.Descending;
                
                // The first row is focused, so Enter or Populate works at once without a click.
                this._ui.gridViewSearchResults.FocusedRowHandle = 0;
                this._ui.gridViewSearchResults.Focus();
            }
            catch (Exception ex)
            {
                WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Warning);
                this._ui.txtBillNo.Focus();
            }
                                   
            
        }

        /// <summary>
        /// Returns the bills to show, or null after a message on any failure; the result is also
        /// stored on the invoice as POSBillSearchItems.
        /// </summary>
        private POSBillSearch GetReturnBills(IXLEDEX.POS.Invoice.Business.ReturnBillSearchParameters searchParms)
        {
            POSBillSearch searchBills = new POSBillSearch();

            try
            {
                // The other-store search asks the remote API first and adds local rows afterwards.
                if (this._ui.chkOtherStore.Checked)
                {
                    string content = string.Empty;
                    VeldeBex.Logger.LogToFile("Going to check if api configuration exists.");
                    if (VeldeBex.AppContext.HasSettings<APIConfigSettings>("APIConfigSettings"))
                    {
                        VeldeBex.Logger.LogToFile("API Configuration exists.");
                        VeldeBex.Logger.LogToFile("URL: " + VeldeBex.AppContext.GetSetting<APIConfigSettings>("APIConfigSettings").URL);
                        // The key itself is never written to the log, only whether it is set.
                        VeldeBex.Logger.LogToFile("Key: " + (string.IsNullOrEmpty(VeldeBex.AppContext.GetSetting<APIConfigSettings>("APIConfigSettings").APIKey) ? "not set" : "****"));
                        using (var client = new HttpClient())
                        {
                            Uri uri = new Uri(VeldeBex.AppContext.GetSetting<APIConfigSettings>("APIConfigSettings").URL + "/API/POSBill/GetBills");
                            //Set API Headers.
                            client.DefaultRequestHeaders.Accept.Clear();
                            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                            // The API authenticates the request by the AuthKey header taken from
                            // the same settings section as the URL.
                            client.DefaultRequestHeaders.Add("AuthKey", VeldeBex.AppContext.GetSetting<APIConfigSettings>("APIConfigSettings").APIKey);

                            // This process-wide switch makes every later POST send its body at
                            // once, without waiting for a 100-Continue reply.
                            System.Net.ServicePointManager.Expect100Continue = false;

                            var requestBody = JsonConvert.SerializeObject(searchParms);
                            VeldeBex.Logger.LogSeparator();
                            VeldeBex.Logger.LogToFile("Request: " + requestBody);
                            VeldeBex.Logger.LogSeparator();
                            HttpContent httpContent = new StringContent(requestBody, Encoding.UTF8, "application/json");

                            VeldeBex.Logger.LogToFile("Going to consume the returnsearchbill API.");
                            // Blocking on Result keeps the UI thread waiting until the server
                            // answers.
                            HttpResponseMessage response = client.PostAsync(uri, httpContent).Result;
                            if (response.IsSuccessStatusCode)
                            {
                                content = response.Content.ReadAsStringAsync().Result;
                                VeldeBex.Logger.LogSeparator();
                                // The full response body is logged only when the
                                // ReturnBillSearchLogMode app setting parses as true.
                                bool isLogModeOn = VeldeBex.AppContext.AppSettings.Settings.AllKeys.Contains("ReturnBillSearchLogMode") ? Convert.ToBoolean(VeldeBex.AppContext.AppSettings.Settings["ReturnBillSearchLogMode"]) : false;
                                if (isLogModeOn) VeldeBex.Logger.LogToFile("Response: " + content);

                                APIResult apiResult = JsonConvert.DeserializeObject<APIResult>(content);
                                if (apiResult.result == null)
                                {
                                    VeldeBex.Logger.LogToFile("Error: Api response is null.");
                                }

                                // Json.NET leaves the untyped result as a JSON token, so ToString
                                // yields JSON that is parsed again, this time as a dataset.
                                POSBillSearch temp = JsonConvert.DeserializeObject<POSBillSearch>(apiResult.result.ToString());

                                // Merging keeps the target's schema: columns the API sends that
                                // the dataset does not know are dropped.
                                searchBills.Merge(temp, true, MissingSchemaAction.Ignore);
                                VeldeBex.Logger.LogSeparator();
                            }
                            else
                            {
                                // Any non-success HTTP status ends the search with this message
                                // and a null result.
                                string str = "Unable to connect to Head Office server. This can be due to the following reasons:\n\n";
                                str += "1. Web API configuration information is not available in the system.\n";
                                str += "2. Internet connectivity issue at this store or Head Office end.\n";
                                str += "3. If this store is connected with a VPN, then some issue in VPN connectivity with Head Office.";
                                WindowsHelper.ShowMessage(str, MessageBoxIcon.Hand, MessageBoxButtons.OK);
                                return null;
                            }
                        }
                    }
                    else
                    {
                        WindowsHelper.ShowMessage("API has not been configured. Please check the configuration settings.", MessageBoxIcon.Hand);
                        return null;
                    }

                    // Local bills in the same range are added to the remote ones, when the filter
                    // can be built.
                    string filterCriteria = this.BuildFilterCriteria(searchParms);
                    if (!string.IsNullOrEmpty(filterCriteria))
                    {
                        if (searchBills != null)
                        {
                            POSBillSearch resultLocal = this._DAL.GetPOSBillSearchBills(filterCriteria);
                            // When the local query finds nothing, the remote rows alone are stored
                            // on the invoice and returned.
                            if (resultLocal.Tables["BillDetail"].Rows.Count == 0)
                            {
                                this._invoice.POSBillSearchItems = searchBills.BillDetail;
                                return searchBills;
                            }
                            if (resultLocal != null && resultLocal.Tables[0].Rows.Count > 0)
                            {
                                searchBills.Merge(resultLocal, true, MissingSchemaAction.Ignore);
                            }                            
                        }
                        else
                        {
                            searchBills = this._DAL.GetPOSBillSearchBills(filterCriteria);
                        }
                    }
                }
                else
                {

                    // An empty filter, which BuildFilterCriteria returns on invalid input, leaves
                    // the fresh empty dataset, and the grid then reports no bills.
                    string filterCriteria = this.BuildFilterCriteria(searchParms);
                    if (!string.IsNullOrEmpty(filterCriteria))
                        searchBills = this._DAL.GetPOSBillSearchBills(filterCriteria);
                }

                // The invoice keeps the BillDetail table of the latest successful search.
                this._invoice.POSBillSearchItems = searchBills.BillDetail;
            }
            catch
            {
                // Any exception in the lookup, local or remote, produces this head-office
                // connection message and a null result.
                WindowsHelper.ShowMessage("Unable to connect to HO. This can be due to the following reasons:\n" + Environment.NewLine
                                        + "\n 1.Web API information is not available in the system." + Environment.NewLine
                                        + "\n 2.Internet connectivity at store end or Head - Office end." + Environment.NewLine + "3.If connecting via VPN, then HO is not getting connected.", MessageBoxIcon.Error, MessageBoxButtons.OK);
                return null;
            }

            return searchBills;
        }

        /// <summary>
        /// Produces SQL by filling placeholders in the POSBillSearchQuery resource; on invalid
        /// input or any error it returns an empty string, and the thrown messages are never shown.
        /// </summary>
        private string BuildFilterCriteria(IXLEDEX.POS.Invoice.Business.ReturnBillSearchParameters searchParams)
        {
            string query = "";

            try
            {
                DateTime? fromDate = null;
                DateTime? toDate = null;

                fromDate = new DateTime?(this._ui.dtFromBillDate.DateTime);
                toDate = new DateTime?(this._ui.dtToBillDate.DateTime);

                // Only the date parts are compared, so the same day with a later time on From
                // still passes.
                if (fromDate.Value.Date > toDate.Value.Date)
                {
                    throw new Exception("From Date can not be greater than To Date.");
                }

                if (!string.IsNullOrEmpty(this._ui.txtFromAmt.Text)
                    && !string.IsNullOrEmpty(this._ui.txtToAmt.Text))
                {
                    if (Convert.ToDouble(this._ui.txtFromAmt.Text) > Convert.ToDouble(this._ui.txtToAmt.Text))
                    {
                        throw new Exception("Amount From can not be greater than Amount To.");
                    }
                }

                string dateFrom = fromDate == null ? "NULL" : "'" + String.Format("{0:yyyy-MM-dd}", fromDate) + "'";
                string dateTo = toDate == null ? "NULL" : "'" + String.Format("{0:yyyy-MM-dd}", toDate) + "'";
                string queryTemplate = Properties.Resources.POSBillSearchQuery;
                
                var dateFromNonNull = fromDate;
                var dateToNonNull = toDate;

                string customerMobile = searchParams.mobileNumber;
                // The mobile is inserted with single quotes doubled, so a quote cannot end the SQL
                // string early.
                string customerNumberTemplate = "AND CUSTOMERID IN (SELECT CUSTOMERID FROM CUSTOMER WHERE MOBILE = '<customer_mobile>')";
                string customerQuery = customerNumberTemplate.Replace("<customer_mobile>", (customerMobile ?? "").Replace("'", "''"));

                string billNumber = searchParams.billNumber;
                string billNumberTemplate = "AND BILLNO = '<bill_no>'";
                string billNumberQuery = billNumberTemplate.Replace("<bill_no>", (billNumber ?? "").Replace("'", "''"));
                string queryResult = "";

                // Both dates go into the template as eight digits in yyyyMMdd form, without quotes
                // added here.
                queryResult = queryTemplate.Replace("<date_from>", dateFromNonNull.Value.ToString("yyyyMMdd"))
                                            .Replace("<date_to>", dateToNonNull.Value.ToString("yyyyMMdd"));

                // With no mobile, the customer placeholder is removed entirely, so customers are
                // not filtered.
                if (string.IsNullOrEmpty(customerMobile))
                {
                    queryResult = queryResult.Replace("<customer_query>", "");
                }
                else
                {
                    queryResult = queryResult.Replace("<customer_query>", customerQuery);
                }

                // Likewise, an empty bill number removes the bill filter, leaving the date range
                // and the mobile.
                if (string.IsNullOrEmpty(searchParams.billNumber))
                {
                    queryResult = queryResult.Replace("<bill_query>", "");
                }
                else
                {
                    queryResult = queryResult.Replace("<bill_query>", billNumberQuery);
                }

                query = queryResult;
            }
            catch (Exception)
            {
                // Reached on a validation throw; query is still empty here, so the caller skips
                // the local search.
                return query;
            }

            return query;
        }
    }    

    /// <summary>
    /// Envelope of the remote API response; result holds the bill data as JSON, while success and
    /// error are left untyped.
    /// </summary>
    public class APIResult
    {
        public object result { get; set; }
        public object success { get; set; }
        public object error { get; set; }
    }

    /// <summary>
    /// String fields for an error payload: a code, a message, details and validation errors.
    /// </summary>
    public class Error
    {
        public string code { get; set; }
        public string message { get; set; }
        public string details { get; set; }
        public string validationErrors { get; set; }
    }
    
}
