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
        decimal? _maxDiscAmt;
        decimal? _minBillValue;

        public string DiscountId { get { return _discountId; } }

        public string DiscountName { get { return _discountName; } }

        public string Basis { get { return _basis; } }

        public string BasisDisplay { get { return _basisDisplay; } }

        /// <summary>The factor; a bill discount takes the factor entered at the till.</summary>
        public decimal Factor { get { return _factor; } set { _factor = value; } }

        /// <summary>The discount as the POS bill shows it (its name).</summary>
        public string DiscountDesc { get { return _discountName; } }

        public decimal? MaxDiscAmt { get { return _maxDiscAmt; } }

        /// <summary>The least bill value the discount applies to (DiscApplMinBillValue).</summary>
        public decimal? MinBillValue { get { return _minBillValue; } }

        /// <summary>
        /// False when the item falls in one of the discount's block list rows (every filled
        /// column of the row matches the item).
        /// </summary>
        public static bool IsDiscountApplicableToItem(NPOS.Types.ItemMaster.ItemInfo item, DiscountInfo discount)
        {
            if (item == null || discount == null || !discount.HasValue)
                return true;
            DataSet ds = new ViewReader().Read("v_DiscountBlockList", new FilterCriteria("DiscountId = " + discount.DiscountId));
            if (ds.Tables.Count == 0)
                return true;
            string[] columns = { "Division", "Section", "Department", "Article", "Cat1", "Cat2", "Cat3", "Cat4", "Cat5", "Cat6", "ItemId" };
            string[] values = { item.Division, item.Section, item.Department, item.Article, item.Cat1, item.Cat2, item.Cat3, item.Cat4, item.Cat5, item.Cat6, item.ItemId };
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                bool blocked = false;
                for (int i = 0; i < columns.Length; i++)
                {
                    string blockValue = DBValueToCLRConverter.ToString(row[columns[i]], string.Empty);
                    if (blockValue.Length == 0) continue;
                    blocked = string.Equals(blockValue, values[i], System.StringComparison.OrdinalIgnoreCase);
                    if (!blocked) break;
                }
                if (blocked) return false;
            }
            return true;
        }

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
            info._maxDiscAmt = DBValueToCLRConverter.ToNullableDecimal(row["MaxDiscAmt"]);
            info._minBillValue = DBValueToCLRConverter.ToNullableDecimal(row["DiscApplMinBillValue"]);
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
            _maxDiscAmt = null;
            _minBillValue = null;
        }
    }
}
