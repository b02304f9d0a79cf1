/*
 * Defines a typed DataSet of eight named tables for a gift voucher bill document, each table
 * paired with its own typed row class. The DataSet constructor creates every table once, keeps it
 * in a private field and adds it to Tables, and read-only properties hand out those same
 * instances. Each table creates its columns in its constructor and caches them in fields. InitVars
 * looks those fields up again by column name whenever a table is rebuilt by deserialization or
 * Clone. Rows read and write values through the owning table's column properties, so a row is only
 * usable once that table's fields are bound.
 */
using System;
using System.Data;

namespace NPOS.Types.Reporting.BackOffice.GiftVoucher
{
    /// <summary>
    /// Gift voucher bill document.
    /// </summary>
    [Serializable]
    public partial class GVBillDocumentData : DataSet
    {
        /// <summary>
        /// Each field holds the single table instance built in the constructor, which is the same
        /// object stored in Tables, so changes made through a property show up in Tables and the
        /// reverse.
        /// </summary>
        private v_Report_POSGVBillDataTable _tablev_Report_POSGVBill;
        private v_SalesPersonDataTable _tablev_SalesPerson;
        private v_Report_POSGVBillDetailDataTable _tablev_Report_POSGVBillDetail;
        private v_Report_POSGVBillMOPDataTable _tablev_Report_POSGVBillMOP;
        private v_GVLeavesDataTable _tablev_GVLeaves;
        private v_CustomerDataTable _tablev_Customer;
        private v_LPCardDataTable _tablev_LPCard;
        private v_TerminalDataTable _tablev_Terminal;

        public GVBillDocumentData()
        {
            // Every table sets its own TableName before Tables.Add. Adding a second table whose
            // name is already in the collection throws DuplicateNameException, so the eight names
            // must stay distinct.
            DataSetName = "GVBillDocumentData";
            // Tables are added in this order, so Tables[0] is v_Report_POSGVBill and Tables[7] is
            // v_Terminal. Any caller indexing Tables by position depends on this order.
            _tablev_Report_POSGVBill = new v_Report_POSGVBillDataTable();
            Tables.Add(_tablev_Report_POSGVBill);
            _tablev_SalesPerson = new v_SalesPersonDataTable();
            Tables.Add(_tablev_SalesPerson);
            _tablev_Report_POSGVBillDetail = new v_Report_POSGVBillDetailDataTable();
            Tables.Add(_tablev_Report_POSGVBillDetail);
            _tablev_Report_POSGVBillMOP = new v_Report_POSGVBillMOPDataTable();
            Tables.Add(_tablev_Report_POSGVBillMOP);
            _tablev_GVLeaves = new v_GVLeavesDataTable();
            Tables.Add(_tablev_GVLeaves);
            _tablev_Customer = new v_CustomerDataTable();
            Tables.Add(_tablev_Customer);
            _tablev_LPCard = new v_LPCardDataTable();
            Tables.Add(_tablev_LPCard);
            _tablev_Terminal = new v_TerminalDataTable();
            Tables.Add(_tablev_Terminal);
        }

        /// <summary>
        /// Returns the field set in the constructor without a null check, because the constructor
        /// always assigns it before any property can be read.
        /// </summary>
        public v_Report_POSGVBillDataTable v_Report_POSGVBill { get { return _tablev_Report_POSGVBill; } }

        public v_SalesPersonDataTable v_SalesPerson { get { return _tablev_SalesPerson; } }

        public v_Report_POSGVBillDetailDataTable v_Report_POSGVBillDetail { get { return _tablev_Report_POSGVBillDetail; } }

        public v_Report_POSGVBillMOPDataTable v_Report_POSGVBillMOP { get { return _tablev_Report_POSGVBillMOP; } }

        public v_GVLeavesDataTable v_GVLeaves { get { return _tablev_GVLeaves; } }

