/*
 * Reads promotion data: promotion headers, the include and exclude assortment rows attached to
 * them, the items a promotion covers and the promotions that apply to a scanned barcode. All reads
 * go through the data-access object resolved in Initialize, which must run before any other
 * member. Item lists come from SQL text built here. An assortment's include rows become OR-joined
 * groups of AND-ed column tests over v_item, and its exclude rows are subtracted with EXCEPT. For
 * a barcode the direction is reversed: the item's attributes are matched against assortment rows,
 * where null columns act as wildcards.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common.Types.ItemScan;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using NPOS.Types.ItemMaster;
using NPOS.Types.Promotion;
using NPOS.Types.Promotion.Assortments;

namespace IXLEDEX.Promotion.Business
{
    /// <summary>
    /// Implements the Promotion Module
    /// </summary>
    public class PromotionModel : VeldeBex.Core.RootBusinessObjectBase, NPOS.Types.Promotion.IPromotion
    {

        /// <summary>
        /// Interface implementation for Data access 
        /// </summary>
        private IPromotionDataAccess _DAL;
        /// <summary>
        /// Backing tables for the read-only properties. Get_Data fills the two assortment tables,
        /// and every GetItemPromotions call clears and refills the promotions table.
        /// </summary>
        private AssortmentsIncludedDataTable _assortmentsIncluded;
        private AssortmentsExcludedDataTable _assortmentsExcluded;
        private ItemPromotionsDataTable _itemPromotions;
        /// <summary>
        /// Key under which AddObjectAuthorizationRules reads the module's allowed roles.
        /// </summary>
        private const string ModuleShortCode = "Promotion";

        #region Constructors/Destructor/Overrides

        /// <summary>
        /// Resolves the data-access implementation from the Unity container and creates the empty
        /// typed tables. Every other method reads _DAL or these tables, so this must run first, and
        /// the property getters return these same instances.
        /// </summary>
        protected override void Initialize()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IPromotionDataAccess>();
            _assortmentsIncluded = new AssortmentsIncludedDataTable();
            _assortmentsExcluded = new AssortmentsExcludedDataTable();
            _itemPromotions = new ItemPromotionsDataTable();
        }
        protected override void OnDispose()
        {
            base.OnDispose();
        }

        #endregion

        #region Properties
        /// <summary>
        /// Exposes the include rows that Get_Data loads through Load; before that it is the empty
        /// table created in Initialize. It is read through the base GetProperty under the name
        /// AssortmentsIncluded, with column access set to the Get mode.
        /// </summary>
        [VeldeBex.Core.DefaultColumnAuthorizationMode(VeldeBex.CollectionColumnAuthorizationMode.Get)]
        public AssortmentsIncludedDataTable AssortmentsIncluded
        {
            get
            {
                return base.GetProperty<AssortmentsIncludedDataTable>("AssortmentsIncluded", this._assortmentsIncluded);
            }
        }
        /// <summary>
        /// Exposes the exclude rows loaded by Get_Data, read through GetProperty in the same way as
        /// AssortmentsIncluded.
        /// </summary>
        [VeldeBex.Core.DefaultColumnAuthorizationMode(VeldeBex.CollectionColumnAuthorizationMode.Get)]
        public AssortmentsExcludedDataTable AssortmentsExcluded
        {
            get
            {
                return base.GetProperty<AssortmentsExcludedDataTable>("AssortmentsExcluded", this._assortmentsExcluded);
            }
        }
        /// <summary>
        /// Returns the same table instance that GetItemPromotions clears and refills, so a caller
        /// holding it sees its contents change on the next lookup.
        /// </summary>
        [VeldeBex.Core.DefaultColumnAuthorizationMode(VeldeBex.CollectionColumnAuthorizationMode.Get)]
        public ItemPromotionsDataTable ItemPromotions
        {
            get
            {
                return base.GetProperty<ItemPromotionsDataTable>("ItemPromotions", this._itemPromotions);
            }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// No per-member rules are added by these two hooks.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType() { }
        protected override void AddMemberAuthorizationRulesForInstance() { }
        protected static void AddObjectAuthorizationRules()
        {
            // All data access to this module is allowed only for the roles returned from this class.
            IModuleRightsReader reader = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();
            // The roles are looked up by ModuleShortCode, so changing that constant changes which
            // rights entry is read.
            List<string> allowedRoles = reader.GetGetAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowGet(typeof(PromotionModel), allowedRoles.ToArray());
        }

        /// <summary>
        /// Interface implementation to retrieve the Promotion details 
        /// </summary>
        protected override void Get_Data(FilterCriteria criteria)
        {
            // Only the first promotion row returned for the criteria is used; its PromoType and
            // AssortmentId decide which assortment rows get loaded.
            DataSet dsPromotion = _DAL.GetPromotions(null, criteria, null);

            string promoType = VeldeBex.DBValueToCLRConverter.ToString(dsPromotion.Tables[0].Rows[0]["PromoType"], "");
            // A null AssortmentId converts to 0, which the next check treats as having no
            // assortment.
            int assortmentId = VeldeBex.DBValueToCLRConverter.ToInt(dsPromotion.Tables[0].Rows[0]["AssortmentId"], 0);

            // A promotion of type M must name an assortment. For example, PromoType M with a null
            // AssortmentId (read as 0) raises the Promotion_MemoLevelPromoNoAssortment message
            // instead of loading anything.
            if ((promoType == "M") && (assortmentId == 0))
                throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Promotion_MemoLevelPromoNoAssortment")));

            // The integer id is embedded as a quoted literal, so 42 gives the filter AssortmentId
            // = '42'. The same filter is used for both the include and the exclude reads.
            DataSet dsAssortmentIncluded = _DAL.GetAssortmentsIncluded(null, new FilterCriteria("AssortmentId = '" + assortmentId + "'"), null);
            DataSet dsAssortmentExcluded = _DAL.GetAssortmentsExcluded(null, new FilterCriteria("AssortmentId = '" + assortmentId + "'"), null);

            // Load copies both result sets into the tables behind AssortmentsIncluded and
            // AssortmentsExcluded.
            Load(dsAssortmentIncluded, dsAssortmentExcluded);
        }

        /// <summary>
        /// Interface implementation to retrieve the Promotion list
        /// </summary>
        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Get the Promotion List
            return _DAL.GetPromotions(columns, criteria, sortOrder);
        }

        /// <summary>
        /// Nothing is written back here; this model only reads promotion data.
        /// </summary>
        protected override void Save_Data()
        {
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Copies the first table of each data set into the typed tables returned by the
        /// AssortmentsIncluded and AssortmentsExcluded getters, which are the instances created in
        /// Initialize.
        /// </summary>
        private void Load(DataSet dsAssortmentIncluded, DataSet dsAssortmentExcluded)
        {
            VeldeBex.Utilities.BuildTypedDataTable(this.AssortmentsIncluded, dsAssortmentIncluded.Tables[0], true);
            VeldeBex.Utilities.BuildTypedDataTable(this.AssortmentsExcluded, dsAssortmentExcluded.Tables[0], true);
        }

        /// <summary>
        /// Turns every include row of one assortment into a parenthesised group of AND-ed tests
        /// over v_item, joins the groups with OR and returns a full select statement. It returns an
        /// empty string when the assortment has no include rows. A null column adds no test, so it
        /// matches any value. Example: a row with Division D1, PriceRangeBasis L, PriceRangeFrom
        /// 100 and PriceRangeTo 200 yields select * from v_item where ( Division = 'D1' and  MRP
        /// &gt;= 100 and  MRP &lt;= 200 ) .
        /// </summary>
        private string BuildCriteriaForIncludedAsssortmentItems(string assortmentId)
        {
            string query = "(";
            string selectQuery = string.Empty;

            // Quotes in the id are doubled so the literal stays closed; for example A'1 becomes
            // A''1.
            DataTable dtAssortmentsIncluded = _DAL.GetAssortmentsIncluded(null, new FilterCriteria("AssortmentId ='" + assortmentId?.Replace("'", "''") + "'"), null).Tables[0];
            // GetPromoItems reads this empty result as an assortment with no include criteria and
            // rejects it.
            if (dtAssortmentsIncluded.Rows.Count == 0)
                return selectQuery;
            AssortmentsIncludedDataTable dt = new AssortmentsIncludedDataTable();
            VeldeBex.Utilities.BuildTypedDataTable(dt, dtAssortmentsIncluded, true);

            foreach (AssortmentsIncludedRow row in dt.Rows)
            {
                // Each non-null text column adds an equality test, with its quotes escaped by
                // ReplaceSingleQuote, followed by a trailing and that is trimmed once the row is
                // finished.
                if (!row.IsDivisionNull())
                    query += " Division = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Division) + "' and ";
                if (!row.IsSectionNull())
                    query += " Section = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Section) + "' and ";
                if (!row.IsDepartmentNull())
                    query += " Department = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Department) + "' and ";
                if (!row.IsArticleNull())
                    query += " Article = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Article) + "' and ";
                if (!row.IsCat1Null())
                    query += " Cat1 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Cat1) + "' and ";
                if (!row.IsCat2Null())
                    query += " Cat2 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Cat2) + "' and ";
                if (!row.IsCat3Null())
                    query += " Cat3 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Cat3) + "' and ";
                if (!row.IsCat4Null())
                    query += " Cat4 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Cat4) + "' and ";
                if (!row.IsCat5Null())
                    query += " Cat5 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Cat5) + "' and ";
                if (!row.IsCat6Null())
                    query += " Cat6 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Cat6) + "' and ";
                if (!row.IsCat7Null())
                    query += " Cat7 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Cat7) + "' and ";
                if (!row.IsCat8Null())
                    query += " Cat8 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Cat8) + "' and ";
                if (!row.IsDesc1Null())
                    query += " Desc1 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Desc1) + "' and ";
                if (!row.IsDesc2Null())
                    query += " Desc2 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Desc2) + "' and ";
                if (!row.IsDesc3Null())
                    query += " Desc3 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Desc3) + "' and ";
                if (!row.IsDesc4Null())
                    query += " Desc4 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Desc4) + "' and ";
                if (!row.IsDesc5Null())
                    query += " Desc5 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Desc5) + "' and ";
                if (!row.IsDesc6Null())
                    query += " Desc6 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Desc6) + "' and ";
                if (!row.IsItemIdNull())
                    query += " ItemId = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.ItemId) + "' and ";
                if (!row.IsBarcodeNull())
                    query += " Barcode = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Barcode) + "' and ";
                if (!row.IsItemNameNull())
                    query += " ItemName = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.ItemName) + "' and ";
                // The price basis picks the column: L tests MRP, while M or R test RSP. Each bound
                // is inclusive and is added only when it is set, and any other basis adds no price
                // test.
                if (!row.IsPriceRangeBasisNull())
                {
                    if (row.PriceRangeBasis == "L")
                    {
                        if (!row.IsPriceRangeFromNull())
                            query += " MRP >= " + row.PriceRangeFrom + " and ";
                        if (!row.IsPriceRangeToNull())
                            query += " MRP <= " + row.PriceRangeTo + " and ";
                    }
                    else
                    {
                        if (row.PriceRangeBasis == "M" || row.PriceRangeBasis == "R")
                        {
                            if (!row.IsPriceRangeFromNull())
                                query += " RSP >= " + row.PriceRangeFrom + " and ";
                            if (!row.IsPriceRangeToNull())
                                query += " RSP <= " + row.PriceRangeTo + " and ";
                        }
                    }
                }
                // Generated is reduced to its date, so both creation bounds compare whole days and
                // are inclusive.
                if (!row.IsCreationDateFromNull())
                    query += " Convert(date, Generated, 112) >= " + VeldeBex.Utilities.CreateSQLDateString(row.CreationDateFrom, false) + " and ";
                if (!row.IsCreationDateToNull())
                    query += " Convert(date, Generated, 112) <= " + VeldeBex.Utilities.CreateSQLDateString(row.CreationDateTo, false) + " and ";
                // Cutting at the last and drops this row's trailing connector. The group is then
                // closed and a new one is opened after or.
                if (!string.IsNullOrEmpty(query))
                    query = query.Remove(query.LastIndexOf("and"));
                if (!string.IsNullOrEmpty(query))
                    query += ") or (";
            }
            // After the loop the string ends in an opened group; cutting at the last or removes it
            // and leaves the final closing parenthesis in place.
            if (dt.Rows.Count > 0)
            {
                query = query.Remove(query.LastIndexOf("or"));
                selectQuery = "select * from v_item where " + query;
            }

            return selectQuery;
        }

        /// <summary>
        /// Builds a statement in the same way as BuildCriteriaForIncludedAsssortmentItems, but from
        /// the assortment's exclude rows; GetPromoItems subtracts its result from the include
        /// statement with EXCEPT. The doubled spaces around or do not change the SQL.
        /// </summary>
        private string BuildCriteriaForExcludedAsssortmentItems(string assortmentId)
        {
            string query = "(";
            string selectQuery = string.Empty;

            DataTable dtAssortmentsExcluded = _DAL.GetAssortmentsExcluded(null, new FilterCriteria("AssortmentId ='" + assortmentId?.Replace("'", "''") + "'"), null).Tables[0];
            if (dtAssortmentsExcluded.Rows.Count == 0)
                return selectQuery;
            // The exclude rows are copied into the include table type, whose row accessors the
            // loop below reads.
            AssortmentsIncludedDataTable dt = new AssortmentsIncludedDataTable();
            VeldeBex.Utilities.BuildTypedDataTable(dt, dtAssortmentsExcluded, true);

            foreach (AssortmentsIncludedRow row in dt.Rows)
            {
                if (!row.IsDivisionNull())
                    query += " Division = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Division) + "' and ";
                if (!row.IsSectionNull())
                    query += " Section = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Section) + "' and ";
                if (!row.IsDepartmentNull())
                    query += " Department = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Department) + "' and ";
                if (!row.IsArticleNull())
                    query += " Article = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Article) + "' and ";
                if (!row.IsCat1Null())
                    query += " Cat1 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Cat1) + "' and ";
                if (!row.IsCat2Null())
                    query += " Cat2 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Cat2) + "' and ";
                if (!row.IsCat3Null())
                    query += " Cat3 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Cat3) + "' and ";
                if (!row.IsCat4Null())
                    query += " Cat4 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Cat4) + "' and ";
                if (!row.IsCat5Null())
                    query += " Cat5 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Cat5) + "' and ";
                if (!row.IsCat6Null())
                    query += " Cat6 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Cat6) + "' and ";
                if (!row.IsCat7Null())
                    query += " Cat7 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Cat7) + "' and ";
                if (!row.IsCat8Null())
                    query += " Cat8 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Cat8) + "' and ";
                if (!row.IsDesc1Null())
                    query += " Desc1 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Desc1) + "' and ";
                if (!row.IsDesc2Null())
                    query += " Desc2 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Desc2) + "' and ";
                if (!row.IsDesc3Null())
                    query += " Desc3 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Desc3) + "' and ";
                if (!row.IsDesc4Null())
                    query += " Desc4 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Desc4) + "' and ";
                if (!row.IsDesc5Null())
                    query += " Desc5 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Desc5) + "' and ";
                if (!row.IsDesc6Null())
                    query += " Desc6 = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Desc6) + "' and ";
                if (!row.IsItemIdNull())
                    query += " ItemId = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.ItemId) + "' and ";
                if (!row.IsBarcodeNull())
                    query += " Barcode = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.Barcode) + "' and ";
                if (!row.IsItemNameNull())
                    query += " ItemName = '" + VeldeBex.Utilities.ReplaceSingleQuote(row.ItemName) + "' and ";
                if (!row.IsPriceRangeBasisNull())
                {
                    if (row.PriceRangeBasis == "L")
                    {
                        if (!row.IsPriceRangeFromNull())
                            query += " MRP >= " + row.PriceRangeFrom + " and ";
                        if (!row.IsPriceRangeToNull())
                            query += " MRP <= " + row.PriceRangeTo + " and ";
                    }
                    else
                    {
                        if (row.PriceRangeBasis == "M" || row.PriceRangeBasis == "R")
                        {
                            if (!row.IsPriceRangeFromNull())
                                query += " RSP >= " + row.PriceRangeFrom + " and ";
                            if (!row.IsPriceRangeToNull())
                                query += " RSP <= " + row.PriceRangeTo + " and ";
                        }
                    }
                }
                if (!row.IsCreationDateFromNull())
                    query += " Convert(date, Generated, 112) >= " + VeldeBex.Utilities.CreateSQLDateString(row.CreationDateFrom, false) + " and ";
                if (!row.IsCreationDateToNull())
                    query += " Convert(date, Generated, 112) <= " + VeldeBex.Utilities.CreateSQLDateString(row.CreationDateTo, false) + " and ";
                if (!string.IsNullOrEmpty(query))
                    query = query.Remove(query.LastIndexOf("and"));
                if (!string.IsNullOrEmpty(query))
                    query += ")  or  (";
            }
            // As in the include builder, cutting at the last or removes the opened group left by
            // the final row.
            if (dtAssortmentsExcluded.Rows.Count > 0)
            {
                query = query.Remove(query.LastIndexOf("or"));
                selectQuery = "select * from v_item where " + query;
            }

            return selectQuery;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Passes straight through to the data layer with no filtering here.
        /// </summary>
        public DataSet GetAllPromoLineBenefits()
        {
            return _DAL.GetAllPromoLineBenefits();
        }
        /// <summary>
        /// Builds the include statement for the assortment and loads the items it selects into a
        /// typed item list.
        /// </summary>
        public AssortedItemListDataTable GetItemsInIncludedAssortments(string assortmentId)
        {
            AssortedItemListDataTable dt = new AssortedItemListDataTable();
            VeldeBex.Utilities.BuildTypedDataTable(dt, _DAL.GetItemsInAssortments(BuildCriteriaForIncludedAsssortmentItems(assortmentId)).Tables[0], true);
            return dt;
        }
        /// <summary>
        /// Selects the items matched by the assortment's exclude rows alone, not the include set
        /// with those items removed.
        /// </summary>
        public AssortedItemListDataTable GetItemsInExcludedAssortments(string assortmentId)
        {
            AssortedItemListDataTable dt = new AssortedItemListDataTable();
            VeldeBex.Utilities.BuildTypedDataTable(dt, _DAL.GetItemsInAssortments(BuildCriteriaForExcludedAsssortmentItems(assortmentId)).Tables[0], true);
            return dt;
        }
        /// <summary>
        /// Lists each distinct item covered by a promotion. It finds the promotion by
        /// PromoApplicableId, takes its PromoMasterId and, for each assortment attached to that
        /// master, selects the include items minus the exclude items. Returns null when the id is
        /// empty, no promotion is found or the master has no assortments.
        /// </summary>
        public AssortedItemListDataTable GetPromoItems(string promoApplicableId)
        {
            string criteria = string.Empty;
            string includeCriteria = string.Empty;
            string excludeCriteria = string.Empty;
            AssortedItemListDataTable dt = new AssortedItemListDataTable();
            if (string.IsNullOrEmpty(promoApplicableId)) return null;
            // Quotes in the id are doubled before it is embedded in the filter.
            DataSet dsPromotionMaster = _DAL.GetPromotions(null, new FilterCriteria("PromoApplicableId = '" + promoApplicableId.Replace("'", "''") + "'"), null);
            if (dsPromotionMaster.Tables[0].Rows.Count == 0) return null;

            // Only the first matching promotion row supplies the master id and the type.
            string promoMasterId = VeldeBex.DBValueToCLRConverter.ToString(dsPromotionMaster.Tables[0].Rows[0]["PromoMasterId"], "");
            string promoType = VeldeBex.DBValueToCLRConverter.ToString(dsPromotionMaster.Tables[0].Rows[0]["PromoType"], "");
            DataSet dsPromotionAssortments = _DAL.GetAssortments(null, new FilterCriteria("PromoMasterId ='" + promoMasterId?.Replace("'", "''") + "'"), null);
            if (dsPromotionAssortments.Tables[0].Rows.Count == 0) return null;

            if ((promoType == "M") && (dsPromotionAssortments.Tables[0].Rows.Count == 0))
                throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Promotion_MemoLevelPromoAllItems")));

            string assortmentId = "";
            // Each assortment is queried separately, and the results are merged into one list.
            foreach (DataRow row in dsPromotionAssortments.Tables[0].Rows)
            {
                assortmentId = VeldeBex.DBValueToCLRConverter.ToString(row["AssortmentId"], "");
                includeCriteria = BuildCriteriaForIncludedAsssortmentItems(assortmentId);
                excludeCriteria = BuildCriteriaForExcludedAsssortmentItems(assortmentId);

                // An assortment with no include rows stops the whole call with an error, even if
                // earlier assortments have already produced items.
                if (string.IsNullOrEmpty(includeCriteria))
                    throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Promotion_NoCriteriaForIncludeAssorments")));

                // With exclude rows, SQL EXCEPT keeps the rows of the include select that are
                // absent from the exclude select and removes duplicate rows. Without exclude rows,
                // the include statement is used as it is.
                if (!string.IsNullOrEmpty(excludeCriteria))
                    criteria = includeCriteria + " Except " + excludeCriteria;
                else
                    criteria = includeCriteria;
                DataSet dsItems = _DAL.GetItemsInAssortments(criteria);
                foreach (DataRow drItem in dsItems.Tables[0].Rows)
                {
                    string itemId = VeldeBex.DBValueToCLRConverter.ToString(drItem["ItemId"], "");
                    // Items already added from an earlier assortment are skipped, so the first
                    // copy of each ItemId is kept.
                    DataRow[] rows = dt.Select("ItemId ='" + itemId + "'");
                    if (rows.Length > 0) continue;
                    AssortedItemListRow dr = dt.NewAssortedItemListRow();

                    dr.ItemId = itemId;
                    // Null database values become empty strings here, and MRP and RSP below become
                    // 0.
                    dr.Barcode = VeldeBex.DBValueToCLRConverter.ToString(drItem["Barcode"], "");
                    dr.ItemName = VeldeBex.DBValueToCLRConverter.ToString(drItem["ItemName"], "");
                    dr.ShortName = VeldeBex.DBValueToCLRConverter.ToString(drItem["ShortName"], "");
                    dr.Division = VeldeBex.DBValueToCLRConverter.ToString(drItem["Division"], ""); ;
                    dr.Section = VeldeBex.DBValueToCLRConverter.ToString(drItem["Section"], "");
                    dr.Department = VeldeBex.DBValueToCLRConverter.ToString(drItem["Department"], "");
                    dr.Article = VeldeBex.DBValueToCLRConverter.ToString(drItem["Article"], "");
                    dr.Cat1 = VeldeBex.DBValueToCLRConverter.ToString(drItem["Cat1"], "");
                    dr.Cat2 = VeldeBex.DBValueToCLRConverter.ToString(drItem["Cat2"], "");
                    dr.Cat3 = VeldeBex.DBValueToCLRConverter.ToString(drItem["Cat3"], "");
                    dr.Cat4 = VeldeBex.DBValueToCLRConverter.ToString(drItem["Cat4"], "");
                    dr.Cat5 = VeldeBex.DBValueToCLRConverter.ToString(drItem["Cat5"], "");
                    dr.Cat6 = VeldeBex.DBValueToCLRConverter.ToString(drItem["Cat6"], "");
                    dr.Cat7 = VeldeBex.DBValueToCLRConverter.ToString(drItem["Cat7"], "");
                    dr.Cat8 = VeldeBex.DBValueToCLRConverter.ToString(drItem["Cat8"], "");
                    dr.UOM = VeldeBex.DBValueToCLRConverter.ToString(drItem["UOM"], "");
                    dr.SaleFactor = VeldeBex.DBValueToCLRConverter.ToString(drItem["SaleFactor"], "");
                    dr.VatDesc = VeldeBex.DBValueToCLRConverter.ToString(drItem["VatDesc"], "");
                    dr.MRP = VeldeBex.DBValueToCLRConverter.ToDecimal(drItem["MRP"], 0);
                    dr.RSP = VeldeBex.DBValueToCLRConverter.ToDecimal(drItem["RSP"], 0);
                    // A null Generated is replaced with the local time at which the row is copied.
                    dr.Generated = VeldeBex.DBValueToCLRConverter.ToDateTime(drItem["Generated"], DateTime.Now);
                    dr.Desc1 = VeldeBex.DBValueToCLRConverter.ToString(drItem["Desc1"], "");
                    dr.Desc2 = VeldeBex.DBValueToCLRConverter.ToString(drItem["Desc2"], "");
                    dr.Desc3 = VeldeBex.DBValueToCLRConverter.ToString(drItem["Desc3"], "");
                    dr.Desc4 = VeldeBex.DBValueToCLRConverter.ToString(drItem["Desc4"], "");
                    dr.Desc5 = VeldeBex.DBValueToCLRConverter.ToString(drItem["Desc5"], "");
                    dr.Desc6 = VeldeBex.DBValueToCLRConverter.ToString(drItem["Desc6"], "");
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }
        /// <summary>
        /// Finds the open item-level promotions whose assortments cover the scanned barcode,
        /// highest Priority first, and returns them with the item's name. An empty barcode gives an
        /// empty table with the promotion columns and an empty name. An unknown barcode throws
        /// InvalidBarcodeException. The result is the shared _itemPromotions instance.
        /// </summary>
        public ItemPromotionsDataTable GetItemPromotions(string barcode, ColumnList columns, out string itemName)
        {
            using (BusinessCodeContext)
            {
                // The shared table is emptied first so that rows from a previous lookup do not
                // carry over.
                _itemPromotions.Clear();
                if (string.IsNullOrEmpty(barcode)) // Empty DataTable with Correct Schema
                {
                    itemName = string.Empty;
                    // The criterion 1 = 2 is never true, so the list query returns only its column
                    // layout, which BuildTypedDataTable copies into the table.
                    DataSet ds = Get_List(columns, new FilterCriteria("1 = 2"), null);
                    VeldeBex.Utilities.BuildTypedDataTable(this._itemPromotions, ds.Tables[0], true);
                }
                // For an empty barcode the name stays empty and the block below is skipped, so the
                // table with only columns is returned.
                itemName = string.Empty;
                DataSet dsPromo = new DataSet();
                if (!string.IsNullOrEmpty(barcode))
                {
                    // ItemInfo supplies the hierarchy, descriptions, prices and creation date that
                    // the matching below uses.
                    ItemInfo itemInfo = ItemInfo.Get(barcode);
                    if (!itemInfo.HasValue)
                        throw new InvalidBarcodeException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Promotion_InvalidBarcode"), barcode));
                    DateTime currentDate = VeldeBex.AppContext.CurrentDate;

                    string query = "";
                    string sql1 = "";
                    string includeAssortments = "";
                    string excludeAssortments = "";

                    // Matches the assortment include rows against this one item. For each
                    // attribute, a row matches when its column is null or equals the item's value.
                    // For example, a row with only Division = D1 set covers every item of division
                    // D1, whatever its other columns hold.
                    includeAssortments = "SELECT DISTINCT AssortmentId FROM v_PromoAssmtInclude WHERE "
                        + "((Division IS NOT NULL AND Division = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Division) + "') OR (Division IS NULL)) AND "
                        + "((Section IS NOT NULL AND Section = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Section) + "') OR (Section IS NULL)) AND "
                        + "((Department IS NOT NULL AND Department = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Department) + "') OR (Department IS NULL)) AND "
                        + "((Article IS NOT NULL AND Article = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Article) + "') OR (Article IS NULL)) AND "
                        + "((Cat1 IS NOT NULL AND Cat1 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Cat1) + "') OR (Cat1 IS NULL)) AND "
                        + "((Cat2 IS NOT NULL AND Cat2 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Cat2) + "') OR (Cat2 IS NULL)) AND "
                        + "((Cat3 IS NOT NULL AND Cat3 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Cat3) + "') OR (Cat3 IS NULL)) AND "
                        + "((Cat4 IS NOT NULL AND Cat4 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Cat4) + "') OR (Cat4 IS NULL)) AND "
                        + "((Cat5 IS NOT NULL AND Cat5 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Cat5) + "') OR (Cat5 IS NULL)) AND "
                        + "((Cat6 IS NOT NULL AND Cat6 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Cat6) + "') OR (Cat6 IS NULL)) AND "
                        + "((Cat7 IS NOT NULL AND Cat7 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Cat7) + "') OR (Cat7 IS NULL)) AND "
                        + "((Cat8 IS NOT NULL AND Cat8 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Cat8) + "') OR (Cat8 IS NULL)) AND "
                        + "((Desc1 IS NOT NULL AND Desc1 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Desc1) + "') OR (Desc1 IS NULL)) AND "
                        + "((Desc2 IS NOT NULL AND Desc2 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Desc2) + "') OR (Desc2 IS NULL)) AND "
                        + "((Desc3 IS NOT NULL AND Desc3 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Desc3) + "') OR (Desc3 IS NULL)) AND "
                        + "((Desc4 IS NOT NULL AND Desc4 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Desc4) + "') OR (Desc4 IS NULL)) AND "
                        + "((Desc5 IS NOT NULL AND Desc5 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Desc5) + "') OR (Desc5 IS NULL)) AND "
                        + "((Desc6 IS NOT NULL AND Desc6 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Desc6) + "') OR (Desc6 IS NULL)) AND "
                        + "((ItemId IS NOT NULL AND ItemId = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.ItemId) + "') OR (ItemId IS NULL)) AND "
                        + "((Barcode IS NOT NULL AND Barcode = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Barcode) + "') OR (Barcode IS NULL)) AND "
                        + "((ItemName IS NOT NULL AND ItemName = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Name) + "')  OR (ItemName IS NULL)) AND " + Environment.NewLine;

                    // When the item has no creation date, the creation window is not tested at
                    // all. Otherwise the item's date must lie within whatever bounds the row sets.
                    if (itemInfo.Generated.HasValue)
                    {
                        includeAssortments += "((CreationDateFrom IS NOT NULL AND CreationDateFrom <= " + VeldeBex.Utilities.CreateSQLDateString(itemInfo.Generated.Value, false) + ") OR (CreationDateFrom IS NULL)) AND " + Environment.NewLine
                        + "((CreationDateTo IS NOT NULL AND CreationDateTo >= " + VeldeBex.Utilities.CreateSQLDateString(itemInfo.Generated.Value, false) + ") OR (CreationDateTo IS NULL)) AND " + Environment.NewLine;

                    }
                    // A row without a price basis matches any price. Otherwise the basis picks the
                    // item price, R the LRP, M the RSP and L the MRP, and that price must lie
                    // between PriceRangeFrom and PriceRangeTo inclusive. A missing item price is
                    // converted to 0.00 first. For example, basis M with an RSP of 150 matches a
                    // 100 to 200 range. For any other basis the CASE yields NULL, so the row does
                    // not match.
                    includeAssortments += "((PriceRangeBasis IS NULL) OR " + Environment.NewLine +
                    "(PriceRangeBasis IS NOT NULL AND (" + Environment.NewLine +
                    "CASE\t " + Environment.NewLine +
                    "WHEN PriceRangeBasis = 'R' THEN IsNull(" + VeldeBex.DBValueToCLRConverter.ToDecimal(itemInfo.LRP, 0.00m) + ",0.00)" + Environment.NewLine +
                    "WHEN PriceRangeBasis = 'M' THEN IsNull(" + VeldeBex.DBValueToCLRConverter.ToDecimal(itemInfo.RSP, 0.00m) + ",0.00)" + Environment.NewLine +
                    "WHEN PriceRangeBasis = 'L' THEN IsNull(" + VeldeBex.DBValueToCLRConverter.ToDecimal(itemInfo.MRP, 0.00m) + ",0.00)" + Environment.NewLine +
                    "END" + Environment.NewLine +
                    " BETWEEN PriceRangeFrom AND PriceRangeTo )))";

                    // Applies the same matching to the exclude rows, finding the assortments that
                    // carve this item out.
                    excludeAssortments = "SELECT DISTINCT AssortmentId FROM v_PromoAssmtExclude WHERE "
                                + "((Division IS NOT NULL AND Division = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Division) + "') OR (Division IS NULL)) AND "
                                + "((Section IS NOT NULL AND Section = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Section) + "') OR (Section IS NULL)) AND "
                                + "((Department IS NOT NULL AND Department = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Department) + "') OR (Department IS NULL)) AND "
                                + "((Article IS NOT NULL AND Article = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Article) + "') OR (Article IS NULL)) AND "
                                + "((Cat1 IS NOT NULL AND Cat1 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Cat1) + "') OR (Cat1 IS NULL)) AND "
                                + "((Cat2 IS NOT NULL AND Cat2 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Cat2) + "') OR (Cat2 IS NULL)) AND "
                                + "((Cat3 IS NOT NULL AND Cat3 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Cat3) + "') OR (Cat3 IS NULL)) AND "
                                + "((Cat4 IS NOT NULL AND Cat4 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Cat4) + "') OR (Cat4 IS NULL)) AND "
                                + "((Cat5 IS NOT NULL AND Cat5 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Cat5) + "') OR (Cat5 IS NULL)) AND "
                                + "((Cat6 IS NOT NULL AND Cat6 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Cat6) + "') OR (Cat6 IS NULL)) AND "
                                + "((Cat7 IS NOT NULL AND Cat7 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Cat7) + "') OR (Cat7 IS NULL)) AND "
                                + "((Cat8 IS NOT NULL AND Cat8 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Cat8) + "') OR (Cat8 IS NULL)) AND "
                                + "((Desc1 IS NOT NULL AND Desc1 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Desc1) + "') OR (Desc1 IS NULL)) AND "
                                + "((Desc2 IS NOT NULL AND Desc2 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Desc2) + "') OR (Desc2 IS NULL)) AND "
                                + "((Desc3 IS NOT NULL AND Desc3 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Desc3) + "') OR (Desc3 IS NULL)) AND "
                                + "((Desc4 IS NOT NULL AND Desc4 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Desc4) + "') OR (Desc4 IS NULL)) AND "
                                + "((Desc5 IS NOT NULL AND Desc5 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Desc5) + "') OR (Desc5 IS NULL)) AND "
                                + "((Desc6 IS NOT NULL AND Desc6 = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Desc6) + "') OR (Desc6 IS NULL)) AND "
                                + "((ItemId IS NOT NULL AND ItemId = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.ItemId) + "') OR (ItemId IS NULL)) AND "
                                + "((Barcode IS NOT NULL AND Barcode = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Barcode) + "') OR (Barcode IS NULL)) AND "
                                + "((ItemName IS NOT NULL AND ItemName = '" + VeldeBex.Utilities.ReplaceSingleQuote(itemInfo.Name) + "')  OR (ItemName IS NULL)) AND " + Environment.NewLine;

                    if (itemInfo.Generated.HasValue)
                    {
                        excludeAssortments += "((CreationDateFrom IS NOT NULL AND CreationDateFrom <= " + VeldeBex.Utilities.CreateSQLDateString(itemInfo.Generated.Value, false) + ") OR (CreationDateFrom IS NULL)) AND " + Environment.NewLine
                        + "((CreationDateTo IS NOT NULL AND CreationDateTo >= " + VeldeBex.Utilities.CreateSQLDateString(itemInfo.Generated.Value, false) + ") OR (CreationDateTo IS NULL)) AND " + Environment.NewLine;

                    }
                    excludeAssortments += "((PriceRangeBasis IS NULL) OR " + Environment.NewLine +
                        "(PriceRangeBasis IS NOT NULL AND (" + Environment.NewLine +
                        "CASE\t " + Environment.NewLine +
                        "WHEN PriceRangeBasis = 'R' THEN IsNull(" + VeldeBex.DBValueToCLRConverter.ToDecimal(itemInfo.LRP, 0.00m) + ",0.00)" + Environment.NewLine +
                        "WHEN PriceRangeBasis = 'M' THEN IsNull(" + VeldeBex.DBValueToCLRConverter.ToDecimal(itemInfo.RSP, 0.00m) + ",0.00)" + Environment.NewLine +
                        "WHEN PriceRangeBasis = 'L' THEN IsNull(" + VeldeBex.DBValueToCLRConverter.ToDecimal(itemInfo.MRP, 0.00m) + ",0.00)" + Environment.NewLine +
                        "END" + Environment.NewLine +
                    " BETWEEN PriceRangeFrom AND PriceRangeTo )))";

                    // Keeps the assortments that include the item and do not exclude it. For
                    // example, include matches A1 and A2 and exclude matches A2, which leaves A1.
                    sql1 = " AssortmentId IN" + Environment.NewLine +
                            " (" + includeAssortments + Environment.NewLine +
                            " EXCEPT " + Environment.NewLine + excludeAssortments + ")";
                    query = " SELECT * FROM v_PromoApplicable WHERE PromoType = 'I' AND Status = 'O' AND " + Environment.NewLine +
                         VeldeBex.Utilities.CreateSQLDateString(VeldeBex.AppContext.CurrentDate, false) + " BETWEEN StartDate AND EndDate AND (CONVERT(VARCHAR, GETDATE(), 108) BETWEEN CONVERT(VARCHAR, ISNULL(StartTime, GETDATE()), 108) AND CONVERT(VARCHAR, ISNULL(EndTime, GETDATE()), 108)) " + Environment.NewLine;
                    query += " AND " + sql1 + Environment.NewLine + " Order By Priority desc";
                    // The rows are requested in descending Priority order.
                    dsPromo = _DAL.GetDataSet(query);
                    VeldeBex.Utilities.BuildTypedDataTable(_itemPromotions, dsPromo.Tables[0], true);
                    // The name is set only after the lookup has succeeded.
                    itemName = itemInfo.Name;
                }
                return this._itemPromotions;
            }
        }
        /// <summary>
        /// Returns all promotion rows for the id, with its quotes doubled; unlike GetPromoItems, it
        /// does not reject an empty id.
        /// </summary>
        public DataSet GetPromotion(string promoApplicableId)
        {
            return this._DAL.GetPromotions(null, new FilterCriteria("PromoApplicableId ='" + promoApplicableId?.Replace("'", "''") + "'"), null);
        }
        /// <summary>
        /// Returns the raw include rows of one assortment, the same rows the criteria builders
        /// read.
        /// </summary>
        public DataSet GetIncludeAssortments(string assortmentId)
        {
            return this._DAL.GetAssortmentsIncluded(null, new FilterCriteria("AssortmentId = '" + assortmentId?.Replace("'", "''") + "'"), null);
        }
        /// <summary>
        /// Returns the raw exclude rows of one assortment, the same rows
        /// BuildCriteriaForExcludedAsssortmentItems reads.
        /// </summary>
        public DataSet GetExcludeAssortments(string assortmentId)
        {
            return this._DAL.GetAssortmentsExcluded(null, new FilterCriteria("AssortmentId = '" + assortmentId?.Replace("'", "''") + "'"), null);
        }
        #endregion
    }
}
