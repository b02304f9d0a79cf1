/*
 * Declares what a savable, disposable root business object for a bill exposes: bill number, date,
 * amount, head, remarks, reference document, session, and creator and modifier stamps, plus yes/no
 * checks and actions that take a bill id. The interface holds no logic, so implementations decide
 * every result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.Security;
using NPOS.Types.DocNumbering;
using NPOS.Types.MyStore;
using NPOS.Types.Terminal;

namespace NPOS.Types.PettyCash
{
    /// <summary>
    /// Implemented by PTCBillModel.
    /// </summary>
    public interface IPTCBillModel : IRootBusinessObject, ISavableBusinessObject, ICreationTrackingTarget, IModificationTrackingTarget, IDisposable
    {
        void AssignPTCHead(string ptcHeadId);
        void IncrementPrintCount(int billid, int noOfCopies);
        void VoidBill(int ptcBillId);
        bool IsSessionActive();
        /// <summary>
        /// Both checks with an out string hand the caller a string alongside the bool result.
        /// </summary>
        bool CanCreatePTCBill(out string failureReason);
        bool IsSettlementThresholdCrossed(out string reason);
        bool IsDateSettled();
        bool CanExecuteOperation(string appOperations);
        bool IsPTCBillDateSettled();
        Int32 PTCBillId { get; }
        string BillNo { get; }
        DateTime BillDate { get; set; }
        /// <summary>
        /// Read-only here; of this interface's members, only AssignPTCHead takes a head id.
        /// </summary>
        PTCHeadInfo PTCHead { get; }
        string Remarks { get; set; }
        decimal Amount { get; set; }
        int NoOfPrints { get; }
        string PTCHeadType { get; set; }
        string RefDocNo { get; set; }
        DateTime? RefDocDate { get; set; }
        Int32 SessionId { get; set; }
        int CreatorId { get; set; }
        DateTime CreatedOn { get; set; }
        int ModifierId { get; set; }
        string ModifierName { get; set; }
        DateTime ModifiedOn { get; set; }
    }
}
