/*
 * Builds an in-memory DataSet for printing a POS order, holding ten typed tables that the
 * constructor creates and registers in a fixed order. Each table class has a matching row class,
 * and its NewRowFromBuilder override makes every row it creates that type, so the table's indexer
 * and New...Row method can cast without error. Rows are added by creating a detached row with
 * New...Row, setting its values and attaching it with Add...Row. The report then reads the tables
 * by property, name or position. The nested types are distinct from the identically named ones in
 * other document classes.
 */
using System;
using System.Data;

namespace NPOS.Types.Reporting.POS
{
    /// <summary>
    /// POS order document.
    /// </summary>
    [Serializable]
    public partial class POSOrderDocumentData : DataSet
    {
        /// <summary>
        /// Each field is set in the constructor and returned by its property, so typed access and
        /// Tables share one table object per name.
        /// </summary>
        private v_Report_POSOrderDataTable _tablev_Report_POSOrder;
        private v_Report_POSOrderItemDataTable _tablev_Report_POSOrderItem;
        private v_Report_ItemDataTable _tablev_Report_Item;
        private v_Report_ItemGroupDataTable _tablev_Report_ItemGroup;
        private v_CustomerDataTable _tablev_Customer;
        private v_SalesPersonDataTable _tablev_SalesPerson;
        private DistinctSalesPersonDataTable _tableDistinctSalesPerson;
        private UOMWiseCountsDataTable _tableUOMWiseCounts;
        private v_LPCardDataTable _tablev_LPCard;
        private v_Report_POSOrder_DepositDataTable _tablev_Report_POSOrder_Deposit;

        /// <summary>
        /// Adds the tables in this order, which fixes their positions: Tables[0] v_Report_POSOrder,
        /// [1] v_Report_POSOrderItem, [2] v_Report_Item, [3] v_Report_ItemGroup, [4] v_Customer,
        /// [5] v_SalesPerson, [6] DistinctSalesPerson, [7] UOMWiseCounts, [8] v_LPCard and [9]
        /// v_Report_POSOrder_Deposit. Code that reads by index gets a different table if a new one
        /// is inserted earlier in this sequence.
        /// </summary>
        public POSOrderDocumentData()
        {
            // Becomes the root element name when the set is written to or read from XML.
            DataSetName = "POSOrderDocumentData";
            // Each table is created fresh because Tables.Add throws for a DataTable that already
            // belongs to a DataSet, and also for a repeated table name.
            _tablev_Report_POSOrder = new v_Report_POSOrderDataTable();
            Tables.Add(_tablev_Report_POSOrder);
            _tablev_Report_POSOrderItem = new v_Report_POSOrderItemDataTable();
            Tables.Add(_tablev_Report_POSOrderItem);
            // Table names only need to differ within this set. This v_Report_Item and the one in
            // the void bill document can coexist because each set has its own Tables collection.
            _tablev_Report_Item = new v_Report_ItemDataTable();
            Tables.Add(_tablev_Report_Item);
            _tablev_Report_ItemGroup = new v_Report_ItemGroupDataTable();
            Tables.Add(_tablev_Report_ItemGroup);
            _tablev_Customer = new v_CustomerDataTable();
            Tables.Add(_tablev_Customer);
            _tablev_SalesPerson = new v_SalesPersonDataTable();
            Tables.Add(_tablev_SalesPerson);
            // DistinctSalesPerson and UOMWiseCounts are registered like the rest, and their table
            // constructors set only the name. The constructor defines no relations between any of
            // the tables.
            _tableDistinctSalesPerson = new DistinctSalesPersonDataTable();
            Tables.Add(_tableDistinctSalesPerson);
            _tableUOMWiseCounts = new UOMWiseCountsDataTable();
            Tables.Add(_tableUOMWiseCounts);
            _tablev_LPCard = new v_LPCardDataTable();
            Tables.Add(_tablev_LPCard);
            _tablev_Report_POSOrder_Deposit = new v_Report_POSOrder_DepositDataTable();
            // The last table added, at Tables[9]; appending another table after it leaves all
            // earlier indexes unchanged.
            Tables.Add(_tablev_Report_POSOrder_Deposit);
        }

