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
    /// The view part of BillReturnPresentation's return item list (its list in a grid, Return (the presentation's ReturnItem of the chosen line) and Close below, laid out plainly), written from its callers: they resolve it through Unity
    /// (the overrides reach its presentation model's constructor) and show it in a region; they
    /// call nothing else of it.
    /// </summary>
    public class ReturnItemList : ViewPart
    {
        private VeldeBexFlexGrid flexList;
        private Button btnReturn;
        private Button btnClose;
        private ReturnItemListPresentation _pmodel;

        public ReturnItemList(ReturnItemListPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            Name = "ReturnItemList";
        }

        private void InitializeComponent()
        {
            flexList = new VeldeBexFlexGrid();
            btnReturn = new Button();
            btnClose = new Button();
            SuspendLayout();

            flexList.Name = "flexList";
            flexList.Dock = DockStyle.Fill;
            flexList.AllowEditing = false;
            btnReturn.Name = "btnReturn";
            btnReturn.Dock = DockStyle.Bottom;
            btnReturn.Height = 30;
            btnReturn.Text = "Return";
            btnReturn.Click += new System.EventHandler(btnReturn_Click);
            btnClose.Name = "btnClose";
            btnClose.Dock = DockStyle.Bottom;
            btnClose.Height = 30;
            btnClose.Text = "Close";
            btnClose.Click += new System.EventHandler(btnClose_Click);

            Controls.AddRange(new Control[] { flexList, btnReturn, btnClose });
            Size = new System.Drawing.Size(420, 360);
            ResumeLayout(false);
        }

        protected override void ViewPart_Showing()
        {
            flexList.SetDataBinding(_pmodel.ReturnItemList, "");
        }

        private void btnReturn_Click(object sender, System.EventArgs e)
        {
            _pmodel.ReturnItem();
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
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
