/*
 * Extends the invoice model with lookups and bill operations. Reference data (document schemes,
 * salespeople, redemption tokens, UDF setup) comes through _DAL and is copied into typed tables
 * with Utilities.BuildTypedDataTable. Bill state lives in the shared tables _posBillItems,
 * _posBillMOPs and _posBillDeliverySlips, where lines are found by SerialNo and payment lines by
 * POSBillMOPId. A delivery slip goes through GetDeliverySlipToAdd, which refuses missing or billed
 * slips, then AddDeliverySlipItem for each of its items, and its slip row is added last. Loyalty
 * redemption issues a token in RedeemPoints, with its value from GetTokenValue, and
 * AssignRedemptionToken then puts the token's reward on a RED payment line.
 */
using VeldeBex.Security.Business;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using IXLEDEX.Common;
using NPOS.Types.ItemMaster;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POS.Invoice.Business
{
    /// <summary>
    /// IInvoice members that the first commit declares and its callers (the billing screen, the
    /// validators, the loyalty resolvers) call, but that no piece of InvoiceModel holds; written
    /// from those callers and from the same members of the bill modification model (125) and the
    /// POS order model (129), the deposit and refund bill (026) and the data access's procedures.
    /// </summary>
    public partial class InvoiceModel
    {
        public void SetOperationMode(OperationModes mode)
        {
            _mode = mode;
        }

        /// <summary>
        /// Loads the scheme into the bill's number generator, so numbers generated later for this
        /// bill come from that scheme.
        /// </summary>
        public void SetDocumentSchemeForCurrentBill(int schemeId)
        {
            _billDocNumberGenerator.LoadScheme(schemeId);
        }

        public POSBillItemCollection.AvailablePOSDocSchemesDataTable GetAvailablePOSDocSchemes()
        {
            POSBillItemCollection.AvailablePOSDocSchemesDataTable schemes = new POSBillItemCollection.AvailablePOSDocSchemesDataTable();
            // Only the schemes of the current terminal are read; the raw first table is then
            // copied into the typed table.
            DataSet ds = _DAL.GetAvailablePOSDocSchemes(null, new FilterCriteria("TerminalId = " + _currentTerminal.TerminalId), null);
            Utilities.BuildTypedDataTable(schemes, ds.Tables[0]);
            return schemes;
        }

        public POSBillItemCollection.POSOrderItemsDataTable GetAvailableOrderItems(string itemId, string customerId)
        {
            return _DAL.GetAvailableOrderItems(itemId, customerId);
        }

        public POSBillItemCollection.RedemptionTokensDataTable GetRedemptionTokenList(FilterCriteria criteria)
        {
            POSBillItemCollection.RedemptionTokensDataTable tokens = new POSBillItemCollection.RedemptionTokensDataTable();
            Utilities.BuildTypedDataTable(tokens, _DAL.GetRedemptionTokenList(criteria).Tables[0]);
            return tokens;
        }

        public POSBillItemCollection.SalespersonsDataTable GetSalesPersons()
        {
            POSBillItemCollection.SalespersonsDataTable salesPersons = new POSBillItemCollection.SalespersonsDataTable();
            // Only salespeople whose IsExtinct flag is 0 are listed.
            DataSet ds = _DAL.GetSalesPersonList(null, new FilterCriteria("IsExtinct = 0"), null);
            Utilities.BuildTypedDataTable(salesPersons, ds.Tables[0]);
            return salesPersons;
        }

        public bool IsSalesPersonAvailable()
        {
            // Queries the data access on every call, since GetSalesPersons does not cache its
            // result.
            return GetSalesPersons().Rows.Count > 0;
        }

        public bool IsSalesPersonTaggingMandatory()
        {
            // A missing policy value converts to false, which means tagging is optional.
            return Convert.ToBoolean(PolicySettingReader.Read("SalesPersonTaggingMandatory"));
        }

        public bool IsSalesPersonTaggingRequired()
        {
            // Tagging is needed only when the policy makes it mandatory and at least one current
            // line has no salesperson. Select skips deleted rows by default, so removed lines do
            // not count.
            if (IsSalesPersonTaggingMandatory())
                return _posBillItems.Select("SalesPersonId is null").Length != 0;
            return false;
        }

        public DataSet GetPOSBillItemList(int POSBillId)
        {
            return _DAL.GetPOSBillItems(null, new FilterCriteria("POSBillId = " + POSBillId), null);
        }

        public POSBillItemCollection.POSBillItemDataTable GetBillItems(int billItemId)
        {
            POSBillItemCollection.POSBillItemDataTable items = new POSBillItemCollection.POSBillItemDataTable();
            // Reads the single item row by its POSBillItemId. An unknown id yields an empty typed
            // table, not an exception.
            DataSet ds = _DAL.GetPOSBillItems(null, new FilterCriteria("POSBillItemId = " + billItemId), null);
            // The typed table is filled inside BusinessCodeContext, as several typed-row writes in
            // this class are.
            using (BusinessCodeContext)
            {
                Utilities.BuildTypedDataTable(items, ds.Tables[0], true);
            }
            return items;
        }

        public bool IsCustomerTaggedToOriginalBill(int posBillId)
        {
            var dsBills = _DAL.GetBills(null, new FilterCriteria("POSBillId = " + posBillId), null);
            // Rows[0] assumes the bill exists. A null or DBNull CustomerId converts to an empty
            // string, which reports the bill as having no customer.
            var customerId = DBValueToCLRConverter.ToString(dsBills.Tables[0].Rows[0]["CustomerId"], "");
            return !string.IsNullOrEmpty(customerId);
        }

        /// <summary>The quantity of the item (its id or barcode) already on the bill.</summary>
        public decimal GetTotalQtyofScannedItemInCurrentBill(string barcode)
        {
            // The argument is matched against either ItemId or BarCode, so one call covers both.
            // Deleted rows are skipped, and negative return quantities reduce the sum, e.g. lines
            // of 3 and -1 give 2.
            return _posBillItems.Where(i => i.RowState != DataRowState.Deleted
                                            && ((!i.IsItemIdNull() && i.ItemId == barcode) || (!i.IsBarCodeNull() && i.BarCode == barcode)))
                                .Sum(i => i.Qty);
        }

        /// <summary>
        /// The item's stock at the till's stock point less what the bill already holds of it; true
        /// while some is left.
        /// </summary>
        public bool IsStockQtyAvailable(string barCode, out decimal availableQty)
        {
            // Stock is read for the terminal's own stock point, not for any other location.
            ItemStockInfo stockInfo = ItemStockInfo.Get(barCode, _currentTerminal.StockPoint.StockPointId);
            // The bill's quantity is taken as an absolute value, so a net negative total still
            // uses up stock. Example: stock 10 with 3 on the bill gives 7, which is true; with 10
            // on the bill it gives 0, which is false.
            availableQty = stockInfo.StockInHand - Math.Abs(GetTotalQtyofScannedItemInCurrentBill(barCode));
            return availableQty > 0;
        }

        public DataTable GetApplicablePrices(ItemInfo item, out decimal? singleApplicableRSP, out decimal? singleApplicableMRP)
        {
            singleApplicableRSP = null;
            singleApplicableMRP = null;

            if (string.IsNullOrEmpty(item.ItemId))
                throw new BLLException("Invalid ItemId supplied.");

            if (item.ItemPrices.Rows.Count == 0)
                return null;

            // Keeps the price rows flagged Applicable whose EffectiveDate is on or before
            // BillDate. The date is written in round-trip ("o") format, using the table's locale,
            // so the filter can compare it.
            DataRow[] filteredRows = item.ItemPrices.Select("Applicable = 1 and " + string.Format(item.ItemPrices.Locale, "EffectiveDate <= '{0:o}'", BillDate));
            if (filteredRows.Length == 0)
                return null;

            // Picks the newest applicable row. Its RSP and MRP are returned only when it is the
            // sole row, or when the item's MultiPriceActionInPOS is "L". Example: with two
            // applicable rows and "L", the newer row's prices come back; with any other setting
            // both outputs stay null and the caller gets both rows.
            DataRow latestRow = filteredRows.OrderByDescending(r => r["EffectiveDate"]).First();
            if (filteredRows.Length == 1 || item.MultiPriceActionInPOS == "L")
            {
                // DBNull prices become 0 here, unlike GetApplicablePricesList, which returns them
                // as null.
                singleApplicableRSP = DBValueToCLRConverter.ToDecimal(latestRow["RSP"], decimal.Zero);
                singleApplicableMRP = DBValueToCLRConverter.ToDecimal(latestRow["MRP"], decimal.Zero);
            }

            return filteredRows.CopyToDataTable();
        }

        public DataTable GetApplicablePricesList(ItemInfo item, out decimal? lastApplicableRSP, out decimal? lastApplicableMRP)
        {
            lastApplicableRSP = null;
            lastApplicableMRP = null;

            if (string.IsNullOrEmpty(item.ItemId))
                throw new BLLException("Invalid ItemId supplied.");

            if (item.ItemPrices.Rows.Count == 0)
                return null;

            DataRow[] filteredRows = item.ItemPrices.Select("Applicable = 1 and " + string.Format(item.ItemPrices.Locale, "EffectiveDate <= '{0:o}'", BillDate));
            if (filteredRows.Length == 0)
                return null;
            // Narrows the applicable rows to those sharing the latest EffectiveDate. Example: rows
            // at an older date and two rows at the newest date leave those two, so no single price
            // is reported and both rows are returned.
            DateTime entryDate = filteredRows.Max(r => (DateTime)r["EffectiveDate"]);
            filteredRows = filteredRows.Where(r => (DateTime)r["EffectiveDate"] == entryDate).ToArray();

            DataRow latestRow = filteredRows.First();
            if (filteredRows.Length == 1)
            {
                // A DBNull RSP or MRP stays null rather than zero.
                lastApplicableRSP = DBValueToCLRConverter.ToNullableDecimal(latestRow["RSP"]);
                lastApplicableMRP = DBValueToCLRConverter.ToNullableDecimal(latestRow["MRP"]);
            }
            return filteredRows.CopyToDataTable();
        }

        public void GetUDFCurrentValues(out Dictionary<string, string> udfCurrentStringValues, out Dictionary<string, int?> udfCurrentIntValues, out Dictionary<string, decimal?> udfCurrentDecimalValues, out Dictionary<string, DateTime?> udfCurrentDateTimeValues)
        {
            // Snapshots the bill's UDF properties under their column-style keys. SetUDFValues
            // reads back exactly these keys, so the two must stay in step.
            udfCurrentStringValues = new Dictionary<string, string>
            {
                { "UDFString1", UDF1 }, { "UDFString2", UDF2 }, { "UDFString3", UDF3 }, { "UDFString4", UDF4 }, { "UDFString5", UDF5 },
                { "UDFString6", UDF6 }, { "UDFString7", UDF7 }, { "UDFString8", UDF8 }, { "UDFString9", UDF9 }, { "UDFString10", UDF10 }
            };
            udfCurrentIntValues = new Dictionary<string, int?>
            {
                { "UDFNUM01", UDFNUM01 }, { "UDFNUM02", UDFNUM02 }, { "UDFNUM03", UDFNUM03 }, { "UDFNUM04", UDFNUM04 }, { "UDFNUM05", UDFNUM05 }
            };
            // No decimal UDFs exist on the bill, so this dictionary is always empty.
            udfCurrentDecimalValues = new Dictionary<string, decimal?>();
            udfCurrentDateTimeValues = new Dictionary<string, DateTime?>
            {
                { "UDFDATE01", UDFDATE01 }, { "UDFDATE02", UDFDATE02 }, { "UDFDATE03", UDFDATE03 }, { "UDFDATE04", UDFDATE04 }, { "UDFDATE05", UDFDATE05 }
            };
        }

        /// <summary>
        /// Every key written by GetUDFCurrentValues must be present, because the Dictionary indexer
        /// throws on a missing key. The decimal dictionary is accepted but never read.
        /// </summary>
        public void SetUDFValues(Dictionary<string, string> udfCurrentStringValues, Dictionary<string, int?> udfCurrentIntValues, Dictionary<string, decimal?> udfCurrentDecimalValues, Dictionary<string, DateTime?> udfCurrentDateTimeValues)
        {
            UDF1 = udfCurrentStringValues["UDFString1"];
            UDF2 = udfCurrentStringValues["UDFString2"];
            UDF3 = udfCurrentStringValues["UDFString3"];
            UDF4 = udfCurrentStringValues["UDFString4"];
            UDF5 = udfCurrentStringValues["UDFString5"];
            UDF6 = udfCurrentStringValues["UDFString6"];
            UDF7 = udfCurrentStringValues["UDFString7"];
            UDF8 = udfCurrentStringValues["UDFString8"];
            UDF9 = udfCurrentStringValues["UDFString9"];
            UDF10 = udfCurrentStringValues["UDFString10"];
            UDFNUM01 = udfCurrentIntValues["UDFNUM01"];
            UDFNUM02 = udfCurrentIntValues["UDFNUM02"];
            UDFNUM03 = udfCurrentIntValues["UDFNUM03"];
            UDFNUM04 = udfCurrentIntValues["UDFNUM04"];
            UDFNUM05 = udfCurrentIntValues["UDFNUM05"];
            UDFDATE01 = udfCurrentDateTimeValues["UDFDATE01"];
            UDFDATE02 = udfCurrentDateTimeValues["UDFDATE02"];
            UDFDATE03 = udfCurrentDateTimeValues["UDFDATE03"];
            UDFDATE04 = udfCurrentDateTimeValues["UDFDATE04"];
            UDFDATE05 = udfCurrentDateTimeValues["UDFDATE05"];
        }

        public bool IsUDFConfigured()
        {
            // Any UDF configured on the POSBill table, mandatory or not, counts.
            var dsUDF = _DAL.GetUDFInfo(null, new FilterCriteria("TableName = 'POSBill'"), null);
            return dsUDF.Tables[0].Rows.Count > 0;
        }

        public bool IsUDFEntryRequired()
        {
            // Only the mandatory UDFs on POSBill are checked against the bill's current values.
            var dsUDF = _DAL.GetUDFInfo(null, new FilterCriteria("TableName = 'POSBill' and IsMandatory = 1"), null);
            Dictionary<string, string> s; Dictionary<string, int?> n; Dictionary<string, decimal?> d; Dictionary<string, DateTime?> t;
            GetUDFCurrentValues(out s, out n, out d, out t);
            foreach (DataRow row in dsUDF.Tables[0].Rows)
            {
                // The configured column name is upper-cased before matching. String keys are
                // upper-cased too, so "UDFString3" matches "UDFSTRING3", while the numeric and
                // date keys are already upper case. Example: ColumnName "UDFNum02" with UDFNUM02
                // null returns true.
                string column = Convert.ToString(row["ColumnName"]).ToUpperInvariant();
                // An empty string counts as missing, like null. Decimal UDFs are not checked.
                if (s.Any(kv => kv.Key.ToUpperInvariant() == column && string.IsNullOrEmpty(kv.Value))) return true;
                if (n.Any(kv => kv.Key == column && !kv.Value.HasValue)) return true;
                if (t.Any(kv => kv.Key == column && !kv.Value.HasValue)) return true;
            }
            return false;
        }

        public bool CanSearchCreditNoteFromList()
        {
            // The permission check is delegated to IsExecuteAllowed with the CNListSearch action.
            return IsExecuteAllowed("CNListSearch");
        }

        public decimal GetCreditCardTenderValue(int posBillMOPId)
        {
            // The payment line must exist and be of type EDC; otherwise a BLLException is thrown,
            // not a zero.
            POSBillItemCollection.POSBillMOP[] mopRows = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (mopRows.Length == 0)
                throw new BLLException("Invalid mop id specified.");
            if (mopRows[0].MOPType != "EDC")
                throw new BLLException("Selected mode of payment is not of type credit card.");
            return mopRows[0].Tender;
        }

        /// <summary>The line's new quantity at its price, through UpdateItemQtyAndPrice.</summary>
        public void UpdateItemQuantity(int itemSerial, decimal quantity, bool ignoreStock)
        {
            // Keeps the line's current ESP, so only the quantity changes. Rows[0] assumes a line
            // with that serial exists.
            POSBillItemCollection.POSBillItem[] rows = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("SerialNo = " + itemSerial);
            UpdateItemQtyAndPrice(itemSerial, quantity, rows[0].ESP);
        }

        /// <summary>The line's new price at its quantity, through UpdateItemQtyAndPrice.</summary>
        public void UpdateItemPrice(int itemSerial, decimal price)
        {
            // Passes the absolute quantity, so a negative (return) line reaches
            // UpdateItemQtyAndPrice with its magnitude.
            POSBillItemCollection.POSBillItem[] rows = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("SerialNo = " + itemSerial);
            UpdateItemQtyAndPrice(itemSerial, Math.Abs(rows[0].Qty), price);
        }

        /// <summary>The items of a voided slip (its item rows) as plain lines of this bill.</summary>
        public void AddItemByVoidDeliverySlip(DataTable dtItemList)
        {
            // With no slip row passed, each item is added untagged, as an ordinary line.
            foreach (DataRow item in dtItemList.Rows)
                AddDeliverySlipItem(item, null);
        }

        /// <summary>
        /// Tags the slip (by its number) to this bill and adds its items as the bill's lines, each
        /// keeping the slip and slip item it came from. A slip already billed, or already on this
        /// bill, is refused.
        /// </summary>
        public void AddItemsByDeliverySlip(string deliverySlipNo, DeliverySlipOperations DSOperation)
        {
            // Refuses a slip that does not exist or is already billed, before anything is added.
            DataRow slip = GetDeliverySlipToAdd(deliverySlipNo);
            int deliverySlipId = DBValueToCLRConverter.ToInt(slip["DeliverySlipId"]);
            // A second scan of the same slip on this bill is refused before any of its items are
            // added.
            if (_posBillDeliverySlips.Select("DeliverySlipId = " + deliverySlipId).Length > 0)
                throw new BLLException(string.Format("Delivery slip '{0}' is already added to the current bill.", deliverySlipNo));

            DataSet items = _DAL.GetDeliverySlipItems(null, new FilterCriteria("DeliverySlipId = " + deliverySlipId), null);
            // Each item is added and tagged to the slip before the slip row exists, so the slip
            // row is written only after every AddItem call has returned.
            foreach (DataRow item in items.Tables[0].Rows)
                AddDeliverySlipItem(item, slip);

            using (BusinessCodeContext)
            {
                POSBillItemCollection.POSBillDeliverySlipsRow row = (POSBillItemCollection.POSBillDeliverySlipsRow)_posBillDeliverySlips.NewRow();
                row.DeliverySlipId = deliverySlipId;
                // Missing slip values fall back to the scanned number, the bill date, an empty
                // customer and a zero net amount.
                row.SlipNo = DBValueToCLRConverter.ToString(slip["SlipNo"], deliverySlipNo);
                row.SlipDate = DBValueToCLRConverter.ToDateTime(slip["SlipDate"], BillDate);
                row.CustomerId = DBValueToCLRConverter.ToString(slip["CustomerId"], "");
                row.DSNetAmt = DBValueToCLRConverter.ToDecimal(slip["DSNetAmt"], 0);
                _posBillDeliverySlips.Rows.Add(row);
            }
        }

        /// <summary>
        /// The slip's items as plain lines of this bill, before the slip is voided (the caller
        /// voids it next), so the slip itself is not tagged to the bill.
        /// </summary>
        public void AddItemsByDeliverySlipBeforeVoid(string deliverySlipNo, DeliverySlipOperations DSOperation)
        {
            DataRow slip = GetDeliverySlipToAdd(deliverySlipNo);
            // Only the items are added, through AddItemByVoidDeliverySlip, and no row goes into
            // _posBillDeliverySlips.
            DataSet items = _DAL.GetDeliverySlipItems(null, new FilterCriteria("DeliverySlipId = " + DBValueToCLRConverter.ToInt(slip["DeliverySlipId"])), null);
            AddItemByVoidDeliverySlip(items.Tables[0]);
        }

        private DataRow GetDeliverySlipToAdd(string deliverySlipNo)
        {
            // Single quotes in the number are doubled so that it stays one string literal in the
            // filter. A null number is searched as an empty string.
            DataSet slips = _DAL.GetDeliverySlips(null, new FilterCriteria("SlipNo = '" + (deliverySlipNo ?? string.Empty).Replace("'", "''") + "'"), null);
            if (slips.Tables[0].Rows.Count == 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_SelectedDeliverySlipNotExist"), deliverySlipNo));
            DataRow slip = slips.Tables[0].Rows[0];
            // A slip with any POSBillId is taken as billed and refused.
            if (DBValueToCLRConverter.ToNullableInt(slip["POSBillId"]).HasValue)
                throw new BLLException(string.Format("Delivery slip '{0}' is already billed.", deliverySlipNo));
            return slip;
        }

        /// <summary>One slip item as a line of the bill at the slip's price; slip null: a plain line.</summary>
        private void AddDeliverySlipItem(DataRow item, DataRow slip)
        {
            string vfdOutput;
            ItemInfo itemInfo = ItemInfo.Get(DBValueToCLRConverter.ToString(item["ItemId"], ""));
            decimal? rsp = DBValueToCLRConverter.ToNullableDecimal(item["RSP"]);
            // ESP falls back to RSP when the slip item has none, and the quantity is made
            // positive. Example: RSP 200 with a null ESP sells at 200.
            int serialNo = AddItem(itemInfo, DBValueToCLRConverter.ToNullableDecimal(item["MRP"]), rsp,
                DBValueToCLRConverter.ToNullableDecimal(item["ESP"]) ?? rsp, Math.Abs(DBValueToCLRConverter.ToDecimal(item["Qty"], 0)), out vfdOutput, null);
            if (slip == null)
                return;
            // AddItem returns the new line's serial, which is used here to find the line and tag
            // it with the slip and slip item ids.
            POSBillItemCollection.POSBillItem[] rows = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("SerialNo = " + serialNo);
            using (BusinessCodeContext)
            {
                rows[0].DeliverySlipId = DBValueToCLRConverter.ToInt(slip["DeliverySlipId"]);
                rows[0].DeliverySlipItemId = DBValueToCLRConverter.ToInt(item["DeliverySlipItemId"]);
            }
        }

        /// <summary>A tagged slip's discount (DiscountId, DiscountFactor) on each of its items.</summary>
        public void ApplyDiscountToDeliverySlipItems()
        {
            foreach (POSBillItemCollection.POSBillDeliverySlipsRow slip in _posBillDeliverySlips.Rows)
            {
                // Slips without a DiscountId leave their items untouched. A null DiscountFactor is
                // passed as 0.
                if (slip.IsNull("DiscountId"))
                    continue;
                foreach (POSBillItemCollection.POSBillItem item in _posBillItems.Select("DeliverySlipId = " + slip.DeliverySlipId))
                    DiscountItem(slip.DiscountId.ToString(), item.SerialNo, slip.IsNull("DiscountFactor") ? 0 : slip.DiscountFactor);
            }
        }

        /// <summary>Items of a slip that carries its own discount take no bill discount.</summary>
        public void SetDiscountApplicabilityToDeliverySlipItems()
        {
            using (BusinessCodeContext)
            {
                foreach (POSBillItemCollection.POSBillDeliverySlipsRow slip in _posBillDeliverySlips.Rows)
                    foreach (POSBillItemCollection.POSBillItem item in _posBillItems.Select("DeliverySlipId = " + slip.DeliverySlipId))
                        item.IsBillDiscountApplicable = slip.IsNull("DiscountId") ? 1 : 0;
            }
            // The bill discount is recomputed and then the total, because the flags just changed
            // which lines take the bill discount.
            ComputeBillLevelDiscount();
            ComputeBillLevelTotal();
        }

        /// <summary>A slip's items are discounted item by item (DiscountItem), under its policy.</summary>
        public bool CanDiscountDeliverySlip()
        {
            // Unlike the other checks, this reads only the item-level discounting policy and does
            // not look at the slip.
            return Convert.ToBoolean(PolicySettingReader.Read("AllowItemLevelDiscounting"));
        }

        /// <summary>A slip can be voided while it exists and is neither billed nor on a held bill.</summary>
        public bool CanVoidDeliverySlip(int deliverySlipId, out string failureReason)
        {
            failureReason = string.Empty;
            DataSet slips = _DAL.GetDeliverySlips(null, new FilterCriteria("DeliverySlipId = " + deliverySlipId), null);
            if (slips.Tables[0].Rows.Count == 0)
            {
                // When the slip is not found, the message carries its id, since there is no slip
                // number to show.
                failureReason = string.Format(AppContext.ResourceManager.GetString("Invoice_SelectedDeliverySlipNotExist"), deliverySlipId);
                return false;
            }
            DataRow slip = slips.Tables[0].Rows[0];
            string slipNo = DBValueToCLRConverter.ToString(slip["SlipNo"], "");
            // A billed slip is refused before a held one. If both ids are set, the billed reason
            // is reported.
            if (DBValueToCLRConverter.ToNullableInt(slip["POSBillId"]).HasValue)
            {
                failureReason = string.Format("Delivery slip '{0}' is already billed. Cannot void it.", slipNo);
                return false;
            }
            if (DBValueToCLRConverter.ToNullableInt(slip["POSBillHoldId"]).HasValue)
            {
                failureReason = string.Format("Delivery slip '{0}' is tagged to a held bill. Cannot void it.", slipNo);
                return false;
            }
            return true;
        }

        /// <summary>The slip into its void tables, its stock back and the slip deleted (InvoiceDataAccess.VoidDeliverySlip).</summary>
        public void VoidDeliverySlip(int deliverySlipId, string reasonId, string remarks)
        {
            // The void time is the machine's current time, and the user is the one logged into the
            // application context.
            _DAL.VoidDeliverySlip(deliverySlipId, reasonId, remarks, DateTime.Now, ((VeldeBex.Security.BusinessUserBase)AppContext.User).UserId.ToInt());
        }

        /// <summary>
        /// Saves the bill's lines as a delivery slip of this delivery slip till (numbered by its
        /// delivery slip scheme from its id, as a bill is) and takes their stock out.
        /// </summary>
        public void IssueDeliverySlip(out int deliverySlipId, out string deliverySlipNo)
        {
            // A bill with no lines cannot be issued as a slip.
            if (POSBillItems.Rows.Count == 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")));

            // A pseudo number is used to save the slip, because the real number is generated from
            // the scheme only once the slip's id exists.
            deliverySlipNo = _deliverySlipDocNumberGenerator.GeneratePseudoNumber();
            deliverySlipId = _DAL.SaveAsDeliverySlip(deliverySlipNo, BillDate, _currentTerminal.TerminalId, _currentTerminal.StockPoint.StockPointId,
                Remarks, NoOfPrints, MRPAmt, BasicAmt, PromoAmt, GrossAmt, IDiscountAmt, NetAmt, PromotionClearMode, ExTaxAmt,
                ((VeldeBex.Security.BusinessUserBase)AppContext.User).UserId.ToInt(), AppContext.CurrentDate, POSBillItems,
                _deliverySlipDocNumberGenerator.SchemeId, Customer.CustomerId);
            // The saved slip's number is replaced with the scheme's next number for that id, and
            // the generator cache is cleared afterwards.
            deliverySlipNo = _deliverySlipDocNumberGenerator.GenerateNextNumber("DeliverySlip", "SlipNo", "Id", BillDate, deliverySlipId);
            IXLEDEX.DocNumbering.Business.DocNumberGenerator.ClearAllDocNumberCache(_docgenerator);

            DataTable errorItems, nonInventoryItems;
            // Stock is posted as a DELIVERYSLIP entry under the final number. A failed post is
            // raised as a BLLException.
            if (!IXLEDEX.Inventory.Business.InventoryPostModel.Post(NPOS.Types.Inventory.StockEntryTypes.DELIVERYSLIP, deliverySlipId, deliverySlipNo, BillDate, out errorItems, out nonInventoryItems))
                throw new BLLException(AppContext.ResourceManager.GetString("Invoice_InventoryPostingFailed"));
            // The bill's applicable promotions are cleared once the slip is issued.
            this._applicablePromosInBill.Clear();
        }

        /// <summary>The slips' discount columns as the caller set them, on the bill's tagged slips.</summary>
        public void UpdateDeliverySlipCollection(POSBillItemCollection.POSBillDeliverySlipsDataTable deliverySlipTable)
        {
            using (BusinessCodeContext)
            {
                foreach (POSBillItemCollection.POSBillDeliverySlipsRow source in deliverySlipTable.Rows)
                {
                    // Rows for slips that are not on this bill are skipped. Only the four discount
                    // columns are copied; the slip number, date, customer and amount stay as they
                    // were.
                    DataRow[] rows = _posBillDeliverySlips.Select("DeliverySlipId = " + source.DeliverySlipId);
                    if (rows.Length == 0)
                        continue;
                    foreach (string column in new[] { "DiscountId", "DiscountName", "DiscountType", "DiscountFactor" })
                        rows[0][column] = source[column];
                }
            }
        }

        /// <summary>
        /// The token's reward on a redemption (RED) payment line of this bill, as the deposit and
        /// refund bill (026) does it: copyMOP takes an empty RED line or a copy of the last one.
        /// </summary>
        public void AssignRedemptionToken(int tokenId, int posBillMOPId, bool copyMOP)
        {
            // The checks run in order: a valid id, a tagged card with a point benefit, a
            // redemption MOP, an existing token, a token not yet received, a token not already on
            // this bill, and a matching card number. The first failure throws.
            if (tokenId <= 0)
                throw new BLLException("Invalid token");
            if (!Customer.Card.HasValue)
                throw new BLLException("Redemption token cannot be adjusted when no loyalty member is tagged to this bill.");
            if (!Customer.Card.PointBenefit.HasValue)
                throw new BLLException(string.Format("Selected card {0} does not have any point benefit attached. Cannot adjust redemption token.", Customer.Card.CardNo));
            if (_DAL.CheckIfRedemptionTokenExists().Tables[0].Rows.Count == 0)
                throw new BLLException("No redemption type mop found.");

            DataSet token = _DAL.GetRedemptionTokenList(new FilterCriteria("LPRedemptionTokenId = " + tokenId));
            if (token.Tables[0].Rows.Count == 0)
                throw new BLLException("Token does not exist.");
            DataRow tokenRow = token.Tables[0].Rows[0];
            string cardNo = DBValueToCLRConverter.ToString(tokenRow["CardNo"], "");
            if (DBValueToCLRConverter.ToInt(tokenRow["IsReceived"], 0) != 0)
                throw new BLLException(string.Format("This token has already been adjusted in bill {0}.", DBValueToCLRConverter.ToString(tokenRow["ReceivePOSBillNo"], "")));
            if (_posBillMOPs.Select("LPRedemptionTokenId = " + tokenId).Length > 0)
                throw new BLLException("This redemption token has already been adjusted in current bill.");
            if (Customer.Card.CardNo != cardNo)
                throw new BLLException(string.Format("Redemption token id '{0}' was issued against card number '{1}'. Cannot adjust with the bill of '{2}'.", tokenId, cardNo, Customer.Card.CardNo));

            string tokenNo = DBValueToCLRConverter.ToString(tokenRow["TokenNo"], "");
            if (copyMOP)
            {
                // With copyMOP, an empty RED line (tender 0) is reused. If there is none, the
                // newest RED line (highest POSBillMOPId) is copied with CopyMOP and the search is
                // repeated.
                POSBillItemCollection.POSBillMOP[] empty = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("MOPType = 'RED' and Tender = 0");
                if (empty.Length == 0)
                {
                    DataRow[] red = _posBillMOPs.Select("MOPType = 'RED'", "POSBillMOPId desc");
                    CopyMOP(DBValueToCLRConverter.ToInt(red[0]["POSBillMOPId"], 0));
                    empty = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("MOPType = 'RED' and Tender = 0");
                }
                posBillMOPId = empty.Length > 0 ? empty[0].POSBillMOPId : 0;
            }
            // A zero or negative id, including the 0 left when no empty RED line was found, is
            // refused.
            if (!(posBillMOPId > 0))
                throw new BLLException("No valid redemption token type payment mode found for adjusting token.");

            POSBillItemCollection.POSBillMOP[] mopRows = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            // An id that matches no payment line returns without any change or error.
            if (mopRows.Length == 0)
                return;
            // The token fields are written under BypassAuthorizationChecks. The tender becomes the
            // token's RewardAmount (0 when DBNull), and the token's DataVersion is stored with the
            // line.
            using (BypassAuthorizationChecks)
            {
                mopRows[0].LPRedemptionTokenId = tokenId;
                mopRows[0].Tender = DBValueToCLRConverter.ToDecimal(tokenRow["RewardAmount"], decimal.Zero);
                mopRows[0].Detail = "Token no.: " + tokenNo;
                mopRows[0].LPRedemptionTokenNo = tokenNo;
                mopRows[0].LPRedemptionTokenMemberCardNo = Customer.Card.CardNo;
                mopRows[0].POSBillRedemptionTokenDataVersion = DBValueToCLRConverter.ToInt64(tokenRow["DataVersion"], 0);
            }
        }

        /// <summary>
        /// Redeems the card's points in the web database and issues a token of their value (store
        /// CUID / sequence), as the deposit and refund bill (026) does; returns the token's id.
        /// </summary>
        public int RedeemPoints(decimal points, bool redemptionChecksPassed)
        {
            string failureReason = string.Empty;
            // Checks can be skipped by a caller that already ran CanRedeemPoints. Otherwise its
            // failure reason is thrown.
            if (!redemptionChecksPassed && !CanRedeemPoints(true, points, out failureReason))
                throw new BLLException(failureReason);

            // A value problem is reported through failureReason, not by the return value. A zero
            // value with no reason still goes on to issue a token.
            decimal value = GetTokenValue(points, out failureReason);
            if (!string.IsNullOrEmpty(failureReason))
                throw new BLLException(failureReason);
            try
            {
                // The web update happens before the local token is created. If it fails, its
                // message is wrapped in a BLLException and no token is made.
                _DAL.UpdateRedemptionInWeb(Customer.Card.CardNo, points);
            }
            catch (Exception ex)
            {
                throw new BLLException(string.Format("Could not update redemption information in web. Redemption will not be possible.\n\nError:\n\n{0}", ex.Message));
            }

            DataSet lastSeq = _DAL.GetLastTokenSequence();
            // The next sequence is the last one plus 1 (DBNull counts as 0), padded to six digits
            // after the store CUID. Example: last 41 gives "CUID/000042", with CUID being the
            // store's value.
            int nextSeq = DBValueToCLRConverter.ToInt(lastSeq.Tables[0].Rows[0]["LastSeq"], 0) + 1;
            string tokenNo = _storeInfo.CUID + "/" + nextSeq.ToString().PadLeft(6, '0');
            return _DAL.GenerateToken(tokenNo, DateTime.Now, Customer.Card.CardNo, Customer.Card.PointBenefit.LPCardBenefitDetailId, points, value);
        }

        /// <summary>
        /// The points' value: whole redemption steps of the card's point benefit times its
        /// reward, or what the CustomCRMRedeemer policy's redeemer gives.
        /// </summary>
        public decimal GetTokenValue(decimal points, out string failureReason)
        {
            failureReason = string.Empty;
            string customRedeemer = DBValueToCLRConverter.ToString(PolicySettingReader.Read("CustomCRMRedeemer"), "");
            if (!string.IsNullOrEmpty(customRedeemer))
            {
                // The policy value must name a type that Type.GetType can load; that type is
                // created and cast to ILoyaltyPointsRedeemer. A name that cannot be loaded throws.
                Type type = Type.GetType(customRedeemer);
                if (type == null)
                    throw new BLLException("Redeeming of loyalty points is not possible due to configuration problem. Please contact Head Office.");
                return ((IXLEDEX.SharedBusiness.Business.ILoyaltyPointsRedeemer)Activator.CreateInstance(type)).RedeemPoints(points, out failureReason);
            }

            decimal step = Customer.Card.PointBenefit.PointRedeem;
            // A zero PointRedeem step gives a value of 0 with no failure reason.
            if (step == decimal.Zero)
                return decimal.Zero;
            if (points % step != decimal.Zero)
            {
                failureReason = string.Format("Please enter points in multiples of {0}.", step);
                return decimal.Zero;
            }
            // Example: step 100 with reward 10 turns 300 points into 3 × 10 = 30, while 250 points
            // fails the multiple check above and returns 0.
            return Math.Truncate(points / step) * Customer.Card.PointBenefit.AmountReward;
        }

        /// <summary>
        /// What the bill still wants (DueAmount) added to the payment line's tender, in the line's
        /// currency (a foreign tender is taken at its ForexRate).
        /// </summary>
        public void TenderPendingAmount(int posBillMOPId)
        {
            POSBillItemCollection.POSBillMOP[] mopRows = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (mopRows.Length == 0)
                throw new BLLException("Invalid mop id specified.");
            // Nothing is added once the bill is fully paid or overpaid.
            if (DueAmount <= 0)
                return;
            // The due amount is divided by a positive ForexRate to get the line's currency;
            // otherwise it is added as is. Example: due 150 at rate 75 adds 2 to the tender.
            mopRows[0].Tender = mopRows[0].Tender + (mopRows[0].ForexRate > 0.00M ? DueAmount / mopRows[0].ForexRate : DueAmount);
        }

        public bool CanClearPromotions()
        {
            return IsExecuteAllowed("POSPromotionClear");
        }

        /// <summary>
        /// Under the policy AcceptSaleFactorMultipleQty the quantity must be a multiple of the
        /// item's sale factor (as AddItem and UpdateItemQtyAndPrice require).
        /// </summary>
        public bool CanChangeSaleFactor(string barCode, decimal proposedQty, out string failureReason)
        {
            failureReason = string.Empty;
            // With the policy off, or a missing value that converts to false, any quantity passes.
            if (!Convert.ToBoolean(PolicySettingReader.Read("AcceptSaleFactorMultipleQty")))
                return true;
            ItemInfo item = ItemInfo.Get(barCode);
            decimal saleFactor = DBValueToCLRConverter.ToDecimal(item.SaleFactor, 0.00M);
            // A sale factor of 0 (or null) puts no limit on quantity. Example: factor 6 accepts 12
            // and refuses 10.
            if (saleFactor != 0 && proposedQty % saleFactor != 0)
            {
                failureReason = string.Format(AppContext.ResourceManager.GetString("Invoice_ItemQtyMultipleOfSalefactor"), saleFactor);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A line's quantity is fixed (in edit mode) when it came from a delivery slip or is a
        /// return against a bill, as its price is (CanEditPrice).
        /// </summary>
        public bool CanEditItemQty(int itemSerial, bool isInEditMode, out string failureReason)
        {
            failureReason = string.Empty;
            // Outside edit mode the quantity can always be edited.
            if (!isInEditMode)
                return true;
            POSBillItemCollection.POSBillItem[] rows = (POSBillItemCollection.POSBillItem[])POSBillItems.Select("SerialNo =" + itemSerial);
            // An unknown serial returns false with an empty failure reason.
            if (rows.Length == 0)
                return false;
            if (!rows[0].IsDeliverySlipIdNull())
            {
                failureReason = "Quantity of delivery slip item cannot be edited.";
                return false;
            }
            if (!rows[0].IsRefPOSBillItemIdNull())
            {
                failureReason = string.Format("Item having barcode '{0}' is a return-against-bill item. Cannot edit item quantity.", rows[0].BarCode);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Logs the given user in for the actions that follow (the login user's are kept, so
        /// SwitchToLoginUser goes back) and reports it through UserSwitched.
        /// </summary>
        public void SwitchUser(string userName, string password)
        {
            IXLEDEX.Security.Business.NPOSUser nposUser = new IXLEDEX.Security.Business.NPOSUser();
            // The new credentials are used to log in before any state changes.
            nposUser.Login(userName, password);
            // The given name and password are kept in the two fields before the switch is
            // announced.
            _previousUserName = userName;
            _previousUserPassword = password;
            OnUserSwitched(this, nposUser.UserId.Value, nposUser.Name);
            // Every line is recomputed after the switch, because the per-line computation may
            // depend on the acting user.
            foreach (POSBillItemCollection.POSBillItem row in _posBillItems)
                ComputeItemRow(row.SerialNo);
        }

        /// <summary>True when the user's login is refused because the password has expired.</summary>
        public bool IsPasswordExpired(string userName, string password)
        {
            // Single quotes in the name are doubled for the filter. An unknown user is reported as
            // not expired.
            DataSet user = _DAL.GetUserInfo(null, new FilterCriteria("UserName = '" + (userName ?? string.Empty).Replace("'", "''") + "'"), null);
            if (user.Tables[0].Rows.Count == 0)
                return false;
            VeldeBex.Security.IEncryptionProvider encryptionProvider = VeldeBex.Unity.Instance.Resolve<VeldeBex.Security.IEncryptionProvider>();
            // LastPasswordChangedOn is stored encrypted, so it is decrypted with the resolved
            // IEncryptionProvider before the expiry check. The check's message is discarded.
            string lastChangedOn = encryptionProvider.Decrypt(DBValueToCLRConverter.ToString(user.Tables[0].Rows[0]["LastPasswordChangedOn"], string.Empty));
            string message;
            return AppUserModel.IspasswordExpired(DBValueToCLRConverter.ToInt(user.Tables[0].Rows[0]["UserId"], 0), lastChangedOn, out message);
        }

        /// <summary>
        /// Voids a saved bill: the bill, its items, payments and reprints go into the void tables
        /// with the reason, its stock comes back and the bill is deleted
        /// (InvoiceDataAccess.SaveAsVoidBill).
        /// </summary>
        public void VoidBill(int billId, string reasonId, string remarks)
        {
            // One filter serves the header, items, payments and reprint audit, so all four are
            // read for the same bill.
            FilterCriteria byBill = new FilterCriteria("POSBillId = " + billId);
            DataSet bill = _DAL.GetInvoice(null, byBill, null);
            if (bill.Tables[0].Rows.Count == 0)
                throw new BLLException(string.Format("Specified bill no. '{0}' not found.", billId));
            DataRow header = bill.Tables[0].Rows[0];
            // The header's GUID and the owner and counterparty GSTIN values (null when DBNull) are
            // passed through with the store CUID. The void is stamped with the current time and
            // the context user.
            _DAL.SaveAsVoidBill(billId, bill, _DAL.GetPOSBillItems(null, byBill, null), _DAL.GetPOSBillMOP(null, byBill, null),
                _DAL.GetPOSBillReprintAudit(null, byBill, null), reasonId, remarks, DateTime.Now,
                ((VeldeBex.Security.BusinessUserBase)AppContext.User).UserId.ToInt(), false, null, null,
                DBValueToCLRConverter.ToString(header["GUID"], null), DBValueToCLRConverter.ToString(header["OwnerGSTINNo"], null),
                DBValueToCLRConverter.ToString(header["OwnerGSTINStateCode"], null), DBValueToCLRConverter.ToString(header["CpGSTINNo"], null),
                DBValueToCLRConverter.ToString(header["CpGSTStateCode"], null), _storeInfo.CUID);
        }
    }
}
