/*
 * Holds a transfer order's items as a typed DataSet with a single TransferOrder table of thirteen
 * columns. The table caches each DataColumn in a field and hands it out through the Column
 * properties. Each TransferOrderRow keeps a typed reference to its table and reads and writes
 * cells through those cached columns, with an Is...Null and Set...Null pair for DBNull. The
 * constructor sets the cached fields directly, while the serialization constructor and Clone call
 * InitVars to look them up by name.
 */
using System;
using System.Data;

namespace NPOS.Types.TransferOrder
{
    /// <summary>
    /// A transfer order's items with their ordered, packed, transferred and cancelled quantities.
    /// </summary>
    [Serializable]
    public partial class TransferOrderCollection : DataSet
    {
        /// <summary>
        /// Set only by the constructor, which also adds it to Tables.
        /// </summary>
        private TransferOrderDataTable _tableTransferOrder;

        public TransferOrderCollection()
        {
            DataSetName = "TransferOrderCollection";
            _tableTransferOrder = new TransferOrderDataTable();
            Tables.Add(_tableTransferOrder);
        }

        public TransferOrderDataTable TransferOrder { get { return _tableTransferOrder; } }

        /// <summary>
        /// Returns a fresh instance whose constructor rebuilds the same table, so the schema
        /// matches but no rows are copied. Anything added to the set after construction, such as
        /// another table, is not carried over.
        /// </summary>
        public override DataSet Clone()
        {
            return new TransferOrderCollection();
        }

        /// <summary>The TransferOrder table.</summary>
        [Serializable]
        public partial class TransferOrderDataTable : TypedTableBase<TransferOrderRow>
        {
            /// <summary>
            /// Cached column references let the row properties index cells by DataColumn instead of
            /// looking up each name.
            /// </summary>
            private DataColumn _columnGRTAdviceItemId;
            private DataColumn _columnGRTAdviceDocId;
            private DataColumn _columnItemId;
            private DataColumn _columnBarcode;
            private DataColumn _columnItemName;
            private DataColumn _columnOrderQty;
            private DataColumn _columnPacketQty;
            private DataColumn _columnTransferredQty;
            private DataColumn _columnCancelledQty;
            private DataColumn _columnOrderPending;
            private DataColumn _columnPacketPending;
            private DataColumn _columnCancellationRemarks;
            private DataColumn _columnLRemarks;

            /// <summary>
            /// Defines the schema in a fixed order: identifiers, barcode, name and remarks as
            /// string, and the six quantity columns as decimal. No default or null setting is
            /// changed, so new rows start with DBNull in every cell.
            /// </summary>
            public TransferOrderDataTable()
            {
                TableName = "TransferOrder";
                // No primary key or unique constraint is set on the id columns, so duplicate item
                // ids are accepted.
                _columnGRTAdviceItemId = new DataColumn("GRTAdviceItemId", typeof(string));
                Columns.Add(_columnGRTAdviceItemId);
                _columnGRTAdviceDocId = new DataColumn("GRTAdviceDocId", typeof(string));
                Columns.Add(_columnGRTAdviceDocId);
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                _columnBarcode = new DataColumn("Barcode", typeof(string));
                Columns.Add(_columnBarcode);
                _columnItemName = new DataColumn("ItemName", typeof(string));
                Columns.Add(_columnItemName);
                _columnOrderQty = new DataColumn("OrderQty", typeof(decimal));
                Columns.Add(_columnOrderQty);
                _columnPacketQty = new DataColumn("PacketQty", typeof(decimal));
                Columns.Add(_columnPacketQty);
                _columnTransferredQty = new DataColumn("TransferredQty", typeof(decimal));
                Columns.Add(_columnTransferredQty);
                _columnCancelledQty = new DataColumn("CancelledQty", typeof(decimal));
                Columns.Add(_columnCancelledQty);
                // OrderPending and PacketPending are plain columns with no Expression. Nothing in
                // this table derives them from the other quantities; they hold whatever is written
                // into them.
                _columnOrderPending = new DataColumn("OrderPending", typeof(decimal));
                Columns.Add(_columnOrderPending);
                _columnPacketPending = new DataColumn("PacketPending", typeof(decimal));
                Columns.Add(_columnPacketPending);
                _columnCancellationRemarks = new DataColumn("CancellationRemarks", typeof(string));
                Columns.Add(_columnCancellationRemarks);
                _columnLRemarks = new DataColumn("LRemarks", typeof(string));
                Columns.Add(_columnLRemarks);
            }

