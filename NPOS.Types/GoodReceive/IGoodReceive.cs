/*
 * Declares the contract for a goods receive document. It attaches an advice and receive and damage
 * stock points, adds and removes packets taken from that advice, validates item and packet rows,
 * and checks and performs posting. It also exposes header fields, totals and the packet and item
 * tables. Because it extends IDisposable, holders of an instance are expected to dispose it. The
 * static using of GRCDocumentCollection lets nested types such as GRCPacketsDataTable be named
 * here without qualification.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using VeldeBex.Types.Security;
using static NPOS.Types.GoodReceive.GRCDocumentCollection;
using NPOS.Types.GoodReceiveAdvice;
using NPOS.Types.StockPoint;
using NPOS.Types.DocNumbering;
using NPOS.Types.MyStore;
using NPOS.Types.Terminal;
using NPOS.Types.StockAudit;
using NPOS.Types.Security;

namespace NPOS.Types.GoodReceive
{
    /// <summary>
    /// Implemented by GoodReceiveModel.
    /// </summary>
    public interface IGoodReceive : IRootBusinessObject, ISavableBusinessObject, ICreationTrackingTarget, IModificationTrackingTarget, IDisposable
    {
        void AssignAdvice(string adviceId, bool clearExisting);
        void AssignReceiveStockPoint(int stockPointId);
        void AssignDamagedStockPoint(int stockPointId);
        void AddPacket(string advicePacketId);
        /// <summary>
        /// Takes the packet rows to check, not packet ids, and returns any explanation through
        /// message alongside the bool.
        /// </summary>
        bool IsStockCountingInProgress(GRCAdvicePacketsRow[] advicePacketRows, out string message);
        void RemovePacket(string advicePacketId);
        void AddItems(GRCDocumentCollection.GRCItemsDataTable items);
        GRCDocumentCollection.GRCAdvicePacketsDataTable GetUnreconciledPacketsFromAdvice();
        GRCDocumentCollection.GRCItemsDataTable GetPacketItemsFromAdvice(string packetNo);
        void AssignDocNumberingScheme(string schemeName);
        /// <summary>
        /// Both row validators accept an untyped DataRow and return a RowValidationResults value
        /// together with a reason string for the caller to show.
        /// </summary>
        RowValidationResults ItemRowValidator(DataRow drow, out string reason);
        RowValidationResults PacketRowValidator(DataRow drow, out string reason);
        bool CanPost(out string reason);
        /// <summary>
        /// Besides its bool result, Post hands back two tables through out parameters, one of error
        /// items and one of non-inventory items.
        /// </summary>
        bool Post(out DataTable errorItems, out DataTable nonInventoryItems);
        bool IsSettlementThresholdCrossed(out string reason);
        bool IsPacketReconcillationAllowed(out string failureReason);
        bool IsManualEntryAllowed();
        void LockPacket(string packetNo);
        void UnlockPacket(string packetNo);
        bool IsLocked(string signature, out string message);
        bool CanAddPacket(string advicePacketId, out string failureReason);
        bool IsGRCDateSettled();
        void SetPacketEditMode(bool isInEditMode);
        bool IsExecuteAllowed(string appOperations);
        /// <summary>
        /// Send, receive and damage quantities are nullable, so partly entered rows can be checked;
        /// the flag tells the check whether a row validator is calling it.
        /// </summary>
        RowValidationResults IsGRCItemValid(decimal? sendQty, decimal? receiveQty, decimal? damageQty, decimal itemSaleFactor, bool isCallingFromRowValidator, out string reason);
        int GRCId { get; }
        string DocNo { get; }
        DateTime DocDate { get; set; }
        string CurrentDocNumberingScheme { get; }
        GRCAdviceInfo RefAdvice { get; }
        GRCStatus Status { get; }
        DateTime? ClosedOn { get; }
        AppUserInfo ClosedBy { get; }
        StockPointInfo ReceiveStockPoint { get; }
        StockPointInfo DamageStockPoint { get; }
        string Remarks { get; set; }
        decimal ReceiveAmount { get; }
        decimal DamageAmount { get; }
        decimal ShortExcessAmount { get; }
        decimal ReceiveQty { get; }
        decimal DamageQty { get; }
        decimal ShortExcessQty { get; }
        GRCPacketsDataTable GRCPackets { get; }
        GRCItemsDataTable GRCItems { get; }
        bool CanReadPrice { get; }
        int CreatorId { get; set; }
        DateTime CreatedOn { get; set; }
        int ModifierId { get; set; }
        string ModifierName { get; set; }
        DateTime ModifiedOn { get; set; }
    }
}
