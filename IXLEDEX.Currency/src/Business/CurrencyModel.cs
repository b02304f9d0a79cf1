/*
 * Represents one currency record as a business object. Get_Data pulls a row through the resolved
 * ICurrencyDataAccess, and Load copies its columns into private fields that the properties read
 * through GetProperty. Most attributes are read-only. Only the exchange rate and the modifier
 * details have setters, and Save_Data writes just those plus the DataVersion value captured at
 * load. The authorization methods grant get and edit rights from role lists looked up by the
 * module code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using System.Data;
using NPOS.Types.Currency;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
namespace IXLEDEX.Currency.Business
{
    public class CurrencyModel : RootBusinessObjectBase, ICurrencyModel
    {
        #region Fields
        private int _id;
        private string _name;
        private string _shortCode;
        private bool _isExtinct;
        private bool _isBase;
        private string _symbol;
        private string _decimalSmbol;
        private int _decimalPlace;
        private bool _isMillion;
        private int _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn;
        /// <summary>
        /// Holds the DataVersion column read in Load. Save_Data passes it back unchanged, so the
        /// save call carries the version the object was loaded with.
        /// </summary>
        private long _timestamp;
        private decimal _exchangeRate;
        #endregion

        #region Member Definition
        private ICurrencyDataAccess _DAL;
        /// <summary>
        /// Key passed to IModuleRightsReader when looking up which roles may view or edit
        /// currencies.
        /// </summary>
        private const string ModuleShortCode = "Currency";
        #endregion

        #region contructor

        #endregion

        #region Initialize
        protected override void Initialize()
        {
            // Resolves the data access layer from the Unity container. Get_Data, Get_List and
            // Save_Data all call through _DAL, so this must run before any of them.
            _DAL = Unity.Instance.Resolve<ICurrencyDataAccess>();
        }
        #endregion

        #region Business Properties and Methods

        public int Id { get { return GetProperty<int>("Id", _id, 0); } }

        public string Name { get { return GetProperty<string>("Name", _name, ""); } }

        public string ShortCode { get { return GetProperty<string>("ShortCode", _shortCode, ""); } }

        public bool IsBase { get { return GetProperty<bool>("IsBase", _isBase, false); } }

        public bool IsExtinct { get { return GetProperty<bool>("IsExtinct", _isExtinct, false); } }

        public string Symbol { get { return GetProperty<string>("Symbol", _symbol, ""); } }

        public string DecimalSymbol { get { return GetProperty<string>("DecimalSymbol", _decimalSmbol, ""); } }

        public int DecimalPlace { get { return GetProperty<int>("DecimalPlace", _decimalPlace, 0); } }

        public bool IsMillion { get { return GetProperty<bool>("IsMillion", _isMillion, false); } }

        /// <summary>
        /// Accepts rates from 0 through 99999.99999 with both ends inclusive. For example,
        /// 99999.99999 passes, while 100000 or -0.5 fails. The failure message comes from the
        /// Currency_ExchangeRate_Format resource.
        /// </summary>
        [RangeValidator(typeof(decimal), "0", RangeBoundaryType.Inclusive, "99999.99999", RangeBoundaryType.Inclusive,
           MessageTemplateResourceType = typeof(Globalization.Contents),
           MessageTemplateResourceName = "Currency_ExchangeRate_Format")]
        public decimal ExchangeRate
        {
            get { return GetProperty<decimal>("ExchangeRate", _exchangeRate, decimal.Zero); }
            set { SetProperty<decimal>("ExchangeRate", ref _exchangeRate, value); }
        }

        public int ModifierId
        {
            get { return GetProperty<int>("ModifierId", _modifierId, 0); }
            set { SetProperty<int>("ModifierId", ref _modifierId, value); }
        }

        public string ModifierName
        {
            get
            {
                return GetProperty<string>("ModifierName", _modifierName, "");
            }
            set
            {
                SetProperty<string>("ModifierName", ref _modifierName, value);
            }
        }

        public DateTime ModifiedOn
        {
            // Load fills _modifiedOn only for existing records, so on a new object the field keeps
            // its default value.
            get { return GetProperty<DateTime>("ModifiedOn", _modifiedOn, DateTime.Now); }
            set { SetProperty<DateTime>("ModifiedOn", ref _modifiedOn, value); }
        }

        #endregion

        #region Authorization & Validation Methods

        protected override void AddMemberAuthorizationRulesForType()
        {
            IModuleRightsReader rightReader = Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> _editAllowedRoles = rightReader.GetEditAllowedRoles(ModuleShortCode);

            
            // Write access on these identifying and display attributes is granted only to
            // DummyRole.RoleName. ExchangeRate and the modifier properties are not listed here.
            AuthorizationRules.AllowWrite("Id", DummyRole.RoleName);
            AuthorizationRules.AllowWrite("Name", DummyRole.RoleName);
            AuthorizationRules.AllowWrite("ShortCode", DummyRole.RoleName);
            AuthorizationRules.AllowWrite("Symbol", DummyRole.RoleName);
            AuthorizationRules.AllowWrite("IsMillion", DummyRole.RoleName);
            AuthorizationRules.AllowWrite("IsBase", DummyRole.RoleName);
            AuthorizationRules.AllowWrite("DecimalSymbol", DummyRole.RoleName);
            AuthorizationRules.AllowWrite("DecimalPlace", DummyRole.RoleName);
            AuthorizationRules.AllowWrite("IsExtinct", DummyRole.RoleName);
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {

        }
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader rightReader = Unity.Instance.Resolve<IModuleRightsReader>();

            // View and edit rights come from the role lists that the rights reader returns for the
            // Currency module. Create and delete are granted only to DummyRole.RoleName.
            List<string> _viewAllowedRoles = rightReader.GetGetAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowGet(typeof(CurrencyModel), _viewAllowedRoles.ToArray());

            List<string> _eidtAllowedRole = rightReader.GetEditAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowEdit(typeof(CurrencyModel), _eidtAllowedRole.ToArray());

            AuthorizationRules.AllowCreate(typeof(CurrencyModel), DummyRole.RoleName);
            AuthorizationRules.AllowDelete(typeof(CurrencyModel), DummyRole.RoleName);
        }

        #endregion

        #region Data Access Methods

        protected override void Get_Data(FilterCriteria criteria)
        {
            DataSet dsCurrency = _DAL.GetCurrencies(null, criteria, null);
            int currencyId = 0;

            if (dsCurrency.Tables[0].Rows.Count > 0)
                currencyId = DBValueToCLRConverter.ToInt(dsCurrency.Tables[0].Rows[0]["CurrencyId"], 0);

            // A new object appends a blank row so that Load has a Rows[0] to read. When the query
            // returned nothing, this blank row is the one loaded, and without it Rows[0] would
            // throw.
            if (IsNew)
            {
                DataRow row = dsCurrency.Tables[0].NewRow();
                dsCurrency.Tables[0].Rows.Add(row);
            }

            Load(dsCurrency);
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return _DAL.GetCurrencies(columns, criteria, sortOrder);
        }

        protected override void Save_Data()
        {
            // Sends only the id, exchange rate, modifier details and the loaded DataVersion. Name,
            // symbol and the other read-only attributes are never written back.
            int id = _DAL.SaveCurrency(Id, ExchangeRate, ModifierId, ModifiedOn, _timestamp);

            // For a new object, the returned id is assigned to _id directly rather than through
            // SetProperty, so OnPropertyChanged is raised by hand to announce the change to Id.
            if (IsNew)
            {
                _id = id;
                OnPropertyChanged("Id");
            }
        }

        private void Load(DataSet dsCurrency)
        {
            // Only the first row is read, and each column is converted with the second argument as
            // its fallback. Column names differ from field names in places: ShowInMillions fills
            // _isMillion and DataVersion fills _timestamp.
            DataRow rw = dsCurrency.Tables[0].Rows[0];
            _id = DBValueToCLRConverter.ToInt(rw["CurrencyId"], 0);
            _name = DBValueToCLRConverter.ToString(rw["CurrencyName"], "");
            _shortCode = DBValueToCLRConverter.ToString(rw["ShortCode"], "");
            _isExtinct = DBValueToCLRConverter.ToBoolean(rw["IsExtinct"]);
            _isBase = DBValueToCLRConverter.ToBoolean(rw["IsBase"]);
            _symbol = DBValueToCLRConverter.ToString(rw["Symbol"], "");
            _decimalSmbol = DBValueToCLRConverter.ToString(rw["DecimalSymbol"], "");
            _decimalPlace = DBValueToCLRConverter.ToInt(rw["DecimalPlace"], 0);
            _isMillion = DBValueToCLRConverter.ToBoolean(rw["ShowInMillions"]);
            _timestamp = DBValueToCLRConverter.ToInt64(rw["DataVersion"], 0);
            _exchangeRate = DBValueToCLRConverter.ToDecimal(rw["ExchangeRate"], 0);

            // Modifier columns are read only for existing records. A new object keeps its default
            // modifier id and date.
            if (!IsNew)
            {
                _modifierId = DBValueToCLRConverter.ToInt(rw["LastModifiedById"], 0);
                _modifiedOn = DBValueToCLRConverter.ToDateTime(rw["LastModifiedOn"], DateTime.Now);
            }
        }
        #endregion
    }
}
