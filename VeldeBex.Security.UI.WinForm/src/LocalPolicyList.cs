/*
 * Ties the local policy list screen to a LocalPolicyListPresentation. SecurityListView builds the
 * grid, the Add, Edit, Delete and Close buttons and their bindings, and the overrides here supply
 * the model's list and send each button to the matching model call.
 */
using System.Windows.Forms;

using VeldeBex.Security.UI.WinForm.Presentation;

namespace VeldeBex.Security.UI.WinForm
{
    /// <summary>
    /// The list of role (or site) policies (Administration), over LocalPolicyListPresentation.
    /// </summary>
    public class LocalPolicyList : SecurityListView
    {
        /// <summary>
        /// Kept with its concrete type so the overrides can reach List, Add, Edit and Delete.
        /// </summary>
        private LocalPolicyListPresentation _pmodel;

        public LocalPolicyList(LocalPolicyListPresentation pmodel)
            : base(pmodel, "LocalPolicyList")
        {
            _pmodel = pmodel;
            Name = "LocalPolicyList";
        }

        protected override BindingSource ModelList
        {
            get { return _pmodel.List; }
        }

        protected override void ModelAdd()
        {
            _pmodel.Add();
        }

        protected override void ModelEdit()
        {
            _pmodel.Edit();
        }

        protected override void ModelDelete()
        {
            _pmodel.Delete();
        }
    }
}
