/*
 * Typed DataSet with two tables of item stock quantities: one keyed by stock point id and name,
 * the other by CUID and store name. Each table also carries barcode, item id and a decimal Qty.
 * Each table keeps a field per column, filled by its constructor and rebound by InitVars after
 * deserialization or Clone. Its typed rows read and write their values through those fields.
 * Because each table overrides NewRowFromBuilder, rows it creates through NewRow, Fill or Load
 * come back as the matching typed row class.
 */
using System;
using System.Data;

namespace NPOS.Types.ItemMaster
{
    /// <summary>
    /// Stock of an item per stock point of this store (v_TotalStockPosition) and per store of the chain (V_STOCK_ONHAND).
    /// </summary>
    [Serializable]
    public partial class ItemStock : DataSet
    {
        /// <summary>
        /// These fields hold the same table objects the constructor adds to Tables, so the typed
        /// properties return them without a lookup by name.
        /// </summary>
        private v_TotalStockPositionDataTable _tablev_TotalStockPosition;
        private V_STOCK_ONHANDDataTable _tableV_STOCK_ONHAND;

        public ItemStock()
        {
            DataSetName = "ItemStock";
            _tablev_TotalStockPosition = new v_TotalStockPositionDataTable();
            Tables.Add(_tablev_TotalStockPosition);
            _tableV_STOCK_ONHAND = new V_STOCK_ONHANDDataTable();
            Tables.Add(_tableV_STOCK_ONHAND);
        }

        public v_TotalStockPositionDataTable v_TotalStockPosition { get { return _tablev_TotalStockPosition; } }

        public V_STOCK_ONHANDDataTable V_STOCK_ONHAND { get { return _tableV_STOCK_ONHAND; } }

        /// <summary>
        /// Returns a new ItemStock whose constructor rebuilds both tables, so the copy has the same
        /// two tables with their columns and no rows.
        /// </summary>
        public override DataSet Clone()
        {
            return new ItemStock();
        }

        /// <summary>The v_TotalStockPosition table.</summary>
        [Serializable]
        public partial class v_TotalStockPositionDataTable : TypedTableBase<v_TotalStockPositionRow>
        {
            /// <summary>
            /// The typed row accessors use these column fields. They must point at columns of this
            /// table instance, which the constructor and InitVars ensure.
            /// </summary>
            private DataColumn _columnBarcode;
            private DataColumn _columnItemId;
            private DataColumn _columnStockPointId;
            private DataColumn _columnStockPointName;
            private DataColumn _columnQty;

            public v_TotalStockPositionDataTable()
            {
                TableName = "v_TotalStockPosition";
                _columnBarcode = new DataColumn("Barcode", typeof(string));
                Columns.Add(_columnBarcode);
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                _columnStockPointId = new DataColumn("StockPointId", typeof(int));
                Columns.Add(_columnStockPointId);
                _columnStockPointName = new DataColumn("StockPointName", typeof(string));
                Columns.Add(_columnStockPointName);
                _columnQty = new DataColumn("Qty", typeof(decimal));
                Columns.Add(_columnQty);
            }

            /// <summary>
            /// Deserializing constructor: the base restores the columns from the stream, but the
            /// constructor that sets the fields does not run. InitVars must rebind them, or the row
            /// accessors would index with null columns.
            /// </summary>
            protected v_TotalStockPositionDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Rebinds each field to the column of that name in this table; a column missing by
            /// name leaves its field null.
            /// </summary>
            internal void InitVars()
            {
                _columnBarcode = Columns["Barcode"];
                _columnItemId = Columns["ItemId"];
                _columnStockPointId = Columns["StockPointId"];
                _columnStockPointName = Columns["StockPointName"];
                _columnQty = Columns["Qty"];
            }

