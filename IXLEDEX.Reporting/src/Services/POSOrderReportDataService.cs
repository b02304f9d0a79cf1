/*
 * Builds the data set and chooses the layout for a POS order document. Get_ReportData checks
 * permission through the IReportingModel resolved from Unity, validates the parameter type, and
 * loads the v_Report_POSOrder header by id or by order number. LoadOtherTables then fills order
 * lines, items, item groups, an optional customer, sales people, quantity totals per unit of
 * measure and deposits, and copies of the common tables are appended. Get_ReportDataStructure
 * returns the table set without rows. Get_ReportFilePath picks the layout from an app setting, the
 * terminal's POS order layout or a default file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

using VeldeBex;

using VeldeBex.Core;

using VeldeBex.Security;

using VeldeBex.Reporting;


using NPOS.Types.Reporting;

using NPOS.Types.Reporting.POS;

using IXLEDEX.Security;

using Microsoft.Practices.Unity;

namespace IXLEDEX.Reporting.Services
{
    public class POSOrderReportDataService : NPOSReportDataServiceBase
    {
        /// <summary>
        /// Keyed by parameter type short name, and filled once in the constructor.
        /// </summary>
        Dictionary<string, Type> _supportedParameters;
        IReportParameter _reportParameter;

        /// <summary>
        /// Orders can be looked up either by numeric id or by order number.
        /// </summary>
        public POSOrderReportDataService()
        {
            _supportedParameters = new Dictionary<string, Type>();
            _supportedParameters.Add(typeof(POSOrderDocumentParamId).Name, typeof(POSOrderDocumentParamId));
            _supportedParameters.Add(typeof(POSOrderDocumentParamNo).Name, typeof(POSOrderDocumentParamNo));
        }

        protected override Dictionary<string, Type> Get_SupportedParameters()
        {
            return _supportedParameters;
        }

        protected override DataSet Get_ReportData(IReportParameter reportParameter)
        {

            // Resolved on every call. A refused check throws before any data, common or order, is
            // loaded.
            NPOS.Types.Reporting.IReportingModel ReportingModel = Unity.Instance.Resolve<NPOS.Types.Reporting.IReportingModel>();

            if (!ReportingModel.CanRunReport("POSOrderReport"))
                throw new BLLException("You are not authorized to view this report.");
            //Loading Common Data
            CommonReportData commonReportData = CommonDataLoader.Get("POSORDER");

            // Rejects parameter types not registered in the constructor.
            if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            POSOrderDocumentData reportDataSet = null;

            // Exact type comparisons; a subclass of either parameter type leaves reportDataSet
            // null.
            if (reportParameter.GetType() == typeof(POSOrderDocumentParamId))
                reportDataSet = LoadData(((POSOrderDocumentParamId)reportParameter).POSOrderId);

            if (reportParameter.GetType() == typeof(POSOrderDocumentParamNo))
                reportDataSet = LoadData(((POSOrderDocumentParamNo)reportParameter).POSOrderNo);

            // Reached when a registered name matched but the runtime type did not.
            if (reportDataSet == null)
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            //Merging the tables
            foreach (DataTable dataTable in commonReportData.Tables)
                reportDataSet.Tables.Add(dataTable.Copy()); //Important Note: Variable Number of Data Tables, after filling a dataset

            // Order tables followed by copies of the common tables; copies are needed because a
            // DataTable can belong to only one DataSet.
            return reportDataSet;
        }

        protected override string Get_ReportFilePath(IReportParameter reportParameter, params object[] contextInfo)
        {
            if (!_supportedParameters.ContainsKey(reportParameter.GetType().Name))
                throw new BLLException(string.Format("This service does not support parameter '{0}'", reportParameter.GetType().Name));

            // An app setting keyed "POSOrderReport" takes precedence over the terminal layout.
            if (IsAlternatePathDefined("POSOrderReport"))
            {
                return GetAlternatePath("POSOrderReport");
            }
            else
            {
                // PrintingMode "T" reads from the custom assembly path, and any other mode reads
                // from the report layout path. A layout "Order80" of type "rpt" gives
                // "Order80.rpt".
                if (CurrentTerminal.POSOrderReportSettings.ReportLayout.HasValue)
                {
                    if (CurrentTerminal.POSOrderReportSettings.ReportLayout.PrintingMode == "T") 
                        return Path.Combine(VeldeBex.AppContext.CustomAssemblyPath, CurrentTerminal.POSOrderReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.POSOrderReportSettings.ReportLayout.ReportType);
                    else 
                        return Path.Combine(VeldeBex.AppContext.ReportLayoutPath, CurrentTerminal.POSOrderReportSettings.ReportLayout.LayoutName + "." + CurrentTerminal.POSOrderReportSettings.ReportLayout.ReportType);
                }
                else
                {
                    // Fallback when neither the setting nor a terminal layout is present.
                    return Path.Combine(VeldeBex.AppContext.SystemReportPath, "POSDefaultOrder.rpt");
                }
            }
        }

        /// <summary>
        /// Schema only: an empty POSOrderDocumentData plus copies of a new CommonReportData's
        /// tables, with no query.
        /// </summary>
        protected override DataSet Get_ReportDataStructure()
        {
            //Loading Common Data
            CommonReportData commonReportData = new CommonReportData();

            POSOrderDocumentData reportDataSet = new POSOrderDocumentData();
            foreach (DataTable dataTable in commonReportData.Tables)
                reportDataSet.Tables.Add(dataTable.Copy());
            return reportDataSet;
        }

        /// <summary>
        /// The id is an int, so only digits and an optional minus sign enter the SQL text.
        /// </summary>
        POSOrderDocumentData LoadData(int posOrderId)
        {
            string sql = "";
            POSOrderDocumentData reportDataSet = new POSOrderDocumentData();

            sql = string.Format(@"SELECT * FROM v_Report_POSOrder Where POSOrderId = {0}", posOrderId);

            DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_POSOrder.TableName);

            // Guarantees the Rows[0] reads in LoadOtherTables have a row.
            if (reportDataSet.v_Report_POSOrder.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            LoadOtherTables(reportDataSet, posOrderId);
            return reportDataSet;
        }

        /// <summary>
        /// A null number becomes an empty string, and single quotes are doubled so the value stays
        /// inside the literal; for example, O'12 is sent as 'O''12'.
        /// </summary>
        POSOrderDocumentData LoadData(string posOrderNo)
        {
            string sql = "";
            POSOrderDocumentData reportDataSet = new POSOrderDocumentData();

            sql = string.Format(@"SELECT * FROM v_Report_POSOrder Where OrderNo = '{0}'", (posOrderNo ?? "").Replace("'", "''"));

            DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_POSOrder.TableName);

            if (reportDataSet.v_Report_POSOrder.Rows.Count == 0)
                throw new BLLException("No records found for supplied value.");

            // The related queries are keyed by id, so the id comes from the first header row. If
            // several orders share the number, only the first one's details load.
            int posOrderId = reportDataSet.v_Report_POSOrder.Rows[0]["POSOrderId"].ToInt();

            LoadOtherTables(reportDataSet, posOrderId);

            return reportDataSet;
        }

        /// <summary>
        /// Requires at least one header row. Each query fills its own named table in the dataset,
        /// and the customer query runs only when the header has a customer id.
        /// </summary>
        void LoadOtherTables(POSOrderDocumentData reportDataSet, int posOrderId)
        {

            string sql = "";
            string LpCardNo = "";
            string customerId = "";
            //**Note-
            //If you wish to further customize the bill by loading more tables or deciding to use stored procedures then the component only requires the loaded data to be
            //returned in a dataset. It is not tied to this custom data loader anyway.

            posOrderId = reportDataSet.v_Report_POSOrder.Rows[0]["POSOrderId"].ToInt();//This will same
            // An empty fallback for CustomerId skips the customer query below.
            customerId = DBValueToCLRConverter.ToString(reportDataSet.v_Report_POSOrder.Rows[0]["CustomerId"], "");


            //Getting POSOrderDetails
            sql = string.Format(@"SELECT * FROM v_Report_POSOrderItem Where POSOrderId = {0}", posOrderId);
            // Order lines, by the order id.
            DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_POSOrderItem.TableName);

            //Getting Item
            sql = string.Format(@"SELECT * FROM v_Report_Item WHERE ItemId in (SELECT ItemId FROM v_Report_POSOrderItem WHERE POSOrderId = {0})", posOrderId);
            // Item rows for every item on the order's lines.
            DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_Item.TableName);

            sql = string.Format(@"SELECT DISTINCT * FROM v_Report_ItemGroup WHERE  ArticleId IN (SELECT ArticleId FROM v_Report_Item i, POSOrderItem pbi WHERE i.ItemId = pbi.ItemId AND pbi.POSOrderId = {0})", posOrderId);
            // Item groups of those items' articles. The subquery joins the POSOrderItem table, not
            // the v_Report_POSOrderItem view, and DISTINCT drops repeated rows.
            DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_ItemGroup.TableName);

            //Getting Customer
            if (!string.IsNullOrEmpty(customerId))
            {
                // The customer id is quoted, with single quotes doubled.
                sql = string.Format(@"SELECT * FROM v_Customer Where CustomerId = '{0}'", customerId.Replace("'", "''"));
                DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Customer.TableName);
            }

            //Getting SalesPerson
            sql = string.Format(@"SELECT * FROM v_SalesPerson WHERE SalesPersonId in (SELECT SalesPersonId FROM POSOrderItem WHERE POSOrderId = {0})", posOrderId);
            // Every sales person on any line, one row each because of the IN subquery.
            DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_SalesPerson.TableName);

            sql = string.Format(@"SELECT TOP 1 * FROM v_SalesPerson WHERE SalesPersonId in (SELECT DISTINCT SalesPersonId FROM POSOrderItem WHERE POSOrderId = {0})", posOrderId);
            // TOP 1 has no ORDER BY, so when an order has several sales people the database
            // decides which single row fills DistinctSalesPerson.
            DAL.LoadDataSet(sql, reportDataSet, reportDataSet.DistinctSalesPerson.TableName);

            // Sales and returns are split by the sign of Qty per UOM, so for quantities 3, -2 and
            // 1 the result is SaleQty 4 and ReturnQty 2. The filter uses POSOrderId with the order
            // id.
            sql = string.Format(@"SELECT i.UOM, COUNT(pbi.ItemId) as ItemCount, SUM(CASE WHEN pbi.Qty > 0 THEN pbi.Qty ELSE 0 END) SaleQty, SUM(cASE WHEN pbi.Qty < 0 THEN Abs(pbi.Qty) ELSE 0 END) ReturnQty FROM v_Report_POSOrderItem pbi, v_Report_Item i WHERE pbi.POSOrderId = {0} and pbi.ItemId = i.ItemId GROUP BY UOM", posOrderId);
            // ItemCount counts the lines per UOM, including return lines, so the three lines in
            // the example give ItemCount 3. Lines whose item has no v_Report_Item row drop out of
            // the join.
            DAL.LoadDataSet(sql, reportDataSet, reportDataSet.UOMWiseCounts.TableName);

            //Getting LoyaltyPointsCard
            if (!string.IsNullOrEmpty(LpCardNo))
            {
                sql = string.Format(@"SELECT * FROM v_LPCard Where CardNo = '{0}'", LpCardNo.Replace("'", "''"));
                DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_LPCard.TableName);
            }
            //Getting Deposit
            sql = string.Format(@"select * from v_Report_POSOrder_Deposit WHERE POSOrderId = {0} ", posOrderId);
            // Deposit rows recorded against the order.
            DAL.LoadDataSet(sql, reportDataSet, reportDataSet.v_Report_POSOrder_Deposit.TableName);


        }

        /// <summary>
        /// Any entry with the key counts, whatever its value.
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
