namespace IXLEDEX.SharedBusiness.Business
{
  public enum SourceBillType
  {
    POS,
    GV,
    Deposit,
    Refund
  }
}
