/*
 * Represents a logged-in point-of-sale user: it checks a login against the user records and
 * answers which modules the user's role may open. The constructor picks SQL or Oracle data access
 * from the DatabaseType setting and resolves a module-rights reader from the Unity container.
 * DoLogin runs a fixed series of checks: user found, password not expired, password match, active,
 * role present, rights to at least one main module, and the store-date rule. Only after every
 * check passes does it fill the user's fields and return the role. Each Has*Rights method needs
 * RoleName to be set, which DoLogin does before it calls them.
 */
using System;
using System.Data;
using System.Collections.Generic;
using VeldeBex.Security.Business;
using NPOS.Types.Security;
using VeldeBex;
using VeldeBex.Core;
using static VeldeBex.AppContext;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using NPOS.Types.MyStore;
using NPOS.Types.Security;
using IXLEDEX.Security.DataAccess.SQL;

namespace IXLEDEX.Security.Business
{
    public class NPOSUser : BusinessUserBase
    {
        #region Constructor
        public NPOSUser()
        {
            // Only the exact, case-sensitive value "SQL" selects the SQL data access; any other
            // value selects Oracle.
            if (AppSettings.Settings[CustomConfigSettings.CommonSettings.DatabaseType].Value == "SQL")
                _DAL = new IXLEDEX.Security.DataAccess.SQL.NPOSSecurityDataAccess();
            else
                _DAL = new IXLEDEX.Security.DataAccess.Oracle.NPOSSecurityDataAccess();

            // Every Has*Rights method reads its role lists through this reader.
            _moduleRightsReader = Unity.Instance.Resolve<INPOSModuleRightsReader>();
        }
        #endregion

        #region Data Members
        /// <summary>
        /// Set once in the constructor; DoLogin reads user rows through it.
        /// </summary>
        private INPOSSecurityDataAccess _DAL;
        private string _userFullName;
        private string _empNo;
        private string _roleName;
        /// <summary>
        /// Holds the UserId of the user named SYSTEM, not the id of the user who logged in.
        /// </summary>
        private int _systemUserId;
        private INPOSModuleRightsReader _moduleRightsReader;
        #endregion

        #region Properties
        public string UserFullName
        {
            get { return _userFullName; }
            private set { _userFullName = value; }
        }

        public string EmployeeNumber
        {
            get { return _empNo; }
            private set { _empNo = value; }
        }

        public string RoleName
        {
            get { return _roleName; }
            private set { _roleName = value; }
        }

