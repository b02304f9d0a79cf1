/*
 * Declares a stock point data access class in the Oracle namespace that only inherits
 * DataAccessBaseSQL.
 */
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.StockPoint;

namespace IXLEDEX.StockPoint.DataAccess.Oracle
{
    public class StockPointDataAccess : DataAccessBaseSQL
	{
        public StockPointDataAccess()
		{
		}
	}

} // namespace IXLEDEX.StockPoint.DataAccess.Oracle
