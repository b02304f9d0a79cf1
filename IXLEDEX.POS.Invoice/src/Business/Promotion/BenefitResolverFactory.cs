/*
 * Builds the BenefitResolver for one promo slab row. It reads the slab's columns and maps the
 * discount type letter to either a Discount (amount or percentage with a price basis) or a
 * FixedPrice. It then maps the benefit code, read differently for bill-level and item-level
 * promotions, to a BenefitTypes value. From that type and the pricing kind it picks the concrete
 * resolver class. Last, it copies the raw slab values onto the resolver's public properties.
 */
using System.Data.SqlTypes;
using System.Linq;
using Microsoft.Practices.Unity;

using VeldeBex;

using IXLEDEX.POS.Invoice.DataAccess;

namespace IXLEDEX.POS.Invoice.Business.Promotion
{
    public static class BenefitResolverFactory
    {
        /// <summary>
        /// Resolved once through the Unity container when the class is first used; a failed
        /// resolution there surfaces as a type initialization error on first use of the factory.
        /// </summary>
        private static IInvoiceDataAccess _DAL;
        static BenefitResolverFactory()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IInvoiceDataAccess>();
        }
        /* assumption: row will be a row from promo slabs table */
        public static BenefitResolver GetBenefitResolver(PromotionInfo itemPromo,POSBillItemCollection.PromoSlabRow promoSlab)
        {   
            #region variable declarations

            int benefitCode;
            string benefitName;
            decimal? discountFactor;
            string discountPriceBasis;
            decimal? slabRangeFrom;
            decimal? slabRangeTo;
            string discountType;

            Assortment benefitPool = null;
            PriceBasisTypes discountPriceBasisType = PriceBasisTypes.ItemMRP;
            ValueTargets fixedPriceTarget = ValueTargets.Each;
            Discount discountInfo = new Discount(ValueBasisTypes.Percentage, PriceBasisTypes.ItemMRP, decimal.Zero);
            FixedPrice fixedPrice = new FixedPrice(ValueTargets.Each, decimal.Zero);
            BenefitTypes memoBenefitType = BenefitTypes.FlatDiscountDiscountedPrice;
            BenefittedPricingTypes benefittedPricingType = BenefittedPricingTypes.Discount;
            PriceSortingInfo priceSortingInfo = new PriceSortingInfo("RSP", SortOrders.Ascending);

            #endregion
            //read the update the slab into concrete variables
            benefitCode = DBValueToCLRConverter.ToInt(promoSlab["GetBenefitCode"],0);
            // Text columns fall back to "" and the numeric ones to null, so a missing discount
            // type matches none of the letter branches below.
            benefitName = DBValueToCLRConverter.ToString(promoSlab["GetBenefitName"], "");
            discountType = DBValueToCLRConverter.ToString(promoSlab["DiscountType"], "");
            string getMethod = DBValueToCLRConverter.ToString(promoSlab["GetMethod"], "");
            string getAssortmentId = DBValueToCLRConverter.ToString(promoSlab["GetAssortmentId"], "");
            discountFactor = DBValueToCLRConverter.ToNullableDecimal(promoSlab["DiscountFactor"]);
            discountPriceBasis = DBValueToCLRConverter.ToString(promoSlab["DiscountPriceBasis"], "");
            decimal? getFactor = DBValueToCLRConverter.ToNullableDecimal(promoSlab["GetFactor"]);
            slabRangeFrom = DBValueToCLRConverter.ToNullableDecimal(promoSlab["SlabRangeFrom"]);
            slabRangeTo = DBValueToCLRConverter.ToNullableDecimal(promoSlab["SlabRangeTo"]);
         
            // "A" and "P" share the same price-basis letter mapping and differ only in the value
            // basis given to Discount.
            if (discountType == "A")        //Amount Based Discount
            {
                benefittedPricingType = BenefittedPricingTypes.Discount;
                #region discount price basis conversion

                // A basis letter not listed here keeps the default ItemMRP.
                switch (discountPriceBasis)
                {
                    case "M":
                        discountPriceBasisType = PriceBasisTypes.ItemMRP;
                        break;
                    case "R":
                        discountPriceBasisType = PriceBasisTypes.ItemRSP;
                        break;
                    case "B":
                        discountPriceBasisType = PriceBasisTypes.ItemBasic;
                        break;
                    case "I":
                        discountPriceBasisType = PriceBasisTypes.BillIGrossSum;
                        break;
                    case "N":
                        discountPriceBasisType = PriceBasisTypes.BillNet;
                        break;
                }

                #endregion
                // DiscountFactor must be present for types A, P and F; Value on a null nullable
                // throws InvalidOperationException.
                discountInfo = new Discount(ValueBasisTypes.Amount, discountPriceBasisType, discountFactor.Value);
            }
            else if (discountType == "P")   // %tage discount
            {
                benefittedPricingType = BenefittedPricingTypes.Discount;
                #region discount price basis conversion

                switch (discountPriceBasis)
                {
                    case "M":
                        discountPriceBasisType = PriceBasisTypes.ItemMRP;
                        break;
                    case "R":
                        discountPriceBasisType = PriceBasisTypes.ItemRSP;
                        break;
                    case "B":
                        discountPriceBasisType = PriceBasisTypes.ItemBasic;
                        break;
                    case "I":
                        discountPriceBasisType = PriceBasisTypes.BillIGrossSum;
                        break;
                    case "N":
                        discountPriceBasisType = PriceBasisTypes.BillNet;
                        break;
                }

                #endregion
                discountInfo = new Discount(ValueBasisTypes.Percentage, discountPriceBasisType, discountFactor.Value);
            }
            else if (discountType == "F")   // Fixed Price
            {
                benefittedPricingType = BenefittedPricingTypes.FixedPrice;
                // Basis "A" means one fixed price for all items together; any other letter means a
                // fixed price for each item.
                fixedPriceTarget = discountPriceBasis == "A" ? ValueTargets.AllItems : ValueTargets.Each;
                fixedPrice = new FixedPrice(fixedPriceTarget, discountFactor.Value);
            }

            // Bill-level codes: 3 is get X quantity from the get pool, 4 is get X rewards, and any
            // other code is a memo-level discount.
            if (itemPromo.PromoTarget == PromotionTargetTypes.Bill)
            {
                if (benefitCode == 3)     // Get X Qty from Pool (Memo Level)
                {
                    memoBenefitType = BenefitTypes.GetXFromGetPool;
                    benefitPool = Assortment.Get(getAssortmentId);
                }
                else if (benefitCode == 4)      //Get X Rewards
                {
                    memoBenefitType = BenefitTypes.GetXRewardsFromGetPool;
                    benefitPool = Assortment.Get(getAssortmentId);
                }

                else  //discount - memo level
                {
                    memoBenefitType = BenefitTypes.MemoLevelDiscount;
                }
            }
            else
            {
                // Item-level codes 1 to 3; any other code keeps the default
                // FlatDiscountDiscountedPrice, so it yields a flat discount resolver.
                if (benefitCode == 1)   //discount overall
                {
                    memoBenefitType = benefittedPricingType == BenefittedPricingTypes.Discount ? BenefitTypes.FlatDiscountDiscountedPrice : BenefitTypes.FlatDiscountFixedPrice;
                }
                else if (benefitCode == 2)      //get X from buy PL
                {
                    priceSortingInfo = new PriceSortingInfo("RSP", SortOrders.Ascending);
                    memoBenefitType = BenefitTypes.GetXFromBuyPool;
                }
                else if (benefitCode == 3)     // Get X Qty from Pool
                {
                    // Pool items are ordered by MRP when the discount basis is MRP, else by RSP;
                    // getMethod "H" sorts highest first, anything else lowest first.
                    if (discountPriceBasisType == PriceBasisTypes.ItemMRP) priceSortingInfo = new PriceSortingInfo("MRP", getMethod == "H" ? SortOrders.Descending : SortOrders.Ascending);
                    else priceSortingInfo = new PriceSortingInfo("RSP", getMethod == "H" ? SortOrders.Descending : SortOrders.Ascending);
                    memoBenefitType = BenefitTypes.GetXFromGetPool;
                    benefitPool = Assortment.Get(getAssortmentId);
                }
            }
            // Item-level types choose between discounting and fixed-price classes; other targets
            // use the memo-level classes.
            BenefitResolver resolver = null;

            if (itemPromo.PromoTarget == PromotionTargetTypes.Item)
            {
                if (memoBenefitType == BenefitTypes.GetXFromBuyPool)
                {
                    // GetFactor becomes the quantity to benefit, with zero when the slab leaves it
                    // empty.
                    decimal qty = DBValueToCLRConverter.ToDecimal(getFactor, decimal.Zero);

                    if (benefittedPricingType == BenefittedPricingTypes.Discount)
                    {
                        resolver = new GetXFromBuyPoolDiscountingBenefitResolver(qty, discountInfo); //apply discount amount/percentage
                    }
                    else if (benefittedPricingType == BenefittedPricingTypes.FixedPrice)
                    {
                        resolver = new GetXFromBuyPoolFixedPriceBenefitResolver(qty, fixedPrice); //apply fixed price
                    }

                }
                else if (memoBenefitType == BenefitTypes.GetXFromGetPool)
                {
                    if (benefittedPricingType == BenefittedPricingTypes.Discount)
                    {
                        resolver = new GetXFromGetPoolDiscountingBenefitResolver(getFactor, discountInfo, benefitPool, priceSortingInfo); //apply discount % only 
                    }
                    else if (benefittedPricingType == BenefittedPricingTypes.FixedPrice)
                    {
                        resolver = new GetXFromGetPoolFixedPriceBenefitResolver(getFactor, fixedPrice, benefitPool, priceSortingInfo); //apply FIXED PRICE
                    }
                }
                else if (memoBenefitType == BenefitTypes.FlatDiscountDiscountedPrice)
                {
                    resolver = new FlatDiscountDiscountingBenefitResolver(discountInfo);
                }
                else if (memoBenefitType == BenefitTypes.FlatDiscountFixedPrice)
                {
                    resolver = new FlatDiscountFixedPriceBenefitResolver(fixedPrice); //apply FIXED PRICE
                }
            }
            else
            {
                if (memoBenefitType == BenefitTypes.MemoLevelDiscount)
                {
                    resolver = new MemoLevelDiscountingBenefitResolver(discountInfo);
                }
                else if (memoBenefitType == BenefitTypes.GetXFromGetPool)
                {
                    // These casts need GetFactor to be present; the int cast for rewards truncates
                    // toward zero, so 2.7 gives 2.
                    resolver = new MemoLevelGetXQuantityBenefitResolver((decimal)getFactor, benefitPool, benefittedPricingType, discountInfo, fixedPrice);
                }
                else if (memoBenefitType == BenefitTypes.GetXRewardsFromGetPool)
                {
                    resolver = new MemoLevelGetXRewardsBenefitResolver((int)getFactor, benefitPool, benefittedPricingType, discountInfo);
                }
            }
            // The raw slab values are copied only when a resolver was created; when none matches,
            // null is returned.
            if (resolver != null)
            {
                resolver.BenefitCode = benefitCode;
                resolver.BenefitName = benefitName;
                resolver.BenefitType = memoBenefitType;
                resolver.DiscountType = discountType;
                resolver.DiscountFactor = discountFactor;
                resolver.DiscountPriceBasis = discountPriceBasis;
                resolver.SlabRangeFrom = slabRangeFrom;
                resolver.SlabRangeTo = slabRangeTo;
            }
            return resolver;
        }                                                                                
    }
}
