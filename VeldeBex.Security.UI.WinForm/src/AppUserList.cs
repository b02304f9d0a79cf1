/*
 * Ties the application-user list screen to an AppUserListPresentation. SecurityListView builds the
 * grid with its Add, Edit, Delete and Close buttons, and the overrides here supply the model's
 * list and send each button to the matching model call.
 */
using System.Windows.Forms;

using VeldeBex.Security.UI.WinForm.Presentation;

namespace VeldeBex.Security.UI.WinForm
{
    /// <summary>
    /// The list of application users (Administration), over AppUserListPresentation.
    /// </summary>
    public class AppUserList : SecurityListView
    {
        /// <summary>
        /// Kept with its concrete type so the overrides can reach List, Add, Edit and Delete.
        /// </summary>
        private AppUserListPresentation _pmodel;

        public AppUserList(AppUserListPresentation pmodel)
            : base(pmodel, "UserList")
        {
            _pmodel = pmodel;
            Name = "AppUserList";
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
