namespace IXLEDEX.Common
{
    /// <summary>
    /// A coupon accepted from EasyRewardz for the current bill, kept in the "ERCoupon" app
    /// setting, with the discount worked out for the bill.
    /// </summary>
    public class EasyRewardzCoupon
    {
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
    }

    /// <summary>The EasyRewardz offer behind a coupon.</summary>
    public class EasyRewardzCouponOffer
    {
        public string CouponOfferId { get; set; }
        public string Description { get; set; }
        public decimal? MinimumRedemptionValue { get; set; }
        public int AllowOnPromoItems { get; set; }
    }
}
