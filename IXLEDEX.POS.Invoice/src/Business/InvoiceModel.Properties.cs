/*
 * Holds an invoice's promotion, loyalty, user-defined, VFD, wallet, third-party CRM and cash-count
 * values, and adds bill lines. Most values are read and written through the base class GetProperty
 * and SetProperty, each call given a property name and a default. AddItem checks the proposed
 * price against the item's price-change limit and runs the common checks. It then either raises
 * the quantity of a matching line or builds a new line, copies the item's promotions into
 * bill-level tables, recomputes the line, bill discount and total, and records the price in
 * _itemIdwiseESP. The two discount getters query the data layer with fixed filters.
 */
using NPOS.Types.Discount;
using NPOS.Types.Customer;
using Types = NPOS.Types;
using System;
using System.Data;
using System.Linq;
using System.Text;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.EventBroker;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Validation;

using System.Diagnostics;
using IXLEDEX.Common;
using NPOS.Types.ItemMaster;
using NPOS.Types.GST;
using IXLEDEX.Globalization;

namespace IXLEDEX.POS.Invoice.Business
{
    #region Public Invoice root objects

    

	public partial class InvoiceModel : RootBusinessObjectBase, IInvoice
	{
        /// <summary>
        /// Promotion detail values for the invoice. Their setters are private, so only this class
        /// can change them; reads pass null as the default, or an empty string for the text values.
        /// </summary>
        public DateTime? PromoEndDate
		{
			get { return GetProperty("PromoEndDate", _promoEndDate, null); }
            private set { SetProperty("PromoEndDate", ref _promoEndDate, value); }
		}

        public DateTime? PromoStartTime
		{
			get { return GetProperty("PromoStartTime", _promoStartTime, null); }
            private set { SetProperty("PromoStartTime", ref _promoStartTime, value); }
		}

        public DateTime? PromoEndTime
		{
			get { return GetProperty("PromoEndTime", _promoEndTime, null); }
            private set { SetProperty("PromoEndTime", ref _promoEndTime, value); }
		}

        public string PromoAdvtMedia
		{
			get { return GetProperty("PromoAdvtMedia", _promoAdvtMedia, ""); }
            private set { SetProperty<string>("PromoAdvtMedia", ref _promoAdvtMedia, value); }
		}
        
        public decimal? SlabRangeFrom
		{
			get { return GetProperty("SlabRangeFrom", _promoSlabRangeFrom, null); }
            private set { SetProperty("SlabRangeFrom", ref _promoSlabRangeFrom, value); }
		}

        public decimal? SlabRangeTo
		{
			get { return GetProperty("SlabRangeTo", _promoSlabRangeTo, null); }
            private set { SetProperty("SlabRangeTo", ref _promoSlabRangeTo, value); }
		}

        public string PromoBenefit
		{
			get { return GetProperty("PromoBenefit", _promoBenefit, ""); }
            private set { SetProperty<string>("PromoBenefit", ref _promoBenefit, value); }
		}

        public string PromotionClearMode
		{
			get { return GetProperty("PromotionClearMode", _promotionClearMode, ""); }
            private set { SetProperty("PromotionClearMode", ref _promotionClearMode, value); }
		}

        /// <summary>
        /// Decides the sign of new lines in AddItem: while true, a new line gets a negative
        /// quantity and the Returned return-mode flag.
        /// </summary>
        public bool ReturnMode
        {
            get { return GetProperty<bool>("ReturnMode", _returnMode, false); }
            private set { SetProperty<bool>("ReturnMode", ref _returnMode, value); }
        }

        /// <summary>
        /// Loyalty-point discount amount and points earned, both nullable and read with a null
        /// default.
        /// </summary>
        public decimal? LPDiscountAmt
		{
			get { return GetProperty("LPDiscountAmt", _LPDiscountAmt, null); }
            private set { SetProperty("LPDiscountAmt", ref _LPDiscountAmt, value); }
		}

        public decimal? LPPointsEarned
		{
			get { return GetProperty("LPPointsEarned", _LPPointsEarned, null); }
            private set { SetProperty("LPPointsEarned", ref _LPPointsEarned, value); }
		}

