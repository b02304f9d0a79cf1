using System;
using System.IO;
using System.Text;

namespace VeldeBex
{
    /// <summary>
    /// Detail levels of the logs that take a numeric level (1 least, 5 most detail).
    /// </summary>
    public enum LOGLEVELS
    {
        ERROR = 1,
        WARNING = 2,
        INFO = 3,
        EXTENDED = 4,
        DEBUG = 5
    }

    /// <summary>
    /// Writes the application's log file in AppContext.ApplicationLogPath, one line per entry,
    /// indented by IndentLevel.
    /// </summary>
    public static class Logger
    {
        private static readonly object _sync = new object();
        private static int _indentLevel;

        /// <summary>
        /// Indentation (in spaces) of the lines that follow; never below zero.
        /// </summary>
        public static int IndentLevel
        {
            get { return _indentLevel; }
            set { _indentLevel = value < 0 ? 0 : value; }
        }

        /// <summary>
        /// File name of the current log: ApplicationLogFileName with today's date.
        /// </summary>
        public static string LogFileName
        {
            get
            {
                string baseName = string.IsNullOrEmpty(AppContext.ApplicationLogFileName) ? "VeldeBex" : AppContext.ApplicationLogFileName;
                return baseName + "_" + DateTime.Now.ToString("yyyyMMdd") + ".log";
            }
        }

        /// <summary>
        /// Full path of the current log file.
        /// </summary>
        public static string LogFilePath
        {
            get { return Path.Combine(AppContext.ApplicationLogPath, LogFileName); }
        }

        public static void LogToFile(string message)
        {
            Write(message);
        }

        public static void LogToFile(string format, params object[] args)
        {
            Write(args == null || args.Length == 0 ? format : string.Format(format, args));
        }

        /// <summary>
        /// Writes the exception with its inner exceptions and stack traces.
        /// </summary>
        public static void LogError(Exception ex)
        {
            if (ex == null)
                return;
            StringBuilder text = new StringBuilder();
            text.Append("ERROR: ");
            Exception current = ex;
            while (current != null)
            {
                text.AppendLine(current.GetType().FullName + ": " + current.Message);
                if (current.StackTrace != null)
                    text.AppendLine(current.StackTrace);
                current = current.InnerException;
                if (current != null)
                    text.Append("Inner exception: ");
            }
            Write(text.ToString().TrimEnd());
        }

        public static void LogError(string message)
        {
            Write("ERROR: " + message);
        }

        public static void LogSeparator()
        {
            Write(new string('-', 80));
        }

        private static void Write(string message)
        {
            try
            {
                lock (_sync)
                {
                    string folder = AppContext.ApplicationLogPath;
                    if (!Directory.Exists(folder))
                        Directory.CreateDirectory(folder);
                    string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + new string(' ', _indentLevel) + message + Environment.NewLine;
                    File.AppendAllText(Path.Combine(folder, LogFileName), line);
                }
            }
            catch (IOException)
            {
                // Logging never stops the program.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
