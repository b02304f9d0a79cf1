/*
 * SQL data access for audit plans. Each method passes the caller's column list, filter and sort
 * order to the inherited GetDataSet against a fixed view: v_AuditPlan for plan headers and
 * v_AuditPlanAssortment for assortment rows.
 */
using System.Data;
using System.Data.SqlClient;

using Microsoft.Practices.EnterpriseLibrary.Data;
namespace IXLEDEX.StockAudit.DataAccess.SQL
{
    public class StockAuditPlanDataAccess : VeldeBex.Core.DataAccessBaseSQL, NPOS.Types.StockAudit.IStockAuditPlanDataAccess
    {
	    public DataSet GetStockAuditPlans(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder) {
		    return GetDataSet("v_AuditPlan", columnsToFetch, criteria, sortOrder);
	    }
	    public DataSet GetStockAuditPlanAssortments(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder) {
		    return GetDataSet("v_AuditPlanAssortment", columnsToFetch, criteria, sortOrder);
	    }
    }
}
