/*
 * Builds the data set for a petty cash bill, chooses the layout it is printed with and reports how
 * many times the bill has been printed. Get_ReportData accepts a bill id or a bill number, each
 * routed to its own LoadData overload, which reads the bill view. LoadOtherTables then records the
 * print count and loads the matching petty cash head. The common tables for PETTYCASHBILL are
 * copied in at the end. Get_PrintedCopiesCount depends on that run, so it must follow a successful
 * data load. The report file comes from an app setting, the terminal's layout settings, or a
 * default, in that order.
 */
using System;
using System.Data;
using System.IO;
using System.Collections.Generic;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Reporting;
using AppContext = VeldeBex.AppContext;

using NPOS.Types;
using NPOS.Types.Reporting;
using IXLEDEX.Reporting.DataAccess;

using NPOS.Types.Reporting.BackOffice;
using NPOS.Types.Reporting.BackOffice.PTCBill;

namespace IXLEDEX.Reporting.Services
{
    public class PTCBillDataService : NPOSReprintableDataServiceBase 
    {
        /// <summary>
        /// Null until LoadOtherTables reads NoOfPrints from a loaded bill; Get_PrintedCopiesCount
        /// throws while it is null.
        /// </summary>
        int? _printedCopiesCount;
        /// <summary>
        /// Keyed by simple type name; the two parameter types registered in the constructor are the
        /// only ones Get_ReportData and Get_ReportFilePath accept.
        /// </summary>
        Dictionary<string, Type> _supportedParameters;

        #region Constructor

        public PTCBillDataService()
        {
            _printedCopiesCount = null;
            _supportedParameters = new Dictionary<string, Type>();

            _supportedParameters.Add(typeof(PTCBillDocumentParamId).Name, typeof(PTCBillDocumentParamId));
            _supportedParameters.Add(typeof(PTCBillDocumentParamBillNo).Name, typeof(PTCBillDocumentParamBillNo));
        }

        #endregion

        protected override Dictionary<string, Type> Get_SupportedParameters()
        {
            return _supportedParameters;
        }

        protected override DataSet Get_ReportData(IReportParameter reportParameter)
        {
            //1. Data from tables
            CommonReportData commonReportDataDataSet = CommonDataLoader.Get("PETTYCASHBILL");

            // The name lookup rejects other parameter types with a BLLException; the common data
            // is fetched before this check.
            if (_supportedParameters.ContainsKey(reportParameter.GetType().Name) == false)
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            PTCBillDocumentData reportDataSet = null;

            // Each supported type goes to the LoadData overload for its key, an int id or a string
            // bill number.
            if (reportParameter.GetType() == typeof(PTCBillDocumentParamId))
                reportDataSet = LoadData(((PTCBillDocumentParamId)reportParameter).PettyCashBillId);

            if (reportParameter.GetType() == typeof(PTCBillDocumentParamBillNo))
                reportDataSet = LoadData(((PTCBillDocumentParamBillNo)reportParameter).BillNo);
                       
            //2. Merge all other tables from CommonReportData to PTCBillDocumentData			
            if (reportDataSet == null)
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // Copies are added because a table owned by the common set cannot join a second
            // DataSet.
            foreach (DataTable table in commonReportDataDataSet.Tables)
                reportDataSet.Tables.Add(table.Copy());

            return reportDataSet;
        }

        protected override string Get_ReportFilePath(IReportParameter reportParameter, params object[] contextInfo)
        {
            if (_supportedParameters.ContainsKey(reportParameter.GetType().Name) == false)
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // Order of choice: an app setting keyed PTCBillReport, then the terminal's configured
            // layout, then PettyCashBillDefault.rpt under the system report path.
            if (IsAlternatePathDefined("PTCBillReport"))
            {
                return GetAlternatePath("PTCBillReport");
            }
            else
            {
                //pick layout
                if (CurrentTerminal.PTCBillReportSettings.ReportLayout.HasValue)
                {
                    // Printing mode T takes the layout from the custom assembly path, and any
                    // other mode from the report layout path; the file name is LayoutName, a dot
                    // and ReportType, so layout Bill with type rpt gives Bill.rpt.
                    if (CurrentTerminal.PTCBillReportSettings.ReportLayout.PrintingMode == "T")
                        return Path.Combine(AppContext.CustomAssemblyPath, CurrentTerminal.PTCBillReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.PTCBillReportSettings.ReportLayout.ReportType);
                    else
                        return Path.Combine(AppContext.ReportLayoutPath, CurrentTerminal.PTCBillReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.PTCBillReportSettings.ReportLayout.ReportType);
                }
                else
                {
                    return Path.Combine(AppContext.SystemReportPath, "PettyCashBillDefault.rpt");
                }
            }
        }

