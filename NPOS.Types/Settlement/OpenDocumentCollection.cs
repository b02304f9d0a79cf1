/*
 * Defines a typed DataSet of four tables with the same shape: a string DocNo and a DateTime
 * DocDate. The DataSet constructor builds each table and registers it in Tables, and the
 * properties return those cached instances. Each table caches its DataColumn objects in fields,
 * and its rows read and write through those fields. InitVars must therefore rebind the fields
 * whenever a table is rebuilt by deserialization or cloning. Rows are made with a table's
 * New...Row method, filled, then passed to its Add...Row method.
 */
using System;
using System.Data;

namespace NPOS.Types.Settlement
{
    /// <summary>
    /// Documents still open on the settlement date: goods receipts, goods returns, stock point transfers and audit journals.
    /// </summary>
    [Serializable]
    public partial class OpenDocumentCollection : DataSet
    {
        /// <summary>
        /// Each field is the same table instance placed in Tables, so the typed properties below
        /// return it directly without a lookup by name.
        /// </summary>
        private OpenGRCDataTableDataTable _tableOpenGRCDataTable;
        private OpenGRTDataTableDataTable _tableOpenGRTDataTable;
        private OpenSTFRDataTableDataTable _tableOpenSTFRDataTable;
        private OpenJournalsDataTableDataTable _tableOpenJournalsDataTable;

        /// <summary>
        /// Creates all four tables with their columns in one pass, so a fresh set always has the
        /// full schema and no rows.
        /// </summary>
        public OpenDocumentCollection()
        {
            // DataSetName is used as the root element name when the set is written to or read from
            // XML.
            DataSetName = "OpenDocumentCollection";
            _tableOpenGRCDataTable = new OpenGRCDataTableDataTable();
            Tables.Add(_tableOpenGRCDataTable);
            _tableOpenGRTDataTable = new OpenGRTDataTableDataTable();
            Tables.Add(_tableOpenGRTDataTable);
            _tableOpenSTFRDataTable = new OpenSTFRDataTableDataTable();
            Tables.Add(_tableOpenSTFRDataTable);
            _tableOpenJournalsDataTable = new OpenJournalsDataTableDataTable();
            Tables.Add(_tableOpenJournalsDataTable);
        }

        public OpenGRCDataTableDataTable OpenGRCDataTable { get { return _tableOpenGRCDataTable; } }

        public OpenGRTDataTableDataTable OpenGRTDataTable { get { return _tableOpenGRTDataTable; } }

        public OpenSTFRDataTableDataTable OpenSTFRDataTable { get { return _tableOpenSTFRDataTable; } }

        public OpenJournalsDataTableDataTable OpenJournalsDataTable { get { return _tableOpenJournalsDataTable; } }

        /// <summary>
        /// Returns a fresh instance from the constructor instead of copying this one. The result
        /// has the same four tables and columns but no rows, and anything added to this set after
        /// construction is not carried over.
        /// </summary>
        public override DataSet Clone()
        {
            return new OpenDocumentCollection();
        }

        /// <summary>The OpenGRCDataTable table.</summary>
        [Serializable]
        public partial class OpenGRCDataTableDataTable : TypedTableBase<OpenGRCDataTableRow>
        {
            /// <summary>
            /// Cached column references used by every row accessor; the constructor sets them and
            /// InitVars rebinds them.
            /// </summary>
            private DataColumn _columnDocNo;
            private DataColumn _columnDocDate;

            /// <summary>
            /// The column names set here are the keys InitVars later looks up, so renaming one
            /// means changing both places.
            /// </summary>
            public OpenGRCDataTableDataTable()
            {
                TableName = "OpenGRCDataTable";
                _columnDocNo = new DataColumn("DocNo", typeof(string));
                Columns.Add(_columnDocNo);
                _columnDocDate = new DataColumn("DocDate", typeof(DateTime));
                Columns.Add(_columnDocDate);
            }

            /// <summary>
            /// On deserialization the base constructor restores the columns from the stream, then
            /// InitVars points the cached fields at them. Without that step the fields stay null
            /// and every row accessor fails.
            /// </summary>
            protected OpenGRCDataTableDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Finds columns by name; the collection's string indexer returns null for an absent
            /// name, which would leave the field null.
            /// </summary>
            internal void InitVars()
            {
                _columnDocNo = Columns["DocNo"];
                _columnDocDate = Columns["DocDate"];
            }

