/*
 * Presents a site picker. LoadSiteData fetches sites from the dashboard model, builds the typed
 * _sites table from the first returned table, and binds it to both the binding source and the
 * grid. Mark all and Unmark all write 1 or 0 into the SELECTED column of each row the grid view
 * currently shows. OK closes the form with DialogResult.OK only when at least one row has
 * Selected=1. Otherwise it warns and stays open. Cancel and Escape close without that check.
 * Because _sites is public, the marks stay readable on the presenter after the dialog closes.
 */
using System;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using Common.Types.DataExchangeDashboard;
using static Common.Types.DataExchangeDashboard.DataExchangeDashboardCollection;
using System.Data;
using static VeldeBex.Utilities;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VeldeBex;

namespace Common.DataExchange.UI.Presenter
{
    public class SiteSelectionPresenter : VeldeBex.Windows.Forms.CompositeUI.PresenterBase
    {
        #region Declarations

        private SiteSelectionView _ui;
        private IDataExchangeDashboardModel _dataExchangeDashBoardModel;
        /// <summary>
        /// Created in the constructor and filled by LoadSiteData. Grid edits land here because the
        /// grid is bound to this same table.
        /// </summary>
        public SelectedSitesDataTable _sites;

        #endregion

       
        #region Constructor

        public SiteSelectionPresenter()
        {
            base.UI = new SiteSelectionView();

            this._ui = (SiteSelectionView)base.UI;
            this._dataExchangeDashBoardModel = Unity.Instance.Resolve<IDataExchangeDashboardModel>();
            // Starts empty, so pressing OK before LoadSiteData finds no Selected=1 rows and shows
            // the warning.
            _sites = new SelectedSitesDataTable();

            
            _ui.btnMarkAll.Click += btnMarkAll_Click;
            _ui.btnUnMarkAll.Click += btnUnMarkAll_Click; ;
          
            _ui.btnOk.Click += btnOk_Click;
            _ui.btnCancel.Click += btnCancel_Click;
            _ui.KeyDown += _ui_KeyDown;
        }

        /// <summary>
        /// Escape closes the host form, with failures routed through WinFormUIPolicy.
        /// </summary>
        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            try { 
                if (e.KeyCode == Keys.Escape)
                    _ui.FindForm().Close();
            }
            catch (System.Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        #endregion

        
        #region Public Methods

        public void LoadSiteData()
        {
             
                // Only the first table of the returned data set is used below.
                var data = _dataExchangeDashBoardModel.GetSites();
            
            // _sites and the raw first table go to BuildTypedDataTable before binding, so the grid
            // shows the typed table.
            BuildTypedDataTable(_sites, data.Tables[0]);

           
            // The binding source and the grid both point at _sites, so MarkAll and UnMarkAll,
            // which write through grid rows, change _sites itself.
            this._ui.bsSelectedSites.DataSource = _sites;
            this._ui.xtrGridSites.DataSource = _sites;
        }

        #endregion

        #region Event Handler
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // DialogResult is set to Cancel before closing so a modal caller can tell the
                // dialog was dismissed.
                this._ui.FindForm().DialogResult = DialogResult.Cancel;
                this._ui.FindForm().Close();
            }
            catch (System.Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {

                // Select uses DataTable filter syntax. With zero matches, DialogResult is reset to
                // None and the method returns before closing.
                if (_sites.Select("Selected=1").Length == 0)
                {
                    this._ui.FindForm().DialogResult = DialogResult.None;
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(VeldeBex.AppContext.VeldeBexResourceManager.GetString("VeldeBex_LookupNoSelection"), MessageBoxIcon.Warning);
                    return;
                }

                this._ui.FindForm().DialogResult = DialogResult.OK;
                this._ui.FindForm().Close();
            }
            catch (System.Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Failures from UnMarkAll go through WinFormUIPolicy and are rethrown only when the policy
        /// returns true.
        /// </summary>
        private void btnUnMarkAll_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    UnMarkAll();

                }
                catch (System.Exception ex)
                {
                    bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                    if (rethrow)
                    {
                        throw;
                    }
                }
            }
            finally
            {
            }
        }
        /// <summary>
        /// Failures from MarkAll go through WinFormUIPolicy and are rethrown only when the policy
        /// returns true.
        /// </summary>
        private void btnMarkAll_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    MarkAll();

                }
                catch (System.Exception ex)
                {
                    bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                    if (rethrow)
                    {
                        throw;
                    }
                }
            }
            finally
            {
            }
        }
        /// <summary>
        /// RowCount counts the rows the view shows, and each visible index is mapped to a row
        /// handle. Rows hidden by a filter therefore keep their mark. Example: with 3 of 5 rows
        /// shown, only those 3 get SELECTED = 1.
        /// </summary>
        private void MarkAll()
        {
            for (int j = 0; j < _ui.gridviewSites.RowCount; j++)
            {
                _ui.gridviewSites.GetDataRow(_ui.gridviewSites.GetVisibleRowHandle(j))["SELECTED"] = 1;
            }
        }
        /// <summary>
        /// Same walk as MarkAll, writing 0 so the rows no longer match the Selected=1 check in
        /// btnOk_Click.
        /// </summary>
        private void UnMarkAll()
        {
            for (int j = 0; j < _ui.gridviewSites.RowCount; j++)
            {
                _ui.gridviewSites.GetDataRow(_ui.gridviewSites.GetVisibleRowHandle(j))["SELECTED"] = 0;
            }
        }
        #endregion
    }
}
