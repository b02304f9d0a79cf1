/*
 * SQL data access for item price management. Each of the three read methods passes the caller's
 * columns, filter and sort to the base class GetDataSet against its own view. Save runs the stored
 * procedure spItemPriceUpd once for each price row, passing its id, Applicable flag, modifier,
 * date and DataVersion.
 */
using System;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;
using NPOS.Types.ItemPriceMgmt.ItemPriceCollection;
using Types = NPOS.Types;


namespace IXLEDEX.ItemPriceMgmt.DataAccess.SQL
{
    public class ItemPriceMgmtDataAccess:DataAccessBaseSQL, Types.ItemPriceMgmt.IItemPriceMgmtDataAccess
    {
        /// <summary>
        /// To get all item prices
        /// </summary>
        /// <param name="columnsToFetch"></param>
        /// <param name="filterCriteria"></param>
        /// <param name="sortorder"></param>
        /// <returns></returns>
        public DataSet GetItemPrices(ColumnList columnsToFetch, FilterCriteria filterCriteria, SortOrder sortorder)
        {
             // Price rows come from the v_ItemPrice view, shaped by the caller's columns, filter
             // and sort.
             return GetDataSet("v_ItemPrice",columnsToFetch,filterCriteria,sortorder);
        }

        /// <summary>
        /// To get the items with multi selling price
        /// </summary>
        /// <param name="columnsToFetch"></param>
        /// <param name="filterCriteria"></param>
        /// <param name="sortorder"></param>
        /// <returns></returns>
        public DataSet GetMultiPriceItems(ColumnList columnsToFetch, FilterCriteria filterCriteria, SortOrder sortorder)
        {
            // Multi-price items come from the v_MultiPriceItem view.
            return GetDataSet("v_MultiPriceItem", columnsToFetch, filterCriteria, sortorder);
        }

          /// <summary>
          /// To get item info
          /// </summary>
          /// <param name="columnsToFetch"></param>
          /// <param name="filterCriteria"></param>
          /// <param name="sortorder"></param>
          /// <returns></returns>
         public DataSet GetItems(ColumnList columnsToFetch, FilterCriteria filterCriteria, SortOrder sortorder)
         {
             // Item data comes from the v_Item view.
             return GetDataSet("v_Item", columnsToFetch, filterCriteria, sortorder);
         }

        /// <summary>
        /// Runs one stored-procedure call per row, in table order, with the same modifier and date
        /// for every row.
        /// </summary>
        public void Save(System.Data.DataTable itemprices, int modifiedBy, DateTime modifiedOn)
        {
            foreach (DataRow row in itemprices.Rows)
            {
                const string SPName = "spItemPriceUpd";

                // Create command.
                DbCommand command = POSDB.GetStoredProcCommand(SPName);

                // Setup parameters.
                POSDB.AddInParameter(command, "ItemPriceId", DbType.String, row["ItemPriceId"]);
                // Applicable is sent as its string form, so a flag of 1 goes as "1".
                POSDB.AddInParameter(command, "Applicable", DbType.String, row["Applicable"].ToString());
                POSDB.AddInParameter(command, "LastModifiedById", DbType.Int32, modifiedBy);
                POSDB.AddInParameter(command, "LastModifiedOn", DbType.DateTime, modifiedOn);
                // The row's DataVersion is passed as binary; the model reloads these values from
                // the database after a save.
                POSDB.AddInParameter(command, "DataVersion", DbType.Binary, row["DataVersion"]);

                // Update Database
                POSDB.ExecuteNonQuery(command);
            }
        }
    }
}
