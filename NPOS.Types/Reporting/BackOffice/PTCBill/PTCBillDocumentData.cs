/*
 * Holds the data for a petty cash bill document as a typed DataSet with two named tables,
 * v_Report_PTCBill and v_ptchead, each with its own typed row class. The dataset constructor
 * creates both tables and adds them to Tables, and the two properties hand back those same
 * instances. v_Report_PTCBill defines five typed columns whose DataColumn objects are kept in
 * fields, and its rows read and write values through those fields, so InitVars must rebind them
 * whenever the table is rebuilt by deserialization or cloning. v_ptchead is created with no
 * columns.
 */
using System;
using System.Data;

namespace NPOS.Types.Reporting.BackOffice.PTCBill
{
    /// <summary>
    /// Petty cash bill document.
    /// </summary>
    [Serializable]
    public partial class PTCBillDocumentData : DataSet
    {
        /// <summary>
        /// Each field holds the same table instance that is placed in Tables, so the typed property
        /// and a Tables lookup by name reach one object.
        /// </summary>
        private v_Report_PTCBillDataTable _tablev_Report_PTCBill;
        private v_ptcheadDataTable _tablev_ptchead;

        public PTCBillDocumentData()
        {
            // DataSetName is also the root element name the DataSet uses when it is written to or
            // read from XML.
            DataSetName = "PTCBillDocumentData";
            // The order of adding fixes the Tables indexes: v_Report_PTCBill at 0 and v_ptchead at
            // 1.
            _tablev_Report_PTCBill = new v_Report_PTCBillDataTable();
            Tables.Add(_tablev_Report_PTCBill);
            _tablev_ptchead = new v_ptcheadDataTable();
            Tables.Add(_tablev_ptchead);
        }

        public v_Report_PTCBillDataTable v_Report_PTCBill { get { return _tablev_Report_PTCBill; } }

        public v_ptcheadDataTable v_ptchead { get { return _tablev_ptchead; } }

        public override DataSet Clone()
        {
            // Builds a new instance through the constructor, so the result has both tables and the
            // five report columns but no rows.
            return new PTCBillDocumentData();
        }

        /// <summary>The v_Report_PTCBill table.</summary>
        [Serializable]
        public partial class v_Report_PTCBillDataTable : TypedTableBase<v_Report_PTCBillRow>
        {
            private DataColumn _columnBillNo;
            private DataColumn _columnBillDate;
            private DataColumn _columnCreatedBy;
            private DataColumn _columnRemarks;
            private DataColumn _columnAmount;

            /// <summary>
            /// Creates the five columns and keeps each in a field; the row accessors find their
            /// values through these fields, not through column names.
            /// </summary>
            public v_Report_PTCBillDataTable()
            {
                TableName = "v_Report_PTCBill";
                _columnBillNo = new DataColumn("BillNo", typeof(string));
                Columns.Add(_columnBillNo);
                _columnBillDate = new DataColumn("BillDate", typeof(DateTime));
                Columns.Add(_columnBillDate);
                _columnCreatedBy = new DataColumn("CreatedBy", typeof(string));
                Columns.Add(_columnCreatedBy);
                _columnRemarks = new DataColumn("Remarks", typeof(string));
                Columns.Add(_columnRemarks);
                _columnAmount = new DataColumn("Amount", typeof(decimal));
                Columns.Add(_columnAmount);
            }

            /// <summary>
            /// Deserialization path: the base constructor restores the table from info, and
            /// InitVars then looks the columns up by name so the fields point at the restored
            /// columns.
            /// </summary>
            protected v_Report_PTCBillDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                // Columns[name] returns null when no column has that name, so a restored schema
                // without, for example, Amount leaves _columnAmount null.
                _columnBillNo = Columns["BillNo"];
                _columnBillDate = Columns["BillDate"];
                _columnCreatedBy = Columns["CreatedBy"];
                _columnRemarks = Columns["Remarks"];
                _columnAmount = Columns["Amount"];
            }

            public DataColumn BillNoColumn { get { return _columnBillNo; } }
            public DataColumn BillDateColumn { get { return _columnBillDate; } }
            public DataColumn CreatedByColumn { get { return _columnCreatedBy; } }
            public DataColumn RemarksColumn { get { return _columnRemarks; } }
            public DataColumn AmountColumn { get { return _columnAmount; } }

            /// <summary>
            /// Counts only rows already added to Rows; a row from Newv_Report_PTCBillRow is not
            /// counted until it is passed to Addv_Report_PTCBillRow.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Casts the stored DataRow to the typed row; an index outside 0 to Count - 1 makes
            /// Rows[index] throw.
            /// </summary>
            public v_Report_PTCBillRow this[int index] { get { return (v_Report_PTCBillRow)Rows[index]; } }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder, so the cast holds; the row comes back
            /// detached and carries the table's columns.
            /// </summary>
            public v_Report_PTCBillRow Newv_Report_PTCBillRow() { return (v_Report_PTCBillRow)NewRow(); }

