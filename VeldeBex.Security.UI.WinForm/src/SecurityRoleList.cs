/*
 * Ties the security role list screen to a SecurityRoleListPresentation. SecurityListView builds
 * the grid and buttons, and the overrides here supply the model's list and send Add, Edit and
 * Delete to the matching model calls.
 */
using System.Windows.Forms;

using VeldeBex.Security.UI.WinForm.Presentation;

namespace VeldeBex.Security.UI.WinForm
{
    /// <summary>
    /// The list of security roles (Administration), over SecurityRoleListPresentation.
    /// </summary>
    public class SecurityRoleList : SecurityListView
    {
        /// <summary>
        /// Kept with its concrete type so the overrides can reach List, Add, Edit and Delete.
        /// </summary>
        private SecurityRoleListPresentation _pmodel;

        public SecurityRoleList(SecurityRoleListPresentation pmodel)
            : base(pmodel, "RoleList")
        {
            _pmodel = pmodel;
            Name = "SecurityRoleList";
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