        /// <summary>
        /// Typed shortcut to Tables[0]; Tables["v_Report_POSOrder"] yields the same object, typed
        /// only as DataTable.
        /// </summary>
        public v_Report_POSOrderDataTable v_Report_POSOrder { get { return _tablev_Report_POSOrder; } }

        public v_Report_POSOrderItemDataTable v_Report_POSOrderItem { get { return _tablev_Report_POSOrderItem; } }

        public v_Report_ItemDataTable v_Report_Item { get { return _tablev_Report_Item; } }

        public v_Report_ItemGroupDataTable v_Report_ItemGroup { get { return _tablev_Report_ItemGroup; } }

        public v_CustomerDataTable v_Customer { get { return _tablev_Customer; } }

        public v_SalesPersonDataTable v_SalesPerson { get { return _tablev_SalesPerson; } }

        /// <summary>
        /// The constructor defines no relation between this table and v_SalesPerson, so each one
        /// holds only the rows added to it.
        /// </summary>
        public DistinctSalesPersonDataTable DistinctSalesPerson { get { return _tableDistinctSalesPerson; } }

        public UOMWiseCountsDataTable UOMWiseCounts { get { return _tableUOMWiseCounts; } }

        public v_LPCardDataTable v_LPCard { get { return _tablev_LPCard; } }

        public v_Report_POSOrder_DepositDataTable v_Report_POSOrder_Deposit { get { return _tablev_Report_POSOrder_Deposit; } }

        /// <summary>
        /// Builds a fresh POSOrderDocumentData instead of using base.Clone. The copy has ten empty
        /// tables and the constructor's DataSetName; rows, and anything added to this instance
        /// after construction, are left behind.
        /// </summary>
        public override DataSet Clone()
        {
            return new POSOrderDocumentData();
        }

        /// <summary>The v_Report_POSOrder table.</summary>
        [Serializable]
        public partial class v_Report_POSOrderDataTable : TypedTableBase<v_Report_POSOrderRow>
        {

            /// <summary>
            /// Sets only the name v_Report_POSOrder, which is the key this table is found under in
            /// Tables.
            /// </summary>
            public v_Report_POSOrderDataTable()
            {
                TableName = "v_Report_POSOrder";
            }

            /// <summary>
            /// Deserialization path: the base constructor rebuilds the table from the serialized
            /// info first, so InitVars runs on the restored table.
            /// </summary>
            protected v_Report_POSOrderDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Does nothing as written. It runs after deserialization and after Clone, so setup
            /// that both a restored table and a cloned table need would go here.
            /// </summary>
            internal void InitVars()
            {
            }


            /// <summary>
            /// Counts every row in Rows, including Deleted ones until changes are accepted; on an
            /// empty table it gives 0, and the indexer then has no valid position.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Zero-based: with 3 rows, only 0 to 2 are valid, and any other index makes Rows
            /// throw. The cast relies on NewRowFromBuilder.
            /// </summary>
            public v_Report_POSOrderRow this[int index] { get { return (v_Report_POSOrderRow)Rows[index]; } }

            /// <summary>
            /// Returns a detached row carrying this table's columns. Values can be set on it before
            /// it is added, and Count stays the same until Addv_Report_POSOrderRow is called.
            /// </summary>
            public v_Report_POSOrderRow Newv_Report_POSOrderRow() { return (v_Report_POSOrderRow)NewRow(); }

            /// <summary>
            /// Rows.Add throws for a row already attached to any table and for a row made by
            /// another table's NewRow.
            /// </summary>
            public void Addv_Report_POSOrderRow(v_Report_POSOrderRow row) { Rows.Add(row); }

            /// <summary>
            /// Takes the row out of Rows entirely, unlike DataRow.Delete, which leaves the row
            /// marked Deleted until AcceptChanges.
            /// </summary>
            public void Removev_Report_POSOrderRow(v_Report_POSOrderRow row) { Rows.Remove(row); }

