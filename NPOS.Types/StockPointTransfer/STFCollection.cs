/*
 * Typed DataSet holding the item rows of one transfer in a single STFItems table of 18 columns.
 * STFItemsDataTable builds that fixed schema and keeps a field per column. STFItemsRow reads and
 * writes cells through those column objects with typed casts. NewRowFromBuilder makes every row
 * the table creates an STFItemsRow, so the casts in the table's indexer and NewSTFItemsRow hold.
 * Clone on either type rebuilds the schema from the constructors, not from a live instance.
 */
using System;
using System.Data;

namespace NPOS.Types.StockPointTransfer
{
    /// <summary>
    /// A stock point transfer's items.
    /// </summary>
    [Serializable]
    public partial class STFCollection : DataSet
    {
        /// <summary>
        /// The table the constructor adds to Tables; STFItems returns this same instance.
        /// </summary>
        private STFItemsDataTable _tableSTFItems;

        public STFCollection()
        {
            DataSetName = "STFCollection";
            // Created and added here, so rows added through STFItems belong to this DataSet.
            _tableSTFItems = new STFItemsDataTable();
            Tables.Add(_tableSTFItems);
        }

        public STFItemsDataTable STFItems { get { return _tableSTFItems; } }

        /// <summary>
        /// Returns a new empty STFCollection built by the constructor, so only the fixed schema is
        /// carried over: tables or columns added to this instance at run time and its rows are not.
        /// </summary>
        public override DataSet Clone()
        {
            return new STFCollection();
        }

        /// <summary>The STFItems table.</summary>
        [Serializable]
        public partial class STFItemsDataTable : TypedTableBase<STFItemsRow>
        {
            /// <summary>
            /// Set as the constructor creates each column, and set again by name in InitVars for
            /// tables made by deserialization or Clone.
            /// </summary>
            private DataColumn _columnSTFItemId;
            private DataColumn _columnSTFDocId;
            private DataColumn _columnItemId;
            private DataColumn _columnItemName;
            private DataColumn _columnBarcode;
            private DataColumn _columnQty;
            private DataColumn _columnIsInventoryItem;
            private DataColumn _columnSaleFactor;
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
            /// Builds the columns in a fixed order, so STFItemId is column 0 and Cat6 is column 17.
            /// </summary>
            public STFItemsDataTable()
            {
                TableName = "STFItems";
                // A new DataColumn allows DBNull by default, which is why every column has an
                // Is...Null and Set...Null pair on the row.
                _columnSTFItemId = new DataColumn("STFItemId", typeof(int));
                Columns.Add(_columnSTFItemId);
                _columnSTFDocId = new DataColumn("STFDocId", typeof(int));
                Columns.Add(_columnSTFDocId);
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                _columnItemName = new DataColumn("ItemName", typeof(string));
                Columns.Add(_columnItemName);
                _columnBarcode = new DataColumn("Barcode", typeof(string));
                Columns.Add(_columnBarcode);
                // Qty and SaleFactor are decimal; a value assigned to a cell is converted to the
                // column type, so the row getters can unbox it as decimal.
                _columnQty = new DataColumn("Qty", typeof(decimal));
                Columns.Add(_columnQty);
                // An int column, not a bool, so the row exposes it as an int.
                _columnIsInventoryItem = new DataColumn("IsInventoryItem", typeof(int));
                Columns.Add(_columnIsInventoryItem);
                _columnSaleFactor = new DataColumn("SaleFactor", typeof(decimal));
                Columns.Add(_columnSaleFactor);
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
            }

            /// <summary>
            /// Deserialization constructor: the base restores the columns from the stream, but the
            /// column fields start null, so InitVars must bind them before any row accessor runs.
            /// </summary>
            protected STFItemsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Looks every column up by name; Columns[name] gives null for an absent name, and the
            /// row accessors for that column then fail.
            /// </summary>
            internal void InitVars()
            {
                _columnSTFItemId = Columns["STFItemId"];
                _columnSTFDocId = Columns["STFDocId"];
                _columnItemId = Columns["ItemId"];
                _columnItemName = Columns["ItemName"];
                _columnBarcode = Columns["Barcode"];
                _columnQty = Columns["Qty"];
                _columnIsInventoryItem = Columns["IsInventoryItem"];
                _columnSaleFactor = Columns["SaleFactor"];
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
            }

