/*
 * Declares three reads that each take a query string and return a DataSet, plus RevertGV, which
 * takes a table of gift vouchers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.GVRevert
{
    /// <summary>
    /// Implemented by GVRevertDataAccess.
    /// </summary>
    public interface IGVRevertDataAccess
    {
        DataSet GetGiftVouchers(string query);
        DataSet GetBooklets(string query);
        DataSet GetGVLeaves(string query);
        void RevertGV(DataTable giftVouchers);
    }
}
