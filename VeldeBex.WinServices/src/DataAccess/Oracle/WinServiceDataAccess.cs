/*
 * Oracle implementation of the job data access used by the business model. GetJobs reads the
 * v_PSITE_SERVICEJOB view through the base class's GetDataSet, passing on the caller's columns,
 * filter and sort. ActivateJob and DeactivateJob call the same update procedure,
 * p_psite_servicejob_upd, and differ only in the IsEnabled value they pass, 1 or 0.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using VeldeBex.Core;
using VeldeBex.Types.WinServices;

namespace VeldeBex.WinServices.DataAccess.Oracle
{
	public class WinServiceDataAccess: DataAccessBaseOracle, IWinServiceDataAccess
    {
        #region Jobs

        public DataSet GetJobs(ColumnList columnsToFetch, FilterCriteria criteria,
                                    SortOrder sortOrder)
        {
            return GetDataSet("v_PSITE_SERVICEJOB", columnsToFetch, criteria, sortOrder);
        }
        
        public void ActivateJob(string jobShortCode)
        {
            string storedProcName = "p_psite_servicejob_upd";
            // Each call builds a new stored-procedure command on POSDB from the base class,
            // binding the short code as a string and the flag as Int32.
            DbCommand dbCommand = POSDB.GetStoredProcCommand(storedProcName);
            POSDB.AddInParameter(dbCommand, "ServiceJobShortCode", DbType.String, jobShortCode);
            POSDB.AddInParameter(dbCommand, "IsEnabled", DbType.Int32, 1);
            POSDB.ExecuteNonQuery(dbCommand);
        }

        public void DeactivateJob(string jobShortCode)
        {
            string storedProcName = "p_psite_servicejob_upd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(storedProcName);
            POSDB.AddInParameter(dbCommand, "ServiceJobShortCode", DbType.String, jobShortCode);
            POSDB.AddInParameter(dbCommand, "IsEnabled", DbType.Int32, 0);
            POSDB.ExecuteNonQuery(dbCommand);
        }
        
        #endregion
    }
}
