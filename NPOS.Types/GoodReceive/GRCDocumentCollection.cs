/*
 * Defines GRCDocumentCollection, a typed DataSet holding five in-memory tables: GRCItems,
 * GRCPackets, GRCAdvicePackets, GRCCharge and GRCChargeItem. Each table class creates its columns
 * in its constructor, keeps one field per column, and rebinds those fields by name through
 * InitVars after deserialization or cloning. Each row class reads and writes those columns through
 * typed properties, paired with IsXNull and SetXNull methods. Callers create a row with the
 * table's New method, fill it, then add it. Getters throw on DBNull, so nullable columns are
 * checked first. Same-named columns share a type across the tables, and the constructors declare
 * no keys or relations.
 */
using System;
using System.Data;

namespace NPOS.Types.GoodReceive
{
    /// <summary>
    /// A goods receive document: items, packets, advice packets, charges and item charges.
    /// </summary>
    [Serializable]
    public partial class GRCDocumentCollection : DataSet
    {
        /// <summary>
        /// Each field holds the table instance the constructor adds to Tables, so the typed
        /// property and Tables["GRCItems"] reach the same object.
        /// </summary>
        private GRCItemsDataTable _tableGRCItems;
        private GRCPacketsDataTable _tableGRCPackets;
        /// <summary>
        /// GRCAdvicePackets is its own table even though it repeats the GRCPackets columns, so a
        /// row lives in one of them and is not shared.
        /// </summary>
        private GRCAdvicePacketsDataTable _tableGRCAdvicePackets;
        private GRCChargeDataTable _tableGRCCharge;
        /// <summary>
        /// Holds the per-item charge table, which differs from GRCCharge only by its extra
        /// GRCItemId column.
        /// </summary>
        private GRCChargeItemDataTable _tableGRCChargeItem;

        /// <summary>
        /// Builds the whole schema at construction: it names the DataSet and adds the five tables
        /// in a fixed order, so Tables[0] is GRCItems and Tables[4] is GRCChargeItem. DataSetName
        /// is also the root element name that DataSet XML output uses.
        /// </summary>
        public GRCDocumentCollection()
        {
            DataSetName = "GRCDocumentCollection";
            _tableGRCItems = new GRCItemsDataTable();
            // Adding a table to Tables sets its DataSet property to this collection. A DataTable
            // can belong to one DataSet at a time, so adding these instances to another set
            // throws.
            Tables.Add(_tableGRCItems);
            _tableGRCPackets = new GRCPacketsDataTable();
            Tables.Add(_tableGRCPackets);
            _tableGRCAdvicePackets = new GRCAdvicePacketsDataTable();
            Tables.Add(_tableGRCAdvicePackets);
            _tableGRCCharge = new GRCChargeDataTable();
            Tables.Add(_tableGRCCharge);
            _tableGRCChargeItem = new GRCChargeItemDataTable();
            Tables.Add(_tableGRCChargeItem);
        }

        /// <summary>
        /// Returns the field rather than looking up Tables by name, so no cast or string lookup
        /// happens on each access.
        /// </summary>
        public GRCItemsDataTable GRCItems { get { return _tableGRCItems; } }

        public GRCPacketsDataTable GRCPackets { get { return _tableGRCPackets; } }

        /// <summary>
        /// Same-named columns here and in GRCPackets have the same types, so values can be copied
        /// between the two tables by column name.
        /// </summary>
        public GRCAdvicePacketsDataTable GRCAdvicePackets { get { return _tableGRCAdvicePackets; } }

        /// <summary>
        /// Document-level charges. GRCChargeItem has the same columns plus GRCItemId, which links a
        /// charge row to an item row by value.
        /// </summary>
        public GRCChargeDataTable GRCCharge { get { return _tableGRCCharge; } }

        public GRCChargeItemDataTable GRCChargeItem { get { return _tableGRCChargeItem; } }

        /// <summary>
        /// Returns a fresh collection built by the constructor instead of calling base.Clone. The
        /// copy therefore has the five tables and their constructor-defined columns with no rows.
        /// Schema added to this instance after construction, such as extra columns or constraints,
        /// is not carried into the copy.
        /// </summary>
        public override DataSet Clone()
        {
            return new GRCDocumentCollection();
        }

        /// <summary>The GRCItems table.</summary>
        [Serializable]
        public partial class GRCItemsDataTable : TypedTableBase<GRCItem>
        {
            /// <summary>
            /// One field per column, set in the constructor and rebound by InitVars. Every GRCItem
            /// property indexes through these DataColumn objects, so a field left pointing at
            /// another table's column would read the wrong data or throw.
            /// </summary>
            private DataColumn _columnGRCItemId;
            private DataColumn _columnBarCode;
            private DataColumn _columnDamageAmt;
            private DataColumn _columnDamageQty;
            /// <summary>
            /// The advice-side ids (GRCAdvicePacketId, GRCAdviceItemId, GRCAdviceDocId) are
            /// strings, while GRCItemId and GRCDocId are ints. Matching one kind against the other
            /// needs a conversion.
            /// </summary>
            private DataColumn _columnGRCAdvicePacketId;
            private DataColumn _columnGRCAdviceItemId;
            private DataColumn _columnItemId;
            private DataColumn _columnItemName;
            private DataColumn _columnLRemarks;
            private DataColumn _columnPacketNo;
            private DataColumn _columnRate;
            private DataColumn _columnReceiveAmt;
            /// <summary>
            /// ReceiveQty, SendQty and the damage and short-excess quantities are decimal, not int,
            /// so fractional quantities such as 2.5 are kept.
            /// </summary>
            private DataColumn _columnReceiveQty;
            private DataColumn _columnSendQty;
            private DataColumn _columnShortExcessAmt;
            private DataColumn _columnShortExcessQty;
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
            /// <summary>
            /// Held as int rather than bool, so row code reads and writes numbers.
            /// </summary>
            private DataColumn _columnIsInventoryItem;
            private DataColumn _columnSaleFactor;
            private DataColumn _columnGRCDocId;
            private DataColumn _columnGRCAdviceDocId;
            private DataColumn _columnGRCAdviceDocNo;
            private DataColumn _columnPacketDocNo;
            private DataColumn _columnStatus;
            /// <summary>
            /// StatusDisplay is its own column next to Status, and nothing in this table keeps the
            /// two in step.
            /// </summary>
            private DataColumn _columnStatusDisplay;

            /// <summary>
            /// Creates the 34 columns in a fixed order, so ordinal access such as row[0] means
            /// GRCItemId. No column gets a default value, key or AllowDBNull change, so every
            /// column accepts DBNull and a new row starts with DBNull everywhere.
            /// </summary>
            public GRCItemsDataTable()
            {
                // The table name is what Tables["GRCItems"] looks up and what DataSet XML output
                // uses for this table's elements.
                TableName = "GRCItems";
                _columnGRCItemId = new DataColumn("GRCItemId", typeof(int));
                Columns.Add(_columnGRCItemId);
                _columnBarCode = new DataColumn("BarCode", typeof(string));
                Columns.Add(_columnBarCode);
                _columnDamageAmt = new DataColumn("DamageAmt", typeof(decimal));
                Columns.Add(_columnDamageAmt);
                _columnDamageQty = new DataColumn("DamageQty", typeof(decimal));
                Columns.Add(_columnDamageQty);
                _columnGRCAdvicePacketId = new DataColumn("GRCAdvicePacketId", typeof(string));
                Columns.Add(_columnGRCAdvicePacketId);
                _columnGRCAdviceItemId = new DataColumn("GRCAdviceItemId", typeof(string));
                Columns.Add(_columnGRCAdviceItemId);
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                _columnItemName = new DataColumn("ItemName", typeof(string));
                Columns.Add(_columnItemName);
                _columnLRemarks = new DataColumn("LRemarks", typeof(string));
                Columns.Add(_columnLRemarks);
                _columnPacketNo = new DataColumn("PacketNo", typeof(string));
                Columns.Add(_columnPacketNo);
                _columnRate = new DataColumn("Rate", typeof(decimal));
                Columns.Add(_columnRate);
                _columnReceiveAmt = new DataColumn("ReceiveAmt", typeof(decimal));
                Columns.Add(_columnReceiveAmt);
                _columnReceiveQty = new DataColumn("ReceiveQty", typeof(decimal));
                Columns.Add(_columnReceiveQty);
                _columnSendQty = new DataColumn("SendQty", typeof(decimal));
                Columns.Add(_columnSendQty);
                _columnShortExcessAmt = new DataColumn("ShortExcessAmt", typeof(decimal));
                Columns.Add(_columnShortExcessAmt);
                _columnShortExcessQty = new DataColumn("ShortExcessQty", typeof(decimal));
                Columns.Add(_columnShortExcessQty);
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
                _columnIsInventoryItem = new DataColumn("IsInventoryItem", typeof(int));
                Columns.Add(_columnIsInventoryItem);
                _columnSaleFactor = new DataColumn("SaleFactor", typeof(decimal));
                Columns.Add(_columnSaleFactor);
                _columnGRCDocId = new DataColumn("GRCDocId", typeof(int));
                Columns.Add(_columnGRCDocId);
                _columnGRCAdviceDocId = new DataColumn("GRCAdviceDocId", typeof(string));
                Columns.Add(_columnGRCAdviceDocId);
                _columnGRCAdviceDocNo = new DataColumn("GRCAdviceDocNo", typeof(string));
                Columns.Add(_columnGRCAdviceDocNo);
                _columnPacketDocNo = new DataColumn("PacketDocNo", typeof(string));
                Columns.Add(_columnPacketDocNo);
                _columnStatus = new DataColumn("Status", typeof(string));
                Columns.Add(_columnStatus);
                _columnStatusDisplay = new DataColumn("StatusDisplay", typeof(string));
                Columns.Add(_columnStatusDisplay);
            }

            /// <summary>
            /// Used when the table is rebuilt from serialized data. The base constructor restores
            /// the columns from info, but the public constructor does not run on this path, so the
            /// fields stay null until InitVars binds them by name.
            /// </summary>
            protected GRCItemsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Binds each field to the column of the same name. If a name is missing, the Columns
            /// indexer returns null, and the matching row property then throws when used. Required
            /// after deserialization and Clone, where the columns are not the ones the public
            /// constructor created.
            /// </summary>
            internal void InitVars()
            {
                _columnGRCItemId = Columns["GRCItemId"];
                _columnBarCode = Columns["BarCode"];
                _columnDamageAmt = Columns["DamageAmt"];
                _columnDamageQty = Columns["DamageQty"];
                _columnGRCAdvicePacketId = Columns["GRCAdvicePacketId"];
                _columnGRCAdviceItemId = Columns["GRCAdviceItemId"];
                _columnItemId = Columns["ItemId"];
                _columnItemName = Columns["ItemName"];
                _columnLRemarks = Columns["LRemarks"];
                _columnPacketNo = Columns["PacketNo"];
                _columnRate = Columns["Rate"];
                _columnReceiveAmt = Columns["ReceiveAmt"];
                _columnReceiveQty = Columns["ReceiveQty"];
                _columnSendQty = Columns["SendQty"];
                _columnShortExcessAmt = Columns["ShortExcessAmt"];
                _columnShortExcessQty = Columns["ShortExcessQty"];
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
                _columnGRCDocId = Columns["GRCDocId"];
                _columnGRCAdviceDocId = Columns["GRCAdviceDocId"];
                _columnGRCAdviceDocNo = Columns["GRCAdviceDocNo"];
                _columnPacketDocNo = Columns["PacketDocNo"];
                _columnStatus = Columns["Status"];
                _columnStatusDisplay = Columns["StatusDisplay"];
            }

