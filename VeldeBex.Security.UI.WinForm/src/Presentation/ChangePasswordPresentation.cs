using System;
using System.Windows.Forms;

using VeldeBex.Core;
using VeldeBex.Security.UI.WinForm;
using VeldeBex.Security.Business;
using VeldeBex.Windows.Forms;
using VeldeBex;

namespace VeldeBex.Security.UI.WinForm.Presentation
{
    public class ChangePasswordPresentation : PresentationModelBase
    {
        #region private fields

        private string _oldPassword;
        private string _newPassword;

        #endregion

        #region constructors

        public ChangePasswordPresentation()
        {
            this.DisplayName = "Change Password";
        }

        #endregion

        #region base class overrides
        protected override void OnDispose()
        {
            base.OnDispose();
        }
        #endregion

        #region properties

        public string OldPassword
        {
            get { return _oldPassword; }
            set
            {
                _oldPassword = value;
            }
        }

        public string NewPassword
        {
            get { return _newPassword; }
            set
            {
                _newPassword = value;
            }
        }

        /// <summary>
        /// Whether any of the fields on the page have changed from the previously 
        /// stored values. This is used to determine whether a page is eligible 
        /// for page to page navigation or whether the "Are you sure you wish 
        /// to navigate?" message is required.
        /// </summary>
        public override bool IsDirty
        {
            // Always false, so leaving this page never brings up the unsaved-changes prompt, even
            // with passwords typed in.
            get { return false; }
            // The setter still forwards to the base, so anything the base class does when marking
            // a page dirty still runs.
            protected set { base.IsDirty = value; }
        }

        #endregion

        #region methods

        /// <summary>
        /// Passes the old and new password exactly as typed, including null when a field was never
        /// set.
        /// </summary>
        public void UpdatePassword()
        {
            // The confirmation below is shown only if this call returns normally; if it throws, no
            // success message appears.
            AppUserModel.SetPassword(AppContext.User.Identity.Name, _oldPassword, _newPassword);
            WindowsHelper.ShowMessage(AppContext.VeldeBexResourceManager.GetString("VeldeBex_PasswordChanged"), MessageBoxIcon.Asterisk);
        }

        #endregion

        /// <summary>
        /// Left empty because the passwords live only on this screen and are not bound to a domain
        /// model.
        /// </summary>
        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }



    }
}
