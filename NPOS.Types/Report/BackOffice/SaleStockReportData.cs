/*
 * Holds the data for a sales-and-stock report as a typed DataSet of three tables, each with its
 * own typed row class. The constructor creates the tables once and keeps references to them, and
 * the table properties return those references. Callers create rows with each table's New method,
 * attach them with Add, and read or write them through typed row properties that cast the stored
 * cell value. Each table keeps its columns in fields and rebinds them by name in InitVars whenever
 * its column objects are replaced, by deserialization or by Clone, so typed access keeps pointing
 * at the table's own columns. A DBNull cell must be checked with the matching Is...Null method
 * before its typed getter is read.
 */
using System;
using System.Data;

namespace NPOS.Types.Report.BackOffice
{
    /// <summary>
    /// Sales and stock over a date range.
    /// </summary>
    [Serializable]
    public partial class SaleStockReportData : DataSet
    {
        /// <summary>
        /// The properties below return these fields directly instead of looking the tables up in
        /// Tables by name.
        /// </summary>
        private dtSaleStockDateRangeDataTable _tabledtSaleStockDateRange;
        private dtAppSettingDataTable _tabledtAppSetting;
        private dtSaleStockDataTable _tabledtSaleStock;

        public SaleStockReportData()
        {
            DataSetName = "SaleStockReportData";
            // Tables are added in this order, so Tables[0], Tables[1] and Tables[2] are the
            // date-range, app-setting and sale-stock tables.
            _tabledtSaleStockDateRange = new dtSaleStockDateRangeDataTable();
            Tables.Add(_tabledtSaleStockDateRange);
            _tabledtAppSetting = new dtAppSettingDataTable();
            Tables.Add(_tabledtAppSetting);
            _tabledtSaleStock = new dtSaleStockDataTable();
            Tables.Add(_tabledtSaleStock);
        }

        public dtSaleStockDateRangeDataTable dtSaleStockDateRange { get { return _tabledtSaleStockDateRange; } }

        public dtAppSettingDataTable dtAppSetting { get { return _tabledtAppSetting; } }

        public dtSaleStockDataTable dtSaleStock { get { return _tabledtSaleStock; } }

        /// <summary>
        /// Builds a fresh instance through the constructor, so the copy has the three tables and
        /// their constructor-defined columns but no rows. It does not call the base DataSet clone,
        /// so nothing changed on this instance after construction, such as added columns or a new
        /// DataSetName, appears in the copy.
        /// </summary>
        public override DataSet Clone()
        {
            return new SaleStockReportData();
        }

        /// <summary>The dtSaleStockDateRange table.</summary>
        [Serializable]
        public partial class dtSaleStockDateRangeDataTable : TypedTableBase<dtSaleStockDateRangeRow>
        {
            /// <summary>
            /// These fields are set in the constructor and reset by InitVars. They back the
            /// ...Column properties, which the row accessors use as indexes.
            /// </summary>
            private DataColumn _columnDateFrom;
            private DataColumn _columnDateTo;
            private DataColumn _columnGroupLevel;
            private DataColumn _columnDateStockOn;
            private DataColumn _columnViewItem;
            private DataColumn _columnBasedOn;
            private DataColumn _columnTerminalInitial;
            private DataColumn _columnCashier;

            public dtSaleStockDateRangeDataTable()
            {
                // No column sets a default value or forbids nulls, so every cell of a new row
                // starts as DBNull until it is assigned.
                TableName = "dtSaleStockDateRange";
                // DateFrom, DateTo and DateStockOn are DateTime here, while the app-setting table
                // in this set stores its own DateFrom and DateTo as strings.
                _columnDateFrom = new DataColumn("DateFrom", typeof(DateTime));
                Columns.Add(_columnDateFrom);
                _columnDateTo = new DataColumn("DateTo", typeof(DateTime));
                Columns.Add(_columnDateTo);
                _columnGroupLevel = new DataColumn("GroupLevel", typeof(string));
                Columns.Add(_columnGroupLevel);
                _columnDateStockOn = new DataColumn("DateStockOn", typeof(DateTime));
                Columns.Add(_columnDateStockOn);
                // ViewItem is typed char, so each row holds exactly one character and the typed
                // property cannot take a longer value.
                _columnViewItem = new DataColumn("ViewItem", typeof(char));
                Columns.Add(_columnViewItem);
                _columnBasedOn = new DataColumn("BasedOn", typeof(string));
                Columns.Add(_columnBasedOn);
                _columnTerminalInitial = new DataColumn("TerminalInitial", typeof(string));
                Columns.Add(_columnTerminalInitial);
                _columnCashier = new DataColumn("Cashier", typeof(string));
                Columns.Add(_columnCashier);
            }

            /// <summary>
            /// The base constructor restores the columns from the serialized data, but the private
            /// column fields are not part of that data. InitVars must therefore run here; without
            /// it every ...Column property would return null and the row accessors would throw.
            /// </summary>
            protected dtSaleStockDateRangeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Binds each field by column name, so these names must match the constructor's. A name
            /// found in only one place leaves its field null, because the string indexer of Columns
            /// returns null for a missing column.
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
            /// Reads Rows.Count directly, so rows marked deleted but not yet accepted are still
            /// counted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Casts the row at the given index to the typed row. Rows checks the index, so a value
            /// outside 0 to Count - 1 throws there.
            /// </summary>
            public dtSaleStockDateRangeRow this[int index] { get { return (dtSaleStockDateRangeRow)Rows[index]; } }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder, so the result is already the typed row. It
            /// stays detached, with all cells DBNull, until it is passed to the Add method.
            /// </summary>
            public dtSaleStockDateRangeRow NewdtSaleStockDateRangeRow() { return (dtSaleStockDateRangeRow)NewRow(); }

