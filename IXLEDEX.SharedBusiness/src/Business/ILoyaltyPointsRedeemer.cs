/*
 * Contract for exchanging a number of loyalty points for a decimal amount, with failure text.
 */
namespace IXLEDEX.SharedBusiness.Business
{
  public interface ILoyaltyPointsRedeemer
  {
    decimal RedeemPoints(decimal points, out string failureReason);
  }
}
