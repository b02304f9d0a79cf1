// Stand-in for Microsoft Enterprise Library Data Access Application Block: DatabaseFactory.
// Builds a Database from a named connection string of the program's configuration.
using System;
using System.Configuration;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>
    /// Creates the Database for a connection string named in the &lt;connectionStrings&gt;
    /// section of the current configuration: SqlDatabase for System.Data.SqlClient (or no
    /// provider), a GenericDatabase on the registered provider factory otherwise.
    /// </summary>
    public static class DatabaseFactory
    {
        public static Database CreateDatabase(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("The database name is empty.", "name");

            ConfigurationManager.RefreshSection("connectionStrings");
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
            if (settings == null)
                throw new ConfigurationErrorsException("The connection string '" + name + "' is not in the configuration.");

            string providerName = settings.ProviderName;
            if (string.IsNullOrEmpty(providerName) || providerName == "System.Data.SqlClient")
                return new SqlDatabase(settings.ConnectionString);
            return new GenericDatabase(settings.ConnectionString, DbProviderFactories.GetFactory(providerName));
        }
    }
}
