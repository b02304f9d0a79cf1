/*
 * Caches the effective policy setting values for the current user and returns them converted to
 * CLR types. On first use, the static constructor loads every master policy setting. Where the
 * user has a local policy, its values replace the master values. Each value is stored as text
 * beside a type name derived from the setting's DataType and Precision. Read converts the cached
 * text by that type name on each call, and IsSettingValueDefined reports whether any text is
 * stored. Reload rebuilds both dictionaries from the database.
 */
using System;
using System.Collections.Generic;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Security;
using VeldeBex.Security;
using System.Data;
using VeldeBex.Security.Business;
using Microsoft.Practices.Unity;

namespace VeldeBex.Security.Business
{
    /// <summary>
    /// Handles conversion of setting values. Returns the value in its native type/form if the code is found.
    /// </summary>
    public static class PolicySettingReader
    {

        /// <summary>
        /// Both dictionaries are keyed by PolicySettingCode and filled together, so a code present
        /// in one is present in the other.
        /// </summary>
        private static Dictionary<string, string> _settings;
        private static Dictionary<string, string> _settingDataTypes;

        static PolicySettingReader()
        {
            ReadPolicySettings();
        }

        /// <summary>
        /// Read the policy setting value for the given setting.
        /// </summary>
        /// <param name="settingCode">The code of the setting</param>
        /// <returns>The setting value in its native CLR type</returns>
        public static object Read(string settingCode)
        {
            Guard.ArgumentNotNullOrEmptyString(settingCode, "settingCode");

            return GetSettingValue(settingCode);
        }

        public static bool IsSettingValueDefined(string settingCode)
        {
            Guard.ArgumentNotNullOrEmptyString(settingCode, "settingCode");

            // An unknown code throws BLLException rather than returning false; an empty stored
            // value returns false.
            if (!_settings.ContainsKey(settingCode))
                throw new BLLException(string.Format("Policy setting code '{0}' does not exist in the collection.", settingCode));


            string strValue = _settings[settingCode];
            string dataType = _settingDataTypes[settingCode];

            return (!string.IsNullOrEmpty(strValue));
        }



        public static void Reload()
        {
            ReadPolicySettings();
        }

        #region Private Methods

        private static object GetSettingValue(string settingCode)
        {
            if (!_settings.ContainsKey(settingCode))
                throw new BLLException(string.Format("Policy setting code '{0}' does not exist in the collection.", settingCode));


            string strValue = _settings[settingCode];
            string dataType = _settingDataTypes[settingCode];

            // For the numeric and date types, empty text becomes null. BOOLEAN treats empty text
            // as false, and LIST, STRING and SCHEDULE return the text unchanged. DATE text is
            // parsed with DateTime.Parse in the current culture. For example, 'DECIMAL' with
            // '12.50' returns the decimal 12.50.
            if (dataType == "DECIMAL")
                return (string.IsNullOrEmpty(strValue) ? null : (object)decimal.Parse(strValue));
            else if (dataType == "PERCENTAGE")
                return (string.IsNullOrEmpty(strValue) ? null : (object)decimal.Parse(strValue));
            else if (dataType == "INTEGER")
                return (string.IsNullOrEmpty(strValue) ? null : (object)int.Parse(strValue));
            else if (dataType == "DATE")
                return (string.IsNullOrEmpty(strValue) ? null : (object)DateTime.Parse(strValue));
            else if (dataType == "LIST")
                return (strValue);
            else if (dataType == "BOOLEAN")
                return (!string.IsNullOrEmpty(strValue) && DBValueToCLRConverter.ToBoolean(strValue));
            else if (dataType == "STRING")
                return (strValue);
            else if (dataType == "SCHEDULE")
                return (strValue);

            else
                throw new BLLException("Unknown policy setting datatype for setting '" + settingCode + "'.");
        }

        private static string GetDataType(DataRow drow)
        {
            string settingCode = DBValueToCLRConverter.ToString(drow["PolicySettingCode"], "");

            // N splits on Precision: Precision 2 gives DECIMAL, and Precision 0 or null gives
            // INTEGER. Q maps to SCHEDULE, and an unknown letter throws, which stops the whole
            // load.
            if (DBValueToCLRConverter.ToString(drow["DataType"], "") == "N")
                if (DBValueToCLRConverter.ToInt(drow["Precision"], 0) > 0)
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

        private static void ReadPolicySettings()
        {
            DataSet dsGlobalPolicy;
            DataSet dsUserPolicy = null;
            string dotNetType;
            int intLocalPolicyId;
            bool isLocalPolicy;
            string settingCode;
            string settingValue;

            ILocalPolicyDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<ILocalPolicyDataAccess>();
            IAppUserDataAccess iUserDataAccess = VeldeBex.Unity.Instance.Resolve<IAppUserDataAccess>();

            BusinessUserBase bsUser = (BusinessUserBase)VeldeBex.AppContext.User;
            // The user is found by login name, with single quotes doubled so the name stays one
            // literal in the filter. The first matching row is used, and a LocalPolicyId that is
            // null or 0 means the user has no local policy.
            string userName = (bsUser.Identity.Name ?? "").Replace("'", "''");
            DataSet dsUsers = iUserDataAccess.GetUsers(null, new FilterCriteria("UserName = '" + userName + "'"), null);
            intLocalPolicyId = DBValueToCLRConverter.ToInt(dsUsers.Tables[0].Rows[0]["LocalPolicyId"], 0);
            isLocalPolicy = intLocalPolicyId != 0;
            dsGlobalPolicy = dataAccess.GetMasterPolicy(null, null, null);
            if (isLocalPolicy)
                dsUserPolicy = dataAccess.GetConfiguredUserSettings(intLocalPolicyId, null);

            // New dictionaries are built on every load, so codes no longer returned by the master
            // policy query are gone after Reload.
            _settings = new Dictionary<string, string>();
            _settingDataTypes = new Dictionary<string, string>();
            foreach (DataRow dRow in dsGlobalPolicy.Tables[0].Rows)
            {
                settingCode = DBValueToCLRConverter.ToString(dRow["PolicySettingCode"], "");
                settingValue = DBValueToCLRConverter.ToString(dRow["Value"], "");
                dotNetType = GetDataType(dRow);

                if (isLocalPolicy)
                {
                    // A local policy overrides a master value only for the codes it has
                    // configured. If the master has '5' and the local policy has '10' for the same
                    // code, '10' is cached; codes the local policy lacks keep the master value.
                    DataRow[] drows = dsUserPolicy.Tables[0].Select("PolicySettingCode = '" + settingCode + "'");
                    if (drows.Length > 0)
                        settingValue = DBValueToCLRConverter.ToString(drows[0]["Value"], "");
                }
                _settings[settingCode] = settingValue;
                _settingDataTypes[settingCode] = dotNetType;
            }
        }

        #endregion
    }


}
