/*
 * Supplies loyalty-card data to the POS invoice. A lookup reader lists active card numbers for a
 * selection form, and two read-only info classes are built by static factories. Each data call
 * uses an IPOSCustomerDataAccess resolved from the Unity container where it is needed. Each
 * LPCardPointInfo factory reads the first row of a different data-access query into a fresh
 * instance and sets HasValue only when a row exists. Its accumulation info starts as an empty
 * placeholder and is filled from the web database only when LoadPointsFromWeb is called.
 */
using SortOrder = VeldeBex.Core.SortOrder;
using System;
using System.Data;
using System.IO.Ports;
using Microsoft.Practices.Unity;

using VeldeBex;
using System.Linq;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using VeldeBex.Security;

using IXLEDEX.SharedBusiness;
using IXLEDEX.POS.Invoice.DataAccess;
using System.Data.Common;
using System.Data.SqlClient;

namespace IXLEDEX.POS.Invoice.Business
{
    /// <summary>
    /// Lookup source for choosing a card: fixed form size, a display name, and a DataSet of active
    /// card numbers.
    /// </summary>
    public class POSLPCardLookupReader : ILookupReader
    {
        private IPOSCustomerDataAccess _DAL;
        public POSLPCardLookupReader()
        {
            // Resolved once per reader, so IPOSCustomerDataAccess must be registered in the Unity
            // container before a reader is constructed.
            _DAL = VeldeBex.Unity.Instance.Resolve<IPOSCustomerDataAccess>();
        }

        /// <summary>
        /// Fixed lookup form size: 400 high here and 550 wide below.
        /// </summary>
        public int LookupFormHeight
        {
            get
            {
                return 400;
            }
        }

        public int LookupFormWidth
        {
            get
            {
                return 550;
            }
        }

        public string DisplayName
        {
            get
            {
                return "Card Lookup";
            }
        }

        /// <summary>
        /// Shorthand for GetData(false): returns the card list without a selection column.
        /// </summary>
        public DataSet GetData()
        {
            return GetData(false);
        }
        public DataSet GetData(bool withSelection)
        {
            // This empty DataSet is immediately replaced by the one the data-access call returns.
            DataSet dsItems = new DataSet();
            // Requests only the CardNo column, only rows with Status 'A', sorted by card number.
            // Everything after this assumes the result has a first table.
            dsItems = _DAL.GetCards(new ColumnList("CardNo"),
                                new FilterCriteria("Status = 'A'"),
                                new SortOrder("CardNo"));
            if (withSelection)
            {
                // For multi-select lookups, adds a bool Selected column and moves it to ordinal 0,
                // so it comes before CardNo.
                DataColumn col = new DataColumn("Selected",typeof(bool));
                col.DefaultValue = 0;
                dsItems.Tables[0].Columns.Add(col);
                dsItems.Tables[0].Columns["Selected"].SetOrdinal(0); 
            }
            // Sets extended properties that the lookup form reads to show CardNo with the caption
            // "Card No.", visible, at 20 percent of the width.
            Utilities.AddColumnProperty(dsItems.Tables[0], "CardNo", ExtendedColumnProperties.Caption, "Card No.");
            Utilities.AddColumnProperty(dsItems.Tables[0], "CardNo", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dsItems.Tables[0], "CardNo", ExtendedColumnProperties.WidthInPercentage, 20);
            return dsItems;
        }
    }

    /// <summary>
    /// Point balance for one card (opening, earned, redeemed, shadow redeemed, closing), read from
    /// the web database. The constructor is private, so instances come only from Get.
    /// </summary>
    public class LPCardPointAccumulationInfo : InfoObjectBase
    {
        private int _LPCardBenefitPointId;

        private string _cardNo;

        private string _LPBenefitId;

        private DateTime _effectiveFrom;

        private DateTime? _validUpto;

        private string _benefitName;
        
        private decimal _opening;
        
        private decimal _earned;
        
        private decimal _redeemed;

        private decimal _shadowRedeemed;

        private decimal _closing;

        private LPCardPointAccumulationInfo()
        {
        }

        public string CardNo
        {
            get { return _cardNo; }
        }
        
        public decimal Opening
        {
            get { return _opening; }
        }
        
        public decimal Earned
        {
            get { return _earned; }
        }
        
        public decimal Redeemed
        {
            get { return _redeemed; }
        }

        public decimal ShadowRedeemed
        {
            get { return _shadowRedeemed; }
        }

        public decimal Closing
        {
            get { return _closing; }
        }