        public int SystemUserId
        {
            get { return _systemUserId; }
            private set { _systemUserId = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns true when RoleName is in the admin role list, using exact, case-sensitive string
        /// equality. A null or empty RoleName throws "Not logged in.", and it stays empty until
        /// DoLogin sets it.
        /// </summary>
        public bool HasAdminRights()
        {
            if (string.IsNullOrEmpty(RoleName))
                throw new BLLException("Not logged in.");

            List<string> roles = _moduleRightsReader.GetAdminAllowedRoles();
            if (roles.Contains(RoleName))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Follows the same pattern as HasAdminRights, but uses the back-office role list.
        /// </summary>
        public bool HasBackOfficeRights()
        {
            if (string.IsNullOrEmpty(RoleName))
                throw new BLLException("Not logged in.");

            List<string> roles = _moduleRightsReader.GetBackOfficeAllowedRoles();
            if (roles.Contains(RoleName))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Follows the same pattern as HasAdminRights, but uses the POS role list. DoLogin also
        /// uses it for the store-date rule.
        /// </summary>
        public bool HasPOSRights()
        {
            if (string.IsNullOrEmpty(RoleName))
                throw new BLLException("Not logged in.");

            List<string> roles = _moduleRightsReader.GetPOSAllowedRoles();
            if (roles.Contains(RoleName))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Follows the same pattern, but uses the delivery-slip role list. DoLogin never checks it,
        /// so this right alone does not allow a login.
        /// </summary>
        public bool HasDeliverySlipRights()
        {
            if (string.IsNullOrEmpty(RoleName))
                throw new BLLException("Not logged in.");

            List<string> roles = _moduleRightsReader.GetDeliverySlipAllowedRoles();
            if (roles.Contains(RoleName))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Follows the same pattern, but uses the collection-centre role list. Like delivery-slip
        /// rights, this right alone does not allow a login.
        /// </summary>
        public bool HasCollectionCentreRights()
        {
            if (string.IsNullOrEmpty(RoleName))
                throw new BLLException("Not logged in.");

            List<string> roles = _moduleRightsReader.GetCollectionCentreAllowedRoles();
            if (roles.Contains(RoleName))
                return true;
            else
                return false;
        }
        #endregion

        #region Overridden methods
        /// <summary>
        /// Each failed check throws a BLLException and stops the login. A null user name is treated
        /// as empty, and single quotes in it are doubled before it goes into the filter text.
        /// </summary>
        protected override string[] DoLogin(string userName, string password, Dictionary<string, string> extendedLoginData)
        {
            // The password is encrypted first and then compared with the stored value as
            // ciphertext. Stored passwords must therefore come from the same provider.
            IEncryptionProvider provider = Unity.Instance.Resolve<IEncryptionProvider>();
            string encryptedPwd = provider.Encrypt(password);

            string encryptedPasswordLastChangedon = string.Empty, LastPasswordChangedOn = string.Empty;
            int UserId = 0;
            string strExpiredMessage = string.Empty;

            // Get a reference to Logged-In User record
            DataSet dsUser = _DAL.GetUser(null, new FilterCriteria("UserName = '" + (userName ?? string.Empty).Replace("'", "''") + "' and IsExtinct=0"));
            // The SYSTEM user is read here but used only at the end. If there is no such row,
            // Rows[0] throws after all the checks have passed.
            DataSet dsSystemUser = _DAL.GetUser(new ColumnList("UserId"), new FilterCriteria("UserName = 'SYSTEM'"));

            // Check that loggedInUserRow is null - i.e. the logged-in user name 
            // was not found in the users collection.
            Logger.LogToFile("Validating user name...");
            // An unknown name or an extinct user gets the same message as a wrong password.
            if (dsUser.Tables[0].Rows.Count == 0)
                throw new BLLException(ResourceManager.GetString("Security_InvalidUserIdPassword"));

            // A missing UserId converts to 0, and this value is passed to the expiry check.
            UserId = DBValueToCLRConverter.ToInt(dsUser.Tables[0].Rows[0]["UserId"], 0);
            encryptedPasswordLastChangedon = DBValueToCLRConverter.ToString(dsUser.Tables[0].Rows[0]["LastPasswordChangedOn"], string.Empty);

            Logger.LogToFile("Validating password...");
            Logger.LogToFile("Checking whether Password is expired or not...");

            //decrpt Password Changedon Date
            LastPasswordChangedOn = provider.Decrypt(encryptedPasswordLastChangedon);

            // Expiry is checked before the password comparison. An expired account therefore
            // reports the expiry message even when the password given is wrong.
            if (AppUserModel.IspasswordExpired(UserId, LastPasswordChangedOn, out strExpiredMessage))
            {
                throw new BLLException(strExpiredMessage);
            }
            //go for the logging the user
            // get the password and compare.
            string storedPassword = dsUser.Tables[0].Rows[0]["Password"].ToString();
            // The comparison is case-sensitive, with false meaning case is not ignored.
            if (string.Compare(storedPassword, encryptedPwd, false) != 0)
                throw new BLLException(ResourceManager.GetString("Security_InvalidUserIdPassword"));

            Logger.LogToFile("Checking wheather user is active...");
            // An IsActive value that converts to 0, including the converter's default of 0,
            // rejects the user.
            if (DBValueToCLRConverter.ToInt(dsUser.Tables[0].Rows[0]["IsActive"], 0) == 0)
                throw new BLLException(ResourceManager.GetString("Security_InactiveUser"));

            Logger.LogToFile("Checking wheather role is assigned...");
            if (DBValueToCLRConverter.ToString(dsUser.Tables[0].Rows[0]["RoleName"], "") == "")
                throw new BLLException(ResourceManager.GetString("Security_UndefinedRole"));

            Logger.LogToFile("Checking the rights in Admin/BackOffice/POS modules...");
            string strRoleName = DBValueToCLRConverter.ToString(dsUser.Tables[0].Rows[0]["RoleName"], "");
            // RoleName must be set before the rights checks below, because each of them throws on
            // an empty role. A user with none of the Admin, BackOffice or POS rights is refused.
            this.RoleName = strRoleName;
            if (!this.HasAdminRights() && !this.HasBackOfficeRights() && !this.HasPOSRights())
                throw new BLLException(ResourceManager.GetString("NPOSMain_NoRightsToAnyModule"));

            MyStoreInfo myStore = null;
            myStore = MyStoreInfo.Get();
            // This rule applies only to users with POS rights. When a settlement date exists it is
            // the limit; otherwise the operation start date is. For example, a settlement date of
            // the 10th with a CurrentDate of the 9th refuses the login.
            if (myStore.SettlementDate != null)
            {
                if (this.HasPOSRights() && myStore.SettlementDate > CurrentDate)
                    throw new BLLException(ResourceManager.GetString("NPOSMain_LogInDateLessThanSettledDate"));
            }
            else
            {
                if (this.HasPOSRights() && myStore.OperationStartDate > CurrentDate)
                    throw new BLLException(ResourceManager.GetString("NPOSMain_LogInDateLessThanOperationStartDate"));
            }

            // The returned array always holds exactly one element, the user's role name.
            List<string> roles = new List<string>();
            roles.Add(DBValueToCLRConverter.ToString(dsUser.Tables[0].Rows[0]["RoleName"], ""));
            // UserId, on the base class, gets the logged-in user's id, while SystemUserId gets the
            // id of SYSTEM.
            this.UserId = DBValueToCLRConverter.ToInt(dsUser.Tables[0].Rows[0]["UserId"], 0);
            this.UserFullName = DBValueToCLRConverter.ToString(dsUser.Tables[0].Rows[0]["FullName"], "");
            this.EmployeeNumber = DBValueToCLRConverter.ToString(dsUser.Tables[0].Rows[0]["EmployeeNo"], "");
            this.SystemUserId = DBValueToCLRConverter.ToInt(dsSystemUser.Tables[0].Rows[0]["UserId"], 0);
            // LoginDate is set only here, after every check has passed.
            LoginDate = CurrentDate;
            return roles.ToArray();
        }

        #endregion
    }
}
