using System.Data;
using VeldeBex.Core;

namespace NPOS.LicenseHelper.Business
{
    /// <summary>
    /// Reads the licence server settings (table LICSSettings) from the POS database.
    /// </summary>
    public class LICSSettingsDataAccess : DataAccessBaseSQL
    {
        /// <summary>
        /// One table with the columns MACHINENAME, PORT, DOMAIN, DOMAINUSERNAME and
        /// DOMAINPASSWORD; no row when no licence server is configured.
        /// </summary>
        public DataSet GetLICSSettings()
        {
            return GetDataSet("SELECT MACHINENAME, PORT, DOMAIN, DOMAINUSERNAME, DOMAINPASSWORD FROM LICSSettings");
        }
    }
}
