/*
 * Hosts the stock point list as a view part, wiring the Add, Edit and Delete buttons to the
 * presentation model's actions and binding their state to its permission properties.
 */
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.StockPoint.UI.WinForm.Presentation;

namespace IXLEDEX.StockPoint.UI.WinForm
{
    /// <summary>
    /// The stock point list (StockPointListPresentation) with Add, Edit, Delete and Close. The view
    /// owns the presentation model and disposes it when it closes.
    /// </summary>
    public class StockPointList : ListViewPart<StockPointListPresentation>
    {
        private Button btnAdd;
        private Button btnEdit;
        private Button btnDelete;

        public StockPointList(StockPointListPresentation pmodel)
            : base(pmodel, "StockPointList", DockStyle.None, true)
        {
            btnAdd = AddButton<Button>("btnAdd", "&Add", pmodel.Add);
            btnEdit = AddButton<Button>("btnEdit", "&Edit", pmodel.Edit);
            btnDelete = AddButton<Button>("btnDelete", "&Delete", pmodel.Delete);
            AddCloseButton<Button>();
            // Double-clicking a row acts as Edit, which does nothing when no row is selected.
            ListGrid.DoubleClickActionButton = btnEdit;
            Size = new Size(700, 450);
        }

        protected override BindingSource ModelList
        {
            // The first read of Model.List runs the list query.
            get { return Model.List; }
        }

        protected override void BindControls()
        {
            btnAdd.DataBindings.Add("Enabled", Model, "AddEnabled");
            // EditButtonText replaces the "&Edit" label with "&View" for users without edit
            // rights.
            btnEdit.DataBindings.Add("Text", Model, "EditButtonText");
            btnDelete.DataBindings.Add("Enabled", Model, "DeleteEnabled");
        }
    }
}