        /// <summary>
        /// Ten free-text user-defined fields, each read with an empty-string default and set only
        /// from inside this class.
        /// </summary>
        public string UDF1
		{
			get { return GetProperty("UDF1", _UDF1, ""); }
            private set { SetProperty<string>("UDF1", ref _UDF1, value); }
		}

        public string UDF2
		{
			get { return GetProperty("UDF2", _UDF2, ""); }
            private set { SetProperty<string>("UDF2", ref _UDF2, value); }
		}

        public string UDF3
		{
			get { return GetProperty("UDF3", _UDF3, ""); }
            private set { SetProperty<string>("UDF3", ref _UDF3, value); }
		}

        public string UDF4
		{
			get { return GetProperty("UDF4", _UDF4, ""); }
            private set { SetProperty<string>("UDF4", ref _UDF4, value); }
		}

        public string UDF5
		{
			get { return GetProperty("UDF5", _UDF5, ""); }
            private set { SetProperty<string>("UDF5", ref _UDF5, value); }
		}

        public string UDF6
		{
			get { return GetProperty("UDF6", _UDF6, ""); }
            private set { SetProperty<string>("UDF6", ref _UDF6, value); }
		}

        public string UDF7
		{
			get { return GetProperty("UDF7", _UDF7, ""); }
            private set { SetProperty<string>("UDF7", ref _UDF7, value); }
		}

        public string UDF8
		{
			get { return GetProperty("UDF8", _UDF8, ""); }
            private set { SetProperty<string>("UDF8", ref _UDF8, value); }
		}

        public string UDF9
		{
			get { return GetProperty("UDF9", _UDF9, ""); }
            private set { SetProperty<string>("UDF9", ref _UDF9, value); }
		}

        public string UDF10
		{
			get { return GetProperty("UDF10", _UDF10, ""); }
            private set { SetProperty<string>("UDF10", ref _UDF10, value); }
		}

        /// <summary>
        /// The numeric user-defined fields pass 0 as the default to GetProperty, although the type
        /// is a nullable int; the date fields below pass null.
        /// </summary>
        public int? UDFNUM01
		{
			get { return GetProperty("UDFNUM01", _UDFNUM01, 0); }
            private set { SetProperty("UDFNUM01", ref _UDFNUM01, value); }
		}

        public int? UDFNUM02
		{
			get { return GetProperty("UDFNUM02", _UDFNUM02, 0); }
            private set { SetProperty("UDFNUM02", ref _UDFNUM02, value); }
		}

        public int? UDFNUM03
		{
			get { return GetProperty("UDFNUM03", _UDFNUM03, 0); }
            private set { SetProperty("UDFNUM03", ref _UDFNUM03, value); }
		}

        public int? UDFNUM04
		{
			get { return GetProperty("UDFNUM4", _UDFNUM04, 0); }
            private set { SetProperty("UDFNUM4", ref _UDFNUM04, value); }
		}

        public int? UDFNUM05
		{
			get { return GetProperty("UDFNUM05", _UDFNUM05, 0); }
            private set { SetProperty("UDFNUM05", ref _UDFNUM05, value); }
		}
        
        /// <summary>
        /// Five nullable user-defined date fields with null defaults and private setters.
        /// </summary>
        public DateTime? UDFDATE01
		{
			get { return GetProperty("UDFDATE01", _UDFDATE01, null); }
            private set { SetProperty("UDFDATE01", ref _UDFDATE01, value); }
		}

        public DateTime? UDFDATE02
		{
			get { return GetProperty("UDFDATE02", _UDFDATE02, null); }
            private set { SetProperty("UDFDATE02", ref _UDFDATE02, value); }
		}

        public DateTime? UDFDATE03
		{
			get { return GetProperty("UDFDATE03", _UDFDATE03, null); }
            private set { SetProperty("UDFDATE03", ref _UDFDATE03, value); }
		}

        public DateTime? UDFDATE04
		{
			get { return GetProperty("UDFDATE04", _UDFDATE04, null); }
            private set { SetProperty("UDFDATE04", ref _UDFDATE04, value); }
		}

        public DateTime? UDFDATE05
		{
			get { return GetProperty("UDFDATE05", _UDFDATE05, null); }
            private set { SetProperty("UDFDATE05", ref _UDFDATE05, value); }
		}

