using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Currency.UI.Presentation;

namespace IXLEDEX.Currency.UI
{
    /// <summary>
    /// The currency list (CurrencyListPresentation): the filter criteria above the grid, and
    /// Edit and Close. The view owns the presentation model and disposes it when it closes.
    /// </summary>
    public class CurrencyList : ListViewPart<CurrencyListPresentation>
    {
        private Button btnEdit;

        public CurrencyList(CurrencyListPresentation pmodel)
            : base(pmodel, "CurrencyList", DockStyle.Top, true)
        {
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
