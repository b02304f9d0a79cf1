using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using NPOS.Types.Inventory;
using IXLEDEX.Inventory.Business;

namespace IXLEDEX.StockPointTransfer.Business
{
    public partial class StockPointTransferModel
    {
        /// <summary>
        /// Moves the saved transfer's lines out of the From stock point and into the To stock
        /// point, then closes the document. Unless validated is set, the transfer is validated
        /// first (errors throw). Returns false when some lines could not be posted; those and the
        /// non-stock lines come back in the two tables.
        /// </summary>
        public bool Post(bool validated, out DataTable errorItems, out DataTable nonInventoryItems)
        {
            string reason;
            if (!CanPost(out reason))
                throw new BLLException(reason);
            if (!validated)
                Validate(true, false);

            DataTable inErrors, inNonInventory;
            bool postedOut = InventoryPostModel.Post(StockEntryTypes.STOCKTRANSFEROUT, STFId, DocNo, DocDate, out errorItems, out nonInventoryItems);
            bool postedIn = InventoryPostModel.Post(StockEntryTypes.STOCKTRANSFERIN, STFId, DocNo, DocDate, out inErrors, out inNonInventory);
            errorItems.Merge(inErrors);

            BusinessUserBase user = VeldeBex.AppContext.User as BusinessUserBase;
            int closedBy = (user == null) ? 0 : user.UserId.GetValueOrDefault();
            _DAL.CloseDocument(STFId, VeldeBex.AppContext.CurrentDate, closedBy);

            Refresh();
            return postedOut && postedIn;
        }
    }
}
