using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.Business;

namespace IXLEDEX.POS.Invoice.UI
{
    /// <summary>
    /// The switch user dialog InvoicePresentation opens, written from its call (made with the
    /// login user's id, name and full name, shown modally) and the invoice's SwitchUser and
    /// SwitchToLoginUser: a user name and password switch the bill to another user, or the bill
    /// goes back to the login user. Laid out plainly.
    /// </summary>
    public class SwitchUserUI : Form
    {
        private int _loginUserId;
        private string _loginUserName;
        private Label lblLoginUser;
        private Label lblCaptionUserName;
        private Label lblCaptionPassword;
        private TextBox txtUserName;
        private TextBox txtPassword;
        private Button btnSwitch;
        private Button btnLoginUser;
        private Button btnCancel;
        private FlowLayoutPanel pnlFields;
        private FlowLayoutPanel pnlButtons;

        public SwitchUserUI(int loginUserId, string loginUserName, string loginUserFullName)
        {
            InitializeComponent();
            _loginUserId = loginUserId;
            _loginUserName = loginUserName;
            lblLoginUser.Text = "Login user: " + loginUserFullName + " (" + loginUserName + ")";
        }

        private void InitializeComponent()
        {
            lblLoginUser = new Label();
            lblCaptionUserName = new Label();
            lblCaptionPassword = new Label();
            txtUserName = new TextBox();
            txtPassword = new TextBox();
            btnSwitch = new Button();
            btnLoginUser = new Button();
            btnCancel = new Button();
            pnlFields = new FlowLayoutPanel();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            lblLoginUser.AutoSize = true;
            lblLoginUser.Dock = DockStyle.Top;
            lblLoginUser.Padding = new Padding(3, 6, 0, 6);
            lblCaptionUserName.AutoSize = true;
            lblCaptionUserName.Margin = new Padding(3, 6, 0, 0);
            lblCaptionUserName.Text = "User Name:";
            txtUserName.Name = "txtUserName";
            txtUserName.Size = new Size(150, 20);
            lblCaptionPassword.AutoSize = true;
            lblCaptionPassword.Margin = new Padding(3, 6, 0, 0);
            lblCaptionPassword.Text = "Password:";
            txtPassword.Name = "txtPassword";
            txtPassword.Size = new Size(150, 20);
            txtPassword.UseSystemPasswordChar = true;
            btnSwitch.Name = "btnSwitch";
            btnSwitch.Size = new Size(110, 30);
            btnSwitch.Text = "Switch";
            btnSwitch.Click += new EventHandler(btnSwitch_Click);
            btnLoginUser.Name = "btnLoginUser";
            btnLoginUser.Size = new Size(110, 30);
            btnLoginUser.Text = "Login User";
            btnLoginUser.Click += new EventHandler(btnLoginUser_Click);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(110, 30);
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            pnlFields.Dock = DockStyle.Fill;
            pnlFields.Controls.AddRange(new Control[] { lblCaptionUserName, txtUserName, lblCaptionPassword, txtPassword });
            pnlButtons.AutoSize = true;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnLoginUser, btnSwitch });

            Controls.AddRange(new Control[] { pnlFields, lblLoginUser, pnlButtons });
            AcceptButton = btnSwitch;
            Name = "SwitchUserUI";
            Text = "Switch User";
            ClientSize = new Size(480, 150);
            ResumeLayout(false);
            PerformLayout();
        }

        private void btnSwitch_Click(object sender, EventArgs e)
        {
            try
            {
                VeldeBex.Unity.Instance.Resolve<IInvoice>().SwitchUser(txtUserName.Text, txtPassword.Text);
                Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnLoginUser_Click(object sender, EventArgs e)
        {
            try
            {
                VeldeBex.Unity.Instance.Resolve<IInvoice>().SwitchToLoginUser();
                Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
