/*
 * Shows one purchase document read-only in a dialog control. The constructor creates the
 * xctlPurchaseDocument control and a fresh view model and wires Cancel and Escape to close the
 * hosting form. LoadPurchaseDocument fetches the document and binds header, items, stock point and
 * vendor, hiding price columns when prices may not be read. The close handlers use FindForm, so
 * they act only once the control is hosted in a form.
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
    public class PurchaseDocumentPresenter : PresenterBase
    {
        #region  Class Variable and Property
        xctlPurchaseDocument _ui;
        PurchaseDocumentViewModel _purchaseDocumentViewModel;
        #endregion

        #region  Constructor and UI Event Binding
        public PurchaseDocumentPresenter()
        {
            // Create UI
            this.UI = new xctlPurchaseDocument();
            // Kept as the typed control so its binding sources and buttons can be reached
            // directly.
            _ui = (xctlPurchaseDocument)this.UI;

            _purchaseDocumentViewModel = new PurchaseDocumentViewModel();

            // Attach Event Delegates
            _ui.btnCancel.Click += new EventHandler(this.btnCancel_Click);

            _ui.KeyDown += new System.Windows.Forms.KeyEventHandler(_ui_KeyDown);
        }

        #endregion

        #region Method LoadPurchaseDocumnet
        /// <summary>
        /// Builds a filter text from the id, e.g. id 42 gives "PurDocId = 42", loads the view model
        /// with it, and then binds the loaded data.
        /// </summary>
        public void LoadPurchaseDocument(int id)
        {
            // Get BO data and Populate BindingSource 
            ((SavableBusinessObjectBase)this._purchaseDocumentViewModel).Get(new FilterCriteria("PurDocId = " + id));
            this._ui.bsIPurchaseDocumentViewModelBindingSource.DataSource = _purchaseDocumentViewModel;
            this._ui.vPurDocItemDataTableBindingSource.DataSource = _purchaseDocumentViewModel.PurchaseItems;

            // Stock point and vendor are optional and only bound when present; otherwise their
            // binding sources keep no data.
            if (_purchaseDocumentViewModel.StockPoint.HasValue)
                this._ui.stockPointInfoBindingSource.DataSource = _purchaseDocumentViewModel.StockPoint;

            if (_purchaseDocumentViewModel.Vendor.HasValue)
                this._ui.vendorInfoBindingSource.DataSource = _purchaseDocumentViewModel.Vendor;

            // Rate and Amount follow the same price permission that hides amount columns in the
            // list.
            this._ui.gridView1.Columns["Rate"].Visible = _purchaseDocumentViewModel.CanReadPrice;
            this._ui.gridView1.Columns["Amount"].Visible = _purchaseDocumentViewModel.CanReadPrice;
        }
        #endregion

        #region  ToolBar Button Event Delegate

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // DialogResult is set before Close so the caller's ShowDialog returns Cancel.
                this._ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // The exception policy decides whether to rethrow; "throw;" keeps the original
                // stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void _ui_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escape closes the hosting form, but only when the key reaches this control's
            // KeyDown.
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                _ui.FindForm().Close();
        }
        #endregion
    }
}
