/*
 * Reads one currency through the ICurrencyDataAccess registered in the Unity container, either by
 * id or as the base currency. Its id, name, short code and symbol are kept in fields. Both lookups
 * go through Load, which takes the first row returned. Instances come only from Load, because the
 * constructor is private.
 */
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.Currency
{
    /// <summary>
    /// Id, name, short code and symbol of one currency, read through ICurrencyDataAccess.
    /// </summary>
    public class CurrencyInfo : InfoObjectBase
    {
        int _currencyId;
        string _currencyName;
        string _shortCode;
        string _symbol;

        public int CurrencyId { get { return _currencyId; } }

        public string CurrencyName { get { return _currencyName; } }

        public string ShortCode { get { return _shortCode; } }

        public string Symbol { get { return _symbol; } }

        /// <summary>
        /// The currency with the id. HasValue is false when none has it.
        /// </summary>
        public static CurrencyInfo Get(int currencyId)
        {
            // The id is written into the filter text, so 5 gives "CurrencyId = 5".
            return Load(new FilterCriteria("CurrencyId = " + currencyId));
        }

        /// <summary>
        /// The store's base currency (IsBase = 1). HasValue is false when none is marked.
        /// </summary>
        public static CurrencyInfo GetBaseCurrency()
        {
            // If several currencies are marked as base, the first row returned wins.
            return Load(new FilterCriteria("IsBase = 1"));
        }

        private static CurrencyInfo Load(FilterCriteria criteria)
        {
            CurrencyInfo info = new CurrencyInfo();
            // The data access is resolved again on every call.
            ICurrencyDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<ICurrencyDataAccess>();
            DataSet ds = dataAccess.GetCurrencies(null, criteria, null);
            // When there is no table or no row, the new object comes back with HasValue false.
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            DataRow row = ds.Tables[0].Rows[0];
            // Null columns become 0 or an empty string; a column missing from the row makes the
            // indexer throw.
            info._currencyId = DBValueToCLRConverter.ToInt(row["CurrencyId"], 0);
            info._currencyName = DBValueToCLRConverter.ToString(row["CurrencyName"], string.Empty);
            info._shortCode = DBValueToCLRConverter.ToString(row["ShortCode"], string.Empty);
            info._symbol = DBValueToCLRConverter.ToString(row["Symbol"], string.Empty);
            info.HasValue = true;
            return info;
        }

        private CurrencyInfo()
        { }

        /// <summary>
        /// Returns the fields to the same blanks that Load gives null columns.
        /// </summary>
        protected override void Reset_Values()
        {
            _currencyId = 0;
            _currencyName = string.Empty;
            _shortCode = string.Empty;
            _symbol = string.Empty;
        }
    }
}
