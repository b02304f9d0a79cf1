/*
 * Defines a typed DataSet holding four named tables. PacketItems carries a full typed schema of
 * item columns, with a property, a null test and a null setter for each column. AdviceItem,
 * AdvicePacket and AdviceValue get only their table names and typed row plumbing here. The set's
 * constructor creates one instance of each table and keeps typed references to them. Each table
 * binds its column fields in its constructor or in InitVars, and its overrides of CreateInstance,
 * NewRowFromBuilder and GetRowType make DataTable build the typed table and row classes. Rows
 * cache their typed parent table and read and write values through its column objects.
 */
using System;
using System.Data;

namespace NPOS.Types.Packet
{
    /// <summary>
    /// A packet document's items and the goods return advice it is made against.
    /// </summary>
    [Serializable]
    public partial class PacketCollection : DataSet
    {
        /// <summary>
        /// The public properties return these fields rather than looking tables up in Tables, so
        /// removing or replacing a table in Tables does not change what they return.
        /// </summary>
        private PacketItemsDataTable _tablePacketItems;
        private AdviceItemDataTable _tableAdviceItem;
        private AdvicePacketDataTable _tableAdvicePacket;
        private AdviceValueDataTable _tableAdviceValue;

        /// <summary>
        /// Builds the set with four tables in a fixed order: PacketItems, AdviceItem, AdvicePacket,
        /// AdviceValue, so Tables[0] is PacketItems. No relations between them are added here.
        /// </summary>
        public PacketCollection()
        {
            DataSetName = "PacketCollection";
            _tablePacketItems = new PacketItemsDataTable();
            Tables.Add(_tablePacketItems);
            _tableAdviceItem = new AdviceItemDataTable();
            Tables.Add(_tableAdviceItem);
            _tableAdvicePacket = new AdvicePacketDataTable();
            Tables.Add(_tableAdvicePacket);
            _tableAdviceValue = new AdviceValueDataTable();
            Tables.Add(_tableAdviceValue);
        }

        public PacketItemsDataTable PacketItems { get { return _tablePacketItems; } }

        public AdviceItemDataTable AdviceItem { get { return _tableAdviceItem; } }

        public AdvicePacketDataTable AdvicePacket { get { return _tableAdvicePacket; } }

        public AdviceValueDataTable AdviceValue { get { return _tableAdviceValue; } }

        /// <summary>
        /// Returns a set built by the constructor instead of calling the base DataSet.Clone. The
        /// result has the four tables with their constructor schema and no rows. Anything changed
        /// on this instance after construction, such as extra tables, columns, relations or a
        /// different DataSetName, is not carried over.
        /// </summary>
        public override DataSet Clone()
        {
            return new PacketCollection();
        }

        /// <summary>The PacketItems table.</summary>
        [Serializable]
        public partial class PacketItemsDataTable : TypedTableBase<PacketItemsRow>
        {
            /// <summary>
            /// Each field holds the DataColumn object for one column, so row accessors index by
            /// column object rather than by name. The fields are set by the constructor, or by
            /// InitVars after deserialization and cloning.
            /// </summary>
            private DataColumn _columnSerialNo;
            private DataColumn _columnPacketDocId;
            private DataColumn _columnPacketItemId;
            private DataColumn _columnItemId;
            private DataColumn _columnBarcode;
            private DataColumn _columnItemName;
            private DataColumn _columnQty;
            private DataColumn _columnDivision;
            private DataColumn _columnSection;
            private DataColumn _columnDepartment;
            private DataColumn _columnArticle;
            private DataColumn _columnCat1;
            private DataColumn _columnCat2;
            private DataColumn _columnCat3;
            private DataColumn _columnCat4;
            private DataColumn _columnCat5;
            private DataColumn _columnCat6;
            private DataColumn _columnIsInventoryItem;
            private DataColumn _columnSaleFactor;
            private DataColumn _columnGRTAdviceDocId;
            private DataColumn _columnGRTAdviceItemId;
            private DataColumn _columnGRTAdviceDocNo;

