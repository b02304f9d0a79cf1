/*
 * Declares the single charge-master read: charges with the chosen columns, filter criteria and
 * sort order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.Charge
{
    /// <summary>
    /// Implemented by ChargeDataAccess.
    /// </summary>
    public interface IChargeDataAccess
    {
        DataSet GetCharges(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
    }
}
