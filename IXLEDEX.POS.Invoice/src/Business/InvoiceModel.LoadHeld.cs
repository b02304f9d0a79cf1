/*
 * Restores a held bill or a held delivery slip into this invoice model and provides helpers for
 * discounts, messaging, audits, session closing and OTP state. Both loaders follow the same path.
 * They copy header values from the first row of the first table into the model's fields and merge
 * the held item rows into _posBillItems. Each item is renumbered, refreshed from the item master,
 * given its applicable promotions and recomputed with ComputeItemRow, and the bill-level discount
 * and total are computed last. The discount-clearing methods edit item rows inside
 * BypassAuthorizationChecks and then recompute totals. Several public methods pass straight
 * through to _DAL, and the OTP methods share the _OTPCode, _OTPAuthorizedBy and _OTPVerified
 * fields.
 */
using NPOS.Types.Discount;
using NPOS.Types.Customer;
using Types = NPOS.Types;
using System;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Threading;
using System.Transactions;

using Microsoft.Practices.EnterpriseLibrary.Data;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms.CompositeUI;

using IXLEDEX.Common;
using IXLEDEX.Security.Business;
using IXLEDEX.SharedBusiness;
using IXLEDEX.SharedUI.Presenter;


using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POS.Invoice.Business
{
    [IXLEDEX.POS.Invoice.Business.Validators.InvoiceValidator]
    public partial class InvoiceModel : RootBusinessObjectBase, IInvoice
    {
        #region Private Business Functions

        /// <summary>
        /// Rebuilds the invoice from a held bill, with the header in heldInvoice and the lines in
        /// posBillHoldItems. The header is restored first because the item loop reads the invoice
        /// discount and the tagged customer. Only after every line has been recomputed are the
        /// bill-level discount and total calculated.
        /// </summary>
        private void LoadHoldBill(DataSet heldInvoice, DataTable posBillHoldItems)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin LoadHoldBill"));
            // Only the first row of the first table is read, and any further header rows are
            // ignored.
            DataRow holdBill = heldInvoice.Tables[0].Rows[0];
            if (holdBill == null)
                return;
            // The bill id is set to 0 and the date to AppContext.CurrentDate instead of being
            // taken from the held row.
            _posBillId = 0;
            _billDate = AppContext.CurrentDate;
            // Null header columns fall back to defaults before the lookups run: 0 for the integer
            // ids, an empty string for the customer and discount ids, and "1" for the trade group.
            _terminal = IXLEDEX.POS.Terminal.Business.TerminalInfo.Get(DBValueToCLRConverter.ToInt(holdBill["TerminalId"], 0));
            _customer = CustomerInfo.Get(DBValueToCLRConverter.ToString(holdBill["CustomerId"], ""));
            _outStockPoint = IXLEDEX.POS.Terminal.Business.StockPointInfo.Get(DBValueToCLRConverter.ToInt(holdBill["StockPointId"], 0));
            _session = IXLEDEX.POS.Terminal.Business.POSSessionInfo.Get(DBValueToCLRConverter.ToInt(holdBill["POSSessionId"], 0));
            _invoiceDiscountInfo = DiscountInfo.Get(DBValueToCLRConverter.ToString(holdBill["MDiscountId"], ""));
            _tradeGroupInfo = Types.GST.TradeGroupInfo.Get(DBValueToCLRConverter.ToString(holdBill["TradeGroupID"], "1"));

            // The OTP prompt appears only when the customer's card carries a discount benefit with
            // OTP enabled and the held row has no LPCARDNO value.
            if (_customer.Card.HasValue && _customer.Card.DiscountBenefit.HasValue)
            {
                if (_customer.Card.DiscountBenefit.IsOTPEnabled)//1st Validation
                {
                    if (DBValueToCLRConverter.ToString(holdBill["LPCARDNO"], "") == "")
                    {
                        // The dialog is modal. The presenter's control is unloaded from the form
                        // before the form is disposed, and the outcome is read from the presenter
                        // afterwards.
                        OTPSecurityForLoyaltyBenefitPresenter otp = new OTPSecurityForLoyaltyBenefitPresenter(true, _customer.Mobile);
                        Form popup = WindowsHelper.LoadControlInForm(otp.UI, "One Time Password (OTP) Validation", true);
                        popup.MaximizeBox = false;
                        popup.MinimizeBox = false;
                        DialogResult result = popup.ShowDialog();
                        WindowsHelper.UnloadControlFromForm(popup, otp.UI);
                        popup.Dispose();
                        // Only two outcomes change state. OK with a valid member stores the OTP
                        // details, and Cancel with an invalid member strips the card. Every other
                        // combination leaves the card and the OTP fields as they were.
                        if (result == DialogResult.OK)
                        {
                            //Valid second validation & validation is success
                            if (otp.MemberIsValid)
                            {
                                // If OTPAuthorizedById has a value, that authoriser is stored in
                                // place of the code (see
                                // SetOTPValidationDetailsForSavingInPOSBill).
                                SetOTPValidationDetailsForSavingInPOSBill(otp.OTP, otp.OTPAuthorizedById);
                            }
                        }
                        //Valid second validation & validation is failed
                        else if (result == DialogResult.Cancel)
                        {
                            if (!otp.MemberIsValid)
                            {
                                RemoveCardFromTaggedCustomer();
                            }
                        }
                    }
                }
            }

            // When there are item rows and an invoice discount is set, the factor is recovered
            // from the lines rather than the header. For example, line factors 0, 10 and 10 give
            // distinct values {0, 10}, so the factor becomes 10. If every factor is 0, the factor
            // is 0.
            if (posBillHoldItems.Rows.Count > 0)
            {
                if (_invoiceDiscountInfo.HasValue == true)
                {
                    // ToTable(true, ...) keeps distinct values only. If several different non-zero
                    // factors exist, the first one in the distinct table wins.
                    DataRow[] dr = posBillHoldItems.DefaultView.ToTable(true, "MDiscountFactor").Select("MDiscountFactor <> 0");
                    if (dr.Length > 0)
                        _invoiceDiscountInfo.Factor = DBValueToCLRConverter.ToDecimal(dr[0]["MDiscountFactor"], 0.0M);
                    else
                        _invoiceDiscountInfo.Factor = 0.0M;
                }
            }
            
            _mDiscountAmt = DBValueToCLRConverter.ToDecimal(holdBill["MDiscountAmt"]);
            _remarks = DBValueToCLRConverter.ToString(holdBill["Remarks"], "");
            _noOfPrints = DBValueToCLRConverter.ToInt(holdBill["NoOfPrints"], 0);
            _mDiscountProcess = DBValueToCLRConverter.ToString(holdBill["MDiscountProcess"], "");            
            _saleAmt = DBValueToCLRConverter.ToDecimal(holdBill["SaleAmt"], 0.0M);
            _returnAmt = DBValueToCLRConverter.ToDecimal(holdBill["ReturnAmt"], 0.0M);
            _grossAmt = DBValueToCLRConverter.ToDecimal(holdBill["GrossAmt"], 0.0M);
            _discountAmt = DBValueToCLRConverter.ToDecimal(holdBill["DiscountAmt"], 0.0M);
            _netAmt = DBValueToCLRConverter.ToDecimal(holdBill["NetAmt"], 0.0M);
            _chargeAmt = DBValueToCLRConverter.ToDecimal(holdBill["ChargeAmt"], 0.0M);            
            _roundOff = DBValueToCLRConverter.ToDecimal(holdBill["RoundOff"], 0.0M);
            // These are read as nullable decimals, so a missing value stays null instead of
            // becoming 0.
            LPDiscountAmt = DBValueToCLRConverter.ToNullableDecimal(holdBill["LPDiscountAmt"]);
            LPPointsEarned = DBValueToCLRConverter.ToNullableDecimal(holdBill["LPPointEarned"]);
            _UDF1 = DBValueToCLRConverter.ToString(holdBill["UDFString1"], "");
            _UDF2 = DBValueToCLRConverter.ToString(holdBill["UDFString2"], "");
            _UDF3 = DBValueToCLRConverter.ToString(holdBill["UDFString3"], "");
            _UDF4 = DBValueToCLRConverter.ToString(holdBill["UDFString4"], "");
            _UDF5 = DBValueToCLRConverter.ToString(holdBill["UDFString5"], "");
            _UDF6 = DBValueToCLRConverter.ToString(holdBill["UDFString6"], "");
            _UDF7 = DBValueToCLRConverter.ToString(holdBill["UDFString7"], "");
            _UDF8 = DBValueToCLRConverter.ToString(holdBill["UDFString8"], "");
            _UDF9 = DBValueToCLRConverter.ToString(holdBill["UDFString9"], "");
            _UDF10 = DBValueToCLRConverter.ToString(holdBill["UDFString10"], "");

            _UDFNUM01 = DBValueToCLRConverter.ToInt(holdBill["UDFNUM01"], 0);
            _UDFNUM02 = DBValueToCLRConverter.ToInt(holdBill["UDFNUM02"], 0);
            _UDFNUM03 = DBValueToCLRConverter.ToInt(holdBill["UDFNUM03"], 0);
            _UDFNUM04 = DBValueToCLRConverter.ToInt(holdBill["UDFNUM04"], 0);
            _UDFNUM05 = DBValueToCLRConverter.ToInt(holdBill["UDFNUM05"], 0);

            // A null held date becomes DateTime.Now at the moment of loading, so an empty date
            // comes back as the reload time.
            _UDFDATE01 = DBValueToCLRConverter.ToDateTime(holdBill["UDFDATE01"], DateTime.Now);
            _UDFDATE02 = DBValueToCLRConverter.ToDateTime(holdBill["UDFDATE02"], DateTime.Now);
            _UDFDATE03 = DBValueToCLRConverter.ToDateTime(holdBill["UDFDATE03"], DateTime.Now);
            _UDFDATE04 = DBValueToCLRConverter.ToDateTime(holdBill["UDFDATE04"], DateTime.Now);
            _UDFDATE05 = DBValueToCLRConverter.ToDateTime(holdBill["UDFDATE05"], DateTime.Now);

            // The DataVersion column is kept as a 64-bit value, or 0 when it is null.
            _timestamp = DBValueToCLRConverter.ToInt64(holdBill["DataVersion"], 0);

            // Clearing first removes lines left from any previous bill. Merge with
            // MissingSchemaAction.Ignore drops held columns that _posBillItems does not define
            // instead of adding them.
            using (this.BusinessCodeContext)
            {
                _posBillItems.Clear();
                _posBillItems.Merge(posBillHoldItems, false, MissingSchemaAction.Ignore);
            }
            _posBillItemSequence = 0;

            foreach (POSBillItemCollection.POSBillItem row in _posBillItems.Rows)
            {
                using (this.BypassAuthorizationChecks)
                {
                    //Flush the ProrationSequence in Pos Table to remove the SequenceNoInBill dependency
                    row.SerialNo = ++_posBillItemSequence;

                    // A line with no RefPOSBillItemId has its promotion info reset. A line that
                    // refers to another bill's item keeps its data. Instead, the referenced bill
                    // is looked up in two queries, first its POSBillId and then its BillNo.
                    if (row.IsRefPOSBillItemIdNull())
                    {
                        ResetPromoInfo(row);
                    }
                    else
                    {
                        DataSet ds = _DAL.GetPOSBillItems(new ColumnList("POSBillId"), new FilterCriteria("POSBillItemId = " + row.RefPOSBillItemId), null);
                        int posBillID = ds.Tables[0].Rows.Count > 0 ? DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["POSBillId"], 0) : 0;
                        DataSet dsb = _DAL.GetBills(new ColumnList("BillNo"), new FilterCriteria("POSBillId = " + posBillID), null);
                        string BillNo = dsb.Tables[0].Rows.Count > 0 ? DBValueToCLRConverter.ToString(dsb.Tables[0].Rows[0]["BillNo"], "") : "";
                        // For example, a reference to item 500 might resolve to POSBillId 42 with
                        // a BillNo. That bill is then locked and the line's POSBillId set to 42.
                        // If either query finds nothing, no lock is taken and POSBillId is left
                        // unchanged.
                        if (posBillID > 0 && !String.IsNullOrEmpty(BillNo))
                        {
                            // The lock signature is the document type joined to the bill id, for
                            // example POSBill_42; the lock is taken only if not already held, so
                            // reloading twice does not lock twice.
                            string lockSignature = LockedDocumentTypes.POSBill + "_" + posBillID;
                            if (!GetLockState(lockSignature).IsLocked)
                                Lock(LockedDocumentTypes.POSBill, BillNo, lockSignature, LockReason.BillingInProcess);

                            row.POSBillId = posBillID;
                        }
                    }

                    // Basis "P" shows the factor followed by "%". Any other basis shows the
                    // currency symbol followed by the factor in the two-decimal rate format.
                    if (row.IDiscountBasis == "P")
                        row.IDiscountDisplay = (row.IDiscountFactor + "%").ToString();
                    else
                        row.IDiscountDisplay = AppContext.CurrencySymbol + row.IDiscountFactor.ToString(AppContext.NumberFormatRate2Decimal);

                    // New logic to take care of items which have been added from Sell-Wizard
                    // ReturnMode should be 0 for normal item
                    // ReturnMode should be 1 for returned  item
                    if (row.IsReturnModeNull() && row.Qty < 0)
                    {
                        using (this.BypassAuthorizationChecks)
                        {
                            row.ReturnMode = (int)POSBillItemCollection.POSBillReturnMode.Returned;
                        }
                    }
                    else if (row.IsReturnModeNull() && row.Qty >= 0)
                    {
                        using (this.BypassAuthorizationChecks)
                        {
                            row.ReturnMode = (int)POSBillItemCollection.POSBillReturnMode.Normal;
                        }
                    }

                    // The item master is looked up by BarCode when the line has one and by ItemId
                    // otherwise. Categories, short name and the negative-stock flag are then
                    // overwritten from it.
                    if (!row.IsBarCodeNull())
                    row.ItemInfo = NPOS.Types.ItemMaster.ItemInfo.Get(row.BarCode);
                    else
                        row.ItemInfo = NPOS.Types.ItemMaster.ItemInfo.Get(row.ItemId);

                    row.Cat1 = row.ItemInfo.Cat1;
                    row.Cat2 = row.ItemInfo.Cat2;
                    row.Cat3 = row.ItemInfo.Cat3;
                    row.Cat4 = row.ItemInfo.Cat4;
                    row.Cat5 = row.ItemInfo.Cat5;
                    row.Cat6 = row.ItemInfo.Cat6;
                    row.ItemShortName = row.ItemInfo.ShortName;
                    row.NegativeStockAlert = row.ItemInfo.NegativeStockAlert;

                    // Table 0 of the result lists the item's promotions. The optional table 1
                    // holds their detail lines. Each returned row is appended to the bill-wide
                    // promotion tables.
                    DataSet itemPromoSet = IXLEDEX.POS.Invoice.Business.Promotion.PromotionInfo.GetItemLevelPromo(row.ItemInfo, row.MRP, row.RSP);

                    foreach (DataRow dr in itemPromoSet.Tables[0].Rows)
                    {
                        DataRow appRow = _applicablePromosInBill.NewRow();
                        appRow["PromoCode"] = DBValueToCLRConverter.ToString(dr["PromoMasterId"], "");
                        appRow["ItemId"] = row.ItemInfo.ItemId;
                        appRow["Priority"] = DBValueToCLRConverter.ToInt(dr["Priority"],0);
                        appRow["PromoName"] = DBValueToCLRConverter.ToString(dr["PromoName"], "");
                        appRow["PromoDescription"] = DBValueToCLRConverter.ToString(dr["PromoDescription"], "");
                        _applicablePromosInBill.Rows.Add(appRow);
                    }

                    if (itemPromoSet.Tables.Count > 1)
                    {
                        foreach (DataRow dr in itemPromoSet.Tables[1].Rows)
                        {
                            DataRow promoDetRow = _applicablePromoDetailsInBill.NewRow();
                            promoDetRow["PromoMasterId"] = DBValueToCLRConverter.ToString(dr["PromoMasterId"], "");
                            promoDetRow["PromoName"] = DBValueToCLRConverter.ToString(dr["PromoName"], "");
                            promoDetRow["Seq"] = DBValueToCLRConverter.ToInt(dr["Seq"], 0);
                            promoDetRow["LineBenefit"] = DBValueToCLRConverter.ToString(dr["LineBenefit"], "");
                            _applicablePromoDetailsInBill.Rows.Add(promoDetRow);
                        }
                    }

                    // A line is marked as not taking the bill discount when the invoice discount
                    // does not apply to its item. Otherwise the held value of
                    // IsBillDiscountApplicable stays.
                    if (this.InvoiceDiscount.HasValue)
                        if (DiscountInfo.IsDiscountApplicableToItem(row.ItemInfo, this.InvoiceDiscount) == false)
                            row.IsBillDiscountApplicable = 0;                    

                    ComputeItemRow(row.SerialNo);
                }
            }

            // The bill discount is computed before the bill total, after every line has been
            // recomputed.
            ComputeBillLevelDiscount();
            ComputeBillLevelTotal();

            // The tagged sales person is set with SalesPersonInfo.Get(-1) instead of being
            // restored from the held bill.
            _taggedSalesPersonInfo = SalesPersonInfo.Get(-1);

            /// For DS Populate the DeliveryIds
            DataTable deliverySlipInBill = this._posBillItems.DefaultView.ToTable(true, "DeliverySlipId");
            using (this.BusinessCodeContext)
            {
                foreach (DataRow dr in deliverySlipInBill.Rows)
                {
                    int dsId = DBValueToCLRConverter.ToInt(dr["DeliverySlipId"], 0);
                    if (dsId == 0)
                        continue;

                    DeliverySlipInfo deliverySlip = DeliverySlipInfo.Get(dsId);

                    POSBillItemCollection.POSBillDeliverySlipsRow newDeliverySlip = (POSBillItemCollection.POSBillDeliverySlipsRow)this._posBillDeliverySlips.NewRow();
                    newDeliverySlip.DeliverySlipId = dsId;
                    newDeliverySlip.SlipNo = deliverySlip.SlipNo;
                    newDeliverySlip.SlipDate = deliverySlip.SlipDate;
                    newDeliverySlip.DSNetAmt = deliverySlip.NetAmt;
                    newDeliverySlip.CustomerId = deliverySlip.CustomerId;
                    this._posBillDeliverySlips.Rows.Add(newDeliverySlip);
                }
                
                if (this._posBillDeliverySlips.Count > 0)
                    Logger.LogToFile(string.Format("Delivery slips found in held bill. Current delivery slip count is {0}", _posBillDeliverySlips.Count));
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End LoadHoldBill"));
        }

        /// <summary>
        /// Rebuilds the model from a held delivery slip, following the same pattern as LoadHoldBill
        /// with fewer header fields. The bill id, session, discount and trade group are not
        /// touched. There is no OTP prompt and no lock. Every line has its promotion info reset.
        /// </summary>
        private void LoadHeldDeliverySlip(DataSet heldDeliverySlip, DataTable heldDeliverySlipItems)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin LoadHeldDeliverySlip"));
            DataRow holdDeliverySlipBill = heldDeliverySlip.Tables[0].Rows[0];
            if (holdDeliverySlipBill == null)
                return;
            _billDate = AppContext.CurrentDate;
            _terminal = IXLEDEX.POS.Terminal.Business.TerminalInfo.Get(DBValueToCLRConverter.ToInt(holdDeliverySlipBill["TerminalId"], 0));
            _outStockPoint = IXLEDEX.POS.Terminal.Business.StockPointInfo.Get(DBValueToCLRConverter.ToInt(holdDeliverySlipBill["StockPointId"], 0));
            
            _remarks = DBValueToCLRConverter.ToString(holdDeliverySlipBill["Remarks"], "");
            _noOfPrints = DBValueToCLRConverter.ToInt(holdDeliverySlipBill["NoOfPrints"], 0);
            
            _basicAmt = DBValueToCLRConverter.ToInt(holdDeliverySlipBill["BasicAmt"]);
            _mrpAmt = DBValueToCLRConverter.ToInt(holdDeliverySlipBill["MRPAmt"]);
            _promoAmt = DBValueToCLRConverter.ToInt(holdDeliverySlipBill["PromoAmt"]);
            _grossAmt = DBValueToCLRConverter.ToDecimal(holdDeliverySlipBill["GrossAmt"]);
            _iDiscountAmt = DBValueToCLRConverter.ToDecimal(holdDeliverySlipBill["IDiscountAmt"]);
            _exTaxAmt = DBValueToCLRConverter.ToDecimal(holdDeliverySlipBill["ExTaxAmt"]);
            _netAmt = DBValueToCLRConverter.ToDecimal(holdDeliverySlipBill["DSNetAmt"]);
            
            // The PromoCleared column is kept as _promotionClearMode, and the customer is looked
            // up from CustomerId, defaulting to an empty string.
            _promotionClearMode = DBValueToCLRConverter.ToString(holdDeliverySlipBill["PromoCleared"], "");
            _customer = CustomerInfo.Get(DBValueToCLRConverter.ToString(holdDeliverySlipBill["CustomerId"], ""));

            // As in LoadHoldBill, the lines are cleared and then merged, ignoring columns that
            // _posBillItems does not define.
            using (this.BusinessCodeContext)
            {
                _posBillItems.Clear();
                _posBillItems.Merge(heldDeliverySlipItems, false, MissingSchemaAction.Ignore);
            }
            _posBillItemSequence = 0;

            foreach (POSBillItemCollection.POSBillItem row in _posBillItems.Rows)
            {
                using (this.BypassAuthorizationChecks)
                {
                    //Flush the ProrationSequence in Pos Table to remove the SequenceNoInBill dependency
                    row.SerialNo = ++_posBillItemSequence;
                    // There is no reference check here, so every line has its promotion info
                    // reset.
                    ResetPromoInfo(row);
                    
                    if (row.IDiscountBasis == "P")
                        row.IDiscountDisplay = (row.IDiscountFactor + "%").ToString();
                    else
                        row.IDiscountDisplay = AppContext.CurrencySymbol + row.IDiscountFactor.ToString(AppContext.NumberFormatRate2Decimal);

                    // New logic to take care of items which have been added from Sell-Wizard
                    // ReturnMode should be 0 for normal item
                    // ReturnMode should be 1 for returned  item
                    if (row.IsReturnModeNull() && row.Qty < 0)
                    {
                        using (this.BypassAuthorizationChecks)
                        {
                            row.ReturnMode = (int)POSBillItemCollection.POSBillReturnMode.Returned;
                        }
                    }
                    else if (row.IsReturnModeNull() && row.Qty >= 0)
                    {
                        using (this.BypassAuthorizationChecks)
                        {
                            row.ReturnMode = (int)POSBillItemCollection.POSBillReturnMode.Normal;
                        }
                    }

                    if (!row.IsBarCodeNull())
                        row.ItemInfo = NPOS.Types.ItemMaster.ItemInfo.Get(row.BarCode);
                    else
                        row.ItemInfo = NPOS.Types.ItemMaster.ItemInfo.Get(row.ItemId);

                    row.Cat1 = row.ItemInfo.Cat1;
                    row.Cat2 = row.ItemInfo.Cat2;
                    row.Cat3 = row.ItemInfo.Cat3;
                    row.Cat4 = row.ItemInfo.Cat4;
                    row.Cat5 = row.ItemInfo.Cat5;
                    row.Cat6 = row.ItemInfo.Cat6;
                    row.ItemShortName = row.ItemInfo.ShortName;
                    // Unlike LoadHoldBill, this loader also sets whether the price includes tax,
                    // mapping the item master's boolean to the Yes or No value.
                    row.IsPriceIncludesTax = row.ItemInfo.IsPriceIncludesTax == true ? (int)POSBillItemCollection.POSBillPriceIncludesTax.Yes : (int)POSBillItemCollection.POSBillPriceIncludesTax.No;
                    row.NegativeStockAlert = row.ItemInfo.NegativeStockAlert;

                    DataSet itemPromoSet = IXLEDEX.POS.Invoice.Business.Promotion.PromotionInfo.GetItemLevelPromo(row.ItemInfo, row.MRP, row.RSP);

                    foreach (DataRow dr in itemPromoSet.Tables[0].Rows)
                    {
                        DataRow appRow = _applicablePromosInBill.NewRow();
                        appRow["PromoCode"] = DBValueToCLRConverter.ToString(dr["PromoMasterId"], "");
                        appRow["ItemId"] = row.ItemInfo.ItemId;
                        appRow["Priority"] = DBValueToCLRConverter.ToInt(dr["Priority"], 0);
                        appRow["PromoName"] = DBValueToCLRConverter.ToString(dr["PromoName"], "");
                        appRow["PromoDescription"] = DBValueToCLRConverter.ToString(dr["PromoDescription"], "");
                        _applicablePromosInBill.Rows.Add(appRow);
                    }

                    if (itemPromoSet.Tables.Count > 1)
                    {
                        foreach (DataRow dr in itemPromoSet.Tables[1].Rows)
                        {
                            DataRow promoDetRow = _applicablePromoDetailsInBill.NewRow();
                            promoDetRow["PromoMasterId"] = DBValueToCLRConverter.ToString(dr["PromoMasterId"], "");
                            promoDetRow["PromoName"] = DBValueToCLRConverter.ToString(dr["PromoName"], "");
                            promoDetRow["Seq"] = DBValueToCLRConverter.ToInt(dr["Seq"], 0);
                            promoDetRow["LineBenefit"] = DBValueToCLRConverter.ToString(dr["LineBenefit"], "");
                            _applicablePromoDetailsInBill.Rows.Add(promoDetRow);
                        }
                    }
                    
                    // Each line is computed by its new SerialNo. The bill discount and total are
                    // then calculated once, after the loop.
                    ComputeItemRow(row.SerialNo);
                }
            }

            ComputeBillLevelDiscount();
            ComputeBillLevelTotal();

            _taggedSalesPersonInfo = SalesPersonInfo.Get(-1);

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End LoadHeldDeliverySlip"));
        }
       
        /// <summary>
        /// Removes the bill discount from lines that have no RefPOSBillItemId. The description and
        /// basis become null, and the factor and amount become 0. Referenced lines are left
        /// unchanged but still count in the bill total. Only the total is recomputed, not the bill
        /// discount, and a change for InvoiceDiscount is raised only when a discount is set.
        /// </summary>
        private void ClearBillDiscountInformationFromItems()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin ClearBillDiscountInformationFromItems"));
            foreach (POSBillItemCollection.POSBillItem row in _posBillItems.Rows)
            {
                if (!row.IsRefPOSBillItemIdNull())
                    continue;

                using (this.BypassAuthorizationChecks)
                {
                    row.SetMDiscountDescNull();
                    row.SetMDiscountBasisNull();
                    row.MDiscountFactor = 0.0M;
                    row.MDiscountAmt = 0.0M;
                }
                ComputeItemRow(row.SerialNo);
            }
            ComputeBillLevelTotal();
            if (InvoiceDiscount.HasValue)
                OnPropertyChanged("InvoiceDiscount");
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End ClearBillDiscountInformationFromItems"));
        }

        /// <summary>
        /// Uses the same skip rule as ClearBillDiscountInformationFromItems but zeroes only each
        /// line's LPDiscountAmt before recomputing the line and the total.
        /// </summary>
        public void ClearEasyRewardzBillDiscountFromItems()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin ClearEasyRewardzBillDiscountFromItems"));
            foreach (POSBillItemCollection.POSBillItem row in _posBillItems.Rows)
            {
                if (!row.IsRefPOSBillItemIdNull())
                    continue;

                using (this.BypassAuthorizationChecks)
                {
                    row.LPDiscountAmt = 0.0M;
                }
                ComputeItemRow(row.SerialNo);
            }
            ComputeBillLevelTotal();
            if (InvoiceDiscount.HasValue)
                OnPropertyChanged("InvoiceDiscount");
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End ClearEasyRewardzBillDiscountFromItems"));
        }
        
        
        /// <summary>
        /// Nulls the four discount fields on the given delivery slip row. Item lines and totals are
        /// left as they are, and ClearDiscountInformationFromDSItems handles those.
        /// </summary>
        private void ClearDSLevelDiscount(POSBillItemCollection.POSBillDeliverySlipsRow deliverySlip)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin ClearDSLevelDiscount"));

            // Clear the DSDiscount
            using (this.BypassAuthorizationChecks)
            {
                deliverySlip.SetDiscountIdNull();
                deliverySlip.SetDiscountNameNull();
                deliverySlip.SetDiscountTypeNull();
                deliverySlip.SetDiscountFactorNull();
            }
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End ClearDSLevelDiscount"));
        }

        /// <summary>
        /// Processes only the items passed in. A line loses its item discount only when
        /// ItemDiscountLevel is "D". Lines with any other level, or a null level, keep their
        /// discount. Every passed item is still recomputed, followed by one bill total.
        /// </summary>
        private void ClearDiscountInformationFromDSItems(POSBillItemCollection.POSBillItem[] items)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin ClearDiscountInformationFromDSItems"));
            foreach (POSBillItemCollection.POSBillItem row in items)
            {
                using (this.BypassAuthorizationChecks)
                {
                    if (!row.IsItemDiscountLevelNull())
                    {
                        // If discount is from DS, clear it
                        // If discount is from BILL, change discount from BILL to none
                        // If discount is from ITEM, keep it as it is
                        if (row.ItemDiscountLevel == "D")
                        {
                            row.SetIDiscountDescNull();
                            row.SetIDiscountBasisNull();
                            row.IDiscountFactor = 0.0M;
                            row.IDiscountAmt = 0.0M;
                            // The display is rebuilt from the amount that was just zeroed, so it
                            // shows the currency symbol with zero in the two-decimal format.
                            row.IDiscountDisplay = AppContext.CurrencySymbol + row.IDiscountAmt.ToString(AppContext.NumberFormatRate2Decimal);
                            row.SetIDiscountIdNull();
                            row.SetItemDiscountLevelNull();
                        }
                    }
                }
                ComputeItemRow(row.SerialNo);
            }
            ComputeBillLevelTotal();
            if (InvoiceDiscount.HasValue)
                OnPropertyChanged("InvoiceDiscount");
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End ClearDiscountInformationFromDSItems"));            
        }

        #endregion Private Business Functions

        #region Public Business Methods

        public DataTable GetPOSMailEvents(string eventName)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin GetPOSMailEvents"));
            // Passes straight through to the data layer with the event name.
            return _DAL.GetPOSMailEvents(eventName);
        }

        public DataTable GetPOSSMSTasks(string EventShortName)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin GetPOSSMSTasks"));
            return _DAL.GetPOSSMSTasks(EventShortName);
        }

        /// <summary>
        /// The query text is written to the log file before it is passed to the data layer.
        /// </summary>
        public DataTable GetPOSSMSTextAndRecipients(string query)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin GetPOSSMSTextAndRecipients"));
            Logger.LogToFile(query);
            return _DAL.GetPOSSMSTextAndRecipients(query);
        }

        /// <summary>
        /// Returns the model's own table instance, so rows appended by later loads appear in it.
        /// </summary>
        public DataTable GetApplicablePromos()
        {
            return _applicablePromosInBill;
        }

        public DataTable GetApplicablePromoDetails()
        {
            return _applicablePromoDetailsInBill;
        }

        /// <summary>
        /// Records a reprint with the local time and the current user's id. The cast throws if
        /// AppContext.User is not an NPOSUser.
        /// </summary>
        public void InsertReprintBillAuditDet(int billId, int noOfCopy)
        {
            DateTime dtPrintedDate = System.DateTime.Now;
            _DAL.InsertPOSReprintBillAudit(billId, ((IXLEDEX.Security.Business.NPOSUser)AppContext.User).UserId, dtPrintedDate, noOfCopy);
        }

        /// <summary>
        /// Same as InsertReprintBillAuditDet but writes the void-bill reprint audit.
        /// </summary>
        public void InsertReprintBillAuditvoidDet(int billId, int noOfCopy)
        {
            DateTime dtPrintedDate = System.DateTime.Now;
            _DAL.InsertPOSReprintBillAuditVoid(billId, ((IXLEDEX.Security.Business.NPOSUser)AppContext.User).UserId, dtPrintedDate, noOfCopy);
        }

        #region EMR Points Methods
        
        /// <summary>
        /// Uses this model's POSBillId, unlike the void-bill updates, which take the bill id or a
        /// guid as an argument.
        /// </summary>
        public void UpdateEMRInfoInPOSBill(decimal accruedPoints, string pointReferenceNo, string couponReferenceNo, string couponCode, int? allowAccrual, string tpLoyaltyProvider, int emrSubmitStatus)
        {
            _DAL.UpdateEMRInfoInPOSBill(accruedPoints, POSBillId, pointReferenceNo, couponReferenceNo, couponCode, allowAccrual, tpLoyaltyProvider, emrSubmitStatus);
        }
        public void UpdateThirdPartyInPOSBill(string thirdParty)
        {
            _DAL.UpdateThirdPartyInPOSBill(thirdParty, POSBillId);
        }
        public void UpdateThirdPartyInVoidBill(string thirdParty,Int32 POSBillId)
        {
            _DAL.UpdateThirdPartyInVoidBill(thirdParty, POSBillId);
        }
        
        /// <summary>
        /// The void record is identified by the guid rather than a bill id.
        /// </summary>
        public void UpdateEMRInfoInVoidBill(string guid, string tpLoyaltyProvider, int emrVoidSubmitStatus)
        {
            _DAL.UpdateEMRInfoInPOSBillVoid(guid, tpLoyaltyProvider, emrVoidSubmitStatus);
        }

        public void UpdateEMRCouponRefNo(string referenceNo, int POSBillId)
        {
            _DAL.UpdateEMRCouponRefNo(referenceNo, POSBillId);
        }
        #endregion EMR Points Methods

        /// <summary>
        /// Requires at least one row in BelroZaMOP with a non-null Amount and throws BLLException
        /// otherwise. That check must come first, because CopyToDataTable throws on an empty
        /// sequence.
        /// </summary>
        public void InsertCloseSessionDet(int POSSessionId, out bool issaveSuccesful)
        {
            DataTable dtBelroZaMOP = null;
            DataTable dtBelroZaMOPCount = null;

            DataRow[] dtBelroZaMOPDet = BelroZaMOP.Select("Amount IS NOT NULL");
            if (dtBelroZaMOPDet.Length == 0)
            {
                throw new BLLException(String.Format("Amount cannot be blank.", new object[] { }));
            }
            dtBelroZaMOP = BelroZaMOP.Select("Amount IS NOT NULL").CopyToDataTable<DataRow>();

            DataRow[] dtBelroZaMOPCnt = BelroZaMOPCount.Select("Amount IS NOT NULL");
            // The first condition always holds here, so the outcome depends only on whether any
            // count row has an Amount. When none does, dtBelroZaMOPCount stays null and null is
            // passed to the data layer.
            if (dtBelroZaMOPDet.Length > 0 && dtBelroZaMOPCnt.Length == 0)
            {
                // Means either bill count for EDC is not entered
                // Or cash denonomination count is not entered 
            }
            else
            {
                dtBelroZaMOPCount = BelroZaMOPCount.Select("Amount IS NOT NULL").CopyToDataTable<DataRow>();
            }

            // The out flag starts as false and then takes whatever success value the data layer
            // reports.
            issaveSuccesful = false;
            bool Closingsuccess = false;

            _DAL.InsertSessionDetails(POSSessionId, dtBelroZaMOP, dtBelroZaMOPCount, out Closingsuccess);

            issaveSuccesful = Closingsuccess;
        }

        /// <summary>
        /// Resets the tagged card, clears all three OTP fields and rebuilds the VFD customer
        /// display.
        /// </summary>
        public void RemoveCardFromTaggedCustomer()
        {
            Customer.Card.Reset();
            _OTPCode = new Int32?();
            _OTPAuthorizedBy = new Int32?();
            _OTPVerified = false;
            BuildVFDDisplayOnCustomerTag();
        }
        
        /// <summary>
        /// Stores one of two states. For example, (1234, null) stores code 1234 and marks it
        /// verified. (null, 17) stores authoriser 17 with no code and verified false. With (1234,
        /// 17) the authoriser wins and the code is dropped.
        /// </summary>
        public void SetOTPValidationDetailsForSavingInPOSBill(int? OTPCode,int? OTPAuthorizedBy)
        {
            //AuthorizedBy will come when first validation fails
            if(OTPAuthorizedBy.HasValue)
            {
                _OTPCode = new Int32?();
                _OTPAuthorizedBy = OTPAuthorizedBy;
                _OTPVerified = false;
            }
            //OTPCode & OTPVerified will come when first validation success
            else
            {
                _OTPCode = OTPCode;
                _OTPAuthorizedBy = new Int32?();
                _OTPVerified = true;
            }
        }

        /// <summary>
        /// Ignores both arguments and resets the three OTP fields. Unlike
        /// RemoveCardFromTaggedCustomer, it leaves the card and the display unchanged.
        /// </summary>
        public void ClearOTPValidationDetails(int? OTPCode, int? OTPAuthorizedBy)
        {
            _OTPCode = new Int32?();
            _OTPAuthorizedBy = new Int32?();
            _OTPVerified = false;
        }
        #endregion Public Business Methods
    }
}
