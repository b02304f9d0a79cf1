using System.Data;

namespace IXLEDEX.DataSync.EventHandler.DataAccess.SQL
{
    public partial class DataSyncEventHandlerDataAccess
    {
        /// <summary>
        /// Runs the query on the store database and returns its result.
        /// </summary>
        private DataSet DataSetFromSQLQuery(string query)
        {
            return GetDataSet(query);
        }
    }
}
