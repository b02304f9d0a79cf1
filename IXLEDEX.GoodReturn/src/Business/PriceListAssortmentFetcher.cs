/*
 * Works out the discount factor for one item from a price list's assortment exception rows.
 * GetItemLevelDiscountRate keeps the rows that are valid on the GRT date, ordered from highest
 * priority down, and tests each row against the item on twelve conditions: division, section,
 * department, article, six categories, a price band and item id. A null column in a row acts as a
 * wildcard. The first row where all twelve conditions hold supplies the discount factor and
 * exception basis; otherwise the GRT-level factor, or zero, is returned with basis "P".
 * InitializeAssortmentMatch fills the twelve mask fields that index the BitVector32.
 */
using System;
using System.Linq;
using NPOS.Types.MyStore;
using System.Collections.Specialized;
using NPOS.Types.ItemMaster;
using VeldeBex;

namespace IXLEDEX.GoodReturn.Business
{
    public class PriceListAssortmentFetcher
    {
        /// <summary>
        /// Twelve single-bit masks with values 1, 2, 4 and so on up to 2048, one per condition.
        /// They are instance state, set by InitializeAssortmentMatch at the start of every
        /// GetItemLevelDiscountRate call.
        /// </summary>
        int assortmentBit1;
        int assortmentBit2;
        int assortmentBit3;
        int assortmentBit4;
        int assortmentBit5;
        int assortmentBit6;
        int assortmentBit7;
        int assortmentBit8;
        int assortmentBit9;
        int assortmentBit10;
        int assortmentBit11;
        int assortmentBit12;

