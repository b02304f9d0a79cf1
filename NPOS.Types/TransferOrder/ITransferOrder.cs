/*
 * Declares the contract for a single transfer order: its header values, status and status text,
 * and the typed item table. It also covers the creator and modifier fields, the checks on
 * completing or cancelling, a lock check, closing, and a packet lookup by advice id that returns a
 * DataSet.
 */
using System;
using System.Data;
using VeldeBex.Core;
using VeldeBex.EventBroker;

namespace NPOS.Types.TransferOrder
{
    /// <summary>
    /// Implemented by TransferOrderModel: one transfer order, its cancellations and its close.
    /// </summary>
    public interface ITransferOrder : IRootBusinessObject
    {
        event EventHandler<GlobalEventArgs> GRTAdviceHalted;
        string TransferOrderId { get; }
        string TransferOrderDocNo { get; }
        DateTime TransferOrderDocDate { get; }
        DateTime TransferOrderDueDate { get; }
        string StoreReplnSourceId { get; }
        string StoreReplnSource { get; }
        string Remarks { get; }
        GRTAdviceStatus Status { get; }
        string StatusDisplay { get; }
        TransferOrderCollection.TransferOrderDataTable TransferOrder { get; }
        /// <summary>
        /// The check result comes back as a bool, and a reason text comes back through the out
        /// string.
        /// </summary>
        bool CanComplete(out string failureReason);
        bool CanCancel(out string failureReason);
        bool IsLocked(string signature, out string message);
        int CreatorId { get; set; }
        string CreatorName { get; set; }
        DateTime CreatedOn { get; set; }
        int ModifierId { get; set; }
        string ModifierName { get; set; }
        DateTime ModifiedOn { get; set; }
        void CloseTransferOrder();
        DataSet GetTransferOrderPackets(string GRTAdviceId);
    }
}