        public v_CustomerDataTable v_Customer { get { return _tablev_Customer; } }

        public v_LPCardDataTable v_LPCard { get { return _tablev_LPCard; } }

        public v_TerminalDataTable v_Terminal { get { return _tablev_Terminal; } }

        /// <summary>
        /// Returns a fresh instance from the constructor, so the copy has the eight tables and the
        /// columns their constructors build, and no rows. Nothing is read from this instance, so
        /// tables or columns added after construction are not carried into the copy.
        /// </summary>
        public override DataSet Clone()
        {
            return new GVBillDocumentData();
        }

        /// <summary>The v_Report_POSGVBill table.</summary>
        [Serializable]
        public partial class v_Report_POSGVBillDataTable : TypedTableBase<v_Report_POSGVBillRow>
        {
            /// <summary>
            /// Cached column references let the row accessors skip a name lookup on every read;
            /// InitVars replaces them whenever the table is rebuilt.
            /// </summary>
            private DataColumn _columnBillNo;
            private DataColumn _columnCreatedOn;
            private DataColumn _columnGrossAmt;
            private DataColumn _columnNetAmt;

            public v_Report_POSGVBillDataTable()
            {
                // The column names given below must match the strings used in InitVars. If one is
                // renamed without the other, the lookup there finds nothing and the cached field
                // becomes null.
                TableName = "v_Report_POSGVBill";
                _columnBillNo = new DataColumn("BillNo", typeof(string));
                Columns.Add(_columnBillNo);
                // CreatedOn stores DateTime, and GrossAmt and NetAmt store decimal. The row
                // properties cast to exactly these types, so changing a column type here also
                // requires changing the matching property.
                _columnCreatedOn = new DataColumn("CreatedOn", typeof(DateTime));
                Columns.Add(_columnCreatedOn);
                _columnGrossAmt = new DataColumn("GrossAmt", typeof(decimal));
                Columns.Add(_columnGrossAmt);
                _columnNetAmt = new DataColumn("NetAmt", typeof(decimal));
                Columns.Add(_columnNetAmt);
            }

            /// <summary>
            /// The base constructor restores the columns from the serialized data but does not set
            /// this class's fields. InitVars binds them afterwards; without that call every typed
            /// row accessor would be handed a null column.
            /// </summary>
            protected v_Report_POSGVBillDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Binds each field to the column of that name already present in Columns.
            /// DataColumnCollection returns null for a name it does not hold, so a missing column
            /// shows up only when a row property is used.
            /// </summary>
            internal void InitVars()
            {
                _columnBillNo = Columns["BillNo"];
                _columnCreatedOn = Columns["CreatedOn"];
                _columnGrossAmt = Columns["GrossAmt"];
                _columnNetAmt = Columns["NetAmt"];
            }

            public DataColumn BillNoColumn { get { return _columnBillNo; } }
            public DataColumn CreatedOnColumn { get { return _columnCreatedOn; } }
            public DataColumn GrossAmtColumn { get { return _columnGrossAmt; } }
            public DataColumn NetAmtColumn { get { return _columnNetAmt; } }

            /// <summary>
            /// Counts rows of every state in Rows; for example, after two rows are added Count is 2
            /// and the valid indexes are 0 and 1.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast holds because NewRowFromBuilder makes every row of this table a
            /// v_Report_POSGVBillRow. An index outside 0 to Count - 1 makes Rows throw
            /// IndexOutOfRangeException.
            /// </summary>
            public v_Report_POSGVBillRow this[int index] { get { return (v_Report_POSGVBillRow)Rows[index]; } }

            /// <summary>
            /// NewRow builds a row with this table's columns through NewRowFromBuilder, but the row
            /// stays detached and is not counted until it is passed to the add method.
            /// </summary>
            public v_Report_POSGVBillRow Newv_Report_POSGVBillRow() { return (v_Report_POSGVBillRow)NewRow(); }

