/*
 * Builds a coupon entry form with two captioned text boxes and two status labels across a top
 * strip, and four buttons in a bottom strip. The public fields let outside code read the entries,
 * set the labels and attach click handlers.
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
    /// The view that ERCouponRedemptionPresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class xctlCouponRedemption : XtraUserControlBase
    {
        public SimpleButton btnClose;
        public SimpleButton btnValidateOTP;
        public SimpleButton btnClearCoupon;
        public SimpleButton btnRedeemCoupon;
        public TextEdit txtCouponCode;
        public TextEdit txtOTP;
        public LabelControl lblAppliedCouponCode;
        public LabelControl lblAppliedCouponDescription;
        private Label lblCaptionTxtCouponCode;
        private Label lblCaptionTxtOTP;
        private FlowLayoutPanel pnlTop;
        private FlowLayoutPanel pnlButtons;

        public xctlCouponRedemption()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Buttons join the right-to-left panel in array order, so Redeem Coupon lands at the right
        /// edge and Close at the left.
        /// </summary>
        private void InitializeComponent()
        {
            btnClose = new SimpleButton();
            btnValidateOTP = new SimpleButton();
            btnClearCoupon = new SimpleButton();
            btnRedeemCoupon = new SimpleButton();
            txtCouponCode = new TextEdit();
            txtOTP = new TextEdit();
            lblAppliedCouponCode = new LabelControl();
            lblAppliedCouponDescription = new LabelControl();
            lblCaptionTxtCouponCode = new Label();
            lblCaptionTxtOTP = new Label();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            btnClose.Name = "btnClose";
            btnClose.Size = new Size(110, 30);
            btnClose.Text = "Close";
            btnValidateOTP.Name = "btnValidateOTP";
            btnValidateOTP.Size = new Size(110, 30);
            btnValidateOTP.Text = "Validate OTP";
            btnClearCoupon.Name = "btnClearCoupon";
            btnClearCoupon.Size = new Size(110, 30);
            btnClearCoupon.Text = "Clear Coupon";
            btnRedeemCoupon.Name = "btnRedeemCoupon";
            btnRedeemCoupon.Size = new Size(110, 30);
            btnRedeemCoupon.Text = "Redeem Coupon";
            txtCouponCode.Name = "txtCouponCode";
            lblCaptionTxtCouponCode.AutoSize = true;
            lblCaptionTxtCouponCode.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtCouponCode.Text = "Coupon Code:";
            txtCouponCode.Size = new Size(110, 20);
            txtOTP.Name = "txtOTP";
            lblCaptionTxtOTP.AutoSize = true;
            lblCaptionTxtOTP.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtOTP.Text = "OTP:";
            txtOTP.Size = new Size(110, 20);
            lblAppliedCouponCode.Name = "lblAppliedCouponCode";
            lblAppliedCouponCode.Text = "Applied Coupon Code";
            lblAppliedCouponDescription.Name = "lblAppliedCouponDescription";
            lblAppliedCouponDescription.Text = "Applied Coupon Description";
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Controls.AddRange(new Control[] { lblCaptionTxtCouponCode, txtCouponCode, lblCaptionTxtOTP, txtOTP, lblAppliedCouponCode, lblAppliedCouponDescription });
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnRedeemCoupon, btnClearCoupon, btnValidateOTP, btnClose });

            Controls.AddRange(new Control[] { pnlTop, pnlButtons });
            Name = "xctlCouponRedemption";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
