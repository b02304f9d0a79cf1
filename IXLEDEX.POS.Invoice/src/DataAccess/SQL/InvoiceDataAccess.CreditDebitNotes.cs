/*
 * Writes POS credit notes and debit notes through stored procedures on POSDB, updates debit-note
 * and redemption-token records, cancels held bills, and reads held bills, discounts, sales
 * persons, bills and delivery slips as DataSets. Each write builds a stored-procedure command and
 * adds typed input parameters, passing strings through CLRToDBValueConverter.ConvertString. Each
 * insert also adds an Int32 output parameter NewId and reads it back once the command has run.
 * CancelHoldBill is the only method that wraps several statements in a transaction scope. Each
 * read method either names a view and passes column, filter and sort objects, or hands a finished
 * SQL string to GetDataSet.
 */
namespace IXLEDEX.POS.Invoice.DataAccess.SQL
{
    using System;
    using System.Linq;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using System.Data.SqlClient;
    using System.Data.Common;
    using System.Data;
    using System.Transactions;
    using VeldeBex;
    using VeldeBex.Core;
    using SortOrder = VeldeBex.Core.SortOrder;

    public partial class InvoiceDataAccess : DataAccessBaseSQL, IInvoiceDataAccess
    {
        #region Sales Invoice

        /// <summary>
        /// Inserts a credit note through spPOSBillCNIns, linked to bill CNIPOSBillId, store
        /// CNIStoreId and bill number CNIBillNO, and returns the id that the procedure writes to
        /// NewId.
        /// </summary>
        public int InsertPOSBillCN(String CNNo, DateTime CNDate, String customerId, String remarks, decimal amount, int CNIPOSBillId, int isGlobalCN, int isDownloaded,
            string globalPOSBillCNId, string globalPOSBillCNNO, int CNIStoreId, string CNIBillNO, int docSchemeId, int terminalId)
        {
            String sprocName = "spPOSBillCNIns";
            int newId = 0;

            DbCommand storedProcCommand = POSDB.GetStoredProcCommand(sprocName);
            POSDB.AddInParameter(storedProcCommand, "CNNo", DbType.String, CLRToDBValueConverter.ConvertString(CNNo));
            POSDB.AddInParameter(storedProcCommand, "CNDate", DbType.DateTime, CNDate);
            POSDB.AddInParameter(storedProcCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
            POSDB.AddInParameter(storedProcCommand, "Remarks", DbType.String, "Auto generated");
            POSDB.AddInParameter(storedProcCommand, "Amount", DbType.Decimal, amount);
            POSDB.AddInParameter(storedProcCommand, "CNIPOSBillId", DbType.Int32, CNIPOSBillId);
            POSDB.AddInParameter(storedProcCommand, "IsGlobalCN", DbType.Int32, isGlobalCN);
            POSDB.AddInParameter(storedProcCommand, "IsDownloaded", DbType.Int32, isDownloaded);
            POSDB.AddInParameter(storedProcCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));
            POSDB.AddInParameter(storedProcCommand, "GlobalPOSBillCNNo", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNNO));
            POSDB.AddInParameter(storedProcCommand, "CNIStoreId", DbType.Int32, CNIStoreId);
            POSDB.AddInParameter(storedProcCommand, "CNIBillNo", DbType.String, CLRToDBValueConverter.ConvertString(CNIBillNO));
            POSDB.AddInParameter(storedProcCommand, "TerminalId", DbType.Int32, terminalId);
            POSDB.AddInParameter(storedProcCommand, "DocSchemeId", DbType.String, docSchemeId);
            // An output parameter holds a value only after the command has executed, so NewId is
            // read after ExecuteNonQuery and never before.
            POSDB.AddOutParameter(storedProcCommand, "NewId", DbType.Int32, 10);

            POSDB.ExecuteNonQuery(storedProcCommand);

            // If the procedure leaves NewId unset, the value is DBNull, whose ToString is an empty
            // string, so int.Parse throws FormatException and the method does not return its
            // starting value of 0.
            newId = int.Parse((POSDB.GetParameterValue(storedProcCommand, "NewId")).ToString());

            return newId;
        }

