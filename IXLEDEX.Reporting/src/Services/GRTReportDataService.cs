/*
 * Builds the data set and chooses the layout file for printing one GRT document, found either by
 * numeric id or by document number. Get_ReportData checks the parameter type against the map
 * filled in the constructor. It then takes rows from a stored procedure when the report is
 * configured that way, or otherwise from a chain of view queries run by LoadData and
 * LoadOtherTables. The common report tables are copied onto the result on each path that returns.
 * Get_ReportFilePath picks the layout from an application setting first, then from the terminal's
 * GRT layout, then from a built-in default.
 */
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Reporting;
using IXLEDEX.Reporting.DataAccess;
using NPOS.Types.Reporting;
using NPOS.Types.Reporting.BackOffice.GRT;
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeBex.CrystalReports13.Infrastructure;
using System.Data;
using System.IO;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Reporting.Services
{
    public class GRTReportDataService : NPOSReportDataServiceBase
    {
        /// <summary>
        /// Maps each accepted parameter type's simple name to the type. The public overrides reject
        /// any parameter whose runtime type name is not a key here, so a new parameter class must
        /// be added in the constructor and also handled in Get_ReportData. Add throws if two
        /// registered types share a simple name.
        /// </summary>
        private Dictionary<string, Type> _supportedParameters;

        public GRTReportDataService()
        {
            _supportedParameters = new Dictionary<string, Type>();
            _supportedParameters.Add(typeof(GRTDocumentParamId).Name, typeof(GRTDocumentParamId));
            _supportedParameters.Add(typeof(GRTDocumentParamDocNo).Name, typeof(GRTDocumentParamDocNo));
        }

        protected override Dictionary<string, Type> Get_SupportedParameters()
        {
            return _supportedParameters;
        }

        /// <summary>
        /// The parameter check comes first. If the report is configured as custom or
        /// procedure-based, data comes from a stored procedure; otherwise it comes from direct view
        /// queries chosen by the parameter's exact runtime type.
        /// </summary>
        protected override DataSet Get_ReportData(IReportParameter reportParameter)
        {
            DataSet reportDocument = null;

            // The common tables are fetched under the key "GRT" before the parameter is validated,
            // so an unsupported parameter still causes this load.
            CommonReportData commonData = CommonDataLoader.Get("GRT");

            if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            if (IsLayoutBased("GRTReport"))
            {
            }

            // Custom and plain stored-procedure reports make the same call with the same report
            // key; only the condition that routes them here differs.
            if (IsCustomSP("GRTReport"))
            {
                reportDocument = Get_ReportDataFromSP("GRTReport", reportParameter);
            }

            else
            {
                if (IsSPBased("GRTReport"))
                {
                    reportDocument = Get_ReportDataFromSP("GRTReport", reportParameter);
                }
                else
                {
                    // Types are compared with ==, so only the exact registered classes match these
                    // branches.
                    if (reportParameter.GetType() == typeof(GRTDocumentParamId))
                        reportDocument = LoadData(
                            ((GRTDocumentParamId)reportParameter).GRTId);

                    if (reportParameter.GetType() == typeof(GRTDocumentParamDocNo))
                        reportDocument = LoadData(
                            ((GRTDocumentParamDocNo)reportParameter).GRTDocNo);

                    // Reached when the name check passed but neither exact-type branch produced a
                    // data set.
                    if (reportDocument == null)
                        throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));
                }
            }

            // Copy() is required because a DataTable can belong to only one DataSet, and the
            // loaded common tables already belong to commonData.
            foreach (var dataTable in commonData.Tables)
                reportDocument.Tables.Add(
                    ((DataTable)dataTable).Copy());

            return reportDocument;
        }

        /// <summary>
        /// Resolution order is: an application setting named "GRTReport", then the terminal's
        /// configured layout, then the system default file.
        /// </summary>
        protected override string Get_ReportFilePath(IReportParameter reportParameter, params object[] contextInfo)
        {
            if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            if (IsAlternatePathDefined("GRTReport"))
            {
                return GetAlternatePath("GRTReport");
            }
            else
            {
                if (CurrentTerminal.GRTReportSettings.ReportLayout.HasValue)
                {
                    // With PrintingMode "T" the file is looked up under CustomAssemblyPath,
                    // otherwise under ReportLayoutPath. For example, LayoutName "GRTSlip" and
                    // ReportType "rpt" give the file name "GRTSlip.rpt".
                    if (CurrentTerminal.GRTReportSettings.ReportLayout.PrintingMode == "T")
                        return Path.Combine(AppContext.CustomAssemblyPath, CurrentTerminal.GRTReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.GRTReportSettings.ReportLayout.ReportType);
                    else
                        return Path.Combine(AppContext.ReportLayoutPath, CurrentTerminal.GRTReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.GRTReportSettings.ReportLayout.ReportType);
                }
                else
                {
                    // Used when the terminal has no GRT layout configured.
                    return Path.Combine(AppContext.SystemReportPath, "GRTDefaultDocument.rpt");
                }
            }
        }

        /// <summary>
        /// Returns only the schema: an empty typed GRT set plus freshly constructed common tables,
        /// with no database access.
        /// </summary>
        protected override DataSet Get_ReportDataStructure()
        {
            CommonReportData defaultData = new CommonReportData();
            GRTDocumentData ds = new GRTDocumentData();

            foreach (var dt in defaultData.Tables)
                ds.Tables.Add(((DataTable)dt).Copy());

            return ds;
        }

        /// <summary>
        /// Id path. If the header view returns no row, a BLLException is thrown before any
        /// supporting table is queried.
        /// </summary>
        private GRTDocumentData LoadData(int grtDocId)
        {
            string strSQL = "";

            GRTDocumentData reportDataSet = new GRTDocumentData();

            // Retrieve the report data to be printed from database based on parameter passed.
            strSQL = string.Format("SELECT * FROM v_Report_GRTDoc WHERE GRTDocId = {0}",
                grtDocId);
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_Report_GRTDoc.TableName);

            if (reportDataSet.v_Report_GRTDoc.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            // Report data is loaded from main table, now load the other tables required for data
            LoadOtherTables(reportDataSet, grtDocId);

            return reportDataSet;
        }

        private GRTDocumentData LoadData(string grtDocNo)
        {
            string strSQL = "";

            GRTDocumentData reportDataSet = new GRTDocumentData();

            // Retrieve the report data to be printed from database based on parameter passed.
            strSQL = string.Format("SELECT * FROM v_Report_GRTDoc WHERE DocNo = '{0}'",
                (grtDocNo ?? "").Replace("'", "''"));
            // Single quotes in the number are doubled so the value stays inside the SQL literal;
            // for example, A'17 becomes 'A''17'. A null number is searched as an empty string.
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_Report_GRTDoc.TableName);

            if (reportDataSet.v_Report_GRTDoc.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            // load supporting information
            int grtDocId = DBValueToCLRConverter.ToInt(
                            reportDataSet.v_Report_GRTDoc.Rows[0]["GRTDocId"], 0);

            // The id read from the first matching header row drives every supporting query; if
            // several headers share the number, only the first one is followed.
            LoadOtherTables(reportDataSet, grtDocId);

            return reportDataSet;
        }

        /// <summary>
        /// Fills the supporting tables for one GRT document. It needs the header row already loaded
        /// into v_Report_GRTDoc, because the stock point and source ids are read from Rows[0]
        /// before any query runs.
        /// </summary>
        private void LoadOtherTables(GRTDocumentData reportDataSet, int grtDocId)
        {
            string strSQL = "";
            int outStockPointId = 0;
            int storeStockSourceId = 0;
            int packetDestinationStoreReplnSourceId = 0;

            // The second argument, 0, is the converter's fallback value; when it is used, the
            // stock point and source lookups below run with id 0.
            outStockPointId = DBValueToCLRConverter.ToInt(
                                reportDataSet.v_Report_GRTDoc.Rows[0]["OutStockPointId"], 0);

            storeStockSourceId = DBValueToCLRConverter.ToInt(
                                    reportDataSet.v_Report_GRTDoc.Rows[0]["StoreReplnSourceId"], 0);


            //Get the item details associated with the bill
            strSQL = string.Format("SELECT * FROM v_Report_GRTItem WHERE GRTDocId = {0}",
                grtDocId);
            // Items must be loaded before the packet source loop below, because that loop reads
            // its ids from this table.
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_Report_GRTItem.TableName);

            //Get the Charges associated with the bill
            strSQL = string.Format("SELECT * FROM v_Report_GRTCharge WHERE GRTDocId = {0}",
                grtDocId);
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_Report_GRTCharge.TableName);

            //Get the item charges associated with the bill
            strSQL = string.Format("SELECT * FROM v_Report_GRTChargeItem Where GRTDocId = {0}",
                grtDocId);
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_Report_GRTChargeItem.TableName);

            //Get the doc source associated with the bill
            strSQL = string.Format("SELECT * FROM v_StoreReplnSource Where StoreReplnSourceId = {0}",
                storeStockSourceId);
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_StoreReplnSource.TableName);

            DataView m_dataview = new DataView(reportDataSet.v_Report_GRTItem);
            // ToTable with distinct set to true keeps one row per Packet_StoreReplnSourceId value.
            // For example, items with ids 5, 5 and 7 lead to two lookups, one for 5 and one for 7.
            DataTable distinctValues = m_dataview.ToTable(true, new string[] { "Packet_StoreReplnSourceId" });

            foreach (DataRow dr in distinctValues.Rows)
            {
                packetDestinationStoreReplnSourceId = DBValueToCLRConverter.ToInt(
                                    dr["Packet_StoreReplnSourceId"], 0);
                //Get the doc source associated with the bill
                strSQL = string.Format("SELECT * FROM v_StoreReplnSource Where StoreReplnSourceId = {0}",
                    packetDestinationStoreReplnSourceId);
                // Each distinct id issues its own query into the same packet destination table.
                DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_PakcetDestinationSource.TableName);
            }

            //Get the stock point associated with the bill
            strSQL = string.Format("SELECT * FROM v_StockPoint Where StockPointId = {0}",
                outStockPointId);
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_StockPoint.TableName);

            strSQL = string.Format("SELECT DISTINCT * FROM v_Report_ItemGroup " +
                "WHERE ArticleId IN (SELECT ArticleId FROM v_Report_Item i, v_Report_GRTItem tranDetail " +
                "WHERE i.ItemId = tranDetail.ItemId AND tranDetail.GRTDocId = {0})",
                grtDocId);
            // Item groups are reached through the articles of this document's items; DISTINCT
            // drops repeated group rows when several items share an article.
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_Report_ItemGroup.TableName);

            // Load the valid item mappings (pre-filtered in the view) - only item, size & itemfgqty required here
            strSQL = string.Format("SELECT * FROM v_Report_Item " +
                "WHERE ItemId in (SELECT ItemId FROM v_Report_GRTItem WHERE GRTDocId = {0})",
                grtDocId);
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_Report_Item.TableName);

            // Load all the charges of the bill by merging Charge table & ChargeItem table to create one charges table with proper charge amounts
            strSQL = string.Format("SELECT * FROM v_Report_Charge " +
                "Where ChargeId in (SELECT ChargeId FROM v_Report_GRTCharge WHERE GRTDocId = {0} " +
                "UNION ALL SELECT ChargeId FROM v_Report_GRTChargeItem WHERE GRTDocId = {0})",
                grtDocId);
            // Because the UNION ALL sits inside IN, a charge id used at both document and item
            // level does not repeat the v_Report_Charge rows.
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_Report_Charge.TableName);

            //Load the tax data
            strSQL = string.Format("SELECT * FROM v_Report_GrtTax WHERE GRTDocId = {0}",
                grtDocId);
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_Report_GrtTax.TableName);

            //Load charge summary          
            strSQL = $"SELECT * FROM v_Report_GRTGSTChargeSummary WHERE GRTDocId = {grtDocId}";
            // This query uses an interpolated string, but grtDocId is an int just as in the
            // formatted queries above.
            DAL.LoadDataSet(strSQL, reportDataSet, reportDataSet.v_Report_GRTGSTChargeSummary.TableName);
        }

        /// <summary>
        /// Only the presence of a setting under the report name is tested here, not its value; a
        /// present entry overrides all terminal layout logic.
        /// </summary>
        private bool IsAlternatePathDefined(string reportName)
        {
            return AppContext.AppSettings.Settings[reportName] != null;
        }

        /// <summary>
        /// The setting value is combined with ApplicationPath; Path.Combine returns the value
        /// unchanged if it is already rooted. The empty string is returned only when no such
        /// setting exists.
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
