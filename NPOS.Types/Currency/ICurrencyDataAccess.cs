/*
 * Declares the currency reads and the save of a currency's exchange rate, together with its
 * modifier, modification time and data version.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.Currency
{
    /// <summary>
    /// Implemented by CurrencyDataAccess.
    /// </summary>
    public interface ICurrencyDataAccess
    {
        DataSet GetCurrencies(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        int SaveCurrency(int id, decimal exchangeRate, int modifiedBy, DateTime modifiedOn, long dataVersion);
    }
}
