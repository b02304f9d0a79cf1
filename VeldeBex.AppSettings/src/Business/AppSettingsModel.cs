/*
 * Loads the application, backup and data-sync settings into three typed tables, lets callers edit
 * their Value columns and writes them back. Initialize must run first, because it resolves the
 * data access layer and creates the tables that Get_Data fills and Save_Data sends. Get_Data runs
 * one query per category. Load then copies the results into the tables and takes the last-modifier
 * details from the first application row. Save_Data passes every row of each table to the data
 * access layer with one modifier id and time, while creating, listing and deleting all throw.
 */
using System;
using System.Collections.Generic;
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.AppSettings;
using VeldeBex.Types.AppSettings;
using VeldeBex.AppSettings.Properties;
using static VeldeBex.Types.AppSettings.AppSettingsCollections;
using VeldeBex.Security;
using Microsoft.Practices.Unity;

namespace VeldeBex.AppSettings.Business
{
    public class AppSettingsModel : RootBusinessObjectBase, IAppSettings
    {
        //Collections for app, backup and datasync settings
        private ApplicationSettingsDataTable _applicationSettings;
        private BackupSettingsDataTable _backupSettings;
        private DataSyncSettingsDataTable _datasyncSettings;
        private IAppSettingDataAccess _DAL;

        /// <summary>
        /// Filled by Load from the LastModifiedById column of the first application row, or left at
        /// its prior value when that category returns no rows; Save_Data stamps every saved row
        /// with it.
        /// </summary>
        private int _modifierId;

        private string _modifierName;

        private DateTime _modifiedOn;
        #region Module Short Code
        private const string ModuleShortCode = "AppSettings";
        #endregion

        #region Initialize Sub Objects
        protected override void Initialize()
        {
            //Create data access layer
            _DAL = Unity.Instance.Resolve<IAppSettingDataAccess>();

            //Create collections instances
            _applicationSettings = new ApplicationSettingsDataTable();
            _backupSettings = new BackupSettingsDataTable();
            _datasyncSettings = new DataSyncSettingsDataTable();

            // Only the data-sync table gets this handler, so policy-driven locking of values
            // applies to that category alone.
            _datasyncSettings.ColumnChanging += new DataColumnChangeEventHandler(_datasyncSettings_ColumnChanging);
        }
        #endregion

        #region Subobjects Declaration

