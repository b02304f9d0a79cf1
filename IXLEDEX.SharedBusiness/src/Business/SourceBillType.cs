/*
 * Bill kinds; POSBill shares POS's value 0, so both compare equal.
 */
namespace IXLEDEX.SharedBusiness.Business
{
  public enum SourceBillType
  {
    POS,
    POSBill = POS,
    GV,
    Deposit,
    Refund
  }
}
