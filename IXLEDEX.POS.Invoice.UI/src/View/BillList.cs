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
    /// The view part of BillSearchPresentation's bill list (its list in a grid, the operation's button (Return: the presentation's ShowReturnMode, Void: VoidBill, Reprint: ReprintBill) and a Close button below, laid out plainly), written from its callers: they resolve it through Unity
    /// (the overrides reach its presentation model's constructor) and show it in a region; they
    /// call nothing else of it.
    /// </summary>
    public class BillList : ViewPart
    {
        private VeldeBexFlexGrid flexList;
        private Button btnAction;
        private Button btnClose;
        private BillListPresentation _pmodel;
        private string _billOperation;

        public BillList(BillListPresentation pmodel, string billOperation)
        {
            InitializeComponent();
            _pmodel = pmodel;
            _billOperation = billOperation;
            Name = "BillList";
            btnAction.Text = _pmodel.ActionButtonText;
            btnAction.Enabled = _pmodel.ActionButtonEnabled;
        }

        private void InitializeComponent()
        {
            flexList = new VeldeBexFlexGrid();
            btnAction = new Button();
            btnClose = new Button();
            SuspendLayout();

            flexList.Name = "flexList";
            flexList.Dock = DockStyle.Fill;
            flexList.AllowEditing = false;
            btnAction.Name = "btnAction";
            btnAction.Dock = DockStyle.Bottom;
            btnAction.Height = 30;
            btnAction.Click += new System.EventHandler(btnAction_Click);
            btnClose.Name = "btnClose";
            btnClose.Dock = DockStyle.Bottom;
            btnClose.Height = 30;
            btnClose.Text = "Close";
            btnClose.Click += new System.EventHandler(btnClose_Click);

            Controls.AddRange(new Control[] { flexList, btnAction, btnClose });
            Size = new System.Drawing.Size(420, 360);
            ResumeLayout(false);
        }

        protected override void ViewPart_Showing()
        {
            flexList.SetDataBinding(_pmodel.BillList, "");
        }

        private void btnAction_Click(object sender, System.EventArgs e)
        {
            if (_billOperation.ToUpper() == "RETURN")
                _pmodel.ShowReturnMode();
            else if (_billOperation.ToUpper() == "VOID")
                _pmodel.VoidBill();
            else if (_billOperation.ToUpper() == "REPRINT")
                _pmodel.ReprintBill();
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
