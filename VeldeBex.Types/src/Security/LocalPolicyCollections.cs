/*
 * Holds an in-memory DataSet with two typed tables for one local policy: the settings it holds and
 * the master settings that may be added to it. The constructor registers both tables, and the two
 * properties fetch them back by the names their constructors chose. PolicySettingsDataTable is the
 * only table here with a key, set on PolicySettingCode, and that key backs its
 * FindByPolicySettingCode lookup; AvailableSettingsDataTable has neither. Rows of both tables read
 * and write columns by name through the base row helpers, with a null check and setter for every
 * column.
 */
using System;
using System.Data;
using VeldeBex.Core;

namespace VeldeBex.Types.Security
{
    /// <summary>
    /// Typed data set of a local policy: the settings in it and the settings that can be added to it.
    /// </summary>
    public class LocalPolicyCollections : DataSet
    {
        /// <summary>
        /// The two tables must have distinct names, since DataSet throws DuplicateNameException on
        /// a repeated name, and the properties below depend on those names to find them.
        /// </summary>
        public LocalPolicyCollections()
        {
            // DataSetName becomes the root element name if this set is written to XML.
            DataSetName = "LocalPolicyCollections";
            Tables.Add(new PolicySettingsDataTable());
            Tables.Add(new AvailableSettingsDataTable());
        }

        /// <summary>
        /// A name mismatch with PolicySettingsDataTable's constructor makes the DataTableCollection
        /// indexer return null, so this property would return null rather than throw.
        /// </summary>
        public PolicySettingsDataTable PolicySettings
        {
            get { return (PolicySettingsDataTable)Tables["PolicySettings"]; }
        }

        public AvailableSettingsDataTable AvailableSettings
        {
            get { return (AvailableSettingsDataTable)Tables["AvailableSettings"]; }
        }

        /// <summary>
        /// The settings of the policy (v_LocalPolicyDetails), keyed by PolicySettingCode.
        /// </summary>
        public class PolicySettingsDataTable : TypedDataTable<PolicySetting>
        {
            /// <summary>
            /// The AddColumn order puts PolicyGroup first, so column ordinals follow this list and
            /// not the order of the accessors below.
            /// </summary>
            public PolicySettingsDataTable() : base("PolicySettings")
            {
                AddColumn("PolicyGroup", typeof(string));
                AddColumn("PolicySettingCode", typeof(string));
                AddColumn("PolicySettingName", typeof(string));
                AddColumn("DataType", typeof(string));
                AddColumn("MaxLength", typeof(int));
                AddColumn("Precision", typeof(int));
                // This column is spelled ValidatefromList with a lower-case f, while
                // AvailableSettingsDataTable spells it ValidateFromList; each table's accessors
                // use their own spelling.
                AddColumn("ValidatefromList", typeof(string));
                // CanChange and CanDelegate are int columns, so callers test them as numbers.
                AddColumn("CanChange", typeof(int));
                AddColumn("CanDelegate", typeof(int));
                AddColumn("Value", typeof(string));
                AddColumn("GroupDisplayOrder", typeof(int));
                AddColumn("DisplayOrder", typeof(int));
                // SetKey runs after all the AddColumn calls, so PolicySettingCode is already in
                // Columns when it is named as the key. FindByPolicySettingCode relies on this key.
                SetKey("PolicySettingCode");
            }

            /// <summary>
            /// The accessors are listed in a different order from the AddColumn calls; each one
            /// looks up its column by name, so the order has no effect.
            /// </summary>
            public DataColumn PolicySettingCodeColumn { get { return Columns["PolicySettingCode"]; } }
            public DataColumn PolicySettingNameColumn { get { return Columns["PolicySettingName"]; } }
            public DataColumn PolicyGroupColumn { get { return Columns["PolicyGroup"]; } }
            public DataColumn DataTypeColumn { get { return Columns["DataType"]; } }
            public DataColumn MaxLengthColumn { get { return Columns["MaxLength"]; } }
            public DataColumn PrecisionColumn { get { return Columns["Precision"]; } }
            public DataColumn ValidatefromListColumn { get { return Columns["ValidatefromList"]; } }
            public DataColumn CanChangeColumn { get { return Columns["CanChange"]; } }
            public DataColumn CanDelegateColumn { get { return Columns["CanDelegate"]; } }
            public DataColumn ValueColumn { get { return Columns["Value"]; } }
            public DataColumn GroupDisplayOrderColumn { get { return Columns["GroupDisplayOrder"]; } }
            public DataColumn DisplayOrderColumn { get { return Columns["DisplayOrder"]; } }

            /// <summary>
            /// These wrappers forward to the base helpers typed to PolicySetting.
            /// </summary>
            public PolicySetting NewPolicySetting() { return NewTypedRow(); }
            public void AddPolicySetting(PolicySetting row) { AddTypedRow(row); }
            public void RemovePolicySetting(PolicySetting row) { RemoveTypedRow(row); }
            /// <summary>
            /// The code passed in is handed to FindByKey and matched against the single key column,
            /// PolicySettingCode, set in the constructor.
            /// </summary>
            public PolicySetting FindByPolicySettingCode(string policySettingCode) { return FindByKey(policySettingCode); }
        }

