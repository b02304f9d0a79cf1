/*
 * SQL Server data access for security data, matching the Oracle class member for member. The one
 * difference is that the Add, Modify and Delete role lookups filter v_rolemenuoperation directly
 * on MenuShortCode, with no v_mdmenu subquery. Codes are embedded as quoted literals after
 * EscapeLiteral doubles their single quotes, and the fixed-role getters throw
 * NotSupportedException.
 */
using System;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.Security;
using DBValueToCLRConverter = VeldeBex.DBValueToCLRConverter;

namespace IXLEDEX.Security.DataAccess.SQL
{
    public class NPOSSecurityDataAccess : DataAccessBaseSQL, INPOSSecurityDataAccess
    {
        /// <summary>
        /// Doubles single quotes, so It's becomes It''s. A null value stays null and ends up in the
        /// filter as an empty literal.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the v_rolemenuoperation rows whose MenuShortCode matches and whose operation is
        /// 'Add'. The Modify and Delete methods below differ only in the operation code.
        /// </summary>
        public DataSet GetCreateAllowedRoles(string module)
        {
            return this.GetDataSet("v_rolemenuoperation", null, new FilterCriteria("MenuShortCode = '" + EscapeLiteral(module) + "' AND AppOperationShortCode = 'Add'"), null);
        }

        public DataSet GetEditAllowedRoles(string module)
        {
            return this.GetDataSet("v_rolemenuoperation", null, new FilterCriteria("MenuShortCode = '" + EscapeLiteral(module) + "' AND AppOperationShortCode = 'Modify'"), null);
        }

        public DataSet GetDeleteAllowedRoles(string module)
        {
            return this.GetDataSet("v_rolemenuoperation", null, new FilterCriteria("MenuShortCode = '" + EscapeLiteral(module) + "' AND AppOperationShortCode = 'Delete'"), null);
        }

        public DataSet GetGetAllowedRoles(string module)
        {
            // Returns every v_rolemenu row for the module, whatever the operation.
            return this.GetDataSet("v_rolemenu", null, new FilterCriteria("MenuShortCode = '" + EscapeLiteral(module) + "'"), null);
        }

        public DataSet GetUser(ColumnList columnsToFetch, FilterCriteria criteria)
        {
            // Passes the caller's columns and filter straight through. The caller must escape any
            // literals it puts into the filter.
            return this.GetDataSet("v_AppUser", columnsToFetch, criteria, null);
        }

        public DataSet GetRoles(ColumnList columnsToFetch, FilterCriteria criteria)
        {
            return this.GetDataSet("v_Role", columnsToFetch, criteria, null);
        }

        public DataSet GetAppOperationAllowedRoles(string moduleShortCode, string appOperationShortCode)
        {

            // Builds the filter with the module code as {0} and the operation code as {1}, and
            // returns only the RoleName column.
            string filterCriteria = string.Format("MenuShortCode = '{0}' and AppOperationShortCode = '{1}'", EscapeLiteral(moduleShortCode), EscapeLiteral(appOperationShortCode));
            return this.GetDataSet("v_RoleMenuOperation", new ColumnList("RoleName"), new FilterCriteria(filterCriteria), null);
        }


        public DateTime? GetLastSettledDate()
        {
            // Takes the maximum CalendarDate over the whole view. When the view has no rows, the
            // result can convert to null.
            object settledDate = this.GetScalar("v_POSCalendar", new ColumnList("Max(CalendarDate) as CalendarDate"), null, new SortOrder("CalendarDate"));
            return DBValueToCLRConverter.ToNullableDateTime(settledDate);
        }

        #region Unimplemented INPOSSecurityDataAccess methods. 
        /// <summary>
        /// Each method in this region throws NotSupportedException, so callers must get these role
        /// lists some other way.
        /// </summary>
        public DataSet GetAdminAllowedRoles()
        {
            throw new NotSupportedException();
        }

        public DataSet GetBackOfficeAllowedRoles()
        {
            throw new NotSupportedException();
        }

        public DataSet GetPOSAllowedRoles()
        {
            throw new NotSupportedException();
        }

        public DataSet GetPostAllowedRoles(string module)
        {
            throw new NotSupportedException();
        }

        public DataSet GetZOutAllowedRoles()
        {
            throw new NotSupportedException();
        }

        public DataSet GetZZOutAllowedRoles()
        {
            throw new NotSupportedException();
        }
        public DataSet GetPOSCustomerCreateAllowedRoles()
        {
            throw new NotSupportedException();
        }
        public DataSet GetPOSBillVoidAllowedRoles()
        {
            throw new NotSupportedException();
        }
        public DataSet GetPOSHoldBillCancelAllowedRoles()
        {
            throw new NotSupportedException();
        }
        #endregion

    }
}
