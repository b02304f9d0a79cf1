/*
 * Applies item and bill discounts, assigns sales persons to bill lines, and holds bills and
 * delivery slips for the invoice model. A discount is checked against policy settings read through
 * PolicySettingReader and against its own definition, then written onto the POS bill item rows.
 * Item, bill-discount and bill-total recomputation follow. Hold and HoldDeliverySlip save the
 * current bill or slip inside a transaction. Each first cancels any earlier held record whose id
 * the model still carries; RecallHeldDeliverySlip sets that id when it loads a held slip. Row
 * edits are made inside BypassAuthorizationChecks scopes, and many operations are bracketed by
 * verbose begin and end trace events.
 */
using NPOS.Types.Discount;
using NPOS.Types.Customer;
using SortOrder = VeldeBex.Core.SortOrder;
using System;
using System.Diagnostics;
using System.Text;
using System.Data;
using VeldeBex.Core;
using VeldeBex;
using IXLEDEX.Common;
using IXLEDEX.Security.Business;
using VeldeBex.Security.Business;
using IXLEDEX.POS.Invoice.Properties;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Invoice.Business.Validators;
using VeldeBex.Windows.Forms;
using System.Windows.Forms;
using NPOS.Types;
using NPOS.Types.Terminal;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POS.Invoice.Business
{
    public partial class InvoiceModel : RootBusinessObjectBase, IInvoice
    {
        /// <summary>
        /// Call this method to discount a single item in the current invoice.
        /// </summary>
        /// <param name="discountId"></param>
        /// <param name="itemSerial"></param>
        /// <param name="factorOverride"></param>
        public void DiscountItem(string discountId, int itemSerial, decimal factorOverride)
        {
            _performanceTrace.TraceEvent(
                TraceEventType.Verbose, 0,
                TraceFormatter.Format(this, "Begin DiscountItem"));

            // The policy switch is read as an object and converted with Convert.ToBoolean. When it
            // is off, the call fails before any argument or row is looked at.
            if (!Convert.ToBoolean(PolicySettingReader.Read("AllowItemLevelDiscounting")))
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_ItemLevelDiscountingAllowed"), factorOverride));

            Guard.ArgumentNotNullOrEmptyString(discountId, "DiscountId");
            // Only negative factors are rejected here. The upper bound depends on the basis and is
            // checked in the P and A blocks below.
            if (factorOverride < 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_InvalidDiscountAmt"), factorOverride));

            // The row is found with a DataTable filter on SerialNo, and only the first match is
            // used. Example: itemSerial 3 gives the filter "SerialNo = 3"; no match throws the
            // item-not-added error.
            POSBillItemCollection.POSBillItem[] itemRowsArray = _posBillItems.Select(String.Concat("SerialNo = ", itemSerial)) as POSBillItemCollection.POSBillItem[];
            if (itemRowsArray.Length == 0)
                throw new BLLException(
                    string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")));
            // A non-null RefPOSBillItemId marks a return line, which cannot carry an item
            // discount. A row whose ESP is zero is also rejected, before the discount is looked
            // up.
            if (!itemRowsArray[0].IsRefPOSBillItemIdNull())
                throw new BLLException(
                    string.Format(AppContext.ResourceManager.GetString("Invoice_DiscountNotAllowedForReturnItem")));
            if (itemRowsArray[0].ESP == 0)
                throw new BLLException(
                string.Format(AppContext.ResourceManager.GetString("Invoice_ESPIsZERO")));

            DiscountInfo discount = null;
            discount = DiscountInfo.Get(discountId);
            // DiscountInfo.Get returns an object whose HasValue tells whether the id was found, so
            // an unknown id fails here.
            if (!discount.HasValue)
                throw new BLLException(
                    string.Format(AppContext.ResourceManager.GetString("Invoice_InvalidDiscount"), discountId));
            // When the definition cannot be changed at the till, the entered factor must equal the
            // defined factor exactly. Example: defined 10 and entered 10.00 passes; entered 12
            // fails.
            if (!discount.IsChangeableAtPOS && discount.Factor != factorOverride)
                throw new BLLException(
                    string.Format(AppContext.ResourceManager.GetString("Invoice_DiscountFactorChangeableAtPOS"), discount.DiscountDesc));

            // The "as decimal?" casts give null when a setting is absent or not stored as a
            // decimal. A null limit makes the checks below fall back to the discount definition's
            // own factor as the ceiling.
            var maxAllDiscPercent = PolicySettingReader.Read("MaxAllowableDiscountPercent") as decimal?;
            var maxAllDiscAmt = PolicySettingReader.Read("MaxAllowableDiscountAmt") as decimal?;
            DiscountInfo discountInfo = DiscountInfo.Get(discountId.ToString());
            // The absolute value is taken so the limit check works on the size of the gross amount
            // even on a negative line.
            var discountGrossAmt = Convert.ToDecimal(Math.Abs(itemRowsArray[0].GrossAmt));
            //factorOverride==> value entered in Discount textbox
            if (discount.Basis == "P")
            {
                // A false result from DiscountWhichIsOver means a policy limit is exceeded. The
                // user is shown a message box, and the method returns without throwing and without
                // touching the row or the totals, so the caller sees a normal return.
                if (!DiscountWhichIsOver(factorOverride, discountGrossAmt, discountInfo.Basis.ToString()))
                {
                    WindowsHelper.ShowMessage(
                        "Maximum discount allowed policy is getting violated against the discount applied. " +
                            "Please check the discount and try again.",
                            MessageBoxIcon.Hand
                            );
                    return;
                }
                // A percentage factor must lie in 0..100. When the policy percent limit is set it
                // replaces the definition factor as the ceiling. Example: policy 10 and entered 15
                // fails; with no policy, definition 20 and entered 15 passes.
                if (factorOverride < 0 || factorOverride > 100)
                    throw new BLLException(
                        string.Format(AppContext.ResourceManager.GetString("Invoice_InvalidDiscountPecentage")));
                if (maxAllDiscPercent.HasValue && factorOverride > Convert.ToDecimal(maxAllDiscPercent))
                    throw new BLLException(
                        string.Format(AppContext.ResourceManager.GetString("Invoice_GreaterThanMaxAllowableDiscount"), string.Format("({0} % as per the policy)", maxAllDiscPercent)));
                if (!maxAllDiscPercent.HasValue && factorOverride > discount.Factor)
                    throw new BLLException(
                        string.Format(AppContext.ResourceManager.GetString("Invoice_GreaterThanMaxAllowableDiscount"), string.Format("({0} % as per the discount definition)", discount.Factor)));
            }

                   
            // A basis other than P or A skips both validation blocks and is applied as entered.
            if (discount.Basis == "A")
            {
                if (!DiscountWhichIsOver(factorOverride, discountGrossAmt, discountInfo.Basis.ToString()))
                {
                    WindowsHelper.ShowMessage(
                        "Maximum discount allowed policy is getting violated against the discount applied. " +
                            "Please check the discount and try again.",
                            MessageBoxIcon.Hand
                            );
                    return;
                }
                // An amount discount may not exceed the item's gross amount or the bill's current
                // NetPayable, both compared by magnitude. Example: gross 250 and entered 300 fails
                // with the gross-amount message.
                if (factorOverride > Math.Abs(itemRowsArray[0].GrossAmt))
                    throw new BLLException(
                        string.Format(AppContext.ResourceManager.GetString("Invoice_DiscountGreaterThanGrossAmt"), factorOverride, itemRowsArray[0].GrossAmt));
                // NetPayable is the netamount including discounting over the items
                if (factorOverride > Math.Abs(this.NetPayable))
                    throw new BLLException(
                        string.Format(AppContext.ResourceManager.GetString("Invoice_DiscountGreaterThanNetPayable")));


                // As with percentages, the policy amount limit replaces the definition factor as
                // the ceiling only when that limit is set.
                if (!maxAllDiscAmt.HasValue && factorOverride > discount.Factor)
                    throw new BLLException(
                        string.Format(AppContext.ResourceManager.GetString("Invoice_GreaterThanMaxAllowableDiscount"), string.Format("({0} % as per the discount definition)", discount.Factor)));
                if (maxAllDiscAmt.HasValue && factorOverride > Convert.ToDecimal(maxAllDiscAmt))
                    throw new BLLException(
                        string.Format(AppContext.ResourceManager.GetString("Invoice_GreaterThanMaxAllowableDiscount"), string.Format("({0} % as per the policy)", maxAllDiscPercent)));

                if (Math.Abs(itemRowsArray[0].GrossAmt) < factorOverride)
                {
                    throw new BLLException(
                        string.Format(AppContext.ResourceManager.GetString("Invoice_ItemlDiscountGreaterThanGrossAmt")));
                }
            }

            // Row fields are written inside BypassAuthorizationChecks. Any loyalty discount on the
            // row is zeroed, and the level marker is set to "I" before recomputation.
            using (BypassAuthorizationChecks)
            {
                itemRowsArray[0].LPDiscountAmt = 0;
                itemRowsArray[0].IDiscountId = discountId;
                itemRowsArray[0].IDiscountDesc = discount.DiscountDesc;
                itemRowsArray[0].IDiscountBasis = discount.Basis;
                itemRowsArray[0].IDiscountFactor = factorOverride;
                itemRowsArray[0].ItemDiscountLevel = "I";
                // The display text is the factor formatted with NumberFormatRate2Decimal. It is
                // followed by "%" for a percentage basis and preceded by the currency symbol for
                // any other basis.
                if (itemRowsArray[0].IDiscountBasis == "P")
                    itemRowsArray[0].IDiscountDisplay = itemRowsArray[0].IDiscountFactor.ToString(
                        AppContext.NumberFormatRate2Decimal) + "%";
                else
                    itemRowsArray[0].IDiscountDisplay = AppContext.CurrencySymbol + itemRowsArray[0].IDiscountFactor.ToString(
                        AppContext.NumberFormatRate2Decimal);
            }
            // The item row is recomputed first, and the bill-level discount and bill total after
            // it, so the bill figures are derived from the updated row.
            ComputeItemRow(itemSerial);

            ComputeBillLevelDiscount();
            ComputeBillLevelTotal();

            _performanceTrace.TraceEvent(
                TraceEventType.Verbose, 0,
                TraceFormatter.Format(this, "End DiscountItem"));
        }

        /// <summary>
        /// Call this method to set the discount for the invoice
        /// </summary>
        /// <param name="discountId"></param>
        public void DiscountInvoice(string discountId, decimal factorOverride)
        {
            _performanceTrace.TraceEvent(
                TraceEventType.Verbose,
                0,
                TraceFormatter.Format(this, "Begin DiscountInvoice"));

            // Bill discounting has its own policy switch, separate from item-level discounting.
            if (!Convert.ToBoolean(PolicySettingReader.Read("AllowBillLevelDiscounting")))
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_BillLevelDiscountingAllowed"), factorOverride));

            // Here the id must parse as a positive integer, a stricter check than the non-empty
            // test in DiscountItem.
            Guard.ArgumentMustBePositiveInteger(discountId, "DiscountId");

            DiscountInfo discount = null;
            discount = DiscountInfo.Get(discountId);
            if (!discount.HasValue)
                throw new BLLException(
                    string.Format(AppContext.ResourceManager.GetString("Invoice_InvalidDiscount"), discountId));
            if (factorOverride < 0)
                throw new BLLException(
                    string.Format(AppContext.ResourceManager.GetString("Invoice_InvalidDiscountAmt"), factorOverride));
            // The base for the bill discount is the sum over eligible sale lines only. Return
            // lines and lines to which the new discount does not apply are left out. This sum is
            // also the value compared with the minimum bill value below.
            decimal eligibleGrossAmt = 0;
            foreach (POSBillItemCollection.POSBillItem item in _posBillItems)
                if (item.IsRefPOSBillItemIdNull() && DiscountInfo.IsDiscountApplicableToItem(item.ItemInfo, discount))
                    eligibleGrossAmt += ToDecimal(item["IGrossAmt"]);
            // IGrossAmt is assigned before the remaining checks, so it keeps the new eligible sum
            // even when a later check throws.
            IGrossAmt = eligibleGrossAmt;
            if (!discount.IsChangeableAtPOS && discount.Factor != factorOverride)
                throw new BLLException(
                    String.Format(AppContext.ResourceManager.GetString("Invoice_DiscountFactorChangeableAtPOS"), discount.DiscountDesc));

            var maxAllDiscPercent = PolicySettingReader.Read("MaxAllowableDiscountPercent") as decimal?;
            var maxAllDiscAmt = PolicySettingReader.Read("MaxAllowableDiscountAmt") as decimal?;
            // The discount's maximum amount and minimum bill value are copied into model fields
            // here, also ahead of the checks below.
            maxDiscAmt = discount.MaxDiscAmt;
            minimumBillValue = discount.MinBillValue;
            if (discount.Basis == "P")
            {
                if (factorOverride < 0 || factorOverride > 100)
                    throw new BLLException(
                        string.Format(AppContext.ResourceManager.GetString("Invoice_InvalidDiscountPecentage")));
                if (maxAllDiscPercent != null && factorOverride > Convert.ToDecimal(maxAllDiscPercent))
                    throw new BLLException(
                        string.Format(AppContext.ResourceManager.GetString("Invoice_GreaterThanMaxAllowableDiscount"),
                        string.Format("({0} % as per the policy)", maxAllDiscPercent)));
                if (maxAllDiscPercent == null && factorOverride > discount.Factor)
                    throw new BLLException(
                        string.Format(AppContext.ResourceManager.GetString("Invoice_GreaterThanMaxAllowableDiscount"),
                        string.Format("({0} % as per the discount definition)", discount.Factor)));

                // The minimum is compared with the eligible sum only. Example: a minimum bill
                // value of 1000 with eligible lines summing to 800 fails. If no line is eligible
                // the sum is 0, so any minimum above zero fails.
                if (minimumBillValue.HasValue && minimumBillValue > IGrossAmt)
                    throw new BLLException(
                        string.Format("Discount cannot be applied as total amount is less than the minimum bill value ({0} rs.)", discount.MinBillValue));

            }
            // For an amount basis only the ceiling checks run. The minimum bill value is not
            // checked and the amount is not compared with the bill.
            if (discount.Basis == "A")
            {
                if (maxAllDiscAmt == null && factorOverride > discount.Factor)
                    throw new BLLException(
                        string.Format(AppContext.ResourceManager.GetString("Invoice_GreaterThanMaxAllowableDiscount"),
                        string.Format("({0} % as per the discount definition)", discount.Factor)));
                if (maxAllDiscAmt != null && factorOverride > Convert.ToDecimal(maxAllDiscAmt))
                    throw new BLLException(
                        string.Format(AppContext.ResourceManager.GetString("Invoice_GreaterThanMaxAllowableDiscount"),
                        string.Format("({0} % as per the policy)", maxAllDiscPercent)));
            }

            // Existing bill-level promotions and the current bill discount are cleared before the
            // new discount is attached.
            ClearPromotions(Promotion.PromotionScopes.BillLevel);
            ClearBillLevelDiscount();

            // Every line, return lines included, gets IsBillDiscountApplicable set to 1 or 0 from
            // the same applicability test used for the eligible sum.
            foreach (POSBillItemCollection.POSBillItem item in _posBillItems)
            {
                using (BypassAuthorizationChecks)
                {
                    if (!DiscountInfo.IsDiscountApplicableToItem(item.ItemInfo, discount))
                        item.IsBillDiscountApplicable = 0;
                    else
                        item.IsBillDiscountApplicable = 1;
                }
            }

            // The entered factor overwrites Factor on the looked-up discount object before the
            // bill discount and total are recomputed from it.
            InvoiceDiscount = discount;
            InvoiceDiscount.Factor = factorOverride;
            ComputeBillLevelDiscount();
            ComputeBillLevelTotal();
        }

        /// <summary>
        /// Returns the sales persons not flagged extinct, with their id, name and SPNo, sorted by
        /// id. They are copied from the first table of the query result into a typed table.
        /// </summary>
        public POSBillItemCollection.SalesPersonsDataTable GetAvailableSalesPersons()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin GetAvailableSalesPersons"));
            POSBillItemCollection.SalesPersonsDataTable spDT = new POSBillItemCollection.SalesPersonsDataTable();

            DataSet dataSet = _DAL.GetSalesPersons(
                new ColumnList(new string[] {
                    "SalesPersonId",
                    "SalesPersonName",
                    "SPNo" }),
                new FilterCriteria("IsExtinct = 0"),
                new SortOrder(new string[] { "SalesPersonId" }));
            Utilities.BuildTypedDataTable(spDT, dataSet.Tables[0]);
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End GetAvailableSalesPersons"));
            return spDT;
        }

        /// <summary>
        /// Call this method to assign a sales person to an item.
        /// </summary>
        /// <param name="itemSerial"></param>
        /// <param name="salesPersonId"></param>
        public void AddItemSalesPerson(int itemSerial, int salesPersonId)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin AddItemSalesPerson"));

            // Only salesPersonId is range-checked. An itemSerial with no matching row fails with
            // the assignment-not-possible message.
            Guard.ArgumentMustBePositiveInteger(salesPersonId, "SalesPersonId");
            POSBillItemCollection.POSBillItem[] itemRowsArray = _posBillItems.Select(
                String.Concat("SerialNo = ", itemSerial)) as POSBillItemCollection.POSBillItem[]; if (itemRowsArray.Length == 0)
                throw new BLLException(
                    string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded_SalesPersonAssignmentNotPossible")));

            SalesPersonInfo salesPerson = null;
            salesPerson = SalesPersonInfo.Get(salesPersonId);
            if (!salesPerson.HasValue)
                throw new BLLException(
                    string.Format(AppContext.ResourceManager.GetString("Invoice_InvalidSalesPerson"), salesPersonId));

            using (BypassAuthorizationChecks)
            {
                itemRowsArray[0].SalesPersonId = salesPerson.SalesPersonId;
                itemRowsArray[0].SalesPersonName = salesPerson.Name;
            }

            // The person is also kept as TaggedSalesPerson, which UntagSalesPerson resets.
            TaggedSalesPerson = salesPerson;

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End AddItemSalesPerson"));
        }

        public void UntagSalesPerson()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin UntagSalesPerson"));
            // Reset changes the held object rather than reassigning the property, so the change
            // notification is raised here by name.
            TaggedSalesPerson.Reset();
            OnPropertyChanged("TaggedSalesPerson");
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End UntagSalesPerson"));
        }

        /// <summary>
        /// Call this method to remove a sales person assigned to an item.
        /// </summary>
        /// <param name="itemSerial"></param>
        public void RemoveSalesPersonFromItem(int itemSerial)
        {
            _performanceTrace.TraceEvent(
                TraceEventType.Verbose, 0,
                TraceFormatter.Format(this, "Begin RemoveSalesPersonFromItem() itemSerial {0}"),
                itemSerial);

            // Unlike AddItemSalesPerson, this method range-checks the serial before the row
            // lookup.
            Guard.ArgumentMustBePositiveInteger(itemSerial, "SerialNo");
            POSBillItemCollection.POSBillItem[] itemRowsArray = _posBillItems.Select(String.Concat("SerialNo = ", itemSerial)) as POSBillItemCollection.POSBillItem[];
            if (itemRowsArray.Length == 0)
                throw new BLLException(
                    string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")));
            using (BypassAuthorizationChecks)
            {
                // Both the id and the name are set to DBNull. TaggedSalesPerson is left as it is.
                itemRowsArray[0].SetSalesPersonIdNull();
                itemRowsArray[0].SetSalesPersonNameNull();
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End RemoveSalesPersonFromItem"));
        }

        /// <summary>
        /// Call this method to add bill level details.
        /// </summary>
        /// <param name="remarks"></param>
        public void AddInvoiceDetail(string remarks)
        {
            using (BypassAuthorizationChecks)
            {
                // The remarks are only stored; nothing is validated or saved here.
                _remarks = remarks;
            }
        }

        public int Hold()
        {
            _performanceTrace.TraceEvent(
                TraceEventType.Verbose, 0,
                TraceFormatter.Format(this, "Begin Hold"));

            // The hold type follows the terminal mode. POS mode gives "P" and needs the
            // POSBillHold permission; delivery-slip mode gives "C" and needs the Hold permission.
            // In any other mode the type stays an empty string and no permission is checked.
            string holdType = string.Empty;
            if (_currentTerminal.POSMode == POSMode.POS)
            {
                holdType = "P";
                if (!IsExecuteAllowed("POSBillHold"))
                    throw new BLLException(
                        string.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Hold bill"));
            }
            if (_currentTerminal.POSMode == POSMode.DeliverySlip)
            {
                holdType = "C";
                if (!IsExecuteAllowed("Hold"))
                    throw new BLLException(
                        string.Format(AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Hold bill"));
            }
            // An empty bill cannot be held, and neither can a bill on a terminal without an open
            // session.
            if (POSBillItems.Rows.Count == 0)
                throw new BLLException(
                    string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")));
            if (!_currentTerminal.CurrentSession.HasValue)
                throw new BLLException(
                    string.Format(AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")));

            // A bill is refused when any of its lines is linked to a POS order.
            POSBillItemCollection.POSBillItem[] itemRowsArray = _posBillItems.Select("POSOrderId is not null") as POSBillItemCollection.POSBillItem[];
            if (itemRowsArray.Length > 0)
                throw new BLLException("Hold feature is not applicable for bills having POS Order Item.");

            // For third-party loyalty other than ER or None, on the CAPILLARY1 CRM integration,
            // each row's loyalty discount is zeroed before the rows are saved.
            if (this.ThirdPartyLoyalty != ThirdPartyLoyalty.ER &&
                this.ThirdPartyLoyalty != ThirdPartyLoyalty.None)
            {
                if (_currentTerminal.IsCRMIntegrated && _currentTerminal.CRMIntegrationShortCode == "CAPILLARY1")
                {
                    using (BypassAuthorizationChecks)
                    {
                        foreach (POSBillItemCollection.POSBillItem item in this._posBillItems.Rows)
                            item.LPDiscountAmt = 0;
                    }
                }
            }

            // With no customer, the id is saved as an empty string.
            string customerId = string.Empty;
            if (Customer.HasValue)
                customerId = Customer.CustomerId;

            using (System.Transactions.TransactionScope ts =
                VeldeBex.Core.TransactionScopeFactory.CreateTransactionScope())
            {
                // When the model carries an earlier hold id and that record still exists, the
                // record is cancelled and the id reset inside this transaction, so holding again
                // replaces the earlier held record. If the record is gone, the id is kept as it
                // is.
                if (_posBillHoldId != 0)
                {
                    DataSet dataSetH = _DAL.GetHeldInvoices(null,
                   new FilterCriteria("POSBillHoldId = " + _posBillHoldId),
                   null);
                    if (dataSetH.Tables[0].Rows.Count > 0)
                    {
                        _DAL.CancelHoldBill(_posBillHoldId);
                        _posBillHoldId = 0;
                    }
                }

                string lpBenefitID = string.Empty;
                string lpCardBenefitDetailID = string.Empty;
                string discBenefitDesc = string.Empty;
                string pointBenefitID = string.Empty;
                string pointBenefitCardLPCardBenefitDetailId = string.Empty;
                string pointBenefitDesc = string.Empty;
                
                // Card benefit details are saved only for a card that exists and has not expired.
                // Otherwise all six values stay empty strings.
                if (Customer.Card.HasValue && !Customer.Card.IsExpired)
                {
                    lpBenefitID = Customer.Card.DiscountBenefit.LPBenefitId;
                    lpCardBenefitDetailID = Customer.Card.DiscountBenefit.LPCardBenefitDetailId;
                    discBenefitDesc = Customer.Card.DiscountBenefit.BenefitName;
                    pointBenefitID = Customer.Card.PointBenefit.LPBenefitId;
                    pointBenefitCardLPCardBenefitDetailId = Customer.Card.PointBenefit.LPCardBenefitDetailId;
                    pointBenefitDesc = Customer.Card.PointBenefit.BenefitName;
                }

                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose, 0,
                    TraceFormatter.Format(this, "Save started"));
                // SaveAsHoldBill returns the new hold id. That id is returned to the caller and,
                // in delivery-slip mode, written onto each tagged slip.
                int id = _DAL.SaveAsHoldBill(POSBillId,
                    BillNo,
                    BillDate,
                    _currentTerminal.CurrentSession.POSSessionId,
                    _currentTerminal.TerminalId,
                    customerId,
                    _currentTerminal.StockPoint.StockPointId,
                    Remarks,
                    NoOfPrints,
                    InvoiceDiscount.DiscountId,
                    InvoiceDiscount.DiscountDesc,
                    MemoDiscountProcess,
                    MRPAmt,
                    BasicAmt,
                    PromoAmt,
                    SaleAmt,
                    ReturnAmt,
                    GrossAmt,
                    IDiscountAmt,
                    MDiscountAmt,
                    DiscountAmt,
                    NetAmt,
                    ChargeAmt,
                    NetPayable,
                    RoundOff,
                    PromotionClearMode,
                    Customer.Card.CardNo,
                    LPDiscountAmt,
                    LPPointsEarned,
                    lpBenefitID,
                    lpCardBenefitDetailID,
                    discBenefitDesc,
                    pointBenefitID,
                    pointBenefitCardLPCardBenefitDetailId,
                    pointBenefitDesc,
                    ExTaxAmt,
                    ((VeldeBex.Security.BusinessUserBase)AppContext.User).UserId.ToInt(),
                    AppContext.CurrentDate,
                    POSBillItems,
                    holdType,
                    UDF1,
                    UDF2,
                    UDF3,
                    UDF4,
                    UDF5,
                    UDF6,
                    UDF7,
                    UDF8,
                    UDF9,
                    UDF10,
                    UDFNUM01,
                    UDFNUM02,
                    UDFNUM03,
                    UDFNUM04,
                    UDFNUM05,
                    UDFDATE01,
                    UDFDATE02,
                    UDFDATE03,
                    UDFDATE04,
                    UDFDATE05,
                    TradeGroup.TradeGroupId);

                _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Save complete"));

                // In delivery-slip mode, every tagged slip is linked to the new hold id, and the
                // slip table is then cleared under BusinessCodeContext.
                if (_currentTerminal.POSMode == POSMode.DeliverySlip)
                {
                    Logger.LogToFile($"Going to update hold bill information in tagged delivery slips. Current delivery slip count: {this._posBillDeliverySlips.Count}");
                    _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Updating held bill information in delivery slip items"));
                    foreach (POSBillItemCollection.POSBillDeliverySlipsRow row in this._posBillDeliverySlips)
                    {
                        _DAL.UpdateDeliverySlipWithHoldBillInformation(row.DeliverySlipId, id);
                    }
                    _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Updating complete"));
                    using (BusinessCodeContext)
                    {
                        this._posBillDeliverySlips.Clear();
                    }
                    Logger.LogToFile($"Hold bill information successfully updated in tagged delivery slips. Current delivery slip count: {this._posBillDeliverySlips.Count}");
                }

                // The credit-note table and applicable promotions are cleared, and UnlockModule is
                // called, before Complete, while the transaction is still open.
                using (BusinessCodeContext)
                {
                    _globalCreditNotesTable.Clear();
                }

                UnlockModule();
                this._applicablePromosInBill.Clear();

                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose, 0,
                    TraceFormatter.Format(this, "Commit start"));
                // Complete marks the scope for commit. The commit itself happens when the using
                // block disposes the scope, after the return value has been taken.
                ts.Complete();

                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose, 0,
                    TraceFormatter.Format(this, "Commit complete"));
                return id;
            }
        }

        public int HoldDeliverySlip()
        {
            _performanceTrace.TraceEvent(
                TraceEventType.Verbose, 0,
                TraceFormatter.Format(this, "Begin HoldDeliverySlip"));

            // The empty-items check runs before the mode check, so an empty slip throws in any
            // mode. In a mode other than DeliverySlipEntry, the method returns 0 and saves
            // nothing.
            if (POSBillItems.Rows.Count == 0)
                throw new BLLException(
                    string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")));
            if (_currentTerminal.POSMode != POSMode.DeliverySlipEntry)
                return 0;

            int id;

            using (System.Transactions.TransactionScope ts =
                VeldeBex.Core.TransactionScopeFactory.CreateTransactionScope())
            {
                // The earlier held slip is cancelled inside the same transaction as the new save.
                if (_deliverySlipHoldId != 0)
                {
                    DataSet dataSetH = _DAL.GetHeldDeliverySlips(null,
                   new FilterCriteria("DeliverySlipHoldId = " + _deliverySlipHoldId),
                   null);
                    if (dataSetH.Tables[0].Rows.Count > 0)
                    {
                        _DAL.CancelHeldDeliverySlip(_deliverySlipHoldId);
                        _deliverySlipHoldId = 0;
                    }
                }

                // This save runs inside the same transaction as the cancel above.
                id = _DAL.HoldDeliverySlip(
                    BillDate,
                    _currentTerminal.TerminalId,
                    _currentTerminal.StockPoint.StockPointId,
                    Remarks,
                    NoOfPrints,
                    MRPAmt,
                    BasicAmt,
                    PromoAmt,
                    GrossAmt,
                    IDiscountAmt,
                    NetAmt,
                    PromotionClearMode,
                    ExTaxAmt,
                    ((VeldeBex.Security.BusinessUserBase)AppContext.User).UserId.ToInt(),
                    AppContext.CurrentDate,
                    POSBillItems,
                    Customer.CustomerId);

                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose, 0,
                    TraceFormatter.Format(this, "Commit start"));
                ts.Complete();

                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose, 0,
                    TraceFormatter.Format(this, "Commit complete"));
            }

            // Applicable promotions are cleared only after the transaction scope has been
            // disposed.
            this._applicablePromosInBill.Clear();

            _performanceTrace.TraceEvent(
                TraceEventType.Verbose, 0,
                TraceFormatter.Format(this, "End HoldDeliverySlip"));
            return id;
        }

        public void RecallHeldDeliverySlip(int heldDeliverySlipId)
        {
            _performanceTrace.TraceEvent(
                TraceEventType.Verbose, 0,
                TraceFormatter.Format(this, "Begin RecallHeldDeliverySlip() heldDeliverySlipId {0}"),
                heldDeliverySlipId);

            // Ids of zero or below are rejected before the model is reset with base.New.
            if (heldDeliverySlipId <= 0)
                throw new BLLException("Wrong delivery slip selected for recall.");
            
            base.New();
            string errMessage = String.Empty;
            // The document key joins the DeliverySlip type value and the held id with an
            // underscore, and it is passed to Lock after loading.
            string docId = LockedDocumentTypes.DeliverySlip + "_" + heldDeliverySlipId;
            DataSet dataSetH = null;
            // CanRecallHeldDeliverySlip supplies the held header rows and, when it refuses, the
            // message that is thrown.
            if (!CanRecallHeldDeliverySlip(heldDeliverySlipId, out dataSetH, out errMessage))
                throw new BLLException(errMessage);

            _performanceTrace.TraceEvent(
                TraceEventType.Verbose, 0,
                TraceFormatter.Format(this, "Recalling items"));
            DataTable dataTableItems = _DAL.RecallDeliverySlipItems(null,
                new FilterCriteria("DeliverySlipHoldId = " + heldDeliverySlipId),
                null).Tables[0];
            
            // Keeping the recalled id lets a later HoldDeliverySlip cancel this held record and
            // save a fresh one in its place.
            this._deliverySlipHoldId = heldDeliverySlipId;

            _performanceTrace.TraceEvent(
                TraceEventType.Verbose, 0,
                TraceFormatter.Format(this, "Load delivery slip"));
            LoadHeldDeliverySlip(dataSetH, dataTableItems);
            // The lock is taken only after loading; if LoadHeldDeliverySlip throws, no lock is
            // taken here.
            Lock(LockedDocumentTypes.HeldDeliverySlip, heldDeliverySlipId.ToString(), docId, LockReason.Creation);

            _performanceTrace.TraceEvent(
                TraceEventType.Verbose, 0,
                TraceFormatter.Format(this, "End RecallHeldDeliverySlip"));
        }

        public POSBillItemCollection.DeliverySlipHoldDataTable GetHeldDeliverySlips()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose,
                0, TraceFormatter.Format(this, "Begin GetHeldDeliverySlips"));

            POSBillItemCollection.DeliverySlipHoldDataTable heldDataTable =
                new POSBillItemCollection.DeliverySlipHoldDataTable();

            // This terminal's slips are merged first and other terminals' slips after them, each
            // set newest first by DeliverySlipHoldId.
            DataSet thisTerminalSlips = _DAL.GetHeldDeliverySlips(null,
                new FilterCriteria("TerminalId = " + _currentTerminal.TerminalId),
                new SortOrder(new string[] { "DeliverySlipHoldId desc" }));
            // With preserveChanges true, existing values in matching rows are kept.
            // MissingSchemaAction.Ignore drops columns the typed table does not define.
            heldDataTable.Merge(thisTerminalSlips.Tables[0], true, MissingSchemaAction.Ignore);

            DataSet otherTerminalSlips = _DAL.GetHeldDeliverySlips(null,
                new FilterCriteria("TerminalId != " + _currentTerminal.TerminalId),
                new SortOrder(new string[] { "DeliverySlipHoldId desc" }));
            heldDataTable.Merge(otherTerminalSlips.Tables[0], true, MissingSchemaAction.Ignore);

            _performanceTrace.TraceEvent(TraceEventType.Verbose,
                0, TraceFormatter.Format(this, "End GetHeldDeliverySlips"));

            return heldDataTable;
        }

        /// <summary>
        /// Returns false when the entered discount breaks a policy limit and true otherwise. Only
        /// the "WHICHEVER IS LOWER" mode, compared case-insensitively through ToUpper, checks
        /// anything; every other mode returns true.
        /// </summary>
        public bool DiscountWhichIsOver(decimal factorOverride, decimal netAmount ,string type)
        {
            var maxDiscValidationMode = PolicySettingReader.Read("MaxDiscountValidationMode") as string;

            if(maxDiscValidationMode.ToUpper()== "WHICHEVER IS LOWER")
            {
                var maxAllDiscPercent = PolicySettingReader.Read("MaxAllowableDiscountPercent") as decimal?;
                var maxAllDiscAmt = PolicySettingReader.Read("MaxAllowableDiscountAmt") as decimal?;
                // The derived percentage is the factor divided by the amount, times 100. Example:
                // 50 on 400 gives 12.5.
                var discountPercent = Convert.ToDecimal(factorOverride / netAmount) * 100;
                // A comparison with a null decimal? limit is false in C#, so an unset limit never
                // causes a rejection. Example for P: a factor of 10 on 500 gives an amount of 50,
                // which fails against an amount limit of 40.
                if (type == "P")
                {
                    // On a percentage discount, the factor is checked against the percent limit,
                    // and the amount it gives on the amount passed in against the amount limit.
                    if (factorOverride > maxAllDiscPercent||factorOverride * netAmount / 100 > maxAllDiscAmt)
                    {
                        return false;
                    }
                    else
                        return true;
                }
                else if (type == "A")
                {
                    // On an amount discount, the derived percentage is checked against the percent
                    // limit, and the factor itself against the amount limit.
                    if (discountPercent > maxAllDiscPercent || factorOverride > maxAllDiscAmt)
                    {
                        // Example for A: an amount of 50 on 400 is 12.5 percent, which fails
                        // against a percent limit of 10 even if the amount limit is 100.
                        return false;
                    }
                    else
                        return true;
                }
            }
            // This line is reached for every mode other than "WHICHEVER IS LOWER" and for a type
            // other than P or A.
            return true;
        }
    }
}
