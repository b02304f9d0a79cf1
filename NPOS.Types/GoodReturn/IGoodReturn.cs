/*
 * Declares the contract for a goods return document: header values, item, charge, summary and
 * packet tables, tax and e-way bill details, and user-defined fields, plus the operations that
 * change or post it. It extends root, savable and creation and modification tracking interfaces
 * and IDisposable, so whoever owns an instance should dispose it. Check methods return a Boolean
 * and explain a refusal through an out string, so callers can ask CanPost, CanAdd or CanAddPacket
 * before calling Post or AddPacket. Table types come from GRTCollection, imported with using
 * static so its nested types need no qualifier.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using VeldeBex.Types.Security;
using static NPOS.Types.GoodReturn.GRTCollection;
using NPOS.Types.DocNumbering;
using NPOS.Types.ItemMaster;
using NPOS.Types.LocalVAT;
using NPOS.Types.Reason;
using NPOS.Types.GST;
using NPOS.Types.MyStore;
using NPOS.Types.StockPoint;
using NPOS.Types.Terminal;
using NPOS.Types.Charge;
using NPOS.Types.Security;

namespace NPOS.Types.GoodReturn
{
    /// <summary>
    /// Implemented by GoodReturnModel.
    /// </summary>
    public interface IGoodReturn : IRootBusinessObject, ISavableBusinessObject, ICreationTrackingTarget, IModificationTrackingTarget, IDisposable
    {
        void AssignReplenishmentSource(String replenishmentSourceId, Boolean overrideCharges);
        void AssignReason(int reasonId);
        void AssignDocNumberingScheme(String schemeId);
        void AddCharge(String chargeId, String mode);
        void AddPacket(Int32 packetId, String storeReplnSourceId);
        void RemovePacket(Int32 packetId);
        void RemoveCharge(String chargeId);
        Boolean IsInSameTaxGroup(String replenishmentSourceId1, String replenishmentSourceId2);
        /// <summary>
        /// Because failureReason is an out parameter, C# makes every implementation assign it on
        /// each return path, so the caller always gets a value, even when the method returns true.
        /// </summary>
        Boolean CanPost(out String failureReason);
        /// <summary>
        /// Both tables are out parameters and so are assigned on every path; going by their names,
        /// they separate items that could not be posted from items outside inventory.
        /// </summary>
        bool Post(out DataTable errorItems, out DataTable nonInventoryItems);
        Boolean CanAddCharges();
        Boolean CanAdd(out String reason);
        Boolean IsSettlementThresholdCrossed(out String reason);
        GRTPacketsDataTable GetAvailablePackets();
        /// <summary>
        /// A packet is identified by its Int32 id together with a store replenishment source id,
        /// the same pair AddPacket takes; dstPacket returns the packet's data along with the
        /// verdict, so one call both checks and fetches.
        /// </summary>
        Boolean CanAddPacket(Int32 packetId, string storeReplnSourceId, out String failureReason, out DataSet dstPacket);
        Boolean IsLocked(String signature, out String message);
        Boolean IsGRTDateSettled();
        /// <summary>
        /// Values are split by type into four string-keyed dictionaries; the int, decimal and date
        /// ones hold nullable values so an empty field stays distinct from zero or a default date.
        /// </summary>
        void GetUDFCurrentValues(out Dictionary<String, String> udfCurrentStringValues, out Dictionary<String, Nullable<Int32>> udfCurrentIntValues, out Dictionary<String, Nullable<Decimal>> udfCurrentDecimalValues, out Dictionary<String, Nullable<DateTime>> udfCurrentDateTimeValues);
        /// <summary>
        /// Takes the same four dictionary shapes that GetUDFCurrentValues hands out, so a caller
        /// can read the values, edit them and write them back.
        /// </summary>
        void SetUDFValues(Dictionary<String, String> udfCurrentStringValues, Dictionary<String, Nullable<Int32>> udfCurrentIntValues, Dictionary<String, Nullable<Decimal>> udfCurrentDecimalValues, Dictionary<String, Nullable<DateTime>> udfCurrentDateTimeValues);
        bool IsUDFConfigured();
        bool IsUDFEntryRequired();
        Int32 GRTId { get; }
        String DocNo { get; }
        String GSTDocNo { get; }
        /// <summary>
        /// DocDate can be set here, while DocNo, Status and the amounts are exposed read-only.
        /// </summary>
        DateTime DocDate { get; set; }
        GRTStatus Status { get; }
        DateTime? ClosedOn { get; }
        AppUserInfo ClosedBy { get; }
        Boolean IsInterStateReturn { get; }
        String CurrentDocNumberingScheme { get; }
        String Remarks { get; set; }
        ReplenishmentSourceInfo ReplenishmentSource { get; }
        StockPointInfo FromStockPoint { get; }
        ReasonInfo ReturnReason { get; }
        Decimal BasicAmount { get; }
        Decimal GrossAmount { get; }
        Decimal NetAmount { get; }
        Boolean IsFormApplicable { get; set; }
        GRTItemsDataTable GRTItems { get; }
        GRTChargeDataTable GRTCharge { get; }
        GRTSummaryDataTable GRTSummary { get; }
        GRTPacketsDataTable GRTPackets { get; }
        bool CanReadRateAndAmount { get; }
        String ReturnRateBasis { get; }
        Int32? ReturnPriceListId { get; }
        String ReturnPriceListDisplay { get; }
        String PriceType { get; }
        Decimal? DiscountFactor { get; }
        String RoundLimit { get; }
        Int32 TradeGroupId { get; }
        String TradeGroup { get; }
        String OwnerGSTIN { get; }
        String ReplnGSTIN { get; }
        String OwnerStateCode { get; }
        String ReplnStateCode { get; }
        String EWayBillNo { get; set; }
        DateTime? EWayGeneratedOn { get; set; }
        DateTime? EWayValidUpto { get; set; }
        /// <summary>
        /// The interface exposes ten string, five Int32 and five DateTime user-defined fields as
        /// read-only; SetUDFValues is the member it offers for changing them.
        /// </summary>
        String UDF1 { get; }
        String UDF2 { get; }
        String UDF3 { get; }
        String UDF4 { get; }
        String UDF5 { get; }
        String UDF6 { get; }
        String UDF7 { get; }
        String UDF8 { get; }
        String UDF9 { get; }
        String UDF10 { get; }
        Int32? UDFNUM01 { get; }
        Int32? UDFNUM02 { get; }
        Int32? UDFNUM03 { get; }
        Int32? UDFNUM04 { get; }
        Int32? UDFNUM05 { get; }
        DateTime? UDFDATE01 { get; }
        DateTime? UDFDATE02 { get; }
        DateTime? UDFDATE03 { get; }
        DateTime? UDFDATE04 { get; }
        DateTime? UDFDATE05 { get; }
        Int32 CreatorId { get; set; }
        DateTime CreatedOn { get; set; }
        Int32 ModifierId { get; set; }
        String ModifierName { get; set; }
        DateTime ModifiedOn { get; set; }
    }
}
