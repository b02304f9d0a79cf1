/*
 * Holds the data for a packet document as a typed DataSet of six named tables, each with a typed
 * table class and a typed row class. The constructor creates the tables in a fixed order and adds
 * them to Tables, and six properties return those same instances. Each table class routes row
 * creation through NewRowFromBuilder and GetRowType, so NewRow yields that table's own row class,
 * and wraps Rows with a typed Count, indexer, add and remove. None of the table constructors adds
 * columns, so every table starts with an empty schema and gains columns only when a caller adds
 * them or deserialization restores them.
 */
using System;
using System.Data;

namespace NPOS.Types.Reporting.BackOffice.Packet
{
    /// <summary>
    /// Packet document.
    /// </summary>
    [Serializable]
    public partial class PacketDocumentData : DataSet
    {
        /// <summary>
        /// Each field holds the instance that is also placed in Tables; the typed properties below
        /// return these fields, not a fresh lookup.
        /// </summary>
        private v_Report_PacketDocDataTable _tablev_Report_PacketDoc;
        private v_Report_PacketItemDataTable _tablev_Report_PacketItem;
        private v_Report_ItemGroupDataTable _tablev_Report_ItemGroup;
        private v_Report_ItemDataTable _tablev_Report_Item;
        private v_StockPointDataTable _tablev_StockPoint;
        private v_StoreReplnSourceDataTable _tablev_StoreReplnSource;

        public PacketDocumentData()
        {
            // Used as the root element name when the dataset is written to or read from XML.
            DataSetName = "PacketDocumentData";
            // The order of adding fixes the Tables indexes: v_Report_PacketDoc 0,
            // v_Report_PacketItem 1, v_Report_ItemGroup 2, v_Report_Item 3, v_StockPoint 4,
            // v_StoreReplnSource 5.
            _tablev_Report_PacketDoc = new v_Report_PacketDocDataTable();
            Tables.Add(_tablev_Report_PacketDoc);
            _tablev_Report_PacketItem = new v_Report_PacketItemDataTable();
            Tables.Add(_tablev_Report_PacketItem);
            _tablev_Report_ItemGroup = new v_Report_ItemGroupDataTable();
            Tables.Add(_tablev_Report_ItemGroup);
            _tablev_Report_Item = new v_Report_ItemDataTable();
            Tables.Add(_tablev_Report_Item);
            _tablev_StockPoint = new v_StockPointDataTable();
            Tables.Add(_tablev_StockPoint);
            _tablev_StoreReplnSource = new v_StoreReplnSourceDataTable();
            Tables.Add(_tablev_StoreReplnSource);
        }

        public v_Report_PacketDocDataTable v_Report_PacketDoc { get { return _tablev_Report_PacketDoc; } }

        public v_Report_PacketItemDataTable v_Report_PacketItem { get { return _tablev_Report_PacketItem; } }

        public v_Report_ItemGroupDataTable v_Report_ItemGroup { get { return _tablev_Report_ItemGroup; } }

        public v_Report_ItemDataTable v_Report_Item { get { return _tablev_Report_Item; } }

        public v_StockPointDataTable v_StockPoint { get { return _tablev_StockPoint; } }

        public v_StoreReplnSourceDataTable v_StoreReplnSource { get { return _tablev_StoreReplnSource; } }

        public override DataSet Clone()
        {
            // Returns a fresh instance from the constructor: all six tables with their names, no
            // rows, and no columns, since none of the table constructors creates any.
            return new PacketDocumentData();
        }

        /// <summary>The v_Report_PacketDoc table.</summary>
        [Serializable]
        public partial class v_Report_PacketDocDataTable : TypedTableBase<v_Report_PacketDocRow>
        {

            public v_Report_PacketDocDataTable()
            {
                // The table name is what Tables["v_Report_PacketDoc"] matches and what names the
                // table's elements in XML.
                TableName = "v_Report_PacketDoc";
            }

            /// <summary>
            /// Deserialization path: the base constructor restores the table from info, including
            /// any columns, and InitVars runs afterwards.
            /// </summary>
            protected v_Report_PacketDocDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Nothing to rebind because the table keeps no column fields.
            /// </summary>
            internal void InitVars()
            {
            }


