/*
 * Applies loyalty and coupon discounts to the current bill, checks gift vouchers and credit notes
 * before they are accepted as payment, and builds the two text lines shown on the customer
 * display. Loyalty and coupon methods read their inputs from application settings or the
 * customer's card, pick the eligible bill rows from _posBillItems, pass them to discount or point
 * calculators, and then recompute the bill total. The display methods fill a per-event pair of
 * line templates with fixed-width values from one bill item and from the bill totals, store them
 * in VFDLine1 and VFDLine2, and raise a refresh event. The gift voucher and credit note checks
 * return or throw a readable reason on the first failed rule.
 */
using System;
using System.Data;
using System.Linq;
using System.Transactions;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security.Business;
using Microsoft.Practices.Unity;
using IXLEDEX.Common;
using IXLEDEX.DocNumbering;
using IXLEDEX.POS.Invoice.Business.Loyalty;
using IXLEDEX.POS.Invoice.Business.Validators;
using IXLEDEX.POS.Invoice.Business.Promotion;
using IXLEDEX.POS.Invoice.DataAccess;
using IXLEDEX.SharedBusiness;
using IXLEDEX.SharedUI;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types;
using VeldeBex.Types;
using IXLEDEX.Security.Business;
using Newtonsoft.Json;
using IXLEDEX.POS.Terminal;

namespace IXLEDEX.POS.Invoice.Business
{
	/// <summary>
	/// This is the aggregate root object. Invoice transactional objects should be 
	/// manipulated only via this object.
	/// </summary>
	public partial class InvoiceModel : RootBusinessObjectBase, IInvoice
	{
        #region Queries