            /// <summary>
            /// Deserialization rebuilds the columns in the base class and leaves the cached fields
            /// unset. InitVars binds them again; without it, every row property would fail on a
            /// null column.
            /// </summary>
            protected TransferOrderDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Looks up each column by name, so the names must match the constructor's. A name that
            /// is not found leaves null in the cached field.
            /// </summary>
            internal void InitVars()
            {
                _columnGRTAdviceItemId = Columns["GRTAdviceItemId"];
                _columnGRTAdviceDocId = Columns["GRTAdviceDocId"];
                _columnItemId = Columns["ItemId"];
                _columnBarcode = Columns["Barcode"];
                _columnItemName = Columns["ItemName"];
                _columnOrderQty = Columns["OrderQty"];
                _columnPacketQty = Columns["PacketQty"];
                _columnTransferredQty = Columns["TransferredQty"];
                _columnCancelledQty = Columns["CancelledQty"];
                _columnOrderPending = Columns["OrderPending"];
                _columnPacketPending = Columns["PacketPending"];
                _columnCancellationRemarks = Columns["CancellationRemarks"];
                _columnLRemarks = Columns["LRemarks"];
            }

            public DataColumn GRTAdviceItemIdColumn { get { return _columnGRTAdviceItemId; } }
            public DataColumn GRTAdviceDocIdColumn { get { return _columnGRTAdviceDocId; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn BarcodeColumn { get { return _columnBarcode; } }
            public DataColumn ItemNameColumn { get { return _columnItemName; } }
            public DataColumn OrderQtyColumn { get { return _columnOrderQty; } }
            public DataColumn PacketQtyColumn { get { return _columnPacketQty; } }
            public DataColumn TransferredQtyColumn { get { return _columnTransferredQty; } }
            public DataColumn CancelledQtyColumn { get { return _columnCancelledQty; } }
            public DataColumn OrderPendingColumn { get { return _columnOrderPending; } }
            public DataColumn PacketPendingColumn { get { return _columnPacketPending; } }
            public DataColumn CancellationRemarksColumn { get { return _columnCancellationRemarks; } }
            public DataColumn LRemarksColumn { get { return _columnLRemarks; } }

            /// <summary>
            /// Includes rows marked Deleted, since those stay in Rows until changes are accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast holds because NewRowFromBuilder makes every row of this table a
            /// TransferOrderRow.
            /// </summary>
            public TransferOrderRow this[int index] { get { return (TransferOrderRow)Rows[index]; } }

            /// <summary>
            /// The new row is detached: it has this table's columns but is not in Rows until
            /// AddTransferOrderRow is called.
            /// </summary>
            public TransferOrderRow NewTransferOrderRow() { return (TransferOrderRow)NewRow(); }

            public void AddTransferOrderRow(TransferOrderRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove drops the row from the collection instead of marking it Deleted, so no
            /// deletion is left for change tracking to pick up.
            /// </summary>
            public void RemoveTransferOrderRow(TransferOrderRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone copies the schema into an instance from CreateInstance. InitVars then
            /// rebinds the clone's cached fields by name to the columns it ends up holding.
            /// </summary>
            public override DataTable Clone()
            {
                TransferOrderDataTable clone = (TransferOrderDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets the base class create copies of the right type, for example during Clone.
            /// </summary>
            protected override DataTable CreateInstance() { return new TransferOrderDataTable(); }

            /// <summary>
            /// Every row the table creates goes through here, and the TransferOrderRow casts in
            /// this file depend on that.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TransferOrderRow(builder); }

            protected override Type GetRowType() { return typeof(TransferOrderRow); }
        }

        /// <summary>A row of the TransferOrder table.</summary>
        public partial class TransferOrderRow : DataRow
        {
            /// <summary>
            /// A typed copy of Table is taken once at construction, so each property reaches the
            /// cached columns without a cast.
            /// </summary>
            private readonly TransferOrderDataTable _table;

            internal TransferOrderRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (TransferOrderDataTable)Table;
            }

            public string GRTAdviceItemId
            {
                // Reading a DBNull cell makes the cast throw InvalidCastException, so call
                // IsGRTAdviceItemIdNull first when the value may be missing. The other properties
                // behave the same way.
                get { return (string)this[_table.GRTAdviceItemIdColumn]; }
                set { this[_table.GRTAdviceItemIdColumn] = value; }
            }

            public bool IsGRTAdviceItemIdNull() { return IsNull(_table.GRTAdviceItemIdColumn); }

            /// <summary>
            /// Writes Convert.DBNull, which is the value IsGRTAdviceItemIdNull tests for.
            /// </summary>
            public void SetGRTAdviceItemIdNull() { this[_table.GRTAdviceItemIdColumn] = Convert.DBNull; }

            public string GRTAdviceDocId
            {
                get { return (string)this[_table.GRTAdviceDocIdColumn]; }
                set { this[_table.GRTAdviceDocIdColumn] = value; }
            }

            public bool IsGRTAdviceDocIdNull() { return IsNull(_table.GRTAdviceDocIdColumn); }

            public void SetGRTAdviceDocIdNull() { this[_table.GRTAdviceDocIdColumn] = Convert.DBNull; }

            public string ItemId
            {
                get { return (string)this[_table.ItemIdColumn]; }
                set { this[_table.ItemIdColumn] = value; }
            }

            public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

            public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

            public string Barcode
            {
                get { return (string)this[_table.BarcodeColumn]; }
                set { this[_table.BarcodeColumn] = value; }
            }

            public bool IsBarcodeNull() { return IsNull(_table.BarcodeColumn); }

            public void SetBarcodeNull() { this[_table.BarcodeColumn] = Convert.DBNull; }

            public string ItemName
            {
                get { return (string)this[_table.ItemNameColumn]; }
                set { this[_table.ItemNameColumn] = value; }
            }

            public bool IsItemNameNull() { return IsNull(_table.ItemNameColumn); }

            public void SetItemNameNull() { this[_table.ItemNameColumn] = Convert.DBNull; }

            public decimal OrderQty
            {
                // Unboxes straight to decimal, so a DBNull quantity throws. New rows hold DBNull
                // until a value is set; for example, a row added with only OrderQty = 5 fails when
                // PacketQty is read.
                get { return (decimal)this[_table.OrderQtyColumn]; }
                set { this[_table.OrderQtyColumn] = value; }
            }

            public bool IsOrderQtyNull() { return IsNull(_table.OrderQtyColumn); }

            public void SetOrderQtyNull() { this[_table.OrderQtyColumn] = Convert.DBNull; }

            public decimal PacketQty
            {
                get { return (decimal)this[_table.PacketQtyColumn]; }
                set { this[_table.PacketQtyColumn] = value; }
            }

            public bool IsPacketQtyNull() { return IsNull(_table.PacketQtyColumn); }

            public void SetPacketQtyNull() { this[_table.PacketQtyColumn] = Convert.DBNull; }

            public decimal TransferredQty
            {
                get { return (decimal)this[_table.TransferredQtyColumn]; }
                set { this[_table.TransferredQtyColumn] = value; }
            }

            public bool IsTransferredQtyNull() { return IsNull(_table.TransferredQtyColumn); }

            public void SetTransferredQtyNull() { this[_table.TransferredQtyColumn] = Convert.DBNull; }

            public decimal CancelledQty
            {
                get { return (decimal)this[_table.CancelledQtyColumn]; }
                set { this[_table.CancelledQtyColumn] = value; }
            }

            public bool IsCancelledQtyNull() { return IsNull(_table.CancelledQtyColumn); }

            public void SetCancelledQtyNull() { this[_table.CancelledQtyColumn] = Convert.DBNull; }

            public decimal OrderPending
            {
                get { return (decimal)this[_table.OrderPendingColumn]; }
                set { this[_table.OrderPendingColumn] = value; }
            }

            /// <summary>
            /// IsOrderPendingNull and its siblings are the way to check for a missing quantity
            /// without an exception.
            /// </summary>
            public bool IsOrderPendingNull() { return IsNull(_table.OrderPendingColumn); }

            public void SetOrderPendingNull() { this[_table.OrderPendingColumn] = Convert.DBNull; }

            public decimal PacketPending
            {
                get { return (decimal)this[_table.PacketPendingColumn]; }
                set { this[_table.PacketPendingColumn] = value; }
            }

            public bool IsPacketPendingNull() { return IsNull(_table.PacketPendingColumn); }

            public void SetPacketPendingNull() { this[_table.PacketPendingColumn] = Convert.DBNull; }

            public string CancellationRemarks
            {
                // Both remark columns start as DBNull, so read them only after
                // IsCancellationRemarksNull or IsLRemarksNull returns false.
                get { return (string)this[_table.CancellationRemarksColumn]; }
                set { this[_table.CancellationRemarksColumn] = value; }
            }

            public bool IsCancellationRemarksNull() { return IsNull(_table.CancellationRemarksColumn); }

            public void SetCancellationRemarksNull() { this[_table.CancellationRemarksColumn] = Convert.DBNull; }

            public string LRemarks
            {
                get { return (string)this[_table.LRemarksColumn]; }
                set { this[_table.LRemarksColumn] = value; }
            }

            public bool IsLRemarksNull() { return IsNull(_table.LRemarksColumn); }

            public void SetLRemarksNull() { this[_table.LRemarksColumn] = Convert.DBNull; }
        }
    }
}
