/*
 * Declares a stock audit plan whose assortments are held in a typed table and whose creator and
 * modifier details can be set; the plan code and the extinct flag can only be read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.StockAudit
{
    /// <summary>
    /// Implemented by StockAuditPlanModel.
    /// </summary>
    public interface IStockAuditPlan : IRootBusinessObject, ISavableBusinessObject, IDisposable
    {
        int StockAuditPlanCode { get; }
        string StockAuditPlanName { get; set; }
        bool IsExtinct { get; }
        StockAuditPlanCollection.StockAuditPlanAssortmentDataTable Assortments { get; }
        int CreatorId { get; set; }
        DateTime CreatedOn { get; set; }
        int ModifierId { get; set; }
        string ModifierName { get; set; }
        DateTime ModifiedOn { get; set; }
    }
}