        /// <summary>
        /// Gives an empty card number and zero for every amount; a returned instance keeps these
        /// values whenever Get finds no row.
        /// </summary>
        protected override void Reset_Values()
        {
            _cardNo = "";
            _opening = 0.00m;
            _earned = 0.00m;
            _redeemed = 0.00m;
            _shadowRedeemed = 0.00m;
            _closing = 0.00m;
        }

        /// <summary>
        /// Returns without querying, with HasValue left unset, when cardNo is null or empty, when
        /// it is "-1", or when the web connection check fails; the check's message is discarded.
        /// Otherwise it reads the first row of GetAvailablePointsFromWeb.
        /// </summary>
        public static LPCardPointAccumulationInfo Get(string cardNo)
        {

            LPCardPointAccumulationInfo theInfo = new LPCardPointAccumulationInfo();
            if (string.IsNullOrEmpty(cardNo)) return theInfo;
            // "-1" lets LPCardPointInfo build a placeholder without touching the web database.
            if (cardNo == "-1") return theInfo;
            string message = string.Empty;
            if (global::Common.DataSync.Business.SessionManager.ValidateWebDBConnection(out message) == false) return theInfo;

            IPOSCustomerDataAccess dal = VeldeBex.Unity.Instance.Resolve<IPOSCustomerDataAccess>();
            DataTable dt = dal.GetAvailablePointsFromWeb(cardNo);
            // Only the first row is read; any extra rows are ignored, and no rows leaves the empty
            // instance.
            if (dt.Rows.Count > 0)
            {
                // Each column falls back to "" or 0.00m when the value is missing, so a row with
                // NULL balances still yields HasValue true with zeros.
                theInfo._cardNo = DBValueToCLRConverter.ToString(dt.Rows[0]["CardNo"], "");
                theInfo._opening = DBValueToCLRConverter.ToDecimal(dt.Rows[0]["Opening"], 0.00m);
                theInfo._earned = DBValueToCLRConverter.ToDecimal(dt.Rows[0]["Earned"], 0.00m);
                theInfo._redeemed = DBValueToCLRConverter.ToDecimal(dt.Rows[0]["Redeemed"], 0.00m);
                theInfo._shadowRedeemed = DBValueToCLRConverter.ToDecimal(dt.Rows[0]["ShadowRedeemed"], 0.00m);
                theInfo._closing = DBValueToCLRConverter.ToDecimal(dt.Rows[0]["Closing"], 0.00m);

                theInfo.HasValue = true;
            }



            return theInfo;
        }
    }

    /// <summary>
    /// Loyalty point benefit attached to one card: spend-to-point ratio fields, promo
    /// applicability, rounding settings, excluded items and OTP flag, plus its accumulation info.
    /// The constructor is private, so instances come only from the static factories.
    /// </summary>
    public class LPCardPointInfo : InfoObjectBase
    {
        private int _LPCardBenefitId;

        private string _LPCardBenefitDetailId;

        private string _cardNo;

        private string _LPBenefitId;

        private DateTime? _effectiveFrom;

        private string _benefitName;

        private string _nextBenefitName;

        private DateTime? _nextBenefitEffectiveFrom;

        private decimal _amountSpent;

        private decimal _pointsEarned;

        private decimal _pointRedeem;

        private decimal _amountReward;

        private string _loyaltyBenefitApplicabilityDuringBillPromo = string.Empty;

        private int _loyaltyBenefitApplicabilityDuringItemPromo = 0;

        private string _isPntBenefitActive;

        /// <summary>
        /// Holds the point balance separately from the benefit row. It is loaded only by
        /// LoadPointsFromWeb, not by the factories.
        /// </summary>
        private LPCardPointAccumulationInfo _accumulationInfo;

        /// <summary>
        /// Filled by GetBenefitExceptions for the benefit id read from the same row.
        /// </summary>
        private DataTable _exceptions;

        private string _roundBasis;

        private decimal? _roundMultiples;

        private int? _roundLimit;

        private bool _isOTPEnabled;

        private LPCardPointInfo()
        {
        }

        public int LPCardBenefitId
        {
            get { return _LPCardBenefitId; }
        }

        public string LPCardBenefitDetailId
        {
            get { return _LPCardBenefitDetailId; }
        }

        public string CardNo
        {
            get { return _cardNo; }
        }

        public string LPBenefitId
        {
            get { return _LPBenefitId; }
        }

        public DateTime? EffectiveFrom
        {
            get { return _effectiveFrom; }
        }

        public DateTime? NextBenefitEffectiveFrom
        {
            get { return _nextBenefitEffectiveFrom; }
        }

        public string BenefitName
        {
            get { return _benefitName; }
        }

        public string NextPointBenefit
        {
            get { return _nextBenefitName; }
        }

