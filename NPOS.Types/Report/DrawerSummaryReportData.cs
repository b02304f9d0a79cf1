/*
 * Defines a typed ADO.NET DataSet holding thirteen named tables for a drawer summary report. Each
 * table is exposed through a read-only property that returns the instance created in the
 * constructor. Every table type derives from TypedTableBase and is paired with a DataRow subclass;
 * the table's NewRowFromBuilder override is what makes NewRow hand out that subclass, and each row
 * caches its owning typed table. Only dtAppSetting declares columns here: three strings with typed
 * getters, setters and null helpers. Column fields are bound in the constructor and bound again by
 * name in InitVars after deserialization or cloning.
 */
using System;
using System.Data;

namespace NPOS.Types.Report
{
    /// <summary>
    /// Drawer (session) summary of one POS session.
    /// </summary>
    [Serializable]
    public partial class DrawerSummaryReportData : DataSet
    {
        /// <summary>
        /// There is one field per table, each assigned once in the constructor and never
        /// reassigned, so the matching property returns the same table that sits in Tables.
        /// </summary>
        private dtAppSettingDataTable _tabledtAppSetting;
        private dsBillSummaryStatisticsDataTable _tabledsBillSummaryStatistics;
        private dsBillTypeWiseSummaryStatisticsDataTable _tabledsBillTypeWiseSummaryStatistics;
        private dsCashierWiseBillSummaryDataTable _tabledsCashierWiseBillSummary;
        private dsClosingCashCountSummaryDataTable _tabledsClosingCashCountSummary;
        private dsBillSeriesSummaryDataTable _tabledsBillSeriesSummary;
        private dsDiscountSummaryDataTable _tabledsDiscountSummary;
        private dsMOPSummaryDataTable _tabledsMOPSummary;
        private dsPayInOutSummaryDataTable _tabledsPayInOutSummary;
        private dsPayDropSummaryDataTable _tabledsPayDropSummary;
        private dsDSActualvsClosingDataTable _tabledsDSActualvsClosing;
        private dsTenderSummaryDataTable _tabledsTenderSummary;
        private dsDisCountSummaryDataTable _tabledsDisCountSummary;

        /// <summary>
        /// Builds the whole schema by adding the thirteen tables to Tables in a fixed order, so
        /// Tables[0] is dtAppSetting and Tables[12] is dsDisCountSummary. DataTableCollection.Add
        /// throws if a table with an identical name is already present.
        /// </summary>
        public DrawerSummaryReportData()
        {
            DataSetName = "DrawerSummaryReportData";
            _tabledtAppSetting = new dtAppSettingDataTable();
            Tables.Add(_tabledtAppSetting);
            _tabledsBillSummaryStatistics = new dsBillSummaryStatisticsDataTable();
            Tables.Add(_tabledsBillSummaryStatistics);
            _tabledsBillTypeWiseSummaryStatistics = new dsBillTypeWiseSummaryStatisticsDataTable();
            Tables.Add(_tabledsBillTypeWiseSummaryStatistics);
            _tabledsCashierWiseBillSummary = new dsCashierWiseBillSummaryDataTable();
            Tables.Add(_tabledsCashierWiseBillSummary);
            _tabledsClosingCashCountSummary = new dsClosingCashCountSummaryDataTable();
            Tables.Add(_tabledsClosingCashCountSummary);
            _tabledsBillSeriesSummary = new dsBillSeriesSummaryDataTable();
            Tables.Add(_tabledsBillSeriesSummary);
            // This table's name and the name of dsDisCountSummary, added last, differ only in
            // letter case. DataTableCollection accepts both, and a lookup by name string then
            // needs the exact casing to pick one of them.
            _tabledsDiscountSummary = new dsDiscountSummaryDataTable();
            Tables.Add(_tabledsDiscountSummary);
            _tabledsMOPSummary = new dsMOPSummaryDataTable();
            Tables.Add(_tabledsMOPSummary);
            _tabledsPayInOutSummary = new dsPayInOutSummaryDataTable();
            Tables.Add(_tabledsPayInOutSummary);
            _tabledsPayDropSummary = new dsPayDropSummaryDataTable();
            Tables.Add(_tabledsPayDropSummary);
            _tabledsDSActualvsClosing = new dsDSActualvsClosingDataTable();
            Tables.Add(_tabledsDSActualvsClosing);
            _tabledsTenderSummary = new dsTenderSummaryDataTable();
            Tables.Add(_tabledsTenderSummary);
            _tabledsDisCountSummary = new dsDisCountSummaryDataTable();
            Tables.Add(_tabledsDisCountSummary);
        }

