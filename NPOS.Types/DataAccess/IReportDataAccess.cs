namespace NPOS.Types.DataAccess
{
    /// <summary>
    /// Report reads. Resolved at start; no member is called through it.
    /// </summary>
    public interface IReportDataAccess
    {
    }
}
