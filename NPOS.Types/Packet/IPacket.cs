/*
 * Declares the contract for a packet document business object: choosing its outgoing stock point,
 * numbering scheme and replenishment source, adding, updating and removing item lines, checking
 * whether it may be posted, printed or voided, and exposing its header values and item table. Most
 * checks return a bool and pass their explanation out through a string parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types;
using NPOS.Types.MyStore;
using NPOS.Types.StockPoint;
using NPOS.Types.ItemMaster;
using NPOS.Types.Security;
using NPOS.Types.DocNumbering;
using NPOS.Types.StockAudit;
using NPOS.Types.Inventory;
using NPOS.Types.Terminal;

namespace NPOS.Types.Packet
{
    /// <summary>
    /// Implemented by PacketModel.
    /// </summary>
    public interface IPacket : IRootBusinessObject, ISavableBusinessObject, ICreationTrackingTarget, IModificationTrackingTarget, IDisposable
    {
        void AssignOutStockPoint(int stockPointId, bool clearItems);
        void AssignDocNumberingScheme(string schemeName);
        void AssignReplenishmentSource(string replenishmentSourceId, bool overrideCharges);
        void AddItem(string barCode);
        /// <summary>
        /// Unlike the single-argument overload, the caller supplies the quantity, the ignoreStock
        /// flag and a GRTAdviceDocId to attach to the line.
        /// </summary>
        void AddItem(string barCode, decimal quantity, bool ignoreStock, string GRTAdviceDocId);
        void RemoveItem(int serialNo);
        void RemoveAllItems();
        /// <summary>
        /// The validation outcome is the returned value, and any explanation comes back through
        /// reason.
        /// </summary>
        RowValidationResults ItemRowValidator(DataRow drow, out string reason);
        bool IsSettlementThresholdCrossed(out string reason);
        bool IsPacketDateSettled();
        bool IsLocked(string signature, out string message);
        bool CanPost(out string failureReason);
        PacketCollection.PacketItemsRow FindItem(string barcode);
        void UpdateQuantity(string barCode, decimal quantity, bool ignoreStock, string GRTAdviceDocId);
        decimal GetItemQtyinPacket(string barcode);
        decimal? GetSavedQty(ItemInfo item, out int savedStockPointId);
        bool CanPrint(out string reason);
        bool CanVoid();
        /// <summary>
        /// Besides its bool result, item rows are handed back through two out DataTables.
        /// </summary>
        bool VoidPacket(int packetId, out DataTable errorItems, out DataTable nonInventoryItems);
        int PacketDocId { get; }
        string PacketNo { get; }
        DateTime PacketDate { get; set; }
        string CurrentDocNumberingScheme { get; }
        string Remarks { get; set; }
        StockPointInfo OutStockPoint { get; }
        StockPointInfo InStockPoint { get; }
        ReplenishmentSourceInfo ReplenishmentSource { get; }
        /// <summary>
        /// Exposes the typed PacketItems table from PacketCollection, so its rows are
        /// PacketItemsRow instances.
        /// </summary>
        PacketCollection.PacketItemsDataTable PacketItems { get; }
        int? GRTDocId { get; }
        PacketCreationMode PacketCreationMode { get; set; }
        int CreatorId { get; set; }
        DateTime CreatedOn { get; set; }
        int ModifierId { get; set; }
        string ModifierName { get; set; }
        DateTime ModifiedOn { get; set; }
    }
}
