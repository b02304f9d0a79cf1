/*
 * Builds the data set for a tax summary over a date range and picks one of four built-in layouts
 * for the chosen period. Get_ReportData first stores the parameter in a field, then LoadData reads
 * v_DayWiseTaxSummary rows for the range and calls LoadOtherTables. LoadOtherTables reads that
 * stored parameter to write one dtParams row holding the period and dates, so the field must be
 * set before LoadData runs. Get_ReportFilePath uses the "TaxSummaryReport" app setting when it
 * exists, and otherwise chooses the layout from BasedOn.
 */
using System;
using System.Collections.Generic;
using VeldeBex;
using NPOS.Types;
using NPOS.Types.Reporting.BackOffice;
using NPOS.Types.Reporting.BackOffice.TaxSummary;
using System.Data;
using VeldeBex.Reporting;
using VeldeBex.Core;
using IXLEDEX.Reporting.DataAccess;
using VeldeBex.Security;
using System.IO;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Reporting.Services
{
    public class TaxSummaryReportDataService : NPOSReportDataServiceBase
    {
        /// <summary>
        /// Holds only the name of TaxSummaryParam, mapped to its type. Both entry methods use it to
        /// reject any other parameter.
        /// </summary>
        private Dictionary<string, Type> _supportedParameters;

        /// <summary>
        /// Set by Get_ReportData and read by LoadOtherTables.
        /// </summary>
        private IReportParameter _reportParameter;

        public TaxSummaryReportDataService()
        {
            _supportedParameters = new Dictionary<string, Type>();
            _supportedParameters.Add(typeof(TaxSummaryParam).Name, typeof(TaxSummaryParam));

        }
        protected override Dictionary<string, Type> Get_SupportedParameters()
        {
            return _supportedParameters;
        }

        protected override System.Data.DataSet Get_ReportData(IReportParameter reportParameter)
        {
            // Assigned before anything else so that LoadOtherTables, reached through LoadData,
            // sees the current parameter.
            _reportParameter = reportParameter;
            NPOS.Types.Reporting.CommonReportData commonReportData = CommonDataLoader.Get("");

            if (_supportedParameters.ContainsKey(reportParameter.GetType().Name) == false)
                throw new BLLException(String.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            TaxSummaryReportData reportData = null;

            // LoadData receives the period and both dates. The same values are read again from the
            // stored field for the dtParams row.
            if (reportParameter.GetType() == typeof(TaxSummaryParam)) reportData = this.LoadData(((TaxSummaryParam)reportParameter).BasedOn, ((TaxSummaryParam)reportParameter).DateFrom, ((TaxSummaryParam)reportParameter).DateTo);

            if (reportData == null)
                throw new BLLException(String.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // Copies are added because a DataTable already held by one DataSet cannot be added to
            // another.
            foreach (DataTable dataTable in commonReportData.Tables)
                reportData.Tables.Add(dataTable.Copy());

            return reportData;
        }

        protected override string Get_ReportFilePath(IReportParameter reportParameter, params object[] contextInfo)
        {
            if (_supportedParameters.ContainsKey(reportParameter.GetType().Name) == false)
                throw new BLLException(String.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            if (IsAlternatePathDefined("TaxSummaryReport"))
            {
                //Alternate report path is defined. Use it.
                return GetAlternatePath("TaxSummaryReport");
            }
            else
            {
                // Both sides are upper-cased, so the comparison ignores case; "weekly" selects
                // TaxSummaryWeekly.rpt.
                if (((TaxSummaryParam)reportParameter).BasedOn.ToString().ToUpper() == ("Daily").ToString().ToUpper())
                {
                    return System.IO.Path.Combine(AppContext.SystemReportPath, "TaxSummaryDaily.rpt");
                }
                else if (((TaxSummaryParam)reportParameter).BasedOn.ToString().ToUpper() == ("Weekly").ToString().ToUpper())
                {
                    return System.IO.Path.Combine(AppContext.SystemReportPath, "TaxSummaryWeekly.rpt");
                }
                else if (((TaxSummaryParam)reportParameter).BasedOn.ToString().ToUpper() == ("Monthly").ToString().ToUpper())
                {
                    return System.IO.Path.Combine(AppContext.SystemReportPath, "TaxSummaryMonthly.rpt");
                }
                else
                {
                    // Any value other than Daily, Weekly or Monthly, in any case, ends here,
                    // including "Quarterly" and unrecognised text.
                    return System.IO.Path.Combine(AppContext.SystemReportPath, "TaxSummaryQuarterly.rpt");
                }
            }
        }

        /// <summary>
        /// Returns the tables Get_ReportData would fill, left empty and built without a database
        /// query.
        /// </summary>
        protected override System.Data.DataSet Get_ReportDataStructure()
        {
            NPOS.Types.Reporting.CommonReportData commonReportData = new NPOS.Types.Reporting.CommonReportData();

            TaxSummaryReportData reportData = new TaxSummaryReportData();
            foreach (DataTable dataTable in commonReportData.Tables)
                reportData.Tables.Add(dataTable.Copy());

            return reportData;
        }

        /// <summary>
        /// Loads the report data.
        /// </summary>
        /// <param name="basedOn">The summary period.</param>
        /// <param name="dateFrom">The start date.</param>
        /// <param name="dateTo">The end date.</param>
        private TaxSummaryReportData LoadData(string basedOn, DateTime dateFrom, DateTime dateTo)
        {
            string sql = "";
            TaxSummaryReportData reportData = new TaxSummaryReportData();
            ReportDataAccess rdal = new ReportDataAccess();

            // BETWEEN keeps rows whose BillDate equals either end, so the same DateFrom and DateTo
            // still select that date's rows. Each date is rendered through CreateSQLDateString
            // before being joined into the SQL.
            sql = "SELECT * FROM v_DayWiseTaxSummary WHERE BillDate Between " + VeldeBex.Utilities.CreateSQLDateString(dateFrom, false) + " AND " + VeldeBex.Utilities.CreateSQLDateString(dateTo, false);
            DAL.LoadDataSet(sql, reportData, reportData.dtTaxSummary.TableName);

            // A range with no tax rows raises a BLLException rather than returning an empty
            // summary.
            if (reportData.dtTaxSummary.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            LoadOtherTables(reportData);
            return reportData;
        }

        /// <summary>
        /// Writes exactly one dtParams row holding the period and date range, so the layout can
        /// show the selection that was made.
        /// </summary>
        private void LoadOtherTables(TaxSummaryReportData reportDataSet)
        {

            TaxSummaryReportData.dtParamsDataTable dtParamsDataTable = new TaxSummaryReportData.dtParamsDataTable();
            TaxSummaryReportData.dtParamsRow dtParamsRow = dtParamsDataTable.NewdtParamsRow();

            // The cast relies on Get_ReportData having stored a TaxSummaryParam in
            // _reportParameter.
            dtParamsRow.BasedOn = ((TaxSummaryParam)_reportParameter).BasedOn;
            dtParamsRow.DateFrom = ((TaxSummaryParam)_reportParameter).DateFrom;
            dtParamsRow.DateTo = ((TaxSummaryParam)_reportParameter).DateTo;
            dtParamsDataTable.AdddtParamsRow(dtParamsRow);
            // The row is built in a separate table and then merged, which adds it to the data
            // set's own dtParams table.
            reportDataSet.dtParams.Merge(dtParamsDataTable);

        }

        /// <summary>
        /// True when the application settings contain this key, regardless of its value.
        /// </summary>
        private bool IsAlternatePathDefined(string reportName)
        {
            if (AppContext.AppSettings.Settings[reportName] != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Joins the setting's value onto the application path; a rooted value is returned
        /// unchanged by Path.Combine. Returns an empty string when the key is absent.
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
