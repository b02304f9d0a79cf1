/*
 * Saves the current invoice as one POS bill by running a fixed sequence of checks and writes
 * inside Save_Data. Gift vouchers are locked in the central (web) database first. Then any global
 * credit notes tagged on the bill are checked at web and locally, and their adjustment is recorded
 * at web. Next the header values, the loyalty points and the discount values are worked out.
 * Inside a single BypassAuthorizationChecks scope, the code inserts the bill header, any issued
 * credit or debit note, the items and the payment rows, posts inventory and links any delivery
 * slips. Placeholder document numbers are generated before the header insert, and the final ones
 * only after the header row id is known; the _insideComputeMOP flag is held true whenever payment
 * (MOP) rows are edited in code.
 */
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security.Business;
using IXLEDEX.Common;
using IXLEDEX.DocNumbering.Business;
using IXLEDEX.Globalization;
using IXLEDEX.Inventory.Business;
using IXLEDEX.POS.Invoice.Business.Validators;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.SharedBusiness.Business;
using NPOS.Types;
using NPOS.Types.Inventory;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Transactions;
using AppContext = VeldeBex.AppContext;


namespace IXLEDEX.POS.Invoice.Business
{
	public partial class InvoiceModel : RootBusinessObjectBase, IInvoice
	{
		#region Protected Methods
		/// <summary>
		/// Raises BeforeSave and checks the user's authorization before anything is read or
		/// written. It then validates the session, so every later step runs only on an open
		/// terminal session. The order of the later steps matters: remote locks and checks that can
		/// throw run before any local row is inserted, and the final document numbers need the id
		/// that InsertPOSBill returns.
		/// </summary>
		protected override void Save_Data()
		{
            if (BeforeSave != null)
                BeforeSave(this, EventArgs.Empty);
            //PSTrap: User Authorization Check
            chkUserAuthorization();
			
			_performanceTrace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, IXLEDEX.Common.TraceFormatter.Format( this, "Begin Save_Data" ) );
			int billId = 0;
			int currBillCNId = 0;
            int currBillDNId;
            int billAllowedForCustomer = 0;
            int isEmployee = 0;

            // These per-save fields are reset on every call, so values left by an earlier save of
            // the same model never leak into this one. The credit note section below fills them in
            // again only when this bill issues a credit note or adjusts a global one at web.
            _globalPOSBillCNId = string.Empty;
            _globalPOSBillCNNo = string.Empty;
            _isGlobalPOSBillUpdatedInWeb = false;
            _isGlobalPOSBillCNAdjustedInWeb = false;
            _isGlobalCN = 0;

            string otpMessage = string.Empty;

            // Two separate guards apply here. The first rejects a terminal that has no current
            // session at all. The second rejects a session that has been closed from the back
            // office, so the later POSSessionId reads always refer to an open session.
            if (!_currentTerminal.CurrentSession.HasValue)
                throw new Exception(string.Format(AppContext.ResourceManager.GetString("Invoice_BillSaveNotAllowedInClosedSession")));
            if (_currentTerminal.IsSessionClosed())
                throw new Exception(string.Format(AppContext.ResourceManager.GetString("Invoice_BiilSaveNotAllowed_SessionClosedFromBackOffice")));

			// The store's CUID serves both as the owner site id passed with the payment rows and
			// as the prefix of the global credit note id built later, for example "<CUID>-42".
			string ownerStoreSiteId = _storeInfo.CUID;

            string customerGSTIN = string.Empty;
            string customerState = string.Empty;
            string currentStoreGSTIN = string.Empty;
            string currentStoreState = string.Empty;
            // gstPartyCode starts as the trade group id and is replaced only when a customer is
            // tagged and the GST override setting is on.
            string tmGroupId = TradeGroup.TradeGroupId;
            bool billOverrideGST;
            string businessType;
            string LPBenefitId = string.Empty;
            string LPCardBenefitDetailId = string.Empty;
            string benefitName = string.Empty;
            string DiscBenefitId = string.Empty;
            string DiscCardBenefitDetailId = string.Empty;
            string DiscBenefitName = string.Empty;

            string encryptedCardNumber;
            decimal totalItemDiscount = 0;

            string pointValue;
            decimal? pointMultiples;
            int? roundLimit;
            decimal? proRatePoints;

            decimal? billConvertedPoints;
            decimal? benefitDiscAmt;
            int? couponOfferId;
            decimal? lpDiscountTotal;
		    Dictionary<string, long> gvsModifiedInWeb;
		    string preText;
            string thirdPartyLoyalty;

            #region Gift voucher redemption - POST STEP
            // Gift voucher leaves are locked at web before any local write. A failure here stops
            // the save while nothing has yet been inserted locally. Both exception branches log
            // the message and rethrow it as a BLLException, with the database or general error
            // text appended to the fixed prefix.
            if (GiftVouchers.Count > 0)
            {
                gvsModifiedInWeb = null;

                preText = "\nERROR: Gift voucher redemption is failed.";

                #region Update gift vouchers' status
                try
                {
                    // On success the DAL returns, through gvsModifiedInWeb, a map from each
                    // GVLeavesId to the data version now stored at web. The loop below copies
                    // those versions into the local redeemed-voucher rows.
                    _DAL.LockGVLeavesInWeb(GiftVouchers, _storeInfo.CUID, BillDate, _currentTerminal, out gvsModifiedInWeb);
                }
                catch (System.Data.SqlClient.SqlException e)
                {
                    preText += " " + e.Message + ".";
                    Logger.LogToFile("ERROR: " + preText);
                    throw new BLLException(preText);
                }
                catch (Exception ex)
                {
                    preText += " " + ex.Message + ".";
                    Logger.LogToFile("ERROR: " + preText);
                    throw new BLLException(preText);
                }
                #endregion

                #region Update Version number in POS database
                using (BypassAuthorizationChecks)
                {
                    foreach (KeyValuePair<string, long> gv in gvsModifiedInWeb)
                    {
                        // Each returned GVLeavesId is matched to its row in _redeemedGvs by a
                        // filter expression, and only the first matching row gets the web
                        // DataVersion. The row edit is done inside BypassAuthorizationChecks.
                        POSBillItemCollection.RedeemGVRow[] gvRows =
                            (POSBillItemCollection.RedeemGVRow[])_redeemedGvs.Select(String.Format("GVLeavesId = '{0}'", gv.Key));
                        gvRows[0].DataVersion = gv.Value;
                    }
                }
                #endregion
            }
            #endregion

            #region PO Trap: Check if global credit notes are used by some other bill(s) (by checking from central database)
            string droppedGlobalCNIds = "";
            string lockedGlobalCNIds = "";
            string voidedGlobalCNIds = "";
            string credidNoteCNIds = "";

