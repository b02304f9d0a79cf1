/*
 * Lets a cashier apply a loyalty-service coupon to the current invoice, confirm it with an OTP if
 * needed, clear it, or back out and release it. The redeem handler checks the bill and customer,
 * validates the coupon with the web service through _erIntegrator and builds _erCoupon from the
 * reply plus the store's offer row. RedeemCoupon then reconciles it with any redeemed loyalty
 * points and applies the benefit through IInvoice. An applied coupon lives in the AppContext
 * setting "ERCoupon", shared with the invoice and read back when the dialog reopens. SetUIControls
 * moves the view between three states so the steps run in order.
 */
using System;
using System.Windows.Forms;

using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;

using IXLEDEX.Common;
using IXLEDEX.SharedBusiness;

using IXLEDEX.POS.Invoice.Business;
using System.Data;

using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    /// <summary>
    /// Presenter for the coupon view; the host form's DialogResult is set to Cancel when it is
    /// closed through btnClose.
    /// </summary>
    public class ERCouponRedemptionPresenter : PresenterBase
    {

        // Private objects
        xctlCouponRedemption _ui = null;
        /// <summary>
        /// Invoice resolved from the Unity container, so discounts cleared or applied here change
        /// the bill the caller sees.
        /// </summary>
        IInvoice _invoice = null;
        /// <summary>
        /// Gateway to the loyalty web service; every handler calls LoadSettings on it before making
        /// a service call.
        /// </summary>
        EasyRewardIntegrator _erIntegrator = null;
        /// <summary>
        /// Coupon validated in this dialog session; null until xctlRedeemCoupon_Click builds it,
        /// and read by the OTP, cancel and redeem paths.
        /// </summary>
        EasyRewardzCoupon _erCoupon = null;
        string _pseudoNumber = null;
        string _couponState = null;

        // ctor
        public ERCouponRedemptionPresenter()
        {
            // The view is created here and kept as both base.UI and the typed _ui field, so
            // handlers can reach its controls.
            base.UI = new xctlCouponRedemption();
            _ui = (xctlCouponRedemption)base.UI;
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _erIntegrator = Unity.Instance.Resolve<EasyRewardIntegrator>();
            _erCoupon = null;

            // Close and Escape both end the dialog, but only the button runs the unblock check for
            // an unconfirmed OTP coupon.
            _ui.btnClose.Click += btnCancel_Click;
            _ui.KeyDown += _ui_KeyDown;
            _ui.btnValidateOTP.Click += xctlApply_Click;

            _ui.btnClearCoupon.Click += xctlClearRedemption_Click;
            _ui.btnRedeemCoupon.Click += xctlRedeemCoupon_Click;

            // If ER coupon is already applied then display that coupon.
            if (AppContext.HasSettings<EasyRewardzCoupon>("ERCoupon"))
            {
                // A coupon applied earlier is only shown here; _erCoupon stays null, so OTP
                // validation reports no coupon and Close does not try to unblock it.
                EasyRewardzCoupon erCoupon = AppContext.GetSetting<EasyRewardzCoupon>("ERCoupon");
                _ui.txtCouponCode.Text = erCoupon.CouponCode;
                _ui.txtOTP.Text = erCoupon.OTP;
                _ui.lblAppliedCouponCode.Text = erCoupon.CouponCode;
                _ui.lblAppliedCouponDescription.Text = erCoupon.ERCouponOffer.Description;
                SetUIControls(RedemptionStates.CouponLoaded);
            }
            else
                SetUIControls(RedemptionStates.Redeem);
        }

        /// <summary>
        /// Runs the checks in order from cheapest to costliest: local input and bill state first,
        /// then the web service. It either stops in the OTP state or applies the coupon at once,
        /// and any exception ends in a logged failure message.
        /// </summary>
        private void xctlRedeemCoupon_Click(object sender, EventArgs e)
        {
            try
            {
                // The code is trimmed only for this emptiness check; the raw text box value is
                // what is sent for validation.
                if (String.IsNullOrEmpty(_ui.txtCouponCode.Text.Trim()))
                {
                    WindowsHelper.ShowMessage("Please enter coupon code.", System.Windows.Forms.MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }

                // Check whether EasyRewardz is configured for the store thru which bill is being taken.
                if (_invoice.ThirdPartyLoyalty != ThirdPartyLoyalty.EasyRewardz)
                {
                    WindowsHelper.ShowMessage("Cannot proceed. EasyRewardz is not configured for this store.", System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }

                // Check if customer is tagged for this bill.
                if (!_invoice.Customer.HasValue)
                {
                    WindowsHelper.ShowMessage("Tordarix POS - Error\n\nCannot proceed. Customer has not been tagged for this transaction. ", System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }

                // Check whether net payable is greater than 0.
                if (_invoice.NetPayable <= 0)
                {
                    WindowsHelper.ShowMessage("'EasyRewardz' coupon redemption is not possible when net payable is less than or equals to zero.", System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }

                // Check for internet connection
                if (!IsInternetConnectionAvailable())
                {
                    WindowsHelper.ShowMessage("Internet connection is absent in terminal PC. Please try with a stable internet connection.", System.Windows.Forms.MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }

                // Check if manual discounts or other promotion exists in this bill. Inform user that these will be cleared and ask for confirmation.
                if (_invoice.MDiscountAmt > 0 || !String.IsNullOrEmpty(_invoice.PromoCode))
                {
                    if (WindowsHelper.ShowMessage(string.Format("Bill level promo and bill level discount would be cleared if coupon is redeemed. Do you want to proceed?"),
                                                                    System.Windows.Forms.MessageBoxIcon.Hand, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Clear bill-lever discounts
                        if (_invoice.MDiscountAmt > 0)
                            _invoice.ClearBillLevelDiscount();

                        if (!String.IsNullOrEmpty(_invoice.PromoCode))
                            _invoice.ClearPromotions(Business.Promotion.PromotionScopes.Bill);
                    }
                    else
                    {
                        return;
                    }
                }

                string errMsg = string.Empty;

                Logger.LogToFile(string.Format("Going to load ER settings..."));
                // Settings are loaded before TestService, so the availability test uses the
                // current configuration.
                _erIntegrator.LoadSettings();
                Logger.LogToFile(string.Format("ER settings are loaded."));

                // Check for web service availability
                string AvailabilityErrorDetails = "";
                // TestService returns its failure reason through the out parameter, and that
                // reason is shown to the cashier.
                if (!_erIntegrator.TestService(out AvailabilityErrorDetails))
                {
                    WindowsHelper.ShowMessage(string.Format("Easyrewardz web service is not available.\n\nReason: {0}", AvailabilityErrorDetails), System.Windows.Forms.MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }

                // Defaults for the ValidateCoupon out values, which overwrites them when the call
                // returns.
                string activityId = "";
                int discountType = 0;
                decimal benefitDiscountValue = 0;
                int minRedemptionValue = 0;
                int allowAggregateRedemption = 0;
                int allowRedemption = 0;
                string promoCode = String.Empty;
                decimal maxDiscountCapping = 0;

                // Validate coupon
                _erIntegrator.ValidateCoupon(
                    _invoice.Customer.Mobile,
                    AppContext.CurrentDate.ToString("dd MMM yyyy"),
                    0,
                    _ui.txtCouponCode.Text,
                    out errMsg,
                    out activityId,
                    out discountType,
                    out benefitDiscountValue,
                    out minRedemptionValue,
                    out allowAggregateRedemption,
                    out allowRedemption,
                    out promoCode,
                    out maxDiscountCapping
                );

                // A non-empty errMsg is the only failure signal from ValidateCoupon; the other out
                // values are not checked for sense.
                if (!String.IsNullOrEmpty(errMsg))
                {
                    WindowsHelper.ShowMessage(string.Format("Invalid coupon. Reason : {0}", errMsg), System.Windows.Forms.MessageBoxIcon.Hand);
                    Logger.LogToFile("Coupon validation failed. " + Environment.NewLine + "Reason: " + errMsg);
                    return;
                }

                // Check if the coupon's discount type is supported.
                if (discountType != 0 && discountType != 1 && discountType != 2)
                {
                    WindowsHelper.ShowMessage(string.Format("TP Loyalty Partner - Error \n\nCoupon definition is not valid as the redemption mode is not supported. ", discountType), System.Windows.Forms.MessageBoxIcon.Hand);
                    Logger.LogToFile(string.Format("Coupon validation failed. " + Environment.NewLine + "Reason: DiscountType {0} is not supported.", discountType));
                    return;
                }

                Logger.LogToFile("Coupon validation at ER end successful. Checking whether TORDARIX configuration is available for this coupon...");

                // Check if configuration is available in the store to handle the coupon.
                DataSet ds = _invoice.GetERCouponOfferData(promoCode);

                if (ds.Tables[0].Rows.Count == 0)
                {
                    WindowsHelper.ShowMessage(string.Format("TORDARIX configuration for this Coupon (PromoCode = '{0}') is missing in this store. Please contact EasyRewardz support.", promoCode),
                        System.Windows.Forms.MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }

                DataSet dsCouponAssortments = _invoice.GetERCouponAssortments(promoCode);
                // The coupon counts as assortment-based when at least one assortment row exists
                // for the promo code.
                bool IsAssortment = dsCouponAssortments.Tables[0].Rows.Count > 0;

                // Only the first offer row is read, and each missing database value falls back to
                // 0 or an empty string.
                EasyRewardzCouponOffer erCouponOffer = new EasyRewardzCouponOffer
                {
                    AllowOnPromoItems = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["AllowRedOnPromoItem"], 0),
                    CouponOfferId = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CouponOfferId"], ""),
                    Description = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Description"], ""),
                    IsExtinct = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["IsExtinct"], 0),
                    IssueType = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["IssueType"], ""),
                    MinimumRedemptionValue = DBValueToCLRConverter.ToNullableInt(ds.Tables[0].Rows[0]["MinimumRedValue"]) == null ? (decimal?)null : (decimal)DBValueToCLRConverter.ToNullableInt(ds.Tables[0].Rows[0]["MinimumRedValue"]),
                    Name = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Name"], ""),
                    Shortcode = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Shortcode"], ""),
                };

                // Discount type 0 becomes "P" and both 1 and 2 become "A"; the stored code is the
                // trimmed text.
                _erCoupon = new EasyRewardzCoupon(_ui.txtCouponCode.Text.Trim(), allowRedemption, activityId, minRedemptionValue,
                    allowAggregateRedemption, discountType == 0 ? "P" : "A", benefitDiscountValue, promoCode, IsAssortment, erCouponOffer, maxDiscountCapping);

                // An OTP coupon waits in the AcceptOTP state for xctlApply_Click; any other coupon
                // is applied immediately.
                if (_erCoupon.OTPRequired == 1)
                {
                    SetUIControls(RedemptionStates.AcceptOTP);
                    _ui.txtOTP.Focus();
                }
                else
                {
                    RedeemCoupon();
                }
            }
            catch (Exception ex)
            {
                Logger.LogToFile("Coupon validation failed." + Environment.NewLine + "Reason: " + ex.Message);
                WindowsHelper.ShowMessage("Coupon validation failed. Reason: " + ex.Message, System.Windows.Forms.MessageBoxIcon.Hand, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Second step for OTP coupons: confirms the OTP against the coupon's RequestId and then
        /// applies the coupon through RedeemCoupon.
        /// </summary>
        private void xctlApply_Click(object sender, EventArgs e)
        {
            try
            {
                // This is reached when no redemption ran in this session, including when the
                // dialog opened on a coupon that was already applied.
                if (_erCoupon == null)
                {
                    WindowsHelper.ShowMessage("No EasyRewardz coupon is loaded. Cannot proceed.", System.Windows.Forms.MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }

                // Whitespace counts as an entered OTP, since the text is not trimmed before the
                // check.
                if (String.IsNullOrEmpty(_ui.txtOTP.Text))
                {
                    WindowsHelper.ShowMessage("Please enter OTP.", System.Windows.Forms.MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }

                string errMsg = string.Empty;

                Logger.LogToFile(string.Format("Going to load ER settings..."));
                _erIntegrator.LoadSettings();
                Logger.LogToFile(string.Format("ER settings are loaded."));

                string transactionDate = AppContext.CurrentDate.ToString("dd MMM yyyy");

                _erIntegrator.ValidateCouponOTP(_erCoupon.RequestId, _ui.txtOTP.Text, out errMsg);

                // If error message is passed back, otp validation has failed.
                if (string.IsNullOrEmpty(errMsg))
                {
                    _erCoupon.OTP = _ui.txtOTP.Text;
                    _erCoupon.OTPValidationState = ERCouponOTPValidationStates.Passed;
                    RedeemCoupon();
                }
                else
                {
                    // Recording Failed makes btnCancel_Click offer to release the coupon; the OTP
                    // box stays enabled for another try.
                    _erCoupon.OTPValidationState = ERCouponOTPValidationStates.Failed;
                    WindowsHelper.ShowMessage("Incorrect OTP. Please try again with a valid OTP." + Environment.NewLine + "Reason: " + errMsg, System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.LogToFile(ex.Message);
                WindowsHelper.ShowMessage(ex.Message, System.Windows.Forms.MessageBoxIcon.Hand, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Before closing, releases a coupon that was validated but whose OTP never passed, so it
        /// is not left held at the service.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (_erCoupon != null)
                {
                    // check if otp for coupon was not successfully validated. If so, ask for confirmation and release the coupon at ER.
                    if (_erCoupon.OTPRequired == 1 && _erCoupon.OTPValidationState != ERCouponOTPValidationStates.Passed)
                    {
                        string msg = string.Format("OTP was not sucessfully validated for the selected coupon. \nDo you want to clear this coupon and exit?");
                        DialogResult dr = WindowsHelper.ShowMessage(msg, MessageBoxIcon.Question, MessageBoxButtons.YesNo);

                        if (dr == DialogResult.Yes)
                        {
                            // Each failed unblock asks again; answering No shows a warning, ends
                            // the loop and still closes the dialog.
                            dr = DialogResult.Yes;

                            // The retry prompt is shown after every failed unblock attempt. The
                            // loop ends when the unblock succeeds or the user answers No.
                            while (dr == DialogResult.Yes)
                            {
                                string unblockErrorMessage = string.Empty;
                                string unblockResponse = string.Empty;

                                _erIntegrator.UnblockCoupon(_erCoupon.RequestId, _erCoupon.CouponCode, out unblockErrorMessage, out unblockResponse);

                                // An empty unblockErrorMessage counts as success and leaves the
                                // loop at once.
                                if (string.IsNullOrEmpty(unblockErrorMessage))
                                    break;

                                dr = WindowsHelper.ShowMessage("Coupon could not be unblocked successfully. Do you want to Retry unblocking this coupon?",
                                                                                            MessageBoxIcon.Question, MessageBoxButtons.YesNo);
                                if (dr == DialogResult.No)
                                {
                                    WindowsHelper.ShowMessage("The coupon could not be unblocked successfully. You will not be able to re-use this coupon unless it is released automatically after some time.", MessageBoxIcon.Warning);
                                }
                            }
                        }
                        else
                        {
                            // Answering No to the first prompt leaves the dialog open with the
                            // coupon still held.
                            return;
                        }
                    }
                }

                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception exception)
            {
                // The Enterprise Library policy "WinFormUIPolicy" decides whether the exception is
                // swallowed or rethrown to the caller.
                bool reThrow = ExceptionPolicy.HandleException(exception, "WinFormUIPolicy");
                if (reThrow)
                    throw;
            }
        }

        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the host form without setting DialogResult or running the unblock
            // prompt in btnCancel_Click.
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }

        /// <summary>
        /// Removes a coupon that was already applied, as stored in AppContext, releases it at the
        /// service and returns the view to the Redeem state.
        /// </summary>
        private void xctlClearRedemption_Click(object sender, EventArgs e)
        {
            try
            {
                if (!AppContext.HasSettings<EasyRewardzCoupon>("ERCoupon"))
                {
                    WindowsHelper.ShowMessage("No coupon is applied. Nothing to clear.", MessageBoxIcon.Hand);
                    return;
                }

                EasyRewardzCoupon erCoupon = AppContext.GetSetting<EasyRewardzCoupon>("ERCoupon");

                string errMessage = string.Empty;
                string unblockErrorMessage = string.Empty;
                string transactionDate = AppContext.CurrentDate.ToString("dd MMM yyyy");
                string unblockResponse = string.Empty;
                string unblockErrorMesage = string.Empty;

                Logger.LogToFile("Clearing coupon...");
                _erIntegrator.UnblockCoupon(erCoupon.RequestId, erCoupon.CouponCode, out unblockResponse, out unblockErrorMessage);
                Logger.LogToFile("Coupon is cleared.");

                AppContext.RemoveSetting<EasyRewardzSettings>("ERCoupon");
                // Clearing the bill-level discount also drops any manual bill discount, not only
                // the coupon benefit.
                _invoice.ClearBillLevelDiscount();

                ClearCouponInfo();

                _ui.txtOTP.Text = string.Empty;
                _ui.txtCouponCode.Text = string.Empty;
                SetUIControls(RedemptionStates.Redeem);
            }
            catch (Exception exception)
            {
                bool reThrow = ExceptionPolicy.HandleException(exception, "WinFormUIPolicy");
                if (reThrow)
                    throw;
            }
        }

        private bool IsInternetConnectionAvailable()
        {
            return true;
        }

        /// <summary>
        /// Only the redeem and OTP controls change. In Redeem only the code entry works, in
        /// AcceptOTP only the OTP entry works, and in CouponLoaded all four are disabled, leaving
        /// Clear and Close.
        /// </summary>
        private void SetUIControls(RedemptionStates state)
        {
            if (state == RedemptionStates.Redeem)
            {
                _ui.btnRedeemCoupon.Enabled = true;
                _ui.btnValidateOTP.Enabled = false;

                _ui.txtCouponCode.Enabled = true;
                _ui.txtOTP.Enabled = false;
            }
            else if (state == RedemptionStates.AcceptOTP)
            {
                _ui.btnRedeemCoupon.Enabled = false;
                _ui.btnValidateOTP.Enabled = true;

                _ui.txtCouponCode.Enabled = false;
                _ui.txtOTP.Enabled = true;
            }
            else if (state == RedemptionStates.CouponLoaded)
            {
                _ui.btnRedeemCoupon.Enabled = false;
                _ui.btnValidateOTP.Enabled = false;

                _ui.txtCouponCode.Enabled = false;
                _ui.txtOTP.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the applied coupon's code and the offer description that came from the store's
        /// configuration.
        /// </summary>
        private void ShowCouponInfo(EasyRewardzCoupon coupon)
        {
            _ui.lblAppliedCouponCode.Text = coupon.CouponCode;
            _ui.lblAppliedCouponDescription.Text = coupon.ERCouponOffer.Description;
        }

        private void ClearCouponInfo()
        {
            _ui.lblAppliedCouponCode.Text = "";
            _ui.lblAppliedCouponDescription.Text = "";
        }

        /// <summary>
        /// Applies _erCoupon to the invoice according to whether loyalty points are already
        /// redeemed. The coupon is stored as "ERCoupon" before the invoice resolves its benefit,
        /// and it is unblocked and removed again if no discount resulted.
        /// </summary>
        private void RedeemCoupon()
        {
            if (_invoice.ThirdPartyLoyalty != ThirdPartyLoyalty.EasyRewardz)
                return;

            // Both guards return silently with no message, so callers must have built _erCoupon on
            // a bill set up for this loyalty service.
            if (_erCoupon == null)
                return;

            decimal discAmt = 0;
            string pseNumber = string.Empty;
            string transDate = AppContext.CurrentDate.ToString("dd MMM yyyy");
            string errMsg = string.Empty;
            bool IsRedeemable = false;
            string PromoCode = "";
            string block_response = "";

            Logger.LogToFile("Loading EasyRewardz settings...");
            _erIntegrator.LoadSettings();
            Logger.LogToFile("EasyRewardz settings are loaded...");

            // An "EasyRewardzSettings" entry marks the bill as having redeemed loyalty points; its
            // pseudo number identifies that redemption when the points are released.
            if (AppContext.HasSettings<EasyRewardzSettings>("EasyRewardzSettings"))
            {
                IsRedeemable = true;
                EasyRewardzSettings er = AppContext.GetSetting<EasyRewardzSettings>("EasyRewardzSettings");
                discAmt = er.BenefitDiscountAmount;
                pseNumber = er.PseudoNumber;
            }

            // If a coupon is "NON-Redeemable" and a loyalty is redeemed thru EasyRewardz, Redeemption amount should be cleared.
            if (IsRedeemable && _erCoupon.AllowRedemption == 0)
            {
                DialogResult dr = WindowsHelper.ShowMessage(string.Format("The redeemed loyalty points would be cleared if coupon is redeemed. Do you want to proceed?"), System.Windows.Forms.MessageBoxIcon.Question, MessageBoxButtons.YesNo);

                if (dr == DialogResult.No)
                {
                    // Declining releases the coupon at the service and keeps the points, leaving
                    // the dialog in its current state.
                    _erIntegrator.UnblockCoupon(_erCoupon.RequestId, _erCoupon.CouponCode, out errMsg, out block_response);
                    return;
                }
                else if (dr == DialogResult.Yes)
                {
                    _erIntegrator.ReleaseRedemptionPoints(
                                            pseNumber,
                                            transDate,
                                            _invoice.Customer.Mobile,
                                            out errMsg
                                      );

                    // If the points cannot be released, the coupon is unblocked too, so neither
                    // side is left half-applied.
                    if (!String.IsNullOrEmpty(errMsg))
                    {
                        WindowsHelper.ShowMessage(string.Format("Redeemed loyalty points could not be released. Reason: {0}", errMsg), System.Windows.Forms.MessageBoxIcon.Hand);
                        _erIntegrator.UnblockCoupon(_erCoupon.RequestId, _erCoupon.CouponCode, out errMsg, out block_response);
                        return;
                    }

                    // The points' discount and their payment entry are removed from the invoice
                    // only after the service confirms the release.
                    _invoice.ClearEasyRewardzBillDiscountFromItems();
                    _invoice.ClearERRedemptionMOP();

                    AppContext.AddSetting<EasyRewardzCoupon>("ERCoupon", _erCoupon);

                    ShowCouponInfo(_erCoupon);
                    // Set UI controls accordingly.
                    SetUIControls(RedemptionStates.CouponLoaded);

                    // IsDiscountApplied is checked only after ResolveERCouponBenefit, which runs
                    // with the coupon already stored in AppContext.
                    _invoice.ResolveERCouponBenefit(out PromoCode);

                    if (!_erCoupon.IsDiscountApplied)
                    {
                        WindowsHelper.ShowMessage(string.Format("Tordarix EMR - Error \n\n Coupon redemption is failed for the following reason:\n\n{0}.\n\nThis coupon will be removed.", _erCoupon.DiscountNotAppliedReason), System.Windows.Forms.MessageBoxIcon.Warning);

                        _erIntegrator.UnblockCoupon(_erCoupon.RequestId, _erCoupon.CouponCode, out errMsg, out block_response);

                        // On failure the setting and labels are cleared, but the controls stay in
                        // the CouponLoaded state.
                        AppContext.RemoveSetting<EasyRewardzCoupon>("ERCoupon");

                        ClearCouponInfo();
                        return;
                    }

                    return;
                }
            }

            // AllowRedemption 1 keeps the points. The coupon benefit is resolved first and the
            // loyalty benefit is then applied again. With points redeemed and any other
            // AllowRedemption value, none of the branches run and the coupon is not applied.
            if (IsRedeemable && _erCoupon.AllowRedemption == 1)
            {
                // Unlike the branch for AllowRedemption 0, the redemption payment entry stays on
                // the invoice here.
                _invoice.ClearEasyRewardzBillDiscountFromItems();

                AppContext.AddSetting<EasyRewardzCoupon>("ERCoupon", _erCoupon);

                ShowCouponInfo(_erCoupon);
                // Set UI controls accordingly.
                SetUIControls(RedemptionStates.CouponLoaded);

                _invoice.ResolveERCouponBenefit(out PromoCode);
                _invoice.ResolveLoyaltyBenefit();

                if (!_erCoupon.IsDiscountApplied)
                {
                    WindowsHelper.ShowMessage(string.Format("Tordarix EMR - Error \n\n Coupon redemption is failed for the following reason:\n\n{0}.\n\nThis coupon will be removed.", _erCoupon.DiscountNotAppliedReason), System.Windows.Forms.MessageBoxIcon.Warning);

                    _erIntegrator.UnblockCoupon(_erCoupon.RequestId, _erCoupon.CouponCode, out errMsg, out block_response);

                    AppContext.RemoveSetting<EasyRewardzCoupon>("ERCoupon");

                    ClearCouponInfo();
                    return;
                }
            }

            // No points redeemed: the coupon is stored and resolved directly, with the same
            // unblock-and-remove path when no discount results.
            if (!IsRedeemable)
            {
                AppContext.AddSetting<EasyRewardzCoupon>("ERCoupon", _erCoupon);

                ShowCouponInfo(_erCoupon);
                // Set UI controls accordingly.
                SetUIControls(RedemptionStates.CouponLoaded);

                _invoice.ResolveERCouponBenefit(out PromoCode);

                if (!_erCoupon.IsDiscountApplied)
                {
                    WindowsHelper.ShowMessage(string.Format("Tordarix EMR - Error \n\n Coupon redemption is failed for the following reason:\n\n{0}.\n\nThis coupon will be removed.", _erCoupon.DiscountNotAppliedReason), System.Windows.Forms.MessageBoxIcon.Warning);

                    _erIntegrator.UnblockCoupon(_erCoupon.RequestId, _erCoupon.CouponCode, out errMsg, out block_response);

                    AppContext.RemoveSetting<EasyRewardzCoupon>("ERCoupon");

                    ClearCouponInfo();
                    return;
                }
            }
        }
    }
}
