/*
 * Declares document reads that each take the columns to fetch, a filter and a sort order. The
 * single-document calls return typed datasets and the list calls return a plain DataSet.
 */
using System.Data;
using NPOS.Types.DataAccess.DataSets;
using VeldeBex.Core;

namespace NPOS.Types.DataAccess
{
    /// <summary>
    /// Reads of the purchase and purchase return documents.
    /// </summary>
    public interface ITransactionDataAccess
    {
        PurchaseViewData GetPurchaseDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetPurchaseDocs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        PurchaseReturnViewData GetPurchaseReturnDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetPurchaseReturnDocs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
    }
}