            /// <summary>
            /// These accessors expose the exact DataColumn objects, so callers can build sorts,
            /// filters or bindings without repeating name strings.
            /// </summary>
            public DataColumn GRCItemIdColumn { get { return _columnGRCItemId; } }
            public DataColumn BarCodeColumn { get { return _columnBarCode; } }
            public DataColumn DamageAmtColumn { get { return _columnDamageAmt; } }
            public DataColumn DamageQtyColumn { get { return _columnDamageQty; } }
            public DataColumn GRCAdvicePacketIdColumn { get { return _columnGRCAdvicePacketId; } }
            public DataColumn GRCAdviceItemIdColumn { get { return _columnGRCAdviceItemId; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn ItemNameColumn { get { return _columnItemName; } }
            public DataColumn LRemarksColumn { get { return _columnLRemarks; } }
            public DataColumn PacketNoColumn { get { return _columnPacketNo; } }
            public DataColumn RateColumn { get { return _columnRate; } }
            public DataColumn ReceiveAmtColumn { get { return _columnReceiveAmt; } }
            public DataColumn ReceiveQtyColumn { get { return _columnReceiveQty; } }
            public DataColumn SendQtyColumn { get { return _columnSendQty; } }
            public DataColumn ShortExcessAmtColumn { get { return _columnShortExcessAmt; } }
            public DataColumn ShortExcessQtyColumn { get { return _columnShortExcessQty; } }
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
            public DataColumn GRCDocIdColumn { get { return _columnGRCDocId; } }
            public DataColumn GRCAdviceDocIdColumn { get { return _columnGRCAdviceDocId; } }
            public DataColumn GRCAdviceDocNoColumn { get { return _columnGRCAdviceDocNo; } }
            public DataColumn PacketDocNoColumn { get { return _columnPacketDocNo; } }
            public DataColumn StatusColumn { get { return _columnStatus; } }
            public DataColumn StatusDisplayColumn { get { return _columnStatusDisplay; } }

            /// <summary>
            /// Counts Rows, which keeps rows marked Deleted until AcceptChanges runs. For example,
            /// add three rows, accept them and call Delete on one: Count still returns 3.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Casts the row at that position. An index outside 0 to Count-1 throws, and a row
            /// marked Deleted is returned as is, so reading its fields throws.
            /// </summary>
            public GRCItem this[int index] { get { return (GRCItem)Rows[index]; } }

            /// <summary>
            /// Returns a detached row made through NewRowFromBuilder, with every column DBNull. It
            /// is not in Rows, and not counted, until AddGRCItem is called.
            /// </summary>
            public GRCItem NewGRCItem() { return (GRCItem)NewRow(); }

            /// <summary>
            /// Rows.Add throws if the row already belongs to a table. Once added, the row's state
            /// is Added until changes are accepted.
            /// </summary>
            public void AddGRCItem(GRCItem row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove takes the row out at once instead of marking it Deleted, so no deleted
            /// row remains in Rows for change tracking.
            /// </summary>
            public void RemoveGRCItem(GRCItem row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone builds the copy through CreateInstance and gives it the source's columns.
            /// InitVars then rebinds the clone's fields to the clone's own columns, without which
            /// the typed properties of rows in the clone would use the wrong column objects.
            /// </summary>
            public override DataTable Clone()
            {
                GRCItemsDataTable clone = (GRCItemsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets base cloning produce a GRCItemsDataTable rather than a plain DataTable, which
            /// the cast in Clone depends on.
            /// </summary>
            protected override DataTable CreateInstance() { return new GRCItemsDataTable(); }

            /// <summary>
            /// Every row this table creates goes through here, so NewRow yields GRCItem and the
            /// casts in NewGRCItem and the indexer succeed.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GRCItem(builder); }

            /// <summary>
            /// Reports GRCItem as the row class to the base table, matching NewRowFromBuilder, for
            /// the places where the base builds arrays of rows.
            /// </summary>
            protected override Type GetRowType() { return typeof(GRCItem); }
        }

        /// <summary>A row of the GRCItems table.</summary>
        public partial class GRCItem : DataRow
        {
            /// <summary>
            /// The owning table, cached in its typed form at construction, so each property reaches
            /// its column field without a cast. DataRow keeps its Table after removal, so this
            /// stays valid for detached rows.
            /// </summary>
            private readonly GRCItemsDataTable _table;

            /// <summary>
            /// Reached through the table's NewRowFromBuilder. Table is then the GRCItemsDataTable
            /// that built the row, so the cast holds.
            /// </summary>
            internal GRCItem(DataRowBuilder builder)
                : base(builder)
            {
                _table = (GRCItemsDataTable)Table;
            }

            /// <summary>
            /// The getter unboxes to int, so it throws InvalidCastException while the column holds
            /// DBNull, as it does in every new row. Call IsGRCItemIdNull first.
            /// </summary>
            public int GRCItemId
            {
                get { return (int)this[_table.GRCItemIdColumn]; }
                set { this[_table.GRCItemIdColumn] = value; }
            }

            /// <summary>
            /// True for a fresh row and after SetGRCItemIdNull. False once any int has been stored,
            /// including 0.
            /// </summary>
            public bool IsGRCItemIdNull() { return IsNull(_table.GRCItemIdColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value. Storing it is the only way to clear this column,
            /// because the int property cannot take null.
            /// </summary>
            public void SetGRCItemIdNull() { this[_table.GRCItemIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Casting DBNull to string also throws InvalidCastException, so a missing bar code is
            /// detected with IsBarCodeNull, not by comparing the property to null.
            /// </summary>
            public string BarCode
            {
                get { return (string)this[_table.BarCodeColumn]; }
                set { this[_table.BarCodeColumn] = value; }
            }

            public bool IsBarCodeNull() { return IsNull(_table.BarCodeColumn); }

            public void SetBarCodeNull() { this[_table.BarCodeColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal keeps the scale it was given, so 12.50m written here reads back as 12.50m.
            /// </summary>
            public decimal DamageAmt
            {
                get { return (decimal)this[_table.DamageAmtColumn]; }
                set { this[_table.DamageAmtColumn] = value; }
            }

            public bool IsDamageAmtNull() { return IsNull(_table.DamageAmtColumn); }

            public void SetDamageAmtNull() { this[_table.DamageAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// The setter stores the value as given. Nothing in the row relates it to DamageAmt or
            /// Rate.
            /// </summary>
            public decimal DamageQty
            {
                get { return (decimal)this[_table.DamageQtyColumn]; }
                set { this[_table.DamageQtyColumn] = value; }
            }

            public bool IsDamageQtyNull() { return IsNull(_table.DamageQtyColumn); }

            public void SetDamageQtyNull() { this[_table.DamageQtyColumn] = Convert.DBNull; }

            /// <summary>
            /// A string id, unlike the int GRCItemId. FindByGRCAdvicePacketId on GRCPackets matches
            /// the same column by exact string equality.
            /// </summary>
            public string GRCAdvicePacketId
            {
                get { return (string)this[_table.GRCAdvicePacketIdColumn]; }
                set { this[_table.GRCAdvicePacketIdColumn] = value; }
            }

            public bool IsGRCAdvicePacketIdNull() { return IsNull(_table.GRCAdvicePacketIdColumn); }

            public void SetGRCAdvicePacketIdNull() { this[_table.GRCAdvicePacketIdColumn] = Convert.DBNull; }

            public string GRCAdviceItemId
            {
                get { return (string)this[_table.GRCAdviceItemIdColumn]; }
                set { this[_table.GRCAdviceItemIdColumn] = value; }
            }

            public bool IsGRCAdviceItemIdNull() { return IsNull(_table.GRCAdviceItemIdColumn); }

            public void SetGRCAdviceItemIdNull() { this[_table.GRCAdviceItemIdColumn] = Convert.DBNull; }

            /// <summary>
            /// ItemId is a string column, so codes with leading zeros such as "007" keep them.
            /// </summary>
            public string ItemId
            {
                get { return (string)this[_table.ItemIdColumn]; }
                set { this[_table.ItemIdColumn] = value; }
            }

            public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

            public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

            public string ItemName
            {
                get { return (string)this[_table.ItemNameColumn]; }
                set { this[_table.ItemNameColumn] = value; }
            }

            public bool IsItemNameNull() { return IsNull(_table.ItemNameColumn); }

            public void SetItemNameNull() { this[_table.ItemNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Free text. The row applies no length limit, since the column has no MaxLength set.
            /// </summary>
            public string LRemarks
            {
                get { return (string)this[_table.LRemarksColumn]; }
                set { this[_table.LRemarksColumn] = value; }
            }

            public bool IsLRemarksNull() { return IsNull(_table.LRemarksColumn); }

            public void SetLRemarksNull() { this[_table.LRemarksColumn] = Convert.DBNull; }

            /// <summary>
            /// PacketNo and PacketDocNo are separate string columns, and neither is derived from
            /// the other.
            /// </summary>
            public string PacketNo
            {
                get { return (string)this[_table.PacketNoColumn]; }
                set { this[_table.PacketNoColumn] = value; }
            }

            public bool IsPacketNoNull() { return IsNull(_table.PacketNoColumn); }

            public void SetPacketNoNull() { this[_table.PacketNoColumn] = Convert.DBNull; }

            /// <summary>
            /// The setter stores Rate as given. The row does not multiply it by any quantity.
            /// </summary>
            public decimal Rate
            {
                get { return (decimal)this[_table.RateColumn]; }
                set { this[_table.RateColumn] = value; }
            }

            public bool IsRateNull() { return IsNull(_table.RateColumn); }

            public void SetRateNull() { this[_table.RateColumn] = Convert.DBNull; }

            /// <summary>
            /// The setter stores ReceiveAmt as given and does not recompute it from ReceiveQty and
            /// Rate. A caller that changes one of these must set the others itself.
            /// </summary>
            public decimal ReceiveAmt
            {
                get { return (decimal)this[_table.ReceiveAmtColumn]; }
                set { this[_table.ReceiveAmtColumn] = value; }
            }

            public bool IsReceiveAmtNull() { return IsNull(_table.ReceiveAmtColumn); }

            public void SetReceiveAmtNull() { this[_table.ReceiveAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal, so a received quantity such as 3.75 is held exactly.
            /// </summary>
            public decimal ReceiveQty
            {
                get { return (decimal)this[_table.ReceiveQtyColumn]; }
                set { this[_table.ReceiveQtyColumn] = value; }
            }

            public bool IsReceiveQtyNull() { return IsNull(_table.ReceiveQtyColumn); }

            public void SetReceiveQtyNull() { this[_table.ReceiveQtyColumn] = Convert.DBNull; }

            /// <summary>
            /// Present in all three item-bearing tables with the same name and decimal type, so a
            /// value can be copied straight across.
            /// </summary>
            public decimal SendQty
            {
                get { return (decimal)this[_table.SendQtyColumn]; }
                set { this[_table.SendQtyColumn] = value; }
            }

            public bool IsSendQtyNull() { return IsNull(_table.SendQtyColumn); }

            public void SetSendQtyNull() { this[_table.SendQtyColumn] = Convert.DBNull; }

            /// <summary>
            /// The decimal column accepts any sign, and the row checks no range, so the stored
            /// value is whatever the caller wrote.
            /// </summary>
            public decimal ShortExcessAmt
            {
                get { return (decimal)this[_table.ShortExcessAmtColumn]; }
                set { this[_table.ShortExcessAmtColumn] = value; }
            }

            public bool IsShortExcessAmtNull() { return IsNull(_table.ShortExcessAmtColumn); }

            public void SetShortExcessAmtNull() { this[_table.ShortExcessAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Stored independently of SendQty and ReceiveQty. The row computes no difference
            /// between them.
            /// </summary>
            public decimal ShortExcessQty
            {
                get { return (decimal)this[_table.ShortExcessQtyColumn]; }
                set { this[_table.ShortExcessQtyColumn] = value; }
            }

            public bool IsShortExcessQtyNull() { return IsNull(_table.ShortExcessQtyColumn); }

            public void SetShortExcessQtyNull() { this[_table.ShortExcessQtyColumn] = Convert.DBNull; }

            /// <summary>
            /// Division, Section, Department, Article and Cat1 to Cat6 are plain string columns
            /// that appear, with the same names, in GRCPackets and GRCAdvicePackets too.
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

            /// <summary>
            /// Like the other category columns, this throws InvalidCastException on DBNull, so rows
            /// loaded with gaps in these columns need the IsNull checks.
            /// </summary>
            public string Article
            {
                get { return (string)this[_table.ArticleColumn]; }
                set { this[_table.ArticleColumn] = value; }
            }

            public bool IsArticleNull() { return IsNull(_table.ArticleColumn); }

            public void SetArticleNull() { this[_table.ArticleColumn] = Convert.DBNull; }

            /// <summary>
            /// Cat1 to Cat6 are six separate string columns. The row treats them alike and attaches
            /// no meaning to their order.
            /// </summary>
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
            /// An int flag. The getter returns the stored number, and DBNull throws as in the other
            /// getters.
            /// </summary>
            public int IsInventoryItem
            {
                get { return (int)this[_table.IsInventoryItemColumn]; }
                set { this[_table.IsInventoryItemColumn] = value; }
            }

            public bool IsIsInventoryItemNull() { return IsNull(_table.IsInventoryItemColumn); }

            public void SetIsInventoryItemNull() { this[_table.IsInventoryItemColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal, held as given. The row performs no arithmetic with it.
            /// </summary>
            public decimal SaleFactor
            {
                get { return (decimal)this[_table.SaleFactorColumn]; }
                set { this[_table.SaleFactorColumn] = value; }
            }

            public bool IsSaleFactorNull() { return IsNull(_table.SaleFactorColumn); }

            public void SetSaleFactorNull() { this[_table.SaleFactorColumn] = Convert.DBNull; }

            /// <summary>
            /// An int in all five tables, so rows of different tables for one document can be
            /// matched on equal GRCDocId values.
            /// </summary>
            public int GRCDocId
            {
                get { return (int)this[_table.GRCDocIdColumn]; }
                set { this[_table.GRCDocIdColumn] = value; }
            }

            public bool IsGRCDocIdNull() { return IsNull(_table.GRCDocIdColumn); }

            public void SetGRCDocIdNull() { this[_table.GRCDocIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Stored as a string, even though GRCDocId is an int.
            /// </summary>
            public string GRCAdviceDocId
            {
                get { return (string)this[_table.GRCAdviceDocIdColumn]; }
                set { this[_table.GRCAdviceDocIdColumn] = value; }
            }

            public bool IsGRCAdviceDocIdNull() { return IsNull(_table.GRCAdviceDocIdColumn); }

            public void SetGRCAdviceDocIdNull() { this[_table.GRCAdviceDocIdColumn] = Convert.DBNull; }

            public string GRCAdviceDocNo
            {
                get { return (string)this[_table.GRCAdviceDocNoColumn]; }
                set { this[_table.GRCAdviceDocNoColumn] = value; }
            }

            public bool IsGRCAdviceDocNoNull() { return IsNull(_table.GRCAdviceDocNoColumn); }

            public void SetGRCAdviceDocNoNull() { this[_table.GRCAdviceDocNoColumn] = Convert.DBNull; }

            public string PacketDocNo
            {
                get { return (string)this[_table.PacketDocNoColumn]; }
                set { this[_table.PacketDocNoColumn] = value; }
            }

            public bool IsPacketDocNoNull() { return IsNull(_table.PacketDocNoColumn); }

            public void SetPacketDocNoNull() { this[_table.PacketDocNoColumn] = Convert.DBNull; }

            /// <summary>
            /// Status and StatusDisplay are written separately, so setting one leaves the other
            /// unchanged.
            /// </summary>
            public string Status
            {
                get { return (string)this[_table.StatusColumn]; }
                set { this[_table.StatusColumn] = value; }
            }

            public bool IsStatusNull() { return IsNull(_table.StatusColumn); }

            public void SetStatusNull() { this[_table.StatusColumn] = Convert.DBNull; }

            /// <summary>
            /// Nothing in the row fills this column from Status.
            /// </summary>
            public string StatusDisplay
            {
                get { return (string)this[_table.StatusDisplayColumn]; }
                set { this[_table.StatusDisplayColumn] = value; }
            }

            public bool IsStatusDisplayNull() { return IsNull(_table.StatusDisplayColumn); }

            /// <summary>
            /// Clears the column to DBNull, after which the getter throws until a string is stored
            /// again.
            /// </summary>
            public void SetStatusDisplayNull() { this[_table.StatusDisplayColumn] = Convert.DBNull; }
        }

        /// <summary>The GRCPackets table.</summary>
        [Serializable]
        public partial class GRCPacketsDataTable : TypedTableBase<GRCPacket>
        {
            /// <summary>
            /// Fields for 28 columns. These are the GRCItems columns without its damage, receive
            /// and short-excess amount and quantity columns.
            /// </summary>
            private DataColumn _columnGRCAdvicePacketId;
            private DataColumn _columnGRCAdviceDocId;
            private DataColumn _columnGRCAdviceDocNo;
            private DataColumn _columnPacketNo;
            private DataColumn _columnPacketDocNo;
            private DataColumn _columnStatus;
            private DataColumn _columnStatusDisplay;
            /// <summary>
            /// GRCDocId and GRCItemId are ints here as in GRCItems, so values copy across without
            /// conversion.
            /// </summary>
            private DataColumn _columnGRCDocId;
            private DataColumn _columnGRCItemId;
            private DataColumn _columnItemId;
            private DataColumn _columnBarCode;
            private DataColumn _columnItemName;
            private DataColumn _columnGRCAdviceItemId;
            /// <summary>
            /// The only quantity column in this table.
            /// </summary>
            private DataColumn _columnSendQty;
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
            private DataColumn _columnRate;
            private DataColumn _columnLRemarks;
            private DataColumn _columnIsInventoryItem;
            private DataColumn _columnSaleFactor;

            /// <summary>
            /// Adds the columns in a different order from GRCItems, starting with
            /// GRCAdvicePacketId, so positions differ between the tables. Copying values by column
            /// name, not by index, keeps them aligned.
            /// </summary>
            public GRCPacketsDataTable()
            {
                // The name Tables["GRCPackets"] resolves to.
                TableName = "GRCPackets";
                _columnGRCAdvicePacketId = new DataColumn("GRCAdvicePacketId", typeof(string));
                Columns.Add(_columnGRCAdvicePacketId);
                _columnGRCAdviceDocId = new DataColumn("GRCAdviceDocId", typeof(string));
                Columns.Add(_columnGRCAdviceDocId);
                _columnGRCAdviceDocNo = new DataColumn("GRCAdviceDocNo", typeof(string));
                Columns.Add(_columnGRCAdviceDocNo);
                _columnPacketNo = new DataColumn("PacketNo", typeof(string));
                Columns.Add(_columnPacketNo);
                _columnPacketDocNo = new DataColumn("PacketDocNo", typeof(string));
                Columns.Add(_columnPacketDocNo);
                _columnStatus = new DataColumn("Status", typeof(string));
                Columns.Add(_columnStatus);
                _columnStatusDisplay = new DataColumn("StatusDisplay", typeof(string));
                Columns.Add(_columnStatusDisplay);
                _columnGRCDocId = new DataColumn("GRCDocId", typeof(int));
                Columns.Add(_columnGRCDocId);
                _columnGRCItemId = new DataColumn("GRCItemId", typeof(int));
                Columns.Add(_columnGRCItemId);
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                _columnBarCode = new DataColumn("BarCode", typeof(string));
                Columns.Add(_columnBarCode);
                _columnItemName = new DataColumn("ItemName", typeof(string));
                Columns.Add(_columnItemName);
                _columnGRCAdviceItemId = new DataColumn("GRCAdviceItemId", typeof(string));
                Columns.Add(_columnGRCAdviceItemId);
                _columnSendQty = new DataColumn("SendQty", typeof(decimal));
                Columns.Add(_columnSendQty);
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
                _columnRate = new DataColumn("Rate", typeof(decimal));
                Columns.Add(_columnRate);
                _columnLRemarks = new DataColumn("LRemarks", typeof(string));
                Columns.Add(_columnLRemarks);
                _columnIsInventoryItem = new DataColumn("IsInventoryItem", typeof(int));
                Columns.Add(_columnIsInventoryItem);
                _columnSaleFactor = new DataColumn("SaleFactor", typeof(decimal));
                Columns.Add(_columnSaleFactor);
            }

            /// <summary>
            /// Deserialization path. The base restores the columns, and InitVars binds the fields,
            /// which would otherwise stay null and make every typed property throw.
            /// </summary>
            protected GRCPacketsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Rebinds all 28 fields by name. A column missing from Columns leaves its field null.
            /// </summary>
            internal void InitVars()
            {
                _columnGRCAdvicePacketId = Columns["GRCAdvicePacketId"];
                _columnGRCAdviceDocId = Columns["GRCAdviceDocId"];
                _columnGRCAdviceDocNo = Columns["GRCAdviceDocNo"];
                _columnPacketNo = Columns["PacketNo"];
                _columnPacketDocNo = Columns["PacketDocNo"];
                _columnStatus = Columns["Status"];
                _columnStatusDisplay = Columns["StatusDisplay"];
                _columnGRCDocId = Columns["GRCDocId"];
                _columnGRCItemId = Columns["GRCItemId"];
                _columnItemId = Columns["ItemId"];
                _columnBarCode = Columns["BarCode"];
                _columnItemName = Columns["ItemName"];
                _columnGRCAdviceItemId = Columns["GRCAdviceItemId"];
                _columnSendQty = Columns["SendQty"];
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
                _columnRate = Columns["Rate"];
                _columnLRemarks = Columns["LRemarks"];
                _columnIsInventoryItem = Columns["IsInventoryItem"];
                _columnSaleFactor = Columns["SaleFactor"];
            }

            /// <summary>
            /// Exposes the column object that FindByGRCAdvicePacketId's comparisons read through.
            /// </summary>
            public DataColumn GRCAdvicePacketIdColumn { get { return _columnGRCAdvicePacketId; } }
            public DataColumn GRCAdviceDocIdColumn { get { return _columnGRCAdviceDocId; } }
            public DataColumn GRCAdviceDocNoColumn { get { return _columnGRCAdviceDocNo; } }
            public DataColumn PacketNoColumn { get { return _columnPacketNo; } }
            public DataColumn PacketDocNoColumn { get { return _columnPacketDocNo; } }
            public DataColumn StatusColumn { get { return _columnStatus; } }
            public DataColumn StatusDisplayColumn { get { return _columnStatusDisplay; } }
            public DataColumn GRCDocIdColumn { get { return _columnGRCDocId; } }
            public DataColumn GRCItemIdColumn { get { return _columnGRCItemId; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn BarCodeColumn { get { return _columnBarCode; } }
            public DataColumn ItemNameColumn { get { return _columnItemName; } }
            public DataColumn GRCAdviceItemIdColumn { get { return _columnGRCAdviceItemId; } }
            public DataColumn SendQtyColumn { get { return _columnSendQty; } }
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
            public DataColumn RateColumn { get { return _columnRate; } }
            public DataColumn LRemarksColumn { get { return _columnLRemarks; } }
            public DataColumn IsInventoryItemColumn { get { return _columnIsInventoryItem; } }
            public DataColumn SaleFactorColumn { get { return _columnSaleFactor; } }

            /// <summary>
            /// Includes rows marked Deleted, which FindByGRCAdvicePacketId skips, so Count can
            /// exceed the number of rows a lookup can return.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Positional access with no Deleted check, unlike FindByGRCAdvicePacketId.
            /// </summary>
            public GRCPacket this[int index] { get { return (GRCPacket)Rows[index]; } }

            /// <summary>
            /// The new row is detached with all columns DBNull, so FindByGRCAdvicePacketId cannot
            /// return it until it is added and given an id.
            /// </summary>
            public GRCPacket NewGRCPacket() { return (GRCPacket)NewRow(); }

            /// <summary>
            /// Rows.Add throws if the row already belongs to a table. Once added, the row is
            /// visible to FindByGRCAdvicePacketId.
            /// </summary>
            public void AddGRCPacket(GRCPacket row) { Rows.Add(row); }

            /// <summary>
            /// Removed rows leave Rows entirely, so the lookup cannot return them. Rows marked
            /// Deleted stay in Rows and are skipped by the lookup's state test.
            /// </summary>
            public void RemoveGRCPacket(GRCPacket row) { Rows.Remove(row); }

            /// <summary>The packet row with this advice packet id, or null.</summary>
            public GRCPacket FindByGRCAdvicePacketId(string grcAdvicePacketId)
            {
                // Scans every row in Rows order, so the cost grows with table size, and the first
                // match wins when several rows share an id. Enumeration through TypedTableBase
                // yields GRCPacket rows directly.
                foreach (GRCPacket row in this)
                {
                    // Deleted rows are skipped because reading their values throws. DBNull ids are
                    // skipped because the string getter throws. == is ordinal and case-sensitive,
                    // so "p1" does not match "P1". Example: with ids "P1" (deleted), DBNull and
                    // "P1", the call returns the third row.
                    if (row.RowState != DataRowState.Deleted && !row.IsGRCAdvicePacketIdNull() && row.GRCAdvicePacketId == grcAdvicePacketId)
                        return row;
                }
                // Reached for an empty table, for no match, and for a null argument, since DBNull
                // rows are skipped and a non-null id never equals null.
                return null;
            }

            /// <summary>
            /// Rebinds the clone's fields after base.Clone has copied the columns into an instance
            /// from CreateInstance.
            /// </summary>
            public override DataTable Clone()
            {
                GRCPacketsDataTable clone = (GRCPacketsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes base cloning create a GRCPacketsDataTable, so the cast in Clone holds.
            /// </summary>
            protected override DataTable CreateInstance() { return new GRCPacketsDataTable(); }

            /// <summary>
            /// Every row this table creates is a GRCPacket, which the casts in the indexer,
            /// NewGRCPacket and the lookup's foreach rely on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GRCPacket(builder); }

            /// <summary>
            /// Matches NewRowFromBuilder so the base knows the row class when it builds row arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(GRCPacket); }
        }

        /// <summary>A row of the GRCPackets table.</summary>
        public partial class GRCPacket : DataRow
        {
            /// <summary>
            /// Cached typed table, so each property uses the field-backed column without a cast.
            /// </summary>
            private readonly GRCPacketsDataTable _table;

            /// <summary>
            /// The cast holds because Table is the GRCPacketsDataTable whose NewRowFromBuilder made
            /// this row.
            /// </summary>
            internal GRCPacket(DataRowBuilder builder)
                : base(builder)
            {
                _table = (GRCPacketsDataTable)Table;
            }

            /// <summary>
            /// The value FindByGRCAdvicePacketId compares. A row left with DBNull here can never be
            /// found by it.
            /// </summary>
            public string GRCAdvicePacketId
            {
                get { return (string)this[_table.GRCAdvicePacketIdColumn]; }
                set { this[_table.GRCAdvicePacketIdColumn] = value; }
            }

            /// <summary>
            /// The lookup uses this same test to skip rows.
            /// </summary>
            public bool IsGRCAdvicePacketIdNull() { return IsNull(_table.GRCAdvicePacketIdColumn); }

            /// <summary>
            /// After this call the row drops out of FindByGRCAdvicePacketId results until an id is
            /// set again.
            /// </summary>
            public void SetGRCAdvicePacketIdNull() { this[_table.GRCAdvicePacketIdColumn] = Convert.DBNull; }

            public string GRCAdviceDocId
            {
                get { return (string)this[_table.GRCAdviceDocIdColumn]; }
                set { this[_table.GRCAdviceDocIdColumn] = value; }
            }

            public bool IsGRCAdviceDocIdNull() { return IsNull(_table.GRCAdviceDocIdColumn); }

            public void SetGRCAdviceDocIdNull() { this[_table.GRCAdviceDocIdColumn] = Convert.DBNull; }

            public string GRCAdviceDocNo
            {
                get { return (string)this[_table.GRCAdviceDocNoColumn]; }
                set { this[_table.GRCAdviceDocNoColumn] = value; }
            }

            public bool IsGRCAdviceDocNoNull() { return IsNull(_table.GRCAdviceDocNoColumn); }

            public void SetGRCAdviceDocNoNull() { this[_table.GRCAdviceDocNoColumn] = Convert.DBNull; }

            /// <summary>
            /// Stored as text, so "01" and "1" are different packet numbers.
            /// </summary>
            public string PacketNo
            {
                get { return (string)this[_table.PacketNoColumn]; }
                set { this[_table.PacketNoColumn] = value; }
            }

            public bool IsPacketNoNull() { return IsNull(_table.PacketNoColumn); }

            public void SetPacketNoNull() { this[_table.PacketNoColumn] = Convert.DBNull; }

            public string PacketDocNo
            {
                get { return (string)this[_table.PacketDocNoColumn]; }
                set { this[_table.PacketDocNoColumn] = value; }
            }

            public bool IsPacketDocNoNull() { return IsNull(_table.PacketDocNoColumn); }

            public void SetPacketDocNoNull() { this[_table.PacketDocNoColumn] = Convert.DBNull; }

            /// <summary>
            /// Status and StatusDisplay are set independently of each other.
            /// </summary>
            public string Status
            {
                get { return (string)this[_table.StatusColumn]; }
                set { this[_table.StatusColumn] = value; }
            }

            public bool IsStatusNull() { return IsNull(_table.StatusColumn); }

            public void SetStatusNull() { this[_table.StatusColumn] = Convert.DBNull; }

            public string StatusDisplay
            {
                get { return (string)this[_table.StatusDisplayColumn]; }
                set { this[_table.StatusDisplayColumn] = value; }
            }

            public bool IsStatusDisplayNull() { return IsNull(_table.StatusDisplayColumn); }

            public void SetStatusDisplayNull() { this[_table.StatusDisplayColumn] = Convert.DBNull; }

            /// <summary>
            /// Int GRCDocId. Throws on DBNull like the other getters.
            /// </summary>
            public int GRCDocId
            {
                get { return (int)this[_table.GRCDocIdColumn]; }
                set { this[_table.GRCDocIdColumn] = value; }
            }

            public bool IsGRCDocIdNull() { return IsNull(_table.GRCDocIdColumn); }

            public void SetGRCDocIdNull() { this[_table.GRCDocIdColumn] = Convert.DBNull; }

            /// <summary>
            /// GRCItemId here is an int, as in GRCItems and GRCChargeItem.
            /// </summary>
            public int GRCItemId
            {
                get { return (int)this[_table.GRCItemIdColumn]; }
                set { this[_table.GRCItemIdColumn] = value; }
            }

            public bool IsGRCItemIdNull() { return IsNull(_table.GRCItemIdColumn); }

            public void SetGRCItemIdNull() { this[_table.GRCItemIdColumn] = Convert.DBNull; }

            public string ItemId
            {
                get { return (string)this[_table.ItemIdColumn]; }
                set { this[_table.ItemIdColumn] = value; }
            }

            public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

            public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

            public string BarCode
            {
                get { return (string)this[_table.BarCodeColumn]; }
                set { this[_table.BarCodeColumn] = value; }
            }

            public bool IsBarCodeNull() { return IsNull(_table.BarCodeColumn); }

            public void SetBarCodeNull() { this[_table.BarCodeColumn] = Convert.DBNull; }

            public string ItemName
            {
                get { return (string)this[_table.ItemNameColumn]; }
                set { this[_table.ItemNameColumn] = value; }
            }

            public bool IsItemNameNull() { return IsNull(_table.ItemNameColumn); }

            public void SetItemNameNull() { this[_table.ItemNameColumn] = Convert.DBNull; }

            /// <summary>
            /// A string id, unlike GRCItemId.
            /// </summary>
            public string GRCAdviceItemId
            {
                get { return (string)this[_table.GRCAdviceItemIdColumn]; }
                set { this[_table.GRCAdviceItemIdColumn] = value; }
            }

            public bool IsGRCAdviceItemIdNull() { return IsNull(_table.GRCAdviceItemIdColumn); }

            public void SetGRCAdviceItemIdNull() { this[_table.GRCAdviceItemIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal, stored as given.
            /// </summary>
            public decimal SendQty
            {
                get { return (decimal)this[_table.SendQtyColumn]; }
                set { this[_table.SendQtyColumn] = value; }
            }

            public bool IsSendQtyNull() { return IsNull(_table.SendQtyColumn); }

            public void SetSendQtyNull() { this[_table.SendQtyColumn] = Convert.DBNull; }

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
            /// Rate is stored on the packet row with no link to the matching GRCItems row's Rate.
            /// </summary>
            public decimal Rate
            {
                get { return (decimal)this[_table.RateColumn]; }
                set { this[_table.RateColumn] = value; }
            }

            public bool IsRateNull() { return IsNull(_table.RateColumn); }

            public void SetRateNull() { this[_table.RateColumn] = Convert.DBNull; }

            public string LRemarks
            {
                get { return (string)this[_table.LRemarksColumn]; }
                set { this[_table.LRemarksColumn] = value; }
            }

            public bool IsLRemarksNull() { return IsNull(_table.LRemarksColumn); }

            public void SetLRemarksNull() { this[_table.LRemarksColumn] = Convert.DBNull; }

            /// <summary>
            /// Int flag, matching the same column in GRCItems.
            /// </summary>
            public int IsInventoryItem
            {
                get { return (int)this[_table.IsInventoryItemColumn]; }
                set { this[_table.IsInventoryItemColumn] = value; }
            }

            public bool IsIsInventoryItemNull() { return IsNull(_table.IsInventoryItemColumn); }

            public void SetIsInventoryItemNull() { this[_table.IsInventoryItemColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal, held as given. No arithmetic happens in the row.
            /// </summary>
            public decimal SaleFactor
            {
                get { return (decimal)this[_table.SaleFactorColumn]; }
                set { this[_table.SaleFactorColumn] = value; }
            }

            public bool IsSaleFactorNull() { return IsNull(_table.SaleFactorColumn); }

            /// <summary>
            /// Clears SaleFactor to DBNull, after which the getter throws until a value is written.
            /// </summary>
            public void SetSaleFactorNull() { this[_table.SaleFactorColumn] = Convert.DBNull; }
        }

        /// <summary>The GRCAdvicePackets table.</summary>
        [Serializable]
        public partial class GRCAdvicePacketsDataTable : TypedTableBase<GRCAdvicePacketsRow>
        {
            /// <summary>
            /// Length is a string column despite the name, so values are stored and read as text.
            /// </summary>
            private DataColumn _columnLength;
            private DataColumn _columnPacketNo;
            private DataColumn _columnGRCAdviceDocId;
            private DataColumn _columnGRCAdviceDocNo;
            private DataColumn _columnPacketDocNo;
            private DataColumn _columnStatus;
            private DataColumn _columnStatusDisplay;
            private DataColumn _columnGRCDocId;
            private DataColumn _columnGRCItemId;
            private DataColumn _columnItemId;
            private DataColumn _columnBarCode;
            private DataColumn _columnItemName;
            /// <summary>
            /// The advice packet id appears here as a string, as it does in GRCPackets and
            /// GRCItems.
            /// </summary>
            private DataColumn _columnGRCAdvicePacketId;
            private DataColumn _columnGRCAdviceItemId;
            private DataColumn _columnSendQty;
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
            private DataColumn _columnRate;
            private DataColumn _columnLRemarks;
            private DataColumn _columnIsInventoryItem;
            private DataColumn _columnSaleFactor;
            /// <summary>
            /// Tables is a plain string column.
            /// </summary>
            private DataColumn _columnTables;
            /// <summary>
            /// Selected is an int column. It is the last column, so row[30] reads it.
            /// </summary>
            private DataColumn _columnSelected;

            /// <summary>
            /// 31 columns: Length first, then the 28 GRCPackets columns in their own order, then
            /// Tables and Selected. Ordinal positions match neither of the other item tables.
            /// </summary>
            public GRCAdvicePacketsDataTable()
            {
                // The name Tables["GRCAdvicePackets"] resolves to.
                TableName = "GRCAdvicePackets";
                _columnLength = new DataColumn("Length", typeof(string));
                Columns.Add(_columnLength);
                _columnPacketNo = new DataColumn("PacketNo", typeof(string));
                Columns.Add(_columnPacketNo);
                _columnGRCAdviceDocId = new DataColumn("GRCAdviceDocId", typeof(string));
                Columns.Add(_columnGRCAdviceDocId);
                _columnGRCAdviceDocNo = new DataColumn("GRCAdviceDocNo", typeof(string));
                Columns.Add(_columnGRCAdviceDocNo);
                _columnPacketDocNo = new DataColumn("PacketDocNo", typeof(string));
                Columns.Add(_columnPacketDocNo);
                _columnStatus = new DataColumn("Status", typeof(string));
                Columns.Add(_columnStatus);
                _columnStatusDisplay = new DataColumn("StatusDisplay", typeof(string));
                Columns.Add(_columnStatusDisplay);
                _columnGRCDocId = new DataColumn("GRCDocId", typeof(int));
                Columns.Add(_columnGRCDocId);
                _columnGRCItemId = new DataColumn("GRCItemId", typeof(int));
                Columns.Add(_columnGRCItemId);
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                _columnBarCode = new DataColumn("BarCode", typeof(string));
                Columns.Add(_columnBarCode);
                _columnItemName = new DataColumn("ItemName", typeof(string));
                Columns.Add(_columnItemName);
                _columnGRCAdvicePacketId = new DataColumn("GRCAdvicePacketId", typeof(string));
                Columns.Add(_columnGRCAdvicePacketId);
                _columnGRCAdviceItemId = new DataColumn("GRCAdviceItemId", typeof(string));
                Columns.Add(_columnGRCAdviceItemId);
                _columnSendQty = new DataColumn("SendQty", typeof(decimal));
                Columns.Add(_columnSendQty);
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
                _columnRate = new DataColumn("Rate", typeof(decimal));
                Columns.Add(_columnRate);
                _columnLRemarks = new DataColumn("LRemarks", typeof(string));
                Columns.Add(_columnLRemarks);
                _columnIsInventoryItem = new DataColumn("IsInventoryItem", typeof(int));
                Columns.Add(_columnIsInventoryItem);
                _columnSaleFactor = new DataColumn("SaleFactor", typeof(decimal));
                Columns.Add(_columnSaleFactor);
                _columnTables = new DataColumn("Tables", typeof(string));
                Columns.Add(_columnTables);
                _columnSelected = new DataColumn("Selected", typeof(int));
                Columns.Add(_columnSelected);
            }

            /// <summary>
            /// Deserialization path. The base restores the 31 columns, and InitVars binds the
            /// fields to them.
            /// </summary>
            protected GRCAdvicePacketsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Rebinds all 31 fields by column name. A missing name leaves its field null.
            /// </summary>
            internal void InitVars()
            {
                _columnLength = Columns["Length"];
                _columnPacketNo = Columns["PacketNo"];
                _columnGRCAdviceDocId = Columns["GRCAdviceDocId"];
                _columnGRCAdviceDocNo = Columns["GRCAdviceDocNo"];
                _columnPacketDocNo = Columns["PacketDocNo"];
                _columnStatus = Columns["Status"];
                _columnStatusDisplay = Columns["StatusDisplay"];
                _columnGRCDocId = Columns["GRCDocId"];
                _columnGRCItemId = Columns["GRCItemId"];
                _columnItemId = Columns["ItemId"];
                _columnBarCode = Columns["BarCode"];
                _columnItemName = Columns["ItemName"];
                _columnGRCAdvicePacketId = Columns["GRCAdvicePacketId"];
                _columnGRCAdviceItemId = Columns["GRCAdviceItemId"];
                _columnSendQty = Columns["SendQty"];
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
                _columnRate = Columns["Rate"];
                _columnLRemarks = Columns["LRemarks"];
                _columnIsInventoryItem = Columns["IsInventoryItem"];
                _columnSaleFactor = Columns["SaleFactor"];
                _columnTables = Columns["Tables"];
                _columnSelected = Columns["Selected"];
            }

            /// <summary>
            /// Exposes the Length column object for sorts or filters. The values it holds are
            /// strings.
            /// </summary>
            public DataColumn LengthColumn { get { return _columnLength; } }
            public DataColumn PacketNoColumn { get { return _columnPacketNo; } }
            public DataColumn GRCAdviceDocIdColumn { get { return _columnGRCAdviceDocId; } }
            public DataColumn GRCAdviceDocNoColumn { get { return _columnGRCAdviceDocNo; } }
            public DataColumn PacketDocNoColumn { get { return _columnPacketDocNo; } }
            public DataColumn StatusColumn { get { return _columnStatus; } }
            public DataColumn StatusDisplayColumn { get { return _columnStatusDisplay; } }
            public DataColumn GRCDocIdColumn { get { return _columnGRCDocId; } }
            public DataColumn GRCItemIdColumn { get { return _columnGRCItemId; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn BarCodeColumn { get { return _columnBarCode; } }
            public DataColumn ItemNameColumn { get { return _columnItemName; } }
            public DataColumn GRCAdvicePacketIdColumn { get { return _columnGRCAdvicePacketId; } }
            public DataColumn GRCAdviceItemIdColumn { get { return _columnGRCAdviceItemId; } }
            public DataColumn SendQtyColumn { get { return _columnSendQty; } }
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
            public DataColumn RateColumn { get { return _columnRate; } }
            public DataColumn LRemarksColumn { get { return _columnLRemarks; } }
            public DataColumn IsInventoryItemColumn { get { return _columnIsInventoryItem; } }
            public DataColumn SaleFactorColumn { get { return _columnSaleFactor; } }
            /// <summary>
            /// The column object behind the row's Tables property.
            /// </summary>
            public DataColumn TablesColumn { get { return _columnTables; } }
            /// <summary>
            /// The column object behind Selected, usable in filter expressions against the int
            /// values.
            /// </summary>
            public DataColumn SelectedColumn { get { return _columnSelected; } }

            /// <summary>
            /// Includes rows marked Deleted until AcceptChanges.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// No Deleted check here, so reading a deleted row's fields throws.
            /// </summary>
            public GRCAdvicePacketsRow this[int index] { get { return (GRCAdvicePacketsRow)Rows[index]; } }

            /// <summary>
            /// Detached row with every column, Selected included, at DBNull.
            /// </summary>
            public GRCAdvicePacketsRow NewGRCAdvicePacketsRow() { return (GRCAdvicePacketsRow)NewRow(); }

            /// <summary>
            /// Rows.Add throws if the row is already in a table.
            /// </summary>
            public void AddGRCAdvicePacketsRow(GRCAdvicePacketsRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row outright rather than marking it Deleted.
            /// </summary>
            public void RemoveGRCAdvicePacketsRow(GRCAdvicePacketsRow row) { Rows.Remove(row); }

            /// <summary>
            /// Rebinds the fields to the clone's copied columns. Without this, the clone's rows
            /// would read through the source table's column objects.
            /// </summary>
            public override DataTable Clone()
            {
                GRCAdvicePacketsDataTable clone = (GRCAdvicePacketsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Gives base cloning a GRCAdvicePacketsDataTable instance to fill.
            /// </summary>
            protected override DataTable CreateInstance() { return new GRCAdvicePacketsDataTable(); }

            /// <summary>
            /// Every row created by this table is a GRCAdvicePacketsRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GRCAdvicePacketsRow(builder); }

            /// <summary>
            /// Matches NewRowFromBuilder.
            /// </summary>
            protected override Type GetRowType() { return typeof(GRCAdvicePacketsRow); }
        }

        /// <summary>A row of the GRCAdvicePackets table.</summary>
        public partial class GRCAdvicePacketsRow : DataRow
        {
            /// <summary>
            /// Typed owner table, cached at construction.
            /// </summary>
            private readonly GRCAdvicePacketsDataTable _table;

            /// <summary>
            /// Table is the GRCAdvicePacketsDataTable that made the row, so the cast holds.
            /// </summary>
            internal GRCAdvicePacketsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (GRCAdvicePacketsDataTable)Table;
            }

            /// <summary>
            /// The getter casts to string, so a value such as "12" comes back as text, not a
            /// number.
            /// </summary>
            public string Length
            {
                get { return (string)this[_table.LengthColumn]; }
                set { this[_table.LengthColumn] = value; }
            }

            /// <summary>
            /// True on a new row and after SetLengthNull.
            /// </summary>
            public bool IsLengthNull() { return IsNull(_table.LengthColumn); }

            public void SetLengthNull() { this[_table.LengthColumn] = Convert.DBNull; }

            public string PacketNo
            {
                get { return (string)this[_table.PacketNoColumn]; }
                set { this[_table.PacketNoColumn] = value; }
            }

            public bool IsPacketNoNull() { return IsNull(_table.PacketNoColumn); }

            public void SetPacketNoNull() { this[_table.PacketNoColumn] = Convert.DBNull; }

            public string GRCAdviceDocId
            {
                get { return (string)this[_table.GRCAdviceDocIdColumn]; }
                set { this[_table.GRCAdviceDocIdColumn] = value; }
            }

            public bool IsGRCAdviceDocIdNull() { return IsNull(_table.GRCAdviceDocIdColumn); }

            public void SetGRCAdviceDocIdNull() { this[_table.GRCAdviceDocIdColumn] = Convert.DBNull; }

            public string GRCAdviceDocNo
            {
                get { return (string)this[_table.GRCAdviceDocNoColumn]; }
                set { this[_table.GRCAdviceDocNoColumn] = value; }
            }

            public bool IsGRCAdviceDocNoNull() { return IsNull(_table.GRCAdviceDocNoColumn); }

            public void SetGRCAdviceDocNoNull() { this[_table.GRCAdviceDocNoColumn] = Convert.DBNull; }

            public string PacketDocNo
            {
                get { return (string)this[_table.PacketDocNoColumn]; }
                set { this[_table.PacketDocNoColumn] = value; }
            }

            public bool IsPacketDocNoNull() { return IsNull(_table.PacketDocNoColumn); }

            public void SetPacketDocNoNull() { this[_table.PacketDocNoColumn] = Convert.DBNull; }

            public string Status
            {
                get { return (string)this[_table.StatusColumn]; }
                set { this[_table.StatusColumn] = value; }
            }

            public bool IsStatusNull() { return IsNull(_table.StatusColumn); }

            public void SetStatusNull() { this[_table.StatusColumn] = Convert.DBNull; }

            public string StatusDisplay
            {
                get { return (string)this[_table.StatusDisplayColumn]; }
                set { this[_table.StatusDisplayColumn] = value; }
            }

            public bool IsStatusDisplayNull() { return IsNull(_table.StatusDisplayColumn); }

            public void SetStatusDisplayNull() { this[_table.StatusDisplayColumn] = Convert.DBNull; }

            public int GRCDocId
            {
                get { return (int)this[_table.GRCDocIdColumn]; }
                set { this[_table.GRCDocIdColumn] = value; }
            }

            public bool IsGRCDocIdNull() { return IsNull(_table.GRCDocIdColumn); }

            public void SetGRCDocIdNull() { this[_table.GRCDocIdColumn] = Convert.DBNull; }

            public int GRCItemId
            {
                get { return (int)this[_table.GRCItemIdColumn]; }
                set { this[_table.GRCItemIdColumn] = value; }
            }

            public bool IsGRCItemIdNull() { return IsNull(_table.GRCItemIdColumn); }

            public void SetGRCItemIdNull() { this[_table.GRCItemIdColumn] = Convert.DBNull; }

            public string ItemId
            {
                get { return (string)this[_table.ItemIdColumn]; }
                set { this[_table.ItemIdColumn] = value; }
            }

            public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

            public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

            public string BarCode
            {
                get { return (string)this[_table.BarCodeColumn]; }
                set { this[_table.BarCodeColumn] = value; }
            }

            public bool IsBarCodeNull() { return IsNull(_table.BarCodeColumn); }

            public void SetBarCodeNull() { this[_table.BarCodeColumn] = Convert.DBNull; }

            public string ItemName
            {
                get { return (string)this[_table.ItemNameColumn]; }
                set { this[_table.ItemNameColumn] = value; }
            }

            public bool IsItemNameNull() { return IsNull(_table.ItemNameColumn); }

            public void SetItemNameNull() { this[_table.ItemNameColumn] = Convert.DBNull; }

            /// <summary>
            /// The same string id column that GRCPackets searches. This table itself offers no
            /// search by it.
            /// </summary>
            public string GRCAdvicePacketId
            {
                get { return (string)this[_table.GRCAdvicePacketIdColumn]; }
                set { this[_table.GRCAdvicePacketIdColumn] = value; }
            }

            public bool IsGRCAdvicePacketIdNull() { return IsNull(_table.GRCAdvicePacketIdColumn); }

            public void SetGRCAdvicePacketIdNull() { this[_table.GRCAdvicePacketIdColumn] = Convert.DBNull; }

            public string GRCAdviceItemId
            {
                get { return (string)this[_table.GRCAdviceItemIdColumn]; }
                set { this[_table.GRCAdviceItemIdColumn] = value; }
            }

            public bool IsGRCAdviceItemIdNull() { return IsNull(_table.GRCAdviceItemIdColumn); }

            public void SetGRCAdviceItemIdNull() { this[_table.GRCAdviceItemIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal send quantity, stored as given.
            /// </summary>
            public decimal SendQty
            {
                get { return (decimal)this[_table.SendQtyColumn]; }
                set { this[_table.SendQtyColumn] = value; }
            }

            public bool IsSendQtyNull() { return IsNull(_table.SendQtyColumn); }

            public void SetSendQtyNull() { this[_table.SendQtyColumn] = Convert.DBNull; }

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

            public decimal Rate
            {
                get { return (decimal)this[_table.RateColumn]; }
                set { this[_table.RateColumn] = value; }
            }

            public bool IsRateNull() { return IsNull(_table.RateColumn); }

            public void SetRateNull() { this[_table.RateColumn] = Convert.DBNull; }

            public string LRemarks
            {
                get { return (string)this[_table.LRemarksColumn]; }
                set { this[_table.LRemarksColumn] = value; }
            }

            public bool IsLRemarksNull() { return IsNull(_table.LRemarksColumn); }

            public void SetLRemarksNull() { this[_table.LRemarksColumn] = Convert.DBNull; }

            /// <summary>
            /// Int flag, as in the other two item tables.
            /// </summary>
            public int IsInventoryItem
            {
                get { return (int)this[_table.IsInventoryItemColumn]; }
                set { this[_table.IsInventoryItemColumn] = value; }
            }

            public bool IsIsInventoryItemNull() { return IsNull(_table.IsInventoryItemColumn); }

            public void SetIsInventoryItemNull() { this[_table.IsInventoryItemColumn] = Convert.DBNull; }

            public decimal SaleFactor
            {
                get { return (decimal)this[_table.SaleFactorColumn]; }
                set { this[_table.SaleFactorColumn] = value; }
            }

            public bool IsSaleFactorNull() { return IsNull(_table.SaleFactorColumn); }

            public void SetSaleFactorNull() { this[_table.SaleFactorColumn] = Convert.DBNull; }

            /// <summary>
            /// Plain text. The row neither splits nor parses it.
            /// </summary>
            public string Tables
            {
                get { return (string)this[_table.TablesColumn]; }
                set { this[_table.TablesColumn] = value; }
            }

            public bool IsTablesNull() { return IsNull(_table.TablesColumn); }

            public void SetTablesNull() { this[_table.TablesColumn] = Convert.DBNull; }

            /// <summary>
            /// Int read by unboxing. A fresh row holds DBNull here, so the getter throws until a
            /// number is written.
            /// </summary>
            public int Selected
            {
                get { return (int)this[_table.SelectedColumn]; }
                set { this[_table.SelectedColumn] = value; }
            }

            /// <summary>
            /// Use this before reading Selected on rows that may never have had it set.
            /// </summary>
            public bool IsSelectedNull() { return IsNull(_table.SelectedColumn); }

            /// <summary>
            /// Clears Selected to DBNull.
            /// </summary>
            public void SetSelectedNull() { this[_table.SelectedColumn] = Convert.DBNull; }
        }

        /// <summary>The GRCCharge table.</summary>
        [Serializable]
        public partial class GRCChargeDataTable : TypedTableBase<GRCChargeRow>
        {
            /// <summary>
            /// Fields for 14 columns. The charge table carries no item id.
            /// </summary>
            private DataColumn _columnGRCDocId;
            private DataColumn _columnChargeId;
            private DataColumn _columnChargeName;
            /// <summary>
            /// Factor is decimal, and Basis, Sign and Formula beside it are strings. The row does
            /// no calculation with them.
            /// </summary>
            private DataColumn _columnFactor;
            private DataColumn _columnBasis;
            private DataColumn _columnBasisDisplay;
            private DataColumn _columnSign;
            private DataColumn _columnFormula;
            /// <summary>
            /// IsTax is an int flag, not a bool.
            /// </summary>
            private DataColumn _columnIsTax;
            private DataColumn _columnSource;
            private DataColumn _columnSourceDisplay;
            private DataColumn _columnChargeAmt;
            private DataColumn _columnChargeAppAmt;
            private DataColumn _columnGSTComponent;

            /// <summary>
            /// Creates the 14 columns with no defaults or keys, so duplicate ChargeId rows are
            /// accepted. GRCChargeItem repeats these columns with GRCItemId inserted second.
            /// </summary>
            public GRCChargeDataTable()
            {
                // The name Tables["GRCCharge"] resolves to.
                TableName = "GRCCharge";
                _columnGRCDocId = new DataColumn("GRCDocId", typeof(int));
                Columns.Add(_columnGRCDocId);
                _columnChargeId = new DataColumn("ChargeId", typeof(string));
                Columns.Add(_columnChargeId);
                _columnChargeName = new DataColumn("ChargeName", typeof(string));
                Columns.Add(_columnChargeName);
                _columnFactor = new DataColumn("Factor", typeof(decimal));
                Columns.Add(_columnFactor);
                _columnBasis = new DataColumn("Basis", typeof(string));
                Columns.Add(_columnBasis);
                _columnBasisDisplay = new DataColumn("BasisDisplay", typeof(string));
                Columns.Add(_columnBasisDisplay);
                _columnSign = new DataColumn("Sign", typeof(string));
                Columns.Add(_columnSign);
                _columnFormula = new DataColumn("Formula", typeof(string));
                Columns.Add(_columnFormula);
                _columnIsTax = new DataColumn("IsTax", typeof(int));
                Columns.Add(_columnIsTax);
                _columnSource = new DataColumn("Source", typeof(string));
                Columns.Add(_columnSource);
                _columnSourceDisplay = new DataColumn("SourceDisplay", typeof(string));
                Columns.Add(_columnSourceDisplay);
                _columnChargeAmt = new DataColumn("ChargeAmt", typeof(decimal));
                Columns.Add(_columnChargeAmt);
                _columnChargeAppAmt = new DataColumn("ChargeAppAmt", typeof(decimal));
                Columns.Add(_columnChargeAppAmt);
                _columnGSTComponent = new DataColumn("GSTComponent", typeof(string));
                Columns.Add(_columnGSTComponent);
            }

            /// <summary>
            /// Deserialization path. Base restores the columns, and InitVars binds the fields.
            /// </summary>
            protected GRCChargeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Rebinds the 14 fields by name. A missing column leaves its field null.
            /// </summary>
            internal void InitVars()
            {
                _columnGRCDocId = Columns["GRCDocId"];
                _columnChargeId = Columns["ChargeId"];
                _columnChargeName = Columns["ChargeName"];
                _columnFactor = Columns["Factor"];
                _columnBasis = Columns["Basis"];
                _columnBasisDisplay = Columns["BasisDisplay"];
                _columnSign = Columns["Sign"];
                _columnFormula = Columns["Formula"];
                _columnIsTax = Columns["IsTax"];
                _columnSource = Columns["Source"];
                _columnSourceDisplay = Columns["SourceDisplay"];
                _columnChargeAmt = Columns["ChargeAmt"];
                _columnChargeAppAmt = Columns["ChargeAppAmt"];
                _columnGSTComponent = Columns["GSTComponent"];
            }

            /// <summary>
            /// Column objects for building sorts or filters on charge rows.
            /// </summary>
            public DataColumn GRCDocIdColumn { get { return _columnGRCDocId; } }
            public DataColumn ChargeIdColumn { get { return _columnChargeId; } }
            public DataColumn ChargeNameColumn { get { return _columnChargeName; } }
            public DataColumn FactorColumn { get { return _columnFactor; } }
            public DataColumn BasisColumn { get { return _columnBasis; } }
            public DataColumn BasisDisplayColumn { get { return _columnBasisDisplay; } }
            public DataColumn SignColumn { get { return _columnSign; } }
            public DataColumn FormulaColumn { get { return _columnFormula; } }
            public DataColumn IsTaxColumn { get { return _columnIsTax; } }
            public DataColumn SourceColumn { get { return _columnSource; } }
            public DataColumn SourceDisplayColumn { get { return _columnSourceDisplay; } }
            public DataColumn ChargeAmtColumn { get { return _columnChargeAmt; } }
            public DataColumn ChargeAppAmtColumn { get { return _columnChargeAppAmt; } }
            public DataColumn GSTComponentColumn { get { return _columnGSTComponent; } }

            /// <summary>
            /// Includes rows marked Deleted until AcceptChanges.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Positional access. A deleted row is returned without a check.
            /// </summary>
            public GRCChargeRow this[int index] { get { return (GRCChargeRow)Rows[index]; } }

            /// <summary>
            /// Detached row with all columns DBNull.
            /// </summary>
            public GRCChargeRow NewGRCChargeRow() { return (GRCChargeRow)NewRow(); }

            /// <summary>
            /// Throws if the row already belongs to a table.
            /// </summary>
            public void AddGRCChargeRow(GRCChargeRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row outright rather than marking it Deleted.
            /// </summary>
            public void RemoveGRCChargeRow(GRCChargeRow row) { Rows.Remove(row); }

            /// <summary>
            /// Rebinds the fields to the clone's own columns after base.Clone.
            /// </summary>
            public override DataTable Clone()
            {
                GRCChargeDataTable clone = (GRCChargeDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Supplies the typed instance that base cloning fills.
            /// </summary>
            protected override DataTable CreateInstance() { return new GRCChargeDataTable(); }

            /// <summary>
            /// All rows of this table are GRCChargeRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GRCChargeRow(builder); }

            /// <summary>
            /// Matches NewRowFromBuilder.
            /// </summary>
            protected override Type GetRowType() { return typeof(GRCChargeRow); }
        }

        /// <summary>A row of the GRCCharge table.</summary>
        public partial class GRCChargeRow : DataRow
        {
            /// <summary>
            /// Typed owner table, cached at construction.
            /// </summary>
            private readonly GRCChargeDataTable _table;

            /// <summary>
            /// Table is the GRCChargeDataTable that built the row, so the cast holds.
            /// </summary>
            internal GRCChargeRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (GRCChargeDataTable)Table;
            }

            /// <summary>
            /// An int document id, the same type as in the item tables.
            /// </summary>
            public int GRCDocId
            {
                get { return (int)this[_table.GRCDocIdColumn]; }
                set { this[_table.GRCDocIdColumn] = value; }
            }

            public bool IsGRCDocIdNull() { return IsNull(_table.GRCDocIdColumn); }

            public void SetGRCDocIdNull() { this[_table.GRCDocIdColumn] = Convert.DBNull; }

            /// <summary>
            /// A string id. Nothing here checks that it is unique within the table.
            /// </summary>
            public string ChargeId
            {
                get { return (string)this[_table.ChargeIdColumn]; }
                set { this[_table.ChargeIdColumn] = value; }
            }

            public bool IsChargeIdNull() { return IsNull(_table.ChargeIdColumn); }

            public void SetChargeIdNull() { this[_table.ChargeIdColumn] = Convert.DBNull; }

            public string ChargeName
            {
                get { return (string)this[_table.ChargeNameColumn]; }
                set { this[_table.ChargeNameColumn] = value; }
            }

            public bool IsChargeNameNull() { return IsNull(_table.ChargeNameColumn); }

            public void SetChargeNameNull() { this[_table.ChargeNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal, held as given. The row does not apply it to ChargeAmt.
            /// </summary>
            public decimal Factor
            {
                get { return (decimal)this[_table.FactorColumn]; }
                set { this[_table.FactorColumn] = value; }
            }

            public bool IsFactorNull() { return IsNull(_table.FactorColumn); }

            public void SetFactorNull() { this[_table.FactorColumn] = Convert.DBNull; }

            /// <summary>
            /// Basis and BasisDisplay are separate strings, and setting one leaves the other
            /// unchanged.
            /// </summary>
            public string Basis
            {
                get { return (string)this[_table.BasisColumn]; }
                set { this[_table.BasisColumn] = value; }
            }

            public bool IsBasisNull() { return IsNull(_table.BasisColumn); }

            public void SetBasisNull() { this[_table.BasisColumn] = Convert.DBNull; }

            public string BasisDisplay
            {
                get { return (string)this[_table.BasisDisplayColumn]; }
                set { this[_table.BasisDisplayColumn] = value; }
            }

            public bool IsBasisDisplayNull() { return IsNull(_table.BasisDisplayColumn); }

            public void SetBasisDisplayNull() { this[_table.BasisDisplayColumn] = Convert.DBNull; }

            /// <summary>
            /// Sign is held as a string. The row applies no sign to ChargeAmt or ChargeAppAmt.
            /// </summary>
            public string Sign
            {
                get { return (string)this[_table.SignColumn]; }
                set { this[_table.SignColumn] = value; }
            }

            public bool IsSignNull() { return IsNull(_table.SignColumn); }

            public void SetSignNull() { this[_table.SignColumn] = Convert.DBNull; }

            /// <summary>
            /// Formula is stored as text. Nothing in this class evaluates it.
            /// </summary>
            public string Formula
            {
                get { return (string)this[_table.FormulaColumn]; }
                set { this[_table.FormulaColumn] = value; }
            }

            public bool IsFormulaNull() { return IsNull(_table.FormulaColumn); }

            public void SetFormulaNull() { this[_table.FormulaColumn] = Convert.DBNull; }

            /// <summary>
            /// Int flag read by unboxing. It throws on DBNull like the other getters.
            /// </summary>
            public int IsTax
            {
                get { return (int)this[_table.IsTaxColumn]; }
                set { this[_table.IsTaxColumn] = value; }
            }

            public bool IsIsTaxNull() { return IsNull(_table.IsTaxColumn); }

            public void SetIsTaxNull() { this[_table.IsTaxColumn] = Convert.DBNull; }

            /// <summary>
            /// Source and SourceDisplay are independent string columns.
            /// </summary>
            public string Source
            {
                get { return (string)this[_table.SourceColumn]; }
                set { this[_table.SourceColumn] = value; }
            }

            public bool IsSourceNull() { return IsNull(_table.SourceColumn); }

            public void SetSourceNull() { this[_table.SourceColumn] = Convert.DBNull; }

            public string SourceDisplay
            {
                get { return (string)this[_table.SourceDisplayColumn]; }
                set { this[_table.SourceDisplayColumn] = value; }
            }

            public bool IsSourceDisplayNull() { return IsNull(_table.SourceDisplayColumn); }

            public void SetSourceDisplayNull() { this[_table.SourceDisplayColumn] = Convert.DBNull; }

            /// <summary>
            /// Stored as given. The row does not derive it from Factor, Basis or Formula.
            /// </summary>
            public decimal ChargeAmt
            {
                get { return (decimal)this[_table.ChargeAmtColumn]; }
                set { this[_table.ChargeAmtColumn] = value; }
            }

            public bool IsChargeAmtNull() { return IsNull(_table.ChargeAmtColumn); }

            public void SetChargeAmtNull() { this[_table.ChargeAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// A second decimal amount, stored independently of ChargeAmt.
            /// </summary>
            public decimal ChargeAppAmt
            {
                get { return (decimal)this[_table.ChargeAppAmtColumn]; }
                set { this[_table.ChargeAppAmtColumn] = value; }
            }

            public bool IsChargeAppAmtNull() { return IsNull(_table.ChargeAppAmtColumn); }

            public void SetChargeAppAmtNull() { this[_table.ChargeAppAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// A string column, with no link to IsTax enforced by the row.
            /// </summary>
            public string GSTComponent
            {
                get { return (string)this[_table.GSTComponentColumn]; }
                set { this[_table.GSTComponentColumn] = value; }
            }

            /// <summary>
            /// True on a new row and after SetGSTComponentNull.
            /// </summary>
            public bool IsGSTComponentNull() { return IsNull(_table.GSTComponentColumn); }

            /// <summary>
            /// Clears GSTComponent to DBNull.
            /// </summary>
            public void SetGSTComponentNull() { this[_table.GSTComponentColumn] = Convert.DBNull; }
        }

        /// <summary>The GRCChargeItem table.</summary>
        [Serializable]
        public partial class GRCChargeItemDataTable : TypedTableBase<GRCChargeItemRow>
        {
            /// <summary>
            /// Fields for 15 columns: the 14 of GRCCharge plus GRCItemId.
            /// </summary>
            private DataColumn _columnGRCDocId;
            /// <summary>
            /// The one column GRCCharge lacks. As an int, it can be compared directly with
            /// GRCItemId in GRCItems.
            /// </summary>
            private DataColumn _columnGRCItemId;
            private DataColumn _columnChargeId;
            private DataColumn _columnChargeName;
            private DataColumn _columnFactor;
            private DataColumn _columnBasis;
            private DataColumn _columnBasisDisplay;
            private DataColumn _columnSign;
            private DataColumn _columnFormula;
            private DataColumn _columnIsTax;
            private DataColumn _columnSource;
            private DataColumn _columnSourceDisplay;
            private DataColumn _columnChargeAmt;
            private DataColumn _columnChargeAppAmt;
            private DataColumn _columnGSTComponent;

            /// <summary>
            /// Adds GRCDocId and GRCItemId first, then the GRCCharge columns in the GRCCharge
            /// order. Positions after the first shift by one compared with GRCCharge, so copy
            /// values by name.
            /// </summary>
            public GRCChargeItemDataTable()
            {
                // The name Tables["GRCChargeItem"] resolves to.
                TableName = "GRCChargeItem";
                _columnGRCDocId = new DataColumn("GRCDocId", typeof(int));
                Columns.Add(_columnGRCDocId);
                _columnGRCItemId = new DataColumn("GRCItemId", typeof(int));
                Columns.Add(_columnGRCItemId);
                _columnChargeId = new DataColumn("ChargeId", typeof(string));
                Columns.Add(_columnChargeId);
                _columnChargeName = new DataColumn("ChargeName", typeof(string));
                Columns.Add(_columnChargeName);
                _columnFactor = new DataColumn("Factor", typeof(decimal));
                Columns.Add(_columnFactor);
                _columnBasis = new DataColumn("Basis", typeof(string));
                Columns.Add(_columnBasis);
                _columnBasisDisplay = new DataColumn("BasisDisplay", typeof(string));
                Columns.Add(_columnBasisDisplay);
                _columnSign = new DataColumn("Sign", typeof(string));
                Columns.Add(_columnSign);
                _columnFormula = new DataColumn("Formula", typeof(string));
                Columns.Add(_columnFormula);
                _columnIsTax = new DataColumn("IsTax", typeof(int));
                Columns.Add(_columnIsTax);
                _columnSource = new DataColumn("Source", typeof(string));
                Columns.Add(_columnSource);
                _columnSourceDisplay = new DataColumn("SourceDisplay", typeof(string));
                Columns.Add(_columnSourceDisplay);
                _columnChargeAmt = new DataColumn("ChargeAmt", typeof(decimal));
                Columns.Add(_columnChargeAmt);
                _columnChargeAppAmt = new DataColumn("ChargeAppAmt", typeof(decimal));
                Columns.Add(_columnChargeAppAmt);
                _columnGSTComponent = new DataColumn("GSTComponent", typeof(string));
                Columns.Add(_columnGSTComponent);
            }

            /// <summary>
            /// Deserialization path. Base restores the 15 columns, and InitVars binds the fields.
            /// </summary>
            protected GRCChargeItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Rebinds the 15 fields by name. A missing column leaves its field null.
            /// </summary>
            internal void InitVars()
            {
                _columnGRCDocId = Columns["GRCDocId"];
                _columnGRCItemId = Columns["GRCItemId"];
                _columnChargeId = Columns["ChargeId"];
                _columnChargeName = Columns["ChargeName"];
                _columnFactor = Columns["Factor"];
                _columnBasis = Columns["Basis"];
                _columnBasisDisplay = Columns["BasisDisplay"];
                _columnSign = Columns["Sign"];
                _columnFormula = Columns["Formula"];
                _columnIsTax = Columns["IsTax"];
                _columnSource = Columns["Source"];
                _columnSourceDisplay = Columns["SourceDisplay"];
                _columnChargeAmt = Columns["ChargeAmt"];
                _columnChargeAppAmt = Columns["ChargeAppAmt"];
                _columnGSTComponent = Columns["GSTComponent"];
            }

            /// <summary>
            /// Column objects for sorts or filters on per-item charges, for example by GRCItemId.
            /// </summary>
            public DataColumn GRCDocIdColumn { get { return _columnGRCDocId; } }
            /// <summary>
            /// Exposes the item id column, which allows filtering the charges of one item.
            /// </summary>
            public DataColumn GRCItemIdColumn { get { return _columnGRCItemId; } }
            public DataColumn ChargeIdColumn { get { return _columnChargeId; } }
            public DataColumn ChargeNameColumn { get { return _columnChargeName; } }
            public DataColumn FactorColumn { get { return _columnFactor; } }
            public DataColumn BasisColumn { get { return _columnBasis; } }
            public DataColumn BasisDisplayColumn { get { return _columnBasisDisplay; } }
            public DataColumn SignColumn { get { return _columnSign; } }
            public DataColumn FormulaColumn { get { return _columnFormula; } }
            public DataColumn IsTaxColumn { get { return _columnIsTax; } }
            public DataColumn SourceColumn { get { return _columnSource; } }
            public DataColumn SourceDisplayColumn { get { return _columnSourceDisplay; } }
            public DataColumn ChargeAmtColumn { get { return _columnChargeAmt; } }
            public DataColumn ChargeAppAmtColumn { get { return _columnChargeAppAmt; } }
            public DataColumn GSTComponentColumn { get { return _columnGSTComponent; } }

            /// <summary>
            /// Includes rows marked Deleted until AcceptChanges.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Positional access without a Deleted check.
            /// </summary>
            public GRCChargeItemRow this[int index] { get { return (GRCChargeItemRow)Rows[index]; } }

            /// <summary>
            /// Detached row with all 15 columns DBNull, GRCItemId included.
            /// </summary>
            public GRCChargeItemRow NewGRCChargeItemRow() { return (GRCChargeItemRow)NewRow(); }

            /// <summary>
            /// Throws if the row already belongs to a table.
            /// </summary>
            public void AddGRCChargeItemRow(GRCChargeItemRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row outright rather than marking it Deleted.
            /// </summary>
            public void RemoveGRCChargeItemRow(GRCChargeItemRow row) { Rows.Remove(row); }

            /// <summary>
            /// Rebinds the clone's fields to its copied columns after base.Clone.
            /// </summary>
            public override DataTable Clone()
            {
                GRCChargeItemDataTable clone = (GRCChargeItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Supplies the typed instance that base cloning fills.
            /// </summary>
            protected override DataTable CreateInstance() { return new GRCChargeItemDataTable(); }

            /// <summary>
            /// All rows of this table are GRCChargeItemRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GRCChargeItemRow(builder); }

            /// <summary>
            /// Matches NewRowFromBuilder.
            /// </summary>
            protected override Type GetRowType() { return typeof(GRCChargeItemRow); }
        }

        /// <summary>A row of the GRCChargeItem table.</summary>
        public partial class GRCChargeItemRow : DataRow
        {
            /// <summary>
            /// Typed owner table, cached at construction.
            /// </summary>
            private readonly GRCChargeItemDataTable _table;

            /// <summary>
            /// Table is the GRCChargeItemDataTable that built the row, so the cast holds.
            /// </summary>
            internal GRCChargeItemRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (GRCChargeItemDataTable)Table;
            }

            /// <summary>
            /// Int document id, matching the other four tables.
            /// </summary>
            public int GRCDocId
            {
                get { return (int)this[_table.GRCDocIdColumn]; }
                set { this[_table.GRCDocIdColumn] = value; }
            }

            public bool IsGRCDocIdNull() { return IsNull(_table.GRCDocIdColumn); }

            public void SetGRCDocIdNull() { this[_table.GRCDocIdColumn] = Convert.DBNull; }

            /// <summary>
            /// The item link. The getter throws on DBNull, so per-item charge rows need it set
            /// before it is read.
            /// </summary>
            public int GRCItemId
            {
                get { return (int)this[_table.GRCItemIdColumn]; }
                set { this[_table.GRCItemIdColumn] = value; }
            }

            public bool IsGRCItemIdNull() { return IsNull(_table.GRCItemIdColumn); }

            public void SetGRCItemIdNull() { this[_table.GRCItemIdColumn] = Convert.DBNull; }

            /// <summary>
            /// A string id. Rows repeating a ChargeId are accepted, including for the same
            /// GRCItemId.
            /// </summary>
            public string ChargeId
            {
                get { return (string)this[_table.ChargeIdColumn]; }
                set { this[_table.ChargeIdColumn] = value; }
            }

            public bool IsChargeIdNull() { return IsNull(_table.ChargeIdColumn); }

            public void SetChargeIdNull() { this[_table.ChargeIdColumn] = Convert.DBNull; }

            public string ChargeName
            {
                get { return (string)this[_table.ChargeNameColumn]; }
                set { this[_table.ChargeNameColumn] = value; }
            }

            public bool IsChargeNameNull() { return IsNull(_table.ChargeNameColumn); }

            public void SetChargeNameNull() { this[_table.ChargeNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal, stored as given, with no calculation in the row.
            /// </summary>
            public decimal Factor
            {
                get { return (decimal)this[_table.FactorColumn]; }
                set { this[_table.FactorColumn] = value; }
            }

            public bool IsFactorNull() { return IsNull(_table.FactorColumn); }

            public void SetFactorNull() { this[_table.FactorColumn] = Convert.DBNull; }

            public string Basis
            {
                get { return (string)this[_table.BasisColumn]; }
                set { this[_table.BasisColumn] = value; }
            }

            public bool IsBasisNull() { return IsNull(_table.BasisColumn); }

            public void SetBasisNull() { this[_table.BasisColumn] = Convert.DBNull; }

            public string BasisDisplay
            {
                get { return (string)this[_table.BasisDisplayColumn]; }
                set { this[_table.BasisDisplayColumn] = value; }
            }

            public bool IsBasisDisplayNull() { return IsNull(_table.BasisDisplayColumn); }

            public void SetBasisDisplayNull() { this[_table.BasisDisplayColumn] = Convert.DBNull; }

            /// <summary>
            /// A string sign. The row does not apply it to the amounts.
            /// </summary>
            public string Sign
            {
                get { return (string)this[_table.SignColumn]; }
                set { this[_table.SignColumn] = value; }
            }

            public bool IsSignNull() { return IsNull(_table.SignColumn); }

            public void SetSignNull() { this[_table.SignColumn] = Convert.DBNull; }

            /// <summary>
            /// Text only. Nothing in this class evaluates it.
            /// </summary>
            public string Formula
            {
                get { return (string)this[_table.FormulaColumn]; }
                set { this[_table.FormulaColumn] = value; }
            }

            public bool IsFormulaNull() { return IsNull(_table.FormulaColumn); }

            public void SetFormulaNull() { this[_table.FormulaColumn] = Convert.DBNull; }

            /// <summary>
            /// Int flag. It throws on DBNull like the other getters.
            /// </summary>
            public int IsTax
            {
                get { return (int)this[_table.IsTaxColumn]; }
                set { this[_table.IsTaxColumn] = value; }
            }

            public bool IsIsTaxNull() { return IsNull(_table.IsTaxColumn); }

            public void SetIsTaxNull() { this[_table.IsTaxColumn] = Convert.DBNull; }

            public string Source
            {
                get { return (string)this[_table.SourceColumn]; }
                set { this[_table.SourceColumn] = value; }
            }

            public bool IsSourceNull() { return IsNull(_table.SourceColumn); }

            public void SetSourceNull() { this[_table.SourceColumn] = Convert.DBNull; }

            public string SourceDisplay
            {
                get { return (string)this[_table.SourceDisplayColumn]; }
                set { this[_table.SourceDisplayColumn] = value; }
            }

            public bool IsSourceDisplayNull() { return IsNull(_table.SourceDisplayColumn); }

            public void SetSourceDisplayNull() { this[_table.SourceDisplayColumn] = Convert.DBNull; }

            /// <summary>
            /// Stored as given. The row does not total per-item amounts into GRCCharge.
            /// </summary>
            public decimal ChargeAmt
            {
                get { return (decimal)this[_table.ChargeAmtColumn]; }
                set { this[_table.ChargeAmtColumn] = value; }
            }

            public bool IsChargeAmtNull() { return IsNull(_table.ChargeAmtColumn); }

            public void SetChargeAmtNull() { this[_table.ChargeAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Independent decimal, with no relation to ChargeAmt enforced.
            /// </summary>
            public decimal ChargeAppAmt
            {
                get { return (decimal)this[_table.ChargeAppAmtColumn]; }
                set { this[_table.ChargeAppAmtColumn] = value; }
            }

            public bool IsChargeAppAmtNull() { return IsNull(_table.ChargeAppAmtColumn); }

            public void SetChargeAppAmtNull() { this[_table.ChargeAppAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// String column, set separately from IsTax.
            /// </summary>
            public string GSTComponent
            {
                get { return (string)this[_table.GSTComponentColumn]; }
                set { this[_table.GSTComponentColumn] = value; }
            }

            /// <summary>
            /// True on a new row and after SetGSTComponentNull.
            /// </summary>
            public bool IsGSTComponentNull() { return IsNull(_table.GSTComponentColumn); }

            /// <summary>
            /// Clears GSTComponent to DBNull, after which the getter throws until a string is
            /// written.
            /// </summary>
            public void SetGSTComponentNull() { this[_table.GSTComponentColumn] = Convert.DBNull; }
        }
    }
}