            //Build gobal credit note id strings
            Logger.LogToFile("GLOBALCN TRAP : Building a string with all credit notes that have been tagged in this bill...");
            // The global credit note ids are joined into a quoted, comma-separated list for SQL
            // IN-style lookups, with single quotes doubled. For example, ids A and O'B give
            // 'A','O''B'. If the table is empty, the list stays empty and the whole credit note
            // trap below is skipped.
            foreach (POSBillItemCollection.GlobalPOSBillCNRow row in _globalCreditNotesTable)
            {
                credidNoteCNIds += "'" + row.GlobalPOSBillCNId.Replace("'", "''") + "',";
            }
            // The trailing comma is trimmed once, after the last id, so the list never ends with
            // a comma.
            if (!string.IsNullOrEmpty(credidNoteCNIds))
                credidNoteCNIds = credidNoteCNIds.TrimEnd(new char[] { ',' });

            if (string.IsNullOrEmpty(credidNoteCNIds)) Logger.LogToFile("GLOBALCN TRAP : No global credit note(s) have been tagged in this bill");

            if(!string.IsNullOrEmpty(credidNoteCNIds))
            {
                #region Get info from Central database and check if the credit notes have already been adjusted / locked / void
                Logger.LogToFile("GLOBALCN TRAP : Credit notes that has been tagged in this bill are : '" + credidNoteCNIds + "'");
                // The web result is split into three name lists keyed by GlobalPOSBillCNNo. A note
                // lands in the adjusted list when its CNRAdjAmount is above zero, in the locked
                // list when IsLocked is set, and in the void list when IsVoid is set. One note can
                // appear in more than one list.
                DataSet lockedAndAdjustedCNs = _DAL.GetGlobalCN_Web(credidNoteCNIds);

                droppedGlobalCNIds = "";
                lockedGlobalCNIds = "";
                voidedGlobalCNIds = "";

                Logger.LogToFile("GLOBALCN TRAP : Checking the status of the credit note(s) tagged in the current bill in web...");
                foreach (DataRow row in lockedAndAdjustedCNs.Tables[0].Rows)
                {
                    decimal? tmpCNRAdjAmount = DBValueToCLRConverter.ToNullableDecimal(row["CNRAdjAmount"]);
                    bool tmpIsLocked = DBValueToCLRConverter.ToBoolean(row["IsLocked"]);
                    bool tmpIsVoid = DBValueToCLRConverter.ToBoolean(row["IsVoid"]);

                    if (tmpCNRAdjAmount != null && tmpCNRAdjAmount > 0)
                        droppedGlobalCNIds += DBValueToCLRConverter.ToString(row["GlobalPOSBillCNNo"], "") + ",";

                    if (tmpIsLocked)
                        lockedGlobalCNIds += DBValueToCLRConverter.ToString(row["GlobalPOSBillCNNo"], "") + ",";

                    if (tmpIsVoid)
                        voidedGlobalCNIds += DBValueToCLRConverter.ToString(row["GlobalPOSBillCNNo"], "") + ",";
                }

                if(!string.IsNullOrEmpty(droppedGlobalCNIds)) Logger.LogToFile("GLOBALCN TRAP : GLOBAL CREDIT NOTE STATUS AT WEB : Already adjusted credit note list : '" + droppedGlobalCNIds + "'");
                else Logger.LogToFile("GLOBALCN TRAP : GLOBAL CREDIT NOTE STATUS AT WEB : No credit note(s) is already adjusted.");

                if (!string.IsNullOrEmpty(lockedGlobalCNIds))                Logger.LogToFile("GLOBALCN TRAP : GLOBAL CREDIT NOTE STATUS AT WEB : Already locked credit note list : '" + lockedGlobalCNIds + "'");
                else                Logger.LogToFile("GLOBALCN TRAP : GLOBAL CREDIT NOTE STATUS AT WEB : No credit note(s) is already locked.");

                if (!string.IsNullOrEmpty(voidedGlobalCNIds)) Logger.LogToFile("GLOBALCN TRAP : GLOBAL CREDIT NOTE STATUS AT WEB : Already void credit note list : '" + voidedGlobalCNIds + "'");
                else Logger.LogToFile("GLOBALCN TRAP : GLOBAL CREDIT NOTE STATUS AT WEB : No credit note(s) is already void.");
                #endregion

                #region Throw error message if any credit notes is locked / adjusted in web
                // If any of the three lists is non-empty, the save stops with a single message.
                // That message names each category that has entries, with the trailing comma
                // trimmed from each list. No local row has been written yet at this point.
                if (!string.IsNullOrEmpty(droppedGlobalCNIds) || !string.IsNullOrEmpty(lockedGlobalCNIds) || !string.IsNullOrEmpty(voidedGlobalCNIds))
                {
                    string msg = "Bill cannot be saved for the following reasons:" + Environment.NewLine + Environment.NewLine;
                    if (droppedGlobalCNIds.Trim().Length > 0)
                        msg += String.Format("Already adjusted credit notes: {0}\n", droppedGlobalCNIds.TrimEnd(new char[] { ',' }));
                    if (lockedGlobalCNIds.Trim().Length > 0)
                        msg += String.Format("Already locked credit notes: {0}\n", lockedGlobalCNIds.TrimEnd(new char[] { ',' }));
                    if (voidedGlobalCNIds.Trim().Length > 0)
                        msg += String.Format("Already void credit notes: {0}", voidedGlobalCNIds.TrimEnd(new char[] { ',' }));

                    throw new BLLException(msg);
                }
                #endregion

                #region Check if the credit note has been locally adjusted (if adjusted too then the bill cannot be saved)
                Logger.LogToFile("GLOBALCN TRAP : Checking whether GlobalCNs are adjusted locally...");
                // Credit notes that pass the web check are checked again against the local
                // database. A positive local CNRAdjAmount also blocks the save, even when web
                // still shows the note as free.
                DataSet cnsAdjAmount = _DAL.GetCreditNotes(credidNoteCNIds);

                droppedGlobalCNIds = "";
                foreach (DataRow row in cnsAdjAmount.Tables[0].Rows)
                {
                    decimal? tmpCNRAdjAmount = DBValueToCLRConverter.ToNullableDecimal(row["CNRAdjAmount"]);

                    if (tmpCNRAdjAmount != null && tmpCNRAdjAmount > 0)
                        droppedGlobalCNIds += DBValueToCLRConverter.ToString(row["GlobalPOSBillCNNo"], "") + ",";
                }

                if (!string.IsNullOrEmpty(droppedGlobalCNIds))
                {
                    string msg = "Bill cannot be saved for the following reasons:" + Environment.NewLine + Environment.NewLine;
                    if (droppedGlobalCNIds.Trim().Length > 0)
                        msg += String.Format("Already adjusted credit notes: {0}\n", droppedGlobalCNIds.TrimEnd(new char[] { ',' }));

                    Logger.LogToFile("GLOBALCN TRAP : One or more credit notes are already adjusted locally." + msg);
                    throw new BLLException(msg);
                }
                else
                {
                    Logger.LogToFile("GLOBALCN TRAP : No credit note is already adjusted locally.");
                }
                #endregion

                Logger.LogToFile("GLOBALCN TRAP : Updating global CN adjustments at web.");
                // Only after both checks pass is the adjustment written to web. The call passes
                // the tagged notes, the store CUID, the terminal's last bill id, the user name and
                // a "TerminalId:TerminalName" label. The flag set next records that web was
                // changed during this save.
                _DAL.UpdateGlobalCNAdjustmentInfoInWeb(_globalCreditNotesTable, _storeInfo.CUID, _currentTerminal.LastBillId, ((IXLEDEX.Security.Business.NPOSUser)AppContext.User).Name, _currentTerminal.TerminalId + ":" + _currentTerminal.TerminalName);
                _isGlobalPOSBillCNAdjustedInWeb = true;
                Logger.LogToFile(string.Format("Global CN adjustment info updated at web for the site - '{0}' from terminal - '{1}'", _storeInfo.CUID, _currentTerminal.TerminalName));
            }
            #endregion

