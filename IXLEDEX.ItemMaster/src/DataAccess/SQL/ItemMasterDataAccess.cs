/*
 * Reads item-master data from SQL. Most methods pass a view name plus an optional column list,
 * filter and sort order to the inherited GetDataSet. A few build SQL text with String.Format and
 * double any single quotes in string inputs first. GetPOSItemList has two forms: one queries a
 * table-valued function for a stock point, and the other reads the "POSItemList" cache entry or
 * the v_ItemStock view and returns a copy taken under a lock.
 */
using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.ItemMaster;

namespace IXLEDEX.ItemMaster.DataAccess.SQL
{
    public class ItemMasterDataAccess :  DataAccessBaseSQL, IItemMasterDataAccess
    {
        public DataSet GetItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetDivisions(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Division", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetSections(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Section", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetDepartments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Department", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetItemRate(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_ItemHistory", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetItemStock(string barcode, int stockPointId)
        {
            // Doubling single quotes keeps the value inside the quoted literal, so O'Neil becomes
            // O''Neil; a null barcode formats as an empty string, giving Barcode = ''.
            string safeBarcode = barcode == null ? null : barcode.Replace("'", "''");
            // stockPointId is an int, so it goes into the SQL unquoted.
            String filterCriteria = String.Format("Barcode = '{0}' AND StockPointId = {1}", safeBarcode, stockPointId);
            return GetDataSet("v_ItemStock", null, new FilterCriteria(filterCriteria), null);     
        }

        public DataSet GetItemStock(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_ItemStock", null,criteria , null); 
        }
        
        public DataSet GetPOSItemList(int stockPointId)
        {
            DataSet result = null;
             // The POS cache loader makes ItemId and RSP the result's primary key, so both must
             // stay in this column list.
             string sqlStr = String.Format("select ItemId, Barcode, ItemName, RSP, Qty, Division, Section, Department, MultiPriceActionInPOS from sfStockpointWiseItemStock({0})", stockPointId);
            result = GetDataSet(sqlStr);
             return result;
        }

        public DataSet GetHSNSACSlabwiseDetail(string HSNSACMasterId)
        {
            DataSet result = null;
            // A null id becomes an empty string, so the query compares against ''.
            string safeMasterId = HSNSACMasterId == null ? string.Empty : HSNSACMasterId.Replace("'", "''");
            // Because the WHERE tests h, a master with no detail row returns no rows, while a
            // detail with no slab row still returns, with AmountFrom null.
            string sqlStr = String.Format("SELECT hm.HSNSACMasterId,h.HSNSACDetailId,h.EffectiveDate,g.TaxName,g.IGSTRate,g.CGSTRate,g.SGSTRate,g.CessRate, h.GSTRateId,hs.AmountFrom,h.Slabappl,h.Slabbasis FROM HSNSACMaster hm LEFT OUTER JOIN HSNSACDetail h ON hm.HSNSACMasterId = h.HSNSACMasterId LEFT OUTER JOIN GSTRate g ON h.GSTRateId = g.GSTRateId LEFT OUTER JOIN HSNSACSlab hs ON h.HSNSACDetailId = hs.HSNSACDetailId where h.HSNSACMasterId = '{0}'", safeMasterId);
            result = GetDataSet(sqlStr);
            return result;
        }

        public DataSet GetPOSItemList(bool useCache, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            DataSet result = null;
            if (useCache)
            {
                // Throws a DALException with a resource message when the cache has not been
                // loaded, instead of returning null.
                if (CacheManager.Instance.IsInCache("POSItemList") == false)
                    throw new DALException(String.Format(VeldeBex.AppContext.ResourceManager.GetString("ItemMaster_ItemNotLoaded")));
                result = (DataSet)CacheManager.Instance.GetFromCache("POSItemList");
            }
            else
            {
                result = GetDataSet("v_ItemStock", columnsToFetch, criteria, sortOrder);
            }
            // A copy is returned so callers cannot change the shared cached DataSet. The uncached
            // path is copied as well. The copy is taken under the DataSet's lock, which the cache
            // loader's Refresh holds while it clears and refills it.
            lock (result)
                return result.Copy();
        }

        public DataSet GetItemPrices(ColumnList columnsToFetch, FilterCriteria filterCriteria, SortOrder sortorder)
        {
            return GetDataSet("v_ItemPrice", columnsToFetch, filterCriteria, sortorder);
        }

        public DataSet GetHSNSACDetail(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_HSNSACDetail", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetHSNMaster(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_HSNSACMaster", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetHSNSlab(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_HSNSACSlab", columnsToFetch, criteria, sortOrder);
        }
    }
}
