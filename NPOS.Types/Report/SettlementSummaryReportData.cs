/*
 * Holds the data for one settlement summary report as a typed DataSet with four tables, built and
 * registered in the DataSet constructor. Each table class pairs with a row class: the table makes
 * its typed rows through NewRowFromBuilder, and each row keeps a reference to its table to reach
 * the table's column objects. OtherThanCashCollection and dtAppSetting expose typed column
 * properties and typed row properties. CashBook only declares its columns by name, and v_POSStlm
 * declares none, so their rows are read through the plain DataRow indexer. Serialization and
 * cloning both call InitVars so that the column fields match the table's actual Columns
 * collection.
 */
using System;
using System.Data;

namespace NPOS.Types.Report
{
    /// <summary>
    /// Settlement summary of a business date: settlement rows, cash book and other collections.
    /// </summary>
    [Serializable]
    public partial class SettlementSummaryReportData : DataSet
    {
        /// <summary>
        /// Each field refers to the same table object that the constructor adds to Tables, so the
        /// properties below and Tables["name"] return the same instance.
        /// </summary>
        private CashBookDataTable _tableCashBook;
        private OtherThanCashCollectionDataTable _tableOtherThanCashCollection;
        private v_POSStlmDataTable _tablev_POSStlm;
        private dtAppSettingDataTable _tabledtAppSetting;

        /// <summary>
        /// Each table's constructor defines its columns before the table is added, so a new report
        /// data set has its full schema and no rows.
        /// </summary>
        public SettlementSummaryReportData()
        {
            DataSetName = "SettlementSummaryReportData";
            _tableCashBook = new CashBookDataTable();
            Tables.Add(_tableCashBook);
            _tableOtherThanCashCollection = new OtherThanCashCollectionDataTable();
            Tables.Add(_tableOtherThanCashCollection);
            _tablev_POSStlm = new v_POSStlmDataTable();
            Tables.Add(_tablev_POSStlm);
            _tabledtAppSetting = new dtAppSettingDataTable();
            Tables.Add(_tabledtAppSetting);
        }

        public CashBookDataTable CashBook { get { return _tableCashBook; } }

        public OtherThanCashCollectionDataTable OtherThanCashCollection { get { return _tableOtherThanCashCollection; } }

        public v_POSStlmDataTable v_POSStlm { get { return _tablev_POSStlm; } }

        public dtAppSettingDataTable dtAppSetting { get { return _tabledtAppSetting; } }

        /// <summary>
        /// Builds a fresh instance through the constructor rather than copying this one, so the
        /// result has the four constructor-defined tables, each empty, whatever rows this instance
        /// holds.
        /// </summary>
        public override DataSet Clone()
        {
            return new SettlementSummaryReportData();
        }

        /// <summary>The CashBook table.</summary>
        [Serializable]
        public partial class CashBookDataTable : TypedTableBase<CashBookRow>
        {

            /// <summary>
            /// The columns are added by name and type only, with no fields kept for them, so
            /// CashBook values are read and written by column name or index on the row.
            /// </summary>
            public CashBookDataTable()
            {
                TableName = "CashBook";
                Columns.Add("Receipt", typeof(string));
                Columns.Add("ReceivedAmount", typeof(decimal));
                Columns.Add("Payment", typeof(string));
                Columns.Add("PaidAmount", typeof(decimal));
            }

            /// <summary>
            /// The base constructor restores the table from serialized data; InitVars then runs on
            /// that restored schema.
            /// </summary>
            protected CashBookDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Empty because this table keeps no column fields to rebind.
            /// </summary>
            internal void InitVars()
            {
            }


            /// <summary>
            /// Mirrors Rows.Count, so rows that were removed are not counted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast holds because NewRowFromBuilder creates every row of this table as a
            /// CashBookRow; an index outside 0 to Count - 1 throws IndexOutOfRangeException from
            /// the Rows collection.
            /// </summary>
            public CashBookRow this[int index] { get { return (CashBookRow)Rows[index]; } }

            /// <summary>
            /// The new row gets this table's columns but stays detached until AddCashBookRow is
            /// called, so it is not yet counted or returned by the indexer.
            /// </summary>
            public CashBookRow NewCashBookRow() { return (CashBookRow)NewRow(); }

            public void AddCashBookRow(CashBookRow row) { Rows.Add(row); }

            public void RemoveCashBookRow(CashBookRow row) { Rows.Remove(row); }

