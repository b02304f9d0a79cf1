using System;
using System.Data;
using VeldeBex.Security.Business.Validators;
using VeldeBex.Core;
using VeldeBex.Types.Security;
using static VeldeBex.Types.Security.LocalPolicyCollections;
using VeldeBex.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
namespace VeldeBex.Security.Business
{
    /// <summary>
    /// Business Entity class for Local Policy module.
    /// </summary>
    public class LocalPolicyModel : RootBusinessObjectBase, ILocalPolicy
    {
        #region Private Fields

        private int _id;
        private string _name;
        private string _remarks;
        private long _timestamp;
        private PolicySettingsDataTable _selectedUserSettings;
        private PolicySettingsDataTable _selectedSystemSettings;
        private bool _isRunningAtParent;
        private int _creatorId;
        private string _creatorName;
        private System.DateTime _createdOn;
        private int _modifierId;
        private string _modifierName;
        private System.DateTime _modifiedOn;
        private DataSet _masterSettingsForValidation;
        private ILocalPolicyDataAccess _DAL;
        private const string ModuleShortCode = "LocalPolicy";
        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Factory Constructor for LocalPolicyModel.
        /// </summary>
        public LocalPolicyModel()
        {
        }

        #endregion Constructor

        #region Protected and Private Methods

        /// <summary>
        ///	This method override virtual method of superclass and is invoked after instance construction.
        /// </summary>
        protected override void Initialize()
        {
            _DAL = Unity.Instance.Resolve<ILocalPolicyDataAccess>();
            // When no detection service is registered, _isRunningAtParent stays false. Parent-only
            // edit rights are then never granted.
            if (Unity.Instance.IsRegistered <IParentChildDetectionService>())
            {
                IParentChildDetectionService parentChildDetectionService = Unity.Instance.Resolve<IParentChildDetectionService>();
                _isRunningAtParent = parentChildDetectionService.IsRunningAtParent();
            }
            _selectedUserSettings = new PolicySettingsDataTable();
            // Only the user settings table gets the CanChange/CanDelegate coupling. System
            // settings have no such handler. The handler stays attached because Load fills this
            // same table instance rather than replacing it.
            this._selectedUserSettings.ColumnChanging += new DataColumnChangeEventHandler(_selectedUserSettings_ColumnChanging);
            _selectedSystemSettings = new PolicySettingsDataTable();
            // Evaluated once at initialisation. The instance authorisation rules read this cached
            // flag rather than asking again.
            _isSiteUserCentrallyManaged = IsSiteUserCentrallyManaged();
        }

        #endregion Protected and Private Methods

        #region Public Properties

        /// <summary>
        /// Provides access to the model object identifier. Calls BusinessValidationBase.GetProperty().
        /// </summary>
        public int Id
        {
            get
            {
                return GetProperty("Id", _id, 0);
            }
        }

        /// <summary>
        /// Provides access to local policy name. Calls BusinessValidationBase.SetProperty().
        /// </summary>
        [LeadingTrailingSpacesValidator(MessageTemplateResourceType = typeof(VeldeBex.Globalization.Contents), MessageTemplateResourceName = "Generic_LeadingTrailingSpaces")]
        [StringLengthValidator(1, 50, MessageTemplateResourceType = typeof(VeldeBex.Globalization.Contents), MessageTemplateResourceName = "Generic_RequiredStringLength")]
        [SecurityPolicyNameUnique(MessageTemplateResourceType = typeof(VeldeBex.Globalization.Contents), MessageTemplateResourceName = "Generic_UniqueName", Tag = "Policy name")]
        public string Name
        {
            get
            {
                return GetProperty("Name", _name, "");
            }
            set
            {
                SetProperty("Name", ref _name, value);
            }
        }

        /// <summary>
        /// Provides access to the local policy remarks. Calls BusinessValidationBase.SetProperty().
        /// </summary>
        [StringLengthValidator(0, 500, MessageTemplateResourceType = typeof(VeldeBex.Globalization.Contents), MessageTemplateResourceName = "Generic_NullableStringLength")]
        public string Remarks
        {
            get
            {
                return GetProperty("Remarks", _remarks, "");
            }
            set
            {
                SetProperty("Remarks", ref _remarks, value);
            }
        }

        public bool IsRunningAtParent
        {
            get
            {
                return GetProperty("IsRunningAtParent", _isRunningAtParent, false);
            }
        }

