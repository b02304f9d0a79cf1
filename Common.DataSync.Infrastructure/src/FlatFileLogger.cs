/*
 * Buffers timestamped, indented log text in memory and appends it to a per-session log file under
 * the application log path, or under a Logs folder in the temp path when none is set. The
 * constructor reads the buffer size and log level from app settings, names the file and registers
 * the logger's events with the application event broker. Every Log and LogSeparator call goes
 * through LogToBuffer, which filters by level, then AppendToBuffer, which also raises AfterLog.
 * The buffer is written out once it passes the size limit, on LogError, or on Dispose. LogError
 * writes a detailed error block, renames the file with an _Error suffix, writes a system event log
 * entry and raises AfterLogError.
 */
using VeldeBex;
using VeldeBex.EventBroker;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Common.Types.DataSync;
using AppContext = VeldeBex.AppContext;

namespace Common.DataSync.Infrastructure
{
    public class FlatFileLogger : ILogger, System.IDisposable
    {
        /// <summary>
        /// Holds text not yet written to _fileName; FlushToFile empties it after each write.
        /// </summary>
        private StringBuilder _textBuilder;
        private string _filePath;
        private string _fileName = "";
        private int _indentLevel;
        private int _currentLogLevel;
        private EventLog _eventLogger;
        /// <summary>
        /// Character count the buffer may reach before LogToBuffer flushes it.
        /// </summary>
        private int _logBuffer;
        private bool disposed = false;

        #region "Constructors"

        [InjectionConstructor]
        public FlatFileLogger()
            : this(RunMode.Master, 0)
        {

        }

        /// <summary>
        /// Session 0 outside Auto mode yields a DX_Default file name, so sessionless callers share
        /// that naming pattern.
        /// </summary>
        public FlatFileLogger(RunMode runMode, int sessionId)
        {

            // Default limit is 1,100,000 characters; a SyncLogBuffer setting of 3 raises it to
            // 3,300,000, while a non-numeric value leaves the default.
            _logBuffer = 1100000;

            if (AppContext.AppSettings.Settings.AllKeys.Contains("SyncLogBuffer"))
            {
                int _bufferInput;
                bool SyncLogBufferResult = Int32.TryParse(AppContext.AppSettings.Settings["SyncLogBuffer"].Value, out _bufferInput);
                if (SyncLogBufferResult == true)
                    _logBuffer = _bufferInput * 1100000;
            }


            // Read Logger Settings From config setings
            if (!string.IsNullOrEmpty(AppContext.ApplicationLogPath))

            {
                // The configured log directory is created on first use so the later StreamWriter
                // append does not fail.
                if (!Directory.Exists(AppContext.ApplicationLogPath))
                    Directory.CreateDirectory(AppContext.ApplicationLogPath);
                _filePath = AppContext.ApplicationLogPath;
            }
            else
            {
                string tempPath = Path.Combine(AppContext.ApplicationTempPath, "Logs");
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }
                _filePath = tempPath;
            }

            // A missing or non-numeric DXLogLevel stops construction, because level filtering in
            // LogToBuffer depends on it.
            if (!int.TryParse(AppContext.AppSettings.Settings["DXLogLevel"].Value, out _currentLogLevel))
                throw new Exception("DXLogLevel not set in Application Settings.");

            // Auto mode with session 42 gives DX_42_A_<timestamp>.log; a nonzero manual session
            // uses _M_ instead, and the timestamp has one-second resolution.
            if (runMode == RunMode.Auto)
                _fileName = Path.Combine(_filePath, "DX_" + sessionId.ToString().Trim() + "_A_"
                    + DateTime.Now.ToString("ddMMMyyyy_HH_mm_ss") + ".log");
            else if (sessionId == 0)
                _fileName = Path.Combine(_filePath, "DX_Default_"
                    + DateTime.Now.ToString("ddMMMyyyy_HH_mm_ss") + ".log");
            else
                _fileName = Path.Combine(_filePath, "DX_" + sessionId.ToString().Trim() + "_M_"
                    + DateTime.Now.ToString("ddMMMyyyy_HH_mm_ss") + ".log");


            // A file left with the same name is kept as a .BAK copy and removed, so this run
            // starts a fresh file instead of appending to it.
            if (File.Exists(_fileName))
            {
                File.Copy(_fileName, _fileName + ".BAK");
                File.Delete(_fileName);
            }

            _eventLogger = new EventLog();
            _eventLogger.Source = "DataExchange";
            _eventLogger.Log = "";
            // Publishes AfterLog and AfterLogError through the application-wide broker; Dispose
            // unregisters the same pairs.
            ApplicationEventBroker.Instance.RegisterPublisher("AfterLog", this, "AfterLog");
            ApplicationEventBroker.Instance.RegisterPublisher("AfterLogError", this, "AfterLogError");
            // The buffer must exist before the first Log call below, which appends to it.
            _textBuilder = new StringBuilder();

