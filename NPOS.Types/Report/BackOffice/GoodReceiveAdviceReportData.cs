/*
 * Holds the data for the goods receive advice register report as a typed DataSet with three
 * tables: dtGoodReceiveDateRange for the filter values, dtAppSetting for a date format and two
 * dates kept as text, and dtGoodsReceiveAdviceRegister for the register itself. It is the return
 * type of GetGoodReceiveAdviceReportData on both back office interfaces. The DataSet constructor
 * builds each table, and each table constructor creates its own columns, so a new instance can be
 * filled with no schema file. Each table caches its DataColumn objects in fields, and its row
 * class reads and writes cells through those fields. After deserialization or cloning, InitVars
 * must rebind the fields by column name before any typed row property is used.
 */
using System;
using System.Data;

namespace NPOS.Types.Report.BackOffice
{
    /// <summary>
    /// Goods receive advice register.
    /// </summary>
    [Serializable]
    public partial class GoodReceiveAdviceReportData : DataSet
    {
        /// <summary>
        /// Set once in the constructor and exposed read-only; each field refers to the same table
        /// object held in Tables, so the typed property and Tables by name reach the same rows.
        /// </summary>
        private dtGoodReceiveDateRangeDataTable _tabledtGoodReceiveDateRange;
        private dtAppSettingDataTable _tabledtAppSetting;
        private dtGoodsReceiveAdviceRegisterDataTable _tabledtGoodsReceiveAdviceRegister;

        /// <summary>
        /// Tables are added in a fixed order, so Tables[0] is the date range table, Tables[1] the
        /// settings table and Tables[2] the register; code that indexes Tables by position depends
        /// on this order.
        /// </summary>
        public GoodReceiveAdviceReportData()
        {
            DataSetName = "GoodReceiveAdviceReportData";
            _tabledtGoodReceiveDateRange = new dtGoodReceiveDateRangeDataTable();
            Tables.Add(_tabledtGoodReceiveDateRange);
            _tabledtAppSetting = new dtAppSettingDataTable();
            Tables.Add(_tabledtAppSetting);
            _tabledtGoodsReceiveAdviceRegister = new dtGoodsReceiveAdviceRegisterDataTable();
            Tables.Add(_tabledtGoodsReceiveAdviceRegister);
        }

        public dtGoodReceiveDateRangeDataTable dtGoodReceiveDateRange { get { return _tabledtGoodReceiveDateRange; } }

        public dtAppSettingDataTable dtAppSetting { get { return _tabledtAppSetting; } }

        public dtGoodsReceiveAdviceRegisterDataTable dtGoodsReceiveAdviceRegister { get { return _tabledtGoodsReceiveAdviceRegister; } }

        /// <summary>
        /// Returns a fresh instance built by the constructor instead of calling base.Clone, so the
        /// copy has the three tables and their columns but no rows; tables or settings added to
        /// this instance after construction are not carried over.
        /// </summary>
        public override DataSet Clone()
        {
            return new GoodReceiveAdviceReportData();
        }

        /// <summary>The dtGoodReceiveDateRange table.</summary>
        [Serializable]
        public partial class dtGoodReceiveDateRangeDataTable : TypedTableBase<dtGoodReceiveDateRangeRow>
        {
            /// <summary>
            /// Cached so row properties reach a column without a name lookup on every access; each
            /// field must refer to a column in this table's own Columns collection, which the
            /// constructor, InitVars and Clone keep true.
            /// </summary>
            private DataColumn _columnDateFrom;
            private DataColumn _columnDateTo;
            private DataColumn _columnGroupLevel;
            private DataColumn _columnDateStockOn;
            private DataColumn _columnViewItem;
            private DataColumn _columnBasedOn;
            private DataColumn _columnTerminalInitial;
            private DataColumn _columnCashier;

