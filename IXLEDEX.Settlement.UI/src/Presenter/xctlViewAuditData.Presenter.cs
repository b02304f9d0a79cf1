/*
 * Drives the audit-data dialog. It creates an xctlViewAuditData control, binds the audit table to
 * its grid, shows the settlement date as day/month/four-digit year, and keeps the description box
 * matched to the focused grid row. The Close button and the Escape key close the form that hosts
 * the control.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using DevExpress.XtraGrid.Views.Base;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using NPOS.Types.Settlement;

namespace IXLEDEX.Settlement.UI.Presenter
{
    public class  ViewAuditDataPresenter : PresenterBase
    {
        #region Private Fields

        private xctlViewAuditData _ui;

        #endregion

        #region Constructor
        public ViewAuditDataPresenter(
            SettlementCollection.AuditdataDataTable settlementDetails,
            DateTime stlmFor)
            : base()
        {
            base.UI = new xctlViewAuditData();
            _ui = (xctlViewAuditData)base.UI;

            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);

            _ui.xtraViewData.DataSource = settlementDetails;
            _ui.lblStlmDate.Text = stlmFor.ToString("dd/MM/yyyy");
            _ui.gridView1.FocusedRowChanged += new FocusedRowChangedEventHandler(GridView1_FocusedRowChanged);

            // The focus handler is attached only after the data source is set, so the first
            // focused row's description is filled here by hand.
            DataRow row = _ui.gridView1.GetFocusedDataRow();
            if (row != null)
                _ui.txtDescription.Text = DBValueToCLRConverter.ToString(row["Description"],"");

        }

        #endregion

        #region GridView Events

        private void GridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            DataRow row = _ui.gridView1.GetFocusedDataRow();
            // Leaves the previous text in place when no data row has focus.
            if (row == null) return;
            _ui.txtDescription.Text = DBValueToCLRConverter.ToString(row["Description"],"");
        }

        #endregion

        #region Event Handlers

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Setting DialogResult before closing makes ShowDialog return Cancel.
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // Errors are passed to the "WinFormUIPolicy" policy and rethrown only when that
                // policy asks for it.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }
        #endregion

    }
}
