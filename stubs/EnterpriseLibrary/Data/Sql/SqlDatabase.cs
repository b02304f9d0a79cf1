// Stand-in for Microsoft Enterprise Library Data Access Application Block: SqlDatabase.
// Runs on System.Data.SqlClient.
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Microsoft.Practices.EnterpriseLibrary.Data.Sql
{
    /// <summary>
    /// A SQL Server database through System.Data.SqlClient; parameter names get the "@" prefix.
    /// </summary>
    public class SqlDatabase : Database
    {
        public SqlDatabase(string connectionString)
            : base(connectionString, SqlClientFactory.Instance)
        {
        }

        /// <summary>
        /// An empty name comes back unchanged in this stub. Enterprise Library's SqlDatabase reads
        /// the first character without checking the length, so there an empty name throws.
        /// </summary>
        public override string BuildParameterName(string name)
        {
            if (name == null) throw new ArgumentNullException("name");
            if (name.Length > 0 && name[0] != '@')
                return "@" + name;
            return name;
        }

        public void AddInParameter(DbCommand command, string name, SqlDbType dbType, object value)
        {
            AddParameter(command, name, dbType, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Default, value);
        }

        public void AddInParameter(DbCommand command, string name, SqlDbType dbType)
        {
            AddParameter(command, name, dbType, 0, ParameterDirection.Input, true, 0, 0, String.Empty, DataRowVersion.Default, null);
        }

        public void AddOutParameter(DbCommand command, string name, SqlDbType dbType, int size)
        {
            AddParameter(command, name, dbType, size, ParameterDirection.Output, true, 0, 0, String.Empty, DataRowVersion.Default, DBNull.Value);
        }

        public virtual void AddParameter(DbCommand command, string name, SqlDbType dbType, int size,
            ParameterDirection direction, bool nullable, byte precision, byte scale, string sourceColumn,
            DataRowVersion sourceVersion, object value)
        {
            if (command == null) throw new ArgumentNullException("command");
            SqlParameter parameter = (SqlParameter)CreateParameter(name);
            parameter.SqlDbType = dbType;
            parameter.Size = size;
            parameter.Value = value ?? DBNull.Value;
            parameter.Direction = direction;
            parameter.IsNullable = nullable;
            parameter.Precision = precision;
            parameter.Scale = scale;
            parameter.SourceColumn = sourceColumn;
            parameter.SourceVersion = sourceVersion;
            command.Parameters.Add(parameter);
        }
    }
}
