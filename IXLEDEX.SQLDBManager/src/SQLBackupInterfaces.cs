/*
 * Defines two option enums, for backup mode and backup verification.
 */
namespace IXLEDEX.SQLDBManager
{
    public enum FullBackupMode
    {
        /// <summary>
        /// Value 0, so an uninitialized FullBackupMode defaults to AutoDetect.
        /// </summary>
        AutoDetect,
        Forced
    }

    public enum VerifyBackupOptions
    {
        NotRequired,
        Checksum,
        RestoreToBackupDB
    }
}
