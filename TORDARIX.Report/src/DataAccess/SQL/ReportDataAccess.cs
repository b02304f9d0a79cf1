using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using TORDARIX.Report.Infrastructure;
using AppContext = TORDARIX.Report.Infrastructure.AppContext;

namespace TORDARIX.Report.DataAccess.SQL
{
    /// <summary>
    /// Report data access for SQL Server; the report document creates it when the database type
    /// is not Oracle.
    /// </summary>
    public class ReportDataAccess
    {
        /// <summary>
        /// Runs the stored procedure named reportDataSourceName with the input values in the
        /// dictionary's order, as the Oracle data access binds them, and returns its result sets
        /// with the PrintCount table's schema merged in.
        /// </summary>
        public DataSet GetReportData(string reportDataSourceName, Dictionary<string, Object> inputParams)
        {
            // A missing or unparsable "CommandTimeout" setting falls back to 300 seconds.
            String strCmdTimeOut = AppContext.AppSettings.Settings["CommandTimeout"] != null ? AppContext.AppSettings.Settings["CommandTimeout"].Value : null;
            SqlCommand objSqlCmd = new SqlCommand();
            objSqlCmd.CommandTimeout = DBValueToCLRConverter.ToInt(strCmdTimeOut, 300);

            string arguments = "";
            int cnt = 0;
            foreach (KeyValuePair<string, Object> entry in inputParams)
            {
                cnt++;
                string inParameter = "@inparam" + cnt.ToString();
                arguments += (cnt == 1 ? " " : ", ") + inParameter;
                objSqlCmd.Parameters.AddWithValue(inParameter, entry.Value ?? DBNull.Value);
            }
            objSqlCmd.CommandText = "EXEC [" + reportDataSourceName.Replace("]", "]]") + "]" + arguments;

            DataSet dset = new DataSet();
            using (SqlConnection objMainConnection = new SqlConnection(AppContext.ConnectionString))
            {
                objSqlCmd.Connection = objMainConnection;
                SqlDataAdapter adp = new SqlDataAdapter(objSqlCmd);
                adp.Fill(dset);
            }

            dset.Merge(new PrintSettings.PrintCountDataTable());
            return dset;
        }
    }
}
