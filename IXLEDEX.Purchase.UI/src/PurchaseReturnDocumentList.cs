using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.Purchase.UI.Presentation;

namespace IXLEDEX.Purchase.UI
{
    /// <summary>
    /// List view for purchase return documents: a filter panel over a read-only grid, with View
    /// (the selected return in its dialog) and Close.
    /// </summary>
    public class PurchaseReturnDocumentList : ListViewPart<PurchaseReturnDocumentListPresentation>
    {
        private readonly VeldeBexC1Button btnView;

        public PurchaseReturnDocumentList(PurchaseReturnDocumentListPresentation pmodel)
            : base(pmodel, "PurchaseReturnList", DockStyle.Top, false)
        {
            Size = new Size(578, 406);
            SupportsSizing = true;
            btnView = AddButton<VeldeBexC1Button>("btnView", "&View", pmodel.View);
            CancelButton = AddCloseButton<VeldeBexC1Button>();
            ListGrid.DoubleClickActionButton = btnView;
            pmodel.NewFilterCriteria(FilterPanel);
        }

        protected override BindingSource ModelList
        {
            get { return Model.List; }
        }

        protected override void BindControls()
        {
            btnView.DataBindings.Add("Text", Model, "EditButtonText");
        }
    }
}