            /// <summary>
            /// Rows made by Newv_Report_PacketDocRow are not counted until they are added.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_Report_PacketDocRow this[int index] { get { return (v_Report_PacketDocRow)Rows[index]; } }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder, so this cast holds; the row stays detached
            /// until Addv_Report_PacketDocRow is called.
            /// </summary>
            public v_Report_PacketDocRow Newv_Report_PacketDocRow() { return (v_Report_PacketDocRow)NewRow(); }

            public void Addv_Report_PacketDocRow(v_Report_PacketDocRow row) { Rows.Add(row); }

            public void Removev_Report_PacketDocRow(v_Report_PacketDocRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // base.Clone creates the copy through CreateInstance and copies the schema without
                // rows; the cast relies on CreateInstance returning this class.
                v_Report_PacketDocDataTable clone = (v_Report_PacketDocDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_PacketDocDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_PacketDocRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_PacketDocRow); }
        }

        /// <summary>A row of the v_Report_PacketDoc table.</summary>
        public partial class v_Report_PacketDocRow : DataRow
        {
            private readonly v_Report_PacketDocDataTable _table;

            internal v_Report_PacketDocRow(DataRowBuilder builder)
                : base(builder)
            {
                // Caches the owning table cast to its typed class; the cast holds because only
                // NewRowFromBuilder of that table creates these rows.
                _table = (v_Report_PacketDocDataTable)Table;
            }
        }

        /// <summary>The v_Report_PacketItem table.</summary>
        [Serializable]
        public partial class v_Report_PacketItemDataTable : TypedTableBase<v_Report_PacketItemRow>
        {

            public v_Report_PacketItemDataTable()
            {
                // Only the name is set; the table has no columns until they are added or
                // deserialized.
                TableName = "v_Report_PacketItem";
            }

            protected v_Report_PacketItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Called after the base constructor has restored the table from info, keeping the
                // same steps as Clone.
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// An index outside 0 to Count - 1 makes Rows[index] throw before the cast runs.
            /// </summary>
            public v_Report_PacketItemRow this[int index] { get { return (v_Report_PacketItemRow)Rows[index]; } }

            public v_Report_PacketItemRow Newv_Report_PacketItemRow() { return (v_Report_PacketItemRow)NewRow(); }

            /// <summary>
            /// Rows.Add rejects a row that already belongs to a table, so each row from
            /// Newv_Report_PacketItemRow can be added once.
            /// </summary>
            public void Addv_Report_PacketItemRow(v_Report_PacketItemRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove drops the row from the collection outright rather than only marking it
            /// deleted.
            /// </summary>
            public void Removev_Report_PacketItemRow(v_Report_PacketItemRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_Report_PacketItemDataTable clone = (v_Report_PacketItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// DataTable.Clone and similar copies call this to get an empty table of this class,
            /// which is why the cast in Clone holds.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_Report_PacketItemDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_PacketItemRow(builder); }

            /// <summary>
            /// Must name the same class that NewRowFromBuilder creates, or the typed casts in the
            /// indexer and New method fail.
            /// </summary>
            protected override Type GetRowType() { return typeof(v_Report_PacketItemRow); }
        }

        /// <summary>A row of the v_Report_PacketItem table.</summary>
        public partial class v_Report_PacketItemRow : DataRow
        {
            private readonly v_Report_PacketItemDataTable _table;

            internal v_Report_PacketItemRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_PacketItemDataTable)Table;
            }
        }

        /// <summary>The v_Report_ItemGroup table.</summary>
        [Serializable]
        public partial class v_Report_ItemGroupDataTable : TypedTableBase<v_Report_ItemGroupRow>
        {

            public v_Report_ItemGroupDataTable()
            {
                // Sets only the name; the schema starts empty.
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

            /// <summary>
            /// The returned row is detached and is counted by Count only after
            /// Addv_Report_ItemGroupRow.
            /// </summary>
            public v_Report_ItemGroupRow Newv_Report_ItemGroupRow() { return (v_Report_ItemGroupRow)NewRow(); }

            public void Addv_Report_ItemGroupRow(v_Report_ItemGroupRow row) { Rows.Add(row); }

            public void Removev_Report_ItemGroupRow(v_Report_ItemGroupRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy has the schema but no rows; InitVars has nothing to rebind here but is
                // called the same way as in the other tables.
                v_Report_ItemGroupDataTable clone = (v_Report_ItemGroupDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_ItemGroupDataTable(); }

            /// <summary>
            /// DataTable calls this from NewRow, which is how Newv_Report_ItemGroupRow gets a typed
            /// row.
            /// </summary>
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
                // Cached typed table; it exposes no column fields, so values go through the
                // DataRow indexers.
                _table = (v_Report_ItemGroupDataTable)Table;
            }
        }