            /// <summary>
            /// DataTable.Clone copies the schema and no rows, so a table of 3 rows gives an empty
            /// clone with the same four columns; InitVars runs on the clone's own columns.
            /// </summary>
            public override DataTable Clone()
            {
                CashBookDataTable clone = (CashBookDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// DataTable calls this when it needs a new table of the same type, as during Clone, so
            /// the copy is a CashBookDataTable and the cast in Clone succeeds.
            /// </summary>
            protected override DataTable CreateInstance() { return new CashBookDataTable(); }

            /// <summary>
            /// DataTable calls this for every row it creates, which is what makes NewRow return a
            /// CashBookRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CashBookRow(builder); }

            protected override Type GetRowType() { return typeof(CashBookRow); }
        }

        /// <summary>A row of the CashBook table.</summary>
        public partial class CashBookRow : DataRow
        {
            /// <summary>
            /// Set once from the builder's table, so it always points at the table that created the
            /// row.
            /// </summary>
            private readonly CashBookDataTable _table;

            internal CashBookRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (CashBookDataTable)Table;
            }
        }

        /// <summary>The OtherThanCashCollection table.</summary>
        [Serializable]
        public partial class OtherThanCashCollectionDataTable : TypedTableBase<OtherThanCashCollectionRow>
        {
            /// <summary>
            /// These fields are the column objects the row properties index by; the constructor
            /// sets them, and InitVars sets them again from Columns by name after deserialization
            /// or cloning.
            /// </summary>
            private DataColumn _columnMOPId;
            private DataColumn _columnMOPType;
            private DataColumn _columnMOPName;
            private DataColumn _columnParticulars;
            private DataColumn _columnForExAmt;
            private DataColumn _columnAmount;

            /// <summary>
            /// A new row has DBNull in all six columns until they are set, because none of the
            /// columns is given a default value.
            /// </summary>
            public OtherThanCashCollectionDataTable()
            {
                TableName = "OtherThanCashCollection";
                _columnMOPId = new DataColumn("MOPId", typeof(string));
                Columns.Add(_columnMOPId);
                _columnMOPType = new DataColumn("MOPType", typeof(string));
                Columns.Add(_columnMOPType);
                _columnMOPName = new DataColumn("MOPName", typeof(string));
                Columns.Add(_columnMOPName);
                _columnParticulars = new DataColumn("Particulars", typeof(string));
                Columns.Add(_columnParticulars);
                _columnForExAmt = new DataColumn("ForExAmt", typeof(decimal));
                Columns.Add(_columnForExAmt);
                _columnAmount = new DataColumn("Amount", typeof(decimal));
                Columns.Add(_columnAmount);
            }

            protected OtherThanCashCollectionDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Looks up each column by name in the current Columns collection; a name missing from
            /// the schema leaves its field null.
            /// </summary>
            internal void InitVars()
            {
                _columnMOPId = Columns["MOPId"];
                _columnMOPType = Columns["MOPType"];
                _columnMOPName = Columns["MOPName"];
                _columnParticulars = Columns["Particulars"];
                _columnForExAmt = Columns["ForExAmt"];
                _columnAmount = Columns["Amount"];
            }

            /// <summary>
            /// These properties let callers refer to a column object without using its name string,
            /// and the row accessors use them the same way.
            /// </summary>
            public DataColumn MOPIdColumn { get { return _columnMOPId; } }
            public DataColumn MOPTypeColumn { get { return _columnMOPType; } }
            public DataColumn MOPNameColumn { get { return _columnMOPName; } }
            public DataColumn ParticularsColumn { get { return _columnParticulars; } }
            public DataColumn ForExAmtColumn { get { return _columnForExAmt; } }
            public DataColumn AmountColumn { get { return _columnAmount; } }

            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast holds because rows of this table are built as OtherThanCashCollectionRow by
            /// NewRowFromBuilder.
            /// </summary>
            public OtherThanCashCollectionRow this[int index] { get { return (OtherThanCashCollectionRow)Rows[index]; } }

            public OtherThanCashCollectionRow NewOtherThanCashCollectionRow() { return (OtherThanCashCollectionRow)NewRow(); }

            public void AddOtherThanCashCollectionRow(OtherThanCashCollectionRow row) { Rows.Add(row); }

            public void RemoveOtherThanCashCollectionRow(OtherThanCashCollectionRow row) { Rows.Remove(row); }

