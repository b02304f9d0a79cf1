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
    /// The view that DeliverySlipSearchPresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class xctlSearchDeliverySlip : XtraUserControlBase
    {
        public SimpleButton btnCancel;
        public SimpleButton btnSearch;
        public SimpleButton btnReset;
        public SimpleButton btnDSOperations;
        public GridView gridView1;
        public SimpleButton btnExportReportData;
        public HyperLinkEdit lnkExportReportData;
        public GridControl xctlDeliverySlipList;
        public TextEdit txtAmtFrom;
        public TextEdit txtAmtTo;
        public DateEdit dtDateFrom;
        public DateEdit dtDateTo;
        public TextEdit txtBarcode;
        public TextEdit txtDeliverySlip;
        public BindingSource DeliverySlipBindingSource;
        private Label lblCaptionTxtAmtFrom;
        private Label lblCaptionTxtAmtTo;
        private Label lblCaptionDtDateFrom;
        private Label lblCaptionDtDateTo;
        private Label lblCaptionTxtBarcode;
        private Label lblCaptionTxtDeliverySlip;
        private FlowLayoutPanel pnlTop;
        private FlowLayoutPanel pnlButtons;

        public xctlSearchDeliverySlip()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            btnCancel = new SimpleButton();
            btnSearch = new SimpleButton();
            btnReset = new SimpleButton();
            btnDSOperations = new SimpleButton();
            gridView1 = new GridView();
            btnExportReportData = new SimpleButton();
            lnkExportReportData = new HyperLinkEdit();
            xctlDeliverySlipList = new GridControl();
            txtAmtFrom = new TextEdit();
            txtAmtTo = new TextEdit();
            dtDateFrom = new DateEdit();
            dtDateTo = new DateEdit();
            txtBarcode = new TextEdit();
            txtDeliverySlip = new TextEdit();
            DeliverySlipBindingSource = new BindingSource();
            lblCaptionTxtAmtFrom = new Label();
            lblCaptionTxtAmtTo = new Label();
            lblCaptionDtDateFrom = new Label();
            lblCaptionDtDateTo = new Label();
            lblCaptionTxtBarcode = new Label();
            lblCaptionTxtDeliverySlip = new Label();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(110, 30);
            btnCancel.Text = "Cancel";
            btnSearch.Name = "btnSearch";
            btnSearch.Size = new Size(110, 30);
            btnSearch.Text = "Search";
            btnReset.Name = "btnReset";
            btnReset.Size = new Size(110, 30);
            btnReset.Text = "Reset";
            btnDSOperations.Name = "btnDSOperations";
            btnDSOperations.Size = new Size(110, 30);
            btnDSOperations.Text = "DSOperations";
            btnExportReportData.Name = "btnExportReportData";
            btnExportReportData.Size = new Size(110, 30);
            btnExportReportData.Text = "Export Report Data";
            lnkExportReportData.Name = "lnkExportReportData";
            lnkExportReportData.Text = "Export Report Data";
            lnkExportReportData.AutoSize = true;
            xctlDeliverySlipList.Name = "xctlDeliverySlipList";
            xctlDeliverySlipList.Dock = DockStyle.Fill;
            xctlDeliverySlipList.MainView = gridView1;
            gridView1.GridControl = xctlDeliverySlipList;
            xctlDeliverySlipList.DataSource = DeliverySlipBindingSource;
            txtAmtFrom.Name = "txtAmtFrom";
            lblCaptionTxtAmtFrom.AutoSize = true;
            lblCaptionTxtAmtFrom.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtAmtFrom.Text = "Amt From:";
            txtAmtFrom.Size = new Size(110, 20);
            txtAmtTo.Name = "txtAmtTo";
            lblCaptionTxtAmtTo.AutoSize = true;
            lblCaptionTxtAmtTo.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtAmtTo.Text = "Amt To:";
            txtAmtTo.Size = new Size(110, 20);
            dtDateFrom.Name = "dtDateFrom";
            lblCaptionDtDateFrom.AutoSize = true;
            lblCaptionDtDateFrom.Margin = new Padding(3, 6, 0, 0);
            lblCaptionDtDateFrom.Text = "Date From:";
            dtDateFrom.Size = new Size(120, 20);
            dtDateTo.Name = "dtDateTo";
            lblCaptionDtDateTo.AutoSize = true;
            lblCaptionDtDateTo.Margin = new Padding(3, 6, 0, 0);
            lblCaptionDtDateTo.Text = "Date To:";
            dtDateTo.Size = new Size(120, 20);
            txtBarcode.Name = "txtBarcode";
            lblCaptionTxtBarcode.AutoSize = true;
            lblCaptionTxtBarcode.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtBarcode.Text = "Barcode:";
            txtBarcode.Size = new Size(110, 20);
            txtDeliverySlip.Name = "txtDeliverySlip";
            lblCaptionTxtDeliverySlip.AutoSize = true;
            lblCaptionTxtDeliverySlip.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtDeliverySlip.Text = "Delivery Slip:";
            txtDeliverySlip.Size = new Size(110, 20);
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Controls.AddRange(new Control[] { lnkExportReportData, lblCaptionTxtAmtFrom, txtAmtFrom, lblCaptionTxtAmtTo, txtAmtTo, lblCaptionDtDateFrom, dtDateFrom, lblCaptionDtDateTo, dtDateTo, lblCaptionTxtBarcode, txtBarcode, lblCaptionTxtDeliverySlip, txtDeliverySlip });
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnExportReportData, btnDSOperations, btnReset, btnSearch, btnCancel });

            Controls.AddRange(new Control[] { xctlDeliverySlipList, pnlTop, pnlButtons });
            Name = "xctlSearchDeliverySlip";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
