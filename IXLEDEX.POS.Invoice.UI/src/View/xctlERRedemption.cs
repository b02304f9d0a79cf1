/*
 * Builds a points redemption form with a points-to-redeem box, an OTP box and an available-points
 * label across the top, and five buttons in the bottom strip. Outside code reaches all of them
 * through the public fields.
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
    /// The view that ERRedemptionPresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class xctlERRedemption : XtraUserControlBase
    {
        public SimpleButton btnCancel;
        public SimpleButton xctlProceedToRedeem;
        public SimpleButton xctlRedeem;
        public SimpleButton xctlCheckPoints;
        public SimpleButton xctlClearRedemption;
        public TextEdit xctlPointsToRedeem;
        public TextEdit xctlOTP;
        public LabelControl xctllblAvailablePoints;
        private Label lblCaptionXctlPointsToRedeem;
        private Label lblCaptionXctlOTP;
        private FlowLayoutPanel pnlTop;
        private FlowLayoutPanel pnlButtons;

        public xctlERRedemption()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The right-to-left button panel places Clear Redemption at the right edge and Cancel at
        /// the far left, following array order.
        /// </summary>
        private void InitializeComponent()
        {
            btnCancel = new SimpleButton();
            xctlProceedToRedeem = new SimpleButton();
            xctlRedeem = new SimpleButton();
            xctlCheckPoints = new SimpleButton();
            xctlClearRedemption = new SimpleButton();
            xctlPointsToRedeem = new TextEdit();
            xctlOTP = new TextEdit();
            xctllblAvailablePoints = new LabelControl();
            lblCaptionXctlPointsToRedeem = new Label();
            lblCaptionXctlOTP = new Label();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(110, 30);
            btnCancel.Text = "Cancel";
            xctlProceedToRedeem.Name = "xctlProceedToRedeem";
            xctlProceedToRedeem.Size = new Size(110, 30);
            xctlProceedToRedeem.Text = "Proceed To Redeem";
            xctlRedeem.Name = "xctlRedeem";
            xctlRedeem.Size = new Size(110, 30);
            xctlRedeem.Text = "Redeem";
            xctlCheckPoints.Name = "xctlCheckPoints";
            xctlCheckPoints.Size = new Size(110, 30);
            xctlCheckPoints.Text = "Check Points";
            xctlClearRedemption.Name = "xctlClearRedemption";
            xctlClearRedemption.Size = new Size(110, 30);
            xctlClearRedemption.Text = "Clear Redemption";
            xctlPointsToRedeem.Name = "xctlPointsToRedeem";
            lblCaptionXctlPointsToRedeem.AutoSize = true;
            lblCaptionXctlPointsToRedeem.Margin = new Padding(3, 6, 0, 0);
            lblCaptionXctlPointsToRedeem.Text = "Points To Redeem:";
            xctlPointsToRedeem.Size = new Size(110, 20);
            xctlOTP.Name = "xctlOTP";
            lblCaptionXctlOTP.AutoSize = true;
            lblCaptionXctlOTP.Margin = new Padding(3, 6, 0, 0);
            lblCaptionXctlOTP.Text = "OTP:";
            xctlOTP.Size = new Size(110, 20);
            xctllblAvailablePoints.Name = "xctllblAvailablePoints";
            xctllblAvailablePoints.Text = "Available Points";
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Controls.AddRange(new Control[] { lblCaptionXctlPointsToRedeem, xctlPointsToRedeem, lblCaptionXctlOTP, xctlOTP, xctllblAvailablePoints });
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { xctlClearRedemption, xctlCheckPoints, xctlRedeem, xctlProceedToRedeem, btnCancel });

            Controls.AddRange(new Control[] { pnlTop, pnlButtons });
            Name = "xctlERRedemption";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
