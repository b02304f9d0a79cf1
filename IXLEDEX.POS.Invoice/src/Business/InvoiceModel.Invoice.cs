/*
 * Holds part of the invoice business object. It validates payment rows of a bill and fills the
 * bill's payment table with one row per active payment method read through the data layer. It
 * turns a sold line from an earlier bill into a negative return line scaled to the returned
 * quantity, and looks up sold, returned and balance quantities for a referenced bill line. It
 * decides whether a scanned item merges into an existing bill row and runs the session, right,
 * policy, return and stock checks before an item is added. These members share the bill item table
 * _posBillItems and the counter _posBillItemSequence, which supplies SerialNo values; the return
 * and resequence paths then call the row and bill compute methods so totals follow each change.
 */
using Types = NPOS.Types;
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;

using IXLEDEX.POS.Invoice.Business.Validators;
using IXLEDEX.POS.Invoice.DataAccess;
using IXLEDEX.POS.Terminal;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.SharedBusiness;
using NPOS.Types.MOP;
using NPOS.Types.Reporting;
using NPOS.Types.StockAudit;
using IXLEDEX.Globalization;
using IXLEDEX.Common;
using NPOS.Types;

using VeldeBex;
using VeldeBex.Core;
using Common.DataSync;
using IXLEDEX.Inventory.Business;
using Newtonsoft.Json;
using NPOS.Types.ItemMaster;


namespace IXLEDEX.POS.Invoice.Business
{
    /// <summary>
    /// The Invoice business logic class. This holds the invoice related business functionalities, gathered together into one
    /// single module.
    /// </summary>
    public partial class InvoiceModel : RootBusinessObjectBase, IInvoice
    {
        /// <summary>
        /// MOP row validators are performed using this method. Add MOP validations to this method,
        /// so that its automatically invoked whenever a MOP row is added or updated.
        /// </summary>
        /// <param name="drow"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        [SuppressMessage("Maintainability", "CA1508:Avoid dead conditional code", Justification = "<Pending>")]
        private bool IsMOPRowValid(DataRow drow, out string reason)
        {
            // retValue only mirrors the result; each exit returns the value it assigns at that
            // point.
            bool retValue = true;
            // reason stays empty on success, so callers need to read it only when false comes
            // back.
            reason = "";

            // Missing or null column values fall back to defaults (empty type, zero tender, flag
            // 0), so a blank row passes the sign check.
            string mopType = VeldeBex.DBValueToCLRConverter
                                            .ToString(drow["MOPType"], "");
            // new decimal(0, 0, 0, false, 2) is zero with a scale of two, that is 0.00.
            decimal tender = VeldeBex.DBValueToCLRConverter
                                            .ToDecimal(drow["Tender"],
                                                                new decimal(0, 0, 0, false, 2));
            int negativeTenderFlag = VeldeBex.DBValueToCLRConverter
                                            .ToInt(drow["AllowNegativeTender"],
                                                                0);

            // A negative tender is rejected unless the type is DNA or the method allows negative
            // tender; e.g. tender -50 with any other type and flag 0 fails, while the same row
            // with flag 1 passes.
            if (tender < 0 && mopType != "DNA" && negativeTenderFlag == 0)
            {
                reason = "MOP value should be positive.";
                // Assigning and returning in one step leaves at once, so the credit note check
                // below is not reached for this row.
                return (retValue = false);
            }

            /*
             * validation for customer credit note MOP - considers pending value and check for over tender
             */
            if (VeldeBex.DBValueToCLRConverter.ToString(drow["MOPType"], "") == "CNR")
                if (VeldeBex.DBValueToCLRConverter.ToInt(drow["POSOrderId"], 0) != 0)
                {
                    // considering the newly received value in the bill as a new order to measure the pending amount for customer CN
                    if (VeldeBex.DBValueToCLRConverter.ToDecimal(drow["Tender"], 0) > VeldeBex.DBValueToCLRConverter.ToDecimal(drow["PendingCNAmount"], 0))
                    {
                        // Reached only for CNR rows with a non-zero POSOrderId whose tender
                        // exceeds PendingCNAmount; e.g. tender 120 against pending 100 fails,
                        // while exactly 100 passes because the comparison is strict. The pending
                        // amount is shown in the message.
                        reason = String.Format("Credit Note Received value should not exceed pending value {0}", VeldeBex.DBValueToCLRConverter.ToDecimal(drow["PendingCNAmount"], 0));
                        return (retValue = false);
                    }
                }

            // Rows that get here passed both checks, so true is returned with an empty reason.
            return (retValue);
        }

