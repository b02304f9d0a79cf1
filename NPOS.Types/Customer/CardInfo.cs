using System;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.Customer
{
    /// <summary>
    /// One loyalty card, read from v_LPCard through ICustomerDataAccess.
    /// </summary>
    public class CardInfo : InfoObjectBase
    {
        string _cardNo;
        CardStatus _status;
        int _seq;
        int? _validityInMonths;
        DateTime? _validUpto;
        long _dataVersion;
        bool _isExpired;

        public string CardNo { get { return _cardNo; } }

        public CardStatus CardStatus { get { return _status; } }

        public int Seq { get { return _seq; } }

        public int? ValidityInMonths { get { return _validityInMonths; } }

        public DateTime? ValidUpto { get { return _validUpto; } }

        public long Dataversion { get { return _dataVersion; } }

        /// <summary>True when the card's validity ended before today.</summary>
        public bool IsExpired { get { return _isExpired; } }

        [NonSerialized] CardPointBenefitInfo _pointBenefit;
        [NonSerialized] CardDiscountBenefitInfo _discountBenefit;

        /// <summary>The points benefit the card holds today; read once per card number.</summary>
        public CardPointBenefitInfo PointBenefit
        {
            get
            {
                if (_pointBenefit == null || _pointBenefit.CardNo != _cardNo)
                    _pointBenefit = CardPointBenefitInfo.Get(_cardNo);
                return _pointBenefit;
            }
        }

        /// <summary>The discount benefit the card holds today; read once per card number.</summary>
        public CardDiscountBenefitInfo DiscountBenefit
        {
            get
            {
                if (_discountBenefit == null || _discountBenefit.CardNo != _cardNo)
                    _discountBenefit = CardDiscountBenefitInfo.Get(_cardNo);
                return _discountBenefit;
            }
        }

        /// <summary>
        /// The card with the number. HasValue is false for an empty number or an unknown card.
        /// </summary>
        public static CardInfo Get(string cardNo)
        {
            CardInfo info = new CardInfo();
            if (string.IsNullOrEmpty(cardNo))
                return info;

            ICustomerDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<ICustomerDataAccess>();
            DataSet ds = dataAccess.GetCard(null, new FilterCriteria("CardNo = '" + cardNo.Replace("'", "''") + "'"), null);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            DataRow row = ds.Tables[0].Rows[0];
            info._cardNo = DBValueToCLRConverter.ToString(row["CardNo"], string.Empty);
            info._status = ToCardStatus(DBValueToCLRConverter.ToString(row["Status"], "A"));
            info._seq = DBValueToCLRConverter.ToInt(row["Seq"], 0);
            info._validityInMonths = DBValueToCLRConverter.ToNullableInt(row["ValidityInMonths"]);
            info._validUpto = DBValueToCLRConverter.ToNullableDateTime(row["ValidUpto"]);
            info._dataVersion = DBValueToCLRConverter.ToNullableBigInt64(row["DataVersion"]) ?? 0;
            info._isExpired = info._validUpto.HasValue && info._validUpto.Value.Date < VeldeBex.AppContext.CurrentDate.Date;
            info.HasValue = true;
            return info;
        }

        /// <summary>
        /// The status of a stored code: N new, A allocated, I issued, U used, C cancelled.
        /// </summary>
        private static CardStatus ToCardStatus(string code)
        {
            switch ((code ?? string.Empty).Trim().ToUpper())
            {
                case "N": return CardStatus.New;
                case "I": return CardStatus.Issued;
                case "U": return CardStatus.Used;
                case "C": return CardStatus.Cancelled;
                default: return CardStatus.Allocated;
            }
        }

        private CardInfo()
        { }

        protected override void Reset_Values()
        {
            _cardNo = string.Empty;
            _status = CardStatus.Allocated;
            _seq = 0;
            _validityInMonths = null;
            _validUpto = null;
            _dataVersion = 0;
            _isExpired = false;
        }
    }
}
