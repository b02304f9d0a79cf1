/*
 * Lays out an item-stock view: a bold name label docked at the top, and a tab control filling the
 * rest with two empty pages. The pages are public so other controls can be placed inside them.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.SharedUI
{
    /// <summary>
    /// The stock of an item, shown by ItemCompositeStockPresenter: the item's name over two
    /// pages that host the local and the online stock controls.
    /// </summary>
    public class xctlItemCompositeStock : XtraUserControlBase
    {
        public LabelControl lblItemName;
        public XtraTabControl xtraTabControl1;
        public XtraTabPage tbpageLocalStock;
        public XtraTabPage tbpageOnlineStock;

        public xctlItemCompositeStock()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblItemName = new LabelControl();
            xtraTabControl1 = new XtraTabControl();
            tbpageLocalStock = new XtraTabPage();
            tbpageOnlineStock = new XtraTabPage();
            SuspendLayout();

            lblItemName.AutoSize = false;
            lblItemName.Dock = DockStyle.Top;
            lblItemName.Font = new Font(Font.FontFamily, 10F, FontStyle.Bold);
            lblItemName.Name = "lblItemName";
            lblItemName.Padding = new Padding(4);
            lblItemName.Size = new Size(580, 26);

            tbpageLocalStock.Name = "tbpageLocalStock";
            tbpageLocalStock.Text = "Local Stock";
            tbpageOnlineStock.Name = "tbpageOnlineStock";
            tbpageOnlineStock.Text = "Online Stock";

            xtraTabControl1.Dock = DockStyle.Fill;
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.TabPages.AddRange(new XtraTabPage[] { tbpageLocalStock, tbpageOnlineStock });

            Controls.Add(xtraTabControl1);
            Controls.Add(lblItemName);
            Name = "xctlItemCompositeStock";
            Size = new Size(580, 360);
            ResumeLayout(false);
        }
    }
}
