using System.Data;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.Discount
{
    /// <summary>
    /// One discount, read from v_Discount. Basis is "P" (percentage) or "A" (amount) and Factor
    /// the percentage or amount.
    /// </summary>
    public class DiscountInfo : InfoObjectBase
    {
        string _discountId;
        string _discountName;
        string _basis;
        string _basisDisplay;
        decimal _factor;
        bool _isChangeableAtPOS;

        public string DiscountId { get { return _discountId; } }

        public string DiscountName { get { return _discountName; } }

        public string Basis { get { return _basis; } }

        public string BasisDisplay { get { return _basisDisplay; } }

        public decimal Factor { get { return _factor; } }

        public bool IsChangeableAtPOS { get { return _isChangeableAtPOS; } }

        /// <summary>
        /// The discount with the id. HasValue is false for an empty or unknown id.
        /// </summary>
        public static DiscountInfo Get(string discountId)
        {
            DiscountInfo info = new DiscountInfo();
            int id;
            if (!int.TryParse(discountId, out id))
                return info;

            DataSet ds = new ViewReader().Read("v_Discount", new FilterCriteria("DiscountId = " + id));
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            DataRow row = ds.Tables[0].Rows[0];
            info._discountId = DBValueToCLRConverter.ToString(row["DiscountId"], string.Empty);
            info._discountName = DBValueToCLRConverter.ToString(row["DiscountName"], string.Empty);
            info._basis = DBValueToCLRConverter.ToString(row["Basis"], string.Empty);
            info._basisDisplay = DBValueToCLRConverter.ToString(row["BasisDisplay"], string.Empty);
            info._factor = DBValueToCLRConverter.ToDecimal(row["Factor"], 0m);
            info._isChangeableAtPOS = DBValueToCLRConverter.ToBoolean(row["IsChangeableAtPOS"], false);
            info.HasValue = true;
            return info;
        }

        private DiscountInfo()
        { }

        protected override void Reset_Values()
        {
            _discountId = string.Empty;
            _discountName = string.Empty;
            _basis = string.Empty;
            _basisDisplay = string.Empty;
            _factor = 0m;
            _isChangeableAtPOS = false;
        }
    }
}
