/*
 * Exposes a database backup record to a UI, passing its start and end times and locations through
 * as raw or formatted values and reporting on the full and differential zip archives under the
 * application's Backup folder. The constructor locates each archive once, preferring a name
 * suffixed with the store CUID and falling back to an unsuffixed name. RefreshBackupInformation
 * re-reads the record and, when the full backup end time changes, points both paths at the
 * CUID-suffixed names. The notification properties recheck the record against the full archive on
 * every read. Disposal nulls the record, so the pass-through properties must only be read before
 * it.
 */
namespace IXLEDEX.SQLDBManager 
{
    using System;
    using System.IO;
    using VeldeBex;
    using VeldeBex.Core;
    using NPOS.Types.MyStore;
    using AppContext = VeldeBex.AppContext;
    public class BackupPresentation : PresentationModelBase
    {
        /// <summary>
        /// Domain record that every time and location property reads from; UnbindFromDomainModels
        /// sets it to null.
        /// </summary>
        private Backup _backup;
        /// <summary>
        /// Holds the result of the last FullBackupNotificationVisible read; the getter resets and
        /// recomputes it each time.
        /// </summary>
        private bool _fullBackupFileNotificationVisible;
        private bool _diffBackupFileMissing;
        /// <summary>
        /// Full path of the full backup archive, or empty when neither candidate file existed at
        /// construction.
        /// </summary>
        private string _fullBackupFile;
        private string _diffBackupFile;
        private string _FULLBACKUP_FILE_NAME;
        private string _DIFFBACKUP_FILE_NAME;
        /// <summary>
        /// Store CUID read once at construction and used as a suffix on both archive names, e.g. a
        /// CUID of 42 gives POSFullBackup_42 and POSDiffBackup_42.
        /// </summary>
        private string _cuid;
        public BackupPresentation(Backup backup) 
        {
            _backup = backup;
            DisplayName = "BackUp";
            _fullBackupFileNotificationVisible = false;
            _cuid = MyStoreInfo.Get().CUID;
            _FULLBACKUP_FILE_NAME = "POSFullBackup_" + _cuid;
            _DIFFBACKUP_FILE_NAME = "POSDiffBackup_" + _cuid;
            bool fullBackupOK = false;
            _fullBackupFile = "";
            // First candidate is ApplicationPath\Backup\POSFullBackup_<CUID>.zip; the unsuffixed
            // POSFullBackup.zip is tried only when it is absent, and if both are absent the path
            // stays empty.
            string backupFilePath = Path.Combine(Path.Combine(AppContext.ApplicationPath, "Backup"), _FULLBACKUP_FILE_NAME + ".zip");
            if (File.Exists(backupFilePath))
            {
                // This file exists
                fullBackupOK = true;
                _fullBackupFile = backupFilePath;
            }
            else
            {
                // Check whether there is any backup file starting with POSFullBackup
                backupFilePath = Path.Combine(Path.Combine(AppContext.ApplicationPath, "Backup"), "POSFullBackup.zip");
                if (File.Exists(backupFilePath))
                {
                    // This file exists
                    fullBackupOK = true;
                    _fullBackupFile = backupFilePath;
                }
            }

            _diffBackupFile = "";
            // Same two-step lookup for the differential archive; no flag records whether it was
            // found, only whether the path is empty.
            string diffBackupFilePath = Path.Combine(Path.Combine(AppContext.ApplicationPath, "Backup"), _DIFFBACKUP_FILE_NAME + ".zip");
            if (File.Exists(diffBackupFilePath))
            {
                // This file exists
                _diffBackupFile = diffBackupFilePath;
            }
            else
            {
                // Check whether there is any backup file starting with POSDiffBackup
                diffBackupFilePath = Path.Combine(Path.Combine(AppContext.ApplicationPath, "Backup"), "POSDiffBackup.zip");
                if (File.Exists(diffBackupFilePath))
                {
                    // This file exists
                    _diffBackupFile = diffBackupFilePath;
                }
            }
            // The flag's text is joined to the path with no separator, e.g. "True" followed
            // directly by the full path, then a space and the differential path.
            Logger.LogToFile(fullBackupOK.ToString() + _fullBackupFile + " " + _diffBackupFile);
            BindToDomainModels();
        }
        /// <summary>
        /// The record is released before the base class completes disposal.
        /// </summary>
        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }
        /// <summary>
        /// Pass-through to the record, null when no differential backup time is recorded; the three
        /// properties below behave the same for their values.
        /// </summary>
        public DateTime? LastDifferentialBackupEndTime
        {
            get
            {
                return _backup.LastDifferentialBackupEndTime;
            }
        }
        public DateTime? LastDifferentialBackupStartTime
        {
            get
            {
                return _backup.LastDifferentialBackupStartTime;
            }
        }
        public DateTime? LastFullBackupEndTime 
        {
            get 
            {
                return _backup.LastFullBackupEndTime;
            }
        }
        public DateTime? LastFullBackupStartTime
        {
            get 
            {
                return _backup.LastFullBackupStartTime;
            }
        }
        public string LastDifferentialBackupLocation
        {
            get
            {
                return _backup.LastDifferentialBackupLocation;
            }
        }
        public string LastFullBackupLocation
        {
            get
            {
                return _backup.LastFullBackupLocation;
            }
        }

