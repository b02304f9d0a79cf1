/*
 * Value types carrying promotion terms: discount and fixed-price settings, a sort key with its
 * order, and a bill-level promotion with its slab range and matching items.
 */
namespace IXLEDEX.POS.Invoice.Business.Promotion
{
    /// <summary>
    /// The three values can be set only through the constructor and are read-only afterwards.
    /// </summary>
    public struct Discount
    {
        private ValueBasisTypes _discountType;
        private PriceBasisTypes _discountOn;
        private decimal _value;

        public Discount(ValueBasisTypes discountType, PriceBasisTypes discountOn, decimal value)
        {
            _discountType = discountType;
            _discountOn = discountOn;
            _value = value;
        }

        public ValueBasisTypes DiscountType
        {
            get { return _discountType; }
        }

        public PriceBasisTypes DiscountOn
        {
            get { return _discountOn; }
        }

        public decimal Value
        {
            get { return _value; }
        }
    }

    /// <summary>
    /// Read by FlatDiscountFixedPriceBenefitResolver. Each gives every buy-satisfied item the value
    /// on its own, while Combined splits the value across them.
    /// </summary>
    public struct FixedPrice
    {
        ValueTargets _fixedPriceFor;
        decimal _value;

        public FixedPrice(ValueTargets fixedPriceOn, decimal value)
        {
            _fixedPriceFor = fixedPriceOn;
            _value = value;
        }

        public ValueTargets FixedPriceFor
        {
            get { return _fixedPriceFor; }
        }

        public decimal Value
        {
            get { return _value; }
        }
    }

    /// <summary>
    /// Unlike the other structs here, both fields can be changed after construction.
    /// </summary>
    public struct PriceSortingInfo
    {
        string _sortOn;
        VeldeBex.SortOrders _sortOrder;

        public string SortOn
        {
            get { return _sortOn; }
            set { _sortOn = value; }
        }

        public VeldeBex.SortOrders SortOrder
        {
            get { return _sortOrder; }
            set { _sortOrder = value; }
        }

        public PriceSortingInfo(string sortOn, VeldeBex.SortOrders sortOrder)
        {
            _sortOn = sortOn;
            _sortOrder = sortOrder;
        }
    }
    /// <summary>
    /// The constructor always sets ApplicableBenefitType to MemoLevelDiscount; callers change it
    /// through the setter.
    /// </summary>
    public struct BillPromotion
    {
        private PromotionInfo _billPromo;
        private decimal? _slabRangeFrom;
        private decimal? _slabRangeTo;
        private POSBillItemCollection.POSBillItem[] _matchingItems;
        private BenefitTypes _benefitType;

        public BillPromotion(PromotionInfo billPromo, decimal? slabRangeFrom, decimal? slabRangeTo, POSBillItemCollection.POSBillItem[] matchingItems)
        {
            _billPromo = billPromo;
            _slabRangeFrom = slabRangeFrom;
            _slabRangeTo = slabRangeTo;
            _matchingItems = matchingItems;
            _benefitType = BenefitTypes.MemoLevelDiscount;
        }

        public PromotionInfo Promotion
        { get { return _billPromo; } }

        public decimal? SlabRangeFrom
        { get { return _slabRangeFrom; } }

        public decimal? SlabRangeTo
        { get { return _slabRangeTo; } }

        /// <summary>
        /// Returns the stored array itself, so callers can change its elements even though there is
        /// no setter.
        /// </summary>
        public POSBillItemCollection.POSBillItem[] MatchingItems
        { get { return _matchingItems; } }

        public BenefitTypes ApplicableBenefitType { get { return _benefitType; } set { _benefitType = value; } }

        /// <summary>
        /// Clears the promotion and the item array and sets both slab bounds to 0 rather than null,
        /// leaving the benefit type as it was. Being a struct method, it changes only the instance
        /// it is called on, so calling it on a copy, such as a value read from a property or list
        /// indexer, leaves the stored value unchanged.
        /// </summary>
        internal void Reset()
        {
            _billPromo = null;
            _slabRangeFrom = 0.00M;
            _slabRangeTo = 0.00M;
            _matchingItems = null;
        }
    }
}
