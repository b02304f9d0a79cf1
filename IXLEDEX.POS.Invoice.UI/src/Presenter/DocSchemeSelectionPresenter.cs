/*
 * Lets the cashier pick one document scheme from the schemes the invoice component reports as
 * available, and hands the chosen id to the caller through SelectedDocSchemeId. Load must run
 * first to fill the grid. OK, or Enter in the grid, reads the current row only when the terminal's
 * PopupDocScheme flag is true, then sets the hosting form's DialogResult to OK. Cancel and Escape
 * close the form without touching SelectedDocSchemeId.
 */
using System;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms;
using C1.Win.C1FlexGrid;
using IXLEDEX.POS.Invoice.Business;
using VeldeBex;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.SharedBusiness;
using NPOS.LicenseHelper;
using System.Data;

namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    public class DocSchemeSelectionPresenter : PresenterBase
    {
        #region "Fields"
        /// <summary>
        /// Same object as base.UI, kept with its concrete type so the handlers can reach its
        /// buttons, grid and binding source.
        /// </summary>
        private xctlMultiDocScheme _ui;
        private IInvoice _invoice = null;
        private ITask _task = null;
        private ICurrentTerminal _terminal = null;
        private bool _canSelectDocScheme = false;
        #endregion

        #region "Constructor"
        public DocSchemeSelectionPresenter()
        {
            //Initialize UI
            base.UI = new xctlMultiDocScheme();
            _ui = (xctlMultiDocScheme)base.UI;

            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            _ui.btnOK.Click += new EventHandler(btnOK_Click);
            _ui.gridView1.KeyDown += new KeyEventHandler(gridView1_KeyDown);
            //Resolve component classes

            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// Set only by btnOK_Click. It stays null if OK is pressed while PopupDocScheme is false or
        /// while no row is current.
        /// </summary>
        public string SelectedDocSchemeId { get; private set; }

        #endregion

        #region "Methods"
        public void Load()
        {
            try
            {
                POSBillItemCollection.AvailablePOSDocSchemesDataTable dt = _invoice.GetAvailablePOSDocSchemes();
                // An empty table is not bound, so the binding source keeps whatever data source it
                // already had.
                if (dt.Rows.Count > 0) 
                {
                    _ui.availablePOSDocSchemesDataTableBindingSource.DataSource = dt;
                }
            }
            catch
            { 
            
            }
        }
        #endregion

        #region "Event Handlers"
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // With the flag off, no row is read, but the dialog still ends with OK.
                if (_terminal.PopupDocScheme == true)
                {
                    if (_ui.availablePOSDocSchemesDataTableBindingSource.Current != null)
                    {
                        DataRowView drv = (DataRowView)_ui.availablePOSDocSchemesDataTableBindingSource.Current;
                        this.SelectedDocSchemeId = DBValueToCLRConverter.ToString(drv["DocSchemeId"], "");
                    }
                }
                // OK is set even when no id was captured, so a caller seeing OK must still check
                // SelectedDocSchemeId. Any exception is swallowed, and the dialog then stays open.
                _ui.FindForm().DialogResult = DialogResult.OK;
            }
            catch (Exception)
            {
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // The exception policy decides whether to rethrow, and the bare throw keeps the
                // original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form without setting DialogResult here.
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }
        void gridView1_KeyDown(object sender, KeyEventArgs e)
        {
            DevExpress.XtraGrid.GridControl ui = sender as DevExpress.XtraGrid.GridControl;

            // Enter goes through the OK handler, so keyboard and mouse take the same path.
            if (e.KeyCode == Keys.Return)
            {
                _ui.btnOK.PerformClick();
            }
        }
        #endregion
    }
}
