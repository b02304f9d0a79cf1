/*
 * Builds a fixed, top-most dialog with user name and password fields and fills in the name of the
 * current AppContext user. When the dialog is shown, focus goes to the password if a name is
 * already present. Unlock trims the name, rejects an empty one and leaves the credential check to
 * NPOSUser.Login. Any exception from Login counts as a failed attempt: its message is shown and
 * the password is cleared for another try. The new user replaces the old one only after Login
 * returns, so a failed attempt keeps the previous user.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using IXLEDEX.Security.Business;
using VeldeBex;
using VeldeBex.Windows.Forms;
using AppContext = VeldeBex.AppContext;

namespace NPOSMain.Views
{
    /// <summary>
    /// Locks the main screen until a user logs in again. A successful login (the same or another
    /// user) becomes AppContext.User and closes with OK; Exit closes with Abort.
    /// </summary>
    public class LockScreen : Form
    {
        private Label lblMessage;
        private Label lblUserName;
        private Label lblPassword;
        private TextBox txtUserName;
        private TextBox txtPassword;
        private Button btnUnlock;
        private Button btnExit;

        public LockScreen()
        {
            InitializeComponent();
            txtUserName.Text = AppContext.User.Identity.Name;
        }

        private void LockScreen_Shown(object sender, EventArgs e)
        {
            if (txtUserName.Text.Length > 0)
                txtPassword.Focus();
            else
                txtUserName.Focus();
        }

        private void btnUnlock_Click(object sender, EventArgs e)
        {
            string userName = txtUserName.Text.Trim();
            if (userName.Length == 0)
            {
                WindowsHelper.ShowMessage("Please enter the user name.", MessageBoxIcon.Warning);
                txtUserName.Focus();
                return;
            }

            NPOSUser user = new NPOSUser();
            try
            {
                user.Login(userName, txtPassword.Text);
            }
            catch (Exception ex)
            {
                Logger.LogToFile("Unlock failed: " + ex.Message);
                WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Warning);
                txtPassword.Clear();
                txtPassword.Focus();
                return;
            }

            // Both are set so that code reading AppContext.User and code reading
            // Thread.CurrentPrincipal see the same logged-in user.
            AppContext.User = user;
            Thread.CurrentPrincipal = user;
            Logger.LogToFile(string.Format("Screen unlocked by user {0}.", userName));
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Abort;
            Close();
        }

        /// <summary>
        /// The control box is turned off, so Unlock and Exit are the only ways to close the dialog.
        /// AcceptButton makes Enter trigger Unlock from either field.
        /// </summary>
        private void InitializeComponent()
        {
            lblMessage = new Label();
            lblUserName = new Label();
            lblPassword = new Label();
            txtUserName = new TextBox();
            txtPassword = new TextBox();
            btnUnlock = new Button();
            btnExit = new Button();
            SuspendLayout();

            lblMessage.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblMessage.Location = new Point(12, 12);
            lblMessage.Size = new Size(316, 28);
            lblMessage.Text = "TORDARIX POS is locked.";

            lblUserName.AutoSize = true;
            lblUserName.Location = new Point(12, 57);
            lblUserName.Text = "User name:";

            txtUserName.Location = new Point(100, 54);
            txtUserName.Name = "txtUserName";
            txtUserName.Size = new Size(228, 20);
            txtUserName.TabIndex = 0;

            lblPassword.AutoSize = true;
            lblPassword.Location = new Point(12, 87);
            lblPassword.Text = "Password:";

            txtPassword.Location = new Point(100, 84);
            txtPassword.Name = "txtPassword";
            txtPassword.Size = new Size(228, 20);
            txtPassword.TabIndex = 1;
            txtPassword.UseSystemPasswordChar = true;

            btnUnlock.Location = new Point(172, 120);
            btnUnlock.Name = "btnUnlock";
            btnUnlock.Size = new Size(75, 25);
            btnUnlock.TabIndex = 2;
            btnUnlock.Text = "&Unlock";
            btnUnlock.Click += new EventHandler(btnUnlock_Click);

            btnExit.Location = new Point(253, 120);
            btnExit.Name = "btnExit";
            btnExit.Size = new Size(75, 25);
            btnExit.TabIndex = 3;
            btnExit.Text = "E&xit";
            btnExit.Click += new EventHandler(btnExit_Click);

            AcceptButton = btnUnlock;
            ClientSize = new Size(340, 157);
            ControlBox = false;
            Controls.AddRange(new Control[] { lblMessage, lblUserName, txtUserName, lblPassword, txtPassword, btnUnlock, btnExit });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LockScreen";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "TORDARIX POS - Locked";
            TopMost = true;
            Shown += new EventHandler(LockScreen_Shown);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
