/*
 * Declares one stock point transfer document as a caller sees it: its header values, its source
 * and target stock points, its item rows and the checks and posting steps run on it. Item rows
 * live in an STFItemsDataTable, and the using static directive brings that nested type and
 * STFItemsRow into scope unqualified. Checks such as CanPost, CanPrint and IsLocked return a bool
 * and give their explanation through an out string.
 */
using System;
using System.Data;
using VeldeBex.Core;
using VeldeBex.Types.Security;
using NPOS.Types.StockPoint;
using static NPOS.Types.StockPointTransfer.STFCollection;

namespace NPOS.Types.StockPointTransfer
{
    /// <summary>
    /// Implemented by StockPointTransferModel: one transfer of items between two stock points.
    /// </summary>
    public interface IStockPointTransfer : IRootBusinessObject, ICreationTrackingTarget, IModificationTrackingTarget
    {
        int STFId { get; }
        DateTime DocDate { get; set; }
        string DocNo { get; set; }
        STFStatus Status { get; }
        string Remarks { get; set; }
        StockPointInfo STFFromStockPoint { get; }
        StockPointInfo STFToStockPoint { get; }
        AppUserInfo ClosedBy { get; }
        DateTime? ClosedOn { get; }
        string CurrentDocNumberingScheme { get; }
        /// <summary>
        /// The typed table from STFCollection, so each row exposes typed columns such as Barcode
        /// and Qty.
        /// </summary>
        STFItemsDataTable STFItems { get; }
        void AddItem(string barCode);
        void AddItem(string barCode, decimal quantity, bool ignoreStock);
        void AssignDocNumberingScheme(string schemeName);
        /// <summary>
        /// The clearItems flag lets the caller say whether the item rows go when the source point
        /// changes.
        /// </summary>
        void AssignSTFFromStockPoint(int stockPointId, bool clearItems);
        void AssignSTFToStockPoint(int stockPointId);
        void RemoveItem(string itemId);
        void RemoveAllItems();
        bool IsSettlementThresholdCrossed(out string reason);
        bool IsLocked(string signature, out string message);
        bool IsSTFDateSettled();
        STFItemsRow FindTransferItem(string barcode);
        /// <summary>
        /// Takes a barcode, not an item id, unlike RemoveItem.
        /// </summary>
        void UpdateTransferQuantity(string barCode, decimal quantity, bool ignoreStock);
        decimal GetItemQtyinSTFDoc(string barcode);
        int CreatorId { get; set; }
        string CreatorName { get; set; }
        DateTime CreatedOn { get; set; }
        int ModifierId { get; set; }
        string ModifierName { get; set; }
        DateTime ModifiedOn { get; set; }
        RowValidationResults STFItemRowValidator(DataRow drow, out string reason);
        bool CanPrint(out string reason);
        bool CanPost(out string reason);
        /// <summary>
        /// The validated flag is an input from the caller; the two tables come back through out
        /// parameters next to the bool result.
        /// </summary>
        bool Post(bool validated, out DataTable errorItems, out DataTable nonInventoryItems);
    }
}