        /// <summary>
        /// Provides access to the Data table containing settings to be applied at store level. Calls BusinessValidationBase.GetProperty().
        /// </summary>
        [TrackCollectionChanges()]
        [RowValidator("SelectedSettingsRowValidator")]
        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.Deny)]
        public PolicySettingsDataTable SelectedUserSettings
        {
            get
            {
                return GetProperty("SelectedUserSettings", _selectedUserSettings, null);
            }
        }

        /// <summary>
        /// Provides access to the Data table containing settings to be applied at system level. Calls BusinessValidationBase.GetProperty().
        /// </summary>
        [TrackCollectionChanges()]
        [RowValidator("SelectedSettingsRowValidator")]
        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.Deny)]
        public PolicySettingsDataTable SelectedSystemSettings
        {
            get
            {
                return GetProperty("SelectedSystemSettings", _selectedSystemSettings, null);
            }
        }

        /// <summary>
        /// Add Policy setting to User setting data collection.
        /// </summary>
        /// <param name="policySettingCode">Policy setting code to be added</param>
        public void AddUserSetting(string policySettingCode)
        {
            Guard.ArgumentNotNullOrEmptyString(policySettingCode, "policySettingCode");
            PolicySetting psRow = SelectedUserSettings.FindByPolicySettingCode(policySettingCode);
            // Each code may appear only once per table. A second add is rejected before the master
            // policy is read.
            if (psRow != null)
            {
                throw new BLLException(string.Format(AppContext.VeldeBexResourceManager.GetString("LocalPolicy_PolicySetting_AlreadySelected"), policySettingCode));
            }

            DataSet dstMasterPolicy = _DAL.GetMasterPolicy(new ColumnList(new string[] { "PolicyGroup", "PolicySettingCode", "PolicySettingName", "DataType", "MaxLength", "Precision",
                "ValidateFromList", "CanChange", "CanDelegate", "Value", "GroupDisplayOrder", "DisplayOrder" }), new FilterCriteria("PolicySettingCode = '" + policySettingCode.Replace("'", "''") + "' AND CanDelegate = 1 AND IsExtinct = 0 AND PolicyType = 'U'"), null);

            using (BusinessCodeContext)
            {
                PolicySetting newPolicySetting = SelectedUserSettings.NewPolicySetting();
                newPolicySetting.PolicyGroup = DBValueToCLRConverter.ToString(dstMasterPolicy.Tables[0].Rows[0]["PolicyGroup"], "");
                newPolicySetting.PolicySettingCode = DBValueToCLRConverter.ToString(dstMasterPolicy.Tables[0].Rows[0]["PolicySettingCode"], "");
                newPolicySetting.PolicySettingName = DBValueToCLRConverter.ToString(dstMasterPolicy.Tables[0].Rows[0]["PolicySettingName"], "");
                newPolicySetting.DataType = DBValueToCLRConverter.ToString(dstMasterPolicy.Tables[0].Rows[0]["DataType"], "");
                newPolicySetting.MaxLength = DBValueToCLRConverter.ToInt(dstMasterPolicy.Tables[0].Rows[0]["MaxLength"], 0);
                newPolicySetting.Precision = DBValueToCLRConverter.ToInt(dstMasterPolicy.Tables[0].Rows[0]["Precision"], 0);
                newPolicySetting.ValidatefromList = DBValueToCLRConverter.ToString(dstMasterPolicy.Tables[0].Rows[0]["ValidateFromList"], "");
                newPolicySetting.CanChange = DBValueToCLRConverter.ToInt(dstMasterPolicy.Tables[0].Rows[0]["CanChange"], 0);
                newPolicySetting.CanDelegate = DBValueToCLRConverter.ToInt(dstMasterPolicy.Tables[0].Rows[0]["CanDelegate"], 0);
                newPolicySetting.Value = DBValueToCLRConverter.ToString(dstMasterPolicy.Tables[0].Rows[0]["Value"], "");
                newPolicySetting.GroupDisplayOrder = DBValueToCLRConverter.ToInt(dstMasterPolicy.Tables[0].Rows[0]["GroupDisplayOrder"], 0);
                newPolicySetting.DisplayOrder = DBValueToCLRConverter.ToInt(dstMasterPolicy.Tables[0].Rows[0]["DisplayOrder"], 0);
                SelectedUserSettings.AddPolicySetting(newPolicySetting);
            }
        }

        /// <summary>
        /// Remove Policy setting from the User setting selected settings collection.
        /// </summary>
        /// <param name="policySettingCode">Policy setting code to be removed (system setting)</param>
        public void RemoveUserSetting(string policySettingCode)
        {
            Guard.ArgumentNotNullOrEmptyString(policySettingCode, "policySettingCode");
            PolicySetting drow = SelectedUserSettings.FindByPolicySettingCode(policySettingCode);
            // Removing a code that is not selected is silently ignored.
            if (drow == null)
            {
                return;
            }

            using (BusinessCodeContext)
            {
                SelectedUserSettings.RemovePolicySetting(drow);
            }
        }

        public AvailableSettingsDataTable GetAvailableUserSettings()
        {
            DataSet dstMasterPolicy = _DAL.GetMasterPolicy(new ColumnList(new string[] { "PolicyGroup", "PolicySettingCode", "PolicySettingName", "Description","DataType", "MaxLength", "Precision","ValidateFromList", "Value", "Mandatory" }),
             new FilterCriteria("CanDelegate = 1 AND IsExtinct = 0 AND PolicyType = 'U'"), new SortOrder(new string[] { "GroupDisplayOrder, DisplayOrder" }));
            AvailableSettingsDataTable settingsDataTable = new AvailableSettingsDataTable();
            Utilities.BuildTypedDataTable(settingsDataTable, dstMasterPolicy.Tables[0]);
            return settingsDataTable;
        }

        /// <summary>
        /// Add Policy setting to System setting data collection.
        /// </summary>
        /// <param name="policySettingCode">Policy setting code to be added</param>
        public void AddSystemSetting(string policySettingCode)
        {
            Guard.ArgumentNotNullOrEmptyString(policySettingCode, "policySettingCode");
            PolicySetting psRow = SelectedSystemSettings.FindByPolicySettingCode(policySettingCode);
            if (psRow != null)
            {
                throw new BLLException(string.Format(AppContext.VeldeBexResourceManager.GetString("LocalPolicy_PolicySetting_AlreadySelected"), policySettingCode));
            }

            DataSet dstMasterPolicy = _DAL.GetMasterPolicy(new ColumnList(new string[] { "PolicyGroup", "PolicySettingCode", "PolicySettingName", "DataType", "MaxLength",
                "Precision", "ValidateFromList", "CanChange", "CanDelegate", "Value"}),
                new FilterCriteria("PolicySettingCode = '" + policySettingCode.Replace("'", "''") + "' AND IsExtinct = 0 AND PolicyType = 'S'"), null);

            using (BusinessCodeContext)
            {
                PolicySetting newPolicySetting = SelectedSystemSettings.NewPolicySetting();
                newPolicySetting.PolicyGroup = DBValueToCLRConverter.ToString(dstMasterPolicy.Tables[0].Rows[0]["PolicyGroup"], "");
                newPolicySetting.PolicySettingCode = DBValueToCLRConverter.ToString(dstMasterPolicy.Tables[0].Rows[0]["PolicySettingCode"], "");
                newPolicySetting.PolicySettingName = DBValueToCLRConverter.ToString(dstMasterPolicy.Tables[0].Rows[0]["PolicySettingName"], "");
                newPolicySetting.DataType = DBValueToCLRConverter.ToString(dstMasterPolicy.Tables[0].Rows[0]["DataType"], "");
                newPolicySetting.MaxLength = DBValueToCLRConverter.ToInt(dstMasterPolicy.Tables[0].Rows[0]["MaxLength"], 0);
                newPolicySetting.Precision = DBValueToCLRConverter.ToInt(dstMasterPolicy.Tables[0].Rows[0]["Precision"], 0);
                newPolicySetting.ValidatefromList = DBValueToCLRConverter.ToString(dstMasterPolicy.Tables[0].Rows[0]["ValidateFromList"], "");
                newPolicySetting.CanChange = DBValueToCLRConverter.ToInt(dstMasterPolicy.Tables[0].Rows[0]["CanChange"], 0);
                // System settings are always stored as delegable, whatever the master row says.
                newPolicySetting.CanDelegate = 1;
                newPolicySetting.Value = DBValueToCLRConverter.ToString(dstMasterPolicy.Tables[0].Rows[0]["Value"], "");
                SelectedSystemSettings.AddPolicySetting(newPolicySetting);
            }
        }

        /// <summary>
        /// Remove Policy setting from the selected settings collection.
        /// </summary>
        /// <param name="policySettingCode">Policy setting code to be removed (system setting)</param>
        public void RemoveSystemSetting(string policySettingCode)
        {
            Guard.ArgumentNotNullOrEmptyString(policySettingCode, "policySettingCode");
            PolicySetting drow = SelectedSystemSettings.FindByPolicySettingCode(policySettingCode);
            if (drow == null)
            {
                return;
            }

            using (BusinessCodeContext)
            {
                SelectedSystemSettings.RemovePolicySetting(drow);
            }
        }

        public AvailableSettingsDataTable GetAvailableSystemSettings()
        {
            DataSet dstMasterPolicy = _DAL.GetMasterPolicy(new ColumnList(new string[] { "PolicyGroup", "PolicySettingCode", "PolicySettingName","Description", "DataType", "MaxLength",
                "Precision", "ValidateFromList", "Value", "Mandatory"}),
            new FilterCriteria("IsExtinct = 0 AND PolicyType = 'S'"), new SortOrder(new string[] { "GroupDisplayOrder, DisplayOrder" }));
            AvailableSettingsDataTable settingsDataTable = new AvailableSettingsDataTable();
            Utilities.BuildTypedDataTable(settingsDataTable, dstMasterPolicy.Tables[0]);
            return settingsDataTable;
        }

        /// <summary>
        /// Check whether site is centrally managed. On centrally managed sites, policy settings at user level is not allowed to be modified.
        /// </summary>
        /// <returns></returns>
        public bool IsSiteUserCentrallyManaged()
        {
            IParentChildDetectionService parentChildDetectionService = Unity.Instance.IsRegistered<IParentChildDetectionService>() ? Unity.Instance.Resolve<IParentChildDetectionService>() : null;
            // At the parent the site is never treated as centrally managed, so the store table is
            // not read there.
            if (parentChildDetectionService != null && parentChildDetectionService.IsRunningAtParent() == true)
            {
                return false;
            }
            DataSet dstMyStore = _DAL.GetMyStore(new ColumnList(new string[] { "IsCentrallyManaged" }), null, null);
            // Exactly one store row is expected. An empty result makes indexing the first row
            // throw.
            bool isCentrallyManaged = DBValueToCLRConverter.ToBoolean(dstMyStore.Tables[0].Rows[0]["IsCentrallyManaged"]);
            return isCentrallyManaged;
        }

        /// <summary>
        /// Id of the user who created this model object.
        /// </summary>
        /// <remarks>
        /// This will be populated based on the value of the column specified in "CreatedById".
        /// </remarks>
        public int CreatorId
        {
            get
            {
                return GetProperty("CreatorId", _creatorId, 0);
            }
            set
            {
                SetProperty("CreatorId", ref _creatorId, value);
            }
        }

        /// <summary>
        /// Name of the user who created this model object.
        /// </summary>
        /// <remarks>
        /// This will be populated based on the value of the column specified in "CreatedBy"
        /// </remarks>
        public string CreatorName
        {
            get
            {
                return GetProperty("CreatorName", _creatorName, "");
            }
            set
            {
                SetProperty("CreatorName", ref _creatorName, value);
            }
        }

        /// <summary>
        /// DateTime when this model object was created
        /// </summary>
        /// <remarks>
        /// This will be populated based on the value of the column specified in "CreatedOn"
        /// </remarks>
        public System.DateTime CreatedOn
        {
            get
            {
                return GetProperty("CreatedOn", _createdOn, DateTime.Now);
            }
            set
            {
                SetProperty("CreatedOn", ref _createdOn, value);
            }
        }
        /// <summary>
        /// Id of the user who last modified this model object.
        /// </summary>
        /// <remarks>
        /// This will be populated based on the value of the column specified in "LastModifiedById".
        /// </remarks>
        public int ModifierId
        {
            get
            {
                return GetProperty("ModifierId", _modifierId, 0);
            }
            set
            {
                SetProperty("ModifierId", ref _modifierId, value);
            }
        }

        /// <summary>
        /// Name of the user who last modified this model object.
        /// </summary>
        /// <remarks>
        /// This will be populated based on the value of the column specified in "LastModifiedBy"
        /// </remarks>
        public string ModifierName
        {
            get
            {
                return GetProperty("ModifierName", _modifierName, "");
            }
            set
            {
                SetProperty("ModifierName", ref _modifierName, value);
            }
        }

        /// <summary>
        /// DateTime when this model object was last modified.
        /// </summary>
        /// <remarks>
        /// This will be populated based on the value of the column specified in "LastModifiedOn".
        /// </remarks>
        public System.DateTime ModifiedOn
        {
            get
            {
                return GetProperty("ModifiedOn", _modifiedOn, DateTime.Now);
            }
            set
            {
                SetProperty("ModifiedOn", ref _modifiedOn, value);
            }
        }

        /// <summary>
        /// Validate policy setting based on master policy configuration.
        /// </summary>
        /// <remarks>
        /// This method is implemented specifically for policy settings in this class. Policy settings would have been
        /// loaded prior to invoking this method.
        /// </remarks>
        /// <param name="policySettingCode">This is a policy code in Master Policy Setting table</param>
        /// <param name="value">value to be validated</param>
        /// <param name="reason">Reason string why setting is invalid</param>
        /// <returns>true - if setting is valid, false - if setting is not valid</returns>
        public bool IsSettingValueValid(string policySettingCode, object value, out string reason)
        {
            #region Read Master Policy to the level validation is taking place
            // The master rules are read once per instance and cached for all later validations.
            // Changes made to the master policy after the first call are not seen by this object.
            if (_masterSettingsForValidation == null)
            {
                _masterSettingsForValidation = _DAL.GetMasterPolicy(new ColumnList(new string[] { "PolicySettingCode", "DataType", "MaxLength", "Precision",
                    "ValidatefromList", "DefaultValue", "Mandatory", "MaxValue" }), new FilterCriteria("IsExtinct = 0"), null);
            }
            // Exactly one master row is expected for the code. If no active row has that code,
            // indexing the first element throws.
            DataRow[] foundRows = _masterSettingsForValidation.Tables[0].Select("PolicySettingCode = '" + policySettingCode + "'");

            DataRow dr = foundRows[0];

            string dataType = DBValueToCLRConverter.ToString(dr["DataType"], "");
            string validList = DBValueToCLRConverter.ToString(dr["ValidateFromList"], "");
            // A pipe-separated list such as "A|B|C" gives the allowed values A, B and C. An empty
            // list splits into a single empty string, so an empty value then passes the "L" check.
            System.Collections.Generic.List<string> items = new System.Collections.Generic.List<string>(validList.Split('|'));
            int maxLength = DBValueToCLRConverter.ToInt(dr["MaxLength"], 0);
            decimal maxValue = DBValueToCLRConverter.ToDecimal(dr["MaxValue"], (decimal)0.00);
            int precision = DBValueToCLRConverter.ToInt(dr["Precision"], 0);
            int mandatoryStatus = DBValueToCLRConverter.ToInt(dr["Mandatory"], 0);
            reason = "";
            #endregion

            #region Data Type Validation
            // Decimal Value
            if (dataType == "N" && precision > 0)
            {
                // Mandatory - Yes
                if (mandatoryStatus == 1 && value.ToString().Length == 0)
                {
                    reason = AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_Mandatory");
                    return false;
                }

                // Mandatory - No (don't validate if the value is not specified)
                if (mandatoryStatus == 0 && (value == System.DBNull.Value || value.ToString().Length == 0))
                {
                    return true;
                }

                // IsDecimal method check
                decimal d;
                if (!decimal.TryParse(value.ToString(), out d))
                {
                    reason = AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_InvalidDecimal");
                    return false;
                }

                // Maximum Value
                if (maxLength > 0)
                {
                    // Builds the upper bound from the master rule: with MaxLength 3 and Precision
                    // 2 the string is "999.99", so 999.99 passes and 1000 fails. The bound only
                    // applies when MaxLength is positive.
                    var maxAllowed = new string('9', maxLength) + "." + new string('9', precision);
                    decimal vMaxValueAllowed = decimal.Parse(maxAllowed);
                    if (d > vMaxValueAllowed)
                    {
                        reason = string.Format(AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_ValueExceeds"), 0, vMaxValueAllowed);
                        return false;
                    }
                }

                // Negative value validation
                if (d < 0)
                {
                    reason = AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_NegativeInvalid");
                    return false;
                }
            }

            // Percentage Value
            if (dataType == "P")
            {
                // Mandatory - Yes
                if (mandatoryStatus == 1 && value.ToString().Length == 0)
                {
                    reason = AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_Mandatory");
                    return false;
                }

                // Mandatory - No (don't validate if the value is not specified)
                if (mandatoryStatus == 0 && (value == System.DBNull.Value || value.ToString().Length == 0))
                {
                    return true;
                }

                // IsDecimal method check
                decimal d;
                if (!decimal.TryParse(value.ToString(), out d))
                {
                    reason = AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_InvalidDecimal");
                    return false;
                }

                // Precision (number of decimal places) should not exceed value specified in Policy setting
                if (precision > 0)
                {
                    // Precision is counted from the characters after the first '.'. For Precision
                    // 2, "12.345" fails and "12.34" passes. A value whose '.' is the first
                    // character is not counted, because IndexOf returns 0 there.
                    if (value.ToString().IndexOf('.') > 0)
                    {
                        string decPart = value.ToString().Substring(value.ToString().IndexOf('.') + 1);
                        if (decPart.Length > precision)
                        {
                            reason = string.Format(AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_InvalidPrecision"), precision);
                            return false;
                        }
                    }
                }

                // Minimum and Maximum value
                if (d > 100 || d < 0)
                {
                    // The message arguments are built from MaxLength and Precision. With MaxLength
                    // 3 and Precision 1 they read "000.0" and "999.9", while the test itself is
                    // the fixed 0 to 100 range.
                    var val = new string('0', maxLength) + "." + new string('0', precision);
                    var maxAllowed = new string('9', maxLength) + "." + new string('9', precision);
                    reason = string.Format(AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_InvalidDecimal"), val, maxAllowed);
                    return false;
                }
            }

            // Intger Values
            if (dataType == "N" && precision == 0)
            {
                // Mandatory - Yes
                if (mandatoryStatus == 1 && value.ToString().Length == 0)
                {
                    reason = AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_Mandatory");
                    return false;
                }

                // Mandatory - No (don't validate if the value is not specified)
                if (mandatoryStatus == 0 && (value == System.DBNull.Value || value.ToString().Length == 0))
                {
                    return true;
                }

                // IsInt method check
                int i;
                if (!int.TryParse(value.ToString(), out i))
                {
                    reason = AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_InvalidInteger");
                    return false;
                }

                // Maximum Value
                if (maxLength > 0)
                {
                    // MaxLength 4 gives 9999. A MaxLength of ten or more digits does not fit in an
                    // int, and int.Parse throws.
                    var maxAllowed = new string('9', maxLength);
                    int iMaxValueAllowed = int.Parse(maxAllowed);
                    if (i > iMaxValueAllowed)
                    {
                        reason = string.Format(AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_ValueExceeds"), 0, iMaxValueAllowed);
                        return false;
                    }
                }

                // Negative value validation
                if (i < 0)
                {
                    reason = AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_NegativeInvalid");
                    return false;
                }
            }

            // Date values
            if (dataType == "D")
            {
                // Mandatory - No (don't validate if the value is not specified)
                if (mandatoryStatus == 0 && (value == System.DBNull.Value || value.ToString().Length == 0))
                {
                    return true;
                }

                bool result = true;
                // AppContext's format wins when it is set. Otherwise the UI culture's short date
                // pattern is used, and the value must match it exactly.
                string shortDateFormat = VeldeBex.AppContext.ShortDateFormat.Length > 0 ? VeldeBex.AppContext.ShortDateFormat : System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern;
                try
                {
                    DateTime dt = DateTime.ParseExact(value.ToString(), shortDateFormat, System.Globalization.CultureInfo.CurrentCulture);
                }
                catch
                {
                    result = false;
                    reason = string.Format(AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_InvalidDate"), shortDateFormat);
                }
                return result;
            }

            // Validate from List
            if (dataType == "L" && !items.Contains(value.ToString()))
            {
                reason = AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_NotInList");
                return false;
            }

            // Boolean check
            if (dataType == "B")
            {
                // IsBoolean method check
                try
                {
                    bool b = VeldeBex.DBValueToCLRConverter.ToBoolean(value);
                }
                catch
                {
                    reason = AppContext.VeldeBexResourceManager.GetString("VeldeBex_BooleanCheck");
                    return false;
                }
            }

            // String Values
            if (dataType == "S")
            {
                // Mandatory - Yes
                if (mandatoryStatus == 1 && value.ToString().Length == 0)
                {
                    reason = AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_Mandatory");
                    return false;
                }

                // The length check runs even when the master row has no MaxLength. A MaxLength of
                // 0 rejects every non-empty string.
                if (value.ToString().Length > maxLength)
                {
                    reason = string.Format(AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_MaximumStringLength"), maxLength);
                    return false;
                }
            }

            // String multi-lined Values
            if (dataType == "Q")
            {
                // Mandatory - Yes
                if (mandatoryStatus == 1 && value.ToString().Length == 0)
                {
                    reason = AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_Mandatory");
                    return false;
                }
            }

            #endregion
            return true;
        }

        /// <summary>
        /// This is a validation function which will be invoked by DataTable validation framework. The validation framework will pass one and only
        /// valid data row. If row level validation fails, the framework will mark that row as invalid and that row will not be saved..
        /// </summary>
        /// <param name="drow">DataRow to be validated</param>
        /// <param name="reason">Reason string why DataRow is not valid</param>
        /// <returns>Return OK - if row is valid, otherwise return Mark</returns>
        public RowValidationResults SelectedSettingsRowValidator(DataRow drow, out string reason)
        {
            // A missing code becomes "", and the Value cell is passed as is, including DBNull. A
            // false result marks the row invalid instead of throwing.
            if (IsSettingValueValid(DBValueToCLRConverter.ToString(drow["PolicySettingCode"], ""), drow["Value"], out reason))
            {
                return RowValidationResults.OK;
            }
            return RowValidationResults.Mark;
        }

        /// <summary>
        /// Checks whether the local policy name is unique
        /// </summary>
        /// <returns>true if the local policy is unique - otherwise false</returns>
        public bool IsNameUnique(string nameToCheck, int currentId)
        {
            bool isUnique = true;
            // Quotes are doubled before the name is placed in the filter literal, so a name like
            // O'Brien still matches.
            nameToCheck = nameToCheck.Replace("'", "''");
            DataSet lpList;
            // When the flag is set, both sides are uppercased. Names that differ only in case then
            // count as the same name.
            if (AppContext.AppIsCaseSensitive) lpList = _DAL.GetLocalPolicies(null, new FilterCriteria("UPPER(LocalPolicyName) = '" + nameToCheck.ToUpper() + "'"), null);
            else lpList = _DAL.GetLocalPolicies(null, new FilterCriteria("LocalPolicyName = '" + nameToCheck + "'"), null);

            // No match means the name is free. Two or more matches mean it is already shared. A
            // single match is allowed only when that row is the policy being saved.
            if (lpList.Tables[0].Rows.Count == 0) //If no name value exists
                isUnique = true;
            else if (lpList.Tables[0].Rows.Count > 1) //If name is used by more than one local policy
                isUnique = false;
            else if (lpList.Tables[0].Rows.Count == 1) //Check if name exists in two different local policy, if one local policy -> allow to save - else raise error
            {
                if (currentId != DBValueToCLRConverter.ToInt(lpList.Tables[0].Rows[0]["LocalPolicyId"], 0))
                    isUnique = false;
                else
                    isUnique = true;
            }
            return isUnique;
        }

        public bool CanDeletePolicy(out string reason)
        {
            bool result = true;
            reason = "";
            // Only role usage is checked here. Site usage is checked separately in
            // IsLocalPolicyTaggedToSite.
            DataSet rolesTagged = _DAL.GetRolesInPolicy(this.Id);
            if (rolesTagged.Tables[0].Rows.Count > 0)
            {
                reason = AppContext.VeldeBexResourceManager.GetString("LocalPolicy_CannotDelete_Active");
                result = false;
            }
            return result;
        }
        #endregion Public Properties

        #region BLL - DAL Access

        /// <summary>
        /// This method add authorization rules specific to types.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            // The settings tables deny column edits by default through their attribute. Only the
            // columns listed here become editable, each for both create and edit roles.
            IModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
            //Edit authorization for User Level Settings
            AuthorizationRules.AllowEditColumn("SelectedUserSettings", SelectedUserSettings.ValueColumn.ColumnName, moduleRightsReader.GetCreateAllowedRoles(ModuleShortCode).ToArray());
            AuthorizationRules.AllowEditColumn("SelectedUserSettings", SelectedUserSettings.ValueColumn.ColumnName, moduleRightsReader.GetEditAllowedRoles(ModuleShortCode).ToArray());
            // CanChange and CanDelegate are editable only when running at the parent. At a store
            // only Value can be changed.
            if (_isRunningAtParent)
            {
                AuthorizationRules.AllowEditColumn("SelectedUserSettings", "CanChange", moduleRightsReader.GetCreateAllowedRoles(ModuleShortCode).ToArray());
                AuthorizationRules.AllowEditColumn("SelectedUserSettings", "CanChange", moduleRightsReader.GetEditAllowedRoles(ModuleShortCode).ToArray());
                AuthorizationRules.AllowEditColumn("SelectedUserSettings", "CanDelegate", moduleRightsReader.GetCreateAllowedRoles(ModuleShortCode).ToArray());
                AuthorizationRules.AllowEditColumn("SelectedUserSettings", "CanDelegate", moduleRightsReader.GetEditAllowedRoles(ModuleShortCode).ToArray());
            }
            // Edit authorization for System Level Settings
            AuthorizationRules.AllowEditColumn("SelectedSystemSettings", SelectedSystemSettings.ValueColumn.ColumnName, moduleRightsReader.GetCreateAllowedRoles(ModuleShortCode).ToArray());
            AuthorizationRules.AllowEditColumn("SelectedSystemSettings", SelectedSystemSettings.ValueColumn.ColumnName, moduleRightsReader.GetEditAllowedRoles(ModuleShortCode).ToArray());
            if (_isRunningAtParent)
            {
                AuthorizationRules.AllowEditColumn("SelectedSystemSettings", "CanChange", moduleRightsReader.GetCreateAllowedRoles(ModuleShortCode).ToArray());
                AuthorizationRules.AllowEditColumn("SelectedSystemSettings", "CanChange", moduleRightsReader.GetEditAllowedRoles(ModuleShortCode).ToArray());
                AuthorizationRules.AllowEditColumn("SelectedSystemSettings", "CanDelegate", moduleRightsReader.GetCreateAllowedRoles(ModuleShortCode).ToArray());
                AuthorizationRules.AllowEditColumn("SelectedSystemSettings", "CanDelegate", moduleRightsReader.GetEditAllowedRoles(ModuleShortCode).ToArray());
            }
        }

        /// <summary>
        /// This method add authorization rules specific to instances of the type.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
            // On a centrally managed store the whole instance becomes read-only, whatever role
            // rights allow.
            if (_isSiteUserCentrallyManaged)
                AuthorizationRules.InstanceMarkReadOnly("Centrally Managed policy data can not be modified at store level.");
        }

        /// <summary>
        /// This method add authorization rules for object itself.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            // Object-level create, get, edit and delete rights all come from the module rights for
            // ModuleShortCode.
            IModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
            var rolesAllowedToCreate = moduleRightsReader.GetCreateAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowCreate(typeof(LocalPolicyModel), rolesAllowedToCreate.ToArray());

            var rolesAllowedToGet = moduleRightsReader.GetGetAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowGet(typeof(LocalPolicyModel), rolesAllowedToGet.ToArray());

            var rolesAllowedToEdit = moduleRightsReader.GetEditAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowEdit(typeof(LocalPolicyModel), rolesAllowedToEdit.ToArray());

            var rolesAllowedToDelete = moduleRightsReader.GetDeleteAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowDelete(typeof(LocalPolicyModel), rolesAllowedToDelete.ToArray());
        }

        /// <summary>
        /// This method creates new model object and sets it to its default state
        /// </summary>
        protected override void New_Data()
        {
            // The filter "1 = 2" matches no row, so only the schema is read. Get_Data then adds
            // one blank row for a new object and loads the settings for id 0.
            Get_Data(new FilterCriteria("1 = 2"));
        }

        /// <summary>
        /// This method retrieves a model object from data storage based on filter criteria
        /// </summary>
        /// <param name="criteria">criteria to be used while retrieving data</param>
        protected override void Get_Data(FilterCriteria criteria)
        {
            #region Read Local Policy and User/Sytem policy
            int localPolicyId;
            DataSet dstPolicy = _DAL.GetLocalPolicies(null, criteria, null);
            // A new object has no stored row, so a blank row is added for Load to read. Id 0 is
            // used for the settings lookup.
            if (this.IsNew)
            {
                DataRow dr = dstPolicy.Tables[0].NewRow();
                dstPolicy.Tables[0].Rows.Add(dr);
                localPolicyId = 0;
            }
            else
            {
                localPolicyId = DBValueToCLRConverter.ToInt(dstPolicy.Tables[0].Rows[0]["LocalPolicyId"], 0);
            }

            DataSet dstConfiguredUserSettings = _DAL.GetConfiguredUserSettings(localPolicyId,
                new ColumnList(new string[] { "PolicyGroup", "PolicySettingCode, PolicySettingName, DataType, MaxLength, Precision, ValidateFromList, CanChange, CanDelegate, Value","GroupDisplayOrder", "DisplayOrder" }));

            DataSet dstConfiguredSystemSettings = _DAL.GetConfiguredSystemSettings(localPolicyId,
                new ColumnList(new string[] { "PolicyGroup", "PolicySettingCode, PolicySettingName, DataType, MaxLength, Precision, ValidateFromList, CanChange, CanDelegate, Value", "GroupDisplayOrder", "DisplayOrder" }));

            Load(dstPolicy, dstConfiguredUserSettings, dstConfiguredSystemSettings);
            #endregion
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return _DAL.GetLocalPolicies(columns, criteria, sortOrder);
        }

        /// <summary>
        /// This method deletes a model object from data storage based on filter criteria
        /// </summary>
        /// <param name="criteria">Criteria to be used while deleting data</param>
        protected override void Delete_Data(FilterCriteria criteria)
        {
            // Loads the policy first so Id refers to the stored row. Deletion goes ahead only when
            // no role and no site uses it, with roles checked first.
            Get_Data(criteria);
            string reason;
            if (!CanDeletePolicy(out reason))
                throw new BLLException(reason);
            // That method returns true when no site uses the policy, so a false result blocks the
            // delete.
            if (!IsLocalPolicyTaggedToSite(this.Id, out reason))
                throw new BLLException(reason);

            _DAL.Delete(this.Id);
        }

        /// <summary>
        /// This method saves model object to data storage
        /// </summary>
        protected override void Save_Data()
        {
            // The DataVersion read at load time is passed back with the data. For a new object the
            // id returned by the save becomes Id, and listeners are told about the change.
            int localPolicyIdFromSave = _DAL.Save(Id, Name, Remarks, SelectedUserSettings, SelectedSystemSettings, CreatorId, CreatedOn, ModifierId, ModifiedOn, _timestamp);
            if (this.IsNew)
            {
                this._id = localPolicyIdFromSave;
                OnPropertyChanged("Id");
            }
        }

        private void Load(DataSet dstPolicy, DataSet dstConfiguredUserSettings, DataSet dstConfiguredSystemSettings)
        {
            DataRow localPolicyRow = dstPolicy.Tables[0].Rows[0];

            this._id = DBValueToCLRConverter.ToInt(localPolicyRow["LocalPolicyId"], 0);
            this._name = DBValueToCLRConverter.ToString(localPolicyRow["LocalPolicyName"], "");
            this._remarks = DBValueToCLRConverter.ToString(localPolicyRow["Remarks"], "");
            // Kept only so it can be handed back on save.
            this._timestamp = DBValueToCLRConverter.ToInt64(localPolicyRow["DataVersion"], 0);
            //CreationTracking open
            if (!this.IsNew)
            {
                this._creatorId = DBValueToCLRConverter.ToInt(localPolicyRow["CreatedById"], 0);
                this._creatorName = DBValueToCLRConverter.ToString(localPolicyRow["CreatedBy"], "");
                this._createdOn = DBValueToCLRConverter.ToDateTime(localPolicyRow["CreatedOn"], DateTime.Now);
            }
            //CreationTracking closed
            //ModificationTracking open
            if (!this.IsNew)
            {
                this._modifierId = DBValueToCLRConverter.ToInt(localPolicyRow["LastModifiedById"], 0);
                this._modifierName = DBValueToCLRConverter.ToString(localPolicyRow["LastModifiedBy"], "");
                this._modifiedOn = DBValueToCLRConverter.ToDateTime(localPolicyRow["LastModifiedOn"], DateTime.Now);
            }

            // Fills the existing table instances, so the attached handler and the property
            // references stay valid.
            Utilities.BuildTypedDataTable(_selectedUserSettings, dstConfiguredUserSettings.Tables[0]);
            Utilities.BuildTypedDataTable(_selectedSystemSettings, dstConfiguredSystemSettings.Tables[0]);
        }

        #endregion BLL - DAL Access 


        /// <summary>
        /// Keeps CanChange and CanDelegate consistent on user settings. Clearing CanChange forces
        /// CanDelegate to 0, and a change to CanDelegate is replaced by the current value whenever
        /// CanChange is false.
        /// </summary>
        private void _selectedUserSettings_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ColumnName.ToUpper() == "CANCHANGE")
            {
                // Writing CanDelegate here raises this handler again for that column while the row
                // still holds the old CanChange. So the forced 0 only lands if CanChange was true
                // before this edit. If it was already false, the write is turned back into the
                // current value.
                if (!DBValueToCLRConverter.ToBoolean(e.ProposedValue))
                    e.Row["CanDelegate"] = 0;
            }

            if (e.Column.ColumnName.ToUpper() == "CANDELEGATE")
            {
                // Assigning ProposedValue back to the stored value turns the edit into a no-op
                // instead of throwing. The caller sees no error.
                if (!DBValueToCLRConverter.ToBoolean(e.Row["CANCHANGE"]))
                    e.ProposedValue = e.Row[e.Column.ColumnName];
            }
        }

        private bool IsLocalPolicyTaggedToSite(int localPolicyId, out string reason)
        {
            bool result = true;
            reason = "";
            DataSet sitesTagged = _DAL.GetSitesTaggedToLocalPolicy(this.Id);

            //the below check added if Site is not installed
            if (sitesTagged != null && sitesTagged.Tables.Count > 0)
            {
                if (sitesTagged.Tables[0].Rows.Count > 0)
                {
                    reason = AppContext.VeldeBexResourceManager.GetString("LocalPolicy_CannotDelete_AssignedToSite");
                    result = false;
                }
            }
            return result;
        }

        private bool _isSiteUserCentrallyManaged = false;
    }
}
