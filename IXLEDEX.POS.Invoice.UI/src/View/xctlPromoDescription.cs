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
    /// The view that PromoDescriptionPresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class xctlPromoDescription : XtraUserControlBase
    {
        public TextEdit txtPromoDescription;
        public SimpleButton btnClose;
        private Label lblCaptionTxtPromoDescription;
        private FlowLayoutPanel pnlTop;
        private FlowLayoutPanel pnlButtons;

        public xctlPromoDescription()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            txtPromoDescription = new TextEdit();
            btnClose = new SimpleButton();
            lblCaptionTxtPromoDescription = new Label();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            txtPromoDescription.Name = "txtPromoDescription";
            lblCaptionTxtPromoDescription.AutoSize = true;
            lblCaptionTxtPromoDescription.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtPromoDescription.Text = "Promo Description:";
            txtPromoDescription.Size = new Size(110, 20);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(110, 30);
            btnClose.Text = "Close";
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Controls.AddRange(new Control[] { lblCaptionTxtPromoDescription, txtPromoDescription });
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnClose });

            Controls.AddRange(new Control[] { pnlTop, pnlButtons });
            Name = "xctlPromoDescription";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