        /// <summary>
        /// None of these properties creates a table, so on an instance built by the constructor
        /// none of them returns null.
        /// </summary>
        public dtAppSettingDataTable dtAppSetting { get { return _tabledtAppSetting; } }

        public dsBillSummaryStatisticsDataTable dsBillSummaryStatistics { get { return _tabledsBillSummaryStatistics; } }

        public dsBillTypeWiseSummaryStatisticsDataTable dsBillTypeWiseSummaryStatistics { get { return _tabledsBillTypeWiseSummaryStatistics; } }

        public dsCashierWiseBillSummaryDataTable dsCashierWiseBillSummary { get { return _tabledsCashierWiseBillSummary; } }

        public dsClosingCashCountSummaryDataTable dsClosingCashCountSummary { get { return _tabledsClosingCashCountSummary; } }

        public dsBillSeriesSummaryDataTable dsBillSeriesSummary { get { return _tabledsBillSeriesSummary; } }

        public dsDiscountSummaryDataTable dsDiscountSummary { get { return _tabledsDiscountSummary; } }

        public dsMOPSummaryDataTable dsMOPSummary { get { return _tabledsMOPSummary; } }

        public dsPayInOutSummaryDataTable dsPayInOutSummary { get { return _tabledsPayInOutSummary; } }

        public dsPayDropSummaryDataTable dsPayDropSummary { get { return _tabledsPayDropSummary; } }

        public dsDSActualvsClosingDataTable dsDSActualvsClosing { get { return _tabledsDSActualvsClosing; } }

        public dsTenderSummaryDataTable dsTenderSummary { get { return _tabledsTenderSummary; } }

        public dsDisCountSummaryDataTable dsDisCountSummary { get { return _tabledsDisCountSummary; } }

        /// <summary>
        /// Returns a fresh instance, so the copy has the constructor's thirteen tables and
        /// dtAppSetting's three columns but no rows. DataSetName is the constructor's value, and
        /// tables or columns added to this instance after construction are not carried over.
        /// </summary>
        public override DataSet Clone()
        {
            return new DrawerSummaryReportData();
        }

        /// <summary>The dtAppSetting table.</summary>
        [Serializable]
        public partial class dtAppSettingDataTable : TypedTableBase<dtAppSettingRow>
        {
            /// <summary>
            /// Cached so the row accessors avoid looking columns up by name; they must point at
            /// columns of this very table, which is why InitVars refreshes them.
            /// </summary>
            private DataColumn _columnDateFormat;
            private DataColumn _columnDateFrom;
            private DataColumn _columnDateTo;

            /// <summary>
            /// All three columns are typed as string, so the dates in this table are held as text;
            /// no parsing or formatting happens here.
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
            /// Runs during binary deserialization. The base constructor restores the serialized
            /// columns and InitVars then binds the cached fields to them, because the public
            /// constructor does not run on this path.
            /// </summary>
            protected dtAppSettingDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Looks columns up by name. DataColumnCollection returns null for an unknown name, so
            /// a renamed column would leave its field null and the row accessors would throw.
            /// </summary>
            internal void InitVars()
            {
                _columnDateFormat = Columns["DateFormat"];
                _columnDateFrom = Columns["DateFrom"];
                _columnDateTo = Columns["DateTo"];
            }

            /// <summary>
            /// These expose the cached columns, so callers can index a row or read metadata such as
            /// ColumnName and DataType without repeating the names as strings.
            /// </summary>
            public DataColumn DateFormatColumn { get { return _columnDateFormat; } }
            public DataColumn DateFromColumn { get { return _columnDateFrom; } }
            public DataColumn DateToColumn { get { return _columnDateTo; } }

            /// <summary>
            /// Counts every entry in Rows, including rows marked Deleted that are not yet accepted;
            /// an empty table gives 0.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// An index outside 0 to Count - 1 throws from the Rows indexer before the cast runs.
            /// </summary>
            public dtAppSettingRow this[int index] { get { return (dtAppSettingRow)Rows[index]; } }

            /// <summary>
            /// Creates a detached row with this table's schema through NewRowFromBuilder; it is not
            /// part of the table until it is passed to AdddtAppSettingRow.
            /// </summary>
            public dtAppSettingRow NewdtAppSettingRow() { return (dtAppSettingRow)NewRow(); }

