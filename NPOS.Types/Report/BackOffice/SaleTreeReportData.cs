/*
 * Holds the data for a sales-by-merchandise-level report as a typed DataSet with a parameter
 * table, an app-setting table and a result table. The constructor builds the three tables once,
 * and the properties return those same instances. Rows are made with each table's New method,
 * attached with Add, and read through typed row properties that cast the stored value, so DBNull
 * cells must be checked first. Column fields are bound in the constructor and rebound by name in
 * InitVars after deserialization or Clone, so typed access follows the table's current columns.
 * The result table defines no columns of its own.
 */
using System;
using System.Data;

namespace NPOS.Types.Report.BackOffice
{
    /// <summary>
    /// Sales by merchandise level over a date range.
    /// </summary>
    [Serializable]
    public partial class SaleTreeReportData : DataSet
    {
        /// <summary>
        /// Each property returns its field directly. Tables holds the three tables in the order
        /// dtParams, dtAppSetting, v_SaleTree.
        /// </summary>
        private dtParamsDataTable _tabledtParams;
        private dtAppSettingDataTable _tabledtAppSetting;
        private v_SaleTreeDataTable _tablev_SaleTree;

        public SaleTreeReportData()
        {
            DataSetName = "SaleTreeReportData";
            _tabledtParams = new dtParamsDataTable();
            Tables.Add(_tabledtParams);
            _tabledtAppSetting = new dtAppSettingDataTable();
            Tables.Add(_tabledtAppSetting);
            _tablev_SaleTree = new v_SaleTreeDataTable();
            Tables.Add(_tablev_SaleTree);
        }

        public dtParamsDataTable dtParams { get { return _tabledtParams; } }

        public dtAppSettingDataTable dtAppSetting { get { return _tabledtAppSetting; } }

        public v_SaleTreeDataTable v_SaleTree { get { return _tablev_SaleTree; } }

        /// <summary>
        /// A new instance from the constructor: same three tables and columns, no rows. Anything
        /// changed on this instance after construction is not copied.
        /// </summary>
        public override DataSet Clone()
        {
            return new SaleTreeReportData();
        }

        /// <summary>The dtParams table.</summary>
        [Serializable]
        public partial class dtParamsDataTable : TypedTableBase<dtParamsRow>
        {
            /// <summary>
            /// The typed row accessors read and write through these column fields, so the fields
            /// must always refer to columns in this table's Columns.
            /// </summary>
            private DataColumn _columnDateFrom;
            private DataColumn _columnDateTo;
            private DataColumn _columnGroupLevel;
            private DataColumn _columnDateStockOn;
            private DataColumn _columnViewItem;
            private DataColumn _columnBasedOn;
            private DataColumn _columnTerminalInitial;
            private DataColumn _columnCashier;

            public dtParamsDataTable()
            {
                // No column sets a default value or forbids nulls, so each cell of a new parameter
                // row is DBNull until set.
                TableName = "dtParams";
                // Only DateFrom and DateTo are DateTime here. DateStockOn and ViewItem are
                // strings, whereas the sales-and-stock parameter table types them as DateTime and
                // char, so values moved between the two need converting.
                _columnDateFrom = new DataColumn("DateFrom", typeof(DateTime));
                Columns.Add(_columnDateFrom);
                _columnDateTo = new DataColumn("DateTo", typeof(DateTime));
                Columns.Add(_columnDateTo);
                _columnGroupLevel = new DataColumn("GroupLevel", typeof(string));
                Columns.Add(_columnGroupLevel);
                _columnDateStockOn = new DataColumn("DateStockOn", typeof(string));
                Columns.Add(_columnDateStockOn);
                _columnViewItem = new DataColumn("ViewItem", typeof(string));
                Columns.Add(_columnViewItem);
                _columnBasedOn = new DataColumn("BasedOn", typeof(string));
                Columns.Add(_columnBasedOn);
                _columnTerminalInitial = new DataColumn("TerminalInitial", typeof(string));
                Columns.Add(_columnTerminalInitial);
                _columnCashier = new DataColumn("Cashier", typeof(string));
                Columns.Add(_columnCashier);
            }

