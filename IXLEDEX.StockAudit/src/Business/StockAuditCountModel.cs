using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using NPOS.Types.StockAudit;
using NPOS.Types.StockPoint;
using VeldeBex.Security.Business;
using VeldeBex.Types.Security;
using IXLEDEX.StockAudit.Business.Validators;
using NPOS.Types.ItemMaster;
using VeldeBex.Types;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockAudit.Business
{
    /// <summary>
    /// Stock-audit cycle count business object. It holds the count header and its item rows, keeps
    /// scanned items to the journal's assortment, and refuses changes once the journal's book-stock
    /// date is settled.
    /// </summary>
    [AuditCountValidator]
    [PessimisticEdit]
    public partial class StockAuditCountModel : RootBusinessObjectBase, IStockAuditCount
    {
        #region Private Variables

        private int _auditCountId = 0;
        private DateTime _countDate;
        private bool _isClosed = false;
        private DateTime? _closedOn = null;
        private AppUserInfo _closedBy = null;
        private AuditJournalInfo _auditJournal = null;
        private StockPointInfo _stockPoint = null;
        private string _remarks;
        private string _status;
        private int _creatorId = 0;
        private string _creatorName;
        private DateTime _createdOn;
        private int _modifierId = 0;
        private string _modifierName;
        private DateTime _modifiedOn;
        private long _timestamp = 0;
        private int _maxAuditCountItemId = 0;
        private IOpenJournalAssortments _openJournalAssortments;
        StockAuditCollection.AuditCountItemCollectionDataTable _auditCountItems = null;
        private IStockAuditDataAccess _DAL;
        #endregion

        #region Flags 
        private const string ModuleShortCode = "StockAuditCount";
        #endregion


        #region Initialize

        protected override void Initialize()
        {
            _DAL = Unity.Instance.Resolve<IStockAuditDataAccess>();
            _auditCountItems = new StockAuditCollection.AuditCountItemCollectionDataTable();
            _openJournalAssortments = Unity.Instance.Resolve<IOpenJournalAssortments>();
        }

        #endregion

        #region Properties


        public int Id
        {
            get
            {
                return (GetProperty("AuditCountId", _auditCountId, 0));
            }
            private set
            {
                base.SetProperty<int>("AuditCountId", ref _auditCountId, value);
            }
        }

        public bool IsClosed
        {
            get
            {
                return (GetProperty("IsClosed", _isClosed, false));
            }
            private set
            {
                base.SetProperty<bool>("IsClosed", ref _isClosed, value);
            }
        }

        public string Remarks
        {
            get
            {
                return (GetProperty("Remarks", _remarks, ""));
            }
            set
            {
                base.SetProperty<string>("Remarks", ref _remarks, value);
            }
        }

        public string Status
        {
            get
            {
                return (GetProperty("Status", _status, ""));
            }
        }

        public AuditJournalInfo AuditJournal
        {
            get
            {
                return GetProperty("AuditJournal", _auditJournal, (AuditJournalInfo)null);
            }
            private set
            {
                base.SetProperty<AuditJournalInfo>("AuditJournal", ref _auditJournal, value);
            }
        }

        public StockPointInfo StockPoint
        {
            get
            {
                return GetProperty("StockPoint", _stockPoint, (StockPointInfo)null);
            }
            private set
            {
                base.SetProperty<StockPointInfo>("StockPoint", ref _stockPoint, value);
            }
        }

        public AppUserInfo ClosedBy
        {
            get
            {
                return GetProperty("ClosedBy", _closedBy, (AppUserInfo)null);
            }
            private set
            {
                base.SetProperty<AppUserInfo>("ClosedBy", ref _closedBy, value);
            }
        }

        public DateTime? ClosedOn
        {
            get
            {
                return GetProperty("ClosedOn", _closedOn, (DateTime?)DateTime.Now);
            }
            private set
            {
                base.SetProperty<DateTime?>("ClosedOn", ref _closedOn, value);
            }
        }

        public DateTime CountDate
        {
            get
            {
                return GetProperty("CountDate", _countDate, DateTime.Now);
            }
            set
            {
                base.SetProperty<DateTime>("CountDate", ref _countDate, value);
            }
        }

        [RowValidator("ItemRowValidator")]
        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.Deny)]
        public StockAuditCollection.AuditCountItemCollectionDataTable AuditCountItems
        {
            get
            {
                return GetProperty("AuditCountItems", _auditCountItems, (StockAuditCollection.AuditCountItemCollectionDataTable)null);
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// This is a public method must be used to add item to be audit counted.
        /// Can't add an item to be audit counted if that item is not from assortment.
        /// Throws exception (BLLException) if barcode is not specified or is invalid.
        /// If the item already exists in this count, it adds the qty to existing qty.
        /// otherwise creates a new record and assign the qty.
        /// If SaleFactor multiple qty policy is set, makes sure the qty to be added is multiple of item's sale factor.
        /// </summary>
        /// <param name="barcode">Barcode</param>
        /// <param name="quantity">Quantity</param>
        public void AddItem(string barcode, decimal quantity)
        {
            if (string.IsNullOrEmpty(barcode))
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_InvalidBarcodeNull")));

            // Cycle counts are refused once the journal's book-stock date has a settlement with
            // status 'S'. Save_Data repeats this check, so a date settled after items were added
            // still blocks the save.
            DateTime bookStockDate = this.AuditJournal.BookStockDate;
            string strFilter = "StlmFor = " + VeldeBex.Utilities.CreateSQLDateString(bookStockDate, false) + " AND status = 'S'";

            // Get the data from the database
            DataSet dstdata = _DAL.GetSettlementData(null, new FilterCriteria(strFilter), null);
            if (dstdata.Tables[0].Rows.Count > 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("AuditCount_DateSettledCycleCountNotPossible"), bookStockDate.ToString(AppContext.ShortDateFormat)));

            // Unknown barcodes come back without a value instead of throwing, so HasValue is
            // checked.
            ItemInfo item = ItemInfo.Get(barcode);
            if (!item.HasValue)
                throw new BLLException(string.Format("Invalid barcode '{0}' supplied.", barcode));

            // The sale-factor rule applies only when the policy converts to true. Example: sale
            // factor 3 accepts 6 but rejects 7, since 7 % 3 = 1. A sale factor of 0 makes decimal
            // % throw DivideByZeroException.
            object acceptSFMQ = PolicySettingReader.Read("AcceptSaleFactorMultipleQty");
            if (Convert.ToBoolean(acceptSFMQ))
            {
                if (quantity % item.SaleFactor != 0)
                    throw new BLLException(string.Format("Quantity must be a multiple of the sale factor ('{0}') for this item.", item.SaleFactor));
            }

            bool _isExistAddbaleItem = false;

            // An item may be counted only if the journal's assortment lists it. Any returned row
            // is enough.
            DataSet dstAuditCountCheckAssortmentItems = _DAL.GetAuditJournalAssortmentItem(this.AuditJournal.AuditJournalId, item.ItemId);
            if (dstAuditCountCheckAssortmentItems.Tables[0].Rows.Count > 0)
                _isExistAddbaleItem = true;

            if (!_isExistAddbaleItem)
                throw new BLLException(String.Format("The item scanned '{0}({1})' is not an assortment item. Can not add.", item.Name, barcode));

            // The scanned code is replaced with the item's own barcode, so different scans of one
            // item find the same row below.
            barcode = item.Barcode;
            using (BusinessCodeContext)
            {
                StockAuditCollection.AuditCountItemCollectionRow[] foundRows = (StockAuditCollection.AuditCountItemCollectionRow[])
                                _auditCountItems.Select("BarCode='" + barcode + "'");

                if (foundRows.Length == 0)
                {
                    // Item does not exist in this count, create and add this item and finish.
                    StockAuditCollection.AuditCountItemCollectionRow newRow = this._auditCountItems.NewAuditCountItemCollectionRow();
                    newRow.AuditCountId = this._auditCountId;
                    // Pre-increment continues from the highest id loaded, so every new
                    // row gets a distinct local id.
                    newRow.AuditCountItemId = ++this._maxAuditCountItemId;
                    newRow.ItemId = item.ItemId;
                    newRow.ItemName = DBValueToCLRConverter.ToString(item.Name, "");
                    newRow.Barcode = DBValueToCLRConverter.ToString(item.Barcode, "");
                    newRow.Division = DBValueToCLRConverter.ToString(item.Division, "");
                    newRow.Section = DBValueToCLRConverter.ToString(item.Section, "");
                    newRow.Department = DBValueToCLRConverter.ToString(item.Department, "");
                    newRow.PhyQty = DBValueToCLRConverter.ToDecimal(quantity, 0.00M);
                    newRow.SaleFactor = DBValueToCLRConverter.ToDecimal(item.SaleFactor, 0.00M);
                    // New rows go to the top of the table, so the latest scanned item shows first.
                    this._auditCountItems.Rows.InsertAt(newRow, 0);
                    return;
                }

                // Item already exists in this count, update PhyQty.
                decimal existingQty = foundRows[0].PhyQty;
                foundRows[0].PhyQty = DBValueToCLRConverter.ToDecimal(existingQty + quantity, 0.00M);
            }
        }

        /// <summary>
        /// Assigns the audit journal to this count.
        /// The supplied AuditJournalId is used to construct an AuditJournal after checking its validity
        /// and setting this classeAuditJournal property to that AuditJournal.
        /// </summary>
        /// <param name="auditJournalId">AuditJournal's Id</param>
        public void AssignAuditJournal(int auditJournalId)
        {
            // Zero and negative ids are rejected before any lookup.
            Guard.ArgumentMustBePositiveInteger(auditJournalId, "auditJournalId");

            AuditJournalInfo journal = null;
            journal = AuditJournalInfo.Get(auditJournalId);

            if (!journal.HasValue)
                throw new BLLException("No audit journal is selected.");

            // The stock point is cleared before the journal changes. If the new journal has no
            // stock point, the count is left without one, not with the old journal's.
            this.StockPoint.Reset();
            this.AuditJournal = journal;

            if (journal.StockPoint.HasValue)
                this.AssignStockPoint(journal.StockPoint.StockPointId);

            // Reset does not pass through the StockPoint setter, so the change is raised
            // explicitly here for bound views.
            this.OnPropertyChanged("StockPoint");
        }

        /// <summary>
        /// Assigns the stockpoint to this count.
        /// The supplied stockpointId is used to construct a stockpoint after checking its validity
        /// and setting this classes StockPointId.
        /// </summary>
        /// <param name="stockPointId">StockPoint's Id</param>
        public void AssignStockPoint(int stockPointId)
        {
            Guard.ArgumentMustBePositiveInteger(stockPointId, "stockPointId");

            StockPointInfo stockPoint = null;
            stockPoint = StockPointInfo.Get(stockPointId);
            this.StockPoint = stockPoint;
        }

        /// <summary>
        /// Removes the item from this audit count from count items collection.
        /// </summary>
        /// <param name="itemId">Audit count item's Id</param>
        public void RemoveItem(string itemId)
        {
            // itemId is matched against AuditCountItemId, not against the barcode or the item
            // master id.
            Guard.ArgumentNotNullOrEmptyString(itemId, "AuditCountItemId");

            // Remove all selected items
            StockAuditCollection.AuditCountItemCollectionRow[] foundRows = (StockAuditCollection.AuditCountItemCollectionRow[])
                                this._auditCountItems.Select("AuditCountItemId = '" + itemId + "'");

            using (BusinessCodeContext)
            {
                // Matches are collected before removal, so the table is not changed while it is
                // being searched.
                foreach (StockAuditCollection.AuditCountItemCollectionRow row in foundRows)
                    this._auditCountItems.Rows.Remove(row); // This will raise events, so can't be modified inside another event.
            }
        }

        /// <summary>
        /// Checks to see if the supplied date compares with audit journal start and end date.
        /// returns true if the date between AuditStartDate and AuditEndDate false otherwise.
        /// </summary>
        /// <param name="countDate">Count Date</param>
        /// <returns> true if count date is within the journal's date range, false otherwise.</returns>
        public bool CompareCountDate(DateTime countDate)
        {
            // Missing journal dates fall back to today, so an open-ended journal is treated as
            // ending today.
            DateTime today = AppContext.CurrentDate;

            DataSet result = _DAL.GetAuditJournal(null, new FilterCriteria("AuditJournalId = " + this.AuditJournal.AuditJournalId), null);
            if (result.Tables[0].Rows.Count == 0)
                return false;

            DateTime auditStartDate = DBValueToCLRConverter.ToDateTime(result.Tables[0].Rows[0]["AuditStartDate"], today);
            DateTime auditEndDate = DBValueToCLRConverter.ToDateTime(result.Tables[0].Rows[0]["AuditEndDate"], today);

            // Only the date parts are compared, and both ends are inclusive. A count on the end
            // date at 23:59 is accepted.
            if (countDate.Date < auditStartDate.Date || countDate.Date > auditEndDate.Date)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Used to find an item in this audit count.
        /// It searches the items collection in this class.
        /// </summary>
        /// <param name="barcode">Barcode</param>
        /// <returns>StockAuditCollection.AuditCountItemCollectionRow</returns>
        public StockAuditCollection.AuditCountItemCollectionRow FindAuditCountItem(string barcode)
        {
            // Unlike GetItemQtyInAuditCount, a missing barcode here throws rather than returning a
            // default.
            StockAuditCollection.AuditCountItemCollectionRow[] foundRows = (StockAuditCollection.AuditCountItemCollectionRow[])
                                this._auditCountItems.Select("Barcode = '" + barcode + "'");

            if (foundRows.Length == 0)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString("AuditCount_BarcodeNotInCountItems")));

            return foundRows[0];
        }

        /// <summary>
        /// Updates the physical count qty for the item for the given barocde.
        /// </summary>
        /// <param name="barCode">Barcode</param>
        /// <param name="qty">Quantity</param>
        public void UpdateCountItemQuantity(string barCode, decimal qty)
        {
            StockAuditCollection.AuditCountItemCollectionRow[] foundRows = (StockAuditCollection.AuditCountItemCollectionRow[])
                this._auditCountItems.Select("Barcode = '" + barCode + "'");

            if (foundRows.Length == 0)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString("AuditCount_BarcodeNotInCountItems")));

            // The sale factor stored on the row is used, not a fresh item lookup.
            object acceptSFMQ = PolicySettingReader.Read("AcceptSaleFactorMultipleQty");
            if (Convert.ToBoolean(acceptSFMQ))
            {
                if (qty % foundRows[0].SaleFactor != 0)
                    throw new BLLException(string.Format("Scanned quantity must be a multiple of the sale factor ('{0}') for this item.", foundRows[0].SaleFactor));
            }

            using (BusinessCodeContext)
            {
                // The counted quantity is replaced here, not added to as in AddItem.
                foundRows[0].PhyQty = qty;
            }
        }

        /// <summary>
        /// Updates the closed state of the count.
        /// </summary>
        /// <param name="CycleClose"></param>
        public void UpdateCountStatus(bool CycleClose)
        {
            // This only sets the flag. Save_Data turns it into status "C" or "O".
            this.IsClosed = CycleClose;
        }

        /// <summary>
        /// Checks to see if the stock audit count has a lock
        /// if it is locked the lock message is returned.
        /// </summary>
        /// <param name="signature"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool IsLocked(string signature, out string message)
        {
            // message is always assigned and stays empty when there is no lock.
            LockInfo lockInfo = GetLockState(signature);
            message = string.Empty;
            if (lockInfo.IsLocked)
            {
                // Placeholder {5} is the locked document number and {4} is the lock time. LockTime
                // is read with .Value whenever the lock is reported as held.
                message = string.Format("{0} '{5}' is locked for '{1}' by user '{2}' from terminal {3}." +
                    Environment.NewLine + Environment.NewLine + "The lock was placed at {4}.",
                           lockInfo.LockedDocumentTypeDisplay, lockInfo.LockReason, lockInfo.User,
                           lockInfo.Terminal, lockInfo.LockTime.Value.ToString(AppContext.ShortDateTimeFormat), lockInfo.LockedDocumentNo);
            }
            return lockInfo.IsLocked;
        }

        /// <summary>
        /// Gets item current stock in audit count item
        /// </summary>
        /// <param name="barcode">Barcode</param>
        /// <returns></returns>
        public decimal GetItemQtyInAuditCount(string barcode)
        {
            // A barcode not yet counted reads as quantity 0 instead of throwing.
            StockAuditCollection.AuditCountItemCollectionRow[] foundRows = (StockAuditCollection.AuditCountItemCollectionRow[])
                                this._auditCountItems.Select("Barcode = '" + barcode + "'");

            if (foundRows.Length == 0)
                return 0.00M;

            return foundRows[0].PhyQty;
        }
        #endregion

        #region Public properties

        public int CreatorId
        {
            get
            {
                return GetProperty("CreatorId", _creatorId, 0);
            }
            set
            {
                base.SetProperty<int>("CreatorId", ref _creatorId, value);
            }
        }

        public string CreatorName
        {
            get
            {
                return GetProperty("CreatorName", _creatorName, "");
            }
            set
            {
                base.SetProperty<string>("CreatorName", ref _creatorName, value);
            }
        }

        public DateTime CreatedOn
        {
            get
            {
                return GetProperty("CreatedOn", _createdOn, DateTime.Now);
            }
            set
            {
                base.SetProperty<DateTime>("CreatedOn", ref _createdOn, value);
            }
        }

        public int ModifierId
        {
            get
            {
                return GetProperty("ModifierId", _modifierId, 0);
            }
            set
            {
                base.SetProperty<int>("ModifierId", ref _modifierId, value);
            }
        }

        public string ModifierName
        {
            get
            {
                return GetProperty("ModifierName", _modifierName, "");
            }
            set
            {
                base.SetProperty<string>("ModifierName", ref _modifierName, value);
            }
        }

        public DateTime ModifiedOn
        {
            get
            {
                return GetProperty("ModifiedOn", _modifiedOn, DateTime.Now);
            }
            set
            {
                base.SetProperty<DateTime>("ModifiedOn", ref _modifiedOn, value);
            }
        }

        #endregion

        #region Validations

        public RowValidationResults ItemRowValidator(DataRow drow, out string reason)
        {
            // A DBNull PhyQty reaches the validator as null, and a missing sale factor as 0.
            return IsCountItemValid(DBValueToCLRConverter.ToNullableDecimal(drow["PhyQty"]),
                                    DBValueToCLRConverter.ToDecimal(drow["SaleFactor"], 0M),
                                    out reason);
        }

        private RowValidationResults IsCountItemValid(decimal? qty, decimal itemSaleFactor, out string reason)
        {
            reason = "";
            RowValidationResults valResult = RowValidationResults.OK;

            #region Sale Factor
            object acceptSFMQ = PolicySettingReader.Read("AcceptSaleFactorMultipleQty");
            if (Convert.ToBoolean(acceptSFMQ))
            {
                // With the policy on, a null quantity fails this check. null % x is null, and the
                // lifted != treats null as unequal to 0, so empty quantities are reported as
                // errors.
                if (qty % itemSaleFactor != 0)
                {
                    reason = string.Format("Quantity must be a multiple of the sale factor ('{0}') for this item.", itemSaleFactor);
                    valResult = RowValidationResults.Error;
                    return valResult;
                }
            }
            #endregion

            return valResult;
        }

        /// <summary>
        /// Adds authorization rules for type to the business object - authorization rules.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            // Rights are looked up by ModuleShortCode, so renaming that constant changes which
            // roles apply.
            IModuleRightsReader moduleRights = Unity.Instance.Resolve<IModuleRightsReader>();

            // Allow the editing of the count items' PhyQty column by the specified roles, for this business object
            List<string> allowedCreateRoles = moduleRights.GetCreateAllowedRoles(ModuleShortCode);
            List<string> allowedEditRoles = moduleRights.GetEditAllowedRoles(ModuleShortCode);

            // Roles allowed to create and roles allowed to edit may both change PhyQty. The column
            // is otherwise denied by the attribute on AuditCountItems.
            this.AuthorizationRules.AllowEditColumn("AuditCountItems", "PhyQty", allowedCreateRoles.ToArray());
            this.AuthorizationRules.AllowEditColumn("AuditCountItems", "PhyQty", allowedEditRoles.ToArray());
        }

        /// <summary>
        /// This routine adds authorization rules for this instance.
        /// Please note that you need to add these rules ONLY for instance-specific behavior
        /// (like read only document based on its state).
        /// 
        /// Same member can be added for both type as well as instance.
        /// In such cases, the instance rules will overwrite the type rules (in order to take precedance).
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {

        }

        /// <summary>
        /// This routine adds the standard authorization rules for 
        /// stock audit count module's business object level i.e. if a user
        /// is authorized to CRUD a stock audit count object in this module.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader moduleRights = Unity.Instance.Resolve<IModuleRightsReader>();

            // These are type-wide rules registered once for the class. They do not depend on any
            // instance state.
            List<string> allowedGetRoles = moduleRights.GetGetAllowedRoles(ModuleShortCode);
            List<string> allowedCreateRoles = moduleRights.GetCreateAllowedRoles(ModuleShortCode);
            List<string> allowedDeleteRoles = moduleRights.GetDeleteAllowedRoles(ModuleShortCode);

            VeldeBex.Security.AuthorizationRules.AllowGet(typeof(StockAuditCountModel), allowedGetRoles.ToArray());
            VeldeBex.Security.AuthorizationRules.AllowCreate(typeof(StockAuditCountModel), allowedCreateRoles.ToArray());

            // Whole-object edit rights are granted to the create roles.
            VeldeBex.Security.AuthorizationRules.AllowEdit(typeof(StockAuditCountModel), allowedCreateRoles.ToArray());
            VeldeBex.Security.AuthorizationRules.AllowDelete(typeof(StockAuditCountModel), allowedDeleteRoles.ToArray());
        }

        /// <summary>
        /// User can perform the 'Post' action, only if he is granted rights
        /// to execute 'Post'.
        /// </summary>
        /// <returns>true/false depending on user's rights</returns>
        public bool CanPost()
        {
            return this.AuthorizationRules.IsExecuteAllowed("Post");
        }

        #endregion

        #region CRUD Operations

        /// <summary>
        /// This routine is called at in the base data access layer when this instance of a class is in NEW mode.
        /// This routine should only set default values for the instance being populated.
        /// </summary>
        protected override void New_Data()
        {
            // The filter "1 = 2" matches no rows, so a new count starts from empty tables.
            // Get_Data then appends a blank row for Load to read defaults from.
            Get_Data(new FilterCriteria("1 = 2"));
        }

        /// <summary>
        /// This routine is called in the base data layer access when null criteria
        /// has reached this instance of the class.
        /// </summary>
        protected override void Get_Data(FilterCriteria criteria)
        {
            DataSet ds = _DAL.GetAuditCount(null, criteria, null);
            // Only an existing record must still be in the database. For a new one, the empty
            // result from New_Data is expected.
            if (!this.IsNew)
            {
                if (ds.Tables[0].Rows.Count == 0)
                    throw new BLLException("This record is no longer available.");
            }
            // Add blank row
            DataRow blankRow = ds.Tables[0].NewRow();
            ds.Tables[0].Rows.Add(blankRow);

            DataSet ds2 = _DAL.GetAuditCountItems(null, criteria, null);

            Load(ds, ds2);
        }

        /// <summary>
        /// This routine is called at in the base data access layer when the list routine is called.
        /// if you are using any of the Get_List routines in the base data access
        /// layer you could skip implementation of this routine or provide this routine for custom
        /// retrival of the list of records. This is useful when your actual recordset
        /// consists of more than a single table and you can not use standard Get_List mechanism.
        /// Please go through the Base DataAccessLayer section in the Developers' guide to
        /// understand more on what is inside the Base DataAccessLayer and how to use it in your routines.
        /// </summary>
        /// <param name="criteria"></param>
        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return _DAL.GetAuditCount(columns, criteria, sortOrder);
        }

        /// <summary>
        /// This routine is called at in the base data access layer when the instance of this business class is saved
        /// and DataAccessLayer routine needs to handle the saving data in the data objects.
        /// remember that you do not need to worry about commiting data into the objects
        /// as it is all handled by the base data access layer.
        /// </summary>
        protected override void Save_Data()
        {
            // The header is inserted with status "O" only for a new count, and the returned key
            // becomes Id.
            int ret = 0;

            DateTime bookStockDate = this.AuditJournal.BookStockDate;
            string strFilter = "StlmFor = " + VeldeBex.Utilities.CreateSQLDateString(bookStockDate, false) + " AND status = 'S'";

            // Get the data from the database
            DataSet dstdata = _DAL.GetSettlementData(null, new FilterCriteria(strFilter), null);
            if (dstdata.Tables[0].Rows.Count > 0)
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString("AuditCount_DateSettledCycleCountNotPossible"), bookStockDate.ToString(AppContext.ShortDateFormat)));

            if (this.IsNew)
            {
                ret = _DAL.SaveAuditCount(this.Id, this.CountDate, this.AuditJournal.AuditJournalId, this.StockPoint.StockPointId, this.Remarks, "O",
                                            this.CreatedOn, this.CreatorId, this.ModifierId, this.ModifiedOn, this._timestamp);

                this.Id = ret;
            }

            // Items and the open or closed status are written only when the object is not new at
            // this point.
            if (!this.IsNew)
            {
                _DAL.SaveAuditCountItems(this.Id, this._auditCountItems);

                if (this.IsClosed)
                    UpdateStatus("C");
                else
                    UpdateStatus("O");
            }
        }

        /// <summary>
        /// Abstract Method Must 
        /// Populate the library should there be a need to lock the Document   
        /// </summary>
        protected override void Get_LockDetail(out LockedDocumentTypes documentType, out string documentNo, out string lockSignature, out LockReason lockReason, out string lockMessage)
        {
            string sFinalDocNo = string.Empty;

            documentType = LockedDocumentTypes.StockAuditCount;

            // Example: count 12345 in journal 678 gives "Cycle 12345 JRN 678", which is 19
            // characters.
            sFinalDocNo = "Cycle " + this.Id + " JRN "+ this.AuditJournal.AuditJournalId;

            // The document number is cut to its first 25 characters. The journal id is the part
            // that gets lost first.
            if (sFinalDocNo.Length > 25)
                sFinalDocNo = sFinalDocNo.Substring(0, 25);

            documentNo = sFinalDocNo;
            // The enum name and the count id make the signature, for example "StockAuditCount_42".
            // It is not truncated.
            lockSignature = documentType + "_" + Id;

            lockReason = LockReason.UpdateInProgress;
            lockMessage = "";
        }

        private void Load(DataSet dstAuditCount, DataSet dstAuditCountItems)
        {
            int _stockPointId = 0;
            string stockPointName = string.Empty;

            DateTime Today = AppContext.CurrentDate;
            // The caller must supply at least one header row; Get_Data always appends one, so this
            // never indexes an empty table.
            DataRow drAudit = dstAuditCount.Tables[0].Rows[0];
            this._auditCountId = DBValueToCLRConverter.ToInt(drAudit["AuditCountId"], 0);
            this._countDate = DBValueToCLRConverter.ToDateTime(drAudit["CountDate"], Today);
            if (this.IsNew)
            {
                this._isClosed = false;
                this._closedOn = null;
                this._status = "Open";
            }
            else
            {
                // Any stored status other than "O", including an empty or missing one, loads as
                // closed.
                this._isClosed = (DBValueToCLRConverter.ToString(drAudit["Status"], "") != "O") ? true : false;
                this._closedOn = DBValueToCLRConverter.ToNullableDateTime(drAudit["ClosedOn"]);
                this._status = DBValueToCLRConverter.ToString(drAudit["StatusDisplay"], "");
            }

            this._remarks = DBValueToCLRConverter.ToString(drAudit["Remarks"], "");
            this._closedBy = AppUserInfo.Get(DBValueToCLRConverter.ToInt(drAudit["ClosedById"], 0));
            this._auditJournal = AuditJournalInfo.Get(DBValueToCLRConverter.ToInt(drAudit["AuditJournalId"], 0));
            _stockPointId = DBValueToCLRConverter.ToInt(drAudit["StockPointId"], 0);
            _stockPoint = StockPointInfo.Get(_stockPointId);
            this._timestamp = DBValueToCLRConverter.ToInt64(drAudit["DataVersion"], 0);

            // Item rows are rebuilt from the database result into the typed table this object
            // keeps for its whole lifetime.
            Utilities.BuildTypedDataTable(this._auditCountItems, dstAuditCountItems.Tables[0], false);
            this._maxAuditCountItemId = DBValueToCLRConverter.ToInt(this._auditCountItems.Compute("MAX(AuditCountItemId)", ""), 0);

            if (!this.IsNew)
            {
                this._creatorId = DBValueToCLRConverter.ToInt(drAudit["CreatedById"], 0);
                this._creatorName = DBValueToCLRConverter.ToString(drAudit["CreatedBy"], "");
                this._createdOn = DBValueToCLRConverter.ToDateTime(drAudit["CreatedOn"], Today);
            }

            // Once the journal is no longer "A", the whole loaded count becomes read-only for this
            // instance.
            if (!this.IsNew)
            {
                if (this.AuditJournal.Status != "A")
                    base.AuthorizationRules.InstanceMarkReadOnly(String.Format(AppContext.ResourceManager.GetString("AuditCount_DocumentClosed")));
            }

        }

        protected override void Delete_Data(FilterCriteria criteria)
        {
            // Delete reloads the record first, so that Id and AuditJournal are filled before the
            // lock and status checks below use them.
            this.Get_Data(criteria);

            // To delete a record this should not be locked, check if it has any lock.
            string lockSignature = LockedDocumentTypes.StockAuditCount + "_" + this.Id;
            string msg = string.Empty;
            bool locked = IsLocked(lockSignature, out msg);
            if (locked)
                throw new BLLException(msg);

            // Deleting is allowed only while the journal is "A", the same state Load requires for
            // editing.
            if (this.AuditJournal.Status != "A")
                throw new BLLException("Cycle count can not be deleted if the journal is not 'Active'");

            _DAL.DeleteAuditCount(this.Id);
        }

        #endregion
    }
}
