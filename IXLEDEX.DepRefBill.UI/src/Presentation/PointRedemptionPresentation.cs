/*
 * Backs a loyalty-points redemption view for a deposit or refund bill. The constructor picks a
 * bill domain object from the Unity container by caller and bill-type codes, registers the two
 * events with the application event broker, and loads the customer's point balances, refreshing
 * them from the web first when a connection is available. Setting PointsToRedeem recalculates
 * TokenValue through CalculateAmountRewarded. Redeem validates the amount, may run an OTP dialog,
 * asks the bill object for a redemption token, sends any configured SMS messages, and then assigns
 * the token and raises PointsRedeemed. OnDispose unregisters both publishers from the broker.
 */
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.Unity;
using IXLEDEX.SharedBusiness.Business;
using IXLEDEX.SharedUI.Presenter;
using NPOS.Types.Customer;
using NPOS.Types.DepRefBill;
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace IXLEDEX.DepRefBill.UI.Presentation
{
    [ExcludeFromCodeCoverage]
    public class PointRedemptionPresentation : VeldeBex.Core.PresentationModelBase
    {
        #region Fields

        /// <summary>
        /// Resolved once in the constructor and read by every property and method below, including
        /// Customer and the points binding, so all of them depend on the constructor having
        /// assigned it.
        /// </summary>
        private IDepRefBillBase _depRefBillBase = null;

        /// <summary>
        /// The five balance fields are filled directly in BindToDomainModels, so no per-property
        /// change notice is raised for them; a single OnDataBindingChanged follows instead.
        /// </summary>
        private decimal _openingPoints = 0;
        private decimal _earnedpoints = 0;
        private decimal _redeemedPoints = 0;
        private decimal _closingPoints = 0;
        private decimal _shadowRedeemed = 0;
        /// <summary>
        /// User input; its setter keeps _tokenValue in step with it.
        /// </summary>
        private decimal _pointsToRedeem = 0;
        private decimal _tokenValue = 0;
        /// <summary>
        /// Compared against "B" or "P" in the constructor, while _billType is compared against "D"
        /// or "R".
        /// </summary>
        private string _caller;
        private string _billType;

        #endregion

        #region Events

        /// <summary>
        /// Published to the application event broker under this same name, so the string passed at
        /// registration must match the event name.
        /// </summary>
        public event EventHandler<GlobalEventArgs> ViewContainerSizeChangeRequested;

        /// <summary>
        /// Nothing is raised when no handler is attached.
        /// </summary>
        private void OnViewContainerSizeChangeRequested(object sender, GlobalEventArgs e)
        {
            if (ViewContainerSizeChangeRequested != null)
                ViewContainerSizeChangeRequested(sender, e);
        }

        public event EventHandler<GlobalEventArgs> PointsRedeemed;

        private void OnPointsRedeemed(object sender, GlobalEventArgs e)
        {
            if (PointsRedeemed != null)
                PointsRedeemed(sender, e);
        }

        #endregion

        #region Constructor(s)

        /// <summary>
        /// DisplayName is set before BindToDomainModels runs, and that binding can show message
        /// boxes while the object is still being constructed.
        /// </summary>
        public PointRedemptionPresentation(string caller, string billType)
        {
            DisplayName = "Redeem points";
            _caller = caller;
            _billType = billType;
            // Only three pairs resolve an object: B with D, B with R, and P with D. Any other pair
            // leaves _depRefBillBase at null.
            if (_caller == "B" && _billType == "D")
                _depRefBillBase = Unity.Instance.Resolve<IDepositBillBackOffice>("CurrentDepositBillBackOfficeInstance");
            else if (_caller == "B" && _billType == "R")
                _depRefBillBase = Unity.Instance.Resolve<IRefundBillBackOffice>("CurrentRefundBillBackOfficeInstance");
            else if (_caller == "P" && _billType == "D")
                _depRefBillBase = Unity.Instance.Resolve<IDepositBillPOS>("CurrentDepositBillBackOfficeInstance");

            // Registration lets subscribers elsewhere receive these events by name without holding
            // a reference to this presenter.
            ApplicationEventBroker.Instance.RegisterPublisher("ViewContainerSizeChangeRequested", this,
                                                              "ViewContainerSizeChangeRequested");

            ApplicationEventBroker.Instance.RegisterPublisher("PointsRedeemed", this,
                                                              "PointsRedeemed");

            // Runs last because it reads the bill object resolved above.
            BindToDomainModels();
        }

        #endregion

        #region Overrides

        protected override void OnDispose()
        {
            // Unregisters the same name, publisher and event triples that the constructor
            // registered.
            ApplicationEventBroker.Instance.UnregisterPublisher("ViewContainerSizeChangeRequested", this,
                                                                "ViewContainerSizeChangeRequested");

            ApplicationEventBroker.Instance.UnregisterPublisher("PointsRedeemed", this,
                                                                "PointsRedeemed");

            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #region Properties

        #region Primitive

        /// <summary>
        /// The balance properties are read-only from outside; only this class sets them.
        /// </summary>
        public decimal OpeningPoints
        {
            get { return _openingPoints; }
            private set
            {
                _openingPoints = value;
                OnPropertyChanged("OpeningPoints");
            }
        }

        public decimal Earnedpoints
        {
            get { return _earnedpoints; }
            private set
            {
                _earnedpoints = value;
                OnPropertyChanged("Earnedpoints");
            }
        }

        public decimal RedeemedPoints
        {
            get { return _redeemedPoints; }
            private set
            {
                _redeemedPoints = value;
                OnPropertyChanged("RedeemedPoints");
            }
        }

        public decimal ClosingPoints
        {
            get { return _closingPoints; }
            private set
            {
                _closingPoints = value;
                OnPropertyChanged("ClosingPoints");
            }
        }

        public decimal ShadowRedeemed
        {
            get { return _shadowRedeemed; }
            private set
            {
                _shadowRedeemed = value;
                OnPropertyChanged("ShadowRedeemed");
            }
        }

        /// <summary>
        /// The setter is public and every assignment calls CalculateAmountRewarded. For example,
        /// setting 0 shows the zero-points warning and leaves TokenValue at 0. The TokenValue
        /// change notice is raised before the PointsToRedeem notice.
        /// </summary>
        public decimal PointsToRedeem
        {
            get { return _pointsToRedeem; }
            set
            {
                _pointsToRedeem = value;
                TokenValue = CalculateAmountRewarded(_pointsToRedeem);
                OnPropertyChanged("PointsToRedeem");

            }
        }

        public decimal TokenValue
        {
            get { return _tokenValue; }
            private set
            {
                _tokenValue = value;
                OnPropertyChanged("TokenValue");
            }
        }

        #endregion

        /// <summary>
        /// Read live from the bill object, with no change notification of its own.
        /// </summary>
        public CustomerInfo Customer
        {
            get { return _depRefBillBase.Customer; }
        }

        #endregion

        #region Public

        /// <summary>
        /// Returns 0 when the points fail validation, OTP validation does not succeed or no token is
        /// created. Otherwise
        /// it returns 1 after the token is assigned and PointsRedeemed is raised.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public int Redeem()
        {
            
            string scoresErrorMessage = string.Empty;
            
            // Validation runs on the current PointsToRedeem. The domain's error text is shown
            // unchanged, and 0 is returned before any dialog or token work starts.
            if (!_depRefBillBase.CanRedeemPoints(true, PointsToRedeem, out   scoresErrorMessage))
            {
                WindowsHelper.ShowMessage(scoresErrorMessage,
                                    MessageBoxIcon.Error);
                return 0;
                
            }

            //Check if OTP validation is enabled to Points Redemption. If yes, get the member details for the customer and validate against the OTP.
            if (_depRefBillBase.Customer.Card.PointBenefit.IsOTPEnabled)
            {
                // The OTP presenter receives the customer's mobile number, and its form is shown
                // modally.
                var otpSecurityPresenter_LoyaltyPoint = new OTPSecurityForLoyaltyBenefitPresenter(false, _depRefBillBase.Customer.Mobile);

                Form otpSecurityForm = WindowsHelper.LoadControlInForm(otpSecurityPresenter_LoyaltyPoint.UI, "One Time Password (OTP) Validation", true);
                otpSecurityForm.MaximizeBox = false;
                otpSecurityForm.MinimizeBox = false;
                DialogResult dialogResult = otpSecurityForm.ShowDialog();
                // The form is unloaded and disposed as soon as the dialog closes. Only the
                // presenter's properties are read after that.
                WindowsHelper.UnloadControlFromForm(otpSecurityForm, otpSecurityPresenter_LoyaltyPoint.UI);
                otpSecurityForm.Dispose();

                // MemberIsValid alone decides whether redemption can go on. The dialog result only
                // chooses which message is shown.
                if (!otpSecurityPresenter_LoyaltyPoint.MemberIsValid)
                {
                    if (dialogResult == DialogResult.Cancel)
                        WindowsHelper.ShowMessage("OTP validation is cancelled by the user. Request for redemption cannot be processed without this.",
                                                   MessageBoxIcon.Error);
                    else
                        WindowsHelper.ShowMessage("OTP validation is not successful. Request for redemption cannot be processed without this.",
                                                   MessageBoxIcon.Error);
                    return 0;
                }

                // OTP details are stored on the bill only when the member is valid and the dialog
                // closed with OK.
                if (dialogResult == DialogResult.OK)
                {
                    //Pass the OTP and the authorising id to the domain model for saving in the bill
                    _depRefBillBase.SetOTPValidationDetailsForSavingInDepRefBill(otpSecurityPresenter_LoyaltyPoint.OTP, otpSecurityPresenter_LoyaltyPoint.OTPAuthorizedById);
                }
            }


            // A positive id means a token was created. The SMS block below runs only in that case.
            int tokenId = _depRefBillBase.RedeemPoints(PointsToRedeem, true);
            if (tokenId > 0)
            {
                // Any exception while sending SMS is logged and swallowed, so the redemption still
                // goes on to assign the token.
                try
                {
                    VeldeBex.Logger.LogToFile("Going to check if SMS gateway setting is available...");
                    if (VeldeBex.AppContext.HasSettings<SMSGatewaySettings>("SMSGatewaySettings"))
                    {
                        VeldeBex.Logger.LogToFile("SMS gateway setting is present.");
                        DataTable dtTask = new DataTable(); ;
                        DataTable dtSMSContent = new DataTable();

                        string qry = string.Empty;
                        string smsText = string.Empty;
                        string recipientMobile = string.Empty;
                        string responseText = string.Empty;
                        VeldeBex.Logger.LogToFile("check if any SMS POS task available against event - 'LPREDEEMED'...");
                        // Each returned row is one SMS task for the "LPREDEEMED" event and carries
                        // its own query in the SmsQuery column.
                        dtTask = _depRefBillBase.GetPOSSMSTasks("LPREDEEMED");
                        VeldeBex.Logger.LogToFile(string.Format("{0} Nos of task(s) found against event - 'LPREDEEMED'", dtTask.Rows.Count));
                       
                        foreach (DataRow row in dtTask.Rows)
                        {
                            qry = VeldeBex.DBValueToCLRConverter.ToString(row["SmsQuery"], string.Empty);
                            if (!string.IsNullOrEmpty(qry))
                            {
                                // The same table variable is reused for every task.
                                dtSMSContent.Clear();
                                // The <TOKENID> placeholder is replaced with the token id padded
                                // by spaces. For example, token 57 turns "where id=<TOKENID>" into
                                // "where id= 57 ".
                                qry = qry.Replace("<TOKENID>", " " + VeldeBex.DBValueToCLRConverter.ToString(tokenId, string.Empty) + " ");
                                VeldeBex.Logger.LogToFile("Executing query for SMS Text and Recipients information...");

                                dtSMSContent = _depRefBillBase.GetPOSSMSTextAndRecipients(qry);
                                // Only the first row of the query result is used for the text and
                                // the recipients.
                                if (dtSMSContent.Rows.Count > 0)
                                {
                                    smsText = VeldeBex.DBValueToCLRConverter.ToString(dtSMSContent.Rows[0]["SMSTEXT"], string.Empty);
                                    recipientMobile = VeldeBex.DBValueToCLRConverter.ToString(dtSMSContent.Rows[0]["Recipients"], string.Empty);

                                    VeldeBex.Logger.LogToFile(String.Format("Sending SMS '{0}' to the recipients '{1}'.", smsText, recipientMobile));
                                    // Recipients arrive as one comma-separated string and are
                                    // split into an array. The gateway settings are looked up
                                    // again for each argument.
                                    responseText = VeldeBex.SMSSender.Send(smsText,
                                                                         recipientMobile.Split(','),
                                                                         VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").URL,
                                                                         VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").UserName,
                                                                         VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").Password,
                                                                         VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").Port,
                                                                         VeldeBex.DBValueToCLRConverter.ToString(VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").CountryPrefix, string.Empty),
                                                                         VeldeBex.DBValueToCLRConverter.ToInt(VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").HTTPRequestTimeout, 0),
                                                                         VeldeBex.DBValueToCLRConverter.ToInt(VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").IncludeISDCode, 0),
                                                                         160,
                                                                         10);
                                    // This is logged once Send returns, whatever it returned. The
                                    // gateway's response text is logged on the next line.
                                    VeldeBex.Logger.LogToFile("SMS sent successfully.");
                                    VeldeBex.Logger.LogToFile(responseText);
                                }
                                else
                                {
                                    VeldeBex.Logger.LogToFile("No SMS Text or Recipients found. Please contact with the administrator.");
                                    VeldeBex.Logger.LogToFile("Query fired to retrieve SMS Text & Recipients: " + qry);
                                }
                            }
                        }
                    }
                }
                catch(Exception exp)
                {
                    VeldeBex.Logger.LogError(exp);
                }
            }

            // Checked after the SMS block so that a failed token creation stops the method with an
            // error message.
            if (tokenId <= 0)
            {
                WindowsHelper.ShowMessage("Points could not be redeemed as no token was created.",
                                    MessageBoxIcon.Error);
                return 0;
            }

            // The token is attached to the bill before PointsRedeemed is raised, so subscribers
            // see a bill that already holds it.
            _depRefBillBase.AssignRedemptionToken(tokenId, 0, true);
            OnPointsRedeemed(this, new GlobalEventArgs(EventArgs.Empty));
            return 1;
        }

        /// <summary>
        /// The body is empty, so calling it has no effect.
        /// </summary>
        public void Printtoken()
        {
        }

        #endregion

        #region Protected

        /// <summary>
        /// When the web database cannot be reached, the reason is appended to the error message.
        /// The local AccumulationInfo is still read below.
        /// </summary>
        protected override void BindToDomainModels()
        {
            var whynot = String.Empty;

            if (!_depRefBillBase.CanConnectWeb(out whynot))
                WindowsHelper.ShowMessage(
                                    "Cannot redeem points as this machine cannot connect to the web database. Check if this machine is connected to the internet." +
                                    "\n\n" + whynot, MessageBoxIcon.Error);
            else
            {
                // Points are refreshed from the web only when the customer's card has a point
                // benefit.
                if (_depRefBillBase.Customer.Card.PointBenefit.HasValue)
                    _depRefBillBase.Customer.Card.PointBenefit.LoadPointsFromWeb();
            }

            // With no accumulation info, the balances keep their zero defaults and no data-binding
            // notice is raised.
            if (_depRefBillBase.Customer.Card.PointBenefit.AccumulationInfo.HasValue)
            {
                _openingPoints = _depRefBillBase.Customer.Card.PointBenefit.AccumulationInfo.Opening;
                _earnedpoints = _depRefBillBase.Customer.Card.PointBenefit.AccumulationInfo.Earned;
                _redeemedPoints = _depRefBillBase.Customer.Card.PointBenefit.AccumulationInfo.Redeemed;
                _closingPoints = _depRefBillBase.Customer.Card.PointBenefit.AccumulationInfo.Closing;
                _shadowRedeemed = _depRefBillBase.Customer.Card.PointBenefit.AccumulationInfo.ShadowRedeemed;
                OnDataBindingChanged();
            }
        }

        protected override void UnbindFromDomainModels()
        {
        }

        #endregion

        #region Private

        /// <summary>
        /// Returns 0 when the card has no point benefit, and 0 with a warning when pointsToRedeem
        /// is zero. Otherwise the token value comes from GetTokenValue. Any exception there shows a
        /// configuration message and leaves the result at 0. A message returned by GetTokenValue is
        /// shown even when a value is also returned.
        /// </summary>
        public decimal CalculateAmountRewarded(decimal pointsToRedeem)
        {
            decimal _amount = 0.00m;
            if (!_depRefBillBase.Customer.Card.PointBenefit.HasValue)
                return 0;
            string message = string.Empty;
            try
            {
                //Check if the points to redeem is zero. If so, show a message and return.
                if (pointsToRedeem == 0)
                {
                    WindowsHelper.ShowMessage("Points to redeem should not be zero. Please enter non zero value.", MessageBoxIcon.Exclamation);
                    return 0;
                }

                _amount = _depRefBillBase.GetTokenValue(pointsToRedeem, out message);

            }
            catch (Exception)
            {
                WindowsHelper.ShowMessage("Redeeming of loyalty points is not possible due to configuration problem. Please contact Head Office.", MessageBoxIcon.Exclamation);
            }

            if (!string.IsNullOrEmpty(message))
                WindowsHelper.ShowMessage(message, MessageBoxIcon.Exclamation);

            return _amount;
        }

        /// <summary>
        /// Returns true only while the bill is new; a saved bill reports false.
        /// </summary>
        public bool LoyaltyPointRedemptionInCurrentBillEnabled
        {
            get
            {
                if (!_depRefBillBase.IsNew)
                    return (false);

                return (true);
            }
        }
        #endregion
    }
}