            /// <summary>
            /// The row enters in state Added; passing a row that already belongs to this or another
            /// table throws ArgumentException.
            /// </summary>
            public void AdddtAppSettingRow(dtAppSettingRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove drops the row instead of leaving it marked Deleted, so GetChanges no
            /// longer reports it.
            /// </summary>
            public void RemovedtAppSettingRow(dtAppSettingRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone copies the schema but not the rows into a table obtained from
            /// CreateInstance. InitVars then binds the cached fields to the copy's own columns, so
            /// accessors on the clone's rows do not reach through columns that belong to this
            /// table.
            /// </summary>
            public override DataTable Clone()
            {
                dtAppSettingDataTable clone = (dtAppSettingDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// DataTable calls this when it needs a new empty table of this type, as in Clone;
            /// returning any other type would make the cast in Clone fail.
            /// </summary>
            protected override DataTable CreateInstance() { return new dtAppSettingDataTable(); }

            /// <summary>
            /// Makes NewRow and row loading produce dtAppSettingRow, which the casts in the indexer
            /// and in NewdtAppSettingRow rely on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtAppSettingRow(builder); }

            /// <summary>
            /// DataTable builds the row arrays it returns, for example from Select, with this type,
            /// so such arrays can be cast to dtAppSettingRow[]. It must match the type created in
            /// NewRowFromBuilder.
            /// </summary>
            protected override Type GetRowType() { return typeof(dtAppSettingRow); }
        }

        /// <summary>A row of the dtAppSetting table.</summary>
        public partial class dtAppSettingRow : DataRow
        {
            /// <summary>
            /// Owning table captured once, so each accessor reaches its column without a cast or a
            /// lookup by name.
            /// </summary>
            private readonly dtAppSettingDataTable _table;

            /// <summary>
            /// Invoked from NewRowFromBuilder, where Table is a dtAppSettingDataTable, so the cast
            /// holds on that path.
            /// </summary>
            internal dtAppSettingRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtAppSettingDataTable)Table;
            }

            /// <summary>
            /// The getter casts the stored value to string, so reading a DBNull cell throws
            /// InvalidCastException. A row fresh from NewdtAppSettingRow holds DBNull in all three
            /// columns, so reading DateFormat before assigning it throws; check IsDateFormatNull
            /// first.
            /// </summary>
            public string DateFormat
            {
                get { return (string)this[_table.DateFormatColumn]; }
                set { this[_table.DateFormatColumn] = value; }
            }

            /// <summary>
            /// True while the cell holds DBNull, which is the state of each column of a new row
            /// until it is assigned.
            /// </summary>
            public bool IsDateFormatNull() { return IsNull(_table.DateFormatColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value, so after this call IsDateFormatNull returns true and
            /// the getter throws.
            /// </summary>
            public void SetDateFormatNull() { this[_table.DateFormatColumn] = Convert.DBNull; }

            /// <summary>
            /// Any string is accepted, including one that is not a date; nothing here checks it
            /// against DateFormat.
            /// </summary>
            public string DateFrom
            {
                get { return (string)this[_table.DateFromColumn]; }
                set { this[_table.DateFromColumn] = value; }
            }

            /// <summary>
            /// Same DBNull test as IsDateFormatNull, applied to DateFrom.
            /// </summary>
            public bool IsDateFromNull() { return IsNull(_table.DateFromColumn); }

            public void SetDateFromNull() { this[_table.DateFromColumn] = Convert.DBNull; }

            /// <summary>
            /// Same cast and DBNull rule as DateFormat. The table does not check that DateTo comes
            /// after DateFrom, since both are plain strings.
            /// </summary>
            public string DateTo
            {
                get { return (string)this[_table.DateToColumn]; }
                set { this[_table.DateToColumn] = value; }
            }

            public bool IsDateToNull() { return IsNull(_table.DateToColumn); }

            /// <summary>
            /// Marks DateTo null so that IsDateToNull returns true.
            /// </summary>
            public void SetDateToNull() { this[_table.DateToColumn] = Convert.DBNull; }
        }

        /// <summary>The dsBillSummaryStatistics table.</summary>
        [Serializable]
        public partial class dsBillSummaryStatisticsDataTable : TypedTableBase<dsBillSummaryStatisticsRow>
        {

            /// <summary>
            /// Sets only the table name. This part of the class adds no columns, so rows from a
            /// fresh instance carry no fields until columns are added to Columns.
            /// </summary>
            public dsBillSummaryStatisticsDataTable()
            {
                TableName = "dsBillSummaryStatistics";
            }

            /// <summary>
            /// On this deserialization path the base constructor rebuilds whatever columns were
            /// serialized; InitVars has nothing to bind because this class declares no column
            /// fields.
            /// </summary>
            protected dsBillSummaryStatisticsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Empty because the table keeps no cached columns. It is still called from Clone and
            /// from deserialization, so any column field declared on this table would be bound
            /// here, as dtAppSetting's InitVars does.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public dsBillSummaryStatisticsRow this[int index] { get { return (dsBillSummaryStatisticsRow)Rows[index]; } }

            public dsBillSummaryStatisticsRow NewdsBillSummaryStatisticsRow() { return (dsBillSummaryStatisticsRow)NewRow(); }

            public void AdddsBillSummaryStatisticsRow(dsBillSummaryStatisticsRow row) { Rows.Add(row); }

            public void RemovedsBillSummaryStatisticsRow(dsBillSummaryStatisticsRow row) { Rows.Remove(row); }

            /// <summary>
            /// The clone keeps the schema, not the rows; InitVars runs after base.Clone for the
            /// same reason as in dtAppSettingDataTable.
            /// </summary>
            public override DataTable Clone()
            {
                dsBillSummaryStatisticsDataTable clone = (dsBillSummaryStatisticsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dsBillSummaryStatisticsDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dsBillSummaryStatisticsRow(builder); }

            protected override Type GetRowType() { return typeof(dsBillSummaryStatisticsRow); }
        }

        /// <summary>A row of the dsBillSummaryStatistics table.</summary>
        public partial class dsBillSummaryStatisticsRow : DataRow
        {
            /// <summary>
            /// This row class declares no typed accessors, so values are read through the DataRow
            /// indexers by column name, index or DataColumn.
            /// </summary>
            private readonly dsBillSummaryStatisticsDataTable _table;

            internal dsBillSummaryStatisticsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dsBillSummaryStatisticsDataTable)Table;
            }
        }

        /// <summary>The dsBillTypeWiseSummaryStatistics table.</summary>
        [Serializable]
        public partial class dsBillTypeWiseSummaryStatisticsDataTable : TypedTableBase<dsBillTypeWiseSummaryStatisticsRow>
        {

            /// <summary>
            /// Creates the table named dsBillTypeWiseSummaryStatistics with an empty Columns
            /// collection.
            /// </summary>
            public dsBillTypeWiseSummaryStatisticsDataTable()
            {
                TableName = "dsBillTypeWiseSummaryStatistics";
            }

            protected dsBillTypeWiseSummaryStatisticsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// With no rows added this is 0, and the indexer below then throws for any index.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public dsBillTypeWiseSummaryStatisticsRow this[int index] { get { return (dsBillTypeWiseSummaryStatisticsRow)Rows[index]; } }

            /// <summary>
            /// New rows come out detached and count toward Count only after
            /// AdddsBillTypeWiseSummaryStatisticsRow.
            /// </summary>
            public dsBillTypeWiseSummaryStatisticsRow NewdsBillTypeWiseSummaryStatisticsRow() { return (dsBillTypeWiseSummaryStatisticsRow)NewRow(); }

            public void AdddsBillTypeWiseSummaryStatisticsRow(dsBillTypeWiseSummaryStatisticsRow row) { Rows.Add(row); }

            public void RemovedsBillTypeWiseSummaryStatisticsRow(dsBillTypeWiseSummaryStatisticsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                dsBillTypeWiseSummaryStatisticsDataTable clone = (dsBillTypeWiseSummaryStatisticsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Must return this exact type, because Clone casts the result of base.Clone to
            /// dsBillTypeWiseSummaryStatisticsDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new dsBillTypeWiseSummaryStatisticsDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dsBillTypeWiseSummaryStatisticsRow(builder); }

            protected override Type GetRowType() { return typeof(dsBillTypeWiseSummaryStatisticsRow); }
        }

        /// <summary>A row of the dsBillTypeWiseSummaryStatistics table.</summary>
        public partial class dsBillTypeWiseSummaryStatisticsRow : DataRow
        {
            private readonly dsBillTypeWiseSummaryStatisticsDataTable _table;

            /// <summary>
            /// The cast succeeds because the builder comes from this table's NewRowFromBuilder.
            /// </summary>
            internal dsBillTypeWiseSummaryStatisticsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dsBillTypeWiseSummaryStatisticsDataTable)Table;
            }
        }

        /// <summary>The dsCashierWiseBillSummary table.</summary>
        [Serializable]
        public partial class dsCashierWiseBillSummaryDataTable : TypedTableBase<dsCashierWiseBillSummaryRow>
        {

            /// <summary>
            /// The name set here is the key under which the table is found in
            /// DrawerSummaryReportData.Tables and the element name used when the set is written as
            /// XML.
            /// </summary>
            public dsCashierWiseBillSummaryDataTable()
            {
                TableName = "dsCashierWiseBillSummary";
            }

            protected dsCashierWiseBillSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public dsCashierWiseBillSummaryRow this[int index] { get { return (dsCashierWiseBillSummaryRow)Rows[index]; } }

            public dsCashierWiseBillSummaryRow NewdsCashierWiseBillSummaryRow() { return (dsCashierWiseBillSummaryRow)NewRow(); }

            /// <summary>
            /// Rows.Add raises the table's RowChanging and RowChanged events and applies any
            /// constraints on the table before the row is kept.
            /// </summary>
            public void AdddsCashierWiseBillSummaryRow(dsCashierWiseBillSummaryRow row) { Rows.Add(row); }

            /// <summary>
            /// A row that was added but not yet accepted is discarded completely by Remove.
            /// </summary>
            public void RemovedsCashierWiseBillSummaryRow(dsCashierWiseBillSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                dsCashierWiseBillSummaryDataTable clone = (dsCashierWiseBillSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dsCashierWiseBillSummaryDataTable(); }

            /// <summary>
            /// Every row this table creates, whether through NewRow or through loading, is a
            /// dsCashierWiseBillSummaryRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dsCashierWiseBillSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(dsCashierWiseBillSummaryRow); }
        }

        /// <summary>A row of the dsCashierWiseBillSummary table.</summary>
        public partial class dsCashierWiseBillSummaryRow : DataRow
        {
            /// <summary>
            /// Fixed for the row's lifetime; a row created by one table instance keeps referring to
            /// that instance.
            /// </summary>
            private readonly dsCashierWiseBillSummaryDataTable _table;

            internal dsCashierWiseBillSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dsCashierWiseBillSummaryDataTable)Table;
            }
        }

        /// <summary>The dsClosingCashCountSummary table.</summary>
        [Serializable]
        public partial class dsClosingCashCountSummaryDataTable : TypedTableBase<dsClosingCashCountSummaryRow>
        {

            /// <summary>
            /// Only the table name is set; the column list starts empty.
            /// </summary>
            public dsClosingCashCountSummaryDataTable()
            {
                TableName = "dsClosingCashCountSummary";
            }

            protected dsClosingCashCountSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Convenience over Rows.Count. TypedTableBase also lets the table be enumerated as
            /// dsClosingCashCountSummaryRow in a foreach loop or a LINQ query.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public dsClosingCashCountSummaryRow this[int index] { get { return (dsClosingCashCountSummaryRow)Rows[index]; } }

            public dsClosingCashCountSummaryRow NewdsClosingCashCountSummaryRow() { return (dsClosingCashCountSummaryRow)NewRow(); }

            public void AdddsClosingCashCountSummaryRow(dsClosingCashCountSummaryRow row) { Rows.Add(row); }

            public void RemovedsClosingCashCountSummaryRow(dsClosingCashCountSummaryRow row) { Rows.Remove(row); }

            /// <summary>
            /// The copy has the same name and columns but no rows, so Count on the clone starts at
            /// 0.
            /// </summary>
            public override DataTable Clone()
            {
                dsClosingCashCountSummaryDataTable clone = (dsClosingCashCountSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dsClosingCashCountSummaryDataTable(); }

            /// <summary>
            /// Ties NewRow to the row subclass so that the casts in this table's indexer and
            /// factory method cannot fail.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dsClosingCashCountSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(dsClosingCashCountSummaryRow); }
        }

        /// <summary>A row of the dsClosingCashCountSummary table.</summary>
        public partial class dsClosingCashCountSummaryRow : DataRow
        {
            /// <summary>
            /// Reference to the typed owner, cast once in the constructor below.
            /// </summary>
            private readonly dsClosingCashCountSummaryDataTable _table;

            internal dsClosingCashCountSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dsClosingCashCountSummaryDataTable)Table;
            }
        }

