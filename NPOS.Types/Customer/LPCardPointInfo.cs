using System;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.Customer
{
    /// <summary>
    /// A loyalty card's point benefit (v_LPCardBenefit, mode "P") read through ICustomerDataAccess.
    /// </summary>
    public class LPCardPointInfo : InfoObjectBase
    {
        string _benefitId;
        string _benefitName;
        DateTime _effectiveFrom;

        public string BenefitId { get { return _benefitId; } }

        public string BenefitName { get { return _benefitName; } }

        /// <summary>The start date as the screens show it (the application short date format), empty when none.</summary>
        public string EffectiveFrom { get { return HasValue ? _effectiveFrom.ToString(VeldeBex.AppContext.ShortDateFormat) : string.Empty; } }

        /// <summary>
        /// The card's next point benefit, the first that starts after today. HasValue is false when
        /// none is planned.
        /// </summary>
        public static LPCardPointInfo GetNextBenefit(string cardNo)
        {
            LPCardPointInfo info = new LPCardPointInfo();
            if (string.IsNullOrEmpty(cardNo))
                return info;

            ICustomerDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<ICustomerDataAccess>();
            DataTable table = dataAccess.GetNextPointBenefit(cardNo);
            if (table == null || table.Rows.Count == 0)
                return info;

            DataRow row = table.Rows[0];
            info._benefitId = DBValueToCLRConverter.ToString(Value(row, "LPBenefitId"), string.Empty);
            info._benefitName = DBValueToCLRConverter.ToString(Value(row, "BenefitName"), string.Empty);
            info._effectiveFrom = DBValueToCLRConverter.ToDateTime(Value(row, "EffectiveFrom"), DateTime.MinValue);
            info.HasValue = true;
            return info;
        }

        private LPCardPointInfo()
        { }

        private static object Value(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? row[column] : DBNull.Value;
        }

        protected override void Reset_Values()
        {
            _benefitId = string.Empty;
            _benefitName = string.Empty;
            _effectiveFrom = DateTime.MinValue;
        }
    }
}
