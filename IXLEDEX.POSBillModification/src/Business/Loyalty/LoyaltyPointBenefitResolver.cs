/*
 * Works out loyalty points for a bill from the tagged card's point benefit. Resolve splits the
 * items into sale rows (Qty > 0) and return rows (Qty < 0), runs CalculateTotalPoints on each set,
 * and subtracts the return points from the sale points. Within a set, each exception rule first
 * claims the items whose item-master attributes match it and earns at that rule's ratio. Items
 * that no rule claims then earn at the card's default ratio. Claimed rows are flagged through
 * LPPointsCalculated so that no row is counted twice, and every counted row is stamped with the
 * benefit that applied.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VeldeBex;
using NPOS.Types.Customer;
using NPOS.Types;
using System.Collections.Specialized;
using NPOS.Types.POSBillModification;
using NPOS.Types.ItemMaster;
using Microsoft.Practices.Unity;


namespace IXLEDEX.POSBillModification.Business.Loyalty {
    public class LoyaltyPointBenefitResolver {
        /// <summary>
        /// Rebuilt by Resolve on every call from the card's exception rules. CalculateTotalPoints
        /// walks its rows in table order, so an item that fits two rules is credited only by the
        /// first of them.
        /// </summary>
        POSModifiableBillCollection.LPBenefitExceptionDataTable _benefitException;

        /// <summary>
        /// Ten single-bit masks, one for each rule condition, set by InitializeExceptionMatch.
        /// Together they cover bits 1 through 512, and their sum, 1023, is the "every condition
        /// matched" value tested in GetExceptionMatchingItems.
        /// </summary>
        int exceptionBit1;
        int exceptionBit2;
        int exceptionBit3;
        int exceptionBit4;
        int exceptionBit5;
        int exceptionBit6;
        int exceptionBit7;
        int exceptionBit8;
        int exceptionBit9;
        int exceptionBit10;

        /// <summary>
        /// Set in Resolve and used for return rows in GetExceptionMatchingItems and
        /// CalculateTotalPoints, so those methods only work after Resolve has assigned it.
        /// </summary>
        IPOSBillModificationModel _posBillModify;

        /// <summary>
        /// Resolves loyalty benefit
        /// </summary>
        /// <param name="card"></param>
        /// <param name="allItems">All the items of the current transaction</param>
        /// <param name="promoCode"></param>
        /// <returns>Earned Amount</returns>
        public decimal? Resolve(CardInfo card, POSModifiableBillCollection.POSBillItemsDataTable allItems, string promoCode,
            POSModifiableBillCollection.POSBillItemsRow[] billPromoMatchingItems) {
            // Looks up the named model instance in the container again on each call.
            _posBillModify = VeldeBex.Unity.Instance.Resolve<IPOSBillModificationModel>("CurrentPOSBillModificationModelInstance");

            // Rows with Qty 0 fall into neither array, so they never earn or lose points.
            POSModifiableBillCollection.POSBillItemsRow[] billItemsPostve = (POSModifiableBillCollection.POSBillItemsRow[])allItems.Select("Qty > 0");
            POSModifiableBillCollection.POSBillItemsRow[] billItemsNeg = (POSModifiableBillCollection.POSBillItemsRow[])allItems.Select("Qty < 0");

            _benefitException = new POSModifiableBillCollection.LPBenefitExceptionDataTable();
            Utilities.BuildTypedDataTable(_benefitException, card.PointBenefit.Exceptions, true);

            decimal totalPnt = 0;
            decimal totalNegativePnt = 0;
            decimal pnt = 0;

            totalPnt = CalculateTotalPoints(card, billItemsPostve, promoCode, billPromoMatchingItems); // positive bill item
            totalNegativePnt = CalculateTotalPoints(card, billItemsNeg, promoCode, billPromoMatchingItems); // negative bill item

            // Both totals are non-negative because CalculateTotalPoints takes the absolute value
            // of NetAmt sums. Example: sales of 500 at 2 points per 100 give 10, a return of -100
            // gives 2, and the result is 8.
            pnt = totalPnt - totalNegativePnt;

            return pnt;
        }

        decimal ToDecimal(object fieldValue) {
            return DBValueToCLRConverter.ToDecimal(fieldValue, 0.00m);
        }

        void InitializeExceptionMatch(BitVector32 match) {
            // Each CreateMask(previous) returns the next higher bit, so the masks are 1, 2, 4 and
            // so on up to 512.
            exceptionBit1 = BitVector32.CreateMask();                 // 00000001
            exceptionBit2 = BitVector32.CreateMask(exceptionBit1);    // 00000010
            exceptionBit3 = BitVector32.CreateMask(exceptionBit2);    // 00000100
            exceptionBit4 = BitVector32.CreateMask(exceptionBit3);    // 00001000
            exceptionBit5 = BitVector32.CreateMask(exceptionBit4);    // 00010000
            exceptionBit6 = BitVector32.CreateMask(exceptionBit5);    // 00100000
            exceptionBit7 = BitVector32.CreateMask(exceptionBit6);    // 01000000
            exceptionBit8 = BitVector32.CreateMask(exceptionBit7);    // 10000000
            exceptionBit9 = BitVector32.CreateMask(exceptionBit8);    // 100000000
            exceptionBit10 = BitVector32.CreateMask(exceptionBit9);   // 1000000000
        }

        /// <summary>
        /// Returns the rows that pass the same applicability, already-claimed and return-bill
        /// filters as the default pass in CalculateTotalPoints, and whose item-master attributes
        /// also satisfy every non-null condition of the rule.
        /// </summary>
        POSModifiableBillCollection.POSBillItemsRow[] GetExceptionMatchingItems(CardInfo card, POSModifiableBillCollection.LPBenefitExceptionRow exceptionRule,
            POSModifiableBillCollection.POSBillItemsRow[] allItems, string promoCode, POSModifiableBillCollection.POSBillItemsRow[] billPromoMatchingItems) {

            System.Collections.Generic.List<POSModifiableBillCollection.POSBillItemsRow> matchingItems = new List<POSModifiableBillCollection.POSBillItemsRow>();

            BitVector32 exceptionMatch = new BitVector32();

            InitializeExceptionMatch(exceptionMatch);

            foreach (POSModifiableBillCollection.POSBillItemsRow row in allItems) {
                if (!IsLoyaltyBenefitApplicableToItem(card, promoCode, billPromoMatchingItems, row)) {
                    continue;
                }
                // Rows claimed by an earlier rule keep flag 1 and are skipped here, which gives
                // earlier rules priority.
                if (row.LPPointsCalculated == 1) {
                    continue;
                }

                // A row that refers to an earlier bill item is looked up on its original bill, and
                // it is dropped when no customer is tagged to that bill. If the lookup finds no
                // rows, the row stays eligible.
                if (!row.IsRefPOSBillItemIdNull()) {
                    POSModifiableBillCollection.POSBillItemsDataTable dtoriginalBillDetails = _posBillModify.GetBillByItems(row.RefPOSBillItemId);
                    Int32 originalPOSBillId = 0;
                    if (dtoriginalBillDetails.Count > 0) {
                        originalPOSBillId = DBValueToCLRConverter.ToInt(dtoriginalBillDetails.Rows[0]["POSBillId"], 0);
                        if (!_posBillModify.IsCustomerTaggedToOriginalBill(originalPOSBillId)) {
                            continue;
                        }
                    }
                }

                // The rule's conditions do not change inside the loop, so this check fires at the
                // first eligible row, while nothing has been added yet. The empty result makes the
                // caller log the rule and skip it.
                if (exceptionRule.IsDivisionNull() && exceptionRule.IsSectionNull() && exceptionRule.IsDepartmentNull() && exceptionRule.IsArticleNull()
                    && exceptionRule.IsCat1Null() && exceptionRule.IsCat2Null() && exceptionRule.IsCat3Null() && exceptionRule.IsCat4Null() && exceptionRule.IsCat5Null()
                    && exceptionRule.IsCat6Null()) {
                    Logger.LogToFile("All exception conditions are null for the current exception. Skipping this row...");
                    return matchingItems.ToArray();
                }

                ItemInfo item = ItemInfo.Get(row.BarCode);

                // A null condition counts as matched. Example: for a rule with only Department
                // set, an item in that department sets all ten bits, giving Data 1023. Any
                // mismatch clears its bit, and the row is left out.
                exceptionMatch[exceptionBit1] = exceptionRule.IsDivisionNull() || exceptionRule.Division == item.Division;
                exceptionMatch[exceptionBit2] = exceptionRule.IsSectionNull() || exceptionRule.Section == item.Section;
                exceptionMatch[exceptionBit3] = exceptionRule.IsDepartmentNull() || exceptionRule.Department == item.Department;
                exceptionMatch[exceptionBit4] = exceptionRule.IsArticleNull() || exceptionRule.Article == item.Article;
                exceptionMatch[exceptionBit5] = exceptionRule.IsCat1Null() || exceptionRule.Cat1 == item.Cat1;
                exceptionMatch[exceptionBit6] = exceptionRule.IsCat2Null() || exceptionRule.Cat2 == item.Cat2;
                exceptionMatch[exceptionBit7] = exceptionRule.IsCat3Null() || exceptionRule.Cat3 == item.Cat3;
                exceptionMatch[exceptionBit8] = exceptionRule.IsCat4Null() || exceptionRule.Cat4 == item.Cat4;
                exceptionMatch[exceptionBit9] = exceptionRule.IsCat5Null() || exceptionRule.Cat5 == item.Cat5;
                exceptionMatch[exceptionBit10] = exceptionRule.IsCat6Null() || exceptionRule.Cat6 == item.Cat6;

                if (exceptionMatch.Data == 1023) {
                    matchingItems.Add(row);
                }
            }

            return matchingItems.ToArray();
        }

        /// <summary>
        /// Writes the benefit id, the benefit name and the given points-per-spend ratio onto the
        /// row and sets LoyaltySatisfied. With no card, or no point benefit, it only logs and
        /// leaves the row unchanged.
        /// </summary>
        void UpdateLoyaltyInformation(CardInfo card, POSModifiableBillCollection.POSBillItemsRow item, decimal pntEarned, decimal amountSpent) {
            if (card.HasValue) {
                if (card.PointBenefit.HasValue) {
                    item.LPPointBenefitId = card.PointBenefit.LPBenefitId;
                    item.LPPointBenefit = card.PointBenefit.BenefitName;

                    item.LPPointEarnedFactor = pntEarned;
                    item.LPAmountSpendFactor = amountSpent;
                    item.LoyaltySatisfied = 1;
                }
                else {
                    Logger.LogToFile("No PointBenefit information found while updating LoyaltyInformation in loyalty benifit resolver.");
                }
            }
            else {
                Logger.LogToFile("No Card information found while updating LoyaltyInformation in loyalty benifit resolver.");
            }
        }

        /// <summary>
        /// Works in two stages: exception rules first, then the card's default ratio for whatever
        /// is left. Each stage's points are rounded to 2 places before they are added.
        /// </summary>
        decimal CalculateTotalPoints(CardInfo card, POSModifiableBillCollection.POSBillItemsRow[] allItems, string
            promoCode,
            POSModifiableBillCollection.POSBillItemsRow[] billPromoMatchingItems) {
            decimal benefitPoint = 0;

            decimal totalBalance = 0;

            // When a promo code is present and the setting is "N", the whole set earns zero and
            // its rows stay unflagged and unstamped.
            if (!string.IsNullOrEmpty(promoCode) && card.PointBenefit.LoyaltyBenefitApplicabilityDuringBillPromo == "N") {
                //Loyalty is not applicable
                return decimal.Zero;
            }

            foreach (POSModifiableBillCollection.LPBenefitExceptionRow exceptionRule in _benefitException.Rows) {
                POSModifiableBillCollection.POSBillItemsRow[] exceptionItems = GetExceptionMatchingItems(card, exceptionRule, allItems, promoCode, billPromoMatchingItems);


                if (exceptionItems.Length == 0) {
                    Logger.LogToFile(string.Format("No matching items for exception {0}. Skipping the row..", exceptionRule.LPBenefitExpDetailId));
                    continue;
                }

                // The absolute value makes return rows (negative NetAmt) yield positive points,
                // which Resolve then subtracts.
                totalBalance = Math.Abs(exceptionItems.Sum(r => r.NetAmt));

                // Example: matched items totalling 250 under a rule of 3 points per 100 earn 7.5.
                // A rule with a spend of zero or less earns nothing but still flags and stamps its
                // items.
                if (exceptionRule.PntAmountSpend > decimal.Zero) {
                    benefitPoint += Utilities.Round((totalBalance / exceptionRule.PntAmountSpend) * exceptionRule.PntPointEarned, 2);
                }

                foreach (POSModifiableBillCollection.POSBillItemsRow row in exceptionItems) {
                    // Flagging here, before the default pass, stops these rows from being counted
                    // again at the card's default ratio.
                    row.LPPointsCalculated = 1;
                    UpdateLoyaltyInformation(card, row, exceptionRule.PntPointEarned, exceptionRule.PntAmountSpend);
                }
            }

            // Default pass: it applies the same filters as GetExceptionMatchingItems but does no
            // attribute matching.
            List<POSModifiableBillCollection.POSBillItemsRow> matchingItems = new List<POSModifiableBillCollection.POSBillItemsRow>();
            foreach (POSModifiableBillCollection.POSBillItemsRow item in allItems) {
                if (!IsLoyaltyBenefitApplicableToItem(card, promoCode, billPromoMatchingItems, item)) {
                    continue;
                }

                if (item.LPPointsCalculated == 1) {
                    continue;
                }

                if (!item.IsRefPOSBillItemIdNull()) {
                    POSModifiableBillCollection.POSBillItemsDataTable dtoriginalBillDetails = _posBillModify.GetBillByItems(item.RefPOSBillItemId);
                    Int32 originalPOSBillId = 0;
                    if (dtoriginalBillDetails.Count > 0) {
                        originalPOSBillId = DBValueToCLRConverter.ToInt(dtoriginalBillDetails.Rows[0]["POSBillId"], 0);
                        if (!_posBillModify.IsCustomerTaggedToOriginalBill(originalPOSBillId)) {
                            continue;
                        }
                    }
                }

                matchingItems.Add(item);
            }

            totalBalance = Math.Abs(matchingItems.Sum(r => r.NetAmt));

            // With AmountSpent 0 no default points are added, yet the loop below still stamps the
            // rows.
            if (card.PointBenefit.AmountSpent != 0)
                benefitPoint += Utilities.Round((totalBalance / card.PointBenefit.AmountSpent) * card.PointBenefit.PointsEarned, 2);

            foreach (POSModifiableBillCollection.POSBillItemsRow item in matchingItems) {
                UpdateLoyaltyInformation(card, item, card.PointBenefit.PointsEarned, card.PointBenefit.AmountSpent);
            }

            return benefitPoint;
        }

        /// <summary>
        /// The setting "A" makes every item eligible. With "E" and a promo code present,
        /// promo-affected items are excluded. Any other case returns true, and "N" is handled by
        /// CalculateTotalPoints.
        /// </summary>
        public bool IsLoyaltyBenefitApplicableToItem(CardInfo card, string promocode, POSModifiableBillCollection.POSBillItemsRow[] billPromoMatchingItems,
            POSModifiableBillCollection.POSBillItemsRow item) {
            if (card.PointBenefit.LoyaltyBenefitApplicabilityDuringBillPromo == "A") return true;

            if (card.PointBenefit.LoyaltyBenefitApplicabilityDuringBillPromo == "E") {
                if (!string.IsNullOrEmpty(promocode)) {
                    // For an item-level promo, only items whose ItemId appears in the promo list
                    // are excluded. For a bill-level promo (empty list), every item is excluded.
                    if (billPromoMatchingItems.Length != 0) //promo is applied at item-level
                    {
                        POSModifiableBillCollection.POSBillItemsRow[] rows = billPromoMatchingItems.Where(row => row.ItemId == item.ItemId).ToArray();
                        if (rows.Length != 0) return false;
                    }
                    else {
                        return false;
                    }
                }
            }

            return true;
        }

    }
}
