namespace IXLEDEX.SQLDBManager
{
    /// <summary>
    /// Error codes stored in BackupError (ErrCode) for the errors of the backup itself and of
    /// copying the backup files.
    /// </summary>
    public enum BackRestResponse
    {
        BackupCopyError = 1,
        BackupError = 2
    }
}
