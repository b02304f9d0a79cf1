/*
 * Writes one point-of-sale bill header row by calling the stored procedure spPOSBillIns and
 * returns the integer id the procedure hands back. The single method builds a stored-procedure
 * command on POSDB and binds every argument as a named input parameter. Text values pass through
 * CLRToDBValueConverter.ConvertString first, while numbers and dates are bound as given. One Int32
 * output parameter is then added, the command is run once, and the output value is parsed into the
 * return value. The command is local to the call, so nothing is shared between calls.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using VeldeBex;
using VeldeBex.Core;

namespace IXLEDEX.POS.Invoice.DataAccess.SQL
{
    public partial class InvoiceDataAccess : DataAccessBaseSQL, IInvoiceDataAccess
    {
        /// <summary>
        /// Returns the value the procedure places in its NewId output parameter. The method does no
        /// validation of its own: any rule on amounts, dates or identifiers is left to the stored
        /// procedure. Several parameters are bound under different database names, such as
        /// SaleAmount to SaleAmt, currentPromotionSuspensionLevel to PromoCleared and
        /// customerMobileNo to RedMobileNumber. Callers should match arguments by position and
        /// meaning, not by the database column name.
        /// </summary>
        public int InsertPOSBill(String BillNo, DateTime BillDate, Int32 POSSessionId,
                    Int32 TerminalId, String CustomerId,
                    String LPCardNo, Int32 StockPointId, String Remarks, Int32 NoOfPrints,
                    String MDiscountId, String MDiscountDesc, String MDiscountProcess, 
                    decimal? MRPAmt, decimal? BasicAmt, decimal? PromoAmt,
                    decimal SaleAmount, decimal ReturnAmount,decimal GrossAmt,
                    decimal? IDiscountAmt, decimal? MDiscountAmt, decimal? LPDiscountAmt, decimal? LPPointsEarned,
                    String LPDiscountBenefitId, String LPDiscountBenefitDetailId,
                    String LPDiscountBenefit, String LPPointBenefitId, String LPPointBenefitDetailId,
                    String LPPointBenefit, decimal DiscountAmt, decimal NetAmt,
                    decimal ChargeAmt, decimal NetPayable, decimal RoundOff, decimal ExTaxAmt,
                    string promoCode, string promoNo, string promoName,
                    DateTime? promoStartDate, DateTime? promoEndDate,
                    DateTime? promoStartTime, DateTime? promoEndTime,
                    string promoAdvtMedia, decimal? slabRangeFrom,
                    decimal? slabRangeTo, string promoBenefit, string currentPromotionSuspensionLevel,
                    String UDFString1, String UDFString2, String UDFString3, String UDFString4,
                    String UDFString5, String UDFString6, String UDFString7, String UDFString8,
                    String UDFString9, String UDFString10, Int32? UDFNUM01, Int32? UDFNUM02,
                    Int32? UDFNUM03, Int32? UDFNUM04, Int32? UDFNUM05, DateTime? UDFDATE01,
                    DateTime? UDFDATE02, DateTime? UDFDATE03, DateTime? UDFDATE04, DateTime? UDFDATE05,
                    decimal? redeemedPoint, 
                    int CreatorId, DateTime CreatedOn,
                    String POSMode, string RoundBasis, decimal? RoundMultiples, int? RoundLimit,
                    string TpCRMCustomerName, long? TpCRMCustomerMobile, string TpCRMRefNumber,
                    string TpCRMRedType, decimal? TpCRMRedFactor, string TpCRMDiscValidationCode,
                    string TpCRMCouponType, string TpCRMCouponCode, String TPLoyaltyProvider,
                    Int32? OTPCode, String customerMobileNo, Int32? OTPAuthorizedBy, Int32? couponOfferId, string customerPANNo, Int32 allowCreditSale, string GUID, string tradeGroupId, string ownerGSTIN, string ownerGSTINStateCode, string customerGSTIN, string customerGSTINStateCode, int docSchemeId, decimal? maxDiscAmt, decimal? discApplMinBillValue)
        {
            // Every parameter name below must match a parameter declared by this procedure.
            // Renaming one here without changing the procedure makes the call fail when it runs.
            String procedureName = "spPOSBillIns";
            DbCommand dbCommand;
            // Starts at zero but is always overwritten from the output parameter before it is
            // returned.
            int NewId = 0;
            
            // Creates a fresh command for each call, so parameters from an earlier bill never
            // carry over to this one.
            dbCommand = POSDB.GetStoredProcCommand(procedureName);

            // Bill number, date, session, terminal and stock point are non-nullable arguments, so
            // these are always bound with a concrete value.
            POSDB.AddInParameter(dbCommand, "BillNo", DbType.String, BillNo);
            POSDB.AddInParameter(dbCommand, "BillDate", DbType.DateTime, BillDate);
            POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, POSSessionId);
            POSDB.AddInParameter(dbCommand, "TerminalId", DbType.Int32, TerminalId);
            // Every string argument goes through ConvertString before it is bound. A new string
            // parameter should be added the same way, so it gets the same conversion as the
            // others.
            POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(CustomerId));
            POSDB.AddInParameter(dbCommand, "LPCardNo", DbType.String, CLRToDBValueConverter.ConvertString(LPCardNo));
            POSDB.AddInParameter(dbCommand, "StockPointId", DbType.Int32, StockPointId);
            POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(Remarks));
            POSDB.AddInParameter(dbCommand, "NoOfPrints", DbType.Int32, NoOfPrints);
            POSDB.AddInParameter(dbCommand, "MDiscountId", DbType.String, CLRToDBValueConverter.ConvertString(MDiscountId));
            POSDB.AddInParameter(dbCommand, "MDiscountDesc", DbType.String, CLRToDBValueConverter.ConvertString(MDiscountDesc));
            POSDB.AddInParameter(dbCommand, "MDiscountProcess", DbType.String, CLRToDBValueConverter.ConvertString(MDiscountProcess));
            // The nullable amounts (MRP, basic, promo, item, manual and loyalty discounts) are
            // bound directly, with no conversion step like the one used for strings.
            POSDB.AddInParameter(dbCommand, "MRPAmt", DbType.Decimal, MRPAmt);
            POSDB.AddInParameter(dbCommand, "BasicAmt", DbType.Decimal, BasicAmt);
            POSDB.AddInParameter(dbCommand, "PromoAmt", DbType.Decimal, PromoAmt);
            // The parameter names here differ from the C# names: SaleAmount is sent as SaleAmt and
            // ReturnAmount as ReturnAmt.
            POSDB.AddInParameter(dbCommand, "SaleAmt", DbType.Decimal, SaleAmount);
            POSDB.AddInParameter(dbCommand, "ReturnAmt", DbType.Decimal, ReturnAmount);
            POSDB.AddInParameter(dbCommand, "GrossAmt", DbType.Decimal, GrossAmt);
            POSDB.AddInParameter(dbCommand, "IDiscountAmt", DbType.Decimal, IDiscountAmt);
            POSDB.AddInParameter(dbCommand, "MDiscountAmt", DbType.Decimal, MDiscountAmt);
            POSDB.AddInParameter(dbCommand, "LPDiscountAmt", DbType.Decimal, LPDiscountAmt);
            POSDB.AddInParameter(dbCommand, "LPPointsEarned", DbType.Decimal, LPPointsEarned);
            POSDB.AddInParameter(dbCommand, "LPDiscountBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(LPDiscountBenefitId));
            POSDB.AddInParameter(dbCommand, "LPDiscountBenefitDetailId", DbType.String, CLRToDBValueConverter.ConvertString(LPDiscountBenefitDetailId));
            POSDB.AddInParameter(dbCommand, "LPDiscountBenefit", DbType.String, CLRToDBValueConverter.ConvertString(LPDiscountBenefit));
            POSDB.AddInParameter(dbCommand, "LPPointBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(LPPointBenefitId));
            POSDB.AddInParameter(dbCommand, "LPPointBenefitDetailId", DbType.String, CLRToDBValueConverter.ConvertString(LPPointBenefitDetailId));
            POSDB.AddInParameter(dbCommand, "LPPointBenefit", DbType.String, CLRToDBValueConverter.ConvertString(LPPointBenefit));
            // The totals from DiscountAmt through RoundOff are non-nullable decimals, so a bill
            // always carries a concrete value for each of them, even if that value is zero.
            POSDB.AddInParameter(dbCommand, "DiscountAmt", DbType.Decimal, DiscountAmt);
            POSDB.AddInParameter(dbCommand, "NetAmt", DbType.Decimal, NetAmt);
            POSDB.AddInParameter(dbCommand, "ChargeAmt", DbType.Decimal, ChargeAmt);
            POSDB.AddInParameter(dbCommand, "NetPayable", DbType.Decimal, NetPayable);
            POSDB.AddInParameter(dbCommand, "RoundOff", DbType.Decimal, RoundOff);
            // These promotion fields describe one applied promotion: its code, number, name,
            // validity window, advertising medium, slab range and benefit.
            POSDB.AddInParameter(dbCommand, "PromoCode", DbType.String, CLRToDBValueConverter.ConvertString(promoCode));
            POSDB.AddInParameter(dbCommand, "PromoNo", DbType.String, CLRToDBValueConverter.ConvertString(promoNo));
            POSDB.AddInParameter(dbCommand, "PromoName", DbType.String, CLRToDBValueConverter.ConvertString(promoName));
            // Promotion start and end dates are bound as DbType.Date, which keeps only the
            // calendar day. The start and end times on the next lines use DbType.DateTime, so
            // their time of day is kept.
            POSDB.AddInParameter(dbCommand, "PromoStartDate", DbType.Date, promoStartDate);
            POSDB.AddInParameter(dbCommand, "PromoEndDate", DbType.Date, promoEndDate);
            POSDB.AddInParameter(dbCommand, "PromoStartTime", DbType.DateTime, promoStartTime);
            POSDB.AddInParameter(dbCommand, "PromoEndTime", DbType.DateTime, promoEndTime);
            POSDB.AddInParameter(dbCommand, "PromoAdvtMedia", DbType.String, CLRToDBValueConverter.ConvertString(promoAdvtMedia));
            POSDB.AddInParameter(dbCommand, "PromoSlabRangeFrom", DbType.Decimal, slabRangeFrom);
            POSDB.AddInParameter(dbCommand, "PromoSlabRangeTo", DbType.Decimal, slabRangeTo);
            POSDB.AddInParameter(dbCommand, "PromoBenefit", DbType.String, CLRToDBValueConverter.ConvertString(promoBenefit));
            // The suspension-level text is stored under the procedure parameter PromoCleared.
            POSDB.AddInParameter(dbCommand, "PromoCleared", DbType.String, CLRToDBValueConverter.ConvertString(currentPromotionSuspensionLevel));
            // ExTaxAmt is bound here, after the promotion block, even though it sits with the
            // amounts in the signature. With named parameters the order of binding does not
            // matter.
            POSDB.AddInParameter(dbCommand, "ExTaxAmt", DbType.Decimal, ExTaxAmt);
            // Redeemed loyalty points go in as a nullable decimal, so fractional points can be
            // recorded.
            POSDB.AddInParameter(dbCommand, "LPRedeemedPoints", DbType.Decimal, redeemedPoint);
            // Creator id and creation time are taken from the caller, not generated here, so the
            // caller decides the timestamp written to the row.
            POSDB.AddInParameter(dbCommand, "CreatedById", DbType.Int32, CreatorId);
            POSDB.AddInParameter(dbCommand, "CreatedOn", DbType.DateTime, CreatedOn);

            // Ten free-form text slots, five integer slots and five date slots follow. Each is
            // passed through unchanged apart from the string conversion.
            POSDB.AddInParameter(dbCommand, "UDFString1", DbType.String, CLRToDBValueConverter.ConvertString(UDFString1));
            POSDB.AddInParameter(dbCommand, "UDFString2", DbType.String, CLRToDBValueConverter.ConvertString(UDFString2));
            POSDB.AddInParameter(dbCommand, "UDFString3", DbType.String, CLRToDBValueConverter.ConvertString(UDFString3));
            POSDB.AddInParameter(dbCommand, "UDFString4", DbType.String, CLRToDBValueConverter.ConvertString(UDFString4));
            POSDB.AddInParameter(dbCommand, "UDFString5", DbType.String, CLRToDBValueConverter.ConvertString(UDFString5));
            POSDB.AddInParameter(dbCommand, "UDFString6", DbType.String, CLRToDBValueConverter.ConvertString(UDFString6));
            POSDB.AddInParameter(dbCommand, "UDFString7", DbType.String, CLRToDBValueConverter.ConvertString(UDFString7));
            POSDB.AddInParameter(dbCommand, "UDFString8", DbType.String, CLRToDBValueConverter.ConvertString(UDFString8));
            POSDB.AddInParameter(dbCommand, "UDFString9", DbType.String, CLRToDBValueConverter.ConvertString(UDFString9));
            POSDB.AddInParameter(dbCommand, "UDFString10", DbType.String, CLRToDBValueConverter.ConvertString(UDFString10));
            // The numeric slots are nullable Int32, so a value that needs more than 32 bits cannot
            // be stored here.
            POSDB.AddInParameter(dbCommand, "UDFNUM01", DbType.Int32, UDFNUM01);
            POSDB.AddInParameter(dbCommand, "UDFNUM02", DbType.Int32, UDFNUM02);
            POSDB.AddInParameter(dbCommand, "UDFNUM03", DbType.Int32, UDFNUM03);
            POSDB.AddInParameter(dbCommand, "UDFNUM04", DbType.Int32, UDFNUM04);
            POSDB.AddInParameter(dbCommand, "UDFNUM05", DbType.Int32, UDFNUM05);
            // The date slots are bound as DbType.DateTime, so their time of day is kept, unlike
            // PromoStartDate and PromoEndDate.
            POSDB.AddInParameter(dbCommand, "UDFDATE01", DbType.DateTime, UDFDATE01);
            POSDB.AddInParameter(dbCommand, "UDFDATE02", DbType.DateTime, UDFDATE02);
            POSDB.AddInParameter(dbCommand, "UDFDATE03", DbType.DateTime, UDFDATE03);
            POSDB.AddInParameter(dbCommand, "UDFDATE04", DbType.DateTime, UDFDATE04);
            POSDB.AddInParameter(dbCommand, "UDFDATE05", DbType.DateTime, UDFDATE05);
            // These values hold the POS mode and the rounding settings that go with the RoundOff
            // amount bound above.
            POSDB.AddInParameter(dbCommand, "POSMode", DbType.String, CLRToDBValueConverter.ConvertString(POSMode));
            POSDB.AddInParameter(dbCommand, "RoundBasis", DbType.String, CLRToDBValueConverter.ConvertString(RoundBasis));
            POSDB.AddInParameter(dbCommand, "RoundMultiples", DbType.Decimal, RoundMultiples);
            POSDB.AddInParameter(dbCommand, "RoundLimit", DbType.Int32, RoundLimit);

            // This block records third-party CRM and loyalty details, such as the customer,
            // reference number, redemption type and factor, validation code and coupon.
            POSDB.AddInParameter(dbCommand, "TpCRMCustomerName", DbType.String, CLRToDBValueConverter.ConvertString(TpCRMCustomerName));
            // The mobile number is bound as Int64. A ten-digit value such as 9876543210 exceeds
            // the Int32 maximum of 2,147,483,647, so Int32 could not hold it.
            POSDB.AddInParameter(dbCommand, "TpCRMCustomerMobile", DbType.Int64, TpCRMCustomerMobile);
            POSDB.AddInParameter(dbCommand, "TpCRMRefNumber", DbType.String, CLRToDBValueConverter.ConvertString(TpCRMRefNumber));
            POSDB.AddInParameter(dbCommand, "TpCRMRedType", DbType.String, CLRToDBValueConverter.ConvertString(TpCRMRedType));
            POSDB.AddInParameter(dbCommand, "TpCRMRedFactor", DbType.Decimal, TpCRMRedFactor);
            POSDB.AddInParameter(dbCommand, "TpCRMDiscValidationCode", DbType.String, CLRToDBValueConverter.ConvertString(TpCRMDiscValidationCode));
            POSDB.AddInParameter(dbCommand, "TpCRMCouponType", DbType.String, CLRToDBValueConverter.ConvertString(TpCRMCouponType));
            POSDB.AddInParameter(dbCommand, "TpCRMCouponCode", DbType.String, CLRToDBValueConverter.ConvertString(TpCRMCouponCode));
            POSDB.AddInParameter(dbCommand, "TPLoyaltyProvider", DbType.String, CLRToDBValueConverter.ConvertString(TPLoyaltyProvider));
            POSDB.AddInParameter(dbCommand, "OTPCode", DbType.Int32, OTPCode);
            // The customer mobile number arrives as a string and is stored as RedMobileNumber,
            // separate from the Int64 TpCRMCustomerMobile above.
            POSDB.AddInParameter(dbCommand, "RedMobileNumber", DbType.String, CLRToDBValueConverter.ConvertString(customerMobileNo));
            POSDB.AddInParameter(dbCommand, "OTPAuthorCode", DbType.Int32, OTPAuthorizedBy);
            POSDB.AddInParameter(dbCommand, "CouponOfferId", DbType.Int32, couponOfferId);
            POSDB.AddInParameter(dbCommand, "CustomerPANNo", DbType.String, CLRToDBValueConverter.ConvertString(customerPANNo));
            // The credit-sale flag is sent as an Int32, not a boolean, so the value is passed on
            // exactly as the caller gives it.
            POSDB.AddInParameter(dbCommand, "AllowCreditSale", DbType.Int32, allowCreditSale);
            POSDB.AddInParameter(dbCommand, "GUID", DbType.String, CLRToDBValueConverter.ConvertString(GUID));
            POSDB.AddInParameter(dbCommand, "TradeGroupID", DbType.String, CLRToDBValueConverter.ConvertString(tradeGroupId));
            // The GSTIN numbers and state codes of the bill owner and the customer are bound as
            // text. Their format is checked by neither this code nor ConvertString.
            POSDB.AddInParameter(dbCommand, "OwnerGSTINNo", DbType.String, CLRToDBValueConverter.ConvertString(ownerGSTIN));
            POSDB.AddInParameter(dbCommand, "OwnerGSTINStateCode", DbType.String, CLRToDBValueConverter.ConvertString(ownerGSTINStateCode));
            POSDB.AddInParameter(dbCommand, "CpGSTINNo", DbType.String, CLRToDBValueConverter.ConvertString(customerGSTIN));
            POSDB.AddInParameter(dbCommand, "CpGSTStateCode", DbType.String, CLRToDBValueConverter.ConvertString(customerGSTINStateCode));
            POSDB.AddInParameter(dbCommand, "DocSchemeId", DbType.String, docSchemeId);
            // The maximum discount and the minimum bill value for the discount are nullable, so a
            // bill without those limits can still be inserted.
            POSDB.AddInParameter(dbCommand, "MaxDiscAmt", DbType.Decimal, maxDiscAmt);
            POSDB.AddInParameter(dbCommand, "DiscApplMinBillValue", DbType.Decimal, discApplMinBillValue);
             
            // Declares the Int32 output parameter that the procedure fills with the new bill's id.
            // It has to be added before execution for the value to be readable afterwards.
            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
            // Runs the procedure once. Any database error propagates to the caller as an
            // exception, and NewId is then never read.
            POSDB.ExecuteNonQuery(dbCommand);
            // The output value is turned into text and parsed back into an int. For example, a
            // returned 42 becomes "42" and then 42. If the value's text is not a valid integer,
            // int.Parse throws FormatException after the procedure has already run, so the row may
            // exist even though no id reaches the caller.
            NewId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());
            // The returned id is the only link between this header row and any data the caller
            // writes next. Callers need it before writing anything that refers to this bill.
            return NewId;
        }
    }
}
