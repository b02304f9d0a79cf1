using System.Drawing;
using System.Windows.Forms;

using VeldeBex.Core;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;

namespace VeldeBex.Security.UI.WinForm
{
    /// <summary>
    /// A list screen of the Administration area: a grid over the presentation model's List with
    /// Add, Edit (or View) and Delete buttons, which forward to the model, and Close. The derived
    /// views give the model's list and actions.
    /// </summary>
    public abstract class SecurityListView : ListViewPart<PresentationModelBase>
    {
        private VeldeBexC1Button btnAdd;
        private VeldeBexC1Button btnEdit;
        private VeldeBexC1Button btnDelete;

        /// <summary>
        /// The grid's context menu saves the rows under <paramref name="listName"/>.
        /// </summary>
        protected SecurityListView(PresentationModelBase pmodel, string listName)
            : base(pmodel, listName, DockStyle.None, false)
        {
            btnAdd = AddButton<VeldeBexC1Button>("btnAdd", "&Add", ModelAdd);
            btnEdit = AddButton<VeldeBexC1Button>("btnEdit", "&Edit", ModelEdit);
            btnDelete = AddButton<VeldeBexC1Button>("btnDelete", "&Delete", ModelDelete);
            AddCloseButton<VeldeBexC1Button>();
            // Double-clicking a grid row acts like clicking Edit.
            ListGrid.DoubleClickActionButton = btnEdit;
            ListGrid.AllowEditing = false;
            Size = new Size(578, 406);
        }

        protected abstract void ModelAdd();

        protected abstract void ModelEdit();

        protected abstract void ModelDelete();

        public override bool IsDirty
        {
            get { return Model != null && Model.IsDirty; }
        }

        protected override void BindControls()
        {
            btnAdd.DataBindings.Add("Enabled", Model, "AddEnabled");
            btnEdit.DataBindings.Add("Text", Model, "EditButtonText");
            btnDelete.DataBindings.Add("Enabled", Model, "DeleteEnabled");
            this.DataBindings.Add("DisplayName", Model, "DisplayName");
        }
    }
}
