using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Reporting;
using Microsoft.Practices.Unity;
using NPOS.Types.Reporting.POS;
using IXLEDEX.Reporting.DataAccess;
using NPOS.Types.Reporting;

namespace IXLEDEX.Reporting.Services
{
    /// <summary>
    /// Report data service implementation for Delivery Slip document report
    /// </summary>
    public class DeliverySlipReportDataService : NPOSReprintableDataServiceBase
    {
        /// <summary>
        /// Stays null until a LoadData overload has run, so Get_PrintedCopiesCount can tell a
        /// loaded document apart from an unloaded one.
        /// </summary>
        private int? _printedCopiesCount = null;
        private Dictionary<string, Type> _supportedParameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeliverySlipReportDataService"/>.
        /// </summary>
        public DeliverySlipReportDataService()
        {
            // Initialize supported parameters collection
            this._supportedParameters = new Dictionary<string, Type>();
            // Keys are short type names, and Get_ReportData still checks the exact type before it
            // loads anything.
            this._supportedParameters.Add(typeof(DeliverySlipDocumentParamId).Name, typeof(DeliverySlipDocumentParamId));
            this._supportedParameters.Add(typeof(DeliverySlipDocumentParamSlipNo).Name, typeof(DeliverySlipDocumentParamSlipNo));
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
            // Authorization is checked before any data access, so a denied user triggers no
            // queries at all.
            var reportingService = VeldeBex.Unity.Instance.Resolve<NPOS.Types.Reporting.IReportingModel>();

            // Check user permissions
            if (!reportingService.CanRunReport("DeliverySlipReport"))
                throw new BLLException("You are not authorized to view this report.");

            // Check pre-conditions
            var commonData = CommonDataLoader.Get("DELIVERYSLIP");

            // Check report parameter
            if (!this._supportedParameters.ContainsKey(reportParameter.GetType().Name))
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            DeliverySlipDocumentData parameterizedData = null;

            // Exact type match means a subclass of a supported parameter is rejected by the null
            // check below.
            if (reportParameter.GetType() == typeof(DeliverySlipDocumentParamId)) parameterizedData = LoadData(((DeliverySlipDocumentParamId)reportParameter).DeliverySlipId);
            if (reportParameter.GetType() == typeof(DeliverySlipDocumentParamSlipNo)) parameterizedData = LoadData(((DeliverySlipDocumentParamSlipNo)reportParameter).SlipNo);

            if (parameterizedData == null) throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // Copies keep the tables from being owned by two DataSets at once, which ADO.NET would
            // not allow.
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
            if (IsAlternatePathDefined("DeliverySlipReport"))
            {
                // A configured application setting takes precedence over this terminal's own
                // layout choice.
                return GetAlternatePath("DeliverySlipReport");
            }

            // Check if custom report layout is defined
            if (CurrentTerminal.DeliverySlipReportSettings.ReportLayout.HasValue)
            {
                // There is custom report layout
                if (CurrentTerminal.DeliverySlipReportSettings.ReportLayout.PrintingMode == "T")
                    return Path.Combine(VeldeBex.AppContext.CustomAssemblyPath, CurrentTerminal.DeliverySlipReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.DeliverySlipReportSettings.ReportLayout.ReportType);
                else
                    return Path.Combine(VeldeBex.AppContext.ReportLayoutPath, CurrentTerminal.DeliverySlipReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.DeliverySlipReportSettings.ReportLayout.ReportType);
            }

            // If path was not defined in any of the previous places, default path is selected
            return Path.Combine(VeldeBex.AppContext.SystemReportPath, "DeliverySlipDefault.rpt");
        }

        /// <summary>
        /// Gets printed copies count
        /// </summary>
        /// <returns></returns>
        protected override int Get_PrintedCopiesCount()
        {
            // Throws unless a successful load has recorded NoOfPrints, so the count is never
            // reported for data that was not fetched.
            if (!this._printedCopiesCount.HasValue)
                throw new BLLException("GetData() was never called. GetPrintedCopiesCount() can be executed only after calling GetData() first.");
            return this._printedCopiesCount.Value;
        }

