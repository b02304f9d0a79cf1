using System;
using System.Collections.Generic;
using VeldeBex.Core;
using System.Data;
namespace VeldeBex.Types.Security
{
    /// <summary>
    /// Data-access contract for master policy settings and application setting values.
    /// </summary>
    public interface IMasterPolicyDataAccess
    {
        /// <summary>
        /// Get a list of master policy settings without and with selection
        /// </summary>
        /// <param name="columnsToFetch">ColumnList of master policy to fetch</param>
        /// <param name="criteria">FilterCriteria of master policcy for the query</param>
        /// <param name="sortOrder">SortOrder for the query</param>
    
        DataSet GetMasterPolicy(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        /// <summary>
        /// Description => Save the updates made to the settings in the datatable
        /// </summary>
        /// <param name="updatedUserSettingRows">User setting row changed</param>
        /// <param name="updatedSystemSettingRows">System setting rows changed</param>
        /// <param name="modifiedBy">User who made the change</param>
        /// <param name="modifiedOn">Date and time modified on</param>
        void Save(List<DataRow> updatedUserSettingRows, List<DataRow> updatedSystemSettingRows, int modifiedBy, DateTime modifiedOn);


        /// <summary>
        /// Get list of app settings without and with selection
        /// </summary>
        /// <param name="columnsToFetch">ColumnList of app settings to fetch</param>
        /// <param name="criteria">FilterCriteria of app settings for the query</param>
        /// <param name="order">SortOrder for the query</param>
        DataSet GetAppSetting(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);

        /// <summary>
        /// Description => Update the application settings in table
        /// </summary>
        /// <param name="shortCode">Shortcode of setting to be updated</param>
        /// <param name="value">Value in setting to be updated</param>
        /// <param name="LastModifiedOn">Date and time modified on</param>
        /// <param name="lastModifiedById">User who made the change</param>
        void UpdateAppSettingValue(string shortCode, string value, DateTime LastModifiedOn, int lastModifiedById);

        /// <summary>
        /// Returns the system user id as an int.
        /// </summary>
        int GetSystemUserId();
        System.Data.DataSet GetMyStore(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder order);
    }

	/// <summary>
	/// Master policy with user and system settings in separate tables; ResetDirty clears the
	/// changed state without saving.
	/// </summary>
	public interface IMasterPolicy: Core.IRootBusinessObject, Core.ISavableBusinessObject
	{
        /// <summary>
        /// Description => Collection of user settings available in the CMS
        /// </summary>
        MasterPolicyCollections.SettingsDataTable UserSettings { get; }

        /// <summary>
        /// Description => Collection of system settings available in the CMS
        /// </summary>
        MasterPolicyCollections.SettingsDataTable SystemSettings { get; }

        /// <summary>
        /// Reset the IsDirty flag of data
        /// </summary>
        void ResetDirty();

    }
}
