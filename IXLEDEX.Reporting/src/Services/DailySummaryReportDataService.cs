/*
 * Builds the data behind the daily summary report for one date. It checks that the request carries
 * a supported parameter type and runs a long series of date-filtered queries against database
 * views and functions into a typed DailySummaryData set. It then appends copies of the common
 * report tables. Two tables are derived in code rather than queried: a two-sided cash book with
 * brought-down and carried-down balances, and a per-mode-of-payment table of non-cash settlement
 * amounts. Both are merged into the same set. The report file path comes from an application
 * setting when one exists for the report, otherwise from the system report folder.
 */
using VeldeBex;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using IXLEDEX.Reporting.DataAccess;
using VeldeBex.Reporting;
using VeldeBex.Core;
using NPOS.Types.Reporting;
using NPOS.Types.Reporting.BackOffice;
using NPOS.Types.Reporting.BackOffice.DailySummary;
using NPOS.Types.Reporting.BackOffice.SettlementSumary;

namespace IXLEDEX.Reporting.Services
{
    /// <summary>
    /// Report data service for the daily summary; it accepts only DailySummaryParam, registered by
    /// type name in the constructor.
    /// </summary>
    public class DailySummaryReportDataService : NPOSReportDataServiceBase
    {
        /// <summary>
        /// Maps a parameter type's short Name to the Type itself. The checks in Get_ReportData and
        /// Get_ReportFilePath compare by Name only, so any type sharing that short name passes
        /// them.
        /// </summary>
        readonly Dictionary<string, Type> _supportedParameters = null;
        /// <summary>
        /// Holds the parameter of the most recent Get_ReportData call. It is assigned before
        /// validation, so it is set even when that call then throws.
        /// </summary>
        IReportParameter _reportParameter;

        /// <summary>
        /// Registers DailySummaryParam as the one supported parameter.
        /// </summary>
        public DailySummaryReportDataService()
        {
            _supportedParameters = new Dictionary<string, Type>();
            _supportedParameters.Add(typeof(DailySummaryParam).Name, typeof(DailySummaryParam));
        }


        #region IReportDataService

        /// <summary>
        /// Returns the live dictionary rather than a copy, so a caller that changes it changes what
        /// this service accepts.
        /// </summary>
        protected override Dictionary<string, Type> Get_SupportedParameters()
        {
            return _supportedParameters;
        }
        #endregion

        #region Data Service...
        /// <summary>
        /// Loads the common report tables, validates the parameter, builds the daily data for its
        /// DateAsOn and appends copies of the common tables. It throws BLLException when the
        /// parameter is not supported.
        /// </summary>
        protected override DataSet Get_ReportData(IReportParameter reportParameter)
        {
            _reportParameter = reportParameter;
            // Fetched before the parameter is checked, so the common data is requested even when
            // the call then throws.
            CommonReportData commonReportData = CommonDataLoader.Get("");

            if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            DailySummaryData dataSet = null;

            // Exact type comparison: a type whose short Name matches but whose namespace differs
            // passes the check above, leaves dataSet null and is rejected below with the same
            // message.
            if (reportParameter.GetType() == typeof(DailySummaryParam))
                dataSet = LoadData((reportParameter as DailySummaryParam).DateAsOn);

            if (dataSet == null)
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // Each table is copied because a DataTable can belong to only one DataSet; adding the
            // original would throw. A common table whose name already exists in DailySummaryData
            // would make Add throw as well.
            foreach (DataTable table in commonReportData.Tables)
                dataSet.Tables.Add(table.Copy());

            return dataSet;
        }

        /// <summary>
        /// This function returns the Report file name based on the active report parameter
        /// </summary>
        /// <param name="reportParameter">Active report parameter</param>
        /// <returns>Relative Report filename</returns>
        protected override string Get_ReportFilePath(IReportParameter reportParameter, params Object[] contextInfo)
        {
            // Only the parameter's type matters here; its values and contextInfo do not affect the
            // returned path.
            if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // An application setting keyed by the report name overrides the default report file.
            if (IsAlternatePathDefined("DailySummaryReport"))
            {
                return GetAlternatePath("DailySummaryReport");
            }
            else
            {
                // Default layout file inside the system report folder.
                return Path.Combine(VeldeBex.AppContext.SystemReportPath, "SummaryOfAll.rpt");
            }
        }


        /// <summary>
        /// This method will return the dataset structure - which will be the structure of all the data available in the dataset
        /// </summary>
        /// <returns>Report Dataset</returns>
        protected override DataSet Get_ReportDataStructure()
        {
            // Returns the same table layout Get_ReportData produces, but empty: the typed report
            // set plus copies of the empty common tables.
            CommonReportData commonReportData = new CommonReportData();

            DailySummaryData dataSet = new DailySummaryData();
            foreach (DataTable table in commonReportData.Tables)
                dataSet.Tables.Add(table.Copy());

            return dataSet;
        }
        #endregion


