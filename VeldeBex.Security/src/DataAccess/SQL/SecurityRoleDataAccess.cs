using System;
using System.Data;
using System.Data.Common;
using VeldeBex.Core;
using VeldeBex.Types.Security;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace VeldeBex.Security.DataAccess.SQL
{
	/// <summary>
	/// Data access for roles on SQL Server. It reads through views and writes through stored
	/// procedures on the POSDB database.
	/// </summary>
	public class SecurityRoleDataAccess : DataAccessBaseSQL, ISecurityRoleDataAccess
	{
		#region ISecurityRoleDataAccess Members
		public DataSet GetRoles(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
		{
			DataSet ds = null;

			ds = this.GetDataSet("v_Role", columnsToFetch, criteria, order);
			return ds;
		}

		

		/// <summary>
		/// Filters the v_AppUser view on RoleId. roleId is an int, so the filter always holds a
		/// plain numeric literal, for example "RoleId = 4".
		/// </summary>
		public DataSet GetUsersInRole(int roleId,  ColumnList userColumnsToFetch)
		{
			DataSet ds = null;

			//Get the users of the role from the v_AppUser view.
			ds = this.GetDataSet("v_AppUser", userColumnsToFetch, new FilterCriteria("RoleId = " + roleId), null);
			return ds;
		}

		public DataSet GetAssignedMenus(int roleId)
		{
			DataSet ds = null;
			ds = this.GetDataSet("v_RoleMenu",
				new ColumnList("MenuId", "MenuName"),
				new FilterCriteria("RoleId = " + roleId), null);
			return ds;
		}

		public DataSet GetAssignedMenuOperations(int roleId)
		{
			DataSet ds = null;
			ds = this.GetDataSet("v_RoleMenuOperation",
				new ColumnList("MenuId", "AppOperationId"),
				new FilterCriteria("RoleId = " + roleId),
				new SortOrder("DisplayOrder"));
			return ds;
		}

		/// <summary>
		/// "0 as Selected" gives every menu row an unticked column that the caller can set. Rows
		/// come back in DisplayOrder, so IndentLevel nesting reads in menu order.
		/// </summary>
		public DataSet GetAllMenusWithSelection()
		{
			DataSet ds = null;
            ds = this.GetDataSet("v_MDMenu",
                new ColumnList("0 as Selected", "MenuID", "MenuName", "IndentLevel","IsAuthorizable"), 
				null, 
                new SortOrder("DisplayOrder"));
			return ds;
		}


        /// <summary>
        /// Sorting by MenuID, then AppOperationDisplayOrder, keeps each menu's operations together
        /// and in display order.
        /// </summary>
        public DataSet GetAllMenuOperationsWithSelection()
        {
            DataSet ds = null;
            ds = this.GetDataSet("v_MDMenuAppOperation",
                new ColumnList("0 as Selected", "MenuId", "AppOperationId", "AppOperationName"),
                null,
                new SortOrder("MenuID, AppOperationDisplayOrder"));
            return ds;
        }
		/// <summary>
		/// Saves the Role into the Database
		/// </summary>
		/// <param name="id">Unique Id for the role</param>
		/// <param name="name">Name of the role</param>
		/// <param name="description">Role description</param>
        /// <param name="policyId">Local policy Id of the role</param>
		/// <param name="extinct">Extinct flag of the role</param>
		/// <param name="roleMenu">Role menus data table</param>
        /// <param name="roleMenuOperation">Role Menu Operations data table</param>
		/// <param name="createdBy">Id of the user who has created the record</param>
		/// <param name="createdOn">Create date</param>
		/// <param name="modifiedBy">Id of the user who has modified the record</param>
		/// <param name="modifiedOn">Modified date</param>
		/// <returns>Returns the Id of the newly created role; otherwise
		/// returns the id of the exsiting role that was updated.</returns>
		public int Save(int id, string name, string description, int? policyId,
            bool extinct, DataTable roleMenu, DataTable roleMenuOperation,
            int createdBy, DateTime createdOn, int modifiedBy, DateTime modifiedOn, long dataVersion)
		{
			string sqlCommand;
			DbCommand dbCommand;
            int roleId = 0;

			// An id greater than zero means update the existing role. Zero or a negative id means
			// insert a new role, whose id comes back in NewId.
			if (id > 0)
			{
				sqlCommand = "spRoleUpd";
				dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
				this.POSDB.AddInParameter(dbCommand, "RoleId", DbType.Int32, id);
				this.POSDB.AddInParameter(dbCommand, "LastModifiedById", DbType.Int32, modifiedBy);
				this.POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, modifiedOn);
				// Only the update procedure receives DataVersion. The insert procedure gets
				// creator fields instead.
				this.POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, dataVersion);
			}
			else
			{
				sqlCommand = "spRoleIns";
				dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
				this.POSDB.AddInParameter(dbCommand, "CreatedById", DbType.Int32, createdBy);
				this.POSDB.AddInParameter(dbCommand, "CreatedOn", DbType.DateTime, createdOn);
				this.POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
			}

			this.POSDB.AddInParameter(dbCommand, "RoleName", DbType.String, name);
			this.POSDB.AddInParameter(dbCommand, "Description", DbType.String, description);
			// A null policyId is sent as DBNull, so the role is saved with no local policy.
			this.POSDB.AddInParameter(dbCommand, "LocalPolicyId", DbType.Int32, policyId.HasValue ? (object)policyId.Value : DBNull.Value);
			this.POSDB.AddInParameter(dbCommand, "IsExtinct", DbType.Boolean, extinct);

			this.POSDB.ExecuteNonQuery(dbCommand);
            
            // On update the caller's id is kept. On insert NewId can only be read after
            // ExecuteNonQuery has run.
            if (id > 0)
                roleId = id;
            else
			    roleId = int.Parse(this.POSDB.GetParameterValue(dbCommand, "NewId").ToString());

			//Delete the records from the Cross reference table (RoleMenu) table.
			sqlCommand = "spRoleMenuDel";
			dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
			this.POSDB.AddInParameter(dbCommand, "RoleId", DbType.Int32, roleId);
			this.POSDB.ExecuteNonQuery(dbCommand);

			//Now insert into the cross reference table.
      foreach (DataRow dr in roleMenu.Rows)
			{
				sqlCommand = "spRoleMenuIns";
				dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
				this.POSDB.AddInParameter(dbCommand, "RoleId", DbType.Int32, roleId);
                this.POSDB.AddInParameter(dbCommand, "MenuId", DbType.Int32, dr["MenuId"]);
				this.POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
				this.POSDB.ExecuteNonQuery(dbCommand);
                // Operations are attached to this RoleMenu row's new id, not to the role id. This
                // is why each menu row must be inserted before its operations.
                int newId = int.Parse(this.POSDB.GetParameterValue(dbCommand, "NewId").ToString());

                //Add Menu Operations for the Role
                foreach (DataRow selMenuOpRow in roleMenuOperation.Select("MenuId=" + dr["MenuId"]))
                {
                    sqlCommand = "spRoleMenuOperationIns";
                    dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
                    this.POSDB.AddInParameter(dbCommand, "RoleMenuId", DbType.Int32, newId);
                    this.POSDB.AddInParameter(dbCommand, "AppOperationId", DbType.Int32, selMenuOpRow["AppOperationId"]);
                    this.POSDB.ExecuteNonQuery(dbCommand);
                }
			}
            return roleId;
		}

		/// <summary>
		/// Deletes the role
		/// </summary>
		/// <param name="roleId">Role Id</param>
		public void Delete(int roleId)
		{
			string sqlCommand = "spRoleDel";
			DbCommand dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
			this.POSDB.AddInParameter(dbCommand, "RoleId", DbType.Int32, roleId);
			this.POSDB.ExecuteNonQuery(dbCommand);
		}
		#endregion

        /// <summary>
        /// Reads store rows from the v_Store view with the caller's columns, filter and sort.
        /// </summary>
        public DataSet GetMyStore(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return this.GetDataSet("v_Store", columnsToFetch, criteria, order);
        }
    }
}
