/*
 * Produces the settlement cash book report for a single bill date. Get_ReportData first checks the
 * user's right to run the report, then accepts only a CashBookParamBillDate. LoadData reads that
 * day's cash summary rows from v_StlmInfo and derives the brought-forward balance from all earlier
 * base-currency cash entries. LoadSettlementCashBookData lays receipts and payments side by side
 * with balance b/d, balance c/d and total lines, and the common report tables are copied onto the
 * result. The report file comes from the "SettlementReport" app setting if present, else
 * CashBookDefault.rpt under the system report path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using NPOS.Types.Reporting;
using NPOS.Types.Reporting.BackOffice.Settlement;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Reporting;
using Microsoft.Practices.Unity;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Reporting.Services
{
	public class SettlementReportDataService : NPOSReportDataServiceBase
	{ 
        private int? _printedCopiesCount = null;

		/// <summary>
		/// Keyed by type name; the constructor registers CashBookParamBillDate as the only entry.
		/// </summary>
		private Dictionary<string, Type> _supportedParameters; 
		public SettlementReportDataService()
		{ 
            _supportedParameters = new Dictionary<string, Type>();
			_supportedParameters.Add(typeof(CashBookParamBillDate).Name,typeof(CashBookParamBillDate));

		} 
          
		protected override Dictionary<string,Type> Get_SupportedParameters()  
        {   
			return _supportedParameters; 
		}   

		protected override DataSet Get_ReportData(IReportParameter reportParameter) 
		{
            // The permission check runs before any parameter validation or database access.
            IReportingModel reportingModel = VeldeBex.Unity.Instance.Resolve<IReportingModel>();
            if (!reportingModel.CanRunReport("CashBookReport"))
                throw new BLLException("You are not authorized to view this report.");

            CommonReportData commonReportData = CommonDataLoader.Get("");

            if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
				throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            CashBookReportData settlementCashBookReportData = null;

			// An exact type comparison: a different type that shares the registered name passes
			// the dictionary check but fails here, leaving the result null so the throw below
			// fires.
			if (reportParameter.GetType() == typeof(CashBookParamBillDate))
                settlementCashBookReportData = LoadData(((CashBookParamBillDate)reportParameter).BillDate); 
			
            if (settlementCashBookReportData == null)
				throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));
		
            // Copies are added because a DataTable can belong to only one DataSet, and these
            // tables already belong to commonReportData.
            foreach (DataTable tbl in commonReportData.Tables)
                settlementCashBookReportData.Tables.Add(tbl.Copy());
				
            return settlementCashBookReportData;
		} 

        /// <summary>
        /// Gets the report file path.
        /// </summary>
        /// <param name="reportParameter">The report parameter.</param>
        /// <param name="contextInfo">The additionanl information.</param>
        /// <returns></returns>
		protected override string Get_ReportFilePath(IReportParameter reportParameter, params object[] contextInfo) 
		{
            if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // The setting's value is combined with the application path, so it may be relative.
            if (IsAlternatePathDefined("SettlementReport"))
            {
                return GetAlternatePath("SettlementReport");
            }
            else
            {
                return Path.Combine(AppContext.SystemReportPath, "CashBookDefault.rpt");
            }

		} 

		/// <summary>
		/// Returns only the empty schema, with the same table set Get_ReportData produces.
		/// </summary>
		protected override DataSet Get_ReportDataStructure() 
		{ 
            CommonReportData commonReportData = new CommonReportData();

            CashBookReportData settlementCashBookReportData = new CashBookReportData();
            foreach (DataTable tbl in commonReportData.Tables)
                settlementCashBookReportData.Tables.Add(tbl.Copy());

            return settlementCashBookReportData;
		} 


        private CashBookReportData LoadData(DateTime billDate)
        {
            string qry = "";

            #region Cash Summery

            // Day's cash summary rows for exactly the bill date, ordered by DisplayOrder so the
            // ledger lines keep that sequence.
            qry = string.Format("SELECT * FROM v_StlmInfo WHERE Type = 'CashSummary' AND " + Utilities.CreateSQLDateFilter("BillDate", "=", billDate, false) + " order by DisplayOrder");

            DataSet summeryDataSet = DAL.GetDataSet(qry);

            #endregion Cash Summery

            #region Cash B/f

            // Brought-forward draws on every settlement row dated before the bill date, limited to
            // cash ('CSH') modes of payment in the base currency.
            qry = "select * from v_StlmInfo a, v_MOP b where " + Utilities.CreateSQLDateFilter("a.BillDate", "<", billDate, false) + " and MOPType = 'CSH' and a.MOPId = b.MOPId and b.IsBaseCurrency = 1";

            DataSet balancebd = DAL.GetDataSet(qry);

            decimal balance = 0.0m, receipts = 0.0m, payments = 0.0m;

            if (balancebd.Tables[0].Rows.Count > 0)
            {
                // Compute returns DBNull when no row matches the filter; ToDecimal is given 0 for
                // that case.
                receipts = DBValueToCLRConverter.ToDecimal(balancebd.Tables[0].Compute("Sum(Amount)", "ReceiptPayment = 'R'"), 0);
                payments = DBValueToCLRConverter.ToDecimal(balancebd.Tables[0].Compute("Sum(Amount)", "ReceiptPayment = 'P'"), 0);
            }

            // Example: prior receipts 500 and payments 650 give -150, a debit balance that
            // LoadSettlementCashBookData posts on the payment side.
            balance = receipts - payments;
            #endregion Cash B/f

            CashBookReportData cashBookReportData = LoadSettlementCashBookData(summeryDataSet, balance, billDate);

            if (cashBookReportData.CashBook.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            return cashBookReportData;
        }
       
        /// <summary>
        /// Checks if alternate path for report is defined.
        /// </summary>
        /// <param name="reportName">The report name.</param>
        /// <returns></returns>
        private bool IsAlternatePathDefined(string reportName)
        {
            // Only the key's presence is checked; a present but empty value still counts as
            // defined.
            return AppContext.AppSettings.Settings[reportName] != null;
        }

        /// <summary>
        /// Gets the alternate path for specified report.
        /// </summary>
        /// <param name="reportName">The report name.</param>
        /// <returns></returns>
        private string GetAlternatePath(string reportName)
        {
            if (IsAlternatePathDefined(reportName))
                return Path.Combine(AppContext.ApplicationPath, AppContext.AppSettings.Settings[reportName].Value);
            else
                return "";
        }

        /// <summary>
        /// Builds a two-sided ledger: receipts on the right and payments on the left, starting with
        /// the brought-forward balance and closing with the carried-down balance and equal totals.
        /// </summary>
        private CashBookReportData LoadSettlementCashBookData(DataSet dstSettlementCashBook, decimal balancebd, DateTime stlmFor)
        {
            decimal CurrDayCashBalanceC = 0.00m;

            CashBookReportData cashBookReportData = new CashBookReportData();

            DataRow[] arrPaymentRows = dstSettlementCashBook.Tables[0].Select("ReceiptPayment = 'P'");
            DataRow[] arrReceiptRows = dstSettlementCashBook.Tables[0].Select("ReceiptPayment = 'R'");

            decimal payments = DBValueToCLRConverter.ToDecimal(dstSettlementCashBook.Tables[0].Compute("Sum(Amount)", "ReceiptPayment = 'P'"), 0);
            decimal receipts = DBValueToCLRConverter.ToDecimal(dstSettlementCashBook.Tables[0].Compute("Sum(Amount)", "ReceiptPayment = 'R'"), 0);

            // A zero or positive opening balance adds to receipts, a negative one to payments.
            // Example: balancebd -150 with the day's payments at 700 makes payments 850.
            if (balancebd >= 0)
                receipts += Math.Abs(balancebd);
            else
                payments += Math.Abs(balancebd);

            // Example: receipts 1000 and payments 850 give a closing balance of 150.
            CurrDayCashBalanceC = receipts - payments;

            // Layout uses counter + 4 rows: row 0 b/d, rows 1..counter entries, counter+1 c/d,
            // counter+2 blank, counter+3 totals. With 3 receipts and 5 payments, counter is 5,
            // rows run 0..8, c/d sits at row 6 and totals at row 8.
            int counter = arrPaymentRows.Length > arrReceiptRows.Length ? arrPaymentRows.Length : arrReceiptRows.Length;


            for (int i = 0; i <= counter + 3; i++)
            {
                DataRow dr = cashBookReportData.CashBook.NewRow();
                dr["Payment"] = null;
                dr["PaidAmount"] = DBNull.Value;
                dr["Receipt"] = null;
                dr["ReceivedAmount"] = DBNull.Value;
                dr["StmlFor"] = stlmFor;
                cashBookReportData.CashBook.Rows.Add(dr);
            }

            // A zero opening balance falls to the receipt side with an amount of 0.
            DataRow BroughtForwardRow = cashBookReportData.CashBook.Rows[0];
            if (balancebd < 0)
            {
                BroughtForwardRow["Payment"] = "To Balance b/d";
                BroughtForwardRow["PaidAmount"] = Math.Abs(balancebd);
            }
            else
            {
                BroughtForwardRow["Receipt"] = "To Balance b/d";
                BroughtForwardRow["ReceivedAmount"] = Math.Abs(balancebd);
            }

            // Receipts and payments fill their own columns independently from row 1, so the
            // shorter list leaves blank cells below it.
            for (int i = 0; i < arrReceiptRows.Length; i++)
            {
                DataRow dr = cashBookReportData.CashBook.Rows[i + 1];
                dr["Receipt"] = arrReceiptRows[i]["Particulars"];
                dr["ReceivedAmount"] = arrReceiptRows[i]["Amount"];
            }

            for (int i = 0; i < arrPaymentRows.Length; i++)
            {
                DataRow dr = cashBookReportData.CashBook.Rows[i + 1];
                dr["Payment"] = arrPaymentRows[i]["Particulars"];
                dr["PaidAmount"] = arrPaymentRows[i]["Amount"];
            }

            DataRow ClosingCashBalanceRow = cashBookReportData.CashBook.Rows[counter + 1];
            // A positive balance is posted on the payment side as the balancing entry; zero or
            // negative goes on the receipt side.
            if (CurrDayCashBalanceC > 0)
            {
                ClosingCashBalanceRow["Payment"] = "By Balance c/d";
                ClosingCashBalanceRow["PaidAmount"] = Math.Abs(CurrDayCashBalanceC);
            }
            else
            {
                ClosingCashBalanceRow["Receipt"] = "By Balance c/d";
                ClosingCashBalanceRow["ReceivedAmount"] = Math.Abs(CurrDayCashBalanceC);
            }

            // Totals add the c/d amount to the side it was posted on, so both match. Example:
            // receipts 1000, payments 850, c/d 150 gives 850 + 150 = 1000 on each side.
            DataRow TotalRow = cashBookReportData.CashBook.Rows[counter + 3];
            if (CurrDayCashBalanceC > 0)
            {
                TotalRow["Payment"] = "Total";
                TotalRow["PaidAmount"] = payments + Math.Abs(CurrDayCashBalanceC);
                TotalRow["Receipt"] = "Total";
                TotalRow["ReceivedAmount"] = receipts;
            }
            else
            {
                TotalRow["Payment"] = "Total";
                TotalRow["PaidAmount"] = payments;
                TotalRow["Receipt"] = "Total";
                TotalRow["ReceivedAmount"] = receipts + Math.Abs(CurrDayCashBalanceC);
            }

            return cashBookReportData;
        }

	}
}
