using System;
using System.Configuration;
using System.IO;

namespace TORDARIX.Report.Infrastructure
{
    /// <summary>
    /// The report engine's settings, read from the application's configuration file
    /// (appSettings "ConnectionString", "LogPath", "ReportPath", "DatabaseType", "CommandTimeout").
    /// </summary>
    public static class AppContext
    {
        private static AppSettingsSection _appSettings;

        /// <summary>The appSettings section of the application's configuration file.</summary>
        public static AppSettingsSection AppSettings
        {
            get
            {
                if (_appSettings == null)
                    _appSettings = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings;
                return _appSettings;
            }
        }

        /// <summary>The folder of the application.</summary>
        public static string ApplicationPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>The log folder; empty when not configured.</summary>
        public static string ApplicationLogPath
        {
            get { return GetSetting("LogPath") ?? string.Empty; }
        }

        /// <summary>The folder of the report layout files: setting "ReportPath", else Reports under the application.</summary>
        public static string ApplicationReportPath
        {
            get { return GetSetting("ReportPath") ?? Path.Combine(ApplicationPath, "Reports"); }
        }

        /// <summary>The connection string of the report database.</summary>
        public static string ConnectionString
        {
            get { return GetSetting("ConnectionString"); }
        }

        private static string GetSetting(string key)
        {
            KeyValueConfigurationElement element = AppSettings.Settings[key];
            return element == null || string.IsNullOrEmpty(element.Value) ? null : element.Value;
        }
    }
}
