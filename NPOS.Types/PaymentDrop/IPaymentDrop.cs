/*
 * Declares the payment drop document object. Beside the header fields, it holds the amount for
 * each mode of payment in a typed PaymentDropMOPCollection and the counts in a plain DataTable.
 * UpdateMOPCount edits those counts for one mode.
 */
using System;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.PaymentDrop
{
    /// <summary>
    /// Implemented by PaymentDropBase.
    /// </summary>
    public interface IPaymentDrop : IRootBusinessObject, ISavableBusinessObject, IDisposable
    {
        /// <summary>
        /// Raised by implementers when a drop is generated; nothing here fixes when that happens.
        /// </summary>
        event EventHandler PaymentDropGenerated;
        int PaymentDropId { get; }
        string DocNo { get; set; }
        DateTime DocDate { get; set; }
        string Remarks { get; set; }
        decimal Amount { get; set; }
        int? SessionId { get; set; }
        string CurrentDocNumberingScheme { get; set; }
        PaymentDropMOPCollection BelroZaMOPCollection { get; set; }
        DataTable BelroZaMOPCount { get; set; }
        bool IsLocked(int PayInOutId, out string message);
        bool CanExecuteOperation(string appOperations);
        bool IsSessionActive();
        /// <summary>
        /// The mode-of-payment id is passed as a string, and the counts come as an untyped table.
        /// </summary>
        void UpdateMOPCount(string MOPId, DataTable dtMOPCount);
    }
}
