/*
 * Stores local policies, each a header row plus detail rows that pair a PolicySettingCode with a
 * Value. Save writes the header through an insert or update procedure. It then deletes every
 * detail row for that policy and re-inserts the user settings followed by the system settings, so
 * the header id must be known before the details are touched. Reads go through the inherited
 * GetDataSet on fixed views. Detail and master-policy reads are ordered by GroupDisplayOrder then
 * DisplayOrder, and detail reads split rows by PolicyType 'U' or 'S'.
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
	/// Data Access class for the table 'LocalPolicy'.
	/// </summary>
	public class LocalPolicyDataAccess : DataAccessBaseSQL, ILocalPolicyDataAccess
	{
		public DataSet GetLocalPolicies(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
		{
			DataSet ds = null;

			
			ds = this.GetDataSet("v_LocalPolicy", columnsToFetch, criteria, sortOrder);
			
			
			return ds;
		}

		/// <summary>
		/// The caller's sortOrder is not used. Rows always come back ordered by GroupDisplayOrder,
		/// then DisplayOrder.
		/// </summary>
		public DataSet GetMasterPolicy(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
		{
			DataSet ds = null;

			SortOrder sortOrderX = new SortOrder("GroupDisplayOrder","DisplayOrder");
			ds = this.GetDataSet("v_MDMasterPolicy", columnsToFetch, criteria, sortOrderX);

			return ds;
		}

		/// <summary>
		/// For localPolicyId 7 the filter text becomes "LocalPolicyId = 7 AND PolicyType = 'U'",
		/// selecting that policy's user-type detail rows.
		/// </summary>
		public DataSet GetConfiguredUserSettings(int localPolicyId, ColumnList columnsToFetch)
		{
			DataSet ds = null;

			SortOrder sortOrder = new SortOrder("GroupDisplayOrder","DisplayOrder");
			ds = this.GetDataSet("v_LocalPolicyDetails", columnsToFetch, 
				new FilterCriteria("LocalPolicyId = " + localPolicyId + " AND PolicyType = 'U'"), sortOrder);
			return ds;

		}

		/// <summary>
		/// This matches the user-settings read except that the filter selects PolicyType 'S'.
		/// </summary>
		public DataSet GetConfiguredSystemSettings(int localPolicyId, ColumnList columnsToFetch)
		{
			DataSet ds = null;

			SortOrder sortOrder = new SortOrder("GroupDisplayOrder","DisplayOrder");
			ds = this.GetDataSet("v_LocalPolicyDetails", columnsToFetch, 
				new FilterCriteria("LocalPolicyId = " + localPolicyId + " AND PolicyType = 'S'"), sortOrder);

			return ds;

		}

		/// <summary>
		/// Returns the policy id, as for AppUser saves: id above zero updates, anything else
		/// inserts. Both tables must be non-null and carry PolicySettingCode and Value columns; an
		/// empty table adds no rows of that kind.
		/// </summary>
		public int Save(int id, string name, string remarks, DataTable configuredUserSettings, DataTable configuredSystemSettings,
			int createdBy, DateTime createdOn, int modifiedBy, DateTime modifiedOn, long dataVersion)
		{
			string sqlCommand;
			DbCommand dbCommand;
			int newId = 0;
			
			if (id > 0) 
			{
				sqlCommand = "spLocalPolicyUpd";

				dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
				this.POSDB.AddInParameter(dbCommand, "LocalPolicyId", DbType.Int32, id);
				this.POSDB.AddInParameter(dbCommand, "LastModifiedById", DbType.Int32, modifiedBy);
				this.POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, modifiedOn);
				this.POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, dataVersion);
			}
			else 
			{
				sqlCommand = "spLocalPolicyIns";

				dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
				this.POSDB.AddInParameter(dbCommand, "CreatedById", DbType.Int32, createdBy);
				this.POSDB.AddInParameter(dbCommand, "CreatedOn", DbType.DateTime, createdOn);
				this.POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
			}

			this.POSDB.AddInParameter(dbCommand, "LocalPolicyName", DbType.String, name);
			this.POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, remarks);

			this.POSDB.ExecuteNonQuery(dbCommand);

			// newId must be settled here because the detail delete and inserts below are keyed on
			// it, including the key just created by an insert.
			if (id > 0) newId = id;
			else newId = int.Parse(this.POSDB.GetParameterValue(dbCommand, "NewId").ToString());
		
			//insert all settings
			//First delete existing

			sqlCommand = "spLocalPolicyDetailsDel";
			// Clearing the details first makes the stored set match exactly the rows passed in;
			// without it, each save would add the rows again. Tables of 3 and 2 rows give one
			// delete and five inserts.
			dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
			this.POSDB.AddInParameter(dbCommand, "LocalPolicyId", DbType.Int32, newId);
			this.POSDB.ExecuteNonQuery(dbCommand);

			//insert new setting values
			foreach (DataRow dr in configuredUserSettings.Rows)
			{
				sqlCommand = "spLocalPolicyDetailsIns";

				dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
				this.POSDB.AddInParameter(dbCommand, "LocalPolicyId", DbType.Int32, newId);
				this.POSDB.AddInParameter(dbCommand, "PolicySettingCode", DbType.String, dr["PolicySettingCode"]);
				this.POSDB.AddInParameter(dbCommand, "Value", DbType.String, dr["Value"]);

				this.POSDB.ExecuteNonQuery(dbCommand);

			}

			//insert new setting values
			foreach (DataRow dr in configuredSystemSettings.Rows)
			{
				sqlCommand = "spLocalPolicyDetailsIns";

				dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
				this.POSDB.AddInParameter(dbCommand, "LocalPolicyId", DbType.Int32, newId);
				this.POSDB.AddInParameter(dbCommand, "PolicySettingCode", DbType.String, dr["PolicySettingCode"]);
				this.POSDB.AddInParameter(dbCommand, "Value", DbType.String, dr["Value"]);

				this.POSDB.ExecuteNonQuery(dbCommand);

			}

			return newId;
		}
	
		public void Delete(int localPolicyId)
		{
			string sqlCommand;
			DbCommand dbCommand;

			sqlCommand = "spLocalPolicyDel";

			dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
			// The cast throws InvalidCastException unless the configured database produces SQL
			// Server commands.
			SqlCommand sqlCmd = (SqlCommand)dbCommand;
			this.POSDB.AddInParameter(sqlCmd, "LocalPolicyId", DbType.String, localPolicyId);

			this.POSDB.ExecuteNonQuery(sqlCmd);
		}

		/// <summary>
		/// Only roles with IsExtinct = 0 that belong to the policy are returned. Null column and
		/// sort arguments are handed to GetDataSet as they are.
		/// </summary>
		public DataSet GetRolesInPolicy(int localPolicyId)
		{
			DataSet ds = this.GetDataSet("v_Role", null, 
				new FilterCriteria("IsExtinct = 0 AND LocalPolicyId = " + localPolicyId), null);

			return ds;
		}

		public DataSet GetSitesTaggedToLocalPolicy(int localPolicyId)
		{
			return new DataSet();
		}

		public DataSet GetMyStore(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
		{
			return this.GetDataSet("v_Store", columnsToFetch, criteria, order);
		}

	}
}
