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
    /// The view that DocSchemeSelectionPresenter drives, written from what it reads and handles: its
    /// controls laid out plainly (fields at the top, lists filling the middle, buttons at the bottom).
    /// </summary>
    public class xctlMultiDocScheme : XtraUserControlBase
    {
        public SimpleButton btnCancel;
        public SimpleButton btnOK;
        public GridView gridView1;
        public BindingSource availablePOSDocSchemesDataTableBindingSource;
        private GridControl gridControl1;
        private FlowLayoutPanel pnlTop;
        private FlowLayoutPanel pnlButtons;

        public xctlMultiDocScheme()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            btnCancel = new SimpleButton();
            btnOK = new SimpleButton();
            gridView1 = new GridView();
            availablePOSDocSchemesDataTableBindingSource = new BindingSource();
            gridControl1 = new GridControl();
            pnlTop = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(110, 30);
            btnCancel.Text = "Cancel";
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(110, 30);
            btnOK.Text = "OK";
            gridControl1.Name = "gridControl1";
            gridControl1.Dock = DockStyle.Fill;
            gridControl1.MainView = gridView1;
            gridView1.GridControl = gridControl1;
            gridControl1.DataSource = availablePOSDocSchemesDataTableBindingSource;
            pnlTop.AutoSize = true;
            pnlTop.Dock = DockStyle.Top;
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnOK, btnCancel });

            Controls.AddRange(new Control[] { gridControl1, pnlTop, pnlButtons });
            Name = "xctlMultiDocScheme";
            Size = new Size(640, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
