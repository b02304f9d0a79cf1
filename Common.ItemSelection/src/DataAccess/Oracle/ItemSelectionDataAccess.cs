/*
 * Oracle-backed item-selection data access in which every method returns a DataSet. Each one reads
 * a view through the base class's column, filter and sort helper, or runs raw SQL text built here.
 * The parameterised GetItems calls the sfGetItemList function, turning each argument into a SQL
 * literal through ReturnString or ReturnNullableNumber. GetItemStructure returns empty tables
 * whose columns describe an item list. Divisions, sections, departments and articles come from
 * v_psite_ views, categories and units of measure from v_Item, and tax names from v_Vat. The
 * sale-factor lookup is not supported here and throws.
 */
using System;
using System.Data;
using System.Globalization;
using VeldeBex;
using VeldeBex.Core;
using Common.Types.ItemSelection;

namespace Common.ItemSelection.DataAccess.Oracle
{
    public class ItemSelectionDataAccess : DataAccessBaseOracle, IItemSelectionDataAccess
    {
        /// <summary>
        /// Values are passed to sfGetItemList by position, 26 of them, so this order is exactly
        /// what the function receives. Adding or moving one argument shifts every later one.
        /// Example: divisionId "D1", a null cat1 and MRPRangeFrom 10.5 contribute 'D1', null and
        /// 10.5 to the argument list.
        /// </summary>
        public DataSet GetItems(string divisionId, string sectionId, string departmentId, string articleId, string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, string cat7, string cat8, int isExactSearch, decimal? MRPRangeFrom, decimal? MRPRangeTo, decimal? RSPRangeFrom, decimal? RSPRangeTo, string documentType, int? documentId, int isPopulateQTYFromSelectedDocument, string barcode, int? isInventoryItem, string negativeStockMethod, string unitOfMeasurement, string taxName, int isNonTaxable)
        {
            // Strings go through ReturnString and numbers through ReturnNullableNumber.
            // isNonTaxable is an int, so it is concatenated directly and always yields digits.
            string sql = "sfGetItemList(" +
                        ReturnString(divisionId)    + "," +
                        ReturnString(sectionId)     + "," +
                        ReturnString(departmentId)  + "," +
                        ReturnString(articleId)     + "," +
                        ReturnString(cat1)          + "," +
                        ReturnString(cat2)          + "," +
                        ReturnString(cat3)          + "," +
                        ReturnString(cat4)          + "," +
                        ReturnString(cat5)          + "," +
                        ReturnString(cat6)          + "," +
                        ReturnString(cat7)          + "," +
                        ReturnString(cat8)          + "," +
                        ReturnNullableNumber(isExactSearch)         + "," +
                        ReturnNullableNumber(MRPRangeFrom)          + "," +
                        ReturnNullableNumber(MRPRangeTo)            + "," +
                        ReturnNullableNumber(RSPRangeFrom)          + "," +
                        ReturnNullableNumber(RSPRangeTo)            + "," +
                        ReturnString(documentType)                  + "," +
                        ReturnNullableNumber(documentId)            + "," +
                        ReturnNullableNumber(isPopulateQTYFromSelectedDocument) + "," +
                        ReturnString(barcode)                       + "," +
                        ReturnNullableNumber(isInventoryItem)       + "," +
                        ReturnString(negativeStockMethod)           + "," +
                        ReturnString(unitOfMeasurement)             + "," +
                        ReturnString(taxName)                       + "," +
                        isNonTaxable                                + ")";
            
            // The function appears as a row source after FROM, so it has to return a table. The
            // finished text is run by the base class's raw-SQL GetDataSet.
            string cmdText = "Select * From " + sql;
            return base.GetDataSet(cmdText);
        }

