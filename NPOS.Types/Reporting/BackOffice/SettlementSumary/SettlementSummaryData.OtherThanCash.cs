/*
 * Gives the OtherThanCashCollection row typed accessors for the three columns its table adds by
 * name only, looked up by column name on each access; a null Particulars reads as null and a null
 * decimal reads as 0m, so DBNull need not be checked first.
 */
using System;

namespace NPOS.Types.Reporting.BackOffice.SettlementSumary
{
    public partial class SettlementSummaryData
    {
        public partial class OtherThanCashCollectionRow
        {
            public string Particulars
            {
                get { return this["Particulars"] as string; }
                set { this["Particulars"] = value; }
            }

            public decimal ForExAmt
            {
                get { return IsNull("ForExAmt") ? 0m : (decimal)this["ForExAmt"]; }
                set { this["ForExAmt"] = value; }
            }

            public decimal Amount
            {
                get { return IsNull("Amount") ? 0m : (decimal)this["Amount"]; }
                set { this["Amount"] = value; }
            }
        }
    }
}
