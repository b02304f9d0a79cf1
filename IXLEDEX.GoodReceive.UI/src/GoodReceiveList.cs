/*
 * Windows list screen for goods receives whose buttons hand their clicks to the presentation
 * model. The base part supplies the list grid and filter panel. ModelList gives the base the
 * model's List binding source, and BindControls ties the buttons' enabled state and the Edit
 * caption to model properties.
 */
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.GoodReceive.UI.Presentation;

namespace IXLEDEX.GoodReceive.UI
{
    /// <summary>
    /// The list of goods receives with its filter: add, edit (or view), delete and print.
    /// </summary>
    public class GoodReceiveList : ListViewPart<GoodReceiveListPresentation>
    {
        private readonly VeldeBexC1Button btnAdd;
        private readonly VeldeBexC1Button btnEdit;
        private readonly VeldeBexC1Button btnDelete;
        private readonly VeldeBexC1Button btnPrintReport;

        public GoodReceiveList(GoodReceiveListPresentation pmodel)
            : base(pmodel, "GoodsReceiveList", DockStyle.Top, false)
        {
            Size = new Size(760, 480);
            SupportsSizing = true;
            // Each button is created with a model method passed as its action.
            btnAdd = AddButton<VeldeBexC1Button>("btnAdd", "&Add", pmodel.Add);
            btnEdit = AddButton<VeldeBexC1Button>("btnEdit", "&Edit", pmodel.Edit);
            btnDelete = AddButton<VeldeBexC1Button>("btnDelete", "&Delete", pmodel.Delete);
            btnPrintReport = AddButton<VeldeBexC1Button>("btnPrintReport", "&Print", pmodel.ShowGRCReport);
            CancelButton = AddCloseButton<VeldeBexC1Button>();
            // Double-clicking a grid row acts like pressing Edit, whatever caption that button
            // currently shows.
            ListGrid.DoubleClickActionButton = btnEdit;
            // The model builds its filter criteria into the base part's filter panel.
            pmodel.NewFilterCriteria(FilterPanel);
        }

        protected override BindingSource ModelList
        {
            get { return Model.List; }
        }

        protected override void BindControls()
        {
            btnAdd.DataBindings.Add("Enabled", Model, "AddEnabled");
            btnDelete.DataBindings.Add("Enabled", Model, "DeleteEnabled");
            // Only the Edit button's Text is bound, not Enabled, so the model can change the
            // caption while the button stays usable.
            btnEdit.DataBindings.Add("Text", Model, "EditButtonText");
            btnPrintReport.DataBindings.Add("Enabled", Model, "PrintEnabled");
        }
    }
}
