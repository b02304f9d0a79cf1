namespace IXLEDEX.MyStore.Business
{
    using System;
    using System.Data;
    using VeldeBex;
    using VeldeBex.Core;
    using NPOS.Types.MyStore;
    using IXLEDEX.MyStore.DataAccess.SQL;
    using VeldeBex.Security;
    using Microsoft.Practices.Unity;

    #region Main Class
    /// <summary>
    /// Business object for the current store's profile. Values are filled only by Load; the setters
    /// change fields in memory and nothing here writes them back.
    /// </summary>
    public class MyStoreModel : BusinessObjectBase, NPOS.Types.MyStore.IMyStore
    {        
        private string _storeId;
        private string _name;
        private string _shortName;
        private string _cuid;
        private string _ISDCode;
        private string _parentCUID;
        private string _parentName;
        private string _modeOfOperation;
        private string _address;
        private string _city;
        private string _district;
        private string _state;
        private string _pin;
        private string _country;
        private string _std;
        private string _phone1;
        private string _phone2;
        private string _phone3;
        private string _resPhone;
        private string _mobile;
        private string _fax;
        private string _email1;
        private string _email2;
        private string _website;
        private string _contactPerson;
        private string _lstNO;
        private DateTime? _lstDate;
        private string _cstNO;
        private DateTime? _cstDate;
        private decimal _targetSales;
        private long _sqSize;
        private DateTime _startDate;
        private string _taxGroup;
        private string _ReplnSourcetaxGroup;
        private bool _isExtinct;
        private string _priceType;
        private decimal? _priceFactor;
        private DateTime _modifiedOn;

        private ReplenishmentSourceCollection.ReplenishmentSourceDataTable _replenishmentSource;

        private IMyStoreDataAccess _DAL;
        private const string ModuleShortCode = "MyStore";
        private string _countryName;

        private int _isAnyStoreRet;
        private int _isSalesPersonManaged;
        private int _isCentrallyManaged;

        #region Class Life Cycle

        /// <summary>
        /// Initialize the BO
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            _replenishmentSource = new ReplenishmentSourceCollection.ReplenishmentSourceDataTable();
            // The data access implementation comes from the Unity container. The container must
            // already have IMyStoreDataAccess registered, or resolving it fails here.
            _DAL = VeldeBex.Unity.Instance.Resolve<IMyStoreDataAccess>();
        }

        #endregion

        #region Encapsulated Fields

        /// <summary>
        /// Gets the replenishment sources
        /// </summary>
        public ReplenishmentSourceCollection.ReplenishmentSourceDataTable ReplenishmentSource
        {
            get { return _replenishmentSource; }
        }

        /// <summary>
        /// Gets the StoreId
        /// </summary>
        public string StoreId
        {
            get { return GetProperty<string>("StoreId", _storeId, string.Empty); }
        }

        /// <summary>
        /// Gets/Sets the Name of the store
        /// </summary>
        public string StoreName
        {
            get { return GetProperty<string>("StoreName", _name, string.Empty); }
            set { SetProperty<string>("StoreName", ref _name, value); }
        }

        /// <summary>
        /// Gets/Sets ISD Code of the store country
        /// </summary>
        public string ISDCode
        {
            get { return GetProperty<string>("ISDCode", _ISDCode, string.Empty); }
            set { SetProperty<string>("ISDCode", ref _ISDCode, value); }
        }

        /// <summary>
        /// Gets/Sets the ShortName of the store
        /// </summary>
        public string ShortName
        {
            get { return GetProperty<string>("ShortName", _shortName, string.Empty); }
            set { SetProperty<string>("ShortName", ref _shortName, value); }
        }

        /// <summary>
        /// Gets/Sets the CUID
        /// </summary>
        public string CUID
        {
            get { return GetProperty<string>("CUID", _cuid, string.Empty); }
            set { SetProperty<string>("CUID", ref _cuid, value); }
        }

        /// <summary>
        /// Gets/Sets the ParentCUID
        /// </summary>
        public string ParentCUID
        {
            get { return GetProperty<string>("ParentCUID", _parentCUID, string.Empty); }
            set { SetProperty<string>("ParentCUID", ref _parentCUID, value); }
        }

        /// <summary>
        /// Gets/Sets the ParentName
        /// </summary>
        public string ParentName
        {
            get { return GetProperty<string>("ParentName", _parentName, string.Empty); }
            set { SetProperty<string>("ParentName", ref _parentName, value); }
        }

        /// <summary>
        /// Gets/Sets the ModeOfOperation
        /// </summary>
        public string ModeOfOperation
        {
            get { return GetProperty<string>("ModeOfOperation", _modeOfOperation, string.Empty); }
            set { SetProperty<string>("ModeOfOperation", ref _modeOfOperation, value); }
        }

        /// <summary>
        /// Gets/Sets the Address
        /// </summary>
        public string Address
        {
            get { return GetProperty<string>("Address", _address, string.Empty);}
            set { SetProperty<string>("Address", ref _address, value); }
        }

        /// <summary>
        /// Gets/Sets the City
        /// </summary>
        public string City
        {
            get { return GetProperty<string>("City", _city, string.Empty); }
            set { SetProperty<string>("City", ref _city, value); }
        }

        /// <summary>
        /// Gets/Sets the District
        /// </summary>
        public string District
        {
            get { return GetProperty<string>("District", _district, string.Empty); }
            set { SetProperty<string>("District", ref _district, value); }
        }

        /// <summary>
        /// Gets/Sets the State
        /// </summary>
        public string State
        {
            get { return GetProperty<string>("State", _state, string.Empty); }
            set { SetProperty<string>("State", ref _state, value); }
        }

        /// <summary>
        /// Gets/Sets the Country
        /// </summary>
        public string Country
        {
            get { return GetProperty<string>("Country", _country, string.Empty); }
            set { SetProperty<string>("Country", ref _country, value); }
        }

        /// <summary>
        /// Gets/Sets the STD
        /// </summary>
        public string STD
        {
            get { return GetProperty<string>("STD", _std, string.Empty); }
            set { SetProperty<string>("STD", ref _std, value); }
        }

        /// <summary>
        /// Gets/Sets the PIN
        /// </summary>
        public string PIN
        {
            get { return GetProperty<string>("PIN", _pin, string.Empty); }
            set { SetProperty<string>("PIN", ref _pin, value); }
        }

        /// <summary>
        /// Gets/Sets the Phone1
        /// </summary>
        public string Phone1
        {
            get { return GetProperty<string>("Phone1", _phone1, string.Empty); }
            set { SetProperty<string>("Phone1", ref _phone1, value); }
        }

        /// <summary>
        /// Gets/Sets the Phone2
        /// </summary>
        public string Phone2
        {
            get { return GetProperty<string>("Phone2", _phone2, string.Empty); }
            set { SetProperty<string>("Phone2", ref _phone2, value); }
        }

        /// <summary>
        /// Gets/Sets the Phone3
        /// </summary>
        public string Phone3
        {
            get { return GetProperty<string>("Phone3", _phone3, string.Empty); }
            set { SetProperty<string>("Phone3", ref _phone3, value); }
        }

        /// <summary>
        /// Gets/Sets the ResPhone
        /// </summary>
        public string ResPhone
        {
            get { return GetProperty<string>("ResPhone", _resPhone, string.Empty); }
            set { SetProperty<string>("ResPhone", ref _resPhone, value); }
        }

        /// <summary>
        /// Gets/Sets the Mobile
        /// </summary>
        public string Mobile
        {
            get { return GetProperty<string>("Mobile", _mobile, string.Empty); }
            set { SetProperty<string>("Mobile", ref _mobile, value); }
        }

        /// <summary>
        /// Gets/Sets the Fax
        /// </summary>
        public string Fax
        {
            get { return GetProperty<string>("Fax", _fax, string.Empty); }
            set { SetProperty<string>("Fax", ref _fax, value); }
        }

        /// <summary>
        /// Gets/Sets the Email1
        /// </summary>
        public string Email1
        {
            get { return GetProperty<string>("Email1", _email1, string.Empty); }
            set { SetProperty<string>("Email1", ref _email1, value); }
        }

        /// <summary>
        /// Gets/Sets the Email2
        /// </summary>
        public string Email2
        {
            get { return GetProperty<string>("Email2", _email2, string.Empty); }
            set { SetProperty<string>("Email2", ref _email2, value); }
        }

        /// <summary>
        /// Gets/Sets the Website
        /// </summary>
        public string Website
        {
            get { return GetProperty<string>("Website", _website, string.Empty); }
            set { SetProperty<string>("Website", ref _website, value); }
        }

        /// <summary>
        /// Gets/Sets the ContactPerson
        /// </summary>
        public string ContactPerson
        {
            get { return GetProperty<string>("ContactPerson", _contactPerson, string.Empty); }
            set { SetProperty<string>("ContactPerson", ref _contactPerson, value); }
        }

        /// <summary>
        /// Gets/Sets the LSTNO
        /// </summary>
        public string LSTNO
        {
            get { return GetProperty<string>("LSTNO", _lstNO, string.Empty); }
            set { SetProperty<string>("LSTNO", ref _lstNO, value); }
        }

        /// <summary>
        /// Gets/Sets the LSTDate
        /// </summary>
        public DateTime? LSTDate
        {
            get { return GetProperty<DateTime?>("LSTDate", _lstDate, null); }
            set { SetProperty<DateTime?>("LSTDate", ref _lstDate, value); }
        }

        /// <summary>
        /// Gets/Sets the CSTNO
        /// </summary>
        public string CSTNO
        {
            get { return GetProperty<string>("CSTNO", _cstNO, string.Empty); }
            set { SetProperty<string>("CSTNO", ref _cstNO, value); }
        }

        /// <summary>
        /// Gets/Sets the CSTDate
        /// </summary>
        public DateTime? CSTDate
        {
            get { return GetProperty<DateTime?>("CSTDate", _cstDate, null); }
            set { SetProperty<DateTime?>("CSTDate", ref _cstDate, value); }
        }

        /// <summary>
        /// Gets/Sets the TargetSales
        /// </summary>
        public decimal TargetSales
        {
            get { return GetProperty<decimal>("TargetSales", _targetSales, 0); }
            set { SetProperty<decimal>("TargetSales", ref _targetSales, value); }
        }

        /// <summary>
        /// Gets/Sets the SQSize
        /// </summary>
        public long SQSize
        {
            get { return GetProperty<long>("SQSize", _sqSize, 0L); }
            set { SetProperty<long>("SQSize", ref _sqSize, value); }
        }

        /// <summary>
        /// Gets/Sets the StartDate
        /// </summary>
        public DateTime StartDate
        {
            // When no value was loaded, the getter default is the current time. Repeated reads can
            // therefore return different values.
            get { return GetProperty<DateTime>("StartDate", _startDate, DateTime.Now); }
            set { SetProperty("StartDate", ref _startDate, value); }
        }

        /// <summary>
        /// Gets/Sets the TaxGroup
        /// </summary>
        public string TaxGroup
        {
            get { return GetProperty<string>("TaxGroup", _taxGroup, string.Empty); }
            set { SetProperty<string>("TaxGroup", ref _taxGroup, value); }
        }

        /// <summary>
        /// Gets/Sets the TaxGroup of the replenishment source
        /// </summary>
        public string StoreReplnSourceTaxGroup
        {
            // This uses the same "TaxGroup" property name as TaxGroup. Any name-keyed rule or
            // notification for one applies to both.
            get { return GetProperty<string>("TaxGroup", _ReplnSourcetaxGroup, string.Empty); }
            set { SetProperty<string>("TaxGroup", ref _ReplnSourcetaxGroup, value); }
        }

        /// <summary>
        /// Gets/Sets the IsExtinct
        /// </summary>
        public bool IsExtinct
        {
            get { return GetProperty<bool>("IsExtinct", _isExtinct, false); }
            set { SetProperty<bool>("IsExtinct", ref _isExtinct, value); }
        }

        /// <summary>
        /// Gets the IsGlobalPOSReturnAllowed
        /// </summary>
        public int IsGlobalPOSReturnAllowed
        {
            // Flags are 0/1 integers read from the store row, with 0 when null. They are
            // read-only; Load is the only way they change.
            get { return GetProperty<int>("IsGlobalPOSReturnAllowed", _isAnyStoreRet, 0); }
        }

        /// <summary>
        /// Gets the IsSalesPersonManaged
        /// </summary>
        public int IsSalesPersonManaged
        {
            get { return GetProperty<int>("IsSalesPersonManaged", _isSalesPersonManaged, 0); }
        }

        /// <summary>
        /// Gets the IsCentrallyManaged
        /// </summary>
        public int IsCentrallyManaged
        {
            get { return GetProperty<int>("IsCentrallyManaged", _isCentrallyManaged, 0); }
        }

        /// <summary>
        /// Gets/Sets the Price Type
        /// </summary>
        public string PriceType
        {
            get { return GetProperty<string>("PriceType", _priceType, string.Empty); }
            set { SetProperty<string>("PriceType", ref _priceType, value); }
        }

        /// <summary>
        /// Gets/Sets the Price factor
        /// </summary>
        public decimal? PriceFactor
        {
            // No default is passed here, unlike the other getters. A missing factor stays null and
            // is not coerced to zero.
            get { return GetProperty<decimal?>("PriceFactor", _priceFactor); }
            set { SetProperty<decimal?>("PriceFactor", ref _priceFactor, value); }
        }

        /// <summary>
        /// This returns the same table instance as ReplenishmentSource, but through GetProperty
        /// under its own misspelled name.
        /// </summary>
        public ReplenishmentSourceCollection.ReplenishmentSourceDataTable ReplenishmenetSource
        {
            get { return GetProperty<ReplenishmentSourceCollection.ReplenishmentSourceDataTable>("ReplenishmenetSource", _replenishmentSource, null); }
        }
        #endregion

        #region Authorization

        /// <summary>
        /// Adds the authorization rules for the properties and methods
        /// of the current type.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            //No property or method level rules to be added.
        }

        /// <summary>
        /// Adds the authorization rules for the properties and methods
        /// on the current object.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
            //No property or method level rules to be added dynamically.
        }

        /// <summary>
        /// Add authorization rules for MyStore. This method should be
        /// called once during application startup so that the 
        /// authorization rules can be initialized for the module.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader rightsReader;
            rightsReader = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();

            //Fetch the list of roles that are allowed to create
            //an instance of MyStore module and create
            //authorizatoin rules for it.
            System.Collections.Generic.List<string> allowedRoles;
            allowedRoles = rightsReader.GetCreateAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowCreate(typeof(MyStoreModel), allowedRoles.ToArray());

            //Fetch the list of roles that are allowed to read
            //the instance of MyStore module and create
            //authorizatoin rules for it.
            allowedRoles = rightsReader.GetGetAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowGet(typeof(MyStoreModel), allowedRoles.ToArray());

            //Fetch the list of roles that are allowed to edit
            //the instance of MyStore module and create
            //authorizatoin rules for it.
            allowedRoles = rightsReader.GetEditAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowEdit(typeof(MyStoreModel), allowedRoles.ToArray());

            //Fetch the list of roles that are allowed to delete
            //the instance of MyStore module and create
            //authorizatoin rules for it.
            allowedRoles = rightsReader.GetDeleteAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowDelete(typeof(MyStoreModel), allowedRoles.ToArray());

        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the current object.
        /// </summary>
        public void Get()
        {
            // Null column list, criteria and order mean the whole view is read. Load then takes
            // the first row as the current store.
            DataSet ds = _DAL.GetMyStore(null, null, null);
            DataSet dsReplenishment = _DAL.GetReplenishmentSources(null, null, null);

            Load(ds, dsReplenishment);
        }

        /// <summary>
        /// Returns a new unfiltered read on each call, independent of the ReplenishmentSource table
        /// already loaded.
        /// </summary>
        public DataSet GetReplenishmentSourceList()
        {
            DataSet dsReplenishment = _DAL.GetReplenishmentSources(null, null, null);
            
            return dsReplenishment;
        }

        #endregion

        #region DataAccess
        /// <summary>
        /// Reads only the first row of each DataSet. Any further store rows are ignored, and the
        /// replenishment sources table is copied in full at the end.
        /// </summary>
        void Load(DataSet dsMyStore, DataSet dsReplenishmentSource)
        {
            // Nothing to load when the store has no row
            if (dsMyStore.Tables[0].Rows.Count == 0) return;

            DataRow dr = dsMyStore.Tables[0].Rows[0];
            // The replenishment source may have no rows. In that case dr1 stays null, and
            // StoreReplnSourceTaxGroup becomes empty instead of throwing.
            DataRow dr1 = dsReplenishmentSource.Tables[0].Rows.Count > 0 ? dsReplenishmentSource.Tables[0].Rows[0] : null;

            _storeId = DBValueToCLRConverter.ToString(dr["StoreId"], string.Empty);
            _name = DBValueToCLRConverter.ToString(dr["StoreName"], string.Empty);
            _shortName = DBValueToCLRConverter.ToString(dr["ShortName"], string.Empty);
            _cuid = DBValueToCLRConverter.ToString(dr["CUID"], string.Empty);
            _parentCUID = DBValueToCLRConverter.ToString(dr["ParentCUID"], string.Empty);
            _ISDCode = DBValueToCLRConverter.ToString(dr["ISDCode"], string.Empty);
            _countryName = DBValueToCLRConverter.ToString(dr["CountryName"], string.Empty);

            // The stored ISD code is rewritten for display only when both parts exist. For
            // example, code 91 with country name India gives "India (+91)". If either part is
            // empty, the raw code (or empty) is kept.
            if (!string.IsNullOrEmpty(_ISDCode) && !string.IsNullOrEmpty(_countryName))
            {
                _ISDCode = _countryName + " (+" + _ISDCode + ")";
            }

            _parentName = DBValueToCLRConverter.ToString(dr["ParentName"], string.Empty);
            // The display column is read here, not a code. ModeOfOperation therefore holds display
            // text, and the same is true of PriceType further down.
            _modeOfOperation = DBValueToCLRConverter.ToString(dr["ModeOfOperationDisplay"], string.Empty);
            _address = DBValueToCLRConverter.ToString(dr["Address"], string.Empty);
            _city = DBValueToCLRConverter.ToString(dr["City"], string.Empty);
            _district = DBValueToCLRConverter.ToString(dr["District"], string.Empty);
            _state = DBValueToCLRConverter.ToString(dr["State"], string.Empty);
            _country = DBValueToCLRConverter.ToString(dr["Country"], string.Empty);
            _std = DBValueToCLRConverter.ToString(dr["STD"], string.Empty);
            _pin = DBValueToCLRConverter.ToString(dr["Pin"], string.Empty);
            _phone1 = DBValueToCLRConverter.ToString(dr["OfficePhone1"], string.Empty);
            _phone2 = DBValueToCLRConverter.ToString(dr["OfficePhone2"], string.Empty);
            _phone3 = DBValueToCLRConverter.ToString(dr["OfficePhone3"], string.Empty);
            _resPhone = DBValueToCLRConverter.ToString(dr["ResidencePhone"], string.Empty);
            _mobile = DBValueToCLRConverter.ToString(dr["Mobile"], string.Empty);
            _fax = DBValueToCLRConverter.ToString(dr["Fax"], string.Empty);
            _email1 = DBValueToCLRConverter.ToString(dr["Email1"], string.Empty);
            _email2 = DBValueToCLRConverter.ToString(dr["Email2"], string.Empty);
            _website = DBValueToCLRConverter.ToString(dr["Website"], string.Empty);
            _contactPerson = DBValueToCLRConverter.ToString(dr["ContactPerson"], string.Empty);
            _lstNO = DBValueToCLRConverter.ToString(dr["LSTNo"], string.Empty);
            _lstDate = DBValueToCLRConverter.ToNullableDateTime(dr["LSTDate"]);
            _cstNO = DBValueToCLRConverter.ToString(dr["CSTNo"], string.Empty);
            _cstDate = DBValueToCLRConverter.ToNullableDateTime(dr["CSTDate"]);
            _targetSales = DBValueToCLRConverter.ToDecimal(dr["TargetSales"], 0);
            // The column is SQFTSize, but the property is SQSize.
            _sqSize = DBValueToCLRConverter.ToInt64(dr["SQFTSize"], 0);
            // A null StartDate or LastModifiedOn becomes the load time. A missing date is
            // indistinguishable from one stamped at load.
            _startDate = DBValueToCLRConverter.ToDateTime(dr["StartDate"], DateTime.Now);
            _taxGroup = DBValueToCLRConverter.ToString(dr["TaxGroup"], string.Empty);
            // Only the first replenishment source row supplies the tax group. This assumes the
            // unfiltered view returns the relevant source first.
            _ReplnSourcetaxGroup = dr1 != null ? DBValueToCLRConverter.ToString(dr1["TaxGroup"], string.Empty) : string.Empty;
            _priceType = DBValueToCLRConverter.ToString(dr["PriceTypeDisplay"], string.Empty);
            _priceFactor = DBValueToCLRConverter.ToNullableDecimal(dr["PriceFactor"]);
            _modifiedOn = DBValueToCLRConverter.ToDateTime(dr["LastModifiedOn"], DateTime.Now);
            _isAnyStoreRet = DBValueToCLRConverter.ToInt(dr["IsGlobalPOSReturnAllowed"], 0);
            _isCentrallyManaged = DBValueToCLRConverter.ToInt(dr["IsCentrallyManaged"], 0);
            _isSalesPersonManaged = DBValueToCLRConverter.ToInt(dr["IsSalesPersonManaged"], 0);

            // We need to fill in the Typed DataTable
            // using the output DataSet
            // Build ReplenishmentSource from the output DataSet
            Utilities.BuildTypedDataTable(_replenishmentSource, dsReplenishmentSource.Tables[0]);

        }
        #endregion

    } // End of Main Class
    #endregion
}
