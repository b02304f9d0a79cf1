/*
 * Handles loyalty point and coupon redemption, wallet payment, gift voucher redemption, the
 * loyalty export XML, opening the cash drawer, and the checks that run before a bill is saved. The
 * handlers share three pieces of state: `_invoice`, the MOP row currently selected in
 * `_mopBindingSource`, and `AppContext` settings keyed "EMRPointResponseData", "EMRCoupon" and
 * "ERCoupon". Some of these settings are read back after a dialog closes to learn whether a
 * redemption happened. Most UI entry points return 1 when a dialog or view was shown or an action
 * completed, and 0 when a check stops them after showing a message. `_invoice_BeforeSave` confirms
 * pending point and coupon redemptions and throws `BeforeSaveException` to stop the save when a
 * confirmation fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Printing;
using Microsoft.Practices.Unity;
using IXLEDEX.Common;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI.Presentation;
using IXLEDEX.POS.Invoice.UI.Presenter;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types;
using NPOS.Types.MyStore;
using NPOS.Types.Terminal;
using IXLEDEX.Wallet;
using AppContext = VeldeBex.AppContext;

using CustomerInfo = NPOS.Types.Customer.CustomerInfo;
using RegionNames = NPOS.Types.RegionNames;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public partial class MOPPresentation : PresentationModelBase
    {
        /// <summary>
        /// Picks the redemption flow from `_invoice.ThirdPartyLoyalty`: in-store, the
        /// `ERRedemptionPresenter` dialog, or any other value, which resolves a task pad view. The
        /// web database connection check comes first, so all three branches return 0 when it fails.
        /// </summary>
        public int ShowRedemptionDetail()
        {
            string strerr = string.Empty;
            int posBillMOPid = 0;
            if (!global::Common.DataSync.Business.SessionManager.ValidateWebDBConnection(out strerr))
            {
                WindowsHelper.ShowMessage(strerr, MessageBoxIcon.Error);
                return 0;
            }

            // In the in-store branch, `DetailButtonCaption` doubles as the toggle state. Its text
            // is compared exactly, including the '&' mnemonic, so changing either caption string
            // anywhere breaks this branch. A caption matching neither string returns 0.
            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.InStore)
            {
                if (DetailButtonCaption == "Cl&ear Redemption")
                {
                    // After a successful clear, the list moves back one record. The caption
                    // returns to "Re&deem" only if the "EMRPointResponseData" setting is gone, so
                    // if the clear left it in place the button keeps offering to clear.
                    if (ClearEMRMOPRedemption())
                    {
                        List.MovePrevious();
                        if (!AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
                        {
                            DetailButtonCaption = "Re&deem";
                            _clerEMRREDPoints = false;
                        }
                        return 1;
                    }
                    return 0;
                }
                else if (DetailButtonCaption == "Re&deem")
                {

                    // Redeem checks run in this order: a coupon whose `AllowRedemption` is 0, an
                    // untagged customer, `NetPayable` at or below zero, and an existing point
                    // response, which limits a bill to one redemption. For example, `NetPayable` 0
                    // shows the message and returns 0.
                    if (AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
                    {
                        if (AppContext.GetSetting<EMRCoupon>("EMRCoupon").AllowRedemption == 0)
                        {
                            WindowsHelper.ShowMessage("EMR coupon is applied and EMR point redemption is not allowed. Cannot proceed.",
                                MessageBoxIcon.Error, MessageBoxButtons.OK);
                            return 0;
                        }
                    }

                    if (!_invoice.Customer.HasValue)
                    {
                        WindowsHelper.ShowMessage("Tordarix POS - Error\n\nCustomer has not been tagged for this transaction. ", MessageBoxIcon.Error);
                        return 0;
                    }

                    if (_invoice.NetPayable <= 0)
                    {
                        WindowsHelper.ShowMessage("'EMR' redemption is not possible when net payable is less than or equals to zero.",
                            MessageBoxIcon.Error);
                        return 0;
                    }

                    if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
                    {
                        WindowsHelper.ShowMessage("Tordarix POS - Error\n\nPoint redemption can be done only once in each bill.",
                            MessageBoxIcon.Error, MessageBoxButtons.OK);
                        return 0;
                    }

                    // The redemption UI gives no result here. Success is detected afterwards by
                    // the "EMRPointResponseData" setting being present, which flips the caption
                    // and `_clerEMRREDPoints`. `AssignRedemptionAmount` runs whether or not a
                    // redemption was made.
                    ShowEMRRedemptionUI();
                    _invoice.AssignRedemptionAmount();

                    if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
                    {
                        DetailButtonCaption = "Cl&ear Redemption";
                        _clerEMRREDPoints = true;
                    }
                    return 1;
                }
                return 0;
            }
            else if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EasyRewardz)
            {
                // An applied "ERCoupon" setting whose `AllowRedemption` is 0 blocks point
                // redemption in this branch. When no such setting exists, the check is skipped.
                if (AppContext.HasSettings<EasyRewardzCoupon>("ERCoupon"))
                {
                    if (AppContext.GetSetting<EasyRewardzCoupon>("ERCoupon").AllowRedemption == 0)
                    {
                        WindowsHelper.ShowMessage("EasyRewardz coupon is applied and Easyrewardz point redemption is not allowed. Cannot proceed.",
                            MessageBoxIcon.Error, MessageBoxButtons.OK);
                        return 0;
                    }
                }

                if (!_invoice.Customer.HasValue)
                {
                    WindowsHelper.ShowMessage("Tordarix POS - Error\n\nCustomer has not been tagged for this transaction. ", MessageBoxIcon.Error);
                    return 0;
                }

                if (_invoice.NetPayable <= 0)
                {
                    WindowsHelper.ShowMessage("'EasyRewardz' redemption is not possible when net payable is less than or equals to zero.",
                        MessageBoxIcon.Error);
                    return 0;
                }

                // The presenter gets the net payable, bill number and customer mobile. The dialog
                // result is not inspected, so `AssignRedemptionAmount` runs and 1 is returned even
                // when the dialog is cancelled.
                ERRedemptionPresenter presenter = new ERRedemptionPresenter(_invoice.NetPayable, _invoice.BillNo, _invoice.Customer.Mobile);
                Form frm = WindowsHelper.LoadControlInForm(presenter.UI, "Easy Rewardz Redemption", true);
                frm.MaximizeBox = false;
                frm.MinimizeBox = false;
                frm.FormBorderStyle = FormBorderStyle.FixedSingle;
                DialogResult result = frm.ShowDialog();
                _invoice.AssignRedemptionAmount();
                WindowsHelper.UnloadControlFromForm(frm, presenter.UI);
                frm.Dispose();
                return 1;
            }
            else
            {
                //Initial condition checking
                if (!_invoice.CanRedeemPoints(false, 0, out strerr))
                {
                    // `CanRedeemPoints` supplies the message shown. The view is not resolved when
                    // it returns false.
                    WindowsHelper.ShowMessage(strerr, MessageBoxIcon.Error);
                    return 0;
                }

                // With no current MOP row, `posBillMOPid` stays 0, and that 0 is passed to
                // `IsMOPLocked` and to the view.
                if (_mopBindingSource.Current != null)
                {
                    DataRowView row = (DataRowView)_mopBindingSource.Current;
                    IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillMOP mop =
                    (IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillMOP)row.Row;
                    posBillMOPid = mop.POSBillMOPId;
                }

                //Condition for cheking MOP is locked or not.
                IXLEDEX.POS.Invoice.Business.MOPEntryLockedReasons mopLockReason = _invoice.IsMOPLocked(posBillMOPid);
                // Only `LockedBecausePromotion` blocks here; every other lock reason lets the flow
                // continue.
                if (mopLockReason == IXLEDEX.POS.Invoice.Business.MOPEntryLockedReasons.LockedBecausePromotion)
                {
                    WindowsHelper.ShowMessage("Selected mode of payment is locked by either item level or memo level or both kind of promotions which is active in current bill. You cannot accept payment in this mode.",
                        MessageBoxIcon.Error);
                    return 0;
                }

                if (_mopBindingSource.Current != null)
                {
                    DataRowView row = (DataRowView)_mopBindingSource.Current;
                    IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillMOP mop =
                    (IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillMOP)row.Row;
                    posBillMOPid = mop.POSBillMOPId;
                }

                //Specifiing cardNo and posBillMOPId.
                ParameterOverride POIntCardNO = new ParameterOverride("cardNo", _invoice.Customer.Card.CardNo);
                // Unity matches a `ParameterOverride` by constructor parameter name, so "cardNo"
                // and "posBillMOPId" must match the names in `PointRedemptionUI`'s constructor.
                // Renaming either side makes the override not apply.
                ParameterOverride POIntPOSBillMOPID = new ParameterOverride("posBillMOPId", posBillMOPid);

                //Resolve the view.
                ViewPart redemptionDetailView
                    = VeldeBex.Unity.Instance.Resolve<PointRedemptionUI>(POIntCardNO, POIntPOSBillMOPID);

                // The view is added and shown only when the task pad has no "PointRedemptionView"
                // yet. Otherwise the newly resolved instance is never added and the method still
                // returns 1.
                if (RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("PointRedemptionView") == false)
                {
                    RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(redemptionDetailView, "PointRedemptionView");
                    RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("PointRedemptionView");
                }

                return 1;
            }

        }

        /// <summary>
        /// Requires a tagged customer first. In-store loyalty opens the coupon web browser; every
        /// other loyalty value, not only the third-party one, falls through to the coupon dialog.
        /// </summary>
        public void ShowCouponRedemptionUI()
        {
            if (!_invoice.Customer.HasValue)
            {
                WindowsHelper.ShowMessage("Tordarix POS - Error\n\nCustomer has not been tagged for this transaction. ", MessageBoxIcon.Error);
            }
            else if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.InStore)
            {
                EMRRedemptionPresenter p = new EMRRedemptionPresenter();
                p.ShowCouponWebBrowser();
            }
            else
            {
                ERCouponRedemptionPresenter presenter = new ERCouponRedemptionPresenter();
                // Follows the same modal pattern as the other dialogs here: load the control into
                // a fixed-border form, show it modally, unload the control, then dispose the form.
                // The dialog result is not used.
                Form frm = WindowsHelper.LoadControlInForm(presenter.UI, "Easy Rewardz Coupon Redemption", true);
                frm.MaximizeBox = false;
                frm.MinimizeBox = false;
                frm.FormBorderStyle = FormBorderStyle.FixedSingle;
                DialogResult result = frm.ShowDialog();
                WindowsHelper.UnloadControlFromForm(frm, presenter.UI);
                frm.Dispose();
            }
        }

        
        /// <summary>
        /// Takes a wallet payment for the selected MOP row through a wallet manager created at run
        /// time. Every failure, including exceptions from loading or calling the manager, ends in
        /// the outer catch and returns 0.
        /// </summary>
        public int ShowWalletPaymentUI()
        {
            try {
                decimal amount;
                amount = 0;
                string mobileNo = string.Empty;
                string MOP = string.Empty;
                int POSBillMOPId = 0;
                string mopShortCode = string.Empty;

                // A bill allows one wallet payment: any MOP row of type 'WLT' with a non-null
                // `Detail` counts as already paid, whichever row is selected.
                DataRow[] dr = _invoice.POSBillMOPs.Select("Detail IS NOT NULL AND MOPType = 'WLT'");
                if (dr.Length > 0)
                {
                    WindowsHelper.ShowMessage("Wallet payment is already done.", MessageBoxIcon.Error);
                    return 0;
                }

                //retrieving passed details from the grid
                if (_mopBindingSource.Current != null)
                {
                    DataRowView row = (DataRowView)_mopBindingSource.Current;
                    IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillMOP mop =
                    (IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillMOP)row.Row;

                    // The amount comes from the selected row's `BaseAmt`. With no current row the
                    // amount stays 0, and the check below rejects it.
                    amount = mop.BaseAmt;
                    POSBillMOPId = VeldeBex.DBValueToCLRConverter.ToInt(mop.POSBillMOPId, 0);
                    mopShortCode = VeldeBex.DBValueToCLRConverter.ToString(mop.MOPShortCode, string.Empty);

                    // A non-null `Detail` on the selected row itself also means that row was
                    // already paid.
                    if (mop.IsDetailNull() == false) //Already paid
                    {
                        WindowsHelper.ShowMessage("Wallet payment is already done for this MOP.", MessageBoxIcon.Error);
                        return 0;
                    }
                }

                // This rejects zero as well as negatives. For example, a `BaseAmt` of 0 shows the
                // message and returns 0.
                if (amount <= 0)
                {
                    WindowsHelper.ShowMessage("Amount is mandatory and can not be negative.", MessageBoxIcon.Error);
                    return 0;
                }

                //retriving details from the invoice
                if (_invoice.Customer.HasValue)
                    mobileNo = _invoice.Customer.Mobile;

                // When no customer is tagged, `mobileNo` stays empty and is still passed to
                // `WithdrawMoney`.
                IWalletManager walletManager = null;

                //Getting wallet manager object using reflection
                try
                {
                    // `Type.GetType` with this assembly-qualified name returns null when the
                    // assembly or type cannot be loaded. The `BLLException` thrown then passes
                    // through the inner catch and reaches the outer catch, which prefixes its
                    // message.
                    string walletManagerClass = "IXLEDEX.Wallet.WalletManager, NPOS.Wallet";
                    Type walletManagerType = Type.GetType(walletManagerClass);
                    if (walletManagerType == null)
                        throw new BLLException("Wallet payment is not possible due to configuration problem. Please contact Head Office.");

                    // `Activator.CreateInstance` needs a public parameterless constructor. If the
                    // created type is not an `IWalletManager`, the cast throws and the outer catch
                    // handles it.
                    walletManager = (IWalletManager)Activator.CreateInstance(walletManagerType);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                string err = string.Empty;
                
                string pCustomerguid = string.Empty;
                // The customer GUID is passed only when `GetCustomerDebitStatus` returns 1; any
                // other status sends an empty string.
                var status = _invoice.GetCustomerDebitStatus();

                if (status == 1)
                    pCustomerguid = _invoice.Customer.CustomerGUID;

                // `WithdrawMoney` fills `wamoney`, `err` and `result` through out parameters. Only
                // `result` decides which path follows.
                Dictionary<string, string> wamoney = null;
                //Invoke wallet payment
                walletManager.WithdrawMoney(mobileNo, amount, mopShortCode, _invoice.GUID,
                            pCustomerguid, out err, out wamoney, out bool result);

                //Save reposnse details with Invoice
                if (result)
                {
                    string mobile = string.Empty;
                    string otp = string.Empty;
                    string reference = string.Empty;
                    string response = string.Empty;

                    // `Dictionary.TryGetValue` sets its out value to null when the key is missing,
                    // so any absent key leaves the matching invoice wallet property null.
                    wamoney.TryGetValue("MOB", out mobile);
                    wamoney.TryGetValue("OTP", out otp);
                    wamoney.TryGetValue("REFNO", out reference);
                    wamoney.TryGetValue("RESPONSE", out response);

                    _invoice.WalletMobile = mobile;
                    _invoice.WalletOTP = otp;
                    _invoice.WalletRefNumber = reference;
                    _invoice.WalletResponse = response;
                    // Runs after the four wallet properties are assigned. It records the payment
                    // against `POSBillMOPId`, and then `OnWalletPaymentDone` raises the event for
                    // listeners.
                    _invoice.UpdateWalletDetail(POSBillMOPId, "Wallet payment received.");
                    OnWalletPaymentDone(this, new GlobalEventArgs(EventArgs.Empty));
                    return 1;
                }
                else 
                {
                    // On failure, `RevertWalletPayment` is called only when a MOP row is selected,
                    // using the id read from it earlier.
                    if (_mopBindingSource.Current != null)
                    {
                        _invoice.RevertWalletPayment(POSBillMOPId);
                    }
                    return 0;
                }
            }
            catch (Exception ex) {
                // The exception message is appended directly after "Wallet payment not possible."
                // with no separating space.
                WindowsHelper.ShowMessage("Wallet payment not possible." + ex.Message, MessageBoxIcon.Error);
                return 0;
            }

        }

        /// <summary>
        /// Opens the gift voucher redemption view for the selected MOP row. It uses the same
        /// connection check, promotion lock check and task pad pattern as the point redemption
        /// branch above.
        /// </summary>
        private int ShowRedeemGVUI()
        {
            string message = string.Empty;
            int POSBillMOPId = 0;

            //retrieving passed details from the grid
            if (_mopBindingSource.Current != null)
            {
                // The MOP id is read before the connection check. With no current row it stays 0,
                // and that 0 goes to `IsMOPLocked` and the view.
                DataRowView row = (DataRowView)_mopBindingSource.Current;
                IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillMOP mop =
                (IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillMOP)row.Row;
                POSBillMOPId = mop.POSBillMOPId;
            }

            message = string.Empty;
            if (!global::Common.DataSync.Business.SessionManager.ValidateWebDBConnection(out message))
            {
                WindowsHelper.ShowMessage(message, MessageBoxIcon.Error);
                return 0;
            }

            IXLEDEX.POS.Invoice.Business.MOPEntryLockedReasons mopLockReason = _invoice.IsMOPLocked(POSBillMOPId);
            // As above, only a promotion lock stops the flow; other lock reasons proceed.
            if (mopLockReason == IXLEDEX.POS.Invoice.Business.MOPEntryLockedReasons.LockedBecausePromotion)
            {
                WindowsHelper.ShowMessage("Selected mode of payment is locked by either item level or memo level or both kind of promotions which is active in current bill. You cannot accept payment in this mode.",
                    MessageBoxIcon.Error);
                return 0;
            }

            //Specifiing POSBillMOPId.
            ParameterOverride POIntPOSBillMOPID = new ParameterOverride("posBillMOPId", POSBillMOPId);

            //Resolve the view.
            ViewPart redemptionDetailView
                = VeldeBex.Unity.Instance.Resolve<RedeemGVUI>(POIntPOSBillMOPID);

            // When "RedeemGVView" already exists in the task pad, the new instance is not added
            // and the existing view is not shown again, yet 1 is returned.
            if (RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("RedeemGVView") == false)
            {
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(redemptionDetailView, "RedeemGVView");
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("RedeemGVView");
            }
            return 1;
        }

        /// <summary>
        /// Reruns the current-changed handler as if the selection had moved, so state that depends
        /// on the selected MOP is recomputed. It then raises the data binding change.
        /// </summary>
        private void HandlePointsRedeemed(object sender, GlobalEventArgs e)
        {
            _mopBindingSource_CurrentChanged(this, EventArgs.Empty);
            this.OnDataBindingChanged();
        }

        private void HandleCashDrawerLimitCrossed(object sender, GlobalEventArgs e)
        {
        }

        /// <summary>
        /// Builds the loyalty export XML by joining strings. The customer name, remarks and item
        /// name are XML-escaped; other values are inserted as raw text.
        /// </summary>
        private string BuildCapillaryXML(int posBillId)
        {
            // Each fragment is added as a new line with `Environment.NewLine`. The final `Trim`
            // strips only the ends of the whole string.
            string retVal = string.Empty;
            string custName = string.Empty;

            MyStoreInfo mystore = MyStoreInfo.Get();

            retVal = @"<?xml version=""1.0"" encoding=""utf-8""?>".Trim();
            retVal += Environment.NewLine + "<pos_capillary_integration>".Trim();

            retVal += Environment.NewLine + "<integration>".Trim();
            retVal += Environment.NewLine + "<file_details>".Trim();
            retVal += Environment.NewLine + "<file_version></file_version>".Trim();
            retVal += Environment.NewLine + "<file_location></file_location>".Trim();
            // In this custom format, '/' and ':' are the culture's date and time separators and
            // 'hh' is the 12-hour clock. With no AM/PM marker, 14:05:09 on 3 Jan 2024 gives
            // "03/01/24 02:05:09".
            retVal += Environment.NewLine + string.Format("<generated_time>{0}</generated_time>".Trim(), _invoice.BillDate.ToString("dd/MM/yy hh:mm:ss"));
            retVal += Environment.NewLine + string.Format("<generated_store_name>{0}</generated_store_name>".Trim(),  mystore.ShortName);
            retVal += Environment.NewLine + "<!-- Might be used to keep track of communication (optional) -->".Trim();
            retVal += Environment.NewLine + string.Format("<transaction_id>{0}</transaction_id>".Trim(), posBillId);
            retVal += Environment.NewLine + "</file_details>".Trim();
            retVal += Environment.NewLine + "</integration>".Trim();

            retVal += Environment.NewLine + @"<pos_bill type=""regular"">".Trim();
            // Mobile, bill number and amounts are inserted as-is; only the name, remarks and item
            // names pass through `SecurityElement.Escape`.
            retVal += Environment.NewLine + string.Format("<customer_mobile>{0}</customer_mobile>".Trim(), _invoice.Customer.Mobile);
            // Name parts are joined with single spaces and empty parts are skipped. FName "A",
            // empty MName and LName "B" give "A B"; an empty FName with LName "B" gives " B" with
            // a leading space.
            if (!string.IsNullOrEmpty(_invoice.Customer.FName))
                custName = _invoice.Customer.FName;
            if (!string.IsNullOrEmpty(_invoice.Customer.MName))
                custName = custName + " " + _invoice.Customer.MName;
            if (!string.IsNullOrEmpty(_invoice.Customer.LName))
                custName = custName + " " + _invoice.Customer.LName;
            retVal += Environment.NewLine + string.Format("<customer_name>{0}</customer_name>".Trim(), System.Security.SecurityElement.Escape(custName));
            retVal += Environment.NewLine + string.Format("<bill_number>{0}</bill_number>".Trim(), _invoice.BillNo);
            // This uses the presentation's own `NetPayable` property, not `_invoice.NetPayable` as
            // the redemption checks do.
            retVal += Environment.NewLine + string.Format("<bill_amount>{0}</bill_amount>".Trim(), NetPayable);
            retVal += Environment.NewLine + string.Format("<bill_notes>{0}</bill_notes>".Trim(), System.Security.SecurityElement.Escape(_invoice.Remarks));
            retVal += Environment.NewLine + "<bill_lineitems>".Trim();
            foreach (IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillItem billItem in _invoice.POSBillItems)
            {
                retVal += Environment.NewLine + "<lineitem>".Trim();
                retVal += Environment.NewLine + string.Format("<item_code>{0}</item_code>".Trim(), billItem.ItemId);
                retVal += Environment.NewLine + string.Format("<item_name>{0}</item_name>".Trim(), System.Security.SecurityElement.Escape(billItem.ItemName));
                retVal += Environment.NewLine + string.Format("<item_description>{0}</item_description>".Trim(), System.Security.SecurityElement.Escape(billItem.ItemName));
                retVal += Environment.NewLine + string.Format("<item_quantity>{0}</item_quantity>".Trim(), billItem.Qty);
                // The rate is derived as `BasicAmt` divided by `Qty`. For example, `BasicAmt` 300
                // and `Qty` 3 write 100 through the converter's string form.
                retVal += Environment.NewLine + string.Format("<item_rate>{0}</item_rate>".Trim(), VeldeBex.DBValueToCLRConverter.ToString(billItem.BasicAmt / billItem.Qty, string.Empty));
                retVal += Environment.NewLine + string.Format("<item_value>{0}</item_value>".Trim(), billItem.BasicAmt);
                // The discount sums item discount, memo discount and promo amount, with a null
                // promo counted as 0. Discounts of 10 and 5 with a null promo write 15.
                retVal += Environment.NewLine + string.Format("<item_discount>{0}</item_discount>".Trim(), billItem.IDiscountAmt + billItem.MDiscountAmt + (billItem.IsPromoAmtNull() ? 0 : billItem.PromoAmt));
                retVal += Environment.NewLine + string.Format("<item_amount>{0}</item_amount>".Trim(), billItem.NetAmt);
                retVal += Environment.NewLine + string.Format("<item_ShortName>{0}</item_ShortName>".Trim(), billItem.IsItemShortNameNull() ? string.Empty : billItem.ItemShortName);
                retVal += Environment.NewLine + string.Format("<item_Division>{0}</item_Division>".Trim(), billItem.IsDivisionNull() ? string.Empty : billItem.Division);
                retVal += Environment.NewLine + string.Format("<item_Section>{0}</item_Section>".Trim(), billItem.IsSectionNull() ? string.Empty : billItem.Section);
                retVal += Environment.NewLine + string.Format("<item_Department>{0}</item_Department>".Trim(), billItem.IsDepartmentNull() ? string.Empty : billItem.Department);
                retVal += Environment.NewLine + string.Format("<item_Category-1>{0}</item_Category-1>".Trim(), billItem.IsCat1Null() ? string.Empty : billItem.Cat1);
                retVal += Environment.NewLine + string.Format("<item_Category-2>{0}</item_Category-2>".Trim(), billItem.IsCat2Null() ? string.Empty : billItem.Cat2);
                retVal += Environment.NewLine + string.Format("<item_Category-3>{0}</item_Category-3>".Trim(), billItem.IsCat3Null() ? string.Empty : billItem.Cat3);
                retVal += Environment.NewLine + string.Format("<item_Category-4>{0}</item_Category-4>".Trim(), billItem.IsCat4Null() ? string.Empty : billItem.Cat4);
                retVal += Environment.NewLine + string.Format("<item_Category-5>{0}</item_Category-5>".Trim(), billItem.IsCat5Null() ? string.Empty : billItem.Cat5);
                retVal += Environment.NewLine + string.Format("<item_Category-6>{0}</item_Category-6>".Trim(), billItem.IsCat6Null() ? string.Empty : billItem.Cat6);
                retVal += Environment.NewLine + "</lineitem>".Trim();
            }
            retVal += Environment.NewLine + "</bill_lineitems>".Trim();

            retVal += Environment.NewLine + "<capillary_vouchers_applied>".Trim();
            // The voucher element is a fixed literal; no vouchers from the bill are written.
            retVal += Environment.NewLine + @"<voucher code=""amount=""/>".Trim();
            retVal += Environment.NewLine + "</capillary_vouchers_applied>".Trim();

            retVal += Environment.NewLine + @"<payment type=""creditcard"">".Trim();
            retVal += Environment.NewLine + "<bank_code></bank_code>".Trim();
            // `DataTable.Compute` returns `DBNull` when no rows match the filter, and the
            // converter turns that into 0. EDC rows are reported as credit card.
            decimal creditCardAmount = VeldeBex.DBValueToCLRConverter.ToDecimal(_invoice.POSBillMOPs.Compute("Sum(BaseAmt)", "MOPType = 'EDC'"), 0);
            retVal += Environment.NewLine + string.Format("<payment_value>{0}</payment_value>".Trim(), creditCardAmount);
            retVal += Environment.NewLine + "</payment>".Trim();

            retVal += Environment.NewLine + @"<payment type=""debitcard"">".Trim();
            retVal += Environment.NewLine + "<bank_code></bank_code>".Trim();
            // Debit card is always written as 0.
            retVal += Environment.NewLine + "<payment_value>0</payment_value>".Trim();
            retVal += Environment.NewLine + "</payment>".Trim();

            retVal += Environment.NewLine + @"<payment type=""cash"">".Trim();
            decimal cashAmount = VeldeBex.DBValueToCLRConverter.ToDecimal(_invoice.POSBillMOPs.Compute("Sum(BaseAmt)", "MOPType = 'CSH'"), 0);
            retVal += Environment.NewLine + string.Format("<payment_value>{0}</payment_value>".Trim(), cashAmount);
            retVal += Environment.NewLine + "</payment>".Trim();

            retVal += Environment.NewLine + "<!-- Can be used for sodexos etc. -->".Trim();
            retVal += Environment.NewLine + @"<payment type=""externalcard"">".Trim();
            retVal += Environment.NewLine + "<card_number></card_number>".Trim();
            // Every MOP type other than CSH and EDC is summed into the external card payment. For
            // example, CSH 500, EDC 200 and WLT 100 give cash 500, credit card 200 and external
            // 100.
            decimal externalCardAmount = VeldeBex.DBValueToCLRConverter.ToDecimal(_invoice.POSBillMOPs.Compute("Sum(BaseAmt)", "MOPType <> 'CSH' AND MOPType <> 'EDC'"), 0);
            retVal += Environment.NewLine + string.Format("<payment_value>{0}</payment_value>".Trim(), externalCardAmount);
            retVal += Environment.NewLine + "</payment>".Trim();

            retVal += Environment.NewLine + "</pos_bill>".Trim();
            retVal += Environment.NewLine + "</pos_capillary_integration>".Trim();

            // The returned text has no trailing newline because of the final `Trim`.
            return retVal.Trim();

        }

        /// <summary>
        /// Returns false with a reason only when no printer name can be found. Otherwise it sends
        /// the drawer string and returns true without checking the printer's outcome.
        /// </summary>
        private bool OpenCashDrawer(out string failureReason)
        {
            failureReason = string.Empty;

            //Taking default printer as a desktop printer.
            string printerName = AppContext.DefaultPrinter;

            // The terminal's POS report mapping overrides `AppContext.DefaultPrinter`, but only
            // when the mapping exists and names a non-empty printer.
            TerminalReportInfo defaultMapping
                            = TerminalReportInfo.Get(_terminal.TerminalId, ReportCategory.POS);
            if (defaultMapping.HasValue)
            {
                if (string.IsNullOrEmpty(defaultMapping.PrinterName) == false)
                    printerName = defaultMapping.PrinterName;
            }

            if (string.IsNullOrEmpty(printerName) == false)
            {
                //Open cash drawer
                string CashDrawer = Convert.ToChar(27).ToString() + "p" + Convert.ToChar(0) + Convert.ToChar(25) + Convert.ToChar(250);
                // Sends the fixed control string built above to the chosen printer as raw text.
                TextPrinter.SendStringToPrinter(printerName, CashDrawer);
            }
            else
            {
                // The reason is also written to the log file so the failure is recorded even if
                // the caller ignores it.
                failureReason = "No printer found.";
                VeldeBex.Logger.LogToFile("POS: No printer found. Unable to open cashdrawer.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs before the invoice is saved. Throwing `BeforeSaveException` stops the save, and the
        /// exception message carries the text explaining why.
        /// </summary>
        private void _invoice_BeforeSave(object sender, EventArgs e)
        {
            string failureReason = string.Empty;
            // When PAN is required and missing, a bill with no customer is rejected at once.
            // Otherwise the reason is shown and the PAN update dialog opens.
            if (_invoice.IsPANNotProvidedToTaggedCustomer(out failureReason))
            {
                if (!_invoice.Customer.HasValue)
                    throw new BeforeSaveException("Bill cannot be saved. As per the current policy setting, customer (with PAN No.) should be selected in the bill to proceed.");

                WindowsHelper.ShowMessage(failureReason, MessageBoxIcon.Error);

                PANMandatoryPresenter presenter = new PANMandatoryPresenter();
                Form frm = WindowsHelper.LoadControlInForm(presenter.UI, "Customer PAN Update", true);
                frm.MaximizeBox = false;
                frm.MinimizeBox = false;
                frm.FormBorderStyle = FormBorderStyle.FixedSingle;
                DialogResult result = frm.ShowDialog();
                WindowsHelper.UnloadControlFromForm(frm, presenter.UI);

                frm.Dispose();

                // The presenter is disposed after its control is unloaded and the form is
                // disposed.
                presenter.Dispose();

                // Only Cancel stops the save. Any other dialog result lets the save continue
                // without checking the PAN again.
                if (result == DialogResult.Cancel)
                    throw new BeforeSaveException("Bill cannot be saved. As per the current policy setting, customer (with PAN No.) should be selected in the bill to proceed.");
            }

            // Both flags start true, meaning no confirmation call. A confirmation runs only when
            // the matching setting's "before bill save" flag is false.
            bool deferRedemption = true;
            bool deferCouponRedemption = true;
            decimal benifitPoint = 0;
            string redemptionMode = string.Empty;
            string OTP = string.Empty;

            if (AppContext.HasSettings<string>("EMRPointResponseData"))
            {
                // Reads the benefit points, redemption mode and OTP from the stored point
                // response. The OTP is later passed to `ConfirmPointRedemption`.
                deferRedemption = AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").AllowPointRedemptionBeforeBillSave;
                benifitPoint = AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").BenfitPoint;
                redemptionMode = AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").RedemptionMode;
                OTP = AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").PointRedemptionOTP;
            }

            if (AppContext.HasSettings<string>("EMRCoupon"))
            {
                // `redemptionMode` is overwritten with the coupon code here. That value is what
                // reaches `ConfirmCouponRedemption` below.
                deferCouponRedemption = AppContext.GetSetting<EMRCoupon>("EMRCoupon").AllowCouponRedemptionBeforeBillSave;
                redemptionMode = AppContext.GetSetting<EMRCoupon>("EMRCoupon").CouponCode;
            }

            // When neither flag is false, the handler does nothing more and the save proceeds.
            if (deferRedemption && deferCouponRedemption)
            {
            }
            else
            {
                // Points are confirmed before the coupon. A failed point confirmation throws, so
                // the coupon confirmation is not attempted in that save.
                if (!deferRedemption)
                {
                    EMRIntegrator emrIntegrator = VeldeBex.Unity.Instance.Resolve<EMRIntegrator>();
                    // Each integrator instance loads its settings before the confirmation call.
                    emrIntegrator.LoadSettings();

                    string pRedumptionRefNo = string.Empty;
                    string pErrorCode = string.Empty;
                    bool bResult = false;
                    string pErrorDescription = string.Empty;
                    // Sends the invoice GUID, benefit points, customer identity, employee flag and
                    // OTP. Success is reported through `bResult`, with the reason in
                    // `pErrorDescription`.
                    emrIntegrator.ConfirmPointRedemption(_invoice.GUID, benifitPoint, _invoice.Customer.Mobile, _invoice.Customer.ISDCode, _invoice.Customer.MembershipNumber, _invoice.Customer.IsEmployee, OTP, out bResult, out pErrorDescription);
                    if (bResult)
                    {
                        if (AppContext.HasSettings<string>("EMRPointResponseData"))
                        {
                            // Removing the point response after success means a retried save does
                            // not confirm the same points again.
                            AppContext.RemoveSetting<EMRPointResponseData>("EMRPointResponseData");
                        }
                    }
                    else
                        throw new BeforeSaveException("Redemption is failed." + Environment.NewLine
                                + "Reason : " + pErrorDescription + Environment.NewLine
                                + "You can clear your point information and save the bill or retry to save the bill.");
                }
                if (!deferCouponRedemption)
                {
                    EMRIntegrator emrIntegrator = VeldeBex.Unity.Instance.Resolve<EMRIntegrator>();
                    emrIntegrator.LoadSettings();

                    string pErrorCode = string.Empty;
                    string pErrorDescription = string.Empty;
                    bool bResult = false;

                    // Sends the coupon code held in `redemptionMode` together with the invoice
                    // `NetAmt`. Success leaves the "EMRCoupon" setting unchanged.
                    emrIntegrator.ConfirmCouponRedemption(_invoice.GUID, redemptionMode , _invoice.Customer.Mobile, _invoice.Customer.ISDCode, _invoice.Customer.MembershipNumber, _invoice.NetAmt, _invoice.Customer.IsEmployee, out bResult, out pErrorDescription);
                    if (bResult)
                    {
                    }
                    else
                        throw new BeforeSaveException("Redemption is failed." + Environment.NewLine
                                + "Reason : " + pErrorDescription + Environment.NewLine
                                + "You can clear your coupon information and save the bill or retry to save the bill.");
                }
            }
        }
    }
}