        /// <summary>
        /// The two VFD lines use plain fields rather than GetProperty and SetProperty, so reading
        /// or writing them skips whatever checks those base methods apply.
        /// </summary>
        public string VFDLine1
        {
            get { return _VFDLine1; }
            private set { _VFDLine1 = value; }
        }

        public string VFDLine2
        {
            get { return _VFDLine2; }
            private set { _VFDLine2 = value; }
        }

        /// <summary>
        /// Read-only view of the delivery-slip table; nothing in this class sets it.
        /// </summary>
        public POSBillItemCollection.POSBillDeliverySlipsDataTable POSBillDeliverySlips
        {
            get { return GetProperty("POSBillDeliverySlips", _posBillDeliverySlips, null); }
        }

        /// <summary>
        /// Sale and return net amounts, held apart and set only from inside this class.
        /// </summary>
        public decimal SaleNetAmt
        {
            get { return GetProperty("SaleNetAmt", _saleNetAmt, Decimal.Zero); }
            private set { SetProperty("SaleNetAmt", ref _saleNetAmt, value); }
        }

        public decimal ReturnNetAmt
        {
            get { return GetProperty("ReturnNetAmt", _returnNetAmt, Decimal.Zero); }
            private set { SetProperty("ReturnNetAmt", ref _returnNetAmt, value); }
        }

       

        /// <summary>
        /// Read-only; ThirdPartyLoyalty.None is passed as the default.
        /// </summary>
        public ThirdPartyLoyalty ThirdPartyLoyalty
        {
            get { return GetProperty("ThirdPartyLoyalty", _thirdPartyLoyalty, ThirdPartyLoyalty.None); }
        }

        public string RedemptionMode
        {
            get { return GetProperty("RedemptionMode", _redemptionMode, ""); }
            private set { SetProperty("RedemptionMode", ref _redemptionMode, value); }
        }

        /// <summary>
        /// The TpCRM values are write-only from outside: they have setters but no getters, so code
        /// outside this class can store them but cannot read them back through these properties.
        /// </summary>
        public string TpCRMCustomerName
        {
            set { SetProperty("TpCRMCustomerName", ref _tpCRMCustomerName, value); }

        }

        public long? TpCRMCustomerMobile
        {
            set { SetProperty("TpCRMCustomerMobile", ref _tpCRMCustomerMobile, value); }
        }

        public string TpCRMRefNumber
        {
            set { SetProperty("TpCRMRefNumber", ref _tpCRMRefNumber, value); }
        }

        public string TpCRMRedType
        {
            set { SetProperty("TpCRMRedType", ref _tpCRMRedType, value); }
        }


        public decimal? TpCRMRedFactor
        {
            set { SetProperty("TpCRMRedFactor", ref _tpCRMRedFactor, value); }
        }

        public string TpCRMDiscValidationCode
        {
            set { SetProperty("TpCRMDiscValidationCode", ref _tpCRMDiscValidationCode, value); }
        }

        public string TpCRMCouponType
        {
            set { SetProperty("TpCRMCouponType", ref _tpCRMCouponType, value); }
        }

       public string TpCRMCouponCode
        {
            set { SetProperty("TpCRMCouponCode", ref _tpCRMCouponCode, value); }
        }

       /// <summary>
       /// Unlike most values here, GUID has a public setter, so any caller can replace it.
       /// </summary>
       public string GUID
       {
           get {return GetProperty("GUID", this._GUID, ""); }
           set { SetProperty("GUID", ref this._GUID, value); }
       }

       /// <summary>
       /// The wallet amount can only be set inside this class, while the mobile number, OTP,
       /// reference numbers and response texts have public setters and are written by callers.
       /// </summary>
       public decimal WalletAmount
       {
           get { return GetProperty("WalletAmount", _walletAmt, Decimal.Zero); }
           private set { SetProperty("WalletAmount", ref _walletAmt, value); }
       }

       public string WalletMobile
       {
           get { return GetProperty("WalletMobile", _walletMobileNumber, ""); }
           set { SetProperty("WalletMobile", ref _walletMobileNumber, value); }
       }

       public string WalletOTP
       {
           get { return GetProperty("WalletOTP", _walletOTP, ""); }
           set { SetProperty("WalletOTP", ref _walletOTP, value); }
       }

