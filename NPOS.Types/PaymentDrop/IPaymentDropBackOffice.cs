namespace NPOS.Types.PaymentDrop
{
    /// <summary>
    /// Implemented by PaymentDropBackOffice.
    /// </summary>
    public interface IPaymentDropBackOffice : IPaymentDrop
    {
    }
}
