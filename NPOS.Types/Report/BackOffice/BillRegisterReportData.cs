/*
 * Typed DataSet for the bill register report, built with five tables in a fixed order.
 * v_BillRegister has an int POSBillId column, dtBillRegisterDateRange has eight columns of dates
 * and text settings, and dtAppSetting has a date format and two date strings. The two detail
 * tables, v_BillRegisterDetail and v_BillRegisterPaymentDetail, start with no columns. Every table
 * class follows one pattern: the constructor creates and caches its DataColumn objects, InitVars
 * re-reads those fields by name after deserialization or Clone, and NewRowFromBuilder makes rows
 * of the matching typed row class. The typed row properties cast the stored value directly, so a
 * DBNull must be tested with the matching Is...Null method first.
 */
using System;
using System.Data;

namespace NPOS.Types.Report.BackOffice
{
    /// <summary>
    /// Bill register over a date range.
    /// </summary>
    [Serializable]
    public partial class BillRegisterReportData : DataSet
    {
        /// <summary>
        /// References to the five tables, set once in the constructor and returned by the table
        /// properties.
        /// </summary>
        private v_BillRegisterDataTable _tablev_BillRegister;
        private dtBillRegisterDateRangeDataTable _tabledtBillRegisterDateRange;
        private dtAppSettingDataTable _tabledtAppSetting;
        private v_BillRegisterDetailDataTable _tablev_BillRegisterDetail;
        private v_BillRegisterPaymentDetailDataTable _tablev_BillRegisterPaymentDetail;

        /// <summary>
        /// Table order fixes the indexes: v_BillRegister is Tables[0], dtBillRegisterDateRange
        /// Tables[1], dtAppSetting Tables[2], v_BillRegisterDetail Tables[3] and
        /// v_BillRegisterPaymentDetail Tables[4].
        /// </summary>
        public BillRegisterReportData()
        {
            DataSetName = "BillRegisterReportData";
            _tablev_BillRegister = new v_BillRegisterDataTable();
            Tables.Add(_tablev_BillRegister);
            _tabledtBillRegisterDateRange = new dtBillRegisterDateRangeDataTable();
            Tables.Add(_tabledtBillRegisterDateRange);
            _tabledtAppSetting = new dtAppSettingDataTable();
            Tables.Add(_tabledtAppSetting);
            _tablev_BillRegisterDetail = new v_BillRegisterDetailDataTable();
            Tables.Add(_tablev_BillRegisterDetail);
            _tablev_BillRegisterPaymentDetail = new v_BillRegisterPaymentDetailDataTable();
            Tables.Add(_tablev_BillRegisterPaymentDetail);
        }

        /// <summary>
        /// Each property returns the table cached by the constructor, not a lookup in Tables.
        /// </summary>
        public v_BillRegisterDataTable v_BillRegister { get { return _tablev_BillRegister; } }

        public dtBillRegisterDateRangeDataTable dtBillRegisterDateRange { get { return _tabledtBillRegisterDateRange; } }

        public dtAppSettingDataTable dtAppSetting { get { return _tabledtAppSetting; } }

        public v_BillRegisterDetailDataTable v_BillRegisterDetail { get { return _tablev_BillRegisterDetail; } }

        public v_BillRegisterPaymentDetailDataTable v_BillRegisterPaymentDetail { get { return _tablev_BillRegisterPaymentDetail; } }

        /// <summary>
        /// Builds a new instance rather than copying, so the result has the same five tables and no
        /// rows.
        /// </summary>
        public override DataSet Clone()
        {
            return new BillRegisterReportData();
        }

        /// <summary>The v_BillRegister table.</summary>
        [Serializable]
        public partial class v_BillRegisterDataTable : TypedTableBase<v_BillRegisterRow>
        {
            private DataColumn _columnPOSBillId;

            /// <summary>
            /// Creates the POSBillId column as int and adds it, so the table has one column from
            /// the start.
            /// </summary>
            public v_BillRegisterDataTable()
            {
                TableName = "v_BillRegister";
                _columnPOSBillId = new DataColumn("POSBillId", typeof(int));
                Columns.Add(_columnPOSBillId);
            }

