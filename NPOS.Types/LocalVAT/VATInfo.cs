using System;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.LocalVAT
{
    /// <summary>
    /// One local VAT code, read from v_VAT through ILocalVATDataAccess, and the rate of its slabs
    /// (v_VATRange).
    /// </summary>
    public class VATInfo : InfoObjectBase
    {
        string _vatId;
        string _description;
        string _basis;
        decimal _rate;

        public string VATId { get { return _vatId; } }

        public string Description { get { return _description; } }

        /// <summary>"R" when the rate applies to the selling price, "N" to the net price.</summary>
        public string Basis { get { return _basis; } }

        public decimal Rate { get { return _rate; } }

        /// <summary>
        /// The VAT code with the id. HasValue is false for an unknown id. The date is the day the
        /// rate is asked for.
        /// </summary>
        public static VATInfo Get(string vatId, DateTime asOn)
        {
            VATInfo info = new VATInfo();
            if (string.IsNullOrEmpty(vatId))
                return info;

            ILocalVATDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<ILocalVATDataAccess>();
            DataSet ds = dataAccess.GetLocalVATs(null, new FilterCriteria("VATId = '" + vatId.Replace("'", "''") + "'"), null);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            DataRow row = ds.Tables[0].Rows[0];
            info._vatId = DBValueToCLRConverter.ToString(row["VATId"], string.Empty);
            info._description = DBValueToCLRConverter.ToString(Value(row, "Description"), string.Empty);
            info._basis = DBValueToCLRConverter.ToString(Value(row, "Basis"), string.Empty);
            info._rate = DBValueToCLRConverter.ToDecimal(Value(row, "Rate"), 0m);
            info.HasValue = true;
            return info;
        }

        /// <summary>
        /// The VAT code's own rate when its slabs do not apply (RangeAppl not 1); else the rate of
        /// the slab that holds the amount, and the slab's description; 0 and an unchanged
        /// description when no slab holds it.
        /// </summary>
        public static decimal GetEffectiveRate(string vatId, decimal amount, ref string description)
        {
            if (string.IsNullOrEmpty(vatId))
                return 0m;

            ILocalVATDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<ILocalVATDataAccess>();
            DataSet vat = dataAccess.GetLocalVATs(null, new FilterCriteria("VATId = '" + vatId.Replace("'", "''") + "'"), null);
            if (vat.Tables.Count > 0 && vat.Tables[0].Rows.Count > 0 && DBValueToCLRConverter.ToInt(vat.Tables[0].Rows[0]["RangeAppl"], 0) != 1)
                return DBValueToCLRConverter.ToDecimal(vat.Tables[0].Rows[0]["Rate"], 0m);
            DataSet ds = dataAccess.GetVATRange(null, new FilterCriteria("VATId = '" + vatId.Replace("'", "''") + "'"), new SortOrder("RangeFrom"));
            if (ds.Tables.Count == 0)
                return 0m;

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                decimal from = DBValueToCLRConverter.ToDecimal(row["RangeFrom"], decimal.MinValue);
                decimal to = DBValueToCLRConverter.ToDecimal(row["RangeTo"], decimal.MaxValue);
                if (amount >= from && amount <= to)
                {
                    description = DBValueToCLRConverter.ToString(Value(row, "RangeDesc"), description);
                    return DBValueToCLRConverter.ToDecimal(row["Rate"], 0m);
                }
            }
            return 0m;
        }

        private VATInfo()
        { }

        private static object Value(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? row[column] : DBNull.Value;
        }

        protected override void Reset_Values()
        {
            _vatId = string.Empty;
            _description = string.Empty;
            _basis = string.Empty;
            _rate = 0m;
        }
    }
}
