namespace IXLEDEX.MyStore.UI.Presentation
{
    using System;
    using System.Data;
    using System.Windows.Forms;

    using Microsoft.Practices.Unity;

    using VeldeBex;
    using VeldeBex.Core;
    using VeldeBex.Security;
    using VeldeBex.Windows.Forms;
    using VeldeBex.Windows.Forms.Composite;

    using IXLEDEX.MyStore.Business;
    using NPOS.Types.MyStore;
    using IXLEDEX.MyStore;

    /// <summary>
    /// Represents the MyStorePresentation
    /// </summary>
    public class MyStorePresentation : PresentationModelBase
    {
        /// <summary>
        /// The store model is owned by this presentation. It is disposed and set to null in
        /// UnbindFromDomainModels, so members that read it must not be used after disposal.
        /// </summary>
        private IMyStore _myStore;
        private BindingSource _replenishmensource;
        private Form replenishmentSource;
        private DataSet _replenishmentSourceList;


        #region Constructors

        /// <summary>
        /// Initializes an instance of <see cref="MyStorePresentation"/>
        /// </summary>
        /// <param name="myStore">Instance of <see cref="MyStore"/></param>
        public MyStorePresentation(IMyStore myStore)
        {
            _myStore = myStore;
            // Created before BindToDomainModels because that method assigns the replenishment
            // table as this binding source's DataSource.
            _replenishmensource = new BindingSource();

            DisplayName = "My Store";
            // Sets captions and the data source and subscribes to store changes. If the store is
            // null it returns early, so the grid has no data source.
            BindToDomainModels();

            // A separate host form for the replenishment source detail view. It is centred on
            // screen and registered as a region below.
            replenishmentSource=new Form();
            replenishmentSource.StartPosition = FormStartPosition.CenterScreen;

            RegionManager.Instance.RegisterRegion("ReplenishmentSource", replenishmentSource);
            // Window-modal behavior makes the detail view block the store screen until it is
            // closed.
            RegionManager.Instance.GetRegion("ReplenishmentSource").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            
           
            
        }

        /// <summary>
        /// Order matters. Unbinding disposes the store model. The detail view is then removed, if
        /// present, before its region is unregistered, so no view is left attached to an
        /// unregistered region.
        /// </summary>
        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            if (RegionManager.Instance.GetRegion("ReplenishmentSource").ContainsView("ReplenishmentSourceView"))
                RegionManager.Instance.GetRegion("ReplenishmentSource").RemoveView("ReplenishmentSourceView");
            RegionManager.Instance.UnregisterRegion("ReplenishmentSource");
            base.OnDispose();
        }

        #endregion

        #region Accessor Properties

        /// <summary>
        /// Gets the store id
        /// </summary>
        public string StoreId
        {
            get { return _myStore.StoreId; }
        }

        /// <summary>
        /// Gets or sets the store name
        /// </summary>
        public string StoreName
        {
            get { return _myStore.StoreName; }
            set { _myStore.StoreName = value; }
        }

        /// <summary>
        /// Gets or sets the store short name
        /// </summary>
        public string ShortName
        {
            get { return _myStore.ShortName; }
            set { _myStore.ShortName = value; }
        }

        /// <summary>
        /// Gets the store ISD code
        /// </summary>
        public string ISDCode
        {
            get { return _myStore.ISDCode; }
        }

        /// <summary>
        /// Gets or sets the store CUID
        /// </summary>
        public string CUID
        {
            get { return _myStore.CUID; }
            set { _myStore.CUID = value; }
        }

        /// <summary>
        /// Gets or sets the parent CUID
        /// </summary>
        public string ParentCUID
        {
            get { return _myStore.ParentCUID; }
            set { _myStore.ParentCUID = value; }
        }

        /// <summary>
        /// Gets or sets the parent name
        /// </summary>
        public string ParentName
        {
            get { return _myStore.ParentName; }
            set { _myStore.ParentName = value; }
        }

        /// <summary>
        /// Gets or sets the store mode of operation
        /// </summary>
        public string ModeOfOperation
        {
            get { return _myStore.ModeOfOperation; }
            set { _myStore.ModeOfOperation = value; }
        }

