/*
 * Holds two tables in a typed DataSet: GVRevert, with nine columns per voucher leaf, and
 * GVBooklet, with five columns per booklet. Each table keeps its DataColumn objects in fields, so
 * the nested row classes read and write cells through typed properties rather than by name. The
 * constructors build these columns in code. The deserialization constructors and the table Clone
 * methods instead call InitVars to bind the fields to columns that already exist. No relation or
 * constraint links the two tables, although both carry GVBookletNo, GVCategoryName and Value.
 */
using System;
using System.Data;

namespace NPOS.Types.GVRevert
{
    /// <summary>
    /// Gift voucher leaves and booklets offered for reverting to unissued.
    /// </summary>
    [Serializable]
    public partial class GVRevertCollection : DataSet
    {
        /// <summary>
        /// Set once in the constructor. They are the same instances held in Tables, so rows reach
        /// the same table whether it is found through these properties or through Tables.
        /// </summary>
        private GVRevertDataTable _tableGVRevert;
        private GVBookletDataTable _tableGVBooklet;

        /// <summary>
        /// GVRevert is added before GVBooklet, so Tables[0] is GVRevert and Tables[1] is GVBooklet.
        /// </summary>
        public GVRevertCollection()
        {
            DataSetName = "GVRevertCollection";
            _tableGVRevert = new GVRevertDataTable();
            Tables.Add(_tableGVRevert);
            _tableGVBooklet = new GVBookletDataTable();
            Tables.Add(_tableGVBooklet);
        }

        public GVRevertDataTable GVRevert { get { return _tableGVRevert; } }

        public GVBookletDataTable GVBooklet { get { return _tableGVBooklet; } }

        /// <summary>
        /// Returns a collection freshly built by the constructor. The copy has both typed tables
        /// with their standard columns and no rows. Columns, constraints or extended properties
        /// added to this instance after construction are not carried over.
        /// </summary>
        public override DataSet Clone()
        {
            return new GVRevertCollection();
        }

        /// <summary>The GVRevert table.</summary>
        [Serializable]
        public partial class GVRevertDataTable : TypedTableBase<GVRevertRow>
        {
            /// <summary>
            /// The row accessors index cells by these cached columns, so the fields must always
            /// refer to columns of this same table. Every path that creates the table ends by
            /// setting them.
            /// </summary>
            private DataColumn _columnGVSelection;
            private DataColumn _columnGVLeavesId;
            private DataColumn _columnGVNo;
            private DataColumn _columnGVNoUDF;
            private DataColumn _columnValue;
            private DataColumn _columnSeq;
            private DataColumn _columnGVCategoryName;
            private DataColumn _columnIsIssued;
            private DataColumn _columnGVBookletNo;

            /// <summary>
            /// The nine columns are added in this order. None sets AllowDBNull or a default, so
            /// every column accepts DBNull and a new row starts with all cells null.
            /// </summary>
            public GVRevertDataTable()
            {
                TableName = "GVRevert";
                _columnGVSelection = new DataColumn("GVSelection", typeof(int));
                Columns.Add(_columnGVSelection);
                _columnGVLeavesId = new DataColumn("GVLeavesId", typeof(int));
                Columns.Add(_columnGVLeavesId);
                _columnGVNo = new DataColumn("GVNo", typeof(string));
                Columns.Add(_columnGVNo);
                _columnGVNoUDF = new DataColumn("GVNoUDF", typeof(string));
                Columns.Add(_columnGVNoUDF);
                _columnValue = new DataColumn("Value", typeof(decimal));
                Columns.Add(_columnValue);
                _columnSeq = new DataColumn("Seq", typeof(int));
                Columns.Add(_columnSeq);
                _columnGVCategoryName = new DataColumn("GVCategoryName", typeof(string));
                Columns.Add(_columnGVCategoryName);
                _columnIsIssued = new DataColumn("IsIssued", typeof(bool));
                Columns.Add(_columnIsIssued);
                _columnGVBookletNo = new DataColumn("GVBookletNo", typeof(string));
                Columns.Add(_columnGVBookletNo);
            }

