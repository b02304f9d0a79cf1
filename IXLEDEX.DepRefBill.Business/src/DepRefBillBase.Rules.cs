using System;
using System.Data;
using System.Collections.Generic;
using System.Transactions;
using NPOS.Types;
using NPOS.Types.Settlement;
using NPOS.Types.POSOrder;
using NPOS.Types.Customer;
using NPOS.Types.DepRefBill;
using NPOS.Types.DocNumbering;
using NPOS.Types.Terminal;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using IXLEDEX.SharedBusiness.Business;
using IXLEDEX.Security.Business;
using Common.DataSync.Business;
using IXLEDEX.DocNumbering.Business;
using NPOS.LicenseHelper.Business;
using IXLEDEX.POS.Terminal.Business;
using TerminalInfo = NPOS.Types.Terminal.TerminalInfo;

namespace IXLEDEX.DepRefBill.Business
{
    /// <summary>
    /// Summary description for DepRefBill
    /// </summary>
    public partial class DepRefBillBase : RootBusinessObjectBase, IDepRefBillBase
    {
        #region UDF Methods
        #region UDF Entry

        /// <summary>
        /// Every key listed here must be present in the dictionaries, or the indexer throws
        /// KeyNotFoundException. Null values are stored as they are.
        /// </summary>
        public void SetUDFValues(Dictionary<string, string> udfCurrentStringValues,
            Dictionary<string, int?> udfCurrentIntValues,
            Dictionary<string, decimal?> udfCurrentDecimalValues,
            Dictionary<string, DateTime?> udfCurrentDateTimeValues)
        {
            UDF1 = udfCurrentStringValues["UDFString1"];
            UDF2 = udfCurrentStringValues["UDFString2"];
            UDF3 = udfCurrentStringValues["UDFString3"];
            UDF4 = udfCurrentStringValues["UDFString4"];
            UDF5 = udfCurrentStringValues["UDFString5"];
            UDF6 = udfCurrentStringValues["UDFString6"];
            UDF7 = udfCurrentStringValues["UDFString7"];
            UDF8 = udfCurrentStringValues["UDFString8"];
            UDF9 = udfCurrentStringValues["UDFString9"];
            UDF10 = udfCurrentStringValues["UDFString10"];
            UDFNUM01 = udfCurrentIntValues["UDFNUM01"];
            UDFNUM02 = udfCurrentIntValues["UDFNUM02"];
            UDFNUM03 = udfCurrentIntValues["UDFNUM03"];
            UDFNUM04 = udfCurrentIntValues["UDFNUM04"];
            UDFNUM05 = udfCurrentIntValues["UDFNUM05"];
            UDFDATE01 = udfCurrentDateTimeValues["UDFDATE01"];
            UDFDATE02 = udfCurrentDateTimeValues["UDFDATE02"];
            UDFDATE03 = udfCurrentDateTimeValues["UDFDATE03"];
            UDFDATE04 = udfCurrentDateTimeValues["UDFDATE04"];
            UDFDATE05 = udfCurrentDateTimeValues["UDFDATE05"];
        }

        /// <summary>
        /// Collects the names of every user-defined field that is empty or null, then asks the UDF
        /// model whether any of them is mandatory for this table.
        /// </summary>
        public bool IsUDFEntryRequired()
        {
            #region UDF Validation

            List<string> columnValues = new List<string>();

            if (string.IsNullOrEmpty(UDF1))
                columnValues.Add("UDFSTRING1");
            if (string.IsNullOrEmpty(UDF2))
                columnValues.Add("UDFSTRING2");
            if (string.IsNullOrEmpty(UDF3))
                columnValues.Add("UDFSTRING3");
            if (string.IsNullOrEmpty(UDF4))
                columnValues.Add("UDFSTRING4");
            if (string.IsNullOrEmpty(UDF5))
                columnValues.Add("UDFSTRING5");
            if (string.IsNullOrEmpty(UDF6))
                columnValues.Add("UDFSTRING6");
            if (string.IsNullOrEmpty(UDF7))
                columnValues.Add("UDFSTRING7");
            if (string.IsNullOrEmpty(UDF8))
                columnValues.Add("UDFSTRING8");
            if (string.IsNullOrEmpty(UDF9))
                columnValues.Add("UDFSTRING9");
            if (string.IsNullOrEmpty(UDF10))
                columnValues.Add("UDFSTRING10");

            if (UDFNUM01 == null)
                columnValues.Add("UDFNUM01");
            if (UDFNUM02 == null)
                columnValues.Add("UDFNUM02");
            if (UDFNUM03 == null)
                columnValues.Add("UDFNUM03");
            if (UDFNUM04 == null)
                columnValues.Add("UDFNUM04");
            if (UDFNUM05 == null)
                columnValues.Add("UDFNUM05");

            if (UDFDATE01 == null)
                columnValues.Add("UDFDATE01");
            if (UDFDATE02 == null)
                columnValues.Add("UDFDATE02");
            if (UDFDATE03 == null)
                columnValues.Add("UDFDATE03");
            if (UDFDATE04 == null)
                columnValues.Add("UDFDATE04");
            if (UDFDATE05 == null)
                columnValues.Add("UDFDATE05");

            UDFInformationModel udfInformationModel = new UDFInformationModel();
            if (udfInformationModel.IsUDFEntryRequired("POSDepRefBill", columnValues) == true)
                return true;
            else
                return false;

            #endregion UDF Validation
        }

