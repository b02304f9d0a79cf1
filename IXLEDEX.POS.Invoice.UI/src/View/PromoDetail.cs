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
    /// The view that PromoDetailPresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class PromoDetail : XtraUserControlBase
    {
        public SimpleButton btnClose;
        public GridView gvPromoDetail;
        public GridControl grdApplPromos;
        public TextEdit txtPromoDesc;
        private Label lblCaptionTxtPromoDesc;
        private FlowLayoutPanel pnlTop;
        private FlowLayoutPanel pnlButtons;

        public PromoDetail()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            btnClose = new SimpleButton();
            gvPromoDetail = new GridView();
            grdApplPromos = new GridControl();
            txtPromoDesc = new TextEdit();
            lblCaptionTxtPromoDesc = new Label();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            btnClose.Name = "btnClose";
            btnClose.Size = new Size(110, 30);
            btnClose.Text = "Close";
            grdApplPromos.Name = "grdApplPromos";
            grdApplPromos.Dock = DockStyle.Fill;
            grdApplPromos.MainView = gvPromoDetail;
            gvPromoDetail.GridControl = grdApplPromos;
            txtPromoDesc.Name = "txtPromoDesc";
            lblCaptionTxtPromoDesc.AutoSize = true;
            lblCaptionTxtPromoDesc.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtPromoDesc.Text = "Promo Desc:";
            txtPromoDesc.Size = new Size(110, 20);
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Controls.AddRange(new Control[] { lblCaptionTxtPromoDesc, txtPromoDesc });
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnClose });

            Controls.AddRange(new Control[] { grdApplPromos, pnlTop, pnlButtons });
            Name = "PromoDetail";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
