/*
 * Lets the cashier pick "get" items for a memo-level promotion within a budget of reward value
 * rather than a count, then adds them to the bill with a discount. Each picked unit is worth a
 * reward value chosen by the promotion slab's price basis. Each row tracks its Qty, the per-unit
 * value and their total Value. Resolve stores the promotion, the qualifying lines and the bill
 * table, then opens a modal selection dialog whose presenter receives this resolver. AddItem needs
 * Resolve to have run, since it reads the stored promotion's slabs. Qty edits made elsewhere go
 * through the ColumnChanging handler, which uses the per-barcode values cached in
 * _itemRewardValues.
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
    public class MemoLevelGetXRewardsBenefitResolver : BenefitResolver
    {
        #region  Fields

        /// <summary>
        /// The budget is a total of reward value, compared with the sum of the Value column, not a
        /// count of units.
        /// </summary>
        private int _allowedRewards;
        private POSBillItemCollection.BillPromoItemsDataTable _billPromoGetItems;
        private Dictionary<string, ItemInfo> _addedItemInfos;
        /// <summary>
        /// Per-unit reward value of each barcode as set on its first pick; the Qty handler
        /// multiplies it by the change in Qty.
        /// </summary>
        private Dictionary<string, decimal> _itemRewardValues;
        private PromotionInfo _applicablePromotion;
        private POSBillItemCollection.POSBillItem[] _buySatisfiedItems;
        private POSBillItemCollection.POSBillItemDataTable _allItems;
        private BenefittedPricingTypes _benefittedPricingType;
        private Assortment _getAssortment;
        private Discount _discountInfo;
        private bool _isBarcodeValid;
        /// <summary>
        /// Set during AddItem so its own Qty increment skips the handler. Without it the handler
        /// would also add to Value, and since AddItem adds to Value itself, the unit would be
        /// counted twice.
        /// </summary>
        private bool _isAddingThroughScan;
        private IInvoice _invoice;
        /// <summary>
        /// Read again from the matching slab on every AddItem call.
        /// </summary>
        private string _priceBasis;
        #endregion

        #region  Constructors

        public MemoLevelGetXRewardsBenefitResolver(int allowedRewards, Assortment getAssortment,
            BenefittedPricingTypes benefittedPricingType, Discount discountInfo)
        {
            _billPromoGetItems = new POSBillItemCollection.BillPromoItemsDataTable();
            _addedItemInfos = new Dictionary<string, ItemInfo>();
            _itemRewardValues = new Dictionary<string, decimal>();
            // The invoice is taken from the Unity container once and is used for stock lookups,
            // prices and inserting bill lines.
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _allowedRewards = allowedRewards;
            _benefittedPricingType = benefittedPricingType;
            _getAssortment = getAssortment;
            _discountInfo = discountInfo;
            _billPromoGetItems.ColumnChanging += new DataColumnChangeEventHandler(_billPromoGetItems_ColumnChanging);
        }

        #endregion

        #region  Properties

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
            _applicablePromotion = applicablePromotion;
            _buySatisfiedItems = buySatisfiedItems;
            _allItems = allItems;

            // The presenter gets this resolver as its second argument, where the quantity resolver
            // passes itself as the first.
            var controlPresenter = new MemoLevelGetItemSelectionPresenter(null, this, _applicablePromotion);
            var frm = WindowsHelper.LoadControlInForm(controlPresenter.UI, "Select Bill Promotion Items", true);
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = FormBorderStyle.FixedSingle;
            var result = frm.ShowDialog();
            WindowsHelper.UnloadControlFromForm(frm, controlPresenter.UI);
            frm.Dispose();
        }

        public void AddItem(string barcode, NPOS.Types.ItemMaster.ItemInfo item, out decimal? assortmentRewardValue)
        {
            try {
                _isAddingThroughScan = true;
                // Takes the first promotion slab whose GetAssortmentId matches this resolver's get
                // assortment; its DiscountPriceBasis decides where the unit reward value comes
                // from.
                DataRow[] rules = _applicablePromotion.PromoSlabs.Select("GetAssortmentId = '" + _getAssortment.AssortmentId + "'");
                _priceBasis = rules[0]["DiscountPriceBasis"].ToString();
                // Besides matching, this call returns the value set for the item in the
                // assortment, which basis V uses as is.
                bool match = AssortmentFetcher.MatchItemAssortment(item, _getAssortment, out assortmentRewardValue);

                if (!match)
                    throw new Exception("The selected item does not belong to allowed items in this promotion.\n\nCannot add.");

                // V uses the assortment value and refuses items without one, while M and R replace
                // it with the item's MRP or RSP.
                if (_priceBasis == "V") {
                    if (assortmentRewardValue == null)
                        throw new Exception("The selected item has been alloted any benefit value. Cannot add.");
                }

                if (_priceBasis == "M") {
                    assortmentRewardValue = item.MRP;
                }

                if (_priceBasis == "R") {
                    assortmentRewardValue = item.RSP;
                }

                decimal availabilityQty;
                // This is the quantity already picked of this item, and it is subtracted from
                // this item's stock.
                int consumeQty = _billPromoGetItems.Where(x => x.Barcode == item.Barcode).Sum(x => x.Qty);
                bool isAvailable = _invoice.IsStockQtyAvailable(item.ItemId, out availabilityQty);

                if (item.IsInventoryItem) {
                    if (availabilityQty - consumeQty <= 0) {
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

                // The new unit's value is added to the value already picked; with a budget of 500
                // and 450 picked, an item worth 60 is refused and one worth 50 is accepted.
                if (_billPromoGetItems.Sum(x => x.Value) + assortmentRewardValue.Value > _allowedRewards)
                    throw new Exception("You are exceeding maximum allowed benefit value in this promotion.\n\nCannot add more.");

                var row = _billPromoGetItems.NewBillPromoItemsRow();
                var validatorRow = _billPromoGetItems.Select("Barcode = '" + (barcode ?? "").Replace("'", "''") + "'");

                if (validatorRow.Length == 0) {
                    row.SerialNo = GetNextSerial();
                    row.Barcode = item.Barcode;
                    row.ItemName = item.Name;
                    row.Qty = 1;
                    // UnitValue keeps the per-unit value and Value the row's running total, which
                    // starts at one unit.
                    row.UnitValue = assortmentRewardValue.Value;
                    row.Value = assortmentRewardValue.Value * row.Qty;
                    _billPromoGetItems.Rows.Add(row);

                    if (_addedItemInfos.Keys.Contains(item.Barcode)==false)
                        _addedItemInfos.Add(item.Barcode, item);

                    // Only the value from a barcode's first pick is cached; later picks add their
                    // own computed value to Value directly.
                    if (_itemRewardValues.Keys.Contains(item.Barcode) == false)
                        _itemRewardValues.Add(item.Barcode, assortmentRewardValue.Value);

                } else {
                    validatorRow[0]["Qty"] = validatorRow[0]["Qty"].ToInt() + 1;
                    // Value grows by this pick's unit value.
                    validatorRow[0]["Value"] = ToDecimal(validatorRow[0]["Value"]) + assortmentRewardValue.Value;
                }
            } finally {
                _isAddingThroughScan = false;
            }
        }

        /// <summary>
        /// Dropping the row also drops its cached reward value, so the row's whole Value leaves the
        /// budget at once.
        /// </summary>
        public void RemoveItem(string barcode)
        {
            DataRow[] validatorRow = _billPromoGetItems.Select("Barcode = '" + (barcode ?? "").Replace("'", "''") + "'");
            if (validatorRow.Length == 0)
                throw new Exception(string.Format("The supplied barcode '{0}' was never added to the selected items collection.", barcode));

            _billPromoGetItems.Rows.Remove(validatorRow[0]);
            _addedItemInfos.Remove(barcode);
            _itemRewardValues.Remove(barcode);
        }

        public void RemoveAllItems()
        {
            _billPromoGetItems.Clear();
            _addedItemInfos.Clear();
            _itemRewardValues.Clear();
        }

        public int GetAllowedRewards()
        {
            return _allowedRewards;
        }

        /// <summary>
        /// Reward value used so far, the figure compared with _allowedRewards.
        /// </summary>
        public decimal GetConsumedRewards()
        {
            return _billPromoGetItems.Sum(x => x.Value);
        }

        public int GetConsumedQuantity()
        {
            return _billPromoGetItems.Sum(x => x.Qty);
        }

        /// <summary>
        /// Inserts each picked row into the bill as a new line with its Qty, then applies the
        /// discount benefit to that line and flags it.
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

                    if (_discountInfo.DiscountType == ValueBasisTypes.Amount) {
                        // The amount discount is the flat discount value, capped at the line's ESP
                        // in absolute terms, so a value of 100 on an ESP of 60 becomes 60.
                        benefittedRow.MDiscountAmt = ToDecimal(_discountInfo.Value);

                        if (Math.Abs(benefittedRow.MDiscountAmt) > Math.Abs(benefittedRow.ESP))
                            benefittedRow.MDiscountAmt = benefittedRow.ESP;

                    }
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

        /// <summary>
        /// Returns the cached per-unit reward value the Qty handler relies on; throws for a barcode
        /// that was not picked through AddItem.
        /// </summary>
        public decimal GetRewardValue(string barcode)
        {
            if (_itemRewardValues.Keys.Contains(barcode) == false)
                throw new Exception(string.Format("The specified barcode '{0}' was not added to the item benefit value cache", barcode));

            return _itemRewardValues[barcode];
        }

        #endregion

        #region  Private Methods

        /// <summary>
        /// The next serial is one more than the highest in use, so an empty table starts at 1 and
        /// the serials 1 and 3 lead to 4.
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
        /// Validates Qty edits made outside AddItem and keeps Value in step by adding the change in
        /// Qty times the cached unit value. A refused edit restores the old Qty rather than
        /// throwing.
        /// </summary>
        void _billPromoGetItems_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ColumnName != "Qty") return;
            if (_isAddingThroughScan) return;

            var previousQty = e.Row["Qty"].ToInt();
            var proposedQty = e.ProposedValue.ToInt();

            if (proposedQty <= 0) {
                e.ProposedValue = previousQty;
                WindowsHelper.ShowMessage("Quantity cannot be negative or zero.", MessageBoxIcon.Error);
                return;
            }

            var itemBarcode = e.Row["Barcode"].ToString("");
            int difference = 0;
            decimal rewardUnitMultiple = 0;
            decimal rewardValue = GetRewardValue(itemBarcode);
            var itemInfo = _addedItemInfos[itemBarcode];

            difference = proposedQty - previousQty;
            // Example: with a unit value of 50, Qty 2 to 3 gives +50, and Qty 3 to 1 gives -100.
            rewardUnitMultiple = difference * rewardValue;

            if (proposedQty > previousQty) {

                decimal availabilityQty;
                bool isAvailable = _invoice.IsStockQtyAvailable(itemInfo.ItemId, out availabilityQty);

                if (itemInfo.IsInventoryItem) {
                    // This compares the new Qty itself with the stock on hand, not the stock minus
                    // units already picked as AddItem does.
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

                // Only increases are checked against the budget, and Value changes only when the
                // increase passes.
                if (_billPromoGetItems.Sum(x => x.Value) + rewardUnitMultiple > _allowedRewards) {
                    e.ProposedValue = previousQty;
                    WindowsHelper.ShowMessage("You are exceeding maximum allowed benefit value in this promotion.\n\nCannot add more.", MessageBoxIcon.Error);
                    return;
                } else {
                    e.Row["Value"] = ToDecimal(e.Row["Value"]) + rewardUnitMultiple;
                }
            } else {

                // Decreases skip the stock and budget checks and simply lower Value by the
                // negative multiple.
                e.Row["Value"] = ToDecimal(e.Row["Value"]) + rewardUnitMultiple;
            }

        }
        #endregion

        #endregion

    }
}
