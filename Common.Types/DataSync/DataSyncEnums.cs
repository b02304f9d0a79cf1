namespace Common.Types.DataSync
{
    /// <summary>
    /// How a data exchange session was started.
    /// </summary>
    public enum RunMode
    {
        Auto,
        Manual,
        Master
    }

    /// <summary>
    /// State of a data exchange session.
    /// </summary>
    public enum SessionState
    {
        None,
        Closed
    }

    /// <summary>
    /// Events raised on the web database; the names are the stored event types.
    /// </summary>
    public enum WebEvent
    {
        BENEFITADDWEB,
        BENEFITCHANGEWEB,
        CARDPOINTCHANGEWEB,
        CNUPDATEWEB,
        CNUPLOADWEB,
        CNVOIDWEB,
        CUSTOMERADDWEB,
        CUSTOMERCHANGEWEB,
        GVCHANGEWEB,
        GVISSUEWEB
    }

    /// <summary>
    /// Status of a sent data package (DXSend), as stored.
    /// </summary>
    public enum DataSendStatus
    {
        Prepared = 0,
        Uploaded = 10,
        Resend = 40
    }

    /// <summary>
    /// Status of a received data package (DXReceive), as stored.
    /// </summary>
    public enum DataReceiveStatus
    {
        InProgress = 20,
        Processed = 30
    }

    /// <summary>
    /// Stored status values of the exchange records (DXSend, DXReceive, DataExchange).
    /// </summary>
    public static class DXStatus
    {
        public const int NEW = 0;
        public const int SENT = 10;
        public const int DOWNLOADED = 20;
        public const int DX_STATUS_DOWNLOADED = DOWNLOADED;
        public const int RECEIVED_BY_PEER = 20;
        public const int SEND_TO_PEER_COMPLETE = 20;
        public const int PROCESS_SUCCESS = 30;
        public const int RESEND = 40;
        public const int FAILED = -10;
        public const int PROCESS_FAILED = FAILED;
        public const int RESOLVED = 60;

        /// <summary>
        /// Name of a status value for the log.
        /// </summary>
        public static string GetStatusName(int status)
        {
            switch (status)
            {
                case NEW: return "New";
                case SENT: return "Uploaded";
                case DOWNLOADED: return "Downloaded";
                case PROCESS_SUCCESS: return "Processed";
                case RESEND: return "Resend";
                case FAILED: return "Failed";
                case RESOLVED: return "Resolved";
                default: return status.ToString();
            }
        }
    }

    /// <summary>
    /// Log levels of the data exchange log: an entry is written when its level is at or below
    /// the configured DXLogLevel.
    /// </summary>
    public static class LogLevel
    {
        public const int Error = 0;
        public const int ERROR = Error;
        public const int Info = 3;
        public const int Information = Info;
        public const int Normal = Info;
        public const int Std = Info;
        public const int Debug = 4;
        public const int DEBUG = Debug;
        public const int Deb = Debug;
        public const int LogLevelDebug = Debug;
        public const int DataSync = Debug;
        public const int EXTENDED = Debug;
        public const int Verbose = 5;
        public const int VERBOSE = Verbose;
        public const int Trace = Verbose;
        public const int LogLevelDebug2 = Verbose;
    }

    /// <summary>
    /// Log levels by category, the same numbers as <see cref="LogLevel"/>.
    /// </summary>
    public static class LogCategory
    {
        public const int Error = LogLevel.Error;
        public const int Info = LogLevel.Info;
        public const int Information = LogLevel.Info;
        public const int Debug = LogLevel.Debug;
        public const int Verbose = LogLevel.Verbose;
        public const int Trace = LogLevel.Verbose;
    }

    /// <summary>
    /// Log level of informational entries.
    /// </summary>
    public static class Severity
    {
        public const int INFORMATIONAL = LogLevel.Info;
    }

    /// <summary>
    /// Detail levels of debug entries.
    /// </summary>
    public static class DebugSeverityLevels
    {
        public const int Debug3 = 3;
        public const int Debug4 = 4;
    }
}

namespace Common.Types.DataSync
{
    /// <summary>
    /// Log levels under their older names, the same numbers as <see cref="LogLevel"/>.
    /// </summary>
    public static class LogLevels
    {
        public const int logMandatory = LogLevel.Error;
        public const int logINFO = LogLevel.Info;
        public const int logINFORMATION = LogLevel.Info;
        public const int logINFORMATIONAL = LogLevel.Info;
        public const int logDEBUG = LogLevel.Debug;
        public const int logDEBUGINFO = LogLevel.Debug;
        public const int logLOWLEVELINFO = LogLevel.Verbose;
        public const int logVERBOSE = LogLevel.Verbose;
    }

    /// <summary>
    /// Debug log level, the same number as <see cref="LogLevel.Debug"/>.
    /// </summary>
    public static class LogLevelEnum
    {
        public const int Debug = LogLevel.Debug;
    }

    /// <summary>
    /// Debug log level, the same number as <see cref="LogLevel.Debug"/>.
    /// </summary>
    public static class LoggerLogLevel
    {
        public const int Debug = LogLevel.Debug;
    }

    /// <summary>
    /// Constants of the data exchange, imported by <c>using static</c>.
    /// </summary>
    public static class DataSyncConstants
    {
    }
}
