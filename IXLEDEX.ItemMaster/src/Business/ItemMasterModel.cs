using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.ItemMaster;
using System.Collections.Generic;
using Microsoft.Practices.Unity;
using VeldeBex.Security;
using VeldeBex.Security.Business;

namespace IXLEDEX.ItemMaster.Business
{
    /// <summary>
    /// Read-only root property which provides common information about the Item.
    /// </summary>
    public class ItemMasterModel : RootBusinessObjectBase, NPOS.Types.ItemMaster.IItemMasterModel
    {
        #region Business Methods

        #region Common
        IItemMasterDataAccess _DAL;

        #region Product Formation
        string _itemId;
        string _divisionId;
        string _sectionId;
        string _departmentId;
        string _articleId;
        string _divisionName;
        string _sectionName;
        string _departmentName;
        string _articleName;
        string _divisionAlias;
        string _sectionAlias;
        string _departmentAlias;
        string _barCode;
        string _name;
        string _shortCode;
        string _category1;
        string _category2;
        string _category3;
        string _category4;
        string _category5;
        string _category6;
        string _category7;
        string _category8;
        string _description1;
        string _description2;
        string _description3;
        string _description4;
        string _description5;
        string _description6;
        string _hsnCode;
        string _hsnDescription;
        decimal _number1;
        decimal _number2;
        decimal _number3;        
        bool _isInventoryItem;
        #endregion Product Formation

        #region Price Management
        bool _allowPriceChangeInPOS;
        bool _canReadPrice;
        string _UOM;
        string _taxName;
        decimal _saleFactor;
        bool _autoQuantityPopup;
        string _vatCode;
        decimal _MRP;
        decimal _RSP;
        decimal _LRP;
        string _blockSale;
        DateTime _blockSaleBefore;
        DateTime _blockSaleAfter;
        string _blockSaleReason;
        string _negativeStockAlert;
        bool _isPriceIncludesTax;
        string _multipriceActionInPOS;
        bool _isCycleCountInProgress;
        bool _isMetal;
        string _priceTerm;
        string _priceBasis;
        string _metalId;
        decimal _netWeight;
        decimal _grossWeight;
        string _jobCostBasis;
        decimal _jobCostAmt;
        decimal _partQty;
        string _certificateNo;
        decimal _dcount;
        string _dSize;
        decimal _dWeight;
        decimal _dValue;
        string _dDesc;
        decimal _cCount;
        decimal _cWeight;
        decimal _cValue;
        string _cDesc;
        decimal _oCount;
        decimal _oWeight;
        decimal _oValue;
        decimal _scanUnit;
        string _oDesc;
        decimal _otherCharge;
        decimal _priceChangeLimit;
        DateTime _lastModifiedOn;
        DateTime? _lastReceivedOn;
        DateTime? _lastReturnOn;
        DateTime? _lastSaleOn;
        DateTime? _lastAdjustmentOn;
        DateTime? _createdOn;
        /// <summary>
        /// These data set fields are never assigned in this class.
        /// </summary>
        DataSet _item;
        DataSet _division;
        DataSet _section;
        DataSet _department;
        DataSet _article;
        string _posReturnBehaviour;
        /// <summary>
        /// This holds the id read from the item row in Get_Data, and it is empty when the item has
        /// no HSN/SAC master.
        /// </summary>
        string HSNSACMasterId;
        bool _isExtinct;
        #endregion Price Management

        /// <summary>
        /// This code is the key used to look up module rights in AddObjectAuthorizationRules, so
        /// renaming it changes which roles can read items.
        /// </summary>
        const string ModuleShortCode = "ItemMaster";

        /// <summary>
        /// Resolves the data access object, prepares the HSN/SAC tables and reads the price display policy.
        /// </summary>
        protected override void Initialize()
        {
            // The data access object is resolved from the container each time the object is
            // initialized, so every fetch and lookup below goes through whatever
            // IItemMasterDataAccess is registered.
            _DAL = Unity.Instance.Resolve<IItemMasterDataAccess>();
            // Both HSN/SAC tables are created empty here, so HSNSACDetail and HSNSACSlabDetail
            // return empty tables rather than null when the item has no HSN/SAC master.
            _hsnsdet = new HSNSACDetailCollection.HSNSACDetailDataTable();
            _hsnsSlabdet = new HSNSACDetailCollection.HSNSACSlabDetailDataTable();
            // The policy is read once for each object and is not taken from the item row, so
            // CanReadPrice is the same for every item loaded while that policy value holds.
            _canReadPrice = DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("DisplayTransactionRate"));
        }

