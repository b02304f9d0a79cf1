/*
 * Holds a read-only snapshot of one other-tax definition and offers a helper that works out the
 * rate applying to a value. Get fills an instance from the latest v_OtherTax row effective on or
 * before a date for a tax code, form flag, tax group and trade group. GetEffectiveRate runs the
 * same kind of query by tax id and, when the tax uses slabs, picks the rate of the slab in
 * v_OtherTaxRange that contains the absolute basis value. Both give a blank instance or 0 when no
 * definition matches.
 */
using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;

namespace IXLEDEX.SharedBusiness.Business
{
    /// <summary>
    /// OtherTax Info class exposing only Requried properties for barcode
    /// </summary>
    [Serializable()]
    public class OtherTaxInfo : InfoObjectBase
    {
        #region Member Variables

        private string _Id;
        private string _taxCode;
        private string _name;
        private DateTime _asONDate;
        private decimal _rate;
        private string _description;
        private int _extinct;
        private int? _rangeAppl;
        private int _formApplicable;
        private string _basis;
        private string _basisDisplay;
        private string _tradeGroup;
        #endregion

        #region Public Properties

        public string TaxId
        {
            get { return _Id; }
        }

        public string TaxCode
        {
            get { return _taxCode; }
        }

        public string OtherTaxName
        {
            get { return _name; }
        }

        public string Description
        {
            get { return _description; }
        }

        public DateTime AsONDate
        {
            get { return _asONDate; }
        }

        public decimal Rate
        {
            get { return _rate; }
        }

        public int Extinct
        {
            get { return _extinct; }
        }

        public int? RangeApplicable
        {
            get { return _rangeAppl; }
        }

        public string Basis
        {
            get { return _basis; }
        }

        public string BasisDisplay
        {
            get { return _basisDisplay; }
        }

        public int FormApplicable
        {
            get { return _formApplicable; }
        }

        public string TradeGroup
        {
            get { return _tradeGroup; }
        }

        #endregion

        /// <summary>
        /// Private, so instances come only from the static methods.
        /// </summary>
        private OtherTaxInfo()
        {
        }

