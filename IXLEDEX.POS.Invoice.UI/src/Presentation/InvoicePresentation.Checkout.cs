/*
 * Runs the checkout step of a bill. It checks returned items, customer tagging, the terminal
 * session, the system date and pending POS order set-offs, then either shows a delivery slip
 * summary in the task pad or applies promotions, GST state handling and loyalty or coupon
 * redemption before adding the MOPUI view. Any failed check shows a message and stops the checkout
 * at that point. Coupon redemption runs in one of two private helpers, chosen by the invoice's
 * ThirdPartyLoyalty value. Both helpers share state with the rest of the program through keyed
 * AppContext settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security.Business;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Common;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI.Presenter;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types;
using NPOS.Types.MyStore;
using NPOS.Types.Terminal;
using AppContext = VeldeBex.AppContext;


using RegionNames = NPOS.Types.RegionNames;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public partial class InvoicePresentation : PresentationModelBase
    {
        #region Public Methods

        /// <summary>
        /// Entry point for moving from item entry to settlement; taskPadPanel receives the delivery
        /// slip summary control in DS mode, while flexPOSBillItems is not read in this method. The
        /// checks run in a fixed order, and the first failing one ends the call with a message, so
        /// a later check is reached only when every earlier one passed.
        /// </summary>
        public void ShowDSSummaryOrMOPList(Panel taskPadPanel, C1.Win.C1FlexGrid.C1FlexGrid flexPOSBillItems, out bool dataSourceReset)
        {
            // Holds the parsed POSReturnReasonEntryRequired policy value; it stays 0 when the bill
            // has no returned items.
            int answer = 0;
            // C# requires an out parameter to be assigned before any return, so it is set here,
            // ahead of the many early returns below.
            dataSourceReset = false;
            #region Prohibit sales return if bill contains item from gstin specified customer
            // The binding source's DataSource is cast to the typed bill item table; if the source
            // holds anything else, the cast throws before any check runs.
            POSBillItemCollection.POSBillItemDataTable dtItemList = ((POSBillItemCollection.POSBillItemDataTable)_posBillItemsBindingSource.DataSource);
            // The DataTable filter expression picks rows with a negative quantity, which this
            // method treats as returned items; for an empty bill it yields an empty array and the
            // whole return block is skipped.
            DataRow[] returnedItems = dtItemList.Select("Qty < 0");
            if (returnedItems.Length > 0)
            {
                // When this policy is true, returns are allowed for any customer; otherwise a
                // tagged customer with a non-empty GSTIN blocks checkout until the return lines
                // are cleared or the customer is untagged.
                bool allowPOSreturnForB2BSale = Convert.ToBoolean(PolicySettingReader.Read("AllowPOSreturnForB2BSale"));
                if (allowPOSreturnForB2BSale)
                {
                    // allow sales return
                }
                else
                {
                    if (_invoice.Customer.HasValue)
                    {
                        if (!string.IsNullOrEmpty(_invoice.Customer.GSTIN))
                        {
                            WindowsHelper.ShowMessage("As per policy setting, you are not allowed to return items from GSTIN specified customers. Please clear the return items to proceed or prepare bill without customer tagging. ", MessageBoxIcon.Hand);
                            return;
                        }
                    }
                }
                #region Sales return reason condition check
                // A missing or non-numeric policy value becomes 0, so only the exact value 1 makes
                // a return reason mandatory.
                answer = DBValueToCLRConverter.ToInt(PolicySettingReader.Read("POSReturnReasonEntryRequired"), 0);
                if (answer == 1)
                {
                    // Stops at the first returned row whose ReturnReason is null or empty; for
                    // example, with three return rows and one blank reason, one message is shown
                    // and the method returns.
                    foreach (DataRow row in returnedItems)
                    {
                        if (string.IsNullOrEmpty(DBValueToCLRConverter.ToString(row["ReturnReason"], "")))
                        {
                            WindowsHelper.ShowMessage("Return reason is mandatory as per your current policy setting but it is not specified for all return item(s). Please specify return reason from F7 (Return) menu. ", MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                #endregion
            }
            #endregion
            // Checked only after the return-item rules above; an empty bill has no negative rows,
            // so it reaches this message without tripping them.
            if (_invoice.POSBillItems.Rows.Count == 0)
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")), MessageBoxIcon.Warning);
            else if (_invoice.IsSalesPersonTaggingRequired())
                WindowsHelper.ShowMessage(string.Format("Sales person tagging is mandatory for all items as per current policy setting."), MessageBoxIcon.Error);
            else if (_terminal.POSMode == POSMode.POSWithDS)
            {
                //!!! Disallow MOP user controls to load
                if (!MaxDiscountPolicyValidationPassed()) return;
                // Delivery slip mode needs only the discount policy, an optional
                // mandatory-customer policy and promotion resolution before the summary is shown;
                // the session, date, return-customer and POS order checks of the other branch are
                // not run here.
                if (DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("CustomerMandatoryInDS")))
                {
                    if (!_invoice.Customer.HasValue)
                    {
                        WindowsHelper.ShowMessage("Customer selection is mandatory as per current policy setting.", MessageBoxIcon.Error);
                        // Opens the customer search right after the message, so the cashier can
                        // tag a customer and try checkout again.
                        ShowCustomerSearchUI();
                        return;
                    }
                }
                // Promotions are resolved before the presenter loads its values, so the summary
                // reflects the discounted bill.
                _invoice.ResolvePromo();
                // A new presenter and control are created on every call and stacked over whatever
                // the panel already holds, with BringToFront making the new one visible.
                DeliverySlipSummaryPresenter dssPresenter = new DeliverySlipSummaryPresenter();
                dssPresenter.LoadValues();
                DevExpress.XtraEditors.XtraUserControl dssControl = dssPresenter.UI;
                // Sizes the control to the panel's current dimensions once; later resizing of the
                // panel is not passed on by this code.
                dssControl.Height = taskPadPanel.Height;
                dssControl.Width = taskPadPanel.Width;
                taskPadPanel.Controls.Add(dssControl);
                dssControl.BringToFront();
                dssControl.Focus();
            }
            else
            {
                // The closed-session check runs only when the terminal has a current session;
                // without one, checkout continues to the date checks.
                if (_terminal.CurrentSession.HasValue)
                {
                    if (_terminal.IsSessionClosed())
                    {
                        WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_BiilSaveNotAllowed_SessionClosedFromBackOffice")), MessageBoxIcon.Warning);
                        return;
                    }
                }
                // Only the date parts are compared, so a clock change within the same day passes.
                // If the login day is D and the current day is D+1, the cashier is asked to
                // continue; answering Yes moves LoginDate to the current date, so the backward
                // check below then sees equal dates and passes.
                if (AppContext.CurrentDate.Date > AppContext.LoginDate.Date)
                {
                    string message = string.Format(AppContext.ResourceManager.GetString("Invoice_SystemDateMovedAheadWarn"), AppContext.CurrentDate.ToString(AppContext.ShortDateTimeFormat), AppContext.LoginDate.ToString(AppContext.ShortDateTimeFormat));
                    if (WindowsHelper.ShowMessage(message, MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No) return;
                    AppContext.LoginDate = AppContext.CurrentDate;
                }
                // A system date earlier than the login date always blocks checkout, with no option
                // to continue.
                if (AppContext.CurrentDate.Date < AppContext.LoginDate.Date)
                {
                    string message = string.Format(AppContext.ResourceManager.GetString("Invoice_SystemDateMovedBackBlock"), AppContext.CurrentDate.ToString(AppContext.ShortDateTimeFormat), AppContext.LoginDate.ToString(AppContext.ShortDateTimeFormat));
                    WindowsHelper.ShowMessage(message, MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    // if terminal is controlled by CRM then not required to check for customer on UI
                    if (!_terminal.IsCRMIntegrated)
                    {
                        // Customer is mandatory in POS
                        if (DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("CustomerMandatoryPOSBill")))
                        {
                            // Reached only on terminals not integrated with CRM and when the
                            // CustomerMandatoryPOSBill policy is true.
                            if (!_invoice.Customer.HasValue)
                            {
                                WindowsHelper.ShowMessage("Customer selection is mandatory as per current policy setting.", MessageBoxIcon.Error);
                                ShowCustomerSearchUI();
                                return;
                            }
                        }
                    }
                    // Each bill line is checked in turn: sold lines (positive quantity) go through
                    // the adhoc sale rule, and all other lines, including a quantity of zero, go
                    // through the return ownership rules.
                    foreach (POSBillItemCollection.POSBillItem item in _invoice.POSBillItems)
                    {
                        if (item.Qty > 0)
                        {
                            // Only in POSWithoutDS mode: a line tagged with a delivery slip is
                            // skipped, and the first untagged line triggers the AllowAdhocSale
                            // check; since that check does not depend on the line, its result is
                            // the same for every untagged line.
                            if (_terminal.POSMode == POSMode.POSWithoutDS)
                            {
                                // tagged with delivery slip
                                if (!item.IsDeliverySlipIdNull())
                                    continue;
                                // Selling adhoc items at collection centre is not allowed
                                if (!_invoice.IsExecuteAllowed("AllowAdhocSale"))
                                {
                                    WindowsHelper.ShowMessage("Selling adhoc items at collection centre is not allowed as per policy.", MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // A returned line with neither a reference customer nor a reference
                            // card carries no ownership rule and is skipped.
                            if (item.IsRefPOSBillCustomerIdNull() && item.IsRefPOSBillCardNoNull())
                                continue;
                            // A return taken from a customer's bill needs that same customer on
                            // this bill: a different CustomerId or no customer at all blocks
                            // checkout.
                            if (!item.IsRefPOSBillCustomerIdNull())
                            {
                                if (_invoice.Customer.HasValue)
                                {
                                    if (_invoice.Customer.CustomerId != item.RefPOSBillCustomerId)
                                    {
                                        WindowsHelper.ShowMessage("Some of the returned items belong to bills of different customer than the one selected in this bill.\nReturn items must belong to same customer.", MessageBoxIcon.Error);
                                        return;
                                    }
                                }
                                else
                                {
                                    WindowsHelper.ShowMessage("Some of the returned items belong to bills containing customers. \nBills of return items and current bill must have same customer or no customers at all. Please select same customer in current bill.", MessageBoxIcon.Error);
                                    return;
                                }
                            }
                            // Card matching is skipped on CRM-integrated terminals; otherwise a
                            // return with a non-empty reference card number needs the same card
                            // number on this bill's customer.
                            if (!_terminal.IsCRMIntegrated)
                            {
                                if (!item.IsRefPOSBillCardNoNull() && !string.IsNullOrEmpty(item.RefPOSBillCardNo))
                                {
                                    if (_invoice.Customer.Card.HasValue)
                                    {
                                        if (_invoice.Customer.Card.CardNo != item.RefPOSBillCardNo)
                                        {
                                            WindowsHelper.ShowMessage("Some of the returned items belong to bills of different member than the one selected in this bill.\n Return items must belong to same member.", MessageBoxIcon.Error);
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        WindowsHelper.ShowMessage("Some of the returned items belong to bills containing members. \nBills of return items and current bill must have same member or no members at all. Please select same member in current bill.", MessageBoxIcon.Error);
                                        return;
                                    }
                                }
                            }
                        }
                    }


                    // Filled by SetOffPOSOrderItems as out parameters; the code reads only their
                    // Count, and it is the event raised below that passes the contents on.
                    Dictionary<int, string> itemIdsWithDuplicateInPOS;
                    Dictionary<int, string> itemQtyExceededInPOS;
                    // check pos order overrideations
                    _invoice.SetOffPOSOrderItems(out itemIdsWithDuplicateInPOS, out itemQtyExceededInPOS);
                    // If either dictionary has an entry, the bill is not sent to payment;
                    // subscribers to OnPOSOrderItemSetOffCompleted receive both dictionaries
                    // before the warning is shown.
                    if (itemIdsWithDuplicateInPOS.Count > 0 || itemQtyExceededInPOS.Count > 0)
                    {
                        #region Handle items issue that are found in multiple pending POS Order

                        POSOrderItemSetOffCompletedEventData eventData = new POSOrderItemSetOffCompletedEventData(itemIdsWithDuplicateInPOS, itemQtyExceededInPOS);
                        OnPOSOrderItemSetOffCompleted(this, new GlobalEventArgs(eventData));

                        #region Check any duplicate entries or exceeded qty by issue (end)
                        // The message is built from a fixed header plus one section for each
                        // non-empty dictionary, so it names only the kinds of conflict that were
                        // found.
                        string message = "Some items are being issued which have conflicting items from POS Order for this customer. Please resolve the following.\n\n";
                        if (itemIdsWithDuplicateInPOS.Count > 0)
                        {
                            message += "Some items in the Bill/Invoice are found in multiple pending POS Orders for the current customer.\n";
                            message += "(Suggested: Remove these items and select them from 'Select POS Order Item' option)";
                        }
                        if (itemQtyExceededInPOS.Count > 0)
                        {
                            message += "Some items in the Bill/Invoice are having issued qty greater than their pending POS Order quantity.\n";
                            message += "(Suggested: Remove these items and select them from 'Select POS Order Item' option)";
                        }

                        #endregion

                        WindowsHelper.ShowMessage(message, MessageBoxIcon.Warning);
                        #endregion
                    }
                    else
                    {
                        //!!! Disallow MOP user controls to load
                        if (!MaxDiscountPolicyValidationPassed()) return;

                        // The UDF check comes after the discount validation, so a bill failing
                        // both shows only the discount outcome.
                        if (_invoice.IsUDFEntryRequired())
                        {
                            WindowsHelper.ShowMessage("One or more mandatory user defined field entry is required. Cannot proceed.", MessageBoxIcon.Warning);
                            return;
                        }

                        #region Third Party validation check
                        // added to throw validation to use third party coupon
                        if (_terminal.IsCRMIntegrated && _terminal.CRMIntegrationShortCode == "CAPILLARY1")
                        {
                            // Applies only to CRM-integrated terminals whose short code equals
                            // CAPILLARY1; earlier benefits are cleared first so that the amount
                            // check runs against the bill without them.
                            _invoice.ClearCapillaryLoyaltyBenefitsFromCurrentBill();

                            decimal totalSaleAmount;
                            decimal totalCapillaryLoyaltyRedeemAmount;
                            // When the check returns false, the sale and redemption totals it
                            // reported are shown; No is the default button, and choosing it
                            // returns without further changes.
                            if (!_invoice.IsCapillaryRedemptionAmountGreaterThanSaleAmount(out totalSaleAmount, out totalCapillaryLoyaltyRedeemAmount))
                            {
                                if (WindowsHelper.ShowMessage("Sale Amount: " + totalSaleAmount.ToString(AppContext.NumberFormatAmount) + System.Environment.NewLine
                                    + "Redemption Amount: " + totalCapillaryLoyaltyRedeemAmount.ToString(AppContext.NumberFormatAmount) + System.Environment.NewLine + System.Environment.NewLine
                                    + "Redemption amount is greater than Sale Amount. This is not allowed." + System.Environment.NewLine + System.Environment.NewLine
                                    + "Click 'Yes' to clear the redemption and proceed to payment window." + System.Environment.NewLine
                                    + "Click 'No' to go back and make necessary changes.", System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                                {
                                    return;
                                }

                                // if yes, then remove order of capillary coupon
                                _invoice.TpCRMCouponCode = string.Empty;
                                // Answering Yes resets all third-party CRM coupon fields on the
                                // invoice: text fields become empty, while the mobile and
                                // redemption factor become null.
                                _invoice.TpCRMCouponType = string.Empty;
                                _invoice.TpCRMCustomerMobile = null;
                                _invoice.TpCRMCustomerName = string.Empty;
                                _invoice.TpCRMDiscValidationCode = string.Empty;
                                _invoice.TpCRMRedFactor = null;
                                _invoice.TpCRMRedType = string.Empty;
                                _invoice.TpCRMRefNumber = string.Empty;
                            }
                        }
                        #endregion

                        // Credit notes are set off after the coupon fields are settled and before
                        // GST and promotions are recalculated.
                        _invoice.SetOffPOSOrderCreditNotes(); 
                        #region State Charge Calculation
                        // The AllowToOverrideGST setting is rewritten only when a customer is
                        // tagged; without one, any value from an earlier checkout stays in
                        // AppContext.
                        if (_invoice.Customer.HasValue)
                        {
                            MyStoreInfo storeInfo = MyStoreInfo.Get();
                            // Stays false unless a B2C customer (empty GSTIN) has a non-empty GST
                            // state code that differs from the store's and the policy calls for
                            // local tax.
                            bool chargedStateGST = false;

                            // Not applied for intra-state transactions
                            if (!string.IsNullOrEmpty(storeInfo.GSTStateCode) && !string.IsNullOrEmpty(_invoice.Customer.GSTStateCode))
                            {
                                #region Consumer or B2C customer
                                // If TOB is B2C, i.e. no GSTIN, Capture customer's GSTStateCode but apply store's state (SGST/CGST)
                                if (String.IsNullOrEmpty(_invoice.Customer.GSTIN))
                                {
                                    // compare state codes
                                    if (storeInfo.GSTStateCode != _invoice.Customer.GSTStateCode)
                                    {
                                        // for B2C customer if allow to apply gst state on remit to address then only we need to charged SGST/CGST otherwise we need to charged IGST
                                        string AllowToApplyGSTStateFromStorePolicy = System.Convert.ToString(PolicySettingReader.Read("AllowToApplyGSTStateFromStore"));
                                        // Policy values are matched as exact strings: "Prompt
                                        // user" asks the cashier, "Local" forces CGST and SGST,
                                        // and "Interstate" or any other value leaves the flag
                                        // false.
                                        if (AllowToApplyGSTStateFromStorePolicy == "Prompt user")
                                        {
                                            if (WindowsHelper.ShowMessage("Customer's GST state code is different from that of store's GST state code. Would you like to proceed with CGST & SGST billing?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                                            {
                                                chargedStateGST = true;
                                                Logger.LogToFile("Local GST charge calculated forcefully [Policy Type- Prompt user].");
                                            }
                                            else
                                                chargedStateGST = false;
                                        }
                                        else if (AllowToApplyGSTStateFromStorePolicy == "Local")
                                        {
                                            chargedStateGST = true;
                                            Logger.LogToFile("Local GST charge calculated forcefully  [Policy Type- Local].");
                                        }
                                        else if (AllowToApplyGSTStateFromStorePolicy == "Interstate")
                                        {
                                            chargedStateGST = false;
                                        }                                       
                                    }
                                }
                                #endregion
                            }
                            // Any earlier value is removed before the new one is added, so the
                            // flag holds this checkout's decision.
                            if (AppContext.HasSettings<bool>("AllowToOverrideGST"))
                                AppContext.RemoveSetting<bool>("AllowToOverrideGST");
                            AppContext.AddSetting<bool>("AllowToOverrideGST", chargedStateGST);
                        }
                        #endregion

                        #region CRM/Easyrewards Benefits
                        // Promotions are resolved again after the set-offs and GST decision, and
                        // coupon redemption then runs on the promoted bill.
                        _invoice.ResolvePromo();
                        // EMR goes to RedeemEMRCoupon; every other value goes to RedeemCoupon,
                        // which itself returns at once unless the loyalty type is EasyRewardz.
                        if(_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
                            RedeemEMRCoupon();
                        else
                            RedeemCoupon();
                        #endregion
                        string chnPseudo = string.Empty;
                        // The format gives a two-digit day, abbreviated month name and four-digit
                        // year; the same string is passed when releasing redemption points.
                        string chnTransactionDate = AppContext.CurrentDate.ToString("dd MMM yyyy");
                        string chnResponse = string.Empty;
                        decimal redeemAmount = 0;
                        if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EasyRewardz)
                        {
                            #region EasyRewardz Benefit
                            // Both values are read from the registered EasyRewardz settings; with
                            // no settings, redeemAmount stays 0 and the negative or zero checks
                            // below are skipped.
                            if (AppContext.HasSettings<EasyRewardzSettings>("EasyRewardzSettings"))
                            {
                                redeemAmount = AppContext.GetSetting<EasyRewardzSettings>("EasyRewardzSettings").BenefitDiscountAmount;
                                chnPseudo = AppContext.GetSetting<EasyRewardzSettings>("EasyRewardzSettings").PseudoNumber;
                            }
                            if (redeemAmount > 0)
                            {
                                // A negative net payable after the loyalty discount lets the
                                // cashier go back (No, the default) or clear the benefit and
                                // continue.
                                if (_invoice.NetPayable < 0)
                                {
                                    string msgChn = "Net payable is becoming negative after applying loyalty discount. This bill cannot not be saved." + Environment.NewLine + Environment.NewLine
                                        + "You can proceed by clearing loyalty benefit amount or you can go back and make necessary corrections." + Environment.NewLine
                                        + "Do you want to proceed?";
                                    if (WindowsHelper.ShowMessage(msgChn, MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.No)
                                        return;

                                    // Clearing runs in a fixed order: the discount is removed from
                                    // items, the points are released with the external service,
                                    // and the settings entry is replaced with a freshly resolved
                                    // instance whose OTP, pseudo number, points and amount are
                                    // emptied or zeroed.
                                    _invoice.ClearEasyRewardzBillDiscountFromItems();
                                    var chnIntegrator = Unity.Instance.Resolve<EasyRewardIntegrator>();
                                    chnIntegrator.ReleaseRedemptionPoints(chnPseudo, chnTransactionDate, _invoice.Customer.Mobile, out chnResponse);
                                    AppContext.RemoveSetting<EasyRewardzSettings>("EasyRewardzSettings");
                                    var erSettings = Unity.Instance.Resolve<EasyRewardzSettings>();
                                    erSettings.OTP = "";
                                    erSettings.PseudoNumber = "";
                                    erSettings.BenefitPoints = 0;
                                    erSettings.BenefitDiscountAmount = 0;
                                    AppContext.AddSetting<EasyRewardzSettings>("EasyRewardzSettings", erSettings);
                                }
                                // Evaluated after the negative-payable block, so it reads the net
                                // payable as left by any clearing done there; it applies when
                                // nothing remains to pay but LPDiscountAmt is 0.
                                if (_invoice.NetPayable == 0 && _invoice.LPDiscountAmt == 0)
                                {
                                    string msgChn = "Net payable is becoming zero but redemption has done.  This bill cannot not be saved." + System.Environment.NewLine + System.Environment.NewLine
                                        + "You can proceed by clearing loyalty benefit amount or you can go back and make necessary corrections." + System.Environment.NewLine
                                        + "Do you want to proceed?";
                                    if (WindowsHelper.ShowMessage(msgChn, MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.No)
                                        return;

                                    _invoice.ClearEasyRewardzBillDiscountFromItems();
                                    var chnIntegrator = Unity.Instance.Resolve<EasyRewardIntegrator>();
                                    chnIntegrator.ReleaseRedemptionPoints(chnPseudo, chnTransactionDate, _invoice.Customer.Mobile, out chnResponse);
                                    AppContext.RemoveSetting<EasyRewardzSettings>("EasyRewardzSettings");
                                    var erSettings = Unity.Instance.Resolve<EasyRewardzSettings>();
                                    erSettings.OTP = "";
                                    erSettings.PseudoNumber = "";
                                    erSettings.BenefitPoints = 0;
                                    erSettings.BenefitDiscountAmount = 0;
                                    AppContext.AddSetting<EasyRewardzSettings>("EasyRewardzSettings", erSettings);
                                }
                            }
                            #endregion
                        }
                        #region CRM/Easyrewards Benefit UI Cleanup
                        // The current-changed handler is called directly so that the state it
                        // derives from the selected row is refreshed after promotions and benefits
                        // changed the items.
                        _posBillItemsBindingSource_CurrentChanged(_posBillItemsBindingSource, EventArgs.Empty);
                        // Tells bound controls to re-read ItemReturnEnabled after the checkout
                        // changes above.
                        OnPropertyChanged("ItemReturnEnabled");
                        #region Show MOPUI
                        // The MOPUI view is added and shown only when the task pad region does not
                        // hold it yet; if it is already registered, this call neither adds nor
                        // shows it again.
                        if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("MOPUI"))
                        {
                            ViewPart view = Unity.Instance.Resolve<MOPUI>();
                            RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(view, "MOPUI");
                            RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("MOPUI");
                        }
                        #endregion
                        #endregion
                    }
                }
            }
        }
        /// <summary>
        /// Applies an EasyRewardz coupon stored under the ERCoupon setting and reconciles it with
        /// loyalty points already redeemed. The coupon's AllowRedemption value chooses the path: 0
        /// means coupon and points exclude each other, while 1 means both may apply. When points
        /// are redeemed and AllowRedemption is neither 0 nor 1, no branch runs.
        /// </summary>
        private void RedeemCoupon()
        {
            // Is Easy Rewards integrated?
            if (!(_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EasyRewardz))
                return;

            // Without a coupon stored under ERCoupon there is nothing to redeem, and the method
            // returns before loading the integrator settings.
            if (!AppContext.HasSettings<EasyRewardzSettings>("ERCoupon"))
                return;

            EasyRewardzCoupon erCoupon = AppContext.GetSetting<EasyRewardzCoupon>("ERCoupon");
            decimal redeemAmount = 0;
            string pseudoNumber = string.Empty;
            string transactionDate = AppContext.CurrentDate.ToString("dd MMM yyyy");
            string response = string.Empty;
            bool isErRedemptionApplied = false;
            string responseString = "";
            string endPoint = "";
            Logger.LogToFile("Loading EasyRewardz settings...");
            var erIntegrator = Unity.Instance.Resolve<EasyRewardIntegrator>();
            // Settings are loaded before the EasyRewardzSettings entry is checked below, so the
            // check sees the loaded state.
            erIntegrator.LoadSettings();
            Logger.LogToFile("EasyRewardz settings are loaded...");
            if (AppContext.HasSettings<EasyRewardzSettings>("EasyRewardzSettings"))
            {
                // A registered EasyRewardzSettings entry counts as points already being redeemed,
                // whatever its amount; the amount and pseudo number are kept for releasing the
                // points.
                isErRedemptionApplied = true;
                EasyRewardzSettings erSettings = AppContext.GetSetting<EasyRewardzSettings>("EasyRewardzSettings");
                redeemAmount = erSettings.BenefitDiscountAmount;
                pseudoNumber = erSettings.PseudoNumber;
            }
            // Coupon and points exclude each other here: the cashier must choose which to keep.
            if (isErRedemptionApplied && erCoupon.AllowRedemption == 0)
            {
                DialogResult userSelection = WindowsHelper.ShowMessage(String.Format("The redeemed loyalty points would be cleared if coupon is redeemed. Do you want to proceed?"),
                                                                    MessageBoxIcon.Question, MessageBoxButtons.YesNo);
                // Choosing No keeps the points and unblocks the coupon with the service, but the
                // ERCoupon setting itself is not removed on this path.
                if (userSelection == DialogResult.No)
                {
                    erIntegrator.UnblockCoupon(erCoupon.RequestId, erCoupon.CouponCode, out response, out endPoint);
                    return;
                }
                else if (userSelection == DialogResult.Yes)
                {
                    // Choosing Yes releases the points first, then clears the loyalty discount
                    // from the items and the redemption payment mode, so the coupon is resolved
                    // against a bill without loyalty benefits.
                    erIntegrator.ReleaseRedemptionPoints(pseudoNumber, transactionDate, _invoice.Customer.Mobile, out response);
                    _invoice.ClearEasyRewardzBillDiscountFromItems();
                    _invoice.ClearERRedemptionMOP();
                    _invoice.ResolveERCouponBenefit(out responseString);
                    // IsDiscountApplied is read from the coupon object fetched at the start; on
                    // failure the coupon is unblocked and its setting removed, so a later checkout
                    // will not retry it.
                    if (!erCoupon.IsDiscountApplied)
                    {
                        WindowsHelper.ShowMessage(String.Format("Tordarix EMR - Error \n\n Coupon redemption is failed for the following reason:\n\n{0}.\n\nThis coupon will be removed.", erCoupon.DiscountNotAppliedReason), MessageBoxIcon.Warning);
                        erIntegrator.UnblockCoupon(erCoupon.RequestId, erCoupon.CouponCode, out response, out endPoint);
                        AppContext.RemoveSetting<EasyRewardzCoupon>("ERCoupon");
                        return;
                    }
                }
            }
            // Both benefits may coexist: the loyalty discount is removed, the coupon is resolved,
            // and the loyalty benefit is then applied again on top of the coupon result.
            if (isErRedemptionApplied && erCoupon.AllowRedemption == 1)
            {
                _invoice.ClearEasyRewardzBillDiscountFromItems();
                _invoice.ResolveERCouponBenefit(out responseString);
                _invoice.ResolveLoyaltyBenefit();
                if (!erCoupon.IsDiscountApplied)
                {
                    WindowsHelper.ShowMessage(String.Format("Tordarix EMR - Error \n\n Coupon redemption is failed for the following reason:\n\n{0}.\n\nThis coupon will be removed.", erCoupon.DiscountNotAppliedReason), MessageBoxIcon.Warning);
                    erIntegrator.UnblockCoupon(erCoupon.RequestId, erCoupon.CouponCode, out response, out endPoint);
                    AppContext.RemoveSetting<EasyRewardzCoupon>("ERCoupon");
                    return;
                }
            }
            #region Coupon Redemption when no loyalty has been redeemed
            // With no points redeemed, only the coupon is resolved; a failure unblocks it and
            // removes the setting, in the same way as the other branches.
            if (!isErRedemptionApplied)
            {
                _invoice.ResolveERCouponBenefit(out responseString);
                if (!erCoupon.IsDiscountApplied)
                {
                    WindowsHelper.ShowMessage(String.Format("Tordarix POS - Error\n\n Coupon redemption is failed for the following reason:\n\n{0}.\n\nThis coupon will be removed.", erCoupon.DiscountNotAppliedReason), MessageBoxIcon.Warning);
                    erIntegrator.UnblockCoupon(erCoupon.RequestId, erCoupon.CouponCode, out response, out endPoint);
                    AppContext.RemoveSetting<EasyRewardzCoupon>("ERCoupon");
                }
            }
            #endregion
        }

        /// <summary>
        /// Applies an EMR coupon stored under the EMRCoupon setting, following the same three-way
        /// logic as RedeemCoupon. Here a registered EMRPointResponseData entry marks points as
        /// redeemed, and the service calls clear point or coupon redemption instead of releasing or
        /// unblocking.
        /// </summary>
        private void RedeemEMRCoupon()
        {
            if (!AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
                return;
            // Is EMR integrated?
            if (!(_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR))
                return;

            EMRCoupon emrCoupon = AppContext.GetSetting<EMRCoupon>("EMRCoupon");
            string transactionDate = AppContext.CurrentDate.ToString("dd MMM yyyy");
            string response = string.Empty;
            bool isErRedemptionApplied = false;
            string couponErrorMessage = "";
            string pointErrorMessage = "";
            // The coupon's AllowRedemption value is turned into a bool by the converter; a true
            // result lets the coupon and points coexist.
            bool allowRedemption = DBValueToCLRConverter.ToBoolean(emrCoupon.AllowRedemption);
            Logger.LogToFile("Loading EMR settings...");
            var erIntegrator = Unity.Instance.Resolve<EMRIntegrator>();
            erIntegrator.LoadSettings();
            Logger.LogToFile("EMR settings are loaded...");
            if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
            {
                isErRedemptionApplied = true;
            }
            // Coupon and points exclude each other, so the cashier chooses: No clears the coupon
            // redemption and returns, and Yes clears the point redemption and continues with the
            // coupon.
            if (isErRedemptionApplied && !allowRedemption)
            {
                DialogResult userSelection = WindowsHelper.ShowMessage(String.Format("The redeemed loyalty points would be cleared if coupon is redeemed. Do you want to proceed?"),
                                                                    MessageBoxIcon.Question, MessageBoxButtons.YesNo);
                if (userSelection == DialogResult.No)
                {
                    erIntegrator.ClearCouponRedemption(out pointErrorMessage, out couponErrorMessage);
                    return;
                }
                else if (userSelection == DialogResult.Yes)
                {
                    erIntegrator.ClearPointRedemption(out pointErrorMessage, out response);
                    _invoice.ClearEasyRewardzBillDiscountFromItems();
                    _invoice.ClearERRedemptionMOP();
                    // The coupon captured at the start is registered again if the setting is gone
                    // by this point, so the entry exists when the coupon benefit is resolved.
                    if (!AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
                        AppContext.AddSetting<EMRCoupon>("EMRCoupon", emrCoupon);
                    _invoice.ResolveEMRCouponBenefit(out couponErrorMessage);
                    // A failed resolution shows the reason, clears the coupon redemption with the
                    // service and removes the setting.
                    if (!emrCoupon.IsDiscountApplied)
                    {
                        WindowsHelper.ShowMessage(String.Format("Tordarix POS - Error" + System.Environment.NewLine + System.Environment.NewLine + " Coupon redemption is failed for the following reason:\n\n{0}.\n\nThis coupon will be removed.", emrCoupon.DiscountNotAppliedReason), MessageBoxIcon.Warning);
                        erIntegrator.ClearCouponRedemption(out pointErrorMessage, out couponErrorMessage);
                        AppContext.RemoveSetting<EMRCoupon>("EMRCoupon");
                        return;
                    }
                }
            }
            if (isErRedemptionApplied & allowRedemption)
            {
                _invoice.ClearEasyRewardzBillDiscountFromItems();
                if (!AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
                    AppContext.AddSetting<EMRCoupon>("EMRCoupon", emrCoupon);
                // In this branch the EMR coupon resolver is used and only its error text is kept.
                // The loyalty benefit is reapplied after the coupon.
                _invoice.ResolveEMRCouponBenefit(out couponErrorMessage);
                _invoice.ResolveLoyaltyBenefit();
                if (!emrCoupon.IsDiscountApplied)
                {
                    WindowsHelper.ShowMessage(String.Format("Coupon redemption is failed for the following reason:\n\n{0}.\n\nThis coupon will be removed.", emrCoupon.DiscountNotAppliedReason), MessageBoxIcon.Warning);
                    erIntegrator.ClearCouponRedemption(out pointErrorMessage, out couponErrorMessage);
                    AppContext.RemoveSetting<EMRCoupon>("EMRCoupon");
                    return;
                }
            }

            #region Coupon Redemption when no loyalty has been redeemed
            // With no points redeemed, the coupon is re-registered if needed and resolved alone; a
            // failure clears it with the service and removes the setting.
            if (!isErRedemptionApplied)
            {
                if (!AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
                    AppContext.AddSetting<EMRCoupon>("EMRCoupon", emrCoupon);
                _invoice.ResolveEMRCouponBenefit(out couponErrorMessage);
                if (!emrCoupon.IsDiscountApplied)
                {
                    WindowsHelper.ShowMessage(String.Format("Coupon redemption is failed for the following reason:\n\n{0}.\n\nThis coupon will be removed.", emrCoupon.DiscountNotAppliedReason), MessageBoxIcon.Warning);
                    erIntegrator.ClearCouponRedemption(out pointErrorMessage, out couponErrorMessage);
                    AppContext.RemoveSetting<EMRCoupon>("EMRCoupon");
                }
            }
            #endregion
        }
        /// <summary>
        /// Passes the response text as an integer id to the invoice's log update.
        /// </summary>
        public void UpdateTransactionLog(string responseString)
        {
            // Convert.ToInt32 turns a null string into 0 and throws FormatException for
            // non-numeric text or OverflowException for values outside the Int32 range.
            _invoice.UpdateTransactionLog(Convert.ToInt32(responseString));
        }
        /// <summary>
        /// Shows the item list in the task pad region only when no view named ItemList is
        /// registered there; a second call while it is registered does nothing.
        /// </summary>
        public void ShowItemList()
        {
            if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("ItemList"))
            {
                ViewPart view = Unity.Instance.Resolve<ItemListDevX>();
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(view, "ItemList");
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("ItemList");
            }
        }
        #endregion
    }
}
