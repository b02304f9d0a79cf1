/*
 * Selects bill lines or catalog items that fall within a promotion's assortment. Each match runs a
 * MatchItemAssortment overload, which tests the item against every include row and exclude row on
 * 23 criteria and leaves the outcome in the static includeMatch and excludeMatch vectors. The
 * GetMatchingItems overloads read those vectors right after each call, so the call and the read
 * must stay back to back. An item matches when some include row passes every criterion and no
 * exclude row does. One overload filters, sorts and caps bill table rows; the other applies a
 * promotion's buy rules, by assortment or by ratio sets.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types;
using NPOS.Types.ItemMaster;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Transactions;
using System.Data.Common;
using IXLEDEX.SharedBusiness;
using IXLEDEX.Wallet;

namespace IXLEDEX.POS.Invoice.Business.Promotion
{
    /// <summary>
    ///Class to fetch list of items for particular assortment.
    /// </summary>
    public static class AssortmentFetcher
    {
        /// <summary>
        /// Static results of the last MatchItemAssortment call, one bit per criterion. Every caller
        /// shares them and each match overwrites them, so a value holds only until the next match
        /// starts.
        /// </summary>
        private static BitVector32 includeMatch = new BitVector32();
        private static BitVector32 excludeMatch = new BitVector32();
        /// <summary>
        /// Masks for the 23 include criteria, assigned by InitializeIncludeMatch as 1, 2, 4 and so
        /// on up to 2^22. With all 23 set, Data is 8388607 (2^23 − 1), the value every caller tests
        /// for a full match.
        /// </summary>
        static int includeBit1, includeBit2, includeBit3, includeBit4, includeBit5, includeBit6, includeBit7, includeBit8, includeBit9, includeBit10, includeBit11, includeBit12, includeBit13, includeBit14, includeBit15, includeBit16, includeBit17, includeBit18, includeBit19, includeBit20, includeBit21, includeBit22, includeBit23;
        /// <summary>
        /// The same 23 masks for the exclude vector, assigned by InitializeExcludeMatch.
        /// </summary>
        static int excludeBit1, excludeBit2, excludeBit3, excludeBit4, excludeBit5, excludeBit6, excludeBit7, excludeBit8, excludeBit9, excludeBit10, excludeBit11, excludeBit12, excludeBit13, excludeBit14, excludeBit15, excludeBit16, excludeBit17, excludeBit18, excludeBit19, excludeBit20, excludeBit21, excludeBit22, excludeBit23;


        /// <summary>
        /// Convenience overload: sale lines only (Qty &gt; 0), sorted by RSP descending, with no
        /// promotion-flag filtering and no count limit.
        /// </summary>
        public static POSBillItemCollection.POSBillItem[] GetMatchingItems(Assortment assortment, POSBillItemCollection.POSBillItemDataTable posBillItems)
        {
            var priceSortInfo = new PriceSortingInfo("RSP", SortOrders.Descending);
            return GetMatchingItems(assortment, posBillItems, false, false, false, priceSortInfo, null,false);
        }

        /// <summary>
        /// Method to fetch the item list that satisfy the passed assortmnet.
        /// </summary>
        /// <param name="assortment">Assortment to match</param>
        /// <param name="source">Source datatable of items to search</param>
        /// <returns></returns>
        public static POSBillItemCollection.POSBillItem[] GetMatchingItems(Assortment assortment, POSBillItemCollection.POSBillItemDataTable source ,bool ignorePromotionItems, bool ignoreBUYSatisfied, bool ignoreGETSatisfied, PriceSortingInfo priceSortInfo, int? countOfMatchedItemsToReturn, bool searchInReturnItems)
        {
            List<POSBillItemCollection.POSBillItem> matchedItems = new List<POSBillItemCollection.POSBillItem>();
            POSBillItemCollection.POSBillItem posBillItem;
            // Builds a DataView sort string such as "RSP DESC". This order is the order of the
            // returned array and, when a count limit applies, decides which rows are kept.
            string sortExpression = priceSortInfo.SortOrder == SortOrders.Ascending ? priceSortInfo.SortOn + " ASC" : priceSortInfo.SortOn + " DESC";

            DataView source1=null;
            // Return lines carry negative Qty and sale lines positive Qty, so a row with Qty of
            // exactly zero is never returned in either mode.
            if(searchInReturnItems)
                source1 = new DataView(source, "Qty < 0", sortExpression, DataViewRowState.CurrentRows);
            else 
                source1 = new DataView(source, "Qty > 0", sortExpression, DataViewRowState.CurrentRows);

            // Rows arrive already filtered and in the view's sort order, so matchedItems keeps
            // that order.
            foreach (DataRowView row in source1)
            {
                // Each view row wraps a typed bill line, and that DataRow object itself is added
                // to the result.
                posBillItem = (POSBillItemCollection.POSBillItem)row.Row;
                // The empty block skips a line whose ItemPromoSatisfied flag is Yes when
                // ignorePromotionItems is set; the else branch is the normal path.
                if (ignorePromotionItems && posBillItem.ItemPromoSatisfied == (int)YesNo.Yes)
                { }
                else
                {
                    // The BUY and GET flags are checked independently: either flag set, with its
                    // ignore switch on, drops the line before any matching.
                    if (ignoreBUYSatisfied && posBillItem.PromoBuySatisfied == (int)YesNo.Yes)
                        continue;

                    if (ignoreGETSatisfied && posBillItem.PromoGetSatisfied == (int)YesNo.Yes)
                        continue;

                    // The result is read from the static vectors straight after this call; another
                    // match run in between would replace it.
                    MatchItemAssortment(posBillItem, assortment);
                    if (includeMatch.Data == 8388607 && excludeMatch.Data != 8388607)
                    {
                        matchedItems.Add(posBillItem);
                    }
                }
            }

            POSBillItemCollection.POSBillItem[] matched;
            if (countOfMatchedItemsToReturn.HasValue)
            {
                // Sums Qty rather than counting rows. Math.Abs lets return lines, whose Qty is
                // negative, meet the limit: Qty −1 and −2 total 3.
                decimal qtyCount = matchedItems.Sum(row => row.Qty);
                if (Math.Abs(qtyCount) < countOfMatchedItemsToReturn)
                    matched = new POSBillItemCollection.POSBillItem[] { };
                else
                {
                    // The cap itself counts rows, not units. With limit 3 and two matched rows of
                    // Qty 2 each, the sum 4 ≥ 3 passes and min(3, 2) = 2 rows are returned whole.
                    // With rows of Qty 1 and 1, the sum 2 < 3 gives an empty array instead.
                    int takeCount = Math.Min(Convert.ToInt32(countOfMatchedItemsToReturn), matchedItems.Count);
                    matched = new POSBillItemCollection.POSBillItem[takeCount];
                    matchedItems.CopyTo(0, matched, 0, takeCount);
                }
            }
            else
            {
                // With no limit, all matched lines come back in sort order.
                matched = matchedItems.ToArray();
            }

            return matched;
        }

        /// <summary>
        /// Method to fetch the item list that satisfy the assortment set in passed promotion 
        /// and buy factor set on the promotion.
        /// </summary>
        /// <param name="promotion">Promotion having assortment to match</param>
        /// <param name="buyUnSatisfiedItems">Items to search</param>
        /// <returns></returns>
        public static POSBillItemCollection.POSBillItem[] GetMatchingItems(PromotionInfo promotion, POSBillItemCollection.POSBillItem[] buyUnSatisfiedItems)
        {
            List<POSBillItemCollection.POSBillItem> matchedItems = new List<POSBillItemCollection.POSBillItem>();
            // Empty array returned by each early exit below when the buy condition fails.
            POSBillItemCollection.POSBillItem[] matched = new POSBillItemCollection.POSBillItem[0];

            // Non-ratio path: a line is kept if it matches any of the promotion's assortments. The
            // break after the first match keeps each line at most once, in input order.
            if (promotion.BuyFactorType != BuyFactorType.Ratio)
            {
                foreach (POSBillItemCollection.POSBillItem posBillItem in buyUnSatisfiedItems)
                {
                    foreach(Assortment assortment  in promotion.PromoAssortments)
                    {
                        MatchItemAssortment(posBillItem, assortment);
                        if (includeMatch.Data == 8388607 && excludeMatch.Data != 8388607)
                        {
                            matchedItems.Add(posBillItem);
                            break;
                        }
                    }
                }
                // For the simple quantity method with a specific quantity, the promotion's first
                // slab sets how many lines must match. This counts matched rows, not their Qty:
                // with SimpleFactor 3 and two matched lines, the method returns empty.
                if (promotion.BuyMethod == PromotionBuyMethods.QuantityBasedSimple && 
                    promotion.BuyFactorType == BuyFactorType.SpecificQty)
                {
                    //Something is wrong in UI, The code can be left here to return blank [nothing will be issued]
                    POSBillItemCollection.PromoSlabRow[] promoSlabs = (POSBillItemCollection.PromoSlabRow[])promotion.PromoSlabs.Select("PromoMasterid ='" + promotion.PromoMasterId + "'");
                    // With no slab row for this promotion no threshold can be checked, so nothing
                    // is returned.
                    if(promoSlabs.Length == 0)
                        return matched;

                    if (matchedItems.Count < promoSlabs[0].SimpleFactor)
                        return matched;
                }

                // Lines that passed the threshold, or every matched line for the other non-ratio
                // methods.
                matched = matchedItems.ToArray();
            }
            // Ratio path: each PromoBuy row names an assortment and a factor and must be filled by
            // its own set of distinct lines. Example: buy rows A (factor 2) and B (factor 1),
            // input [a1, b1, a2]. For A, a2 is popped and matches, b1 goes to the shortage bag,
            // and a1 completes the set [a2, a1]. b1 is pushed back and completes [b1] for B. Two
            // sets for two buy rows returns [a2, a1, b1].
            if (promotion.BuyFactorType == BuyFactorType.Ratio)
            {
                List<POSBillItemCollection.POSBillItem> itemsForCurrentRatio = new List<POSBillItemCollection.POSBillItem>();
                List<POSBillItemCollection.POSBillItem> fullSetsMatched = new List<POSBillItemCollection.POSBillItem>();

                int fullSetMatchedCount = 0;
                decimal buyFactor = 0.00m;

                // The Stack constructor pushes the array in order, so the last input line is
                // popped first.
                Stack<POSBillItemCollection.POSBillItem> stackToProcess = new Stack<POSBillItemCollection.POSBillItem>(buyUnSatisfiedItems);

                //Stack to keep items required for next Buy Factor.
                Stack<POSBillItemCollection.POSBillItem> shortageBag = new Stack<POSBillItemCollection.POSBillItem>();

                POSBillItemCollection.POSBillItem item;

                //Process each Buy factor
                foreach (POSBillItemCollection.PromoBuyRow promoBuy in promotion.PromoBuy)
                {
                    buyFactor = promoBuy.Factor;
                    // Picks the promotion assortment whose id matches this buy row; only the first
                    // with that id is used.
                    Assortment assortment = promotion.PromoAssortments.FirstOrDefault(x => x.AssortmentId == promoBuy.AssortmentId);

                    //Pick stuff to satisfy current buy factor
                    while (stackToProcess.Count > 0)
                    {
                        // A popped line that matches is consumed here and is not offered to a
                        // later buy row.
                        item = stackToProcess.Pop();

                        MatchItemAssortment(item, assortment);
                        if (includeMatch.Data == 8388607 && excludeMatch.Data != 8388607)
                        {
                            itemsForCurrentRatio.Add(item);
                            // Counts lines, not Qty. The first set that reaches the factor ends
                            // this buy row, so each buy row adds at most one set.
                            if (itemsForCurrentRatio.Count >= buyFactor)
                            {
                                fullSetsMatched.AddRange(itemsForCurrentRatio);
                                itemsForCurrentRatio.Clear();
                                fullSetMatchedCount++;
                                break;
                            }
                        }
                        else
                        {
                            // A non-matching line is set aside so later buy rows can still use it.
                            shortageBag.Push(item);
                        }
                    }

                    // Popping the bag and pushing back reverses the order twice, so set-aside
                    // lines return to the top in their original order, ahead of lines not yet
                    // examined.
                    while (shortageBag.Count > 0)
                    {
                        stackToProcess.Push(shortageBag.Pop());
                    }
                }

                //If we get less number of full sets as per buy factors return blank
                if (fullSetMatchedCount >= promotion.PromoBuy.Count)
                    matched = fullSetsMatched.ToArray();
                else
                {
                    // At least one buy row did not complete a set, so the partial sets are dropped
                    // and no line qualifies.
                    matched = new POSBillItemCollection.POSBillItem[] { };
                    return matched;
                }
            }
            else
            {
                // Non-ratio path: the array built above is rebuilt from the same list.
                matched = matchedItems.ToArray();
            }
            return matched;
        }

        /// <summary>
        /// Resets the include vector to zero and rebuilds the 23 masks. CreateMask() yields 1 and
        /// each CreateMask(previous) doubles the previous mask, so includeBit23 is 2^22. The masks
        /// come out the same on every call, so only the reset changes the outcome.
        /// </summary>
        private static void InitializeIncludeMatch()
        {
            includeMatch = new BitVector32(0);
            includeBit1 = BitVector32.CreateMask();
            includeBit2 = BitVector32.CreateMask(includeBit1);
            includeBit3 = BitVector32.CreateMask(includeBit2);
            includeBit4 = BitVector32.CreateMask(includeBit3);
            includeBit5 = BitVector32.CreateMask(includeBit4);
            includeBit6 = BitVector32.CreateMask(includeBit5);
            includeBit7 = BitVector32.CreateMask(includeBit6);
            includeBit8 = BitVector32.CreateMask(includeBit7);
            includeBit9 = BitVector32.CreateMask(includeBit8);
            includeBit10 = BitVector32.CreateMask(includeBit9);
            includeBit11 = BitVector32.CreateMask(includeBit10);
            includeBit12 = BitVector32.CreateMask(includeBit11);
            includeBit13 = BitVector32.CreateMask(includeBit12);
            includeBit14 = BitVector32.CreateMask(includeBit13);
            includeBit15 = BitVector32.CreateMask(includeBit14);
            includeBit16 = BitVector32.CreateMask(includeBit15);
            includeBit17 = BitVector32.CreateMask(includeBit16);
            includeBit18 = BitVector32.CreateMask(includeBit17);
            includeBit19 = BitVector32.CreateMask(includeBit18);
            includeBit20 = BitVector32.CreateMask(includeBit19);
            includeBit21 = BitVector32.CreateMask(includeBit20);
            includeBit22 = BitVector32.CreateMask(includeBit21);
            includeBit23 = BitVector32.CreateMask(includeBit22);
        }
        /// <summary>
        /// Exclude counterpart of InitializeIncludeMatch, producing the same mask values.
        /// </summary>
        private static void InitializeExcludeMatch()
        {
            excludeMatch = new BitVector32(0);
            excludeBit1 = BitVector32.CreateMask();
            excludeBit2 = BitVector32.CreateMask(excludeBit1);
            excludeBit3 = BitVector32.CreateMask(excludeBit2);
            excludeBit4 = BitVector32.CreateMask(excludeBit3);
            excludeBit5 = BitVector32.CreateMask(excludeBit4);
            excludeBit6 = BitVector32.CreateMask(excludeBit5);
            excludeBit7 = BitVector32.CreateMask(excludeBit6);
            excludeBit8 = BitVector32.CreateMask(excludeBit7);
            excludeBit9 = BitVector32.CreateMask(excludeBit8);
            excludeBit10 = BitVector32.CreateMask(excludeBit9);
            excludeBit11 = BitVector32.CreateMask(excludeBit10);
            excludeBit12 = BitVector32.CreateMask(excludeBit11);
            excludeBit13 = BitVector32.CreateMask(excludeBit12);
            excludeBit14 = BitVector32.CreateMask(excludeBit13);
            excludeBit15 = BitVector32.CreateMask(excludeBit14);
            excludeBit16 = BitVector32.CreateMask(excludeBit15);
            excludeBit17 = BitVector32.CreateMask(excludeBit16);
            excludeBit18 = BitVector32.CreateMask(excludeBit17);
            excludeBit19 = BitVector32.CreateMask(excludeBit18);
            excludeBit20 = BitVector32.CreateMask(excludeBit19);
            excludeBit21 = BitVector32.CreateMask(excludeBit20);
            excludeBit22 = BitVector32.CreateMask(excludeBit21);
            excludeBit23 = BitVector32.CreateMask(excludeBit22);
        }

        /// <summary>
        /// Tests a bill line's ItemInfo and prices against the assortment and leaves the result in
        /// includeMatch and excludeMatch rather than returning it. A null criterion in a row acts
        /// as a wildcard and sets its bit. With no include rows the include vector stays zero, so
        /// the line cannot match. With no exclude rows the exclude vector stays zero, so nothing is
        /// excluded.
        /// </summary>
        private static void MatchItemAssortment(POSBillItemCollection.POSBillItem item, Assortment assortment)
        {
            // Both vectors are reset first so that an empty include or exclude list cannot leave
            // bits from the previous item.
            InitializeIncludeMatch();
            InitializeExcludeMatch();

            foreach (POSBillItemCollection.AssortmentIncludeRow include in assortment.IncludeItems)
            {
                // Each include row is judged on its own: the vector is cleared so an earlier row's
                // bits cannot carry over. If no row matches, the vector keeps the last row's
                // partial bits, which still fails the full-match test.
                InitializeIncludeMatch();
                includeMatch[includeBit1] = include.IsDivisionNull() || include.Division == item.ItemInfo.Division;
                includeMatch[includeBit2] = include.IsSectionNull() || include.Section == item.ItemInfo.Section;
                includeMatch[includeBit3] = include.IsDepartmentNull() || include.Department == item.ItemInfo.Department;
                includeMatch[includeBit4] = include.IsArticleNull() || include.Article == item.ItemInfo.Article;
                includeMatch[includeBit5] = include.IsCat1Null() || include.Cat1 == item.ItemInfo.Cat1;
                includeMatch[includeBit6] = include.IsCat2Null() || include.Cat2 == item.ItemInfo.Cat2;
                includeMatch[includeBit7] = include.IsCat3Null() || include.Cat3 == item.ItemInfo.Cat3;
                includeMatch[includeBit8] = include.IsCat4Null() || include.Cat4 == item.ItemInfo.Cat4;
                includeMatch[includeBit9] = include.IsCat5Null() || include.Cat5 == item.ItemInfo.Cat5;
                includeMatch[includeBit10] = include.IsCat6Null() || include.Cat6 == item.ItemInfo.Cat6;
                includeMatch[includeBit11] = include.IsCat7Null() || include.Cat7 == item.ItemInfo.Cat7;
                includeMatch[includeBit12] = include.IsCat8Null() || include.Cat8 == item.ItemInfo.Cat8;
                includeMatch[includeBit13] = include.IsItemIdNull() || include.ItemId == item.ItemInfo.ItemId;
                // Bits 18 to 23 cover Desc1 to Desc6; bits 14 to 17 are set further down.
                includeMatch[includeBit18] = include.IsDesc1Null() || include.Desc1 == item.ItemInfo.Desc1;
                includeMatch[includeBit19] = include.IsDesc2Null() || include.Desc2 == item.ItemInfo.Desc2;
                includeMatch[includeBit20] = include.IsDesc3Null() || include.Desc3 == item.ItemInfo.Desc3;
                includeMatch[includeBit21] = include.IsDesc4Null() || include.Desc4 == item.ItemInfo.Desc4;
                includeMatch[includeBit22] = include.IsDesc5Null() || include.Desc5 == item.ItemInfo.Desc5;
                includeMatch[includeBit23] = include.IsDesc6Null() || include.Desc6 == item.ItemInfo.Desc6;
 
                // Without a price basis the price criterion does not restrict the row.
                if (include.IsPriceRangeBasisNull())
                    includeMatch[includeBit14] = true;
                else
                {
                    // A missing lower bound becomes 0 and a missing upper bound leaves the range
                    // open above.
                    decimal priceRangeFrom = include.IsPriceRangeFromNull() ? 0.00M : include.PriceRangeFrom;
                    decimal priceRangeTo = include.IsPriceRangeToNull() ? decimal.MaxValue : include.PriceRangeTo;

                    // Basis "M" compares against RSP and any other basis against MRP. Both bounds
                    // are inclusive: a range of 100 to 200 accepts an RSP of 200.
                    if (include.PriceRangeBasis == "M")
                    {
                        includeMatch[includeBit14] = (item.RSP >= priceRangeFrom && item.RSP <= priceRangeTo);
                    }
                    else
                    {
                        includeMatch[includeBit14] = (item.MRP >= priceRangeFrom && item.MRP <= priceRangeTo);
                    }
                }

                // Bit 15 has no criterion and is always set, so a full match can still reach
                // 8388607.
                includeMatch[includeBit15] = true; 

                // Creation dates are compared by calendar day, and an item with no Generated date
                // passes both bounds.
                if (item.ItemInfo.Generated.HasValue)
                {
                    includeMatch[includeBit16] =  include.IsCreationDateFromNull() || include.CreationDateFrom.Date <= item.ItemInfo.Generated.Value.Date;
                    includeMatch[includeBit17] = include.IsCreationDateToNull() || include.CreationDateTo.Date >= item.ItemInfo.Generated.Value.Date;
                }
                else
                {
                    includeMatch[includeBit16] =  true;
                    includeMatch[includeBit17] = true;
                }

                // The first include row that passes every criterion stops the loop and leaves the
                // vector full.
                if (includeMatch.Data == 8388607)
                {
                    break; 
                }
            }

            // Exclude rows are tested with the same criteria; one that passes every criterion
            // marks the line as excluded.
            foreach (POSBillItemCollection.AssortmentExcludeRow exclude in assortment.ExcludeItems)
            {
                InitializeExcludeMatch();
                excludeMatch[excludeBit1] = exclude.IsDivisionNull() ||  exclude.Division == item.ItemInfo.Division; 
                excludeMatch[excludeBit2] = exclude.IsSectionNull() ||  exclude.Section == item.ItemInfo.Section; 
                excludeMatch[excludeBit3] = exclude.IsDepartmentNull() || exclude.Department == item.ItemInfo.Department; 
                excludeMatch[excludeBit4] = exclude.IsArticleNull() ||  exclude.Article == item.ItemInfo.Article; 
                excludeMatch[excludeBit5] = exclude.IsCat1Null() ||  exclude.Cat1 == item.ItemInfo.Cat1; 
                excludeMatch[excludeBit6] = exclude.IsCat2Null() || exclude.Cat2 == item.ItemInfo.Cat2; 
                excludeMatch[excludeBit7] = exclude.IsCat3Null() ||  exclude.Cat3 == item.ItemInfo.Cat3; 
                excludeMatch[excludeBit8] = exclude.IsCat4Null() ||  exclude.Cat4 == item.ItemInfo.Cat4; 
                excludeMatch[excludeBit9] = exclude.IsCat5Null() ||  exclude.Cat5 == item.ItemInfo.Cat5; 
                excludeMatch[excludeBit10] =exclude.IsCat6Null() ||  exclude.Cat6 == item.ItemInfo.Cat6; 
                excludeMatch[excludeBit11] =exclude.IsCat7Null() ||  exclude.Cat7 == item.ItemInfo.Cat7; 
                excludeMatch[excludeBit12] =exclude.IsCat8Null() ||  exclude.Cat8 == item.ItemInfo.Cat8;
                excludeMatch[excludeBit13] =exclude.IsItemIdNull() ||  exclude.ItemId == item.ItemInfo.ItemId;
                excludeMatch[excludeBit18] =exclude.IsDesc1Null() ||  exclude.Desc1 == item.ItemInfo.Desc1;
                excludeMatch[excludeBit19] =exclude.IsDesc2Null() ||  exclude.Desc2 == item.ItemInfo.Desc2;
                excludeMatch[excludeBit20] =exclude.IsDesc3Null() ||  exclude.Desc3 == item.ItemInfo.Desc3;
                excludeMatch[excludeBit21] =exclude.IsDesc4Null() ||  exclude.Desc4 == item.ItemInfo.Desc4;
                excludeMatch[excludeBit22] =exclude.IsDesc5Null() ||  exclude.Desc5 == item.ItemInfo.Desc5;
                excludeMatch[excludeBit23] =exclude.IsDesc6Null() ||  exclude.Desc6 == item.ItemInfo.Desc6;
                
                if (exclude.IsPriceRangeBasisNull())
                    excludeMatch[excludeBit14] =true; 
                else
                {
                    // Same price bounds as for include rows: a missing lower bound is 0 and a
                    // missing upper bound leaves the range open.
                    decimal priceRangeFrom = exclude.IsPriceRangeFromNull() ? 0 : exclude.PriceRangeFrom;
                    decimal priceRangeTo = exclude.IsPriceRangeToNull() ? decimal.MaxValue : exclude.PriceRangeTo;

                    if (exclude.PriceRangeBasis == "M")
                        excludeMatch[excludeBit14] =item.RSP >= priceRangeFrom && item.RSP <= priceRangeTo; 
                    else
                    {
                        excludeMatch[excludeBit14] =(item.MRP >= priceRangeFrom && item.MRP <= priceRangeTo); 
                    }
                }

                excludeMatch[excludeBit15] =true; 

                if (item.ItemInfo.Generated.HasValue)
                {

                    excludeMatch[excludeBit16] = exclude.IsCreationDateFromNull() || exclude.CreationDateFrom <= item.ItemInfo.Generated.Value.Date;
                    excludeMatch[excludeBit17] =exclude.IsCreationDateToNull() ||  exclude.CreationDateTo >= item.ItemInfo.Generated.Value.Date;
                }
                else
                {
                    excludeMatch[excludeBit16] =  true;
                    excludeMatch[excludeBit17] = true;
                }

                // Stops at the first exclude row that covers the line on every criterion.
                if (excludeMatch.Data == 8388607)
                {
                    break;
                }
            }
        }            

        /// <summary>
        /// Bool overload for catalog items that discards the promotion credit.
        /// </summary>
        public static bool MatchItemAssortment(ItemInfo item, Assortment assortment)
        {
            decimal? promoCredit;
            return MatchItemAssortment(item, assortment, out promoCredit);
        }

        /// <summary>
        /// Applies the same criteria as the bill-line overload, but reads them straight from
        /// ItemInfo. The result is returned and is also left in the static vectors.
        /// </summary>
        public static bool MatchItemAssortment(ItemInfo item, Assortment assortment, out decimal? promoCredit)
        {
            InitializeIncludeMatch();
            InitializeExcludeMatch();
            promoCredit = null;

            foreach (POSBillItemCollection.AssortmentIncludeRow include in assortment.IncludeItems)
            {
                InitializeIncludeMatch();

                // promoCredit is overwritten for each include row examined. It ends as the reward
                // value of the first fully matching row, or of the last row tried if none matched,
                // and stays null when there are no include rows. It is set even when the method
                // returns false.
                promoCredit = include.IsItemRewardValueNull() ? (decimal?)null : include.ItemRewardValue;
                includeMatch[includeBit1] = include.IsDivisionNull() || include.Division == item.Division;
                includeMatch[includeBit2] = include.IsSectionNull() || include.Section == item.Section;
                includeMatch[includeBit3] = include.IsDepartmentNull() || include.Department == item.Department;
                includeMatch[includeBit4] = include.IsArticleNull() || include.Article == item.Article;
                includeMatch[includeBit5] = include.IsCat1Null() || include.Cat1 == item.Cat1;
                includeMatch[includeBit6] = include.IsCat2Null() || include.Cat2 == item.Cat2;
                includeMatch[includeBit7] = include.IsCat3Null() || include.Cat3 == item.Cat3;
                includeMatch[includeBit8] = include.IsCat4Null() || include.Cat4 == item.Cat4;
                includeMatch[includeBit9] = include.IsCat5Null() || include.Cat5 == item.Cat5;
                includeMatch[includeBit10] = include.IsCat6Null() || include.Cat6 == item.Cat6;
                includeMatch[includeBit11] = include.IsCat7Null() || include.Cat7 == item.Cat7;
                includeMatch[includeBit12] = include.IsCat8Null() || include.Cat8 == item.Cat8;
                includeMatch[includeBit13] = include.IsItemIdNull() || include.ItemId == item.ItemId;
                includeMatch[includeBit18] = include.IsDesc1Null() || include.Desc1 == item.Desc1;
                includeMatch[includeBit19] = include.IsDesc2Null() || include.Desc2 == item.Desc2;
                includeMatch[includeBit20] = include.IsDesc3Null() || include.Desc3 == item.Desc3;
                includeMatch[includeBit21] = include.IsDesc4Null() || include.Desc4 == item.Desc4;
                includeMatch[includeBit22] = include.IsDesc5Null() || include.Desc5 == item.Desc5;
                includeMatch[includeBit23] = include.IsDesc6Null() || include.Desc6 == item.Desc6;

                if (include.IsPriceRangeBasisNull())
                    includeMatch[includeBit14] = true;
                else
                {
                    decimal priceRangeFrom = include.IsPriceRangeFromNull() ? 0.00M : include.PriceRangeFrom;
                    decimal priceRangeTo = include.IsPriceRangeToNull() ? decimal.MaxValue : include.PriceRangeTo;

                    // Basis "M" tests RSP, otherwise MRP, with both bounds inclusive.
                    if (include.PriceRangeBasis == "M")
                    {
                        includeMatch[includeBit14] = (item.RSP >= priceRangeFrom && item.RSP <= priceRangeTo);
                    }
                    else
                    {
                        includeMatch[includeBit14] = (item.MRP >= priceRangeFrom && item.MRP <= priceRangeTo);
                    }
                }

                includeMatch[includeBit15] = true;

                // An item without a Generated date passes both creation-date bounds; otherwise
                // both sides are compared by calendar day.
                if (item.Generated != null)
                {
                    includeMatch[includeBit16] = include.IsCreationDateFromNull() || include.CreationDateFrom.Date <= item.Generated.Value.Date;
                    includeMatch[includeBit17] = include.IsCreationDateToNull() || include.CreationDateTo.Date >= item.Generated.Value.Date;
                }
                else
                {
                    includeMatch[includeBit16] = true;
                    includeMatch[includeBit17] = true;
                }

                if (includeMatch.Data == 8388607)
                {
                    break;
                }
            }
            // Exclude rows are checked even when no include row matched, because the final test
            // reads both vectors.
            foreach (POSBillItemCollection.AssortmentExcludeRow exclude in assortment.ExcludeItems)
            {
                InitializeExcludeMatch();

                excludeMatch[excludeBit1] = exclude.IsDivisionNull() || exclude.Division == item.Division;
                excludeMatch[excludeBit2] = exclude.IsSectionNull() || exclude.Section == item.Section;
                excludeMatch[excludeBit3] = exclude.IsDepartmentNull() || exclude.Department == item.Department;
                excludeMatch[excludeBit4] = exclude.IsArticleNull() || exclude.Article == item.Article;
                excludeMatch[excludeBit5] = exclude.IsCat1Null() || exclude.Cat1 == item.Cat1;
                excludeMatch[excludeBit6] = exclude.IsCat2Null() || exclude.Cat2 == item.Cat2;
                excludeMatch[excludeBit7] = exclude.IsCat3Null() || exclude.Cat3 == item.Cat3;
                excludeMatch[excludeBit8] = exclude.IsCat4Null() || exclude.Cat4 == item.Cat4;
                excludeMatch[excludeBit9] = exclude.IsCat5Null() || exclude.Cat5 == item.Cat5;
                excludeMatch[excludeBit10] = exclude.IsCat6Null() || exclude.Cat6 == item.Cat6;
                excludeMatch[excludeBit11] = exclude.IsCat7Null() || exclude.Cat7 == item.Cat7;
                excludeMatch[excludeBit12] = exclude.IsCat8Null() || exclude.Cat8 == item.Cat8;
                excludeMatch[excludeBit13] = exclude.IsItemIdNull() || exclude.ItemId == item.ItemId;
                excludeMatch[excludeBit18] = exclude.IsDesc1Null() || exclude.Desc1 == item.Desc1;
                excludeMatch[excludeBit19] = exclude.IsDesc2Null() || exclude.Desc2 == item.Desc2;
                excludeMatch[excludeBit20] = exclude.IsDesc3Null() || exclude.Desc3 == item.Desc3;
                excludeMatch[excludeBit21] = exclude.IsDesc4Null() || exclude.Desc4 == item.Desc4;
                excludeMatch[excludeBit22] = exclude.IsDesc5Null() || exclude.Desc5 == item.Desc5;
                excludeMatch[excludeBit23] = exclude.IsDesc6Null() || exclude.Desc6 == item.Desc6;

                if (exclude.IsPriceRangeBasisNull())
                    excludeMatch[excludeBit14] = true;
                else
                {
                    decimal priceRangeFrom = exclude.IsPriceRangeFromNull() ? 0 : exclude.PriceRangeFrom;
                    decimal priceRangeTo = exclude.IsPriceRangeToNull() ? decimal.MaxValue : exclude.PriceRangeTo;

                    if (exclude.PriceRangeBasis == "M")
                        excludeMatch[excludeBit14] = (item.RSP >= priceRangeFrom && item.RSP <= priceRangeTo);
                    else
                    {
                        excludeMatch[excludeBit14] = (item.MRP >= priceRangeFrom && item.MRP <= priceRangeTo);
                    }
                }

                excludeMatch[excludeBit15] = true;

                if (item.Generated != null)
                {
                    excludeMatch[excludeBit16] = exclude.IsCreationDateFromNull() || exclude.CreationDateFrom <= item.Generated.Value.Date;
                    excludeMatch[excludeBit17] = exclude.IsCreationDateToNull() || exclude.CreationDateTo >= item.Generated.Value.Date;
                }
                else
                {
                    excludeMatch[excludeBit16] = true;
                    excludeMatch[excludeBit17] = true;
                }

                if (excludeMatch.Data == 8388607)
                {
                    break;
                }
            }
            // True only when some include row matched fully and no exclude row did. An item inside
            // an included department, but named by ItemId in an exclude row with no other
            // criteria, returns false: every other bit of that exclude row is a wildcard.
            if (includeMatch.Data == 8388607 && excludeMatch.Data != 8388607)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
