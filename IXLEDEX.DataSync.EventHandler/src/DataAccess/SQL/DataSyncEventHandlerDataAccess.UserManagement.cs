/*
 * Writes user-management and pricing master data (price list assortments, roles with their menus
 * and menu operations, local policies with their details, app users and salespersons) into the POS
 * database, and reads salespersons back. Each method builds a command from POSDB, either a stored
 * procedure or, for the password update and the salesperson lookup, a parameterised SQL text. It
 * binds named parameters and passes the command to RunLoggedExecuteNonQuery_Local or a data-set
 * reader. The single-row role, role-menu and local-policy inserts have bulk counterparts that send
 * whole DataTables as structured parameters. Both person upserts first resolve a city id through
 * GetCity and InsertCity, and the app user upsert uses GetUser to choose between an insert and an
 * update procedure.
 */
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.DataSync;
using System;
using System.Data;
using System.Data.Common;

namespace IXLEDEX.DataSync.EventHandler.DataAccess.SQL
{
    public partial class DataSyncEventHandlerDataAccess : DataAccessBaseSQL, IDataSyncEventHandlerDataAccess
    {
        public void InsertPriceListAssortment(int priceListAssortmentId, int priceListId, string division, string section, string department, string article, string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, DateTime? dateFrom, DateTime? dateTo, decimal discountFactor, string itemId, string exceptionbasis, decimal? priceFrom, decimal? priceTo, decimal? priority)
        {
            string storedProcName = "spDxPriceListAssortmentIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(storedProcName);
            POSDB.AddInParameter(dbCommand, "PlAssrtId", DbType.Int32, priceListAssortmentId);
            POSDB.AddInParameter(dbCommand, "PriceListId", DbType.Int32, priceListId);
            POSDB.AddInParameter(dbCommand, "Division", DbType.String, CLRToDBValueConverter.ConvertString(division));
            POSDB.AddInParameter(dbCommand, "Section", DbType.String, CLRToDBValueConverter.ConvertString(section));
            POSDB.AddInParameter(dbCommand, "Department", DbType.String, CLRToDBValueConverter.ConvertString(department));
            POSDB.AddInParameter(dbCommand, "Article", DbType.String, CLRToDBValueConverter.ConvertString(article));
            POSDB.AddInParameter(dbCommand, "Cat1", DbType.String, CLRToDBValueConverter.ConvertString(cat1));
            POSDB.AddInParameter(dbCommand, "Cat2", DbType.String, CLRToDBValueConverter.ConvertString(cat2));
            POSDB.AddInParameter(dbCommand, "Cat3", DbType.String, CLRToDBValueConverter.ConvertString(cat3));
            POSDB.AddInParameter(dbCommand, "Cat4", DbType.String, CLRToDBValueConverter.ConvertString(cat4));
            POSDB.AddInParameter(dbCommand, "Cat5", DbType.String, CLRToDBValueConverter.ConvertString(cat5));
            POSDB.AddInParameter(dbCommand, "Cat6", DbType.String, CLRToDBValueConverter.ConvertString(cat6));
            // Only the calendar date is sent. A value at 15:30 on some day is bound as midnight of
            // that day. A missing date is bound as a null DateFrom parameter rather than left out,
            // so the procedure always receives the parameter.
            if (dateFrom != null)
                POSDB.AddInParameter(dbCommand, "DateFrom", DbType.Date, ((DateTime)(dateFrom)).Date);
            else
                POSDB.AddInParameter(dbCommand, "DateFrom", DbType.Date, null);
            // Handled the same way as DateFrom: the time part is dropped, and null is still sent
            // as an explicit parameter.
            if (dateTo != null)
                POSDB.AddInParameter(dbCommand, "DateTo", DbType.Date, ((DateTime)(dateTo)).Date);
            else
                POSDB.AddInParameter(dbCommand, "DateTo", DbType.Date, null);
            // discountFactor is a non-nullable decimal, so a value is always sent. Zero is passed
            // on as zero.
            POSDB.AddInParameter(dbCommand, "DiscountFactor", DbType.Decimal, discountFactor);
            POSDB.AddInParameter(dbCommand, "ItemId", DbType.String, CLRToDBValueConverter.ConvertString(itemId));
            POSDB.AddInParameter(dbCommand, "ExceptionBasis", DbType.String, CLRToDBValueConverter.ConvertString(exceptionbasis));
            POSDB.AddInParameter(dbCommand, "PriceFrom", DbType.Decimal, priceFrom);
            POSDB.AddInParameter(dbCommand, "PriceTo", DbType.Decimal, priceTo);
            POSDB.AddInParameter(dbCommand, "Priority", DbType.Decimal, priority);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void DeleteUserManagementData()
        {
            string storedProcName = "spDxUserManagementDel";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(storedProcName);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void DeleteRole(int roleId)
        {
            string storedProcName = "spDxRoleDel";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(storedProcName);
            POSDB.AddInParameter(dbCommand, "RoleId", DbType.Int32, roleId);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void DeleteLocalPolicy(int LocalPolicyId)
        {
            string storedProcName = "spDxLocalPolicyDel";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(storedProcName);
            POSDB.AddInParameter(dbCommand, "LocalPolicyId", DbType.Int32, LocalPolicyId);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void InsertRole(int id, string roleName, string description, int? localPolicyId, int isExtinct)
        {
            string storedProcName = "spDxRoleIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(storedProcName);
            POSDB.AddInParameter(dbCommand, "RoleID", DbType.Int32, id);
            POSDB.AddInParameter(dbCommand, "RoleName", DbType.String, roleName);
            POSDB.AddInParameter(dbCommand, "Description ", DbType.String, description);
            POSDB.AddInParameter(dbCommand, "LocalPolicyId", DbType.Int32, localPolicyId);
            POSDB.AddInParameter(dbCommand, "IsExtinct", DbType.Int32, isExtinct);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        /// <summary>
        /// Links a role to a menu entry under the caller's id. That id is what
        /// InsertRoleMenuAppOperation later receives as roleMenuId, so this call has to come first
        /// for a given link.
        /// </summary>
        public void InsertRoleMenu(int id, int roleId, int menuId)
        {
            string storedProcName = "spDxRoleMenuIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(storedProcName);
            POSDB.AddInParameter(dbCommand, "RoleMenuID", DbType.Int32, id);
            POSDB.AddInParameter(dbCommand, "RoleId", DbType.Int32, roleId);
            POSDB.AddInParameter(dbCommand, "MDMenuId", DbType.Int32, menuId);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        /// <summary>
        /// Grants one application operation on an existing role-menu link. The link is identified
        /// only by roleMenuId, as produced by InsertRoleMenu.
        /// </summary>
        public void InsertRoleMenuAppOperation(int roleMenuId, int appOperationId)
        {
            string storedProcName = "spDxRoleMenuOperationIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(storedProcName);
            POSDB.AddInParameter(dbCommand, "RoleMenuId", DbType.Int32, roleMenuId);
            POSDB.AddInParameter(dbCommand, "MDAppOperationId", DbType.Int32, appOperationId);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        /// <summary>
        /// Inserts a local policy header with a caller-supplied id. Its detail rows are added
        /// separately through InsertLocalPolicyDetails, which references this id.
        /// </summary>
        public void InsertLocalPolicy(int id, string localPolicyName, string remarks)
        {
            string storedProcName = "spDxLocalPolicyIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(storedProcName);
            POSDB.AddInParameter(dbCommand, "LocalPolicyID", DbType.Int32, id);
            POSDB.AddInParameter(dbCommand, "LocalPolicyName", DbType.String, CLRToDBValueConverter.ConvertString(localPolicyName));
            POSDB.AddInParameter(dbCommand, "Remarks ", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        /// <summary>
        /// Adds one setting to a local policy: a policy setting code with its value, both stored as
        /// strings after ConvertString. Numeric or boolean settings therefore have to be formatted
        /// as text by the caller.
        /// </summary>
        public void InsertLocalPolicyDetails(int id, int localPolicyId, string policySettingCode, string value)
        {
            string storedProcName = "spDxLocalPolicyDetailsIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(storedProcName);
            POSDB.AddInParameter(dbCommand, "LocalPolicyDetailID", DbType.Int32, id);
            POSDB.AddInParameter(dbCommand, "LocalPolicyId", DbType.Int32, localPolicyId);
            POSDB.AddInParameter(dbCommand, "PolicySettingCode", DbType.String, CLRToDBValueConverter.ConvertString(policySettingCode));
            POSDB.AddInParameter(dbCommand, "Value", DbType.String, CLRToDBValueConverter.ConvertString(value));
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void UpsertAppUserInBulk(DataTable appUser)
        {
            string procName = "";
            procName = "spDxAppUserInsUpdBatch";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(procName);
            POSDB.AddInParameter(dbCommand, "AppUserTableVar", SqlDbType.Structured, appUser);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void InsertRoleInBulk(DataTable role, DataTable roleMenu, DataTable roleMenuOperation)
        {
            string procName = "";
            procName = "spDxRoleInsBatch";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(procName);
            POSDB.AddInParameter(dbCommand, "RoleTableVar", SqlDbType.Structured, role);
            POSDB.AddInParameter(dbCommand, "RoleMenuTableVar", SqlDbType.Structured, roleMenu);
            POSDB.AddInParameter(dbCommand, "RoleMenuOperationTableVar", SqlDbType.Structured, roleMenuOperation);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void InsertLocalPolicyInBulk(DataTable localPolicy, DataTable localPolicyDetails)
        {
            string procName = "";
            procName = "spDxLocalPolicyInsBatch";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(procName);
            POSDB.AddInParameter(dbCommand, "LocalPolicyTableVar", SqlDbType.Structured, localPolicy);
            POSDB.AddInParameter(dbCommand, "LocalPolicyDetailTableVar", SqlDbType.Structured, localPolicyDetails);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        /// <summary>
        /// Creates the user if no row comes back from GetUser for the trimmed name, and otherwise
        /// updates it. name must not be null, because Trim is called on it before any database
        /// work. The city, if given, is resolved to an id first, so the user row refers to a city
        /// id rather than carrying the district, state, country and STD strings; those are used
        /// only when a new city has to be inserted.
        /// </summary>
        public void UpsertAppUser(
            string name, 
            string fullName, 
            string password, 
            int ISActive, 
            int ISExtinct, 
            string empNo, 
            string address1, 
            string address2, 
            string address3, 
            string city, 
            string district, 
            string state, 
            string country, 
            string PIN, 
            string STD, 
            string phone1,
            string phone2,
            string mobile,
            string email,
            string remarks, 
            int roleId,
            int updatePassword,
            string lastPassChangedOn)
        {
            string storedProcName = "";
            DbCommand dbCmdAppUser;
            int? cityId = null;
            // An empty or null city leaves cityId null, and CityId is then bound as null in both
            // branches below.
            if (!string.IsNullOrEmpty(city))
            {
                // The lookup uses the trimmed city name. If several rows match, only the first
                // row's CityId is taken.
                DataSet ds = GetCity(city.Trim());
                if (ds.Tables[0].Rows.Count == 0)
                    InsertCity(city, district, state, country, STD, out cityId);
                else
                    cityId = DBValueToCLRConverter.ToNullableInt(ds.Tables[0].Rows[0]["CityId"]);
            }
            // The presence of any row for the trimmed name selects the branch below. The name
            // bound to the procedure is the untrimmed value after ConvertString.
            DataSet dsAppUser = GetUser(name.Trim());
            if (dsAppUser.Tables[0].Rows.Count == 0)
            {
                storedProcName = "spDxAppUserIns";
                dbCmdAppUser = POSDB.GetStoredProcCommand(storedProcName);
                POSDB.AddInParameter(dbCmdAppUser, "UserName", DbType.String, CLRToDBValueConverter.ConvertString(name));
                POSDB.AddInParameter(dbCmdAppUser, "FullName", DbType.String, CLRToDBValueConverter.ConvertString(fullName));
                POSDB.AddInParameter(dbCmdAppUser, "Password", DbType.String, CLRToDBValueConverter.ConvertString(password));
                POSDB.AddInParameter(dbCmdAppUser, "ISActive", DbType.Int32, ISActive);
                POSDB.AddInParameter(dbCmdAppUser, "ISExtinct", DbType.Int32, ISExtinct);
                POSDB.AddInParameter(dbCmdAppUser, "EmployeeNo", DbType.String, CLRToDBValueConverter.ConvertString(empNo));
                POSDB.AddInParameter(dbCmdAppUser, "Address1", DbType.String, CLRToDBValueConverter.ConvertString(address1));
                POSDB.AddInParameter(dbCmdAppUser, "Address2", DbType.String, CLRToDBValueConverter.ConvertString(address2));
                POSDB.AddInParameter(dbCmdAppUser, "Address3", DbType.String, CLRToDBValueConverter.ConvertString(address3));             
                POSDB.AddInParameter(dbCmdAppUser, "CityId", DbType.Int32, cityId);
                POSDB.AddInParameter(dbCmdAppUser, "PIN", DbType.String, CLRToDBValueConverter.ConvertString(PIN));
                POSDB.AddInParameter(dbCmdAppUser, "Phone1", DbType.String, CLRToDBValueConverter.ConvertString(phone1));
                POSDB.AddInParameter(dbCmdAppUser, "Phone2", DbType.String, CLRToDBValueConverter.ConvertString(phone2));
                POSDB.AddInParameter(dbCmdAppUser, "Mobile", DbType.String, CLRToDBValueConverter.ConvertString(mobile));
                POSDB.AddInParameter(dbCmdAppUser, "Email", DbType.String, CLRToDBValueConverter.ConvertString(email));
                POSDB.AddInParameter(dbCmdAppUser, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
                POSDB.AddInParameter(dbCmdAppUser, "RoleId", DbType.Int32, roleId);               
                // lastPassChangedOn is bound as a plain string without ConvertString, so its
                // format is whatever the caller supplies.
                POSDB.AddInParameter(dbCmdAppUser, "LastPassChangedOn", DbType.String, lastPassChangedOn);
                // Declares an Int32 output parameter NewId with size 10 for the insert procedure.
                POSDB.AddOutParameter(dbCmdAppUser, "NewId", DbType.Int32, 10);
            }
            else
            {
                storedProcName = "spDxAppUserUpd";
                dbCmdAppUser = POSDB.GetStoredProcCommand(storedProcName);
                POSDB.AddInParameter(dbCmdAppUser, "UserName", DbType.String, CLRToDBValueConverter.ConvertString(name));
                POSDB.AddInParameter(dbCmdAppUser, "FullName", DbType.String, CLRToDBValueConverter.ConvertString(fullName));
                POSDB.AddInParameter(dbCmdAppUser, "Password", DbType.String, CLRToDBValueConverter.ConvertString(password));
                POSDB.AddInParameter(dbCmdAppUser, "ISActive", DbType.Int32, ISActive);
                POSDB.AddInParameter(dbCmdAppUser, "ISExtinct", DbType.Int32, ISExtinct);
                POSDB.AddInParameter(dbCmdAppUser, "EmployeeNo", DbType.String, CLRToDBValueConverter.ConvertString(empNo));
                POSDB.AddInParameter(dbCmdAppUser, "Address1", DbType.String, CLRToDBValueConverter.ConvertString(address1));
                POSDB.AddInParameter(dbCmdAppUser, "Address2", DbType.String, CLRToDBValueConverter.ConvertString(address2));
                POSDB.AddInParameter(dbCmdAppUser, "Address3", DbType.String, CLRToDBValueConverter.ConvertString(address3));               
                POSDB.AddInParameter(dbCmdAppUser, "CityId", DbType.Int32, cityId);               
                POSDB.AddInParameter(dbCmdAppUser, "PIN", DbType.String, CLRToDBValueConverter.ConvertString(PIN));
                POSDB.AddInParameter(dbCmdAppUser, "Phone1", DbType.String, CLRToDBValueConverter.ConvertString(phone1));
                POSDB.AddInParameter(dbCmdAppUser, "Phone2", DbType.String, CLRToDBValueConverter.ConvertString(phone2));
                POSDB.AddInParameter(dbCmdAppUser, "Mobile", DbType.String, CLRToDBValueConverter.ConvertString(mobile));
                POSDB.AddInParameter(dbCmdAppUser, "Email", DbType.String, CLRToDBValueConverter.ConvertString(email));
                POSDB.AddInParameter(dbCmdAppUser, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
                POSDB.AddInParameter(dbCmdAppUser, "RoleId", DbType.Int32, roleId);               
                POSDB.AddInParameter(dbCmdAppUser, "UpdatePassword", DbType.Int32, updatePassword);
                POSDB.AddInParameter(dbCmdAppUser, "LastPassChangedOn", DbType.String, lastPassChangedOn);
            }
            // The command comes from exactly one of the two branches, so only one procedure runs
            // per call.
            RunLoggedExecuteNonQuery_Local(dbCmdAppUser);
        }

        /// <summary>
        /// Sets the password of the app user row whose Name is 'system', using inline SQL rather
        /// than a stored procedure. A null password is stored as an empty string. Any other user is
        /// unaffected, and if no 'system' row exists the update changes nothing.
        /// </summary>
        public void UpdatePassword(string password)
        {
            string query = "Update appuser set password = @Password  where Name = 'system'";
            DbCommand dbCommand = POSDB.GetSqlStringCommand(query);
            POSDB.AddInParameter(dbCommand, "Password", DbType.String, password ?? string.Empty);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        /// <summary>
        /// Returns all of v_SalesPerson by handing the view name to LoggedGetDataSet with its three
        /// other arguments null.
        /// </summary>
        public DataSet GetSalespersons()
        {
            return LoggedGetDataSet("v_SalesPerson", null, null, null);
        }

        public DataSet GetSalesperson(string salespersonName)
        {
            // Reads the v_SalesPerson rows whose SalesPersonName is the given name.
            DbCommand dbCommand = POSDB.GetSqlStringCommand("SELECT * FROM v_SalesPerson WHERE SalesPersonName = @SalesPersonName");
            // A null name is sent as an empty string, so it matches only rows whose
            // SalesPersonName is the empty string, not rows where it is NULL.
            POSDB.AddInParameter(dbCommand, "SalesPersonName", DbType.String, salespersonName ?? string.Empty);
            return GetDataSet(dbCommand);
        }

        public void UpsertSalesperson(
            string SPNo,
            string FName,
            string MName,
            string LName,
            string address1,
            string address2,
            string address3,
            string city,
            string Pin,
            string phone1,
            string phone2,
            string district,
            string state,
            string country,
            string STD,
            string mobile,
            string email,
            DateTime DOB,
            string gender,
            int isExtinct)
        {
            string storedProcName = "";
            int? cityId = null;
            // Same city resolution as in UpsertAppUser: a null or empty city leaves CityId null, a
            // match takes the first row's CityId, and no match inserts the city.
            if (!string.IsNullOrEmpty(city))
            {
                DataSet ds = GetCity(city.Trim());
                if (ds.Tables[0].Rows.Count == 0)
                    InsertCity(city, district, state, country, STD, out cityId);
                else
                    cityId = DBValueToCLRConverter.ToNullableInt(ds.Tables[0].Rows[0]["CityId"]);
            }
            storedProcName = "spDXSalesPersonInsUpd";
            DbCommand dbCmdSalesPerson = POSDB.GetStoredProcCommand(storedProcName);
            // SPNo is the only identifying value passed to the procedure. No separate id is sent.
            POSDB.AddInParameter(dbCmdSalesPerson, "SpNo", DbType.String, CLRToDBValueConverter.ConvertString(SPNo));
            POSDB.AddInParameter(dbCmdSalesPerson, "FName", DbType.String, CLRToDBValueConverter.ConvertString(FName));
            POSDB.AddInParameter(dbCmdSalesPerson, "MName", DbType.String, CLRToDBValueConverter.ConvertString(MName));
            POSDB.AddInParameter(dbCmdSalesPerson, "LName", DbType.String, CLRToDBValueConverter.ConvertString(LName));
            POSDB.AddInParameter(dbCmdSalesPerson, "Address1", DbType.String, CLRToDBValueConverter.ConvertString(address1));
            POSDB.AddInParameter(dbCmdSalesPerson, "Address2", DbType.String, CLRToDBValueConverter.ConvertString(address2));
            POSDB.AddInParameter(dbCmdSalesPerson, "Address3", DbType.String, CLRToDBValueConverter.ConvertString(address3));
            POSDB.AddInParameter(dbCmdSalesPerson, "CityId", DbType.Int32, cityId);
            POSDB.AddInParameter(dbCmdSalesPerson, "Pin", DbType.String, CLRToDBValueConverter.ConvertString(Pin));
            POSDB.AddInParameter(dbCmdSalesPerson, "Phone1", DbType.String, CLRToDBValueConverter.ConvertString(phone1));
            POSDB.AddInParameter(dbCmdSalesPerson, "Phone2", DbType.String, CLRToDBValueConverter.ConvertString(phone2));
            POSDB.AddInParameter(dbCmdSalesPerson, "Mobile", DbType.String, CLRToDBValueConverter.ConvertString(mobile));
            POSDB.AddInParameter(dbCmdSalesPerson, "Email", DbType.String, CLRToDBValueConverter.ConvertString(email));
            // DOB is a non-nullable DateTime bound as DateTime, so unlike the assortment dates its
            // time part is kept, and a date of birth is always supplied.
            POSDB.AddInParameter(dbCmdSalesPerson, "DOB", DbType.DateTime, DOB);
            POSDB.AddInParameter(dbCmdSalesPerson, "Gender", DbType.String, CLRToDBValueConverter.ConvertString(gender));
            POSDB.AddInParameter(dbCmdSalesPerson, "IsExtinct", DbType.Int32, isExtinct);
            // Declares an Int32 output parameter NewId with size 10, as the app user insert does.
            POSDB.AddOutParameter(dbCmdSalesPerson, "NewId", DbType.Int32, 10);
            RunLoggedExecuteNonQuery_Local(dbCmdSalesPerson);
        }

    }
}
