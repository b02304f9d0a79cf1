/*
 * Holds the tables of one goods receive document as a typed ADO.NET data set. The constructor
 * creates six typed tables in a fixed order and adds them to Tables. Each field keeps the instance
 * that its read-only property returns, so filling code can reach a table either through the
 * property or through Tables by name. Each nested table is paired with a row class. The table's
 * CreateInstance and NewRowFromBuilder overrides make cloning and NewRow produce those typed
 * classes, which the casts in Clone, the indexers and the Newv_ methods rely on.
 */
using System;
using System.Data;

namespace NPOS.Types.Reporting.BackOffice.GRC
{
    /// <summary>
    /// Goods receive document.
    /// </summary>
    [Serializable]
    public partial class GRCDocumentData : DataSet
    {
        /// <summary>
        /// Each field is assigned once in the constructor, and that same object is the one placed
        /// in Tables. If a field were pointed at another table, the property and Tables would stop
        /// agreeing.
        /// </summary>
        private v_GRCDocDataTable _tablev_GRCDoc;
        private v_GRCItemDataTable _tablev_GRCItem;
        private v_StoreReplnSourceDataTable _tablev_StoreReplnSource;
        private v_StockPointDataTable _tablev_StockPoint;
        private v_Report_ItemGroupDataTable _tablev_Report_ItemGroup;
        private v_Report_ItemDataTable _tablev_Report_Item;

        public GRCDocumentData()
        {
            // DataSetName is the data set's name, and WriteXml uses it as the root element. It is
            // set here before any table is added.
            DataSetName = "GRCDocumentData";
            // Tables are added in this order, so Tables[0] is v_GRCDoc, Tables[2] is
            // v_StoreReplnSource and Tables[5] is v_Report_Item, and Tables.Count is 6 afterwards.
            // The six names are distinct, and DataTableCollection.Add throws
            // DuplicateNameException on a repeated name.
            _tablev_GRCDoc = new v_GRCDocDataTable();
            Tables.Add(_tablev_GRCDoc);
            _tablev_GRCItem = new v_GRCItemDataTable();
            Tables.Add(_tablev_GRCItem);
            _tablev_StoreReplnSource = new v_StoreReplnSourceDataTable();
            Tables.Add(_tablev_StoreReplnSource);
            _tablev_StockPoint = new v_StockPointDataTable();
            Tables.Add(_tablev_StockPoint);
            _tablev_Report_ItemGroup = new v_Report_ItemGroupDataTable();
            Tables.Add(_tablev_Report_ItemGroup);
            _tablev_Report_Item = new v_Report_ItemDataTable();
            Tables.Add(_tablev_Report_Item);
        }

        /// <summary>
        /// Returns the object stored by the constructor, the same one as Tables["v_GRCDoc"], so
        /// rows added through either route land in one table.
        /// </summary>
        public v_GRCDocDataTable v_GRCDoc { get { return _tablev_GRCDoc; } }

        public v_GRCItemDataTable v_GRCItem { get { return _tablev_GRCItem; } }

        public v_StoreReplnSourceDataTable v_StoreReplnSource { get { return _tablev_StoreReplnSource; } }

        public v_StockPointDataTable v_StockPoint { get { return _tablev_StockPoint; } }

        public v_Report_ItemGroupDataTable v_Report_ItemGroup { get { return _tablev_Report_ItemGroup; } }

        public v_Report_ItemDataTable v_Report_Item { get { return _tablev_Report_Item; } }

        /// <summary>
        /// Builds a fresh, empty data set through the constructor rather than copying the schema
        /// with base.Clone. The result has the six tables created there and no rows. Tables,
        /// columns or relations added to this instance after construction are not carried over.
        /// </summary>
        public override DataSet Clone()
        {
            return new GRCDocumentData();
        }

        /// <summary>The v_GRCDoc table.</summary>
        [Serializable]
        public partial class v_GRCDocDataTable : TypedTableBase<v_GRCDocRow>
        {

            /// <summary>
            /// Sets only the table name. That name is what Tables["v_GRCDoc"] and other by-name
            /// lookups match against.
            /// </summary>
            public v_GRCDocDataTable()
            {
                TableName = "v_GRCDoc";
            }

            /// <summary>
            /// Rebuilds a serialized table: the base constructor restores the table's state from
            /// info, and then InitVars runs on the result.
            /// </summary>
            protected v_GRCDocDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Runs after deserialization and after Clone. Its body is empty, so neither path adds
            /// per-table state beyond what the base has already set.
            /// </summary>
            internal void InitVars()
            {
            }


