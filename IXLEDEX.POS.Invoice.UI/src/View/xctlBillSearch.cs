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
    /// The view that BillSearchPresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class xctlBillSearch : XtraUserControlBase
    {
        public SimpleButton btnCancel;
        public RadioButton radPOSBill;
        public RadioButton radVoidPOSBill;
        public SimpleButton btnSearch;
        public SimpleButton btnReset;
        public SimpleButton btnBillOperations;
        public GridView gvBillList;
        public GridView gvVoidBillList;
        public SimpleButton btnCustomerList;
        public HyperLinkEdit xctlhlinkMultiselect;
        public HyperLinkEdit xctlhlMarkAll;
        public HyperLinkEdit xctlhlUnmarkAll;
        public SimpleButton btnBillDetail;
        public SimpleButton btnResendNotification;
        public TextEdit txtAmtFrom;
        public TextEdit txtAmtTo;
        public GridControl xctlBillList;
        public DateEdit dtDateFrom;
        public DateEdit dtDateTo;
        public LabelControl lblReprint;
        public LabelControl lblF2;
        public LabelControl lblF3;
        public LabelControl lblF4;
        public LabelControl lblEnter;
        public TextEdit txtItemBarcode;
        public TextEdit txtCustomer;
        public TextEdit txtBillNo;
        public GridControl xctlVoidBill;
        private Label lblCaptionTxtAmtFrom;
        private Label lblCaptionTxtAmtTo;
        private Label lblCaptionDtDateFrom;
        private Label lblCaptionDtDateTo;
        private Label lblCaptionTxtItemBarcode;
        private Label lblCaptionTxtCustomer;
        private Label lblCaptionTxtBillNo;
        private FlowLayoutPanel pnlTop;
        private FlowLayoutPanel pnlButtons;

        public xctlBillSearch()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            btnCancel = new SimpleButton();
            radPOSBill = new RadioButton();
            radVoidPOSBill = new RadioButton();
            btnSearch = new SimpleButton();
            btnReset = new SimpleButton();
            btnBillOperations = new SimpleButton();
            gvBillList = new GridView();
            gvVoidBillList = new GridView();
            btnCustomerList = new SimpleButton();
            xctlhlinkMultiselect = new HyperLinkEdit();
            xctlhlMarkAll = new HyperLinkEdit();
            xctlhlUnmarkAll = new HyperLinkEdit();
            btnBillDetail = new SimpleButton();
            btnResendNotification = new SimpleButton();
            txtAmtFrom = new TextEdit();
            txtAmtTo = new TextEdit();
            xctlBillList = new GridControl();
            dtDateFrom = new DateEdit();
            dtDateTo = new DateEdit();
            lblReprint = new LabelControl();
            lblF2 = new LabelControl();
            lblF3 = new LabelControl();
            lblF4 = new LabelControl();
            lblEnter = new LabelControl();
            txtItemBarcode = new TextEdit();
            txtCustomer = new TextEdit();
            txtBillNo = new TextEdit();
            xctlVoidBill = new GridControl();
            lblCaptionTxtAmtFrom = new Label();
            lblCaptionTxtAmtTo = new Label();
            lblCaptionDtDateFrom = new Label();
            lblCaptionDtDateTo = new Label();
            lblCaptionTxtItemBarcode = new Label();
            lblCaptionTxtCustomer = new Label();
            lblCaptionTxtBillNo = new Label();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(110, 30);
            btnCancel.Text = "Cancel";
            radPOSBill.Name = "radPOSBill";
            radPOSBill.Text = "POSBill";
            radPOSBill.AutoSize = true;
            radPOSBill.Checked = true;
            radVoidPOSBill.Name = "radVoidPOSBill";
            radVoidPOSBill.Text = "Void POSBill";
            radVoidPOSBill.AutoSize = true;
            btnSearch.Name = "btnSearch";
            btnSearch.Size = new Size(110, 30);
            btnSearch.Text = "Search";
            btnReset.Name = "btnReset";
            btnReset.Size = new Size(110, 30);
            btnReset.Text = "Reset";
            btnBillOperations.Name = "btnBillOperations";
            btnBillOperations.Size = new Size(110, 30);
            btnBillOperations.Text = "Bill Operations";
            btnCustomerList.Name = "btnCustomerList";
            btnCustomerList.Size = new Size(110, 30);
            btnCustomerList.Text = "Customer List";
            xctlhlinkMultiselect.Name = "xctlhlinkMultiselect";
            xctlhlinkMultiselect.Text = "ink Multiselect";
            xctlhlinkMultiselect.AutoSize = true;
            xctlhlMarkAll.Name = "xctlhlMarkAll";
            xctlhlMarkAll.Text = "Mark All";
            xctlhlMarkAll.AutoSize = true;
            xctlhlUnmarkAll.Name = "xctlhlUnmarkAll";
            xctlhlUnmarkAll.Text = "Unmark All";
            xctlhlUnmarkAll.AutoSize = true;
            btnBillDetail.Name = "btnBillDetail";
            btnBillDetail.Size = new Size(110, 30);
            btnBillDetail.Text = "Bill Detail";
            btnResendNotification.Name = "btnResendNotification";
            btnResendNotification.Size = new Size(110, 30);
            btnResendNotification.Text = "Resend Notification";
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
            xctlBillList.Name = "xctlBillList";
            xctlBillList.Dock = DockStyle.Fill;
            xctlBillList.MainView = gvBillList;
            gvBillList.GridControl = xctlBillList;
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
            lblReprint.Name = "lblReprint";
            lblReprint.Text = "Reprint";
            lblF2.Name = "lblF2";
            lblF2.Text = "F2";
            lblF3.Name = "lblF3";
            lblF3.Text = "F3";
            lblF4.Name = "lblF4";
            lblF4.Text = "F4";
            lblEnter.Name = "lblEnter";
            lblEnter.Text = "Enter";
            txtItemBarcode.Name = "txtItemBarcode";
            lblCaptionTxtItemBarcode.AutoSize = true;
            lblCaptionTxtItemBarcode.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtItemBarcode.Text = "Item Barcode:";
            txtItemBarcode.Size = new Size(110, 20);
            txtCustomer.Name = "txtCustomer";
            lblCaptionTxtCustomer.AutoSize = true;
            lblCaptionTxtCustomer.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtCustomer.Text = "Customer:";
            txtCustomer.Size = new Size(110, 20);
            txtBillNo.Name = "txtBillNo";
            lblCaptionTxtBillNo.AutoSize = true;
            lblCaptionTxtBillNo.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtBillNo.Text = "Bill No:";
            txtBillNo.Size = new Size(110, 20);
            xctlVoidBill.Name = "xctlVoidBill";
            xctlVoidBill.Dock = DockStyle.Fill;
            xctlVoidBill.MainView = gvVoidBillList;
            gvVoidBillList.GridControl = xctlVoidBill;
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Controls.AddRange(new Control[] { radPOSBill, radVoidPOSBill, xctlhlinkMultiselect, xctlhlMarkAll, xctlhlUnmarkAll, lblCaptionTxtAmtFrom, txtAmtFrom, lblCaptionTxtAmtTo, txtAmtTo, lblCaptionDtDateFrom, dtDateFrom, lblCaptionDtDateTo, dtDateTo, lblReprint, lblF2, lblF3, lblF4, lblEnter, lblCaptionTxtItemBarcode, txtItemBarcode, lblCaptionTxtCustomer, txtCustomer, lblCaptionTxtBillNo, txtBillNo });
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnResendNotification, btnBillDetail, btnCustomerList, btnBillOperations, btnReset, btnSearch, btnCancel });

            Controls.AddRange(new Control[] { xctlBillList, xctlVoidBill, pnlTop, pnlButtons });
            Name = "xctlBillSearch";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