            this.Log(1, string.Format("FlatFileLogger Instance Id: {0}.", this.GetHashCode()), true);
        }

        #endregion
        #region IDisposable Support

        /// <summary>
        /// Finalizer path: it still logs and flushes so buffered text is not lost when Dispose was
        /// never called.
        /// </summary>
        ~FlatFileLogger()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern. 
        protected virtual void Dispose(bool disposing)
        {

            // The disposed flag keeps a second Dispose or the finalizer from unregistering and
            // flushing again.
            if (!disposed)
            {
                if (disposing)
                {
                }


                // Events are suppressed here so subscribers are not called while the logger shuts
                // down.
                this.Log(1, string.Format("Unregistering global events...", this.GetHashCode()), true, true);
                ApplicationEventBroker.Instance.UnregisterPublisher("AfterLog", this, "AfterLog");
                ApplicationEventBroker.Instance.UnregisterPublisher("AfterLogError", this, "AfterLogError");

                this.Log(1, string.Format("FlatFileLogger Instance {0} is shutting down. Flushing buffer...", this.GetHashCode()), true, true);
                // Writes whatever text is still buffered.
                FlushToFile();

            }
            disposed = true;
        }

        #endregion

        #region "Event for Log"

        public event EventHandler<GlobalEventArgs> AfterLog;

        private void OnAfterLog(object sender, GlobalEventArgs e)
        {
            if (AfterLog != null)
            {
                AfterLog(sender, e);
            }
        }

        public event EventHandler<GlobalEventArgs> AfterLogError;

        private void OnAfterLogError(object sender, GlobalEventArgs e)
        {
            if (AfterLogError != null)
            {
                AfterLogError(sender, e);
            }
        }

        #endregion

        #region "Public Properties and Methods"

        /// <summary>
        /// Name without directory or extension; after LogError it includes the _Error suffix.
        /// </summary>
        public string LogFileName
        {
            get
            {
                return Path.GetFileNameWithoutExtension(_fileName);
            }
        }

        public string LogFilePath
        {
            get
            {
                return (_filePath);
            }
        }

        /// <summary>
        /// Each level adds four spaces before timestamped text; negative values add none.
        /// </summary>
        public int IndentLevel
        {
            get { return _indentLevel; }
            set { _indentLevel = value; }
        }

        public void Log(int logLevel, string text, bool withTimeStamp)
        {
            Log(logLevel, text, withTimeStamp, false);
        }

        public void Log(int logLevel, string text, bool withTimeStamp, bool suppressEvents)
        {
            LogToBuffer(logLevel, text, withTimeStamp, suppressEvents);
        }

        public void LogSeparator()
        {
            LogSeparator(false);
        }

        /// <summary>
        /// Separators are level 3, so they are kept only when DXLogLevel is 3 or more, or when
        /// per-line flushing is on.
        /// </summary>
        public void LogSeparator(bool suppressEvents)
        {
            string lineBuffer = new string('-', 75);
            LogToBuffer(3, lineBuffer, true, suppressEvents);
        }

        /// <summary>
        /// Logs the error fields at level 0, flushes, and marks the file name with _Error; with
        /// DXLogLevel 0 and no per-line flushing, nothing is buffered, so no file may exist to
        /// rename.
        /// </summary>
        public void LogError(Exception ex)
        {
            string exStackTrace = "";
            // Clamps the shared indent to zero, which also changes it for later calls.
            if (_indentLevel < 0) _indentLevel = 0;
            string indentText = new string(' ', _indentLevel * 4);
            string myDate = DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt > ") + indentText;
            if (String.IsNullOrEmpty(ex.StackTrace))
            {
                exStackTrace = "";
            }
            else
            {
                exStackTrace = ex.StackTrace;
            }

            // Every stack-trace line gets the timestamp and indent prefix, so a multi-line trace
            // lines up with the other entries; the block is logged without another timestamp
            // below.
            string exStackTraceFormatted = myDate +
                exStackTrace.Replace(Environment.NewLine, Environment.NewLine + myDate);
            LogSeparator();
            Log(0, "ERROR: ", true);
            LogSeparator();

            string innerExceptionType = "";
            string baseExceptionType = "";
            string innerExceptionMessage = "";
            string baseExceptionMessage = "";
            if (ex.InnerException != null)
            {
                innerExceptionType = ex.InnerException.GetType().ToString();
                innerExceptionMessage = ex.InnerException.Message;
            }
            if (ex.GetBaseException() != null)
            {
                baseExceptionType = ex.GetBaseException().GetType().ToString();
                baseExceptionMessage = ex.GetBaseException().Message;
            }

            Log(0, "Message: " + ex.Message, true);
            if (ex.InnerException != null)
            {
                Log(0, "INNER Exception Type: " + innerExceptionType, true);
                Log(0, "INNER Exception Message: " + ex.InnerException.Message, true);
            }
            if (ex.GetBaseException() != null)
            {
                Log(0, "BASE Exception Type: " + baseExceptionType, true);
                Log(0, "BASE Exception Message: " + ex.GetBaseException().Message, true);
            }
            Log(0, "Source: " + ex.Source, true);
            Log(0, "Target Site: " + ex.TargetSite, true);
            Log(0, "Stack Trace: ", true);
            Log(0, exStackTraceFormatted, false);
            LogSeparator();

            // Force writing all buffered text out to file
            FlushToFile();

            // Rename the log file with _Error appended so it gets noticed
            if (!_fileName.Contains("_Error"))
            {
                // The rename runs only once per logger because the name then contains _Error;
                // later flushes append to the renamed file.
                if (File.Exists(_fileName))
                {
                    string newFileName = Path.Combine(Path.GetDirectoryName(_fileName),
                        Path.GetFileNameWithoutExtension(_fileName) + "_Error" + Path.GetExtension(_fileName));
                    File.Move(_fileName, newFileName);
                    _fileName = newFileName;
                }
            }

            // Writing to the system event log can fail, for example when the source is not
            // available; such failures are ignored so the error path still finishes.
            try
            {
                WriteEventLog(string.Format(
                    "Error occured during DataExchange. Please see logfile at {0} for detail.\n\n {1}",
                    _filePath, exStackTrace),
                    EventLogEntryType.Error);
            }
            catch (Exception)
            {
            }

            // Subscribers get only the exception message, not the full report.
            OnAfterLogError(this, new GlobalEventArgs(ex.Message + Environment.NewLine));

        }

