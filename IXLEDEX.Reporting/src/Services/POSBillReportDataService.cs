/*
 * Builds the data set and chooses the layout file for printing a POS invoice, found by bill id or
 * by bill number, after checking that the user may run the invoice report. Header rows come from
 * LoadData. Supporting tables are filled by ReportDataAccess, after which LoadOtherTables derives
 * cash and non-cash payment counts and the CNR and DNA amounts from the loaded payment rows.
 * Loading also records the bill's print count, which Get_PrintedCopiesCount returns, so data must
 * be loaded first on the same instance. The layout path comes from a setting, then the terminal's
 * POS layout, then a default file.
 */
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.CrystalReports13.Infrastructure;
using VeldeBex.Reporting;
using Microsoft.Practices.Unity;
using IXLEDEX.Reporting.DataAccess;
using NPOS.Types.Reporting;
using NPOS.Types.Reporting.POS;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Reporting.Services
{
    public class POSBillReportDataService : NPOSReprintableDataServiceBase
    {
        /// <summary>
        /// Null until a bill's supporting tables are loaded, then holds that bill's NoOfPrints. A
        /// later failed load leaves the earlier value in place.
        /// </summary>
        private int? _printedCopiesCount = null;
        private Dictionary<string, Type> _supportedParameters;

        public POSBillReportDataService()
        {
            _supportedParameters = new Dictionary<string, Type>();
            _supportedParameters.Add(typeof(POSBillDocumentParamId).Name, typeof(POSBillDocumentParamId));
            _supportedParameters.Add(typeof(POSBillDocumentParamBillNo).Name, typeof(POSBillDocumentParamBillNo));
        }

        protected override Dictionary<string, Type> Get_SupportedParameters()
        {
            return _supportedParameters;
        }

        /// <summary>
        /// Order of steps: authorization, common data, parameter check, load by exact parameter
        /// type, then append the common tables.
        /// </summary>
        protected override DataSet Get_ReportData(IReportParameter reportParameter)
        {
            // The model is resolved from the Unity container on each call. The authorization check
            // runs before any data is loaded, so an unauthorized user triggers no queries.
            IReportingModel reportingModel = Unity.Instance.Resolve<IReportingModel>();
            if (!reportingModel.CanRunReport("POSInvoiceReport"))
                throw new BLLException("You are not authorized to view this report.");

            // Common tables are loaded under the key "INVOICE".
            CommonReportData commonData = CommonDataLoader.Get("INVOICE");

            if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            POSBillDocumentData reportDocument = null;

            if (reportParameter.GetType() == typeof(POSBillDocumentParamId))
                reportDocument = LoadData(
                    ((POSBillDocumentParamId)reportParameter).POSBillId);

            if (reportParameter.GetType() == typeof(POSBillDocumentParamBillNo))
                reportDocument = LoadData(
                    ((POSBillDocumentParamBillNo)reportParameter).POSBillNo);

            // Reached when the parameter name is registered but neither exact-type branch matched.
            if (reportDocument == null)
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // Tables are copied because a DataTable cannot be added to a second DataSet.
            foreach (var dataTable in commonData.Tables)
                reportDocument.Tables.Add(
                    ((DataTable)dataTable).Copy());

            return reportDocument;
        }

        /// <summary>
        /// Precedence is: the "POSInvoiceReport" setting, then the terminal's POS layout (under
        /// CustomAssemblyPath when PrintingMode is "T", otherwise under ReportLayoutPath), then
        /// POSDefaultInvoice.rpt.
        /// </summary>
        protected override string Get_ReportFilePath(IReportParameter reportParameter, params object[] contextInfo)
        {
            if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            if (IsAlternatePathDefined("POSInvoiceReport"))
            {
                return GetAlternatePath("POSInvoiceReport");
            }
            else
            {
                if (CurrentTerminal.POSReportSettings.ReportLayout.HasValue)
                {
                    if (CurrentTerminal.POSReportSettings.ReportLayout.PrintingMode == "T")
                        return Path.Combine(AppContext.CustomAssemblyPath, CurrentTerminal.POSReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.POSReportSettings.ReportLayout.ReportType);
                    else
                        return Path.Combine(AppContext.ReportLayoutPath, CurrentTerminal.POSReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.POSReportSettings.ReportLayout.ReportType);

                }
                else
                {
                    return Path.Combine(AppContext.SystemReportPath, "POSDefaultInvoice.rpt");
                }
            }
        }

        /// <summary>
        /// Valid only after a load has reached LoadOtherTables; before that it throws.
        /// </summary>
        protected override int Get_PrintedCopiesCount()
        {
            if (!_printedCopiesCount.HasValue)
                throw new BLLException("GetData() was never called. GetPrintedCopiesCount() can be executed only after calling GetData() first.");
            return _printedCopiesCount.Value;

        }

        /// <summary>
        /// Returns an empty typed invoice set plus new common tables, for schema use only.
        /// </summary>
        protected override DataSet Get_ReportDataStructure()
        {
            CommonReportData defaultData = new CommonReportData();
            POSBillDocumentData invoiceDocument = new POSBillDocumentData();

            foreach (var dt in defaultData.Tables)
                invoiceDocument.Tables.Add(((DataTable)dt).Copy());

            return invoiceDocument;
        }

        /// <summary>
        /// Id path. A missing header row stops the load with a BLLException.
        /// </summary>
        private POSBillDocumentData LoadData(int posBillId)
        {
            string strSQL = "";

            POSBillDocumentData reportDataSet = new POSBillDocumentData();

            // Retrieve the report data to be printed from database based on parameter passed.
            strSQL = string.Format("SELECT * FROM v_Report_POSBill Where POSBillId = {0}",
                posBillId);
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_Report_POSBill.TableName);

            if (reportDataSet.v_Report_POSBill.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            // load supporting information
            LoadOtherTables(reportDataSet, posBillId);

            return reportDataSet;
        }

        private POSBillDocumentData LoadData(string posBillNo)
        {
            string strSQL = "";

            POSBillDocumentData reportDataSet = new POSBillDocumentData();

            // Retrieve the report data to be printed from database based on parameter passed.
            strSQL = string.Format("SELECT * FROM v_Report_POSBill Where BillNo = '{0}'",
                (posBillNo ?? "").Replace("'", "''"));
            // Quotes in the bill number are doubled, so B'9 becomes 'B''9'. A null number is
            // searched as an empty string.
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_Report_POSBill.TableName);

            if (reportDataSet.v_Report_POSBill.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            // load supporting information
            int posBillId = DBValueToCLRConverter.ToInt(
                            reportDataSet.v_Report_POSBill.Rows[0]["POSBillId"], 0);

            // Supporting data follows the first matching header's id.
            LoadOtherTables(reportDataSet, posBillId);

            return reportDataSet;
        }

        /// <summary>
        /// Overwrites posBillId with the id stored on the header row before using it, so both load
        /// paths pass the stored id on. All other keys also come from Rows[0].
        /// </summary>
        private void LoadOtherTables(POSBillDocumentData reportDataSet, int posBillId)
        {
            string strSQL = "";
            string lpCardNo = "";
            int stockPointId = 0;
            int terminalId = 0;
            string customerId = "";
            string posMode = "";
            posBillId = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_POSBill.Rows[0]["POSBillId"], 0);
            customerId = DBValueToCLRConverter.ToString(reportDataSet.v_Report_POSBill.Rows[0]["CustomerId"], "");
            lpCardNo = DBValueToCLRConverter.ToString(reportDataSet.v_Report_POSBill.Rows[0]["LPCardNo"], "");
            stockPointId = DBValueToCLRConverter.ToInt(
                            reportDataSet.v_Report_POSBill.Rows[0]["StockPointId"], 0);
            _printedCopiesCount =
                DBValueToCLRConverter.ToInt(
                reportDataSet.v_Report_POSBill.Rows[0]["NoOfPrints"], 0);
            terminalId = DBValueToCLRConverter.ToInt(
                            reportDataSet.v_Report_POSBill.Rows[0]["TerminalId"], 0);
            // The fallback here is "P" rather than an empty string.
            posMode = DBValueToCLRConverter.ToString(
                         reportDataSet.v_Report_POSBill.Rows[0]["POSMODE"], "P");

            // ReportDataAccess fills the supporting tables, including v_Report_POSBillMOP. The
            // counts and sums below read that table, so this call must come first.
            ReportDataAccess posDA = new ReportDataAccess();

            posDA.LoadPOSBillReportData(reportDataSet, posBillId, customerId,
                                        lpCardNo, stockPointId, terminalId, posMode);

            // Payment rows are counted by MOPType. For example, payments of type CSH, CSH and CRD
            // give 2 cash and 1 non-cash.
            object cashMOPCount = reportDataSet.v_Report_POSBillMOP.Compute("COUNT(MOPId)", "MOPType = 'CSH'");
            object noncashMOPCount = reportDataSet.v_Report_POSBillMOP.Compute("COUNT(MOPId)", "MOPType <> 'CSH'");

            // The results are converted by parsing their text form into ints.
            int cashMOPCountNumber = (cashMOPCount == null ? 0 : int.Parse(cashMOPCount.ToString()));
            int noncashMOPCountNumber = (noncashMOPCount == null ? 0 : int.Parse(noncashMOPCount.ToString()));

            // One summary row is added for each load.
            reportDataSet.CashNonCashMOPCount.AddCashNonCashMOPCountRow(cashMOPCountNumber, noncashMOPCountNumber);
            // AcceptChanges marks the added row, and all other rows, as unchanged.
            reportDataSet.AcceptChanges();

            if (reportDataSet.v_Report_POSBill.Rows.Count > 0)
            {
                // SUM returns DBNull when there are no CNR rows, and then CNR keeps its loaded
                // value. For example, two CNR payments with CNAMT 100 and 50 write 150 into the
                // header's CNR column.
                object cnrAmt = reportDataSet.v_Report_POSBillMOP.Compute("SUM(CNAMT)", "MOPType = 'CNR'");
                if (cnrAmt != DBNull.Value)
                {
                    decimal cnrAmount = (cnrAmt == null ? 0 : decimal.Parse(cnrAmt.ToString()));
                    DataRow row = reportDataSet.v_Report_POSBill.Rows[0];
                    row["CNR"] = cnrAmount;
                    reportDataSet.AcceptChanges();
                }
            }

            if (reportDataSet.v_Report_POSBill.Rows.Count > 0)
            {
                // Same pattern for DNA: the DNAMT of DNA payments is summed into the header's DNA
                // column, and the column is left as loaded when there are none.
                object cnrAmt = reportDataSet.v_Report_POSBillMOP.Compute("SUM(DNAMT)", "MOPType = 'DNA'");
                if (cnrAmt != DBNull.Value)
                {
                    decimal cnrAmount = (cnrAmt == null ? 0 : decimal.Parse(cnrAmt.ToString()));
                    DataRow row = reportDataSet.v_Report_POSBill.Rows[0];
                    row["DNA"] = cnrAmount;
                    reportDataSet.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Only the presence of the named setting is tested here.
        /// </summary>
        private bool IsAlternatePathDefined(string reportName)
        {
            return AppContext.AppSettings.Settings[reportName] != null;
        }

        /// <summary>
        /// The setting value is combined with ApplicationPath; the empty string is returned only
        /// when the setting is missing.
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
