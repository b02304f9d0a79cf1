/*
 * SQL Server version of the scheduler data access, which OnStart picks whenever the configured
 * database type is not Oracle. It uses the same query shapes against SQL Server views and tables.
 */
using System.Data;
using VeldeBex.Core;
using VeldeBex.Types.Scheduler;

namespace VeldeBex.Scheduler.DataAccess.SQL {
    public class VeldeBexSchedulerDataAccess : DataAccessBaseSQL, IVeldeBexSchedulerDataAccess {
        public DataSet GetServiceJobs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder) {
            return GetDataSet("v_MDServiceJob", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetServiceJobSetting(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder) {
            return GetDataSet("v_MDAppSetting", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetWEBConnFromDB() {
            // Convert(date, GetDate()) drops the time of day, so rows effective today still count;
            // Password and Database are bracketed as identifiers.
            string sql = @"SELECT hostname,Port, Username,[Password], [Database], Max(EffectiveDate) FROM WebDBConfiguration where EffectiveDate <= Convert(date,GetDate()) group by hostname, Port, Username,[Password], [Database]  order by Max(EffectiveDate) desc";
            return GetDataSet(sql);
        }
        public bool IsDatabaseAvailable(ref string error) {
            bool result = false;
            try {
                // Any exception, such as a failed connection, gives false with its message copied
                // into error; the returned rows are not used.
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