            public DataColumn BarcodeColumn { get { return _columnBarcode; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn StockPointIdColumn { get { return _columnStockPointId; } }
            public DataColumn StockPointNameColumn { get { return _columnStockPointName; } }
            public DataColumn QtyColumn { get { return _columnQty; } }

            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast holds because NewRowFromBuilder builds this table's rows as
            /// v_TotalStockPositionRow; an index outside 0 to Count-1 throws.
            /// </summary>
            public v_TotalStockPositionRow this[int index] { get { return (v_TotalStockPositionRow)Rows[index]; } }

            /// <summary>
            /// Returns a detached row with this table's columns; it is not in the table until
            /// Addv_TotalStockPositionRow is called.
            /// </summary>
            public v_TotalStockPositionRow Newv_TotalStockPositionRow() { return (v_TotalStockPositionRow)NewRow(); }

            public void Addv_TotalStockPositionRow(v_TotalStockPositionRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove deletes and accepts in one step, so the row leaves the table without a
            /// Deleted state that a DataAdapter update would see.
            /// </summary>
            public void Removev_TotalStockPositionRow(v_TotalStockPositionRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone builds the copy through CreateInstance, then InitVars points the copy's
            /// fields at its own columns by name.
            /// </summary>
            public override DataTable Clone()
            {
                v_TotalStockPositionDataTable clone = (v_TotalStockPositionDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_TotalStockPositionDataTable(); }

            /// <summary>
            /// Rows this table creates, through NewRow, Fill, Load or ImportRow, are built here as
            /// the typed row class.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_TotalStockPositionRow(builder); }

            /// <summary>
            /// DataTable uses this when it creates row arrays, so arrays such as those from Select
            /// are typed as v_TotalStockPositionRow[].
            /// </summary>
            protected override Type GetRowType() { return typeof(v_TotalStockPositionRow); }
        }

        /// <summary>A row of the v_TotalStockPosition table.</summary>
        public partial class v_TotalStockPositionRow : DataRow
        {
            /// <summary>
            /// The owning typed table, whose column fields the properties below use instead of
            /// column names.
            /// </summary>
            private readonly v_TotalStockPositionDataTable _table;

            internal v_TotalStockPositionRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_TotalStockPositionDataTable)Table;
            }

            public string Barcode
            {
                // The cast throws InvalidCastException when the column holds DBNull, so call
                // IsBarcodeNull first; the same holds for each getter of this row.
                get { return (string)this[_table.BarcodeColumn]; }
                set { this[_table.BarcodeColumn] = value; }
            }

            public bool IsBarcodeNull() { return IsNull(_table.BarcodeColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value, so this stores a database null, after which the
            /// Barcode getter throws until a value is set.
            /// </summary>
            public void SetBarcodeNull() { this[_table.BarcodeColumn] = Convert.DBNull; }

            public string ItemId
            {
                get { return (string)this[_table.ItemIdColumn]; }
                set { this[_table.ItemIdColumn] = value; }
            }

            public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

            public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

            public int StockPointId
            {
                // Unboxes directly to int, so the column must hold an int; a null stock point id
                // makes this throw, so test IsStockPointIdNull first.
                get { return (int)this[_table.StockPointIdColumn]; }
                set { this[_table.StockPointIdColumn] = value; }
            }

            public bool IsStockPointIdNull() { return IsNull(_table.StockPointIdColumn); }

            public void SetStockPointIdNull() { this[_table.StockPointIdColumn] = Convert.DBNull; }

            public string StockPointName
            {
                get { return (string)this[_table.StockPointNameColumn]; }
                set { this[_table.StockPointNameColumn] = value; }
            }

            public bool IsStockPointNameNull() { return IsNull(_table.StockPointNameColumn); }

            public void SetStockPointNameNull() { this[_table.StockPointNameColumn] = Convert.DBNull; }

            public decimal Qty
            {
                // A row with no quantity throws here rather than reading as zero, so code summing
                // Qty across stock points should skip rows where IsQtyNull is true.
                get { return (decimal)this[_table.QtyColumn]; }
                set { this[_table.QtyColumn] = value; }
            }

            public bool IsQtyNull() { return IsNull(_table.QtyColumn); }

            public void SetQtyNull() { this[_table.QtyColumn] = Convert.DBNull; }
        }

        /// <summary>The V_STOCK_ONHAND table.</summary>
        [Serializable]
        public partial class V_STOCK_ONHANDDataTable : TypedTableBase<V_STOCK_ONHANDRow>
        {
            /// <summary>
            /// Same field pattern as the stock point table, over CUID, StoreName, Barcode, ItemId
            /// and Qty; rows are told apart by CUID and StoreName instead of a stock point.
            /// </summary>
            private DataColumn _columnCUID;
            private DataColumn _columnStoreName;
            private DataColumn _columnBarcode;
            private DataColumn _columnItemId;
            private DataColumn _columnQty;

            public V_STOCK_ONHANDDataTable()
            {
                TableName = "V_STOCK_ONHAND";
                _columnCUID = new DataColumn("CUID", typeof(string));
                Columns.Add(_columnCUID);
                _columnStoreName = new DataColumn("StoreName", typeof(string));
                Columns.Add(_columnStoreName);
                _columnBarcode = new DataColumn("Barcode", typeof(string));
                Columns.Add(_columnBarcode);
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                _columnQty = new DataColumn("Qty", typeof(decimal));
                Columns.Add(_columnQty);
            }

            /// <summary>
            /// As in the stock point table, the columns come from the stream and InitVars rebinds
            /// the fields to them.
            /// </summary>
            protected V_STOCK_ONHANDDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnCUID = Columns["CUID"];
                _columnStoreName = Columns["StoreName"];
                _columnBarcode = Columns["Barcode"];
                _columnItemId = Columns["ItemId"];
                _columnQty = Columns["Qty"];
            }

            public DataColumn CUIDColumn { get { return _columnCUID; } }
            public DataColumn StoreNameColumn { get { return _columnStoreName; } }
            public DataColumn BarcodeColumn { get { return _columnBarcode; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn QtyColumn { get { return _columnQty; } }

            public int Count { get { return Rows.Count; } }

            public V_STOCK_ONHANDRow this[int index] { get { return (V_STOCK_ONHANDRow)Rows[index]; } }

            public V_STOCK_ONHANDRow NewV_STOCK_ONHANDRow() { return (V_STOCK_ONHANDRow)NewRow(); }

            /// <summary>
            /// Only a row made by NewV_STOCK_ONHANDRow on this table can be added; a row belonging
            /// to another table makes Rows.Add throw.
            /// </summary>
            public void AddV_STOCK_ONHANDRow(V_STOCK_ONHANDRow row) { Rows.Add(row); }

            /// <summary>
            /// As with the other table, Rows.Remove leaves no Deleted row behind for a later
            /// DataAdapter update.
            /// </summary>
            public void RemoveV_STOCK_ONHANDRow(V_STOCK_ONHANDRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone creates the copy through CreateInstance; InitVars then binds its fields
            /// to the copy's own columns.
            /// </summary>
            public override DataTable Clone()
            {
                V_STOCK_ONHANDDataTable clone = (V_STOCK_ONHANDDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new V_STOCK_ONHANDDataTable(); }

            /// <summary>
            /// Makes the rows this table creates V_STOCK_ONHANDRow, which the indexer and the row's
            /// own table cast depend on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new V_STOCK_ONHANDRow(builder); }

            protected override Type GetRowType() { return typeof(V_STOCK_ONHANDRow); }
        }

        /// <summary>A row of the V_STOCK_ONHAND table.</summary>
        public partial class V_STOCK_ONHANDRow : DataRow
        {
            private readonly V_STOCK_ONHANDDataTable _table;

            internal V_STOCK_ONHANDRow(DataRowBuilder builder)
                : base(builder)
            {
                // The cast holds because the typed table's NewRowFromBuilder is the path that
                // builds this row.
                _table = (V_STOCK_ONHANDDataTable)Table;
            }

            public string CUID
            {
                // Throws InvalidCastException on DBNull, so check IsCUIDNull first, as with the
                // other getters of this row.
                get { return (string)this[_table.CUIDColumn]; }
                set { this[_table.CUIDColumn] = value; }
            }

            public bool IsCUIDNull() { return IsNull(_table.CUIDColumn); }

            public void SetCUIDNull() { this[_table.CUIDColumn] = Convert.DBNull; }

            public string StoreName
            {
                get { return (string)this[_table.StoreNameColumn]; }
                set { this[_table.StoreNameColumn] = value; }
            }

            public bool IsStoreNameNull() { return IsNull(_table.StoreNameColumn); }

            public void SetStoreNameNull() { this[_table.StoreNameColumn] = Convert.DBNull; }

            public string Barcode
            {
                get { return (string)this[_table.BarcodeColumn]; }
                set { this[_table.BarcodeColumn] = value; }
            }

            public bool IsBarcodeNull() { return IsNull(_table.BarcodeColumn); }

            public void SetBarcodeNull() { this[_table.BarcodeColumn] = Convert.DBNull; }

            public string ItemId
            {
                get { return (string)this[_table.ItemIdColumn]; }
                set { this[_table.ItemIdColumn] = value; }
            }

            public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

            public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

            public decimal Qty
            {
                // A store row with a null Qty throws here instead of reading as zero, so check
                // IsQtyNull before summing across stores.
                get { return (decimal)this[_table.QtyColumn]; }
                set { this[_table.QtyColumn] = value; }
            }

            public bool IsQtyNull() { return IsNull(_table.QtyColumn); }

            public void SetQtyNull() { this[_table.QtyColumn] = Convert.DBNull; }
        }
    }
}
