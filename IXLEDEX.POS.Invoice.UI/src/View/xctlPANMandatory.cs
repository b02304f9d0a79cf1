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
    /// The view that PANMandatoryPresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class xctlPANMandatory : XtraUserControlBase
    {
        public SimpleButton btnCancel;
        public SimpleButton btnOK;
        public TextEdit txtPAN;
        public TextEdit txtCustomerName;
        public TextEdit txtMobile;
        public TextEdit txtEMail;
        private Label lblCaptionTxtPAN;
        private Label lblCaptionTxtCustomerName;
        private Label lblCaptionTxtMobile;
        private Label lblCaptionTxtEMail;
        private FlowLayoutPanel pnlTop;
        private FlowLayoutPanel pnlButtons;

        public xctlPANMandatory()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            btnCancel = new SimpleButton();
            btnOK = new SimpleButton();
            txtPAN = new TextEdit();
            txtCustomerName = new TextEdit();
            txtMobile = new TextEdit();
            txtEMail = new TextEdit();
            lblCaptionTxtPAN = new Label();
            lblCaptionTxtCustomerName = new Label();
            lblCaptionTxtMobile = new Label();
            lblCaptionTxtEMail = new Label();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(110, 30);
            btnCancel.Text = "Cancel";
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(110, 30);
            btnOK.Text = "OK";
            txtPAN.Name = "txtPAN";
            lblCaptionTxtPAN.AutoSize = true;
            lblCaptionTxtPAN.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtPAN.Text = "PAN:";
            txtPAN.Size = new Size(110, 20);
            txtCustomerName.Name = "txtCustomerName";
            lblCaptionTxtCustomerName.AutoSize = true;
            lblCaptionTxtCustomerName.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtCustomerName.Text = "Customer Name:";
            txtCustomerName.Size = new Size(110, 20);
            txtMobile.Name = "txtMobile";
            lblCaptionTxtMobile.AutoSize = true;
            lblCaptionTxtMobile.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtMobile.Text = "Mobile:";
            txtMobile.Size = new Size(110, 20);
            txtEMail.Name = "txtEMail";
            lblCaptionTxtEMail.AutoSize = true;
            lblCaptionTxtEMail.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtEMail.Text = "EMail:";
            txtEMail.Size = new Size(110, 20);
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Controls.AddRange(new Control[] { lblCaptionTxtPAN, txtPAN, lblCaptionTxtCustomerName, txtCustomerName, lblCaptionTxtMobile, txtMobile, lblCaptionTxtEMail, txtEMail });
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnOK, btnCancel });

            Controls.AddRange(new Control[] { pnlTop, pnlButtons });
            Name = "xctlPANMandatory";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
