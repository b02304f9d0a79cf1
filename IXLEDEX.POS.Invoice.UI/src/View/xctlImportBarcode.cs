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
    /// The view that ImportBarcodePresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class xctlImportBarcode : XtraUserControlBase
    {
        public SimpleButton btnClose;
        public SimpleButton btnBarcodeFileSource;
        public SimpleButton btnImport;
        public SimpleButton btnClear;
        public LabelControl lblError;
        public GridControl grdBarcode;
        public TextEdit txtBarcodeFile;
        public GridView gvImportBarcode;
        private Label lblCaptionTxtBarcodeFile;
        private FlowLayoutPanel pnlTop;
        private FlowLayoutPanel pnlButtons;

        public xctlImportBarcode()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            btnClose = new SimpleButton();
            btnBarcodeFileSource = new SimpleButton();
            btnImport = new SimpleButton();
            btnClear = new SimpleButton();
            lblError = new LabelControl();
            grdBarcode = new GridControl();
            txtBarcodeFile = new TextEdit();
            gvImportBarcode = new GridView();
            lblCaptionTxtBarcodeFile = new Label();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            btnClose.Name = "btnClose";
            btnClose.Size = new Size(110, 30);
            btnClose.Text = "Close";
            btnBarcodeFileSource.Name = "btnBarcodeFileSource";
            btnBarcodeFileSource.Size = new Size(110, 30);
            btnBarcodeFileSource.Text = "Barcode File Source";
            btnImport.Name = "btnImport";
            btnImport.Size = new Size(110, 30);
            btnImport.Text = "Import";
            btnClear.Name = "btnClear";
            btnClear.Size = new Size(110, 30);
            btnClear.Text = "Clear";
            lblError.Name = "lblError";
            lblError.Text = "Error";
            grdBarcode.Name = "grdBarcode";
            grdBarcode.Dock = DockStyle.Fill;
            grdBarcode.MainView = gvImportBarcode;
            gvImportBarcode.GridControl = grdBarcode;
            txtBarcodeFile.Name = "txtBarcodeFile";
            lblCaptionTxtBarcodeFile.AutoSize = true;
            lblCaptionTxtBarcodeFile.Margin = new Padding(3, 6, 0, 0);
            lblCaptionTxtBarcodeFile.Text = "Barcode File:";
            txtBarcodeFile.Size = new Size(110, 20);
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Controls.AddRange(new Control[] { lblError, lblCaptionTxtBarcodeFile, txtBarcodeFile });
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnClear, btnImport, btnBarcodeFileSource, btnClose });

            Controls.AddRange(new Control[] { grdBarcode, pnlTop, pnlButtons });
            Name = "xctlImportBarcode";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