        /// <summary>The dsBillSeriesSummary table.</summary>
        [Serializable]
        public partial class dsBillSeriesSummaryDataTable : TypedTableBase<dsBillSeriesSummaryRow>
        {

            /// <summary>
            /// The table name must stay distinct from the other twelve names, or adding this table
            /// in the DataSet constructor throws.
            /// </summary>
            public dsBillSeriesSummaryDataTable()
            {
                TableName = "dsBillSeriesSummary";
            }

            protected dsBillSeriesSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Throws for an index at or beyond Count; a negative index throws too.
            /// </summary>
            public dsBillSeriesSummaryRow this[int index] { get { return (dsBillSeriesSummaryRow)Rows[index]; } }

            /// <summary>
            /// The returned row is detached, so changes made to it are not visible in the table
            /// until it is added.
            /// </summary>
            public dsBillSeriesSummaryRow NewdsBillSeriesSummaryRow() { return (dsBillSeriesSummaryRow)NewRow(); }

            public void AdddsBillSeriesSummaryRow(dsBillSeriesSummaryRow row) { Rows.Add(row); }

            public void RemovedsBillSeriesSummaryRow(dsBillSeriesSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                dsBillSeriesSummaryDataTable clone = (dsBillSeriesSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dsBillSeriesSummaryDataTable(); }

            /// <summary>
            /// Produces the row subclass that this table's indexer casts to.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dsBillSeriesSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(dsBillSeriesSummaryRow); }
        }

