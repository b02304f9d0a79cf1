/*
 * Defines a serializable DataSet that holds one table, CashBook, which the constructor creates and
 * adds to Tables. The table declares no columns here, so its rows carry no values until columns
 * are added to its schema. Rows are made through NewCashBookRow, where DataTable.NewRow goes
 * through NewRowFromBuilder and yields the typed CashBookRow. Clone on the set and on the table
 * each return the derived type rather than a plain DataSet or DataTable.
 */
using System;
using System.Data;

namespace NPOS.Types.Reporting.BackOffice.Settlement
{
    /// <summary>
    /// Cash book document.
    /// </summary>
    [Serializable]
    public partial class CashBookReportData : DataSet
    {
        /// <summary>
        /// Kept so the CashBook property returns the same table instance that was added to Tables.
        /// </summary>
        private CashBookDataTable _tableCashBook;

        public CashBookReportData()
        {
            DataSetName = "CashBookReportData";
            _tableCashBook = new CashBookDataTable();
            Tables.Add(_tableCashBook);
        }

        public CashBookDataTable CashBook { get { return _tableCashBook; } }

        /// <summary>
        /// Returns a newly constructed set instead of copying this one, so the copy has no rows and
        /// only the table the constructor creates.
        /// </summary>
        public override DataSet Clone()
        {
            return new CashBookReportData();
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
            /// Deserialization constructor: the base restores the table, then InitVars runs, which
            /// has no column fields to set because CashBook declares none.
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

            /// <summary>
            /// DataTable.NewRow calls this, which makes every row of this table a CashBookRow.
            /// </summary>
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
    }
}