            /// <summary>
            /// Reads Rows.Count. For example, it is 0 on a new table and 3 after three
            /// Addv_GRCDocRow calls, and it drops by one for each Removev_GRCDocRow call.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// DataRowCollection throws IndexOutOfRangeException for an index outside 0 to Count-1.
            /// The cast holds because the rows this table creates come from NewRowFromBuilder as
            /// v_GRCDocRow.
            /// </summary>
            public v_GRCDocRow this[int index] { get { return (v_GRCDocRow)Rows[index]; } }

            /// <summary>
            /// NewRow calls NewRowFromBuilder, so the result is a v_GRCDocRow with this table's
            /// columns. It stays detached, and outside Rows, until it is passed to Addv_GRCDocRow.
            /// </summary>
            public v_GRCDocRow Newv_GRCDocRow() { return (v_GRCDocRow)NewRow(); }

            /// <summary>
            /// Rows.Add throws ArgumentException if the row already belongs to this table or to
            /// another one.
            /// </summary>
            public void Addv_GRCDocRow(v_GRCDocRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove takes the row out of the collection at once, unlike DataRow.Delete,
            /// which leaves the row in place marked Deleted until AcceptChanges. No deleted row is
            /// left for change tracking.
            /// </summary>
            public void Removev_GRCDocRow(v_GRCDocRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone copies the schema without rows, and it gets the new table from
            /// CreateInstance. That is why the result casts to v_GRCDocDataTable. InitVars then
            /// runs on the copy.
            /// </summary>
            public override DataTable Clone()
            {
                v_GRCDocDataTable clone = (v_GRCDocDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// base.Clone calls this to get the empty table it copies the schema into, so the clone
            /// has this class rather than a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_GRCDocDataTable(); }

            /// <summary>
            /// DataTable calls this each time it makes a row for this table, so NewRow and row
            /// loading yield v_GRCDocRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_GRCDocRow(builder); }

            /// <summary>
            /// Tells the base which row class this table holds. The base uses it when it builds
            /// arrays of rows for this table.
            /// </summary>
            protected override Type GetRowType() { return typeof(v_GRCDocRow); }
        }

        /// <summary>A row of the v_GRCDoc table.</summary>
        public partial class v_GRCDocRow : DataRow
        {
            /// <summary>
            /// The owning table, kept under its typed class so it can be used without a cast.
            /// </summary>
            private readonly v_GRCDocDataTable _table;

            internal v_GRCDocRow(DataRowBuilder builder)
                : base(builder)
            {
                // The base constructor has already attached the row to the table that the builder
                // came from, so Table is the v_GRCDocDataTable that called NewRowFromBuilder.
                _table = (v_GRCDocDataTable)Table;
            }
        }

        /// <summary>The v_GRCItem table.</summary>
        [Serializable]
        public partial class v_GRCItemDataTable : TypedTableBase<v_GRCItemRow>
        {

            public v_GRCItemDataTable()
            {
                // The name matches the second table in Tables. The members below follow the same
                // pattern as v_GRCDocDataTable, with v_GRCItemRow as the row class.
                TableName = "v_GRCItem";
            }

            protected v_GRCItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_GRCItemRow this[int index] { get { return (v_GRCItemRow)Rows[index]; } }

            public v_GRCItemRow Newv_GRCItemRow() { return (v_GRCItemRow)NewRow(); }

            public void Addv_GRCItemRow(v_GRCItemRow row) { Rows.Add(row); }

            public void Removev_GRCItemRow(v_GRCItemRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_GRCItemDataTable clone = (v_GRCItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_GRCItemDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_GRCItemRow(builder); }

            protected override Type GetRowType() { return typeof(v_GRCItemRow); }
        }

        /// <summary>A row of the v_GRCItem table.</summary>
        public partial class v_GRCItemRow : DataRow
        {
            private readonly v_GRCItemDataTable _table;

            internal v_GRCItemRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_GRCItemDataTable)Table;
            }
        }

        /// <summary>The v_StoreReplnSource table.</summary>
        [Serializable]
        public partial class v_StoreReplnSourceDataTable : TypedTableBase<v_StoreReplnSourceRow>
        {

            public v_StoreReplnSourceDataTable()
            {
                // Third table in the data set. Its row class, v_StoreReplnSourceRow, is the one
                // nested in GRCDocumentData, not the one of the same name in GRTDocumentData.
                TableName = "v_StoreReplnSource";
            }

            protected v_StoreReplnSourceDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_StoreReplnSourceRow this[int index] { get { return (v_StoreReplnSourceRow)Rows[index]; } }

            public v_StoreReplnSourceRow Newv_StoreReplnSourceRow() { return (v_StoreReplnSourceRow)NewRow(); }

            public void Addv_StoreReplnSourceRow(v_StoreReplnSourceRow row) { Rows.Add(row); }

            public void Removev_StoreReplnSourceRow(v_StoreReplnSourceRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_StoreReplnSourceDataTable clone = (v_StoreReplnSourceDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_StoreReplnSourceDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_StoreReplnSourceRow(builder); }

            protected override Type GetRowType() { return typeof(v_StoreReplnSourceRow); }
        }

        /// <summary>A row of the v_StoreReplnSource table.</summary>
        public partial class v_StoreReplnSourceRow : DataRow
        {
            private readonly v_StoreReplnSourceDataTable _table;

            internal v_StoreReplnSourceRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_StoreReplnSourceDataTable)Table;
            }
        }

        /// <summary>The v_StockPoint table.</summary>
        [Serializable]
        public partial class v_StockPointDataTable : TypedTableBase<v_StockPointRow>
        {

            public v_StockPointDataTable()
            {
                // Fourth table. It is looked up by the name "v_StockPoint" and its rows are
                // v_StockPointRow.
                TableName = "v_StockPoint";
            }

            protected v_StockPointDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_StockPointRow this[int index] { get { return (v_StockPointRow)Rows[index]; } }

            public v_StockPointRow Newv_StockPointRow() { return (v_StockPointRow)NewRow(); }

            public void Addv_StockPointRow(v_StockPointRow row) { Rows.Add(row); }

            public void Removev_StockPointRow(v_StockPointRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_StockPointDataTable clone = (v_StockPointDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_StockPointDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_StockPointRow(builder); }

            protected override Type GetRowType() { return typeof(v_StockPointRow); }
        }

        /// <summary>A row of the v_StockPoint table.</summary>
        public partial class v_StockPointRow : DataRow
        {
            private readonly v_StockPointDataTable _table;

            internal v_StockPointRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_StockPointDataTable)Table;
            }
        }

