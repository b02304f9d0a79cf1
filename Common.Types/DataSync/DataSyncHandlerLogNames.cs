namespace Common.Types.DataSync
{
    /// <summary>
    /// Log levels of the data exchange under the names some event handlers use, the same numbers
    /// as <see cref="LogLevel"/>.
    /// </summary>
    public static class LOG_SEVERITY
    {
        public const int DEBUG = LogLevel.Debug;
    }

    /// <summary>
    /// Log levels of the data exchange by kind of entry, the same numbers as <see cref="LogLevel"/>.
    /// </summary>
    public static class DXLogType
    {
        public const int error = LogLevel.Error;
        public const int information = LogLevel.Info;
        public const int debug = LogLevel.Debug;
        public const int debugSQL = LogLevel.Verbose;
    }

    /// <summary>
    /// Verbose log level, the same number as <see cref="LogLevel.Verbose"/>.
    /// </summary>
    public static class LoggerLevel
    {
        public const int VERBOSE = LogLevel.Verbose;
    }

    /// <summary>
    /// Names of the data-exchange events whose publication the store marks in its own tables.
    /// </summary>
    public static class DataExchangeEvents
    {
        /// <summary>A goods receipt (GRCDoc).</summary>
        public const string GRC = "GRC";
        /// <summary>A goods return (GRTDoc).</summary>
        public const string GRT = "GRT";
        /// <summary>A stock audit journal (AuditJournal).</summary>
        public const string Auditjournal = "AuditJournal";
        /// <summary>A POS settlement (POSStlm and its sessions).</summary>
        public const string POS = "POS";
    }
}
