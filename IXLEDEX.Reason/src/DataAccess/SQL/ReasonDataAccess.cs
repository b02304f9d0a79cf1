/*
 * Serves reason queries by reading the V_REASON view through the base class, passing on the
 * requested columns, filter criteria and sort order.
 */
namespace IXLEDEX.Reason.DataAccess.SQL
{
    using System.Data;
    using SqlDataParameter = System.Data.SqlClient.SqlParameter;
    using VeldeBex.Core;
    using VeldeBex.Security;
    using NPOS.Types.Reason;

    public class ReasonDataAccess : DataAccessBaseSQL, IReasonDataAccess
    {

        public DataSet GetReasons(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("V_REASON", columnsToFetch, criteria, order);
        }
    }
}