        public decimal AmountSpent
        {
            get { return _amountSpent; }
        }

        public decimal PointsEarned
        {
            get { return _pointsEarned; }
        }

        public decimal PointRedeem
        {
            get { return _pointRedeem; }
        }

        public decimal AmountReward
        {
            get { return _amountReward; }
        }

        public string LoyaltyBenefitApplicabilityDuringBillPromo
        {
            get { return _loyaltyBenefitApplicabilityDuringBillPromo; }
        }
        
        public LPCardPointAccumulationInfo AccumulationInfo
        {
            get { return _accumulationInfo; }
        }

        public DataTable Exceptions
        {
            get { return _exceptions; }
        }

        public string IsPntBenefitActive
        {
            get { return _isPntBenefitActive; }
        }

        public string RoundBasis
        {
            get { return _roundBasis; }
        }

        public decimal? RoundMultiples
        {
            get { return _roundMultiples; }
        }

        public int? RoundLimit
        {
            get { return _roundLimit; }
        }

        public int LoyaltyBenefitApplicabilityDuringItemPromo
        {
            get { return _loyaltyBenefitApplicabilityDuringItemPromo; }
        }

        public bool IsOTPEnabled
        {
            get { return _isOTPEnabled; }
        }

        /// <summary>
        /// Default state: empty strings, zero amounts, null dates and rounding limits, and round
        /// basis "L", the same fallback the factories use. Accumulation info becomes a placeholder
        /// through Get("-1"), which returns at the "-1" check without any database or web call.
        /// </summary>
        protected override void Reset_Values()
        {
            _LPCardBenefitId = 0;
            _cardNo = "";
            _LPBenefitId = "";
            _effectiveFrom = null;
            _nextBenefitEffectiveFrom = null;
            _benefitName = "";
            _nextBenefitName = "";
            _amountSpent = 0.00m;
            _pointsEarned = 0.00m;
            _pointRedeem = 0.00m;
            _amountReward = 0.00m;
            _loyaltyBenefitApplicabilityDuringBillPromo = string.Empty;
            _isPntBenefitActive = "";

            _accumulationInfo = LPCardPointAccumulationInfo.Get("-1");
            _exceptions = new DataTable();
            _roundBasis = "L";
            _roundMultiples = null;
            _roundLimit = null;
            //Default Value only
            _loyaltyBenefitApplicabilityDuringItemPromo = 0;
            _isOTPEnabled = false;
        }

        /// <summary>
        /// Reads the card's current benefit. Unlike the other factories, it returns the empty
        /// instance when the row's IsActive is 0 or NULL (the fallback is 0), so a non-empty result
        /// always comes from a row that passed this check.
        /// </summary>
        public static LPCardPointInfo GetCurrentBenefit(string cardNo)
        {
            LPCardPointInfo theInfo = new LPCardPointInfo();
            if (string.IsNullOrEmpty(cardNo)) return theInfo;

            IPOSCustomerDataAccess dal = VeldeBex.Unity.Instance.Resolve<IPOSCustomerDataAccess>();
            DataTable dt = null;


            // The first row is used; an empty result leaves HasValue unset.
            dt = dal.GetCurrentPointBenefit(cardNo);
            if (dt.Rows.Count > 0)
            {
                int isActive = DBValueToCLRConverter.ToInt(dt.Rows[0]["IsActive"], 0);
                if (isActive == 0) return theInfo;

                theInfo._LPCardBenefitId = DBValueToCLRConverter.ToInt(dt.Rows[0]["LPCardBenefitId"], 0);
                theInfo._LPCardBenefitDetailId = DBValueToCLRConverter.ToString(dt.Rows[0]["LPCardBenefitDetailId"], "");
                theInfo._cardNo = DBValueToCLRConverter.ToString(dt.Rows[0]["CardNo"], "");
                theInfo._LPBenefitId = DBValueToCLRConverter.ToString(dt.Rows[0]["LPBenefitId"], "");
                theInfo._effectiveFrom = DBValueToCLRConverter.ToNullableDateTime(dt.Rows[0]["EffectiveFrom"]);
                theInfo._benefitName = DBValueToCLRConverter.ToString(dt.Rows[0]["Benefit"], "");
                theInfo._amountSpent = DBValueToCLRConverter.ToDecimal(dt.Rows[0]["PntAmountSpend"], 0.00m);
                theInfo._pointsEarned = DBValueToCLRConverter.ToDecimal(dt.Rows[0]["PntPointEarned"], 0.00m);
                theInfo._pointRedeem = DBValueToCLRConverter.ToDecimal(dt.Rows[0]["PntPointRedeem"], 0.00m);
                theInfo._amountReward = DBValueToCLRConverter.ToDecimal(dt.Rows[0]["PntAmountReward"], 0.00m);
                // Falls back to "A" when the column is NULL. The int flag on the next line falls
                // back to 0.
                theInfo._loyaltyBenefitApplicabilityDuringBillPromo = DBValueToCLRConverter.ToString(dt.Rows[0]["IsApplOnBillPromoItem"], "A");
                theInfo._loyaltyBenefitApplicabilityDuringItemPromo = DBValueToCLRConverter.ToInt(dt.Rows[0]["IsapplicableForPromoItem"], 0);
                // A second data-access call. It must come after _LPBenefitId is assigned, since it
                // is keyed on that id; an empty id still makes the call.
                theInfo._exceptions = dal.GetBenefitExceptions(theInfo._LPBenefitId);
                theInfo._isPntBenefitActive = (DBValueToCLRConverter.ToBoolean(dt.Rows[0]["IsActive"]) ? "Yes" : "No");
                // Rounding settings: basis falls back to "L", while multiples and limit stay null
                // when the columns are NULL, so callers must handle unset rounding.
                theInfo._roundBasis = DBValueToCLRConverter.ToString(dt.Rows[0]["RoundBasis"], "L");
                theInfo._roundMultiples = DBValueToCLRConverter.ToNullableDecimal(dt.Rows[0]["RoundMultiples"]);
                theInfo._roundLimit = DBValueToCLRConverter.ToNullableInt(dt.Rows[0]["RoundLimit"]);
                theInfo._isOTPEnabled = DBValueToCLRConverter.ToBoolean(dt.Rows[0]["IsOTPEnabled"]);

                theInfo.HasValue = true;
            }

            return theInfo;
        }

