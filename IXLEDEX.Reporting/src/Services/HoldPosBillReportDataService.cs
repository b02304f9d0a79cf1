/*
 * Builds the data set and chooses the layout for printing a held POS bill, and records how many
 * times that bill was printed. Get_ReportData first asks the IReportingModel resolved from Unity
 * whether the report may run. It then loads the v_POSBillHold header by id, and LoadOtherTables
 * fills line items, items, groups, an optional customer and loyalty card, the terminal and the
 * sales people. Copies of the common tables are appended last. LoadOtherTables also stores the
 * header's NoOfPrints in _printedCopiesCount, so Get_PrintedCopiesCount works only after a data
 * load has reached that step on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

using VeldeBex;

using VeldeBex.Core;

using VeldeBex.Reporting;


using NPOS.Types.Reporting;

using NPOS.Types.Reporting.POS;
using System.Data.SqlClient;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.Unity;


namespace IXLEDEX.Reporting.Services
{
	/// <summary>
	/// Derives from the reprintable base, which is why Get_PrintedCopiesCount is overridden here.
	/// </summary>
	public class HoldPosBillReportDataService : NPOSReprintableDataServiceBase
	{
		/// <summary>
		/// Null until a load reads the header. After that it holds the print count of the last bill
		/// loaded, so one instance used for two bills reports the second bill's count.
		/// </summary>
		int? _printedCopiesCount;

		Dictionary<string, Type> _supportedParameters;

		public HoldPosBillReportDataService()
		{
			_printedCopiesCount = null;

			_supportedParameters = new Dictionary<string, Type>();
            // Only one parameter type is registered, so bills can be looked up by id alone.
            _supportedParameters.Add(typeof(HoldPosBillDocumentParamId).Name, typeof(HoldPosBillDocumentParamId));
        }

		protected override Dictionary<string, Type> Get_SupportedParameters()
		{
			return _supportedParameters;
		}

		protected override DataSet Get_ReportData(IReportParameter reportParameter)
		{

            // Resolved from the Unity container on every call. The permission check comes before
            // any data is read, so a refused user gets an exception without a database query.
            NPOS.Types.Reporting.IReportingModel ReportingModel = Unity.Instance.Resolve<NPOS.Types.Reporting.IReportingModel>();

            if (!ReportingModel.CanRunReport("HoldPosBillReport"))
                throw new BLLException("You are not authorized to view this report.");

            //Loading Common Data
            CommonReportData commonReportData = CommonDataLoader.Get("HoldPosBill");

			// Rejects parameter types not registered in the constructor.
			if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
				throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            HoldPosBillDocumentData reportDataSet = null;

			// Exact type comparison: a type whose short name matches but that is not
			// HoldPosBillDocumentParamId leaves reportDataSet null and hits the exception below.
			if (reportParameter.GetType() == typeof(HoldPosBillDocumentParamId))
                reportDataSet = LoadData(((HoldPosBillDocumentParamId)reportParameter).HoldPOSBillId);

			if (reportDataSet == null)
				throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

			//Merging the tables
			foreach (DataTable dataTable in commonReportData.Tables)
				reportDataSet.Tables.Add(dataTable.Copy()); //Important Note: Variable Number of Data Tables, after filling a dataset


			// Hold-bill tables plus copies of the common tables; copies are needed because a
			// DataTable can belong to only one DataSet.
			return reportDataSet;
		}

		protected override string Get_ReportFilePath(IReportParameter reportParameter, params object[] contextInfo)
		{
			if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
				throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

			// An app setting keyed "HoldPosBillReport" takes precedence over the terminal layout.
			if (IsAlternatePathDefined("HoldPosBillReport"))
			{
				return GetAlternatePath("HoldPosBillReport");
			}
			else
			{
				// PrintingMode "T" uses the custom assembly path, and any other mode uses the
				// report layout path. The file name is LayoutName + "." + ReportType.
				if (CurrentTerminal.HoldPosBillReportSettings.ReportLayout.HasValue)
				{
                    if (CurrentTerminal.HoldPosBillReportSettings.ReportLayout.PrintingMode == "T") 
                        return Path.Combine(VeldeBex.AppContext.CustomAssemblyPath, CurrentTerminal.HoldPosBillReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.HoldPosBillReportSettings.ReportLayout.ReportType);
                    else 
                        return Path.Combine(VeldeBex.AppContext.ReportLayoutPath, CurrentTerminal.HoldPosBillReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.HoldPosBillReportSettings.ReportLayout.ReportType);
				}
				else
				{
					// Fallback when neither the setting nor a terminal layout is present.
					return Path.Combine(VeldeBex.AppContext.SystemReportPath, "HoldPosBillDefault.rpt");
				}
			}
		}

		/// <summary>
		/// Throws until LoadOtherTables has set the count. A load that fails earlier, for example
		/// with no header row, leaves the field unchanged.
		/// </summary>
		protected override int Get_PrintedCopiesCount()
		{
			if (!_printedCopiesCount.HasValue)
				throw new BLLException("GetData() was never called. GetPrintedCopiesCount() can be executed only after calling GetData() first.");

			return _printedCopiesCount.Value;
		}

		protected override DataSet Get_ReportDataStructure()
		{
			//Loading Common Data
            CommonReportData commonReportData = new CommonReportData();

            // Schema only: an empty HoldPosBillDocumentData plus copies of a new
            // CommonReportData's tables, without querying.
            HoldPosBillDocumentData reportDataSet  = new HoldPosBillDocumentData();
			foreach (DataTable dataTable in commonReportData.Tables)
				reportDataSet.Tables.Add(dataTable.Copy());
			return reportDataSet;
		}

        /// <summary>
        /// The row-count check guarantees the Rows[0] reads in LoadOtherTables have a row.
        /// </summary>
        HoldPosBillDocumentData LoadData(int holdPosbillid)
		{
			string sql = "";
            HoldPosBillDocumentData reportDataSet = new HoldPosBillDocumentData();

			sql = string.Format(@"SELECT * FROM v_POSBillHold Where POSBillHoldId = {0}",holdPosbillid);
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_POSBillHold.TableName);

			if (reportDataSet.v_POSBillHold.Rows.Count == 0)
				throw new BLLException("No records found for supplied value.");

			LoadOtherTables(reportDataSet, holdPosbillid);
			return reportDataSet;
		}

		/// <summary>
		/// The holdPOSbillid argument is replaced by the header row's own id. The header query
		/// already filtered the table to that same value.
		/// </summary>
		void LoadOtherTables(HoldPosBillDocumentData reportDataSet, int holdPOSbillid)
		{
			string sql = "";
			string LpCardNo = "";
			int terminalId = 0;
			string Customerid="";
			string posMode="";
			//**Note-
			//If you wish to further customize the bill by loading more tables or deciding to use stored procedures then the component only requires the loaded data to be
			//returned in a dataset. It is not tied to this custom data loader anyway.
			//Getting Holdpos billid
			holdPOSbillid = reportDataSet.v_POSBillHold.Rows[0]["POSBillHoldId"].ToInt();
			// CustomerId and LPCardNo fall back to empty strings, which skip the customer and card
			// queries further down.
			Customerid = DBValueToCLRConverter.ToString(reportDataSet.v_POSBillHold.Rows[0]["CustomerId"], "");
			LpCardNo = DBValueToCLRConverter.ToString(reportDataSet.v_POSBillHold.Rows[0]["LPCardNo"], "");
			// This assignment is what makes Get_PrintedCopiesCount usable.
			_printedCopiesCount = reportDataSet.v_POSBillHold.Rows[0]["NoOfPrints"].ToInt();
			terminalId = reportDataSet.v_POSBillHold.Rows[0]["TerminalId"].ToInt();
			posMode = DBValueToCLRConverter.ToString(reportDataSet.v_POSBillHold.Rows[0]["POSMODE"], "P");

			//Getting POSHoldBill
			sql = string.Format(@"SELECT * FROM v_POSBillHold Where POSBillHoldId = {0}", holdPOSbillid);
			// Refills v_POSBillHold by the same id after the header values above have been read.
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_POSBillHold.TableName);

			//Getting POSHoldBillDetails
			sql = string.Format(@"SELECT * FROM v_POSBillItemHold WHERE POSBillHoldId = {0}", holdPOSbillid);
			// Line items of the held bill.
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_POSBillItemHold.TableName);

			//Getting Item
			sql = string.Format(@"SELECT * FROM v_Report_Item WHERE ItemId in (SELECT ItemId FROM POSBillItemHold WHERE POSBillHoldId = {0})", holdPOSbillid);
			// Item rows for the bill's lines. The subquery reads the POSBillItemHold table, not
			// the v_POSBillItemHold view.
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_Item.TableName);

			sql = string.Format(@"SELECT DISTINCT * FROM v_Report_ItemGroup WHERE  ArticleId IN (SELECT ArticleId FROM v_Report_Item i, POSBillItemHold pbi WHERE i.ItemId = pbi.ItemId AND pbi.POSBillHoldId = {0})", holdPOSbillid);
			// Item groups of those items' articles; DISTINCT drops repeated rows when items share
			// an article.
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_ItemGroup.TableName);

			//Getting Customer
			if (!string.IsNullOrEmpty(Customerid))
			{
				// The customer id is a string, so it is quoted, with single quotes doubled.
				sql = string.Format(@"SELECT * FROM v_Customer Where CustomerId = '{0}'", Customerid.Replace("'", "''"));
				DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Customer.TableName);
			}
			//Getting LoyaltyPointsCard
			if (!string.IsNullOrEmpty(LpCardNo))
			{
				// The card number is quoted the same way as the customer id.
				sql = string.Format(@"SELECT * FROM v_LPCard Where CardNo = '{0}'", LpCardNo.Replace("'", "''"));
				DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_LPCard.TableName);
			}

			//Getting Terminal Info
			sql = string.Format(@"SELECT * FROM v_Terminal WHERE TerminalId = {0}", terminalId);
			// Terminal row for the id read from the header.
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Terminal.TableName);

			//Getting SalesPerson
			sql = string.Format(@"SELECT * FROM v_SalesPerson WHERE SalesPersonId in (SELECT SalesPersonId FROM v_POSBillItemHold WHERE posbillholdid = {0})", holdPOSbillid);
			// Each sales person appearing on any line, with one row per person even when several
			// lines share a person, because the filter is an IN subquery.
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_SalesPerson.TableName);
		}

		/// <summary>
		/// Any entry with the key counts, even one with an empty value.
		/// </summary>
		bool IsAlternatePathDefined(string reportName)
		{
            // This function is used to Load the alternative path of a Menu from App.Config, 
            // Can fix menu report layout for one/particular pos event.
            return VeldeBex.AppContext.AppSettings.Settings[reportName] != null;
		}

		/// <summary>
		/// Joins the setting's value to the application path, or returns an empty string when no
		/// entry exists. Path.Combine returns a rooted value unchanged.
		/// </summary>
		string GetAlternatePath(string reportName)
		{
			if (IsAlternatePathDefined(reportName))
				return Path.Combine(VeldeBex.AppContext.ApplicationPath, VeldeBex.AppContext.AppSettings.Settings[reportName].Value);
			else
				return "";
		}
	}
}
