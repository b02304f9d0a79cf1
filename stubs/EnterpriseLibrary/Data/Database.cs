// Stand-in for Microsoft Enterprise Library Data Access Application Block: the Database class.
// Runs commands through the ADO.NET provider factory of the concrete database.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Transactions;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>
    /// A database reached through an ADO.NET provider factory and a connection string.
    /// </summary>
    public abstract class Database
    {
        private readonly string connectionString;
        private readonly DbProviderFactory dbProviderFactory;

        protected Database(string connectionString, DbProviderFactory dbProviderFactory)
        {
            if (string.IsNullOrEmpty(connectionString))
                throw new ArgumentException("The connection string is empty.", "connectionString");
            if (dbProviderFactory == null)
                throw new ArgumentNullException("dbProviderFactory");
            this.connectionString = connectionString;
            this.dbProviderFactory = dbProviderFactory;
        }

        /// <summary>The connection string of this database.</summary>
        public string ConnectionString
        {
            get { return connectionString; }
        }

        /// <summary>The provider factory that makes connections, commands and adapters.</summary>
        public DbProviderFactory DbProviderFactory
        {
            get { return dbProviderFactory; }
        }

        /// <summary>A new, closed connection to this database.</summary>
        public virtual DbConnection CreateConnection()
        {
            DbConnection connection = dbProviderFactory.CreateConnection();
            connection.ConnectionString = ConnectionString;
            return connection;
        }

        public virtual DbCommand GetSqlStringCommand(string query)
        {
            if (string.IsNullOrEmpty(query))
                throw new ArgumentException("The query is empty.", "query");
            return CreateCommandByCommandType(CommandType.Text, query);
        }

        public virtual DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            if (string.IsNullOrEmpty(storedProcedureName))
                throw new ArgumentException("The stored procedure name is empty.", "storedProcedureName");
            return CreateCommandByCommandType(CommandType.StoredProcedure, storedProcedureName);
        }

        private DbCommand CreateCommandByCommandType(CommandType commandType, string commandText)
        {
            DbCommand command = dbProviderFactory.CreateCommand();
            command.CommandType = commandType;
            command.CommandText = commandText;
            return command;
        }

        /// <summary>The provider's form of a parameter name (e.g. "@" prefix for SQL Server).</summary>
        public virtual string BuildParameterName(string name)
        {
            return name;
        }

        protected DbParameter CreateParameter(string name)
        {
            DbParameter parameter = dbProviderFactory.CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            return parameter;
        }

        protected DbParameter CreateParameter(string name, DbType dbType, int size, ParameterDirection direction,
            bool nullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            DbParameter parameter = CreateParameter(name);
            ConfigureParameter(parameter, name, dbType, size, direction, nullable, precision, scale, sourceColumn, sourceVersion, value);
            return parameter;
        }

        protected virtual void ConfigureParameter(DbParameter param, string name, DbType dbType, int size,
            ParameterDirection direction, bool nullable, byte precision, byte scale, string sourceColumn,
            DataRowVersion sourceVersion, object value)
        {
            param.DbType = dbType;
            param.Size = size;
            param.Value = value ?? DBNull.Value;
            param.Direction = direction;
            param.IsNullable = nullable;
            param.SourceColumn = sourceColumn;
            param.SourceVersion = sourceVersion;
            IDbDataParameter dataParameter = param;
            dataParameter.Precision = precision;
            dataParameter.Scale = scale;
        }

        public virtual void AddParameter(DbCommand command, string name, DbType dbType, int size,
            ParameterDirection direction, bool nullable, byte precision, byte scale, string sourceColumn,
            DataRowVersion sourceVersion, object value)
        {
            if (command == null) throw new ArgumentNullException("command");
            DbParameter parameter = CreateParameter(name, dbType, size, direction, nullable, precision, scale, sourceColumn, sourceVersion, value);
            command.Parameters.Add(parameter);
        }

        public void AddParameter(DbCommand command, string name, DbType dbType, ParameterDirection direction,
            string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            AddParameter(command, name, dbType, 0, direction, false, 0, 0, sourceColumn, sourceVersion, value);
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType)
        {
            AddParameter(command, name, dbType, ParameterDirection.Input, String.Empty, DataRowVersion.Default, null);
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            AddParameter(command, name, dbType, ParameterDirection.Input, String.Empty, DataRowVersion.Default, value);
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, string sourceColumn, DataRowVersion sourceVersion)
        {
            AddParameter(command, name, dbType, 0, ParameterDirection.Input, true, 0, 0, sourceColumn, sourceVersion, null);
        }

        public void AddOutParameter(DbCommand command, string name, DbType dbType, int size)
        {
            AddParameter(command, name, dbType, size, ParameterDirection.Output, true, 0, 0, String.Empty, DataRowVersion.Default, DBNull.Value);
        }

        public virtual object GetParameterValue(DbCommand command, string name)
        {
            if (command == null) throw new ArgumentNullException("command");
            return command.Parameters[BuildParameterName(name)].Value;
        }

        public virtual void SetParameterValue(DbCommand command, string parameterName, object value)
        {
            if (command == null) throw new ArgumentNullException("command");
            command.Parameters[BuildParameterName(parameterName)].Value = value ?? DBNull.Value;
        }

        // ---- running commands ------------------------------------------------------------

        /// <summary>
        /// An open connection for one command: the one shared by the ambient System.Transactions
        /// transaction when there is one (kept open until that transaction ends), else a new one
        /// that the caller disposes.
        /// </summary>
        private ConnectionHolder GetOpenConnection()
        {
            ConnectionWrapper sharedWrapper = TransactionScopeConnections.GetConnection(this);
            DbConnection shared = sharedWrapper == null ? null : sharedWrapper.Connection;
            if (shared != null)
                return new ConnectionHolder(shared, false);
            DbConnection connection = CreateConnection();
            try
            {
                connection.Open();
            }
            catch
            {
                connection.Dispose();
                throw;
            }
            return new ConnectionHolder(connection, true);
        }

        private sealed class ConnectionHolder : IDisposable
        {
            public readonly DbConnection Connection;
            private readonly bool dispose;

            public ConnectionHolder(DbConnection connection, bool dispose)
            {
                Connection = connection;
                this.dispose = dispose;
            }

            public void Dispose()
            {
                if (dispose) Connection.Dispose();
            }
        }

        protected static void PrepareCommand(DbCommand command, DbConnection connection)
        {
            if (command == null) throw new ArgumentNullException("command");
            if (connection == null) throw new ArgumentNullException("connection");
            command.Connection = connection;
        }

        protected static void PrepareCommand(DbCommand command, DbTransaction transaction)
        {
            if (command == null) throw new ArgumentNullException("command");
            if (transaction == null) throw new ArgumentNullException("transaction");
            PrepareCommand(command, transaction.Connection);
            command.Transaction = transaction;
        }

        public virtual int ExecuteNonQuery(DbCommand command)
        {
            using (ConnectionHolder holder = GetOpenConnection())
            {
                PrepareCommand(command, holder.Connection);
                return command.ExecuteNonQuery();
            }
        }

        public virtual int ExecuteNonQuery(DbCommand command, DbTransaction transaction)
        {
            PrepareCommand(command, transaction);
            return command.ExecuteNonQuery();
        }

        public virtual int ExecuteNonQuery(CommandType commandType, string commandText)
        {
            using (DbCommand command = CreateCommandByCommandType(commandType, commandText))
                return ExecuteNonQuery(command);
        }

        public virtual int ExecuteNonQuery(DbTransaction transaction, CommandType commandType, string commandText)
        {
            using (DbCommand command = CreateCommandByCommandType(commandType, commandText))
                return ExecuteNonQuery(command, transaction);
        }

        public virtual object ExecuteScalar(DbCommand command)
        {
            using (ConnectionHolder holder = GetOpenConnection())
            {
                PrepareCommand(command, holder.Connection);
                return command.ExecuteScalar();
            }
        }

        public virtual object ExecuteScalar(DbCommand command, DbTransaction transaction)
        {
            PrepareCommand(command, transaction);
            return command.ExecuteScalar();
        }

        public virtual object ExecuteScalar(CommandType commandType, string commandText)
        {
            using (DbCommand command = CreateCommandByCommandType(commandType, commandText))
                return ExecuteScalar(command);
        }

        public virtual object ExecuteScalar(DbTransaction transaction, CommandType commandType, string commandText)
        {
            using (DbCommand command = CreateCommandByCommandType(commandType, commandText))
                return ExecuteScalar(command, transaction);
        }

        /// <summary>
        /// Runs the command and returns its reader; closing the reader closes the connection
        /// unless the connection belongs to an ambient transaction.
        /// </summary>
        public virtual IDataReader ExecuteReader(DbCommand command)
        {
            ConnectionHolder holder = GetOpenConnection();
            try
            {
                PrepareCommand(command, holder.Connection);
                if (Transaction.Current != null)
                    return new DataReaderWrapper(command.ExecuteReader());
                return new DataReaderWrapper(command.ExecuteReader(CommandBehavior.CloseConnection));
            }
            catch
            {
                holder.Dispose();
                throw;
            }
        }

        public virtual IDataReader ExecuteReader(DbCommand command, DbTransaction transaction)
        {
            PrepareCommand(command, transaction);
            return new DataReaderWrapper(command.ExecuteReader());
        }

        public IDataReader ExecuteReader(CommandType commandType, string commandText)
        {
            DbCommand command = CreateCommandByCommandType(commandType, commandText);
            return ExecuteReader(command);
        }

        public virtual DataSet ExecuteDataSet(DbCommand command)
        {
            DataSet dataSet = new DataSet();
            dataSet.Locale = CultureInfo.InvariantCulture;
            LoadDataSet(command, dataSet, "Table");
            return dataSet;
        }

        public virtual DataSet ExecuteDataSet(DbCommand command, DbTransaction transaction)
        {
            DataSet dataSet = new DataSet();
            dataSet.Locale = CultureInfo.InvariantCulture;
            LoadDataSet(command, dataSet, "Table", transaction);
            return dataSet;
        }

        public virtual DataSet ExecuteDataSet(CommandType commandType, string commandText)
        {
            using (DbCommand command = CreateCommandByCommandType(commandType, commandText))
                return ExecuteDataSet(command);
        }

        public virtual DataSet ExecuteDataSet(DbTransaction transaction, CommandType commandType, string commandText)
        {
            using (DbCommand command = CreateCommandByCommandType(commandType, commandText))
                return ExecuteDataSet(command, transaction);
        }

        public virtual void LoadDataSet(DbCommand command, DataSet dataSet, string tableName)
        {
            LoadDataSet(command, dataSet, new string[] { tableName });
        }

        public virtual void LoadDataSet(DbCommand command, DataSet dataSet, string tableName, DbTransaction transaction)
        {
            LoadDataSet(command, dataSet, new string[] { tableName }, transaction);
        }

        public virtual void LoadDataSet(DbCommand command, DataSet dataSet, string[] tableNames)
        {
            using (ConnectionHolder holder = GetOpenConnection())
            {
                PrepareCommand(command, holder.Connection);
                DoLoadDataSet(command, dataSet, tableNames);
            }
        }

        public virtual void LoadDataSet(DbCommand command, DataSet dataSet, string[] tableNames, DbTransaction transaction)
        {
            PrepareCommand(command, transaction);
            DoLoadDataSet(command, dataSet, tableNames);
        }

        public virtual void LoadDataSet(CommandType commandType, string commandText, DataSet dataSet, string[] tableNames)
        {
            using (DbCommand command = CreateCommandByCommandType(commandType, commandText))
                LoadDataSet(command, dataSet, tableNames);
        }

        public virtual void LoadDataSet(CommandType commandType, string commandText, DataSet dataSet, string tableName)
        {
            LoadDataSet(commandType, commandText, dataSet, new string[] { tableName });
        }

        public void LoadDataSet(DbTransaction transaction, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames)
        {
            using (DbCommand command = CreateCommandByCommandType(commandType, commandText))
                LoadDataSet(command, dataSet, tableNames, transaction);
        }

        /// <summary>
        /// Fills the data set; the n-th result set goes to the n-th table name.
        /// </summary>
        private void DoLoadDataSet(DbCommand command, DataSet dataSet, string[] tableNames)
        {
            if (tableNames == null) throw new ArgumentNullException("tableNames");
            if (tableNames.Length == 0) throw new ArgumentException("No table names given.", "tableNames");
            if (dataSet == null) throw new ArgumentNullException("dataSet");
            for (int i = 0; i < tableNames.Length; i++)
            {
                if (string.IsNullOrEmpty(tableNames[i]))
                    throw new ArgumentException("A table name is empty.", "tableNames[" + i + "]");
            }

            using (DbDataAdapter adapter = GetDataAdapter(UpdateBehavior.Standard))
            {
                ((IDbDataAdapter)adapter).SelectCommand = command;
                string systemCreatedTableNameRoot = "Table";
                for (int i = 0; i < tableNames.Length; i++)
                {
                    string systemCreatedTableName = (i == 0) ? systemCreatedTableNameRoot : systemCreatedTableNameRoot + i;
                    adapter.TableMappings.Add(systemCreatedTableName, tableNames[i]);
                }
                adapter.Fill(dataSet);
            }
        }

        /// <summary>
        /// Writes the inserted, updated and deleted rows of a table back through the given commands.
        /// </summary>
        public int UpdateDataSet(DataSet dataSet, string tableName, DbCommand insertCommand, DbCommand updateCommand,
            DbCommand deleteCommand, UpdateBehavior updateBehavior)
        {
            using (ConnectionHolder holder = GetOpenConnection())
            {
                if (updateBehavior == UpdateBehavior.Transactional && Transaction.Current == null)
                {
                    DbTransaction transaction = holder.Connection.BeginTransaction();
                    try
                    {
                        int rows = UpdateDataSet(dataSet, tableName, insertCommand, updateCommand, deleteCommand, transaction);
                        transaction.Commit();
                        return rows;
                    }
                    catch
                    {
                        transaction.Rollback();
                        throw;
                    }
                }
                if (insertCommand != null) PrepareCommand(insertCommand, holder.Connection);
                if (updateCommand != null) PrepareCommand(updateCommand, holder.Connection);
                if (deleteCommand != null) PrepareCommand(deleteCommand, holder.Connection);
                return DoUpdateDataSet(updateBehavior, dataSet, tableName, insertCommand, updateCommand, deleteCommand);
            }
        }

        public int UpdateDataSet(DataSet dataSet, string tableName, DbCommand insertCommand, DbCommand updateCommand,
            DbCommand deleteCommand, DbTransaction transaction)
        {
            if (insertCommand != null) PrepareCommand(insertCommand, transaction);
            if (updateCommand != null) PrepareCommand(updateCommand, transaction);
            if (deleteCommand != null) PrepareCommand(deleteCommand, transaction);
            return DoUpdateDataSet(UpdateBehavior.Transactional, dataSet, tableName, insertCommand, updateCommand, deleteCommand);
        }

        private int DoUpdateDataSet(UpdateBehavior behavior, DataSet dataSet, string tableName, DbCommand insertCommand,
            DbCommand updateCommand, DbCommand deleteCommand)
        {
            if (string.IsNullOrEmpty(tableName)) throw new ArgumentException("The table name is empty.", "tableName");
            if (dataSet == null) throw new ArgumentNullException("dataSet");
            if (insertCommand == null && updateCommand == null && deleteCommand == null)
                throw new ArgumentException("At least one command is needed.");

            using (DbDataAdapter adapter = GetDataAdapter(behavior))
            {
                IDbDataAdapter explicitAdapter = adapter;
                if (insertCommand != null) explicitAdapter.InsertCommand = insertCommand;
                if (updateCommand != null) explicitAdapter.UpdateCommand = updateCommand;
                if (deleteCommand != null) explicitAdapter.DeleteCommand = deleteCommand;
                return adapter.Update(dataSet.Tables[tableName]);
            }
        }

        /// <summary>A data adapter of this provider; Continue keeps going past a failing row.</summary>
        public DbDataAdapter GetDataAdapter()
        {
            return GetDataAdapter(UpdateBehavior.Standard);
        }

        protected DbDataAdapter GetDataAdapter(UpdateBehavior updateBehavior)
        {
            DbDataAdapter adapter = dbProviderFactory.CreateDataAdapter();
            // Continue is done here by setting ContinueUpdateOnError on the adapter of every
            // provider. The Enterprise Library class instead calls a virtual SetUpRowUpdatedEvent,
            // which does nothing in Database and which SqlDatabase overrides to mark a failing row
            // and skip it, so there a GenericDatabase with Continue still stops at the first
            // failing row.
            if (updateBehavior == UpdateBehavior.Continue)
                adapter.ContinueUpdateOnError = true;
            return adapter;
        }
    }

    /// <summary>How UpdateDataSet treats a failing row.</summary>
    public enum UpdateBehavior
    {
        Standard,
        Continue,
        Transactional
    }

    /// <summary>
    /// One open connection per ambient System.Transactions transaction and connection string,
    /// closed when the transaction completes.
    /// </summary>
    public static class TransactionScopeConnections
    {
        private static readonly Dictionary<Transaction, Dictionary<string, DbConnection>> transactionConnections =
            new Dictionary<Transaction, Dictionary<string, DbConnection>>();

        public static ConnectionWrapper GetConnection(Database db)
        {
            Transaction currentTransaction = Transaction.Current;
            if (currentTransaction == null)
                return null;

            Dictionary<string, DbConnection> connectionList;
            lock (transactionConnections)
            {
                if (!transactionConnections.TryGetValue(currentTransaction, out connectionList))
                {
                    connectionList = new Dictionary<string, DbConnection>();
                    transactionConnections.Add(currentTransaction, connectionList);
                    currentTransaction.TransactionCompleted += OnTransactionCompleted;
                }
            }

            lock (connectionList)
            {
                DbConnection connection;
                if (!connectionList.TryGetValue(db.ConnectionString, out connection))
                {
                    connection = db.CreateConnection();
                    connection.Open();
                    connectionList.Add(db.ConnectionString, connection);
                }
                return new ConnectionWrapper(connection);
            }
        }

        private static void OnTransactionCompleted(object sender, TransactionEventArgs e)
        {
            Dictionary<string, DbConnection> connectionList;
            lock (transactionConnections)
            {
                if (!transactionConnections.TryGetValue(e.Transaction, out connectionList))
                    return;
                transactionConnections.Remove(e.Transaction);
            }
            lock (connectionList)
            {
                foreach (DbConnection connection in connectionList.Values)
                    connection.Dispose();
            }
        }
    }
}