        #region Member Properties

        /// <summary>
        /// Gets information about Item.
        /// </summary>
        public string ItemId
        {
            get { return GetProperty<string>(nameof(ItemId), _itemId, ""); }
        }
        /// <summary>
        /// Gets information about BarCode.
        /// </summary>
        public string BarCode
        {
            get { return GetProperty<string>(nameof(BarCode), _barCode, ""); }
        }
        /// <summary>
        /// Gets information about Name.
        /// </summary>
        public string Name
        {
            get { return GetProperty<string>(nameof(Name), _name, ""); }
        }
        /// <summary>
        /// Gets information about DivisionId.
        /// </summary>
        public string DivisionId
        {
            get { return GetProperty<string>(nameof(DivisionId), _divisionId, ""); }
        }
        /// <summary>
        /// Gets information about DivisionName.
        /// </summary>
        public string DivisionName
        {
            get { return GetProperty<string>(nameof(DivisionName), _divisionName, ""); }
        }
        /// <summary>
        /// Gets information about DivisionAlias.
        /// </summary>
        public string DivisionAlias
        {
            get { return GetProperty<string>(nameof(DivisionAlias), _divisionAlias, ""); }
        }
        /// <summary>
        /// Gets information about SectionId.
        /// </summary>
        public string SectionId
        {
            get { return GetProperty<string>(nameof(SectionId), _sectionId, ""); }
        }
        /// <summary>
        /// Gets information about SectionName.
        /// </summary>
        public string SectionName
        {
            get { return GetProperty<string>(nameof(SectionName), _sectionName, ""); }
        }
        /// <summary>
        /// Gets information about SectionAlias.
        /// </summary>
        public string SectionAlias
        {
            get { return GetProperty<string>(nameof(SectionAlias), _sectionAlias, ""); }
        }
        /// <summary>
        /// Gets information about DepartmentId.
        /// </summary>
        public string DepartmentId
        {
            get { return GetProperty<string>(nameof(DepartmentId), _departmentId, ""); }
        }
        /// <summary>
        /// Gets information about DepartmentName.
        /// </summary>
        public string DepartmentName
        {
            get { return GetProperty<string>(nameof(DepartmentName), _departmentName, ""); }
        }
        /// <summary>
        /// Gets information about DepartmentAlias.
        /// </summary>
        public string DepartmentAlias
        {
            get { return GetProperty<string>(nameof(DepartmentAlias), _departmentAlias, ""); }
        }
        /// <summary>
        /// Gets information about ShortCode.
        /// </summary>
        public string ShortCode
        {
            get { return GetProperty<string>(nameof(ShortCode), _shortCode, ""); }
        }
        /// <summary>
        /// Gets information about Product Article.
        /// </summary>
        public string ArticleId
        {
            get { return GetProperty<string>(nameof(ArticleId), _articleId, ""); }
        }
        /// <summary>
        /// Gets information about ArticleName.
        /// </summary>
        public string ArticleName
        {
            get { return GetProperty<string>(nameof(ArticleName), _articleName, ""); }
        }
        /// <summary>
        /// Gets information about Category1.
        /// </summary>
        public string Category1
        {
            get { return GetProperty<string>(nameof(Category1), _category1, ""); }
        }
        /// <summary>
        /// Gets information about Category2.
        /// </summary>
        public string Category2
        {
            get { return GetProperty<string>(nameof(Category2), _category2, ""); }
        }
        /// <summary>
        /// Gets information about Category3.
        /// </summary>
        public string Category3
        {
            get { return GetProperty<string>(nameof(Category3), _category3, ""); }
        }
        /// <summary>
        /// Gets information about Category4.
        /// </summary>
        public string Category4
        {
            get { return GetProperty<string>(nameof(Category4), _category4, ""); }
        }
        /// <summary>
        /// Gets information about Category5.
        /// </summary>
        public string Category5
        {
            get { return GetProperty<string>(nameof(Category5), _category5, ""); }
        }
        /// <summary>
        /// Gets information about Category6.
        /// </summary>
        public string Category6
        {
            get { return GetProperty<string>(nameof(Category6), _category6, ""); }
        }
        /// <summary>
        /// Gets information about Category7.
        /// </summary>
        public string Category7
        {
            get { return GetProperty<string>(nameof(Category7), _category7, ""); }
        }
        /// <summary>
        /// Gets information about Category8.
        /// </summary>
        public string Category8
        {
            get { return GetProperty<string>(nameof(Category8), _category8, ""); }
        }
        /// <summary>
        /// Gets information about Description1.
        /// </summary>
        public string Description1
        {
            get { return GetProperty<string>(nameof(Description1), _description1, ""); }
        }
        /// <summary>
        /// Gets information about Description2.
        /// </summary>
        public string Description2
        {
            get { return GetProperty<string>(nameof(Description2), _description2, ""); }
        }
        /// <summary>
        /// Gets information about Description3.
        /// </summary>
        public string Description3
        {
            get { return GetProperty<string>(nameof(Description3), _description3, ""); }
        }
        /// <summary>
        /// Gets information about Description4.
        /// </summary>
        public string Description4
        {
            get { return GetProperty<string>(nameof(Description4), _description4, ""); }
        }
        /// <summary>
        /// Gets information about Description5.
        /// </summary>
        public string Description5
        {
            get { return GetProperty<string>(nameof(Description5), _description5, ""); }
        }
        /// <summary>
        /// Gets information about Description6.
        /// </summary>
        public string Description6
        {
            get { return GetProperty<string>(nameof(Description6), _description6, ""); }
        }           
        /// <summary>
        /// Gets information about Number1.
        /// </summary>
        public decimal Number1
        {
            get { return GetProperty<decimal>(nameof(Number1), _number1, decimal.Zero); }
        }
        /// <summary>
        /// Gets information about Number2.
        /// </summary>
        public decimal Number2
        {
            get { return GetProperty<decimal>(nameof(Number2), _number2, decimal.Zero); }
        }
        /// <summary>
        /// Gets information about Number3.
        /// </summary>

