/*
 * Defines a typed DataSet with one table, VATRange, and its typed row. Each row holds a VAT id, a
 * description, a from and a to amount, and a rate. The table caches its DataColumn objects in
 * fields, and rows read and write through those fields. InitVars binds the fields to the columns
 * by name. It is needed after deserialization, which builds the columns without the public
 * constructor, and Clone calls it too.
 */
using System;
using System.Data;

namespace NPOS.Types.LocalVAT
{
    /// <summary>
    /// Rate slabs of a local VAT code.
    /// </summary>
    [Serializable]
    public partial class VATCollection : DataSet
    {
        /// <summary>
        /// Holds the same instance that is in Tables, so the VATRange property returns it without a
        /// name lookup.
        /// </summary>
        private VATRangeDataTable _tableVATRange;

        public VATCollection()
        {
            DataSetName = "VATCollection";
            _tableVATRange = new VATRangeDataTable();
            Tables.Add(_tableVATRange);
        }

        public VATRangeDataTable VATRange { get { return _tableVATRange; } }

        /// <summary>
        /// Returns a new set from the constructor, with a fresh, empty VATRange table.
        /// </summary>
        public override DataSet Clone()
        {
            return new VATCollection();
        }

        /// <summary>The VATRange table.</summary>
        [Serializable]
        public partial class VATRangeDataTable : TypedTableBase<VATRangeRow>
        {
            private DataColumn _columnVATId;
            private DataColumn _columnRangeDesc;
            private DataColumn _columnRangeFrom;
            private DataColumn _columnRangeTo;
            private DataColumn _columnRate;

            /// <summary>
            /// No primary key is set, so one VATId can have many rows, one per range, and
            /// duplicates are not rejected.
            /// </summary>
            public VATRangeDataTable()
            {
                TableName = "VATRange";
                _columnVATId = new DataColumn("VATId", typeof(string));
                Columns.Add(_columnVATId);
                _columnRangeDesc = new DataColumn("RangeDesc", typeof(string));
                Columns.Add(_columnRangeDesc);
                _columnRangeFrom = new DataColumn("RangeFrom", typeof(decimal));
                Columns.Add(_columnRangeFrom);
                _columnRangeTo = new DataColumn("RangeTo", typeof(decimal));
                Columns.Add(_columnRangeTo);
                _columnRate = new DataColumn("Rate", typeof(decimal));
                Columns.Add(_columnRate);
            }

            /// <summary>
            /// The base constructor rebuilds the columns from the stream. Without InitVars the
            /// cached fields would stay null, and every typed accessor would throw.
            /// </summary>
            protected VATRangeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Looks columns up by name, so a column that is absent leaves its field null.
            /// </summary>
            internal void InitVars()
            {
                _columnVATId = Columns["VATId"];
                _columnRangeDesc = Columns["RangeDesc"];
                _columnRangeFrom = Columns["RangeFrom"];
                _columnRangeTo = Columns["RangeTo"];
                _columnRate = Columns["Rate"];
            }

            public DataColumn VATIdColumn { get { return _columnVATId; } }
            public DataColumn RangeDescColumn { get { return _columnRangeDesc; } }
            public DataColumn RangeFromColumn { get { return _columnRangeFrom; } }
            public DataColumn RangeToColumn { get { return _columnRangeTo; } }
            public DataColumn RateColumn { get { return _columnRate; } }

            /// <summary>
            /// Counts rows, not columns.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public VATRangeRow this[int index] { get { return (VATRangeRow)Rows[index]; } }

            /// <summary>
            /// The new row is detached and joins the table only through AddVATRangeRow.
            /// </summary>
            public VATRangeRow NewVATRangeRow() { return (VATRangeRow)NewRow(); }

            public void AddVATRangeRow(VATRangeRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove takes the row out of the collection outright rather than marking it
            /// Deleted, so GetChanges will not report the removal.
            /// </summary>
            public void RemoveVATRangeRow(VATRangeRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone builds the new table through CreateInstance and copies the schema.
            /// InitVars then points the fields at the clone's own columns rather than this table's.
            /// </summary>
            public override DataTable Clone()
            {
                VATRangeDataTable clone = (VATRangeDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new VATRangeDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new VATRangeRow(builder); }

            protected override Type GetRowType() { return typeof(VATRangeRow); }
        }

        /// <summary>A row of the VATRange table.</summary>
        public partial class VATRangeRow : DataRow
        {
            /// <summary>
            /// Taken from Table once, when the row is built, so each row reads through its own
            /// table's cached columns.
            /// </summary>
            private readonly VATRangeDataTable _table;

            /// <summary>
            /// Internal, so rows come from NewVATRangeRow or the table's NewRow.
            /// </summary>
            internal VATRangeRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (VATRangeDataTable)Table;
            }

            public string VATId
            {
                // The cast throws on DBNull, so call IsVATIdNull first when the value may be
                // missing. Every typed getter below works the same way.
                get { return (string)this[_table.VATIdColumn]; }
                set { this[_table.VATIdColumn] = value; }
            }

            public bool IsVATIdNull() { return IsNull(_table.VATIdColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value, so this clears the cell.
            /// </summary>
            public void SetVATIdNull() { this[_table.VATIdColumn] = Convert.DBNull; }

            public string RangeDesc
            {
                get { return (string)this[_table.RangeDescColumn]; }
                set { this[_table.RangeDescColumn] = value; }
            }

            public bool IsRangeDescNull() { return IsNull(_table.RangeDescColumn); }

            public void SetRangeDescNull() { this[_table.RangeDescColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxing DBNull to decimal throws InvalidCastException. An open-ended range must be
            /// tested with IsRangeFromNull or IsRangeToNull before it is read.
            /// </summary>
            public decimal RangeFrom
            {
                get { return (decimal)this[_table.RangeFromColumn]; }
                set { this[_table.RangeFromColumn] = value; }
            }

            public bool IsRangeFromNull() { return IsNull(_table.RangeFromColumn); }

            public void SetRangeFromNull() { this[_table.RangeFromColumn] = Convert.DBNull; }

            public decimal RangeTo
            {
                get { return (decimal)this[_table.RangeToColumn]; }
                set { this[_table.RangeToColumn] = value; }
            }

            public bool IsRangeToNull() { return IsNull(_table.RangeToColumn); }

            public void SetRangeToNull() { this[_table.RangeToColumn] = Convert.DBNull; }

            /// <summary>
            /// Also throws on DBNull; call IsRateNull first.
            /// </summary>
            public decimal Rate
            {
                get { return (decimal)this[_table.RateColumn]; }
                set { this[_table.RateColumn] = value; }
            }

            public bool IsRateNull() { return IsNull(_table.RateColumn); }

            public void SetRateNull() { this[_table.RateColumn] = Convert.DBNull; }
        }
    }
}