            /// <summary>
            /// Rows.Add throws ArgumentException if the row already belongs to this table or to
            /// another table, so each new row can be added exactly once.
            /// </summary>
            public void Addv_Report_POSGVBillRow(v_Report_POSGVBillRow row) { Rows.Add(row); }

            public void Removev_Report_POSGVBillRow(v_Report_POSGVBillRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone creates the copy through CreateInstance and copies the schema. InitVars
            /// then points the cached fields at the clone's own columns, so the clone's accessors
            /// do not read columns of the source table.
            /// </summary>
            public override DataTable Clone()
            {
                v_Report_POSGVBillDataTable clone = (v_Report_POSGVBillDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets DataTable's cloning and copying code create this derived type instead of a
            /// plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_Report_POSGVBillDataTable(); }

            /// <summary>
            /// Every row this table creates goes through here, which is what makes the casts in the
            /// indexer and NewRow method valid.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_POSGVBillRow(builder); }

            /// <summary>
            /// Reports the typed row class to DataTable, which uses it when it creates typed row
            /// arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(v_Report_POSGVBillRow); }
        }

        /// <summary>A row of the v_Report_POSGVBill table.</summary>
        public partial class v_Report_POSGVBillRow : DataRow
        {
            /// <summary>
            /// Fixed at construction to the table that created the row, so every property reads
            /// that table's cached column fields.
            /// </summary>
            private readonly v_Report_POSGVBillDataTable _table;

            internal v_Report_POSGVBillRow(DataRowBuilder builder)
                : base(builder)
            {
                // Table is the table whose NewRowFromBuilder made this row, so the cast always
                // matches.
                _table = (v_Report_POSGVBillDataTable)Table;
            }

            public string BillNo
            {
                // The cast fails with InvalidCastException when the stored value is DBNull, as it
                // is for a new row that was never given a BillNo. Call IsBillNoNull first when the
                // column may be empty.
                get { return (string)this[_table.BillNoColumn]; }
                set { this[_table.BillNoColumn] = value; }
            }

            public bool IsBillNoNull() { return IsNull(_table.BillNoColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value. After this call IsBillNoNull returns true and
            /// reading BillNo throws until a value is set again.
            /// </summary>
            public void SetBillNoNull() { this[_table.BillNoColumn] = Convert.DBNull; }

            public DateTime CreatedOn
            {
                // Unboxes to DateTime, so a DBNull value throws here; check IsCreatedOnNull first
                // when the column may be empty.
                get { return (DateTime)this[_table.CreatedOnColumn]; }
                set { this[_table.CreatedOnColumn] = value; }
            }

            public bool IsCreatedOnNull() { return IsNull(_table.CreatedOnColumn); }

            public void SetCreatedOnNull() { this[_table.CreatedOnColumn] = Convert.DBNull; }

            public decimal GrossAmt
            {
                // GrossAmt and NetAmt are separate stored values. Nothing in this class derives
                // one from the other, so each must be set on its own.
                get { return (decimal)this[_table.GrossAmtColumn]; }
                set { this[_table.GrossAmtColumn] = value; }
            }

            /// <summary>
            /// Test this before reading GrossAmt; a row whose GrossAmt is DBNull returns true here
            /// and throws in the getter.
            /// </summary>
            public bool IsGrossAmtNull() { return IsNull(_table.GrossAmtColumn); }

            public void SetGrossAmtNull() { this[_table.GrossAmtColumn] = Convert.DBNull; }

            public decimal NetAmt
            {
                // Unboxes to decimal, so a NetAmt that is DBNull throws InvalidCastException;
                // check IsNetAmtNull first.
                get { return (decimal)this[_table.NetAmtColumn]; }
                set { this[_table.NetAmtColumn] = value; }
            }

            public bool IsNetAmtNull() { return IsNull(_table.NetAmtColumn); }

            public void SetNetAmtNull() { this[_table.NetAmtColumn] = Convert.DBNull; }
        }

        /// <summary>The v_SalesPerson table.</summary>
        [Serializable]
        public partial class v_SalesPersonDataTable : TypedTableBase<v_SalesPersonRow>
        {
            /// <summary>
            /// The table's only column; its field is cached here and rebound by InitVars.
            /// </summary>
            private DataColumn _columnSalesPersonName;

            public v_SalesPersonDataTable()
            {
                TableName = "v_SalesPerson";
                _columnSalesPersonName = new DataColumn("SalesPersonName", typeof(string));
                Columns.Add(_columnSalesPersonName);
            }

            protected v_SalesPersonDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Rebinds the SalesPersonName field after the base constructor restores the
                // columns, for the same reason as in the other tables.
                InitVars();
            }

            internal void InitVars()
            {
                // Must use the same name as the constructor, or the field becomes null and
                // SalesPersonName access fails.
                _columnSalesPersonName = Columns["SalesPersonName"];
            }

            public DataColumn SalesPersonNameColumn { get { return _columnSalesPersonName; } }

            public int Count { get { return Rows.Count; } }

            public v_SalesPersonRow this[int index] { get { return (v_SalesPersonRow)Rows[index]; } }

            public v_SalesPersonRow Newv_SalesPersonRow() { return (v_SalesPersonRow)NewRow(); }

            public void Addv_SalesPersonRow(v_SalesPersonRow row) { Rows.Add(row); }

            public void Removev_SalesPersonRow(v_SalesPersonRow row) { Rows.Remove(row); }

            /// <summary>
            /// Same pattern as the other tables: base.Clone copies the schema, then InitVars binds
            /// the fields to the clone's columns.
            /// </summary>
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

            public string SalesPersonName
            {
                // Throws InvalidCastException when the stored name is DBNull;
                // IsSalesPersonNameNull tells the two cases apart.
                get { return (string)this[_table.SalesPersonNameColumn]; }
                set { this[_table.SalesPersonNameColumn] = value; }
            }

            public bool IsSalesPersonNameNull() { return IsNull(_table.SalesPersonNameColumn); }

            public void SetSalesPersonNameNull() { this[_table.SalesPersonNameColumn] = Convert.DBNull; }
        }

        /// <summary>The v_Report_POSGVBillDetail table.</summary>
        [Serializable]
        public partial class v_Report_POSGVBillDetailDataTable : TypedTableBase<v_Report_POSGVBillDetailRow>
        {
            /// <summary>
            /// GVNo is a string and Value is a decimal. Both are cached here and rebound by
            /// InitVars.
            /// </summary>
            private DataColumn _columnGVNo;
            private DataColumn _columnValue;

            public v_Report_POSGVBillDetailDataTable()
            {
                TableName = "v_Report_POSGVBillDetail";
                _columnGVNo = new DataColumn("GVNo", typeof(string));
                Columns.Add(_columnGVNo);
                _columnValue = new DataColumn("Value", typeof(decimal));
                Columns.Add(_columnValue);
            }

            protected v_Report_POSGVBillDetailDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                // Both names must match the constructor, or the row accessors for that column fail
                // after deserialization or Clone.
                _columnGVNo = Columns["GVNo"];
                _columnValue = Columns["Value"];
            }

            public DataColumn GVNoColumn { get { return _columnGVNo; } }
            public DataColumn ValueColumn { get { return _columnValue; } }

            /// <summary>
            /// Counts the detail rows held, for example 3 after three rows are added; the indexer
            /// accepts 0 to 2.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_Report_POSGVBillDetailRow this[int index] { get { return (v_Report_POSGVBillDetailRow)Rows[index]; } }

            public v_Report_POSGVBillDetailRow Newv_Report_POSGVBillDetailRow() { return (v_Report_POSGVBillDetailRow)NewRow(); }

            public void Addv_Report_POSGVBillDetailRow(v_Report_POSGVBillDetailRow row) { Rows.Add(row); }

            public void Removev_Report_POSGVBillDetailRow(v_Report_POSGVBillDetailRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // InitVars after base.Clone binds the GVNo and Value fields to the clone's
                // columns.
                v_Report_POSGVBillDetailDataTable clone = (v_Report_POSGVBillDetailDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_POSGVBillDetailDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_POSGVBillDetailRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_POSGVBillDetailRow); }
        }

        /// <summary>A row of the v_Report_POSGVBillDetail table.</summary>
        public partial class v_Report_POSGVBillDetailRow : DataRow
        {
            private readonly v_Report_POSGVBillDetailDataTable _table;

            internal v_Report_POSGVBillDetailRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_POSGVBillDetailDataTable)Table;
            }

            public string GVNo
            {
                // Throws InvalidCastException when GVNo is DBNull; check IsGVNoNull first.
                get { return (string)this[_table.GVNoColumn]; }
                set { this[_table.GVNoColumn] = value; }
            }

            public bool IsGVNoNull() { return IsNull(_table.GVNoColumn); }

            public void SetGVNoNull() { this[_table.GVNoColumn] = Convert.DBNull; }

            public decimal Value
            {
                // Reads the decimal stored in the Value column, which has the same name as the
                // property. A DBNull value throws here, so check IsValueNull first.
                get { return (decimal)this[_table.ValueColumn]; }
                set { this[_table.ValueColumn] = value; }
            }

            public bool IsValueNull() { return IsNull(_table.ValueColumn); }

            public void SetValueNull() { this[_table.ValueColumn] = Convert.DBNull; }
        }

