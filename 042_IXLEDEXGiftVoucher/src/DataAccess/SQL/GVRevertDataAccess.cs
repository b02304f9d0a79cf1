using System.Data;
using VeldeBex.Core;
using System.Data.Common;
using NPOS.Types.GVRevert;

namespace IXLEDEX.GiftVoucher.DataAccess.SQL
{
    /// <summary>
    /// The four getters differ only by name; each passes the caller's query text to the inherited
    /// GetDataSet unchanged, so the caller decides what rows come back.
    /// </summary>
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
        #endregion
    }
}
