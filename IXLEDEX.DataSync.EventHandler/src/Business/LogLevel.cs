namespace IXLEDEX.DataSync.EventHandler.Business
{
    /// <summary>
    /// Log levels of the data exchange for this part's handlers, the same numbers as
    /// Common.Types.DataSync.LogLevel.
    /// </summary>
    public static class LogLevel
    {
        public const int Error = global::Common.Types.DataSync.LogLevel.Error;
        public const int ERROR = Error;
        public const int Info = global::Common.Types.DataSync.LogLevel.Info;
        public const int Information = Info;
        public const int Normal = Info;
        public const int Debug = global::Common.Types.DataSync.LogLevel.Debug;
        public const int DEBUG = Debug;
        public const int DataSync = Debug;
        public const int EXTENDED = Debug;
        public const int Verbose = global::Common.Types.DataSync.LogLevel.Verbose;
        public const int VERBOSE = Verbose;
        public const int Trace = Verbose;
    }
}

namespace Common
{
    /// <summary>
    /// Debug log level of the data exchange, the same number as Common.Types.DataSync.LogLevel.Debug.
    /// </summary>
    public static class LogLevel
    {
        public const int DEBUG = global::Common.Types.DataSync.LogLevel.Debug;
    }
}