        /// <summary>The v_Report_POSGVBillMOP table.</summary>
        [Serializable]
        public partial class v_Report_POSGVBillMOPDataTable : TypedTableBase<v_Report_POSGVBillMOPRow>
        {

            /// <summary>
            /// The constructor only names the table and adds no columns, so the row class has no
            /// typed properties. Any columns added later are reached only through the base DataRow
            /// indexer.
            /// </summary>
            public v_Report_POSGVBillMOPDataTable()
            {
                TableName = "v_Report_POSGVBillMOP";
            }

            protected v_Report_POSGVBillMOPDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Has nothing to bind because the table caches no columns, but it keeps the same call
            /// pattern as the other tables for deserialization and Clone.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_Report_POSGVBillMOPRow this[int index] { get { return (v_Report_POSGVBillMOPRow)Rows[index]; } }

            public v_Report_POSGVBillMOPRow Newv_Report_POSGVBillMOPRow() { return (v_Report_POSGVBillMOPRow)NewRow(); }

            public void Addv_Report_POSGVBillMOPRow(v_Report_POSGVBillMOPRow row) { Rows.Add(row); }

            public void Removev_Report_POSGVBillMOPRow(v_Report_POSGVBillMOPRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // Cloning still goes through CreateInstance and InitVars, so the copy is a
                // v_Report_POSGVBillMOPDataTable even though it has no cached fields.
                v_Report_POSGVBillMOPDataTable clone = (v_Report_POSGVBillMOPDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_Report_POSGVBillMOPDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_Report_POSGVBillMOPRow(builder); }

            protected override Type GetRowType() { return typeof(v_Report_POSGVBillMOPRow); }
        }

