namespace NPOS.Types.PaymentDrop
{
    /// <summary>
    /// Where a payment drop is opened from: the Back Office list or the POS (bill screen).
    /// </summary>
    public enum CallerModuleType
    {
        BackOffice,
        POS,
        SalesInvoice
    }
}
