/*
 * Defines the typed table behind the price management item list, and its row type. The constructor
 * builds fifteen string columns and keys the table on ItemId, so FindByItemId is a primary key
 * lookup. The three overrides make the table create ItemMainRow objects for its rows and
 * ItemMainDataTable objects for copies, so every cast to those types holds. The row properties
 * reach columns by name and read DBNull as null.
 */
using System;
using System.Data;

namespace NPOS.Types.ItemPriceMgmt.ItemMainCollections
{
    /// <summary>
    /// The items loaded into the price management screen, one row per item (key ItemId).
    /// </summary>
    [Serializable]
    public class ItemMainDataTable : DataTable
    {
        public ItemMainDataTable()
        {
            TableName = "Items";
            Columns.Add("ItemId", typeof(string));
            Columns.Add("Barcode", typeof(string));
            Columns.Add("ItemName", typeof(string));
            Columns.Add("POSAction", typeof(string));
            Columns.Add("AvailablePrices", typeof(string));
            Columns.Add("Division", typeof(string));
            Columns.Add("Section", typeof(string));
            Columns.Add("Department", typeof(string));
            Columns.Add("Article", typeof(string));
            Columns.Add("Cat1", typeof(string));
            Columns.Add("Cat2", typeof(string));
            Columns.Add("Cat3", typeof(string));
            Columns.Add("Cat4", typeof(string));
            Columns.Add("Cat5", typeof(string));
            Columns.Add("Cat6", typeof(string));
            // Setting the key makes ItemId unique and non-null. Adding a second row with an ItemId
            // already present, or with no ItemId, throws.
            PrimaryKey = new DataColumn[] { Columns["ItemId"] };
        }

        /// <summary>
        /// Column accessors exist only for eight of the fifteen columns. Barcode and Cat1 to Cat6
        /// must be reached by name.
        /// </summary>
        public DataColumn ItemIdColumn { get { return Columns["ItemId"]; } }
        public DataColumn ItemNameColumn { get { return Columns["ItemName"]; } }
        public DataColumn POSActionColumn { get { return Columns["POSAction"]; } }
        public DataColumn AvailablePricesColumn { get { return Columns["AvailablePrices"]; } }
        public DataColumn DivisionColumn { get { return Columns["Division"]; } }
        public DataColumn SectionColumn { get { return Columns["Section"]; } }
        public DataColumn DepartmentColumn { get { return Columns["Department"]; } }
        public DataColumn ArticleColumn { get { return Columns["Article"]; } }

        /// <summary>
        /// Rows.Find returns null when no row has the id, and the cast lets that null through, so
        /// callers must test for it.
        /// </summary>
        public ItemMainRow FindByItemId(string itemId)
        {
            return (ItemMainRow)Rows.Find(itemId);
        }

        /// <summary>
        /// Gives the row class that typed row arrays, such as the result of Select, are created
        /// with.
        /// </summary>
        protected override Type GetRowType()
        {
            return typeof(ItemMainRow);
        }

        /// <summary>
        /// Every row the table makes passes through here, so each row is an ItemMainRow.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return new ItemMainRow(builder);
        }

        /// <summary>
        /// Clones and copies of the table are built as ItemMainDataTable instances, through the
        /// constructor.
        /// </summary>
        protected override DataTable CreateInstance()
        {
            return new ItemMainDataTable();
        }
    }

    /// <summary>
    /// One item of the price management screen.
    /// </summary>
    public class ItemMainRow : DataRow
    {
        /// <summary>
        /// Internal, so code outside this assembly gets rows from the table's NewRow and cannot
        /// construct them directly.
        /// </summary>
        internal ItemMainRow(DataRowBuilder builder)
            : base(builder)
        {
        }

        /// <summary>
        /// Columns are addressed by name strings. A column renamed in the constructor must be
        /// renamed here too, or these accessors throw at run time.
        /// </summary>
        public string ItemId { get { return Text("ItemId"); } set { this["ItemId"] = value; } }
        public string Barcode { get { return Text("Barcode"); } set { this["Barcode"] = value; } }
        public string ItemName { get { return Text("ItemName"); } set { this["ItemName"] = value; } }
        public string POSAction { get { return Text("POSAction"); } set { this["POSAction"] = value; } }
        public string AvailablePrices { get { return Text("AvailablePrices"); } set { this["AvailablePrices"] = value; } }
        public string Division { get { return Text("Division"); } set { this["Division"] = value; } }
        public string Section { get { return Text("Section"); } set { this["Section"] = value; } }
        public string Department { get { return Text("Department"); } set { this["Department"] = value; } }
        public string Article { get { return Text("Article"); } set { this["Article"] = value; } }
        public string Cat1 { get { return Text("Cat1"); } set { this["Cat1"] = value; } }
        public string Cat2 { get { return Text("Cat2"); } set { this["Cat2"] = value; } }
        public string Cat3 { get { return Text("Cat3"); } set { this["Cat3"] = value; } }
        public string Cat4 { get { return Text("Cat4"); } set { this["Cat4"] = value; } }
        public string Cat5 { get { return Text("Cat5"); } set { this["Cat5"] = value; } }
        public string Cat6 { get { return Text("Cat6"); } set { this["Cat6"] = value; } }

        /// <summary>
        /// Tests IsNull before the string cast because casting DBNull to string throws. Callers
        /// therefore see null for an empty cell.
        /// </summary>
        private string Text(string column)
        {
            return IsNull(column) ? null : (string)this[column];
        }
    }
}
