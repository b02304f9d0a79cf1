using Common.ItemScan.UI.WinForm;
using VeldeBex;
using NPOS.Types.StockAudit;

namespace IXLEDEX.StockAudit.UI.WinForm.Presentation
{
    /// <summary>
    /// Presentation behind the item scan panel of an audit count. It works on the count that the
    /// count screen registered as "CurrentAuditCountItemModelInstance": auto mode adds each scanned
    /// item with its sale factor, manual mode adds the entered quantity, find mode sets the counted
    /// quantity of an item already on the count.
    /// </summary>
    public class StockAuditCountItemScannerPresentation : ItemScannerPresentationBase<IStockAuditCount>
    {
        public StockAuditCountItemScannerPresentation()
            : base("CurrentAuditCountItemModelInstance", "Existing audit count model could not be obtained.")
        {
        }

        /// <summary>Find mode: the item must be on the count; its quantity is the counted one.</summary>
        protected override void FindItem(string barcode)
        {
            var row = Model.FindAuditCountItem(barcode);
            Qty = DBValueToCLRConverter.ToDecimal(row["PhyQty"], decimal.Zero);
        }

        /// <summary>Adds the scanned item (find mode: sets its counted quantity).</summary>
        protected override void AcceptItem(string barcode, decimal qty)
        {
            if (IsFindMode)
                Model.UpdateCountItemQuantity(barcode, qty);
            else
                Model.AddItem(barcode, qty);
        }
    }
}
