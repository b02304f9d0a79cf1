namespace Common.DataSync.DataAccess.SQL
{
    using System;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// Licence data and store parent reads of the SQL Server store database. The company's
    /// licence data is kept in StoreParent.LD and its site allocation in StoreParent.CmpAlloc.
    /// </summary>
    public partial class SessionManagerDataAccess
    {
        /// <summary>
        /// The site allocation bytes of the company; an empty array when none is stored.
        /// </summary>
        public byte[] GetLicenseAllocation_Local()
        {
            DbCommand command = POSDB.GetSqlStringCommand("SELECT CmpAlloc FROM StoreParent");
            command.CommandTimeout = _commandTimeout;
            object value = POSDB.ExecuteScalar(command);
            if (value == null || value == DBNull.Value)
                return new byte[0];
            return (byte[])value;
        }

        /// <summary>
        /// The company's licence data, in column SW_LicenseData.
        /// </summary>
        public DataSet GetLicenseData_Local()
        {
            return GetDataSet("SELECT LD AS SW_LicenseData FROM StoreParent");
        }

        /// <summary>
        /// Writes the company's licence data to every SiteParent row of the web database.
        /// </summary>
        public void UpdateLICSData_Siteparent_Web(string licenseData)
        {
            DbCommand command = WebDB.GetSqlStringCommand("UPDATE SiteParent SET LD = @LD");
            WebDB.AddInParameter(command, "@LD", DbType.String, (object)licenseData ?? DBNull.Value);
            WebDB.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Writes the encrypted allocation of one site to its web Site row.
        /// </summary>
        public void UpdateLicenseAllocation_Web(int storeId, string licenseAllocation)
        {
            DbCommand command = WebDB.GetSqlStringCommand("UPDATE Site SET TI = @TI WHERE StoreId = @StoreId");
            WebDB.AddInParameter(command, "@TI", DbType.String, (object)licenseAllocation ?? DBNull.Value);
            WebDB.AddInParameter(command, "@StoreId", DbType.Int32, storeId);
            WebDB.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Stores the site allocation bytes of the company.
        /// </summary>
        public void UpdateLicsData(byte[] licsData)
        {
            DbCommand command = POSDB.GetSqlStringCommand("UPDATE StoreParent SET CmpAlloc = @CmpAlloc");
            POSDB.AddInParameter(command, "@CmpAlloc", DbType.Binary, (object)licsData ?? DBNull.Value);
            ExecuteNonQuery(command);
        }

        /// <summary>
        /// The local row of the site with this code.
        /// </summary>
        public DataSet GetSite_Local(int siteCode)
        {
            DbCommand command = POSDB.GetSqlStringCommand("SELECT * FROM v_Site WHERE StoreId = @StoreId");
            command.CommandTimeout = _commandTimeout;
            POSDB.AddInParameter(command, "@StoreId", DbType.Int32, siteCode);
            return GetDataSet(command);
        }

        /// <summary>
        /// The password policy of the store parent.
        /// </summary>
        public DataSet GetStoreParent_Local()
        {
            return GetDataSet("SELECT PasswordExpiryDays, IsStrongPassEnforced FROM StoreParent");
        }
    }
}
