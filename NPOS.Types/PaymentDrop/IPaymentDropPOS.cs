namespace NPOS.Types.PaymentDrop
{
    /// <summary>
    /// Implemented by PaymentDropPOS.
    /// </summary>
    public interface IPaymentDropPOS : IPaymentDrop
    {
    }
}
