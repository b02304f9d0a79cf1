/*
 * Returns gift voucher, booklet, category and leaf data sets by passing the caller's query text
 * straight to the base class's GetDataSet. The four getters behave identically and differ only in
 * name. RevertGV deletes leaves one row at a time inside a single transaction scope.
 */
using System.Data;
using VeldeBex.Core;
using System.Data.Common;
using NPOS.Types.GVRevert;

namespace IXLEDEX.GiftVoucher.DataAccess.SQL
{
    public class GVRevertDataAccess : DataAccessBaseSQL, IGVRevertDataAccess
    {
        #region Get GVRevert

        public DataSet GetGiftVouchers(string query)
        {
            return GetDataSet(query);
        }
        public DataSet GetBooklets(string query)
        {
            return GetDataSet(query);
        }
        public DataSet GetGVCategories(string query)
        {
            return GetDataSet(query);
        }
        public DataSet GetGVLeaves(string query)
        {
            return GetDataSet(query);
        }

        /// <summary>
        /// Takes the given leaves (by GVLeavesId) out of the store's stock, in one transaction; a
        /// leaf issued meanwhile is left as it is.
        /// </summary>
        public void RevertGV(DataTable giftVouchers)
        {
            using (System.Transactions.TransactionScope ts = TransactionScopeFactory.CreateTransactionScope())
            {
                foreach (DataRow row in giftVouchers.Rows)
                {
                    // A new command is built for each row, so it carries only that row's
                    // GVLeavesId parameter. Deleting an issued leaf matches zero rows and does not
                    // stop the loop.
                    DbCommand command = POSDB.GetSqlStringCommand("DELETE FROM GVLeaves WHERE GVLeavesId = @GVLeavesId AND (IsIssued = 0 OR IsIssued IS NULL)");
                    POSDB.AddInParameter(command, "@GVLeavesId", DbType.Int32, VeldeBex.DBValueToCLRConverter.ToInt(row["GVLeavesId"], 0));
                    POSDB.ExecuteNonQuery(command);
                }
                // If an exception skips this call, disposing the scope rolls back every delete
                // already run.
                ts.Complete();
            }
        }
        #endregion
    }
}
