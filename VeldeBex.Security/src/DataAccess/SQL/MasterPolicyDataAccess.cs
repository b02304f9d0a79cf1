/*
 * Reads and updates master policy settings and application settings through the inherited POSDB
 * database. Save makes one spMDMasterPolicyUpd call per row, first for the user-setting rows and
 * then for the system-setting rows. Each call is stamped with the same modifier and time and with
 * the row's own DataVersion. Reads pass their arguments to the inherited GetDataSet or GetScalar
 * with a fixed view name.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Security;
using SortOrder = VeldeBex.Core.SortOrder;

#endregion

namespace VeldeBex.Security.DataAccess.SQL
{
	/// <summary>
	/// Data Access class for the view 'v_MasterPolicy'.
	/// </summary>
	public class MasterPolicyDataAccess : DataAccessBaseSQL, IMasterPolicyDataAccess
	{
		/// <summary>
		/// Unlike LocalPolicyDataAccess.GetMasterPolicy, this honours the caller's sortOrder.
		/// </summary>
		public DataSet GetMasterPolicy(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
		{
			DataSet ds = null;

			
			ds = this.GetDataSet("v_MDMasterPolicy", columnsToFetch, criteria, sortOrder);
			
			
			return ds;
		}
		
		/// <summary>
		/// Every row must carry PolicySettingCode, Value and DataVersion columns; empty lists send
		/// nothing. For two user rows and one system row, three update calls run in that order.
		/// </summary>
		public void Save(System.Collections.Generic.List<DataRow> updatedUserSettingRows, 
			System.Collections.Generic.List<DataRow> updatedSystemSettingRows,
			int modifiedBy, DateTime modifiedOn)
		{
			string sqlCommand;
			DbCommand dbCommand;
			
			foreach (DataRow dr in updatedUserSettingRows)
			{
				sqlCommand = "spMDMasterPolicyUpd";

				dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
				this.POSDB.AddInParameter(dbCommand, "PolicySettingCode", DbType.String, dr["PolicySettingCode"]);
				// Value is sent as its ToString() text, so a row of any column type is accepted.
				this.POSDB.AddInParameter(dbCommand, "Value", DbType.String, dr["Value"].ToString());
				this.POSDB.AddInParameter(dbCommand, "LastModifiedById", DbType.Int32, modifiedBy);
				this.POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, modifiedOn);
				// DataVersion is taken from each row, not from a method argument, so rows with
				// different versions can be saved in one call.
				this.POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, dr["DataVersion"]);

				this.POSDB.ExecuteNonQuery(dbCommand);
			}

			foreach (DataRow dr in updatedSystemSettingRows)
			{
				sqlCommand = "spMDMasterPolicyUpd";

				dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
				this.POSDB.AddInParameter(dbCommand, "PolicySettingCode", DbType.String, dr["PolicySettingCode"]);
				this.POSDB.AddInParameter(dbCommand, "Value", DbType.String, dr["Value"].ToString());
				this.POSDB.AddInParameter(dbCommand, "LastModifiedById", DbType.Int32, modifiedBy);
				this.POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, modifiedOn);
				this.POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, dr["DataVersion"]);

				this.POSDB.ExecuteNonQuery(dbCommand);

			}
		}

		public DataSet GetAppSetting(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
		{
			DataSet ds = null;

			ds = this.GetDataSet("v_MDAppSetting", columnsToFetch, criteria, order);

			return ds;
		}

		public void UpdateAppSettingValue(string shortCode, string value, DateTime lastModifiedOn, int lastModifiedById)
		{
			string sqlCommand = "";

			sqlCommand = "spMDAppSettingUpd";

			DbCommand dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
			// Only the short code passes through ConvertString; value is bound exactly as given.
			this.POSDB.AddInParameter(dbCommand, "AppSettingShortCode", DbType.String, CLRToDBValueConverter.ConvertString(shortCode));
			this.POSDB.AddInParameter(dbCommand, "Value", DbType.String, value);
			this.POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, lastModifiedOn);
			this.POSDB.AddInParameter(dbCommand, "LastModifiedById", DbType.Int32, lastModifiedById);
			this.POSDB.ExecuteNonQuery(dbCommand);
		}

		public int GetSystemUserId()
		{
			// Looks up the UserId of the user named 'SYSTEM' in v_AppUser, passing 0 as the
			// fallback to ToInt.
			return DBValueToCLRConverter.ToInt(this.GetScalar("v_AppUser", new ColumnList("UserId"), new FilterCriteria("UserName = 'SYSTEM'"), null), 0);
		}

		public DataSet GetMyStore(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
		{
			// Store rows come from the v_Store view with the caller's columns, filter and order.
			return this.GetDataSet("v_Store", columnsToFetch, criteria, order);
		}
	}
}
