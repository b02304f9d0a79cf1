/*
 * Loads local stock for one barcode through the model and binds its total stock position to the
 * control's binding source.
 */
using VeldeBex;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.SharedBusiness.Business;
using NPOS.Types.ItemMaster;

namespace IXLEDEX.SharedUI.Presenter
{
    public class ItemLocalStockPresenter : PresenterBase
    {
        private xctlItemLocalStock _ui;
        private ItemStock _itemStock;
        private ItemLocalStockModel _itemLocalStockModel;
        public ItemLocalStockPresenter()
        {
            base.UI = new xctlItemLocalStock();
            _ui = (xctlItemLocalStock)this.UI;
            _itemStock = new ItemStock();
            _itemLocalStockModel = new ItemLocalStockModel();
        }

        public void ShowStock(string barcode)
        {
            // Replaces the empty ItemStock from the constructor; Bind must follow so the grid
            // shows the new object's v_TotalStockPosition.
            _itemStock = _itemLocalStockModel.GetLocalStockForItem(barcode);
            this.Bind();
        }

        private void Bind()
        {
            _ui.vTotalStockPositionBindingSource.DataSource = _itemStock.v_TotalStockPosition;
        }

        private void Unbind()
        {
        }
    }
}