       public string WalletRefNumber
       {
           get { return GetProperty("WalletRefNumber", _walletRefNumber, ""); }
           set { SetProperty("WalletRefNumber", ref _walletRefNumber, value); }
       }

       public string WalletResponse
       {
           get { return GetProperty("WalletResponse", this._walletResponse, ""); }
           set { SetProperty("WalletResponse", ref this._walletResponse, value); }
       }
       public string WalletRefundRefNumber
       {
           get { return GetProperty("WalletRefundRefNumber", _walletRefundRefNumber, ""); }
           set { SetProperty("WalletRefundRefNumber", ref _walletRefundRefNumber, value); }
       }
       public string WalletRefundResponse
       {
           get { return GetProperty("WalletRefundResponse", this._walletRefundResponse, ""); }
           set { SetProperty("WalletRefundResponse", ref this._walletRefundResponse, value); }
       }

       /// <summary>
       /// Trade-group details with a null default and a private setter.
       /// </summary>
       public TradeGroupInfo TradeGroup
       {
           get { return GetProperty("TradeGroup", _tradeGroupInfo, null); }
           private set { SetProperty("TradeGroup", ref _tradeGroupInfo, value); }
       }

       /// <summary>
       /// BelroZaMOP and BelroZaMOPCount are DataTables with null defaults and public setters; this
       /// class only stores them and hands them back.
       /// </summary>
       public DataTable BelroZaMOP
       {
           get { return GetProperty("BelroZaMOP", _dtBelroZaMOP, null); }
           set { SetProperty("BelroZaMOP", ref this._dtBelroZaMOP, value); }
       }

       public DataTable BelroZaMOPCount
       {
           get { return GetProperty("BelroZaMOPCount", _dtBelroZaMOPCount, null); }
           set { SetProperty("BelroZaMOPCount", ref this._dtBelroZaMOPCount, value); }
       }

       /// <summary>
       /// Cash balance with a zero default and a public setter.
       /// </summary>
       public decimal CashBalance
       {
           get { return GetProperty("CashBalance", _cashBalance, Decimal.Zero); }
           set { SetProperty("CashBalance", ref this._cashBalance, value); }
       }

       /// <summary>
       /// Empties the item-to-price map that AddItem fills for each new line; the other bill tables
       /// are left as they are.
       /// </summary>
       public void clearDictionary()
       {            
           _itemIdwiseESP.Clear();           
       }
        
        /// <summary>
        /// Add details of an Item, existing or new, to this Invoice.
        /// </summary>
        /// <param name="itemInfo">ItemInfo object containing Item detail.</param>
        /// <param name="applicableMRP">MRP applicable for this Item</param> 
        /// <param name="applicableRSP">RSP applicable for this Item</param> 
        /// <param name="proposedRSP">Proposed RSP. However applicableRSP will be considered during checks</param> 
        /// <param name="qty">Qty to be provided</param>
        /// <param name="vfdOutput">vfdOutput string, set to empty</param>
        /// <returns></returns>
        public int AddItem(ItemInfo itemInfo, decimal? applicableMRP, decimal? applicableRSP, decimal? proposedRSP, decimal? qty, out String vfdOutput, POSBillItemCollection.POSOrderItemsRow orderItem, bool isBillPromoGetItem = false)
        {
            // Stays zero when the item has no price-change limit, and then the limit check below
            // is skipped.
            decimal percentage = 0;

            // The applicable price is stored on the instance before any check runs. If a check
            // throws, the stored value remains.
            currentRSP = applicableRSP;

                //getting %from item info
                if (itemInfo.PriceChangeLimit != 0)
                    percentage = itemInfo.PriceChangeLimit;

                if (percentage != 0)
                {
                    // The band is centred on applicableRSP, even in delivery mode, where the order
                    // rate replaces it later. For example, a price of 200 with a 10 percent limit
                    // gives a margin of 20 and a band of 180 to 220, so a proposed price of 225
                    // throws.
                    var initPrice = DBValueToCLRConverter.ToDecimal(applicableRSP, 0);
                    decimal limitedvaluePlus = Math.Round((initPrice * percentage) / 100, 2);
                    decimal pPlusPrice = Math.Round(initPrice + limitedvaluePlus, 2);
                    decimal pMinusPrice = Math.Round(initPrice - limitedvaluePlus, 2);

                    // When proposedRSP is null, both lifted comparisons are false, so a missing
                    // proposed price always passes this check.
                    if (proposedRSP < pMinusPrice || proposedRSP > pPlusPrice)
                    {                        
                        message = string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_PriceChangeLimit"), Math.Round(percentage, 2), pMinusPrice, pPlusPrice);
                        throw new BLLException(message);
                    }

                }
            

            this._performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin AddItem"));
            this._performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "PerformCommonChecks started"));

