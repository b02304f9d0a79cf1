/*
 * Drives a customer search-and-download screen: it searches customers into a result table, tracks
 * the selected row, downloads a web customer, edits a local one in a modal region, and reads
 * loyalty cards from an RFID scanner. Search results go into _customerWebsearch, which a
 * BindingSource exposes to the grid. Its CurrentChanged handler copies the selected row's id, card
 * number and location into fields, and these fields gate Edit and Download. A download goes
 * through the ICustomer model. When that model raises CustomerDownLoaded, the row is marked "Web &
 * Local" and DownloadedCustomerAdded is published. The constructor registers the broker publishers
 * and the edit region, and OnDispose removes them again.
 */
using System;
using System.Windows.Forms;
using RFIDReader.UI;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.EventBroker;
using VeldeBex.Core;
using NPOS.Types.Customer;
using NPOS.Types.Customer.CustomerSearch;
using C1.Win.C1FlexGrid;
using NPOS.Types.Terminal;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System.Data;
using VeldeBex.Security.Business;
using RFIDReader.UI.Presenter;
using Common.DataSync.Business;

namespace IXLEDEX.Customer.UI.Presentation
{
    /// <summary>
    /// Keeps search inputs and the selection state for the view; the wrapped ICustomer model is
    /// swapped for a fresh one after a new customer is saved.
    /// </summary>
    public class CustomerSearchDownloadPresentation : PresentationModelBase
    {
        #region Private Fiels
        /// <summary>
        /// Model used to search, download and save. Save replaces it, and UnbindFromDomainModels
        /// disposes it and sets it to null.
        /// </summary>
        private ICustomer _customer;
        private string _cardNo;
        private string _fullName;
        private string _mobile;
        private string _membershipNo;
        /// <summary>
        /// Exposes _customerWebsearch to the grid; its CurrentChanged event fills the selection
        /// fields.
        /// </summary>
        private BindingSource _searchedCustomersFromWeb;
        /// <summary>
        /// Result rows from the latest search; SearchCustomer clears and refills it, and the
        /// download handler updates rows in place.
        /// </summary>
        private CustomerWebDataTable _customerWebsearch;
        /// <summary>
        /// Save checks only for a New action here; that case triggers the swap to a fresh model.
        /// </summary>
        private UserAction _lastAction = null;
        private string _selectedCustomerId;
        /// <summary>
        /// Host form for the CustomerDownloadEdit region, centred on screen, where CustomerUI is
        /// shown.
        /// </summary>
        private Form _customerGeneration = null;
        private string _selectedLpCardNo;
        /// <summary>
        /// Location text of the selected row; EditEnabled looks in it for "Local" and
        /// DownloadEnabled for "Web".
        /// </summary>
        private string _selectedLocation = null;
        private TerminalInfo _terminal = null;
        /// <summary>
        /// RFID policy setting; RFIDEnabled requires it to be non-blank after trimming.
        /// </summary>
        private string _RFIDPolicy = string.Empty;
        /// <summary>
        /// Read once in the constructor, after binding, from IsMembershipNumberMandatory.
        /// </summary>
        private bool _IsMembershipNumberEnabled = false;
        #endregion Private Fiels

        #region Events
        /// <summary>
        /// Each event is registered with the application broker under its own name, so subscribers
        /// elsewhere can receive it.
        /// </summary>
        public event EventHandler<GlobalEventArgs> CustomerDownLoaded;
        public event EventHandler<GlobalEventArgs> DownloadedCustomerAdded;
        public event EventHandler<GlobalEventArgs> DownloadedCustomerUpdated;
        #endregion Events