        public decimal Number3
        {
            get { return GetProperty<decimal>(nameof(Number3), _number3, decimal.Zero); }
        }        
        /// <summary>
        /// Maximum retail price of the item.
        /// </summary>
        public decimal MRP
        {
            get { return GetProperty<decimal>(nameof(MRP), _MRP, decimal.Zero); }
        }
        /// <summary>
        /// Regular sale price, Recommended selling price.
        /// </summary>
        public decimal RSP
        {
            get { return GetProperty<decimal>(nameof(RSP), _RSP, decimal.Zero); }
        }
        /// <summary>
        /// Lower Retail Price or Lower Limit RSP.
        /// </summary>
        public decimal LRP
        {
            get { return GetProperty<decimal>(nameof(LRP), _LRP, decimal.Zero); }
        }
        /// <summary>
        /// Behaviour to keep price modifiable.
        /// </summary>
        public bool AllowPriceChangeInPOS
        {
            get { return GetProperty<bool>(nameof(AllowPriceChangeInPOS), _allowPriceChangeInPOS, false); }
        }
        /// <summary>
        /// Gets information about MultiVATTaxName.
        /// </summary>
        public string TaxName
        {
            get { return GetProperty<string>(nameof(TaxName), _taxName, ""); }
        }
        /// <summary>
        /// Gets information about IsPriceIncludesTax.
        /// </summary>
        public bool IsPriceIncludesTax
        {
            get { return GetProperty<bool>(nameof(IsPriceIncludesTax), _isPriceIncludesTax, false); }
        }
        /// <summary>
        /// Gets information about UOM.
        /// </summary>
        public string UOM
        {
            get { return GetProperty<string>(nameof(UOM), _UOM, ""); }
        }
        /// <summary>
        /// Gets information about ScanUnit.
        /// </summary>
        public decimal ScanUnit
        {
            get { return GetProperty<decimal>(nameof(ScanUnit), _scanUnit, decimal.Zero); }
        }
        /// <summary>
        /// Gets information about NegativeStockAlert.
        /// </summary>
        public string NegativeStockAlert
        {
            get { return GetProperty<string>(nameof(NegativeStockAlert), _negativeStockAlert, ""); }
        }

