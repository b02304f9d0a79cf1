/*
 * Backs an add-customer screen for a point-of-sale invoice. It wraps one customer domain object,
 * exposes its fields as bindable properties and radio or enable flags, and fills fixed combo-box
 * tables. It also handles city and card lookups, RFID card scans, saving, and tagging a saved
 * customer to the current invoice. The customer is shared state: BindToDomainModels must run each
 * time it is replaced, and UnbindFromDomainModels disposes it and sets it to null. Get or New
 * records a last action; after a save that action tells Save to swap in a fresh customer.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using VeldeBex.Core;
using VeldeBex.Core.Validation;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Validation;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Types;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using Microsoft.Practices.ObjectBuilder2;
using IXLEDEX.Common;
using RFIDReader.UI.WinForm.Presenter;

using IXLEDEX.POS.Invoice.UI.WinForm.View;
using IXLEDEX.Customer.Business;
using VeldeBex.Security;
using VeldeBex.Security.Business;

namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
    /// <summary>
    /// Presentation model class for Customer Addition
    /// </summary>
    public class CustomerAdditionPresentation : PresentationModelBase
    {
        #region Private Fields

        /// <summary>
        /// The invoice being built; Save asks it whether customers may be created, and both tagging
        /// paths attach the customer to it.
        /// </summary>
        private IInvoice _invoice;
        private ITask _task;
        /// <summary>
        /// Supplies RFIDPort, which both opens the scanner in AcceptRFIDInput and gates
        /// RFIDEnabled.
        /// </summary>
        private ICurrentTerminal _terminal;

        //Domain Objects
        private IPOSCustomer _customer;

        //Binding sources
        private BindingSource _salutationBindingSource;
        /// <summary>
        /// Binding sources are rebuilt on every BindToDomainModels call, so a view should read
        /// these properties again after a rebind.
        /// </summary>
        private BindingSource _genderBindingSource;
        private BindingSource _professionBindingSource;

        /// <summary>
        /// Filled by the Build methods below and used as the data sources of the matching binding
        /// sources.
        /// </summary>
        private DataTable _salutationTable;
        private DataTable _genderTable;
        private DataTable _professionTable;

        //All string values
        private string _salutation = string.Empty;
        private string _gender = string.Empty;
        private string _profession = string.Empty;
        /// <summary>
        /// Trimmed policy text; RFIDEnabled only needs it to be non-empty.
        /// </summary>
        private string _RFIDPolicy;

        /// <summary>
        /// Stays null until Get or New runs; Save checks it to decide whether to replace the
        /// customer after saving.
        /// </summary>
        private UserAction _lastAction = null;
        #endregion

        #region Events

        /// <summary>
        /// The constructor registers this event with the application event broker under the same
        /// name, so broker subscribers receive the size requests.
        /// </summary>
        public event EventHandler<GlobalEventArgs> ViewContainerSizeChangeRequested;
        private void OnViewContainerSizeChangeRequested(object sender, GlobalEventArgs e)
        {
            // The null check means raising the event with no subscribers does nothing instead of
            // throwing.
            if (ViewContainerSizeChangeRequested != null)
                ViewContainerSizeChangeRequested(sender, e);
        }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public CustomerAdditionPresentation(IPOSCustomer customer)
        {
            // Each presentation resolves its own references from the shared container.
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();

            _customer = customer;

            // The result is trimmed here and again in RFIDEnabled; an empty value keeps RFID
            // scanning disabled.
            _RFIDPolicy = VeldeBex.DBValueToCLRConverter.ToString(PolicySettingReader.Read("CRMRFIDService"), "").Trim();

            DisplayName = "Add Customer";

            // Binding runs before the publisher is registered; it returns early, with nothing
            // bound, if the passed customer is null.
            BindToDomainModels();

            ApplicationEventBroker.Instance.RegisterPublisher("ViewContainerSizeChangeRequested",
                this, "ViewContainerSizeChangeRequested");
        }

        #region Overriden Methods
        /// <summary>
        /// Unregisters with the same names the constructor used, then unbinds, which disposes the
        /// customer this object was given.
        /// </summary>
        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("ViewContainerSizeChangeRequested",
                            this, "ViewContainerSizeChangeRequested");

            // After this call _customer is null, so the binding properties must not be read any
            // more.
            UnbindFromDomainModels();

            base.OnDispose();
        }
        #endregion

        #region Public Properties

        #region Properties for Binding

        public string CustomerId
        {
            get { return _customer.CustomerId; }
        }

        public string Salutation
        {
            get { return _customer.Salutation; }
            set { _customer.Salutation = value; }
        }

        /// <summary>
        /// The attribute links this property to the CustomerModel member named CustomerFName for
        /// validation.
        /// </summary>
        [VABPropertyValidationRouter(typeof(CustomerModel), "CustomerFName")]
        public string CustomerFName
        {
            get { return _customer.CustomerFName; }
            // Surrounding spaces are removed before storing, so " Ann " is kept as "Ann"; the
            // setter needs a non-null value.
            set { _customer.CustomerFName = value.Trim(); }
        }

        [VABPropertyValidationRouter(typeof(CustomerModel), "CustomerMName")]
        public string CustomerMName
        {
            get { return _customer.CustomerMName; }
            // Trimmed like the first name; a null value cannot be trimmed.
            set { _customer.CustomerMName = value.Trim(); }
        }

        [VABPropertyValidationRouter(typeof(CustomerModel), "CustomerLName")]
        public string CustomerLName
        {
            get { return _customer.CustomerLName; }
            // Trimmed like the other name parts.
            set { _customer.CustomerLName = value.Trim(); }
        }

        public string Gender
        {
            get { return _customer.Gender; }
            set { _customer.Gender = value; }
        }

        public string Profession
        {
            get { return _customer.Profession; }
            set { _customer.Profession = value; }
        }

        [VABPropertyValidationRouter(typeof(CustomerModel), "Address1")]
        public string Address1
        {
            get { return _customer.Address1; }
            // Unlike the name fields, address values are stored exactly as entered.
            set { _customer.Address1 = value; }
        }

        [VABPropertyValidationRouter(typeof(CustomerModel), "Address2")]
        public string Address2
        {
            get { return _customer.Address2; }
            set { _customer.Address2 = value; }
        }

        [VABPropertyValidationRouter(typeof(CustomerModel), "PIN")]
        public string PIN
        {
            get { return _customer.PIN; }
            set { _customer.PIN = value; }
        }

        /// <summary>
        /// Read-only here; the city changes only through LookupCity and RemoveCity.
        /// </summary>
        public CityInfo City
        {
            get { return _customer.City; }
        }

        [VABPropertyValidationRouter(typeof(CustomerModel), "Mobile")]
        public string Mobile
        {
            get { return _customer.Mobile; }
            set { _customer.Mobile = value; }
        }

        [VABPropertyValidationRouter(typeof(CustomerModel), "Email")]
        public string Email
        {
            get { return _customer.Email; }
            set { _customer.Email = value; }
        }

        public DateTime? DOB
        {
            get { return _customer.DOB; }
            set { _customer.DOB = value; }
        }

        public DateTime? DOA
        {
            get { return _customer.DOA; }
            set { _customer.DOA = value; }
        }

        [VABPropertyValidationRouter(typeof(CustomerModel), "SpouseName")]
        public string SpouseName
        {
            get { return _customer.SpouseName; }
            set { _customer.SpouseName = value; }
        }

        public DateTime? MemberSince
        {
            get { return _customer.MemberSince; }
            set { _customer.MemberSince = value; }
        }

        public string CommunicationMode
        {
            get { return _customer.CommunicationMode; }
            set { _customer.CommunicationMode = value; }
        }

        public bool ReceiveMessages
        {
            get { return _customer.ReceiveMessages; }
            set { _customer.ReceiveMessages = value; }
        }

        /// <summary>
        /// Read-only here; the card changes through LookupCard, AssignCard or an RFID scan.
        /// </summary>
        public CardInfo Card
        {
            get { return _customer.Card; }
        }

        public string CardStatus
        {
            // Text form of the card status for display.
            get { return _customer.Card.CardStatus.ToString(); }
        }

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

        /// <summary>
        /// Dirtiness is read from the customer, while the setter writes only the base value, so
        /// setting it does not change what the getter returns.
        /// </summary>
        public override bool IsDirty
        {
            get { return _customer.IsDirty; }
            protected set { base.IsDirty = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method to get the Customer-Domain Object
        /// </summary>
        public void Get(FilterCriteria criteria)
        {
            // Recording the action makes a later successful Save start a fresh customer.
            _lastAction = new UserAction(UserActions.Get, null);

            _customer.Get(criteria);

            // A read-only instance is still loaded and bound; the user only sees the reason.
            if (_customer.IsReadOnly)
                WindowsHelper.ShowReadOnlyInstanceMessage(_customer.ReadOnlyReason);

            // Tells the view to refresh every binding after the load.
            OnDataBindingChanged();
        }

        /// <summary>
        /// Method to lookup city
        /// </summary>
        public void LookupCity()
        {
            //Show the city lookup
            LookupManager lm = new LookupManager();
            // The selection is read once Show returns.
            lm.Show(VeldeBexLookups.CityLookup, LookupSelectionModes.SingleSelect);

            // An empty selection means the lookup was cancelled, and the customer is left
            // unchanged.
            if (lm.GetSelection().Length == 0)
                return;

            DataRow selectedRow = lm.GetSelection()[0];
            // Only the City column of the first selected row is used; a null value becomes an
            // empty string.
            _customer.AssignCity(DBValueToCLRConverter.ToString(selectedRow["City"], ""));
        }

        /// <summary>
        /// Method to remove city
        /// </summary>
        public void RemoveCity()
        {
            _customer.RemoveCity();
        }

        /// <summary>
        /// Set only by LookupCard. TagCustomerToBill compares it with the stored card to spot a
        /// card change that is not yet saved.
        /// </summary>
        private string _selectedCard = string.Empty;
        /// <summary>
        /// Method to lookup card
        /// </summary>
        public void LookupCard()
        {
            //Show the card lookup
            LookupManager lm = new LookupManager();
            lm.Show("POSCardLookup", LookupSelectionModes.SingleSelect);

            if (lm.GetSelection().Length == 0)
                return;

            DataRow selectedRow = lm.GetSelection()[0];
            _selectedCard = DBValueToCLRConverter.ToString(selectedRow["CardNo"], "");
            _customer.AssignCard(_selectedCard);

            // The card stays assigned. The no-benefit case is reported by throwing, whereas
            // AssignCard shows a message instead.
            if (_customer.Card.HasValue)
            {
                //Show warning that this card do not have any benefit attached
                if (!_customer.Card.PointBenefit.HasValue && !_customer.Card.DiscountBenefit.HasValue)
                    throw new BLLException(string.Format("The card '{0}' attached to this customer does not have any active benefit.",
                        _customer.Card.CardNo));
            }
        }

        /// <summary>
        /// Method to assign card
        /// </summary>
        /// <param name="cardNo">The card no</param>
        public void AssignCard(string cardNo)
        {
            // Unlike LookupCard, this does not update _selectedCard and shows an information
            // message rather than throwing.
            _customer.AssignCard(cardNo);

            if (_customer.Card.HasValue)
            {
                //Show warning that this card do not have any benefit attached
                if (!_customer.Card.PointBenefit.HasValue && !_customer.Card.DiscountBenefit.HasValue)
                    WindowsHelper.ShowMessage(
                        string.Format("The card '{0}' attached to this customer does not have any active benefit.",
                        _customer.Card.CardNo), MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Method to create new Customer domain object
        /// </summary>
        public void New()
        {
            // Like Get, this records an action so Save later replaces the customer with a fresh
            // one.
            _lastAction = new UserAction(UserActions.New, null);

            _customer.New();
            OnDataBindingChanged();
        }

        /// <summary>
        /// Method to save Customer Object
        /// </summary>
        public bool Save(bool tagCustomer)
        {
            //Perform Validation & Save
            ValidationResults results = _customer.Validate(true, false);
            // When AcknowledgeWarnings returns false, Save returns before anything is stored or
            // checked with the invoice.
            if (!WindowsHelper.AcknowledgeWarnings(results))
                return false;
            else
            {
                string customerAdditionNotAllowedMessage = string.Empty;
                // The invoice can refuse; its reason is put into the resource message and nothing
                // is saved.
                if (!_invoice.CanCreateCustomer(out customerAdditionNotAllowedMessage))
                {
                    WindowsHelper.ShowMessage(
                        string.Format(
                            VeldeBex.AppContext.ResourceManager.GetString("Invoice_CustomerAdditionNotAllowed"),
                            customerAdditionNotAllowedMessage), MessageBoxIcon.Error);
                    return false;
                }

                // Success is shown right after the save, before any tagging prompt.
                _customer.Save(true);
                WindowsHelper.ShowSaveSuccessful();

                //Store the Id of newly added customer
                string newCustomerId = _customer.CustomerId;

                //If a user action was recorded,
                //then create a new object for fresh entry.
                if (_lastAction != null)
                {
                    // The new Id is captured first because unbinding disposes the saved customer
                    // and sets it to null.
                    UnbindFromDomainModels();
                    // The replacement is created blank, and binding registers it in the container
                    // under the same name.
                    _customer = VeldeBex.Unity.Instance.Resolve<IPOSCustomer>();
                    _customer.New();
                    BindToDomainModels();

                    // Lets the view rebind to the blank customer.
                    OnDataBindingChanged();
                }

                //Get the customer domain model
                CustomerInfo newCustomer = CustomerInfo.Get(newCustomerId);
                // The customer is reloaded from the store by Id; if nothing comes back, the save
                // still counts as a success and no tagging happens.
                if (!newCustomer.HasValue)
                    return true;

                // When tagCustomer is true, the user is not prompted and the customer is tagged
                // directly.
                bool shouldTagCustomer = false;

                if (!tagCustomer)
                {
                    //Prompt to tag customer
                    if (WindowsHelper.ShowMessage(
                        "Do you want to tag this customer to the bill ? ", MessageBoxIcon.Information,
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        shouldTagCustomer = true;
                    }
                }
                else
                   shouldTagCustomer = true;

                if (!shouldTagCustomer)
                    return true;

                // The first attempt passes true. On CardExpiredException the user may retry with
                // false, which the prompt describes as attaching without the card; answering No
                // leaves this customer untagged.
                try
                {
                    _invoice.AssignCustomer(newCustomer, true);
                }
                catch (CardExpiredException)
                {
                    if (WindowsHelper.ShowMessage(
                        string.Format("The card '{0}' attached to this customer is an expired card. Would you still like to attach the customer without the card?",
                        newCustomer.Card.CardNo), MessageBoxIcon.Warning, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        _invoice.AssignCustomer(newCustomer, false);
                }

                // Checks the invoice's current customer, so the warning reflects whatever ended up
                // attached.
                if (_invoice.Customer.Card.HasValue)
                {
                    //Show warning that this card do not have any benefit attached
                    if (!_invoice.Customer.Card.PointBenefit.HasValue && !_invoice.Customer.Card.DiscountBenefit.HasValue)
                        WindowsHelper.ShowMessage(
                            string.Format("The card '{0}' attached to this customer does not have any active benefit.",
                            _invoice.Customer.Card.CardNo), MessageBoxIcon.Information);
                }

                return true;
            }
        }

        /// <summary>
        /// Method to expand the viewer cotainerPanel
        /// </summary>
        /// <param name="currentViewPartSize">The size of the view</param>
        public void ExpandView(Size currentViewPartSize)
        {
            // The event reaches broker subscribers, which can resize the view container.
            OnViewContainerSizeChangeRequested(this, new GlobalEventArgs(currentViewPartSize));
        }

        /// <summary>
        /// Method to Tag customer to the Bill
        /// </summary>
        public void TagCustomerToBill()
        {
            // An empty Id means the customer has never been saved, so there is nothing on record
            // to attach.
            if (string.IsNullOrEmpty(_customer.CustomerId))
            {
                WindowsHelper.ShowMessage("You are going to assign a customer to the bill. You have to first save the record, then you can tag the customer to the bill.",
                    MessageBoxIcon.Error);
                return;
            }

            //Figure out if the user is currently attaching a new card to the customer
            if (!string.IsNullOrEmpty(_selectedCard))
            {
                // Compares the stored card with the one picked by lookup. For example, stored "C1"
                // and selected "C2" blocks tagging until the record is saved.
                if (_customer.GetCustomerDetail(_customer.CustomerId).Card.CardNo != _selectedCard)
                {
                    WindowsHelper.ShowMessage(
                        "You are going to assign a card to the customer. You have to first save the record, then you can tag the customer to the bill.",
                        MessageBoxIcon.Error);
                    return;
                }
            }

            //Get the customer data
            CustomerInfo customerDetail = CustomerInfo.Get(_customer.CustomerId);

            // The expired-card handling is the same as in Save: retry with false only if the user
            // agrees.
            try
            {
                _invoice.AssignCustomer(customerDetail, true);
            }
            catch (CardExpiredException)
            {
                if (WindowsHelper.ShowMessage(
                    string.Format("The card '{0}' attached to this customer is an expired card. Would you still like to attach the customer without the card?",
                        customerDetail.Card.CardNo), MessageBoxIcon.Warning, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    _invoice.AssignCustomer(customerDetail, false);
            }

            // Warns when the attached customer's card has neither a point nor a discount benefit.
            if (_invoice.Customer.Card.HasValue)
            {
                //Show warning that this card do not have any benefit attached
                if (!_invoice.Customer.Card.PointBenefit.HasValue && !_invoice.Customer.Card.DiscountBenefit.HasValue)
                    WindowsHelper.ShowMessage(
                        string.Format("The card '{0}' attached to this customer does not have any active benefit.",
                        _invoice.Customer.Card.CardNo), MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Method to accept card input
        /// </summary>
        public bool AcceptRFIDInput()
        {
            // Declared outside the try so the finally block can clean up whatever was created.
            RFIDScannerPresenter rficScanner = null;
            bool returnValue = true;
            try
            {
                rficScanner = new RFIDScannerPresenter(_terminal.RFIDPort);
                // Every scan event while the dialog is open assigns the scanned card to the
                // customer.
                rficScanner.RFIDEntered += p_RFIDEntered;

                Form frm = WindowsHelper.LoadControlInForm(rficScanner.UI, "Scan Loyalty Card", true);
                frm.MaximizeBox = false;
                frm.MinimizeBox = false;
                frm.FormBorderStyle = FormBorderStyle.FixedSingle;
                // The dialog blocks until closed; the card itself arrives through p_RFIDEntered,
                // not through this result.
                DialogResult result = frm.ShowDialog();

                WindowsHelper.UnloadControlFromForm(frm, rficScanner.UI);
                frm.Dispose();
            }
            catch (Exception e)
            {
                // Any failure is shown, logged and reported to the caller as false.
                returnValue = false;
                WindowsHelper.ShowMessage(e.Message, MessageBoxIcon.Error);
                Logger.LogError(e);
            }
            finally
            {
                // Runs on both success and failure: scanning stops, the handler is detached and
                // the scanner is disposed.
                if (rficScanner != null)
                {
                    rficScanner.StopRFIDScanning();
                    rficScanner.RFIDEntered -= p_RFIDEntered;
                    rficScanner.Dispose();
                }
            }
            return returnValue;
        }

        #endregion

        #region Generated Properties for various States

        /// <summary>
        /// Always false in this presentation.
        /// </summary>
        public bool AllowEditing
        {
            get { return false; }
        }

        public bool IsMale
        {
            // The comparison ignores case, so "m" counts as male. Clearing this flag writes "F",
            // which suits a pair of radio buttons.
            get { return _customer.Gender.ToUpper() == "M"; }
            set { _customer.Gender = value ? "M" : "F"; }
        }

        public bool IsFemale
        {
            get { return _customer.Gender.ToUpper() == "F"; }
            // Mirror of IsMale: clearing it writes "M".
            set { _customer.Gender = value ? "F" : "M"; }
        }

        /// <summary>
        /// Enabled only for customers that already exist, not new ones.
        /// </summary>
        public bool ExtinctEnabled
        {
            get { return !_customer.IsNew; }
        }

        public bool SaveEnabled
        {
            get 
            {
                // Edit or create permission allows saving unless the customer is read-only; both
                // branches give the same result, and having neither permission disables saving.
                if (AuthorizationRules.CanEditObject(typeof(POSCustomer)))
                {
                    if (!_customer.IsReadOnly) return true;
                    else return false;
                }
                else if (AuthorizationRules.CanCreateObject(typeof(POSCustomer)))
                {
                    if (!_customer.IsReadOnly) return true;
                    else return false;
                }
                else return false;
            }
        }

        public bool CommunicationThroughSMS
        {
            // Clearing the flag leaves the mode unchanged, so only the radio button being checked
            // writes its letter; checking SMS after email changes "E" to "S".
            get { return _customer.CommunicationMode.ToUpper() == "S"; }
            set { _customer.CommunicationMode = value ? "S" : _customer.CommunicationMode; }
        }

        public bool CommmunicationThroughEMail
        {
            get { return _customer.CommunicationMode.ToUpper() == "E"; }
            // Same pattern with "E"; clearing it keeps the current mode.
            set { _customer.CommunicationMode = value ? "E" : _customer.CommunicationMode; }
        }

        public bool CommunicationThroughAnyMode
        {
            get { return _customer.CommunicationMode.ToUpper() == "A"; }
            // Same pattern with "A" for any mode.
            set { _customer.CommunicationMode = value ? "A" : _customer.CommunicationMode; }
        }

        public bool IsLikeToReceiveMessage
        {
            get { return _customer.ReceiveMessages; }
            // This and IsNotLikeToReceiveMessage form a yes/no pair over the same boolean.
            set { _customer.ReceiveMessages = value ? true : false; }
        }

        public bool IsNotLikeToReceiveMessage
        {
            get { return !_customer.ReceiveMessages; }
            // Checking this flag stores false; clearing it stores true.
            set { _customer.ReceiveMessages = value ? false : true; }
        }

        /// <summary>
        /// Tagging is offered only once the customer is no longer new.
        /// </summary>
        public bool TagEnabled
        {
            get { return !_customer.IsNew; }
        }

        /// <summary>
        /// Communication mode choices are active only when messages are wanted.
        /// </summary>
        public bool CommunicationModeEnabled
        {
            get { return _customer.ReceiveMessages; }
        }

        public bool CardLookUpEnabled
        {
            // Card lookup is disabled once a card is assigned.
            get { return !_customer.Card.HasValue; }
        }

        /// <summary>
        /// An existing customer who already has a card gets false. Otherwise it needs both a
        /// non-empty policy and a configured port; a new customer with policy "X" and port "COM3"
        /// gets true.
        /// </summary>
        public bool RFIDEnabled
        {
            get
            {
                //RFIDPort should be specified and CRM should be active
                if (!_customer.IsNew)
                {
                    if(_customer.Card.HasValue)
                    return false;
                }

                if (_RFIDPolicy.Trim().Length > 0 && !string.IsNullOrEmpty(_terminal.RFIDPort)) return true;
                else return false;
            }
        }

        #endregion

        #endregion

        #region Private methods for Data Binding

        /// <summary>
        /// Subscribes to the customer's changes, rebuilds all three combo tables with their binding
        /// sources, and registers the customer in the container under a fixed name.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_customer == null)
                return;

            _customer.PropertyChanged += this._customer_PropertyChanged;

            BuildSalutationDatatable();
            _salutationBindingSource = new BindingSource();
            _salutationBindingSource.DataSource = _salutationTable;

            BuildGenderDataTable();
            _genderBindingSource = new BindingSource();
            _genderBindingSource.DataSource = _genderTable;

            BuildProfessionTable();
            _professionBindingSource = new BindingSource();
            _professionBindingSource.DataSource = _professionTable;

            // With an externally controlled lifetime the container does not own or dispose the
            // instance; this object disposes it in UnbindFromDomainModels.
            VeldeBex.Unity.Instance.RegisterInstance<IPOSCustomer>("CurrentCustomerModelInstance", _customer, new ExternallyControlledLifetimeManager());
        }

        /// <summary>
        /// Detaches the handler before disposing so the old customer no longer raises events here;
        /// the null check makes repeat calls harmless.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_customer == null)
                return;

            _customer.PropertyChanged -= this._customer_PropertyChanged;
            _customer.Dispose();
            _customer = null;
        }

        /// <summary>
        /// Re-raises each customer property change under the same name so bound controls refresh.
        /// </summary>
        private void _customer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        #endregion

        #region Datatable for Combo-Boxes

        /// <summary>
        /// Rebuilds the table on every call, stores it in the field and returns it; the first row
        /// is empty so no salutation can be chosen.
        /// </summary>
        public DataTable BuildSalutationDatatable()
        {
            _salutationTable = new DataTable();
            _salutationTable.Columns.Add("Salutation");

            DataRow rowNone = _salutationTable.NewRow();
            DataRow rowMr = _salutationTable.NewRow();
            DataRow rowMrs = _salutationTable.NewRow();
            DataRow rowMs = _salutationTable.NewRow();
            DataRow rowDr = _salutationTable.NewRow();

            rowNone["Salutation"] = "";
            rowMr["Salutation"] = "Mr.";
            rowMrs["Salutation"] = "Mrs.";
            rowMs["Salutation"] = "Ms.";
            rowDr["Salutation"] = "Dr.";

            _salutationTable.Rows.Add(rowNone);
            _salutationTable.Rows.Add(rowMr);
            _salutationTable.Rows.Add(rowMrs);
            _salutationTable.Rows.Add(rowMs);
            _salutationTable.Rows.Add(rowDr);

            return _salutationTable;
        }

        /// <summary>
        /// The values "M" and "F" match what IsMale and IsFemale read and write; GenderDisplay
        /// holds the visible text.
        /// </summary>
        public DataTable BuildGenderDataTable()
        {
            _genderTable = new DataTable();
            _genderTable.Columns.Add("Gender");
            _genderTable.Columns.Add("GenderDisplay");

            DataRow rowM = _genderTable.NewRow();
            DataRow rowF = _genderTable.NewRow();

            rowM["Gender"] = "M";
            rowM["GenderDisplay"] = "Male";

            rowF["Gender"] = "F";
            rowF["GenderDisplay"] = "Female";

            _genderTable.Rows.Add(rowM);
            _genderTable.Rows.Add(rowF);

            return _genderTable;
        }

        /// <summary>
        /// Rows pair a stored one-letter code with its display text, in the same layout as the
        /// gender table.
        /// </summary>
        public DataTable BuildProfessionTable()
        {
            _professionTable = new DataTable();
            _professionTable.Columns.Add("Profession");
            _professionTable.Columns.Add("ProfessionDisplay");

            DataRow rowD = _professionTable.NewRow();
            DataRow rowE = _professionTable.NewRow();
            DataRow rowS = _professionTable.NewRow();

            rowD["Profession"] = "D";
            rowD["ProfessionDisplay"] = "Doctor";

            rowE["Profession"] = "E";
            rowE["ProfessionDisplay"] = "Engineer";

            rowS["Profession"] = "S";
            rowS["ProfessionDisplay"] = "Software Professional";

            _professionTable.Rows.Add(rowD);
            _professionTable.Rows.Add(rowE);
            _professionTable.Rows.Add(rowS);

            return _professionTable;
        }

        #endregion 

        #region Event Handling

        /// <summary>
        /// Runs for each scan; it assigns the card directly, with no benefit warning and no change
        /// to _selectedCard.
        /// </summary>
        private void p_RFIDEntered(object sender, RFIDReader.UI.WinForm.RFIDEnteredEventArgs e)
        {
            this._customer.AssignCard(e.RFID);
        }

        #endregion        
    }
}
