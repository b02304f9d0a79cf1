/*
 * Presentation model for a customer maintenance screen. It wraps one ICustomer domain object and
 * exposes its fields as bindable properties, along with flags that decide which controls are
 * enabled or read-only. The constructor reads the RFID policy and this terminal's RFID port, loads
 * the ISD list into a binding source, registers the CustomerAdded and CustomerUpdated publishers,
 * and binds to the model; OnDispose undoes each step. New, Get and the card methods record the
 * last user action and refresh ten benefit display strings, and the model's own PropertyChanged is
 * forwarded. Save validates and persists the customer, raises the added or updated event, sends
 * the customer to the loyalty integration selected by ThirdPartyLoyalty, reports the result, and
 * after a create swaps in a fresh customer model.
 */
using C1.Win.C1FlexGrid;
using VeldeBex;
using VeldeBex.ApplicationLookup;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using VeldeBex.Services;
using VeldeBex.Types;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms.Lookup;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms;
using Microsoft.Practices.Unity;
using IXLEDEX.Common;
using IXLEDEX.Customer.Business;
using IXLEDEX.SharedBusiness.Business;
using NPOS.Types;
using NPOS.Types.Customer;
using NPOS.Types.ListItem;
using NPOS.Types.Vendor;
using RFIDReader.UI;
using RFIDReader.UI.Presenter;
using RFIDReader.UI.UI;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace IXLEDEX.Customer.UI.Presentation
{
    /// <summary>
    /// Most properties pass straight through to _customer, so a value set by the view lands in the
    /// domain object at once, and the model, not this class, keeps the data and the dirty state.
    /// </summary>
    public class CustomerPresentation : VeldeBex.Core.PresentationModelBase
    {
        #region Declarations
        /// <summary>
        /// Set to null by UnbindFromDomainModels and replaced by a new instance after a create in
        /// Save, so every member assumes it is non-null between construction and OnDispose.
        /// </summary>
        private NPOS.Types.Customer.ICustomer _customer = null;
        /// <summary>
        /// The empty table made in the constructor is replaced by BuildSalutationDatatable, which
        /// BindToDomainModels calls each time it runs.
        /// </summary>
        private DataTable salutationTable = null;
        /// <summary>
        /// First table of the data set returned by GetISDList(null); it is loaded once in the
        /// constructor and not reloaded when Save swaps the customer model.
        /// </summary>
        private DataTable _ISDTable = null;
        private BindingSource _salutationBindingSource = null;
        /// <summary>
        /// Value of the "CRMRFIDService" policy setting, converted to "" when the setting is a
        /// database null; RFIDEnabled requires it to be non-blank.
        /// </summary>
        private string _RFIDPolicy = "";
        /// <summary>
        /// RFID port configured for this machine's terminal; when it is empty, AcceptRFIDInput
        /// returns before any scanner is created.
        /// </summary>
        private string _RFIDPort = "";
        private BindingSource _ISDBindingSource = null;
        /// <summary>
        /// Published through the application event broker under the same name; Save raises it with
        /// the CustomerId when the last action was Create.
        /// </summary>
        public event EventHandler<GlobalEventArgs> CustomerAdded;
        private void OnCustomerAdded(object sender, GlobalEventArgs e)
        {
            if (CustomerAdded != null)
            {
                CustomerAdded(sender, e);
            }
        }
        /// <summary>
        /// Save raises this, with the CustomerId, for any non-null last action other than Create,
        /// which in this class means after Get.
        /// </summary>
        public event EventHandler<GlobalEventArgs> CustomerUpdated;
        private void OnCustomerUpdated(object sender, GlobalEventArgs e)
        {
            if (CustomerUpdated != null)
            {
                CustomerUpdated(sender, e);
            }
        }
        /// <summary>
        /// Records whether the current model came from New (Create) or Get; while it is null, Save
        /// raises neither event and does not reset the screen.
        /// </summary>
        private UserAction _lastAction = null;
        #endregion
        #region Constructors
        /// <summary>
        /// The ISD handler is attached before DataSource is set, so a CurrentChanged raised by that
        /// assignment already copies the row's ISDId into the customer; this means _customer must
        /// be set before these lines.
        /// </summary>
        public CustomerPresentation(NPOS.Types.Customer.ICustomer customer)
        {
            _customer = customer;
            this.DisplayName = "Customer";
            _RFIDPolicy = VeldeBex.DBValueToCLRConverter.ToString(VeldeBex.Security.Business.PolicySettingReader.Read("CRMRFIDService"), "");
            _RFIDPort = NPOS.Types.Terminal.TerminalInfo.Get(System.Environment.MachineName).RFIDPort;
            salutationTable = new DataTable();
            _ISDTable = _customer.GetISDList(null).Tables[0];
            _ISDBindingSource = new BindingSource();
            _ISDBindingSource.CurrentChanged += new EventHandler(_ISDBindingSource_CurrentChanged);
            _ISDBindingSource.DataSource = _ISDTable;
            // Registers this instance as publisher of both broker events; OnDispose unregisters
            // them with the same three arguments.
            ApplicationEventBroker.Instance.RegisterPublisher("CustomerAdded", this, "CustomerAdded");
            ApplicationEventBroker.Instance.RegisterPublisher("CustomerUpdated", this, "CustomerUpdated");
            BindToDomainModels();
            // Read once here and used by IsCustomerMembershipNumberReadonly; it is not re-read
            // when Save replaces the model after a create.
            _IsMembershipNumberEnabled = _customer.IsMembershipNumberMandatory();
        }
        #endregion
        #region Core Overrides
        /// <summary>
        /// Publishers are unregistered before unbinding; UnbindFromDomainModels also disposes the
        /// customer model and clears the field.
        /// </summary>
        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("CustomerAdded", this, "CustomerAdded");
            ApplicationEventBroker.Instance.UnregisterPublisher("CustomerUpdated", this, "CustomerUpdated");
            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion
        #region Properties
        #region Customer_Information_Panel
        /// <summary>
        /// Returns the model's own card object, which RemoveCard resets in place after the model
        /// removes the card.
        /// </summary>
        public NPOS.Types.Customer.CardInfo Card
        {
            get { return _customer.Card; }
            set { _customer.Card = value; }
        }
        
        public string CustomerSalutation
        {
            get { return _customer.Salutation; }
            set { _customer.Salutation = value; }
        }
        [VABPropertyValidationRouterAttribute(typeof(CustomerModel), "CustomerFName")]
        public string CustomerFName
        {
            get { return _customer.CustomerFName; }
            set { _customer.CustomerFName = value; }
        }

        public string CustomerMName
        {
            get { return _customer.CustomerMName; }
            set { _customer.CustomerMName = value; }
        }
        [VABPropertyValidationRouterAttribute(typeof(CustomerModel), "CustomerLName")]
        public string CustomerLName
        {
            get { return _customer.CustomerLName; }
            set { _customer.CustomerLName = value; }
        }

        public string Address1
        {
            get { return _customer.Address1; }
            set { _customer.Address1 = value; }
        }
        public string Address2
        {
            get { return _customer.Address2; }
            set { _customer.Address2 = value; }
        }
        public string Address3
        {
            get { return _customer.Address3; }
            set { _customer.Address3 = value; }
        }
        public string PIN
        {
            get { return _customer.PIN; }
            set { _customer.PIN = value; }
        }

        public string CustomerId
        {
            get { return _customer.CustomerId; }
            set { _customer.CustomerId = value; }
        }
        /// <summary>
        /// Read-only here; the city changes only through LookupCity and RemoveCity, and the three
        /// name properties below read through it.
        /// </summary>
        public CityInfo City
        {
            get { return _customer.City; }
        }
        public string StateName
        {
            get { return _customer.City.State; }
        }
        public string CountryName
        {
            get { return _customer.City.Country; }
        }
        public string DistrictName
        {
            get { return _customer.City.District; }
        }
        public string Religion
        {
            get { return _customer.Religion; }
            set { _customer.Religion = value; }
        }
        public string Phone1
        {
            get { return _customer.Phone1; }
            set { _customer.Phone1 = value; }
        }
        public string Phone2
        {
            get { return _customer.Phone2; }
            set { _customer.Phone2 = value; }
        }
        [VABPropertyValidationRouterAttribute(typeof(CustomerModel), "Mobile")]
        public string Mobile
        {
            get { return _customer.Mobile; }
            set { _customer.Mobile = value; }
        }
        /// <summary>
        /// Besides direct binding, this is set by the ISD binding source handler whenever the
        /// current ISD row changes.
        /// </summary>
        public int? ISDId
        {
            get { return _customer.ISDId; }
            set { _customer.ISDId =value; }
        }
        private string _conISD = "";
        /// <summary>
        /// Held only in this class, not in the model; the setter trims, so " abc " is stored as
        /// "abc".
        /// </summary>
        public string ConISD
        {
            get { return _conISD; }
            set { _conISD = value.Trim(); }
        }
        [VABPropertyValidationRouterAttribute(typeof(CustomerModel), "Email")]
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
        public DateTime? MemberSince
        {
            get { return _customer.MemberSince; }
            set { _customer.MemberSince = value; }
        }
        public string MembershipNumber
        {
            get { return _customer.MembershipNumber; }
            set { _customer.MembershipNumber = value; }
        }
        public string SpouseName
        {
            get { return _customer.SpouseName; }
            set { _customer.SpouseName = value; }
        }
        public string Profession
        {
            get { return _customer.Profession; }
            set { _customer.Profession = value; }
        }
        public string Gender
        {
            get { return _customer.Gender; }
            set { _customer.Gender = value; }
        }
        public string Remarks
        {
            get { return _customer.Remarks; }
            set { _customer.Remarks = value; }
        }
        /// <summary>
        /// BindToDomainModels creates a new BindingSource each time, so after Save's reset
        /// following a create this returns a different instance.
        /// </summary>
        public BindingSource SalutationList
        {
            get { return _salutationBindingSource; }
        }

        /// <summary>
        /// Reads the model's dirty flag; the protected setter writes only the base value, which
        /// this getter never returns.
        /// </summary>
        public override bool IsDirty
        {
            get { return _customer.IsDirty; }
            protected set { base.IsDirty = value; }
        }
        /// <summary>
        /// The ten benefit strings below exist only in this class; each private setter raises
        /// PropertyChanged with its own name so bound labels refresh, and ClearBenefits blanks them
        /// all.
        /// </summary>
        string _currentDiscountBenefitName = "";
        public string CurrentDiscountBenefitName
        {
            get { return _currentDiscountBenefitName; }
            private set
            {
                _currentDiscountBenefitName = value;
                OnPropertyChanged("CurrentDiscountBenefitName");
            }
        }
        string _currentDiscountBenefitEffectiveFrom = "";
        public string CurrentDiscountBenefitEffectiveFrom
        {
            get { return _currentDiscountBenefitEffectiveFrom; }
            private set
            {
                _currentDiscountBenefitEffectiveFrom = value;
                OnPropertyChanged("CurrentDiscountBenefitEffectiveFrom");
            }
        }
        /// <summary>
        /// Stored exactly as the card's IsDiscBenefitActive value, as a string rather than a bool.
        /// </summary>
        string _isCurrentDiscountBenefitActive = "";
        public string IsCurrentDiscountBenefitActive
        {
            get { return _isCurrentDiscountBenefitActive; }
            private set
            {
                _isCurrentDiscountBenefitActive = value;
                OnPropertyChanged("IsCurrentDiscountBenefitActive");
            }
        }
        string _currentPointBenefitName = "";
        public string CurrentPointBenefitName
        {
            get { return _currentPointBenefitName; }
            private set
            {
                _currentPointBenefitName = value;
                OnPropertyChanged("CurrentPointBenefitName");
            }
        }
        string _currentPointBenefitEffectiveFrom = "";
        public string CurrentPointBenefitEffectiveFrom
        {
            get { return _currentPointBenefitEffectiveFrom; }
            private set
            {
                _currentPointBenefitEffectiveFrom = value;
                OnPropertyChanged("CurrentPointBenefitEffectiveFrom");
 
            }
        }
        string _isCurrentPointBenefitActive = "";
        public string IsCurrentPointBenefitActive
        {
            get { return _isCurrentPointBenefitActive; }
            private set
            {
                _isCurrentPointBenefitActive = value;
                OnPropertyChanged("IsCurrentPointBenefitActive");
            }
        }
        /// <summary>
        /// The next-benefit strings are filled from GetNextDiscountBenefit and GetNextPointBenefit
        /// in New, LookupCard, AssignCard, Get and the RFID handler.
        /// </summary>
        string _nextDiscountBenefitName = "";
        public string NextDiscountBenefitName
        {
            get { return _nextDiscountBenefitName; }
            private set
            {
                _nextDiscountBenefitName = value;
                OnPropertyChanged("NextDiscountBenefitName");
            }
        }
        string _nextDiscountBenefitEffectiveFrom = "";
        public string NextDiscountBenefitEffectiveFrom
        {
            get { return _nextDiscountBenefitEffectiveFrom; }
            private set
            {
                _nextDiscountBenefitEffectiveFrom = value;
                OnPropertyChanged("NextDiscountBenefitEffectiveFrom");
            }
        }
        string _nextPointBenefitName = "";
        public string NextPointBenefitName
        {
            get { return _nextPointBenefitName; }
            private set
            {
                _nextPointBenefitName = value;
                OnPropertyChanged("NextPointBenefitName");
            }
        }
        string _nextPointBenefitEffectiveFrom = "";
        public string NextPointBenefitEffectiveFrom
        {
            get { return _nextPointBenefitEffectiveFrom; }
            private set
            {
                _nextPointBenefitEffectiveFrom = value;
                OnPropertyChanged("NextPointBenefitEffectiveFrom");
            }
        }
        public DateTime? ValidUpto
        {
            get { return _customer.ValidUpto; }
            set { _customer.ValidUpto = value; }
        }

        public string PAN
        {
            get { return _customer.PAN; }
            set { _customer.PAN = value; }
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
        /// Maps to the model's GSTState, which AssignGSTState and RemoveGSTState also change.
        /// </summary>
        public GSTStateInfo State
        {
            get { return _customer.GSTState; }
            set { _customer.GSTState = value; }
        }
        public string GSTStateName
        {
            get { return _customer.GSTStateName; }
            set { _customer.GSTStateName = value; }
        }
        public BindingSource ISD
        {
            get { return _ISDBindingSource; }
        }
        #endregion
        #endregion
        #region Public Methods

        /// <summary>
        /// _lastAction is set first so that a later Save treats the data as a create. The next
        /// benefits are looked up with the new model's card number; the current-benefit strings are
        /// not touched, so they keep whatever an earlier call left.
        /// </summary>
        public void New()
        {
            _lastAction = new UserAction(UserActions.Create, null);
            _customer.New();
            NPOS.Types.Customer.LPCardDiscountInfo objLPCardDisc = _customer.GetNextDiscountBenefit(_customer.Card.CardNo);
            NPOS.Types.Customer.LPCardPointInfo objLPCardPoint = _customer.GetNextPointBenefit(_customer.Card.CardNo);
            NextDiscountBenefitName = objLPCardDisc.BenefitName;
            NextDiscountBenefitEffectiveFrom = objLPCardDisc.EffectiveFrom;
            NextPointBenefitName = objLPCardPoint.BenefitName;
            NextPointBenefitEffectiveFrom = objLPCardPoint.EffectiveFrom;
            // Raised only after every benefit value is set, so the view rebinds against complete
            // data.
            OnDataBindingChanged();
        }

        /// <summary>
        /// The lookup is shown with single selection and read after it closes; with no selection
        /// the city is left unchanged, otherwise the first row's CITY value (database null becomes
        /// "") goes to AssignCity.
        /// </summary>
        public void LookupCity()
        {
            VeldeBex.Windows.Forms.Lookup.LookupManager lookup = new VeldeBex.Windows.Forms.Lookup.LookupManager();
            lookup.Show(VeldeBexLookups.CityLookup,
                VeldeBex.Windows.Forms.Lookup.LookupSelectionModes.Single);
            if (lookup.GetSelection().Length == 0)
                return;
            DataRow selRow = lookup.GetSelection()[0];
            _customer.AssignCity(DBValueToCLRConverter.ToString(selRow["CITY"], ""));
        }
        /// <summary>
        /// Stores the chosen code in GSTStateCode before assigning it, so ResetGSTInfo can later
        /// clear both; cancelling leaves the current state and code untouched.
        /// </summary>
        public void LookupGSTState()
        {
            VeldeBex.Windows.Forms.Lookup.LookupManager lookup = new VeldeBex.Windows.Forms.Lookup.LookupManager();
            lookup.Show(new StateLookupReader(),
                VeldeBex.Windows.Forms.Lookup.LookupSelectionModes.Single);
            if (lookup.GetSelection().Length == 0)
                return;
            DataRow selRow = lookup.GetSelection()[0];
            GSTStateCode = DBValueToCLRConverter.ToString(selRow["GSTStateCode"], "");
            NPOS.Types.Customer.GSTStateInfo state = NPOS.Types.Customer.GSTStateInfo.Get(GSTStateCode);
            _customer.AssignGSTState(GSTStateCode);
        }
        /// <summary>
        /// Cancelling leaves the card and benefits unchanged. Otherwise the card is assigned first,
        /// because the current benefits are read from the newly assigned Card and the next benefits
        /// are looked up by its CardNo.
        /// </summary>
        public void LookupCard()
        {
            VeldeBex.Windows.Forms.Lookup.LookupManager lookup = new VeldeBex.Windows.Forms.Lookup.LookupManager();
            lookup.Show(NPOS.Types.ApplicationLookups.CardLookup,
                VeldeBex.Windows.Forms.Lookup.LookupSelectionModes.Single);
            if (lookup.GetSelection().Length == 0)
                return;
            DataRow selRow = lookup.GetSelection()[0];
            _customer.AssignCard(DBValueToCLRConverter.ToString(selRow["CardNo"], ""));

            CurrentDiscountBenefitName = _customer.Card.DiscountBenefit.BenefitName;
            CurrentDiscountBenefitEffectiveFrom = _customer.Card.DiscountBenefit.EffectiveFrom;
            IsCurrentDiscountBenefitActive = _customer.Card.DiscountBenefit.IsDiscBenefitActive;
            CurrentPointBenefitName = _customer.Card.PointBenefit.BenefitName;
            CurrentPointBenefitEffectiveFrom = _customer.Card.PointBenefit.EffectiveFrom;
            IsCurrentPointBenefitActive = _customer.Card.PointBenefit.IsPntBenefitActive;

            NPOS.Types.Customer.LPCardDiscountInfo objLPCardDisc = _customer.GetNextDiscountBenefit(_customer.Card.CardNo);
            NPOS.Types.Customer.LPCardPointInfo objLPCardPoint = _customer.GetNextPointBenefit(_customer.Card.CardNo);
            NextDiscountBenefitName = objLPCardDisc.BenefitName;
            NextDiscountBenefitEffectiveFrom = objLPCardDisc.EffectiveFrom;
            NextPointBenefitName = objLPCardPoint.BenefitName;
            NextPointBenefitEffectiveFrom = objLPCardPoint.EffectiveFrom;
            OnDataBindingChanged();
        }
        /// <summary>
        /// Unlike LookupCard, this refreshes only the next-benefit strings and does not call
        /// OnDataBindingChanged, so the current-benefit strings keep their earlier values.
        /// </summary>
        public void AssignCard(string cardNo)
        {
            _customer.AssignCard(cardNo);
            NPOS.Types.Customer.LPCardDiscountInfo objLPCardDisc = _customer.GetNextDiscountBenefit(_customer.Card.CardNo);
            NPOS.Types.Customer.LPCardPointInfo objLPCardPoint = _customer.GetNextPointBenefit(_customer.Card.CardNo);
            NextDiscountBenefitName = objLPCardDisc.BenefitName;
            NextDiscountBenefitEffectiveFrom = objLPCardDisc.EffectiveFrom;
            NextPointBenefitName = objLPCardPoint.BenefitName;
            NextPointBenefitEffectiveFrom = objLPCardPoint.EffectiveFrom;
        }
        public void RemoveCity()
        {
            _customer.RemoveCity();
        }
        public void RemoveGSTState()
        {
            _customer.RemoveGSTState();
        }
        /// <summary>
        /// Clears GSTIN, the stored code, the model's state and the date; with GSTIN empty,
        /// IsGSTEnabled becomes false.
        /// </summary>
        public void ResetGSTInfo()
        {
            GSTIN = string.Empty;
            GSTStateCode = string.Empty;
            _customer.RemoveGSTState();
            GSTDate = null;
        }
        /// <summary>
        /// The first two characters of the GSTIN are the state code, e.g. "27ABCDE1234F1Z5" gives
        /// "27". A GSTIN shorter than two characters makes Substring throw. GSTIN is stored before
        /// the checks, so it stays on the model even when a message is returned. An empty
        /// outMessage means the state was assigned.
        /// </summary>
        public void SetGSTState(string gstin, out string outMessage)
        {
            string gstStateCode = gstin.Substring(0, 2);
            outMessage = string.Empty;
            _customer.GSTIN = gstin;
            // The flag holds IsExtinctState's result, so true here means the code is extinct and
            // AssignGSTState is not attempted.
            bool isValidState = _customer.IsExtinctState(gstStateCode);
            if (isValidState)
            {
                outMessage = "GST Identification No. contains a state code which is extinct.";
            }
            else if (!_customer.AssignGSTState(gstStateCode))
            {
                outMessage = "GST Identification No. should match with the state populated/selected in GST State.";
            }
        }
        /// <summary>
        /// The model drops the card first; Card still reaches the model's card object, which is
        /// then reset, and all ten benefit strings are blanked.
        /// </summary>
        public void RemoveCard()
        {
            _customer.RemoveCard();
            Card.Reset();
            ClearBenefits();
        }
        /// <summary>
        /// Raises PropertyChanged once for each of the ten properties.
        /// </summary>
        private void ClearBenefits()
        {
            CurrentDiscountBenefitName = "";
            CurrentDiscountBenefitEffectiveFrom = "";
            IsCurrentDiscountBenefitActive = "";
            CurrentPointBenefitName = "";
            CurrentPointBenefitEffectiveFrom = "";
            IsCurrentPointBenefitActive = "";
            NextDiscountBenefitName = "";
            NextDiscountBenefitEffectiveFrom = "";
            NextPointBenefitName = "";
            NextPointBenefitEffectiveFrom = "";
        }
        /// <summary>
        /// Opens the scanner UI in a fixed-size modal form. While the dialog is open, each
        /// RFIDEntered event assigns a card through _p_RFIDEntered. The dialog result is not used.
        /// Errors are shown to the user and logged, and the finally block always stops scanning,
        /// detaches the handler and disposes the presenter.
        /// </summary>
        public void AcceptRFIDInput()
        {
            RFIDScannerPresenter pRFIDScanner = null;
            try
            {
                if (!string.IsNullOrEmpty(_RFIDPort))
                {
                    pRFIDScanner = new RFIDScannerPresenter(_RFIDPort);
                    pRFIDScanner.RFIDEntered += new EventHandler<RFIDEnteredEventArgs>(_p_RFIDEntered);
                }
                else
                {
                    // Returning inside try still runs finally, but pRFIDScanner is still null
                    // there, so nothing is cleaned up.
                    return;
                }
                System.Windows.Forms.Form pForm =
                WindowsHelper.LoadControlInForm(pRFIDScanner.UI, "Scan Loyalty Card", true);
                pForm.MaximizeBox = false;
                pForm.MinimizeBox = false;
                pForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                DialogResult res = pForm.ShowDialog();
                WindowsHelper.UnloadControlFromForm(pForm, pRFIDScanner.UI);
                pForm.Dispose();
            }
            catch (Exception excRFID)
            {
                WindowsHelper.ShowMessage(excRFID.Message, MessageBoxIcon.Error);
                Logger.LogError(excRFID);
            }
            finally
            {
                if (pRFIDScanner != null)
                {
                    pRFIDScanner.StopRFIDScanning();
                    // Detaching with a new delegate works because delegates compare equal when
                    // they have the same target and method.
                    pRFIDScanner.RFIDEntered -= new EventHandler<RFIDEnteredEventArgs>(_p_RFIDEntered);
                    pRFIDScanner.Dispose();
                }
            }
        }
        /// <summary>
        /// The load continues even when the model is read-only; the message only informs the user.
        /// After the load, current benefits come from the loaded card and next benefits are looked
        /// up by its CardNo.
        /// </summary>
        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.Get, null);
            _customer.Get(criteria);
            if (_customer.IsReadOnly)
                WindowsHelper.ShowReadOnlyInstanceMessage(_customer.ReadOnlyReason);
            NPOS.Types.Customer.CardInfo cardInfo = NPOS.Types.Customer.CardInfo.Get(this.Card.CardNo);
            CurrentDiscountBenefitName = _customer.Card.DiscountBenefit.BenefitName;
            CurrentDiscountBenefitEffectiveFrom = _customer.Card.DiscountBenefit.EffectiveFrom;
            IsCurrentDiscountBenefitActive = _customer.Card.DiscountBenefit.IsDiscBenefitActive;
            CurrentPointBenefitName = _customer.Card.PointBenefit.BenefitName;
            CurrentPointBenefitEffectiveFrom = _customer.Card.PointBenefit.EffectiveFrom;
            IsCurrentPointBenefitActive = _customer.Card.PointBenefit.IsPntBenefitActive;

            NPOS.Types.Customer.LPCardDiscountInfo objLPCardDisc = _customer.GetNextDiscountBenefit(_customer.Card.CardNo);
            NPOS.Types.Customer.LPCardPointInfo objLPCardPoint = _customer.GetNextPointBenefit(_customer.Card.CardNo);
            NextDiscountBenefitName = objLPCardDisc.BenefitName;
            NextDiscountBenefitEffectiveFrom = objLPCardDisc.EffectiveFrom;
            NextPointBenefitName = objLPCardPoint.BenefitName;
            NextPointBenefitEffectiveFrom = objLPCardPoint.EffectiveFrom;
            OnDataBindingChanged();
        }
        /// <summary>
        /// Returns false only when the user does not acknowledge validation warnings. After the
        /// local save it returns true even if the loyalty integration failed; that outcome appears
        /// only in the message shown.
        /// </summary>
        public bool Save()
        {
            ValidationResults vr = _customer.Validate(true, false);
            if (!WindowsHelper.AcknowledgeWarnings(vr))
                return false;
            // IsNew is read before Save(true) so the integration choice below can still use the
            // pre-save state.
            bool isNewCustomer = _customer.IsNew;
            _customer.Save(true);
            
            // Events fire right after the local save and before any integration call, so
            // subscribers are told even if registration later fails.
            if (_lastAction != null)
            {
                if (_lastAction.Action == UserActions.Create)
                    OnCustomerAdded(this, new GlobalEventArgs(_customer.CustomerId));
                else
                    OnCustomerUpdated(this, new GlobalEventArgs(_customer.CustomerId));
            }

            string easystrErrorMessage = string.Empty;
            string gslstrErrorMessage = string.Empty;
            string nposstrErrorMessage = string.Empty;
            string strDOB = string.Empty;
            // Any exception from the integrations is written to the log file and copied into the
            // EasyRewardz and default error strings, but not the GSL one.
            try
            {
                if (_customer.ThirdPartyLoyalty == NPOS.Types.Customer.ThirdPartyLoyalty.None)
                {
                    if (DOB.HasValue)
                    {
                        // For example, 5 March 1990 becomes "1990-03-05"; with no DOB an empty
                        // string is sent.
                        strDOB = Convert.ToDateTime(DOB).ToString("yyyy-MM-dd");
                    }
                    // The integrator is resolved from the Unity container on each save, and its
                    // settings are loaded before any call.
                    EMRIntegrator emrIntegrator = VeldeBex.Unity.Instance.Resolve<IXLEDEX.Common.EMRIntegrator>();
                    emrIntegrator.LoadSettings();
                    // With no New or Get beforehand, the model's state before the save decides.
                    if (_lastAction != null ? _lastAction.Action == UserActions.Create : isNewCustomer)
                        emrIntegrator.CreateCustomer(CustomerFName, CustomerLName, strDOB, PIN, Email, Mobile, _customer.ISDCode, Gender, MembershipNumber, ref nposstrErrorMessage);
                    else
                        emrIntegrator.UpdateCustomer(CustomerFName, CustomerLName, strDOB, PIN, Email, Mobile, _customer.ISDCode, Gender, MembershipNumber, ref nposstrErrorMessage);
                }
                else if (_customer.ThirdPartyLoyalty == NPOS.Types.Customer.ThirdPartyLoyalty.EasyRewardz)
                {
                    EasyRewardIntegrator easyRewardIntegrator = VeldeBex.Unity.Instance.Resolve<IXLEDEX.Common.EasyRewardIntegrator>();
                    easyRewardIntegrator.LoadSettings();
                    // Unlike the default branch, this does not check for a value: 5 March 1990
                    // becomes "05031990", and a null DOB is converted by Convert.ToDateTime to
                    // DateTime.MinValue, giving "01010001".
                    strDOB = Convert.ToDateTime(DOB).ToString("ddMMyyyy");
                    easyRewardIntegrator.RegisterCustomerAccount(CustomerFName, CustomerLName, strDOB, PIN, Email, Mobile, Gender, MembershipNumber, out easystrErrorMessage);
                }
                else if (_customer.ThirdPartyLoyalty == NPOS.Types.Customer.ThirdPartyLoyalty.GSL)
                {
                    // This branch does not register the customer; it only asks CRMErrorManager for
                    // any error details recorded for this CustomerId under "CUSTOMER".
                    CRMErrorManager cRMErrorManager = new CRMErrorManager();
                    cRMErrorManager.GetErroDetails(_customer.CustomerId.ToString(), "CUSTOMER", out gslstrErrorMessage);
                }
            }
            catch (Exception ex)
            {
                Logger.LogToFile(ex.Message);
                easystrErrorMessage = ex.Message;
                nposstrErrorMessage = ex.Message;
            }
            // Message choice: the default integration reports its own error or success;
            // EasyRewardz checks its error and then the GSL one; GSL shows a message only when an
            // error was found; every other case gets the standard save-successful message.
            if (_customer.ThirdPartyLoyalty == NPOS.Types.Customer.ThirdPartyLoyalty.None)
            {
                if (!string.IsNullOrEmpty(nposstrErrorMessage))
                    WindowsHelper.ShowMessage("Customer saved successfully but not registered/updated." + Environment.NewLine + "Reason : " + nposstrErrorMessage, MessageBoxIcon.Information, MessageBoxButtons.OK);
                else
                    WindowsHelper.ShowMessage("Customer saved successfully and registered/updated'.", MessageBoxIcon.Information, MessageBoxButtons.OK);
            }
            else if (_customer.ThirdPartyLoyalty == NPOS.Types.Customer.ThirdPartyLoyalty.EasyRewardz)
            {
                if (!string.IsNullOrEmpty(easystrErrorMessage))
                    WindowsHelper.ShowMessage("Customer saved successfully but not registered/updated in 'EasyRewardz'." + Environment.NewLine + "Reason : " + easystrErrorMessage, MessageBoxIcon.Information, MessageBoxButtons.OK);
                else if (!string.IsNullOrEmpty(gslstrErrorMessage))
                    WindowsHelper.ShowMessage("Customer saved successfully but not registered/updated in 'EasyRewardz'." + Environment.NewLine + "Reason : " + gslstrErrorMessage, MessageBoxIcon.Information, MessageBoxButtons.OK);
                else
                    WindowsHelper.ShowMessage("Customer saved successfully and registered/updated in 'EasyRewardz'.", MessageBoxIcon.Information, MessageBoxButtons.OK);
            }
            else if (_customer.ThirdPartyLoyalty == NPOS.Types.Customer.ThirdPartyLoyalty.GSL && !string.IsNullOrEmpty(gslstrErrorMessage))
            {
                WindowsHelper.ShowMessage("Customer saved successfully but not registered/updated in 'GSL'." + Environment.NewLine + "Reason : " + gslstrErrorMessage, MessageBoxIcon.Information, MessageBoxButtons.OK);
            }
            else
            {
                WindowsHelper.ShowSaveSuccessful();
            }
            // After a create, the saved model is disposed by unbinding and replaced by a fresh new
            // ICustomer from the container, and the benefits are cleared. _lastAction stays
            // Create, so saving the fresh customer raises CustomerAdded again.
            if (_lastAction != null)
            {
                if (_lastAction.Action == UserActions.Create)
                {
                    UnbindFromDomainModels();
                    _customer = VeldeBex.Unity.Instance.Resolve<ICustomer>();
                    _customer.New();
                    BindToDomainModels();
                    ClearBenefits();
                    OnDataBindingChanged();
                }
            }
            return true;

        }
        #endregion
        #region UI Properties
        /// <summary>
        /// Enabled only for a customer that already exists (not new).
        /// </summary>
        public bool ExtinctEnabled
        {
            get
            {
                return !_customer.IsNew;
            }
        }
        /// <summary>
        /// The nested branches amount to (CanEditObject or CanCreateObject) and not read-only.
        /// </summary>
        public bool SaveEnabled
        {
            get
            {
                if (AuthorizationRules.CanEditObject(typeof(CustomerModel)))
                    if (!_customer.IsReadOnly)
                        return true;
                    else
                        return false;
                else if (AuthorizationRules.CanCreateObject(typeof(CustomerModel)))
                    if (!_customer.IsReadOnly)
                        return true;
                    else
                        return false;
                else
                    return false;
            }
        }
        /// <summary>
        /// The comparison ignores case; setting false writes "F", so IsMale and IsFemale act as one
        /// radio pair sharing the Gender field.
        /// </summary>
        public bool IsMale
        {
            get
            {
                return (_customer.Gender.ToUpper() == "M");
            }
            set
            {
                _customer.Gender = (value ? "M" : "F");
            }
        }
        /// <summary>
        /// Mirror of IsMale: setting false writes "M".
        /// </summary>
        public bool IsFemale
        {
            get
            {
                return (_customer.Gender.ToUpper() == "F");
            }
            set
            {
                _customer.Gender = (value ? "F" : "M");
            }
        }
        /// <summary>
        /// Always false, so the card status control is never enabled.
        /// </summary>
        public bool CardStatusEnabled
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Modes are "S", "E" and "A". Setting true writes the letter, while setting false leaves
        /// the mode as it is, so when a radio button is unchecked the newly checked option decides
        /// the mode.
        /// </summary>
        public bool CommunicationModeSMSChecked
        {
            get
            {
                return (_customer.CommunicationMode.ToUpper() == "S");
            }
            set
            {
                _customer.CommunicationMode = (value ? "S" : _customer.CommunicationMode);
            }
        }
        public bool CommunicationModeEmailChecked
        {
            get
            {
                return (_customer.CommunicationMode.ToUpper() == "E");
            }
            set
            {
                _customer.CommunicationMode = (value ? "E" : _customer.CommunicationMode);
            }
        }
        public bool CommunicationModeAnyChecked
        {
            get
            {
                return (_customer.CommunicationMode.ToUpper() == "A");
            }
            set
            {
                _customer.CommunicationMode = (value ? "A" : _customer.CommunicationMode);
            }
        }
        /// <summary>
        /// The Yes and No properties share ReceiveMessages, so setting either one to false sets the
        /// opposite value.
        /// </summary>
        public bool ReceiveMessagesYesChecked
        {
            get { return _customer.ReceiveMessages; }
            set { _customer.ReceiveMessages = (value ? true : false); }
        }
        public bool ReceiveMessagesNoChecked
        {
            get { return !_customer.ReceiveMessages; }
            set { _customer.ReceiveMessages = (value ? false : true); }
        }
        /// <summary>
        /// False only when a card exists, has a value and is Issued; a null or empty card can
        /// always be cleared.
        /// </summary>
        public bool CardClearEnabled
        {
            get
            {
                if (this.Card != null)
                {
                    if (Card.HasValue)
                    {
                        if (this.Card.CardStatus == NPOS.Types.Customer.CardStatus.Issued) return false;
                        else return true;
                    }
                    else return true;
                }
                else return true;
                
            }
        }
        /// <summary>
        /// Communication mode can be chosen only while the customer receives messages.
        /// </summary>
        public bool CommunicationModeEnabled
        {
            get
            {
                return (_customer.ReceiveMessages);
            }
        }
        /// <summary>
        /// An existing customer who already has a card cannot scan another. A new customer skips
        /// that check, and then RFID needs both a non-blank policy and a port.
        /// </summary>
        public bool RFIDEnabled
        {
            get
            {
                if (_customer.IsNew == false)
                    if (_customer.IsCustomerHasCard() == true)
                        return false;
                    
                if (_RFIDPolicy.Trim().Length > 0 && !string.IsNullOrEmpty(_RFIDPort))
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// True for None and EasyRewardz; IsGSLLoyaltyIntegrated below returns exactly the opposite
        /// for every value.
        /// </summary>
        public bool IsThirdPrtyLoyaltyIntegrated
        {
            get
            {
                if (_customer.ThirdPartyLoyalty == NPOS.Types.Customer.ThirdPartyLoyalty.None)
                    return true;
                else if (_customer.ThirdPartyLoyalty == NPOS.Types.Customer.ThirdPartyLoyalty.EasyRewardz)
                    return true;
                else
                    return false;
            }
        }
        public bool IsGSLLoyaltyIntegrated
        {
            get
            {
                if (_customer.ThirdPartyLoyalty == NPOS.Types.Customer.ThirdPartyLoyalty.None)
                    return false;
                else if (_customer.ThirdPartyLoyalty == NPOS.Types.Customer.ThirdPartyLoyalty.EasyRewardz)
                    return false;
                else
                    return true;
            }
        }
        private bool _IsMembershipNumberEnabled = false;

        /// <summary>
        /// Under None or EasyRewardz the mobile is locked once the customer exists; for any other
        /// loyalty value it is never read-only.
        /// </summary>
        public bool IsCustomerMobileReadonly
        {
            get
            {
                if (_customer.ThirdPartyLoyalty == NPOS.Types.Customer.ThirdPartyLoyalty.None)
                {
                    if (!_customer.IsNew)
                        return true;
                }
                else if (_customer.ThirdPartyLoyalty == NPOS.Types.Customer.ThirdPartyLoyalty.EasyRewardz)
                {
                    if (!_customer.IsNew)
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Under None or EasyRewardz the number is editable only for a new customer when the
        /// constructor found it enabled; for any other loyalty value it is always editable.
        /// </summary>
        public bool IsCustomerMembershipNumberReadonly
        {
            get
            {

                if (_customer.ThirdPartyLoyalty == NPOS.Types.Customer.ThirdPartyLoyalty.None)
                {
                    if (!_customer.IsNew)
                        return true;
                    else if (_customer.IsNew && (!_IsMembershipNumberEnabled))
                        return true;
                }
                else if (_customer.ThirdPartyLoyalty == NPOS.Types.Customer.ThirdPartyLoyalty.EasyRewardz)
                {
                    if (!_customer.IsNew)
                        return true;
                    else if (_customer.IsNew && (!_IsMembershipNumberEnabled))
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Holds the code from the last LookupGSTState and is cleared by ResetGSTInfo; SetGSTState
        /// does not update it.
        /// </summary>
        private string GSTStateCode = string.Empty;

        #region Credit
        /// <summary>
        /// The sign chooses the wording: a balance of -250 shows Math.Abs(-250) = 250 as due to the
        /// customer, a positive balance shows as receivable, and zero shows "0.00".
        /// </summary>
        public string Balance
        {
            get
            {
                string strBalance;
                if (_customer.Balance < 0)
                    return strBalance = "Rs. " + Math.Abs(_customer.Balance).ToString() + " due to customer.";
                else if (_customer.Balance > 0)
                    return strBalance = "Rs. " + _customer.Balance.ToString() + " receivable from customer.";
                else
                    return strBalance = "0.00";
            }
        }
        /// <summary>
        /// AllowCreditSale is read as 1 or 0; any other value makes both IsYes and IsNo false.
        /// </summary>
        public bool IsYes
        {
            get { return _customer.AllowCreditSale == 1; }
            set { _customer.AllowCreditSale = (value ? 1 : 0); }
        }
        public bool IsNo
        {
            get { return _customer.AllowCreditSale == 0; }
            set { _customer.AllowCreditSale = (value ? 0 : 1); }
        }
        /// <summary>
        /// Same 1/0 mapping on IsEmployee, and the same result for any other value.
        /// </summary>
        public bool IsEmpYes
        {
            get { return _customer.IsEmployee == 1; }
            set { _customer.IsEmployee = (value ? 1 : 0); }
        }
        public bool IsEmpNo
        {
            get { return _customer.IsEmployee == 0; }
            set { _customer.IsEmployee = (value ? 0 : 1); }
        }
        #endregion

        #region GST

        /// <summary>
        /// True exactly when GSTIN is non-empty, so ResetGSTInfo disables the GST fields.
        /// </summary>
        public bool IsGSTEnabled
        {
            get
            {
                if (!string.IsNullOrEmpty(this.GSTIN))
                    return true;
                else
                    return false;

            }
        }

        private int? _ISDId = null;
        #endregion
        #endregion
        #region PresenterBase Overrides

        /// <summary>
        /// Does nothing without a model. It forwards the model's property changes, rebuilds the
        /// salutation list into a new binding source, and registers the model in the Unity
        /// container under "CurrentCustomerModelInstance"; the external lifetime manager means the
        /// container does not own or dispose it.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_customer == null)
                return;
            _customer.PropertyChanged += new PropertyChangedEventHandler(_customer_PropertyChanged);
            BuildSalutationDatatable();
            _salutationBindingSource = new BindingSource();
            _salutationBindingSource.DataSource = salutationTable;
            // This handler is attached after DataSource is set, unlike the ISD handler in the
            // constructor, so binding the table does not write a salutation into the model.
            _salutationBindingSource.CurrentChanged += new EventHandler(_salutation_CurrentChanged);
            VeldeBex.Unity.Instance.RegisterInstance<NPOS.Types.Customer.ICustomer>(
                    "CurrentCustomerModelInstance",
                    _customer, new ExternallyControlledLifetimeManager());
        }

        /// <summary>
        /// Casts the current item to a DataRowView and copies its ISDId, converted to a nullable
        /// int, into the customer.
        /// </summary>
        void _ISDBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            DataRow selRow = ((DataRowView)_ISDBindingSource.Current).Row;
            ISDId = DBValueToCLRConverter.ToNullableInt(selRow["ISDId"]);
        }

        /// <summary>
        /// Detaches the salutation and model handlers, then disposes the model and clears the
        /// field; BindToDomainModels must run before any further use.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_customer == null)
                return;
            _salutationBindingSource.CurrentChanged -= new EventHandler(_salutation_CurrentChanged);
            _customer.PropertyChanged -= new PropertyChangedEventHandler(_customer_PropertyChanged);
            _customer.Dispose();
            _customer = null;
        }
        /// <summary>
        /// Forwarded names reach bindings here because the pass-through properties mostly share the
        /// model's property names.
        /// </summary>
        private void _customer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Builds a one-column table with five rows in display order, starting with a blank row;
        /// each call replaces salutationTable.
        /// </summary>
        public DataTable BuildSalutationDatatable()
        {
            salutationTable = new DataTable();
            salutationTable.Columns.Add("Salutation");
            DataRow row1, row2, row3, row4, row5;
            row1 = salutationTable.NewRow();
            row2 = salutationTable.NewRow();
            row3 = salutationTable.NewRow();
            row4 = salutationTable.NewRow();
            row5 = salutationTable.NewRow();
            row1["Salutation"] = "";
            row2["Salutation"] = "Mr.";
            row3["Salutation"] = "Mrs.";
            row4["Salutation"] = "Ms.";
            row5["Salutation"] = "Dr.";
            salutationTable.Rows.Add(row1);
            salutationTable.Rows.Add(row2);
            salutationTable.Rows.Add(row3);
            salutationTable.Rows.Add(row4);
            salutationTable.Rows.Add(row5);
            return salutationTable;
        }

        /// <summary>
        /// A null Current is ignored; a database-null value falls back to "Mr.", while the blank
        /// row writes "".
        /// </summary>
        void _salutation_CurrentChanged(object sender, EventArgs e)
        {
            if (_salutationBindingSource.Current == null)
                return;
            DataRow selRow = ((DataRowView)_salutationBindingSource.Current).Row;
            _customer.Salutation = DBValueToCLRConverter.ToString(selRow["Salutation"], "Mr.");
        }

        /// <summary>
        /// Runs while the scanner dialog is open. It does the same card and benefit refresh as
        /// LookupCard but without calling OnDataBindingChanged.
        /// </summary>
        void _p_RFIDEntered(object sender, RFIDEnteredEventArgs e)
        {
            _customer.AssignCard(e.RFID);
            CurrentDiscountBenefitName = _customer.Card.DiscountBenefit.BenefitName;
            CurrentDiscountBenefitEffectiveFrom = _customer.Card.DiscountBenefit.EffectiveFrom;
            IsCurrentDiscountBenefitActive = _customer.Card.DiscountBenefit.IsDiscBenefitActive;
            CurrentPointBenefitName = _customer.Card.PointBenefit.BenefitName;
            CurrentPointBenefitEffectiveFrom = _customer.Card.PointBenefit.EffectiveFrom;
            IsCurrentPointBenefitActive = _customer.Card.PointBenefit.IsPntBenefitActive;
            NPOS.Types.Customer.LPCardDiscountInfo objLPCardDisc = _customer.GetNextDiscountBenefit(_customer.Card.CardNo);
            NPOS.Types.Customer.LPCardPointInfo objLPCardPoint = _customer.GetNextPointBenefit(_customer.Card.CardNo);
            NextDiscountBenefitName = objLPCardDisc.BenefitName;
            NextDiscountBenefitEffectiveFrom = objLPCardDisc.EffectiveFrom;
            NextPointBenefitName = objLPCardPoint.BenefitName;
            NextPointBenefitEffectiveFrom = objLPCardPoint.EffectiveFrom;
        }
        #endregion
    }
}
