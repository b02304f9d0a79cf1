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
        /// <summary>Loads the object matching the criteria (one Get for both base interfaces).</summary>
        new void Get(FilterCriteria criteria);

        int Id { get; }
        string ApplicableAt { get; set; }
        bool IsChangeableAtPos { get; set; }
        string AppliesToModule { get; set; }
        string Name { get; set; }
        decimal Factor { get; set; }
        string Basis { get; set; }
        bool IsExtinct { get; set; }
        decimal? MaxDiscAmt { get; set; }
        decimal? MinBillValue { get; set; }
        DiscountCollection.AssortmentListDataTable BlockList { get; }
    }
}
