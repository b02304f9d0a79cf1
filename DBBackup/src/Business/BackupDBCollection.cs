namespace DBBackup.Business
{
    /// <summary>
    /// The backup history tables of msdb, as typed in IXLEDEX.SQLDBManager.BackRestCollections.
    /// </summary>
    public class BackupDBCollection : IXLEDEX.SQLDBManager.BackRestCollections
    {
    }
}