            /// <summary>
            /// Deserialization restores the columns but not these private fields, so InitVars must
            /// bind them. Otherwise every ...Column property returns null and the row accessors
            /// throw.
            /// </summary>
            protected dtParamsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Looks each column up by the name used in the constructor. A name that differs
            /// between the two places leaves that field null.
            /// </summary>
            internal void InitVars()
            {
                _columnDateFrom = Columns["DateFrom"];
                _columnDateTo = Columns["DateTo"];
                _columnGroupLevel = Columns["GroupLevel"];
                _columnDateStockOn = Columns["DateStockOn"];
                _columnViewItem = Columns["ViewItem"];
                _columnBasedOn = Columns["BasedOn"];
                _columnTerminalInitial = Columns["TerminalInitial"];
                _columnCashier = Columns["Cashier"];
            }

            public DataColumn DateFromColumn { get { return _columnDateFrom; } }
            public DataColumn DateToColumn { get { return _columnDateTo; } }
            public DataColumn GroupLevelColumn { get { return _columnGroupLevel; } }
            public DataColumn DateStockOnColumn { get { return _columnDateStockOn; } }
            public DataColumn ViewItemColumn { get { return _columnViewItem; } }
            public DataColumn BasedOnColumn { get { return _columnBasedOn; } }
            public DataColumn TerminalInitialColumn { get { return _columnTerminalInitial; } }
            public DataColumn CashierColumn { get { return _columnCashier; } }

            /// <summary>
            /// Counts straight from Rows, so rows marked deleted but not yet accepted are included.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Rows does the bounds check, so an index below 0 or at or above Count throws before
            /// the cast.
            /// </summary>
            public dtParamsRow this[int index] { get { return (dtParamsRow)Rows[index]; } }

            /// <summary>
            /// NewRow creates the row through NewRowFromBuilder below, so this cast always
            /// succeeds. The row is detached until passed to AdddtParamsRow.
            /// </summary>
            public dtParamsRow NewdtParamsRow() { return (dtParamsRow)NewRow(); }