        public DataSet GetItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Column list, filter and sort order are handed unchanged to the base helper against
            // v_Item.
            return base.GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// The condition 1 = 2 is never true, so the query returns no rows, only a table with the
        /// chosen columns that callers can fill. Example: selectionRequired and rateRequired true
        /// with qtyRequired false gives the columns Selected, the thirteen dimension columns, then
        /// EntryRate.
        /// </summary>
        public DataSet GetItemStructure(bool qtyRequired, bool rateRequired, bool selectionRequired)
        {
            const string FLD__DIMENSIONS = "ItemId, Barcode, ItemName, Division, Section, Department, ArticleId, Article, MRP, RSP, SaleFactor, VatDesc, IsInventoryItem";
            string fields;
            string query;

            if (selectionRequired) fields = "0 as Selected, " + FLD__DIMENSIONS;
            else fields = FLD__DIMENSIONS;

            if (rateRequired) fields += ", RSP As EntryRate";
            // EntryQty is appended last, after EntryRate when both are requested.
            if (qtyRequired) fields += ", 0.000 As EntryQty";

            query = "Select " + fields + " from v_item where 1 = 2";

            return GetDataSet(query);
        }

        /// <summary>
        /// EntryQty is always included here and sits right after RSP, not at the end, so column
        /// positions differ from the three-flag overload.
        /// </summary>
        public DataSet GetItemStructure(bool rateRequired, bool selectionRequired)
        {
            const string FLD__DIMENSIONS = "ItemId, Barcode, ItemName, Division, Section, Department, ArticleId, Article, MRP, RSP, 0.000 As EntryQty, SaleFactor, VatDesc, IsInventoryItem";
            string fields;
            string query;

            if (selectionRequired) fields = "0 as Selected, " + FLD__DIMENSIONS;
            else fields = FLD__DIMENSIONS;

            if (rateRequired) fields += ", RSP As EntryRate";

            query = "Select " + fields + " from v_item where 1 = 2";

            return GetDataSet(query);
        }

        #region Helper Methods

        /// <summary>
        /// Null and empty both become the keyword null. Otherwise apostrophes are doubled and the
        /// value is quoted, so Kid's becomes 'Kid''s'.
        /// </summary>
        private string ReturnString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return "null";
            return "'" + value.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Null values become the keyword null; others are formatted with the invariant culture,
        /// so the decimal separator is always a point.
        /// </summary>
        private string ReturnNullableNumber(object value)
        {
            // A boxed int such as isExactSearch never takes this branch, while an empty decimal?
            // or int? boxes to null and does.
            if (value == null)
                return "null";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public DataSet GetDivisions(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_psite_Division", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetSections(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_psite_Section", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetDepartments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_psite_Department", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetArticles(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_psite_Article", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetCategory(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // The caller's column list decides what is read from v_Item. Cat8LookupReader passes
            // Distinct Cat8 here.
            return base.GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// After ToUpper, CAT1 to CAT6 each select a V_PSITE_CAT view read in full, with no column,
        /// filter or sort. Any other value, including CAT7 or CAT8, returns null. A null type
        /// throws on ToUpper.
        /// </summary>
        public DataSet GetCategory(string type)
        {
            DataSet dataSet = null;
            if (type.ToUpper() == "CAT1")
                dataSet = base.GetDataSet("V_PSITE_CAT1", null, null, null);
            if (type.ToUpper() == "CAT2")
                dataSet = base.GetDataSet("V_PSITE_CAT2", null, null, null);
            if (type.ToUpper() == "CAT3")
                dataSet = base.GetDataSet("V_PSITE_CAT3", null, null, null);
            if (type.ToUpper() == "CAT4")
                dataSet = base.GetDataSet("V_PSITE_CAT4", null, null, null);
            if (type.ToUpper() == "CAT5")
                dataSet = base.GetDataSet("V_PSITE_CAT5", null, null, null);
            if (type.ToUpper() == "CAT6")
                dataSet = base.GetDataSet("V_PSITE_CAT6", null, null, null);
            return dataSet;
        }

        public DataSet GetGRCDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_GRCDoc", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetGRTDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_GRTDoc", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetPURDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_PurDoc", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetPURRTDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_PurRTDoc", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetUOM(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Units of measure are also read from v_Item, so the caller's column list alone
            // decides which columns come back.
            return base.GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetTaxName(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // TaxNameLookupReader reads the Description column through this method.
            return base.GetDataSet("v_Vat", columnsToFetch, criteria, sortOrder);
        }

        public decimal GetItemSaleFactor(string barcode)
        {
            // This class gives no sale factor: every call throws NotSupportedException.
            throw new NotSupportedException();
        }
        #endregion
    }
}
