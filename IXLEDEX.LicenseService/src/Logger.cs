using System;
using System.IO;
using System.Windows.Forms;
using System.Linq;

namespace IXLEDEX.LicenseService
{
    public static class Logger
    {
        #region Configuration Settings

        /// <summary>
        /// 1048576 bytes is 1 MB. CheckFileSize splits the file once its length is over this, so a
        /// file can pass the limit by one last line before the next write renames it.
        /// </summary>
        private const long FILE_SIZE_LIMIT = 1048576;

        #endregion

        #region Variables
        /// <summary>
        /// Variable to store current log file name
        /// </summary>
        static string _fileName;

        /// <summary>
        /// Variable to store current log file path
        /// </summary>
        static string _filePath;

        /// <summary>
        /// Variable stores current indentation level
        /// </summary>
        static int _indentLevel;

        /// <summary>
        /// Log level in effect.
        /// </summary>
        static int _currentLogLevel;

        /// <summary>
        /// Holds current instance log level
        /// </summary>
        static int logLevel;

        /// <summary>
        /// Variable holds current sequence/part of the log file
        /// </summary>
        static int _sequence = 1;

        #endregion

        #region Public read-only properties

        /// <summary>
        /// Property returns name of log file which is being written
        /// </summary>
        public static string LogFileName
        {
            get
            {
                return _fileName;
            }
        }

        /// <summary>
        /// Property returns path of log file which is being written
        /// </summary>
        public static string LogFilePath
        {
            get
            {
                return _filePath;
            }
        }

