/*
 * Builds typed point-of-sale report datasets by running SQL against database views and loading
 * each result into a named table of the dataset. The drawer-summary and invoice methods each run a
 * fixed series of queries filtered by one session or bill id, and every command gets the timeout
 * read once in the constructor. Both end by loading the base currency symbol and writing a date
 * format into the app-setting table. The session and settlement grids pass the caller's column,
 * filter and sort objects to the inherited GetDataSet. The settlement report works out an opening
 * cash balance from earlier days, then two private helpers build a two-sided cash book and a
 * per-payment-mode table, which are merged into the result.
 */
using VeldeBex;
using static VeldeBex.AppContext;
using NPOS.Types.Report;
using NPOS.Types.Report.POS;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Data;
using System.Data.Common;
using static NPOS.Types.Report.POS.POSDefaultInvoiceData;

namespace IXLEDEX.Report.DataAccess.SQL
{
    /// <summary>
    /// Keeps only the command timeout as instance state, so each report call builds and returns its
    /// own new dataset.
    /// </summary>
    public class POSReportDataAccess : VeldeBex.Core.DataAccessBaseSQL, IPOSReportDataAccess
    {
        /// <summary>
        /// Timeout in seconds, set on every command this class builds through POSDB; the base-class
        /// GetDataSet calls used in the settlement methods are not given it.
        /// </summary>
        private int _commandTimeout;

        /// <summary>
        /// Reads the setting once per instance. A non-empty value goes through ToInt with 300 as
        /// its fallback argument, so "600" gives 600.
        /// </summary>
        public POSReportDataAccess()
        {
            /// Fetch report DB command timeout from config file. Default value = 300 seconds.
            string timeOut = AppSettings.Settings[CustomConfigSettings.CommonSettings.CommandTimeout].Value;
            // A null or empty setting skips the conversion and uses 300 directly.
            if (!string.IsNullOrEmpty(timeOut))
                _commandTimeout = DBValueToCLRConverter.ToInt(timeOut, 300);
            else
                _commandTimeout = 300;
        }

