namespace NPOS.Types.POS
{
    /// <summary>
    /// Which payment lines a bill's ClearAllMOP removes.
    /// </summary>
    public enum ClearMOPOptions
    {
        ClearAll,
        ClearForCancellation,
        BlockPromotionMOPOnly,
        OtherMOPOnly
    }
}