        /// <summary>A row of the v_Report_POSGVBillMOP table.</summary>
        public partial class v_Report_POSGVBillMOPRow : DataRow
        {
            /// <summary>
            /// Held so this row follows the same pattern as the other rows, although no property
            /// here reads it.
            /// </summary>
            private readonly v_Report_POSGVBillMOPDataTable _table;

            internal v_Report_POSGVBillMOPRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_Report_POSGVBillMOPDataTable)Table;
            }
        }

        /// <summary>The v_GVLeaves table.</summary>
        [Serializable]
        public partial class v_GVLeavesDataTable : TypedTableBase<v_GVLeavesRow>
        {

            /// <summary>
            /// Names the table only; like the other tables without columns, its rows carry no typed
            /// values.
            /// </summary>
            public v_GVLeavesDataTable()
            {
                TableName = "v_GVLeaves";
            }

            protected v_GVLeavesDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Empty because this table caches no column fields.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_GVLeavesRow this[int index] { get { return (v_GVLeavesRow)Rows[index]; } }

            public v_GVLeavesRow Newv_GVLeavesRow() { return (v_GVLeavesRow)NewRow(); }

            public void Addv_GVLeavesRow(v_GVLeavesRow row) { Rows.Add(row); }

            public void Removev_GVLeavesRow(v_GVLeavesRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The cast holds because CreateInstance returns a v_GVLeavesDataTable.
                v_GVLeavesDataTable clone = (v_GVLeavesDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_GVLeavesDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_GVLeavesRow(builder); }

            protected override Type GetRowType() { return typeof(v_GVLeavesRow); }
        }

