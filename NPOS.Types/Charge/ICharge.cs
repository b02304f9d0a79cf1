using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.Charge
{
    /// <summary>
    /// Implemented by ChargeModel.
    /// </summary>
    public interface ICharge : IRootBusinessObject, ISavableBusinessObject, IDisposable
    {
        /// <summary>Loads the object matching the criteria (one Get for both base interfaces).</summary>
        new void Get(FilterCriteria criteria);

        string ChargeId { get; }
        string Name { get; }
        string Basis { get; }
        decimal? Factor { get; }
        string Sign { get; }
        bool IsRoundOff { get; }
        bool IsTax { get; }
        string OperationLevel { get; }
        bool IsExtinct { get; }
    }
}
