using System;
using System.Data;

using VeldeBex;
using VeldeBex.EventBroker;

using System.Collections.Generic;
using System.Linq;
using System.Data.Linq.Mapping;

using Microsoft.Practices.Unity;

using IXLEDEX.POS.Invoice.DataAccess;
using IXLEDEX.POS.Terminal.Business;

#pragma warning disable 1591, 649


namespace IXLEDEX.POS.Invoice.Business
{
#pragma warning restore 1591, 649

#pragma warning disable 1591
    /// <summary >
    /// Holds the current and next LP Card Discount Detail information for a customer card.
    /// </summary >
    public class LPCardDiscountInfo : VeldeBex.Core.InfoObjectBase
    {
#pragma warning restore 1591

        #region Member Variable Declarations
        private int _LPCardBenefitId;
        private string _LPCardBenefitDetailId;
        private string _cardNo;
        private string _LPBenefitId;
        private DateTime? _effectiveFrom;
        private string _nextBenefitEffectiveFrom = null;
        private string _benefitName;
        private string _nextBenefitName = string.Empty;
        private string _loyaltyBenefitApplicabilityDuringBillPromo = string.Empty;
        private int _loyaltyBenefitApplicabilityDuringItemPromo = 0;
        private string _isDiscBenefitActive = string.Empty;
        private decimal _discountFactor;
        private bool _isOTPEnabled;
        private DataTable _exceptions;
        #endregion

