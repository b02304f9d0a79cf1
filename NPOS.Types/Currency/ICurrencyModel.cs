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
