/*
 * Pairs a data-access contract with a business object. The contract reads settings as a DataSet,
 * picked by columns, filter and sort, and saves a DataTable stamped with the modifying user and
 * time. The business object exposes three typed settings tables.
 */
using static VeldeBex.Types.AppSettings.AppSettingsCollections;
using System;

namespace VeldeBex.Types.AppSettings
{
    public interface IAppSettingDataAccess
    {
        System.Data.DataSet GetApplicationSettings(Core.ColumnList columnsToFetch, Core.FilterCriteria criteria, Core.SortOrder order);
        void SaveApplicationSettings(System.Data.DataTable settings, int modifiedBy, DateTime modifiedOn);
    }
    public interface IAppSettings : Core.IRootBusinessObject, Core.ISavableBusinessObject
    {
        ApplicationSettingsDataTable ApplicationSettings { get; }
        BackupSettingsDataTable BackupSettings { get; }
        DataSyncSettingsDataTable DataSyncSettings { get; }
        void ResetDirty();
    }
}
