/*
 * Hosts an item stock view with a local tab and, when an online stock URL is configured, an online
 * tab, each filled by its own child presenter. The online URL prefers a non-empty
 * APIConfigSettings URL and falls back to the ItemService policy setting. With neither set, the
 * online tab is hidden and no online presenter is created. ShowLocalStock fills the item name and
 * local stock and stores the barcode that the online tab uses the first time it is selected.
 */
using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using DevExpress.XtraEditors;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Security.Business;

using IXLEDEX.SharedUI;
namespace IXLEDEX.POS.Invoice.UI.Presenter
{
	public class ItemCompositeStockPresenter : VeldeBex.Windows.Forms.CompositeUI.PresenterBase
	{
		private xctlItemCompositeStock _ui;
		private ItemLocalStockPresenter _localStockPresenter;
		private ItemOnlineStockPresenter _onlineStockPresenter;

		private bool _canViewOnlineStock;
		private bool _onlineStockLoaded;
		private string _barcode;
		private NPOS.Types.ItemMaster.ItemInfo _itemInfo;

		public ItemCompositeStockPresenter()
		{
			base.UI = new xctlItemCompositeStock();
			_ui = (xctlItemCompositeStock)base.UI as xctlItemCompositeStock;

			_localStockPresenter = new ItemLocalStockPresenter();
			string onlineStockURL ="";
            		string apiUrl2 = "";
            
            		string apiUrl1 = (string) PolicySettingReader.Read("ItemService");

            		// Example: ItemService set and no APIConfigSettings gives apiUrl2 = null, so
            		// the ItemService URL is used. A non-empty APIConfigSettings URL always wins
            		// over ItemService.
            		if (VeldeBex.AppContext.HasSettings<IXLEDEX.SharedBusiness.Business.APIConfigSettings>("APIConfigSettings"))
	            		apiUrl2 = VeldeBex.AppContext.GetSetting<IXLEDEX.SharedBusiness.Business.APIConfigSettings>("APIConfigSettings").URL != string.Empty ? VeldeBex.AppContext.GetSetting<IXLEDEX.SharedBusiness.Business.APIConfigSettings>("APIConfigSettings").URL : "" ;
            		else
                			apiUrl2 = null;

           		 if (string.IsNullOrEmpty(apiUrl2) && string.IsNullOrEmpty(apiUrl1)) 
                			onlineStockURL = null;
            		else if (!string.IsNullOrEmpty(apiUrl2))
                			onlineStockURL = apiUrl2;
            		else
                			onlineStockURL = apiUrl1;

            		_canViewOnlineStock = !string.IsNullOrEmpty(onlineStockURL);
            
			_ui.tbpageLocalStock.Controls.Add(_localStockPresenter.UI);
			_localStockPresenter.UI.Dock = System.Windows.Forms.DockStyle.Fill;
			_ui.KeyDown +=new KeyEventHandler(_ui_KeyDown);

			if (_canViewOnlineStock)
			{
				_onlineStockPresenter = new ItemOnlineStockPresenter();
				_ui.tbpageOnlineStock.Controls.Add(_onlineStockPresenter.UI);
				_onlineStockPresenter.UI.Dock = System.Windows.Forms.DockStyle.Fill;

				this._ui.xtraTabControl1.Selected += new DevExpress.XtraTab.TabPageEventHandler(this.xtraTabControl1_Selected);
			}
			else
			{
				_ui.tbpageOnlineStock.PageVisible = false;
			}
		}
		/// <summary>
		/// _onlineStockPresenter exists only when _canViewOnlineStock is true, so the same flag
		/// guards its disposal.
		/// </summary>
		protected override void OnDispose()
		{
			_localStockPresenter.Dispose();
			if (_canViewOnlineStock)
			{
				_onlineStockPresenter.Dispose();
			}
		}

		public void ShowLocalStock(string barcode)
		{
			_barcode = barcode;

			_itemInfo = NPOS.Types.ItemMaster.ItemInfo.Get(barcode);
			// An unknown barcode throws before any label or child view is updated, but _barcode
			// has already been replaced.
			if (!_itemInfo.HasValue)
				throw new BLLException(String.Format("Invalid barcode supplied '{0}'", barcode));

			_ui.lblItemName.Text = _itemInfo.Name;

			//View stock at current location only; For other sites, user to use online stock tab.
			_localStockPresenter.ShowStock(barcode);
		}

		private void xtraTabControl1_Selected(object sender, DevExpress.XtraTab.TabPageEventArgs e)
		{
			if (e.Page == _ui.tbpageOnlineStock)
			{
				// Show Online Stock for the first time the Online tab is activated only. 
				// For the rest the Web page should take care of the View Site and Query Item events.
				if (_onlineStockLoaded) return;

				_onlineStockPresenter.ShowStock(_barcode);

				// The flag is set only after ShowStock returns, so a call that throws is tried
				// again on the next selection of the tab.
				_onlineStockLoaded = true;
			}
		}
		/// <summary>
		/// Escape closes the whole hosting form, not just this view.
		/// </summary>
		private void _ui_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				_ui.FindForm().Close();
		}
	}
}
