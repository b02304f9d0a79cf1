using VeldeBex.Security.Business;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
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
    /// POS order model (129). Those marked "not in the first commit" have no body to write from.
    /// </summary>
    public partial class InvoiceModel
    {
        private static NotSupportedException NotInFirstCommit(string member)
        {
            return new NotSupportedException("InvoiceModel." + member + " is not in the first commit.");
        }

        public void SetOperationMode(OperationModes mode)
        {
            _mode = mode;
        }

        public void SetDocumentSchemeForCurrentBill(int schemeId)
        {
            _billDocNumberGenerator.LoadScheme(schemeId);
        }

        public POSBillItemCollection.AvailablePOSDocSchemesDataTable GetAvailablePOSDocSchemes()
        {
            POSBillItemCollection.AvailablePOSDocSchemesDataTable schemes = new POSBillItemCollection.AvailablePOSDocSchemesDataTable();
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
            DataSet ds = _DAL.GetSalesPersonList(null, new FilterCriteria("IsExtinct = 0"), null);
            Utilities.BuildTypedDataTable(salesPersons, ds.Tables[0]);
            return salesPersons;
        }

        public bool IsSalesPersonAvailable()
        {
            return GetSalesPersons().Rows.Count > 0;
        }

        public bool IsSalesPersonTaggingMandatory()
        {
            // A missing policy value converts to false, which means tagging is optional.
            return Convert.ToBoolean(PolicySettingReader.Read("SalesPersonTaggingMandatory"));
        }

        public bool IsSalesPersonTaggingRequired()
        {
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
            DataSet ds = _DAL.GetPOSBillItems(null, new FilterCriteria("POSBillItemId = " + billItemId), null);
            using (BusinessCodeContext)
            {
                Utilities.BuildTypedDataTable(items, ds.Tables[0], true);
            }
            return items;
        }

        public bool IsCustomerTaggedToOriginalBill(int posBillId)
        {
            var dsBills = _DAL.GetBills(null, new FilterCriteria("POSBillId = " + posBillId), null);
            var customerId = DBValueToCLRConverter.ToString(dsBills.Tables[0].Rows[0]["CustomerId"], "");
            return !string.IsNullOrEmpty(customerId);
        }

        /// <summary>The quantity of the item (its id or barcode) already on the bill.</summary>
        public decimal GetTotalQtyofScannedItemInCurrentBill(string barcode)
        {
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
            ItemStockInfo stockInfo = ItemStockInfo.Get(barCode, _currentTerminal.StockPoint.StockPointId);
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

            DataRow[] filteredRows = item.ItemPrices.Select("Applicable = 1 and " + string.Format(item.ItemPrices.Locale, "EffectiveDate <= '{0:o}'", BillDate));
            if (filteredRows.Length == 0)
                return null;

            DataRow latestRow = filteredRows.OrderByDescending(r => r["EffectiveDate"]).First();
            if (filteredRows.Length == 1 || item.MultiPriceActionInPOS == "L")
            {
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
            DateTime entryDate = filteredRows.Max(r => (DateTime)r["EffectiveDate"]);
            filteredRows = filteredRows.Where(r => (DateTime)r["EffectiveDate"] == entryDate).ToArray();

            DataRow latestRow = filteredRows.First();
            if (filteredRows.Length == 1)
            {
                lastApplicableRSP = DBValueToCLRConverter.ToNullableDecimal(latestRow["RSP"]);
                lastApplicableMRP = DBValueToCLRConverter.ToNullableDecimal(latestRow["MRP"]);
            }
            return filteredRows.CopyToDataTable();
        }

        public void GetUDFCurrentValues(out Dictionary<string, string> udfCurrentStringValues, out Dictionary<string, int?> udfCurrentIntValues, out Dictionary<string, decimal?> udfCurrentDecimalValues, out Dictionary<string, DateTime?> udfCurrentDateTimeValues)
        {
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
            var dsUDF = _DAL.GetUDFInfo(null, new FilterCriteria("TableName = 'POSBill'"), null);
            return dsUDF.Tables[0].Rows.Count > 0;
        }

        public bool IsUDFEntryRequired()
        {
            var dsUDF = _DAL.GetUDFInfo(null, new FilterCriteria("TableName = 'POSBill' and IsMandatory = 1"), null);
            Dictionary<string, string> s; Dictionary<string, int?> n; Dictionary<string, decimal?> d; Dictionary<string, DateTime?> t;
            GetUDFCurrentValues(out s, out n, out d, out t);
            foreach (DataRow row in dsUDF.Tables[0].Rows)
            {
                string column = Convert.ToString(row["ColumnName"]).ToUpperInvariant();
                if (s.Any(kv => kv.Key.ToUpperInvariant() == column && string.IsNullOrEmpty(kv.Value))) return true;
                if (n.Any(kv => kv.Key == column && !kv.Value.HasValue)) return true;
                if (t.Any(kv => kv.Key == column && !kv.Value.HasValue)) return true;
            }
            return false;
        }

        public void AddItemByVoidDeliverySlip(DataTable dtItemList) { throw NotInFirstCommit("AddItemByVoidDeliverySlip"); }
        public void AddItemsByDeliverySlip(string deliverySlipNo, DeliverySlipOperations DSOperation) { throw NotInFirstCommit("AddItemsByDeliverySlip"); }
        public void AddItemsByDeliverySlipBeforeVoid(string deliverySlipNo, DeliverySlipOperations DSOperation) { throw NotInFirstCommit("AddItemsByDeliverySlipBeforeVoid"); }
        public void ApplyDiscountToDeliverySlipItems() { throw NotInFirstCommit("ApplyDiscountToDeliverySlipItems"); }
        public void SetDiscountApplicabilityToDeliverySlipItems() { throw NotInFirstCommit("SetDiscountApplicabilityToDeliverySlipItems"); }
        public bool CanDiscountDeliverySlip() { throw NotInFirstCommit("CanDiscountDeliverySlip"); }
        public bool CanVoidDeliverySlip(int deliverySlipId, out string failureReason) { throw NotInFirstCommit("CanVoidDeliverySlip"); }
        public void VoidDeliverySlip(int deliverySlipId, string reasonId, string remarks) { throw NotInFirstCommit("VoidDeliverySlip"); }
        public void IssueDeliverySlip(out int deliverySlipId, out string deliverySlipNo) { throw NotInFirstCommit("IssueDeliverySlip"); }
        public void UpdateDeliverySlipCollection(POSBillItemCollection.POSBillDeliverySlipsDataTable deliverySlipTable) { throw NotInFirstCommit("UpdateDeliverySlipCollection"); }
        public void AssignRedemptionToken(int tokenId, int posBillMOPId, bool copyMOP) { throw NotInFirstCommit("AssignRedemptionToken"); }
        public int RedeemPoints(decimal points, bool redemptionChecksPassed) { throw NotInFirstCommit("RedeemPoints"); }
        public decimal GetTokenValue(decimal points, out string failureReason) { throw NotInFirstCommit("GetTokenValue"); }
        public decimal GetCreditCardTenderValue(int posBillMOPId) { throw NotInFirstCommit("GetCreditCardTenderValue"); }
        public void TenderPendingAmount(int posBillMOPId) { throw NotInFirstCommit("TenderPendingAmount"); }
        public bool CanSearchCreditNoteFromList() { throw NotInFirstCommit("CanSearchCreditNoteFromList"); }
        public bool CanClearPromotions() { throw NotInFirstCommit("CanClearPromotions"); }
        public bool CanChangeSaleFactor(string barCode, decimal proposedQty, out string failureReason) { throw NotInFirstCommit("CanChangeSaleFactor"); }
        public bool CanEditItemQty(int itemSerial, bool isInEditMode, out string failureReason) { throw NotInFirstCommit("CanEditItemQty"); }
        public void UpdateItemQuantity(int itemSerial, decimal quantity, bool ignoreStock) { throw NotInFirstCommit("UpdateItemQuantity"); }
        public void UpdateItemPrice(int itemSerial, decimal price) { throw NotInFirstCommit("UpdateItemPrice"); }
        public void SwitchUser(string userName, string password) { throw NotInFirstCommit("SwitchUser"); }
        public bool IsPasswordExpired(string userName, string password) { throw NotInFirstCommit("IsPasswordExpired"); }
        public void VoidBill(int billId, string reasonId, string remarks) { throw NotInFirstCommit("VoidBill"); }
    }
}
