/*
 * Imports invoice lines from a comma-separated file in which each line gives a barcode, a quantity
 * and an optional sales person id. Choosing a file clears the staging table, and LoadItems fills
 * it with the lines that parse and binds it to the grid. Import checks each staged row against the
 * sales person policy, the item's sale factor and stock rules, then adds valid rows to the current
 * invoice through IInvoice.AddItem. Failed rows, with their error text, go to a copy table that
 * replaces the grid contents. The staging table is emptied after every import.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NPOS.Types.ItemMaster;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.DataAccess;
using IXLEDEX.POS.Invoice.UI;
using DevExpress.XtraEditors;
using VeldeBex.Core;
using VeldeBex.Security.Business;
using IXLEDEX.POS.Invoice.Business;

namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    /// <summary>
    /// ImportBarcodePresenter Class.
    /// </summary>
    public class ImportBarcodePresenter : PresenterBase
    {

        #region Private Variables
        private xctlImportBarcode _ui;
        IXLEDEX.POS.Invoice.Business.IInvoice _invoice;
        /// <summary>
        /// Data access object, used here only to read the item's SaleFactor during import.
        /// </summary>
        IXLEDEX.POS.Invoice.DataAccess.IInvoiceDataAccess _DAL;
        /// <summary>
        /// Binding source between dtblBarcode and the grid, rebound after each load.
        /// </summary>
        BindingSource _BarcodeBindingSource;

        private decimal _applicableMRP;
        private decimal _applicableRSP;
        /// <summary>
        /// Sale factor of the current row's item. The quantity must be an exact multiple of it.
        /// </summary>
        private decimal salefactor;
        private int itemSerialAffected;
        string filePath = string.Empty;
        private bool isStockAvailable;
        private decimal _qty;
        /// <summary>
        /// Staging table of parsed lines, with the columns Barcode, Quantity and SalesPersonId
        /// built in the constructor.
        /// </summary>
        DataTable dtblBarcode = null;
        /// <summary>
        /// Rows that failed import, with RowError set. It is created as an empty clone at the start
        /// of each import and is null before the first import.
        /// </summary>
        DataTable dtblBarcodeCopy = null;
        private decimal availableQty;
        private ItemInfo item = null;
        private SalesPersonInfo salesperson = null;
        /// <summary>
        /// The current row's barcode, quantity and sales person id are kept in fields so the catch
        /// block in BtnImport_Click can record the failing row.
        /// </summary>
        private string _barcode = string.Empty;
        private string itemid = string.Empty;
        private string _salespersonid = string.Empty;
        private string vfdOutput = string.Empty;
        #endregion

        #region Constructor 
        /// <summary>
        /// Default Constructor that initializes the UI and defines the constructor
        /// </summary>
        public ImportBarcodePresenter()
        {
            base.UI = new xctlImportBarcode();
            _ui = (xctlImportBarcode)base.UI;
            _invoice = VeldeBex.Unity.Instance.Resolve<IXLEDEX.POS.Invoice.Business.IInvoice>();
            _DAL = VeldeBex.Unity.Instance.Resolve<IXLEDEX.POS.Invoice.DataAccess.IInvoiceDataAccess>();
            _ui.btnClose.Click += new EventHandler(BtnClose_Click);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            _ui.btnBarcodeFileSource.Click += new EventHandler(BtnBarcodeFileSource_Click);
            _ui.btnImport.Click += new EventHandler(BtnImport_Click);
            _ui.btnClear.Click += new EventHandler(BtnClear_Click);
            _ui.lblError.Visible = false;
            dtblBarcode = new DataTable("Barcode");
            dtblBarcode.Columns.Add("Barcode", typeof(string));
            dtblBarcode.Columns.Add("Quantity", typeof(decimal));
            dtblBarcode.Columns.Add("SalesPersonId", typeof(string));
            _BarcodeBindingSource = new BindingSource();
        }
        #endregion
        /// <summary>
        /// Method to load items by reading barcode value from csv file.
        /// </summary>
        /// <param name="filePath">path of the file to get barcode.</param>
        /// <returns>Number of lines loaded successfully.</returns>
        public int LoadItems(string filePath)
        {
            int line = 0;
            int successCount = 0;
            int failureCount = 0;
            string barcode;
            decimal quantity;
            string salespersonid = string.Empty;
            string dtString = string.Empty;
            _ui.lblError.Text = string.Empty;
            // A missing file raises BLLException to the caller before any reading starts. Errors
            // while reading are handled below.
            if (!File.Exists(filePath))
            {
                throw new BLLException(string.Format("Barcode file was not found at {0}", filePath));
            }
            try
            {
                // Each line is split on every comma, so a field cannot contain a comma, and fields
                // after the third are ignored.
                using (StreamReader reader = File.OpenText(filePath))
                while (!reader.EndOfStream)
                {
                    string dataLine = reader.ReadLine();
                    line++;
                    try
                    {
                        string[] data = dataLine.Split(',');
                        // A line needs at least two fields, a quantity that parses as a decimal
                        // and a non-empty barcode. For example, "A1,2,S9" adds barcode A1 with
                        // quantity 2 and sales person S9. "A1,2" adds it with an empty sales
                        // person, and a header line "Barcode,Qty" fails the quantity check and is
                        // skipped.
                        if (data.Length < 2) throw new Exception(string.Format("Invalid data at line {0}", line));
                        decimal tmpCost;
                        bool decimalIsValid = Decimal.TryParse(data[1], out tmpCost);
                        if (!decimalIsValid) throw new Exception(string.Format("Invalid quantity data at line {0}", line));
                        {
                            barcode = data[0];
                            if (string.IsNullOrEmpty(barcode)) throw new Exception(string.Format("Invalid Barcode"));
                            quantity = data[1].ToDecimal(0M);
                            if (data.Length == 2) salespersonid = ""; else salespersonid = data[2];
                            DataRow row = dtblBarcode.NewRow();
                            row["Barcode"] = barcode;
                            row["Quantity"] = quantity;
                            row["SalesPersonId"] = salespersonid;
                            dtblBarcode.Rows.Add(row);
                            successCount++;
                        }
                    }
                    catch (Exception barcodeException)
                    {
                        // Bad lines are counted and skipped. Neither the count nor the message
                        // reaches the user, and only successCount is returned.
                        failureCount++;
                        string msg = barcodeException.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors outside a single line, such as failing to open or read the file, are
                // shown in a message box. Rows already read stay in the table.
                WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Error);

            }
            // Rows are appended to dtblBarcode, so a caller wanting a fresh list clears it first,
            // as BtnBarcodeFileSource_Click does.
            _BarcodeBindingSource.DataSource = dtblBarcode;
            _ui.grdBarcode.DataSource = _BarcodeBindingSource;
            return successCount;
        }

        #region Methods

        private void BtnBarcodeFileSource_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.DefaultExt = "*.csv";
            openFileDialog.Filter = "CSV files (*.csv)|*.csv|Text files (*.txt)|*.txt";
            DialogResult result = openFileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                string file = openFileDialog.FileName;

                _ui.txtBarcodeFile.Text = file;
                this.filePath = System.IO.Path.GetFullPath(_ui.txtBarcodeFile.Text);
                if (!string.IsNullOrEmpty(this.filePath))
                {
                    // Choosing a new file replaces any staged rows instead of adding to them.
                    dtblBarcode.Clear();
                    LoadItems(filePath);
                }

            }
        }

        private void BtnImport_Click(object sender, EventArgs e)
        {
            // Clone copies only the columns, giving an empty table with the staging schema for
            // failed rows.
            dtblBarcodeCopy = dtblBarcode.Clone();
            // The policy value must convert to a boolean. It decides whether every row needs a
            // valid sales person.
            bool spTaggingMandatory = Convert.ToBoolean(PolicySettingReader.Read("SalesPersonTaggingMandatory"));
            bool dataValid = true;
            foreach (DataRow row in dtblBarcode.Rows)
            {
                try
                {
                    _barcode = row["Barcode"].ToString("");
                    _qty = row["Quantity"].ToDecimal(0.00M);
                    _salespersonid = row["SalesPersonId"].ToString("");
                    //SalesPerson valid or not will be checked everytime.
                    if (!string.IsNullOrEmpty(_salespersonid)) salesperson = SalesPersonInfo.Get(_salespersonid); else salesperson = null;
                    //Based on the policy condition will be checked to tag SalesPerson or not.
                    if (spTaggingMandatory)
                    {
                        // With the policy on, an empty id or an id whose lookup has no value fails
                        // the row. With it off, an empty id passes, but a given id must still
                        // resolve.
                        if (string.IsNullOrEmpty(_salespersonid))
                        {
                            dataValid = false;
                            throw new BLLException(string.Format("Salesperson tagging is mandatory according to the policy."));
                        }
                        else
                        {
                            if (!salesperson.HasValue)
                            {
                                dataValid = false;
                                throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_InvalidSalesPerson"), _salespersonid));
                            }
                            else dataValid = true;
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(_salespersonid))
                        {
                            dataValid = true;
                        }
                        else
                        {
                            if (salesperson.HasValue)
                            {
                                dataValid = true;
                            }
                            else
                            {
                                dataValid = false;
                                throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_InvalidSalesPerson"), _salespersonid));
                            }
                        }

                    }
                    if (dataValid)
                    {
                        // Reads the item, its available stock and its prices. An item id with no
                        // row in the GetItems result makes Rows[0] throw, which fails only this
                        // row.
                        item = ItemInfo.Get(_barcode, true);
                        isStockAvailable = _invoice.IsStockQtyAvailable(item.ItemId, out availableQty);
                        _applicableMRP = item.MRP;
                        _applicableRSP = item.RSP;
                        vfdOutput = "";
                        itemid = item.ItemId;
                        // Single quotes in the item id are doubled so the filter holds it as one
                        // string literal.
                        DataSet ds = _DAL.GetItems(null, new FilterCriteria("ItemId = '" + (itemid ?? string.Empty).Replace("'", "''") + "'"), null);
                        salefactor = ds.Tables[0].Rows[0]["SaleFactor"].ToDecimal(0.00M);
                        // With a sale factor of 0.5, quantity 1.5 leaves remainder 0 and passes,
                        // while 1.2 leaves 0.2 and is rejected. A sale factor of 0 makes the
                        // remainder throw, which also fails the row.
                        if (_qty % salefactor != 0) throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ItemQtyMultipleOfSalefactor"), salefactor));
                        // Stock is checked only for inventory items outside return mode. Otherwise
                        // the line is added whatever the available quantity.
                        if (!_invoice.ReturnMode && item.IsInventoryItem)
                        {
                            if (availableQty < _qty)
                            {
                                // When stock is short, the item's negative stock mode decides.
                                // Only "Stop" rejects the row; any other mode adds it anyway.
                                if (DeriveNegativeStockMode(item) != "Stop")
                                {
                                    // AddItem returns the serial of the new invoice line, which is
                                    // tagged with the sales person when one was resolved.
                                    itemSerialAffected = _invoice.AddItem(item, _applicableMRP, _applicableRSP, null, _qty, out vfdOutput);
                                    if (salesperson != null && salesperson.HasValue) _invoice.AddItemSalesPerson(itemSerialAffected, salesperson.SalesPersonId);
                                }
                                else throw new BLLException(string.Format("Requested quantity of the barcode is not available."));

                            }

                            else if (availableQty >= _qty)
                            {
                                itemSerialAffected = _invoice.AddItem(item, _applicableMRP, _applicableRSP, null, _qty, out vfdOutput);
                                if (salesperson != null && salesperson.HasValue) _invoice.AddItemSalesPerson(itemSerialAffected, salesperson.SalesPersonId);
                            }
                        }
                        else
                        {
                            itemSerialAffected = _invoice.AddItem(item, _applicableMRP, _applicableRSP, null, _qty, out vfdOutput);
                            if (salesperson != null && salesperson.HasValue) _invoice.AddItemSalesPerson(itemSerialAffected, salesperson.SalesPersonId);
                        }


                    }
                }
                catch (Exception measException)
                {
                    // The failed row is recorded with the values read at the start of this pass
                    // and the exception text as its row error, and the error label is shown.
                    DataRow r = dtblBarcodeCopy.NewRow();
                    r["Barcode"] = _barcode;
                    r["Quantity"] = _qty;
                    r["SalesPersonId"] = _salespersonid;
                    r.RowError = string.Format(measException.Message);
                    dtblBarcodeCopy.Rows.Add(r);
                    _ui.lblError.Visible = true;
                    _ui.lblError.Text = "Error while importing these barcodes";
                }

            }
            
            // The staging table is emptied after every import, successful rows included, so a
            // second Import click adds nothing.
            dtblBarcode.Clear();
            dtblBarcode.AcceptChanges();
            // If any rows failed, the grid shows only those rows with their errors. Otherwise it
            // stays on the binding source over the now empty staging table.
            if (dtblBarcodeCopy.Rows.Count > 0)
            {
                _ui.grdBarcode.DataSource = dtblBarcodeCopy;
            }
            _ui.gvImportBarcode.RefreshData();
        }

        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) _ui.FindForm().Close();
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            _ui.FindForm().Close();
        }

        private void BtnClear_Click(object sender, EventArgs e)
        {
            // Before any import there is no failure table, so only staged rows are cleared. After
            // an import, both tables are cleared and the error label is hidden.
            if (dtblBarcodeCopy == null) dtblBarcode.Clear();
            else
            {
                dtblBarcodeCopy.Clear();
                dtblBarcode.Clear();
                _ui.lblError.Visible = false;
            }
        }

        private string DeriveNegativeStockMode(ItemInfo item)
        {
            // An item set to "Policy" takes the NegativeStockCheckMode policy value. Any other
            // value is the item's own mode, which BtnImport_Click compares with "Stop".
            if (item.NegativeStockAlert == "Policy") return PolicySettingReader.Read("NegativeStockCheckMode").ToString();
            return item.NegativeStockAlert;
        }
        #endregion
    }
}
