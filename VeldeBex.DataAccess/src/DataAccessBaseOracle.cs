/*
 * Oracle implementation of the data-access base, running commands through an Enterprise Library
 * Database created from the "POSLiteSQL" connection entry. Reads return DataSets and writes use
 * ExecuteNonQuery; both set the configured command timeout and turn provider errors into logged
 * DALExceptions, and Run also retries a command that failed with a deadlock. A nested
 * SingleConnectionObject switches the instance into single-connection mode by opening a shared
 * OracleConnection. GetData and Run then attach that connection to their commands until the object
 * is disposed. Helpers fix up connection strings and timeouts on generated TableAdapters by
 * reflection, and GetSQL rewrites row limits with ROWNUM.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using System.Data;
using System.Data.Common;
using VeldeBex.Core;

using Microsoft.Practices.EnterpriseLibrary.Data;
using Oracle.ManagedDataAccess.Client;

namespace VeldeBex.Core
{
    public class DataAccessBaseOracle : DataAccessBase, IServerDateTimeProvider
    {
        private Database _db;
        /// <summary>
        /// True only while a SingleConnectionObject is alive; GetData and Run check it to decide
        /// whether to attach _singleConnection.
        /// </summary>
        private bool _runningWithinSingleConnection = false;
        /// <summary>
        /// Replaced by a freshly opened connection when a SingleConnectionObject is created, and
        /// set to null when that object is disposed, so after a context ends this field is null.
        /// </summary>
        private OracleConnection _singleConnection = new OracleConnection(AppContext.ConnectionString);

        public DataAccessBaseOracle()
        {
            // The current directory is switched to the application path just for the factory call
            // and then put back, so the rest of the process keeps its working directory.
            var existingPath = System.IO.Directory.GetCurrentDirectory();
            System.IO.Directory.SetCurrentDirectory(AppContext.ApplicationPath);
            _db = DatabaseFactory.CreateDatabase("POSLiteSQL");
            System.IO.Directory.SetCurrentDirectory(existingPath);
        }

        /// <summary>
        /// Overloads without a timeout use CommandTimeOut converted to whole seconds through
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
            // Only components whose type name contains "TableAdapter" are touched; anything else
            // returns at once. The Connection property is found by reflection whether public or
            // not, and its connection string is reset only when it is an OracleConnection.
            if (!component.GetType().Name.Contains("TableAdapter")) return;
            var prop = component.GetType().GetProperty("Connection", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);
            var sqlconnection = prop.GetValue(component, null) as OracleConnection;
            if (sqlconnection != null) sqlconnection.ConnectionString = AppContext.ConnectionString;

            // CommandCollection is looked up as a non-public instance property. When it is absent,
            // or is not an OracleCommand array, the method stops after the connection step and
            // timeouts stay unchanged.
            var prop2 = component.GetType().GetProperty("CommandCollection", BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.NonPublic);
            if (prop2 == null) return;

            var sqlCommandCollection = prop2.GetValue(component, null) as OracleCommand[];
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

            // A new connection on the database's connection string is opened, then always closed
            // and disposed in finally. Any exception from Open makes the result false with its
            // message in error, while a missing database throws instead.
            OracleConnection conn = new OracleConnection(_db.ConnectionString);
            try
            {
                conn.Open();
                available = true;
            }
            catch(Exception ex)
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

        public Database POSDB
        {
            get { return _db; }
        }

        /// <summary>
        /// Oracle has no TOP: a row limit wraps the SELECT in a ROWNUM filter.
        /// </summary>
        protected internal override string GetSQL(string source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order, int top)
        {
            // The base text is built with no limit (-1), so it never contains TOP. Example: top 10
            // over "SELECT a FROM T ORDER BY a" gives "SELECT * FROM (SELECT a FROM T ORDER BY a)
            // WHERE ROWNUM <= 10", so the limit applies after the inner ordering.
            string sql = base.GetSQL(source, columnsToFetch, criteria, order, -1);
            if (top > 0)
                sql = "SELECT * FROM (" + sql + ") WHERE ROWNUM <= " + top;
            return sql;
        }

        protected object GetScalar(string source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order = null)
        {
            // Uses the four-argument GetSQL, so no row limit is added. Unlike GetData and Run,
            // this sets no command timeout and does not attach the single connection.
            DbCommand command = POSDB.GetSqlStringCommand(GetSQL(source, columnsToFetch, criteria, order));
            try
            {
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

        /// <summary>
        /// The result is always a DataSet cast with "as T", so for a T that a DataSet is not an
        /// instance of, the method returns null instead of throwing.
        /// </summary>
        public override T GetData<T>(DbCommand command)
        {
            try
            {
                // The shared connection is opened if needed and attached to the command.
                if (this._runningWithinSingleConnection)
                {
                    if(this._singleConnection.State != System.Data.ConnectionState.Open)
                    {                 
                        this._singleConnection.Open();
                    }
                    command.Connection = this._singleConnection;
                }

                // Set on every call, overwriting any timeout the caller put on the command.
                command.CommandTimeout = (int)CommandTimeOut.TotalSeconds;

                return POSDB.ExecuteDataSet(command) as T;
            }
            catch (Exception ex)
            {
                // Any failure, including one while opening the shared connection, is logged with
                // the command's details and rethrown as a DALException with the original as inner
                // exception.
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
            // Unlike GetData, the connection setup and timeout happen outside the try, so an error
            // while opening the shared connection reaches the caller unwrapped and unlogged.
            if (this._runningWithinSingleConnection)
            {
                if (this._singleConnection.State != System.Data.ConnectionState.Open)
                {
                    this._singleConnection.Open();
                }
                command.Connection = this._singleConnection;
            }

            command.CommandTimeout = (int)CommandTimeOut.TotalSeconds;

            try
            {
                POSDB.ExecuteNonQuery(command);
            }
            catch(OracleException Oex)
            {
                // Oracle error 60 (ORA-00060, deadlock detected) leads to retries when
                // DeadlockRetryCount is above zero; any other Oracle error, or a retry count of
                // zero or less, is logged and wrapped at once. A DALException thrown inside this
                // catch is not caught by the catch (Exception) below, since sibling catch clauses
                // of one try do not see each other's throws.
                if (Oex.Number == 60 && this.DeadlockRetryCount > 0)
                {
                    try
                    {
                        // Only the final exception from the retries is logged, against the same
                        // command.
                        RetryForDeadLock(command);
                    }
                    catch(Exception ex)
                    {
                        LogErrorForDbCommand(ex, command);
                        throw new DALException("Data Access Error: " + ex.Message, ex);
                    }
                }
                else
                {
                    LogErrorForDbCommand(Oex, command);
                    throw new DALException("Data Access Error: " + Oex.Message, Oex);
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
            // Runs straight on POSDB without setting CommandTimeOut or attaching the single
            // connection, and its errors are not logged or wrapped in DALException.
            var dateTime = this.POSDB.ExecuteScalar(System.Data.CommandType.Text, "SELECT sysdate FROM dual");
            return Convert.ToDateTime(dateTime);
        }

        /// <summary>
        /// Each read creates a new SingleConnectionObject, which opens a new shared connection and
        /// switches single-connection mode on. Callers dispose it, for example in a using block, to
        /// close the connection and switch the mode off. Contexts do not nest: disposing any of
        /// them clears the mode for the whole instance.
        /// </summary>
        protected internal SingleConnectionObject SingleConnectionContext
        {
            get
            {
                return new SingleConnectionObject(this);
            }
        }

        /// <summary>
        /// The connection currently shared by GetData and Run; it is null once a context has been
        /// disposed.
        /// </summary>
        protected internal OracleConnection SingleConnection
        {
            get { return this._singleConnection; }
        }

        private void RetryForDeadLock(DbCommand command)
        {
            // Each attempt waits a random 100 to 999 ms (Next excludes its upper bound) and reruns
            // the command, returning on success. Another deadlock continues the loop until attempt
            // DeadlockRetryCount, whose deadlock is rethrown; any other Oracle error is rethrown
            // at once, and non-Oracle exceptions propagate as they are. Example: with 5 retries
            // the command runs at most 6 times, counting the first call in Run, and sleeps at most
            // about 5 s.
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
                catch (OracleException ex)
                {
                    if (ex.Number == 60)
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

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected internal class SingleConnectionObject : IDisposable
        {
            private DataAccessBaseOracle _dal;

            //do not use this constructor
            private SingleConnectionObject() { }

            /// <summary>
            /// Replaces the instance's shared connection with a new one on
            /// AppContext.ConnectionString and opens it immediately, so the connection is live
            /// before the first GetData or Run in the context.
            /// </summary>
            internal SingleConnectionObject(DataAccessBaseOracle dal)
            {
                this._dal = dal;
                this._dal._runningWithinSingleConnection = true;
                this._dal._singleConnection = new OracleConnection();
                this._dal._singleConnection.ConnectionString = AppContext.ConnectionString;
                this._dal._singleConnection.Open();
            }
            
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Disposes the shared connection, sets the field to null, switches single-connection
            /// mode off and drops the link to the data-access object.
            /// </summary>
            protected void Dispose(bool dispose)
            {
                if (this._dal._singleConnection != null)
                    this._dal._singleConnection.Dispose();
                this._dal._singleConnection = null;
                this._dal._runningWithinSingleConnection = false;
                this._dal = null;
            }
        }
    }
}