        /// <summary>
        /// Reads the benefit assigned to the card. No IsActive check is made, so inactive
        /// assignments are returned with IsPntBenefitActive "No".
        /// </summary>
        public static LPCardPointInfo GetAssignedBenefit(string cardNo)
        {
            LPCardPointInfo theInfo = new LPCardPointInfo();
            if (string.IsNullOrEmpty(cardNo)) return theInfo;

            IPOSCustomerDataAccess dal = VeldeBex.Unity.Instance.Resolve<IPOSCustomerDataAccess>();
            DataTable dt = null;


            dt = dal.GetAssignedBenefit(cardNo);
            if (dt.Rows.Count > 0)
            {
                theInfo._LPCardBenefitId = DBValueToCLRConverter.ToInt(dt.Rows[0]["LPCardBenefitId"], 0);
                theInfo._LPCardBenefitDetailId = DBValueToCLRConverter.ToString(dt.Rows[0]["LPCardBenefitDetailId"], "");
                theInfo._cardNo = DBValueToCLRConverter.ToString(dt.Rows[0]["CardNo"], "");
                theInfo._LPBenefitId = DBValueToCLRConverter.ToString(dt.Rows[0]["LPBenefitId"], "");
                // Unlike the other two factories, a NULL EffectiveFrom becomes the current time
                // instead of null. For example, a row with no start date reports DateTime.Now at
                // the moment of loading.
                theInfo._effectiveFrom = DBValueToCLRConverter.ToDateTime(dt.Rows[0]["EffectiveFrom"], DateTime.Now);
                theInfo._benefitName = DBValueToCLRConverter.ToString(dt.Rows[0]["Benefit"], "");
                theInfo._amountSpent = DBValueToCLRConverter.ToDecimal(dt.Rows[0]["PntAmountSpend"], 0.00m);
                theInfo._pointsEarned = DBValueToCLRConverter.ToDecimal(dt.Rows[0]["PntPointEarned"], 0.00m);
                theInfo._pointRedeem = DBValueToCLRConverter.ToDecimal(dt.Rows[0]["PntPointRedeem"], 0.00m);
                theInfo._amountReward = DBValueToCLRConverter.ToDecimal(dt.Rows[0]["PntAmountReward"], 0.00m);
                theInfo._loyaltyBenefitApplicabilityDuringBillPromo = DBValueToCLRConverter.ToString(dt.Rows[0]["IsApplOnBillPromoItem"], "A");
                theInfo._loyaltyBenefitApplicabilityDuringItemPromo = DBValueToCLRConverter.ToInt(dt.Rows[0]["IsapplicableForPromoItem"], 0);
                theInfo._exceptions = dal.GetBenefitExceptions(theInfo._LPBenefitId);
                theInfo._isPntBenefitActive = (DBValueToCLRConverter.ToBoolean(dt.Rows[0]["IsActive"]) ? "Yes" : "No");
                theInfo._roundBasis = DBValueToCLRConverter.ToString(dt.Rows[0]["RoundBasis"], "L");
                theInfo._roundMultiples = DBValueToCLRConverter.ToNullableDecimal(dt.Rows[0]["RoundMultiples"]);
                theInfo._roundLimit = DBValueToCLRConverter.ToNullableInt(dt.Rows[0]["RoundLimit"]);
                theInfo._isOTPEnabled = DBValueToCLRConverter.ToBoolean(dt.Rows[0]["IsOTPEnabled"]);

                theInfo.HasValue = true;
            }

            return theInfo;
        }

