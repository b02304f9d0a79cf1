using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.Report.UI.Presenter
{
    /// <summary>
    /// Lets staff pick one report layout from a list (columns LayoutId, LayoutName, ...); OK gives the
    /// chosen LayoutName in SelectedRPTName, Cancel closes with DialogResult.Cancel.
    /// </summary>
    public class ReportSelectionPresenter : PresenterBase
    {
        private xctlReportLayoutSelection _ui;
        private string _selectedRPTName = "";

        public ReportSelectionPresenter()
        {
            _ui = new xctlReportLayoutSelection();
            this.UI = _ui;
            _ui.btnOk.Click += new EventHandler(btnOk_Click);
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
        }

        /// <summary>The LayoutName of the row chosen with OK ("" before that).</summary>
        public string SelectedRPTName
        {
            get { return _selectedRPTName; }
        }

        /// <summary>Shows the layouts of the table in the grid, first row focused.</summary>
        public void Load(DataTable layouts)
        {
            _ui.grdReportTemplates.DataSource = layouts;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DataGridViewRow current = _ui.grdReportTemplates.CurrentRow;
            DataRowView rowView = current == null ? null : current.DataBoundItem as DataRowView;
            if (rowView == null)
                return;

            _selectedRPTName = DBValueToCLRConverter.ToString(rowView.Row["LayoutName"], "");
            CloseForm(DialogResult.OK);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CloseForm(DialogResult.Cancel);
        }

        private void CloseForm(DialogResult result)
        {
            Form form = _ui.FindForm();
            if (form == null)
                return;
            form.DialogResult = result;
            form.Close();
        }
    }
}
