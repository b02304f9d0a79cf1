/*
 * Shows report data read-only in a grid in its own form, accepting either a DataTable or a
 * BindingSource.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;

namespace Common.PivotLayoutManager.UI.WinForm
{
    public partial class RawDataViewer : Form
    {
        BindingSource _reportBindingSource;
        DataTable _dtblReportDataSource;

        public RawDataViewer(object reportDataSource)
        {
            InitializeComponent();
            _reportBindingSource = new BindingSource();
            // The type checks are exact, so a subclass of either type, or any other object, leaves
            // an unbound binding source and an empty grid. reportDataSource must not be null.
            if (reportDataSource.GetType() == typeof(DataTable))
            {
                _dtblReportDataSource = (DataTable)reportDataSource;
                _reportBindingSource.DataSource = _dtblReportDataSource;
            }
            if (reportDataSource.GetType() == typeof(BindingSource)) _reportBindingSource = (BindingSource)reportDataSource;
        }

        private void RawDataViewer_Load(object sender, EventArgs e)
        {
            flexList.AllowEditing = false;
            
            // Binding happens at load, after the constructor has chosen the binding source.
            flexList.SetDataBinding(_reportBindingSource, "");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
