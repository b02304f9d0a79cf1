/*
 * Points the running application's configuration at a chosen file. Change first settles the path,
 * falling back to VeldeBex.Config or VeldeBex.config in the same folder when the given file is
 * missing. It then records the path in the AppDomain data and in AppContext.ConfigFilePath.
 * Finally it swaps ConfigurationManager's configuration system for a MappedConfigSystem by
 * reflection, trying Mono's method first and the .NET Framework's private fields second.
 * MappedConfigSystem opens the file on the first section request and caches each section under a
 * lock until RefreshConfig clears both.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Configuration.Internal;
using System.Reflection;

namespace VeldeBex
{
    /// <summary>
    /// Redirects the application's configuration (ConfigurationManager) to another file, so that
    /// code reading ConfigurationManager sees the settings of VeldeBex.config.
    /// </summary>
    public static class AppConfig
    {
        /// <summary>
        /// Makes <paramref name="path"/> the configuration file of the running application and
        /// makes AppContext read it from now on.
        /// </summary>
        public static void Change(string path)
        {
            // Example: with C:\App\VeldeBex.config missing and C:\App\VeldeBex.Config present,
            // path becomes the latter; a missing file of any other name is tried as
            // VeldeBex.config in its folder, and path stays as given when the alternative is
            // missing too.
            if (!System.IO.File.Exists(path))
            {
                // The locators write the file as "VeldeBex.Config"; accept either letter case.
                string alternative = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path) ?? "",
                    System.IO.Path.GetFileName(path) == "VeldeBex.config" ? "VeldeBex.Config" : "VeldeBex.config");
                if (System.IO.File.Exists(alternative))
                    path = alternative;
            }

            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", path);
            // The setter also drops AppContext's cached Configuration, so its properties read the
            // new file.
            AppContext.ConfigFilePath = path;

            IInternalConfigSystem configSystem = new MappedConfigSystem(path);
            Type manager = typeof(ConfigurationManager);

            // Mono: ConfigurationManager.ChangeConfigurationSystem(IInternalConfigSystem).
            MethodInfo change = manager.GetMethod("ChangeConfigurationSystem", BindingFlags.Static | BindingFlags.NonPublic);
            if (change != null)
            {
                change.Invoke(null, new object[] { configSystem });
                // Returning here keeps the .NET Framework fields from being set as well.
                return;
            }

            // .NET Framework: replace the configuration system and mark it initialised.
            FieldInfo systemField = manager.GetField("s_configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            FieldInfo stateField = manager.GetField("s_initState", BindingFlags.Static | BindingFlags.NonPublic);
            // When neither the method nor both fields are found, no system is swapped, though
            // AppContext already uses the new path.
            if (systemField != null && stateField != null)
            {
                systemField.SetValue(null, configSystem);
                // InitState.Completed
                stateField.SetValue(null, Enum.ToObject(stateField.FieldType, 3));
            }
        }

        /// <summary>
        /// Configuration system over one mapped exe configuration file.
        /// </summary>
        private class MappedConfigSystem : IInternalConfigSystem
        {
            private readonly string _path;
            private Configuration _configuration;
            /// <summary>
            /// Keyed by section name; a missing section is stored as null, so later lookups of it
            /// also skip the file.
            /// </summary>
            private readonly Dictionary<string, object> _sections = new Dictionary<string, object>();
            /// <summary>
            /// Guards _configuration and _sections together, so a refresh cannot interleave with a
            /// lookup.
            /// </summary>
            private readonly object _sync = new object();

            public MappedConfigSystem(string path)
            {
                _path = path;
            }

            public object GetSection(string configKey)
            {
                lock (_sync)
                {
                    object value;
                    if (_sections.TryGetValue(configKey, out value))
                        return value;

                    // The file is opened only on the first uncached request after construction or
                    // a refresh.
                    if (_configuration == null)
                    {
                        ExeConfigurationFileMap map = new ExeConfigurationFileMap();
                        map.ExeConfigFilename = _path;
                        _configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
                    }

                    ConfigurationSection section = _configuration.GetSection(configKey);
                    value = section;
                    if (section != null)
                    {
                        // The runtime object of appSettings is a NameValueCollection.
                        MethodInfo runtimeObject = typeof(ConfigurationSection).GetMethod("GetRuntimeObject", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                        // When GetRuntimeObject is not found, the ConfigurationSection itself is
                        // cached and returned.
                        if (runtimeObject != null)
                            value = runtimeObject.Invoke(section, null);
                    }
                    _sections[configKey] = value;
                    return value;
                }
            }

            /// <summary>
            /// The section name is not used: every cached section and the opened file are dropped,
            /// so the next GetSection rereads the whole file.
            /// </summary>
            public void RefreshConfig(string sectionName)
            {
                lock (_sync)
                {
                    _configuration = null;
                    _sections.Clear();
                }
            }

            public bool SupportsUserConfig
            {
                get { return false; }
            }
        }
    }
}