        /// <summary>
        /// Stores a downloaded credit note through spCNDownloadIns. Unlike InsertPOSBillCN, it
        /// passes the caller's remarks and a bill-type string and sends no terminal or document
        /// scheme. NewId is read back by the same parse step, with the same DBNull behaviour.
        /// </summary>
        public int DownloadPOSBillCN(String CNNo, DateTime CNDate, String customerId, String remarks, decimal amount, String billType, int isGlobalCN,
            string globalPOSBillCNId, string globalPOSBillCNNO, int isDownloaded, int CNIStoreId, string CNIBillNo)
        {
            String sprocName = "spCNDownloadIns";
            int newId = 0;

            DbCommand storedProcCommand = POSDB.GetStoredProcCommand(sprocName);
            POSDB.AddInParameter(storedProcCommand, "CNNo", DbType.String, CLRToDBValueConverter.ConvertString(CNNo));
            POSDB.AddInParameter(storedProcCommand, "CNDate", DbType.DateTime, CNDate);
            POSDB.AddInParameter(storedProcCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
            POSDB.AddInParameter(storedProcCommand, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(storedProcCommand, "Amount", DbType.Decimal, amount);
            POSDB.AddInParameter(storedProcCommand, "CNIBillType", DbType.String, CLRToDBValueConverter.ConvertString(billType));
            POSDB.AddInParameter(storedProcCommand, "IsGlobalCN", DbType.Int32, isGlobalCN);
            POSDB.AddInParameter(storedProcCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));
            POSDB.AddInParameter(storedProcCommand, "GlobalPOSBillCNNo", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNNO));
            POSDB.AddInParameter(storedProcCommand, "IsDownloaded", DbType.Int32, isDownloaded);
            POSDB.AddInParameter(storedProcCommand, "CNIStoreId", DbType.Int32, CNIStoreId);
            POSDB.AddInParameter(storedProcCommand, "CNIBillNo", DbType.String, CLRToDBValueConverter.ConvertString(CNIBillNo));
            POSDB.AddOutParameter(storedProcCommand, "NewId", DbType.Int32, 10);

            POSDB.ExecuteNonQuery(storedProcCommand);

            newId = int.Parse((POSDB.GetParameterValue(storedProcCommand, "NewId")).ToString());

            return newId;
        }

