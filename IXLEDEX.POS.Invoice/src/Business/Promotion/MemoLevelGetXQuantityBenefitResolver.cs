/*
 * Lets the cashier pick "get" items for a memo-level promotion, up to a total quantity, and then
 * adds them to the bill with their benefit. Resolve stores the promotion, the qualifying lines and
 * the bill table, then opens a modal selection dialog whose presenter is handed this resolver.
 * Picked items live in _billPromoGetItems, one row per barcode with a running Qty, alongside
 * _addedItemInfos, which keeps each barcode's ItemInfo for the later bill insert. AddItem and
 * direct Qty edits (checked in the ColumnChanging handler) both enforce the assortment, stock mode
 * and quantity limit. AddItemsToBill needs Resolve to have run first, since it finds the inserted
 * lines in the stored bill table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Security.Business;
using Microsoft.Practices.Unity;
using NPOS.Types.ItemMaster;
using POSBillItemCollection=IXLEDEX.POS.Invoice.Business.POSBillItemCollection;
using IXLEDEX.POS.Invoice.Presenter;
namespace IXLEDEX.POS.Invoice.Business.Promotion
{
    public class MemoLevelGetXQuantityBenefitResolver : BenefitResolver
    {
        #region  Fields

        private decimal _allowedQty;
        /// <summary>
        /// One row per picked barcode; Qty counts the units picked, and Value stays 0 in this
        /// quantity-limited resolver.
        /// </summary>
        private POSBillItemCollection.BillPromoItemsDataTable _billPromoGetItems;
        /// <summary>
        /// Maps each picked barcode to its ItemInfo, for AddItemsToBill and the Qty handler; an
        /// entry is added on the first pick and removed with its row.
        /// </summary>
        private Dictionary<string, ItemInfo> _addedItemInfos;
        private PromotionInfo _applicablePromotion;
        private POSBillItemCollection.POSBillItem[] _buySatisfiedItems;
        private POSBillItemCollection.POSBillItemDataTable _allItems;
        private BenefittedPricingTypes _benefittedPricingType;
        private Assortment _getAssortment;
        private FixedPrice _fixedPriceInfo;
        private Discount _discountInfo;
        private bool _isBarcodeValid;
        /// <summary>
        /// Set while AddItem runs, so that its own Qty increment bypasses the ColumnChanging checks
        /// it has already made itself.
        /// </summary>
        private bool _isAddingThroughScan;
        private IInvoice _invoice;
        #endregion
        #region  Constructors

        public MemoLevelGetXQuantityBenefitResolver(decimal allowedQty, Assortment getAssortment, BenefittedPricingTypes benefittedPricingType, Discount discountInfo, FixedPrice fixedPriceInfo)
        {
            _billPromoGetItems = new POSBillItemCollection.BillPromoItemsDataTable();
            _addedItemInfos = new Dictionary<string, ItemInfo>();
            // The invoice is taken from the Unity container once, at construction, and is used for
            // stock lookups, prices and inserting bill lines.
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _allowedQty = allowedQty;
            _benefittedPricingType = benefittedPricingType;
            _getAssortment = getAssortment;
            _discountInfo = discountInfo;
            _fixedPriceInfo = fixedPriceInfo;
            // Hooks the handler that validates Qty edits made outside AddItem.
            _billPromoGetItems.ColumnChanging += new DataColumnChangeEventHandler(_billPromoGetItems_ColumnChanging);
        }
        #endregion

        #region  Properties

        /// <summary>
        /// The handler hooked in the constructor stays on the table created there; a table assigned
        /// through this setter does not get it.
        /// </summary>
        public POSBillItemCollection.BillPromoItemsDataTable BillPromoGetItems {
            get {
                return _billPromoGetItems;
            }
            set {
                _billPromoGetItems = value;
            }
        }
        #endregion

        #region  Methods

        #region  Public Methods

        public override void Resolve(PromotionInfo applicablePromotion, IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillItem[] buySatisfiedItems, IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillItemDataTable allItems)
        {
            // Kept in fields because the selection work happens through later calls on this
            // instance; AddItemsToBill reads _allItems.
            _applicablePromotion = applicablePromotion;
            _buySatisfiedItems = buySatisfiedItems;
            _allItems = allItems;

            var controlPresenter = new MemoLevelGetItemSelectionPresenter(this, null, _applicablePromotion);
            var frm = WindowsHelper.LoadControlInForm(controlPresenter.UI, "Select Bill Promotion Items", true);
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = FormBorderStyle.FixedSingle;
            // Blocks until the dialog closes; the dialog result is not used, and the form is then
            // unloaded and disposed.
            var result = frm.ShowDialog();
            WindowsHelper.UnloadControlFromForm(frm, controlPresenter.UI);
            frm.Dispose();
        }

        /// <summary>
        /// Adds one unit of the scanned item, either as a new row with Qty 1 or as Qty plus one on
        /// the existing row for that barcode. It throws when the item is outside the get assortment
        /// or the limit is reached, and returns quietly when the stock mode refuses the add.
        /// </summary>
        public void AddItem(string barcode, ItemInfo item)
        {
            try {
                _isAddingThroughScan = true;
                bool match = AssortmentFetcher.MatchItemAssortment(item, _getAssortment);

                if (!match)
                    throw new Exception("The selected item does not belong to allowed items in this promotion.\n\nCannot add.");

                decimal availabilityQty;
                // These are the units of this barcode already picked. Stock counts as exhausted
                // when availability minus these is zero or less, for example 3 in stock with 3
                // picked.
                int consumeQty = GetItemwiseConsumedQuantity(item.Barcode);
                bool isAvailable = _invoice.IsStockQtyAvailable(item.ItemId, out availabilityQty);

                if (item.IsInventoryItem) {
                    if (availabilityQty - consumeQty <= 0) {
                        // Warn lets the cashier go on past the shortage and Stop refuses it; any
                        // other mode adds without asking.
                        if (DeriveNegativeStockMode(item) == "Warn") {
                            if (WindowsHelper.ShowMessage(VeldeBex.AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockWarn"), MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No) {
                                return;
                            }
                        } else if (DeriveNegativeStockMode(item) == "Stop") {
                            WindowsHelper.ShowMessage(VeldeBex.AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockBlock"), MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                }

                // The picked total is compared for equality with the limit, and when it is reached
                // the add is refused before any row changes.
                if (GetConsumedQuantity() == _allowedQty) {
                    throw new Exception("You have already added maximum allowed items in this promotion.\n\nCannot add more.");
                }

                var row = _billPromoGetItems.NewBillPromoItemsRow();
                // Single quotes are doubled so that the barcode forms a valid DataTable filter
                // literal; a null barcode is looked up as an empty string.
                var validatorRow = _billPromoGetItems.Select("Barcode = '" + (barcode ?? "").Replace("'", "''") + "'");

                if (validatorRow.Length == 0) {
                    row.SerialNo = GetNextSerial();
                    row.Barcode = item.Barcode;
                    row.ItemName = item.Name;
                    row.Qty = 1;
                    // Quantity-based picks carry no value, so UnitValue and Value are both 0.
                    row.UnitValue = 0;
                    row.Value = 0;
                    _billPromoGetItems.Rows.Add(row);

                    if (_addedItemInfos.Keys.Contains(item.Barcode)==false)
                        _addedItemInfos.Add(item.Barcode, item);

                } else {
                    // The Qty change goes through the row indexer while _isAddingThroughScan is
                    // set, so the ColumnChanging handler returns at once instead of checking stock
                    // and the limit again.
                    validatorRow[0]["Qty"] = validatorRow[0]["Qty"].ToInt() + 1;
                    validatorRow[0]["Value"] = 0;
                }
            } finally {
                // Reset in finally so that an exception or an early return does not leave the
                // handler switched off.
                _isAddingThroughScan = false;
            }
        }

        /// <summary>
        /// Removes the whole row for the barcode, whatever its Qty, and forgets its ItemInfo;
        /// throws if that barcode was never picked.
        /// </summary>
        public void RemoveItem(string barcode)
        {
            DataRow[] validatorRow = _billPromoGetItems.Select("Barcode = '" + (barcode ?? "").Replace("'", "''") + "'");
            if (validatorRow.Length == 0)
                throw new Exception(string.Format("The supplied barcode '{0}' was never added to the selected items collection.", barcode));

            _billPromoGetItems.Rows.Remove(validatorRow[0]);
            _addedItemInfos.Remove(barcode);
        }

        public void RemoveAllItems()
        {
            _billPromoGetItems.Clear();
            _addedItemInfos.Clear();
        }

        public decimal GetAllowedQuantity()
        {
            return _allowedQty;
        }

        public int GetConsumedQuantity()
        {
            // Total units picked across all barcodes, the figure compared with _allowedQty.
            return _billPromoGetItems.Sum(x => x.Qty);
        }

        public int GetItemwiseConsumedQuantity(string barcode)
        {
            // Units picked of one barcode only, used by AddItem to reduce the stock it sees as
            // available.
            return _billPromoGetItems.Compute("SUM(Qty)", "Barcode = '" + (barcode ?? "").Replace("'", "''") + "'").ToInt();
        }

        /// <summary>
        /// Inserts each picked row into the bill as a new line with its Qty, then writes the
        /// promotion benefit onto that line.
        /// </summary>
        public void AddItemsToBill()
        {

            foreach (var billPromoGetItem in _billPromoGetItems) {
                var itemInfo = _addedItemInfos[billPromoGetItem.Barcode];

                decimal? mrp = itemInfo.MRP;
                decimal? rsp = itemInfo.RSP;

                decimal? uom_csp = 0;
                decimal? Customer_CSP = 0;

                // When the invoice returns a price table, Customer_CSP and uom_csp replace MRP and
                // RSP for this line.
                DataTable dt = _invoice.GetApplicablePrices(itemInfo, out uom_csp, out Customer_CSP);

                if (dt != null) {
                    mrp = Customer_CSP;
                    rsp = uom_csp;
                }

                string message = "";
                // The returned serial number locates the newly added line in _allItems, the table
                // stored by Resolve.
                int benefittedSerialNo = _invoice.AddItem(itemInfo, mrp, rsp, null, billPromoGetItem.Qty, out message, null, true);
                var benefittedRows = (POSBillItemCollection.POSBillItem[])_allItems.Select("SerialNo = " + benefittedSerialNo);
                var benefittedRow = benefittedRows[0];

                if (_benefittedPricingType == BenefittedPricingTypes.Discount) {
                    if (_discountInfo.DiscountType == ValueBasisTypes.Percentage) {
                        // Percentage discount on the line's gross: a gross of 250 at 10% gives 25.
                        benefittedRow.MDiscountAmt = ToDecimal(benefittedRow.IGrossAmt) * (ToDecimal(_discountInfo.Value) / 100);
                    }
                }

                if (_benefittedPricingType == BenefittedPricingTypes.FixedPrice) {

                    // Fixed price: the discount is the gap down to the fixed price over all units.
                    // Example: ESP 120, fixed 80, Qty 3 gives 120. When the fixed price is above
                    // ESP, no discount is given.
                    if (Math.Abs(_fixedPriceInfo.Value) <= Math.Abs(benefittedRow.ESP))
                        benefittedRow.MDiscountAmt = (Math.Abs(benefittedRow.ESP) - Math.Abs(_fixedPriceInfo.Value)) * benefittedRow.Qty;
                    else
                        benefittedRow.MDiscountAmt = 0;

                }

                // Each inserted line is flagged as part of the bill promotion, whatever the
                // pricing type.
                benefittedRow.BillPromoSatisfied = 1;
            }
        }

        public Assortment GetGetAssortment()
        {
            return _getAssortment;
        }


        #endregion

        #region  Private Methods

        /// <summary>
        /// The next serial is one more than the highest in use, so after serial 2 is removed from
        /// 1, 2, 3 the next one is 4; an empty table starts at 1.
        /// </summary>
        private int GetNextSerial()
        {
            if (_billPromoGetItems.Rows.Count == 0)
                return 1;

            int currentMax = (int)_billPromoGetItems.Compute("MAX(SerialNo)", "SerialNo is not null");
            return currentMax + 1;
        }

        /// <summary>
        /// An item set to Policy takes its mode from the NegativeStockCheckMode policy setting;
        /// otherwise the item's own setting is used.
        /// </summary>
        private string DeriveNegativeStockMode(ItemInfo item)
        {
            if (item.NegativeStockAlert == "Policy")
                return PolicySettingReader.Read("NegativeStockCheckMode").ToString();
            else
                return item.NegativeStockAlert;
        }

        /// <summary>
        /// Validates Qty edits made outside AddItem. A refused change is undone by setting
        /// ProposedValue back to the old Qty, not by throwing, and a message is shown.
        /// </summary>
        void _billPromoGetItems_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ColumnName != "Qty") return;
            if (_isAddingThroughScan) return;

            var previousQty = e.Row["Qty"].ToInt();
            var proposedQty = e.ProposedValue.ToInt();

            // Zero and negative values are both refused; decreases to 1 or more are accepted
            // without further checks.
            if (proposedQty <= 0) {
                e.ProposedValue = previousQty;
                WindowsHelper.ShowMessage("Quantity cannot be negative or zero.", MessageBoxIcon.Error);
                return;
            }

            var itemBarcode = e.Row["Barcode"].ToString("");
            int difference = 0;
            int rewardUnitMultiple = 0;
            var itemInfo = _addedItemInfos[itemBarcode];

            difference = proposedQty - previousQty;

            if (proposedQty > previousQty) {

                decimal availabilityQty;
                bool isAvailable = _invoice.IsStockQtyAvailable(itemInfo.ItemId, out availabilityQty);

                if (itemInfo.IsInventoryItem) {
                    // Unlike AddItem, this compares the new Qty itself with the stock on hand, not
                    // the stock minus units already picked.
                    if (proposedQty > availabilityQty) {
                        if (DeriveNegativeStockMode(itemInfo) == "Warn") {
                            if (WindowsHelper.ShowMessage(VeldeBex.AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockWarn"), MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No) {
                                e.ProposedValue = previousQty;
                                return;
                            }
                        } else if (DeriveNegativeStockMode(itemInfo) == "Stop") {
                            e.ProposedValue = previousQty;
                            WindowsHelper.ShowMessage(VeldeBex.AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockBlock"), MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                }

                // Example: with a limit of 5 and 4 picked, this row at 2 can rise to 3 (total 5),
                // but raising it to 4 gives 6 and is undone.
                int totalQty = this.GetConsumedQuantity() + difference;
                if (totalQty > _allowedQty) {
                    e.ProposedValue = previousQty;
                    WindowsHelper.ShowMessage("You are exceeding maximum allowed quantities in this promotion.\n\nCannot add more.", MessageBoxIcon.Error);
                    return;
                }
            }

        }
        #endregion

        #endregion

    }
}
