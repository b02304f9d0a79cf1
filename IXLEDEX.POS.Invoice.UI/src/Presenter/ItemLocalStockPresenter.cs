/*
 * Shows the locally held stock position for one item. ShowStock asks ItemLocalStockModel for the
 * item's stock by barcode and binds its total-stock table to the control's binding source.
 */
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI;
using NPOS.Types.ItemMaster;
using VeldeBex.Windows.Forms.CompositeUI;
using DevExpress.XtraEditors;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System.Windows.Forms;

using IXLEDEX.SharedUI;
namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    public class ItemLocalStockPresenter : PresenterBase
    {
        xctlItemLocalStock _ui;
        ItemStock _itemStock;
        ItemLocalStockModel _itemLocalStockModel;

        public ItemLocalStockPresenter()
        {
            UI = new xctlItemLocalStock();
            _ui = (xctlItemLocalStock)UI;
            _itemStock = new ItemStock();
            _itemLocalStockModel = new ItemLocalStockModel();
        }

        public void ShowStock(string barcode)
        {
            // Each call replaces the ItemStock built in the constructor with the model's result
            // for the given barcode.
            _itemStock = _itemLocalStockModel.GetLocalStockForItem(barcode);
            Bind();
        }

        private void Bind()
        {
            // Rebinding swaps the grid's data source to the newly fetched table.
            _ui.vTotalStockPositionBindingSource.DataSource = _itemStock.v_TotalStockPosition;
        }

        private void Unbind()
        {
        }
    }
}
