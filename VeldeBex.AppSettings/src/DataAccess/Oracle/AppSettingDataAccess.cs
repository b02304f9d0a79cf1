using System;
using System.Data;
using System.Data.Common;

using VeldeBex.Core;
using VeldeBex.Types.AppSettings;

namespace VeldeBex.AppSettings.DataAccess.Oracle
{
    /// <summary>
    /// Oracle implementation of the same contract. It reads V_PSITE_APPSETTING and writes through
    /// P_PSITE_APPSETTING_UPD.
    /// </summary>
    public class AppSettingDataAccess : DataAccessBaseOracle, IAppSettingDataAccess
    {
        #region Public Methods
        public DataSet GetApplicationSettings(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            DataSet dstReturnValue = null;

            dstReturnValue = base.GetDataSet("V_PSITE_APPSETTING", columnsToFetch, criteria, order);

            return dstReturnValue;
        }

        public void SaveApplicationSettings(DataTable settings, int modifiedBy, DateTime modifiedOn)
        {
            const string storedProcName = "P_PSITE_APPSETTING_UPD";

            //Do not proceed if the table is null
            if (settings != null)
            {
                //Cycle through all rows 
                foreach (DataRow drowAppSetting in settings.Rows)
                {
                    // Every row is sent regardless of RowState, each with its own command. An
                    // exception stops the loop at that row.
                    DbCommand cmdSettingUpdate = null;

                    //Save the row to database. Note settings collection Update method always does an insert.
                    //Since an update needs to be executed, a manual execution is required here.
                    cmdSettingUpdate = base.POSDB.GetStoredProcCommand(storedProcName);
                    // The procedure parameters are p_-prefixed, but the row columns are still read
                    // by the shared names AppSettingShortCode and Value.
                    base.POSDB.AddInParameter(cmdSettingUpdate, "p_appsettingshortcode", DbType.String, drowAppSetting["AppSettingShortCode"]);
                    // DBNull becomes an empty string through ToString(), so a cleared value is
                    // passed as "" and not as NULL.
                    base.POSDB.AddInParameter(cmdSettingUpdate, "p_value", DbType.String, drowAppSetting["Value"].ToString());
                    base.POSDB.AddInParameter(cmdSettingUpdate, "p_lastmodifiedbyid", DbType.Int32, modifiedBy);
                    base.POSDB.AddInParameter(cmdSettingUpdate, "p_lastmodifiedon", DbType.DateTime, modifiedOn);
                    base.POSDB.ExecuteNonQuery(cmdSettingUpdate);
                }
            }
        }
        #endregion
    }
}