        /// <summary>
        /// Gets report data structure
        /// </summary>
        /// <returns></returns>
        protected override DataSet Get_ReportDataStructure()
        {
            // Returns the schema with no rows and runs no query against the database.
            var commonData = new CommonReportData();
            var reportData = new DeliverySlipDocumentData();
            foreach (DataTable table in commonData.Tables)
                reportData.Tables.Add(table.Copy());
            return reportData;
        }


        /// <summary>
        /// Loads report data set
        /// </summary>
        /// <param name="deliverySlipId"></param>
        private DeliverySlipDocumentData LoadData(int deliverySlipId)
        {
            string sqlStr = "";
            DeliverySlipDocumentData reportData = new DeliverySlipDocumentData();

            // Load main data set
            sqlStr = string.Format("SELECT * FROM v_Report_DeliverySlip Where DeliverySlipId = {0}", deliverySlipId);
            DAL.LoadDataSet(sqlStr, reportData, reportData.v_Report_DeliverySlip.TableName);

            // Check for existing record
            if (reportData.v_Report_DeliverySlip.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            // Load all other tables
            LoadOtherTables(reportData, deliverySlipId);

            return reportData;
        }

        /// <summary>
        /// Resolves the slip number to its id and then loads child data from the first matching
        /// row.
        /// </summary>
        private DeliverySlipDocumentData LoadData(string slipNo)
        {
            string sqlStr = "";
            DeliverySlipDocumentData reportData = new DeliverySlipDocumentData();

            // Load main data set
            sqlStr = string.Format("SELECT * FROM v_Report_DeliverySlip Where SlipNo = '{0}'", EscapeSqlValue(slipNo));
            DAL.LoadDataSet(sqlStr, reportData, reportData.v_Report_DeliverySlip.TableName);

            // Check for existing record
            if (reportData.v_Report_DeliverySlip.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            // This will hold DeliverySlipId from the select query
            int deliverySlipId = DBValueToCLRConverter.ToInt(reportData.v_Report_DeliverySlip.Rows[0]["DeliverySlipId"], 0);

            // Load all other tables
            LoadOtherTables(reportData, deliverySlipId);


            return reportData;
        }

        /// <summary>
        /// Loads other tables
        /// </summary>
        /// <param name="reportDataSet"></param>
        /// <param name="deliverySlipId"></param>
        private void LoadOtherTables(DeliverySlipDocumentData reportDataSet, int deliverySlipId)
        {
            string sqlStr = "";
            int stockPointId = 0;
            int terminalId = 0;
            string customerId = "";

            // The id read from the loaded row overrides the parameter, so child data always
            // follows the row that was actually found.
            deliverySlipId = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_DeliverySlip.Rows[0]["DeliverySlipId"], 0);
            stockPointId = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_DeliverySlip.Rows[0]["StockPointId"], 0);
            // A null NoOfPrints maps to 0, which means no earlier prints.
            _printedCopiesCount = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_DeliverySlip.Rows[0]["NoOfPrints"], 0);
            terminalId = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_DeliverySlip.Rows[0]["TerminalId"], 0);
            // A null CustomerId becomes an empty string and is passed on in that form to the data
            // access layer.
            customerId = DBValueToCLRConverter.ToString(reportDataSet.v_Report_DeliverySlip.Rows[0]["CustomerId"], "");

            ReportDataAccess reportDataAccess = new ReportDataAccess();
            // Every child and lookup table for this slip is filled in by ReportDataAccess, using
            // the values read from the header row.
            reportDataAccess.LoadDeliverySlipReportData(reportDataSet, deliverySlipId, stockPointId, terminalId, customerId);
        }

        /// <summary>
        /// Gets if alternate path is defined in appsetting section
        /// </summary>
        /// <param name="reportName"></param>
        /// <returns></returns>
        private bool IsAlternatePathDefined(string reportName)
        {
            // Only key presence counts here; an empty value still overrides the terminal layout
            // and the default.
            return VeldeBex.AppContext.AppSettings.Settings[reportName] != null;
        }

        /// <summary>
        /// Returns alternate path defined in appsetting
        /// </summary>
        /// <param name="reportName"></param>
        /// <returns></returns>
        private string GetAlternatePath(string reportName)
        {
            // An absolute setting value replaces ApplicationPath when combined, and a relative one
            // is resolved under it.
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
            return (value ?? "").Replace("'", "''");
        }
    }
}
