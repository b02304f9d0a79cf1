/*
 * Keeps one POS order in memory for editing and saving: a header held in private fields, plus
 * typed tables for ordered items, cancelled quantities and credit notes issued against the order.
 * Initialize resolves the data access object and the document number generator and loads the
 * numbering scheme of the current machine's terminal. New_Data and Get_Data read a dataset through
 * the data access object, and Load copies its header into fields and its tables into fresh copies.
 * Item, cancel, salesperson, rate and credit note methods then change those tables. Save_Data
 * validates them, derives the status, writes everything through one call and, for a new order,
 * sets the order number and id afterwards. _itemIdwiseESP holds one reference rate per item and is
 * used to check edited rates against a percentage limit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using Microsoft.Practices.Unity;
using IXLEDEX.DocNumbering.Business;
using NPOS.Types;
using NPOS.Types.Customer;
using NPOS.Types.DocNumbering;
using NPOS.Types.ItemMaster;
using NPOS.Types.POSOrder;
using NPOS.Types.Terminal;
using IXLEDEX.SharedBusiness.Business;
using static NPOS.Types.POSOrder.POSOrderItemCollection;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POSOrder.Business
{
    /// <summary>
    /// Builds on RootBusinessObjectBase for property access, data portal hooks and row change
    /// hooks, and implements IPOSOrder; instances must pass through Initialize before any other
    /// member, because the tables, generator and data access object are created there.
    /// </summary>
    public class POSOrderModel : RootBusinessObjectBase, IPOSOrder
    {
        #region Global Members

        /// <summary>
        /// Order key. Load fills it from PosOrderId, which is zero for a new order; AddItem copies
        /// it into POSOrderId on each new row, and Save_Data replaces it with the id that DAL.Save
        /// returns when the order is new.
        /// </summary>
        private int _id;
        private string _orderNo;
        private DateTime _orderDate;
        private string _refDocNumber;
        private DateTime? _refDocDate;
        /// <summary>
        /// Name of the numbering scheme that Initialize loaded; it is read from the generator once
        /// and is not refreshed by SetDocumentSchemeForCurrentPOSOrder.
        /// </summary>
        private string _currentDocNumberingScheme;
        private CustomerInfo _customer;
        private TerminalInfo _terminal;
        private string _remarks;
        private bool _homeDeliveryRequired;
        /// <summary>
        /// Set from the stored status letter in Load and recomputed from quantities, policy and
        /// credit notes in Save_Data just before it is written.
        /// </summary>
        private POSOrderStatus _orderStatus;
        private DateTime? _orderDueDate;
        /// <summary>
        /// Exposed through MinDepositRequired; Save_Data passes the policy value
        /// MinRateofAdvanceAgainstPOSOrd to DAL.Save in its place, not this field.
        /// </summary>
        private decimal _minDepositRequired;
        /// <summary>
        /// Initialize creates these three tables empty, and Load replaces each with a copy of the
        /// fetched table, so any reference taken before Load points to a table the model no longer
        /// uses.
        /// </summary>
        private POSOrderItemDataTable _POSOrderItems;
        private CancelledOrderItemDataTable _cancelledPOSOrderItems;
        private IssuedCreditNoteListDataTable _issuedCreditNoteList;

        private int _creatorId;
        private string _creatorName;
        private DateTime _createdOn;

        private int _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn; 

        /// <summary>
        /// Counter for new POSOrderItemId values; it starts at zero for each instance and is
        /// pre-incremented, so the first row added gets 1 and the next 2.
        /// </summary>
        private int _maxPOSOrderItemId;
        /// <summary>
        /// Row version read from the DataVersion column in Load and handed back unchanged to
        /// DAL.Save.
        /// </summary>
        private Int64 _timestamp;

        /// <summary>
        /// Generator for the order number; Save_Data asks it for a pseudo number before the write
        /// and the final number after it.
        /// </summary>
        private IDocNumberGenerator _docNumberGenerator;
        private IPOSOrderDataAccess _DAL;
        /// <summary>
        /// These statics are shared by every instance in the process, not per order.
        /// </summary>
        private static string _lastSelectedDocumentScheme;
        private static int _lastSelectedOutWardStockPointId;
        private static string _lastSelectedReplenishmentSourceId;
        /// <summary>
        /// Maps ItemId to the reference rate that IsChangedItemRateValid checks edits against.
        /// AddItem stores the item master RSP, Load stores the saved row rate for existing orders,
        /// and RemoveItem drops the entry.
        /// </summary>
        public Dictionary<string, decimal> _itemIdwiseESP;
        /// <summary>
        /// Module code passed to GenerateNextNumber when a new order's final number is produced.
        /// </summary>
        private const string ModuleShortCode = "POSOrder";

        #region UDF Properties


        private string _UDF1;
        private string _UDF2;
        private string _UDF3;
        private string _UDF4;
        private string _UDF5;
        private string _UDF6;
        private string _UDF7;
        private string _UDF8;
        private string _UDF9;
        private string _UDF10;

        private int? _UDFNUM01;
        private int? _UDFNUM02;
        private int? _UDFNUM03;
        private int? _UDFNUM04;
        private int? _UDFNUM05;


        private DateTime? _UDFDATE01;
        private DateTime? _UDFDATE02;
        private DateTime? _UDFDATE03;
        private DateTime? _UDFDATE04;
        private DateTime? _UDFDATE05;


        /// <summary>
        /// Wraps the single generator in a list because DocNumberGenerator.ResetFlag and
        /// ClearAllDocNumberCache take a list of generators.
        /// </summary>
        private List<IDocNumberGenerator> _docgenerator;
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Runs before any other member. The data access object must be resolved before
        /// GetDocScheme, which queries terminal data through it; a scheme id of zero stops
        /// construction with an exception.
        /// </summary>
        protected override void Initialize()
        {
            // Data access object used by every read and write in this class.
            _DAL = Unity.Instance.Resolve<IPOSOrderDataAccess>();
            _POSOrderItems = new POSOrderItemDataTable();
            _cancelledPOSOrderItems = new CancelledOrderItemDataTable();
            _issuedCreditNoteList = new IssuedCreditNoteListDataTable();

            // Generator is resolved, wrapped in the list and given its scheme before anything asks
            // it for a number.
            _docNumberGenerator = Unity.Instance.Resolve<IDocNumberGenerator>();
            _docgenerator = new List<IDocNumberGenerator>();
            _docgenerator.Add(_docNumberGenerator);

            // Scheme id configured for the terminal row matching this machine's name; a null
            // column converts to zero and so is treated as unconfigured.
            int schemeId = GetDocScheme();
            if (schemeId == 0)
                throw new BLLException(string.Format("No document numbering scheme for POS order found. Cannot proceed."));
            else
                _docNumberGenerator.LoadScheme(schemeId);

            // Must follow LoadScheme, since SchemeName reflects the scheme just loaded.
            CurrentDocNumberingScheme = _docNumberGenerator.SchemeName;
            AddMemberAuthorizationRulesForType();
            // Created here so AddItem, Load and RemoveItem can update it from the first call.
            _itemIdwiseESP = new Dictionary<string,decimal>();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The setter is private; outside Load, which writes _id directly, only Save_Data assigns
        /// it.
        /// </summary>
        public int OrderId
        {
            get { return GetProperty("OrderId", _id); }
            private set { SetProperty("OrderId", ref _id, value); }
        }

        /// <summary>
        /// Holds the pseudo number during a new order's save and the number from GenerateNextNumber
        /// afterwards; the setter is private.
        /// </summary>
        public string OrderNo
        {
            get { return GetProperty("OrderNo", _orderNo, ""); }
            private set { SetProperty("OrderNo", ref _orderNo, value); }
        }

        public DateTime Orderdate
        {
            get { return GetProperty("Orderdate", _orderDate, DateTime.Now); }
            set { SetProperty("Orderdate", ref _orderDate, value); }
        }

        /// <summary>
        /// RefDocNo and RefDocNumber both read and write _refDocNumber, so a change through either
        /// shows in the other.
        /// </summary>
        public string RefDocNo
        {
            get { return GetProperty("RefDocNo", _refDocNumber, ""); }
            set { SetProperty("RefDocNo", ref _refDocNumber, value); }
        }

        public DateTime? RefDocDate
        {
            get { return GetProperty("RefDocDate", _refDocDate, (DateTime?)DateTime.Now); }
            set { SetProperty("RefDocDate", ref _refDocDate, value); }
        }

        public string CurrentDocNumberingScheme
        {
            get { return GetProperty("CurrentDocNumberingScheme", _currentDocNumberingScheme, ""); }
            private set { SetProperty("CurrentDocNumberingScheme", ref _currentDocNumberingScheme, value); }
        }

        public string RefDocNumber
        {
            get { return GetProperty("RefDocNumber", _refDocNumber, ""); }
            private set { SetProperty("RefDocNumber", ref _refDocNumber, value); }
        }

        public CustomerInfo Customer
        {
            get { return GetProperty("Customer", _customer); }
            set { SetProperty("Customer", ref _customer, value); }
        }

        public string Remarks
        {
            get { return GetProperty("Remarks", _remarks, ""); }
            set { SetProperty("Remarks", ref _remarks, value); }
        }

        public bool HomeDeliveryRequired
        {
            get { return GetProperty("HomeDeliveryRequired", _homeDeliveryRequired, true); }
            set { SetProperty("HomeDeliveryRequired", ref _homeDeliveryRequired, value); }
        }

        public decimal MinDepositRequired
        {
            get { return GetProperty("MinDepositRequired", _minDepositRequired); }
            set { SetProperty("MinDepositRequired", ref _minDepositRequired, value); }
        }

        /// <summary>
        /// Read-only; the status changes only through _orderStatus in Load and Save_Data.
        /// </summary>
        public POSOrderStatus OrderStatus
        {
            get { return GetProperty("OrderStatus", _orderStatus, POSOrderStatus.Issued); }
        }

        public DateTime? OrderDueDate
        {
            get { return GetProperty("OrderDueDate", _orderDueDate, (DateTime?)DateTime.Now); }
            set { SetProperty("OrderDueDate", ref _orderDueDate, value); }
        }

        /// <summary>
        /// Returns whatever table _POSOrderItems currently holds, which changes once Load has run.
        /// </summary>
        public POSOrderItemDataTable POSOrderItems
        {
            get { return GetProperty("POSOrderItems", _POSOrderItems); }
        }

        public CancelledOrderItemDataTable CancelledOrderItems
        {
            get { return GetProperty("CancelledOrderItems", _cancelledPOSOrderItems); }
        }

        public IssuedCreditNoteListDataTable IssuedCreditNotes
        {
            get { return GetProperty("IssuedCreditNotes", _issuedCreditNoteList); }
        }


        /// <summary>
        /// UDF setters are private; SetUDFValues is the path for callers, and Load fills the
        /// backing fields directly from the UDF columns.
        /// </summary>
        public string UDF1
        {
            get { return GetProperty("UDF1", _UDF1, ""); }
            private set { SetProperty("UDF1", ref _UDF1, value); }
        }
        public string UDF2
        {
            get { return GetProperty("UDF2", _UDF2, ""); }
            private set { SetProperty("UDF2", ref _UDF2, value); }
        }
        public string UDF3
        {
            get { return GetProperty("UDF3", _UDF3, ""); }
            private set { SetProperty("UDF3", ref _UDF3, value); }
        }
        public string UDF4
        {
            get { return GetProperty("UDF4", _UDF4, ""); }
            private set { SetProperty("UDF4", ref _UDF4, value); }
        }
        public string UDF5
        {
            get { return GetProperty("UDF5", _UDF5, ""); }
            private set { SetProperty("UDF5", ref _UDF5, value); }
        }
        public string UDF6
        {
            get { return GetProperty("UDF6", _UDF6, ""); }
            private set { SetProperty("UDF6", ref _UDF6, value); }
        }
        public string UDF7
        {
            get { return GetProperty("UDF7", _UDF7, ""); }
            private set { SetProperty("UDF7", ref _UDF7, value); }
        }
        public string UDF8
        {
            get { return GetProperty("UDF8", _UDF8, ""); }
            private set { SetProperty("UDF8", ref _UDF8, value); }
        }
        public string UDF9
        {
            get { return GetProperty("UDF9", _UDF9, ""); }
            private set { SetProperty("UDF9", ref _UDF9, value); }
        }
        public string UDF10
        {
            get { return GetProperty("UDF10", _UDF10, ""); }
            private set { SetProperty("UDF10", ref _UDF10, value); }
        }


        public int? UDFNUM01
        {
            get { return GetProperty("UDFNUM01", _UDFNUM01); }
            private set { SetProperty("UDFNUM01", ref _UDFNUM01, value); }
        }
        public int? UDFNUM02
        {
            get { return GetProperty("UDFNUM02", _UDFNUM02); }
            private set { SetProperty("UDFNUM02", ref _UDFNUM02, value); }
        }
        public int? UDFNUM03
        {
            get { return GetProperty("UDFNUM03", _UDFNUM03); }
            private set { SetProperty("UDFNUM03", ref _UDFNUM03, value); }
        }
        public int? UDFNUM04
        {
            get { return GetProperty("UDFNUM04", _UDFNUM04); }
            private set { SetProperty("UDFNUM04", ref _UDFNUM04, value); }
        }
        public int? UDFNUM05
        {
            get { return GetProperty("UDFNUM05", _UDFNUM05); }
            private set { SetProperty("UDFNUM05", ref _UDFNUM05, value); }
        }


        public DateTime? UDFDATE01
        {
            get { return GetProperty("UDFDATE01", _UDFDATE01); }
            private set { SetProperty("UDFDATE01", ref _UDFDATE01, value); }
        }
        public DateTime? UDFDATE02
        {
            get { return GetProperty("UDFDATE02", _UDFDATE02); }
            private set { SetProperty("UDFDATE02", ref _UDFDATE02, value); }
        }
        public DateTime? UDFDATE03
        {
            get { return GetProperty("UDFDATE03", _UDFDATE03); }
            private set { SetProperty("UDFDATE03", ref _UDFDATE03, value); }
        }
        public DateTime? UDFDATE04
        {
            get { return GetProperty("UDFDATE04", _UDFDATE04); }
            private set { SetProperty("UDFDATE04", ref _UDFDATE04, value); }
        }
        public DateTime? UDFDATE05
        {
            get { return GetProperty("UDFDATE05", _UDFDATE05); }
            private set { SetProperty("UDFDATE05", ref _UDFDATE05, value); }
        }

        #endregion

        #region Public Methods


        #region Add Item  to POSOrderItems


        /// <summary>
        /// Adds the item's sale factor as the quantity, so an item with SaleFactor 6 adds 6 units
        /// per call; stock is never ignored on this path.
        /// </summary>
        public void AddItem(string barCode)
        {
            Guard.ArgumentNotNullOrEmptyString(barCode, "BarCode");
            // Only SaleFactor is read from this lookup; the overload below looks the item up again
            // by barcode.
            ItemInfo item = ItemInfo.Get(barCode);
            decimal pos_Quantity = item.SaleFactor;
            AddItem(barCode, pos_Quantity, false);
        }


        /// <summary>
        /// Adds a row for the barcode or increases the quantity of the existing row. The initial
        /// rate depends on the item's MultiPriceActionInPOS letter, and a rate left null here must
        /// be filled through AssignMultiPriceRate before Save_Data accepts the order.
        /// </summary>
        public void AddItem(string barCode, decimal quantity, bool ignoreStock)
        {
            decimal? singleApplicableRSP;
            decimal? singleApplicableMRP;
            singleApplicableMRP = null;
            singleApplicableRSP = null;
            DataTable itemWisePricesList = null;

            // An unknown barcode yields an item without a value and stops the method before any
            // row is touched.
            ItemInfo item = ItemInfo.Get(barCode, true);
            if (!item.HasValue)
                throw new BLLException("Invalid Barcode.");

            // Replaces the scanned text with the barcode stored on the item, so the duplicate
            // search and the new row both use that value.
            barCode = item.Barcode;

            using (BusinessCodeContext)
            {
                POSOrderItemRow e;

                // One row per barcode: a repeated scan of the same barcode updates the found row
                // instead of adding another.
                POSOrderItemRow[] rows = (POSOrderItemRow[])_POSOrderItems.Select("Barcode = '" + barCode + "'");

                if (rows.Length == 0)
                {
                    // create new row for the item
                    e = _POSOrderItems.NewPOSOrderItemRow();
                    // assign order id
                    e.POSOrderId = _id;//we have to assing while saving
                    // Id unique within this instance's added rows; see _maxPOSOrderItemId.
                    e.POSOrderItemId = ++_maxPOSOrderItemId;
                    // assign item detail
                    e.ItemId = DBValueToCLRConverter.ToString(item.ItemId, "");
                    e.Barcode = DBValueToCLRConverter.ToString(item.Barcode, "");
                    e.ItemName = DBValueToCLRConverter.ToString(item.Name, "");
                    e.Qty = quantity;
                    e.SetDueDateNull();
                    e.Remarks = string.Empty;
                    e.SetSalespersonIdNull();
                    e.SalespersonName = string.Empty;
                    e.DeliveredQty = decimal.Zero;
                    e.CancelledQty = decimal.Zero;
                    e.SaleFactor = item.SaleFactor;
                    e.PriceChangeLimit = item.PriceChangeLimit; 
                    
                    // The mode letter is compared in upper case and stored as the upper-case
                    // letter; N takes the item master RSP directly. A letter other than N, L or P
                    // assigns no rate here.
                    if (item.MultiPriceActionInPOS.ToUpper() == "N")
                    {
                        e.MultiPriceActionInPOS = "N";
                        e.Rate = DBValueToCLRConverter.ToDecimal(item.RSP, decimal.Zero);
                    }
                    else if (item.MultiPriceActionInPOS.ToUpper() == "L")
                    {
                        // L mode: with no applicable price rows the master RSP is used, with one
                        // row at the latest effective date that row's RSP, and with several rows
                        // at that date the rate is left null for the user to pick.
                        itemWisePricesList = GetApplicablePricesList(item, out singleApplicableRSP, out singleApplicableMRP, AppContext.CurrentDate);
                        if (itemWisePricesList == null)
                        {
                            //No Price history Base Selling Price and MRP must be copy from Item master.
                            singleApplicableMRP = item.MRP;
                            singleApplicableRSP = item.RSP;
                            e.Rate = DBValueToCLRConverter.ToDecimal(singleApplicableRSP, decimal.Zero);
                            e.MultiPriceActionInPOS = "L";
                        }
                        else if (itemWisePricesList.Rows.Count == 1)
                        {
                            e.MultiPriceActionInPOS = "L";
                            e.Rate = DBValueToCLRConverter.ToDecimal(singleApplicableRSP, decimal.Zero);
                        }
                        else if (itemWisePricesList.Rows.Count > 1)
                        {
                            e.MultiPriceActionInPOS = "L";
                          e.SetRateNull();
                        }
                    }
                    else if (item.MultiPriceActionInPOS.ToUpper() == "P")
                    {
                        // P mode: only an item without applicable price rows gets a rate, the
                        // master RSP; any returned list, even one row, leaves the rate null so a
                        // price must be chosen.
                        itemWisePricesList = GetApplicablePricesList(item, out singleApplicableRSP, out singleApplicableMRP, AppContext.CurrentDate);
                        if (itemWisePricesList == null)
                        {
                            //No Price history Base Selling Price and MRP must be copy from Item master.
                            singleApplicableRSP = item.RSP;
                            e.Rate = DBValueToCLRConverter.ToDecimal(singleApplicableRSP, decimal.Zero);
                            e.MultiPriceActionInPOS = "P";
                        }
                        else 
                        {
                            e.MultiPriceActionInPOS = "P";
                            e.SetRateNull();
                        }
                    }
                    // Adding the row raises Collection_RowChanged, which fills Amount when both
                    // Rate and Qty are set.
                    _POSOrderItems.AddPOSOrderItemRow(e);
                }
                else
                {
                    // The quantity is added, not replaced, and the rate stays as it was; 2 already
                    // ordered plus 3 scanned gives 5.
                    rows[0].Qty = DBValueToCLRConverter.ToDecimal(rows[0].Qty + quantity, 0.00m);
                }
                //Added to get Chnage Rate Validation in GetWindows
                ItemIdWiseDictionaryUpdation(item.ItemId, item.RSP);
            }
        }



        /// <summary>
        /// Filters the item's price rows to Applicable = 1 with EffectiveDate on or before the
        /// as-on date and returns them all. The out values come from the latest such row, filled
        /// only when one row remains or the item's mode is exactly L. Rows effective 10 and 2 days
        /// ago, as on 5 days ago, leave only the first.
        /// </summary>
        public DataTable GetApplicablePrices(ItemInfo item, out decimal? singleApplicableRSP, out decimal? singleApplicableMRP, DateTime pricesAsOnDate)
        {
            singleApplicableRSP = null;
            singleApplicableMRP = null;

            // An item without an id is refused before its price table is read.
            if (string.IsNullOrEmpty(item.ItemId))
                throw new BLLException("Invalid ItemId supplied.");

            if (item.ItemPrices.Rows.Count == 0)
                return null;

            // The date is written in round-trip form using the table's locale, so the filter
            // expression compares against a full date and time value.
            DataRow[] filteredRows = item.ItemPrices.Select("Applicable = 1 and " + string.Format(item.ItemPrices.Locale, "EffectiveDate <= '{0:o}'", pricesAsOnDate));

            if (filteredRows.Length == 0)
                return null;

            // Latest row by EffectiveDate; the out values below are read from it.
            DataRow latestRow = filteredRows.OrderByDescending(r => r["EffectiveDate"]).First();
            // The mode test here is case-sensitive, unlike AddItem's.
            if (filteredRows.Length == 1 || item.MultiPriceActionInPOS == "L")
            {
                singleApplicableRSP = DBValueToCLRConverter.ToDecimal(latestRow["RSP"], decimal.Zero);
                singleApplicableMRP = DBValueToCLRConverter.ToDecimal(latestRow["MRP"], decimal.Zero);
            }

            // Null is returned when nothing matches, so callers must test for null before reading
            // Rows.
            return filteredRows.CopyToDataTable();
        }

        /// <summary>
        /// Variant used by AddItem: among applicable rows effective by the as-on date it keeps only
        /// those sharing the latest effective date. With three rows of which two share that date,
        /// both are returned and the out values stay null, so AddItem in L mode leaves the rate
        /// null.
        /// </summary>
        public DataTable GetApplicablePricesList(ItemInfo item, out decimal? singleApplicableRSP, out decimal? singleApplicableMRP, DateTime pricesAsOnDate)
        {
            singleApplicableRSP = null;
            singleApplicableMRP = null;

            if (string.IsNullOrEmpty(item.ItemId))
                throw new BLLException("Invalid ItemId supplied.");

            if (item.ItemPrices.Rows.Count == 0)
                return null;

            DataRow[] filteredRows = item.ItemPrices.Select("Applicable = 1 and " + string.Format(item.ItemPrices.Locale, "EffectiveDate <= '{0:o}'", pricesAsOnDate));
            if (filteredRows.Length == 0)
                return null;
            // Casting assumes EffectiveDate holds a DateTime in each filtered row; a DBNull there
            // would fail the cast.
            DateTime entryDate = filteredRows.Max(r => (DateTime)r["EffectiveDate"]);
            // Rows are matched on the DateTime value itself, so culture format and fractional
            // seconds do not affect the comparison.
            filteredRows = filteredRows.Where(r => (DateTime)r["EffectiveDate"] == entryDate).ToArray();
            if(filteredRows.Length == 0)
                return null;

            //Added for last price in same date//
            DataRow latestRow = filteredRows.OrderByDescending(r => r["EffectiveDate"]).First();
            // Nullable conversion keeps a missing RSP or MRP as null instead of turning it into
            // zero.
            if (filteredRows.Length == 1)
            {
                singleApplicableRSP = DBValueToCLRConverter.ToNullableDecimal(latestRow["RSP"]);
                singleApplicableMRP = DBValueToCLRConverter.ToNullableDecimal(latestRow["MRP"]);
            }

            return filteredRows.CopyToDataTable();
        }

        /// <summary>
        /// Records a cancellation for an ordered barcode after checking it against the pending
        /// quantity. Ordered 10, delivered 3, already cancelled 2 and a request for 6 gives pending
        /// -1, so it throws and reports 5 as the pending quantity.
        /// </summary>
        public void AddItemToCancel(string barCode, decimal quantity, decimal rate, bool ignoreStock)
        {
            using (BusinessCodeContext)
            {
                // Only barcodes already present among the order items can be cancelled.
                if (_POSOrderItems.Select("Barcode = '" + barCode + "'").Length == 0)
                    throw new BLLException("This is not an order item.");

                // Compute returns DBNull when no row matches, which converts to zero; the
                // cancelled sum covers saved and unsaved rows alike.
                decimal cancelledQty = DBValueToCLRConverter.ToDecimal(_cancelledPOSOrderItems.Compute("SUM(CancelQty)", "Barcode ='" + barCode + "'"), (decimal)0.0);
                decimal purchaseQty = DBValueToCLRConverter.ToDecimal(_POSOrderItems.Compute("SUM(Qty)", "Barcode ='" + barCode + "'"), (decimal)0.0);
                decimal deliveredQty = DBValueToCLRConverter.ToDecimal(_POSOrderItems.Compute("SUM(DeliveredQty)", "Barcode ='" + barCode + "'"), (decimal)0.0);

                decimal totalQty = cancelledQty + quantity;
                decimal pendingQty = purchaseQty - (deliveredQty + totalQty);

                if (pendingQty < decimal.Zero)
                    throw new BLLException(string.Format("Item can not be cancelled more than the pending qty. Pending qty.: {0}.", purchaseQty - (cancelledQty + deliveredQty)));


                // Saved = 0 marks rows added since the last save; those are merged, while saved
                // rows stay as separate records.
                DataRow[] _rows = _cancelledPOSOrderItems.Select("Barcode = '" + barCode + "' AND Saved = 0");//Saved = 0 - Not Saved != 0 - Saved

                if (_rows.Length != 0)
                {
                    CancelledOrderItemRow[] rows = (CancelledOrderItemRow[])_cancelledPOSOrderItems.Select("Barcode = '" + barCode + "' AND Saved = 0");
                    // When the unsaved row already has a CancelQty, the new quantity is added to
                    // it; Rate, CancelValue and PendingQty of that row are left as they were.
                    rows[0].CancelQty = rows[0].IsCancelQtyNull() ? decimal.Zero : DBValueToCLRConverter.ToDecimal(rows[0].CancelQty, decimal.Zero) + quantity;
                }
                else
                {
                    // Keys and names are copied from the first order row for the barcode.
                    POSOrderItemRow[] rows = (POSOrderItemRow[])_POSOrderItems.Select("Barcode = '" + barCode + "'");
                    CancelledOrderItemRow e = _cancelledPOSOrderItems.NewCancelledOrderItemRow();
                    e.POSOrderId = rows[0].POSOrderId;
                    e.POSOrderItemId = rows[0].POSOrderItemId;
                    e.ItemId = rows[0].ItemId;
                    e.Barcode = rows[0].Barcode;
                    e.ItemName = rows[0].ItemName;
                    e.Qty = quantity;
                    e.Rate = rate;
                    // Value of this cancellation alone, for example 4 at 25.50 gives 102.00.
                    e.CancelValue = quantity * rate;
                    e.DeliveredQty = rows[0].IsDeliveredQtyNull() ? decimal.Zero : DBValueToCLRConverter.ToDecimal(rows[0].DeliveredQty, decimal.Zero);
                    e.CancelQty = quantity;
                    // Pending quantity after this cancellation, the same value the check above
                    // required not to be negative.
                    e.PendingQty = purchaseQty - (deliveredQty + totalQty);
                    e.Remarks = string.Empty;
                    // Unsaved marker; Save_Data sets it to 1 once the order is written.
                    e.Saved = 0;
                    // ModifierName is loaded only for existing orders, so on a new order this
                    // takes whatever ModifierName holds at the time.
                    e.CancelledBy = this.ModifierName; 
                    e.CancelledOn = AppContext.CurrentDate;
                    _cancelledPOSOrderItems.Rows.Add(e);
                }
            }
        }
        #endregion

        /// <summary>
        /// Deletes every row sharing the item id, which can be several barcodes, then drops the
        /// item's reference rate. Cancelled rows for the item are not touched.
        /// </summary>
        public void RemoveItem(string itemId)
        {
            Guard.ArgumentNotNullOrEmptyString(itemId, "ItemId");

            // Rows are selected before the scope opens; the deletes themselves run inside it.
            POSOrderItemRow[] rows = (POSOrderItemRow[])_POSOrderItems.Select("ItemId = '" + itemId + "'");

            using (BusinessCodeContext)
            {
                foreach (POSOrderItemRow row in rows)
                {
                    row.Delete();
                }
            }
            _itemIdwiseESP.Remove(itemId);
        }

        /// <summary>
        /// Removes only cancellations not yet saved; saved cancellations stay in the table.
        /// </summary>
        public void RemoveCancelItem(string itemId)
        {
            Guard.ArgumentNotNullOrEmptyString(itemId, "ItemId");
            CancelledOrderItemRow[] rows = (CancelledOrderItemRow[])_cancelledPOSOrderItems.Select("ItemId = '" + itemId + "' AND Saved = 0");//Saved = 0 - Not Saved != 0 - Saved
           using (BusinessCodeContext)
            {
                foreach (CancelledOrderItemRow row in rows)
                {
                    row.Delete();
                }
            }
        }

        public void AssignDocNumberingScheme(string schemeName)
        {
        }


        /// <summary>
        /// Allowed only while the order is new. A null id is refused up front; an empty id is
        /// passed on to CustomerInfo.Get.
        /// </summary>
        public void AssignCustomer(string customerId)
        {
            Guard.ArgumentNotNull(customerId, "CurrentCustomerId");

            if (!IsNew)
                throw new BLLException(string.Format("Can not assign customer in edit mode."));

            CustomerInfo cust = null;
            // get busienss entity corresponding to the customer id
           
            cust = CustomerInfo.Get(customerId);

            Customer = cust;
        }

        /// <summary>
        /// Also stores the fetched terminal in _terminal; true only when the terminal has a POS
        /// order numbering scheme id.
        /// </summary>
        public bool IsPOSOrderDocSchemeAssignedInTerminal(int terminalId)
        {
            _terminal = TerminalInfo.Get(terminalId);
            if (!(_terminal.POSOrderDocNumberingSchemeId.HasValue))
                return false;

            return true;
        }

        /// <summary>
        /// Balance comes from the data access object for the assigned customer; without a customer
        /// the result is zero.
        /// </summary>
        public decimal GetCustomerBalanceAmount()
        {
            if (Customer.HasValue)
                return _DAL.GetCustomerBalance(Customer.CustomerId);
            else
                return decimal.Zero;
        }

        public bool IsMinimumAdvanceRequired()
        {
            return true;
        }



        /// <summary>
        /// Cancels whatever is still pending on each order row by calling AddItemToCancel with the
        /// row's barcode and rate. Sums are taken over all rows with the same ItemId, so ordered 8,
        /// delivered 5 and cancelled 1 adds a cancellation of 2.
        /// </summary>
        public void CancelAllOrderItems()
        {
            foreach (DataRow row in _POSOrderItems.Rows)
            {
                int POSOrderItemId = DBValueToCLRConverter.ToInt(row["POSOrderItemId"], 0);
                int POSOrderId = DBValueToCLRConverter.ToInt(row["POSOrderId"], 0);
                string itemId = DBValueToCLRConverter.ToString(row["ItemId"], "");
                string Barcode = DBValueToCLRConverter.ToString(row["Barcode"], "");
                string itemName = DBValueToCLRConverter.ToString(row["ItemName"], "");
                string itemDescription = DBValueToCLRConverter.ToString(row["ItemName"], "");

                // A missing rate converts to zero, which makes the cancellation's CancelValue zero
                // as well.
                decimal rate = DBValueToCLRConverter.ToDecimal(row["Rate"], (decimal)0.0);
                decimal purchaseQty = DBValueToCLRConverter.ToDecimal(POSOrderItems.Compute("SUM(Qty)", "ItemId = '" + itemId + "'"), (decimal)0.0);
                decimal cancelledQty = DBValueToCLRConverter.ToDecimal(CancelledOrderItems.Compute("SUM(CancelQty)", "ItemId = '" + itemId + "'"), (decimal)0.0);
                decimal deliveredQty = DBValueToCLRConverter.ToDecimal(POSOrderItems.Compute("SUM(DeliveredQty)", "ItemId = '" + itemId + "'"), (decimal)0.0);
                decimal pendingQty = purchaseQty - cancelledQty - deliveredQty;
                // Fully delivered or already cancelled items are skipped instead of raising the
                // pending-quantity error.
                if (pendingQty <= 0.0M)
                    continue;

                AddItemToCancel(Barcode, pendingQty, rate, true);
            }
        }

        /// <summary>
        /// Sets the salesperson on the row with this POSOrderItemId; an unknown id changes nothing
        /// and raises no error.
        /// </summary>
        public void AssignSalesperson(int orderItemId, int salesPersonId, string salesPersonName)
        {
            using (BypassAuthorizationChecks)
            {
                POSOrderItemRow[] rows = (POSOrderItemRow[])_POSOrderItems.Select("POSOrderItemId = " + orderItemId);
                if (rows.Length != 0)
                {
                    rows[0].SalespersonId = salesPersonId;
                    rows[0].SalespersonName = salesPersonName;
                }
            }
        }

        /// <summary>
        /// Applies the salesperson to every row in the table, delivered ones included.
        /// </summary>
        public void AssignSalespersonToAll(int salesPersonId, string salesPersonName)
        {
            using (BypassAuthorizationChecks)
            {
                foreach (POSOrderItemRow rows in _POSOrderItems.Rows)
                {
                        rows.SalespersonId = salesPersonId;
                        rows.SalespersonName = salesPersonName;
                }
            }
        }

        /// <summary>
        /// Writes the Reason column of the given row; IsCancelledOrderItemValid requires it for
        /// newly added cancellations when POSOrderCancelReasonRequired is 1.
        /// </summary>
        public void AssignReason(DataRow rowCancelledItem, string reason)
        {
            using (BypassAuthorizationChecks)
            {
                rowCancelledItem["Reason"] = reason;
            }
        }

        /// <summary>
        /// Sets the rate of the first row for the barcode, which fills a rate that AddItem left
        /// null in L or P mode; Save_Data refuses null or zero rates.
        /// </summary>
        public void AssignMultiPriceRate(string barcode, decimal rate)
        {
            using (BypassAuthorizationChecks)
            {
                POSOrderItemRow[] rows = (POSOrderItemRow[])_POSOrderItems.Select("Barcode = '" + barcode + "'");
                if (rows.Length != 0)
                    rows[0].Rate = rate;
            }
        }
        /// <summary>
        /// Loads credit notes issued against the given deposit bill and merges them into the list;
        /// columns the typed table lacks are ignored. A non-empty list lets Save_Data choose
        /// Confirmed when a minimum deposit applies.
        /// </summary>
        public void AssignCreditNote(int depRefBillId)
        {
            FilterCriteria criteria = new FilterCriteria("CNIBillType = 'POSDepRefBill' and CNIPOSBillId = " + depRefBillId);
            DataSet ds = _DAL.GetIssuedCreditNotes(null, criteria, null);

            using (BusinessCodeContext)
            {
                if (ds.Tables.Count > 0)
                {
                    _issuedCreditNoteList.Merge(ds.Tables[0], false,		MissingSchemaAction.Ignore);
                }
            }
        }
        /// <summary>
        /// Asks the data access object for the delivered amount of this order id, which is zero for
        /// a new order until it is saved.
        /// </summary>
        public decimal GetDeliveredAmount()
        {
            return _DAL.GetDeliveredAmount(_id);
        }

        /// <summary>
        /// True when the data access object returns at least one row; Get_Data refuses to load
        /// without it.
        /// </summary>
        public bool IsCNIMOPExists()
        {
            return (_DAL.IsCNIMOPExists().Tables[0].Rows.Count > 0);
        }
        

        /// <summary>
        /// True when any settlement with status S exists for the order date or a later date.
        /// </summary>
        public bool IsOrderDateSettled()
        {
            DataSet ds1 = _DAL.GetSettlementData(null, new FilterCriteria("Status = 'S' AND StlmFor >= " + Utilities.CreateSQLDateString(Orderdate, false)), null);
            if (ds1.Tables[0].Rows.Count > 0) return true;

            return false;
        }
        /// <summary>
        /// Same check against the application's current date; Save_Data refuses to save when it is
        /// true.
        /// </summary>
        public bool IsCurrentDateSettled()
        {
            DataSet ds1 = _DAL.GetSettlementData(null, new FilterCriteria("Status = 'S' AND StlmFor >= " + Utilities.CreateSQLDateString(AppContext.CurrentDate, false)), null);
            if (ds1.Tables[0].Rows.Count > 0) return true;

            return false;
        }

        

        /// <summary>
        /// Returns the schemes offered for POS orders with the terminal's own scheme moved to the
        /// top. In the filter AND binds before OR, so the terminal's scheme is included even when
        /// marked extinct. It must appear in the results, because the move reads the first match.
        /// </summary>
        public AvailableDocSchemesDataTable GetAvailableDocSchemes()
        {
            AvailableDocSchemesDataTable schemes = new AvailableDocSchemesDataTable();
            int DocSchemeId =0;
            DataSet terminalNameResults = _DAL.GetTerminalInfo(new ColumnList("POSOrderDocSchemeId"), new FilterCriteria("TerminalName='" + Environment.MachineName + "'"), null);
          
            // Reads the first terminal row for this machine, as GetDocScheme does; a null scheme
            // id becomes zero.
            DocSchemeId = DBValueToCLRConverter.ToInt(terminalNameResults.Tables[0].Rows[0]["POSOrderDocSchemeId"],0);
            
            DataSet results = _DAL.GetAvailableDocSchemes(new ColumnList("DocSchemeId", "DocSchemeName as DocScheme", "SampleNo"), new FilterCriteria("IsExtinct = 0 and MenuName = 'POS Order' or DocSchemeId = "+ DocSchemeId+ ""), new SortOrder("DocSchemeId desc"));

            if (results.Tables[0].Rows.Count == 0) 
                return schemes;

            DataRow[] activeSchemeRow = results.Tables[0].Select("DocSchemeId=" + DocSchemeId);

            // A DataRow cannot be re-inserted at a new position, so its values are copied into a
            // fresh row, the original removed and the copy inserted at index 0; ids 7, 5, 3 with
            // terminal scheme 5 become 5, 7, 3.
            DataRow firstRow = results.Tables[0].NewRow();
            firstRow.ItemArray = activeSchemeRow[0].ItemArray;
            results.Tables[0].Rows.Remove(activeSchemeRow[0]);
            results.Tables[0].Rows.InsertAt(firstRow, 0);

            // Copies the reordered untyped rows into the typed table returned to the caller.
            Utilities.BuildTypedDataTable(schemes, results.Tables[0]);

            return schemes;
        }

        /// <summary>
        /// Save_Data passes _docNumberGenerator.SchemeId to DAL.Save, so the scheme loaded here is
        /// the one the saved order records and numbers from.
        /// </summary>
        public void SetDocumentSchemeForCurrentPOSOrder(int schemeId)
        {
            _docNumberGenerator.LoadScheme(schemeId);
        }

        /// <summary>
        /// Returns the first row for the barcode or throws the resource message
        /// Packet_BarCodeNotFound.
        /// </summary>
        public POSOrderItemRow FindItem(string barcode)
        {
            POSOrderItemRow[] rows = (POSOrderItemRow[])_POSOrderItems.Select("Barcode = '" + barcode + "'");

            if (rows.Length == 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Packet_BarCodeNotFound")));

            return rows[0];
        }

        /// <summary>
        /// Replaces the quantity instead of adding to it as AddItem does.
        /// </summary>
        public void UpdateQuantity(string barCode, decimal quantity, bool ignoreStock)
        {
            POSOrderItemRow[] rows = (POSOrderItemRow[])_POSOrderItems.Select("Barcode = '" + barCode + "'");

            if (rows.Length == 0)
                throw new BLLException("Barcode not found.");
            

            using (BusinessCodeContext)
            {
                rows[0].Qty = quantity;
            }
        }

        /// <summary>
        /// Quantity on the first row for the barcode, or zero when the barcode is not in the order.
        /// </summary>
        public decimal GetItemQtyinPOSOrder(string barcode)
        {
            POSOrderItemRow[] rows = (POSOrderItemRow[])_POSOrderItems.Select("Barcode = '" + barcode + "'");

            if (rows.Length == 0)
                return decimal.Zero;

            return rows[0].Qty;
        }

        /// <summary>
        /// Reads the quantity stored in the database for this order and item, not the in-memory
        /// table; null means no saved row. Apostrophes in the item id are doubled before it goes
        /// into the filter.
        /// </summary>
        public decimal? GetSavedQty(ItemInfo item, out int savedStockPointId)
        {
            decimal? availableQty;

            DataSet ds = _DAL.GetPOSOrderItems(null,
                                       new FilterCriteria("PosOrderId = " + OrderId + " and ItemId = '" + (item.ItemId ?? string.Empty).Replace("'", "''") + "'"),
                                       null);
            savedStockPointId = 0;
            availableQty = null;
            if (ds.Tables[0].Rows.Count > 0)
            {
                availableQty = DBValueToCLRConverter.ToDecimal(ds.Tables[0].Rows[0]["Qty"],0);
            }

            return availableQty;
        }

        /// <summary>
        /// Returns the first cancel row for the barcode, whether saved or not.
        /// </summary>
        public CancelledOrderItemRow FindCancelItem(string barcode)
        {
            CancelledOrderItemRow[] rows = (CancelledOrderItemRow[])_cancelledPOSOrderItems.Select("Barcode = '" + barcode + "'");

            if (rows.Length == 0)
                throw new BLLException("Barcode not found.");

            return rows[0];
        }

        public void UpdateCancelQuantity(string barCode, decimal quantity, bool ignoreStock)
        {

            CancelledOrderItemRow[] rows = (CancelledOrderItemRow[])_cancelledPOSOrderItems.Select("Barcode = '" + barCode + "'");

            if (rows.Length == 0)
                throw new BLLException("Barcode not found.");

            using (BusinessCodeContext)
            {
               rows[0].Qty = quantity;
            }
        }
        #endregion
        /// <summary>
        /// Delegates to the authorization rules registered for this type in Initialize.
        /// </summary>
        public bool CanExecuteOperation(string appOperations)
        {
            return this.AuthorizationRules.IsExecuteAllowed(appOperations);
        }

        #region Public Properties


        public int CreatorId
        {
            get { return GetProperty("CreatorId", _creatorId); }
            set { SetProperty("CreatorId", ref _creatorId, value); }
        }

        public string CreatorName
        {
            get { return GetProperty("CreatorName", _creatorName, ""); }
            set { SetProperty("CreatorName", ref _creatorName, value); }
        }

        public DateTime CreatedOn
        {
            get { return GetProperty("CreatedOn", _createdOn, AppContext.CurrentDate); }
            set { SetProperty("CreatedOn", ref _createdOn, value); }
        }

        public int ModifierId
        {
            get { return GetProperty("ModifierId", _modifierId); }
            set { SetProperty("ModifierId", ref _modifierId, value); }
        }

        public string ModifierName
        {
            get { return GetProperty("ModifierName", _modifierName, ""); }
            set { SetProperty("ModifierName", ref _modifierName, value); }
        }

        public DateTime ModifiedOn
        {
            get { return GetProperty("ModifiedOn", _modifiedOn, AppContext.CurrentDate); }
            set { SetProperty("ModifiedOn", ref _modifiedOn, value); }
        }

        #endregion


        #region DataPortal Methods


        /// <summary>
        /// The filter 1 = 2 matches nothing, so Get_Data receives the schema with no rows and,
        /// because the order is new, adds a blank header row for Load. The generator flags are
        /// reset only after that load.
        /// </summary>
        protected override void New_Data()
        {
            Get_Data(new FilterCriteria("1 = 2"));
            DocNumberGenerator.ResetFlag(_docgenerator);
        }

        /// <summary>
        /// Fetches the order dataset and checks, in this order, that tables came back, that a
        /// credit-note-issued payment mode exists and, for an existing order, that its header row
        /// exists.
        /// </summary>
        protected override void Get_Data(FilterCriteria criteria)
        {
            int posOrderID = 0;

            var dst = _DAL.GetPOSOrderDetails(null, criteria, null);
            if (dst.Tables.Count == 0)
              throw new BLLException("This record is no longer available."); 
                        
            if (!IsCNIMOPExists())
                throw new BLLException("Credit note Issued mode of payment not found. Cannot proceed.");
            
            if (!IsNew)
            {
                if (dst.Tables[0].Rows.Count == 0)
                    throw new BLLException("This record is no longer available.");
            }

            if (IsNew)
            {
                // A new order gets a blank header row so Load can read Rows[0]; its empty columns
                // fall back to the defaults in Load, such as the current date for OrderDate.
                DataRow row = dst.POSOrder.NewRow();
                dst.POSOrder.Rows.Add(row);
            }
            else
            {
                posOrderID = DBValueToCLRConverter.ToInt(dst.Tables[0].Rows[0]["POSOrderId"], 0);
            }

            Load(dst);
        }

        /// <summary>
        /// Listing is passed straight to the data access object with the caller's columns, filter
        /// and sort.
        /// </summary>
        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return _DAL.GetPOSOrderList(columns, criteria, sortOrder);
        }

        /// <summary>
        /// Checks run in a fixed order and each throws at the first failure: settled date,
        /// customer, rates, salesperson policy, due date for new orders, cancellation rules, then
        /// quantity multiples. The order is written only after all pass, and new-order numbering
        /// wraps the write.
        /// </summary>
        protected override void Save_Data()
        {
            
            if (IsCurrentDateSettled())
                throw new BLLException(AppContext.ResourceManager.GetString("POSOrder_SettledDateSaveNotPossible"));

            if (!Customer.HasValue)
                throw new BLLException("Customer selection is mandatory.");

            // Rejects null rates left by L or P pricing and zero rates alike.
            if (POSOrderItems.Select("Rate is null or Rate = 0").Length != 0)
                throw new BLLException("Some of the items are having invalid rate.Cannot save the order.");

            // Policy values are converted with Convert.ToInt32, so a non-numeric setting throws a
            // FormatException.
            if (Convert.ToInt32(PolicySettingReader.Read("SalesPersonTaggingMandatory")) == 1)
            {
                string foundAllOrderedItem = string.Empty;
                if (!IsPOSOrderItemValid(out foundAllOrderedItem))
                    throw new BLLException(foundAllOrderedItem);
            }

            if (IsNew)
            {
                if (Convert.ToInt32(PolicySettingReader.Read("DueDateMandatoryPOSOrder")) == 1)
                {
                    if (!OrderDueDate.HasValue)
                    {
                        throw new BLLException("Due date selection is mandatory.");
                    }
                    else if (OrderDueDate.Value.Date < AppContext.CurrentDate.Date)
                    {
                        throw new BLLException("Due Date can not be less than the current date.");
                    }
                }
            }
            string foundAllError = string.Empty;
            if (!IsCancelledOrderItemValid(out foundAllError))
                throw new BLLException(foundAllError);
            if (!IsPOSOrderItemQtyValid(out foundAllError))
                throw new BLLException(foundAllError);

            // A new order is written with a pseudo number first; the final number is requested
            // only after DAL.Save returns.
            if(IsNew)
                OrderNo = _docNumberGenerator.GeneratePseudoNumber();
            // Zero means no deposit is required; the value is converted with Convert.ToInt32.
            decimal minDeposit = Convert.ToInt32(PolicySettingReader.Read("MinRateofAdvanceAgainstPOSOrd"));
            // ToDecimal turns the DBNull that Compute gives for no rows into zero.
            decimal qty = ToDecimal(POSOrderItems.Compute("SUM(Qty)", "Qty Is Not NULL"));
            decimal deliveredQty = ToDecimal(POSOrderItems.Compute("SUM(DeliveredQty)", "DeliveredQty Is Not NULL"));
            decimal cancelQty = ToDecimal(_cancelledPOSOrderItems.Compute("SUM(CancelQty)", "CancelQty Is Not NULL"));

            // Nothing pending gives Processed; otherwise no deposit rule or at least one issued
            // credit note gives Confirmed, and anything else gives Issued. Qty 10, delivered 4,
            // cancelled 6 gives Processed; qty 10, delivered 4, cancelled 2, a deposit rule of 20
            // and no credit notes gives Issued.
            if((qty - deliveredQty - cancelQty) == decimal.Zero)
                _orderStatus = POSOrderStatus.Processed;
            else
            {
                if(minDeposit == decimal.Zero)
                    _orderStatus = POSOrderStatus.Confirmed;
                else
                {
                    if(_issuedCreditNoteList.Rows.Count > 0)
                        _orderStatus = POSOrderStatus.Confirmed;
                    else
                        _orderStatus = POSOrderStatus.Issued;
                }
            }
            // The returned value is kept as the new OrderId for new orders; the terminal id is
            // looked up by machine name at save time.
            int result = _DAL.Save(OrderId, OrderNo, Orderdate, RefDocNo, RefDocDate, Customer.CustomerId,Remarks
                                ,HomeDeliveryRequired, OrderDueDate, _orderStatus, minDeposit, UDF1, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UDF10, UDFNUM01, UDFNUM02, UDFNUM03, UDFNUM04, UDFNUM05, UDFDATE01, UDFDATE02, UDFDATE03, UDFDATE04, UDFDATE05, _POSOrderItems, _cancelledPOSOrderItems, CreatedOn, CreatorId, ModifierId, ModifiedOn, _timestamp, _docNumberGenerator.SchemeId, TerminalInfo.Get(Environment.MachineName).TerminalId);
            
            using (BypassAuthorizationChecks)
            {
                // After the write every cancel row is marked saved, so later cancellations start
                // new rows and RemoveCancelItem no longer removes these.
                foreach (CancelledOrderItemRow row in _cancelledPOSOrderItems.Rows)
                {
                    row.Saved = 1;
                }
            }
            // GenerateNextNumber receives the module code, column name, order date and the pseudo
            // number that was saved.
            if (IsNew)
                OrderNo = _docNumberGenerator.GenerateNextNumber(ModuleShortCode, "OrderNo", Orderdate, OrderNo);

            if (IsNew)
            {
                // The cache is cleared only after a new order has been written and numbered.
                OrderId = result;
                DocNumberGenerator.ClearAllDocNumberCache(_docgenerator);
            }
        }


        /// <summary>
        /// Builds the lock key from the POSOrder document type, an underscore and the order id, and
        /// reports the locking user and terminal when GetLockState says it is locked.
        /// </summary>
        public bool IsLocked(int POSOrderID, out string message)
        {
            string id = LockedDocumentTypes.POSOrder + "_" + POSOrderID;
            bool retVal = false;
            LockInfo li = GetLockState(id);
            message = string.Empty;
            if (li.IsLocked)
            {
                retVal = true;
                message = string.Format("This order is locked by user '{0}' from terminal '{1}'.", li.User, li.Terminal);
            }

            return retVal;
        }

        /// <summary>
        /// Copies the fetched header into fields and replaces all three tables with copies. Creator
        /// fields are read only for a new order and modifier fields only for an existing one;
        /// existing orders also seed _itemIdwiseESP with each row's saved rate.
        /// </summary>
        private void Load(POSOrderItemCollection dstPOSOrder)
        {
            // One current date is read once and used as the fallback for every missing date below.
            DateTime now = AppContext.CurrentDate;

            //1) Header Information
            DataRow hdrRow = dstPOSOrder.POSOrder.Rows[0];
            _id = DBValueToCLRConverter.ToInt(hdrRow["PosOrderId"], 0);
            _orderNo = DBValueToCLRConverter.ToString(hdrRow["OrderNo"], "");
            _orderDate = DBValueToCLRConverter.ToDateTime(hdrRow["OrderDate"], now);
            _refDocNumber = DBValueToCLRConverter.ToString(hdrRow["RefDocNo"], "");
            _refDocDate = DBValueToCLRConverter.ToNullableDateTime(hdrRow["RefDocDt"]);
            // A new order's blank header gives an empty customer id here.
            _customer = CustomerInfo.Get(DBValueToCLRConverter.ToString(hdrRow["CustomerId"], ""));
            
            _remarks = DBValueToCLRConverter.ToString(hdrRow["Remarks"], "");
            // Only a stored 1 means home delivery; zero, null or any other value gives false.
            _homeDeliveryRequired = ((DBValueToCLRConverter.ToInt(hdrRow["HomeDeliveryRequired"], 0) == 1) ? true : false);
            string orderStatus = DBValueToCLRConverter.ToString(hdrRow["Status"], "");

            #region UDF Columns

            this._UDF1 = DBValueToCLRConverter.ToString(hdrRow["UDFSTRING1"], "");
            this._UDF2 = DBValueToCLRConverter.ToString(hdrRow["UDFSTRING2"], "");
            this._UDF3 = DBValueToCLRConverter.ToString(hdrRow["UDFSTRING3"], "");
            this._UDF4 = DBValueToCLRConverter.ToString(hdrRow["UDFSTRING4"], "");
            this._UDF5 = DBValueToCLRConverter.ToString(hdrRow["UDFSTRING5"], "");
            this._UDF6 = DBValueToCLRConverter.ToString(hdrRow["UDFSTRING6"], "");
            this._UDF7 = DBValueToCLRConverter.ToString(hdrRow["UDFSTRING7"], "");
            this._UDF8 = DBValueToCLRConverter.ToString(hdrRow["UDFSTRING8"], "");
            this._UDF9 = DBValueToCLRConverter.ToString(hdrRow["UDFSTRING9"], "");
            this._UDF10 = DBValueToCLRConverter.ToString(hdrRow["UDFSTRING10"], "");


            this._UDFNUM01 = DBValueToCLRConverter.ToNullableInt(hdrRow["UDFNUM01"]);
            this._UDFNUM02 = DBValueToCLRConverter.ToNullableInt(hdrRow["UDFNUM02"]);
            this._UDFNUM03 = DBValueToCLRConverter.ToNullableInt(hdrRow["UDFNUM03"]);
            this._UDFNUM04 = DBValueToCLRConverter.ToNullableInt(hdrRow["UDFNUM04"]);
            this._UDFNUM05 = DBValueToCLRConverter.ToNullableInt(hdrRow["UDFNUM05"]);


            this._UDFDATE01 = DBValueToCLRConverter.ToNullableDateTime(hdrRow["UDFDATE01"]);
            this._UDFDATE02 = DBValueToCLRConverter.ToNullableDateTime(hdrRow["UDFDATE02"]);
            this._UDFDATE03 = DBValueToCLRConverter.ToNullableDateTime(hdrRow["UDFDATE03"]);
            this._UDFDATE04 = DBValueToCLRConverter.ToNullableDateTime(hdrRow["UDFDATE04"]);
            this._UDFDATE05 = DBValueToCLRConverter.ToNullableDateTime(hdrRow["UDFDATE05"]);
            
            
            #endregion

            if (orderStatus == "C")
            {
                _orderStatus = POSOrderStatus.Processed;
            }
            else if (orderStatus == "I")
            {
                _orderStatus = POSOrderStatus.Issued;
            }
            else if (orderStatus == "P")
            {
                _orderStatus = POSOrderStatus.Confirmed;
            }
            else
            {
                _orderStatus = default(POSOrderStatus);
            }
            _orderDueDate = DBValueToCLRConverter.ToNullableDateTime(hdrRow["DueDate"]);
            // Row version for DAL.Save; a missing value becomes 0.
            _timestamp = DBValueToCLRConverter.ToInt64(hdrRow["DataVersion"], 0L);

            if (IsNew)
            {
                if (!string.IsNullOrEmpty(_lastSelectedDocumentScheme))
                AssignDocNumberingScheme(_lastSelectedDocumentScheme);
            }

            if (IsNew)
            {
                _creatorId = DBValueToCLRConverter.ToInt(hdrRow["CreatedById"], 0);
                _creatorName = DBValueToCLRConverter.ToString(hdrRow["CreatedBy"], "");
                _createdOn = DBValueToCLRConverter.ToDateTime(hdrRow["CreatedOn"], now);
            }
            if (!IsNew)
            {
                _modifierId = DBValueToCLRConverter.ToInt(hdrRow["LastModifiedById"], 0);
                _modifierName = DBValueToCLRConverter.ToString(hdrRow["LastModifiedBy"], "");
                _modifiedOn = DBValueToCLRConverter.ToDateTime(hdrRow["LastModifiedOn"], now);

            }

            //POS Order item Table

            _POSOrderItems = (POSOrderItemDataTable)dstPOSOrder.POSOrderItem.Copy();
            // Copy gives tables detached from the fetched dataset, carrying its schema, rows and
            // row states.
            _cancelledPOSOrderItems = (CancelledOrderItemDataTable)dstPOSOrder.CancelledOrderItem.Copy();
            _issuedCreditNoteList = (IssuedCreditNoteListDataTable)dstPOSOrder.IssuedCreditNoteList.Copy();
            // For a reopened order the rate check uses the saved row rate, not the item master
            // RSP; when two rows share an ItemId the last one read wins.
            if (!IsNew)
            {
                foreach (DataRow dr in _POSOrderItems.Rows)
                {
                    decimal rate = DBValueToCLRConverter.ToDecimal(dr["Rate"], 0);
                    string itemid = DBValueToCLRConverter.ToString(dr["ItemId"], "");
                    ItemIdWiseDictionaryUpdation(itemid, rate);
                }
            }
        }

        /// <summary>
        /// Converts an aggregate result to decimal, mapping DBNull to 0.00.
        /// </summary>
        private decimal ToDecimal(object fieldValue)
        {
            return DBValueToCLRConverter.ToDecimal(fieldValue, 0.00m);
        }

        /// <summary>
        /// Zero when the barcode has no rows; otherwise the sum of Qty over its rows.
        /// </summary>
        private decimal GetTotalQtyofScannedItemInCurrentDocumentByBarcode(string barCode)
        {
            POSOrderItemRow[] rows = (POSOrderItemRow[])_POSOrderItems.Select("Barcode = '" + barCode + "'");

            if (rows.Length == 0)
            {
                return decimal.Zero;
            }

            return ToDecimal(_POSOrderItems.Compute("Sum(Qty)", "Barcode = '" + barCode + "'"));
        }


        /// <summary>
        /// Same as the barcode variant but summed over every row sharing the ItemId.
        /// </summary>
        private decimal GetTotalQtyofScannedItemInCurrentDocumentByItemId(string itemId)
        {
            POSOrderItemRow[] rows = (POSOrderItemRow[])_POSOrderItems.Select("ItemId = '" + itemId + "'");

            if (rows.Length == 0)
            {
                return decimal.Zero;
            }

            return ToDecimal(_POSOrderItems.Compute("Sum(Qty)", "ItemId = '" + itemId + "'"));
        }

        /// <summary>
        /// Reads the first terminal row whose name equals this machine's name; a null scheme id
        /// gives 0, which Initialize treats as missing.
        /// </summary>
        private int GetDocScheme()
        {
            int schemeId = 0;
            DataSet results = _DAL.GetTerminalInfo(new ColumnList("POSOrderDocSchemeId"), new FilterCriteria("TerminalName='" + Environment.MachineName + "'"), null);

            schemeId = DBValueToCLRConverter.ToInt(results.Tables[0].Rows[0]["POSOrderDocSchemeId"], 0);
            return schemeId;
        }

        /// <summary>
        /// Validates cancellations against policy and quantities. A missing reason marks the row
        /// and scanning continues, but a negative or excessive quantity returns at once; ordered
        /// 10, delivered 4 and cancelled 7 fails because 11 exceeds 10. When several errors occur
        /// the last message is returned.
        /// </summary>
        private bool IsCancelledOrderItemValid(out string errorReason)
        {
            int CancelReasonRequired;
            CancelReasonRequired = Convert.ToInt32(PolicySettingReader.Read("POSOrderCancelReasonRequired"));

            errorReason = string.Empty;
            bool _return = true;

            foreach (DataRow row in _cancelledPOSOrderItems.Rows)
            {
                string itemId = DBValueToCLRConverter.ToString(row["ItemId"], "");
                // The cancelled sum covers every cancel row for the item, and is compared with the
                // first order row's Qty and DeliveredQty only.
                decimal cancelledQty = DBValueToCLRConverter.ToDecimal(_cancelledPOSOrderItems.Compute("SUM(CancelQty)", "ItemId = '" + itemId + "'"), (decimal)0.0);
                DataRow[] rowOrder = _POSOrderItems.Select("ItemId = '" + itemId + "'");
                decimal orderQty = DBValueToCLRConverter.ToDecimal(rowOrder[0]["Qty"], 0);
                decimal deliveredQty = DBValueToCLRConverter.ToDecimal(rowOrder[0]["DeliveredQty"], 0);
                string reason = DBValueToCLRConverter.ToString(row["Reason"], "");
                if (CancelReasonRequired == 1)
                {
                    // Only rows added since loading need a reason; loaded cancellations keep their
                    // row state and are not checked.
                    if(row.RowState == DataRowState.Added)
                    {
                        if (string.IsNullOrEmpty(reason))
                        {
                            errorReason = "As per policy setting, cancellation reason is mandatory.Please provide reason for the marked item(s) and try again.";
                            row.RowError = errorReason;
                            _return = false;
                        }
                    }
                }

                if (cancelledQty < decimal.Zero)
                {
                    errorReason = "Cancelled quantity can not be negative.";
                    _return = false;
                    return _return;
                }

                if (orderQty < deliveredQty + cancelledQty)
                {
                    errorReason = "User can cancel a quantity equal to or lesser than the pending quantity.";
                    _return = false;
                    return _return;
                }
            }

            return _return;
        }

        /// <summary>
        /// Marks every row with no salesperson and returns false with a single message; rows that
        /// pass keep any row error they already had.
        /// </summary>
        private bool IsPOSOrderItemValid(out string errorReason)
        {
            bool _returnValue = true;
            string _errorReason = string.Empty;

            foreach (DataRow row in _POSOrderItems.Rows)
            {
                string itemId = DBValueToCLRConverter.ToString(row["ItemId"], "");

                if (!(DBValueToCLRConverter.ToNullableInt(row["SalesPersonId"]).HasValue))
                {
                    row.RowError = "Salesman tagging is mandatory.";
                    _errorReason = "Salesman tagging is mandatory.";
                    _returnValue = false;
                }

            }

            errorReason = _errorReason;
            return _returnValue;
        }

        /// <summary>
        /// With AcceptSaleFactorMultipleQty on, Qty must be a multiple of SaleFactor: 14 with
        /// factor 6 leaves 2 and fails, 12 passes. The setting is read again for each row, and
        /// valid rows have their row error cleared.
        /// </summary>
        private bool IsPOSOrderItemQtyValid(out string errorReason)
        {
            bool _returnValue = true;
            string _errorReason = string.Empty;

            foreach (POSOrderItemRow row in _POSOrderItems.Rows)
            {
                if (Convert.ToBoolean(PolicySettingReader.Read("AcceptSaleFactorMultipleQty")))
                {
                    // Decimal remainder, so a SaleFactor of zero throws DivideByZeroException.
                    if (row.Qty % row.SaleFactor != decimal.Zero)
                    {
                        row.RowError = string.Format("Item qty. should be multiples of {0}.", row.SaleFactor);
                        _errorReason = "Item qty. should be in the multiples of sale factor as per policy. Please correct and try saving again.";
                        _returnValue = false;
                    }
                    else
                    {
                        row.RowError = string.Empty;
                    }
                }
            }

            errorReason = _errorReason;
            return _returnValue;
        }

        /// <summary>
        /// Returns false to refuse a proposed column value on order item rows. On an existing order
        /// only SalespersonName, DueDate and Remarks can change, so the quantity and rate rules
        /// below can only take effect on a new order.
        /// </summary>
        protected override bool AllowColumnValueChangeExtended(DataRow drow, string columnName, object proposedValue)
        {
            if (drow.Table.TableName == "POSOrderItems")
            {

                if (!IsNew)
                {
                    if (columnName != POSOrderItems.SalespersonNameColumn.ColumnName
                    && columnName != POSOrderItems.DueDateColumn.ColumnName
                    && columnName != POSOrderItems.RemarksColumn.ColumnName)
                        return false;

                }
                // A quantity whose decimal conversion is zero or less is refused, so a row can
                // never be set to zero or a negative amount through editing.
                if (columnName == POSOrderItems.QtyColumn.ColumnName)
                {
                    if (DBValueToCLRConverter.ToDecimal(proposedValue, 0) <= 0)
                        return false;
                }
                if (columnName == POSOrderItems.SalespersonNameColumn.ColumnName)
                {
                    // Salesperson cannot change once any quantity of the row has been delivered.
                    if (DBValueToCLRConverter.ToInt(drow["DeliveredQty"], 0) > 0)
                        return false;
                }
                if(columnName == POSOrderItems.RateColumn.ColumnName)
                {
                    string _barcode = DBValueToCLRConverter.ToString(drow["BARCODE"], "");
                    // The item is looked up by the row's barcode each time a rate edit is
                    // proposed; the edit is refused only when the item disallows price change and
                    // AllowPriceOverwrite is 1.
                    ItemInfo item = ItemInfo.Get(_barcode, true);
                    int policySetting = 0;
                    policySetting = Convert.ToInt32(PolicySettingReader.Read("AllowPriceOverwrite"));
                    if(item.AllowPriceChangeInPOS  == false)
                    {
                        if(policySetting  == 1)
                        {
                            return false;
                        }
                    }
                }
                
            }
           
            return true;
        }

        #region ITEM Id WISE ESP And RSP
        // Dictionary Updation For OnRateChange Validation
        public void ItemIdWiseDictionaryUpdation(string itemId,decimal selectedRSP)
        {
            // Inserts or overwrites, so the last rate stored for an item id is the one
            // IsChangedItemRateValid uses.
            if(_itemIdwiseESP.ContainsKey(itemId))
            {
                _itemIdwiseESP[itemId] = selectedRSP;
            }
            else
            {
                _itemIdwiseESP.Add(itemId,selectedRSP);
            }
        }
        #endregion
        #region change Rate Validation
        //Edit rate on POS Order GetWindows.
        public bool IsChangedItemRateValid(string itemid,decimal editRate,decimal Rate,decimal priceChangeLimit,out decimal editPriceLimitMin,out decimal editPriceLimitMax,out decimal actualESP)
        {
           // Range is the reference rate plus or minus priceChangeLimit percent of it, bounds
           // inclusive and rounded to two places. Reference 200 with limit 10 allows 180 to 220,
           // so 225 fails; reference 99.99 with limit 7.5 gives a margin of 7.50 and a range of
           // 92.49 to 107.49. An unknown item id leaves the reference at zero, giving a range of 0
           // to 0.
           _itemIdwiseESP.TryGetValue(itemid,out actualESP);
            decimal totalLimit = Math.Round(((actualESP * priceChangeLimit) /100),2);
            editPriceLimitMax = Math.Round(actualESP + totalLimit,2);
            editPriceLimitMin = Math.Round(actualESP - totalLimit,2);
           
            if(editRate < editPriceLimitMin || editRate > editPriceLimitMax)
            {
                return false;
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Keeps Amount equal to Rate times Qty on order item rows whenever both are present; 3 at
        /// 12.50 gives 37.50. A row with a null rate keeps its previous Amount.
        /// </summary>
        protected override void Collection_RowChanged(string collectionName, object sender, DataRowChangeEventArgs e)
        {
            if (collectionName == "POSOrderItems")
            {
                POSOrderItemRow row = (POSOrderItemRow)e.Row;

                try
                {
                    using (BypassAuthorizationChecks)
                    {
                        if (!row.IsRateNull() && !row.IsQtyNull())
                        {
                            row.Amount = row.Rate * row.Qty;
                        }
                    }
                }
                finally
                {
                }
            }
        }

        #endregion

      

        #region UDF Columns

        /// <summary>
        /// Returns the current UDF values keyed by name; string keys are UDFString1 to UDFString10,
        /// while Load reads columns named UDFSTRING1 and so on. The decimal dictionary is always
        /// returned empty.
        /// </summary>
        public void GetUDFCurrentValues(out Dictionary<string, string> udfCurrentStringValues,
                                               out Dictionary<string, int?> udfCurrentIntValues,
                                               out Dictionary<string, decimal?> udfCurrentDecimalValues,
                                               out Dictionary<string, DateTime?> udfCurrentDateTimeValues)
        {
            Dictionary<string, string> _udfCurrentStringValues = new Dictionary<string, string>();
            _udfCurrentStringValues.Add("UDFString1", this.UDF1);
            _udfCurrentStringValues.Add("UDFString2", this.UDF2);
            _udfCurrentStringValues.Add("UDFString3", this.UDF3);
            _udfCurrentStringValues.Add("UDFString4", this.UDF4);
            _udfCurrentStringValues.Add("UDFString5", this.UDF5);
            _udfCurrentStringValues.Add("UDFString6", this.UDF6);
            _udfCurrentStringValues.Add("UDFString7", this.UDF7);
            _udfCurrentStringValues.Add("UDFString8", this.UDF8);
            _udfCurrentStringValues.Add("UDFString9", this.UDF9);
            _udfCurrentStringValues.Add("UDFString10", this.UDF10);

            Dictionary<string, int?> _udfCurrentIntValues = new Dictionary<string, int?>();
            _udfCurrentIntValues.Add("UDFNUM01", this.UDFNUM01);
            _udfCurrentIntValues.Add("UDFNUM02", this.UDFNUM02);
            _udfCurrentIntValues.Add("UDFNUM03", this.UDFNUM03);
            _udfCurrentIntValues.Add("UDFNUM04", this.UDFNUM04);
            _udfCurrentIntValues.Add("UDFNUM05", this.UDFNUM05);

            Dictionary<string, DateTime?> _udfCurrentDateTimeValues = new Dictionary<string, DateTime?>();
            _udfCurrentDateTimeValues.Add("UDFDATE01", this.UDFDATE01);
            _udfCurrentDateTimeValues.Add("UDFDATE02", this.UDFDATE02);
            _udfCurrentDateTimeValues.Add("UDFDATE03", this.UDFDATE03);
            _udfCurrentDateTimeValues.Add("UDFDATE04", this.UDFDATE04);
            _udfCurrentDateTimeValues.Add("UDFDATE05", this.UDFDATE05);

            Dictionary<string, Decimal?> _udfCurrentDecimalValues = new Dictionary<string, Decimal?>();

            udfCurrentStringValues = _udfCurrentStringValues;
            udfCurrentIntValues = _udfCurrentIntValues;
            udfCurrentDecimalValues = _udfCurrentDecimalValues;
            udfCurrentDateTimeValues = _udfCurrentDateTimeValues;
        }
        

        /// <summary>
        /// Each listed key must be present, or the indexer throws KeyNotFoundException; the decimal
        /// dictionary is not read. Passing back the dictionaries from GetUDFCurrentValues
        /// round-trips the values.
        /// </summary>
        public void SetUDFValues(Dictionary<string, string> udfCurrentStringValues,
                                         Dictionary<string, int?> udfCurrentIntValues,
                                         Dictionary<string, decimal?> udfCurrentDecimalValues,
                                         Dictionary<string, DateTime?> udfCurrentDateTimeValues)
        {
            this.UDF1 = udfCurrentStringValues["UDFString1"];
            this.UDF2 = udfCurrentStringValues["UDFString2"];
            this.UDF3 = udfCurrentStringValues["UDFString3"];
            this.UDF4 = udfCurrentStringValues["UDFString4"];
            this.UDF5 = udfCurrentStringValues["UDFString5"];
            this.UDF6 = udfCurrentStringValues["UDFString6"];
            this.UDF7 = udfCurrentStringValues["UDFString7"];
            this.UDF8 = udfCurrentStringValues["UDFString8"];
            this.UDF9 = udfCurrentStringValues["UDFString9"];
            this.UDF10 = udfCurrentStringValues["UDFString10"];

            this.UDFNUM01 = udfCurrentIntValues["UDFNUM01"];
            this.UDFNUM02 = udfCurrentIntValues["UDFNUM02"];
            this.UDFNUM03 = udfCurrentIntValues["UDFNUM03"];
            this.UDFNUM04 = udfCurrentIntValues["UDFNUM04"];
            this.UDFNUM05 = udfCurrentIntValues["UDFNUM05"];

            this.UDFDATE01 = udfCurrentDateTimeValues["UDFDATE01"];
            this.UDFDATE02 = udfCurrentDateTimeValues["UDFDATE02"];
            this.UDFDATE03 = udfCurrentDateTimeValues["UDFDATE03"];
            this.UDFDATE04 = udfCurrentDateTimeValues["UDFDATE04"];
            this.UDFDATE05 = udfCurrentDateTimeValues["UDFDATE05"];
        }

        /// <summary>
        /// True when at least one UDF definition row exists for the POSOrder table.
        /// </summary>
        public bool IsUDFConfigured()
        {
            DataSet ds = _DAL.GetUDFInfo(null, new FilterCriteria("TableName = 'POSOrder'"), null);
            if (ds.Tables[0].Rows.Count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Collects the column names of empty UDFs, where a string counts as empty when null or
        /// empty and a number or date when null, and lets UDFInformationModel decide for POSORDER
        /// whether entry is still required.
        /// </summary>
        public bool IsUDFEntryRequired()
        {
            List<string> _returnUDFList = new List<string>();
            if (string.IsNullOrEmpty(this.UDF1)) _returnUDFList.Add("UDFSTRING1");
            if (string.IsNullOrEmpty(this.UDF2)) _returnUDFList.Add("UDFSTRING2");
            if (string.IsNullOrEmpty(this.UDF3)) _returnUDFList.Add("UDFSTRING3");
            if (string.IsNullOrEmpty(this.UDF4)) _returnUDFList.Add("UDFSTRING4");
            if (string.IsNullOrEmpty(this.UDF5)) _returnUDFList.Add("UDFSTRING5");
            if (string.IsNullOrEmpty(this.UDF6)) _returnUDFList.Add("UDFSTRING6");
            if (string.IsNullOrEmpty(this.UDF7)) _returnUDFList.Add("UDFSTRING7");
            if (string.IsNullOrEmpty(this.UDF8)) _returnUDFList.Add("UDFSTRING8");
            if (string.IsNullOrEmpty(this.UDF9)) _returnUDFList.Add("UDFSTRING9");
            if (string.IsNullOrEmpty(this.UDF10)) _returnUDFList.Add("UDFSTRING10");

            if (this.UDFNUM01 == null) _returnUDFList.Add("UDFNUM01");
            if (this.UDFNUM02 == null) _returnUDFList.Add("UDFNUM02");
            if (this.UDFNUM03 == null) _returnUDFList.Add("UDFNUM03");
            if (this.UDFNUM04 == null) _returnUDFList.Add("UDFNUM04");
            if (this.UDFNUM05 == null) _returnUDFList.Add("UDFNUM05");

            if (this.UDFDATE01 == null) _returnUDFList.Add("UDFDATE01");
            if (this.UDFDATE02 == null) _returnUDFList.Add("UDFDATE02");
            if (this.UDFDATE03 == null) _returnUDFList.Add("UDFDATE03");
            if (this.UDFDATE04 == null) _returnUDFList.Add("UDFDATE04");
            if (this.UDFDATE05 == null) _returnUDFList.Add("UDFDATE05");

            UDFInformationModel _returnModel = new UDFInformationModel();
            if (_returnModel.IsUDFEntryRequired("POSORDER", _returnUDFList))
                return true;

            return false;
        }
        #endregion
    }
}
