/*
 * Runs a loyalty-member check dialog that can be passed in two ways: with a one-time password sent
 * by SMS, or with the user name and password of a user allowed to override it. The constructor
 * wires the view's buttons and keys, works out the number to text, and locks the OTP box.
 * btnSendOTP_Click draws the code once, sends it through the configured gateway and unlocks the
 * box. btnOK_Click checks whichever tab is selected, and on success sets MemberIsValid and closes
 * the host form with OK. The caller then reads MemberIsValid, OTP and OTPAuthorizedById.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.SharedBusiness.Business;
using System.Linq;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.SharedUI.Presenter
{
    public class OTPSecurityForLoyaltyBenefitPresenter : PresenterBase
    {
        /// <summary>
        /// Same object as the base UI property, held with its concrete type so the view's controls
        /// can be reached without casting each time.
        /// </summary>
        private xctlOTPSecurityForLoyaltyBenefit _ui = null;
        /// <summary>
        /// Set after the first send attempt, whether it worked or not; from then on each click
        /// resends the same OTP instead of drawing a new one.
        /// </summary>
        private bool _resendOTP = false;
        /// <summary>
        /// Chooses the wording of the cancel warning and of the SMS: loyalty discount when true,
        /// point redemption when false.
        /// </summary>
        private bool _calledFromCardTaggingModule = false;
        /// <summary>
        /// Number the SMS goes to; it may carry the gateway's country prefix, as worked out in the
        /// constructor.
        /// </summary>
        private string _customerMobileNo;
        private bool _countrycodeIncluded;
        private LoyaltyMemberAuthorizationModel _loyaltyMember;

        public OTPSecurityForLoyaltyBenefitPresenter(bool calledFromCardTaggingModule, string customerMobileNo)
        {
            UI = new xctlOTPSecurityForLoyaltyBenefit();
            _ui = (xctlOTPSecurityForLoyaltyBenefit)UI;
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.KeyDown += new System.Windows.Forms.KeyEventHandler(this._ui_KeyDown);
            _ui.btnOK.Click += new EventHandler(btnOK_Click);
            _ui.btnSendOTP.Click += new EventHandler(btnSendOTP_Click);
            _ui.lblMobileNo.Text = customerMobileNo;
            _ui.txtEnterOTP.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEnterOTP_KeyPress);
            // The OTP box stays read-only until a send succeeds, so nothing can be typed before a
            // code has gone out.
            _ui.txtEnterOTP.Properties.ReadOnly = true;
            _loyaltyMember = new LoyaltyMemberAuthorizationModel();
            _calledFromCardTaggingModule = calledFromCardTaggingModule;
            _countrycodeIncluded = false;
            // The setting is optional; when the key is absent, the number is used as given.
            if (AppContext.AppSettings.Settings.AllKeys.Contains("CountryCodeIncluded"))
                _countrycodeIncluded = DBValueToCLRConverter.ToBoolean(AppContext.AppSettings.Settings["CountryCodeIncluded"].Value);
            _ui.lblCountryCodeIncluded.Text = _countrycodeIncluded.ToString();
            // With country codes on, a 10-digit number gets the gateway's CountryPrefix in front
            // (prefix 44 plus a 10-digit number gives 12 digits). A longer number is kept as it
            // is, and a shorter one leaves _customerMobileNo null.
            if (_countrycodeIncluded)
            {
                if(customerMobileNo.Length == 10)
                    _customerMobileNo = DBValueToCLRConverter.ToString(AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").CountryPrefix, string.Empty) + customerMobileNo;
                else if (customerMobileNo.Length > 10)
                    _customerMobileNo = customerMobileNo;
            }
            else
                _customerMobileNo = customerMobileNo;
            // Replaces the raw number set earlier, so the label shows exactly the number that will
            // be texted.
            _ui.lblMobileNo.Text = _customerMobileNo;
            _ui.xtraTabLoyaltyMemberValidation.Focus();
        }
        /// <summary>
        /// True only after btnOK_Click passes its checks; set back to false if that handler throws.
        /// </summary>
        public bool MemberIsValid { get; private set; }
        /// <summary>
        /// Null until the first Send OTP click; after that it holds one six-digit code that every
        /// resend reuses.
        /// </summary>
        public int? OTP { get; private set; }
        /// <summary>
        /// Filled only when the override tab is used; stays null for OTP validation.
        /// </summary>
        public int? OTPAuthorizedById { get; private set; }
        private void btnOK_Click(object sender, System.EventArgs e)
       {
            try
            {
                // Tab 0 checks the SMS code; tab 1 checks the credentials of a user allowed to
                // override it.
                if (_ui.xtraTabLoyaltyMemberValidation.SelectedTabPageIndex == 0)
                {
                    // Check valid OTP
                    if (string.IsNullOrEmpty(_ui.txtEnterOTP.Text))
                    {
                        WindowsHelper.ShowMessage("Please enter OTP.", MessageBoxIcon.Error);
                        return;
                    }
                    // The stored code is turned into text and compared with the entry exactly as
                    // typed, so "123456 " with a trailing space fails.
                    if (string.Compare(DBValueToCLRConverter.ToString(OTP, ""), _ui.txtEnterOTP.Text) != 0)
                    {
                        WindowsHelper.ShowMessage("This is not a valid OTP. Retry using a valid OTP.", MessageBoxIcon.Error);
                        _ui.txtEnterOTP.Focus();
                        _ui.txtEnterOTP.SelectAll();
                        return;
                    }
                }
                else if (_ui.xtraTabLoyaltyMemberValidation.SelectedTabPageIndex == 1)
                {
                    // Check user credentials
                    if (string.IsNullOrEmpty(_ui.txtUserName.Text))
                    {
                        WindowsHelper.ShowMessage("Please enter user name.", MessageBoxIcon.Error);
                        return;
                    }
                    if (string.IsNullOrEmpty(_ui.txtPassword.Text))
                    {
                        WindowsHelper.ShowMessage("Please enter password.", MessageBoxIcon.Error);
                        return;
                    }
                    string reason = string.Empty;
                    int? authorizedById = null;
                    // The model gives back the reason text shown on failure and, on success, the
                    // id of the user who authorized the override.
                    if (!_loyaltyMember.IsUserAuthorizedForOveriddingOTPSecurity(_ui.txtUserName.Text, _ui.txtPassword.Text, out authorizedById, out reason))
                    {
                        WindowsHelper.ShowMessage(reason, MessageBoxIcon.Error);
                        return;
                    }
                    OTPAuthorizedById = authorizedById;
                }
                MemberIsValid = true;
                _ui.FindForm().DialogResult = DialogResult.OK;
                _ui.FindForm().Close();
            }
            catch (Exception)
            {
                // Any unexpected error counts as a failed validation, and the form stays open for
                // another try.
                MemberIsValid = false;
                _ui.txtEnterOTP.Focus();
                _ui.txtEnterOTP.SelectAll();
            }
        }
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Defaults to No, so the dialog stays open unless Yes is chosen.
                DialogResult reTagWeightItem = DialogResult.No;
                if (_calledFromCardTaggingModule)
                    reTagWeightItem = WindowsHelper.ShowMessage("No loyalty benefit can be given to customer in the current bill if you cancels member validation.\nDo you still want to cancel OTP validation?",
                        MessageBoxIcon.Warning, MessageBoxButtons.YesNo);
                else
                    reTagWeightItem = WindowsHelper.ShowMessage("Point benefit cannot be given to customer in the current bill if you cancels member validation.\nDo you still want to cancel OTP validation?",
                        MessageBoxIcon.Warning, MessageBoxButtons.YesNo);
                if (reTagWeightItem == DialogResult.Yes)
                {
                    _ui.FindForm().DialogResult = DialogResult.Cancel;
                    _ui.FindForm().Close();
                }
            }
            catch (Exception exception)
            {
                // Unexpected errors go to the named exception policy, which decides whether to
                // rethrow.
                bool rethrow = ExceptionPolicy.HandleException(exception, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the host form at once, skipping the confirmation prompt that
            // btnCancel_Click shows.
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }
        private void btnSendOTP_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Auto generate OTP
                if (!_resendOTP)
                {
                    // A code is drawn only on the first click, so a resend texts the code the
                    // customer may already have.
                    using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
                    {
                        byte[] bytes = new byte[4];
                        generator.GetBytes(bytes);
                        // The random unsigned value modulo 899999 lies in 0..899998, so OTP lies
                        // in 100000..999998 and always has six digits. For example, 1000000 %
                        // 899999 = 100001, which gives 200001.
                        OTP = 100000 + (int)(BitConverter.ToUInt32(bytes, 0) % 899999);
                    }
                }
                // Send OTP using SMS gateway
                string sms_URL = AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").URL;
                // Without a gateway URL nothing is sent and the box stays read-only. The finally
                // block still switches the button to resend mode, keeping the code already drawn.
                if (string.IsNullOrEmpty(sms_URL))
                {
                    WindowsHelper.ShowMessage("OTP configuration is not proper. Please retry using correct OTP configuration", MessageBoxIcon.Warning);
                    Logger.LogToFile("URL is missing for sending OTP code.");
                    return;
                }
                string message = "";
                if(_calledFromCardTaggingModule)
                    message = $"Dear Customer, your one time password for applying loyalty discount is {OTP}.";
                else
                    message = $"Dear Customer, your one time password for loyalty point redemption is {OTP}.";
                string[] recipients = { _customerMobileNo };
                Logger.LogToFile($"Sending OTP to the recipient '{_customerMobileNo}'.");
                // Every gateway value is read from the same SMSGatewaySettings entry, with 0 as
                // the default for the timeout and ISD values. An exception here skips the unlock
                // below and is reported by the catch.
                string response = SMSSender.Send(
                    message,
                    recipients,
                    sms_URL,
                    AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").UserName,
                    AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").Password,
                    AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").Port,
                    DBValueToCLRConverter.ToString(AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").CountryPrefix, string.Empty),
                    DBValueToCLRConverter.ToInt(AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").HTTPRequestTimeout, 0),
                    DBValueToCLRConverter.ToInt(AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").IncludeISDCode, 0),
                    160,
                    10);
                WindowsHelper.ShowMessage("OTP sent successfully", MessageBoxIcon.Information);
                // Only a send that returns without throwing unlocks the OTP box.
                _ui.txtEnterOTP.Properties.ReadOnly = false;
                _ui.txtEnterOTP.Focus();
                Logger.LogToFile("OTP sent successfully.");
                Logger.LogToFile(response);
            }
            catch (Exception exception)
            {
                Logger.LogError(exception);
                WindowsHelper.ShowMessage($"OTP validation failed.\n\nReason:\n\n{exception.Message}", MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after a success, a missing URL and a failure alike.
                _resendOTP = true;
                _ui.btnSendOTP.Text = "&Resend OTP";
            }
        }
        private void txtEnterOTP_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the OTP box moves focus to OK instead of submitting directly.
            if (e.KeyChar == '\r')
                _ui.btnOK.Focus();
        }
    }
}
