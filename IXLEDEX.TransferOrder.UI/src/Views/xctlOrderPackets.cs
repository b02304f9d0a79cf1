/*
 * Shows a non-editable DevExpress grid that fills the control, with a Close button docked below
 * it. Both are public, so the hosting code sets the grid's data and handles Close.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.TransferOrder.UI
{
    /// <summary>
    /// The packets made against a transfer order (TransferOrderPacketsPresenter): a read-only grid.
    /// </summary>
    public class xctlOrderPackets : XtraUserControlBase
    {
        public GridControl xtraTransferOrderPackets;
        public GridView gridViewPackets;
        public SimpleButton btnClose;

        public xctlOrderPackets()
        {
            xtraTransferOrderPackets = new GridControl { Dock = DockStyle.Fill };
            gridViewPackets = new GridView();
            xtraTransferOrderPackets.MainView = gridViewPackets;
            gridViewPackets.GridControl = xtraTransferOrderPackets;
            gridViewPackets.OptionsBehavior.Editable = false;
            btnClose = new SimpleButton { Text = "&Close", Dock = DockStyle.Bottom, Height = 28 };
            Controls.Add(xtraTransferOrderPackets);
            // btnClose is added after the Fill grid, which places it further back in z-order.
            // WinForms docks back-most controls first, so the button takes its 28-pixel bottom
            // strip before the grid fills the rest.
            Controls.Add(btnClose);
            Name = "xctlOrderPackets";
            Size = new Size(560, 320);
        }
    }
}
