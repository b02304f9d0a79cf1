/*
 * Reads and writes invoice-side records in the local POS database (POSDB) and, for global credit
 * notes, in the web database named by VeldeBex.AppContext.WebConnectionString. Most methods build
 * one parameterised command or query and run it directly. The credit-note loops and the
 * session-closing write instead group several commands under a TransactionScope, so a failure
 * part-way leaves none of them committed. InsertSessionDetails is the longest path: it first
 * removes a session's existing "Closing" payment-mode entries and their count rows, then inserts
 * one entry per input row and, where counting applies, one count row per non-zero denomination.
 */
using System;
using System.Linq;

using VeldeBex;
using System.Data;
using System.Data.Common;

using VeldeBex.Core;

using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Transactions;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.DataAccess;
using System.Xml.Serialization;



namespace IXLEDEX.POS.Invoice.DataAccess.SQL
{
    public partial class InvoiceDataAccess : DataAccessBaseSQL, IInvoiceDataAccess
    {
        #region Cancel CN Adjusent Rewards Point

        /// <summary>
        /// Sets CNRAdjAmount back to 0 on the web database's GlobalPOSBillCN row for each credit
        /// note in the table. RequiresNew makes this its own transaction, so the reset commits or
        /// rolls back apart from any transaction the caller holds. An empty table runs no update,
        /// and the scope still completes.
        /// </summary>
        public void RevertGlobalCNAdjustmentFromWeb(POSBillItemCollection.GlobalPOSBillCNDataTable globalCNs)
        {


            DbConnection connection = null;
            var db = new SqlDatabase(VeldeBex.AppContext.WebConnectionString);
            DbCommand dbCommand = null;
            string query = string.Empty;

            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
            {
                // The connection is created and opened inside the scope, so each update on it
                // belongs to the new transaction.
                using (connection = db.CreateConnection())
                {
                if (connection.State != ConnectionState.Open) connection.Open();
                
        
                foreach (POSBillItemCollection.GlobalPOSBillCNRow cn in globalCNs)
                {
                    // The text is the same on every pass; only the bound id differs, and each pass
                    // builds a fresh command so parameters never pile up.
                    query = "Update GlobalPOSBillCN set CNRAdjAmount = 0 "
                        + " where GlobalPOSBillCNId = @GlobalPOSBillCNId";

                    dbCommand = db.GetSqlStringCommand(query);
                    // The id is converted with ToString and bound as a string, whatever type the
                    // row column holds.
                    db.AddInParameter(dbCommand, "@GlobalPOSBillCNId", DbType.String, cn.GlobalPOSBillCNId.ToString());
                    dbCommand.CommandTimeout = _commandTimeout;
                    // Every command is bound to this one connection instead of letting the library
                    // open its own, which keeps all updates in the same transaction.
                    dbCommand.Connection = connection;
                    dbCommand.ExecuteNonQuery();
                       
                }

                }

                // This is reached only if every update ran without throwing; otherwise disposing
                // the scope rolls back all of them.
                scope.Complete();
            }
        }

        #endregion
        #region Trap Global CN

        /// <summary>
        /// Writes one CNErrorTrapping row per credit note into the local database, recording the
        /// credit-note id, the terminal and the current time. All inserts share one connection and
        /// scope, so they commit together or not at all.
        /// </summary>
        public void TrapGlobalCNs(POSBillItemCollection.GlobalPOSBillCNDataTable globalCNs, int terminalId)
        {
            DbConnection connection = null;
            DbCommand dbCommand = null;
            string query = string.Empty;

            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                using (connection = POSDB.CreateConnection())
                {
                if (connection.State != ConnectionState.Open) connection.Open();

                foreach (POSBillItemCollection.GlobalPOSBillCNRow cn in globalCNs)
                {
                    // The insert lists no columns, so its three values must follow
                    // CNErrorTrapping's column order. Only the credit-note id is a parameter; the
                    // terminal id and the CreateSQLDateString result are written into the SQL text
                    // as they are.
                    query = string.Format("Insert into CNErrorTrapping values (@GlobalPOSBillCNId, {0}, {1})"
                            , terminalId
                            , Utilities.CreateSQLDateString(DateTime.Now, true)
                            );

                    dbCommand = POSDB.GetSqlStringCommand(query);
                    POSDB.AddInParameter(dbCommand, "@GlobalPOSBillCNId", DbType.String, cn.GlobalPOSBillCNId.ToString());
                    dbCommand.CommandTimeout = _commandTimeout;
                    dbCommand.Connection = connection;
                    dbCommand.ExecuteNonQuery();
                }

                }

                scope.Complete();
            }
        }
        #endregion




