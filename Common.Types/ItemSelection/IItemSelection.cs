using System;
using System.Data;
using VeldeBex.Core;

namespace Common.Types.ItemSelection
{
    /// <summary>
    /// Data access of the item selection: items by assortment and document, and the lookups.
    /// </summary>
    public interface IItemSelectionDataAccess
    {
        DataSet GetItems(string divisionId, string sectionId, string departmentId, string articleId, string cat1, string cat2,
            string cat3, string cat4, string cat5, string cat6, string cat7, string cat8, int isExactSearch,
            decimal? MRPRangeFrom, decimal? MRPRangeTo, decimal? RSPRangeFrom, decimal? RSPRangeTo, string documentType,
            int? documentId, int isPopulateQTYFromSelectedDocument, string barcode, int? isInventoryItem,
            string negativeStockMethod, string unitOfMeasurement, string taxName, int isNonTaxable);
        DataSet GetItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetItemStructure(bool qtyRequired, bool rateRequired, bool selectionRequired);
        DataSet GetDivisions(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetSections(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetDepartments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetArticles(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetCategory(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetCategory(string type);
        DataSet GetGRCDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetGRTDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetPURDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetPURRTDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetUOM(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetTaxName(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        decimal GetItemSaleFactor(string barcode);
    }

    /// <summary>
    /// The items found by the item selection and the ones the user picked.
    /// </summary>
    public interface IItemSelectionModel
    {
    }

    /// <summary>
    /// Carries one selected item row to the screen that populates it.
    /// </summary>
    public class PopulateItemEventArgs : EventArgs
    {
        private DataRow _itemRow;

        public PopulateItemEventArgs(DataRow itemRow)
        {
            _itemRow = itemRow;
        }

        public DataRow ItemRow
        {
            get { return _itemRow; }
        }

        /// <summary>Number of rows populated in the same run.</summary>
        public int MaxLength { get; set; }

        /// <summary>Set by the receiver: whether the row was taken.</summary>
        public bool IsPopulationSuccessful { get; set; }

        /// <summary>Set by the receiver: why the row was not taken.</summary>
        public string ErrorReason { get; set; }
    }

    /// <summary>
    /// Carries all selected item rows at once to the screen that populates them.
    /// </summary>
    public class PopulateAllItemEventArgs : EventArgs
    {
        private DataTable _itemTable;

        public PopulateAllItemEventArgs(DataTable itemTable)
        {
            _itemTable = itemTable;
        }

        public DataTable ItemTable
        {
            get { return _itemTable; }
        }

        /// <summary>Number of rows populated in the same run.</summary>
        public int MaxLength { get; set; }

        /// <summary>Set by the receiver: whether the rows were taken.</summary>
        public bool IsPopulationSuccessful { get; set; }
    }
}
