/*
 * SQL-backed item-selection data access in which every method returns a DataSet. Each one reads a
 * view through the base class's column, filter and sort helper, or runs raw SQL text built here.
 * The parameterised GetItems calls the sfGetItemList function, using ReturnString and
 * ReturnNullableNumber to turn each argument into a literal. GetItemStructure builds empty tables
 * that give the column layout of an item list. GetItemSaleFactor reads one value from the Item
 * table by barcode or item id. The SortOrder alias picks the VeldeBex type over the
 * System.Data.SqlClient enum of the same name.
 */
using System;
using System.Data;
using System.Globalization;
using System.Data.SqlClient;
using VeldeBex;
using VeldeBex.Core;
using Common.Types.ItemSelection;
using SortOrder = VeldeBex.Core.SortOrder;


namespace Common.ItemSelection.DataAccess.SQL
{
    public class ItemSelectionDataAccess : DataAccessBaseSQL, IItemSelectionDataAccess
    {
        /// <summary>
        /// The 26 values are positional, so this order is what sfGetItemList receives, and moving
        /// one argument shifts all that follow. Example: barcode null, RSPRangeTo 99.9 and
        /// documentId 12 contribute null, 99.9 and 12.
        /// </summary>
        public DataSet GetItems(string divisionId, string sectionId, string departmentId, string articleId, string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, string cat7, string cat8, int isExactSearch, decimal? MRPRangeFrom, decimal? MRPRangeTo, decimal? RSPRangeFrom, decimal? RSPRangeTo, string documentType, int? documentId, int isPopulateQTYFromSelectedDocument, string barcode, int? isInventoryItem, string negativeStockMethod, string unitOfMeasurement, string taxName, int isNonTaxable)
        {
            // isNonTaxable is an int concatenated as is. Every other value passes through a helper
            // so that null and empty turn into the keyword null.
            string sql = "sfGetItemList(" +
                        ReturnString(divisionId) + "," +
                        ReturnString(sectionId) + "," +
                        ReturnString(departmentId) + "," +
                        ReturnString(articleId) + "," +
                        ReturnString(cat1) + "," +
                        ReturnString(cat2) + "," +
                        ReturnString(cat3) + "," +
                        ReturnString(cat4) + "," +
                        ReturnString(cat5) + "," +
                        ReturnString(cat6) + "," +
                        ReturnString(cat7) + "," +
                        ReturnString(cat8) + "," +
                        ReturnNullableNumber(isExactSearch) + "," +
                        ReturnNullableNumber(MRPRangeFrom) + "," +
                        ReturnNullableNumber(MRPRangeTo) + "," +
                        ReturnNullableNumber(RSPRangeFrom) + "," +
                        ReturnNullableNumber(RSPRangeTo) + "," +
                        ReturnString(documentType) + "," +
                        ReturnNullableNumber(documentId) + "," +
                        ReturnNullableNumber(isPopulateQTYFromSelectedDocument) + "," +
                        ReturnString(barcode) + "," +
                        ReturnNullableNumber(isInventoryItem) + "," +
                        ReturnString(negativeStockMethod) + "," +
                        ReturnString(unitOfMeasurement) + "," +
                        ReturnString(taxName) + "," +
                        isNonTaxable + ")";

            // The function is used as the FROM source, so it must return a table. The text goes to
            // the base class's raw-SQL GetDataSet.
            string cmdText = "Select * From " + sql;
            return base.GetDataSet(cmdText);
        }