        #endregion
        #endregion UDF Methods

        #region Properties

        /// <summary>
        /// Gets/sets the Creator Id
        /// </summary>
        public int CreatorId
        {
            get
            {
                return GetProperty("CreatorId", _creatorId, 0);
            }
            set
            {
                SetProperty("CreatorId", ref _creatorId, value);
            }
        }

        /// <summary>
        /// Gets/sets the Creator Name
        /// </summary>
        public String CreatorName
        {
            get
            {
                return GetProperty("CreatorName", _creatorName, "");
            }
            set
            {
                SetProperty("CreatorName", ref _creatorName, value);
            }
        }

        /// <summary>
        /// Gets/sets the created date-time.
        /// </summary>
        public DateTime CreatedOn
        {
            get
            {
                return GetProperty("CreatedOn", _createdOn, DateTime.Now);
            }
            set
            {
                SetProperty("CreatedOn", ref _createdOn, value);
            }
        }

        /// <summary>
        /// Gets/sets the Modifier Id
        /// </summary>
        public int ModifierId
        {
            get
            {
                return GetProperty("ModifierId", _modifierId, 0);
            }
            set
            {
                SetProperty("ModifierId", ref _modifierId, value);
            }
        }

        /// <summary>
        /// Gets/sets the Modifier Name
        /// </summary>
        public String ModifierName
        {
            get
            {
                return GetProperty("ModifierName", _modifierName, "");
            }
            set
            {
                SetProperty("ModifierName", ref _modifierName, value);
            }
        }

        /// <summary>
        /// Gets/sets the modified date-time.
        /// </summary>
        public DateTime ModifiedOn
        {
            get
            {
                return GetProperty("ModifiedOn", _modifiedOn, DateTime.Now);
            }
            set
            {
                SetProperty("ModifiedOn", ref _modifiedOn, value);
            }
        }

        #endregion

        #region Methods

        #region rules
        /// <summary>
        /// Override to implement additional AllowColumnChange logic.
        /// </summary>
        /// <param name="drow">Reference to the data row object whose column value is being changed.</param>
        /// <param name="columnName">Name of the column whose value is being changed.</param>
        /// <param name="proposedValue">Proposed value of the column.</param>
        /// <returns>Retrun True to allow column value changes, falso otherwsie.</returns>
        protected override bool AllowColumnValueChangeExtended(DataRow drow, string columnName, object proposedValue)
        {
            // Returns false to block the edit. The checks run in order, and the first one that
            // blocks the edit wins.
            if (drow.Table.TableName == "DepRefBillMOPs")
            {
                // For EDC mode of payments.
                if (DBValueToCLRConverter.ToString(drow["MOPType"], "").ToUpper() == "EDC")
                {
                    // An EDC row marked TpEDC = 1 cannot be edited at all.
                    if (DBValueToCLRConverter.ToInt(drow["TpEDC"], 0) == 1)
                        return false;
                }

                // For Wallet mode of payments.
                if (DBValueToCLRConverter.ToString(drow["MOPType"], "").ToUpper() == "WLT")
                {
                    // A wallet row that already has detail cannot be edited. Once any wallet row
                    // on the bill has detail, every wallet row is blocked.
                    if (DBValueToCLRConverter.ToString(drow["Detail"], "") != string.Empty)
                        return false;

                    // We need to find out if the current wallet MOP has been manually added or was automatically added at the time of
                    // onload bill information retrieval. If the wallet balance was less than the wallet payment amount when onload,
                    // then this must have been added manually.
                    if (this.DepRefBillMOPs.Select("Detail IS NOT NULL AND MOPType = 'WLT'").Length != 0)
                    {
                        return false;
                    }

                }

                //For EDC mode of payments
                if (columnName == this.DepRefBillMOPs.CCNoColumn.ColumnName ||
                    columnName == this.DepRefBillMOPs.CCValidUptoColumn.ColumnName)
                {
                    if (DBValueToCLRConverter.ToString(drow["MOPType"], "") != "EDC")
                        return false;
                }

                if (columnName == this.DepRefBillMOPs.TenderColumn.ColumnName)
                {
                    // For these payment types the tender is derived rather than typed in, so it
                    // cannot be edited directly.
                    if (DBValueToCLRConverter.ToString(drow["MOPType"], "") == "RED" ||
                        DBValueToCLRConverter.ToString(drow["MOPType"], "") == "CNR" ||
                        DBValueToCLRConverter.ToString(drow["MOPType"], "") == "DNA" ||
                        DBValueToCLRConverter.ToString(drow["MOPType"], "") == "GVH")

                        return false;

                    // A voucher that uses denominations takes its tender from the sum of its
                    // denomination rows.
                    if (DBValueToCLRConverter.ToString(drow["MOPType"], "") == "VCH" &&
                        DBValueToCLRConverter.ToInt(drow["IsDenoApplicable"], 0) == 1)
                        return false;

                    if (DBValueToCLRConverter.ToString(drow["MOPType"], "") == "DNA")
                        if (POSOrder.HasValue)
                            return false;
                }


                // On a saved bill, only CSH, EDC and VCH rows can be changed. Even those are
                // blocked once the bill is settled, or when the policy setting does not allow
                // payment edits.
                if (!IsNew)
                {
                    if (DBValueToCLRConverter.ToString(drow["MOPType"], "") != "CSH" &&
                        DBValueToCLRConverter.ToString(drow["MOPType"], "") != "EDC"
                        && DBValueToCLRConverter.ToString(drow["MOPType"], "") != "VCH")
                        return false;
                    if (_isSettledBill)
                        return false;

                    // Check if MOP can be modified.
                    if (!DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("AllowMOPModification")))
                        return false;
                }
            }

