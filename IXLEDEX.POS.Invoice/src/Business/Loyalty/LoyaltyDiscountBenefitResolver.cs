/*
 * Computes a percentage loyalty discount for each qualifying bill item from the card's discount
 * benefit and copies the result onto the invoice's bill-item rows. Resolve rebuilds the exception
 * rules, gets the invoice and store settings, and then filters items by the bill-promotion policy
 * and by the original-bill customer check for returns. For each remaining item it picks a rate:
 * the first matching exception rate, or else the card's default factor. It then stores a signed
 * discount amount on the item and finally mirrors the item values onto the invoice rows by
 * SerialNo. The helpers read fields that Resolve sets, so they depend on Resolve having run first.
 */
#region

using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using VeldeBex;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.Business.Promotion;
using NPOS.Types;
using NPOS.Types.MyStore;

#endregion

namespace IXLEDEX.POS.Invoice.Business.Loyalty
{
    using CardInfo = NPOS.Types.Customer.CardInfo;

  public class LoyaltyDiscountBenefitResolver
  {
    /// <summary>
    /// Exception rules from the card's discount benefit, rebuilt on every Resolve call;
    /// GetExceptionalDiscountRate scans them in row order.
    /// </summary>
    private POSBillItemCollection.LPBenefitExceptionDataTable _benefitException;

    /// <summary>
    /// Sixteen single-bit masks, one per compared field; InitializeExceptionMatch sets them to 1,
    /// 2, 4 and so on up to 32768, so all sixteen set gives 65535.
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
    /// Assigned in Resolve from the Unity container and read by
    /// UpdateLoyaltyInformationInPOSBillItems, so that method depends on Resolve having set it.
    /// </summary>
    private IInvoice _invoice;
    /// <summary>
    /// Read only for IsGlobalPOSReturnAllowed, which gates the search-result customer check for
    /// returns.
    /// </summary>
    private MyStoreInfo _storeInfo;

