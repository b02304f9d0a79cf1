/*
 * Builds a discount form whose grid fills the space between a top strip of three captioned inputs
 * and a bottom row of five buttons. The grid draws its rows from the public bsDeliverySlip binding
 * source.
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
    /// The view that DeliverySlipWiseDiscountPresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class xctlDeliverySlipWiseDiscount : XtraUserControlBase
    {
        public SimpleButton btnCancel;
        public SimpleButton btnOK;
        public ButtonEdit btnEditDiscount;
        public SimpleButton btnApplyDiscount;
        public SimpleButton btnRemoveDiscount;
        public BindingSource bsDeliverySlip;
        public SimpleButton btnSelect;
        public GridControl gridDeliverySlipWiseDiscount;
        public TextEdit txtDiscountFactor;
        public TextEdit txtDiscountType;
        private GridView gridDeliverySlipWiseDiscountView;
        private Label lblCaptionBtnEditDiscount;
        private Label lblCaptionTxtDiscountFactor;
        private Label lblCaptionTxtDiscountType;
        private FlowLayoutPanel pnlTop;
        private FlowLayoutPanel pnlButtons;

        public xctlDeliverySlipWiseDiscount()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The grid is added to Controls first because WinForms docks the last-added control first.
        /// The bottom and top panels claim their strips, and the Fill grid then takes what remains
        /// instead of being covered by them.
        /// </summary>
        private void InitializeComponent()
        {
            btnCancel = new SimpleButton();
            btnOK = new SimpleButton();
            btnEditDiscount = new ButtonEdit();
            btnApplyDiscount = new SimpleButton();
            btnRemoveDiscount = new SimpleButton();
            bsDeliverySlip = new BindingSource();
            btnSelect = new SimpleButton();
            gridDeliverySlipWiseDiscount = new GridControl();
            txtDiscountFactor = new TextEdit();
            txtDiscountType = new TextEdit();
            gridDeliverySlipWiseDiscountView = new GridView();
            lblCaptionBtnEditDiscount = new Label();
            lblCaptionTxtDiscountFactor = new Label();
            lblCaptionTxtDiscountType = new Label();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(110, 30);
            btnCancel.Text = "Cancel";
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(110, 30);
            btnOK.Text = "OK";
            btnEditDiscount.Name = "btnEditDiscount";
            lblCaptionBtnEditDiscount.AutoSize = true;
            lblCaptionBtnEditDiscount.Margin = new Padding(3, 6, 0, 0);
            lblCaptionBtnEditDiscount.Text = "Discount:";
            btnEditDiscount.Size = new Size(110, 20);
            btnApplyDiscount.Name = "btnApplyDiscount";
            btnApplyDiscount.Size = new Size(110, 30);
            btnApplyDiscount.Text = "Apply Discount";
            btnRemoveDiscount.Name = "btnRemoveDiscount";
            btnRemoveDiscount.Size = new Size(110, 30);
            btnRemoveDiscount.Text = "Remove Discount";
            btnSelect.Name = "btnSelect";
            btnSelect.Size = new Size(110, 30);
            btnSelect.Text = "Select";
            gridDeliverySlipWiseDiscount.Name = "gridDeliverySlipWiseDiscount";
            gridDeliverySlipWiseDiscount.Dock = DockStyle.Fill;
            gridDeliverySlipWiseDiscount.MainView = gridDeliverySlipWiseDiscountView;
            gridDeliverySlipWiseDiscountView.GridControl = gridDeliverySlipWiseDiscount;
            gridDeliverySlipWiseDiscount.DataSource = bsDeliverySlip;
            txtDiscountFactor.Name = "txtDiscountFactor";
            lblCaptionTxtDiscountFactor.AutoSize = true;
            lblCaptionTxtDiscountFactor.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtDiscountFactor.Text = "Discount Factor:";
            txtDiscountFactor.Size = new Size(110, 20);
            txtDiscountType.Name = "txtDiscountType";
            lblCaptionTxtDiscountType.AutoSize = true;
            lblCaptionTxtDiscountType.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtDiscountType.Text = "Discount Type:";
            txtDiscountType.Size = new Size(110, 20);
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Controls.AddRange(new Control[] { lblCaptionBtnEditDiscount, btnEditDiscount, lblCaptionTxtDiscountFactor, txtDiscountFactor, lblCaptionTxtDiscountType, txtDiscountType });
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnSelect, btnRemoveDiscount, btnApplyDiscount, btnOK, btnCancel });

            Controls.AddRange(new Control[] { gridDeliverySlipWiseDiscount, pnlTop, pnlButtons });
            Name = "xctlDeliverySlipWiseDiscount";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