        /// <summary>
        /// Gets or sets the store address
        /// </summary>
        public string Address
        {
            get { return _myStore.Address; }
            set { _myStore.Address = value; }
        }

        /// <summary>
        /// Gets or sets the store city
        /// </summary>
        public string City
        {
            get { return _myStore.City; }
            set { _myStore.City = value; }
        }

        /// <summary>
        /// Gets or sets the store district
        /// </summary>
        public string District
        {
            get { return _myStore.District; }
            set { _myStore.District = value; }
        }

        /// <summary>
        /// Gets or sets the store state
        /// </summary>
        public string State
        {
            get { return _myStore.State; }
            set { _myStore.State = value; }
        }

        /// <summary>
        /// Gets or sets the store country
        /// </summary>
        public string Country
        {
            get { return _myStore.Country; }
            set { _myStore.Country = value; }
        }

        /// <summary>
        /// Gets or sets the store std
        /// </summary>
        public string STD
        {
            get { return _myStore.STD; }
            set { _myStore.STD = value; }
        }

        /// <summary>
        /// Gets or sets the store pin
        /// </summary>
        public string PIN
        {
            get { return _myStore.PIN; }
            set { _myStore.PIN = value; }
        }            
        
        /// <summary>
        /// Gets or sets the store phone1
        /// </summary>
        public string Phone1
        {
            get { return _myStore.Phone1; }
            set { _myStore.Phone1 = value; }
        }

        /// <summary>
        /// Gets or sets the store phone2
        /// </summary>
        public string Phone2
        {
            get { return _myStore.Phone2; }
            set { _myStore.Phone2 = value; }
        }

        /// <summary>
        /// Gets or sets the store phone3
        /// </summary>
        public string Phone3
        {
            get { return _myStore.Phone3; }
            set { _myStore.Phone3 = value; }
        }

        /// <summary>
        /// Gets or sets the store residence phone
        /// </summary>
        public string ResPhone
        {
            get { return _myStore.ResPhone; }
            set { _myStore.ResPhone = value; }
        }

        /// <summary>
        /// Gets or sets the store mobile
        /// </summary>
        public string Mobile
        {
            get { return _myStore.Mobile; }
            set { _myStore.Mobile = value; }
        }

        /// <summary>
        /// Gets or sets the store fax
        /// </summary>
        public string Fax
        {
            get { return _myStore.Fax; }
            set { _myStore.Fax = value; }
        }

        /// <summary>
        /// Gets or sets the store email1
        /// </summary>
        public string Email1
        {
            get { return _myStore.Email1; }
            set { _myStore.Email1 = value; }
        }

        /// <summary>
        /// Gets or sets the store email2
        /// </summary>
        public string Email2
        {
            get { return _myStore.Email2; }
            set { _myStore.Email2 = value; }
        }
        /// <summary>
        /// Gets or sets the store web site
        /// </summary>
        public string Website
        {
            get { return _myStore.Website; }
            set { _myStore.Website = value; }
        }

        /// <summary>
        /// Gets or sets the store contact person
        /// </summary>
        public string ContactPerson
        {
            get { return _myStore.ContactPerson; }
            set { _myStore.ContactPerson = value; }
        }

        /// <summary>
        /// Gets or sets the store LSt no
        /// </summary>
        public string LSTNO
        {
            get { return _myStore.LSTNO; }
            set { _myStore.LSTNO = value; }
        }

        /// <summary>
        /// Gets or sets the store LST date
        /// </summary>
        public DateTime? LSTDate
        {
            get { return _myStore.LSTDate; }
            set { _myStore.LSTDate = value; }
        }

        /// <summary>
        /// Gets or sets the store CST no
        /// </summary>
        public string CSTNO
        {
            get { return _myStore.CSTNO; }
            set { _myStore.CSTNO = value; }
        }

        /// <summary>
        /// Gets or sets the store CST date
        /// </summary>
        public DateTime? CSTDate
        {
            get { return _myStore.CSTDate; }
            set { _myStore.CSTDate = value; }
        }

        /// <summary>
        /// Gets or sets the store target sales
        /// </summary>
        public decimal TargetSales
        {
            get { return _myStore.TargetSales; }
            set { _myStore.TargetSales=value; }
        }