        #region Public Properties
        /// <summary>
        /// Loyalty Card Benefit ID (0 if no benefit was found for the card).
        /// </summary>
        public int LPCardBenefitId
        {
            get { return _LPCardBenefitId; }
        }
        /// <summary>
        /// LoyaltyPromotionDetailId (Set to an empty string if no promotion was found).
        /// </summary>
        public string LPCardBenefitDetailId
        {
            get { return _LPCardBenefitDetailId; }
        }
        /// <summary>
        /// Customer Card Number.
        /// </summary>
        public string CardNo
        {
            get { return _cardNo; }
        }
        /// <summary>
        /// Loyalty Promotion ID.
        /// </summary>
        public string LPBenefitId
        {
            get { return _LPBenefitId; }
        }
        /// <summary>
        /// Date from which the benefit is effective.
        /// </summary>
        public DateTime? EffectiveFrom
        {
            get { return _effectiveFrom; }
        }
        /// <summary>
        /// Effective From date of next benefit
        /// </summary>
        public string NextBenefitEffectiveFrom
        {
            get { return _nextBenefitEffectiveFrom; }
        }
        /// <summary>
        /// Name of the (current) Discount Benefit defined for the Loyalty Card.
        /// </summary>
        public string BenefitName
        {
            get { return _benefitName; }
        }
        /// <summary>
        /// Name of the (next) Discount Benefit defined for the Loyalty Card.
        /// </summary>
        public string NextDiscountBenefit
        {
            get { return _nextBenefitName; }
        }
        /// <summary>
        /// Discount factor used for this loyalty discount.
        /// </summary>
        public decimal DiscountFactor
        {
            get { return _discountFactor; }
        }
        /// <summary>
        /// Specifies whether the Loyalty Benefit is applicable during a Bill Promotion.
        /// Possible values include:
        /// <list type="bullet">
        /// <item> <description>'Y' (Applicable)</description> </item>
        /// <item> <description>'N' (Not Applicable)</description> </item>
        /// <item> <description>'A' (Applicable Always)</description> </item>
        /// </list>
        /// </summary>
        public string LoyaltyBenefitApplicabilityDuringBillPromo
        {
            get { return _loyaltyBenefitApplicabilityDuringBillPromo; }
        }
        /// <summary>
        /// List of discount exceptions
        /// </summary>
        public DataTable Exceptions
        {
            get { return _exceptions; }
        }
        /// <summary>
        /// Specifies whether the Loyalty Benefit is IsActive or not.
        /// </summary>
        public string IsDiscBenefitActive
        {
            get { return _isDiscBenefitActive; }
        }
        /// <summary>
        /// Specifies whether the Loyalty Benefit is applicable during a Item Promotion.        
        /// </summary>
        public int LoyaltyBenefitApplicabilityDuringItemPromo
        {
            get { return _loyaltyBenefitApplicabilityDuringItemPromo; }
        }
        ///<summary>
        /// True, If OTP is enabled for selected customer card otherwise false.
        ///</summary>
        public bool IsOTPEnabled
        {
            get { return _isOTPEnabled; }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Restores the empty state: benefit id 0, strings empty, dates null, factor 0 and a fresh
        /// empty exceptions table, so readers of an empty info never meet a null string or table
        /// apart from the two dates.
        /// </summary>
        protected override void Reset_Values()
        {
            _LPCardBenefitId = 0;
            _cardNo = string.Empty;
            _LPBenefitId = string.Empty;
            _LPCardBenefitDetailId = string.Empty;
            _effectiveFrom = null;
            _nextBenefitEffectiveFrom = null;
            _benefitName = string.Empty;
            _nextBenefitName = string.Empty;
            _discountFactor = 0.00M;
            _loyaltyBenefitApplicabilityDuringBillPromo = string.Empty;
            _isDiscBenefitActive = string.Empty;
            _exceptions = new DataTable();
            _loyaltyBenefitApplicabilityDuringItemPromo = 0;
            _isOTPEnabled = false;
        }
        #endregion

        #region Public Static Methods

        /// <summary>
        /// Retrieves the current applicable discount Benefit for the specified card
        /// </summary>
        /// <param name="cardNo">Loyalty Card No</param>
        public static LPCardDiscountInfo GetCurrentBenefit(string cardNo)
        {
            // HasValue is set only after a row has been copied, so every early return hands back
            // an empty info rather than null.
            LPCardDiscountInfo theInfo = new LPCardDiscountInfo();
            // A null or empty card number never reaches the database.
            if (string.IsNullOrEmpty(cardNo))
                return theInfo;            
            IPOSCustomerDataAccess posCustomerDataAccess = Unity.Instance.Resolve<IPOSCustomerDataAccess>();
            DataTable dtDiscountBenefit = null;
            dtDiscountBenefit = posCustomerDataAccess.GetCurrentDiscountBenefit(cardNo);
            // Only the first row is read; any further rows returned for the card are ignored.
            if (dtDiscountBenefit.Rows.Count > 0)
            {
                // A null IsActive converts to 0, so a benefit with no active flag counts as
                // inactive and the empty info is returned.
                int isActive = DBValueToCLRConverter.ToInt(dtDiscountBenefit.Rows[0]["IsActive"], 0);
                if (isActive == 0) //if the benefit is inactive then return an empty info
                    return theInfo;

                theInfo._LPCardBenefitId = DBValueToCLRConverter.ToInt(dtDiscountBenefit.Rows[0]["LPCardBenefitId"], 0);
                theInfo._LPCardBenefitDetailId = DBValueToCLRConverter.ToString(dtDiscountBenefit.Rows[0]["LPCardBenefitDetailId"], "");
                theInfo._cardNo = DBValueToCLRConverter.ToString(dtDiscountBenefit.Rows[0]["CardNo"], "");
                theInfo._LPBenefitId = DBValueToCLRConverter.ToString(dtDiscountBenefit.Rows[0]["LPBenefitId"], "");
                theInfo._effectiveFrom = DBValueToCLRConverter.ToNullableDateTime(dtDiscountBenefit.Rows[0]["EffectiveFrom"]);
                theInfo._benefitName = DBValueToCLRConverter.ToString(dtDiscountBenefit.Rows[0]["Benefit"], "");
                theInfo._discountFactor = DBValueToCLRConverter.ToDecimal(dtDiscountBenefit.Rows[0]["DisFactor"], 0.00M);
                // A null column falls back to "A", so the benefit applies alongside bill
                // promotions unless the data says otherwise.
                theInfo._loyaltyBenefitApplicabilityDuringBillPromo = DBValueToCLRConverter.ToString(dtDiscountBenefit.Rows[0]["IsApplOnBillPromoItem"], "A");
                theInfo._loyaltyBenefitApplicabilityDuringItemPromo = DBValueToCLRConverter.ToInt(dtDiscountBenefit.Rows[0]["IsapplicableForPromoItem"], 0);
                // Exceptions are looked up by benefit id, so this call must come after
                // _LPBenefitId is assigned.
                theInfo._exceptions = posCustomerDataAccess.GetBenefitExceptions(theInfo._LPBenefitId);
                // Kept as the text "Yes" or "No" rather than a flag, matching the string type of
                // IsDiscBenefitActive.
                theInfo._isDiscBenefitActive = DBValueToCLRConverter.ToBoolean(dtDiscountBenefit.Rows[0]["IsActive"])? "Yes": "No";
                theInfo._isOTPEnabled = DBValueToCLRConverter.ToBoolean(dtDiscountBenefit.Rows[0]["IsOTPEnabled"]);
                // Callers tell a found benefit from an empty one by HasValue, so it is set only
                // once every field is filled.
                theInfo.HasValue = true;
            }
            return theInfo;
        }
        /// <summary>
        /// Retrieves the next discount Benefit for the specified card
        /// </summary>
        /// <param name="cardNo">Loyalty Card No</param>
        public static LPCardDiscountInfo GetNextBenefit(string cardNo)
        {
            LPCardDiscountInfo theInfo = new LPCardDiscountInfo();
            if (string.IsNullOrEmpty(cardNo))
                return theInfo;
            IPOSCustomerDataAccess posCustomerDataAccess = Unity.Instance.Resolve<IPOSCustomerDataAccess>();
            DataTable dtDiscountBenefit = posCustomerDataAccess.GetNextDiscountBenefit(cardNo);
            dtDiscountBenefit = posCustomerDataAccess.GetNextDiscountBenefit(cardNo);
            // Unlike the current benefit there is no IsActive gate here: an inactive next benefit
            // is still returned, with IsDiscBenefitActive set to "No".
            if (dtDiscountBenefit.Rows.Count > 0)
            {
                theInfo._LPCardBenefitId = DBValueToCLRConverter.ToInt(dtDiscountBenefit.Rows[0]["LPCardBenefitId"], 0);
                theInfo._LPCardBenefitDetailId = DBValueToCLRConverter.ToString(dtDiscountBenefit.Rows[0]["LPCardBenefitDetailId"], "");
                theInfo._cardNo = DBValueToCLRConverter.ToString(dtDiscountBenefit.Rows[0]["CardNo"], "");
                theInfo._LPBenefitId = DBValueToCLRConverter.ToString(dtDiscountBenefit.Rows[0]["LPBenefitId"], "");
                theInfo._effectiveFrom = DBValueToCLRConverter.ToNullableDateTime(dtDiscountBenefit.Rows[0]["EffectiveFrom"]);
                theInfo._benefitName = DBValueToCLRConverter.ToString(dtDiscountBenefit.Rows[0]["Benefit"], "");
                theInfo._discountFactor = DBValueToCLRConverter.ToDecimal(dtDiscountBenefit.Rows[0]["DisFactor"], 0.00M);
                theInfo._loyaltyBenefitApplicabilityDuringBillPromo = DBValueToCLRConverter.ToString(dtDiscountBenefit.Rows[0]["IsApplOnBillPromoItem"], "A");
                theInfo._loyaltyBenefitApplicabilityDuringItemPromo = DBValueToCLRConverter.ToInt(dtDiscountBenefit.Rows[0]["IsapplicableForPromoItem"], 0);
                theInfo._exceptions = posCustomerDataAccess.GetBenefitExceptions(theInfo._LPBenefitId);
                theInfo._isDiscBenefitActive = DBValueToCLRConverter.ToBoolean(dtDiscountBenefit.Rows[0]["IsActive"]) ? "Yes" : "No";
                theInfo._isOTPEnabled = DBValueToCLRConverter.ToBoolean(dtDiscountBenefit.Rows[0]["IsOTPEnabled"]);
                theInfo.HasValue = true;
            }
            return theInfo;
        }
        /// <summary>
        /// Retrieves the Loyalty type benefit/discount applicable for a specified Customer Card on current date.
        /// </summary>
        /// <param name="cardNo">Loyalty Card</param>
        public static LPCardDiscountInfo Get(string cardNo)
        {
            // Only the current benefit is consulted; the next benefit is never used as a fallback.
            return GetCurrentBenefit(cardNo);
        }
        #endregion

        #region Constructor
        private LPCardDiscountInfo()
        { }
        #endregion
    }
}
