/*
 * Defines the typed table of item prices, and its row type. The table has eight columns and is
 * keyed on ItemPriceId, so one item may have many price rows while each price id appears once.
 * NewItemPrice and the overrides make every row an ItemPrice. DataVersion is stored as an object
 * and exposed by the row as a byte array.
 */
using System;
using System.Data;

namespace NPOS.Types.ItemPriceMgmt.ItemPriceCollection
{
    /// <summary>
    /// The price chart rows of the loaded items (v_ItemPrice); Applicable 1 marks a price the
    /// till may bill at.
    /// </summary>
    [Serializable]
    public class ItemPricesDataTable : DataTable
    {
        public ItemPricesDataTable()
        {
            TableName = "ItemPrices";
            // Applicable is an int column, not a bool.
            Columns.Add("Applicable", typeof(int));
            Columns.Add("ItemId", typeof(string));
            Columns.Add("ItemName", typeof(string));
            Columns.Add("ItemPriceId", typeof(string));
            Columns.Add("EffectiveDate", typeof(DateTime));
            Columns.Add("RSP", typeof(decimal));
            Columns.Add("MRP", typeof(decimal));
            // Typed as object so the column accepts the value the database returns as it is. The
            // row property casts it to byte[].
            Columns.Add("DataVersion", typeof(object));
            // Only ItemPriceId is keyed, so FindByItemPriceId works on it. A duplicate or missing
            // price id throws when the row is added.
            PrimaryKey = new DataColumn[] { Columns["ItemPriceId"] };
        }

        public DataColumn ApplicableColumn { get { return Columns["Applicable"]; } }
        public DataColumn ItemIdColumn { get { return Columns["ItemId"]; } }
        public DataColumn ItemPriceIdColumn { get { return Columns["ItemPriceId"]; } }
        public DataColumn EffectiveDateColumn { get { return Columns["EffectiveDate"]; } }
        public DataColumn RSPColumn { get { return Columns["RSP"]; } }
        public DataColumn MRPColumn { get { return Columns["MRP"]; } }
        public DataColumn DataVersionColumn { get { return Columns["DataVersion"]; } }

        /// <summary>
        /// Returns a detached row with the table's schema. It joins the table only once it is added
        /// to Rows.
        /// </summary>
        public ItemPrice NewItemPrice()
        {
            return (ItemPrice)NewRow();
        }

        /// <summary>
        /// Returns null when no row has the id.
        /// </summary>
        public ItemPrice FindByItemPriceId(string itemPriceId)
        {
            return (ItemPrice)Rows.Find(itemPriceId);
        }

        protected override Type GetRowType()
        {
            return typeof(ItemPrice);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return new ItemPrice(builder);
        }

        protected override DataTable CreateInstance()
        {
            return new ItemPricesDataTable();
        }
    }

    /// <summary>
    /// One price of an item.
    /// </summary>
    public class ItemPrice : DataRow
    {
        internal ItemPrice(DataRowBuilder builder)
            : base(builder)
        {
        }

        /// <summary>The row version the database gave, sent back on save.</summary>
        public byte[] DataVersion
        {
            // The getter casts, so the cell must hold DBNull or a byte array. Any other value
            // throws InvalidCastException here.
            get { return IsNull("DataVersion") ? null : (byte[])this["DataVersion"]; }
            // A null value is stored as DBNull, so a row given no version reads back null.
            set { this["DataVersion"] = (object)value ?? DBNull.Value; }
        }
    }
}
