/*
 * Holds a purchase document as an ADO.NET DataSet. The constructor creates the v_PurDoc header
 * table and the v_PurDocItem item table, adds both to Tables and keeps them in fields that the two
 * properties return. The header table caches each DataColumn in a field, and v_PurDocRow reads and
 * writes every value through those cached columns. InitVars rebinds the fields by name whenever
 * deserialization or Clone rebuilds the columns. The item table keeps no column fields, so its
 * values are reached by column name, and no relation or key links item rows to header rows.
 */
using System;
using System.Data;

namespace NPOS.Types.DataAccess.DataSets
{
    /// <summary>
    /// A purchase document: header (v_PurDoc) and items (v_PurDocItem).
    /// </summary>
    [Serializable]
    public partial class PurchaseViewData : DataSet
    {
        /// <summary>
        /// Assigned once in the constructor to the same instance that is added to Tables, so the
        /// v_PurDoc property and Tables["v_PurDoc"] reach one shared table.
        /// </summary>
        private v_PurDocDataTable _tablev_PurDoc;
        private v_PurDocItemDataTable _tablev_PurDocItem;

        public PurchaseViewData()
        {
            // DataSetName becomes the root element name when the DataSet writes XML, so changing
            // it changes the XML the DataSet writes.
            DataSetName = "PurchaseViewData";
            _tablev_PurDoc = new v_PurDocDataTable();
            // Tables.Add throws DuplicateNameException if a table of that name is already present,
            // and the add order fixes the indexes: v_PurDoc is Tables[0] and v_PurDocItem is
            // Tables[1].
            Tables.Add(_tablev_PurDoc);
            _tablev_PurDocItem = new v_PurDocItemDataTable();
            Tables.Add(_tablev_PurDocItem);
        }

        public v_PurDocDataTable v_PurDoc { get { return _tablev_PurDoc; } }

        public v_PurDocItemDataTable v_PurDocItem { get { return _tablev_PurDocItem; } }

        /// <summary>
        /// Returns a newly built instance with both tables, their constructor columns and no rows,
        /// rather than a copy of this instance's schema. Any column or table added to this instance
        /// after construction is absent from the result, and the nested tables' Clone overrides are
        /// not called.
        /// </summary>
        public override DataSet Clone()
        {
            return new PurchaseViewData();
        }

        /// <summary>The v_PurDoc table.</summary>
        [Serializable]
        public partial class v_PurDocDataTable : TypedTableBase<v_PurDocRow>
        {
            /// <summary>
            /// Each field holds a DataColumn of this table. The matching *Column property returns
            /// it and every v_PurDocRow property indexes by it, so a field left null by InitVars
            /// makes that row property throw.
            /// </summary>
            private DataColumn _columnPurDocId;
            private DataColumn _columnDocNo;
            private DataColumn _columnVendorId;
            private DataColumn _columnDocDate;
            private DataColumn _columnRefDocNo;
            private DataColumn _columnStockPointId;
            private DataColumn _columnTotalQty;
            private DataColumn _columnGrossAmt;
            private DataColumn _columnNetAmt;
            private DataColumn _columnChargeAmt;
            private DataColumn _columnRemarks;

            public v_PurDocDataTable()
            {
                // TableName is the key for Tables["v_PurDoc"] and the element name in written XML.
                TableName = "v_PurDoc";
                // The CLR type given here must match the cast in the v_PurDocRow property, for
                // example int for PurDocId. DataRow setters convert other values or reject them
                // with ArgumentException, and getters cast back to exactly this type.
                _columnPurDocId = new DataColumn("PurDocId", typeof(int));
                Columns.Add(_columnPurDocId);
                _columnDocNo = new DataColumn("DocNo", typeof(string));
                Columns.Add(_columnDocNo);
                _columnVendorId = new DataColumn("VendorId", typeof(string));
                Columns.Add(_columnVendorId);
                _columnDocDate = new DataColumn("DocDate", typeof(DateTime));
                Columns.Add(_columnDocDate);
                _columnRefDocNo = new DataColumn("RefDocNo", typeof(string));
                Columns.Add(_columnRefDocNo);
                _columnStockPointId = new DataColumn("StockPointId", typeof(int));
                Columns.Add(_columnStockPointId);
                _columnTotalQty = new DataColumn("TotalQty", typeof(decimal));
                Columns.Add(_columnTotalQty);
                _columnGrossAmt = new DataColumn("GrossAmt", typeof(decimal));
                Columns.Add(_columnGrossAmt);
                _columnNetAmt = new DataColumn("NetAmt", typeof(decimal));
                Columns.Add(_columnNetAmt);
                _columnChargeAmt = new DataColumn("ChargeAmt", typeof(decimal));
                Columns.Add(_columnChargeAmt);
                _columnRemarks = new DataColumn("Remarks", typeof(string));
                Columns.Add(_columnRemarks);
            }

