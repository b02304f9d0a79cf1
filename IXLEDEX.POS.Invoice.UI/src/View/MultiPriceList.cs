using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.POS.Invoice.UI.Presentation;

namespace IXLEDEX.POS.Invoice.UI
{
    /// <summary>
    /// The view part of the item lists' multiple price choice (its list in a grid, OK and Close buttons below, laid out plainly), written from its callers: they resolve it through Unity
    /// (the overrides reach its presentation model's constructor) and show it in a region; they
    /// call nothing else of it. OK, Enter or a double-click takes the current row's price (the
    /// presentation's Accept); Close or Escape takes none (its CancelOperation).
    /// </summary>
    public class MultiPriceList : ViewPart
    {
        private VeldeBexFlexGrid flexList;
        private Button btnOK;
        private Button btnClose;
        private MultiPriceListPresentation _pmodel;

        public MultiPriceList(MultiPriceListPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            Name = "MultiPriceList";
        }

        private void InitializeComponent()
        {
            flexList = new VeldeBexFlexGrid();
            btnOK = new Button();
            btnClose = new Button();
            SuspendLayout();

            flexList.Name = "flexList";
            flexList.Dock = DockStyle.Fill;
            flexList.AllowEditing = false;
            flexList.DoubleClick += new System.EventHandler(btnOK_Click);
            btnOK.Name = "btnOK";
            btnOK.Dock = DockStyle.Bottom;
            btnOK.Height = 30;
            btnOK.Text = "OK";
            btnOK.Click += new System.EventHandler(btnOK_Click);
            btnClose.Name = "btnClose";
            btnClose.Dock = DockStyle.Bottom;
            btnClose.Height = 30;
            btnClose.Text = "Close";
            btnClose.Click += new System.EventHandler(btnClose_Click);

            Controls.AddRange(new Control[] { flexList, btnOK, btnClose });
            Size = new System.Drawing.Size(420, 360);
            ResumeLayout(false);
        }

        protected override void ViewPart_Showing()
        {
            flexList.SetDataBinding(_pmodel.PriceList, "");
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                btnClose_Click(btnClose, System.EventArgs.Empty);
            if (e.KeyCode == Keys.Return)
                btnOK_Click(btnOK, System.EventArgs.Empty);
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            if (_pmodel == null)
                return;
            _pmodel.Accept();
            HostRegion.RemoveView(RegisteredName, true);
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            if (_pmodel == null)
                return;
            _pmodel.CancelOperation();
            HostRegion.RemoveView(RegisteredName, true);
        }

        protected override void ViewPart_Closing()
        {
            if (_pmodel == null)
                return;
            _pmodel.Dispose();
            _pmodel = null;
        }
    }
}
