using System;
using System.Data;
using System.Linq;
using System.Data.Common;

using VeldeBex.Core;
using VeldeBex.Types.Security;

namespace VeldeBex.Security.DataAccess.Oracle
{
    /// <summary>
    /// Reads role data as DataSets from views through the inherited GetDataSet helper, and writes
    /// roles, their menu assignments and menu operations through stored procedures run on POSDB.
    /// </summary>
    public class SecurityRoleDataAccess : DataAccessBaseOracle, ISecurityRoleDataAccess
    {

        public DataSet GetRoles(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            DataSet ds = null;

            ds = GetDataSet("v_Role", columnsToFetch, criteria, order);

            return ds;
        }

        public DataSet GetUsersInRole(Int32 roleId, ColumnList userColumnsToFetch)
        {
            DataSet ds = null;

            // The filter text is built from the id, so a roleId of 5 yields "RoleId = 5" against
            // the v_AppUser view; no sort order is passed.
            ds = GetDataSet("v_AppUser", userColumnsToFetch, new FilterCriteria("RoleId = " + roleId), null);

            return ds;
        }

        public DataSet GetAssignedMenus(Int32 roleId)
        {
            DataSet ds = null;

            ds = GetDataSet("v_RoleMenu", new ColumnList("MenuId", "MenuName"), new FilterCriteria("RoleId = " + roleId), null);

            return ds;
        }

        public DataSet GetAssignedMenuOperations(Int32 roleId)
        {
            DataSet ds = null;

            // Rows come back with only MenuId and AppOperationId, ordered by DisplayOrder.
            ds = GetDataSet("v_RoleMenuOperation", new ColumnList("MenuId", "AppOperationId"), new FilterCriteria("RoleId = " + roleId), new SortOrder("DisplayOrder"));

            return ds;
        }

        public DataSet GetAllMenusWithSelection()
        {
            DataSet ds = null;

            // "0 as Selected" adds a constant column Selected holding 0 on every row; with no
            // filter, every row of v_MDMenu is returned, ordered by DisplayOrder.
            ds = GetDataSet("v_MDMenu", new ColumnList("0 as Selected", "MenuID", "MenuName", "IndentLevel", "IsAuthorizable"), null, new SortOrder("DisplayOrder"));

            return ds;
        }

        public DataSet GetAllMenuOperationsWithSelection()
        {
            DataSet ds = null;

            // Ordering by MenuID and then AppOperationDisplayOrder keeps each menu's operations
            // together and in display order.
            ds = GetDataSet("v_MDMenuAppOperation", new ColumnList("0 as Selected", "MenuId", "AppOperationId", "AppOperationName"), null, new SortOrder("MenuID, AppOperationDisplayOrder"));

            return ds;
        }

        /// <summary>
        /// Saves the role row, then rewrites its menu and operation assignments from the two tables
        /// and returns the role id; roleMenu and roleMenuOperation are read row by row, so both
        /// must be non-null, and each statement runs as its own ExecuteNonQuery call.
        /// </summary>
        public Int32 Save(Int32 id, String name, String description, Int32? policyId, Boolean extinct, DataTable roleMenu, DataTable roleMenuOperation, Int32 createdBy, DateTime createdOn, Int32 modifiedBy, DateTime modifiedOn, Int64 dataVersion)
        {
            string sproc;
            DbCommand cmd;
            //UPDATE
            Int32 roleId = 0;

            // An id of 0 or below takes the insert branch; only a positive id updates an existing
            // role.
            if (id > 0)
            {
                sproc = "spRoleUpd";
                cmd = POSDB.GetStoredProcCommand(sproc);
                POSDB.AddInParameter(cmd, "Id", DbType.Int32, id);
                POSDB.AddInParameter(cmd, "ModifiedBy", DbType.Int32, modifiedBy);
                POSDB.AddInParameter(cmd, "ModifiedOn", DbType.DateTime, modifiedOn);
                // DataVersion is sent only on update; the insert branch passes CreatedBy and
                // CreatedOn instead.
                POSDB.AddInParameter(cmd, "DataVersion", DbType.Int64, dataVersion);
            }
            //INSERT
            else
            {
                sproc = "spRoleIns";
                cmd = POSDB.GetStoredProcCommand(sproc);
                POSDB.AddInParameter(cmd, "CreatedBy", DbType.Int32, createdBy);
                POSDB.AddInParameter(cmd, "CreatedOn", DbType.DateTime, createdOn);
                POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 10);
            }
            POSDB.AddInParameter(cmd, "Name", DbType.String, name);
            POSDB.AddInParameter(cmd, "Description", DbType.String, description);
            // A null policyId is sent as DBNull.Value rather than as a number.
            POSDB.AddInParameter(cmd, "LocalPolicyId", DbType.Int32, policyId != null ? (object)policyId.Value : DBNull.Value);
            POSDB.AddInParameter(cmd, "IsExtinct", DbType.Boolean, extinct);
            POSDB.ExecuteNonQuery(cmd);

            //COMMON

            if (id > 0)
            {
                roleId = id;
            }
            else
            {
                // On insert, the role id is only known from the NewId output parameter, read after
                // the command has run.
                roleId = Int32.Parse(POSDB.GetParameterValue(cmd, "NewId").ToString());
            }

            // spRoleMenuDel is called with just the role id before any inserts, so the rows in
            // roleMenu are written after it for this role.
            sproc = "spRoleMenuDel";
            cmd = POSDB.GetStoredProcCommand(sproc);
            POSDB.AddInParameter(cmd, "RoleId", DbType.Int32, roleId);
            POSDB.ExecuteNonQuery(cmd);

            foreach (DataRow dr in roleMenu.Rows)
            {
                sproc = "spRoleMenuIns";
                cmd = POSDB.GetStoredProcCommand(sproc);
                POSDB.AddInParameter(cmd, "RoleId", DbType.Int32, roleId);
                POSDB.AddInParameter(cmd, "MenuId", DbType.Int32, dr["MenuId"]);
                POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 10);
                POSDB.ExecuteNonQuery(cmd);
                // The new role-menu id is the key the operation rows below are inserted under.
                Int32 roleMenuId = Int32.Parse(POSDB.GetParameterValue(cmd, "NewId").ToString());

                // For a menu row with MenuId 7, this selects the operation rows where MenuId=7;
                // operation rows whose MenuId has no row in roleMenu are never inserted.
                foreach (DataRow dr1 in roleMenuOperation.Select("MenuId=" + dr["MenuId"]))
                {
                    sproc = "spRoleMenuOperationIns";
                    cmd = POSDB.GetStoredProcCommand(sproc);
                    POSDB.AddInParameter(cmd, "RoleMenuId", DbType.Int32, roleMenuId);
                    POSDB.AddInParameter(cmd, "AppOperationId", DbType.Int32, dr1["AppOperationId"]);
                    POSDB.ExecuteNonQuery(cmd);
                }
            }

            return roleId;
        }

        public void Delete(Int32 roleId)
        {
            string sproc;
            DbCommand cmd;

            sproc = "spRoleDel";
            cmd = POSDB.GetStoredProcCommand(sproc);
            // Only the id is passed; no data version or user is sent with the delete.
            POSDB.AddInParameter(cmd, "Id", DbType.Int32, roleId);
            POSDB.ExecuteNonQuery(cmd);
        }
        public DataSet GetMyStore(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            // Every call throws NotSupportedException, whatever arguments are given.
            throw new NotSupportedException();
        }
    }

}
