using System;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.Customer
{
    /// <summary>
    /// The loyalty benefit a card holds today (the latest row of v_LPCardBenefit in effect), with
    /// its exception lines (v_LPBenefitExpDetail).
    /// </summary>
    [Serializable]
    public abstract class CardBenefitInfo : InfoObjectBase
    {
        DataRow _row;
        DataTable _exceptions;
        string _cardNo = string.Empty;

        /// <summary>The card the benefit was read for.</summary>
        public string CardNo { get { return _cardNo; } }

        public string LPBenefitId { get { return Text("LPBenefitId"); } }
        public string LPCardBenefitDetailId { get { return Text("LPCardBenefitDetailId"); } }
        public string BenefitName { get { return Text("Benefit"); } }
        public string Name { get { return Text("Benefit"); } }
        public string FieldName { get { return Text("Description"); } }
        /// <summary>The start date as the screens show it (the application short date format), empty when none.</summary>
        public string EffectiveFrom { get { DateTime? date = DBValueToCLRConverter.ToNullableDateTime(Value("EffectiveFrom")); return date.HasValue ? date.Value.ToString(VeldeBex.AppContext.ShortDateFormat) : string.Empty; } }
        /// <summary>"Yes" when the card's benefit row is active, "No" when not, empty when the card has none.</summary>
        protected string ActiveText { get { return _row == null ? string.Empty : (DBValueToCLRConverter.ToBoolean(Value("IsActive"), false) ? "Yes" : "No"); } }
        /// <summary>"A" applies with a bill promotion, "N" not, "E" on the items the promotion leaves.</summary>
        public string LoyaltyBenefitApplicabilityDuringBillPromo { get { return Text("IsApplicableForBillPromoItem"); } }
        /// <summary>1 when the benefit also applies to items under an item promotion, else 0.</summary>
        public int LoyaltyBenefitApplicabilityDuringItemPromo { get { return DBValueToCLRConverter.ToInt(Value("IsApplForItemPromo"), 0); } }
        public bool IsOTPEnabled { get { return DBValueToCLRConverter.ToBoolean(Value("OTPEnabled"), false); } }

        /// <summary>The benefit's exception lines (by division, section, ... category).</summary>
        public DataTable Exceptions { get { return _exceptions; } }

        /// <summary>Loads the benefit in effect today of the mode ("D" or "P") for the card.</summary>
        protected void Load(string cardNo, bool pointMode)
        {
            Reset();
            _cardNo = cardNo ?? string.Empty;
            if (string.IsNullOrEmpty(cardNo))
                return;

            ICustomerDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<ICustomerDataAccess>();
            DataTable table = pointMode ? dataAccess.GetCurrentPointBenefit(cardNo) : dataAccess.GetCurrentDiscountBenefit(cardNo);
            if (table == null || table.Rows.Count == 0)
                return;

            _row = table.Rows[0];
            _exceptions = dataAccess.GetBenefitExceptions(LPBenefitId) ?? new DataTable("LPBenefitException");
            HasValue = true;
        }

        protected object Value(string column)
        {
            if (_row == null || !_row.Table.Columns.Contains(column))
                return DBNull.Value;
            return _row[column];
        }

        protected string Text(string column)
        {
            return DBValueToCLRConverter.ToString(Value(column), string.Empty);
        }

        protected decimal Number(string column)
        {
            return DBValueToCLRConverter.ToDecimal(Value(column), 0m);
        }

        protected override void Reset_Values()
        {
            _row = null;
            _exceptions = new DataTable("LPBenefitException");
        }
    }

    /// <summary>The discount benefit of a card.</summary>
    [Serializable]
    public class CardDiscountBenefitInfo : CardBenefitInfo
    {
        /// <summary>The discount percent.</summary>
        public decimal DiscountFactor { get { return Number("DisFactor"); } }
        public string IsDiscBenefitActive { get { return ActiveText; } }

        public static CardDiscountBenefitInfo Get(string cardNo)
        {
            CardDiscountBenefitInfo info = new CardDiscountBenefitInfo();
            info.Load(cardNo, false);
            return info;
        }
    }

    /// <summary>The points benefit of a card: points earned per amount spent, and their worth.</summary>
    [Serializable]
    public class CardPointBenefitInfo : CardBenefitInfo
    {
        CardPointAccumulationInfo _accumulation = new CardPointAccumulationInfo();

        public decimal AmountSpent { get { return Number("PntAmountSpend"); } }
        public string IsPntBenefitActive { get { return ActiveText; } }
        public decimal PointsEarned { get { return Number("PntPointEarned"); } }
        public decimal PointRedeem { get { return Number("PntPointRemeemed"); } }
        public decimal AmountReward { get { return Number("PntAmountRewarded"); } }
        public string RoundBasis { get { return Text("RoundBasis"); } }
        public decimal? RoundMultiples { get { return DBValueToCLRConverter.ToNullableDecimal(Value("RoundMultiples")); } }
        public int? RoundLimit { get { return DBValueToCLRConverter.ToNullableInt(Value("RoundLimit")); } }

        /// <summary>The card's points balance; filled by LoadPointsFromWeb.</summary>
        public CardPointAccumulationInfo AccumulationInfo { get { return _accumulation; } }

        public static CardPointBenefitInfo Get(string cardNo)
        {
            CardPointBenefitInfo info = new CardPointBenefitInfo();
            info.Load(cardNo, true);
            return info;
        }

        /// <summary>Reads the card's points balance from the web database.</summary>
        public void LoadPointsFromWeb()
        {
            _accumulation = new CardPointAccumulationInfo();
            if (string.IsNullOrEmpty(CardNo))
                return;

            ICustomerDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<ICustomerDataAccess>();
            DataTable table = dataAccess.GetAvailablePointsFromWeb(CardNo);
            if (table != null && table.Rows.Count > 0)
                _accumulation = new CardPointAccumulationInfo(table.Rows[0]);
        }
    }

    /// <summary>A card's points: opening, earned, redeemed (and held for a bill not yet saved), closing.</summary>
    [Serializable]
    public class CardPointAccumulationInfo : InfoObjectBase
    {
        public decimal Opening { get; private set; }
        public decimal Earned { get; private set; }
        public decimal Redeemed { get; private set; }
        public decimal ShadowRedeemed { get; private set; }
        public decimal Closing { get; private set; }

        public CardPointAccumulationInfo()
        {
        }

        public CardPointAccumulationInfo(DataRow row)
        {
            Opening = Read(row, "Opening");
            Earned = Read(row, "Earned");
            Redeemed = Read(row, "Redeemed");
            ShadowRedeemed = Read(row, "ShadowRedeemed");
            Closing = Read(row, "Closing");
            HasValue = true;
        }

        private static decimal Read(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? DBValueToCLRConverter.ToDecimal(row[column], 0m) : 0m;
        }
    }
}