        /// <summary>
        /// Runs twelve loads against views for one session, each into the dataset table named in
        /// its string array. Only the last step depends on order: it reads row 0 of dtAppSetting
        /// right after loading it.
        /// </summary>
        public DrawerSummaryReportData GetDrawerSummaryReportData(int sessionId)
        {
            var sqlQuery = "";
            // Local copy of the instance timeout, applied to each command below.
            var reportTimeOut = _commandTimeout;

            var cmd = default(DbCommand);
            var dsDrwSummary = new DrawerSummaryReportData();

            #region Bill Summary
            // Groups on the session header columns, so each distinct header combination gives one
            // row, with tender, change, refund, pay-in/out/drop, receipt and payment amounts
            // summed.
            sqlQuery = "SELECT TerminalInitial, SessionId, SessionStatus, OpenOn, OpenBy, ClosedOn, ClosedBy,OpeningAmt, ClosingAmt "
                                                + ", Sum(Tender) as Tender, Sum(Change) Change, Sum(Refund) Refund"
                                                + ",Sum(PayIn) PayIn, Sum(PayOut) PayOut, Sum(PayDrop) PayDrop, Sum(Receipt) as Receipt "
                                                + ", Sum(Payment) as Payment "
                                    + "FROM v_DSBillSummaryStatistics "
                                    + "WHERE SessionId = "
                                                  + sessionId
                                                  + " GROUP BY "
                                                  + "TerminalInitial,"
                                                  + "SessionId,"
                                                  + "SessionStatus,"
                                                  + "OpenOn,"
                                                  + "OpenBy,"
                                                  + "ClosedOn,"
                                                  + "ClosedBy,"
                                                  + "OpeningAmt,"
                                                  + "ClosingAmt";
            cmd = POSDB.GetSqlStringCommand(sqlQuery);
            cmd.CommandTimeout = reportTimeOut;
            // Rows from the command go into the dataset table whose name is given in the array, so
            // the column aliases in the query must match that table's columns.
            POSDB.LoadDataSet(cmd, dsDrwSummary, new string[] { dsDrwSummary.dsBillSummaryStatistics.TableName });
            
            // Same view, split by Source and SourceSubType into one row per bill source. NetSale
            // is aliased to Subtotal and NetPayable to NetSales, so the dataset uses those column
            // names.
            sqlQuery = "SELECT SessionId, Source, SourceSubType, Sum(NoofBill) as NoOfBill"
                                                  + ", Sum(NoOfItemSold) as NoofItemSold"
                                                  + ", Sum(NoOfItemReturned) as NoofItemReturned"
                                                  + ", Sum(BillWithoutItem) as BillWithoutItem"
                                                  + ", Sum(BillOnHold) as BillOnHold, Sum(void) as void"
                                                  + ", Sum(NoofReprints) as NoofReprints"
                                                  + ", Sum(NoofCreditNoteIssued) as NoofCreditNoteIssued"
                                                  + ", Sum(NoofCreditNoteReceived) as NoofCreditNoteReceived"
                                                  + ", sum(BasicAmt) BasicAmt, Sum(ItemSales) ItemSales"
                                                  + ", Sum(ItemReturns) ItemReturns, Sum(Discount)Discount"
                                                  + ", Sum(NetSale) Subtotal, Sum(Charge) Charge"
                                                  + ", Sum(Roundoff) Roundoff, Sum(NetPayable) NetSales"
                                                  + ", Sum(ExTaxAmt) ExTaxAmt"
                                + " FROM v_DSBillSummaryStatistics"
                                + " WHERE SessionId = "
                                                  + sessionId
                                                  + " GROUP BY SessionId, Source, SourceSubType";
            cmd = POSDB.GetSqlStringCommand(sqlQuery);
            cmd.CommandTimeout = reportTimeOut;
            POSDB.LoadDataSet(cmd, dsDrwSummary,
                new string[] { dsDrwSummary.dsBillTypeWiseSummaryStatistics.TableName });
            
            // Per-cashier totals. Rows with a null CashierId are left out, and the session header
            // columns are grouped too, so each cashier row carries its session's open and close
            // details.
            sqlQuery = "SELECT CashierId, CashierName , TerminalInitial, SessionId, SessionStatus, OpenOn,OpenBy,ClosedOn,ClosedBy, OpeningAmt, ClosingAmt"
                                                          + ", Sum(NoofBill) as NoofBill"
                                                          + ", Sum(NoOfItemSold) as NoOfItemSold"
                                                          + ", Sum(NoOfItemReturned) as NoOfItemReturned"
                                                          + ", Sum(BillWithoutItem) as BillWithoutItem"
                                                          + ", Sum(BillOnHold) as BillOnHold"
                                                          + ", Sum(void) as void"
                                                          + ", Sum(NoofReprints) as NoofReprints"
                                                          + ", Sum(NoofCreditNoteIssued) as NoofCreditNoteIssued"
                                                          + ", Sum(NoofCreditNoteReceived) as NoofCreditNoteReceived"
                                                          +
                                                          ", Sum(Tender) as Tender, Sum(Change) Change, Sum(Refund) Refund"
                                                          + ", Sum(PayIn) PayIn, Sum(PayOut) PayOut, Sum(PayDrop) PayDrop"
                                                          + ", Sum(ItemSales) ItemSales"
                                                          + ", Sum(ItemReturns) ItemReturns"
                                                          + ", Sum(Discount)Discount"
                                                          + ", Sum(NetSale) Subtotal"
                                                          + ", Sum(Charge) Charge"
                                                          + ", Sum(Roundoff) Roundoff"
                                                          + ", Sum(NetPayable) NetSales"
                                                          + ", Sum(ExTaxAmt) ExTaxAmt"
                                                          + ", Sum(Receipt) as Receipt "
                                                          + ", Sum(Payment) as Payment"
                            + " FROM v_DSBillSummaryStatistics"
                            + " WHERE SessionId = "
                                              + sessionId
                                              + " AND CashierId IS NOT NULL GROUP BY CashierId,CashierName,TerminalInitial,SessionId,SessionStatus,OpenOn,OpenBy,ClosedOn,ClosedBy,OpeningAmt,ClosingAmt";
            // Debug.Print is conditional on the DEBUG symbol, so these timing lines produce output
            // only in debug builds.
            System.Diagnostics.Debug.Print("Cashier Summary Start: " + System.DateTime.Now);
            cmd = POSDB.GetSqlStringCommand(sqlQuery);
            cmd.CommandTimeout = reportTimeOut;
            POSDB.LoadDataSet(cmd, dsDrwSummary,
                new string[] { dsDrwSummary.dsCashierWiseBillSummary.TableName });
            System.Diagnostics.Debug.Print("Cashier Summary End: " + System.DateTime.Now);
            #endregion

            #region Closing Cash Count Summary
            // This view and several below filter on POSSessionId and alias it to SessionId, so
            // every table shares that column name. Rows are not aggregated: one row per counted
            // denomination line from the view.
            sqlQuery = "SELECT POSSessionId as SessionId, PerUnitValue, NoOfUnit, CountAmount" +
                            " FROM v_DSClosingCashCount" +
                            " WHERE POSSessionId = " + sessionId;

            System.Diagnostics.Debug.Print("ClosingCashCount Summary Start: " + System.DateTime.Now);
            cmd = POSDB.GetSqlStringCommand(sqlQuery);
            cmd.CommandTimeout = reportTimeOut;
            POSDB.LoadDataSet(cmd, dsDrwSummary,
                new string[] { dsDrwSummary.dsClosingCashCountSummary.TableName });
            System.Diagnostics.Debug.Print("ClosingCashCount Summary Start: " + System.DateTime.Now);
            #endregion

            #region Bill Series Summary
            // One row per bill type and subtype with its FromNo to ToNo number range for the
            // session.
            sqlQuery = "SELECT POSSessionId as SessionId, BillType, SubType, BillDisplay, FromNo, ToNo" +
                            " FROM v_DSBillSeries" +
                            " WHERE POSSessionId = " + sessionId;

            System.Diagnostics.Debug.Print("Bill Series Summary Start: " + System.DateTime.Now);
            cmd = POSDB.GetSqlStringCommand(sqlQuery);
            cmd.CommandTimeout = reportTimeOut;
            POSDB.LoadDataSet(cmd, dsDrwSummary,
                new string[] { dsDrwSummary.dsBillSeriesSummary.TableName });
            System.Diagnostics.Debug.Print("Bill Series Summary Start: " + System.DateTime.Now);
            #endregion

            #region Discount Series Summary
            // Sums Value per FieldName, giving one labelled discount figure per field.
            sqlQuery = "SELECT SessionId, FieldName, Sum(Value) as Value" +
                        " FROM v_DSDiscountSummary" +
                        " WHERE SessionId = " + sessionId + " GROUP BY FieldName,SessionId";

            System.Diagnostics.Debug.Print("Discount Summary Start: " + System.DateTime.Now);
            cmd = POSDB.GetSqlStringCommand(sqlQuery);
            cmd.CommandTimeout = reportTimeOut;
            POSDB.LoadDataSet(cmd, dsDrwSummary,
                new string[] { dsDrwSummary.dsDiscountSummary.TableName });
            System.Diagnostics.Debug.Print("Discount Summary Start: " + System.DateTime.Now);
            #endregion

            #region MOP Summary

            // DisplayOrder is part of the GROUP BY so it can be selected and used for sorting.
            // Rows come back in ascending display order, one per payment mode name and
            // description.
            sqlQuery = "SELECT SessionId, MOPDesc, Sum(Amount) as Amount, Sum(MOPCount) as MOPCount, MOPName, DisplayOrder" +
                            " FROM v_DSMOPSummary" +
                            " WHERE SessionId = " + sessionId + " GROUP BY DisplayOrder,MOPName,MOPDesc,SessionId ORDER BY DisplayOrder ASC";

            System.Diagnostics.Debug.Print("Mop Summary Start: " + System.DateTime.Now);
            cmd = POSDB.GetSqlStringCommand(sqlQuery);
            cmd.CommandTimeout = reportTimeOut;
            POSDB.LoadDataSet(cmd, dsDrwSummary,
                new string[] { dsDrwSummary.dsMOPSummary.TableName });
            System.Diagnostics.Debug.Print("Mop Summary End: " + System.DateTime.Now);
            #endregion

            #region PayInOut Summary
            // Detail rows, not aggregated: one row per pay-in or pay-out document with its Type
            // and Value.
            sqlQuery = "SELECT POSSessionId as SessionId, DocNo, Type, Description, Value" +
                            " FROM v_DSPayInOutDetails" +
                            " WHERE POSSessionId = " + sessionId;

            System.Diagnostics.Debug.Print("PayInout Summary Start: " + System.DateTime.Now);
            cmd = POSDB.GetSqlStringCommand(sqlQuery);
            cmd.CommandTimeout = reportTimeOut;
            POSDB.LoadDataSet(cmd, dsDrwSummary,
                new string[] { dsDrwSummary.dsPayInOutSummary.TableName });
            System.Diagnostics.Debug.Print("PayInout Summary End: " + System.DateTime.Now);
            #endregion

            #region PayDrop Summary
            // Detail rows per pay-drop document for the session.
            sqlQuery = "SELECT POSSessionId as SessionId, DocNo, Description, Value" +
                            " FROM v_DSPayDropDetails" +
                            " WHERE POSSessionId = " + sessionId;

            System.Diagnostics.Debug.Print("PayDrop Summary Start: " + System.DateTime.Now);
            cmd = POSDB.GetSqlStringCommand(sqlQuery);
            cmd.CommandTimeout = reportTimeOut;
            POSDB.LoadDataSet(cmd, dsDrwSummary,
                new string[] { dsDrwSummary.dsPayDropSummary.TableName });
            System.Diagnostics.Debug.Print("PayDrop Summary End: " + System.DateTime.Now);
            #endregion

            #region Actualvs Closig Summary
            // Projected against actual amount for each payment mode name in the session.
            sqlQuery = "SELECT POSSessionId as SessionId, MOPName, ProjectedAmt, ActualAmt" +
                            " FROM v_DSActualvsClosing" +
                            " WHERE POSSessionId = " + sessionId;

            System.Diagnostics.Debug.Print("ActualvsClosing Summary Start: " + System.DateTime.Now);
            cmd = POSDB.GetSqlStringCommand(sqlQuery);
            cmd.CommandTimeout = reportTimeOut;
            POSDB.LoadDataSet(cmd, dsDrwSummary,
                new string[] { dsDrwSummary.dsDSActualvsClosing.TableName });
            System.Diagnostics.Debug.Print("ActualvsClosing Summary End: " + System.DateTime.Now);
            #endregion

            #region Tender Summary
            // Grouped by FieldName and Seq and ordered by Seq, so the tender lines keep their
            // sequence.
            sqlQuery = "SELECT SessionId,FieldName, Sum(Value) as Value,Seq" +
                                               " FROM v_DSTenderSummary" +
                                               " WHERE SessionId = " + sessionId + " GROUP BY FieldName,SessionId,Seq ORDER BY Seq";

            System.Diagnostics.Debug.Print("Tender Summary Start: " + System.DateTime.Now);
            cmd = POSDB.GetSqlStringCommand(sqlQuery);
            cmd.CommandTimeout = reportTimeOut;
            POSDB.LoadDataSet(cmd, dsDrwSummary,
                new string[] { dsDrwSummary.dsTenderSummary.TableName });
            System.Diagnostics.Debug.Print("Tender Summary End: " + System.DateTime.Now);
            #endregion

            #region Currency - AppSetting
            // Fills the Symbol column of dtAppSetting from the base currency. DateFormat, the
            // other column set here, has no database source and is written in code next.
            sqlQuery = "SELECT Symbol FROM v_Currency WHERE IsBase = 1";
            cmd = POSDB.GetSqlStringCommand(sqlQuery);
            cmd.CommandTimeout = reportTimeOut;
            POSDB.LoadDataSet(cmd, dsDrwSummary,
                new string[] { dsDrwSummary.dtAppSetting.TableName });

            // Row 0 must exist, so at least one currency must have IsBase = 1. If several do, only
            // the first row gets the date format.
            DrawerSummaryReportData.dtAppSettingRow dtAppSettingRow =
                        (DrawerSummaryReportData.dtAppSettingRow)dsDrwSummary.dtAppSetting.Rows[0];
            // The drawer report uses the short date-time format, while the invoice below uses the
            // short date-only format.
            dtAppSettingRow.DateFormat = VeldeBex.AppContext.ShortDateTimeFormat;
            // Marks the edited row as unchanged, so the returned dataset carries no pending
            // modifications.
            dsDrwSummary.dtAppSetting.AcceptChanges();
            #endregion

            return dsDrwSummary;
        }

