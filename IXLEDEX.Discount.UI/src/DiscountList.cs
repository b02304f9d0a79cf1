using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Discount.UI.Presentation;

namespace IXLEDEX.Discount.UI
{
    /// <summary>
    /// The discount list (DiscountListPresentation): the grid, and Edit, Refresh and Close. The
    /// view owns the presentation model and disposes it when it closes.
    /// </summary>
    public class DiscountList : ListViewPart<DiscountListPresentation>
    {
        private Button btnEdit;

        public DiscountList(DiscountListPresentation pmodel)
            : base(pmodel, "DiscountList", DockStyle.None, true)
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
    }
}
