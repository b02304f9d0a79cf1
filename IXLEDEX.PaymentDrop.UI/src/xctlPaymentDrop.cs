/*
 * Lays out the payment drop form of DevExpress editors in code: a top panel with the read-only
 * document fields and the remarks, a grid filling the middle, and a bottom bar with the count
 * details, OK and Cancel buttons. The controls are public so a presenter can bind and handle them.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.PaymentDrop.UI
{
    /// <summary>
    /// The payment drop screen driven by PaymentDropPresenter: document number and date (read
    /// only), remarks, the amount dropped per mode of payment (gridMOP), count details, OK and
    /// Cancel.
    /// </summary>
    public class xctlPaymentDrop : XtraUserControlBase
    {
        public TextEdit txtDocNo;
        public TextEdit txtDocDate;
        public TextEdit txtRemarks;
        public GridControl gridMOP;
        public GridView gridViewMOP;
        public SimpleButton btnMOPCountDetails;
        public SimpleButton btnOK;
        public SimpleButton btnCancel;
        private LabelControl lblDocNo;
        private LabelControl lblDocDate;
        private LabelControl lblRemarks;
        /// <summary>
        /// The grid is added before both panels so that it fills the space left between the top and
        /// bottom bars.
        /// </summary>
        private Panel panelTop;
        private Panel panelBottom;

        public xctlPaymentDrop()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblDocNo = new LabelControl();
            lblDocDate = new LabelControl();
            lblRemarks = new LabelControl();
            txtDocNo = new TextEdit();
            txtDocDate = new TextEdit();
            txtRemarks = new TextEdit();
            gridMOP = new GridControl();
            gridViewMOP = new GridView();
            btnMOPCountDetails = new SimpleButton();
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            panelTop = new Panel();
            panelBottom = new Panel();
            SuspendLayout();

            lblDocNo.Location = new Point(8, 11);
            lblDocNo.Text = "Doc No:";
            txtDocNo.Location = new Point(90, 8);
            txtDocNo.Name = "txtDocNo";
            txtDocNo.Size = new Size(150, 20);
            txtDocNo.ReadOnly = true;
            txtDocNo.TabStop = false;
            lblDocDate.Location = new Point(260, 11);
            lblDocDate.Text = "Doc Date:";
            txtDocDate.Location = new Point(340, 8);
            txtDocDate.Name = "txtDocDate";
            txtDocDate.Size = new Size(150, 20);
            txtDocDate.ReadOnly = true;
            txtDocDate.TabStop = false;
            lblRemarks.Location = new Point(8, 39);
            lblRemarks.Text = "Remarks:";
            txtRemarks.Location = new Point(90, 36);
            txtRemarks.Name = "txtRemarks";
            txtRemarks.Size = new Size(400, 20);
            txtRemarks.TabIndex = 0;
            panelTop.Controls.AddRange(new Control[] { lblDocNo, txtDocNo, lblDocDate, txtDocDate, lblRemarks, txtRemarks });
            panelTop.Dock = DockStyle.Top;
            panelTop.Height = 64;

            gridMOP.Dock = DockStyle.Fill;
            gridMOP.MainView = gridViewMOP;
            gridMOP.Name = "gridMOP";
            gridMOP.TabIndex = 1;
            gridViewMOP.GridControl = gridMOP;

            btnMOPCountDetails.Location = new Point(8, 8);
            btnMOPCountDetails.Name = "btnMOPCountDetails";
            btnMOPCountDetails.Size = new Size(120, 28);
            btnMOPCountDetails.TabIndex = 2;
            btnMOPCountDetails.Text = "Count &Details";

            btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOK.Location = new Point(322, 8);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(85, 28);
            btnOK.TabIndex = 3;
            btnOK.Text = "&OK";

            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.Location = new Point(417, 8);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(85, 28);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "&Cancel";

            // The bar has the view's width before its right-anchored buttons join it.
            panelBottom.Width = 510;
            panelBottom.Controls.AddRange(new Control[] { btnMOPCountDetails, btnOK, btnCancel });
            panelBottom.Dock = DockStyle.Bottom;
            panelBottom.Height = 44;

            Controls.Add(gridMOP);
            Controls.Add(panelTop);
            Controls.Add(panelBottom);
            Name = "xctlPaymentDrop";
            Size = new Size(510, 380);
            ResumeLayout(false);
        }
    }
}