        /// <summary>
        /// Loads the bill header first because the LPCard and customer steps read row 0 of
        /// v_POSBillPrint to decide whether to run, so invoiceId must match a bill. The other
        /// sections filter by the same id and load their own tables.
        /// </summary>
        public POSDefaultInvoiceData GetInvoiceReportData(int invoiceId)
        {
            var sqlQuery = "";
            var reportTimeOut = _commandTimeout;
            var cmd = default(DbCommand);

            var dsReceipt = new POSDefaultInvoiceData();

            #region POSBill
            sqlQuery = "SELECT * FROM v_POSBillPrint WHERE POSBillId = " + invoiceId;

            cmd = POSDB.GetSqlStringCommand(sqlQuery);
            cmd.CommandTimeout = reportTimeOut;
            POSDB.LoadDataSet(cmd, dsReceipt,
                new string[] { dsReceipt.v_POSBillPrint.TableName });

            // The LPCard lookup runs only when the header's LPCardNo is not DBNull.
            if (!dsReceipt.v_POSBillPrint.Rows[0].IsNull(dsReceipt.v_POSBillPrint.LPCardNoColumn))
            {
                sqlQuery = @"SELECT * FROM v_LPCard WHERE CardNo = @CardNo";

                cmd = POSDB.GetSqlStringCommand(sqlQuery);
                // The typed LPCardNo property is read only after the null check, because typed
                // dataset accessors throw on DBNull.
                POSDB.AddInParameter(cmd, "@CardNo", DbType.String, ((POSDefaultInvoiceData.v_POSBillPrintRow)dsReceipt.v_POSBillPrint.Rows[0]).LPCardNo);
                cmd.CommandTimeout = reportTimeOut;
                POSDB.LoadDataSet(cmd, dsReceipt,
                    new string[] { dsReceipt.v_LPCard.TableName });
            }
            #endregion

            #region POSBillMOP
            // Selects the tokens referenced by this bill's POSBillMOP rows through a subquery.
            // string.Format puts invoiceId in place of {0}.
            sqlQuery = @"select * from v_LPRedemptionToken where LPRedemptionTokenId in (select LPRedemptionTokenId from POSBillMOP where posbillid = {0})";
            sqlQuery = string.Format(sqlQuery, invoiceId);
            cmd = POSDB.GetSqlStringCommand(sqlQuery);
            cmd.CommandTimeout = reportTimeOut;
            POSDB.LoadDataSet(cmd, dsReceipt,
                 new string[] { dsReceipt.v_LPRedemptionToken.TableName });
            #endregion

            #region POSBillItem
            // Item lines of the bill, loaded in the view's own column layout.
            sqlQuery = "SELECT * FROM v_POSBillItemPrint WHERE POSBillId = " + invoiceId;

            cmd = POSDB.GetSqlStringCommand(sqlQuery);
            cmd.CommandTimeout = reportTimeOut;
            POSDB.LoadDataSet(cmd, dsReceipt,
                new string[] { dsReceipt.v_POSBillItemPrint.TableName });
            #endregion

            #region POSBillMOP
            // Payment-mode lines of the bill.
            sqlQuery = @"SELECT * FROM v_POSBillMOPPrint WHERE POSBillId = " + invoiceId;

            cmd = POSDB.GetSqlStringCommand(sqlQuery);
            cmd.CommandTimeout = reportTimeOut;
            POSDB.LoadDataSet(cmd, dsReceipt,
                new string[] { dsReceipt.v_POSBillMOPPrint.TableName });
            #endregion

            #region Customer
            // The customer lookup runs only when the header has a CustomerId. The id is converted
            // to a string and bound as a String parameter.
            if (!dsReceipt.v_POSBillPrint.Rows[0].IsNull(dsReceipt.v_POSBillPrint.CustomerIdColumn))
            {
                sqlQuery = @"SELECT * FROM v_Customer WHERE CustomerId = @CustomerId";

                cmd = POSDB.GetSqlStringCommand(sqlQuery);
                POSDB.AddInParameter(cmd, "@CustomerId", DbType.String, Convert.ToString(((POSDefaultInvoiceData.v_POSBillPrintRow)dsReceipt.v_POSBillPrint.Rows[0]).CustomerId));
                cmd.CommandTimeout = reportTimeOut;
                POSDB.LoadDataSet(cmd, dsReceipt,
                new string[] { dsReceipt.v_Customer.TableName });
            }
            #endregion

            #region Currency - AppSetting
            // Same currency load as the drawer report, but the invoice stores ShortDateFormat.
            sqlQuery = "SELECT Symbol FROM v_Currency WHERE IsBase = 1";
            cmd = POSDB.GetSqlStringCommand(sqlQuery);
            cmd.CommandTimeout = reportTimeOut;
            POSDB.LoadDataSet(cmd, dsReceipt,
                new string[] { dsReceipt.dtAppSetting.TableName });

            POSDefaultInvoiceData.dtAppSettingRow dtAppSettingRow =
                        (POSDefaultInvoiceData.dtAppSettingRow)dsReceipt.dtAppSetting.Rows[0];
            dtAppSettingRow.DateFormat = VeldeBex.AppContext.ShortDateFormat;
            dsReceipt.dtAppSetting.AcceptChanges();

            #endregion
            #region Bill Wise Tax

            // Tax summary rows for the bill. This view filters on BillId, not POSBillId.
            sqlQuery = @"SELECT * FROM v_BillWiseTaxSummary WHERE BillId = " + invoiceId;
            cmd = POSDB.GetSqlStringCommand(sqlQuery);
            cmd.CommandTimeout = reportTimeOut;
            POSDB.LoadDataSet(cmd, dsReceipt,
            new string[] { dsReceipt.v_BillWiseTaxSummary.TableName });

            #endregion
            return dsReceipt;
        }

