/*
 * Declares what a pay-in/pay-out document object offers, a root, savable and disposable business
 * object. It carries the document's number, date, type, reason, remarks, amount and optional
 * session, plus creator and modifier audit fields. It also has checks for an active session, for a
 * lock on a given record and for permission to run an operation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.Reason;
using NPOS.Types.DocNumbering;
using NPOS.Types.Terminal;

namespace NPOS.Types.PayInPayOut
{
    /// <summary>
    /// Implemented by PayInPayOutBase.
    /// </summary>
    public interface IPayInPayOut : IRootBusinessObject, ISavableBusinessObject, IDisposable
    {
        bool IsSessionActive();
        void AssignReason(int reasonId);
        /// <summary>
        /// The return value gives the answer, and the out parameter carries a message to go with
        /// it.
        /// </summary>
        bool IsLocked(int PayInOutId, out string message);
        bool CanExecuteOperation(string appOperations);
        int PayInPayOutId { get; }
        string DocNo { get; set; }
        DateTime DocDate { get; set; }
        string Type { get; set; }
        ReasonInfo Reason { get; set; }
        string Remarks { get; set; }
        decimal Amount { get; set; }
        /// <summary>
        /// This is nullable, so a document can be held with no session set.
        /// </summary>
        int? SessionId { get; set; }
        string CurrentDocNumberingScheme { get; set; }
        int CreatorId { get; set; }
        DateTime CreatedOn { get; set; }
        int ModifierId { get; set; }
        string ModifierName { get; set; }
        DateTime ModifiedOn { get; set; }
    }
}
