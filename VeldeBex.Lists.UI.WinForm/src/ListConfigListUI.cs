/*
 * Shows the presentation model's List binding source in a resizable 720 by 480 list view. Edit and
 * Field Width buttons run the model's Edit and EditFieldWidth actions, and a Close button is added
 * as well.
 */
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using VeldeBex.Lists.UI.WinForm.Presentation;

namespace VeldeBex.Lists.UI.WinForm
{
    /// <summary>
    /// The Administration page of the configured lists: edit the selected list's configuration or
    /// its field widths.
    /// </summary>
    public class ListConfigListUI : ListViewPart<ListConfigListPresentation>
    {
        private readonly VeldeBexC1Button btnEdit;

        public ListConfigListUI(ListConfigListPresentation pmodel)
            : base(pmodel, "ListConfigList", DockStyle.None, false)
        {
            Size = new Size(720, 480);
            SupportsSizing = true;
            btnEdit = AddButton<VeldeBexC1Button>("btnEdit", "&Edit", pmodel.Edit);
            AddButton<VeldeBexC1Button>("btnFieldWidth", "&Field Width", pmodel.EditFieldWidth);
            // The close button is also the form's CancelButton, so pressing Escape closes the
            // view.
            CancelButton = AddCloseButton<VeldeBexC1Button>();
            // Double-clicking a grid row triggers the Edit button.
            ListGrid.DoubleClickActionButton = btnEdit;
        }

        protected override BindingSource ModelList
        {
            get { return Model.List; }
        }
    }
}