            /// <summary>
            /// Rows index their cells through these column objects instead of by name.
            /// </summary>
            public DataColumn STFItemIdColumn { get { return _columnSTFItemId; } }
            public DataColumn STFDocIdColumn { get { return _columnSTFDocId; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn ItemNameColumn { get { return _columnItemName; } }
            public DataColumn BarcodeColumn { get { return _columnBarcode; } }
            public DataColumn QtyColumn { get { return _columnQty; } }
            public DataColumn IsInventoryItemColumn { get { return _columnIsInventoryItem; } }
            public DataColumn SaleFactorColumn { get { return _columnSaleFactor; } }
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

            /// <summary>
            /// The number of rows in Rows, deleted-marked rows included.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Casts the row at the index; an index outside 0 to Count - 1 throws as Rows does.
            /// </summary>
            public STFItemsRow this[int index] { get { return (STFItemsRow)Rows[index]; } }

            /// <summary>
            /// The new row is detached until AddSTFItemsRow adds it; the cast holds because NewRow
            /// goes through NewRowFromBuilder.
            /// </summary>
            public STFItemsRow NewSTFItemsRow() { return (STFItemsRow)NewRow(); }

            /// <summary>
            /// Rows.Add throws when the row already belongs to a table.
            /// </summary>
            public void AddSTFItemsRow(STFItemsRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove takes the row out entirely rather than marking it Deleted, so it does
            /// not show up as a deleted row in the table's changes.
            /// </summary>
            public void RemoveSTFItemsRow(STFItemsRow row) { Rows.Remove(row); }

            /// <summary>
            /// DataTable.Clone clears the columns CreateInstance's constructor made and copies this
            /// table's own, so the column fields still point at the discarded columns until
            /// InitVars rebinds them by name.
            /// </summary>
            public override DataTable Clone()
            {
                STFItemsDataTable clone = (STFItemsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Used by Clone and Copy to get an instance of this type instead of a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new STFItemsDataTable(); }

            /// <summary>
            /// Every row created through this table is an STFItemsRow built from the builder.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new STFItemsRow(builder); }

            /// <summary>
            /// Tells DataTable the row type, for example when it makes typed row arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(STFItemsRow); }
        }

        /// <summary>A row of the STFItems table.</summary>
        public partial class STFItemsRow : DataRow
        {
            /// <summary>
            /// The owning table, kept so the accessors can reach its column objects.
            /// </summary>
            private readonly STFItemsDataTable _table;

            /// <summary>
            /// Internal, so rows come only from the table's NewRowFromBuilder.
            /// </summary>
            internal STFItemsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (STFItemsDataTable)Table;
            }

            /// <summary>
            /// Each getter casts the cell; on a DBNull cell the cast throws InvalidCastException,
            /// so test IsSTFItemIdNull first.
            /// </summary>
            public int STFItemId
            {
                get { return (int)this[_table.STFItemIdColumn]; }
                set { this[_table.STFItemIdColumn] = value; }
            }

            public bool IsSTFItemIdNull() { return IsNull(_table.STFItemIdColumn); }

            /// <summary>
            /// Writes DBNull; the getter then throws until a value is set again.
            /// </summary>
            public void SetSTFItemIdNull() { this[_table.STFItemIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Same pattern as STFItemId: check IsSTFDocIdNull before reading.
            /// </summary>
            public int STFDocId
            {
                get { return (int)this[_table.STFDocIdColumn]; }
                set { this[_table.STFDocIdColumn] = value; }
            }

            public bool IsSTFDocIdNull() { return IsNull(_table.STFDocIdColumn); }

            public void SetSTFDocIdNull() { this[_table.STFDocIdColumn] = Convert.DBNull; }

            /// <summary>
            /// A string getter also throws on DBNull rather than returning null.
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
            /// Same cast rule as ItemId: test IsBarcodeNull on rows that may lack a barcode.
            /// </summary>
            public string Barcode
            {
                get { return (string)this[_table.BarcodeColumn]; }
                set { this[_table.BarcodeColumn] = value; }
            }

            public bool IsBarcodeNull() { return IsNull(_table.BarcodeColumn); }

            public void SetBarcodeNull() { this[_table.BarcodeColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxes as decimal; a DBNull Qty throws, so test IsQtyNull first.
            /// </summary>
            public decimal Qty
            {
                get { return (decimal)this[_table.QtyColumn]; }
                set { this[_table.QtyColumn] = value; }
            }

            public bool IsQtyNull() { return IsNull(_table.QtyColumn); }

            public void SetQtyNull() { this[_table.QtyColumn] = Convert.DBNull; }

            /// <summary>
            /// Read and written as an int, matching its column type.
            /// </summary>
            public int IsInventoryItem
            {
                get { return (int)this[_table.IsInventoryItemColumn]; }
                set { this[_table.IsInventoryItemColumn] = value; }
            }

            public bool IsIsInventoryItemNull() { return IsNull(_table.IsInventoryItemColumn); }

            public void SetIsInventoryItemNull() { this[_table.IsInventoryItemColumn] = Convert.DBNull; }

            /// <summary>
            /// Same decimal unboxing as Qty.
            /// </summary>
            public decimal SaleFactor
            {
                get { return (decimal)this[_table.SaleFactorColumn]; }
                set { this[_table.SaleFactorColumn] = value; }
            }

            public bool IsSaleFactorNull() { return IsNull(_table.SaleFactorColumn); }

            public void SetSaleFactorNull() { this[_table.SaleFactorColumn] = Convert.DBNull; }

            /// <summary>
            /// Division, Section, Department and Article follow the same string pattern.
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

            /// <summary>
            /// Cat1 to Cat6 follow the same string pattern and each throws on DBNull in its getter.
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

            /// <summary>
            /// The last of the null checks; every column has one.
            /// </summary>
            public bool IsCat6Null() { return IsNull(_table.Cat6Column); }

            public void SetCat6Null() { this[_table.Cat6Column] = Convert.DBNull; }
        }
    }
}
