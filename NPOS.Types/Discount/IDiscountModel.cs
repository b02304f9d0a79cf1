using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.Discount
{
    /// <summary>
    /// Implemented by DiscountModel.
    /// </summary>
    public interface IDiscountModel : IRootBusinessObject, ISavableBusinessObject, IDisposable
    {
        int Id { get; }
        string Name { get; set; }
        decimal Factor { get; set; }
        string Basis { get; set; }
        bool IsExtinct { get; set; }
        decimal? MaxDiscAmt { get; set; }
        decimal? MinBillValue { get; set; }
        DiscountCollection.AssortmentListDataTable BlockList { get; }
    }
}
