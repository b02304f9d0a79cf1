/*
 * Reads and writes bill records for the point-of-sale database through views and stored procedures
 * on the inherited POSDB. Each Get method passes a view name, optional column list, filter and
 * sort order to the inherited GetDataSet helper, and the write methods reuse these reads to load
 * the rows they copy or need. InsertPTCBill and UpdatePTCBill both end by calling
 * InsertPTCBillMOP, which writes one base-currency cash MOP row for the bill from the given mode
 * and amount. SaveAsVoidBill copies a bill and its MOP rows into void records and then deletes the
 * bill, all inside one transaction scope.
 */
using System;
using VeldeBex;
using VeldeBex.Core;
using System.Data;
using System.Data.Common;
using System.Transactions;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;
using IXLEDEX.DocNumbering;
using NPOS.Types.PettyCash;
using SortOrder = VeldeBex.Core.SortOrder;
namespace IXLEDEX.PTCBill.DataAccess.SQL
{
    /// <summary>
    /// Declares no fields of its own; every method builds fresh commands on POSDB, so calls share
    /// only the database and the base class's state.
    /// </summary>
    public class PTCBillDataAccess : DataAccessBaseSQL, IPTCBillDataAccess
    {
        #region Get Methods
        /// <summary>
        /// SaveAsVoidBill calls this with a PTCBillId filter and null columns and sort order, then
        /// reads the first row of the first table.
        /// </summary>
        public DataSet GetPTCBills(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_PTCBill", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Returns rows of v_PTCHead filtered and sorted as the caller asks.
        /// </summary>
        public DataSet GetPTCHead(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_PTCHead", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// InsertPTCBillMOP uses this with the filter Type = 'CSH' and IsBaseCurrency = 1 to pick
        /// the MOP record for the cash row.
        /// </summary>
        public DataSet GetMOP(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_MOP", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// SaveAsVoidBill reads every row this returns for a bill and copies each one into a void
        /// MOP record.
        /// </summary>
        public DataSet GetPTCBillMOP(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_PTCBillMOP", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Returns rows of v_Terminal filtered and sorted as the caller asks.
        /// </summary>
        public DataSet GetTerminalInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Terminal", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Combines a date filter on StlmFor built by Utilities.CreateSQLDateFilter with a status
        /// test, so the date counts as settled when v_POSStlm has at least one row for it whose
        /// Status is not 'O'. For example, one row for the date with Status 'O' gives zero matching
        /// rows and returns false.
        /// </summary>
        public Boolean IsDateSettled(DateTime dateToCheck)
        {
            string dateFilter = Utilities.CreateSQLDateFilter("StlmFor", "=", dateToCheck, false);
            string strFilter = "Status != 'O' and " + dateFilter;
            DataSet ds = GetDataSet("v_POSStlm", null, new FilterCriteria(strFilter), null);
            return ds.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Same view as IsDateSettled, but returns the rows themselves with the caller's columns,
        /// filter and sort order.
        /// </summary>
        public DataSet GetSettlementData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSStlm", columnsToFetch, criteria, sortOrder);
        }
        #endregion

        /// <summary>
        /// Sends the bill id and the copy count to spPTCBillPrintCountUpd; how the count is applied
        /// to the stored print count is decided by the procedure.
        /// </summary>
        public void UpdatePrintCount(int billId, int noOfCopies)
        {
            string spName = "spPTCBillPrintCountUpd";
            DbCommand cmd = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(cmd, "PTCBillId", DbType.Int32, billId);
            POSDB.AddInParameter(cmd, "Count", DbType.Int32, noOfCopies);
            POSDB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Both reads run before the transaction scope opens. Rows[0] requires the bill to exist;
        /// an id with no v_PTCBill row throws before any write happens.
        /// </summary>
        public void SaveAsVoidBill(int ptcBillId, DateTime voidOn, int voidById)
        {
            DataSet dsVoidBill = GetPTCBills(null, new FilterCriteria("PTCBillId = " + ptcBillId ), null);
            DataSet dsVoidBillMop = GetPTCBillMOP(null, new FilterCriteria("PTCBillId = " + ptcBillId), null);
            DataRow drVoidBill = dsVoidBill.Tables[0].Rows[0];
            
            // The void header, the void MOP rows and the delete share this scope; if any command
            // throws, Complete is skipped and disposing the scope rolls the work back, so the
            // copies and the delete commit together or not at all.
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {

                //save a void bill
                string spName = "spPTCBillVoidIns";
                DbCommand cmd = POSDB.GetStoredProcCommand(spName);
                // The void header reuses the original bill id as PTCBillVoidId, and each void MOP
                // row below points back to it with the same value.
                POSDB.AddInParameter(cmd, "PTCBillVoidId", DbType.Int32, ptcBillId);
                // Values are taken straight from the fetched row, so a column holding DBNull
                // reaches the procedure as a database null.
                POSDB.AddInParameter(cmd, "VoidBillNo", DbType.String, drVoidBill["BillNo"]);
                POSDB.AddInParameter(cmd, "VoidBillDate", DbType.DateTime, drVoidBill["BillDate"]);
                POSDB.AddInParameter(cmd, "TerminalId", DbType.Int32, drVoidBill["TerminalId"]);
                POSDB.AddInParameter(cmd, "Remarks", DbType.String, drVoidBill["Remarks"]);
                POSDB.AddInParameter(cmd, "PTCHeadId", DbType.String, drVoidBill["PTCHeadId"]);
                POSDB.AddInParameter(cmd, "PTCHeadMode", DbType.String, drVoidBill["PTCHeadMode"]);                
                POSDB.AddInParameter(cmd, "Amount", DbType.Decimal, drVoidBill["Amount"]);
                POSDB.AddInParameter(cmd, "NoOfPrints", DbType.Int32, drVoidBill["NoOfPrints"]);
                POSDB.AddInParameter(cmd, "CreatedOn", DbType.DateTime, drVoidBill["CreatedOn"]);
                POSDB.AddInParameter(cmd, "CreatedById", DbType.Int32, drVoidBill["CreatedById"]);
                // Only the void time and the voiding user come from the caller; every other header
                // value reproduces the stored bill.
                POSDB.AddInParameter(cmd, "VoidOn", DbType.DateTime, voidOn);
                POSDB.AddInParameter(cmd, "VoidById", DbType.Int32, voidById);
                POSDB.AddInParameter(cmd, "RefDocNo", DbType.String, drVoidBill["RefDocNo"]);
                POSDB.AddInParameter(cmd, "RefDocDt", DbType.DateTime, drVoidBill["RefDocDt"]);
                POSDB.AddInParameter(cmd, "POSSessionId", DbType.Int32, drVoidBill["POSSessionId"]);
                POSDB.ExecuteNonQuery(cmd);

                //Insert/Save as void BillMop
                foreach (DataRow row in dsVoidBillMop.Tables[0].Rows)
                {
                    spName = "spPTCBillMOPVoidIns";
                    cmd = POSDB.GetStoredProcCommand(spName);
                    // The void MOP record keeps the source row's POSBillMOPId as its own id.
                    POSDB.AddInParameter(cmd, "PTCBillMOPVoidId", DbType.Int32, row["POSBillMOPId"]);
                    POSDB.AddInParameter(cmd, "PTCBillVoidId", DbType.Int32, ptcBillId);
                    POSDB.AddInParameter(cmd, "VoidBillDate", DbType.DateTime, row["BillDate"]);
                    POSDB.AddInParameter(cmd, "MOPId", DbType.Int32, row["MOPId"]);
                    POSDB.AddInParameter(cmd, "MOPDesc", DbType.String, row["MOPDesc"]);
                    POSDB.AddInParameter(cmd, "MOPStlmDesc", DbType.String, row["MOPStlmDesc"]);
                    POSDB.AddInParameter(cmd, "MOPShortCode", DbType.String, row["MOPShortCode"]);
                    POSDB.AddInParameter(cmd, "MOPType", DbType.String, row["MOPType"]);
                    POSDB.AddInParameter(cmd, "CurrencyId", DbType.String, row["CurrencyId"]);
                    POSDB.AddInParameter(cmd, "DisplayOrder", DbType.Int32, row["DisplayOrder"]);
                    POSDB.AddInParameter(cmd, "BaseTender", DbType.Decimal, row["BaseTender"]);
                    POSDB.AddInParameter(cmd, "BaseBalance", DbType.Decimal, row["BaseBalance"]);
                    POSDB.AddInParameter(cmd, "BaseAmt", DbType.Decimal, row["BaseAmt"]);
                    POSDB.AddInParameter(cmd, "ForexRate", DbType.Decimal, row["ForexRate"]);
                    POSDB.AddInParameter(cmd, "ForexTender", DbType.Decimal, row["ForexTender"]);
                    POSDB.AddInParameter(cmd, "ForexBalance", DbType.Decimal, row["ForexBalance"]);
                    POSDB.AddInParameter(cmd, "ForexAmt", DbType.Decimal, row["ForexAmt"]);
                    POSDB.AddInParameter(cmd, "AdjBaseAmt", DbType.Decimal, row["AdjBaseAmt"]);
                    POSDB.AddInParameter(cmd, "CCNo", DbType.String, row["CCNo"]);
                    POSDB.AddInParameter(cmd, "CCHolderName", DbType.String, row["CCHolderName"]);
                    POSDB.AddInParameter(cmd, "CCValidUpto", DbType.String, row["CCValidUpto"]);
                    POSDB.AddInParameter(cmd, "CCType", DbType.String, row["CCType"]);
                    // The credit-note id is kept only for MOP types CNI and CNR, otherwise null is
                    // sent. A DBNull MOPType converts to an empty string and so takes the null
                    // branch.
                    if (DBValueToCLRConverter.ToString(row["MOPType"], "") == "CNI" || DBValueToCLRConverter.ToString(row["MOPType"], "") == "CNR"
                        )
                    {
                        POSDB.AddInParameter(cmd, "POSBillCNVoidId", DbType.Int32, row["POSBillCNId"]);
                    }
                    else
                    {
                        POSDB.AddInParameter(cmd, "POSBillCNVoidId", DbType.Int32, null);
                    }
                    // Same rule for the debit-note id: kept only for MOP types DNI and DNA,
                    // otherwise null is sent.
                    if (DBValueToCLRConverter.ToString(row["MOPType"], "") == "DNI" || DBValueToCLRConverter.ToString(row["MOPType"], "") == "DNA")
                    {
                        POSDB.AddInParameter(cmd, "POSBillDNVoidId", DbType.Int32, row["POSBillDNId"]);
                    }
                    else
                    {
                        POSDB.AddInParameter(cmd, "POSBillDNVoidId", DbType.Int32, null);
                    }
                    // Token, head and session ids are copied unchanged from the MOP row.
                    POSDB.AddInParameter(cmd, "LPRedemptionTokenId", DbType.Int32, row["LPRedemptionTokenId"]);
                    POSDB.AddInParameter(cmd, "PTCHeadId", DbType.String, row["PTCHeadId"]);
                    POSDB.AddInParameter(cmd, "POSSessionId", DbType.Int32, row["POSSessionId"]);
                    POSDB.ExecuteNonQuery(cmd);
                }
                                               
                //Delete PTCBill
                spName = "spPTCBillDel";
                // The bill is deleted only after its header and all of its MOP rows have been
                // copied, and Complete comes last so nothing commits until every step has
                // succeeded.
                cmd = POSDB.GetStoredProcCommand(spName);
                POSDB.AddInParameter(cmd, "PTCBillId", DbType.Int32, ptcBillId);
                POSDB.ExecuteNonQuery(cmd);
                scope.Complete();
            }
        }

        #region Inserts
        /// <summary>
        /// Inserts the header through spPTCBillIns, reads the generated id from the NewId output
        /// parameter, then writes the bill's cash MOP row under that id. The billId argument is
        /// replaced by the NewId value, and that value is what the method returns.
        /// </summary>
        public int InsertPTCBill(int billId, string billNo, DateTime billDate, int terminalId, int sessionId, string  remarks,
            string ptcHeadId, string ptcHeadMode, int noOfPrints, decimal amount, DateTime createdOn, int createdBy, DateTime lastModifiedOn, 
            int lastModifiedBy, Int64 dataVersion, string refDocNo, DateTime? refDocDate, int docSchemeId)
        {
            string spName = "spPTCBillIns";
            DbCommand cmd = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(cmd, "BillNo", DbType.String, billNo);
            POSDB.AddInParameter(cmd, "BillDate", DbType.DateTime, billDate);
            POSDB.AddInParameter(cmd, "TerminalId", DbType.Int32, terminalId);
            POSDB.AddInParameter(cmd, "Remarks", DbType.String, remarks);
            POSDB.AddInParameter(cmd, "PTCHeadId", DbType.String, ptcHeadId);
            POSDB.AddInParameter(cmd, "PTCHeadMode", DbType.String, ptcHeadMode);
            POSDB.AddInParameter(cmd, "Amount", DbType.Decimal, amount);
            POSDB.AddInParameter(cmd, "NoOfPrints", DbType.Int32, noOfPrints);
            POSDB.AddInParameter(cmd, "CreatedOn", DbType.DateTime, createdOn);
            POSDB.AddInParameter(cmd, "CreatedById", DbType.Int32, createdBy);
            // refDocNo goes through CLRToDBValueConverter.ConvertString before binding, while
            // refDocDate is bound as given, so a null date reaches the procedure as null.
            POSDB.AddInParameter(cmd, "RefDocNo", DbType.String, CLRToDBValueConverter.ConvertString(refDocNo));
            POSDB.AddInParameter(cmd, "RefDocDt", DbType.DateTime, refDocDate);
            POSDB.AddInParameter(cmd, "POSSessionId", DbType.Int32, sessionId);
            POSDB.AddInParameter(cmd, "DocSchemeId", DbType.String, docSchemeId);
            // NewId is an Int32 output of size 10; its value is available only after
            // ExecuteNonQuery has run.
            POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 10);
            POSDB.ExecuteNonQuery(cmd);
               
            // The output value is turned into text and parsed back to an int; the new id then keys
            // the MOP row inserted next.
            billId = Int32.Parse(POSDB.GetParameterValue(cmd, "NewId").ToString());
            // The new id, bill date, mode, head, amount and session are passed on so
            // InsertPTCBillMOP can build the cash row.
            InsertPTCBillMOP(billId, billDate, ptcHeadMode, ptcHeadId, amount, sessionId);
            return billId;
        }

        /// <summary>
        /// Updates the header through spPTCBillUpd with dataVersion and the modifier details, then
        /// runs a delete on POSBillMOP for this id and inserts a new cash MOP row from the new mode
        /// and amount. billDate and sessionId are not sent to spPTCBillUpd; they are used only for
        /// the new MOP row.
        /// </summary>
        public void UpdatePTCBill( int billId, DateTime billDate, string  remarks,
            int lastModifiedBy, DateTime lastModifiedOn, Int64 dataVersion,string RefDocNo, DateTime? RefDocDate,
            string ptcHeadId, string ptcHeadMode, decimal amount, int sessionId)
        {
            string spName = "spPTCBillUpd";
            DbCommand cmd = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(cmd, "PTCBillId", DbType.Int32, billId);
            POSDB.AddInParameter(cmd, "Remarks", DbType.String, remarks);
            POSDB.AddInParameter(cmd, "LastModifiedById", DbType.Int32, lastModifiedBy);
            POSDB.AddInParameter(cmd, "LastModifiedOn", DbType.DateTime, lastModifiedOn);
            POSDB.AddInParameter(cmd, "DataVersion", DbType.Int64, dataVersion);
            POSDB.AddInParameter(cmd, "RefDocNo", DbType.String, RefDocNo);
            POSDB.AddInParameter(cmd, "RefDocDt", DbType.DateTime, RefDocDate);
            POSDB.AddInParameter(cmd, "PTCHeadId", DbType.String, ptcHeadId);
            POSDB.AddInParameter(cmd, "PTCHeadMode", DbType.String, ptcHeadMode);
            POSDB.AddInParameter(cmd, "Amount", DbType.Decimal, amount);
            POSDB.ExecuteNonQuery(cmd);
            // Plain SQL text built from the integer id; it runs after the header update and before
            // the new MOP row is inserted.
            POSDB.ExecuteNonQuery(CommandType.Text, "delete from POSBillMOP where POSBillId = " + billId);
            InsertPTCBillMOP(billId, billDate, ptcHeadMode, ptcHeadId, amount, sessionId);
        }

        /// <summary>
        /// Writes one cash MOP row for a bill from the first MOP record whose Type is 'CSH' and
        /// IsBaseCurrency is 1. If no such record exists, Rows[0] throws and no row is written.
        /// </summary>
        public void InsertPTCBillMOP(int billId, DateTime billDate, string ptcHeadMode, string ptcHeadId,
                                    decimal amount, int sessionId)
        {
            // Read the MOPDetails from database
            DataSet ds = GetMOP(null, new FilterCriteria("Type = 'CSH' and IsBaseCurrency = 1"), null);
             

            // The converters turn DBNull text columns into empty strings and a missing
            // DisplayOrder into 0. mopId stays a string and is bound as Int32 below.
            string mopId = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["MOPId"], "");
            string mopName = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["MOPName"], "");
            string mopStlmDesc = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["MOPName"], "");
            string mopShortCode = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["ShortCode"], "");
            string mopType = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Type"], "");
            string currencyId = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CurrencyId"], "");
            int displayOrder = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["DisplayOrder"], 0);
            // All three amounts start at zero, so a mode other than 'R' or 'P' writes a row whose
            // base amounts are all 0.
            decimal BaseTender = 0.00M;
            decimal BaseBalance = 0.00M;
            decimal BaseAmt = 0.00M;
            // Mode 'R' puts the amount in BaseTender, so BaseAmt equals the amount; 250.00 gives
            // tender 250.00, balance 0.00, amount 250.00.
            if (ptcHeadMode == "R")
            {
                BaseTender = amount;
                BaseBalance = 0.00M;
                BaseAmt = BaseTender - BaseBalance;

            }
            // Mode 'P' puts the amount in BaseBalance, so BaseAmt comes out negative; 250.00 gives
            // tender 0.00, balance 250.00, amount -250.00.
            if (ptcHeadMode == "P")
            {
                BaseTender = 0.00M;
                BaseBalance = amount;
                BaseAmt = BaseTender - BaseBalance;

            }



