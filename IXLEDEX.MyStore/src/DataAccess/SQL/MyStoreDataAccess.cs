namespace IXLEDEX.MyStore.DataAccess.SQL
{
    using System.Data;
    using VeldeBex.Core;
    using NPOS.Types.MyStore;
    using System.Data.SqlClient;
    using SortOrder = VeldeBex.Core.SortOrder;

    #region Main Class
    /// <summary>
    /// Data Access Class for MyStore
    /// </summary>
    public class MyStoreDataAccess : DataAccessBaseSQL, IMyStoreDataAccess
    {

        #region Control Methods
        /// <summary>
        /// Fetch ReplenishmentSources
        /// </summary>
        /// <param name="columnsToFetch"></param>
        /// <param name="criteria"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public DataSet GetReplenishmentSources(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            // Null column, criteria and order arguments are passed on unchanged to the base view
            // read.
            return base.GetDataSet("v_StoreReplnSource", columnsToFetch, criteria, order);
        }

        #endregion

        #region IMyStoreDataAccess Members
        /// <summary>
        /// Fetch MyStore
        /// </summary>
        /// <param name="columnsToFetch"></param>
        /// <param name="criteria"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public DataSet GetMyStore(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return base.GetDataSet("v_Store", columnsToFetch, criteria, order);
        }
        
        public DataSet GetFirstSyncData()
        {
            // Each DXReceive row's status is found by comparing Signature with the MD5 hash of a
            // status prefix joined to the Id. STR right-pads the Id, so LTRIM/RTRIM must stay, or
            // no hash will match.
            string sql = "SELECT top 1 * from( "
            + "SELECT id, CASE WHEN Signature = HASHBYTES('MD5', '10' + LTRIM(RTRIM(STR(Id)))) THEN 10 "
            + "WHEN  Signature = HASHBYTES('MD5', '30' + LTRIM(RTRIM(STR(Id)))) THEN 30 "
            + "WHEN  Signature  = HASHBYTES('MD5', '-10' + LTRIM(RTRIM(STR(Id)))) THEN -10 "
            + "WHEN  Signature  = HASHBYTES('MD5', '40' + LTRIM(RTRIM(STR(Id)))) THEN 40 "
            + "WHEN  Signature = HASHBYTES('MD5', '0' +  LTRIM(RTRIM(STR(Id)))) THEN 0 ELSE "
            + " -99 END  Status from DXReceive) d WHERE d.Status > 0  ORDER BY d.Id ASC ";

            return GetDataSet(sql);
        }
        /// <summary>
        /// Get the price list
        /// </summary>
        /// <param name="columnsToFetch"></param>
        /// <param name="criteria"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public DataSet GetPriceList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return base.GetDataSet("v_PriceList", columnsToFetch, criteria, order);
        }
        /// <summary>
        /// Get the price list assortment data
        /// </summary>
        /// <param name="columnsToFetch"></param>
        /// <param name="criteria"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public DataSet GetPriceListAssortments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return base.GetDataSet("v_PriceListAssortment", columnsToFetch, criteria, order);
        }
        #endregion

    } // End of Main Class	
    #endregion
}
