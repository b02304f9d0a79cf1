/*
 * Supplies charge rows by querying v_Charge through the base class with the caller's columns,
 * filter and sort.
 */
using NPOS.Types.Charge;
using VeldeBex.Core;
using System.Data;

namespace IXLEDEX.Charge.DataAccess.SQL
{
    public class ChargeDataAccess : DataAccessBaseSQL, IChargeDataAccess
    {
        public DataSet GetCharges(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Charge", columnsToFetch, criteria, sortOrder);
        }
    }
}
