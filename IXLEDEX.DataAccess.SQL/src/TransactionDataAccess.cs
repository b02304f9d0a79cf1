/*
 * Reads purchase and purchase-return documents through the inherited GetDataSet, either as a raw
 * DataSet of headers or as a typed view with header and item tables. Each typed getter fetches two
 * views with the same columns, criteria and order. It then copies the first table of each result
 * into the matching typed table through Utilities.BuildTypedDataTable.
 */
using System.Data;
using VeldeBex.Core;
using NPOS.Types.DataAccess.DataSets;
using VeldeBex;

namespace IXLEDEX.DataAccess.SQL
{
    public class TransactionDataAccess : DataAccessBaseSQL, NPOS.Types.DataAccess.ITransactionDataAccess
    {
        public PurchaseViewData GetPurchaseDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            PurchaseViewData viewData = new PurchaseViewData();
            // Only Tables[0] of each result is used, and the header and item views share one
            // column list and one set of criteria.
            DataTable purDocTable = this.GetDataSet("v_PurDoc", columnsToFetch, criteria, order).Tables[0];
            DataTable purDocItemTable = this.GetDataSet("v_PurDocItem", columnsToFetch, criteria, order).Tables[0];

            Utilities.BuildTypedDataTable(viewData.v_PurDoc, purDocTable);
            Utilities.BuildTypedDataTable(viewData.v_PurDocItem, purDocItemTable);
            
            return viewData;
        }

        public DataSet GetPurchaseDocs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_PurDoc", columnsToFetch, criteria, order);
           
        }

        public PurchaseReturnViewData GetPurchaseReturnDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            PurchaseReturnViewData viewData = new PurchaseReturnViewData();
            DataTable purDocTable = this.GetDataSet("v_PurRTDoc", columnsToFetch, criteria, order).Tables[0];
            DataTable purDocItemTable = this.GetDataSet("v_PurRTDocItem", columnsToFetch, criteria, order).Tables[0];

            Utilities.BuildTypedDataTable(viewData.v_PurRTDoc, purDocTable);
            // Unlike the purchase version, the copy of the item table passes true as an extra
            // argument.
            Utilities.BuildTypedDataTable(viewData.v_PurRTDocItem, purDocItemTable, true);

            return viewData;
        }

        public DataSet GetPurchaseReturnDocs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_PurRTDoc", columnsToFetch, criteria, order);

        }
    }
}
