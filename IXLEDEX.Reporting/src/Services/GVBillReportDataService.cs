/*
 * Builds the data set and chooses the layout file for printing a gift voucher bill, found by bill
 * id or by bill number, and records how many times that bill has been printed. Get_ReportData
 * validates the parameter type and loads the bill header through LoadData. LoadOtherTables then
 * fills the detail, payment, sales person, leaves, customer, loyalty card and terminal tables and
 * sets the print counter as it goes. Get_PrintedCopiesCount relies on that counter, so data must
 * be loaded on the same instance first. The layout path comes from a setting, then the terminal's
 * GV layout, then a default file.
 */
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Reporting;
using IXLEDEX.Reporting.DataAccess;
using NPOS.Types.Reporting;
using NPOS.Types.Reporting.BackOffice.GiftVoucher;
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeBex.CrystalReports13.Infrastructure;
using System.Data;
using System.IO;
using AppContext = VeldeBex.AppContext;


namespace IXLEDEX.Reporting.Services
{
    public class GVBillReportDataService : NPOSReprintableDataServiceBase
    {
        /// <summary>
        /// Stays null until LoadOtherTables runs, then holds NoOfPrints of the most recently loaded
        /// bill. It is not cleared when a later load throws before reaching LoadOtherTables.
        /// </summary>
        private int? _printedCopiesCount = null;
        /// <summary>
        /// Keys are the simple names of the two accepted parameter types; any other parameter is
        /// rejected by the overrides below.
        /// </summary>
        private Dictionary<string, Type> _supportedParameters;

        public GVBillReportDataService()
        {
            _supportedParameters = new Dictionary<string, Type>();
            _supportedParameters.Add(typeof(GVBillDocumentParamBillId).Name, typeof(GVBillDocumentParamBillId));
            _supportedParameters.Add(typeof(GVBillDocumentParamBillNo).Name, typeof(GVBillDocumentParamBillNo));
        }

        protected override Dictionary<string, Type> Get_SupportedParameters()
        {
            return _supportedParameters;
        }

        /// <summary>
        /// There is no stored-procedure branch here; data always comes from the direct view
        /// queries.
        /// </summary>
        protected override DataSet Get_ReportData(IReportParameter reportParameter)
        {
            // The common tables are loaded under the key "GVINVOICE" before the parameter is
            // validated.
            CommonReportData commonData = CommonDataLoader.Get("GVINVOICE");

            if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            GVBillDocumentData reportDocument = null;

            // The exact runtime type picks the overload: an id goes straight to the header query,
            // and a bill number is first resolved to an id.
            if (reportParameter.GetType() == typeof(GVBillDocumentParamBillId))
                reportDocument = LoadData(
                    ((GVBillDocumentParamBillId)reportParameter).GVBillId);

            if (reportParameter.GetType() == typeof(GVBillDocumentParamBillNo))
                reportDocument = LoadData(
                    ((GVBillDocumentParamBillNo)reportParameter).GVBillNo);

            // Reached when the parameter name is registered but neither exact-type branch matched.
            if (reportDocument == null)
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // Each common table is copied because a DataTable can belong to only one DataSet.
            foreach (var dataTable in commonData.Tables)
                reportDocument.Tables.Add(
                    ((DataTable)dataTable).Copy());

            return reportDocument;
        }

        /// <summary>
        /// Precedence is: the "GVInvoiceReport" application setting, then the terminal's GV layout,
        /// then GVDefaultInvoice.rpt under SystemReportPath.
        /// </summary>
        protected override string Get_ReportFilePath(IReportParameter reportParameter, params object[] contextInfo)
        {
            if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));


