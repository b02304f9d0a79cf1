/*
 * Builds an item's stock position for each stock point. It looks the item up by barcode or item id
 * and throws BLLException for unknown or non-inventory items. It then loads the item's rows from
 * v_TotalStockPosition and adds a zero-quantity row for each non-extinct stock point that has no
 * stock row.
 */
using System.Data;
using NPOS.Types;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.ItemMaster;

namespace IXLEDEX.SharedBusiness.Business
{
    public class ItemLocalStockModel
    {
        private DataAccessBaseSQL _genericDAL;

        public ItemLocalStockModel()
        {
            _genericDAL = new DataAccessBaseSQL();
        }

        /// <summary>
        /// The input is matched against both the Barcode and the ItemId columns; if several rows
        /// match, the first row is used.
        /// </summary>
        public ItemStock GetLocalStockForItem(string barcode)
        {
            // Apostrophes are doubled so that a quote in the input stays inside the SQL string
            // literal; for example O'K becomes O''K. A null input concatenates as an empty
            // literal.
            string safeBarcode = barcode == null ? null : barcode.Replace("'", "''");
            DataSet ldsData = _genericDAL.GetDataSet("select * from Item where Barcode = '" + safeBarcode + "' or itemId = '" + safeBarcode + "'");
            if (ldsData.Tables[0].Rows.Count == 0)
                throw new BLLException(string.Format("Invalid barcode '{0}'", barcode));

            // A missing or DBNull IsInventoryItem is read as the default 0, which rejects the
            // item.
            int isInventoryItem = DBValueToCLRConverter.ToInt(ldsData.Tables[0].Rows[0]["IsInventoryItem"], 0);
            if(isInventoryItem == 0)
                throw new BLLException("Stock is not maintained for non-inventory items.");

            string itemId = DBValueToCLRConverter.ToString(ldsData.Tables[0].Rows[0]["ItemId"], "");
            ItemStock ldsStock = new ItemStock();

            // Stock rows are filtered by the matched item's barcode, so input given as an ItemId
            // also finds its stock rows.
            DataSet stockdsData = GetItemStock(DBValueToCLRConverter.ToString(ldsData.Tables[0].Rows[0]["Barcode"], ""));
            Utilities.BuildTypedDataTable(ldsStock.v_TotalStockPosition, stockdsData.Tables[0]);

            foreach (DataRow ldrRow in GetStockPoints().Tables[0].Rows)
            {
                // A stock point gets a filler row only when no existing row has its StockPointId.
                // For example, with stock points 1, 2 and 3 and stock rows for 1 and 3, one row
                // for stock point 2 is added with Qty 0.
                if (ldsStock.v_TotalStockPosition.Select("StockPointId = " + DBValueToCLRConverter.ToInt(ldrRow["StockPointId"], 0)).Length == 0)
                {
                    ItemStock.v_TotalStockPositionRow ldrNew = (ItemStock.v_TotalStockPositionRow)ldsStock.v_TotalStockPosition.NewRow();
                    // The filler row uses the caller's input string as given, while ItemId comes
                    // from the matched Item row.
                    ldrNew.Barcode = barcode;
                    ldrNew.ItemId = itemId;
                    ldrNew.Qty = 0;
                    ldrNew.StockPointId = DBValueToCLRConverter.ToInt(ldrRow["StockPointId"], 0);
                    ldrNew.StockPointName = DBValueToCLRConverter.ToString(ldrRow["StockPointName"], "");
                    ldsStock.v_TotalStockPosition.Rows.Add(ldrNew);
                }
            }

            return ldsStock;

        }
        private DataSet GetItemStock(string barcode)
        {
            string sql = string.Format("SELECT * FROM v_TotalStockPosition WHERE barcode = '{0}'", barcode == null ? null : barcode.Replace("'", "''"));
            return _genericDAL.GetDataSet(sql);
        }
        private DataSet GetStockPoints()
        {
            // Only stock points with IsExtinct = 0 are considered, so extinct points get no filler
            // row.
            string sql = string.Format("SELECT * FROM v_stockpoint where IsExtinct = 0");
            return _genericDAL.GetDataSet(sql);
        }
    }
}