    /// <summary>
    /// Writes the discount amount, factor, benefit id and name and LoyaltySatisfied = 1 onto each
    /// qualifying item, then mirrors them to the invoice rows; items skipped by the promotion or
    /// return checks keep their existing values.
    /// </summary>
    public void Resolve( CardInfo card, POSBillItemCollection.POSBillItem[] loyaltyApplicableItems, BillPromotion billPromotion )
    {
      _benefitException = new POSBillItemCollection.LPBenefitExceptionDataTable();
      Utilities.BuildTypedDataTable( _benefitException, card.DiscountBenefit.Exceptions );

      _invoice = Unity.Instance.Resolve<IInvoice>();
      _storeInfo = MyStoreInfo.Get();

      // Policy N with an active bill promotion gives no item a discount, and the method returns
      // before any invoice row is touched.
      if ( billPromotion.Promotion != null && card.DiscountBenefit.LoyaltyBenefitApplicabilityDuringBillPromo == "N" )
      {
        return;
      }

      foreach ( var item in loyaltyApplicableItems )
      {
        decimal? discountFactor;
        // Check for E (No Loyalty on Items Matching Promotion)
        if ( card.DiscountBenefit.LoyaltyBenefitApplicabilityDuringBillPromo == "E" )
        {
          // With an active promotion, an item is skipped when its ItemId is among the promotion's
          // matching items; if the promotion matched nothing, every item is skipped.
          if ( billPromotion.Promotion != null )
          {
            if ( billPromotion.MatchingItems.Length > 0 )
            {
              var oDel = billPromotion.MatchingItems.Where(row => row.ItemId == item.ItemId).ToArray();
              if ( oDel.Length > 0 )
              {
                continue;
              }
            }
            else
            {
              continue;
            }
          }
        }

        // A line that references an earlier bill item is a return; when global returns are
        // allowed, it gets a discount only if the original bill carried a customer.
        if ( !item.IsRefPOSBillItemIdNull() )
        {
          if ( _storeInfo.IsGlobalPOSReturnAllowed == 1 )
          {
            // Search rows are keyed as store id, a hyphen and the bill item id, e.g. store S1 and
            // item 42 give S1-42; the first hit is used, and an empty CUSTOMERID skips the item.
            var billDetailRows = _invoice.POSBillSearchItems.Where( i => i.POSBILLITEMID == item.RefStoreCUID + "-" + item.RefPOSBillItemId.ToString() );
            if ( billDetailRows.Count() > 0 )
            {
              var row = billDetailRows.ToList()[0];
              if ( String.IsNullOrEmpty( row.CUSTOMERID ) )
                continue;
              if ( row.BILLTYPE == "Local" )
              {
                // For a local original bill, its POSBillId decides whether a customer was tagged;
                // if GetBillItems returns no row, the item still gets the discount.
                var billItemRow = _invoice.GetBillItems( item.RefPOSBillItemId );
                var posBillId = 0;
                if ( billItemRow.Count > 0 )
                {
                  posBillId = DBValueToCLRConverter.ToInt( billItemRow.Rows[0]["POSBillId"], 0 );
                  if ( !_invoice.IsCustomerTaggedToOriginalBill( posBillId ) )
                    continue;
                }
              }
            }
            else
            {
              // The same local lookup is used when the search results hold no row for the key.
              var billItemRow = _invoice.GetBillItems( item.RefPOSBillItemId );
              var posBillId = 0;
              if ( billItemRow.Count > 0 )
              {
                posBillId = DBValueToCLRConverter.ToInt( billItemRow.Rows[0]["POSBillId"], 0 );
                if ( !_invoice.IsCustomerTaggedToOriginalBill( posBillId ) )
                  continue;
              }
            }
          }
        }



        // A matching exception rate overrides the card's default DiscountFactor.
        discountFactor = GetExceptionalDiscountRate(item);

        if (!discountFactor.HasValue)
          discountFactor = card.DiscountBenefit.DiscountFactor;

        // A RefPOSBillItemId of DBNull or 0 counts as a new line, which is split by the sign of
        // Qty; any other value is a return against a bill.
        ItemSaleReturnStates rm;
        if (item.IsRefPOSBillItemIdNull() || item.RefPOSBillItemId == 0) //DBNull value is for new Item
          if (item.Qty < 0)
            rm = ItemSaleReturnStates.ReturnAdhoc;
          else
            rm = ItemSaleReturnStates.Sale;
        else
        {
          rm = ItemSaleReturnStates.ReturnAgainstBill;
        }

        // Both return states force a negative amount of -|gross × factor / 100|, while a sale
        // keeps the sign of MGrossAmt; e.g. gross 200 and factor 10 give 20 for a sale and -20 for
        // either kind of return.
        if ( rm == ItemSaleReturnStates.ReturnAdhoc )
          item.LPDiscountAmt = -1 * Math.Abs( ToDecimal( item.MGrossAmt ) * ( ToDecimal( discountFactor.Value ) / 100 ) );
        else if ( rm == ItemSaleReturnStates.Sale )
          item.LPDiscountAmt = ToDecimal( item.MGrossAmt ) * ( ToDecimal( discountFactor.Value ) / 100 );
        else if ( rm == ItemSaleReturnStates.ReturnAgainstBill )
        {
          item.LPDiscountAmt = -1 * Math.Abs( ToDecimal( item.MGrossAmt ) * ( ToDecimal( discountFactor.Value ) / 100 ) );
        }

        item.LPDiscountBenefitId = card.DiscountBenefit.LPBenefitId;
        item.LPDiscountBenefit = card.DiscountBenefit.BenefitName;
        item.LPDiscountFactor = discountFactor.Value;
        item.LoyaltySatisfied = 1;
      }

      UpdateLoyaltyInformationInPOSBillItems( loyaltyApplicableItems );

    }

    /// <summary>
    /// Sums LPDiscountAmt per SerialNo over the satisfied items and writes each total and the
    /// benefit fields onto the first invoice row with that SerialNo. Each SerialNo must exist in
    /// _invoice.POSBillItems, because element 0 is taken without a check, and rows already marked
    /// satisfied before the call are included.
    /// </summary>
    private void UpdateLoyaltyInformationInPOSBillItems( POSBillItemCollection.POSBillItem[] loyaltyAppliedItems )
    {
      var loyaltyInfomation =
          (from row in loyaltyAppliedItems.AsEnumerable()
           where row.LoyaltySatisfied == 1 group row by row.Field<int>( "SerialNo" ) into grp
           select new { SerialNo = grp.Key, LPDiscountAmt = grp.Sum(r => r.Field<decimal>( "LPDiscountAmt" )) }).ToList();

      //Update DiscAmt in POSBillItem DataTable.
      foreach ( var row in loyaltyInfomation )
      {
        var items = (POSBillItemCollection.POSBillItem[])_invoice.POSBillItems.Select( "SerialNo = " + row.SerialNo );
        items[0].LPDiscountAmt = row.LPDiscountAmt;
      }

      // Update LP Info in POSBillItem DataTable.
      var basicLPInfo = (from row in loyaltyAppliedItems.AsEnumerable()
                         where row.LoyaltySatisfied == 1
                         select new { row.SerialNo, row.LoyaltySatisfied, row.LPDiscountBenefitId, row.LPDiscountBenefit, row.LPDiscountFactor }).ToList();
      foreach ( var row in basicLPInfo )
      {
        var item = (POSBillItemCollection.POSBillItem[])_invoice.POSBillItems.Select( "SerialNo = " + row.SerialNo );
        item[0].SerialNo = row.SerialNo;
        item[0].LPDiscountBenefitId = row.LPDiscountBenefitId;
        item[0].LPDiscountBenefit = row.LPDiscountBenefit;
        item[0].LPDiscountFactor = row.LPDiscountFactor;
        item[0].LoyaltySatisfied = row.LoyaltySatisfied;
      }
    }