        /// <summary>A row of the dsBillSeriesSummary table.</summary>
        public partial class dsBillSeriesSummaryRow : DataRow
        {
            /// <summary>
            /// Set in the constructor from Table, which is already this typed table when the
            /// builder is used.
            /// </summary>
            private readonly dsBillSeriesSummaryDataTable _table;

            internal dsBillSeriesSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dsBillSeriesSummaryDataTable)Table;
            }
        }

        /// <summary>The dsDiscountSummary table.</summary>
        [Serializable]
        public partial class dsDiscountSummaryDataTable : TypedTableBase<dsDiscountSummaryRow>
        {

            /// <summary>
            /// Table whose name differs from dsDisCountSummary only in letter case.
            /// </summary>
            public dsDiscountSummaryDataTable()
            {
                TableName = "dsDiscountSummary";
            }

            protected dsDiscountSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public dsDiscountSummaryRow this[int index] { get { return (dsDiscountSummaryRow)Rows[index]; } }

            /// <summary>
            /// Detached until added with AdddsDiscountSummaryRow.
            /// </summary>
            public dsDiscountSummaryRow NewdsDiscountSummaryRow() { return (dsDiscountSummaryRow)NewRow(); }

            public void AdddsDiscountSummaryRow(dsDiscountSummaryRow row) { Rows.Add(row); }

