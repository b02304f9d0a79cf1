/*
 * Hosts one designer-created 65x40 return button in a user control and exposes it through a
 * get-only property.
 */
using System.Windows.Forms;

namespace IXLEDEX.POS.Invoice.UI
{
    public partial class ItemSaleReturnButton : UserControl
    {
        public ItemSaleReturnButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands out the inner button itself, so callers work on the actual child control.
        /// </summary>
        public C1.Win.C1Input.C1Button Button { get { return this.btnItemSaleReturn; } }
    }
}
