/*
 * Filters bill item rows down to those that fall into an assortment: an item qualifies when some
 * include rule matches it on every condition and no exclude rule does. Each rule is scored as
 * sixteen flags in a BitVector32, one per condition, and a rule matches when all sixteen are set,
 * giving 0xFFFF. MatchItemAssortment writes its verdicts into the static includeMatch and
 * excludeMatch fields, and GetMatchingItems reads them straight after each call, so the two must
 * run in that order for each item.
 */
using NPOS.Types.ItemMaster;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using static NPOS.Types.POSBillModification.POSModifiableBillCollection;

namespace IXLEDEX.POSBillModification.Business
{
    public static class AssortmentFetcher
    {
        /// <summary>
        /// Masks for the sixteen include conditions, assigned by InitializeIncludeMatch;
        /// includeBit1 is 0x0001 and each later one doubles, so includeBit16 is 0x8000.
        /// </summary>
        private static int includeBit1;
        private static int includeBit2;
        private static int includeBit3;
        private static int includeBit4;
        private static int includeBit5;
        private static int includeBit6;
        private static int includeBit7;
        private static int includeBit8;
        private static int includeBit9;
        private static int includeBit10;
        private static int includeBit11;
        private static int includeBit12;
        private static int includeBit13;
        private static int includeBit14;
        private static int includeBit15;
        private static int includeBit16;

        /// <summary>
        /// Masks for the exclude conditions, built the same way by InitializeExcludeMatch.
        /// </summary>
        private static int excludeBit1;
        private static int excludeBit2;
        private static int excludeBit3;
        private static int excludeBit4;
        private static int excludeBit5;
        private static int excludeBit6;
        private static int excludeBit7;
        private static int excludeBit8;
        private static int excludeBit9;
        private static int excludeBit10;
        private static int excludeBit11;
        private static int excludeBit12;
        private static int excludeBit13;
        private static int excludeBit14;
        private static int excludeBit15;
        private static int excludeBit16;
        
        /// <summary>
        /// Results of the last MatchItemAssortment call, shared by every caller of this class; Data
        /// equals 0xFFFF only when a rule set all sixteen flags.
        /// </summary>
        private static BitVector32 includeMatch = new BitVector32(0);
        private static BitVector32 excludeMatch = new BitVector32(0);

