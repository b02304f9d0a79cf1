namespace IXLEDEX.Common
{
    /// <summary>
    /// A coupon accepted from EasyRewardz for the current bill, kept in the "ERCoupon" app
    /// setting, with the discount worked out for the bill.
    /// </summary>
    public class EasyRewardzCoupon
    {
        /// <summary>
        /// The coupon as EasyRewardz validated it: its activity id is the request the later coupon
        /// calls go by, maxDiscountCapping the most it may discount.
        /// </summary>
        public EasyRewardzCoupon(string couponCode, int allowRedemption, string activityId, int minRedemptionValue, int allowAggregateRedemption,
            string couponDiscountType, decimal couponDiscountValue, string posPromo, bool isAssortment, EasyRewardzCouponOffer erCouponOffer,
            decimal maxDiscountCapping)
        {
            CouponCode = couponCode;
            AllowRedemption = allowRedemption;
            RequestId = activityId;
            MinRedemptionValue = minRedemptionValue;
            AllowAggregateRedemption = allowAggregateRedemption;
            CouponDiscountType = couponDiscountType;
            CouponDiscountValue = couponDiscountValue;
            POSPromo = posPromo;
            IsAssortment = isAssortment;
            ERCouponOffer = erCouponOffer;
            MaxValue = maxDiscountCapping;
        }

        public string CouponCode { get; set; }
        public EasyRewardzCouponOffer ERCouponOffer { get; set; }
        /// <summary>"P" percent or "A" amount.</summary>
        public string CouponDiscountType { get; set; }
        public decimal CouponDiscountValue { get; set; }
        public decimal MaxValue { get; set; }
        /// <summary>The store's offer code for the coupon.</summary>
        public string POSPromo { get; set; }

        public decimal MatchingItemIGrossValue { get; set; }
        public decimal CouponDiscountActualAppliedValue { get; set; }
        public bool IsDiscountApplied { get; set; }
        public string DiscountNotAppliedReason { get; set; }

        /// <summary>1 when EasyRewardz lets the bill also accrue points, 0 when not.</summary>
        public int AllowAccrual { get; set; }
        /// <summary>1 when EasyRewardz lets the bill also redeem points, 0 when not.</summary>
        public int AllowRedemption { get; set; }
        /// <summary>1 when the coupon needs the customer's OTP before its discount applies.</summary>
        public int OTPRequired { get; set; }
        public string OTP { get; set; }
        public ERCouponOTPValidationStates OTPValidationState { get; set; }
        public string RequestId { get; set; }
        public int MinRedemptionValue { get; set; }
        /// <summary>1 when EasyRewardz lets the coupon join other redemptions, 0 when not.</summary>
        public int AllowAggregateRedemption { get; set; }
        /// <summary>True when the store's offer for the coupon names item assortments.</summary>
        public bool IsAssortment { get; set; }
    }

    /// <summary>Whether the customer's OTP for a coupon was checked by EasyRewardz; unset until checked.</summary>
    public enum ERCouponOTPValidationStates
    {
        Passed = 1,
        Failed = 2
    }

    /// <summary>The EasyRewardz offer behind a coupon.</summary>
    public class EasyRewardzCouponOffer
    {
        public string CouponOfferId { get; set; }
        public string Description { get; set; }
        public decimal? MinimumRedemptionValue { get; set; }
        public int AllowOnPromoItems { get; set; }
        public int IsExtinct { get; set; }
        public string IssueType { get; set; }
        public string Name { get; set; }
        public string Shortcode { get; set; }
    }
}
