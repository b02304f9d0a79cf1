/*
 * Site selection control whose grid, check-box column and buttons are built by InitializeComponent
 * during construction.
 */
using System;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;

namespace Common.DataExchange.UI
{
    public partial class SiteSelectionView : DevExpress.XtraEditors.XtraUserControl
    {

        public SiteSelectionView()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
        }

    }
}