        #region Customer Methods

        /// <summary>
        /// A null PAN or customer id is bound as an empty string, so the update then looks for a
        /// customer whose id is empty.
        /// </summary>
        public void AddCustomerPAN(string customerId, string PAN)
        {
            DbCommand cmd = POSDB.GetSqlStringCommand("update Customer set PANNo= @PANNo where CustomerId = @CustomerId");
            POSDB.AddInParameter(cmd, "@PANNo", DbType.String, PAN ?? string.Empty);
            POSDB.AddInParameter(cmd, "@CustomerId", DbType.String, customerId ?? string.Empty);
            POSDB.ExecuteNonQuery(cmd);
        }


        /// <summary>
        /// Returns every MOPType row recorded for the bill; the caller decides from these whether a
        /// credit note was among the payment modes.
        /// </summary>
        public DataSet CheckIsCNIexits(int posbillid)
        {
            string query = "select MOPType from POSBillMOP where posbillid = " + posbillid;
            return GetDataSet(query);

        }
       
        /// <summary>
        /// Reprint audit for tracking of reprint bills
        /// </summary>
        public void InsertPOSReprintBillAudit(int billId, Int32? UserId, DateTime ReprintOn, Int32 noOfCopy)
        {
            string proc = "spPOSReprintBillAuditIns";

            DbCommand cmd = POSDB.GetStoredProcCommand(proc);

            // NewId is declared as an output, but its value is not read back here.
            POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 10);
            POSDB.AddInParameter(cmd, "POSBillId", DbType.Int32, billId);
            POSDB.AddInParameter(cmd, "ReprintBy", DbType.Int32, UserId);
            POSDB.AddInParameter(cmd, "ReprintOn", DbType.DateTime, ReprintOn);
            POSDB.AddInParameter(cmd, "NoOfPrints", DbType.Int32, noOfCopy);
            

