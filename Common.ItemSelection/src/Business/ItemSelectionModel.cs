/*
 * Holds the user's current item selection as a DataTable keyed by ItemId and fills it from the
 * item-selection data layer. Rows come from a full filtered search or from a single barcode or
 * item id. The constructor's flags decide which columns the table has. Those columns in turn
 * decide which edit rights are granted. Rows are changed inside BusinessCodeContext or
 * BypassAuthorizationChecks scopes, and reads of the table go through GetProperty.
 */
using VeldeBex.Types;
using System.Data;
using VeldeBex.Core;
using VeldeBex;
using Microsoft.Practices.Unity;
using VeldeBex.Security;
using System.Collections.Generic;
using Common.Types.ItemSelection;

namespace Common.ItemSelection.Business
{
    public class ItemSelectionModel : BusinessObjectBase, IItemSelectionModel
    {
        #region Private Members
        private IItemSelectionDataAccess _DAL;
        /// <summary>
        /// Working selection. Its columns come from GetItemStructure and its primary key is ItemId,
        /// so merges update matching rows instead of adding duplicates.
        /// </summary>
        private DataTable _selectedItems;
        /// <summary>
        /// True when the table needs a Selected column. It is false only when quantity is both
        /// required and editable.
        /// </summary>
        private bool _selectionRequired;
        private bool _qtyRequired;
        private bool _rateRequired;
        private bool _allowQtyAccess;
        private bool _allowRateAccess;
        private string _populationError = string.Empty;

        public ItemSelectionModel(bool qtyRequired, bool rateRequired, bool allowQtyAccess, bool allowRateAccess)
        {
            _qtyRequired = qtyRequired;
            _rateRequired = rateRequired;
            _allowQtyAccess = allowQtyAccess;
            _allowRateAccess = allowRateAccess;

            // Example: qtyRequired true with allowQtyAccess true gives false, because an entered
            // quantity marks the item. Any other combination gives true.
            if (_qtyRequired)
            {
                if (_allowQtyAccess)
                    _selectionRequired = false;
                else
                    _selectionRequired = true;
            }
            else
                _selectionRequired = true;

            // The structure table is built from the three flags, so later column checks (Selected,
            // EntryQty) depend on them.
            _selectedItems = _DAL.GetItemStructure(_qtyRequired, _rateRequired, _selectionRequired).Tables[0];

            // Set the primarykey for selecteditems
            Utilities.SetPrimaryKey(_selectedItems, "ItemId");

            // Runs after the table exists, because the rules it adds depend on which columns the
            // table has.
            AddMemberAuthorizationRulesForInstance();
        }

        protected override void Initialize()
        {
            _DAL = Unity.Instance.Resolve<IItemSelectionDataAccess>();
            _selectedItems = new DataTable();
        }
        #endregion

