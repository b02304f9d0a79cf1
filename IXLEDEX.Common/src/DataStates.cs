namespace IXLEDEX.Common
{
    /// <summary>
    /// How the local data stands against the data-state file written at the last stamp
    /// (SystemInfoGatherer.CheckDataState). The second set of names gives the same states as the
    /// backup program calls them.
    /// </summary>
    public enum DataStates
    {
        /// <summary>No data-state file, or the database could not be read.</summary>
        Undetermined = 0,
        /// <summary>The file belongs to another store (store name or CUID differ).</summary>
        ConnectingDescrepencyExists = 1,
        /// <summary>Data version or CP of the database differ from the file.</summary>
        DirtyDataExists = 2,
        /// <summary>The file cannot be read or lacks entries.</summary>
        DataRestorationFaulty = 3,
        /// <summary>The database is behind the data exchange ids of the file.</summary>
        OutOfSyncLocal = 4,
        /// <summary>Database and file agree.</summary>
        IsConsistent = 5,

        NotSeeded = Undetermined,
        SyncDataBaseMissing = ConnectingDescrepencyExists,
        StockDataIncompatible = DirtyDataExists,
        Crashed = DataRestorationFaulty,
        Tampered = OutOfSyncLocal,
        NeedBackup = IsConsistent
    }
}
