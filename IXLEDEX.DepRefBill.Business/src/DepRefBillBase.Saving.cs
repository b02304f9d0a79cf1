/*
 * Saves a deposit or refund bill, along with the credit note, debit note, payment-mode and
 * gift-voucher rows that go with it. Save_Data first checks the license and, for a bill that has
 * no id yet, checks that the session is open. A new bill then goes through these steps in order:
 * lock gift-voucher leaves, validate and adjust redeemed global credit notes, insert the bill
 * under pseudo numbers, adjust the payment-mode (MOP) rows, check the totals, replace the pseudo
 * numbers with real ones, record global credit notes and OTPs, and insert the MOP rows. An
 * existing bill only gets a cash-limit check, a header update and a MOP rewrite. Every edit to a
 * MOP row is made inside BypassAuthorizationChecks, with _insideComputeMOP set to true while the
 * edit runs.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using NPOS.Types.DepRefBill;
using IXLEDEX.SharedBusiness.Business;
using IXLEDEX.Globalization;
using NPOS.Types.Terminal;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.Security.Business;
using IXLEDEX.DocNumbering;
using IXLEDEX.DocNumbering.Business;
using NPOS.LicenseHelper;
using AppContext = VeldeBex.AppContext;



namespace IXLEDEX.DepRefBill.Business
{
    public partial class DepRefBillBase : RootBusinessObjectBase, NPOS.Types.DepRefBill.IDepRefBillBase, IRootBusinessObject, ISavableBusinessObject, IBusinessObject, IDisposable, ICreationTrackingTarget, IModificationTrackingTarget
    {
        /// <summary>
        /// Branches on IsNew: the first branch inserts a new bill and its notes, and the else
        /// branch updates an existing one. Any failed check throws BLLException. The license and
        /// session checks run before any DAL write.
        /// </summary>
        protected override void Save_Data()
        {
            // result receives the id returned by InsertDepRefBill. It is the parent id for the
            // credit or debit note inserts and for the MOP insert, and it ends up in _billId.
            // CreditResult and DebitResult hold the ids of the inserted credit and debit note
            // rows.
            int result = 0;
            int CreditResult = 0;
            int DebitResult = 0;

            int OrderCount = 0;
            bool IsOtpSent = false;
            string OTPMessage = string.Empty;
            // The global credit note fields are assigned only when a credit note is issued below.
            // Clearing them here means a save that issues no credit note leaves them empty rather
            // than holding the previous save's values.
            _globalPOSBillCNId = string.Empty;
            _globalPOSBillCNNo = string.Empty;
            _isGlobalPOSBillUpdatedInWeb = false;
            _isGlobalCN = 0;

            // Collects the scheme id of each document number generator that draws a real number in
            // this save: the bill scheme, plus the credit note or debit note scheme when one is
            // issued.
            List<string> schms = new List<string>();

            // Each of these six values stays an empty string when its setting is missing from
            // AppContext. All six are passed to CheckSession.
            string serverPath = string.Empty;
            string serverName = string.Empty;
            string serverPort = string.Empty;
            string domain = string.Empty;
            string domainUserName = string.Empty;
            string domainPassword = string.Empty;

            // Each setting is read only when HasSettings finds it, so a missing key leaves the
            // empty default instead of failing the read.
            if (AppContext.HasSettings<string>("TOKEN"))
                serverPath = AppContext.GetSetting<string>("TOKEN");
            if (AppContext.HasSettings<string>("SERVERMACHINENAME"))
                serverName = AppContext.GetSetting<string>("SERVERMACHINENAME");
            if (AppContext.HasSettings<string>("SERVERPORT"))
                serverPort = AppContext.GetSetting<string>("SERVERPORT");
            if (AppContext.HasSettings<string>("DOMAIN"))
                domain = AppContext.GetSetting<string>("DOMAIN");
            if (AppContext.HasSettings<string>("DOMAINUSERNAME"))
                domainUserName = AppContext.GetSetting<string>("DOMAINUSERNAME");
            if (AppContext.HasSettings<string>("DOMAINPASSWORD"))
                domainPassword = AppContext.GetSetting<string>("DOMAINPASSWORD");

            // _currentSession is replaced only when a SessionInfo setting exists; otherwise it
            // keeps whatever value it already had.
            if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
                _currentSession = AppContext.GetSetting<POSSessionInfo>("SessionInfo");

            // The first three characters of the returned string act as a status code. Only "100"
            // lets the save go on. Any other prefix is turned into an int and passed to
            // GetErrorDetails, and the resulting text is thrown. For example, a prefix "042"
            // becomes 42.
            string licenseKey = POSLicenseHelper.Instance.CheckSession(serverPath, serverName, serverPort, domain, domainUserName, domainPassword);
            if (licenseKey.Substring(0, 3) != "100")
                throw new BLLException(POSLicenseHelper.Instance.GetErrorDetails(Convert.ToInt32(licenseKey.Substring(0, 3))));

            // A DepRefBillId of zero marks a bill that has not been saved yet, and only such a
            // bill needs an open session. Updates to an existing bill skip this check.
            if (DepRefBillId == 0)
            {
                if (!IsSessionActive())
                    throw new BLLException(String.Format(AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")));
            }
            // CUId is passed to the gift-voucher lock and also forms the first half of a global
            // credit note id, "CUId-CreditResult".
            string CUId = string.Empty;
            CUId = _myStore.CUID;
            // POSOrderId stays null unless an order is attached. It is passed to
            // InsertDepRefBillCN and UpdateDepRefBill.
            int? POSOrderId;
            POSOrderId = null;
            if (POSOrder.HasValue)
                POSOrderId = POSOrder.POSOrderId;
            // Convert.ToInt32 turns the store id into the int expected by InsertDepRefBillMOP in
            // both branches.
            int intStoreId = Convert.ToInt32(_myStore.StoreId);

            if (IsNew)
            {
                // Lock Gift Voucher leaves in other store in LAN/WEB
                string createdby = VeldeBex.DBValueToCLRConverter.ToInt(((NPOSUser)AppContext.User).UserId, 0) + " : " + ((NPOSUser)AppContext.User).UserFullName;
                string lockedby = _terminal.TerminalId + " : " + _terminal.TerminalName;

                int? lastBillId = null;

                // The bill has not been inserted yet, so this MAX returns the previous bill of the
                // same DepRefType on this terminal. DepRefType has its quotes doubled, and null
                // becomes an empty string. The Rows.Count guard covers an empty result set.
                DataSet dtsLastBillId = _DAL.GetDepRefBills(new ColumnList("Max(POSDepRefBillId) as LastBillId"),
                                                              new FilterCriteria("DepRefType = '" + (DepRefType ?? "").Replace("'", "''") + "' and TerminalId = " + _terminal.TerminalId),
                                                              null);

                lastBillId = dtsLastBillId.Tables[0].Rows.Count > 0 ?
                       VeldeBex.DBValueToCLRConverter.ToNullableInt(dtsLastBillId.Tables[0].Rows[0]["LastBillId"]) : (int?)null;

                // Picks the gift-voucher denomination rows, meaning VCHType 'GVH' with a positive
                // DenoAmt. They are locked only when at least one exists.
                NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPDenoRow[] arrGiftVouchers =
                     (NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPDenoRow[])DepRefBillMOPDenos.Select("VCHType = 'GVH' and DenoAmt > 0");

                if (arrGiftVouchers.Length > 0)
                {
                    // elevatedLocks is filled by LockGVLeavesInWeb and maps a GVleavesId to the
                    // data version produced by the lock.
                    Dictionary<string, long> elevatedLocks = null;

                    // Both catch blocks append the exception message to this prefix, log the
                    // combined text and rethrow it as a BLLException. As a result, SQL errors and
                    // other errors reach the caller as the same exception type.
                    string errorMessage = "\nERROR: Gift voucher redemption is failed.";
                    try
                    {
                        _DAL.LockGVLeavesInWeb(arrGiftVouchers, lockedby, createdby, BillDate, lastBillId, "POSDEPREFBILL", CUId, out elevatedLocks);
                    }
                    catch (System.Data.SqlClient.SqlException sqlEx)
                    {
                        errorMessage = errorMessage + " " + sqlEx.Message + ".";
                        VeldeBex.Logger.LogToFile("ERROR: " + errorMessage);
                        throw new BLLException(errorMessage);
                    }
                    catch (Exception ex)
                    {
                        errorMessage = errorMessage + " " + ex.Message + ".";
                        VeldeBex.Logger.LogToFile("ERROR: " + errorMessage);
                        throw new VeldeBex.Core.BLLException(errorMessage);
                    }

                    // Copies each returned version into the DataVersion of the first denomination
                    // row with that GVleavesId. These same rows are later passed to
                    // InsertDepRefBillMOP.
                    using (BypassAuthorizationChecks)
                    {
                        // Update sync versions for Gift Voucher lock
                        foreach (KeyValuePair<string, long> kv in elevatedLocks)
                        {
                            NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPDenoRow[] arrGVLockedDatarows =
                                    (NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPDenoRow[])DepRefBillMOPDenos.Select("GVleavesId = '" + kv.Key + "'");

                            arrGVLockedDatarows[0].DataVersion = kv.Value;
                        }
                    }
                }

                // Update Location and Status of Credit Notes used in the Bill
                string strCreditNoteIds = "";
                string strGlobalCreditNoteIds = "";
                foreach (DepRefBillCollection.GlobalDepRefBillCNRow rowGlobalCN in _globalCreditNotesTable)
                {
                    strGlobalCreditNoteIds += "'" + (rowGlobalCN.GlobalPOSBillCNId ?? "").Replace("'", "''") + "',";
                }
                if (!string.IsNullOrEmpty(strGlobalCreditNoteIds))
                    strGlobalCreditNoteIds = strGlobalCreditNoteIds.TrimEnd(',');

                // An empty list means no global credit notes were redeemed, so all of the web
                // checks and the adjustment below are skipped.
                if (!string.IsNullOrEmpty(strGlobalCreditNoteIds))
                {
                    string alreadyAdjustedMessage = string.Empty;
                    string alreadyLockedMessage = string.Empty;
                    string alreadyVoidMessage = string.Empty;

                    // Reads the web copies of the redeemed notes. Every note with a positive
                    // CNRAdjAmount, set IsLocked or set IsVoid adds its number to the matching
                    // list, so a single exception can report all of the problems together.
                    DataSet dsGlobalCreditNote = _DAL.GetGlobalCN_Web(strGlobalCreditNoteIds);

                    foreach (DataRow _row in dsGlobalCreditNote.Tables[0].Rows)
                    {
                        decimal? cnradjamt = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(_row["CNRAdjAmount"]);
                        bool blnLocked = VeldeBex.DBValueToCLRConverter.ToBoolean(_row["IsLocked"]);
                        bool blnVoid = VeldeBex.DBValueToCLRConverter.ToBoolean(_row["IsVoid"]);
                        if (cnradjamt.HasValue && cnradjamt.Value > 0)
                            alreadyAdjustedMessage += VeldeBex.DBValueToCLRConverter.ToString(_row["GlobalPOSBillCNNo"], "") + ",";
                        if (blnLocked)
                            alreadyLockedMessage += VeldeBex.DBValueToCLRConverter.ToString(_row["GlobalPOSBillCNNo"], "") + ",";
                        if (blnVoid)
                            alreadyVoidMessage += VeldeBex.DBValueToCLRConverter.ToString(_row["GlobalPOSBillCNNo"], "") + ",";
                    }
                    // The message has one line for each non-empty list, each with its trailing
                    // comma removed, for example "Already locked credit notes: N1,N2".
                    if ((!String.IsNullOrEmpty(alreadyAdjustedMessage) || !String.IsNullOrEmpty(alreadyLockedMessage) || !string.IsNullOrEmpty(alreadyVoidMessage)))
                    {
                        string errormessage = "Bill cannot be saved for the following reasons:" + Environment.NewLine + Environment.NewLine;

                        if (alreadyAdjustedMessage.Trim().Length > 0)
                        {
                            errormessage = errormessage + "Already adjusted credit notes: " + alreadyAdjustedMessage.TrimEnd(',') + "\n";
                        }
                        if (alreadyLockedMessage.Trim().Length > 0)
                        {
                            errormessage = errormessage + "Already locked credit notes: " + alreadyLockedMessage.TrimEnd(',') + "\n";
                        }

                        if (alreadyVoidMessage.Trim().Length > 0)
                        {
                            errormessage = errormessage + "Already void credit notes: " + alreadyVoidMessage.TrimEnd(',');
                        }
                        throw new BLLException(errormessage);

                    }
                    // Runs a second check on the same id list through GetCreditNotes. This one
                    // looks only at the adjusted amount and throws if any note already has a
                    // positive CNRAdjAmount.
                    dsGlobalCreditNote = _DAL.GetCreditNotes(strGlobalCreditNoteIds);
                    string outstandingalreadyAdjustedMessage = string.Empty;

                    foreach (DataRow _row in dsGlobalCreditNote.Tables[0].Rows)
                    {
                        decimal? cnradjamt = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(_row["CNRAdjAmount"]);
                        if (cnradjamt.HasValue && cnradjamt.Value > 0)
                            outstandingalreadyAdjustedMessage += VeldeBex.DBValueToCLRConverter.ToString(_row["GlobalPOSBillCNNo"], "") + ",";
                    }

                    if ((!String.IsNullOrEmpty(outstandingalreadyAdjustedMessage)))
                    {
                        string errormessage = "Bill cannot be saved for the following reasons:" + Environment.NewLine + Environment.NewLine;

                        if (outstandingalreadyAdjustedMessage.Trim().Length > 0)
                        {
                            errormessage = errormessage + "Already adjusted credit notes: " + outstandingalreadyAdjustedMessage.TrimEnd(',') + "\n";
                        }

                        throw new BLLException(errormessage);

                    }

                    // The new bill is not inserted yet, so this returns the terminal's previous
                    // bill id, or null when there is none. That id is recorded against the credit
                    // note adjustment in the web.
                    DataSet dsLast = _DAL.GetLastBillInCurrentTerminal(_terminal.TerminalId);
                    int? intBillId = null;
                    if (dsLast.Tables[0].Rows.Count > 0)
                        intBillId = VeldeBex.DBValueToCLRConverter.ToNullableInt(dsLast.Tables[0].Rows[0]["POSDepRefBillId"]);

                    // The adjustment is written to the web before the bill row is inserted and
                    // before the amount checks further down run. The terminal part here is
                    // "id:name" with no spaces around the colon.
                    _DAL.UpdateGlobalCNAdjustmentInfoInWeb(_globalCreditNotesTable, _myStore.CUID,
                                                           intBillId,
                                                           ((NPOSUser)AppContext.User).Name,
                                                           _terminal.TerminalId + ":" + _terminal.TerminalName);
                }
                // Pseudo numbers are used for the inserts. GenerateNextNumber replaces them later,
                // once every amount check has passed, and receives the pseudo number as its last
                // argument.
                BillNo = _billDocNumberGenerator.GeneratePseudoNumber();
                if (_saveAsCreditNote)
                    IssuedCRNoteNo = _creditNoteDocNumberGenerator.GeneratePseudoNumber();
                if (_saveAsDebitNote)
                    IssuedDNNoteNo = _debitNoteDocNumberGenerator.GeneratePseudoNumber();

                // The defaults are a null customer and terminal 0. Each is replaced only when the
                // corresponding value exists.
                string customerId;
                int terminalId;
                customerId = null; terminalId = 0;

                if (Customer.HasValue)
                    customerId = Customer.CustomerId;
                // Reloads Terminal by machine name. The terminalId stored on the bill and on the
                // notes comes from this lookup, while the lock and last-bill lookups above use
                // _terminal.
                Terminal = NPOS.Types.Terminal.TerminalInfo.Get(System.Environment.MachineName);
                if (Terminal.HasValue)
                    terminalId = Terminal.TerminalId;
                String cardNo = string.Empty;
                if (Customer.Card.HasValue)
                    cardNo = Customer.Card.CardNo;

                // amt is the credit note amount: BalanceAmount for a deposit ("D") and Amount for
                // any other type.
                decimal amt = DepRefType == "D" ? BalanceAmount : Amount;

                // Insert bill
                result = _DAL.InsertDepRefBill
                        (
                            DepRefBillId,
                            BillNo,
                            BillDate,
                            DepRefType,
                            terminalId,
                            SessionId,
                            customerId,
                            Remarks,
                            NoOfPrints,
                            cardNo,
                            (DepRefType == "D") ? CollectionAmount : Amount,
                            UDF1, UDF2, UDF3, UDF4, UDF5,
                            UDF6, UDF7, UDF8, UDF9, UDF10,
                            UDFNUM01, UDFNUM02, UDFNUM03, UDFNUM04, UDFNUM05,
                            UDFDATE01, UDFDATE02, UDFDATE03, UDFDATE04, UDFDATE05,
                            CreatedOn,
                            CreatorId,
                            ModifiedOn,
                            ModifierId,
                            _timestamp,
                            POSOrder,
                            _OTPCode,
                            Customer.HasValue ? Customer.Mobile : "",
                            _OTPAuthorizedBy,
                            GUID,
                            IsNew ? _billDocNumberGenerator.SchemeId : _docSchemeId
                        );
                if (_saveAsCreditNote)
                {
                    #region Save As CreditNote

                    // The credit note is linked to the new bill through result. Its amount is amt,
                    // and IssuedCRNoteNo is passed in three places. A store id that cannot be
                    // converted becomes 0.
                    CreditResult = _DAL.InsertDepRefBillCN(IssuedCRNoteNo, BillDate, customerId, Remarks, amt, result, POSOrderId, 0, 0, IssuedCRNoteNo, IssuedCRNoteNo, VeldeBex.DBValueToCLRConverter.ToInt(_myStore.StoreId, 0), BillNo, _creditNoteDocNumberGenerator.SchemeId, terminalId);
                    using (BypassAuthorizationChecks)
                    {
                        // Saving as a credit note expects a MOP row of type CNI; the first one
                        // found is updated.
                        DataRow[] arr = _depRefBillMOPs.Select("MOPType = 'CNI'");
                        NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPsRow cnimop = (NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPsRow)arr[0];

                        //Do not compute MOP because OTP Authorized will be lost
                        try
                        {
                            // The finally block resets _insideComputeMOP even when a cash-limit
                            // check throws, so later MOP edits outside this block are computed as
                            // usual.
                            _insideComputeMOP = true;

                            //Update POSBillCNId property for Credit Note MOP
                            DataRow[] arrCash = _depRefBillMOPs.Select("MOPType = 'CSH'");
                            // The CNI row is updated only inside this block, so it is updated only
                            // when at least one CSH row exists. Without a CSH row, the CNI row
                            // keeps its values.
                            if (arrCash.Length > 0)
                            {
                                decimal TotalcashReceived = arrCash.Sum(row => row.Field<decimal>("BaseAmt"));
                                decimal? ReceivedLimit = null;
                                // When the RestrictCashTransactions policy is missing, the limit
                                // stays null and no check runs. A value that cannot be converted
                                // becomes 0.
                                if(PolicySettingReader.Read("RestrictCashTransactions") != null)
                                    ReceivedLimit = VeldeBex.DBValueToCLRConverter.ToDecimal(PolicySettingReader.Read("RestrictCashTransactions"), decimal.Zero);
                                if (ReceivedLimit.HasValue)
                                {
                                    if (TotalcashReceived > 0)
                                    {
                                        // The limit is inclusive, so cash equal to it is rejected.
                                        // For example, with a limit of 200000, cash of 150000 and
                                        // 60000 already taken from the customer today, the total
                                        // is 210000, which is at least 200000, so the save throws.
                                        if (TotalcashReceived >= ReceivedLimit)
                                        {
                                            throw new BLLException("Total cash received in this transaction is beyond the limits specified as per the current policy setting. You are not allowed to receive " + ReceivedLimit + " and above in cash in a single transaction.\n\nNote: You can use other mode of payments for amount above the specified limit.");
                                        }
                                        else
                                            if (!string.IsNullOrEmpty(Customer.CustomerId))
                                            {
                                                // Only the date part of BillDate is passed, so the
                                                // day's cash from the customer is added to this
                                                // bill's cash.
                                                decimal DayReceived = GetPosBillCSH(Customer.CustomerId, BillDate.Date);
                                                decimal TotalDayReceived = DayReceived + TotalcashReceived;
                                                if (TotalDayReceived >= ReceivedLimit)
                                                    throw new BLLException("You are exceeding the total cash allowed to be received from the same customer in total in a single day as per the current policy setting. You have already received a total of " + DayReceived + " cash in other transactions today.\nYou are not allowed to receive " + ReceivedLimit + " and above in cash in a day.\n\nNote: You can use other mode of payments for amount above the specified limit.");
                                            }
                                    }
                                }
                                // Links the CNI row to the new credit note and makes it a fully
                                // used negative tender. For example, a deposit with a
                                // BalanceAmount of 500 gives BaseTender -500, BaseBalance 0 and
                                // BaseAmt -500. Types other than D and R leave these amounts
                                // unchanged.
                                cnimop["POSBillCNId"] = CreditResult;
                                if (DepRefType == "D")
                                {
                                    cnimop["BaseTender"] = (-1) * BalanceAmount;
                                    cnimop["BaseBalance"] = 0.00m;
                                    cnimop["BaseAmt"] = (-1) * BalanceAmount;
                                }
                                else if (DepRefType == "R")
                                {
                                    cnimop["BaseTender"] = (-1) * Amount;
                                    cnimop["BaseBalance"] = 0.00m;
                                    cnimop["BaseAmt"] = (-1) * Amount;
                                }
                            }
                        }
                        finally
                        {
                            _insideComputeMOP = false;
                        }
                    }
                    #endregion Saving Credit Note
                }
                else if (_saveAsDebitNote)
                {
                    #region Saving as Debit Note
                    // The debit note uses the absolute balance, so a BalanceAmount of -300 gives a
                    // note of 300. result links the note to the bill.
                    DebitResult = _DAL.InsertDepRefBillDN(IssuedDNNoteNo, BillDate, customerId, Remarks, Math.Abs(BalanceAmount), result, 0, CreatorId, CreatedOn, _debitNoteDocNumberGenerator.SchemeId, terminalId);
                    using (BypassAuthorizationChecks)
                    {
                        // This branch expects both a CSH row and a DNI row. The DNI row gets the
                        // note id and the absolute balance as both tender and amount. The CSH
                        // row's balance is set to zero.
                        DataRow[] arr1 = _depRefBillMOPs.Select("MOPType = 'CSH'");
                        NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPsRow mop1 = (NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPsRow)arr1[0];
                        DataRow[] dbnotes = _depRefBillMOPs.Select("MOPType = 'DNI'");
                        NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPsRow mop = (NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPsRow)dbnotes[0];
                        //Do not compute MOP because OTP Authorized will be lost
                        try
                        {
                            _insideComputeMOP = true;
                            mop["POSBillDNId"] = DebitResult;
                            mop["BaseTender"] = Math.Abs(BalanceAmount);
                            mop["BaseBalance"] = 0.00m;
                            mop["BaseAmt"] = Math.Abs(BalanceAmount);
                            mop1["BaseBalance"] = 0.00m;
                        }
                        finally
                        {
                            _insideComputeMOP = false;
                        }
                    }
                    #endregion Saving Debit Note
                }
                else
                {
                    using (BypassAuthorizationChecks)
                    {
                        // Runs when no note is issued and either amount is positive. The CSH
                        // balance becomes BalanceAmount for D or Amount for R, and BaseAmt is set
                        // to tender minus balance. For example, a tender of 1000 with a
                        // BalanceAmount of 200 gives a BaseAmt of 800.
                        if (BalanceAmount > 0 || Amount > 0)
                        {
                            DataRow[] arr1 = _depRefBillMOPs.Select("MOPType = 'CSH'");
                            NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPsRow mop1 = (NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPsRow)arr1[0];

                            //Do not compute MOP because OTP Authorized will be lost
                            try
                            {
                                _insideComputeMOP = true;

                                if (DepRefType == "D")
                                    mop1["BaseBalance"] = BalanceAmount;
                                else if (DepRefType == "R")
                                    mop1["BaseBalance"] = Amount;
                                mop1["BaseAmt"] = (decimal)mop1["BaseTender"] - (decimal)mop1["BaseBalance"];
                            }
                            finally
                            {
                                _insideComputeMOP = false;
                            }
                        }
                    }
                }

                // Check for amount
                if (DepRefType == "D")
                {
                    decimal SumOfBaseTender = VeldeBex.DBValueToCLRConverter.ToDecimal(DepRefBillMOPs.Compute("SUM(BaseTender)", "MOPType <> 'DNI' AND MOPType <> 'CNI' AND MOPType <> 'DNA'"), decimal.Zero);
                    if (CollectionAmount != SumOfBaseTender)
                        throw new BLLException(String.Format(AppContext.ResourceManager.GetString("DepRefBill_CollectionAmountNotEqualSumOfPositiveMOPs")));
                }

                // For a refund, Amount must equal the absolute tender summed over every MOP except
                // CNI, DNI, EDC, CSH and DNA. For example, an Amount of 500 against a single MOP
                // tender of -500 passes.
                if (DepRefType == "R")
                {
                    decimal SumOfBaseTender = VeldeBex.DBValueToCLRConverter.ToDecimal(DepRefBillMOPs.Compute("SUM(BaseTender)", "MOPType <> 'CNI' AND MOPType <> 'DNI' AND MOPType <> 'EDC' AND MOPType <> 'CSH' AND MOPType <> 'DNA'"), decimal.Zero);
                    if (Amount != Math.Abs(SumOfBaseTender))
                        throw new BLLException(String.Format(AppContext.ResourceManager.GetString("DepRefBill_RefundAmountNotEqualtoMOPs")));
                }

                // Across all MOP rows, BaseAmt must net to zero. For example, cash of +800 and a
                // CNI row of -800 gives 0; any leftover throws.
                decimal BaseAmtSum = VeldeBex.DBValueToCLRConverter.ToDecimal(DepRefBillMOPs.Compute("Sum(BaseAmt)", ""), decimal.Zero);
                if (BaseAmtSum != 0)
                    throw new BLLException(String.Format(AppContext.ResourceManager.GetString("DepRefBill_BaseAmtNotZero")));

                //Update Bill Number using Scheme
                BillNo = _billDocNumberGenerator.GenerateNextNumber("POSDepRefBill", "BillNo", BillDate, BillNo);
                schms.Add(_billDocNumberGenerator.SchemeId.ToString());

                if (_saveAsCreditNote)
                {
                    // _depRefBillCNId keeps the credit note id. The credit note then gets its real
                    // number from the POSBillCN / CNNo scheme.
                    _depRefBillCNId = CreditResult;

                    //Update Bill Number using Scheme
                    IssuedCRNoteNo = _creditNoteDocNumberGenerator.GenerateNextNumber("POSBillCN", "CNNo", BillDate, IssuedCRNoteNo);
                    schms.Add(_creditNoteDocNumberGenerator.SchemeId.ToString());

                    DataRow[] arr = _depRefBillMOPs.Select("MOPType = 'CNI'");
                    NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPsRow cnimop = (NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPsRow)arr[0];
                    // AllowGlobalIssueReceive on the CNI row decides the global path, and its
                    // value is also kept in _isGlobalCN. A bill with a POS order always takes the
                    // else branch, whatever this flag holds.
                    int isGlobal = 0;
                    isGlobal = cnimop.AllowGlobalIssueReceive;
                    _isGlobalCN = isGlobal;
                    int intStoreCMUID = VeldeBex.DBValueToCLRConverter.ToInt(_myStore.StoreId, 0);
                    if (isGlobal.Equals(1) && !POSOrder.HasValue)
                    {
                        // IsGlobalUnique is read from the first active 'Credit Note' scheme row
                        // and stays false when no such row exists.
                        bool IsGlobalReferenceNumber = false;
                        DataSet ds = new DataSet();
                        ds = _DAL.GetDocSchemes(new ColumnList("DocSchemeId", "IsGlobalUnique"),
                                                new FilterCriteria("MenuName In ('Credit Note') and IsExtinct = 0"),
                                    null);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            IsGlobalReferenceNumber = VeldeBex.DBValueToCLRConverter.ToBoolean(ds.Tables[0].Rows[0]["IsGlobalUnique"]);
                        }
                        // The global id is CUId, a hyphen and the credit note id, for example
                        // "S1-57". When the scheme is globally unique, the reference number is the
                        // note number alone. Otherwise it is "SDICode-57-noteNo".
                        _globalPOSBillCNId = CUId + "-" + CreditResult;
                        if (IsGlobalReferenceNumber)
                        {
                            _globalPOSBillCNNo = IssuedCRNoteNo;
                        }
                        else
                            _globalPOSBillCNNo = _myStore.SDICode + "-" + CreditResult + "-" + IssuedCRNoteNo;

                        // An OTP is produced only when the customer has a mobile number and the
                        // policy, compared in upper case, matches the text below. If the customer
                        // has no mobile, encryptedOTP is cleared. If there is a mobile but the
                        // policy does not match, encryptedOTP keeps its earlier value.
                        if (!string.IsNullOrEmpty(Customer.Mobile))
                        {
                            string authenicationforCNR = PolicySettingReader.Read("OTPAuthenticationForCNRInPOS").ToString();

                            if (authenicationforCNR.ToUpper() == "YES (GENERATE AT THE TIME OF ISSUE)")
                            {
                                int? otpnumber = IXLEDEX.SharedBusiness.Business.OTPGenerateandSend.Generate();

                                if (otpnumber.HasValue)
                                {
                                    IsOtpSent = OTPGenerateandSend.SendOTP(otpnumber, _globalPOSBillCNNo, Customer.Mobile, out OTPMessage);

                                    // The encrypted text is the global id, then "||", then the
                                    // OTP, for example "S1-57||123456". The OTP is sent to the
                                    // mobile with the note's reference number.
                                    string otpToEncrypt = _globalPOSBillCNId + "||" + otpnumber.ToString();

                                    encryptedOTP = IXLEDEX.Common.SecurityProvider.Encrypt(otpToEncrypt, "");
                                }
                            }
                        }
                        else
                            encryptedOTP = String.Empty;


                        VeldeBex.Logger.LogToFile("Updating global credit note number in POSBillCN...");
                        // Writes the global flag, global id, reference number, store id, final
                        // bill number and encrypted OTP to the credit note row that was inserted
                        // earlier.
                        _DAL.UpdatePOSBillCN(CreditResult, isGlobal, _globalPOSBillCNId,
                            _globalPOSBillCNNo,
                            0, intStoreCMUID, BillNo, encryptedOTP);

                        using (BypassAuthorizationChecks)
                        {
                            try
                            {
                                _insideComputeMOP = true;
                                // Copies the global id onto the CNI MOP row, which
                                // InsertDepRefBillMOP later saves.
                                cnimop.GlobalPOSBillCNId = _globalPOSBillCNId;
                            }
                            finally
                            {
                                _insideComputeMOP = false;
                            }
                        }
                    }
                    else
                    {
                        // The non-global path builds the same global id, but its reference number
                        // is always the plain note number. isGlobal is passed as read, so it is 1
                        // here when the flag was 1 and a POS order is attached.
                        _globalPOSBillCNId = CUId + "-" + CreditResult;
                        _globalPOSBillCNNo = IssuedCRNoteNo;

                        if (!string.IsNullOrEmpty(Customer.Mobile))
                        {
                            string authenicationforCNR = PolicySettingReader.Read("OTPAuthenticationForCNRInPOS").ToString();

                            if (authenicationforCNR.ToUpper() == "YES (GENERATE AT THE TIME OF ISSUE)")
                            {
                                int? otpnumber = IXLEDEX.SharedBusiness.Business.OTPGenerateandSend.Generate();

                                if (otpnumber.HasValue)
                                {
                                    IsOtpSent = OTPGenerateandSend.SendOTP(otpnumber, _globalPOSBillCNNo, Customer.Mobile, out OTPMessage);

                                    string otpToEncrypt = _globalPOSBillCNId + "||" + otpnumber.ToString();

                                    encryptedOTP = IXLEDEX.Common.SecurityProvider.Encrypt(otpToEncrypt, "");
                                }
                            }
                        }
                        else
                            encryptedOTP = String.Empty;


                        VeldeBex.Logger.LogToFile("Updating global credit note number in POSBillCN...");
                        _DAL.UpdatePOSBillCN(CreditResult, isGlobal, _globalPOSBillCNId,
                            _globalPOSBillCNNo,
                            0, intStoreCMUID, BillNo, encryptedOTP);

                        using (BypassAuthorizationChecks)
                        {
                            try
                            {
                                _insideComputeMOP = true;
                                cnimop.GlobalPOSBillCNId = _globalPOSBillCNId;
                            }
                            finally
                            {
                                _insideComputeMOP = false;
                            }
                        }
                    }
                }
                if (_saveAsDebitNote)
                {
                    //Update Bill Number using Scheme
                    IssuedDNNoteNo = _debitNoteDocNumberGenerator.GenerateNextNumber("POSBillDN", "DNNo", BillDate, IssuedDNNoteNo);
                    schms.Add(_debitNoteDocNumberGenerator.SchemeId.ToString());
                }

                // Each redeemed global credit note needs a local POSBillCN row. An existing local
                // row is found by global id and its id reused; otherwise DownloadPOSBillCN creates
                // one. A missing CNDate falls back to DateTime.Now.
                if (_globalCreditNotesTable.Rows.Count > 0)
                {
                    int retVal = 0;
                    foreach (DataRow row in _globalCreditNotesTable.Rows)
                    {
                        string gid = VeldeBex.DBValueToCLRConverter.ToString(row["GlobalPOSBillCNId"], "");
                        string referenceNo = VeldeBex.DBValueToCLRConverter.ToString(row["GlobalPOSBillCNNO"], "");
                        DateTime busDate = VeldeBex.DBValueToCLRConverter.ToDateTime(row["CNDate"], DateTime.Now);
                        string cnCustomerId = VeldeBex.DBValueToCLRConverter.ToString(row["CustomerId"], "");
                        string remarks = VeldeBex.DBValueToCLRConverter.ToString(row["Remarks"], "");
                        decimal cnAmt = VeldeBex.DBValueToCLRConverter.ToDecimal(row["Amount"], 0);
                        int posBillId = VeldeBex.DBValueToCLRConverter.ToInt(row["CNIPOSBillId"], 0);
                        string posBillType = VeldeBex.DBValueToCLRConverter.ToString(row["CNIBillType"], "");
                        int cnStoreId = VeldeBex.DBValueToCLRConverter.ToInt(row["CNIStoreId"], 0);
                        string cnBillNo = VeldeBex.DBValueToCLRConverter.ToString(row["CNIBillNo"], "");
                        DataSet cnExist = _DAL.GetCreditNotes(null, new FilterCriteria("GlobalPOSBillCNId = '" + gid.Replace("'", "''") + "'"), null);
                        if (cnExist.Tables[0].Rows.Count > 0)
                            retVal = VeldeBex.DBValueToCLRConverter.ToInt(cnExist.Tables[0].Rows[0]["POSBillCNId"], 0);
                        else
                            retVal = _DAL.DownloadPOSBillCN(referenceNo, busDate, cnCustomerId, remarks, cnAmt, posBillType,
                                                    1,
                                                    gid, referenceNo, 1, cnStoreId, cnBillNo);
                        using (BypassAuthorizationChecks)
                        {
                            try
                            {
                                _insideComputeMOP = true;
                                // Update the CreditNote reference in other store

                                DataRow[] arr = _depRefBillMOPs.Select("CreditNoteNumber = '" + referenceNo + "'");

                                NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPsRow mop = (NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPsRow)arr[0];
                                if (arr.Length > 0)
                                {
                                    mop["POSBillCNId"] = retVal;
                                    mop["GlobalPOSBillCNId"] = gid;
                                    mop["CNIStoreId"] = cnStoreId;
                                    mop["CNIBillNo"] = cnBillNo;
                                }
                            }
                            finally
                            {
                                _insideComputeMOP = false;
                            }
                        }
                    }
                }
                // Passing false marks a first insert of the MOP and denomination rows for the new
                // bill. The update path passes true.
                _DAL.InsertDepRefBillMOP(false, result, BillDate,
                                            DepRefBillMOPs,
                                            DepRefBillMOPDenos,
                                            SessionId, _myStore.CUID, BillNo, intStoreId, _walletMobileNumber, _walletOTP, _walletRefNumber, _walletResponse);
                // DataTable expressions give AND precedence over OR. The sum therefore covers
                // positive BaseAmt rows other than DNI and CNI, plus every VCH row with
                // AllowNegativeTender = 1, whatever its sign. For example, cash of 800 and such a
                // VCH row of -100 give 700.
                decimal BillAmt = VeldeBex.DBValueToCLRConverter.ToDecimal(DepRefBillMOPs.Compute("Sum(BaseAmt)", "BaseAmt > 0 AND MOPType <> 'DNI' AND MOPType <> 'CNI' OR (MOPType = 'VCH' AND AllowNegativeTender = 1)"), decimal.Zero);
                _DAL.UpdateDepositBillAmount(result, BillAmt);

                //Update Doc Number
                IXLEDEX.DocNumbering.Business.DocNumberGenerator.ClearAllDocNumberCache(_docgenerator);

                // Stores the inserted id in _billId and raises a change notification for
                // DepRefBillId.
                _billId = result;
                OnPropertyChanged("DepRefBillId");
            }
            else
            {
                // check for maximum cash allowed in a transaction
                DataRow[] cashmops = _depRefBillMOPs.Select("MOPType = 'CSH'");
                if (cashmops.Length > 0)
                {
                    decimal TotalcashReceived = cashmops.Sum(row => row.Field<decimal>("BaseAmt"));
                    decimal? ReceivedLimit = null;
                    if (PolicySettingReader.Read("RestrictCashTransactions") != null)
                        ReceivedLimit = VeldeBex.DBValueToCLRConverter.ToDecimal(PolicySettingReader.Read("RestrictCashTransactions"), decimal.Zero);
                    if (ReceivedLimit.HasValue)
                    {
                        if (TotalcashReceived > 0)
                        {
                            if (TotalcashReceived >= ReceivedLimit)
                            {
                                throw new BLLException("Reson: Total cash received in this transaction is beyond the limits specified as per the current policy setting. You are not allowed to receive " + ReceivedLimit + " and above in cash in a single transaction.\n\nNote: You can use other mode of payments for amount above the specified limit.");
                            }
                            else
                                if (!string.IsNullOrEmpty(Customer.CustomerId))
                                {
                                    decimal DayReceived = GetPosBillModificationCSH(Customer.CustomerId, BillDate.Date, DepRefBillId);
                                    decimal TotalDayReceived = DayReceived + TotalcashReceived;
                                    if (TotalDayReceived >= ReceivedLimit)
                                        throw new BLLException("Reson: You are exceeding the total cash allowed to be received from the same customer in total in a single day as per the current policy setting. You have already received a total of " + DayReceived + " cash in other transactions today.\nYou are not allowed to receive " + ReceivedLimit + " and above in cash in a day.\n\nNote: You can use other mode of payments for amount above the specified limit.");
                                }
                        }
                    }
                }

                // Only remarks, modifier, UDF fields, timestamp and order are passed. Bill number,
                // amounts, customer and notes are not changed on this path.
                _DAL.UpdateDepRefBill(DepRefBillId, Remarks, ModifierId, ModifiedOn,
                                      UDF1, UDF2, UDF3, UDF4, UDF5,
                                      UDF6, UDF7, UDF8, UDF9, UDF10,
                                      UDFNUM01, UDFNUM02, UDFNUM03, UDFNUM04, UDFNUM05,
                                      UDFDATE01, UDFDATE02, UDFDATE03, UDFDATE04, UDFDATE05,
                                      _timestamp,POSOrderId);

                // Passing true together with the existing bill id rewrites the MOP and
                // denomination rows for a bill that is already saved.
                _DAL.InsertDepRefBillMOP(true, DepRefBillId, BillDate,
                                            DepRefBillMOPs,
                                            DepRefBillMOPDenos,
                                            SessionId, _myStore.CUID, BillNo, intStoreId, _walletMobileNumber, _walletOTP, _walletRefNumber, _walletResponse);
            }
        }
    }
}