        /// <summary>
        /// The end time is captured before Refresh so the refreshed value can be compared with it;
        /// a change from no value to a value, or between two values, sets refreshFiles.
        /// </summary>
        public void RefreshBackupInformation()
        {
            DateTime? lastFullBackupEndTime = _backup.LastFullBackupEndTime;
            bool refreshFiles = false;
            _backup.Refresh();

            // If full backup information is updated, then update the file names
            if (!lastFullBackupEndTime.HasValue)
            {
                if (_backup.LastFullBackupEndTime.HasValue)
                    refreshFiles = true;
            }
            else if (lastFullBackupEndTime.HasValue)
            {
                // DateTime.Compare works on the exact value, so any difference, even under a
                // second, counts as an update.
                if (DateTime.Compare(lastFullBackupEndTime.Value, _backup.LastFullBackupEndTime.Value) != 0)
                    refreshFiles = true;
            }

            if (refreshFiles)
            {
                // Both paths are set without checking existence, so until the CUID-suffixed
                // archives exist the file properties return empty and the notification reports a
                // missing file.
                _fullBackupFile = Path.Combine(Path.Combine(AppContext.ApplicationPath, "Backup"), _FULLBACKUP_FILE_NAME + ".zip");
                _diffBackupFile = Path.Combine(Path.Combine(AppContext.ApplicationPath, "Backup"), _DIFFBACKUP_FILE_NAME + ".zip");
            }
            // Raised whether or not the paths changed, so bound views re-read their properties
            // after every refresh.
            OnDataBindingChanged();
        }