        /// <summary>
        /// Property returns or sets indentation level
        /// </summary>
        public static int IndentLevel
        {
            get
            {
                return _indentLevel;
            }
            set
            {
                _indentLevel = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Runs once, before the first member is used. The file name gets a timestamp so each
        /// process start writes to its own file. hh is the 12-hour clock with no AM/PM marker.
        /// </summary>
        static Logger()
        {
            // Set name of log file
            _fileName = "LicenseService_" + DateTime.Now.ToString("ddMMMyyyy_hh_mm_ss") + ".log";

            // Host name without invalid file name characters
            string hostName = Path.GetInvalidFileNameChars().Aggregate(GetHostName(),
                (current, c) => current.Replace(c.ToString(), string.Empty));

            // Logs go to a per-host subfolder under the machine-wide application data folder. The
            // host name was first stripped of characters that are invalid in file names, because
            // CLIENTNAME comes from the session.
            string posClientLog = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                Path.Combine("TORDARIX", "Logs", "Licensing Service", hostName));

            // Set the full path of file
            _filePath = Path.Combine(posClientLog, _fileName);

            // Check if directory exists
            if (!string.IsNullOrEmpty(posClientLog))
            {
                if (!Directory.Exists(posClientLog))
                {
                    Directory.CreateDirectory(posClientLog);
                }

                _filePath = Path.Combine(posClientLog, _fileName);
            }
            else
            {
                // Check if directory exists
                if (!Directory.Exists(Path.Combine(Application.StartupPath, "Logs")))
                {
                    Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Logs"));
                }

                _filePath = Path.Combine(Path.Combine(Application.StartupPath, "Logs"), _fileName);
            }
            // Level 1 stays fixed. LogToFile resets logLevel to 0 on every call, so neither level
            // check returns early and every call is written.
            _currentLogLevel = 1; // Log_Error
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Writes the string to the log file when logging is enabled
        /// </summary>
        /// <param name="text"></param>
        public static void LogToFile(string text)
        {
            // logLevel is shared static state and is overwritten here on each call, so any value
            // set elsewhere does not survive into the comparison below.
            logLevel = 0;
            if (_currentLogLevel <= 0) return; // Not log level is set, so return
                    // Method has been called in the instance where error needed
                    // to be written into the log file. Since log level is set, 
                    // so just check that error needs to be logged or not
                if (_currentLogLevel < logLevel) return;

            // Check if file size is more than 1MB
            if (CheckFileSize())
            {
                // Write to file
                try
                {
                    // The file is opened in append mode and closed after each line. This lets
                    // LogError and CheckFileSize rename it between calls.
                    using (StreamWriter sw = new StreamWriter(_filePath, true))
                    {
                        // text must not be null. Only IOException is caught here, so any other
                        // exception reaches the caller.
                        if (text.Trim().Length == 0)  // Since no formatting required
                            sw.WriteLine(text);                    // so just write the whole text
                        else                          // Otherwise write formatted text
                            sw.WriteLine(FormatText(text, _indentLevel));
                    }
                }
                catch (IOException stringFormatException)
                {
                    string errorMessage = string.Format("Error while writing to application log...\n\n{0}\n\n{1}",
                        stringFormatException.Message, stringFormatException.StackTrace);
                }
            }
        }

        /// <summary>
        /// Writes a separator into the log file
        /// </summary>
        public static void LogSeparator()
        {
            string separator = new string('-', 75);
            LogToFile(separator);
        }

        /// <summary>
        /// Logs the error information to log file
        /// </summary>
        /// <param name="ex">Exception object with error information</param>
        public static void LogError(Exception ex)
        {
            // Four spaces per indent level, the same width as FormatText uses.
            string ident = new String(' ', _indentLevel * 4);

            string stackMessage = DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt> ") + ident;
            string stackTrace;

            if (ex.StackTrace != null)
            {
                // Each stack-trace line is prefixed with the timestamp and indent, so multi-line
                // traces stay aligned with the other entries.
                stackTrace = stackMessage + ex.StackTrace.Replace(Environment.NewLine,
                                                                  Environment.NewLine + stackMessage);
            }
            else
                stackTrace = stackMessage;

            string rootException = ex.GetBaseException().Message;
            string message = ex.Message;

            LogSeparator();
            LogToFile("ERROR: ");
            LogSeparator();
            LogToFile("Log Header: *****************************************************************");
            LogSeparator();
            LogToFile("Message: " + message);

            // The root message is written only when the base exception differs from the top-level
            // one, to avoid a duplicate line.
            if (rootException != message) LogToFile("Root exception message: " + rootException);

            LogToFile("Source: " + ex.Source);
            LogToFile("Target Site: " + ex.TargetSite);
            LogToFile("Stack Trace: ");
            LogToFile(stackTrace);
            LogSeparator();
            LogToFile("Log Footer: *******************************************************************");
            LogSeparator();

            // Change log file name appending _Error suffix
            if (!_filePath.Contains("_Error"))
            {
                // After the first logged error the file is renamed with an _Error suffix, so
                // error-bearing logs stand out. The Contains check keeps the suffix from being
                // added twice.
                string fileName = Path.GetFileNameWithoutExtension(_filePath);
                string filePath = Path.GetDirectoryName(_filePath);

                string logFile = Path.Combine(filePath, fileName + "_Error.log");
                // If an _Error file with that name already exists, nothing is moved. _filePath
                // still switches, so later lines append to the existing file.
                if (!File.Exists(logFile)) File.Move(_filePath, logFile);
                _filePath = logFile;
            }
        }

        #endregion

        #region Private methods

        private static string FormatText(string text, int indentLevel)
        {
            string ident = "";

            // Zero or negative levels give no indent. The String constructor would throw on a
            // negative count.
            if (indentLevel > 0)
            {
                ident = new String(' ', indentLevel * 4);
            }

            ident += text;

            return DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt> ") + ident;
        }

        /// <summary>
        /// Always returns true. Its only job is to roll the file over: an oversized file becomes
        /// name_PART1.log, then _PART2 and so on, because _sequence only increases.
        /// </summary>
        private static bool CheckFileSize()
        {
            if (!File.Exists(_filePath)) return true;

            FileInfo logFile = new FileInfo(_filePath);

            if (logFile.Length > FILE_SIZE_LIMIT)
            {
                string fileName = Path.GetFileNameWithoutExtension(_filePath);
                string wordPart = "_PART";
                string newFileName = fileName + wordPart + _sequence++ + ".log";

                // newFileName has no directory part, so it is combined with the folder of the
                // current log file before the move.
                logFile.MoveTo(Path.Combine(Path.GetDirectoryName(_filePath), newFileName));

                if (string.IsNullOrEmpty(_fileName))
                {
                    _fileName = "LicenseManager_" + DateTime.Now.ToString("ddMMMyyyy") + ".log";
                }
                else
                {
                    // _fileName still ends in ".log", so the new name keeps the old extension
                    // inside it, followed by the date suffix.
                    _fileName += "_" + DateTime.Now.ToString("ddMMMyyyy") + ".log";
                }

                // From here on, logging goes to the application startup folder, not the per-host
                // log folder.
                _filePath = Path.Combine(Application.StartupPath, _fileName);
            }

            return true;
        }

        private static string GetHostName()
        {
            string hostName = string.Empty;

            try
            {
               
                // CLIENTNAME is set inside Remote Desktop sessions, so its value is preferred over
                // the name of the server running the session.
                hostName = Environment.GetEnvironmentVariable("CLIENTNAME");
                if (string.IsNullOrEmpty(hostName)) hostName = Environment.MachineName;

                return hostName;
            }
            catch (Exception)
            {
                // Reached only if reading the environment throws.
                hostName = String.IsNullOrEmpty(Environment.MachineName) ? "UnDetermined" : Environment.MachineName;
            }

            return hostName;
        }

        #endregion
    }
}
