/*
 * Business object for one sales person, holding its fields, validation attributes and
 * authorization rules and moving data to and from the data-access layer resolved in Initialize. In
 * the data-handling overrides, New_Data and Get_Data fill a DataSet whose first row Load copies
 * into the fields, Save_Data writes all fields back and takes the new id, and Delete_Data loads a
 * record and then deletes it by id. The uniqueness checks query the same layer and are called by
 * SalesPersonNumberUnique for the number and by SalesPersonValidator for name and mobile warnings.
 * City changes only through AssignCity, RemoveCity or Load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Types;
using VeldeBex.Validators;
using IXLEDEX.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using IXLEDEX.SalesPerson.Business.Validators;
using AppContext = VeldeBex.AppContext;
using Types = NPOS.Types;

namespace IXLEDEX.SalesPerson.Business
    {
    /// <summary>
    /// Attaches SalesPersonValidator, which runs the name and mobile duplicate checks against the
    /// whole object.
    /// </summary>
    [SalesPersonValidator]
    public class SalesPersonModel : RootBusinessObjectBase, Types.SalesPerson.ISalesPerson
        {

        #region Member variables

        /// <summary>
        /// Backing fields are filled directly by Load and read by Save_Data; IsNameUnique reads
        /// _fName, _mName and _lName rather than the properties.
        /// </summary>
        bool _isExtinct;
        int _id;
        string _spno;
        string _fName;
        string _mName;
        string _lName;
        string _address1;
        string _address2;
        string _address3;
        string _mobile;
        string _phone1;
        string _phone2;
        string _email;
        string _pin;
        DateTime? _dob;
        string _gender;
        /// <summary>
        /// Value of the DataVersion column, read by Load and handed back unchanged to _DAL.Save.
        /// </summary>
        long _timestamp;
        int _creatorId;
        string _creatorName;
        DateTime _createdOn;
        int _modifierId;
        string _modifierName;
        DateTime _modifiedOn;
        CityInfo _city;

        /// <summary>
        /// Resolved in Initialize; every data-handling and uniqueness method uses it.
        /// </summary>
        Types.SalesPerson.ISalesPersonDataAccess _DAL;
        /// <summary>
        /// Module code under which the rights reader looks up the roles for create, get, edit and
        /// delete.
        /// </summary>
        private const string ModuleShortCode = "SalesPerson";
        #endregion

        #region Object Creation

        protected override void Initialize()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<Types.SalesPerson.ISalesPersonDataAccess>();
        }
        #endregion

        #region Public
        public int SalesPersonId
            {
            get { return GetProperty<int>("SalesPersonId", _id, 0); }
            }

        /// <summary>
        /// The number must be 1 to 20 characters and pass the space check and the
        /// SalesPersonNumberUnique database check.
        /// </summary>
        [VeldeBex.Validators.ContainingSpaceValidator(MessageTemplateResourceType = typeof(Globalization.Contents), MessageTemplateResourceName = "Generic_ContainingSpaces")]
        [StringLengthValidator(1, 20, MessageTemplateResourceType = typeof(Globalization.Contents), MessageTemplateResourceName = "Generic_RequiredStringLength")]
        [SalesPersonNumberUnique(MessageTemplateResourceType = typeof(Contents), MessageTemplateResourceName = "Generic_UniqueName", Tag = "Sales person name") ]

        public string SalesPersonNumber
            {
            get { return GetProperty<string>("SalesPersonNumber", _spno, ""); }
            set { SetProperty<string>("SalesPersonNumber", ref _spno, value); }
            }

        /// <summary>
        /// First name is required, 1 to 50 characters, with the leading/trailing space check; the
        /// middle name below may be empty.
        /// </summary>
        [LeadingTrailingSpacesValidator(MessageTemplateResourceType = typeof(Globalization.Contents), MessageTemplateResourceName = "Generic_LeadingTrailingSpaces")]
        [StringLengthValidator(1, 50, MessageTemplateResourceType = typeof(Globalization.Contents), MessageTemplateResourceName = "Generic_RequiredStringLength")]
        public string SalesPersonFName
            {
            get { return GetProperty<string>("SalesPersonFName", _fName, ""); }
            set { SetProperty<string>("SalesPersonFName", ref _fName, value); }
            }

        [StringLengthValidator(0, 50, MessageTemplateResourceType = typeof(Globalization.Contents), MessageTemplateResourceName = "Generic_NullableStringLength")]
        public string SalesPersonMName
            {
            get { return GetProperty<string>("SalesPersonMName", _mName, ""); }
            set { SetProperty<string>("SalesPersonMName", ref _mName, value); }
            }

        [LeadingTrailingSpacesValidator(MessageTemplateResourceType = typeof(Globalization.Contents), MessageTemplateResourceName = "Generic_LeadingTrailingSpaces")]
        [StringLengthValidator(1, 50, MessageTemplateResourceType = typeof(Globalization.Contents), MessageTemplateResourceName = "Generic_RequiredStringLength")]
        public string SalesPersonLName
            {
            get { return GetProperty<string>("SalesPersonLName", _lName, ""); }
            set { SetProperty<string>("SalesPersonLName", ref _lName, value); }
            }

        [StringLengthValidator(0, 100, MessageTemplateResourceType = typeof(Globalization.Contents), MessageTemplateResourceName = "Generic_NullableStringLength")]
        public string Address1
            {
            get { return GetProperty<string>("Address1", _address1, ""); }
            set { SetProperty<string>("Address1", ref _address1, value); }
            }

        [StringLengthValidator(0, 100, MessageTemplateResourceType = typeof(Globalization.Contents), MessageTemplateResourceName = "Generic_NullableStringLength")]
        public string Address2
            {
            get { return GetProperty<string>("Address2", _address2, ""); }
            set { SetProperty<string>("Address2", ref _address2, value); }
            }

        [StringLengthValidator(0, 100, MessageTemplateResourceType = typeof(Globalization.Contents), MessageTemplateResourceName = "Generic_NullableStringLength")]
        public string Address3
            {
            get { return GetProperty<string>("Address3", _address3, ""); }
            set { SetProperty<string>("Address3", ref _address3, value); }
            }

        /// <summary>
        /// The setter is private: callers change the city through AssignCity or RemoveCity, which
        /// also raise the change notification.
        /// </summary>
        public CityInfo City
            {
            get { return GetProperty<CityInfo>("City", _city, null); }
            private set { SetProperty<CityInfo>("City", ref _city, value); }
            }

        [StringLengthValidator(0, 12, MessageTemplateResourceType = typeof(Globalization.Contents), MessageTemplateResourceName = "Generic_NullableStringLength")]
        public string PIN
            {
            get { return GetProperty<string>("PIN", _pin, ""); }
            set { SetProperty<string>("PIN", ref _pin, value); }
            }

        [StringLengthValidator(0, 15, MessageTemplateResourceType = typeof(Globalization.Contents), MessageTemplateResourceName = "Generic_NullableStringLength")]
        public string Phone1
            {
            get { return GetProperty<string>("Phone1", _phone1, ""); }
            set { SetProperty<string>("Phone1", ref _phone1, value); }
            }

        [StringLengthValidator(0, 15, MessageTemplateResourceType = typeof(Globalization.Contents), MessageTemplateResourceName = "Generic_NullableStringLength")]
        public string Phone2
            {
            get { return GetProperty<string>("Phone2", _phone2, ""); }
            set { SetProperty<string>("Phone2", ref _phone2, value); }
            }

        [StringLengthValidator(0, 15, MessageTemplateResourceType = typeof(Globalization.Contents), MessageTemplateResourceName = "Generic_NullableStringLength")]
        public string Mobile
            {
            get { return GetProperty<string>("Mobile", _mobile, ""); }
            set { SetProperty<string>("Mobile", ref _mobile, value); }
            }

        [ValidatorComposition(CompositionType.Or, MessageTemplateResourceType = typeof(Contents), MessageTemplateResourceName = "SalesPerson_Email_Format")]
        [StringLengthValidator(0)]
        [RegexValidator(@"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*")]
        public string Email
            {
            get { return GetProperty<string>("Email", _email, ""); }
            set { SetProperty<string>("Email", ref _email, value); }
            }

        public DateTime? DOB
            {
            get { return GetProperty("DOB", _dob); }
            set { SetProperty("DOB", ref _dob, value); }
            }

        public string Gender
            {
            get { return GetProperty("Gender", _gender, ""); }
            set { SetProperty("Gender", ref _gender, value); }
            }

        public bool IsExtinct
            {
            get { return GetProperty("IsExtinct", _isExtinct, false); }
            set { SetProperty("IsExtinct", ref _isExtinct, value); }
            }
        #endregion

        #region Public Methods
        /// <summary>
        /// Guard rejects a null or empty name before the lookup; a name CityInfo.Get does not find
        /// throws BLLException with the SalesPerson_InvalidCity text filled with that name, and
        /// City is left unchanged.
        /// </summary>
        public void AssignCity(string cityName)
            {
            Guard.ArgumentNotNullOrEmptyString(cityName, "CityName");

            CityInfo _cityFound = null;

            _cityFound = VeldeBex.Types.CityInfo.Get(cityName);

            if (_cityFound.HasValue)
                City = _cityFound;
            else
                throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("SalesPerson_InvalidCity"), cityName));


            // Raised explicitly after a successful assignment; it is not reached when the lookup
            // fails.
            this.OnPropertyChanged("City");
            }

        /// <summary>
        /// Resets the existing CityInfo in place instead of replacing it, so City must already be
        /// non-null; Load sets it from CityInfo.Get on each load.
        /// </summary>
        public void RemoveCity()
            {
            City.Reset();
            this.OnPropertyChanged("City");
            }

        /// <summary>
        /// Decides from the count of rows with this number: none means unique, more than one means
        /// a duplicate, and exactly one is unique only when its SalesPersonId equals currentId, the
        /// row being edited. Example: editing id 7 and finding only id 7 gives true; finding id 3
        /// gives false. A new object loaded from the blank row has id 0, so any match counts as a
        /// duplicate.
        /// </summary>
        public bool IsSalesPersonNumberUnique(string salesPersonNumberToCheck, int currentId)
            {
            bool _unique = true;

            // The value sits inside quotes in the filter text, so EscapeSqlLiteral doubles
            // embedded quotes: O'Neil becomes 'O''Neil'.
            DataSet _entitesFound = _DAL.GetSalesPersons(null, new FilterCriteria("SpNo = '" + EscapeSqlLiteral(salesPersonNumberToCheck) + "'"), null);

            if (_entitesFound.Tables[0].Rows.Count == 0)
                    _unique = true;
            else if (_entitesFound.Tables[0].Rows.Count > 1)
                    _unique = false;
            else if (_entitesFound.Tables[0].Rows.Count == 1)
                    if (currentId != DBValueToCLRConverter.ToInt(_entitesFound.Tables[0].Rows[0]["SalesPersonId"], 0))
                        _unique = false;
                    else
                        _unique = true;
            else
                    _unique = false;

            return _unique;
            }

        /// <summary>
        /// Same row-count rule as IsSalesPersonNumberUnique, but the query goes through
        /// CheckMobileNumberUnique and errorMsg is always assigned: empty when unique, otherwise a
        /// resource heading followed by one line per matching person.
        /// </summary>
        public bool IsMobileNumberUnique(string mobileNumberToCheck, int salesPersonId, out string errorMsg)
            {
            bool _unique = true;
            errorMsg = "";
            
            DataSet _entitesFound = _DAL.CheckMobileNumberUnique(null, new FilterCriteria("Mobile = '" + EscapeSqlLiteral(mobileNumberToCheck) + "'"), null);

            if (_entitesFound.Tables[0].Rows.Count == 0)
                _unique = true;
            else if (_entitesFound.Tables[0].Rows.Count > 1)
                _unique = false;
            else if (_entitesFound.Tables[0].Rows.Count == 1)
                if (salesPersonId != DBValueToCLRConverter.ToInt(_entitesFound.Tables[0].Rows[0]["SalesPersonId"], 0))
                    _unique = false;
                else
                    _unique = true;
            else
                _unique = false;

            if (!_unique)
                {
                errorMsg = AppContext.ResourceManager.GetString("SalesPerson_MobileNoUnique") + "\n\n";
                // Rows for the person being checked are skipped, so the message lists only the
                // other holders of the mobile number, each with number and first, middle and last
                // names.
                foreach (DataRow _items in _entitesFound.Tables[0].Rows)
                    {
                    if (DBValueToCLRConverter.ToInt(_items["SalesPersonId"], 0) != salesPersonId)
                        {
                        errorMsg += "Sales Person No.: " + _items["SpNo"] + "    Name: " + _items["FName"] + " " + _items["MName"] + " " + _items["LName"] + "\n";
                        }
                    }
                }

            return _unique;
            }
        /// <summary>
        /// Checks whether another sales person has the same first, middle and last name, using the
        /// current field values and the same row-count rule as the other checks. An empty first
        /// name returns true without any query.
        /// </summary>
        public bool IsNameUnique(int currentId)
            {
            bool _unique = true;
            string _criteria = "";

            //Check for empty sales person name
            if (string.IsNullOrEmpty(_fName))
                return true;

            // With AppIsCaseSensitive set, both sides of each comparison are wrapped in Upper so
            // names differing only in case match; otherwise plain equality is used. An empty
            // middle or last name is matched with "is null" rather than an empty string. Example,
            // second branch: Ann, empty, Lee gives FName = 'Ann' and MName is null and
            // LName='Lee'.
            if (AppContext.AppIsCaseSensitive)
                {
                if (!string.IsNullOrEmpty(_mName))
                    _criteria = "Upper(FName) = Upper('" + EscapeSqlLiteral(SalesPersonFName) + "') and Upper(MName) =Upper('" + EscapeSqlLiteral(_mName) + "')";
                else
                    _criteria = "Upper(FName) = Upper('" + EscapeSqlLiteral(SalesPersonFName) + "') and MName is null";

                if (!string.IsNullOrEmpty(_lName))
                    _criteria += " and Upper(LName)=Upper('" + EscapeSqlLiteral(_lName) + "')";
                else
                    _criteria += " and LName is null";
                }
            else
                {
                if (!string.IsNullOrEmpty(_mName))
                    _criteria = "FName = '" + EscapeSqlLiteral(SalesPersonFName) + "' and MName ='" + EscapeSqlLiteral(_mName) + "'";
                else
                    _criteria = "FName = '" + EscapeSqlLiteral(SalesPersonFName) + "' and MName is null";

                if (!string.IsNullOrEmpty(_lName))
                    _criteria += " and LName='" + EscapeSqlLiteral(_lName) + "'";
                else
                    _criteria += " and LName is null";
                }

            DataSet _entitesFound = _DAL.GetSalesPersons(null, new FilterCriteria(_criteria), null);

            if (_entitesFound.Tables[0].Rows.Count == 0)
                _unique = true;
            else if (_entitesFound.Tables[0].Rows.Count > 1)
                _unique = false;
            else if (_entitesFound.Tables[0].Rows.Count == 1)
                if (currentId != DBValueToCLRConverter.ToInt(_entitesFound.Tables[0].Rows[0]["SalesPersonId"], 0))
                    _unique = false;
                else
                    _unique = true;
            else
                _unique = false;

            return _unique;
            }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Returns the City column for cities matching criteria, passed through InsertBlankRow
        /// before it is handed back.
        /// </summary>
        public DataSet GetCities(FilterCriteria criteria)
            {
            return VeldeBex.Utilities.InsertBlankRow( _DAL.GetCities(new ColumnList(new string[] {"City"}),criteria));
            }

        public bool IsCentrallyManaged()
            {
            return _DAL.IsCentrallyManaged();
            }

        /// <summary>
        /// Doubles single quotes for values placed inside quoted filter text; null stays null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
            {
            return value == null ? null : value.Replace("'", "''");
            }
        #endregion

        #region Creation / Modification Tracking
        /// <summary>
        /// Audit values: Load fills them only for existing records, and Save_Data passes them to
        /// the data layer.
        /// </summary>
        public int CreatorId
            {
            get { return GetProperty<int>("CreatorId", _creatorId, 0); }
            set { SetProperty<int>("CreatorId", ref _creatorId, value); }
            }

        public string CreatorName
            {
            get { return GetProperty<string>("CreatorName", _creatorName, ""); }
            set { SetProperty<string>("CreatorName", ref _creatorName, value); }
            }

        public DateTime CreatedOn
            {
            get { return GetProperty<DateTime>("CreatedOn", _createdOn, AppContext.CurrentDate); }
            set { SetProperty<DateTime>("CreatedOn", ref _createdOn, value); }
            }

        public int ModifierId
            {
            get { return GetProperty<int>("ModifierId", _modifierId, 0); }
            set { SetProperty<int>("ModifierId", ref _modifierId, value); }
            }

        public string ModifierName
            {
            get { return GetProperty<string>("ModifierName", _modifierName, ""); }
            set { SetProperty<string>("ModifierName", ref _modifierName, value); }
            }

        public DateTime ModifiedOn
            {
            get { return GetProperty<DateTime>("ModifiedOn", _modifiedOn, AppContext.CurrentDate); }
            set { SetProperty<DateTime>("ModifiedOn", ref _modifiedOn, value); }
            }

        #endregion

        #region Authorization Rules

        protected override void  AddMemberAuthorizationRulesForType()
        {
        }
        
        /// <summary>
        /// When the data layer reports the site as centrally managed, each instance is marked
        /// read-only with the given message; the same check is exposed as IsCentrallyManaged.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
            {
            if(_DAL.IsCentrallyManaged())
                {
                AuthorizationRules.InstanceMarkReadOnly(string.Format("This site is cetrally managed. Sales person can not be modified"));
                }

            }

        /// <summary>
        /// Registers for this type the role names the rights reader returns for the SalesPerson
        /// module in each of the four operations: create, get, edit and delete.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
            {
            IModuleRightsReader _currentUserRightsReader = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();

            //Get all roles who are allowed to create
            List<string> _createAllowedRoles = _currentUserRightsReader.GetCreateAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowCreate(typeof(SalesPersonModel), _createAllowedRoles.ToArray());

            //Get all roles who are allowed to get
            List<string> _getAllowedRoles = _currentUserRightsReader.GetGetAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowGet(typeof(SalesPersonModel), _getAllowedRoles.ToArray());

            //Get all roles who are allowed to edit
            List<string> _editAllowedRoles = _currentUserRightsReader.GetEditAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowEdit(typeof(SalesPersonModel), _editAllowedRoles.ToArray());

            //Get all roles who are allowed to delete
            List<string> _deleteAllowedRoles = _currentUserRightsReader.GetDeleteAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowDelete(typeof(SalesPersonModel), _deleteAllowedRoles.ToArray());
            }
        #endregion

        #region Data Handling

        /// <summary>
        /// The filter 1 = 2 matches no row, so the query returns an empty table with the full
        /// column layout; when IsNew, Get_Data adds one blank row and Load reads defaults from it
        /// (id 0, empty strings, gender M).
        /// </summary>
        protected override void New_Data()
            {
            Get_Data(new FilterCriteria("1 = 2"));
            }

        protected override void Get_Data(FilterCriteria criteria)
            {
            DataSet _sp = _DAL.GetSalesPersons(null, criteria, null);

            // Load always reads Rows[0], so for an existing object the criteria must match at
            // least one row; for a new one the added blank row supplies it.
            if (IsNew)
                {
                DataRow _adjustmentElement = _sp.Tables[0].NewRow();
                _sp.Tables[0].Rows.Add(_adjustmentElement);
                }

            Load(_sp);
            }

        protected override DataSet Get_List(VeldeBex.Core.ColumnList columns, FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder)
            {
            return _DAL.GetSalesPersons(columns, criteria, sortOrder);
            }

        /// <summary>
        /// Loads the matching record first so SalesPersonId holds its id, then deletes by that id.
        /// </summary>
        protected override void Delete_Data(FilterCriteria criteria)
            {
            Get_Data(criteria);

            _DAL.Delete(SalesPersonId);
            }

        protected override void Save_Data()
            {
            int _saved;
            int? _cityId = null;
            // A city without a value is saved as a null city id.
            if (City.HasValue)
                _cityId = City.CityId;

            // The argument order must match _DAL.Save's parameter list; _timestamp is the
            // DataVersion read by Load.
            _saved = _DAL.Save(_id, SalesPersonNumber, SalesPersonFName,
                SalesPersonMName, SalesPersonLName, Address1, Address2, Address3, _cityId, PIN, Phone1,
                Phone2, Mobile, Email, DOB, Gender, IsExtinct,
                CreatorId, CreatedOn, ModifierId, ModifiedOn, _timestamp);

            // For a new record the returned value becomes the id and a SalesPersonId change is
            // raised; for an existing record the return value is not used.
            if (IsNew)
                {
                _id = _saved;
                this.OnPropertyChanged("SalesPersonId");
                }
            }

        /// <summary>
        /// Copies the first row into the backing fields directly, bypassing the setters; database
        /// nulls become the given defaults, e.g. a null gender becomes M and a null DataVersion
        /// becomes 0.
        /// </summary>
        private void Load(DataSet salesperson)
            {
            DataRow _sd = salesperson.Tables[0].Rows[0];

            _id = DBValueToCLRConverter.ToInt(_sd["SalesPersonId"], 0);
            _spno = DBValueToCLRConverter.ToString(_sd["SpNo"], "");
            _fName = DBValueToCLRConverter.ToString(_sd["FName"], "");
            _mName = DBValueToCLRConverter.ToString(_sd["MName"], "");
            _lName = DBValueToCLRConverter.ToString(_sd["LName"], "");
            _isExtinct = DBValueToCLRConverter.ToBoolean(_sd["IsExtinct"]);
            _address1 = DBValueToCLRConverter.ToString(_sd["Address1"], "");
            _address2 = DBValueToCLRConverter.ToString(_sd["Address2"], "");
            _address3 = DBValueToCLRConverter.ToString(_sd["Address3"], "");
            _pin = DBValueToCLRConverter.ToString(_sd["PIN"], "");
            _phone1 = DBValueToCLRConverter.ToString(_sd["Phone1"], "");
            _phone2 = DBValueToCLRConverter.ToString(_sd["Phone2"], "");
            _mobile = DBValueToCLRConverter.ToString(_sd["Mobile"], "");
            _email = DBValueToCLRConverter.ToString(_sd["Email"], "");
            _dob = DBValueToCLRConverter.ToNullableDateTime(_sd["DOB"]);
            _gender = DBValueToCLRConverter.ToString(_sd["Gender"], "M");
            _timestamp = DBValueToCLRConverter.ToInt64(_sd["DataVersion"], 0);

            // City is resolved by name through CityInfo.Get, as in AssignCity but without its
            // check that a city was found.
            _city = VeldeBex.Types.CityInfo.Get(DBValueToCLRConverter.ToString(_sd["City"], ""));

            // Audit columns are read only for existing records; a new object keeps the field
            // defaults until they are set.
            if (!IsNew)
                {
                _creatorId = DBValueToCLRConverter.ToInt(_sd["CreatedById"], 0);
                _creatorName = DBValueToCLRConverter.ToString(_sd["CreatedBy"], "");
                _createdOn = DBValueToCLRConverter.ToDateTime(_sd["CreatedOn"], AppContext.CurrentDate);
                }

            if (!IsNew)
                {
                _modifierId = DBValueToCLRConverter.ToInt(_sd["LastModifiedById"], 0);
                _modifierName = DBValueToCLRConverter.ToString(_sd["LastModifiedBy"], "");
                _modifiedOn = DBValueToCLRConverter.ToDateTime(_sd["LastModifiedOn"], AppContext.CurrentDate);
                }
            }
        #endregion
        }
    }