        /// <summary>
        /// Sends the view name with the caller's column list, filter and sort to the base class's
        /// GetDataSet, which builds the query.
        /// </summary>
        public System.Data.DataSet GetSessionData(
            VeldeBex.Core.ColumnList columnList, VeldeBex.Core.FilterCriteria filterCriteria, VeldeBex.Core.SortOrder sortOrder)
        {
            return GetDataSet("v_POSSession", columnList, filterCriteria, sortOrder);
        }

        /// <summary>
        /// Same delegation as GetSessionData, for the v_POSStlm view.
        /// </summary>
        public System.Data.DataSet GetSettlementData(
            VeldeBex.Core.ColumnList columnList, VeldeBex.Core.FilterCriteria filterCriteria, VeldeBex.Core.SortOrder sortOrder)
        {
            return GetDataSet("v_POSStlm", columnList, filterCriteria, sortOrder);
        }

        /// <summary>
        /// Builds the settlement report for one date. It reads the day's cash-summary rows, works
        /// out the opening balance from earlier base-currency cash rows, and loads the day's
        /// v_POSStlm rows. It then merges in the cash book and the non-base-cash collection table.
        /// </summary>
        public SettlementSummaryReportData GetSettlementReportData(System.DateTime date)
        {
            var query = "";
            var cmd = default(DbCommand);
            var reportTimeOut = _commandTimeout;

            var dsStlmSummary = new SettlementSummaryReportData();

            //CashBook Table
            query = string.Format(@"SELECT * FROM v_StlmInfo WHERE Type = 'CashSummary' AND " + Utilities.CreateSQLDateFilter("BillDate", "=", date, false) + " order by DisplayOrder");
            // The single-string GetDataSet overload runs the query as written; table 0 of the
            // result feeds the cash book.
            var dsStlmInfo = GetDataSet(query);

            // Joins settlement info to payment modes and keeps cash ('CSH') rows in the base
            // currency dated strictly before the report date, so all earlier history counts.
            query = "select * from v_StlmInfo a, v_MOP b " +
                "where " + Utilities.CreateSQLDateFilter("a.BillDate", "<", date, false) +
                " and MOPType = 'CSH' and a.MOPId = b.MOPId and b.IsBaseCurrency = 1";
            var dtBasecurrencydetails = GetDataSet(query);

            var totalReceiptBalance = 0m;
            var totalpaymentBalance = 0m;

            // Compute returns DBNull when no row matches a side, and ToDecimal falls back to zero.
            // The row-count guard only skips the case where no earlier rows exist at all.
            if (dtBasecurrencydetails.Tables[0].Rows.Count > 0)
            {
                totalReceiptBalance = DBValueToCLRConverter.ToDecimal(dtBasecurrencydetails.Tables[0].Compute("Sum(Amount)", "ReceiptPayment = 'R'"), decimal.Zero);
                totalpaymentBalance = DBValueToCLRConverter.ToDecimal(dtBasecurrencydetails.Tables[0].Compute("Sum(Amount)", "ReceiptPayment = 'P'"), decimal.Zero);
            }

            // Earlier receipts of 5000 and payments of 3200 give an opening balance of 1800. The
            // balance is negative when earlier payments exceed receipts.
            decimal balancebd = totalReceiptBalance - totalpaymentBalance;

            // Settlements recorded for the report date.
            query = "SELECT * FROM v_POSStlm WHERE  " + Utilities.CreateSQLDateFilter("StlmFor", "=", date, false);
            var POSSettlementdetails = GetDataSet(query);

            // Include collection of settlement summary for printing
            cmd = POSDB.GetSqlStringCommand(query);
            cmd.CommandTimeout = reportTimeOut;
            // Loads the same query's rows into the dataset's v_POSStlm table for printing.
            POSDB.LoadDataSet(cmd, dsStlmSummary,
                new string[] { dsStlmSummary.v_POSStlm.TableName });


            #region Cash Book
            // Cash book from the day's cash-summary rows plus the opening balance.
            SettlementSummaryReportData.CashBookDataTable cashBookTable = LoadSettlementCashBookData(dsStlmInfo.Tables[0], balancebd);
            // Merge adds the standalone table's rows into the dataset's table with the same name.
            dsStlmSummary.Merge(cashBookTable);
            #endregion

            // All of the day's rows except the cash summary, used for the per-payment-mode table.
            query = string.Format(@"SELECT * FROM v_StlmInfo WHERE Type != 'CashSummary' AND " + Utilities.CreateSQLDateFilter("BillDate", "=", date, false) + " order by DisplayOrder");
            var dsOtherThanCashCollectionData = GetDataSet(query);

            SettlementSummaryReportData.OtherThanCashCollectionDataTable dt = LoadSettlementInapplicableMOPsCollection(
                                                                                                dsOtherThanCashCollectionData);
            dsStlmSummary.Merge(dt);

            return dsStlmSummary;
        }

