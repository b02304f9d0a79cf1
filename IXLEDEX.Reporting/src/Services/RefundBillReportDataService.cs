/*
 * Builds the data set and picks the layout file for printing a refund bill. Bills use the same
 * data set type and views as deposit bills. A bill is found by id or bill number, and its first
 * header row keys the loading of payment lines, customer, card and terminal rows; no order row is
 * loaded here. Payment lines are split into collection, adjustment and balance tables, totalled
 * into a summary row, and the common report tables are appended. The print count is kept on the
 * instance, so Get_PrintedCopiesCount needs an earlier Get_ReportData call on the same object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Reporting;

using NPOS.Types;
using NPOS.Types.Reporting;
using NPOS.Types.Reporting.POS;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Reporting.Services
{
    public class RefundBillReportDataService : NPOSReprintableDataServiceBase
    {
        /// <summary>
        /// Null until a bill has been loaded. It then holds that bill's NoOfPrints, or 0 when the
        /// column is null.
        /// </summary>
        private int? _printedCopiesCount;

        /// <summary>
        /// Lookup keys are simple type names. Both public data and path methods reject parameters
        /// whose name is not listed.
        /// </summary>
        private Dictionary<string, Type> _supportedParameters;

        public RefundBillReportDataService()
        {
            _printedCopiesCount = null;
            _supportedParameters = new Dictionary<string, Type>();

            _supportedParameters.Add(typeof(POSDepRefBillDocumentParamId).Name, typeof(POSDepRefBillDocumentParamId));
            _supportedParameters.Add(typeof(POSDepRefBillDocumentParamBillNo).Name, typeof(POSDepRefBillDocumentParamBillNo));
        }

        protected override Dictionary<string, Type> Get_SupportedParameters()
        {
            return _supportedParameters;
        }

        protected override DataSet Get_ReportData(IReportParameter reportParameter)
        {
            // The common tables are fetched before the parameter is validated, so this call
            // happens even for a parameter that is then rejected.
            CommonReportData commonReportDataset = CommonDataLoader.Get("REFUNDBILL");

            if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));
            DepositRefundBillDocumentData reportDataSet = null;

            // Exact type comparison: a subclass passes the name check above only if it shares a
            // name, and then falls through to the null check below.
            if (reportParameter.GetType() == typeof(POSDepRefBillDocumentParamId))
                reportDataSet = LoadData(((POSDepRefBillDocumentParamId)reportParameter).DepRefBillId);
            if (reportParameter.GetType() == typeof(POSDepRefBillDocumentParamBillNo))
                reportDataSet = LoadData(((POSDepRefBillDocumentParamBillNo)reportParameter).BillNo);

            if (reportDataSet == null)
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));
            // Copies are added because each DataTable can be owned by only one DataSet at a time.
            foreach (DataTable table in commonReportDataset.Tables)
                reportDataSet.Tables.Add(table.Copy());

            return reportDataSet;
        }

        protected override string Get_ReportFilePath(IReportParameter reportParameter, params object[] contextInfo)
        {
            if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // A RefundBillReport application setting takes priority. Otherwise the terminal's
            // refund layout is used, with "T" mode under CustomAssemblyPath and any other mode
            // under ReportLayoutPath. Without a layout, the result is RefundBillDefault.rpt under
            // SystemReportPath.
            if (IsAlternatePathDefined("RefundBillReport"))
            {
                return GetAlternatePath("RefundBillReport");
            }
            else
            {
                if (CurrentTerminal.RefundBillReportSettings.ReportLayout.HasValue)
                {
                    if (CurrentTerminal.RefundBillReportSettings.ReportLayout.PrintingMode == "T")
                        return Path.Combine(AppContext.CustomAssemblyPath, CurrentTerminal.RefundBillReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.RefundBillReportSettings.ReportLayout.ReportType);
                    else
                        return Path.Combine(AppContext.ReportLayoutPath, CurrentTerminal.RefundBillReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.RefundBillReportSettings.ReportLayout.ReportType);
                }
                else
                {
                    return Path.Combine(AppContext.SystemReportPath, "RefundBillDefault.rpt");
                }
            }
        }

        protected override int Get_PrintedCopiesCount()
        {
            // _printedCopiesCount is assigned only inside LoadOtherTables, so calling this first
            // throws.
            if (!_printedCopiesCount.HasValue)
                throw new BLLException("GetData() was never called. GetPrintedCopiesCount() can be executed only after calling GetData() first.");
            return _printedCopiesCount.Value;
        }

        /// <summary>
        /// Builds an empty data set with the same tables Get_ReportData returns, without touching
        /// the database.
        /// </summary>
        protected override DataSet Get_ReportDataStructure()
        {
            CommonReportData commonReportDataset = new CommonReportData();
            DepositRefundBillDocumentData reportDataSet = new DepositRefundBillDocumentData();

            foreach (DataTable table in commonReportDataset.Tables)
                reportDataSet.Tables.Add(table.Copy());

            return reportDataSet;
        }

        /// <summary>
        /// Loads the header for an integer id. An empty result throws before any dependent table is
        /// queried.
        /// </summary>
        private DepositRefundBillDocumentData LoadData(int depRefBillId)
        {
            string sqlCmd = "";
            DepositRefundBillDocumentData reportDataSet = new DepositRefundBillDocumentData();

            // LOAD DATA SET
            sqlCmd = string.Format(@"SELECT * FROM v_Report_POSDepRefBill Where POSDepRefBillId = {0}",
                                   depRefBillId);
            DAL.LoadDataSet(sqlCmd, reportDataSet, reportDataSet.v_Report_POSDepRefBill.TableName);

            // CHECK RECORD STATUS
            if (reportDataSet.v_Report_POSDepRefBill.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            LoadOtherTables(reportDataSet, depRefBillId);

            return reportDataSet;
        }

        private DepositRefundBillDocumentData LoadData(string billNo)
        {
            string sqlCmd = "";
            DepositRefundBillDocumentData reportDataSet = new DepositRefundBillDocumentData();

            // LOAD DATA SET
            sqlCmd = string.Format(@"SELECT * FROM v_Report_POSDepRefBill Where BillNo = '{0}'",
                                   (billNo ?? "").Replace("'", "''"));
            DAL.LoadDataSet(sqlCmd, reportDataSet, reportDataSet.v_Report_POSDepRefBill.TableName);

            // CHECK RECORD STATUS
            if (reportDataSet.v_Report_POSDepRefBill.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            // Only the first matching header row's id keys the payment-line query.
            int posDepRefBillId = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_POSDepRefBill.Rows[0]["POSDepRefBillId"], 0);
            LoadOtherTables(reportDataSet, posDepRefBillId);

            return reportDataSet;
        }

        private void LoadOtherTables(DepositRefundBillDocumentData reportDataSet, int posDepRefBillId)
        {
            string sqlCmd = "";
            string cardNo = "";
            int terminalId = 0;
            string customerId = "";

            // The id argument is replaced by row 0's POSDepRefBillId, with 0 if null. All other
            // keys come from the same row.
            posDepRefBillId = VeldeBex.DBValueToCLRConverter.ToInt(reportDataSet.v_Report_POSDepRefBill.Rows[0]["POSDepRefBillId"], 0);
            customerId = VeldeBex.DBValueToCLRConverter.ToString(reportDataSet.v_Report_POSDepRefBill.Rows[0]["CustomerId"], "");
            cardNo = VeldeBex.DBValueToCLRConverter.ToString(reportDataSet.v_Report_POSDepRefBill.Rows[0]["LPCardNo"], "");
            _printedCopiesCount = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_POSDepRefBill.Rows[0]["NoOfPrints"], 0);
            terminalId = VeldeBex.DBValueToCLRConverter.ToInt(reportDataSet.v_Report_POSDepRefBill.Rows[0]["TerminalId"], 0);

            // LOAD DATA SET
            sqlCmd = string.Format(@"SELECT * FROM v_Report_POSDepRefBillMOP Where POSDepRefBillId = {0}",
                                   posDepRefBillId);
            DAL.LoadDataSet(sqlCmd, reportDataSet, reportDataSet.v_Report_POSDepRefBillMOP.TableName);

            // Empty or null customer and card values skip their lookups, leaving those tables
            // without rows.
            if (!string.IsNullOrEmpty(customerId))
            {
                sqlCmd = string.Format(@"SELECT * FROM v_Customer Where CustomerId = '{0}'",
                                    customerId.Replace("'", "''"));
                DAL.LoadDataSet(sqlCmd, reportDataSet, reportDataSet.v_Customer.TableName);
            }

            if (!string.IsNullOrEmpty(cardNo))
            {
                sqlCmd = string.Format(@"SELECT * FROM v_LPCard Where CardNo = '{0}'",
                                    cardNo.Replace("'", "''"));
                DAL.LoadDataSet(sqlCmd, reportDataSet, reportDataSet.v_LPCard.TableName);
            }

            // The terminal query always runs and uses 0 when TerminalId is null.
            sqlCmd = string.Format(@"SELECT * FROM v_Terminal WHERE TerminalId = {0}",
                                   terminalId);
            DAL.LoadDataSet(sqlCmd, reportDataSet, reportDataSet.v_Terminal.TableName);

            // COLLECTION
            reportDataSet.v_Report_POSDepRefBillMOP.Select("BaseTender > 0 AND MOPType <> 'DNI' AND MOPType <> 'CNI'")
                .CopyToDataTable(reportDataSet.Collection, LoadOption.OverwriteChanges);

            // ADJUSTMENT
            reportDataSet.v_Report_POSDepRefBillMOP.Select("BaseTender < 0 AND MOPType = 'DNA'")
                .CopyToDataTable(reportDataSet.Adjustment, LoadOption.OverwriteChanges);

            // BALANCE
            reportDataSet.v_Report_POSDepRefBillMOP.Select("(BaseTender <> 0 AND (MOPType = 'CNI' OR MOPType = 'DNI')) OR (MOPType = 'CSH' AND BaseBalance <> 0)")
                .CopyToDataTable(reportDataSet.Balance, LoadOption.OverwriteChanges);

            DepositRefundBillDocumentData.SummaryRow row = reportDataSet.Summary.NewSummaryRow();
            // Each total is computed only when its table has rows; otherwise the column stays
            // null.
            if (reportDataSet.Collection.Rows.Count > 0)
            {
                row.CollectionTotal = (decimal)reportDataSet.Collection.Compute("SUM(BaseTender)", "BaseTender IS NOT NULL");
            }
            if (reportDataSet.Adjustment.Rows.Count > 0)
            {
                row.AdjustmentTotal = (decimal)reportDataSet.Adjustment.Compute("SUM(BaseTender)", "BaseTender IS NOT NULL");
            }

            // With collection 50.00 and no adjustment rows, the sum is 50.00 + 0.00 = 50.00. With
            // no balance rows, ChangeRefundTotal stays null.
            if (reportDataSet.Balance.Rows.Count > 0)
            {
                row.ChangeRefundTotal = (row.IsCollectionTotalNull() ? 0.00M : row.CollectionTotal) + (row.IsAdjustmentTotalNull() ? 0.00M : row.AdjustmentTotal);
            }

            reportDataSet.Summary.AddSummaryRow(row);

            // Clears the added-row state on every table before the data set is handed to the
            // report.
            reportDataSet.AcceptChanges();
        }
        private bool IsAlternatePathDefined(string reportName)
        {
            return AppContext.AppSettings.Settings[reportName] != null;
        }

        /// <summary>
        /// Returns an empty string when no setting exists. Get_ReportFilePath checks
        /// IsAlternatePathDefined first, so that branch is not reached from there.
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
