// Stand-in for Enterprise Library Data: the connection that TransactionScopeConnections shares
// within one System.Transactions transaction.
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>
    /// An open connection shared by the commands of one ambient transaction; it is closed when
    /// the transaction completes.
    /// </summary>
    public class ConnectionWrapper
    {
        private readonly DbConnection _connection;

        public ConnectionWrapper(DbConnection connection)
        {
            _connection = connection;
        }

        public DbConnection Connection
        {
            get { return _connection; }
        }
    }
}
