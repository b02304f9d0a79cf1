/*
 * Builds one DataSet holding three tables, one per settings category, that all share the
 * v_MDAppSetting column layout. SettingsDataTable adds the twelve columns in its constructor, and
 * each subclass only passes its table name. The typed properties then look each table up by that
 * name, and SettingsRow reads and writes the short code and value by column name.
 */
using System;
using System.Data;
using VeldeBex.Core;

namespace VeldeBex.Types.AppSettings
{
    /// <summary>
    /// Typed data set of the application settings (view v_MDAppSetting), one table per category.
    /// </summary>
    public class AppSettingsCollections : DataSet
    {
        public AppSettingsCollections()
        {
            DataSetName = "AppSettingsCollections";
            // These table names must match the names the properties below look up. If a name is
            // missing, the indexer returns null and so does the property.
            Tables.Add(new ApplicationSettingsDataTable());
            Tables.Add(new BackupSettingsDataTable());
            Tables.Add(new DataSyncSettingsDataTable());
        }

        public ApplicationSettingsDataTable ApplicationSettings
        {
            // A different table type stored under this name would make the cast throw
            // InvalidCastException.
            get { return (ApplicationSettingsDataTable)Tables["ApplicationSettings"]; }
        }

        public BackupSettingsDataTable BackupSettings
        {
            get { return (BackupSettingsDataTable)Tables["BackupSettings"]; }
        }

        public DataSyncSettingsDataTable DataSyncSettings
        {
            get { return (DataSyncSettingsDataTable)Tables["DataSyncSettings"]; }
        }

        /// <summary>
        /// The columns of v_MDAppSetting, shared by the three category tables.
        /// </summary>
        public abstract class SettingsDataTable : TypedDataTable<SettingsRow>
        {
            /// <summary>
            /// GroupDisplayOrder, DisplayOrder, IsPolicyDriven and LastModifiedById are declared as
            /// int, so any value loaded into them must convert to int.
            /// </summary>
            protected SettingsDataTable(string tableName) : base(tableName)
            {
                AddColumn("AppSettingShortCode", typeof(string));
                AddColumn("AppSettingName", typeof(string));
                AddColumn("Description", typeof(string));
                AddColumn("AppSettingCategory", typeof(string));
                AddColumn("AppSettingGroup", typeof(string));
                AddColumn("GroupDisplayOrder", typeof(int));
                AddColumn("DisplayOrder", typeof(int));
                AddColumn("DataType", typeof(string));
                AddColumn("Value", typeof(string));
                AddColumn("IsPolicyDriven", typeof(int));
                AddColumn("LastModifiedById", typeof(int));
                AddColumn("LastModifiedOn", typeof(DateTime));
            }

            /// <summary>
            /// Only the short code and the value get column accessors, which matches the two
            /// properties on SettingsRow.
            /// </summary>
            public DataColumn AppSettingShortCodeColumn { get { return Columns["AppSettingShortCode"]; } }
            public DataColumn ValueColumn { get { return Columns["Value"]; } }
        }

        public class ApplicationSettingsDataTable : SettingsDataTable
        {
            public ApplicationSettingsDataTable() : base("ApplicationSettings") { }
        }

        public class BackupSettingsDataTable : SettingsDataTable
        {
            public BackupSettingsDataTable() : base("BackupSettings") { }
        }

        public class DataSyncSettingsDataTable : SettingsDataTable
        {
            public DataSyncSettingsDataTable() : base("DataSyncSettings") { }
        }

        public class SettingsRow : TypedDataRow
        {
            internal SettingsRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Get and Set work by column name, so these strings must stay in step with the names
            /// added in SettingsDataTable.
            /// </summary>
            public string AppSettingShortCode { get { return Get<string>("AppSettingShortCode"); } set { Set("AppSettingShortCode", value); } }
            public string Value { get { return Get<string>("Value"); } set { Set("Value", value); } }
        }
    }
}