        /// <summary>
        /// Lays out a two-sided ledger, receipts on one side and payments on the other, sharing
        /// rows. Row 0 holds the opening balance and rows 1 to rowcount hold entries. Row
        /// rowcount+1 holds the closing balance and row rowcount+3 the totals; rows rowcount+2 and
        /// rowcount+4 stay blank.
        /// </summary>
        private SettlementSummaryReportData.CashBookDataTable LoadSettlementCashBookData(System.Data.DataTable dtblSettlementCashBook, decimal balancebd)
        {
            var totalbalanceamount = (decimal)0;
            var cashBookTable = new SettlementSummaryReportData.CashBookDataTable();


            // Select returns the rows on each side in the table's order, which came from the
            // query's ORDER BY DisplayOrder.
            DataRow[] foundrowsPayment = dtblSettlementCashBook.Select("ReceiptPayment = 'P'");
            DataRow[] foundrowsReceipt = dtblSettlementCashBook.Select("ReceiptPayment = 'R'");

            // Day totals for each side, zero when a side has no rows.
            var totalPayment = DBValueToCLRConverter.ToDecimal(dtblSettlementCashBook.Compute("Sum(Amount)", "ReceiptPayment = 'P'"), decimal.Zero);
            var totalReceipt = DBValueToCLRConverter.ToDecimal(dtblSettlementCashBook.Compute("Sum(Amount)", "ReceiptPayment = 'R'"), decimal.Zero);

            // The opening balance joins the receipt side when zero or positive, otherwise the
            // payment side as an absolute value; an opening balance of -200 adds 200 to
            // totalPayment.
            if (balancebd >= decimal.Zero)
                totalReceipt += Math.Abs(balancebd);
            else
                totalPayment += Math.Abs(balancebd);

            // Closing balance including the opening figure; positive means receipts exceed
            // payments.
            totalbalanceamount = totalReceipt - totalPayment;

            // Sized to the longer side so both columns fit in shared rows; 3 receipts and 5
            // payments give rowcount 5.
            int rowcount = foundrowsPayment.Length > foundrowsReceipt.Length ? foundrowsPayment.Length : foundrowsReceipt.Length;

            // Creates rowcount+5 blank rows (indexes 0 through rowcount+4). With rowcount 5 that
            // is 10 rows: closing balance at row 6 and totals at row 8.
            for (int recordPtr = 0; recordPtr <= rowcount + 4; recordPtr++)
            {
                DataRow Row1 = cashBookTable.NewRow();
                // Text columns are set to null and amount columns to DBNull, so unfilled cells
                // stay empty.
                Row1["Payment"] = null;
                Row1["PaidAmount"] = DBNull.Value;
                Row1["Receipt"] = null;
                Row1["ReceivedAmount"] = DBNull.Value;

                cashBookTable.Rows.Add(Row1);
            }

            // A zero opening balance falls to the else branch and shows on the receipt side.
            var newRow = cashBookTable.Rows[0];
            if (balancebd < decimal.Zero)
            {
                newRow["Payment"] = "To Balance b/d";
                newRow["PaidAmount"] = Math.Abs(balancebd);
            }
            else
            {
                newRow["Receipt"] = "To Balance b/d";
                newRow["ReceivedAmount"] = Math.Abs(balancebd);
            }

            // Receipts fill rows from index 1, after the opening-balance row.
            for (int i = 0; i < foundrowsReceipt.Length; i++)
            {

                var newRow2 = cashBookTable.Rows[i + 1];
                newRow2["Receipt"] = foundrowsReceipt[i]["Particulars"];
                newRow2["ReceivedAmount"] = foundrowsReceipt[i]["Amount"];
            }

            // Payments fill the same rows from index 1, beside the receipts in the other columns.
            for (int i = 0; i < foundrowsPayment.Length; i++)
            {

                var newRow1 = cashBookTable.Rows[i + 1];
                newRow1["Payment"] = foundrowsPayment[i]["Particulars"];
                newRow1["PaidAmount"] = foundrowsPayment[i]["Amount"];
            }

            // The closing balance sits directly after the longer side's last entry.
            var newRow3 = cashBookTable.Rows[rowcount + 1];

            // A positive balance goes on the payment side so that both sides total the same;
            // receipts of 1000 and payments of 700 put 300 here. A zero or negative balance goes
            // on the receipt side.
            if (totalbalanceamount > decimal.Zero)
            {
                newRow3["Payment"] = "By Balance c/d";
                newRow3["PaidAmount"] = Math.Abs(totalbalanceamount);
            }
            else
            {
                newRow3["Receipt"] = "By Balance c/d";
                newRow3["ReceivedAmount"] = Math.Abs(totalbalanceamount);
            }


            // Each side's total includes its balancing figure, so both match. In the 1000/700
            // example, PaidAmount is 700 + 300 and ReceivedAmount is 1000.
            var newRow4 = cashBookTable.Rows[rowcount + 3];

            if (totalbalanceamount > decimal.Zero)
            {
                newRow4["Payment"] = "Total";
                newRow4["PaidAmount"] = totalPayment + Math.Abs(totalbalanceamount);
                newRow4["Receipt"] = "Total";
                newRow4["ReceivedAmount"] = totalReceipt;

            }
            else
            {
                newRow4["Payment"] = "Total";
                newRow4["PaidAmount"] = totalPayment;
                newRow4["Receipt"] = "Total";
                newRow4["ReceivedAmount"] = totalReceipt + Math.Abs(totalbalanceamount);
            }
            return cashBookTable;


        }