        /// <summary>
        /// Updates debit note POSBillDNId through spPOSBillDNUpd with a bill id, date, bill type
        /// and flag, along with the caller's data version. The nullable id and date are passed to
        /// the procedure as given.
        /// </summary>
        public void UpdatePOSBillDN(int POSBillDNId, int? DNAPOSBillId, DateTime? DNAPOSBillDate, string billType, int isReceived, Int64 posBillDNDataVersion)
        {
            String sprocName = "spPOSBillDNUpd";

            DbCommand storedProcCommand = POSDB.GetStoredProcCommand(sprocName);
            POSDB.AddInParameter(storedProcCommand, "POSBillDNId", DbType.Int32, POSBillDNId);
            POSDB.AddInParameter(storedProcCommand, "IsAdjusted", DbType.Int32, isReceived);
            POSDB.AddInParameter(storedProcCommand, "DNADate", DbType.DateTime, DNAPOSBillDate);
            POSDB.AddInParameter(storedProcCommand, "DNABillType", DbType.String, CLRToDBValueConverter.ConvertString(billType));
            POSDB.AddInParameter(storedProcCommand, "DNABillId", DbType.Int32, DNAPOSBillId);
            POSDB.AddInParameter(storedProcCommand, "DataVersion", DbType.Int64, posBillDNDataVersion);

            POSDB.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Inserts a debit note through spPOSBillDNIns, linked to bill DNIPOSBillId, and returns
        /// the procedure's NewId. The same parse step applies, so an unset NewId throws instead of
        /// returning 0.
        /// </summary>
        public int InsertPOSBillDN(String DNNo, DateTime DNDate, String customerId, String remarks, decimal amount, int DNIPOSBillId, int isReceived, int CreatorId, DateTime CreatedOn, int docSchemeId, int terminalId)
        {
            String sprocName = "spPOSBillDNIns";
            int newId = 0;

            DbCommand storedProcCommand = POSDB.GetStoredProcCommand(sprocName);
            POSDB.AddInParameter(storedProcCommand, "DNNo", DbType.String, CLRToDBValueConverter.ConvertString(DNNo));
            POSDB.AddInParameter(storedProcCommand, "DNDate", DbType.DateTime, DNDate);
            POSDB.AddInParameter(storedProcCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
            POSDB.AddInParameter(storedProcCommand, "Remarks", DbType.String, "Auto generated");
            POSDB.AddInParameter(storedProcCommand, "Amount", DbType.Decimal, amount);
            POSDB.AddInParameter(storedProcCommand, "DNIBillId", DbType.Int32, DNIPOSBillId);
            // Each debit note inserted here is sent with IsAdjusted set to 0. UpdatePOSBillDN is
            // the method in this file that sends a caller-chosen IsAdjusted value.
            POSDB.AddInParameter(storedProcCommand, "IsAdjusted", DbType.Int32, 0);
            POSDB.AddInParameter(storedProcCommand, "TerminalId", DbType.Int32, terminalId);
            POSDB.AddInParameter(storedProcCommand, "DocSchemeId", DbType.String, docSchemeId);
            POSDB.AddOutParameter(storedProcCommand, "NewId", DbType.Int32, 10);

            POSDB.ExecuteNonQuery(storedProcCommand);

            newId = int.Parse((POSDB.GetParameterValue(storedProcCommand, "NewId")).ToString());

            return newId;
        }

        /// <summary>
        /// Updates redemption token lpRedemptionTokenId through spLPRedemptionTokenUpd with a
        /// receive flag, date, bill id and data version. The receive bill type is always sent as
        /// the fixed text "POSBill".
        /// </summary>
        private void UpdatePOSBillRedemptionToken(int lpRedemptionTokenId, int? posBillId, DateTime? posBillDate, int isReceived, Int64 dataVersion)
        {
            String sprocName = "spLPRedemptionTokenUpd";

            DbCommand storedProcCommand = POSDB.GetStoredProcCommand(sprocName);
            POSDB.AddInParameter(storedProcCommand, "LPRedemptionTokenId", DbType.Int32, lpRedemptionTokenId);
            POSDB.AddInParameter(storedProcCommand, "IsReceived", DbType.Int32, isReceived);
            POSDB.AddInParameter(storedProcCommand, "ReceiveDate", DbType.DateTime, posBillDate);
            POSDB.AddInParameter(storedProcCommand, "ReceivePOSBillId", DbType.Int32, posBillId);
            POSDB.AddInParameter(storedProcCommand, "ReceiveBillType", DbType.String, "POSBill");
            POSDB.AddInParameter(storedProcCommand, "DataVersion", DbType.Int64, dataVersion);

            POSDB.ExecuteNonQuery(storedProcCommand);
        }
        /// <summary>
        /// Cancels a held bill. It first clears the hold link on each delivery slip used by the
        /// held items, then runs spPOSBillHoldCancel. All of this happens in one transaction scope.
        /// </summary>
        public void CancelHoldBill(int posBillHoldId)
        {
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                // distinct ensures that a delivery slip shared by several held items is updated
                // only once.
                var dsDS = GetDataSet($"select distinct DeliverySlipId from v_POSBillItemHold where POSBillHoldId = {posBillHoldId}");
                foreach (DataRow row in dsDS.Tables[0].Rows)
                {
                    // A DBNull slip id is read as the fallback 0 passed here.
                    var iDelSlipId = DBValueToCLRConverter.ToInt(row["DeliverySlipId"], 0);
                    // Clears the slip's POSBillHoldId before the hold itself is cancelled, so a
                    // slip no longer points at the hold.
                    POSDB.ExecuteNonQuery(CommandType.Text, $"update DeliverySlip Set POSBillHoldId = null where Id = {iDelSlipId}");
                }

                String sprocName = "spPOSBillHoldCancel";

                DbCommand storedProcCommand = POSDB.GetStoredProcCommand(sprocName);
                POSDB.AddInParameter(storedProcCommand, "POSBillHoldId", DbType.Int32, posBillHoldId);

                POSDB.ExecuteNonQuery(storedProcCommand);

                // Complete is reached only after every step succeeds. If any step throws first,
                // disposing the scope rolls back all work enlisted in it. For example, if
                // spPOSBillHoldCancel fails after two slips were cleared, those two slips keep
                // their link.
                scope.Complete();
            }
        }
        /// <summary>
        /// Reads held bills from view v_POSBillHold through the GetDataSet overload that applies
        /// the given columns, filter and sort.
        /// </summary>
        public DataSet GetHeldInvoices(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSBillHold", columnList, filterCriteria, sortOrder);
        }
        public DataSet GeDiscounts(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Discount", columnList, filterCriteria, sortOrder);
        }
        public DataSet GetSalesPersons(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            return GetDataSet("v_SalesPerson", columnList, filterCriteria, sortOrder);
        }
        /// <summary>
        /// Runs the caller's complete SQL text unchanged. GetVoidBills and GetDeliverySlips work
        /// the same way, so only the query string decides which rows come back.
        /// </summary>
        public DataSet GetBills(string query)
        {
            return GetDataSet(query);
        }
        public DataSet GetVoidBills(string query)
        {
            return GetDataSet(query);
        }
        /// <summary>
        /// This overload reads view v_POSBill using the column, filter and sort objects, not a raw
        /// query.
        /// </summary>
        public DataSet GetBills(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSBill", columnList, filterCriteria, sortOrder);
        }
        public DataSet GetDeliverySlips(string query)
        {
            return GetDataSet(query);
        }
        /// <summary>
        /// Reads view v_POSGVBILL with the given filter and sort.
        /// </summary>
        public DataSet GetGVBill(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSGVBILL", null , filterCriteria, sortOrder);
        }
        /// <summary>
        /// Reads view v_POSDepRefBill with the given filter and sort.
        /// </summary>
        public DataSet GetDepRefBill(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSDepRefBill", null, filterCriteria, sortOrder);
        }
        #endregion Sales Invoice
    }
}