            #region Document number generation --> Bill #; CN #; DN #
            // Pseudo numbers are assigned before the header insert because the insert needs a bill
            // number, and the credit note insert below reuses IssuedCRNoteNo. The real numbers
            // replace them after the rows exist: GenerateNextNumber is called with the new row id,
            // and for notes with the pseudo number.
            BillNo = _billDocNumberGenerator.GeneratePseudoNumber();
            if (_saveAsCreditNote) IssuedCRNoteNo = _creditNoteDocNumberGenerator.GeneratePseudoNumber();
            if (_saveAsDebitNote) IssuedDNoteNo = _debitNoteDocNumberGenerator.GeneratePseudoNumber();
            #endregion

            #region Common Invoice Header values
            // Customer related
            string customerId = string.Empty;
            string gstPartyCode = tmGroupId;
            // Customer fields are copied only when a customer is tagged. Otherwise customerId, the
            // GSTIN and the state stay empty, and credit-sale and employee flags stay 0. With the
            // AllowToOverrideGST setting on, the customer's GST state is taken from the store and
            // gstPartyCode becomes "1".
            if (Customer.HasValue)
            {
                customerId = Customer.CustomerId;
                billAllowedForCustomer = Customer.AllowCreditSale;
                isEmployee = Customer.IsEmployee;
                customerGSTIN = Customer.GSTIN;

                // GST Override feature.
                billOverrideGST = false;
                if (AppContext.HasSettings<bool>("AllowToOverrideGST"))
                    billOverrideGST = AppContext.GetSetting<bool>("AllowToOverrideGST");
                if (billOverrideGST)
                {
                    customerState = _storeInfo.GSTStateCode;
                    gstPartyCode = "1";
                }
                else
                {
                    customerState = Customer.GSTStateCode;
                }
            }
            // Site related
            currentStoreGSTIN = string.Empty;
            currentStoreState = string.Empty;
            if (_storeInfo.HasValue)
            {
                currentStoreGSTIN = _storeInfo.GSTIN;
                currentStoreState = _storeInfo.GSTStateCode;
            }

            // Session related
            businessType = string.Empty;
            // businessType is "P" in Retail mode and "C" in Collection mode. Any other POS mode
            // leaves it empty in the header.
            if (_currentTerminal.POSMode == NPOS.Types.Terminal.POSMode.Retail) businessType = "P";
            if (_currentTerminal.POSMode == NPOS.Types.Terminal.POSMode.Collection) businessType = "C";

            // Bill MOP related
            foreach (POSBillItemCollection.POSBillMOP row in POSBillMOPs.Rows)
            {
                // Every payment row is stamped with the current session id before saving. Rows
                // added in another session context therefore are still saved under the session
                // that owns the bill.
                using (BypassAuthorizationChecks)
                {
                    row.POSSessionId = _currentTerminal.CurrentSession.POSSessionId;
                }
            }

            // BillDate when saved is taken as current date and time
            BillDate = AppContext.CurrentDate;
            #endregion

            #region Get benefit info for Discount and points
            // Benefit ids are filled only for a card that exists and has not expired. Despite the
            // variable names, the LP* set is read from DiscountBenefit and the Disc* set from
            // PointBenefit, and both sets go to the header in that order.
            if (Customer.Card.HasValue && !Customer.Card.IsExpired)
            {
                LPBenefitId = Customer.Card.DiscountBenefit.LPBenefitId;
                LPCardBenefitDetailId = Customer.Card.DiscountBenefit.LPCardBenefitDetailId;
                benefitName = Customer.Card.DiscountBenefit.BenefitName;

                DiscBenefitId = Customer.Card.PointBenefit.LPBenefitId;
                DiscCardBenefitDetailId = Customer.Card.PointBenefit.LPCardBenefitDetailId;
                DiscBenefitName = Customer.Card.PointBenefit.BenefitName;
            }
            #endregion

            #region Card Number
            encryptedCardNumber = (Customer.Card.HasValue && !Customer.Card.IsExpired) ? Customer.Card.CardNo : "";
            #endregion

            #region Reset invoice discount when there is no memo discount
            // MDiscountAmt is summed across all bill items, with an empty sum treated as zero. An
            // invoice discount with no memo discount on any item is reset and announced through
            // OnPropertyChanged, so the header saves no stale discount id.
            totalItemDiscount = DBValueToCLRConverter.ToDecimal(_posBillItems.Compute("Sum(MDiscountAmt)", ""),decimal.Zero);

            if (InvoiceDiscount.HasValue && totalItemDiscount == 0)
            {
                InvoiceDiscount.Reset();
                this.OnPropertyChanged("InvoiceDiscount");
            }
            #endregion

            #region Points calculation
            // ***********************************************************************
            // PSTrap: Earning points should be based on payment receipt other than POINTS & note according to settings
            // ***********************************************************************
            pointValue = string.Empty;
            proRatePoints = new decimal?();
            pointMultiples = new decimal?();
            roundLimit = new int?();