            /// <summary>
            /// Attaches the row through Rows.Add, which rejects a row that already belongs to a
            /// table.
            /// </summary>
            public void AdddtSaleStockDateRangeRow(dtSaleStockDateRangeRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove takes the row out at once instead of marking it deleted, so the removal
            /// does not show up as a pending change.
            /// </summary>
            public void RemovedtSaleStockDateRangeRow(dtSaleStockDateRangeRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone copies the schema but not the rows into an instance made by
            /// CreateInstance. InitVars then binds the clone's fields to the clone's own columns,
            /// so its typed accessors never index with this table's column objects.
            /// </summary>
            public override DataTable Clone()
            {
                dtSaleStockDateRangeDataTable clone = (dtSaleStockDateRangeDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets the base class produce this typed table, not a plain DataTable, when it clones
            /// or copies.
            /// </summary>
            protected override DataTable CreateInstance() { return new dtSaleStockDateRangeDataTable(); }

            /// <summary>
            /// NewRow goes through this, so every row of the table is a dtSaleStockDateRangeRow and
            /// the casts in the indexer and in the New method hold.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtSaleStockDateRangeRow(builder); }

            protected override Type GetRowType() { return typeof(dtSaleStockDateRangeRow); }
        }

        /// <summary>A row of the dtSaleStockDateRange table.</summary>
        public partial class dtSaleStockDateRangeRow : DataRow
        {
            /// <summary>
            /// The owning table, cast once at construction. The typed properties index the row with
            /// its column fields instead of looking columns up by name.
            /// </summary>
            private readonly dtSaleStockDateRangeDataTable _table;

            internal dtSaleStockDateRangeRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtSaleStockDateRangeDataTable)Table;
            }

            public DateTime DateFrom
            {
                // Unboxes the stored object, so a DBNull cell throws InvalidCastException instead
                // of yielding a default date. Call IsDateFromNull first; the same applies to every
                // typed getter in this file.
                get { return (DateTime)this[_table.DateFromColumn]; }
                set { this[_table.DateFromColumn] = value; }
            }

            public bool IsDateFromNull() { return IsNull(_table.DateFromColumn); }

            /// <summary>
            /// Stores Convert.DBNull, the same value a fresh row starts with, so IsDateFromNull
            /// returns true afterwards.
            /// </summary>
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

            public DateTime DateStockOn
            {
                get { return (DateTime)this[_table.DateStockOnColumn]; }
                set { this[_table.DateStockOnColumn] = value; }
            }

            public bool IsDateStockOnNull() { return IsNull(_table.DateStockOnColumn); }

            public void SetDateStockOnNull() { this[_table.DateStockOnColumn] = Convert.DBNull; }

            public char ViewItem
            {
                // The cast to char throws on a DBNull cell rather than returning a null or blank
                // character.
                get { return (char)this[_table.ViewItemColumn]; }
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
            /// <summary>
            /// All three columns are strings, so the dates here are kept as text in a layout this
            /// code does not fix. Unlike the DateTime columns of the date-range table, they are
            /// never parsed or checked.
            /// </summary>
            private DataColumn _columnDateFormat;
            private DataColumn _columnDateFrom;
            private DataColumn _columnDateTo;

            public dtAppSettingDataTable()
            {
                // As in the date-range table, no column has a default value, so a new settings row
                // starts with all three cells DBNull.
                TableName = "dtAppSetting";
                _columnDateFormat = new DataColumn("DateFormat", typeof(string));
                Columns.Add(_columnDateFormat);
                _columnDateFrom = new DataColumn("DateFrom", typeof(string));
                Columns.Add(_columnDateFrom);
                _columnDateTo = new DataColumn("DateTo", typeof(string));
                Columns.Add(_columnDateTo);
            }

            /// <summary>
            /// InitVars runs after the base restores the columns, because the private column fields
            /// are not restored with them.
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
            /// Same clone pattern: copy the schema through CreateInstance, then rebind the fields
            /// to the clone's columns.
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
                // The (string) cast throws on DBNull instead of returning null, so check
                // IsDateFormatNull first.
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

        /// <summary>The dtSaleStock table.</summary>
        [Serializable]
        public partial class dtSaleStockDataTable : TypedTableBase<dtSaleStockRow>
        {

            public dtSaleStockDataTable()
            {
                // Only the name is set. The table defines no columns, so its schema comes only
                // from columns added to it at run time, and its row class has no typed properties.
                TableName = "dtSaleStock";
            }

            protected dtSaleStockDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Empty because the table has no column fields to rebind. It is still called after
            /// deserialization and Clone, like the other tables.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public dtSaleStockRow this[int index] { get { return (dtSaleStockRow)Rows[index]; } }

            /// <summary>
            /// Returns a typed row with no typed properties. Its cells are reached only through the
            /// base DataRow indexers, using whatever columns the table has at that moment.
            /// </summary>
            public dtSaleStockRow NewdtSaleStockRow() { return (dtSaleStockRow)NewRow(); }

            public void AdddtSaleStockRow(dtSaleStockRow row) { Rows.Add(row); }

            public void RemovedtSaleStockRow(dtSaleStockRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                dtSaleStockDataTable clone = (dtSaleStockDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dtSaleStockDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtSaleStockRow(builder); }

            protected override Type GetRowType() { return typeof(dtSaleStockRow); }
        }

        /// <summary>A row of the dtSaleStock table.</summary>
        public partial class dtSaleStockRow : DataRow
        {
            private readonly dtSaleStockDataTable _table;

            internal dtSaleStockRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtSaleStockDataTable)Table;
            }
        }
    }
}
