// Stand-in for the Oracle data provider (ODP.NET): OracleConnection. No Oracle server exists on
// this system (the program runs on SQL Server), so Open fails with an OracleException.
using System;
using System.Data;
using System.Data.Common;

#if ODP_UNMANAGED
namespace Oracle.DataAccess.Client
#else
namespace Oracle.ManagedDataAccess.Client
#endif
{
    /// <summary>A connection to an Oracle database; opening it always fails here.</summary>
    public sealed class OracleConnection : DbConnection, ICloneable
    {
        /// <summary>ORA-12541: TNS:no listener.</summary>
        internal const int NoListenerErrorNumber = 12541;

        private string connectionString = string.Empty;

        public OracleConnection()
        {
        }

        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? string.Empty; }
        }

        public override string Database
        {
            get { return string.Empty; }
        }

        public override string DataSource
        {
            get
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = connectionString;
                object dataSource;
                return builder.TryGetValue("Data Source", out dataSource) ? Convert.ToString(dataSource) : string.Empty;
            }
        }

        public override string ServerVersion
        {
            get { throw new InvalidOperationException("Connection must be open for this operation."); }
        }

        /// <summary>Always Closed: no connection can be opened.</summary>
        public override ConnectionState State
        {
            get { return ConnectionState.Closed; }
        }

        /// <summary>Fails: there is no Oracle server on this system.</summary>
        public override void Open()
        {
            throw new OracleException(NoListenerErrorNumber,
                "ORA-12541: TNS:no listener. No Oracle server is available on this system; the program runs on SQL Server.");
        }

        public override void Close()
        {
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new InvalidOperationException("Connection must be open for this operation.");
        }

        public new OracleTransaction BeginTransaction()
        {
            return BeginTransaction(IsolationLevel.ReadCommitted);
        }

        public new OracleTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            return (OracleTransaction)BeginDbTransaction(isolationLevel);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new InvalidOperationException("Connection must be open for this operation.");
        }

        public new OracleCommand CreateCommand()
        {
            return new OracleCommand(string.Empty, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        protected override DbProviderFactory DbProviderFactory
        {
            get { return OracleClientFactory.Instance; }
        }

        public object Clone()
        {
            return new OracleConnection(connectionString);
        }
    }

    /// <summary>Makes the provider's objects for generic ADO.NET code.</summary>
    public sealed class OracleClientFactory : DbProviderFactory
    {
        public static readonly OracleClientFactory Instance = new OracleClientFactory();

        public override DbCommand CreateCommand()
        {
            return new OracleCommand();
        }

        public override DbConnection CreateConnection()
        {
            return new OracleConnection();
        }

        public override DbParameter CreateParameter()
        {
            return new OracleParameter();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new OracleDataAdapter();
        }

        public override DbCommandBuilder CreateCommandBuilder()
        {
            throw new NotSupportedException("The Oracle stand-in has no command builder.");
        }
    }

    /// <summary>An error reported by the Oracle provider, with its ORA error number.</summary>
    [Serializable]
    public sealed class OracleException : DbException
    {
        private readonly int number;

        internal OracleException(int number, string message)
            : base(message)
        {
            this.number = number;
        }

        public int Number
        {
            get { return number; }
        }

        public override int ErrorCode
        {
            get { return number; }
        }
    }

    /// <summary>A transaction on an open connection (never reached: no connection opens).</summary>
    public sealed class OracleTransaction : DbTransaction
    {
        private readonly OracleConnection connection;
        private readonly IsolationLevel isolationLevel;

        internal OracleTransaction(OracleConnection connection, IsolationLevel isolationLevel)
        {
            this.connection = connection;
            this.isolationLevel = isolationLevel;
        }

        public new OracleConnection Connection
        {
            get { return connection; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return isolationLevel; }
        }

        public override void Commit()
        {
            throw new InvalidOperationException("Connection must be open for this operation.");
        }

        public override void Rollback()
        {
            throw new InvalidOperationException("Connection must be open for this operation.");
        }
    }
}
