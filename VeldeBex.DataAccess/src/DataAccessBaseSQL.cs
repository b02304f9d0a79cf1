/*
 * SQL Server implementation of the data-access base. It uses an Enterprise Library SqlDatabase
 * built from the "POSLiteSQL" entry for reads and writes, and a second, lazily created SqlDatabase
 * for the web connection. GetData, GetScalar and Run set the configured command timeout on each
 * command and turn failures into logged DALExceptions. Run also retries commands that failed with
 * the deadlock error numbers, sleeping a random interval between attempts. InitializeAdapters
 * rewrites the connection strings and command timeouts of generated TableAdapters through
 * reflection.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Threading;
using VeldeBex.Core;

using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;


namespace VeldeBex.Core
{
    public class DataAccessBaseSQL : DataAccessBase, IServerDateTimeProvider
    {
        private SqlDatabase _db;
        private SqlDatabase _webDb;
        public DataAccessBaseSQL()
        {
            // The working directory is changed to the application path only around the factory
            // call and restored after it.
            var existingPath = System.IO.Directory.GetCurrentDirectory();
            System.IO.Directory.SetCurrentDirectory(AppContext.ApplicationPath);
            // The "as" cast leaves _db null when the configured database is not a SqlDatabase;
            // IsDatabaseAvailable then throws DALException, and calls through POSDB fail.
            _db = DatabaseFactory.CreateDatabase("POSLiteSQL") as SqlDatabase;
            System.IO.Directory.SetCurrentDirectory(existingPath);
        }

        /// <summary>
        /// Overloads without a timeout pass CommandTimeOut as whole seconds through
        /// (int)TotalSeconds.
        /// </summary>
        protected void InitializeAdapters(Component[] components)
        {
            InitializeAdapters(components, (int)CommandTimeOut.TotalSeconds);
        }

        protected void InitializeAdapters(Component[] components, int timeout)
        {
            foreach (var component in components)
                InitializeAdapters(component, timeout);
        }

        protected void InitializeAdapters(Component component)
        {
            InitializeAdapters(component, (int)CommandTimeOut.TotalSeconds);
        }

        protected void InitializeAdapters(Component component, int timeout)
        {
            // Same reflection steps as the Oracle class, but the connection must be a
            // SqlConnection and the commands a SqlCommand array; components whose type name lacks
            // "TableAdapter" are skipped.
            if (!component.GetType().Name.Contains("TableAdapter")) return;
            var prop = component.GetType().GetProperty("Connection", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);
            var sqlconnection = prop.GetValue(component, null) as SqlConnection;
            if (sqlconnection != null) sqlconnection.ConnectionString = AppContext.ConnectionString;
            
            var prop2 = component.GetType().GetProperty("CommandCollection", BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.NonPublic);
            if (prop2 == null) return;
            
            var sqlCommandCollection = prop2.GetValue(component, null) as SqlCommand[];
            if (sqlCommandCollection == null) return;
            foreach (var command in sqlCommandCollection)
                command.CommandTimeout = timeout;
        }

        public override bool IsDatabaseAvailable(out string error)
        {
            bool available = false;
            error = "";
            if (_db == null)
                throw new DALException("The database is not yet initialized (POSDB = NULL in DataAccessbaseSQL). Cannot perform check.");

            // Checks with a fresh connection on the database's connection string, then always
            // closes and disposes it; a failed Open gives false with the exception message in
            // error.
            SqlConnection conn = new SqlConnection(_db.ConnectionString);
            try
            {
                conn.Open();
                available = true;
            }
            catch (Exception ex)
            {
                available = false;
                error = ex.Message;
            }
            finally
            {
                if (conn.State == System.Data.ConnectionState.Open)
                    conn.Close();
                conn.Dispose();
            }
            return available;
        }

        public SqlDatabase POSDB
        {
            get { return _db; }
        }

        /// <summary>
        /// The web database (connection "WebDB"), created on first use.
        /// </summary>
        public SqlDatabase WebDB
        {
            get
            {
                // The SqlDatabase is cached in _webDb after the first successful read. An empty or
                // missing web connection string throws DALException naming the connection and the
                // config file; nothing is cached then, so the next read checks again.
                if (_webDb == null)
                {
                    if (string.IsNullOrEmpty(AppContext.WebConnectionString))
                        throw new DALException(string.Format("The database connection '{0}' is not configured in {1}.", AppContext.WebConnectionName, AppContext.ConfigFilePath));
                    _webDb = new SqlDatabase(AppContext.WebConnectionString);
                }
                return _webDb;
            }
        }

        /// <summary>
        /// The first column of the first row of the SELECT, or null when no row is found.
        /// </summary>
        protected object GetScalar(string source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order = null)
        {
            // No TOP is added, since the four-argument GetSQL passes -1. Unlike the Oracle
            // version, the command timeout is set here.
            DbCommand command = POSDB.GetSqlStringCommand(GetSQL(source, columnsToFetch, criteria, order));
            try
            {
                command.CommandTimeout = (int)CommandTimeOut.TotalSeconds;
                return POSDB.ExecuteScalar(command);
            }
            catch (Exception ex)
            {
                LogErrorForDbCommand(ex, command);
                throw new DALException("Data Access Error: " + ex.Message, ex);
            }
        }
        
        public override T GetData<T>(string query)
        {
            DbCommand command = this.POSDB.GetSqlStringCommand(query);
            return GetData<T>(command);
        }

        public override T GetData<T>(DbCommand command)
        {
            try
            {
                // Whole configured timeout, expressed in seconds.
                command.CommandTimeout = (int)CommandTimeOut.TotalSeconds;
                // A DataSet is always produced and cast with "as T", so a T that a DataSet is not
                // an instance of gives null rather than an exception.
                return POSDB.ExecuteDataSet(command) as T;
            }
            catch (Exception ex)
            {
                LogErrorForDbCommand(ex, command);
                throw new DALException("Data Access Error: " + ex.Message, ex);
            }
        }
        
        public override void Run(string query)
        {
            DbCommand command = this.POSDB.GetSqlStringCommand(query);
            Run(command);
        }

        public override void Run(DbCommand command)
        {
            // The timeout is set before the try and overwrites any value the caller put on the
            // command.
            command.CommandTimeout = (int)CommandTimeOut.TotalSeconds;
            try
            {
                POSDB.ExecuteNonQuery(command);
            }
            catch (SqlException Sex)
            {                
                // Error 1205 (SQL Server's deadlock-victim error) or 1213 starts the retry loop
                // when DeadlockRetryCount is above zero; anything else is logged and wrapped
                // straight away. A DALException thrown from this catch is not caught by the catch
                // (Exception) below it.
                if ((Sex.Number == 1205 || Sex.Number == 1213) && this.DeadlockRetryCount > 0)
                {
                    try
                    {
                        // Only the last failure from the retries is logged, against the same
                        // command.
                        RetryForDeadLock(command);
                    }
                    catch (Exception ex)
                    {
                        LogErrorForDbCommand(ex, command);
                        throw new DALException("Data Access Error: " + ex.Message, ex);
                    }
                }
                else
                {
                    LogErrorForDbCommand(Sex, command);
                    throw new DALException("Data Access Error: " + Sex.Message, Sex);
                }
            }
            catch (Exception ex)
            {
                LogErrorForDbCommand(ex, command);
                throw new DALException("Data Access Error: " + ex.Message, ex);
            }            
        }

        public override DateTime GetServerDateTime()
        {
            // GetDate() returns the server's local date and time. This call skips the timeout
            // setting, logging and DALException wrapping used elsewhere, so errors reach the
            // caller as thrown.
            return Convert.ToDateTime(this.POSDB.ExecuteScalar(System.Data.CommandType.Text, "SELECT GetDate()"));
        }

        private void RetryForDeadLock(DbCommand command)
        {
            // Every attempt sleeps a random 100 to 999 ms, then reruns the command and returns on
            // success. A repeat 1205 or 1213 continues until the last attempt, whose error is
            // rethrown; other SQL errors are rethrown at once. With the default of 5 retries, the
            // command runs at most 6 times counting the first try in Run.
            for (int i = 1; i <= this.DeadlockRetryCount; i++)
            {
                try
                {
                    var rand = new Random();
                    var sleepTime = rand.Next(100, 1000);
                    Thread.Sleep(sleepTime);
                    this.POSDB.ExecuteNonQuery(command);
                    return;
                }
                catch (SqlException ex)
                {
                    if (ex.Number == 1205 || ex.Number == 1213)
                    {
                        if (i < this.DeadlockRetryCount)
                            continue;
                        else
                            throw;
                    }
                    else
                        throw;
                }
            }
        }
    }
}
