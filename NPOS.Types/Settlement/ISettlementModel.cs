/*
 * Declares what a settlement object for one day offers callers. It has a check before adding one
 * and a settle step with a flag about open documents. Lookups return typed tables from
 * SettlementCollection for sessions, non-cash collections and audit rows. It also has editable
 * reason, foot fall, comment, creator and modifier fields. Because the interface extends
 * IDisposable, holders of an instance are expected to dispose it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using VeldeBex.Types.Security;
using NPOS.Types.Security;
using NPOS.Types.Reason;
using NPOS.Types.MyStore;

namespace NPOS.Types.Settlement
{
    /// <summary>
    /// Implemented by SettlementModel.
    /// </summary>
    public interface ISettlementModel : IRootBusinessObject, ISavableBusinessObject, IDisposable
    {
        /// <summary>
        /// Gives a yes or no answer as the return value and passes a text reason back through the
        /// out parameter.
        /// </summary>
        bool CanAdd(out string reason);
        void Settle(bool ignoreOpenDocuments);
        DataTable GetNoSaleReasons();
        /// <summary>
        /// Takes the settlement id as an argument rather than reading SettlementId, so audit rows
        /// can be asked for by any id.
        /// </summary>
        SettlementCollection.AuditdataDataTable ViewAuditData(int settlementId);
        int SettlementId { get; }
        DateTime? SettledOn { get; }
        AppUserInfo SettledBy { get; }
        DateTime SettlementFor { get; }
        DataTable SettlementOthParamMatrix { get; }
        SettlementCollection.OtherThanCashCollectionDataTable SettlementInapplicableMOPsCollection { get; }
        DataTable SettlementCashBookCollection { get; }
        SettlementCollection.SettlementSessionsDataTable AllSessionsForDay { get; }
        SettlementStatus Status { get; }
        bool NewSessionsLoaded { get; }
        ReasonInfo Reason { get; set; }
        int? FootFall { get; set; }
        string Comment { get; set; }
        int CreatorId { get; set; }
        DateTime CreatedOn { get; set; }
        int ModifierId { get; set; }
        string ModifierName { get; set; }
        DateTime ModifiedOn { get; set; }
    }
}
