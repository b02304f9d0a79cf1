using System;
using System.Collections.Generic;
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;

namespace VeldeBex.AppSettings.Business
{
    /// <summary>
    /// Process-wide cache of every setting, keyed by short code. It is filled once by the static
    /// constructor. If that first read throws, the type fails with TypeInitializationException and
    /// every later call fails the same way.
    /// </summary>
    public static class AppSettingsReader
    {
        private static Dictionary<string, Setting> _settings;
        private static readonly object _settingsLock = new object();

        #region Ctor and Intializers
        static AppSettingsReader()
        {
            _settings = new Dictionary<string, Setting>();
            ReadAppSettings();
        }
        #endregion

        #region Public Members (methods)
        /// <summary>
        /// Returns the current value for the specified setting. Passwords are returned decrypted, dates and times as DateTime,
        /// booleans as bool. Numbers return their display format string; all other types are returned as strings.
        /// </summary>
        /// <param name="appSettingCode"></param>
        /// <returns></returns>
        public static object Read(string appSettingCode)
        {
            // Throws BLLException for a code that is not cached or a DataType that is not
            // recognised. Date and time values can also throw from DateTime.Parse.
            lock (_settingsLock)
            {
                return GetSettingValue(appSettingCode);
            }
        }

        /// <summary>
        /// Reload all app settings
        /// </summary>
        public static void Reload()
        {
            // Entries are overwritten by code but never cleared. A code removed from the view
            // keeps its last cached value until the process restarts.
            lock (_settingsLock)
            {
                ReadAppSettings();
            }
        }
        #endregion

        #region Private Members (methods)
        private static object GetSettingValue(string settingCode)
        {
            object retVal = null;
            Setting setting;

            Logger.LogToFile("Setting code: " + settingCode);

            //Make sure that the item code exists in the collection
            if (!_settings.ContainsKey(settingCode))
                throw new BLLException(string.Format("Application setting code '{0}' does not exist in the collection.", settingCode));

            Logger.LogToFile("Settings contains for code: " + settingCode);

            //Get the setting instance
            setting = _settings[settingCode];

            Logger.LogToFile("Setting DataType: " + setting.DataType);

            //Depending on the data type of the setting, return the proper value only!! String-Url-Folder-File types return strings
            //Number returns its display format, date and time return a DateTime, boolean return a boolean. List returns a string.
            switch (setting.DataType)
            {
                case "N":  //Number
                    // A number setting returns a format string built from MaxLength and Precision,
                    // never the stored Value. For example, 5 and 2 give "#####.00".
                    string sNumberFormat = GetCustomNumberFormat(setting.MaxLength, setting.Precision);

                    retVal = sNumberFormat;
                    break;
                case "S": //String
                    retVal = setting.Value;
                    break;
                case "P":  //Password
                    retVal = Utilities.Decrypt(setting.Value);
                    break;
                case "F": //File
                    retVal = setting.Value;
                    break;
                case "O": //Folder
                    retVal = setting.Value;
                    break;
                case "D": //Date
                    // DateTime.Parse uses the current culture, so the stored text must match the
                    // culture the process runs under.
                    retVal = DateTime.Parse(setting.Value);
                    break;
                case "T": //Time
                    retVal = DateTime.Parse(setting.Value);
                    break;
                case "B": //Boolean
                    retVal = DBValueToCLRConverter.ToBoolean(setting.Value);
                    break;
                case "L": //List
                    retVal = setting.Value;
                    break;
                case "Q": //Query
                    retVal = setting.Value;
                    break;
                case "R": //Lookup
                    retVal = setting.Value;
                    break;
                default:
                    // A NULL DataType column is loaded as "", so such a setting lands here and
                    // throws on every read.
                    throw new BLLException("Unknown application setting datatype for '" + settingCode + "'.");
            }

            return retVal;
        }

        /// <summary>
        /// Builds maxLength '#' characters, then a radix and precision '0' characters when
        /// precision is positive. For example, (3, 0) gives "###" and (4, 2) gives "####.00". A
        /// maxLength of zero or less leaves the whole part empty.
        /// </summary>
        private static string GetCustomNumberFormat(int maxLength, int precision)
        {
            string retVal = string.Empty;

            //fill the whole part or value
            for (int i = 0; i < maxLength; i++)
            {
                retVal += "#";
            }

            //is there a radix required
            if (precision > 0)
            {
                retVal += ".";

                //fill the decimal part
                for (int i = 0; i < precision; i++)
                {
                    retVal += "0";
                }
            }

            return retVal;
        }
        
