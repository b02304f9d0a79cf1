/*
 * Defines a typed DataSet that holds three typed tables: advice packets, advice value lines and
 * advice items, each row exposing its columns as properties. Each table creates its columns in its
 * constructor and keeps DataColumn fields that the row accessors index by. InitVars rebinds those
 * fields by column name whenever the table is rebuilt through deserialization or cloning. Rows
 * come from NewXRow, which the table turns into its own row class through NewRowFromBuilder, and
 * join the table only after AddXRow. No keys, relations or constraints are declared, so the tables
 * can be linked only by matching id strings.
 */
using System;
using System.Data;

namespace NPOS.Types.GoodReceiveAdvice
{
    /// <summary>
    /// An advice's packets, value lines and items as shown on the advice screen.
    /// </summary>
    [Serializable]
    public partial class AdvicePacketCollection : DataSet
    {
        /// <summary>
        /// Each field holds the same table instance that Tables contains, so a row added through a
        /// property is also visible through Tables by name.
        /// </summary>
        private AdvicePacketDataTable _tableAdvicePacket;
        private AdviceValueDataTable _tableAdviceValue;
        private AdviceItemDataTable _tableAdviceItem;

        /// <summary>
        /// Tables are added in a fixed order: AdvicePacket, AdviceValue, AdviceItem. Code that
        /// reaches them through Tables by index depends on that order.
        /// </summary>
        public AdvicePacketCollection()
        {
            // The DataSetName is fixed here, so each instance, including clones, carries the same
            // name.
            DataSetName = "AdvicePacketCollection";
            _tableAdvicePacket = new AdvicePacketDataTable();
            Tables.Add(_tableAdvicePacket);
            _tableAdviceValue = new AdviceValueDataTable();
            Tables.Add(_tableAdviceValue);
            _tableAdviceItem = new AdviceItemDataTable();
            Tables.Add(_tableAdviceItem);
        }

        /// <summary>
        /// These properties return the fields set in the constructor and never create tables, so
        /// each collection has exactly one instance of each table.
        /// </summary>
        public AdvicePacketDataTable AdvicePacket { get { return _tableAdvicePacket; } }

        public AdviceValueDataTable AdviceValue { get { return _tableAdviceValue; } }

        public AdviceItemDataTable AdviceItem { get { return _tableAdviceItem; } }

        /// <summary>
        /// Returns a fresh, empty collection built by the constructor rather than copying this one.
        /// The clone has the constructor's three tables and columns, but none of the rows, and no
        /// columns or tables added to this instance after construction.
        /// </summary>
        public override DataSet Clone()
        {
            return new AdvicePacketCollection();
        }

        /// <summary>The AdvicePacket table.</summary>
        [Serializable]
        public partial class AdvicePacketDataTable : TypedTableBase<AdvicePacketRow>
        {
            /// <summary>
            /// Each field points at one column of this table and is the key the row properties
            /// index by. The fields must be rebound whenever the table's column objects are
            /// replaced.
            /// </summary>
            private DataColumn _columnGRCAdvicePacketId;
            private DataColumn _columnGRCAdviceId;
            private DataColumn _columnPacketNo;
            private DataColumn _columnPacketDocNo;
            private DataColumn _columnStatusDisplay;

            /// <summary>
            /// Every column is created without a default value, so a new row starts with DBNull in
            /// all five columns until each is set.
            /// </summary>
            public AdvicePacketDataTable()
            {
                TableName = "AdvicePacket";
                _columnGRCAdvicePacketId = new DataColumn("GRCAdvicePacketId", typeof(string));
                Columns.Add(_columnGRCAdvicePacketId);
                _columnGRCAdviceId = new DataColumn("GRCAdviceId", typeof(string));
                Columns.Add(_columnGRCAdviceId);
                _columnPacketNo = new DataColumn("PacketNo", typeof(string));
                Columns.Add(_columnPacketNo);
                _columnPacketDocNo = new DataColumn("PacketDocNo", typeof(string));
                Columns.Add(_columnPacketDocNo);
                _columnStatusDisplay = new DataColumn("StatusDisplay", typeof(string));
                Columns.Add(_columnStatusDisplay);
            }

