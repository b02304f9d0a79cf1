/*
 * Takes the old password and the new one twice, checks them with AppUserModel.CheckPassword, then
 * passes old and new to ChangePasswordPresentation and calls UpdatePassword. The view runs either
 * inside a region or inside a modal form built by ShowDialog. The _dialog field tells Finish which
 * case applies, so Finish either sets the form's DialogResult or removes the view from its host
 * region. If the check or the save throws, the message is shown as a warning and the view stays
 * open with the typed text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex.Security.Business;
using VeldeBex.Security.UI.WinForm.Presentation;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

namespace VeldeBex.Security.UI.WinForm
{
    /// <summary>
    /// Changes the password of a user: old password, new password and its confirmation. The new
    /// password is checked against the password rules, then ChangePasswordPresentation saves it.
    /// Shown in a region (registered as PASSWORDCHANGEUI) or in its own dialog (ShowDialog).
    /// </summary>
    public class ChangePasswordUI : ViewPart
    {
        private readonly ChangePasswordPresentation _pmodel = new ChangePasswordPresentation();
        private string _userName;
        private Form _dialog;

        private Label lblUser;
        private Label lblOldPassword;
        private Label lblNewPassword;
        private Label lblConfirmPassword;
        private TextBox txtOldPassword;
        private TextBox txtNewPassword;
        private TextBox txtConfirmPassword;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// For the logged-in user.
        /// </summary>
        [InjectionConstructor]
        public ChangePasswordUI()
            : this(System.Threading.Thread.CurrentPrincipal.Identity.Name)
        {
        }

        public ChangePasswordUI(string userName)
        {
            // A null name is stored as empty, so the label reads "User: " and CheckPassword gets
            // an empty string instead of null.
            _userName = userName ?? string.Empty;
            InitializeComponent();
            DisplayName = _pmodel.DisplayName;
            lblUser.Text = "User: " + _userName;
            InitialFocus = txtOldPassword;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Shows the view in a modal window of its own.
        /// </summary>
        public DialogResult ShowDialog()
        {
            // _dialog is set only while the form is open, which makes Finish close the form
            // instead of touching the region; the using block disposes the form once ShowDialog
            // returns.
            using (_dialog = WindowsHelper.LoadViewPartInForm(this, DisplayName))
            {
                _dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                _dialog.MaximizeBox = false;
                _dialog.MinimizeBox = false;
                _dialog.AcceptButton = btnOK;
                _dialog.CancelButton = btnCancel;
                DialogResult result = _dialog.ShowDialog();
                // Taking the view out of the form before the form is disposed keeps this control
                // from being disposed along with it.
                _dialog.Controls.Remove(this);
                _dialog = null;
                return result;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The check runs first: if it throws, nothing is copied into the model and
                // UpdatePassword is not called.
                AppUserModel.CheckPassword(_userName, txtOldPassword.Text, txtNewPassword.Text, txtConfirmPassword.Text);
                _pmodel.OldPassword = txtOldPassword.Text;
                _pmodel.NewPassword = txtNewPassword.Text;
                _pmodel.UpdatePassword();
                Finish(DialogResult.OK);
            }
            catch (Exception ex)
            {
                WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Warning);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Finish(DialogResult.Cancel);
        }

        private void Finish(DialogResult result)
        {
            // Both OK and Cancel clear the fields, so no typed password is left in the controls
            // after the view closes.
            txtOldPassword.Clear();
            txtNewPassword.Clear();
            txtConfirmPassword.Clear();
            if (_dialog != null)
            {
                _dialog.DialogResult = result;
            }
            else if (HostRegion != null && RegisteredName != null)
            {
                HostRegion.RemoveView(RegisteredName, true);
            }
        }

        private void InitializeComponent()
        {
            lblUser = new Label();
            lblOldPassword = new Label();
            lblNewPassword = new Label();
            lblConfirmPassword = new Label();
            txtOldPassword = new TextBox();
            txtNewPassword = new TextBox();
            txtConfirmPassword = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lblUser.Location = new Point(12, 12);
            lblUser.Size = new Size(326, 18);

            lblOldPassword.AutoSize = true;
            lblOldPassword.Location = new Point(12, 45);
            lblOldPassword.Text = "Old password:";

            txtOldPassword.Location = new Point(130, 42);
            txtOldPassword.Name = "txtOldPassword";
            txtOldPassword.Size = new Size(208, 20);
            txtOldPassword.TabIndex = 0;
            txtOldPassword.UseSystemPasswordChar = true;

            lblNewPassword.AutoSize = true;
            lblNewPassword.Location = new Point(12, 75);
            lblNewPassword.Text = "New password:";

            txtNewPassword.Location = new Point(130, 72);
            txtNewPassword.Name = "txtNewPassword";
            txtNewPassword.Size = new Size(208, 20);
            txtNewPassword.TabIndex = 1;
            txtNewPassword.UseSystemPasswordChar = true;

            lblConfirmPassword.AutoSize = true;
            lblConfirmPassword.Location = new Point(12, 105);
            lblConfirmPassword.Text = "Confirm password:";

            txtConfirmPassword.Location = new Point(130, 102);
            txtConfirmPassword.Name = "txtConfirmPassword";
            txtConfirmPassword.Size = new Size(208, 20);
            txtConfirmPassword.TabIndex = 2;
            txtConfirmPassword.UseSystemPasswordChar = true;

            btnOK.Location = new Point(182, 138);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 25);
            btnOK.TabIndex = 3;
            btnOK.Text = "&OK";
            btnOK.Click += new EventHandler(btnOK_Click);

            btnCancel.Location = new Point(263, 138);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 25);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "&Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);

            Controls.AddRange(new Control[] { lblUser, lblOldPassword, txtOldPassword, lblNewPassword, txtNewPassword,
                lblConfirmPassword, txtConfirmPassword, btnOK, btnCancel });
            Name = "ChangePasswordUI";
            Size = new Size(350, 175);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
