/*
 * A list view over the settlement list presentation with Add, Edit, View Audit Data and Close
 * buttons. The constructor routes each button's action to the presentation. BindControls then ties
 * Add's and View Audit Data's enabled state, and Edit's caption, to presentation properties.
 */
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.Settlement.UI.Presentation;

namespace IXLEDEX.Settlement.UI
{
    /// <summary>
    /// The list of day settlements with its filter: add (the next day to settle), edit (or view) and
    /// the audit data of a settled day.
    /// </summary>
    public class SettlementList : ListViewPart<SettlementListPresentation>
    {
        private readonly VeldeBexC1Button btnAdd;
        private readonly VeldeBexC1Button btnEdit;
        private readonly VeldeBexC1Button btnViewAuditData;

        public SettlementList(SettlementListPresentation pmodel)
            : base(pmodel, "SettlementList", DockStyle.Top, false)
        {
            Size = new Size(760, 480);
            SupportsSizing = true;
            btnAdd = AddButton<VeldeBexC1Button>("btnAdd", "&Add", pmodel.Add);
            btnEdit = AddButton<VeldeBexC1Button>("btnEdit", "&Edit", pmodel.Edit);
            btnViewAuditData = AddButton<VeldeBexC1Button>("btnViewAuditData", "View &Audit Data", pmodel.ViewAuditData);
            // Widened so the longer caption fits, unlike the default-width Add and Edit.
            btnViewAuditData.Width = 110;
            CancelButton = AddCloseButton<VeldeBexC1Button>();
            // Double-clicking a grid row runs whatever the Edit button runs.
            ListGrid.DoubleClickActionButton = btnEdit;
            // The presentation places its own filter controls into the base's filter panel.
            pmodel.NewFilterCriteria(FilterPanel);
        }

        protected override BindingSource ModelList
        {
            // The base list view takes its binding source from here, so the grid shows the
            // presentation's List.
            get { return Model.List; }
        }

        protected override void BindControls()
        {
            btnAdd.DataBindings.Add("Enabled", Model, "AddEnabled");
            // Only Edit's caption is bound here, not its enabled state; Add and View Audit Data
            // get their enabled state from the model.
            btnEdit.DataBindings.Add("Text", Model, "EditButtonText");
            btnViewAuditData.DataBindings.Add("Enabled", Model, "ViewAuditDataEnabled");
        }
    }
}
