/*
 * Holds a working set of items and their non-extinct price rows in two in-memory tables, lets
 * users mark which prices apply in billing, and saves those flags. LoadItem checks an ItemInfo,
 * adds a header row for it, pulls its prices through the data access, then fills the item's
 * AvailablePrices summary. The summary is the RSP values of applicable prices, newest first,
 * separated by commas. The bulk and per-item setters and the last-N rule all write Applicable and
 * then rebuild the summaries. A ColumnChanged handler also rebuilds the summary on each Applicable
 * change. Save_Data passes the price table to the data access, refreshes DataVersion values, and
 * then empties both tables.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using System.Data;
using VeldeBex.Types;
using Microsoft.Practices.Unity;
using NPOS.Types.ItemPriceMgmt;
using NPOS.Types.ItemMaster;
using NPOS.Types.ItemPriceMgmt.ItemMainCollections;
using NPOS.Types.ItemPriceMgmt.ItemPriceCollection;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.ItemPriceMgmt.Business
{
    /// <summary>
    /// Business rules - phase 1 - Item price management
    /// </summary>
    [PessimisticEdit]
    public class ItemPriceMgmtModel : RootBusinessObjectBase,IItemPriceMgmtModel
    {
        #region Variable declarations
        /// <summary>
        /// One row per loaded item; its AvailablePrices column is derived from the matching rows in
        /// _itemprices and is rewritten whenever their Applicable flags change.
        /// </summary>
        private ItemMainDataTable _items;
        /// <summary>
        /// Price rows for every loaded item, linked to _items by ItemId; Applicable is the column
        /// users edit and the one Save_Data writes back.
        /// </summary>
        private ItemPricesDataTable _itemprices;
        private Int32 _modifierId;
        private String _modifierName;
        private DateTime _modifiedOn;
        /// <summary>
        /// Key used to read the roles that hold get rights for this module; those roles drive every
        /// authorization rule below.
        /// </summary>
        private const string ModuleShortCode = "ItemPriceManagement";
        private IItemPriceMgmtDataAccess _DAL;
        #endregion

        #region Constructor
         /// <summary>
        /// Initialize all variables
        /// </summary>
        protected override void Initialize()
        {
            // Creates the data access and both tables; the tables must exist before the round-off
            // rules are attached to their columns.
            _DAL = Unity.Instance.Resolve<IItemPriceMgmtDataAccess>();
            _items = new ItemMainDataTable();
            _itemprices = new ItemPricesDataTable();

            // RSP and MRP values get automatic rounding to two decimal places.
            AddAutoRoundOffToColumn(_itemprices.RSPColumn, 2);
            AddAutoRoundOffToColumn(_itemprices.MRPColumn, 2);
        }

        /// <summary>
        /// Real code only inside constructor,no business logic 
        /// </summary>
        public ItemPriceMgmtModel()
        {
            // _itemprices must already be non-null when the handler below is attached.
            OnLoaded(new EventArgs());
            // From here on, every assignment to Applicable, including those made by the bulk
            // setters, triggers _itemprices_ColumnChanged.
            _itemprices.ColumnChanged += new DataColumnChangeEventHandler(_itemprices_ColumnChanged);
        }

        #endregion

        /// <summary>
        /// Fetch all items into itemid datatable
        /// </summary>
        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.InheritTypeAuthorizationRules)]
        public ItemMainDataTable Items
        {
            get { return GetProperty<ItemMainDataTable>("Items", _items); }
        }

        /// <summary>
        /// Holds the item prices
        /// </summary>
        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.InheritTypeAuthorizationRules)]
        public ItemPricesDataTable ItemPrices
        {
            get { return GetProperty<ItemPricesDataTable>("ItemPrices", _itemprices); }
        }
        
        /// <summary>
        /// Loads a new item into the itemid datatable
        /// </summary>
        /// <param name="item"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public Int32 LoadItem(ItemInfo item, out string message)
        {
            // Stays empty on success and when the item is already loaded, so a 0 return with an
            // empty message means "already loaded".
            message = string.Empty;

            // No Data Found
            if (!item.HasValue)
            {
                // An item with no value is rejected with the invalid-barcode message and returns
                // 0.
                message = AppContext.ResourceManager.GetString("ItemPrice_InvaildBarcode");
                return 0;
            }

            // the item has no price chart
            if ((item.ItemPrices != null) && item.ItemPrices.Rows.Count == 0)
            {
                // A non-null but empty price table is rejected; a null ItemPrices does not hit
                // this check and the item is still loaded.
                message = AppContext.ResourceManager.GetString("ItemPrice_NoPriceChart");
                return 0;
            }

            // check if the new item has already been loaded in the Items
            // collection, if so there is nothing to do.
            if (_items.Rows.Count > 0)
            {                
                // A duplicate ItemId returns 0 silently, so loading the same barcode twice adds no
                // second row or price set.
                if (_items.Select("ItemId ='" + item.ItemId + "'").Length > 0)
                    return 0;
            }

            using (BusinessCodeContext)
            {
                // Create a new row and update all Items info returned.
                ItemMainRow row = (ItemMainRow)_items.NewRow();
                row.ItemId = item.ItemId;
                row.Barcode = item.Barcode;
                row.ItemName = item.Name;
                // POSAction is taken from the item's multi-price display action.
                row.POSAction = item.MultiPriceActionInPOSDisplay;

                row.Division = item.Division;
                row.Section = item.Section;
                row.Department = item.Department;
                row.Article = item.Article;
                row.Cat1 = item.Cat1;
                row.Cat2 = item.Cat2;
                row.Cat3 = item.Cat3;
                row.Cat4 = item.Cat4;
                row.Cat5 = item.Cat5;
                row.Cat6 = item.Cat6;

                _items.Rows.Add(row);
             }

            // load the price prices 
            LoadPriceList(item.ItemId);
            // Prices are loaded first because the summary is built from them, and UpdateItemPrices
            // needs the item row added just above.
            UpdateItemPrices(item.ItemId);

            return 1;
        }

        /// <summary>
        /// Removes an item from the item list.
        /// </summary>
        public void RemoveItem(string itemId)
        {
            // Throws on a null or empty id, and on an id that is not loaded, before anything is
            // removed.
            Guard.ArgumentNotNullOrEmptyString(itemId, "ItemId");
            ItemMainRow row = _items.FindByItemId(itemId);
            Guard.ArgumentNotNull(row, "Item");
         
            // Since this is business code, don't run it through BO authorization rules
            using (BusinessCodeContext)
            {
                // The item row leaves the table, and its price rows are then marked deleted so no
                // orphan prices remain for the item.
                _items.Rows.Remove(row);
                RemoveItemFromPriceList(itemId);
            }
        }

        
        
        /// <summary>
        /// Sets Applicable to 1 on every loaded price row (each write fires the ColumnChanged
        /// handler), then recomputes each item's summary from the committed values.
        /// </summary>
        public void ApplyAllPricesForBillingInLoadedPriceLists()
        {
            using (BypassAuthorizationChecks)
            {
                foreach (DataRow itemPriceRow in _itemprices.Rows)
                {
                    itemPriceRow["Applicable"] = 1;
                }
                foreach (ItemMainRow itemMainRow in _items.Rows)
                {
                   UpdateItemPrices(itemMainRow.ItemId);
                 }
            }
        }

        /// <summary>
        /// Mirror of the apply-all method: every flag becomes 0, so each item's AvailablePrices
        /// ends as an empty string.
        /// </summary>
        public void RemoveAllPricesForBillingFromLoadedPriceLists()
        {
            using (BypassAuthorizationChecks)
            {
                foreach (DataRow itemPriceRow in _itemprices.Rows)
                {
                    itemPriceRow["Applicable"] = 0;
                }
                foreach (ItemMainRow itemMainRow in _items.Rows)
                {
                    UpdateItemPrices(itemMainRow.ItemId);
                }
            }
        }

        /// <summary>
        /// Same as the apply-all method but limited to one item's price rows; throws on a null or
        /// empty id.
        /// </summary>
        public void ApplyAllPricesForBillingForItem(string itemid)
        {
            Guard.ArgumentNotNullOrEmptyString(itemid, "ItemId");

            using (BypassAuthorizationChecks)
            {
                foreach (DataRow itemPriceRow in _itemprices.Select("Itemid='" + itemid + "'"))
                    itemPriceRow["Applicable"] = 1;
                UpdateItemPrices(itemid);
            }
        }

        /// <summary>
        /// Clears the flags of one item's prices; that item's summary becomes an empty string.
        /// </summary>
        public void RemoveAllPricesForBillingForItem(string itemid)
        {
            Guard.ArgumentNotNullOrEmptyString(itemid, "ItemId");

            using (BypassAuthorizationChecks)
            {
                foreach (DataRow itemPriceRow in _itemprices.Select("Itemid='" + itemid + "'"))
                    itemPriceRow["Applicable"] = 0;
                UpdateItemPrices(itemid);
            }
        }

        /// <summary>
        /// lastN- denotes how many prices of each item should be applicable in billing
        /// null or negative- no change
        /// 0- no prices(unexpired)
        /// N- lastN prices (unexpired)
        /// </summary>
        /// <param name="lastN"></param>
        public void ApplyLastNPriceForBillingInLoadedPriceLists(int? lastN)
        {
            // A null lastN prints as an empty string, so null and negative values both leave every
            // flag unchanged.
            if (lastN.ToString() == "" || lastN<0) return;

            string lastItem = "";
            int currentApplicablePricesForItem = 0;

            // Sorting by ItemId, then newest EffectiveDate first, keeps each item's prices
            // together with the most recent at the top; Applicable is not a sort key, so writing
            // it does not reorder the view.
            DataView unfilteredData = new DataView(ItemPrices, "", "ItemId, EffectiveDate DESC", DataViewRowState.CurrentRows);


            // With no price rows loaded there is nothing to change.
            if (unfilteredData.Count < 1) return;

            using (BypassAuthorizationChecks)
            {
                currentApplicablePricesForItem = 0;
                // First pass clears every flag, so prices beyond the first N of each item end up
                // 0.
                foreach (DataRowView row in unfilteredData)
                {
                    row["Applicable"] = 0;
                }
                foreach (DataRowView row in unfilteredData)
                {
                    // Resets the counter when a new item starts. Example, lastN = 2, item with
                    // three prices: the two newest get 1 and the oldest stays 0. With lastN = 0,
                    // all flags stay 0.
                    if (lastItem != DBValueToCLRConverter.ToString(row["ItemId"], ""))
                    {
                        lastItem = (string)row["ItemId"];
                        currentApplicablePricesForItem = 0;
                    }

                    if (currentApplicablePricesForItem < lastN) 
                    {
                        row["Applicable"] = 1;
                        currentApplicablePricesForItem++;
                    }
                    else
                    {
                        continue;
                    }

                }
                // Rebuilds every item's summary once the flags are final.
                foreach (ItemMainRow itemMainRow in _items.Rows)
                {
                    UpdateItemPrices(itemMainRow.ItemId);
                }
            }
 
        }

        #region Biz Props

        /// <summary>
        /// Modifier's sales person Id
        /// </summary>
        public int ModifierId
        {
            get { return GetProperty<Int32>("ModifierId", _modifierId); }
            // The modifier id set here is what Save_Data sends as the last modifier of each price
            // row.
            set { SetProperty("ModifierId", ref _modifierId, value); }
        }

        /// <summary>
        /// Modifier's sales person name
        /// </summary>
        public string ModifierName
        {
            get { return GetProperty<String>("ModifierName", _modifierName, ""); }
            set { SetProperty("ModifierName", ref _modifierName, value); }
        }

        /// <summary>
        /// Modified Date
        /// </summary>
        public DateTime ModifiedOn
        {
            get { return GetProperty<DateTime>("ModifiedOn", _modifiedOn, AppContext.CurrentDate); }
            set { SetProperty("ModifiedOn", ref _modifiedOn, value); }
        }

        #endregion

        #region Authorization

        /// <summary>
        /// This function determines authorization for property methods.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            // Get the security module
            IModuleRightsReader pSecurityModule = Unity.Instance.Resolve<IModuleRightsReader>();
            // The same get-rights role list is reused below to allow adding price rows and editing
            // the Applicable column.
            List<String> pAllowGetRoles = pSecurityModule.GetGetAllowedRoles(ModuleShortCode);

            // Individual column authorization for the collection.
            AuthorizationRules.AllowAddToCollection("ItemPrices", pAllowGetRoles.ToArray());
            // Applicable is the only ItemPrices column given an edit rule here.
            AuthorizationRules.AllowEditColumn("ItemPrices","Applicable", pAllowGetRoles.ToArray());
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {
            // No extra rules per instance; only the type-level rules apply.
            return;
        }

        /// <summary>
        ///  This function determines authorization for Object methods.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            // Get the security module
            IModuleRightsReader pSecurityModule = Unity.Instance.Resolve<IModuleRightsReader>();
            List<String> pAllowGetRoles = pSecurityModule.GetGetAllowedRoles(ModuleShortCode);

            // Set object authorization.
            AuthorizationRules.AllowGet(typeof(ItemPriceMgmtModel), pAllowGetRoles.ToArray());
            // The roles with get rights for the module receive both get and edit rights on the
            // whole object.
            AuthorizationRules.AllowEdit(typeof(ItemPriceMgmtModel), pAllowGetRoles.ToArray());
        }
        #endregion

        #region Data Usage
        /// <summary>
        /// Saves with authorization checks bypassed. Afterwards RefreshDataVersionForItemPrices
        /// empties both tables, so items must be loaded again after every save.
        /// </summary>
        protected override void Save_Data()
        {
            // skip all business rules
            using (BypassAuthorizationChecks)
            {
                _DAL.Save(_itemprices, ModifierId, ModifiedOn);
            }

            // update the DataVersion column in the item prices
            RefreshDataVersionForItemPrices();
        }

        /// <summary>
        /// Gets the lock details
        /// </summary>
        /// <param name="documentType"></param>
        /// <param name="documentNo"></param>
        /// <param name="lockSignature"></param>
        /// <param name="lockReason"></param>
        /// <param name="lockMessage"></param>
        protected override void Get_LockDetail(out LockedDocumentTypes documentType, out String documentNo, out String lockSignature,
                                              out LockReason lockReason, out String lockMessage)
        {
            // Every instance reports the same document type, number "NA" and signature, so locks
            // are not told apart by item.
            documentType = LockedDocumentTypes.ItemPriceManagement;
            documentNo = "NA";
            lockSignature = LockedDocumentTypes.ItemPriceManagement.ToString();
            lockReason = LockReason.Other;
            lockMessage = "";
        }

        #endregion
        #region Private functions
        private void LoadPriceList(string itemId)
        {

            // Fetches only non-extinct prices of the item; quotes in the id are doubled before it
            // goes into the filter.
            DataSet pPriceset = _DAL.GetItemPrices(new ColumnList("Applicable", "ItemId", "ItemName", "ItemPriceId", "EffectiveDate", "RSP", "MRP", "DataVersion"),
                    new FilterCriteria("ItemId='" + EscapeQuotes(itemId) + "' AND IsExtinct = 0 " ),
                    null);

            // Since this is business code, don't run it through BO authorization rules
            using (BusinessCodeContext)
            {
                // Copies each fetched row field by field into a new typed row of _itemprices.
                foreach (DataRow item in pPriceset.Tables[0].Rows)
                {
                    ItemPrice newItemPrice = _itemprices.NewItemPrice();

                    //setting the values
                    newItemPrice[_itemprices.ApplicableColumn] = item["Applicable"];
                    newItemPrice[_itemprices.ItemIdColumn] = item["ItemId"];
                    newItemPrice[_itemprices.ItemPriceIdColumn] = item["ItemPriceId"];
                    newItemPrice[_itemprices.EffectiveDateColumn] = item["EffectiveDate"];
                    newItemPrice[_itemprices.RSPColumn] = item["RSP"];
                    newItemPrice[_itemprices.MRPColumn] = item["MRP"];
                    newItemPrice[_itemprices.DataVersionColumn] = item["DataVersion"];
                    _itemprices.Rows.Add(newItemPrice);
                }
            }
        }

        private static string EscapeQuotes(string value)
        {
            // Doubles single quotes for filter text, e.g. A'B becomes A''B; null passes through as
            // null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds the summary from the item's applicable rows, newest first: each RSP plus ", ",
        /// then the trailing separator is cut.
        /// </summary>
        private string GetAvailablePrices(string itemId)
        {
            string availprices = "";

            DataRow[] drArr = _itemprices.Select("ItemId='" + itemId + "' and Applicable = 1", "EffectiveDate desc");

            foreach (DataRow row in drArr)
                availprices += DBValueToCLRConverter.ToString(row[_itemprices.RSPColumn], "") + ", ";
                        // Any non-empty result ends with ", ", so the last two characters are
                        // dropped; with no applicable rows the string stays empty.
                        if (availprices.Length > 1)
                availprices = availprices.Substring(0, availprices.Length -2);
            else availprices = "";
            return availprices;
        }

        private void UpdateItemPrices(string ItemId)
        {
            DataRow[] dItem = _items.Select("ItemId='" + ItemId + "'");
            // Prices for an item that is not in _items have no summary to update.
            if (dItem.Length == 0) return;

            using (BypassAuthorizationChecks)
            {
                // Only the first matching item row is updated; duplicate ItemIds are kept out by
                // LoadItem.
                dItem[0][_items.AvailablePricesColumn] = GetAvailablePrices(ItemId);
            }

        }

        /// <summary>
        /// Marks every price row of the item as deleted through DataRow.Delete.
        /// </summary>
        private void RemoveItemFromPriceList(string itemId)
        {
            // Remove all price lists for the item id
            DataRow[] rows = _itemprices.Select("ItemId='" + itemId + "'");

            // Since this is business code, don't run it through BO authorization rules
            using (BusinessCodeContext)
            {
                foreach (DataRow row in rows)
                {
                    row.Delete();
                }
            }
        }

        /// <summary>
        /// For each loaded item, re-reads ItemPriceId and DataVersion (this filter does not exclude
        /// extinct rows) and copies DataVersion onto matching in-memory rows. It then clears both
        /// tables.
        /// </summary>
        private void RefreshDataVersionForItemPrices()
        {
            foreach (ItemMainRow itemRow in _items.Rows)
            {
                string itemId = DBValueToCLRConverter.ToString(itemRow.ItemId,"");
                DataSet pPriceset = _DAL.GetItemPrices(new ColumnList("ItemPriceId","DataVersion"),
                        new FilterCriteria("ItemId='" + EscapeQuotes(itemId) + "'"),
                        null);

                // updating the object directly with values fetched from the db
                using (BypassAuthorizationChecks)
                {
                    foreach(DataRow priceRow in pPriceset.Tables[0].Rows)
                    {
                        ItemPrice itemPrice =_itemprices.FindByItemPriceId(DBValueToCLRConverter.ToString(priceRow["ItemPriceId"],""));
                        // Fetched prices that are not held in memory are skipped.
                        if(itemPrice ==null) continue;
                        itemPrice.DataVersion = (byte[])priceRow["DataVersion"];
                    }
                }
            }

            // Runs after every item is processed; from here both tables are empty.
            using(BusinessCodeContext)
            {
                _itemprices.Clear();
                _items.Clear();
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the changed item's summary when Applicable changes; the column name is compared
        /// in upper case, so any letter case matches.
        /// </summary>
        private void _itemprices_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ColumnName.ToUpper() == "APPLICABLE")
            {
                string itemId = DBValueToCLRConverter.ToString(e.Row[_itemprices.ItemIdColumn],"");
                DataRow[] dItem = _items.Select("ItemId='" + itemId + "'");
                if (dItem.Length == 0) return;
      
                string availprices="";
                // All price rows, newest first; the loop keeps only the changed row's item.
                DataRow[] drs = _itemprices.Select("", "EffectiveDate desc");
                using (BypassAuthorizationChecks)
                {
                    foreach (DataRow row in drs)
                    {
                        if ((DBValueToCLRConverter.ToString(row[_itemprices.ItemIdColumn], "") != itemId)) continue;
                        // Other rows use their stored flag; the changed row uses e.ProposedValue.
                        // Example: newer price applicable, older set to 1 gives newer RSP, then
                        // older RSP.
                        if ((row[_itemprices.ItemPriceIdColumn] != e.Row[_itemprices.ItemPriceIdColumn]))
                        {
                            if (DBValueToCLRConverter.ToInt(row[_itemprices.ApplicableColumn], 0) == 1)
                                availprices += DBValueToCLRConverter.ToDecimal(row[_itemprices.RSPColumn], 0.0M) + ", ";
                        }
                        else
                        {
                            // The proposed value is converted to an int, so only an exact 1 adds
                            // the changed row's RSP.
                            if ((Convert.ToInt32(e.ProposedValue)) == 1)
                                availprices += DBValueToCLRConverter.ToDecimal(row[_itemprices.RSPColumn], 0.0M) + ", ";
                        }
                    }
                    // Same trimming as GetAvailablePrices: drop the final ", " or leave an empty
                    // string.
                    if (availprices.Length > 1)
                        availprices = availprices.Substring(0, availprices.Length -2);
                    else availprices = "";
                    dItem[0][_items.AvailablePricesColumn] = availprices;
                }
            }
        }
    }
}
