/*
 * Maintains local policies and their setting details through the inherited POSDB object and the
 * shared GetDataSet reader. Save writes the policy header with an insert or update procedure, then
 * deletes every detail row of that policy. It then inserts the user-setting rows followed by the
 * system-setting rows, so after a complete run the stored details match the two tables passed in.
 * The read methods build fixed filters on policy views, split details into 'U' and 'S' settings,
 * and list the roles and sites that refer to a policy.
 */
using System;
using System.Data;
using System.Data.Common;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Types.Security;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace VeldeBex.Security.DataAccess.Oracle
{
	public class LocalPolicyDataAccess : DataAccessBaseOracle, ILocalPolicyDataAccess
	{
        public DataSet GetLocalPolicies(ColumnList columnsToFetch, FilterCriteria criteria,
            SortOrder sortOrder)
		{
			DataSet ds = null;

            ds = GetDataSet("V_PSITE_LOCALPOLICY", columnsToFetch, criteria, sortOrder);
			return ds;
		}

        /// <summary>
        /// The caller's sortOrder is not used; rows come back ordered by GroupDisplayOrder and then
        /// DisplayOrder.
        /// </summary>
        public DataSet GetMasterPolicy(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            DataSet ds = null;
            ds = GetDataSet("V_PSITE_MASTERPOLICY", columnsToFetch, criteria,
                new SortOrder("GroupDisplayOrder", "DisplayOrder"));
			return ds;
        }

		/// <summary>
		/// The filter is built from the policy id and type 'U'; for id 7 it reads LocalPolicyId = 7
		/// AND PolicyType = 'U'. GetConfiguredSystemSettings below does the same read with 'S'.
		/// </summary>
		public DataSet GetConfiguredUserSettings(int localPolicyId, ColumnList columnsToFetch)
		{
			DataSet ds = null;
            
            ds = GetDataSet("V_PSITE_LOCALPOLICYDETAIL",
                columnsToFetch,
                new FilterCriteria("LocalPolicyId = " + localPolicyId + " AND PolicyType = 'U'"), new SortOrder("GroupDisplayOrder", "DisplayOrder"));

			return ds;
		}

        public DataSet GetConfiguredSystemSettings(int localPolicyId, ColumnList columnsToFetch)
        {
            DataSet ds = null;

            ds = GetDataSet("V_PSITE_LOCALPOLICYDETAIL",
                columnsToFetch,
                new FilterCriteria("LocalPolicyId = " + localPolicyId + " AND PolicyType = 'S'"), new SortOrder("GroupDisplayOrder", "DisplayOrder"));

            return ds;
        }

		/// <summary>
		/// Returns the policy key: id itself when positive, otherwise the p_newcode output of the
		/// insert procedure. Both DataTables must be non-null and carry PolicySettingCode, Value,
		/// CanChange and CanDelegate columns, since every row is read by those names.
		/// </summary>
		public int Save(int id, string name, string remarks, DataTable configuredUserSettings, 
			DataTable configuredSystemSettings, int createdBy, DateTime createdOn, 
			int modifiedBy, DateTime modifiedOn, long dataVersion)
		{
			string sqlCommand;
			DbCommand dbCommand;
            int localPolicyId = 0;

			//Insert into LocalPolicy Table.
			if (id > 0)
			{
				sqlCommand = "P_PSITE_LOCALPOLICY_UPD";
				dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
				this.POSDB.AddInParameter(dbCommand, "p_code", DbType.Int32, id);
				this.POSDB.AddInParameter(dbCommand, "p_name", DbType.String, name);
				this.POSDB.AddInParameter(dbCommand, "p_remarks", DbType.String, remarks);
				this.POSDB.AddInParameter(dbCommand, "p_modifiedby", DbType.Int32, modifiedBy);
				this.POSDB.AddInParameter(dbCommand, "p_modifiedon", DbType.DateTime, modifiedOn);
				this.POSDB.AddInParameter(dbCommand, "p_dataversion", DbType.Int64, dataVersion);
			}
			else
			{
				sqlCommand = "P_PSITE_LOCALPOLICY_INS";
				dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
				this.POSDB.AddInParameter(dbCommand, "p_name", DbType.String, name);
				this.POSDB.AddInParameter(dbCommand, "p_remarks", DbType.String, remarks);
				this.POSDB.AddInParameter(dbCommand, "p_createdby", DbType.Int32, createdBy);
				this.POSDB.AddInParameter(dbCommand, "p_createdon", DbType.DateTime, createdOn);
				this.POSDB.AddOutParameter(dbCommand, "p_newcode", DbType.Int32, 10);
			}

			this.POSDB.ExecuteNonQuery(dbCommand);

            if (id > 0)
                localPolicyId = id;
            else
			    localPolicyId = int.Parse(this.POSDB.GetParameterValue(dbCommand, "p_newcode").ToString());
			
			//Delete LocalPolicyDetail Table
			sqlCommand = "P_PSITE_LOCALPOLICYDETAIL_DEL";
			// All existing details for the policy are removed before reinsertion, so settings
			// absent from both tables are dropped; with two empty tables the policy keeps no
			// details.
			dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
			this.POSDB.AddInParameter(dbCommand, "p_localpolicycode", DbType.Int32, localPolicyId);
			this.POSDB.ExecuteNonQuery(dbCommand);

			//Insert into LocalPolicyDetail Table for User Settings
			
			foreach(DataRow dr in configuredUserSettings.Rows)
			{
				// One insert call is made per row, and CanChange and CanDelegate are sent as Int32
				// values taken straight from the row.
				sqlCommand = "P_PSITE_LOCALPOLICYDETAIL_INS"; 
				dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
				this.POSDB.AddInParameter(dbCommand, "p_localpolicycode", DbType.Int32, localPolicyId);
				this.POSDB.AddInParameter(dbCommand, "p_policysettingcode", DbType.String, dr["PolicySettingCode"]);
				this.POSDB.AddInParameter(dbCommand, "p_value", DbType.String, dr["Value"]);
				this.POSDB.AddInParameter(dbCommand, "p_canchange", DbType.Int32, dr["CanChange"]);
				this.POSDB.AddInParameter(dbCommand, "p_candelegate", DbType.Int32, dr["CanDelegate"]);
				this.POSDB.AddOutParameter(dbCommand, "p_newcode", DbType.Int32, 10);
				this.POSDB.ExecuteNonQuery(dbCommand);
			}

			//Insert into LocalPolicyDetail Table for System Settings

			foreach(DataRow dr in configuredSystemSettings.Rows)
			{
				// System-setting rows use the same procedure and parameters as the user-setting
				// rows; no type value is passed with them.
				sqlCommand = "P_PSITE_LOCALPOLICYDETAIL_INS"; 
				dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
				this.POSDB.AddInParameter(dbCommand, "p_localpolicycode", DbType.Int32, localPolicyId);
				this.POSDB.AddInParameter(dbCommand, "p_policysettingcode", DbType.String, dr["PolicySettingCode"]);
				this.POSDB.AddInParameter(dbCommand, "p_value", DbType.String, dr["Value"]);
				this.POSDB.AddInParameter(dbCommand, "p_canchange", DbType.Int32, dr["CanChange"]);
				this.POSDB.AddInParameter(dbCommand, "p_candelegate", DbType.Int32, dr["CanDelegate"]);
				this.POSDB.AddOutParameter(dbCommand, "p_newcode", DbType.Int32, 10);
				this.POSDB.ExecuteNonQuery(dbCommand);
			}

            return localPolicyId;
		}

		/// <summary>
		/// This procedure's parameter is named p_localpolicyid, unlike the p_code and
		/// p_localpolicycode names used in Save.
		/// </summary>
		public void Delete(int localPolicyId)
		{
			string sqlCommand = "P_PSITE_LOCALPOLICY_DEL";
			DbCommand dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
			this.POSDB.AddInParameter(dbCommand, "p_localpolicyid", DbType.Int32, localPolicyId);
			this.POSDB.ExecuteNonQuery(dbCommand);
		}
        // Gets the active roles that use the given local policy
        public DataSet GetRolesInPolicy(int localPolicyId)
        {
            // For id 7 the filter reads IsExtinct = 0 AND LocalPolicyId = 7; no column list or
            // sort order is given.
            DataSet ds = GetDataSet("v_Role", null,
                new FilterCriteria("IsExtinct = 0 AND LocalPolicyId = " + localPolicyId), null);
            return ds;
        }

        public DataSet GetSitesTaggedToLocalPolicy(int localPolicyId)
        {
            // Sites refer to the policy through LocalPolicyCode, so for id 7 the filter reads
            // LocalPolicyCode = 7.
            DataSet ds = GetDataSet("v_PSITE", null,
                new FilterCriteria("LocalPolicyCode = " + localPolicyId), null);
            return ds;
        }

        public DataSet GetMyStore(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return this.GetDataSet("v_Store", columnsToFetch, criteria, order);
        }
    }
}
