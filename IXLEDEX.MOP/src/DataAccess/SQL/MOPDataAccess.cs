/*
 * Implements the MOP data-access interface on the SQL base class by forwarding columns, filter and
 * sort order to GetDataSet, reading MOP rows from v_MOP and currencies from v_currency.
 */
using VeldeBex.Core;
using NPOS.Types.MOP;
using System.Data;

namespace IXLEDEX.MOP.DataAccess.SQL
{
    public class MOPDataAccess : DataAccessBaseSQL, IMOPDataAccess
    {
        public DataSet GetMOPs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return base.GetDataSet("v_MOP", columnsToFetch, criteria, order);
        }

        public DataSet GetCurrencies(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return base.GetDataSet("v_currency", columnsToFetch, criteria, order);
        }
    }
}
