/*
 * Builds an import screen: a top panel with the file box, a read-only grid bound through
 * ImportBarCodeBindingSource, and a bottom panel with a hint plus Load and Cancel. The grid's
 * right-click menu holds four column commands, but no handlers are attached here; the control only
 * lays things out.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.SharedUI
{
    /// <summary>
    /// Imports barcodes from a text file, driven by ImportBarcodeFromTextPresenter: the file
    /// (picked by the button of btnSelectBarcodeFile), the rows read from it in a grid whose
    /// column menu (cmsColumnList) says which column holds the barcode, the rate or the quantity,
    /// Load and Cancel.
    /// </summary>
    public class xctlImportBarcodeFromText : XtraUserControlBase
    {
        /// <summary>
        /// The grid's data source; whatever is assigned to this source's DataSource appears in the
        /// grid.
        /// </summary>
        public BindingSource ImportBarCodeBindingSource;
        public ButtonEdit btnSelectBarcodeFile;
        public GridControl xtraGridItemInfo;
        /// <summary>
        /// Editing is turned off, so rows can't be changed in place.
        /// </summary>
        public GridView gridView1;
        public ContextMenuStrip cmsColumnList;
        public ToolStripMenuItem setAsBarcodeToolStripMenuItem;
        public ToolStripMenuItem setAsRateToolStripMenuItem;
        public ToolStripMenuItem setAsQuantityToolStripMenuItem;
        public ToolStripMenuItem resetColumnsToolStripMenuItem;
        public Label label1;
        public Label label2;
        public SimpleButton btnLoad;
        public SimpleButton btnCancel;
        private Panel panelTop;
        private Panel panelBottom;

        public xctlImportBarcodeFromText()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            ImportBarCodeBindingSource = new BindingSource();
            btnSelectBarcodeFile = new ButtonEdit();
            xtraGridItemInfo = new GridControl();
            gridView1 = new GridView();
            cmsColumnList = new ContextMenuStrip();
            setAsBarcodeToolStripMenuItem = new ToolStripMenuItem();
            setAsRateToolStripMenuItem = new ToolStripMenuItem();
            setAsQuantityToolStripMenuItem = new ToolStripMenuItem();
            resetColumnsToolStripMenuItem = new ToolStripMenuItem();
            label1 = new Label();
            label2 = new Label();
            btnLoad = new SimpleButton();
            btnCancel = new SimpleButton();
            panelTop = new Panel();
            panelBottom = new Panel();
            SuspendLayout();

            label1.AutoSize = true;
            label1.Location = new Point(8, 12);
            label1.Text = "Barcode file:";

            btnSelectBarcodeFile.Location = new Point(90, 9);
            btnSelectBarcodeFile.Name = "btnSelectBarcodeFile";
            btnSelectBarcodeFile.Properties.ReadOnly = true;
            btnSelectBarcodeFile.Size = new Size(470, 20);
            btnSelectBarcodeFile.TabIndex = 0;

            panelTop.Controls.Add(label1);
            panelTop.Controls.Add(btnSelectBarcodeFile);
            panelTop.Dock = DockStyle.Top;
            panelTop.Height = 38;

            setAsBarcodeToolStripMenuItem.Name = "setAsBarcodeToolStripMenuItem";
            setAsBarcodeToolStripMenuItem.Text = "Set as &Barcode";
            setAsRateToolStripMenuItem.Name = "setAsRateToolStripMenuItem";
            setAsRateToolStripMenuItem.Text = "Set as &Rate";
            setAsQuantityToolStripMenuItem.Name = "setAsQuantityToolStripMenuItem";
            setAsQuantityToolStripMenuItem.Text = "Set as &Quantity";
            resetColumnsToolStripMenuItem.Name = "resetColumnsToolStripMenuItem";
            resetColumnsToolStripMenuItem.Text = "Re&set Columns";
            cmsColumnList.Items.AddRange(new ToolStripItem[] { setAsBarcodeToolStripMenuItem, setAsRateToolStripMenuItem,
                setAsQuantityToolStripMenuItem, resetColumnsToolStripMenuItem });
            cmsColumnList.Name = "cmsColumnList";

            xtraGridItemInfo.ContextMenuStrip = cmsColumnList;
            xtraGridItemInfo.DataSource = ImportBarCodeBindingSource;
            xtraGridItemInfo.Dock = DockStyle.Fill;
            xtraGridItemInfo.MainView = gridView1;
            xtraGridItemInfo.Name = "xtraGridItemInfo";
            xtraGridItemInfo.TabIndex = 1;
            gridView1.GridControl = xtraGridItemInfo;
            gridView1.OptionsBehavior.Editable = false;

            label2.AutoSize = true;
            label2.Location = new Point(8, 14);
            label2.Text = "Right-click a column to set it as the barcode, rate or quantity column.";

            btnLoad.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnLoad.Location = new Point(380, 8);
            btnLoad.Name = "btnLoad";
            btnLoad.Size = new Size(85, 28);
            btnLoad.TabIndex = 2;
            btnLoad.Text = "&Load";

            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new Point(475, 8);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(85, 28);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "&Cancel";

            // The panel is sized before the buttons are added: their Bottom|Right anchors keep the
            // distances to the panel's edges as they are when added.
            panelBottom.Dock = DockStyle.Bottom;
            panelBottom.Size = new Size(570, 44);
            panelBottom.Controls.AddRange(new Control[] { label2, btnLoad, btnCancel });

            Controls.Add(xtraGridItemInfo);
            Controls.Add(panelTop);
            Controls.Add(panelBottom);
            Name = "xctlImportBarcodeFromText";
            Size = new Size(570, 380);
            ResumeLayout(false);
        }
    }
}