            /// <summary>
            /// Used when the table is deserialized. base(info, context) restores the columns and
            /// rows from the stream and the public constructor does not run, so InitVars must bind
            /// the column fields to the restored columns.
            /// </summary>
            protected v_PurDocDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Looks each column up by the name the constructor used. The string indexer of Columns
            /// returns null for an unknown name, so renaming a column in one place but not the
            /// other leaves its field null.
            /// </summary>
            internal void InitVars()
            {
                _columnPurDocId = Columns["PurDocId"];
                _columnDocNo = Columns["DocNo"];
                _columnVendorId = Columns["VendorId"];
                _columnDocDate = Columns["DocDate"];
                _columnRefDocNo = Columns["RefDocNo"];
                _columnStockPointId = Columns["StockPointId"];
                _columnTotalQty = Columns["TotalQty"];
                _columnGrossAmt = Columns["GrossAmt"];
                _columnNetAmt = Columns["NetAmt"];
                _columnChargeAmt = Columns["ChargeAmt"];
                _columnRemarks = Columns["Remarks"];
            }

            public DataColumn PurDocIdColumn { get { return _columnPurDocId; } }
            public DataColumn DocNoColumn { get { return _columnDocNo; } }
            public DataColumn VendorIdColumn { get { return _columnVendorId; } }
            public DataColumn DocDateColumn { get { return _columnDocDate; } }
            public DataColumn RefDocNoColumn { get { return _columnRefDocNo; } }
            public DataColumn StockPointIdColumn { get { return _columnStockPointId; } }
            public DataColumn TotalQtyColumn { get { return _columnTotalQty; } }
            public DataColumn GrossAmtColumn { get { return _columnGrossAmt; } }
            public DataColumn NetAmtColumn { get { return _columnNetAmt; } }
            public DataColumn ChargeAmtColumn { get { return _columnChargeAmt; } }
            public DataColumn RemarksColumn { get { return _columnRemarks; } }

            /// <summary>
            /// Counts every row in Rows, including rows marked Deleted that have not yet been
            /// accepted. Reading a typed property on such a row throws
            /// DeletedRowInaccessibleException.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Casts the row at the given position. With three rows, indexes 0 to 2 are valid and
            /// this[3] throws IndexOutOfRangeException from Rows.
            /// </summary>
            public v_PurDocRow this[int index] { get { return (v_PurDocRow)Rows[index]; } }

            /// <summary>
            /// The row comes from NewRowFromBuilder, so the cast holds. It is detached and holds
            /// DBNull in every column until set, and it is not in the table until Addv_PurDocRow is
            /// called.
            /// </summary>
            public v_PurDocRow Newv_PurDocRow() { return (v_PurDocRow)NewRow(); }

