/*
 * Holds the master policy settings in an in-memory DataSet with one table, Settings, where each
 * row describes one setting. A row carries the setting's code, name, group and type, the limits on
 * its value (DataType, MaxLength, MaxValue, Precision, ValidateFromList), three integer flags, the
 * current Value and a DataVersion. The table declares its sixteen columns by name in its
 * constructor. The row class reads and writes each column through the same literal names, and the
 * set finds the table by name. Every name therefore appears in several places, and all of them
 * must match.
 */
using System;
using System.Data;
using VeldeBex.Core;

namespace VeldeBex.Types.Security
{
    /// <summary>
    /// Typed data set of the master policy settings.
    /// </summary>
    public class MasterPolicyCollections : DataSet
    {
        /// <summary>
        /// Builds the set with its single table. The table adds its columns while it is
        /// constructed, so the set can be filled as soon as this returns.
        /// </summary>
        public MasterPolicyCollections()
        {
            // DataSetName becomes the root element when the set is written to or read from XML, so
            // XML produced under another name has a different root.
            DataSetName = "MasterPolicyCollections";
            Tables.Add(new SettingsDataTable());
        }

        /// <summary>
        /// Finds the table by the name "Settings", which SettingsDataTable passes to its base
        /// constructor. If the two strings ever differ, the collection lookup finds nothing and
        /// this property returns null.
        /// </summary>
        public SettingsDataTable Settings
        {
            get { return (SettingsDataTable)Tables["Settings"]; }
        }

        /// <summary>
        /// Master policy settings (v_MDMasterPolicy).
        /// </summary>
        public class SettingsDataTable : TypedDataTable<Setting>
        {
            /// <summary>
            /// Declares the columns in this order. Each name is the key used by the Column
            /// properties below and by the Setting accessors, and each CLR type must match the type
            /// argument of the matching Get in Setting.
            /// </summary>
            public SettingsDataTable() : base("Settings")
            {
                AddColumn("PolicyGroup", typeof(string));
                AddColumn("PolicySettingCode", typeof(string));
                AddColumn("PolicySettingName", typeof(string));
                AddColumn("Description", typeof(string));
                AddColumn("PolicyType", typeof(string));
                AddColumn("PolicyTypeDisplay", typeof(string));
                AddColumn("DataType", typeof(string));
                // MaxLength, Precision and the three flag columns below are int, and DataVersion
                // is long. Setting reads each with Get of the same type, so changing a column's
                // type here means changing its accessor too.
                AddColumn("MaxLength", typeof(int));
                AddColumn("MaxValue", typeof(decimal));
                AddColumn("Precision", typeof(int));
                AddColumn("ValidateFromList", typeof(string));
                AddColumn("Mandatory", typeof(int));
                AddColumn("CanChange", typeof(int));
                AddColumn("CanDelegate", typeof(int));
                // Value is a string column whatever DataType holds; nothing in this set converts
                // it to the setting's own type.
                AddColumn("Value", typeof(string));
                AddColumn("DataVersion", typeof(long));
            }

            /// <summary>
            /// Each Column property looks its column up by name on every call and caches nothing,
            /// so it returns null once no column of that name exists.
            /// </summary>
            public DataColumn PolicySettingCodeColumn { get { return Columns["PolicySettingCode"]; } }
            public DataColumn PolicySettingNameColumn { get { return Columns["PolicySettingName"]; } }
            public DataColumn DescriptionColumn { get { return Columns["Description"]; } }
            public DataColumn PolicyGroupColumn { get { return Columns["PolicyGroup"]; } }
            public DataColumn PolicyTypeColumn { get { return Columns["PolicyType"]; } }
            public DataColumn PolicyTypeDisplayColumn { get { return Columns["PolicyTypeDisplay"]; } }
            public DataColumn DataTypeColumn { get { return Columns["DataType"]; } }
            public DataColumn MaxLengthColumn { get { return Columns["MaxLength"]; } }
            public DataColumn MaxValueColumn { get { return Columns["MaxValue"]; } }
            public DataColumn PrecisionColumn { get { return Columns["Precision"]; } }
            public DataColumn ValidateFromListColumn { get { return Columns["ValidateFromList"]; } }
            public DataColumn MandatoryColumn { get { return Columns["Mandatory"]; } }
            public DataColumn CanChangeColumn { get { return Columns["CanChange"]; } }
            public DataColumn CanDelegateColumn { get { return Columns["CanDelegate"]; } }
            public DataColumn ValueColumn { get { return Columns["Value"]; } }
            public DataColumn DataVersionColumn { get { return Columns["DataVersion"]; } }

            /// <summary>
            /// Rows come from here rather than from new, because Setting's constructor needs a
            /// DataRowBuilder, which the table supplies. Pass the row to AddSetting to put it in
            /// the table.
            /// </summary>
            public Setting NewSetting() { return NewTypedRow(); }
            public void AddSetting(Setting row) { AddTypedRow(row); }
            public void RemoveSetting(Setting row) { RemoveTypedRow(row); }
        }

