using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.GST
{
    /// <summary>
    /// The GST rates that apply to an HSN/SAC code on a date: the code's detail row in force on
    /// that date (v_HSNSACDetail), its price slab when the detail has slabs (v_HSNSACSlab), and the
    /// rates of the GST rate that row names (v_GSTRate). HasValue is false when the code has no
    /// detail in force or its rate is not found.
    /// </summary>
    public class GSTRateInfo : InfoObjectBase
    {
        private string _gstRateId = string.Empty;
        private decimal _igstRate;
        private decimal _cgstRate;
        private decimal _sgstRate;
        private decimal _cessRate;
        private string _taxname = string.Empty;

        public string GSTRateId { get { return _gstRateId; } }
        public decimal IGSTRate { get { return _igstRate; } }
        public decimal CGSTRate { get { return _cgstRate; } }
        public decimal SGSTRate { get { return _sgstRate; } }
        public decimal CESSRate { get { return _cessRate; } }
        public string Taxname { get { return _taxname; } }

        /// <summary>
        /// Finds the rates for the code. The slab is chosen on the unit value: the amount divided
        /// by the quantity, or the RSP when the detail's slab basis is "R". The rates are the same
        /// for every buyer, trade group and state; the caller takes the component it needs.
        /// </summary>
        public static GSTRateInfo Get(string hsnSacCode, decimal amount, decimal rsp, decimal qty, DateTime date,
            string gstin, string tradeGroupId, string stateCode, TaxMethods method)
        {
            GSTRateInfo info = new GSTRateInfo();
            if (string.IsNullOrEmpty(hsnSacCode))
                return info;

            ViewReader reader = new ViewReader();
            DataSet details = reader.Read("v_HSNSACDetail", new FilterCriteria("HSNSACMasterId = '" + hsnSacCode.Replace("'", "''") + "'"));
            DataRow detail = null;
            if (details.Tables.Count > 0)
            {
                foreach (DataRow row in details.Tables[0].Rows)
                {
                    DateTime effective = DBValueToCLRConverter.ToDateTime(row["EffectiveDate"], DateTime.MaxValue);
                    if (effective > date)
                        continue;
                    if (detail == null || effective > DBValueToCLRConverter.ToDateTime(detail["EffectiveDate"], DateTime.MinValue))
                        detail = row;
                }
            }
            if (detail == null)
                return info;

            string gstRateId = DBValueToCLRConverter.ToString(detail["GSTRateId"], string.Empty);
            if (detail.Table.Columns.Contains("Slabappl") && DBValueToCLRConverter.ToBoolean(detail["Slabappl"], false))
            {
                decimal unitValue = (qty != 0) ? amount / qty : amount;
                if (detail.Table.Columns.Contains("Slabbasis") && DBValueToCLRConverter.ToString(detail["Slabbasis"], string.Empty) == "R")
                    unitValue = rsp;

                string detailId = DBValueToCLRConverter.ToString(detail["HSNSACDetailId"], string.Empty);
                DataSet slabs = reader.Read("v_HSNSACSlab", new FilterCriteria("HSNSACDetailId = '" + detailId.Replace("'", "''") + "'"));
                DataRow slab = null;
                if (slabs.Tables.Count > 0)
                {
                    foreach (DataRow row in slabs.Tables[0].Rows)
                    {
                        decimal from = DBValueToCLRConverter.ToDecimal(row["AmountFrom"], 0m);
                        if (from > unitValue)
                            continue;
                        if (slab == null || from > DBValueToCLRConverter.ToDecimal(slab["AmountFrom"], 0m))
                            slab = row;
                    }
                }
                if (slab != null && slab.Table.Columns.Contains("GSTRateId"))
                    gstRateId = DBValueToCLRConverter.ToString(slab["GSTRateId"], gstRateId);
            }
            if (gstRateId.Length == 0)
                return info;

            DataSet rates = reader.Read("v_GSTRate", new FilterCriteria("GSTRateId = '" + gstRateId.Replace("'", "''") + "'"));
            if (rates.Tables.Count == 0 || rates.Tables[0].Rows.Count == 0)
                return info;

            DataRow rate = rates.Tables[0].Rows[0];
            info._gstRateId = gstRateId;
            info._igstRate = DBValueToCLRConverter.ToDecimal(rate["IGSTRate"], 0m);
            info._cgstRate = DBValueToCLRConverter.ToDecimal(rate["CGSTRate"], 0m);
            info._sgstRate = DBValueToCLRConverter.ToDecimal(rate["SGSTRate"], 0m);
            info._cessRate = DBValueToCLRConverter.ToDecimal(rate["CessRate"], 0m);
            if (rate.Table.Columns.Contains("TaxName"))
                info._taxname = DBValueToCLRConverter.ToString(rate["TaxName"], string.Empty);
            info.HasValue = true;
            return info;
        }
    }
}
