/*
 * Backs a form for adding or editing a point-of-sale customer and tagging that customer to the
 * current bill. Nearly every view property reads or writes an IPOSCustomer model, and the model's
 * property-change events are re-raised to the view. The constructor resolves the invoice and
 * terminal from the container, loads the ISD list and binds the model. Save validates and persists
 * the model, optionally registers the customer with the EMR or EasyRewardz loyalty service, and
 * swaps in a fresh model after a Get or New. It then reloads the saved record and may tag it to
 * the bill, with checks for delivery slips, expired cards and OTP. Binding and unbinding come in
 * pairs: unbinding disposes the model and sets it to null, and binding hooks it back up and
 * registers it in the container.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.EventBroker;

using VeldeBex.Security;
using VeldeBex.Security.Business;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.Common;
using IXLEDEX.POS.Task.Business;
using Microsoft.Practices.Unity;
using IXLEDEX.PaymentDrop.UI.Presenter;
using RFIDReader.UI.WinForm.Presenter;
using RFIDReader.UI.WinForm;
using IXLEDEX.SharedBusiness.Business;
using IXLEDEX.SharedUI.Presenter;
using IXLEDEX.POSOrder.UI.Presenter;
using IXLEDEX.Customer.Business;
using IXLEDEX.Security.Business;
using static IXLEDEX.POS.Invoice.Business.POSBillItemCollection;
using CustomerModel = IXLEDEX.Customer.Business.CustomerModel;
using YesOrNo = VeldeBex.Core.YesNo;

using CustomerInfo = NPOS.Types.Customer.CustomerInfo;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    /// <summary>
    /// The view properties follow whatever instance _customer holds at the moment. After Save
    /// replaces it, the same properties read a fresh blank model rather than the record that was
    /// just saved.
    /// </summary>
    public class CustomerAdditionPresentation : VeldeBex.Core.PresentationModelBase
    {
        #region "Events"
        /// <summary>
        /// Raised only through ExpandView. The constructor registers it with the application event
        /// broker under the same name, so broker subscribers get these requests without holding a
        /// reference to this object.
        /// </summary>
        public event EventHandler<GlobalEventArgs> ViewContainerSizeChangeRequested;
        private void OnViewContainerSizeChangeRequested(object sender, GlobalEventArgs e)
        {
            if (ViewContainerSizeChangeRequested != null)
                ViewContainerSizeChangeRequested(sender, e);
        }
        #endregion
        #region "Constructors"
        /// <summary>
        /// The supplied model is used until Save swaps it for a new container-resolved instance.
        /// The mobile number is applied only when New is called, and only if it is non-empty.
        /// </summary>
        public CustomerAdditionPresentation(IPOSCustomer customer, string mobile)
        {
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();
            _customer = customer;
            _suppliedMobileNo = mobile;
            // The policy is read once per instance. A database null becomes an empty string and
            // the value is trimmed, so RFIDEnabled treats a blank policy the same as a missing
            // one.
            _RFIDPolicy = VeldeBex.DBValueToCLRConverter.ToString(PolicySettingReader.Read(
                "CRMRFIDService"), "").Trim();

            DisplayName = "Add Customer";

            // Only the first table of the returned data set is used. The ISD list is loaded once
            // here and is not rebuilt when Save rebinds a new model.
            _ISDTable = _customer.GetISDList(null).Tables[0];
            _ISDBindingSource = new BindingSource();
            // The handler is attached before DataSource is assigned, so any current-row change
            // raised by that assignment already reaches the model through ISDId.
            _ISDBindingSource.CurrentChanged += _ISDBindingSource_CurrentChanged;
            _ISDBindingSource.DataSource = _ISDTable;

            // The membership flag is captured once from the initial model. It is not refreshed
            // when Save replaces _customer.
            BindToDomainModels();
            _IsMembershipNumberEnabled = _customer.IsMembershipNumberMandatory();
            // The broker name matches the event name, so ExpandView reaches broker subscribers.
            // OnDispose removes the registration.
            ApplicationEventBroker.Instance.RegisterPublisher("ViewContainerSizeChangeRequested", this, "ViewContainerSizeChangeRequested");
        }
        #endregion
        #region "Overrides"
        /// <summary>
        /// The publisher is unregistered before the model is disposed, so no size request can be
        /// published against a disposed model.
        /// </summary>
        protected override void OnDispose()
        {
            //Unregister the views to the event
            ApplicationEventBroker.Instance.UnregisterPublisher("ViewContainerSizeChangeRequested", this, "ViewContainerSizeChangeRequested");
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #region "View Properties"
        public string CustomerId
        {
            get { return _customer.CustomerId; }
        }

        public string Salutation
        {
            get
            {
                return _customer.Salutation;
            }
            set
            {
                _customer.Salutation = value;
            }
        }

        /// <summary>
        /// Validation for this property is routed to the CustomerModel rule set for CustomerFName,
        /// so the view reports the business layer's errors against this field.
        /// </summary>
        [VABPropertyValidationRouter(typeof(CustomerModel), "CustomerFName")]
        public string CustomerFName
        {
            get
            {
                return _customer.CustomerFName;
            }
            set
            {
                // Leading and trailing spaces are stripped, so "  Abc " is stored as "Abc". The
                // value must not be null because it is trimmed.
                _customer.CustomerFName = value.Trim();
            }
        }

        /// <summary>
        /// On this nullable int, DataAnnotations Required fails when the value is null. It is
        /// normally filled from the ISD binding source's current row.
        /// </summary>
        [Required]
        public int? ISDId
        {
            get { return _customer.ISDId; }
            set
            {
                _customer.ISDId = value;
            }
        }
        /// <summary>
        /// This value is kept only in the presentation object and is never written to the customer
        /// model. It is trimmed, so a null value is not accepted.
        /// </summary>
        public string ConISD
        {
            get { return _conISD; }
            set
            {
                _conISD = value.Trim();
            }
        }

        [VABPropertyValidationRouter(typeof(CustomerModel), "CustomerMName")]
        public string CustomerMName
        {
            get
            {
                return _customer.CustomerMName;
            }
            set
            {
                _customer.CustomerMName = value.Trim();
            }
        }

        [VABPropertyValidationRouter(typeof(CustomerModel), "CustomerLName")]
        public string CustomerLName
        {
            get
            {
                return _customer.CustomerLName;
            }
            set
            {
                _customer.CustomerLName = value.Trim();
            }
        }

        public string Gender
        {
            get
            {
                return _customer.Gender;
            }
            set
            {
                _customer.Gender = value;
            }
        }

        public string Profession
        {
            get
            {
                return _customer.Profession;
            }
            set
            {
                _customer.Profession = value;
            }
        }

        [VABPropertyValidationRouter(typeof(CustomerModel), "PAN")]
        public string PAN
        {
            get
            {
                return _customer.PAN;
            }
            set
            {
                _customer.PAN = value;
            }
        }

        [VABPropertyValidationRouter(typeof(CustomerModel), "Address1")]
        public string Address1
        {
            get
            {
                return _customer.Address1;
            }
            set
            {
                _customer.Address1 = value;
            }
        }

        [VABPropertyValidationRouter(typeof(CustomerModel), "Address2")]
        public string Address2
        {
            get
            {
                return _customer.Address2;
            }
            set
            {
                _customer.Address2 = value;
            }
        }

        [VABPropertyValidationRouter(typeof(CustomerModel), "PIN")]
        public string PIN
        {
            get
            {
                return _customer.PIN;
            }
            set
            {
                _customer.PIN = value;
            }
        }

        /// <summary>
        /// Read-only here; the city changes only through LookupCity and RemoveCity.
        /// </summary>
        public CityInfo City
        {
            get
            {
                return _customer.City;
            }
        }

        [VABPropertyValidationRouter(typeof(CustomerModel), "Mobile")]
        public string Mobile
        {
            get
            {
                return _customer.Mobile;
            }
            set
            {
                _customer.Mobile = value;
            }
        }

        [VABPropertyValidationRouter(typeof(CustomerModel), "Email")]
        public string Email
        {
            get
            {
                return _customer.Email;
            }
            set
            {
                _customer.Email = value;
            }
        }

        public DateTime? DOB
        {
            get
            {
                return _customer.DOB;
            }
            set
            {
                _customer.DOB = value;
            }
        }

        public DateTime? DOA
        {
            get
            {
                return _customer.DOA;
            }
            set
            {
                _customer.DOA = value;
            }
        }

        [VABPropertyValidationRouter(typeof(CustomerModel), "SpouseName")]
        public string SpouseName
        {
            get
            {
                return _customer.SpouseName;
            }
            set
            {
                _customer.SpouseName = value;
            }
        }

        public DateTime? MemberSince
        {
            get
            {
                return _customer.MemberSince;
            }
            set
            {
                _customer.MemberSince = value;
            }
        }

        public string MembershipNumber
        {
            get
            {
                return _customer.MembershipNumber;
            }
            set
            {
                _customer.MembershipNumber = value;
            }
        }

        public string CommunicationMode
        {
            get
            {
                return _customer.CommunicationMode;
            }
            set
            {
                _customer.CommunicationMode = value;
            }
        }

        public bool ReceiveMessages
        {
            get
            {
                return _customer.ReceiveMessages;
            }
            set
            {
                _customer.ReceiveMessages = value;
            }
        }

        public string Remarks
        {
            get
            {
                return _customer.Remarks;
            }
            set
            {
                _customer.Remarks = value;
            }
        }

        /// <summary>
        /// Read-only here; the card changes through LookupCard, AssignCard or an RFID scan.
        /// </summary>
        public CardInfo Card
        {
            get
            {
                return _customer.Card;
            }
        }

        public string CardStatus
        {
            get
            {
                // Returns the text form of the attached card's status value.
                return _customer.Card.CardStatus.ToString();
            }
        }

        /// <summary>
        /// A new BindingSource is created on every BindToDomainModels call. The view must re-read
        /// this property after OnDataBindingChanged to pick up the new instance.
        /// </summary>
        public BindingSource SalutationList
        {
            get { return _salutationBindingSource; }
        }

        public BindingSource GenderList
        {
            get { return _genderBindingSource; }
        }

        public BindingSource ProfessionList
        {
            get { return _professionBindingSource; }
        }

        public BindingSource ISD
        {
            get { return _ISDBindingSource; }
        }

        /// <summary>
        /// The getter reports the model's dirty state. The setter writes only the base value, which
        /// this getter never returns.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return _customer.IsDirty;
            }
            protected set
            {
                base.IsDirty = value;
            }
        }

        public string GSTIN
        {
            get { return _customer.GSTIN; }
            set { _customer.GSTIN = value; }
        }

        public DateTime? GSTDate
        {
            get { return _customer.GSTDate; }
            set { _customer.GSTDate = value; }
        }

        /// <summary>
        /// Setting this property writes the state object directly. LookupGSTState and SetGSTState
        /// instead assign the state by its code.
        /// </summary>
        public GSTStateInfo State
        {
            get
            {
                return _customer.GSTState;
            }
            set
            {
                _customer.GSTState = value;
            }
        }

        public string GSTStateName
        {
            get { return _customer.GSTStateName; }
            set { _customer.GSTStateName = value; }
        }
        #endregion

        #region "View Methods"
        /// <summary>
        /// The recorded action makes Save replace the model afterwards. Clearing _selectedCard
        /// stops a card picked for an earlier record from blocking TagCustomerToBill.
        /// </summary>
        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(VeldeBex.UserActions.Get, null);
            _selectedCard = string.Empty;
            _customer.Get(criteria);

            // A read-only record still loads; the user is only told the reason.
            if (_customer.IsReadOnly)
                WindowsHelper.ShowReadOnlyInstanceMessage(_customer.ReadOnlyReason);

            OnDataBindingChanged();
        }

        /// <summary>
        /// An empty selection means the lookup was cancelled, and the city is left unchanged. Only
        /// the first selected row is used.
        /// </summary>
        public void LookupCity()
        {
            LookupManager manager = new LookupManager();
            manager.Show(VeldeBexLookups.CityLookup);
            if (manager.GetSelection().Length == 0)
                return;

            DataRow rowSelected = manager.GetSelection()[0];
            // A database null in the City column becomes an empty string before it is passed to
            // the model.
            _customer.AssignCity(VeldeBex.DBValueToCLRConverter.ToString(rowSelected["City"], ""));

        }

        public void RemoveCity()
        {
            _customer.RemoveCity();
        }

        /// <summary>
        /// The chosen code is kept in GSTStateCode and given to the model, which resolves the state
        /// from it.
        /// </summary>
        public void LookupGSTState()
        {
            LookupManager manager = new LookupManager();
            manager.Show(new StateLookupReader());
            if (manager.GetSelection().Length == 0)
                return;

            DataRow rowSelected = manager.GetSelection()[0];

            GSTStateCode = VeldeBex.DBValueToCLRConverter.ToString(rowSelected["GSTStateCode"], "");
            GSTStateInfo gstState = GSTStateInfo.Get(GSTStateCode);
            _customer.AssignGSTState(GSTStateCode);

        }

        /// <summary>
        /// Unlike AssignCard, a card without an active point or discount benefit raises an
        /// exception here. The card has already been assigned to the model when the exception is
        /// thrown.
        /// </summary>
        public void LookupCard()
        {
            LookupManager manager = new LookupManager();
            manager.Show("POSCardLookup");
            if (manager.GetSelection().Length == 0)
                return;

            DataRow rowSelected = manager.GetSelection()[0];

            // Remembering the card number lets TagCustomerToBill refuse to tag until the stored
            // record actually carries this card.
            _selectedCard = VeldeBex.DBValueToCLRConverter.ToString(rowSelected["CardNo"], "");
            _customer.AssignCard(_selectedCard);

            if (_customer.Card.HasValue)
            {
                if (!_customer.Card.PointBenefit.HasValue && !_customer.Card.DiscountBenefit.HasValue)
                    throw new BLLException(String.Format("The card '{0}' attached to this customer does not have any active benefit.", _customer.Card.CardNo));
            }
        }

        /// <summary>
        /// A card with no active benefit is only reported, not rejected. _selectedCard is not
        /// updated here, so TagCustomerToBill's unsaved-card check does not apply to cards assigned
        /// this way.
        /// </summary>
        public void AssignCard(string cardNo)
        {
            _customer.AssignCard(cardNo);
            if (_customer.Card.HasValue)
            {
                if (!_customer.Card.PointBenefit.HasValue && !_customer.Card.DiscountBenefit.HasValue)
                    WindowsHelper.ShowMessage(String.Format("The card '{0}' attached to this customer does not have any active benefit.", _customer.Card.CardNo),
                        MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The supplied mobile number pre-fills every new record created through this presenter.
        /// The view is then told to refresh all bindings.
        /// </summary>
        public void New()
        {
            _lastAction = new UserAction(VeldeBex.UserActions.New, null);
            _selectedCard = string.Empty;
            _customer.New();
            if (!String.IsNullOrEmpty(_suppliedMobileNo))
                _customer.Mobile = _suppliedMobileNo;
            OnDataBindingChanged();
        }

        /// <summary>
        /// Returns false when warnings are not acknowledged, when creating a customer is not
        /// allowed, or when a delivery slip already names another customer. It returns true in
        /// every other case, including when the user declines tagging, the saved record cannot be
        /// reloaded, or an expired card is not attached.
        /// </summary>
        public bool Save(bool tagCustomer)
        {
            ValidationResults results = _customer.Validate(true, false);

            // Declining the validation warnings stops the save before anything is persisted.
            if (!WindowsHelper.AcknowledgeWarnings(results))
                return false;

            #region Check which state the customer is

            // A record with no CustomerId has never been saved, so the invoice's permission to
            // create customers applies only to it.
            bool isNewCustomer = string.IsNullOrEmpty(_customer.CustomerId);
            string errorDetail = string.Empty;
            if (isNewCustomer)
            {
                // The invoice explains a refusal through errorDetail, which is put into the
                // localized error message.
                if (!_invoice.CanCreateCustomer(out errorDetail))
                {
                    WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_CustomerAdditionNotAllowed"), errorDetail), MessageBoxIcon.Error);
                    return false;
                }
            }
            #endregion

            //Save the customer - Must save the record here now beacuse DOB will get saved if someone
            //enter the details from Membership tab
            _customer.Save(true);

            //Here we call the CreateCustomer if Integrated CRM
            string creatorEx = string.Empty;
            // Outcome holders: creatorEx keeps any exception from the loyalty calls, errorMsg
            // keeps EasyRewardz's reported error, and emrError keeps EMR's. Their emptiness later
            // picks the message the user sees.
            string errorMsg = string.Empty;
            string emrError = string.Empty;
            string dob = string.Empty;
            // The customer is already persisted at this point, so a failed loyalty call only
            // changes the message shown. It is logged and never undoes the save.
            try
            {
                if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
                {
                    if (this.DOB != null)
                    {
                        // EMR gets the date as year-month-day, so 7 March 1990 becomes
                        // "1990-03-07". When DOB is null the string stays empty.
                        dob = Convert.ToDateTime(this.DOB).ToString("yyyy-MM-dd");
                    }
                    EMRIntegrator emrIntegrator = Unity.Instance.Resolve<EMRIntegrator>();
                    emrIntegrator.LoadSettings();
                    // The ISD code sent to EMR is the third column of the currently selected ISD
                    // row, read as a string with null mapped to "".
                    string isdcode = VeldeBex.DBValueToCLRConverter.ToString(((DataRowView)_ISDBindingSource.Current).Row.ItemArray[2], "");

                    // A record that had no id before this save is created at EMR; any other record
                    // is updated there.
                    if (isNewCustomer)
                        emrIntegrator.CreateCustomer(CustomerFName, CustomerLName, dob, PIN, Email, Mobile, isdcode, Gender, MembershipNumber, out emrError);
                    else
                        emrIntegrator.UpdateCustomer(CustomerFName, CustomerLName, dob, PIN, Email, Mobile, isdcode, Gender, MembershipNumber, out emrError);

                }
                else if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EasyRewardz)
                {
                    EasyRewardIntegrator easyRewardz = Unity.Instance.Resolve<EasyRewardIntegrator>();
                    easyRewardz.LoadSettings();
                    //we need to send DDMMYYYY
                    dob = Convert.ToDateTime(this.DOB).ToString("ddMMyyyy");
                    // EasyRewardz is called the same way for new and existing records. Its date is
                    // day-month-year with no separators, so 7 March 1990 becomes "07031990".
                    easyRewardz.RegisterCustomerAccount(CustomerFName, CustomerLName, dob, PIN, Email, Mobile, Gender, MembershipNumber, out errorMsg);
                }
            }
            catch (Exception ex)
            {
                VeldeBex.Logger.LogToFile(ex.Message);
                creatorEx = ex.Message;
            }

            // create
            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
            {
                // For EMR, the message depends only on the error text EMR reported.
                if (!string.IsNullOrEmpty(emrError))
                    WindowsHelper.ShowMessage(string.Format(@"Customer saved successfully but not registered/updated.{0}Reason : {1}",
                    Environment.NewLine, emrError), MessageBoxIcon.Information, MessageBoxButtons.OK);
                else
                    WindowsHelper.ShowMessage("Customer saved successfully and registered/updated.", MessageBoxIcon.Information, MessageBoxButtons.OK);
            }
            else if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EasyRewardz)
            {
                // for create
                if (!string.IsNullOrEmpty(creatorEx))
                    WindowsHelper.ShowMessage(string.Format(@"Customer saved successfully but not registered/updated in 'EasyRewardz'.{0}Reason : {1}",
                               Environment.NewLine, creatorEx), MessageBoxIcon.Information, MessageBoxButtons.OK);
                else if (!string.IsNullOrEmpty(errorMsg))
                    WindowsHelper.ShowMessage(string.Format(@"Customer saved successfully but not registered/updated in 'EasyRewardz'.{0}Reason : {1}",
                               Environment.NewLine, errorMsg), MessageBoxIcon.Information, MessageBoxButtons.OK);
                else
                    WindowsHelper.ShowMessage("Customer saved successfully and registered/updated in 'EasyRewardz'.", MessageBoxIcon.Information, MessageBoxButtons.OK);
            }
            else
            {
                // Without a third-party loyalty mode, only the standard save confirmation is
                // shown.
                WindowsHelper.ShowSaveSuccessful();

            }
            // The id is captured before the model is replaced, because the fresh model has none.
            string newCustomerId = _customer.CustomerId;

            // for both create and update
            // we do create a new customer object after save to prevent several re-saves
            // by the business layer as the user is unaware of the bll inside
            if (_lastAction != null)
            {
                //Remove the current user interface bindings
                UnbindFromDomainModels();//prevents any bindings from being active when we new the customer
                //Create the new instance of the model
                _customer = Unity.Instance.Resolve<IPOSCustomer>();
                // The replacement starts as a new record, so a second Save creates another
                // customer instead of re-saving this one.
                _customer.New();
                //Rebind to the application
                BindToDomainModels();
                // The view must re-read its bindings because the model and pick-list sources are
                // now new objects.
                OnDataBindingChanged(); //notify any bindings that there are new values in the domainmodels @ the view level             
            }
            // Tagging works from a freshly loaded CustomerInfo, not from the replaced model. If
            // nothing is found for the id, the save still counts as successful.
            CustomerInfo cust = CustomerInfo.Get(newCustomerId);
            if (!cust.HasValue)
                return true;

            bool tCustomer = false;
            // Passing tagCustomer as true skips the prompt and tags directly.
            if (!tagCustomer)
            {
                if (WindowsHelper.ShowMessage("Do you want to tag this customer to the bill ? ", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    tCustomer = true;
                }
            }
            else
                tCustomer = true;

            if (!tCustomer)
                return true;

            try
            {
                // Any delivery slip with a non-blank CustomerId fixes the bill's customer. For
                // example, if slips name "C1" and the saved customer is "C2", tagging is refused
                // and Save returns false.
                if (_invoice.POSBillDeliverySlips.Where(obj => obj.CustomerId != null && obj.CustomerId.Trim() != "").Distinct().Count() > 0)
                {
                    string cstmrId = _invoice.POSBillDeliverySlips.Where(obj => obj.CustomerId != null && obj.CustomerId.Trim() != "").Select(obj => obj.CustomerId).Distinct().First();
                    if (!string.IsNullOrEmpty(cstmrId))
                    {
                        if (cust.CustomerId != cstmrId)
                        {
                            WindowsHelper.ShowMessage("Customer is tagged with Delivery Slip. Can not re-assign customer.", MessageBoxIcon.Error, MessageBoxButtons.OK);
                            return false;
                        }
                    }
                }

                //need check loyalty is GSL or not...If not then EMR/OneApp integration...
                if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
                {
                    // EMR's display text is attached only when it returns some; otherwise the
                    // record keeps its existing display value.
                    string customerInfo = "";
                    EMRIntegrator emrIntegrator = Unity.Instance.Resolve<EMRIntegrator>();
                    emrIntegrator.LoadSettings();
                    emrIntegrator.GetCustomerInfo(cust.Mobile, cust.ISDCode, cust.MembershipNumber, cust.IsEmployee, out customerInfo);
                    if (!string.IsNullOrEmpty(customerInfo))
                        cust.EMRCustomerInfoDisplay = customerInfo;
                }

                // The terminal's CRM integration flag is passed through to the invoice's
                // assignment.
                _invoice.AssignCustomer(cust, _terminal.IsCRMIntegrated);
            }
            catch (CardExpiredException)
            {
                // An expired card can be dropped with the user's consent. The retry passes true as
                // the second argument instead of the terminal's flag.
                if (WindowsHelper.ShowMessage(String.Format("The card '{0}' attached to this customer is an expired card. Would you still like to attach the customer without the card?", cust.Card.CardNo),
                    MessageBoxIcon.Warning, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    _invoice.AssignCustomer(cust, true);
            }

            // These checks read the invoice's current customer, which is the customer just
            // assigned whenever the assignment succeeded.
            if (_invoice.Customer.Card.HasValue)
            {
                if (!_invoice.Customer.Card.PointBenefit.HasValue && !_invoice.Customer.Card.DiscountBenefit.HasValue)
                    WindowsHelper.ShowMessage(String.Format("The card '{0}' attached to this customer does not have any active benefit.", _invoice.Customer.Card.CardNo),
                        MessageBoxIcon.Information);
                else
                {
                    #region OTP SECURITY FOR LOYALTY BENEFIT
                    if (_invoice.Customer.Card.DiscountBenefit.HasValue)
                    {
                        if (_invoice.Customer.Card.DiscountBenefit.IsOTPEnabled)
                        {
                            // OTP is requested only for a discount benefit flagged as OTP-enabled,
                            // and it is sent to the mobile of the invoice's tagged customer.
                            OTPSecurityForLoyaltyBenefitPresenter p = new OTPSecurityForLoyaltyBenefitPresenter(true, _invoice.Customer.Mobile);
                            Form fr = p.UI.LoadControlInForm("One Time Password (OTP) Validation");
                            fr.MaximizeBox = false;
                            fr.MinimizeBox = false;
                            // The dialog is modal. The control is detached and the form disposed
                            // before its result is acted on.
                            DialogResult diares = fr.ShowDialog();
                            p.UI.UnloadControlFromForm(fr);
                            fr.Dispose();
                            if (diares == DialogResult.OK)
                            {
                                // The OTP and the id of whoever authorized it are stored on the
                                // invoice only when the dialog returns OK and the member was
                                // validated.
                                if (p.MemberIsValid)
                                {
                                    _invoice.SetOTPValidationDetailsForSavingInPOSBill(p.OTP, p.OTPAuthorizedById);
                                }
                            }
                            else
                            {
                                // Cancelling without a valid member strips the card from the
                                // tagged customer, so its benefit cannot be used. Any other dialog
                                // result leaves the card attached.
                                if (diares == DialogResult.Cancel)
                                {
                                    //Here check status and unassign loaylty benefit card...if not then only proceed payments other wise not...becauese this permission need to allow from MGR PERMISSION Detail page under POS Permissions->OTP Details
                                    if (!p.MemberIsValid)
                                    {
                                        _invoice.RemoveCardFromTaggedCustomer();
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
            return true;
        }

        /// <summary>
        /// Clears only the state. GSTIN and GST date stay as they are.
        /// </summary>
        public void RemoveGSTState()
        {
            _customer.RemoveGSTState();
        }

        /// <summary>
        /// Resets GSTIN and related data.
        /// </summary>
        public void ResetGSTInfo()
        {
            // GSTIN and the GST date go through the view properties into the model. GSTStateCode
            // is local and is set to null here, not to an empty string.
            GSTIN = String.Empty;
            GSTStateCode = null;
            _customer.RemoveGSTState();
            GSTDate = null;
        }

        /// <summary>
        /// Sets the GST State and does appropriate validations.
        /// </summary>
        /// <param name="gstin">The gstin.</param>
        public void SetGSTState(string gstin, out string outMessage)
        {
            // The state code is the first two characters of the GSTIN, so the GSTIN must be at
            // least two characters long. For example, "27ABCDE1234F1Z5" gives state "27".
            string gstState = gstin.Substring(0, 2);
            outMessage = string.Empty;
            // The GSTIN is stored even when the checks below produce a message.
            _customer.GSTIN = gstin;
            // The extinct-state check comes first. A matching failure is reported only for codes
            // that are not extinct, and outMessage stays empty when both checks pass.
            bool isExtinct = _customer.IsExtinctState(gstState);
            if (isExtinct)
            {
                outMessage = "GST Identification No. contains a state code which is extinct.";
            }
            else if (!_customer.AssignGSTState(gstState))
                outMessage = "GST Identification No. should match with the state populated/selected in GST State.";
        }

        /// <summary>
        /// Passes the view part's current size to the event, so size-change subscribers can compute
        /// a new container size.
        /// </summary>
        public void ExpandView(Size currentViewPartSize)
        {
            OnViewContainerSizeChangeRequested(this, new GlobalEventArgs(currentViewPartSize));
        }

        /// <summary>
        /// Tags the record currently loaded in the form, with the same delivery-slip, EMR,
        /// expired-card and OTP handling as the tagging step of Save.
        /// </summary>
        public void TagCustomerToBill()
        {
            // Only a saved record can be tagged, because the tag is built from the stored
            // CustomerInfo.
            if (string.IsNullOrEmpty(_customer.CustomerId))
            {
                WindowsHelper.ShowMessage("You are going to assign a customer to the bill. You have to first save the record, then you can tag the customer to the bill.",
                    MessageBoxIcon.Error);
                return;
            }
            if (!string.IsNullOrEmpty(_selectedCard))
            {
                // A card picked with LookupCard but not yet saved differs from the stored detail.
                // For example, picking "X2" while the stored card is "X1" blocks tagging until the
                // record is saved.
                if (_customer.GetCustomerDetail(_customer.CustomerId).Card.CardNo != _selectedCard)
                {
                    WindowsHelper.ShowMessage("You are going to assign a card to the customer. You have to first save the record, then you can tag the customer to the bill.",
                 MessageBoxIcon.Error);
                    return;
                }
            }

            // Loaded from storage by id, so unsaved edits in the form are not part of what is
            // tagged.
            CustomerInfo cust = CustomerInfo.Get(_customer.CustomerId);
            try
            {
                // If delivery slips already name a different customer, the method returns without
                // tagging.
                if (_invoice.POSBillDeliverySlips.Where(obj => obj.CustomerId != null && obj.CustomerId.Trim() != "").Distinct().Count() > 0)
                {
                    string cstmrId = _invoice.POSBillDeliverySlips.Where(obj => obj.CustomerId != null && obj.CustomerId.Trim() != "").Select(obj => obj.CustomerId).Distinct().First();
                    if (!string.IsNullOrEmpty(cstmrId))
                    {
                        if (cust.CustomerId != cstmrId)
                        {
                            WindowsHelper.ShowMessage("Customer is tagged with Delivery Slip. Can not re-assign customer.", MessageBoxIcon.Error, MessageBoxButtons.OK);
                            return;
                        }
                    }
                }

                //need check loyalty is GSL or not...If not then EMR/OneApp integration...
                if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
                {
                    string customerInfo = "";
                    EMRIntegrator emrIntegrator = Unity.Instance.Resolve<EMRIntegrator>();
                    emrIntegrator.LoadSettings();
                    emrIntegrator.GetCustomerInfo(cust.Mobile, cust.ISDCode, cust.MembershipNumber, cust.IsEmployee, out customerInfo);
                    if (!string.IsNullOrEmpty(customerInfo))
                        cust.EMRCustomerInfoDisplay = customerInfo;
                }

                _invoice.AssignCustomer(cust, _terminal.IsCRMIntegrated);
            }
            catch (CardExpiredException)
            {
                if (WindowsHelper.ShowMessage(String.Format("The card '{0}' attached to this customer is an expired card. Would you still like to attach the customer without the card?", cust.Card.CardNo),
                    MessageBoxIcon.Warning, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    _invoice.AssignCustomer(cust, true);
            }
            if (_invoice.Customer.Card.HasValue)
            {
                if (!_invoice.Customer.Card.PointBenefit.HasValue && !_invoice.Customer.Card.DiscountBenefit.HasValue)
                    WindowsHelper.ShowMessage(String.Format("The card '{0}' attached to this customer does not have any active benefit.", _invoice.Customer.Card.CardNo),
                        MessageBoxIcon.Information);
                else
                {
                    #region OTP SECURITY FOR LOYALTY BENEFIT
                    if (_invoice.Customer.Card.DiscountBenefit.HasValue)
                    {
                        if (_invoice.Customer.Card.DiscountBenefit.IsOTPEnabled)
                        {
                            OTPSecurityForLoyaltyBenefitPresenter p = new OTPSecurityForLoyaltyBenefitPresenter(true, _invoice.Customer.Mobile);
                            Form fr = p.UI.LoadControlInForm("One Time Password (OTP) Validation");
                            fr.MaximizeBox = false;
                            fr.MinimizeBox = false;
                            DialogResult diares = fr.ShowDialog();
                            p.UI.UnloadControlFromForm(fr);
                            fr.Dispose();
                            if (diares == DialogResult.OK)
                            {
                                if (p.MemberIsValid)
                                {
                                    _invoice.SetOTPValidationDetailsForSavingInPOSBill(p.OTP, p.OTPAuthorizedById);
                                }
                            }
                            else
                            {
                                if (diares == DialogResult.Cancel)
                                {
                                    //Here check status and unassign loaylty benefit card...if not then only proceed payments other wise not...becauese this permission need to allow from MGR PERMISSION Detail page under POS Permissions->OTP Details
                                    if (!p.MemberIsValid)
                                    {
                                        _invoice.RemoveCardFromTaggedCustomer();
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Returns false only when opening or running the scanner raises an exception. Closing or
        /// cancelling the dialog still returns true.
        /// </summary>
        public bool AcceptRFIDInput()
        {
            RFIDScannerPresenter presenter = null;
            bool successfull = true;
            try
            {
                presenter = new RFIDScannerPresenter(_terminal.RFIDPort);
                // Each scanned tag is assigned as the customer's card through _p_RFIDEntered while
                // the dialog is open.
                presenter.RFIDEntered += new EventHandler<RFIDEnteredEventArgs>(_p_RFIDEntered);
                Form fr = presenter.UI.LoadControlInForm("Scan Loyalty Card");
                fr.MaximizeBox = false;
                fr.MinimizeBox = false;
                fr.FormBorderStyle = FormBorderStyle.FixedSingle;
                // The dialog result is not used; a card scanned during the dialog stays assigned.
                DialogResult diares = fr.ShowDialog();
                presenter.UI.UnloadControlFromForm(fr);
                fr.Dispose();
            }
            catch (Exception ex)
            {
                successfull = false;
                WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Error);
                VeldeBex.Logger.LogError(ex);
            }
            finally
            {
                // Cleanup runs on success and on failure. It stops scanning, detaches the handler
                // and disposes the presenter so the port is not left in use.
                if (presenter != null)
                {
                    presenter.StopRFIDScanning();
                    // A new delegate for the same target and method is equal to the attached one,
                    // so this removes it.
                    presenter.RFIDEntered -= new EventHandler<RFIDEnteredEventArgs>(_p_RFIDEntered);
                    presenter.Dispose();
                }
            }

            return successfull;
        }

        #endregion

        #region "Controller Properties"

        /// <summary>
        /// Always false regardless of customer or permissions.
        /// </summary>
        public bool AllowEditing
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Works with IsFemale as a radio pair: setting this to false stores "F". The comparison is
        /// case-insensitive, so "m" also reads as male.
        /// </summary>
        public bool IsMale
        {
            get
            {
                return _customer.Gender.ToUpper() == "M";
            }
            set
            {
                _customer.Gender = value ? "M" : "F";
            }
        }

        /// <summary>
        /// Mirror of IsMale: setting this to false stores "M".
        /// </summary>
        public bool IsFemale
        {
            get
            {
                return _customer.Gender.ToUpper() == "F";
            }
            set
            {
                _customer.Gender = value ? "F" : "M";
            }
        }

        /// <summary>
        /// False only while the model is a new record.
        /// </summary>
        public bool ExtinctEnabled
        {
            get
            {
                return !_customer.IsNew;
            }
        }

        /// <summary>
        /// Requires edit or create permission on POSCustomer, and the loaded record must not be
        /// read-only. Either permission alone is enough.
        /// </summary>
        public bool SaveEnabled
        {
            get
            {
                if (AuthorizationRules.CanEditObject(typeof(POSCustomer)))
                    if (!_customer.IsReadOnly)
                        return true;
                    else
                        return false;
                else if (AuthorizationRules.CanCreateObject(typeof(POSCustomer)))
                    if (!_customer.IsReadOnly)
                        return true;
                    else
                        return false;
                else
                    return false;
            }
        }

        /// <summary>
        /// Setting this to false leaves the mode unchanged. Only the option being checked writes
        /// "S", so clearing one radio button cannot blank the mode.
        /// </summary>
        public bool CommunicationThroughSMS
        {
            get
            {
                return _customer.CommunicationMode.ToUpper() == "S";
            }
            set
            {
                _customer.CommunicationMode = value ? "S" : _customer.CommunicationMode;
            }
        }

        /// <summary>
        /// Same pattern as SMS, using "E".
        /// </summary>
        public bool CommmunicationThroughEMail
        {
            get
            {
                return _customer.CommunicationMode.ToUpper() == "E";
            }
            set
            {
                _customer.CommunicationMode = value ? "E" : _customer.CommunicationMode;
            }
        }

        /// <summary>
        /// Same pattern, using "A"; the getter compares without regard to case.
        /// </summary>
        public bool CommunicationThroughAnyMode
        {
            get
            {
                return _customer.CommunicationMode.ToUpper() == "A";
            }
            set
            {
                _customer.CommunicationMode = value ? "A" : _customer.CommunicationMode;
            }
        }

        /// <summary>
        /// Same value as ReceiveMessages, exposed for the "yes" option of a radio pair.
        /// </summary>
        public bool IsLikeToReceiveMessage
        {
            get
            {
                return _customer.ReceiveMessages;
            }
            set
            {
                _customer.ReceiveMessages = (value == true ? true : false);
            }
        }

        /// <summary>
        /// Inverse of ReceiveMessages: setting this to true stores false.
        /// </summary>
        public bool IsNotLikeToReceiveMessage
        {
            get
            {
                return !_customer.ReceiveMessages;
            }
            set
            {
                _customer.ReceiveMessages = (value == true ? false : true);
            }
        }

        /// <summary>
        /// Requires a saved record and the invoice's permission to assign a customer. The reason
        /// for a refusal is discarded.
        /// </summary>
        public bool TagEnabled
        {
            get
            {
                string errorDetail = string.Empty;
                return !_customer.IsNew && _invoice.CanAssignCustomer(out errorDetail);
            }
        }


        /// <summary>
        /// Under EMR the mode is always disabled. Otherwise it is enabled only while the customer
        /// agrees to receive messages.
        /// </summary>
        public bool CommunicationModeEnabled
        {
            get
            {
                //Hide Communication Mode
                if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
                {
                    // EMR/OneApp Integration
                    return false;
                }
                return _customer.ReceiveMessages;
            }
        }
        /// <summary>
        /// Under EMR the lookup is always off. Otherwise it is available only while no card is
        /// attached.
        /// </summary>
        public bool CardLookUpEnabled
        {
            get
            {
                //Hide Card Lookup button
                if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
                {
                    // EMR/OneApp Integration
                    return false;
                }
                return !_customer.Card.HasValue;
            }
        }

        /// <summary>
        /// An existing customer who already has a card cannot scan a new one. In all other cases
        /// scanning needs both a non-blank RFID policy and a configured terminal port.
        /// </summary>
        public bool RFIDEnabled
        {
            get
            {
                if (!_customer.IsNew)
                {
                    if (_customer.Card.HasValue)
                        return false;
                }
                if (_RFIDPolicy.Trim().Length > 0)
                    if (!string.IsNullOrEmpty(_terminal.RFIDPort))
                        return true;
                return false;
            }
        }

        /// <summary>
        /// Complement of IsThirdPrtyLoyaltyPanelVisible: exactly one of the two panels is shown for
        /// any loyalty mode.
        /// </summary>
        public bool IsGSLLoyaltyPanelVisible
        {
            get
            {
                //HideGSLLoyaltyPanel
                if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
                {
                    // EMR/OneApp Integration
                    return false;
                }
                else if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EasyRewardz)
                {
                    // EasyRewardz Integration
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Shown only for EMR or EasyRewardz.
        /// </summary>
        public bool IsThirdPrtyLoyaltyPanelVisible
        {
            get
            {
                //Hide ThirdPrtyLoyaltyPanel
                if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
                {
                    // EMR/OneApp Integration
                    return true;
                }
                else if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EasyRewardz)
                {
                    // EasyRewardz Integration
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Under EMR or EasyRewardz, the mobile of a saved customer cannot be changed; new records
        /// stay editable.
        /// </summary>
        public bool IsCustomerMobileReadonly
        {
            get
            {
                if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR && !_customer.IsNew)
                {
                    // EMR/OneApp Integration
                    return true;
                }
                else if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EasyRewardz && !_customer.IsNew)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Under EMR the ISMEMBERSHIPENABLED application setting decides. Under EasyRewardz a saved
        /// customer's number is locked. Otherwise the flag captured in the constructor decides.
        /// </summary>
        public bool IsCustomerMembershipNumberEnabled
        {
            get
            {
                //Hide Membership Field
                if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
                {
                    if (VeldeBex.AppContext.GetSetting<bool>("ISMEMBERSHIPENABLED"))
                        return true;
                    else
                        return false;
                }
                else if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EasyRewardz && !_customer.IsNew)
                    return false;

                if (!_IsMembershipNumberEnabled)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// With IsNo this forms a radio pair over the integer AllowCreditSale flag. Setting this to
        /// false stores the No value.
        /// </summary>
        public bool IsYes
        {
            get { return _customer.AllowCreditSale == (int)YesOrNo.Yes; }
            set { _customer.AllowCreditSale = value ? (int)YesOrNo.Yes : (int)YesOrNo.No; }
        }

        public bool IsNo
        {
            get { return _customer.AllowCreditSale == (int)YesOrNo.No; }
            set { _customer.AllowCreditSale = value ? (int)YesOrNo.No : (int)YesOrNo.Yes; }
        }

        /// <summary>
        /// Same radio-pair pattern over the integer IsEmployee flag.
        /// </summary>
        public bool IsEmpYes
        {
            get { return _customer.IsEmployee == (int)YesOrNo.Yes; }
            set { _customer.IsEmployee = value ? (int)YesOrNo.Yes : (int)YesOrNo.No; }
        }

        public bool IsEmpNo
        {
            get { return _customer.IsEmployee == (int)YesOrNo.No; }
            set { _customer.IsEmployee = value ? (int)YesOrNo.No : (int)YesOrNo.Yes; }
        }

        /// <summary>
        /// True whenever the GSTIN is neither null nor empty.
        /// </summary>
        public bool IsGSTEnabled
        {
            get
            {
                if (!string.IsNullOrEmpty(GSTIN))
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Disabled only under EMR.
        /// </summary>
        public bool SendMessageEnabled
        {
            get
            {
                //Hide SendReceive mesage checkbox button
                if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
                {
                    // EMR/OneApp Integration
                    return false;
                }
                return true;
            }
        }
        #endregion

        #region "Events"
        /// <summary>
        /// Hooks model change notifications, rebuilds the three pick lists with new binding
        /// sources, and registers the model in the container under "CurrentCustomerModelInstance".
        /// Other code can resolve that name to reach the current model.
        /// </summary>
        protected override void BindToDomainModels()
        {
            // With no model there is nothing to bind, and the pick lists are left as they were.
            if (_customer == null)
                return;
            _customer.PropertyChanged += new PropertyChangedEventHandler(_customer_PropertyChanged);

            BuildSalutationDatatable();
            _salutationBindingSource = new BindingSource();
            _salutationBindingSource.DataSource = _salutationTable;

            BuildGenderDataTable();
            _genderBindingSource = new BindingSource();
            _genderBindingSource.DataSource = _genderTable;

            BuildProfessionTable();
            _professionBindingSource = new BindingSource();
            _professionBindingSource.DataSource = _professionTable;

            // The container does not manage this instance's lifetime; UnbindFromDomainModels
            // disposes it.
            Unity.Instance.RegisterInstance<IPOSCustomer>("CurrentCustomerModelInstance", _customer, new ExternallyControlledLifetimeManager());
        }

        /// <summary>
        /// Handles the Current Changed event of the _ISDBindingSource control.
        /// It is invoked when user changes the ISD. 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _ISDBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Copies the selected row's ISDId into the model; a database null becomes a null id.
            DataRow r = ((DataRowView)_ISDBindingSource.Current).Row;
            ISDId = VeldeBex.DBValueToCLRConverter.ToNullableInt(r["ISDId"]);
        }

        /// <summary>
        /// Detaches the model, disposes it and sets _customer to null. BindToDomainModels must run
        /// with a new model before any property that reads _customer is used again.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_customer == null)
                return;
            _customer.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_customer_PropertyChanged);
            _customer.Dispose();
            _customer = null;
        }

        /// <summary>
        /// Forwards the model's property name unchanged, so the view's bindings update by the same
        /// names.
        /// </summary>
        private void _customer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }
        #endregion
        /// <summary>
        /// Rebuilds the table and stores it in _salutationTable as well as returning it.
        /// </summary>
        public DataTable BuildSalutationDatatable()
        {
            _salutationTable = new DataTable();
            _salutationTable.Columns.Add("Salutation");
            DataRow r0 = _salutationTable.NewRow();
            DataRow r1 = _salutationTable.NewRow();
            DataRow r2 = _salutationTable.NewRow();
            DataRow r3 = _salutationTable.NewRow();
            DataRow r4 = _salutationTable.NewRow();
            // The blank first row lets the user leave the salutation unset.
            r0["Salutation"] = "";
            r1["Salutation"] = "Mr.";
            r2["Salutation"] = "Mrs.";
            r3["Salutation"] = "Ms.";
            r4["Salutation"] = "Dr.";
            _salutationTable.Rows.Add(r0);
            _salutationTable.Rows.Add(r1);
            _salutationTable.Rows.Add(r2);
            _salutationTable.Rows.Add(r3);
            _salutationTable.Rows.Add(r4);
            return _salutationTable;
        }

        /// <summary>
        /// The stored codes "M" and "F" are the values that IsMale and IsFemale compare against;
        /// GenderDisplay holds the text shown to the user.
        /// </summary>
        public DataTable BuildGenderDataTable()
        {
            _genderTable = new DataTable();
            _genderTable.Columns.Add("Gender");
            _genderTable.Columns.Add("GenderDisplay");
            DataRow r0 = _genderTable.NewRow();
            DataRow r1 = _genderTable.NewRow();
            r0["Gender"] = "M";
            r0["GenderDisplay"] = "Male";
            r1["Gender"] = "F";
            r1["GenderDisplay"] = "Female";
            _genderTable.Rows.Add(r0);
            _genderTable.Rows.Add(r1);
            return _genderTable;
        }

        /// <summary>
        /// A fixed list of seven professions; the stored value is the displayed text itself.
        /// </summary>
        public DataTable BuildProfessionTable()
        {
            _professionTable = new DataTable();
            _professionTable.Columns.Add("Profession");
            DataRow r0 = _professionTable.NewRow();
            DataRow r1 = _professionTable.NewRow();
            DataRow r2 = _professionTable.NewRow();
            DataRow r3 = _professionTable.NewRow();
            DataRow r4 = _professionTable.NewRow();
            DataRow r5 = _professionTable.NewRow();
            DataRow r6 = _professionTable.NewRow();
            r0["Profession"] = "Business";
            r1["Profession"] = "Doctor";
            r2["Profession"] = "Self Employed";
            r3["Profession"] = "Service – Government";
            r4["Profession"] = "Service – Private Ltd.";
            r5["Profession"] = "Service – Public Ltd.";
            r6["Profession"] = "Service - IT";
            _professionTable.Rows.Add(r0);
            _professionTable.Rows.Add(r1);
            _professionTable.Rows.Add(r2);
            _professionTable.Rows.Add(r3);
            _professionTable.Rows.Add(r4);
            _professionTable.Rows.Add(r5);
            _professionTable.Rows.Add(r6);
            return _professionTable;
        }

        #region "RFID Event Handler"
        /// <summary>
        /// Fires once per scan, so the last tag read while the dialog is open ends up as the card.
        /// </summary>
        void _p_RFIDEntered(object sender, RFIDEnteredEventArgs e)
        {
            _customer.AssignCard(e.RFID);
        }
        #endregion

        /// <summary>
        /// Resolved once in the constructor. It also drives loyalty-mode checks and bill tagging.
        /// </summary>
        private IXLEDEX.POS.Invoice.Business.IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
        /// <summary>
        /// Replaced after every Save that follows a Get or New, and set to null by
        /// UnbindFromDomainModels.
        /// </summary>
        private IPOSCustomer _customer;
        private BindingSource _salutationBindingSource;
        private BindingSource _genderBindingSource;
        private BindingSource _professionBindingSource;
        private BindingSource _ISDBindingSource;
        private DataTable _salutationTable;
        private DataTable _genderTable;
        private DataTable _professionTable;
        private DataTable _ISDTable;

        private string _salutation;
        private string _gender;
        private string _profession;
        /// <summary>
        /// Trimmed CRMRFIDService policy value; any non-blank text enables RFID scanning when a
        /// port is set.
        /// </summary>
        private string _RFIDPolicy;


        /// <summary>
        /// Null until Get or New runs. While it is null, Save keeps the same model instead of
        /// replacing it.
        /// </summary>
        private UserAction _lastAction = null;
        /// <summary>
        /// Card number chosen through LookupCard for the current record, checked by
        /// TagCustomerToBill. Get and New reset it to empty.
        /// </summary>
        private string _selectedCard = string.Empty;
        /// <summary>
        /// Whether the model reported the membership number as mandatory when this presenter was
        /// built.
        /// </summary>
        private bool _IsMembershipNumberEnabled = false;

        /// <summary>
        /// State code from the last GST lookup; ResetGSTInfo sets it to null.
        /// </summary>
        private string GSTStateCode = string.Empty;

        /// <summary>
        /// Mobile number passed to the constructor and applied to each new record.
        /// </summary>
        private string _suppliedMobileNo = "";
        private int? _ISDId = null;
        /// <summary>
        /// Backing value for ConISD; never sent to the customer model.
        /// </summary>
        private string _conISD = "";
    }
}
