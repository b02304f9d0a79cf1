/*
 * Declares the database calls behind transfer orders: filtered order and item queries taking
 * column, filter and sort arguments, and DataSet lookups by advice document id. It also covers
 * closing an advice with the closing user's id, saving one item's remarks and quantities, and
 * recording an event against a reference code.
 */
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.TransferOrder
{
    /// <summary>
    /// Implemented by TransferOrderDataAccess.
    /// </summary>
    public interface ITransferOrderDataAccess
    {
        DataSet GetTransferOrders(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetTransferOrderItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetAdviceWiseGRT(string GRTAdviceDocId);
        DataSet GetTransferOrderPackets(string GRTAdviceDocId);
        void CloseGRTAdvice(string GRTAdviceDocId, int closedBy);
        string Save(string GRTAdvicetemId, string remarks, decimal orderQty, decimal packetQty, decimal transferredQty, decimal cancelledQty);
        void TrackEvent(string eventType, string refCode);
    }
}
