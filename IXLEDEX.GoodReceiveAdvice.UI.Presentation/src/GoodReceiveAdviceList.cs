/*
 * Lists goods receive advices under the GoodsReceiveAdviceList configuration with View, Revert,
 * Refresh and Close buttons. The constructor routes each button to the presentation model and
 * places the filter panel, and BindControls ties the Revert button's enabled state to the model.
 */
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.GoodReceiveAdvice.UI.Presentation;

namespace IXLEDEX.GoodReceiveAdvice.UI
{
    /// <summary>
    /// The list of goods receive advices with its filter: view and revert.
    /// </summary>
    public class GoodReceiveAdviceList : ListViewPart<GoodReceiveAdviceListPresentation>
    {
        /// <summary>
        /// Kept as a field only so BindControls can bind its Enabled state.
        /// </summary>
        private readonly VeldeBexC1Button btnRevert;

        public GoodReceiveAdviceList(GoodReceiveAdviceListPresentation pmodel)
            : base(pmodel, "GoodsReceiveAdviceList", DockStyle.Top, false)
        {
            Size = new Size(760, 480);
            SupportsSizing = true;
            // Double-clicking a grid row acts as pressing View.
            ListGrid.DoubleClickActionButton = AddButton<VeldeBexC1Button>("btnView", "&View", pmodel.View);
            btnRevert = AddButton<VeldeBexC1Button>("btnRevert", "&Revert", pmodel.Revert);
            AddButton<VeldeBexC1Button>("btnRefresh", "Re&fresh", pmodel.Refresh);
            CancelButton = AddCloseButton<VeldeBexC1Button>();
            pmodel.NewFilterCriteria(FilterPanel);
        }

        protected override BindingSource ModelList
        {
            get { return Model.List; }
        }

        protected override void BindControls()
        {
            btnRevert.DataBindings.Add("Enabled", Model, "RevertEnabled");
        }
    }
}
