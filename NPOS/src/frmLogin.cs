/*
 * Runs the login dialog that gates entry to the application. The user name is trimmed and checked,
 * NPOSUser.Login authenticates it, and only after that is a licence session requested. A failed
 * authentication keeps the dialog open with the password cleared for another try. A refused or
 * failed licence request ends the dialog with Cancel. After ShowDialog the caller reads
 * DialogResult and _islicensed, and it must set _isServer before showing, because the Load handler
 * reads it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using IXLEDEX.Security.Business;
using NPOS.LicenseHelper;
using NPOS.LicenseHelper.Business;
using VeldeBex;
using VeldeBex.Windows.Forms;
using AppContext = VeldeBex.AppContext;

namespace NPOSMain
{
    /// <summary>
    /// Login dialog. OK authenticates the user against the database through NPOSUser, which
    /// makes the user AppContext.User and the thread principal, and then asks the licence server
    /// for a session. _islicensed is true only when the server grants it ("100"); a refused
    /// session logs the user out again and closes the dialog.
    /// </summary>
    public class frmLogin : Form
    {
        /// <summary>
        /// Set by the caller: this machine is the application server.
        /// </summary>
        public bool _isServer;

        /// <summary>
        /// True only after the licence server granted a session to the authenticated user.
        /// </summary>
        public bool _islicensed;

        private Label lblTitle;
        private Label lblUserName;
        private Label lblPassword;
        private Label lblMachine;
        private TextBox txtUserName;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;

        public frmLogin()
        {
            InitializeComponent();
        }

        private void frmLogin_Load(object sender, EventArgs e)
        {
            // _isServer is read only here, when the form loads, so setting it after the dialog is
            // shown does not change the label.
            lblMachine.Text = Environment.MachineName + (_isServer ? " (application server)" : " (terminal)");
            txtUserName.Focus();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only the user name is trimmed; the password goes to Login exactly as typed, so
            // leading or trailing spaces count.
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
                Logger.LogToFile(string.Format("Authenticating user {0}...", userName));
                // Any exception from Login counts as a failed login, and its message is what the
                // user sees; a normal return is taken as success.
                user.Login(userName, txtPassword.Text);
            }
            catch (Exception ex)
            {
                Logger.LogToFile("Login failed: " + ex.Message);
                WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Warning);
                // Only the password is cleared, so the user name stays for the next attempt; the
                // dialog stays open because no DialogResult is set on this path.
                txtPassword.Clear();
                txtPassword.Focus();
                return;
            }

            // Context and principal are both set before the licence request and are not reset here
            // if the session is refused; that path only calls Logout.
            AppContext.User = user;
            Thread.CurrentPrincipal = user;
            Logger.LogToFile(string.Format("User {0} authenticated.", userName));

            _islicensed = RequestLicenceSession();
            if (_islicensed)
            {
                Logger.LogToFile("Licence session granted.");
                DialogResult = DialogResult.OK;
            }
            else
            {
                user.Logout();
                DialogResult = DialogResult.Cancel;
            }
            // Close runs on both paths, after DialogResult is set, so ShowDialog returns the
            // result chosen above.
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Resetting the flag means a reused form never reports an earlier grant after Cancel.
            _islicensed = false;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Reads the licence server settings, keeps them and a new session token in AppContext
        /// (TOKEN, SERVERMACHINENAME, SERVERPORT, DOMAIN, DOMAINUSERNAME, DOMAINPASSWORD) for the
        /// later session checks, and asks the server for the session.
        /// </summary>
        private bool RequestLicenceSession()
        {
            string reply;
            try
            {
                DataSet settings = POSLicenseHelper.Instance.GetLICSSettings();
                // No table or no row is reported as settings not found, and the server is never
                // contacted.
                if (settings.Tables.Count == 0 || settings.Tables[0].Rows.Count == 0)
                {
                    Logger.LogToFile("No licence settings found.");
                    WindowsHelper.ShowMessage(POSLicenseHelper.Instance.GetErrorDetails(LicenseCodes.SettingsNotFound), MessageBoxIcon.Error);
                    return false;
                }

                // Only the first settings row is used; any further rows are ignored.
                DataRow row = settings.Tables[0].Rows[0];
                string machineName = Convert.ToString(row["MACHINENAME"]);
                string port = Convert.ToString(row["PORT"]);
                string domain = Convert.ToString(row["DOMAIN"]);
                string domainUserName = Convert.ToString(row["DOMAINUSERNAME"]);
                string domainPassword = Convert.ToString(row["DOMAINPASSWORD"]);
                // A fresh token is made for each request; format "N" gives 32 hex digits without
                // hyphens.
                string token = Guid.NewGuid().ToString("N");

                // The settings are stored before CheckSession is called, so they stay in
                // AppContext even when the request throws or is refused.
                AppContext.AddSetting<string>("TOKEN", token);
                AppContext.AddSetting<string>("SERVERMACHINENAME", machineName);
                AppContext.AddSetting<string>("SERVERPORT", port);
                AppContext.AddSetting<string>("DOMAIN", domain);
                AppContext.AddSetting<string>("DOMAINUSERNAME", domainUserName);
                AppContext.AddSetting<string>("DOMAINPASSWORD", domainPassword);

                Logger.LogToFile(string.Format("Requesting licence session from {0}:{1}...", machineName, port));
                reply = POSLicenseHelper.Instance.CheckSession(token, machineName, port, domain, domainUserName, domainPassword);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                // Any exception, whether from reading settings or from CheckSession, is shown with
                // the settings-not-found text followed by the exception message.
                WindowsHelper.ShowMessage(POSLicenseHelper.Instance.GetErrorDetails(LicenseCodes.SettingsNotFound) + "\n\n" + ex.Message, MessageBoxIcon.Error);
                return false;
            }

            Logger.LogToFile("Licence reply: " + reply);
            // Matching is by prefix, so text after the code still counts as granted; a null reply
            // falls through to the error path.
            if (reply != null && reply.StartsWith(LicenseCodes.SessionGranted))
                return true;

            // The code starts as InvalidReply and is parsed from the first three characters only
            // when the reply has at least three: "205 expired" gives 205, and "ab" keeps
            // InvalidReply. "abc" gives 0, because TryParse writes 0 when parsing fails.
            int code = LicenseCodes.InvalidReply;
            if (reply != null && reply.Length >= 3)
                int.TryParse(reply.Substring(0, 3), out code);
            WindowsHelper.ShowMessage(POSLicenseHelper.Instance.GetErrorDetails(code), MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// Builds the controls by hand. AcceptButton makes Enter act as Login, and CancelButton
        /// makes Esc run btnCancel_Click. Login has no DialogResult of its own, so only its handler
        /// decides how the dialog ends.
        /// </summary>
        private void InitializeComponent()
        {
            lblTitle = new Label();
            lblUserName = new Label();
            lblPassword = new Label();
            lblMachine = new Label();
            txtUserName = new TextBox();
            txtPassword = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lblTitle.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblTitle.Location = new Point(12, 12);
            lblTitle.Size = new Size(316, 28);
            lblTitle.Text = "TORDARIX POS";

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

            lblMachine.ForeColor = SystemColors.GrayText;
            lblMachine.Location = new Point(12, 117);
            lblMachine.Size = new Size(316, 18);

            btnOK.Location = new Point(172, 145);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 25);
            btnOK.TabIndex = 2;
            btnOK.Text = "&Login";
            btnOK.Click += new EventHandler(btnOK_Click);

            btnCancel.Location = new Point(253, 145);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 25);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "&Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(340, 182);
            Controls.AddRange(new Control[] { lblTitle, lblUserName, txtUserName, lblPassword, txtPassword, lblMachine, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmLogin";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "TORDARIX POS - Login";
            Load += new EventHandler(frmLogin_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
