/*
 * Builds the data set and chooses the layout file for printing one pay-drop document, found either
 * by numeric id or by document number. Get_ReportData checks the parameter type, sends it to one
 * of the two LoadData overloads and then appends copies of the common report tables. Both
 * overloads load the v_BelroZaDrop row first and then pass the same data set to LoadOtherTables,
 * which adds the mode-of-payment rows and their count rows for that drop. Get_ReportFilePath picks
 * the layout separately: an app setting first, then the terminal's configured layout, then a
 * built-in default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeBex;
using NPOS.Types;
using NPOS.Types.Reporting.BackOffice;
using NPOS.Types.Reporting.BackOffice.BelroZaDrop;
using System.Data;
using VeldeBex.Reporting;
using VeldeBex.Core;
using VeldeBex.Security;
using System.IO;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Reporting.Services
{
    public class BelroZaDropDataService : NPOSReportDataServiceBase
    {
        /// <summary>
        /// Maps the short name of each accepted parameter type to the type. It is filled once in
        /// the constructor, and both Get_ReportData and Get_ReportFilePath use it to reject any
        /// other parameter.
        /// </summary>
        private Dictionary<string, Type> _supportedParameters;

        public BelroZaDropDataService()
        {
            _supportedParameters = new Dictionary<string, Type>();
            _supportedParameters.Add(typeof(BelroZaDropDocumentParamId).Name, typeof(BelroZaDropDocumentParamId));
            _supportedParameters.Add(typeof(BelroZaDropDocumentParamBillNo).Name, typeof(BelroZaDropDocumentParamBillNo));

        }
        protected override Dictionary<string, Type> Get_SupportedParameters()
        {
            return _supportedParameters;
        }

        protected override System.Data.DataSet Get_ReportData(IReportParameter reportParameter)
        {
            NPOS.Types.Reporting.CommonReportData commonReportData = CommonDataLoader.Get("POSPAYDROP");

            // The check goes by short type name, while the dispatch below compares exact types. A
            // parameter class that only shares a supported name passes here, matches neither
            // branch, and is then caught by the null check.
            if (_supportedParameters.ContainsKey(reportParameter.GetType().Name) == false)
                throw new BLLException(String.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            BelroZaDropDocumentData reportData = null;

            if (reportParameter.GetType() == typeof(BelroZaDropDocumentParamId)) reportData = this.LoadData(((BelroZaDropDocumentParamId)reportParameter).BelroZaDropId);
            if (reportParameter.GetType() == typeof(BelroZaDropDocumentParamBillNo)) reportData = this.LoadData(((BelroZaDropDocumentParamBillNo)reportParameter).DocumentNo);
            if (reportData == null)
                throw new BLLException(String.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // Each common table is copied because a DataTable that already belongs to one DataSet
            // cannot be added to another. The copies put the shared data beside the pay-drop
            // tables.
            foreach (DataTable dataTable in commonReportData.Tables)
                reportData.Tables.Add(dataTable.Copy());

            return reportData;
        }

        protected override string Get_ReportFilePath(IReportParameter reportParameter, params object[] contextInfo)
        {
            if (_supportedParameters.ContainsKey(reportParameter.GetType().Name) == false)
                throw new BLLException(String.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // Lookup order is the "PayDrop" app setting, then the terminal's pay-drop layout, then
            // PayDropDefault.rpt in the system report folder.
            if (IsAlternatePathDefined("PayDrop"))
            {
                //Alternate report path is defined. Use it.
                return GetAlternatePath("PayDrop");
            }
            else
            {
                // The file name is LayoutName + "." + ReportType; for example, LayoutName "Drop"
                // with ReportType "rpt" gives Drop.rpt. Only the folder depends on PrintingMode.
                if (((InfoObjectBase)CurrentTerminal.BelroZaDropReportSettings.ReportLayout).HasValue)
                {
                    //if printing mode is text + cash tray pop up use report layour from DLL
                    if (CurrentTerminal.BelroZaDropReportSettings.ReportLayout.PrintingMode == "T")
                        return System.IO.Path.Combine(AppContext.CustomAssemblyPath, CurrentTerminal.BelroZaDropReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.BelroZaDropReportSettings.ReportLayout.ReportType);
                    else
                        return System.IO.Path.Combine(AppContext.ReportLayoutPath, CurrentTerminal.BelroZaDropReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.BelroZaDropReportSettings.ReportLayout.ReportType);
                }
                else
                {
                    return System.IO.Path.Combine(AppContext.SystemReportPath, "PayDropDefault.rpt");
                }

            }
        }

        /// <summary>
        /// Returns the same set of tables that Get_ReportData fills, as an empty pay-drop data set
        /// plus copies of new common tables, without querying the database.
        /// </summary>
        protected override System.Data.DataSet Get_ReportDataStructure()
        {
            NPOS.Types.Reporting.CommonReportData commonReportData = new NPOS.Types.Reporting.CommonReportData();

            BelroZaDropDocumentData reportData = new BelroZaDropDocumentData();
            foreach (DataTable dataTable in commonReportData.Tables)
                reportData.Tables.Add(dataTable.Copy());

            return reportData;
        }

        /// <summary>
        /// Loads the report data.
        /// </summary>
        /// <param name="BelroZaDropId">The pay drop id.</param>
        private BelroZaDropDocumentData LoadData(int BelroZaDropId)
        {
            string sql = "";
            BelroZaDropDocumentData reportData = new BelroZaDropDocumentData();

            // The integer id is formatted straight into the SQL text. If no rows come back, a
            // BLLException is thrown instead of printing an empty report.
            sql = String.Format("SELECT * FROM v_BelroZaDrop WHERE BelroZaDropId = {0}", BelroZaDropId);
            DAL.LoadDataSet(sql, reportData, reportData.v_BelroZaDrop.TableName);

            if (reportData.v_BelroZaDrop.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            // The related-table queries are keyed by the id that was asked for, not by a value
            // read back from the row.
            LoadOtherTables(reportData, BelroZaDropId);

            return reportData;
        }

        private BelroZaDropDocumentData LoadData(string DocNo)
        {
            string sql = "";
            BelroZaDropDocumentData reportData = new BelroZaDropDocumentData();
            int belroZaDropId = 0;

            // A null number is treated as empty, and single quotes are doubled so the value stays
            // one SQL string literal; for example, A'1 becomes 'A''1'.
            sql = String.Format("SELECT * FROM v_BelroZaDrop WHERE DocNo = '{0}'", (DocNo ?? "").Replace("'", "''"));
            DAL.LoadDataSet(sql, reportData, reportData.v_BelroZaDrop.TableName);

            if (reportData.v_BelroZaDrop.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            // Only the first matching row's BelroZaDropId is used. If several drops share a DocNo,
            // payment rows are loaded only for that first one.
            belroZaDropId = reportData.v_BelroZaDrop.Rows[0]["BelroZaDropId"].ToInt(0);

            LoadOtherTables(reportData, belroZaDropId);
            return reportData;
        }

        /// <summary>
        /// Adds the v_BelroZaMOP rows recorded against this drop in its POS session, then the
        /// v_BelroZaMOPCount rows for all of those rows.
        /// </summary>
        private void LoadOtherTables(BelroZaDropDocumentData reportDataSet, int belroZaDropId)
        {

            string sql = "";
            int isCountApplicable = 0;
            int BelroZaMOPId = 0;
            int POSSessionId = 0;

            // Relies on the caller having loaded at least one v_BelroZaDrop row.
            POSSessionId = reportDataSet.v_BelroZaDrop.Rows[0]["POSSessionId"].ToInt(0);
            // Rows must match the session, have EntryId equal to the drop id, and have Source
            // 'PayDrop'.
            sql = String.Format("SELECT * FROM v_BelroZaMOP Where POSSessionId = {0} and EntryId = {1} and Source = 'PayDrop'", POSSessionId, belroZaDropId);
            DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_BelroZaMOP.TableName);
            // Indexing the first row assumes the query above returned at least one; with none,
            // Rows[0] throws instead of a BLLException.
            isCountApplicable = reportDataSet.v_BelroZaMOP.Rows[0]["IsCountApplicable"].ToInt(0);
            BelroZaMOPId = reportDataSet.v_BelroZaMOP.Rows[0]["BelroZaMOPId"].ToInt(0);

            // This filter uses the same session, entry and source conditions used for
            // v_BelroZaMOP above.
            sql = string.Format("SELECT * FROM v_BelroZaMOPCount where BelroZaMOPId in (SELECT BelroZaMOPId from v_BelroZaMOP where POSSessionId = {0} and EntryId = {1} and Source = 'PayDrop')", POSSessionId, belroZaDropId);
            DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_BelroZaMOPCount.TableName);
        }

        /// <summary>
        /// True when the application settings hold an entry with this key, whatever its value.
        /// </summary>
        private bool IsAlternatePathDefined(string reportName)
        {
            if (AppContext.AppSettings.Settings[reportName] != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Joins the setting's value onto the application path, so Reports\Drop.rpt ends up under
        /// that folder. A rooted value replaces the base, as Path.Combine does. Returns an empty
        /// string when no setting exists.
        /// </summary>
        private string GetAlternatePath(string reportName)
        {
            if (IsAlternatePathDefined(reportName))
                return Path.Combine(AppContext.ApplicationPath, AppContext.AppSettings.Settings[reportName].Value);
            else
                return "";
        }
    }
}
