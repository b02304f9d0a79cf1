using System;
using System.Linq;
using VeldeBex.Core;
using System.Data;

namespace VeldeBex.Types.Security
{
    /// <summary>
    /// Data-access contract for user accounts, cities, the local store and password expiry.
    /// </summary>
    public interface IAppUserDataAccess
    {
        /// <summary>
        /// Get user information without and with selection
        /// </summary>
        /// <param name="columnsToFetch">Name of columns to fetch</param>
        /// <param name="criteria">Filter criteria</param>
        /// <param name="sortOrder">Sort order specifant</param>
        DataSet GetUsers(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        /// <summary>
        /// Description => Save or create a user in the database
        /// </summary>
        /// <param name="id">Primary key of the AppUser</param>
        /// <param name="name">AppUser name</param>
        /// <param name="fullName">Full name of the user</param>
        /// <param name="password">User password</param>
        /// <param name="isActive">Active status of user</param>
        /// <param name="isExtinct">Extinct status of user</param>
        /// <param name="empno">Employee number</param>
        /// <param name="address1">Residential address</param>
        /// <param name="address2">Residential address</param>
        /// <param name="address3">Residential address</param>
        /// <param name="cityId">City Identifier</param>
        /// <param name="PIN">PIN</param>
        /// <param name="phone1">Phone number</param>
        /// <param name="phone2">Phone number</param>
        /// <param name="mobile">Mobile number</param>
        /// <param name="email">Email address</param>
        /// <param name="picture">Picture</param>
        /// <param name="remarks">Remarks</param>
        /// <param name="roleId">Role Id of the functional role</param>
        /// <param name="createdBy">Id of user creating the user</param>  
        /// <param name="createdOn">Date and time this record is created on</param>
        /// <param name="modifiedBy">User Id that made the update</param>
        /// <param name="modifiedOn">Date and time of update</param>
        /// <param name="dataVersion">Version update is working with</param> 
        /// <returns>Primary key of the user saved or created</returns>  
        int Save(int id, string name, string fullName, string password, bool isActive, bool isExtinct, string empno, string address1, string address2, string address3, int? cityId, string PIN, string phone1, string phone2, string mobile, string email, byte[] picture, string remarks, int roleId, int createdBy, DateTime createdOn, int modifiedBy, DateTime modifiedOn, long dataVersion,string encryptLastPassChangedOn);
        
        /// <summary>
        /// Delete a user from the database
        /// </summary>
        /// <param name="userId">Identifier of user to be deleted</param>
     
        void Delete(int userId);

        /// <summary>
        /// Function to update user password
        /// </summary>
        /// <param name="userName">user name assigned by user</param>
        /// <param name="userId">Identifier of user to be updated</param>
        /// <param name="password">New password</param>

        bool UpdatePassword(string userName, int userId, string password,string encryptLastPassChangedOn);

        /// <summary>
        /// Description  => Get all cities with and without selection
        /// </summary>
        /// <param name="columnsToFetch">ColumnList of city to fetch</param>
        /// <param name="criteria">FilterCriteria for the query</param>
        /// <param name="sortOrder">SortOrder for the query</param>
        DataSet GetCities(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// Returns the local store record through the same column, filter and sort pattern as the
        /// other reads.
        /// </summary>
        System.Data.DataSet GetMyStore(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder order);
        /// <summary>
        /// Reads password expiry days as a DataSet; callers extract the value themselves.
        /// </summary>
        System.Data.DataSet GetPasswordExpiryDays(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder order);
    }

    /// <summary>
    /// Editable user account; role and city are changed only through AssignRole, AssignCity and
    /// RemoveCity because those properties have no setter.
    /// </summary>
    public interface IAppUser : Core.IRootBusinessObject, Core.ISavableBusinessObject
	{

        #region Properties

        /// <summary>
        /// Description => Identifier of the user
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Description => Name of the user
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Description => Employee number of the user
        /// </summary>
        string EmpNo { get; set; }

        /// <summary>
        /// Description => Password configured by user
        /// </summary>
        string Password { get; set; }

        /// <summary>
        /// Description => Functional role assigned to user
        /// </summary>
        Security.SecurityRoleInfo Role { get; }

        /// <summary>
        /// Description => Full name of the user
        /// </summary>
        string FullName { get; set; }

        /// <summary>
        /// Description => Residential address of user
        /// </summary>
        string Address1 { get; set; }

        /// <summary>
        /// Description => Residential address of user
        /// </summary>
        string Address2 { get; set; }

        /// <summary>
        /// Description => Residential address of user
        /// </summary>
        string Address3 { get; set; }

        /// <summary>
        /// Description => Email address of user
        /// </summary>
        string Email { get; set; }

        /// <summary>
        /// Description => Identifies the active status of the user
        /// </summary>
        bool IsActive { get; set; }

        /// <summary>
        /// Description => Identifies if the user has been extincted
        /// </summary>
        bool IsExtinct { get; set; }

        /// <summary>
        /// Description => Phone number of the user
        /// </summary>
        string Phone1 { get; set; }

        /// <summary>
        /// Description => Phone number of the user
        /// </summary>
        string Phone2 { get; set; }

        /// <summary>
        /// Description => Mobile number of user
        /// </summary>
        string Mobile { get; set; }

        /// <summary>
        /// Description => Picture of the user
        /// </summary>
        byte[] Picture { get; set; }

        /// <summary>
        /// Description => PIN of the residential address
        /// </summary>
        string PIN { get; set; }

        /// <summary>
        /// Description => Remarks about the user
        /// </summary>
        string Remarks { get; set; }

        /// <summary>
        /// Description => Residential city of the address
        /// </summary>
        CityInfo City { get; }

        #endregion

        #region Methods
        
        /// <summary>
        /// Description => Assign a new role
        /// </summary>
        /// <param name="roleId">Identifier of role to assign</param>
        void AssignRole(int roleId);

        /// <summary>
        /// Description => Assign a city in residential address
        /// </summary>
        /// <param name="cityName">Name of city to assign</param>
        void AssignCity(string cityName);

        /// <summary>
        /// Description => Remove the city from residential address
        /// </summary>
        void RemoveCity();

        /// <summary>
        /// Description => Check if the employee number is unique on site
        /// </summary>
        /// <param name="empnoToCheck">Employee number to check</param>
        /// <param name="currentUserId">Identifier of the current user record, use -1 if checking for a new entry</param>

        bool IsEmpNoUnique(string empnoToCheck, int currentUserId);

        /// <summary>
        /// Description => Check if the name is unique on site
        /// </summary>
        /// <param name="nameToCheck">Name to check</param>
        /// <param name="currentUserId">Identifier of the current user, use -1 if checking for a new entry</param>       
        bool IsNameUnique(string nameToCheck, int currentUserId);

        /// <summary>
        /// Description => Check if the current user can edit the user
        /// </summary>
        /// <param name="userName"> User to check</param>
        bool CanEditUser(string userName);

        /// <summary>
        /// Description => Check if the user can be deactivated
        /// </summary>
        /// <param name="reason">Reason for the operation not being allowed (catered for future use)</param>
        bool CanDeactivateUser(out string reason);

        /// <summary>
        /// Description => Check if the user can be deleted
        /// </summary>
        /// <param name="reason">Reason for the operation not being allowed (catered for future use)</param>
        bool CanDeleteUser(out string reason);

        /// <summary>
        /// Description => Check if the user can be demoted
        /// </summary>
        /// <param name="reason">Reason for the operation not being allowed (catered for future use)</param>
        bool CanDemoteUser(out string reason);

        /// <summary>
        /// Description => Check if the user can be extincted
        /// </summary>
        /// <param name="reason">Reason for the operation not being allowed (catered for future use)</param>
        bool CanExtinctUser(out string reason);

        /// <summary>
        /// Reports whether site users are managed by head office; the same check appears on
        /// ILocalPolicy and ISecurityRole.
        /// </summary>
        bool IsSiteUserCentrallyManaged();
        #endregion
	}
}
