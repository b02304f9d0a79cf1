/*
 * Holds a display model's settings as a typed DataSet with one VFDSettings table of name and value
 * rows, each carrying two integer ids. It follows the same pattern as TransferOrderCollection. The
 * table caches its four DataColumn objects and rows read and write cells through them, while the
 * serialization constructor and Clone rebind the cache with InitVars.
 */
using System;
using System.Data;

namespace NPOS.Types.VFDSettings
{
    /// <summary>
    /// Settings of a customer display (VFD) model.
    /// </summary>
    [Serializable]
    public partial class VFDSettingsCollection : DataSet
    {
        /// <summary>
        /// Set only in the constructor, which also adds it to Tables.
        /// </summary>
        private VFDSettingsDataTable _tableVFDSettings;

        public VFDSettingsCollection()
        {
            DataSetName = "VFDSettingsCollection";
            _tableVFDSettings = new VFDSettingsDataTable();
            Tables.Add(_tableVFDSettings);
        }

        public VFDSettingsDataTable VFDSettings { get { return _tableVFDSettings; } }

        /// <summary>
        /// Returns a new collection built by the constructor: the same schema, no rows, and nothing
        /// that was added to the set after construction.
        /// </summary>
        public override DataSet Clone()
        {
            return new VFDSettingsCollection();
        }

        /// <summary>The VFDSettings table.</summary>
        [Serializable]
        public partial class VFDSettingsDataTable : TypedTableBase<VFDSettingsRow>
        {
            private DataColumn _columnVFDMasterId;
            private DataColumn _columnVFDSettingId;
            private DataColumn _columnSettingName;
            private DataColumn _columnValue;

            /// <summary>
            /// Four columns: two int ids, then SettingName and Value as strings, so every setting's
            /// value is kept as text whatever it represents. No key or unique constraint is set, so
            /// the same SettingName may appear twice.
            /// </summary>
            public VFDSettingsDataTable()
            {
                TableName = "VFDSettings";
                _columnVFDMasterId = new DataColumn("VFDMasterId", typeof(int));
                Columns.Add(_columnVFDMasterId);
                _columnVFDSettingId = new DataColumn("VFDSettingId", typeof(int));
                Columns.Add(_columnVFDSettingId);
                _columnSettingName = new DataColumn("SettingName", typeof(string));
                Columns.Add(_columnSettingName);
                _columnValue = new DataColumn("Value", typeof(string));
                Columns.Add(_columnValue);
            }

            /// <summary>
            /// The base restores the columns from the stream, and InitVars then fills the cached
            /// fields that the row properties need.
            /// </summary>
            protected VFDSettingsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Lookup by name must use the constructor's names, because an unknown name leaves the
            /// field null.
            /// </summary>
            internal void InitVars()
            {
                _columnVFDMasterId = Columns["VFDMasterId"];
                _columnVFDSettingId = Columns["VFDSettingId"];
                _columnSettingName = Columns["SettingName"];
                _columnValue = Columns["Value"];
            }

            public DataColumn VFDMasterIdColumn { get { return _columnVFDMasterId; } }
            public DataColumn VFDSettingIdColumn { get { return _columnVFDSettingId; } }
            public DataColumn SettingNameColumn { get { return _columnSettingName; } }
            public DataColumn ValueColumn { get { return _columnValue; } }

            /// <summary>
            /// Also counts rows marked Deleted, as Rows.Count does.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public VFDSettingsRow this[int index] { get { return (VFDSettingsRow)Rows[index]; } }

            public VFDSettingsRow NewVFDSettingsRow() { return (VFDSettingsRow)NewRow(); }

            public void AddVFDSettingsRow(VFDSettingsRow row) { Rows.Add(row); }

            public void RemoveVFDSettingsRow(VFDSettingsRow row) { Rows.Remove(row); }

            /// <summary>
            /// InitVars rebinds the clone's cached fields to the columns it actually holds.
            /// </summary>
            public override DataTable Clone()
            {
                VFDSettingsDataTable clone = (VFDSettingsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new VFDSettingsDataTable(); }

            /// <summary>
            /// Makes each new row a VFDSettingsRow, which the indexer and NewVFDSettingsRow casts
            /// depend on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new VFDSettingsRow(builder); }

            protected override Type GetRowType() { return typeof(VFDSettingsRow); }
        }

        /// <summary>A row of the VFDSettings table.</summary>
        public partial class VFDSettingsRow : DataRow
        {
            private readonly VFDSettingsDataTable _table;

            internal VFDSettingsRow(DataRowBuilder builder)
                : base(builder)
            {
                // A typed table reference is taken once, so the properties can use its cached
                // columns.
                _table = (VFDSettingsDataTable)Table;
            }

            public int VFDMasterId
            {
                // Unboxes to int, so a DBNull id throws. A new row holds DBNull here until
                // VFDMasterId is set, so check IsVFDMasterIdNull before reading an unset row.
                get { return (int)this[_table.VFDMasterIdColumn]; }
                set { this[_table.VFDMasterIdColumn] = value; }
            }

            public bool IsVFDMasterIdNull() { return IsNull(_table.VFDMasterIdColumn); }

            public void SetVFDMasterIdNull() { this[_table.VFDMasterIdColumn] = Convert.DBNull; }

            public int VFDSettingId
            {
                get { return (int)this[_table.VFDSettingIdColumn]; }
                set { this[_table.VFDSettingIdColumn] = value; }
            }

            public bool IsVFDSettingIdNull() { return IsNull(_table.VFDSettingIdColumn); }

            public void SetVFDSettingIdNull() { this[_table.VFDSettingIdColumn] = Convert.DBNull; }

            public string SettingName
            {
                get { return (string)this[_table.SettingNameColumn]; }
                set { this[_table.SettingNameColumn] = value; }
            }

            public bool IsSettingNameNull() { return IsNull(_table.SettingNameColumn); }

            public void SetSettingNameNull() { this[_table.SettingNameColumn] = Convert.DBNull; }

            public string Value
            {
                // A DBNull Value makes the cast throw InvalidCastException, and IsValueNull tells
                // a missing value apart from an empty string.
                get { return (string)this[_table.ValueColumn]; }
                set { this[_table.ValueColumn] = value; }
            }

            public bool IsValueNull() { return IsNull(_table.ValueColumn); }

            public void SetValueNull() { this[_table.ValueColumn] = Convert.DBNull; }
        }
    }
}
