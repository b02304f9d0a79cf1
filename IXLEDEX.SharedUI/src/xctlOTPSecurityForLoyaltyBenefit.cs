/*
 * Builds a fixed-position layout: a tab control whose first page holds a mobile number label, a
 * Send OTP button and an OTP box, and whose second page holds a user name box and a masked
 * password box, with OK and Cancel below both pages. The constructor only runs
 * InitializeComponent, and no events are handled here.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.SharedUI
{
    /// <summary>
    /// The loyalty member check driven by OTPSecurityForLoyaltyBenefitPresenter: the first page
    /// sends an OTP to the member's mobile and takes it back; the second takes the name and
    /// password of a user who may override the check.
    /// </summary>
    public class xctlOTPSecurityForLoyaltyBenefit : XtraUserControlBase
    {
        public XtraTabControl xtraTabLoyaltyMemberValidation;
        public XtraTabPage tabOTP;
        public XtraTabPage tabOverride;
        public LabelControl lblMobileNo;
        public LabelControl lblCountryCodeIncluded;
        public SimpleButton btnSendOTP;
        public TextEdit txtEnterOTP;
        public TextEdit txtUserName;
        public TextEdit txtPassword;
        public SimpleButton btnOK;
        public SimpleButton btnCancel;

        public xctlOTPSecurityForLoyaltyBenefit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns an auto-sized label at the given point. Captions made with it are placed on the
        /// pages but not kept in fields.
        /// </summary>
        private static LabelControl NewLabel(string text, int x, int y)
        {
            LabelControl label = new LabelControl();
            label.AutoSize = true;
            label.Location = new Point(x, y);
            label.Text = text;
            return label;
        }

        /// <summary>
        /// Layout is suspended while the controls are built and resumed once all are added. Both
        /// mobile labels start empty, and lblCountryCodeIncluded starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            xtraTabLoyaltyMemberValidation = new XtraTabControl();
            tabOTP = new XtraTabPage();
            tabOverride = new XtraTabPage();
            lblMobileNo = NewLabel("", 110, 15);
            lblCountryCodeIncluded = NewLabel("", 110, 35);
            btnSendOTP = new SimpleButton();
            txtEnterOTP = new TextEdit();
            txtUserName = new TextEdit();
            txtPassword = new TextEdit();
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            SuspendLayout();

            lblMobileNo.Name = "lblMobileNo";
            lblCountryCodeIncluded.Name = "lblCountryCodeIncluded";
            lblCountryCodeIncluded.Visible = false;

            btnSendOTP.Location = new Point(250, 10);
            btnSendOTP.Name = "btnSendOTP";
            btnSendOTP.Size = new Size(100, 25);
            btnSendOTP.TabIndex = 0;
            btnSendOTP.Text = "&Send OTP";

            txtEnterOTP.Location = new Point(110, 48);
            txtEnterOTP.Name = "txtEnterOTP";
            txtEnterOTP.Size = new Size(130, 20);
            txtEnterOTP.TabIndex = 1;

            tabOTP.Name = "tabOTP";
            tabOTP.Text = "OTP";
            tabOTP.Controls.AddRange(new Control[] { NewLabel("Mobile no.:", 12, 15), lblMobileNo, lblCountryCodeIncluded,
                btnSendOTP, NewLabel("OTP:", 12, 51), txtEnterOTP });

            txtUserName.Location = new Point(110, 12);
            txtUserName.Name = "txtUserName";
            txtUserName.Size = new Size(180, 20);
            txtUserName.TabIndex = 0;

            txtPassword.Location = new Point(110, 42);
            txtPassword.Name = "txtPassword";
            txtPassword.Properties.PasswordChar = '*';
            txtPassword.Size = new Size(180, 20);
            txtPassword.TabIndex = 1;

            tabOverride.Name = "tabOverride";
            tabOverride.Text = "Authorization";
            tabOverride.Controls.AddRange(new Control[] { NewLabel("User name:", 12, 15), txtUserName,
                NewLabel("Password:", 12, 45), txtPassword });

            xtraTabLoyaltyMemberValidation.Location = new Point(8, 8);
            xtraTabLoyaltyMemberValidation.Name = "xtraTabLoyaltyMemberValidation";
            xtraTabLoyaltyMemberValidation.Size = new Size(370, 130);
            xtraTabLoyaltyMemberValidation.TabIndex = 0;
            xtraTabLoyaltyMemberValidation.TabPages.AddRange(new XtraTabPage[] { tabOTP, tabOverride });

            btnOK.Location = new Point(198, 146);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(85, 28);
            btnOK.TabIndex = 1;
            btnOK.Text = "&OK";

            btnCancel.Location = new Point(293, 146);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(85, 28);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "&Cancel";

            Controls.AddRange(new Control[] { xtraTabLoyaltyMemberValidation, btnOK, btnCancel });
            Name = "xctlOTPSecurityForLoyaltyBenefit";
            Size = new Size(386, 184);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
