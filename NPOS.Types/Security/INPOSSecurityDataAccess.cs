/*
 * Declares the raw storage reads behind role checks, each returning a DataSet the caller must turn
 * into role names; module rights come by module name, user and role rows by column list and
 * filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.Security
{
    /// <summary>
    /// Implemented by NPOSSecurityDataAccess.
    /// </summary>
    public interface INPOSSecurityDataAccess
    {
        DataSet GetCreateAllowedRoles(string module);
        DataSet GetEditAllowedRoles(string module);
        DataSet GetDeleteAllowedRoles(string module);
        DataSet GetGetAllowedRoles(string module);
        DataSet GetUser(ColumnList columnsToFetch, FilterCriteria criteria);
        DataSet GetRoles(ColumnList columnsToFetch, FilterCriteria criteria);
        /// <summary>
        /// Generic form: the allowed roles for any operation, keyed by module and operation short
        /// codes.
        /// </summary>
        DataSet GetAppOperationAllowedRoles(string moduleShortCode, string appOperationShortCode);
        DataSet GetAdminAllowedRoles();
        DataSet GetBackOfficeAllowedRoles();
        DataSet GetPOSAllowedRoles();
        DataSet GetPostAllowedRoles(string module);
        DataSet GetPOSBillVoidAllowedRoles();
        DataSet GetPOSHoldBillCancelAllowedRoles();
    }
}
