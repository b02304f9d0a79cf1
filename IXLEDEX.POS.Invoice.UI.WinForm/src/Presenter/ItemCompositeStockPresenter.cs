/*
 * Builds a tabbed item-stock view: the local stock tab is always present, and the online stock tab
 * exists only when the "ItemService" policy setting is non-empty. ShowLocalStock must run first,
 * since it stores the barcode that the online tab loads on its first selection. Escape closes the
 * hosting form.
 */
using VeldeBex.Windows.Forms.CompositeUI;
using NPOS.Types.ItemMaster;
using DevExpress.XtraTab;
using System.Windows.Forms;
using VeldeBex.Security.Business;
using VeldeBex.Core;

namespace IXLEDEX.POS.Invoice.UI.WinForm.Presenter {
	public class ItemCompositeStockPresenter : PresenterBase {

		xctlItemCompositeStock _ui;
		ItemLocalStockPresenter _localStockPresenter;
		ItemOnlineStockPresenter _onlineStockPresenter;
		bool _canViewOnlineStock, _onlineStockLoaded;
		string _barcode;
		ItemInfo _itemInfo;

		public ItemCompositeStockPresenter() {
			UI = new xctlItemCompositeStock();
			_ui = (xctlItemCompositeStock)UI;
			_localStockPresenter = new ItemLocalStockPresenter();
			string mSISPath = (string)PolicySettingReader.Read("ItemService");
			// Without the setting, the online presenter is never created and its tab is hidden.
			// OnDispose checks the same flag for this reason.
			_canViewOnlineStock = !string.IsNullOrEmpty(mSISPath);
			_ui.tbpageLocalStock.Controls.Add(_localStockPresenter.UI);
			_localStockPresenter.UI.Dock = System.Windows.Forms.DockStyle.Fill;
			_ui.KeyDown+=new KeyEventHandler(_ui_KeyDown);
			if(_canViewOnlineStock) {
				_onlineStockPresenter = new ItemOnlineStockPresenter();
				_ui.tbpageOnlineStock.Controls.Add(_onlineStockPresenter.UI);
				_onlineStockPresenter.UI.Dock = System.Windows.Forms.DockStyle.Fill;
				_ui.xtraTabControl1.Selected += new TabPageEventHandler(xtraTabControl1_Selected);
			} else {
				_ui.tbpageOnlineStock.PageVisible = false;
			}
		}

		protected override void OnDispose() {
			_localStockPresenter.Dispose();
			if(_canViewOnlineStock) {
				_onlineStockPresenter.Dispose();
			}
		}

		public void ShowLocalStock(string barcode) {
			_barcode = barcode;
			_itemInfo = ItemInfo.Get(barcode);
			// An unknown barcode throws before any label or stock is updated.
			if(!_itemInfo.HasValue)
				throw new BLLException(string.Format("Invalid barcode supplied '{0}'", barcode));
			_ui.lblItemName.Text = _itemInfo.Name;
			_localStockPresenter.ShowStock(barcode);
		}

		private void xtraTabControl1_Selected(object sender, DevExpress.XtraTab.TabPageEventArgs e) {
			if(e.Page == _ui.tbpageOnlineStock) {
				// Online stock is fetched only on the first selection of its tab.
				if(_onlineStockLoaded) return;
				_onlineStockPresenter.ShowStock(_barcode);
				_onlineStockLoaded = true;
			}
		}

		private void _ui_KeyDown(object sender, KeyEventArgs e) {
			if(e.KeyCode == Keys.Escape) _ui.FindForm().Close();
		}
	}
}