            /// <summary>
            /// Columns are added in the order listed, so their ordinals run from 0 for DateFrom to
            /// 7 for Cashier; DateFrom and DateTo hold DateTime, ViewItem a single char and the
            /// rest strings, and none sets a default, so every cell of a new row starts as DBNull.
            /// </summary>
            public dtGoodReceiveDateRangeDataTable()
            {
                TableName = "dtGoodReceiveDateRange";
                _columnDateFrom = new DataColumn("DateFrom", typeof(DateTime));
                Columns.Add(_columnDateFrom);
                _columnDateTo = new DataColumn("DateTo", typeof(DateTime));
                Columns.Add(_columnDateTo);
                _columnGroupLevel = new DataColumn("GroupLevel", typeof(string));
                Columns.Add(_columnGroupLevel);
                _columnDateStockOn = new DataColumn("DateStockOn", typeof(string));
                Columns.Add(_columnDateStockOn);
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
            /// Used by binary serialization: the base constructor restores the table and its
            /// columns from the stream but knows nothing of the cached fields, so InitVars must run
            /// to point them at the restored columns.
            /// </summary>
            protected dtGoodReceiveDateRangeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Looks each column up by name; a name not found leaves its field null, and any row
            /// property that uses that field then fails.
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
            /// Number of rows in the table, not of columns.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast holds because NewRowFromBuilder makes every row of this table a
            /// dtGoodReceiveDateRangeRow; an index outside 0 to Count-1 throws from Rows.
            /// </summary>
            public dtGoodReceiveDateRangeRow this[int index] { get { return (dtGoodReceiveDateRangeRow)Rows[index]; } }

            /// <summary>
            /// NewRow returns a detached row with this table's columns; it is not counted in Rows
            /// until it is passed to AdddtGoodReceiveDateRangeRow.
            /// </summary>
            public dtGoodReceiveDateRangeRow NewdtGoodReceiveDateRangeRow() { return (dtGoodReceiveDateRangeRow)NewRow(); }

            /// <summary>
            /// Rows.Add throws if the row already belongs to a table, so each row from
            /// NewdtGoodReceiveDateRangeRow can be added once.
            /// </summary>
            public void AdddtGoodReceiveDateRangeRow(dtGoodReceiveDateRangeRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove takes the row out of the table at once instead of only marking it
            /// deleted, so it no longer shows up among the table's changes.
            /// </summary>
            public void RemovedtGoodReceiveDateRangeRow(dtGoodReceiveDateRangeRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone copies the structure without rows; InitVars then rebinds the column
            /// fields by name to the clone's own columns, so the clone's row properties do not read
            /// through this table's column objects.
            /// </summary>
            public override DataTable Clone()
            {
                dtGoodReceiveDateRangeDataTable clone = (dtGoodReceiveDateRangeDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// The base calls this when it needs a new table of the same kind, as in Clone, so the
            /// copy is this typed class and the cast in Clone succeeds.
            /// </summary>
            protected override DataTable CreateInstance() { return new dtGoodReceiveDateRangeDataTable(); }

            /// <summary>
            /// Every row made through NewRow comes from here, which is what makes the casts in the
            /// indexer and in NewdtGoodReceiveDateRangeRow valid.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtGoodReceiveDateRangeRow(builder); }

            protected override Type GetRowType() { return typeof(dtGoodReceiveDateRangeRow); }
        }

        /// <summary>A row of the dtGoodReceiveDateRange table.</summary>
        public partial class dtGoodReceiveDateRangeRow : DataRow
        {
            /// <summary>
            /// Read once from Table, which the builder has already bound to this row, so each
            /// property can reach the table's column fields without another cast.
            /// </summary>
            private readonly dtGoodReceiveDateRangeDataTable _table;

            internal dtGoodReceiveDateRangeRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtGoodReceiveDateRangeDataTable)Table;
            }

            /// <summary>
            /// The getter casts the stored object straight to DateTime, so reading it while the
            /// cell holds DBNull, as a new row does, throws InvalidCastException; call
            /// IsDateFromNull first. Every typed property in this file behaves the same way.
            /// </summary>
            public DateTime DateFrom
            {
                get { return (DateTime)this[_table.DateFromColumn]; }
                set { this[_table.DateFromColumn] = value; }
            }

            public bool IsDateFromNull() { return IsNull(_table.DateFromColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value, the marker IsNull tests for; the typed setter cannot
            /// store it because DateTime is not nullable.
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

            /// <summary>
            /// DateStockOn is a string column, unlike DateFrom and DateTo, so its text form is
            /// whatever the caller stores.
            /// </summary>
            public string DateStockOn
            {
                get { return (string)this[_table.DateStockOnColumn]; }
                set { this[_table.DateStockOnColumn] = value; }
            }

            public bool IsDateStockOnNull() { return IsNull(_table.DateStockOnColumn); }

            public void SetDateStockOnNull() { this[_table.DateStockOnColumn] = Convert.DBNull; }

            /// <summary>
            /// A single char column; a row whose ViewItem was never set holds DBNull, and this
            /// getter then throws.
            /// </summary>
            public char ViewItem
            {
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
            /// Unlike the date range table, all three columns here are strings, so DateFrom and
            /// DateTo hold text and must be formatted by the caller before they are stored.
            /// </summary>
            private DataColumn _columnDateFormat;
            private DataColumn _columnDateFrom;
            private DataColumn _columnDateTo;

            /// <summary>
            /// Ordinals run from 0 for DateFormat to 2 for DateTo; no column sets a default, so a
            /// new row holds DBNull in each.
            /// </summary>
            public dtAppSettingDataTable()
            {
                TableName = "dtAppSetting";
                _columnDateFormat = new DataColumn("DateFormat", typeof(string));
                Columns.Add(_columnDateFormat);
                _columnDateFrom = new DataColumn("DateFrom", typeof(string));
                Columns.Add(_columnDateFrom);
                _columnDateTo = new DataColumn("DateTo", typeof(string));
                Columns.Add(_columnDateTo);
            }

            /// <summary>
            /// The base restores the columns from the stream; InitVars must then rebind the three
            /// cached fields to them.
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
            /// As with the date range table, InitVars rebinds the fields to the clone's own columns
            /// after base.Clone copies the structure.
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
            /// <summary>
            /// Read once from Table; the properties below go through this table's column fields.
            /// </summary>
            private readonly dtAppSettingDataTable _table;

            internal dtAppSettingRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtAppSettingDataTable)Table;
            }

            public string DateFormat
            {
                get { return (string)this[_table.DateFormatColumn]; }
                set { this[_table.DateFormatColumn] = value; }
            }

            public bool IsDateFormatNull() { return IsNull(_table.DateFormatColumn); }

            public void SetDateFormatNull() { this[_table.DateFormatColumn] = Convert.DBNull; }

            /// <summary>
            /// Returns the stored text unchanged; nothing in this class parses it or applies
            /// DateFormat to it.
            /// </summary>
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

        /// <summary>The dtGoodsReceiveAdviceRegister table.</summary>
        [Serializable]
        public partial class dtGoodsReceiveAdviceRegisterDataTable : TypedTableBase<dtGoodsReceiveAdviceRegisterRow>
        {

            /// <summary>
            /// Only the table name is set, so the table starts with no columns; rows from
            /// NewdtGoodsReceiveAdviceRegisterRow carry whatever columns Columns holds when they
            /// are made.
            /// </summary>
            public dtGoodsReceiveAdviceRegisterDataTable()
            {
                TableName = "dtGoodsReceiveAdviceRegister";
            }

            protected dtGoodsReceiveAdviceRegisterDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Has no body because this table caches no column fields; the serialization
            /// constructor and Clone still call it, so a column field added to this class must be
            /// rebound here.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public dtGoodsReceiveAdviceRegisterRow this[int index] { get { return (dtGoodsReceiveAdviceRegisterRow)Rows[index]; } }

            public dtGoodsReceiveAdviceRegisterRow NewdtGoodsReceiveAdviceRegisterRow() { return (dtGoodsReceiveAdviceRegisterRow)NewRow(); }

            public void AdddtGoodsReceiveAdviceRegisterRow(dtGoodsReceiveAdviceRegisterRow row) { Rows.Add(row); }

            public void RemovedtGoodsReceiveAdviceRegisterRow(dtGoodsReceiveAdviceRegisterRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                dtGoodsReceiveAdviceRegisterDataTable clone = (dtGoodsReceiveAdviceRegisterDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dtGoodsReceiveAdviceRegisterDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtGoodsReceiveAdviceRegisterRow(builder); }

            protected override Type GetRowType() { return typeof(dtGoodsReceiveAdviceRegisterRow); }
        }

        /// <summary>A row of the dtGoodsReceiveAdviceRegister table.</summary>
        public partial class dtGoodsReceiveAdviceRegisterRow : DataRow
        {
            /// <summary>
            /// The row keeps its table but defines no typed properties, so its values are read
            /// through the DataRow indexer by column name or ordinal.
            /// </summary>
            private readonly dtGoodsReceiveAdviceRegisterDataTable _table;

            internal dtGoodsReceiveAdviceRegisterRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtGoodsReceiveAdviceRegisterDataTable)Table;
            }
        }
    }
}
