/*
 * Builds the data set and chooses the layout file for printing one stock-point transfer document,
 * found by id or by transfer number. Get_ReportData checks the parameter type, sends it to one of
 * the two LoadData overloads and then appends copies of the common report tables. Each overload
 * loads the transfer header from v_Report_STFDoc and then calls LoadOtherTables with the transfer
 * id, which adds the transfer lines, their items and the groups of those items' articles.
 * Get_ReportFilePath tries the "PacketReport" app setting, then the terminal's transfer layout,
 * then SPTDocumentDefault.rpt.
 */
using System;
using System.Collections.Generic;
using VeldeBex;
using NPOS.Types;
using NPOS.Types.Reporting.BackOffice.StockPointTransfer;
using System.Data;
using VeldeBex.Reporting;
using VeldeBex.Core;
using System.IO;
using VeldeBex.Security;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Reporting.Services
{
    public class SPTReportDataServices : NPOSReportDataServiceBase
    {
        private Nullable<int> _printedCopiesCount;

        /// <summary>
        /// Maps the short name of each accepted parameter type to the type. Both entry methods use
        /// it to reject any other parameter.
        /// </summary>
        private Dictionary<string, Type> _supportedParameters;

        public SPTReportDataServices()
        {
            this._printedCopiesCount = null;
            _supportedParameters = new Dictionary<string, Type>();
            _supportedParameters.Add(typeof(SPTDocumentParamId).Name, typeof(SPTDocumentParamId));
            _supportedParameters.Add(typeof(SPTDocumentParamDocNo).Name, typeof(SPTDocumentParamDocNo));

        }
        protected override Dictionary<string, Type> Get_SupportedParameters()
        {
            return _supportedParameters;
        }

        protected override System.Data.DataSet Get_ReportData(IReportParameter reportParameter)
        {

            NPOS.Types.Reporting.CommonReportData commonReportData = CommonDataLoader.Get("STOCKPOINTTRANSFER");

            if (_supportedParameters.ContainsKey(reportParameter.GetType().Name) == false)
                throw new BLLException(String.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            SPTDocumentData reportData = null;

            // Exact type comparison means only one of these lines can run. A parameter that passed
            // the name check without being either type leaves reportData null, and the next check
            // throws.
            if (reportParameter.GetType() == typeof(SPTDocumentParamId)) reportData = this.LoadData(((SPTDocumentParamId)reportParameter).SPTId);
            if (reportParameter.GetType() == typeof(SPTDocumentParamDocNo)) reportData = this.LoadData(((SPTDocumentParamDocNo)reportParameter).SPTDocNo);
            if (reportData == null)
                throw new BLLException(String.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // Each common table is copied, because a DataTable held by one DataSet cannot be added
            // to another.
            foreach (DataTable dataTable in commonReportData.Tables)
                reportData.Tables.Add(dataTable.Copy());

            return reportData;
        }

        protected override string Get_ReportFilePath(IReportParameter reportParameter, params object[] contextInfo)
        {
            if (_supportedParameters.ContainsKey(reportParameter.GetType().Name) == false)
                throw new BLLException(String.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            if (IsAlternatePathDefined("PacketReport"))
            {
                //Alternate report path is defined. Use it.
                return GetAlternatePath("PacketReport");
            }
            else
            {
                // PrintingMode is not consulted here, so a configured layout always comes from the
                // report layout folder; for example, LayoutName "Transfer" with ReportType "rpt"
                // gives Transfer.rpt there.
                if (((InfoObjectBase)CurrentTerminal.StockPointTransferReportSettings.ReportLayout).HasValue)
                    return System.IO.Path.Combine(AppContext.ReportLayoutPath, CurrentTerminal.StockPointTransferReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.StockPointTransferReportSettings.ReportLayout.ReportType);
                else
                    return System.IO.Path.Combine(AppContext.SystemReportPath, "SPTDocumentDefault.rpt");
            }
        }

        /// <summary>
        /// Returns the tables Get_ReportData would fill, left empty and built without a database
        /// query.
        /// </summary>
        protected override System.Data.DataSet Get_ReportDataStructure()
        {
            NPOS.Types.Reporting.CommonReportData commonReportData = new NPOS.Types.Reporting.CommonReportData();

            SPTDocumentData reportData = new SPTDocumentData();
            foreach (DataTable dataTable in commonReportData.Tables)
                reportData.Tables.Add(dataTable.Copy());

            return reportData;
        }

        private SPTDocumentData LoadData(int sptDocId)
        {
            string sql = "";
            SPTDocumentData reportData = new SPTDocumentData();

            // The requested id goes into the SQL as an integer and is passed on unchanged to
            // LoadOtherTables. No header row raises a BLLException.
            sql = String.Format("SELECT * FROM v_Report_STFDoc WHERE STFDocId = {0}", sptDocId);
            DAL.LoadDataSet(sql, reportData, reportData.v_Report_STFDoc.TableName);

            if (reportData.v_Report_STFDoc.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            LoadOtherTables(reportData, sptDocId);

            return reportData;
        }

        private SPTDocumentData LoadData(string sptDocNo)
        {
            string sql = "";
            SPTDocumentData reportData = new SPTDocumentData();
            int sPTDocId = 0;

            // A null transfer number is treated as empty, and single quotes are doubled so the
            // value stays one SQL literal, turning T'7 into 'T''7'.
            sql = String.Format("SELECT * FROM v_Report_STFDoc WHERE TransferNo = '{0}'", (sptDocNo ?? "").Replace("'", "''"));
            DAL.LoadDataSet(sql, reportData, reportData.v_Report_STFDoc.TableName);

            if (reportData.v_Report_STFDoc.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            // Only the first header row's STFDocId keys the line, item and group queries.
            sPTDocId = reportData.v_Report_STFDoc.Rows[0]["STFDocId"].ToInt(0);

            LoadOtherTables(reportData, sPTDocId);
            return reportData;
        }

        /// <summary>
        /// True when the application settings contain this key, whatever its value.
        /// </summary>
        private bool IsAlternatePathDefined(string reportName)
        {
            if (AppContext.AppSettings.Settings[reportName] != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Places the setting's value under the application path, unless the value is rooted, in
        /// which case Path.Combine returns the value itself. Returns an empty string when the key
        /// is absent.
        /// </summary>
        private string GetAlternatePath(string reportName)
        {
            if (IsAlternatePathDefined(reportName))
                return Path.Combine(AppContext.ApplicationPath, AppContext.AppSettings.Settings[reportName].Value);
            else
                return "";
        }

        /// <summary>
        /// Runs three queries, all keyed by the same transfer id, each loading into its own table
        /// of the typed data set.
        /// </summary>
        private void LoadOtherTables(SPTDocumentData reportDataSet, int sptDocId)
        {

            string sql = "";

            sql = String.Format("SELECT * FROM v_Report_STFItem WHERE STFDocId = {0}", sptDocId);
            DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_STFItem.TableName);

            // Item groups are reached through the articles of the items on this transfer's lines.
            // DISTINCT drops view rows that are identical in every column.
            sql = String.Format("SELECT DISTINCT * FROM v_Report_ItemGroup WHERE ArticleId IN (SELECT ArticleId FROM v_Report_Item i, v_Report_STFItem STFItem WHERE i.ItemId = STFItem.ItemId AND STFItem.STFDocId = {0})", sptDocId);
            DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_ItemGroup.TableName);

            // Only items that appear on this transfer's lines are loaded.
            sql = String.Format("SELECT * FROM v_Report_Item WHERE ItemId in (SELECT ItemId FROM v_Report_STFItem WHERE STFDocId = {0})", sptDocId);
            DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_Item.TableName);
        }

    }
}