        public DataSet GetItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // The generic form passes column list, filter and sort order through to the base
            // helper for v_Item.
            return base.GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// The condition 1 = 2 never holds, so no rows return, only the column layout for callers
        /// to fill. Example: all three flags true gives Selected, the thirteen dimension columns,
        /// EntryRate and then EntryQty.
        /// </summary>
        public DataSet GetItemStructure(bool qtyRequired, bool rateRequired, bool selectionRequired)
        {
            const string FLD__DIMENSIONS = "ItemId, Barcode, ItemName, Division, Section, Department, ArticleId, Article, MRP, RSP, SaleFactor, VatDesc, IsInventoryItem";
            string fields;
            string query;

            if (selectionRequired) fields = "0 as Selected, " + FLD__DIMENSIONS;
            else fields = FLD__DIMENSIONS;

            if (rateRequired) fields += ", RSP As EntryRate";
            // EntryQty is added after EntryRate, so it is the last column when requested.
            if (qtyRequired) fields += ", 0.000 As EntryQty";

            query = "Select " + fields + " from v_item where 1 = 2";

            return GetDataSet(query);
        }

        /// <summary>
        /// EntryQty is always present and sits straight after RSP. Only the selection and rate
        /// columns are optional here.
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
        /// Null or empty becomes the keyword null. Otherwise apostrophes are doubled inside single
        /// quotes, so A'B becomes 'A''B'.
        /// </summary>
        private string ReturnString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return "null";
            return "'" + value.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Null nullables become the keyword null; other values are formatted with the invariant
        /// culture, so decimals always use a period.
        /// </summary>
        private string ReturnNullableNumber(object value)
        {
            // Only an empty nullable reaches this branch. A boxed int such as isExactSearch always
            // formats as digits.
            if (value == null)
                return "null";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public DataSet GetDivisions(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Divisions, sections, departments and articles each come from their own view through
            // the base helper.
            return base.GetDataSet("v_Division", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetSections(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_Section", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetDepartments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_Department", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetArticles(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_Article", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetCategory(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Categories are read from v_Item with the caller's column list. Cat8LookupReader asks
            // for Distinct Cat8.
            return base.GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// After ToUpper, CAT1 to CAT6 each read a whole V_PSITE_CAT view. Other values, CAT7 and
        /// CAT8 among them, return null, and a null type throws on ToUpper.
        /// </summary>
        public DataSet GetCategory(string type)
        {
            DataSet dataSet = null;
            if (type.ToUpper() == "CAT1")
                dataSet= base.GetDataSet("V_PSITE_CAT1", null, null, null);
            if(type.ToUpper() == "CAT2")
                dataSet = base.GetDataSet("V_PSITE_CAT2", null, null, null);
            if(type.ToUpper() == "CAT3")
                dataSet = base.GetDataSet("V_PSITE_CAT3", null, null, null);
            if(type.ToUpper() == "CAT4")
                dataSet = base.GetDataSet("V_PSITE_CAT4", null, null, null);
            if(type.ToUpper() == "CAT5")
                dataSet = base.GetDataSet("V_PSITE_CAT5", null, null, null);
            if(type.ToUpper() == "CAT6")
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
            // Units of measure come from v_Item as well, so which columns are returned depends
            // only on the caller's column list.
            return base.GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetTaxName(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // TaxNameLookupReader reads Description from this view.
            return base.GetDataSet("v_Vat", columnsToFetch, criteria, sortOrder);
        }

        public decimal GetItemSaleFactor(string barcode)
        {
            // Doubling apostrophes keeps the barcode inside its quotes. A null barcode stays null
            // and, when concatenated, yields empty quotes.
            string safeBarcode = barcode == null ? null : barcode.Replace("'", "''");
            // The same value is matched against Barcode or Itemid, so a code that is a barcode for
            // one item and an id for another matches both.
            DataSet dsItem = base.GetDataSet("Item", new ColumnList("SaleFactor"), new FilterCriteria("Barcode = '" + safeBarcode + "' OR Itemid = '" + safeBarcode + "'"), null);
            // No sort is given, so with several matches the first row returned is used. With none,
            // the result is 0.
            if (dsItem.Tables[0].Rows.Count > 0)
                return DBValueToCLRConverter.ToDecimal(dsItem.Tables[0].Rows[0]["SaleFactor"], 0);
            else
                return 0;
        }
        #endregion
    }
}
