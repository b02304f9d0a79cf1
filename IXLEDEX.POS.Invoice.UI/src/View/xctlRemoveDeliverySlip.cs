using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.POS.Invoice.UI
{
    /// <summary>
    /// The view that DeliverySlipRemovePresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class xctlRemoveDeliverySlip : XtraUserControlBase
    {
        public SimpleButton btnCancel;
        public SimpleButton btnRemove;
        public SimpleButton btnMarkAll;
        public SimpleButton btnUnMarkAll;
        public GridControl xctlDeliverySlipList;
        public GridView gridView1;
        private FlowLayoutPanel pnlTop;
        private FlowLayoutPanel pnlButtons;

        public xctlRemoveDeliverySlip()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            btnCancel = new SimpleButton();
            btnRemove = new SimpleButton();
            btnMarkAll = new SimpleButton();
            btnUnMarkAll = new SimpleButton();
            xctlDeliverySlipList = new GridControl();
            gridView1 = new GridView();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(110, 30);
            btnCancel.Text = "Cancel";
            btnRemove.Name = "btnRemove";
            btnRemove.Size = new Size(110, 30);
            btnRemove.Text = "Remove";
            btnMarkAll.Name = "btnMarkAll";
            btnMarkAll.Size = new Size(110, 30);
            btnMarkAll.Text = "Mark All";
            btnUnMarkAll.Name = "btnUnMarkAll";
            btnUnMarkAll.Size = new Size(110, 30);
            btnUnMarkAll.Text = "Un Mark All";
            xctlDeliverySlipList.Name = "xctlDeliverySlipList";
            xctlDeliverySlipList.Dock = DockStyle.Fill;
            xctlDeliverySlipList.MainView = gridView1;
            gridView1.GridControl = xctlDeliverySlipList;
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnUnMarkAll, btnMarkAll, btnRemove, btnCancel });

            Controls.AddRange(new Control[] { xctlDeliverySlipList, pnlTop, pnlButtons });
            Name = "xctlRemoveDeliverySlip";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