            /// <summary>
            /// Deserialization restores the columns from the stream rather than running the public
            /// constructor, so InitVars must run afterwards or the column fields would stay null.
            /// </summary>
            protected AdvicePacketDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Looks each column up by name. A column missing from Columns leaves its field null,
            /// and any row property that uses that field then fails.
            /// </summary>
            internal void InitVars()
            {
                _columnGRCAdvicePacketId = Columns["GRCAdvicePacketId"];
                _columnGRCAdviceId = Columns["GRCAdviceId"];
                _columnPacketNo = Columns["PacketNo"];
                _columnPacketDocNo = Columns["PacketDocNo"];
                _columnStatusDisplay = Columns["StatusDisplay"];
            }

            public DataColumn GRCAdvicePacketIdColumn { get { return _columnGRCAdvicePacketId; } }
            public DataColumn GRCAdviceIdColumn { get { return _columnGRCAdviceId; } }
            public DataColumn PacketNoColumn { get { return _columnPacketNo; } }
            public DataColumn PacketDocNoColumn { get { return _columnPacketDocNo; } }
            public DataColumn StatusDisplayColumn { get { return _columnStatusDisplay; } }

            /// <summary>
            /// Count is read directly from Rows.Count, so it includes rows in every state the Rows
            /// collection holds, such as those marked deleted but not yet accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The indexer casts the stored row to AdvicePacketRow. An index outside 0 to Count-1
            /// throws, as Rows does.
            /// </summary>
            public AdvicePacketRow this[int index] { get { return (AdvicePacketRow)Rows[index]; } }

            /// <summary>
            /// NewRow calls NewRowFromBuilder below, which is why this cast succeeds. The row
            /// returned has this table's schema but stays detached until AddAdvicePacketRow is
            /// called.
            /// </summary>
            public AdvicePacketRow NewAdvicePacketRow() { return (AdvicePacketRow)NewRow(); }