            // Points are reworked only when the card has a point benefit. A null LPPointsEarned
            // becomes 0, and a non-null value is first reduced by the share paid through
            // benefit-restricted payment modes. The reduced value is then rounded by the benefit's
            // rules and written back to LPPointsEarned.
            if (Customer.Card.HasValue)
            {
                if (Customer.Card.PointBenefit.HasValue)
                {
                    if (LPPointsEarned != null)
                    {
                        proRatePoints = LPPointsEarned;
                        pointValue = Customer.Card.PointBenefit.RoundBasis;
                        pointMultiples = Customer.Card.PointBenefit.RoundMultiples;
                        roundLimit = Customer.Card.PointBenefit.RoundLimit;

                        if (proRatePoints.HasValue && proRatePoints > 0)
                        {
                            // The restricted share is in proportion to the amount paid with
                            // RestrictBenefit rows. For example, 100 points on a 1000 net payable
                            // with 250 paid restricted gives 100/1000*250 = 25, leaving 75. A
                            // negative result is clamped to 0.
                            decimal totalRestrictedReceiptAmount = DBValueToCLRConverter.ToDecimal(_posBillMOPs.Compute("Sum(BaseAmt)", "RestrictBenefit = 1"), (decimal)0.00);
                            decimal pRatePoints2Earn = VeldeBex.Utilities.Round(((decimal)proRatePoints / NetPayable) * totalRestrictedReceiptAmount, 2);
                            proRatePoints -= pRatePoints2Earn;

                            if (proRatePoints < 0)
                            {
                                pRatePoints2Earn = 0;
                                proRatePoints = pRatePoints2Earn;
                            }
                        }

                        if (proRatePoints.HasValue && proRatePoints != 0)
                        {
                            // With a multiple set, basis "L" floors to that multiple and "U" ceils
                            // to it. For example, 75 points with multiple 10 gives 70 for "L" and
                            // 80 for "U". Basis "R" instead rounds to roundLimit decimal places,
                            // and only when a limit is set.
                            if (pointMultiples.HasValue)
                            {
                                if (pointValue == "L")
                                {
                                    proRatePoints = (Math.Floor(proRatePoints.Value / pointMultiples.Value) * pointMultiples.Value);
                                }
                                else if (pointValue == "U")
                                {
                                    proRatePoints = (Math.Ceiling(proRatePoints.Value / pointMultiples.Value) * pointMultiples.Value);
                                }
                            }
                            //Bug 17996 Issue 2 :-To be applied only after all rounding criterias
                            //are taken care of.
                            if (pointValue == "R")
                            {
                                if (roundLimit.HasValue)
                                    proRatePoints = VeldeBex.Utilities.Round(proRatePoints.Value, roundLimit.Value);
                            }
                        }

                        LPPointsEarned = proRatePoints;
                    }
                    else
                    {
                        proRatePoints = (decimal)0.00;
                        LPPointsEarned = proRatePoints;
                    }
                }
            }
            #endregion

            #region Thirdparty Loyalty Point Info Benefits
            billConvertedPoints = null;
            benefitDiscAmt = null;
            couponOfferId = null;
            // The sum is null when no item carries an LPDiscountAmt. Third-party benefit points
            // and the discount amount are then read from settings only when some item has one.
            // billConvertedPoints is saved in the header, while benefitDiscAmt is not passed on by
            // the shown code.
            lpDiscountTotal = DBValueToCLRConverter.ToNullableDecimal(POSBillItems.Compute("Sum(LPDiscountAmt)", "LPDiscountAmt IS NOT NULL"));

            if (lpDiscountTotal.HasValue)
            {
                if (AppContext.HasSettings<IXLEDEX.Common.EasyRewardzSettings>("EasyRewardzSettings"))
                {
                    billConvertedPoints = AppContext.GetSetting<IXLEDEX.Common.EasyRewardzSettings>("EasyRewardzSettings").BenefitPoints;
                    benefitDiscAmt = AppContext.GetSetting<IXLEDEX.Common.EasyRewardzSettings>("EasyRewardzSettings").BenefitDiscountAmount;
                }
            }
            // A stored coupon setting supplies the coupon offer id and coupon code for the header.
            // It also marks MemoDiscountProcess as "C", which the header insert saves.
            if (AppContext.HasSettings<IXLEDEX.Common.EasyRewardzCoupon>("ERCoupon"))
            {
                couponOfferId = DBValueToCLRConverter.ToNullableInt(AppContext.GetSetting<IXLEDEX.Common.EasyRewardzCoupon>("ERCoupon").ERCouponOffer.CouponOfferId);
                _tpCRMCouponCode = AppContext.GetSetting<IXLEDEX.Common.EasyRewardzCoupon>("ERCoupon").CouponCode;
                MemoDiscountProcess = "C";
            }
            #endregion
            
            // The ThirdPartyLoyalty policy value is saved as text in the header. It is separate
            // from the ThirdPartyLoyalty property tested later for the payment insert and the
            // post-save log update.
            thirdPartyLoyalty = Convert.ToString(PolicySettingReader.Read("ThirdPartyLoyalty"));