            /// <summary>
            /// Creates 22 columns in a fixed order, which is also the order of values in a row's
            /// ItemArray. No key, uniqueness or AllowDBNull constraint is set here, and each
            /// column's default stays DBNull, so a new row holds DBNull in every column until it is
            /// assigned.
            /// </summary>
            public PacketItemsDataTable()
            {
                TableName = "PacketItems";
                // Nothing in this table keeps SerialNo unique or sequential; any numbering is left
                // to the code that adds rows.
                _columnSerialNo = new DataColumn("SerialNo", typeof(int));
                Columns.Add(_columnSerialNo);
                _columnPacketDocId = new DataColumn("PacketDocId", typeof(int));
                Columns.Add(_columnPacketDocId);
                _columnPacketItemId = new DataColumn("PacketItemId", typeof(int));
                Columns.Add(_columnPacketItemId);
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                _columnBarcode = new DataColumn("Barcode", typeof(string));
                Columns.Add(_columnBarcode);
                _columnItemName = new DataColumn("ItemName", typeof(string));
                Columns.Add(_columnItemName);
                _columnQty = new DataColumn("Qty", typeof(decimal));
                Columns.Add(_columnQty);
                _columnDivision = new DataColumn("Division", typeof(string));
                Columns.Add(_columnDivision);
                _columnSection = new DataColumn("Section", typeof(string));
                Columns.Add(_columnSection);
                _columnDepartment = new DataColumn("Department", typeof(string));
                Columns.Add(_columnDepartment);
                _columnArticle = new DataColumn("Article", typeof(string));
                Columns.Add(_columnArticle);
                _columnCat1 = new DataColumn("Cat1", typeof(string));
                Columns.Add(_columnCat1);
                _columnCat2 = new DataColumn("Cat2", typeof(string));
                Columns.Add(_columnCat2);
                _columnCat3 = new DataColumn("Cat3", typeof(string));
                Columns.Add(_columnCat3);
                _columnCat4 = new DataColumn("Cat4", typeof(string));
                Columns.Add(_columnCat4);
                _columnCat5 = new DataColumn("Cat5", typeof(string));
                Columns.Add(_columnCat5);
                _columnCat6 = new DataColumn("Cat6", typeof(string));
                Columns.Add(_columnCat6);
                // IsInventoryItem is typed int, not bool, so its value is read and compared as an
                // integer.
                _columnIsInventoryItem = new DataColumn("IsInventoryItem", typeof(int));
                Columns.Add(_columnIsInventoryItem);
                _columnSaleFactor = new DataColumn("SaleFactor", typeof(decimal));
                Columns.Add(_columnSaleFactor);
                // All three GRT advice columns are strings, the ids included, so an id read from
                // here must be converted wherever an int id is expected.
                _columnGRTAdviceDocId = new DataColumn("GRTAdviceDocId", typeof(string));
                Columns.Add(_columnGRTAdviceDocId);
                _columnGRTAdviceItemId = new DataColumn("GRTAdviceItemId", typeof(string));
                Columns.Add(_columnGRTAdviceItemId);
                _columnGRTAdviceDocNo = new DataColumn("GRTAdviceDocNo", typeof(string));
                Columns.Add(_columnGRTAdviceDocNo);
            }

