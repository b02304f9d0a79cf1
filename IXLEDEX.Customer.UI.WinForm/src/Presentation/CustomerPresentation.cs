/*
 * Binds a customer edit screen to an ICustomer domain object and adds loyalty-card and RFID
 * handling on top of it. Most properties pass straight through to the customer, and its
 * PropertyChanged events are relayed so bindings stay current. Choosing a card by lookup, by RFID
 * scan or after Get fills ten benefit display strings. Save validates and saves, then publishes
 * CustomerAdded or CustomerUpdated through the application event broker, depending on whether the
 * last user action was New or Get. After saving a new record it swaps in a fresh customer instance
 * from the Unity container.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.Lists;
using VeldeBex.EventBroker;

using NPOS.Types;
using NPOS.Types.Customer;
using IXLEDEX.Customer;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using Microsoft.Practices.Unity;
using IXLEDEX.Customer.Business;
using RFIDReader.UI.WinForm.Presenter;
using RFIDReader.UI.WinForm;
using NPOS.Types.Terminal;

namespace IXLEDEX.Customer.UI.WinForm.Presentation
{
	public class CustomerPresentation : PresentationModelBase
	{
		#region Published Events
		public event EventHandler<GlobalEventArgs> CustomerAdded; //only fired when a new record is successfuly saved 
		public event EventHandler<GlobalEventArgs> CustomerUpdated; //only fired when a existing record is successfuly saved 

		#region Protected Methods
		/// <summary>
		/// Raises CustomerAdded only when at least one handler is attached; Save is the only
		/// caller.
		/// </summary>
		private void OnCustomerAdded(object sender, GlobalEventArgs e)
		{
			if (CustomerAdded != null) CustomerAdded(sender, e);
		}
		private void OnCustomerUpdated(object sender, GlobalEventArgs e)
		{
			if (CustomerUpdated != null) CustomerUpdated(sender, e);
		}
		#endregion
		#endregion

		#region Member variables
		/// <summary>
		/// Set by New and Get and read by Save to choose which event to raise; while null, Save
		/// raises neither.
		/// </summary>
		private UserAction _lastAction = null; //used to track the user action on the next Save call
		/// <summary>
		/// Replaced after a new record is saved and set to null by UnbindFromDomainModels, so every
		/// forwarding property depends on a bound instance.
		/// </summary>
		private ICustomer _customer;
		private DataTable salutationTable;
		private BindingSource  _salutationBindingSource;
		/// <summary>
		/// Non-blank only when the CRMRFIDService policy has a value; RFIDEnabled requires it to be
		/// non-blank.
		/// </summary>
		private string _RFIDPolicy;
		/// <summary>
		/// RFID port set up for this machine's terminal; an empty port disables scanning in both
		/// RFIDEnabled and AcceptRFIDInput.
		/// </summary>
		private string _RFIDPort;
		/// <summary>
		/// The ten benefit display strings start empty and are cleared by ClearBenefits; only the
		/// card-loading methods fill them.
		/// </summary>
		private string _currentDiscountBenefitName = "";
		private string _currentDiscountBenefitEffectiveFrom = "";
		private string _isCurrentDiscountBenefitActive = "";
		private string _currentPointBenefitName = "";
		private string _currentPointBenefitEffectiveFrom = "";
		private string _isCurrentPointBenefitActive = "";
		private string _nextDiscountBenefitName = "";
		private string _nextDiscountBenefitEffectiveFrom = "";
		private string _nextPointBenefitName = "";
		private string _nextPointBenefitEffectiveFrom = "";
		#endregion

		#region Constructors
		/// <summary>
		/// The port lookup uses Environment.MachineName, so each terminal can have its own reader.
		/// BindToDomainModels runs last, after the customer field is set.
		/// </summary>
		public CustomerPresentation(ICustomer customer)
		{
			_customer = customer;
			DisplayName = "Customer";            
			_RFIDPolicy = DBValueToCLRConverter.ToString(PolicySettingReader.Read("CRMRFIDService"), "");
			_RFIDPort = TerminalInfo.Get(Environment.MachineName).RFIDPort;
			// BindToDomainModels rebuilds this table, so this empty instance is replaced at once.
			salutationTable = new DataTable();

			#region Event Broker: Register CustomerAdded and CustomerUpdated as Publishers
			// Registers this object's CustomerAdded and CustomerUpdated events with the broker
			// under topics of the same names; OnDispose unregisters the same pairs.
			ApplicationEventBroker.Instance.RegisterPublisher("CustomerAdded", this, "CustomerAdded");
			ApplicationEventBroker.Instance.RegisterPublisher("CustomerUpdated", this, "CustomerUpdated");
			#endregion

			BindToDomainModels();
		}
		#endregion

		#region Overridden Methods
		/// <summary>
		/// Unregisters the publishers before unbinding, which disposes the customer and sets it to
		/// null.
		/// </summary>
		protected override void OnDispose()
		{
			#region Event Broker: Unregister CustomerAdded and CustomerUpdated as Publishers
			ApplicationEventBroker.Instance.UnregisterPublisher("CustomerAdded", this, "CustomerAdded");
			ApplicationEventBroker.Instance.UnregisterPublisher("CustomerUpdated", this, "CustomerUpdated");
			#endregion

			UnbindFromDomainModels();

			base.OnDispose();
		}
		#endregion

		#region Properties
		public CardInfo Card
		{
			get { return _customer.Card; }
			set { _customer.Card = value; }
		}
		public string CustomerSalutation
		{
			get { return _customer.Salutation; }
			set { _customer.Salutation = value; }
		}
		
		[VABPropertyValidationRouter(typeof(CustomerModel), "CustomerFName")]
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
		[VABPropertyValidationRouter(typeof(CustomerModel), "CustomerLName")]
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
		/// Read-only; the city changes only through LookupCity and RemoveCity.
		/// </summary>
		public CityInfo City
		{
			get { return _customer.City; }
		}
		/// <summary>
		/// Reads the state from the assigned city, so this getter needs a non-null City.
		/// </summary>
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
		[VABPropertyValidationRouter(typeof(CustomerModel), "Mobile")]
		public string Mobile
		{
			get { return _customer.Mobile; }
			set { _customer.Mobile = value; }
		}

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
		public BindingSource SalutationList
		{
			get { return this._salutationBindingSource; }
		}
		/// <summary>
		/// Reading reports the customer's own dirty flag; the setter writes only the base value,
		/// which this getter never returns.
		/// </summary>
		public override bool IsDirty
		{
			get { return _customer.IsDirty; }
			protected set { base.IsDirty = value; }
		}
		/// <summary>
		/// Each benefit property has a private setter that raises PropertyChanged, so bound labels
		/// refresh when the card-loading methods or ClearBenefits assign to it.
		/// </summary>
		public string CurrentDiscountBenefitName
		{
			get { return _currentDiscountBenefitName; }
			private set
			{
				_currentDiscountBenefitName = value;
				OnPropertyChanged("CurrentDiscountBenefitName");
			}
		}
		public string CurrentDiscountBenefitEffectiveFrom
		{
			get { return _currentDiscountBenefitEffectiveFrom; }
			private set
			{
				_currentDiscountBenefitEffectiveFrom = value;
				OnPropertyChanged("CurrentDiscountBenefitEffectiveFrom");
			}
		}
		public string IsCurrentDiscountBenefitActive
		{
			get { return _isCurrentDiscountBenefitActive; }
			private set
			{
				_isCurrentDiscountBenefitActive = value;
				OnPropertyChanged("IsCurrentDiscountBenefitActive");
			}
		}
		public string CurrentPointBenefitName
		{
			get { return _currentPointBenefitName; }
			private set
			{
				_currentPointBenefitName = value;
				OnPropertyChanged("CurrentPointBenefitName");
			}
		}
		public string CurrentPointBenefitEffectiveFrom
		{
			get { return _currentPointBenefitEffectiveFrom; }
			private set
			{
				_currentPointBenefitEffectiveFrom = value;
				OnPropertyChanged("CurrentPointBenefitEffectiveFrom");
			}
		}
		public string IsCurrentPointBenefitActive
		{
			get { return _isCurrentPointBenefitActive; }
			private set
			{
				_isCurrentPointBenefitActive = value;
				OnPropertyChanged("IsCurrentPointBenefitActive");
			}
		}

		public string NextDiscountBenefitName
		{
			get { return _nextDiscountBenefitName; }
			private set
			{
				_nextDiscountBenefitName = value;
				OnPropertyChanged("NextDiscountBenefitName");
			}
		}
		public string NextDiscountBenefitEffectiveFrom
		{
			get { return _nextDiscountBenefitEffectiveFrom; }
			private set
			{
				_nextDiscountBenefitEffectiveFrom = value;
				OnPropertyChanged("NextDiscountBenefitEffectiveFrom");
			}
		}
		public string NextPointBenefitName
		{
			get { return _nextPointBenefitName; }
			private set
			{
				_nextPointBenefitName = value;
				OnPropertyChanged("NextPointBenefitName");
			}
		}
		public string NextPointBenefitEffectiveFrom
		{
			get { return _nextPointBenefitEffectiveFrom; }
			private set
			{
				_nextPointBenefitEffectiveFrom = value;
				OnPropertyChanged("NextPointBenefitEffectiveFrom");
			}
		}
		#endregion
		#region Data Access Methods
		/// <summary>
		/// Marks the action as New so the next Save raises CustomerAdded. Only the next-benefit
		/// fields are refreshed here; the current-benefit fields keep their previous values.
		/// </summary>
		public void New()
		{
			_lastAction = new UserAction(UserActions.New, null);
			_customer.New();

			LPCardDiscountInfo discountBenefit = _customer.GetNextDiscountBenefit(_customer.Card.CardNo);
			LPCardPointInfo pointBenefit = _customer.GetNextPointBenefit(_customer.Card.CardNo);

			NextDiscountBenefitName = discountBenefit.BenefitName;
			NextDiscountBenefitEffectiveFrom = discountBenefit.EffectiveFrom;
			NextPointBenefitName = pointBenefit.BenefitName;
			NextPointBenefitEffectiveFrom = pointBenefit.EffectiveFrom;
			OnDataBindingChanged();
		}
		/// <summary>
		/// Does nothing if the user closes the lookup without choosing; otherwise it passes the
		/// CITY column of the single selected row to the customer.
		/// </summary>
		public void LookupCity()
		{            
			LookupManager lm = new LookupManager();
			lm.Show(VeldeBexLookups.CityLookup, LookupSelectionModes.SingleSelect);
			if (lm.GetSelection().Length == 0) return;
			System.Data.DataRow theRow = lm.GetSelection()[0]; //single selection
			_customer.AssignCity(DBValueToCLRConverter.ToString(theRow["CITY"], ""));

		}
		/// <summary>
		/// Assigns the chosen card number, then fills both the current benefits from the card and
		/// the next benefits queried by card number, and notifies bindings.
		/// </summary>
		public void LookupCard()
		{
			LookupManager lm = new LookupManager();
			lm.Show(ApplicationLookups.CardLookup, LookupSelectionModes.SingleSelect);
			if (lm.GetSelection().Length == 0) return;
			System.Data.DataRow theRow = lm.GetSelection()[0];
	
			_customer.AssignCard(DBValueToCLRConverter.ToString(theRow["CardNo"], ""));
			CurrentDiscountBenefitName = _customer.Card.DiscountBenefit.BenefitName;
			CurrentDiscountBenefitEffectiveFrom = _customer.Card.DiscountBenefit.EffectiveFrom;
			IsCurrentDiscountBenefitActive = _customer.Card.DiscountBenefit.IsDiscBenefitActive;
			CurrentPointBenefitName = _customer.Card.PointBenefit.BenefitName;
			CurrentPointBenefitEffectiveFrom = _customer.Card.PointBenefit.EffectiveFrom;
			IsCurrentPointBenefitActive = _customer.Card.PointBenefit.IsPntBenefitActive;

			LPCardDiscountInfo discountBenefit = _customer.GetNextDiscountBenefit(_customer.Card.CardNo);
			LPCardPointInfo pointBenefit = _customer.GetNextPointBenefit(_customer.Card.CardNo);

			NextDiscountBenefitName = discountBenefit.BenefitName;
			NextDiscountBenefitEffectiveFrom = discountBenefit.EffectiveFrom;
			NextPointBenefitName = pointBenefit.BenefitName;
			NextPointBenefitEffectiveFrom = pointBenefit.EffectiveFrom;

			OnDataBindingChanged();
		}
		/// <summary>
		/// Assigns a card by number without a lookup. It refreshes only the next-benefit fields,
		/// leaves the current ones untouched, and does not call OnDataBindingChanged.
		/// </summary>
		public void AssignCard(string cardNo)
		{
			_customer.AssignCard(cardNo);

			LPCardDiscountInfo discountBenefit = _customer.GetNextDiscountBenefit(_customer.Card.CardNo);
			LPCardPointInfo pointBenefit = _customer.GetNextPointBenefit(_customer.Card.CardNo);

			NextDiscountBenefitName = discountBenefit.BenefitName;
			NextDiscountBenefitEffectiveFrom = discountBenefit.EffectiveFrom;
			NextPointBenefitName = pointBenefit.BenefitName;
			NextPointBenefitEffectiveFrom = pointBenefit.EffectiveFrom;
		}
		public void RemoveCity()
		{
			_customer.RemoveCity();
		}
		/// <summary>
		/// Removes the card from the customer, resets the card object and blanks all ten benefit
		/// fields.
		/// </summary>
		public void RemoveCard()
		{
			_customer.RemoveCard();
			Card.Reset();
			ClearBenefits();
		}
		/// <summary>
		/// Setting each field raises its own PropertyChanged, so ten notifications fire per call.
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
		/// Shows a modal scanning dialog; a card read while it is open is handled by
		/// _p_RFIDEntered. With no configured port it returns without showing anything.
		/// </summary>
		public void AcceptRFIDInput()
		{
			RFIDScannerPresenter _p = null;
			try
			{
				// Returning here skips the dialog; the finally block then sees a null presenter
				// and does no cleanup.
				if (!String.IsNullOrEmpty(_RFIDPort))
				{
					_p = new RFIDScannerPresenter(_RFIDPort); 
					_p.RFIDEntered += new EventHandler<RFIDEnteredEventArgs>(_p_RFIDEntered);
				}
				else
					return;

				Form form = WindowsHelper.LoadControlInForm(_p.UI, "Scan Loyalty Card", true);
				form.MaximizeBox = false;
				form.MinimizeBox = false;
				form.FormBorderStyle = FormBorderStyle.FixedSingle;
				DialogResult didMerge = form.ShowDialog();

				// The control is taken off the form before the form is disposed, so the
				// presenter's UI is still available to the presenter when it is disposed in the
				// finally block.
				WindowsHelper.UnloadControlFromForm(form, _p.UI);
				form.Dispose();
			}
			catch (Exception ex)
			{
				WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Error);
				Logger.LogError(ex);
			}
			finally
			{
				// Cleanup runs whether the dialog closed normally or threw: scanning stops, the
				// handler is removed and the presenter is disposed. Removing a new delegate works
				// because delegates with the same target and method compare equal.
				if (_p != null)
				{
					_p.StopRFIDScanning();
					_p.RFIDEntered -= new EventHandler<RFIDEnteredEventArgs>(_p_RFIDEntered);
					_p.Dispose();
				}
			}
		}
		/// <summary>
		/// Marks the action as Link so a later Save raises CustomerUpdated. The read-only message
		/// is shown, but loading still goes on.
		/// </summary>
		public void Get(FilterCriteria criteria)
		{
			_lastAction = new UserAction(UserActions.Link, null);
			_customer.Get(criteria);
			if (_customer.IsReadOnly) WindowsHelper.ShowReadOnlyInstanceMessage(_customer.ReadOnlyReason);

			CardInfo cardInfo = NPOS.Types.Customer.CardInfo.Get(Card.CardNo);
			CurrentDiscountBenefitName = _customer.Card.DiscountBenefit.BenefitName;
			CurrentDiscountBenefitEffectiveFrom = _customer.Card.DiscountBenefit.EffectiveFrom;
			IsCurrentDiscountBenefitActive = _customer.Card.DiscountBenefit.IsDiscBenefitActive;
			CurrentPointBenefitName = _customer.Card.PointBenefit.BenefitName;
			CurrentPointBenefitEffectiveFrom = _customer.Card.PointBenefit.EffectiveFrom;
			IsCurrentPointBenefitActive = _customer.Card.PointBenefit.IsPntBenefitActive;
			LPCardDiscountInfo discountBenefit = _customer.GetNextDiscountBenefit(_customer.Card.CardNo);
			LPCardPointInfo pointBenefit = _customer.GetNextPointBenefit(_customer.Card.CardNo);

			NextDiscountBenefitName = discountBenefit.BenefitName;
			NextDiscountBenefitEffectiveFrom = discountBenefit.EffectiveFrom;
			NextPointBenefitName = pointBenefit.BenefitName;
			NextPointBenefitEffectiveFrom = pointBenefit.EffectiveFrom;
			OnDataBindingChanged();
		}
		/// <summary>
		/// Returns false without saving if the user does not accept the validation warnings;
		/// otherwise it saves, publishes, confirms and returns true.
		/// </summary>
		public bool Save()
		{
			//perform Validation
			Microsoft.Practices.EnterpriseLibrary.Validation.ValidationResults results = _customer.Validate(true, false);
			bool warningResult = WindowsHelper.AcknowledgeWarnings(results);
			if (!warningResult) return false;

			// The event is raised after Save so subscribers receive the stored CustomerId.
			_customer.Save(true);

			if (_lastAction != null)
			{
				if (_lastAction.Action == UserActions.New)
					OnCustomerAdded(this, new GlobalEventArgs(_customer.CustomerId));
				else
					OnCustomerUpdated(this, new GlobalEventArgs(_customer.CustomerId));
			}

			WindowsHelper.ShowSaveSuccessful();

			// Only an added record is rebuilt; an updated record stays loaded for further editing.
			if (_lastAction != null)
			{
				if (_lastAction.Action == UserActions.New)
				{
					//rebuild this Object from scratch
					UnbindFromDomainModels();  //UNBIND before createing a new instance of _customer
					_customer = Unity.Instance.Resolve<ICustomer>();
					_customer.New();
					BindToDomainModels();
					// _lastAction is not reset here and stays New, so the next Save on the fresh
					// instance also raises CustomerAdded.
					ClearBenefits();
					OnDataBindingChanged();
				}
			}
			return true;
		}
		#endregion
		#region DataBinding helper properties
		/// <summary>
		/// True only for records already loaded, not ones started with New.
		/// </summary>
		public bool ExtinctEnabled
		{
			get { return !_customer.IsNew; }
		}
		/// <summary>
		/// Either the edit right or the create right is enough, and in both cases a read-only
		/// instance turns saving off.
		/// </summary>
		public bool SaveEnabled
		{
			get
			{
				//only enable if the user has the CanEditObject/CanCreateObject Right
				if (AuthorizationRules.CanEditObject(typeof(CustomerModel)))
				{
					if (!_customer.IsReadOnly) return true;
					else return false;
				}
				else if (AuthorizationRules.CanCreateObject(typeof(CustomerModel)))
				{
					if (!_customer.IsReadOnly) return true;
					else return false;
				}
				else return false;
			}
		}
		public bool IsMale
		{
			get { return _customer.Gender.ToUpper() == "M"; }
			set { _customer.Gender = value ? "M" : "F"; }
		}
		/// <summary>
		/// Setting this to false stores "M", and IsMale set to false stores "F", so clearing one
		/// gender selects the other.
		/// </summary>
		public bool IsFemale
		{
			get { return _customer.Gender.ToUpper() == "F"; }
			set { _customer.Gender = value ? "F" : "M"; }
		}
		
		public bool CardStatusEnabled
		{
			// Always false, so the card status control can never be edited.
			get { return false; }
		}
		/// <summary>
		/// For each of the three mode flags, setting true stores its code (S, E or A); setting
		/// false leaves the current mode unchanged, so only the flag being set to true changes it.
		/// </summary>
		public bool CommunicationModeSMSChecked
		{
			get { return _customer.CommunicationMode.ToUpper() == "S"; }
			set { _customer.CommunicationMode = value ? "S" : _customer.CommunicationMode; }
		}
		public bool CommunicationModeEmailChecked
		{
			get { return _customer.CommunicationMode.ToUpper() == "E"; }
			set { _customer.CommunicationMode = value ? "E" : _customer.CommunicationMode; }
		}
		public bool CommunicationModeAnyChecked
		{
			get { return _customer.CommunicationMode.ToUpper() == "A"; }
			set { _customer.CommunicationMode = value ? "A" : _customer.CommunicationMode; }
		}
		public bool ReceiveMessagesYesChecked
		{
			get { return _customer.ReceiveMessages; }
			set { _customer.ReceiveMessages = value ? true : false; }
		}
		/// <summary>
		/// Inverse of ReceiveMessagesYesChecked; setting either one writes the opposite boolean to
		/// the other.
		/// </summary>
		public bool ReceiveMessagesNoChecked
		{
			get { return !_customer.ReceiveMessages; }
			set { _customer.ReceiveMessages = value ? false : true; }
		}
		/// <summary>
		/// False only when the card has a value and is Active; a null card, an empty card or any
		/// other status allows clearing.
		/// </summary>
		public bool CardClearEnabled
		{
			get
			{
				if (Card != null)
				{
					if (Card.HasValue)
					{
						if (Card.CardStatus == CardStatus.Active) return false;
						return true;
					}
					else
                    {
						return true;
                    }
				}
				else
				{
					return true;
				}
			}
		}
		public bool CommunicationModeEnabled
		{
			get
			{
				return _customer.ReceiveMessages;
			}
		}

		/// <summary>
		/// An existing customer who already has a card cannot scan. Anyone else needs both a
		/// non-blank policy value and a configured port; for example, a policy value of "  " trims
		/// to length 0 and disables scanning.
		/// </summary>
		public bool RFIDEnabled
		{
			get
			{
				//only new customers, or existing customers without a card, may scan a card
				if (!_customer.IsNew && _customer.IsCustomerHasCard()) return false;

				return _RFIDPolicy.Trim().Length > 0 && !String.IsNullOrEmpty(_RFIDPort);
			}
		}
		#endregion
		#region Domain Binding
		/// <summary>
		/// Skips everything when no customer is set. Otherwise it subscribes to the customer,
		/// builds a fresh salutation table and binding source, and registers the customer under a
		/// fixed name.
		/// </summary>
		protected override void BindToDomainModels()
		{
			if (_customer == null) return;

			_customer.PropertyChanged += new PropertyChangedEventHandler(_customer_PropertyChanged);

			BuildSalutationDatatable();
			_salutationBindingSource = new BindingSource();
			_salutationBindingSource.DataSource = salutationTable;
			_salutationBindingSource.CurrentChanged += new EventHandler(_salutation_CurrentChanged);
          
			// The externally controlled lifetime means the container does not dispose this
			// instance; UnbindFromDomainModels disposes it.
			Unity.Instance.RegisterInstance<ICustomer>("CurrentCustomerModelInstance", _customer, new ExternallyControlledLifetimeManager());
		}
		/// <summary>
		/// Handlers are removed before Dispose so the disposed instance no longer calls back into
		/// this object. After this runs, _customer is null until BindToDomainModels is called with
		/// a new instance.
		/// </summary>
		protected override void UnbindFromDomainModels()
		{
			if (_customer == null) return;

			_salutationBindingSource.CurrentChanged -= new EventHandler(_salutation_CurrentChanged);
			_customer.PropertyChanged -= new PropertyChangedEventHandler(_customer_PropertyChanged);

			//Finally
			_customer.Dispose(); //IMPORTANT
			_customer = null;
		}

		/// <summary>
		/// Relays the customer's property name unchanged, so bindings on the forwarding properties
		/// of the same name update.
		/// </summary>
		private void _customer_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged(e.PropertyName);
		}
		/// <summary>
		/// Replaces the field with a one-column table of five rows, the blank entry first. It also
		/// returns the table, while BindToDomainModels uses the field.
		/// </summary>
		public DataTable BuildSalutationDatatable()
		{
			salutationTable = new DataTable();
			salutationTable.Columns.Add("Salutation");

			System.Data.DataRow blankRow = salutationTable.NewRow();
			System.Data.DataRow mrRow = salutationTable.NewRow();
			System.Data.DataRow mrsRow = salutationTable.NewRow();
			System.Data.DataRow msRow = salutationTable.NewRow();
			System.Data.DataRow drRow = salutationTable.NewRow();

			blankRow["Salutation"] = "";
			mrRow["Salutation"] = "Mr.";
			mrsRow["Salutation"] = "Mrs.";
			msRow["Salutation"] = "Ms.";
			drRow["Salutation"] = "Dr.";

			salutationTable.Rows.Add(blankRow);
			salutationTable.Rows.Add(mrRow);
			salutationTable.Rows.Add(mrsRow);
			salutationTable.Rows.Add(msRow);
			salutationTable.Rows.Add(drRow);
			return salutationTable;
		}
		/// <summary>
		/// Copies the selected row's value into the customer when the binding source's current item
		/// changes. A null Current (no row) is ignored, and "Mr." is passed as the converter's
		/// default.
		/// </summary>
		private void _salutation_CurrentChanged(object sender, EventArgs e)
		{
			if (_salutationBindingSource.Current == null) return;
			DataRow rv = ((DataRowView)_salutationBindingSource.Current).Row;
			_customer.Salutation = DBValueToCLRConverter.ToString(rv["Salutation"], "Mr.");
		}
		/// <summary>
		/// Runs while the scan dialog is open. It assigns the scanned RFID as the card number and
		/// fills the current and next benefits like LookupCard, but it does not call
		/// OnDataBindingChanged.
		/// </summary>
		private void _p_RFIDEntered(object sender, RFIDEnteredEventArgs e)
		{
			_customer.AssignCard(e.RFID);
			CurrentDiscountBenefitName = _customer.Card.DiscountBenefit.BenefitName;
			CurrentDiscountBenefitEffectiveFrom = _customer.Card.DiscountBenefit.EffectiveFrom;
			IsCurrentDiscountBenefitActive = _customer.Card.DiscountBenefit.IsDiscBenefitActive;
			CurrentPointBenefitName = _customer.Card.PointBenefit.BenefitName;
			CurrentPointBenefitEffectiveFrom = _customer.Card.PointBenefit.EffectiveFrom;
			IsCurrentPointBenefitActive = _customer.Card.PointBenefit.IsPntBenefitActive;
			LPCardDiscountInfo discountBenefit = _customer.GetNextDiscountBenefit(_customer.Card.CardNo);
			LPCardPointInfo pointBenefit = _customer.GetNextPointBenefit(_customer.Card.CardNo);

			NextDiscountBenefitName = discountBenefit.BenefitName;
			NextDiscountBenefitEffectiveFrom = discountBenefit.EffectiveFrom;
			NextPointBenefitName = pointBenefit.BenefitName;
			NextPointBenefitEffectiveFrom = pointBenefit.EffectiveFrom;
		}
		#endregion
		
	}
}
