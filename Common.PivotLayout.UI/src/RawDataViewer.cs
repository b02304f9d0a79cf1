/*
 * Shows a report's data source in a read-only grid on a form the user can close. The constructor
 * turns the source into a BindingSource, and the Load handler binds the grid to it.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Common.PivotLayout.UI
{
    public partial class RawDataViewer : Form
    {
        #region Data Members

        private BindingSource _reportBindingSource;
        private DataTable _dtblReportDataSource;

        #endregion
        
        #region Constructors

        public RawDataViewer(object reportDataSource)
        {
            InitializeComponent();

            _reportBindingSource = new BindingSource();

            // These are exact type matches. A subclass of DataTable or BindingSource matches
            // neither test and leaves the new, empty BindingSource. A null argument throws on
            // GetType.
            if (reportDataSource.GetType() == typeof(DataTable))
            {
                _dtblReportDataSource = (DataTable)reportDataSource;
                _reportBindingSource.DataSource = _dtblReportDataSource;
            }

            if (reportDataSource.GetType() == typeof(BindingSource))
            {
                _reportBindingSource = (BindingSource)reportDataSource;
            }
        }
        #endregion
        
        #region Events handling
        private void RawDataViewer_Load(object sender, EventArgs e)
        {
            flexList.AllowEditing = false;
            flexList.SetDataBinding(_reportBindingSource, "");
        }

        #endregion

        #region Button handling

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion
    }
}
