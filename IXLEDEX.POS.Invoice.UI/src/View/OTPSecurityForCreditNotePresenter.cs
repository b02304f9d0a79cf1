using System;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using IXLEDEX.SharedUI;

namespace IXLEDEX.POS.Invoice.UI
{
    /// <summary>
    /// The OTP check before a credit note is redeemed, written from MOPPresentation's calls: it is
    /// made with the customer's mobile number, the credit note, whether its OTP was given at issue
    /// and that OTP; the dialog closes with OK once the code entered matches, and the caller reads
    /// MemberIsValid, OTP and OTPAuthorizedById. Its UI is the shared OTP control of 052.
    /// </summary>
    public class OTPSecurityForCreditNotePresenter : PresenterBase
    {
        private xctlOTPSecurityForLoyaltyBenefit _ui;
        private string _otpCode;

        public OTPSecurityForCreditNotePresenter(string customerMobileNo, string creditNoteNo, bool otpAtTheTimeOfIssue, string OTPCode)
        {
            UI = new xctlOTPSecurityForLoyaltyBenefit();
            _ui = (xctlOTPSecurityForLoyaltyBenefit)UI;
            _ui.lblMobileNo.Text = customerMobileNo;
            _ui.btnOK.Click += new EventHandler(btnOK_Click);
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _otpCode = OTPCode;
        }

        public bool MemberIsValid { get; private set; }
        public int? OTP { get; private set; }
        public int? OTPAuthorizedById { get; private set; }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_ui.txtEnterOTP.Text))
            {
                WindowsHelper.ShowMessage("Please enter OTP.", MessageBoxIcon.Error);
                return;
            }
            if (string.Compare(_otpCode ?? "", _ui.txtEnterOTP.Text) != 0)
            {
                WindowsHelper.ShowMessage("This is not a valid OTP. Retry using a valid OTP.", MessageBoxIcon.Error);
                return;
            }
            int otp;
            if (int.TryParse(_otpCode, out otp))
                OTP = otp;
            MemberIsValid = true;
            _ui.FindForm().DialogResult = DialogResult.OK;
            _ui.FindForm().Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _ui.FindForm().DialogResult = DialogResult.Cancel;
            _ui.FindForm().Close();
        }
    }
}