        [TrackCollectionChanges]
        [RowValidator("SettingsRowValidator")]
        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.AllowedExcept)]
        public ApplicationSettingsDataTable ApplicationSettings
        {
            get { return GetProperty("ApplicationSettings", _applicationSettings); }
        }

        [TrackCollectionChanges]
        [RowValidator("SettingsRowValidator")]
        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.AllowedExcept)]
        public BackupSettingsDataTable BackupSettings
        {
            get { return GetProperty("BackupSettings", _backupSettings); }
        }

        [TrackCollectionChanges]
        [RowValidator("SettingsRowValidator")]
        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.AllowedExcept)]
        public DataSyncSettingsDataTable DataSyncSettings
        {
            get { return GetProperty("DataSyncSettings", _datasyncSettings); }
        }
        #endregion

        #region Column Validations
        public RowValidationResults SettingsRowValidator(DataRow drow, out string reason)
        {
            // Starts empty so a valid row hands an empty reason back to the caller rather than an
            // unassigned out value.
            reason = "";
            bool isValid = true;

            //Check if the data row contains errors, use them as the reason to prevent its save
            if (drow.HasErrors)
                reason = drow.RowError;

            // A row is judged only by errors already set on it, such as its RowError or column
            // errors; no column values are checked here, so a row with no errors passes whatever
            // its contents.
            isValid = !drow.HasErrors;

            //Return the appropriate result
            if (isValid)
                return (RowValidationResults.Ignored | RowValidationResults.Valid);
            else
                return RowValidationResults.Invalid;
        }
        #endregion

        #region Use only code (tokens)
        public void ResetDirty()
        {
            // Exposes the protected ClearDirty to callers so they can mark the loaded settings as
            // unchanged.
            ClearDirty();
        }
        #endregion

        #region Properties

            public int ModifierId
            {
                get { return GetProperty<int>("ModifierId", _modifierId); }
                set { SetProperty<int>("ModifierId", ref _modifierId, value); }
            }

            public string ModifierName
            {
                get { return GetProperty<string>("ModifierName", _modifierName, ""); }
                set { SetProperty<string>("ModifierName", ref _modifierName, value); }
            }

            public DateTime ModifiedOn
            {
                get { return GetProperty<DateTime>("ModifiedOn", _modifiedOn, DateTime.Now); }
                set { SetProperty<DateTime>("ModifiedOn", ref _modifiedOn, value); }
            }
        #endregion

        #region Authorization
        #region AddMemberAuthorizationRulesForType method
        protected override void AddMemberAuthorizationRulesForType()
        {
            //Get instance of rights reader
            IModuleRightsReader reader = Unity.Instance.Resolve<IModuleRightsReader>();

            //For all modes, define member rights as per get/edit/subedit rights
            AuthorizationRules.AllowEditColumn("ApplicationSettings", ApplicationSettings.ValueColumn.ColumnName, reader.GetEditAllowedRoles(ModuleShortCode).ToArray());
            // Each table gets the same rule as the application table: only its Value column is
            // granted for editing, to the roles the rights reader returns as edit-allowed for the
            // AppSettings module.
            AuthorizationRules.AllowEditColumn("BackupSettings", BackupSettings.ValueColumn.ColumnName, reader.GetEditAllowedRoles(ModuleShortCode).ToArray());
            AuthorizationRules.AllowEditColumn("DataSyncSettings", DataSyncSettings.ValueColumn.ColumnName, reader.GetEditAllowedRoles(ModuleShortCode).ToArray());
        }
        #endregion

        #region AddMemberAuthorizationRulesForInstance Method
        /// <summary>
        /// No per-instance rules are added; all member rights come from the type-level rules above.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }
        #endregion

        #region AddObjectAuthorizationRules Method
        protected static void AddObjectAuthorizationRules()
        {
            //Get instance of rights reader
            IModuleRightsReader reader = Unity.Instance.Resolve<IModuleRightsReader>();           
            
            //Get Read-Only module rights
            List<string> getAllowedRoles = reader.GetGetAllowedRoles(ModuleShortCode);
            
            //Add 'Get' rights
            AuthorizationRules.AllowGet(typeof(AppSettingsModel), getAllowedRoles.ToArray());
            
            //Get Edit module rights
            List<string> editAllowedRoles = reader.GetEditAllowedRoles(ModuleShortCode);
            
            //Add 'Edit' rights
            AuthorizationRules.AllowEdit(typeof(AppSettingsModel), editAllowedRoles.ToArray());
            

            //Add 'delete' rights
            //No delete defined for AppSettings
        }
        #endregion
        #endregion

        #region Data Access
        #region New Data
        protected override void New_Data()
        {
            // Settings rows are only read and updated, so New_Data, Get_List and Delete_Data all
            // throw BLLException.
            throw new BLLException("Adding new settings is not permitted.");
        }
        #endregion
        #region Get Data
        protected override void Get_Data(FilterCriteria criteria)
        {
            // The criteria argument is not used; each category is fetched with its own fixed
            // filter and the same sort, so rows arrive ordered by group, then group display order,
            // then display order.
            DataSet dstAppSettings = _DAL.GetApplicationSettings(null, new FilterCriteria("AppSettingCategory = 'APPLICATION'"), new SortOrder("AppSettingCategory, AppSettingGroup, GroupDisplayOrder, DisplayOrder"));
            DataSet dstBackupSettings = _DAL.GetApplicationSettings(null, new FilterCriteria("AppSettingCategory = 'BACKUP'"), new SortOrder("AppSettingCategory, AppSettingGroup, GroupDisplayOrder, DisplayOrder"));
            DataSet dstDataSyncSettings = _DAL.GetApplicationSettings(null, new FilterCriteria("AppSettingCategory = 'DATASYNC'"), new SortOrder("AppSettingCategory, AppSettingGroup, GroupDisplayOrder, DisplayOrder"));

            Load(dstAppSettings, dstBackupSettings, dstDataSyncSettings);
        }
        #endregion

        #region List Get
        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            throw new BLLException("No List implementation available for Application Settings.");
        }
        #endregion

        #region Delete Data
        protected override void Delete_Data(FilterCriteria criteria)
        {
            throw new BLLException("Deleting settings is not permitted.");
        }
        #endregion
        #region Save Data
        protected override void Save_Data()
        {
            // Each call goes to the data access layer, whose implementations in this document run
            // the update stored procedure once for every row in the table, changed or not, with
            // the same modifier id and time.
            _DAL.SaveApplicationSettings(_applicationSettings, ModifierId, ModifiedOn);
            _DAL.SaveApplicationSettings(_backupSettings, ModifierId, ModifiedOn);
            _DAL.SaveApplicationSettings(_datasyncSettings, ModifierId, ModifiedOn);
        }
        #endregion

        #region Helper Methods
        void Load(DataSet dstAppSettings, DataSet dstBackupSettings, DataSet dstDataSyncSettings)
        {
            //Perform filling of the tables with the results
            Utilities.BuildTypedDataTable(_applicationSettings, dstAppSettings.Tables[0]);
            Utilities.BuildTypedDataTable(_backupSettings, dstBackupSettings.Tables[0]);
            Utilities.BuildTypedDataTable(_datasyncSettings, dstDataSyncSettings.Tables[0]);

            //Update the bo member details; in case the recordset is empty (no setting has been saved to the database)
            //The variable values holding the modification information will not be updated
            if (dstAppSettings.Tables[0].Rows.Count > 0)
            {
                // Only the application table's first row supplies modifier details; backup and
                // data-sync rows are not consulted, and the converter defaults of 0 and the
                // current time stand in for missing column values.
                _modifierId = DBValueToCLRConverter.ToInt(dstAppSettings.Tables[0].Rows[0]["LastModifiedById"], 0);
                _modifiedOn = DBValueToCLRConverter.ToDateTime(dstAppSettings.Tables[0].Rows[0]["LastModifiedOn"], DateTime.Now);
            }
        }

        private void _datasyncSettings_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            // The column name is compared upper-cased, so "Value" and "VALUE" both match.
            if (e.Column.ColumnName.ToUpper() == "VALUE")
            {
                if (DBValueToCLRConverter.ToInt(e.Row["IsPolicyDriven"], 0) == 1)
                {
                    // Putting the current value back as the proposed one leaves the cell
                    // unchanged, so assigning row["Value"] = "5" on a row whose IsPolicyDriven
                    // reads as 1 keeps the old value without raising an error; any other flag
                    // value lets the edit through.
                    e.ProposedValue = e.Row["Value"];
                }
            }
        }
        #endregion
        #endregion
    }

}
