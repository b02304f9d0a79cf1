/*
 * Loads report data from the POS database into DataSets. It offers a raw text query, a stored
 * procedure called with start date, end date and customer parameters, and a fixed metadata query.
 * It also fills two typed report datasets, POS bill and delivery slip, from stored procedures
 * whose result sets are routed to named tables by position. After the POS bill fill, a terminal
 * flag and a loyalty policy decide whether card point rows are also read from a separate web
 * database into the same dataset. Failures in that extra stage are logged and swallowed rather
 * than thrown.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using NPOS.Types.Reporting.POS;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Reporting.DataAccess
{
    public class ReportDataAccess : DataAccessBaseSQL
    {
        /// <summary>
        /// The data command for executing the query.
        /// </summary>
        /// <param name="commandText"></param>
        /// <param name="dataSet"></param>
        /// <param name="tableName"></param>
        public void LoadDataSet(string commandText, DataSet dataSet, string tableName)
        {
            // The table name is wrapped in a one-element array so the first result set loads under
            // that name; commandText runs as raw SQL, so the caller supplies the whole statement.
            POSDB.LoadDataSet(CommandType.Text, commandText, dataSet, new string[] { tableName });
        }

        /// <summary>
        /// Executes the stored procedure & loads the dataset
        /// </summary>
        /// <param name="procedureName"></param>
        /// <param name="parametrs"></param>
        /// <returns></returns>
        public DataSet LoadDataSetFromProcedure(string procedureName, params object[] parametrs)
        {
            // The cast below requires POSDB to hand back a SqlCommand; any other provider's
            // command throws InvalidCastException.
            DbCommand cmd = POSDB.GetStoredProcCommand(procedureName);
            SqlCommand sqlCmd = (SqlCommand)cmd;
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // Timeout is 3600 seconds, one hour.
            sqlCmd.CommandTimeout = 3600;
            // Parameters are taken by position: [0] start date, [1] end date, [2] customer id;
            // fewer than three arguments throw IndexOutOfRangeException, and extra ones are
            // ignored.
            sqlCmd.Parameters.Add(new SqlParameter("@STARTDATE", parametrs[0])).Direction = ParameterDirection.Input;
            sqlCmd.Parameters.Add(new SqlParameter("@ENDDATE", parametrs[1])).Direction = ParameterDirection.Input;
            sqlCmd.Parameters.Add(new SqlParameter("@CUSTOMERID", parametrs[2])).Direction = ParameterDirection.Input;
            return POSDB.ExecuteDataSet(sqlCmd);
        }

        /// <summary>
        /// Gets the meta data.
        /// </summary>
        /// <returns>dataset with meta data.</returns>
        public DataSet GetMetadata()
        {
            // Fixed query with no parameters: every MDTYPE row whose CATEGORY is 'RP'.
            string query = "SELECT * FROM MDTYPE WHERE CATEGORY = 'RP'";

            DbCommand cmd = POSDB.GetSqlStringCommand(query);
            cmd.CommandType = CommandType.Text;
            return POSDB.ExecuteDataSet(cmd);
        }


        /// <summary>
        /// Fills the typed POS bill dataset from one call to spGetPOSBillReportData, which can
        /// return up to 19 result sets, then optionally adds loyalty card point rows from the web
        /// database.
        /// </summary>
        public void LoadPOSBillReportData(POSBillDocumentData reportDataSet, 
            int posBillId, 
            string customerId, 
            string lpCardNo, 
            int stockPointId, 
            int terminalId, 
            string posMode)
        {
            SqlCommand query = new SqlCommand("spGetPOSBillReportData");
            query.CommandTimeout = 3600;
            // A new connection on the main connection string; Fill opens it and closes it again
            // when it starts out closed.
            query.Connection = new SqlConnection(AppContext.ConnectionString);
            query.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter adapter = new SqlDataAdapter(query);           
            query.Parameters.AddWithValue("@POSBillId", posBillId);
            query.Parameters.AddWithValue("@CustomerId", customerId);
            query.Parameters.AddWithValue("@LPCardNo", lpCardNo);
            query.Parameters.AddWithValue("@StockPointId", stockPointId);
            query.Parameters.AddWithValue("@TerminalId", terminalId);
            query.Parameters.AddWithValue("@POSMode", posMode);

            // Fill names unnamed result sets Table, Table1, Table2 and so on in the order the
            // procedure returns them, and these mappings route each one to its typed table, so
            // this list must follow the procedure's result-set order exactly or rows land in the
            // wrong tables.
            adapter.TableMappings.Add("Table", "v_Report_POSBillItem");
            adapter.TableMappings.Add("Table1", "v_Report_POSBillMOP");
            adapter.TableMappings.Add("Table2", "v_Report_POSBillMOPDeno");
            adapter.TableMappings.Add("Table3", "v_Report_POSBillTaxSummary");
            adapter.TableMappings.Add("Table4", "LPRedemptionToken");
            adapter.TableMappings.Add("Table5", "v_POSOrder");
            adapter.TableMappings.Add("Table6", "v_Report_Item");
            adapter.TableMappings.Add("Table7", "v_Report_ItemGroup");
            adapter.TableMappings.Add("Table8", "v_StockPoint");
            adapter.TableMappings.Add("Table9", "v_SalesPerson");
            adapter.TableMappings.Add("Table10", "v_Terminal");
            adapter.TableMappings.Add("Table11", "DistinctSalesPerson");
            adapter.TableMappings.Add("Table12", "UOMWiseCounts");
            adapter.TableMappings.Add("Table13", "v_Report_DeliverySlip");
            adapter.TableMappings.Add("Table14", "v_Report_DeliverySlipItem");
            adapter.TableMappings.Add("Table15", "v_Customer");
            adapter.TableMappings.Add("Table16", "v_LPCard");
            adapter.TableMappings.Add("Table17", "v_Item_Lang");
            adapter.TableMappings.Add("Table18", "v_POSOrderItem");

            adapter.Fill(reportDataSet);

            // Defaults to false, so a missing terminal row or an unreadable PrintClosingFromWeb
            // column skips the web lookup; the exception is only logged.
            bool printClosingFromWeb = false;
            try
            {
                if (reportDataSet.v_Terminal.Rows.Count > 0)
                    printClosingFromWeb = DBValueToCLRConverter.ToBoolean(reportDataSet.v_Terminal.Rows[0]["PrintClosingFromWeb"]);
            }
            catch (Exception ex)
            {
                Logger.LogToFile("PrintClosingPointBalance value cannot be retrieved." + Environment.NewLine + "Reason:" + Environment.NewLine + ex.Message);
            }

            // The web lookup needs all three: at least one customer row, the terminal flag set,
            // and the ThirdPartyLoyalty policy reading exactly "None".
            if (reportDataSet.v_Customer.Rows.Count > 0 && printClosingFromWeb && Convert.ToString(VeldeBex.Security.Business.PolicySettingReader.Read("ThirdPartyLoyalty")) == "None")
            {
                try
                {
                    string message = string.Empty;
                    // A failed connection check is turned into an exception that the catch below
                    // logs, so the bill still loads, just without point balance rows.
                    if (!Common.DataSync.Business.SessionManager.ValidateWebDBConnection(out message)) throw new Exception(message);

                    SqlDatabase webdb = new SqlDatabase(AppContext.WebConnectionString);

                    string sql = "Select * From v_LPCardPoint Where CardNo = @CardNo";
                    SqlCommand query1 = new SqlCommand(sql, new SqlConnection(webdb.ConnectionString));
                    // A null card number is sent as an empty string.
                    query1.Parameters.AddWithValue("@CardNo", lpCardNo ?? string.Empty);
                    // Ten seconds, far shorter than the one-hour timeout on the main procedure.
                    query1.CommandTimeout = 10;

                    // Rows go into the v_LPCardPoint table of the same dataset that holds the bill
                    // data.
                    webdb.LoadDataSet(query1, reportDataSet, reportDataSet.v_LPCardPoint.TableName);

                }
                catch (Exception ex)
                {
                    Logger.LogToFile("Closing Point Balance cannot be retrieved." + Environment.NewLine + "Reason:" + Environment.NewLine + ex.Message);
                }

            }

        }
        /// <summary>
        /// Same pattern as the POS bill load with eight mapped result sets, whose order must match
        /// spGetDeliverySlipReportData's output; there is no secondary lookup and no error
        /// handling, so any failure reaches the caller.
        /// </summary>
        public void LoadDeliverySlipReportData(DeliverySlipDocumentData reportDataSet, int deliverySlipId, int stockPointId, int terminalId, string customerId)
        {
            SqlCommand query = new SqlCommand("spGetDeliverySlipReportData");
            query.CommandTimeout = 3600;
            query.Connection = new SqlConnection(AppContext.ConnectionString);
            query.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter adapter = new SqlDataAdapter(query);
            query.Parameters.AddWithValue("@DeliverySlipId", deliverySlipId);
            query.Parameters.AddWithValue("@StockPointId", stockPointId);
            query.Parameters.AddWithValue("@TerminalId", terminalId);
            query.Parameters.AddWithValue("@CustomerId", customerId);

            adapter.TableMappings.Add("Table", "v_Report_DeliverySlipItem");
            adapter.TableMappings.Add("Table1", "v_Report_Item");
            adapter.TableMappings.Add("Table2", "v_Report_ItemGroup");
            adapter.TableMappings.Add("Table3", "v_StockPoint");
            adapter.TableMappings.Add("Table4", "v_SalesPerson");
            adapter.TableMappings.Add("Table5", "v_Terminal");
            adapter.TableMappings.Add("Table6", "v_Customer");
            adapter.TableMappings.Add("Table7", "DistinctSalesPerson");

            adapter.Fill(reportDataSet);
        }
    }
}
