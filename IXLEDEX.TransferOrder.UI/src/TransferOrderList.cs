/*
 * Builds a list window over the presentation model's List binding source, with View and Refresh
 * buttons wired to the model's ShowDetails and Refresh. A close button also serves as the form's
 * cancel button.
 */
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.TransferOrder.UI.Presentation;

namespace IXLEDEX.TransferOrder.UI
{
    /// <summary>
    /// The list of transfer orders (goods return advices) with its filter; View opens one.
    /// </summary>
    public class TransferOrderList : ListViewPart<TransferOrderListPresentation>
    {
        public TransferOrderList(TransferOrderListPresentation pmodel)
            : base(pmodel, "GRTADVICEList", DockStyle.Top, false)
        {
            Size = new Size(760, 480);
            SupportsSizing = true;
            // Double-clicking a grid row acts as a press of View, so it opens the same details as
            // the button.
            ListGrid.DoubleClickActionButton = AddButton<VeldeBexC1Button>("btnView", "&View", pmodel.ShowDetails);
            AddButton<VeldeBexC1Button>("btnRefresh", "Re&fresh", pmodel.Refresh);
            CancelButton = AddCloseButton<VeldeBexC1Button>();
            pmodel.NewFilterCriteria(FilterPanel);
        }

        protected override BindingSource ModelList
        {
            get { return Model.List; }
        }
    }
}
