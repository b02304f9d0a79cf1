/*
 * Fills typed report datasets for back-office reports by running SQL text against the POS database
 * and loading each result into a named table of a fresh dataset. Each public method issues a fixed
 * sequence of SELECTs against views or table-valued functions, filtered by a date, a date range, a
 * session or a document id, and sets the shared timeout on each command it builds through POSDB.
 * Many methods end by loading the base-currency symbol into dtAppSetting and stamping a date
 * format on its first row. Settlement reports also derive an opening cash balance and pass rows to
 * private helpers that build a two-sided cash book and a per-MOP collection table, which are then
 * merged in.
 */
using System;
using System.Data;
using System.Linq;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security.Business;
using NPOS.Types.Report;
using NPOS.Types.Report.BackOffice;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Diagnostics;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.DataAccess.SQL
{
	/// <summary>
	/// Report loader built on DataAccessBaseSQL, whose POSDB database object and GetDataSet
	/// overloads do all the querying here; each public method returns a new typed dataset and keeps
	/// nothing between calls except the timeout.
	/// </summary>
	public class BackOfficeReportDataAccess : DataAccessBaseSQL, IBackOfficeReportDataAccess
	{
		#region private Fields
		/// <summary>
		/// Timeout in seconds for every DbCommand this class builds through POSDB; it is fixed in
		/// the constructor and copied into a local at the start of each report method.
		/// </summary>
		private int _commandTimeout;
		#endregion
		/// <summary>
		/// Reads the CommandTimeout application setting once per instance, so a changed setting
		/// only takes effect for instances created afterwards.
		/// </summary>
		public BackOfficeReportDataAccess()
		{
			string timeout = AppContext.AppSettings.Settings[AppContext.CustomConfigSettings.CommonSettings.CommandTimeout].Value;
			// A missing or empty setting yields 300 seconds directly; a non-empty value goes
			// through ToInt with 300 as its default, so a setting of "120" gives 120.
			if (!string.IsNullOrEmpty(timeout))
				this._commandTimeout = DBValueToCLRConverter.ToInt(timeout, 300);
			else
				this._commandTimeout = 300;
		}
		/// <summary>
		/// Each view* flag on reportParameter switches on one independent block, and each block
		/// fills its own tables for the single day given by date. Tables whose flag is off stay
		/// empty. Blocks run in source order, but none reads another's output, so they can be
		/// reordered. Only the base-currency step at the end runs unconditionally.
		/// </summary>
		public DailySummaryReportData GetDailySummaryReportData(DateTime date,DailySummaryReportParameter reportParameter)
		{
			string sql;

			// Copied once so every command in this method uses the same timeout value.
			int commandTimeout = this._commandTimeout;
			DbCommand dbCmd;

			DailySummaryReportData adsReportData = new DailySummaryReportData();

			// Day statistics fill eight day-level tables plus the full base-currency row in
			// v_Currency; most views are filtered by CreateSQLDateFilter on CalendarDate with an
			// equality test against date.
			if (reportParameter.viewDayStatistics == true)
			{
				#region Day Statistics
				//Bill statistics
				sql = "SELECT * FROM v_DayWiseBillStatistics WHERE" + Utilities.CreateSQLDateFilter("CalendarDate", "=", date);
				// GetSqlStringCommand wraps the text as a command and LoadDataSet fills only the
				// listed table of adsReportData; the same three-step pattern repeats for every
				// query below.
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseBillStatistics.TableName });

				//Day wise collection summary
				sql = "SELECT * FROM v_DayWiseCollectionSummary WHERE" + Utilities.CreateSQLDateFilter("CalendarDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseCollectionSummary.TableName });

				//Day wise OTH, PTC Bill summary
				sql = "SELECT * FROM sfGetDayWiseOTHStatistics (" + Utilities.CreateSQLDateString(date) + ")";
				// This source is a table-valued function, so the day is passed as an argument
				// built by CreateSQLDateString rather than as a WHERE filter.
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dtOtherBillStatistics.TableName });

				//Day wise Dep/Ref Bill Summary
				sql = "SELECT * FROM v_DayWiseDepRefBillSummary WHERE " + Utilities.CreateSQLDateFilter("CalendarDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseDepRefBillSummary.TableName});

				//Day wise PTC Bill summary
				sql = "SELECT * FROM v_DayWisePTCBillSummary WHERE " + Utilities.CreateSQLDateFilter("CalendarDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWisePTCBillSummary.TableName });

				//Day wise POS Order summary
				sql = "SELECT * FROM v_DayWisePOSOrderSummary WHERE " + Utilities.CreateSQLDateFilter("CalendarDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWisePOSOrderSummary.TableName });

				//Day wise Online Sale summary
				sql = "SELECT * FROM v_DayWiseOnlineSaleSummary WHERE " + Utilities.CreateSQLDateFilter("CalendarDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseOnlineSaleSummary.TableName });
				
				//Base Currency
				sql = "Select * From v_Currency Where IsBase = 1";
				// Loads the whole base-currency row into v_Currency; this is separate from the
				// Symbol-only load into dtAppSetting at the end of the method.
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_Currency.TableName });

				// Day wise GV Summary
				sql = "SELECT * FROM v_DayWiseGVBillSummary WHERE " + Utilities.CreateSQLDateFilter("CalendarDate", "=", date);
				// Fills v_DayWiseGVBillSummary, the same table the viewGVBillsummary block below
				// also loads when that flag is set.
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseGVBillSummary.TableName });
				#endregion
			}
			// Terminal summary loads per-session rows from two functions, both ordered by
			// TerminalName then POSSessionId so the report receives rows grouped by terminal and
			// session.
			if (reportParameter.viewTerminalsummary == true)
			{
				#region Terminal Summary

				//Day wise Session Statistics                
				sql = "SELECT * FROM sfGetDayWiseTerminalSession(" + Utilities.CreateSQLDateString(date) + ")Order by  TerminalName, POSSessionId  ";
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dtDayWiseTerminalSession.TableName });
				//Day wise Bill summary
				sql = "SELECT * FROM sfGetDayWiseTerminalBillSummary(" + Utilities.CreateSQLDateString(date) + ")Order by  TerminalName, POSSessionId  ";
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dtDayWiseBillSummary.TableName });

				#endregion
			}
			if (reportParameter.viewGVBillsummary == true)
			{

				// Day wise GV Summary
				sql = "SELECT * FROM v_DayWiseGVBillSummary WHERE " + Utilities.CreateSQLDateFilter("CalendarDate", "=", date);
				// Same query and target table as the GV summary inside the day statistics block;
				// either flag alone is enough to fill it.
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseGVBillSummary.TableName });
			}
			if (reportParameter.viewCashiersummary == true)
			{
				#region Cashier Summary
				//Day wise Cashier Bill summary
				sql = "SELECT * FROM v_DayWiseCashierBillSummary WHERE " + Utilities.CreateSQLDateFilter("CalendarDate", "=", date) + " Order by  CashierName, POSSessionId ";
				// Cashier rows are ordered by CashierName and POSSessionId; the MOP query below
				// orders by CashierName and SessionId so both tables line up per cashier.
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseCashierBillSummary.TableName });

				//Day wise Cashier Mode of Payment Summary                
				sql = "SELECT * FROM sfGetDayWiseCashierMOPSummary(" + Utilities.CreateSQLDateString(date) + ") Order by  CashierName, SessionId ";
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dtCashierWiseMopSummary.TableName });

				#endregion
			}
			if (reportParameter.viewUOMWiseSaleSummary == true)
			{
				// Aggregates to one row per UOM: for example two rows for the same UOM with
				// SaleQty 3 and 2 and ReturnQty 1 and 0 become one row with SaleQty 5 and
				// ReturnQty 1. The filter here uses BillDate, not CalendarDate.
				sql = "SELECT UOM, Sum(SaleQty) SaleQty, Sum(ReturnQty) ReturnQty, Sum(NetQty) NetQty FROM v_DayWiseUOMWiseDetail WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date) + "GROUP BY UOM";
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseUOMWiseDetail.TableName });
			}
			if (reportParameter.viewBillSummary == true)
			{
				// Raw bill rows for the day go into v_POSBill, one row per view row with no
				// aggregation in this code.
				sql = "SELECT * FROM v_POSBill WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_POSBill.TableName });
			}
			if (reportParameter.viewPOSOrderSummary == true)
			{
				sql = "SELECT * FROM v_DayWisePOSOrder WHERE " + Utilities.CreateSQLDateFilter("CalendarDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWisePOSOrder.TableName });
			}
			if (reportParameter.viewBillCollectionSummary == true)
			{
				// Rows are ordered by Particulars so the report receives collection lines in a
				// stable order.
				sql = "SELECT * FROM v_DayWiseBillCollection WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date) + "Order by Particulars";
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseBillCollection.TableName });
			}
			if (reportParameter.viewGVBill == true)
			{
				sql = "SELECT * FROM v_POSGVBill WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_POSGVBill.TableName });
			}
			if (reportParameter.viewGVBillCollections == true)
			{
				sql = "SELECT * FROM v_DayWiseGVBillCollection WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseGVBillCollection.TableName });
			}
			if (reportParameter.viewDepRefBill == true)
			{
				sql = "SELECT * FROM v_POSDepRefBill WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_POSDepRefBill.TableName });
			}
			if (reportParameter.viewDepRefBillCollection == true)
			{
				sql = "SELECT * FROM v_DayWiseDepRefBillCollection WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseDepRefBillCollection.TableName });
			}
			if (reportParameter.viewDeliverySlip == true)
			{
				// Delivery slips filter on SlipDate; the void variant below filters on
				// VoidSlipDate instead, so a slip voided on a later day appears in that later
				// day's void table.
				sql = "SELECT * FROM v_DaywiseDeliverySlipSummary WHERE " + Utilities.CreateSQLDateFilter("SlipDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DaywiseDeliverySlipSummary.TableName });
			}
			if (reportParameter.viewDeliverySlipVoid == true)
			{
				sql = "SELECT * FROM v_DaywiseDeliverySlipVoidSummary WHERE " + Utilities.CreateSQLDateFilter("VoidSlipDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DaywiseDeliverySlipVoidSummary.TableName });
			}
			if (reportParameter.viewPTCBill == true)
			{
				// viewPTCBill drives two queries: this one loads the raw bills, the next builds a
				// per-head total from the same view and day.
				sql = "SELECT * FROM v_PTCBill WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_PTCBill.TableName });
			}
			if (reportParameter.viewPTCBill == true)
			{
				// Groups by PTCHeadName, counting PTCBillId and splitting Amount by PTCHeadMode: a
				// head with an 'R' row of 100 and a 'P' row of 40 gives NoOfInvoices 2, Receipt
				// 100, Payment 40. Modes other than 'R' or 'P' add only to the count.
				sql = "SELECT PTCHeadName ,COUNT(PTCBillId) NoOfInvoices,"
					+ "SUM(CASE WHEN PTCHeadMode = 'R' THEN Amount ELSE 0 END) Receipt,"
					+ "SUM(CASE WHEN PTCHeadMode = 'P' THEN Amount ELSE 0 END) Payment "
					+ "FROM v_PTCBill WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date) + "GROUP BY PTCHeadName";
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dtPTCHeadwise.TableName });
			}
			if (reportParameter.viewCreditNoteSummary == true)
			{
				// Credit notes are split by CNType into two tables, each filtered on its own date
				// column, so a note received today but issued earlier lands only in
				// dtCreditNoteReceived.
				sql = "SELECT * FROM v_DayWiseCreditNoteSummary WHERE " + Utilities.CreateSQLDateFilter("ReceivedBillDate", "=", date) + " AND CNType = 'Received'";
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dtCreditNoteReceived.TableName });

				sql = "SELECT * FROM v_DayWiseCreditNoteSummary WHERE " + Utilities.CreateSQLDateFilter("IssueBillDate", "=", date) + " AND CNType = 'Issued'";
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dtCreditNoteIssued.TableName });
			}
			if (reportParameter.viewDebitNoteSummary == true)
			{
				// Debit notes of type 'Adjusted' are loaded into dtDebitNoteReceived, filtered on
				// AdjustedBillDate; issued ones follow, filtered on IssueBillDate.
				sql = "SELECT * FROM v_DayWiseDebitNoteSummary WHERE " + Utilities.CreateSQLDateFilter("AdjustedBillDate", "=", date) + " AND DNType = 'Adjusted'";
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dtDebitNoteReceived.TableName });

				sql = "SELECT * FROM v_DayWiseDebitNoteSummary WHERE " + Utilities.CreateSQLDateFilter("IssueBillDate", "=", date) + " AND DNType = 'Issued'";
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dtDebitNoteIssued.TableName });
			}
			if (reportParameter.viewVoidBillSummary == true)
			{
				// Void bills are matched on VoidBillDate, so a bill voided on a later day counts
				// toward that later day.
				sql = "SELECT * FROM v_POSBillVoid WHERE " + Utilities.CreateSQLDateFilter("VoidBillDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_POSBillVoid.TableName });
			}
			if (reportParameter.viewVoidBillCollectionSummary == true)
			{
				sql = "SELECT * FROM v_DayWiseVoidBillCollection WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseVoidBillCollection.TableName });
			}
			if (reportParameter.viewVoidDEPREFBillCollectionSummary == true)
			{
				sql = "SELECT * FROM v_DayWiseVoidDepRefBillCollection WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseVoidDepRefBillCollection.TableName });
			}
			if (reportParameter.viewHoldBillSummary == true)
			{
				// Held bills are selected by HeldBillDate rather than BillDate.
				sql = "SELECT * FROM v_POSBillHold WHERE " + Utilities.CreateSQLDateFilter("HeldBillDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_POSBillHold.TableName });
			}
			if (reportParameter.viewDiscountedBillSummary == true)
			{
				// viewDiscountedBillSummary drives this table and also the three discount-detail
				// loads further down.
				sql = "SELECT * FROM v_DayWiseDiscountedBills WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseDiscountedBills.TableName });
			}
			if (reportParameter.viewDuplicateBillSummary == true)
			{
				sql = "SELECT * FROM v_DayWiseDuplicateBills WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseDuplicateBills.TableName });
			}
			if (reportParameter.viewDuplicateDepRefBill == true)
			{
				sql = "SELECT * FROM v_DayWiseDuplicateDepRefBills WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseDuplicateDepRefBills.TableName });
			}
			if (reportParameter.viewDuplicatePTCBill == true)
			{
				sql = "SELECT * FROM v_DayWiseDuplicatePTCBills WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseDuplicatePTCBills.TableName });
			}
			if (reportParameter.viewDuplicateGVBills == true)
			{
				sql = "SELECT * FROM v_DayWiseDuplicateGVBills WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseDuplicateGVBills.TableName });
			}
			if (reportParameter.viewDiscountSummary == true)
			{
				sql = "SELECT * FROM v_DayWiseDiscountSummary WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseDiscountSummary.TableName });
			}
			if (reportParameter.viewDiscountedBillSummary == true)
			{
				// Discount details are split by the Type column into three tables: 'I' into
				// v_DayWiseDiscountDetail, 'M' into dsMType and 'L' into dsLType; rows of any
				// other Type are not loaded.
				sql = "SELECT * FROM v_DayWiseDiscountDetail WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date) + "and Type='I'";
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseDiscountDetail.TableName });

				sql = "SELECT * FROM v_DayWiseDiscountDetail WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date) + "and Type='M'";
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dsMType.TableName });

				sql = "SELECT * FROM v_DayWiseDiscountDetail WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date) + "and Type='L'";
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dsLType.TableName });
			}
			if (reportParameter.viewTaxSummary == true)
			{
				sql = "SELECT * FROM v_DayWiseTaxSummary WHERE " + Utilities.CreateSQLDateFilter("BillDate", "=", date);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseTaxSummary.TableName });
			}
			// Settlement builds the cash book for the day: it fetches the day's cash rows, derives
			// the opening balance from all base-currency cash rows before the day, loads the
			// settlement rows, then lays out the cash book and non-cash MOP table through helpers
			// and merges both into the result.
			if (reportParameter.viewSettlementSummary == true)
			{
				//Get Cash Book(Receipt and Payment) for a particular day
				sql = String.Format("SELECT * FROM v_StlmInfo WHERE Type = 'CashSummary' AND " + Utilities.CreateSQLDateFilter("BillDate", "=", date) + " order by DisplayOrder");
				// GetDataSet runs outside POSDB, so the shared command timeout is not applied to
				// these helper queries.
				DataSet dsCashCollection = GetDataSet(sql);

				//Get Balance b/d
				sql = "SELECT * FROM v_StlmInfo a, v_MOP b WHERE " + Utilities.CreateSQLDateFilter("a.BillDate", "<", date) + " and MOPType = 'CSH' and a.MOPId = b.MOPId and b.IsBaseCurrency = 1";
				// Joins settlement rows to MOPs to keep only cash in the base currency, for all
				// dates strictly before date, which is what makes the result an opening balance.
				DataSet dstSettlement = GetDataSet(sql);
				decimal balanceBD = 0, closingAmount = 0;
				// With no earlier rows both sums stay 0; when rows exist but none match a side,
				// Compute returns DBNull and ToDecimal falls back to 0.
				if (dstSettlement.Tables[0].Rows.Count > 0)
				{
					balanceBD = DBValueToCLRConverter.ToDecimal(dstSettlement.Tables[0].Compute("Sum(Amount)", "ReceiptPayment = 'R'"), 0);
					closingAmount = DBValueToCLRConverter.ToDecimal(dstSettlement.Tables[0].Compute("Sum(Amount)", "ReceiptPayment = 'P'"), 0);
				}
				// Opening balance is receipts minus payments before the day: earlier receipts of
				// 1000 and payments of 400 give 600, while receipts of 100 and payments of 250
				// give -150.
				balanceBD = balanceBD - closingAmount;

				//Get Settlement data for a particular day
				sql = "SELECT * FROM v_POSStlm WHERE  " + Utilities.CreateSQLDateFilter("StlmFor", "=", date);
				DataSet ds = GetDataSet(sql);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				// Settlement rows for the day are loaded into v_POSStlm through POSDB with the
				// shared timeout.
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_POSStlm.TableName });
				// The helper places the opening balance, the day's receipts and payments, the
				// closing balance and the totals into a fixed row layout.
				DailySummaryReportData.CashBookDataTable cashBook = LoadSettlementCashBookData(dsCashCollection.Tables[0], balanceBD);
				// Merge adds the standalone CashBook table's rows into the dataset's table of the
				// same name.
				adsReportData.Merge(cashBook);

				//Get Collection for MOPs other than cash
				sql = String.Format("SELECT * FROM v_StlmInfo WHERE Type != 'CashSummary' AND " + Utilities.CreateSQLDateFilter("BillDate", "=", date) + " order by DisplayOrder");
				DataSet dsExcludeCash = GetDataSet(sql);
				// Helper lists each MOP other than base-currency cash and fills its amount from
				// the day's non-cash rows.
				DailySummaryReportData.OtherThanCashCollectionDataTable mopCollections = LoadSettlementInapplicableMOPsCollection(dsExcludeCash);
				adsReportData.Merge(mopCollections);
			}
			if (reportParameter.viewSaleovertime == true)
			{
				//Day wise SaleOverTime
				sql = "SELECT * FROM v_DayWiseSaleOverTime WHERE  CONVERT(date, CalendarDate)='" + date.ToString("yyyyMMdd") + "'";
				// This query casts CalendarDate to a date and compares it with the date formatted
				// as eight digits, year then month then day, so any time of day on that date
				// matches.
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseSaleOverTime.TableName });
			}
			if (reportParameter.viewOnlineSale == true)
			{
				//Day wise Online Sale
				sql = "SELECT * FROM v_DayWiseOnlineSaleDetails WHERE  CONVERT(date, CalendarDate)='" + date.ToString("yyyyMMdd") + "'";
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_DayWiseOnlineSaleDetails.TableName });
			}
			// Runs for every report variant: loads the base-currency Symbol into dtAppSetting, and
			// the next line reads Rows[0], so at least one base currency row must exist or the
			// indexer throws.
			sql = "SELECT Symbol FROM v_Currency WHERE IsBase = 1";
			dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dtAppSetting.TableName });
			DailySummaryReportData.dtAppSettingRow appDate = (DailySummaryReportData.dtAppSettingRow)adsReportData.dtAppSetting.Rows[0];
			// Stamps the date-and-time format from AppContext onto the same row that holds the
			// currency symbol.
			appDate.DateFormat = AppContext.ShortDateTimeFormat;
			// AcceptChanges marks the edited row as unchanged, so the returned table carries no
			// pending modifications.
			adsReportData.dtAppSetting.AcceptChanges();
			return adsReportData;
		}

		/// <summary>
		/// Sale tree sums qty and NetSale per division, section and department across the date
		/// range; BETWEEN is inclusive on both ends. groupLevel is not used in the SQL and is only
		/// recorded in dtParams for the report.
		/// </summary>
		public SaleTreeReportData GetSaleTreeReportData(DateTime dateFrom, DateTime dateTo, String groupLevel)
		{
			string sql;
			int commandTimeout = this._commandTimeout;
			DbCommand dbCmd;

			SaleTreeReportData adsReportData = new SaleTreeReportData();
			// Grouping by both names and ids gives one row per distinct name-and-id combination,
			// so a department renamed within the range would appear as two rows.
			sql = "SELECT Division, Section, Department, DivisionId, SectionId, DepartmentId, Sum(qty)qty,Sum(NetSale)NetSale FROM v_SaleTree where SaleDate between " + Utilities.CreateSQLDateString(dateFrom) + " AND " + Utilities.CreateSQLDateString(dateTo) + " GROUP BY Division,Section,Department,DivisionId, SectionId, DepartmentId ";
			dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_SaleTree.TableName });

			// Set Parameters values.
			SaleTreeReportData.dtParamsRow reportParms = (SaleTreeReportData.dtParamsRow)adsReportData.dtParams.Rows.Add();
			// Rows.Add() with no values creates, appends and returns a new row with column
			// defaults, which is then cast to the typed row and filled.
			reportParms.DateFrom = dateFrom;
			reportParms.DateTo = dateTo;
			reportParms.GroupLevel = groupLevel;
			adsReportData.dtParams.AcceptChanges();
			//base currency
			sql = "SELECT Symbol FROM v_Currency WHERE IsBase = 1";
			dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dtAppSetting.TableName });

			SaleTreeReportData.dtAppSettingRow appDate = (SaleTreeReportData.dtAppSettingRow)adsReportData.dtAppSetting.Rows[0];
			// Uses the short date format, unlike the daily summary, which uses the date-and-time
			// format.
			appDate.DateFormat = AppContext.ShortDateFormat;
			adsReportData.dtAppSetting.AcceptChanges();
			return adsReportData;
		}

		/// <summary>
		/// Sale-stock analysis comes from a function taking the sale range, the stock-as-on date
		/// and the stock point id, concatenated into the call text in that order.
		/// </summary>
		public SaleStockReportData GetSaleStockReportData(DateTime dateFrom, DateTime dateTo, DateTime dateStockAsOn, int stockPoint, bool viewItemDetails)
		{
			string sql;
			int commandTimeout = this._commandTimeout;
			DbCommand dbCmd;

			SaleStockReportData adsReportData = new SaleStockReportData();
			sql = "SELECT * FROM sfSaleStockAnalysis ("
				+ Utilities.CreateSQLDateString(dateFrom) + ", "
				+ Utilities.CreateSQLDateString(dateTo) + ","
				+ Utilities.CreateSQLDateString(dateStockAsOn) + ","
				+ stockPoint + ")";
			dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dtSaleStock.TableName });

			// Set Params
			SaleStockReportData.dtSaleStockDateRangeRow reportParms = (SaleStockReportData.dtSaleStockDateRangeRow)adsReportData.dtSaleStockDateRange.Rows.Add();
			reportParms.DateFrom = dateFrom;
			reportParms.DateTo = dateTo;
			reportParms.DateStockOn = dateStockAsOn;
			// viewItemDetails true is stored as 'N' and false as 'Y'; the same inverted mapping is
			// used in the goods-receive and bill register parameters.
			reportParms.ViewItem = (viewItemDetails == true) ? 'N' : 'Y';
			adsReportData.dtSaleStockDateRange.AcceptChanges();

			//base currency
			sql = "SELECT Symbol FROM v_Currency WHERE IsBase = 1";
			dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dtAppSetting.TableName });

			SaleStockReportData.dtAppSettingRow appDate = (SaleStockReportData.dtAppSettingRow)adsReportData.dtAppSetting.Rows[0];
			appDate.DateFormat = AppContext.ShortDateFormat;
			adsReportData.dtAppSetting.AcceptChanges();
			return adsReportData;
		}
		/// <summary>
		/// Goods receive advices are filtered by date range, document status and replenishment
		/// source.
		/// </summary>
		public GoodReceiveAdviceReportData GetGoodReceiveAdviceReportData(DateTime dateFrom, DateTime dateTo, string Status, int ReplenishmentId, bool ViewItemDetails)
		{
			string sql;
			int commandTimeout = this._commandTimeout;
			DbCommand dbCmd;

			GoodReceiveAdviceReportData adsReportData = new GoodReceiveAdviceReportData();
			// Status is bound through the @Status parameter, while ReplenishmentId and the dates
			// are written into the SQL text.
			sql = "SELECT * FROM v_GoodsReceiveAdviceRegister WHERE GRCAdviceDate between " + Utilities.CreateSQLDateString(dateFrom) + " AND " + Utilities.CreateSQLDateString(dateTo) + " AND DocStatus =@Status AND StoreReplnSourceId =" + ReplenishmentId;
			dbCmd = this.POSDB.GetSqlStringCommand(sql);
			// A null Status is sent as an empty string, so it matches only rows whose DocStatus is
			// empty.
			this.POSDB.AddInParameter(dbCmd, "@Status", DbType.String, Status ?? string.Empty);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dtGoodsReceiveAdviceRegister.TableName });

			// Set Parameters values.
			GoodReceiveAdviceReportData.dtGoodReceiveDateRangeRow reportParms = (GoodReceiveAdviceReportData.dtGoodReceiveDateRangeRow)adsReportData.dtGoodReceiveDateRange.Rows.Add();
			reportParms.DateFrom = dateFrom;
			reportParms.DateTo = dateTo;
			// Same inverted flag as the sale-stock report: true becomes 'N'.
			reportParms.ViewItem = (ViewItemDetails == true) ? 'N' : 'Y';
			adsReportData.dtGoodReceiveDateRange.AcceptChanges();

			//base currency
			sql = "SELECT Symbol FROM v_Currency WHERE IsBase = 1";
			dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dtAppSetting.TableName });

			GoodReceiveAdviceReportData.dtAppSettingRow appDate = (GoodReceiveAdviceReportData.dtAppSettingRow)adsReportData.dtAppSetting.Rows[0];
			appDate.DateFormat = AppContext.ShortDateFormat;
			adsReportData.dtAppSetting.AcceptChanges();
			return adsReportData;
		}

		/// <summary>
		/// Store performance is returned per day or grouped by period. basedOn "D" returns raw
		/// daily rows, "W" groups by week, "M" by month, and any other value, including null,
		/// groups by Quater. This method adds no currency symbol to dtAppSetting.
		/// </summary>
		public StorePerformanceReportData GetStorePerformanceReportData(DateTime dateFrom, DateTime dateTo, string basedOn)
		{
			string sql= "";
			int commandTimeout = this._commandTimeout;
			DbCommand dbCmd;

			StorePerformanceReportData adsReportData = new StorePerformanceReportData();
			// Grouped queries recompute ratios from summed columns: Conversionperc is NoOfMemo
			// over FootFall rounded to two places, so 45 memos on a footfall of 150 give 0.30, and
			// zero footfall gives 0. BasketSize and UnitPerMemo divide by NoOfMemo, TicketSize by
			// FootFall and SalePerSqFt by SQFTSize, each yielding 0 when the divisor is 0.
			// SQFTSize is a grouping column, so a period whose size changes yields one row per
			// size.
			if (basedOn == "D")
				sql = "SELECT BillDate,NetAmt,NoOfMemo,FootFall,Conversionperc,BasketSize,TicketSize,SalePerSqFt,UnitPerMemo,SQFTSize,NoOfItem FROM v_StorePerformance"
					+ " WHERE BillDate between " + Utilities.CreateSQLDateString(dateFrom) + " AND " + Utilities.CreateSQLDateString(dateTo);
			else if (basedOn == "W")
				sql = "SELECT week, Sum(NetAmt) NetAmt,Sum(NoOfMemo) NoOfMemo, Sum(FootFall) FootFall,"
					+ "convert(numeric(20,2),round(isnull(convert(numeric(20,2),Sum(NoOfMemo))/case when Sum(FootFall) = 0 then null else Sum(FootFall) end,0),2)) " 
					+ " Conversionperc,(case when Sum(NoOfMemo)= 0 then 0 else (Sum(NetAmt)/Sum(NoOfMemo)) end) BasketSize ,"
					+ "(case when Sum(FootFall)= 0 then 0 else (Sum(NetAmt)/Sum(FootFall)) end) TicketSize,(case when SQFTSize = 0 then 0 else ((Sum(NetAmt))/SQFTSize)"
					+ " end) SalePerSqFt, (case when Sum(NoOfMemo)= 0 then 0 else (Sum(NoOfItem)/Sum(NoOfMemo)) end) UnitPerMemo, SQFTSize ,sum(NoOfItem) NoOfItem"
					+ " FROM v_StorePerformance "					
					+ " WHERE BillDate between " + Utilities.CreateSQLDateString(dateFrom) + " AND " + Utilities.CreateSQLDateString(dateTo) +"GROUP BY week, SQFTSize ";
			else if (basedOn == "M")
				sql = "SELECT Month, Sum(NetAmt) NetAmt,Sum(NoOfMemo) NoOfMemo, Sum(FootFall) FootFall,"
					+ "convert(numeric(20,2),round(isnull(convert(numeric(20,2),Sum(NoOfMemo))/case when Sum(FootFall) = 0 then null else Sum(FootFall) end,0),2)) " 
					+ " Conversionperc,(case when Sum(NoOfMemo)= 0 then 0 else (Sum(NetAmt)/Sum(NoOfMemo)) end) BasketSize ,"
					+ "(case when Sum(FootFall)= 0 then 0 else (Sum(NetAmt)/Sum(FootFall)) end) TicketSize,(case when SQFTSize = 0 then 0 else ((Sum(NetAmt))/SQFTSize)"
					+ " end) SalePerSqFt, (case when Sum(NoOfMemo)= 0 then 0 else (Sum(NoOfItem)/Sum(NoOfMemo)) end) UnitPerMemo, SQFTSize ,sum(NoOfItem) NoOfItem"
					+ " FROM v_StorePerformance "					
					+ " WHERE BillDate between " + Utilities.CreateSQLDateString(dateFrom) + " AND " + Utilities.CreateSQLDateString(dateTo) +"GROUP BY Month, SQFTSize ";
			else
				sql = "SELECT Quater, Sum(NetAmt) NetAmt,Sum(NoOfMemo) NoOfMemo, Sum(FootFall) FootFall,"
					+ "convert(numeric(20,2),round(isnull(convert(numeric(20,2),Sum(NoOfMemo))/case when Sum(FootFall) = 0 then null else Sum(FootFall) end,0),2)) " 
					+ " Conversionperc,(case when Sum(NoOfMemo)= 0 then 0 else (Sum(NetAmt)/Sum(NoOfMemo)) end) BasketSize ,"
					+ "(case when Sum(FootFall)= 0 then 0 else (Sum(NetAmt)/Sum(FootFall)) end) TicketSize,(case when SQFTSize = 0 then 0 else ((Sum(NetAmt))/SQFTSize)"
					+ " end) SalePerSqFt, (case when Sum(NoOfMemo)= 0 then 0 else (Sum(NoOfItem)/Sum(NoOfMemo)) end) UnitPerMemo, SQFTSize ,sum(NoOfItem) NoOfItem"
					+ " FROM v_StorePerformance "					
					+ " WHERE BillDate between " + Utilities.CreateSQLDateString(dateFrom) + " AND " + Utilities.CreateSQLDateString(dateTo) +"GROUP BY Quater, SQFTSize ";
			dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_StorePerformance.TableName });

			// Set Parameters values.
			StorePerformanceReportData.dtAppSettingRow reportParms = (StorePerformanceReportData.dtAppSettingRow)adsReportData.dtAppSetting.Rows.Add();
			reportParms.DateFrom = dateFrom;
			reportParms.DateTo = dateTo;
			reportParms.BasedOn = basedOn;
			adsReportData.dtAppSetting.AcceptChanges();
			return adsReportData;
		}

		/// <summary>
		/// Drawer summary loads about a dozen tables for one POS session; each query filters on the
		/// same sessionId, and views keyed by POSSessionId alias it to SessionId so every table
		/// shares that column name. The Debug.Print timing lines only produce output in builds
		/// where DEBUG is defined.
		/// </summary>
		public DrawerSummaryReportData GetDrawerSummaryReportData(int sessionId)
		{
			string sql;
			int commandTimeout = this._commandTimeout;
			DbCommand dbCmd;

			DrawerSummaryReportData adsReportData = new DrawerSummaryReportData();
			// Session header with summed tender, change, refund, pay-in, pay-out, pay-drop,
			// receipt and payment. Grouping by the session's open and close attributes gives one
			// row per distinct set of those values.
			sql = "SELECT TerminalInitial, SessionId, SessionStatus, OpenOn, OpenBy, ClosedOn, ClosedBy,"
				+ "OpeningAmt, ClosingAmt , Sum(Tender) as Tender, Sum(Change) Change, Sum(Refund) Refund,"
				+ "Sum(PayIn) PayIn, Sum(PayOut) PayOut, Sum(PayDrop) PayDrop, Sum(Receipt) as Receipt , "
				+ "Sum(Payment) as Payment FROM v_DSBillSummaryStatistics WHERE SessionId = " + sessionId + " GROUP BY TerminalInitial,SessionId,SessionStatus,OpenOn,OpenBy,ClosedOn,ClosedBy,OpeningAmt,ClosingAmt";
			dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dsBillSummaryStatistics.TableName });

			// Per Source and SourceSubType totals; NetSale is exposed as Subtotal and NetPayable
			// as NetSales, so these aliases must match the typed table's column names.
			sql = "SELECT SessionId, Source, SourceSubType, Sum(NoofBill) as NoOfBill, Sum(NoOfItemSold) as NoofItemSold, Sum(NoOfItemReturned) as NoofItemReturned, "
				+ "Sum(BillWithoutItem) as BillWithoutItem, Sum(BillOnHold) as BillOnHold, Sum(void) as void, Sum(NoofReprints) as NoofReprints, "
				+ "Sum(NoofCreditNoteIssued) as NoofCreditNoteIssued, Sum(NoofCreditNoteReceived) as NoofCreditNoteReceived, "
				+ "sum(BasicAmt) BasicAmt, Sum(ItemSales) ItemSales, Sum(ItemReturns) ItemReturns, Sum(Discount)Discount, Sum(NetSale) Subtotal, Sum(Charge) Charge, "
				+ "Sum(Roundoff) Roundoff, Sum(NetPayable) NetSales, Sum(ExTaxAmt) ExTaxAmt FROM v_DSBillSummaryStatistics WHERE SessionId = " 
				+ sessionId + " GROUP BY SessionId, Source, SourceSubType";
			dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dsBillTypeWiseSummaryStatistics.TableName });


			// Per-cashier breakdown of the same statistics; rows with a null CashierId are
			// excluded here, so they count only in the session-level tables.
			sql = "SELECT CashierId, CashierName , TerminalInitial, SessionId, SessionStatus, OpenOn,OpenBy,ClosedOn,ClosedBy, OpeningAmt, ClosingAmt, "
				+ "Sum(NoofBill) as NoofBill, Sum(NoOfItemSold) as NoOfItemSold, Sum(NoOfItemReturned) as NoOfItemReturned, Sum(BillWithoutItem) as BillWithoutItem, "
				+ "Sum(BillOnHold) as BillOnHold, Sum(void) as void, Sum(NoofReprints) as NoofReprints, Sum(NoofCreditNoteIssued) as NoofCreditNoteIssued, "
				+ "Sum(NoofCreditNoteReceived) as NoofCreditNoteReceived, Sum(Tender) as Tender, Sum(Change) Change, Sum(Refund) Refund, Sum(PayIn) PayIn, "
				+ "Sum(PayOut) PayOut, Sum(PayDrop) PayDrop, Sum(ItemSales) ItemSales, Sum(ItemReturns) ItemReturns, Sum(Discount)Discount, Sum(NetSale) Subtotal, "
				+ "Sum(Charge) Charge, Sum(Roundoff) Roundoff, Sum(NetPayable) NetSales, Sum(ExTaxAmt) ExTaxAmt, Sum(Receipt) as Receipt , Sum(Payment) as Payment FROM v_DSBillSummaryStatistics WHERE SessionId = "
				+ sessionId + " AND CashierId IS NOT NULL GROUP BY CashierId,CashierName,TerminalInitial,SessionId,SessionStatus,OpenOn,OpenBy,ClosedOn,ClosedBy,OpeningAmt,ClosingAmt";
			Debug.Print("Cashier Summary Start: " + DateTime.Now);
			dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dsCashierWiseBillSummary.TableName });
			Debug.Print("Cashier Summary End: " + DateTime.Now);

			// Closing cash count lines, one row per denomination line as stored, with no
			// aggregation.
			sql = "SELECT POSSessionId as SessionId, PerUnitValue, NoOfUnit, CountAmount FROM v_DSClosingCashCount WHERE POSSessionId = " + sessionId;
			Debug.Print("ClosingCashCount Summary Start: " + DateTime.Now);
			dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dsClosingCashCountSummary.TableName });
			Debug.Print("ClosingCashCount Summary Start: " + DateTime.Now);

			// Bill number series used in the session, keyed by bill type and subtype with the
			// first and last numbers.
			sql = "SELECT POSSessionId as SessionId, BillType, SubType, BillDisplay, FromNo, ToNo FROM v_DSBillSeries WHERE POSSessionId = " + sessionId;
			Debug.Print("Bill Series Summary Start: " + DateTime.Now);
			dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dsBillSeriesSummary.TableName });
			Debug.Print("Bill Series Summary Start: " + DateTime.Now);

			// Discount totals per FieldName for the session, summed across all matching rows.
			sql = "SELECT SessionId, FieldName, Sum(Value) as Value FROM v_DSDiscountSummary WHERE SessionId = " + sessionId + " GROUP BY FieldName,SessionId";
            Debug.Print("Discount Summary Start: " + DateTime.Now);
            dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dsDisCountSummary.TableName });
			Debug.Print("Discount Summary Start: " + DateTime.Now);

			// MOP totals are summed per MOP and ordered by DisplayOrder so the report lists
			// tenders in the configured order.
			sql = "SELECT SessionId, MOPDesc, Sum(Amount) as Amount, Sum(MOPCount) as MOPCount, MOPName, DisplayOrder FROM v_DSMOPSummary WHERE SessionId = " + sessionId + " GROUP BY DisplayOrder,MOPName,MOPDesc,SessionId ORDER BY DisplayOrder ASC";
            Debug.Print("Mop Summary Start: " + DateTime.Now);
            dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dsMOPSummary.TableName });
			Debug.Print("Mop Summary End: " + DateTime.Now);

			// Pay-in and pay-out document lines for the session, loaded as stored.
			sql = "SELECT POSSessionId as SessionId, DocNo, Type, Description, Value FROM v_DSPayInOutDetails WHERE POSSessionId = " + sessionId;
            Debug.Print("PayInout Summary Start: " + DateTime.Now);
            dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dsPayInOutSummary.TableName });
			Debug.Print("PayInout Summary End: " + DateTime.Now);

			sql = "SELECT POSSessionId as SessionId, DocNo, Description, Value FROM v_DSPayDropDetails WHERE POSSessionId = " + sessionId;
            Debug.Print("PayDrop Summary Start: " + DateTime.Now);
            dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dsPayDropSummary.TableName });
			Debug.Print("PayDrop Summary End: " + DateTime.Now);

			// Projected against actual amount per MOP for the session's closing, loaded without
			// aggregation.
			sql = "SELECT POSSessionId as SessionId, ProjectedAmt, ActualAmt, MOPName FROM v_DSActualvsClosing WHERE POSSessionId = " + sessionId;
            Debug.Print("ActualvsClosing Summary Start: " + DateTime.Now);
            dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dsDSActualvsClosing.TableName });
			Debug.Print("ActualvsClosing Summary End: " + DateTime.Now);

			// Tender fields are summed per FieldName and Seq and ordered by Seq, so Seq controls
			// the display order.
			sql = "SELECT SessionId,FieldName, Sum(Value) as Value,Seq FROM v_DSTenderSummary WHERE SessionId = " + sessionId + " GROUP BY FieldName,SessionId,Seq ORDER BY Seq";
            Debug.Print("Tender Summary Start: " + DateTime.Now);
            dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dsTenderSummary.TableName });
			Debug.Print("Tender Summary End: " + DateTime.Now);

			//base currency
			sql = "SELECT Symbol FROM v_Currency WHERE IsBase = 1";
			// Base-currency symbol goes into dtAppSetting, and Rows[0] below requires at least one
			// base currency row.
			dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dtAppSetting.TableName });

			DrawerSummaryReportData.dtAppSettingRow appDate = (DrawerSummaryReportData.dtAppSettingRow)adsReportData.dtAppSetting.Rows[0];
			appDate.DateFormat = AppContext.ShortDateTimeFormat;
			adsReportData.dtAppSetting.AcceptChanges();
			return adsReportData;
		}

		/// <summary>
		/// Range version of the settlement report: cash rows come from the inclusive range dateFrom
		/// to dateTo, and the opening balance covers everything before dateFrom. It uses the
		/// Register helpers, which net receipts against payments per MOP, and stores the range in
		/// dtAppSetting.
		/// </summary>
		public SettlementSummaryReportData GetSettlementReportData(DateTime dateFrom, DateTime dateTo)
		{
			string sql = "";
			int commandTimeout = this._commandTimeout;
			DbCommand dbCmd;

			SettlementSummaryReportData adsReportData = new SettlementSummaryReportData();
			//Get Cash Book(Receipt and Payment) for the selected period
			sql = String.Format("SELECT * FROM v_StlmInfo WHERE Type = 'CashSummary' AND " + Utilities.CreateSQLDateFilter("BillDate", ">=", dateFrom) + " AND " + Utilities.CreateSQLDateFilter("BillDate", "<=", dateTo) + " order by DisplayOrder");			
			DataSet dsCashCollection = GetDataSet(sql);

			//Get Balance b/d
			sql = "SELECT * FROM v_StlmInfo a, v_MOP b WHERE " + Utilities.CreateSQLDateFilter("a.BillDate", "<", dateFrom) + " and MOPType = 'CSH' and a.MOPId = b.MOPId and b.IsBaseCurrency = 1";
			// Only base-currency cash rows dated strictly before dateFrom contribute to the
			// opening balance.
			DataSet dstSettlement = GetDataSet(sql);
			decimal balanceBD = 0, closingAmount = 0;
			if (dstSettlement.Tables[0].Rows.Count > 0)
			{
				balanceBD = DBValueToCLRConverter.ToDecimal(dstSettlement.Tables[0].Compute("Sum(Amount)", "ReceiptPayment = 'R'"), 0);
				closingAmount = DBValueToCLRConverter.ToDecimal(dstSettlement.Tables[0].Compute("Sum(Amount)", "ReceiptPayment = 'P'"), 0);
			}
			// Opening balance is receipts minus payments; with no earlier rows it is 0.
			balanceBD = balanceBD - closingAmount;

			//Get Settlement data for the selected period
			sql = "SELECT * FROM v_POSStlm WHERE  " + Utilities.CreateSQLDateFilter("StlmFor", ">=", dateFrom) + " AND " + Utilities.CreateSQLDateFilter("StlmFor", "<=", dateTo);
			DataSet ds = GetDataSet(sql);
			dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			// Settlement rows for the whole range are loaded into v_POSStlm with the shared
			// timeout.
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_POSStlm.TableName });

			// The cash book for a range uses the same row layout as the single-day one, with the
			// range's receipts and payments.
			SettlementSummaryReportData.CashBookDataTable cashBook = LoadSettlementCashBookRegister(dsCashCollection.Tables[0], balanceBD);
			adsReportData.Merge(cashBook);

			//Get Collection for MOPs other than cash
			sql = String.Format("SELECT * FROM v_StlmInfo WHERE Type != 'CashSummary' AND "+ Utilities.CreateSQLDateFilter("BillDate", ">=", dateFrom) + " AND " + Utilities.CreateSQLDateFilter("BillDate", "<=", dateTo) + " order by DisplayOrder");
			DataSet dsExcludeCash = GetDataSet(sql);
			// Register variant nets receipts against payments per MOP instead of keeping the last
			// row's amount.
			SettlementSummaryReportData.OtherThanCashCollectionDataTable mopCollections = LoadSettlementInapplicableMOPsCollectionRegister(dsExcludeCash);
			adsReportData.Merge(mopCollections);

			// Set Params
			SettlementSummaryReportData.dtAppSettingRow appDate = (SettlementSummaryReportData.dtAppSettingRow)adsReportData.dtAppSetting.Rows.Add(); ;
			// The parameter row records the range; this method loads no currency symbol and sets
			// no date format.
			appDate.DateFrom = dateFrom;
			appDate.DateTo = dateTo;
			adsReportData.dtAppSetting.AcceptChanges();
			return adsReportData;
		}

		/// <summary>
		/// Single-day settlement report: same steps as the range overload, but it uses
		/// LoadCashBookData and LoadInapplicableMOPsCollection and adds no parameter row to
		/// dtAppSetting.
		/// </summary>
		public SettlementSummaryReportData GetSettlementReportData(DateTime date)
		{
			string sql = "";
			DbCommand dbCmd;
			int commandTimeout = this._commandTimeout;

			SettlementSummaryReportData adsReportData = new SettlementSummaryReportData();

			//Get Cash Book(Receipt and Payment) for a particular day
			sql = String.Format("SELECT * FROM v_StlmInfo WHERE Type = 'CashSummary' AND " + Utilities.CreateSQLDateFilter("BillDate", "=", date) + " order by DisplayOrder");
			DataSet dsCashCollection = GetDataSet(sql);

			//Get Balance b/d
			sql = "select * from v_StlmInfo a, v_MOP b where " + Utilities.CreateSQLDateFilter("a.BillDate", "<", date) + " and MOPType = 'CSH' and a.MOPId = b.MOPId and b.IsBaseCurrency = 1";
			// Opening balance comes from base-currency cash rows dated before date, receipts minus
			// payments.
			DataSet dstSettlement = GetDataSet(sql);
			decimal balanceBD = 0, closingAmount = 0;
			if (dstSettlement.Tables[0].Rows.Count > 0)
			{
				balanceBD = DBValueToCLRConverter.ToDecimal(dstSettlement.Tables[0].Compute("Sum(Amount)", "ReceiptPayment = 'R'"), 0);
				closingAmount = DBValueToCLRConverter.ToDecimal(dstSettlement.Tables[0].Compute("Sum(Amount)", "ReceiptPayment = 'P'"), 0);
			}
			balanceBD = balanceBD - closingAmount;

			//Get Settlement data for a particular day
			sql = "SELECT * FROM v_POSStlm WHERE  " + Utilities.CreateSQLDateFilter("StlmFor", "=", date);
			DataSet ds = GetDataSet(sql);
			dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_POSStlm.TableName });
			// Builds the cash book from the day's cash rows and the opening balance computed
			// above.
			SettlementSummaryReportData.CashBookDataTable cashBook = LoadCashBookData(dsCashCollection.Tables[0], balanceBD);
			adsReportData.Merge(cashBook);

			//Get Collection for MOPs other than cash
			sql = String.Format("SELECT * FROM v_StlmInfo WHERE Type != 'CashSummary' AND " + Utilities.CreateSQLDateFilter("BillDate", "=", date) + " order by DisplayOrder");
			DataSet dsExcludeCash = GetDataSet(sql);
			// Non-cash MOP amounts use the last settlement row for each MOP, negated when it is a
			// payment.
			SettlementSummaryReportData.OtherThanCashCollectionDataTable mopCollections = LoadInapplicableMOPsCollection(dsExcludeCash);
			adsReportData.Merge(mopCollections);

			return adsReportData;
		}

		/// <summary>
		/// Bill register for a date range, optionally narrowed to one terminal and one cashier,
		/// with per-bill item and payment detail. Detail loading issues two queries for each bill
		/// found, so the query count grows with the number of bills in the range.
		/// </summary>
		public BillRegisterReportData GetBillRegisterData(DateTime dateFrom, DateTime dateTo, int terminalId, int cashierId, bool ViewItemDetails)
		{
			string sql = "";
			int VBillId = 0;
			int commandTimeout = this._commandTimeout;
			DbCommand dbCmd;

			BillRegisterReportData adsReportData = new BillRegisterReportData();
			DataSet ds = new DataSet();
			// An id of 0 or less means no filter on that column: terminalId 3 with cashierId 0
			// filters by terminal only, and both 0 returns every bill in the range.
			if (terminalId > 0 && cashierId>0)
				sql = "SELECT * FROM v_BillRegister WHERE BillDate between " + Utilities.CreateSQLDateString(dateFrom) + " AND " + Utilities.CreateSQLDateString(dateTo) + " AND TerminalId =" + terminalId + " AND CashierId =" + cashierId;
			else if (terminalId > 0 && cashierId <= 0)
				sql = "SELECT * FROM v_BillRegister WHERE BillDate between " + Utilities.CreateSQLDateString(dateFrom) + " AND " + Utilities.CreateSQLDateString(dateTo) + " AND TerminalId =" + terminalId;
			else if (terminalId <= 0 && cashierId > 0)
				sql = "SELECT * FROM v_BillRegister WHERE BillDate between " + Utilities.CreateSQLDateString(dateFrom) + " AND " + Utilities.CreateSQLDateString(dateTo) + " AND CashierId =" + cashierId;
			else
				sql = "SELECT * FROM v_BillRegister WHERE BillDate between " + Utilities.CreateSQLDateString(dateFrom) + " AND " + Utilities.CreateSQLDateString(dateTo);
			dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_BillRegister.TableName });

			if (adsReportData.v_BillRegister.Rows.Count > 0)
			{
				foreach (BillRegisterReportData.v_BillRegisterRow rVBill in adsReportData.v_BillRegister.Rows)
				{
					// POSBillId is converted with a default of 0 and written into the detail
					// queries as a number.
					VBillId = DBValueToCLRConverter.ToInt(rVBill.POSBillId, 0);
					sql = "SELECT * FROM v_BillRegisterDetail WHERE POsBillId =" + VBillId;
					dbCmd = this.POSDB.GetSqlStringCommand(sql);
					dbCmd.CommandTimeout = commandTimeout;
					// Each bill's detail rows are appended to the same v_BillRegisterDetail table,
					// giving one table for all bills.
					this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_BillRegisterDetail.TableName });

					sql = "SELECT * FROM v_BillRegisterPaymentDetail WHERE POsBillId =" + VBillId;
					dbCmd = this.POSDB.GetSqlStringCommand(sql);
					dbCmd.CommandTimeout = commandTimeout;
					// Payment rows accumulate in a plain scratch table named PaymentDetail; after
					// the loop they are sorted by MOPDisPlayOrder across all bills together and
					// copied into v_BillRegisterPaymentDetail with LoadOption.Upsert.
					this.POSDB.LoadDataSet(dbCmd, ds, new String[] { "PaymentDetail" });
				}
				//Insert BillRegisterPaymentDetail table after sorting bill level MOP display order
				ds.Tables["PaymentDetail"].Select("", "MOPDisPlayOrder").CopyToDataTable(adsReportData.v_BillRegisterPaymentDetail, LoadOption.Upsert);
			}

			// Set Parameters values.
            BillRegisterReportData.dtBillRegisterDateRangeRow reportParms = (BillRegisterReportData.dtBillRegisterDateRangeRow)adsReportData.dtBillRegisterDateRange.Rows.Add();
			reportParms.DateFrom = dateFrom;
			reportParms.DateTo = dateTo;
			reportParms.ViewItem = (ViewItemDetails == true) ? 'N' : 'Y';
			// TerminalInitial and Cashier are set to empty strings regardless of the ids passed
			// in.
			reportParms.TerminalInitial = "";
			reportParms.Cashier = "";
            adsReportData.dtBillRegisterDateRange.AcceptChanges();

			//base currency
			sql = "SELECT Symbol FROM v_Currency WHERE IsBase = 1";
			dbCmd = this.POSDB.GetSqlStringCommand(sql);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.dtAppSetting.TableName });

			BillRegisterReportData.dtAppSettingRow appDate = (BillRegisterReportData.dtAppSettingRow)adsReportData.dtAppSetting.Rows[0];
            // Short date format is applied to the row that holds the base-currency symbol.
            appDate.DateFormat = AppContext.ShortDateFormat;
            adsReportData.dtAppSetting.AcceptChanges();
			return adsReportData;
		}
		/// <summary>
		/// Barcode history comes from a function taking an item id and an optional stock point,
		/// with a policy flag that decides whether the report may show prices.
		/// </summary>
		public BarcodeHistoryReportData GetBarcodeHistoryData(string ItemId,int stockPointId)
		{
			string sql="";
			DbCommand dbCmd;

			int commandTimeout = this._commandTimeout;
			BarcodeHistoryReportData adsReportData = new BarcodeHistoryReportData();

			// A positive stockPointId is written into the call as a quoted literal; 0 or less
			// passes NULL as the second argument.
			if (stockPointId > 0)
                sql = "SELECT * FROM sfp_BarcodeHistory (@ItemId, '"+ stockPointId + "')";
            else
                sql = "SELECT * FROM sfp_BarcodeHistory (@ItemId, NULL)";
            dbCmd = this.POSDB.GetSqlStringCommand(sql);
			// ItemId is bound as a string parameter, and null is sent as an empty string.
			this.POSDB.AddInParameter(dbCmd, "@ItemId", DbType.String, ItemId ?? string.Empty);
			dbCmd.CommandTimeout = commandTimeout;
			this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_BarcodeHistory.TableName });

			BarcodeHistoryReportData.ApplicationPolicyRow rPolicy = (BarcodeHistoryReportData.ApplicationPolicyRow)adsReportData.ApplicationPolicy.Rows.Add();
			// CanViewPrice comes from the DisplayTransactionRate policy setting converted to a
			// boolean, in a single ApplicationPolicy row.
			rPolicy.CanViewPrice = DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("DisplayTransactionRate"));
			adsReportData.ApplicationPolicy.AcceptChanges();
			return adsReportData;
		}
		/// <summary>
		/// Goods return document print data: a non-positive id returns an empty dataset; otherwise
		/// it loads the header, items, item master rows, charges, charge items and replenishment
		/// source, then builds a size matrix of return quantities per product line.
		/// </summary>
		public GRTDocumentReportData GetGRTDocumentReportData(int grtDocId)
		{
			string sql;
			int commandTimeout = this._commandTimeout;
			DbCommand dbCmd;

			GRTDocumentReportData adsReportData = new GRTDocumentReportData();
			int storeReplnSourceId;
			if (grtDocId > 0)
			{
				sql = "SELECT * FROM v_GRTDOC WHERE GRTDocId = " + grtDocId;
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_GRTDoc.TableName});
				// Reads StoreReplnSourceId from the first header row, so the header query must
				// return a row; the source lookup below depends on this value.
				storeReplnSourceId = DBValueToCLRConverter.ToInt(adsReportData.v_GRTDoc.Rows[0]["StoreReplnSourceId"], 0);

				sql = "SELECT * FROM v_GRTItem WHERE GRTDocId = " + grtDocId;
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_GRTItem.TableName });

				// Loads only the item master rows for items that appear on this return document,
				// via a subquery on v_GRTItem.
				sql = String.Format("SELECT i.* FROM v_Item i WHERE i.ItemId IN (SELECT itemId FROM v_GRTItem WHERE v_GRTItem.GRTDocId = {0})",grtDocId);
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_Item.TableName });

				sql = "SELECT * FROM v_GRTCharge WHERE GRTDocId = " + grtDocId;
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_GRTCharge.TableName });

				sql = "SELECT * FROM v_GRTChargeItem WHERE GRTDocId = " + grtDocId;
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_GRTChargeItem.TableName });

				sql = "SELECT * FROM v_StoreReplnSource WHERE StoreReplnSourceId = " + storeReplnSourceId;
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_StoreReplnSource.TableName });
				// Quantities are pre-aggregated per particulars, trimmed size value in cat4 and
				// rate; rows without a cat4 are dropped before the size buckets are computed.
				DataSet ds = GetDataSet("SELECT GRTDocId, Particulars, ltrim(rtrim(cat4)) cat4, SUM(returnQty) ReturnQty, ReturnRate FROM v_GRTItemPrint WHERE GRTDocId = " + grtDocId + " and cat4 is not null group by particulars, cat4, GRTDocId, ReturnRate order by particulars");
				// Distinct combinations of Particulars, GRTDocId and ReturnRate become the print
				// rows, one per product line and rate.
				DataTable dt = ds.Tables[0].DefaultView.ToTable(true, "Particulars", "GRTDocId", "ReturnRate");
				string particulars = string.Empty;
				int attributeValue = 0;
				foreach (DataRow r in dt.Rows)
				{
					GRTDocumentReportData.v_GRTItemPrintRow row = (GRTDocumentReportData.v_GRTItemPrintRow)((DataTable)adsReportData.v_GRTItemPrint).NewRow();
					row.GRTDocId = DBValueToCLRConverter.ToInt(r["GRTDocId"], 0);
					particulars = DBValueToCLRConverter.ToString(r["Particulars"], "");
					row.Particulars = particulars;
					// Single quotes are doubled for the DataTable filter literal below, after the
					// raw text has already been stored for display: Men's Tee is matched as Men''s
					// Tee.
					particulars = particulars.Replace("'", "''");
					// Printing S Size

					attributeValue = DBValueToCLRConverter.ToInt(ds.Tables[0].Compute("SUM(ReturnQty)", "Cat4 IS NOT NULL AND ((Cat4='S' Or Cat4='26') And Particulars ='" + particulars + "')"), 0);
					row.S = attributeValue;
					attributeValue = DBValueToCLRConverter.ToInt(ds.Tables[0].Compute("SUM(ReturnQty)", "Cat4 IS NOT NULL AND ((Cat4='M' Or Cat4='28') And Particulars ='" + particulars + "')"), 0);
					row.M28 = attributeValue;

					attributeValue = DBValueToCLRConverter.ToInt(ds.Tables[0].Compute("SUM(ReturnQty)", "Cat4 IS NOT NULL AND ((Cat4='L' Or Cat4='30') And Particulars ='" + particulars + "')"), 0);
					row.L30 = attributeValue;

					attributeValue = DBValueToCLRConverter.ToInt(ds.Tables[0].Compute("SUM(ReturnQty)", "Cat4 IS NOT NULL AND ((Cat4='XL' Or Cat4='32') And Particulars ='" + particulars + "')"), 0);
					row.XL32 = attributeValue;

					attributeValue = DBValueToCLRConverter.ToInt(ds.Tables[0].Compute("SUM(ReturnQty)", "Cat4 IS NOT NULL AND ((Cat4='XXL' Or Cat4='34') And Particulars ='" + particulars + "')"), 0);
					row.XXL34 = attributeValue;
					attributeValue = DBValueToCLRConverter.ToInt(ds.Tables[0].Compute("SUM(ReturnQty)", "Cat4 IS NOT NULL AND ((Cat4='3XL' Or Cat4='36') And Particulars ='" + particulars + "')"), 0);
					row._3XL36 = attributeValue;

					attributeValue = DBValueToCLRConverter.ToInt(ds.Tables[0].Compute("SUM(ReturnQty)", "Cat4 IS NOT NULL AND ((Cat4='4XL' Or Cat4='38') And Particulars ='" + particulars + "')"), 0);
					row._4XL38 = attributeValue;
					
					attributeValue = DBValueToCLRConverter.ToInt(ds.Tables[0].Compute("SUM(ReturnQty)", "Cat4 IS NOT NULL AND ((Cat4='5XL' Or Cat4='40') And Particulars ='" + particulars + "')"), 0);
					row._5XL40 = attributeValue;

					// Sizes 41 to 46 and 150ML have no letter partner and match one exact cat4
					// value each.
					attributeValue = DBValueToCLRConverter.ToInt(ds.Tables[0].Compute("SUM(ReturnQty)", "Cat4 IS NOT NULL AND (Cat4='41' AND Particulars ='" + particulars + "')"), 0);
					row._41 = attributeValue;

					attributeValue = DBValueToCLRConverter.ToInt(ds.Tables[0].Compute("SUM(ReturnQty)", "Cat4 IS NOT NULL AND (Cat4='42' AND Particulars ='" + particulars + "')"), 0);
					row._42 = attributeValue;

					attributeValue = DBValueToCLRConverter.ToInt(ds.Tables[0].Compute("SUM(ReturnQty)", "Cat4 IS NOT NULL AND (Cat4='43' AND Particulars ='" + particulars + "')"), 0);
					row._43 = attributeValue;

					attributeValue = DBValueToCLRConverter.ToInt(ds.Tables[0].Compute("SUM(ReturnQty)", "Cat4 IS NOT NULL AND (Cat4='44' AND Particulars ='" + particulars + "')"), 0);
					row._44 = attributeValue;

					attributeValue = DBValueToCLRConverter.ToInt(ds.Tables[0].Compute("SUM(ReturnQty)", "Cat4 IS NOT NULL AND (Cat4='46' AND Particulars ='" + particulars + "')"), 0);
					row._46 = attributeValue;

					attributeValue = DBValueToCLRConverter.ToInt(ds.Tables[0].Compute("SUM(ReturnQty)", "Cat4 IS NOT NULL AND (Cat4='150ML' AND Particulars ='" + particulars + "')"), 0);
					row._150ML = attributeValue;

					row.ReturnRate = DBValueToCLRConverter.ToDecimal(r["ReturnRate"], 0);
					// The row is added only after all buckets and the rate are set.
					adsReportData.v_GRTItemPrint.Addv_GRTItemPrintRow(row);
				}
			}
			return adsReportData;
		}
		/// <summary>
		/// Packet document print data: a non-positive id returns an empty dataset; otherwise the
		/// header is loaded by PacketId and its items by PacketDocId.
		/// </summary>
		public PacketDocumentReportData GetPacketDocumentReportData(int packetDocId)
		{
			string sql;
			int commandTimeout = this._commandTimeout;
			DbCommand dbCmd;

			PacketDocumentReportData adsReportData = new PacketDocumentReportData();

			if (packetDocId > 0)
			{
				sql = "SELECT * FROM v_PacketDoc WHERE PacketId = " + packetDocId;
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_PacketDoc.TableName });

				sql = "SELECT * FROM v_PacketItem WHERE PacketDocId = " + packetDocId;
				dbCmd = this.POSDB.GetSqlStringCommand(sql);
				dbCmd.CommandTimeout = commandTimeout;
				this.POSDB.LoadDataSet(dbCmd, adsReportData, new String[] { adsReportData.v_PacketItem.TableName });
			}
			return adsReportData;
		}
		#region Mpos
		/// <summary>
		/// Item lookup delegates to the base GetDataSet overload on v_Item with the caller's
		/// columns, filter and sort order.
		/// </summary>
		public DataSet GetItem(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
		{
			return GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
		}
		#endregion
		/// <summary>
		/// Lays out a two-sided cash book of n + 5 rows, where n is the larger of the receipt and
		/// payment counts. Row 0 holds the opening balance, rows 1 to n the entries side by side,
		/// row n + 1 the closing balance, row n + 3 the totals, and rows n + 2 and n + 4 stay
		/// blank.
		/// </summary>
		private DailySummaryReportData.CashBookDataTable LoadSettlementCashBookData(DataTable dtblSettlementCashBook, decimal balancebd)
		{
			decimal totalReceived = 0, totalPaid = 0, cashInHand = 0;
			DailySummaryReportData.CashBookDataTable cashBook = new DailySummaryReportData.CashBookDataTable();

			DataRow[] drPayment = dtblSettlementCashBook.Select("ReceiptPayment = 'P'");
			DataRow[] drReceived = dtblSettlementCashBook.Select("ReceiptPayment = 'R'");

			// Calculating Total Payments
			totalPaid = DBValueToCLRConverter.ToDecimal(dtblSettlementCashBook.Compute("Sum(Amount)", "ReceiptPayment = 'P'"), 0);
			// A non-negative opening balance is added to receipts and a negative one to payments
			// as its absolute value; cash in hand is receipts minus payments after that.
			totalReceived = DBValueToCLRConverter.ToDecimal(dtblSettlementCashBook.Compute("Sum(Amount)", "ReceiptPayment = 'R'"), 0);

			// Check balance have any value
			if (balancebd >= 0)
				totalReceived = totalReceived + Math.Abs(balancebd);
			else
				totalPaid = totalPaid + Math.Abs(balancebd);

			//Calculate the cash in hand

			cashInHand = totalReceived - totalPaid;

			// Receipts and payments share rows 1 to n, so the longer side sets n and the shorter
			// side leaves its trailing cells empty.
			int numberOfRowsToAdd = drPayment.Length > drReceived.Length ? drPayment.Length : drReceived.Length;

			// The bound is inclusive, so n + 5 rows are created: with n = 2 the table gets rows 0
			// to 6.
			for (int i = 0; i <= numberOfRowsToAdd + 4; i++)
			{
				DataRow dtblRow = cashBook.NewRow();
				dtblRow["Payment"] = null;
				dtblRow["PaidAmount"] = System.DBNull.Value;
				dtblRow["Receipt"] = null;
				dtblRow["ReceivedAmount"] = System.DBNull.Value;

				cashBook.Rows.Add(dtblRow);
			}

			DataRow balancebdRow = cashBook.Rows[0];
			// A negative opening balance is shown on the payment side as its absolute value; zero
			// or positive is shown on the receipt side.
			if (balancebd < 0)
			{
				balancebdRow["Payment"] = "To Balance b/d";
				balancebdRow["PaidAmount"] = Math.Abs(balancebd);
			}
			else
			{
				balancebdRow["Receipt"] = "To Balance b/d";
				balancebdRow["ReceivedAmount"] = Math.Abs(balancebd);
			}

			// Receipts fill rows 1 onward in the order Select returns them; payments fill the same
			// rows in their own columns.
			for (int currentRow = 0; currentRow < drReceived.Length; currentRow++)
			{
				DataRow newBalanceRow = cashBook.Rows[currentRow + 1];
				newBalanceRow["Receipt"] = drReceived[currentRow]["Particulars"];
				newBalanceRow["ReceivedAmount"] = drReceived[currentRow]["Amount"];
			}

			for (int currentRow = 0; currentRow < drPayment.Length; currentRow++)
			{
				DataRow newBalanceRow = cashBook.Rows[currentRow + 1];
				newBalanceRow["Payment"] = drPayment[currentRow]["Particulars"];
				newBalanceRow["PaidAmount"] = drPayment[currentRow]["Amount"];
			}

			// Positive cash in hand is written on the payment side, which brings both sides'
			// totals level; zero or negative is written on the receipt side.
			DataRow cashInHandRow = cashBook.Rows[numberOfRowsToAdd + 1];
			if (cashInHand > 0)
			{
				cashInHandRow["Payment"] = "By Balance c/d";
				cashInHandRow["PaidAmount"] = Math.Abs(cashInHand);
			}
			else
			{
				cashInHandRow["Receipt"] = "By Balance c/d";
				cashInHandRow["ReceivedAmount"] = Math.Abs(cashInHand);
			}

			// Totals add the closing balance to whichever side received it. Example: opening 600,
			// receipts 500 and 300, payment 200 gives receipts 1400, payments 200, cash in hand
			// 1200, so both totals are 1400.
			DataRow totalRow = cashBook.Rows[numberOfRowsToAdd + 3];
			if (cashInHand > 0)
			{
				totalRow["Payment"] = "Total";
				totalRow["PaidAmount"] = totalPaid + Math.Abs(cashInHand);
				totalRow["Receipt"] = "Total";
				totalRow["ReceivedAmount"] = totalReceived;
			}
			else
			{
				totalRow["Payment"] = "Total";
				totalRow["PaidAmount"] = totalPaid;
				totalRow["Receipt"] = "Total";
				totalRow["ReceivedAmount"] = totalReceived + Math.Abs(cashInHand);
			}
			return cashBook;
		}

		/// <summary>
		/// Lists each MOP except base-currency cash with empty amounts, then fills amounts from the
		/// non-cash settlement rows. For a MOP with several rows, each row overwrites the previous
		/// one, so the last row wins: a receipt of 500 followed by a payment of 200 leaves Amount
		/// at -200.
		/// </summary>
		private DailySummaryReportData.OtherThanCashCollectionDataTable LoadSettlementInapplicableMOPsCollection(DataSet dstSettlement)
		{
			string sql = "";
			//Get mops other than cash
			sql = "SELECT * FROM v_MOP";
			// Fetches every MOP through GetDataSet; the filter below keeps cash in foreign
			// currencies and every non-cash type.
			DataSet dsMOP = GetDataSet(sql);

			DailySummaryReportData.OtherThanCashCollectionDataTable mopCollections = new DailySummaryReportData.OtherThanCashCollectionDataTable();
			DataRow[] MOPs = dsMOP.Tables[0].Select("(Type = 'CSH' and IsBaseCurrency = 0) or (Type <> 'CSH')");
			
			// Load all the MOPs with no amounts in the resultant dataset
			foreach (DataRow drMOP in MOPs)
			{ 
				// Each MOP starts as a row with only its id, type and name set, so MOPs with no
				// activity still appear in the report.
				DailySummaryReportData.OtherThanCashCollectionRow mopCollection = mopCollections.NewOtherThanCashCollectionRow();
				mopCollection.MOPId = DBValueToCLRConverter.ToString(drMOP["MOPId"], "");
				mopCollection.MOPType = DBValueToCLRConverter.ToString(drMOP["Type"],"");
				mopCollection.MOPName = DBValueToCLRConverter.ToString(drMOP["MOPName"], "");
				mopCollections.Rows.Add(mopCollection);
			}

			
			//Add rows for MOP Collections
			foreach (DataRow dr in dstSettlement.Tables[0].Select("Type <> 'CashSummary'"))
			{
				string mopId = DBValueToCLRConverter.ToString(dr["MOPId"], "");
				string recPay = DBValueToCLRConverter.ToString(dr["ReceiptPayment"], "");
				// Looks up the prefilled MOP row by id; row[0] requires the settlement MOPId to be
				// among the listed MOPs.
				DailySummaryReportData.OtherThanCashCollectionRow[] row = (DailySummaryReportData.OtherThanCashCollectionRow[])mopCollections.Select("MOPId = '" + mopId + "'");
				row[0].Particulars = DBValueToCLRConverter.ToString(dr["Particulars"], "");
				row[0].ForExAmt = DBValueToCLRConverter.ToDecimal(dr["ForExAmt"], 0);
				row[0].Particulars = DBValueToCLRConverter.ToString(dr["Particulars"], "");
				// Payments are stored as negative amounts and everything else as positive.
				if (recPay == "P")
					row[0].Amount = -1 * DBValueToCLRConverter.ToDecimal(dr["Amount"], 0);
				else
					row[0].Amount = DBValueToCLRConverter.ToDecimal(dr["Amount"], 0);
			}
			return mopCollections;
		}
		/// <summary>
		/// Same cash-book layout and balance rules as LoadSettlementCashBookData, but built on
		/// SettlementSummaryReportData types for the range report.
		/// </summary>
		private SettlementSummaryReportData.CashBookDataTable LoadSettlementCashBookRegister(DataTable dtblSettlementCashBook, decimal balancebd)
		{
			decimal totalReceived = 0, totalPaid = 0, cashInHand = 0;
			int i = 0, j = 0;
			SettlementSummaryReportData.CashBookDataTable cashBook = new SettlementSummaryReportData.CashBookDataTable();

			DataRow[] drPayment = dtblSettlementCashBook.Select("ReceiptPayment = 'P'");
			DataRow[] drReceived = dtblSettlementCashBook.Select("ReceiptPayment = 'R'");

			// Calculating Total Payments
			totalPaid = DBValueToCLRConverter.ToDecimal(dtblSettlementCashBook.Compute("Sum(Amount)", "ReceiptPayment = 'P'"), 0);
			// Opening balance joins receipts when non-negative and payments when negative; cash in
			// hand is their difference.
			totalReceived = DBValueToCLRConverter.ToDecimal(dtblSettlementCashBook.Compute("Sum(Amount)", "ReceiptPayment = 'R'"), 0);

			// Check balance have any value
			if (balancebd >= 0)
				totalReceived = totalReceived + Math.Abs(balancebd);
			else
				totalPaid = totalPaid + Math.Abs(balancebd);

			//Calculate the cash in hand

			cashInHand = totalReceived - totalPaid;

			// n is the longer of the two entry lists; rows n + 1 and n + 3 hold the closing
			// balance and the totals.
			int numberOfRowsToAdd = drPayment.Length > drReceived.Length ? drPayment.Length : drReceived.Length;

			// Inclusive loop creates n + 5 blank rows before any values are placed.
			for (i = 0; i <= numberOfRowsToAdd + 4; i++)
			{
				DataRow dtblRow = cashBook.NewRow();
				dtblRow["Payment"] = null;
				dtblRow["PaidAmount"] = System.DBNull.Value;
				dtblRow["Receipt"] = null;
				dtblRow["ReceivedAmount"] = System.DBNull.Value;

				cashBook.Rows.Add(dtblRow);
			}

			// Row 0 carries the opening balance on the side its sign selects.
			DataRow balancebdRow = cashBook.Rows[0];
			if (balancebd < 0)
			{
				balancebdRow["Payment"] = "To Balance b/d";
				balancebdRow["PaidAmount"] = Math.Abs(balancebd);
			}
			else
			{
				balancebdRow["Receipt"] = "To Balance b/d";
				balancebdRow["ReceivedAmount"] = Math.Abs(balancebd);
			}

			for (int currentRow = 0; currentRow < drReceived.Length; currentRow++)
			{
				DataRow newBalanceRow = cashBook.Rows[currentRow + 1];
				newBalanceRow["Receipt"] = drReceived[currentRow]["Particulars"];
				newBalanceRow["ReceivedAmount"] = drReceived[currentRow]["Amount"];
			}

			for (int currentRow = 0; currentRow < drPayment.Length; currentRow++)
			{
				DataRow newBalanceRow = cashBook.Rows[currentRow + 1];
				newBalanceRow["Payment"] = drPayment[currentRow]["Particulars"];
				newBalanceRow["PaidAmount"] = drPayment[currentRow]["Amount"];
			}

			// Closing balance goes on the payment side when positive, otherwise on the receipt
			// side.
			DataRow cashInHandRow = cashBook.Rows[numberOfRowsToAdd + 1];
			if (cashInHand > 0)
			{
				cashInHandRow["Payment"] = "By Balance c/d";
				cashInHandRow["PaidAmount"] = Math.Abs(cashInHand);
			}
			else
			{
				cashInHandRow["Receipt"] = "By Balance c/d";
				cashInHandRow["ReceivedAmount"] = Math.Abs(cashInHand);
			}

			// Totals include the closing balance on the side where it was placed, so both sides
			// show the same figure.
			DataRow totalRow = cashBook.Rows[numberOfRowsToAdd + 3];
			if (cashInHand > 0)
			{
				totalRow["Payment"] = "Total";
				totalRow["PaidAmount"] = totalPaid + Math.Abs(cashInHand);
				totalRow["Receipt"] = "Total";
				totalRow["ReceivedAmount"] = totalReceived;
			}
			else
			{
				totalRow["Payment"] = "Total";
				totalRow["PaidAmount"] = totalPaid;
				totalRow["Receipt"] = "Total";
				totalRow["ReceivedAmount"] = totalReceived + Math.Abs(cashInHand);
			}
			return cashBook;
		}

		/// <summary>
		/// Nets each MOP's receipts against its payments over every row in the given table, instead
		/// of using the last row. MOPs are first listed with empty amounts, then each settlement
		/// row recomputes its MOP's net, so repeated rows give the same amount while Particulars
		/// and ForExAmt come from the last row.
		/// </summary>
		private SettlementSummaryReportData.OtherThanCashCollectionDataTable LoadSettlementInapplicableMOPsCollectionRegister(DataSet dstSettlement)
		{
			// Despite its name, this -1 is only used as a sign multiplier to make a net payment
			// negative.
			int cashInHand = -1;
			string sql = "";
			//Get mops other than cash
			sql = "SELECT * FROM v_MOP";
			DataSet dsMOP = GetDataSet(sql);

			SettlementSummaryReportData.OtherThanCashCollectionDataTable mopCollections = new SettlementSummaryReportData.OtherThanCashCollectionDataTable();
			DataRow[] MOPs = dsMOP.Tables[0].Select("(Type = 'CSH' and IsBaseCurrency = 0) or (Type <> 'CSH')");
			// Load all the MOPs with no amounts in to the resultant dataset
			foreach (DataRow drMOP in MOPs)
			{
				SettlementSummaryReportData.OtherThanCashCollectionRow mopCollection = mopCollections.NewOtherThanCashCollectionRow();
				mopCollection.MOPId = DBValueToCLRConverter.ToString(drMOP["MOPId"], "");
				mopCollection.MOPType = DBValueToCLRConverter.ToString(drMOP["Type"], "");
				mopCollection.MOPName = DBValueToCLRConverter.ToString(drMOP["MOPName"], "");
				mopCollections.Rows.Add(mopCollection);
			}

			//Add rows for MOP Collections
			foreach (DataRow dr in dstSettlement.Tables[0].Select("Type <> 'CashSummary'"))
			{
				string mopId = DBValueToCLRConverter.ToString(dr["MOPId"], "");
				string recPay = DBValueToCLRConverter.ToString(dr["ReceiptPayment"], "");
				// row[0] requires the MOPId to be in the prefilled MOP list.
				SettlementSummaryReportData.OtherThanCashCollectionRow[] row = (SettlementSummaryReportData.OtherThanCashCollectionRow[])mopCollections.Select("MOPId = '" + mopId + "'");

				// Sums over the whole table for this MOP, skipping null amounts; when no row
				// matches, Compute yields DBNull, and the branches below treat that as the side
				// having no value.
				decimal? payAmt = DBValueToCLRConverter.ToNullableDecimal(dstSettlement.Tables[0].Compute("sum(Amount)", "MOPId = '" + mopId + "' AND ReceiptPayment = 'P'  AND Amount IS NOT NULL"));
				decimal? recAmt = DBValueToCLRConverter.ToNullableDecimal(dstSettlement.Tables[0].Compute("sum(Amount)", "MOPId = '" + mopId + "' AND ReceiptPayment = 'R'  AND Amount IS NOT NULL"));
				row[0].Particulars = DBValueToCLRConverter.ToString(dr["Particulars"], "");
				row[0].ForExAmt = DBValueToCLRConverter.ToDecimal(dr["ForExAmt"], 0);
				decimal? amount = null;
				// Net rules: receipts 500 and payments 200 give 300; receipts 100 and payments 250
				// give -150; payments alone give their negative; receipts alone give them as is.
				// Equal totals on both sides, or neither, give null.
				if ((payAmt.HasValue) && (recAmt.HasValue) && payAmt.Value > recAmt.Value)
					amount = ((decimal)cashInHand) * (payAmt - recAmt);
				else if ((payAmt.HasValue) && (recAmt.HasValue) && recAmt.Value > payAmt.Value)
					amount = recAmt - payAmt;
				else if ((payAmt.HasValue) && (recAmt.HasValue == false))
					amount = ((decimal)cashInHand) * payAmt;
				else if ((recAmt.HasValue) && (payAmt.HasValue == false))
					amount = recAmt;
				else
					amount = null;

				// A null net leaves Amount unset, so equal receipts and payments show no amount
				// rather than 0.
				if (amount.HasValue)
					row[0].Amount = amount.Value;
			}
			return mopCollections;
		}
		/// <summary>
		/// Same cash-book layout as the other two builders, used by the single-day settlement
		/// overload.
		/// </summary>
		private SettlementSummaryReportData.CashBookDataTable LoadCashBookData(DataTable dtblSettlementCashBook, decimal balancebd)
		{
			decimal totalReceived = 0, totalPaid = 0, cashInHand = 0;
			SettlementSummaryReportData.CashBookDataTable cashBook = new SettlementSummaryReportData.CashBookDataTable();

			DataRow[] drPayment = dtblSettlementCashBook.Select("ReceiptPayment = 'P'");
			DataRow[] drReceived = dtblSettlementCashBook.Select("ReceiptPayment = 'R'");

			// Calculating Total Payments
			totalPaid = DBValueToCLRConverter.ToDecimal(dtblSettlementCashBook.Compute("Sum(Amount)", "ReceiptPayment = 'P'"), 0);
			// Opening balance is folded into receipts when non-negative, otherwise into payments,
			// before cash in hand is derived.
			totalReceived = DBValueToCLRConverter.ToDecimal(dtblSettlementCashBook.Compute("Sum(Amount)", "ReceiptPayment = 'R'"), 0);

			// Check balance have any value
			if (balancebd >= 0)
				totalReceived = totalReceived + Math.Abs(balancebd);
			else
				totalPaid = totalPaid + Math.Abs(balancebd);

			//Calculate the cash in hand

			cashInHand = totalReceived - totalPaid;

			int numberOfRowsToAdd = drPayment.Length > drReceived.Length ? drPayment.Length : drReceived.Length;

			// Creates n + 5 empty rows: opening balance, n entry rows, closing balance, a blank
			// row, totals and a final blank row.
			for (int i = 0; i <= numberOfRowsToAdd + 4; i++)
			{
				DataRow dtblRow = cashBook.NewRow();
				dtblRow["Payment"] = null;
				dtblRow["PaidAmount"] = System.DBNull.Value;
				dtblRow["Receipt"] = null;
				dtblRow["ReceivedAmount"] = System.DBNull.Value;

				cashBook.Rows.Add(dtblRow);
			}

			// Row 0 shows the opening balance as an absolute value on the side its sign selects.
			DataRow balancebdRow = cashBook.Rows[0];
			if (balancebd < 0)
			{
				balancebdRow["Payment"] = "To Balance b/d";
				balancebdRow["PaidAmount"] = Math.Abs(balancebd);
			}
			else
			{
				balancebdRow["Receipt"] = "To Balance b/d";
				balancebdRow["ReceivedAmount"] = Math.Abs(balancebd);
			}

			for (int currentRow = 0; currentRow < drReceived.Length; currentRow++)
			{
				DataRow newBalanceRow = cashBook.Rows[currentRow + 1];
				newBalanceRow["Receipt"] = drReceived[currentRow]["Particulars"];
				newBalanceRow["ReceivedAmount"] = drReceived[currentRow]["Amount"];
			}

			for (int currentRow = 0; currentRow < drPayment.Length; currentRow++)
			{
				DataRow newBalanceRow = cashBook.Rows[currentRow + 1];
				newBalanceRow["Payment"] = drPayment[currentRow]["Particulars"];
				newBalanceRow["PaidAmount"] = drPayment[currentRow]["Amount"];
			}

			// Closing balance at row n + 1; a cash in hand of exactly 0 is written on the receipt
			// side with amount 0.
			DataRow cashInHandRow = cashBook.Rows[numberOfRowsToAdd + 1];
			if (cashInHand > 0)
			{
				cashInHandRow["Payment"] = "By Balance c/d";
				cashInHandRow["PaidAmount"] = Math.Abs(cashInHand);
			}
			else
			{
				cashInHandRow["Receipt"] = "By Balance c/d";
				cashInHandRow["ReceivedAmount"] = Math.Abs(cashInHand);
			}

			// Totals at row n + 3 add the closing balance to its side so both columns match.
			DataRow totalRow = cashBook.Rows[numberOfRowsToAdd + 3];
			if (cashInHand > 0)
			{
				totalRow["Payment"] = "Total";
				totalRow["PaidAmount"] = totalPaid + Math.Abs(cashInHand);
				totalRow["Receipt"] = "Total";
				totalRow["ReceivedAmount"] = totalReceived;
			}
			else
			{
				totalRow["Payment"] = "Total";
				totalRow["PaidAmount"] = totalPaid;
				totalRow["Receipt"] = "Total";
				totalRow["ReceivedAmount"] = totalReceived + Math.Abs(cashInHand);
			}
			return cashBook;
		}

		/// <summary>
		/// Single-day version of the MOP collection table on SettlementSummaryReportData types:
		/// MOPs other than base-currency cash are listed, then each non-cash settlement row
		/// overwrites its MOP's particulars, ForExAmt and amount, so the last row for a MOP wins.
		/// </summary>
		private SettlementSummaryReportData.OtherThanCashCollectionDataTable LoadInapplicableMOPsCollection(DataSet dstSettlement)
		{
			string sql = "";
			//Get mops other than cash
			sql = "SELECT * FROM v_MOP";
			DataSet dsMOP = GetDataSet(sql);

			SettlementSummaryReportData.OtherThanCashCollectionDataTable mopCollections = new SettlementSummaryReportData.OtherThanCashCollectionDataTable();
			// Keeps foreign-currency cash MOPs and every non-cash MOP type; base-currency cash is
			// excluded because it belongs in the cash book.
			DataRow[] MOPs = dsMOP.Tables[0].Select("(Type = 'CSH' and IsBaseCurrency = 0) or (Type <> 'CSH')");

			// Load all the MOPs with no amounts in to the resultant dataset
			foreach (DataRow drMOP in MOPs)
			{
				SettlementSummaryReportData.OtherThanCashCollectionRow mopCollection = mopCollections.NewOtherThanCashCollectionRow();
				mopCollection.MOPId = DBValueToCLRConverter.ToString(drMOP["MOPId"], "");
				mopCollection.MOPType = DBValueToCLRConverter.ToString(drMOP["Type"], "");
				mopCollection.MOPName = DBValueToCLRConverter.ToString(drMOP["MOPName"], "");
				mopCollections.Rows.Add(mopCollection);
			}

			//Add rows for MOP Collections
			foreach (DataRow dr in dstSettlement.Tables[0].Select("Type <> 'CashSummary'"))
			{
				string mopId = DBValueToCLRConverter.ToString(dr["MOPId"], "");
				string recPay = DBValueToCLRConverter.ToString(dr["ReceiptPayment"], "");
				// Finds the prefilled row for the MOP; the MOPId must be present in the list for
				// row[0] to exist.
				SettlementSummaryReportData.OtherThanCashCollectionRow[] row = (SettlementSummaryReportData.OtherThanCashCollectionRow[])mopCollections.Select("MOPId = '" + mopId + "'");
				row[0].Particulars = DBValueToCLRConverter.ToString(dr["Particulars"], "");
				row[0].ForExAmt = DBValueToCLRConverter.ToDecimal(dr["ForExAmt"], 0);
				row[0].Particulars = DBValueToCLRConverter.ToString(dr["Particulars"], "");
				// Payment rows are negated, so a payment of 200 is stored as -200.
				if (recPay == "P")
					row[0].Amount = -1 * DBValueToCLRConverter.ToDecimal(dr["Amount"], 0);
				else
					row[0].Amount = DBValueToCLRConverter.ToDecimal(dr["Amount"], 0);
			}
			return mopCollections;
		}
	}
}
