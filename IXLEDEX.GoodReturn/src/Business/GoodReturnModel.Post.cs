using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using NPOS.Types.Inventory;
using IXLEDEX.Inventory.Business;

namespace IXLEDEX.GoodReturn.Business
{
    public partial class GoodReturnModel
    {
        /// <summary>
        /// Takes the saved return's lines out of stock and closes the document. Returns false when
        /// some lines could not be posted (zero quantity); those and the non-stock lines come back
        /// in the two tables.
        /// </summary>
        public bool Post(out DataTable errorItems, out DataTable nonInventoryItems)
        {
            string reason;
            if (!CanPost(out reason))
                throw new BLLException(reason);

            bool posted = InventoryPostModel.Post(StockEntryTypes.GOODSRETURN, GRTId, DocNo, DocDate, out errorItems, out nonInventoryItems);

            BusinessUserBase user = VeldeBex.AppContext.User as BusinessUserBase;
            int closedBy = (user == null) ? 0 : user.UserId.GetValueOrDefault();
            _DAL.CloseDocument(GRTId, VeldeBex.AppContext.CurrentDate, closedBy);

            Refresh();
            return posted;
        }
    }
}