        #region Local functions...

        /// <summary>
        /// Fills the typed set one table at a time. Each DAL.LoadDataSet call runs a query and
        /// loads it into the named table of the set. Most queries restrict a date column of a view
        /// to dateAsOn through Utilities.CreateSQLDateFilter. Table-valued functions instead
        /// receive the date as a literal from CreateSQLDateString. Later steps depend on earlier
        /// ones: the opening cash balance is computed before the cash book is built, and
        /// dtAppSetting must already hold a row before its DateFormat is set.
        /// </summary>
        private DailySummaryData LoadData(DateTime dateAsOn)
        {
            string query = "";
            DailySummaryData dataSet = new DailySummaryData();
            ReportDataAccess dataAccess = new ReportDataAccess();

            //Summary
            query = string.Format("SELECT * FROM v_DayWiseBillStatistics WHERE" + Utilities.CreateSQLDateFilter("CalendarDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseBillStatistics.TableName);

            query = string.Format("SELECT * FROM v_DayWiseCollectionSummary WHERE" + Utilities.CreateSQLDateFilter("CalendarDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseCollectionSummary.TableName);

            // Function call rather than view, so the date is passed as an argument instead of a
            // WHERE filter.
            query = string.Format("SELECT * FROM sfGetDayWiseOTHStatistics (" + Utilities.CreateSQLDateString(dateAsOn) + ")");
            DAL.LoadDataSet(query, dataSet, dataSet.dtOtherBillStatistics.TableName);

            //DepRef
            query = string.Format("SELECT * FROM v_DayWiseDepRefBillSummary WHERE " + Utilities.CreateSQLDateFilter("CalendarDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseDepRefBillSummary.TableName);

            //PTC
            query = string.Format("SELECT * FROM v_DayWisePTCBillSummary WHERE " + Utilities.CreateSQLDateFilter("CalendarDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWisePTCBillSummary.TableName);

            //POS
            query = string.Format("SELECT * FROM v_DayWisePOSOrderSummary WHERE " + Utilities.CreateSQLDateFilter("CalendarDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWisePOSOrderSummary.TableName);

           
            // Base currency row only; not filtered by date.
            query = "Select * From v_Currency Where IsBase = 1";
            DAL.LoadDataSet(query, dataSet, dataSet.v_Currency.TableName);

            //v_DayWiseGVBillSummary
            query = string.Format("SELECT * FROM v_DayWiseGVBillSummary WHERE " + Utilities.CreateSQLDateFilter("CalendarDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseGVBillSummary.TableName);

            //TerminalWiseSalesSummary

            query = string.Format("SELECT * FROM sfGetDayWiseTerminalSession(" + Utilities.CreateSQLDateString(dateAsOn) + ")" +
                               "Order by  TerminalName, POSSessionId  ");
            // Ordered by terminal and then session, so the rows arrive grouped the way the
            // terminal-wise section lists them.
            DAL.LoadDataSet(query, dataSet, dataSet.dtDayWiseTerminalSession.TableName);
            query = string.Format("SELECT * FROM sfGetDayWiseTerminalBillSummary(" + Utilities.CreateSQLDateString(dateAsOn) + ")" +
                               "Order by  TerminalName, POSSessionId  ");

            DAL.LoadDataSet(query, dataSet, dataSet.dtDayWiseBillSummary.TableName);
            //v_DayWiseGVBillSummary
            query = string.Format("SELECT * FROM v_DayWiseGVBillSummary WHERE " + Utilities.CreateSQLDateFilter("CalendarDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseGVBillSummary.TableName);

            query = string.Format("SELECT * FROM v_DayWiseCashierBillSummary WHERE " + Utilities.CreateSQLDateFilter("CalendarDate", "=", dateAsOn) +
                                  " Order by  CashierName, POSSessionId ");

            // Ordered by cashier and then session for the cashier-wise section.
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseCashierBillSummary.TableName);


            // Mode-of-payment totals per cashier and session, in the same cashier-then-session
            // order.
            query = string.Format("SELECT * FROM sfGetDayWiseCashierMOPSummary(" + Utilities.CreateSQLDateString(dateAsOn) + ") Order by  CashierName, SessionId ");
            DAL.LoadDataSet(query, dataSet, dataSet.dtCashierWiseMopSummary.TableName);

            //UOMWise

            query = string.Format("SELECT UOM, Sum(SaleQty) SaleQty, Sum(ReturnQty) ReturnQty, Sum(NetQty) NetQty FROM v_DayWiseUOMWiseDetail WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn) +
                                   "GROUP BY UOM");
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseUOMWiseDetail.TableName);


            // Bill lists and their collections are loaded per bill kind (regular, GV, DepRef),
            // each filtered on its own BillDate.
            query = string.Format("SELECT * FROM v_POSBill WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_POSBill.TableName);

            query = string.Format("SELECT * FROM v_DayWisePOSOrder WHERE " + Utilities.CreateSQLDateFilter("CalendarDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWisePOSOrder.TableName);

                        
            query = string.Format("SELECT * FROM v_DayWiseBillCollection WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseBillCollection.TableName);


            query = string.Format("SELECT * FROM v_POSGVBill WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_POSGVBill.TableName);

            query = string.Format("SELECT * FROM v_DayWiseGVBillCollection WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseGVBillCollection.TableName);


            query = string.Format("SELECT * FROM v_POSDepRefBill WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_POSDepRefBill.TableName);

            query = string.Format("SELECT * FROM v_DayWiseDepRefBillCollection WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseDepRefBillCollection.TableName);



            // Delivery slips are filtered by slip date, voided slips by their void date.
            query = string.Format("SELECT * FROM v_DaywiseDeliverySlipSummary WHERE " + Utilities.CreateSQLDateFilter("SlipDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DaywiseDeliverySlipSummary.TableName);
            
            query = string.Format("SELECT * FROM v_DaywiseDeliverySlipVoidSummary WHERE " + Utilities.CreateSQLDateFilter("VoidSlipDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DaywiseDeliverySlipVoidSummary.TableName);


            // Individual PTC bills, followed by a per-head summary of the same day's bills.
            query = string.Format("SELECT * FROM v_PTCBill WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_PTCBill.TableName);

            // One row per PTC head, with the bill count and separate receipt and payment sums by
            // mode. Example: a head with an 'R' bill of 100 and a 'P' bill of 40 yields
            // NoOfInvoices 2, Receipt 100, Payment 40.
            query = string.Format("SELECT PTCHeadName ,COUNT(PTCBillId) NoOfInvoices,SUM(CASE WHEN PTCHeadMode = 'R' THEN Amount ELSE 0 END) Receipt,SUM(CASE WHEN PTCHeadMode = 'P' THEN Amount ELSE 0 END) Payment" +
                                  " FROM v_PTCBill WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn) +
                                  "GROUP BY PTCHeadName");
            DAL.LoadDataSet(query, dataSet, dataSet.dtPTCHeadwise.TableName);
            
            
            // Credit notes received and issued come from one view but filter on different date
            // columns and CNType. They land in separate tables.
            query = string.Format("SELECT * FROM v_DayWiseCreditNoteSummary WHERE " + Utilities.CreateSQLDateFilter("ReceivedBillDate", "=", dateAsOn) + " AND CNType = 'Received'");
            DAL.LoadDataSet(query, dataSet, dataSet.dtCreditNoteReceived.TableName);

            query = string.Format("SELECT * FROM v_DayWiseCreditNoteSummary WHERE " + Utilities.CreateSQLDateFilter("IssueBillDate", "=", dateAsOn) + " AND CNType = 'Issued'");
            DAL.LoadDataSet(query, dataSet, dataSet.dtCreditNoteIssued.TableName);

            // Debit notes adjusted on the date go into dtDebitNoteReceived; those issued go into
            // dtDebitNoteIssued.
            query = string.Format("SELECT * FROM v_DayWiseDebitNoteSummary WHERE " + Utilities.CreateSQLDateFilter("AdjustedBillDate", "=", dateAsOn) + " AND DNType = 'Adjusted'");
            DAL.LoadDataSet(query, dataSet, dataSet.dtDebitNoteReceived.TableName);

            query = string.Format("SELECT * FROM v_DayWiseDebitNoteSummary WHERE " + Utilities.CreateSQLDateFilter("IssueBillDate", "=", dateAsOn) + " AND DNType = 'Issued'");
            DAL.LoadDataSet(query, dataSet, dataSet.dtDebitNoteIssued.TableName);
            
            // Voided bills are matched on the void date, while the void collections below use
            // BillDate.
            query = string.Format("SELECT * FROM v_POSBillVoid WHERE " + Utilities.CreateSQLDateFilter("VoidBillDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_POSBillVoid.TableName);

            query = string.Format("SELECT * FROM v_DayWiseVoidBillCollection WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseVoidBillCollection.TableName);

            query = string.Format("SELECT * FROM v_DayWiseVoidDepRefBillCollection WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseVoidDepRefBillCollection.TableName);


            // Bills put on hold on the date, matched by hold date.
            query = string.Format("SELECT * FROM v_POSBillHold WHERE " + Utilities.CreateSQLDateFilter("HeldBillDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_POSBillHold.TableName);


            query = string.Format("SELECT * FROM v_DayWiseDiscountedBills WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseDiscountedBills.TableName);

            //v_DayWiseDuplicateBills
            query = string.Format("SELECT * FROM v_DayWiseDuplicateBills WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseDuplicateBills.TableName);

            query = string.Format("SELECT * FROM v_DayWiseDuplicateDepRefBills WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseDuplicateDepRefBills.TableName);

            query = string.Format("SELECT * FROM v_DayWiseDuplicatePTCBills WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseDuplicatePTCBills.TableName);

            query = string.Format("SELECT * FROM v_DayWiseDuplicateGVBills WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseDuplicateGVBills.TableName);

            query = string.Format("SELECT * FROM v_DayWiseDiscountSummary WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseDiscountSummary.TableName);

            // The same discount view is split by Type: 'I' rows go to v_DayWiseDiscountDetail, 'M'
            // rows to dsMType and 'L' rows to dsLType.
            query = string.Format("SELECT * FROM v_DayWiseDiscountDetail WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn)+"and Type='I'");
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseDiscountDetail.TableName);

            query = string.Format("SELECT * FROM v_DayWiseDiscountDetail WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn) + "and Type='M'");
            DAL.LoadDataSet(query, dataSet, dataSet.dsMType.TableName);

            query = string.Format("SELECT * FROM v_DayWiseDiscountDetail WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn) + "and Type='L'");
            DAL.LoadDataSet(query, dataSet, dataSet.dsLType.TableName);

            query = string.Format("SELECT * FROM v_DayWiseTaxSummary WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn));
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseTaxSummary.TableName);


            //Cash Book
            query = string.Format("SELECT * FROM v_StlmInfo WHERE Type = 'CashSummary' AND " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn) + " order by DisplayOrder");
            DataSet dstCashSummary = new DataSet();
            dstCashSummary.Tables.Add("dtStlmInfo");
            DAL.LoadDataSet(query, dstCashSummary, dstCashSummary.Tables[0].TableName);


            // Every earlier day's settlement lines for cash modes in the base currency, joined to
            // v_MOP. Their net is the cash carried into this date.
            query = string.Format("SELECT * FROM v_StlmInfo a, v_MOP b WHERE " + Utilities.CreateSQLDateFilter("a.BillDate", "<", dateAsOn) + " and MOPType = 'CSH' and a.MOPId = b.MOPId and b.IsBaseCurrency = 1");
            DataSet dstBalanceBD = new DataSet();
            dstBalanceBD.Tables.Add("dtReceivedPaymentInfo");
            DAL.LoadDataSet(query, dstBalanceBD, dstBalanceBD.Tables[0].TableName);

            //Balance B/D Calculation
            decimal totalReceivedAmount = 0;
            decimal totalPaidAmount = 0;
            // With no earlier rows, both totals stay zero and the opening balance is zero.
            if (dstBalanceBD.Tables[0].Rows.Count > 0)
            {
                totalReceivedAmount = DBValueToCLRConverter.ToDecimal(dstBalanceBD.Tables[0].Compute("Sum(Amount)", "ReceiptPayment = 'R'"), Decimal.Zero);
                totalPaidAmount = DBValueToCLRConverter.ToDecimal(dstBalanceBD.Tables[0].Compute("Sum(Amount)", "ReceiptPayment = 'P'"), Decimal.Zero);
            }
            // Example: 500 received and 320 paid before the date gives a balance of 180. If
            // payments had exceeded receipts, the value would be negative.
            decimal balanceBD = totalReceivedAmount - totalPaidAmount;

            //Settlement datas

            query = string.Format("SELECT * FROM v_POSStlm WHERE  " + Utilities.CreateSQLDateFilter("StlmFor", "=", dateAsOn));
            DataSet dstDateWiseSettlement = new DataSet();
            dstDateWiseSettlement.Tables.Add("dtSettlement");
            DAL.LoadDataSet(query, dstDateWiseSettlement, dstDateWiseSettlement.Tables[0].TableName);
            // The same settlement query also fills the report's own v_POSStlm table.
            DAL.LoadDataSet(query, dataSet, dataSet.v_POSStlm.TableName);

            // Builds the cash book from the day's cash lines and the opening balance. Merge brings
            // the returned table into the report set by table name.
            DailySummaryData.CashBookDataTable tblLoadSettlementCashBook = LoadSettlementCashBookData(dstCashSummary.Tables[0], balanceBD);
            dataSet.Merge(tblLoadSettlementCashBook);

            // Day's settlement lines other than the cash summary, consumed by the mode-of-payment
            // table built next.
            query = string.Format("SELECT * FROM v_StlmInfo WHERE Type != 'CashSummary' AND " + Utilities.CreateSQLDateFilter("BillDate", "=", dateAsOn)+" order by DisplayOrder");
            DataSet dstOtherThenCashSummary = new DataSet();
            dstOtherThenCashSummary.Tables.Add("dtNonCashSummaryStlmInfo");
            DAL.LoadDataSet(query, dstOtherThenCashSummary, dstOtherThenCashSummary.Tables[0].TableName);

            DailySummaryData.OtherThanCashCollectionDataTable tblLoadSettlementInapplicableMOPsCollection = LoadSettlementInapplicableMOPsCollection(dstOtherThenCashSummary);
            dataSet.Merge(tblLoadSettlementInapplicableMOPsCollection);

            // Compares against a yyyyMMdd literal after converting CalendarDate to a date. SQL
            // Server reads that literal format independently of language settings.
            query = "SELECT * FROM v_DayWiseSaleOverTime WHERE  CONVERT(date, CalendarDate)='" + dateAsOn.ToString("yyyyMMdd") + "'";
            DAL.LoadDataSet(query, dataSet, dataSet.v_DayWiseSaleOverTime.TableName);

            // dtAppSetting receives the base currency symbol. The next line reads Rows[0], so with
            // no base currency row it throws IndexOutOfRangeException.
            query = string.Format("SELECT Symbol FROM v_Currency WHERE IsBase = 1");
            DAL.LoadDataSet(query, dataSet, dataSet.dtAppSetting.TableName);

            DailySummaryData.dtAppSettingRow appSettingRow = (DailySummaryData.dtAppSettingRow)dataSet.dtAppSetting.Rows[0];
            // AcceptChanges after setting DateFormat leaves the row in Unchanged state, like the
            // loaded rows.
            appSettingRow.DateFormat = VeldeBex.AppContext.ShortDateTimeFormat;
            dataSet.dtAppSetting.AcceptChanges();

            return dataSet;

        }

        /// <summary>
        /// Lays out a two-sided cash book with receipts on one pair of columns and payments on the
        /// other. Row 0 holds the balance brought down. Rows 1 to cartRows hold the entries. Row
        /// cartRows+1 holds the balance carried down, row cartRows+3 the totals, and rows
        /// cartRows+2 and cartRows+4 stay blank.
        /// </summary>
        private DailySummaryData.CashBookDataTable LoadSettlementCashBookData(DataTable dtblSettlementCashBook, decimal balancebd)
        {
            decimal diff = 0;
            var Paymentrows = dtblSettlementCashBook.Select("ReceiptPayment = 'P'");
            var receiveRows = dtblSettlementCashBook.Select("ReceiptPayment = 'R'");

            decimal totalPaidAmount = DBValueToCLRConverter.ToDecimal(dtblSettlementCashBook.Compute("Sum(Amount)", "ReceiptPayment = 'P'"), Decimal.Zero);
            decimal totalReceiveAmount = DBValueToCLRConverter.ToDecimal(dtblSettlementCashBook.Compute("Sum(Amount)", "ReceiptPayment = 'R'"), Decimal.Zero);
            // The opening balance joins the side it belongs to, so diff reflects the day's
            // movement plus what was brought down. A zero balance counts as a receipt of 0.
            if (balancebd >= 0) totalReceiveAmount += Math.Abs(balancebd);
            else totalPaidAmount += Math.Abs(balancebd);

            diff = totalReceiveAmount - totalPaidAmount;

            // The longer side decides how many entry rows are needed.
            var cartRows = Paymentrows.Length > receiveRows.Length ? Paymentrows.Length : receiveRows.Length;
            DailySummaryData.CashBookDataTable settlementDataTable = new DailySummaryData.CashBookDataTable();

            // Creates cartRows + 5 rows. Example: 3 receipts and 2 payments give cartRows 3 and
            // rows 0 to 7, with c/d at row 4 and totals at row 6.
            for (int i = 0; i <= cartRows + 4; i++)
            {
                DataRow mRow = settlementDataTable.NewRow();
                mRow["Payment"] = null;                                 // Do not insert DBNull.Value for string DataColumn - Causes error
                mRow["PaidAmount"] = DBNull.Value;                      // Instead - use null or dont assign anything
                mRow["Receipt"] = null;                                 // Happens when you load the dataset, not when you explicitly assign
                mRow["ReceivedAmount"] = DBNull.Value;
                settlementDataTable.Rows.Add(mRow);
            }

            var bfrow = settlementDataTable.Rows[0];

            // A negative opening balance appears on the payment side as a positive amount,
            // otherwise on the receipt side.
            if (balancebd < 0)
            {
                bfrow["Payment"] = "To Balance b/d";
                bfrow["PaidAmount"] = Math.Abs(balancebd);
            }
            else
            {
                bfrow["Receipt"] = "To Balance b/d";
                bfrow["ReceivedAmount"] = Math.Abs(balancebd);

            }

            // Receipts and payments are filled independently from row 1 down, so one row can pair
            // an unrelated receipt and payment. The shorter side's remaining rows stay empty.
            for (int i = 0; i < receiveRows.Length; i++)
            {
                var row = settlementDataTable.Rows[i + 1];
                row["Receipt"] = receiveRows[i]["Particulars"];
                row["ReceivedAmount"] = receiveRows[i]["Amount"];
            }
            for (int i = 0; i < Paymentrows.Length; i++)
            {
                var tRow = settlementDataTable.Rows[i + 1];
                tRow["Payment"] = Paymentrows[i]["Particulars"];
                tRow["PaidAmount"] = Paymentrows[i]["Amount"];
            }

            var cBrow = settlementDataTable.Rows[cartRows + 1];

            // When receipts exceed payments, the closing balance is written on the payment side so
            // both sides balance. When diff is zero or negative it goes on the receipt side as its
            // absolute value.
            if (diff > 0)
            {
                cBrow["Payment"] = "By Balance c/d";
                cBrow["PaidAmount"] = Math.Abs(diff);
            }
            else
            {
                cBrow["Receipt"] = "By Balance c/d";
                cBrow["ReceivedAmount"] = Math.Abs(diff);
            }

            var totRow = settlementDataTable.Rows[cartRows + 3];

            // Both totals come out equal. Example: receipts 500 (opening balance included) and
            // payments 320 give diff 180, so Payment total 320 + 180 = 500 and Receipt total 500.
            if (diff > 0)
            {
                totRow["Payment"] = "Total";
                totRow["PaidAmount"] = (totalPaidAmount + Math.Abs(diff));
                totRow["Receipt"] = "Total";
                totRow["ReceivedAmount"] = totalReceiveAmount;
            }
            else
            {
                totRow["Payment"] = "Total";
                totRow["PaidAmount"] = totalPaidAmount;
                totRow["Receipt"] = "Total";
                totRow["ReceivedAmount"] = (totalReceiveAmount + Math.Abs(diff));
            }
            return settlementDataTable;
        }

        /// <summary>
        /// Builds one row per mode of payment that is not base-currency cash, taken from v_MOP. It
        /// then fills Particulars, ForExAmt and Amount for each mode from the day's non-cash
        /// settlement lines. Modes with no settlement line keep their unset values.
        /// </summary>
        private DailySummaryData.OtherThanCashCollectionDataTable LoadSettlementInapplicableMOPsCollection(DataSet dstSettlement)
        {
            string query = "";
            DailySummaryData.OtherThanCashCollectionDataTable dtblOtherThenCashSummaryData = new DailySummaryData.OtherThanCashCollectionDataTable();

            query = string.Format("SELECT * FROM v_MOP");
            DataSet dstMOPData = new DataSet();
            dstMOPData.Tables.Add("dtMOP");
            DAL.LoadDataSet(query, dstMOPData, dstMOPData.Tables[0].TableName);

            // Keeps foreign-currency cash modes and every non-cash mode; base-currency cash is
            // covered by the cash book instead.
            DataRow[] allApplicableMOPs = dstMOPData.Tables[0].Select("(Type = 'CSH' and IsBaseCurrency = 0) or (Type <> 'CSH')");

            foreach (DataRow applicableMOP in allApplicableMOPs)
            {
                DailySummaryData.OtherThanCashCollectionRow mr = dtblOtherThenCashSummaryData.NewOtherThanCashCollectionRow();
                mr.MOPId = DBValueToCLRConverter.ToString(applicableMOP["MOPId"], "");
                mr.MOPType = DBValueToCLRConverter.ToString(applicableMOP["Type"], "");
                mr.MOPName = DBValueToCLRConverter.ToString(applicableMOP["MOPName"], "");
                dtblOtherThenCashSummaryData.Rows.Add(mr);
            }

            // The incoming table was already queried with Type != 'CashSummary', so this filter
            // matches the same rows.
            DataRow[] allPayModes = dstSettlement.Tables[0].Select("Type <> 'CashSummary'");

            foreach (DataRow PayMode in allPayModes)
            {
                string mopId = DBValueToCLRConverter.ToString(PayMode["MOPId"], "");
                string receiptPayment = DBValueToCLRConverter.ToString(PayMode["ReceiptPayment"], "");
                // Looks up the prepared row by MOPId and uses rows[0]. A settlement line whose
                // MOPId has no prepared row yields an empty array and an IndexOutOfRangeException.
                // When a mode has several lines, each overwrites the last.
                DailySummaryData.OtherThanCashCollectionRow[] rows = (DailySummaryData.OtherThanCashCollectionRow[])dtblOtherThenCashSummaryData.Select("MOPId = '" + mopId + "'");
                rows[0].Particulars = DBValueToCLRConverter.ToString(PayMode["Particulars"], "");
                rows[0].ForExAmt = DBValueToCLRConverter.ToDecimal(PayMode["ForExAmt"], Decimal.Zero);
                rows[0].Particulars = DBValueToCLRConverter.ToString(PayMode["Particulars"], "");
                // Payments are stored as negative amounts. Example: a 'P' line of 250 gives Amount
                // -250, while an 'R' line of 250 gives 250.
                if (receiptPayment == "P")
                    rows[0].Amount = Decimal.MinusOne * DBValueToCLRConverter.ToDecimal(PayMode["Amount"], Decimal.Zero);
                else
                    rows[0].Amount = DBValueToCLRConverter.ToDecimal(PayMode["Amount"], Decimal.Zero);
            }

            return dtblOtherThenCashSummaryData;
        }

        /// <summary>
        /// Same layout and arithmetic as LoadSettlementCashBookData, but it produces the CashBook
        /// table type of SettlementSummaryData.
        /// </summary>
        private SettlementSummaryData.CashBookDataTable LoadSettlementCashBookRegister(DataTable dtblSettlementCashBook, decimal balancebd)
        {
            decimal diff = 0;
            var Paymentrows = dtblSettlementCashBook.Select("ReceiptPayment = 'P'");
            var receiveRows = dtblSettlementCashBook.Select("ReceiptPayment = 'R'");

            decimal totalPaidAmount = DBValueToCLRConverter.ToDecimal(dtblSettlementCashBook.Compute("Sum(Amount)", "ReceiptPayment = 'P'"), Decimal.Zero);
            decimal totalReceiveAmount = DBValueToCLRConverter.ToDecimal(dtblSettlementCashBook.Compute("Sum(Amount)", "ReceiptPayment = 'R'"), Decimal.Zero);
            if (balancebd >= 0) totalReceiveAmount += Math.Abs(balancebd);
            else totalPaidAmount += Math.Abs(balancebd);

            diff = totalReceiveAmount - totalPaidAmount;

            // cartRows is the longer side; the table gets cartRows + 5 rows, with b/d at 0, c/d at
            // cartRows+1 and totals at cartRows+3.
            var cartRows = Paymentrows.Length > receiveRows.Length ? Paymentrows.Length : receiveRows.Length;
            SettlementSummaryData.CashBookDataTable settlementDataTable = new SettlementSummaryData.CashBookDataTable();

            for (int i = 0; i <= cartRows + 4; i++)
            {
                DataRow mRow = settlementDataTable.NewRow();
                mRow["Payment"] = null;                                 // Do not insert DBNull.Value for string DataColumn - Causes error
                mRow["PaidAmount"] = DBNull.Value;                      // Instead - use null or dont assign anything
                mRow["Receipt"] = null;                                 // Happens when you load the dataset, not when you explicitly assign
                mRow["ReceivedAmount"] = DBNull.Value;
                settlementDataTable.Rows.Add(mRow);
            }

            var bfrow = settlementDataTable.Rows[0];

            if (balancebd < 0)
            {
                bfrow["Payment"] = "To Balance b/d";
                bfrow["PaidAmount"] = Math.Abs(balancebd);
            }
            else
            {
                bfrow["Receipt"] = "To Balance b/d";
                bfrow["ReceivedAmount"] = Math.Abs(balancebd);

            }

            for (int i = 0; i < receiveRows.Length; i++)
            {
                var row = settlementDataTable.Rows[i + 1];
                row["Receipt"] = receiveRows[i]["Particulars"];
                row["ReceivedAmount"] = receiveRows[i]["Amount"];
            }
            for (int i = 0; i < Paymentrows.Length; i++)
            {
                var tRow = settlementDataTable.Rows[i + 1];
                tRow["Payment"] = Paymentrows[i]["Particulars"];
                tRow["PaidAmount"] = Paymentrows[i]["Amount"];
            }

            var cBrow = settlementDataTable.Rows[cartRows + 1];

            // The closing balance goes on the payment side when receipts exceed payments,
            // otherwise on the receipt side. The totals below then match on both sides.
            if (diff > 0)
            {
                cBrow["Payment"] = "By Balance c/d";
                cBrow["PaidAmount"] = Math.Abs(diff);
            }
            else
            {
                cBrow["Receipt"] = "By Balance c/d";
                cBrow["ReceivedAmount"] = Math.Abs(diff);
            }

            var totRow = settlementDataTable.Rows[cartRows + 3];

            if (diff > 0)
            {
                totRow["Payment"] = "Total";
                totRow["PaidAmount"] = (totalPaidAmount + Math.Abs(diff));
                totRow["Receipt"] = "Total";
                totRow["ReceivedAmount"] = totalReceiveAmount;
            }
            else
            {
                totRow["Payment"] = "Total";
                totRow["PaidAmount"] = totalPaidAmount;
                totRow["Receipt"] = "Total";
                totRow["ReceivedAmount"] = (totalReceiveAmount + Math.Abs(diff));
            }
            return settlementDataTable;
        }

        /// <summary>
        /// Same per-mode table as LoadSettlementInapplicableMOPsCollection, typed for
        /// SettlementSummaryData. Instead of copying each line's amount, it sums every 'P' and
        /// every 'R' line of the mode and stores a single value derived from the two sums.
        /// </summary>
        private SettlementSummaryData.OtherThanCashCollectionDataTable LoadSettlementInapplicableMOPsCollectionRegister(DataSet dstSettlement)
        {
            int negativeSign = -1;
            string query = "";
            SettlementSummaryData.OtherThanCashCollectionDataTable dtblOtherThenCashSummaryData = new SettlementSummaryData.OtherThanCashCollectionDataTable();

            query = string.Format("SELECT * FROM v_MOP");
            DataSet dstMOPData = new DataSet();
            dstMOPData.Tables.Add("dtMOP");
            DAL.LoadDataSet(query, dstMOPData, dstMOPData.Tables[0].TableName);

            DataRow[] allApplicableMOPs = dstMOPData.Tables[0].Select("(Type = 'CSH' and IsBaseCurrency = 0) or (Type <> 'CSH')");

            foreach (DataRow applicableMOP in allApplicableMOPs)
            {
                SettlementSummaryData.OtherThanCashCollectionRow mr = dtblOtherThenCashSummaryData.NewOtherThanCashCollectionRow();
                mr.MOPId = DBValueToCLRConverter.ToString(applicableMOP["MOPId"], "");
                mr.MOPType = DBValueToCLRConverter.ToString(applicableMOP["Type"], "");
                mr.MOPName = DBValueToCLRConverter.ToString(applicableMOP["MOPName"], "");
                dtblOtherThenCashSummaryData.Rows.Add(mr);
            }
            DataRow[] allPayModes = dstSettlement.Tables[0].Select("Type <> 'CashSummary'");

            foreach (DataRow PayMode in allPayModes)
            {
                string mopId = DBValueToCLRConverter.ToString(PayMode["MOPId"], "");
                string receiptPayment = DBValueToCLRConverter.ToString(PayMode["ReceiptPayment"], "");
                SettlementSummaryData.OtherThanCashCollectionRow[] rows = (SettlementSummaryData.OtherThanCashCollectionRow[])dtblOtherThenCashSummaryData.Select("MOPId = '" + mopId + "'");
                // recevedAmt holds the sum of the mode's 'P' lines and paidAmt the sum of its 'R'
                // lines. The branches below treat a null sum as no lines on that side.
                Decimal? recevedAmt = DBValueToCLRConverter.ToNullableDecimal(dstSettlement.Tables[0].Compute("sum(Amount)", "MOPId = '" + mopId + "' AND ReceiptPayment = 'P'  AND Amount IS NOT NULL"));
                Decimal? paidAmt = DBValueToCLRConverter.ToNullableDecimal(dstSettlement.Tables[0].Compute("sum(Amount)", "MOPId = '" + mopId + "' AND ReceiptPayment = 'R'  AND Amount IS NOT NULL"));
                rows[0].Particulars = DBValueToCLRConverter.ToString(PayMode["Particulars"], "");
                rows[0].ForExAmt = DBValueToCLRConverter.ToDecimal(PayMode["ForExAmt"], Decimal.Zero);
                Decimal? amt = null;
                // Worked values: P 300 and R 100 give -1 × (100 − 300) = 200. R 300 and P 100 give
                // 200. Only P 300 gives -300, and only R 300 gives 300. Equal non-null sums match
                // no branch, so amt stays null.
                if (recevedAmt != null && paidAmt != null && recevedAmt.Value > paidAmt.Value)
                {
                    amt = negativeSign * (paidAmt - recevedAmt);
                }
                else if (recevedAmt != null && paidAmt != null && paidAmt.Value > recevedAmt.Value)
                {
                    amt = paidAmt - recevedAmt;
                }
                else if (recevedAmt != null && paidAmt == null)
                {
                    amt = negativeSign * recevedAmt;
                }
                else if (paidAmt != null && recevedAmt == null)
                {
                    amt = paidAmt;
                }

                // When amt is null, Amount keeps whatever the row already held.
                if (amt != null)
                    rows[0].Amount = amt.Value;
            }

            return dtblOtherThenCashSummaryData;
        }

        private void LoadOtherTables(DailySummaryData reportDataSet)
        {

        }

        /// <summary>
        /// True when the application settings contain any entry under the report name, whatever its
        /// value.
        /// </summary>
        private bool IsAlternatePathDefined(string reportName)
        {
            return VeldeBex.AppContext.AppSettings.Settings[reportName] != null;
        }

        /// <summary>
        /// Resolves the configured path against the application folder. Path.Combine returns the
        /// setting's value as is when that value is an absolute path. Returns an empty string when
        /// no setting exists.
        /// </summary>
        private string GetAlternatePath(string reportName)
        {
            if (IsAlternatePathDefined(reportName))
                return Path.Combine(VeldeBex.AppContext.ApplicationPath, VeldeBex.AppContext.AppSettings.Settings[reportName].Value);

            return "";
        }


        #endregion
    }
}
