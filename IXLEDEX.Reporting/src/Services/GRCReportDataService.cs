/*
 * Builds the data set and picks the layout file for a goods-receive document report.
 * Get_ReportData checks the parameter type against _supportedParameters and loads the v_GRCDoc
 * header, either by id or by document number, through one of the LoadData overloads.
 * LoadOtherTables then fills the related tables, keyed by values from the first header row, and
 * copies of the common report tables are appended. Get_ReportDataStructure gives the table shape
 * without querying, and Get_ReportFilePath chooses between an app setting, the terminal's GRC
 * layout and a default file.
 */
using System;
using System.Collections.Generic;
using System.Data;

using VeldeBex;

using VeldeBex.Core;

using VeldeBex.Reporting;
using System.IO;

using NPOS.Types.Reporting;
using NPOS.Types.Reporting.BackOffice.GRC;
using Types = NPOS.Types;


namespace IXLEDEX.Reporting.Services
{
	/// <summary>
	/// Keeps no per-request state, so each Get_ReportData call builds a new dataset.
	/// </summary>
	public class GRCReportDataService : NPOSReportDataServiceBase
	{

		/// <summary>
		/// Keys are the parameter types' short names. A type from another namespace with the same
		/// short name passes the key checks, matches neither typeof test in Get_ReportData, and
		/// ends at the null check there.
		/// </summary>
		Dictionary<string, Type> _supportedParameters;

		public GRCReportDataService()
		{
			_supportedParameters = new Dictionary<string, Type>();
			// Dictionary.Add throws on a duplicate key, so each parameter type can be registered
			// only once.
			_supportedParameters.Add(typeof (GRCDocumentParamId).Name, typeof(Types.Reporting.BackOffice.GRC.GRCDocumentParamId));
			_supportedParameters.Add(typeof (GRCDocumentParamDocNo).Name, typeof(Types.Reporting.BackOffice.GRC.GRCDocumentParamDocNo));
		}

		protected override Dictionary<string, Type> Get_SupportedParameters()
		{
			return _supportedParameters;
		}

		protected override DataSet Get_ReportData(IReportParameter reportParameter)
		{
			//Loading Common Data
			CommonReportData commonReportData = CommonDataLoader.Get("GoodsReceive");

			// Rejects parameter types not registered in the constructor before any document query
			// runs.
			if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
				throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

			GRCDocumentData reportDataSet = null;

			// These are exact type comparisons, so a subclass of either parameter type leaves
			// reportDataSet null.
			if (reportParameter.GetType() == typeof(GRCDocumentParamId))
				reportDataSet = LoadData(((GRCDocumentParamId)reportParameter).GRCId);

			if (reportParameter.GetType() == typeof(GRCDocumentParamDocNo))
				reportDataSet = LoadData(((GRCDocumentParamDocNo)reportParameter).GRCDocNo);

			// Reached when the name matched a key but the runtime type matched neither test above.
			if (reportDataSet == null)
				throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

			//Merging the tables
			foreach (DataTable dataTable in commonReportData.Tables)
				reportDataSet.Tables.Add(dataTable.Copy()); //Important Note: Variable Number of Data Tables, after filling a dataset

			// The result holds the GRC tables followed by copies of each common table. Copies are
			// added because a DataTable already owned by one DataSet cannot be added to another.
			return reportDataSet;
		}

		protected override string Get_ReportFilePath(IReportParameter reportParameter, params object[] contextInfo)
		{
			if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
				throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

			// An app setting keyed "GRC" takes precedence over the terminal layout.
			if (IsAlternatePathDefined("GRC"))
			{
				return GetAlternatePath("GRC");
			}
			else
			{
				// PrintingMode "T" reads the file from the custom assembly path, and any other
				// mode reads it from the report layout path. The file name is LayoutName, a dot,
				// then ReportType, so a layout "GRCA4" of type "rpt" gives "GRCA4.rpt".
				if (CurrentTerminal.GRCReportSettings.ReportLayout.HasValue)
				{
                    if (CurrentTerminal.GRCReportSettings.ReportLayout.PrintingMode == "T") 
                        return Path.Combine(VeldeBex.AppContext.CustomAssemblyPath, CurrentTerminal.GRCReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.GRCReportSettings.ReportLayout.ReportType);
                    else 
                        return Path.Combine(VeldeBex.AppContext.ReportLayoutPath, CurrentTerminal.GRCReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.GRCReportSettings.ReportLayout.ReportType);
				}
				else
				{
					// Fallback when neither the setting nor a terminal layout is present.
					return Path.Combine(VeldeBex.AppContext.SystemReportPath, "GRCDefaultDocument.rpt");
				}
			}
		}