        /// <summary>
        /// Reads the card's next benefit through GetNextPointBenefit. The mapping is the same as
        /// for the current benefit, but with no IsActive check and a nullable EffectiveFrom.
        /// </summary>
        public static LPCardPointInfo GetNextBenefit(string cardNo)
        {
            LPCardPointInfo theInfo = new LPCardPointInfo();
            if (string.IsNullOrEmpty(cardNo)) return theInfo;

            IPOSCustomerDataAccess dal = VeldeBex.Unity.Instance.Resolve<IPOSCustomerDataAccess>();
            DataTable dt = null;


            dt = dal.GetNextPointBenefit(cardNo);
            if (dt.Rows.Count > 0)
            {
                theInfo._LPCardBenefitId = DBValueToCLRConverter.ToInt(dt.Rows[0]["LPCardBenefitId"], 0);
                theInfo._LPCardBenefitDetailId = DBValueToCLRConverter.ToString(dt.Rows[0]["LPCardBenefitDetailId"], "");
                theInfo._cardNo = DBValueToCLRConverter.ToString(dt.Rows[0]["CardNo"], "");
                theInfo._LPBenefitId = DBValueToCLRConverter.ToString(dt.Rows[0]["LPBenefitId"], "");
                theInfo._effectiveFrom = DBValueToCLRConverter.ToNullableDateTime(dt.Rows[0]["EffectiveFrom"]);
                theInfo._benefitName = DBValueToCLRConverter.ToString(dt.Rows[0]["Benefit"], "");
                theInfo._amountSpent = DBValueToCLRConverter.ToDecimal(dt.Rows[0]["PntAmountSpend"], 0.00m);
                theInfo._pointsEarned = DBValueToCLRConverter.ToDecimal(dt.Rows[0]["PntPointEarned"], 0.00m);
                theInfo._pointRedeem = DBValueToCLRConverter.ToDecimal(dt.Rows[0]["PntPointRedeem"], 0.00m);
                theInfo._amountReward = DBValueToCLRConverter.ToDecimal(dt.Rows[0]["PntAmountReward"], 0.00m);
                theInfo._loyaltyBenefitApplicabilityDuringBillPromo = DBValueToCLRConverter.ToString(dt.Rows[0]["IsApplOnBillPromoItem"], "A");
                theInfo._loyaltyBenefitApplicabilityDuringItemPromo = DBValueToCLRConverter.ToInt(dt.Rows[0]["IsapplicableForPromoItem"], 0);
                theInfo._exceptions = dal.GetBenefitExceptions(theInfo._LPBenefitId);
                theInfo._isPntBenefitActive = (DBValueToCLRConverter.ToBoolean(dt.Rows[0]["IsActive"]) ? "Yes" : "No");
                theInfo._roundBasis = DBValueToCLRConverter.ToString(dt.Rows[0]["RoundBasis"], "L");
                theInfo._roundMultiples = DBValueToCLRConverter.ToNullableDecimal(dt.Rows[0]["RoundMultiples"]);
                theInfo._roundLimit = DBValueToCLRConverter.ToNullableInt(dt.Rows[0]["RoundLimit"]);
                theInfo._isOTPEnabled = DBValueToCLRConverter.ToBoolean(dt.Rows[0]["IsOTPEnabled"]);
                
                theInfo.HasValue = true;
            }

            return theInfo;
        }

        /// <summary>
        /// Same as GetCurrentBenefit, so an inactive current benefit yields an instance with
        /// HasValue unset.
        /// </summary>
        public static LPCardPointInfo Get(string cardNo)
        {
            return GetCurrentBenefit(cardNo);
        }

        /// <summary>
        /// Replaces the accumulation info with a fresh web lookup for this card. If _cardNo is null
        /// or empty, the result is an empty placeholder, and a failed connection check also leaves
        /// an empty one. Calling it again repeats the web query.
        /// </summary>
        public void LoadPointsFromWeb()
        {
            _accumulationInfo = LPCardPointAccumulationInfo.Get(_cardNo);
        }
    }
}