            /// <summary>
            /// Nothing prevents a second row with the same GRCAdvicePacketId, because the table has
            /// no primary key or unique constraint.
            /// </summary>
            public void AddAdvicePacketRow(AdvicePacketRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove detaches the row immediately instead of marking it deleted, so the
            /// removal leaves no deleted row behind in the table's change tracking.
            /// </summary>
            public void RemoveAdvicePacketRow(AdvicePacketRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone builds the copy through CreateInstance and then gives it copies of this
            /// table's columns. The field values stored by the new instance's constructor therefore
            /// no longer match the clone's column objects.
            /// </summary>
            public override DataTable Clone()
            {
                // InitVars on the clone rebinds its fields to the clone's own columns by name, so
                // its row accessors never read through columns that belong to another table.
                AdvicePacketDataTable clone = (AdvicePacketDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Used by the base class when it needs a new instance of this table type, for example
            /// during Clone.
            /// </summary>
            protected override DataTable CreateInstance() { return new AdvicePacketDataTable(); }

            /// <summary>
            /// Makes every row this table creates an AdvicePacketRow, which the casts in the
            /// indexer and in NewAdvicePacketRow rely on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AdvicePacketRow(builder); }

            /// <summary>
            /// Reports the row class to the base table, which uses it when it needs typed row
            /// arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(AdvicePacketRow); }
        }

        /// <summary>A row of the AdvicePacket table.</summary>
        public partial class AdvicePacketRow : DataRow
        {
            /// <summary>
            /// Cached once at construction, so each property reaches its column through this
            /// table's fields without casting Table again.
            /// </summary>
            private readonly AdvicePacketDataTable _table;

            /// <summary>
            /// Called only through the table's NewRowFromBuilder, so Table is always an
            /// AdvicePacketDataTable at this point.
            /// </summary>
            internal AdvicePacketRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (AdvicePacketDataTable)Table;
            }

            /// <summary>
            /// The getter casts the cell to string. On a DBNull cell the cast throws, so callers
            /// should test IsGRCAdvicePacketIdNull first.
            /// </summary>
            public string GRCAdvicePacketId
            {
                get { return (string)this[_table.GRCAdvicePacketIdColumn]; }
                set { this[_table.GRCAdvicePacketIdColumn] = value; }
            }

            /// <summary>
            /// The Is...Null and Set...Null pairs exist because DBNull cannot be read through the
            /// typed getters. Set...Null stores Convert.DBNull, which is DBNull.Value.
            /// </summary>
            public bool IsGRCAdvicePacketIdNull() { return IsNull(_table.GRCAdvicePacketIdColumn); }

            public void SetGRCAdvicePacketIdNull() { this[_table.GRCAdvicePacketIdColumn] = Convert.DBNull; }

            public string GRCAdviceId
            {
                get { return (string)this[_table.GRCAdviceIdColumn]; }
                set { this[_table.GRCAdviceIdColumn] = value; }
            }

            public bool IsGRCAdviceIdNull() { return IsNull(_table.GRCAdviceIdColumn); }

            public void SetGRCAdviceIdNull() { this[_table.GRCAdviceIdColumn] = Convert.DBNull; }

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
            /// StatusDisplay is a plain string column that holds whatever text it is given; this
            /// table neither derives it nor checks it.
            /// </summary>
            public string StatusDisplay
            {
                get { return (string)this[_table.StatusDisplayColumn]; }
                set { this[_table.StatusDisplayColumn] = value; }
            }

            public bool IsStatusDisplayNull() { return IsNull(_table.StatusDisplayColumn); }

            public void SetStatusDisplayNull() { this[_table.StatusDisplayColumn] = Convert.DBNull; }
        }

        /// <summary>The AdviceValue table.</summary>
        [Serializable]
        public partial class AdviceValueDataTable : TypedTableBase<AdviceValueRow>
        {
            /// <summary>
            /// Columns of the value lines shown for an advice, keyed only by the GRCAdviceId
            /// string.
            /// </summary>
            private DataColumn _columnGRCAdviceId;
            private DataColumn _columnDisplayOrder;
            private DataColumn _columnParticulars;
            private DataColumn _columnValue;
            private DataColumn _columnIsTotal;

            public AdviceValueDataTable()
            {
                TableName = "AdviceValue";
                _columnGRCAdviceId = new DataColumn("GRCAdviceId", typeof(string));
                Columns.Add(_columnGRCAdviceId);
                // DisplayOrder is an int column, but the table applies no sort, so rows keep the
                // order they were added unless a caller sorts or filters a view.
                _columnDisplayOrder = new DataColumn("DisplayOrder", typeof(int));
                Columns.Add(_columnDisplayOrder);
                _columnParticulars = new DataColumn("Particulars", typeof(string));
                Columns.Add(_columnParticulars);
                _columnValue = new DataColumn("Value", typeof(decimal));
                Columns.Add(_columnValue);
                // IsTotal is stored as an int rather than a bool, so callers compare numbers and
                // the table does not restrict the values stored.
                _columnIsTotal = new DataColumn("IsTotal", typeof(int));
                Columns.Add(_columnIsTotal);
            }

            /// <summary>
            /// As with the packet table, deserialized columns need InitVars to rebind the cached
            /// column fields.
            /// </summary>
            protected AdviceValueDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Lookups use the exact names given in the constructor, so renaming a column there
            /// without changing it here leaves that field null.
            /// </summary>
            internal void InitVars()
            {
                _columnGRCAdviceId = Columns["GRCAdviceId"];
                _columnDisplayOrder = Columns["DisplayOrder"];
                _columnParticulars = Columns["Particulars"];
                _columnValue = Columns["Value"];
                _columnIsTotal = Columns["IsTotal"];
            }

            public DataColumn GRCAdviceIdColumn { get { return _columnGRCAdviceId; } }
            public DataColumn DisplayOrderColumn { get { return _columnDisplayOrder; } }
            public DataColumn ParticularsColumn { get { return _columnParticulars; } }
            public DataColumn ValueColumn { get { return _columnValue; } }
            public DataColumn IsTotalColumn { get { return _columnIsTotal; } }

            public int Count { get { return Rows.Count; } }

            public AdviceValueRow this[int index] { get { return (AdviceValueRow)Rows[index]; } }

            /// <summary>
            /// The new row stays detached until AddAdviceValueRow adds it; reading DisplayOrder,
            /// Value or IsTotal before they are set throws, because unset cells hold DBNull.
            /// </summary>
            public AdviceValueRow NewAdviceValueRow() { return (AdviceValueRow)NewRow(); }

            public void AddAdviceValueRow(AdviceValueRow row) { Rows.Add(row); }

            public void RemoveAdviceValueRow(AdviceValueRow row) { Rows.Remove(row); }

            /// <summary>
            /// Rebinding after base.Clone is what keeps the clone's accessors on the clone's own
            /// columns.
            /// </summary>
            public override DataTable Clone()
            {
                AdviceValueDataTable clone = (AdviceValueDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Supplies a correctly typed instance whenever the base class needs one.
            /// </summary>
            protected override DataTable CreateInstance() { return new AdviceValueDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AdviceValueRow(builder); }

            protected override Type GetRowType() { return typeof(AdviceValueRow); }
        }

        /// <summary>A row of the AdviceValue table.</summary>
        public partial class AdviceValueRow : DataRow
        {
            /// <summary>
            /// Holds the owning table so the properties can reach its column fields.
            /// </summary>
            private readonly AdviceValueDataTable _table;

            internal AdviceValueRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (AdviceValueDataTable)Table;
            }

            public string GRCAdviceId
            {
                get { return (string)this[_table.GRCAdviceIdColumn]; }
                set { this[_table.GRCAdviceIdColumn] = value; }
            }

            public bool IsGRCAdviceIdNull() { return IsNull(_table.GRCAdviceIdColumn); }

            public void SetGRCAdviceIdNull() { this[_table.GRCAdviceIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Casting a DBNull cell to int throws, so on rows that may have no order the getter
            /// must be guarded by IsDisplayOrderNull.
            /// </summary>
            public int DisplayOrder
            {
                get { return (int)this[_table.DisplayOrderColumn]; }
                set { this[_table.DisplayOrderColumn] = value; }
            }

            public bool IsDisplayOrderNull() { return IsNull(_table.DisplayOrderColumn); }

            public void SetDisplayOrderNull() { this[_table.DisplayOrderColumn] = Convert.DBNull; }

            public string Particulars
            {
                get { return (string)this[_table.ParticularsColumn]; }
                set { this[_table.ParticularsColumn] = value; }
            }

            public bool IsParticularsNull() { return IsNull(_table.ParticularsColumn); }

            public void SetParticularsNull() { this[_table.ParticularsColumn] = Convert.DBNull; }

            /// <summary>
            /// Value is decimal, so amounts keep decimal precision; an unset cell must be tested
            /// with IsValueNull before reading.
            /// </summary>
            public decimal Value
            {
                get { return (decimal)this[_table.ValueColumn]; }
                set { this[_table.ValueColumn] = value; }
            }

            public bool IsValueNull() { return IsNull(_table.ValueColumn); }

            public void SetValueNull() { this[_table.ValueColumn] = Convert.DBNull; }

            /// <summary>
            /// Returns the raw int without turning it into a bool; a DBNull cell throws on the
            /// cast.
            /// </summary>
            public int IsTotal
            {
                get { return (int)this[_table.IsTotalColumn]; }
                set { this[_table.IsTotalColumn] = value; }
            }

            /// <summary>
            /// Tells an unset IsTotal apart from a zero one, which the int getter cannot do since
            /// it throws on DBNull.
            /// </summary>
            public bool IsIsTotalNull() { return IsNull(_table.IsTotalColumn); }

            public void SetIsTotalNull() { this[_table.IsTotalColumn] = Convert.DBNull; }
        }

        /// <summary>The AdviceItem table.</summary>
        [Serializable]
        public partial class AdviceItemDataTable : TypedTableBase<AdviceItemRow>
        {
            /// <summary>
            /// Item columns carry GRCAdviceId and GRCAdvicePacketId as plain strings; no
            /// DataRelation ties an item to its packet row, so grouping by packet has to match
            /// these values.
            /// </summary>
            private DataColumn _columnGRCAdviceItemId;
            private DataColumn _columnGRCAdviceId;
            private DataColumn _columnGRCAdvicePacketId;
            private DataColumn _columnBarCode;
            private DataColumn _columnItemName;
            private DataColumn _columnSendQty;
            private DataColumn _columnReceiveQty;
            private DataColumn _columnDamageQty;
            private DataColumn _columnAdviceRate;
            private DataColumn _columnAdviceAmt;
            private DataColumn _columnAdviceChgAmt;
            private DataColumn _columnAdviceTaxAmt;
            private DataColumn _columnAdviceEffAmt;
            private DataColumn _columnDivision;
            private DataColumn _columnSection;
            private DataColumn _columnDepartment;
            private DataColumn _columnArticle;
            private DataColumn _columnLRemarks;

            /// <summary>
            /// Eighteen columns are created in a fixed order; none has a default value, so every
            /// cell of a new row starts as DBNull.
            /// </summary>
            public AdviceItemDataTable()
            {
                TableName = "AdviceItem";
                _columnGRCAdviceItemId = new DataColumn("GRCAdviceItemId", typeof(string));
                Columns.Add(_columnGRCAdviceItemId);
                _columnGRCAdviceId = new DataColumn("GRCAdviceId", typeof(string));
                Columns.Add(_columnGRCAdviceId);
                _columnGRCAdvicePacketId = new DataColumn("GRCAdvicePacketId", typeof(string));
                Columns.Add(_columnGRCAdvicePacketId);
                _columnBarCode = new DataColumn("BarCode", typeof(string));
                Columns.Add(_columnBarCode);
                _columnItemName = new DataColumn("ItemName", typeof(string));
                Columns.Add(_columnItemName);
                // The three quantities are separate decimal columns; the table keeps no rule tying
                // send, receive and damage quantities together.
                _columnSendQty = new DataColumn("SendQty", typeof(decimal));
                Columns.Add(_columnSendQty);
                _columnReceiveQty = new DataColumn("ReceiveQty", typeof(decimal));
                Columns.Add(_columnReceiveQty);
                _columnDamageQty = new DataColumn("DamageQty", typeof(decimal));
                Columns.Add(_columnDamageQty);
                // Rate and the amount columns are stored values, not expression columns. AdviceAmt
                // is therefore never recomputed from AdviceRate and a quantity inside this table.
                _columnAdviceRate = new DataColumn("AdviceRate", typeof(decimal));
                Columns.Add(_columnAdviceRate);
                _columnAdviceAmt = new DataColumn("AdviceAmt", typeof(decimal));
                Columns.Add(_columnAdviceAmt);
                _columnAdviceChgAmt = new DataColumn("AdviceChgAmt", typeof(decimal));
                Columns.Add(_columnAdviceChgAmt);
                _columnAdviceTaxAmt = new DataColumn("AdviceTaxAmt", typeof(decimal));
                Columns.Add(_columnAdviceTaxAmt);
                _columnAdviceEffAmt = new DataColumn("AdviceEffAmt", typeof(decimal));
                Columns.Add(_columnAdviceEffAmt);
                _columnDivision = new DataColumn("Division", typeof(string));
                Columns.Add(_columnDivision);
                _columnSection = new DataColumn("Section", typeof(string));
                Columns.Add(_columnSection);
                _columnDepartment = new DataColumn("Department", typeof(string));
                Columns.Add(_columnDepartment);
                _columnArticle = new DataColumn("Article", typeof(string));
                Columns.Add(_columnArticle);
                _columnLRemarks = new DataColumn("LRemarks", typeof(string));
                Columns.Add(_columnLRemarks);
            }

            /// <summary>
            /// Deserialized columns must be rebound through InitVars, or every item accessor would
            /// index with a null column.
            /// </summary>
            protected AdviceItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// All eighteen lookups run by name; the list has to stay in step with the constructor
            /// when a column is added or renamed.
            /// </summary>
            internal void InitVars()
            {
                _columnGRCAdviceItemId = Columns["GRCAdviceItemId"];
                _columnGRCAdviceId = Columns["GRCAdviceId"];
                _columnGRCAdvicePacketId = Columns["GRCAdvicePacketId"];
                _columnBarCode = Columns["BarCode"];
                _columnItemName = Columns["ItemName"];
                _columnSendQty = Columns["SendQty"];
                _columnReceiveQty = Columns["ReceiveQty"];
                _columnDamageQty = Columns["DamageQty"];
                _columnAdviceRate = Columns["AdviceRate"];
                _columnAdviceAmt = Columns["AdviceAmt"];
                _columnAdviceChgAmt = Columns["AdviceChgAmt"];
                _columnAdviceTaxAmt = Columns["AdviceTaxAmt"];
                _columnAdviceEffAmt = Columns["AdviceEffAmt"];
                _columnDivision = Columns["Division"];
                _columnSection = Columns["Section"];
                _columnDepartment = Columns["Department"];
                _columnArticle = Columns["Article"];
                _columnLRemarks = Columns["LRemarks"];
            }

            public DataColumn GRCAdviceItemIdColumn { get { return _columnGRCAdviceItemId; } }
            public DataColumn GRCAdviceIdColumn { get { return _columnGRCAdviceId; } }
            public DataColumn GRCAdvicePacketIdColumn { get { return _columnGRCAdvicePacketId; } }
            public DataColumn BarCodeColumn { get { return _columnBarCode; } }
            public DataColumn ItemNameColumn { get { return _columnItemName; } }
            public DataColumn SendQtyColumn { get { return _columnSendQty; } }
            public DataColumn ReceiveQtyColumn { get { return _columnReceiveQty; } }
            public DataColumn DamageQtyColumn { get { return _columnDamageQty; } }
            public DataColumn AdviceRateColumn { get { return _columnAdviceRate; } }
            public DataColumn AdviceAmtColumn { get { return _columnAdviceAmt; } }
            public DataColumn AdviceChgAmtColumn { get { return _columnAdviceChgAmt; } }
            public DataColumn AdviceTaxAmtColumn { get { return _columnAdviceTaxAmt; } }
            public DataColumn AdviceEffAmtColumn { get { return _columnAdviceEffAmt; } }
            public DataColumn DivisionColumn { get { return _columnDivision; } }
            public DataColumn SectionColumn { get { return _columnSection; } }
            public DataColumn DepartmentColumn { get { return _columnDepartment; } }
            public DataColumn ArticleColumn { get { return _columnArticle; } }
            public DataColumn LRemarksColumn { get { return _columnLRemarks; } }

            /// <summary>
            /// Counts every row in Rows, whatever its state.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public AdviceItemRow this[int index] { get { return (AdviceItemRow)Rows[index]; } }

            /// <summary>
            /// The new item row is detached and entirely DBNull; the caller fills it and then calls
            /// AddAdviceItemRow.
            /// </summary>
            public AdviceItemRow NewAdviceItemRow() { return (AdviceItemRow)NewRow(); }

            public void AddAdviceItemRow(AdviceItemRow row) { Rows.Add(row); }

            public void RemoveAdviceItemRow(AdviceItemRow row) { Rows.Remove(row); }

            /// <summary>
            /// Rebinding after base.Clone keeps the clone's eighteen fields on its own columns
            /// rather than on column objects that are no longer in its Columns.
            /// </summary>
            public override DataTable Clone()
            {
                AdviceItemDataTable clone = (AdviceItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new AdviceItemDataTable(); }

            /// <summary>
            /// Makes this table's rows AdviceItemRow instances, which the casts elsewhere in this
            /// table depend on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AdviceItemRow(builder); }

            protected override Type GetRowType() { return typeof(AdviceItemRow); }
        }

        /// <summary>A row of the AdviceItem table.</summary>
        public partial class AdviceItemRow : DataRow
        {
            /// <summary>
            /// Fixed at construction to the owning table, whose column fields every property uses.
            /// </summary>
            private readonly AdviceItemDataTable _table;

            internal AdviceItemRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (AdviceItemDataTable)Table;
            }

            /// <summary>
            /// All string getters throw on DBNull because of the cast; IsGRCAdviceItemIdNull guards
            /// the read.
            /// </summary>
            public string GRCAdviceItemId
            {
                get { return (string)this[_table.GRCAdviceItemIdColumn]; }
                set { this[_table.GRCAdviceItemIdColumn] = value; }
            }

            public bool IsGRCAdviceItemIdNull() { return IsNull(_table.GRCAdviceItemIdColumn); }

            public void SetGRCAdviceItemIdNull() { this[_table.GRCAdviceItemIdColumn] = Convert.DBNull; }

            public string GRCAdviceId
            {
                get { return (string)this[_table.GRCAdviceIdColumn]; }
                set { this[_table.GRCAdviceIdColumn] = value; }
            }

            public bool IsGRCAdviceIdNull() { return IsNull(_table.GRCAdviceIdColumn); }

            public void SetGRCAdviceIdNull() { this[_table.GRCAdviceIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Holds the packet id as a string that callers compare with
            /// AdvicePacketRow.GRCAdvicePacketId to find an item's packet.
            /// </summary>
            public string GRCAdvicePacketId
            {
                get { return (string)this[_table.GRCAdvicePacketIdColumn]; }
                set { this[_table.GRCAdvicePacketIdColumn] = value; }
            }

            public bool IsGRCAdvicePacketIdNull() { return IsNull(_table.GRCAdvicePacketIdColumn); }

            public void SetGRCAdvicePacketIdNull() { this[_table.GRCAdvicePacketIdColumn] = Convert.DBNull; }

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
            /// A quantity not yet entered is DBNull, not zero; IsSendQtyNull tells the two apart,
            /// and the getter throws on the former.
            /// </summary>
            public decimal SendQty
            {
                get { return (decimal)this[_table.SendQtyColumn]; }
                set { this[_table.SendQtyColumn] = value; }
            }

            public bool IsSendQtyNull() { return IsNull(_table.SendQtyColumn); }

            public void SetSendQtyNull() { this[_table.SendQtyColumn] = Convert.DBNull; }

            public decimal ReceiveQty
            {
                get { return (decimal)this[_table.ReceiveQtyColumn]; }
                set { this[_table.ReceiveQtyColumn] = value; }
            }

            public bool IsReceiveQtyNull() { return IsNull(_table.ReceiveQtyColumn); }

            public void SetReceiveQtyNull() { this[_table.ReceiveQtyColumn] = Convert.DBNull; }

            public decimal DamageQty
            {
                get { return (decimal)this[_table.DamageQtyColumn]; }
                set { this[_table.DamageQtyColumn] = value; }
            }

            public bool IsDamageQtyNull() { return IsNull(_table.DamageQtyColumn); }

            public void SetDamageQtyNull() { this[_table.DamageQtyColumn] = Convert.DBNull; }

            /// <summary>
            /// The rate is read back exactly as stored; nothing in this row multiplies it by a
            /// quantity.
            /// </summary>
            public decimal AdviceRate
            {
                get { return (decimal)this[_table.AdviceRateColumn]; }
                set { this[_table.AdviceRateColumn] = value; }
            }

            public bool IsAdviceRateNull() { return IsNull(_table.AdviceRateColumn); }

            public void SetAdviceRateNull() { this[_table.AdviceRateColumn] = Convert.DBNull; }

            /// <summary>
            /// AdviceAmt is an independent stored value; setting rate or quantity does not change
            /// it.
            /// </summary>
            public decimal AdviceAmt
            {
                get { return (decimal)this[_table.AdviceAmtColumn]; }
                set { this[_table.AdviceAmtColumn] = value; }
            }

            public bool IsAdviceAmtNull() { return IsNull(_table.AdviceAmtColumn); }

            public void SetAdviceAmtNull() { this[_table.AdviceAmtColumn] = Convert.DBNull; }

            public decimal AdviceChgAmt
            {
                get { return (decimal)this[_table.AdviceChgAmtColumn]; }
                set { this[_table.AdviceChgAmtColumn] = value; }
            }

            public bool IsAdviceChgAmtNull() { return IsNull(_table.AdviceChgAmtColumn); }

            public void SetAdviceChgAmtNull() { this[_table.AdviceChgAmtColumn] = Convert.DBNull; }

            public decimal AdviceTaxAmt
            {
                get { return (decimal)this[_table.AdviceTaxAmtColumn]; }
                set { this[_table.AdviceTaxAmtColumn] = value; }
            }

            public bool IsAdviceTaxAmtNull() { return IsNull(_table.AdviceTaxAmtColumn); }

            public void SetAdviceTaxAmtNull() { this[_table.AdviceTaxAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// AdviceEffAmt is stored like the other amounts and is not calculated here from
            /// AdviceAmt, AdviceChgAmt or AdviceTaxAmt.
            /// </summary>
            public decimal AdviceEffAmt
            {
                get { return (decimal)this[_table.AdviceEffAmtColumn]; }
                set { this[_table.AdviceEffAmtColumn] = value; }
            }

            public bool IsAdviceEffAmtNull() { return IsNull(_table.AdviceEffAmtColumn); }

            public void SetAdviceEffAmtNull() { this[_table.AdviceEffAmtColumn] = Convert.DBNull; }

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

            /// <summary>
            /// LRemarks is free text; an empty string and DBNull are different states, and only the
            /// latter makes IsLRemarksNull return true.
            /// </summary>
            public string LRemarks
            {
                get { return (string)this[_table.LRemarksColumn]; }
                set { this[_table.LRemarksColumn] = value; }
            }

            public bool IsLRemarksNull() { return IsNull(_table.LRemarksColumn); }

            /// <summary>
            /// Clearing a column stores DBNull.Value, after which the matching getter throws until
            /// a value is assigned again.
            /// </summary>
            public void SetLRemarksNull() { this[_table.LRemarksColumn] = Convert.DBNull; }
        }
    }
}