            /// <summary>
            /// The base copies columns and constraints without rows and builds the copy through
            /// CreateInstance, so the cast to v_Report_POSOrderDataTable holds.
            /// </summary>
            public override DataTable Clone()
            {
                v_Report_POSOrderDataTable clone = (v_Report_POSOrderDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Gives the base class an instance of this exact type when it copies the table.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_Report_POSOrderDataTable(); }

            /// <summary>
            /// Every row the table creates passes through here, which is what makes each row a
            /// v_Report_POSOrderRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_POSOrderRow(builder); }

            /// <summary>
            /// Tells the base DataTable which row class to use when it creates arrays of rows.
            /// </summary>
            protected override Type GetRowType() { return typeof(v_Report_POSOrderRow); }
        }

        /// <summary>A row of the v_Report_POSOrder table.</summary>
        public partial class v_Report_POSOrderRow : DataRow
        {
            /// <summary>
            /// The owning table as its typed class, taken from Table at construction.
            /// </summary>
            private readonly v_Report_POSOrderDataTable _table;

            /// <summary>
            /// The base constructor binds the row to the table that supplied the builder before
            /// this body runs, so Table is set and the cast matches that table.
            /// </summary>
            internal v_Report_POSOrderRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_POSOrderDataTable)Table;
            }
        }

        /// <summary>The v_Report_POSOrderItem table.</summary>
        [Serializable]
        public partial class v_Report_POSOrderItemDataTable : TypedTableBase<v_Report_POSOrderItemRow>
        {

            /// <summary>
            /// Named v_Report_POSOrderItem, at Tables[1].
            /// </summary>
            public v_Report_POSOrderItemDataTable()
            {
                TableName = "v_Report_POSOrderItem";
            }

            protected v_Report_POSOrderItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_Report_POSOrderItemRow this[int index] { get { return (v_Report_POSOrderItemRow)Rows[index]; } }

            public v_Report_POSOrderItemRow Newv_Report_POSOrderItemRow() { return (v_Report_POSOrderItemRow)NewRow(); }

            /// <summary>
            /// A row must go to the table whose New...Row created it; adding a row made by
            /// v_Report_POSOrder to this table, for example, throws.
            /// </summary>
            public void Addv_Report_POSOrderItemRow(v_Report_POSOrderItemRow row) { Rows.Add(row); }

            public void Removev_Report_POSOrderItemRow(v_Report_POSOrderItemRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_Report_POSOrderItemDataTable clone = (v_Report_POSOrderItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_POSOrderItemDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_POSOrderItemRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_POSOrderItemRow); }
        }

        /// <summary>A row of the v_Report_POSOrderItem table.</summary>
        public partial class v_Report_POSOrderItemRow : DataRow
        {
            private readonly v_Report_POSOrderItemDataTable _table;

