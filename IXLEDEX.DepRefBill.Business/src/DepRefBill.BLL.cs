/*
 * Attaches notes and gift vouchers to the payment-mode (MOP) rows of a deposit/refund bill, checks
 * settlement age, and voids saved bills. Attach and gift-voucher methods work on the in-memory
 * typed tables DepRefBillMOPs and DepRefBillMOPDenos: they find rows with DataTable filter
 * strings, validate, then write fields inside BypassAuthorizationChecks. Typed-table rebuilds and
 * row adds or removals run inside BusinessCodeContext. VoidBill reads the saved bill through _DAL,
 * runs a chain of checks against credit notes, debit notes, settlement, order links and any wallet
 * payment, and only then writes. The UDF method exports the bill's user-defined fields as four
 * dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using VeldeBex;
using VeldeBex.Core;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using VeldeBex.Globalization;
using AppContext = VeldeBex.AppContext;

using NPOS.Types;
using NPOS.Types.GiftVoucher;
using NPOS.Types.DocNumbering;
using NPOS.Types.Customer;

using NPOS.Types.DepRefBill;
using IXLEDEX.Wallet;
using IXLEDEX.Common;
using IXLEDEX.Security.Business;
using NPOS.Types.MyStore;
using IXLEDEX.DepRefBill.Business;
using Common.DataSync.Business;
using VeldeBex.Security.Business;
using IXLEDEX.POS.Invoice.Business;

namespace IXLEDEX.DepRefBill.Business
{
    using MOP = DepRefBillCollection.DepRefBillMOPsRow;
    public partial class DepRefBillBase : RootBusinessObjectBase, IDepRefBillBase
    {
        /// <summary>
        /// Fills the MOP row whose POSBillMOPId matches from the first row of dstGlobalCreditNote.
        /// It needs a working web database connection, and the row's MOPType must equal CNR in any
        /// letter case.
        /// </summary>
        public void AssignGlobalCreditNote(int posBillMOPId, DataSet dstGlobalCreditNote)
        {
            string strMessage = string.Empty;
            if (!SessionManager.ValidateWebDBConnection(out strMessage))
                throw new BLLException(strMessage);

            // An empty note set returns here before the MOP id is checked, so an unknown
            // posBillMOPId with no note rows raises nothing.
            if (dstGlobalCreditNote.Tables[0].Rows.Count == 0) return;

            // The cast works because Select on this typed table yields rows of its own row type.
            // Only the first match, allMOPs[0], is used from here on.
            MOP[] allMOPs = (MOP[])DepRefBillMOPs.Select(string.Format("POSBillMOPId = {0}", posBillMOPId));
            if (allMOPs.Length == 0) throw new BLLException(string.Format("Invalid POSBillMOPId '{0}' supplied.", posBillMOPId));
            if (allMOPs[0].MOPType.ToUpper() != "CNR") throw new BLLException(string.Format("This is not a Credit Note Receipt payment mode. Cannot assign.", posBillMOPId));

            string strGlobalPOSBillCNNo = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNNo"]);
            string strGlobalPOSBillCNId = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNId"]);
            // Any MOP row in this bill that already carries the same GlobalPOSBillCNId blocks the
            // assignment. That includes the target row itself, so assigning the same note to it
            // twice also throws.
            DataRow[] cnAdjusted = DepRefBillMOPs.Select("GlobalPOSBillCNId = '" + strGlobalPOSBillCNId + "'");
            if (cnAdjusted.Length > 0) throw new BLLException(string.Format("Credit Note '{0}' has already been adjusted in this bill.", strGlobalPOSBillCNNo));

            DataSet dataSet = this._DAL.GetCreditNotes(null, new FilterCriteria("GlobalPOSBillCNNO = '" + strGlobalPOSBillCNNo.Replace("'", "''") + "'"), null);

            using (BusinessCodeContext)
            {
                // Copies the web note rows into _globalCreditNotesTable so the bill holds the
                // note's data next to the MOP row.
                Utilities.BuildTypedDataTable(
                    this._globalCreditNotesTable, dstGlobalCreditNote.Tables[0], true);
            }
            using (BypassAuthorizationChecks)
            {
                // The row is tied to the note through CreditNoteNumber and GlobalPOSBillCNId, and
                // the local POSBillCNId is set to 0.
                allMOPs[0].POSBillCNId = 0;
                allMOPs[0].CreditNoteNumber = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNNO"]);
                allMOPs[0].GlobalPOSBillCNId = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNId"]);
                // Tender takes the note's full Amount as given, with no sign change. The DNA
                // branch below flips its sign instead.
                allMOPs[0].Tender = DBValueToCLRConverter.ToDecimal(dstGlobalCreditNote.Tables[0].Rows[0]["Amount"]);
                // CreditNoteCustomerId is overwritten only when the note carries a customer.
                // Otherwise any earlier value on the row stays.
                if (!string.IsNullOrEmpty(DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["CustomerId"])))
                allMOPs[0].CreditNoteCustomerId = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["CustomerId"]);
                if (dataSet.Tables[0].Rows.Count > 0)
                    allMOPs[0].POSBillCNDataVersion = DBValueToCLRConverter.ToInt64(dataSet.Tables[0].Rows[0]["DataVersion"]);
                // Builds Detail as "CR Note: " plus the note number, then ", Date: " plus CNDATE
                // in AppContext.ShortDateFormat. A CNDATE that can't be converted is replaced by
                // the current time.
                allMOPs[0].Detail = "CR Note: " + DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNNO"]) + ", Date: " + DBValueToCLRConverter.ToDateTime(dstGlobalCreditNote.Tables[0].Rows[0]["CNDATE"], DateTime.Now).ToString(AppContext.ShortDateFormat);
            }

        }

        /// <summary>
        /// Links a MOP row of type DNA to the debit note loaded by DebitNoteInfo.Get. Checks run in
        /// this order: the MOP row exists, its type is DNA, the note exists, the note is not
        /// adjusted elsewhere, the note is not already in this bill, and the customers match.
        /// Unlike the credit-note path, no web connection is checked.
        /// </summary>
        public void AssignDebitNote(int posBillMOPId, int POSBillDNId)
        {
            MOP[] allMOPs = (MOP[])DepRefBillMOPs.Select(string.Format("POSBillMOPId = {0}", posBillMOPId));
            if (allMOPs.Length == 0) throw new BLLException(string.Format("Invalid POSBillMOPId '{0}' supplied.", posBillMOPId));
            if (allMOPs[0].MOPType.ToUpper() != "DNA") throw new BLLException(string.Format("This is not a Debit Note Adjusted payment mode. Cannot assign.", posBillMOPId));

            DebitNoteInfo debitNoteInfo = null;
            debitNoteInfo = DebitNoteInfo.Get(POSBillDNId);
            // HasValue false means DebitNoteInfo.Get found no note for this id.
            if (!debitNoteInfo.HasValue) throw new BLLException(string.Format("Invalid Debit Note Id '{0}' supplied.", POSBillDNId));
            // A note already adjusted in another bill is rejected. The message names that bill
            // through DNABillNo.
            if (debitNoteInfo.IsAdjusted) throw new BLLException(string.Format("Debit Note '{0}' has already been adjusted in Bill No. '{1}'", debitNoteInfo.DNNo, debitNoteInfo.DNABillNo));

            // Same-bill duplicate check: another MOP row here already holding this POSBillDNId
            // blocks a second use.
            DataRow[] dnAdjusted = DepRefBillMOPs.Select(string.Format("POSBillDNId = {0}", debitNoteInfo.POSBillDNId));
            if (dnAdjusted.Length > 0) throw new BLLException(string.Format("Debit Note '{0}' has already been adjusted in this bill.", debitNoteInfo.DNNo));

            // The customer match is enforced only when both the bill has a customer and the note
            // names one. A blank on either side lets the note through.
            if (Customer.HasValue && !string.IsNullOrEmpty(debitNoteInfo.CustomerId))
            {
                if (debitNoteInfo.CustomerId != Customer.CustomerId)
                    throw new BLLException(string.Format("Debit Note '{0}' was issued in the name of '{1}'. Cannot adjust with the bill of '{2}'.",
                        debitNoteInfo.DNNo, debitNoteInfo.CustomerName, Customer.CustomerName));

            }

            using (BypassAuthorizationChecks)
            {

                // Tender below is always negative, whatever the stored sign of the note amount: an
                // Amount of 250 or -250 both give -250.
                allMOPs[0].POSBillDNId = debitNoteInfo.POSBillDNId;
                // POSDepRefBillMOPs.Tender and .Denomination need to set to -ve value only for Debit Note Adjustment (MOPType = 'DNA')
                allMOPs[0].Tender = -1 * Math.Abs(debitNoteInfo.Amount);
                allMOPs[0].POSBillDNDataVersion = debitNoteInfo.DataVersion;
                if (debitNoteInfo.HasValue)
                    allMOPs[0].DebitNoteCustomerId = debitNoteInfo.CustomerId;
                allMOPs[0].DebitNoteNumber = debitNoteInfo.DNNo;
                // Detail becomes "DB Note: " plus DNNo, then ", Date: " plus DNDate in the short
                // date format.
                allMOPs[0].Detail = "DB Note: " + debitNoteInfo.DNNo
                                   + ", Date: " + debitNoteInfo.DNDate.ToString(AppContext.ShortDateFormat);
            }
        }
    
        /// <summary>
        /// Returns true when the number of whole days since the latest settlement with Status 'S'
        /// is strictly greater than the PendingSettlementThreshold policy value. With no such
        /// settlement, it counts from the store's OperationStartDate. Example: with a threshold of
        /// 3, a gap of 4 days 5 hours gives Days 4 and returns true, while 3 days 23 hours gives
        /// Days 3 and returns false.
        /// </summary>
        public bool IsSettlementThresholdCrossed(out string reason)
        {
            reason = "";
            TimeSpan timeSpan = new TimeSpan();
            DateTime currentDate = AppContext.CurrentDate;
            int threshold = System.Convert.ToInt32(PolicySettingReader.Read("PendingSettlementThreshold"));
            string criteria = "Status = 'S'";

            // MAX over no matching rows still returns one row holding NULL, so Rows[0] exists and
            // the DBNull test below picks the fallback start date.
            DataSet dsSettlementData = _DAL.GetSettlementData(new ColumnList("MAX(StlmFor) as StlmFor"),
                new FilterCriteria(criteria), null);

            // Refreshes the _myStore field as a side effect, so other members see the store info
            // loaded here.
            _myStore = MyStoreInfo.Get();
            if (dsSettlementData.Tables[0].Rows[0]["StlmFor"] == DBNull.Value)
                timeSpan = currentDate - _myStore.OperationStartDate;
            else
                timeSpan = currentDate - DBValueToCLRConverter.ToDateTime(dsSettlementData.Tables[0].Rows[0]["StlmFor"], currentDate);

            if (timeSpan.Days > threshold)
            {
                // reason gets the resource text formatted with the threshold. It stays an empty
                // string whenever the method returns false.
                reason = string.Format(string.Format(AppContext.ResourceManager.GetString("Generic_RestrictedBySettlementThreshold"), threshold));
                return true;
            }

            return false;
        }

        #region Gift Voucher Methods

        /// <summary>
        /// Adds the scanned gift voucher.
        /// </summary>
        /// <param name="posBillMOPId">The pos bill MOP id.</param>
        /// <param name="gvNo">The gv no.</param>
        public void AddGiftVoucher(int posBillMOPId, string gvNo)
        {
            // The bill must be new. CanRedeemGiftVoucher supplies both the voucher data set and
            // the failure message. This method only adds a denomination row; Tender and Detail on
            // the GVH MOP are updated by RemoveGiftVoucher and RedeemGiftVouchers.
            string message = string.Empty;
            DataSet giftVouchers = null;
            if (!IsNew)
                throw new BLLException("Gift voucher cannot be redeemed in edit mode.");
            if (!CanRedeemGiftVoucher(gvNo, out giftVouchers,out message))
                throw new BLLException(message);
           
            // check for gift voucher which are already scanned. Such scanned gift vouchers cannot be redeemed
            // again in one bill.
            DepRefBillCollection.DepRefBillMOPDenoRow[] scannedGVRow = (DepRefBillCollection.DepRefBillMOPDenoRow[])DepRefBillMOPDenos.Select("DenoNo = '" + gvNo + "'");
            // The duplicate test matches DenoNo across all denomination rows of the bill, whatever
            // MOP they belong to.
            if (scannedGVRow.Length > 0) throw new BLLException(string.Format("Gift voucher '{0}' has already been scanned.", gvNo));

            using (BusinessCodeContext)
            {

                long dataVersion = 0;
                string gvLeavesId, gvNumber, gvCateName, gvBookletNo;
                decimal gvValue;
                DateTime? gvExpiryDt, gvValidUpto;
                int isRedeemed;
                // Only the first row returned for the voucher is read.
                gvLeavesId = DBValueToCLRConverter.ToString(giftVouchers.Tables[0].Rows[0]["GVLeavesId"]);
                gvNumber = DBValueToCLRConverter.ToString(giftVouchers.Tables[0].Rows[0]["GVNo"]);
                gvCateName = DBValueToCLRConverter.ToString(giftVouchers.Tables[0].Rows[0]["GVCategoryName"]);
                gvBookletNo = DBValueToCLRConverter.ToString(giftVouchers.Tables[0].Rows[0]["GVBookletNo"]);
                gvValue = DBValueToCLRConverter.ToDecimal(giftVouchers.Tables[0].Rows[0]["Value"]);
                gvExpiryDt = DBValueToCLRConverter.ToNullableDateTime(giftVouchers.Tables[0].Rows[0]["ExpiresOn"]);
                gvValidUpto = DBValueToCLRConverter.ToNullableDateTime(giftVouchers.Tables[0].Rows[0]["ValidUpto"]);
                isRedeemed = DBValueToCLRConverter.ToInt(giftVouchers.Tables[0].Rows[0]["IsRedeemed"]);
                dataVersion = DBValueToCLRConverter.ToInt64(giftVouchers.Tables[0].Rows[0]["DataVersion"]);

                // The row is created from _depRefBillMOPDenos and becomes part of the table only
                // at AddDepRefBillMOPDenoRow below.
                DepRefBillCollection.DepRefBillMOPDenoRow newRow = _depRefBillMOPDenos.NewDepRefBillMOPDenoRow();
                using (BypassAuthorizationChecks)
                {
                    newRow.POSBillMOPId = posBillMOPId;
                    newRow.GVLeavesId = gvLeavesId;
                    newRow.DenoNo = gvNumber;
                    // VCHType "GVH" is the marker the remove and redeem methods filter on when
                    // summing and listing vouchers.
                    newRow.VCHType = "GVH";
                    newRow.GVCategoryName = gvCateName;
                    newRow.GVBookletNo = gvBookletNo;
                    newRow.DenoAmt = gvValue;
                    // A missing expiry or validity date is stored as a database null through the
                    // typed Set…Null methods, not as a default DateTime.
                    if (gvExpiryDt != null)
                        newRow.ExpiresOn = (DateTime)gvExpiryDt;
                    else
                        newRow.SetExpiresOnNull();
                    if (gvValidUpto != null)
                        newRow.ValidUpto = (DateTime)gvValidUpto;
                    else
                        newRow.SetValidUptoNull();
                    newRow.IsRedeemed = isRedeemed;
                    newRow.DataVersion = dataVersion;
                    _depRefBillMOPDenos.AddDepRefBillMOPDenoRow(newRow);
                }
            }
        }

        /// <summary>
        /// Removes the scanned gift voucher.
        /// </summary>
        /// <param name="gvNo">The gv no.</param>
        public void RemoveGiftVoucher(string gvNo)
        {
            // Removes the first denomination row with this DenoNo. It then rebuilds Tender and
            // Detail on the GVH MOP from the rows that are left.
            if (string.IsNullOrEmpty(gvNo)) throw new BLLException("No gift voucher is selected for removal from list. Please select a gift voucher.");

            DepRefBillCollection.DepRefBillMOPDenoRow[] rows = (DepRefBillCollection.DepRefBillMOPDenoRow[])_depRefBillMOPDenos.Select("DenoNo = '" + gvNo + "'");
            if (rows.Length == 0) throw new BLLException(string.Format("No such gift voucher '{0}' exists.", gvNo));

            using (BusinessCodeContext)
            {
                this._depRefBillMOPDenos.RemoveDepRefBillMOPDenoRow(rows[0]);
            }
            decimal tenderAmount = 0;
            string gvNumbers = string.Empty;
            // calculate updated tender amount for the GVH mop (based on individual denominations).

            DepRefBillCollection.DepRefBillMOPDenoRow[] gvDenomRows = (DepRefBillCollection.DepRefBillMOPDenoRow[])this.DepRefBillMOPDenos.Select("VCHType = 'GVH' and DenoAmt > 0");
            // With no GVH row of positive amount left, Tender is reset to 0 and Detail to an empty
            // string.
            if (gvDenomRows.Length == 0)
            {
                tenderAmount = 0;
                gvNumbers = string.Empty;
            }
            else
            {
                // The sum covers every GVH denomination row with DenoAmt above zero, across all
                // MOP rows.
                tenderAmount = ToDecimal(this._depRefBillMOPDenos.Compute("Sum(DenoAmt)", "VCHType = 'GVH' and DenoAmt > 0"));

                foreach (DepRefBillCollection.DepRefBillMOPDenoRow drGiftVoucher in gvDenomRows)
                    gvNumbers = gvNumbers + DBValueToCLRConverter.ToString(drGiftVoucher.DenoNo) + "(" + DBValueToCLRConverter.ToString(drGiftVoucher.DenoAmt, "0") + "),";

                gvNumbers = gvNumbers.Remove(gvNumbers.LastIndexOf(','), 1);
            }

            // note: only one GVH payment mode will exist at any time in a bill, so do not have to loop through MOPs.
            DepRefBillCollection.DepRefBillMOPsRow[] mopRow = (DepRefBillCollection.DepRefBillMOPsRow[])this._depRefBillMOPs.Select("MOPType = 'GVH'");
            using (BypassAuthorizationChecks)
            {
                mopRow[0].Tender = tenderAmount;
                mopRow[0].Detail = gvNumbers;
            }
        }

        /// <summary>
        /// Marks the gift vouchers as redeemed.
        /// </summary>
        /// <param name="posBillMOPId">The pos bill MOP id.</param>
        public void RedeemGiftVouchers(int posBillMOPId)
        {
            // Needs the web database connection. It recomputes Tender and Detail of the GVH MOP
            // from the scanned vouchers. It sets no IsRedeemed flag and writes nothing through
            // _DAL.
            string strMessage = string.Empty;
            if (!SessionManager.ValidateWebDBConnection(out strMessage))
                throw new BLLException(strMessage);

            DepRefBillCollection.DepRefBillMOPDenoRow[] gvRows = (DepRefBillCollection.DepRefBillMOPDenoRow[])DepRefBillMOPDenos.Select(
                                    "POSBillMOPId = " + posBillMOPId + " AND DenoAmt IS NOT NULL AND VCHType = 'GVH'");

            if (gvRows.Length == 0) throw new BLLException("No gift voucher found for redemption.");

            decimal tenderAmount = 0;
            string gvNumbers = string.Empty;
            tenderAmount = ToDecimal(this._depRefBillMOPDenos.Compute("Sum(DenoAmt)", "VCHType = 'GVH' and DenoAmt > 0"));
            foreach (DepRefBillCollection.DepRefBillMOPDenoRow drGiftVoucher in gvRows)
                gvNumbers = gvNumbers + DBValueToCLRConverter.ToString(drGiftVoucher.DenoNo) + "(" + DBValueToCLRConverter.ToString(drGiftVoucher.DenoAmt, "0") + "),";

            gvNumbers = gvNumbers.Remove(gvNumbers.LastIndexOf(','), 1);

            // note: only one GVH payment mode will exist at any time in a bill, so do not have to loop through MOPs.
            DepRefBillCollection.DepRefBillMOPsRow[] mopRow = (DepRefBillCollection.DepRefBillMOPsRow[])_depRefBillMOPs.Select("MOPType = 'GVH'");
            using (BypassAuthorizationChecks)
            {
                mopRow[0].Tender = tenderAmount;
                mopRow[0].Detail = gvNumbers;
            }
        }

        /// <summary>
        /// Determines whether gift voucher redemption mode is selected but the bill not saved
        /// </summary>
        public bool IsGVRedeemedButBillNotSaved()
        {
            return _redeemedButBillNotSaved;
        }
        #endregion

        /// <summary>
        /// Returns a new typed table each call, filled from _DAL.GetDebitNotes with the given
        /// criteria and sorted by DNNo.
        /// </summary>
        public DepRefBillCollection.DebitNotesDataTable GetDebitNotes(FilterCriteria criteria)
        {
            DepRefBillCollection.DebitNotesDataTable dbDebitNoteTypedTable = new DepRefBillCollection.DebitNotesDataTable();
            DataSet dataSet = this._DAL.GetDebitNotes(null, criteria, new SortOrder("DNNo"));

            using (BusinessCodeContext)
            {
                Utilities.BuildTypedDataTable(
                    dbDebitNoteTypedTable, dataSet.Tables[0], true);
            }
            return dbDebitNoteTypedTable;

        }

        /// <summary>
        /// Looks only for CNI payment modes on the saved bill. With none, it returns true. With
        /// one, the AllowVoidPOSBillagnstCNissued policy decides, and failureMessage is set only
        /// when it returns false.
        /// </summary>
        public bool canPerformVoid(int depRefBillId, out string failureMessage)
        {
            failureMessage = string.Empty;
            DataSet mops = _DAL.GetDepRefBillMOPs(null, new FilterCriteria("POSDepRefBillId = " + depRefBillId), null);

            bool bAllowVoidAgnstCNI = DBValueToCLRConverter.ToBoolean( PolicySettingReader.Read("AllowVoidPOSBillagnstCNissued"));

            if (mops.Tables[0].Select("MOPType = 'CNI' ").Length != 0)
            {
                // POS bill with Credit Note Receipt (CNI) for advance receipt (ondemand or prepaid). 
                if (!bAllowVoidAgnstCNI)
                {
                    failureMessage = "You are not allowed to void bills in which credit note was issued as per your current policy setting.";
                    return false;
                }
                else
                    return true;
            }
            else
            {
                // allow void if CN was not issued (false if CN issued)
                return true;
            }
        }

        /// <summary>
        /// Voids the pos bill/debit note/credit note receipt bill.
        /// </summary>
        /// <param name="depRefBillId">The dep ref bill id.</param>
        /// <param name="reasonId">The reason id.</param>
        /// <param name="remarks">The remarks.</param>
        public void VoidBill(int depRefBillId, string reasonId, string remarks)
        {
            // The checks below run in order and any failure throws before anything is written.
            // Writes happen only after all of them pass: the wallet refund, the global-note void
            // flag, then SaveAsVoidBill.
            if (!CanExecuteOperation("Void"))
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Void bill"));

            // Any saved GVH MOP blocks the void. This reads the database through _DAL, not the
            // in-memory tables.
            DataSet mops = _DAL.GetDepRefBillMOPs(null, new FilterCriteria("POSDepRefBillId = " + depRefBillId + " and MOPType = 'GVH' "), null);
            if (mops.Tables[0].Rows.Count > 0) throw new BLLException("Selected bill contains one or more gift vouchers attached to it. Cannot void the bill.");

            DataSet dataSet = _DAL.GetDepRefBills(new ColumnList("POSDepRefBillId", "POSStlmId", "DepRefType", "POSOrderId", "GUID"),
                new FilterCriteria("POSDepRefBillId = " + depRefBillId), null);
            // The message shows the numeric id passed in, because no bill row was loaded.
            if (dataSet.Tables[0].Rows.Count == 0) throw new BLLException(string.Format("Specified bill no. '{0}' not found.", depRefBillId));

            int iPOSDepRefBillId = DBValueToCLRConverter.ToInt(dataSet.Tables[0].Rows[0]["POSDepRefBillId"]);

            // A bill with a POSStlmId, meaning it is included in a settlement, can't be voided.
            if (DBValueToCLRConverter.ToNullableInt(dataSet.Tables[0].Rows[0]["POSStlmId"]).HasValue)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("DepRefBill_VoidOperationNotAllowedForSettledBills")));

            // Credit notes issued in this bill. Only the first row is examined below.
            DataSet dsCreditNotes = _DAL.GetCreditNotes(null, new FilterCriteria("CNIPOSBillId = " + depRefBillId), null);

            // CNR adjustments made in this bill. They are loaded before any write but used only
            // after SaveAsVoidBill, for event tracking.
            DataSet dsAdjCNRs = _DAL.GetAdjustedCNR(null, new FilterCriteria("CNRPOSBillId =" + depRefBillId), null);

            // check if any credit note was issued in this pos bill.
            // If credit note issued in pos bill does not have any adjustment, allow Void, else disallow.

            string CNRBillNo = string.Empty;
            string globalCNIdToVoid = null;

            if (dsCreditNotes.Tables[0].Rows.Count > 0)
            {
                decimal? adjAmt = DBValueToCLRConverter.ToNullableDecimal(dsCreditNotes.Tables[0].Rows[0]["CNRAdjAmount"]);
                string strCreditNoteNo = DBValueToCLRConverter.ToString(dsCreditNotes.Tables[0].Rows[0]["CNNo"]);
                int iIsGlobalCN = DBValueToCLRConverter.ToInt(dsCreditNotes.Tables[0].Rows[0]["ISGLOBALCN"]);
                string strGlobalCNId = DBValueToCLRConverter.ToString(dsCreditNotes.Tables[0].Rows[0]["GlobalPOSBillCNId"]);
                string strGlobalCNNo = DBValueToCLRConverter.ToString(dsCreditNotes.Tables[0].Rows[0]["GlobalPOSBillCNNo"]);

                int isdown = DBValueToCLRConverter.ToInt(dsCreditNotes.Tables[0].Rows[0]["IsDownloaded"]);

                // A global note is checked against the web database, so a connection is required.
                // Any failure of the web lookup is rethrown as a single message about needing the
                // connection.
                if (iIsGlobalCN == 1)
                {
                    string strMessage = string.Empty;
                    if (!SessionManager.ValidateWebDBConnection(out strMessage))
                        throw new BLLException(strMessage);

                    DataSet globalCN = new DataSet();
                    try
                    {
                        // The id is wrapped in single quotes with inner quotes doubled before
                        // being passed to GetGlobalCN_Web.
                        string strGlobalCNtId = "'" + strGlobalCNId.Replace("'", "''") + "'";
                        globalCN = _DAL.GetGlobalCN_Web(strGlobalCNtId);
                    }
                    catch (Exception)
                    {
                        throw new BLLException("A global credit note was issued against this bill. Web database connection is required for processing the void request.");
                    }

                    // No row in the web database means the note has not been uploaded yet, so the
                    // void must wait.
                    if (globalCN.Tables[0].Rows.Count == 0)
                        throw new BLLException("A global credit note was issued against this bill. Please wait for the credit note to be uploaded in web database.");
                    if (globalCN.Tables[0].Rows.Count > 0)
                    {
                        bool bIsLocked = DBValueToCLRConverter.ToBoolean(globalCN.Tables[0].Rows[0]["IsLocked"]);
                        decimal cnrAdjAmt = DBValueToCLRConverter.ToDecimal(globalCN.Tables[0].Rows[0]["CNRAdjAmount"]);
                        decimal cnamt = DBValueToCLRConverter.ToDecimal(globalCN.Tables[0].Rows[0]["Amount"]);

                        if (bIsLocked) throw new BLLException("A global credit note was issued against this bill which is locked for adjustement. Cannot void bill.");
                        // As for a local note, any adjustment above 0, partial or full, blocks
                        // the void.
                        if (cnrAdjAmt > 0) throw new BLLException("The credit note issued against this bill is already adjusted. Cannot void bill.");
                    }

                    // The global note is marked void in the web database only after all later
                    // checks and the wallet refund have passed, just before the local save.
                    globalCNIdToVoid = strGlobalCNId;
                }
                else
                {
                    // For a local note, a null or zero CNRAdjAmount lets the void go on.
                    if (adjAmt != null && adjAmt.Value > 0)
                        throw new BLLException(string.Format("Credit note '{0}' issued in this bill has been partially or fully adjusted in some other bills. Cannot void this bill.", strCreditNoteNo));
                }

            }
            // Debit notes received in this bill, found by DNIBillId. Only the first row is
            // examined.
            DataSet dbDebitNotes = _DAL.GetDebitNotes(null, new FilterCriteria("DNIBillId = " + depRefBillId), null);
            // check if a debit note was received in this pos bill.
            // check if the DN received in this pos bill has been adjusted, cannot void this bill.
            DataSet dsPOSBill = null;
            string billNo = string.Empty;
            if (dbDebitNotes.Tables[0].Rows.Count > 0)
            {
                int isAdjusted = DBValueToCLRConverter.ToInt(dbDebitNotes.Tables[0].Rows[0]["IsAdjusted"]);
                if (isAdjusted == 1)
                {
                    string dNNo = DBValueToCLRConverter.ToString(dbDebitNotes.Tables[0].Rows[0]["DNNo"]);
                    string DNABillType = DBValueToCLRConverter.ToString(dbDebitNotes.Tables[0].Rows[0]["DNABillType"]);

                    string DNABillId = DBValueToCLRConverter.ToString(dbDebitNotes.Tables[0].Rows[0]["DNABillId"]);

                    // Chooses which table to read BillNo from by DNABillType, ignoring case. This
                    // is used only to name the adjusting bill in the error message.
                    if (DNABillType.ToUpper() == "POSBILL")
                        dsPOSBill = this._DAL.GetPOSBill(null, new FilterCriteria("POSBillId = " + DNABillId), null);
                    if (DNABillType.ToUpper() == "POSGVBILL")
                        dsPOSBill = this._DAL.GetPOSGVBill(null, new FilterCriteria("POSGVBillId = " + DNABillId), null);
                    if (DNABillType.ToUpper() == "POSDEPREFBILL")
                        dsPOSBill = this._DAL.GetDepRefBills(null, new FilterCriteria("POSDepRefBillId = " + DNABillId), null);

                    if (dsPOSBill.Tables[0].Rows.Count > 0)
                    {
                        billNo = DBValueToCLRConverter.ToString(dsPOSBill.Tables[0].Rows[0]["BillNo"]);
                    }

                    // A DNADate that can't be converted is shown as the current time.
                    DateTime dnadate = DBValueToCLRConverter.ToDateTime(dbDebitNotes.Tables[0].Rows[0]["DNADate"],DateTime.Now);
                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("DepRefBill_VoidInvalid_DTNoteReceived"), dNNo,
                            billNo, dnadate.ToString((AppContext.ShortDateFormat))));

                }
            }

            string depRefType = DBValueToCLRConverter.ToString(dataSet.Tables[0].Rows[0]["DepRefType"]);
            int? posOrderId = DBValueToCLRConverter.ToNullableInt(dataSet.Tables[0].Rows[0]["POSOrderId"]);
            // Only a deposit of type "D" linked to a POS order is blocked. Other types and
            // unlinked deposits pass.
            if (depRefType == "D")
            {
                if (posOrderId.HasValue)
                    throw new BLLException("Deposit bills issued against POS Order cannot be made void. Please use Refund option to refund the deposit taken.");
            }

            string responseRef = string.Empty;

            string response = string.Empty;

            string orderRef = string.Empty;

            // Reloads all MOPs of the bill. Only the first WLT row drives the refund.
            DataSet mopsInfo = _DAL.GetDepRefBillMOPs(null, new FilterCriteria("POSDepRefBillId = " + depRefBillId), null);
            if (mopsInfo.Tables[0].Select("MOPType = 'WLT' ").Length != 0)
            {
                IWalletManager iWalletmanager = null;

                try
                {
                    string assemblyInfo = "IXLEDEX.Wallet.WalletManager, NPOS.Wallet";
                    Type type = Type.GetType(assemblyInfo);
                    if (type == null)
                        throw new BLLException("Wallet payment is not possible due to configuration problem. Please contact Head Office.");
                    iWalletmanager = (IWalletManager)Activator.CreateInstance(type);
                    string mobilenumber = string.Empty;
                    Dictionary<string, string> vouchersdata = null;
                    Dictionary<string, string> vouchersdata1 = null;
                    DataRow[] dr = mopsInfo.Tables[0].Select("MOPType = 'WLT' ");
                    // BaseAmt falls back to zero if it can't be converted.
                    decimal amount = DBValueToCLRConverter.ToDecimal(dr[0]["BaseAmt"], decimal.Zero);
                    string mopShortCode = DBValueToCLRConverter.ToString(dr[0]["MOPShortCode"]);
                    string custMob = DBValueToCLRConverter.ToString(dr[0]["WLTMobile"]);
                    // The stored wallet reference is decrypted before it is passed to RefundMoney.
                    string walletReferenceNum = SecurityProvider.Decrypt(DBValueToCLRConverter.ToString(dr[0]["WalletRefNumber"]));


                    bool issuccess = false;
                    orderRef = DBValueToCLRConverter.ToString(dataSet.Tables[0].Rows[0]["GUID"]);

                    // RefundMoney fills response (the raw text), responseRef and issuccess.
                    // response and responseRef are later saved with the void.
                    iWalletmanager.RefundMoney(custMob, amount, orderRef, walletReferenceNum, mopShortCode, out response, out responseRef, out issuccess);
                    Regex regexresponse = new Regex(@"<statuscode>(.*?)</statuscode>");
                    Match mresponseCode = regexresponse.Match(response);
                    string refundCode = mresponseCode.Groups[1].ToString();
                    if (!issuccess)
                    {
                        // The failure text is the content of the first statusmessage tag. For
                        // example, "<statusmessage>Timeout</statusmessage>" gives "Timeout". With
                        // no tag, Groups[1] is an empty string.
                        Regex regexmsg = new Regex(@"<statusmessage>(.*?)</statusmessage>");
                        Match mMessage = regexmsg.Match(response);
                        string msg = mMessage.Groups[1].ToString();
                        throw new BLLException("Bill can not be made void as wallet payment is not successful.Reason :" + msg);

                    }
                }
                catch (Exception ex)
                {
                    throw new BLLException("Bill can not be made void as wallet refund is not successful." + "Reason :" + ex.Message);
                }
        
            }


            // globalCNIdToVoid is set only in the global-note branch, so local notes skip the web
            // update.
            if (globalCNIdToVoid != null)
                _DAL.UpdateVoidInfoInGlobalCN_Web(globalCNIdToVoid);

            DateTime voidDate = AppContext.CurrentDate;
            // The void records AppContext.CurrentDate and the current NPOSUser's id. With no
            // wallet MOP, responseRef, response and orderRef are saved as empty strings.
            int userId = DBValueToCLRConverter.ToInt(((NPOSUser)AppContext.User).UserId);
            _DAL.SaveAsVoidBill(depRefBillId, voidDate, userId, responseRef,response,orderRef,reasonId, remarks);

            // After the save, each global note adjusted in this bill gets a CNUPDATEHO event keyed
            // by its GlobalPOSBillCNId, and local notes are skipped. Because this runs after
            // SaveAsVoidBill, a failure here leaves the bill already voided.
            foreach (DataRow dr in dsAdjCNRs.Tables[0].Rows)
            {
                int isglobalCn = DBValueToCLRConverter.ToInt(dr["ISGLOBALCN"]);
                string globalCnId = DBValueToCLRConverter.ToString(dr["GlobalPOSBillCNId"]);
               if (isglobalCn == 1)
                {

                    _DAL.TrackEvent("CNUPDATEHO", globalCnId);
                }
            }
        }

        /// <summary>
        /// Delegates the permission check to AuthorizationRules for the named operation, such as
        /// "Void" in VoidBill.
        /// </summary>
        public bool CanExecuteOperation(string appOperations)
        {
            return AuthorizationRules.IsExecuteAllowed(appOperations);
        }

        /// <summary>
        /// Passes billid and noOfCopies straight to _DAL.UpdatePrintCount, with no checks here.
        /// </summary>
        public void IncrementPrintCount(int billid, int noOfCopies)
        {
            //noOfCopies=numebr of times correct bill informations os printed.
            _DAL.UpdatePrintCount(billid, noOfCopies);
        }
        #region UDF methods

        /// <summary>
        /// Builds four new dictionaries on each call: string fields under UDFString1 to
        /// UDFString10, integers under UDFNUM01 to UDFNUM05, and dates under UDFDATE01 to
        /// UDFDATE05. The decimal dictionary is returned empty. Null values are stored as they are,
        /// and changing a returned dictionary does not change the bill.
        /// </summary>
        public void GetUDFCurrentValues(out Dictionary<string, string> udfCurrentStringValues,
            out Dictionary<string, int?> udfCurrentIntValues, out Dictionary<string, decimal?> udfCurrentDecimalValues, out Dictionary<string, DateTime?> udfCurrentDateTimeValues)
        {

            Dictionary<string, string> udfCurrentStringValues1 = new Dictionary<string, string>();
            udfCurrentStringValues1.Add("UDFString1", this.UDF1);
            udfCurrentStringValues1.Add("UDFString2", this.UDF2);
            udfCurrentStringValues1.Add("UDFString3", this.UDF3);
            udfCurrentStringValues1.Add("UDFString4", this.UDF4);
            udfCurrentStringValues1.Add("UDFString5", this.UDF5);
            udfCurrentStringValues1.Add("UDFString6", this.UDF6);
            udfCurrentStringValues1.Add("UDFString7", this.UDF7);
            udfCurrentStringValues1.Add("UDFString8", this.UDF8);
            udfCurrentStringValues1.Add("UDFString9", this.UDF9);
            udfCurrentStringValues1.Add("UDFString10", this.UDF10);

            Dictionary<string, int?> udfCurrentIntValues1 = new Dictionary<string, int?>();

            udfCurrentIntValues1.Add("UDFNUM01", this.UDFNUM01);
            udfCurrentIntValues1.Add("UDFNUM02", this.UDFNUM02);
            udfCurrentIntValues1.Add("UDFNUM03", this.UDFNUM03);
            udfCurrentIntValues1.Add("UDFNUM04", this.UDFNUM04);
            udfCurrentIntValues1.Add("UDFNUM05", this.UDFNUM05);


            Dictionary<string, decimal?> udfCurrentDecimalValues1 = new Dictionary<string, decimal?>();

            Dictionary<string, DateTime?> udfCurrentDateTimeValues1 = new Dictionary<string, DateTime?>();
            udfCurrentDateTimeValues1.Add("UDFDATE01", this.UDFDATE01);
            udfCurrentDateTimeValues1.Add("UDFDATE02", this.UDFDATE02);
            udfCurrentDateTimeValues1.Add("UDFDATE03", this.UDFDATE03);
            udfCurrentDateTimeValues1.Add("UDFDATE04", this.UDFDATE04);
            udfCurrentDateTimeValues1.Add("UDFDATE05", this.UDFDATE05);

            udfCurrentStringValues = udfCurrentStringValues1;
            udfCurrentIntValues = udfCurrentIntValues1;
            udfCurrentDecimalValues = udfCurrentDecimalValues1;
            udfCurrentDateTimeValues = udfCurrentDateTimeValues1;

        }

        #endregion
}
}
