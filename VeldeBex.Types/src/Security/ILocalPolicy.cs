using System;
using System.Linq;
using System.Data;
using VeldeBex.Core;

namespace VeldeBex.Types.Security
{
    /// <summary>
    /// Data-access contract for site security policies, their configured settings, roles and tagged
    /// sites.
    /// </summary>
    public interface ILocalPolicyDataAccess
    {
        /// <summary>
        /// Get the policies at a site
        /// </summary>
        DataSet GetLocalPolicies(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        /// <summary>
        /// Description => Get master policy, useful to know the settings added from site
        /// </summary>
        /// <param name="columnsToFetch">ColumnList of local policies to fetch</param>
        /// <param name="criteria">FilterCriteria of local policies for query</param>
        /// <param name="sortOrder">Sort order clause of elements</param>
        DataSet GetMasterPolicy(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        /// <summary>
        /// Description => Get the user settings configured in policy
        /// </summary>
        /// <param name="localPolicyId">Identifier of policy</param>
        /// <param name="columnsToFetch">Columns to fetch</param>
        DataSet GetConfiguredUserSettings(int localPolicyId, ColumnList columnsToFetch);

        /// <summary>
        /// Description => Get the system settings overridden in policy
        /// </summary>
        /// <param name="localPolicyId">Identifier of policy</param>
        /// <param name="columnsToFetch">Columns to fetch</param>
        DataSet GetConfiguredSystemSettings(int localPolicyId, ColumnList columnsToFetch);

        /// <summary>
        /// Description => Get the roles marked as having this policy
        /// </summary>
        /// <param name="localPolicyId">Identifier of policy</param>
        DataSet GetRolesInPolicy(int localPolicyId);

        /// <summary>
        /// Description => Save the policy settings in database
        /// </summary>
        /// <param name="id">Primary key of policy</param>
        /// <param name="name">Name given to policy</param>
        /// <param name="remarks">Remarks about policy</param>
        /// <param name="configuredUserSettings">Datatable with configured user overriden settings</param>
        /// <param name="configuredSystemSettings">Datatable with configured system overriden settings</param>
        /// <param name="createdBy">User that created the record</param>
        /// <param name="createdOn">Date and time created on</param>
        /// <param name="modifiedBy">User that last modified the record</param>
        /// <param name="modifiedOn">Date and time last modified on</param>
        /// <param name="dataVersion">Data version record being modified</param>
        int Save(int id, string name, string remarks, DataTable configuredUserSettings, DataTable configuredSystemSettings, int createdBy, DateTime createdOn ,int modifiedBy, DateTime modifiedOn, long dataVersion);

        /// <summary>
        /// Description => Delete data
        /// </summary>
        /// <param name="localPolicyId">Id of policy to delete</param>
        void Delete(int localPolicyId);

        /// <summary>
        /// Description => Get the list of sites tagged to this policy
        /// </summary>
        /// <param name="localPolicyId">Identifier of the policy</param>
        DataSet GetSitesTaggedToLocalPolicy(int localPolicyId);

        /// <summary>
        /// Returns the local store record in the same shape as the other GetMyStore reads.
        /// </summary>
        DataSet GetMyStore(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
    }

    /// <summary>
    /// Editable security policy; settings are added and removed by short code.
    /// </summary>
    public interface ILocalPolicy : Core.IRootBusinessObject, Core.ISavableBusinessObject
	{

        #region Properties

        /// <summary>
        /// Description => Identifier of the security policy
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Description => Name of the policy (applicable only at head office)
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Description => Remarks about the policy (applicable only at head office)
        /// </summary>
        string Remarks { get; set; }

        /// <summary>
        /// Description => If the policy is running at site or at head office
        /// </summary>
        bool IsRunningAtParent { get; }

        /// <summary>
        /// Holds the user settings already in the policy, and AddUserSetting and RemoveUserSetting
        /// change its contents.
        /// </summary>
        LocalPolicyCollections.PolicySettingsDataTable SelectedUserSettings { get; }

        /// <summary>
        /// Holds the system settings already in the policy, changed through AddSystemSetting and
        /// RemoveSystemSetting.
        /// </summary>
        LocalPolicyCollections.PolicySettingsDataTable SelectedSystemSettings { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Description => Returns the list of settings that can be added to the policy
        /// </summary>
        LocalPolicyCollections.AvailableSettingsDataTable GetAvailableUserSettings();

        /// <summary>
        /// Description => Returns the list of system setting that can be added to the policy
        /// </summary>
        LocalPolicyCollections.AvailableSettingsDataTable GetAvailableSystemSettings();

        /// <summary>
        /// Description => Add a setting(shortcode) to the policy
        /// </summary>
        /// <param name="policySettingCode">Shortcode of the available setting</param>
        void AddUserSetting(string policySettingCode);

        /// <summary>
        /// Description => Remove a setting from the policy
        /// </summary>
        /// <param name="policySettingCode">Short code of the setting to remove</param>
        void RemoveUserSetting(string policySettingCode);

        /// <summary>
        /// Description => Add a system setting(shortcode) to the policy
        /// </summary>
        /// <param name="policySettingCode">Shortcode of the available setting</param>
        void AddSystemSetting(string policySettingCode);

        /// <summary>
        /// Description => Remove a system setting from the policy
        /// </summary>
        /// <param name="policySettingCode">Short code of the setting to remove</param>
        void RemoveSystemSetting(string policySettingCode);

        /// <summary>
        /// Description => If a policy can be deleted
        /// </summary>
        /// <param name="reason">Message why the policy cannot be deleted</param>
        bool CanDeletePolicy(out string reason);

        /// <summary>
        /// Description => Is name unique in the collection?
        /// </summary>
        /// <param name="nameToCheck">Name to check for</param>
        /// <param name="currentId">Identifier of the record in check (use -1 if checking for a new record)</param>
        bool IsNameUnique(string nameToCheck, int currentId);

        /// <summary>
        /// Description => Check if the provided value in valid for the supplied setting
        /// </summary>
        /// <param name="policySettingCode">Shortcode of the setting</param>
        /// <param name="value">Value to check against the setting</param>
        /// <param name="reason">Reason why the value cannot be accepted</param>
        bool IsSettingValueValid(string policySettingCode, object value, out string reason);

        /// <summary>
        /// Check if the site user is centrally managed by head office
        /// </summary>
        bool IsSiteUserCentrallyManaged();

        #endregion
	}
}
