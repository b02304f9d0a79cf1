/*
 * Runs a loyalty points redemption dialog through EasyRewardIntegrator: check available points,
 * send a redemption request that returns a discount and produces an OTP, confirm that OTP, or
 * release a redemption. _OTPStatus starts at SP, becomes VP after a successful request or resend,
 * and becomes VD after confirmation, which changes what Proceed and Cancel do. After confirmation,
 * the OTP, pseudo number, points and discount are stored in AppContext under
 * "EasyRewardzSettings". That entry is how the result leaves the dialog and how a second redeem is
 * refused. Every integrator call is preceded by LoadSettings and reports failure through an out
 * retMessage, where an empty string means success.
 */
using System;
using System.Windows.Forms;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.SharedUI;
using Microsoft.Practices.Unity;
using Operations = IXLEDEX.POS.Invoice.Business.Operations;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using IXLEDEX.CrystalReports;
using NPOS.LicenseHelper;
using IXLEDEX.POS.Terminal.Business;

using VeldeBex;
using AppContext = VeldeBex.AppContext;
using IXLEDEX.DepRefBill;
using IXLEDEX.Common;
using IXLEDEX.POS.Invoice.UI.Presenter;

namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    public class ERRedemptionPresenter : PresenterBase
    {
        #region "Fields"
        /// <summary>
        /// Same object as base.UI, typed so the handlers can reach its text boxes, labels and
        /// buttons.
        /// </summary>
        private xctlERRedemption _ui = null;
        private IInvoice _invoice = null;
        /// <summary>
        /// Shared by the check, proceed and redeem handlers. The clear handler resolves its own
        /// integrator instead.
        /// </summary>
        private EasyRewardIntegrator _ERIntegrator = null;
        /// <summary>
        /// Resolved once per dialog, then filled and published to AppContext only when an OTP is
        /// confirmed.
        /// </summary>
        private EasyRewardzSettings _ERSettings = null;
        /// <summary>
        /// Sent as the bill amount with the first redemption request only.
        /// </summary>
        decimal _netPayable;
        /// <summary>
        /// Used for the request, confirmation and points check. Clear uses the invoice customer's
        /// mobile number instead.
        /// </summary>
        string _mobileNo;
        string _OTP;
        /// <summary>
        /// Identifies one redemption across request, confirm, resend and release. It is a new GUID
        /// in "N" format (32 hex digits, no hyphens) for each first-request attempt.
        /// </summary>
        string _pseudoNumber;
        private decimal _benefitPoints;
        private decimal _benefitDiscountAmount;
        private decimal _availablePoints;
        /// <summary>
        /// SP until a request succeeds, VP while an OTP is pending, VD once confirmed.
        /// </summary>
        private OTPStatus _OTPStatus;
        /// <summary>
        /// Guards the first request; see the comments in xctlProceedToRedeem_Click.
        /// </summary>
        private bool _isSent = false;
        #endregion

        #region "Constructor"
        public ERRedemptionPresenter(decimal netPayable, string transactionCode, string mobileNo)
        {
            //Initialize UI
            base.UI = new xctlERRedemption();
            _ui = (xctlERRedemption)base.UI;
            _netPayable = netPayable;
            _mobileNo = mobileNo;

            //Resolve component classes
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _ERIntegrator = Unity.Instance.Resolve<EasyRewardIntegrator>();
            _ERSettings = Unity.Instance.Resolve<EasyRewardzSettings>();

            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            _ui.xctlProceedToRedeem.Click += new EventHandler(xctlProceedToRedeem_Click);
            _ui.xctlRedeem.Click += new EventHandler(xctlRedeem_Click);
            _ui.xctlCheckPoints.Click += new EventHandler(xctlCheckPoints_Click);
            this._ui.xctlClearRedemption.Click += new EventHandler(xctlClearRedemption_Click);
            // A new dialog always starts by sending a fresh request rather than a resend.
            _OTPStatus = OTPStatus.SP;
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// Filled only after a successful confirmation and emptied again by Clear.
        /// </summary>
        public string OTP 
        {
            get { return _OTP; }
            set 
            {
                _OTP = value;
            }
        }

        public string PseudoNumber 
        {
            get { return _pseudoNumber; }
            set { _pseudoNumber = value; }
        }

        /// <summary>
        /// Taken from the points box on every Proceed click, not on Redeem, so editing the box
        /// after proceeding does not change what is stored.
        /// </summary>
        public decimal BenefitPoints 
        {
            get { return _benefitPoints; }
            set { _benefitPoints = value; }
        }

        /// <summary>
        /// Set only from the first successful request. A resend leaves it unchanged.
        /// </summary>
        public decimal BenefitDiscountAmount 
        {
            get { return _benefitDiscountAmount; }
            set { _benefitDiscountAmount = value; }
        }

        /// <summary>
        /// Overwritten by every points check, including one that returns a failure message.
        /// </summary>
        public decimal AvailablePoints 
        {
            get { return _availablePoints; }
            set { _availablePoints = value; }
        }
        #endregion

        #region "Event Handlers"
        void xctlRedeem_Click(object sender, EventArgs e)
        {
            try
            {
                //Check if ER settings exists. This means points are already submitted. User cant submit twice.
                if (AppContext.HasSettings<string>("EasyRewardzSettings"))
                {
                    // Only a stored discount above zero blocks a new redeem. A stored entry with
                    // zero discount lets the flow continue.
                    if (AppContext.GetSetting<EasyRewardzSettings>("EasyRewardzSettings").BenefitDiscountAmount > 0)
                    {
                        WindowsHelper.ShowMessage("Redemption is initiated. Can not redeem again.", MessageBoxIcon.Error, MessageBoxButtons.OK);
                        return;
                    }
                }
                    
                // Both boxes are checked for presence only. The points text is not parsed here,
                // because the stored points come from BenefitPoints.
                if (string.IsNullOrEmpty(_ui.xctlPointsToRedeem.Text))
                {
                    WindowsHelper.ShowMessage("Provide points to redeem.", MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return;
                }
                if (string.IsNullOrEmpty(_ui.xctlOTP.Text))
                {
                    WindowsHelper.ShowMessage("Provide OTP to proceed.", MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return;
                }

                //Call OTP confirmation
                string retMessage = string.Empty;
                Logger.LogToFile(string.Format("Going to load ER settings..."));

                _ERIntegrator.LoadSettings();
                Logger.LogToFile(string.Format("ER settings are loaded."));

                // Day, abbreviated month name and four-digit year, formatted with the current
                // culture. The same format is used in every handler.
                string postingDate = AppContext.CurrentDate.ToString("dd MMM yyyy");
                
                // Confirms the PseudoNumber from the last successful Proceed together with the OTP
                // the cashier typed.
                _ERIntegrator.ConfirmOTP(PseudoNumber, postingDate, _mobileNo, this._ui.xctlOTP.Text, out retMessage);
                if (string.IsNullOrEmpty(retMessage))
                {

                    //Set OTP
                    OTP = _ui.xctlOTP.Text;
                    // The settings object carries the confirmed values out of the dialog once it
                    // is placed in AppContext below.
                    _ERSettings.OTP = OTP;
                    _ERSettings.PseudoNumber = PseudoNumber;
                    _ERSettings.BenefitPoints = BenefitPoints;
                    _ERSettings.BenefitDiscountAmount = BenefitDiscountAmount;
                    // VD stops the Cancel click below from showing the pending-OTP warning.
                    _OTPStatus = OTPStatus.VD;

                    // Removing first leaves a single, fresh entry under the key.
                    AppContext.RemoveSetting<EasyRewardzSettings>("EasyRewardzSettings");
                    AppContext.AddSetting<EasyRewardzSettings>("EasyRewardzSettings", _ERSettings);

                    // Closing goes through the Cancel handler, so even a confirmed redemption ends
                    // with DialogResult.Cancel. Callers learn the outcome from the AppContext
                    // entry, not from the result.
                    _ui.btnCancel.PerformClick();
                }
                else
                {
                    //Ask to continue
                    if (WindowsHelper.ShowMessage("OTP confirmation is failed. Points can not be redeemed." + Environment.NewLine + "Reason: " + retMessage + Environment.NewLine + "Do you want to continue?", MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // On Yes, any stored redemption is dropped and the dialog closes. The
                        // status is still VP, so the Cancel handler asks once more before closing.
                        // On No, the dialog stays open for another OTP.
                        AppContext.RemoveSetting<EasyRewardzSettings>("EasyRewardzSettings");
                        _ui.btnCancel.PerformClick();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and shown. The dialog stays open with its state unchanged.
                Logger.LogToFile(ex.Message);
                WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Sends the redemption request when in SP, or resends the OTP when in VP. The points must
        /// be positive and the bill must have items. Non-numeric text is rejected before the try
        /// block.
        /// </summary>
        void xctlProceedToRedeem_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_ui.xctlPointsToRedeem.Text))
            {
                WindowsHelper.ShowMessage("Provide points to redeem.",MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            // A bill with no items cannot carry a redemption, so the request is refused before any
            // integrator call.
            if (_invoice.POSBillItems.Rows.Count==0)
            {
                WindowsHelper.ShowMessage("Select item to redeem points.", MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            decimal pointsToRedeem;
            // For example, "abc", "0" and "-5" are all rejected here, so the Convert.ToDecimal
            // below only sees positive numbers.
            if (!decimal.TryParse(_ui.xctlPointsToRedeem.Text, out pointsToRedeem) || pointsToRedeem <= 0)
            {
                WindowsHelper.ShowMessage("Points to redeem can not be zero or negative.", MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            try
            {
                // For any other loyalty provider, nothing happens after validation. The finally
                // block still runs.
                if (_invoice.ThirdPartyLoyalty == IXLEDEX.POS.Invoice.Business.ThirdPartyLoyalty.EasyRewardz)
                {
                    string retMessage = string.Empty;
                    Logger.LogToFile(string.Format("Going to load ER settings..."));

                    _ERIntegrator.LoadSettings();
                    Logger.LogToFile(string.Format("ER settings are loaded."));

                    string postingDate = AppContext.CurrentDate.ToString("dd MMM yyyy");

                    //Discount amount should be retrieve from web service. Its a calculated amount by ER.
                    BenefitPoints = Convert.ToDecimal(this._ui.xctlPointsToRedeem.Text);
                    decimal benefitAmount = 0;

                    if (_OTPStatus == OTPStatus.SP)
                    {

                        // _isSent makes sure the first request goes out once per dialog. If that
                        // request fails, the status stays SP and a later click sends it again.
                        if (!_isSent)
                        {
                            // Each retry after a failed first request gets a new PseudoNumber,
                            // because the GUID is generated inside this block.
                            SplashScreenManager.ShowForm(_ui.FindForm(), typeof(WaitForm1), true, true, false);
                            SplashScreenManager.Default.SetWaitFormDescription("Submitting OTP request.");


                            //Generate pseudo number
                            PseudoNumber = Guid.NewGuid().ToString("N");
                            Logger.LogToFile(string.Format("PseudoNumber - " + PseudoNumber));
                            // The flag is set only after the call succeeds, so a failed request
                            // can be sent again.
                            _ERIntegrator.CheckForEasyPointsRedemption(PseudoNumber, postingDate, "Bill of sale period", _netPayable, _mobileNo,
                                                                       postingDate, BenefitPoints, out benefitAmount, out retMessage);
                            _isSent = string.IsNullOrEmpty(retMessage);
                        }
                    }
                    else
                    {
                        // Any status other than SP means an OTP was already issued. The cashier
                        // must agree before it is replaced, and No returns with no call made.
                        if (WindowsHelper.ShowMessage("This will generate a new OTP. Do you want to continue?", MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            return;

                        SplashScreenManager.ShowForm(_ui.FindForm(), typeof(WaitForm1), true, true, false);
                        SplashScreenManager.Default.SetWaitFormDescription("Submitting OTP request.");

                        // Keeps the existing PseudoNumber. benefitAmount stays 0 and is not
                        // applied, because the discount is only taken in the SP branch.
                        _ERIntegrator.ResendOTP(PseudoNumber, postingDate, out retMessage);
                    }
                    // Processes pending window messages so the wait form and dialog repaint before
                    // the result is handled.
                    Application.DoEvents();

                    if (!string.IsNullOrEmpty(retMessage))
                    {
                        // The wait form is closed before the message box so the box is not left
                        // behind it. The finally block closes it again.
                        SplashScreenManager.CloseForm(false);
                        WindowsHelper.ShowMessage(retMessage, MessageBoxIcon.Error, MessageBoxButtons.OK);
                    }
                    else
                    {
                        // Trace: a first request for 100 points that returns 50 sets the discount
                        // to 50. A later resend keeps 50.
                        if (_OTPStatus == OTPStatus.SP)
                            BenefitDiscountAmount = benefitAmount;
                        _OTPStatus = OTPStatus.VP;
                        // After this, every click takes the resend branch for as long as the
                        // dialog stays open.
                        _ui.xctlProceedToRedeem.Text = "Resend OTP";
                    }
                }
            }
            catch (Exception ex)
            {
                SplashScreenManager.CloseForm(false);
                Logger.LogToFile(ex.Message);
                WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
            finally
            {
                // Runs on every path, including the early return when the resend is declined.
                SplashScreenManager.CloseForm(false);
            }
        }

        void xctlCheckPoints_Click(object sender, EventArgs e)
        {
            try
            {
                if (_invoice.ThirdPartyLoyalty == IXLEDEX.POS.Invoice.Business.ThirdPartyLoyalty.EasyRewardz)
                {
                    SplashScreenManager.ShowForm(_ui.FindForm(), typeof(WaitForm1), true, true, false);
                    SplashScreenManager.Default.SetWaitFormDescription("Checking available points.");

                    string retMessage = string.Empty;
                    decimal availablePoints = 0;

                    Logger.LogToFile(string.Format("Going to load ER settings..."));
                    _ERIntegrator.LoadSettings();
                    Logger.LogToFile(string.Format("ER settings are loaded."));

                    // The out value is assigned by the integrator even when retMessage reports a
                    // failure. It is shown as is.
                    _ERIntegrator.CheckAvailablePointsToRedeem(_mobileNo, out availablePoints, out retMessage);
                    AvailablePoints = availablePoints;
                    _ui.xctllblAvailablePoints.Text = availablePoints.ToString();
                    Application.DoEvents();

                    // On failure, the cashier may retry. Yes re-enters this handler through
                    // PerformClick, nesting one call per retry until a check succeeds or No is
                    // chosen.
                    if (!string.IsNullOrEmpty(retMessage))
                    {
                        SplashScreenManager.CloseForm(false);
                        Logger.LogToFile(retMessage);

                        string message = retMessage + Environment.NewLine + Environment.NewLine + "The system failed to retrieve the required information. Do you want to retry?";
                        if (WindowsHelper.ShowMessage(message, MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            this._ui.xctlCheckPoints.PerformClick();
                        }
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // Exceptions offer the same retry as a reported failure, and retrying re-enters
                // this handler the same way.
                SplashScreenManager.CloseForm(false);
                Logger.LogToFile(ex.Message);
                string message = ex.Message + Environment.NewLine + Environment.NewLine + "The system failed to retrieve the required information. Do you want to retry?";
                if (WindowsHelper.ShowMessage(message, MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    this._ui.xctlCheckPoints.PerformClick();
                }
            }
            finally
            {
                // Closes the wait form whether the check succeeded, failed or threw.
                SplashScreenManager.CloseForm(false);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // The warning appears only while an OTP is pending (VP). In SP or VD, the dialog
                // closes at once.
                if (_OTPStatus == OTPStatus.VP)
                {
                    if (WindowsHelper.ShowMessage("An OTP has been generated for this transaction but the transaction is not complete. If you close the window now, the last generated OTP will be discarded."
                        + Environment.NewLine + " Are you sure you want to exit?", MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        return;
                    }
                }

                // Also reached from the redeem handler through PerformClick, so every close
                // through this button ends with Cancel.
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // The exception policy decides whether the error is rethrown, and the bare throw
                // keeps the stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        /// <summary>
        /// Escape closes the form directly, without the pending-OTP warning in btnCancel_Click.
        /// </summary>
        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }

        void xctlClearRedemption_Click(object sender, EventArgs e)
        {
            try
            {
                string errorMessage = string.Empty;
                string receiptNumber = string.Empty;
                string postingDate = AppContext.CurrentDate.ToString("dd MMM yyyy");
                string retMessage = string.Empty;

                // Nothing is cleared or released unless the cashier answers Yes.
                if (WindowsHelper.ShowMessage("Redemption amount will be released if you clear redemption. Do you want to continue?", MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    //Clear setting
                    if(AppContext.HasSettings<EasyRewardzSettings>("EasyRewardzSettings"))
                        AppContext.RemoveSetting<EasyRewardzSettings>("EasyRewardzSettings");
                    //Get integrator
                    EasyRewardIntegrator integrator = Unity.Instance.Resolve<IXLEDEX.Common.EasyRewardIntegrator>();
                    
                    //Load integrator settings
                    Logger.LogToFile("Loading EasyRewardz settings...");
                    // The separately resolved integrator still needs LoadSettings before it is
                    // called, as in the other handlers.
                    integrator.LoadSettings();
                    Logger.LogToFile("EasyRewardz settings are loaded.");

                    //Release points
                    Logger.LogToFile("Releasing EasyRewardz redemption points...");
                    // Releases the redemption tied to the last PseudoNumber, using the invoice
                    // customer's mobile number rather than the one given to the constructor.
                    integrator.ReleaseRedemptionPoints(PseudoNumber, postingDate, _invoice.Customer.Mobile, out retMessage);                    
                    Logger.LogToFile("EasyRewardz redemption points redeemed...");
                    
                    // A failed release is only logged. The local clearing below still runs.
                    if(!string.IsNullOrEmpty(retMessage))
                        Logger.LogToFile("Redeemed points could not be released." + Environment.NewLine + "Reason: "+ retMessage);
                    else
                        Logger.LogToFile("Redeemed points released successfully.");

                    // The mode is trimmed and upper-cased first, so " mop " also matches.
                    if (_invoice.RedemptionMode.ToUpper().Trim() == "MOP")
                        _invoice.ClearERRedemptionMOP();
                    // Points and OTP are reset, but _OTPStatus, PseudoNumber and
                    // BenefitDiscountAmount are kept. After a successful request, the next Proceed
                    // therefore takes the resend branch.
                    _ui.xctlPointsToRedeem.Text = string.Empty;
                    BenefitPoints = 0;

                    _ui.xctlOTP.Text = string.Empty;
                    OTP = string.Empty;
                }
            }
            catch (Exception ex)
            {
                // The exception policy decides whether the error is rethrown.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
      #endregion 
    }
}