        public static POSBillItemsRow[] GetMatchingItems(Assortment assortment, POSBillItemsDataTable source)
        {
            List<POSBillItemsRow> matchingItems = new List<POSBillItemsRow>();
            // An empty row filter keeps every row, CurrentRows skips deleted ones, and the sort
            // puts the highest RSP first, which is also the order of the returned array.
            foreach (DataRowView rowView in new DataView(source, "", "RSP DESC", DataViewRowState.CurrentRows))
            {
                POSBillItemsRow row = (POSBillItemsRow)rowView.Row;
                // Conditions are checked against the item master record looked up by the row's
                // ItemId, not against the bill row's own values.
                ItemInfo itemMaster = ItemInfo.Get(row.ItemId);
                MatchItemAssortment(itemMaster, assortment);
                // With an empty include table includeMatch stays 0, so no item is returned; with
                // an empty exclude table excludeMatch stays 0, so nothing is removed.
                if (includeMatch.Data == 0xFFFF && excludeMatch.Data != 0xFFFF)
                    matchingItems.Add(row);
            }
            return matchingItems.ToArray();
        }
        /// <summary>
        /// Clears all flags and rebuilds the masks; CreateMask with no argument returns 1 and each
        /// later call shifts the previous mask left by one.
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
        }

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
        }

        /// <summary>
        /// Tries the include rules in table order and stops at the first that sets every flag; if
        /// none does, includeMatch keeps the flags of the last rule tried, such as 0xFFFD when only
        /// the section differed. The exclude rules follow the same pattern.
        /// </summary>
        private static void MatchItemAssortment(ItemInfo item, Assortment assortment)
        {
            // Reset before the loops so that an empty rule table leaves the result at 0 rather
            // than the previous item's value.
            InitializeIncludeMatch();
            InitializeExcludeMatch();
            foreach (AssortmentIncludeRow rule in assortment.IncludeItems)
            {
                // Each rule starts from cleared flags, so one rule's results never carry into the
                // next.
                InitializeIncludeMatch();
                // A null column in a rule acts as a wildcard that matches any item value.
                includeMatch[includeBit1] = rule.IsDivisionNull() || rule.Division == item.Division;
                includeMatch[includeBit2] = rule.IsSectionNull() || rule.Section == item.Section;
                includeMatch[includeBit3] = rule.IsDepartmentNull() || rule.Department == item.Department;
                includeMatch[includeBit4] = rule.IsCat1Null() || rule.Cat1 == item.Cat1;
                includeMatch[includeBit5] = rule.IsCat2Null() || rule.Cat2 == item.Cat2;
                includeMatch[includeBit6] = rule.IsCat3Null() || rule.Cat3 == item.Cat3;
                includeMatch[includeBit7] = rule.IsCat4Null() || rule.Cat4 == item.Cat4;
                includeMatch[includeBit8] = rule.IsCat5Null() || rule.Cat5 == item.Cat5;
                includeMatch[includeBit9] = rule.IsCat6Null() || rule.Cat6 == item.Cat6;
                includeMatch[includeBit10] = rule.IsCat7Null() || rule.Cat7 == item.Cat7;
                includeMatch[includeBit11] = rule.IsCat8Null() || rule.Cat8 == item.Cat8;
                includeMatch[includeBit12] = rule.IsItemIdNull() || rule.ItemId == item.ItemId;
                // Only when both bounds are null is the price condition skipped. If just one is
                // null, that side of the range is left open.
                if (rule.IsPriceRangeFromNull() && rule.IsPriceRangeToNull())
                    includeMatch[includeBit13] = true;
                else
                {
                    // Basis M compares against the item's MRP and any other basis uses RSP. For
                    // example, a rule from 100 with no upper bound on RSP basis accepts an item
                    // with RSP 150 and rejects one with 90.
                    if (rule.PriceRangeBasis == "M")
                        includeMatch[includeBit13] = (rule.IsPriceRangeFromNull() || item.MRP >= rule.PriceRangeFrom) && (rule.IsPriceRangeToNull() || item.MRP <= rule.PriceRangeTo);
                    else
                        includeMatch[includeBit13] = (rule.IsPriceRangeFromNull() || item.RSP >= rule.PriceRangeFrom) && (rule.IsPriceRangeToNull() || item.RSP <= rule.PriceRangeTo);
                }
                // This flag has no condition and is set for every rule, so only the other fifteen
                // decide the result.
                includeMatch[includeBit14] = true;
                // Items with no Generated value pass both date limits. When a date exists, only
                // the calendar day counts, because both sides are reduced with Date.
                if (item.Generated.HasValue)
                {
                    includeMatch[includeBit15] = rule.IsCreationDateFromNull() || rule.CreationDateFrom.Date <= item.Generated.Value.Date;
                    includeMatch[includeBit16] = rule.IsCreationDateToNull() || rule.CreationDateTo.Date >= item.Generated.Value.Date;
                }
                else
                {
                    includeMatch[includeBit15] = true;
                    includeMatch[includeBit16] = true;
                }
                // Breaking here leaves includeMatch at 0xFFFF for GetMatchingItems to read.
                if (includeMatch.Data == 0xFFFF)
                    break;
            }
            // Exclude rules test the same sixteen conditions; a single fully matching exclude rule
            // is enough to drop the item.
            foreach (AssortmentExcludeRow rule in assortment.ExcludeItems)
            {
                InitializeExcludeMatch();
                excludeMatch[excludeBit1] = rule.IsDivisionNull() || rule.Division == item.Division;
                excludeMatch[excludeBit2] = rule.IsSectionNull() || rule.Section == item.Section;
                excludeMatch[excludeBit3] = rule.IsDepartmentNull() || rule.Department == item.Department;
                excludeMatch[excludeBit4] = rule.IsCat1Null() || rule.Cat1 == item.Cat1;
                excludeMatch[excludeBit5] = rule.IsCat2Null() || rule.Cat2 == item.Cat2;
                excludeMatch[excludeBit6] = rule.IsCat3Null() || rule.Cat3 == item.Cat3;
                excludeMatch[excludeBit7] = rule.IsCat4Null() || rule.Cat4 == item.Cat4;
                excludeMatch[excludeBit8] = rule.IsCat5Null() || rule.Cat5 == item.Cat5;
                excludeMatch[excludeBit9] = rule.IsCat6Null() || rule.Cat6 == item.Cat6;
                excludeMatch[excludeBit10] = rule.IsCat7Null() || rule.Cat7 == item.Cat7;
                excludeMatch[excludeBit11] = rule.IsCat8Null() || rule.Cat8 == item.Cat8;
                excludeMatch[excludeBit12] = rule.IsItemIdNull() || rule.ItemId == item.ItemId;
                if (rule.IsPriceRangeFromNull() && rule.IsPriceRangeToNull())
                    excludeMatch[excludeBit13] = true;
                else
                {
                    if (rule.PriceRangeBasis == "M")
                        excludeMatch[excludeBit13] = (rule.IsPriceRangeFromNull() || item.MRP >= (decimal)rule.PriceRangeFrom) && (rule.IsPriceRangeToNull() || item.MRP <= (decimal)rule.PriceRangeTo);
                    else
                        excludeMatch[excludeBit13] = (rule.IsPriceRangeFromNull() || item.RSP >= (decimal)rule.PriceRangeFrom) && (rule.IsPriceRangeToNull() || item.RSP <= (decimal)rule.PriceRangeTo);
                }
                excludeMatch[excludeBit14] = true;
                if (item.Generated.HasValue)
                {
                    // Only the item's Generated value is reduced to its date here; the rule dates
                    // are compared as stored.
                    excludeMatch[excludeBit15] = rule.IsCreationDateFromNull() || rule.CreationDateFrom <= item.Generated.Value.Date;
                    excludeMatch[excludeBit16] = rule.IsCreationDateToNull() || rule.CreationDateTo >= item.Generated.Value.Date;
                }
                else
                {
                    excludeMatch[excludeBit15] = true;
                    excludeMatch[excludeBit16] = true;
                }
                // Stops at the first exclude rule that sets every flag, leaving excludeMatch at
                // 0xFFFF.
                if (excludeMatch.Data == 0xFFFF)
                    break;
            }
        }
    }
}
