using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.Reason
{
    /// <summary>
    /// Implemented by ReasonModel.
    /// </summary>
    public interface IReasonModel : IRootBusinessObject, ISavableBusinessObject, IDisposable
    {
        int ReasonId { get; }
        string ReasonName { get; set; }
        string ReasonTypes { get; set; }
    }
}
