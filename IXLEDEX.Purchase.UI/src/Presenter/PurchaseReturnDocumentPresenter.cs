/*
 * Shows one purchase return document read-only in a dialog control. The constructor creates the
 * xctlPurchaseReturnDocument control and a new view model, and wires the Cancel button and Escape
 * key to close the hosting form. LoadPurchaseReturnDocument loads the return by id and binds its
 * header, items, stock point and vendor, hiding Rate and Amount when prices may not be read. Both
 * close paths rely on FindForm, so the control must already be placed in a form.
 */
using VeldeBex.Windows.Forms.CompositeUI;
using System;
using IXLEDEX.Purchase.Business;
using VeldeBex.Core;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace IXLEDEX.Purchase.UI.Presenter
{
    public class PurchaseReturnDocumentPresenter : PresenterBase
    {
        #region  Class Variable and Property
        xctlPurchaseReturnDocument _ui;
        PurchaseReturnDocumentViewModel _purchaseReturnDocumentViewModel;
        #endregion

        #region  Constructor and UI Event Binding
        public PurchaseReturnDocumentPresenter()
        {
            // Create UI
            this.UI = new xctlPurchaseReturnDocument();
            // Typed reference to the control, used to reach its binding sources, grid and buttons.
            _ui = (xctlPurchaseReturnDocument)this.UI;

            _purchaseReturnDocumentViewModel = new PurchaseReturnDocumentViewModel();

            // Attach Event Delegates
            _ui.btnCancel.Click += new EventHandler(this.btnCancel_Click);

            _ui.KeyDown += new System.Windows.Forms.KeyEventHandler(_ui_KeyDown);
        }

        #endregion

        #region Method LoadPurchaseReturnDocumnet
        /// <summary>
        /// The filter text is built from the id, e.g. 7 gives "PurRTDocId = 7"; the view model is
        /// loaded first and then bound.
        /// </summary>
        public void LoadPurchaseReturnDocument(int id)
        {
            // Get BO data and Populate BindingSource 
            ((SavableBusinessObjectBase)this._purchaseReturnDocumentViewModel).Get(new FilterCriteria("PurRTDocId = " + id));
            this._ui.iPurchaseReturnDocumentViewModelBindingSource.DataSource = _purchaseReturnDocumentViewModel;
            this._ui.vPurRTDocItemDataTableBindingSource.DataSource = _purchaseReturnDocumentViewModel.PurchaseReturnItems;

            // Optional stock point and vendor are bound only when they have a value; otherwise
            // those binding sources stay empty.
            if (_purchaseReturnDocumentViewModel.StockPoint.HasValue)
                this._ui.stockPointInfoBindingSource.DataSource = _purchaseReturnDocumentViewModel.StockPoint;

            if (_purchaseReturnDocumentViewModel.Vendor.HasValue)
                this._ui.vendorInfoBindingSource.DataSource = _purchaseReturnDocumentViewModel.Vendor;

            // Price columns in the item grid are shown only when CanReadPrice is true.
            this._ui.gridView1.Columns["Rate"].Visible = _purchaseReturnDocumentViewModel.CanReadPrice;
            this._ui.gridView1.Columns["Amount"].Visible = _purchaseReturnDocumentViewModel.CanReadPrice;
        }
        #endregion

        #region  ToolBar Button Event Delegate

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Setting DialogResult first makes the caller's ShowDialog report Cancel.
                this._ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // Exceptions go to the "WinFormUIPolicy" policy, which returns whether to rethrow
                // with the original stack.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void _ui_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escape closes the hosting form when the key reaches this control's KeyDown.
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                _ui.FindForm().Close();
        }
        #endregion
    }
}