        /// <summary>
        /// Reads all settings from the database and saves them into the collection
        /// </summary>
        private static void ReadAppSettings()
        {
            DataSet dstSettings = null;
           
            //Get all settings
            Types.AppSettings.IAppSettingDataAccess app = Unity.Instance.Resolve<Types.AppSettings.IAppSettingDataAccess>();
            // No column list, filter or order is passed, so every category is loaded into the one
            // cache.
            dstSettings = app.GetApplicationSettings(null, null, null);
            
            //Add all settings to the collection
            foreach (DataRow settingRow in dstSettings.Tables[0].Rows)
            {
                //Extract setting name-value
                string appSettingCode = DBValueToCLRConverter.ToString(settingRow["AppSettingShortCode"], "");

                Setting setting = new Setting(settingRow);

                //Add the setting info to the collection
                _settings[appSettingCode] = setting;
            }
        }
        #endregion

    }

    /// <summary>
    /// Read-only snapshot of one view row. The constructor indexes every mapped column directly, so
    /// a missing column throws ArgumentException.
    /// </summary>
    class Setting
    {
        #region DB field mappings
        public const string GroupColName = "AppSettingGroup";
        public const string NameColName = "AppSettingName";
        public const string ValueColName = "Value";
        public const string DataTypeColName = "DataType";
        public const string IsRequiredColName = "IsRequired";
        public const string MaxLengthColName = "MaxLength";
        public const string PrecisionColName = "Precision";
        public const string ListValuesColName = "ValidateFromList";
        public const string RefLookupTypeColName = "RefLookupType";
        public const string RefLookupColsColName = "RefLookupCols";
        public const string RefLookupOrderColName = "RefLookupOrder";
        public const string RefLookupFilterColName = "RefLookupFilter";
        public const string RefLookupValueColName = "RefValueCol";
        public const string RefLookupDisplayValueColName = "RefDisplayValueCol";

        #endregion

        #region Locals
        public readonly string Group;

        public readonly string Name;

        public readonly string Value;

        public readonly string DataType;

        public readonly int MaxLength;

        public readonly int Precision;

        public readonly bool IsRequired;

        public readonly string ListValues;

        public readonly string RefLookupType;

        public readonly string RefLookupCols;

        public readonly string RefLookupOrder;

        public readonly string RefLookupFilter;

        public readonly string RefLookupValue;

        public readonly string RefLookupDisplayValue;
        #endregion

        #region Ctor and Initializers

        //We are sure that all columns exist from the caller code, that's why we are accessing the data row directly
        public Setting(DataRow drowSource)
        {
            Group = DBValueToCLRConverter.ToString(drowSource[GroupColName], "");
            Name = DBValueToCLRConverter.ToString(drowSource[NameColName], "");
            Value = DBValueToCLRConverter.ToString(drowSource[ValueColName], "");
            DataType = DBValueToCLRConverter.ToString(drowSource[DataTypeColName], "");
            // A NULL MaxLength defaults to 200, which gives a 200-character number format. A NULL
            // Precision gives no decimals.
            MaxLength = DBValueToCLRConverter.ToInt(drowSource[MaxLengthColName], 200);
            Precision = DBValueToCLRConverter.ToInt(drowSource[PrecisionColName], 0);
            IsRequired = DBValueToCLRConverter.ToBoolean(drowSource[IsRequiredColName]);
            ListValues = DBValueToCLRConverter.ToString(drowSource[ListValuesColName], "");
            RefLookupType = DBValueToCLRConverter.ToString(drowSource[RefLookupTypeColName], "");
            RefLookupCols = DBValueToCLRConverter.ToString(drowSource[RefLookupColsColName], "");
            RefLookupOrder = DBValueToCLRConverter.ToString(drowSource[RefLookupOrderColName], "");
            RefLookupFilter = DBValueToCLRConverter.ToString(drowSource[RefLookupFilterColName], "");
            RefLookupValue = DBValueToCLRConverter.ToString(drowSource[RefLookupValueColName], "");
            RefLookupDisplayValue = DBValueToCLRConverter.ToString(drowSource[RefLookupDisplayValueColName], "");
        }
        #endregion
    }
}
