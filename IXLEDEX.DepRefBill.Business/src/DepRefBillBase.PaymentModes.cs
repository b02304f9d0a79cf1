/*
 * Manages the payment-mode (MOP) rows of a bill held in the DepRefBillMOPs table, each identified
 * by POSBillMOPId and typed by a MOPType code such as "CNR", "DNA", "RED", "EDC" or "VCH". The
 * Assign and Update methods check a row's type, then fill its tender and reference fields. The
 * Remove and Clear methods set tender to zero and null those fields again. Loyalty redemption runs
 * CanRedeemPoints, then RedeemPoints (which values points through GetTokenValue and creates a
 * token), then AssignRedemptionToken to put the token on a RED row. Credit note removal and
 * ClearAllMOP also prune the shared _globalCreditNotesTable. Row edits run inside
 * BypassAuthorizationChecks, and global table edits run inside BusinessCodeContext.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Transactions;
using System.Globalization;

using VeldeBex;
using VeldeBex.Core;

using NPOS.Types.MyStore;
using NPOS.Types.DepRefBill;
using NPOS.Types.Currency;
using NPOS.Types.Terminal;
using NPOS.Types.MOP;

using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.DocNumbering.Business;
using IXLEDEX.SharedBusiness;
using IXLEDEX.SharedBusiness.Business;

using VeldeBex.Security.Business;
using TerminalInfo = NPOS.Types.Terminal.TerminalInfo;
using CreditNoteInfo = IXLEDEX.POS.Invoice.Business.CreditNoteInfo;

namespace IXLEDEX.DepRefBill.Business
{
    public partial class DepRefBillBase : RootBusinessObjectBase, IDepRefBillBase
    {
        #region Public Methods

        /// <summary>
        /// Undoes a credit note assignment on a CNR row and is allowed only while the bill is new.
        /// The row's link fields and tender are reset only if a credit note id is set. The matching
        /// entry in _globalCreditNotesTable is then removed by credit note number.
        /// </summary>
        public void RemoveCreditNote(int posBillMOPId)
        {
            if (!IsNew)
                throw new BLLException("Loyalty Card cannot be removed in edit mode.");

            // DataTable.Select applies the filter expression and returns the matching rows, cast
            // here to the typed row array. Only the first match is used.
            DepRefBillCollection.DepRefBillMOPsRow[] _MOPRows = (DepRefBillCollection.DepRefBillMOPsRow[])DepRefBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (_MOPRows.Length == 0)
                throw new BLLException(
                    string.Format("Invalid POSBillMOPId '{0}' supplied.", posBillMOPId));

            // The type code is upper-cased before comparing, so a lower-case "cnr" also passes.
            if (_MOPRows[0].MOPType.ToUpper() != "CNR")
                throw new BLLException(
                    string.Format("This is not a Credit Note Receipt payment mode. Cannot clear.", posBillMOPId));

            string _creditNoteNumber = string.Empty;
            if (!_MOPRows[0].IsPOSBillCNIdNull())
            {
                using (this.BypassAuthorizationChecks)
                {
                    // The number is read before SetCreditNoteNumberNull below, because the global
                    // table lookup after this block searches by it.
                    _creditNoteNumber = _MOPRows[0].CreditNoteNumber;

                    _MOPRows[0].SetGlobalPOSBillCNIdNull();
                    _MOPRows[0].SetPOSBillCNIdNull();
                    _MOPRows[0].Tender = decimal.Zero;
                    _MOPRows[0].SetCreditNoteCustomerIdNull();
                    _MOPRows[0].SetCreditNoteNumberNull();
                    _MOPRows[0].SetDetailNull();
                }
            }

            // The same BusinessCodeContext wrapper guards the other edits and reads of the global
            // credit note table, in ClearAllMOP and GetCreditNotes.
            using (this.BusinessCodeContext)
            {
                DepRefBillCollection.GlobalDepRefBillCNRow[] _globalCNRows =
                    (DepRefBillCollection.GlobalDepRefBillCNRow[])_globalCreditNotesTable.Select("GlobalPOSBillCNNo ='" + _creditNoteNumber + "'");
                // Only the first global row with that number is removed.
                if (_globalCNRows.Length > 0)
                {
                    _globalCreditNotesTable.RemoveGlobalDepRefBillCNRow(_globalCNRows[0]);
                }
            }

        }

        /// <summary>
        /// Same flow as RemoveCreditNote, for DNA rows. Debit notes have no global table, so only
        /// the row itself is reset.
        /// </summary>
        public void RemoveDebitNote(int posBillMOPId)
        {
            if (!IsNew)
                throw new BLLException("Debit Note cannot be removed in edit mode.");

            DepRefBillCollection.DepRefBillMOPsRow[] _MOPRows = (DepRefBillCollection.DepRefBillMOPsRow[])DepRefBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (_MOPRows.Length == 0)
                throw new BLLException(
                    string.Format("Invalid POSBillMOPId '{0}' supplied.", posBillMOPId));

            if (_MOPRows[0].MOPType.ToUpper() != "DNA")
                throw new BLLException(
                    string.Format("This is not a Debit Note Adjustment payment mode. Cannot clear.", posBillMOPId));

            // A DNA row with no debit note id passes the checks but is left unchanged.
            if (!_MOPRows[0].IsPOSBillDNIdNull())
            {
                using (this.BypassAuthorizationChecks)
                {
                    _MOPRows[0].SetPOSBillDNIdNull();
                    _MOPRows[0].Tender = decimal.Zero;
                    _MOPRows[0].SetDebitNoteCustomerIdNull();
                    _MOPRows[0].SetDebitNoteNumberNull();
                    _MOPRows[0].SetDetailNull();
                }
            }

        }

        /// <summary>
        /// Resets a RED row's token link, tender and detail. This method has no IsNew check, so it
        /// also runs in edit mode. LPRedemptionTokenNo, the member card number and the data version
        /// are left as they are, whereas ClearAllMOP nulls all four.
        /// </summary>
        public void RemoveRedemptionToken(int posBillMOPId)
        {
            DepRefBillCollection.DepRefBillMOPsRow[] _MOPRows = (DepRefBillCollection.DepRefBillMOPsRow[])DepRefBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (_MOPRows.Length == 0)
                throw new BLLException(
                    string.Format("Invalid POSBillMOPId '{0}' supplied.", posBillMOPId));

            if (_MOPRows[0].MOPType.ToUpper() != "RED")
                throw new BLLException(
                    string.Format("This is not a Redemption Token payment mode. Cannot clear.", posBillMOPId));


            if (!_MOPRows[0].IsLPRedemptionTokenIdNull())
            {
                using (this.BypassAuthorizationChecks)
                {
                    _MOPRows[0].SetLPRedemptionTokenIdNull();
                    _MOPRows[0].Tender = decimal.Zero;
                    _MOPRows[0].SetDetailNull();
                }
            }
        }

        /// <summary>
        /// Resets tenders across every MOP row in one pass, then recomputes through ComputeMOP.
        /// With ClearForCancellation, only rows that have a BlockPromotionMode and a positive
        /// tender are zeroed, and their references are kept. With any other option, every positive
        /// tender is zeroed with its type-specific references, and negative tenders are reset only
        /// for DNA rows and for VCH rows that allow negatives. Rows with zero tender are never
        /// touched. Only ClearAll also empties the global credit note table.
        /// </summary>
        public void ClearAllMOP(ClearMOPOptions clearMOP)
        {
            bool _clearDenominations = false;
            using (this.BypassAuthorizationChecks)
            {
                foreach (DepRefBillCollection.DepRefBillMOPsRow MOPRow in DepRefBillMOPs.Rows)
                {
                    // The flag is reset for each row so that one row's denomination setting does
                    // not carry over to the next.
                    _clearDenominations = false;

                    if (clearMOP == ClearMOPOptions.ClearForCancellation)
                    {
                        if (!string.IsNullOrEmpty(MOPRow.BlockPromotionMode))
                        {
                            if (MOPRow.Tender > decimal.Zero)
                            {
                                // Example: a row with tender 500 and IsDenoApplicable 1 ends with
                                // tender 0.00, and its denomination rows are cleared at the end of
                                // the loop body.
                                _clearDenominations = (MOPRow.IsDenoApplicable == 1);
                                MOPRow.Tender = 0.00M;
                            }
                        }
                    }
                    else if (MOPRow.Tender > decimal.Zero)
                    {
                        _clearDenominations = (MOPRow.IsDenoApplicable == 1);
                        MOPRow.Tender = 0.00M;
                        MOPRow.SetDetailNull();
                        // The RED check is a separate if, so it runs independently of the CNR/EDC
                        // chain below. A row has only one type, so at most one block applies.
                        if (MOPRow.MOPType == "RED")
                        {
                            MOPRow.SetLPRedemptionTokenIdNull();
                            MOPRow.SetLPRedemptionTokenNoNull();
                            MOPRow.SetLPRedemptionTokenMemberCardNoNull();
                            MOPRow.SetPOSBillRedemptionTokenDataVersionNull();
                        }
                        if (MOPRow.MOPType == "CNR")
                        {
                            MOPRow.SetPOSBillCNIdNull();
                            MOPRow.SetPOSBillCNDataVersionNull();
                            MOPRow.SetCreditNoteNumberNull();
                            MOPRow.SetCreditNoteCustomerIdNull();
                        }
                        else if (MOPRow.MOPType == "EDC")
                        {
                            MOPRow.Tender = decimal.Zero;
                            MOPRow.SetTPEDCNull();
                            MOPRow.SetTPEDCResponseNull();
                            MOPRow.SetTpEDCBankNameNull();
                            MOPRow.SetTpEDCCardTypeNull();
                            MOPRow.SetTpBillRefNumberNull();
                            MOPRow.SetDetailNull();
                        }
                    }
                    else if (MOPRow.Tender < decimal.Zero)
                    {
                        if (MOPRow.MOPType == "DNA")
                        {
                            MOPRow.SetPOSBillDNIdNull();
                            MOPRow.SetPOSBillDNDataVersionNull();
                            MOPRow.SetDebitNoteNumberNull();
                            MOPRow.SetDebitNoteCustomerIdNull();
                            MOPRow.Tender = decimal.Zero;
                            MOPRow.SetDetailNull();
                        }

                        if ((MOPRow.MOPType == "VCH") && (MOPRow.AllowNegativeTender == 1))
                        {
                            MOPRow.Tender = decimal.Zero;
                            MOPRow.SetDetailNull();
                        }
                    }

                    // Runs after the row's tender is zeroed and clears every denomination row held
                    // under this MOP id.
                    if (_clearDenominations)
                        ClearMOPDenomination(MOPRow.POSBillMOPId);
                }

                // The other options keep the global credit note entries even though the CNR rows
                // that referred to them may have been cleared above.
                if (clearMOP == ClearMOPOptions.ClearAll)
                {
                    using (this.BusinessCodeContext)
                    {
                        _globalCreditNotesTable.Clear();
                    }
                }

                // ComputeMOP recomputes the MOP figures from the rows just changed. It is called
                // inside the bypass block, like the edits above.
                ComputeMOP();
            }
        }

        /// <summary>
        /// Empties the global credit note table directly and leaves every payment row as it is.
        /// </summary>
        public void ClearGlobalCN()
        {
            _globalCreditNotesTable.Clear();
        }

        /// <summary>
        /// Returns true only when the terminal found by machine name has its integration flag set,
        /// its PlutusVersion equals the one string checked, and the COM object can be created. A
        /// missing terminal, any other version string, or a null instance all return false with an
        /// empty reason. A disabled flag or a creation failure returns false with a reason.
        /// </summary>
        public bool IsPlutusIntegrated(out string failureReason)
        {
            failureReason = string.Empty;
            TerminalInfo _terminal = TerminalInfo.Get(Environment.MachineName);
            if (!_terminal.HasValue)
                return false;

            if (!_terminal.IsPlutusIntegrated)
            {
                failureReason = "Plutus is not allowed to be integrated with this terminal.";
                return false;
            }

            // Plutus version 1.3.7
            if (_terminal.PlutusVersion == "1.3.7")
            {
                try
                {
                    // GetTypeFromProgID returns null when the ProgID is not registered.
                    // CreateInstance then throws ArgumentNullException, which the catch below
                    // turns into the "not available" reason.
                    Type PlutusType = Type.GetTypeFromProgID("PlutusExchange.ExchangeObj");
                    object PlutusObject = Activator.CreateInstance(PlutusType);
                    if (PlutusObject != null)
                        return true;
                }
                catch (Exception)
                {
                    failureReason = "Plutus is not available in this terminal.\n\n " +
                        "Either Plutus is not installed or plutus installation became corrupted. ";
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure returns false with its reason: web DB
        /// configuration, web connectivity, card assigned, card not expired, point benefit
        /// attached. When pointCheckNeeded is false, the checks stop there and the points value is
        /// ignored.
        /// </summary>
        public bool CanRedeemPoints(bool pointCheckNeeded, decimal points, out string failureReason)
        {
            failureReason = string.Empty;

            // Check if local db web database connections strings are okay
            if (!global::Common.DataSync.Business.SessionManager.ValidateWebDBConnection(out failureReason))
                return false;   // ...reason populated by SessionManager

            // Check web db connection...
            string _failureReason = string.Empty;
            if (!CanConnectWeb(out _failureReason))
            {
                failureReason = "Could not redeem points. The following error occurred.\n\n" +
                    _failureReason;
                return false;
            }

            if (!Customer.Card.HasValue)
            {
                failureReason = "No card has been assigned to this customer.";
                return false;
            }

            if (Customer.Card.IsExpired)
            {
                failureReason = "Card assigned to this customer is expired.";
                return false;
            }

            if (!Customer.Card.PointBenefit.HasValue)
            {
                failureReason = "Card assigned to this customer has no point benefit attached to it.";
                return false;
            }

            if (pointCheckNeeded)
            {
                // Example: with PointRedeem 100, an entry of 250 gives a remainder of 50 and
                // fails, while 300 passes. A PointRedeem of zero makes this % throw
                // DivideByZeroException.
                if (points % Customer.Card.PointBenefit.PointRedeem != decimal.Zero)
                {
                    failureReason = string.Format("Please enter points in multiples of {0}.", Customer.Card.PointBenefit.PointRedeem);
                    return false;
                }

                // Refreshes AccumulationInfo from the web so that the Closing balance compared
                // below is current.
                Customer.Card.PointBenefit.LoadPointsFromWeb();
                if (points > Customer.Card.PointBenefit.AccumulationInfo.Closing)
                {
                    failureReason = string.Format("Current available point balance is {0}. Please enter lesser points to redeem.", Customer.Card.PointBenefit.AccumulationInfo.Closing);
                    return false;
                }

                // This check runs last. A negative multiple such as -100 passes the remainder and
                // balance checks and is rejected here.
                if (points <= decimal.Zero)
                {
                    failureReason = string.Format("You have entered '{0}' points for redemption. Points to be redeemed should be a non- zero positive value.", points);
                    return false;
                }
	        }
            return true;
        }

        /// <summary>
        /// Creates a redemption token for the current customer's card and returns its id for
        /// AssignRedemptionToken. It first reruns CanRedeemPoints with the points check unless the
        /// caller says the checks have passed, then values the points. The redemption is written to
        /// the web before the local token sequence is read and the token is generated.
        /// </summary>
        public int RedeemPoints(decimal points, bool redemptionChecksPassed)
        {
            if (!IsNew)
                throw new BLLException("Point redemption is not allowed in edit mode.");

            string failureReason = string.Empty;
            if (!redemptionChecksPassed)
            {
                if (!CanRedeemPoints(true, points, out failureReason))
                    throw new BLLException(failureReason);
            }

            // Compute token value
            decimal value = GetTokenValue(points, out failureReason);
            // GetTokenValue reports failure through a non-empty reason, not by throwing, so the
            // reason is checked here.
            if (!string.IsNullOrEmpty(failureReason))
                throw new BLLException(failureReason);

            // Update redemption in web db
            try
            {
                _DAL.UpdateRedemptionInWeb(Customer.Card.CardNo, points);
            }
            catch (Exception ex)
            {
                string _error = string.Format("Could not update redemption information in web. Redemption will not be possible.\n\nError:\n\n{0}", ex.Message);
                throw new BLLException(_error);
            }

            _myStore = MyStoreInfo.Get();
            DataSet _lastSeq = _DAL.GetLastTokenSequence();
            // Next sequence is LastSeq plus one. Example: a LastSeq of 41 gives 42.
            int _nextSeq = DBValueToCLRConverter.ToInt(_lastSeq.Tables[0].Rows[0]["LastSeq"], 0) + 1;
            // PadLeft pads to at least six digits and does not shorten longer numbers. Example:
            // sequence 42 gives CUID + "/000042".
            string tokenNo = _myStore.CUID + "/" + (_nextSeq).ToString().PadLeft(6, '0');

            int tokenId = _DAL.GenerateToken(tokenNo, DateTime.Now, 
                Customer.Card.CardNo, Customer.Card.PointBenefit.LPCardBenefitDetailId, 
                points, value);

            return tokenId;
        }

        /// <summary>
        /// Places an issued redemption token on a RED payment row. The token must exist, must not
        /// have been received in another bill, must not already be on this bill, and must have been
        /// issued to the card tagged on this bill. With copyMOP, the caller's posBillMOPId is
        /// replaced by the first RED row with zero tender, creating one through CopyMOP if none is
        /// free. The row receives the token's RewardAmount as tender plus its number, card and data
        /// version.
        /// </summary>
        public void AssignRedemptionToken(int tokenId, int posBillMOPId, bool copyMOP)
        {
            if (!IsLoyaltyRedemtionAllowed())
                throw new BLLException("You are not authorized for loyalty redemption.");

            string cardNo = "";

            if (tokenId <= 0)
                throw new BLLException("Invalid token");

            if (!Customer.Card.HasValue)
                throw new BLLException("Redemption token cannot be adjusted when no loyalty member is tagged to this bill.");

            if (!Customer.Card.PointBenefit.HasValue)
                throw new BLLException(string.Format("Selected card {0} does not have any point benefit attached. Cannot adjust redemption token.", Customer.Card.CardNo));

            // This checks the data source for a redemption MOP, not the rows of this bill.
            DataSet _MOPExists = _DAL.CheckIfRedemptionTokenExists();
            if (_MOPExists.Tables[0].Rows.Count == 0)
                throw new BLLException("No redemption type mop found.");

            DataSet _tokenItem = _DAL.GetRedemptionTokenList(
                new FilterCriteria("LPRedemptionTokenId = " + tokenId));

            if (_tokenItem.Tables[0].Rows.Count == 0)
                throw new BLLException("Token does not exist.");

            cardNo = DBValueToCLRConverter.ToString(_tokenItem.Tables[0].Rows[0]["CardNo"], "");
            // A non-zero IsReceived means the token was already used, and the bill number in the
            // message comes from ReceivePOSBillNo.
            if (DBValueToCLRConverter.ToInt(_tokenItem.Tables[0].Rows[0]["IsReceived"], 0) != 0)
                throw new BLLException(string.Format("This token has already been adjusted in bill {0}.", 
                    DBValueToCLRConverter.ToString(_tokenItem.Tables[0].Rows[0]["ReceivePOSBillNo"], "")));

            // Prevents the same token from being placed twice on this bill's rows.
            if (_depRefBillMOPs.Select("LPRedemptionTokenId = " + tokenId).Length > 0)
                throw new BLLException("This redemption token has already been adjusted in current bill.");

            if (Customer.Card.CardNo != cardNo)
                throw new BLLException(
                    string.Format("Redemption token id '{0}' was issued against card number '{1}'. Cannot adjust with the bill of '{2}'.", 
                    tokenId, cardNo, Customer.Card.CardNo));
            
            string tokenNo = DBValueToCLRConverter.ToString(_tokenItem.Tables[0].Rows[0]["TokenNo"], "");
            decimal _amount = DBValueToCLRConverter.ToDecimal(_tokenItem.Tables[0].Rows[0]["RewardAmount"], decimal.Zero);
            long _dataVersion = DBValueToCLRConverter.ToInt64(_tokenItem.Tables[0].Rows[0]["DataVersion"], 0);

            bool forMopTypeRED = false;

            if (copyMOP)
            {
                foreach (DepRefBillCollection.DepRefBillMOPsRow _depRefBillMOPRow in _depRefBillMOPs.Rows)
                {
                    // A RED row with zero tender is treated as free to take the token.
                    if (_depRefBillMOPRow.MOPType == "RED" && _depRefBillMOPRow.Tender == 0)
                    {
                        forMopTypeRED = true;
                        posBillMOPId = _depRefBillMOPRow.POSBillMOPId;
                        break;
                    }
                }

                if (!forMopTypeRED)
                {
                    // Sorted descending, so element 0 is the RED row with the highest
                    // POSBillMOPId. This needs at least one RED row in the table.
                    DataRow[] _depRefBillMOPSRows = _depRefBillMOPs.Select("MOPType = 'RED'", "POSBillMOPId desc");
                    int _posBillMOPId = DBValueToCLRConverter.ToInt(_depRefBillMOPSRows[0]["POSBillMOPId"], 0);
                    CopyMOP(_posBillMOPId);

                    // Rescans after the copy. If no free RED row turns up, posBillMOPId keeps the
                    // caller's value.
                    foreach (DepRefBillCollection.DepRefBillMOPsRow _depRefBillMOPRow in _depRefBillMOPs.Rows)
                    {
                        if (_depRefBillMOPRow.MOPType == "RED" && _depRefBillMOPRow.Tender == 0)
                        {                            
                            posBillMOPId = _depRefBillMOPRow.POSBillMOPId;
                            break;
                        }
                    }

                }

            }

            // Without copyMOP, the caller's id is used as given, so it must be positive.
            if (!(posBillMOPId > 0))
                throw new BLLException("No valid redemption token type payment mode found for adjusting token.");

            DepRefBillCollection.DepRefBillMOPsRow[] _MOPRows = (DepRefBillCollection.DepRefBillMOPsRow[])DepRefBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            // An id that passes the check above but matches no row ends the method silently
            // instead of throwing.
            if (_MOPRows.Length == 0)
                return;

            using (this.BypassAuthorizationChecks)
            {
                _MOPRows[0].LPRedemptionTokenId = tokenId;
                // The tender is the token's stored RewardAmount, not a fresh valuation of its
                // points.
                _MOPRows[0].Tender = _amount;
                _MOPRows[0].Detail = "Token no.: " + tokenNo;
                _MOPRows[0].LPRedemptionTokenNo = tokenNo;
                _MOPRows[0].LPRedemptionTokenMemberCardNo = Customer.Card.CardNo;
                _MOPRows[0].POSBillRedemptionTokenDataVersion = _dataVersion;
            }

        }

        /// <summary>
        /// Converts points to a money value. When the CustomCRMRedeemer policy names a type, that
        /// type is created and its RedeemPoints does the work and sets the reason. Otherwise the
        /// value is whole redemption blocks times AmountReward. Example: PointRedeem 100,
        /// AmountReward 50 and 300 points give 3 × 50 = 150. A PointRedeem of zero skips the
        /// calculation and returns the initial zero with an empty reason.
        /// </summary>
        public decimal GetTokenValue(decimal points, out string failureReason)
        {
            // This builds zero with a scale of 2 (0.00), so an untouched result carries two
            // decimal places.
            decimal _value = new decimal(0, 0, 0, false, 2);

            failureReason = string.Empty;

            ILoyaltyPointsRedeemer _redeemer = null;
            if (!string.IsNullOrEmpty(DBValueToCLRConverter.ToString(VeldeBex.Security.Business.PolicySettingReader.Read("CustomCRMRedeemer"), ""))) // Use custom redeemer
            {
                // Create loyalty points redeemer instance...
                try
                {
                    Type type = Type.GetType(DBValueToCLRConverter.ToString(VeldeBex.Security.Business.PolicySettingReader.Read("CustomCRMRedeemer"), ""));
                    // Type.GetType returns null when the configured name cannot be resolved, so
                    // this case is turned into a configuration error.
                    if (type == null)
                        throw new BLLException("Redeeming of loyalty points is not possible due to configuration problem. Please contact Head Office.");

                    _redeemer = (ILoyaltyPointsRedeemer)Activator.CreateInstance(type);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // The custom redeemer sets failureReason itself, and callers check it for a
                // non-empty value.
                _value = _redeemer.RedeemPoints(points, out failureReason);
            }
            else // Use standard NPOS redeemer
            {
                if (Customer.Card.PointBenefit.PointRedeem != decimal.Zero)
                {
                    if (points % Customer.Card.PointBenefit.PointRedeem != decimal.Zero)
                    {
                        failureReason = string.Format("Please enter points in multiples of {0}.", Customer.Card.PointBenefit.PointRedeem);
                        // A remainder returns zero with a reason instead of rounding down.
                        // Example: 250 points against PointRedeem 100 is rejected.
                        return decimal.Zero;
                    }
                    // Math.Truncate drops any fractional block, although the remainder check above
                    // already requires an exact multiple.
                    _value = Math.Truncate(points / Customer.Card.PointBenefit.PointRedeem) * Customer.Card.PointBenefit.AmountReward;
                }
            }

            return _value;
        }

        /// <summary>
        /// Copies the first table returned for the filter into a typed token table.
        /// </summary>
        public DepRefBillCollection.RedemptionTokensDataTable GetRedemptionTokenList(FilterCriteria criteria)
        {
            DepRefBillCollection.RedemptionTokensDataTable _result = new DepRefBillCollection.RedemptionTokensDataTable();

            DataSet _ds = _DAL.GetRedemptionTokenList(criteria);
            Utilities.BuildTypedDataTable(_result, _ds.Tables[0], true);

            return _result;
        }

        /// <summary>
        /// Saves the current bill with the credit note flag set.
        /// </summary>
        public void SaveWithCreditNote()
        {
            try
            {
                // The flag is set only for the duration of Save and is reset in finally, so it
                // does not remain set if Save throws.
                this._saveAsCreditNote = true;
                this.Save();
            }
            finally
            {
                this._saveAsCreditNote = false;
            }
        }

        /// <summary>
        /// Saves the current bill with the debit note flag set.
        /// </summary>
        public void SaveWithDebitNote()
        {
            try
            {
                // Same pattern as SaveWithCreditNote, using the debit note flag.
                this._saveAsDebitNote = true;
                this.Save();
            }
            finally
            {
                this._saveAsDebitNote = false;
            }
        }

        /// <summary>
        /// Stores card details on an EDC row that already has a tender. When a digit count is
        /// configured, the trimmed card number must have exactly that many characters, the expiry
        /// must parse as MM/yy, and no other row may hold the same CCNo. The card number and expiry
        /// are stored as passed, without trimming. The terminal response fields are kept only when
        /// TPEDC is exactly 1; otherwise TPEDC becomes 0 and they are nulled.
        /// </summary>
        public void UpdateCreditCardDetail(int posBillMOPId,
            string cardNumber, string validUpto, int? TPEDC, string tpResponseString,
            string tpEDCBankName, string tpEDCCardType, string tpBillRefNumber)
        {
             DepRefBillCollection.DepRefBillMOPsRow[] _MOPRows = (DepRefBillCollection.DepRefBillMOPsRow[])
                _depRefBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (_MOPRows.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId {0} supplied.", posBillMOPId));

            if (_MOPRows[0].MOPType != "EDC")
                throw new BLLException(
                    string.Format("This MOP is not of Credit Card type. Cannot update."));

            if (_MOPRows[0].Tender == decimal.Zero)
                throw new BLLException(
                    string.Format("No amount has been tendered in this MOP. Cannot update."));

            // Card number checks only run when a digit count to capture is configured and
            // positive; the card details are stored either way.
            if (_cardNoDigitsToCapture.HasValue && _cardNoDigitsToCapture.Value > 0)
            {
                if (string.IsNullOrEmpty(cardNumber))
                    throw new BLLException(
                        string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_MOP_CardNumberNotSupplied"),
                        _MOPRows[0].MOPName, _cardNoDigitsToCapture));

                // The Trim().Length == 0 test catches whitespace-only input, which passes the
                // IsNullOrEmpty test above. Example: with 4 digits configured, "123" fails here,
                // "12345" fails below, and "1234" passes.
                if ((cardNumber.Trim().Length == 0) ||
                    (cardNumber.Trim().Length < _cardNoDigitsToCapture))
                    throw new BLLException(
                        string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_MOP_InsufficientCardDigitsCaptured"),
                        _MOPRows[0].MOPName, _cardNoDigitsToCapture));

                if (cardNumber.Trim().Length > _cardNoDigitsToCapture)
                    throw new BLLException(
                        string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_MOP_ExcessCardDigitsCaptured"),
                        _MOPRows[0].MOPName, _cardNoDigitsToCapture));

                if (!string.IsNullOrEmpty(validUpto))
                {
                    // A value of just "/" skips the parse, in the same way as an empty value.
                    if (validUpto.Trim() != "/")
                    {
                        DateTime tempResult;
                        // Parsed exactly as two-digit month, slash, two-digit year with the
                        // invariant culture. A month outside 01–12 fails.
                        bool parseOk = DateTime.TryParseExact(validUpto, "MM/yy", CultureInfo.InvariantCulture, DateTimeStyles.None, out tempResult);
                        if (!parseOk)
                            throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_MOP_InvalidCardExpiryDate"),
                            cardNumber));
                    }
                }


                // The duplicate test compares the untrimmed card number against the CCNo of every
                // other row in this bill.
                DataRow[] _duplicates = _depRefBillMOPs.Select("CCNo = '" + cardNumber + "' AND POSBillMOPId <> " + posBillMOPId);
                if (_duplicates.Length > 0)
                {
                    DepRefBillCollection.DepRefBillMOPsRow _row = (DepRefBillCollection.DepRefBillMOPsRow)_duplicates[0];
                    throw new BLLException(
                        string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_MOP_CardNoIsDuplicate"),
                        cardNumber, _row.MOPName));
                }
            }

            using (this.BypassAuthorizationChecks)
            {
                _MOPRows[0].CCNo = cardNumber;
                _MOPRows[0].CCValidUpto = validUpto;

                // Any other value, including null or 2, takes the else branch.
                if (TPEDC != null && TPEDC == 1)
                {
                    _MOPRows[0].TPEDC = TPEDC.Value;
                    _MOPRows[0].TPEDCResponse = tpResponseString;
                    _MOPRows[0].TpEDCBankName = tpEDCBankName;
                    _MOPRows[0].TpEDCCardType = tpEDCCardType;
                    _MOPRows[0].TpBillRefNumber = tpBillRefNumber;
                }
                else
                {
                    _MOPRows[0].TPEDC = 0;
                    _MOPRows[0].SetTPEDCResponseNull();
                    _MOPRows[0].SetTpEDCBankNameNull();
                    _MOPRows[0].SetTpEDCCardTypeNull();
                    _MOPRows[0].SetTpBillRefNumberNull();
                }
            }
        }

        /// <summary>
        /// Nulls the card and terminal fields of an EDC row. Tender is left unchanged, and there is
        /// no tender-zero check and no BypassAuthorizationChecks block here.
        /// </summary>
        public void ClearCreditCardDetail(int posBillMOPId)
        {
            DepRefBillCollection.DepRefBillMOPsRow[] _MOPRows = (DepRefBillCollection.DepRefBillMOPsRow[])
                _depRefBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (_MOPRows.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId {0} supplied.", posBillMOPId));

            if (_MOPRows[0].MOPType != "EDC")
                throw new BLLException(
                    string.Format("This MOP is not of Credit Card type. Cannot update."));

            _MOPRows[0].SetCCNoNull();
            _MOPRows[0].SetCCValidUptoNull();
            _MOPRows[0].SetDetailNull();
            _MOPRows[0].SetTPEDCNull();
            _MOPRows[0].SetTPEDCResponseNull();
            _MOPRows[0].SetTpEDCBankNameNull();
            _MOPRows[0].SetTpEDCCardTypeNull();
            _MOPRows[0].SetTpBillRefNumberNull();
        }

        /// <summary>
        /// Clears every denomination row held under this MOP id. ClearAllMOP uses it after zeroing
        /// a tender.
        /// </summary>
        public void ClearMOPDenomination(int posBillMOPId)
        {
            DepRefBillCollection.DepRefBillMOPDenoRow[] _denoRows =
                (DepRefBillCollection.DepRefBillMOPDenoRow[])_depRefBillMOPDenos.Select("POSBillMOPId = " + posBillMOPId);
            foreach (DepRefBillCollection.DepRefBillMOPDenoRow _denoRow in _denoRows)
            {
                ClearMOPDenominationRow(_denoRow);
            }
        }

        /// <summary>
        /// Clears only the first row that matches both MOP id and serial number. No match does
        /// nothing.
        /// </summary>
        public void ClearMOPDenomination(int posBillMOPId, int serialNo)
        {
            DepRefBillCollection.DepRefBillMOPDenoRow[] _denoRows =
                (DepRefBillCollection.DepRefBillMOPDenoRow[])_depRefBillMOPDenos.Select("POSBillMOPId = " + posBillMOPId + " and SerialNo = " + serialNo);
            if (_denoRows.Length > 0)
                ClearMOPDenominationRow(_denoRows[0]);
        }

        /// <summary>
        /// Fetches credit notes for the filter, sorted by CNNo, into a typed table.
        /// </summary>
        public DepRefBillCollection.CreditNotesDataTable GetCreditNotes(FilterCriteria criteria)
        {
            DepRefBillCollection.CreditNotesDataTable _result = new DepRefBillCollection.CreditNotesDataTable();

            DataSet _ds = _DAL.GetCreditNotes(null, criteria, new SortOrder("CNNo"));
            using (this.BusinessCodeContext)
            {
                Utilities.BuildTypedDataTable(_result, _ds.Tables[0], true);
            }

            return _result;
        }

        /// <summary>
        /// Links a credit note to a CNR row. It checks that the note exists, is not yet received,
        /// is not already on this bill, belongs to the bill's customer when both sides have one,
        /// and is within the policy age. The row's tender becomes the note's PendingAmount, not its
        /// original amount. There is no IsNew check here.
        /// </summary>
        public void AssignCreditNote(int posBillMOPId, int POSBillCNId)
        {
            DepRefBillCollection.DepRefBillMOPsRow[] _MOPRows = (DepRefBillCollection.DepRefBillMOPsRow[])
                DepRefBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (_MOPRows.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId '{0}' supplied.", posBillMOPId));

            if (_MOPRows[0].MOPType.ToUpper() != "CNR")
                throw new BLLException(
                    string.Format("This is not a Credit Note Receipt payment mode. Cannot assign.", posBillMOPId));

            //Retrieve CN Info...
            CreditNoteInfo _CNInfo = null;
            _CNInfo = CreditNoteInfo.Get(POSBillCNId);
            if (!_CNInfo.HasValue)
                throw new BLLException(string.Format("Invalid Credit Note Id '{0}' supplied.", POSBillCNId));

            if (_CNInfo.IsReceived)
                throw new BLLException(string.Format("Credit Note '{0}' has already been received.", _CNInfo.CNNo));

            DataRow[] _CNAssigned = _depRefBillMOPs.Select("POSBillCNId = " + _CNInfo.POSBillCNId);
            if (_CNAssigned.Length > 0)
                throw new BLLException(
                    string.Format("Credit Note '{0}' has already been adjusted in this bill.", _CNInfo.CNNo));

            // The customer match is skipped when the bill has no customer or the note has no
            // CustomerId.
            if (Customer.HasValue && !string.IsNullOrEmpty(_CNInfo.CustomerId))
            {
                if (_CNInfo.CustomerId != Customer.CustomerId)
                    throw new BLLException(
                        string.Format("Credit Note '{0}' was issued in the name of '{1}'. Cannot adjust with the bill of '{2}'.",
                        _CNInfo.CNNo, _CNInfo.CustomerName, Customer.CustomerName));
            }


            int? _creditNoteExpiryDays;
            // The age limit applies only to notes with no POSOrderId. Notes tied to an order never
            // expire here.
            if (_CNInfo.POSOrderId == null)
            {
                // The two branches below are complementary, so one of them always replaces this 0
                // with the policy value.
                _creditNoteExpiryDays = 0;
                if (_CNInfo.CNIBillType.ToUpper() == "POSBILL")
                {
                    // The as int? conversion gives null when the setting is absent or not a boxed
                    // int, and null skips the expiry check entirely.
                    _creditNoteExpiryDays = VeldeBex.Security.Business.PolicySettingReader.Read("CreditNoteExpiryDays") as int?;
                }
                if (_CNInfo.CNIBillType.ToUpper() != "POSBILL")
                {
                    _creditNoteExpiryDays = VeldeBex.Security.Business.PolicySettingReader.Read("CreditNoteExpiryDaysOthers") as int?;
                }
                if (_creditNoteExpiryDays != null)
                {
                    int _creditNoteDaysPassed = VeldeBex.AppContext.CurrentDate.Date.Subtract(_CNInfo.CNDate.Date).Days;
                    // The comparison is strict. Example: with a limit of 7, a note 7 days old is
                    // accepted and one 8 days old is rejected.
                    if (_creditNoteDaysPassed > _creditNoteExpiryDays)
                        throw new BLLException(
                            string.Format("Credit Note '{0}' is expired as per policy.", _CNInfo.CNNo));
                }
            }

            using (this.BypassAuthorizationChecks)
            {
                _MOPRows[0].POSBillCNId = _CNInfo.POSBillCNId;
                _MOPRows[0].GlobalPOSBillCNId = _CNInfo.GlobalCNId;
                _MOPRows[0].CNIStoreId = _CNInfo.CNIStoreId;
                _MOPRows[0].CNIBillNo = _CNInfo.CNIBillNo;
                _MOPRows[0].Tender = _CNInfo.PendingAmount;
                _MOPRows[0].POSBillCNDataVersion = _CNInfo.DataVersion;

                if (_CNInfo.HasValue)
                    _MOPRows[0].CreditNoteCustomerId = _CNInfo.CustomerId;

                _MOPRows[0].CreditNoteNumber = _CNInfo.CNNo;
                // The detail text uses the application's short date format for the note date.
                _MOPRows[0].Detail = "CR Note: " + _CNInfo.CNNo + ", Date: " + _CNInfo.CNDate.ToString(VeldeBex.AppContext.ShortDateFormat);
            }

        }
        #endregion
    }
}