        /// <summary>
        /// MOP Denomination row validators are performed using this method. Add MOP validations to this method,
        /// so that its automatically invoked whenever a MOP Denomination row is added or updated.
        /// </summary>
        /// <param name="drow"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        private bool IsMOPDenoRowValid(DataRow drow, out string reason)
        {
            // Every denomination row is accepted; reason is cleared so the out parameter is always
            // assigned.
            reason = "";

            /*
             * No validations as of now.
             */

            return (true);
        }

        /// <summary>
        /// Invoice currency amount - pass amount in base currency format
        /// </summary>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        private decimal ToDecimal(object fieldValue)
        {
            // Null or DBNull field values become 0.00 through the converter default, so the amount
            // arithmetic below works on empty cells.
            return DBValueToCLRConverter.ToDecimal(fieldValue, 0.00M);
        }

        /// <summary>
        /// Renumbers the bill lines from 1 in table order and recomputes each one, so SerialNo
        /// values are contiguous and the counter ends at the row count; e.g. rows numbered 1, 3, 4
        /// become 1, 2, 3 and _posBillItemSequence ends at 3.
        /// </summary>
        private void ReSequenceItems()
        {
            _posBillItemSequence = 0;
            // AcceptChanges commits pending edits and removes rows marked as deleted from Rows, so
            // deleted lines are not renumbered.
            _posBillItems.AcceptChanges();

            foreach (POSBillItemCollection.POSBillItem drow in _posBillItems.Rows)
            {
                // SerialNo is written with authorization checks bypassed; ComputeItemRow runs
                // after it with the new SerialNo, so numbering must happen before the recompute.
                using (BypassAuthorizationChecks)
                    drow.SerialNo = (int)++_posBillItemSequence;

                ComputeItemRow(drow.SerialNo);
            }
        }

