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
    /// The view that POSOrderItemSelectionPresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class xctlOrderItemSelection : XtraUserControlBase
    {
        public SimpleButton btnCancel;
        public GridView gridView1;
        public SimpleButton btnClearAll;
        public ButtonEdit btnEditSelectItem;
        public SimpleButton btnPopulateItem;
        public BindingSource bsOrderItemDetails;
        public GridControl xctlOrderItemPendingDetails;
        public LabelControl lblItemBarcode;
        public LabelControl lblItemName;
        public LabelControl lblError;
        public LabelControl lblTotalDlvQty;
        private Label lblCaptionBtnEditSelectItem;
        private FlowLayoutPanel pnlTop;
        private FlowLayoutPanel pnlButtons;

        public xctlOrderItemSelection()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            btnCancel = new SimpleButton();
            gridView1 = new GridView();
            btnClearAll = new SimpleButton();
            btnEditSelectItem = new ButtonEdit();
            btnPopulateItem = new SimpleButton();
            bsOrderItemDetails = new BindingSource();
            xctlOrderItemPendingDetails = new GridControl();
            lblItemBarcode = new LabelControl();
            lblItemName = new LabelControl();
            lblError = new LabelControl();
            lblTotalDlvQty = new LabelControl();
            lblCaptionBtnEditSelectItem = new Label();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(110, 30);
            btnCancel.Text = "Cancel";
            btnClearAll.Name = "btnClearAll";
            btnClearAll.Size = new Size(110, 30);
            btnClearAll.Text = "Clear All";
            btnEditSelectItem.Name = "btnEditSelectItem";
            lblCaptionBtnEditSelectItem.AutoSize = true;
            lblCaptionBtnEditSelectItem.Margin = new Padding(3, 6, 0, 0);
            lblCaptionBtnEditSelectItem.Text = "Select Item:";
            btnEditSelectItem.Size = new Size(110, 20);
            btnPopulateItem.Name = "btnPopulateItem";
            btnPopulateItem.Size = new Size(110, 30);
            btnPopulateItem.Text = "Populate Item";
            xctlOrderItemPendingDetails.Name = "xctlOrderItemPendingDetails";
            xctlOrderItemPendingDetails.Dock = DockStyle.Fill;
            xctlOrderItemPendingDetails.MainView = gridView1;
            gridView1.GridControl = xctlOrderItemPendingDetails;
            lblItemBarcode.Name = "lblItemBarcode";
            lblItemBarcode.Text = "Item Barcode";
            lblItemName.Name = "lblItemName";
            lblItemName.Text = "Item Name";
            lblError.Name = "lblError";
            lblError.Text = "Error";
            lblTotalDlvQty.Name = "lblTotalDlvQty";
            lblTotalDlvQty.Text = "Total Dlv Qty";
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Controls.AddRange(new Control[] { lblCaptionBtnEditSelectItem, btnEditSelectItem, lblItemBarcode, lblItemName, lblError, lblTotalDlvQty });
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnPopulateItem, btnClearAll, btnCancel });

            Controls.AddRange(new Control[] { xctlOrderItemPendingDetails, pnlTop, pnlButtons });
            Name = "xctlOrderItemSelection";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