        public class PolicySetting : TypedDataRow
        {
            /// <summary>
            /// The internal constructor means outside code gets rows only through NewPolicySetting.
            /// </summary>
            internal PolicySetting(DataRowBuilder builder) : base(builder) { }

            public string PolicySettingCode { get { return Get<string>("PolicySettingCode"); } set { Set("PolicySettingCode", value); } }
            public string PolicySettingName { get { return Get<string>("PolicySettingName"); } set { Set("PolicySettingName", value); } }
            public string PolicyGroup { get { return Get<string>("PolicyGroup"); } set { Set("PolicyGroup", value); } }
            public string DataType { get { return Get<string>("DataType"); } set { Set("DataType", value); } }
            /// <summary>
            /// MaxLength and Precision are ints with no null value, so check IsMaxLengthNull or
            /// IsPrecisionNull before reading a setting that may not define them.
            /// </summary>
            public int MaxLength { get { return Get<int>("MaxLength"); } set { Set("MaxLength", value); } }
            public int Precision { get { return Get<int>("Precision"); } set { Set("Precision", value); } }
            public string ValidatefromList { get { return Get<string>("ValidatefromList"); } set { Set("ValidatefromList", value); } }
            public int CanChange { get { return Get<int>("CanChange"); } set { Set("CanChange", value); } }
            public int CanDelegate { get { return Get<int>("CanDelegate"); } set { Set("CanDelegate", value); } }
            /// <summary>
            /// Value is always held as a string whatever DataType the row names, so any conversion
            /// to the named type is up to the caller.
            /// </summary>
            public string Value { get { return Get<string>("Value"); } set { Set("Value", value); } }
            public int GroupDisplayOrder { get { return Get<int>("GroupDisplayOrder"); } set { Set("GroupDisplayOrder", value); } }
            public int DisplayOrder { get { return Get<int>("DisplayOrder"); } set { Set("DisplayOrder", value); } }

            /// <summary>
            /// There is one null check and setter for each of the twelve columns.
            /// </summary>
            public bool IsPolicySettingCodeNull() { return IsNull("PolicySettingCode"); }
            public void SetPolicySettingCodeNull() { SetNull("PolicySettingCode"); }
            public bool IsPolicySettingNameNull() { return IsNull("PolicySettingName"); }
            public void SetPolicySettingNameNull() { SetNull("PolicySettingName"); }
            public bool IsPolicyGroupNull() { return IsNull("PolicyGroup"); }
            public void SetPolicyGroupNull() { SetNull("PolicyGroup"); }
            public bool IsDataTypeNull() { return IsNull("DataType"); }
            public void SetDataTypeNull() { SetNull("DataType"); }
            public bool IsMaxLengthNull() { return IsNull("MaxLength"); }
            public void SetMaxLengthNull() { SetNull("MaxLength"); }
            public bool IsPrecisionNull() { return IsNull("Precision"); }
            public void SetPrecisionNull() { SetNull("Precision"); }
            public bool IsValidatefromListNull() { return IsNull("ValidatefromList"); }
            public void SetValidatefromListNull() { SetNull("ValidatefromList"); }
            public bool IsCanChangeNull() { return IsNull("CanChange"); }
            public void SetCanChangeNull() { SetNull("CanChange"); }
            public bool IsCanDelegateNull() { return IsNull("CanDelegate"); }
            public void SetCanDelegateNull() { SetNull("CanDelegate"); }
            public bool IsValueNull() { return IsNull("Value"); }
            public void SetValueNull() { SetNull("Value"); }
            public bool IsGroupDisplayOrderNull() { return IsNull("GroupDisplayOrder"); }
            public void SetGroupDisplayOrderNull() { SetNull("GroupDisplayOrder"); }
            public bool IsDisplayOrderNull() { return IsNull("DisplayOrder"); }
            public void SetDisplayOrderNull() { SetNull("DisplayOrder"); }
        }

        /// <summary>
        /// Master policy settings that can be added to the policy (v_MDMasterPolicy).
        /// </summary>
        public class AvailableSettingsDataTable : TypedDataTable<AvailableSetting>
        {
            /// <summary>
            /// No SetKey call and no find method here, so looking up an available setting by code
            /// means scanning the rows. Description and Mandatory exist only in this table, while
            /// CanChange, CanDelegate and the two display-order columns exist only in
            /// PolicySettings.
            /// </summary>
            public AvailableSettingsDataTable() : base("AvailableSettings")
            {
                AddColumn("PolicyGroup", typeof(string));
                AddColumn("PolicySettingCode", typeof(string));
                AddColumn("PolicySettingName", typeof(string));
                AddColumn("Description", typeof(string));
                AddColumn("DataType", typeof(string));
                AddColumn("MaxLength", typeof(int));
                AddColumn("Precision", typeof(int));
                // This column is spelled ValidateFromList, which differs in case from
                // ValidatefromList in PolicySettingsDataTable, so code that moves values between
                // the tables by column name must use each table's spelling.
                AddColumn("ValidateFromList", typeof(string));
                AddColumn("Value", typeof(string));
                AddColumn("Mandatory", typeof(int));
            }