            internal v_Report_POSOrderItemRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_POSOrderItemDataTable)Table;
            }
        }

        /// <summary>The v_Report_Item table.</summary>
        [Serializable]
        public partial class v_Report_ItemDataTable : TypedTableBase<v_Report_ItemRow>
        {

            /// <summary>
            /// Named v_Report_Item, at Tables[2]. This is not
            /// POSBillVoidDocumentData.v_Report_ItemDataTable: the two share a name but are
            /// unrelated types, so one cannot be cast to the other.
            /// </summary>
            public v_Report_ItemDataTable()
            {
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

            /// <summary>
            /// Rows of this table cannot be added to the void bill document's v_Report_Item table,
            /// or the reverse, because Rows.Add rejects rows built by another table.
            /// </summary>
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

        /// <summary>The v_Report_ItemGroup table.</summary>
        [Serializable]
        public partial class v_Report_ItemGroupDataTable : TypedTableBase<v_Report_ItemGroupRow>
        {

            /// <summary>
            /// Named v_Report_ItemGroup, at Tables[3].
            /// </summary>
            public v_Report_ItemGroupDataTable()
            {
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

        /// <summary>The v_Customer table.</summary>
        [Serializable]
        public partial class v_CustomerDataTable : TypedTableBase<v_CustomerRow>
        {

            /// <summary>
            /// Named v_Customer, at Tables[4].
            /// </summary>
            public v_CustomerDataTable()
            {
                TableName = "v_Customer";
            }

            protected v_CustomerDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_CustomerRow this[int index] { get { return (v_CustomerRow)Rows[index]; } }

            public v_CustomerRow Newv_CustomerRow() { return (v_CustomerRow)NewRow(); }

            public void Addv_CustomerRow(v_CustomerRow row) { Rows.Add(row); }

            public void Removev_CustomerRow(v_CustomerRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_CustomerDataTable clone = (v_CustomerDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_CustomerDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_CustomerRow(builder); }

            protected override Type GetRowType() { return typeof(v_CustomerRow); }
        }

        /// <summary>A row of the v_Customer table.</summary>
        public partial class v_CustomerRow : DataRow
        {
            private readonly v_CustomerDataTable _table;

            internal v_CustomerRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_CustomerDataTable)Table;
            }
        }

        /// <summary>The v_SalesPerson table.</summary>
        [Serializable]
        public partial class v_SalesPersonDataTable : TypedTableBase<v_SalesPersonRow>
        {

            /// <summary>
            /// Named v_SalesPerson, at Tables[5].
            /// </summary>
            public v_SalesPersonDataTable()
            {
                TableName = "v_SalesPerson";
            }

            protected v_SalesPersonDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_SalesPersonRow this[int index] { get { return (v_SalesPersonRow)Rows[index]; } }

            public v_SalesPersonRow Newv_SalesPersonRow() { return (v_SalesPersonRow)NewRow(); }

            public void Addv_SalesPersonRow(v_SalesPersonRow row) { Rows.Add(row); }

            public void Removev_SalesPersonRow(v_SalesPersonRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_SalesPersonDataTable clone = (v_SalesPersonDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_SalesPersonDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_SalesPersonRow(builder); }

            protected override Type GetRowType() { return typeof(v_SalesPersonRow); }
        }

        /// <summary>A row of the v_SalesPerson table.</summary>
        public partial class v_SalesPersonRow : DataRow
        {
            private readonly v_SalesPersonDataTable _table;

            internal v_SalesPersonRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_SalesPersonDataTable)Table;
            }
        }

        /// <summary>The DistinctSalesPerson table.</summary>
        [Serializable]
        public partial class DistinctSalesPersonDataTable : TypedTableBase<DistinctSalesPersonRow>
        {

            /// <summary>
            /// Named DistinctSalesPerson, at Tables[6]. Unlike most names here it has no v_ prefix,
            /// so a lookup by name must use it without one.
            /// </summary>
            public DistinctSalesPersonDataTable()
            {
                TableName = "DistinctSalesPerson";
            }

            protected DistinctSalesPersonDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public DistinctSalesPersonRow this[int index] { get { return (DistinctSalesPersonRow)Rows[index]; } }

            /// <summary>
            /// Follows the same New...Row pattern, without the v_ in the method name.
            /// </summary>
            public DistinctSalesPersonRow NewDistinctSalesPersonRow() { return (DistinctSalesPersonRow)NewRow(); }

            public void AddDistinctSalesPersonRow(DistinctSalesPersonRow row) { Rows.Add(row); }

            public void RemoveDistinctSalesPersonRow(DistinctSalesPersonRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                DistinctSalesPersonDataTable clone = (DistinctSalesPersonDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new DistinctSalesPersonDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DistinctSalesPersonRow(builder); }

            protected override Type GetRowType() { return typeof(DistinctSalesPersonRow); }
        }

        /// <summary>A row of the DistinctSalesPerson table.</summary>
        public partial class DistinctSalesPersonRow : DataRow
        {
            private readonly DistinctSalesPersonDataTable _table;

            internal DistinctSalesPersonRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (DistinctSalesPersonDataTable)Table;
            }
        }

        /// <summary>The UOMWiseCounts table.</summary>
        [Serializable]
        public partial class UOMWiseCountsDataTable : TypedTableBase<UOMWiseCountsRow>
        {

            /// <summary>
            /// Named UOMWiseCounts, at Tables[7].
            /// </summary>
            public UOMWiseCountsDataTable()
            {
                TableName = "UOMWiseCounts";
            }

            protected UOMWiseCountsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Counts the UOMWiseCounts rows, with Deleted ones included until changes are
            /// accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public UOMWiseCountsRow this[int index] { get { return (UOMWiseCountsRow)Rows[index]; } }

            public UOMWiseCountsRow NewUOMWiseCountsRow() { return (UOMWiseCountsRow)NewRow(); }

            public void AddUOMWiseCountsRow(UOMWiseCountsRow row) { Rows.Add(row); }

            public void RemoveUOMWiseCountsRow(UOMWiseCountsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                UOMWiseCountsDataTable clone = (UOMWiseCountsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new UOMWiseCountsDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new UOMWiseCountsRow(builder); }

            protected override Type GetRowType() { return typeof(UOMWiseCountsRow); }
        }

        /// <summary>A row of the UOMWiseCounts table.</summary>
        public partial class UOMWiseCountsRow : DataRow
        {
            private readonly UOMWiseCountsDataTable _table;

            internal UOMWiseCountsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (UOMWiseCountsDataTable)Table;
            }
        }

        /// <summary>The v_LPCard table.</summary>
        [Serializable]
        public partial class v_LPCardDataTable : TypedTableBase<v_LPCardRow>
        {

            /// <summary>
            /// Named v_LPCard, at Tables[8].
            /// </summary>
            public v_LPCardDataTable()
            {
                TableName = "v_LPCard";
            }

            protected v_LPCardDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_LPCardRow this[int index] { get { return (v_LPCardRow)Rows[index]; } }

            public v_LPCardRow Newv_LPCardRow() { return (v_LPCardRow)NewRow(); }

            public void Addv_LPCardRow(v_LPCardRow row) { Rows.Add(row); }

            public void Removev_LPCardRow(v_LPCardRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_LPCardDataTable clone = (v_LPCardDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_LPCardDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_LPCardRow(builder); }

            protected override Type GetRowType() { return typeof(v_LPCardRow); }
        }

        /// <summary>A row of the v_LPCard table.</summary>
        public partial class v_LPCardRow : DataRow
        {
            private readonly v_LPCardDataTable _table;

            internal v_LPCardRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_LPCardDataTable)Table;
            }
        }

        /// <summary>The v_Report_POSOrder_Deposit table.</summary>
        [Serializable]
        public partial class v_Report_POSOrder_DepositDataTable : TypedTableBase<v_Report_POSOrder_DepositRow>
        {

            /// <summary>
            /// Named v_Report_POSOrder_Deposit, at Tables[9], the last table the set's constructor
            /// adds.
            /// </summary>
            public v_Report_POSOrder_DepositDataTable()
            {
                TableName = "v_Report_POSOrder_Deposit";
            }

            protected v_Report_POSOrder_DepositDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_Report_POSOrder_DepositRow this[int index] { get { return (v_Report_POSOrder_DepositRow)Rows[index]; } }

            public v_Report_POSOrder_DepositRow Newv_Report_POSOrder_DepositRow() { return (v_Report_POSOrder_DepositRow)NewRow(); }

            public void Addv_Report_POSOrder_DepositRow(v_Report_POSOrder_DepositRow row) { Rows.Add(row); }

            public void Removev_Report_POSOrder_DepositRow(v_Report_POSOrder_DepositRow row) { Rows.Remove(row); }

            /// <summary>
            /// As with the other tables, InitVars runs on the copy right after the base copies the
            /// schema.
            /// </summary>
            public override DataTable Clone()
            {
                v_Report_POSOrder_DepositDataTable clone = (v_Report_POSOrder_DepositDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_POSOrder_DepositDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_POSOrder_DepositRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_POSOrder_DepositRow); }
        }

        /// <summary>A row of the v_Report_POSOrder_Deposit table.</summary>
        public partial class v_Report_POSOrder_DepositRow : DataRow
        {
            /// <summary>
            /// Typed reference to the v_Report_POSOrder_Deposit table that created this row.
            /// </summary>
            private readonly v_Report_POSOrder_DepositDataTable _table;

            /// <summary>
            /// The builder comes from this table's NewRowFromBuilder, so Table is already a
            /// v_Report_POSOrder_DepositDataTable when the cast runs.
            /// </summary>
            internal v_Report_POSOrder_DepositRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_POSOrder_DepositDataTable)Table;
            }
        }
    }
}