            // All local writes below, from the header to the delivery slips, run in one
            // BypassAuthorizationChecks scope. Authorization was already checked at the start of
            // the save.
            using (BypassAuthorizationChecks)
            {
                // insert bill header
                Logger.LogToFile("Bill header is getting saved...");
                // The header insert returns the new POSBill id. Every later insert, the final bill
                // and GST numbers, inventory posting and the delivery slip links all key off this
                // billId.
                billId = _DAL.InsertPOSBill(BillNo, BillDate, _currentTerminal.CurrentSession.POSSessionId, _currentTerminal.TerminalId, customerId,
                encryptedCardNumber, _currentTerminal.StockPoint.StockPointId, Remarks, NoOfPrints,
                InvoiceDiscount.DiscountId, InvoiceDiscount.DiscountDesc, MemoDiscountProcess, MRPAmt, BasicAmt, PromoAmt, SaleAmt, ReturnAmt, GrossAmt, IDiscountAmt, MDiscountAmt, LPDiscountAmt,
                LPPointsEarned, LPBenefitId, LPCardBenefitDetailId, benefitName, DiscBenefitId, DiscCardBenefitDetailId, DiscBenefitName, DiscountAmt, NetAmt, ChargeAmt, NetPayable, RoundOff, ExTaxAmt, PromoCode, PromoNo, PromoName, PromoStartDate, PromoEndDate, PromoStartTime, PromoEndTime, PromoAdvtMedia, SlabRangeFrom, SlabRangeTo, PromoBenefit, PromotionClearMode, UDF1, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UDF10, UDFNUM01, UDFNUM02, UDFNUM03, UDFNUM04, UDFNUM05, UDFDATE01, UDFDATE02, UDFDATE03, UDFDATE04, UDFDATE05, billConvertedPoints,
                CreatorId, CreatedOn, businessType, pointValue, pointMultiples, roundLimit, _tpCRMCustomerName, _tpCRMCustomerMobile, _tpCRMRefNumber, _tpCRMRedType, _tpCRMRedFactor, _tpCRMDiscValidationCode, _tpCRMCouponType, _tpCRMCouponCode, thirdPartyLoyalty, _OTPCode, Customer.HasValue ? Customer.Mobile : "", _OTPAuthorizedBy, couponOfferId, Customer.HasValue ? Customer.PAN : "", billAllowedForCustomer, GUID, gstPartyCode, currentStoreGSTIN, currentStoreState, customerGSTIN, customerState,
                _billDocNumberGenerator.SchemeId, InvoiceDiscount.MaxDiscAmt, InvoiceDiscount.MinBillValue);
                Logger.LogToFile(string.Format("Bill header saved successfully. Id: '{0}'", billId));

                if (_saveAsCreditNote)
                {
                    int storeID = DBValueToCLRConverter.ToInt(_storeInfo.StoreId,0);
                    // The issued credit note is stored under its pseudo number, for the amount in
                    // ChangeRefund and linked to billId. The returned id is written into the
                    // bill's CNI payment row.
                    currBillCNId = _DAL.InsertPOSBillCN(IssuedCRNoteNo, BillDate, customerId, null, ChangeRefund, billId,
                        0, 0, IssuedCRNoteNo, IssuedCRNoteNo, storeID, BillNo, _creditNoteDocNumberGenerator.SchemeId, _currentTerminal.TerminalId);
                    using (BypassAuthorizationChecks)
                    {
                        // Saving as a credit note expects at least one payment row of type CNI,
                        // and only the first one is updated. Its tender and amount become the
                        // negated refund, for example a 50 refund gives -50, with a zero balance.
                        DataRow[] rows = _posBillMOPs.Select("MOPType = 'CNI'");
                        POSBillItemCollection.POSBillMOP row = (POSBillItemCollection.POSBillMOP)rows[0];
                        try
                        {
                            // Inhibit the recomputation logic for a while
                            _insideComputeMOP = true;
                            row.POSBillCNId = currBillCNId;
                            row.BaseTender = -1 * ChangeRefund;
                            row.BaseBalance = 0;
                            row.BaseAmt = -1 * ChangeRefund;
                        }
                        finally
                        {
                            // Reactivate the recomputation logic
                            _insideComputeMOP = false;
                        }
                    }
                }
                else
                {
                    // Without a credit note, any change due is carried on the first base-currency
                    // cash row. For example, tender 500 and ChangeRefund 120 give a balance of 120
                    // and an amount of 380, so the receipt total later matches a net payable of
                    // 380.
                    if (ChangeRefund > 0)
                    {
                        DataRow[] rows = _posBillMOPs.Select("MOPType = 'CSH' AND IsBaseCurrency = 1");
                        POSBillItemCollection.POSBillMOP row = (POSBillItemCollection.POSBillMOP)rows[0];
                        try
                        {
                            // Inhibit the recomputation logic for a while
                            _insideComputeMOP = true;
                            row.BaseBalance = ChangeRefund;
                            row.BaseAmt = row.BaseTender - row.BaseBalance;
                        }
                        finally
                        {
                            // Reactivate the recomputation logic
                            _insideComputeMOP = false;
                        }
                    }
                }


                if (_saveAsDebitNote)
                {
                    // A debit note is refused for a customer without credit-sale permission. This
                    // check runs after the header and any credit note have been inserted.
                    if (Customer.AllowCreditSale == 0)
                    {
                        throw new Exception(string.Format("Debit note issuance is restricted for the tagged customer '{0}'.", Customer.CustomerName));
                    }

                    // The debit note is stored under its pseudo number and then renumbered at
                    // once. The first DNI payment row then gets the note id and carries DueAmount
                    // as its tender and amount, with a zero balance.
                    currBillDNId = _DAL.InsertPOSBillDN(IssuedDNoteNo, BillDate, customerId, null, DueAmount, billId,
                        0, CreatorId, CreatedOn, _debitNoteDocNumberGenerator.SchemeId, _currentTerminal.TerminalId);
                    IssuedDNoteNo = _debitNoteDocNumberGenerator.GenerateNextNumber("POSBillDN", "DNNo", BillDate, IssuedDNoteNo);
                    using (BypassAuthorizationChecks)
                    {
                        DataRow[] rows = _posBillMOPs.Select(String.Format("MOPType = 'DNI'"));
                        POSBillItemCollection.POSBillMOP row = (POSBillItemCollection.POSBillMOP)rows[0];
                        try
                        {
                            // Inhibit the recomputation logic for a while
                            _insideComputeMOP = true;
                            row.POSBillDNId = currBillDNId;
                            row.BaseTender = DueAmount;
                            row.BaseBalance = 0;
                            row.BaseAmt = DueAmount;
                        }
                        finally
                        {
                            // Reactivate the recomputation logic
                            _insideComputeMOP = false;
                        }
                    }
                }

                // insert bill items
                Logger.LogToFile(string.Format("Bill item is getting saved for bill id: '{0}'", billId));
                // Items are inserted with the bill id, session, store CUID, the pseudo bill number
                // and the bill date.
                _DAL.InsertPOSBillItems(billId, POSBillItems, _currentTerminal.CurrentSession.POSSessionId, _storeInfo.CUID, BillNo, BillDate);
                Logger.LogToFile(string.Format("Bill item saved successfully for bill id: '{0}'", billId));

                //POS order maintainence
                Logger.LogToFile(string.Format("Reconciling POS order status (if POS order is tagged)...", billId));
                // ToTable(true, ...) keeps the distinct POSOrderId values of the items. Zero or
                // null ids are dropped and the rest are joined, for example 5 and 7 give "5, 7".
                // The order status update runs only when at least one real order id remains.
                DataTable POSOrderIds = _posBillItems.DefaultView.ToTable(true, "POSOrderId");
                string POSOrderidss = "";

                if (POSOrderIds.Rows.Count > 0)
                {
                    foreach (DataRow row in POSOrderIds.Rows)
                    {
                        int posOrderId = VeldeBex.DBValueToCLRConverter.ToInt(row["POSOrderId"], 0);
                        if (posOrderId != 0)
                            POSOrderidss += posOrderId + ", ";
                    }

                    if (POSOrderidss.Trim().EndsWith(","))
                        POSOrderidss = POSOrderidss.Trim().TrimEnd(',');

                    if(!string.IsNullOrEmpty(POSOrderidss))
                        _DAL.UpdateOrderStatus(POSOrderidss);
                }

                //PSTrap: Added to check if receipt total mismatches net amount
                Logger.LogToFile(string.Format("Reconciling net payable and baseamt...", billId));
                // All non-null BaseAmt values of the payment rows must add up exactly to
                // NetPayable. Any difference stops the save before the bill number is finalized
                // and before the payment rows are inserted.
                decimal receiptTotal = DBValueToCLRConverter.ToDecimal(_posBillMOPs.Compute("Sum(BaseAmt)", "BaseAmt is not null"), (decimal)0.00);
                if (receiptTotal != NetPayable)
                {
                    string msg = "There is an amount mismatch in this bill. Please do the following -\n\n"
                              + "  1. Note down all the operations that you have performed in this bill.\n"
                              + "  2. Report the noted operations to TORDARIX support.";
                    throw new BLLException(msg);
                }

                //Bill No.
                Logger.LogToFile(string.Format("Generating bill number for bill id: '{0}'", billId));
                // The final bill number is generated from the POSBill row keyed by Id = billId and
                // replaces the pseudo number. The payment insert, inventory posting and the credit
                // note update below all use this final number.
                BillNo = _billDocNumberGenerator.GenerateNextNumber("POSBill", "BillNo", "Id", BillDate, billId);
                Logger.LogToFile(string.Format("Generated bill number : '{0}'", BillNo));
                Logger.LogToFile(string.Format("Bill number generated for bill id: '{0}' is '{1}'", billId, BillNo));

                // Document Number Generation of GST DOC No, only if site DocIN exists.
                if (!string.IsNullOrEmpty(_storeInfo.SiteDocIN))
                {
                    //Generate GST DocNo if site DocIN is available.
                    Logger.LogToFile(string.Format("Generating GST Doc number for bill id: '{0}'", billId));
                    // A GST document number is generated only for sites with a SiteDocIN. It uses
                    // the GSTDocSeq sequence against the same bill row.
                    GSTDocNo = _billGSTDocNoGenerator.GenerateNextNumber("POSBill", "GSTDocNo", "ID", BillDate, billId, "GSTDocSeq");
                    Logger.LogToFile(string.Format("Generated GST Doc number : '{0}'", GSTDocNo));
                    Logger.LogToFile(string.Format("GST Doc number generated for bill id: '{0}' is '{1}'", billId, GSTDocNo));
                }
                
                int newCNId = 0;
                #region Credit Note
                // For an issued credit note, the note id is exposed through _POSBillCNId and the
                // pseudo note number is replaced by the final one. The CNI payment row decides
                // whether the note becomes global or local.
                if (_saveAsCreditNote)
                {
                    _POSBillCNId = currBillCNId;

                    // Generate credit note no and update in POSBillCN
                    //PSTrap: Generate Credit note no. only if SaveAsCreditNote is true
                    Logger.LogToFile(string.Format("SaveAsCreditNote = true; Generating credit note...", billId));
                    IssuedCRNoteNo = _creditNoteDocNumberGenerator.GenerateNextNumber("POSBillCN", "CNNo", BillDate, IssuedCRNoteNo);
                    Logger.LogToFile(string.Format("SaveAsCreditNote = true; Generated credit note number {0}.", IssuedCRNoteNo));

                    DataRow[] rows = _posBillMOPs.Select("MOPType = 'CNI'");
                    POSBillItemCollection.POSBillMOP row = (POSBillItemCollection.POSBillMOP)rows[0];

                    //GlobalCN : Check if allow global unique issueing or receiving flag is set and generate an unique credit note no.
                    int useGlobalCN = 0;
                    useGlobalCN = row.AllowGlobalIssueReceive;

                    _isGlobalCN = useGlobalCN;

                    int currentStoreID = DBValueToCLRConverter.ToInt(_storeInfo.StoreId, 0);
                    // A note is numbered as global only when its CNI row allows global issue and
                    // receive and carries no POS order. Every other case takes the local branch,
                    // which still builds the "<CUID>-<note id>" global id but keeps the plain note
                    // number.
                    if (useGlobalCN == 1 && row.IsPOSOrderIdNull())
                    {
                        Logger.LogToFile("Generating global credit note number...");
                        //New settting CNDocSchemeUniqueGlobal
                        bool CNDocSchemeUniqueGlobal = false;
                        // Only the first Credit Note document scheme is read. With IsGlobalUnique
                        // set the number is the note number itself; otherwise it becomes
                        // "<SDICode>-<note id>-<note number>", for example "S1-42-CN9".
                        DataSet ds = _DAL.GetDocSchemes(new ColumnList("DocSchemeId", "IsGlobalUnique"), new FilterCriteria("MenuName = 'Credit Note'"),null);
                        if (ds.Tables[0].Rows.Count >0)
                        {
                             CNDocSchemeUniqueGlobal = DBValueToCLRConverter.ToBoolean(ds.Tables[0].Rows[0]["IsGlobalUnique"]);
                        }
                        // Building a temporary globalBillCNId for CNI records before issuing
                        // and then updating it after issuing
                        _globalPOSBillCNId = ownerStoreSiteId + "-" + DBValueToCLRConverter.ToString(currBillCNId, "");
                        if (CNDocSchemeUniqueGlobal)
                        { 
                            _globalPOSBillCNNo = IssuedCRNoteNo;
                        }
                        else
                        {
                            _globalPOSBillCNNo = _storeInfo.SDICode + "-" + DBValueToCLRConverter.ToString(currBillCNId, "") + "-" + IssuedCRNoteNo;
                        }
                        Logger.LogToFile("Generated global credit note number is : '" + _globalPOSBillCNNo + "'");

                         if (!string.IsNullOrEmpty(Customer.Mobile))
                        {
                            // An OTP is generated and sent only when the customer has a mobile
                            // number and the policy text, compared in upper case, equals the
                            // issue-time setting. The result of sending is shown to the user. The
                            // note id and OTP are then joined with "||" and encrypted for storage
                            // in POSBillCN.
                            string OTPMandatoryForCNR = PolicySettingReader.Read("OTPAuthenticationForCNRInPOS").ToString();
                            if (OTPMandatoryForCNR.ToUpper() == "YES (GENERATE AT THE TIME OF ISSUE)")
                            {
                                int? OTP = IXLEDEX.SharedBusiness.Business.OTPGenerateandSend.Generate();
                                bool otptrue = false;
                                if (OTP != null)
                                {
                                    otptrue = IXLEDEX.SharedBusiness.Business.OTPGenerateandSend.SendOTP(OTP, _globalPOSBillCNNo, Customer.Mobile, out otpMessage);
                                    if (otptrue)
                                        VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("OTP sent successfully", System.Windows.Forms.MessageBoxIcon.Information);
                                    else
                                        VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(otpMessage, System.Windows.Forms.MessageBoxIcon.Information);
                                }
                                string encryptcreditnote = _globalPOSBillCNId + "||" + OTP.ToString();
                                encryptedOTP = SecurityProvider.Encrypt(encryptcreditnote, String.Empty);
                            }
                        }
                        else
                            encryptedOTP = String.Empty;

                        Logger.LogToFile("Updating global credit note number in POSBillCN...");
                        // POSBillCN gets the global flag, the global id and number, the store id,
                        // the final bill number and the encrypted OTP. The CNI payment row gets
                        // the same global id under the recomputation guard.
                        _DAL.UpdatePOSBillCN(currBillCNId, useGlobalCN, _globalPOSBillCNId, _globalPOSBillCNNo, 0, currentStoreID, BillNo, encryptedOTP);
                        Logger.LogToFile("POSBillCN is updated with global credit note number.");

                        Logger.LogToFile("Updating global credit note id in POSBillMOP CNI record...");
                        using (BypassAuthorizationChecks)
                        {
                            try
                            {
                                // Inhibit the recomputation logic for a while
                                _insideComputeMOP = true;
                                row.GlobalPOSBillCNId = _globalPOSBillCNId;
                            }
                            finally
                            {
                                // Reactivate the recomputation logic
                                _insideComputeMOP = false;
                            }
                        }
                    }
                    else
                    {
                        Logger.LogToFile("Generating local credit note number...");
                        // Building a temporary globalBillCNId for CNI records before issuing
                        // and then updating it after issuing
                        _globalPOSBillCNId = ownerStoreSiteId + "-" + DBValueToCLRConverter.ToString(currBillCNId, "");
                        _globalPOSBillCNNo = IssuedCRNoteNo;
                        Logger.LogToFile("Generated local credit note number is : '" + _globalPOSBillCNNo + "'");

                        // The local branch repeats the same OTP, POSBillCN update and CNI row
                        // steps as the global branch. The only difference is that the number saved
                        // is IssuedCRNoteNo itself.
                        if (!string.IsNullOrEmpty(Customer.Mobile))
                        {
                            string OTPMandatoryForCNR = PolicySettingReader.Read("OTPAuthenticationForCNRInPOS").ToString();
                            if (OTPMandatoryForCNR.ToUpper() == "YES (GENERATE AT THE TIME OF ISSUE)")
                            {
                                int? OTP = IXLEDEX.SharedBusiness.Business.OTPGenerateandSend.Generate();
                                bool otptrue = false;
                                if (OTP != null)
                                {
                                    otptrue = IXLEDEX.SharedBusiness.Business.OTPGenerateandSend.SendOTP(OTP, _globalPOSBillCNNo, Customer.Mobile, out otpMessage);
                                    if (otptrue)
                                        VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("OTP sent successfully", System.Windows.Forms.MessageBoxIcon.Information);
                                    else
                                        VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(otpMessage, System.Windows.Forms.MessageBoxIcon.Information);
                                }
                                string encryptcreditnote = _globalPOSBillCNId + "||" + OTP.ToString();
                                encryptedOTP = SecurityProvider.Encrypt(encryptcreditnote, String.Empty);
                            }
                        }
                        else
                            encryptedOTP = String.Empty;
                        
                        Logger.LogToFile("Updating local credit note number in POSBillCN...");
                        _DAL.UpdatePOSBillCN(currBillCNId, useGlobalCN, _globalPOSBillCNId, _globalPOSBillCNNo, 0, currentStoreID, BillNo, encryptedOTP);
                        Logger.LogToFile("POSBillCN is updated with local credit note number.");

                        Logger.LogToFile("Updating global credit note id in POSBillMOP CNI record...");
                        using (BypassAuthorizationChecks)
                        {
                            try
                            {
                                // Inhibit the recomputation logic for a while
                                _insideComputeMOP = true;
                                row.GlobalPOSBillCNId = _globalPOSBillCNId;
                            }
                            finally
                            {
                                // Reactivate the recomputation logic
                                _insideComputeMOP = false;
                            }
                        }
                    }
                }
                #endregion

                // insert bill MOP
                int localStoreID = Convert.ToInt32(_storeInfo.StoreId);

                // Each received global credit note must exist locally before the payment rows are
                // saved. A note issued at this site is found by its GlobalPOSBillCNId; any other
                // note is downloaded as a new local POSBillCN. newCNId holds the id from the
                // latest loop pass.
                if (_globalCreditNotesTable.Rows.Count > 0)
                {
                    Logger.LogToFile("Inserting received credit notes in POSBillMOP...");
                    foreach (DataRow row in _globalCreditNotesTable.Rows)
                    {
                        string globalNoteId = DBValueToCLRConverter.ToString(row["GlobalPOSBillCNId"], "");
                        string globalNote = DBValueToCLRConverter.ToString(row["GlobalPOSBillCNNo"], "");
                        DateTime notedDate = DBValueToCLRConverter.ToDateTime(row["CNDate"], DateTime.Now);
                        string customerCode = DBValueToCLRConverter.ToString(row["CustomerId"], "");
                        string remarks = DBValueToCLRConverter.ToString(row["Remarks"], "");
                        decimal amount = DBValueToCLRConverter.ToDecimal(row["Amount"], decimal.Zero);
                        // The issuing bill's id is read but not used below; the issuing store
                        // id goes on to the download and the payment row.
                        int cniPOSBillId = DBValueToCLRConverter.ToInt(row["CNIPOSBillId"], 0);
                        string billType = DBValueToCLRConverter.ToString(row["CNIBillType"], "");
                        int cniStoreId = DBValueToCLRConverter.ToInt(row["CNIStoreId"], 0);
                        string posBillNo = DBValueToCLRConverter.ToString(row["CNIBillNo"], "");

                        Logger.LogToFile(string.Format("  Checking if credit note {0} exists in local...", globalNote));
                        DataSet ds = _DAL.GetCreditNotes(null, new FilterCriteria("GlobalPOSBillCNId = '" + globalNoteId.Replace("'", "''") + "'"), null);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            newCNId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["POSBillCNId"], 0);
                            Logger.LogToFile("  Credit note is issued from this site. Credit note id is : '" + newCNId + "'");
                        }
                        else
                        {
                            newCNId = _DAL.DownloadPOSBillCN(globalNote, notedDate, customerCode, remarks, amount, billType, 1,
                                globalNoteId, globalNote, 1, cniStoreId, posBillNo);
                            Logger.LogToFile("  Credit note is not issued from this site. Downloaded credit note id is : '" + newCNId + "'");
                        }

                        Logger.LogToFile(string.Format("  Updating POSBillMOP...", billId));
                        using (BypassAuthorizationChecks)
                        {
                            try
                            {
                                // Inhibit the recomputation logic for a while
                                _insideComputeMOP = true;
                                // The payment row is matched by its CreditNoteNumber against the
                                // global note number, and only the first match is filled. A note
                                // with no matching row is skipped without error.
                                DataRow[] rows = _posBillMOPs.Select(String.Format("CreditNoteNumber = '{0}'", globalNote));
                                if (rows.Length > 0)
                                {
                                    POSBillItemCollection.POSBillMOP tmpRow = (POSBillItemCollection.POSBillMOP)rows[0];
                                    tmpRow.POSBillCNId = newCNId;
                                    tmpRow.GlobalPOSBillCNId = globalNoteId;
                                    tmpRow.CNIStoreId = cniStoreId;
                                    tmpRow.CNIBillNo = posBillNo;
                                }
                                Logger.LogToFile(string.Format("  Credit note {0} is updated in POSBillMOP.", globalNote));
                            }
                            finally
                            {
                                // Reactivate the recomputation logic
                                _insideComputeMOP = false;
                            }
                        }
                        Logger.LogToFile(string.Format("  POSBillMOP updated.", billId));
                    }
                }

