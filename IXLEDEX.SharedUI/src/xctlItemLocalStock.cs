/*
 * Shows stock rows in a grid that fills the control. The grid is bound to
 * vTotalStockPositionBindingSource, so setting that source's DataSource is how rows get in, and
 * the view forbids editing.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.SharedUI
{
    /// <summary>
    /// This store's stock position of an item, shown by ItemLocalStockPresenter: a read-only
    /// grid over vTotalStockPositionBindingSource.
    /// </summary>
    public class xctlItemLocalStock : XtraUserControlBase
    {
        public BindingSource vTotalStockPositionBindingSource;
        public GridControl gridLocalStock;
        public GridView gridViewLocalStock;

        public xctlItemLocalStock()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            vTotalStockPositionBindingSource = new BindingSource();
            gridLocalStock = new GridControl();
            gridViewLocalStock = new GridView();
            SuspendLayout();

            gridLocalStock.DataSource = vTotalStockPositionBindingSource;
            gridLocalStock.Dock = DockStyle.Fill;
            gridLocalStock.MainView = gridViewLocalStock;
            gridLocalStock.Name = "gridLocalStock";
            gridViewLocalStock.GridControl = gridLocalStock;
            gridViewLocalStock.OptionsBehavior.Editable = false;

            Controls.Add(gridLocalStock);
            Name = "xctlItemLocalStock";
            Size = new Size(560, 300);
            ResumeLayout(false);
        }
    }
}
