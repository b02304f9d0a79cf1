/*
 * Declares the model contract the terminal UI drives. It exposes terminal identity and
 * open-session state as read-only properties, two editable payment-method tables, and operations
 * to set amounts, open or close a session, and save closing details.
 */
using VeldeBex.Core;
using VeldeBex.Types.Security;
using IXLEDEX.POS.Terminal.Business;
using System.Data;

namespace IXLEDEX.POSSessionManager.Business
{
    /// <summary>
    /// Surface used by the terminal UI. The BelroZaMOP and BelroZaMOPCount tables are the working
    /// state edited before InsertCloseSessionDet.
    /// </summary>
    public interface IPOSSessionManagerModel : IBusinessObject
    {
        int TerminalId { get; }
        string TerminalName { get; }
        string Initial { get; }
        bool IsSessionOpen { get; }
        POSSessionInfo CurrentSession { get; }
        /// <summary>
        /// Holds one row per payment method; UpdateMOPCount writes each method's summed
        /// denomination count into its Amount.
        /// </summary>
        DataTable BelroZaMOP { get; set; }
        DataTable BelroZaMOPCount { get; set; }

        void SetOpeningAmt(decimal? openingAmt);
        void SetClosingAmt(decimal? closingAmt);
        void CreateSession();
        void CloseSession();
        void CloseSessionBlind();
        bool IsSessionClosed();
        void RefreshCurrentTerminal();
        void UpdateMOPCount(string MOPId, DataTable dtMOPCount);
        /// <summary>
        /// issaveSuccesful carries back the data layer's save outcome.
        /// </summary>
        void InsertCloseSessionDet(int sessionId, out bool issaveSuccesful);
        DataTable GetMOPs(int sessionId);
        DataTable GetBelroZaMOPCount(int sessionId);
        decimal? GetClosingAmount(int posSessionId);
        bool IsExecuteAllowed(string appOperations);
        void LoadData(FilterCriteria criteria);
        decimal? GetOpeningAmount(int posSessionId);
        bool IsCountApplicable();
    }
}