        public decimal GetItemLevelDiscountRate(PriceListInfo priceList, DateTime GRTDate, decimal? GRTLevelDiscountFactor
                                                , ItemInfo item, string priceType, out string exceptionBasis)
        {
            decimal result = decimal.Zero;
            // The default basis "P" is what the caller receives when no row matches.
            exceptionBasis = "P";

            // A supplied GRT-level factor becomes the fallback result; when it is null the
            // fallback is zero.
            if (GRTLevelDiscountFactor.HasValue)
                result = GRTLevelDiscountFactor.Value;

            // The match vector starts with all twelve bits clear. The following call must come
            // before any indexing, because it creates the mask values used as indexes.
            BitVector32 match = new BitVector32(0);

            //To initialize all the bits to false
            InitializeAssortmentMatch(match);

            //Gets the valid assortments sorted in descending order of priority
            ReplenishmentSourceCollection.PriceListAssortmentRow[] assortments = (ReplenishmentSourceCollection.PriceListAssortmentRow[])priceList.PriceListAssortments.Select(
                "DateFrom <= '" + GRTDate.ToString("dd-MMM-yyyy") + "' and DateTo >='" + GRTDate.ToString("dd-MMM-yyyy") + "'", "Priority desc");

            // The filter above keeps rows whose DateFrom to DateTo range includes the GRT date at
            // both ends. When no row qualifies, the fallback is returned straight away.
            if (assortments.Length == 0)
                return result;

            //Loop through each price list assortments and match item assortments
            foreach (ReplenishmentSourceCollection.PriceListAssortmentRow assortment in assortments)
            {
                // A row with every condition null would match every item, so it is logged and
                // skipped rather than applied.
                if (assortment.IsDivisionNull() && assortment.IsSectionNull() && assortment.IsDepartmentNull() && assortment.IsArticleNull()
                        && assortment.IsCat1Null() && assortment.IsCat2Null() && assortment.IsCat3Null() && assortment.IsCat4Null()
                        && assortment.IsCat5Null() && assortment.IsCat6Null() && assortment.IsPriceFromNull() && assortment.IsPriceToNull()
                        && assortment.IsItemIdNull())
                {
                    Logger.LogToFile("All exception conditions are null for the current exception. Skipping this row...");
                    continue;
                }

                // Each bit is true when the row leaves that attribute null or when the row's value
                // equals the item's value. For example, a row with only Division and Cat3 set
                // matches any item in that division with that Cat3.
                match[assortmentBit1] = assortment.IsDivisionNull() || assortment.Division == item.Division ? true : false;
                match[assortmentBit2] = assortment.IsSectionNull() || assortment.Section == item.Section ? true : false;
                match[assortmentBit3] = assortment.IsDepartmentNull() || assortment.Department == item.Department ? true : false;
                match[assortmentBit4] = assortment.IsArticleNull() || assortment.Article == item.Article ? true : false;
                match[assortmentBit5] = assortment.IsCat1Null() || assortment.Cat1 == item.Cat1 ? true : false;
                match[assortmentBit6] = assortment.IsCat2Null() || assortment.Cat2 == item.Cat2 ? true : false;
                match[assortmentBit7] = assortment.IsCat3Null() || assortment.Cat3 == item.Cat3 ? true : false;
                match[assortmentBit8] = assortment.IsCat4Null() || assortment.Cat4 == item.Cat4 ? true : false;
                match[assortmentBit9] = assortment.IsCat5Null() || assortment.Cat5 == item.Cat5 ? true : false;
                match[assortmentBit10] = assortment.IsCat6Null() || assortment.Cat6 == item.Cat6 ? true : false;

                // Price type "M" tests the item's MRP against the bounds, and both bounds are
                // inclusive. For example, with PriceFrom 100 and PriceTo null, an MRP of 150 sets
                // the bit and an MRP of 90 clears it.
                if (priceType == "M")
                {
                    // Only the case where both bounds are null is treated as "no price condition".
                    // A row with a single bound is compared only against the bound that is set.
                    if (assortment.IsPriceFromNull() && assortment.IsPriceToNull())
                        match[assortmentBit11] = true;
                    else
                        match[assortmentBit11] = (assortment.IsPriceFromNull() || item.MRP >= assortment.PriceFrom) && (assortment.IsPriceToNull() || item.MRP <= assortment.PriceTo) ? true : false;
                }

                // Price type "R" applies the same inclusive bound test to the item's RSP instead
                // of its MRP.
                if (priceType == "R")
                {
                    if (assortment.IsPriceFromNull() && assortment.IsPriceToNull())
                        match[assortmentBit11] = true;
                    else
                        match[assortmentBit11] = (assortment.IsPriceFromNull() || item.RSP >= assortment.PriceFrom) && (assortment.IsPriceToNull() || item.RSP <= assortment.PriceTo) ? true : false;
                }

                // The last condition matches when the row names no item or names this item.
                match[assortmentBit12] = assortment.IsItemIdNull() || assortment.ItemId == item.ItemId ? true : false;

                // 0x0FFF is 4095 (1 + 2 + ... + 2048), meaning all twelve conditions hold. Rows
                // are ordered by descending priority, so the highest-priority matching row wins
                // and ends the loop.
                if (match.Data == 0x0FFF)
                {
                    exceptionBasis = assortment.ExceptionBasis;
                    return assortment.DiscountFactor;
                }
            }
            // Reached when no valid row matched every condition.
            return result;
        }

        /// <summary>
        /// CreateMask() returns 1, and each CreateMask(previous) returns the next higher bit, so
        /// the twelve fields become 1, 2, 4, ..., 2048.
        /// </summary>
        private void InitializeAssortmentMatch(BitVector32 match)
        {
            //Initialize all bits to false
            match = new BitVector32(0);

            assortmentBit1 = BitVector32.CreateMask();
            assortmentBit2 = BitVector32.CreateMask(assortmentBit1);
            assortmentBit3 = BitVector32.CreateMask(assortmentBit2);
            assortmentBit4 = BitVector32.CreateMask(assortmentBit3);
            assortmentBit5 = BitVector32.CreateMask(assortmentBit4);
            assortmentBit6 = BitVector32.CreateMask(assortmentBit5);
            assortmentBit7 = BitVector32.CreateMask(assortmentBit6);
            assortmentBit8 = BitVector32.CreateMask(assortmentBit7);
            assortmentBit9 = BitVector32.CreateMask(assortmentBit8);
            assortmentBit10 = BitVector32.CreateMask(assortmentBit9);
            assortmentBit11 = BitVector32.CreateMask(assortmentBit10);
            assortmentBit12 = BitVector32.CreateMask(assortmentBit11);
        }
    }
}
