using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Resources;
using System.Security.Principal;
using System.Threading;
using Microsoft.Practices.Unity;
using VeldeBex.Core;

namespace VeldeBex
{
    /// <summary>
    /// Default mode of object authorization when a business type defines no rule for an action.
    /// </summary>
    public enum DefaultObjectAuthorizationMode
    {
        None,
        AlwaysAllow,
        AlwaysDeny
    }

    /// <summary>
    /// Application-wide state: the settings file (VeldeBex.config), the connection strings, paths,
    /// display formats, the logged-in user, the server date and the resource managers.
    /// </summary>
    public static class AppContext
    {
        /// <summary>
        /// Database kinds named by the "DatabaseType" app setting.
        /// </summary>
        public enum DBTypes
        {
            SQL = 0,
            SQLServer = 0,
            Oracle = 1
        }

        /// <summary>
        /// Names of the optional keys of the appSettings section.
        /// </summary>
        public static class CustomConfigSettings
        {
            public static class CommonSettings
            {
                public const string DatabaseType = "DatabaseType";
                public const string CommandTimeout = "CommandTimeout";
                public const string AppConnectionTimeOut = "AppConnectionTimeOut";
                public const string AppCommandTimeOut = "AppCommandTimeOut";
                public const string AppTransactionTimeOut = "AppTransactionTimeOut";
                public const string AppDeadLockRetryCount = "AppDeadLockRetryCount";
                public const string ScannerBeepOff = "ScannerBeepOff";
                public const string VerifyReportTables = "VerifyReportTables";
                public const string ReportTrace = "ReportTrace";
                public const string WithoutAsyncAndAwaitPrint = "WithoutAsyncAndAwaitPrint";
                public const string SyncLogFlushPerLine = "SyncLogFlushPerLine";
            }

            public static class POSSettings
            {
                public const string AllowMultiInstance = "AllowMultiInstance";
                public const string ResetDataState = "ResetDataState";
                public const string PosItemListAutoRefresh = "PosItemListAutoRefresh";
                public const string WeighingMachineBaudRate = "WeighingMachineBaudRate";
                public const string LicenseInstalled = "LicenseInstalled";
                public const string ItemCaching = "ItemCaching";
            }
        }

        public const string LocalConnectionName = "POSLiteSQL";
        public const string WebConnectionName = "WebDB";

        private static readonly object _sync = new object();
        private static string _configFilePath;
        private static Configuration _configuration;
        private static readonly Dictionary<string, object> _settings = new Dictionary<string, object>();
        private static IPrincipal _user;
        private static TimeSpan? _serverTimeOffset;

        private static string _applicationTempPath;
        private static string _applicationLogPath;
        private static string _systemReportPath;
        private static string _applicationReportPath;
        private static string _offlineReportPath;
        private static string _reportLayoutPath;
        private static string _customAssemblyPath;

        static AppContext()
        {
            ApplicationName = "VeldeBex";
            ApplicationLogFileName = "VeldeBex";
            WinFormDefaultMessageCaption = ApplicationName;
            WinFormErrorMessageCaption = ApplicationName + " - Error";
            WinFormWarningMessageCaption = ApplicationName + " - Warning";
            DefaultObjectAuthorizationMode = DefaultObjectAuthorizationMode.None;
            ShortDateFormat = "dd/MM/yyyy";
            ShortDateTimeFormat = "dd/MM/yyyy hh:mm:ss tt";
            LongDateFormat = "dd-MMM-yyyy";
            LongDateTimeFormat = "dd-MMM-yyyy hh:mm:ss tt";
            NumberFormatAge = "###";
            NumberFormatRate = "######0.00";
            NumberFormatRate2Decimal = "######0.00";
            NumberFormatRate3Decimal = "######0.000";
            NumberFormatQuantity = "######.###";
            NumberFormatAmount = "#######0.00";
            NumberFormatAmountTotal = "#########0.00";
            NumberFormatPIN = "######";
            CurrencySymbol = "";
            LoginDate = DateTime.Now;
        }

        #region Configuration file
        /// <summary>
        /// Full path of the settings file: VeldeBex.config beside the program, unless
        /// AppConfig.Change named another.
        /// </summary>
        public static string ConfigFilePath
        {
            get
            {
                if (_configFilePath == null)
                {
                    string path = Path.Combine(ApplicationPath, "VeldeBex.config");
                    if (!File.Exists(path) && File.Exists(Path.Combine(ApplicationPath, "VeldeBex.Config")))
                        path = Path.Combine(ApplicationPath, "VeldeBex.Config");
                    _configFilePath = path;
                }
                return _configFilePath;
            }
            internal set
            {
                lock (_sync)
                {
                    _configFilePath = value;
                    _configuration = null;
                }
            }
        }

