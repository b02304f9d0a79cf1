using System;
using Microsoft.Practices.Unity;
using VeldeBex.Core;
using System.Data;
using VeldeBex;
using NPOS.Types.Discount;
using VeldeBex.Security;
using System.Collections.Generic;
using VeldeBex.Types;
using System.Resources;
using System.ComponentModel;

namespace IXLEDEX.Discount.Business
{
    /// <summary>
    /// A BusinessObject implementation for the IDiscountModel object.
    /// </summary>
    public class DiscountModel : RootBusinessObjectBase, IDiscountModel
    {
        #region Declarations

        private int _id;
        private string _name;
        private string _basis; //P - percentage, A - Absoute amount
        private string _applicableAt;  //item level (I) or bill level (B)
        private string _appliesToModule; //POSBILL, PURCHASERETURN
        private bool _isChangeableAtPos;
        private bool _isExtinct;
        private decimal _factor;
        private long _timestamp;

        //audit properties
        private int _creatorId;
        private string _creatorName;
        private DateTime _createdOn;
        private int _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn;

        //extended properties
        private decimal? _maxDiscAmt = null;
        private decimal? _minBillValue = null;
        private DiscountCollection.AssortmentListDataTable _discountBlockList = null;
        private IDiscountDataAccess _DAL = null;

        #endregion

        #region Initialization

        //shortcode used for security checks
        private const string ModuleShortCode = "Discount";

        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <remarks>This is an override of the Initialize method in the base class.</remarks>
        protected override void Initialize()
        {
            _DAL = Unity.Instance.Resolve<IDiscountDataAccess>();

            // This handler resets Factor whenever Basis changes, because a percentage value makes
            // no sense as an amount, and the reverse is also true.
            PropertyChanged += DiscountModel_PropertyChanged;

            _discountBlockList = new DiscountCollection.AssortmentListDataTable();
        }

        protected override void OnDispose()
        {
            base.OnDispose();

            // Detaching the handler keeps the disposed object from still responding to its own
            // events.
            PropertyChanged -= DiscountModel_PropertyChanged;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Discount Id.
        /// </summary>
        public int Id
        {
            get { return GetProperty<int>("Id", _id); }
        }

        /// <summary>
        /// Gets or sets the Discount Name.
        /// </summary>
        public string Name
        {
            get { return GetProperty<string>("Name", _name); }
            // Trim means a null assignment throws NullReferenceException before the change is
            // recorded.
            set { SetProperty<string>("Name", ref _name, value.Trim()); }
        }

        /// <summary>
        /// Gets or sets the factor.
        /// </summary>
        public decimal Factor
        {
            get { return GetProperty<decimal>("Factor", _factor); }
            set { SetProperty<decimal>("Factor", ref _factor, value); }
        }

        /// <summary>
        /// Gets or sets the basis.
        /// </summary>
        public string Basis
        {
            get { return GetProperty<string>("Basis", _basis); }
            set { SetProperty<string>("Basis", ref _basis, value); }
        }

        /// <summary>
        /// Gets or sets the applicable level.
        /// </summary>
        public string ApplicableAt
        {
            get { return GetProperty<string>("ApplicableAt", _applicableAt); }
            set { SetProperty<string>("ApplicableAt", ref _applicableAt, value); }
        }

        /// <summary>
        /// Gets or sets the flag whter the disc can be changed in POS.
        /// </summary>
        public bool IsChangeableAtPos
        {
            // The property name string is spelled "IsChageableAtPos". Anything that matches on
            // that name, such as change notification or rules, must use the same spelling.
            get { return GetProperty<bool>("IsChageableAtPos", _isChangeableAtPos); }
            set { SetProperty<bool>("IsChageableAtPos", ref _isChangeableAtPos, value); }
        }

        /// <summary>
        /// Gets or sets the flag if discount is enable.
        /// </summary>
        public bool IsExtinct
        {
            get { return GetProperty<bool>("IsExtinct", _isExtinct); }
            set { SetProperty<bool>("IsExtinct", ref _isExtinct, value); }
        }

        /// <summary>
        /// Gets or sets the module for which the discount applies
        /// </summary>
        public string AppliesToModule
        {
            get { return GetProperty<string>("AppliesToModule", _appliesToModule); }
            set { SetProperty<string>("AppliesToModule", ref _appliesToModule, value); }
        }

        /// <summary>
        /// Gets or sets the Max Disc Amt.
        /// </summary>
        public decimal? MaxDiscAmt
        {
            get { return GetProperty<decimal?>("MaxDiscAmt", _maxDiscAmt); }
            set { SetProperty<decimal?>("MaxDiscAmt", ref _maxDiscAmt, value); }
        }

        /// <summary>
        /// Gets or sets the minimum bill value.
        /// </summary>
        public decimal? MinBillValue
        {
            get { return GetProperty<decimal?>("MinBillValue", _minBillValue); }
            set { SetProperty<decimal?>("MinBillValue", ref _minBillValue, value); }
        }

        /// <summary>
        /// Gets the Discount Block list
        /// </summary>
        public DiscountCollection.AssortmentListDataTable BlockList
        {
            get { return GetProperty<DiscountCollection.AssortmentListDataTable>("BlockList", _discountBlockList); }
        }

        #endregion

        #region Authorization rules

        /// <summary>
        /// Adds the SecurityRules for methods that perform an action
        /// but do not act directly on a property.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
        }