            /// <summary>
            /// Rows.Add refuses a row that is already in a table.
            /// </summary>
            public void AdddtParamsRow(dtParamsRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row outright rather than marking it deleted, so it leaves no trace among
            /// pending changes.
            /// </summary>
            public void RemovedtParamsRow(dtParamsRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone builds the copy through CreateInstance and gives it this table's schema
            /// without rows. InitVars then points the copy's fields at its own columns.
            /// </summary>
            public override DataTable Clone()
            {
                dtParamsDataTable clone = (dtParamsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// The base class calls this when it needs a new instance, so clones and copies stay
            /// dtParamsDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new dtParamsDataTable(); }

            /// <summary>
            /// Every row the table creates passes through here, which is why the typed casts in the
            /// indexer and New method are valid.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtParamsRow(builder); }

            protected override Type GetRowType() { return typeof(dtParamsRow); }
        }

        /// <summary>A row of the dtParams table.</summary>
        public partial class dtParamsRow : DataRow
        {
            /// <summary>
            /// The owning table, cast once in the constructor and used by each typed property for
            /// its column fields.
            /// </summary>
            private readonly dtParamsDataTable _table;

            internal dtParamsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtParamsDataTable)Table;
            }

            public DateTime DateFrom
            {
                // A DBNull cell cannot be unboxed to DateTime, so this getter throws; call
                // IsDateFromNull first.
                get { return (DateTime)this[_table.DateFromColumn]; }
                set { this[_table.DateFromColumn] = value; }
            }

            public bool IsDateFromNull() { return IsNull(_table.DateFromColumn); }

            public void SetDateFromNull() { this[_table.DateFromColumn] = Convert.DBNull; }

            public DateTime DateTo
            {
                get { return (DateTime)this[_table.DateToColumn]; }
                set { this[_table.DateToColumn] = value; }
            }

            public bool IsDateToNull() { return IsNull(_table.DateToColumn); }

            public void SetDateToNull() { this[_table.DateToColumn] = Convert.DBNull; }

            public string GroupLevel
            {
                get { return (string)this[_table.GroupLevelColumn]; }
                set { this[_table.GroupLevelColumn] = value; }
            }

            public bool IsGroupLevelNull() { return IsNull(_table.GroupLevelColumn); }

            public void SetGroupLevelNull() { this[_table.GroupLevelColumn] = Convert.DBNull; }

            public string DateStockOn
            {
                // DateStockOn is text here, and the (string) cast throws on a DBNull cell instead
                // of returning null.
                get { return (string)this[_table.DateStockOnColumn]; }
                set { this[_table.DateStockOnColumn] = value; }
            }

            public bool IsDateStockOnNull() { return IsNull(_table.DateStockOnColumn); }

            public void SetDateStockOnNull() { this[_table.DateStockOnColumn] = Convert.DBNull; }

            public string ViewItem
            {
                // ViewItem is a string in this table, so it can hold more than the single
                // character allowed by the char column of the sales-and-stock parameter table.
                get { return (string)this[_table.ViewItemColumn]; }
                set { this[_table.ViewItemColumn] = value; }
            }

            public bool IsViewItemNull() { return IsNull(_table.ViewItemColumn); }

            public void SetViewItemNull() { this[_table.ViewItemColumn] = Convert.DBNull; }

            public string BasedOn
            {
                get { return (string)this[_table.BasedOnColumn]; }
                set { this[_table.BasedOnColumn] = value; }
            }

            public bool IsBasedOnNull() { return IsNull(_table.BasedOnColumn); }

            public void SetBasedOnNull() { this[_table.BasedOnColumn] = Convert.DBNull; }

            public string TerminalInitial
            {
                get { return (string)this[_table.TerminalInitialColumn]; }
                set { this[_table.TerminalInitialColumn] = value; }
            }

            public bool IsTerminalInitialNull() { return IsNull(_table.TerminalInitialColumn); }

            public void SetTerminalInitialNull() { this[_table.TerminalInitialColumn] = Convert.DBNull; }

            public string Cashier
            {
                get { return (string)this[_table.CashierColumn]; }
                set { this[_table.CashierColumn] = value; }
            }

            public bool IsCashierNull() { return IsNull(_table.CashierColumn); }

            public void SetCashierNull() { this[_table.CashierColumn] = Convert.DBNull; }
        }

        /// <summary>The dtAppSetting table.</summary>
        [Serializable]
        public partial class dtAppSettingDataTable : TypedTableBase<dtAppSettingRow>
        {
            private DataColumn _columnDateFormat;
            private DataColumn _columnDateFrom;
            private DataColumn _columnDateTo;

            public dtAppSettingDataTable()
            {
                // All three setting columns are strings. This table's DateFrom and DateTo are
                // text, separate from the DateTime columns in dtParams.
                TableName = "dtAppSetting";
                _columnDateFormat = new DataColumn("DateFormat", typeof(string));
                Columns.Add(_columnDateFormat);
                _columnDateFrom = new DataColumn("DateFrom", typeof(string));
                Columns.Add(_columnDateFrom);
                _columnDateTo = new DataColumn("DateTo", typeof(string));
                Columns.Add(_columnDateTo);
            }

            /// <summary>
            /// The private column fields are not part of the serialized data, so InitVars rebinds
            /// them after the base has restored the columns.
            /// </summary>
            protected dtAppSettingDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnDateFormat = Columns["DateFormat"];
                _columnDateFrom = Columns["DateFrom"];
                _columnDateTo = Columns["DateTo"];
            }

            public DataColumn DateFormatColumn { get { return _columnDateFormat; } }
            public DataColumn DateFromColumn { get { return _columnDateFrom; } }
            public DataColumn DateToColumn { get { return _columnDateTo; } }

            public int Count { get { return Rows.Count; } }

            public dtAppSettingRow this[int index] { get { return (dtAppSettingRow)Rows[index]; } }

            public dtAppSettingRow NewdtAppSettingRow() { return (dtAppSettingRow)NewRow(); }

            public void AdddtAppSettingRow(dtAppSettingRow row) { Rows.Add(row); }

            public void RemovedtAppSettingRow(dtAppSettingRow row) { Rows.Remove(row); }

            /// <summary>
            /// Clones the schema through CreateInstance, then rebinds the fields so the copy's
            /// typed accessors use the copy's columns.
            /// </summary>
            public override DataTable Clone()
            {
                dtAppSettingDataTable clone = (dtAppSettingDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dtAppSettingDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtAppSettingRow(builder); }

            protected override Type GetRowType() { return typeof(dtAppSettingRow); }
        }

        /// <summary>A row of the dtAppSetting table.</summary>
        public partial class dtAppSettingRow : DataRow
        {
            private readonly dtAppSettingDataTable _table;

            internal dtAppSettingRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtAppSettingDataTable)Table;
            }

