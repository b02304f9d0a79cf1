namespace NPOS.Types.DepRefBill
{
    /// <summary>
    /// Named by the deposit / refund bill list (its using aliases); no member is called on it.
    /// </summary>
    public interface IDepositBillBase
    {
    }
}
