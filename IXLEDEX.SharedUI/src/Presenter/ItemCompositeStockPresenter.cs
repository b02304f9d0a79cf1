/*
 * Shows an item's stock in tabs: a local stock tab that is always present, and an online stock tab
 * that exists only when the ItemService policy setting is non-empty. ShowLocalStock validates the
 * barcode, shows the item name and fills the local tab at once. The online child presenter fetches
 * only when its tab is first selected, using the barcode stored by ShowLocalStock, so that call
 * must come first. Escape closes the host form, and disposal releases whichever child presenters
 * were created.
 */
using DevExpress.XtraSplashForm;
using DevExpress.XtraTab;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security.Business;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.ServiceClient;
using NPOS.Types.ItemMaster;
using NPOS.Types.MyStore;
using System.Windows.Forms;

namespace IXLEDEX.SharedUI.Presenter
{
    public class ItemCompositeStockPresenter : PresenterBase
    {
        private xctlItemCompositeStock _ui;
        private ItemLocalStockPresenter _localStockPresenter;
        private ItemOnlineStockPresenter _onlineStockPresenter;
        private bool _canViewOnlineStock;
        private bool _onlineStockLoaded;
        private string _barcode;
        private ItemInfo _itemInfo;

        public ItemCompositeStockPresenter()
        {
            base.UI = new xctlItemCompositeStock();
            _ui = (xctlItemCompositeStock)this.UI;

            _localStockPresenter = new ItemLocalStockPresenter();
            string itemServiceAccessToken = (string) PolicySettingReader.Read("ItemService");
            // Only whether the setting is empty matters; it decides whether the online presenter
            // and tab exist.
            _canViewOnlineStock = !string.IsNullOrEmpty(itemServiceAccessToken);

            _ui.tbpageLocalStock.Controls.Add(_localStockPresenter.UI);
            _localStockPresenter.UI.Dock = DockStyle.Fill;
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);

            if (_canViewOnlineStock)
            {
                _onlineStockPresenter = new ItemOnlineStockPresenter();
                _ui.tbpageOnlineStock.Controls.Add(_onlineStockPresenter.UI);
                _onlineStockPresenter.UI.Dock = DockStyle.Fill;
                // The handler is attached only when the online presenter exists, so it never runs
                // against a null presenter.
                _ui.xtraTabControl1.Selected += new TabPageEventHandler(xtraTabControl1_Selected);
            }
            else
            {
                _ui.tbpageOnlineStock.PageVisible = false;
            }
        }

        protected override void OnDispose()
        {
            _localStockPresenter.Dispose();
            // The online presenter is null when online stock cannot be viewed.
            if (_canViewOnlineStock)
            {
                _onlineStockPresenter.Dispose();
            }
        }

        public void ShowLocalStock(string barcode)
        {
            _barcode = barcode;
            _itemInfo = ItemInfo.Get(barcode);
            // An unknown barcode throws before the label or local tab change, so earlier contents
            // stay shown.
            if (!_itemInfo.HasValue)
                throw new BLLException($"Invalid barcode supplied '{barcode}'");

            _ui.lblItemName.Text = _itemInfo.Name;
            _localStockPresenter.ShowStock(barcode);
        }

        private void xtraTabControl1_Selected(object sender, TabPageEventArgs e)
        {
            if (e.Page == _ui.tbpageOnlineStock)
            {
                // The flag is set once and never cleared here, so later tab switches reuse the
                // first fetch.
                if (_onlineStockLoaded) return;

                _onlineStockPresenter.ShowStock(_barcode);
                _onlineStockLoaded = true;
            }
        }

        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }
    }
}