            // Denomination rows can be edited only on bills that are not settled, and only when
            // their VCHType is VCH.
            if (drow.Table.TableName == "DepRefBillMOPDenos")
            {
                if (_isSettledBill)
                    return false;

                // Only VCH cannot be allowed for modification.
                if (DBValueToCLRConverter.ToString(drow["VCHType"], "") != "VCH")
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Gets called when data row is updated inside any collection.
        /// </summary>
        /// <param name="collectionName">Name of the collection.</param>
        /// <param name="sender">Instance of collection object.</param>
        /// <param name="e">Argument denoting the row-related event.</param>
        protected override void Collection_RowChanged(string collectionName, object sender, DataRowChangeEventArgs e)
        {
            if (collectionName == "DepRefBillMOPs")
            {
                DepRefBillCollection.DepRefBillMOPsRow mopRow = (DepRefBillCollection.DepRefBillMOPsRow)e.Row;
                #region Positive Tender changed to Negative Tender
                if (mopRow.AllowNegativeTender == 1)
                {
                    // The sign flip and the fields set below are computed values, not cashier
                    // edits, so they bypass the column-change authorization rules that would block
                    // them on locked rows.
                    using (BypassAuthorizationChecks)
                    {
                        // Rows that allow a negative tender always hold zero or a negative amount.
                        // For example, a tender of 250 is stored as -250, while -250 and 0 are
                        // kept as they are.
                        mopRow.Tender = mopRow.Tender <= 0 ? mopRow.Tender : -1 * (mopRow.Tender);
                    }
                }
                #endregion

                // ComputeMOP may change payment rows itself, which raises this event again; the
                // flag keeps recomputation from re-entering while a computation is already
                // running.
                if (!_insideComputeMOP)
                    ComputeMOP();

                //EDC Commision Calculation
                if (mopRow.MOPType == "EDC")
                {
                    using (BypassAuthorizationChecks)
                    {
                        // Commission is a percentage of the tender. For example, a tender of 1000
                        // at 1.5 percent gives 15; a negative tender gives a negative commission.
                        mopRow.CCCommAmt = mopRow.Tender * (mopRow.CCCommPercent / 100m);
                        #region Set Card Number Detail
                        // A zero tender clears the card number, validity and detail, so no card
                        // data is left on an unused EDC row.
                        if (mopRow.Tender != 0)
                        {
                            // The card number is required only when the setting for card digits to
                            // capture is above zero; when it is missing, Detail carries the error
                            // text instead of the card summary.
                            if (_cardNoDigitsToCapture.HasValue && _cardNoDigitsToCapture.Value > 0)
                                if (mopRow.IsCCNoNull() || (!mopRow.IsCCNoNull() && String.IsNullOrEmpty(mopRow.CCNo)))
                                    mopRow.Detail = "Credit Card number is required.";
                                else
                                {
                                    if (mopRow.IsCCValidUptoNull())
                                        mopRow.Detail = "Card no.: " + mopRow.CCNo;
                                    else
                                        mopRow.Detail = "Card no.: " + mopRow.CCNo + ", Valid upto: " + mopRow.CCValidUpto;
                                }
                        }
                        else
                        {
                            mopRow.SetCCNoNull();
                            mopRow.SetCCValidUptoNull();
                            mopRow.SetDetailNull();
                        }
                        #endregion
                    }
                }
            }

            if (collectionName == "DepRefBillMOPDenos")
            {
                DepRefBillCollection.DepRefBillMOPDenoRow denoRow = (DepRefBillCollection.DepRefBillMOPDenoRow)e.Row;
                // Setting DenoAmt and Tender below raises RowChanged again; this flag makes those
                // nested calls return at once instead of recursing. The finally block always
                // clears it, even when a step throws.
                if (_insideComputeDenominations) return;
                try
                {
                    _insideComputeDenominations = true;

                    using (BypassAuthorizationChecks)
                    {
                        // Picks the payment row that owns this denomination row; the code assumes
                        // one always exists and reads mopRows[0] without a length check, so a
                        // denomination row with no matching payment row throws.
                        DepRefBillCollection.DepRefBillMOPsRow[] mopRows = (DepRefBillCollection.DepRefBillMOPsRow[])DepRefBillMOPs.Select("POSBillMOPId = " + denoRow.POSBillMOPId);
                        MOPEntryLockedReasons entryLock = IsMOPLocked(mopRows[0]);


                        // When the coupon has already been redeemed, the denomination amount and
                        // tender are both cleared, and the tender is not refilled from the sum
                        // further down.
                        if (entryLock == MOPEntryLockedReasons.CouponAlreadyRedeemed)
                        {
                            denoRow.SetDenoAmtNull();
                            mopRows[0].Tender = 0.00M;
                        }

                        //Set DenoAmt
                        if (!denoRow.IsPerUnitValueNull() && !denoRow.IsNoOfUnitNull())
                        {
                            // For example, a per-unit value of 100 times 3 units gives a DenoAmt
                            // of 300. If either value is null, DenoAmt keeps what it held before.
                            denoRow.DenoAmt = denoRow.PerUnitValue * denoRow.NoOfUnit;
                        }
                        //set tender amount as per DenoAmt

                        decimal denoAmt = .00M;

                        // Sum of non-null denomination amounts for this payment row. Compute
                        // returns DBNull when no rows match, and the tender then becomes 0.
                        object sum = DepRefBillMOPDenos.Compute("SUM(DenoAmt)", "POSBillMOPId = " + denoRow.POSBillMOPId + " AND DenoAmt IS NOT NULL");
                        if (sum != System.DBNull.Value)
                            denoAmt = (decimal)sum;

                        if (IsMOPLocked(mopRows[0]) != MOPEntryLockedReasons.CouponAlreadyRedeemed)
                        {
                            // After the denomination rows change, the payment row's tender always
                            // equals their total, except when the coupon has already been
                            // redeemed.
                            mopRows[0].Tender = denoAmt;
                        }

                        #region
                        // Voucher detail lists each row as "DenoNo(PerUnitValue x NoOfUnit)". For
                        // example, "A1(100x2), (50x1)" is produced after the trailing comma and
                        // space are trimmed.
                        if (denoRow.VCHType == "VCH")
                        {
                            //Detail Discription
                            string detailDescription = "";
                            DepRefBillCollection.DepRefBillMOPDenoRow[] denoRows =
                                (DepRefBillCollection.DepRefBillMOPDenoRow[])this._depRefBillMOPDenos.Select("POSBillMOPId = " +
                                denoRow.POSBillMOPId + " AND DenoAmt IS NOT NULL");
                            foreach (DepRefBillCollection.DepRefBillMOPDenoRow row in denoRows)
                            {
                                if (!row.IsPerUnitValueNull() && !row.IsNoOfUnitNull())
                                {
                                    if (!row.IsDenoNoNull())
                                        detailDescription = detailDescription +
                                          row.DenoNo + "(" + row.PerUnitValue + "x" + row.NoOfUnit + "), ";
                                    else
                                        detailDescription = detailDescription +
                                          "(" + row.PerUnitValue + "x" + row.NoOfUnit + "), ";
                                }
                            }
                            if (!string.IsNullOrEmpty(detailDescription))
                            {
                                detailDescription = detailDescription.Trim().TrimEnd(new char[] { ',' });
                                mopRows[0].Detail = detailDescription;
                            }
                        }
                        // Gift voucher detail lists "DenoNo(DenoAmt)" for each row with a number.
                        // For example, "G1(500),G2(250)" is produced once the final comma is
                        // removed. Rows without a number are left out.
                        if (denoRow.VCHType == "GVH")
                        {
                            string denoSerialNo = string.Empty;
                            DepRefBillCollection.DepRefBillMOPDenoRow[] denoRows =
                                (DepRefBillCollection.DepRefBillMOPDenoRow[])this._depRefBillMOPDenos.Select("POSBillMOPId = " +
                                denoRow.POSBillMOPId + " AND DenoAmt IS NOT NULL AND VCHType = 'GVH'");
                            foreach (DepRefBillCollection.DepRefBillMOPDenoRow row in denoRows)
                            {
                                if (!row.IsDenoNoNull())
                                    denoSerialNo = denoSerialNo + DBValueToCLRConverter.ToString(row.DenoNo, "") + "(" + DBValueToCLRConverter.ToString(row.DenoAmt, "0") + "),";
                            }
                            if (!string.IsNullOrEmpty(denoSerialNo))
                            {
                                denoSerialNo = denoSerialNo.Remove(denoSerialNo.LastIndexOf(','), 1);
                                mopRows[0].Detail = denoSerialNo;
                            }
                        }
                        #endregion
                    }
                }
                finally
                {
                    _insideComputeDenominations = false;
                }
            }
        }

        /// <summary>
        /// Method to implement custom validator logic on MOPs.
        /// </summary>
        /// <param name="drow">Reference to the data row on which the validation method will be applied.</param>
        /// <param name="reason">Reason of failure.</param>
        /// <returns>Retruns validation result.</returns>
        public RowValidationResults MOPRowValidator(DataRow drow, out string reason)
        {
            if (IsMOPRowValid(drow, out reason))
                return RowValidationResults.Fixed;
            else
                return RowValidationResults.UnFixable;
        }

        /// <summary>
        /// Method to implement custom validator logic on MOP denominations.
        /// </summary>
        /// <param name="drow">Reference to the data row on which the validation method will be applied.</param>
        /// <param name="reason">Reason of failure.</param>
        /// <returns>Retruns validation result.</returns>
        public RowValidationResults MOPDenoRowValidator(DataRow drow, out string reason)
        {
            if (IsMOPDenoRowValid(drow, out reason))
                return RowValidationResults.Fixed;
            else
                return RowValidationResults.UnFixable;
        }

        /// <summary>
        /// Returns true if the deposit bill can be edited, flase otherwise.
        /// </summary>
        /// <param name="failureReason">Reason for failure.</param>
        /// <returns>Returns True if the deposit bill can be edited, flase otherwise.</returns>
        public bool CanEditDepositBill(out string failureReason)
        {
            failureReason = "";
            int docSchemeId = GetDocScheme("D");
            if (docSchemeId == 0)
            {
                failureReason = String.Format("No document numbering scheme for Deposit bill is assigned to this terminal. Cannot proceed.");
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Returns true if the deposit bill can be created, flase otherwise.
        /// </summary>
        /// <param name="failureReason">Reason for failure.</param>
        /// <returns>Returns True if the deposit bill can be created, flase otherwise.</returns>
        public bool CanCreateDepositBill(out string failureReason)
        {
            failureReason = "";
            int docSchemeId = GetDocScheme("D");
            if (docSchemeId == 0)
            {
                failureReason = String.Format("No document numbering scheme for Deposit bill is assigned to this terminal. Cannot proceed.");
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Returns true if the refund bill can be created, flase otherwise.
        /// </summary>
        /// <param name="failureReason">Reason for failure.</param>
        /// <returns>Returns True if the refund bill can be created, flase otherwise.</returns>
        public bool CanCreateRefundBill(out string failureReason)
        {
            int docSchemeId = GetDocScheme("R");
            failureReason = "";
            if (docSchemeId == 0)
            {
                failureReason = String.Format("No document numbering scheme for Refund bill is assigned to this terminal. Cannot proceed.");
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Returns true if the refund bill can be edited, flase otherwise.
        /// </summary>
        /// <param name="failureReason">Reason for failure.</param>
        /// <returns>Returns True if the refund bill can be edited, flase otherwise.</returns>
        public bool CanEditRefundBill(out string failureReason)
        {
            failureReason = "";
            int docSchemeId = GetDocScheme("R");
            if (docSchemeId == 0)
            {
                failureReason = String.Format("No document numbering scheme for Refund bill is assigned to this terminal. Cannot proceed.");
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Gets a value indicating whether the GV can be redeemed by the cashier.
        /// </summary>
        /// <returns>Returns true if GV can be redeemed, false otherwise.</returns>
        public bool IsGVRedemptionAllowed()
        {
            if (DepRefType == "R")
                return AuthorizationRules.IsExecuteAllowed("CashRefundAgainstGV");
            else
                return true;
        }

        /// <summary>
        /// Gets a value indicating whether the Loyalty can be redeemed by the cashier.
        /// </summary>
        /// <returns>Returns true if Loyalty can be redeemed, false otherwise.</returns>
        public bool IsLoyaltyRedemtionAllowed()
        {
            if (DepRefType == "R")
                return AuthorizationRules.IsExecuteAllowed("CashRefundAgainstLoyaltyRedemption");
            else
                return true;
        }

        /// <summary>
        /// Gets a value indicating whether a payment through the given wallet exists for the bill.
        /// </summary>
        /// <param name="walletShortCode">Short code of the wallet mode of payment.</param>
        /// <param name="POSBillId">Id of the deposit/refund bill.</param>
        /// <returns>Returns true if the wallet payment is found, false otherwise.</returns>
        public bool IsWalletPaymentDone(string walletShortCode, int POSBillId)
        {
            // Single quotes in the short code are doubled so the value stays one string literal
            // inside the filter expression. A null short code is treated as empty.
            string filter = string.Format("MOPShortCode = '{0}' AND POSDEPREFBILLID = {1}", (walletShortCode ?? "").Replace("'", "''"), POSBillId);
            DataSet dsWalletMOPs = _DAL.GetDepRefBillMOPs(null, new FilterCriteria(filter), null);
            if (dsWalletMOPs.Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Tags the supplied POS order to the bill.
        /// </summary>
        /// <param name="posOrder">POS order to be tagged.</param>
        public void AssignPOSOrder(POSOrderInfo posOrder)
        {
            if (!posOrder.HasValue)
                return;

            // A positive DNA total marks this as an adjustment bill, which cannot carry an order.
            // If no DNA rows exist, the sum is 0.
            decimal adjustmentAmount = DBValueToCLRConverter.ToDecimal(_depRefBillMOPs.Compute("Sum(Tender)", "MOPType = 'DNA'"), 0m);
            if (adjustmentAmount > 0)
                throw new BLLException("POS order cannot be tagged in an adjustment bill.");

            if (!_canIssueCreditNote)
                throw new BLLException(String.Format("No 'Credit Note Issued' type mode of payment has been allocated to this site. Cannot take deposit against order '{0}'.", posOrder.OrderNo));

            if (!_creditNoteDocSchemeAvailable)
                throw new BLLException(String.Format("Document numbering scheme for 'Credit Note Issued' not found for this site. Cannot take deposit against order '{0}'.", posOrder.OrderNo));

            // The lock is keyed by order id. It is taken only when this machine does not already
            // hold it, so calling this again for the same order does not lock it twice.
            string lockKey = LockedDocumentTypes.POSOrder + "_" + posOrder.POSOrderId;
            LockInfo lockInfo = GetLockState(lockKey);
            bool lockedByThisTerminal = lockInfo.IsLocked && lockInfo.Terminal == Environment.MachineName;
            if (!lockedByThisTerminal)
                Lock(LockedDocumentTypes.POSOrder, posOrder.OrderNo, lockKey, LockReason.InUse, "");

            POSOrder = posOrder;

            // A customer already on the bill is kept; otherwise the order's customer is loaded.
            if (!Customer.HasValue)
                Customer = CustomerInfo.Get(POSOrder.Customer.CustomerId);
        }

        /// <summary>
        /// Removes the tagged POS order from the bill and releases its lock.
        /// </summary>
        public void RemovePOSOrder()
        {
            if (POSOrder.HasValue)
            {
                // The key is built before Reset, because Reset clears the order id that the key
                // depends on.
                string lockKey = LockedDocumentTypes.POSOrder + "_" + POSOrder.POSOrderId;
                POSOrder.Reset();
                OnPropertyChanged("POSOrder");
                Unlock(lockKey);
            }
        }

        /// <summary>
        /// Gets an indication for whether a POS session is active.
        /// </summary>
        /// <returns>Returns true if a session is active, false otherwise.</returns>
        public bool IsSessionActive()
        {
            if (VeldeBex.AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
            {
                _sessionId = VeldeBex.AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;
                // A session counts as active only when its stored id is positive. As a side
                // effect, the id is cached in _sessionId.
                if (_sessionId > 0)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Gets an indication for whether this UDF is configured or not.
        /// </summary>
        /// <returns>Returns true if this UDF is configured, false otherwise.</returns>
        public bool IsUDFConfigured()
        {
            DataSet ds = _DAL.GetUDFInfo(null, new FilterCriteria("TableName = 'POSDepRefBill'"), null);
            if (ds.Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Gets an indication for whether the UDF entry is valid or not.
        /// </summary>
        /// <returns>Returns True if UDF entry is valid, False otherwise.</returns>
        public bool IsUDFValid()
        {
            #region UDF Validation

            List<string> columnValues = new List<string>();

            if (string.IsNullOrEmpty(UDF1))
                columnValues.Add("UDFSTRING1");
            if (string.IsNullOrEmpty(UDF2))
                columnValues.Add("UDFSTRING2");
            if (string.IsNullOrEmpty(UDF3))
                columnValues.Add("UDFSTRING3");
            if (string.IsNullOrEmpty(UDF4))
                columnValues.Add("UDFSTRING4");
            if (string.IsNullOrEmpty(UDF5))
                columnValues.Add("UDFSTRING5");
            if (string.IsNullOrEmpty(UDF6))
                columnValues.Add("UDFSTRING6");
            if (string.IsNullOrEmpty(UDF7))
                columnValues.Add("UDFSTRING7");
            if (string.IsNullOrEmpty(UDF8))
                columnValues.Add("UDFSTRING8");
            if (string.IsNullOrEmpty(UDF9))
                columnValues.Add("UDFSTRING9");
            if (string.IsNullOrEmpty(UDF10))
                columnValues.Add("UDFSTRING10");

            if (UDFNUM01 == null)
                columnValues.Add("UDFNUM01");
            if (UDFNUM02 == null)
                columnValues.Add("UDFNUM02");
            if (UDFNUM03 == null)
                columnValues.Add("UDFNUM03");
            if (UDFNUM04 == null)
                columnValues.Add("UDFNUM04");
            if (UDFNUM05 == null)
                columnValues.Add("UDFNUM05");

            if (UDFDATE01 == null)
                columnValues.Add("UDFDATE01");
            if (UDFDATE02 == null)
                columnValues.Add("UDFDATE02");
            if (UDFDATE03 == null)
                columnValues.Add("UDFDATE03");
            if (UDFDATE04 == null)
                columnValues.Add("UDFDATE04");
            if (UDFDATE05 == null)
                columnValues.Add("UDFDATE05");

            UDFInformationModel udfInformationModel = new UDFInformationModel();
            if (udfInformationModel.IsUDFEntryRequired("POSDEPREFBILL", columnValues) == true)
                return false;
            else
                return true;

            #endregion UDF Validation
        }

        /// <summary>
        /// Gets an indication for whether the amount in collection type mode of payments has changed after modification of the refund.
        /// </summary>
        /// <param name="collectionAmtBeforeModify">Amount of all collection type mode of payments before modification of refund.</param>
        /// <param name="collectionAmtAfterModification">Amount of all collection type mode of payments after modification of refund.</param>
        /// <returns>Returns true if any change is found, false otherwise.</returns>
        public bool IsCollectionRefundAmtDifferentAfterModification(out decimal collectionAmtBeforeModify, out decimal collectionAmtAfterModification)
        {
            // Deposits compare CSH, EDC and VCH totals, while refunds compare VCH only. The saved
            // total is read from the database and the current total from the in-memory rows. With
            // no rows, the in-memory total is 0.
            if (DepRefType.ToUpper() == "D")
            {
                collectionAmtBeforeModify = _DAL.GetCollectionRefundAmtForBill(new ColumnList("Sum(Basetender) BaseTender"), new FilterCriteria("PosDepRefBillId = " + _billId + " and (MOPType = 'CSH' OR MOPType = 'EDC' OR MOPType = 'VCH')"), null);
                collectionAmtAfterModification = DBValueToCLRConverter.ToDecimal(_depRefBillMOPs.Compute("Sum(Basetender)", "MOPType = 'CSH' OR MOPType = 'EDC' OR MOPType = 'VCH'"), 0m);
            }
            else
            {
                collectionAmtBeforeModify = _DAL.GetCollectionRefundAmtForBill(new ColumnList("Sum(Basetender) BaseTender"), new FilterCriteria("PosDepRefBillId = " + _billId + " and MOPType = 'VCH'"), null);
                collectionAmtAfterModification = DBValueToCLRConverter.ToDecimal(_depRefBillMOPs.Compute("Sum(Basetender)", "MOPType = 'VCH'"), 0m);
            }

            return collectionAmtBeforeModify != collectionAmtAfterModification;
        }

        /// <summary>
        /// Gets an indication if the OTP is been verified or if it is been authorized..
        /// </summary>
        /// <returns>Returns true if the OTP is been verified or if it is been authorized, false otherwise.</returns>
        public bool IsOTPVerified()
        {
            return this._OTPVerified;
        }

        /// <summary>
        /// Sets the OTP details.
        /// </summary>
        /// <param name="OTPCode">OTP Code.</param>
        /// <param name="OTPAuthorizedBy">Employee Id of the authorizing person.</param>
        public void SetOTPValidationDetailsForSavingInDepRefBill(int? OTPCode, int? OTPAuthorizedBy)
        {
            // An authorizer id takes precedence: it clears the code and leaves the flag
            // unverified. Only a call without an authorizer marks the OTP as verified.
            if (OTPAuthorizedBy != null)
            {
                this._OTPCode = null;
                this._OTPAuthorizedBy = OTPAuthorizedBy;
                this._OTPVerified = false;
            }
            else
            {
                this._OTPCode = OTPCode;
                this._OTPAuthorizedBy = null;
                this._OTPVerified = true;
            }
        }

        /// <summary>
        /// Refreshes the OTP details.
        /// </summary>
        /// <param name="OTPCode">OTP Code.</param>
        /// <param name="OTPAuthorizedBy">Employee Id of the authorizing person.</param>
        public void ClearOTPValidationDetails(int? OTPCode, int? OTPAuthorizedBy)
        {
            // Both parameters are ignored; all OTP state is always reset.
            this._OTPCode = null;
            this._OTPAuthorizedBy = null;
            this._OTPVerified = false;
        }

        #endregion

        #region Overrriden Methods

        /// <summary>
        /// Overriden. Initializes the business object in New mode.
        /// </summary>
        protected override void New_Data()
        {
            // The bill type comes from the concrete subclass. For any other subclass, DepRefType
            // is left as it was.
            if (this.GetType() == typeof(DepositBillBackOffice))
            {
                DepRefType = "D";
            }
            else if (this.GetType() == typeof(DepositBillPOS))
            {
                DepRefType = "D";
            }
            else if (this.GetType() == typeof(RefundBillBackOffice))
            {
                DepRefType = "R";
            }

            string failureReason = "";
            if (DepRefType == "D")
                if (!CanCreateDepositBill(out failureReason))
                    throw new BLLException(failureReason);

            if (DepRefType == "R")
                if (!CanCreateRefundBill(out failureReason))
                    throw new BLLException(failureReason);



            _terminal = TerminalInfo.Get(Environment.MachineName);
            // For example, store 12 and terminal 3 at the timestamp ddMMyyHHmmss give "12-3-"
            // followed by that timestamp. Two bills created on the same terminal within the same
            // second get the same value.
            this._GUID = _myStore.StoreId + "-" + _terminal.TerminalId + "-" + DateTime.Now.ToString("ddMMyyHHmmss");

            // "1 = 2" matches no rows, so this loads an empty schema, to which Get_Data adds one
            // blank new row.
            this.Get_Data(new FilterCriteria("1 = 2"));
            DocNumberGenerator.ResetFlag(this._docgenerator);
        }

        /// <summary>
        /// Overriden. Initializes the business object in Get mode.
        /// </summary>
        /// <param name="criteria">Filter criteria to retrieve the POS bill.</param>
        protected override void Get_Data(FilterCriteria criteria)
        {
            if (this.GetType() == typeof(DepositBillBackOffice))
            {
                DepRefType = "D";
            }
            else if (this.GetType() == typeof(DepositBillPOS))
            {
                DepRefType = "D";
            }
            else if (this.GetType() == typeof(RefundBillBackOffice))
            {
                DepRefType = "R";
            }
            // Saved bills need a numbering scheme before they can be opened; new bills already
            // passed this check in New_Data.
            if (!base.IsNew)
            {
                string reason = "";
                if (DepRefType == "D")
                    if (!CanEditDepositBill(out reason))
                        throw new BLLException(reason);

                if (DepRefType == "R")
                    if (!CanEditRefundBill(out reason))
                        throw new BLLException(reason);
            }

            int docSchemeId1 = GetDocScheme(DepRefType);

            _billDocNumberGenerator.LoadScheme(docSchemeId1);

            DataSet dsPOSDepRefBills = _DAL.GetDepRefBills(null, criteria, null);

            DataSet dsDocSchemes = _DAL.GetDocSchemes(null, new FilterCriteria("MenuName = 'Credit Note' and IsExtinct = 0"), null);
            DataSet dsDebitNoteSchemes = _DAL.GetDocSchemes(null, new FilterCriteria("MenuName = 'Debit Note' and IsExtinct = 0"), null);

            if (!base.IsNew)
            {
                // A saved bill that was deleted since it was listed gives no rows and is reported
                // as unavailable.
                if (dsPOSDepRefBills.Tables[0].Rows.Count == 0)
                    throw new BLLException("This record is no longer available.");
            }

            int posBillId;
            if (base.IsNew == true)
            {
                //Empty bill - create blank new record
                DataRow newDataRow = dsPOSDepRefBills.Tables[0].NewRow();
                dsPOSDepRefBills.Tables[0].Rows.Add(newDataRow);
                // A new bill uses id 0 so that the payment query returns no rows while still
                // loading the table schema.
                posBillId = 0;
            }
            else
            {
                posBillId = DBValueToCLRConverter.ToInt(dsPOSDepRefBills.Tables[0].Rows[0]["POSDepRefBillId"], 0);
            }


            DataSet dsDepRefBillMOPs = _DAL.GetDepRefBillMOPs(null, new FilterCriteria("POSDepRefBillId = " + posBillId), null);

            Load(dsPOSDepRefBills, dsDepRefBillMOPs, dsDocSchemes, dsDebitNoteSchemes);

            if (!base.IsNew)
            {
                _docSchemeId = DBValueToCLRConverter.ToInt(dsPOSDepRefBills.Tables[0].Rows[0]["DocSchemeId"], 0);
            }
        }

        /// <summary>
        /// Overriden. Deletes all DepRefBills matching the supplied filter criteria.
        /// </summary>
        /// <param name="criteria">Filter criteria to retrieve the DepRefBill.</param>
        protected override void Delete_Data(FilterCriteria criteria)
        {
            // Only loads the matching bill, which also checks that a numbering scheme exists and
            // that the record is still present.
            Get_Data(criteria);
        }
        #endregion
        #endregion


    }
}
