using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.Currency
{
    /// <summary>
    /// Implemented by CurrencyModel.
    /// </summary>
    public interface ICurrencyModel : IRootBusinessObject, ISavableBusinessObject, IModificationTrackingTarget, IDisposable
    {
        /// <summary>Loads the object matching the criteria (one Get for both base interfaces).</summary>
        new void Get(FilterCriteria criteria);

        int Id { get; }
        string Name { get; }
        string ShortCode { get; }
        bool IsBase { get; }
        bool IsExtinct { get; }
        string Symbol { get; }
        string DecimalSymbol { get; }
        decimal ExchangeRate { get; set; }
        int ModifierId { get; set; }
        string ModifierName { get; set; }
        DateTime ModifiedOn { get; set; }
    }
}
