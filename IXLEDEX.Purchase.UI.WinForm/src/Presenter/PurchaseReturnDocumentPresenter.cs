/*
 * Displays one purchase return document. The constructor creates the control and the view model
 * and wires Cancel and Escape to close the hosting form. LoadPurchaseReturnDocument must then be
 * called to fetch the document by id and bind its header, item lines and optional stock point and
 * vendor.
 */
#region

using System;
using System.Windows.Forms;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.CompositeUI;
using IXLEDEX.Purchase.Business;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

#endregion

namespace IXLEDEX.Purchase.UI.WinForm.Presenter
{
    public class PurchaseReturnDocumentPresenter : PresenterBase
    {
        private xctlPurchaseReturnDocument _ui;
        private PurchaseReturnDocumentViewModel _purchaseReturnDocumentViewModel;

        public PurchaseReturnDocumentPresenter()
        {
            UI = new xctlPurchaseReturnDocument();
            _ui = (xctlPurchaseReturnDocument)UI;
            _purchaseReturnDocumentViewModel = new PurchaseReturnDocumentViewModel();
            _ui.btnCancel.Click += btnCancel_Click;
            _ui.KeyDown += _ui_KeyDown;
        }

        public void LoadPurchaseReturnDocument(int id)
        {
            // The filter is built by concatenating the id, for example 42 gives "PurRTDocId = 42".
            _purchaseReturnDocumentViewModel.Get(new FilterCriteria("PurRTDocId = " + id));
            this._ui.iPurchaseReturnDocumentViewModelBindingSource.DataSource = this._purchaseReturnDocumentViewModel;
            this._ui.vPurRTDocItemDataTableBindingSource.DataSource = this._purchaseReturnDocumentViewModel.PurchaseReturnItems;
            // The stock point and vendor sources are bound only when a value exists.
            if (_purchaseReturnDocumentViewModel.StockPoint.HasValue)
                this._ui.stockPointInfoBindingSource.DataSource = this._purchaseReturnDocumentViewModel.StockPoint;

            if (this._purchaseReturnDocumentViewModel.Vendor.HasValue)
                this._ui.vendorInfoBindingSource.DataSource = this._purchaseReturnDocumentViewModel.Vendor;

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancel is set before closing, so the caller of ShowDialog receives it.
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // The exception is rethrown only when the named policy asks for it.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy")) throw;
            }

        }

        void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) _ui.FindForm().Close();
        }
    }
}