        /// <summary>The v_Report_ItemGroup table.</summary>
        [Serializable]
        public partial class v_Report_ItemGroupDataTable : TypedTableBase<v_Report_ItemGroupRow>
        {

            public v_Report_ItemGroupDataTable()
            {
                // Fifth table, named "v_Report_ItemGroup". Clone and serialization handle it the
                // same way as the other tables.
                TableName = "v_Report_ItemGroup";
            }

            protected v_Report_ItemGroupDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_Report_ItemGroupRow this[int index] { get { return (v_Report_ItemGroupRow)Rows[index]; } }

            public v_Report_ItemGroupRow Newv_Report_ItemGroupRow() { return (v_Report_ItemGroupRow)NewRow(); }

            public void Addv_Report_ItemGroupRow(v_Report_ItemGroupRow row) { Rows.Add(row); }

            public void Removev_Report_ItemGroupRow(v_Report_ItemGroupRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_Report_ItemGroupDataTable clone = (v_Report_ItemGroupDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_ItemGroupDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_ItemGroupRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_ItemGroupRow); }
        }

        /// <summary>A row of the v_Report_ItemGroup table.</summary>
        public partial class v_Report_ItemGroupRow : DataRow
        {
            private readonly v_Report_ItemGroupDataTable _table;

            internal v_Report_ItemGroupRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_ItemGroupDataTable)Table;
            }
        }

        /// <summary>The v_Report_Item table.</summary>
        [Serializable]
        public partial class v_Report_ItemDataTable : TypedTableBase<v_Report_ItemRow>
        {

            public v_Report_ItemDataTable()
            {
                // Last of the six tables added by the GRCDocumentData constructor, at Tables[5].
                TableName = "v_Report_Item";
            }

            protected v_Report_ItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_Report_ItemRow this[int index] { get { return (v_Report_ItemRow)Rows[index]; } }

            public v_Report_ItemRow Newv_Report_ItemRow() { return (v_Report_ItemRow)NewRow(); }

            public void Addv_Report_ItemRow(v_Report_ItemRow row) { Rows.Add(row); }

            public void Removev_Report_ItemRow(v_Report_ItemRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_Report_ItemDataTable clone = (v_Report_ItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_ItemDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_ItemRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_ItemRow); }
        }

        /// <summary>A row of the v_Report_Item table.</summary>
        public partial class v_Report_ItemRow : DataRow
        {
            private readonly v_Report_ItemDataTable _table;

            internal v_Report_ItemRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_ItemDataTable)Table;
            }
        }
    }
}
