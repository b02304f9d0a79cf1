using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.ItemMaster
{
    /// <summary>
    /// One item of the item master, read from v_Item by barcode or item id; its price history
    /// (v_ItemPrice) when asked for.
    /// </summary>
    public class ItemInfo : InfoObjectBase
    {
        DataRow _row;
        DataTable _itemPrices;

        /// <summary>The item's prices by effective date; empty unless asked for in Get.</summary>
        public DataTable ItemPrices { get { return _itemPrices; } }

        public string ItemId { get { return Text("ItemId"); } }
        public string Barcode { get { return Text("Barcode"); } }
        public string Name { get { return Text("ItemName"); } }
        public string ItemName { get { return Text("ItemName"); } }
        public string ShortName { get { return Text("ShortName"); } }
        public string Division { get { return Text("Division"); } }
        public string Section { get { return Text("Section"); } }
        public string Department { get { return Text("Department"); } }
        public string Article { get { return Text("Article"); } }
        public string ArticleId { get { return Text("ArticleId"); } }
        public string Cat1 { get { return Text("Cat1"); } }
        /// <summary>What the till does with an item of several prices, as the view words it.</summary>
        public string MultiPriceActionInPOSDisplay { get { return Text("MultiPriceActionInPOSDisplay"); } }
        public string Cat2 { get { return Text("Cat2"); } }
        public string Cat3 { get { return Text("Cat3"); } }
        public string Cat4 { get { return Text("Cat4"); } }
        public string Cat5 { get { return Text("Cat5"); } }
        public string Cat6 { get { return Text("Cat6"); } }
        public string Cat7 { get { return Text("Cat7"); } }
        public string Cat8 { get { return Text("Cat8"); } }
        public string Desc1 { get { return Text("Desc1"); } }
        public string Desc2 { get { return Text("Desc2"); } }
        public string Desc3 { get { return Text("Desc3"); } }
        public string Desc4 { get { return Text("Desc4"); } }
        public string Desc5 { get { return Text("Desc5"); } }
        public string Desc6 { get { return Text("Desc6"); } }
        public string HSCSACCode { get { return Text("HSNSACCode"); } }
        public string VatCode { get { return Text("VatCode"); } }
        public string ImageConvention { get { return Text("ImageConvention"); } }
        /// <summary>"N", "L" or "P": what the POS does when the item has several prices.</summary>
        public string MultiPriceActionInPOS { get { return Text("MultiPriceActionInPOS"); } }
        /// <summary>"Policy" or another mode for selling below zero stock.</summary>
        public string NegativeStockAlert { get { return Text("NegativeStockAlert"); } }
        public string POSReturnBehaviour { get { return Text("POSReturnBehaviour"); } }
        public decimal MRP { get { return Number("MRP"); } }
        public decimal RSP { get { return Number("RSP"); } }
        public decimal? LRP { get { return DBValueToCLRConverter.ToNullableDecimal(Value("LRP")); } }
        public decimal SaleFactor { get { return Number("SaleFactor"); } }
        public decimal PriceChangeLimit { get { return Number("PriceChangeLimit"); } }
        public bool AllowPriceChangeInPOS { get { return Flag("AllowPriceChangeInPOS"); } }
        public bool IsInventoryItem { get { return Flag("IsInventoryItem"); } }
        public bool IsPriceIncludesTax { get { return Flag("IsPriceIncludesTax"); } }
        public bool IsTaxable { get { return Flag("IsTaxable"); } }
        public bool AutoQtyPopup { get { return Flag("AutoQtyPopup"); } }
        /// <summary>AutoQtyPopup as the 0/1 the column holds.</summary>
        public int AutoQtyPopUp { get { return Flag("AutoQtyPopup") ? 1 : 0; } }
        /// <summary>When the item was created; null when unknown.</summary>
        public DateTime? Generated { get { return _row == null ? null : DBValueToCLRConverter.ToNullableDateTime(Value("Generated")); } }
        public string UOM { get { return Text("UOM"); } }
        public string DivisionAlias { get { return Text("DivisionAlias"); } }
        public string SectionAlias { get { return Text("SectionAlias"); } }
        public string DepartmentAlias { get { return Text("DepartmentAlias"); } }
        public decimal NUM1 { get { return Number("Num1"); } }
        public decimal NUM2 { get { return Number("Num2"); } }
        public decimal NUM3 { get { return Number("Num3"); } }
        /// <summary>When the item was last received; null when never.</summary>
        public DateTime? LastReceive { get { return DBValueToCLRConverter.ToNullableDateTime(Value("LastReceive")); } }

        /// <summary>
        /// The item whose barcode or item id is the code. HasValue is false when there is none.
        /// </summary>
        public static ItemInfo Get(string code)
        {
            return Get(code, false);
        }

        /// <summary>
        /// As Get(code); with loadPrices, ItemPrices also holds the item's rows of v_ItemPrice.
        /// </summary>
        public static ItemInfo Get(string code, bool loadPrices)
        {
            ItemInfo info = new ItemInfo();
            if (string.IsNullOrEmpty(code))
                return info;

            string quoted = "'" + code.Replace("'", "''") + "'";
            ViewReader reader = new ViewReader();
            DataSet ds = reader.Read("v_Item", new FilterCriteria("Barcode = " + quoted));
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                ds = reader.Read("v_Item", new FilterCriteria("ItemId = " + quoted));
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            info._row = ds.Tables[0].Rows[0];
            if (loadPrices)
            {
                DataSet prices = reader.Read("v_ItemPrice", new FilterCriteria("ItemId = '" + info.ItemId.Replace("'", "''") + "'"));
                if (prices.Tables.Count > 0)
                    info._itemPrices = prices.Tables[0];
            }
            info.HasValue = true;
            return info;
        }

        public ItemInfo()
        {
            _itemPrices = new DataTable("ItemPrices");
        }

        private object Value(string column)
        {
            if (_row == null || !_row.Table.Columns.Contains(column))
                return DBNull.Value;
            return _row[column];
        }

        private string Text(string column)
        {
            return DBValueToCLRConverter.ToString(Value(column), string.Empty);
        }

        private decimal Number(string column)
        {
            return DBValueToCLRConverter.ToDecimal(Value(column), 0m);
        }

        private bool Flag(string column)
        {
            return DBValueToCLRConverter.ToBoolean(Value(column), false);
        }

        protected override void Reset_Values()
        {
            _row = null;
            _itemPrices = new DataTable("ItemPrices");
        }
    }
}
