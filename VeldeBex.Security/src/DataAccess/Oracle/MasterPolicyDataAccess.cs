/*
 * Reads and updates master policy settings and application settings through the inherited POSDB
 * object. Save calls one update procedure per changed row, user-setting rows first and then
 * system-setting rows, and stamps each with the same modifier and time. The other methods read
 * views or a single value through GetDataSet and GetScalar, including the user id of the user
 * named SYSTEM.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Types.Security;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace VeldeBex.Security.DataAccess.Oracle
{
    /// <summary>
    /// Data Access Layer for Master Policy
    /// </summary>
    public class MasterPolicyDataAccess : DataAccessBaseOracle, IMasterPolicyDataAccess
    {
        /// <summary>
        /// Gets the list of master policies to be shown to the user
        /// </summary>
        /// <param name="columnsToFetch">Which columns in the view do we need</param>
        /// <param name="criteria">filter criteria</param>
        /// <param name="sortOrder">Sort order</param>
        /// <returns>DataSet of the master policies</returns>
        public DataSet GetMasterPolicy(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            DataSet ds = null;
            ds = GetDataSet("V_PSITE_MASTERPOLICY", columnsToFetch, criteria, sortOrder);
            return ds;
        }

        /// <summary>
        /// Each row must have PolicySettingCode, Value and DataVersion columns. The row's own
        /// DataVersion is sent along with the shared modifiedBy and modifiedOn. Null lists throw at
        /// the foreach, and empty lists issue no calls.
        /// </summary>
        public void Save(List<DataRow> updatedUserSettingRows, List<DataRow> updatedSystemSettingRows, 
            int modifiedBy, DateTime modifiedOn)
        {
            string sqlCommand;
            DbCommand dbCommand;
            foreach (DataRow dr in updatedUserSettingRows)
            {
                sqlCommand = "P_PSITE_MASTERPOLICY_UPD";
                dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
                this.POSDB.AddInParameter(dbCommand, "p_policysettingcode", DbType.String, dr["PolicySettingCode"]);
                // Value is converted with ToString before binding, so the procedure receives text
                // whatever type the column holds.
                this.POSDB.AddInParameter(dbCommand, "p_value", DbType.String, dr["Value"].ToString());
                this.POSDB.AddInParameter(dbCommand, "p_lastmodifiedbyid", DbType.Int32, modifiedBy);
                this.POSDB.AddInParameter(dbCommand, "p_lastmodifiedon", DbType.DateTime, modifiedOn);
                this.POSDB.AddInParameter(dbCommand, "p_dataversion", DbType.Int64, dr["DataVersion"]);
                this.POSDB.ExecuteNonQuery(dbCommand);
            }

            // System-setting rows go through the same procedure with the same parameters as the
            // user-setting rows above.
            foreach (DataRow dr in updatedSystemSettingRows)
            {
                sqlCommand = "P_PSITE_MASTERPOLICY_UPD";
                dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
                this.POSDB.AddInParameter(dbCommand, "p_policysettingcode", DbType.String, dr["PolicySettingCode"]);
                this.POSDB.AddInParameter(dbCommand, "p_value", DbType.String, dr["Value"].ToString());
                this.POSDB.AddInParameter(dbCommand, "p_lastmodifiedbyid", DbType.Int32, modifiedBy);
                this.POSDB.AddInParameter(dbCommand, "p_lastmodifiedon", DbType.DateTime, modifiedOn);
                this.POSDB.AddInParameter(dbCommand, "p_dataversion", DbType.Int64, dr["DataVersion"]);
                this.POSDB.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Reads V_PSITE_APPSETTING with the caller's columns, filter and sort.
        /// </summary>
        public DataSet GetAppSetting(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            DataSet ds = null;
            ds = this.GetDataSet("V_PSITE_APPSETTING", columnsToFetch, criteria, order);
            return ds;
        }
        /// <summary>
        /// Updates one application setting found by its short code; only the short code passes
        /// through CLRToDBValueConverter, and the value is bound as given.
        /// </summary>
        public void UpdateAppSettingValue(string shortCode, string value, DateTime lastModifiedOn, int lastModifiedById)
        {
            string sqlCommand = "";
                     
            sqlCommand = "P_PSITE_APPSETTING_UPD";
           
            DbCommand dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
            this.POSDB.AddInParameter(dbCommand, "p_appsettingshortcode", DbType.String, CLRToDBValueConverter.ConvertString(shortCode));
            this.POSDB.AddInParameter(dbCommand, "p_value", DbType.String,value);
            this.POSDB.AddInParameter(dbCommand, "p_lastmodifiedon", DbType.DateTime, lastModifiedOn);
            this.POSDB.AddInParameter(dbCommand, "p_lastmodifiedbyid", DbType.Int32, lastModifiedById);
         
            this.POSDB.ExecuteNonQuery(dbCommand);
            this.POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Reads the UserId of the v_AppUser row whose UserName is SYSTEM as a single value, then
        /// converts it with DBValueToCLRConverter.ToInt, passing 0 as its second argument.
        /// </summary>
        public int GetSystemUserId()
        {
            return DBValueToCLRConverter.ToInt(GetScalar("v_AppUser", 
	                                                     new ColumnList("UserId"), 
	                                                     new FilterCriteria(" UserName = 'SYSTEM'"), null), 0);		                                                    
		}

        public DataSet GetMyStore(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return this.GetDataSet("v_Store", columnsToFetch, criteria, order);
        }
    }
}
