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