        public void FlushToFile()
        {
            // Nothing is written when the buffer is empty, so the file is created only by the
            // first non-empty flush.
            if (_textBuilder.Length > 0)
            {
                // Opens in append mode so each flush adds to earlier output; the buffer is cleared
                // only after the write succeeds.
                using (StreamWriter outputFile = new StreamWriter(_fileName, true))
                {
                    outputFile.Write(_textBuilder.ToString());
                    _textBuilder.Remove(0, _textBuilder.Length);
                }
            }
        }

        #endregion

        #region "Private Methods"

        /// <summary>
        /// With indent level 2 and text "Done", gives the date, a 12-hour time with AM/PM and '&gt;
        /// ', then eight spaces and "Done".
        /// </summary>
        private string FormatText(string text, int indentLevel)
        {
            string sIndent = "";
            if (indentLevel > 0)
            {
                sIndent = new string(' ', indentLevel * 4);
            }
            sIndent += text;
            return (DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt> ") + sIndent);
        }

        private void WriteEventLog(string message)
        {
            this.WriteEventLog(message, EventLogEntryType.Information);
        }

        private void WriteEventLog(string message, EventLogEntryType entryType)
        {
            // Serialises writes through the shared EventLog instance.
            lock (_eventLogger)
            {
                _eventLogger.WriteEntry(message, entryType);
            }
        }

        private void AppendToBuffer(string text, bool withTimeStamp, bool suppressEvents)
        {
            // Whitespace-only text is stored as is, with no timestamp or indent, to keep blank
            // lines blank.
            if (text.Trim().Length == 0)
            {
                _textBuilder.AppendLine(text);
                if (!suppressEvents)
                    this.OnAfterLog(this, new GlobalEventArgs(text + Environment.NewLine));
            }
            else
            {
                if (withTimeStamp)
                {
                    _textBuilder.AppendLine(FormatText(text, _indentLevel));
                    if (!suppressEvents)
                        this.OnAfterLog(this, new GlobalEventArgs(FormatText(text, _indentLevel) + Environment.NewLine));
                }
                else
                {
                    _textBuilder.AppendLine(text);
                    if (!suppressEvents)
                        this.OnAfterLog(this, new GlobalEventArgs(text + Environment.NewLine));
                }
            }
        }

        /// <summary>
        /// Entries are kept only when DXLogLevel is above 0 and at least the entry's level; with
        /// DXLogLevel 2, levels 0 to 2 are kept and separators are dropped.
        /// </summary>
        private void LogToBuffer(int logLevel, string text, bool withTimeStamp, bool suppressEvents)
        {
            // Only the presence of the app-settings key named by SyncLogFlushPerLine is checked;
            // when present, every entry is kept whatever its level and flushed at once.
            if (AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.SyncLogFlushPerLine))
            {
                AppendToBuffer(text, withTimeStamp, suppressEvents);
                FlushToFile();
            }
            else
            {
                if (_currentLogLevel > 0)
                {
                    if (_currentLogLevel >= logLevel)
                    {
                        AppendToBuffer(text, withTimeStamp, suppressEvents);

                        // The size check runs after appending, so one flush can write somewhat
                        // more than _logBuffer characters.
                        if (_textBuilder.Length > _logBuffer)
                        {
                            FlushToFile();
                        }
                    }
                }
            }
        }
        #endregion
    }
}