        protected override DataSet Get_ReportDataStructure()
        {
            //1. Load CommonReportData
            CommonReportData commonReportDataDataSet = new CommonReportData();

            //2. Merge all other tables from CommonReportData to PTCBillDocumentData
            PTCBillDocumentData reportDataSet = new PTCBillDocumentData();

            // Empty tables of the same shape Get_ReportData returns, built without any query.
            foreach (DataTable table in commonReportDataDataSet.Tables)
                reportDataSet.Tables.Add(table.Copy());

            return reportDataSet;
        }

        protected override int Get_PrintedCopiesCount()
        {
            // Only a completed LoadOtherTables sets the count, so this fails if no data was loaded
            // or if loading threw before that step.
            if (_printedCopiesCount == null)
                throw new BLLException("GetData() was never called. GetPrintedCopiesCount() can be executed only after calling GetData() first.");

            return _printedCopiesCount.Value;
        }

        PTCBillDocumentData LoadData(int PTCBillDocId)
        {
            string sql = "";
            PTCBillDocumentData reportDataSet = new PTCBillDocumentData();

            // The id is an int, so it is formatted straight into the query.
            sql = string.Format("SELECT * FROM v_Report_PTCBill WHERE PTCBillId = {0}", PTCBillDocId);
            DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_PTCBill.TableName);

            // A missing bill ends here with a BLLException, before the head lookup and the print
            // count.
            if (reportDataSet.v_Report_PTCBill.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            // The head id comes from the first bill row only, with an empty string passed as the
            // converter's fallback.
            string PTCHeadId = DBValueToCLRConverter.ToString(reportDataSet.v_Report_PTCBill.Rows[0]["PTCHeadId"], "");
            LoadOtherTables(reportDataSet, PTCHeadId);

            return reportDataSet;
        }

        PTCBillDocumentData LoadData(string PTCBillDocNo)
        {
            string sql = "";
            PTCBillDocumentData reportDataSet = new PTCBillDocumentData();

            // Quotes in the bill number are doubled to keep it inside the SQL string literal; null
            // is treated as empty.
            sql = string.Format("SELECT * FROM v_Report_PTCBill WHERE BillNo = '{0}'", (PTCBillDocNo ?? "").Replace("'", "''"));
            DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_PTCBill.TableName);

            if (reportDataSet.v_Report_PTCBill.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            string PTCHeadId = DBValueToCLRConverter.ToString(reportDataSet.v_Report_PTCBill.Rows[0]["PTCHeadId"], "");
            LoadOtherTables(reportDataSet, PTCHeadId);

            return reportDataSet;
        }

        bool IsAlternatePathDefined(string reportName)
        {
            return (AppContext.AppSettings.Settings[reportName] != null);
        }

        string GetAlternatePath(string reportName)
        {
            if (IsAlternatePathDefined(reportName))
                return Path.Combine(AppContext.ApplicationPath, AppContext.AppSettings.Settings[reportName].Value);
            else
                return "";
        }

        /// <summary>
        /// Records the print count from the first bill row, then loads the petty cash head for the
        /// given head id.
        /// </summary>
        void LoadOtherTables(PTCBillDocumentData reportDataSet, string PTCHeadId)
        {
            string sql = "";

            // Zero is the fallback passed to the converter for NoOfPrints; this assignment is what
            // makes Get_PrintedCopiesCount usable.
            _printedCopiesCount = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_PTCBill.Rows[0]["NoOfPrints"], 0);            

            // The head id is compared as quoted text, with single quotes doubled.
            sql = string.Format("SELECT * FROM v_ptchead WHERE ptcheadid = '{0}'", (PTCHeadId ?? "").Replace("'", "''"));
            DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_ptchead.TableName);
        
        }
    }
}