        /// <summary>
        /// Resolves the loyalty discount.
        /// </summary>
        public void ResolveLoyaltyBenefit()
        {
            _performanceTrace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin ResolveLoyaltyBenefit"));

            // Only one loyalty source is applied per call: the EMR program, then the ER program,
            // then a Capillary CRM link on the terminal, and otherwise the customer's own loyalty
            // card.
            if (ThirdPartyLoyalty == Business.ThirdPartyLoyalty.EMR)
            {
                // The EMR benefit exists only after an EMR point response has been stored under
                // this setting key; without it nothing is discounted and the bill total is not
                // recomputed.
                if (VeldeBex.AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
                {
                    decimal applicableBenefitAmount = VeldeBex.AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").BenefitValue;
                    // The benefit value is handed over as one amount, and the bill total is
                    // recomputed right after so that net payable reflects the new discount.
                    ComputeEasyRewardsDiscount(applicableBenefitAmount);
                    ComputeBillLevelTotal();
                }
            }
            else if (ThirdPartyLoyalty == Business.ThirdPartyLoyalty.ER)
            {

                // The mode is upper-cased and trimmed before comparing, so values such as "
                // discount " or "Discount" also match; any other mode leaves the ER branch with no
                // change to the bill.
                if (RedemptionMode.ToUpper().Trim() == "DISCOUNT")
                {                    
                    if (VeldeBex.AppContext.HasSettings<EasyRewardzSettings>("EasyRewardzSettings"))
                    {
                        // The setting check above only gates this step; the amount itself comes
                        // from the EasyRewardzSettings instance resolved from the Unity container.
                        EasyRewardzSettings ERSettings = Unity.Instance.Resolve<EasyRewardzSettings>();
                        decimal applicableBenefitAmount = ERSettings.BenefitDiscountAmount;
                        ComputeEasyRewardsDiscount(applicableBenefitAmount);
                        ComputeBillLevelTotal();
                    }
                }

            }
            else if(_currentTerminal.IsCRMIntegrated && _currentTerminal.CRMIntegrationShortCode == "CAPILLARY1")
            {
                // A zero or negative stored Capillary amount is ignored, so calling this with no
                // Capillary discount leaves the bill untouched.
                if (_capillaryDiscountAmount > decimal.Zero)
                    ComputeCapillaryDiscount(_capillaryDiscountAmount);
            }
            else
            {
                // Card benefits apply only when the customer has a card that has not expired; the
                // discount benefit and the point benefit are then handled independently, and a
                // card may have either, both or neither.
                if (Customer.Card.HasValue && !Customer.Card.IsExpired)
                {
                    if (Customer.Card.DiscountBenefit.HasValue)
                    {
                        using (BypassAuthorizationChecks)
                        {
                            // The card's setting is compared as an int with the enum value, so
                            // only ApplyOnlyOnItemsNotUnderItemPromo narrows the rows; any other
                            // value sends every bill row to the resolver.
                            int applyOnItemPromo = Customer.Card.DiscountBenefit.
                                LoyaltyBenefitApplicabilityDuringItemPromo;

                            if (applyOnItemPromo == (int)
                                LoyaltyBenefitApplicabilityDuringItemPromo.
                                ApplyOnlyOnItemsNotUnderItemPromo)
                            {
                                // DataTable.Select returns the rows whose ItemPromoSatisfied
                                // column is 0, that is, rows not already covered by an item
                                // promotion; the cast relies on the typed table returning its
                                // typed row array.
                                POSBillItemCollection.POSBillItem[] noPromoItems =
                                    (POSBillItemCollection.POSBillItem[])
                                    _posBillItems.Select("ItemPromoSatisfied = 0");

                                // When every row is under an item promotion the discount resolver
                                // is not called at all, but the rows are still recomputed below.
                                if (noPromoItems.Length > 0)
                                {
                                    _loyaltyDiscountResolver.Resolve(Customer.Card,
                                        noPromoItems, _billPromotion);
                                }
                            }
                            else
                            {
                                _loyaltyDiscountResolver.Resolve(Customer.Card,
                                    _posBillItems.ToArray(), _billPromotion);
                            }
                        }


                        // If strike price is incentivised, anyway we need to recalculate

                        foreach (POSBillItemCollection.POSBillItem Item in _posBillItems)
                        {
                            // Each row is recomputed by serial number whether or not the resolver
                            // ran, so that any change it made to item prices or discounts reaches
                            // each row's amounts before the bill total is summed.
                            ComputeItemRow(Item.SerialNo);
                        }
                        ComputeBillLevelTotal();
                    }

                    if (Customer.Card.PointBenefit.HasValue)
                    {
                        // Points start as null, so if the promo filter leaves no rows,
                        // LPPointsEarned ends up null rather than zero.
                        decimal? points = null;
                        using (BypassAuthorizationChecks)
                        {
                            // Every row's calculated points are cleared first, so rows excluded by
                            // the promo filter do not keep points from an earlier resolution of
                            // the same bill.
                            foreach (POSBillItemCollection.POSBillItem Item in _posBillItems)
                                Item.LPPointsCalculated = 0; // Reset
                            int applyOnItemPromo = Customer.Card.PointBenefit.LoyaltyBenefitApplicabilityDuringItemPromo;

                            if (applyOnItemPromo == (int)
                                LoyaltyBenefitApplicabilityDuringItemPromo.
                                ApplyOnlyOnItemsNotUnderItemPromo)
                            {
                                POSBillItemCollection.POSBillItem[] noPromoItems =
                                    (POSBillItemCollection.POSBillItem[])
                                    _posBillItems.Select("ItemPromoSatisfied = 0");

                                if (noPromoItems.Length > 0)
                                {
                                    // The points resolver returns the total for the bill, which is
                                    // stored on the invoice, while per-row points are set on the
                                    // rows passed to it.
                                    points = _loyaltyPointsResolver.Resolve(Customer.Card,
                                        noPromoItems, _billPromotion);
                                }
                            }
                            else
                            {
                                points = _loyaltyPointsResolver.
                                    Resolve(Customer.Card, _posBillItems.ToArray(),
                                    _billPromotion);
                            }
                            LPPointsEarned = points;
                        }
                    }


                }
            }
            _performanceTrace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End ResolveLoyaltyBenefit"));
        }

        /// <summary>
        /// Resolves the E-R coupon benefits.
        /// </summary>
        public void ResolveERCouponBenefit(out string returnString)
        {
            _performanceTrace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin ResolveERCouponBenefit"));
            returnString = "";
			// Without a stored ER coupon the method returns quietly with an empty returnString and
			// leaves the bill as it is.
			if (!VeldeBex.AppContext.HasSettings<EasyRewardzCoupon>("ERCoupon"))
				return;

            EasyRewardzCoupon ERCouponData = VeldeBex.AppContext.GetSetting<EasyRewardzCoupon>("ERCoupon");
            string posCoupon = ERCouponData.POSPromo;
            string discountType = ERCouponData.CouponDiscountType;
            decimal discountValue = ERCouponData.CouponDiscountValue;
            decimal? minRedemptionValue = ERCouponData.ERCouponOffer.MinimumRedemptionValue;
            // The offer's flag is stored as an int; only the value 1 allows the coupon on rows
            // that already have an item promotion.
            bool AllowOnPromoItems = (ERCouponData.ERCouponOffer.AllowOnPromoItems == 1 ? true : false);
            decimal maxAmount = ERCouponData.MaxValue;

            // The coupon's POS promo code selects its assortment rows; the first table of the
            // result decides whether eligibility comes from assortments or from the whole bill.
            DataSet CouponAssortmentDetails = _DAL.GetCouponAssortmentDetails(posCoupon);

            POSBillItemCollection.POSBillItemDataTable matchedItemsTable = new POSBillItemCollection.POSBillItemDataTable();
            
            // A key of ItemId plus SerialNo makes Merge update an existing row instead of adding a
            // second copy, so a bill row matched by two assortments appears once in the eligible
            // set.
            matchedItemsTable.PrimaryKey = new DataColumn[] { matchedItemsTable.Columns["ItemId"],matchedItemsTable.Columns["SerialNo"] };

            
            //Check if coupon is associated with any assortments
            if (CouponAssortmentDetails.Tables[0].Rows.Count > 0)
            {
                Assortment itemAssortment = new Assortment();

                foreach (DataRow dr in CouponAssortmentDetails.Tables[0].Rows)
                {
                    //1. Get the assortments defined on the coupon.
                    string assortmentId = DBValueToCLRConverter.ToString(dr["AssrtId"],"");
                    // Each assortment row is looked up by its AssrtId, with a null id converted to
                    // an empty string first.
                    itemAssortment = Assortment.Get(assortmentId);
                   

                    // 2. Get the eligible items for coupon discount, based on the criteria in the assortment.
                    PriceSortingInfo psi = new PriceSortingInfo("RSP",SortOrders.Ascending);
                    POSBillItemCollection.POSBillItem[] matchedItems;

                    // Both branches differ only in the third argument to GetMatchingItems, which
                    // is true exactly when the coupon is not allowed on promo items; matches are
                    // requested in ascending RSP order.
                    if (AllowOnPromoItems)
                    {
                        matchedItems = AssortmentFetcher.GetMatchingItems(itemAssortment, _posBillItems, false, false, false, psi, null, false);
        
                        if(matchedItems.Length > 0)
                            matchedItemsTable.Merge(matchedItems.CopyToDataTable());
                    }
                    else
                    {
                        matchedItems = AssortmentFetcher.GetMatchingItems(itemAssortment, _posBillItems, true, false, false, psi, null, false);

                        if (matchedItems.Length > 0)
                            matchedItemsTable.Merge(matchedItems.CopyToDataTable());
                    }
                }

                //If no match found for coupon discount, return with "No matching items found." message.
                if (matchedItemsTable.Rows.Count == 0)
                {
                    // The reason is written to the out parameter and to the coupon data before the
                    // exception is thrown, so the coupon object records why no discount was
                    // applied.
                    returnString = "No matching items found."; 
                    ERCouponData.IsDiscountApplied = false;
                    ERCouponData.DiscountNotAppliedReason = returnString;
                    throw new BLLException("No matching items found.Coupon cannot be applied.", InformationType.Critical);
                }
            }
            else
            {
                // With no assortments defined, eligibility falls back to the whole bill, minus
                // rows already satisfied by an item promotion unless the coupon allows them.
                if (!AllowOnPromoItems)
                {
                    if(_posBillItems.Select("ItemPromoSatisfied = 0").Length>0)
                        matchedItemsTable.Merge(_posBillItems.Select("ItemPromoSatisfied = 0").CopyToDataTable());
                }
                else
                {
                    // Merging the full bill table copies every row into the eligible table.
                    if(_posBillItems.Rows.Count > 0)
                        matchedItemsTable.Merge(_posBillItems);
                }
                //If no match found for coupon discount, return with "No matching items found." message.
                if (matchedItemsTable.Rows.Count == 0)
                {
                    returnString = "No matching items found.";
                    ERCouponData.IsDiscountApplied = false;
                    ERCouponData.DiscountNotAppliedReason = returnString;
                    throw new BLLException("No matching items found. Coupon cannot be applied.", InformationType.Critical);
                }
            }

            // The coupon data and the deduplicated eligible rows go to the bill-level coupon
            // calculation, and only afterwards is the bill total recomputed.
            ComputeBillLevelCouponDiscount(ERCouponData,matchedItemsTable);

			ComputeBillLevelTotal();
            _performanceTrace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End ResolveERCouponBenefit"));
		}

        /// <summary>
        /// Resolves the EMR coupon benefits.
        /// </summary>
        public void ResolveEMRCouponBenefit(out string returnString)
        {
            _performanceTrace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin ResolveEMRCouponBenefit"));
            returnString = "";
            // As with the ER coupon, a missing stored EMR coupon means no work and an empty
            // returnString.
            if (!VeldeBex.AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
                return;

            EMRCoupon EMRCouponData = VeldeBex.AppContext.GetSetting<EMRCoupon>("EMRCoupon");
            string posCoupon = EMRCouponData.POSPromo;
            string discountType = EMRCouponData.CouponDiscountType;
            decimal discountValue = EMRCouponData.CouponDiscountValue;
            decimal? maxAmount = EMRCouponData.MaxValue;
            // Only the value 1 of AllowRedemptionOnPromoItem lets promo-satisfied rows qualify.
            bool AllowOnItemPromo = (EMRCouponData.AllowRedemptionOnPromoItem == 1) ? true : false;
            POSBillItemCollection.POSBillItemDataTable matchedItemsTable = new POSBillItemCollection.POSBillItemDataTable();

            // Assortment matching runs only when the coupon carries an offer; if an offer exists
            // but no assortment rows come back, nothing is merged and the empty-table check below
            // throws.
            if (EMRCouponData.EMRCouponOffer != null)
            {

                DataSet CouponAssortmentDetails = _DAL.GetCouponAssortmentDetails(posCoupon);

                // As in the ER path, the ItemId plus SerialNo key keeps a row matched by several
                // assortments from being counted twice.
                matchedItemsTable.PrimaryKey = new DataColumn[] { matchedItemsTable.Columns["ItemId"], matchedItemsTable.Columns["SerialNo"] };


                //Check if coupon is associated with any assortments
                if (CouponAssortmentDetails.Tables[0].Rows.Count > 0)
                {
                    Assortment itemAssortment = new Assortment();

                    foreach (DataRow dr in CouponAssortmentDetails.Tables[0].Rows)
                    {
                        //1. Get the assortments defined on the coupon.
                        string assortmentId = DBValueToCLRConverter.ToString(dr["AssrtId"], "");
                        itemAssortment = Assortment.Get(assortmentId);


                        // 2. Get the eligible items for coupon discount, based on the criteria in the assortment.
                        PriceSortingInfo psi = new PriceSortingInfo("RSP", SortOrders.Ascending);
                        POSBillItemCollection.POSBillItem[] matchedItems;

                        // The third argument to GetMatchingItems is true exactly when promo rows
                        // are excluded; matches are sorted by RSP ascending.
                        if (AllowOnItemPromo)
                        {
                            matchedItems = AssortmentFetcher.GetMatchingItems(itemAssortment, _posBillItems, false, false, false, psi, null, false);

                            if (matchedItems.Length > 0)
                                matchedItemsTable.Merge(matchedItems.CopyToDataTable());
                        }
                        else
                        {
                            matchedItems = AssortmentFetcher.GetMatchingItems(itemAssortment, _posBillItems, true, false, false, psi, null, false);

                            if (matchedItems.Length > 0)
                                matchedItemsTable.Merge(matchedItems.CopyToDataTable());
                        }
                    }
                }
            }
            else
            {
                // Without an offer, eligible rows are either all bill rows or only those with
                // ItemPromoSatisfied = 0, depending on the coupon flag.
                if (!AllowOnItemPromo)
                {
                    if (_posBillItems.Select("ItemPromoSatisfied = 0").Length > 0)
                        matchedItemsTable.Merge(_posBillItems.Select("ItemPromoSatisfied = 0").CopyToDataTable());
                }
                else
                {
                    if (_posBillItems.Rows.Count > 0)
                        matchedItemsTable.Merge(_posBillItems);
                }
            }

            //No matching items found for coupon discount.
            if (matchedItemsTable.Rows.Count == 0)
            {
                // An empty eligible set records the reason on the out parameter and the coupon
                // data, then stops with a critical BLLException, so no discount and no total
                // recomputation happen.
                returnString = "No item in the bill to apply coupon.";
                EMRCouponData.IsDiscountApplied = false;
                EMRCouponData.DiscountNotAppliedReason = returnString;
                throw new BLLException("No item in the bill to apply coupon.", InformationType.Critical);
            }

            // The eligible rows are passed to the EMR-specific bill-level discount, then the bill
            // total is refreshed from the updated rows.
            ComputeBillLevelEMRCouponDiscount(EMRCouponData, matchedItemsTable);

            ComputeBillLevelTotal();
            _performanceTrace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End ResolveEMRCouponBenefit"));
        }

		/// <summary>
		/// Used to resolve only one coupon discount for an entire bill.
		/// </summary>
		/// <returns></returns>
		public bool CanApplyEMRCoupon(out string message)
		{
			message = null;
			// The presence of a stored EMR coupon is taken to mean one has already been applied,
			// so a second one is refused with a message; with none stored, message stays null.
			if (!VeldeBex.AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
			{
				return true;
			}
			else
			{
				message = "Coupon Discount has already been applied.";
				return false;
			}
		}

		/// <summary>
		/// Returns Gift Voucher Data.
		/// </summary>
		/// <returns></returns>
		private bool CanRedeemGiftVoucher(string gvNo, out DataSet gvData, 
			out string failureReason)
		{
			failureReason = string.Empty;
			gvData = null;
			// When the voucher has neither an expiry nor a valid-upto date, effectiveDateType
			// stays empty, so neither expiry message below can be produced and the voucher passes
			// the date rule.
			DateTime effectiveDate = DateTime.Now;
			string effectiveDateType = string.Empty;

            // Voucher data is fetched remotely, and only the first row of the first table is read.
            DataSet ds = GetGiftVoucherDataFromWEB(gvNo);

			// An unknown voucher number fails before any flag or date is read.
			if (ds.Tables[0].Rows.Count == 0)
			{
				failureReason = string.Format("Gift voucher '{0}' does not exist.", gvNo);
				return false;
			}

			// DBValueToCLRConverter turns database values into CLR types; null handling for the
			// flags depends on that converter.
			bool RedeemedFlag = DBValueToCLRConverter.ToBoolean(ds.Tables[0].Rows[0]["IsRedeemed"]);
			bool LockedFlag = DBValueToCLRConverter.ToBoolean(ds.Tables[0].Rows[0]["IsLocked"]);

			DateTime? expirationDate = DBValueToCLRConverter.ToNullableDateTime(
				ds.Tables[0].Rows[0]["ExpiresOn"]);
			DateTime? validUpto = DBValueToCLRConverter.ToNullableDateTime(
				ds.Tables[0].Rows[0]["ValidUpto"]);
			string LockedCUID = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["LockedCUID"],"");
			DateTime? LockedDate = DBValueToCLRConverter.ToNullableDateTime(ds.Tables[0].Rows[0]["LockedOn"]);
			// The locked terminal value is split on ':' and the second piece is shown, so "A:B"
			// displays "B"; a value without ':' shows an empty terminal.
			string[] LockedTerminalRaw = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["LockedTerminal"], "").Split(new char[] { ':' });
			string LockedSiteCode = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["LockedSiteName"], "");
			string LockedTerminal = string.Empty;

			if (LockedTerminalRaw.Length > 1)
				LockedTerminal = LockedTerminalRaw[1];

			// Lock is checked before redemption, so a voucher that is both locked and redeemed
			// reports the lock.
			if (LockedFlag == true)
			{
				failureReason = string.Format("Gift voucher no. '{0}' is locked for redemption.\n\nLocked by Site: {1}({2})" +
					"\nLocked Terminal: {3}\nLocked Date: {4}", gvNo, LockedSiteCode,LockedCUID,LockedTerminal, LockedDate.Value.ToString("dd/MM/yyyy hh:mm:ss"));
				return false;
			}

			if (RedeemedFlag == true)
			{
				failureReason = string.Format("Gift voucher no. '{0}' is already redeemed. Can not redeem in current bill.", gvNo);
				return false;
			}

			// The earlier of the two dates wins; when they are equal the valid-upto date and its
			// message are used. For example, expiry on day 10 and valid-upto on day 12 give day 10
			// with type "E".
			if (expirationDate.HasValue && validUpto.HasValue)
			{
				if (expirationDate.Value >= validUpto.Value)
				{
					effectiveDate = validUpto.Value;
					effectiveDateType = "V";
				}
				else
				{
					effectiveDate = expirationDate.Value;
					effectiveDateType = "E";
				}
			}
			// When only one date is present, that date alone decides, with its own message type.
			if (!expirationDate.HasValue && validUpto.HasValue)
			{
				effectiveDate = validUpto.Value;
				effectiveDateType = "V";
			}
			if (expirationDate.HasValue && !validUpto.HasValue)
			{
				effectiveDate = expirationDate.Value;
				effectiveDateType = "E";
			}
			// Only calendar dates are compared, so a voucher stays redeemable for the whole of its
			// effective day and fails from the next day.
			if (VeldeBex.AppContext.CurrentDate.Date > effectiveDate.Date)
			{
				if (effectiveDateType == "E")
				{
					failureReason = string.Format("Gift voucher no. '{0}' was expired on '{1}'. Can not redeem in current bill.", gvNo, effectiveDate.ToLongDateString());
					return false;
				}
				if (effectiveDateType == "V")
				{
					failureReason = string.Format("Gift voucher no. '{0}' was valid upto '{1}'. Can not redeem in current bill.", gvNo, effectiveDate.ToLongDateString());
					return false;
				}
			}

			// The data set is handed back only when every check passes; on any failure gvData
			// stays null.
			gvData = ds;
			return true;
		}

