namespace NPOS.Types.PayInPayOut
{
    /// <summary>
    /// Where a pay-in/pay-out is opened from: the Back Office list or the POS.
    /// </summary>
    public enum CallerModuleType
    {
        BackOffice,
        POS
    }
}
