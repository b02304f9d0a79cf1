using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.ItemMaster
{
    /// <summary>
    /// An item's stock in hand at one stock point, from v_TotalStockPosition. HasValue is false
    /// when the item has no stock row there.
    /// </summary>
    public class ItemStockInfo : InfoObjectBase
    {
        private string _itemId = string.Empty;
        private int _stockPointId;
        private decimal _stockInHand;

        public string ItemId { get { return _itemId; } }

        public int StockPointId { get { return _stockPointId; } }

        public decimal StockInHand { get { return _stockInHand; } }

        /// <summary>
        /// Reads the stock of the item (by item id, else by barcode) at the stock point.
        /// </summary>
        public static ItemStockInfo Get(string code, int stockPointId)
        {
            ItemStockInfo info = new ItemStockInfo();
            info._stockPointId = stockPointId;
            if (string.IsNullOrEmpty(code))
                return info;

            string quoted = "'" + code.Replace("'", "''") + "'";
            ViewReader reader = new ViewReader();
            DataSet ds = reader.Read("v_TotalStockPosition", new FilterCriteria("ItemId = " + quoted + " AND StockPointId = " + stockPointId));
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                ds = reader.Read("v_TotalStockPosition", new FilterCriteria("Barcode = " + quoted + " AND StockPointId = " + stockPointId));
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            decimal qty = 0m;
            foreach (DataRow row in ds.Tables[0].Rows)
                qty += DBValueToCLRConverter.ToDecimal(row["Qty"], 0m);
            info._itemId = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["ItemId"], string.Empty);
            info._stockInHand = qty;
            info.HasValue = true;
            return info;
        }
    }
}