        /// <summary>
        /// Adds the SecurityRules for methods that perform an action on
        /// a defined property for the object.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        /// <summary>
        /// Add object-level authorization rules.
        /// </summary>
        protected static new void AddObjectAuthorizationRules()
        {
            // This is static and resolves the rights reader at type setup, so the Unity container
            // must already be configured by then.
            IModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();

            List<string> roles = moduleRightsReader.GetGetAllowedRoles(ModuleShortCode);

            //define the rule a role must have to read property values
            AuthorizationRules.AllowGet(typeof(DiscountModel), roles.ToArray());

        }

        #endregion

        #region Data Access

        /// <summary>
        /// Loads a new(blank) item.
        /// </summary>
        protected override void New_Data()
        {
            // The always-false filter "1 = 2" returns an empty table that still has the view's
            // columns, so Get_Data can add a blank row with the right schema.
            Get_Data(new FilterCriteria("1 = 2"));
        }

        /// <summary>
        /// Loads the specified item.
        /// </summary>
        /// <param name="criteria">The filter criteria.</param>
        protected override void Get_Data(FilterCriteria criteria)
        {
            // Both queries receive the same criteria, so the filter text must use only column
            // names that exist in both views.
            DataSet discount = _DAL.GetDiscounts(null, criteria, null);
            // The aliases rename the block-list columns to ASSORTMENTID and CALLERID so they match
            // the typed assortment table that Load copies into.
            DataSet discountBlockList = _DAL.GetDiscountBlockList(new ColumnList("DISCOUNTBLOCKLISTID ASSORTMENTID, DISCOUNTID CALLERID, DISCOUNTNAME ,DIVISION,SECTION,DEPARTMENT,ARTICLE,CAT1,CAT2,CAT3,CAT4,CAT5,CAT6,ITEMID,BARCODE"), criteria, null);

            // A new item comes back with no rows, so a blank row is added here; without it Load
            // would fail on Rows[0].
            if (IsNew)
            {
                DataRow newDataRow = discount.Tables[0].NewRow();

                discount.Tables[0].Rows.Add(newDataRow);
            }

            Load(discount, discountBlockList);
        }

        /// <summary>
        /// Proxy to the Data Access Layer to fetch a list of items.
        /// </summary>
        /// <param name="columns">The name(s) of the column(s) to fetch.</param>
        /// <param name="criteria">The filter criteria.</param>
        /// <param name="sortOrder">The sort order.</param>
        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return _DAL.GetDiscounts(columns, criteria, sortOrder);
        }
        #endregion

        #region Helper Methods


        /// <summary>
        /// Loads the data into the object.
        /// </summary>
        /// <param name="discount">A DataSet containing the discount data.</param>
        /// <param name="discountBlockList">A DataSet containing the discount block list.</param>
        private void Load(DataSet discount, DataSet discountBlockList)
        {
            // Only the first row is read. For an existing item the criteria must match at least
            // one row, or this throws.
            DataRow row = discount.Tables[0].Rows[0];

            // The fields are written directly and not through the setters, so loading raises no
            // PropertyChanged and the Basis handler does not reset Factor.
            _id = DBValueToCLRConverter.ToInt(row["DiscountId"], 0);
            _name = DBValueToCLRConverter.ToString(row["DiscountName"], "");
            // These defaults fill the blank row of a new item: percentage basis, level "M", module
            // POSBILL, and a factor of 0.
            _basis = DBValueToCLRConverter.ToString(row["Basis"], "P");
            _applicableAt = DBValueToCLRConverter.ToString(row["ApplicableAt"], "M");
            _appliesToModule = DBValueToCLRConverter.ToString(row["AppliesTo"], "POSBILL");
            _factor = DBValueToCLRConverter.ToDecimal(row["Factor"], 0M);
            _isChangeableAtPos = DBValueToCLRConverter.ToBoolean(row["IsChangeableAtPos"]);
            _isExtinct = DBValueToCLRConverter.ToBoolean(row["IsExtinct"]);
            _timestamp = DBValueToCLRConverter.ToInt64(row["DataVersion"], 0);
            _maxDiscAmt = DBValueToCLRConverter.ToNullableDecimal(row["MaxDiscAmt"]);
            _minBillValue = DBValueToCLRConverter.ToNullableDecimal(row["DiscApplMinBillValue"]);

            // A new item's blank row has no audit values, so the audit fields keep their defaults.
            // Both blocks test the same condition.
            if (!IsNew)
            {
                _creatorId = DBValueToCLRConverter.ToInt(row["CreatedById"], 0);
                _creatorName = DBValueToCLRConverter.ToString(row["CreatedBy"], "");
                // A null date falls back to the application's current date rather than
                // DateTime.MinValue.
                _createdOn = DBValueToCLRConverter.ToDateTime(row["CreatedOn"], VeldeBex.AppContext.CurrentDate);
            }

            if (!IsNew)
            {
                _modifierId = DBValueToCLRConverter.ToInt(row["LastModifiedById"], 0);
                _modifierName = DBValueToCLRConverter.ToString(row["LastModifiedBy"], "");
                _modifiedOn = DBValueToCLRConverter.ToDateTime(row["LastModifiedOn"], VeldeBex.AppContext.CurrentDate);
            }

            // copy assortments
            Utilities.BuildTypedDataTable(_discountBlockList, discountBlockList.Tables[0]);

        }

        private void DiscountModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The match ignores case, and any Basis assignment that raises PropertyChanged clears
            // Factor. Set Basis before Factor, or the factor is lost.
            if (e.PropertyName.ToUpper() == "BASIS")
            {
                // Writing the field directly, and not the Factor setter, avoids a nested property
                // change. The explicit notification then updates bound controls.
                _factor = decimal.Parse("0.00");
                OnPropertyChanged("Factor");
            }
        }

        #endregion
    }
}
