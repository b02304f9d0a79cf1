namespace Common.Types.DataSync
{
    /// <summary>
    /// Log level of the stored procedure steps of the data exchange, the same number as
    /// <see cref="LogLevel.Debug"/>.
    /// </summary>
    public static class Levels
    {
        public const int SPInfo = LogLevel.Debug;
    }

    /// <summary>
    /// Log level of informational entries, the same number as <see cref="LogLevel.Info"/>.
    /// </summary>
    public static class LogMessageType
    {
        public const int Information = LogLevel.Info;
    }
}
