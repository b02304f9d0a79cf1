/*
 * Keeps an in-memory table of chosen items with an entry quantity and rate, filled either from a
 * filtered item search or one barcode at a time. The constructor fetches a table structure shaped
 * by the qty, rate and selection flags, keys it on ItemId and then grants column edit rights, so
 * every later load merges into that fixed schema. Search loads replace the whole table, while
 * barcode loads either add a row or raise the quantity of a row already present. Callers read and
 * edit the table through SelectedItems, whose columns default to editable.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Types.Lookup;

using IXLEDEX.SharedBusiness.DataAccess.SQL;
using System.Data;
using Microsoft.Practices.Unity;

namespace IXLEDEX.SharedBusiness.Business
{
    /// <summary>
    /// Used in cases like Opening Stock where user is selecting some items from list and the enter
    /// qty details.
    /// </summary>
    public class ItemSelectionModel : BusinessObjectBase
    {
        private SharedDataAccess _DAL;
        private DataTable _selectedItems;
        /// <summary>
        /// Derived in the constructor: false only when both qtyRequired and allowQtyAccess are
        /// true, and passed to the structure query.
        /// </summary>
        private bool _selectionRequired;
        private bool _qtyRequired;
        private bool _rateRequired;
        private bool _allowQtyAccess;
        private bool _allowRateAccess;
        private string _populationError = string.Empty;

        #region Constructor

        /// <summary>
        /// The structure must be loaded before AddMemberAuthorizationRulesForInstance runs, because
        /// those rules check which columns the structure contains.
        /// </summary>
        public ItemSelectionModel(bool qtyRequired, bool rateRequired, bool allowQtyAccess, bool allowRateAccess)
        {
            _qtyRequired = qtyRequired;
            _rateRequired = rateRequired;
            _allowQtyAccess = allowQtyAccess;
            _allowRateAccess = allowRateAccess;
            // Example: qtyRequired true with allowQtyAccess false gives true, and qtyRequired
            // false gives true whatever the access flag is.
            if (_qtyRequired)
                if (_allowQtyAccess)
                    _selectionRequired = false;
                else
                    _selectionRequired = true;
            else
                _selectionRequired = true;

            // Only the first table of the returned set is kept, and its columns become the schema
            // that both LoadItems overloads merge into.
            _selectedItems = _DAL.GetItemStructure(_qtyRequired, _rateRequired, _selectionRequired).Tables[0];
            // With ItemId as primary key, DataTable.Merge updates a row whose ItemId is already
            // present instead of appending a second copy.
            Utilities.SetPrimaryKey(_selectedItems, "ItemId");

            //instance-level authorization rules
            AddMemberAuthorizationRulesForInstance();

        }
       
        #endregion

        #region Object Initialization

        /// <summary>
        /// Initializes the member variables encapsulated by this type.
        /// </summary>
        protected override void Initialize()
        {
            _DAL = new SharedDataAccess();
            _selectedItems = new DataTable();
        }

        #endregion

        #region Properties

        [DefaultColumnAuthorizationMode(VeldeBex.CollectionColumnAuthorizationMode.ColumnEditable)]
        public DataTable SelectedItems
        {
            get { return GetProperty<DataTable>("SelectedItems", _selectedItems, null); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the current contents with the result of a filtered item search, passing every
        /// argument straight to the data layer.
        /// </summary>
        public void LoadItems(
            string divisionId, 
            string sectionId,
            string departmentId,
            string articleId,
            string cat1,
            string cat2,
            string cat3,
            string cat4,
            string cat5,
            string cat6,
            string cat7,
            string cat8,
            int isExactSearch,
            decimal? MRPRangeFrom,
            decimal? MRPRangeTo,
            decimal? RSPRangeFrom, 
            decimal? RSPRangeTo, 
            string documentType, 
            int? documentId,
            int isPopulateQTYFromSelectedDocument,
            string barcode, 
            int? isInventoryItem,
            string negativeStockMethod,
            string unitOfMeasurement, 
            string taxName, 
            int isNonTaxable)
        {

            DataTable dt = _DAL.GetItems(divisionId,sectionId,departmentId, articleId, cat1, cat2, cat3, cat4, cat5,
                cat6, cat7, cat8, isExactSearch, MRPRangeFrom, MRPRangeTo, RSPRangeFrom, RSPRangeTo, 
                documentType, documentId, isPopulateQTYFromSelectedDocument, barcode, isInventoryItem, 
                negativeStockMethod, unitOfMeasurement, taxName, isNonTaxable).Tables[0];

            if (dt.Columns.Contains("Selected"))
                dt.Columns["Selected"].SetOrdinal(0);

            // Clearing first means rows from an earlier search do not survive, so this overload
            // replaces the selection rather than adding to it.
            ClearItems();

            using (BusinessCodeContext)
            {
                // MissingSchemaAction.Ignore drops any fetched column the structure lacks, and
                // preserveChanges false lets incoming values overwrite rows with the same ItemId.
                _selectedItems.Merge(dt, false, MissingSchemaAction.Ignore);
            }
        }
        
        /// <summary>
        /// Adds one item with the default quantity and rate; the error text is discarded, so
        /// callers only see 1 for success or 0 for failure.
        /// </summary>
        public int LoadItems(string barcode)
        {
            string errorReason = string.Empty;
            return LoadItems(barcode, null, null, out errorReason);
        }

        /// <summary>
        /// Returns 1 when the item is found and added or updated, and 0 with errorReason set to
        /// "Invalid barcode" when the input is null, empty or matches nothing.
        /// </summary>
        public int LoadItems(string barcode, decimal? qty, decimal? rate, out string errorReason)
        {
            #region Validation

            DataTable dt = null;
            errorReason = string.Empty;
            if (string.IsNullOrEmpty(barcode))
            {
                errorReason = "Invalid barcode";
                return 0;
            }

            #endregion

            // Single quotes are doubled so the value can sit inside the quoted literals of both
            // the SQL filter and the DataTable.Select expression.
            string filterBarcode = barcode.Replace("'", "''");

            // The aliases (Selected, EntryRate from LRP, EntryQty) give the fetched row the same
            // column names as the selection structure, so the merge can fill them.
            ColumnList columns = new ColumnList("0 as Selected", "ItemId", "Barcode", "ItemName", "Division" 
                 , "Section", "Department" , "ArticleId", "MRP", "RSP", "LRP as EntryRate",
                "SaleFactor", "0.000 as EntryQty", "VatDesc", "IsInventoryItem", "Desc1", "Desc2", "Desc3",
                "Desc4", "Desc5", "Desc6", "Num1", "Num2",
                "Num3", "DivisionAlias", "SectionAlias", "DepartmentAlias");

            // The same text is matched against both Barcode and ItemId, so either one identifies
            // the item.
            DataSet ds = _DAL.GetItems(columns, new FilterCriteria("Barcode = '" + filterBarcode + "' or ItemId = '" + filterBarcode + "'"), null);
            dt = ds.Tables[0];

            #region Validation

            if (dt.Rows.Count == 0)
            {
                errorReason = "Invalid barcode";
                return 0;
            }

            #endregion

            // A missing qty defaults to the item's SaleFactor, or 0 when that is null; a missing
            // rate defaults to 0.
            qty = !qty.HasValue ? VeldeBex.DBValueToCLRConverter.ToDecimal(dt.Rows[0]["SaleFactor"], 0) : qty;
            rate = rate != null ? rate : 0;

            // Looks for an item already in the selection using the same barcode-or-id test.
            DataRow[] rows = _selectedItems.Select("Barcode = '" + filterBarcode + "' or ItemId = '" + filterBarcode + "'");
            if (rows.Length != 0)
            {
                using (BypassAuthorizationChecks)
                {
                    // Quantities accumulate: adding an item with SaleFactor 1 twice leaves
                    // EntryQty at 2, while the rate is simply overwritten with the latest value.
                    if (_qtyRequired)
                        rows[0]["EntryQty"] = VeldeBex.DBValueToCLRConverter.ToDecimal(rows[0]["EntryQty"], 0) + qty.Value;
                    if (_rateRequired)
                        rows[0]["EntryRate"] = rate;

                }
            }
            else
            {
                // Only the first fetched row is given the entry values, though every fetched row
                // is merged.
                if (_qtyRequired)
                    dt.Rows[0]["EntryQty"] = qty;
                if (_rateRequired)
                    dt.Rows[0]["EntryRate"] = rate;

                using (BusinessCodeContext)
                {
                    _selectedItems.Merge(dt, false, MissingSchemaAction.Ignore);
                }
            }

            return 1;
        }

        /// <summary>
        /// Empties the table through the SelectedItems property within the BusinessCodeContext
        /// scope.
        /// </summary>
        public void ClearItems()
        {
            using (BusinessCodeContext)
            {
                SelectedItems.Clear();
            }
        }

        /// <summary>
        /// DataRow.Delete removes a row still in the Added state at once and only marks other rows
        /// as Deleted.
        /// </summary>
        public void ClearItem(DataRow dRow)
        {
            using (BusinessCodeContext)
            {
                dRow.Delete();
            }
        }

        /// <summary>
        /// Rejects a null or empty barcode before asking the data layer for the sale factor.
        /// </summary>
        public decimal GetItemSaleFactor(string barcode)
        {
            Guard.ArgumentNotNullOrEmptyString(barcode, "barcode");
            return _DAL.GetItemSaleFactor(barcode);
        }

        #endregion

        #region Base Class Overridden Functions

        protected override void AddMemberAuthorizationRulesForType()
        {

        }

        /// <summary>
        /// Grants every role known to the module rights reader edit rights on the Selected and
        /// EntryQty columns, but only where the loaded structure has them.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
            //Get the resolver
            IModuleRightsReader moduleRightReader = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();
            //Get all the roles and prepare the list of role types
            List<string> lRoles = moduleRightReader.GetAllRoles();

            if (_selectedItems.Columns.Contains("Selected"))
                AuthorizationRules.AllowEditColumn("SelectedItems", "Selected", lRoles.ToArray());

            if (_selectedItems.Columns.Contains("EntryQty"))
                AuthorizationRules.AllowEditColumn("SelectedItems", "EntryQty", lRoles.ToArray());
        }

        #endregion

        #region Static Functions

        /// <summary>
        /// Grants every role returned by the module rights reader permission to read
        /// ItemSelectionModel objects.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            //Get the resolver
            IModuleRightsReader moduleRightReader = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();

            //Get all the roles and prepare the list of role types
            List<string> lRoles = moduleRightReader.GetAllRoles();

            VeldeBex.Security.AuthorizationRules.AllowGet(typeof(ItemSelectionModel), lRoles.ToArray());
        }

        #endregion
    }
}
