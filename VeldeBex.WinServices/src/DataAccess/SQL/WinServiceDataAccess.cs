/*
 * SQL implementation of the same job data access. GetJobs reads the v_MDServiceJob view through
 * the base class's GetDataSet, passing on the caller's columns, filter and sort. ActivateJob and
 * DeactivateJob both call spMDServiceJobUpd, sending IsEnabled as 1 or 0 respectively.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using VeldeBex.Core;
using VeldeBex.Types.WinServices;

namespace VeldeBex.WinServices.DataAccess.SQL
{
	public class WinServiceDataAccess: DataAccessBaseSQL, IWinServiceDataAccess
    {
        #region Jobs

        public DataSet GetJobs(ColumnList columnsToFetch, FilterCriteria criteria,
                                    SortOrder sortOrder)
        {
            return GetDataSet("v_MDServiceJob", columnsToFetch, criteria, sortOrder);
        }

        public void ActivateJob(string jobShortCode)
        {
            string storedProcName = "spMDServiceJobUpd";
            // Parameter names and types match the Oracle version, so the business model can use
            // either implementation without change.
            DbCommand dbCommand = POSDB.GetStoredProcCommand(storedProcName);
            POSDB.AddInParameter(dbCommand, "ServiceJobShortCode", DbType.String, jobShortCode);
            POSDB.AddInParameter(dbCommand, "IsEnabled", DbType.Int32, 1);
            POSDB.ExecuteNonQuery(dbCommand);
        }

        public void DeactivateJob(string jobShortCode)
        {
            string storedProcName = "spMDServiceJobUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(storedProcName);
            POSDB.AddInParameter(dbCommand, "ServiceJobShortCode", DbType.String, jobShortCode);
            POSDB.AddInParameter(dbCommand, "IsEnabled", DbType.Int32, 0);
            POSDB.ExecuteNonQuery(dbCommand);
        }
        
        #endregion
    }
}
