/*
 * Replays a role change received through data exchange into the local database. HandleEvent takes
 * the event's dataset and runs four passes in a fixed order: it deletes each role listed in the
 * "Role" table by id, inserts those same roles again, then inserts the role-menu links from
 * "RoleMenu" and the menu operations from "RoleMenuOperation". Every database call goes through
 * one data access object resolved from the Unity container when the handler is built. Logger
 * indentation is raised for the whole event and lowered in a finally block, so it is restored even
 * when a pass throws.
 */
using Common.Types.DataSync;
using Common.DataSync.Business;
using NPOS.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using System;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXRoleChangeHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Resolved once per handler instance and shared by all four passes.
        /// </summary>
        IDataSyncEventHandlerDataAccess _DAL;

        public DXRoleChangeHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// Expects the dataset to hold tables named Role, RoleMenu and RoleMenuOperation; the Role
        /// deletes finish for every row before any Role insert starts.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet ds = null;
            try
            {
               Logger.IndentLevel++;
               ds = dxEvent.Data;

                Logger.Log(LogLevel.Debug, string.Format("DXRoleChangeHandler: Deleting Role...", dxEvent.Sender.PeerCUID), true);
                DeleteRole(ds.Tables["Role"]);

                Logger.Log(LogLevel.Debug, string.Format("DXRoleChangeHandler: Inserting Role...", dxEvent.Sender.PeerCUID), true);
                InsertRole(ds.Tables["Role"]);

                Logger.Log(LogLevel.Debug, string.Format("DXRoleChangeHandler: Deleting Role Menu...", dxEvent.Sender.PeerCUID), true);
                InsertRoleMenu(ds.Tables["RoleMenu"]);

                Logger.Log(LogLevel.Debug, string.Format("DXRoleChangeHandler: Inserting Role Menu operation...", dxEvent.Sender.PeerCUID), true);
                InsertRoleMenuAppOperation(ds.Tables["RoleMenuOperation"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        private void DeleteRole(DataTable dtblRole)
        {
            int roleId = 0;
            foreach (DataRow dr in dtblRole.Rows)
            {
                // One delete call per row, with 0 given to the converter as the default id;
                // duplicate ids in the table produce repeated delete calls.
                roleId = DBValueToCLRConverter.ToInt(dr["RoleId"], 0);
                _DAL.DeleteRole(roleId);
            }
        }

        private void InsertRole(DataTable dtblRole)
        {
            int roleId;
            string name, description;
            // Nullable so that a role row with no local policy can be passed on to the insert as
            // null.
            int? localPolicyId = null;
            int isExtinct;
            DateTime currentDate = VeldeBex.AppContext.CurrentDate;

            foreach (DataRow dr in dtblRole.Rows)
            {
                roleId = DBValueToCLRConverter.ToInt(dr["RoleId"], 0);
                name = DBValueToCLRConverter.ToString(dr["RoleName"], "");
                description = DBValueToCLRConverter.ToString(dr["Description"], "");
                localPolicyId = DBValueToCLRConverter.ToNullableInt(dr["LocalPolicyId"]);                
                isExtinct = DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                _DAL.InsertRole(roleId, name, description, localPolicyId, isExtinct);
            }
        }

        private void InsertRoleMenu(DataTable dtblRoleMenu)
        {
            int roleMenuId, roleId, menuId;
            DateTime createdOn = VeldeBex.AppContext.CurrentDate;
            DateTime lastSyncDateOn = createdOn;
            DateTime lastExecutionDateOn = createdOn;
            string lastSyncStatus = string.Empty;

            // One insert per row, carrying the row's own RoleMenuId, which the RoleMenuOperation
            // pass later sends with each operation.
            foreach (DataRow dr in dtblRoleMenu.Rows)
            {
                roleMenuId = DBValueToCLRConverter.ToInt(dr["RoleMenuId"], 0);
                roleId = DBValueToCLRConverter.ToInt(dr["RoleId"], 0);
                menuId = DBValueToCLRConverter.ToInt(dr["MDMenuId"], 0);
                _DAL.InsertRoleMenu(roleMenuId, roleId, menuId);
            }
        }

        private void InsertRoleMenuAppOperation(DataTable dtblRoleMenuAppOperation)
        {
            int roleMenuId = 0;
            int appOperationId = 0;            

            foreach (DataRow dr in dtblRoleMenuAppOperation.Rows)
            {
                // RoleMenuId ties each operation to a role-menu link inserted by the previous
                // pass; the operation id is read from the MDAppOperationId column.
                roleMenuId = DBValueToCLRConverter.ToInt(dr["RoleMenuId"], 0);
                appOperationId = DBValueToCLRConverter.ToInt(dr["MDAppOperationId"], 0);                
                _DAL.InsertRoleMenuAppOperation(roleMenuId, appOperationId);
            }
        } 
    }
}
