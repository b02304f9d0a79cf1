namespace NPOS.Types.GoodReturn
{
    /// <summary>
    /// State of a goods return document.
    /// </summary>
    public enum GRTStatus
    {
        Open,
        Closed,
        Posted
    }
}
