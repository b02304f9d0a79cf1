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
    /// Report data service implementation for Delivery Slip Void document report
    /// </summary>
    public class DeliverySlipVoidReportDataService : NPOSReprintableDataServiceBase
    {
        /// <summary>
        /// Stays null until a LoadData overload has run, which is what lets Get_PrintedCopiesCount
        /// refuse to answer before data was fetched.
        /// </summary>
        private int? _printedCopiesCount = null;
        private Dictionary<string, Type> _supportedParameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeliverySlipVoidReportDataService"/>.
        /// </summary>
        public DeliverySlipVoidReportDataService()
        {
            // Initialize supported parameters collection
            this._supportedParameters = new Dictionary<string, Type>();
            // Keys are the short type names, so parameter classes with the same name in different
            // namespaces would be treated as the same parameter here.
            this._supportedParameters.Add(typeof(DeliverySlipVoidDocumentParamId).Name, typeof(DeliverySlipVoidDocumentParamId));
            this._supportedParameters.Add(typeof(DeliverySlipVoidDocumentParamSlipNo).Name, typeof(DeliverySlipVoidDocumentParamSlipNo));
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
            // The permission check runs first, so an unauthorized caller is turned away before any
            // common data or document rows are read.
            var reportingService = VeldeBex.Unity.Instance.Resolve<NPOS.Types.Reporting.IReportingModel>();

            // Check user permissions
            if (!reportingService.CanRunReport("DeliverySlipVoidReport"))
                throw new BLLException("You are not authorized to view this report.");

            // Check pre-conditions
            var commonData = CommonDataLoader.Get("VOIDDELIVERYSLIP");

            // Check report parameter
            if (!this._supportedParameters.ContainsKey(reportParameter.GetType().Name))
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // Stays null when the runtime type is only name-matched, for example a subclass or a
            // same-named type, so the check below still rejects it.
            DeliverySlipVoidDocumentData parameterizedData = null;

            // Exact type comparison, not "is", so a derived parameter type falls through to the
            // unsupported-parameter error.
            if (reportParameter.GetType() == typeof(DeliverySlipVoidDocumentParamId)) parameterizedData = LoadData(((DeliverySlipVoidDocumentParamId)reportParameter).DeliverySlipVoidId);
            if (reportParameter.GetType() == typeof(DeliverySlipVoidDocumentParamSlipNo)) parameterizedData = LoadData(((DeliverySlipVoidDocumentParamSlipNo)reportParameter).DeliveryVoidSlipNo);

            if (parameterizedData == null) throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // The common tables are copied because a DataTable can belong to only one DataSet, and
            // adding the loaded originals would throw.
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
            if (IsAlternatePathDefined("DeliverySlipVoidReport"))
            {
                // An application setting under the report name wins over any terminal layout, even
                // when that terminal has a custom layout configured.
                return GetAlternatePath("DeliverySlipVoidReport");
            }

            // Check if custom report layout is defined
            if (CurrentTerminal.DeliverySlipVoidReportSettings.ReportLayout.HasValue)
            {
                // There is custom report layout
                if (CurrentTerminal.DeliverySlipVoidReportSettings.ReportLayout.PrintingMode == "T")
                    return Path.Combine(VeldeBex.AppContext.CustomAssemblyPath, CurrentTerminal.DeliverySlipVoidReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.DeliverySlipVoidReportSettings.ReportLayout.ReportType);
                else
                    return Path.Combine(VeldeBex.AppContext.ReportLayoutPath, CurrentTerminal.DeliverySlipVoidReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.DeliverySlipVoidReportSettings.ReportLayout.ReportType);
            }

            // If path was not defined in any of the previous places, default path is selected
            return Path.Combine(VeldeBex.AppContext.SystemReportPath, "DeliverySlipVoidDefault.rpt");
        }

        /// <summary>
        /// Gets printed copies count
        /// </summary>
        /// <returns></returns>
        protected override int Get_PrintedCopiesCount()
        {
            // Only a completed LoadData sets the count; a failed or missing lookup leaves it
            // unset, so this throws instead of returning zero.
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
            // Builds the empty schema only (no query runs), so layout design tools can see the
            // document tables together with the common tables.
            var commonData = new CommonReportData();
            var reportData = new DeliverySlipVoidDocumentData();
            foreach (DataTable table in commonData.Tables)
                reportData.Tables.Add(table.Copy());
            return reportData;
        }


        /// <summary>
        /// Loads report data set
        /// </summary>
        /// <param name="deliverySlipVoidId"></param>
        private DeliverySlipVoidDocumentData LoadData(int deliverySlipVoidId)
        {
            string sqlStr = "";
            DeliverySlipVoidDocumentData reportData = new DeliverySlipVoidDocumentData();

            // Load main data set
            sqlStr = string.Format("SELECT * FROM v_Report_DeliverySlipVoid Where DeliverySlipVoidId = {0}", deliverySlipVoidId);
            // The id is an int, so formatting it straight into the SQL cannot change the query's
            // shape.
            DAL.LoadDataSet(sqlStr, reportData, reportData.v_Report_DeliverySlipVoid.TableName);

            // Check for existing record
            if (reportData.v_Report_DeliverySlipVoid.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            // Load all other tables
            LoadOtherTables(reportData, deliverySlipVoidId);

            return reportData;
        }

        /// <summary>
        /// Looks up by document number and then carries on with the id read from the first matching
        /// row; if several rows match, only the first one's details are loaded.
        /// </summary>
        private DeliverySlipVoidDocumentData LoadData(string deliveryVoidSlipNo)
        {
            string sqlStr = "";
            DeliverySlipVoidDocumentData reportData = new DeliverySlipVoidDocumentData();

            // Load main data set
            sqlStr = string.Format("SELECT * FROM v_Report_DeliverySlipVoid Where VoidSlipNo = '{0}'", EscapeSqlValue(deliveryVoidSlipNo));
            DAL.LoadDataSet(sqlStr, reportData, reportData.v_Report_DeliverySlipVoid.TableName);

            // Check for existing record
            if (reportData.v_Report_DeliverySlipVoid.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            // This will hold DeliverySlipvoidId from the select query
            int deliverySlipVoidId = DBValueToCLRConverter.ToInt(reportData.v_Report_DeliverySlipVoid.Rows[0]["DeliverySlipVoidId"], 0);

            // Load all other tables
            LoadOtherTables(reportData, deliverySlipVoidId);

            return reportData;
        }

        /// <summary>
        /// Loads other tables
        /// </summary>
        /// <param name="reportDataSet"></param>
        /// <param name="deliverySlipVoidId"></param>
        private void LoadOtherTables(DeliverySlipVoidDocumentData reportDataSet, int deliverySlipVoidId)
        {
            string sqlStr = "";
            int stockPointId = 0;
            int terminalId = 0;
            // The id is re-read from the loaded row and overrides the argument, so both overloads
            // load child tables for the row that was actually found.
            deliverySlipVoidId = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_DeliverySlipVoid.Rows[0]["DeliverySlipVoidId"], 0);
            stockPointId = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_DeliverySlipVoid.Rows[0]["StockPointId"], 0);
            // A null NoOfPrints turns into 0, which is what the reprint logic gets back for a
            // document that was never printed.
            _printedCopiesCount = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_DeliverySlipVoid.Rows[0]["NoOfPrints"], 0);
            terminalId = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_DeliverySlipVoid.Rows[0]["TerminalId"], 0);
            sqlStr = string.Format("SELECT * FROM v_Report_DeliverySlipItemVoid Where DeliverySlipVoidId = {0}", deliverySlipVoidId);
            DAL.LoadDataSet(sqlStr, reportDataSet, reportDataSet.v_Report_DeliverySlipItemVoid.TableName);
            // Items and item groups are filtered through the void item view, so only items that
            // appear on this voided slip get loaded.
            sqlStr = string.Format("SELECT * FROM v_Report_Item WHERE ItemId in (SELECT ItemId FROM v_Report_DeliverySlipItemVoid WHERE DeliverySlipVoidId = {0})", deliverySlipVoidId);
            DAL.LoadDataSet(sqlStr, reportDataSet, reportDataSet.v_Report_Item.TableName);
            sqlStr = string.Format("SELECT DISTINCT * FROM v_Report_ItemGroup WHERE  ArticleId IN (SELECT ArticleId FROM v_Report_Item i, v_Report_DeliverySlipItemVoid pbi WHERE i.ItemId = pbi.ItemId AND pbi.DeliverySlipVoidId = {0})", deliverySlipVoidId);
            DAL.LoadDataSet(sqlStr, reportDataSet, reportDataSet.v_Report_ItemGroup.TableName);
            // A missing TerminalId becomes 0 and usually matches no terminal, which leaves
            // v_Terminal empty rather than raising an error.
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
            // Only the key's presence is tested, so a key with an empty value still counts as
            // defined and ends up resolving to the application path itself.
            return VeldeBex.AppContext.AppSettings.Settings[reportName] != null;
        }

        /// <summary>
        /// Returns alternate path defined in appsetting
        /// </summary>
        /// <param name="reportName"></param>
        /// <returns></returns>
        private string GetAlternatePath(string reportName)
        {
            // A relative setting value is resolved against ApplicationPath, while an absolute one
            // replaces it, because that is how Path.Combine behaves.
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
            // A null input is treated as an empty string, so a null document number searches for
            // '' and ends in the no-records error.
            return (value ?? "").Replace("'", "''");
        }
    }
}
