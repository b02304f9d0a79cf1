/*
 * Defines a serializable DataSet with two tables, CashBook and OtherThanCashCollection, which the
 * constructor creates and adds to Tables and which are exposed through properties backed by
 * fields. CashBook declares no columns. OtherThanCashCollection declares six: MOPId, MOPType and
 * MOPName are held in fields for the typed row accessors here, while Particulars, ForExAmt and
 * Amount are added by name and read through the other part of the row class. Rows must be made
 * with the table's New...Row method, so that NewRowFromBuilder produces the typed row, and then
 * added with Add...Row.
 */
using System;
using System.Data;

namespace NPOS.Types.Reporting.BackOffice.SettlementSumary
{
    /// <summary>
    /// Settlement summary document.
    /// </summary>
    [Serializable]
    public partial class SettlementSummaryData : DataSet
    {
        private CashBookDataTable _tableCashBook;
        private OtherThanCashCollectionDataTable _tableOtherThanCashCollection;

        public SettlementSummaryData()
        {
            DataSetName = "SettlementSummaryData";
            _tableCashBook = new CashBookDataTable();
            Tables.Add(_tableCashBook);
            _tableOtherThanCashCollection = new OtherThanCashCollectionDataTable();
            Tables.Add(_tableOtherThanCashCollection);
        }

        public CashBookDataTable CashBook { get { return _tableCashBook; } }

        public OtherThanCashCollectionDataTable OtherThanCashCollection { get { return _tableOtherThanCashCollection; } }

        /// <summary>
        /// Returns a newly constructed set instead of copying this one, so the copy has both tables
        /// with the columns their constructors create and no rows.
        /// </summary>
        public override DataSet Clone()
        {
            return new SettlementSummaryData();
        }

        /// <summary>The CashBook table.</summary>
        [Serializable]
        public partial class CashBookDataTable : TypedTableBase<CashBookRow>
        {

            public CashBookDataTable()
            {
                TableName = "CashBook";
            }

            /// <summary>
            /// Deserialization constructor: the base restores the table; InitVars has no column
            /// fields to set because CashBook declares none.
            /// </summary>
            protected CashBookDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public CashBookRow this[int index] { get { return (CashBookRow)Rows[index]; } }

            public CashBookRow NewCashBookRow() { return (CashBookRow)NewRow(); }

            public void AddCashBookRow(CashBookRow row) { Rows.Add(row); }

            public void RemoveCashBookRow(CashBookRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                CashBookDataTable clone = (CashBookDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new CashBookDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CashBookRow(builder); }

            protected override Type GetRowType() { return typeof(CashBookRow); }
        }

        /// <summary>A row of the CashBook table.</summary>
        public partial class CashBookRow : DataRow
        {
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
            /// Column references used by the typed row accessors. They must point at columns of
            /// this same table instance, which is why InitVars sets them again after cloning and
            /// deserialization.
            /// </summary>
            private DataColumn _columnMOPId;
            private DataColumn _columnMOPType;
            private DataColumn _columnMOPName;

            public OtherThanCashCollectionDataTable()
            {
                TableName = "OtherThanCashCollection";
                _columnMOPId = new DataColumn("MOPId", typeof(string));
                Columns.Add(_columnMOPId);
                _columnMOPType = new DataColumn("MOPType", typeof(string));
                Columns.Add(_columnMOPType);
                _columnMOPName = new DataColumn("MOPName", typeof(string));
                Columns.Add(_columnMOPName);
                // These three are added without fields; the row reaches them by column name, and
                // ForExAmt and Amount are decimal so that the row's casts to decimal succeed.
                Columns.Add("Particulars", typeof(string));
                Columns.Add("ForExAmt", typeof(decimal));
                Columns.Add("Amount", typeof(decimal));
            }

            /// <summary>
            /// Deserialization skips the public constructor, so without the InitVars call the
            /// column fields would stay null and every typed accessor would fail.
            /// </summary>
            protected OtherThanCashCollectionDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Looks each column up by name; a name that is not in Columns leaves that field null.
            /// </summary>
            internal void InitVars()
            {
                _columnMOPId = Columns["MOPId"];
                _columnMOPType = Columns["MOPType"];
                _columnMOPName = Columns["MOPName"];
            }

            public DataColumn MOPIdColumn { get { return _columnMOPId; } }
            public DataColumn MOPTypeColumn { get { return _columnMOPType; } }
            public DataColumn MOPNameColumn { get { return _columnMOPName; } }

            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Casts the row at the given index; an index outside 0 to Count-1 throws
            /// IndexOutOfRangeException.
            /// </summary>
            public OtherThanCashCollectionRow this[int index] { get { return (OtherThanCashCollectionRow)Rows[index]; } }

            public OtherThanCashCollectionRow NewOtherThanCashCollectionRow() { return (OtherThanCashCollectionRow)NewRow(); }

            /// <summary>
            /// The row should come from NewOtherThanCashCollectionRow on this table;
            /// DataRowCollection.Add throws ArgumentException for a row already added to this table
            /// or to another one.
            /// </summary>
            public void AddOtherThanCashCollectionRow(OtherThanCashCollectionRow row) { Rows.Add(row); }

            public void RemoveOtherThanCashCollectionRow(OtherThanCashCollectionRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone builds the copy through CreateInstance and copies the schema; InitVars
            /// then points the column fields at the copy's own columns, so the copy's rows do not
            /// read the original table's columns.
            /// </summary>
            public override DataTable Clone()
            {
                OtherThanCashCollectionDataTable clone = (OtherThanCashCollectionDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new OtherThanCashCollectionDataTable(); }

            /// <summary>
            /// DataTable.NewRow calls this, which is how every row in the table becomes an
            /// OtherThanCashCollectionRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new OtherThanCashCollectionRow(builder); }

            protected override Type GetRowType() { return typeof(OtherThanCashCollectionRow); }
        }

        /// <summary>A row of the OtherThanCashCollection table.</summary>
        public partial class OtherThanCashCollectionRow : DataRow
        {
            /// <summary>
            /// The owning table, captured once in the constructor so that each accessor reaches the
            /// column fields without casting Table again.
            /// </summary>
            private readonly OtherThanCashCollectionDataTable _table;

            internal OtherThanCashCollectionRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (OtherThanCashCollectionDataTable)Table;
            }

            public string MOPId
            {
                // This is a direct cast, so reading a DBNull cell throws InvalidCastException;
                // call IsMOPIdNull first.
                get { return (string)this[_table.MOPIdColumn]; }
                set { this[_table.MOPIdColumn] = value; }
            }

            public bool IsMOPIdNull() { return IsNull(_table.MOPIdColumn); }

            /// <summary>
            /// Stores DBNull, after which IsMOPIdNull returns true and the MOPId getter throws.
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
        }
    }
}