        #region Business Properties And Methods
        /// <summary>
        /// Returns the selected items
        /// </summary>
        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.AuthorizeSpecified)]
        public DataTable SelectedItems
        {
            get
            {
                return GetProperty<DataTable>("SelectedItems", _selectedItems, null);
            }
        }

        public void LoadItems(string divisionId, string sectionId, string departmentId, string articleId, string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, string cat7, string cat8, int isExactSearch, decimal? MRPRangeFrom, decimal? MRPRangeTo, decimal? RSPRangeFrom, decimal? RSPRangeTo, string documentType, int? documentId, int isPopulateQTYFromSelectedDocument, string barcode, int? isInventoryItem, string negativeStockMethod, string unitOfMeasurement, string taxName, int isNonTaxable)
        {
            // A full search with every filter passed straight to the data layer. The result
            // replaces the whole current selection.
            DataTable table = _DAL.GetItems(divisionId, sectionId, departmentId, articleId, cat1, cat2, cat3, cat4, cat5, cat6, cat7, cat8, isExactSearch, MRPRangeFrom, MRPRangeTo, RSPRangeFrom, RSPRangeTo, documentType, documentId, isPopulateQTYFromSelectedDocument, barcode, isInventoryItem, negativeStockMethod, unitOfMeasurement, taxName, isNonTaxable).Tables[0];

            // Moves Selected to the first column when the query returns it.
            if (table.Columns.Contains("Selected"))
                table.Columns["Selected"].SetOrdinal(0);

            // Existing rows are cleared first, so rows from an earlier search do not remain.
            ClearItems();
            using (base.BusinessCodeContext)
            {
                // Merging into the existing table keeps its structure and key.
                // MissingSchemaAction.Ignore drops any query columns the selection table lacks.
                _selectedItems.Merge(table, false, MissingSchemaAction.Ignore);
            }
        }


        public int LoadItems(string barcode)
        {
            // A single scan adds quantity 1 by the non-file path.
            return LoadItems(barcode, 1, false);
        }

        /// <summary>
        /// Adds or increments one item found by barcode or item id. It returns 1 when the lookup
        /// found a row and 0 otherwise, even if an existing selected row was still incremented.
        /// </summary>
        public int LoadItems(string barcode, decimal qty, bool isLoadingFromTextFile)
        {
            DataTable dtItem = null;

            // An empty barcode returns 0 without querying or changing the selection.
            if (string.IsNullOrEmpty(barcode))
                return 0;

            string escapedBarcode = barcode.Replace("'", "''");

            if (isLoadingFromTextFile)
            {
                // The text-file path selects Selected and EntryQty as literal zero columns, so the
                // rows fit the selection table. It matches the value against either Barcode or
                // ItemId. No match returns 0 before the selection is touched.
                ColumnList colList = new ColumnList("0 as Selected", "ItemId", "Barcode", "ItemName", "Division", "Section", "Department", "ArticleId", "MRP", "RSP", "LRP as EntryRate", "SaleFactor", "0.000 as EntryQty", "VatDesc", "IsInventoryItem");
                DataSet dsItem = _DAL.GetItems(colList, new FilterCriteria("BarCode = '" + escapedBarcode + "' or ItemId = '" + escapedBarcode + "'"), null);
                if (dsItem.Tables[0].Rows.Count == 0)
                    return 0;

                dtItem = dsItem.Tables[0];
            }
            else
                dtItem = _DAL.GetItems(null, null, null, null, null,null, null,null, null, null, null, null, 0, null, null, null, null, null, null, 0, barcode, null, null, null, null,0).Tables[0];


            // Checks whether the item is already selected, using the same escaped value against
            // both Barcode and ItemId.
            DataRow[] dr = _selectedItems.Select("Barcode = '" + escapedBarcode + "' or ItemId = '" + escapedBarcode + "'");

            if (dr.Length > 0)
            {
                // Implemented If block to resolve existing item selection bypass issue
                using (base.BypassAuthorizationChecks)
                {
                    // For an existing row, a scan adds 1 and ignores qty. A file import adds qty
                    // only when quantity is required. Example: EntryQty 2 with file qty 3 becomes
                    // 5.
                    if (!isLoadingFromTextFile)
                        dr[0]["EntryQty"] = DBValueToCLRConverter.ToDecimal(dr[0]["EntryQty"], 0) + 1;
                    else
                    {
                        if (_qtyRequired)
                            dr[0]["EntryQty"] = DBValueToCLRConverter.ToDecimal(dr[0]["EntryQty"], 0) + qty;
                    }
                }
            }
            else
            {
                // Implemented If block to resolve existing item selection bypass issue
                using (base.BusinessCodeContext)
                {
                    // For a new item, the first fetched row's EntryQty is set to qty only when
                    // quantity is required. The row is then merged by ItemId.
                    if (dtItem.Rows.Count > 0)
                    {
                        if (_qtyRequired)
                            dtItem.Rows[0]["EntryQty"] = qty;
                    }

                    _selectedItems.Merge(dtItem, false, MissingSchemaAction.Ignore);
                }
            }

            if (dtItem.Rows.Count > 0)
                return 1;
            else
                return 0;
        }

        public void ClearItems()
        {
            // Implemented usings block to resolve existing item selection bypass issue
            using (base.BusinessCodeContext)
            {
                this.SelectedItems.Clear();
            }
        }

        /// <summary>
        /// Delete marks the row as deleted, or removes it outright if it was still in the Added
        /// state.
        /// </summary>
        public void ClearItem(DataRow dRow)
        {
            using (base.BusinessCodeContext)
            {
                dRow.Delete();
            }
        }

        public decimal GetItemSaleFactor(string barcode)
        {
            // Rejects a null or empty barcode before calling the data layer.
            Guard.ArgumentNotNullOrEmptyString(barcode, "barcode");
            return _DAL.GetItemSaleFactor(barcode);
        }
        #endregion

        #region Business and DataAccess Rules
        protected override void AddMemberAuthorizationRulesForType()
        {
        }

        /// <summary>
        /// Lets every role returned by the rights reader edit Selected and EntryQty, but only for
        /// columns the structure table actually has.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
            IModuleRightsReader authService = Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> lstRoles = authService.GetAllRoles();

            if (_selectedItems.Columns.Contains("Selected"))
                AuthorizationRules.AllowEditColumn("SelectedItems", "Selected", lstRoles.ToArray());

            if (_selectedItems.Columns.Contains("EntryQty"))
                AuthorizationRules.AllowEditColumn("SelectedItems", "EntryQty", lstRoles.ToArray());
        }

        /// <summary>
        /// Allows every known role to get this type.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            // Create the permission
            IModuleRightsReader authService = Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> lstRoles = authService.GetAllRoles();
            VeldeBex.Security.AuthorizationRules.AllowGet(typeof(ItemSelectionModel), lstRoles.ToArray());
        }
        #endregion
    }
}
