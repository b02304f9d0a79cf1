/*
 * Holds one purchase return as a typed DataSet with an item table and a header table. Both carry a
 * PurRTDocId column, but no DataRelation or constraint joins them. The header table caches its
 * DataColumn objects in fields, and its row class reads and writes through them. Because of that,
 * the table must rebind those fields by name through InitVars whenever the base class builds its
 * columns without the public constructor, as in deserialization and Clone. The item table caches
 * no columns, and its row class has no typed accessors.
 */
using System;
using System.Data;

namespace NPOS.Types.DataAccess.DataSets
{
    /// <summary>
    /// A purchase return document: header (v_PurRTDoc) and items (v_PurRTDocItem).
    /// </summary>
    [Serializable]
    public partial class PurchaseReturnViewData : DataSet
    {
        /// <summary>
        /// These fields hold the same instances added to Tables below. The typed accessors return
        /// the fields directly instead of looking the tables up by name.
        /// </summary>
        private v_PurRTDocItemDataTable _tablev_PurRTDocItem;
        private v_PurRTDocDataTable _tablev_PurRTDoc;

        public PurchaseReturnViewData()
        {
            DataSetName = "PurchaseReturnViewData";
            // The item table is added first, so Tables[0] is v_PurRTDocItem and Tables[1] is
            // v_PurRTDoc.
            _tablev_PurRTDocItem = new v_PurRTDocItemDataTable();
            Tables.Add(_tablev_PurRTDocItem);
            _tablev_PurRTDoc = new v_PurRTDocDataTable();
            Tables.Add(_tablev_PurRTDoc);
        }

        public v_PurRTDocItemDataTable v_PurRTDocItem { get { return _tablev_PurRTDocItem; } }

        public v_PurRTDocDataTable v_PurRTDoc { get { return _tablev_PurRTDoc; } }

        /// <summary>
        /// Returns a new instance built by the constructor, so the result has the same two typed
        /// tables and no rows.
        /// </summary>
        public override DataSet Clone()
        {
            return new PurchaseReturnViewData();
        }

        /// <summary>The v_PurRTDocItem table.</summary>
        [Serializable]
        public partial class v_PurRTDocItemDataTable : TypedTableBase<v_PurRTDocItemRow>
        {

            /// <summary>
            /// The columns get the DataColumn defaults: each allows DBNull and none is a key.
            /// Several rows may share a PurRTDocId, and a new row starts with DBNull in every
            /// column.
            /// </summary>
            public v_PurRTDocItemDataTable()
            {
                TableName = "v_PurRTDocItem";
                Columns.Add("PurRTDocId", typeof(int));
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
                // Qty, Rate and Amount are independent decimal columns. Amount is not an
                // expression column, so nothing here computes it from Qty and Rate.
                Columns.Add("Qty", typeof(decimal));
                Columns.Add("Rate", typeof(decimal));
                Columns.Add("Amount", typeof(decimal));
            }

            /// <summary>
            /// On deserialization the base class rebuilds the columns from the stream without
            /// running the public constructor. InitVars then runs so any cached column fields can
            /// be taken from the rebuilt collection.
            /// </summary>
            protected v_PurRTDocItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// This table keeps no DataColumn fields, so rebinding has nothing to set. It is still
            /// called after deserialization and Clone, which keeps the pattern the same as the
            /// header table's.
            /// </summary>
            internal void InitVars()
            {
            }


            /// <summary>
            /// Count and the indexer read Rows directly; an index outside 0 to Count-1 throws from
            /// DataRowCollection.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_PurRTDocItemRow this[int index] { get { return (v_PurRTDocItemRow)Rows[index]; } }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder, so the cast yields a v_PurRTDocItemRow. The
            /// row stays detached until Addv_PurRTDocItemRow.
            /// </summary>
            public v_PurRTDocItemRow Newv_PurRTDocItemRow() { return (v_PurRTDocItemRow)NewRow(); }

            public void Addv_PurRTDocItemRow(v_PurRTDocItemRow row) { Rows.Add(row); }