        #region Constructor
        /// <summary>
        /// Order matters here: the result table and BindingSource must exist before
        /// BindToDomainModels sets columns and the DataSource, and _terminal must be loaded before
        /// RFIDEnabled or AcceptRFIDInput read RFIDPort.
        /// </summary>
        public CustomerSearchDownloadPresentation(ICustomer customer)
        {
            this._customer = customer;
            this.DisplayName = "Customer Search and Download";
            // The converter's second argument, an empty string, is the fallback. This keeps
            // _RFIDPolicy non-null, so RFIDEnabled can call Trim on it.
            this._RFIDPolicy = DBValueToCLRConverter.ToString(PolicySettingReader.Read("CRMRFIDService"), "");
            this._customerWebsearch = new CustomerWebDataTable();
            this._searchedCustomersFromWeb = new BindingSource();
            // Subscribed before BindToDomainModels assigns the DataSource, so any current-row
            // change raised by that binding is captured.
            this._searchedCustomersFromWeb.CurrentChanged += new EventHandler(_searchedCustomersFromWeb_CurrentChanged);
            // OnDispose unregisters these same three publishers with matching arguments.
            ApplicationEventBroker.Instance.RegisterPublisher("CustomerDownLoaded", this, "CustomerDownLoaded");
            ApplicationEventBroker.Instance.RegisterPublisher("DownloadedCustomerAdded", this, "DownloadedCustomerAdded");
            ApplicationEventBroker.Instance.RegisterPublisher("DownloadedCustomerUpdated", this, "DownloadedCustomerUpdated");
            this._customerGeneration = new Form();
            this._customerGeneration.StartPosition = FormStartPosition.CenterScreen;
            // The region is registered only if it does not exist yet. If another instance already
            // registered it, that region and its form are used, and this instance's form stays
            // empty.
            if (!RegionManager.Instance.ContainsRegion("CustomerDownloadEdit"))
            {
                RegionManager.Instance.RegisterRegion("CustomerDownloadEdit", this._customerGeneration);
                // Views added to this region are shown as a modal window.
                RegionManager.Instance.GetRegion("CustomerDownloadEdit").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            }
            // The terminal record is looked up by machine name; its RFIDPort feeds RFIDEnabled and
            // the scanner presenter.
            this._terminal = TerminalInfo.Get(Environment.MachineName);
            this.BindToDomainModels();
            this._IsMembershipNumberEnabled = this._customer.IsMembershipNumberMandatory();
        }
        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// Tears down in reverse order: detach the selection handler, unregister the publishers,
        /// remove the CustomerUI view and the region, then unbind, which disposes the model.
        /// </summary>
        protected override void OnDispose()
        {
            // Removing a freshly created delegate works because delegate equality compares the
            // target and the method, not the instance.
            this._searchedCustomersFromWeb.CurrentChanged -= new EventHandler(_searchedCustomersFromWeb_CurrentChanged);
            this._searchedCustomersFromWeb = null;
            ApplicationEventBroker.Instance.UnregisterPublisher("CustomerDownLoaded", this, "CustomerDownLoaded");
            ApplicationEventBroker.Instance.UnregisterPublisher("DownloadedCustomerAdded", this, "DownloadedCustomerAdded");
            ApplicationEventBroker.Instance.UnregisterPublisher("DownloadedCustomerUpdated", this, "DownloadedCustomerUpdated");
            // The view is removed only if present, so disposing before Edit was ever used does not
            // touch a missing view.
            if (RegionManager.Instance.GetRegion("CustomerDownloadEdit").ContainsView("CustomerUI"))
                RegionManager.Instance.GetRegion("CustomerDownloadEdit").RemoveView("CustomerUI");
            RegionManager.Instance.UnregisterRegion("CustomerDownloadEdit");
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Set back the default values in the controlls as well as the domain layer
        /// </summary>
        public void New()
        {
            // Recording New makes the next successful Save replace the model with a fresh
            // instance.
            this._lastAction = new UserAction(UserActions.New, null);
            //set the default values for the business object
            this._customer.New();
            this.OnDataBindingChanged();
        }

        public void Get(FilterCriteria criteria)
        {
            // Recording Get means a later Save keeps the current model instead of swapping it.
            this._lastAction = new UserAction(UserActions.Get, null);
            this.OnDataBindingChanged();
        }

        /// <summary>
        /// Save the current state, in the instance of the business object <see cref="ICustomer" />
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            //First validate the control level, then try to call the model validations
            ValidationResults validatationResults = this._customer.Validate(true, false);
            // If the user does not acknowledge the validation warnings, returns false without
            // saving.
            if (!WindowsHelper.AcknowledgeWarnings(validatationResults)) return false;
            //Save the state in the business object
            this._customer.Save(true);
            WindowsHelper.ShowSaveSuccessful();
            // After a customer created through New is saved, the old model is unbound and
            // disposed. A new one is resolved, reset and bound, and binding registers it again
            // under CurrentCustomerModelInstance.
            if (this._lastAction != null)
            {
                if (this._lastAction.Action == UserActions.New)
                {
                    //unsubcribe from the subscription to the business object
                    this.UnbindFromDomainModels();
                    //get a new model in presentation layer
                    this._customer = VeldeBex.Unity.Instance.Resolve<ICustomer>();
                    //set the desired default values in the model and subscribe to the model
                    this._customer.New();
                    this.BindToDomainModels();
                    this.OnDataBindingChanged();
                }
            }
            return true;
        }