            /// <summary>
            /// Used when a serialized table is read back. The base constructor restores the columns
            /// and the constructor body above does not run, so InitVars must bind the fields before
            /// any typed accessor is used.
            /// </summary>
            protected GVRevertDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Looks up each column by name. A name the table lacks leaves that field null, and
            /// only that column's accessors then fail.
            /// </summary>
            internal void InitVars()
            {
                _columnGVSelection = Columns["GVSelection"];
                _columnGVLeavesId = Columns["GVLeavesId"];
                _columnGVNo = Columns["GVNo"];
                _columnGVNoUDF = Columns["GVNoUDF"];
                _columnValue = Columns["Value"];
                _columnSeq = Columns["Seq"];
                _columnGVCategoryName = Columns["GVCategoryName"];
                _columnIsIssued = Columns["IsIssued"];
                _columnGVBookletNo = Columns["GVBookletNo"];
            }

            public DataColumn GVSelectionColumn { get { return _columnGVSelection; } }
            public DataColumn GVLeavesIdColumn { get { return _columnGVLeavesId; } }
            public DataColumn GVNoColumn { get { return _columnGVNo; } }
            public DataColumn GVNoUDFColumn { get { return _columnGVNoUDF; } }
            public DataColumn ValueColumn { get { return _columnValue; } }
            public DataColumn SeqColumn { get { return _columnSeq; } }
            public DataColumn GVCategoryNameColumn { get { return _columnGVCategoryName; } }
            public DataColumn IsIssuedColumn { get { return _columnIsIssued; } }
            public DataColumn GVBookletNoColumn { get { return _columnGVBookletNo; } }

            /// <summary>
            /// Counts every entry in Rows. A row marked deleted but not yet accepted still counts.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast holds because NewRowFromBuilder makes each row of this table a GVRevertRow.
            /// </summary>
            public GVRevertRow this[int index] { get { return (GVRevertRow)Rows[index]; } }

            /// <summary>
            /// Returns a detached row whose cells are all DBNull. It becomes part of the table only
            /// through AddGVRevertRow.
            /// </summary>
            public GVRevertRow NewGVRevertRow() { return (GVRevertRow)NewRow(); }