            public void Addv_Report_PTCBillRow(v_Report_PTCBillRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove takes the row out of the collection rather than only marking it deleted.
            /// </summary>
            public void Removev_Report_PTCBillRow(v_Report_PTCBillRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // DataTable.Clone builds the copy through CreateInstance and copies the schema
                // without rows; InitVars then rebinds the column fields so the copy's row
                // accessors use the copy's own columns.
                v_Report_PTCBillDataTable clone = (v_Report_PTCBillDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_PTCBillDataTable(); }

            /// <summary>
            /// DataTable calls this from NewRow; it and GetRowType must name the same class, or the
            /// casts in the indexer and in Newv_Report_PTCBillRow fail.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_PTCBillRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_PTCBillRow); }
        }

        /// <summary>A row of the v_Report_PTCBill table.</summary>
        public partial class v_Report_PTCBillRow : DataRow
        {
            private readonly v_Report_PTCBillDataTable _table;

            internal v_Report_PTCBillRow(DataRowBuilder builder)
                : base(builder)
            {
                // Caches the owning table cast to its typed class so each accessor can reach the
                // column fields.
                _table = (v_Report_PTCBillDataTable)Table;
            }

            public string BillNo
            {
                // A DBNull value makes this cast throw InvalidCastException, so call IsBillNoNull
                // first when the column may be empty.
                get { return (string)this[_table.BillNoColumn]; }
                set { this[_table.BillNoColumn] = value; }
            }

            public bool IsBillNoNull() { return IsNull(_table.BillNoColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value, the value IsBillNoNull reports as null.
            /// </summary>
            public void SetBillNoNull() { this[_table.BillNoColumn] = Convert.DBNull; }

            public DateTime BillDate
            {
                // Unboxes to DateTime, so a null date throws here; IsBillDateNull tells whether a
                // value is stored.
                get { return (DateTime)this[_table.BillDateColumn]; }
                set { this[_table.BillDateColumn] = value; }
            }

            public bool IsBillDateNull() { return IsNull(_table.BillDateColumn); }

            public void SetBillDateNull() { this[_table.BillDateColumn] = Convert.DBNull; }

            public string CreatedBy
            {
                get { return (string)this[_table.CreatedByColumn]; }
                set { this[_table.CreatedByColumn] = value; }
            }

            public bool IsCreatedByNull() { return IsNull(_table.CreatedByColumn); }

            public void SetCreatedByNull() { this[_table.CreatedByColumn] = Convert.DBNull; }

            public string Remarks
            {
                get { return (string)this[_table.RemarksColumn]; }
                set { this[_table.RemarksColumn] = value; }
            }

            public bool IsRemarksNull() { return IsNull(_table.RemarksColumn); }

            public void SetRemarksNull() { this[_table.RemarksColumn] = Convert.DBNull; }

            public decimal Amount
            {
                // Unboxes to decimal, so a null amount throws on read; check IsAmountNull before
                // using it in a total.
                get { return (decimal)this[_table.AmountColumn]; }
                set { this[_table.AmountColumn] = value; }
            }

            public bool IsAmountNull() { return IsNull(_table.AmountColumn); }

            public void SetAmountNull() { this[_table.AmountColumn] = Convert.DBNull; }
        }

        /// <summary>The v_ptchead table.</summary>
        [Serializable]
        public partial class v_ptcheadDataTable : TypedTableBase<v_ptcheadRow>
        {

            /// <summary>
            /// Sets only the table name and adds no columns, so the table starts with an empty
            /// schema.
            /// </summary>
            public v_ptcheadDataTable()
            {
                TableName = "v_ptchead";
            }

            protected v_ptcheadDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Has nothing to rebind because the table keeps no column fields; the serialization
            /// constructor and Clone still call it.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_ptcheadRow this[int index] { get { return (v_ptcheadRow)Rows[index]; } }

            public v_ptcheadRow Newv_ptcheadRow() { return (v_ptcheadRow)NewRow(); }

            public void Addv_ptcheadRow(v_ptcheadRow row) { Rows.Add(row); }

            public void Removev_ptcheadRow(v_ptcheadRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_ptcheadDataTable clone = (v_ptcheadDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_ptcheadDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_ptcheadRow(builder); }

            protected override Type GetRowType() { return typeof(v_ptcheadRow); }
        }

        /// <summary>A row of the v_ptchead table.</summary>
        public partial class v_ptcheadRow : DataRow
        {
            private readonly v_ptcheadDataTable _table;

            internal v_ptcheadRow(DataRowBuilder builder)
                : base(builder)
            {
                // The cached table exposes no column fields, so values on these rows go through
                // the DataRow indexers by column name or position.
                _table = (v_ptcheadDataTable)Table;
            }
        }
    }
}
