/*
 * Modal prompt for starting another instance when one is already running. Both buttons carry
 * DialogResult values, so either one closes the dialog without any handler, and after OK the
 * caller compares Password itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NPOSMain
{
    /// <summary>
    /// Asks for the support password; the caller compares Password after OK.
    /// </summary>
    public class frmSupportPassword : Form
    {
        private Label lblMessage;
        private Label lblPassword;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;

        public frmSupportPassword()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The password as typed.
        /// </summary>
        public string Password
        {
            get { return txtPassword.Text; }
        }

        private void InitializeComponent()
        {
            lblMessage = new Label();
            lblPassword = new Label();
            txtPassword = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lblMessage.Location = new Point(12, 12);
            lblMessage.Size = new Size(316, 32);
            lblMessage.Text = "TORDARIX POS is already running on this system. Enter the support password to start another instance.";

            lblPassword.AutoSize = true;
            lblPassword.Location = new Point(12, 57);
            lblPassword.Text = "Password:";

            txtPassword.Location = new Point(100, 54);
            txtPassword.Name = "txtPassword";
            txtPassword.Size = new Size(228, 20);
            txtPassword.TabIndex = 0;
            txtPassword.UseSystemPasswordChar = true;

            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(172, 88);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 25);
            btnOK.TabIndex = 1;
            btnOK.Text = "&OK";

            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(253, 88);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 25);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "&Cancel";

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(340, 125);
            Controls.AddRange(new Control[] { lblMessage, lblPassword, txtPassword, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmSupportPassword";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "TORDARIX POS - Support Password";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
