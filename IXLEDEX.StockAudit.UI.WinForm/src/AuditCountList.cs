/*
 * Shows the audit counts from the presentation's List in a resizable grid part, with Add, Edit,
 * Delete and Close buttons. The button actions and the Enabled state of Add and Delete come from
 * the presentation.
 */
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.StockAudit.UI.WinForm.Presentation;

namespace IXLEDEX.StockAudit.UI.WinForm
{
    /// <summary>
    /// The list of audit (cycle) counts: add, edit and delete.
    /// </summary>
    public class AuditCountList : ListViewPart<AuditCountListPresentation>
    {
        private readonly VeldeBexC1Button btnAdd;
        private readonly VeldeBexC1Button btnEdit;
        private readonly VeldeBexC1Button btnDelete;

        public AuditCountList(AuditCountListPresentation pmodel)
            : base(pmodel, "AuditCountList", DockStyle.None, false)
        {
            Size = new Size(760, 480);
            SupportsSizing = true;
            btnAdd = AddButton<VeldeBexC1Button>("btnAdd", "&Add", pmodel.Add);
            btnEdit = AddButton<VeldeBexC1Button>("btnEdit", "&Edit", pmodel.Edit);
            btnDelete = AddButton<VeldeBexC1Button>("btnDelete", "&Delete", pmodel.Delete);
            CancelButton = AddCloseButton<VeldeBexC1Button>();
            // Double-clicking a grid row acts through btnEdit.
            ListGrid.DoubleClickActionButton = btnEdit;
        }

        /// <summary>
        /// The grid shows the BindingSource the presentation exposes as List.
        /// </summary>
        protected override BindingSource ModelList
        {
            get { return Model.List; }
        }

        protected override void BindControls()
        {
            // Only Add and Delete have Enabled bound to the model, so Edit keeps its default
            // state.
            btnAdd.DataBindings.Add("Enabled", Model, "AddEnabled");
            btnDelete.DataBindings.Add("Enabled", Model, "DeleteEnabled");
        }
    }
}