        /// <summary>The v_Report_Item table.</summary>
        [Serializable]
        public partial class v_Report_ItemDataTable : TypedTableBase<v_Report_ItemRow>
        {

            public v_Report_ItemDataTable()
            {
                // Sets only the name; columns appear only when a caller adds them or
                // deserialization restores them.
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

            /// <summary>
            /// Casts the DataRow at index to the typed row; rows in Rows are always of this class
            /// because NewRowFromBuilder creates them.
            /// </summary>
            public v_Report_ItemRow this[int index] { get { return (v_Report_ItemRow)Rows[index]; } }

            public v_Report_ItemRow Newv_Report_ItemRow() { return (v_Report_ItemRow)NewRow(); }

            public void Addv_Report_ItemRow(v_Report_ItemRow row) { Rows.Add(row); }

            /// <summary>
            /// Takes the row out of Rows entirely rather than only marking it deleted.
            /// </summary>
            public void Removev_Report_ItemRow(v_Report_ItemRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_Report_ItemDataTable clone = (v_Report_ItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_ItemDataTable(); }

            /// <summary>
            /// Paired with GetRowType below; both must refer to v_Report_ItemRow.
            /// </summary>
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
                // Typed view of the owning table, set once when DataTable builds the row.
                _table = (v_Report_ItemDataTable)Table;
            }
        }

        /// <summary>The v_StockPoint table.</summary>
        [Serializable]
        public partial class v_StockPointDataTable : TypedTableBase<v_StockPointRow>
        {

            public v_StockPointDataTable()
            {
                // Sets only the name, which is how Tables["v_StockPoint"] finds this table.
                TableName = "v_StockPoint";
            }

            protected v_StockPointDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // InitVars runs after the base constructor has restored the table, as in the other
                // tables.
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_StockPointRow this[int index] { get { return (v_StockPointRow)Rows[index]; } }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder, so the cast holds; the row is detached until
            /// added.
            /// </summary>
            public v_StockPointRow Newv_StockPointRow() { return (v_StockPointRow)NewRow(); }

            public void Addv_StockPointRow(v_StockPointRow row) { Rows.Add(row); }

            public void Removev_StockPointRow(v_StockPointRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The cast relies on CreateInstance returning v_StockPointDataTable; the copy has
                // no rows.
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
                // Cached typed table; there are no column fields, so values go through the DataRow
                // indexers.
                _table = (v_StockPointDataTable)Table;
            }
        }

        /// <summary>The v_StoreReplnSource table.</summary>
        [Serializable]
        public partial class v_StoreReplnSourceDataTable : TypedTableBase<v_StoreReplnSourceRow>
        {

            public v_StoreReplnSourceDataTable()
            {
                // Sets only the name; this last table starts with an empty schema like the other
                // five.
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

            /// <summary>
            /// An index outside 0 to Count - 1 makes Rows[index] throw.
            /// </summary>
            public v_StoreReplnSourceRow this[int index] { get { return (v_StoreReplnSourceRow)Rows[index]; } }

            public v_StoreReplnSourceRow Newv_StoreReplnSourceRow() { return (v_StoreReplnSourceRow)NewRow(); }

            /// <summary>
            /// Rows.Add rejects a row already in a table, so add each new row once.
            /// </summary>
            public void Addv_StoreReplnSourceRow(v_StoreReplnSourceRow row) { Rows.Add(row); }

            public void Removev_StoreReplnSourceRow(v_StoreReplnSourceRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // Copies the schema through CreateInstance without rows, then calls InitVars,
                // which has nothing to rebind.
                v_StoreReplnSourceDataTable clone = (v_StoreReplnSourceDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_StoreReplnSourceDataTable(); }

            /// <summary>
            /// DataTable calls this from NewRow; it must agree with GetRowType for the typed casts
            /// to hold.
            /// </summary>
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
                // Caches the owning table cast to its typed class, which holds because only this
                // table's NewRowFromBuilder creates these rows.
                _table = (v_StoreReplnSourceDataTable)Table;
            }
        }
    }
}