            public void RemovedsDiscountSummaryRow(dsDiscountSummaryRow row) { Rows.Remove(row); }

            /// <summary>
            /// The schema is copied, the rows are not; the cast is valid because CreateInstance
            /// returns this type.
            /// </summary>
            public override DataTable Clone()
            {
                dsDiscountSummaryDataTable clone = (dsDiscountSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dsDiscountSummaryDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dsDiscountSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(dsDiscountSummaryRow); }
        }

        /// <summary>A row of the dsDiscountSummary table.</summary>
        public partial class dsDiscountSummaryRow : DataRow
        {
            /// <summary>
            /// Cached owning table; this row class adds no members beyond it.
            /// </summary>
            private readonly dsDiscountSummaryDataTable _table;

            internal dsDiscountSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dsDiscountSummaryDataTable)Table;
            }
        }

        /// <summary>The dsMOPSummary table.</summary>
        [Serializable]
        public partial class dsMOPSummaryDataTable : TypedTableBase<dsMOPSummaryRow>
        {

            /// <summary>
            /// Sets the table name; no columns are declared in this part of the class.
            /// </summary>
            public dsMOPSummaryDataTable()
            {
                TableName = "dsMOPSummary";
            }

            protected dsMOPSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Casts Rows[index] to dsMOPSummaryRow, which holds because NewRowFromBuilder creates
            /// only that type.
            /// </summary>
            public dsMOPSummaryRow this[int index] { get { return (dsMOPSummaryRow)Rows[index]; } }

            public dsMOPSummaryRow NewdsMOPSummaryRow() { return (dsMOPSummaryRow)NewRow(); }

            public void AdddsMOPSummaryRow(dsMOPSummaryRow row) { Rows.Add(row); }

            /// <summary>
            /// Removal takes effect immediately rather than leaving the row in state Deleted.
            /// </summary>
            public void RemovedsMOPSummaryRow(dsMOPSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                dsMOPSummaryDataTable clone = (dsMOPSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Supplies the empty instance into which base.Clone copies the schema.
            /// </summary>
            protected override DataTable CreateInstance() { return new dsMOPSummaryDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dsMOPSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(dsMOPSummaryRow); }
        }

        /// <summary>A row of the dsMOPSummary table.</summary>
        public partial class dsMOPSummaryRow : DataRow
        {
            /// <summary>
            /// Stored once from Table so it matches the table the row was built for.
            /// </summary>
            private readonly dsMOPSummaryDataTable _table;

            internal dsMOPSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dsMOPSummaryDataTable)Table;
            }
        }

        /// <summary>The dsPayInOutSummary table.</summary>
        [Serializable]
        public partial class dsPayInOutSummaryDataTable : TypedTableBase<dsPayInOutSummaryRow>
        {

