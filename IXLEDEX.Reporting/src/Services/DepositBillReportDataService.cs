/*
 * Builds the data set and picks the layout file for printing a deposit bill. A bill is found by
 * numeric id or by bill number. Its first header row from v_Report_POSDepRefBill then drives
 * loading of its payment lines and its order, customer, card and terminal rows. The payment lines
 * are split into collection, adjustment and balance tables and totalled into one summary row, and
 * the shared common report tables are copied in last. The print count from the header is kept on
 * the instance, so Get_PrintedCopiesCount works only after Get_ReportData has loaded a bill on the
 * same object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Reporting;

using NPOS.Types.Reporting;
using NPOS.Types.Reporting.POS;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Reporting.Services
{
    public class DepositBillReportDataService : NPOSReprintableDataServiceBase
    {
        /// <summary>
        /// Null until LoadOtherTables runs, and then the NoOfPrints value of the last bill loaded
        /// by this instance, with 0 when that column is null.
        /// </summary>
        private int? _printedCopiesCount;

        /// <summary>
        /// Keys are the simple type names of the accepted parameter classes. Every public entry
        /// point checks these keys before doing any work.
        /// </summary>
        private Dictionary<string, Type> _supportedParameters;

        public DepositBillReportDataService()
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
            CommonReportData commonReportDataset = CommonDataLoader.Get("DEPOSITBILL");

            // The check uses only the simple type name. The branches below compare exact types, so
            // a derived parameter class is not matched.
            if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));
            DepositRefundBillDocumentData reportDataSet = null;

            if (reportParameter.GetType() == typeof(POSDepRefBillDocumentParamId))
                reportDataSet = LoadData(((POSDepRefBillDocumentParamId)reportParameter).DepRefBillId);
            if (reportParameter.GetType() == typeof(POSDepRefBillDocumentParamBillNo))
                reportDataSet = LoadData(((POSDepRefBillDocumentParamBillNo)reportParameter).BillNo);

            // A type whose name matches a key but is neither of the two exact classes leaves
            // reportDataSet null and ends up here.
            if (reportDataSet == null)
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));
            // Each table is copied because a DataTable can belong to only one DataSet. Adding the
            // originals would fail while they are still owned by commonReportDataset.
            foreach (DataTable table in commonReportDataset.Tables)
                reportDataSet.Tables.Add(table.Copy());

            return reportDataSet;
        }

        protected override string Get_ReportFilePath(IReportParameter reportParameter, params object[] contextInfo)
        {
            if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // An application setting named DepositBillReport overrides the terminal layout. With
            // mode "T", LayoutName "Dep1" and ReportType "rpt", the result is
            // CustomAssemblyPath\Dep1.rpt. Any other mode uses ReportLayoutPath.
            if (IsAlternatePathDefined("DepositBillReport"))
            {
                return GetAlternatePath("DepositBillReport");
            }
            else
            {
                if (CurrentTerminal.DepositBillReportSettings.ReportLayout.HasValue)
                {
                    if (CurrentTerminal.DepositBillReportSettings.ReportLayout.PrintingMode == "T")
                        return Path.Combine(AppContext.CustomAssemblyPath, CurrentTerminal.DepositBillReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.DepositBillReportSettings.ReportLayout.ReportType);
                    else
                        return Path.Combine(AppContext.ReportLayoutPath, CurrentTerminal.DepositBillReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.DepositBillReportSettings.ReportLayout.ReportType);
                }
                else
                {
                    return Path.Combine(AppContext.SystemReportPath, "DepositBillDefault.rpt");
                }
            }
        }

        /// <summary>
        /// This depends on state left by an earlier load, so it throws until Get_ReportData has
        /// loaded a bill on this instance.
        /// </summary>
        protected override int Get_PrintedCopiesCount()
        {
            if (!_printedCopiesCount.HasValue)
                throw new BLLException("GetData() was never called. GetPrintedCopiesCount() can be executed only after calling GetData() first.");
            return _printedCopiesCount.Value;
        }

        /// <summary>
        /// Returns the same table layout as Get_ReportData but runs no queries and leaves the
        /// tables empty. It is meant for design-time schema use.
        /// </summary>
        protected override DataSet Get_ReportDataStructure()
        {
            CommonReportData commonReportDataset = new CommonReportData();
            DepositRefundBillDocumentData reportDataSet = new DepositRefundBillDocumentData();

            foreach (DataTable table in commonReportDataset.Tables)
                reportDataSet.Tables.Add(table.Copy());

            return reportDataSet;
        }

        private DepositRefundBillDocumentData LoadData(int depRefBillId)
        {
            string sqlCmd = "";
            DepositRefundBillDocumentData reportDataSet = new DepositRefundBillDocumentData();

            // LOAD DATA SET
            sqlCmd = string.Format(@"SELECT * FROM v_Report_POSDepRefBill Where POSDepRefBillId = {0}",
                                   depRefBillId);
            // The id is an int, so it can be put into the SQL text directly without quoting.
            DAL.LoadDataSet(sqlCmd, reportDataSet, reportDataSet.v_Report_POSDepRefBill.TableName);

            // CHECK RECORD STATUS
            if (reportDataSet.v_Report_POSDepRefBill.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            // depRefBillId is passed on, but LoadOtherTables rereads the id from the header row
            // anyway.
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

            // If several headers share the bill number, only the first row's id is used for the
            // dependent tables.
            int posDepRefBillId = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_POSDepRefBill.Rows[0]["POSDepRefBillId"], 0);
            LoadOtherTables(reportDataSet, posDepRefBillId);

            return reportDataSet;
        }

        private void LoadOtherTables(DepositRefundBillDocumentData reportDataSet, int posDepRefBillId)
        {
            string sqlCmd = "";
            string cardNo = "";
            int terminalId = 0;
            int posOrderId = 0;
            string customerId = "";

            // The parameter is overwritten with the header's own id, with 0 when that column is
            // null. Only row 0 supplies these keys.
            posDepRefBillId = VeldeBex.DBValueToCLRConverter.ToInt(reportDataSet.v_Report_POSDepRefBill.Rows[0]["POSDepRefBillId"], 0);
            posOrderId = VeldeBex.DBValueToCLRConverter.ToInt(reportDataSet.v_Report_POSDepRefBill.Rows[0]["POSOrderId"], 0);
            customerId = VeldeBex.DBValueToCLRConverter.ToString(reportDataSet.v_Report_POSDepRefBill.Rows[0]["CustomerId"], "");
            cardNo = VeldeBex.DBValueToCLRConverter.ToString(reportDataSet.v_Report_POSDepRefBill.Rows[0]["LPCardNo"], "");
            // This is the only place the print count is set, which is why Get_PrintedCopiesCount
            // needs a prior load.
            _printedCopiesCount = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_POSDepRefBill.Rows[0]["NoOfPrints"], 0);
            terminalId = VeldeBex.DBValueToCLRConverter.ToInt(reportDataSet.v_Report_POSDepRefBill.Rows[0]["TerminalId"], 0);

            // LOAD DATA SET
            sqlCmd = string.Format(@"SELECT * FROM v_Report_POSDepRefBillMOP Where POSDepRefBillId = {0}",
                                   posDepRefBillId);
            DAL.LoadDataSet(sqlCmd, reportDataSet, reportDataSet.v_Report_POSDepRefBillMOP.TableName);

            // An int's text form is never empty, so this query runs for every bill, with 0 when
            // POSOrderId is null.
            if (!string.IsNullOrEmpty(posOrderId.ToString()))
            {
                sqlCmd = string.Format(@"SELECT * FROM v_POSOrder Where POSOrderId = {0}",
                                    posOrderId);
                DAL.LoadDataSet(sqlCmd, reportDataSet, reportDataSet.v_POSOrder.TableName);
            }

            // Customer and card lookups are skipped when the header column is null or empty. Their
            // tables then stay empty.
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
            // Totals stay null when their table has no rows, so the layout can tell "none" apart
            // from zero.
            if (reportDataSet.Collection.Rows.Count > 0)
            {
                row.CollectionTotal = (decimal)reportDataSet.Collection.Compute("SUM(BaseTender)", "BaseTender IS NOT NULL");
            }
            if (reportDataSet.Adjustment.Rows.Count > 0)
            {
                row.AdjustmentTotal = (decimal)reportDataSet.Adjustment.Compute("SUM(BaseTender)", "BaseTender IS NOT NULL");
            }

            // ChangeRefundTotal is set only when at least one balance row exists. It treats null
            // totals as 0, so collection 100.00 and adjustment -20.00 give 80.00.
            if (reportDataSet.Balance.Rows.Count > 0)
            {
                row.ChangeRefundTotal = (row.IsCollectionTotalNull() ? 0.00M : row.CollectionTotal) + (row.IsAdjustmentTotalNull() ? 0.00M : row.AdjustmentTotal);
            }

            reportDataSet.Summary.AddSummaryRow(row);

            // All rows are marked unchanged so the report consumer sees no pending edits.
            reportDataSet.AcceptChanges();
        }
        /// <summary>
        /// A key being present counts as defined, even if its value is empty.
        /// </summary>
        private bool IsAlternatePathDefined(string reportName)
        {
            return AppContext.AppSettings.Settings[reportName] != null;
        }

        /// <summary>
        /// The setting value is joined to ApplicationPath. Path.Combine returns the value alone
        /// when it is already an absolute path.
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
