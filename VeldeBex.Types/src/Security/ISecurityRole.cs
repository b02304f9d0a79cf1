using System;
using System.Linq;
using VeldeBex.Core;
using System.Data;

using static VeldeBex.Types.Security.RoleCollections;

namespace VeldeBex.Types.Security
{
    /// <summary>
    /// Data-access contract for roles, their users, menus and menu operations.
    /// </summary>
    public interface ISecurityRoleDataAccess
    {
        /// <summary>
        /// Description => Get role informations without and with selection
        /// </summary>
        /// <param name="columnsToFetch">ColumnList of role to fetch</param>
        /// <param name="criteria">FilterCriteria of roles for the query</param>
        /// <param name="order">SortOrder for the query</param>
        DataSet GetRoles(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);

        /// <summary>
        ///    Description => Get the users assigned to a role
        /// </summary>
        /// <param name="roleId">Identifier of role</param>
        /// <param name="userColumnsToFetch">Columns of user to fetch</param>
        DataSet GetUsersInRole(int roleId, ColumnList userColumnsToFetch);

        /// <summary>
        /// Get a datset of assigned menus , menu groups and menu group names for the user
        /// </summary>
        /// <param name="roleId"> role id of the user</param>
        DataSet GetAssignedMenus(int roleId);

        /// <summary>
        /// Get a datset of assigned menuoperations , menuoperation groups and menuoperation group names for the user
        /// </summary>
        /// <param name="roleId"> role id of the user</param>
        DataSet GetAssignedMenuOperations(int roleId);

        /// <summary>
        /// Get all menus , menu groups and menu group names with selection
        /// </summary>
        DataSet GetAllMenusWithSelection();

        /// <summary>
        /// Get all menu operations , menu operation groups and menu operation group names with selection
        /// </summary>
        DataSet GetAllMenuOperationsWithSelection();

        /// <summary>
        /// Description => Save or create a role in the database
        /// </summary>
        /// <param name="id">Primary key of the role</param>
        /// <param name="name">Name of the role</param>
        /// <param name="description">Description about the role</param>
        /// <param name="policyId">Security policy being assigned to the role</param>
        /// <param name="extinct">Extinct status of role</param>
        /// <param name="roleMenu">Selected or assigned menus for role in a datatable</param>
        /// <param name="roleMenuOperation">Selected or assigned menuoperations for role in a datatable</param>
        /// <param name="createdBy">User who has created the record</param>
        /// <param name="createdOn">Date and time the record was created on</param>
        /// <param name="modifiedBy">User who has made the modification in record</param>
        /// <param name="modifiedOn">Date and time the modification was done</param>
        /// <param name="dataVersion">Version of data in update</param>
        int Save(int id, string name, string description, int? policyId, bool extinct, DataTable roleMenu, DataTable roleMenuOperation, int createdBy, DateTime createdOn, int modifiedBy, DateTime modifiedOn, long dataVersion);

        /// <summary>
        /// Description => Delete the role from the database
        /// </summary>
        /// <param name="roleId">Identifier of role to delete</param>
        void Delete(int roleId);
          /// <summary>
          /// Returns the local store record in the same shape as the other GetMyStore reads.
          /// </summary>
          System.Data.DataSet GetMyStore(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder order);
    }

    /// <summary>
    /// Editable security role; Policy is read-only and changes only through AssignPolicy and
    /// RemovePolicy.
    /// </summary>
    public interface ISecurityRole : Core.IRootBusinessObject, Core.ISavableBusinessObject
	{

        /// <summary>
        /// Description => Assign a security policy to role
        /// </summary>
        /// <param name="policyId">Identifier of policy to assign</param>
        void AssignPolicy(int policyId);

        


        /// <summary>
        /// Description => Check if the role can be deleted
        /// </summary>
        /// <param name="reason">Reason for the operation not being allowed (catered for future use)</param>
        bool CanDeleteRole(out string reason);

        /// <summary>
        /// Description => Check if the role can be extincted
        /// </summary>
        /// <param name="reason">Reason for the operation not being allowed (catered for future use)</param>
        bool CanExtinctRole(out string reason);

        #region Properties

        /// <summary>
        /// Description => Description about the role
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Description => Identifier of the role
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Description => Identifies if role has been extincted
        /// </summary>
        bool IsExtinct { get; set; }

        /// <summary>
        /// Description => Check if the name is unique on site
        /// </summary>
        /// <param name="nameToCheck">Name to check</param>
        /// <param name="currentId">Identifier of the current role, use -1 for creating a new entry</param>
        bool IsNameUnique(string nameToCheck, int currentId);

        /// <summary>
        /// Description => Name of the role
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Description => Security policy of this role
        /// </summary>
        Security.LocalPolicyInfo Policy { get; }

        /// <summary>
        /// Description => Remove this role from a security policy
        /// </summary>
        void RemovePolicy();

        /// <summary>
        /// Description => Menus for the role
        /// </summary>
        Menus RoleMenu { get; }

        /// <summary>
        /// Description => Menu operations for the role
        /// </summary>
        MenuOperations RoleMenuOperation { get; }

        /// <summary>
        /// Returns the roles tagged to a local policy as a typed table.
        /// </summary>
        RolesDataTable GetRolesInPolicy(int localPolicyId);

        bool Exists(int roleId);
        /// <summary>
        /// Takes a role name, not an id, unlike Exists.
        /// </summary>
        bool CanEditRole(string roleName);
        bool IsSiteUserCentrallyManaged();
        #endregion


    }
}
