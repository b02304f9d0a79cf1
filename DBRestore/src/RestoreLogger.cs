/*
 * Appends timestamped lines to one log file under the common application data folder, named once
 * when the class first initializes; the static constructor creates the folder before any write.
 */
using System;
using System.IO;

namespace DBRestore
{
    public static class RestoreLogger
    {
        private static string logPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Tordarix\Logs\POSDBRestore\";
        private static string _filePath = logPath + "POSRestore_" + DateTime.Now.ToString("dd_MM_yyyy hh_mm_ss tt") + ".log";

        static RestoreLogger()
        {
            if (!Directory.Exists(logPath))
            {
                Directory.CreateDirectory(logPath);
            }
        }

        public static void LogToFile(string message)
        {
            try
            {
				File.AppendAllText(_filePath, DateTime.Now + ": " + message + Environment.NewLine);
            }
            catch
            {
                // Write failures reach the caller unchanged.
                throw;
            }
        }
    }
}