        /// <summary>
        /// The settings file opened as a Configuration; changes are written with Save().
        /// </summary>
        public static Configuration CurrentConfiguration
        {
            get
            {
                lock (_sync)
                {
                    if (_configuration == null)
                    {
                        ExeConfigurationFileMap map = new ExeConfigurationFileMap();
                        map.ExeConfigFilename = ConfigFilePath;
                        _configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
                    }
                    return _configuration;
                }
            }
        }

        public static AppSettingsSection AppSettings
        {
            get { return CurrentConfiguration.AppSettings; }
        }

        /// <summary>
        /// Connection string of the local POS database (connection "POSLiteSQL"); empty when the
        /// database is not configured.
        /// </summary>
        public static string ConnectionString
        {
            get { return GetConnectionString(LocalConnectionName); }
        }

        /// <summary>
        /// Connection string of the web database (connection "WebDB"); empty when not configured.
        /// </summary>
        public static string WebConnectionString
        {
            get { return GetConnectionString(WebConnectionName); }
        }

        private static string GetConnectionString(string name)
        {
            ConnectionStringSettings settings = CurrentConfiguration.ConnectionStrings.ConnectionStrings[name];
            if (settings == null || settings.ConnectionString == null)
                return string.Empty;
            return settings.ConnectionString;
        }

        /// <summary>
        /// Database kind from the "DatabaseType" app setting: ORACLE gives Oracle, anything else SQL.
        /// </summary>
        public static DBTypes AppDatabaseType
        {
            get
            {
                KeyValueConfigurationElement element = AppSettings.Settings[CustomConfigSettings.CommonSettings.DatabaseType];
                if (element != null && string.Equals(element.Value, "ORACLE", StringComparison.OrdinalIgnoreCase))
                    return DBTypes.Oracle;
                return DBTypes.SQL;
            }
        }

        /// <summary>
        /// Transaction timeout from the "AppTransactionTimeOut" app setting (seconds), 600 seconds
        /// when absent.
        /// </summary>
        public static TimeSpan AppTransactionTimeOut
        {
            get
            {
                KeyValueConfigurationElement element = AppSettings.Settings[CustomConfigSettings.CommonSettings.AppTransactionTimeOut];
                return TimeSpan.FromSeconds(element == null ? 600 : DBValueToCLRConverter.ToInt(element.Value, 600));
            }
        }

        /// <summary>
        /// True when the "AppIsCaseSensitive" app setting is true or 1.
        /// </summary>
        public static bool AppIsCaseSensitive
        {
            get
            {
                KeyValueConfigurationElement element = AppSettings.Settings["AppIsCaseSensitive"];
                return element != null && (element.Value == "1" || string.Equals(element.Value, "true", StringComparison.OrdinalIgnoreCase));
            }
        }
        #endregion

