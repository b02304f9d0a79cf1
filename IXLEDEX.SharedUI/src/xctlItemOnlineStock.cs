/*
 * Shows stock rows in a read-only grid bound to vSTOCKONHANDBindingSource, under a check box
 * docked at the top. Adding the grid first lets the check box take the top while the grid fills
 * the rest. No handler is attached to the check box here.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.SharedUI
{
    /// <summary>
    /// The stock of an item at the other stores, shown by ItemOnlineStockPresenter: a read-only
    /// grid over vSTOCKONHANDBindingSource and a check box for the stores of all cities.
    /// </summary>
    public class xctlItemOnlineStock : XtraUserControlBase
    {
        public BindingSource vSTOCKONHANDBindingSource;
        public CheckEdit chkShowAllCityStock;
        public GridControl gridOnlineStock;
        public GridView gridViewOnlineStock;

        public xctlItemOnlineStock()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            vSTOCKONHANDBindingSource = new BindingSource();
            chkShowAllCityStock = new CheckEdit();
            gridOnlineStock = new GridControl();
            gridViewOnlineStock = new GridView();
            SuspendLayout();

            chkShowAllCityStock.Dock = DockStyle.Top;
            chkShowAllCityStock.Name = "chkShowAllCityStock";
            chkShowAllCityStock.Text = "Show stock of all cities";

            gridOnlineStock.DataSource = vSTOCKONHANDBindingSource;
            gridOnlineStock.Dock = DockStyle.Fill;
            gridOnlineStock.MainView = gridViewOnlineStock;
            gridOnlineStock.Name = "gridOnlineStock";
            gridViewOnlineStock.GridControl = gridOnlineStock;
            gridViewOnlineStock.OptionsBehavior.Editable = false;

            Controls.Add(gridOnlineStock);
            Controls.Add(chkShowAllCityStock);
            Name = "xctlItemOnlineStock";
            Size = new Size(560, 300);
            ResumeLayout(false);
        }
    }
}
