/*
 * Lists and checks the databases on a SQL Server instance through SMO. It uses the same connection
 * setup and BLLPolicy exception handling as the backup and restore managers. ListUserDatabases
 * returns a DataSet with one table and a single string column, "Name". It adds a row for each
 * database that is not a system object and is accessible.
 */
using System;
using System.Data;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace VeldeBex.SQLDBManager
{
    public class DatabaseManager
    {
        string dbServer;
        string dbUser;
        string dbPassword;
        string dbName;

        ServerConnection conn;
        Server POSLiteSQLServer;

        public DatabaseManager(string serverInstance, string userName, string password)
        {
            try
            {
                dbServer = serverInstance;
                dbUser = userName;
                dbPassword = password;

                conn = new ServerConnection(dbServer, dbUser, dbPassword);
                POSLiteSQLServer = new Server(conn);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "BLLPolicy");
                if (rethrow) throw;
            }
        }

        public DataSet ListUserDatabases()
        {
            DataSet ds = null;

            try
            {
                ds = new DataSet();
                // The table is unnamed; callers reach it as Tables[0] and read its "Name" column.
                DataTable dt = ds.Tables.Add();
                dt.Columns.Add("Name", typeof(string));
                DataRow dr;
                foreach (Database db in POSLiteSQLServer.Databases)
                {
                    // System databases and databases that cannot currently be opened are left out.
                    if (!db.IsSystemObject && db.IsAccessible)
                    {
                        dr = dt.Rows.Add();
                        dr["Name"] = db.Name;
                    }
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "BLLPolicy");
                if (rethrow) throw;
            }

            // If the policy swallows an exception, the DataSet is still returned, holding the rows
            // added before the failure.
            return ds;
        }

        public bool IsDBAccessible(string databaseName)
        {
            try
            {
                // Any exception here, including one from a name the collection does not resolve,
                // goes to BLLPolicy.
                return POSLiteSQLServer.Databases[databaseName].IsAccessible;
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "BLLPolicy");
                if (rethrow) throw;
            }

            // Reached only when the policy does not rethrow, so false means either "not
            // accessible" or "failed".
            return false;
        }
    }
}
