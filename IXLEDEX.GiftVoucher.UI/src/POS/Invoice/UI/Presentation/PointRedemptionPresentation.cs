/*
 * Drives the loyalty-point redemption screen for the current gift-voucher bill, which it resolves
 * from the Unity container by name at construction. Construction also registers two events with
 * the application event broker and loads the card's point balances, refreshing them from the web
 * when a connection is possible. Setting PointsToRedeem recomputes TokenValue through the bill.
 * Redeem then checks eligibility, runs an optional OTP dialog, creates a redemption token, sends
 * any configured SMS notifications and attaches the token to the bill, leaving printing to the
 * bill's save. Disposal unregisters the broker events under the same names.
 */
using System;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.Unity;
using NPOS.Types;
using NPOS.Types.Customer;
using NPOS.Types.GiftVoucher;
using IXLEDEX.SharedBusiness;
using IXLEDEX.SharedBusiness.Business;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class PointRedemptionPresentation : PresentationModelBase
    {
        #region Events

        public event EventHandler<GlobalEventArgs> ViewContainerSizeChangeRequested;
        private void OnViewContainerSizeChangeRequested(object sender, GlobalEventArgs e)
        {
            if (ViewContainerSizeChangeRequested != null)
                ViewContainerSizeChangeRequested(sender, e);
        }


        /// <summary>
        /// Raised only at the end of a successful Redeem, after the token has been assigned to the
        /// bill.
        /// </summary>
        public event EventHandler<GlobalEventArgs> PointsRedeemed;
        private void OnPointsRedeemed(object sender, GlobalEventArgs e)
        {
            if (PointsRedeemed != null)
                PointsRedeemed(sender, e);
        }
        #endregion Events

        #region Declaration Section

        private IGVBill _gvBill;
        /// <summary>
        /// These balances are copied straight from the card's AccumulationInfo in
        /// BindToDomainModels; they stay 0 when that info has no value.
        /// </summary>
        private decimal _openingPoints = 0;
        private decimal _earnedpoints = 0;
        private decimal _redeemedPoints = 0;
        private decimal _closingPoints = 0;
        private decimal _shadowRedeemed = 0;
        private decimal _tokenValue = 0;
        private decimal _amountRewarded = 0;
        private decimal _pointsToRedeem = 0;

        #endregion

        #region Constructor

        public PointRedemptionPresentation()
        {
            // The name must match the registration of the current bill model; every call into
            // _gvBill in this class works on that shared instance.
            _gvBill = UnityContainerExtensions.Resolve<IGVBill>(Unity.Instance, "CurrentGVBillModelInstance");
            this.DisplayName = "Redeem points";


            // Register for events
            ApplicationEventBroker.Instance.RegisterPublisher("ViewContainerSizeChangeRequested", this, "ViewContainerSizeChangeRequested");
            // The broker names here must match those in OnDispose, which removes the same
            // registrations.
            ApplicationEventBroker.Instance.RegisterPublisher("PointsRedeemed", this, "PointsRedeemed");
            // Runs inside the constructor, so a web-connection failure message can appear as soon
            // as the presentation is created.
            BindToDomainModels(); //Bind GVBill with UI
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Publishers are unregistered before the base disposal runs.
        /// </summary>
        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("ViewContainerSizeChangeRequested", this, "ViewContainerSizeChangeRequested");
            ApplicationEventBroker.Instance.UnregisterPublisher("PointsRedeemed", this, "PointsRedeemed");


            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        #region Bindable props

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
            // TokenValue is recomputed through CalculateAmountRewarded, which may show warnings,
            // before the change is raised; for example, setting 0 shows the non-zero warning and
            // leaves TokenValue at 0.
            set { _pointsToRedeem = value; TokenValue = CalculateAmountRewarded(_pointsToRedeem); OnPropertyChanged("PointsToRedeem"); }
        }

        public decimal TokenValue
        {
            get { return _tokenValue; }
            private set { _tokenValue = value; OnPropertyChanged("TokenValue"); }
        }

        public CustomerInfo Customer
        {
            // Passes the bill's customer through unchanged, so it reflects whatever customer the
            // bill holds at the time of reading.
            get { return _gvBill.Customer; }
        }        
        #endregion

        #region Public Functions
        /// <summary>
        /// Returns 0 when the bill refuses the redemption, OTP validation ends with MemberIsValid
        /// false or no token is created. Every other path returns 1.
        /// </summary>
        public Int32 Redeem()
        {
            //To prevent double redemption check if he has already redeemed points in this bill
            String msg = String.Empty;
            // CanRedeemPoints reports the refusal reason in msg, which is shown before returning 0
            // with nothing changed.
            if (_gvBill.CanRedeemPoints(true, PointsToRedeem, out msg) == false)
            {
                WindowsHelper.ShowMessage(msg, System.Windows.Forms.MessageBoxIcon.Error);
                return 0;
            }

            #region Code for OTP security check
            if (_gvBill.Customer.Card.PointBenefit.IsOTPEnabled == true)
            {
                // The presenter is built for the customer's mobile number; the dialog is modal,
                // and the control is unloaded and the form disposed before the presenter's results
                // are read.
                IXLEDEX.SharedUI.Presenter.OTPSecurityForLoyaltyBenefitPresenter p = new SharedUI.Presenter.OTPSecurityForLoyaltyBenefitPresenter(false, _gvBill.Customer.Mobile);
                System.Windows.Forms.Form frmOTP = WindowsHelper.LoadControlInForm(p.UI, "One Time Password (OTP) Validation", true);
                frmOTP.MaximizeBox = false;
                frmOTP.MinimizeBox = false;
                System.Windows.Forms.DialogResult dr = frmOTP.ShowDialog();
                WindowsHelper.UnloadControlFromForm(frmOTP, p.UI);
                frmOTP.Dispose();
                // Only an OK result with a valid member stores the OTP and the authorizer on the
                // bill so they are saved with it.
                if (dr == System.Windows.Forms.DialogResult.OK && p.MemberIsValid == true)
                {
                    //Set the properties in the GV Bill model to be used during saving
                    //to save the details in osaletransbillotppointredemption table
                    _gvBill.SetOTPValidationDetailsForSavingInGVBill(p.OTP, p.OTPAuthorizedById);
                }
                else if (p.MemberIsValid == false)
                {
                    // The message tells a user cancel apart from a failed check; both end the
                    // redemption with 0 before any token is created.
                    if (dr == System.Windows.Forms.DialogResult.Cancel)
                        WindowsHelper.ShowMessage("OTP validation is cancelled by the user. Request for redemption cannot be processed without this.", System.Windows.Forms.MessageBoxIcon.Error);
                    else
                        WindowsHelper.ShowMessage("OTP validation failed. Request for redemption cannot be processed without this.", System.Windows.Forms.MessageBoxIcon.Error);
                    return 0;
                }
            }
            #endregion

            //If he is eligible, go and redeem points.
            //do not print token now as the bill is not saved yet.
            Int32 redemptionTokenId = _gvBill.RedeemPoints(this.PointsToRedeem, true);

            // gettting the sms query 
            if (redemptionTokenId > 0)
            {
                // SMS sending is wrapped so any failure is only logged; the token already exists
                // and the redemption continues either way.
                try
                {
                    Logger.LogToFile("Going to check if SMS gateway setting is available...");
                    // Nothing is sent when no SMSGatewaySettings entry is configured.
                    if (VeldeBex.AppContext.HasSettings<SMSGatewaySettings>("SMSGatewaySettings") == true)
                    {
                        Logger.LogToFile("SMS gateway setting is present.");
                        System.Data.DataTable dtPOSSMSTask = new System.Data.DataTable();
                        System.Data.DataTable dtSMSText = new System.Data.DataTable();
                        string smsQuery = string.Empty;
                        string smsText = string.Empty;
                        string recipients = string.Empty;
                        string smsResponse = string.Empty;

                        Logger.LogToFile("check if any SMS POS task available against event - 'LPREDEEMED'...");

                        // Each row returned for the LPREDEEMED event supplies its own SQL text;
                        // rows with an empty SmsQuery are skipped.
                        dtPOSSMSTask = _gvBill.GetPOSSMSTasks("LPREDEEMED");

                        Logger.LogToFile(string.Format("{0} Nos of task(s) found against event - 'LPREDEEMED'", dtPOSSMSTask.Rows.Count));

                        foreach (System.Data.DataRow r in dtPOSSMSTask.Rows)
                        {
                            smsQuery = DBValueToCLRConverter.ToString(r["SmsQuery"], string.Empty);
                            if (String.IsNullOrEmpty(smsQuery) == false)
                            {
                                dtSMSText.Clear();
                                // Every <TOKENID> placeholder is replaced with the id padded by
                                // spaces, so token 57 is inserted as ' 57 '.
                                smsQuery = smsQuery.Replace("<TOKENID>", " " + DBValueToCLRConverter.ToString(redemptionTokenId, string.Empty) + " ");

                                //execute sms query here..
                                Logger.LogToFile("Executing query for SMS Text and Recipients information...");

                                dtSMSText = _gvBill.GetPOSSMSTextAndRecipients(smsQuery);
                                // Only the first result row is used: its SMSTEXT is the message,
                                // and Recipients is a comma-separated list split into separate
                                // numbers for the sender.
                                if (dtSMSText.Rows.Count > 0)
                                {
                                    smsText = DBValueToCLRConverter.ToString(dtSMSText.Rows[0]["SMSTEXT"], string.Empty);
                                    recipients = DBValueToCLRConverter.ToString(dtSMSText.Rows[0]["Recipients"], string.Empty);

                                    Logger.LogToFile(string.Format("Sending SMS '{0}' to the recipients '{1}'.", smsText, recipients));

                                    // Gateway URL, credentials, port, country prefix, timeout and
                                    // ISD-code flag all come from the SMSGatewaySettings entry,
                                    // with the prefix falling back to empty and the two numeric
                                    // values to 0 through the converter.
                                    smsResponse = SMSSender.Send(
                                        smsText,
                                        recipients.Split(','),
                                        VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").URL,
                                        VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").UserName,
                                        VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").Password,
                                        VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").Port,
                                        DBValueToCLRConverter.ToString(VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").CountryPrefix, string.Empty),
                                        DBValueToCLRConverter.ToInt(VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").HTTPRequestTimeout, 0),
                                        DBValueToCLRConverter.ToInt(VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").IncludeISDCode, 0),
                                        160,
                                        10
                                        );
                                    // Logged once Send returns without throwing; the gateway's
                                    // response text follows.
                                    Logger.LogToFile("SMS sent successfully.");
                                    Logger.LogToFile(smsResponse);
                                }
                                else
                                {
                                    // An empty result only logs, and the query is written out with
                                    // the token id already substituted.
                                    Logger.LogToFile("No SMS Text or Recipients found. Please contact with the administrator.");
                                    Logger.LogToFile("Query fired to retrieve SMS Text & Recipients: " + smsQuery);
                                }
                            }
                        }
                    }
                }
                catch(Exception ex)
                {
                    Logger.LogError(ex);
                }
            }

            // ends here

            if (redemptionTokenId <= 0)
            {
                // A token id of 0 or less stops here, with the SMS step already skipped, and
                // nothing is attached to the bill.
                WindowsHelper.ShowMessage("Points could not be redeemed as no token was created.", System.Windows.Forms.MessageBoxIcon.Error);
                return 0;
            }

            //assign this redemption token to the current gvbill's mode of payment
            _gvBill.AssignRedemptionToken(redemptionTokenId, 0, true); //this token is associated with the current bill
                       

            // Raise event to tell other parts of the application that loyalty points are redeemed now
            OnPointsRedeemed(this, new GlobalEventArgs(EventArgs.Empty));


            //Important:'Return without printing the token'
            //because, the token will be printed when the bill is saved (not now), the token is
            //associated with the bill, so after saving, it will be printed in the saved bill.
            //because, 'redeem points' is a function of payment not related to 'printing' process.
            return 1;
        }

       

        public void Printtoken()
        {
        }
        #endregion

        public bool LoyaltyPointRedemptionInCurrentBillEnabled
        {
            get
            {
                // Redemption is offered only when the bill's IsNew is true; any other bill returns
                // false.
                if (_gvBill.IsNew == false) return false;
                else return true;
            }
        }

        #region Protected Functions: Binding UI controls

        protected override void BindToDomainModels()
        {
            //Bind the domain objects with UI
            //Before reading account info return error if no access to internet so that loyalty point counter is set to 0
            String msg = String.Empty;
            // A failed connection check only shows a message; the stored AccumulationInfo is still
            // read below, so balances can appear without a web refresh.
            if (_gvBill.CanConnectWeb(out msg) == false)
                WindowsHelper.ShowMessage("Cannot redeem points as this machine cannot connect to the web database. Check if this machine is connected to the internet.\n\n" + msg, System.Windows.Forms.MessageBoxIcon.Error);
            else
            {
                // Points are reloaded from the web only when the card has a point benefit.
                if (_gvBill.Customer.Card.PointBenefit.HasValue == true)
                    _gvBill.Customer.Card.PointBenefit.LoadPointsFromWeb();
            }

            if (_gvBill.Customer.Card.PointBenefit.AccumulationInfo.HasValue == true)
            {
                // Fields are set directly, bypassing the setters, so a single OnDataBindingChanged
                // replaces five property notifications.
                _openingPoints = _gvBill.Customer.Card.PointBenefit.AccumulationInfo.Opening;
                _earnedpoints = _gvBill.Customer.Card.PointBenefit.AccumulationInfo.Earned;
                _redeemedPoints = _gvBill.Customer.Card.PointBenefit.AccumulationInfo.Redeemed;
                _closingPoints = _gvBill.Customer.Card.PointBenefit.AccumulationInfo.Closing;
                _shadowRedeemed = _gvBill.Customer.Card.PointBenefit.AccumulationInfo.ShadowRedeemed;

                OnDataBindingChanged();
            }
        }

        protected override void UnbindFromDomainModels()
        {
        }

        #endregion

        #region Custom functions

        /// <summary>
        /// Returns 0 without calling the bill when the card has no point benefit, or, with a
        /// warning, when the points are zero. An exception from GetTokenValue is shown as a
        /// configuration warning and 0 is returned. A non-empty msg from the bill is also shown,
        /// but the computed amount is still returned.
        /// </summary>
        public decimal CalculateAmountRewarded(decimal pointsToRedeem)
        {
            decimal tokenAmount = 0.00m;
            //Before calculating amount rewarded in tokens user should be a loyalty card holder
            if (_gvBill.Customer.Card.PointBenefit.HasValue == false)
                return decimal.Zero;

            String msg = String.Empty;
            try
            {
                if (pointsToRedeem == decimal.Zero)
                {
                    WindowsHelper.ShowMessage("Points to redeem should not be zero. Please enter non zero value.", System.Windows.Forms.MessageBoxIcon.Warning);
                    return decimal.Zero;
                }
                tokenAmount = _gvBill.GetTokenValue(pointsToRedeem, out msg);
            }
            catch (Exception)
            {
                WindowsHelper.ShowMessage("Redeeming of loyalty points is not possible due to configuration problem. Please contact Head Office.", System.Windows.Forms.MessageBoxIcon.Warning);
            }

            if (String.IsNullOrEmpty(msg) == false)
                WindowsHelper.ShowMessage(msg, System.Windows.Forms.MessageBoxIcon.Warning);
            return tokenAmount;
        }

        #endregion
    }
}
