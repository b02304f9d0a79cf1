/*
 * Loads one price list header row and its assortment rows through the IMyStoreDataAccess service
 * resolved from the Unity container, and exposes them as read-only properties. Get is the only
 * shown path that fills the fields and sets HasValue to true; Empty and the private constructor
 * give an instance with nothing loaded. Both queries share one filter on PriceListId. The
 * assortment rows are copied into the typed table held in _priceListAssortments, which
 * Reset_Values creates.
 */
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.MyStore
{
    /// <summary>
    /// A price list of a replenishment source and its assortment exceptions, read from v_PriceList
    /// and v_PriceListAssortment through IMyStoreDataAccess.
    /// </summary>
    public class PriceListInfo : InfoObjectBase
    {
        /// <summary>
        /// Backing fields for the properties below; only Get assigns them, apart from the three
        /// that Reset_Values sets.
        /// </summary>
        int _priceListId;
        string _priceListName;
        string _priceType;
        string _discountMode;
        string _discountBasis;
        decimal? _discountFactor;
        string _includeTaxInDiscount;
        decimal? _multiplesOf;
        string _roundLimit;
        string _taxRateBasis;
        ReplenishmentSourceCollection.PriceListAssortmentDataTable _priceListAssortments;

        public int PriceListId { get { return _priceListId; } }
        public string PriceListName { get { return _priceListName; } }
        /// <summary>"M" (on MRP), "R" (on RSP) or another basis.</summary>
        public string PriceType { get { return _priceType; } }
        public string DiscountMode { get { return _discountMode; } }
        public string DiscountBasis { get { return _discountBasis; } }
        public decimal? DiscountFactor { get { return _discountFactor; } }
        public string IncludeTaxInDiscount { get { return _includeTaxInDiscount; } }
        public decimal? MultiplesOf { get { return _multiplesOf; } }
        public string RoundLimit { get { return _roundLimit; } }
        public string TaxRateBasis { get { return _taxRateBasis; } }
        /// <summary>The assortment exceptions of the price list.</summary>
        public ReplenishmentSourceCollection.PriceListAssortmentDataTable PriceListAssortments { get { return _priceListAssortments; } }

        /// <summary>
        /// The price list with the id and its assortments. HasValue is false for an unknown id.
        /// </summary>
        public static PriceListInfo Get(int priceListId)
        {
            PriceListInfo info = new PriceListInfo();
            IMyStoreDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<IMyStoreDataAccess>();
            // The int is concatenated into the filter text, so an id of 42 gives "PriceListId =
            // 42" and the text is always a plain number, possibly negative.
            FilterCriteria criteria = new FilterCriteria("PriceListId = " + priceListId);
            DataSet ds = dataAccess.GetPriceList(null, criteria, null);
            // With no table or no row, the instance goes back without HasValue set and without
            // querying the assortments.
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            // If several rows match, only the first one is read.
            DataRow row = ds.Tables[0].Rows[0];
            // PriceListId is indexed directly rather than through Value, so a result without that
            // column throws ArgumentException here, while every other column may be absent.
            info._priceListId = DBValueToCLRConverter.ToInt(row["PriceListId"], 0);
            info._priceListName = DBValueToCLRConverter.ToString(Value(row, "PriceListName"), string.Empty);
            info._priceType = DBValueToCLRConverter.ToString(Value(row, "PriceType"), string.Empty);
            info._discountMode = DBValueToCLRConverter.ToString(Value(row, "DiscountMode"), string.Empty);
            info._discountBasis = DBValueToCLRConverter.ToString(Value(row, "DiscountBasis"), string.Empty);
            info._discountFactor = DBValueToCLRConverter.ToNullableDecimal(Value(row, "DiscountFactor"));
            info._includeTaxInDiscount = DBValueToCLRConverter.ToString(Value(row, "IncludeTaxInDiscount"), string.Empty);
            info._multiplesOf = DBValueToCLRConverter.ToNullableDecimal(Value(row, "MultiplesOf"));
            info._roundLimit = DBValueToCLRConverter.ToString(Value(row, "RoundLimit"), string.Empty);
            info._taxRateBasis = DBValueToCLRConverter.ToString(Value(row, "TaxRateBasis"), string.Empty);

            // The same criteria object is reused, so the assortments are filtered by the same
            // PriceListId text.
            DataSet assortments = dataAccess.GetPriceListAssortments(null, criteria, null);
            // With no table in the assortment result, the table stays as it was and HasValue is
            // still set to true below.
            if (assortments.Tables.Count > 0)
                Utilities.BuildTypedDataTable(info._priceListAssortments, assortments.Tables[0]);
            info.HasValue = true;
            return info;
        }

        /// <summary>
        /// A price list with no value.
        /// </summary>
        internal static PriceListInfo Empty()
        {
            return new PriceListInfo();
        }

        /// <summary>
        /// Private, so instances come only from Get or Empty.
        /// </summary>
        private PriceListInfo()
        { }

        private static object Value(DataRow row, string column)
        {
            // Returns DBNull.Value for a column the result lacks, so the converters get a missing
            // column the same way as a NULL value.
            return row.Table.Columns.Contains(column) ? row[column] : System.DBNull.Value;
        }

        /// <summary>
        /// Resets only the id, the name and the assortment table; the discount, rounding and tax
        /// fields keep whatever they held.
        /// </summary>
        protected override void Reset_Values()
        {
            _priceListId = 0;
            _priceListName = string.Empty;
            _priceListAssortments = new ReplenishmentSourceCollection.PriceListAssortmentDataTable();
        }
    }
}