        #region Paths
        /// <summary>
        /// Folder of the running program.
        /// </summary>
        public static string ApplicationPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar); }
        }

        public static string ApplicationTempPath
        {
            get { return _applicationTempPath ?? Path.Combine(Path.GetTempPath(), "Tordarix"); }
            set { _applicationTempPath = value; }
        }

        public static string ApplicationLogPath
        {
            get { return _applicationLogPath ?? Path.Combine(ApplicationPath, "Logs"); }
            set { _applicationLogPath = value; }
        }

        public static string SystemReportPath
        {
            get { return _systemReportPath ?? Path.Combine(ApplicationPath, "Reports"); }
            set { _systemReportPath = value; }
        }

        public static string ApplicationReportPath
        {
            get { return _applicationReportPath ?? Path.Combine(ApplicationTempPath, "Reports"); }
            set { _applicationReportPath = value; }
        }

        public static string OfflineReportPath
        {
            get { return _offlineReportPath ?? Path.Combine(ApplicationReportPath, "OfflineReports"); }
            set { _offlineReportPath = value; }
        }

        public static string ReportLayoutPath
        {
            get { return _reportLayoutPath ?? Path.Combine(ApplicationReportPath, "ReportLayout"); }
            set { _reportLayoutPath = value; }
        }

        public static string CustomAssemblyPath
        {
            get { return _customAssemblyPath ?? Path.Combine(ApplicationReportPath, "CustomAssemblies"); }
            set { _customAssemblyPath = value; }
        }

        public static string ApplicationLogFileName { get; set; }

        /// <summary>
        /// When true the log file name carries the date only (one file a day).
        /// </summary>
        public static bool IgnoreTimeInLogFileName { get; set; }
        #endregion

        #region Application meta data
        public static string ApplicationName { get; set; }
        public static string WinFormDefaultMessageCaption { get; set; }
        public static string WinFormErrorMessageCaption { get; set; }
        public static string WinFormWarningMessageCaption { get; set; }
        public static DefaultObjectAuthorizationMode DefaultObjectAuthorizationMode { get; set; }
        public static string DefaultPrinter { get; set; }

        public static string ShortDateFormat { get; set; }
        public static string ShortDateTimeFormat { get; set; }
        public static string LongDateFormat { get; set; }
        public static string LongDateTimeFormat { get; set; }
        public static string NumberFormatAge { get; set; }
        public static string NumberFormatRate { get; set; }
        public static string NumberFormatRate2Decimal { get; set; }
        public static string NumberFormatRate3Decimal { get; set; }
        public static string NumberFormatQuantity { get; set; }
        public static string NumberFormatAmount { get; set; }
        public static string NumberFormatAmountTotal { get; set; }
        public static string NumberFormatPIN { get; set; }
        public static string CurrencySymbol { get; set; }
        #endregion

        #region User and dates
        /// <summary>
        /// The logged-in user; also set as the thread principal.
        /// </summary>
        public static IPrincipal User
        {
            get { return _user ?? Thread.CurrentPrincipal ?? new GenericPrincipal(new GenericIdentity(string.Empty), new string[0]); }
            set
            {
                _user = value;
                Thread.CurrentPrincipal = value;
            }
        }

        /// <summary>
        /// Business date of the login.
        /// </summary>
        public static DateTime LoginDate { get; set; }

        /// <summary>
        /// Current date and time of the database server, through the registered
        /// IServerDateTimeProvider; the offset to the local clock is read once. The local clock
        /// when no provider is registered or the server cannot be reached.
        /// </summary>
        public static DateTime CurrentDate
        {
            get
            {
                if (_serverTimeOffset == null)
                {
                    if (!Unity.Instance.IsRegistered<IServerDateTimeProvider>())
                        return DateTime.Now;
                    try
                    {
                        IServerDateTimeProvider provider = Unity.Instance.Resolve<IServerDateTimeProvider>();
                        _serverTimeOffset = provider.GetServerDateTime() - DateTime.Now;
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(ex);
                        return DateTime.Now;
                    }
                }
                return DateTime.Now + _serverTimeOffset.Value;
            }
        }
        #endregion

        #region Container and resources
        public static IUnityContainer Container
        {
            get { return Unity.Instance; }
        }

        public static IUnityContainer UnityContainer
        {
            get { return Unity.Instance; }
        }

        /// <summary>
        /// Strings of the application (IXLEDEX.Globalization.Contents).
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get { return IXLEDEX.Globalization.Contents.ResourceManager; }
        }

        /// <summary>
        /// Strings of the framework (VeldeBex.Globalization.Contents).
        /// </summary>
        public static ResourceManager VeldeBexResourceManager
        {
            get { return VeldeBex.Globalization.Contents.ResourceManager; }
        }
        #endregion

        #region Session settings
        /// <summary>
        /// Stores a value for the session under a key (replacing an earlier value).
        /// </summary>
        public static void AddSetting<T>(string key, T value)
        {
            lock (_settings)
                _settings[key] = value;
        }

        /// <summary>
        /// True when a value of type T is stored under the key.
        /// </summary>
        public static bool HasSettings<T>(string key)
        {
            lock (_settings)
            {
                object value;
                return _settings.TryGetValue(key, out value) && value is T;
            }
        }

        /// <summary>
        /// The value stored under the key; default(T) when none.
        /// </summary>
        public static T GetSetting<T>(string key)
        {
            lock (_settings)
            {
                object value;
                if (_settings.TryGetValue(key, out value) && value is T)
                    return (T)value;
                return default(T);
            }
        }

        public static void RemoveSetting<T>(string key)
        {
            lock (_settings)
                _settings.Remove(key);
        }
        #endregion
    }
}
