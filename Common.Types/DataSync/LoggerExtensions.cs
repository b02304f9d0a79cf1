namespace Common.Types.DataSync
{
    /// <summary>
    /// Short forms of <see cref="ILogger.Log(int, string, bool)"/>; entries are time-stamped.
    /// </summary>
    public static class LoggerExtensions
    {
        /// <summary>Writes an informational entry.</summary>
        public static void Log(this ILogger logger, string text)
        {
            logger.Log(LogLevel.Info, text, true);
        }

        /// <summary>Writes an entry at the given level.</summary>
        public static void Log(this ILogger logger, int logLevel, string text)
        {
            logger.Log(logLevel, text, true);
        }
    }
}
