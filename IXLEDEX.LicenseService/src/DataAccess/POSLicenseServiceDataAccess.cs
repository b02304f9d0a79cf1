using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;

namespace IXLEDEX.LicenseService.DataAccess
{
    /// <summary>
    /// Database access of the licence service: the POS database named by the connection
    /// "POSLiteSQL" of VeldeBex.config beside the service executable.
    /// </summary>
    public class POSLicenseServiceDataAccess
    {
        private const string ConnectionName = "POSLiteSQL";
        private readonly string _connectionString;

        public POSLicenseServiceDataAccess()
        {
            string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = Path.Combine(folder, "VeldeBex.config");
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            ConnectionStringSettings settings = config.ConnectionStrings.ConnectionStrings[ConnectionName];
            _connectionString = settings == null ? string.Empty : (settings.ConnectionString ?? string.Empty);
        }

        /// <summary>
        /// Server and database of the connection, without the credentials.
        /// </summary>
        public string DBConnection
        {
            get
            {
                try
                {
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(_connectionString);
                    return builder.DataSource + "/" + builder.InitialCatalog;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// True when a connection opens; otherwise the reason is returned through error.
        /// </summary>
        public bool IsDatabaseAvailable(ref string error)
        {
            if (string.IsNullOrEmpty(_connectionString))
            {
                error = "Connection '" + ConnectionName + "' is not configured in VeldeBex.config.";
                return false;
            }

            try
            {
                using (SqlConnection connection = new SqlConnection(_connectionString))
                {
                    connection.Open();
                }
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The licence server settings: MACHINENAME, PORT, DOMAIN, DOMAINUSERNAME, DOMAINPASSWORD.
        /// </summary>
        public DataSet GetLICSSettings()
        {
            DataSet result = new DataSet();
            using (SqlConnection connection = new SqlConnection(_connectionString))
            using (SqlDataAdapter adapter = new SqlDataAdapter(
                "SELECT MACHINENAME, PORT, DOMAIN, DOMAINUSERNAME, DOMAINPASSWORD FROM LICSSettings", connection))
            {
                adapter.Fill(result);
            }
            return result;
        }
    }
}
