/*
 * Declares the contracts for a POS order being built or edited: adding, cancelling and removing
 * items by barcode, pricing an item as on a date, assigning customer, salesperson, reason, credit
 * note and document scheme, and reading and writing user-defined fields. IPOSOrderPOS adds nothing
 * to IPOSOrder, and IPOSOrderBackOffice adds only a nested name. Lines come back as the
 * POSOrderItemRow and CancelledOrderItemRow types that the using static of POSOrderItemCollection
 * brings in. IPOSOrderModelItem and IPOSOrderCancelledItem list the settable columns of an ordered
 * line and a cancelled line.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types;
using NPOS.Types.Customer;
using NPOS.Types.ItemMaster;
using static NPOS.Types.POSOrder.POSOrderItemCollection;

namespace NPOS.Types.POSOrder
{
    /// <summary>
    /// A POS order being taken or edited (POSOrderModel).
    /// </summary>
    public interface IPOSOrder : IRootBusinessObject, ISavableBusinessObject, ICreationTrackingTarget, IModificationTrackingTarget, IDisposable
    {
        /// <summary>
        /// The one-argument overload takes only the barcode; the other also takes a quantity and an
        /// ignoreStock flag, the same pair that UpdateQuantity takes.
        /// </summary>
        void AddItem(string barCode);
        void AddItem(string barCode, decimal quantity, bool ignoreStock);
        /// <summary>
        /// Both price lookups share one signature: a DataTable of prices as on the given date, plus
        /// a nullable RSP and MRP through the outs, so callers test HasValue before using either.
        /// </summary>
        DataTable GetApplicablePrices(ItemInfo item, out decimal? singleApplicableRSP, out decimal? singleApplicableMRP, DateTime pricesAsOnDate);
        DataTable GetApplicablePricesList(ItemInfo item, out decimal? singleApplicableRSP, out decimal? singleApplicableMRP, DateTime pricesAsOnDate);
        /// <summary>
        /// Unlike AddItem, a line to cancel is given its rate by the caller.
        /// </summary>
        void AddItemToCancel(string barCode, decimal quantity, decimal rate, bool ignoreStock);
        void RemoveItem(string itemId);
        void RemoveCancelItem(string itemId);
        /// <summary>
        /// A scheme is assigned by name here and by numeric id through
        /// SetDocumentSchemeForCurrentPOSOrder.
        /// </summary>
        void AssignDocNumberingScheme(string schemeName);
        void AssignCustomer(string customerId);
        decimal GetCustomerBalanceAmount();
        void CancelAllOrderItems();
        /// <summary>
        /// One line is picked by its order item id; AssignSalespersonToAll takes the same id and
        /// name pair but no line id.
        /// </summary>
        void AssignSalesperson(int orderItemId, int salesPersonId, string salesPersonName);
        void AssignSalespersonToAll(int salesPersonId, string salesPersonName);
        /// <summary>
        /// The cancelled line is passed as its DataRow, not by id.
        /// </summary>
        void AssignReason(DataRow rowCancelledItem, string reason);
        void AssignMultiPriceRate(string barcode, decimal rate);
        void AssignCreditNote(int depRefBillId);
        decimal GetDeliveredAmount();
        bool IsCNIMOPExists();
        void SetDocumentSchemeForCurrentPOSOrder(int schemeId);
        POSOrderItemRow FindItem(string barcode);
        void UpdateQuantity(string barCode, decimal quantity, bool ignoreStock);
        /// <summary>
        /// The quantity is nullable, and the stock point id comes back through the out.
        /// </summary>
        decimal? GetSavedQty(ItemInfo item, out int savedStockPointId);
        CancelledOrderItemRow FindCancelItem(string barcode);
        bool CanExecuteOperation(string appOperations);
        AvailableDocSchemesDataTable GetAvailableDocSchemes();
        /// <summary>
        /// The bool answer comes with a text through message.
        /// </summary>
        bool IsLocked(int POSOrderID, out string message);
        void ItemIdWiseDictionaryUpdation(string itemId,decimal selectedRSP);
        /// <summary>
        /// Besides the bool, this gives back the lowest and highest allowed edit rate and actualESP
        /// through outs.
        /// </summary>
        bool IsChangedItemRateValid(string itemid,decimal editRate,decimal Rate,decimal priceChangeLimit,out decimal editPriceLimitMin,out decimal editPriceLimitMax,out decimal actualESP);
        /// <summary>
        /// The four string-keyed dictionaries split values by type (text, nullable int, nullable
        /// decimal, nullable date), and SetUDFValues takes the same four shapes back.
        /// </summary>
        void GetUDFCurrentValues(out Dictionary<string, string> udfCurrentStringValues, out Dictionary<string, int?> udfCurrentIntValues, out Dictionary<string, decimal?> udfCurrentDecimalValues, out Dictionary<string, DateTime?> udfCurrentDateTimeValues);
        void SetUDFValues(Dictionary<string, string> udfCurrentStringValues, Dictionary<string, int?> udfCurrentIntValues, Dictionary<string, decimal?> udfCurrentDecimalValues, Dictionary<string, DateTime?> udfCurrentDateTimeValues);
        bool IsUDFConfigured();
        bool IsUDFEntryRequired();
        /// <summary>
        /// OrderId, OrderNo and CurrentDocNumberingScheme have no setter, while RefDocNo,
        /// RefDocDate, Customer and Remarks can be set directly.
        /// </summary>
        int OrderId { get; }
        string OrderNo { get; }
        string RefDocNo { get; set; }
        DateTime? RefDocDate { get; set; }
        string CurrentDocNumberingScheme { get; }
        CustomerInfo Customer { get; set; }
        string Remarks { get; set; }
        POSOrderItemDataTable POSOrderItems { get; }
        CancelledOrderItemDataTable CancelledOrderItems { get; }
        IssuedCreditNoteListDataTable IssuedCreditNotes { get; }
        /// <summary>
        /// The UDF values are read-only here, and SetUDFValues is the interface's only member that
        /// writes them.
        /// </summary>
        string UDF1 { get; }
        string UDF2 { get; }
        string UDF3 { get; }
        string UDF4 { get; }
        string UDF5 { get; }
        string UDF6 { get; }
        string UDF7 { get; }
        string UDF8 { get; }
        string UDF9 { get; }
        string UDF10 { get; }
        int? UDFNUM01 { get; }
        int? UDFNUM02 { get; }
        int? UDFNUM03 { get; }
        int? UDFNUM04 { get; }
        int? UDFNUM05 { get; }
        DateTime? UDFDATE01 { get; }
        DateTime? UDFDATE02 { get; }
        DateTime? UDFDATE03 { get; }
        DateTime? UDFDATE04 { get; }
        DateTime? UDFDATE05 { get; }
        int CreatorId { get; set; }
        DateTime CreatedOn { get; set; }
        int ModifierId { get; set; }
        DateTime ModifiedOn { get; set; }

        /// <summary>Operation name for CanExecuteOperation: adding a customer from the order.</summary>
        public static class AddCustomer
        {
        }

        /// <summary>Operation name for CanExecuteOperation: taking a deposit against the order.</summary>
        public static class Deposit
        {
        }
    }

    /// <summary>A POS order taken at the till (POSOrderPOS).</summary>
    public interface IPOSOrderPOS : IPOSOrder
    {
    }

    /// <summary>A POS order edited in the Back Office (POSOrderBackOffice).</summary>
    public interface IPOSOrderBackOffice : IPOSOrder
    {
        /// <summary>Operation name for CanExecuteOperation: reprinting an order.</summary>
        public static class Reprint
        {
        }
    }

    /// <summary>The editable columns of an ordered item (the POSOrderItems table).</summary>
    public interface IPOSOrderModelItem
    {
        /// <summary>
        /// Qty and Rate are decimal, so fractional quantities and rates are held exactly.
        /// </summary>
        decimal Qty { get; set; }
        decimal Rate { get; set; }
        DateTime DueDate { get; set; }
        string Remarks { get; set; }
        /// <summary>
        /// The salesperson is held both as a name and as an id, and the two are set separately.
        /// </summary>
        string Salesperson { get; set; }
        int SalespersonId { get; set; }
    }

    /// <summary>The editable columns of a cancelled item (the CancelledOrderItems table).</summary>
    public interface IPOSOrderCancelledItem
    {
        decimal CancelQty { get; set; }
        string Remarks { get; set; }
    }
}