        /// <summary>
        /// Creates one row per payment mode that is not base-currency cash, then copies the day's
        /// settlement figures onto the row whose MOPId matches. Payment amounts are stored
        /// negative.
        /// </summary>
        private SettlementSummaryReportData.OtherThanCashCollectionDataTable LoadSettlementInapplicableMOPsCollection(System.Data.DataSet dstSettlement)
        {
            var query = "";

            var dtOtherThanCashCollection = new SettlementSummaryReportData.OtherThanCashCollectionDataTable();

            query = "SELECT * FROM v_MOP";
            var dsMOPData = GetDataSet(query);

            // Keeps foreign-currency cash modes and every non-cash mode, which leaves out only
            // base-currency cash.
            var rowsMOPs = dsMOPData.Tables[0].Select("(Type = 'CSH' and IsBaseCurrency = 0) or (Type <> 'CSH')");

            foreach (DataRow rowMop in rowsMOPs)
            {
                var dataRow = (SettlementSummaryReportData.OtherThanCashCollectionRow)dtOtherThanCashCollection.NewOtherThanCashCollectionRow();
                dataRow.MOPId = DBValueToCLRConverter.ToString(rowMop["MOPId"], "");
                dataRow.MOPType = DBValueToCLRConverter.ToString(rowMop["Type"], "");
                dataRow.MOPName = DBValueToCLRConverter.ToString(rowMop["MOPName"], "");
                dtOtherThanCashCollection.Rows.Add(dataRow);
            }

            // Passes over the settlement rows again, leaving out any cash-summary rows.
            var rowsStlm = dstSettlement.Tables[0].Select("Type <> 'CashSummary'");
            foreach (DataRow rowStlm in rowsStlm)
            {
                var MOPId = DBValueToCLRConverter.ToString(rowStlm["MOPId"], "");
                var receiptpayment = DBValueToCLRConverter.ToString(rowStlm["ReceiptPayment"], "");
                // Every settlement MOPId must match one of the mode rows created above, because
                // element 0 is used directly. When several settlement rows share a MOPId, the last
                // one processed sets the values.
                var foundRows = (SettlementSummaryReportData.OtherThanCashCollectionRow[])dtOtherThanCashCollection.Select("MOPId = '" + MOPId + "'");

                foundRows[0].Particulars = DBValueToCLRConverter.ToString(rowStlm["Particulars"], "");
                foundRows[0].ForExAmt = DBValueToCLRConverter.ToDecimal(rowStlm["ForExAmt"], decimal.Zero);
                foundRows[0].Particulars = DBValueToCLRConverter.ToString(rowStlm["Particulars"], "");


                // Payment rows are stored negated, so an Amount of 150 with ReceiptPayment "P"
                // becomes -150. All other rows keep their sign.
                if (receiptpayment == "P")
                    foundRows[0].Amount =
                        decimal.MinusOne * DBValueToCLRConverter.ToDecimal(rowStlm["Amount"], decimal.Zero);
                else
                    foundRows[0].Amount = DBValueToCLRConverter.ToDecimal(rowStlm["Amount"], decimal.Zero);
            }

            return dtOtherThanCashCollection;

        }

    }
}
