/*
 * Builds the data set for a packet document and chooses the report file that prints it.
 * Get_ReportData accepts a packet id or a packet number. The number overload first reads the
 * header to find the id, and both overloads then pass that id to LoadOtherTables. LoadOtherTables
 * loads the packet items, their item groups and items, the outgoing stock point and the store
 * replenishment source. The common tables for Packet are copied into the result last.
 * Get_ReportDataStructure gives the same tables empty, and Get_ReportFilePath tries an app
 * setting, then the terminal layout, then a default file.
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

using NPOS.Types.Reporting.BackOffice.Packet;

namespace IXLEDEX.Reporting.Services
{
	public class PacketDocumentDataService : NPOSReportDataServiceBase
	{
		int? _printedCopiesCount;
		/// <summary>
		/// Simple type name to type; only the two packet parameter types from the constructor pass
		/// the checks.
		/// </summary>
		Dictionary<string, Type> _supportedParameters;

		#region Constructor

		public PacketDocumentDataService()
		{
			_printedCopiesCount = null;
			_supportedParameters = new Dictionary<string, Type>();

			_supportedParameters.Add(typeof(PacketDocumentParamId).Name, typeof(PacketDocumentParamId));
			_supportedParameters.Add(typeof(PacketDocumentParamDocNo).Name, typeof(PacketDocumentParamDocNo));
		}

		#endregion

		protected override Dictionary<string, Type> Get_SupportedParameters()
		{
			return _supportedParameters;
		}

		protected override DataSet Get_ReportData(IReportParameter reportParameter)
		{
			CommonReportData commonReportDataDataSet = CommonDataLoader.Get("Packet");

			// Unsupported parameter types end in a BLLException here, after the common data has
			// been fetched.
			if (_supportedParameters.ContainsKey(reportParameter.GetType().Name) == false)
				throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

			PacketDocumentData reportDataSet = null;

			// An id parameter goes to the int overload and a document number to the string
			// overload.
			if (reportParameter.GetType() == typeof(PacketDocumentParamId))
				reportDataSet = LoadData(((PacketDocumentParamId)reportParameter).PacketDocumentId);

			if (reportParameter.GetType() == typeof(PacketDocumentParamDocNo))
				reportDataSet = LoadData(((PacketDocumentParamDocNo)reportParameter).PacketDocNo);

			//2. Merge all other tables from CommonReportData to PacketDocumentData			
			if (reportDataSet == null)
				throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

			// Copies are added because a table owned by the common set cannot join a second
			// DataSet.
			foreach (DataTable table in commonReportDataDataSet.Tables)
				reportDataSet.Tables.Add(table.Copy());

			return reportDataSet;
		}

		protected override string Get_ReportFilePath(IReportParameter reportParameter, params object[] contextInfo)
		{
			if (_supportedParameters.ContainsKey(reportParameter.GetType().Name) == false)
				throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

			// An app setting keyed PacketReport wins. Otherwise the terminal's layout, named
			// LayoutName.ReportType under the report layout path, is used when set, and
			// PacketDocumentDefault.rpt under the system report path when not.
			if (IsAlternatePathDefined("PacketReport"))
			{
				return GetAlternatePath("PacketReport");
			}
			else
			{
				//pick layout
				if (CurrentTerminal.PacketReportSettings.ReportLayout.HasValue)
				{
					return Path.Combine(AppContext.ReportLayoutPath, CurrentTerminal.PacketReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.PacketReportSettings.ReportLayout.ReportType);
				}
				else
				{
					return Path.Combine(AppContext.SystemReportPath, "PacketDocumentDefault.rpt");
				}
			}
		}

		protected override DataSet Get_ReportDataStructure()
		{
			//1. Load CommonReportData
			CommonReportData commonReportDataDataSet = new CommonReportData();

			//2. Merge all other tables from CommonReportData to PacketDocumentData
			PacketDocumentData reportDataSet = new PacketDocumentData();

			foreach (DataTable table in commonReportDataDataSet.Tables)
				reportDataSet.Tables.Add(table.Copy());

			return reportDataSet;
		}

		PacketDocumentData LoadData(int packetDocId)
		{
			string sql = "";
			PacketDocumentData reportDataSet = new PacketDocumentData();

			// The id is formatted into the query as an int.
			sql = string.Format("SELECT * FROM v_Report_PacketDoc WHERE PacketId = {0}", packetDocId);
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_PacketDoc.TableName);

			// Both overloads stop with a BLLException when the header view has no row, so
			// LoadOtherTables can read Rows[0].
			if (reportDataSet.v_Report_PacketDoc.Rows.Count == 0)
				throw new BLLException("No records found for supplied value.");

			LoadOtherTables(reportDataSet, packetDocId);

			return reportDataSet;
		}

		PacketDocumentData LoadData(string packetNo)
		{
			string sql = "";
			PacketDocumentData reportDataSet = new PacketDocumentData();

			// Quotes in the packet number are doubled to keep it inside the SQL literal; a null
			// number becomes empty.
			sql = string.Format("SELECT * FROM v_Report_PacketDoc WHERE PacketNo = '{0}'", (packetNo ?? "").Replace("'", "''"));
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_PacketDoc.TableName);

			if (reportDataSet.v_Report_PacketDoc.Rows.Count == 0)
				throw new BLLException("No records found for supplied value.");

			// The header's PacketId, with 0 as the converter fallback, becomes the key for every
			// detail query, so loading by number or by id fills the same detail tables.
			int PacketId = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_PacketDoc.Rows[0]["PacketId"], 0);
			LoadOtherTables(reportDataSet, PacketId);

			return reportDataSet;
		}

		bool IsAlternatePathDefined(string reportName)
		{
			return (AppContext.AppSettings.Settings[reportName] != null);
		}

		string GetAlternatePath(string reportName)
		{
			// Combines the setting value with the application path; Path.Combine returns an
			// absolute setting value unchanged.
			if (IsAlternatePathDefined(reportName))
				return Path.Combine(AppContext.ApplicationPath, AppContext.AppSettings.Settings[reportName].Value);
			else
				return "";
		}

		/// <summary>
		/// Loads the detail tables for one packet; the header table must already hold at least one
		/// row.
		/// </summary>
		void LoadOtherTables(PacketDocumentData reportDataSet, int packetDocId)
		{
			string sql = "";
			int outStockPointId = 0;
			int storeReplnSourceId = 0;

			// Both ids come from the first header row with 0 as the fallback, and a 0 reaches the
			// stock point and replenishment source queries unchanged.
			outStockPointId = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_PacketDoc.Rows[0]["OutStockPointId"], 0);
			storeReplnSourceId = DBValueToCLRConverter.ToInt(reportDataSet.v_Report_PacketDoc.Rows[0]["StoreReplnSourceId"], 0);
			

			//1. Load v_Report_PacketItem
			sql = string.Format("SELECT * FROM v_Report_PacketItem WHERE PacketDocId = {0}", packetDocId);
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_PacketItem.TableName);
			
			//2. Load [v_Report_ItemGroup]	
			sql = string.Format("SELECT DISTINCT * FROM v_Report_ItemGroup WHERE ArticleId IN (SELECT ArticleId FROM v_Report_Item i, v_Report_PacketItem tranDetail WHERE i.ItemId = tranDetail.ItemId AND tranDetail.PacketDocId = {0})", packetDocId);
			// Item groups are found through the articles of the packet's items: packet items join
			// items on ItemId to yield ArticleIds, and DISTINCT drops repeated rows.
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_ItemGroup.TableName);
			
			//4. Load [v_Report_Item]
			sql = string.Format("SELECT * FROM v_Report_Item WHERE ItemId in (SELECT ItemId FROM v_Report_PacketItem WHERE PacketDocId = {0})", packetDocId);
			// Items are limited to those listed in the packet's item rows, the same set the group
			// query walked.
			DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_Item.TableName);

            //5. Load v_StockPoint
            sql = string.Format("SELECT * FROM v_StockPoint Where StockPointId = {0}", outStockPointId);
            // The stock point and replenishment source lookups are each keyed by a single id read
            // from the header.
            DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_StockPoint.TableName);

            //6. Load v_StoreReplnSource
            sql = string.Format("SELECT * FROM v_StoreReplnSource Where StoreReplnSourceId = {0}", storeReplnSourceId);
            DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_StoreReplnSource.TableName);
        }
	}
}
