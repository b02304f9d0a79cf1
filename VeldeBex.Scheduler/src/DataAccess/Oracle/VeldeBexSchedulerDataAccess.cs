/*
 * Oracle data access for the scheduler. Job and setting queries go to two views through the base
 * class's GetDataSet, and the web database configuration is read with raw SQL. IsDatabaseAvailable
 * checks the connection by running the enabled-jobs query.
 */
using System.Data;
using VeldeBex.Core;
using VeldeBex.Types.Scheduler;

namespace VeldeBex.Scheduler.DataAccess.Oracle {
    public class VeldeBexSchedulerDataAccess : DataAccessBaseOracle, IVeldeBexSchedulerDataAccess {
        public DataSet GetServiceJobs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder) {
            return GetDataSet("V_PSITE_SERVICEJOB", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetServiceJobSetting(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder) {
            return GetDataSet("V_PSITE_APPSETTING", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetWEBConnFromDB() {
            // Groups the rows by connection details and sorts by their newest effective date on or
            // before today, so the caller can take row 0 as the current configuration.
            string sql = @"SELECT hostname,Port, Username,Password, Database, Max(EffectiveDate) FROM psite_WebDB_Configuration  where EffectiveDate <= TRUNC(sysdate) group by hostname, Port, Username,Password, Database  order by Max(EffectiveDate) desc";
            return GetDataSet(sql);
        }
        public bool IsDatabaseAvailable(ref string error) {
            bool result = false;

            try {
                // The rows are never looked at; the result depends only on whether the query
                // throws.
                DataSet ds = GetServiceJobs(null, new FilterCriteria("IsEnabled = 1"), null);
                result = true;
            } catch (System.Exception ex) {
                error = ex.Message;
                result = false;
            }

            return result;
        }
    }
}