        /// <summary>
        /// Gets or sets the store square size
        /// </summary>
        public long SQSize
        {
            get { return _myStore.SQSize; }
            set { _myStore.SQSize = value; }
        }

        /// <summary>
        /// Gets or sets the store start date
        /// </summary>
        public DateTime StartDate
        {
            get { return _myStore.StartDate; }
            set { _myStore.StartDate = value; }
        }

        /// <summary>
        /// Gets or sets the store tax group
        /// </summary>
        public string TaxGroup
        {
            get { return _myStore.TaxGroup; }
            set { _myStore.TaxGroup = value; }
        }

        /// <summary>
        /// Gets or sets the store price type
        /// </summary>
        public string PriceType
        {
            get { return _myStore.PriceType; }
            set { _myStore.PriceType = value; }
        }

        /// <summary>
        /// Gets or sets the store price factor
        /// </summary>
        public decimal? PriceFactor
        {
            get { return _myStore.PriceFactor; }
            set { _myStore.PriceFactor = value; }
        }

        /// <summary>
        /// Gets or sets the extinct status
        /// </summary>
        public bool IsExtinct
        {
            get {return _myStore.IsExtinct;}
            set {_myStore.IsExtinct=value;}
        }

        /// <summary>
        /// Gets global pos return
        /// </summary>
        public bool IsGlobalPOSReturnAllowed
        {
            get
            {
                // The store keeps this flag as a number. Any nonzero value counts as true, e.g. 0
                // gives false and both 1 and 2 give true.
                return _myStore.IsGlobalPOSReturnAllowed == 0 ? false : true;
            }
        }

        /// <summary>
        /// Gets the sales person manage status
        /// </summary>
        public bool IsSalesPersonManaged
        {
            get
            {
                // Nonzero means true, as in IsGlobalPOSReturnAllowed.
                return _myStore.IsSalesPersonManaged == 0 ? false : true;
            }
        }