        /// <summary>
        /// Gets information about IsInventoryItem.
        /// </summary>
        public bool IsInventoryItem
        {
            get { return GetProperty<bool>(nameof(IsInventoryItem), _isInventoryItem, false); }
        }
        /// <summary>
        /// Gets Created Date of Item.
        /// </summary>
        public DateTime? CreatedOn
        {
            get { return GetProperty<DateTime?>(nameof(CreatedOn), _createdOn, null); }
        }
        /// <summary>
        /// Gets Date on which Stock is Last Received.
        /// </summary>
        public DateTime? LastReceivedOn
        {
            get { return GetProperty<DateTime?>(nameof(LastReceivedOn), _lastReceivedOn, null); }
        }
        /// <summary>
        /// Gets Date on which Sales are Returned.
        /// </summary>
        public DateTime? LastReturnedOn
        {
            get { return GetProperty<DateTime?>(nameof(LastReturnedOn), _lastReturnOn, null); }
        }
        /// <summary>
        /// Gets Date on which items is last sold.
        /// </summary>
        public DateTime? LastSaleOn
        {
            get { return GetProperty<DateTime?>(nameof(LastSaleOn), _lastSaleOn, null); }
        }
        /// <summary>
        /// Gets Date on which items is last Adjusted.
        /// </summary>
        public DateTime? LastAdjustmentOn
        {
            get { return GetProperty<DateTime?>(nameof(LastAdjustmentOn), _lastAdjustmentOn, null); }
        }
        /// <summary>
        /// Gets Date on which items is last modified.
        /// </summary>
        public DateTime LastModifiedOn
        {
            // The fallback is the current time, so it differs on each read and never returns a
            // fixed default.
            get { return GetProperty<DateTime>(nameof(LastModifiedOn), _lastModifiedOn, DateTime.Now); }
        }
        /// <summary>
        /// Gets whether to Read price while Adding item to Bills.
        /// </summary>
        public bool CanReadPrice
        {
            // The fallback is true, while the stored value comes from the policy setting read in
            // Initialize.
            get { return GetProperty<bool>(nameof(CanReadPrice), _canReadPrice, true); }
        }        
        /// <summary>
        /// Inform about the behaviour of POS System when return is made
        /// </summary>
        public string POSReturnBehaviour
        {
            // "P" is the fallback when no return behaviour is set; Load uses the same default.
            get { return GetProperty<string>(nameof(POSReturnBehaviour), _posReturnBehaviour, "P"); }
        }
        /// <summary>
        /// PriceChangeLimit percentage amount to restrict header customer to change price. 
        /// </summary>
        public decimal PriceChangeLimit
        {
            get { return GetProperty<decimal>(nameof(PriceChangeLimit), _priceChangeLimit, decimal.Zero); }
        }

        public string HSNSACCode
        {
            // The property name passed in is "HSNCode" and not the property's own name, so any
            // member rule set for this property must use that string.
            get { return GetProperty<string>("HSNCode", _hsnCode, ""); }
        }
        public string HSNSACDescription
        {
            // Like HSNSACCode, this property is looked up as "HSNDescription" and not by its own
            // name.
            get { return GetProperty<string>("HSNDescription", _hsnDescription, ""); }
        }
        public HSNSACDetailCollection.HSNSACDetailDataTable HSNSACDetail
        {
            // The default is null, but Initialize always creates this table, so it is empty rather
            // than null when no HSN/SAC data was loaded.
            get { return GetProperty<HSNSACDetailCollection.HSNSACDetailDataTable>(nameof(HSNSACDetail), _hsnsdet, null); }
        }
        public HSNSACDetailCollection.HSNSACSlabDetailDataTable HSNSACSlabDetail
        {
            get { return GetProperty<HSNSACDetailCollection.HSNSACSlabDetailDataTable>(nameof(HSNSACSlabDetail), _hsnsSlabdet, null); }
        }
        HSNSACDetailCollection.HSNSACDetailDataTable _hsnsdet;
        HSNSACDetailCollection.HSNSACSlabDetailDataTable _hsnsSlabdet;

        public bool IsExtinct
        {
            get { return GetProperty<bool>(nameof(IsExtinct), _isExtinct, false); }
        }