            /// <summary>
            /// Calling InitVars on the clone points its column fields at the clone's own Columns,
            /// which its rows' typed accessors use.
            /// </summary>
            public override DataTable Clone()
            {
                OtherThanCashCollectionDataTable clone = (OtherThanCashCollectionDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new OtherThanCashCollectionDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new OtherThanCashCollectionRow(builder); }

            protected override Type GetRowType() { return typeof(OtherThanCashCollectionRow); }
        }

        /// <summary>A row of the OtherThanCashCollection table.</summary>
        public partial class OtherThanCashCollectionRow : DataRow
        {
            private readonly OtherThanCashCollectionDataTable _table;

            /// <summary>
            /// The cast reads the table from the builder so every accessor below can reach the
            /// column objects through _table.
            /// </summary>
            internal OtherThanCashCollectionRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (OtherThanCashCollectionDataTable)Table;
            }

            /// <summary>
            /// Reading throws InvalidCastException when the column holds DBNull, so a caller that
            /// may see an unset value checks IsMOPIdNull first.
            /// </summary>
            public string MOPId
            {
                get { return (string)this[_table.MOPIdColumn]; }
                set { this[_table.MOPIdColumn] = value; }
            }

            /// <summary>
            /// True for a new row until MOPId is set, because the column's default is DBNull.
            /// </summary>
            public bool IsMOPIdNull() { return IsNull(_table.MOPIdColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value, which is what IsMOPIdNull tests for; it is the way
            /// to clear the value, since the property only takes strings.
            /// </summary>
            public void SetMOPIdNull() { this[_table.MOPIdColumn] = Convert.DBNull; }

            public string MOPType
            {
                get { return (string)this[_table.MOPTypeColumn]; }
                set { this[_table.MOPTypeColumn] = value; }
            }

            public bool IsMOPTypeNull() { return IsNull(_table.MOPTypeColumn); }

            public void SetMOPTypeNull() { this[_table.MOPTypeColumn] = Convert.DBNull; }

            public string MOPName
            {
                get { return (string)this[_table.MOPNameColumn]; }
                set { this[_table.MOPNameColumn] = value; }
            }

            public bool IsMOPNameNull() { return IsNull(_table.MOPNameColumn); }

            public void SetMOPNameNull() { this[_table.MOPNameColumn] = Convert.DBNull; }

            public string Particulars
            {
                get { return (string)this[_table.ParticularsColumn]; }
                set { this[_table.ParticularsColumn] = value; }
            }

            public bool IsParticularsNull() { return IsNull(_table.ParticularsColumn); }

            public void SetParticularsNull() { this[_table.ParticularsColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxing DBNull to decimal throws InvalidCastException, so for example a new row
            /// whose ForExAmt was never set throws here, and IsForExAmtNull returns true.
            /// </summary>
            public decimal ForExAmt
            {
                get { return (decimal)this[_table.ForExAmtColumn]; }
                set { this[_table.ForExAmtColumn] = value; }
            }

            public bool IsForExAmtNull() { return IsNull(_table.ForExAmtColumn); }

            public void SetForExAmtNull() { this[_table.ForExAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Same rule as ForExAmt: check IsAmountNull before reading a value that may never have
            /// been set.
            /// </summary>
            public decimal Amount
            {
                get { return (decimal)this[_table.AmountColumn]; }
                set { this[_table.AmountColumn] = value; }
            }

            public bool IsAmountNull() { return IsNull(_table.AmountColumn); }

            public void SetAmountNull() { this[_table.AmountColumn] = Convert.DBNull; }
        }

        /// <summary>The v_POSStlm table.</summary>
        [Serializable]
        public partial class v_POSStlmDataTable : TypedTableBase<v_POSStlmRow>
        {

            /// <summary>
            /// Only the name is set here; the table has no columns until a caller or loaded data
            /// adds them.
            /// </summary>
            public v_POSStlmDataTable()
            {
                TableName = "v_POSStlm";
            }

            /// <summary>
            /// Columns that come with the serialized data are restored by the base constructor; no
            /// column fields are kept for them.
            /// </summary>
            protected v_POSStlmDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Counts the rows in Rows, whatever columns they carry.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_POSStlmRow this[int index] { get { return (v_POSStlmRow)Rows[index]; } }

            public v_POSStlmRow Newv_POSStlmRow() { return (v_POSStlmRow)NewRow(); }

            public void Addv_POSStlmRow(v_POSStlmRow row) { Rows.Add(row); }

            public void Removev_POSStlmRow(v_POSStlmRow row) { Rows.Remove(row); }

            /// <summary>
            /// The clone has whatever columns this table has at the time of cloning, and no rows.
            /// </summary>
            public override DataTable Clone()
            {
                v_POSStlmDataTable clone = (v_POSStlmDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_POSStlmDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_POSStlmRow(builder); }

            protected override Type GetRowType() { return typeof(v_POSStlmRow); }
        }

        /// <summary>A row of the v_POSStlm table.</summary>
        public partial class v_POSStlmRow : DataRow
        {
            /// <summary>
            /// Set once from the builder's table, like the other row classes.
            /// </summary>
            private readonly v_POSStlmDataTable _table;

            internal v_POSStlmRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_POSStlmDataTable)Table;
            }
        }

        /// <summary>The dtAppSetting table.</summary>
        [Serializable]
        public partial class dtAppSettingDataTable : TypedTableBase<dtAppSettingRow>
        {
            /// <summary>
            /// Column objects for the row properties, bound by the constructor and rebound by
            /// InitVars.
            /// </summary>
            private DataColumn _columnDateFormat;
            private DataColumn _columnDateFrom;
            private DataColumn _columnDateTo;

            /// <summary>
            /// DateFrom and DateTo hold DateTime values and DateFormat holds a string; all three
            /// start as DBNull in a new row.
            /// </summary>
            public dtAppSettingDataTable()
            {
                TableName = "dtAppSetting";
                _columnDateFormat = new DataColumn("DateFormat", typeof(string));
                Columns.Add(_columnDateFormat);
                _columnDateFrom = new DataColumn("DateFrom", typeof(DateTime));
                Columns.Add(_columnDateFrom);
                _columnDateTo = new DataColumn("DateTo", typeof(DateTime));
                Columns.Add(_columnDateTo);
            }

            protected dtAppSettingDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Rebinding by name keeps DateFormatColumn, DateFromColumn and DateToColumn on the
            /// columns of this instance after deserialization or Clone.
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

            public dtAppSettingRow this[int index] { get { return (dtAppSettingRow)Rows[index]; } }

            public dtAppSettingRow NewdtAppSettingRow() { return (dtAppSettingRow)NewRow(); }

            /// <summary>
            /// Rows.Add rejects a row that was created by another table or that is already in a
            /// table, so rows for this table come from NewdtAppSettingRow.
            /// </summary>
            public void AdddtAppSettingRow(dtAppSettingRow row) { Rows.Add(row); }

            public void RemovedtAppSettingRow(dtAppSettingRow row) { Rows.Remove(row); }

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

            /// <summary>
            /// The typed properties below all use the column fields of the table saved here.
            /// </summary>
            internal dtAppSettingRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtAppSettingDataTable)Table;
            }

            /// <summary>
            /// A DBNull value makes the cast throw InvalidCastException; IsDateFormatNull tells
            /// whether a string is stored.
            /// </summary>
            public string DateFormat
            {
                get { return (string)this[_table.DateFormatColumn]; }
                set { this[_table.DateFormatColumn] = value; }
            }

            public bool IsDateFormatNull() { return IsNull(_table.DateFormatColumn); }

            public void SetDateFormatNull() { this[_table.DateFormatColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxing DBNull to DateTime throws InvalidCastException, so a new row read before
            /// DateFrom is set throws here.
            /// </summary>
            public DateTime DateFrom
            {
                get { return (DateTime)this[_table.DateFromColumn]; }
                set { this[_table.DateFromColumn] = value; }
            }

            /// <summary>
            /// True until a DateFrom value is stored, and again after SetDateFromNull.
            /// </summary>
            public bool IsDateFromNull() { return IsNull(_table.DateFromColumn); }

            public void SetDateFromNull() { this[_table.DateFromColumn] = Convert.DBNull; }

            /// <summary>
            /// Same rule as DateFrom: check IsDateToNull before reading a value that may never have
            /// been set.
            /// </summary>
            public DateTime DateTo
            {
                get { return (DateTime)this[_table.DateToColumn]; }
                set { this[_table.DateToColumn] = value; }
            }

            public bool IsDateToNull() { return IsNull(_table.DateToColumn); }

            public void SetDateToNull() { this[_table.DateToColumn] = Convert.DBNull; }
        }
    }
}
