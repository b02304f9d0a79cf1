/*
 * Represents one application user account as a business object. It loads a single user row through
 * the resolved data-access service into private fields and exposes them as validated properties
 * through the base class's GetProperty/SetProperty. Save_Data writes the fields back,
 * re-encrypting the password and running the password rules only when the encrypted value differs
 * from the one loaded. The static helpers CheckPassword, SetPassword and IspasswordExpired read
 * site-level password settings, and the first and last of these refresh the static
 * _isRunningAtParent flag that the length checks depend on. Initialize must run before any
 * data-access or authorization method, because it resolves _DAL and _EncryptionProvider and reads
 * the centrally-managed setting that the instance rules use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VeldeBex.Core;
using System.Security.Principal;
using System.Data;
using System.Globalization;
using VeldeBex;
using VeldeBex.Types.Security;
using VeldeBex.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
using VeldeBex.Validators;
using VeldeBex.Security.Business.Validators;
using System.Text.RegularExpressions;
using System.Threading;
using VeldeBex.Types;

namespace VeldeBex.Security.Business
{
    [AppUserValidator]
    public class AppUserModel : RootBusinessObjectBase, VeldeBex.Types.Security.IAppUser
    {

        #region DAL Initialization

        /// <summary>
        /// Static, so every instance and every static method shares this one value. It stays false
        /// until Initialize, CheckPassword or IspasswordExpired finds a registered parent-child
        /// detection service. If that service is not registered, the flag keeps whatever value it
        /// was last given. It selects the upper password length: 12 when true, 20 otherwise.
        /// </summary>
        static bool _isRunningAtParent = false;
        /// <summary>
        /// Captured once in Initialize. AddMemberAuthorizationRulesForInstance reads it to make an
        /// existing user read-only.
        /// </summary>
        bool _isSiteUserCentrallyManaged = false;
        /// <summary>
        /// The order matters: _DAL is resolved before IsSiteUserCentrallyManaged runs, because that
        /// method queries _DAL when not running at the parent. IsSiteUserCentrallyManaged resolves
        /// the detection service without the IsRegistered check used further down.
        /// </summary>
        protected override void Initialize()
        {
            _DAL = Unity.Instance.Resolve<IAppUserDataAccess>();
            _EncryptionProvider = Unity.Instance.Resolve<IEncryptionProvider>();
            _isSiteUserCentrallyManaged = IsSiteUserCentrallyManaged();
            if (Unity.Instance.IsRegistered<IParentChildDetectionService>())
            {
                IParentChildDetectionService pdService = Unity.Instance.Resolve<IParentChildDetectionService>();
                // Writes the shared static flag, so the password checks made later in this process
                // use this result.
                _isRunningAtParent = pdService.IsRunningAtParent();
            }
        }

        #endregion

        #region Fields

        bool _isActive;
        bool _isExtinct;
        int _id;
        string _name;
        string _fullName;
        /// <summary>
        /// After Load this holds the decrypted password text, while the field named password holds
        /// the encrypted value read from the database.
        /// </summary>
        string _password;
        string _address1;
        string _address2;
        string _address3;
        string _state;
        string _pin;
        string _phone1;
        string _phone2;
        string _mobile;
        string _email;
        string _empno;
        string _remarks;
        VeldeBex.Types.CityInfo _city;
        byte[] _picture;

        /// <summary>
        /// Loaded from the DataVersion column and passed back to _DAL.Save unchanged, so the data
        /// layer receives the version that was read.
        /// </summary>
        long _timestamp;
        int _creatorId;
        string _creatorName;
        DateTime _createdOn;
        int _modifierId;
        string _modifierName;
        DateTime _modifiedOn;

        VeldeBex.Types.Security.SecurityRoleInfo _roleInfo;
        /// <summary>
        /// Load copies _roleInfo here, so this keeps the role as loaded even after AssignRole
        /// replaces Role.
        /// </summary>
        internal VeldeBex.Types.Security.SecurityRoleInfo _oldRoleInfo; // Set from database as well as save

        IAppUserDataAccess _DAL;
        IEncryptionProvider _EncryptionProvider;

        /// <summary>
        /// Key passed to IModuleRightsReader in AddObjectAuthorizationRules to look up the roles
        /// allowed for each operation.
        /// </summary>
        const string ModuleShortCode = "AppUser";

        /// <summary>
        /// The encrypted LastPasswordChangedOn text as read. Save_Data writes it back unchanged
        /// when the password has not changed.
        /// </summary>
        string _lastPassChangedOn;
        /// <summary>
        /// The encrypted password as stored. Save_Data encrypts Password again and compares the
        /// result with this value, so 'unchanged' is only detected when Encrypt returns the same
        /// text for the same input.
        /// </summary>
        string password;
        /// <summary>
        /// Receives the id returned by _DAL.Save. It is copied into _id only for a new object.
        /// </summary>
        int newUserId;
        #endregion

        #region Business Properties

        public int Id
        {
            // Read-only. Its value comes from Load, or from Save_Data after a new user is
            // inserted.
            get { return GetProperty< int >( "Id", _id, 0 ); }
        }

        /// <summary>
        /// The name may not have leading or trailing spaces and must be 1 to 50 letters, digits or
        /// underscores. For example, "john_doe1" passes and "john.doe" fails. Uniqueness is checked
        /// by a separate attribute.
        /// </summary>
        [LeadingTrailingSpacesValidator( MessageTemplateResourceType = typeof( Contents ), MessageTemplateResourceName = "Generic_LeadingTrailingSpaces" )]
        [RegexValidator("^[A-Za-z0-9_]{1,50}$",
        MessageTemplateResourceType = typeof(Contents), MessageTemplateResourceName = "AppUser_Username_Format", Tag = "50")]
        [UserNameUnique( MessageTemplateResourceType = typeof( Contents ), MessageTemplateResourceName = "Generic_UniqueName", Tag = "Username" )]
        public string Name
        {
            get { return GetProperty< string >( "Name", _name, "" ); }
            set { SetProperty< string >( "Name", ref _name, value ); }
        }

        /// <summary>
        /// Load sets this to the encrypted stored password, and Save_Data passes it to
        /// CheckPassword as the old password.
        /// </summary>
        string _oldPassword;

        /// <summary>
        /// Only the 1 to 20 length and the space rules apply here. Strong-password and
        /// site-specific length rules are applied by CheckPassword during Save_Data.
        /// </summary>
        [StringLengthValidator( 1, 20, MessageTemplateResourceType = typeof( Contents ), MessageTemplateResourceName = "Generic_RequiredStringLength" )]
        [LeadingTrailingSpacesValidator( MessageTemplateResourceType = typeof( Contents ), MessageTemplateResourceName = "Generic_LeadingTrailingSpaces" )]
        public string Password
        {
            get { return GetProperty< string >( "Password", _password, "" ); }
            set { SetProperty< string >( "Password", ref _password, value ); }
        }

        public bool IsActive
        {
            get { return GetProperty< bool >( "IsActive", _isActive, false ); }
            set { SetProperty< bool >( "IsActive", ref _isActive, value ); }
        }

        public bool IsExtinct
        {
            get { return GetProperty< bool >( "IsExtinct", _isExtinct, false ); }
            set { SetProperty< bool >( "IsExtinct", ref _isExtinct, value ); }
        }

        public VeldeBex.Types.Security.SecurityRoleInfo Role
        {
            // The setter is private, so Role changes only through AssignRole, which rejects
            // unknown role ids.
            get { return GetProperty< VeldeBex.Types.Security.SecurityRoleInfo >( "Role", _roleInfo, (VeldeBex.Types.Security.SecurityRoleInfo)null ); }
            private set { SetProperty< VeldeBex.Types.Security.SecurityRoleInfo >( "Role", ref _roleInfo, value ); }
        }

        public VeldeBex.Types.CityInfo City
        {
            // The setter is private, so City changes only through AssignCity, which rejects
            // unknown names, or through RemoveCity.
            get { return GetProperty< VeldeBex.Types.CityInfo >( "City", _city, (VeldeBex.Types.CityInfo)null ); }
            private set { SetProperty< VeldeBex.Types.CityInfo >( "City", ref _city, value ); }
        }

        /// <summary>
        /// The pattern needs 1 to 20 letters, digits or underscores, so "EMP-01" fails because of
        /// the hyphen.
        /// </summary>
        [RegexValidator("^[A-Za-z0-9_]{1,20}$",
        MessageTemplateResourceType = typeof(Contents), MessageTemplateResourceName = "AppUser_Empno_Format", Tag = "20")]
        public string EmpNo
        {
            get { return GetProperty< string >( "EmpNo", _empno, "" ); }
            set { SetProperty< string >( "EmpNo", ref _empno, value ); }
        }

        /// <summary>
        /// Required: 1 to 100 characters.
        /// </summary>
        [StringLengthValidator( 1, 100, MessageTemplateResourceType = typeof( Contents ), MessageTemplateResourceName = "Generic_RequiredStringLength" )]
        public string FullName
        {
            get { return GetProperty< string >( "FullName", _fullName, "" ); }
            set { SetProperty< string >( "FullName", ref _fullName, value ); }
        }

        /// <summary>
        /// Optional: up to 200 characters.
        /// </summary>
        [StringLengthValidator( 0, 200, MessageTemplateResourceType = typeof( Contents ), MessageTemplateResourceName = "Generic_NullableStringLength" )]
        public string Remarks
        {
            get { return GetProperty< string >( "Remarks", _remarks, "" ); }
            set { SetProperty< string >( "Remarks", ref _remarks, value ); }
        }

        #region Contact fields

        /// <summary>
        /// Each of Address1 to Address3 is optional and may be up to 100 characters.
        /// </summary>
        [StringLengthValidator( 0, 100, MessageTemplateResourceType = typeof( Contents ), MessageTemplateResourceName = "Generic_NullableStringLength" )]
        public string Address1
        {
            get { return GetProperty< string >( "Address1", _address1, "" ); }
            set { SetProperty< string >( "Address1", ref _address1, value ); }
        }

        [StringLengthValidator( 0, 100, MessageTemplateResourceType = typeof( Contents ), MessageTemplateResourceName = "Generic_NullableStringLength" )]
        public string Address2
        {
            get { return GetProperty< string >( "Address2", _address2, "" ); }
            set { SetProperty< string >( "Address2", ref _address2, value ); }
        }

        [StringLengthValidator( 0, 100, MessageTemplateResourceType = typeof( Contents ), MessageTemplateResourceName = "Generic_NullableStringLength" )]
        public string Address3
        {
            get { return GetProperty< string >( "Address3", _address3, "" ); }
            set { SetProperty< string >( "Address3", ref _address3, value ); }
        }

        /// <summary>
        /// PIN may be up to 10 characters. Phone1, Phone2 and Mobile below may be up to 15 each.
        /// </summary>
        [StringLengthValidator( 0, 10, MessageTemplateResourceType = typeof( Contents ), MessageTemplateResourceName = "Generic_NullableStringLength" )]
        public string PIN
        {
            get { return GetProperty< string >( "PIN", _pin, "" ); }
            set { SetProperty< string >( "PIN", ref _pin, value ); }
        }

        [StringLengthValidator( 0, 15, MessageTemplateResourceType = typeof( Contents ), MessageTemplateResourceName = "Generic_NullableStringLength" )]
        public string Phone1
        {
            get { return GetProperty< string >( "Phone1", _phone1, "" ); }
            set { SetProperty< string >( "Phone1", ref _phone1, value ); }
        }

        [StringLengthValidator( 0, 15, MessageTemplateResourceType = typeof( Contents ), MessageTemplateResourceName = "Generic_NullableStringLength" )]
        public string Phone2
        {
            get { return GetProperty< string >( "Phone2", _phone2, "" ); }
            set { SetProperty< string >( "Phone2", ref _phone2, value ); }
        }

        [StringLengthValidator( 0, 15, MessageTemplateResourceType = typeof( Contents ), MessageTemplateResourceName = "Generic_NullableStringLength" )]
        public string Mobile
        {
            get { return GetProperty< string >( "Mobile", _mobile, "" ); }
            set { SetProperty< string >( "Mobile", ref _mobile, value ); }
        }

        /// <summary>
        /// Or composition: the single-argument StringLengthValidator sets an upper bound of 0, so
        /// an empty Email passes through that branch. Any other value must match the regex. The
        /// regex is not anchored, so a value that contains a matching address anywhere in it
        /// passes.
        /// </summary>
        [ValidatorComposition( Microsoft.Practices.EnterpriseLibrary.Validation.CompositionType.Or, MessageTemplateResourceType = typeof( Contents ), MessageTemplateResourceName = "AppUser_Email_Format" )]
        [StringLengthValidator( 0 )]
        [RegexValidator( @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" )]
        public string Email
        {
            get { return GetProperty< string >( "Email", _email, "" ); }
            set { SetProperty< string >( "Email", ref _email, value ); }
        }

        #endregion

        /// <summary>
        /// Raw image bytes. The default is null and no validator applies.
        /// </summary>
        public byte[] Picture
        {
            get { return GetProperty< byte[] >( "Picture", _picture, (byte[])null ); }
            set { SetProperty< byte[] >( "Picture", ref _picture, value ); }
        }

        #endregion

        #region helper method

        #region ChangePassword

        /// <summary>
        /// Runs the checks in a fixed order: refresh the parent flag, read the site settings,
        /// confirm that new and confirmation match, reject a new password equal to the old one,
        /// then apply either the strong rule or the length-only rule. Every path that does not
        /// throw BLLException returns true. userName is not read.
        /// </summary>
        public static bool CheckPassword(string userName, string oldPassword, string newPassword, string confirmPassword)
        {
            bool result = false;
            string IsStrongPassEnforced = "";

            // Refreshed here because IspasswordValid and IspasswordLengthValid read the static
            // flag.
            if (Unity.Instance.IsRegistered<IParentChildDetectionService>())
            {
                IParentChildDetectionService pdService = Unity.Instance.Resolve<IParentChildDetectionService>();
                _isRunningAtParent = pdService.IsRunningAtParent();
            }

            result = false;
            IAppUserDataAccess _DAL = Unity.Instance.Resolve<IAppUserDataAccess>();
            //load the site level settings on password expiry days in DataSet
            DataSet ds = _DAL.GetPasswordExpiryDays(null, null, null);

            // Reads the first row of the first table, so an empty result throws at Rows[0]. Only
            // "1" or "Y" enforces strong passwords. Any other text, including DBNull converted to
            // "", falls to the length-only rule.
            IsStrongPassEnforced = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["IsStrongPassEnforced"], "");

            // Checked first, so a mismatch is reported even when the password would also fail the
            // strength rules.
            if (newPassword != confirmPassword)
            {
                throw new BLLException(String.Format(AppContext.VeldeBexResourceManager.GetString("Security_ConfirmPassword_DoesnotMatch")));
            }
            // Exact, case-sensitive equality: "Abc" and "abc" count as different passwords.
            if (IsoOldPasswordSameasNewPassword(oldPassword, newPassword))
            {
                throw new BLLException(String.Format(AppContext.VeldeBexResourceManager.GetString("Security_newPassword_cannotbesameas_oldPassword")));
            }
            // Both branches run the same check and differ only in the resource key of the error
            // message. The 12 or 20 limit itself is chosen inside IspasswordValid from
            // _isRunningAtParent.
            if (IsStrongPassEnforced == "1" || IsStrongPassEnforced == "Y") //strong password has to be enforced
            {
                if (_isRunningAtParent)
                {
                    if (!IspasswordValid(newPassword))
                    {
                        throw new BLLException(String.Format(AppContext.VeldeBexResourceManager.GetString("Security_StrongPasswordChecker_ALMEREL")));
                    }
                    result = true; //password is strong
                }
                else
                {
                    if (!IspasswordValid(newPassword))
                    {
                        throw new BLLException(String.Format(AppContext.VeldeBexResourceManager.GetString("Security_StrongPasswordChecker_NPOS")));
                    }
                    result = true; //password is strong
                }
            }
            else
            {
                // As above, the two branches differ only in the message key. The limit is applied
                // inside IspasswordLengthValid.
                if (_isRunningAtParent)
                {
                    if (!IspasswordLengthValid(newPassword))
                    {
                        throw new BLLException(String.Format(AppContext.VeldeBexResourceManager.GetString("Security_PasswordLengthChecker_ALMEREL")));
                    }
                    result = true; //password is strong    
                }
                else
                {
                    if (!IspasswordLengthValid(newPassword))
                    {
                        throw new BLLException(String.Format(AppContext.VeldeBexResourceManager.GetString("Security_PasswordLengthChecker_NPOS")));
                    }
                    result = true; //password is strong
                }
            }
            return result;
        }

        /// <summary>
        /// Verifies the old password by encrypting it and comparing it with the stored encrypted
        /// value, then stores the encrypted new password together with an encrypted change
        /// timestamp. Of the password rules, it applies only the non-empty and no-space checks
        /// itself.
        /// </summary>
        public static bool SetPassword(string userName, string oldPassword, string newPassword)
        {
            IEncryptionProvider _EncryptionProvider = Unity.Instance.Resolve<IEncryptionProvider>();
            Guard.ArgumentNotNullOrEmptyString(oldPassword, "Old password");
            // Only the space character is tested. For example, "a b" is rejected, but a tab is
            // not.
            if (string.IsNullOrEmpty(newPassword) || (newPassword.Contains(" ")))
                throw new BLLException(string.Format(AppContext.VeldeBexResourceManager.GetString("AppUser_Password_SpaceCheck")));
            string userE = Thread.CurrentPrincipal.Identity.Name;

            IAppUserDataAccess _DAL = Unity.Instance.Resolve<IAppUserDataAccess>();

            // Get the user ID for username
            DataSet ds = _DAL.GetUsers(null, new FilterCriteria("UserName = '" + EscapeSqlLiteral(userName) + "'"), null);
            // Uses the first matching row. An unknown userName leaves the table empty, and Rows[0]
            // throws. EscapeSqlLiteral doubles quotes, so O'Brien is sent as O''Brien.
            int userid = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["UserId"], 0);



            // The comparison is made between encrypted forms, so it holds only when Encrypt is
            // repeatable for the same input.
            string encoldpassword = _EncryptionProvider.Encrypt(oldPassword);
            if (DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Password"], "") != encoldpassword)
            {
                throw new BLLException(string.Format(AppContext.VeldeBexResourceManager.GetString("AppUser_Password_OldPasswordIncorrect")));
            }

            string encpassword = _EncryptionProvider.Encrypt(newPassword);

            //Store the current date time in LastPasswordChangedOn
            string LastPasswordChangedOn = _EncryptionProvider.Encrypt(DateTime.Now.ToString("yyyyMMddHHmmss"));

            // Returns exactly what UpdatePassword reports.
            if (_DAL.UpdatePassword(userName, userid, encpassword, LastPasswordChangedOn))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion


        /// <summary>
        /// The id must be a positive integer. SecurityRoleInfo.Get resolves it, and a result
        /// without a value throws BLLException with the id in the message. OnPropertyChanged is
        /// raised explicitly after the private setter.
        /// </summary>
        public void AssignRole(int roleId)
        {
            Guard.ArgumentMustBePositiveInteger(roleId, "roleId");

            VeldeBex.Types.Security.SecurityRoleInfo roleInfo = VeldeBex.Types.Security.SecurityRoleInfo.Get(roleId);
            if (roleInfo.HasValue)
                Role = roleInfo;
            else
                throw new BLLException(String.Format(AppContext.VeldeBexResourceManager.GetString("AppUser_InvalidRole"), roleId));

            OnPropertyChanged("Role");
        }


        /// <summary>
        /// The name must be non-empty. An unknown name throws BLLException with the name in the
        /// message. Otherwise City is replaced and a change notification is raised.
        /// </summary>
        public void AssignCity(string cityName)
        {
            Guard.ArgumentNotNullOrEmptyString(cityName, "CityName");

            VeldeBex.Types.CityInfo cityInfo = null;
            cityInfo = VeldeBex.Types.CityInfo.Get(cityName);

            if (cityInfo.HasValue)
                City = cityInfo;
            else
                throw new BLLException(String.Format(AppContext.VeldeBexResourceManager.GetString("AppUser_InvalidCity"), cityName));
            OnPropertyChanged("City");
        }

        /// <summary>
        /// Calls Reset on the current City object instead of assigning a new one. Save_Data sends a
        /// null city id whenever City.HasValue is false.
        /// </summary>
        public void RemoveCity()
        {
            City.Reset();
            OnPropertyChanged("City");
        }

        /// <summary>
        /// Returns false only when the current login and the target user are both SYSTEM, compared
        /// case-insensitively through ToUpper, so "system" editing "System" is refused. Every other
        /// pair is decided by the type-level edit rights.
        /// </summary>
        public bool CanEditUser(string userName)
        {
            if (AppContext.User.Identity.Name.ToUpper() == "SYSTEM" && userName.ToUpper() == "SYSTEM")
            {
                return false;
            }
            else
            {
                return AuthorizationRules.CanEditObject(typeof(AppUserModel));
            }

        }
        /// <summary>
        /// Function to Know If Site User is Centrally Managed
        /// </summary>

        public bool IsSiteUserCentrallyManaged()
        {
            // Always false when running at the parent. Otherwise it reads IsCentrallyManaged from
            // the first row of the store data through _DAL, so Initialize's order must keep _DAL
            // resolved first.
            IParentChildDetectionService pdService = Unity.Instance.Resolve<IParentChildDetectionService>();
            if (pdService.IsRunningAtParent())
            {
                return false;
            }
            else
            {
                DataSet ds = _DAL.GetMyStore(new ColumnList("IsCentrallyManaged"), null, null);
                bool value = DBValueToCLRConverter.ToBoolean(ds.Tables[0].Rows[0]["IsCentrallyManaged"]); ;
                return value;
            }
        }

        #region MultiTracking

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
            // The DateTime.Now fallback is evaluated on each read. ModifiedOn below works the same
            // way.
            get { return GetProperty<DateTime>("CreatedOn", _createdOn, DateTime.Now); }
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
            get { return GetProperty<DateTime>("ModifiedOn", _modifiedOn, DateTime.Now); }
            set { SetProperty<DateTime>("ModifiedOn", ref _modifiedOn, value); }
        }


        #endregion

        #endregion

        /// <summary>
        /// Compares the current thread principal's name with Name using ordinal, case-sensitive ==.
        /// reason stays empty when the action is allowed. CanDemoteUser and CanExtinctUser follow
        /// the same pattern with their own message keys.
        /// </summary>
        public bool CanDeactivateUser(out string reason)
        {
            reason = "";
            bool can = true;

            if (Thread.CurrentPrincipal.Identity.Name == this.Name)
            {
                reason = AppContext.VeldeBexResourceManager.GetString("AppUser_CannotDeactivate_Self");
                can = false;
            }

            return can;
        }

        public bool CanDemoteUser(out string reason)
        {
            reason = "";
            bool can = true;

            if (Thread.CurrentPrincipal.Identity.Name == this.Name)
            {
                reason = AppContext.VeldeBexResourceManager.GetString("AppUser_CannotDemote_Self");
                can = false;
            }

            return can;
        }

        public bool CanExtinctUser(out string reason)
        {
            reason = "";
            bool can = true;

            if (Thread.CurrentPrincipal.Identity.Name == this.Name)
            {
                reason = AppContext.VeldeBexResourceManager.GetString("AppUser_CannotExtinct_Self");
                can = false;
            }

            return can;
        }


        /// <summary>
        /// The self check runs first, so a SYSTEM login deleting itself gets the self message. The
        /// SYSTEM name check is case-insensitive.
        /// </summary>
        public bool CanDeleteUser(out string reason)
        {
            reason = "";
            reason = "";
            bool can = true;

            if (Thread.CurrentPrincipal.Identity.Name == this.Name)
            {
                reason = AppContext.VeldeBexResourceManager.GetString("AppUser_CannotDelete_Self");
                return false;
            }
            else if (Name.ToUpper() == "SYSTEM")
            {
                reason = AppContext.VeldeBexResourceManager.GetString("AppUser_CannotDelete_System");
                return false;
            }
            else
                return can;
        }


        /// <summary>
        /// Returns true when no row matches, or when exactly one row matches and its UserId equals
        /// currentUserId. Two or more matching rows return false. For example, renaming user 7 to
        /// "amy" while the only "amy" row is UserId 7 returns true. A new object with Id 0 against
        /// an existing "amy" row returns false.
        /// </summary>
        public bool IsNameUnique(string nameToCheck, int currentUserId)
        {
            bool result = true;
            nameToCheck = EscapeSqlLiteral(nameToCheck);
            DataSet ds;

            // When AppIsCaseSensitive is true, both sides are upper-cased, so "Amy" and "AMY"
            // collide. Otherwise plain equality is sent, and its case behavior is left to the
            // database.
            if (AppContext.AppIsCaseSensitive)
                ds = _DAL.GetUsers(null, new FilterCriteria("UPPER(UserName) = '" + nameToCheck.ToUpper() + "'"), null);
            else
                ds = _DAL.GetUsers(null, new FilterCriteria("UserName = '" + nameToCheck + "'"), null);

            if (ds.Tables[0].Rows.Count == 0)
                result = true;
            else if (ds.Tables[0].Rows.Count > 1)
                result = false;
            else if (ds.Tables[0].Rows.Count == 1)
            {
                //Is the unique row as same as the the unique row of the current user BO
                if (currentUserId != DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["UserId"], 0))
                    result = false;
                else
                    result = true;
            }
            else
                result = false;

            return result;
        }

        /// <summary>
        /// Uses the same row-count rules as IsNameUnique, applied to the EmployeeNo column.
        /// </summary>
        public bool IsEmpNoUnique(string empnoToCheck, int currentUserId)
        {
            bool result = true;
            // Doubles single quotes the same way EscapeSqlLiteral does, but a null empnoToCheck
            // throws here.
            empnoToCheck = empnoToCheck.Replace("'", "''");

            DataSet ds;

            if (AppContext.AppIsCaseSensitive)
                ds = _DAL.GetUsers(null, new FilterCriteria("UPPER(EmployeeNo) = '" + empnoToCheck.ToUpper() + "'"), null);
            else
                ds = _DAL.GetUsers(null, new FilterCriteria("EmployeeNo = '" + empnoToCheck + "'"), null);

            if (ds.Tables[0].Rows.Count == 0)
                result = true;
            else if (ds.Tables[0].Rows.Count > 1)
                result = false;
            else if (ds.Tables[0].Rows.Count == 1)
            {
                //Is the unique row as same as the the unique row of the current user BO
                if (currentUserId != (int)ds.Tables[0].Rows[0]["UserId"])
                    result = false;
                else
                    result = true;
            }
            else
                result = false;

            return result;
        }

        #region PasswordValidate

        /// <summary>
        /// Function to Check of oldPassword same as NewPassword
        /// </summary>
        public static bool IsoOldPasswordSameasNewPassword(string oldPassword, string newPassword)
        {
            if (newPassword == oldPassword)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Function to Check of newPassword contains valid Password Standards
        /// Strong password contains is atleast contains 8 character with 1 Upper case and lower case and numericchars and nonAlphaChars
        /// NONStrong password contains length should be below 20
        /// </summary>
        public static bool IspasswordValid(string Password)
        {
            // Applies the checks in order: a minimum of 8 characters, a maximum of 12 at the
            // parent or 20 elsewhere, then at least one uppercase letter, one lowercase letter,
            // one digit and one character outside [0-9a-zA-Z._]. For example, "Passw0rd!" passes,
            // while "Passw0rd_" fails because underscore and dot do not count as special
            // characters. A null Password throws at Length.
            int passwordLength = 8;
            int upperCaseCount = 1;
            int lowerCaseCount = 1;
            int specialCharactersCount = 1;
            int nonAlphanumericCount = 1;
            if (Password.Length < passwordLength) return false; // not enough characters in the password

            //check if Strong password is being enforced
            // Strong password is max character is 12 if running at ALMEREL
            if (_isRunningAtParent)
            {
                if (Password.Length > 12) return false;
            }
            else
            {
                if (Password.Length > 20) return false;
            }
            
            if (UpperCaseCount(Password) < upperCaseCount)
                return false; // not enough upper-case letters

            if (LowerCaseCount(Password) < lowerCaseCount)
                return false; // not enough lower-case letter

            if (NumericCount(Password) < 1)
                return false; // not enough digits

            if (NonAlphaCount(Password) < specialCharactersCount)
                return false; // not enough special characters

            return true;

        }

        /// <summary>
        /// Function to check if valid NonStrong password
        /// </summary>
        public static bool IspasswordLengthValid(string Password)
        {
            // Only the upper bound is checked, so an empty string passes. A 15-character password
            // fails at the parent and passes elsewhere.
            if (_isRunningAtParent)
            {
                if (Password.Length > 12) return false;
            }
            else
            {
                if (Password.Length > 20) return false;
            }
            return true;
        }



        /// <summary>
        /// Returns true when the password must be changed, and sets errorMsg. Expiry is off when
        /// PasswordExpiryDays is DBNull or "0". A timestamp that cannot be parsed counts as
        /// expired. Any exception is logged and also treated as expired, with its message returned.
        /// Example: with 90 expiry days, a password changed at time T expires at exactly T plus 90
        /// days, because the comparison is &lt;=.
        /// </summary>
        public static bool IspasswordExpired(int userId, string decryptedLastPasswordChangedOn, out string errorMsg)
        {
            try
            {
                DateTime? LastPasswordChangedOn = null;
                errorMsg = "";
                int daysToExpire = 0;
                
                if (Unity.Instance.IsRegistered<IParentChildDetectionService>())
                {
                    IParentChildDetectionService pdService = Unity.Instance.Resolve<IParentChildDetectionService>();
                    _isRunningAtParent = pdService.IsRunningAtParent();
                }

                IAppUserDataAccess _DAL = Unity.Instance.Resolve<IAppUserDataAccess>();
                //load the site level settings on password expiry days in DataSet
                DataSet ds = _DAL.GetPasswordExpiryDays(null, null, null);

                // An empty settings table throws at Rows[0], so it ends in the catch block and
                // returns true.
                if (ds.Tables[0].Rows[0]["PasswordExpiryDays"] == DBNull.Value || Convert.ToString(ds.Tables[0].Rows[0]["PasswordExpiryDays"]) == "0")
                    return false;


                daysToExpire = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["PasswordExpiryDays"], 0);

                DateTime dtResult = DateTime.Now;

                // The input must be exactly 14 digits in the yyyyMMddHHmmss layout that
                // SetPassword and Save_Data write. The fixed en-US culture keeps parsing
                // independent of the thread culture. An empty string fails to parse and counts as
                // expired.
                if (DateTime.TryParseExact(decryptedLastPasswordChangedOn, "yyyyMMddHHmmss", new CultureInfo("en-US"), DateTimeStyles.None, out dtResult) == true)
                {
                    LastPasswordChangedOn = dtResult;  //check the input format
                }
                else 
                {
                    errorMsg = "Password has been expired or last password changed information cannot be retrieved. Need to change password to login.";
                    return true;
                }
               //check if days of last login setting is crossed
                if (LastPasswordChangedOn.Value.AddDays(daysToExpire) <= DateTime.Now)
                {
                    errorMsg = "Password has been expired. Need to change password to login.";
                    //you cannot login you need to change password
                    return true;
                    
                    
                    
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Failing closed: any error forces a password change rather than letting the login
                // continue.
                Logger.LogError(ex);
                errorMsg = ex.Message;
                return true;
            }
        }

        #endregion

        #region Private Methods
                
        private static int UpperCaseCount(string Password)
        {
            return Regex.Matches(Password, "[A-Z]").Count;
        }

        private static int LowerCaseCount(string Password)
        {
            return Regex.Matches(Password, "[a-z]").Count;
        }

        private static int NumericCount(string Password)
        {
            return Regex.Matches(Password, "[0-9]").Count;
        }

        private static int NonAlphaCount(string Password)
        {
            // Counts every character that is not an ASCII letter, a digit, a dot or an underscore,
            // so spaces and letters such as "é" count as special characters.
            return Regex.Matches(Password, @"[^0-9a-zA-Z\._]").Count;
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted filter literal:
            // O'Neil becomes O''Neil. Null is returned as null.
            return value == null ? value : value.Replace("'", "''");
        }

        #endregion

        #region Object Authorizations


        protected override void AddMemberAuthorizationRulesForType()
        {
            //No type level rules defined
        }

        /// <summary>
        /// Adds rules only to existing users. EmpNo becomes writable only by DummyRole.RoleName. A
        /// user named SYSTEM also has every listed field limited to that role. A centrally managed
        /// site user is marked read-only as a whole.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
            if (!IsNew)
            {
                AuthorizationRules.InstanceAllowWrite("EmpNo", DummyRole.RoleName);

                // Upper-casing makes "system" and "System" match as well.
                if (Name.ToUpper() == "SYSTEM")
                {
                    AuthorizationRules.InstanceAllowWrite("Name", DummyRole.RoleName);
                    AuthorizationRules.InstanceAllowWrite("IsActive", DummyRole.RoleName);
                    AuthorizationRules.InstanceAllowWrite("IsExtinct", DummyRole.RoleName);
                    AuthorizationRules.InstanceAllowWrite("Role", DummyRole.RoleName);
                    AuthorizationRules.InstanceAllowWrite("City", DummyRole.RoleName);
                    AuthorizationRules.InstanceAllowWrite("FullName", DummyRole.RoleName);
                    AuthorizationRules.InstanceAllowWrite("Remarks", DummyRole.RoleName);
                    AuthorizationRules.InstanceAllowWrite("Address1", DummyRole.RoleName);
                    AuthorizationRules.InstanceAllowWrite("Address2", DummyRole.RoleName);
                    AuthorizationRules.InstanceAllowWrite("Address3", DummyRole.RoleName);
                    AuthorizationRules.InstanceAllowWrite("PIN", DummyRole.RoleName);
                    AuthorizationRules.InstanceAllowWrite("Phone1", DummyRole.RoleName);
                    AuthorizationRules.InstanceAllowWrite("Phone2", DummyRole.RoleName);
                    AuthorizationRules.InstanceAllowWrite("Mobile", DummyRole.RoleName);
                    AuthorizationRules.InstanceAllowWrite("Email", DummyRole.RoleName);
                    AuthorizationRules.InstanceAllowWrite("Picture", DummyRole.RoleName);
                }

                if (_isSiteUserCentrallyManaged)
                    AuthorizationRules.InstanceMarkReadOnly("Centrally Managed user data can not be modified at store level.");
            }
        }

        /// <summary>
        /// Declared with new, so it hides the base static method. For each of create, get, edit and
        /// delete, it asks the module rights reader for the allowed roles under ModuleShortCode and
        /// registers them for this type.
        /// </summary>
        protected static new void AddObjectAuthorizationRules()
        {
            //Object level authorization rules
            IModuleRightsReader authorization = Unity.Instance.Resolve<IModuleRightsReader>();
            
            // Rules for create
            List<string> allowedRolesForCreate = authorization.GetCreateAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowCreate(typeof(AppUserModel), allowedRolesForCreate.ToArray());

            // Rules for GET
            List<string> allowedRolesForGet = authorization.GetGetAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowGet(typeof(AppUserModel), allowedRolesForGet.ToArray());

            // Rules for EDIT
            List<string> allowedRolesForEdit = authorization.GetEditAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowEdit(typeof(AppUserModel), allowedRolesForEdit.ToArray());

            // Rules for DELETE
            List<string> allowedRolesForDelete = authorization.GetDeleteAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowDelete(typeof(AppUserModel), allowedRolesForDelete.ToArray());
        }

        #endregion

        #region Data Access Methods



        /// <summary>
        /// "1 = 2" matches no row, so GetUsers returns an empty table that still carries the column
        /// schema. Get_Data then sees IsNew, adds one blank row, and Load fills the defaults
        /// through the DBNull converters.
        /// </summary>
        protected override void New_Data()
        {
            Get_Data(new FilterCriteria("1 = 2"));
        }

        protected override void Get_Data(FilterCriteria criteria)
        {
            //Note: This method is always called with filter criteria that resolves
            //to unique user.
            DataSet ds = _DAL.GetUsers(null, criteria, null);
            // For an existing object, criteria that match no row leave the table empty, and Load
            // throws at Rows[0].
            if (IsNew)
            {
                DataRow dr = ds.Tables[0].NewRow();
                ds.Tables[0].Rows.Add(dr);
            }
            Load(ds);
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            DataSet ds = _DAL.GetUsers(columns, criteria, sortOrder);
            return ds;
        }

        /// <summary>
        /// Loads the row first, so that Name and Id come from the database before CanDeleteUser
        /// checks them. The delete is then done by the loaded Id.
        /// </summary>
        protected override void Delete_Data(FilterCriteria criteria)
        {
            Get_Data(criteria);
            string reason;
            if (!CanDeleteUser(out reason))
                throw new BLLException(reason);
            _DAL.Delete(Id);
        }

        /// <summary>
        /// The city id is null whenever City has no value. The current Password is re-encrypted and
        /// compared with the stored encrypted value. If they differ, CheckPassword runs and a fresh
        /// encrypted timestamp is saved. If they are equal, the loaded timestamp text is written
        /// back unchanged.
        /// </summary>
        protected override void Save_Data()
        {
            string LastPasswordChangedOn = string.Empty;
            int? cityId = null;
            if (City.HasValue)
                cityId = City.CityId;

            //encrypt the password
            string encpassword = _EncryptionProvider.Encrypt(Password);

            //do we have a new password specified
            if (password != encpassword)
            {
                LastPasswordChangedOn = _EncryptionProvider.Encrypt(DateTime.Now.ToString("yyyyMMddHHmmss"));
                // Password is passed as both the new value and the confirmation, so the confirm
                // check always passes. CheckPassword either returns true or throws, and a throw
                // means nothing is saved.
                if (CheckPassword(Name, _oldPassword, Password, Password))
                {
                    // Role.RoleId requires Role to be non-null at save time.
                    newUserId = _DAL.Save(Id, Name, FullName, encpassword, IsActive, IsExtinct, EmpNo,
                                             Address1, Address2, Address3, cityId, PIN, Phone1, Phone2,
                                             Mobile, Email, Picture, Remarks, Role.RoleId, CreatorId, CreatedOn,
                                             ModifierId, ModifiedOn, _timestamp, LastPasswordChangedOn);
                }

            }
            else
            {
                newUserId = _DAL.Save(Id, Name, FullName, encpassword, IsActive, IsExtinct, EmpNo,
                                         Address1, Address2, Address3, cityId, PIN, Phone1, Phone2,
                                         Mobile, Email, Picture, Remarks, Role.RoleId, CreatorId, CreatedOn,
                                         ModifierId, ModifiedOn, _timestamp, _lastPassChangedOn);
            }
            //Note: We need update only id as all other property changes
            //have been already reflected.
            if (IsNew)
            {
                // Only a new object adopts the returned id. The other fields already hold the
                // saved values.
                _id = newUserId;
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Always reads the first row. The encrypted password is kept in password and _oldPassword,
        /// and its decrypted form goes into _password. A new object defaults IsActive to true
        /// regardless of the blank row. _oldRoleInfo is set last, so it matches the loaded role.
        /// </summary>
        void Load(DataSet user)
        {
            DataRow dr = user.Tables[0].Rows[0];

            _id = DBValueToCLRConverter.ToInt(dr["UserId"], 0);
            _name = DBValueToCLRConverter.ToString(dr["UserName"], "");
            _fullName = DBValueToCLRConverter.ToString(dr["FullName"], "");
            _remarks = DBValueToCLRConverter.ToString(dr["Remarks"], "");
            password = DBValueToCLRConverter.ToString(dr["Password"], "");
            _oldPassword = password;
            _password = _EncryptionProvider.Decrypt(password);
            
            if (IsNew)
                _isActive = true;
            else
                _isActive = DBValueToCLRConverter.ToBoolean(dr["IsActive"]);

            _isExtinct = DBValueToCLRConverter.ToBoolean(dr["IsExtinct"]);
            _empno = DBValueToCLRConverter.ToString(dr["EmployeeNo"], "");
            _address1 = DBValueToCLRConverter.ToString(dr["Address1"], "");
            _address2 = DBValueToCLRConverter.ToString(dr["Address2"], "");
            _address3 = DBValueToCLRConverter.ToString(dr["Address3"], "");
            _pin = DBValueToCLRConverter.ToString(dr["PIN"], "");
            _phone1 = DBValueToCLRConverter.ToString(dr["Phone1"], "");
            _phone2 = DBValueToCLRConverter.ToString(dr["Phone2"], "");
            _mobile = DBValueToCLRConverter.ToString(dr["Mobile"], "");
            _email = DBValueToCLRConverter.ToString(dr["Email"], "");
            _timestamp = DBValueToCLRConverter.ToInt64(dr["DataVersion"], 0L);
            _roleInfo = VeldeBex.Types.Security.SecurityRoleInfo.Get(DBValueToCLRConverter.ToInt(dr["RoleId"], 0));
            // The city is looked up by the name stored in the City column. DBNull becomes ""
            // before CityInfo.Get is called.
            _city = VeldeBex.Types.CityInfo.Get(DBValueToCLRConverter.ToString(dr["City"], ""));
            _creatorId = DBValueToCLRConverter.ToInt(dr["CreatedById"], 0);
            _creatorName = DBValueToCLRConverter.ToString(dr["CreatedBy"], "");
            _createdOn = DBValueToCLRConverter.ToDateTime(dr["CreatedOn"], DateTime.Now);
            _modifierId = DBValueToCLRConverter.ToInt(dr["LastModifiedById"], 0);
            _modifierName = DBValueToCLRConverter.ToString(dr["LastModifiedBy"], "");
            _modifiedOn = DBValueToCLRConverter.ToDateTime(dr["LastModifiedOn"], DateTime.Now);
            // Kept in encrypted form and written back unchanged by Save_Data when the password is
            // not changed.
            _lastPassChangedOn = DBValueToCLRConverter.ToString(dr["LastPasswordChangedOn"], "");
            _oldRoleInfo = _roleInfo;
        }

        #endregion

    }
}
