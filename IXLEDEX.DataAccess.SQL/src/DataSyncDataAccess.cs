/*
 * Declares a class that joins DataAccessBaseSQL with IDataSyncDataAccess and adds no members.
 */
using VeldeBex.Core;

namespace IXLEDEX.DataAccess.SQL
{
    public class DataSyncDataAccess : DataAccessBaseSQL, NPOS.Types.DataAccess.IDataSyncDataAccess
    {
        
    }
}
