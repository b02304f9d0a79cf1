/*
 * Oracle data access for shared item lookups, built on DataAccessBaseOracle. Most methods pass a
 * view name, together with the caller's ColumnList, FilterCriteria and SortOrder, straight to the
 * inherited GetDataSet. The rest build their own SQL text. The long GetItems overload turns each
 * argument into an SQL literal through ReturnString or ReturnNullableNumber and selects from
 * sfGetItemList. GetItemStructure returns zero-row result sets whose columns shape an item grid.
 * GetCategory(string) and GetDescription read category lists and distinct item values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeBex;
using VeldeBex.Core;
using System.Data;
using NPOS.Types;

namespace IXLEDEX.SharedBusiness.DataAccess.Oracle
{
    public class SharedDataAccess : DataAccessBaseOracle
    {
        #region Shared Functions

        public DataSet GetItems(string divisionId, string sectionId, string departmentId, string articleId, 
            string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, 
            string cat7, string cat8, int isExactSearch, decimal? MRPRangeFrom, decimal? MRPRangeTo, 
            decimal? RSPRangeFrom, decimal? RSPRangeTo, string documentType, int? documentId, 
            int isPopulateQTYFromSelectedDocument, string barcode, int? isInventoryItem, string negativeStockMethod, 
            string unitOfMeasurement, string taxName, int isNonTaxable)
        {
            // Arguments are passed positionally, in this fixed order. For example, divisionId null
            // and sectionId "S'1" give "sfGetItemList(null,'S''1',...". isExactSearch and
            // isPopulateQTYFromSelectedDocument are plain ints, so they always become numbers,
            // while int? and decimal? arguments with no value become null. isNonTaxable is
            // concatenated directly as its integer text.
            String tableModelString = "sfGetItemList("
                                      + ReturnString(divisionId) +
                                      "," + ReturnString(sectionId) +
                                      "," + ReturnString(departmentId) +
                                      "," + ReturnString(articleId) + ","
                                      + ReturnString(cat1) + "," + ReturnString(cat2) + "," + ReturnString(cat3) + "," +
                                      ReturnString(cat4) + "," + ReturnString(cat5) + "," + ReturnString(cat6) + "," +
                                      ReturnString(cat7) + "," + ReturnString(cat8) + "," + ReturnNullableNumber(isExactSearch) +
                                      "," + ReturnNullableNumber(MRPRangeFrom) + "," + ReturnNullableNumber(MRPRangeTo) + "," +
                                      ReturnNullableNumber(RSPRangeFrom) + "," + ReturnNullableNumber(RSPRangeTo) + "," +
                                      ReturnString(documentType) +
                                      "," + ReturnNullableNumber(documentId) + "," + ReturnNullableNumber(isPopulateQTYFromSelectedDocument) +
                                      "," + ReturnString(barcode) + "," + ReturnNullableNumber(isInventoryItem) + "," +
                                      ReturnString(negativeStockMethod) + "," + ReturnString(unitOfMeasurement) + "," +
                                      ReturnString(taxName) + "," + isNonTaxable + ")";

            String sqlQuery = "Select * From " + tableModelString;

            return GetDataSet(sqlQuery);
        }

        public DataSet GetItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // The ColumnList, FilterCriteria and SortOrder go unchanged to GetDataSet against
            // v_Item.
            return GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// To get the Items as per Barcode or ItemId
        /// </summary>
        public DataSet GetItems(string itemFilterCriteria)
        {
            // The same value is matched against both Barcode and ItemId in the Item table, so
            // either key finds the row. Single quotes are doubled. A null argument stays null, and
            // concatenating null gives empty text, so the filter then reads "Barcode = '' or
            // ItemId = ''".
            string escapedCriteria = itemFilterCriteria == null ? null : itemFilterCriteria.Replace("'", "''");
            return GetDataSet("Item", null, new FilterCriteria("Barcode = '" + escapedCriteria + "' or ItemId = '" + escapedCriteria + "'"), null);
        }
        /// <summary>
        /// To get empty structure of Item table
        /// </summary>
        /// <param name="qtyRequired">Specify whether column 'EntryQty' should be present or not</param>
        /// <param name="rateRequired">Specify whether column 'EntryRate' should be present or not</param>
        /// <param name="selectionRequired">Specify whether column 'Selected' should be present or not</param>
        public DataSet GetItemStructure(Boolean qtyRequired, Boolean rateRequired, Boolean selectionRequired)
        {
            String selectionText, itemColumnList;

            itemColumnList = "ItemId, Barcode, ItemName, Division, Section, Department, ArticleId, Article, MRP, RSP, SaleFactor, VatDesc, IsInventoryItem";

            if (selectionRequired)
                selectionText = "0 as Selected, " + itemColumnList;
            else
                selectionText = itemColumnList;

            // With all three flags true the query is "Select 0 as Selected, ItemId, ...,
            // IsInventoryItem, RSP As EntryRate, 0.000 As EntryQty from v_item where 1 = 2".
            // Selected therefore comes first, and EntryRate comes before EntryQty at the end.
            if (rateRequired)
                selectionText += ", RSP As EntryRate";

            if (qtyRequired)
                selectionText += ", 0.000 As EntryQty";

            // The condition 1 = 2 is never true, so no rows come back, but the result still
            // carries the column names for the grid to bind to.
            String sqlQuery = "Select " + selectionText + " from v_item where 1 = 2";

            return GetDataSet(sqlQuery);
        }

        /// <summary>
        /// To get empty structure of Item table, always including the 'EntryQty' column.
        /// </summary>
        /// <param name="rateRequired">Specify whether column 'EntryRate' should be present or not</param>
        /// <param name="selectionRequired">Specify whether column 'Selected' should be present or not</param>
        public DataSet GetItemStructure(Boolean rateRequired, Boolean selectionRequired)
        {
            String selectionText, itemColumnList;

            // Here EntryQty sits between RSP and SaleFactor rather than at the end, so the column
            // ordinals differ from those of the three-argument overload.
            itemColumnList = "ItemId, Barcode, ItemName, Division, Section, Department, ArticleId, Article, MRP, RSP, 0.000 As EntryQty, SaleFactor, VatDesc, IsInventoryItem";

            if (selectionRequired)
                selectionText = "0 as Selected, " + itemColumnList;
            else
                selectionText = itemColumnList;

            if (rateRequired)
                selectionText += ", RSP As EntryRate";

            String sqlQuery = "Select " + selectionText + " from v_item where 1 = 2";

            return GetDataSet(sqlQuery);
        }

        /// <summary>
        /// Null and empty both become the bare word null; any other value is quoted with its inner
        /// quotes doubled, so Men's becomes 'Men''s'.
        /// </summary>
        private string ReturnString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return "null";
            else
                return "'" + value.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Only a null reference becomes SQL null. Other values use their invariant-culture text,
        /// so a decimal keeps its point.
        /// </summary>
        private String ReturnNullableNumber(object value)
        {
            // An int? or decimal? with no value boxes to a null reference and so takes this
            // branch.
            if (value == null)
                return "null";
            else
                return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        #endregion

        #region Lookups

        /// <summary>
        /// Gets Division List
        /// </summary>
        public DataSet GetDivisions(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_psite_Division", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetSections(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_psite_Section", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetDepartments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_psite_Department", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetArticles(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_psite_Article", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetCategory(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetBarcodes(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetCategory(string type)
        {
            DataSet retVal = null;
            // Each test upper-cases the argument, so "cat3" matches as well. A type other than
            // CAT1 through CAT6 leaves retVal null, and a null type throws NullReferenceException
            // at this first ToUpper call.
            if (type.ToUpper() == "CAT1")
                retVal = GetDataSet("V_PSITE_CAT1", null, null, null);

            if (type.ToUpper() == "CAT2")
                retVal = GetDataSet("V_PSITE_CAT2", null, null, null);

            if (type.ToUpper() == "CAT3")
                retVal = GetDataSet("V_PSITE_CAT3", null, null, null);

            if (type.ToUpper() == "CAT4")
                retVal = GetDataSet("V_PSITE_CAT4", null, null, null);

            if (type.ToUpper() == "CAT5")
                retVal = GetDataSet("V_PSITE_CAT5", null, null, null);

            if (type.ToUpper() == "CAT6")
                retVal = GetDataSet("V_PSITE_CAT6", null, null, null);

            return retVal;
        }

        public DataSet GetDescription(string descriptionType)
        {
            // The zero-row query fetches v_item's columns so that the requested name can be
            // checked before it is placed into the SQL text. An empty or unknown name throws
            // ArgumentException before the second query runs.
            DataTable itemStructure = GetDataSet("Select * from v_item where 1 = 2").Tables[0];
            if (string.IsNullOrEmpty(descriptionType) || !itemStructure.Columns.Contains(descriptionType))
                throw new ArgumentException("Unknown item column: " + descriptionType, "descriptionType");

            // With distinct, each value of the chosen column comes back once.
            string SQLQuery = "Select distinct " + descriptionType + " from v_item";
            return GetDataSet(SQLQuery);
        }

        /// <summary>
        /// The four document lookups read v_GRCDoc, v_GRTDoc, v_PurDoc and v_PurRTDoc, passing the
        /// caller's columns, filter and sort through.
        /// </summary>
        public DataSet GetGRCDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_GRCDoc", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetGRTDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_GRTDoc", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetPURDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_PurDoc", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetPURRTDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_PurRTDoc", columnsToFetch, criteria, sortOrder);
        }

        public System.Data.DataSet GetUOM(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // GetUOM reads the same v_Item view as GetCategory, GetBarcodes and the three-argument
            // GetItems, so only the caller's columns and filter make the results differ.
            return GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
        }

        public System.Data.DataSet GetTaxName(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Vat", columnsToFetch, criteria, sortOrder);
        }

        #endregion

    }
}