        /// <summary>
        /// Appends one blank bill payment row per active payment method, copying method settings,
        /// zeroing every amount and clearing card and reference fields.
        /// </summary>
        private void BuildAllMOPMergedPOSBillMOPDataTable()
        {
            try
            {
                // Only methods with IsExtinct = 0 are read, sorted by DisplayOrder, so rows are
                // added in display order.
                DataSet dsMOP = _DAL.GetMOPInfo(null, new FilterCriteria("IsExtinct = 0"), new SortOrder(new string[] { "DisplayOrder" }));
                POSBillItemCollection.POSBillMOP posBillMopRow;

                using (BusinessCodeContext)
                {
                    foreach (DataRow dr in dsMOP.Tables[0].Rows)
                    {
                        posBillMopRow = POSBillMOPs.NewPOSBillMOP();
                        posBillMopRow.MOPId = DBValueToCLRConverter.ToString(dr["MOPId"], "");
                        posBillMopRow.AllowNegativeTender = DBValueToCLRConverter.ToInt(dr["AllowNegativeTender"], 0);
						// Methods that allow negative tender get a ' [-]' suffix on MOPName only;
						// MOPDesc and MOPStlmDesc keep the plain name. Example: a method named
						// Card with flag 1 shows as 'Card [-]'.
						if (DBValueToCLRConverter.ToInt(dr["AllowNegativeTender"], 0) == 1)
                            posBillMopRow.MOPName = DBValueToCLRConverter.ToString(dr["MOPName"], "") + " [-]";
						else
							posBillMopRow.MOPName = DBValueToCLRConverter.ToString(dr["MOPName"], "");
                        posBillMopRow.MOPDesc = DBValueToCLRConverter.ToString(dr["MOPName"], "");
                        posBillMopRow.MOPShortCode = DBValueToCLRConverter.ToString(dr["Shortcode"], "");
                        posBillMopRow.MOPType = DBValueToCLRConverter.ToString(dr["Type"], "");
                        posBillMopRow.CCCommPercent = DBValueToCLRConverter.ToDecimal(dr["MOPCCCommPercent"], 0.00M);
                        posBillMopRow.CCCommAmt = 0M; // cc commission amount cannot directly linked to current, should be picked up only based on CC caluclation. Normally not applicable for Cash and Quick MOP.
                        posBillMopRow.DisplayOrder = DBValueToCLRConverter.ToInt(dr["DisplayOrder"], 0);
                        posBillMopRow.CurrencyId = DBValueToCLRConverter.ToString(dr["CurrencyId"], "");
                        posBillMopRow.CurrencyName = DBValueToCLRConverter.ToString(dr["CurrencyName"], "");
                        posBillMopRow.CurrencySymbol = DBValueToCLRConverter.ToString(dr["CurrencySymbol"], "");
                        posBillMopRow.IsBaseCurrency = DBValueToCLRConverter.ToInt(dr["IsBaseCurrency"], 0);
                        posBillMopRow.MOPStlmDesc = DBValueToCLRConverter.ToString(dr["MOPName"], "");
                        posBillMopRow.BlockPromotionMode = DBValueToCLRConverter.ToString(dr["BlockPromotionMode"], "");
                        posBillMopRow.IsDenoApplicable = DBValueToCLRConverter.ToInt(dr["IsDenoApplicable"], 0);

                        posBillMopRow.AllowMultiLine = DBValueToCLRConverter.ToInt(dr["AllowMultiLine"], 0);
                        posBillMopRow.RestrictBenefit = DBValueToCLRConverter.ToInt(dr["RestrictBenefit"], 0);
                        posBillMopRow.AllowGlobalIssueReceive = DBValueToCLRConverter.ToInt(dr["AllowGlobalIssueReceive"], 0);
                        posBillMopRow.IsDenoApplicable = DBValueToCLRConverter.ToInt(dr["IsDenoApplicable"], 0);
						
                        // Bill and row ids start at 0 and the row takes the terminal's current
                        // session id; ids are assigned later by GeneratePseudoPOSBillMOPIds.
                        posBillMopRow.POSBillId = 0;
                        posBillMopRow.POSBillMOPId = 0;
                        posBillMopRow.POSSessionId = _currentTerminal.CurrentSession.POSSessionId;
                        
                        posBillMopRow.AdjBaseAmt = 0.00M;
                        posBillMopRow.BaseAmt = 0.00M;
                        posBillMopRow.BaseBalance = 0.00M;
                        posBillMopRow.BaseTender = 0.00M;
                        posBillMopRow.CCCommAmt = 0.00M;
                        posBillMopRow.SetCCHolderNameNull();
                        posBillMopRow.SetCCNoNull();
                        posBillMopRow.SetCCTypeNull();
                        posBillMopRow.SetCCValidUptoNull();
                        posBillMopRow.ForexAmt = 0.00M;
                        posBillMopRow.ForexBalance = 0.00M;
                        posBillMopRow.ForexTender = 0.00M;
                        posBillMopRow.SetRefPOSBillIdNull();
                        posBillMopRow.SetRefPOSBillMOPIdNull();
                        posBillMopRow.SetPOSStlmIdNull();
                        posBillMopRow.Tender = 0.00M;
                        // Every row built here gets RecordType 'O'.
                        posBillMopRow.RecordType = "O";

                        //forex rate determination
                        if (posBillMopRow.CurrencyId.Length > 0)
                        {
                            // Single quotes in the id are doubled so the value stays one literal
                            // inside the filter text.
                            DataSet dsCcy = _DAL.GetCurrencyInfo(null, new FilterCriteria("CurrencyId = '" + posBillMopRow.CurrencyId.Replace("'", "''") + "'"), null);

                            // A method linked to a currency that is not found stops the build with
                            // a localized error naming the currency and the method.
                            if (dsCcy.Tables[0].Rows.Count == 0)
                                throw new BLLException(String.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_InvalidCurrencyForMOP"), posBillMopRow.CurrencyId, posBillMopRow.MOPName));

                            // Only the first returned row's ExchangeRate is used; a null rate
                            // becomes 0.
                            posBillMopRow.ForexRate = DBValueToCLRConverter.ToDecimal(dsCcy.Tables[0].Rows[0]["ExchangeRate"], 0); //for forex rate take the latest available rate
                        }
                        else
                        {
                            // Methods without a currency get a rate of 0.00.
                            posBillMopRow.ForexRate = 0.00M;
                        }

                        // Plugin assembly, class and method names are copied as stored, empty when
                        // absent.
                        posBillMopRow.PluginAssemblyName = DBValueToCLRConverter.ToString(dr["PluginAssemblyName"], "");
                        posBillMopRow.PluginClassName = DBValueToCLRConverter.ToString(dr["PluginClassName"], "");
                        posBillMopRow.PluginMethodName = DBValueToCLRConverter.ToString(dr["PluginMethodName"], "");
                        
                        POSBillMOPs.AddPOSBillMOP(posBillMopRow);
                    }
                }

                //Generate pseudo POSBillMOPId values only for the first time this method is invoked, and not for the 2nd, 3rd time and so on.
                GeneratePseudoPOSBillMOPIds(_insideLoad);
            }
            finally
            {
                // Cleared in finally so a failed build does not leave the load flag set; only the
                // call made while _insideLoad was true passes true to GeneratePseudoPOSBillMOPIds,
                // and later calls pass false.
                _insideLoad = false;
            }
        }

	#region Events App-Wide Event Handlers
		
		/// <summary>
		/// Each raiser below checks for subscribers first, since invoking a null delegate would
		/// throw, and passes sender through unchanged.
		/// </summary>
		private void OnHoldBillCancelled(object sender, int posBillHoldId)
		{
			if (HoldBillCancelled != null)
				HoldBillCancelled(sender, new CancelHoldBillEventArgs(posBillHoldId));
		}
		
		/// <summary>
		/// Wraps the switched user's id and name in UserSwitchedEventArgs for listeners.
		/// </summary>
		private void OnUserSwitched(object sender, int switchedUserId, string switchedUserName)
		{
			if (UserSwitched != null)
				UserSwitched(sender, new UserSwitchedEventArgs(switchedUserId, switchedUserName));
		}

        // BD-5456
        private void OnPromoClearedInCurrentBill(object sender)
        {
            if (PromoClearedInCurrentBill != null)
                PromoClearedInCurrentBill(sender, new PromoClearedInCurrentBillEventArgs());
        }

        // BD-5456
        private void OnPromoResumedInCurrentBill(object sender)
        {
            if (PromoResumedInCurrentBill != null)
                PromoResumedInCurrentBill(sender, new PromoResumedInCurrentBillEventArgs());
        }

        // 19282
        private void OnVFDRefreshRequired(object sender)
        {
            // VFDRefreshRequired and CashBalanceLimitCrossed carry plain EventArgs with no data.
            if (VFDRefreshRequired != null)
                VFDRefreshRequired(sender, new EventArgs());
        }

        //ISC-4186
        private void OnCashBalanceLimitCrossed(object sender)
        {
            if (CashBalanceLimitCrossed != null)
                CashBalanceLimitCrossed(sender, new EventArgs());
        }
        #endregion
			
		/// <summary>
		/// Turns a line of an earlier bill into a return line of this bill: it negates the quantity
		/// and every amount scaled by qty / purchasedQty, records the source bill references,
		/// imports the row into _posBillItems and recomputes line and bill totals. Returns the new
		/// line's SerialNo. purchasedQty must be non-zero, since each amount is divided by it.
		/// </summary>
		private int AddReturnItem(
                    POSBillSearch.BillDetailRow sourceBill, POSBillItemCollection.POSBillItem itemRow,
                    decimal qty, decimal purchasedQty)
        {


            // Right and session checks come first, so nothing in the table is touched when they
            // fail.
            if (!IsExecuteAllowed("AllowReturn"))
                throw new BLLException("'Allow Return' right is not present. Cannot return item.");

            if (!_currentTerminal.CurrentSession.HasValue)
                throw new BLLException("Currently no session is active. Please create a new session to proceed.");

			using(BusinessCodeContext)
			{
				// drow refers to the same object as itemRow, so the edits below change the
				// caller's row before ImportRow copies it.
				POSBillItemCollection.POSBillItem drow = itemRow;
				// Ids are read before any field is rewritten; posBillItemId becomes
				// RefPOSBillItemId below.
				int posBillItemId = DBValueToCLRConverter.ToInt(itemRow["POSBillItemId"], 0);
				int posBillId = DBValueToCLRConverter.ToInt(itemRow["POSBillId"], 0);
				string barcode = DBValueToCLRConverter.ToString(itemRow["Barcode"], "");
				
                NPOS.Types.ItemMaster.ItemInfo itemInfo = NPOS.Types.ItemMaster.ItemInfo.Get(barcode);
			    // The item must exist in the item master; otherwise the return is refused.
			    if (!itemInfo.HasValue)
		                     throw new BLLException("Item not found. Please download this item.");
				
				// Items under an open stock count cannot be returned, just as they cannot be added
				// in PerformCommonChecks.
				bool stockCountAllocated = _openJournalAssortments
					.IsStockCountingInProgress(itemInfo.ItemId);

				if (stockCountAllocated)
					throw new BLLException(string.Format("Stock counting is in progress for the item '{0}({1})', can not add.",itemInfo.Name ,itemInfo.Barcode));

				// The counter is bumped before import so the new line can be found again by this
				// SerialNo.
				drow["SerialNo"] = ++_posBillItemSequence;
						
                decimal salePurchaseQty = purchasedQty;

				// The returned quantity is stored as negative and RtQty reset, since this row is
				// itself a return line.
				drow["Qty"] = -1 * qty;
				drow["RtQty"] = 0;
				
				// Each amount is scaled by the returned share and negated. Example: GrossAmt 300
				// for 3 bought, returning 1, gives 300 * (1 / 3) = 100, stored as -100.
				drow["GrossAmt"] = -1 * (ToDecimal(drow["GrossAmt"]) * (qty / salePurchaseQty));
				drow["MRPAmt"] = -1 * (ToDecimal(drow["MRPAmt"]) * (qty / salePurchaseQty));
				drow["BasicAmt"] = -1 * (ToDecimal(drow["BasicAmt"]) * (qty / salePurchaseQty));
				drow["PromoAmt"] = -1 * (ToDecimal(drow["PromoAmt"]) * (qty / salePurchaseQty));
				drow["IGrossAmt"] = -1 * (ToDecimal(drow["IGrossAmt"]) * (qty / salePurchaseQty));
				drow["IDiscountAmt"] = -1 * (ToDecimal(drow["IDiscountAmt"]) * (qty / salePurchaseQty));
				drow["MDiscountAmt"] = -1 * (ToDecimal(drow["MDiscountAmt"]) * (qty / salePurchaseQty));
				drow["DiscountAmt"] = -1 * (ToDecimal(drow["DiscountAmt"]) * (qty / salePurchaseQty));
				drow["NetAmt"] = -1 * (ToDecimal(drow["NetAmt"]) * (qty / salePurchaseQty));
				drow["TaxAmt"] = -1 * (ToDecimal(drow["TaxAmt"]) * (qty / salePurchaseQty));
				drow["ExTaxAmt"] = -1 * (ToDecimal(drow["ExTaxAmt"]) * (qty / salePurchaseQty));
				drow["TaxableAmt"] = -1 * (ToDecimal(drow["TaxableAmt"]) * (qty / salePurchaseQty));
				drow["MGrossAmt"] = -1 * (ToDecimal(drow["MGrossAmt"]) * (qty / salePurchaseQty));

				// Links the return line to the source line, bill date and bill number.
				drow["RefPOSBillItemId"] = posBillItemId;

				drow["RefPOSBillItemId"] = posBillItemId;
				drow.RefBillDate = sourceBill.BILLDATE;
				drow.RefBillNo = sourceBill.BILLNO;

				// A missing card, customer id or customer name on the source bill is written as
				// DBNull instead of keeping the copied value.
				if(sourceBill.IsLPCARDNONull())
				{
					drow["RefPOSBillCardNo"] = DBNull.Value;
				}
				else
				{
					drow["RefPOSBillCardNo"] = sourceBill.LPCARDNO;
				}

				if (sourceBill.IsCUSTOMERIDNull())
					drow["RefPOSBillCustomerId"] = DBNull.Value;
				else
					drow["RefPOSBillCustomerId"] = sourceBill.CUSTOMERID;

				if (sourceBill.IsCUSTOMERNull())
					drow["RefPOSBillCustomerName"] = DBNull.Value;
				else
					drow["RefPOSBillCustomerName"] = sourceBill.CUSTOMER;

				
				// RefPOSBillID takes the line's own POSBillId and RefStoreCUID the source bill's
				// CUID; GetReturnedQtyInCurrentBill later groups returns by RefPOSBillItemId and
				// RefStoreCUID.
				drow.RefPOSBillID = itemRow.POSBillId;
				drow.RefStoreCUID = sourceBill.CUID;
				
				
				// Delivery slip links of the sold line are not carried onto the return line.
				drow["DeliverySlipId"] = System.DBNull.Value;
                drow["DeliverySlipItemId"] = System.DBNull.Value;
                drow["DSHeaderRemarks"] = System.DBNull.Value;
                drow["SlipNo"] = System.DBNull.Value;

                //For third party loyalties the LP discount is reversed in proportion to the returned quantity.
                drow["HSNSACCode"] = itemInfo.HSCSACCode;
                // Only for the ER and EMR loyalty types; for any other type LPDiscountAmt keeps
                // the value copied from the sold line.
                if (ThirdPartyLoyalty == ThirdPartyLoyalty.ER || ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
                    drow["LPDiscountAmt"] = -1 * (ToDecimal(drow["LPDiscountAmt"]) * (qty / salePurchaseQty));

                // ImportRow copies the row, so the edits after this go through updatedRows[0],
                // found by the SerialNo just assigned.
                _posBillItems.ImportRow(drow);

                POSBillItemCollection.POSBillItem[] updatedRows =
                    (POSBillItemCollection.POSBillItem[])
                        _posBillItems.Select("SerialNo = " + _posBillItemSequence);

                using (BypassAuthorizationChecks)
                {
                    updatedRows[0].ItemInfo =
                        NPOS.Types.ItemMaster.ItemInfo.Get(updatedRows[0].BarCode);
                    // SalePrice is the unit price |IGrossAmt| / |Qty|; e.g. an IGrossAmt of -100
                    // on a Qty of -1 gives 100.
                    updatedRows[0].SalePrice =
                        Math.Abs(ToDecimal(updatedRows[0].IGrossAmt)) / Math.Abs(ToDecimal(updatedRows[0].Qty));
                    // Discount basis P shows the factor with a percent sign, e.g. 10%; any other
                    // basis shows the currency symbol before the factor formatted with
                    // NumberFormatRate2Decimal.
                    if (updatedRows[0].IDiscountBasis == "P")
                        updatedRows[0].IDiscountDisplay = updatedRows[0].IDiscountFactor + "%";
                    else
                        updatedRows[0].IDiscountDisplay =
                            VeldeBex.AppContext.CurrencySymbol + updatedRows[0].IDiscountFactor.ToString(VeldeBex.AppContext.NumberFormatRate2Decimal);

                    updatedRows[0].ReturnMode = (int)POSBillItemCollection.POSBillReturnMode.Normal;

                    // Order links are cleared so the return line is not tied to the source line's
                    // order.
                    if (!updatedRows[0].IsPOSOrderIdNull())
                    {
                        updatedRows[0].SetPOSOrderIdNull();
                        updatedRows[0].SetPOSOrderItemIdNull();
                        updatedRows[0].SetOrderItemIdNull();
                    }
                }

                // The line is recomputed first, then the bill discount, then the bill total, since
                // the bill figures build on the updated line.
                ComputeReturnItemRow(_posBillItemSequence, qty, qty);
                ComputeBillLevelDiscount();
                ComputeBillLevelTotal();

                return _posBillItemSequence;
            }
        }

        /// <summary>
        /// Reads the Qty stored for one bill line through the data layer; a null Qty yields 0.00.
        /// </summary>
        private decimal GetReferenceBillItemPurchaseQty(int posbillItemId)
        {
            DataSet dsRefBillDtls = _DAL.GetPOSBillItems(null, new FilterCriteria("POSBillItemId = " + posbillItemId), null);

            return DBValueToCLRConverter.ToDecimal(dsRefBillDtls.Tables[0].Rows[0]["Qty"], 0.00M);
        }

        /// <summary>
        /// Returns sold quantity minus already returned quantity for a line; e.g. Qty 5 and RTQty 2
        /// give 3. An unknown id raises a localized error instead of returning 0.
        /// </summary>
        private decimal GetReferenceBillItemBalanceQty(int posbillItemId)
        {

            decimal refBillItemPurchaseQty = default;
            decimal refBillItemReturnQty = default;
            decimal balanceRefBillItemPurchaseQty = default;

            DataSet dsRefBillDtls = _DAL.GetPOSBillItems(null, new FilterCriteria("POSBillItemId = " + posbillItemId), null);

            if (dsRefBillDtls.Tables[0].Rows.Count == 0)
                throw new BLLException(String.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_POSBillItemId_Check"),
                    posbillItemId));

            refBillItemPurchaseQty = DBValueToCLRConverter.ToDecimal(dsRefBillDtls.Tables[0].Rows[0]["Qty"], 0.00M);
            refBillItemReturnQty = DBValueToCLRConverter.ToDecimal(dsRefBillDtls.Tables[0].Rows[0]["RTQty"], 0.00M);
            balanceRefBillItemPurchaseQty = refBillItemPurchaseQty - refBillItemReturnQty;

            return balanceRefBillItemPurchaseQty;
        }

        /// <summary>
        /// Sums Qty of lines in this bill that refer to the given source line and store; return
        /// lines are negative, so the absolute value is the quantity being returned here. Example:
        /// lines of -1 and -2 give 3. With no match Compute yields DBNull, which ToDecimal turns
        /// into 0.
        /// </summary>
        private decimal GetReturnedQtyInCurrentBill(int posbillItemId, string refBillCUID)
        {
            decimal totalReturnedQty = ToDecimal(_posBillItems.Compute("Sum(Qty)", "RefPOSBillItemId = " + posbillItemId +
                                                             " AND RefStoreCUID = '" + refBillCUID + "'"));
            return Math.Abs(totalReturnedQty);
        }

        /// <summary>
        /// Returns true when a scanned item needs a new bill line, or false with the existing line
        /// in matchedItemRow. Order lines match by POSOrderItemId; bill promotion get-items and
        /// items with AutoQtyPopup always get a new line; other items match on barcode and RSP
        /// among lines outside delivery slips and orders.
        /// </summary>
        private bool IsNewItem(NPOS.Types.ItemMaster.ItemInfo itemInfo, decimal RSP, int? orderItemId,
            bool isBillPromoGetItem, out POSBillItemCollection.POSBillItem matchedItemRow)
        {
            POSBillItemCollection.POSBillItem[] matchedItemRowCollection = null;
            matchedItemRow = null;

            if (orderItemId != null)
            {
                matchedItemRowCollection =
                    (POSBillItemCollection.POSBillItem[])
                        _posBillItems.Select("POSOrderItemId = " + orderItemId);

                // When several lines match, the first one is used.
                if (matchedItemRowCollection.Length > 0)
                {
                    matchedItemRow = matchedItemRowCollection[0];
                    return false;
                }
                return true;
            }
            else if (isBillPromoGetItem)
            {
                return true;
            }
            else if (itemInfo.AutoQtyPopup)
            {
                return true;
            }
            else
            {
                // In return mode only lines with ReturnMode = 1 match; in sale mode only
                // positive-quantity lines with ReturnMode = 0 match, so a sale never merges into a
                // return line.
                if (ReturnMode)
                    matchedItemRowCollection =
                         (POSBillItemCollection.POSBillItem[])
                             _posBillItems.Select("Barcode = '" + itemInfo.Barcode + "' and RSP = " + RSP + " and ReturnMode = 1 and DeliverySlipId is null and POSOrderId is null");
                else
                    matchedItemRowCollection =
                         (POSBillItemCollection.POSBillItem[])
                             _posBillItems.Select("Barcode = '" + itemInfo.Barcode + "' and RSP = " + RSP + " and Qty > 0 and ReturnMode = 0 and DeliverySlipId is null and POSOrderId is null");

                if (matchedItemRowCollection.Length > 0)
                {
                    matchedItemRow = matchedItemRowCollection[0];
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Runs before an item is added and throws on the first failing rule; it returns normally
        /// when every check passes. A null qty skips the quantity and sale factor checks, and the
        /// stock check then uses the item's SaleFactor.
        /// </summary>
        private void PerformCommonChecks(NPOS.Types.ItemMaster.ItemInfo itemInfo, decimal? qty, int? orderItemId)
        {
            string overridedNegativeStockMode = string.Empty;
            
            // TENDER mode terminals skip the session check; all other modes need an active
            // session.
            if (!(_currentTerminal.POSMode == Types.Terminal.POSMode.TENDER))
            {
                if (!_currentTerminal.CurrentSession.HasValue)
                    throw new BLLException("Currently no session is active. Please create a new session to proceed.");
            }

            // The barcode check runs before HasValue, so an empty barcode gets its own message.
            if (string.IsNullOrEmpty(itemInfo.Barcode))
                throw new BLLException(String.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_InvalidBarcodeNull")));

            // A given quantity must be greater than zero; 0 or -1 is refused.
            if (qty != null)
                if (qty.Value <= 0)
                    throw new BLLException("Invalid item quantity. Cannot add item.");

            //When policy AcceptSaleFactorMultipleQty is True; Batwise Sale factor check to be done
            if (Convert.ToBoolean(VeldeBex.Security.Business.PolicySettingReader.Read("AcceptSaleFactorMultipleQty")))
            {
                decimal itemSaleFactor = DBValueToCLRConverter.ToDecimal(itemInfo.SaleFactor, 0.00M);
                // Example: with a sale factor of 0.5, a quantity of 1.5 passes and 1.2 is refused
                // (remainder 0.2).
                if (qty != null && qty.Value % itemSaleFactor != 0)
                    throw new BLLException(String.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ItemQtyMultipleOfSalefactor"),itemSaleFactor));
            }
            
            if (!itemInfo.HasValue)
                throw new global::Common.Types.ItemScan.InvalidBarcodeException(
                    string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_InvalidBarcode"), itemInfo.Barcode));

            // In RETAIL mode selling needs the AllowSale right, but return mode skips that check.
            if (_currentTerminal.POSMode == Types.Terminal.POSMode.RETAIL)
            {
                if (!IsExecuteAllowed("AllowSale") && !ReturnMode)
                    throw new BLLException("Selling of item is not permitted from this terminal.");
            }

            if (_currentTerminal.POSMode == Types.Terminal.POSMode.RETAIL
                || _currentTerminal.POSMode == Types.Terminal.POSMode.MAXIMAL)
            {
                //Check for allow return for POS Mode - Retail and Maximal - start
                //When AdhocReturn is set to No return all the items as set in the item master feature.
                if (ReturnMode)
                {
                    //if item is marked for adhoc return (item-level policy), and AllowAdhocReturn policy says 'No' for POS - throw error.
                    if (itemInfo.POSReturnBehaviour == "P")
                    {
                        // Items with behaviour P can be returned ad hoc only when the
                        // AllowAdhocReturn policy is true. These return rules apply only in RETAIL
                        // and MAXIMAL modes.
                        if (!Convert.ToBoolean(VeldeBex.Security.Business.PolicySettingReader.Read("AllowAdhocReturn")))
                            throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_AdhocReturnCheck")));
                    }

                    //if item is marked for NO return (item-level policy), - throw error.
                    if (itemInfo.POSReturnBehaviour == "N")
                        throw new BLLException(String.Format("Return is not allowed for the item '{0}'.", itemInfo.Barcode));

                    //if item is marked for return only with original bill (item-level policy), whereas transaction is not
                    //derived from original bill, or if AllowAdhoc policy is not set to No - throw error.
                    if (itemInfo.POSReturnBehaviour == "R")
                    {
                        // Behaviour R is refused on this path regardless of policy, just as
                        // behaviour N is refused above.
                        throw new BLLException(String.Format("Adhoc return is not allowed for the item '{0}'.", itemInfo.Barcode));
                    }
                }
                //Check for allow return for POS Mode - Retail and Maximal - end
            }

            if (orderItemId != null)
            {
                // For order lines the remaining order quantity must be above zero; the requested
                // quantity is not compared with it here.
                decimal availableQty = _DAL.GetAvailableOrderQty((int)orderItemId);
                if (availableQty <= 0)
                    throw new BLLException(string.Format("Item qty is not available.", itemInfo.Barcode));
            }

            bool stockCountAllocated = _openJournalAssortments
					.IsStockCountingInProgress(itemInfo.ItemId);

            if (stockCountAllocated)
                throw new BLLException(string.Format("Stock counting is in progress for the item '{0}({1})', can not add.", itemInfo.Name, itemInfo.Barcode));

			//Check the stockqty if returnmode=false
            decimal stockQty = 0;
            // With no quantity given, the sale factor is the amount being sold.
            decimal enteredQuantity = qty==null ? itemInfo.SaleFactor :qty.Value;
			// Stock is checked only in sale mode and only for inventory items.
			if (!ReturnMode && itemInfo.IsInventoryItem)
				if (!IsStockQtyAvailable(itemInfo.ItemId, out stockQty))
                {
					// When stock is short, the item's negative stock mode decides: Stop refuses
					// only if stockQty is below the entered quantity, while Ignore and any other
					// value let the item through. Example: Stop with stock 2 and quantity 3
					// throws, and quantity 2 passes.
					overridedNegativeStockMode = DeriveNegativeStockMode(itemInfo);
                    if (overridedNegativeStockMode == "Stop")
                    {
                        if (stockQty < enteredQuantity)//Only then throw an error, to check whether multiples of qty is available in stock
                            throw new ItemInsufficientStockException(itemInfo.Barcode, stockQty, String.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockGeneric"), stockQty));
                    }
                    else if(overridedNegativeStockMode == "Ignore") 
                    {
                        // nothing else is needed, but to maintain uniformity, we are checking the override mode.
                    }
                }
        }
    }
}