            public void Removev_PurRTDocItemRow(v_PurRTDocItemRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone makes the copy through CreateInstance and gives it copies of this table's
            /// columns. InitVars then runs on the copy, which has the schema and no rows.
            /// </summary>
            public override DataTable Clone()
            {
                v_PurRTDocItemDataTable clone = (v_PurRTDocItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_PurRTDocItemDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_PurRTDocItemRow(builder); }

            protected override Type GetRowType() { return typeof(v_PurRTDocItemRow); }
        }

        /// <summary>A row of the v_PurRTDocItem table.</summary>
        public partial class v_PurRTDocItemRow : DataRow
        {
            /// <summary>
            /// The row keeps its owning table typed, the same pattern v_PurRTDocRow uses to reach
            /// the table's column fields.
            /// </summary>
            private readonly v_PurRTDocItemDataTable _table;

            internal v_PurRTDocItemRow(DataRowBuilder builder)
                : base(builder)
            {
                // The base DataRow constructor sets Table from the builder; the cast holds for
                // rows created through this table's NewRowFromBuilder.
                _table = (v_PurRTDocItemDataTable)Table;
            }
        }

        /// <summary>The v_PurRTDoc table.</summary>
        [Serializable]
        public partial class v_PurRTDocDataTable : TypedTableBase<v_PurRTDocRow>
        {
            /// <summary>
            /// These fields let v_PurRTDocRow index by DataColumn object rather than by name. They
            /// must point at the columns actually in this table's Columns, which is why InitVars
            /// reassigns them.
            /// </summary>
            private DataColumn _columnPurRTDocId;
            private DataColumn _columnDocNo;
            private DataColumn _columnVendorId;
            private DataColumn _columnDocDate;
            private DataColumn _columnStockPointId;
            private DataColumn _columnTotalQty;
            private DataColumn _columnGrossAmt;
            private DataColumn _columnNetAmt;
            private DataColumn _columnChargeAmt;
            private DataColumn _columnRemarks;

            public v_PurRTDocDataTable()
            {
                TableName = "v_PurRTDoc";
                // Each column is created, stored in its field and then added, so in a table built
                // by this constructor the fields and Columns share the same objects.
                _columnPurRTDocId = new DataColumn("PurRTDocId", typeof(int));
                Columns.Add(_columnPurRTDocId);
                _columnDocNo = new DataColumn("DocNo", typeof(string));
                Columns.Add(_columnDocNo);
                _columnVendorId = new DataColumn("VendorId", typeof(string));
                Columns.Add(_columnVendorId);
                _columnDocDate = new DataColumn("DocDate", typeof(DateTime));
                Columns.Add(_columnDocDate);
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
            /// Until InitVars runs, the fields are unset on this path. Because the lookups are by
            /// name, a stream lacking a column would leave that field null.
            /// </summary>
            protected v_PurRTDocDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                // Columns["name"] returns null for a missing name, so a renamed column leaves its
                // field null and row access through it fails.
                _columnPurRTDocId = Columns["PurRTDocId"];
                _columnDocNo = Columns["DocNo"];
                _columnVendorId = Columns["VendorId"];
                _columnDocDate = Columns["DocDate"];
                _columnStockPointId = Columns["StockPointId"];
                _columnTotalQty = Columns["TotalQty"];
                _columnGrossAmt = Columns["GrossAmt"];
                _columnNetAmt = Columns["NetAmt"];
                _columnChargeAmt = Columns["ChargeAmt"];
                _columnRemarks = Columns["Remarks"];
            }

            public DataColumn PurRTDocIdColumn { get { return _columnPurRTDocId; } }
            public DataColumn DocNoColumn { get { return _columnDocNo; } }
            public DataColumn VendorIdColumn { get { return _columnVendorId; } }
            public DataColumn DocDateColumn { get { return _columnDocDate; } }
            public DataColumn StockPointIdColumn { get { return _columnStockPointId; } }
            public DataColumn TotalQtyColumn { get { return _columnTotalQty; } }
            public DataColumn GrossAmtColumn { get { return _columnGrossAmt; } }
            public DataColumn NetAmtColumn { get { return _columnNetAmt; } }
            public DataColumn ChargeAmtColumn { get { return _columnChargeAmt; } }
            public DataColumn RemarksColumn { get { return _columnRemarks; } }

            /// <summary>
            /// Count and the indexer read Rows directly; an out-of-range index throws.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_PurRTDocRow this[int index] { get { return (v_PurRTDocRow)Rows[index]; } }

            public v_PurRTDocRow Newv_PurRTDocRow() { return (v_PurRTDocRow)NewRow(); }

            public void Addv_PurRTDocRow(v_PurRTDocRow row) { Rows.Add(row); }

            public void Removev_PurRTDocRow(v_PurRTDocRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone gives the copy new column objects, so the fields set by the copy's
            /// constructor would refer to columns no longer in its collection. InitVars rebinds
            /// them so rows of the copy use their own columns.
            /// </summary>
            public override DataTable Clone()
            {
                v_PurRTDocDataTable clone = (v_PurRTDocDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_PurRTDocDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_PurRTDocRow(builder); }

            protected override Type GetRowType() { return typeof(v_PurRTDocRow); }
        }

        /// <summary>A row of the v_PurRTDoc table.</summary>
        public partial class v_PurRTDocRow : DataRow
        {
            private readonly v_PurRTDocDataTable _table;

            /// <summary>
            /// The table is captured once here, and each property below reaches its column through
            /// the table's cached fields.
            /// </summary>
            internal v_PurRTDocRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_PurRTDocDataTable)Table;
            }

            /// <summary>
            /// The header getters cast directly. While PurRTDocId is still DBNull, as in a new row,
            /// the getter throws InvalidCastException, so check IsPurRTDocIdNull first.
            /// </summary>
            public int PurRTDocId
            {
                get { return (int)this[_table.PurRTDocIdColumn]; }
                set { this[_table.PurRTDocIdColumn] = value; }
            }

            public bool IsPurRTDocIdNull() { return IsNull(_table.PurRTDocIdColumn); }

            /// <summary>
            /// Convert.DBNull is the same object as DBNull.Value; the column accepts it because
            /// every column allows null.
            /// </summary>
            public void SetPurRTDocIdNull() { this[_table.PurRTDocIdColumn] = Convert.DBNull; }

            /// <summary>
            /// DocNo casts directly too, so a DBNull DocNo throws InvalidCastException instead of
            /// returning null or an empty string; check IsDocNoNull first.
            /// </summary>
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

            /// <summary>
            /// A missing DocDate is DBNull, not a default date, and reading it throws.
            /// </summary>
            public DateTime DocDate
            {
                get { return (DateTime)this[_table.DocDateColumn]; }
                set { this[_table.DocDateColumn] = value; }
            }

            public bool IsDocDateNull() { return IsNull(_table.DocDateColumn); }

            public void SetDocDateNull() { this[_table.DocDateColumn] = Convert.DBNull; }

            public int StockPointId
            {
                get { return (int)this[_table.StockPointIdColumn]; }
                set { this[_table.StockPointIdColumn] = value; }
            }

            public bool IsStockPointIdNull() { return IsNull(_table.StockPointIdColumn); }

            public void SetStockPointIdNull() { this[_table.StockPointIdColumn] = Convert.DBNull; }

            /// <summary>
            /// TotalQty, GrossAmt, NetAmt and ChargeAmt are stored as given. Nothing here relates
            /// them to each other or to the item rows' Qty and Amount.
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

            /// <summary>
            /// Even this free-text field throws on DBNull, so a header without remarks must be
            /// checked with IsRemarksNull before Remarks is read.
            /// </summary>
            public string Remarks
            {
                get { return (string)this[_table.RemarksColumn]; }
                set { this[_table.RemarksColumn] = value; }
            }

            public bool IsRemarksNull() { return IsNull(_table.RemarksColumn); }

            public void SetRemarksNull() { this[_table.RemarksColumn] = Convert.DBNull; }
        }
    }
}
