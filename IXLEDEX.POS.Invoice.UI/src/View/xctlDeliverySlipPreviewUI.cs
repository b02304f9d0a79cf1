/*
 * Lays out a summary view of seven amount and status labels across the top and four buttons along
 * the bottom. It has no editable fields, so outside code puts values into the public labels and
 * handles the buttons.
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
    /// The view that DeliverySlipSummaryPresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class xctlDeliverySlipPreviewUI : XtraUserControlBase
    {
        public SimpleButton btnClearPromotion;
        public SimpleButton btnResumePromo;
        public SimpleButton btnCancel;
        public SimpleButton btnOK;
        public LabelControl lblBasicAmt;
        public LabelControl lblPromoAmt;
        public LabelControl lblGrossAmt;
        public LabelControl lblDiscountAmt;
        public LabelControl lblExTaxAmt;
        public LabelControl lblNetAmt;
        public LabelControl lblPromotionClearStatus;
        private FlowLayoutPanel pnlTop;
        private FlowLayoutPanel pnlButtons;

        public xctlDeliverySlipPreviewUI()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Layout is suspended while controls are added. ResumeLayout(false) skips an immediate
        /// pass, and PerformLayout then lays everything out once, with OK at the right edge and
        /// Clear Promotion at the left.
        /// </summary>
        private void InitializeComponent()
        {
            btnClearPromotion = new SimpleButton();
            btnResumePromo = new SimpleButton();
            btnCancel = new SimpleButton();
            btnOK = new SimpleButton();
            lblBasicAmt = new LabelControl();
            lblPromoAmt = new LabelControl();
            lblGrossAmt = new LabelControl();
            lblDiscountAmt = new LabelControl();
            lblExTaxAmt = new LabelControl();
            lblNetAmt = new LabelControl();
            lblPromotionClearStatus = new LabelControl();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            btnClearPromotion.Name = "btnClearPromotion";
            btnClearPromotion.Size = new Size(110, 30);
            btnClearPromotion.Text = "Clear Promotion";
            btnResumePromo.Name = "btnResumePromo";
            btnResumePromo.Size = new Size(110, 30);
            btnResumePromo.Text = "Resume Promo";
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(110, 30);
            btnCancel.Text = "Cancel";
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(110, 30);
            btnOK.Text = "OK";
            lblBasicAmt.Name = "lblBasicAmt";
            lblBasicAmt.Text = "Basic Amt";
            lblPromoAmt.Name = "lblPromoAmt";
            lblPromoAmt.Text = "Promo Amt";
            lblGrossAmt.Name = "lblGrossAmt";
            lblGrossAmt.Text = "Gross Amt";
            lblDiscountAmt.Name = "lblDiscountAmt";
            lblDiscountAmt.Text = "Discount Amt";
            lblExTaxAmt.Name = "lblExTaxAmt";
            lblExTaxAmt.Text = "Ex Tax Amt";
            lblNetAmt.Name = "lblNetAmt";
            lblNetAmt.Text = "Net Amt";
            lblPromotionClearStatus.Name = "lblPromotionClearStatus";
            lblPromotionClearStatus.Text = "Promotion Clear Status";
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Controls.AddRange(new Control[] { lblBasicAmt, lblPromoAmt, lblGrossAmt, lblDiscountAmt, lblExTaxAmt, lblNetAmt, lblPromotionClearStatus });
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnOK, btnCancel, btnResumePromo, btnClearPromotion });

            Controls.AddRange(new Control[] { pnlTop, pnlButtons });
            Name = "xctlDeliverySlipPreviewUI";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
