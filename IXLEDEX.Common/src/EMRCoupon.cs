/*
 * Holds a loyalty coupon as the partner sent it, together with the store's offer setup for that
 * coupon. The constructor copies every argument into the property of the same name. Four result
 * properties (IsDiscountApplied, DiscountNotAppliedReason, MatchingItemIGrossValue,
 * CouponDiscountActualAppliedValue) are left out of the constructor. They start as false, null, 0
 * and 0, and are filled once the discount for the bill has been worked out.
 */
namespace IXLEDEX.Common
{
    /// <summary>
    /// A coupon accepted from the loyalty partner for the current bill, kept in the "EMRCoupon"
    /// app setting, with the discount worked out for the bill.
    /// </summary>
    public class EMRCoupon
    {
        /// <summary>
        /// The constructor does no checking: null strings, null offer and null nullable values are
        /// stored as given, and each one stays the caller's to check before use.
        /// </summary>
        public EMRCoupon(string referenceNo, string couponCode, int? isValid, EMRCouponOffer offer, int? basis,
            decimal couponDiscountValue, decimal? minPurchaseValue, decimal? maxValue, int? allowAccrual,
            int? allowRedemptionOnPromoItem, string couponDiscountType, string posPromo, int? allowRedemption,
            bool hasAssortments, string guid, string isdCode, string mobile, int isEmployee,
            bool allowCouponRedemptionBeforeBillSave)
        {
            ReferenceNo = referenceNo;
            CouponCode = couponCode;
            IsValid = isValid;
            EMRCouponOffer = offer;
            Basis = basis;
            CouponDiscountValue = couponDiscountValue;
            MinPurchaseValue = minPurchaseValue;
            MaxValue = maxValue;
            AllowAccrual = allowAccrual;
            AllowRedemptionOnPromoItem = allowRedemptionOnPromoItem;
            CouponDiscountType = couponDiscountType;
            POSPromo = posPromo;
            AllowRedemption = allowRedemption;
            HasAssortments = hasAssortments;
            GUID = guid;
            ISDCode = isdCode;
            Mobile = mobile;
            IsEmployee = isEmployee;
            AllowCouponRedemptionBeforeBillSave = allowCouponRedemptionBeforeBillSave;
        }

        public string ReferenceNo { get; set; }
        public string CouponCode { get; set; }
        /// <summary>
        /// These flags are nullable ints, so a missing value (null) stays distinct from an explicit
        /// 0.
        /// </summary>
        public int? IsValid { get; set; }
        public EMRCouponOffer EMRCouponOffer { get; set; }
        /// <summary>0 percent, 1 or 2 amount.</summary>
        public int? Basis { get; set; }
        /// <summary>"P" percent or "A" amount.</summary>
        public string CouponDiscountType { get; set; }
        /// <summary>
        /// Unlike MinPurchaseValue and MaxValue, the discount value cannot be null; a coupon
        /// without one holds 0.
        /// </summary>
        public decimal CouponDiscountValue { get; set; }
        public decimal? MinPurchaseValue { get; set; }
        public decimal? MaxValue { get; set; }
        public int? AllowAccrual { get; set; }
        /// <summary>
        /// Alongside AllowRedemption, AllowCouponRedemptionBeforeBillSave is a plain bool and is
        /// always set by the constructor.
        /// </summary>
        public int? AllowRedemption { get; set; }
        public int? AllowRedemptionOnPromoItem { get; set; }
        /// <summary>The store's offer code for the coupon; empty when the partner sent none.</summary>
        public string POSPromo { get; set; }
        public bool HasAssortments { get; set; }
        public string GUID { get; set; }
        public string ISDCode { get; set; }
        public string Mobile { get; set; }
        public int IsEmployee { get; set; }
        public bool AllowCouponRedemptionBeforeBillSave { get; set; }

        /// <summary>
        /// These four properties hold the outcome for the bill rather than partner data.
        /// DiscountNotAppliedReason carries the explanation when IsDiscountApplied is false.
        /// </summary>
        public bool IsDiscountApplied { get; set; }
        public string DiscountNotAppliedReason { get; set; }
        public decimal MatchingItemIGrossValue { get; set; }
        public decimal CouponDiscountActualAppliedValue { get; set; }
    }

    /// <summary>
    /// The store's setup of a coupon offer (by its code).
    /// </summary>
    public class EMRCouponOffer
    {
        public string CouponOfferId { get; set; }
        public string Name { get; set; }
        public string Shortcode { get; set; }
        public string Description { get; set; }
        public string IssueType { get; set; }
        /// <summary>
        /// AllowOnPromoItems and IsExtinct are ints here, while the coupon's matching flags are
        /// nullable ints, so the two cannot be compared directly without handling null.
        /// </summary>
        public int AllowOnPromoItems { get; set; }
        public int IsExtinct { get; set; }
        /// <summary>
        /// This is the only nullable member of the offer; null means the offer sets no minimum.
        /// </summary>
        public decimal? MinimumRedemptionValue { get; set; }
    }
}