        /// <summary>
        /// Sets blank defaults, with the as-on date taken from the application's current date.
        /// </summary>
        protected override void Reset_Values()
        {
            _Id = "";
            _name = "";
            _description = "";
            _asONDate = VeldeBex.AppContext.CurrentDate;
            _rate = 0.00M;
            _extinct = 0;
            _rangeAppl = 0;
            _basis = "";
            _basisDisplay = "";
            _tradeGroup = "";
        }
        /// <summary>
        /// An empty tax code returns the new instance without querying and without setting
        /// HasValue.
        /// </summary>
        public static OtherTaxInfo Get(string TaxCode, DateTime effectiveDate, int formApplicable, string tradeGroupCode, string taxGroupCode)
        {
            OtherTaxInfo info = new OtherTaxInfo();

            if (string.IsNullOrEmpty(TaxCode))
                return info;

            DataAccessBaseSQL DAL = new DataAccessBaseSQL();

            // Every string value has quotes doubled, and null groups are treated as empty strings,
            // before being placed in the SQL literals.
            string filter = string.Format(
                Utilities.CreateSQLDateFilter("EffectiveDate", "<=", effectiveDate, false) + " and TAXCODE = '{0}' and IsExtinct = 0 AND FormApplicable = {1} AND TaxGroupId = '{2}' AND TradeGroupId = '{3}'"
                , TaxCode.Replace("'", "''")
                , formApplicable
                , (taxGroupCode ?? "").Replace("'", "''")
                , (tradeGroupCode ?? "").Replace("'", "''"));

            // Sorting by EffectiveDate descending and then Rate descending with top(1) picks the
            // latest definition on or before the date, and the highest rate among those sharing
            // that date.
            DataSet ds = DAL.GetDataSet("v_OtherTax", new ColumnList("top(1)*"), new FilterCriteria(filter), new SortOrder(new string[] { "EffectiveDate DESC", "Rate desc" }));

            if (ds.Tables[0].Rows.Count == 0)
                return info;

            info._Id = VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["TaxId"], "");
            info._taxCode = VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["TaxCode"], "");
            info._name = VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["OtherTaxName"], "");
            info._description = VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Description"], "");
            info._asONDate = VeldeBex.DBValueToCLRConverter.ToDateTime(ds.Tables[0].Rows[0]["EffectiveDate"], VeldeBex.AppContext.CurrentDate);
            info._rate = VeldeBex.DBValueToCLRConverter.ToDecimal(ds.Tables[0].Rows[0]["Rate"], 0.00M);
            info._rangeAppl = VeldeBex.DBValueToCLRConverter.ToNullableInt(ds.Tables[0].Rows[0]["RangeAppl"]);
            info._basis = VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Basis"], "");
            info._basisDisplay = VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["BasisDisplay"], "");
            info._extinct = VeldeBex.DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["IsExtinct"], 0);
            info._formApplicable = VeldeBex.DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["FormApplicable"], 0);
            info._tradeGroup = VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["TradeGroup"], "");

            // HasValue is set only when a row was found and copied.
            info.HasValue = true;
            return info;
        }

        /// <summary>
        /// TaxCode is matched against TAXID here, not TAXCODE as in Get. Returns 0 when no
        /// definition matches, the flat rate when slabs do not apply, and otherwise the rate of the
        /// matching slab, setting taxDescription along the way.
        /// </summary>
        public static decimal GetEffectiveRate(string TaxCode, DateTime effectiveDate, int formApplicable, string tradeGroupCode, string taxGroupCode, decimal? basisValueToCompare, ref string taxDescription)
        {
            int MaxInt = 99999999;
            OtherTaxInfo info = new OtherTaxInfo();
            DataAccessBaseSQL DAL = new DataAccessBaseSQL();
            string filter = Utilities.CreateSQLDateFilter("EffectiveDate", "<=", effectiveDate, false) + string.Format(" and TAXID = '{0}' and IsExtinct = 0 AND FormApplicable = {1} AND TaxGroupId = '{2}' AND TradeGroupId = '{3}'", (TaxCode ?? "").Replace("'", "''"), formApplicable, (taxGroupCode ?? "").Replace("'", "''"), (tradeGroupCode ?? "").Replace("'", "''"));

            // Only the first row, the latest effective on or before the date, is used; unlike Get
            // there is no tie-break on Rate.
            DataSet ds = DAL.GetDataSet("v_OtherTax", null, new FilterCriteria(filter), new SortOrder(new string[] { "EffectiveDate DESC" }));

            if (ds.Tables[0].Rows.Count == 0)
                return 0.00M;

            int? rangeAppl = VeldeBex.DBValueToCLRConverter.ToNullableInt(ds.Tables[0].Rows[0]["RangeAppl"]);
            string basis = VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Basis"], "");
            decimal rate = VeldeBex.DBValueToCLRConverter.ToDecimal(ds.Tables[0].Rows[0]["Rate"], 0);
            taxDescription = VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Description"], "");
            string TaxCodeAfterADI = VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["TaxId"], "");

            // A null RangeAppl counts as 0, so the flat rate is returned.
            rangeAppl = rangeAppl != null ? rangeAppl : 0;

            if (rangeAppl == 0) //Not Applicable
                return rate;
            else if (rangeAppl == 1) //Available
            {
                // Slabs are looked up by the tax id of the definition row that was found.
                DataSet dsTaxRange = DAL.GetDataSet("v_OtherTaxRange", null, new FilterCriteria("TaxId = '" + TaxCodeAfterADI + "'"), null);

                if (dsTaxRange.Tables[0].Rows.Count == 0)
                {
                    taxDescription = "Slab not defined";
                    return 0.00M;
                }
                // Rows are tried in the order returned and the first slab containing the value
                // wins; a null RangeTo is read as 99999999 and a row with a null RangeFrom never
                // matches. basisValueToCompare must have a value here. Example: a basis of -1500
                // with slabs 0 to 1000 and 1001 upward skips the first and returns the second's
                // rate.
                foreach (DataRow dr in dsTaxRange.Tables[0].Rows)
                {
                    decimal? rangeFrom = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["RangeFrom"]);
                    decimal? rangeTo = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dr["RangeTo"]);
                    if (rangeTo == null)
                        rangeTo = MaxInt;
                    if (Math.Abs(basisValueToCompare.Value) < rangeFrom)
                    {
                        taxDescription = "Slab not defined";
                    }
                    else if (Math.Abs(basisValueToCompare.Value) > rangeTo)
                    {
                        taxDescription = "Slab not defined";
                    }
                    else if (Math.Abs(basisValueToCompare.Value) >= rangeFrom && Math.Abs(basisValueToCompare.Value) <= rangeTo)
                    {
                        taxDescription = VeldeBex.DBValueToCLRConverter.ToString(dr["RangeDesc"], "Slab not defined");
                        return VeldeBex.DBValueToCLRConverter.ToDecimal(dr["Rate"], 0);
                    }
                }
            }

            // Reached when no slab contains the value, or when RangeAppl is neither 0 nor 1.
            return 0.00M;

        }
    }
}
