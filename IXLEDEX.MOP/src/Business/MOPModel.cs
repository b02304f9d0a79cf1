/*
 * Loads one MOP record and exposes its columns as properties whose reads and writes go through the
 * base class's GetProperty and SetProperty. Initialize resolves the data-access object from the
 * Unity container, so Initialize must run before Get_Data, Get_List, GetCurrencies or
 * GetMaxDisplayOrder query through it. Get_Data fetches the rows that match the criteria and adds
 * an empty row for a new object. Load then copies the first row into the backing fields that the
 * properties read. Read access is granted to the roles that the module-rights reader returns for
 * the module short code.
 */
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using NPOS.Types.Currency;
using NPOS.Types.MOP;
using Microsoft.Practices.Unity;
using System;
using System.Data;
using System.Linq;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.MOP.Business
{
    public class MOPModel : RootBusinessObjectBase, IMOPModel
    {
        #region Initialization

        protected override void Initialize()
        {
            // Every data method below reads through this field, so a call made before Initialize
            // would dereference null.
            _DAL = Unity.Instance.Resolve<IMOPDataAccess>();
            PropertyChanged += MOPModel_PropertyChanged;
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            // Detaches the handler attached in Initialize, so the two calls stay paired.
            PropertyChanged -= MOPModel_PropertyChanged;
        }

        #endregion

        #region Properties       

        /// <summary>
        /// There is no setter, so the identifier comes only from the MOPId column in Load.
        /// </summary>
        public int Id
        {
            get
            {
                return GetProperty<int>(nameof(MOPModel.Id), _id);
            }
        }

        public string Name
        {
            get
            {
                return GetProperty<string>(nameof(MOPModel.Name), _name);
            }
            set
            {
                SetProperty<string>(nameof(MOPModel.Name), ref _name, value);
            }
        }

        public string ShortCode
        {
            get
            {
                return GetProperty<string>(nameof(MOPModel.ShortCode), _shortCode);
            }
            set
            {
                SetProperty<string>(nameof(MOPModel.ShortCode), ref _shortCode, value);
            }
        }

        /// <summary>
        /// Load passes CSH as the fallback when it reads the Type column, and
        /// IsPresentWalletTypeMOP tests this code.
        /// </summary>
        public string Type
        {
            get
            {
                return GetProperty<string>(nameof(MOPModel.Type), _type);
            }
            set
            {
                SetProperty<string>(nameof(MOPModel.Type), ref _type, value);
            }
        }

        public bool AllowMultiLine
        {
            get
            {
                return GetProperty<bool>(nameof(MOPModel.AllowMultiLine), _allowMultiLine);
            }
            set
            {
                SetProperty<bool>(nameof(MOPModel.AllowMultiLine), ref _allowMultiLine, value);
            }
        }

        public int DisplayOrder
        {
            get
            {
                return GetProperty<int>(nameof(MOPModel.DisplayOrder), _displayOrder);
            }
            set
            {
                SetProperty<int>(nameof(MOPModel.DisplayOrder), ref _displayOrder, value);
            }
        }

        public bool IsExtinct
        {
            get
            {
                return GetProperty<bool>(nameof(MOPModel.IsExtinct), _isExtinct);
            }
            set
            {
                SetProperty<bool>(nameof(MOPModel.IsExtinct), ref _isExtinct, value);
            }
        }

        public bool IsDenoApplicable
        {
            get
            {
                return GetProperty<bool>(nameof(MOPModel.IsDenoApplicable), _isDenoApplicable);
            }
            set
            {
                SetProperty<bool>(nameof(MOPModel.IsDenoApplicable), ref _isDenoApplicable, value);
            }
        }

        public bool IsCountApplicable
        {
            get
            {
                return GetProperty<bool>(nameof(MOPModel.IsCountApplicable), _isCountApplicable);
            }
            set
            {
                SetProperty<bool>(nameof(MOPModel.IsCountApplicable), ref _isCountApplicable, value);
            }
        }

        public bool IsSettlementApplicable
        {
            get
            {
                return GetProperty<bool>(nameof(MOPModel.IsSettlementApplicable), _isSettlementApplicable);
            }
            set
            {
                SetProperty<bool>(nameof(MOPModel.IsSettlementApplicable), ref _isSettlementApplicable, value);
            }
        }

        public bool PreventOverTendering
        {
            get
            {
                return GetProperty<bool>(nameof(MOPModel.PreventOverTendering), _preventOverTendering);
            }
            set
            {
                SetProperty<bool>(nameof(MOPModel.PreventOverTendering), ref _preventOverTendering, value);
            }
        }

        /// <summary>
        /// Because the setter is private, the currency is set from outside only through Load, which
        /// looks it up with CurrencyInfo.Get from the CurrencyId column.
        /// </summary>
        public CurrencyInfo Currency
        {
            get
            {
                return GetProperty<CurrencyInfo>(nameof(MOPModel.Currency), _currency);
            }
            private set
            {
                SetProperty<CurrencyInfo>(nameof(MOPModel.Currency), ref _currency, value);
            }
        }

        /// <summary>
        /// The BlockPromotionMode column is kept as a raw string and is not parsed here.
        /// </summary>
        public string BlockPromoTypes
        {
            get
            {
                return GetProperty<string>(nameof(MOPModel.BlockPromoTypes), _blockedPromoTypes);
            }
            set
            {
                SetProperty<string>(nameof(MOPModel.BlockPromoTypes), ref _blockedPromoTypes, value);
            }
        }

        
        /// <summary>
        /// This property has no setter and is filled from the RestrictBenefit column.
        /// </summary>
        public bool RestrictLoyaltyBenefit
        {
            get
            {
                return GetProperty<bool>(nameof(MOPModel.RestrictLoyaltyBenefit), _restrictLoyaltyBenefit);
            }
        }
        /// <summary>
        /// Filled from the AllowNegativeTender column.
        /// </summary>
        public bool IsAllowNegativeValue
        {
            get
            {
                return GetProperty<bool>(nameof(MOPModel.IsAllowNegativeValue), _isAllowNegativeValue);
            }
            set
            {
                SetProperty<bool>(nameof(MOPModel.IsAllowNegativeValue), ref _isAllowNegativeValue, value);
            }
        }

        /// <summary>
        /// Reads _type directly rather than through GetProperty, and uses ordinal, case-sensitive
        /// string equality: a type of WLT gives true, while wlt or CSH gives false.
        /// </summary>
        public bool IsPresentWalletTypeMOP 
        {
            get
            {

                if (_type == "WLT")
                    return true;
                else
                    return false;
                
            }
        }


        #endregion

        #region records

        /// <summary>
        /// Asks for the id and name of currencies matching IsExtinct=0, then passes the result to
        /// Utilities.InsertBlankRow before returning it.
        /// </summary>
        public DataSet GetCurrencies()
        {
            DataSet ds = _DAL.GetCurrencies(new ColumnList("CurrencyId","CurrencyName"), new FilterCriteria("IsExtinct=0"), null);
            return Utilities.InsertBlankRow(ds);
        }

        #endregion

        #region Security

        /// <summary>
        /// No member-level rules are added for the type or for instances.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
        }
        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }
        /// <summary>
        /// Looks up the roles allowed to get the module named by ModuleShortCode and registers them
        /// as the roles that may fetch MOPModel; no other permission is granted here.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
            var allowedRoles = moduleRightsReader.GetGetAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowGet(typeof(MOPModel), allowedRoles.ToArray());
        }

        #endregion

        #region Data Access

        protected override void Get_Data(FilterCriteria criteria)
        {
            // The criteria are passed through unchanged and all columns of the view are requested.
            DataSet dstMOP = _DAL.GetMOPs(null, criteria, null);

            //add blank row
            if (IsNew)
            {
                // For a new object an empty row is appended, so the Rows[0] read in Load exists
                // even when nothing matches; if rows do match, Load still reads the first matched
                // row.
                DataRow dr = dstMOP.Tables[0].NewRow();
                dstMOP.Tables[0].Rows.Add(dr);
            }

            Load(dstMOP);
        }

        /// <summary>
        /// Columns, criteria and sort order go unchanged to the data-access query.
        /// </summary>
        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return _DAL.GetMOPs(columns, criteria, sortOrder);          
        }

        /// <summary>
        /// Assigns the backing fields directly rather than through SetProperty, so loading raises
        /// no PropertyChanged. Table 0 must have at least one row, or the Rows[0] index throws.
        /// </summary>
        private void Load(DataSet dstMOP)
        {
            DataRow row = dstMOP.Tables[0].Rows[0];
            _id = DBValueToCLRConverter.ToInt(row["MOPId"]);
            _name = DBValueToCLRConverter.ToString(row["MOPName"]);
            _shortCode = DBValueToCLRConverter.ToString(row["ShortCode"]);
            // CSH is supplied as the fallback value for the Type column.
            _type = DBValueToCLRConverter.ToString(row["Type"], "CSH");
            _displayOrder = DBValueToCLRConverter.ToInt(row["DisplayOrder"]);
            _allowMultiLine = DBValueToCLRConverter.ToBoolean(row["AllowMultiline"]);
            _isSettlementApplicable = DBValueToCLRConverter.ToBoolean(row["IsSettlementApplicable"]);
            _isExtinct = DBValueToCLRConverter.ToBoolean(row["IsExtinct"]);
            _isDenoApplicable = DBValueToCLRConverter.ToBoolean(row["IsDenoApplicable"]);
            _isCountApplicable = DBValueToCLRConverter.ToBoolean(row["IsCountApplicable"]);
            _preventOverTendering = DBValueToCLRConverter.ToBoolean(row["PreventOverTendering"]);
            _timestamp = DBValueToCLRConverter.ToInt64(row["DataVersion"]);
            // Both fields get their own CurrencyInfo.Get lookup for the same id, so _oldCurrency
            // holds the value as loaded while _currency backs the Currency property.
            _currency = CurrencyInfo.Get(DBValueToCLRConverter.ToInt(row["CurrencyId"]));
            _oldCurrency = CurrencyInfo.Get(DBValueToCLRConverter.ToInt(row["CurrencyId"]));
            _blockedPromoTypes = (DBValueToCLRConverter.ToString(row["BlockPromotionMode"]));
            _restrictLoyaltyBenefit = DBValueToCLRConverter.ToBoolean(row["RestrictBenefit"]);
            _isAllowNegativeValue = DBValueToCLRConverter.ToBoolean(row["AllowNegativeTender"]);
            _walletmopconfig = DBValueToCLRConverter.ToString(row["WalletMOPConfig"]);
            _walletsiteconfig = DBValueToCLRConverter.ToString(row["WalletSiteConfig"]);
            // The audit columns are read only for an existing record; for a new object the creator
            // and modifier fields keep their defaults.
            if (!IsNew)
            {
                //Audit Log
                _creatorId = DBValueToCLRConverter.ToInt(row["CreatedById"]);
                _creatorName = DBValueToCLRConverter.ToString(row["CreatedBy"]);
                // AppContext.CurrentDate is passed as the fallback value for CreatedOn.
                _createdOn = DBValueToCLRConverter.ToDateTime(row["CreatedOn"], AppContext.CurrentDate);
            }

            if (!IsNew)
            {
                _modifierId = DBValueToCLRConverter.ToInt(row["LastModifiedById"]);
                _modifierName = DBValueToCLRConverter.ToString(row["LastModifiedBy"]);
                // AppContext.CurrentDate is likewise the fallback value for LastModifiedOn.
                _modifiedOn = DBValueToCLRConverter.ToDateTime(row["LastModifiedOn"], AppContext.CurrentDate);
            }
        }

        private void MOPModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Type" )
                if(Type!="CSH")
                {
                }
        }

        /// <summary>
        /// Queries Max(DisplayOrder) and returns one more than it, so a maximum of 7 yields 8. When
        /// no row comes back, the count starts from 0 and the result is 1.
        /// </summary>
        private int GetMaxDisplayOrder()
        {
            int displayorder = 0;
            DataSet ds = _DAL.GetMOPs(new ColumnList("Max(DisplayOrder)"), null, null);
            if (ds.Tables[0].Rows.Count > 0)
                displayorder = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0][0]);
            return (displayorder = displayorder + 1);
        }
        #endregion
        #region Fields

        IMOPDataAccess _DAL;
        private int _id;
        private string _name;
        private string _shortCode;
        private string _type;
        private int _currencyId;
        private bool _allowMultiLine;
        private int _displayOrder;
        private bool _isExtinct;
        private bool _isDenoApplicable;
        private bool _isCountApplicable;
        private bool _isSettlementApplicable;      
        private bool _preventOverTendering;  
        private string _blockedPromoTypes; 
       
        /// <summary>
        /// Holds the DataVersion column read in Load.
        /// </summary>
        private long _timestamp;
        CurrencyInfo _currency;
        /// <summary>
        /// Set in Load to the same currency id as _currency.
        /// </summary>
        CurrencyInfo _oldCurrency;
        private bool _restrictLoyaltyBenefit;

        /// <summary>
        /// Passed to the module-rights reader in AddObjectAuthorizationRules to find the allowed
        /// roles.
        /// </summary>
        const string ModuleShortCode = "MOP";

        private int _creatorId;
        private string _creatorName;
        private DateTime _createdOn;

        private int _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn;
                private bool _isAllowNegativeValue;
        #region MOPHLD

        private bool WalletTypeMOPIsPresent;
        /// <summary>
        /// Both strings are copied verbatim in Load from the WalletMOPConfig and WalletSiteConfig
        /// columns.
        /// </summary>
        private string _walletmopconfig;
        private string _walletsiteconfig;
        private bool ISWalletTypeMOPPresent = false;
        #endregion
        #endregion
    }
}