        #endregion

        #region VFD Methods

        /// <summary>
        /// Shows the just-entered item, passed in directly, rather than falling back to the last
        /// bill row.
        /// </summary>
        private void BuildVFDDisplayOnItemEntry(POSBillItemCollection.POSBillItem Item)
        {
            // Terminals without a configured display port skip all template work and raise no
            // refresh event.
            if (string.IsNullOrEmpty(_currentTerminal.VFDPort))
                return;

            try
            {
                string vfdLine1 = _currentTerminal.VFDSetting.VFDItemEntryLine1;
                string vfdLine2 = _currentTerminal.VFDSetting.VFDItemEntryLine2;

                // Placeholders in both templates are replaced in place; the item given here fills
                // the item fields.
                ParseVFDLines(ref vfdLine1, ref vfdLine2, Item);

                VFDLine1 = vfdLine1;
                VFDLine2 = vfdLine2;
                // The lines are stored on the model first, so handlers of the refresh event read
                // the new text.
                OnVFDRefreshRequired(this);
            }
            catch (Exception ex)
            {
                // Any failure blanks both lines and is logged without being rethrown, so a display
                // fault cannot stop the billing operation that triggered it.
                VFDLine1 = "";
                VFDLine2 = "";

                // Do not hurt the client application
                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Idle, payment, bill-save and customer-tag displays follow the same steps as item entry
        /// but use their own template pair and take item values from the last bill row.
        /// </summary>
        private void BuildVFDDisplayOnIdle()
        {
            if (string.IsNullOrEmpty(_currentTerminal.VFDPort))
                return;

            try
            {
                string vfdLine1 = _currentTerminal.VFDSetting.VFDIdleLine1;
                string vfdLine2 = _currentTerminal.VFDSetting.VFDIdleLine2;

                // No item is passed, so the last row of the bill, if any, supplies the item
                // placeholders.
                ParseVFDLines(ref vfdLine1, ref vfdLine2);

                VFDLine1 = vfdLine1;
                VFDLine2 = vfdLine2;
                OnVFDRefreshRequired(this);
            }
            catch (Exception ex)
            {
                VFDLine1 = "";
                VFDLine2 = "";

                // Do not hurt the client application
                Logger.LogError(ex);
            }
        }

        private void BuildVFDDisplayOnPayment()
        {
            if (string.IsNullOrEmpty(_currentTerminal.VFDPort))
                return;

            try
            {
                string vfdLine1 = _currentTerminal.VFDSetting.VFDPaymentLine1;
                string vfdLine2 = _currentTerminal.VFDSetting.VFDPaymentLine2;

                ParseVFDLines(ref vfdLine1, ref vfdLine2);

                VFDLine1 = vfdLine1;
                VFDLine2 = vfdLine2;
                OnVFDRefreshRequired(this);
            }
            catch (Exception ex)
            {
                VFDLine1 = "";
                VFDLine2 = "";

                // Do not hurt the client application
                Logger.LogError(ex);
            }
        }

        private void BuildVFDDisplayOnBillSave()
        {
            if (string.IsNullOrEmpty(_currentTerminal.VFDPort))
                return;

            try
            {
                string vfdLine1 = _currentTerminal.VFDSetting.VFDBillSaveLine1;
                string vfdLine2 = _currentTerminal.VFDSetting.VFDBillSaveLine2;

                ParseVFDLines(ref vfdLine1, ref vfdLine2);

                VFDLine1 = vfdLine1;
                VFDLine2 = vfdLine2;
                OnVFDRefreshRequired(this);
            }
            catch (Exception ex)
            {
                VFDLine1 = "";
                VFDLine2 = "";

                // Do not hurt the client application
                Logger.LogError(ex);
            }
        }

        private void BuildVFDDisplayOnCustomerTag()
        {
            if (string.IsNullOrEmpty(_currentTerminal.VFDPort))
                return;

            try
            {
                string vfdLine1 = _currentTerminal.VFDSetting.VFDCustomerTagLine1;
                string vfdLine2 = _currentTerminal.VFDSetting.VFDCustomerTagLine2;

                ParseVFDLines(ref vfdLine1, ref vfdLine2);

                VFDLine1 = vfdLine1;
                VFDLine2 = vfdLine2;
                OnVFDRefreshRequired(this);
            }
            catch (Exception ex)
            {
                VFDLine1 = "";
                VFDLine2 = "";

                // Do not hurt the client application
                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Overload for event displays that have no specific item; it forwards a null item so the
        /// last bill row is used.
        /// </summary>
        private void ParseVFDLines(ref string line1, ref string line2)
        {
            ParseVFDLines(ref line1, ref line2, null);
        }

        private void ParseVFDLines(ref string line1, ref string line2, POSBillItemCollection.POSBillItem lItem)
        {
            POSBillItemCollection.POSBillItem Item = null;

            // An explicit item wins; otherwise the most recently added bill row is used, and an
            // empty bill leaves Item null.
            if (lItem != null)
            {
                Item = lItem;
            }
            else
            {
                if (_posBillItems.Rows.Count > 0)
                    Item = (POSBillItemCollection.POSBillItem)_posBillItems.Rows[_posBillItems.Rows.Count - 1];
            }

            IXLEDEX.POS.Invoice.Business.VFDDisplayStructure dispStruct = new IXLEDEX.POS.Invoice.Business.VFDDisplayStructure();

            // Item fields are filled only when there is an item with item info; otherwise they
            // keep whatever VFDDisplayStructure was constructed with.
            if (Item != null && Item.ItemInfo != null)
            {
                // Text fields are cut or padded to the widths configured for the terminal so
                // values line up in fixed columns; for example, "SHIRT" at width 8 becomes "SHIRT
                // " and "TROUSERS-LONG" becomes "TROUSERS".
                dispStruct.Division = SubstringOrPadRight(Item.ItemInfo.Division, _currentTerminal.VFDSetting.DivisionLength);
                dispStruct.Section = SubstringOrPadRight(Item.ItemInfo.Section, _currentTerminal.VFDSetting.SectionLength);
                dispStruct.Department = SubstringOrPadRight(Item.ItemInfo.Department, _currentTerminal.VFDSetting.DepartmentLength);
                dispStruct.Article = SubstringOrPadRight(Item.ItemInfo.Article, _currentTerminal.VFDSetting.ArticleLength);
                dispStruct.Barcode = SubstringOrPadRight(Item.ItemInfo.Barcode, _currentTerminal.VFDSetting.BarcodeLength);
                dispStruct.ItemName = SubstringOrPadRight(Item.ItemInfo.Name, _currentTerminal.VFDSetting.ItemNameLength);
                dispStruct.ShortName = SubstringOrPadRight(Item.ItemInfo.ShortName, _currentTerminal.VFDSetting.ItemNameLength);
                dispStruct.Cat1 = SubstringOrPadRight(Item.ItemInfo.Cat1, _currentTerminal.VFDSetting.Cat1Length);
                dispStruct.Cat2 = SubstringOrPadRight(Item.ItemInfo.Cat2, _currentTerminal.VFDSetting.Cat2Length);
                dispStruct.Cat3 = SubstringOrPadRight(Item.ItemInfo.Cat3, _currentTerminal.VFDSetting.Cat3Length);
                dispStruct.Cat4 = SubstringOrPadRight(Item.ItemInfo.Cat4, _currentTerminal.VFDSetting.Cat4Length);
                dispStruct.Cat5 = SubstringOrPadRight(Item.ItemInfo.Cat5, _currentTerminal.VFDSetting.Cat5Length);
                dispStruct.Cat6 = SubstringOrPadRight(Item.ItemInfo.Cat6, _currentTerminal.VFDSetting.Cat6Length);
                // Numbers are formatted with the configured format string and padded only up to
                // that string's length; for example, 5 with "#,##0.00" gives "5.00" padded to 8
                // characters, while a longer result is not cut.
                dispStruct.ItemPrice = Item.ESP.ToString(_currentTerminal.VFDSetting.ItemPriceFormat).PadRight(_currentTerminal.VFDSetting.ItemPriceFormat.Length);
                dispStruct.ItemQty = Item.Qty.ToString(_currentTerminal.VFDSetting.ItemQuantityFormat).PadRight(_currentTerminal.VFDSetting.ItemQuantityFormat.Length);
                dispStruct.ItemDiscount = Item.DiscountAmt.ToString(_currentTerminal.VFDSetting.ItemDiscountFormat).PadRight(_currentTerminal.VFDSetting.ItemDiscountFormat.Length);
                dispStruct.ItemNetAmt = Item.NetAmt.ToString(_currentTerminal.VFDSetting.ItemNetAmtFormat).PadRight(_currentTerminal.VFDSetting.ItemNetAmtFormat.Length);
            }

            // Bill totals are filled even when no item exists, so idle and payment templates can
            // show totals on an empty bill.
            dispStruct.BillTotQty = SaleQty.ToString(_currentTerminal.VFDSetting.BillTotalQuantityFormat).PadRight(_currentTerminal.VFDSetting.BillTotalQuantityFormat.Length);
            dispStruct.BillTotDiscount = DiscountAmt.ToString(_currentTerminal.VFDSetting.BillTotalDiscountFormat).PadRight(_currentTerminal.VFDSetting.BillTotalDiscountFormat.Length);
            dispStruct.BillTotalTender = PaidAmt.ToString(_currentTerminal.VFDSetting.BillTotalTenderFormat).PadRight(_currentTerminal.VFDSetting.BillTotalTenderFormat.Length);
            // The decimal constructor with scale 2 builds zero carrying two decimal places.
            decimal zero = new decimal(0, 0, 0, false, 2);

            // The change field shows change owed when positive, otherwise the amount still due as
            // a negative number, otherwise zero; a due amount of 150 is shown as -150 in the
            // configured format.
            if (ChangeRefund > decimal.Zero)
                dispStruct.BillChange = ChangeRefund.ToString(_currentTerminal.VFDSetting.BillChangeFormat).PadRight(_currentTerminal.VFDSetting.BillChangeFormat.Length);
            else if (DueAmount > decimal.Zero)
                dispStruct.BillChange = (-1 * DueAmount).ToString(_currentTerminal.VFDSetting.BillChangeFormat).PadRight(_currentTerminal.VFDSetting.BillChangeFormat.Length);
            else
                dispStruct.BillChange = zero.ToString(_currentTerminal.VFDSetting.BillChangeFormat).PadRight(_currentTerminal.VFDSetting.BillChangeFormat.Length);

            dispStruct.BillNetPayable = NetPayable.ToString(_currentTerminal.VFDSetting.BillNetPayableFormat).PadRight(_currentTerminal.VFDSetting.BillNetPayableFormat.Length);
            // The customer name uses a fixed width of 20 instead of a terminal setting.
            dispStruct.CustomerName = SubstringOrPadRight(Customer.CustomerName, 20);


            // Each placeholder is replaced wherever it occurs; placeholders not listed here stay
            // in the text as written.
            line1 = line1.Replace("<DIVISION>", dispStruct.Division);
            line1 = line1.Replace("<SECTION>", dispStruct.Section);
            line1 = line1.Replace("<DEPARTMENT>", dispStruct.Department);
            line1 = line1.Replace("<ARTICLE>", dispStruct.Article);
            line1 = line1.Replace("<BARCODE>", dispStruct.Barcode);
            line1 = line1.Replace("<ITEMNAME>", dispStruct.ItemName);
            line1 = line1.Replace("<SHORTNAME>", dispStruct.ShortName);
            line1 = line1.Replace("<CAT1>", dispStruct.Cat1);
            line1 = line1.Replace("<CAT2>", dispStruct.Cat2);
            line1 = line1.Replace("<CAT3>", dispStruct.Cat3);
            line1 = line1.Replace("<CAT4>", dispStruct.Cat4);
            line1 = line1.Replace("<CAT5>", dispStruct.Cat5);
            line1 = line1.Replace("<CAT6>", dispStruct.Cat6);
            line1 = line1.Replace("<ITEMPRICE>", dispStruct.ItemPrice);
            line1 = line1.Replace("<ITEMQTY>", dispStruct.ItemQty);
            line1 = line1.Replace("<ITEMDISCOUNT>", dispStruct.ItemDiscount);
            line1 = line1.Replace("<ITEMNETAMT>", dispStruct.ItemNetAmt);
            line1 = line1.Replace("<BILLTOTQTY>", dispStruct.BillTotQty);
            line1 = line1.Replace("<BILLTOTDISCOUNT>", dispStruct.BillTotDiscount);
            line1 = line1.Replace("<BILLTOTTENDER>", dispStruct.BillTotalTender);
            line1 = line1.Replace("<BILLCHANGE>", dispStruct.BillChange);
            line1 = line1.Replace("<BILLNETPAYABLE>", dispStruct.BillNetPayable);
            line1 = line1.Replace("<CUSTOMERNAME>", dispStruct.CustomerName);

            // The second line gets the same replacements as the first, so either template line may
            // use any placeholder.
            line2 = line2.Replace("<DIVISION>", dispStruct.Division);
            line2 = line2.Replace("<SECTION>", dispStruct.Section);
            line2 = line2.Replace("<DEPARTMENT>", dispStruct.Department);
            line2 = line2.Replace("<ARTICLE>", dispStruct.Article);
            line2 = line2.Replace("<BARCODE>", dispStruct.Barcode);
            line2 = line2.Replace("<ITEMNAME>", dispStruct.ItemName);
            line2 = line2.Replace("<SHORTNAME>", dispStruct.ShortName);
            line2 = line2.Replace("<CAT1>", dispStruct.Cat1);
            line2 = line2.Replace("<CAT2>", dispStruct.Cat2);
            line2 = line2.Replace("<CAT3>", dispStruct.Cat3);
            line2 = line2.Replace("<CAT4>", dispStruct.Cat4);
            line2 = line2.Replace("<CAT5>", dispStruct.Cat5);
            line2 = line2.Replace("<CAT6>", dispStruct.Cat6);
            line2 = line2.Replace("<ITEMPRICE>", dispStruct.ItemPrice);
            line2 = line2.Replace("<ITEMQTY>", dispStruct.ItemQty);
            line2 = line2.Replace("<ITEMDISCOUNT>", dispStruct.ItemDiscount);
            line2 = line2.Replace("<ITEMNETAMT>", dispStruct.ItemNetAmt);
            line2 = line2.Replace("<BILLTOTQTY>", dispStruct.BillTotQty);
            line2 = line2.Replace("<BILLTOTDISCOUNT>", dispStruct.BillTotDiscount);
            line2 = line2.Replace("<BILLTOTTENDER>", dispStruct.BillTotalTender);
            line2 = line2.Replace("<BILLCHANGE>", dispStruct.BillChange);
            line2 = line2.Replace("<BILLNETPAYABLE>", dispStruct.BillNetPayable);
            line2 = line2.Replace("<CUSTOMERNAME>", dispStruct.CustomerName);
        }

        /// <summary>
        /// Forces a string to exactly the given width by padding with spaces or cutting from the
        /// right; a null or empty string returns "" with no padding, so that field takes no width.
        /// </summary>
        private string SubstringOrPadRight(string s, int length)
        {
            if (string.IsNullOrEmpty(s))
                return "";
            else if (s.Length < length)
                return s.PadRight(length);
            else if (s.Length > length)
                return s.Substring(0, length);
            else if (s.Length == length)
                return s;
            else
                return "";
        }

        #endregion

        #region Credit Note Redemption Checks
        /// <summary>
        /// Performs quick validations before receiving a cndit note entry.
        /// </summary>
        /// <param name="posBillMOPId"></param>
        /// <param name="POSBillCNId"></param>
        /// <param name="MOP"></param>
        /// <param name="creditNoteInfo"></param>
        void PerformCommonCreditNoteAdjustmentChecks(int posBillMOPId, int POSBillCNId,
            out POSBillItemCollection.POSBillMOP MOP, out CreditNoteInfo creditNoteInfo)
        {
            // The filter is built by concatenating the integer id, and the first matching payment
            // row is the one used.
            POSBillItemCollection.POSBillMOP[] Rows =
                (POSBillItemCollection.POSBillMOP[])
                POSBillMOPs.Select("POSBillMOPId = " + posBillMOPId);

            if (Rows.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId '{0}' supplied.", posBillMOPId));

            // Only Credit Note Receipt payment rows, compared case-insensitively on MOPType, may
            // take a credit note.
            if (Rows[0].MOPType.ToUpper() != "CNR")
                throw new BLLException(string.Format("This is not a Credit Note Receipt payment mode. Cannot assign.", posBillMOPId));

            // Gets the CNIs data
            CreditNoteInfo CNI = null;

            // The credit note is loaded by id; HasValue on the result tells whether it was found.
            CNI = CreditNoteInfo.Get(POSBillCNId);

            if (!CNI.HasValue)
                throw new BLLException(string.Format("Invalid Credit Note Id '{0}' supplied.", POSBillCNId));

            // A note already received in another bill is rejected, and the message names that
            // bill.
            if (CNI.IsReceived)
                throw new BLLException(string.Format("Credit Note '{0}' has already been received in Bill No. '{1}'", CNI.CNNo, CNI.CNRBillNo));

            // Rejects a note that any payment row of this bill already references, so one note
            // cannot be adjusted twice in the same bill.
            DataRow[] dr = _posBillMOPs.Select("POSBillCNId = " + CNI.POSBillCNId);

            if (dr.Length > 0)
                throw new BLLException(string.Format("Credit Note '{0}' has already been adjusted in this bill.", CNI.CNNo));

            // The customer match is enforced only when the bill has a customer and the note names
            // one; an anonymous bill or an anonymous note skips it.
            if (Customer.HasValue && !string.IsNullOrEmpty(CNI.CustomerId))
            {
                if (CNI.CustomerId != Customer.CustomerId)
                    throw new BLLException(string.Format("Credit Note '{0}' was issued in the name of '{1}'. Cannot adjust with the bill of '{2}'.", CNI.CNNo, CNI.CustomerName, Customer.CustomerName));
            }

            // The expiry policy applies only to notes with no POS order id.
            if (!CNI.POSOrderId.HasValue)
            {
                int? CNExpiryDays = 0;
                // POSBILL notes, matched case-insensitively, use one expiry setting and all other
                // bill types use another.
                if (CNI.CNIBillType.ToUpper() == "POSBILL")
                {
                    // The "as int?" cast yields null when the setting is missing or not an int,
                    // and a null limit skips the expiry check.
                    CNExpiryDays = PolicySettingReader.Read("CreditNoteExpiryDays") as int?;
                }
                else
                {
                    CNExpiryDays = PolicySettingReader.Read("CreditNoteExpiryDaysOthers") as int?;
                }

                if (CNExpiryDays.HasValue)
                {
                    // Elapsed days count whole calendar days; with a limit of 30, a note from 30
                    // days ago passes and one from 31 days ago is expired.
                    int ElapsedDays = VeldeBex.AppContext.CurrentDate.Date.Subtract(CNI.CNDate.Date).Days;
                    if (ElapsedDays > CNExpiryDays)
                        throw new BLLException(string.Format("Credit Note '{0}' is expired as per policy.", CNI.CNNo));
                }
            }

            // Both out values are assigned only after every check passes; any failed check ends
            // the method with a BLLException.
            creditNoteInfo = CNI;
            MOP = Rows[0];
        }

        /// <summary>
        /// Lets a credit note tender amount be changed only for bills tied to a POS order, and then
        /// only if the AllowChangeCNAmount policy converts to true; every other bill gets false.
        /// </summary>
        bool canChangeCreditNoteTenderValueForPOSOrder(POSBillItemCollection.POSBillMOP mop)
        {
            // POSBillMOP table row fetched for this MOP Id (mop) contains POSOrderId also.
            // The POSOrderId is only populated in case of
            // PPD POSOrder bills. In cases where POSOrderId is not null, the bill is a POSOrder bill.
            if (!mop.IsPOSOrderIdNull())
            {
                // The policy value goes through DBValueToCLRConverter, so the setting does not
                // need to be stored as a bool.
                return DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("AllowChangeCNAmount"));
            }
            else
                return false;
        }
        #endregion
    }
}