        public void Delete()
        {
            // Only refreshes the view bindings.
            this.OnDataBindingChanged();
        }

        /// <summary>
        /// Clears first so old rows do not survive the merge. EMR and ERP loyalty search by name,
        /// mobile and membership number; any other mode searches by name, mobile and card number.
        /// </summary>
        public void SearchCustomer()
        {
            this._customerWebsearch.Clear();
            if (this._customer.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
                this._customerWebsearch.Merge(this._customer.SearchEMREnabledCustomers(this.Name, this.Mobile, this.MembershipNo));
            else if (this._customer.ThirdPartyLoyalty == ThirdPartyLoyalty.ERP)
                this._customerWebsearch.Merge(this._customer.SearchEREnabledCustomers(this.Name, this.Mobile, this.MembershipNo));
            else
                this._customerWebsearch.Merge(this._customer.SearchCustomers(this.Name, this.Mobile, this.CardNo));
            // Table properties are set again after each merge: read-only, filter style 'D', and
            // CustomerId as primary key.
            Utilities.AddTableProperty(this._customerWebsearch, ExtendedTableProperties.ReadOnly, true);
            Utilities.AddTableProperty(this._customerWebsearch, ExtendedTableProperties.FilterStyle, 'D');
            Utilities.SetPrimaryKey(this._customerWebsearch, "CustomerId");
        }

        public void Download()
        {
            // With no selection, nothing happens: no connection check and no message.
            if (string.IsNullOrEmpty(this._selectedCustomerId)) return;
            string message = string.Empty;
            // Check if the db connection can be established
            if (!SessionManager.ValidateWebDBConnection(out message))
            {
                WindowsHelper.ShowMessage(message, MessageBoxIcon.Error);
                return;
            }
            // Uses the id and card number captured from the current row. If the model raises
            // CustomerDownLoaded, _customer_CustomerDownLoaded updates that row's Location.
            this._customer.DownLoad(this._selectedCustomerId, this.SelectedLpCardNo);
            // Keep _customerWebsearch BindingSource updated with the local grid
            this._searchedCustomersFromWeb.DataSource = this._customerWebsearch;
            this.OnDataBindingChanged();
            WindowsHelper.ShowMessage("Download completed successfully", MessageBoxIcon.Information);
        }

        /// <summary>
        /// Throws BLLException when no row is selected. The filter doubles single quotes, so an id
        /// of AB'1 becomes CUSTOMERID = 'AB''1'.
        /// </summary>
        public void Edit()
        {
            if (string.IsNullOrEmpty(this._selectedCustomerId))
                throw new BLLException("No customer is defined");
            //First set the filter criteria for the business object
            FilterCriteria fc = new FilterCriteria("CUSTOMERID = '" + this._selectedCustomerId.Replace("'", "''") + "'");
            //Create a user action object, this is inside the domain name space
            UserAction action = new UserAction(UserActions.Get, fc);
            // Resolves CustomerUI from the container with its "action" constructor parameter
            // overridden, so the view loads this customer.
            var objCustomerUI = VeldeBex.Unity.Instance.Resolve<CustomerUI>(new ParameterOverride("action", action));
            // The view is added and shown only if the region does not already hold a CustomerUI;
            // otherwise the newly resolved view is not shown.
            if (!RegionManager.Instance.GetRegion("CustomerDownloadEdit").ContainsView("CustomerUI"))
            {
                RegionManager.Instance.GetRegion("CustomerDownloadEdit").AddView(objCustomerUI, "CustomerUI");
                RegionManager.Instance.GetRegion("CustomerDownloadEdit").ShowView("CustomerUI");
            }
        }

        /// <summary>
        /// Clears the result rows plus name, mobile and card number; MembershipNo keeps its value.
        /// </summary>
        public void ClearSearch()
        {
            this._customerWebsearch.Clear();
            this._fullName = null;
            this._mobile = null;
            this._cardNo = null;
            // Name and Mobile have no notifying setters, so their change notifications are raised
            // here explicitly.
            this.OnPropertyChanged("Name");
            this.OnPropertyChanged("Mobile");
            this.OnPropertyChanged("CardNo");
        }

        /// <summary>
        /// Opens a scanner presenter on the terminal's RFID port inside a modal dialog; each scan
        /// sets CardNo through _p_RFIDEntered. Errors are shown and logged. The finally block
        /// always stops scanning, detaches the handler and disposes the presenter once it exists.
        /// </summary>
        public void AcceptRFIDInput()
        {
            RFIDScannerPresenter p = null;
            try
            {
                p = new RFIDScannerPresenter(this._terminal.RFIDPort);
                p.RFIDEntered += new EventHandler<RFIDEnteredEventArgs>(this._p_RFIDEntered);
                var f = WindowsHelper.LoadControlInForm(p.UI, "Scan Loyalty Card", true);
                f.MaximizeBox = false;
                f.MinimizeBox = false;
                f.FormBorderStyle = FormBorderStyle.FixedSingle;
                // Blocks until the dialog closes; scans that arrive meanwhile update CardNo live.
                var result = f.ShowDialog();
                WindowsHelper.UnloadControlFromForm(f, p.UI);
                f.Dispose();
            }
            catch (Exception ex)
            {
                WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Error);
                Logger.LogError(ex);
            }
            finally
            {
                if (p != null)
                {
                    p.StopRFIDScanning();
                    p.RFIDEntered -= new EventHandler<RFIDEnteredEventArgs>(this._p_RFIDEntered);
                    p.Dispose();
                }
            }
        }

