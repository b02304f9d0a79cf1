/*
 * Helpers of the invoice model for settlement clean-up, POS order locking, promotion reset, item
 * tax rates and cash drawer checks. A credit-note MOP row releases its credit-note and
 * loyalty-token locks before it leaves the MOP collection, and the MOP pseudo ids are then
 * regenerated. A POS order is locked when first used and unlocked once no other bill line refers
 * to it. The tax rate is taken from GST when the item's HSN/SAC code has an effective record and
 * the store has a GST state code, and from local VAT otherwise. Several public members just
 * forward to the data-access layer.
 */
using SortOrder = VeldeBex.Core.SortOrder;
using System;
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using IXLEDEX.POS.Invoice.Business.Validators;
using IXLEDEX.POS.Invoice.DataAccess;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types;
using NPOS.Types.GST;
using System.Diagnostics;
using System.Web.Script.Serialization;
using System.IO;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Data.SqlClient;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POS.Invoice.Business
{   
    public partial class InvoiceModel : RootBusinessObjectBase, IInvoice
    {
        private string _capillaryUserId = "";

        private bool _insideResolvePromo = false;
        private bool _onlinePrintingState = true;
        private bool _returnMode = false;
        private bool _insideComputeItemRow = false;
        private bool _insideLoad = false;
        public bool _redeemedButBillNotSaved = false;

        private string _promotionClearMode = string.Empty;
        private string _previousUserName = string.Empty;
        private string _previousUserPassword = string.Empty;
        private bool _isInSwitchUserMode = false;
        private decimal? _maxAllowableDiscountPercent = null;
        private decimal? _maxAllowableDiscountAmount = null;
        private string co_OTP = string.Empty;
        private string _dummyBillNo = string.Empty;        
        private string _redemptionMode = string.Empty;
        private string _tpCRMCustomerName = string.Empty;
        private string _tpCRMRefNumber = string.Empty;
        private string _tpCRMRedType = string.Empty;
        private string _tpCRMDiscValidationCode = string.Empty;
        private string _tpCRMCouponType = string.Empty;
        private string _tpCRMCouponCode = string.Empty;
        private string _tpERCouponCode = string.Empty;
        private string _GUID = string.Empty;
        private string _walletMobileNumber = string.Empty;
        private string _walletOTP = string.Empty;
        private string _walletRefNumber = string.Empty;
        private string _walletResponse = string.Empty;
        private string _walletRefundRefNumber = string.Empty;
        private string _walletRefundResponse = string.Empty;
        private DataTable _dtBelroZaMOPCount = null;
        private DataTable _dtBelroZaMOP = null;
        private string strPolicy = "(as per policy)";
        private string strdisc = "as per discount definition";
        private enum ItemSaleReturnStates
        {
            ReturnAdhoc = 0,
            ReturnAgainstBill = 1,
            Sale = 2,
        }
        private bool oTPBasedCNI = false;
        private string encryptedOTP = string.Empty;
        /// <summary>
        /// Removes a settled credit-note MOP row after releasing whichever of its locks are set.
        /// Each lock key is the enum name, an underscore and the id, so credit note id 42 gives
        /// "CreditNote_42".
        /// </summary>
        private void RemoveCreditNotesWhileSetOff(POSBillItemCollection.POSBillMOP CNRRow)
        {
            string lockingKey = string.Empty;
            // The unlocks and the removal run inside the business-code context. Pseudo MOP ids are
            // regenerated only after that context is disposed, over the rows that remain.
            using (BusinessCodeContext)
            {
                if (!CNRRow.IsPOSBillCNIdNull())
                {
                    lockingKey = LockedDocumentTypes.CreditNote.ToString() + "_" + CNRRow.POSBillCNId;
                    UnlockOperation(lockingKey);
                }

                if (!CNRRow.IsLPRedemptionTokenIdNull())
                {
                    lockingKey = LockedDocumentTypes.LoyaltySchemeVerification.ToString() + "_" + CNRRow.LPRedemptionTokenId;
                    UnlockOperation(lockingKey);
                }                

                _posBillMOPs.RemovePOSBillMOP(CNRRow);
            }
            GeneratePseudoPOSBillMOPIds(false);
        }

        /// <summary>
        /// Takes an edit lock on the POS order unless a lock already exists. A lock held from
        /// another machine throws BLLException with the lock details. A lock held from this machine
        /// name is accepted as it is, without locking again.
        /// </summary>
        private void Lock(int orderId)
        {
            string lockingKey = LockedDocumentTypes.POSOrder.ToString() + "_" + orderId;
            LockInfo _lockInfo = GetLockState(lockingKey);
            string deletedOrders = string.Empty;

            if (_lockInfo.IsLocked)
            {
                if (_lockInfo.Terminal != System.Environment.MachineName)
                {
                    // Format slots: {0} document type, {5} document number, {1} reason, {2} user,
                    // {3} terminal, {4} lock time in the short date-time format.
                    string errorMsg = string.Format("{0} '{5}' is locked for '{1}' by user {2} from terminal {3}." + Environment.NewLine + Environment.NewLine + "The lock was placed at {4}.", _lockInfo.LockedDocumentTypeDisplay, _lockInfo.LockReason, _lockInfo.User, _lockInfo.Terminal, _lockInfo.LockTime.Value.ToString(AppContext.ShortDateTimeFormat), _lockInfo.LockedDocumentNo);
                    throw new BLLException(errorMsg);
                }
            }
            else
            {
                Lock(LockedDocumentTypes.POSOrder, "NA", lockingKey, LockReason.BeingEdited, "");
            }
        }

        private void UnLockPOSOrder(int orderId, int itemSerial)
        {
            string lockingKey = LockedDocumentTypes.POSOrder.ToString() + "_" + orderId;
            POSBillItemCollection.POSBillItem[] _selectedOrderLines;
            _selectedOrderLines = (IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillItem[])_posBillItems.Select("POSOrderId = " + orderId + " and SerialNo <> " + itemSerial);

            if (_selectedOrderLines.Length == 0) Unlock(lockingKey);
        }

        /// <summary>
        /// Clears promotion and loyalty results from a line so they can be worked out again. Price
        /// effects (ESP back to RSP, IPP, IPA, promo amount, extra-charge fields) are undone only
        /// when a promo code was set. Satisfaction counters, loyalty benefit fields and the
        /// coloring mode are cleared in every case.
        /// </summary>
        private void ResetPromotionInfo(POSBillItemCollection.POSBillItem item)
        {            
            if (!item.IsPromoCodeNull())
            {
                item.IPP = 0;
                item.IPA = 0;
                item.ESP = item.RSP;
                item.PromoAmt = 0;

                item.SetPromoNoNull();
                item.SetPromoNameNull();
                item.SetPromoBenefitNull();
                item.SetPromoStartDateNull();
                item.SetPromoEndDateNull();
                item.SetPromoStartTimeNull();
                item.SetPromoEndTimeNull();
                item.SetPromoAdvtMediaNull();
                item.SetPromoSlabRangeFromNull();
                item.SetPromoSlabRangeToNull();
                item.SetPromoBenefitNull();
                item.SetPromoDiscountFactorNull();
                item.SetPromoDiscountPriceBasisNull();
                item.SetPromoDiscountTypeNull();
                item.ChargeTaxExtra = 0;
                item.ExTaxAmt = 0;
                item.ExtraChgFactor = 0;
                item.ExtraChgBasis = null;
            }
            item.SetPromoCodeNull();
            item.PromoBuySatisfied = 0;
            item.PromoGetSatisfied = 0;
            item.ItemPromoSatisfied = 0;
            item.BillPromoSatisfied = 0;
            item.LoyaltySatisfied = 0;
            item.SetLPAmountSpendFactorNull();
            item.SetLPDiscountAmtNull();
            item.SetLPDiscountBenefitIdNull();
            item.SetLPDiscountBenefitNull();
            item.SetLPDiscountFactorNull();
            item.SetLPPointBenefitIdNull();
            item.SetLPPointBenefitNull();
            item.SetLPPointEarnedFactorNull();
            item.PromoColoringMode = "N";
            // A line's manual discount is kept while an invoice-level discount has a value.
            if(!InvoiceDiscount.HasValue)
                item.MDiscountAmt = 0;
        }

        /// <summary>
        /// Raises AfterPromoItemSplitting with new empty args, and only when a handler is attached.
        /// </summary>
        private void OnSplittingPromoItems(object sender)
        {
            if (AfterPromoItemSplitting != null)
                AfterPromoItemSplitting(sender, new AfterPromoItemSpliitingEventArgs());
        }
        private TraceSource _performanceTrace = new TraceSource("Performance");

        /// <summary>
        /// Whether the web database connection check passes. failureReason is whatever that check
        /// wrote, on failure and on success alike.
        /// </summary>
        private bool CanWebOperationBePerformed(out string failureReason)
        {
            if (!global::Common.DataSync.Business.SessionManager.ValidateWebDBConnection(out failureReason))
                return false;
            
            return true;
        }

        /// <summary>
        /// True only when the returned table has a row whose MOPType is 'CNI'. An empty table
        /// returns false before the filter runs.
        /// </summary>
        public bool IsCNIexists(int posbillid)
        {
            DataSet _itemCNI = _DAL.CheckIsCNIexits(posbillid);
            if (_itemCNI.Tables[0].Rows.Count == 0)
                return false;
            else if (_itemCNI.Tables[0].Select("MOPType = 'CNI'").Length != 0)
                return true;

            return false;
        }        

        /// <summary>
        /// Builds the gift card redemption XML by joining strings. The card number fills both the
        /// card_no and encoded_card_no elements, and the amount is written with the decimal's
        /// default ToString.
        /// </summary>
        private string GetRequestStringForRedeemGiftCardAPI(string cardno, decimal amount, string redeemedon, string redeemedBy, string billNo)
        {
            string request = "<root>" +
                "<gift_card>" +
                "<card_no>" + cardno + "</card_no>" +
                "<encoded_card_no>" + cardno + "</encoded_card_no>" +
                "<amount>" + amount + "</amount>" +
                "<redeemed_on>" + redeemedon + "</redeemed_on>" +
                "<redeemed_by>" + redeemedBy + "</redeemed_by>" +
                "<bill_no>" + billNo + "</bill_no>" +
                "</gift_card>" +
                "</root>";

            return request;
        }

        /// <summary>
        /// Reads the pipe-delimited config file in the application folder line by line and returns
        /// the field after the first '|' of the last line whose first field equals paramName. For
        /// example, the line "Points|abc" with paramName "Points" gives "abc". When no line
        /// matches, the result is an empty string. Read errors reach the caller, because the catch
        /// throws again.
        /// </summary>
        public string GetURLFromConfig(string paramName)
        {
            string url = "";
            try
            {
                string _configFileName = Path.Combine(AppContext.ApplicationPath, "Capillary.config");
                string[] _lines = File.ReadAllLines(_configFileName);
                foreach (string line in _lines)
                {
                    string[] parameters = line.Split('|');
                    if (parameters[0].ToString() == paramName)
                    {
                        url = parameters[1].ToString();
                    }
                }

                return url;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the item's total tax percent. GST applies only when the item has an HSN/SAC
        /// code, the store has a GST state code, and an HSN record effective on or before the bill
        /// date exists. Otherwise the local VAT path runs, which also writes VAT id, basis,
        /// description and percent onto the item.
        /// </summary>
        public decimal GetItemTaxRate(POSBillItemCollection.POSBillItem item, NPOS.Types.GST.TaxMethods method)
        {
            bool isHSNSACExist = false;
            if (item.IsHSNSACCodeNull())
            {
                isHSNSACExist = false;
            }
            else if (string.IsNullOrEmpty(_storeInfo.GSTStateCode))
            {
                isHSNSACExist = false;
            }
            else
            {
                NPOS.Types.GoodReturn.IGoodReturnDataAccess _dal = VeldeBex.Unity.Instance.Resolve<NPOS.Types.GoodReturn.IGoodReturnDataAccess>();
                string _hsnFilterCriteria = VeldeBex.Utilities.CreateSQLDateFilter("EffectiveDate", "<=", BillDate, false);
                // Asks only for the newest effective HSN row; here it only matters whether any row
                // comes back.
                DataSet _hsn = _dal.GetMaxHSNDetail(new ColumnList(new[] { "Top 1 * " })
                    , new FilterCriteria("HSNSACCode = '" + item.HSNSACCode.Replace("'", "''") + "' and " + _hsnFilterCriteria)
                    , new SortOrder("EffectiveDate DESC"));

                if (_hsn.Tables[0].Rows.Count > 0)
                    isHSNSACExist = true;
            }
            decimal _taxPerc = 0.00M;

            if (isHSNSACExist)
            {
                GSTRateInfo gstInfo = GSTRateInfo.Get(item.HSNSACCode, Math.Abs(item.NetAmt), item.RSP, Math.Abs(item.Qty), BillDate, Customer.GSTIN, TradeGroup.TradeGroupId, _storeInfo.GSTStateCode, method);
                // Trade group "1" adds SGST, CGST and CESS, for example 9 + 9 + 0 = 18. Any other
                // group adds IGST and CESS.
                if (TradeGroup.TradeGroupId == "1")
                    _taxPerc = gstInfo.SGSTRate + gstInfo.CGSTRate + gstInfo.CESSRate;
                else
                    _taxPerc = gstInfo.IGSTRate + gstInfo.CESSRate;
            }
            else
            {
                string hsnCode = "";
                // Net amount per unit, rounded to three places; for example 250 / 3 gives 83.333.
                // A zero quantity makes this division throw.
                decimal unitRate = VeldeBex.Utilities.Round(item.NetAmt / item.Qty, 3);
                NPOS.Types.LocalVAT.VATInfo _tax;
                string _vatCode = item.ItemInfo.VatCode;
                // An item with a blank VAT code uses VAT code "-1" and gets no description and a
                // zero percent. Otherwise the item's VAT fields come from the record for its code.
                // Both lookups use the current application date, while the GST path uses the bill
                // date.
                if (_vatCode.Trim().Length == 0)
                {
                    _tax = NPOS.Types.LocalVAT.VATInfo.Get("-1", AppContext.CurrentDate);
                    item.VATId = _tax.VATId;
                    item.VATBasis = _tax.Basis;
                    item.TaxDescription = null;
                    item.TaxPercent = 0.00M;
                }
                else
                {
                    _tax = NPOS.Types.LocalVAT.VATInfo.Get(_vatCode, AppContext.CurrentDate);
                    item.VATId = _tax.VATId;
                    item.VATBasis = _tax.Basis;
                    item.TaxDescription = _tax.Description;
                    item.TaxPercent = _tax.Rate;
                }
                // Basis "R" takes the effective rate against RSP; any other basis takes it against
                // the unit rate worked out above.
                _taxPerc = NPOS.Types.LocalVAT.VATInfo.GetEffectiveRate(item.VATId, (item.VATBasis == "R" ? item.RSP : unitRate), ref hsnCode);
            }
            return _taxPerc;
        }

        public void UpdateTransactionLog(int refId)
        {
        }
        
        /// <summary>
        /// Passes each field of the log info to the data-access insert as separate arguments.
        /// </summary>
        public void InsertEMRAPITransactionLog(NPOS.Types.EMRIntegrator.APITransactionLogInfo _apiTransactionLogInfo)
        {
            _DAL.InsertEMRAPITransactionLog(_apiTransactionLogInfo.APIName,
                                            _apiTransactionLogInfo.TerminalID,
                                            _apiTransactionLogInfo.RequestTime,
                                            _apiTransactionLogInfo.APIResponseTime, 
                                            _apiTransactionLogInfo.RequestBy,
                                            _apiTransactionLogInfo.TransactionType,
                                            _apiTransactionLogInfo.TransactionGUID,
                                            _apiTransactionLogInfo.APIResponse,
                                            _apiTransactionLogInfo.APIReferenceNo,
                                            _apiTransactionLogInfo.APIResponseTime);
        }

        /// <summary>
        /// First refreshes _sessionId from the stored session info, if one exists. When a limit is
        /// given, it adds the session's cash bill MOP base amounts to its cash pay MOP amounts
        /// (closing entries left out, currency id 1 only). The total goes into _cashBalance, and
        /// the method returns true once that total reaches the limit. For example, 4,000 + 1,500 =
        /// 5,500 against a limit of 5,000 returns true. With no limit it returns false and leaves
        /// _cashBalance as it was.
        /// </summary>
        public bool cashBalanceLimitCrossed(decimal? cashDrawerLimitPOSBill)
        {
            if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
                _sessionId = AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;

            if (cashDrawerLimitPOSBill.HasValue)
            {
                #region IssueCashBalance
                DataSet dsBillMOPs = _DAL.GetBillMOPs(null, new FilterCriteria("MOPType = 'CSH' and CurrencyId = 1 and POSSessionId = " + _sessionId), null);

                // Rows whose BaseAmt is null are left out of the sum.
                decimal dsBillMOPBaseAmt = ToDecimal(dsBillMOPs.Tables[0].Compute("SUM(BaseAmt)", "BaseAmt IS NOT NULL"));

                DataSet dsPayMOP = _DAL.GetPayMOP(null, new FilterCriteria("Source <> 'Closing' and MOPType = 'CSH' and CurrencyId = 1 and POSSessionId = " + _sessionId), null);

                decimal _payMOPAmount = ToDecimal(dsPayMOP.Tables[0].Compute("Sum(Amount)", ""));
                _cashBalance = dsBillMOPBaseAmt + _payMOPAmount;
                if (_cashBalance >= cashDrawerLimitPOSBill)
                    return true;
                else
                    return false;
                #endregion
            }

            return false;
        }
        public void updateacknowledgementId(string gUID, string acknowledgementId)
        {
        }

        /// <summary>
        /// Forwards to the data-access layer.
        /// </summary>
        public bool IsBillSubmittedToEMR(int billId)
        {
            return _DAL.IsBillSubmittedToEMR(billId);
        }
        
        /// <summary>
        /// Forwards to the data-access layer, which returns the bill's void details as a table.
        /// </summary>
        public DataTable GetPosBillVoidForEMR(int billId)
        {
            return _DAL.GetPOSBillVoidForEMR(billId);
        }
    }
}
