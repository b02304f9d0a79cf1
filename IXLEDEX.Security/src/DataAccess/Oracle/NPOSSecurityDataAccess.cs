/*
 * Oracle data access for security data. It reads users, roles, role rights per menu and operation,
 * and the last calendar date, all from database views, by passing filter text to the base
 * GetDataSet and GetScalar. Module and operation codes are placed inside quoted literals after
 * EscapeLiteral doubles their quotes. The fixed-role getters at the end throw
 * NotSupportedException. NPOSUser gets its fixed role lists from the module-rights reader instead.
 */
using System;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.Security;
using DBValueToCLRConverter = VeldeBex.DBValueToCLRConverter;

namespace IXLEDEX.Security.DataAccess.Oracle
{
    public class NPOSSecurityDataAccess : DataAccessBaseOracle, INPOSSecurityDataAccess
    {
        /// <summary>
        /// Doubles single quotes so the value stays inside a quoted SQL literal; for example,
        /// O'Neil becomes O''Neil. Null stays null, and concatenating null gives empty text, so the
        /// filter becomes MenuShortCode = ''.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Finds the menu ids whose MenuShortCode matches through a subquery on v_mdmenu, then
        /// returns the v_rolemenuoperation rows for the 'Add' operation. The Modify and Delete
        /// methods below differ only in the operation code.
        /// </summary>
        public DataSet GetCreateAllowedRoles(string module)
        {
            return this.GetDataSet("v_rolemenuoperation", null, new FilterCriteria("MenuId In (select menuid from v_mdmenu where MenuShortCode = '" + EscapeLiteral(module) + "') AND AppOperationShortCode = 'Add'"), null);
        }

        public DataSet GetEditAllowedRoles(string module)
        {
            return this.GetDataSet("v_rolemenuoperation", null, new FilterCriteria("MenuId In (select menuid from v_mdmenu where MenuShortCode = '" + EscapeLiteral(module) + "') AND AppOperationShortCode = 'Modify'"), null);
        }

        public DataSet GetDeleteAllowedRoles(string module)
        {
            return this.GetDataSet("v_rolemenuoperation", null, new FilterCriteria("MenuId In (select menuid from v_mdmenu where MenuShortCode = '" + EscapeLiteral(module) + "') AND AppOperationShortCode = 'Delete'"), null);
        }

        public DataSet GetGetAllowedRoles(string module)
        {
            // Returns every v_rolemenu row for the module, whatever the operation.
            return this.GetDataSet("v_rolemenu", null, new FilterCriteria("MenuShortCode = '" + EscapeLiteral(module) + "'"), null);
        }

        public DataSet GetUser(ColumnList columnsToFetch, FilterCriteria criteria)
        {
            // Passes the caller's columns and filter straight through. The filter text is used as
            // given, so the caller must escape any literals it contains.
            return this.GetDataSet("v_AppUser", columnsToFetch, criteria, null);
        }

        public DataSet GetRoles(ColumnList columnsToFetch, FilterCriteria criteria)
        {
            return this.GetDataSet("v_Role", columnsToFetch, criteria, null);
        }

        public DataSet GetAppOperationAllowedRoles(string moduleShortCode, string appOperationShortCode)
        {

            // Only the RoleName column is returned, for rows that match both the operation code
            // and the module code.
            string filterCriteria = string.Format("AppOperationShortCode = '{0}' and MenuShortCode = '{1}'", EscapeLiteral(appOperationShortCode), EscapeLiteral(moduleShortCode));
            return this.GetDataSet("v_RoleMenuOperation", new ColumnList("RoleName"), new FilterCriteria(filterCriteria), null);
        }

        public DateTime? GetLastSettledDate()
        {
            // Takes the maximum CalendarDate over the whole view. An empty calendar can produce a
            // database null, which is converted to a null DateTime.
            object settledDate = this.GetScalar("v_POSCalendar", new ColumnList("Max(CalendarDate) as CalendarDate"), null, new SortOrder("CalendarDate"));
            return DBValueToCLRConverter.ToNullableDateTime(settledDate);
        }

        #region Unimplemented INPOSSecurityDataAccess methods. 
        /// <summary>
        /// Each method in this region throws NotSupportedException. Calling code must not rely on
        /// this class for these role lists.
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