        /// <summary>
        /// Gets the Centrally management status
        /// </summary>
        public bool IsCentrallyManaged
        {           
            get
            {
                // Nonzero means true, as in IsGlobalPOSReturnAllowed.
                return _myStore.IsCentrallyManaged == 0 ? false : true;
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating whether the users has made 
        /// any changes that have not been saved.
        /// </summary>
        public override bool IsDirty
        {
            // Dirty state always comes from the store model. The setter writes only to the base,
            // so the value set here is never what this getter returns.
            get{return _myStore.IsDirty;}
            protected set{base.IsDirty=value;}
        }

        /// <summary>
        /// To get the current binding source
        /// </summary>
        public BindingSource Replenishmensource
        {
            // Bound to the replenishment source table. Its Current row decides which source
            // ShowReplenishmentSource opens.
            get { return _replenishmensource; }
        }
        
        #endregion

        /// <summary>
        /// Fetches information of the current store
        /// </summary>
        public void Get()
        {
            // Reloads the store and its replenishment sources.
            _myStore.Get();
            // Raised after the fetch so bound controls re-read every property from the refreshed
            // model.
            base.OnDataBindingChanged();
        }

        /// <summary>
        /// To show the view for Replenishment source
        /// </summary>
        public void ShowReplenishmentSource()
        {
            // With an empty list or no selection, Current is null. The user gets a UIException
            // instead of an empty detail view.
            if (_replenishmensource.Current == null)
                throw new UIException("No Replenishment Source is selected.");

            // The selected row's id column is read. A DBNull or unconvertible value becomes 0.
            int sourceId=DBValueToCLRConverter.ToInt(((DataRowView)_replenishmensource.Current).Row[_myStore.ReplenishmentSource.StoreReplnSourceIdColumn],0);

            // The id is quoted into a filter string. For example, id 42 gives
            // StoreReplnSourceId='42', which ReplenishmentPresentation.Get later uses as a row
            // filter.
            FilterCriteria criteria=new FilterCriteria("StoreReplnSourceId='"+sourceId+"'");
            UserAction action = new UserAction(UserActions.OpenView, criteria);
            // The override name "action" must match the ReplenishmentSourceUI constructor
            // parameter name, or Unity cannot apply it.
            var replenishmentSourceView = Unity.Instance.Resolve<ReplenishmentSourceUI>(new ParameterOverride("action", action));

            //To show the current view
            RegionManager.Instance.GetRegion("ReplenishmentSource").AddView(replenishmentSourceView, "ReplenishmentSourceView");
            // The view is added under the same name that OnDispose checks for and removes.
            RegionManager.Instance.GetRegion("ReplenishmentSource").ShowView("ReplenishmentSourceView");

        }

        /// <summary>
        /// Gets whether the save button on the toolbar ribbon
        /// should be enabled.
        /// </summary>
        public bool SaveEnabled
        {
            // Saving depends only on the caller's edit rights for MyStoreModel, not on whether
            // anything has changed.
            get { return AuthorizationRules.CanEditObject(typeof(MyStoreModel)); }
        }

        #region IPresentationModel Implementation

        /// <summary>
        /// Binds to the domain model and listens to its PropertyChanged event.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_myStore == null)
                return;

            // The replenishment list is read-only here. Sources are only viewed, through the modal
            // detail view.
            _myStore.ReplenishmentSource.AddTableProperty(ExtendedTableProperties.ReadOnly, true);
            // The captions are the grid column headers for the replenishment table.
            _myStore.ReplenishmentSource.StoreReplnSourceIdColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Id");
            _myStore.ReplenishmentSource.StoreReplnSourceNameColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Name");
            _myStore.ReplenishmentSource.AddressColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Address");
            _myStore.ReplenishmentSource.CityColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "City");
            _myStore.ReplenishmentSource.PinColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Pin");
            _myStore.ReplenishmentSource.OfficePhone1Column.AddColumnProperty(ExtendedColumnProperties.Caption, "Office Phone1");
            _myStore.ReplenishmentSource.OfficePhone2Column.AddColumnProperty(ExtendedColumnProperties.Caption, "Office Phone2");
            _myStore.ReplenishmentSource.OfficePhone3Column.AddColumnProperty(ExtendedColumnProperties.Caption, "Office Phone3");
            _myStore.ReplenishmentSource.ResidencePhoneColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Residence Phone");
            _myStore.ReplenishmentSource.MobileColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Mobile Number");
            _myStore.ReplenishmentSource.FaxColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Fax");
            _myStore.ReplenishmentSource.Email1Column.AddColumnProperty(ExtendedColumnProperties.Caption, "Email");
            _myStore.ReplenishmentSource.IsExtinctColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Extinct");
            _myStore.ReplenishmentSource.TaxGroupColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Tax region");
            _myStore.ReplenishmentSource.LastModifiedOnColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Last Modified On");

            // Makes the Extinct column display as a boolean whatever its stored type is.
            _myStore.ReplenishmentSource.IsExtinctColumn.AddColumnProperty(ExtendedColumnProperties.ForceBoolean, true);

            // Assigned after all column properties are set, so the grid picks them up when it
            // binds. Next, store change notifications are forwarded. The store is then registered
            // under the name "CurrentAppUserModelInstance" with an externally controlled lifetime,
            // so the container does not dispose it; this class does that in
            // UnbindFromDomainModels.
            _replenishmensource.DataSource = _myStore.ReplenishmentSource;
            _myStore.PropertyChanged += _myStore_PropertyChanged;

            //To register the store instance in apps unity container, for global use.
            Unity.Instance.RegisterInstance<IMyStore>("CurrentAppUserModelInstance", _myStore, new ExternallyControlledLifetimeManager());
  
        }

        /// <summary>
        /// Releases resource.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_myStore == null)
                return;

            // Unsubscribe before disposing so a disposed model cannot call back into this
            // presentation. Setting the field to null makes a second call return early.
            _myStore.PropertyChanged -= _myStore_PropertyChanged;
            _myStore.Dispose();
            _myStore = null;
        }

        void _myStore_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Property names are forwarded unchanged. This works because this class exposes the
            // store's values under the same property names.
            OnPropertyChanged(e.PropertyName);
        }

        #endregion

    }
}
