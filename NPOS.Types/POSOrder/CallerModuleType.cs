namespace NPOS.Types.POSOrder
{
    /// <summary>
    /// Where a POS order is opened from: the Back Office, the POS, or the POS order list (the
    /// Back Office's list, so another name of BackOffice).
    /// </summary>
    public enum CallerModuleType
    {
        BackOffice,
        POS,
        POSOrder = BackOffice
    }
}