            /// <summary>
            /// Only the table name is assigned; Columns stays empty here.
            /// </summary>
            public dsPayInOutSummaryDataTable()
            {
                TableName = "dsPayInOutSummary";
            }

            /// <summary>
            /// The base constructor restores the serialized schema and rows; the empty InitVars
            /// keeps the same call order as the other tables.
            /// </summary>
            protected dsPayInOutSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public dsPayInOutSummaryRow this[int index] { get { return (dsPayInOutSummaryRow)Rows[index]; } }

            /// <summary>
            /// Calls NewRow, which goes through NewRowFromBuilder, so the cast to
            /// dsPayInOutSummaryRow holds.
            /// </summary>
            public dsPayInOutSummaryRow NewdsPayInOutSummaryRow() { return (dsPayInOutSummaryRow)NewRow(); }

            public void AdddsPayInOutSummaryRow(dsPayInOutSummaryRow row) { Rows.Add(row); }

            public void RemovedsPayInOutSummaryRow(dsPayInOutSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                dsPayInOutSummaryDataTable clone = (dsPayInOutSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dsPayInOutSummaryDataTable(); }

            /// <summary>
            /// Without this override NewRow would return a plain DataRow and the casts in this
            /// table would throw.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dsPayInOutSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(dsPayInOutSummaryRow); }
        }

        /// <summary>A row of the dsPayInOutSummary table.</summary>
        public partial class dsPayInOutSummaryRow : DataRow
        {
            private readonly dsPayInOutSummaryDataTable _table;

            internal dsPayInOutSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                // Cast is valid because rows are built only through this table's
                // NewRowFromBuilder.
                _table = (dsPayInOutSummaryDataTable)Table;
            }
        }

        /// <summary>The dsPayDropSummary table.</summary>
        [Serializable]
        public partial class dsPayDropSummaryDataTable : TypedTableBase<dsPayDropSummaryRow>
        {

            /// <summary>
            /// Name used for lookups in Tables and for the XML element.
            /// </summary>
            public dsPayDropSummaryDataTable()
            {
                TableName = "dsPayDropSummary";
            }

            protected dsPayDropSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Includes rows marked Deleted until changes are accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public dsPayDropSummaryRow this[int index] { get { return (dsPayDropSummaryRow)Rows[index]; } }

            public dsPayDropSummaryRow NewdsPayDropSummaryRow() { return (dsPayDropSummaryRow)NewRow(); }

            public void AdddsPayDropSummaryRow(dsPayDropSummaryRow row) { Rows.Add(row); }

            public void RemovedsPayDropSummaryRow(dsPayDropSummaryRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone builds the copy through CreateInstance, then the empty InitVars runs on
            /// it.
            /// </summary>
            public override DataTable Clone()
            {
                dsPayDropSummaryDataTable clone = (dsPayDropSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dsPayDropSummaryDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dsPayDropSummaryRow(builder); }

            /// <summary>
            /// Row arrays returned by DataTable methods such as Select are created with this type,
            /// so they can be cast to dsPayDropSummaryRow[].
            /// </summary>
            protected override Type GetRowType() { return typeof(dsPayDropSummaryRow); }
        }

        /// <summary>A row of the dsPayDropSummary table.</summary>
        public partial class dsPayDropSummaryRow : DataRow
        {
            /// <summary>
            /// Reference to the typed owner, fixed for the row's lifetime.
            /// </summary>
            private readonly dsPayDropSummaryDataTable _table;

            internal dsPayDropSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dsPayDropSummaryDataTable)Table;
            }
        }

        /// <summary>The dsDSActualvsClosing table.</summary>
        [Serializable]
        public partial class dsDSActualvsClosingDataTable : TypedTableBase<dsDSActualvsClosingRow>
        {

            /// <summary>
            /// Creates the table with only its name; no columns are defined here.
            /// </summary>
            public dsDSActualvsClosingDataTable()
            {
                TableName = "dsDSActualvsClosing";
            }

            protected dsDSActualvsClosingDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Valid indexes run from 0 to Count - 1.
            /// </summary>
            public dsDSActualvsClosingRow this[int index] { get { return (dsDSActualvsClosingRow)Rows[index]; } }

            public dsDSActualvsClosingRow NewdsDSActualvsClosingRow() { return (dsDSActualvsClosingRow)NewRow(); }

            /// <summary>
            /// Adding a row that belongs to another table throws ArgumentException.
            /// </summary>
            public void AdddsDSActualvsClosingRow(dsDSActualvsClosingRow row) { Rows.Add(row); }