        #endregion Public Methods

        #region Properties
        /// <summary>
        /// The setter raises CardNo change notification, so values set from RFID scans reach the
        /// view.
        /// </summary>
        public string CardNo
        {
            get { return this._cardNo; }
            set
            {
                this._cardNo = value;
                this.OnPropertyChanged("CardNo");
            }
        }
        public string MembershipNo
        {
            get { return this._membershipNo; }
            set
            {
                this._membershipNo = value;
                this.OnPropertyChanged("MembershipNo");
            }
        }
        /// <summary>
        /// Unlike CardNo, this setter raises no change notification; ClearSearch raises it itself.
        /// </summary>
        public string Name
        {
            get { return this._fullName; }
            set { this._fullName = value; }
        }
        public string Mobile
        {
            get { return this._mobile; }
            set { this._mobile = value; }
        }
        public BindingSource SearchEdCustomerList
        {
            get { return this._searchedCustomersFromWeb; }
        }
        public CustomerWebDataTable CustomerWeb
        {
            get { return this._customerWebsearch; }
            set { this._customerWebsearch = value; }
        }
        /// <summary>
        /// Dirty state is read from the model; the setter only updates the base flag.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return this._customer.IsDirty;
            }
            protected set
            {
                base.IsDirty = value;
            }
        }
        
        public string SelectedCustomerId
        {
            get { return this._selectedCustomerId; }
        }
        
        public string SelectedLpCardNo
        {
            get { return this._selectedLpCardNo; }
        }
        
        public string SelectedLocation
        {
            get { return this._selectedLocation; }
        }

        /// <summary>
        /// True only when an id and a location are both set and the location contains "Local". A
        /// "Web &amp; Local" row enables both Edit and Download.
        /// </summary>
        public bool EditEnabled
        {
            get 
            {
                if (this.SelectedCustomerId != null && this.SelectedLocation != null)
                {
                    if (this.SelectedLocation.Contains("Local"))
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// True when the location contains "Web". For example, "Web" enables Download but not Edit.
        /// </summary>
        public bool DownloadEnabled
        {
            get
            {
                if (this.SelectedCustomerId != null && this.SelectedLocation != null)
                {
                    if (this.SelectedLocation.Contains("Web"))
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
        }

        public bool RFIDEnabled
        {
            // A policy of "   " trims to length 0, so RFID stays disabled even when the terminal
            // has a port.
            get { return this._RFIDPolicy.Trim().Length > 0 && !string.IsNullOrEmpty(this._terminal.RFIDPort); }
        }

        public bool IsGARDERELLoyaltyVisible
        {
            get
            {
                // True for every loyalty mode except ERP; IsThirdPrtyLoyaltyVisible is its exact
                // opposite.
                if (this._customer.ThirdPartyLoyalty != ThirdPartyLoyalty.ERP)
                    return true;
                else
                    return false;
            }
        }

        public bool IsThirdPrtyLoyaltyVisible
        {
            get
            {
                if (this._customer.ThirdPartyLoyalty == ThirdPartyLoyalty.ERP)
                    return true;
                else
                    return false;
            }
        }

        public bool IsCustomerMembershipNumberEnabled
        {
            get
            {
                // False only when loyalty is ERP and membership numbers are not mandatory; every
                // other combination gives true.
                if (this._customer.ThirdPartyLoyalty == ThirdPartyLoyalty.ERP && !this._IsMembershipNumberEnabled)
                    return false;
                else
                    return true;
            }
        }
        #endregion Properties

        #region Bind and Unbind to Domain Models

        /// <summary>
        /// Does nothing without a model. Otherwise it subscribes to the model, configures the
        /// columns, binds the grid and registers the model in the Unity container under a name.
        /// With the externally controlled lifetime, the container does not dispose the model.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (this._customer == null) return;
            this._customer.CustomerDownLoaded += new LoyaltyCustomerDownloadedEventHandler(this._customer_CustomerDownLoaded);
            this._customer.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this._customer_PropertyChanged);
            this.SetColumns();
            this._searchedCustomersFromWeb.DataSource = this._customerWebsearch;
            this.OnDataBindingChanged();

            VeldeBex.Unity.Instance.RegisterInstance<ICustomer>("CurrentCustomerModelInstance", this._customer, new ExternallyControlledLifetimeManager());
        }

        /// <summary>
        /// Disposes the model and sets it to null; any later use of _customer needs a newly bound
        /// model, as Save provides.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (this._customer == null) return;
            this._customer.CustomerDownLoaded -= new LoyaltyCustomerDownloadedEventHandler(this._customer_CustomerDownLoaded);
            this._customer.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this._customer_PropertyChanged);
            this._customer.Dispose();
            this._customer = null;
        }

        /// <summary>
        /// Forwards model property names unchanged, so view bindings to matching names on this
        /// class refresh.
        /// </summary>
        void _customer_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Only a non-null current row is handled. When the list becomes empty, the previous
        /// selection values stay in place.
        /// </summary>
        void _searchedCustomersFromWeb_CurrentChanged(object sender, EventArgs e)
        {
            if (this._searchedCustomersFromWeb.Current != null)
            {
                // Casting to DataRowView holds because the DataSource is a DataTable.
                DataRow dr = ((DataRowView)(this._searchedCustomersFromWeb.Current)).Row;
                this._selectedCustomerId = DBValueToCLRConverter.ToString(dr["CustomerId"], "");
                this._selectedLpCardNo = DBValueToCLRConverter.ToString(dr["LPCardNo"], "");
                this._selectedLocation = DBValueToCLRConverter.ToString(dr["Location"], "");
                this.OnPropertyChanged("SelectedCustomerId");
                this.OnPropertyChanged("SelectedLpCardNo");
                this.OnPropertyChanged("SelectedLocation");
                this.OnPropertyChanged("EditEnabled");
                this.OnPropertyChanged("DownloadEnabled");
            }
        }
        #endregion Bind and Unbind to Domain Models

        #region private Method
        /// <summary>
        /// Hides CustomerId and sets captions and percentage widths. It also fixes the first five
        /// column positions: name 0, mobile 1, card number 2, valid-upto 3 and location 4; the
        /// other columns follow.
        /// </summary>
        private void SetColumns()
        {
            Utilities.AddTableProperty(this._customerWebsearch, VeldeBex.ExtendedTableProperties.ReadOnly, true);
            Utilities.AddTableProperty(this._customerWebsearch, VeldeBex.ExtendedTableProperties.ListMode, true);
            Utilities.AddColumnProperty(this._customerWebsearch.CustomerIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._customerWebsearch.CustomerNameColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(this._customerWebsearch.MobileColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(this._customerWebsearch.LPCardNoColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(this._customerWebsearch.MemberSInceColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(this._customerWebsearch.LPCardValidUptoColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(this._customerWebsearch.LocationColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(this._customerWebsearch.LoyaltyMembershipNoColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(this._customerWebsearch.CustomerNameColumn, VeldeBex.ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(this._customerWebsearch.MobileColumn, VeldeBex.ExtendedColumnProperties.Caption, "Mobile");
            Utilities.AddColumnProperty(this._customerWebsearch.LPCardNoColumn, VeldeBex.ExtendedColumnProperties.Caption, "Card No.");
            Utilities.AddColumnProperty(this._customerWebsearch.MemberSInceColumn, VeldeBex.ExtendedColumnProperties.Caption, "Issued On");
            Utilities.AddColumnProperty(this._customerWebsearch.LPCardValidUptoColumn, VeldeBex.ExtendedColumnProperties.Caption, "Valid Upto");
            Utilities.AddColumnProperty(this._customerWebsearch.LocationColumn, VeldeBex.ExtendedColumnProperties.Caption, "Location");
            Utilities.AddColumnProperty(this._customerWebsearch.LoyaltyMembershipNoColumn, VeldeBex.ExtendedColumnProperties.Caption, "Loyalty Membership No.");
            Utilities.AddColumnProperty(this._customerWebsearch.CustomerNameColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 27);
            Utilities.AddColumnProperty(this._customerWebsearch.MobileColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(this._customerWebsearch.LPCardNoColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 24);
            Utilities.AddColumnProperty(this._customerWebsearch.LPCardValidUptoColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 17);
            Utilities.AddColumnProperty(this._customerWebsearch.LocationColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 16);
            Utilities.AddColumnProperty(this._customerWebsearch.LoyaltyMembershipNoColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 25);
            this._customerWebsearch.CustomerNameColumn.SetOrdinal(0);
            this._customerWebsearch.MobileColumn.SetOrdinal(1);
            this._customerWebsearch.LPCardNoColumn.SetOrdinal(2);
            this._customerWebsearch.LPCardValidUptoColumn.SetOrdinal(3);
            this._customerWebsearch.LocationColumn.SetOrdinal(4);
        }

        /// <summary>
        /// Ignores events without an id. The id lookup doubles single quotes in the same way Edit
        /// does.
        /// </summary>
        private void _customer_CustomerDownLoaded(object sender, LoyaltyCustomerDownloadedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.CustomerId)) return;
            DataRow[] rows = this._customerWebsearch.Select("CustomerId ='" + e.CustomerId.Replace("'", "''") + "'");
            if (rows.Length != 0)
            {
                // Marks the row as present in both places, so EditEnabled and DownloadEnabled both
                // read true for it.
                rows[0]["Location"] = "Web & Local";
                this._selectedLocation = rows[0]["Location"].ToString();
            }
            // Raised even when no result row matched the id.
            OnDownloadedCustomerAdded(this, new GlobalEventArgs(e.CustomerId));
        }

        private void _p_RFIDEntered(object sender, RFIDEnteredEventArgs e)
        {
            // Goes through the CardNo setter so the view receives the change notification.
            this.CardNo = e.RFID;
        }
        #endregion private Method

        #region Event Raising Method
        /// <summary>
        /// The null check avoids a NullReferenceException when no handler is attached.
        /// </summary>
        private void OnCustomerDownLoaded(object sender, GlobalEventArgs e)
        {
            if (CustomerDownLoaded != null)
                CustomerDownLoaded(sender, e);
        }
    
        /// <summary>
        /// The download handler raises this event, passing the downloaded customer's id.
        /// </summary>
        private void OnDownloadedCustomerAdded(object sender, GlobalEventArgs e)
        {
            if (DownloadedCustomerAdded != null)
                DownloadedCustomerAdded(sender, e);
        }
    
        private void OnDownloaedCustomerUpdated(object sender, GlobalEventArgs e)
        {
            if (DownloadedCustomerUpdated != null)
                DownloadedCustomerUpdated(sender, e);
        }
        #endregion Event Raising Method
    }
}
