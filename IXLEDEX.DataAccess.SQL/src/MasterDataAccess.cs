/*
 * Fetches vendor rows by passing the v_Vendor name, the requested columns, the filter and the sort
 * order unchanged to the inherited GetDataSet.
 */
using System.Data;
using VeldeBex.Core;
using NPOS.Types.DataAccess.DataSets;

namespace IXLEDEX.DataAccess.SQL
{
    public class MasterDataAccess : DataAccessBaseSQL, NPOS.Types.DataAccess.IMasterDataAccess
    {
        public DataSet GetVendor(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_Vendor", columnsToFetch, criteria, order);
        }

    }
}
