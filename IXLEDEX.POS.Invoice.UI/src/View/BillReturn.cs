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
    /// The view part of BillListPresentation's bill return, written from its callers: they resolve it through Unity
    /// (the overrides reach its presentation model's constructor) and show it in a region; they
    /// call nothing else of it. Laid out plainly from its presentation: Return All Items (its
    /// ReturnAllItems), Select Items (its ReturnItems, the bill's return item list) and Close.
    /// </summary>
    public class BillReturn : ViewPart
    {
        private BillReturnPresentation _pmodel;
        private Button btnReturnAll;
        private Button btnReturnItems;
        private Button btnClose;

        public BillReturn(BillReturnPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            Name = "BillReturn";
        }

        private void InitializeComponent()
        {
            btnReturnAll = new Button();
            btnReturnItems = new Button();
            btnClose = new Button();
            SuspendLayout();

            btnReturnAll.Name = "btnReturnAll";
            btnReturnAll.Text = "Return All Items";
            btnReturnAll.SetBounds(10, 10, 250, 40);
            btnReturnAll.Click += new System.EventHandler(btnReturnAll_Click);
            btnReturnItems.Name = "btnReturnItems";
            btnReturnItems.Text = "Select Items";
            btnReturnItems.SetBounds(10, 55, 250, 40);
            btnReturnItems.Click += new System.EventHandler(btnReturnItems_Click);
            btnClose.Name = "btnClose";
            btnClose.Text = "Close";
            btnClose.SetBounds(10, 100, 250, 40);
            btnClose.Click += new System.EventHandler(btnClose_Click);

            Controls.AddRange(new Control[] { btnReturnAll, btnReturnItems, btnClose });
            Size = new System.Drawing.Size(270, 150);
            ResumeLayout(false);
        }

        private void btnReturnAll_Click(object sender, System.EventArgs e)
        {
            _pmodel.ReturnAllItems();
        }

        private void btnReturnItems_Click(object sender, System.EventArgs e)
        {
            _pmodel.ReturnItems();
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
