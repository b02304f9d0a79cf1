namespace NPOS.Types.DataAccess
{
    /// <summary>
    /// Data exchange reads. Resolved at start; no member is called through it.
    /// </summary>
    public interface IDataSyncDataAccess
    {
    }
}
