using System;
using System.Text;
using System.Data;
using VeldeBex;
using VeldeBex.Types;
using VeldeBex.Types.Security;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using VeldeBex.Core;
using System.Collections.Generic;
using System.Resources;
using System.Reflection;
using Microsoft.Practices.Unity;
using NPOS.Types;
using NPOS.Types.StockPointTransfer;
using NPOS.Types.Security;
using NPOS.Types.ItemMaster;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using static NPOS.Types.StockPointTransfer.STFCollection;
using NPOS.Types.MyStore;
using NPOS.Types.Terminal;
using NPOS.Types.StockPoint;
using IXLEDEX.StockPointTransfer.Business.Validators;
using IXLEDEX.Common;
using IXLEDEX.DocNumbering.Business;
using NPOS.Types.DocNumbering;
using NPOS.Types.StockAudit;
using System.Transactions;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockPointTransfer.Business
{

    [StockPointTransferValidator]
    [PessimisticEdit]
    public partial class StockPointTransferModel : RootBusinessObjectBase, IStockPointTransfer
    {
        /// <summary>
        /// Backing field for STFId. Load fills it from the stored row, and Save_Data fills it from
        /// the save result for a new document. AddItem copies it into each new row's STFDocId, so
        /// rows added before the first save hold 0.
        /// </summary>
        int _id;
        /// <summary>
        /// Resolves the collaborators before any data is loaded. The number generator is also
        /// placed in a one-item list because ResetFlag and ClearAllDocNumberCache take a list.
        /// _STFItems is created once here; Load fills it in place, and the STFItems property
        /// returns this same instance.
        /// </summary>
        protected override void Initialize()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IStockPointTransferDataAccess>();
            _STFItems = new STFItemsDataTable();
            _myStore = MyStoreInfo.Get();
            _docNumberGenerator = VeldeBex.Unity.Instance.Resolve<IDocNumberGenerator>();
            _docgenerator = new List<IDocNumberGenerator>();
            _docgenerator.Add(_docNumberGenerator);
            _openJournalAssortments = VeldeBex.Unity.Instance.Resolve<IOpenJournalAssortments>();
        }

        #region Business Properties and Methods
        /// <summary>
        /// The private setter is not used in the shown code; the id changes through _id in Load and
        /// Save_Data, and Save_Data raises the "Id" change itself.
        /// </summary>
        public int STFId
        {
            get { return GetProperty("Id", _id, 0); }
            private set { SetProperty("Id", ref _id, value); }
        }

        DateTime _docDate;
        [DocumentDateValidator]
        public DateTime DocDate
        {
            get { return GetProperty("DocDate", _docDate, AppContext.CurrentDate); }
            set { SetProperty("DocDate", ref _docDate, value); }
        }

        string _docNo;
        public string DocNo
        {
            get { return GetProperty("DocNo", _docNo, ""); }
            set { SetProperty("DocNo", ref _docNo, value); }
        }

		/// <summary>
		/// Load maps a stored "O" to Open and every other stored value to Closed. Any status other
		/// than Open blocks saving, deleting and posting, and makes the instance read-only.
		/// </summary>
		STFStatus _status;
        public STFStatus Status
        {
            get { return GetProperty("Status", _status, STFStatus.Open); }
            private set { SetProperty("Status", ref _status, value); }
        }

        string _remarks;
        public string Remarks
        {
            get { return GetProperty("StatusDisplay", _remarks, ""); }
            set { SetProperty("Remarks", ref _remarks, value); }
        }

        /// <summary>
        /// The source stock point is where AddItem, UpdateTransferQuantity and the row validator
        /// read stock. All three read its StockPointId, so a source should be assigned before items
        /// are added or validated.
        /// </summary>
        StockPointInfo _transferFromStockPoint;
        public StockPointInfo STFFromStockPoint
        {
            get { return GetProperty("STFFromStockPoint", _transferFromStockPoint, (StockPointInfo)null); }
            private set { SetProperty("STFFromStockPoint", ref _transferFromStockPoint, value); }
        }

        StockPointInfo _transferToStockPoint;
        public StockPointInfo STFToStockPoint
        {
            get { return GetProperty("STFToStockPoint", _transferToStockPoint, (StockPointInfo)null); }
            private set { SetProperty("STFToStockPoint", ref _transferToStockPoint, value); }
        }

        AppUserInfo _closedBy;
        public AppUserInfo ClosedBy
        {
            get { return GetProperty("ClosedBy", _closedBy, (AppUserInfo)null); }
            private set { SetProperty("ClosedBy", ref _closedBy, value); }
        }

        /// <summary>
        /// Load sets this to null for a new document and reads it from the nullable ClosedOn column
        /// for a stored one.
        /// </summary>
        DateTime? _closedOn;
        public DateTime? ClosedOn
        {
            get { return GetProperty("ClosedOn", _closedOn, AppContext.CurrentDate); }
            private set { SetProperty("ClosedOn", ref _closedOn, value); }
        }		

        string _currentDocNumberingScheme;
        public string CurrentDocNumberingScheme
        {
            get { return GetProperty("CurrentDocNumberingScheme", _currentDocNumberingScheme, ""); }
            private set { SetProperty("CurrentDocNumberingScheme", ref _currentDocNumberingScheme, value); }
        }

        /// <summary>
        /// The attributes tie the table to the base class. Row validation is routed by name to
        /// STFItemRowValidator, so renaming that method breaks the link. Rows are changed only
        /// through the methods below, because the property has no setter.
        /// </summary>
        [AutoCommit]
        [TrackCollectionChanges]
        [RowValidator("STFItemRowValidator")]
        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.None)]
        public STFItemsDataTable STFItems
        {
            get { return GetProperty("STFItems", _STFItems, (STFItemsDataTable)null); }
        }
        #endregion

        #region Business Methods
        /// <summary>
        /// Adds one sale unit of the item, checked against stock. For example, an item with sale
        /// factor 6 is added with quantity 6.
        /// </summary>
        public void AddItem(string barCode)
        {
            ItemInfo iteminfo = ItemInfo.Get(barCode);
            decimal itemQty = iteminfo.SaleFactor;
            this.AddItem(barCode, itemQty, false );
        }
        /// <summary>
        /// Runs the checks in this order: barcode exists, item not under stock counting,
        /// sale-factor multiple (only when the policy is on), then stock at the source stock point
        /// for inventory items. Only after every check passes does it add a row or merge into an
        /// existing one. The first failure throws, and no row is touched.
        /// </summary>
        public void AddItem(string barCode, decimal quantity, bool ignoreStock)
        {
            //Common rules
            ItemInfo itemInfo = ItemInfo.Get(barCode);
            if (!itemInfo.HasValue)
                throw new BLLException(String.Format("Invalid barcode '{0}' supplied.", barCode));
            // Row lookups below use the barcode returned by the item lookup, not the text that was
            // passed in, so two spellings that resolve to the same item match the same row.
            barCode = itemInfo.Barcode;
            bool isStockCountingPending = _openJournalAssortments.IsStockCountingInProgress(itemInfo.ItemId);
            //TEK-4506 stock counting changes
            if (isStockCountingPending)
                throw new BLLException(String.Format("Stock counting is in progress for the item '{0}({1})', can not add.", itemInfo.Name, barCode));

            //sale factor validation - IF policy is set to true TDM-3528
            if (Convert.ToBoolean(PolicySettingReader.Read("AcceptSaleFactorMultipleQty")))
            {
                // A quantity must divide evenly by the sale factor. For example, with sale factor
                // 6, a quantity of 15 leaves 3 and is rejected, while 18 leaves 0 and passes.
                if (quantity % itemInfo.SaleFactor != 0)
                    throw new BLLException(String.Format("Quantity must be a multiple of the sale factor ('{0}') for this item.", itemInfo.SaleFactor));
            }

            if (itemInfo.IsInventoryItem)
            {
                ItemStockInfo itemStock = ItemStockInfo.Get(itemInfo.ItemId,
                                                    STFFromStockPoint.StockPointId);
                
                // A missing stock record blocks the add unless ignoreStock is set, and the
                // reported stock in hand is 0.
                if (!itemStock.HasValue && !ignoreStock)
                    throw new ItemInsufficientStockException(barCode,
                            0M,
                            String.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockGeneric"), barCode));

                // Quantities already in this document for the same barcode are taken off the stock
                // in hand, so repeated scans cannot pass the check together. For example, stock 10
                // with 4 already in the document leaves 6; adding 7 then fails in Stop mode, and
                // adding 6 passes.
                decimal totalItemQtyinCurrentDocument = GetTotalQtyofScannedItemInCurrentDocumentByBarcode(barCode);
                decimal stockInHandExcludingItemsinCurrentDocument = itemStock.StockInHand - totalItemQtyinCurrentDocument;

                // In Stop mode a shortage throws even when ignoreStock is true. In Warn mode it
                // throws only when ignoreStock is false. Ignore, or any other mode string, adds no
                // stock check.
                string mode = DeriveNegativeStockMode(itemInfo);
                if (mode == "Stop")
                {
                    if (stockInHandExcludingItemsinCurrentDocument < quantity)
                        throw new ItemInsufficientStockException(barCode,
                            itemStock.StockInHand,
                            String.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockGeneric"), stockInHandExcludingItemsinCurrentDocument));
                }
                else if (mode == "Warn")
                {
                    if (stockInHandExcludingItemsinCurrentDocument < quantity && !ignoreStock)
                        throw new ItemInsufficientStockException(barCode,
                            itemStock.StockInHand,
                            String.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockGeneric"), stockInHandExcludingItemsinCurrentDocument));
                }
                else if (mode == "Ignore")
                { }
            }


            //Add rules
            using (base.BusinessCodeContext)
            {
                STFItemsRow arow;
                // A barcode already in the table is merged into the first matching row instead of
                // getting a new row. Rows added through this method therefore keep one row per
                // barcode.
                STFItemsRow[] items = (STFItemsRow[])_STFItems.Select("BarCode = '" + barCode + "'");
                if (items.Length == 0)
                {
                    arow = _STFItems.NewSTFItemsRow();
                    arow.ItemId = itemInfo.ItemId;
                    arow.STFDocId = _id;
                    // The counter only goes up, and Load seeds it with the largest loaded id. For
                    // example, loaded ids 1 to 5 make the next new row 6. Ids of removed rows are
                    // not handed out again while this instance lives.
                    arow.STFItemId = ++_maxSTFItemId;
                    arow.ItemName = DBValueToCLRConverter.ToString(itemInfo.Name, "");

                    arow.Barcode = DBValueToCLRConverter.ToString(itemInfo.Barcode, "");
                    arow.Qty = DBValueToCLRConverter.ToDecimal(quantity, 0.00M);
                    arow.IsInventoryItem = DBValueToCLRConverter.ToInt(itemInfo.IsInventoryItem);
                    arow.Division = itemInfo.Division;
                    arow.Section = itemInfo.Section;
                    arow.Department = itemInfo.Department;
                    arow.Article = itemInfo.Article;
                    arow.Cat1 = itemInfo.Cat1;
                    arow.Cat2 = itemInfo.Cat2;
                    arow.Cat3 = itemInfo.Cat3;
                    arow.Cat4 = itemInfo.Cat4;
                    arow.Cat5 = itemInfo.Cat5;
                    arow.Cat6 = itemInfo.Cat6;
                    arow.SaleFactor = itemInfo.SaleFactor;
                    _STFItems.AddSTFItemsRow(arow);
                }
                else
                {
                    // The quantity is added to the existing row; for example, 6 already on the row
                    // plus 6 gives 12. The stock check above already counted the 6 in the
                    // document.
                    items[0].Qty = DBValueToCLRConverter.ToDecimal(((STFItemsRow)items[0]).Qty + quantity, 0.00M);
                }
            }
        }

        /// <summary>
        /// Allowed only while the document is new. The generator loads the scheme, the property
        /// stores the name the generator reports, and the requested name is kept in a static field
        /// so Load can reapply it to the next new document in the process.
        /// </summary>
        public void AssignDocNumberingScheme(string schemeName)
        {
            VeldeBex.Guard.ArgumentNotNullOrEmptyString(schemeName, "CurrentDocNumberingScheme");
            if (!IsNew)
                throw new BLLException(String.Format(VeldeBex.AppContext.ResourceManager.GetString("STF_DocNumberingSchemeInEditMode")));
            _docNumberGenerator.LoadScheme(schemeName);
            this.CurrentDocNumberingScheme = _docNumberGenerator.SchemeName;
            _lastSelectedDocumentScheme = schemeName;
        }

        /// <summary>
        /// Rows already on the document were checked against the current source stock point.
        /// Because of that, changing the source while rows exist throws unless clearItems is true,
        /// and then every row is removed first.
        /// </summary>
        public void AssignSTFFromStockPoint(int stockPointId, bool clearItems)
        {
            VeldeBex.Guard.ArgumentMustBePositiveInteger(stockPointId, "stockPointId");
            StockPointInfo stkpntinfo = null;
            stkpntinfo = StockPointInfo.Get(stockPointId);
            if (!stkpntinfo.HasValue)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString("Generic_StockPoint_InvalidId"), stockPointId));
            // we already have a STFFromStkPnt and there are items..
            if (STFFromStockPoint.HasValue && (STFItems.Rows.Count > 0) && !clearItems)
                throw new BLLException(AppContext.ResourceManager.GetString("GRT_StkPointAssignWhenItemExistsBlock"));
            // Rows are cleared only when a source was already set and rows exist; with no previous
            // source the rows stay. Load passes true here so that reapplying the last source
            // cannot throw.
            if (((STFFromStockPoint.HasValue && (STFItems.Rows.Count > 0)) && clearItems))
            {
                this.RemoveAllItems();
            }

            STFFromStockPoint = stkpntinfo;
            // Remembered in a static field so the next new document loaded in this process starts
            // with the same source.
            _lastSelectedSTFFromId = stockPointId;
        }

        /// <summary>
        /// No item checks are needed because stock is read only at the source. The id is remembered
        /// statically for the next new document.
        /// </summary>
        public void AssignSTFToStockPoint(int stockPointId)
        {
            VeldeBex.Guard.ArgumentMustBePositiveInteger(stockPointId, "stockPointId");
            StockPointInfo stkpntinfo = null;
            stkpntinfo = StockPointInfo.Get(stockPointId);
            if (!stkpntinfo.HasValue)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString("Generic_StockPoint_InvalidId"), stockPointId));
            STFToStockPoint = stkpntinfo;
            _lastSelectedSTFToId = stockPointId;
        }

        /// <summary>
        /// Despite the parameter name, the value is matched against STFItemId. Rows that were added
        /// and never saved are dropped outright by Delete, while loaded rows are marked Deleted so
        /// that GetDeletedRows passes them to the save.
        /// </summary>
        public void RemoveItem(string itemId)
        {
            VeldeBex.Guard.ArgumentNotNullOrEmptyString(itemId, "STFItemId");
            STFItemsRow[] items = (STFItemsRow[])_STFItems.Select("STFItemId = '" + itemId + "'");
            using (this.BusinessCodeContext)
            {
                foreach (STFItemsRow drow in items)
                {
                    drow.Delete();
                }
            }
        }

        /// <summary>
        /// Select with no filter returns the current rows as an array, which is why the loop can
        /// delete rows without changing the collection it walks.
        /// </summary>
        public void RemoveAllItems()
        {
            using (this.BusinessCodeContext)
            {
                DataRow[] items = _STFItems.Select();
                foreach (DataRow drow in items)
                {
                    drow.Delete();
                }
            }
        }

        /// <summary>
        /// Returns true while within the threshold. It returns false, with a reason, when the days
        /// since the latest settled date exceed the policy value. For example, with threshold 3 and
        /// the last settlement 5 days before the current date, 5 &gt; 3 gives false.
        /// </summary>
        public bool IsSettlementThresholdCrossed(out string reason)
        {
            reason = "";
            TimeSpan dateDiff = new TimeSpan();
            DateTime curDate = VeldeBex.AppContext.CurrentDate;
            int threshold = Convert.ToInt32(PolicySettingReader.Read("PendingSettlementThreshold"));

            string stlmFilterString = "Status = 'S'";
            DataSet dstMaxSettDate = _DAL.GetSettlementData(new ColumnList(new string[] { "MAX(StlmFor) as StlmFor" }), new FilterCriteria(stlmFilterString), null);
            // MAX over no matching rows still returns one row holding DBNull. In that case the gap
            // is measured from the store's operation start date.
            if (dstMaxSettDate.Tables[0].Rows[0]["StlmFor"] == DBNull.Value)
                dateDiff = curDate - _myStore.OperationStartDate;
            else
                dateDiff = curDate - DBValueToCLRConverter.ToDateTime(dstMaxSettDate.Tables[0].Rows[0]["StlmFor"], curDate);

            if (dateDiff.Days > threshold)
            {
                reason = string.Format(String.Format((VeldeBex.AppContext.ResourceManager.GetString("Generic_RestrictedBySettlementThreshold")), threshold));
                return false;
            }
            return true;
        }

        /// <summary>
        /// The message is built only when the lock is held, and it reads LockTime.Value in that
        /// case. Placeholder {5} is the document number, so the format arguments are not in
        /// placeholder order.
        /// </summary>
        public bool IsLocked(string signature, out string message)
        {
            LockInfo lInfo = base.GetLockState(signature);
            message = string.Empty;
            if (lInfo.IsLocked)
            {
                message = string.Format("{0} '{5}' is locked for '{1}' by user '{2}' from terminal {3}." +
                                    Environment.NewLine + Environment.NewLine +
                                    "The lock was placed at {4}.", lInfo.LockedDocumentTypeDisplay,
                                    lInfo.LockReason,
                                    lInfo.User,
                                    lInfo.Terminal,
                                    lInfo.LockTime.Value.ToString(VeldeBex.AppContext.ShortDateTimeFormat),
                                    lInfo.LockedDocumentNo);
            }
            return lInfo.IsLocked;
        }

        /// <summary>
        /// Returns true when any settled record has StlmFor on or after this document's date, so a
        /// date that is already settled is detected.
        /// </summary>
        public bool IsSTFDateSettled()
        {
            string filterString = "Status = 'S' AND StlmFor > = " + Utilities.CreateSQLDateString(DocDate);
            DataSet dsResult = _DAL.GetSettlementData(null, new FilterCriteria(filterString), null);
            if (dsResult.Tables[0].Rows.Count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Returns the first row with this barcode, or throws when there is none.
        /// </summary>
        public STFItemsRow FindTransferItem(string barcode)
        {
            STFItemsRow[] items = (STFItemsRow[])_STFItems.Select("Barcode = '" + barcode + "'");
            if (items.Length == 0)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString("STF_BarcodeNotFound")));
            return items[0];
        }

        /// <summary>
        /// Replaces the row quantity instead of adding to it. Unlike AddItem, the stock check
        /// compares against the full stock in hand without taking off quantities already in this
        /// document. For example, with stock 10, setting 12 throws in Stop mode.
        /// </summary>
        public void UpdateTransferQuantity(string barCode, decimal quantity, bool ignoreStock)
        {
            STFItemsRow[] items = (STFItemsRow[])_STFItems.Select("Barcode = '" + barCode + "'");
            if (items.Length == 0)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString("STF_BarcodeNotFound")));

            //sale factor validation - IF policy is set to true TDM-3528
            if (Convert.ToBoolean(PolicySettingReader.Read("AcceptSaleFactorMultipleQty")))
            {
                // Uses the sale factor stored on the row when it was added, not a fresh item
                // lookup.
                if (quantity % items[0].SaleFactor != 0)
                    throw new BLLException(String.Format("Quantity must be a multiple of the sale factor ('{0}') for this item.", items[0].SaleFactor));
            }

            //Negative StockReference check
            ItemInfo info = ItemInfo.Get(barCode);
            ItemStockInfo itemStock = ItemStockInfo.Get(items[0].ItemId, STFFromStockPoint.StockPointId);
            // A missing stock record blocks only inventory items, and only when ignoreStock is
            // false.
            if (info.IsInventoryItem && !itemStock.HasValue && !ignoreStock)
                throw new ItemInsufficientStockException(barCode,
                            0M,
                            String.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockGeneric"), barCode));
            if (info.IsInventoryItem)
            {
                
                string mode = DeriveNegativeStockMode(info);
                if (mode == "Stop")
                {
                    if (itemStock.StockInHand < quantity)
                        throw new ItemInsufficientStockException(barCode, itemStock.StockInHand, String.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockGeneric"), itemStock.StockInHand));
                }
                else if (mode == "Warn")
                {
                    if (itemStock.StockInHand < quantity && !ignoreStock)
                        throw new ItemInsufficientStockException(barCode, itemStock.StockInHand, String.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockGeneric"), itemStock.StockInHand));
                }
                else if (mode == "Ignore")
                { }
            }

            using (this.BusinessCodeContext)
            {
                // Only the first row matching the barcode is updated.
                items[0].Qty = quantity;
            }
        }
        #endregion

       /// <summary>
       /// Returns the first matching row's quantity, or 0 when the barcode is not in the document.
       /// </summary>
       public decimal GetItemQtyinSTFDoc(string barcode)
        {
            STFItemsRow[] items = (STFItemsRow[])_STFItems.Select("Barcode = '" + barcode + "'");
            if (items.Length == 0)
                return 0.00M;
            return items[0].Qty;
        }
        #region Common Properties
        /// <summary>
        /// Load fills the audit fields only for stored documents, and Save_Data passes them to the
        /// data-access save.
        /// </summary>
        public int CreatorId
        {
            get { return this.GetProperty("CreatorId", _creatorId, 0); }
            set { this.SetProperty("CreatorId", ref _creatorId, value); }
        }
        public string CreatorName
        {
            get { return this.GetProperty("CreatorName", _creatorName, ""); }
            set { this.SetProperty("CreatorName", ref _creatorName, value); }
        }
        public DateTime CreatedOn
        {
            get { return this.GetProperty("CreatedOn", _createdOn, DateTime.Now); }
            set { this.SetProperty("CreatedOn", ref _createdOn, value); }
        }
        public int ModifierId
        {
            get { return this.GetProperty("ModifierId", _modifierId, 0); }
            set { this.SetProperty("ModifierId", ref _modifierId, value); }
        }
        public string ModifierName
        {
            get { return this.GetProperty("ModifierName", _modifierName, ""); }
            set { this.SetProperty("ModifierName", ref _modifierName, value); }
        }
        public DateTime ModifiedOn
        {
            get { return this.GetProperty("ModifiedOn", _modifiedOn, DateTime.Now); }
            set { this.SetProperty("ModifiedOn", ref _modifiedOn, value); }
        }
        #endregion

        #region Internal variables
        private MyStoreInfo _myStore;
        private decimal _Quantity;
        /// <summary>
        /// Filled from the stored DataVersion column by Load and passed unchanged to the
        /// data-access save.
        /// </summary>
        private long _timestamp;
        private int _creatorId;
        private string _creatorName;
        private DateTime _createdOn;
        private int _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn;
        private int _maxSTFItemId;  //To maintain the next STFItemId to be alloted
        IStockPointTransferDataAccess _DAL;
        IDocNumberGenerator _docNumberGenerator;
        private List<IDocNumberGenerator> _docgenerator;
        STFItemsDataTable _STFItems;
        /// <summary>
        /// Static, so these values are shared by every instance in the process and outlive any
        /// single document. Load reads them to prefill new documents.
        /// </summary>
        private static string _lastSelectedDocumentScheme;
        private static int _lastSelectedSTFFromId;
        private static int _lastSelectedSTFToId;
        IOpenJournalAssortments _openJournalAssortments;
        /// <summary>
        /// Every rights lookup below is keyed by this module code.
        /// </summary>
        private const string ModuleShortCode = "StockTransfer";
        #endregion

        #region Validation Rules
        /// <summary>
        /// Called by name through the table's RowValidator attribute. It reads Barcode and Qty from
        /// the row and validates them against the current source stock point.
        /// </summary>
        public RowValidationResults STFItemRowValidator(DataRow drow, out string reason)
        {
            return IsSTFItemRowValid(STFFromStockPoint.StockPointId, DBValueToCLRConverter.ToString(drow["Barcode"]), DBValueToCLRConverter.ToDecimal(drow["Qty"]), out reason);
        }
        /// <summary>
        /// Checks run in this order: zero quantity, negative quantity, sale-factor multiple, then
        /// stock. The first failure returns with a reason.
        /// </summary>
        private RowValidationResults IsSTFItemRowValid(int stockPointId, string barCode, decimal qty, out string reason)
        {
            //TEK-3545
            reason = "";
            if (qty == 0)
            {
                reason = AppContext.ResourceManager.GetString("STF_QtyRequired");
                return RowValidationResults.BlockEntryValidationFailed;
            }
            if (qty < 0)
            {
                reason = AppContext.ResourceManager.GetString("STF_QtyNegative");
                return RowValidationResults.BlockEntryValidationFailed;
            }
            //Check available stock at store, includes STF doc itself
            ItemInfo info = ItemInfo.Get(barCode);
            ItemStockInfo itemStock = ItemStockInfo.Get(info.ItemId, stockPointId);

            //sale factor validation - IF policy is set to true TDM-3528
            if (Convert.ToBoolean(PolicySettingReader.Read("AcceptSaleFactorMultipleQty")))
            {
                if (qty % info.SaleFactor != 0)
                {
                    reason = String.Format("Quantity must be a multiple of the sale factor ('{0}') for this item.", info.SaleFactor);
                    return RowValidationResults.BlockEntryValidationFailed;
                }
            }
            // The quantity already saved for this document and item is added back to the stock in
            // hand before comparing. For example, stock 10 with 4 saved gives 14, so a row
            // quantity of 15 is short and 14 passes. Single quotes in the item id are doubled
            // inside the filter text.
            DataSet ds = _DAL.GetSTFItems((ColumnList)null, new FilterCriteria("STFDocId = " + this.STFId + " and ItemId = '" + (info.ItemId ?? "").Replace("'", "''") + "'"), null);
            decimal qtyFromDB = 0.00M;
            if (ds.Tables[0].Rows.Count > 0)
                qtyFromDB = DBValueToCLRConverter.ToDecimal(ds.Tables[0].Rows[0]["Qty"], 0M);
            decimal stockAfterItemRemove = itemStock.StockInHand + qtyFromDB;

            if (info.IsInventoryItem)
            {
                string mode = DeriveNegativeStockMode(info);
                // On a shortage, Stop blocks the entry. Warn returns a warning unless
                // IgnoreWarnings is set, and otherwise falls through to ValidationOptional.
                // Ignore, or any other mode, also gives ValidationOptional.
                if (stockAfterItemRemove < qty)
                {
                    if (mode == "Stop")
                    {
                        reason = String.Format(AppContext.ResourceManager.GetString("Generic_StockQtyNegative_Block"), stockAfterItemRemove);
                        return RowValidationResults.BlockEntryValidationFailed;
                    }
                    else if (mode == "Warn")
                    {
                        if (!IgnoreWarnings)
                        {
                            reason = String.Format(AppContext.ResourceManager.GetString("Generic_StockQtyNegative_Warn"), stockAfterItemRemove);
                            return RowValidationResults.WarnEntryValidationFailed;
                        }
                    }
                    else if (mode == "Ignore")
                    {
                        return RowValidationResults.ValidationOptional;
                    }
                }
            }
            return RowValidationResults.ValidationOptional;
        }

        /// <summary>
        /// An item set to "Policy" uses the store's NegativeStockCheckMode setting; any other value
        /// is the item's own mode, returned as is.
        /// </summary>
        private string DeriveNegativeStockMode(ItemInfo itemInfo)
        {
            if (itemInfo.NegativeStockAlert == "Policy")
                return PolicySettingReader.Read("NegativeStockCheckMode").ToString();
            return itemInfo.NegativeStockAlert;
        }

        /// <summary>
        /// Checks every row instead of stopping at the first hit, so each affected row gets its
        /// RowError set. Returns true if at least one row is under stock counting.
        /// </summary>
        internal bool IsItemExsistsInStockCounting()
        {
            bool returnValue = false;
            foreach (STFItemsRow itemRow in this.STFItems)
            {
                string itemId = itemRow.ItemId;
                if (_openJournalAssortments.IsStockCountingInProgress(itemId))
                {
                    itemRow.RowError = "Stock counting is in progress.";
                    returnValue = true;
                }
            }
            return returnValue;
        }
        #endregion

        #region Authorization Rules SetUp
        /// <summary>
        /// The Qty column of the items is editable for the create roles and for the edit roles. The
        /// post and print rights are read from a separate rights reader and attached as execute
        /// rules named "Post" and "Print", which CanPost and CanPrint look up.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            IModuleRightsReader moduleRightsReader = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();
            //Set edit restrictions for CREATE and EDIT action (Not for GET)
            var createAllowedRoles = moduleRightsReader.GetCreateAllowedRoles(ModuleShortCode);
            var editAllowedRoles = moduleRightsReader.GetEditAllowedRoles(ModuleShortCode);
            this.AuthorizationRules.AllowEditColumn("STFItems", "Qty", createAllowedRoles.ToArray());
            this.AuthorizationRules.AllowEditColumn("STFItems", "Qty", editAllowedRoles.ToArray());

            //Execution perms
            INPOSModuleRightsReader npmoduleRightsReader = VeldeBex.Unity.Instance.Resolve<INPOSModuleRightsReader>();
            var execAllowedRoles = npmoduleRightsReader.GetPostAllowedRoles(ModuleShortCode);
            this.AuthorizationRules.AllowExecute("Post", execAllowedRoles.ToArray());
            //Print
            var execPrint = npmoduleRightsReader.GetPrintAllowedRoles(ModuleShortCode);
            this.AuthorizationRules.AllowExecute("Print", execPrint.ToArray());

        }

        /// <summary>
        /// Any status other than Open marks the whole instance read-only.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
            if (this.Status != STFStatus.Open)
                this.AuthorizationRules.InstanceMarkReadOnly(String.Format(AppContext.ResourceManager.GetString("Generic_DocumentClosed")));
        }

        /// <summary>
        /// Registers the type-level create, get, edit and delete roles for this model, all keyed by
        /// the module code.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader moduleRightsReader = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();
            //Create
            var roles = moduleRightsReader.GetCreateAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowCreate(typeof(StockPointTransferModel), roles.ToArray());
            //Get
            var getrole = moduleRightsReader.GetGetAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowGet(typeof(StockPointTransferModel), getrole.ToArray());
            //Edit
            var editrole = moduleRightsReader.GetEditAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowEdit(typeof(StockPointTransferModel), editrole.ToArray());
            //Delete
            var deleterole = moduleRightsReader.GetDeleteAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowDelete(typeof(StockPointTransferModel), deleterole.ToArray());
        }

        #endregion

        #region Request Validations

        /// <summary>
        /// Returns false, with a localized reason, when the current user lacks the "Print" execute
        /// right.
        /// </summary>
        public bool CanPrint(out string reason)
        {
            reason = string.Empty;
            if (!this.AuthorizationRules.IsExecuteAllowed("Print"))
            {
                reason = String.Format(AppContext.ResourceManager.GetString("Generic_InsufficientRightsForPrinting"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the reason for the first failed check: post right, not yet saved, read-only, not
        /// open, unsaved changes, then a lock held elsewhere. New and dirty documents get the same
        /// message.
        /// </summary>
        public bool CanPost(out string reason)
        {
            reason = string.Empty;
            if (!this.AuthorizationRules.IsExecuteAllowed("Post"))
            {
                reason = String.Format(AppContext.ResourceManager.GetString("Generic_InsufficientRightsForPosting"));
                return false;
            }

            if (this.IsNew)
            {
                reason = String.Format(AppContext.ResourceManager.GetString("Generic_Post_NotAllowedBeforeSave"));
                return false;
            }

            if (this.IsReadOnly)
            {
                reason = String.Format(AppContext.ResourceManager.GetString("Generic_Post_NotAllowedForReadOnlyInstance"));
                return false;
            }

            if (this.Status != STFStatus.Open)
            {
                reason = String.Format(AppContext.ResourceManager.GetString("Generic_ReadOnly_AlreadyPosted"));
                return false;
            }

            if (this.IsDirty)
            {
                reason = String.Format(AppContext.ResourceManager.GetString("Generic_Post_NotAllowedBeforeSave"));
                return false;
            }

            string lockSignature = LockedDocumentTypes.StockPointTransferDocument + "_" + STFId;
            LockInfo lInfo = base.GetLockState(lockSignature);
            // A lock whose terminal equals this machine's name does not block posting; only locks
            // placed from another terminal do.
            if (lInfo.IsLocked && lInfo.Terminal != Environment.MachineName)
            {
                reason = string.Format("{0} '{5}' is locked for '{1}' by user '{2}' from terminal {3}." +
                                    Environment.NewLine + Environment.NewLine +
                                    "The lock was placed at {4}.", lInfo.LockedDocumentTypeDisplay,
                                    lInfo.LockReason,
                                    lInfo.User,
                                    lInfo.Terminal,
                                    lInfo.LockTime.Value.ToString(VeldeBex.AppContext.ShortDateTimeFormat),
                                    lInfo.LockedDocumentNo);
                return false;
            }

            return true;
        }

        #endregion

        #region CRUD overrides
        /// <summary>
        /// The filter "1 = 2" matches no rows, so Get_Data gets an empty table with the right
        /// columns and adds a blank row for the new document.
        /// </summary>
        protected override void New_Data()
        {
            this.Get_Data(new FilterCriteria("1 = 2"));
            DocNumberGenerator.ResetFlag(_docgenerator);
        }

        /// <summary>
        /// A stored document must still exist or the load throws. A new document gets a blank
        /// header row and id 0, so its items are read with STFDocId 0.
        /// </summary>
        protected override void Get_Data(FilterCriteria criteria)
        {
            int stfId;
            DataSet dsSTFDoc = _DAL.GetSTFDocuments(null, criteria, null);
            if (!IsNew)
            {
                if (dsSTFDoc.Tables[0].Rows.Count == 0)
                    throw new BLLException("This record is no longer available.");
            }
            if (this.IsNew)
            {
                DataRow newSTFdocRow = dsSTFDoc.Tables[0].NewRow();
                dsSTFDoc.Tables[0].Rows.Add(newSTFdocRow);
                stfId = 0;
            }
            else
            {
                stfId = DBValueToCLRConverter.ToInt(dsSTFDoc.Tables[0].Rows[0]["STFDocId"]);
            }
            DataSet dstSTFItems = _DAL.GetSTFItems(null, new FilterCriteria("STFDocId = " + stfId), null);
            Load(dsSTFDoc, dstSTFItems);
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return _DAL.GetSTFDocuments(columns, criteria, sortOrder);
        }

        /// <summary>
        /// Loads the targeted record first, so Status and STFId describe it. The delete then needs
        /// the delete right, an open status and no lock before the data-access delete runs.
        /// </summary>
        protected override void Delete_Data(FilterCriteria criteria)
        {
            this.Get_Data(criteria);
            if (!VeldeBex.Security.AuthorizationRules.CanDeleteObject(typeof(StockPointTransferModel)))
                throw new BLLException(String.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_InsufficientRightsForDeletingDocument")));
            if (this.Status != STFStatus.Open)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString("Generic_ReadOnly_AlreadyPosted")));

            // Same signature format as Get_LockDetail and CanPost: the enum name, an underscore,
            // then the id.
            string lockSignature = LockedDocumentTypes.StockPointTransferDocument + "_" + STFId;
            string lockMessage = string.Empty;
            if (IsLocked(lockSignature, out lockMessage))
                throw new BLLException(lockMessage);

            _DAL.Delete(STFId);
        }

        /// <summary>
        /// A new document first gets a provisional number from the generator and is saved with it.
        /// After the save, GenerateNextNumber is given that provisional number and returns the
        /// final one. Only then are the new id and the number cache set.
        /// </summary>
        protected override void Save_Data()
        {
            if (this.Status != STFStatus.Open)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString("Generic_ReadOnly_AlreadyPosted")));
            if (this.IsNew)
                DocNo = _docNumberGenerator.GeneratePseudoNumber();
            int stockinMainId;

            List<DataRow> addedRows = this.GetAddedRows("STFItems");
            List<DataRow> changedRows = this.GetChangedRows("STFItems");
            List<DataRow> deletedRows = this.GetDeletedRows("STFItems");
            stockinMainId = _DAL.Save(
                                STFId,
                                this.DocNo,
                                DocDate,
                                STFFromStockPoint.StockPointId,
                                STFToStockPoint.StockPointId,
                                this.Remarks,
                                addedRows, changedRows, deletedRows,
                                this.CreatedOn,
                                this.CreatorId,
                                this.ModifierId,
                                this.ModifiedOn,
                                this._timestamp,
                                this._docNumberGenerator.SchemeId,
                                TerminalInfo.Get(Environment.MachineName).TerminalId
                                );

            if (this.IsNew)
                DocNo = _docNumberGenerator.GenerateNextNumber("STFDoc", "DocNo", DocDate, DocNo);

            if (this.IsNew)
            {
                _id = stockinMainId;
                // _id was set directly, bypassing SetProperty, so the change is raised by hand.
                OnPropertyChanged("Id");
                DocNumberGenerator.ClearAllDocNumberCache(_docgenerator);
            }
        }
        /// <summary>
        /// Supplies the base class with this document's lock identity. For example, id 42 gives the
        /// signature "StockPointTransferDocument_42", because concatenating an enum with a string
        /// uses its name.
        /// </summary>
        protected override void Get_LockDetail(out LockedDocumentTypes documentType, out string documentNo, out string lockSignature, out LockReason lockReason, out string lockMessage)
        {
            documentType = LockedDocumentTypes.StockPointTransferDocument;
            documentNo = this.DocNo;
            lockSignature = documentType + "_" + this.STFId;
            lockReason = LockReason.Editing;
            lockMessage = "";
        }
        #endregion

        #region Load
        /// <summary>
        /// Writes the backing fields directly, bypassing SetProperty. For a new document it forces
        /// Open status and reapplies the remembered scheme and stock points, then fills the items
        /// table last.
        /// </summary>
        private void Load(DataSet dsSTFDoc, DataSet dstSTFItems)
        {
            DateTime curDate = VeldeBex.AppContext.CurrentDate;
            DataRow rw = dsSTFDoc.Tables[0].Rows[0];
            _id = DBValueToCLRConverter.ToInt(rw["STFDocId"]);
            _docNo = DBValueToCLRConverter.ToString(rw["DocNo"]);
            _docDate = DBValueToCLRConverter.ToDateTime(rw["DocDate"], AppContext.CurrentDate);
            if (this.IsNew)
            {
                _status = STFStatus.Open;
                _closedOn = null;
            }
            else
            {
                if (DBValueToCLRConverter.ToString(rw["Status"]) == "O")
                    _status = STFStatus.Open;
                else
                    _status = STFStatus.Closed;
                _closedOn = DBValueToCLRConverter.ToNullableDateTime(rw["ClosedOn"]);
            }
            _remarks = DBValueToCLRConverter.ToString(rw["Remarks"]);
            _closedBy = AppUserInfo.Get(DBValueToCLRConverter.ToInt(rw["ClosedById"]));
            _transferFromStockPoint = StockPointInfo.Get(DBValueToCLRConverter.ToInt(rw["OutStockPointId"]));
            _transferToStockPoint = StockPointInfo.Get(DBValueToCLRConverter.ToInt(rw["InStockPointId"]));

            _timestamp = DBValueToCLRConverter.ToInt64(rw["DataVersion"], 0);

            if (this.IsNew)
            {
                if (!String.IsNullOrEmpty(_lastSelectedDocumentScheme))
                    this.AssignDocNumberingScheme(_lastSelectedDocumentScheme);

                // clearItems is true, so reapplying the remembered source cannot throw because of
                // rows already present.
                if (_lastSelectedSTFFromId > 0)
                    this.AssignSTFFromStockPoint(_lastSelectedSTFFromId, true);

                if (_lastSelectedSTFToId > 0)
                    this.AssignSTFToStockPoint(_lastSelectedSTFToId);

            }

            if (!this.IsNew)
            {
                _creatorId = DBValueToCLRConverter.ToInt(rw["CreatedById"]);
                _creatorName = DBValueToCLRConverter.ToString(rw["CreatedBy"]);
                _createdOn = DBValueToCLRConverter.ToDateTime(rw["CreatedOn"], DateTime.Now);
            }

            if (!this.IsNew)
            {
                _modifierId = DBValueToCLRConverter.ToInt(rw["LastModifiedById"]);
                _modifierName = DBValueToCLRConverter.ToString(rw["LastModifiedBy"]);
                _modifiedOn = DBValueToCLRConverter.ToDateTime(rw["LastModifiedOn"], DateTime.Now);
            }

            Utilities.BuildTypedDataTable(_STFItems, dstSTFItems.Tables[0], true);
            // Seeds the counter that AddItem uses for new STFItemId values; an empty table starts
            // it at 0, so the first new row gets 1.
            if (_STFItems.Count > 0)
                _maxSTFItemId = (int)_STFItems.Compute("MAX(STFItemId)", "");
            else
                _maxSTFItemId = 0;

        }
        #endregion

        #region Supporting Methods and Events
        #endregion

        #region Internal Methods
        //Returns the total Quantity of the item added to StockPointTransferModel.
        //Added for TDM-2950.
        private decimal GetTotalQtyofScannedItemInCurrentDocumentByBarcode(string barCode)
        {
            // The early return covers the case with no matching rows, where Compute Sum gives
            // DBNull. For example, two rows with quantities 4 and 2 give 6.
            STFItemsRow[] items = (STFItemsRow[])_STFItems.Select("Barcode = '" + barCode + "'");
            if (items.Length == 0)
                return 0.00M;
            Decimal totalQty = DBValueToCLRConverter.ToDecimal(_STFItems.Compute("Sum(Qty)", "Barcode = '" + barCode + "'"));
            return totalQty;
        }

        /// <summary>
        /// Same as the barcode version but matched on ItemId, so rows with different barcodes for
        /// the same item are added together.
        /// </summary>
        private decimal GetTotalQtyofScannedItemInCurrentDocumentByItemId(string itemId)
        {
            STFItemsRow[] items = (STFItemsRow[])_STFItems.Select("ItemId = '" + itemId + "'");
            if (items.Length == 0)
                return 0.00M;
            Decimal totalQty = DBValueToCLRConverter.ToDecimal(_STFItems.Compute("Sum(Qty)", "ItemId = '" + itemId + "'"));
            return totalQty;
        }

        #endregion
    }
}
