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
    /// The view that SalespersonTaggingPresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class xctlOnlineSalespersonTagging : XtraUserControlBase
    {
        public SimpleButton btnShowList;
        public SimpleButton btnShowScan;
        public SimpleButton btnFind;
        public SimpleButton btnClear;
        public SimpleButton btnScanAddSalesperson;
        public SimpleButton btnListAddSalesperson;
        public TextEdit txtSalesPersonId;
        public GridView gridView1;
        public GroupControl grpScan;
        public GroupControl grpSelect;
        public TextEdit txtFind;
        public GridControl grdSalesperson;
        private Label lblCaptionTxtSalesPersonId;
        private Label lblCaptionTxtFind;
        private FlowLayoutPanel pnlTop;
        private FlowLayoutPanel pnlButtons;

        public xctlOnlineSalespersonTagging()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            btnShowList = new SimpleButton();
            btnShowScan = new SimpleButton();
            btnFind = new SimpleButton();
            btnClear = new SimpleButton();
            btnScanAddSalesperson = new SimpleButton();
            btnListAddSalesperson = new SimpleButton();
            txtSalesPersonId = new TextEdit();
            gridView1 = new GridView();
            grpScan = new GroupControl();
            grpSelect = new GroupControl();
            txtFind = new TextEdit();
            grdSalesperson = new GridControl();
            lblCaptionTxtSalesPersonId = new Label();
            lblCaptionTxtFind = new Label();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            btnShowList.Name = "btnShowList";
            btnShowList.Size = new Size(110, 30);
            btnShowList.Text = "Show List";
            btnShowScan.Name = "btnShowScan";
            btnShowScan.Size = new Size(110, 30);
            btnShowScan.Text = "Show Scan";
            btnFind.Name = "btnFind";
            btnFind.Size = new Size(110, 30);
            btnFind.Text = "Find";
            btnClear.Name = "btnClear";
            btnClear.Size = new Size(110, 30);
            btnClear.Text = "Clear";
            btnScanAddSalesperson.Name = "btnScanAddSalesperson";
            btnScanAddSalesperson.Size = new Size(110, 30);
            btnScanAddSalesperson.Text = "Scan Add Salesperson";
            btnListAddSalesperson.Name = "btnListAddSalesperson";
            btnListAddSalesperson.Size = new Size(110, 30);
            btnListAddSalesperson.Text = "List Add Salesperson";
            txtSalesPersonId.Name = "txtSalesPersonId";
            lblCaptionTxtSalesPersonId.AutoSize = true;
            lblCaptionTxtSalesPersonId.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtSalesPersonId.Text = "Sales Person Id:";
            txtSalesPersonId.Size = new Size(110, 20);
            grpScan.Name = "grpScan";
            grpScan.Text = "Scan";
            grpSelect.Name = "grpSelect";
            grpSelect.Text = "Select";
            txtFind.Name = "txtFind";
            lblCaptionTxtFind.AutoSize = true;
            lblCaptionTxtFind.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtFind.Text = "Find:";
            txtFind.Size = new Size(110, 20);
            grdSalesperson.Name = "grdSalesperson";
            grdSalesperson.Dock = DockStyle.Fill;
            grdSalesperson.MainView = gridView1;
            gridView1.GridControl = grdSalesperson;
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Controls.AddRange(new Control[] { lblCaptionTxtSalesPersonId, txtSalesPersonId, grpScan, grpSelect, lblCaptionTxtFind, txtFind });
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnListAddSalesperson, btnScanAddSalesperson, btnClear, btnFind, btnShowScan, btnShowList });

            Controls.AddRange(new Control[] { grdSalesperson, pnlTop, pnlButtons });
            Name = "xctlOnlineSalespersonTagging";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