            // For a delivery line the checks use the order's delivery quantity and order item id;
            // otherwise they use the requested quantity, which may be null.
            if (orderItem != null)
                PerformCommonChecks(itemInfo, orderItem.DeliverQty, orderItem.POSOrderItemId);
            else
                PerformCommonChecks(itemInfo, qty, null);

            this._performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "PerformCommonChecks completed"));

            // vfdOutput is always returned empty; the VFD text for an existing line is built by
            // BuildVFDDisplayOnItemEntry.
            vfdOutput = "";
            // An order item switches this call into delivery mode, where quantity and rate come
            // from the order rather than from the arguments.
            bool deliveryMode = orderItem != null;
            int serialNo = 0;

            decimal deliverQty = 0;
            decimal appRSP = 0;
            decimal appMRP = 0;
            if (!deliveryMode)
            {
                // A missing quantity falls back to the item's sale factor. A missing proposed
                // price falls back to applicableRSP, so in this mode at least one of the two
                // prices must have a value, or .Value throws InvalidOperationException.
                deliverQty = !qty.HasValue ? itemInfo.SaleFactor : qty.Value;
                appRSP = proposedRSP.HasValue ? proposedRSP.Value : applicableRSP.Value;
            }
            else
            {
                deliverQty = orderItem.DeliverQty;
                appRSP = orderItem.Rate;
                // Replacing applicableRSP here means the order rate is the value later stored in
                // _itemIdwiseESP for a delivery line.
                applicableRSP = orderItem.Rate;
            }

            if (applicableMRP.HasValue)
                appMRP = applicableMRP.Value;
            else
                appMRP = itemInfo.MRP;

            // The order item id is passed to IsNewItem, which reports whether a matching line
            // already exists and returns it through blItem.
            int? overridePOInvItemId = orderItem == null ? (int?)null : orderItem.POSOrderItemId;
            POSBillItemCollection.POSBillItem blItem = null;
            bool isNewItem = IsNewItem(itemInfo, appRSP, overridePOInvItemId, isBillPromoGetItem,out blItem);

            
            // All line changes below happen inside the business-code context, which is disposed
            // when the block ends.
            using (this.BusinessCodeContext)
            {
                
                POSBillItemCollection.POSBillItem currentItem = null;

                string convertedItemID = DBValueToCLRConverter.ToString(itemInfo.ItemId);

                if (!isNewItem)
                {
                    currentItem = blItem;
                    serialNo = currentItem.SerialNo;

                    // In normal mode the existing quantity's absolute value is added to, so a
                    // return line holding -2 plus 1 gives 3. In delivery mode the signed quantity
                    // is added to the order's delivery quantity.
                    decimal newQty = 0;
                    if (!deliveryMode)
                        newQty = Math.Abs(currentItem.Qty) + deliverQty;
                    else
                        newQty = currentItem.Qty + orderItem.DeliverQty;

                    UpdateItemQuantity(currentItem.SerialNo, newQty, true);
                }
                else
                {
                    // Lock is called with the order id only when a new delivery line is created,
                    // not when an existing one is topped up.
                    if (deliveryMode)
                        Lock(orderItem.POSOrderId);

                    currentItem = this._posBillItems.NewPOSBillItem();
                    // The bill-wide sequence is incremented first and then used as the serial, so
                    // serials start at 1 on a fresh sequence and each new line gets the next one.
                    serialNo = (currentItem.SerialNo = ++this._posBillItemSequence);
                    currentItem.ItemId = convertedItemID;
                    currentItem.BarCode = itemInfo.Barcode;
                    currentItem.ItemName = itemInfo.Name;
                    currentItem.ItemShortName = itemInfo.ShortName;
                    currentItem.MRP = appMRP;
                    currentItem.RSP = appRSP;
                    currentItem.ESP = appRSP;//Initializing applicableESP to RSP, as ESP needs ot be trigger only with RSP.
                    // In return mode the quantity is negated, so a delivery quantity of 2 is
                    // stored as -2.
                    currentItem.Qty = ReturnMode ? Decimal.MinusOne * deliverQty : deliverQty;
                    currentItem.POSSessionId = _currentTerminal.CurrentSession.POSSessionId;
                    currentItem.IsPriceIncludesTax = itemInfo.IsPriceIncludesTax ? (int)POSBillItemCollection.POSBillPriceIncludesTax.Yes : (int)POSBillItemCollection.POSBillPriceIncludesTax.No;

                    currentItem.Division = itemInfo.Division;
                    currentItem.Section = itemInfo.Section;
                    currentItem.Department = itemInfo.Department;
                    currentItem.Article = itemInfo.Article;

                    currentItem.Cat1 = itemInfo.Cat1;
                    currentItem.Cat2 = itemInfo.Cat2;
                    currentItem.Cat3 = itemInfo.Cat3;
                    currentItem.Cat4 = itemInfo.Cat4;
                    currentItem.Cat5 = itemInfo.Cat5;
                    currentItem.Cat6 = itemInfo.Cat6;

                    currentItem.ReturnMode = ReturnMode ? (int)POSBillItemCollection.POSBillReturnMode.Returned : (int)POSBillItemCollection.POSBillReturnMode.Normal;
                    // The item's inventory flag is converted to an int before it is stored on the
                    // line.
                    currentItem.IsInventoryItem = DBValueToCLRConverter.ToInt(itemInfo.IsInventoryItem);

                    //To handle negative inventory.
                    currentItem.NegativeStockAlert = itemInfo.NegativeStockAlert;

                    currentItem.POSReturnBehavior = itemInfo.POSReturnBehaviour;

                   
                    if (deliveryMode)
                    {
                        currentItem.POSOrderId = orderItem.POSOrderId;
                        currentItem.POSOrderNo = orderItem.OrderNo;
                        currentItem.POSOrderItemId = orderItem.POSOrderItemId;
                        currentItem.OrderItemId = orderItem.ItemId;
                        currentItem.POSOrderItemRate = orderItem.Rate;

                        if (!orderItem.IsSalespersonIdNull())
                        {
                            currentItem.SalesPersonId = orderItem.SalespersonId;
                            currentItem.SalesPersonName = orderItem.SalesPersonName;
                        }
                    }

                    // Every tax amount and rate starts at zero and the tax regime starts empty; of
                    // the tax fields, this method fills only the HSN/SAC code.
                    currentItem.ChargeTaxExtra = 0;
                    currentItem.ExTaxAmt = 0;
                    currentItem.TaxRegime = "";
                    currentItem.HSNSACCode = itemInfo.HSCSACCode;
                    currentItem.IGSTAmt = 0.00M;
                    currentItem.IGSTRate = 0.00M;
                    currentItem.CGSTAmt = 0.00M;
                    currentItem.CGSTRate = 0.00M;
                    currentItem.SGSTAmt = 0.00M;
                    currentItem.SGSTRate = 0.00M;
                    currentItem.CESSAmt = 0.00M;
                    currentItem.CESSRate = 0.00M;

                    // A tagged salesperson is applied only outside Store mode, only to lines that
                    // are not bill-promotion get items, and never to delivery lines, which keep
                    // the salesperson from the order.
                    if (_currentTerminal.POSMode != Types.Terminal.POSMode.Store && !isBillPromoGetItem)
                    {
                        if (TaggedSalesPerson.HasValue && !deliveryMode)
                        {
                            currentItem.SalesPersonId = TaggedSalesPerson.SalesPersonId;
                            currentItem.SalesPersonName = TaggedSalesPerson.Name;
                        }
                    }

                    // The full item details are kept on the line, next to the copied fields.
                    currentItem.ItemInfo = itemInfo;

                    this._performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Getting defined promotions for item barcode: " + itemInfo.Barcode));

                    // The promotion lookup uses the resolved MRP and price. Table 0 is always
                    // read; table 1 is read only when it is present.
                    DataSet ds = (IXLEDEX.POS.Invoice.Business.Promotion.PromotionInfo.GetItemLevelPromo(itemInfo, appMRP, appRSP));

                    this._performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Promotions obtained"));

                    foreach (DataRow promoRow in ds.Tables[0].Rows)
                    {
                        // Each new line appends one row per promotion returned, tagged with the
                        // item id, to the bill's applicable-promotions table.
                        DataRow appPromoRow = this._applicablePromosInBill.NewRow();
                        appPromoRow["PromoCode"] = DBValueToCLRConverter.ToString(promoRow["PromoMasterId"]);
                        appPromoRow["ItemId"] = itemInfo.ItemId;
                        appPromoRow["Priority"] = DBValueToCLRConverter.ToInt(promoRow["Priority"]);
                        appPromoRow["PromoName"] = DBValueToCLRConverter.ToString(promoRow["PromoName"]);
                        appPromoRow["PromoDescription"] = DBValueToCLRConverter.ToString(promoRow["PromoDescription"]);
                        this._applicablePromosInBill.Rows.Add(appPromoRow);
                    }

                    if (ds.Tables.Count > 1)
                    {
                        // The promotion detail rows are copied into the bill here so they travel
                        // with it.
                        foreach (DataRow promoRow in ds.Tables[1].Rows) //Since Pos cannot fetch this info at Receipts due 
                        {                                              // to limited read permissions
                            DataRow appPromoRow = this._applicablePromoDetailsInBill.NewRow();
                            appPromoRow["PromoMasterId"] = DBValueToCLRConverter.ToString(promoRow["PromoMasterId"]);
                            appPromoRow["PromoName"] = DBValueToCLRConverter.ToString(promoRow["PromoName"]);
                            appPromoRow["Seq"] = DBValueToCLRConverter.ToInt(promoRow["Seq"]);
                            appPromoRow["LineBenefit"] = DBValueToCLRConverter.ToString(promoRow["LineBenefit"]);
                            this._applicablePromoDetailsInBill.Rows.Add(appPromoRow);
                        }
                    }

                    this._performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Checking if bill promotions applicable for item barcode: " + itemInfo.Barcode));
                    // The bill-discount flag is cleared only when an invoice discount exists and
                    // does not apply to this item; otherwise the line keeps the table's default.
                    if (InvoiceDiscount != null)
                        if (!DiscountInfo.IsDiscountApplicableToItem(itemInfo, InvoiceDiscount))
                            currentItem.IsBillDiscountApplicable = 0;
                    this._performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Checking complete"));

                    // Marks whether this line was added as the free item of a bill-level
                    // promotion.
                    if (isBillPromoGetItem)
                        currentItem.BillPromoGetItem = 1;
                    else
                        currentItem.BillPromoGetItem = 0;

                    // Authorization checks are bypassed only while the row is added to the
                    // collection.
                    using (this.BypassAuthorizationChecks)
                    {
                        this._posBillItems.AddPOSBillItem(currentItem);
                    }

                    // The new line is computed by its serial before the bill-level discount and
                    // the bill total are recomputed.
                    ComputeItemRow(this._posBillItemSequence);
                    ComputeBillLevelDiscount();
                    ComputeBillLevelTotal();


                    //Below if else block added to avoid 'An item with the same key has already been added' error
                    if (this._itemIdwiseESP.ContainsKey(currentItem.ItemId))
                    {
                        // The map holds one price per item id, so a later line for the same item
                        // overwrites the price stored for an earlier one.
                        this._itemIdwiseESP[currentItem.ItemId] = applicableRSP.Value;
                    }
                    else
                    {
                        this._itemIdwiseESP.Add(currentItem.ItemId, applicableRSP.Value);
                    }
                }

                // Only a line whose quantity was raised gets a VFD update here; a new line gets
                // none in this method.
                if (!isNewItem)
                    BuildVFDDisplayOnItemEntry(currentItem);

            }



            this._performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End AddItem"));

            // Returns the serial of the line that was created or updated.
            return serialNo;
        }

        /// <summary>
        /// Repeats the limit check from AddItem for a caller-supplied base price and entered price.
        /// It returns true in every path that does not throw, so an entered price outside the band
        /// shows up only as a BLLException.
        /// </summary>
        public bool IsPriceChangeLimitExceed(ItemInfo itemInfo, decimal popupRSP ,decimal inputRSP,out string returnMessage)
        {          

            decimal percentage = 0;

            returnMessage = string.Empty;

            //getting %from item info
            if (itemInfo.PriceChangeLimit != 0)
                percentage = itemInfo.PriceChangeLimit;

            if (percentage != 0)
            {
                // With a base price of 150 and a 5 percent limit, the margin is 7.50 and the band
                // is 142.50 to 157.50.
                var initPrice = DBValueToCLRConverter.ToDecimal(popupRSP, 0);
                decimal limitedvaluePlus = Math.Round((initPrice * percentage) / 100, 2);
                decimal pPlusPrice = Math.Round(initPrice + limitedvaluePlus, 2);
                decimal pMinusPrice = Math.Round(initPrice - limitedvaluePlus, 2);

                if (inputRSP < pMinusPrice || inputRSP > pPlusPrice)
                {
                    message = string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_PriceChangeLimit"), Math.Round(percentage, 2), pMinusPrice, pPlusPrice);
                    // returnMessage is written before the throw. Because an out argument refers to
                    // the caller's variable, a caller that catches the exception still finds the
                    // message there.
                    returnMessage = message;
                    throw new BLLException(message);
                }

                returnMessage = string.Empty;
                return true;
            }
            // An item with a zero limit accepts any entered price.
            return true;

        }


        /// <summary>
        /// Sets the remarks on the line with the given serial and throws BLLException when no line
        /// has that serial.
        /// </summary>
        public void AddItemComment(int itemSerial, String remarks)
		{
			// The serial is inserted into the filter text, and only the first matching row is
			// updated.
			POSBillItemCollection.POSBillItem[] items = (POSBillItemCollection.POSBillItem[])
								this._posBillItems.Select("SerialNo = " + itemSerial);

			if (items.Length == 0)
				throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")));

			// Authorization checks are bypassed only for the remarks assignment.
			using (this.BypassAuthorizationChecks)
			{
				items[0].Remarks = remarks;
			}
		}
		

		/// <summary>
		/// Returns the collection of Discounts applicable at the Bill level in an Invoice.
		/// </summary>
		/// <returns></returns>
		public POSBillItemCollection.DiscountsDataTable GetAvailableBillDiscounts()
		{
			// Returns discounts whose ApplicableAt is M or B and that apply to POS bills. Extinct
			// discounts are excluded and the list is sorted by DiscountId.
			this._performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin GetAvailableBillDiscounts"));

			POSBillItemCollection.DiscountsDataTable dt = new POSBillItemCollection.DiscountsDataTable();

			// Only the id, name, basis display and factor columns are fetched.
			DataSet ds = this._DAL.GeDiscounts(new ColumnList("DiscountId","DiscountName","BasisDisplay","Factor"),
														new FilterCriteria("ApplicableAt In ('M','B') AND AppliesTo = 'POSBILL' AND IsExtinct = 0"),
														new SortOrder("DiscountId"));
			// The fetched rows are copied into the typed discounts table that is returned.
			Utilities.BuildTypedDataTable(dt, ds.Tables[0]);

			this._performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End GetAvailableBillDiscounts"));

			return dt;
		}

		/// <summary>
		/// Returns the collection of Discounts applicable at the Item level in an Invoice.
		/// </summary>
		/// <returns></returns>
		public POSBillItemCollection.DiscountsDataTable GetAvailableItemDiscounts()
		{
			this._performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin GetAvailableItemDiscounts"));

			POSBillItemCollection.DiscountsDataTable dt = new POSBillItemCollection.DiscountsDataTable();

			DataSet ds = this._DAL.GeDiscounts(new ColumnList("DiscountId","DiscountName","BasisDisplay","Factor"),
														new FilterCriteria("ApplicableAt In ('I', 'B') AND AppliesTo = 'POSBILL' AND IsExtinct = 0"),
														new SortOrder("DiscountId"));
			// The rows are copied into a new typed table on each call, so callers never share one
			// instance.
			Utilities.BuildTypedDataTable(dt, ds.Tables[0]);

			this._performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End GetAvailableItemDiscounts"));

			return dt;
		}
	}
    #endregion
}