                try
                {
                    // Inhibit the recomputation logic for a while
                    _insideComputeMOP = true;

                    // Cash limits are checked only when the bill has cash rows and the
                    // RestrictCashTransactions policy is set. Cash at or above the limit in one
                    // bill stops the save. For a tagged customer, this bill's cash is added to
                    // what GetTotalAmount returns for that customer on the bill date; for example
                    // 60000 plus 150000 against a 200000 limit stops it.
                    DataRow[] cashRows = POSBillMOPs.Select("MOPType = 'CSH'");
                    if (cashRows.Length > 0)
                    {
                        decimal totalCashReceived = cashRows.Sum(row => row.Field<decimal>("BaseAmt"));
                        decimal? restrictCashLimit = null;
                        if (PolicySettingReader.Read("RestrictCashTransactions") != null)
                            restrictCashLimit = DBValueToCLRConverter.ToDecimal(PolicySettingReader.Read("RestrictCashTransactions"), Convert.ToDecimal(0));
                        if (restrictCashLimit != null)
                        {
                            if (totalCashReceived > 0)
                            {
                                if (totalCashReceived >= restrictCashLimit)
                                {
                                    throw new BLLException("Total cash received in this transaction is beyond the limits specified as per the current policy setting. " +
                                        String.Format("You are not allowed to receive {0} and above in cash in a single transaction.\n\nNote: You can use other mode of payments for amount above the specified limit.", restrictCashLimit));
                                }
                                if (!string.IsNullOrEmpty(Customer.CustomerId))
                                {
                                    decimal totalAmountByTheCustomer = GetTotalAmount(Customer.CustomerId, BillDate.Date);
                                    decimal totalCashByTheCustomer = totalAmountByTheCustomer + totalCashReceived;
                                    if (totalCashByTheCustomer >= restrictCashLimit)
                                    {
                                        throw new BLLException("You are exceeding the total cash allowed to be received from the same customer in total in a single day as per the current policy setting. " +
                                        String.Format("You have already received a total of {0} cash in other transactions today.\nYou are not allowed to receive {1} and above in cash in a day.\n\nNote: You can use other mode of payments for amount above the specified limit.", totalAmountByTheCustomer, restrictCashLimit));
                                    }
                                }
                            }
                        }
                    }
                    Logger.LogToFile(string.Format("Bill MOP is getting saved for bill id: '{0}'", billId));
                    // Payment rows are inserted together with their denominations, the gift
                    // vouchers and the redemption and wallet details. A flag tells the insert
                    // whether ThirdPartyLoyalty is ER. The recomputation guard stays set for the
                    // whole check and insert, and the finally block clears it.
                    _DAL.InsertPOSBillMOPs(billId, BillDate, POSBillMOPs, _currentTerminal.CurrentSession.POSSessionId, POSBillMOPDenos, GiftVouchers, ThirdPartyLoyalty == IXLEDEX.POS.Invoice.Business.ThirdPartyLoyalty.ER ? true : false, RedemptionMode, ownerStoreSiteId, BillNo, localStoreID, WalletMobile, WalletOTP, WalletRefNumber, WalletResponse);
                    Logger.LogToFile(string.Format("Bill MOP saved successfully  for bill id: '{0}'.", billId));
                }
                finally
                {
                    // Reactivate the recomputation logic
                    _insideComputeMOP = false;
                }

