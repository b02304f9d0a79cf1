/*
 * Computes the bill's header totals and payment position for the invoice model. Item rows in
 * _posBillItems are summed into header amounts, and the policy-driven rounding turns NetAmt into
 * NetPayable. ComputeMOP then converts each tender in _posBillMOPs to base currency and derives
 * the paid amount, change or refund, the amount due and the balance status against NetPayable.
 * Promotion resolution resets item promotion data, recomputes rows and totals, and then runs the
 * item-level and bill-level resolvers. The remaining methods clear or reset tenders, denomination
 * rows in _posBillMOPDenos, gift-voucher links and loyalty benefits, and several of them end by
 * calling ComputeMOP. _mode decides which customer display text is rebuilt after a recomputation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security.Business;
using IXLEDEX.POS.Invoice.Business.Promotion;
using IXLEDEX.POS.Invoice.Business.Validators;
using IXLEDEX.POS.Invoice.DataAccess;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.SharedBusiness;
using IXLEDEX.Inventory.Business;
using IXLEDEX.POS.Terminal.DataAccess;
using NPOS.Types;
using IXLEDEX.Common;
using Newtonsoft.Json.Linq;
using System.Text;
using Microsoft.Practices.Unity;
using System.ComponentModel.Design;
using System.Linq.Expressions;
using System.Diagnostics;
using IXLEDEX.DocNumbering.Business;

namespace IXLEDEX.POS.Invoice.Business
{
#pragma warning restore 1573
    public partial class InvoiceModel : RootBusinessObjectBase, IInvoice
    {
        /// <summary>
        /// Rebuilds every header total from the item rows, then sets NetPayable and RoundOff, and
        /// finally recomputes the payment side through ComputeMOP. The totals must be current
        /// before ComputeMOP runs, because it compares the paid amount with NetPayable.
        /// </summary>
        private void ComputeBillLevelTotal()
        {
            // Header properties are written under BypassAuthorizationChecks, so these totals are
            // set even where a user could not edit them directly.
            using (this.BypassAuthorizationChecks)
            {
                // DataTable.Compute aggregates over the rows matching the filter, and an empty
                // filter takes every row. When no row matches it returns DBNull, and the result is
                // passed through ToDecimal.
                this.GrossAmt = ToDecimal(_posBillItems.Compute("Sum(GrossAmt)", ""));
                this.IGrossAmt = ToDecimal(_posBillItems.Compute("Sum(IGrossAmt)", ""));
                // Sale and return quantities are both reported as positive numbers. With item
                // quantities 2, 3 and -1, SaleQty is 5 and ReturnQty is 1.
                this.SaleQty = Math.Abs(ToDecimal(_posBillItems.Compute("Sum(Qty)", "Qty > 0")));
                this.ReturnQty = Math.Abs(ToDecimal(_posBillItems.Compute("Sum(Qty)", "Qty < 0")));
                this.MRPAmt = ToDecimal(_posBillItems.Compute("Sum(MRPAmt)", ""));
                this.BasicAmt = ToDecimal(_posBillItems.Compute("Sum(BasicAmt)", ""));
                this.PromoAmt = ToDecimal(_posBillItems.Compute("Sum(PromoAmt)", ""));
                this.IDiscountAmt = ToDecimal(_posBillItems.Compute("Sum(IDiscountAmt)", ""));
                this.MDiscountAmt = ToDecimal(_posBillItems.Compute("Sum(MDiscountAmt)", ""));
                // Unlike the quantities, ReturnAmt keeps its negative sign. Gross amounts of 500
                // and -200 give SaleAmt 500, ReturnAmt -200 and GrossAmt 300.
                this.SaleAmt = ToDecimal(_posBillItems.Compute("Sum(GrossAmt)", "GrossAmt > 0"));
                this.ReturnAmt = ToDecimal(_posBillItems.Compute("Sum(GrossAmt)", "GrossAmt < 0"));
                this.DiscountAmt = ToDecimal(_posBillItems.Compute("Sum(DiscountAmt)", ""));
                // Rows with a null LPDiscountAmt are excluded from the sum, and the same applies
                // to ExTaxAmt two lines below.
                this.LPDiscountAmt = ToDecimal(_posBillItems.Compute("Sum(LPDiscountAmt)", "LPDiscountAmt IS NOT NULL"));
                this.NetAmt = ToDecimal(_posBillItems.Compute("Sum(NetAmt)", ""));
                this.ExTaxAmt = ToDecimal(_posBillItems.Compute("Sum(ExTaxAmt)", "ExTaxAmt IS NOT NULL"));
                this.SaleNetAmt = ToDecimal(_posBillItems.Compute("Sum(NetAmt)", "NetAmt > 0"));
                this.ReturnNetAmt = ToDecimal(_posBillItems.Compute("Sum(NetAmt)", "NetAmt < 0"));

                // The 'as' casts yield null when the stored policy value has another runtime type.
                // For the limit, that leads to the unrounded branch below.
                string posBillRoundingBehavior = PolicySettingReader.Read("POSBillRoundingBehavior") as string;
                // The limit is the multiple that NetPayable is rounded to, for example 5 rounds to
                // the nearest multiple of 5 in the chosen direction.
                int? posBillRoundingLimit = PolicySettingReader.Read("POSBillRoundingLimit") as int?;

                //Calculate rounded net amount based on terminal rounding policy
                if (posBillRoundingBehavior .Trim().ToUpper() != "NONE")
                {
                    // A missing or zero limit leaves NetPayable equal to NetAmt. Checking it here
                    // also keeps the divisions below from dividing by zero.
                    if (posBillRoundingLimit != 0 && posBillRoundingLimit.HasValue)
                    {
                        if (posBillRoundingBehavior.Trim().ToUpper() == "LOWER")
                        {
                            // LOWER rounds down to a multiple of the limit. NetAmt 1232.50 with
                            // limit 5 gives 246.5, floored to 246, so NetPayable is 1230 and
                            // RoundOff is -2.50.
                            this.NetPayable =
                                Math.Floor(this.NetAmt / posBillRoundingLimit.Value) *
                                posBillRoundingLimit.Value;
                        }
                        else if (posBillRoundingBehavior.Trim().ToUpper() == "UPPER")
                        {
                            // UPPER rounds up instead. The same 1232.50 with limit 5 gives ceiling
                            // 247, so NetPayable is 1235 and RoundOff is 2.50.
                            this.NetPayable =
                                Math.Ceiling(this.NetAmt / posBillRoundingLimit.Value) *
                                posBillRoundingLimit.Value;
                        }
						else if (posBillRoundingBehavior.Trim().ToUpper() == "ROUND")
                        {
                            // ROUND goes to the nearest multiple of the limit. With 1232.50 and a
                            // limit of 5, 246.5 rounds to the nearest whole number and is
                            // multiplied back by 5. Exact halves follow whatever
                            // VeldeBex.Utilities.Round does.
                            this.NetPayable =
                                VeldeBex.Utilities.Round(this.NetAmt / posBillRoundingLimit.Value, 0) *
                                posBillRoundingLimit.Value;
                        }
                    }
                    else this.NetPayable = ToDecimal(this.NetAmt);
                }
                else
                {
                    // Behaviour NONE takes NetAmt unchanged, so RoundOff becomes zero.
                    this.NetPayable = ToDecimal(this.NetAmt);
                }

                //Calculate rounded off amount
                this.RoundOff = 
                    ToDecimal(this.NetPayable) - ToDecimal(this.NetAmt);

                // ComputeMOP compares tenders against the NetPayable just set, so it has to follow
                // the rounding step.
                this.ComputeMOP();
            }

            // The entry-mode display is rebuilt outside the bypass block. In Payment mode,
            // ComputeMOP has already rebuilt the payment display instead.
            if (_mode == OperationModes.Entry)
                this.BuildVFDDisplayOnItemEntry(null);
        }


        /// <summary>
        /// Recomputes each MOP row's base-currency amounts, then the bill-level PaidAmt,
        /// ChangeRefund, DueAmount and BillBalanceStatus from the sum of base tenders against
        /// NetPayable.
        /// </summary>
        private void ComputeMOP()
        {
            // Holds the sum of BaseTender over all MOP rows, including negative tenders.
            decimal _basePaidAmt;
            // Set when any cash row has a positive tender. An overpaid bill with such a row is
            // treated as Change, and without one it is treated as Refund.
            bool isCashTenderPresent = false;
            // The flag is true only while this method runs. The finally block clears it even when
            // an exception escapes.
            _insideComputeMOP = true;

            try
            {
                using (this.BypassAuthorizationChecks)
                {
                    // Every MOP row is recomputed on each call, whether or not its tender changed.
                    foreach (POSBillItemCollection.POSBillMOP _POSBillMOP in _posBillMOPs.Rows)
                    {
                        // BaseBalance is zeroed before use, so the BaseAmt computed below always
                        // equals BaseTender.
                        _POSBillMOP.BaseBalance = 0.00M;

                        if (_POSBillMOP.MOPType.ToUpper() == "CSH" &&
                            _POSBillMOP.Tender > 0.00M)
                            isCashTenderPresent = true;

                        //Compute Base Tender
                        if (Math.Abs(_POSBillMOP.Tender) > 0.00M)
                        {
                            // A positive ForexRate marks the tender as entered in a foreign
                            // currency. Tender 100 at rate 82.5 gives ForexTender 100 and
                            // BaseTender 8250.
                            if (_POSBillMOP.ForexRate > 0.00M)
                            {
                                _POSBillMOP.ForexTender = _POSBillMOP.Tender;
                                _POSBillMOP.BaseTender = _POSBillMOP.ForexTender * _POSBillMOP.ForexRate;
                            }
                            else
                                _POSBillMOP.BaseTender = _POSBillMOP.Tender;
                        }
                        else
                        {
                            // A zero tender clears both tender fields, so a cleared row adds
                            // nothing to the paid sum.
                            _POSBillMOP.ForexTender = 0.00M;
                            _POSBillMOP.BaseTender = 0.00M;
                        }

                        //Compute Base Amount
                        _POSBillMOP.BaseAmt = _POSBillMOP.BaseTender - _POSBillMOP.BaseBalance;

                        //Compute Forex Amount
                        if (_POSBillMOP.MOPType.ToUpper() == "CSH" && _POSBillMOP.IsBaseCurrency != 1)
                        {
                            // For non-base-currency cash, BaseAmt divided by the rate gives back
                            // ForexTender, up to decimal rounding, because BaseBalance is zero.
                            // With 8250 at rate 82.5, ForexAmt is 100 and ForexBalance is 0.
                            if (_POSBillMOP.ForexRate > 0.00M)
                            {
                                _POSBillMOP.ForexAmt = _POSBillMOP.BaseAmt / _POSBillMOP.ForexRate;
                                _POSBillMOP.ForexBalance = _POSBillMOP.ForexTender - _POSBillMOP.ForexAmt;
                            }
                        }

                        // Adjusted base amount is reset on every pass.
                        _POSBillMOP.AdjBaseAmt = 0.00M;
                    }
                    
                    // This sum drives every balance value below. Tenders on any row, whatever
                    // their MOP type, count toward PaidAmt.
                    _basePaidAmt = VeldeBex.DBValueToCLRConverter.ToDecimal(
                        _posBillMOPs.Compute("Sum(BaseTender)", "")
                        , 0);
                    
                    // Of ChangeRefund and DueAmount, at most one is non-zero. NetPayable 1235 with
                    // PaidAmt 1500 gives ChangeRefund 265 and DueAmount 0.
                    this.PaidAmt = _basePaidAmt;
                    this.ChangeRefund = this.PaidAmt > this.NetPayable ? this.PaidAmt - this.NetPayable : 0;
                    this.DueAmount = this.NetPayable > this.PaidAmt ? this.NetPayable - this.PaidAmt : 0;

                    // The three branches cover every ordering of PaidAmt and NetPayable, so a
                    // status is always assigned.
                    if (this.PaidAmt > this.NetPayable)
                    {
                        // Overpayment is labelled Change when positive cash was tendered, and
                        // Refund otherwise.
                        if (isCashTenderPresent)
                            this.BillBalanceStatus = BalanceStatus.Change;
                        else
                            this.BillBalanceStatus = BalanceStatus.Refund;
                    }
                    else if (this.NetPayable > this.PaidAmt)
                    {
                        this.BillBalanceStatus = BalanceStatus.Due;
                    }
                    else if (this.PaidAmt == this.NetPayable)
                    {
                        this.BillBalanceStatus = BalanceStatus.Paid;
                    }

                    // When the bill is not negative, every debit-note MOP row has its tender
                    // zeroed and its debit-note tags cleared.
                    if (this.NetPayable >= 0.00M)
                    {
                        foreach (POSBillItemCollection.POSBillMOP debitNoteMop in this.POSBillMOPs.Select("MOPType = 'DNA'"))
                        {
                            debitNoteMop.Tender = 0.00M;
                            debitNoteMop.SetDetailNull();
                            debitNoteMop.SetPOSBillDNIdNull();
                            debitNoteMop.SetPOSBillDNDataVersionNull();
                            debitNoteMop.SetDebitNoteNumberNull();
                            debitNoteMop.SetDebitNoteCustomerIdNull();
                        }
                    }
                }

                // The payment display is refreshed only in Payment mode. It runs inside the try
                // block, so the flag is still true while it runs.
                if (_mode == OperationModes.Payment)
                    this.BuildVFDDisplayOnPayment();
            }
            finally
            {
                _insideComputeMOP = false; 
            }
        }

        /// <summary>
        /// Scales a returned item's amounts by proposedQty / currentQty and forces each of them
        /// negative, then recomputes tax on the row. currentQty must be non-zero, since decimal
        /// division by zero throws. A row with itemSerial must exist, because only the first match
        /// is used.
        /// </summary>
        private void ComputeReturnItemRow(int itemSerial, decimal proposedQty, decimal currentQty)
        {
            POSBillItemCollection.POSBillItem[] _itemsreturned = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("SerialNo = " + itemSerial);

            using (this.BypassAuthorizationChecks)
            {
                // Both discount checks use the amounts as they were before scaling.
                if (_itemsreturned[0].GrossAmt == 0.00M)
                    //If item return value is zero, remove all discounts
                    this.ClearItemLevelDiscount(_itemsreturned[0].SerialNo);

                // Compares magnitudes, so the sign of the stored amounts does not matter here.
                if (Math.Abs(_itemsreturned[0].IDiscountAmt) >
                    Math.Abs(_itemsreturned[0].GrossAmt))
                    //Clear all discounts if item level discount is greater than the return value
                    this.ClearItemLevelDiscount(_itemsreturned[0].SerialNo);

                // Multiplying -1 by Math.Abs makes each amount negative whatever its earlier sign.
                // GrossAmt 300 with proposedQty 1 and currentQty 3 becomes -100.
                _itemsreturned[0].GrossAmt = -1 * Math.Abs(_itemsreturned[0].GrossAmt * (proposedQty / currentQty));
                _itemsreturned[0].MRPAmt = -1 * Math.Abs(_itemsreturned[0].MRPAmt * (proposedQty / currentQty));
                _itemsreturned[0].BasicAmt = -1 * Math.Abs(_itemsreturned[0].BasicAmt * (proposedQty / currentQty));
                _itemsreturned[0].PromoAmt = -1 * Math.Abs(_itemsreturned[0].PromoAmt * (proposedQty / currentQty));
                _itemsreturned[0].IGrossAmt = -1 * Math.Abs(_itemsreturned[0].IGrossAmt * (proposedQty / currentQty));
                _itemsreturned[0].IDiscountAmt = -1 * Math.Abs(_itemsreturned[0].IDiscountAmt * (proposedQty / currentQty));
                _itemsreturned[0].MDiscountAmt = -1 * Math.Abs(_itemsreturned[0].MDiscountAmt * (proposedQty / currentQty));
                _itemsreturned[0].MGrossAmt = -1 * Math.Abs(_itemsreturned[0].MGrossAmt * (proposedQty / currentQty));
                _itemsreturned[0].DiscountAmt = -1 * Math.Abs(_itemsreturned[0].DiscountAmt * (proposedQty / currentQty));
                _itemsreturned[0].ExTaxAmt = -1 * Math.Abs(_itemsreturned[0].ExTaxAmt * (proposedQty / currentQty));
                _itemsreturned[0].NetAmt = -1 * Math.Abs(_itemsreturned[0].NetAmt * (proposedQty / currentQty));

                // Tax is recomputed only after every amount on the row has been rescaled.
                this.ComputeTax(_itemsreturned[0]);
            }
        }

        /// <summary>
        /// Returns one item row to its no-promotion state by clearing the promotion, extra-charge,
        /// satisfaction-flag and loyalty fields.
        /// </summary>
        private void ResetPromoInfo(POSBillItemCollection.POSBillItem posBillItem)
        {
            posBillItem.SetPromoCodeNull();
            posBillItem.IPP = 0.00M;
            posBillItem.IPA = 0.00M;
            posBillItem.SetPromoNoNull();
            posBillItem.SetPromoNameNull();
            posBillItem.SetPromoBenefitNull();
            posBillItem.SetPromoStartDateNull();
            posBillItem.SetPromoEndDateNull();
            posBillItem.SetPromoStartTimeNull();
            posBillItem.SetPromoEndTimeNull();
            posBillItem.SetPromoAdvtMediaNull();
            posBillItem.SetPromoSlabRangeFromNull();
            posBillItem.SetPromoSlabRangeToNull();
            posBillItem.PromoAmt = 0.00M;
            posBillItem.SetPromoBenefitNull();
            posBillItem.SetPromoDiscountFactorNull();
            posBillItem.SetPromoDiscountPriceBasisNull();
            posBillItem.SetPromoDiscountTypeNull();
            // Extra-charge settings are cleared together with the promotion, so ExTaxAmt starts
            // from zero on the next computation.
            posBillItem.ChargeTaxExtra = 0;
            posBillItem.ExTaxAmt = 0.00M;
            posBillItem.ExtraChgFactor = 0.00M;
            posBillItem.ExtraChgBasis = null;
            posBillItem.PromoBuySatisfied = 0;
            posBillItem.PromoGetSatisfied = 0;
            posBillItem.ItemPromoSatisfied = 0;
            posBillItem.BillPromoSatisfied = 0;
            posBillItem.LoyaltySatisfied = 0;
            //Loyalty
            posBillItem.SetLPAmountSpendFactorNull();
            posBillItem.SetLPDiscountAmtNull();
            posBillItem.SetLPDiscountBenefitIdNull();
            posBillItem.SetLPDiscountBenefitNull();
            posBillItem.SetLPDiscountFactorNull();
            posBillItem.SetLPPointBenefitIdNull();
            posBillItem.SetLPPointBenefitNull();
            posBillItem.SetLPPointEarnedFactorNull();
            // Coloring mode is reset to "N" instead of null.
            posBillItem.PromoColoringMode = "N";

            // The manual discount is kept when an invoice-level discount exists, so that discount
            // survives a promotion reset.
            if (!InvoiceDiscount.HasValue) posBillItem.MDiscountAmt = 0.00M;
        }

        /// <summary>
        /// Renumbers MOP ids as 1, 2, 3 and so on in row order. Outside load, it moves each
        /// denomination-based MOP's denomination rows, except GVH, to the new id. Every redeemed
        /// gift voucher is then pointed at the GVH row's new id.
        /// </summary>
        private void GeneratePseudoPOSBillMOPIds(bool isInLoadMethod)
        {
            int oldId;
            // Keys are old ids in ascending order. Add throws on a duplicate key, so two
            // denomination MOPs sharing an old id would fail here.
            SortedDictionary<int, int> oldAndNewMopIdsCorrelationDict
                = new SortedDictionary<int, int>();

            // Change tracking is bypassed, so the renumbering is not recorded as a user edit.
            using (this.BypassChangeTracking)
            using (this.BypassAuthorizationChecks)
            {
                // The counter starts at 0 and is pre-incremented, so the first row gets id 1.
                int currId = 0;

                foreach (POSBillItemCollection.POSBillMOP MOP in _posBillMOPs)
                {
                    if (!isInLoadMethod)
                    {
                        // Rows with old ids 5, 9 and 12 become 1, 2 and 3. Only eligible rows
                        // record the pair 5→1, 9→2 and 12→3.
                        oldId = MOP.POSBillMOPId;
                        MOP.POSBillMOPId = ++currId;

                        // Only MOPs that use denominations, other than GVH, have denomination rows
                        // carried over.
                        if (MOP.IsDenoApplicable == 1 &&
                            MOP.MOPType != "GVH")
                            oldAndNewMopIdsCorrelationDict.Add(oldId, MOP.POSBillMOPId);
                    }
                    else
                    {
                        // While loading, ids are only renumbered and denomination rows are left as
                        // they are.
                        MOP.POSBillMOPId = ++currId;
                    }
                }

                // The SortedDictionary gives the pairs in ascending old-id order before they are
                // reversed.
                List<KeyValuePair<int, int>> list
                    = oldAndNewMopIdsCorrelationDict.ToList();

                // The rows for every old id are selected before any row is moved, so a row moved
                // to a new id is not picked up again by a later mapping. Otherwise, for example,
                // ids 3→2 and then 2→1 would chain the same rows.
                list.Reverse();

                Dictionary<int, POSBillItemCollection.POSBillMOPDenoRow[]> denosByOldId = list.ToDictionary(
                    kvp => kvp.Key,
                    kvp => (POSBillItemCollection.POSBillMOPDenoRow[])this._posBillMOPDenos.
                        Select("POSBillMOPId = " + kvp.Key));

                // Every row captured for an old id is moved to that old id's new id.
                foreach (KeyValuePair<int, int> kvp in list)
                {
                    POSBillItemCollection.POSBillMOPDenoRow[] posBillMOPDenominations
                        = denosByOldId[kvp.Key];

                    foreach (POSBillItemCollection.POSBillMOPDenoRow mopDenomination in posBillMOPDenominations)
                        mopDenomination.POSBillMOPId = oldAndNewMopIdsCorrelationDict[kvp.Key];
                }

                // The first GVH row receives the voucher links. It is read only when at least one
                // redeemed voucher exists, and in that case a GVH row must be present.
                POSBillItemCollection.POSBillMOP[] pseudoMop = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select(
                    "MOPType = 'GVH'");

                foreach (POSBillItemCollection.RedeemGVRow redeemedGv in _redeemedGvs)
                    redeemedGv.POSBillMOPId = pseudoMop[0].POSBillMOPId;
            }
        }

        /// <summary>
        /// Recomputes the bill for payment. Promotion-locked tenders are cleared, item promotion
        /// data is reset, and each row and the totals are recomputed. Item-level promotions are
        /// then resolved, followed by bill-level promotions outside MLP mode.
        /// </summary>
        private void ResolvePromo(PromotionScopes scope)
        {
            POSBillItemCollection.POSBillItemDataTable posBillitemsWithPromotion = null;

            // A bill with no items cannot be resolved, so the method throws before changing
            // anything.
            if (POSBillItems.Rows.Count == 0)
                throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")));

            // Switching to Payment mode first means the later ComputeMOP calls rebuild the payment
            // display, and ComputeBillLevelTotal skips the entry display.
            this._mode = OperationModes.Payment;

            using (this.BypassAuthorizationChecks)
            {
                // Tenders whose MOPs block promotions are cleared before promotions change,
                // because those MOPs may be locked once a promotion applies.
                this.ClearAllMOP(ClearMOPOptions.PromoLockedMOPs);
                posBillitemsWithPromotion = new POSBillItemCollection.POSBillItemDataTable();

                foreach (POSBillItemCollection.POSBillItem posBillItem in _posBillItems)
                {
                    // Return lines tied to an original bill item keep their promotion data. All
                    // other lines are reset before they are recomputed. Totals are recomputed
                    // after each line.
                    if (posBillItem.Qty < 0.00M && !posBillItem.IsRefPOSBillItemIdNull())
                    {
                        this.ComputeItemRow(posBillItem.SerialNo);
                        this.ComputeBillLevelTotal();
                    }
                    else
                    {
                        this.ResetPromotionInfo(posBillItem);
                        this.ComputeItemRow(posBillItem.SerialNo);
                        this.ComputeBillLevelTotal();
                    }
                }

                // Item-level resolution runs only when some promotion applies to this bill.
                if (_applicablePromosInBill.Rows.Count > 0)
                {
                        if (scope == PromotionScopes.ItemLevel || scope == PromotionScopes.Both)
                        {
                            // At least one line must not be a referenced return, so bills made
                            // only of returns skip item-level resolution.
                            if (this._posBillItems.Select("RefPOSBillItemId is null").Length != 0)
                            {
                                // The resolving and resolved events bracket the resolver call and
                                // the recomputation after it.
                                this.OnItemPromoResolving(this, new GlobalEventArgs(null));

                                using (this.BusinessCodeContext)
                                {
                                    //Resolve Promo at Item Level and split items accordingly
                                    _promoResolver.ResolveItemLevelPromo(this.POSBillItems, _applicablePromosInBill);
                                }

                                // The resolver may split items, so lines are resequenced before
                                // the bill discount and totals are recomputed.
                                this.ReSequenceItems();
                                this.OnSplittingPromoItems(this);
                                this.ComputeBillLevelDiscount();
                                this.ComputeBillLevelTotal();
                                this.OnItemPromoResolved(this, new GlobalEventArgs(null));
                            }
                        }
                }

                    // Bill-level promotion is skipped entirely in MLP mode.
                    if (this._currentTerminal.POSMode != NPOS.Types.Terminal.POSMode.MLP)
                    {
                        if (scope == PromotionScopes.BillLevel || scope == PromotionScopes.Both)
                        {
                            // An invoice-level discount stops the method here, so
                            // OnPromoResumedInCurrentBill is not raised in that case.
                            if (this.InvoiceDiscount.HasValue) return;

                            // The resolver's result is stored, and IsMOPLocked later reads its
                            // Promotion.
                            _billPromotion = _promoResolver.ResolveBillLevelPromo(this._posBillItems);

                            // When a bill promotion is found, every row and the totals are
                            // recomputed, and its identity is copied to the header. Its StartDate
                            // and EndDate must have values.
                            if (_billPromotion.Promotion != null)
                            {
                                foreach (POSBillItemCollection.POSBillItem posBillItem in this.POSBillItems)
                                {
                                    this.ComputeItemRow(posBillItem.SerialNo);
                                }

                                this.ComputeBillLevelTotal();
                                this.PromoCode = _billPromotion.Promotion.PromoMasterId;
                                this.PromoNo = _billPromotion.Promotion.PromoNo;
                                this.PromoName = _billPromotion.Promotion.PromoName;
                                this.PromoStartDate = _billPromotion.Promotion.StartDate.Value;
                                this.PromoEndDate = _billPromotion.Promotion.EndDate.Value;
                                this.PromoStartTime = _billPromotion.Promotion.StartTime;
                                this.PromoEndTime = _billPromotion.Promotion.EndTime;
                                this.PromoAdvtMedia = _billPromotion.Promotion.AdvertisementMedia;
                                this.SlabRangeFrom = _billPromotion.SlabRangeFrom;
                                this.SlabRangeTo = _billPromotion.SlabRangeTo;
                                this.PromoBenefit = _billPromotion.Promotion.PromoBenefit;
                            }

                            // Raised whether or not a bill promotion was found.
                            this.OnPromoResumedInCurrentBill(this);
                        }
                    }
            }
        }

        /// <summary>
        /// Fetches gift-voucher data through the data layer and throws when the number is empty or
        /// the first returned table has no rows.
        /// </summary>
        private DataSet GetGiftVoucherDataFromWEB(string gvNo)
        {
            if (string.IsNullOrEmpty(gvNo))
                throw new BLLException("Invalid gift voucher number supplied.");

            DataSet gvValues = _DAL.GetGiftVoucherDataFromWEB(gvNo);

            if (gvValues.Tables[0].Rows.Count == 0)
                throw new BLLException(string.Format("No gift voucher data is found in web against the given gift voucher number '{0}'.", gvNo));

            return gvValues;
        }

        /// <summary>
        /// Clears tenders and MOP-type tags either on all MOPs with a non-zero tender, or only on
        /// promotion-blocking MOPs with a positive tender. It also clears their denominations and
        /// gift vouchers, then recomputes the payment totals.
        /// </summary>
        public void ClearAllMOP(ClearMOPOptions clearMOP)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin ClearAllMOP"));
            // isDenoApplicable is reset for each row. isGVInvolved is not, so once it is set it
            // stays true for the rows that follow.
            bool isDenoApplicable = false, isGVInvolved = false;

            using (this.BypassAuthorizationChecks)
            {
                foreach (POSBillItemCollection.POSBillMOP _posBillMOP in POSBillMOPs.Rows)
                {
                    isDenoApplicable = false;

                    // PromoLockedMOPs limits clearing to rows that carry a BlockPromotionMode and
                    // hold a positive tender.
                    if (clearMOP == ClearMOPOptions.PromoLockedMOPs)
                    {
                        if (!string.IsNullOrEmpty(_posBillMOP.BlockPromotionMode))
                        {
                            if (_posBillMOP.Tender > 0.00M)
                            {
                                isDenoApplicable = _posBillMOP.IsDenoApplicable == 1 ? true : false;
                                isGVInvolved = GiftVouchers.Rows.Count > 0;

                                // A credit note tied to a POS order is skipped. The continue
                                // statement also skips the denomination and gift-voucher steps for
                                // that row.
                                if (_posBillMOP.MOPType == "CNR")
                                {
                                    if (!_posBillMOP.IsPOSOrderIdNull())
                                        continue;

                                    _posBillMOP.Tender = 0.00M;
                                    _posBillMOP.SetPOSBillCNIdNull();
                                    _posBillMOP.SetPOSBillCNDataVersionNull();
                                    _posBillMOP.SetCreditNoteNumberNull();
                                    _posBillMOP.SetCreditNoteCustomerIdNull();
                                    _posBillMOP.SetDetailNull();
                                }
                                else if (_posBillMOP.MOPType == "RED")
                                {
                                    _posBillMOP.Tender = 0.00M;
                                    _posBillMOP.SetLPRedemptionTokenIdNull();
                                    _posBillMOP.SetLPRedemptionTokenMemberCardNoNull();
                                    _posBillMOP.SetLPRedemptionTokenNoNull();
                                    _posBillMOP.SetDetailNull();
                                }
                                else
                                {
                                    _posBillMOP.Tender = 0.00M;
                                    _posBillMOP.SetDetailNull();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Any option other than PromoLockedMOPs clears every row with a non-zero
                        // tender, negative tenders included.
                        if (_posBillMOP.Tender != 0.00M)
                        {
                            isDenoApplicable = _posBillMOP.IsDenoApplicable == 1 ? true : false;
                            isGVInvolved = GiftVouchers.Rows.Count > 0;

                            if (_posBillMOP.MOPType == "DNA")
                            {
                                _posBillMOP.SetPOSBillDNIdNull();
                                _posBillMOP.Tender = 0.00M;
                                _posBillMOP.SetDebitNoteCustomerIdNull();
                                _posBillMOP.SetDebitNoteNumberNull();
                                _posBillMOP.SetDetailNull();
                            }
                            else if (_posBillMOP.MOPType == "CNR")
                            {
                                if (!_posBillMOP.IsPOSOrderIdNull())
                                    continue;
                                
                                _posBillMOP.Tender = 0.00M;
                                _posBillMOP.SetPOSBillCNIdNull();
                                _posBillMOP.SetPOSBillCNDataVersionNull();
                                _posBillMOP.SetCreditNoteNumberNull();
                                _posBillMOP.SetCreditNoteCustomerIdNull();
                                _posBillMOP.SetDetailNull();
                                _posBillMOP.SetGlobalPOSBillCNIdNull();
                            }
                            else if (_posBillMOP.MOPType == "RED")
                            {
                                _posBillMOP.Tender = 0.00M;

                                _posBillMOP.SetLPRedemptionTokenIdNull();
                                _posBillMOP.SetLPRedemptionTokenMemberCardNoNull();
                                _posBillMOP.SetLPRedemptionTokenNoNull();
                            }
                            else if (_posBillMOP.MOPType == "EDC")
                            {
                                _posBillMOP.Tender = 0.00M;
                                _posBillMOP.SetTPEDCNull();
                                _posBillMOP.SetTpEDCResponseNull();
                                _posBillMOP.SetTpEDCBankNameNull();
                                _posBillMOP.SetTpEDCCardTypeNull();
                                _posBillMOP.SetTpBillRefNumberNull();
                                _posBillMOP.SetDetailNull();
                            }
                            else
                            {
                                _posBillMOP.Tender = 0.00M;
                                _posBillMOP.SetDetailNull();
                            }
                        }
                    }

                    // Uses the id-based ClearMOPDenomination for rows whose MOP takes
                    // denominations.
                    if (isDenoApplicable)
                    {
                        this.ClearMOPDenomination(_posBillMOP.POSBillMOPId);
                    }

                    // Gift vouchers are cleared whenever any cleared row so far had a tender while
                    // vouchers existed.
                    if (isGVInvolved)
                    {
                        using (this.BusinessCodeContext)
                            this.GiftVouchers.Clear();
                    }
                }

                // Global credit notes are dropped only on a full clear.
                if (clearMOP == ClearMOPOptions.All)
                {
                    using (this.BusinessCodeContext)
                    {
                        this._globalCreditNotesTable.Clear();
                    }
                }

                // Payment totals and the balance status are recomputed after the tenders change.
                this.ComputeMOP();
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End ClearAllMOP"));
        }

        /// <summary>
        /// Empties the global credit-note table, with trace events before and after.
        /// </summary>
        public void ClearGlobalCN()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin ClearGlobalCN"));
            this._globalCreditNotesTable.Clear();
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End ClearGlobalCN"));
        }

        /// <summary>
        /// Zeroes the tender of the first RED MOP, so such a row must exist. ComputeMOP is not
        /// called, so the paid totals stay as they were until a later recomputation.
        /// </summary>
        public void ClearERRedemptionMOP()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin ClearERRedemptionMOP"));

            using (this.BypassAuthorizationChecks)
            {
                POSBillItemCollection.POSBillMOP[] _posBillMOP = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("MOPType = 'RED'");

                _posBillMOP[0].Tender = 0.00M;
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End ClearERRedemptionMOP"));
        }

        /// <summary>
        /// Deletes one voucher denomination, rebuilds the MOP's Detail text from the denominations
        /// that remain, and sets the MOP's tender to their total unless promotions lock the MOP.
        /// </summary>
        public void RemoveCurrentCapillaryVoucher(POSBillItemCollection.POSBillMOPDenoRow capDenominationToClear)
        {
            // The id is read before Delete, because a deleted row's current values can no longer
            // be read.
            int posBillMopId = capDenominationToClear.POSBillMOPId;

            using (this.BusinessCodeContext)
            {
                capDenominationToClear.Delete();
            }
            
            POSBillItemCollection.POSBillMOP[] _posBillMOP = (POSBillItemCollection.POSBillMOP[])POSBillMOPs
                .Select("POSBillMOPId = " + posBillMopId);

            using (this.BypassAuthorizationChecks)
            {
                // DataTable.Select returns current rows only, so the deleted denomination is not
                // included. The array holds row references, so the recalculated amounts below are
                // what gets summed.
                POSBillItemCollection.POSBillMOPDenoRow[] _posBillDenominations =
                    (POSBillItemCollection.POSBillMOPDenoRow[])_posBillMOPDenos.Select(
                    "POSBillMOPId = " + posBillMopId +" AND DenominationAmount IS NOT NULL");

                // Amounts are recalculated for every live denomination row of every MOP. Deleted
                // rows are skipped because reading them would throw.
                foreach (POSBillItemCollection.POSBillMOPDenoRow row in POSBillMOPDenos.Rows)
                {
                    if (row.RowState == DataRowState.Deleted)
                        continue;

                    if (!row.IsPerUnitValueNull() && 
                        !row.IsNoOfUnitsNull())
                    {
                        // Two units of 500 give a DenominationAmount of 1000.
                        row.DenominationAmount = row.PerUnitValue * row.NoOfUnits;
                    }
                }

                decimal totalDenominationAmount = 0.00M;

                // Each entry reads like "A1(500x2), ", and the number prefix is omitted when it is
                // null.
                string denoDetail = "";

                foreach (POSBillItemCollection.POSBillMOPDenoRow _denomination in _posBillDenominations)
                {
                    if (!_denomination.IsDenominationNoNull())
                        denoDetail += _denomination.DenominationNo + "(" + _denomination.PerUnitValue + "x" + _denomination.NoOfUnits + "), ";
                    else
                        denoDetail += "(" + _denomination.PerUnitValue + "x" + _denomination.NoOfUnits + "), ";

                    totalDenominationAmount += _denomination.DenominationAmount;
                }

                // Trim removes the trailing space first, then TrimEnd removes the final comma,
                // leaving "A1(500x2)".
                denoDetail = denoDetail.Trim().TrimEnd(',');

                _posBillMOP[0].Detail = denoDetail;

                // Detail is updated in every case, but the tender is set only when promotions do
                // not lock this MOP.
                if (this.IsMOPLocked(_posBillMOP[0]) != MOPEntryLockedReasons.LockedPromotionsApplied)
                {
                    _posBillMOP[0].Tender = totalDenominationAmount;
                }
            }
        }

        /// <summary>
        /// Zeroes the tenders of rows whose MOP type matches, ignoring case and surrounding spaces,
        /// then recomputes the payment totals.
        /// </summary>
        public void ResetMOP(string MOPType)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin ResetMOP"));

            foreach (POSBillItemCollection.POSBillMOP _posBillMOP in _posBillMOPs.Rows)
            {
                if (_posBillMOP.MOPType.Trim().ToUpper() == MOPType.Trim().ToUpper())
                {
                    _posBillMOP.BaseTender = 0.00M;
                    _posBillMOP.Tender = 0.00M;
                }
            }

            this.ComputeMOP();

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End ResetMOP"));
        }

        /// <summary>
        /// Blanks the number, units, unit value and description of one denomination row.
        /// DenominationAmount is not changed here.
        /// </summary>
        private void ClearMOPDenomination(POSBillItemCollection.POSBillMOPDenoRow mopDenominationToClear)
        {
            using (this.BusinessCodeContext)
            {
                mopDenominationToClear.SetDenominationNoNull();
                mopDenominationToClear.NoOfUnits = 0.00M;
                mopDenominationToClear.PerUnitValue = 0.00M;
                mopDenominationToClear.SetDescriptionNull();
            }
        }
        
        /// <summary>
        /// Records the customer mobile and user id, then adds one denomination row for the voucher
        /// with one unit at its current value. The MOP's tender is not changed here.
        /// </summary>
        public void AddCapillaryGVs(string capillaryUserId, string gvNo, decimal currentValue, decimal lifetimeValue, string mobileNo,int posbillmopId)
        {
            using (this.BusinessCodeContext)
            {
                VeldeBex.Logger.LogToFile("Capillary: On saving the POS bill the customer mobile no and the gidt card no will be saved into the POSBill and POSBillMOPDeno table. GVNO:"+ gvNo+",Amount :"+ currentValue);
                TpCRMCustomerMobile = VeldeBex.DBValueToCLRConverter.ToInt64(mobileNo, 0);
                _capillaryUserId = capillaryUserId;
                POSBillItemCollection.POSBillMOPDenoRow newDenomination =
                    this.POSBillMOPDenos.NewPOSBillMOPDenoRow();
                newDenomination.DenominationNo = gvNo;
                newDenomination.Description = "Capillary";
                newDenomination.PerUnitValue = currentValue;
                newDenomination.DenominationAmount = currentValue;
                newDenomination.NoOfUnits = 1;
                newDenomination.POSBillMOPId = posbillmopId;
                this.POSBillMOPDenos.AddPOSBillMOPDenoRow(newDenomination);
                VeldeBex.Logger.LogToFile("Capillary: Voucher and amount has been added to the grid.");
            }
        }
        /// <summary>
        /// Removes every denomination row for all MOPs, not just the voucher MOP.
        /// </summary>
        public void ClearMOPDenosForCapillary()
        {
            using (this.BusinessCodeContext)
            {
                this.POSBillMOPDenos.Clear();
            }
        }
        #region POS Bill MOP lock logic

        /// <summary>
        /// Decides why, if at all, tender entry on a MOP is locked. The promotion-block checks come
        /// first, then the denomination check, then the MOP-type checks, and last the negative-bill
        /// check. A MOP that takes denominations therefore reports DenominationEntryRequired even
        /// if it is a credit-note type.
        /// </summary>
        private MOPEntryLockedReasons IsMOPLocked(POSBillItemCollection.POSBillMOP mop)
        {
            if (!mop.IsBlockPromotionModeNull())
            {
                // Modes "I" and "A" lock the MOP once any item promotion amount exists. Modes "M"
                // and "A" lock it once a bill promotion was resolved.
                if (mop.BlockPromotionMode == "I" || mop.BlockPromotionMode == "A")
                {
                    if (this.PromoAmt != 0.00M) return MOPEntryLockedReasons.LockedPromotionsApplied;
                }

                if (mop.BlockPromotionMode == "M" || mop.BlockPromotionMode == "A")
                {
                    if (this._billPromotion.Promotion != null) return MOPEntryLockedReasons.LockedPromotionsApplied;
                }

                if (VeldeBex.DBValueToCLRConverter.ToInt(mop.IsDenoApplicable, 0) == 1)
                    return MOPEntryLockedReasons.DenominationEntryRequired;
            }
            else
            {
                if (VeldeBex.DBValueToCLRConverter.ToInt(mop.IsDenoApplicable, 0) == 1)
                    return MOPEntryLockedReasons.DenominationEntryRequired;
            }

            // A credit-note MOP is editable only when canChangeCreditNoteTenderValueForPOSOrder
            // allows it, and otherwise it needs tagging.
            if (mop.MOPType.ToUpper() == "CNR")
            {
                if (canChangeCreditNoteTenderValueForPOSOrder(mop))
                    return MOPEntryLockedReasons.NotLocked;
                else
                    return MOPEntryLockedReasons.CreditNoteTaggingRequired;
            }
            else if (mop.MOPType.ToUpper() == "CNI")
                return MOPEntryLockedReasons.CreditNoteIssueTypeMOP;
            else if (mop.MOPType.ToUpper() == "DNA")
                return MOPEntryLockedReasons.DebitNoteTaggingRequired;
            else if (mop.MOPType.ToUpper() == "DNI")
                return MOPEntryLockedReasons.DebitNoteIssueTypeMOP;
            else if (this.NetPayable < 0.00M)
                return MOPEntryLockedReasons.AllMOPsBlockedInNegativeBill;
            else
                return MOPEntryLockedReasons.NotLocked;
        }

        #endregion
        /// <summary>
        /// Removes loyalty data from every item and clears the tenders and tags of every RED, CNR
        /// and DNA MOP. Rows of those types with RecordType 'C' are then removed, and the header
        /// loyalty totals are zeroed. ComputeMOP is not called.
        /// </summary>
        private void ClearAllLoyaltyBenefitsFromCurrentBill()
        {
            string lpRedEntryMopType = string.Empty;

            using (this.BypassAuthorizationChecks)
            {
                foreach (POSBillItemCollection.POSBillItem posBillItem in this._posBillItems.Rows)
                {
                    posBillItem.SetLPAmountSpendFactorNull();
                    posBillItem.SetLPDiscountAmtNull();
                    posBillItem.SetLPDiscountBenefitIdNull();
                    posBillItem.SetLPDiscountBenefitNull();
                    posBillItem.SetLPDiscountFactorNull();
                    posBillItem.SetLPPointBenefitIdNull();
                    posBillItem.SetLPPointBenefitNull();
                    posBillItem.SetLPPointEarnedFactorNull();
                    posBillItem.LPPointsCalculated = 0;
                    posBillItem.LoyaltySatisfied = 0;
                }

                foreach (POSBillItemCollection.POSBillMOP posBillMop in this._posBillMOPs)
                {
                    // Only redemption, credit-note and debit-note MOPs are cleared. Every other
                    // row is left as it is.
                    if (posBillMop.MOPType != "RED" &&
                        posBillMop.MOPType != "CNR" &&
                        posBillMop.MOPType != "DNA") continue;

                    posBillMop.Tender = 0.00M;
                    posBillMop.SetDetailNull();

                    if (posBillMop.MOPType == "RED")
                    {
                        posBillMop.SetLPRedemptionTokenIdNull();
                        posBillMop.SetLPRedemptionTokenMemberCardNoNull();
                        posBillMop.SetLPRedemptionTokenNoNull();
                    }
                    if (posBillMop.MOPType == "CNR")
                    {
                        posBillMop.SetPOSBillCNIdNull();
                        posBillMop.SetPOSBillCNDataVersionNull();
                        posBillMop.SetCreditNoteNumberNull();
                        posBillMop.SetCreditNoteCustomerIdNull();
                    }
                    if (posBillMop.MOPType == "DNA")
                    {
                        posBillMop.SetPOSBillDNIdNull();
                        posBillMop.SetPOSBillDNDataVersionNull();
                        posBillMop.SetDebitNoteNumberNull();
                        posBillMop.SetDebitNoteCustomerIdNull();
                    }
                }

                // Each Select produces an array before any removal starts, so RemoveMOP does not
                // disturb the loop over it.
                POSBillItemCollection.POSBillMOP[] LYErredMop = (POSBillItemCollection.POSBillMOP[])
                    _posBillMOPs.Select("MOPType ='RED' and RecordType = 'C'");

                foreach (POSBillItemCollection.POSBillMOP row in LYErredMop)
                    this.RemoveMOP(row.POSBillMOPId);

                POSBillItemCollection.POSBillMOP[] LYCNMop = (POSBillItemCollection.POSBillMOP[])
                    _posBillMOPs.Select("MOPType ='CNR' and RecordType = 'C'");

                foreach (POSBillItemCollection.POSBillMOP row in LYCNMop)
                    this.RemoveMOP(row.POSBillMOPId);

                POSBillItemCollection.POSBillMOP[] LYDNMop = (POSBillItemCollection.POSBillMOP[])
                _posBillMOPs.Select("MOPType ='DNA' and RecordType = 'C'");

                foreach (POSBillItemCollection.POSBillMOP row in LYDNMop)
                    this.RemoveMOP(row.POSBillMOPId);

                // The header loyalty discount and earned points are zeroed directly instead of
                // being recomputed from the items.
                this.LPDiscountAmt = 0.00M;

                this.LPPointsEarned = 0.00M;
            }
        }
    }
}