            if (IsAlternatePathDefined("GVInvoiceReport"))
            {
                return GetAlternatePath("GVInvoiceReport");
            }
            else
            {
                if (CurrentTerminal.GVReportSettings.ReportLayout.HasValue)
                {
                    // PrintingMode "T" reads from CustomAssemblyPath, any other mode from
                    // ReportLayoutPath. For example, LayoutName "GVBill" and ReportType "rpt" give
                    // "GVBill.rpt".
                    if (CurrentTerminal.GVReportSettings.ReportLayout.PrintingMode == "T")
                        return Path.Combine(AppContext.CustomAssemblyPath, CurrentTerminal.GVReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.GVReportSettings.ReportLayout.ReportType);
                    else
                        return Path.Combine(AppContext.ReportLayoutPath, CurrentTerminal.GVReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.GVReportSettings.ReportLayout.ReportType);

                }
                else
                {
                    return Path.Combine(AppContext.SystemReportPath, "GVDefaultInvoice.rpt");
                }
            }
        }

        /// <summary>
        /// Throws until a load has set the counter. After a load, it returns the header's
        /// NoOfPrints, or the converter fallback 0 when that fallback is used.
        /// </summary>
        protected override int Get_PrintedCopiesCount()
        {
            if (!_printedCopiesCount.HasValue)
                throw new BLLException("GetData() was never called. GetPrintedCopiesCount() can be executed only after calling GetData() first.");
            return _printedCopiesCount.Value;

        }

        /// <summary>
        /// Schema only: an empty typed GV set plus new common tables, with no queries.
        /// </summary>
        protected override DataSet Get_ReportDataStructure()
        {
            CommonReportData defaultData = new CommonReportData();
            GVBillDocumentData invoiceDocument = new GVBillDocumentData();

            foreach (var dt in defaultData.Tables)
                invoiceDocument.Tables.Add(((DataTable)dt).Copy());

            return invoiceDocument;
        }

        /// <summary>
        /// Id path. A missing header row raises a BLLException before any supporting query or
        /// counter update.
        /// </summary>
        private GVBillDocumentData LoadData(int billId)
        {
            string strSQL = "";

            GVBillDocumentData reportDataSet = new GVBillDocumentData();

            // Retrieve the report data to be printed from database based on parameter passed.
            strSQL = string.Format("SELECT * FROM v_Report_POSGVBill Where POSGVBillId = {0}",
                billId);
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_Report_POSGVBill.TableName);

            if (reportDataSet.v_Report_POSGVBill.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            // load supporting information
            LoadOtherTables(reportDataSet, billId);

            return reportDataSet;
        }

        private GVBillDocumentData LoadData(string billNo)
        {
            string strSQL = "";

            GVBillDocumentData reportDataSet = new GVBillDocumentData();

            // Retrieve the report data to be printed from database based on parameter passed.
            strSQL = string.Format("SELECT * FROM v_Report_POSGVBill Where BillNo = '{0}'",
                (billNo ?? "").Replace("'", "''"));
            // Single quotes are doubled to keep the number inside the literal; for example, 7'B
            // becomes '7''B'. A null number is searched as an empty string.
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_Report_POSGVBill.TableName);

            if (reportDataSet.v_Report_POSGVBill.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            // load supporting information
            int billId = DBValueToCLRConverter.ToInt(
                            reportDataSet.v_Report_POSGVBill.Rows[0]["POSGVBillId"], 0);

            // Supporting data follows the id stored on the first matching header row.
            LoadOtherTables(reportDataSet, billId);

            return reportDataSet;
        }

        /// <summary>
        /// Reads every lookup key from the header's first row before any query runs. It also sets
        /// _printedCopiesCount as a side effect, which is what makes Get_PrintedCopiesCount usable.
        /// </summary>
        private void LoadOtherTables(GVBillDocumentData reportDataSet, int billId)
        {
            string strSQL = "";
            string lpCardNo = "";
            int terminalId = 0;
            string customerId = "";
            int salesPersonId = 0;

            customerId = DBValueToCLRConverter.ToString(reportDataSet.v_Report_POSGVBill.Rows[0]["CustomerId"], "");
            lpCardNo = DBValueToCLRConverter.ToString(reportDataSet.v_Report_POSGVBill.Rows[0]["LPCardNo"], "");
            _printedCopiesCount =
                DBValueToCLRConverter.ToInt(
                reportDataSet.v_Report_POSGVBill.Rows[0]["NoOfPrints"], 0);
            terminalId = DBValueToCLRConverter.ToInt(
                            reportDataSet.v_Report_POSGVBill.Rows[0]["TerminalId"], 0);
            salesPersonId = DBValueToCLRConverter.ToInt(
                                reportDataSet.v_Report_POSGVBill.Rows[0]["SalesPersonId"], 0);

            //Get the bill detail associated with the bill
            strSQL = string.Format("SELECT * FROM v_Report_POSGVBillDetail Where POSGVBillId = {0}",
                billId);
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_Report_POSGVBillDetail.TableName);

            //Get the bill mop associated with the bill
            strSQL = string.Format("SELECT * FROM v_Report_POSGVBillMOP Where POSGVBillId = {0}",
                billId);
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_Report_POSGVBillMOP.TableName);

            //Get the salesPerson details associated with the bill
            strSQL = string.Format("SELECT * FROM v_SalesPerson Where SalesPersonId = {0}",
                salesPersonId);
            // Runs even when the header has no sales person, in which case the fallback id 0 is
            // queried.
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_SalesPerson.TableName);

            //Get the leave details associated with the bill
            strSQL = $"SELECT leaves.* FROM v_GVLeaves leaves, v_Report_POSGVBillDetail billdetail WHERE leaves.GVLeavesId = billdetail.GVLeavesId AND billdetail.POSGVBillId = {billId}";
            // Leaves are reached only through this bill's detail rows, joined on GVLeavesId.
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_GVLeaves.TableName);

            // Customer and loyalty card lookups are skipped when their key is null or empty, which
            // leaves those tables empty; the terminal and sales person lookups always run. Quotes
            // in either key are doubled as in the bill number query.
            if (!string.IsNullOrEmpty(customerId))
            {
                //Get the Customer data associated with the bill
                strSQL = String.Format("SELECT * FROM v_Customer Where CustomerId = '{0}'",
                    customerId.Replace("'", "''"));
                DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_Customer.TableName);
            }

            if (!string.IsNullOrEmpty(lpCardNo))
            {
                //Get the LPCardData associated with the bill
                strSQL = String.Format("SELECT * FROM v_LPCard Where CardNo = '{0}'",
                    lpCardNo.Replace("'", "''"));
                DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_LPCard.TableName);
            }

            //Get the Terminal associated with the bill
            strSQL = string.Format("SELECT * FROM v_Terminal WHERE TerminalId = {0}",
                terminalId);
            // Uses the header's TerminalId, or the fallback 0.
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_Terminal.TableName);
        }

        /// <summary>
        /// A setting stored under the report name overrides the terminal layout; only its presence
        /// is tested here.
        /// </summary>
        private bool IsAlternatePathDefined(string reportName)
        {
            return AppContext.AppSettings.Settings[reportName] != null;
        }

        /// <summary>
        /// The setting value is resolved against ApplicationPath; the empty string is returned only
        /// when the setting is absent.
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
