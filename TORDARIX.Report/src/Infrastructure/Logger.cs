/*
 * Writes timestamped, indented text lines to one report log file whose path is set in the static
 * constructor and can change later. LogToFile opens the file in append mode on each call, so
 * callers need no setup or close step. Before each write, CheckFileSize moves a file larger than
 * one mebibyte aside and points the logger at a fresh name. LogError writes an exception block
 * through LogToFile and then renames the current file with an _Error suffix, so later writes go to
 * the renamed file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace TORDARIX.Report.Infrastructure
{
    public static class Logger
    {
        /// <summary>
        /// In bytes
        /// </summary>
        const long FILE_SIZE_LIMIT = 1024 * 1024;

        /// <summary>
        /// _filePath is the full path every write uses; rollover replaces both fields together,
        /// while LogError updates only _filePath.
        /// </summary>
        private static string _fileName, _filePath;

        //Current Indent level
        private static int _indentLevel = 0;
        private static int _currentLogLevel;
        private static int logLevel;
        public static string LogFileName
        {
            get { return _fileName; }
        }
        public static string LogFilePath
        {
            get { return _filePath; }
        }
        public static int IndentLevel
        {
            get { return _indentLevel; }
            set { _indentLevel = value; }
        }

        /// <summary>
        /// Numbers the part files that CheckFileSize moves aside and counts across the whole
        /// process, so the first rollover gives _PART1 and the next _PART2, even for different base
        /// files.
        /// </summary>
        private static int _sequence = 1;
        static Logger()
        {
            _fileName = "REPORT_" + (DateTime.Now.ToString("ddMMMyyyy_HH_mm_ss")) + ".log";
            // A configured log path takes priority; otherwise logs go to a Logs folder under the
            // application path, and either folder is created here if it is missing.
            if (!String.IsNullOrEmpty(AppContext.ApplicationLogPath))
            {
                if (!Directory.Exists(AppContext.ApplicationLogPath))
                {
                    Directory.CreateDirectory(AppContext.ApplicationLogPath);
                }
                _filePath = Path.Combine(AppContext.ApplicationLogPath, _fileName);
            }
            else
            {
                if (!Directory.Exists(Path.Combine(AppContext.ApplicationPath, "Logs")))
                {
                    Directory.CreateDirectory(Path.Combine(AppContext.ApplicationPath, "Logs"));
                }
                _filePath = Path.Combine(Path.Combine(AppContext.ApplicationPath, "Logs"), _fileName);
            }
            // Any positive level lets LogToFile write.
            _currentLogLevel = 1;
        }

        /// <summary>
        /// Appends the specified text to the log file
        /// </summary>
        public static void LogToFile(string text)
        {

            logLevel = 0;
            if (_currentLogLevel > 0)
            {
                if (!(_currentLogLevel < logLevel))
                {
                    if (CheckFileSize())
                    {
                        // An IOException during the write ends the call without rethrowing, so a
                        // logging failure does not reach the caller.
                        try
                        {
                            // The file is opened and closed within each call, so no handle stays
                            // open when CheckFileSize or LogError later moves it.
                            using (StreamWriter fileWriter = new StreamWriter(_filePath, true))
                            {
                                // Whitespace-only text, such as a blank line, is written as-is,
                                // with no timestamp or indent.
                                if (text.Trim().Length == 0)
                                    fileWriter.WriteLine(text);
                                else
                                    fileWriter.WriteLine(
                                        FormatText(text, _indentLevel)
                                    );
                            }
                        }
                        catch (IOException ex)
                        {
                            string msg = string.Format("Error while writing to application log...\n\n{0}\n\n{1}",
                                ex.Message, ex.StackTrace);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prints separator "------------"
        /// </summary>
        public static void LogSeparator()
        {
            // The separator goes through LogToFile, so it gets the same timestamp and indent as
            // other lines.
            string sep = new string('-', 75);
            LogToFile(sep);
        }

        /// <summary>
        /// Prints out all details of the exception, as well as stack trace
        /// </summary>
        public static void LogError(Exception ex)
        {
            // Each newline inside the stack trace is followed by the same timestamp and indent
            // prefix, so every trace line lines up with the other log lines.
            string indentText = new string(' ', _indentLevel * 4);
            string indentHead = DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt> ") + indentText;
            string stackTrace;
            if (!String.IsNullOrEmpty(ex.StackTrace))
                stackTrace = indentHead +
                    ex.StackTrace.Replace(Environment.NewLine,
                        Environment.NewLine + indentHead);
            else
                stackTrace = indentHead;

            string rootException = ex.GetBaseException().Message;
            string exceptionMessage = ex.Message;

            LogSeparator();
            LogToFile("ERROR: ");
            LogSeparator();
            LogToFile("Message: " + exceptionMessage);
            // The root message is written only when GetBaseException reaches a different message,
            // such as an inner exception with its own text.
            if (rootException != exceptionMessage)
                LogToFile("Root exception message: " + rootException);
            LogToFile("Source: " + ex.Source);
            LogToFile("Target Site: " + ex.TargetSite);
            LogToFile("Stack Trace: ");
            LogToFile(stackTrace);
            LogSeparator();

            //Rename the current Log file to Error log file
            if (!_filePath.Contains("_Error"))
            {
                // The _Error check makes the rename happen once per file, e.g. REPORT_x.log
                // becomes REPORT_x_Error.log and a second error leaves that name unchanged.
                string errorFileName = Path.GetFileNameWithoutExtension(_filePath);
                string dir = Path.GetDirectoryName(_filePath);
                string newFilePath = Path.Combine(dir, errorFileName + "_Error.log");
                if (!File.Exists(newFilePath))
                    File.Move(_filePath, newFilePath);
                // _filePath takes the new name even when the move was skipped because that file
                // already existed.
                _filePath = newFilePath;
            }
        }

        

        private static string FormatText(string text, int indentLevel)
        {
            string indentText = "";
            // Each indent level adds four spaces, so level 2 puts eight spaces before the text;
            // zero or negative levels add none.
            if (indentLevel > 0)
            {
                indentText = new string(' ', indentLevel * 4);
            }
            indentText += text;
            return (DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt> ") + indentText);
        }

        /// <summary>
        /// Checks if the file size etc.
        /// </summary>
        private static bool CheckFileSize()
        {
            //when the file doesn't exist, can log immediately
            if (!File.Exists(_filePath))
                return true;

            // When the file is over FILE_SIZE_LIMIT, it is moved to its own name plus _PARTn, and
            // a new REPORT_ name with the current time becomes the target, without any _Error
            // suffix.
            FileInfo log = new FileInfo(_filePath);
            if (log.Length > FILE_SIZE_LIMIT)
            {
                string logDir = Path.GetDirectoryName(_filePath);
                string partFileName = Path.GetFileNameWithoutExtension(_filePath) + "_PART" + (_sequence++) + ".log";
                log.MoveTo(Path.Combine(logDir, partFileName));
                _fileName = "REPORT_" + (DateTime.Now.ToString("ddMMMyyyy_HH_mm_ss")) + ".log";
                _filePath = Path.Combine(logDir, _fileName);
            }
            // Returns true in every path, so the check never blocks a write; its work is the
            // rollover.
            return true;
        }
    }
}
