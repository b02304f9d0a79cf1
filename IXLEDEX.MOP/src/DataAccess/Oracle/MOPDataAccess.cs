/*
 * Implements the MOP data-access interface for Oracle by passing columns, filter and sort order
 * unchanged to the base GetDataSet, reading MOP rows from v_PSITE_MOP and currencies from
 * v_currency.
 */
using VeldeBex.Core;
using NPOS.Types.MOP;
using System.Data;

namespace IXLEDEX.MOP.DataAccess.Oracle
{
    public class MOPDataAccess : DataAccessBaseOracle, IMOPDataAccess
    {
        public DataSet GetMOPs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return base.GetDataSet("v_PSITE_MOP", columnsToFetch, criteria, order);
        }

        public DataSet GetCurrencies(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return base.GetDataSet("v_currency", columnsToFetch, criteria, order);
        }
    }
}
