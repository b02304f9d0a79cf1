/*
 * Runs an Oracle stored procedure named after a report's data source and returns its ref cursor
 * results as one DataSet, together with shared report data. The constructor fills a
 * CommonReportData once, with a fixed global settings row and the rows of V_ADMCMP. GetReportData
 * reads SYS.ALL_ARGUMENTS to learn how many OUT cursors to bind. It checks USER_PROCEDURES for a
 * companion procedure with an "_E" suffix and runs both procedures on one connection. It then
 * renames the result tables from a mapping cursor and merges in the common data and a print count
 * table. GetLayoutData and the private GetDataSet each open their own connection per query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Oracle.ManagedDataAccess.Client;
using TORDARIX.Report.Infrastructure;
using CommonReportData = NPOS.Types.Reporting.CommonReportData;
using AppContext = TORDARIX.Report.Infrastructure.AppContext;
namespace TORDARIX.Report.DataAccess.Oracle
{
    /// <summary>
    /// Each instance holds its own copy of the common report data, built when the instance is
    /// created.
    /// </summary>
    public class ReportDataAccess
    {
        private string _applicationPath = "";
        #region Class Constructor
        /// <summary>
        /// Building an instance already queries the database for the company view, so any
        /// connection or query error is thrown from the constructor.
        /// </summary>
        public ReportDataAccess()
        {

            Infrastructure.Logger.LogToFile("Before LoadGlobalSettings");
            _commonReportData = new CommonReportData();
            LoadGlobalSettings(_commonReportData.GlobalSettings);

            Infrastructure.Logger.LogToFile("Before V_ADMCMP");
            LoadCompanyDataTable(_commonReportData.V_ADMCMP);


        }
        #endregion
        /// <summary>
        /// Filled once in the constructor and merged into every DataSet that GetReportData returns.
        /// </summary>
        private CommonReportData _commonReportData;
        /// <summary>
        /// Get the report data for the dataset name defined in the report (.rpt) file
        /// </summary>
        /// <param name="reportDataSourceName">Should be the same as of a stored procedure name defined in the database</param>
        /// <param name="inputParams">List of input parameters that you want to pass to the stored procedure. The values should be in the order of which the stored procedure is defined and make
        /// sure the variable types matches in both stored prcedure and report (.rpt) file</param>
        public DataSet GetReportData(string reportDataSourceName, Dictionary<string, Object> inputParams)
        {
            string outParameter = "";
            string inParameter = "";
            string spMain = "";
            string spExtra = "";

            DataSet dsData = null;

            bool generateExtraTables = false;
            int outCount = 0;
            int outCountExtra = 0;

            // The name is uppercased because the dictionary views store unquoted names in upper
            // case and the lookups below compare exactly, e.g. "rpt_sales" becomes "RPT_SALES" and
            // the companion name becomes "RPT_SALES_E".
            spMain = reportDataSourceName.ToUpper();
            spExtra = spMain + "_E";
            spExtra = spExtra.ToUpper();

            // COUNT returns one row even when nothing matches, so the zero-count check below is
            // the one that rejects an unknown name or a procedure without OUT arguments.
            string outParamQuery = "SELECT COUNT(ARGUMENT_NAME) OUT_PARAM_COUNT FROM SYS.ALL_ARGUMENTS WHERE OBJECT_NAME = :objectName AND IN_OUT = 'OUT'";
            
            string outParamQueryExtra = "SELECT COUNT(ARGUMENT_NAME) OUT_PARAM_COUNT FROM SYS.ALL_ARGUMENTS WHERE OBJECT_NAME = :objectName AND IN_OUT = 'OUT'";
            // USER_PROCEDURES lists only objects of the connected schema, so the companion
            // procedure is used only when it is found there.
            string esProceduresCheck = "SELECT OBJECT_NAME FROM USER_PROCEDURES WHERE OBJECT_NAME = UPPER(:objectName)";
            DataSet dsOutCount = GetDataSet(outParamQuery, new OracleParameter("objectName", spMain));

            if (dsOutCount.Tables[0].Rows.Count == 0) throw new Exception(String.Format("OUT parameter discovery failed for stored procedure {0}", spMain));

            if (DBValueToCLRConverter.ToInt(dsOutCount.Tables[0].Rows[0]["OUT_PARAM_COUNT"], 0) == 0) throw new Exception(String.Format("No OUT parameters are defined for stored procedure {0}", spMain));

            // The OUT count decides how many RefCursor parameters are bound, e.g. a count of 3
            // binds outparam1 to outparam3.
            outCount = DBValueToCLRConverter.ToInt(dsOutCount.Tables[0].Rows[0]["OUT_PARAM_COUNT"], 0);

            //If _E procedure exists only then we need to do this the parameter calculation
            DataSet dsEsProcedures = GetDataSet(esProceduresCheck, new OracleParameter("objectName", spExtra));

            // An empty result means no companion procedure exists, and the extra command is
            // skipped entirely.
            generateExtraTables = dsEsProcedures.Tables[0].Rows.Count == 0 ? false : true;

            if (generateExtraTables)
            {
                DataSet dsOutCountExtra = GetDataSet(outParamQueryExtra, new OracleParameter("objectName", spExtra));
                if (dsOutCountExtra.Tables[0].Rows.Count == 0) throw new Exception(String.Format("OUT parameter discovery failed for stored procedure {0}", spExtra));

                if (DBValueToCLRConverter.ToInt(dsOutCountExtra.Tables[0].Rows[0]["OUT_PARAM_COUNT"], 0) == 0) throw new Exception(String.Format("No OUT parameters are defined for stored procedure {0}", spExtra));

                outCountExtra = DBValueToCLRConverter.ToInt(dsOutCountExtra.Tables[0].Rows[0]["OUT_PARAM_COUNT"], 0);
            }

            // A missing or empty CommandTimeout setting leaves the timeout at 300 seconds, and 300
            // is also passed to ToInt as the fallback for a value it cannot convert.
            String strCmdTimeOut = AppContext.AppSettings.Settings["CommandTimeout"] != null ? AppContext.AppSettings.Settings["CommandTimeout"].Value : null;
            int commandTimeOut = 300;

            if(!string.IsNullOrEmpty(strCmdTimeOut)) 
                commandTimeOut = DBValueToCLRConverter.ToInt(strCmdTimeOut, 300);
            else
                commandTimeOut = 300;

            OracleCommand objOracleCmd = new OracleCommand(spMain);
            objOracleCmd.CommandType = CommandType.StoredProcedure;
            objOracleCmd.CommandTimeout = commandTimeOut;


            // Parameters are named inparam1, inparam2 and so on in dictionary enumeration order;
            // the keys are not used, so that order must match the procedure's declared IN order. A
            // value whose type code is not Int32, String, DateTime or Object adds no parameter,
            // and a null value throws at GetType.
            int cnt = 0;
            foreach (KeyValuePair<string, Object> entry in inputParams)
            {
                cnt++;
                inParameter = "inparam" + cnt.ToString();
                switch (Type.GetTypeCode(entry.Value.GetType()))
                {
                    case TypeCode.Int32:
                        objOracleCmd.Parameters.Add(inParameter, OracleDbType.Int32, entry.Value, ParameterDirection.Input);
                        break;
                    case TypeCode.String:
                        objOracleCmd.Parameters.Add(inParameter, OracleDbType.Varchar2, entry.Value, ParameterDirection.Input);
                        break;
                    case TypeCode.DateTime:
                        objOracleCmd.Parameters.Add(inParameter, OracleDbType.Date, entry.Value, ParameterDirection.Input);
                        break;
                    // Values with type code Object, such as arrays, are bound as an Int32 PL/SQL
                    // associative array.
                    case TypeCode.Object:
                        objOracleCmd.Parameters.Add(inParameter, OracleDbType.Int32, entry.Value, ParameterDirection.Input);
                        objOracleCmd.Parameters[inParameter].CollectionType = OracleCollectionType.PLSQLAssociativeArray;
                        break;
                }
            }

            // The OUT cursors are added after all inputs, e.g. two inputs and three OUT arguments
            // give inparam1, inparam2, outparam1, outparam2, outparam3.
            for (int param = 1; param <= outCount; param++)
            {
                outParameter = "outparam" + param.ToString();
                objOracleCmd.Parameters.Add(new OracleParameter(outParameter, OracleDbType.RefCursor)).Direction = ParameterDirection.Output;
            }

            DataSet dset = new DataSet();

            // This one connection serves both the main and the companion procedure and is disposed
            // in the finally block even when a call fails.
            OracleConnection objMainConnection = new OracleConnection(AppContext.ConnectionString);
            objMainConnection.Open();
            try
            {
            objOracleCmd.Connection = objMainConnection;

            OracleDataAdapter adp = new OracleDataAdapter(objOracleCmd);
            // The adapter names the cursor results in order: "Table" for the first cursor, then
            // "Table1", "Table2" and so on.
            adp.Fill( dset);

            // The first cursor must return Source and Mapped columns, each row renaming another
            // result table. For example, Source "Table1" with Mapped "SalesHeader" renames the
            // second cursor's table. If no "Table" exists, reading its rows throws.
            DataTable refCursors = dset.Tables["Table"];

            foreach (DataRow row in refCursors.Rows)
            {
                string source = row["Source"].ToString();
                string mapped = row["Mapped"].ToString();
                dset.Tables[source].TableName = mapped;
            }

            // The mapping table is dropped so that only the renamed data tables remain.
            dset.Tables.Remove("Table");

            // The companion procedure receives the same inputs, bound by position the same way.
            if (generateExtraTables)
            {
                OracleCommand objOracleCmdES = new OracleCommand(spExtra);
                objOracleCmdES.CommandType = CommandType.StoredProcedure;
                objOracleCmdES.CommandTimeout = commandTimeOut;
                
                int cnt2 = 0;
                foreach (KeyValuePair<string, Object> entry2 in inputParams)
                {
                    cnt2++;
                    inParameter = "inparam" + cnt2.ToString();
                    switch (Type.GetTypeCode(entry2.Value.GetType()))
                    {
                        case TypeCode.Int32:
                            objOracleCmdES.Parameters.Add(inParameter, OracleDbType.Int32, entry2.Value, ParameterDirection.Input);
                            break;
                        case TypeCode.String:
                            objOracleCmdES.Parameters.Add(inParameter, OracleDbType.Varchar2, entry2.Value, ParameterDirection.Input);
                            break;
                        case TypeCode.DateTime:
                            objOracleCmdES.Parameters.Add(inParameter, OracleDbType.Date, entry2.Value, ParameterDirection.Input);
                            break;
                        case TypeCode.Object:
                            objOracleCmdES.Parameters.Add(inParameter, OracleDbType.Int32, entry2.Value, ParameterDirection.Input);
                            objOracleCmdES.Parameters[inParameter].CollectionType = OracleCollectionType.PLSQLAssociativeArray;
                            break;
                    }
                }
                for (int param2 = 1; param2 <= outCountExtra; param2++)
                {
                    // These cursors are named OutParam_E1 and so on, following the positional
                    // scheme used for the main command.
                    outParameter = "OutParam_E" + param2.ToString();
                    objOracleCmdES.Parameters.Add(new OracleParameter(outParameter, OracleDbType.RefCursor)).Direction = ParameterDirection.Output;
                }
                objOracleCmdES.Connection = objMainConnection;


                dsData = new DataSet();

                OracleDataAdapter adpData = new OracleDataAdapter(objOracleCmdES);
                adpData.Fill(dsData);

                // The companion's first cursor follows the same Source and Mapped convention as
                // the main procedure's.
                DataTable refCursors1 = dsData.Tables["Table"];

                foreach (DataRow row in refCursors1.Rows)
                {
                    string source = row["Source"].ToString();
                    string mapped = row["Mapped"].ToString();
                    dsData.Tables[source].TableName = mapped;
                }

                dsData.Tables.Remove("Table");
            }
            }
            finally
            {
                objMainConnection.Dispose();
            }

            // An empty print count table is added so the returned DataSet contains that table.
            PrintSettings.PrintCountDataTable dtblPrintCount = new PrintSettings.PrintCountDataTable();

            // Merge order: the common settings and company tables first, then the print count
            // table, then the companion procedure's renamed tables.
            dset.Merge(this._commonReportData);
            dset.Merge(dtblPrintCount);

            if (generateExtraTables)
                dset.Merge(dsData);

            return dset;
        }

        /// <summary>
        /// Returns the first result table of the MENUDOCREPORT query for the given Code; it has no
        /// rows when no layout matches.
        /// </summary>
        public DataTable GetLayoutData(int layoutId)
        {
            DataSet dsData = new DataSet();
            using (OracleConnection objMainConnection = new OracleConnection(TORDARIX.Report.Infrastructure.AppContext.ConnectionString))
            {
                objMainConnection.Open();
                OracleCommand objOracleCmd = new OracleCommand("SELECT * FROM MENUDOCREPORT WHERE Code =" + layoutId);
                objOracleCmd.Connection = objMainConnection;
                objOracleCmd.CommandType = CommandType.Text;
                OracleDataAdapter adp = new OracleDataAdapter(objOracleCmd);
                adp.Fill(dsData);
            }
            return dsData.Tables[0];
        }

        /// <summary>
        /// Get the dataset for the provided query
        /// </summary>
        private DataSet GetDataSet(string query, params OracleParameter[] parameters)
        {
            try
            {
                using (OracleConnection objMainConnection = new OracleConnection(TORDARIX.Report.Infrastructure.AppContext.ConnectionString))
                {
                    objMainConnection.Open();
                    DataSet dset = new DataSet();

                    OracleCommand objOracleCmd = new OracleCommand(query);
                    objOracleCmd.Connection = objMainConnection;
                    objOracleCmd.CommandType = CommandType.Text;
                    // A fixed 600-second timeout applies to these lookups, separate from the
                    // CommandTimeout setting used for the report procedures.
                    objOracleCmd.CommandTimeout = 600;
                    if (parameters != null)
                        objOracleCmd.Parameters.AddRange(parameters);

                    OracleDataAdapter adp = new OracleDataAdapter(objOracleCmd);
                    adp.Fill(dset);
                    return dset;
                }
            }
            catch (Exception)
            {
                throw;   
            }
        }


        /// <summary>
        /// The values are fixed here rather than read from the database, and each call adds one
        /// more row; the constructor calls it once.
        /// </summary>
        private void LoadGlobalSettings(CommonReportData.GlobalSettingsDataTable dtblGlobalSettings)
        {
            CommonReportData.GlobalSettingsRow row = dtblGlobalSettings.NewGlobalSettingsRow();
            row.BaseCurrencyName = "Indian Rupees";
            row.BaseCurrencyShortCode = "INR";
            row.BaseCurrencySymbol = "Rs.";
            row.LongDateFormat = "MMM dd, yyyy";
            row.LongDateTimeFormat = "MMM dd, yyyy h:mm:ss tt";
            row.StandardDateFormat = "dd/MM/yyyy";
            row.StandardDateTimeFormat = "dd/MM/yyyy hh:mm:ss";
            dtblGlobalSettings.AddGlobalSettingsRow(row);
        }

        /// <summary>
        /// The untyped query result is copied into the typed company table through
        /// Utilities.BuildTypedDataTable.
        /// </summary>
        private void LoadCompanyDataTable(CommonReportData.V_ADMCMPDataTable dtblCompany)
        {
            DataSet dsData = new DataSet();
            using (OracleConnection objMainConnection = new OracleConnection(TORDARIX.Report.Infrastructure.AppContext.ConnectionString))
            {
                objMainConnection.Open();
                OracleCommand objOracleCmd = new OracleCommand("SELECT * FROM V_ADMCMP");

                objOracleCmd.Connection = objMainConnection;
                objOracleCmd.CommandType = CommandType.Text;
                OracleDataAdapter adp = new OracleDataAdapter(objOracleCmd);

                adp.Fill(dsData);
            }
            Utilities.BuildTypedDataTable(dtblCompany, dsData.Tables[0]);
        }
    }
}