            POSDB.ExecuteNonQuery(cmd);
          
        }

        /// <summary>
        /// Reprint audit for tracking of reprint bills
        /// </summary>
        public void InsertPOSReprintBillAuditVoid(int billId, Int32? UserId, DateTime ReprintOn, Int32 noOfCopy)
        {
            // Same audit as InsertPOSReprintBillAudit, but it keys on the void bill through
            // POSBillVoidId and declares no output parameter.
            string proc = "spPOSReprintBillAuditVoidIns";

            DbCommand cmd = POSDB.GetStoredProcCommand(proc);

            POSDB.AddInParameter(cmd, "POSBillVoidId", DbType.Int32, billId);
            POSDB.AddInParameter(cmd, "ReprintBy", DbType.Int32, UserId);
            POSDB.AddInParameter(cmd, "ReprintOn", DbType.DateTime, ReprintOn);
            POSDB.AddInParameter(cmd, "NoOfPrints", DbType.Int32, noOfCopy);

            POSDB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Writes a bill's loyalty outcome in a single update: points earned, point and coupon
        /// references, coupon code, accrual flag, provider and submit status. Null strings are
        /// stored as empty strings, and a null allowAccrual is passed through as it is.
        /// </summary>
        public void UpdateEMRInfoInPOSBill(decimal accruedPoints, int POSBillId, string pointReferenceNo, string couponReferenceNo, string couponCode, int? allowAccrual, string tpLoyaltyProvider, int emrSubmitStatus)
        {
            DbCommand cmd = POSDB.GetSqlStringCommand(@" UPDATE POSBILL SET " +
                " LPPointsEarned = @LPPointsEarned, EMRREDPointRef = @EMRREDPointRef, EMRREDCouponRef = @EMRREDCouponRef, " +
                " TpCRMCouponCode = @TpCRMCouponCode, AllowPointAccrual = @AllowPointAccrual, TPLoyaltyProvider = @TPLoyaltyProvider," +
                 "EMRSubmitStatus = @EMRSubmitStatus" +
                " WHERE ID = @ID");
            POSDB.AddInParameter(cmd, "@LPPointsEarned", DbType.Decimal, accruedPoints);
            POSDB.AddInParameter(cmd, "@EMRREDPointRef", DbType.String, pointReferenceNo ?? string.Empty);
            POSDB.AddInParameter(cmd, "@EMRREDCouponRef", DbType.String, couponReferenceNo ?? string.Empty);
            POSDB.AddInParameter(cmd, "@TpCRMCouponCode", DbType.String, couponCode ?? string.Empty);
            POSDB.AddInParameter(cmd, "@AllowPointAccrual", DbType.Int32, allowAccrual);
            POSDB.AddInParameter(cmd, "@TPLoyaltyProvider", DbType.String, tpLoyaltyProvider ?? string.Empty);
            POSDB.AddInParameter(cmd, "@EMRSubmitStatus", DbType.Int32, emrSubmitStatus);
            POSDB.AddInParameter(cmd, "@ID", DbType.Int32, POSBillId);
            POSDB.ExecuteNonQuery(cmd);
        }

        public void UpdateThirdPartyInPOSBill(string thirdParty, int POSBillId)
        {
            DbCommand cmd = POSDB.GetSqlStringCommand("UPDATE POSBILL SET TPLoyaltyProvider = @TPLoyaltyProvider WHERE ID = @ID");
            POSDB.AddInParameter(cmd, "@TPLoyaltyProvider", DbType.String, thirdParty ?? string.Empty);
            POSDB.AddInParameter(cmd, "@ID", DbType.Int32, POSBillId);
            POSDB.ExecuteNonQuery(cmd);
        }

        public void UpdateThirdPartyInVoidBill(string thirdParty, int POSBillId)
        {
            DbCommand cmd = POSDB.GetSqlStringCommand("UPDATE POSBILLVOID SET TPLoyaltyProvider = @TPLoyaltyProvider WHERE ID = @ID");
            POSDB.AddInParameter(cmd, "@TPLoyaltyProvider", DbType.String, thirdParty ?? string.Empty);
            POSDB.AddInParameter(cmd, "@ID", DbType.Int32, POSBillId);
            POSDB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Unlike the POSBILL updates, the void row is matched by GUID, not by ID; a null guid is
        /// bound as an empty string.
        /// </summary>
        public void UpdateEMRInfoInPOSBillVoid(string guid, string tpLoyaltyProvider, int emrVoidSubmitStatus)
        {
            DbCommand cmd = POSDB.GetSqlStringCommand(@" UPDATE POSBILLVOID SET " +
                " TPLoyaltyProvider = @TPLoyaltyProvider,EMRVoidSubmitStatus = @EMRVoidSubmitStatus " +
                " WHERE GUID = @GUID");
            POSDB.AddInParameter(cmd, "@TPLoyaltyProvider", DbType.String, tpLoyaltyProvider ?? string.Empty);
            POSDB.AddInParameter(cmd, "@EMRVoidSubmitStatus", DbType.Int32, emrVoidSubmitStatus);
            POSDB.AddInParameter(cmd, "@GUID", DbType.String, guid ?? string.Empty);
            POSDB.ExecuteNonQuery(cmd);
        }

        public void UpdateEMRCouponRefNo(string referenceNo, int POSBillId)
        {
            DbCommand cmd = POSDB.GetSqlStringCommand("UPDATE POSBILL SET EMRREDCouponRef = @EMRREDCouponRef WHERE ID = @ID");
            POSDB.AddInParameter(cmd, "@EMRREDCouponRef", DbType.String, referenceNo ?? string.Empty);
            POSDB.AddInParameter(cmd, "@ID", DbType.Int32, POSBillId);
            POSDB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Lists this terminal's coupon and point redemption log rows that were never tied to a
        /// bill (POSBillId null), carry a GUID and are not yet reversed. After
        /// UpdateEMRTransactionLogs writes a non-null reference into a row, that row drops out of
        /// this result.
        /// </summary>
        public DataSet GetEMRTransactionLogs(int terminalId)
        {
            return GetDataSet(string.Format("select * from EMRTRANSACTIONLOG where API in ('RedeemedCoupon', 'RedeemedPoint' ) and TerminalId = {0} and POSBillId is NULL and GUID is Not Null and ReverseRefId is Null", terminalId));
        }
        public void UpdateEMRTransactionLogs(string refId, string Id)
        {
            // ReverseTime comes from the database server's clock through GETDATE(), not from the
            // terminal.
            DbCommand cmd = POSDB.GetSqlStringCommand("UPDATE EMRTransactionLog SET ReverseTime = GETDATE(), ReverseRefId = @ReverseRefId WHERE ID = @ID");
            POSDB.AddInParameter(cmd, "@ReverseRefId", DbType.String, refId);
            POSDB.AddInParameter(cmd, "@ID", DbType.String, Id);
            POSDB.ExecuteNonQuery(cmd);
        }



        #endregion

        /* Start of Third Party API */


        #region API Transactions

        public void InsertEMRAPITransactionLog(string apiName, int terminalID, DateTime requestTime, DateTime? responseTime, string requestBy, string transactionType, string transactionGUID, string apiResponse, string apiReferenceNo, DateTime? apiResponseTime)
        {
            // Records one third-party API call through spAPITransactionLogIns. The two nullable
            // times may be null when no response was received.
            string proc = "spAPITransactionLogIns";

            DbCommand cmd = POSDB.GetStoredProcCommand(proc);

            POSDB.AddInParameter(cmd, "APIName", DbType.String, apiName);
            POSDB.AddInParameter(cmd, "TerminalId", DbType.Int32, terminalID);
            POSDB.AddInParameter(cmd, "RequestTime", DbType.DateTime, requestTime);
            POSDB.AddInParameter(cmd, "RequestBy", DbType.String, requestBy);
            POSDB.AddInParameter(cmd, "TransactionType", DbType.String, transactionType);
            POSDB.AddInParameter(cmd, "TransactionGUID", DbType.String, transactionGUID);
            POSDB.AddInParameter(cmd, "APIResponse", DbType.String, apiResponse);
            POSDB.AddInParameter(cmd, "APIReferenceNo", DbType.String, apiReferenceNo);
            POSDB.AddInParameter(cmd, "APIResponseTime", DbType.DateTime, responseTime);
            POSDB.ExecuteNonQuery(cmd);
        }
        
        #endregion

        /* End of Third Party API*/
        /* Start of Update POSBillId in EMRTransactionLog*/
        public void UpdatePOSBillIdInEMRTransactionLog(int pOSBillId, string GUID)
        {
        }
        /* End */
        /* Start of Clear redemption id*/
        public void UpdateClearRedemptionId(int refId, string GUID, string revertedBy)
       { }
       

        /* End */

        #region POSSession
        public void InsertSessionDetails(int possessionId, DataTable dtpospaymop, DataTable dtpospaymopcount, out Boolean success)
        {
            // Declared once and reused for each stored procedure command below.
            string str;
            DbCommand cmd;
            int belroZaMOPId;
            // Used both to pick the old entries to remove and to tag the new ones, so only
            // "Closing" rows of this session are replaced.
            string source = "Closing";
            DateTime posdate = VeldeBex.AppContext.CurrentDate;

            // The out flag stays false unless every step runs. With no catch block, an exception
            // still reaches the caller after the rollback.
            success = false;
            // The scope is disposed in the finally block. If Complete was not called, that dispose
            // rolls back the deletes together with the inserts.
            TransactionScope _ts = TransactionScopeFactory.CreateTransactionScope();
            try
            {

                // Loads this session's existing closing entries so that their count rows can be
                // removed before the entries themselves.
                DataTable belroZaMOPList = GetPayMOP(null, new VeldeBex.Core.FilterCriteria("Source = 'Closing' and POSSessionId = " + possessionId), null).Tables[0]; ;
                foreach (DataRow dr1 in belroZaMOPList.Rows)
                {
                    Int32 BelroZaMOPId = DBValueToCLRConverter.ToInt(dr1["BelroZaMOPId"], 0);
                    // Count rows are deleted first and the entries after them through
                    // spBelroZaMOPDel, so no count row is left pointing at a removed entry.
                    POSDB.ExecuteNonQuery(CommandType.Text
                        , string.Format(@"Delete from BelroZaMOPCount where BelroZaMOPId = " + BelroZaMOPId));
                }
                str = "spBelroZaMOPDel";
                cmd = POSDB.GetStoredProcCommand(str);
                // A null EntryId is passed alongside the session id and the source.
                POSDB.AddInParameter(cmd, "EntryId", DbType.Int32, null);
                POSDB.AddInParameter(cmd, "POSSessionId", DbType.Int32, possessionId);
                POSDB.AddInParameter(cmd, "Source", DbType.String, source);
                POSDB.ExecuteNonQuery(cmd);

                // Each input row becomes one new entry. Its count rows are then linked to the id
                // the insert returns, not to any id the row carried before.
                foreach (DataRow dr in dtpospaymop.Rows)
                {
                    Int32 posSessionId =possessionId;
                    string mopId = DBValueToCLRConverter.ToString(dr["MOPId"], "");
                    string mopName = DBValueToCLRConverter.ToString(dr["MOPName"], "");
                    string shortCode = DBValueToCLRConverter.ToString(dr["ShortCode"], "");
                    string type = DBValueToCLRConverter.ToString(dr["Type"], "");
                    string currencyId = DBValueToCLRConverter.ToString(dr["CurrencyId"], "");
                    Int32 displayOrder = DBValueToCLRConverter.ToInt(dr["DisplayOrder"], 0);
                    Decimal amt = DBValueToCLRConverter.ToDecimal(dr["Amount"], Decimal.Zero);
                    Int32 isCountApplicable = DBValueToCLRConverter.ToInt(dr["IsCountApplicable"], 0);
                    // This value from the row is replaced by the new entry's id once the insert
                    // has run.
                    belroZaMOPId = DBValueToCLRConverter.ToInt(dr["BelroZaMOPId"], 0);
                    
                    str = "spBelroZaMOPIns";
                    cmd = POSDB.GetStoredProcCommand(str);
                    POSDB.AddInParameter(cmd, "POSSessionId", DbType.Int32, posSessionId);
                    POSDB.AddInParameter(cmd, "Source", DbType.String, source);
                    POSDB.AddInParameter(cmd, "EntryId", DbType.Int32, null);
                    POSDB.AddInParameter(cmd, "EntryDate", DbType.DateTime, posdate);
                    POSDB.AddInParameter(cmd, "EntryNo", DbType.String, null);
                    // The MOPId text is bound as Int32, so it must hold an integer, or the command
                    // fails when it runs and the whole scope rolls back.
                    POSDB.AddInParameter(cmd, "MOPId", DbType.Int32, mopId);
                    POSDB.AddInParameter(cmd, "MOPDesc", DbType.String, mopName);
                    POSDB.AddInParameter(cmd, "MOPShortCode", DbType.String, shortCode);
                    POSDB.AddInParameter(cmd, "MOPType", DbType.String, type);
                    POSDB.AddInParameter(cmd, "CurrencyId", DbType.String, currencyId);
                    POSDB.AddInParameter(cmd, "DisplayOrder", DbType.Int32, displayOrder);
                    POSDB.AddInParameter(cmd, "Amount", DbType.Decimal, amt);
                    POSDB.AddInParameter(cmd, "IsCountApplicable", DbType.Int32, isCountApplicable);

                    POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 10);
                    POSDB.ExecuteNonQuery(cmd);
                    // The new id comes from the NewId output. If the procedure leaves it null,
                    // ToString gives an empty string and int.Parse throws.
                    belroZaMOPId = int.Parse(POSDB.GetParameterValue(cmd, "NewId").ToString());
            
                    Int32 chkApplicable = DBValueToCLRConverter.ToInt(dr["IsCountApplicable"], 0);
                    // Count rows are written only when IsCountApplicable is exactly 1; a missing
                    // value converts to 0 and writes none.
                    if (chkApplicable == 1)
                    {
                        
                        if (dtpospaymopcount != null)
                        {
                            if (dtpospaymopcount.Rows.Count > 0)
                            {
                                // MOPId is quoted as text in the filter, e.g. MOPId 5 gives "MOPId
                                // = '5'", and the sort only groups the matches.
                                DataRow[] mopCounts = dtpospaymopcount.Select("MOPId = '" + dr["MOPId"] + "'", "MOPId");
                                foreach (DataRow dr1 in mopCounts)
                                {
                                    Decimal denomination = DBValueToCLRConverter.ToDecimal(dr1["Denomination"], decimal.Zero);
                                    // A denomination of zero, or one that is missing and converts
                                    // to zero, writes no count row.
                                    if (denomination == decimal.Zero)
                                    {
                                        continue;
                                    }
                                    
                                    str = "spBelroZaMOPCountIns";
                                    cmd = POSDB.GetStoredProcCommand(str);
                                    POSDB.AddInParameter(cmd, "BelroZaMOPId", DbType.Int32, belroZaMOPId);
                                    POSDB.AddInParameter(cmd, "POSSessionId", DbType.String, posSessionId);
                                    // Raw cell values are passed here, so DBNull cells go to the
                                    // procedure as they are.
                                    POSDB.AddInParameter(cmd, "PerUnitValue", DbType.Decimal, dr1["Denomination"]);
                                    POSDB.AddInParameter(cmd, "NoOfUnit", DbType.Int32, dr1["Quantity"]);
                                    POSDB.AddInParameter(cmd, "Remarks", DbType.String, dr1["Remarks"]);
                                    POSDB.AddInParameter(cmd, "CountAmount", DbType.Decimal, dr1["Amount"]);

                                    POSDB.ExecuteNonQuery(cmd);
                                }
                            }
                        }
                    }

                }
                // True only after every delete and insert has run; it is set just before Complete.
                success = true;


                _ts.Complete();
            }
            finally
            {
                if (_ts != null) _ts.Dispose();
            }


        }

        #endregion

        #region BO Request Methods
        /// <summary>
        /// True only when the bill exists with EMRSubmitStatus 1, the value UpdateEMRInfoInPOSBill
        /// can write; any other status, or no such bill, returns false.
        /// </summary>
        public Boolean IsBillSubmittedToEMR(int billId)
        {
            return GetDataSet(string.Format(@"select * from POSBill where ID = {0} and EMRSubmitStatus = 1 ", billId)).Tables[0].Rows.Count > 0;
        }

        public DataTable GetPOSBillVoidForEMR(int billId)
        {
            // The outer joins keep the void bill even when it has no customer or no ISD row; those
            // columns then come back null.
            string query = string.Format("select pbv.* from " +

                       "(Select pb.id, VoidBillNo BillNo, VoidBillDate BillDate,VoidOn VoidDate, GUID, MOBILE,ISDCode, LoyaltyMembershipNo, c.IsEmployee from POSBILLVOID pb " +
                      "left outer join CUSTOMER c on pb.CustomerId = c.CustomerId " +
                       "left outer join MDISD d on c.MDISDId = d.Id) pbv " +
                       "where pbv.id = {0}", billId);


            return GetDataSet(query).Tables[0];

        }

        #endregion End of BO Request Methods

        #region CN OTP Code
        /// <summary>
        /// Stores the given encrypted OTP as it is; a null value becomes an empty string.
        /// </summary>
        public void SaveOTPinPOSBillCN(int posBillCNId, string encryptedOTP)
        {
            DbCommand cmd = POSDB.GetSqlStringCommand(@"UPDATE POSBillCN SET OTPCode = @OTPCode WHERE ID = @ID");
            POSDB.AddInParameter(cmd, "@OTPCode", DbType.String, encryptedOTP ?? string.Empty);
            POSDB.AddInParameter(cmd, "@ID", DbType.Int32, posBillCNId);
            POSDB.ExecuteNonQuery(cmd);
        }
        #endregion CN OTP End
        #region Get POS Bills for Search

        public POSBillSearch GetPOSBillSearchBills(string filtercriteria)
        {
            POSBillSearch data = new POSBillSearch();
            // The argument is run as the complete query text, not as a filter.
            DataSet returnData = GetDataSet(filtercriteria);
            // preserveChanges is true, and MissingSchemaAction.Ignore drops any result column that
            // BillDetail does not define.
            data.BillDetail.Merge(returnData.Tables[0], true, System.Data.MissingSchemaAction.Ignore);
            return data;
        }
        #endregion
        #region Return Note
        /// <summary>
        /// Returns every return-item row recorded against the bill.
        /// </summary>
        public DataSet GetPOSBillItemReturn(int POSBillId)
        {
            string query = string.Format(@"Select * from posbillitemreturn where POSBillId = {0}", POSBillId);
            return GetDataSet(query);
        }

        #endregion


    }


}
