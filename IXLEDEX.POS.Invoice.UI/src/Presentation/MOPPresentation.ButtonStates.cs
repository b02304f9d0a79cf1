/*
 * Backs the method-of-payment screen in three ways. It releases loyalty point and coupon
 * redemptions held in the AppContext settings "EMRPointResponseData" and "EMRCoupon", then clears
 * the matching discount on `_invoice` and removes the setting. It answers tender checks by summing
 * columns of the bill's MOP table. It builds button captions and enabled states from the selected
 * MOP type, the bill balance status, the customer's card and the third-party loyalty mode. Each
 * release method follows the same order: remote release through a resolved EMRIntegrator, then
 * invoice cleanup, then setting removal. A failed remote release is only logged or shown, so local
 * state is cleared anyway.
 */
using System;
using System.Data;
using System.Linq;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal.Business;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Controls;
using System.Windows.Forms;
using IXLEDEX.Common;
using AppContext = VeldeBex.AppContext;


namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public partial class MOPPresentation :  PresentationModelBase
    {
        /// <summary>
        /// Undoes whichever redemption is held and reports whether it did. A point response counts
        /// only when its RedemptionMode is exactly "MOP"; otherwise the coupon is checked, even if
        /// point data exists. It returns true when neither setting exists, or when a point response
        /// in another mode is held with no coupon. It returns false when the chosen item has a
        /// value of zero or less, and that setting is then left in place. Example: point data in
        /// "MOP" mode with BenefitValue 0 returns false.
        /// </summary>
        public bool RevertEMRRedemption()
        {
            bool retValue = false;
            // The integrator is resolved and its settings loaded before any branch runs, so the
            // release calls below work on loaded settings.
            var emrIntegrator = Unity.Instance.Resolve<EMRIntegrator>();
            Logger.LogToFile("Loading EMR settings...");
            emrIntegrator.LoadSettings();
            Logger.LogToFile("EMR settings are loaded.");

            if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData") ||
                AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
            {
                // The setting is fetched again on each check rather than cached, so every
                // comparison reads the current AppContext value.
                if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData") && AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").RedemptionMode == "MOP")
                {

                    if (AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").BenefitValue > 0)
                    {
                        Logger.LogToFile("Releasing EMR redemption points...");
                        string status = "";
                        string error = "";
                        // The status output is not used; only a non-empty error is treated as
                        // failure, and it is only logged.
                        emrIntegrator.ClearPointRedemption(out status, out error);
                        if (!String.IsNullOrEmpty(error))
                            Logger.LogToFile("Redeemed points could not be released." + Environment.NewLine + "Reason: " + error);
                        else
                            Logger.LogToFile("Redeemed points released successfully.");
                        // The invoice is cleared and the setting removed even when the release
                        // above reported an error.
                        _invoice.ClearERRedemptionMOP();
                        AppContext.RemoveSetting<EMRPointResponseData>("EMRPointResponseData");
                        retValue = true;
                    }
                }
                else if (AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
                {

                    // A coupon with a discount of zero or less is left untouched, and the method
                    // returns false.
                    if (AppContext.GetSetting<EMRCoupon>("EMRCoupon").CouponDiscountValue > 0)
                    {
                        string strRes = string.Empty;
                        string strError = string.Empty;
                        Logger.LogToFile("Releasing coupon..");
                        emrIntegrator.ClearCouponRedemption(out strRes, out strError);
                        if (!String.IsNullOrEmpty(strError))
                            Logger.LogToFile("Coupon could not be released." + Environment.NewLine + "Reason: " + strError);
                        else
                            Logger.LogToFile("Coupon released successfully.");

                        // This second check repeats the error test so the cashier sees a message
                        // box on failure, on top of the log lines above.
                        if (String.IsNullOrEmpty(strError))
                            Logger.LogToFile("Coupon is released.");
                        else
                        {
                            WindowsHelper.ShowMessage("Coupon not released.Reason : " + strError, MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                            Logger.LogToFile("Coupon not released.Reason : " + strError);
                        }


                        // The bill-level discount is removed whether or not the coupon release
                        // succeeded.
                        _invoice.ClearBillLevelDiscount();
                        AppContext.RemoveSetting<EMRCoupon>("EMRCoupon");
                        retValue = true;
                    }
                }
                else
                    retValue = true;
            }
            else
            {
                // With no redemption held there is nothing to undo, which counts as success.
                retValue = true;
            }
            return retValue;
        }

        /// <summary>
        /// Clears a held point redemption. The remote release is attempted only when the response
        /// allows redemption before the bill is saved. The item-level discount and the setting are
        /// cleared in every case where the setting exists. Unlike ClearEMRMOPRedemption, it calls a
        /// different invoice cleanup and returns nothing.
        /// </summary>
        public void ClearPointRedemption()
        {

            if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
            {

                if (AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").AllowPointRedemptionBeforeBillSave)
                {
                    Logger.LogToFile("Releasing EMR redemption points...");
                    string status = "";
                    string error = "";
                    // The integrator is resolved only here, so no container lookup or settings
                    // load happens when no remote release is needed.
                    var emrIntegrator = Unity.Instance.Resolve<EMRIntegrator>();
                    Logger.LogToFile("Loading EMR settings...");
                    emrIntegrator.LoadSettings();
                    Logger.LogToFile("EMR settings are loaded.");
                    emrIntegrator.ClearPointRedemption(out status, out error);
                    if (!String.IsNullOrEmpty(error))
                        Logger.LogToFile("Redeemed points could not be released." + Environment.NewLine + "Reason: " + error);
                    else
                        Logger.LogToFile("Redeemed points released successfully.");
                }
                // Runs even when the release was skipped or failed, so the bill no longer carries
                // the point discount either way.
                _invoice.ClearEasyRewardzBillDiscountFromItems();
                AppContext.RemoveSetting<EMRPointResponseData>("EMRPointResponseData");
            }
        }


        /// <summary>
        /// Returns true only when a point setting existed and was fully cleared. It returns false
        /// when none is held or when any exception is thrown. An exception before RemoveSetting
        /// leaves the setting in AppContext.
        /// </summary>
        public bool ClearEMRMOPRedemption()
        {
            bool retValue = false;
            try
            {
                if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
                {

                    if (AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").AllowPointRedemptionBeforeBillSave)
                    {
                        Logger.LogToFile("Releasing EMR redemption points...");
                        string status = "";
                        string error = "";
                        var emrIntegrator = Unity.Instance.Resolve<EMRIntegrator>();
                        Logger.LogToFile("Loading EMR settings...");
                        emrIntegrator.LoadSettings();
                        Logger.LogToFile("EMR settings are loaded.");
                        emrIntegrator.ClearPointRedemption(out status, out error);
                        if (!String.IsNullOrEmpty(error))
                            Logger.LogToFile("Redeemed points could not be released." + Environment.NewLine + "Reason: " + error);
                        else
                            Logger.LogToFile("Redeemed points released successfully.");
                    }
                    // The MOP-side redemption is cleared here, whereas ClearPointRedemption
                    // removes the discount from items.
                    _invoice.ClearERRedemptionMOP();
                    AppContext.RemoveSetting<EMRPointResponseData>("EMRPointResponseData");
                    retValue = true;
                }
                return retValue;
            }
            catch(Exception ex)
            {
                // The exception is dropped; callers cannot tell a failure apart from the case
                // where no redemption was held.
                return false;
            }
        }
      

        /// <summary>
        /// Clears a held coupon. The remote release needs both the allow-before-save flag and a
        /// positive discount value. Local cleanup runs whenever the setting exists.
        /// </summary>
        public void ClearCouponRedemption()
        {

            if (AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
            {
                if (AppContext.GetSetting<EMRCoupon>("EMRCoupon").AllowCouponRedemptionBeforeBillSave)
                {
                    if (AppContext.GetSetting<EMRCoupon>("EMRCoupon").CouponDiscountValue > 0)
                    {
                        string strRes = string.Empty;
                        string strError = string.Empty;
                        Logger.LogToFile("Releasing coupon..");
                        var emrIntegrator = Unity.Instance.Resolve<EMRIntegrator>();
                        Logger.LogToFile("Loading EMR settings...");
                        emrIntegrator.LoadSettings();
                        Logger.LogToFile("EMR settings are loaded.");
                        // As elsewhere, only a non-empty error string marks failure; the result
                        // string is ignored.
                        emrIntegrator.ClearCouponRedemption(out strRes, out strError);
                        if (!String.IsNullOrEmpty(strError))
                            Logger.LogToFile("Coupon could not be released." + Environment.NewLine + "Reason: " + strError);
                        else
                            Logger.LogToFile("Coupon released successfully.");

                        if (String.IsNullOrEmpty(strError))
                            Logger.LogToFile("Coupon is released.");
                        else
                        {
                            WindowsHelper.ShowMessage("Coupon not released.Reason : " + strError, MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                            Logger.LogToFile("Coupon not released.Reason : " + strError);
                        }
                       
                    }
                }
                // Runs even if the release was skipped or failed, so the bill-level discount is
                // always dropped together with the setting.
                _invoice.ClearBillLevelDiscount();

                AppContext.RemoveSetting<EMRCoupon>("EMRCoupon");
            }

        }

        /// <summary>
        /// Puts the invoice's pending amount onto the selected MOP row. Nothing happens when no row
        /// is selected. A null POSBillMOPId becomes 0 and is passed on as is.
        /// </summary>
        public void InsertPendingAmountInSelectedMOP()
        {
            //can not tender in wallet
            if (_mopBindingSource.Current != null)
            {
                DataRowView selectedMOP = (DataRowView)_mopBindingSource.Current;
                int mopID = DBValueToCLRConverter.ToInt(selectedMOP["POSBillMOPId"], 0);
                string mopType = DBValueToCLRConverter.ToString(selectedMOP["MOPType"], "");
                if (mopType != "WLT")
                {
                    _invoice.TenderPendingAmount(mopID);
                }
            }
        }


        /// <summary>
        /// Treats a ForexRate of 0 or null as the base currency. It also returns true when no row
        /// is selected, since the rate stays 0. Any non-zero rate, including 1.00, returns false.
        /// </summary>
        public bool IsBaseCurrency()
        {
            decimal forexRate = 0.00M;
            if (_mopBindingSource.Current != null)
            {
                DataRowView selectedMOP = (DataRowView)_mopBindingSource.Current;
                forexRate = DBValueToCLRConverter.ToDecimal(selectedMOP["ForexRate"], 0);
            }
            return (forexRate == 0.00M);
        }

        public void ClearPOSOrderCreditNotes()
        {
            _invoice.ClearPOSOrderCreditNotes();
        }

        public bool IsTenderInsufficient()
        {
            // Only the Insufficient status counts; Change, Refund and Zero all return false.
            return _invoice.BillBalanceStatus == BalanceStatus.Insufficient;
        }

        /// <summary>
        /// Flags a change amount that the cash tendered cannot cover. Only cash rows with a
        /// non-null Tender are summed. Example: cash 500 with change 500 gives true; cash 600 with
        /// change 100 gives false. Any status other than Change gives false.
        /// </summary>
        public bool IsChangeMoreThanTenderedinCash()
        {
            decimal btotalTendercash = 0.00m;
            object cashTender = _invoice.POSBillMOPs.Compute("SUM(BaseTender)", "Tender IS NOT NULL AND MOPType ='CSH'");
            // Compute returns DBNull when no row matches the filter, which is mapped to zero
            // before the cast.
            btotalTendercash = (cashTender == DBNull.Value) ? 0.00M : (decimal)cashTender;
            if (_invoice.BillBalanceStatus == BalanceStatus.Change && btotalTendercash <= _invoice.ChangeRefund)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when the total card tender exceeds NetPayable. Example: card rows of 600 and 450
        /// against NetPayable 1000 total 1050, so this returns true. No card rows give zero and
        /// false.
        /// </summary>
        public bool IsOverTenderingNotAllowed()
        {
            decimal actualTenderedEDC = 0.00m;
            object cardTender = _invoice.POSBillMOPs.Compute("SUM(BaseTender)", "Tender IS NOT NULL AND MOPType ='EDC'");
            actualTenderedEDC = (cardTender == DBNull.Value) ? 0.00M : (decimal)cardTender;
            if (actualTenderedEDC > 0)
            {
                if (actualTenderedEDC > _invoice.NetPayable)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsCashRefundNotAllowed()
        {
            if (_invoice.BillBalanceStatus == BalanceStatus.Refund)
            {
                // The policy value passes through Convert.ToBoolean; a null value converts to
                // false, which makes this return true and blocks the refund.
                if (!Convert.ToBoolean(VeldeBex.Security.Business.PolicySettingReader.Read("AllowCashRefund")))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Check redeemed As MOP
        /// </summary>
        /// <returns>Redeemed as MOP - True</returns>
        public bool IsRedeemedAsMOP()
        {
            // The sum covers every "RED" row, with no null-Tender filter. It runs only when a MOP
            // row is selected, so with no selection the result is false. A total of zero or less
            // also gives false.
            decimal redeemedAsMOP = 0.00M;
            if (_mopBindingSource.Current != null)
            {
                redeemedAsMOP = DBValueToCLRConverter.ToDecimal(_invoice.POSBillMOPs.Compute("SUM(BaseTender)", "MOPType ='RED'"), 0);
            }
            if (redeemedAsMOP > 0)
                return true;
            else
                return false;
        }


        /// <summary>
        /// Backed by _isForeignCurrency. The setter is private and raises change notification so
        /// bound labels refresh.
        /// </summary>
        public bool ForeignCurrencyLabelVisible
        {
            get
            {
                return _isForeignCurrency;
            }
            private set
            {
                _isForeignCurrency = value;
                OnPropertyChanged("ForeignCurrencyLabelVisible");
            }
        }


        public string ChangeRefundLabelCaption
        {
            get
            {
                // Insufficient, Zero and any other status fall back to "Change:".
                if (_invoice.BillBalanceStatus == BalanceStatus.Change)
                    return "Change:";
                else if (_invoice.BillBalanceStatus == BalanceStatus.Refund)
                    return "Refund:";
                else
                    return "Change:";
            }
        }

        public string ChangeRefundButtonCaption
        {
            get
            {
                // The ampersand marks the Windows Forms access key, so each caption also sets the
                // shortcut letter.
                if (_invoice.BillBalanceStatus == BalanceStatus.Refund)
                    return "Give Refund and &Save";
                else if (_invoice.BillBalanceStatus == BalanceStatus.Change)
                    return "Give Change and &Save";
                else if (_invoice.BillBalanceStatus == BalanceStatus.Zero)
                    return "&Save the Bill";
                else if (_invoice.BillBalanceStatus == BalanceStatus.Insufficient)
                    return "Insufficient tender!";
                else
                    return "Save";
            }
        }

        public string DetailButtonCaption
        {
            get
            {
                // For "RED" the caption toggles between redeem and clear, following the
                // _clerEMRREDPoints field.
                if (MOPType == "EDC")
                    return "Card &Detail";
                else if (MOPType == "VCH")
                    return "Voucher &Detail";
                else if (this.MOPType == "RED")
                {
                    if (!_clerEMRREDPoints)
                        return "Re&deem";
                    else
                    {
                        return "Cl&ear Redemption";
                    }
                }
                else if (MOPType == "GVH")
                    return "&GV Detail";
                else if (this.MOPType == "WLT")
                    return "&Wallet Payment";
                else
                    return "&Detail";
            }
            // The getter computes the caption and does not read _detailButtonCaption. Assigning
            // any value raises the notification, and bindings then re-read the computed caption.
            private set
            {
                _detailButtonCaption = value;
                OnPropertyChanged("DetailButtonCaption");
            }
        }

        /// <summary>
        /// Reads the _mopType and _mopTenderedAmount fields, not the MOPType property. A non-zero
        /// tendered amount, positive or negative, switches the caption to its Clear form. Unknown
        /// types fall back to the credit-note caption.
        /// </summary>
        public string AdjustCreditNoteRedeemTokenButtonCaption
        {
            get
            {
                if (_mopType == "CNR")
                {
                    if (_mopTenderedAmount != 0)
                        return "Clear CR&Note";
                    else
                        return "Adjust CR&Note";
                }
                else if (_mopType == "DNA")
                {
                    if (_mopTenderedAmount != 0)
                        return "Clear DB&Note";
                    else
                        return "Adjust DB&Note";
                }
                else if (_mopType == "RED")
                {
                    if (_mopTenderedAmount != 0)
                        return "Clear &Token";
                    else
                        return "Adjust &Token";
                }
                else
                {
                    return "Adjust CR&Note";
                }
            }
        }

        public string AddMOPButtonCaption
        {
            get
            {
                // Card, credit note, debit note and token types get their own captions; every
                // other type shares the generic one.
                if (MOPType == "EDC")
                    return "&Add Card";
                else if (MOPType == "CNR")
                    return "&Add CRNote";
                else if (MOPType == "DNA")
                    return "&Add DBNote";
                else if (MOPType == "RED")
                {
                    return "&Add Token";
                }
                else
                    return "&Add MOP";
            }
        }

        public string RemoveMOPButtonCaption
        {
            get
            {
                // Same type mapping as the add caption, with the remove wording.
                if (MOPType == "EDC")
                    return "R&emove Card";
                else if (MOPType == "CNR")
                    return "R&emove CRNote";
                else if (MOPType == "DNA")
                    return "R&emove DBNote";
                else if (MOPType == "RED")
                {
                    return "&Remove Token";
                }
                else
                    return "R&emove MOP";
            }
        }

        public string IssueCreditOrDebitNoteButtonCaption
        {
            get
            {
                 // The debit-note caption needs both an amount still due and the
                 // _canIssueDebitNote flag; otherwise the credit-note caption is used.
                 if (_invoice.DueAmount > 0 && _canIssueDebitNote)
                    return DEBIT_NOTE_ISSUE_CAPTION;
                else
                    return CREDIT_NOTE_ISSUE_CAPTION;
            }
        }

        public string LoyaltyCouponCaption
        {
            get
            {
                // IsEmployee is compared with the integer value of YesNo.Yes, so only that exact
                // value selects the employee caption.
                if (_invoice.Customer.IsEmployee == (int)YesNo.Yes)
                    return "Apply &Special Discount";
                else
                    return "Apply TP Lo&yalty Discount";
            }
        }

        public bool IssueCreditNoteDebitNoteButtonEnabled
        {
            get
            {
                // IsBusy is checked only for refunds. An insufficient tender enables the button
                // only when an amount is due and debit notes are allowed.
                if (_invoice.BillBalanceStatus == BalanceStatus.Refund && !IsBusy)
                    return true;
                else if (_invoice.BillBalanceStatus == BalanceStatus.Insufficient && _invoice.DueAmount > 0 && _canIssueDebitNote)
                    return true;
                else
                    return false;
            }
        }

        public bool AdjustCreditNoteRedeemTokenButtonEnabled
        {
            get
            {
                if (MOPType == "CNR")
                    return true;
                else if (MOPType == "DNA")
                    return true;
                else if (MOPType == "RED")
                {
                    // Token adjustment needs a customer card that carries a point benefit; a card
                    // without a benefit disables it.
                    if (_invoice.Customer.Card.HasValue)
                        if (_invoice.Customer.Card.PointBenefit.HasValue)
                            return true;
                        else
                            return false;
                    else
                        return false;
                }
                else
                    return false;
            }
        }

        public bool DetailButtonEnabled
        {
            get
            {
                // Card detail is always available when the terminal flag is set; otherwise it
                // depends on _cardNoDigitsToCapture being set. Voucher detail follows
                // _isDenominationApplicable.
                if (MOPType == "EDC")
                    if (_terminal.IsPlutusInstalled)
                        return true;
                    else
                        return _cardNoDigitsToCapture != null;
                else if (MOPType == "VCH")
                    return _isDenominationApplicable;
                else if (this.MOPType == "RED")
                {
                    // With no third-party loyalty, or with this one named loyalty value, any
                    // customer enables redemption. Every other loyalty mode needs a card with a
                    // point benefit.
                    if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EasyRewardz || _invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.None)
                    {
                        if (_invoice.Customer.HasValue)
                            return true;
                        else
                            return false;
                    }
                    else
                    {
                        if (_invoice.Customer.Card.HasValue)
                            if (_invoice.Customer.Card.PointBenefit.HasValue)
                                return true;
                            else
                                return false;
                        else
                            return false;
                    }
                }
                else if (this.MOPType == "GVH")
                    return true;
                else if (this.MOPType == "WLT")
                    return true;
                else
                    return false;
            }
        }

        public bool AddMOPButtonEnabled
        {
            get
            {
                // Token rows follow the card point-benefit rule, and wallet rows can never be
                // added. Every other type depends on _isMultiLineAllowed.
                if (MOPType == "RED")
                {
                    if (_invoice.Customer.Card.HasValue)
                        if (_invoice.Customer.Card.PointBenefit.HasValue)
                            return true;
                        else
                            return false;
                    else
                        return false;
                }
                else if (MOPType == "WLT")
                {
                    return false;
                }
                else
                    return _isMultiLineAllowed;
            }
        }

        public bool RemoveMOPButtonEnabled
        {
            get
            {
                // Unlike AddMOPButtonEnabled, wallet rows are not excluded here; they follow
                // _isMultiLineAllowed.
                if (MOPType == "RED")
                {
                    if (_invoice.Customer.Card.HasValue)
                        if (_invoice.Customer.Card.PointBenefit.HasValue)
                            return true;
                        else
                            return false;
                    else
                        return false;
                }
                else
                    return _isMultiLineAllowed;
            }
        }

        public bool CouponDiscountButtonEnabled
        {
            get
            {

                // Enabled for no third-party loyalty and for the one named loyalty value; disabled
                // for any other mode.
                if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.None)
                {
                    return true;
                }
                else if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EasyRewardz)
                {
                    return true;
                }
                else
                    return false;
            }
        }
        public bool PointDiscountButtonEnabled
        {
            get
            {

                // Point discounts are allowed only when no third-party loyalty is set.
                if (_invoice.ThirdPartyLoyalty== ThirdPartyLoyalty.None)
                {
                    return true;
                }
                else
                    return false;
            }
        }


        public bool ClearMOPButtonEnabled
        {
            get
            {
                // Once any wallet row has a non-null Detail, clearing MOPs is disabled; Select
                // applies the filter to the bill's MOP table.
                if(_invoice.POSBillMOPs.Select("MOPType = 'WLT' AND Detail IS NOT NULL").Length != 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }                
            }
        }

    }
}