            /// <summary>
            /// Deserialization constructor. The base restores the columns from the serialized
            /// schema without running the public constructor, so InitVars must point the typed
            /// fields at the restored columns or every row accessor would see null fields.
            /// </summary>
            protected PacketItemsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Looks each column up by its exact name. DataColumnCollection's string indexer
            /// returns null for a name that is absent, so a renamed column leaves its field null
            /// and row accessors for that column then fail.
            /// </summary>
            internal void InitVars()
            {
                _columnSerialNo = Columns["SerialNo"];
                _columnPacketDocId = Columns["PacketDocId"];
                _columnPacketItemId = Columns["PacketItemId"];
                _columnItemId = Columns["ItemId"];
                _columnBarcode = Columns["Barcode"];
                _columnItemName = Columns["ItemName"];
                _columnQty = Columns["Qty"];
                _columnDivision = Columns["Division"];
                _columnSection = Columns["Section"];
                _columnDepartment = Columns["Department"];
                _columnArticle = Columns["Article"];
                _columnCat1 = Columns["Cat1"];
                _columnCat2 = Columns["Cat2"];
                _columnCat3 = Columns["Cat3"];
                _columnCat4 = Columns["Cat4"];
                _columnCat5 = Columns["Cat5"];
                _columnCat6 = Columns["Cat6"];
                _columnIsInventoryItem = Columns["IsInventoryItem"];
                _columnSaleFactor = Columns["SaleFactor"];
                _columnGRTAdviceDocId = Columns["GRTAdviceDocId"];
                _columnGRTAdviceItemId = Columns["GRTAdviceItemId"];
                _columnGRTAdviceDocNo = Columns["GRTAdviceDocNo"];
            }

