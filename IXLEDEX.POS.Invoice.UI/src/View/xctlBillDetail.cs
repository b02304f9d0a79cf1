using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.POS.Invoice.UI
{
    /// <summary>
    /// The view that BillDetailPresenter drives: the bill's items in a list, a Close button below,
    /// laid out plainly.
    /// </summary>
    public class xctlBillDetail : XtraUserControlBase
    {
        public GridControl grdBillDetail;
        public GridView gvBillDetail;
        public SimpleButton btnClose;
        private FlowLayoutPanel pnlButtons;

        public xctlBillDetail()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            grdBillDetail = new GridControl();
            gvBillDetail = new GridView();
            btnClose = new SimpleButton();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            grdBillDetail.Name = "grdBillDetail";
            grdBillDetail.Dock = DockStyle.Fill;
            grdBillDetail.MainView = gvBillDetail;
            gvBillDetail.GridControl = grdBillDetail;
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(110, 30);
            btnClose.Text = "Close";
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnClose });

            Controls.AddRange(new Control[] { grdBillDetail, pnlButtons });
            Name = "xctlBillDetail";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
