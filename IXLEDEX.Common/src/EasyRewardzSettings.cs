namespace IXLEDEX.Common
{
    /// <summary>
    /// The EasyRewardz loyalty details of the bill being made: the customer's pseudo number and
    /// OTP, and the benefit points and discount amount granted. One instance per application
    /// (registered container-controlled at start); the billing screens keep it as the session
    /// setting "EasyRewardzSettings" while a loyalty benefit applies.
    /// </summary>
    public class EasyRewardzSettings
    {
        public string PseudoNumber { get; set; }

        public string OTP { get; set; }

        public decimal BenefitPoints { get; set; }

        public decimal BenefitDiscountAmount { get; set; }
    }
}
