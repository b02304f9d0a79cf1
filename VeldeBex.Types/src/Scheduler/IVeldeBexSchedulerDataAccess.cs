/*
 * Scheduler data-access contract: reads service jobs and job settings as DataSets picked by
 * columns, filter and sort, and reports database availability as a bool plus a ref error string.
 */
using System.Data;

namespace VeldeBex.Types.Scheduler
{
    public interface IVeldeBexSchedulerDataAccess
    {
        System.Data.DataSet GetServiceJobs(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder);
        System.Data.DataSet GetServiceJobSetting(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder);
        bool IsDatabaseAvailable(ref string error);

        System.Data.DataSet GetWEBConnFromDB();
    }
}