        public bool FullBackupNotificationVisible
        {
            get
            {
                // The flag is recomputed on every read, so the notification follows the current
                // state of the backup record and its archive. It is also set when no location is
                // recorded, matching the message FullBackupNotification then returns.
                _fullBackupFileNotificationVisible = false;
                // The checks run in the same order as in FullBackupNotification, so the flag is
                // true exactly when that property returns a non-empty message.
                if (string.IsNullOrEmpty(_backup.LastFullBackupLocation))
                    _fullBackupFileNotificationVisible = true;
                else
                {
                    if (!File.Exists(_fullBackupFile))
                        _fullBackupFileNotificationVisible = true;
                    else if (!_backup.LastFullBackupEndTime.HasValue)
                        _fullBackupFileNotificationVisible = true;
                    else if (File.GetLastAccessTime(_fullBackupFile).Date != _backup.LastFullBackupEndTime.Value.Date)
                        _fullBackupFileNotificationVisible = true;
                }
                return _fullBackupFileNotificationVisible;
            }
        }
        /// <summary>
        /// Returns the message for the first failing check: no recorded location, archive missing,
        /// no end time, then access date differing from end date; returns an empty string when all
        /// pass. Only the date part is compared, so an archive last accessed later on the same day
        /// the backup ended still matches, while one accessed the following day does not.
        /// </summary>
        public string FullBackupNotification
        {
            get
            {
                if (!string.IsNullOrEmpty(_backup.LastFullBackupLocation))
                {
                    if (!File.Exists(_fullBackupFile))
                    {
                        return "Full backup file does not exist.";
                    }
                    else
                    {
                        if (_backup.LastFullBackupEndTime.HasValue)
                        {
                            if (File.GetLastAccessTime(_fullBackupFile).Date != _backup.LastFullBackupEndTime.Value.Date)
                            {
                                return "Last full backup date does not match with full backup file date.";
                            }
                        }
                        else
                        {
                            return "Full backup is yet to be performed.";
                        }
                    }
                }
                else
                {
                    return "Primary backup path does not exist.";
                }
                return "";
            }
        }
        /// <summary>
        /// Uses AppContext.LongDateTimeFormat and returns an empty string rather than null when no
        /// time is recorded; the three properties below follow the same rule.
        /// </summary>
        public string LastDifferentialBackupEndTimeFormatted
        {
            get
            {
                if (_backup.LastDifferentialBackupEndTime.HasValue)
                    return _backup.LastDifferentialBackupEndTime.Value.ToString(AppContext.LongDateTimeFormat);
                else
                    return "";
            }
        }
        public string LastDifferentialBackupStartTimeFormatted
        {
            get
            {
                if (_backup.LastDifferentialBackupStartTime.HasValue)
                    return _backup.LastDifferentialBackupStartTime.Value.ToString(AppContext.LongDateTimeFormat);
                else
                    return "";
            }
        }
        public string LastFullBackupEndTimeFormatted
        {
            get
            {
                if (_backup.LastFullBackupEndTime.HasValue)
                    return _backup.LastFullBackupEndTime.Value.ToString(AppContext.LongDateTimeFormat);
                else
                    return "";
            }
        }
        public string LastFullBackupStartTimeFormatted
        {
            get
            {
                if (_backup.LastFullBackupStartTime.HasValue)
                    return _backup.LastFullBackupStartTime.Value.ToString(AppContext.LongDateTimeFormat);
                else
                    return "";
            }
        }

        /// <summary>
        /// Returns empty when the path is empty or the file no longer exists, so a deleted archive
        /// shows as blank rather than raising an error.
        /// </summary>
        public string FullBackupFileCreatedOn
        {
            get
            {
                if (!string.IsNullOrEmpty(_fullBackupFile))
                {
                    if (File.Exists(_fullBackupFile))
                        return File.GetCreationTime(_fullBackupFile).ToString(AppContext.LongDateTimeFormat);
                }
                return "";
            }
        }
        /// <summary>
        /// Reports the file's last access time, the same timestamp that the notification checks
        /// compare with the recorded end date.
        /// </summary>
        public string FullBackupFileModifiedOn
        {
            get
            {
                if (!string.IsNullOrEmpty(_fullBackupFile))
                {
                    if (File.Exists(_fullBackupFile))
                        return File.GetLastAccessTime(_fullBackupFile).ToString(AppContext.LongDateTimeFormat);
                }
                return "";
            }
        }
        /// <summary>
        /// These are the differential archive's counterparts of the two properties above, with the
        /// same empty-string rules.
        /// </summary>
        public string DiffBackupFileCreatedOn
        {
            get
            {
                if (!string.IsNullOrEmpty(_diffBackupFile))
                {
                    if (File.Exists(_diffBackupFile))
                        return File.GetCreationTime(_diffBackupFile).ToString(AppContext.LongDateTimeFormat);
                }
                return "";
            }
        }
        public string DiffBackupFileModifiedOn
        {
            get
            {
                if (!string.IsNullOrEmpty(_diffBackupFile))
                {
                    if (File.Exists(_diffBackupFile))
                        return File.GetLastAccessTime(_diffBackupFile).ToString(AppContext.LongDateTimeFormat);
                }
                return "";
            }
        }
        protected override void BindToDomainModels()
        {
            if (_backup == null)
            {
            }
        }

/// <summary>
/// Clears the record reference; the null check makes any later call do nothing.
/// </summary>
protected override void UnbindFromDomainModels()
        {
            if (_backup == null)
                return;

            _backup = null;
        }

    }
}
