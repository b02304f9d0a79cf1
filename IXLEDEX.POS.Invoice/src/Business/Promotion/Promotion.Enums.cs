/*
 * Names the fixed value sets the promotion code works with: benefit and pricing kinds, buy methods
 * and factors, pools, price and value bases, scopes, targets, and item sale or return states. Each
 * member without an explicit value is one more than the member before it, starting at zero, so
 * inserting a member shifts every later value.
 */
namespace IXLEDEX.POS.Invoice.Business.Promotion
{
    public enum BenefitTypes
    {
        FlatDiscountDiscountedPrice,
        FlatDiscountFixedPrice,
        GetXFromBuyPool,
        GetXFromGetPool,
        MemoLevelDiscount,
        GetXRewardsFromGetPool
    }

    public enum BenefittedPricingTypes
    {
        Discount,
        FixedPrice,
        Rewards
    }

    public enum BuyFactorType
    {
        SpecificQty,
        AnyQty,
        Ratio,
        None
    }

    public enum ItemSaleReturnStates
    {
        ReturnAdhoc,
        ReturnAgainstBill,
        Sale
    }

    public enum PoolTypes
    {
        Assorted,
        Combo
    }

    public enum PriceBasisTypes
    {
        ItemMRP,
        ItemRSP,
        ItemBasic,
        BillIGrossSum,
        BillNet
    }

    public enum PromoInfoUpdateTarget
    {
        BuyItems,
        GetItems
    }

    public enum PromoStatusTypes
    {
        Open,
        Closed
    }

    public enum PromotionActivationScopes
    {
        Daily,
        Hourly
    }

    public enum PromotionBuyMethods
    {
        AnyQuantity,
        QuantityBasedSimple,
        QuantityBasedSlab,
        ValueBasedSlab
    }

    public enum PromotionScopes
    {
        ItemLevel,
        BillLevel,
        /// <summary>
        /// Both is 2, while Item and Bill alias 0 and 1, so Both is not ItemLevel | BillLevel,
        /// which is 1.
        /// </summary>
        Both,
        Item = ItemLevel,
        Bill = BillLevel,
        /// <summary>Item level, as the delivery slip summary's promotion clear names it.</summary>
        PromotionsForItemHavingNoManualDiscount = ItemLevel
    }

    public enum PromotionTargetTypes
    {
        Bill,
        Item
    }

    public enum ValueBasisTypes
    {
        Percentage,
        Amount
    }

    public enum ValueTargets
    {
        Each,
        Combined,
        /// <summary>
        /// AllItems is an alias of Combined, value 1.
        /// </summary>
        AllItems = Combined
    }
}
