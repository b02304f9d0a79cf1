/*
 * Runs loyalty point and coupon redemption for the current invoice through a partner web page. A
 * public entry method (ShowPointWebBrowser or ShowCouponWebBrowser) checks the bill's
 * preconditions and gets a redemption URL, either from EMRIntegrator or from a local EMRURL.txt
 * override. It shows that URL in a GSLBrowser and passes the string the browser returns to Redeem.
 * Redeem picks a path by RedemptionType: ParsePointResponseData builds an EMRPointResponseData,
 * while ParseCouponResponseData fills private fields that RedeemCoupon and CreateCouponObject then
 * turn into an EMRCoupon for the invoice to apply. Results are stored in AppContext under
 * "EMRPointResponseData" and "EMRCoupon", and the entry methods check for these keys to block a
 * second redemption of the same kind on one bill.
 */
#region using ...

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.Unity;

using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.Common;

using AppContext = VeldeBex.AppContext;
using Logger = VeldeBex.Logger;
using DBValueToCLRConverter = VeldeBex.DBValueToCLRConverter;
using WindowsHelper = VeldeBex.Windows.Forms.WindowsHelper;

#endregion

namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    public class EMRRedemptionPresenter : PresenterBase
    {
        #region Private Variables
        /// <summary>
        /// Invoice resolved from the Unity container. It supplies the customer, GUID and totals,
        /// records each API call in the log, and applies the coupon benefit.
        /// </summary>
        private IInvoice _invoice;
        /// <summary>
        /// STATUS value from the point response. It stays "" when the key is absent, which sends
        /// parsing down the failure branch.
        /// </summary>
        private string status = "";
        /// <summary>
        /// Raw REDEEMEDPOINTS text from a successful point response, converted to a decimal only
        /// when the response data is built.
        /// </summary>
        private string redeemedPoints = "";
        /// <summary>
        /// Raw REDEEMEDVALUE text. Redeem shows the success message only when this is non-empty
        /// after parsing, and the parse catch block clears it.
        /// </summary>
        private string redeemedValue = "";
        /// <summary>
        /// Filled as an out argument by GetPointRedemptionURL and copied into the stored point
        /// response data.
        /// </summary>
        private string redemptionMode = "";
        /// <summary>
        /// Reference number read from either response. A non-empty value is what makes Redeem go on
        /// to RedeemCoupon, and a coupon parse exception resets it to "".
        /// </summary>
        private string referenceNo = "";
        private string couponCode = null;
        private string mobileNo = null;
        /// <summary>
        /// ISVALID from the coupon response, passed unchanged into the EMRCoupon constructor.
        /// </summary>
        private int? isValid = null;
        private string offerCode = null;
        /// <summary>
        /// Coupon BASIS. CreateCouponObject accepts only 0, 1 or 2; 0 maps to mode "P" and a
        /// percent-style success message, and the other two map to "A".
        /// </summary>
        private int? basis=null;
        /// <summary>
        /// FACTOR from the coupon response. It is parsed with Convert.ToDecimal, so a non-numeric
        /// value throws inside the coupon parser.
        /// </summary>
        private decimal factor;
        /// <summary>
        /// Minimum purchase from the response. When it is null, CreateCouponObject falls back to
        /// the store's configured MinimumRedValue for the offer.
        /// </summary>
        private decimal? min_Purchase_Value = null;
        private decimal? max_Redeem_Value = null;
        private int? allow_Point_Accrual = null;
        /// <summary>
        /// Defaults to 1 and is replaced only when a successful point response carries
        /// ALLOW_POINT_ACCRUAL; it is then stored as AllowAccrual.
        /// </summary>
        private int? allow_point_accrual_from_pointredeem = 1;
        /// <summary>
        /// Defaults to 1 and is set together with allow_Point_Accrual when the coupon response
        /// carries ALLOW_POINT_ACCRUAL.
        /// </summary>
        private int? allow_point_accrual_from_couponredeem = 1;
        /// <summary>
        /// Stays null unless the response has the key. When it is null, CreateCouponObject takes
        /// the offer's AllowRedOnPromoItem setting.
        /// </summary>
        private int? allow_Redemption_On_Promo_Item = null;        
        /// <summary>
        /// Reset to true at the start of every point parse, so a response without the key counts as
        /// true.
        /// </summary>
        private bool allowPointRedemptionBeforeBillSave;       
        /// <summary>
        /// Reset to true at the start of every coupon parse and overridden only by
        /// ALLOW_COUPON_REDEMPTION_BEFORE_BILL_SAVE.
        /// </summary>
        private bool allowCouponRedemptionBeforeBillSave;
        /// <summary>
        /// ALLOW_POINT_REDEMPTION from the coupon response. RedeemCoupon converts it to a bool to
        /// decide whether the coupon may coexist with points already redeemed.
        /// </summary>
        private int? allow_Point_Redemption = null;
        /// <summary>
        /// Built by CreateCouponObject. If validation returns early it keeps whatever value it had
        /// before, often null, and RedeemCoupon checks for null before using it.
        /// </summary>
        private EMRCoupon _emrCoupon;
        private EMRPointResponseData _emrResponseData;
        private string ISDCode = string.Empty;
        private string errorMsg = "";
        /// <summary>
        /// Set once Redeem has run, so any later call on the same presenter does nothing.
        /// </summary>
        private bool redeemed = false;
        private EMRIntegrator _EMRIntegrator;
        /// <summary>
        /// OTP from a successful point response, carried into the stored response data.
        /// </summary>
        private string pointRedemptionOTP = String.Empty;
        #endregion
        
        #region Constructors
        /// <summary>
        /// Resolves both collaborators from the shared Unity container, so IInvoice and
        /// EMRIntegrator must be registered before a presenter is created.
        /// </summary>
        public EMRRedemptionPresenter()
        {
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _EMRIntegrator = VeldeBex.Unity.Instance.Resolve<EMRIntegrator>();
        }

        #endregion

        #region Enums
        /// <summary>
        /// Chooses which parser Redeem runs. Each ShowXWebBrowser method sets it just before it
        /// opens the browser.
        /// </summary>
        public enum RedemptionTypes
        {
            PointRedemption,
            CouponRedemption
        }
        #endregion

        #region Properties
        /// <summary>
        /// Set by the ShowXWebBrowser methods. When it is false, each parser only removes its
        /// stored AppContext result and returns.
        /// </summary>
        public bool IsURLAvailable { get; set; }

        public RedemptionTypes RedemptionType { get; set; }

        /// <summary>
        /// Redemption mode for points, read from the override file or from GetPointRedemptionURL.
        /// It is checked against the mode the caller asked for ("DISCOUNT" or "MOP").
        /// </summary>
        public string RedemptionMode { get; set; }

        public string RedemptionResponse { get; set; }
        #endregion

        #region Private Functions
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            { }
            catch (Exception ex)
            {
                Logger.LogToFile(errorMsg);
            }
        }

        /// <summary>
        /// Reads a flat JSON object of string values. On a status containing SUCCESS it publishes
        /// an EMRPointResponseData to AppContext; otherwise it only records the partner's message.
        /// </summary>
        private void ParsePointResponseData(string responseData)
        {
            try
            {
                Logger.LogToFile("PointRedemption Responce: " + responseData);
                // With no URL there is nothing to parse, so any point result stored earlier in the
                // bill is removed.
                if (!IsURLAvailable)
                {
                    if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
                        AppContext.RemoveSetting<EMRPointResponseData>("EMRPointResponseData");
                    
                    return;
                }

                Dictionary<string, string> pointData = new Dictionary<string, string>();
                // An empty reply is reported to the cashier and any stored point result is
                // dropped, so the bill carries no point benefit.
                if (string.IsNullOrEmpty(responseData))
                {
                    WindowsHelper.ShowMessage("Tordarix EMR - Error \n\nProcessing response against your request failed. \n\rReason:\n"
                                           + "1. Your internet connection is down.\n"
                                           + "2. Antivrus/firewall rules might be " +
                                             " blocking internet connectivity.\n"
                                           + "3. The server is un-reachable.", MessageBoxIcon.Stop, MessageBoxButtons.OK);
                    Logger.LogToFile("There is no response from the ThirdParty website.");
                    if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
                        AppContext.RemoveSetting<EMRPointResponseData>("EMRPointResponseData");
                    return;
                }
                string hiddenFieldValue = responseData;

                #region Log API response time
                Logger.LogToFile("PointRedemption hidden field value: " + hiddenFieldValue);                
                // The raw reply is written to the API transaction log with the invoice GUID and
                // the current time before parsing, so replies that later fail to parse are still
                // recorded.
                NPOS.Types.EMRIntegrator.APITransactionLogInfo _logAPITransaction = new NPOS.Types.EMRIntegrator.APITransactionLogInfo
                {
                    APIName = "PointRedemption",
                    APIResponse = hiddenFieldValue,
                    TransactionGUID = _invoice.GUID,
                    APIResponseTime = DateTime.Now
                };
                
                _invoice.InsertEMRAPITransactionLog(_logAPITransaction);

                #endregion

                allowPointRedemptionBeforeBillSave = true;
                _emrResponseData = new EMRPointResponseData();
                if (hiddenFieldValue != "")
                {
                    // Needs a JSON object whose values are all strings. Other shapes make the
                    // deserializer throw, and the catch block below handles that.
                    pointData = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(hiddenFieldValue);
                        
                    // Keys are matched case-insensitively, and the loop stops at the first
                    // STATUS-like key.
                    foreach (KeyValuePair<string, string> kvp in pointData)
                    {
                        if (string.Equals(kvp.Key, "STATUS", StringComparison.OrdinalIgnoreCase))
                        {
                            status = kvp.Value;
                            break;
                        }
                    }

                    // The status is upper-cased and tested for the substring, so "success" and
                    // "Success" both pass. A missing status ("") fails the test.
                    if (status.ToUpper().Contains("SUCCESS"))
                    {
                        // Second pass over the same dictionary picks up each known key; any key
                        // not listed is ignored.
                        foreach (KeyValuePair<string, string> kvp in pointData)
                        {
                            if (string.Equals(kvp.Key, "REDEEMEDPOINTS", StringComparison.OrdinalIgnoreCase))
                            {
                                redeemedPoints = kvp.Value;
                                continue;
                            }

                            if (string.Equals(kvp.Key, "REDEEMEDVALUE", StringComparison.OrdinalIgnoreCase))
                            {
                                redeemedValue = kvp.Value;
                                continue;
                            }

                            if (string.Equals(kvp.Key, "REFERENCENO", StringComparison.OrdinalIgnoreCase))
                            {
                                referenceNo = kvp.Value;
                                continue;
                            }
                            if (string.Equals(kvp.Key, "ALLOW_POINT_ACCRUAL", StringComparison.OrdinalIgnoreCase))
                            {
                                allow_point_accrual_from_pointredeem = DBValueToCLRConverter.ToNullableInt(kvp.Value);
                                continue;
                            }
                            if (string.Equals(kvp.Key, "ALLOW_POINT_REDEMPTION_BEFORE_BILL_SAVE", StringComparison.OrdinalIgnoreCase))
                            {
                                // Convert.ToBoolean accepts "true" or "false" in any case; a value
                                // such as "1" throws FormatException and ends in the catch block.
                                allowPointRedemptionBeforeBillSave = System.Convert.ToBoolean(kvp.Value);
                                continue;
                            }

                            if (string.Equals(kvp.Key, "OTP", StringComparison.OrdinalIgnoreCase))
                            {
                                pointRedemptionOTP = kvp.Value;
                                continue;
                            }
                        }   

                        // Converts the raw strings, with 0 as the fallback argument. For example,
                        // REDEEMEDVALUE "150.50" gives BenefitValue 150.50.
                        _emrResponseData.BenefitValue = DBValueToCLRConverter.ToDecimal(redeemedValue, 0);
                        _emrResponseData.BenfitPoint = DBValueToCLRConverter.ToDecimal(redeemedPoints, 0);
                        _emrResponseData.RedemptionMode = DBValueToCLRConverter.ToString(redemptionMode, "");
                        _emrResponseData.ReferenceNo = DBValueToCLRConverter.ToString(referenceNo, "");
                        // Customer identity comes from the invoice, not from the partner reply.
                        _emrResponseData.ISDCode = _invoice.Customer.ISDCode;
                        _emrResponseData.Mobile = _invoice.Customer.Mobile;
                        _emrResponseData.IsEmployee = _invoice.Customer.IsEmployee;
                        _emrResponseData.GUID = _invoice.GUID;
                        _emrResponseData.AllowPointRedemptionBeforeBillSave = allowPointRedemptionBeforeBillSave;
                        _emrResponseData.PointRedemptionOTP = this.pointRedemptionOTP;
                        _emrResponseData.AllowAccrual = allow_point_accrual_from_pointredeem;
                        // Any earlier result is removed first, so only one point result exists
                        // under this key.
                        if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
                        {
                            AppContext.RemoveSetting<EMRPointResponseData>("EMRPointResponseData");
                        }                        
                        AppContext.AddSetting<EMRPointResponseData>("EMRPointResponseData", _emrResponseData);
                    }
                    else
                    {
                        // Takes the value of any key equal to "message" ignoring case. The loop
                        // has no break, so if several such keys exist the last one wins.
                        foreach (KeyValuePair<string, string> kvp in pointData)
                        {
                            if (string.Equals(kvp.Key, "message", StringComparison.OrdinalIgnoreCase))
                            {
                                errorMsg = kvp.Value;
                            }
                        }
                        // The failure message goes only to this local object and the log; nothing
                        // is published, so no point benefit is stored.
                        _emrResponseData.Message = errorMsg;
                        Logger.LogToFile(errorMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                // The partner has already taken the points: no success is shown for a reply that
                // could not be read, and the cashier is told.
                redeemedValue = "";
                Logger.LogToFile(errorMsg + " " + ex.ToString());
                WindowsHelper.ShowMessage("Tordarix EMR - Error \n\nThe point redemption response could not be processed, so no point benefit is applied.\n\rReason: " + ex.Message, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Reads a flat JSON coupon reply. It fills the coupon fields only when the status is
        /// usable and a reference number is present; it stores nothing in AppContext itself.
        /// </summary>
        private void ParseCouponResponseData(string responseData)
        {
            try
            {
                Logger.LogToFile("CouponRedemption Responce: " + responseData);
                string transactionStatus = string.Empty;
                // Without a URL any stored coupon is removed and parsing stops.
                if (!IsURLAvailable)
                {
                    if (AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
                        AppContext.RemoveSetting<EMRCoupon>("EMRCoupon");
                    
                    return;
                }
                Dictionary<string, string> couponData = new Dictionary<string, string>();
                // An empty reply is reported and clears any stored coupon.
                if (string.IsNullOrEmpty(responseData))
                {
                    WindowsHelper.ShowMessage("Tordarix EMR - Error \n\nProcessing response against your request failed. \n\rReason:\n"
                                           + "1. Your internet connection is down.\n"
                                           + "2. Antivrus/firewall rules might be " +
                                             " blocking internet connectivity.\n"
                                           + "3. The server is un-reachable.", MessageBoxIcon.Stop, MessageBoxButtons.OK);
                    Logger.LogToFile("There is no response from the ThirdParty website.");
                    if (AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
                        AppContext.RemoveSetting<EMRCoupon>("EMRCoupon");
                    return;
                }
                string hiddenFieldValue = responseData;

                #region Log API response time
                Logger.LogToFile("CouponRedemption hidden field value: " + hiddenFieldValue);                
                // The raw coupon reply is logged against the invoice GUID before parsing, as in
                // the point path.
                NPOS.Types.EMRIntegrator.APITransactionLogInfo _logAPITransaction = new NPOS.Types.EMRIntegrator.APITransactionLogInfo
                {
                    APIName = "CouponRedemption",
                    APIResponse = hiddenFieldValue,
                    TransactionGUID = _invoice.GUID,
                    APIResponseTime = DateTime.Now
                };
                
                _invoice.InsertEMRAPITransactionLog(_logAPITransaction);
                #endregion

                allowCouponRedemptionBeforeBillSave = true;
                
                if (hiddenFieldValue != "")
                {
                    couponData = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(hiddenFieldValue);

                    foreach (KeyValuePair<string, string> kvp in couponData)
                    {
                        // The reference number is read before the status is checked, so it is set
                        // even when the status later turns out to be empty or FAILED.
                        if (string.Equals(kvp.Key, "referenceNo", StringComparison.OrdinalIgnoreCase))
                        {
                            referenceNo = kvp.Value;
                            break;
                        }
                    }
                    foreach (KeyValuePair<string, string> kvp in couponData)
                    {
                        if (string.Equals(kvp.Key, "status", StringComparison.OrdinalIgnoreCase))
                        {
                            transactionStatus = kvp.Value;
                            break;
                        }
                    }
                    Logger.LogToFile("Transaction status is:" + transactionStatus);

                    // A missing status, or one equal to FAILED after trimming and upper-casing,
                    // ends parsing before any coupon field is read. Every other status value is
                    // treated as success.
                    if (string.IsNullOrEmpty(transactionStatus))
                    {
                        Logger.LogToFile("Tordarix EMR - Error \n\nCoupon redemption failed in Third Party as the response 'Status' cannot be retrieved. Closing the redemption page.");
                        return;
                    }
                    else if (transactionStatus.Trim().ToUpper() == "FAILED")
                    {
                        Logger.LogToFile("'Status' in response is 'FAILED'.Redemption is not successful. Closing the redemption UI.");
                        return;
                    }
                    else Logger.LogToFile("Transaction status is successful. Going to redeem...");
                    
                    if (!string.IsNullOrEmpty(referenceNo))
                    {                        
                        // Every key is tested against the else-if chain, matched
                        // case-insensitively; at most one field is set per key and unknown keys
                        // are skipped.
                        foreach (KeyValuePair<string, string> kvp in couponData)
                        {
                            if (string.Equals(kvp.Key, "MOBILENO", StringComparison.OrdinalIgnoreCase))
                            {
                                mobileNo = kvp.Value;
                            }
                            else if (string.Equals(kvp.Key, "ISDCODE", StringComparison.OrdinalIgnoreCase))
                            {
                                ISDCode = kvp.Value;
                            }
                            else if (string.Equals(kvp.Key, "ISVALID", StringComparison.OrdinalIgnoreCase))
                            {
                                isValid = DBValueToCLRConverter.ToNullableInt(kvp.Value);
                            }
                            else if (string.Equals(kvp.Key, "OFFERCODE", StringComparison.OrdinalIgnoreCase))
                            {
                                offerCode = kvp.Value;
                            }
                            else if (string.Equals(kvp.Key, "BASIS", StringComparison.OrdinalIgnoreCase))
                            {
                                basis = DBValueToCLRConverter.ToNullableInt(kvp.Value);
                            }
                            else if (string.Equals(kvp.Key, "FACTOR", StringComparison.OrdinalIgnoreCase))
                            {
                                // Convert.ToDecimal uses the current culture. A value it cannot
                                // parse throws, the catch clears referenceNo, and Redeem then
                                // skips RedeemCoupon.
                                factor = System.Convert.ToDecimal(kvp.Value);
                            }
                            else if (string.Equals(kvp.Key, "MIN_PURCHASE_VALUE", StringComparison.OrdinalIgnoreCase))
                            {
                                min_Purchase_Value = DBValueToCLRConverter.ToNullableDecimal(kvp.Value);
                            }
                            else if (string.Equals(kvp.Key, "MAX_REDEEM_VALUE", StringComparison.OrdinalIgnoreCase))
                            {
                                max_Redeem_Value = DBValueToCLRConverter.ToNullableDecimal(kvp.Value);
                            }
                            else if (string.Equals(kvp.Key, "ALLOW_POINT_ACCRUAL", StringComparison.OrdinalIgnoreCase))
                            {
                                allow_Point_Accrual = DBValueToCLRConverter.ToNullableInt(kvp.Value);
                                // The same ALLOW_POINT_ACCRUAL value feeds both the coupon
                                // definition and the coupon-specific accrual flag.
                                allow_point_accrual_from_couponredeem = DBValueToCLRConverter.ToNullableInt(kvp.Value);
                            }
                            else if (string.Equals(kvp.Key, "ALLOW_REDEMPTION_ON_PROMO_ITEM", StringComparison.OrdinalIgnoreCase))
                            {
                                // A missing or empty promo-item flag is read as 1, so redemption
                                // on promo items is allowed.
                                if ((kvp.Value == null) || (kvp.Value == ""))
                                    allow_Redemption_On_Promo_Item = 1;
                                else
                                    allow_Redemption_On_Promo_Item = DBValueToCLRConverter.ToNullableInt(kvp.Value);
                            }
                            else if (string.Equals(kvp.Key, "ALLOW_POINT_REDEMPTION", StringComparison.OrdinalIgnoreCase))
                            {
                                allow_Point_Redemption = DBValueToCLRConverter.ToNullableInt(kvp.Value);
                            }
                            else if (string.Equals(kvp.Key, "COUPONCODE", StringComparison.OrdinalIgnoreCase))
                            {
                                couponCode = kvp.Value;
                            }
                            else if (string.Equals(kvp.Key, "ALLOW_COUPON_REDEMPTION_BEFORE_BILL_SAVE", StringComparison.OrdinalIgnoreCase))
                            {
                                allowCouponRedemptionBeforeBillSave = System.Convert.ToBoolean(kvp.Value);
                            }
                        }
                    }
                    else
                    {
                        // TryGetValue matches "message" exactly, unlike the case-insensitive loops
                        // above. If the key is absent, errorMsg becomes null.
                        couponData.TryGetValue("message", out errorMsg);
                        WindowsHelper.ShowMessage(errorMsg, MessageBoxIcon.Stop);                       
                    }
                }
            }
            catch (Exception ex)
            {
                // Clearing the reference number makes Redeem skip RedeemCoupon after a parse
                // exception.
                referenceNo = "";
                Logger.LogToFile(errorMsg + " " + ex.ToString());
            }
        }

        /// <summary>
        /// Builds the coupon from the parsed fields, then applies it according to whether a point
        /// result is already stored. If the invoice reports that no discount was applied, the
        /// coupon is cleared with the partner and removed again.
        /// </summary>
        private void RedeemCoupon()
        {
            string erroMsg = "";
            try
            {
                CreateCouponObject();

                #region Third party Loyalty
                // Coupon handling runs only when the invoice's ThirdPartyLoyalty is 0 and the
                // response supplied a COUPONCODE.
                if (_invoice.ThirdPartyLoyalty == 0)
                {
                    if (couponCode != null)
                    {
                        string loyaltyResponse = string.Empty;
                        bool isPointRedeemedAlready = false;

                        // Null or 0 gives false, which means this coupon may not be combined with
                        // points already redeemed.
                        bool couponPointRedemption = DBValueToCLRConverter.ToBoolean(this.allow_Point_Redemption);

                        // The point result stored in AppContext is the only signal that points
                        // were redeemed on this bill.
                        if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
                        {
                            isPointRedeemedAlready = true;
                        }

                        // Points are present but the coupon does not allow them, so the coupon is
                        // refused and nothing is stored.
                        if (isPointRedeemedAlready && !couponPointRedemption)
                        {
                            WindowsHelper.ShowMessage(string.Format("Tordarix POS - Error\n\nCoupon cannot be redeemed as points have been applied. Points need to be cleared before coupon can be applied.  "), MessageBoxIcon.Hand, MessageBoxButtons.OK);

                            return;
                        }
                        else if (isPointRedeemedAlready & couponPointRedemption & _emrCoupon != null)
                        {
                            _invoice.ClearEasyRewardzBillDiscountFromItems();

                            AppContext.AddSetting<EMRCoupon>("EMRCoupon", _emrCoupon);
                            _invoice.ResolveEMRCouponBenefit(out erroMsg);
                            _invoice.ResolveLoyaltyBenefit();
                            // The coupon was stored before resolving. On failure it is cleared
                            // with the partner and removed, so the bill keeps no coupon that gave
                            // no discount.
                            if (!_emrCoupon.IsDiscountApplied)
                            {
                                WindowsHelper.ShowMessage(string.Format("Tordarix EMR - Error \n\nCoupon redemption is failed for the following reason:\n\n{0}.\n\nThis coupon will be removed.",
                                    _emrCoupon.DiscountNotAppliedReason), MessageBoxIcon.Stop);
                                _EMRIntegrator.ClearCouponRedemption(out loyaltyResponse, out erroMsg);
                                AppContext.RemoveSetting<EMRCoupon>("EMRCoupon");
                                return;
                            }
                        }
                        else
                        {
                            // No points on the bill: only the coupon benefit is resolved. If
                            // CreateCouponObject produced no coupon, nothing happens here.
                            if (_emrCoupon != null)
                            {
                                AppContext.AddSetting<EMRCoupon>("EMRCoupon", _emrCoupon);
                                _invoice.ResolveEMRCouponBenefit(out erroMsg);
                                if (!_emrCoupon.IsDiscountApplied)
                                {
                                    WindowsHelper.ShowMessage(string.Format("Tordarix EMR - Error \n\nCoupon redemption is failed for the following reason:\n\n{0}.\n\nThis coupon will be removed.",
                                        _emrCoupon.DiscountNotAppliedReason), MessageBoxIcon.Stop);
                                    _EMRIntegrator.ClearCouponRedemption(out loyaltyResponse, out erroMsg);
                                    AppContext.RemoveSetting<EMRCoupon>("EMRCoupon");
                                    return;
                                }
                            }

                            
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // A message is shown, and the stored coupon removed, only when an earlier resolve
                // or clear call had already filled erroMsg.
                Logger.LogToFile(erroMsg);
                if (!string.IsNullOrEmpty(erroMsg))
                {
                    WindowsHelper.ShowMessage(erroMsg, MessageBoxIcon.Error);
                    AppContext.RemoveSetting<EMRCoupon>("EMRCoupon");
                }
            }
        }

        /// <summary>
        /// Checks basis and, when an offer code is present, loads the store's offer configuration,
        /// then builds _emrCoupon. Any early return leaves _emrCoupon unchanged.
        /// </summary>
        private void CreateCouponObject()
        {
            try
            {
                // A null basis also fails this test, because each lifted != against null is true.
                // For example, basis 3 or null shows the error and builds nothing.
                if ((basis != 0) && (basis != 1) && (basis != 2))
                {
                    WindowsHelper.ShowMessage((string.Format("TP Loyalty Partner - Error \n\nCoupon definition is not valid as the redemption mode is not supported. ", basis)), MessageBoxIcon.Hand);
                    Logger.LogToFile(string.Format("Coupon validation failed. {0}Reason: DiscountType {1} is not supported.", System.Environment.NewLine, basis));

                    return;
                }
                // A coupon with no offer code is built without an offer object, and hasAssortments
                // is passed as true.
                if (string.IsNullOrEmpty(offerCode))
                {
                    _emrCoupon = new EMRCoupon(referenceNo,
                        couponCode, isValid, null, basis, factor,
                        min_Purchase_Value, max_Redeem_Value, allow_Point_Accrual,
                        allow_Redemption_On_Promo_Item, (basis == 0 ? "P" : "A"), "",
                        allow_Point_Redemption, true, _invoice.GUID, ISDCode, mobileNo, _invoice.Customer.IsEmployee, allowCouponRedemptionBeforeBillSave);
                }
                else
                {
                    // The offer configuration is read from the store. If it has no row, the
                    // cashier is told and no coupon is built.
                    DataSet config = _invoice.GetERCouponOfferData(offerCode);

                    if (config.Tables[0].Rows.Count == 0)
                    {
                        WindowsHelper.ShowMessage((string.Format("TORDARIX configuration for this Coupon (PromoCode = '{0}') is missing in this store. Please contact EMR support.", offerCode)),
                            MessageBoxIcon.Hand, MessageBoxButtons.OK);
                        return;
                    }
                    DataSet assortments = _invoice.GetERCouponAssortments(offerCode);
                    // Any assortment row for the offer counts as having assortments.
                    bool hasAssortments = assortments.Tables[0].Rows.Count > 0;

                    EMRCouponOffer offer = new EMRCouponOffer();
                    DataRow configRow = config.Tables[0].Rows[0];
                    offer.AllowOnPromoItems = DBValueToCLRConverter.ToInt(configRow["AllowRedOnPromoItem"], 0);
                    offer.CouponOfferId = DBValueToCLRConverter.ToString(configRow["CouponOfferId"], "");
                    offer.Description = DBValueToCLRConverter.ToString(configRow["Description"], "");
                    offer.IsExtinct = DBValueToCLRConverter.ToInt(configRow["IsExtinct"], 0);
                    offer.IssueType = DBValueToCLRConverter.ToString(configRow["IssueType"], "");
                    offer.MinimumRedemptionValue = DBValueToCLRConverter.ToNullableInt(configRow["MinimumRedValue"]);
                    offer.Name = DBValueToCLRConverter.ToString(configRow["Name"], "");
                    offer.Shortcode = DBValueToCLRConverter.ToString(configRow["Shortcode"], "");

                    // Values from the response take priority over the store's configuration. For
                    // example, a null MIN_PURCHASE_VALUE with MinimumRedValue 500 gives a minimum
                    // purchase of 500.
                    min_Purchase_Value = min_Purchase_Value == null ? offer.MinimumRedemptionValue : min_Purchase_Value;
                    allow_Redemption_On_Promo_Item = allow_Redemption_On_Promo_Item == null ? offer.AllowOnPromoItems : allow_Redemption_On_Promo_Item;
                    // The offer's minimum is overwritten with the effective value, so the offer
                    // and the coupon carry the same minimum.
                    offer.MinimumRedemptionValue = min_Purchase_Value;


                    // Basis 0 gives mode "P"; basis 1 and 2 both give "A".
                    _emrCoupon = new EMRCoupon(referenceNo, couponCode, isValid, offer, basis, factor,
                        min_Purchase_Value, max_Redeem_Value, allow_Point_Accrual, allow_Redemption_On_Promo_Item, (basis == 0 ? "P" : "A"), offerCode,
                        allow_Point_Redemption, hasAssortments, _invoice.GUID, ISDCode, mobileNo, _invoice.Customer.IsEmployee, allowCouponRedemptionBeforeBillSave);

                }
            }
            catch (Exception ex)
            {
                Logger.LogToFile(errorMsg);

            }
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Parses the browser's response string and shows a success message. It acts only on the
        /// first call for this presenter, and an exception before the flag is set leaves it false.
        /// </summary>
        public void Redeem(string redeemptionString)
        {
            try
            {
                if (!redeemed)
                {
                    if (RedemptionType == RedemptionTypes.PointRedemption)
                    {
                        ParsePointResponseData(redeemptionString);
                        // A non-empty redeemedValue after parsing is taken as success; a failed or
                        // unreadable reply leaves it "".
                        if (!string.IsNullOrEmpty(redeemedValue))
                        {
                            string msgToDisplay = "Loyalty discount of " + redeemedValue + " applied successfully. ";
                            WindowsHelper.ShowMessage(msgToDisplay, MessageBoxIcon.Information, MessageBoxButtons.OK);
                        }
                    }
                    else
                    {                        
                        ParseCouponResponseData(redeemptionString);
                        // RedeemCoupon runs only when the coupon parse kept a reference number.
                        if(!string.IsNullOrEmpty(referenceNo))
                        RedeemCoupon();
                        
                        // The coupon is read back from AppContext, and a message is shown only
                        // when the invoice actually applied a positive amount.
                        EMRCoupon emrCoupon = AppContext.GetSetting<EMRCoupon>("EMRCoupon");
                        if (emrCoupon.CouponDiscountActualAppliedValue > 0)
                        {
                            // Basis 0 is shown as a percent; for example, CouponDiscountValue 10
                            // appears as "10%". Other bases show the bare value.
                            if (emrCoupon.Basis == 0)
                            {
                                string msgToDisplay = "Coupon discount of " + emrCoupon.CouponDiscountValue + "% applied successfully. ";
                                WindowsHelper.ShowMessage(msgToDisplay, MessageBoxIcon.Information, MessageBoxButtons.OK);
                            }
                            else
                            {
                                string msgToDisplay = "Coupon discount of " + emrCoupon.CouponDiscountValue + " applied successfully. ";
                                WindowsHelper.ShowMessage(msgToDisplay, MessageBoxIcon.Information, MessageBoxButtons.OK);
                            }
                        }
                    }                    
                    redeemed = true;
                }
            }
            catch (Exception ex)
            {
                Logger.LogToFile(errorMsg);
            }
        }

        /// <summary>
        /// redeemptionType is the caller's requested mode, "DISCOUNT" or "MOP". Points can be
        /// redeemed only when it agrees with the mode reported for the customer.
        /// </summary>
        public void ShowPointWebBrowser(string redeemptionType)
        {
            #region Function local variables
            string url = "";
            string errorMessage = "";
            #endregion

            try
            {
                
                // A customer must be tagged, because the URL request uses the customer's mobile,
                // ISD code and membership number.
                if (!_invoice.Customer.HasValue)
                {
                    WindowsHelper.ShowMessage(string.Format("Tordarix POS - Error\n\nCustomer has not been tagged for this transaction. "), MessageBoxIcon.Hand);
                    return;
                }
                // This log object is filled by GetPointRedemptionURL and then saved through the
                // invoice.
                NPOS.Types.EMRIntegrator.APITransactionLogInfo _logAPITransaction = new NPOS.Types.EMRIntegrator.APITransactionLogInfo();
                RedemptionType = RedemptionTypes.PointRedemption;
                _EMRIntegrator.LoadSettings();

                // A stored point result blocks a second point redemption on the same bill.
                if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
                {
                    WindowsHelper.ShowMessage(string.Format("Tordarix POS - Error\n\nPoint redemption can be done only once in each bill."), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }

                // When the local override file exists, the partner call is skipped, a fixed URL is
                // used, and the file's text becomes the redemption mode.
                if (File.Exists(AppContext.ApplicationPath + "\\EMRURL.txt"))
                {
                    IsURLAvailable = true;
                    url = "http://redemption-test.example/emrurl/emrurl.html?v=1";
                    RedemptionMode = File.ReadAllText(AppContext.ApplicationPath + "\\EMRURL.txt");
                }
                else
                {
                    IsURLAvailable = _EMRIntegrator.GetPointRedemptionURL(_invoice.GUID, _invoice.Customer.Mobile, _invoice.Customer.ISDCode, _invoice.Customer.MembershipNumber, _invoice.Customer.IsEmployee, _invoice.NetAmt, _logAPITransaction, out url, out errorMessage, out redemptionMode);
                    _invoice.InsertEMRAPITransactionLog(_logAPITransaction);
                    RedemptionMode = redemptionMode;
                }
                // Discount redemption is refused when the reported mode is MOP.
                if (redeemptionType == "DISCOUNT")
                {
                    if (RedemptionMode == "MOP")
                    {
                        WindowsHelper.ShowMessage(string.Format("Tordarix POS - Error\n\nPoint redemption is in MOP mode. Select 'Redemption Token' from the MOP list and click on 'Redeem'. "), MessageBoxIcon.Hand);
                        return;
                    }
                }

                // MOP redemption is refused when the reported mode is DISCOUNT.
                if (redeemptionType == "MOP")
                {
                    if (RedemptionMode == "DISCOUNT")
                    {
                        WindowsHelper.ShowMessage(string.Format("Tordarix POS - Error\n\nPoint redemption is in DISCOUNT mode. Click 'Apply TP Loyalty' to redeem"), MessageBoxIcon.Hand);
                        return;
                    }
                }

                if (IsURLAvailable)
                {
                    GSLBrowser p = new GSLBrowser();
                    p.ShowURL(url);
                    Logger.LogToFile("Going to parse response from EMR");

                    // The response is read once ShowURL has returned. An empty response means
                    // nothing was redeemed, and the browser is unloaded either way.
                    if (!string.IsNullOrEmpty(p.RedemptionResponse))
                    {
                        // Redeem runs before the browser is unloaded, while RedemptionResponse is
                        // still being read from it.
                        Redeem(p.RedemptionResponse);
                        p.UnloadBrowser();
                    }
                    else
                    {
                        p.UnloadBrowser();
                        return;
                    }
                    
                }
                else
                {
                    // No URL could be obtained, so the cashier sees the connectivity message and
                    // the integrator's reason is written to the log.
                    WindowsHelper.ShowMessage("Tordarix EMR - Error \n\nProcessing response against your request failed. \n\rReason:\n"
                                           + "1. Your internet connection is down.\n"
                                           + "2. Antivrus/firewall rules might be " +
                                             " blocking internet connectivity.\n"
                                           + "3. The server is un-reachable.", MessageBoxIcon.Stop, MessageBoxButtons.OK);
                    Logger.LogToFile("Could not open the Third Party website. \n\rReason: " + errorMessage);
                    return;
                }
            }
            catch (Exception ex)
            {
                WindowsHelper.ShowMessage("Tordarix EMR - Error \n\nProcessing response against your request failed. \n\rReason:\n"
                                           + "1. Your internet connection is down.\n"
                                           + "2. Antivrus/firewall rules might be " +
                                             " blocking internet connectivity.\n"
                                           + "3. The server is un-reachable.", MessageBoxIcon.Stop, MessageBoxButtons.OK);
                Logger.LogToFile(errorMsg);
            }
        }

        /// <summary>
        /// Checks that a coupon can be applied to the bill, clears any bill-level promo or discount
        /// with the cashier's consent, then gets the coupon URL and passes the browser's reply to
        /// Redeem.
        /// </summary>
        public void ShowCouponWebBrowser()
        {
            try
            {
                // Only one coupon is allowed per bill; an existing one must be cleared first.
                if (AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
                {
                    WindowsHelper.ShowMessage(string.Format("Tordarix POS - Error\n\nCoupon has been applied in this bill. Clear the existing coupon "
                        + " to apply another. "), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }

                // Coupons are refused when net payable is zero or negative.
                if (_invoice.NetPayable <= 0)
                {
                    WindowsHelper.ShowMessage(string.Format("Tordarix POS - Error\n\nCoupon redemption is not applicable in cases where net payable is less than or equal to zero"), MessageBoxIcon.Hand);
                    return;
                }

                if (_invoice.MDiscountAmt > 0 || !string.IsNullOrEmpty(_invoice.PromoCode))
                {
                    // Answering No leaves the bill promo and discount in place and cancels the
                    // coupon flow.
                    if (WindowsHelper.ShowMessage(string.Format("Bill level promo and bill level discount would be cleared if coupon is redeemed. Do you want to proceed?"), MessageBoxIcon.Hand, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        if (!string.IsNullOrEmpty(_invoice.PromoCode))
                        {
                            string deletedPromotions = "";
                            // The invoice may refuse the coupon. In that case its out text is
                            // shown and nothing is cleared.
                            bool canApply = _invoice.CanApplyEMRCoupon(out deletedPromotions);
                            if (!canApply)
                            {
                                WindowsHelper.ShowMessage(string.Format(deletedPromotions), MessageBoxIcon.Hand);
                                return;
                            }
                            // Bill-scope promotions are cleared first, then any bill-level manual
                            // discount.
                            _invoice.ClearPromotions(Business.Promotion.PromotionScopes.Bill);
                        }
                        if (_invoice.MDiscountAmt > 0)
                            _invoice.ClearBillLevelDiscount();
                    }
                    else
                    {
                        return;
                    }
                }

                string url = "";
                string errorMessage = "";
                NPOS.Types.EMRIntegrator.APITransactionLogInfo _logAPITransaction = new NPOS.Types.EMRIntegrator.APITransactionLogInfo();
                RedemptionType = RedemptionTypes.CouponRedemption;
                _EMRIntegrator.LoadSettings();

                // With the override file present, a fixed URL is used and RedemptionMode is not
                // read here.
                if (File.Exists(AppContext.ApplicationPath + "//EMRURL.txt"))
                {
                    IsURLAvailable = true;
                    url = "http://redemption-test.example/emrurl/emrurl.html?v=1";
                }
                else
                {
                    // Asks the integrator for a coupon URL using the customer's details and the
                    // bill's net amount, then logs the call through the invoice.
                    IsURLAvailable = _EMRIntegrator.GetCouponRedemptionURL(_invoice.GUID, _invoice.Customer.Mobile,
                        _invoice.Customer.ISDCode, _invoice.Customer.MembershipNumber, _invoice.Customer.IsEmployee, 
                        _invoice.NetAmt, _logAPITransaction, out url, out errorMessage);
                    _invoice.InsertEMRAPITransactionLog(_logAPITransaction);
                }

                if (IsURLAvailable)
                {
                    GSLBrowser p = new GSLBrowser();
                    p.ShowURL(url);
                    Logger.LogToFile("Going to parse response from EMR");

                    // An empty browser response skips Redeem, and the browser is still unloaded.
                    if (!string.IsNullOrEmpty(p.RedemptionResponse))
                    {
                        Redeem(p.RedemptionResponse);
                        p.UnloadBrowser();
                    }
                    else
                    {
                        p.UnloadBrowser();
                        return;
                    }
                }
                else
                {
                    // Without a URL the cashier sees the connectivity message and the integrator's
                    // reason goes to the log.
                    WindowsHelper.ShowMessage("Tordarix EMR - Error \n\nProcessing response against your request failed. \n\rReason:\n"
                                         + "1. Your internet connection is down.\n"
                                         + "2. Antivrus/firewall rules might be " +
                                           " blocking internet connectivity.\n"
                                         + "3. The server is un-reachable.", MessageBoxIcon.Stop, MessageBoxButtons.OK);
                    Logger.LogToFile("Could not open the Third Party website. \n\rReason: " + errorMessage);
                    return;
                }
            }
            catch (Exception ex)
            {
                WindowsHelper.ShowMessage("Tordarix EMR - Error \n\nProcessing response against your request failed. \n\rReason:\n"
                                          + "1. Your internet connection is down.\n"
                                          + "2. Antivrus/firewall rules might be " +
                                            " blocking internet connectivity.\n"
                                          + "3. The server is un-reachable.", MessageBoxIcon.Stop, MessageBoxButtons.OK);
                Logger.LogToFile(errorMsg);
            }
        }
        #endregion
    }
}
