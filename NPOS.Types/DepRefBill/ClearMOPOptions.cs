namespace NPOS.Types.DepRefBill
{
    /// <summary>
    /// Which tenders of a deposit or refund bill ClearAllMOP removes.
    /// </summary>
    public enum ClearMOPOptions
    {
        ClearAll,
        ClearForCancellation
    }
}
