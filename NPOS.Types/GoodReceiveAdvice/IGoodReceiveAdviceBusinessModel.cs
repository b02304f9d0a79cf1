/*
 * Declares the contract for one goods receive advice: read-only header values and three typed
 * tables from AdvicePacketCollection, followed by operations to receive the advice in full, post
 * the resulting goods receive, and check for and carry out a revert.
 */
using System;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.GoodReceive;

namespace NPOS.Types.GoodReceiveAdvice
{
    /// <summary>
    /// Implemented by GoodReceiveAdviceModel: one goods receive advice, its receipt in full and
    /// its revert.
    /// </summary>
    public interface IGoodReceiveAdviceBusinessModel : IRootBusinessObject
    {
        string ID { get; }
        string DocNumber { get; }
        DateTime DocDate { get; }
        string SenderName { get; }
        string Status { get; }
        int TransitDays { get; }
        DateTime DueDate { get; }
        decimal NetAmount { get; }
        int PacketCount { get; }
        string Remarks { get; }
        AdvicePacketCollection.AdvicePacketDataTable AdvicePackets { get; }
        AdvicePacketCollection.AdviceValueDataTable AdviceValue { get; }
        AdvicePacketCollection.AdviceItemDataTable AdviceItems { get; }
        bool CanReadPrice { get; }
        /// <summary>
        /// ReceiveInFull passes back an IGoodReceive through its out parameter, the same type
        /// PostGRC takes; PostGRC hands back errorItems and nonInventoryItems as out DataTables
        /// alongside its bool.
        /// </summary>
        bool ReceiveInFull(int receiveStockpointId, string docScheme, out IGoodReceive goodReceiveModel);
        bool PostGRC(IGoodReceive goodReceiveModel, out DataTable errorItems, out DataTable nonInventoryItems);
        bool IsRevertGRCAdvicePossible(String GRCAdviceDocId, out string replnSourceSiteName);
        void RevertGRCAdvice(String GRCAdviceDocId);
        bool CanGRCAdviceRevert();
        bool IsFullReconcillationAllowed(out string failureReason);
    }
}