    /// <summary>
    /// Passes 0.00m as the fallback to DBValueToCLRConverter.ToDecimal for gross amounts and
    /// factors.
    /// </summary>
    private decimal ToDecimal( object fieldValue )
    {
      return DBValueToCLRConverter.ToDecimal( fieldValue, 0.00m );
    }


    /// <summary>
    /// Assigns the sixteen masks, each CreateMask call returning the bit above its argument; the
    /// new BitVector32 is local to this method, so the caller's vector keeps its own value.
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
    /// Returns the DisFactor of the first exception row whose every set field equals the item's
    /// value, or null when there are no rows or no row matches.
    /// </summary>
    private decimal? GetExceptionalDiscountRate( POSBillItemCollection.POSBillItem item )
    {
      if ( _benefitException.Rows.Count == 0 )
        return null;

      BitVector32 match = new BitVector32( 0 );
      InitializeExceptionMatch( match );

      foreach ( POSBillItemCollection.LPBenefitExceptionRow exception in _benefitException )
      {
        // This all-null test covers Division through Cat6 only, so a row that sets just Desc
        // fields is still evaluated.
        if ( exception.IsDivisionNull() && exception.IsSectionNull() && exception.IsDepartmentNull() && exception.IsArticleNull() && exception.IsCat1Null() && exception.IsCat2Null() && exception.IsCat3Null() && exception.IsCat4Null() && exception.IsCat5Null() && exception.IsCat6Null() )
        {
          Logger.LogToFile( "All exception conditions are null for the current exception. Skipping this row..." );
          continue;
        }
        // A null rule field counts as a match, so each row acts as an AND of its set fields; all
        // sixteen bits are rewritten per row, so no result carries over from the previous row.
        match[exceptionBit1] = exception.IsDivisionNull() || exception.Division == item.ItemInfo.Division;
        match[exceptionBit2] = exception.IsSectionNull() || exception.Section == item.ItemInfo.Section;
        match[exceptionBit3] = exception.IsDepartmentNull() || exception.Department == item.ItemInfo.Department;
        match[exceptionBit4] = exception.IsArticleNull() || exception.Article == item.ItemInfo.Article;
        match[exceptionBit5] = exception.IsCat1Null() || exception.Cat1 == item.ItemInfo.Cat1;
        match[exceptionBit6] = exception.IsCat2Null() || exception.Cat2 == item.ItemInfo.Cat2;
        match[exceptionBit7] = exception.IsCat3Null() || exception.Cat3 == item.ItemInfo.Cat3;
        match[exceptionBit8] = exception.IsCat4Null() || exception.Cat4 == item.ItemInfo.Cat4;
        match[exceptionBit9] = exception.IsCat5Null() || exception.Cat5 == item.ItemInfo.Cat5;
        match[exceptionBit10] = exception.IsCat6Null() || exception.Cat6 == item.ItemInfo.Cat6;
        match[exceptionBit11] = exception.IsDesc1Null() || exception.Desc1 == item.ItemInfo.Desc1;
        match[exceptionBit12] = exception.IsDesc2Null() || exception.Desc2 == item.ItemInfo.Desc2;
        match[exceptionBit13] = exception.IsDesc3Null() || exception.Desc3 == item.ItemInfo.Desc3;
        match[exceptionBit14] = exception.IsDesc4Null() || exception.Desc4 == item.ItemInfo.Desc4;
        match[exceptionBit15] = exception.IsDesc5Null() || exception.Desc5 == item.ItemInfo.Desc5;
        match[exceptionBit16] = exception.IsDesc6Null() || exception.Desc6 == item.ItemInfo.Desc6;

        // 65535 means all sixteen bits are set; e.g. a row with only Department set to D10 matches
        // any item in D10.
        if ( match.Data == 65535 )
          return exception.DisFactor;
      }

      return null;
    }
  }
}