            /// <summary>
            /// Rows.Add throws ArgumentException if the row already belongs to this table or
            /// another one, so rows from another v_PurDoc table must be brought over with
            /// ImportRow.
            /// </summary>
            public void Addv_PurDocRow(v_PurDocRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove drops the row at once rather than marking it Deleted, so change tracking
            /// keeps no record of it. It throws ArgumentException if the row is not in this table.
            /// </summary>
            public void Removev_PurDocRow(v_PurDocRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The cast holds because base.Clone builds the copy through CreateInstance. The
                // copy has this table's schema and no rows.
                v_PurDocDataTable clone = (v_PurDocDataTable)base.Clone();
                // base.Clone sets the copy's columns from this table's schema after the copy's
                // constructor has run, so InitVars rebinds the fields by name to the columns the
                // copy ends up with.
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes the base class produce a v_PurDocDataTable instead of a plain DataTable when
            /// it clones this table.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_PurDocDataTable(); }

            /// <summary>
            /// Every row the table creates, whether through NewRow or while loading or merging
            /// data, comes from here. That is why the casts to v_PurDocRow hold.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_PurDocRow(builder); }

            protected override Type GetRowType() { return typeof(v_PurDocRow); }
        }

        /// <summary>A row of the v_PurDoc table.</summary>
        public partial class v_PurDocRow : DataRow
        {
            private readonly v_PurDocDataTable _table;

            internal v_PurDocRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_PurDocDataTable)Table;
            }

            public int PurDocId
            {
                // Casts the stored object straight to int, so a DBNull value throws
                // InvalidCastException; test IsPurDocIdNull first. Every property of this row
                // follows the same pattern.
                get { return (int)this[_table.PurDocIdColumn]; }
                set { this[_table.PurDocIdColumn] = value; }
            }

