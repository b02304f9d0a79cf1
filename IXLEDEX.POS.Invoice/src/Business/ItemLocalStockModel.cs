/*
 * Builds a per-stock-point stock position for one item looked up by barcode or item id.
 * GetLocalStockForItem rejects unknown and non-inventory items with BLLException, then loads the
 * item's rows from v_TotalStockPosition into a typed ItemStock table. It then adds zero-quantity
 * rows for each non-extinct stock point missing from the view, so callers see all active stock
 * points.
 */
using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using NPOS.Types;
using NPOS.Types.ItemMaster;

namespace IXLEDEX.POS.Invoice.Business
{
    public class ItemLocalStockModel
    {
        private DataAccessBaseSQL _genericDAL;
        public ItemLocalStockModel()
        {
            _genericDAL = new DataAccessBaseSQL();
        }

        public ItemStock GetLocalStockForItem(string barcode)
        {
            string safeBarcode = EscapeSqlLiteral(barcode);
            // The input is matched against both Barcode and itemId; when several rows match, only
            // the first is used.
            DataSet itemDS = _genericDAL.GetDataSet("select * from Item where Barcode = '" + safeBarcode + "' or itemId = '" + safeBarcode + "'");
            if (itemDS.Tables[0].Rows.Count == 0)
                throw new BLLException(string.Format("Invalid barcode '{0}'", barcode));

            // A null IsInventoryItem falls back to 0 and is therefore rejected as non-inventory.
            int isInventoryItem = VeldeBex.DBValueToCLRConverter.ToInt(itemDS.Tables[0].Rows[0]["IsInventoryItem"], 0);
            if (isInventoryItem == 0)
                throw new BLLException("Stock is not maintained for non-inventory items.");
            string itemId = VeldeBex.DBValueToCLRConverter.ToString(itemDS.Tables[0].Rows[0]["ItemId"], "");

            // Stock is fetched by the matched row's Barcode rather than the raw input, since the
            // input may have been an item id.
            DataSet stockDS = GetItemStock(VeldeBex.DBValueToCLRConverter.ToString(itemDS.Tables[0].Rows[0]["Barcode"], ""));

            ItemStock stock = new ItemStock();

            Utilities.BuildTypedDataTable(stock.v_TotalStockPosition, stockDS.Tables[0]);

            DataSet previousStockPointsDS = GetStockPoints();

            foreach (DataRow stockRow in previousStockPointsDS.Tables[0].Rows)
            {
                // Example: if the view returned stock points 1 and 3 and the active points are 1,
                // 2 and 3, only point 2 gets a zero-quantity row.
                if (stock.v_TotalStockPosition.Select("StockPointId = " + VeldeBex.DBValueToCLRConverter.ToInt(stockRow["StockPointId"], 0)).Length == 0)
                {
                    ItemStock.v_TotalStockPositionRow row = (ItemStock.v_TotalStockPositionRow)stock.v_TotalStockPosition.NewRow();
                    row.Barcode = barcode;
                    row.ItemId = itemId;
                    row.Qty = 0;
                    row.StockPointId = VeldeBex.DBValueToCLRConverter.ToInt(stockRow["StockPointId"], 0);
                    row.StockPointName = VeldeBex.DBValueToCLRConverter.ToString(stockRow["StockPointName"], "");
                    stock.v_TotalStockPosition.Rows.Add(row);
                }
            }

            return stock;
        }

        private DataSet GetItemStock(string barcode)
        {
            string sql = string.Format(@"SELECT * FROM v_TotalStockPosition WHERE barcode = '{0}'",
              EscapeSqlLiteral(barcode));
            DataSet ds = _genericDAL.GetDataSet(sql);
            return ds;
        }

        private DataSet GetStockPoints()
        {
            string sql = string.Format(@"SELECT * FROM v_stockpoint where IsExtinct = 0", new object[] { });
            DataSet ds = _genericDAL.GetDataSet(sql);
            return ds;
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubling each quote keeps the value inside its quoted literal; null stays null,
            // which string concatenation treats as empty.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
