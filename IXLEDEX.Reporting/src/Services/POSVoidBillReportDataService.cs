/*
 * Builds the data set for a voided POS bill report and picks the layout file it is printed with.
 * Get_ReportData checks that the current user may run the report, loads the common data, and picks
 * a LoadData overload by the exact runtime type of the parameter. It then appends copies of the
 * common tables. Both overloads read the main row from v_Report_POSVoidBill, throw when it is
 * missing, and hand off to LoadOtherTables for item, group, customer, card and terminal rows.
 * _printedCopiesCount is set during that load, so Get_PrintedCopiesCount works only after a
 * successful data load on the same instance. Get_ReportFilePath tries an app setting first, then
 * the terminal's custom layout, then the default file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Reporting;
using Microsoft.Practices.Unity;
using NPOS.Types.Reporting.POS;
using NPOS.Types.Reporting;

namespace IXLEDEX.Reporting.Services
{
    /// <summary>
    /// Report data service implementation for POSBill Void document report
    /// </summary>
    public class POSVoidBillReportDataService : NPOSReprintableDataServiceBase
    {
        /// <summary>
        /// Stays null until LoadOtherTables reads NoOfPrints from the main row, and keeps the last
        /// loaded value if the instance is reused.
        /// </summary>
        private int? _printedCopiesCount = null;
        /// <summary>
        /// Keyed by the short Type.Name of each parameter type, which is what the ContainsKey
        /// checks in Get_ReportData and Get_ReportFilePath compare against.
        /// </summary>
        private Dictionary<string, Type> _supportedParameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="POSVoidBillReportDataService"/>.
        /// </summary>
        public POSVoidBillReportDataService()
        {
            // Initialize supported parameters collection
            this._supportedParameters = new Dictionary<string, Type>();
            // Each parameter type's name must be distinct, since Dictionary.Add throws on a
            // duplicate key.
            this._supportedParameters.Add(typeof(POSBillVoidDocumentParamBillId).Name, typeof(POSBillVoidDocumentParamBillId));
            this._supportedParameters.Add(typeof(POSBillVoidDocumentParamBillNo).Name, typeof(POSBillVoidDocumentParamBillNo));
        }


        /// <summary>
        /// Gets supported report parameters.
        /// </summary>
        /// <returns>System.Dictionary&lt;System.String, System.Type&gt;.</returns>
        protected override Dictionary<string, Type> Get_SupportedParameters()
        {
            return this._supportedParameters;
        }

        /// <summary>
        /// Gets report data
        /// </summary>
        /// <param name="reportParameter"></param>
        /// <returns></returns>
        protected override DataSet Get_ReportData(IReportParameter reportParameter)
        {
            // The permission check runs before any query, so an unauthorized caller gets no data
            // loaded at all.
            var reportingService = VeldeBex.Unity.Instance.Resolve<NPOS.Types.Reporting.IReportingModel>();

            // Check user permissions
            if (!reportingService.CanRunReport("POSVoidBillReport"))
                throw new BLLException("You are not authorized to view this report.");

            // Check pre-conditions
            var commonData = CommonDataLoader.Get("VOIDPOSBILL");

            // Check report parameter
            if (!this._supportedParameters.ContainsKey(reportParameter.GetType().Name))
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // Stays null when neither exact type test below matches, and the check after them
            // turns that into the unsupported-parameter error.
            POSBillVoidDocumentData parameterizedData = null;

            // Exact type equality routes an id parameter to the int overload and a bill-number
            // parameter to the string overload.
            if (reportParameter.GetType() == typeof(POSBillVoidDocumentParamBillId)) parameterizedData = LoadData(((POSBillVoidDocumentParamBillId)reportParameter).POSBillVoidId);
            if (reportParameter.GetType() == typeof(POSBillVoidDocumentParamBillNo)) parameterizedData = LoadData(((POSBillVoidDocumentParamBillNo)reportParameter).POSVoidBillNo);

            // Reached only when the parameter's name is in the dictionary but its exact type is
            // neither supported type.
            if (parameterizedData == null) throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // Common tables go after the document tables. Each is copied because a DataTable can
            // belong to only one DataSet, so adding the original would throw. A common table
            // sharing a name with a document table would also make Add throw.
            foreach (DataTable table in commonData.Tables)
            {
                parameterizedData.Tables.Add(table.Copy());
            }
            return parameterizedData;
        }

        /// <summary>
        /// Gets report file path
        /// </summary>
        /// <param name="reportParameter"></param>
        /// <param name="contextInfo"></param>
        /// <returns></returns>
        protected override string Get_ReportFilePath(IReportParameter reportParameter, params object[] contextInfo)
        {
            // Check report parameter
            if (!this._supportedParameters.ContainsKey(reportParameter.GetType().Name))
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // Check if alternate path was supplied in App.Settings
            if (IsAlternatePathDefined("POSVoidBillReport"))
            {
                // The app setting wins over any terminal layout. Path.Combine returns the setting
                // unchanged when it is already an absolute path.
                return GetAlternatePath("POSVoidBillReport");
            }

            // Check if custom report layout is defined
            if (CurrentTerminal.VoidBillReportSettings.ReportLayout.HasValue)
            {
                // There is custom report layout
                if (CurrentTerminal.VoidBillReportSettings.ReportLayout.PrintingMode == "T")
                    return Path.Combine(VeldeBex.AppContext.CustomAssemblyPath, CurrentTerminal.VoidBillReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.VoidBillReportSettings.ReportLayout.ReportType);
                else
                    return Path.Combine(VeldeBex.AppContext.ReportLayoutPath, CurrentTerminal.VoidBillReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.VoidBillReportSettings.ReportLayout.ReportType);
            }

            // If path was not defined in any of the previous places, default path is selected
            return Path.Combine(VeldeBex.AppContext.SystemReportPath, "POSVoidBillDefault.rpt");
        }

        /// <summary>
        /// Gets printed copies count
        /// </summary>
        /// <returns></returns>
        protected override int Get_PrintedCopiesCount()
        {
            // A load that threw before LoadOtherTables ran leaves the previous value, or null, in
            // place.
            if (!this._printedCopiesCount.HasValue)
                throw new BLLException("GetData() was never called. GetPrintedCopiesCount() can be executed only after calling GetData() first.");
            // This is NoOfPrints as stored on the main row; a database null was read as 0.
            return this._printedCopiesCount.Value;
        }

        /// <summary>
        /// Gets report data structure
        /// </summary>
        /// <returns></returns>
        protected override DataSet Get_ReportDataStructure()
        {
            // Builds the empty schema, with the document tables plus copies of the common report
            // tables, so it has the same shape Get_ReportData returns but runs no queries.
            var commonData = new CommonReportData();
            var reportData = new POSBillVoidDocumentData();
            foreach (DataTable table in commonData.Tables)
                reportData.Tables.Add(table.Copy());
            return reportData;
        }


        /// <summary>
        /// Loads report data set
        /// </summary>
        /// <param name="posVoidBillId"></param>
        private POSBillVoidDocumentData LoadData(int posVoidBillId)
        {
            string sqlStr = "";
            // A fresh data set per call, so every table starts empty before filling.
            POSBillVoidDocumentData reportData = new POSBillVoidDocumentData();

            // Load main data set
            sqlStr = string.Format("SELECT * FROM v_Report_POSVoidBill Where POSVoidBillId = {0}", posVoidBillId);
            // Fills the table named by the typed table's TableName; the numeric id is written
            // straight into the WHERE clause.
            DAL.LoadDataSet(sqlStr, reportData, reportData.v_Report_POSVoidBill.TableName);

            // Check for existing record
            if (reportData.v_Report_POSVoidBill.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            // Load all other tables
            LoadOtherTables(reportData, posVoidBillId);

            return reportData;
        }

        /// <summary>
        /// Looks up the main row by bill number text instead of by id.
        /// </summary>
        private POSBillVoidDocumentData LoadData(string posVoidBillNo)
        {
            string sqlStr = "";
            POSBillVoidDocumentData reportData = new POSBillVoidDocumentData();

            // Load main data set
            sqlStr = string.Format("SELECT * FROM v_Report_POSVoidBill Where voidBillNo = '{0}'", EscapeSqlValue(posVoidBillNo));
            // The number is quoted after EscapeSqlValue, so a number A'1 appears as 'A''1'. If
            // several rows match, all are loaded, but only the first row drives the detail
            // queries.
            DAL.LoadDataSet(sqlStr, reportData, reportData.v_Report_POSVoidBill.TableName);

            // Check for existing record
            if (reportData.v_Report_POSVoidBill.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            // This will hold POSVoidBillId from the select query
            int posVoidBillId = DBValueToCLRConverter.ToInt(reportData.v_Report_POSVoidBill.Rows[0]["POSVoidBillId"], 0);

            // Load all other tables
            LoadOtherTables(reportData, posVoidBillId);

            return reportData;
        }

        /// <summary>
        /// Loads other tables
        /// </summary>
        /// <param name="reportDataSet"></param>
        /// <param name="posVoidBillId"></param>
        private void LoadOtherTables(POSBillVoidDocumentData reportDataSet, int posVoidBillId)
        {
            // These defaults stand when the matching main-row columns are database null.
            string sqlStr = "";
            string lpCardNo = "";
            int stockPointId = 0;
            int terminalId = 0;
            string customerId = "";


            // The parameter is overwritten with the first row's POSVoidBillId, so both overloads
            // query details by the id actually loaded; a null column gives 0.
            posVoidBillId = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_POSVoidBill.Rows[0]["POSVoidBillId"], 0);
            customerId = DBValueToCLRConverter.ToString(reportDataSet.v_Report_POSVoidBill.Rows[0]["CustomerId"], "");
            lpCardNo = DBValueToCLRConverter.ToString(reportDataSet.v_Report_POSVoidBill.Rows[0]["LPCardNo"], "");
            stockPointId = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_POSVoidBill.Rows[0]["StockPointId"], 0);
            // This assignment is what later lets Get_PrintedCopiesCount succeed.
            _printedCopiesCount = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_POSVoidBill.Rows[0]["NoOfPrints"], 0);
            terminalId = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_POSVoidBill.Rows[0]["TerminalId"], 0);

            // Detail loads run in order: item lines, then the items they reference, then the
            // distinct item groups of those items' articles, each keyed by the same bill id.
            sqlStr = string.Format("SELECT * FROM v_Report_POSBillItemVoid Where POSBillVoidId = {0}", posVoidBillId);
            DAL.LoadDataSet(sqlStr, reportDataSet, reportDataSet.v_Report_POSBillItemVoid.TableName);
            sqlStr = string.Format("SELECT * FROM v_Report_Item WHERE ItemId in (SELECT ItemId FROM POSBillItemVoid WHERE POSBillVoidId = {0})", posVoidBillId);
            DAL.LoadDataSet(sqlStr, reportDataSet, reportDataSet.v_Report_Item.TableName);
            sqlStr = string.Format("SELECT DISTINCT * FROM v_Report_ItemGroup WHERE  ArticleId IN (SELECT ArticleId FROM v_Report_Item i, POSBillItemVoid pbi WHERE i.ItemId = pbi.ItemId AND pbi.POSBillVoidId = {0})", posVoidBillId);
            DAL.LoadDataSet(sqlStr, reportDataSet, reportDataSet.v_Report_ItemGroup.TableName);
            // Customer rows are loaded only when the main row has a non-empty CustomerId;
            // otherwise v_Customer stays empty.
            if (!String.IsNullOrEmpty(customerId))
            {
                sqlStr = string.Format("SELECT * FROM v_Customer Where CustomerId = '{0}'", EscapeSqlValue(customerId));
                DAL.LoadDataSet(sqlStr, reportDataSet, reportDataSet.v_Customer.TableName);
            }
            // Same rule for the loyalty card: an empty LPCardNo leaves v_LPCard empty.
            if (!String.IsNullOrEmpty(lpCardNo))
            {
                sqlStr = string.Format("SELECT * FROM v_LPCard Where CardNo = '{0}'", EscapeSqlValue(lpCardNo));
                DAL.LoadDataSet(sqlStr, reportDataSet, reportDataSet.v_LPCard.TableName);
            }
            // The terminal row is loaded by the main row's TerminalId, which is 0 when that column
            // is null.
            sqlStr = string.Format("SELECT * FROM v_Terminal WHERE TerminalId = {0}", terminalId);
            DAL.LoadDataSet(sqlStr, reportDataSet, reportDataSet.v_Terminal.TableName);
        }

        /// <summary>
        /// Gets if alternate path is defined in appsetting section
        /// </summary>
        /// <param name="reportName"></param>
        /// <returns></returns>
        private bool IsAlternatePathDefined(string reportName)
        {
            // True whenever the key exists in app settings, even if its value is empty.
            return VeldeBex.AppContext.AppSettings.Settings[reportName] != null;
        }

        /// <summary>
        /// Returns alternate path defined in appsetting
        /// </summary>
        /// <param name="reportName"></param>
        /// <returns></returns>
        private string GetAlternatePath(string reportName)
        {
            // Returns an empty string when the key is missing, though Get_ReportFilePath only
            // calls this after IsAlternatePathDefined returned true.
            if (IsAlternatePathDefined(reportName)) return Path.Combine(VeldeBex.AppContext.ApplicationPath, VeldeBex.AppContext.AppSettings.Settings[reportName].Value);
            else return "";
        }

        /// <summary>
        /// Escapes a value for use inside a quoted SQL string literal
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            // Null becomes an empty string and each single quote is doubled, so O'Neil becomes
            // O''Neil inside a quoted literal.
            return (value ?? "").Replace("'", "''");
        }
    }
}