            string spName = "spPTCBillMOPIns";
            DbCommand cmd = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(cmd, "PTCBillId", DbType.Int32, billId);
            POSDB.AddInParameter(cmd, "BillDate", DbType.DateTime, billDate);
            // A session id of 0 is sent as null, not as 0.
            POSDB.AddInParameter(cmd, "POSSessionId", DbType.Int32, (sessionId == 0 ? (int?)null : sessionId));
            POSDB.AddInParameter(cmd, "MOPId", DbType.Int32, mopId);
            POSDB.AddInParameter(cmd, "MOPDesc", DbType.String, mopName);
            POSDB.AddInParameter(cmd, "MOPStlmDesc", DbType.String, mopStlmDesc);
            POSDB.AddInParameter(cmd, "MOPShortCode", DbType.String, mopShortCode);
            POSDB.AddInParameter(cmd, "MOPType", DbType.String, mopType);
            POSDB.AddInParameter(cmd, "CurrencyId", DbType.String, currencyId);
            POSDB.AddInParameter(cmd, "DisplayOrder", DbType.Int32, displayOrder);
            POSDB.AddInParameter(cmd, "BaseTender", DbType.Decimal, BaseTender);
            POSDB.AddInParameter(cmd, "BaseBalance", DbType.Decimal, BaseBalance);
            POSDB.AddInParameter(cmd, "BaseAmt", DbType.Decimal, BaseAmt);
            // Forex amounts are fixed at zero and the card, reference, credit-note, debit-note and
            // token fields at null, since this method writes only base-currency cash rows.
            POSDB.AddInParameter(cmd, "ForexRate", DbType.Decimal, 0.00M);
            POSDB.AddInParameter(cmd, "ForexTender", DbType.Decimal, 0.00M);
            POSDB.AddInParameter(cmd, "ForexBalance", DbType.Decimal, 0.00M);
            POSDB.AddInParameter(cmd, "ForexAmt", DbType.Decimal, 0.00M);
            POSDB.AddInParameter(cmd, "AdjBaseAmt", DbType.Decimal, 0.00M);
            POSDB.AddInParameter(cmd, "CCNo", DbType.String, null);
            POSDB.AddInParameter(cmd, "CCHolderName", DbType.String, null);
            POSDB.AddInParameter(cmd, "CCValidUpto", DbType.String, null);
            POSDB.AddInParameter(cmd, "CCType", DbType.String, null);
            POSDB.AddInParameter(cmd, "CCCommPercent", DbType.Decimal, null);
            POSDB.AddInParameter(cmd, "CCCommAmt", DbType.Decimal, null);
            POSDB.AddInParameter(cmd, "RefPOSBillId", DbType.Int32, null);
            POSDB.AddInParameter(cmd, "RefPOSBillMOPId", DbType.Int32, null);
            POSDB.AddInParameter(cmd, "POSBillCNId", DbType.Int32, null);
            POSDB.AddInParameter(cmd, "POSBillDNId", DbType.Int32, null);
            POSDB.AddInParameter(cmd, "LPRedemptionTokenId", DbType.Int32, null);
            POSDB.AddInParameter(cmd, "PTCHeadId", DbType.String, ptcHeadId);
            POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 10);
            POSDB.ExecuteNonQuery(cmd);
        }
        #endregion
    }
}