            /// <summary>
            /// True when the column holds DBNull, which is the value of every column in a new row
            /// until it is set.
            /// </summary>
            public bool IsPurDocIdNull() { return IsNull(_table.PurDocIdColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value. The constructor leaves AllowDBNull at its default of
            /// true, so clearing a value is accepted on a table built by that constructor.
            /// </summary>
            public void SetPurDocIdNull() { this[_table.PurDocIdColumn] = Convert.DBNull; }

            public string DocNo
            {
                get { return (string)this[_table.DocNoColumn]; }
                set { this[_table.DocNoColumn] = value; }
            }

            public bool IsDocNoNull() { return IsNull(_table.DocNoColumn); }

            public void SetDocNoNull() { this[_table.DocNoColumn] = Convert.DBNull; }

            public string VendorId
            {
                get { return (string)this[_table.VendorIdColumn]; }
                set { this[_table.VendorIdColumn] = value; }
            }

            public bool IsVendorIdNull() { return IsNull(_table.VendorIdColumn); }

            public void SetVendorIdNull() { this[_table.VendorIdColumn] = Convert.DBNull; }

            public DateTime DocDate
            {
                get { return (DateTime)this[_table.DocDateColumn]; }
                set { this[_table.DocDateColumn] = value; }
            }

            public bool IsDocDateNull() { return IsNull(_table.DocDateColumn); }

            public void SetDocDateNull() { this[_table.DocDateColumn] = Convert.DBNull; }

            public string RefDocNo
            {
                get { return (string)this[_table.RefDocNoColumn]; }
                set { this[_table.RefDocNoColumn] = value; }
            }

            public bool IsRefDocNoNull() { return IsNull(_table.RefDocNoColumn); }

            public void SetRefDocNoNull() { this[_table.RefDocNoColumn] = Convert.DBNull; }

            public int StockPointId
            {
                get { return (int)this[_table.StockPointIdColumn]; }
                set { this[_table.StockPointIdColumn] = value; }
            }

            public bool IsStockPointIdNull() { return IsNull(_table.StockPointIdColumn); }

            public void SetStockPointIdNull() { this[_table.StockPointIdColumn] = Convert.DBNull; }

            /// <summary>
            /// TotalQty, GrossAmt, NetAmt and ChargeAmt are independent decimal columns. Nothing
            /// here computes one of them from another or from the item rows.
            /// </summary>
            public decimal TotalQty
            {
                get { return (decimal)this[_table.TotalQtyColumn]; }
                set { this[_table.TotalQtyColumn] = value; }
            }

            public bool IsTotalQtyNull() { return IsNull(_table.TotalQtyColumn); }

            public void SetTotalQtyNull() { this[_table.TotalQtyColumn] = Convert.DBNull; }

            public decimal GrossAmt
            {
                get { return (decimal)this[_table.GrossAmtColumn]; }
                set { this[_table.GrossAmtColumn] = value; }
            }

            public bool IsGrossAmtNull() { return IsNull(_table.GrossAmtColumn); }

            public void SetGrossAmtNull() { this[_table.GrossAmtColumn] = Convert.DBNull; }

            public decimal NetAmt
            {
                get { return (decimal)this[_table.NetAmtColumn]; }
                set { this[_table.NetAmtColumn] = value; }
            }

            public bool IsNetAmtNull() { return IsNull(_table.NetAmtColumn); }

            public void SetNetAmtNull() { this[_table.NetAmtColumn] = Convert.DBNull; }

            public decimal ChargeAmt
            {
                get { return (decimal)this[_table.ChargeAmtColumn]; }
                set { this[_table.ChargeAmtColumn] = value; }
            }

            public bool IsChargeAmtNull() { return IsNull(_table.ChargeAmtColumn); }

            public void SetChargeAmtNull() { this[_table.ChargeAmtColumn] = Convert.DBNull; }

            public string Remarks
            {
                get { return (string)this[_table.RemarksColumn]; }
                set { this[_table.RemarksColumn] = value; }
            }

            public bool IsRemarksNull() { return IsNull(_table.RemarksColumn); }

            public void SetRemarksNull() { this[_table.RemarksColumn] = Convert.DBNull; }
        }

        /// <summary>The v_PurDocItem table.</summary>
        [Serializable]
        public partial class v_PurDocItemDataTable : TypedTableBase<v_PurDocItemRow>
        {

            /// <summary>
            /// Columns.Add(name, type) creates each column without keeping a reference, and this
            /// table keeps no field for them. Values are read by name, for example row["Qty"], and
            /// cast to the type given here.
            /// </summary>
            public v_PurDocItemDataTable()
            {
                TableName = "v_PurDocItem";
                // PurDocId has the same name and int type as the header column. No DataRelation is
                // added, so any matching of item rows to a header row is done by comparing values.
                Columns.Add("PurDocId", typeof(int));
                Columns.Add("ItemId", typeof(string));
                Columns.Add("Barcode", typeof(string));
                Columns.Add("ItemName", typeof(string));
                Columns.Add("Division", typeof(string));
                Columns.Add("Section", typeof(string));
                Columns.Add("Department", typeof(string));
                Columns.Add("Cat1", typeof(string));
                Columns.Add("Cat2", typeof(string));
                Columns.Add("Cat3", typeof(string));
                Columns.Add("Cat4", typeof(string));
                Columns.Add("Cat5", typeof(string));
                Columns.Add("Cat6", typeof(string));
                Columns.Add("Qty", typeof(decimal));
                Columns.Add("Rate", typeof(decimal));
                Columns.Add("Amount", typeof(decimal));
            }

            protected v_PurDocItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Has nothing to bind because this table caches no column fields. It is still called
            /// from Clone and from the serialization constructor.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_PurDocItemRow this[int index] { get { return (v_PurDocItemRow)Rows[index]; } }

            public v_PurDocItemRow Newv_PurDocItemRow() { return (v_PurDocItemRow)NewRow(); }

            public void Addv_PurDocItemRow(v_PurDocItemRow row) { Rows.Add(row); }

            public void Removev_PurDocItemRow(v_PurDocItemRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // Returns a schema copy with no rows. The cast holds because base.Clone builds the
                // copy through CreateInstance.
                v_PurDocItemDataTable clone = (v_PurDocItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_PurDocItemDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_PurDocItemRow(builder); }

            protected override Type GetRowType() { return typeof(v_PurDocItemRow); }
        }

        /// <summary>A row of the v_PurDocItem table.</summary>
        public partial class v_PurDocItemRow : DataRow
        {
            private readonly v_PurDocItemDataTable _table;

            internal v_PurDocItemRow(DataRowBuilder builder)
                : base(builder)
            {
                // Values of this row are read through the DataRow name indexer, such as
                // row["Amount"], and cast to the type given in the table constructor.
                _table = (v_PurDocItemDataTable)Table;
            }
        }
    }
}
