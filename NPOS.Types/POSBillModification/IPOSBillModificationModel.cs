/*
 * Declares a posted bill opened for modification: its header figures, customer, UDF values,
 * modifier details and three typed tables from POSModifiableBillCollection holding its items,
 * tenders and tender denominations. Item edits are addressed by an item serial number and tender
 * edits by a POSBillMOPId, the int key found in the POSBillMOPs rows. Balance and lock states come
 * back as the enums of this namespace. It also carries the IRootBusinessObject,
 * ISavableBusinessObject and IDisposable contracts, so callers dispose it when done with the bill.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types;
using NPOS.Types.GST;
using NPOS.Types.Customer;
using NPOS.Types.SalesPerson;
using NPOS.Types.Reason;
using NPOS.Types.Terminal;
using NPOS.Types.MyStore;

namespace NPOS.Types.POSBillModification
{
    /// <summary>
    /// A posted bill opened for modification (POSBillModificationModel).
    /// </summary>
    public interface IPOSBillModificationModel : IRootBusinessObject, ISavableBusinessObject, IDisposable
    {
        void AssignCustomer(CustomerInfo customerInfo, bool assignCustomerWithCard);
        void RemoveCustomer();
        /// <summary>
        /// C# requires failureReason to be assigned on every normal return, so after the call it
        /// holds a value, though that value may be null or empty; the bool says whether the check
        /// failed.
        /// </summary>
        bool IsPANNotProvidedToTaggedCustomer(CustomerInfo customer, out string failureReason);
        DataSet GetBillItems(int billId);
        DataSet GetBillMOPs(int billId);
        /// <summary>
        /// Items are picked by itemSerial here, not by POSBillItemId; the four item methods below
        /// take the same int serial.
        /// </summary>
        void AddItemSalesPerson(int itemSerial, int salesPersonId);
        void AddReturnItemReason(int itemSerial, int reasonId);
        void RemoveSalesPersonFromItem(int itemSerial);
        void RemoveReturnReasonFromItem(int itemSerial);
        /// <summary>
        /// Tenders are picked by POSBillMOPId, the int column of the same name in POSBillMOPs.
        /// </summary>
        void CopyMOP(int sourcePOSBillMOPId);
        void RemoveMOP(int POSBillMOPId);
        string GetMOPDetail(int posBillMOPId);
        void ClearMOPDenominations(int posBillMOPId);
        /// <summary>
        /// Takes a serialNo besides the tender id; POSBillMOPDenos rows carry both values as the
        /// int columns POSBillMOPId and SerialNo.
        /// </summary>
        void ClearMOPDenomination(int posBillMOPId, int serialNo);
        /// <summary>
        /// Fills four dictionaries keyed by string, one per value kind (string, int?, decimal?,
        /// DateTime?); SetUDFValues takes the same four shapes, so what one returns can be edited
        /// and passed to the other.
        /// </summary>
        void GetUDFCurrentValues(out Dictionary<string, string> udfCurrentStringValues, out Dictionary<string, int?> udfCurrentIntValues, out Dictionary<string, decimal?> udfCurrentDecimalValues, out Dictionary<string, DateTime?> udfCurrentDateTimeValues);
        void SetUDFValues(Dictionary<string, string> udfCurrentStringValues, Dictionary<string, int?> udfCurrentIntValues, Dictionary<string, decimal?> udfCurrentDecimalValues, Dictionary<string, DateTime?> udfCurrentDateTimeValues);
        bool IsUDFConfigured();
        bool IsMOPPluginIntegrated();
        bool IsAnyDeliverySlipTagged();
        /// <summary>
        /// Returns the typed POSBillItems table defined in POSModifiableBillCollection, the same
        /// type as the POSBillItems property.
        /// </summary>
        POSModifiableBillCollection.POSBillItemsDataTable GetBillByItems(int billItemId);
        bool IsCustomerTaggedToOriginalBill(int posBillId);
        void SetItemRemarks(int itemSerial, string itemRemarks);
        int GetReturnItemCount();
        bool IsSalesPersonTaggingRequired();
        bool IsSalesPersonTaggingMandatory();
        DataTable GetPOSSMSTasks(string EventShortName);
        DataTable GetPOSSMSTextAndRecipients(string query);
        /// <summary>
        /// The result type is POSBillModification.MOPEntryLockedReasons, the enum of this
        /// namespace, not the POS enum of the same name; Unlocked means the tender may be changed.
        /// </summary>
        MOPEntryLockedReasons IsMOPLocked(int posBillMOPId);
        int POSBillId { get; }
        string BillNo { get; }
        string GSTDocNo { get; }
        DateTime BillDate { get; }
        int TerminalId { get; }
        string TerminalName { get; }
        int SessionId { get; }
        int CashierId { get; }
        string CashierName { get; }
        CustomerInfo Customer { get; }
        decimal BillGross { get; }
        decimal BillDiscount { get; }
        decimal NetSale { get; }
        decimal RoundOffInBill { get; }
        decimal ExTaxAmt { get; }
        decimal NetPayable { get; }
        decimal DueAmount { get; }
        decimal PaidAmt { get; }
        decimal PromoAmt { get; }
        decimal ChangeRefundAmt { get; }
        POSModifiableBillCollection.POSBillItemsDataTable POSBillItems { get; }
        POSModifiableBillCollection.POSBillMOPsDataTable POSBillMOPs { get; }
        string PromoCode { get; }
        string PromotionClearStatus { get; }
        /// <summary>
        /// Resolves to POSBillModification.BalanceStatus, the enum of this namespace, not the one
        /// in NPOS.Types.POS.
        /// </summary>
        BalanceStatus BillBalanceStatus { get; }
        POSModifiableBillCollection.POSBillMOPDenosDataTable POSBillMOPDenos { get; }
        decimal? LPPointsEarned { get; }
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
        /// <summary>
        /// Remarks, MOPShortCode and the three modifier members are the settable ones; the other
        /// figures can only be read through this interface.
        /// </summary>
        string Remarks { get; set; }
        bool IsSettledBill { get; }
        bool IsCustomerNewlyAssigned { get; }
        bool IsEasyRewardsIntegrated { get; }
        string MOPShortCode { get; set; }
        TradeGroupInfo TradeGroup { get; }
        string GUID { get; }
        int ModifierId { get; set; }
        string ModifierName { get; set; }
        DateTime ModifiedOn { get; set; }
    }
}
