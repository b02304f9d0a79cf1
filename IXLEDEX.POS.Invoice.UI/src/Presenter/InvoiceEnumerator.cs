/*
 * Declares enums for coupon redemption states and OTP status codes.
 */
namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    public enum RedemptionStates
    {
        Redeem,
        AcceptOTP,
        CouponLoaded
    }
    public enum OTPStatus
    {
        SP,
        VP,
        VD
    }
}
