/*
 * Builds the data set for a customer outstanding report and chooses the report file that renders
 * it. Get_ReportData stores the parameter and checks its type. LoadData then runs a stored
 * procedure for the customer and date range, and LoadOtherTables adds the cashier, customer,
 * terminal and parameter tables. The shared common tables are copied in last. LoadOtherTables
 * reads the parameter from the _reportParameter field, so it works only when reached through
 * Get_ReportData. Get_ReportDataStructure returns the same tables empty, and Get_ReportFilePath
 * prefers a file named in the app settings over the built-in one.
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

using NPOS.Types.Reporting.BackOffice.CustomerOutStanding;

namespace IXLEDEX.Reporting.Services
{
	public class CustomerOutStandingReportDataService : NPOSReportDataServiceBase
	{
		/// <summary>
		/// Maps a parameter type's simple name to the type; the checks below look up by
		/// GetType().Name, so CustomerOutStandingParam is the one type accepted.
		/// </summary>
		Dictionary<string, Type> _supportedParameters;
		/// <summary>
		/// Set at the start of Get_ReportData and read back by LoadOtherTables to fill dtParameter;
		/// it holds the last parameter passed in.
		/// </summary>
		IReportParameter _reportParameter;

		#region Constructor

		public CustomerOutStandingReportDataService()
		{
			_supportedParameters = new Dictionary<string, Type>();

			_supportedParameters.Add(typeof(CustomerOutStandingParam).Name, typeof(CustomerOutStandingParam));
		}

		#endregion

		protected override Dictionary<string, Type> Get_SupportedParameters()
		{
			return _supportedParameters;
		}

		protected override DataSet Get_ReportData(IReportParameter reportParameter)
		{
			_reportParameter = reportParameter;

			
			CommonReportData commonReportDataDataSet = CommonDataLoader.Get("");

			// An unsupported parameter ends in a BLLException before any report query runs, though
			// the common data has already been fetched above.
			if (_supportedParameters.ContainsKey(reportParameter.GetType().Name) == false)
				throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

			CustomerOutStandingDocumentData reportDataSet = null;

			if (reportParameter.GetType() == typeof(CustomerOutStandingParam))
				reportDataSet = LoadData(((CustomerOutStandingParam)reportParameter).CustomerId, ((CustomerOutStandingParam)reportParameter).DateFrom, ((CustomerOutStandingParam)reportParameter).DateTo);

			//2. Merge all other tables from CommonReportData to CustomerOutStandingDocumentData			
			if (reportDataSet == null)
				throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

			// Copy is needed because a DataTable that already belongs to the common set cannot be
			// added to a second DataSet; a name the typed set already uses would also make Add
			// throw.
			foreach (DataTable table in commonReportDataDataSet.Tables)
				reportDataSet.Tables.Add(table.Copy());

			return reportDataSet;
		}

		protected override string Get_ReportFilePath(IReportParameter reportParameter, params object[] contextInfo)
		{
			if (_supportedParameters.ContainsKey(reportParameter.GetType().Name) == false)
				throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

			// An app setting keyed CustomerOutstandingReport overrides the built-in
			// CustomerOutstandingReport.rpt under the system report path.
			if (IsAlternatePathDefined("CustomerOutstandingReport"))
			{
				return GetAlternatePath("CustomerOutstandingReport");
			}
			else
			{
				return Path.Combine(AppContext.SystemReportPath, "CustomerOutstandingReport.rpt");
			}
		}

		protected override DataSet Get_ReportDataStructure()
		{
			//1. Load CommonReportData
			CommonReportData commonReportDataDataSet = new CommonReportData();

			//2. Merge all other tables from CommonReportData to CustomerOutStandingDocumentData
			CustomerOutStandingDocumentData reportDataSet = new CustomerOutStandingDocumentData();

			// Same copy as in Get_ReportData, so the empty structure carries exactly the tables a
			// filled report does.
			foreach (DataTable table in commonReportDataDataSet.Tables)
				reportDataSet.Tables.Add(table.Copy());

			return reportDataSet;
		}

		CustomerOutStandingDocumentData LoadData(string customerId, DateTime dateFrom, DateTime dateTo)
		{
			CustomerOutStandingDocumentData reportDataSet = new CustomerOutStandingDocumentData();

			ReportDataAccess dataAccess = new ReportDataAccess();

			// Both dates are cut to midnight with .Date before going to spGetCustomerOutStanding
			// with the customer id; the first result table feeds the adjusted table and the second
			// the unadjusted one, so the procedure must return at least two.
			DataSet ds = dataAccess.LoadDataSetFromProcedure("spGetCustomerOutStanding", dateFrom.Date, dateTo.Date, customerId);

			Utilities.BuildTypedDataTable(reportDataSet.dtAdjustedCustomerOutStanding, ds.Tables[0]);

			Utilities.BuildTypedDataTable(reportDataSet.dtUnAdjustedCustomerOutStanding, ds.Tables[1]);
			
			// Only the adjusted table is checked; an empty unadjusted table still yields a report.
			if (reportDataSet.dtAdjustedCustomerOutStanding.Rows.Count == 0)
				throw new BLLException("No records found for supplied value.");

			LoadOtherTables(reportDataSet, customerId);

			return reportDataSet;
		}

		/// <summary>
		/// Fills the lookup tables from the loaded rows and copies the report parameter into
		/// dtParameter; it casts _reportParameter to CustomerOutStandingParam.
		/// </summary>
		void LoadOtherTables(CustomerOutStandingDocumentData reportDataSet, string customerId)
		{
			string sql = "";

			int cashierId = 0;
			int terminalId = 0;

			// cashierId will be the same for all entries in this dataset
			// but checking from second item which will be actually an entry and not a summary or anything
			if (reportDataSet.dtAdjustedCustomerOutStanding.Rows.Count > 1)
			{
				// With one row or none, both ids stay 0 and the user and terminal queries below
				// run with 0.
				cashierId = DBValueToCLRConverter.ToInt(reportDataSet.dtAdjustedCustomerOutStanding.Rows[1]["CashierId"], 0);
				terminalId = DBValueToCLRConverter.ToInt(reportDataSet.dtAdjustedCustomerOutStanding.Rows[1]["TerminalId"], 0);
			}

			//1. Load v_AppUser
			sql = string.Format("SELECT * FROM v_AppUser WHERE UserId = {0}", cashierId);
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_AppUser.TableName);

			//2. Load v_Customer	
			sql = string.Format("SELECT * FROM v_Customer WHERE CustomerId = '{0}'", (customerId ?? "").Replace("'", "''"));
			// The query above doubles single quotes in the customer id so it stays inside the
			// quoted SQL literal, and a null id becomes an empty string.
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Customer.TableName);

			//3. Load [v_Terminal]
			sql = string.Format("SELECT * FROM v_Terminal Where TerminalId = {0}", terminalId);
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Terminal.TableName);

			//4. Parameter data
			//dtParameter
			CustomerOutStandingDocumentData.dtParameterDataTable dtParameterDataTable = new CustomerOutStandingDocumentData.dtParameterDataTable();
			// A standalone typed table takes the single row of parameter values and is then merged
			// into the set's own dtParameter.
			CustomerOutStandingDocumentData.dtParameterRow dttParameterRow = dtParameterDataTable.NewdtParameterRow();
			dttParameterRow.CustomerId = ((CustomerOutStandingParam)_reportParameter).CustomerId;
			dttParameterRow.DateFrom = ((CustomerOutStandingParam)_reportParameter).DateFrom;
			dttParameterRow.DateTo = ((CustomerOutStandingParam)_reportParameter).DateTo;
			dtParameterDataTable.AdddtParameterRow(dttParameterRow);

			reportDataSet.dtParameter.Merge(dtParameterDataTable);

		}

		bool IsAlternatePathDefined(string reportName)
		{
			// A setting counts as defined when its key exists, whatever its value.
			return (AppContext.AppSettings.Settings[reportName] != null);
		}

		string GetAlternatePath(string reportName)
		{
			// Path.Combine returns the setting value alone when it is an absolute path, otherwise
			// resolves it against the application path; the empty result is reached only when no
			// setting exists, which Get_ReportFilePath checks first.
			if (IsAlternatePathDefined(reportName))
				return Path.Combine(AppContext.ApplicationPath, AppContext.AppSettings.Settings[reportName].Value);
			else
				return "";
		}
	}
}
