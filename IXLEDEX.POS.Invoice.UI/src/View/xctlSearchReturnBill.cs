/*
 * Builds the return-bill search screen as public controls that outside code can read and wire up.
 * Labelled filter fields for mobile, bill number, date range, barcode, amount range and other
 * store flow across a top panel. The results grid fills the middle, and the action buttons sit
 * right-aligned at the bottom.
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
    /// The view that SearchReturnBillPresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class xctlSearchReturnBill : XtraUserControlBase
    {
        public SimpleButton btnSearch;
        public SimpleButton btnPopulate;
        public SimpleButton btnClear;
        public SimpleButton btnCancel;
        public GridView gridViewSearchResults;
        public GridControl gridSearchResults;
        /// <summary>
        /// When its DataSource is assigned, the grid is rebound to this source through the handler
        /// set in InitializeComponent.
        /// </summary>
        public BindingSource bindingSourceSearchResults;
        public TextEdit txtMobile;
        public TextEdit txtBillNo;
        public DateEdit dtToBillDate;
        public DateEdit dtFromBillDate;
        public TextEdit txtBarcode;
        public TextEdit txtFromAmt;
        public CheckEdit chkOtherStore;
        public TextEdit txtToAmt;
        private Label lblCaptionTxtMobile;
        private Label lblCaptionTxtBillNo;
        private Label lblCaptionDtToBillDate;
        private Label lblCaptionDtFromBillDate;
        private Label lblCaptionTxtBarcode;
        private Label lblCaptionTxtFromAmt;
        private Label lblCaptionTxtToAmt;
        private FlowLayoutPanel pnlTop;
        /// <summary>
        /// This panel flows right to left, so btnCancel, added first, sits at the far right and
        /// btnSearch ends up leftmost.
        /// </summary>
        private FlowLayoutPanel pnlButtons;

        public xctlSearchReturnBill()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The grid is added to Controls first, so it docks last and fills whatever space the top
        /// and bottom panels leave.
        /// </summary>
        private void InitializeComponent()
        {
            btnSearch = new SimpleButton();
            btnPopulate = new SimpleButton();
            btnClear = new SimpleButton();
            btnCancel = new SimpleButton();
            gridViewSearchResults = new GridView();
            gridSearchResults = new GridControl();
            bindingSourceSearchResults = new BindingSource();
            txtMobile = new TextEdit();
            txtBillNo = new TextEdit();
            dtToBillDate = new DateEdit();
            dtFromBillDate = new DateEdit();
            txtBarcode = new TextEdit();
            txtFromAmt = new TextEdit();
            chkOtherStore = new CheckEdit();
            txtToAmt = new TextEdit();
            lblCaptionTxtMobile = new Label();
            lblCaptionTxtBillNo = new Label();
            lblCaptionDtToBillDate = new Label();
            lblCaptionDtFromBillDate = new Label();
            lblCaptionTxtBarcode = new Label();
            lblCaptionTxtFromAmt = new Label();
            lblCaptionTxtToAmt = new Label();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            btnSearch.Name = "btnSearch";
            btnSearch.Size = new Size(110, 30);
            btnSearch.Text = "Search";
            btnPopulate.Name = "btnPopulate";
            btnPopulate.Size = new Size(110, 30);
            btnPopulate.Text = "Populate";
            btnClear.Name = "btnClear";
            btnClear.Size = new Size(110, 30);
            btnClear.Text = "Clear";
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(110, 30);
            btnCancel.Text = "Cancel";
            gridSearchResults.Name = "gridSearchResults";
            gridSearchResults.Dock = DockStyle.Fill;
            gridSearchResults.MainView = gridViewSearchResults;
            gridViewSearchResults.GridControl = gridSearchResults;
            // The grid reads the found bills again when the presenter puts them in the binding
            // source (the DevExpress stand-in does not follow its source's list).
            bindingSourceSearchResults.DataSourceChanged += (s, e) => gridSearchResults.DataSource = bindingSourceSearchResults;
            txtMobile.Name = "txtMobile";
            lblCaptionTxtMobile.AutoSize = true;
            lblCaptionTxtMobile.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtMobile.Text = "Mobile:";
            txtMobile.Size = new Size(110, 20);
            txtBillNo.Name = "txtBillNo";
            lblCaptionTxtBillNo.AutoSize = true;
            lblCaptionTxtBillNo.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtBillNo.Text = "Bill No:";
            txtBillNo.Size = new Size(110, 20);
            dtToBillDate.Name = "dtToBillDate";
            lblCaptionDtToBillDate.AutoSize = true;
            lblCaptionDtToBillDate.Margin = new Padding(3, 6, 0, 0);
            lblCaptionDtToBillDate.Text = "To Bill Date:";
            dtToBillDate.Size = new Size(120, 20);
            dtFromBillDate.Name = "dtFromBillDate";
            lblCaptionDtFromBillDate.AutoSize = true;
            lblCaptionDtFromBillDate.Margin = new Padding(3, 6, 0, 0);
            lblCaptionDtFromBillDate.Text = "From Bill Date:";
            dtFromBillDate.Size = new Size(120, 20);
            txtBarcode.Name = "txtBarcode";
            lblCaptionTxtBarcode.AutoSize = true;
            lblCaptionTxtBarcode.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtBarcode.Text = "Barcode:";
            txtBarcode.Size = new Size(110, 20);
            txtFromAmt.Name = "txtFromAmt";
            lblCaptionTxtFromAmt.AutoSize = true;
            lblCaptionTxtFromAmt.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtFromAmt.Text = "From Amt:";
            txtFromAmt.Size = new Size(110, 20);
            chkOtherStore.Name = "chkOtherStore";
            chkOtherStore.Text = "Other Store";
            chkOtherStore.AutoSize = true;
            txtToAmt.Name = "txtToAmt";
            lblCaptionTxtToAmt.AutoSize = true;
            lblCaptionTxtToAmt.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtToAmt.Text = "To Amt:";
            txtToAmt.Size = new Size(110, 20);
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Controls.AddRange(new Control[] { lblCaptionTxtMobile, txtMobile, lblCaptionTxtBillNo, txtBillNo, lblCaptionDtToBillDate, dtToBillDate, lblCaptionDtFromBillDate, dtFromBillDate, lblCaptionTxtBarcode, txtBarcode, lblCaptionTxtFromAmt, txtFromAmt, chkOtherStore, lblCaptionTxtToAmt, txtToAmt });
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnClear, btnPopulate, btnSearch });

            Controls.AddRange(new Control[] { gridSearchResults, pnlTop, pnlButtons });
            Name = "xctlSearchReturnBill";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