        /// <summary>
        /// One setting as a typed row. Each property reads or writes the column of the same name
        /// through Get and Set, and each Is…Null and Set…Null pair tests or clears that column by
        /// name.
        /// </summary>
        public class Setting : TypedDataRow
        {
            /// <summary>
            /// This constructor is internal and takes a DataRowBuilder, so code outside this
            /// assembly obtains instances only through the table's NewSetting.
            /// </summary>
            internal Setting(DataRowBuilder builder) : base(builder) { }

            public string PolicySettingCode { get { return Get<string>("PolicySettingCode"); } set { Set("PolicySettingCode", value); } }
            public string PolicySettingName { get { return Get<string>("PolicySettingName"); } set { Set("PolicySettingName", value); } }
            public string Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
            public string PolicyGroup { get { return Get<string>("PolicyGroup"); } set { Set("PolicyGroup", value); } }
            public string PolicyType { get { return Get<string>("PolicyType"); } set { Set("PolicyType", value); } }
            public string PolicyTypeDisplay { get { return Get<string>("PolicyTypeDisplay"); } set { Set("PolicyTypeDisplay", value); } }
            public string DataType { get { return Get<string>("DataType"); } set { Set("DataType", value); } }
            public int MaxLength { get { return Get<int>("MaxLength"); } set { Set("MaxLength", value); } }
            public decimal MaxValue { get { return Get<decimal>("MaxValue"); } set { Set("MaxValue", value); } }
            public int Precision { get { return Get<int>("Precision"); } set { Set("Precision", value); } }
            public string ValidateFromList { get { return Get<string>("ValidateFromList"); } set { Set("ValidateFromList", value); } }
            public int Mandatory { get { return Get<int>("Mandatory"); } set { Set("Mandatory", value); } }
            public int CanChange { get { return Get<int>("CanChange"); } set { Set("CanChange", value); } }
            public int CanDelegate { get { return Get<int>("CanDelegate"); } set { Set("CanDelegate", value); } }
            public string Value { get { return Get<string>("Value"); } set { Set("Value", value); } }
            public long DataVersion { get { return Get<long>("DataVersion"); } set { Set("DataVersion", value); } }

            /// <summary>
            /// Properties such as MaxLength, Mandatory or DataVersion return value types, which
            /// have no null. Callers use the Is…Null methods to tell a missing value from a real
            /// one before reading them.
            /// </summary>
            public bool IsPolicySettingCodeNull() { return IsNull("PolicySettingCode"); }
            /// <summary>
            /// There is one Set…Null method per column, sixteen in all; each clears its column by
            /// name.
            /// </summary>
            public void SetPolicySettingCodeNull() { SetNull("PolicySettingCode"); }
            public bool IsPolicySettingNameNull() { return IsNull("PolicySettingName"); }
            public void SetPolicySettingNameNull() { SetNull("PolicySettingName"); }
            public bool IsDescriptionNull() { return IsNull("Description"); }
            public void SetDescriptionNull() { SetNull("Description"); }
            public bool IsPolicyGroupNull() { return IsNull("PolicyGroup"); }
            public void SetPolicyGroupNull() { SetNull("PolicyGroup"); }
            public bool IsPolicyTypeNull() { return IsNull("PolicyType"); }
            public void SetPolicyTypeNull() { SetNull("PolicyType"); }
            public bool IsPolicyTypeDisplayNull() { return IsNull("PolicyTypeDisplay"); }
            public void SetPolicyTypeDisplayNull() { SetNull("PolicyTypeDisplay"); }
            public bool IsDataTypeNull() { return IsNull("DataType"); }
            public void SetDataTypeNull() { SetNull("DataType"); }
            public bool IsMaxLengthNull() { return IsNull("MaxLength"); }
            public void SetMaxLengthNull() { SetNull("MaxLength"); }
            public bool IsMaxValueNull() { return IsNull("MaxValue"); }
            public void SetMaxValueNull() { SetNull("MaxValue"); }
            public bool IsPrecisionNull() { return IsNull("Precision"); }
            public void SetPrecisionNull() { SetNull("Precision"); }
            public bool IsValidateFromListNull() { return IsNull("ValidateFromList"); }
            public void SetValidateFromListNull() { SetNull("ValidateFromList"); }
            public bool IsMandatoryNull() { return IsNull("Mandatory"); }
            public void SetMandatoryNull() { SetNull("Mandatory"); }
            public bool IsCanChangeNull() { return IsNull("CanChange"); }
            public void SetCanChangeNull() { SetNull("CanChange"); }
            public bool IsCanDelegateNull() { return IsNull("CanDelegate"); }
            public void SetCanDelegateNull() { SetNull("CanDelegate"); }
            public bool IsValueNull() { return IsNull("Value"); }
            public void SetValueNull() { SetNull("Value"); }
            public bool IsDataVersionNull() { return IsNull("DataVersion"); }
            public void SetDataVersionNull() { SetNull("DataVersion"); }
        }
    }
}
