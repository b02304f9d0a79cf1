/*
 * Declares the mode-of-payment model. Get loads one record by criteria, most fields are settable
 * properties, and Id, Currency and RestrictLoyaltyBenefit are read-only. A separate call returns
 * the currency list as a DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.Currency;

namespace NPOS.Types.MOP
{
    /// <summary>
    /// Implemented by MOPModel.
    /// </summary>
    public interface IMOPModel : IRootBusinessObject, ISavableBusinessObject, IDisposable
    {
        /// <summary>Loads the object matching the criteria (one Get for both base interfaces).</summary>
        new void Get(FilterCriteria criteria);

        /// <summary>
        /// Takes no filter, unlike IMOPDataAccess.GetCurrencies.
        /// </summary>
        DataSet GetCurrencies();
        int Id { get; }
        string Name { get; set; }
        string ShortCode { get; set; }
        string Type { get; set; }
        bool AllowMultiLine { get; set; }
        int DisplayOrder { get; set; }
        bool IsExtinct { get; set; }
        bool IsDenoApplicable { get; set; }
        bool IsCountApplicable { get; set; }
        bool IsSettlementApplicable { get; set; }
        bool PreventOverTendering { get; set; }
        CurrencyInfo Currency { get; }
        string BlockPromoTypes { get; set; }
        /// <summary>
        /// Read-only, unlike the flags around it.
        /// </summary>
        bool RestrictLoyaltyBenefit { get; }
        bool IsAllowNegativeValue { get; set; }
    }
}
