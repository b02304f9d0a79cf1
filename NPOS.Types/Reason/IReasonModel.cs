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
        /// <summary>Loads the object matching the criteria (one Get for both base interfaces).</summary>
        new void Get(FilterCriteria criteria);

        int ReasonId { get; }
        string ReasonName { get; set; }
        string ReasonTypes { get; set; }
    }
}
