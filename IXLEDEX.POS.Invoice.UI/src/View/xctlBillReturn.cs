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
    /// The view that BillReturnPresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class xctlBillReturn : XtraUserControlBase
    {
        public SimpleButton btnCancel;
        public GridControl xctlBillItems;
        public SimpleButton btnReturnAll;
        public SimpleButton btnReturnSelected;
        public GridView gridView1;
        public TextEdit txtItemComment;
        private Label lblCaptionTxtItemComment;
        private FlowLayoutPanel pnlTop;
        private FlowLayoutPanel pnlButtons;

        public xctlBillReturn()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            btnCancel = new SimpleButton();
            xctlBillItems = new GridControl();
            btnReturnAll = new SimpleButton();
            btnReturnSelected = new SimpleButton();
            gridView1 = new GridView();
            txtItemComment = new TextEdit();
            lblCaptionTxtItemComment = new Label();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(110, 30);
            btnCancel.Text = "Cancel";
            xctlBillItems.Name = "xctlBillItems";
            xctlBillItems.Dock = DockStyle.Fill;
            xctlBillItems.MainView = gridView1;
            gridView1.GridControl = xctlBillItems;
            btnReturnAll.Name = "btnReturnAll";
            btnReturnAll.Size = new Size(110, 30);
            btnReturnAll.Text = "Return All";
            btnReturnSelected.Name = "btnReturnSelected";
            btnReturnSelected.Size = new Size(110, 30);
            btnReturnSelected.Text = "Return Selected";
            txtItemComment.Name = "txtItemComment";
            lblCaptionTxtItemComment.AutoSize = true;
            lblCaptionTxtItemComment.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtItemComment.Text = "Item Comment:";
            txtItemComment.Size = new Size(110, 20);
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Controls.AddRange(new Control[] { lblCaptionTxtItemComment, txtItemComment });
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnReturnSelected, btnReturnAll, btnCancel });

            Controls.AddRange(new Control[] { xctlBillItems, pnlTop, pnlButtons });
            Name = "xctlBillReturn";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
