/*
 * Shows a grid, bound to the public binding source, that fills the control beneath a captioned
 * terminal radio group, with three buttons along the bottom. Outside code changes the rows by
 * assigning that source's data.
 */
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
    /// The view that HeldDeliverySlipListPresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class xctlHeldDeliverySlipList : XtraUserControlBase
    {
        public SimpleButton btnCancel;
        public GridView gridView1;
        public GridControl xtraDeliverySlips;
        public SimpleButton btnRecallHeldDeliverySlip;
        public RadioGroup radgrpTerminals;
        public SimpleButton btnCancelHeldDeliverySlip;
        public BindingSource deliverySlipHoldDataTableBindingSource;
        private Label lblCaptionRadgrpTerminals;
        private FlowLayoutPanel pnlTop;
        private FlowLayoutPanel pnlButtons;

        public xctlHeldDeliverySlipList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The grid is added first, so it docks last and fills only the space left between the two
        /// panels.
        /// </summary>
        private void InitializeComponent()
        {
            btnCancel = new SimpleButton();
            gridView1 = new GridView();
            xtraDeliverySlips = new GridControl();
            btnRecallHeldDeliverySlip = new SimpleButton();
            radgrpTerminals = new RadioGroup();
            btnCancelHeldDeliverySlip = new SimpleButton();
            deliverySlipHoldDataTableBindingSource = new BindingSource();
            lblCaptionRadgrpTerminals = new Label();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(110, 30);
            btnCancel.Text = "Cancel";
            xtraDeliverySlips.Name = "xtraDeliverySlips";
            xtraDeliverySlips.Dock = DockStyle.Fill;
            xtraDeliverySlips.MainView = gridView1;
            gridView1.GridControl = xtraDeliverySlips;
            xtraDeliverySlips.DataSource = deliverySlipHoldDataTableBindingSource;
            btnRecallHeldDeliverySlip.Name = "btnRecallHeldDeliverySlip";
            btnRecallHeldDeliverySlip.Size = new Size(110, 30);
            btnRecallHeldDeliverySlip.Text = "Recall Held Delivery Slip";
            radgrpTerminals.Name = "radgrpTerminals";
            lblCaptionRadgrpTerminals.AutoSize = true;
            lblCaptionRadgrpTerminals.Margin = new Padding(3, 6, 0, 0);
            lblCaptionRadgrpTerminals.Text = "grp Terminals:";
            radgrpTerminals.Size = new Size(110, 20);
            btnCancelHeldDeliverySlip.Name = "btnCancelHeldDeliverySlip";
            btnCancelHeldDeliverySlip.Size = new Size(110, 30);
            btnCancelHeldDeliverySlip.Text = "Cancel Held Delivery Slip";
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Controls.AddRange(new Control[] { lblCaptionRadgrpTerminals, radgrpTerminals });
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnCancelHeldDeliverySlip, btnRecallHeldDeliverySlip, btnCancel });

            Controls.AddRange(new Control[] { xtraDeliverySlips, pnlTop, pnlButtons });
            Name = "xctlHeldDeliverySlipList";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
