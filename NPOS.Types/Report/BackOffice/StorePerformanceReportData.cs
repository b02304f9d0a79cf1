/*
 * Holds the data for a store performance report as a typed DataSet of two tables, a settings table
 * and a result table. The settings table has the same column names as the parameter tables of the
 * other report sets, with DateFrom and DateTo as DateTime and the rest as strings, and it has no
 * DateFormat column. The constructor creates both tables once, and the properties return them.
 * Typed row properties cast stored values, so DBNull cells must be checked first. InitVars rebinds
 * column fields by name after deserialization or Clone.
 */
using System;
using System.Data;

namespace NPOS.Types.Report.BackOffice
{
    /// <summary>
    /// Store performance over a date range.
    /// </summary>
    [Serializable]
    public partial class StorePerformanceReportData : DataSet
    {
        /// <summary>
        /// The properties return these fields directly. Tables holds them in the order
        /// dtAppSetting, v_StorePerformance.
        /// </summary>
        private dtAppSettingDataTable _tabledtAppSetting;
        private v_StorePerformanceDataTable _tablev_StorePerformance;

        public StorePerformanceReportData()
        {
            DataSetName = "StorePerformanceReportData";
            _tabledtAppSetting = new dtAppSettingDataTable();
            Tables.Add(_tabledtAppSetting);
            _tablev_StorePerformance = new v_StorePerformanceDataTable();
            Tables.Add(_tablev_StorePerformance);
        }

        public dtAppSettingDataTable dtAppSetting { get { return _tabledtAppSetting; } }

        public v_StorePerformanceDataTable v_StorePerformance { get { return _tablev_StorePerformance; } }

        /// <summary>
        /// Returns a new instance from the constructor, with the two tables and their columns but
        /// none of this instance's rows or later changes.
        /// </summary>
        public override DataSet Clone()
        {
            return new StorePerformanceReportData();
        }

        /// <summary>The dtAppSetting table.</summary>
        [Serializable]
        public partial class dtAppSettingDataTable : TypedTableBase<dtAppSettingRow>
        {
            /// <summary>
            /// Although it shares its name with the app-setting tables nested in the other report
            /// sets, this nested type is separate and has different columns.
            /// </summary>
            private DataColumn _columnDateFrom;
            private DataColumn _columnDateTo;
            private DataColumn _columnGroupLevel;
            private DataColumn _columnDateStockOn;
            private DataColumn _columnViewItem;
            private DataColumn _columnBasedOn;
            private DataColumn _columnTerminalInitial;
            private DataColumn _columnCashier;

            public dtAppSettingDataTable()
            {
                // No column has a default value or forbids nulls, so a new settings row starts
                // with every cell DBNull.
                TableName = "dtAppSetting";
                _columnDateFrom = new DataColumn("DateFrom", typeof(DateTime));
                Columns.Add(_columnDateFrom);
                _columnDateTo = new DataColumn("DateTo", typeof(DateTime));
                Columns.Add(_columnDateTo);
                _columnGroupLevel = new DataColumn("GroupLevel", typeof(string));
                Columns.Add(_columnGroupLevel);
                // DateStockOn and ViewItem are strings here, as in the sales-tree parameter table.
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
            /// Runs InitVars because deserialization restores the columns but not the private
            /// fields that point at them.
            /// </summary>
            protected dtAppSettingDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Binds each field by column name; a name that does not match the constructor's leaves
            /// that field null.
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
            /// Reads Rows.Count, which still includes rows marked deleted but not yet accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public dtAppSettingRow this[int index] { get { return (dtAppSettingRow)Rows[index]; } }

            /// <summary>
            /// NewRow builds the row through NewRowFromBuilder, so the cast holds. The row stays
            /// detached until it is added.
            /// </summary>
            public dtAppSettingRow NewdtAppSettingRow() { return (dtAppSettingRow)NewRow(); }

            public void AdddtAppSettingRow(dtAppSettingRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove drops the row at once instead of marking it deleted.
            /// </summary>
            public void RemovedtAppSettingRow(dtAppSettingRow row) { Rows.Remove(row); }

            /// <summary>
            /// The copy gets this table's schema without rows, then InitVars binds its fields to
            /// its own columns.
            /// </summary>
            public override DataTable Clone()
            {
                dtAppSettingDataTable clone = (dtAppSettingDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dtAppSettingDataTable(); }

            /// <summary>
            /// Every row this table creates comes from here, so the indexer's cast to
            /// dtAppSettingRow is valid.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtAppSettingRow(builder); }

            protected override Type GetRowType() { return typeof(dtAppSettingRow); }
        }

        /// <summary>A row of the dtAppSetting table.</summary>
        public partial class dtAppSettingRow : DataRow
        {
            /// <summary>
            /// Cast once from Table at construction. Each typed property uses its column fields.
            /// </summary>
            private readonly dtAppSettingDataTable _table;

            internal dtAppSettingRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtAppSettingDataTable)Table;
            }

            public DateTime DateFrom
            {
                // Unboxing a DBNull cell to DateTime throws InvalidCastException, so check
                // IsDateFromNull before reading.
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
                // The (string) cast throws on DBNull instead of returning null.
                get { return (string)this[_table.DateStockOnColumn]; }
                set { this[_table.DateStockOnColumn] = value; }
            }

            public bool IsDateStockOnNull() { return IsNull(_table.DateStockOnColumn); }

            public void SetDateStockOnNull() { this[_table.DateStockOnColumn] = Convert.DBNull; }

            public string ViewItem
            {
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

        /// <summary>The v_StorePerformance table.</summary>
        [Serializable]
        public partial class v_StorePerformanceDataTable : TypedTableBase<v_StorePerformanceRow>
        {

            public v_StorePerformanceDataTable()
            {
                // Only the name is set. The table defines no columns, so its shape comes from
                // columns added at run time, and its rows have no typed properties.
                TableName = "v_StorePerformance";
            }

            protected v_StorePerformanceDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// The table keeps no column fields, so there is nothing to rebind.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_StorePerformanceRow this[int index] { get { return (v_StorePerformanceRow)Rows[index]; } }

            public v_StorePerformanceRow Newv_StorePerformanceRow() { return (v_StorePerformanceRow)NewRow(); }

            public void Addv_StorePerformanceRow(v_StorePerformanceRow row) { Rows.Add(row); }

            public void Removev_StorePerformanceRow(v_StorePerformanceRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_StorePerformanceDataTable clone = (v_StorePerformanceDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_StorePerformanceDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_StorePerformanceRow(builder); }

            protected override Type GetRowType() { return typeof(v_StorePerformanceRow); }
        }

        /// <summary>A row of the v_StorePerformance table.</summary>
        public partial class v_StorePerformanceRow : DataRow
        {
            private readonly v_StorePerformanceDataTable _table;

            internal v_StorePerformanceRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_StorePerformanceDataTable)Table;
            }
        }
    }
}
