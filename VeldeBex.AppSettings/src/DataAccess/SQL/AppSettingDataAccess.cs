using System;
using System.Data;
using System.Data.Common;

using VeldeBex.Core;
using VeldeBex.Types.AppSettings;

namespace VeldeBex.AppSettings.DataAccess.SQL
{
    /// <summary>
    /// SQL Server implementation. It reads from the v_MDAppSetting view and writes back through
    /// spMDAppSettingUpd, one row at a time.
    /// </summary>
    public class AppSettingDataAccess : DataAccessBaseSQL, IAppSettingDataAccess
    {
        #region Public Methods
        public DataSet GetApplicationSettings(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            DataSet dstReturnValue = null;

            dstReturnValue = base.GetDataSet("v_MDAppSetting", columnsToFetch, criteria, order);

            return dstReturnValue;
        }

        public void SaveApplicationSettings(DataTable settings, int modifiedBy, DateTime modifiedOn)
        {
            const string storedProcName = "spMDAppSettingUpd";

            //Do not proceed if the table is null
            if (settings != null)
            {
                //Cycle through all rows 
                foreach (DataRow drowAppSetting in settings.Rows)
                {
                    // Every row in the table is sent, whatever its RowState. Unchanged rows are
                    // written again and get the same modifier and timestamp.
                    DbCommand cmdSettingUpdate = null;

                    //Save the row to database. Note settings collection Update method always does an insert.
                    //Since an update needs to be executed, a manual execution is required here.
                    cmdSettingUpdate = base.POSDB.GetStoredProcCommand(storedProcName);
                    base.POSDB.AddInParameter(cmdSettingUpdate, "AppSettingShortCode", DbType.String, drowAppSetting["AppSettingShortCode"]);
                    // A DBNull value becomes an empty string through ToString(), so a cleared
                    // setting is saved as "" rather than NULL.
                    base.POSDB.AddInParameter(cmdSettingUpdate, "Value", DbType.String, drowAppSetting["Value"].ToString());
                    base.POSDB.AddInParameter(cmdSettingUpdate, "LastModifiedById", DbType.Int32, modifiedBy);
                    base.POSDB.AddInParameter(cmdSettingUpdate, "LastModifiedOn", DbType.DateTime, modifiedOn);
                    base.POSDB.ExecuteNonQuery(cmdSettingUpdate);
                }
            }
        }
        #endregion
    }
}