            public string DateFormat
            {
                // Throws on a DBNull cell; IsDateFormatNull tells whether a value has been set.
                get { return (string)this[_table.DateFormatColumn]; }
                set { this[_table.DateFormatColumn] = value; }
            }

            public bool IsDateFormatNull() { return IsNull(_table.DateFormatColumn); }

            public void SetDateFormatNull() { this[_table.DateFormatColumn] = Convert.DBNull; }

            public string DateFrom
            {
                get { return (string)this[_table.DateFromColumn]; }
                set { this[_table.DateFromColumn] = value; }
            }

            public bool IsDateFromNull() { return IsNull(_table.DateFromColumn); }

            public void SetDateFromNull() { this[_table.DateFromColumn] = Convert.DBNull; }

            public string DateTo
            {
                get { return (string)this[_table.DateToColumn]; }
                set { this[_table.DateToColumn] = value; }
            }

            public bool IsDateToNull() { return IsNull(_table.DateToColumn); }

            public void SetDateToNull() { this[_table.DateToColumn] = Convert.DBNull; }
        }

        /// <summary>The v_SaleTree table.</summary>
        [Serializable]
        public partial class v_SaleTreeDataTable : TypedTableBase<v_SaleTreeRow>
        {

            public v_SaleTreeDataTable()
            {
                // Only the table name is set. No columns are defined here, so the table's shape
                // comes entirely from columns added at run time, and its rows have no typed
                // properties.
                TableName = "v_SaleTree";
            }

            protected v_SaleTreeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Nothing to rebind, since the table keeps no column fields. It is called anyway after
            /// deserialization and Clone, like the other tables.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_SaleTreeRow this[int index] { get { return (v_SaleTreeRow)Rows[index]; } }

            /// <summary>
            /// Yields a detached row that has no typed members; its cells are reached only through
            /// the base DataRow indexers.
            /// </summary>
            public v_SaleTreeRow Newv_SaleTreeRow() { return (v_SaleTreeRow)NewRow(); }

            public void Addv_SaleTreeRow(v_SaleTreeRow row) { Rows.Add(row); }

            public void Removev_SaleTreeRow(v_SaleTreeRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_SaleTreeDataTable clone = (v_SaleTreeDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_SaleTreeDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_SaleTreeRow(builder); }

            protected override Type GetRowType() { return typeof(v_SaleTreeRow); }
        }

        /// <summary>A row of the v_SaleTree table.</summary>
        public partial class v_SaleTreeRow : DataRow
        {
            private readonly v_SaleTreeDataTable _table;

            internal v_SaleTreeRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_SaleTreeDataTable)Table;
            }
        }
    }
}
