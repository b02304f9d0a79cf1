/*
 * Builds the data set and chooses the layout file for printing one pay-in/pay-out document, found
 * by numeric id or by document number. Get_ReportData checks the parameter type, sends it to the
 * matching LoadData overload and then appends copies of the common report tables. Each overload
 * fills only the v_BelroZaInOut table and loads no related tables. Get_ReportFilePath picks the
 * layout separately: an app setting first, then the terminal's configured layout, then a built-in
 * default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeBex;
using NPOS.Types;
using NPOS.Types.Reporting.BackOffice;
using NPOS.Types.Reporting.BackOffice.BelroZaInOut;
using System.Data;
using VeldeBex.Reporting;
using VeldeBex.Core;
using VeldeBex.Security;
using System.IO;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Reporting.Services
{
    public class BelroZaInOutDataService : NPOSReportDataServiceBase
    {
        /// <summary>
        /// Maps the short name of each accepted parameter type to the type. Both entry methods use
        /// it to reject any other parameter.
        /// </summary>
        private Dictionary<string, Type> _supportedParameters;

        public BelroZaInOutDataService()
        {
            _supportedParameters = new Dictionary<string, Type>();
            _supportedParameters.Add(typeof(BelroZaInOutDocumentParamId).Name, typeof(BelroZaInOutDocumentParamId));
            _supportedParameters.Add(typeof(BelroZaInOutDocumentParamBillNo).Name, typeof(BelroZaInOutDocumentParamBillNo));

        }
        protected override Dictionary<string, Type> Get_SupportedParameters()
        {
            return _supportedParameters;
        }

        protected override System.Data.DataSet Get_ReportData(IReportParameter reportParameter)
        {
            NPOS.Types.Reporting.CommonReportData commonReportData = CommonDataLoader.Get("PAYINOUT");

            if (_supportedParameters.ContainsKey(reportParameter.GetType().Name) == false)
                throw new BLLException(String.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            BelroZaInOutDocumentData reportData = null;

            // The types are compared for equality, so at most one line can assign reportData. A
            // parameter that passed the name check but is neither exact type leaves it null, and
            // the next check throws.
            if (reportParameter.GetType() == typeof(BelroZaInOutDocumentParamId)) reportData = this.LoadData(((BelroZaInOutDocumentParamId)reportParameter).BelroZaInOutId);
            if (reportParameter.GetType() == typeof(BelroZaInOutDocumentParamBillNo)) reportData = this.LoadData(((BelroZaInOutDocumentParamBillNo)reportParameter).DocumentNo);
            if (reportData == null)
                throw new BLLException(String.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // Copies are added because a DataTable that already belongs to one DataSet cannot be
            // added to another.
            foreach (DataTable dataTable in commonReportData.Tables)
                reportData.Tables.Add(dataTable.Copy());

            return reportData;
        }

        protected override string Get_ReportFilePath(IReportParameter reportParameter, params object[] contextInfo)
        {
            if (_supportedParameters.ContainsKey(reportParameter.GetType().Name) == false)
                throw new BLLException(String.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));


            // A "BelroZaInOutReport" app setting overrides both the terminal layout and the
            // built-in default.
            if (IsAlternatePathDefined("BelroZaInOutReport"))
            {
                //Alternate report path is defined. Use it.
                return GetAlternatePath("BelroZaInOutReport");
            }
            else
            {
                // With a layout configured, the file is LayoutName + "." + ReportType, such as
                // InOut.rpt. Mode "T" reads it from the custom assembly folder and any other mode
                // from the report layout folder. Without a layout, PayInOutDefault.rpt in the
                // system report folder is used.
                if (((InfoObjectBase)CurrentTerminal.BelroZaInOutReportSettings.ReportLayout).HasValue)
                {
                    //if printing mode is text + cash tray pop up use report layour from DLL
                    if (CurrentTerminal.BelroZaInOutReportSettings.ReportLayout.PrintingMode == "T")
                        return System.IO.Path.Combine(AppContext.CustomAssemblyPath, CurrentTerminal.BelroZaInOutReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.BelroZaInOutReportSettings.ReportLayout.ReportType);
                    else
                        return System.IO.Path.Combine(AppContext.ReportLayoutPath, CurrentTerminal.BelroZaInOutReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.BelroZaInOutReportSettings.ReportLayout.ReportType);
                }
                else
                {
                    return System.IO.Path.Combine(AppContext.SystemReportPath, "PayInOutDefault.rpt");
                }

            }
        }

        /// <summary>
        /// Gives the same set of tables as Get_ReportData, but empty and without a database call.
        /// </summary>
        protected override System.Data.DataSet Get_ReportDataStructure()
        {
            NPOS.Types.Reporting.CommonReportData commonReportData = new NPOS.Types.Reporting.CommonReportData();

            BelroZaInOutDocumentData reportData = new BelroZaInOutDocumentData();
            foreach (DataTable dataTable in commonReportData.Tables)
                reportData.Tables.Add(dataTable.Copy());

            return reportData;
        }

        private BelroZaInOutDocumentData LoadData(int BelroZaInOutId)
        {
            string sql = "";
            BelroZaInOutDocumentData reportData = new BelroZaInOutDocumentData();

            // The id is formatted into the SQL as an integer. Zero matching rows raise a
            // BLLException rather than returning an empty document.
            sql = String.Format("SELECT * FROM v_BelroZaInOut WHERE BelroZaInOutId = {0}", BelroZaInOutId);
            DAL.LoadDataSet(sql, reportData, reportData.v_BelroZaInOut.TableName);

            if (reportData.v_BelroZaInOut.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            return reportData;
        }

        private BelroZaInOutDocumentData LoadData(string DocNo)
        {
            string sql = "";
            BelroZaInOutDocumentData reportData = new BelroZaInOutDocumentData();

            // A null number becomes an empty string, and single quotes are doubled to keep the
            // value inside one SQL literal; for example, X'9 becomes 'X''9'. Every row with that
            // DocNo is loaded.
            sql = String.Format("SELECT * FROM v_BelroZaInOut WHERE DocNo = '{0}'", (DocNo ?? "").Replace("'", "''"));
            DAL.LoadDataSet(sql, reportData, reportData.v_BelroZaInOut.TableName);

            if (reportData.v_BelroZaInOut.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            return reportData;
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
        /// Combines the application path with the setting's value; a rooted value is returned as it
        /// is by Path.Combine. Returns an empty string when the setting is absent.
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
