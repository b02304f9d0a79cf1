using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.MOP.UI.Presentation;

namespace IXLEDEX.MOP.UI
{
    /// <summary>
    /// The mode of payment list (MOPListPresentation): the filter criteria above the grid, and
    /// Edit, Refresh and Close. The view owns the presentation model and disposes it when it closes.
    /// </summary>
    public class MOPList : ListViewPart<MOPListPresentation>
    {
        private Button btnEdit;

        public MOPList(MOPListPresentation pmodel)
            : base(pmodel, "MOPList", DockStyle.Top, true)
        {
            AddButton<Button>("btnRefresh", "&Refresh", pmodel.Refresh);
            btnEdit = AddButton<Button>("btnEdit", "&Edit", pmodel.Edit);
            AddCloseButton<Button>();
            ListGrid.DoubleClickActionButton = btnEdit;
            Size = new Size(800, 500);
        }

        protected override BindingSource ModelList
        {
            get { return Model.List; }
        }

        protected override void BindControls()
        {
            btnEdit.DataBindings.Add("Text", Model, "EditButtonText");
        }

        protected override void ViewPart_Showing()
        {
            base.ViewPart_Showing();
            Model.NewFilterCriteria(FilterPanel);
        }
    }
}