            public DataColumn DocNoColumn { get { return _columnDocNo; } }
            public DataColumn DocDateColumn { get { return _columnDocDate; } }

            /// <summary>
            /// Same as Rows.Count, which includes rows marked Deleted that have not yet been
            /// accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast holds because NewRowFromBuilder creates every row of this table as the
            /// typed row class.
            /// </summary>
            public OpenGRCDataTableRow this[int index] { get { return (OpenGRCDataTableRow)Rows[index]; } }

            /// <summary>
            /// The new row is detached until AddOpenGRCDataTableRow puts it in Rows. Its columns
            /// start as DBNull because neither column is given a default value.
            /// </summary>
            public OpenGRCDataTableRow NewOpenGRCDataTableRow() { return (OpenGRCDataTableRow)NewRow(); }

            /// <summary>
            /// The row must come from this table's NewOpenGRCDataTableRow; Rows.Add throws for a
            /// row that already belongs to a table.
            /// </summary>
            public void AddOpenGRCDataTableRow(OpenGRCDataTableRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove drops the row outright, so no Deleted row is left behind for change
            /// tracking.
            /// </summary>
            public void RemoveOpenGRCDataTableRow(OpenGRCDataTableRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone copies the schema into an instance made by CreateInstance. InitVars then
            /// binds the clone's cached fields to the clone's own columns, not to those of the
            /// original.
            /// </summary>
            public override DataTable Clone()
            {
                OpenGRCDataTableDataTable clone = (OpenGRCDataTableDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets the base table build this typed table when it clones or copies, instead of a
            /// plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new OpenGRCDataTableDataTable(); }

            /// <summary>
            /// Every row the base creates passes through here, which is why the typed casts on Rows
            /// succeed.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new OpenGRCDataTableRow(builder); }

            /// <summary>
            /// Reports the typed row class to the base table.
            /// </summary>
            protected override Type GetRowType() { return typeof(OpenGRCDataTableRow); }
        }

        /// <summary>A row of the OpenGRCDataTable table.</summary>
        public partial class OpenGRCDataTableRow : DataRow
        {
            /// <summary>
            /// The owning table, cast once at construction so each accessor can reach its typed
            /// column fields.
            /// </summary>
            private readonly OpenGRCDataTableDataTable _table;

            internal OpenGRCDataTableRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (OpenGRCDataTableDataTable)Table;
            }

            /// <summary>
            /// Reading a DBNull value makes the cast throw InvalidCastException, so call
            /// IsDocNoNull first when the column may be empty.
            /// </summary>
            public string DocNo
            {
                get { return (string)this[_table.DocNoColumn]; }
                set { this[_table.DocNoColumn] = value; }
            }

            public bool IsDocNoNull() { return IsNull(_table.DocNoColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value, the marker IsDocNoNull tests for.
            /// </summary>
            public void SetDocNoNull() { this[_table.DocNoColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxing DBNull to DateTime throws, so test IsDocDateNull before reading.
            /// </summary>
            public DateTime DocDate
            {
                get { return (DateTime)this[_table.DocDateColumn]; }
                set { this[_table.DocDateColumn] = value; }
            }

            public bool IsDocDateNull() { return IsNull(_table.DocDateColumn); }

            public void SetDocDateNull() { this[_table.DocDateColumn] = Convert.DBNull; }
        }

        /// <summary>The OpenGRTDataTable table.</summary>
        [Serializable]
        public partial class OpenGRTDataTableDataTable : TypedTableBase<OpenGRTDataTableRow>
        {
            /// <summary>
            /// Same layout as the OpenGRCDataTable fields: cached DocNo and DocDate columns that
            /// InitVars rebinds.
            /// </summary>
            private DataColumn _columnDocNo;
            private DataColumn _columnDocDate;

            public OpenGRTDataTableDataTable()
            {
                TableName = "OpenGRTDataTable";
                _columnDocNo = new DataColumn("DocNo", typeof(string));
                Columns.Add(_columnDocNo);
                _columnDocDate = new DataColumn("DocDate", typeof(DateTime));
                Columns.Add(_columnDocDate);
            }

            /// <summary>
            /// After the base restores the columns from the stream, InitVars must run or the cached
            /// fields stay null.
            /// </summary>
            protected OpenGRTDataTableDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnDocNo = Columns["DocNo"];
                _columnDocDate = Columns["DocDate"];
            }

            public DataColumn DocNoColumn { get { return _columnDocNo; } }
            public DataColumn DocDateColumn { get { return _columnDocDate; } }

            public int Count { get { return Rows.Count; } }

            public OpenGRTDataTableRow this[int index] { get { return (OpenGRTDataTableRow)Rows[index]; } }

            public OpenGRTDataTableRow NewOpenGRTDataTableRow() { return (OpenGRTDataTableRow)NewRow(); }

            public void AddOpenGRTDataTableRow(OpenGRTDataTableRow row) { Rows.Add(row); }

            public void RemoveOpenGRTDataTableRow(OpenGRTDataTableRow row) { Rows.Remove(row); }

            /// <summary>
            /// InitVars on the clone ties its fields to its own columns, so rows of the clone never
            /// read through the original table's columns.
            /// </summary>
            public override DataTable Clone()
            {
                OpenGRTDataTableDataTable clone = (OpenGRTDataTableDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new OpenGRTDataTableDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new OpenGRTDataTableRow(builder); }

            protected override Type GetRowType() { return typeof(OpenGRTDataTableRow); }
        }

        /// <summary>A row of the OpenGRTDataTable table.</summary>
        public partial class OpenGRTDataTableRow : DataRow
        {
            /// <summary>
            /// Owning table, cast once so the accessors reach the typed columns.
            /// </summary>
            private readonly OpenGRTDataTableDataTable _table;

            internal OpenGRTDataTableRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (OpenGRTDataTableDataTable)Table;
            }

            public string DocNo
            {
                get { return (string)this[_table.DocNoColumn]; }
                set { this[_table.DocNoColumn] = value; }
            }

            public bool IsDocNoNull() { return IsNull(_table.DocNoColumn); }

            public void SetDocNoNull() { this[_table.DocNoColumn] = Convert.DBNull; }

            /// <summary>
            /// Throws on DBNull; check IsDocDateNull first.
            /// </summary>
            public DateTime DocDate
            {
                get { return (DateTime)this[_table.DocDateColumn]; }
                set { this[_table.DocDateColumn] = value; }
            }

            public bool IsDocDateNull() { return IsNull(_table.DocDateColumn); }

            public void SetDocDateNull() { this[_table.DocDateColumn] = Convert.DBNull; }
        }

        /// <summary>The OpenSTFRDataTable table.</summary>
        [Serializable]
        public partial class OpenSTFRDataTableDataTable : TypedTableBase<OpenSTFRDataTableRow>
        {
            /// <summary>
            /// Cached DocNo and DocDate columns, set in the constructor and rebound by InitVars
            /// after deserialization or cloning.
            /// </summary>
            private DataColumn _columnDocNo;
            private DataColumn _columnDocDate;

            public OpenSTFRDataTableDataTable()
            {
                TableName = "OpenSTFRDataTable";
                _columnDocNo = new DataColumn("DocNo", typeof(string));
                Columns.Add(_columnDocNo);
                _columnDocDate = new DataColumn("DocDate", typeof(DateTime));
                Columns.Add(_columnDocDate);
            }

            protected OpenSTFRDataTableDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Columns are found by the names set in the constructor; a name that does not match
            /// leaves the field null.
            /// </summary>
            internal void InitVars()
            {
                _columnDocNo = Columns["DocNo"];
                _columnDocDate = Columns["DocDate"];
            }

            public DataColumn DocNoColumn { get { return _columnDocNo; } }
            public DataColumn DocDateColumn { get { return _columnDocDate; } }

            public int Count { get { return Rows.Count; } }

            public OpenSTFRDataTableRow this[int index] { get { return (OpenSTFRDataTableRow)Rows[index]; } }

            public OpenSTFRDataTableRow NewOpenSTFRDataTableRow() { return (OpenSTFRDataTableRow)NewRow(); }

            /// <summary>
            /// Only rows made by NewOpenSTFRDataTableRow belong here; Rows.Add throws for a row
            /// held by another table.
            /// </summary>
            public void AddOpenSTFRDataTableRow(OpenSTFRDataTableRow row) { Rows.Add(row); }

            public void RemoveOpenSTFRDataTableRow(OpenSTFRDataTableRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                OpenSTFRDataTableDataTable clone = (OpenSTFRDataTableDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new OpenSTFRDataTableDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new OpenSTFRDataTableRow(builder); }

            protected override Type GetRowType() { return typeof(OpenSTFRDataTableRow); }
        }

        /// <summary>A row of the OpenSTFRDataTable table.</summary>
        public partial class OpenSTFRDataTableRow : DataRow
        {
            private readonly OpenSTFRDataTableDataTable _table;

            internal OpenSTFRDataTableRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (OpenSTFRDataTableDataTable)Table;
            }

            /// <summary>
            /// The cast throws when the value is DBNull; IsDocNoNull guards the read.
            /// </summary>
            public string DocNo
            {
                get { return (string)this[_table.DocNoColumn]; }
                set { this[_table.DocNoColumn] = value; }
            }

            public bool IsDocNoNull() { return IsNull(_table.DocNoColumn); }

            public void SetDocNoNull() { this[_table.DocNoColumn] = Convert.DBNull; }

            public DateTime DocDate
            {
                get { return (DateTime)this[_table.DocDateColumn]; }
                set { this[_table.DocDateColumn] = value; }
            }

            public bool IsDocDateNull() { return IsNull(_table.DocDateColumn); }

            public void SetDocDateNull() { this[_table.DocDateColumn] = Convert.DBNull; }
        }

        /// <summary>The OpenJournalsDataTable table.</summary>
        [Serializable]
        public partial class OpenJournalsDataTableDataTable : TypedTableBase<OpenJournalsDataTableRow>
        {
            /// <summary>
            /// Cached column references behave as in the other three tables and must be rebound
            /// whenever the table is rebuilt.
            /// </summary>
            private DataColumn _columnDocNo;
            private DataColumn _columnDocDate;

            public OpenJournalsDataTableDataTable()
            {
                TableName = "OpenJournalsDataTable";
                _columnDocNo = new DataColumn("DocNo", typeof(string));
                Columns.Add(_columnDocNo);
                _columnDocDate = new DataColumn("DocDate", typeof(DateTime));
                Columns.Add(_columnDocDate);
            }

            /// <summary>
            /// The base restores the schema first, then InitVars rebinds the cached fields.
            /// </summary>
            protected OpenJournalsDataTableDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnDocNo = Columns["DocNo"];
                _columnDocDate = Columns["DocDate"];
            }

            public DataColumn DocNoColumn { get { return _columnDocNo; } }
            public DataColumn DocDateColumn { get { return _columnDocDate; } }

            public int Count { get { return Rows.Count; } }

            public OpenJournalsDataTableRow this[int index] { get { return (OpenJournalsDataTableRow)Rows[index]; } }

            public OpenJournalsDataTableRow NewOpenJournalsDataTableRow() { return (OpenJournalsDataTableRow)NewRow(); }

            public void AddOpenJournalsDataTableRow(OpenJournalsDataTableRow row) { Rows.Add(row); }

            public void RemoveOpenJournalsDataTableRow(OpenJournalsDataTableRow row) { Rows.Remove(row); }

            /// <summary>
            /// Without InitVars the clone's cached fields would stay tied to the columns of the
            /// table it was cloned from.
            /// </summary>
            public override DataTable Clone()
            {
                OpenJournalsDataTableDataTable clone = (OpenJournalsDataTableDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new OpenJournalsDataTableDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new OpenJournalsDataTableRow(builder); }

            protected override Type GetRowType() { return typeof(OpenJournalsDataTableRow); }
        }

        /// <summary>A row of the OpenJournalsDataTable table.</summary>
        public partial class OpenJournalsDataTableRow : DataRow
        {
            /// <summary>
            /// Owning table cast once, so DocNo and DocDate use its typed column fields.
            /// </summary>
            private readonly OpenJournalsDataTableDataTable _table;

            internal OpenJournalsDataTableRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (OpenJournalsDataTableDataTable)Table;
            }

            public string DocNo
            {
                get { return (string)this[_table.DocNoColumn]; }
                set { this[_table.DocNoColumn] = value; }
            }

            public bool IsDocNoNull() { return IsNull(_table.DocNoColumn); }

            public void SetDocNoNull() { this[_table.DocNoColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxing DBNull throws; check IsDocDateNull when the date may be empty.
            /// </summary>
            public DateTime DocDate
            {
                get { return (DateTime)this[_table.DocDateColumn]; }
                set { this[_table.DocDateColumn] = value; }
            }

            public bool IsDocDateNull() { return IsNull(_table.DocDateColumn); }

            /// <summary>
            /// Stores DBNull.Value, so IsDocDateNull returns true afterwards.
            /// </summary>
            public void SetDocDateNull() { this[_table.DocDateColumn] = Convert.DBNull; }
        }
    }
}