            public void RemovedsDSActualvsClosingRow(dsDSActualvsClosingRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                dsDSActualvsClosingDataTable clone = (dsDSActualvsClosingDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dsDSActualvsClosingDataTable(); }

            /// <summary>
            /// Keeps NewRow, the indexer and NewdsDSActualvsClosingRow in agreement on the row
            /// type.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dsDSActualvsClosingRow(builder); }

            protected override Type GetRowType() { return typeof(dsDSActualvsClosingRow); }
        }

        /// <summary>A row of the dsDSActualvsClosing table.</summary>
        public partial class dsDSActualvsClosingRow : DataRow
        {
            private readonly dsDSActualvsClosingDataTable _table;

            internal dsDSActualvsClosingRow(DataRowBuilder builder)
                : base(builder)
            {
                // Cast from Table, which is this typed table when the builder comes from
                // NewRowFromBuilder.
                _table = (dsDSActualvsClosingDataTable)Table;
            }
        }

        /// <summary>The dsTenderSummary table.</summary>
        [Serializable]
        public partial class dsTenderSummaryDataTable : TypedTableBase<dsTenderSummaryRow>
        {

            /// <summary>
            /// Sets the table name only; the column collection starts empty.
            /// </summary>
            public dsTenderSummaryDataTable()
            {
                TableName = "dsTenderSummary";
            }

            protected dsTenderSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Called after the base constructor so that any cached fields would point at the
                // restored columns.
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public dsTenderSummaryRow this[int index] { get { return (dsTenderSummaryRow)Rows[index]; } }

            public dsTenderSummaryRow NewdsTenderSummaryRow() { return (dsTenderSummaryRow)NewRow(); }

            /// <summary>
            /// The row becomes part of Rows in state Added.
            /// </summary>
            public void AdddsTenderSummaryRow(dsTenderSummaryRow row) { Rows.Add(row); }

            public void RemovedsTenderSummaryRow(dsTenderSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                dsTenderSummaryDataTable clone = (dsTenderSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Returns a new, empty dsTenderSummaryDataTable for base.Clone to fill with the
            /// schema.
            /// </summary>
            protected override DataTable CreateInstance() { return new dsTenderSummaryDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dsTenderSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(dsTenderSummaryRow); }
        }

        /// <summary>A row of the dsTenderSummary table.</summary>
        public partial class dsTenderSummaryRow : DataRow
        {
            /// <summary>
            /// Cached owning table for this row.
            /// </summary>
            private readonly dsTenderSummaryDataTable _table;

            internal dsTenderSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dsTenderSummaryDataTable)Table;
            }
        }

        /// <summary>The dsDisCountSummary table.</summary>
        [Serializable]
        public partial class dsDisCountSummaryDataTable : TypedTableBase<dsDisCountSummaryRow>
        {

            /// <summary>
            /// The last table added to the set; its name differs from dsDiscountSummary only in
            /// letter case, so lookups by name need the exact casing.
            /// </summary>
            public dsDisCountSummaryDataTable()
            {
                TableName = "dsDisCountSummary";
            }

            protected dsDisCountSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Nothing to bind, since this table declares no column fields.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public dsDisCountSummaryRow this[int index] { get { return (dsDisCountSummaryRow)Rows[index]; } }

            public dsDisCountSummaryRow NewdsDisCountSummaryRow() { return (dsDisCountSummaryRow)NewRow(); }

            /// <summary>
            /// Adds a row obtained from NewdsDisCountSummaryRow; a row already in any table throws
            /// ArgumentException.
            /// </summary>
            public void AdddsDisCountSummaryRow(dsDisCountSummaryRow row) { Rows.Add(row); }

            public void RemovedsDisCountSummaryRow(dsDisCountSummaryRow row) { Rows.Remove(row); }

            /// <summary>
            /// The copy has the schema but no rows, and InitVars runs on the copy rather than on
            /// this table.
            /// </summary>
            public override DataTable Clone()
            {
                dsDisCountSummaryDataTable clone = (dsDisCountSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dsDisCountSummaryDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dsDisCountSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(dsDisCountSummaryRow); }
        }

        /// <summary>A row of the dsDisCountSummary table.</summary>
        public partial class dsDisCountSummaryRow : DataRow
        {
            /// <summary>
            /// Set once in the constructor below and never reassigned.
            /// </summary>
            private readonly dsDisCountSummaryDataTable _table;

            internal dsDisCountSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                // Cast holds because the builder comes from this table's NewRowFromBuilder.
                _table = (dsDisCountSummaryDataTable)Table;
            }
        }
    }
}