        //Business Methods
        /// <summary>
        /// Method to get list of ItemIds matching the search criteria.
        /// </summary>
        /// <param name="columnsToFetch">Collection of coulmns to be fetched</param>
        /// <param name="criteria">Coulmn and Search value to be searched</param>
        /// <param name="order">Order in which result is to be fetched</param>
        public DataSet GetItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            //// Get item list from DataAccessObject based on column and search value
            return _DAL.GetItems(columnsToFetch, criteria, order);
        }

        /// <summary>
        /// Division, section and department lookups pass their arguments straight through and need
        /// no loaded item.
        /// </summary>
        public DataSet GetDivisions(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            //// Get division list from DataAccessObject based on column and search value
            return _DAL.GetDivisions(columnsToFetch, criteria, order);
        }

        public DataSet GetSections(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            //// Get section list from DataAccessObject based on column and search value
            return _DAL.GetSections(columnsToFetch, criteria, order);
        }

        public DataSet GetDepartments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            //// Get department list from DataAccessObject based on column and search value
            return _DAL.GetDepartments(columnsToFetch, criteria, order);
        }

        /// <summary>
        /// Method to get complete information about a item.
        /// </summary>
        /// <param name="barcode">BarCode of the item</param>
        public ItemInfo GetItem(String barcode)
        {
            // The info object is created before the cache check, and it is returned as is.
            ItemInfo info = new ItemInfo();

            // The cache is checked only when the ItemCaching setting reads "true", in any letter
            // case. A missing setting would throw here, and any other value skips the check.
            if (VeldeBex.AppContext.AppSettings.Settings[VeldeBex.AppContext.CustomConfigSettings.POSSettings.ItemCaching].Value.ToUpper() == "TRUE")
            {
                // When caching is on and the item cache is not loaded, this stops the call with a
                // localized message instead of returning an empty result.
                if (!CacheManager.Instance.IsInCache("ItemCache"))
                    throw new BLLException(
                        String.Format(VeldeBex.AppContext.ResourceManager.GetString("ItemMaster_ItemNotLoaded")));                
            }
            // The barcode is not used: the result is always a new, empty ItemInfo unless the cache
            // check above throws.
            return info;
        }
        #endregion Member Properties

        #endregion Common

        /// <summary>
        /// Add metadata for properties
        /// which include CSLA rules, DataAnnotation rules 
        /// and any AssociatedType properties.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
        }

        /// <summary>
        /// Add metadata for properties
        /// which include CSLA rules, DataAnnotation rules 
        /// and any AssociatedType properties for a specific instance.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        /// <summary>
        /// Add AssociatedType authorization permissions (specific to object-level)
        /// such as CanGet, CanAdd
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            // The roles allowed to read are looked up from the module rights for "ItemMaster".
            // Only those roles may fetch this type, and no other access rules are added.
            IModuleRightsReader ObjIModuleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
            // The list is turned into an array for the rule, so an empty list lets no role read
            // this type.
            List<string> RoleNames = ObjIModuleRightsReader.GetGetAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowGet(typeof(ItemMasterModel), RoleNames.ToArray());
        }
        #region Arbitrary Methods

        #endregion Arbitrary Methods
        #region Factory Methods

        /// <summary>
        /// These fields hold the HSN/SAC results between Get_Data and Load. They are assigned only
        /// when a master id is present, so a second fetch on the same instance with no id passes
        /// along the data sets kept from the previous fetch.
        /// </summary>
        DataSet dstHSNSACMaster = null;
        DataSet dstHSNGSTDetail = null;
        DataSet dstHSNSlabWiseDetail = null;
        /// <summary>
        /// For supporting passing of criteria values for search filters.
        /// </summary>
        /// <param name="criteria">Additional parameters required to identify item as NameValueCollection</param>        
        protected override void Get_Data(FilterCriteria criteria)
        {
            // Get item details from DataAccessObject based on ItemId
            DataSet dstItems = _DAL.GetItems(null, criteria, null);

            // Only the first row of the first table is read; when the query returns no rows the
            // id is taken as empty. A
            // missing or null HSNSACMasterId becomes an empty string, which skips every HSN/SAC
            // lookup below.
            HSNSACMasterId = dstItems.Tables[0].Rows.Count > 0 ? DBValueToCLRConverter.ToString(dstItems.Tables[0].Rows[0]["HSNSACMasterId"], "") : "";

            // When the item has no HSN/SAC master, the three HSN data sets stay null, and Load
            // then leaves the HSN code, description and both detail tables untouched.
            if (!String.IsNullOrEmpty(HSNSACMasterId))
            {
                // The id is joined into the filter text as is, so the filter reads, for example,
                // "HSNSACMasterId = 12". The master and the GST detail are filtered the same way,
                // and the slab-wise detail is fetched by the same id.
                dstHSNSACMaster = _DAL.GetHSNMaster(null, new FilterCriteria("HSNSACMasterId = " + HSNSACMasterId), null);
                dstHSNGSTDetail = _DAL.GetHSNSACDetail(null, new FilterCriteria("HSNSACMasterId = " + HSNSACMasterId), null);
                dstHSNSlabWiseDetail = _DAL.GetHSNSACSlabwiseDetail(HSNSACMasterId);
            }

            // A new object gets a blank row added to the fetched table before loading. Load still
            // reads Rows[0], so the blank row is used only when the query returned no rows;
            // otherwise the first fetched item is the one loaded.
            if (IsNew)
            {
                DataRow dr = dstItems.Tables[0].NewRow();
                dstItems.Tables[0].Rows.Add(dr);
                Load(dstItems, dstHSNSACMaster, dstHSNGSTDetail, dstHSNSlabWiseDetail);
            }
            else
            {
                Load(dstItems, dstHSNSACMaster, dstHSNGSTDetail, dstHSNSlabWiseDetail);
            }
        }

        /// <summary>
        /// For supporting passing criteria for filter and page information to limit records
        /// </summary>
        /// <param name="criteria">Criteria for identifying Item as well as filter and paging information</param>
        /// <returns>Data as list of objects </returns>
        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            // The columns, criteria and sort order pass straight to the data access object
            // unchanged.
            DataSet items = _DAL.GetItems(columns, criteria, sortOrder);

            return items;
        }
        /// <summary>
        /// Load copies a single item row into the fields and fills the HSN/SAC tables. It expects
        /// the first table of dstItems to have at least one row and to carry every column named
        /// below; a missing column throws instead of falling back to a default.
        /// </summary>
        void Load(DataSet dstItems, DataSet dstHSNSACMaster, DataSet dstHSNGSTDetail, DataSet dstHSNSlabWiseDetail)
        {
            
            {
                // Only the first row is used, and any further rows are ignored. Null database
                // values become the default given to each converter: "" for text, zero for
                // numbers, null for nullable dates.
                DataRow row = dstItems.Tables[0].Rows[0];
                _itemId = DBValueToCLRConverter.ToString(row["ItemId"], "");
                _barCode = DBValueToCLRConverter.ToString(row["BarCode"], "");
                _name = DBValueToCLRConverter.ToString(row["ItemName"], "");
                _divisionId = DBValueToCLRConverter.ToString(row["DivisionId"], "");
                _divisionName = DBValueToCLRConverter.ToString(row["Division"], "");
                _divisionAlias = DBValueToCLRConverter.ToString(row["DivisionAlias"], "");
                _sectionId = DBValueToCLRConverter.ToString(row["SectionId"], "");
                _sectionName = DBValueToCLRConverter.ToString(row["Section"], "");
                _sectionAlias = DBValueToCLRConverter.ToString(row["SectionAlias"], "");
                _departmentId = DBValueToCLRConverter.ToString(row["DepartmentId"], "");
                _departmentName = DBValueToCLRConverter.ToString(row["Department"], "");
                _departmentAlias = DBValueToCLRConverter.ToString(row["DepartmentAlias"], "");
                _articleId = DBValueToCLRConverter.ToString(row["ArticleId"], "");
                _articleName = DBValueToCLRConverter.ToString(row["Article"], "");
                _isExtinct = DBValueToCLRConverter.ToBoolean(row["IsExtinct"]);

                _category1 = DBValueToCLRConverter.ToString(row["Cat1"], "");
                _category2 = DBValueToCLRConverter.ToString(row["Cat2"], "");
                _category3 = DBValueToCLRConverter.ToString(row["Cat3"], "");
                _category4 = DBValueToCLRConverter.ToString(row["Cat4"], "");
                _category5 = DBValueToCLRConverter.ToString(row["Cat5"], "");
                _category6 = DBValueToCLRConverter.ToString(row["Cat6"], "");
                _category7 = DBValueToCLRConverter.ToString(row["Cat7"], "");
                _category8 = DBValueToCLRConverter.ToString(row["Cat8"], "");
                _description1 = DBValueToCLRConverter.ToString(row["Desc1"], "");
                _description2 = DBValueToCLRConverter.ToString(row["Desc2"], "");
                _description3 = DBValueToCLRConverter.ToString(row["Desc3"], "");
                _description4 = DBValueToCLRConverter.ToString(row["Desc4"], "");
                _description5 = DBValueToCLRConverter.ToString(row["Desc5"], "");
                _description6 = DBValueToCLRConverter.ToString(row["Desc6"], "");
                _number1 = DBValueToCLRConverter.ToDecimal(row["Num1"], decimal.Zero);
                _number2 = DBValueToCLRConverter.ToDecimal(row["Num2"], decimal.Zero);
                _number3 = DBValueToCLRConverter.ToDecimal(row["Num3"], decimal.Zero);
                _MRP = DBValueToCLRConverter.ToDecimal(row["MRP"], decimal.Zero);
                _RSP = DBValueToCLRConverter.ToDecimal(row["RSP"], decimal.Zero);
                _LRP = DBValueToCLRConverter.ToDecimal(row["LRP"], decimal.Zero);
                _allowPriceChangeInPOS = DBValueToCLRConverter.ToBoolean(row["AllowPriceChangeInPOS"]);
                _taxName = DBValueToCLRConverter.ToString(row["VatDesc"], "");
                _isPriceIncludesTax = DBValueToCLRConverter.ToBoolean(row["IsPriceIncludesTax"]);
                _UOM = DBValueToCLRConverter.ToString(row["UOM"], "");
                // The SaleFactor column fills _scanUnit, which backs ScanUnit. _saleFactor is
                // never assigned here, and several other fields, such as the metal, weight and
                // block-sale values, are not loaded by this method either.
                _scanUnit = DBValueToCLRConverter.ToDecimal(row["SaleFactor"], decimal.Zero);
                _negativeStockAlert = DBValueToCLRConverter.ToString(row["NegativeStockAlert"], "");
                _isInventoryItem = DBValueToCLRConverter.ToBoolean(row["IsInventoryItem"]);
                // The activity dates stay null when the column is null, so callers can tell an
                // event that never happened from a real date.
                _createdOn = DBValueToCLRConverter.ToNullableDateTime(row["Generated"]);
                _lastReceivedOn = DBValueToCLRConverter.ToNullableDateTime(row["LastReceive"]);
                _lastReturnOn = DBValueToCLRConverter.ToNullableDateTime(row["LastReturn"]);
                _lastAdjustmentOn = DBValueToCLRConverter.ToNullableDateTime(row["LastAdjustment"]);
                _lastSaleOn = DBValueToCLRConverter.ToNullableDateTime(row["LastSale"]);
                // A null LastModifiedOn becomes the time of loading, so the value cannot tell an
                // unknown modification time apart from a recent one.
                _lastModifiedOn = DBValueToCLRConverter.ToDateTime(row["LastModifiedOn"], DateTime.Now);
                // A null return behaviour falls back to "P", the same default that the
                // POSReturnBehaviour property uses.
                _posReturnBehaviour = DBValueToCLRConverter.ToString(row["POSReturnBehavior"], "P");
                _priceChangeLimit = DBValueToCLRConverter.ToDecimal(row["PriceChangeLimit"], decimal.Zero);
                // The GST detail table is built only together with the master. This needs the
                // master set and dstHSNGSTDetail to each hold at least one table, and the master
                // table to hold a row.
                if (dstHSNSACMaster != null)
                {
                    DataRow HSNSACMaster = dstHSNSACMaster.Tables[0].Rows[0];
                    _hsnCode = DBValueToCLRConverter.ToString(HSNSACMaster["HSNSACCode"], "");
                    _hsnDescription = DBValueToCLRConverter.ToString(HSNSACMaster["Description"], "");
                    // The typed table is filled from the untyped result, and the final flag is
                    // passed as true.
                    Utilities.BuildTypedDataTable(_hsnsdet, dstHSNGSTDetail.Tables[0], true);
                }
                // The slab-wise detail is checked on its own, because it comes from a separate
                // call that takes only the id.
                if (dstHSNSlabWiseDetail != null)
                {
                    Utilities.BuildTypedDataTable(_hsnsSlabdet, dstHSNSlabWiseDetail.Tables[0], true);
                }
            }
        }
        #endregion Factory Methods
        #endregion Business Methods
    }
}
