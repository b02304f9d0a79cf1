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
    /// The view that MaxDiscountViolationPresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class xctlMaxDiscountViolation : XtraUserControlBase
    {
        public SimpleButton btnClearItemLevelDiscount;
        public SimpleButton btnCancel;
        public GridControl grdItemsHavingInvalidDiscount;
        public TextEdit txtMaxDiscountPercent;
        public TextEdit txtMaxDiscountAmt;
        public GridView gridView1;
        private Label lblCaptionTxtMaxDiscountPercent;
        private Label lblCaptionTxtMaxDiscountAmt;
        private FlowLayoutPanel pnlTop;
        private FlowLayoutPanel pnlButtons;

        public xctlMaxDiscountViolation()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            btnClearItemLevelDiscount = new SimpleButton();
            btnCancel = new SimpleButton();
            grdItemsHavingInvalidDiscount = new GridControl();
            txtMaxDiscountPercent = new TextEdit();
            txtMaxDiscountAmt = new TextEdit();
            gridView1 = new GridView();
            lblCaptionTxtMaxDiscountPercent = new Label();
            lblCaptionTxtMaxDiscountAmt = new Label();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            btnClearItemLevelDiscount.Name = "btnClearItemLevelDiscount";
            btnClearItemLevelDiscount.Size = new Size(110, 30);
            btnClearItemLevelDiscount.Text = "Clear Item Level Discount";
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(110, 30);
            btnCancel.Text = "Cancel";
            grdItemsHavingInvalidDiscount.Name = "grdItemsHavingInvalidDiscount";
            grdItemsHavingInvalidDiscount.Dock = DockStyle.Fill;
            grdItemsHavingInvalidDiscount.MainView = gridView1;
            gridView1.GridControl = grdItemsHavingInvalidDiscount;
            txtMaxDiscountPercent.Name = "txtMaxDiscountPercent";
            lblCaptionTxtMaxDiscountPercent.AutoSize = true;
            lblCaptionTxtMaxDiscountPercent.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtMaxDiscountPercent.Text = "Max Discount Percent:";
            txtMaxDiscountPercent.Size = new Size(110, 20);
            txtMaxDiscountAmt.Name = "txtMaxDiscountAmt";
            lblCaptionTxtMaxDiscountAmt.AutoSize = true;
            lblCaptionTxtMaxDiscountAmt.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtMaxDiscountAmt.Text = "Max Discount Amt:";
            txtMaxDiscountAmt.Size = new Size(110, 20);
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Controls.AddRange(new Control[] { lblCaptionTxtMaxDiscountPercent, txtMaxDiscountPercent, lblCaptionTxtMaxDiscountAmt, txtMaxDiscountAmt });
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnClearItemLevelDiscount });

            Controls.AddRange(new Control[] { grdItemsHavingInvalidDiscount, pnlTop, pnlButtons });
            Name = "xctlMaxDiscountViolation";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