            public void AddGVRevertRow(GVRevertRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove takes the row out at once instead of marking it deleted, so no pending
            /// deletion is left for a later update to see.
            /// </summary>
            public void RemoveGVRevertRow(GVRevertRow row) { Rows.Remove(row); }

            /// <summary>
            /// After base.Clone builds the copy through CreateInstance, InitVars rebinds the copy's
            /// fields by name. The copy's typed accessors then use the copy's own columns.
            /// </summary>
            public override DataTable Clone()
            {
                GVRevertDataTable clone = (GVRevertDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets the DataTable machinery create this typed table, for example when cloning,
            /// instead of a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new GVRevertDataTable(); }

            /// <summary>
            /// Ensures each row this table creates is a GVRevertRow. GetRowType below reports the
            /// same type.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GVRevertRow(builder); }

            protected override Type GetRowType() { return typeof(GVRevertRow); }
        }

        /// <summary>A row of the GVRevert table.</summary>
        public partial class GVRevertRow : DataRow
        {
            /// <summary>
            /// The owning table, cast once so each property can reach its cached column. The cast
            /// is valid because only GVRevertDataTable's NewRowFromBuilder builds these rows.
            /// </summary>
            private readonly GVRevertDataTable _table;

            internal GVRevertRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (GVRevertDataTable)Table;
            }

            /// <summary>
            /// The getter unboxes the cell, so a DBNull cell throws InvalidCastException; call
            /// IsGVSelectionNull first. Every value-typed property of this row behaves the same
            /// way.
            /// </summary>
            public int GVSelection
            {
                get { return (int)this[_table.GVSelectionColumn]; }
                set { this[_table.GVSelectionColumn] = value; }
            }

            public bool IsGVSelectionNull() { return IsNull(_table.GVSelectionColumn); }

            /// <summary>
            /// Stores DBNull, which the int setter cannot do.
            /// </summary>
            public void SetGVSelectionNull() { this[_table.GVSelectionColumn] = Convert.DBNull; }

            public int GVLeavesId
            {
                get { return (int)this[_table.GVLeavesIdColumn]; }
                set { this[_table.GVLeavesIdColumn] = value; }
            }

            public bool IsGVLeavesIdNull() { return IsNull(_table.GVLeavesIdColumn); }

            public void SetGVLeavesIdNull() { this[_table.GVLeavesIdColumn] = Convert.DBNull; }

            /// <summary>
            /// String getters also throw InvalidCastException on DBNull; they do not return null.
            /// Check IsGVNoNull before reading.
            /// </summary>
            public string GVNo
            {
                get { return (string)this[_table.GVNoColumn]; }
                set { this[_table.GVNoColumn] = value; }
            }

            public bool IsGVNoNull() { return IsNull(_table.GVNoColumn); }

            public void SetGVNoNull() { this[_table.GVNoColumn] = Convert.DBNull; }

            public string GVNoUDF
            {
                get { return (string)this[_table.GVNoUDFColumn]; }
                set { this[_table.GVNoUDFColumn] = value; }
            }

            public bool IsGVNoUDFNull() { return IsNull(_table.GVNoUDFColumn); }

            public void SetGVNoUDFNull() { this[_table.GVNoUDFColumn] = Convert.DBNull; }

            public decimal Value
            {
                get { return (decimal)this[_table.ValueColumn]; }
                set { this[_table.ValueColumn] = value; }
            }

            public bool IsValueNull() { return IsNull(_table.ValueColumn); }

            public void SetValueNull() { this[_table.ValueColumn] = Convert.DBNull; }

            /// <summary>
            /// Seq is an int column, so an unset sequence cannot be read as 0; test IsSeqNull
            /// first.
            /// </summary>
            public int Seq
            {
                get { return (int)this[_table.SeqColumn]; }
                set { this[_table.SeqColumn] = value; }
            }

            public bool IsSeqNull() { return IsNull(_table.SeqColumn); }

            public void SetSeqNull() { this[_table.SeqColumn] = Convert.DBNull; }

            public string GVCategoryName
            {
                get { return (string)this[_table.GVCategoryNameColumn]; }
                set { this[_table.GVCategoryNameColumn] = value; }
            }

            public bool IsGVCategoryNameNull() { return IsNull(_table.GVCategoryNameColumn); }

            public void SetGVCategoryNameNull() { this[_table.GVCategoryNameColumn] = Convert.DBNull; }

            /// <summary>
            /// An unset IsIssued cell is neither true nor false. Test IsIsIssuedNull first, because
            /// the getter throws on DBNull.
            /// </summary>
            public bool IsIssued
            {
                get { return (bool)this[_table.IsIssuedColumn]; }
                set { this[_table.IsIssuedColumn] = value; }
            }

            public bool IsIsIssuedNull() { return IsNull(_table.IsIssuedColumn); }

            public void SetIsIssuedNull() { this[_table.IsIssuedColumn] = Convert.DBNull; }

            /// <summary>
            /// The same column name exists in GVBooklet, but nothing in this collection links a
            /// leaf row to a booklet row. Any matching has to compare the strings.
            /// </summary>
            public string GVBookletNo
            {
                get { return (string)this[_table.GVBookletNoColumn]; }
                set { this[_table.GVBookletNoColumn] = value; }
            }

            public bool IsGVBookletNoNull() { return IsNull(_table.GVBookletNoColumn); }

            public void SetGVBookletNoNull() { this[_table.GVBookletNoColumn] = Convert.DBNull; }
        }

        /// <summary>The GVBooklet table.</summary>
        [Serializable]
        public partial class GVBookletDataTable : TypedTableBase<GVBookletRow>
        {
            /// <summary>
            /// Cached columns for the five booklet columns, used the same way as in
            /// GVRevertDataTable.
            /// </summary>
            private DataColumn _columnBookLetSelection;
            private DataColumn _columnGVCategoryName;
            private DataColumn _columnValue;
            private DataColumn _columnGVBookletNo;
            private DataColumn _columnNoOfGV;

            /// <summary>
            /// Columns in this order: BookLetSelection, GVCategoryName, Value, GVBookletNo, NoOfGV.
            /// All accept DBNull, so a new row starts empty.
            /// </summary>
            public GVBookletDataTable()
            {
                TableName = "GVBooklet";
                _columnBookLetSelection = new DataColumn("BookLetSelection", typeof(int));
                Columns.Add(_columnBookLetSelection);
                _columnGVCategoryName = new DataColumn("GVCategoryName", typeof(string));
                Columns.Add(_columnGVCategoryName);
                _columnValue = new DataColumn("Value", typeof(decimal));
                Columns.Add(_columnValue);
                _columnGVBookletNo = new DataColumn("GVBookletNo", typeof(string));
                Columns.Add(_columnGVBookletNo);
                _columnNoOfGV = new DataColumn("NoOfGV", typeof(int));
                Columns.Add(_columnNoOfGV);
            }

            /// <summary>
            /// Rebinds the fields with InitVars, because the base constructor restores the columns
            /// and the constructor body above does not run.
            /// </summary>
            protected GVBookletDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Lookup is by name, so the column names here must match those the constructor adds.
            /// </summary>
            internal void InitVars()
            {
                _columnBookLetSelection = Columns["BookLetSelection"];
                _columnGVCategoryName = Columns["GVCategoryName"];
                _columnValue = Columns["Value"];
                _columnGVBookletNo = Columns["GVBookletNo"];
                _columnNoOfGV = Columns["NoOfGV"];
            }

            public DataColumn BookLetSelectionColumn { get { return _columnBookLetSelection; } }
            public DataColumn GVCategoryNameColumn { get { return _columnGVCategoryName; } }
            public DataColumn ValueColumn { get { return _columnValue; } }
            public DataColumn GVBookletNoColumn { get { return _columnGVBookletNo; } }
            public DataColumn NoOfGVColumn { get { return _columnNoOfGV; } }

            /// <summary>
            /// Counts every entry in Rows, including a row marked deleted but not yet accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public GVBookletRow this[int index] { get { return (GVBookletRow)Rows[index]; } }

            /// <summary>
            /// Returns a detached GVBookletRow with all cells DBNull. It joins the table only
            /// through AddGVBookletRow.
            /// </summary>
            public GVBookletRow NewGVBookletRow() { return (GVBookletRow)NewRow(); }

            public void AddGVBookletRow(GVBookletRow row) { Rows.Add(row); }

            /// <summary>
            /// Takes the row out at once, leaving no pending deletion.
            /// </summary>
            public void RemoveGVBookletRow(GVBookletRow row) { Rows.Remove(row); }

            /// <summary>
            /// InitVars rebinds the copy's fields to the copy's columns after base.Clone, as in
            /// GVRevertDataTable.
            /// </summary>
            public override DataTable Clone()
            {
                GVBookletDataTable clone = (GVBookletDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new GVBookletDataTable(); }

            /// <summary>
            /// Makes each row of this table a GVBookletRow, which the indexer's cast depends on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GVBookletRow(builder); }

            protected override Type GetRowType() { return typeof(GVBookletRow); }
        }

        /// <summary>A row of the GVBooklet table.</summary>
        public partial class GVBookletRow : DataRow
        {
            /// <summary>
            /// Cast once from Table. Valid because only GVBookletDataTable creates these rows.
            /// </summary>
            private readonly GVBookletDataTable _table;

            internal GVBookletRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (GVBookletDataTable)Table;
            }

            /// <summary>
            /// Unboxes the cell and throws InvalidCastException on DBNull; check
            /// IsBookLetSelectionNull first.
            /// </summary>
            public int BookLetSelection
            {
                get { return (int)this[_table.BookLetSelectionColumn]; }
                set { this[_table.BookLetSelectionColumn] = value; }
            }

            public bool IsBookLetSelectionNull() { return IsNull(_table.BookLetSelectionColumn); }

            public void SetBookLetSelectionNull() { this[_table.BookLetSelectionColumn] = Convert.DBNull; }

            public string GVCategoryName
            {
                get { return (string)this[_table.GVCategoryNameColumn]; }
                set { this[_table.GVCategoryNameColumn] = value; }
            }

            public bool IsGVCategoryNameNull() { return IsNull(_table.GVCategoryNameColumn); }

            public void SetGVCategoryNameNull() { this[_table.GVCategoryNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Throws on a DBNull cell like the other getters; use IsValueNull before reading.
            /// </summary>
            public decimal Value
            {
                get { return (decimal)this[_table.ValueColumn]; }
                set { this[_table.ValueColumn] = value; }
            }

            public bool IsValueNull() { return IsNull(_table.ValueColumn); }

            public void SetValueNull() { this[_table.ValueColumn] = Convert.DBNull; }

            public string GVBookletNo
            {
                get { return (string)this[_table.GVBookletNoColumn]; }
                set { this[_table.GVBookletNoColumn] = value; }
            }

            public bool IsGVBookletNoNull() { return IsNull(_table.GVBookletNoColumn); }

            public void SetGVBookletNoNull() { this[_table.GVBookletNoColumn] = Convert.DBNull; }

            /// <summary>
            /// NoOfGV is an int column read by unboxing, so a null cell throws. Check IsNoOfGVNull
            /// first, and use SetNoOfGVNull to clear it.
            /// </summary>
            public int NoOfGV
            {
                get { return (int)this[_table.NoOfGVColumn]; }
                set { this[_table.NoOfGVColumn] = value; }
            }

            public bool IsNoOfGVNull() { return IsNull(_table.NoOfGVColumn); }

            public void SetNoOfGVNull() { this[_table.NoOfGVColumn] = Convert.DBNull; }
        }
    }
}
