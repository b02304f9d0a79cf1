namespace DBBackup.Business
{
    /// <summary>
    /// Analogous to taskGen.BackupActionType, describes the 
    /// mode for doing a backup that runs once per settable frequency.
    /// </summary>
    public enum FullBackupMode { AutoDetect, Forced} ;
}
