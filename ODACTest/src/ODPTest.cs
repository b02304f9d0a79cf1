/*
 * Builds an Oracle connection from AppContext.ConnectionString at construction, without opening or
 * keeping it.
 */
namespace ODACTest
{
    using VeldeBex;
    using Oracle.ManagedDataAccess.Client;

    public class ODPTest
    {
        public ODPTest()
        {
            OracleConnection odpConn = new OracleConnection(AppContext.ConnectionString);
        }
    }
}
