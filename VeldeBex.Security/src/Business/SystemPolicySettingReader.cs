/*
 * Caches the system policy settings. The static constructor loads every master policy row of type
 * 'S', using the local policy data-access service, into two dictionaries keyed by setting code:
 * one for the raw text value and one for a type name derived from DataType and Precision. Read
 * turns the stored text into a decimal, int, DateTime or bool, or leaves it as text, according to
 * that type name. IsSettingValueDefined only tests whether the text is non-empty. Reload rebuilds
 * both dictionaries and swaps them in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Types.Security;
using VeldeBex.Core;
using Microsoft.Practices.Unity;

namespace VeldeBex.Security.Business
{
    public static class SystemPolicySettingReader
    {
        /// <summary>
        /// Each dictionary is replaced as a whole by ReadSystemPolicySettings and is never changed
        /// in place.
        /// </summary>
        private static Dictionary<string, string> _systemSettings = null;
        private static Dictionary<string, string> _systemSettingDataTypes = null;

        static SystemPolicySettingReader()
        {
            ReadSystemPolicySettings();
        }

        public static object Read(string settingCode)
        {
            Guard.ArgumentNotNullOrEmptyString(settingCode, "settingCode");
            return GetSettingValue(settingCode);
        }

        public static bool IsSettingValueDefined(string settingCode)
        {
            Guard.ArgumentNotNullOrEmptyString(settingCode, "settingCode");

            // An unknown code throws a BLLException instead of returning false.
            if (!_systemSettings.ContainsKey(settingCode))
                throw new BLLException(String.Format("Policy setting code '{0}' does not exist in the collection.", settingCode));

            string settingValue;
            string settingDataType;

            settingValue = _systemSettings[settingCode];
            settingDataType = _systemSettingDataTypes[settingCode];

            return !String.IsNullOrEmpty(settingValue);
        }

        public static void Reload()
        {
            ReadSystemPolicySettings();
        }

        #region Private functions

        private static object GetSettingValue(string settingCode)
        {
            if (!_systemSettings.ContainsKey(settingCode))
                throw new BLLException(String.Format("Policy setting code '{0}' does not exist in the collection.", settingCode));

            string settingValue;
            string settingDataType;

            settingValue = _systemSettings[settingCode];
            settingDataType = _systemSettingDataTypes[settingCode];

            // Empty text gives null for DECIMAL, PERCENTAGE, INTEGER and DATE, and false for
            // BOOLEAN. LIST, STRING and SCHEDULE return the text, even when empty. The parse calls
            // use the current culture, so "12.5" as DECIMAL gives 12.5m where the period is the
            // decimal separator.
            if (settingDataType == "DECIMAL")
                return string.IsNullOrEmpty(settingValue) ? null : (object)decimal.Parse(settingValue);
            else if (settingDataType == "PERCENTAGE")
                return string.IsNullOrEmpty(settingValue) ? null : (object)decimal.Parse(settingValue);
            else if (settingDataType == "INTEGER")
                return string.IsNullOrEmpty(settingValue) ? null : (object)int.Parse(settingValue);
            else if (settingDataType == "DATE")
                return string.IsNullOrEmpty(settingValue) ? null : (object)DateTime.Parse(settingValue);
            else if (settingDataType == "LIST")
                return settingValue;
            else if (settingDataType == "BOOLEAN")
                return (string.IsNullOrEmpty(settingValue)) ? false : DBValueToCLRConverter.ToBoolean(settingValue);
            else if (settingDataType == "STRING")
                return settingValue;
            else if (settingDataType == "SCHEDULE")
                return settingValue;
            else
                throw new BLLException("Unknown policy setting datatype for setting '" + settingCode + "'.");
        }

        private static string GetDataType(DataRow drow)
        {
            string settingCode = DBValueToCLRConverter.ToString(drow["PolicySettingCode"], "");
            // Code N with Precision above 0 becomes DECIMAL, so precision 2 gives DECIMAL and 0 or
            // null gives INTEGER. Each other letter maps to one fixed name, and an unrecognized
            // letter throws naming the setting.
            if (DBValueToCLRConverter.ToString(drow["DataType"], "") == "N")
                if (DBValueToCLRConverter.ToInt(drow["Precision"],0) > 0)
                    return "DECIMAL";
                else
                    return "INTEGER";
            else if (DBValueToCLRConverter.ToString(drow["DataType"], "") == "P")  
                return "PERCENTAGE";
            else if (DBValueToCLRConverter.ToString(drow["DataType"], "") == "D")  
                return "DATE";
            else if (DBValueToCLRConverter.ToString(drow["DataType"], "") == "L")
                return "LIST";
            else if (DBValueToCLRConverter.ToString(drow["DataType"], "") == "B")
                return "BOOLEAN";
            else if (DBValueToCLRConverter.ToString(drow["DataType"], "") == "S")
                return "STRING";
            else if (DBValueToCLRConverter.ToString(drow["DataType"], "") == "Q")
                return "SCHEDULE";
            else
                throw new BLLException("Unknown policy setting datatype for setting '" + settingCode + "'.");
        }

        private static void ReadSystemPolicySettings()
        {
            DataSet ds;
            string settingCode;
            string settingValue;
            string settingDataType;

            ILocalPolicyDataAccess _DAL = (ILocalPolicyDataAccess)VeldeBex.Unity.Instance.Resolve(typeof(ILocalPolicyDataAccess));

            //Load all system policy setting 
            ds = _DAL.GetMasterPolicy(null, new FilterCriteria("PolicyType = 'S'"), null);
            // Built in locals and assigned only at the end, so an exception while loading keeps
            // the previous dictionaries. When codes repeat, the later row's value and type win.
            Dictionary<string, string> systemSettings = new Dictionary<string, string>();
            Dictionary<string, string> systemSettingDataTypes = new Dictionary<string, string>();
            foreach (DataRow drow in ds.Tables[0].Rows)
            {
                settingCode = DBValueToCLRConverter.ToString(drow["PolicySettingCode"], "");
                settingValue = DBValueToCLRConverter.ToString(drow["Value"], "");
                settingDataType = GetDataType(drow);

                systemSettings[settingCode] = settingValue;
                systemSettingDataTypes[settingCode] = settingDataType;
            }
            _systemSettingDataTypes = systemSettingDataTypes;
            _systemSettings = systemSettings;
        }
        #endregion
    }
}