            /// <summary>
            /// These return the bound column objects, which are the same objects the row accessors
            /// index by.
            /// </summary>
            public DataColumn SerialNoColumn { get { return _columnSerialNo; } }
            public DataColumn PacketDocIdColumn { get { return _columnPacketDocId; } }
            public DataColumn PacketItemIdColumn { get { return _columnPacketItemId; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn BarcodeColumn { get { return _columnBarcode; } }
            public DataColumn ItemNameColumn { get { return _columnItemName; } }
            public DataColumn QtyColumn { get { return _columnQty; } }
            public DataColumn DivisionColumn { get { return _columnDivision; } }
            public DataColumn SectionColumn { get { return _columnSection; } }
            public DataColumn DepartmentColumn { get { return _columnDepartment; } }
            public DataColumn ArticleColumn { get { return _columnArticle; } }
            public DataColumn Cat1Column { get { return _columnCat1; } }
            public DataColumn Cat2Column { get { return _columnCat2; } }
            public DataColumn Cat3Column { get { return _columnCat3; } }
            public DataColumn Cat4Column { get { return _columnCat4; } }
            public DataColumn Cat5Column { get { return _columnCat5; } }
            public DataColumn Cat6Column { get { return _columnCat6; } }
            public DataColumn IsInventoryItemColumn { get { return _columnIsInventoryItem; } }
            public DataColumn SaleFactorColumn { get { return _columnSaleFactor; } }
            public DataColumn GRTAdviceDocIdColumn { get { return _columnGRTAdviceDocId; } }
            public DataColumn GRTAdviceItemIdColumn { get { return _columnGRTAdviceItemId; } }
            public DataColumn GRTAdviceDocNoColumn { get { return _columnGRTAdviceDocNo; } }

            /// <summary>
            /// Rows.Count counts every row still in the collection, including rows marked Deleted
            /// before AcceptChanges, so it can exceed the number of live items.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Casts the row at a zero-based position, and an index outside 0 to Count-1 makes Rows
            /// throw. A row in the Deleted state is still returned, but reading its current values
            /// throws.
            /// </summary>
            public PacketItemsRow this[int index] { get { return (PacketItemsRow)Rows[index]; } }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder, so this cast holds. The row stays detached
            /// until AddPacketItemsRow adds it, and all its columns start as DBNull.
            /// </summary>
            public PacketItemsRow NewPacketItemsRow() { return (PacketItemsRow)NewRow(); }

            /// <summary>
            /// Rows.Add throws if the row already belongs to this table or another one. Once added,
            /// the row's state becomes Added for change tracking.
            /// </summary>
            public void AddPacketItemsRow(PacketItemsRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove takes the row out at once instead of marking it Deleted, so code that
            /// later reads the table's changes does not see the removal.
            /// </summary>
            public void RemovePacketItemsRow(PacketItemsRow row) { Rows.Remove(row); }

            /// <summary>
            /// The base Clone builds a new table through CreateInstance and copies the schema
            /// without rows. InitVars then binds the clone's typed fields to the columns the clone
            /// holds, so its accessors never refer to this table's columns.
            /// </summary>
            public override DataTable Clone()
            {
                PacketItemsDataTable clone = (PacketItemsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// DataTable calls this whenever it needs a fresh instance of the same type, as in
            /// Clone, so copies stay PacketItemsDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new PacketItemsDataTable(); }

            /// <summary>
            /// Makes every row this table creates a PacketItemsRow, which is what lets the casts in
            /// NewPacketItemsRow and the indexer succeed.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PacketItemsRow(builder); }

            /// <summary>
            /// Reports the typed row class to DataTable, which uses it when building arrays of
            /// rows, such as those returned by Select.
            /// </summary>
            protected override Type GetRowType() { return typeof(PacketItemsRow); }
        }

        /// <summary>A row of the PacketItems table.</summary>
        public partial class PacketItemsRow : DataRow
        {
            /// <summary>
            /// The typed parent is captured once. A DataRow never moves to another table, so this
            /// stays equal to Table for the row's whole life.
            /// </summary>
            private readonly PacketItemsDataTable _table;

            /// <summary>
            /// Reached through NewRowFromBuilder, so Table is a PacketItemsDataTable and this cast
            /// succeeds.
            /// </summary>
            internal PacketItemsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (PacketItemsDataTable)Table;
            }

            /// <summary>
            /// Each typed property casts the stored object, and on DBNull the cast throws
            /// InvalidCastException. On rows that may be unset, call IsSerialNoNull first.
            /// </summary>
            public int SerialNo
            {
                get { return (int)this[_table.SerialNoColumn]; }
                set { this[_table.SerialNoColumn] = value; }
            }

            public bool IsSerialNoNull() { return IsNull(_table.SerialNoColumn); }

            /// <summary>
            /// Each Set...Null method stores DBNull. For the int and decimal properties this is the
            /// only way these accessors offer to clear a value.
            /// </summary>
            public void SetSerialNoNull() { this[_table.SerialNoColumn] = Convert.DBNull; }

            /// <summary>
            /// No default is set for PacketDocId or PacketItemId, so a newly added row holds DBNull
            /// in both until they are assigned.
            /// </summary>
            public int PacketDocId
            {
                get { return (int)this[_table.PacketDocIdColumn]; }
                set { this[_table.PacketDocIdColumn] = value; }
            }

            public bool IsPacketDocIdNull() { return IsNull(_table.PacketDocIdColumn); }

            public void SetPacketDocIdNull() { this[_table.PacketDocIdColumn] = Convert.DBNull; }

            public int PacketItemId
            {
                get { return (int)this[_table.PacketItemIdColumn]; }
                set { this[_table.PacketItemIdColumn] = value; }
            }

            public bool IsPacketItemIdNull() { return IsNull(_table.PacketItemIdColumn); }

            public void SetPacketItemIdNull() { this[_table.PacketItemIdColumn] = Convert.DBNull; }

            /// <summary>
            /// ItemId is a string column, unlike the int ids above. Like every getter here, it
            /// throws on DBNull instead of returning null.
            /// </summary>
            public string ItemId
            {
                get { return (string)this[_table.ItemIdColumn]; }
                set { this[_table.ItemIdColumn] = value; }
            }

            public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

            public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Barcode has no index or uniqueness here, so finding a line by barcode means scanning
            /// the rows, and two rows can share one.
            /// </summary>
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

            /// <summary>
            /// Qty is decimal, so fractional quantities are kept exactly. The column accepts any
            /// decimal, including zero and negative values.
            /// </summary>
            public decimal Qty
            {
                get { return (decimal)this[_table.QtyColumn]; }
                set { this[_table.QtyColumn] = value; }
            }

            public bool IsQtyNull() { return IsNull(_table.QtyColumn); }

            public void SetQtyNull() { this[_table.QtyColumn] = Convert.DBNull; }

            /// <summary>
            /// Division through Cat6 are ten string columns with identical accessor sets, and each
            /// reads and writes only its own column.
            /// </summary>
            public string Division
            {
                get { return (string)this[_table.DivisionColumn]; }
                set { this[_table.DivisionColumn] = value; }
            }

            public bool IsDivisionNull() { return IsNull(_table.DivisionColumn); }

            public void SetDivisionNull() { this[_table.DivisionColumn] = Convert.DBNull; }

            public string Section
            {
                get { return (string)this[_table.SectionColumn]; }
                set { this[_table.SectionColumn] = value; }
            }

            public bool IsSectionNull() { return IsNull(_table.SectionColumn); }

            public void SetSectionNull() { this[_table.SectionColumn] = Convert.DBNull; }

            public string Department
            {
                get { return (string)this[_table.DepartmentColumn]; }
                set { this[_table.DepartmentColumn] = value; }
            }

            public bool IsDepartmentNull() { return IsNull(_table.DepartmentColumn); }

            public void SetDepartmentNull() { this[_table.DepartmentColumn] = Convert.DBNull; }

            public string Article
            {
                get { return (string)this[_table.ArticleColumn]; }
                set { this[_table.ArticleColumn] = value; }
            }

            public bool IsArticleNull() { return IsNull(_table.ArticleColumn); }

            public void SetArticleNull() { this[_table.ArticleColumn] = Convert.DBNull; }

            public string Cat1
            {
                get { return (string)this[_table.Cat1Column]; }
                set { this[_table.Cat1Column] = value; }
            }

            public bool IsCat1Null() { return IsNull(_table.Cat1Column); }

            public void SetCat1Null() { this[_table.Cat1Column] = Convert.DBNull; }

            public string Cat2
            {
                get { return (string)this[_table.Cat2Column]; }
                set { this[_table.Cat2Column] = value; }
            }

            public bool IsCat2Null() { return IsNull(_table.Cat2Column); }

            public void SetCat2Null() { this[_table.Cat2Column] = Convert.DBNull; }

            public string Cat3
            {
                get { return (string)this[_table.Cat3Column]; }
                set { this[_table.Cat3Column] = value; }
            }

            public bool IsCat3Null() { return IsNull(_table.Cat3Column); }

            public void SetCat3Null() { this[_table.Cat3Column] = Convert.DBNull; }

            public string Cat4
            {
                get { return (string)this[_table.Cat4Column]; }
                set { this[_table.Cat4Column] = value; }
            }

            public bool IsCat4Null() { return IsNull(_table.Cat4Column); }

            public void SetCat4Null() { this[_table.Cat4Column] = Convert.DBNull; }

            public string Cat5
            {
                get { return (string)this[_table.Cat5Column]; }
                set { this[_table.Cat5Column] = value; }
            }

            public bool IsCat5Null() { return IsNull(_table.Cat5Column); }

            public void SetCat5Null() { this[_table.Cat5Column] = Convert.DBNull; }

            public string Cat6
            {
                get { return (string)this[_table.Cat6Column]; }
                set { this[_table.Cat6Column] = value; }
            }

            public bool IsCat6Null() { return IsNull(_table.Cat6Column); }

            public void SetCat6Null() { this[_table.Cat6Column] = Convert.DBNull; }

            /// <summary>
            /// Returns the raw int. A caller testing it as a flag must check IsIsInventoryItemNull
            /// first, because reading an unset row throws.
            /// </summary>
            public int IsInventoryItem
            {
                get { return (int)this[_table.IsInventoryItemColumn]; }
                set { this[_table.IsInventoryItemColumn] = value; }
            }

            public bool IsIsInventoryItemNull() { return IsNull(_table.IsInventoryItemColumn); }

            public void SetIsInventoryItemNull() { this[_table.IsInventoryItemColumn] = Convert.DBNull; }

            /// <summary>
            /// No default applies to SaleFactor, so reading an unset factor throws rather than
            /// yielding 1 or 0.
            /// </summary>
            public decimal SaleFactor
            {
                get { return (decimal)this[_table.SaleFactorColumn]; }
                set { this[_table.SaleFactorColumn] = value; }
            }

            public bool IsSaleFactorNull() { return IsNull(_table.SaleFactorColumn); }

            public void SetSaleFactorNull() { this[_table.SaleFactorColumn] = Convert.DBNull; }

            /// <summary>
            /// The three advice values can be set or cleared independently. A row may therefore
            /// hold a doc id without an item id or doc number, so check each one with its own
            /// Is...Null method.
            /// </summary>
            public string GRTAdviceDocId
            {
                get { return (string)this[_table.GRTAdviceDocIdColumn]; }
                set { this[_table.GRTAdviceDocIdColumn] = value; }
            }

            public bool IsGRTAdviceDocIdNull() { return IsNull(_table.GRTAdviceDocIdColumn); }

            public void SetGRTAdviceDocIdNull() { this[_table.GRTAdviceDocIdColumn] = Convert.DBNull; }

            public string GRTAdviceItemId
            {
                get { return (string)this[_table.GRTAdviceItemIdColumn]; }
                set { this[_table.GRTAdviceItemIdColumn] = value; }
            }

            public bool IsGRTAdviceItemIdNull() { return IsNull(_table.GRTAdviceItemIdColumn); }

            public void SetGRTAdviceItemIdNull() { this[_table.GRTAdviceItemIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Stored as text next to the doc id; the table does not relate the two values.
            /// </summary>
            public string GRTAdviceDocNo
            {
                get { return (string)this[_table.GRTAdviceDocNoColumn]; }
                set { this[_table.GRTAdviceDocNoColumn] = value; }
            }

            public bool IsGRTAdviceDocNoNull() { return IsNull(_table.GRTAdviceDocNoColumn); }

            public void SetGRTAdviceDocNoNull() { this[_table.GRTAdviceDocNoColumn] = Convert.DBNull; }
        }

        /// <summary>The AdviceItem table.</summary>
        [Serializable]
        public partial class AdviceItemDataTable : TypedTableBase<AdviceItemRow>
        {

            /// <summary>
            /// Sets only the table name. Unlike PacketItemsDataTable, this constructor creates no
            /// columns and no typed column fields.
            /// </summary>
            public AdviceItemDataTable()
            {
                TableName = "AdviceItem";
            }

            /// <summary>
            /// The base restores whatever schema was serialized, and then InitVars runs, which here
            /// binds no fields.
            /// </summary>
            protected AdviceItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Rows marked Deleted but not yet accepted still count here, as in
            /// PacketItemsDataTable.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Out-of-range positions throw from Rows before the cast runs.
            /// </summary>
            public AdviceItemRow this[int index] { get { return (AdviceItemRow)Rows[index]; } }

            public AdviceItemRow NewAdviceItemRow() { return (AdviceItemRow)NewRow(); }

            public void AddAdviceItemRow(AdviceItemRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row outright rather than marking it Deleted.
            /// </summary>
            public void RemoveAdviceItemRow(AdviceItemRow row) { Rows.Remove(row); }

            /// <summary>
            /// Follows the PacketItemsDataTable pattern, and CreateInstance below keeps the clone
            /// an AdviceItemDataTable.
            /// </summary>
            public override DataTable Clone()
            {
                AdviceItemDataTable clone = (AdviceItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new AdviceItemDataTable(); }

            /// <summary>
            /// Produces AdviceItemRow, so the casts in the indexer and in NewAdviceItemRow succeed.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AdviceItemRow(builder); }

            protected override Type GetRowType() { return typeof(AdviceItemRow); }
        }

        /// <summary>A row of the AdviceItem table.</summary>
        public partial class AdviceItemRow : DataRow
        {
            /// <summary>
            /// Typed parent cached at construction. This class defines no accessors that read it.
            /// </summary>
            private readonly AdviceItemDataTable _table;

            internal AdviceItemRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (AdviceItemDataTable)Table;
            }
        }

        /// <summary>The AdvicePacket table.</summary>
        [Serializable]
        public partial class AdvicePacketDataTable : TypedTableBase<AdvicePacketRow>
        {

            public AdvicePacketDataTable()
            {
                // Names the table AdvicePacket, which is the name a lookup through Tables by
                // string uses.
                TableName = "AdvicePacket";
            }

            /// <summary>
            /// The deserialized schema comes from the base, and InitVars here has nothing to bind.
            /// </summary>
            protected AdvicePacketDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Equals Rows.Count, so rows awaiting AcceptChanges after deletion are included.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public AdvicePacketRow this[int index] { get { return (AdvicePacketRow)Rows[index]; } }

            public AdvicePacketRow NewAdvicePacketRow() { return (AdvicePacketRow)NewRow(); }

            /// <summary>
            /// Throws if the row is already attached to a table.
            /// </summary>
            public void AddAdvicePacketRow(AdvicePacketRow row) { Rows.Add(row); }

            /// <summary>
            /// The row leaves the collection without a Deleted state to record it.
            /// </summary>
            public void RemoveAdvicePacketRow(AdvicePacketRow row) { Rows.Remove(row); }

            /// <summary>
            /// Base Clone copies the schema only; InitVars is called on the clone to match the
            /// other tables.
            /// </summary>
            public override DataTable Clone()
            {
                AdvicePacketDataTable clone = (AdvicePacketDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new AdvicePacketDataTable(); }

            /// <summary>
            /// Makes NewRow return AdvicePacketRow, which the typed indexer and NewAdvicePacketRow
            /// depend on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AdvicePacketRow(builder); }

            protected override Type GetRowType() { return typeof(AdvicePacketRow); }
        }

        /// <summary>A row of the AdvicePacket table.</summary>
        public partial class AdvicePacketRow : DataRow
        {
            /// <summary>
            /// Set once from Table, which is always an AdvicePacketDataTable for rows made by
            /// NewRowFromBuilder.
            /// </summary>
            private readonly AdvicePacketDataTable _table;

            internal AdvicePacketRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (AdvicePacketDataTable)Table;
            }
        }

        /// <summary>The AdviceValue table.</summary>
        [Serializable]
        public partial class AdviceValueDataTable : TypedTableBase<AdviceValueRow>
        {

            public AdviceValueDataTable()
            {
                // Names the table AdviceValue, which is the fourth and last table the set's
                // constructor adds.
                TableName = "AdviceValue";
            }

            /// <summary>
            /// Deserialization path, where InitVars binds nothing, the same as in the other Advice
            /// tables.
            /// </summary>
            protected AdviceValueDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Count of rows in the collection, including those in the Deleted state.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public AdviceValueRow this[int index] { get { return (AdviceValueRow)Rows[index]; } }

            public AdviceValueRow NewAdviceValueRow() { return (AdviceValueRow)NewRow(); }

            /// <summary>
            /// Appending sets the row's state to Added; a row from another table is rejected.
            /// </summary>
            public void AddAdviceValueRow(AdviceValueRow row) { Rows.Add(row); }

            /// <summary>
            /// Removal here is permanent, with no Deleted state left for change tracking to report.
            /// </summary>
            public void RemoveAdviceValueRow(AdviceValueRow row) { Rows.Remove(row); }

            /// <summary>
            /// The clone comes from CreateInstance, so it is an AdviceValueDataTable and the cast
            /// holds.
            /// </summary>
            public override DataTable Clone()
            {
                AdviceValueDataTable clone = (AdviceValueDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new AdviceValueDataTable(); }

            /// <summary>
            /// Creates AdviceValueRow objects, so NewAdviceValueRow's cast cannot fail.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AdviceValueRow(builder); }

            protected override Type GetRowType() { return typeof(AdviceValueRow); }
        }

        /// <summary>A row of the AdviceValue table.</summary>
        public partial class AdviceValueRow : DataRow
        {
            /// <summary>
            /// Kept for typed access to the parent table, although no column accessors use it yet.
            /// </summary>
            private readonly AdviceValueDataTable _table;

            internal AdviceValueRow(DataRowBuilder builder)
                : base(builder)
            {
                // Table is an AdviceValueDataTable for any row built through NewRowFromBuilder, so
                // this cast succeeds.
                _table = (AdviceValueDataTable)Table;
            }
        }
    }
}
