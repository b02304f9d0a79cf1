/*
 * Declares an empty data-access class that adds nothing to DataAccessBaseSQL.
 */
using VeldeBex.Core;
using NPOS.Types.DataAccess.DataSets;
using VeldeBex;

namespace IXLEDEX.DataAccess.SQL
{
    public class DashboardDataAccess: DataAccessBaseSQL
    {
        
    }
}