            /// <summary>
            /// The base restores the columns from the serialized data, but _columnPOSBillId is only
            /// set by the public constructor, which does not run here, so InitVars binds it by
            /// name.
            /// </summary>
            protected v_BillRegisterDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                // If no column is named POSBillId, Columns returns null and POSBillIdColumn then
                // yields null.
                _columnPOSBillId = Columns["POSBillId"];
            }

            public DataColumn POSBillIdColumn { get { return _columnPOSBillId; } }

            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// An index past the last row throws IndexOutOfRangeException; the cast relies on rows
            /// of this table being v_BillRegisterRow, which NewRowFromBuilder ensures for rows made
            /// by NewRow.
            /// </summary>
            public v_BillRegisterRow this[int index] { get { return (v_BillRegisterRow)Rows[index]; } }

            /// <summary>
            /// Returns a detached row with the table's schema; call Addv_BillRegisterRow to put it
            /// in the table.
            /// </summary>
            public v_BillRegisterRow Newv_BillRegisterRow() { return (v_BillRegisterRow)NewRow(); }

            /// <summary>
            /// Adding a row that already belongs to a table throws ArgumentException.
            /// </summary>
            public void Addv_BillRegisterRow(v_BillRegisterRow row) { Rows.Add(row); }

            public void Removev_BillRegisterRow(v_BillRegisterRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone goes through CreateInstance, so the copy is a v_BillRegisterDataTable and
            /// the cast holds; InitVars then repoints the cached field to the copy's column object.
            /// </summary>
            public override DataTable Clone()
            {
                v_BillRegisterDataTable clone = (v_BillRegisterDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets base.Clone and other DataTable code create an instance of this typed table.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_BillRegisterDataTable(); }

            /// <summary>
            /// Makes NewRow return v_BillRegisterRow, which the typed indexer and New method cast
            /// to.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_BillRegisterRow(builder); }

            protected override Type GetRowType() { return typeof(v_BillRegisterRow); }
        }

        /// <summary>A row of the v_BillRegister table.</summary>
        public partial class v_BillRegisterRow : DataRow
        {
            private readonly v_BillRegisterDataTable _table;

            internal v_BillRegisterRow(DataRowBuilder builder)
                : base(builder)
            {
                // Caches the owning table, cast once, for the column lookups in the accessors.
                _table = (v_BillRegisterDataTable)Table;
            }

            public int POSBillId
            {
                // Throws InvalidCastException when the value is DBNull, for example on a fresh row
                // where POSBillId was never set; test IsPOSBillIdNull first.
                get { return (int)this[_table.POSBillIdColumn]; }
                set { this[_table.POSBillIdColumn] = value; }
            }

            public bool IsPOSBillIdNull() { return IsNull(_table.POSBillIdColumn); }

            /// <summary>
            /// Writes DBNull, after which IsPOSBillIdNull returns true and the getter throws.
            /// </summary>
            public void SetPOSBillIdNull() { this[_table.POSBillIdColumn] = Convert.DBNull; }
        }

        /// <summary>The dtBillRegisterDateRange table.</summary>
        [Serializable]
        public partial class dtBillRegisterDateRangeDataTable : TypedTableBase<dtBillRegisterDateRangeRow>
        {
            private DataColumn _columnDateFrom;
            private DataColumn _columnDateTo;
            private DataColumn _columnGroupLevel;
            private DataColumn _columnDateStockOn;
            private DataColumn _columnViewItem;
            private DataColumn _columnBasedOn;
            private DataColumn _columnTerminalInitial;
            private DataColumn _columnCashier;

            /// <summary>
            /// Adds eight columns: DateFrom and DateTo as DateTime, ViewItem as char and the other
            /// five as string. With no default values set, they start as DBNull on new rows.
            /// </summary>
            public dtBillRegisterDateRangeDataTable()
            {
                TableName = "dtBillRegisterDateRange";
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
            /// Rebinds all eight cached columns after deserialization, since only the public
            /// constructor sets them.
            /// </summary>
            protected dtBillRegisterDateRangeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Each lookup is by exact column name; a column renamed in the constructor must be
            /// renamed here too, or its field becomes null.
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

            /// <summary>
            /// Return the fields InitVars maintains; each is null for any column missing from a
            /// deserialized or cloned table.
            /// </summary>
            public DataColumn DateFromColumn { get { return _columnDateFrom; } }
            public DataColumn DateToColumn { get { return _columnDateTo; } }
            public DataColumn GroupLevelColumn { get { return _columnGroupLevel; } }
            public DataColumn DateStockOnColumn { get { return _columnDateStockOn; } }
            public DataColumn ViewItemColumn { get { return _columnViewItem; } }
            public DataColumn BasedOnColumn { get { return _columnBasedOn; } }
            public DataColumn TerminalInitialColumn { get { return _columnTerminalInitial; } }
            public DataColumn CashierColumn { get { return _columnCashier; } }

            public int Count { get { return Rows.Count; } }

            public dtBillRegisterDateRangeRow this[int index] { get { return (dtBillRegisterDateRangeRow)Rows[index]; } }

            public dtBillRegisterDateRangeRow NewdtBillRegisterDateRangeRow() { return (dtBillRegisterDateRangeRow)NewRow(); }

            public void AdddtBillRegisterDateRangeRow(dtBillRegisterDateRangeRow row) { Rows.Add(row); }

            public void RemovedtBillRegisterDateRangeRow(dtBillRegisterDateRangeRow row) { Rows.Remove(row); }

            /// <summary>
            /// Same clone path as the other tables: CreateInstance supplies the typed instance and
            /// InitVars rebinds all eight fields.
            /// </summary>
            public override DataTable Clone()
            {
                dtBillRegisterDateRangeDataTable clone = (dtBillRegisterDateRangeDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dtBillRegisterDateRangeDataTable(); }

            /// <summary>
            /// Ensures rows built by this table are dtBillRegisterDateRangeRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtBillRegisterDateRangeRow(builder); }

            protected override Type GetRowType() { return typeof(dtBillRegisterDateRangeRow); }
        }

        /// <summary>A row of the dtBillRegisterDateRange table.</summary>
        public partial class dtBillRegisterDateRangeRow : DataRow
        {
            private readonly dtBillRegisterDateRangeDataTable _table;

            internal dtBillRegisterDateRangeRow(DataRowBuilder builder)
                : base(builder)
            {
                // Keeps the typed table so each property can reach its column through the table's
                // Column properties.
                _table = (dtBillRegisterDateRangeDataTable)Table;
            }

            public DateTime DateFrom
            {
                // A DateTime column: reading it when DBNull throws InvalidCastException, so check
                // IsDateFromNull first.
                get { return (DateTime)this[_table.DateFromColumn]; }
                set { this[_table.DateFromColumn] = value; }
            }

            /// <summary>
            /// For a row made with NewdtBillRegisterDateRangeRow with only DateFrom set, this
            /// returns false, while IsDateToNull and the other six checks return true.
            /// </summary>
            public bool IsDateFromNull() { return IsNull(_table.DateFromColumn); }

            public void SetDateFromNull() { this[_table.DateFromColumn] = Convert.DBNull; }

            public DateTime DateTo
            {
                // Same rule as DateFrom: test IsDateToNull before reading.
                get { return (DateTime)this[_table.DateToColumn]; }
                set { this[_table.DateToColumn] = value; }
            }

            public bool IsDateToNull() { return IsNull(_table.DateToColumn); }

            public void SetDateToNull() { this[_table.DateToColumn] = Convert.DBNull; }

            public string GroupLevel
            {
                // Strings throw on DBNull too, since DBNull cannot be cast to string;
                // IsGroupLevelNull guards against that.
                get { return (string)this[_table.GroupLevelColumn]; }
                set { this[_table.GroupLevelColumn] = value; }
            }

            public bool IsGroupLevelNull() { return IsNull(_table.GroupLevelColumn); }

            public void SetGroupLevelNull() { this[_table.GroupLevelColumn] = Convert.DBNull; }

            public string DateStockOn
            {
                // DateStockOn is stored as a string column, so the getter returns text and never a
                // DateTime.
                get { return (string)this[_table.DateStockOnColumn]; }
                set { this[_table.DateStockOnColumn] = value; }
            }

            public bool IsDateStockOnNull() { return IsNull(_table.DateStockOnColumn); }

            public void SetDateStockOnNull() { this[_table.DateStockOnColumn] = Convert.DBNull; }

            public char ViewItem
            {
                // The column type is char, so the value holds one character; reading DBNull throws
                // like the other accessors.
                get { return (char)this[_table.ViewItemColumn]; }
                set { this[_table.ViewItemColumn] = value; }
            }

            public bool IsViewItemNull() { return IsNull(_table.ViewItemColumn); }

            public void SetViewItemNull() { this[_table.ViewItemColumn] = Convert.DBNull; }

            /// <summary>
            /// BasedOn follows the same string pattern as GroupLevel and throws on DBNull.
            /// </summary>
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
                // Same as the other string accessors; no empty-string fallback is applied for
                // DBNull.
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
            /// Cached column fields for the three string columns, set in the constructor and by
            /// InitVars.
            /// </summary>
            private DataColumn _columnDateFormat;
            private DataColumn _columnDateFrom;
            private DataColumn _columnDateTo;

            /// <summary>
            /// DateFrom and DateTo here are string columns, unlike the DateTime columns of the same
            /// name in dtBillRegisterDateRange, so values are stored and returned as text and no
            /// date conversion happens.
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

            protected dtAppSettingDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Rebinds the three cached columns by name after deserialization or Clone.
            /// </summary>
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

            /// <summary>
            /// Rows are indexed from zero; the cast depends on NewRowFromBuilder creating
            /// dtAppSettingRow.
            /// </summary>
            public dtAppSettingRow this[int index] { get { return (dtAppSettingRow)Rows[index]; } }

            public dtAppSettingRow NewdtAppSettingRow() { return (dtAppSettingRow)NewRow(); }

            public void AdddtAppSettingRow(dtAppSettingRow row) { Rows.Add(row); }

            public void RemovedtAppSettingRow(dtAppSettingRow row) { Rows.Remove(row); }

            /// <summary>
            /// The copy is built through CreateInstance, then InitVars repoints its three column
            /// fields.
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
                // Throws InvalidCastException if DateFormat holds DBNull; call IsDateFormatNull
                // first.
                get { return (string)this[_table.DateFormatColumn]; }
                set { this[_table.DateFormatColumn] = value; }
            }

            public bool IsDateFormatNull() { return IsNull(_table.DateFormatColumn); }

            public void SetDateFormatNull() { this[_table.DateFormatColumn] = Convert.DBNull; }

            public string DateFrom
            {
                // Returns the stored text as is; a DBNull value makes the cast throw.
                get { return (string)this[_table.DateFromColumn]; }
                set { this[_table.DateFromColumn] = value; }
            }

            public bool IsDateFromNull() { return IsNull(_table.DateFromColumn); }

            public void SetDateFromNull() { this[_table.DateFromColumn] = Convert.DBNull; }

            public string DateTo
            {
                // Same as DateFrom: text is returned unchanged, and DBNull throws.
                get { return (string)this[_table.DateToColumn]; }
                set { this[_table.DateToColumn] = value; }
            }

            public bool IsDateToNull() { return IsNull(_table.DateToColumn); }

            public void SetDateToNull() { this[_table.DateToColumn] = Convert.DBNull; }
        }

        /// <summary>The v_BillRegisterDetail table.</summary>
        [Serializable]
        public partial class v_BillRegisterDetailDataTable : TypedTableBase<v_BillRegisterDetailRow>
        {

            /// <summary>
            /// Sets only the name; v_BillRegisterDetail defines no columns, so any columns come
            /// from code that fills or extends the table.
            /// </summary>
            public v_BillRegisterDetailDataTable()
            {
                TableName = "v_BillRegisterDetail";
            }

            protected v_BillRegisterDetailDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Nothing to rebind, as the table caches no columns.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Throws IndexOutOfRangeException for an index outside 0 to Count - 1.
            /// </summary>
            public v_BillRegisterDetailRow this[int index] { get { return (v_BillRegisterDetailRow)Rows[index]; } }

            /// <summary>
            /// New rows are detached and have no typed fields to fill.
            /// </summary>
            public v_BillRegisterDetailRow Newv_BillRegisterDetailRow() { return (v_BillRegisterDetailRow)NewRow(); }

            public void Addv_BillRegisterDetailRow(v_BillRegisterDetailRow row) { Rows.Add(row); }

            public void Removev_BillRegisterDetailRow(v_BillRegisterDetailRow row) { Rows.Remove(row); }

            /// <summary>
            /// Still overridden so the copy's type is v_BillRegisterDetailDataTable, even though
            /// InitVars does nothing here.
            /// </summary>
            public override DataTable Clone()
            {
                v_BillRegisterDetailDataTable clone = (v_BillRegisterDetailDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_BillRegisterDetailDataTable(); }

            /// <summary>
            /// Makes rows of this table v_BillRegisterDetailRow so the indexer cast holds.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_BillRegisterDetailRow(builder); }

            protected override Type GetRowType() { return typeof(v_BillRegisterDetailRow); }
        }

        /// <summary>A row of the v_BillRegisterDetail table.</summary>
        public partial class v_BillRegisterDetailRow : DataRow
        {
            private readonly v_BillRegisterDetailDataTable _table;

            /// <summary>
            /// The row has no typed properties, so its values are read with the DataRow indexer by
            /// column name.
            /// </summary>
            internal v_BillRegisterDetailRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_BillRegisterDetailDataTable)Table;
            }
        }

        /// <summary>The v_BillRegisterPaymentDetail table.</summary>
        [Serializable]
        public partial class v_BillRegisterPaymentDetailDataTable : TypedTableBase<v_BillRegisterPaymentDetailRow>
        {

            /// <summary>
            /// Like v_BillRegisterDetail, it starts with a name and no columns.
            /// </summary>
            public v_BillRegisterPaymentDetailDataTable()
            {
                TableName = "v_BillRegisterPaymentDetail";
            }

            protected v_BillRegisterPaymentDetailDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Empty: there are no cached column fields to restore.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast relies on NewRowFromBuilder below; an index outside the rows throws.
            /// </summary>
            public v_BillRegisterPaymentDetailRow this[int index] { get { return (v_BillRegisterPaymentDetailRow)Rows[index]; } }

            public v_BillRegisterPaymentDetailRow Newv_BillRegisterPaymentDetailRow() { return (v_BillRegisterPaymentDetailRow)NewRow(); }

            /// <summary>
            /// Adds a row made by Newv_BillRegisterPaymentDetailRow; adding the same row twice
            /// throws.
            /// </summary>
            public void Addv_BillRegisterPaymentDetailRow(v_BillRegisterPaymentDetailRow row) { Rows.Add(row); }

            public void Removev_BillRegisterPaymentDetailRow(v_BillRegisterPaymentDetailRow row) { Rows.Remove(row); }

            /// <summary>
            /// CreateInstance makes the clone this typed class; InitVars has nothing to rebind
            /// here.
            /// </summary>
            public override DataTable Clone()
            {
                v_BillRegisterPaymentDetailDataTable clone = (v_BillRegisterPaymentDetailDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_BillRegisterPaymentDetailDataTable(); }

            /// <summary>
            /// Supplies v_BillRegisterPaymentDetailRow instances to NewRow and to DataTable code
            /// that builds rows.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_BillRegisterPaymentDetailRow(builder); }

            protected override Type GetRowType() { return typeof(v_BillRegisterPaymentDetailRow); }
        }

        /// <summary>A row of the v_BillRegisterPaymentDetail table.</summary>
        public partial class v_BillRegisterPaymentDetailRow : DataRow
        {
            private readonly v_BillRegisterPaymentDetailDataTable _table;

            /// <summary>
            /// Only caches the owning table; values are accessed by column name through DataRow.
            /// </summary>
            internal v_BillRegisterPaymentDetailRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_BillRegisterPaymentDetailDataTable)Table;
            }
        }
    }
}