                bool inventoryStockflag = false;
                DataTable inventoryItemTbl = new DataTable();
                DataTable inventoryItemLeafTbl = new DataTable();

                #region Inventory Posting

                Logger.LogToFile(string.Format("InvoiceModel: Inventory posting started for bill id: '{0}'", billId));

                // Inventory posting for the POS entry runs after all bill rows exist. A false
                // return stops the save with the resource message for failed posting.
                inventoryStockflag = IXLEDEX.Inventory.Business.InventoryPostModel.Post(StockEntryTypes.POS, billId, BillNo, BillDate, out inventoryItemTbl, out inventoryItemLeafTbl);

                Logger.LogToFile(string.Format("InvoiceModel: Inventory posting completed for bill id: '{0}'.", billId));

                if (!inventoryStockflag)
                    throw new BLLException(AppContext.ResourceManager.GetString("Invoice_InventoryPostingFailed"));

                #endregion

                #region Collection Centre : Delivery Slip related operations

                Logger.LogToFile("Current delivery slip count(if any): " + _posBillDeliverySlips.Count);
                // Only in Collection mode, each delivery slip on the bill has its sales-return
                // stock entry deleted and is then linked to the new bill id.
                if (_currentTerminal.POSMode == NPOS.Types.Terminal.POSMode.Collection)
                {
                    Logger.LogToFile("Current POS mode is Collection Centre.");
                    if (_posBillDeliverySlips.Count > 0)
                    {
                        Logger.LogToFile("Going to update delivery slip information in DB...");
                        foreach (POSBillItemCollection.POSBillDeliverySlipsRow dsRow in _posBillDeliverySlips.Rows)
                        {
                            Logger.LogToFile("Going to delete stock entry for delivery slip...");
                            IXLEDEX.Inventory.Business.InventoryPostModel.DeleteStock(StockEntryTypes.SalesReturn, dsRow.DeliverySlipId);
                            Logger.LogToFile("Delivery slip stock entry deleted successfully.");

                            // Update DB. POSBillId in DeliverySlip table for the respective delivery slip
                            Logger.LogToFile("Going to update POS bill information in delivery slip...");
                            _DAL.UpdateDeliverySlip(dsRow.DeliverySlipId, billId);
                            Logger.LogToFile("POS bill information successfully updated in delivery slip...");
                        }
                        Logger.LogToFile("Delivery slip information updated in DB.");
                    }
                }
                #endregion
            }

            //Save operation is successful now
            if (base.IsNew)
            {
                POSBillId = billId;
            }
            BuildVFDDisplayOnBillSave();

            // For the EMR loyalty mode, the transaction log rows that share this bill's GUID are
            // stamped with the saved bill id.
            if (ThirdPartyLoyalty == IXLEDEX.POS.Invoice.Business.ThirdPartyLoyalty.EMR)
            {
                _DAL.UpdatePOSBillIdInEMRTransactionLog(POSBillId, GUID);
            }

            // Cached document numbers are cleared after every successful save, so the next bill
            // does not reuse a number cached before this save.
            DocNumberGenerator.ClearAllDocNumberCache(_docgenerator);

            _performanceTrace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, IXLEDEX.Common.TraceFormatter.Format( this, "End Save_Data" ) );
		}
		#endregion Protected Methods
	}
}
