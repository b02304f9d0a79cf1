/*
 * Drives the loyalty points redemption screen for the current invoice's customer. On construction
 * it resolves the invoice service from the Unity container, registers its two events with the
 * application event broker, and loads the card's point balances into bindable properties. Setting
 * PointsToRedeem asks the invoice for the matching token value. Redeem then checks eligibility and
 * runs OTP validation in a modal dialog when the card's point benefit requires it. After that it
 * redeems the points, sends any configured SMS notifications, attaches the token to the invoice
 * and raises PointsRedeemed. OnDispose unregisters the events that the constructor registered.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.SharedBusiness.Business;
using IXLEDEX.SharedUI.Presenter;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class PointRedemptionPresentation : PresentationModelBase
    {
        /// <summary>
        /// Resolved once in the constructor. All customer, card and point data below is read
        /// through _invoice on each access, so it reflects whichever customer the invoice holds at
        /// that moment.
        /// </summary>
        IInvoice _invoice;
        ITask _task;
        ICurrentTerminal _terminal;

        /// <summary>
        /// Registered with the application event broker under this same name in the constructor and
        /// unregistered in OnDispose.
        /// </summary>
        public event EventHandler<GlobalEventArgs> ViewContainerSizeChangeRequested;
        void OnViewContainerSizeChangeRequested(object sender, GlobalEventArgs e)
        {
            // The null check skips raising when nothing has subscribed; invoking a null delegate
            // would throw NullReferenceException.
            if (ViewContainerSizeChangeRequested != null)
                ViewContainerSizeChangeRequested(sender, e);
        }

        /// <summary>
        /// Raised only at the end of a successful Redeem, after the token has been assigned to the
        /// invoice.
        /// </summary>
        public event EventHandler<GlobalEventArgs> PointsRedeemed;
        void OnPointsRedeemed(object sender, GlobalEventArgs e)
        {
            if (PointsRedeemed != null)
                PointsRedeemed(sender, e);
        }

        /// <summary>
        /// Backing fields for the balance snapshot. BindToDomainModels writes them directly,
        /// bypassing the private setters, and then signals a single data-binding change rather than
        /// one notification per property.
        /// </summary>
        decimal _openingPoints = decimal.Zero;
        decimal _earnedpoints = decimal.Zero;
        decimal _redeemedPoints = decimal.Zero;
        decimal _closingPoints = decimal.Zero;
        decimal _shadowRedeemed = decimal.Zero;
        decimal _amountRewarded = decimal.Zero;
        decimal _pointsToRedeem = decimal.Zero;

        /// <summary>
        /// Construction has side effects. BindToDomainModels may show a modal error if the web
        /// database cannot be reached, and it loads points from the web when the database can be
        /// reached.
        /// </summary>
        public PointRedemptionPresentation()
        {
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();

            DisplayName = "Redeem points";

            // These registrations are paired with UnregisterPublisher calls in OnDispose, and the
            // names must match exactly in both places.
            ApplicationEventBroker.Instance.RegisterPublisher("ViewContainerSizeChangeRequested", this, "ViewContainerSizeChangeRequested");
            ApplicationEventBroker.Instance.RegisterPublisher("PointsRedeemed", this, "PointsRedeemed");

            BindToDomainModels();
        }

        /// <summary>
        /// Unregisters with the same names used in the constructor before handing off to the base
        /// disposal.
        /// </summary>
        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("ViewContainerSizeChangeRequested", this, "ViewContainerSizeChangeRequested");
            ApplicationEventBroker.Instance.UnregisterPublisher("PointsRedeemed", this, "PointsRedeemed");

            UnbindFromDomainModels();
            base.OnDispose();
        }

        public string CardNo
        {
            // Each call navigates Customer and Card with no null checks, so the invoice must hold
            // a customer with a card.
            get { return _invoice.Customer.Card.CardNo; }
        }

        public string MemberName
        {
            get { return _invoice.Customer.CustomerName; }
        }

        public string MobileNo
        {
            get { return _invoice.Customer.Mobile; }
        }

        public decimal OpeningPoints
        {
            get { return _openingPoints; }
            private set { _openingPoints = value; OnPropertyChanged("OpeningPoints"); }
        }

        public decimal Earnedpoints
        {
            get { return _earnedpoints; }
            private set { _earnedpoints = value; OnPropertyChanged("Earnedpoints"); }
        }

        public decimal RedeemedPoints
        {
            get { return _redeemedPoints; }
            private set { _redeemedPoints = value; OnPropertyChanged("RedeemedPoints"); }
        }

        public decimal ClosingPoints
        {
            get { return _closingPoints; }
            private set { _closingPoints = value; OnPropertyChanged("ClosingPoints"); }
        }

        public decimal ShadowRedeemed
        {
            get { return _shadowRedeemed; }
            private set { _shadowRedeemed = value; OnPropertyChanged("ShadowRedeemed"); }
        }

        public decimal PointsToRedeem
        {
            get { return _pointsToRedeem; }
            // Setter order matters: TokenValue is recalculated before PointsToRedeem's change
            // notification, so a view refreshing on that notification already sees the new token
            // value. Assigning 0 shows a warning from CalculateAmountRewarded and sets TokenValue
            // to 0.
            set {
                _pointsToRedeem = value;
                TokenValue = CalculateAmountRewarded(_pointsToRedeem);
                OnPropertyChanged("PointsToRedeem");
            }
        }

        decimal _tokenValue = decimal.Zero;
        public decimal TokenValue
        {
            get { return _tokenValue; }
            // Set only from the PointsToRedeem setter. It holds the value GetTokenValue returned
            // for the entered points, or 0 when the card has no point benefit, the points are zero
            // or the lookup throws.
            private set { _tokenValue = value; OnPropertyChanged("TokenValue"); }
        }

        /// <summary>
        /// Returns 1 once points are redeemed, and 0 when eligibility or OTP validation stops the
        /// redemption or no token is created. Each of those failures has already been shown to the user.
        /// </summary>
        public int Redeem()
        {
            string errMsg = string.Empty;
            // The invoice's eligibility check receives true and PointsToRedeem; when it refuses,
            // errMsg carries the reason that is shown.
            if (!_invoice.CanRedeemPoints(true, PointsToRedeem, out errMsg))
            {
                WindowsHelper.ShowMessage(errMsg, MessageBoxIcon.Error);
                return 0;
            }

             #region OTP verification
            // The dialog appears only when the point benefit requires OTP and the invoice does not
            // already report it as verified.
            if (_invoice.Customer.Card.PointBenefit.IsOTPEnabled)
            {
                if (!_invoice.IsOTPVerified())
                {
                    OTPSecurityForLoyaltyBenefitPresenter oTPSecurityForLoyaltyBenefitPresenter = new OTPSecurityForLoyaltyBenefitPresenter(false,_invoice.Customer.Mobile);
                    Form oTPSecurityForLoyaltyBenefitForm = WindowsHelper.LoadControlInForm(oTPSecurityForLoyaltyBenefitPresenter.UI, "One Time Password (OTP) Validation", true);
                    oTPSecurityForLoyaltyBenefitForm.MaximizeBox = false;
                    oTPSecurityForLoyaltyBenefitForm.MinimizeBox = false;
                    DialogResult result = oTPSecurityForLoyaltyBenefitForm.ShowDialog();
                    // The control is unloaded and the form disposed before the result is examined.
                    // The presenter object is a separate instance, so its MemberIsValid, OTP and
                    // OTPAuthorizedById are read afterwards.
                    WindowsHelper.UnloadControlFromForm(oTPSecurityForLoyaltyBenefitForm, oTPSecurityForLoyaltyBenefitPresenter.UI);
                    oTPSecurityForLoyaltyBenefitForm.Dispose();
                    // OK with a valid member stores the OTP details on the invoice and continues.
                    // Cancel with an invalid member shows the cancelled message, and Cancel with a
                    // valid member continues. Any other result with an invalid member, including
                    // OK, falls through to the not-successful message below.
                    if (result == DialogResult.OK)
                    {
                        if (oTPSecurityForLoyaltyBenefitPresenter.MemberIsValid)
                        {
                            _invoice.SetOTPValidationDetailsForSavingInPOSBill(oTPSecurityForLoyaltyBenefitPresenter.OTP, oTPSecurityForLoyaltyBenefitPresenter.OTPAuthorizedById);
                        }
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        if (!oTPSecurityForLoyaltyBenefitPresenter.MemberIsValid)
                        {
                            WindowsHelper.ShowMessage("OTP validation is cancelled by the user. Request for redemption cannot be processed without this.", MessageBoxIcon.Error);
                            return 0;
                        }
                    }
                    if (!oTPSecurityForLoyaltyBenefitPresenter.MemberIsValid)
                    {
                        WindowsHelper.ShowMessage("OTP validation is not successful. Request for redemption cannot be processed without this.", MessageBoxIcon.Error);
                        return 0;
                    }
                }
            }
                #endregion OTP verification

            #region OTP verification
            if (_invoice.Customer.Card.PointBenefit.IsOTPEnabled)
            {
                if (!_invoice.IsOTPVerified())
                {
                    OTPSecurityForLoyaltyBenefitPresenter oTPSecurityForLoyaltyBenefitPresenter = new OTPSecurityForLoyaltyBenefitPresenter(false, _invoice.Customer.Mobile);
                    Form oTPSecurityForLoyaltyBenefitForm = WindowsHelper.LoadControlInForm(oTPSecurityForLoyaltyBenefitPresenter.UI, "One Time Password (OTP) Validation", true);
                    oTPSecurityForLoyaltyBenefitForm.MaximizeBox = false;
                    oTPSecurityForLoyaltyBenefitForm.MinimizeBox = false;
                    DialogResult result = oTPSecurityForLoyaltyBenefitForm.ShowDialog();
                    WindowsHelper.UnloadControlFromForm(oTPSecurityForLoyaltyBenefitForm, oTPSecurityForLoyaltyBenefitPresenter.UI);
                    oTPSecurityForLoyaltyBenefitForm.Dispose();
                    if (result == DialogResult.OK)
                    {
                        if (oTPSecurityForLoyaltyBenefitPresenter.MemberIsValid)
                        {
                            _invoice.SetOTPValidationDetailsForSavingInPOSBill(oTPSecurityForLoyaltyBenefitPresenter.OTP, oTPSecurityForLoyaltyBenefitPresenter.OTPAuthorizedById);
                        }
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        if (!oTPSecurityForLoyaltyBenefitPresenter.MemberIsValid)
                        {
                            WindowsHelper.ShowMessage("OTP validation is cancelled by the user. Request for redemption cannot be processed without this.", MessageBoxIcon.Error);
                            return 0;
                        }
                    }
                    if (!oTPSecurityForLoyaltyBenefitPresenter.MemberIsValid)
                    {
                        WindowsHelper.ShowMessage("OTP validation is not successful. Request for redemption cannot be processed without this.", MessageBoxIcon.Error);
                        return 0;
                    }
                }
            }
            #endregion OTP verification

            int tokenId = _invoice.RedeemPoints(PointsToRedeem, true);

            #region Send SMS for the POS task (if any)
            // Notifications are sent only for a positive token id. The token assignment and the
            // PointsRedeemed event below also run only for a positive id.
            if (tokenId > 0)
            {
                // Any exception from the settings lookup, the queries or the sending is logged and
                // swallowed. An SMS failure therefore does not stop the token assignment and the
                // PointsRedeemed event that follow.
                try
                {
                    Logger.LogToFile("Going to check if SMS gateway setting is available...");
                    if (AppContext.HasSettings<SMSGatewaySettings>("SMSGatewaySettings"))
                    {
                        Logger.LogToFile("SMS gateway setting is present.");
                        DataTable tasks = new DataTable();
                        DataTable smsTextAndRecipients = new DataTable();
                        string query = string.Empty;
                        string smsText = string.Empty;
                        string recipients = string.Empty;
                        string smsResponse = string.Empty;

                        Logger.LogToFile("Check if any SMS POS task available against event - 'LPREDEEMED'...");
                        // Each returned row may hold an SmsQuery; rows whose query converts to an
                        // empty string are skipped.
                        tasks = _invoice.GetPOSSMSTasks("LPREDEEMED");
                        Logger.LogToFile(string.Format("{0} Nos of task(s) found against event - 'LPREDEEMED'", tasks.Rows.Count));

                        foreach (DataRow row in tasks.Rows)
                        {
                            query = DBValueToCLRConverter.ToString(row["SmsQuery"], string.Empty);
                            if (!string.IsNullOrEmpty(query))
                            {
                                smsTextAndRecipients.Clear();
                                // Every <TOKENID> placeholder is replaced by the token id with a
                                // space on each side. For tokenId 42 the placeholder becomes " 42
                                // ", which keeps it apart from the surrounding query text.
                                query = query.Replace("<TOKENID>", " " + DBValueToCLRConverter.ToString(tokenId, string.Empty) + " ");

                                Logger.LogToFile("Executing query for SMS Text and Recipients information...");
                                // Only the first row of the result is used. Its SMSTEXT is the
                                // message, and its Recipients value is split on commas into
                                // separate numbers below.
                                smsTextAndRecipients = _invoice.GetPOSSMSTextAndRecipients(query);
                                if (smsTextAndRecipients.Rows.Count > 0)
                                {
                                    smsText = DBValueToCLRConverter.ToString(smsTextAndRecipients.Rows[0]["SMSTEXT"], string.Empty);
                                    recipients = DBValueToCLRConverter.ToString(smsTextAndRecipients.Rows[0]["Recipients"], string.Empty);
                                    Logger.LogToFile(string.Format("Sending SMS '{0}' to the recipients '{1}'.", smsText, recipients));
                                    // The gateway settings are fetched from AppContext again for
                                    // each argument. Country prefix, timeout and ISD flag pass
                                    // through the converter with an empty string or 0 as
                                    // fallbacks.
                                    smsResponse = SMSSender.Send(smsText,
                                                                    recipients.Split(new char[] { ',' }),
                                                                        AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").URL,
                                                                        AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").UserName,
                                                                        AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").Password,
                                                                        AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").Port,
                                                                        DBValueToCLRConverter.ToString(AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").CountryPrefix, string.Empty),
                                                                        DBValueToCLRConverter.ToInt(AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").HTTPRequestTimeout, 0),
                                                                        DBValueToCLRConverter.ToInt(AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").IncludeISDCode, 0),
                                                                        160, 10);
                                    // Logged once Send returns without throwing; the gateway's
                                    // response text is logged next without being inspected.
                                    Logger.LogToFile("SMS sent successfully.");
                                    Logger.LogToFile(smsResponse);
                                }
                                else
                                {
                                    Logger.LogToFile("No SMS Text or Recipients found. Please contact with the administrator.");
                                    Logger.LogToFile("Query fired to retrieve SMS Text & Recipients: " + query);
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    Logger.LogError(exc);
                }
            }
            #endregion Send SMS for the POS task (if any)

            // This check comes after the SMS block, but that block only runs for a positive id, so
            // nothing has been sent when this branch is taken.
            if (tokenId <= 0)
            {
                WindowsHelper.ShowMessage("Points could not be redeemed as no token was created.", MessageBoxIcon.Error);
                return 0;
            }

            // The token is attached to the invoice before PointsRedeemed is raised, so subscribers
            // see the invoice already carrying the redemption.
            _invoice.AssignRedemptionToken(tokenId, 0, true);

            OnPointsRedeemed(this, new GlobalEventArgs(EventArgs.Empty));

            return 1;
        }

        public void Printtoken()
        {

        }

        /// <summary>
        /// Runs from the constructor. When the web connection check fails, the error is shown but
        /// loading continues. Any AccumulationInfo already on the point benefit is still copied, so
        /// the screen may show balances that were not refreshed from the web.
        /// </summary>
        protected override void BindToDomainModels()
        {
            string errMsg = string.Empty;
            if (!_invoice.CanConnectWeb(out errMsg))
                WindowsHelper.ShowMessage("Cannot redeem points as this machine cannot connect to the web database. Check if this machine is connected to the internet.\n\n" + errMsg, MessageBoxIcon.Error);
            else
            {
                if (_invoice.Customer.Card.PointBenefit.HasValue)
                    _invoice.Customer.Card.PointBenefit.LoadPointsFromWeb();
            }

            // Balances are copied only when accumulation info exists. Otherwise all five keep
            // their current values, zero on first load, and no binding change is signalled.
            if (_invoice.Customer.Card.PointBenefit.AccumulationInfo.HasValue)
            {
                _openingPoints = _invoice.Customer.Card.PointBenefit.AccumulationInfo.Opening;
                _earnedpoints = _invoice.Customer.Card.PointBenefit.AccumulationInfo.Earned;
                _redeemedPoints = _invoice.Customer.Card.PointBenefit.AccumulationInfo.Redeemed;
                _closingPoints = _invoice.Customer.Card.PointBenefit.AccumulationInfo.Closing;
                _shadowRedeemed = _invoice.Customer.Card.PointBenefit.AccumulationInfo.ShadowRedeemed;

                base.OnDataBindingChanged();
            }
        }

        protected override void UnbindFromDomainModels()
        {

        }

        /// <summary>
        /// Returns 0 without a prompt when the card has no point benefit, and 0 with a warning when
        /// pointsToRedeem is zero. Otherwise it returns the value from GetTokenValue. If
        /// GetTokenValue throws, a configuration warning is shown and 0 is returned. A non-empty
        /// errMsg is shown as a further warning, and the value already obtained is still returned.
        /// </summary>
        public decimal CalculateAmountRewarded(decimal pointsToRedeem)
        {
            decimal ret = 0.00m;
            if (!_invoice.Customer.Card.PointBenefit.HasValue)
                return decimal.Zero;

            string errMsg = string.Empty;
            try
            {
                // Only exactly zero is rejected here; negative values go on to GetTokenValue.
                if (pointsToRedeem == decimal.Zero)
                {
                    WindowsHelper.ShowMessage("Points to redeem should not be zero. Please enter non zero value.", MessageBoxIcon.Warning);
                    return decimal.Zero;
                }
                ret = _invoice.GetTokenValue(pointsToRedeem, out errMsg);
            }
            catch (Exception)
            {
                WindowsHelper.ShowMessage("Redeeming of loyalty points is not possible due to configuration problem. Please contact Head Office.", MessageBoxIcon.Warning);
            }
            if (!string.IsNullOrEmpty(errMsg))
                WindowsHelper.ShowMessage(errMsg, MessageBoxIcon.Warning);
            return ret;
        }
    }

    public class MobileNumberAnnotation
    {
        /// <summary>
        /// The pattern requires the text to begin with 07 followed by nine digits, each optionally
        /// followed by one space. Only the start is anchored, so characters after those digits do
        /// not prevent a match.
        /// </summary>
        public string MobileFormat = @"^(07(\d ?){9})";
    }
}
