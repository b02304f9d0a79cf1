/*
 * Declares two reads, one of plans and one of plan assortments; each takes columns to fetch,
 * filter criteria and a sort order, and returns a DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.StockAudit
{
    /// <summary>
    /// Implemented by StockAuditPlanDataAccess.
    /// </summary>
    public interface IStockAuditPlanDataAccess
    {
        DataSet GetStockAuditPlans(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder);
        DataSet GetStockAuditPlanAssortments(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder);
    }
}