        /// <summary>A row of the v_GVLeaves table.</summary>
        public partial class v_GVLeavesRow : DataRow
        {
            private readonly v_GVLeavesDataTable _table;

            internal v_GVLeavesRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_GVLeavesDataTable)Table;
            }
        }

        /// <summary>The v_Customer table.</summary>
        [Serializable]
        public partial class v_CustomerDataTable : TypedTableBase<v_CustomerRow>
        {

            /// <summary>
            /// Names the table only. With no columns, a new row has nothing to set before it is
            /// added.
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

            /// <summary>
            /// Empty because this table caches no column fields.
            /// </summary>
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

            /// <summary>
            /// Lets the base class produce a v_CustomerDataTable when it clones or copies this
            /// table.
            /// </summary>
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

        /// <summary>The v_LPCard table.</summary>
        [Serializable]
        public partial class v_LPCardDataTable : TypedTableBase<v_LPCardRow>
        {

            /// <summary>
            /// Names the table only. Its rows are plain DataRow data reached through the typed row
            /// type, with no typed properties.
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

            /// <summary>
            /// Empty because this table caches no column fields.
            /// </summary>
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

            /// <summary>
            /// Ensures that rows from NewRow and from the indexer are v_LPCardRow instances.
            /// </summary>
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

        /// <summary>The v_Terminal table.</summary>
        [Serializable]
        public partial class v_TerminalDataTable : TypedTableBase<v_TerminalRow>
        {

            /// <summary>
            /// Names the table only. Like the other tables without columns, it exists in the
            /// DataSet so the name v_Terminal can be found in Tables.
            /// </summary>
            public v_TerminalDataTable()
            {
                TableName = "v_Terminal";
            }

            protected v_TerminalDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Empty because this table caches no column fields.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_TerminalRow this[int index] { get { return (v_TerminalRow)Rows[index]; } }

            public v_TerminalRow Newv_TerminalRow() { return (v_TerminalRow)NewRow(); }

            public void Addv_TerminalRow(v_TerminalRow row) { Rows.Add(row); }

            public void Removev_TerminalRow(v_TerminalRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // Clone returns a v_TerminalDataTable because CreateInstance supplies that type.
                v_TerminalDataTable clone = (v_TerminalDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_TerminalDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_TerminalRow(builder); }

            protected override Type GetRowType() { return typeof(v_TerminalRow); }
        }

        /// <summary>A row of the v_Terminal table.</summary>
        public partial class v_TerminalRow : DataRow
        {
            private readonly v_TerminalDataTable _table;

            internal v_TerminalRow(DataRowBuilder builder)
                : base(builder)
            {
                // The row keeps the same owning-table reference as every other row type, even
                // though it exposes no values.
                _table = (v_TerminalDataTable)Table;
            }
        }
    }
}
