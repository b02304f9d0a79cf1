/*
 * Calculates the loyalty points a card earns on a bill and records the applied point benefit on
 * each item. Resolve splits the items into sales (Qty > 0) and returns (Qty < 0), runs
 * CalculateTotalPoints on each group and returns sales points minus return points.
 * CalculateTotalPoints first gives items that match an exception rule that rule's rate, flagging
 * them through LPPointsCalculated so later rules and the base rate skip them. It then applies the
 * card's base rate to the remaining eligible items. Finally, the per-item benefit fields are
 * copied onto the invoice's POSBillItems rows by SerialNo.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using VeldeBex;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.Business.Promotion;
using NPOS.Types;

#endregion

namespace IXLEDEX.POS.Invoice.Business.Loyalty
{
    using CardInfo = NPOS.Types.Customer.CardInfo;

  public class LoyaltyPointBenefitResolver
  {
    /// <summary>
    /// Exception rules from the card's point benefit, rebuilt on each Resolve call and scanned by
    /// CalculateTotalPoints in row order.
    /// </summary>
    private POSBillItemCollection.LPBenefitExceptionDataTable _benefitException;

    /// <summary>
    /// Single-bit masks from 1 up to 32768, one per compared field, assigned by
    /// InitializeExceptionMatch.
    /// </summary>
    private int exceptionBit1;
    private int exceptionBit2;
    private int exceptionBit3;
    private int exceptionBit4;
    private int exceptionBit5;
    private int exceptionBit6;
    private int exceptionBit7;
    private int exceptionBit8;
    private int exceptionBit9;
    private int exceptionBit10;
    private int exceptionBit11;
    private int exceptionBit12;
    private int exceptionBit13;
    private int exceptionBit14;
    private int exceptionBit15;
    private int exceptionBit16;

    /// <summary>
    /// Resolved in Resolve and used for the original-bill lookups and the final row update.
    /// </summary>
    private IInvoice _invoice;

    /// <summary>
    /// A Qty of zero falls in neither group and earns nothing. The returned value is always a
    /// number; e.g. 30 sale points and 5 return points give 25, since both totals are non-negative
    /// (amounts pass through Math.Abs) and returns are subtracted.
    /// </summary>
    public decimal? Resolve( CardInfo card, POSBillItemCollection.POSBillItem[] loyaltyApplicableItems, BillPromotion billPromotion )
    {

      var loyaltyPointApplicabbleSales = loyaltyApplicableItems.Where( r => r.Qty > 0 ).ToArray();
      var loyaltyPointApplicabbleReturns = loyaltyApplicableItems.Where( r => r.Qty < 0 ).ToArray();

      _invoice = Unity.Instance.Resolve<IInvoice>();


      _benefitException = new POSBillItemCollection.LPBenefitExceptionDataTable();
      Utilities.BuildTypedDataTable( _benefitException, card.PointBenefit.Exceptions, true );

      decimal calculatedPointsForSalesItems = 0, calculatedPointsForReturnItems = 0, actualCalculatedPointsForLPCard = 0;
      calculatedPointsForSalesItems = CalculateTotalPoints( card, loyaltyPointApplicabbleSales, billPromotion );
      calculatedPointsForReturnItems = CalculateTotalPoints( card, loyaltyPointApplicabbleReturns, billPromotion );

      actualCalculatedPointsForLPCard = ( calculatedPointsForSalesItems - calculatedPointsForReturnItems );
      // Update Loyalty Information if there is a new instance of calculation found.
      if ( calculatedPointsForSalesItems != 0 || calculatedPointsForReturnItems != 0 )
        UpdateLoyaltyInformationInPOSBillItems( loyaltyApplicableItems );
      return actualCalculatedPointsForLPCard;
    }

    /// <summary>
    /// Supplies 0.00m as the fallback value to DBValueToCLRConverter.ToDecimal.
    /// </summary>
    private decimal ToDecimal( object fieldValue )
    {
      return DBValueToCLRConverter.ToDecimal( fieldValue, 0.00m );
    }

    /// <summary>
    /// Each CreateMask call yields the bit above its argument, giving masks of 1, 2, 4 and so on up
    /// to 32768; the vector passed in is a copy, so reassigning it here leaves the caller's vector
    /// unchanged.
    /// </summary>
    private void InitializeExceptionMatch( BitVector32 match )
    {
      match = new BitVector32( 0 );

      // Define the bits.
      exceptionBit1 = BitVector32.CreateMask();
      exceptionBit2 = BitVector32.CreateMask( exceptionBit1 );
      exceptionBit3 = BitVector32.CreateMask( exceptionBit2 );
      exceptionBit4 = BitVector32.CreateMask( exceptionBit3 );
      exceptionBit5 = BitVector32.CreateMask( exceptionBit4 );
      exceptionBit6 = BitVector32.CreateMask( exceptionBit5 );
      exceptionBit7 = BitVector32.CreateMask( exceptionBit6 );
      exceptionBit8 = BitVector32.CreateMask( exceptionBit7 );
      exceptionBit9 = BitVector32.CreateMask( exceptionBit8 );
      exceptionBit10 = BitVector32.CreateMask( exceptionBit9 );
      exceptionBit11 = BitVector32.CreateMask( exceptionBit10 );
      exceptionBit12 = BitVector32.CreateMask( exceptionBit11 );
      exceptionBit13 = BitVector32.CreateMask( exceptionBit12 );
      exceptionBit14 = BitVector32.CreateMask( exceptionBit13 );
      exceptionBit15 = BitVector32.CreateMask( exceptionBit14 );
      exceptionBit16 = BitVector32.CreateMask( exceptionBit15 );
    }

    /// <summary>
    /// Collects the items whose set fields all equal the rule's, limited to items not yet claimed
    /// by an earlier rule, still eligible under the promotion policy and, for returns, tied to an
    /// original bill that had a customer. The all-null test runs before any item is added, so such
    /// a rule always yields an empty array.
    /// </summary>
    private POSBillItemCollection.POSBillItem[] GetExceptionMatchingItems( CardInfo card, POSBillItemCollection.LPBenefitExceptionRow exceptionRule, POSBillItemCollection.POSBillItem[] allItems, BillPromotion billPromotion )
    {
      var items = new List<POSBillItemCollection.POSBillItem>();
      BitVector32 match = new BitVector32( 0 );
      InitializeExceptionMatch( match );

      foreach ( var item in allItems )
      {
        if ( item.LPPointsCalculated == 1 )
        {
          continue;
        }


        if ( !IsLoyaltyBenefitApplicableToItem( card, billPromotion, item ) )
        {
          continue;
        }

        // A reference to an earlier line is checked against the original bill; if GetBillItems
        // returns no rows, the item stays eligible.
        if ( !item.IsRefPOSBillItemIdNull() )
        {
          var billItemRow = _invoice.GetBillItems( item.RefPOSBillItemId );
          var posBillId = 0;
          if ( billItemRow.Count > 0 )
          {
            posBillId = DBValueToCLRConverter.ToInt( billItemRow.Rows[0]["POSBillId"], 0 );
            if ( !_invoice.IsCustomerTaggedToOriginalBill( posBillId ) )
              continue;
          }
        }

        // A rule with no group, category or description set returns whatever has matched so far and ignores the
        // rest of the lines.
        if ( exceptionRule.IsDivisionNull() && exceptionRule.IsSectionNull() && exceptionRule.IsDepartmentNull()
                  && exceptionRule.IsArticleNull()
                  && exceptionRule.IsCat1Null() && exceptionRule.IsCat2Null() && exceptionRule.IsCat3Null()
                  && exceptionRule.IsCat4Null()
                  && exceptionRule.IsCat5Null() && exceptionRule.IsCat6Null()
                  && exceptionRule.IsDesc1Null() && exceptionRule.IsDesc2Null() && exceptionRule.IsDesc3Null()
                  && exceptionRule.IsDesc4Null() && exceptionRule.IsDesc5Null() && exceptionRule.IsDesc6Null() )
        {
          Logger.LogToFile( "All exception conditions are null for the current exception. Skipping this row..." );
          return items.ToArray();
        }

        // A null rule field matches anything, so the rule is an AND of its set fields; all sixteen
        // bits are rewritten for each item.
        match[exceptionBit1] = exceptionRule.IsDivisionNull() || exceptionRule.Division == item.ItemInfo.Division;
        match[exceptionBit2] = exceptionRule.IsSectionNull() || exceptionRule.Section == item.ItemInfo.Section;
        match[exceptionBit3] = exceptionRule.IsDepartmentNull() || exceptionRule.Department == item.ItemInfo.Department;
        match[exceptionBit4] = exceptionRule.IsArticleNull() || exceptionRule.Article == item.ItemInfo.Article;
        match[exceptionBit5] = exceptionRule.IsCat1Null() || exceptionRule.Cat1 == item.ItemInfo.Cat1;
        match[exceptionBit6] = exceptionRule.IsCat2Null() || exceptionRule.Cat2 == item.ItemInfo.Cat2;
        match[exceptionBit7] = exceptionRule.IsCat3Null() || exceptionRule.Cat3 == item.ItemInfo.Cat3;
        match[exceptionBit8] = exceptionRule.IsCat4Null() || exceptionRule.Cat4 == item.ItemInfo.Cat4;
        match[exceptionBit9] = exceptionRule.IsCat5Null() || exceptionRule.Cat5 == item.ItemInfo.Cat5;
        match[exceptionBit10] = exceptionRule.IsCat6Null() || exceptionRule.Cat6 == item.ItemInfo.Cat6;
        match[exceptionBit11] = exceptionRule.IsDesc1Null() || exceptionRule.Desc1 == item.ItemInfo.Desc1;
        match[exceptionBit12] = exceptionRule.IsDesc2Null() || exceptionRule.Desc2 == item.ItemInfo.Desc2;
        match[exceptionBit13] = exceptionRule.IsDesc3Null() || exceptionRule.Desc3 == item.ItemInfo.Desc3;
        match[exceptionBit14] = exceptionRule.IsDesc4Null() || exceptionRule.Desc4 == item.ItemInfo.Desc4;
        match[exceptionBit15] = exceptionRule.IsDesc5Null() || exceptionRule.Desc5 == item.ItemInfo.Desc5;
        match[exceptionBit16] = exceptionRule.IsDesc6Null() || exceptionRule.Desc6 == item.ItemInfo.Desc6;


        // 65535 means all sixteen bits are set.
        if ( match.Data == 65535 )
          items.Add( item );
      }

      return items.ToArray();
    }

    /// <summary>
    /// Stores the given earn and spend factors on the item and marks it satisfied; without a card
    /// or a point benefit, it only logs and leaves the item unchanged.
    /// </summary>
    private void UpdateLoyaltyInformation( CardInfo card, POSBillItemCollection.POSBillItem item, decimal pntEarned, decimal amountSpent )
    {
      if ( !card.HasValue )
      {
        Logger.LogToFile( "No Card information found while updating LoyaltyInformation in loyalty benifit resolver." );
        return;
      }

      if ( !card.PointBenefit.HasValue )
      {
        Logger.LogToFile( "No PointBenefit information found while updating LoyaltyInformation in loyalty benifit resolver." );
        return;
      }

      item.LPPointBenefitId = card.PointBenefit.LPBenefitId;
      item.LPPointBenefit = card.PointBenefit.BenefitName;
      item.LPPointEarnedFactor = pntEarned;
      item.LPAmountSpendFactor = amountSpent;
      item.LoyaltySatisfied = 1;
    }

    /// <summary>
    /// Returns the points for one group of items; each rule's share and the base share are rounded
    /// to two places separately before they are added.
    /// </summary>
    private decimal CalculateTotalPoints( CardInfo card, POSBillItemCollection.POSBillItem[] loyaltyPointApplicableItems, BillPromotion billPromotion )
    {
      decimal totalPointsForCard = 0;

      //Check if there is a global benefit affecting the qualifying points :
      if ( billPromotion.Promotion != null && card.PointBenefit.LoyaltyBenefitApplicabilityDuringBillPromo == "N" )
      {
        // Policy N under an active promotion gives zero points before any item is flagged or
        // updated.
        return decimal.Zero;
      }

      foreach ( POSBillItemCollection.LPBenefitExceptionRow exception in _benefitException.Rows )
      {
        POSBillItemCollection.POSBillItem[] matchingItems = GetExceptionMatchingItems( card, exception, loyaltyPointApplicableItems, billPromotion );

        if ( matchingItems.Length == 0 )
        {
          Logger.LogToFile( string.Format( "No matching items for exception {0}. Skipping the row..", exception.LPBenefitExpDetailId ) );
          continue;
        }

        // Returns carry negative NetAmt, so the absolute sum lets the same formula serve both
        // groups; e.g. a matched NetAmt of 250 with PntAmountSpend 100 and PntPointEarned 2 gives
        // 250 / 100 × 2 = 5.
        decimal amountSpentForExceptionRule = Math.Abs( matchingItems.Sum( r => r.NetAmt ) );

        // A rule whose spend is zero or less adds no points, but its items are still flagged
        // below, so they also miss the base rate.
        if ( exception.PntAmountSpend > decimal.Zero )
        {
          totalPointsForCard += Utilities.Round( amountSpentForExceptionRule / exception.PntAmountSpend * exception.PntPointEarned, 2 );
        }

        foreach ( POSBillItemCollection.POSBillItem item in matchingItems )
        {
          // The flag keeps this item out of later rules and out of the base-rate pass; nothing in
          // this class clears it, so items already flagged on entry are skipped too.
          item.LPPointsCalculated = 1;
          UpdateLoyaltyInformation( card, item, exception.PntPointEarned, exception.PntAmountSpend );
        }
      }

      // Gathers the unclaimed items using the same promotion and original-bill checks that
      // GetExceptionMatchingItems applies.
      List<POSBillItemCollection.POSBillItem> items = new List<POSBillItemCollection.POSBillItem>();
      foreach ( POSBillItemCollection.POSBillItem item in loyaltyPointApplicableItems )
      {
        if ( item.LPPointsCalculated == 1 )
        {
          continue;
        }

        if ( !IsLoyaltyBenefitApplicableToItem( card, billPromotion, item ) )
        {
          continue;
        }

        if ( !item.IsRefPOSBillItemIdNull() )
        {
          var billItemRow = _invoice.GetBillItems( item.RefPOSBillItemId );
          var posBillId = 0;
          if ( billItemRow.Count > 0 )
          {
            posBillId = DBValueToCLRConverter.ToInt( billItemRow.Rows[0]["POSBillId"], 0 );
            if ( !_invoice.IsCustomerTaggedToOriginalBill( posBillId ) )
              continue;
          }
        }

        items.Add( item );
      }

      // E.g. a remaining NetAmt of 1250 with AmountSpent 100 and PointsEarned 1 gives 12.5 points;
      // a zero AmountSpent adds no base points, but the items still receive the benefit fields.
      decimal amountSpentfortheRemainingItems = Math.Abs( items.Sum( r => r.NetAmt ) );
      if ( card.PointBenefit.AmountSpent != decimal.Zero )
        totalPointsForCard += Utilities.Round( amountSpentfortheRemainingItems / card.PointBenefit.AmountSpent * card.PointBenefit.PointsEarned, 2 );

      // Update LP Info for the rest of the items :
      foreach ( POSBillItemCollection.POSBillItem item in items )
      {
        // Unlike rule-matched items, base-rate items are not flagged LPPointsCalculated.
        UpdateLoyaltyInformation( card, item, card.PointBenefit.PointsEarned, card.PointBenefit.AmountSpent );
      }

      return totalPointsForCard;
    }

    /// <summary>
    /// Policy A always allows the benefit. Under E with an active promotion, an item is excluded
    /// when its ItemId is among the promotion's matching items, and every item is excluded when the
    /// promotion matched nothing. Any other policy value, including N, returns true here, so N is
    /// handled only by CalculateTotalPoints.
    /// </summary>
    public bool IsLoyaltyBenefitApplicableToItem( CardInfo card, BillPromotion billPromotion, POSBillItemCollection.POSBillItem item )
    {
      if ( card.PointBenefit.LoyaltyBenefitApplicabilityDuringBillPromo == "A" )
        return true;

      // Check if there is matching item group 
      if ( card.PointBenefit.LoyaltyBenefitApplicabilityDuringBillPromo == "E" )
      {
        if ( billPromotion.Promotion != null )
        {
          if ( billPromotion.MatchingItems.Length > 0 )
          {
            var oDel = billPromotion.MatchingItems.Where( row => row.ItemId == item.ItemId ).ToArray();
            if ( oDel.Length > 0 )
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Copies the point benefit fields of every satisfied item onto the first invoice row with the
    /// same SerialNo. LoyaltySatisfied is the same flag the discount resolver sets, so items it
    /// marked are copied as well. Each SerialNo must exist in _invoice.POSBillItems, because
    /// element 0 is taken without a check.
    /// </summary>
    private void UpdateLoyaltyInformationInPOSBillItems( POSBillItemCollection.POSBillItem[] allItems )
    {
      // Update LP Info in POSBillItem DataTable.
      var loyaltyInformation = (from row in allItems.AsEnumerable()
                                where row.LoyaltySatisfied == 1
                                select new { row.SerialNo, row.LoyaltySatisfied, row.LPPointBenefitId, row.LPPointBenefit, row.LPPointEarnedFactor, row.LPAmountSpendFactor }).ToList();
      foreach ( var row in loyaltyInformation )
      {
        var item = (POSBillItemCollection.POSBillItem[])_invoice.POSBillItems.Select( "SerialNo = " + row.SerialNo );
        item[0].SerialNo = row.SerialNo;
        item[0].LPPointBenefitId = row.LPPointBenefitId;
        item[0].LPPointBenefit = row.LPPointBenefit;
        item[0].LPPointEarnedFactor = row.LPPointEarnedFactor;
        item[0].LPAmountSpendFactor = row.LPAmountSpendFactor;
        item[0].LoyaltySatisfied = row.LoyaltySatisfied;
      }
    }
  }
}