		/// <summary>
		/// Returns the schema only: an empty GRCDocumentData plus copies of the tables of a newly
		/// constructed CommonReportData, with no database query.
		/// </summary>
		protected override DataSet Get_ReportDataStructure()
		{
			//Loading Common Data
			CommonReportData commonReportData = new CommonReportData();

			GRCDocumentData reportDataSet  = new GRCDocumentData();
			foreach (DataTable dataTable in commonReportData.Tables)
				reportDataSet.Tables.Add(dataTable.Copy());
			return reportDataSet;
		}

		/// <summary>
		/// The id is an int, so formatting it into the SQL text yields only digits and an optional
		/// minus sign.
		/// </summary>
		GRCDocumentData LoadData(int grcDocId)
		{
			string sql = "";
			GRCDocumentData reportDataSet = new GRCDocumentData();

			sql = string.Format(@"SELECT * FROM v_GRCDoc WHERE GRCDocId = {0}", grcDocId);

			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_GRCDoc.TableName);

			// Needed because LoadOtherTables reads Rows[0] without checking the row count.
			if (reportDataSet.v_GRCDoc.Rows.Count == 0)
				throw new BLLException("No records found for supplied value.");

			LoadOtherTables(reportDataSet, grcDocId);
			return reportDataSet;
		}

		/// <summary>
		/// A null number becomes an empty string, and each single quote is doubled so it stays
		/// inside the SQL literal; for example, AB'1 is sent as 'AB''1'.
		/// </summary>
		GRCDocumentData LoadData(string grcDocNo)
		{
			string sql = "";
			GRCDocumentData reportDataSet = new GRCDocumentData();

			sql = string.Format(@"SELECT * FROM v_GRCDoc WHERE DocNo = '{0}'", (grcDocNo ?? "").Replace("'", "''"));

			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_GRCDoc.TableName);

			if (reportDataSet.v_GRCDoc.Rows.Count == 0)
				throw new BLLException("No records found for supplied value.");

			// The related tables are keyed by id, so the id is read back from the header. If
			// several headers share the number, only the first row's id is used.
			int grcDocId = reportDataSet.v_GRCDoc.Rows[0]["GRCDocId"].ToInt();

			LoadOtherTables(reportDataSet, grcDocId);

			return reportDataSet;
		}

		/// <summary>
		/// Requires at least one v_GRCDoc row. It reads the stock point and replenishment source
		/// ids from the first row, then each query fills its own named table in the dataset.
		/// </summary>
		void LoadOtherTables(GRCDocumentData reportDataSet, int grcDocId)
		{
			string sql = "";
			int receiveStockPointId = 0;
			int storeReplnSourceId = 0;
			//**Note-
			//If you wish to further customize the bill by loading more tables or deciding to use stored procedures then the component only requires the loaded data to be
			//returned in a dataset. It is not tied to this custom data loader anyway.

			receiveStockPointId=reportDataSet.v_GRCDoc.Rows[0]["ReceiveStockPointId"].ToInt();
			storeReplnSourceId=reportDataSet.v_GRCDoc.Rows[0]["StoreReplnSourceId"].ToInt();

			//Getting grcItem items
			sql = string.Format(@"SELECT * FROM v_GRCItem WHERE GRCDocId = {0}", grcDocId);
			// Line items of the document, by document id.
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_GRCItem.TableName);

			//Getting StoreReplnSource
			sql = string.Format(@"SELECT * FROM v_StoreReplnSource Where StoreReplnSourceId = {0}", storeReplnSourceId);
			// Source row for the id taken from the header.
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_StoreReplnSource.TableName);

			//Getting ReceiveStockPoint
			sql = string.Format(@"SELECT * FROM v_StockPoint Where StockPointId = {0}", receiveStockPointId);
			// Receiving stock point row for the id taken from the header.
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_StockPoint.TableName);

			//Getting ItemGroup
			sql = string.Format(@"SELECT DISTINCT * FROM v_Report_ItemGroup WHERE ArticleId IN (SELECT ArticleId FROM v_Report_Item i, v_GRCItem tranDetail WHERE i.ItemId = tranDetail.ItemId AND tranDetail.GRCDocId = {0})", grcDocId);
			// Item groups of the articles behind this document's items; DISTINCT drops repeated
			// rows when several items share an article.
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_ItemGroup.TableName);

			//Getting Item
			sql = string.Format(@"SELECT * FROM v_Report_Item WHERE ItemId in (SELECT ItemId FROM v_GRCItem WHERE GRCDocId = {0})",grcDocId );
			// Item rows for every item on the document's lines.
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_Item.TableName);
		}

		/// <summary>
		/// True for any entry with this key, whatever its value.
		/// </summary>
		bool IsAlternatePathDefined(string reportName)
		{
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