            /// <summary>
            /// Each accessor must match its AddColumn name exactly, including the ValidateFromList
            /// spelling.
            /// </summary>
            public DataColumn PolicyGroupColumn { get { return Columns["PolicyGroup"]; } }
            public DataColumn PolicySettingCodeColumn { get { return Columns["PolicySettingCode"]; } }
            public DataColumn PolicySettingNameColumn { get { return Columns["PolicySettingName"]; } }
            public DataColumn DescriptionColumn { get { return Columns["Description"]; } }
            public DataColumn DataTypeColumn { get { return Columns["DataType"]; } }
            public DataColumn MaxLengthColumn { get { return Columns["MaxLength"]; } }
            public DataColumn PrecisionColumn { get { return Columns["Precision"]; } }
            public DataColumn ValidateFromListColumn { get { return Columns["ValidateFromList"]; } }
            public DataColumn ValueColumn { get { return Columns["Value"]; } }
            public DataColumn MandatoryColumn { get { return Columns["Mandatory"]; } }

            /// <summary>
            /// These wrappers forward to the base helpers typed to AvailableSetting.
            /// </summary>
            public AvailableSetting NewAvailableSetting() { return NewTypedRow(); }
            public void AddAvailableSetting(AvailableSetting row) { AddTypedRow(row); }
            public void RemoveAvailableSetting(AvailableSetting row) { RemoveTypedRow(row); }
        }

        public class AvailableSetting : TypedDataRow
        {
            /// <summary>
            /// As in PolicySetting, the internal constructor means rows are created only through
            /// NewAvailableSetting.
            /// </summary>
            internal AvailableSetting(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// The property names match this table's column names, so ValidateFromList here is
            /// spelled differently from the PolicySetting property.
            /// </summary>
            public string PolicyGroup { get { return Get<string>("PolicyGroup"); } set { Set("PolicyGroup", value); } }
            public string PolicySettingCode { get { return Get<string>("PolicySettingCode"); } set { Set("PolicySettingCode", value); } }
            public string PolicySettingName { get { return Get<string>("PolicySettingName"); } set { Set("PolicySettingName", value); } }
            public string Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
            public string DataType { get { return Get<string>("DataType"); } set { Set("DataType", value); } }
            public int MaxLength { get { return Get<int>("MaxLength"); } set { Set("MaxLength", value); } }
            public int Precision { get { return Get<int>("Precision"); } set { Set("Precision", value); } }
            public string ValidateFromList { get { return Get<string>("ValidateFromList"); } set { Set("ValidateFromList", value); } }
            public string Value { get { return Get<string>("Value"); } set { Set("Value", value); } }
            /// <summary>
            /// Mandatory is an int, like the flags in PolicySettings, and cannot hold null, so
            /// IsMandatoryNull must be checked first when the value may be missing.
            /// </summary>
            public int Mandatory { get { return Get<int>("Mandatory"); } set { Set("Mandatory", value); } }

            /// <summary>
            /// Each of the ten columns has a null check and a null setter.
            /// </summary>
            public bool IsPolicyGroupNull() { return IsNull("PolicyGroup"); }
            public void SetPolicyGroupNull() { SetNull("PolicyGroup"); }
            public bool IsPolicySettingCodeNull() { return IsNull("PolicySettingCode"); }
            public void SetPolicySettingCodeNull() { SetNull("PolicySettingCode"); }
            public bool IsPolicySettingNameNull() { return IsNull("PolicySettingName"); }
            public void SetPolicySettingNameNull() { SetNull("PolicySettingName"); }
            public bool IsDescriptionNull() { return IsNull("Description"); }
            public void SetDescriptionNull() { SetNull("Description"); }
            public bool IsDataTypeNull() { return IsNull("DataType"); }
            public void SetDataTypeNull() { SetNull("DataType"); }
            public bool IsMaxLengthNull() { return IsNull("MaxLength"); }
            public void SetMaxLengthNull() { SetNull("MaxLength"); }
            public bool IsPrecisionNull() { return IsNull("Precision"); }
            public void SetPrecisionNull() { SetNull("Precision"); }
            public bool IsValidateFromListNull() { return IsNull("ValidateFromList"); }
            public void SetValidateFromListNull() { SetNull("ValidateFromList"); }
            public bool IsValueNull() { return IsNull("Value"); }
            public void SetValueNull() { SetNull("Value"); }
            public bool IsMandatoryNull() { return IsNull("Mandatory"); }
            public void SetMandatoryNull() { SetNull("Mandatory"); }
        }
    }
}
