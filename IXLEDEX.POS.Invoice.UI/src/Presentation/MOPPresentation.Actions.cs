/*
 * Handles the actions on the MOP rows of the invoice payment screen. These actions copy, remove
 * and clear MOP rows, open the promotion, credit note, redemption token and debit note panes, and
 * release loyalty redemptions before the payment pane closes. Most actions read the selected row
 * from _mopBindingSource and pass its POSBillMOPId to _invoice, then call RefreshControlStates so
 * the screen matches the bill. For credit note adjustment, CreditNoteAdjustmentOTPvalidation reads
 * a policy setting and picks the OTP flow: ValidateCNROTP checks once up front, or
 * ShowCreditNotesOrRedemptionTokenList checks each selected note. ShowMOPdetail sends the current
 * MOP type to its detail dialog, and the two Clear…Redemption methods report through canCloseMOP
 * whether closing may go ahead.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex.Windows.Forms;

using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms.Composite;
using NPOS.Types;

using VeldeBex.Core;
using VeldeBex;
using IXLEDEX.Common;
using System.Net.Mail;
using System.IO;
using IXLEDEX.Security.Business;
using IXLEDEX.POS.Invoice.Business;
using VeldeBex.Security.Business;
using IXLEDEX.SharedUI.Presenter;
using AppContext = VeldeBex.AppContext;

using RegionNames = NPOS.Types.RegionNames;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public partial class MOPPresentation : PresentationModelBase
    {
        #region SendBillByEmail
        /// <summary>
        /// Returns false without checking any condition.
        /// </summary>
        private bool IsBillMailEnabled()
        {
            return false;
        }
        #endregion

        /// <summary>
        /// Lets the MailAddress constructor do the parsing. A malformed address such as "abc"
        /// raises FormatException, and a null or empty one raises an ArgumentException subtype, so
        /// both give false. "a@b" is accepted because the parser does not require a dot in the
        /// domain.
        /// </summary>
        private bool IsEmailValid(string eMail)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(eMail);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        public void SetPrinterOffOnError()
        {
            // Takes no argument, so the invoice alone decides which printer state is set.
            _invoice.SetPrinterState();
        }

        public void ExpandView(Size currentGridSize)
        {
            // Listeners on the view container get the current grid size as the event payload and
            // do the actual resizing.
            OnViewContainerSizeChangeRequested(this, new GlobalEventArgs(currentGridSize));
        }

        public void ClearPromotion()
        {
            // DataTable.Select finds wallet rows whose Detail is filled in, which marks a
            // completed wallet payment. If even one exists, promotions are locked.
            if (_invoice.POSBillMOPs.Select("Detail IS NOT NULL AND MOPType = 'WLT'").Length > 0)
            {
                WindowsHelper.ShowMessage("Wallet payment is already done, can not make promotional changes.", MessageBoxIcon.Error);
                return;
            }

            // Resolved from the Unity container. The task pad region is checked by view name, not
            // by instance, so the pane is added and shown only the first time.
            ClearPromotionsUI view = (ClearPromotionsUI)VeldeBex.Unity.Instance.Resolve<ClearPromotionsUI>();
            if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("ClearPromotionView"))
            {
                RegionManager.Instance
                          .GetRegion(RegionNames.POSRegions.TaskPad)
                          .AddView(view, "ClearPromotionView");

                RegionManager.Instance
                    .GetRegion(RegionNames.POSRegions.TaskPad)
                    .ShowView("ClearPromotionView");
            }
            // Runs whether or not the view was just added.
            view.Focus();
        }

        public void CopyMOP()
        {
            // Does nothing when the grid has no current row. Otherwise the current item is assumed
            // to be a DataRowView over a typed POSBillMOP row.
            if (_mopBindingSource.Current != null)
            {
                DataRowView dataRow = (DataRowView)_mopBindingSource.Current;
                POSBillItemCollection.POSBillMOP mop = (POSBillItemCollection.POSBillMOP)dataRow.Row;
                // The copy is done by the invoice. This method does not call RefreshControlStates
                // itself.
                _invoice.CopyMOP(mop.POSBillMOPId);
            }
        }

        public void RemoveMOP()
        {
            // Same guard and cast as CopyMOP. The removal is delegated to the invoice by row id,
            // and no refresh is called here.
            if (_mopBindingSource.Current != null)
            {
                DataRowView dataRow = (DataRowView)_mopBindingSource.Current;
                POSBillItemCollection.POSBillMOP mop = (POSBillItemCollection.POSBillMOP)dataRow.Row;
                _invoice.RemoveMOP(mop.POSBillMOPId);
            }
        }

        public void CreditNoteAdjustmentOTPvalidation()
        {
            // The policy value is compared in upper case, so the setting's casing does not matter.
            string otpAuth = VeldeBex.Security.Business.PolicySettingReader.Read("OTPAuthenticationForCNRInPOS").ToString();

            // OTP is checked once before the list opens. ValidateCNROTP is given no note number or
            // code. On success it opens the list with false, because no note is selected yet. Its
            // result and reason are discarded here.
            if(otpAuth.ToUpper() == "YES (GENERATE AT THE TIME OF ADJUSTMENT)")
            {
                string reason = string.Empty;
                ValidateCNROTP(false, string.Empty, string.Empty, out reason);
            }
            else if(otpAuth.ToUpper() == "YES (GENERATE AT THE TIME OF ISSUE)")
            {             
                // Passing true makes ShowCreditNotesOrRedemptionTokenList ask for an OTP after
                // each note is chosen, using that note's number.
                ShowCreditNotesOrRedemptionTokenList(true);                
            }
            else

               ShowCreditNotesOrRedemptionTokenList(false);
        }

        /// <summary>
        /// The argument order differs from ValidateCNROTP, which takes the credit note number
        /// before the OTP code. Unlike ValidateCNROTP, this method records the outcome in
        /// _memberIsverified rather than returning it.
        /// </summary>
        public void CNROTPvalidation(bool otpAtTheTimeOfIssue, string OTPCode, string creditNoteNo)
        {
            // The dialog is shown only when three things hold: nothing is tendered on the current
            // MOP, the invoice is not already OTP-verified and a customer is attached. Any other
            // case counts as verified with no prompt.
            bool otpverification =  _invoice.IsOTPVerified();
            

            if(_mopTenderedAmount == 0 && otpverification == false && _invoice.Customer.HasValue)
            {                
                // The presenter sends or checks the OTP against the customer's mobile number for
                // the given credit note.
                OTPSecurityForCreditNotePresenter OTPSecurityPresenter = new OTPSecurityForCreditNotePresenter(_invoice.Customer.Mobile, creditNoteNo, otpAtTheTimeOfIssue, OTPCode);
                Form OTPForm = OTPSecurityPresenter.UI.LoadControlInForm("One Time Password (OTP) Validation", true);
                OTPForm.MaximizeBox = false;
                OTPForm.MinimizeBox = false;
                DialogResult resultOTP = OTPForm.ShowDialog();

                // Results are read from the presenter, not the form, so they are still available
                // after the form is disposed.
                WindowsHelper.UnloadControlFromForm(OTPForm, OTPSecurityPresenter.UI);
                OTPForm.Dispose();

                if (resultOTP == DialogResult.OK)
                {
                    // If the dialog closes with OK but the member is not valid, nothing is stored
                    // and no message is shown.
                    if (OTPSecurityPresenter.MemberIsValid)
                    {
                        // The OTP and the id of whoever authorized it are saved on the invoice for
                        // the bill. They are also kept in fields for later use in this class.
                        _invoice.SetOTPValidationDetailsForSavingInPOSBill(OTPSecurityPresenter.OTP, OTPSecurityPresenter.OTPAuthorizedById);

                        _OTPCode = OTPSecurityPresenter.OTP;
                        _OTPAuthorizedByCode = OTPSecurityPresenter.OTPAuthorizedById;

                        _memberIsverified = true;

                        // When the OTP is tied to issue time, the caller is already inside the
                        // list flow, so the list is not reopened.
                        if (!otpAtTheTimeOfIssue)
                            ShowCreditNotesOrRedemptionTokenList(false);
                    }
                }
                else if (resultOTP == DialogResult.Cancel)
                {
                    // A Cancel after a valid member leaves the earlier state as it is. Dialog
                    // results other than OK or Cancel change nothing.
                    if (!OTPSecurityPresenter.MemberIsValid)
                    {
                        _memberIsverified = false;

                        WindowsHelper.ShowMessage("OTP validation is cancelled by the user. Request for credit note adjustment cannot be processed without this.", MessageBoxIcon.Error);                        
                    }
                }
            }
            else
            {
                // Covers an already-verified invoice, a MOP with an amount tendered, or no
                // customer.
                _memberIsverified = true;

                if (!otpAtTheTimeOfIssue)
                    ShowCreditNotesOrRedemptionTokenList(false);
            }
                        
        }

        /// <summary>
        /// Same gating as CNROTPvalidation, but it reports the result. It returns false when
        /// the user cancels without validating, when the dialog closes with OK and the member is
        /// not valid, or when an exception is thrown; the exception text goes to reason. It does
        /// not set _memberIsverified.
        /// </summary>
        public bool ValidateCNROTP(bool otpAtTheTimeOfIssue, string creditNoteNo, string OTPCode, out string reason)
        {
            try
            {
                // reason is assigned in both the try and catch paths, so the out value is set even
                // when IsOTPVerified throws.
                bool otpverification = _invoice.IsOTPVerified();
                reason = string.Empty;
                if (_mopTenderedAmount == 0 && otpverification == false && _invoice.Customer.HasValue)
                {                    
                    OTPSecurityForCreditNotePresenter OTPSecurityPresenter = new OTPSecurityForCreditNotePresenter(_invoice.Customer.Mobile, creditNoteNo, otpAtTheTimeOfIssue, OTPCode);

                    Form OTPForm = OTPSecurityPresenter.UI.LoadControlInForm("One Time Password (OTP) Validation", true);
                    OTPForm.MaximizeBox = false;
                    OTPForm.MinimizeBox = false;
                    DialogResult resultOTP = OTPForm.ShowDialog();

                    WindowsHelper.UnloadControlFromForm(OTPForm, OTPSecurityPresenter.UI);
                    OTPForm.Dispose();

                    if (resultOTP == DialogResult.OK)
                    {
                        if (OTPSecurityPresenter.MemberIsValid)
                        {
                            _invoice.SetOTPValidationDetailsForSavingInPOSBill(OTPSecurityPresenter.OTP, OTPSecurityPresenter.OTPAuthorizedById);

                            _OTPCode = OTPSecurityPresenter.OTP;
                            _OTPAuthorizedByCode = OTPSecurityPresenter.OTPAuthorizedById;

                            // Callers that pass true are already inside
                            // ShowCreditNotesOrRedemptionTokenList, so the list is opened again
                            // only for the adjustment-time flow.
                            if (!otpAtTheTimeOfIssue)
                                ShowCreditNotesOrRedemptionTokenList(false);
                        }
                        else
                            return false;
                    }
                    else if (resultOTP == DialogResult.Cancel)
                    {
                        // A Cancel with a valid member, or any other dialog result, falls through
                        // to the true return.
                        if (!OTPSecurityPresenter.MemberIsValid)
                        {
                            WindowsHelper.ShowMessage("OTP validation is cancelled by the user. Request for credit note adjustment cannot be processed without this.", MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    
                }
                else
                {
                    // No dialog is needed, so control goes straight to the note list when OTP is
                    // not tied to issue time.
                    if (!otpAtTheTimeOfIssue)
                        ShowCreditNotesOrRedemptionTokenList(false);
                }

                // True also covers the skipped-dialog case.
                return true;
            }
            catch(Exception ex)
            {
                reason = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// With nothing tendered, the selected CNR, RED or DNA row opens a picker. With an amount
        /// already tendered, it offers to remove that amount. Any other MOP type, or no current
        /// row, returns at once.
        /// </summary>
        public void ShowCreditNotesOrRedemptionTokenList(bool otpAtTheTimeOfIssue)
        {
            int posBillMOPId = 0;
            string reason = string.Empty;
            // Starts as true so that, when no OTP is needed, the adjustment below goes ahead
            // without validation.
            bool returnValue = true;

            if (_mopBindingSource.Current == null)
                return;

            if (_mopType != "CNR" && _mopType != "RED" && _mopType != "DNA")
                return;

            if (_mopBindingSource.Current != null)
            {
                DataRowView dataRow = (DataRowView)_mopBindingSource.Current;
                POSBillItemCollection.POSBillMOP mop = (POSBillItemCollection.POSBillMOP)dataRow.Row;
                posBillMOPId = mop.POSBillMOPId;
            }

            if (_mopType == "CNR")
            {
                // The lock check runs before both removal and selection, so a row locked by an
                // active promotion can neither be removed nor adjusted here.
                if (_invoice.IsMOPLocked(posBillMOPId) == MOPEntryLockedReasons.PromotionApplicable)
                {
                    WindowsHelper.ShowMessage("Selected mode of payment is locked by either item level or memo level or both kind of promotions which is active in current bill. You cannot accept payment in this mode.", MessageBoxIcon.Error);
                    return;
                }

                // A non-zero tendered amount means a note is already applied, so the action
                // becomes a confirmed removal.
                if (_mopTenderedAmount != 0)
                {
                    DataRowView dataRow = (DataRowView)_mopBindingSource.Current;
                    POSBillItemCollection.POSBillMOP mop = (POSBillItemCollection.POSBillMOP)dataRow.Row;

                    if (WindowsHelper.ShowMessage($"Are you sure you want to remove this Credit Note?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No)
                        return;

                    _invoice.RemoveCreditNote(mop.POSBillMOPId);
                    RefreshControlStates();
                }
                else
                {
                    DataRowView dataRow = (DataRowView)_mopBindingSource.Current;
                    POSBillItemCollection.POSBillMOP mop = (POSBillItemCollection.POSBillMOP)dataRow.Row;
                    // A value of 1 in AllowGlobalIssueReceive maps to true for the constructor.
                    // The raw value is also copied to the presenter below.
                    IXLEDEX.SharedUI.Presenter.CreditNoteScanPresenter presenter = new IXLEDEX.SharedUI.Presenter.CreditNoteScanPresenter(IXLEDEX.SharedBusiness.Business.SourceBillType.POSBill,mop.AllowGlobalIssueReceive == 1 ? true : false,
                        _invoice.CanSearchCreditNoteFromList(), _invoice.Customer.CustomerId);
                    // The constructor is given the customer id either way. The filter is then set
                    // to that id only when a customer is attached, and to an empty string
                    // otherwise.
                    if (_invoice.Customer.HasValue)
                        presenter.CustomerIdFilter = _invoice.Customer.CustomerId;
                    else
                        presenter.CustomerIdFilter = string.Empty;
                    presenter.AllowGlobalIssueReceive = mop.AllowGlobalIssueReceive;

                    Form the_form = presenter.UI.LoadControlInForm("Scan credit Note", true);
                    the_form.MaximizeBox = false;
                    the_form.MinimizeBox = false;
                    the_form.FormBorderStyle = FormBorderStyle.Fixed3D;
                    // Modal. The presenter's selection properties are read once the dialog
                    // returns.
                    DialogResult result = the_form.ShowDialog();

                    bool showCNlist = presenter.ShowCNList;

                    // Local notes are identified by a numeric id, where 0 means none was picked.
                    // Global notes use a string id, where empty means none was picked.
                    if (!presenter.IsSelectedCNGlobal)
                    {
                        if (presenter.SelectedCreditNoteId != 0)
                        {
                            if (otpAtTheTimeOfIssue)
                                returnValue = ValidateCNROTP(otpAtTheTimeOfIssue, presenter.SelectedCreditNoteNo, presenter.EncryptedOTP, out reason);

                            if (returnValue)
                                _invoice.AdjustCreditNoteInFull(posBillMOPId, presenter.SelectedCreditNoteId);
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(presenter.SelectedGlobalCreditNoteId))
                        {
                            if (otpAtTheTimeOfIssue)
                                returnValue = ValidateCNROTP(otpAtTheTimeOfIssue, presenter.SelectedCreditNoteNo, presenter.EncryptedOTP, out reason);

                            if (returnValue)
                                _invoice.AdjustGlobalCreditNoteInFull(posBillMOPId, presenter.GlobalPOSBillCN);

                        }
                    }
                    presenter.Dispose();
                }

                // Runs after either branch, so the removal path refreshes twice.
                RefreshControlStates();
            }

            if (_mopType == "RED")
            {
                if (_invoice.IsMOPLocked(posBillMOPId) == MOPEntryLockedReasons.PromotionApplicable)
                {
                    WindowsHelper.ShowMessage("Selected mode of payment is locked by either item level or memo level or both kind of promotions which is active in current bill. You cannot accept payment in this mode.", MessageBoxIcon.Error);
                    return;
                }

                // Same removal-or-select rule as for credit notes, applied to redemption tokens.
                if (_mopTenderedAmount != 0)
                {
                    DataRowView dataRow = (DataRowView)_mopBindingSource.Current;
                    POSBillItemCollection.POSBillMOP mop = (POSBillItemCollection.POSBillMOP)dataRow.Row;

                    if (WindowsHelper.ShowMessage($"Are you sure you want to remove this redemption token?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No)
                        return;

                    _invoice.RemoveRedemptionToken(mop.POSBillMOPId);
                    RefreshControlStates();
                }
                else
                {
                    DataRowView dataRow = (DataRowView)_mopBindingSource.Current;
                    POSBillItemCollection.POSBillMOP mop = (POSBillItemCollection.POSBillMOP)dataRow.Row;

                    // The override fills the list's constructor parameter named posBillMOPId. The
                    // first argument to Resolve is the registration name used to look up the list
                    // type.
                    ParameterOverride posBillMOPIdOverride = new ParameterOverride("posBillMOPId", mop.POSBillMOPId);
                    ViewPart view = VeldeBex.Unity.Instance.Resolve<RedemptionTokenList>("posBillMOPId", posBillMOPIdOverride);
                    // redemptionTokenListView_ViewPartClosed runs when the pane closes, so the
                    // screen can react to what was picked there.
                    view.ViewPartClosed += new EventHandler<GlobalEventArgs>(redemptionTokenListView_ViewPartClosed);
                    // Added and shown only when the task pad does not already hold a view under
                    // this name.
                    if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("RedemptionTokenListView"))
                    {
                        RegionManager.Instance
                                  .GetRegion(RegionNames.POSRegions.TaskPad)
                                  .AddView(view, "RedemptionTokenListView");

                        RegionManager.Instance
                            .GetRegion(RegionNames.POSRegions.TaskPad)
                            .ShowView("RedemptionTokenListView");
                    }
                    view.Focus();
                }
            }

            if (_mopType == "DNA")
            {
                if (_invoice.IsMOPLocked(posBillMOPId) == MOPEntryLockedReasons.PromotionApplicable)
                {
                    WindowsHelper.ShowMessage("Selected mode of payment is locked by either item level or memo level or both kind of promotions which is active in current bill. You cannot accept payment in this mode.", MessageBoxIcon.Error);
                    return;
                }

                // Same removal-or-select rule, applied to debit notes.
                if (_mopTenderedAmount != 0)
                {
                    DataRowView dataRow = (DataRowView)_mopBindingSource.Current;
                    POSBillItemCollection.POSBillMOP mop = (POSBillItemCollection.POSBillMOP)dataRow.Row;

                    if (WindowsHelper.ShowMessage($"Are you sure you want to remove this Debit Note?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No)
                        return;

                    _invoice.RemoveDebitNote(mop.POSBillMOPId);
                    RefreshControlStates();
                }
                else
                {
                    DataRowView dataRow = (DataRowView)_mopBindingSource.Current;
                    POSBillItemCollection.POSBillMOP mop = (POSBillItemCollection.POSBillMOP)dataRow.Row;

                    ParameterOverride posBillMOPIdOverride = new ParameterOverride("posBillMOPId", mop.POSBillMOPId);
                    // Resolved the same way as the redemption token list. When the pane closes,
                    // control goes to debitNoteListView_ViewPartClosed.
                    ViewPart view = VeldeBex.Unity.Instance.Resolve<DebitNoteList>("posBillMOPId", posBillMOPIdOverride);
                    view.ViewPartClosed += new EventHandler<GlobalEventArgs>(debitNoteListView_ViewPartClosed);
                    if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("DebitNoteListView"))
                    {
                        RegionManager.Instance
                                  .GetRegion(RegionNames.POSRegions.TaskPad)
                                  .AddView(view, "DebitNoteListView");

                        RegionManager.Instance
                            .GetRegion(RegionNames.POSRegions.TaskPad)
                            .ShowView("DebitNoteListView");
                    }
                    view.Focus();
                }

            }
        }

        /// <summary>
        /// Returns the result of the detail dialog chosen for the current MOP type, or 0 when no
        /// dialog applies. Examples of 0 are an unknown type, a VCH type without denominations, or
        /// a card type lacking both the terminal flag and a digit setting.
        /// </summary>
        public int ShowMOPdetail()
        {
            if (MOPType == "EDC" && Plugin == string.Empty)
            {
                // Without the terminal flag, card detail is shown only when _cardNoDigitsToCapture
                // has been set. With the flag, it is always shown.
                if (!_terminal.IsPlutusInstalled)
                {
                    if (_cardNoDigitsToCapture != null)
                        return ShowCreditCardDetail();
                    else return 0;
                }
                else return ShowCreditCardDetail();
            }
            else if (MOPType == "EDC" && Plugin != string.Empty)
                return CallThirdPartyPaymentPlugin();
            else if (MOPType == "VCH")
                if (_isDenominationApplicable)
                {
                    #region Capillary Code Integration
                    // A config file in the application folder switches voucher handling. It is
                    // only consulted when denominations apply.
                    string strCapillaryConfigFile = Path.Combine(AppContext.ApplicationPath, "Capillary.config");

                    Logger.LogToFile("Capillary: Validating the presence of the capilary gift voucher in application startup path location.");

                    if (File.Exists(strCapillaryConfigFile))
                    {
                        //checking whether MOP entered is a capillary MOP or normal MOP
                        #region Checking of MOP is Capillary MOP or normal MOP
                        string strBillMOPShortCode = GetURLFromConfig("MOPShortCode");
                        DataRowView currentRow = (DataRowView)_mopBindingSource.Current;
                        POSBillItemCollection.POSBillMOP posBillMOP = (POSBillItemCollection.POSBillMOP)currentRow.Row;

                        Logger.LogToFile("Capillary: Checking the voucher whether it is a capillary voucher or normal voucher.");

                        if (posBillMOP.MOPShortCode == strBillMOPShortCode)
                        {
                            Logger.LogToFile("Capillary: Calling ShowDenominationDetailForCapillary method for capillary vouchers.");
                            
                            //checking of MOP is Capillary MOP or normal MOP
                            return ShowDenominationDetailForCapillary();
                        }
                        else
                        {
                            Logger.LogToFile("Capillary: Capillary.config exists but calling normal voucher denomination.");

                            return ShowDenominationDetail();
                        }
                        #endregion
                    }
                    else
                    {
                        Logger.LogToFile("Capillary: Capillary.config does not exists . Calling normal voucher denomination.");

                        return ShowDenominationDetail();
                    }
                    #endregion
                }
                else
                    return 0;
            else if (MOPType == "RED")
                return ShowRedemptionDetail();
            else if (MOPType == "GVH")
                return ShowRedeemGVUI();
            else if (MOPType == "WLT")
                return ShowWalletPaymentUI();
            else
                return 0;

        }

        public void ClearAllMOPs()
        {
            // The option used also cancels item and memo promotions along with the MOP rows. The
            // refresh then shows the cleared state.
            _invoice.ClearAllMOP(Business.ClearMOPOptions.ClearMOPAndCancelPromotionForItemsAndMemo);
            RefreshControlStates();
        }

        /// <summary>
        /// This method will check the cancelation is allowable or not.
        /// If wallet payment is already made then cancallation is not allowed.
        /// </summary>
        /// <returns></returns>
        public bool canCancel()
        {
            // Lists the operations that clear a wallet payment, so the cashier knows a manual
            // refund will be needed.
            string strMsg = "Wallet payment has been made. You may proceed to make changes in items, discounts, sales person etc. But if you perform any of the following operations, the wallet payment will be cleared. You will then need to refund the wallet payment manually from the wallet provider portal.\n\n1. Clear Bill\n2. Hold bill\n3. Recall Held Bill\n4. Close the application\n\nAre you sure you want to proceed ??";

            // Same wallet filter as ClearPromotion. The check is skipped when no completed wallet
            // payment exists.
            DataRow[] mOPRows = _invoice.POSBillMOPs.Select("MOPType = 'WLT' AND Detail IS NOT NULL");
            if (mOPRows.Length != 0)
            {
                if (WindowsHelper.ShowMessage(strMsg, MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        public void ClearERRedemption(out bool canCloseMOP)
        {
            // Acts only when three things hold: the invoice's third-party loyalty is the provider
            // checked here, the redemption mode trims and upper-cases to "MOP", and its settings
            // entry exists. Otherwise closing is allowed.
            if (_invoice.ThirdPartyLoyalty == Business.ThirdPartyLoyalty.EasyRewardz && _invoice.RedemptionMode.ToUpper().Trim() == "MOP" && AppContext.HasSettings<EasyRewardzSettings>("EasyRewardzSettings"))
            {
                Logger.LogToFile("System is EasyRewardz integrated.");

                string redeemotp = string.Empty;
                string pseudonumber = string.Empty;
                // The "dd MMM yyyy" format gives a two-digit day, a short month name and a
                // four-digit year, and this is sent as the release date.
                string logdate = AppContext.CurrentDate.ToString("dd MMM yyyy");
                string errormessage = string.Empty;
                decimal amount = 0;
                // The default button is No, so pressing Enter keeps the redemption and blocks
                // closing.
                if (WindowsHelper.ShowMessage("Redemption amount will be released if you cancel. Do you want to continue?", MessageBoxIcon.Question, MessageBoxButtons.YesNo,MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {

                    if (AppContext.HasSettings<EasyRewardzSettings>("EasyRewardzSettings"))
                    {
                        redeemotp = AppContext.GetSetting<EasyRewardzSettings>("EasyRewardzSettings").OTP;
                        pseudonumber = AppContext.GetSetting<EasyRewardzSettings>("EasyRewardzSettings").PseudoNumber;
                        amount = AppContext.GetSetting<EasyRewardzSettings>("EasyRewardzSettings").BenefitDiscountAmount;
                        // The entry is removed right after reading. A later call then finds no
                        // settings, skips the prompt and allows closing.
                        AppContext.RemoveSetting<EasyRewardzSettings>("EasyRewardzSettings");
                    }

                    // A zero or negative benefit amount blocks closing, even though the settings
                    // entry is already gone.
                    if (amount > 0)
                    {
                        EasyRewardIntegrator easyReward = VeldeBex.Unity.Instance.Resolve<EasyRewardIntegrator>();

                        Logger.LogToFile("Loading EasyRewardz settings...");
                        easyReward.LoadSettings();
                        Logger.LogToFile("EasyRewardz settings are loaded.");


                        Logger.LogToFile("Releasing EasyRewardz redemption points...");
                        easyReward.ReleaseRedemptionPoints(pseudonumber, logdate, _invoice.Customer.Mobile, out errormessage);
                        Logger.LogToFile("EasyRewardz redemption points redeemed...");

                        // A release error is only logged. The MOP is still cleared and closing is
                        // still allowed.
                        if (!string.IsNullOrEmpty(errormessage))
                            Logger.LogToFile("Redeemed points could not be released." + Environment.NewLine + "Reason: " + errormessage);
                        else
                            Logger.LogToFile("Redeemed points released successfully.");

                        _invoice.ClearERRedemptionMOP();
                        canCloseMOP = true;
                    }
                    else
                        canCloseMOP = false;
                }
                else
                {
                    canCloseMOP = false;
                }
            }
            else
            {
                canCloseMOP = true;
            }


        }

        public void ClearEMRRedemption(out bool canCloseMOP)
        {
            // Only an invoice with no third-party loyalty uses this path. Any other value allows
            // closing at once.
            if (_invoice.ThirdPartyLoyalty == Business.ThirdPartyLoyalty.None)
            {
                Logger.LogToFile("System is EMR integrated.");
                canCloseMOP =  ClearEMRRedemption();
            }
            else
            {
                canCloseMOP = true;
            }
        }
        private bool ClearEMRRedemption()
        {
            // Stays false when the user answers No, and also when a matching branch finds a
            // benefit or coupon value of zero.
            bool canCloseMOP = false;
            EMRIntegrator easyReward = VeldeBex.Unity.Instance.Resolve<EMRIntegrator>();

            Logger.LogToFile("Loading EMR settings...");
            // Settings are loaded before anything is checked, so this runs even when no redemption
            // is stored.
            easyReward.LoadSettings();
            Logger.LogToFile("EMR settings are loaded.");
                // With neither stored entry present there is nothing to release, so closing is
                // allowed.
                if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData") || AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
                {
                if (WindowsHelper.ShowMessage("Redemption amount will be released if you cancel. Do you want to continue?", MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // The "MOP" test is case-sensitive, unlike the "DISCOUNT" test below. A mode
                    // of "mop" fails both tests and moves on to the coupon branch.
                    if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData") && AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").RedemptionMode == "MOP")
                    {
                        if (AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").BenefitValue > 0)
                        {
                            Logger.LogToFile("Releasing EMR redemption points...");
                            string ErrorFeedback = "";
                            string ErrorMessage = "";
                            // A release failure is only logged. The MOP is still cleared and the
                            // entry removed.
                            easyReward.ClearPointRedemption(out ErrorFeedback, out ErrorMessage);
                            if (!string.IsNullOrEmpty(ErrorMessage))
                                Logger.LogToFile("Redeemed points could not be released." + Environment.NewLine + "Reason: " + ErrorMessage);
                            else
                                Logger.LogToFile("Redeemed points released successfully.");

                            _invoice.ClearERRedemptionMOP();
                            AppContext.RemoveSetting<EMRPointResponseData>("EMRPointResponseData");
                            canCloseMOP = true;
                        }
                    }
                    else if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData") && AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").RedemptionMode.ToUpper() == "DISCOUNT")
                    {
                        if (AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").BenefitValue > 0)
                        {
                            // Points are released with the provider only when that is allowed
                            // before the bill is saved. The item discount is cleared either way.
                            if (AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").AllowPointRedemptionBeforeBillSave)
                            {
                                Logger.LogToFile("Releasing EMR redemption points...");
                                string ErrorFeedback = "";
                                string ErrorMessage = "";
                                easyReward.ClearPointRedemption(out ErrorFeedback, out ErrorMessage);
                                if (!string.IsNullOrEmpty(ErrorMessage))
                                    Logger.LogToFile("Redeemed points could not be released." + Environment.NewLine + "Reason: " + ErrorMessage);
                                else
                                    Logger.LogToFile("Redeemed points released successfully.");
                            }
                            _invoice.ClearEasyRewardzBillDiscountFromItems();
                            AppContext.RemoveSetting<EMRPointResponseData>("EMRPointResponseData");
                            canCloseMOP = true;
                        }
                    }
                    else if (AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
                    {
                        // Reached only when the point entry is missing or has another mode. In
                        // that case a coupon entry is handled here.
                        if (AppContext.GetSetting<EMRCoupon>("EMRCoupon").CouponDiscountValue > 0)
                        {
                            if (AppContext.GetSetting<EMRCoupon>("EMRCoupon").AllowCouponRedemptionBeforeBillSave)
                            {
                                string feedBack = string.Empty;
                                string errorMessage = string.Empty;
                                Logger.LogToFile("Releasing coupon..");
                                easyReward.ClearCouponRedemption(out feedBack, out errorMessage);
                                if (!string.IsNullOrEmpty(errorMessage))
                                    Logger.LogToFile("Coupon could not be released." + Environment.NewLine + "Reason: " + errorMessage);
                                else
                                    Logger.LogToFile("Coupon released successfully.");

                                // This is the only branch that tells the cashier about a failed
                                // release, with a warning. Closing is still allowed.
                                if (string.IsNullOrEmpty(errorMessage))
                                    Logger.LogToFile("Coupon is released.");
                                else
                                {
                                    WindowsHelper.ShowMessage("Coupon not released." + "Reason : " + errorMessage, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                                    Logger.LogToFile("Coupon not released." + "Reason : " + errorMessage);
                                }
                            }
                            // The coupon's bill-level discount is removed and its entry cleared
                            // even when the release call reported an error.
                            _invoice.ClearBillLevelDiscount();
                            AppContext.RemoveSetting<EMRCoupon>("EMRCoupon");
                            canCloseMOP = true;
                        }
                    }
                    else
                        canCloseMOP = true;
                    
                }
            }
            else
            {
                canCloseMOP = true;
            }

            return canCloseMOP;
        }
    }
}
