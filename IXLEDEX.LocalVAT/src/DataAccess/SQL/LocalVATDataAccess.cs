/*
 * Reads VAT entries from the v_VAT view and their ranges from the v_VATRange view, passing the
 * caller's columns, filter and sort order straight to GetDataSet.
 */
using VeldeBex.Core;
using NPOS.Types.LocalVAT;
using System.Data;


namespace IXLEDEX.LocalVAT.DataAccess.SQL
{
    public class LocalVATDataAccess : DataAccessBaseSQL, ILocalVATDataAccess
    {
        public DataSet GetLocalVATs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_VAT", columnsToFetch, criteria, order);
        }

        public DataSet GetVATRange(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {      
            return GetDataSet("v_VATRange", columns, criteria, sortOrder);
        }
    }
}
