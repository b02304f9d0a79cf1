namespace DBBackup.Business
{
    /// <summary>
    /// Describes the options available to verify backup
    /// </summary>
    public enum VerifyBackupOptions { NotRequired, Checksum, RestoreToBackupDB } ;
}
