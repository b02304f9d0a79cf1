/*
 * Holds the master policy settings in two typed tables, one for per-user settings (PolicyType 'U')
 * and one for system-wide settings ('S'), and validates, authorizes and saves edits to them.
 * Get_Data reads both sets through the data access layer, and Load copies them into the tables
 * created in Initialize. Each edited row is checked by SelectedSettingsRowValidator, which passes
 * the row's type, code and value to IsSettingValueValid. Only the Value column can be edited, and
 * only where the row allows change. Save_Data writes the changed rows with the modifier audit
 * values, then copies changed system settings into matching policy-driven app settings.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Linq;
using System.Text;
using VeldeBex.Core;
using VeldeBex.Types.Security;
using VeldeBex.Security;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System.Data.Common;
using System.Data.SqlClient;
using VeldeBex.Security.Business;
using Microsoft.Practices.Unity;
using VeldeBex.Security;
using SortOrder = VeldeBex.Core.SortOrder;

namespace VeldeBex.Security.Business
{
	/// <summary>
	/// This defines the business object.
	/// </summary>
	public class MasterPolicyModel : RootBusinessObjectBase, IMasterPolicy
	{
		#region Declarations

		private MasterPolicyCollections.SettingsDataTable _userSettings;
		private MasterPolicyCollections.SettingsDataTable _systemSettings;
		private int _modifierId;
		private string _modifierName;
		private DateTime _modifiedOn;

		private IMasterPolicyDataAccess _DAL;

		#endregion

		#region Initialization

		/// <summary>
		/// Initializes the new instance when it is created.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			// The data access object is resolved here, so Get_Data and Save_Data depend on
			// Initialize having run first.
			_DAL = VeldeBex.Unity.Instance.Resolve<IMasterPolicyDataAccess>();;

			// Both tables start empty. Load fills them in place and IsSettingValueValid searches
			// them, so they must exist before any data is read.
			_userSettings = new MasterPolicyCollections.SettingsDataTable();
			_systemSettings = new MasterPolicyCollections.SettingsDataTable();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Changes to this table are tracked so Save_Data can collect them with GetChangedRows.
		/// Each row is checked by SelectedSettingsRowValidator, and columns not granted in
		/// AddMemberAuthorizationRulesForType are denied.
		/// </summary>
		[TrackCollectionChanges]
		[RowValidator("SelectedSettingsRowValidator")]
		[DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.DeniedIfNotIncluded)]
		public MasterPolicyCollections.SettingsDataTable UserSettings
		{
			get
			{
				return this.GetProperty<MasterPolicyCollections.SettingsDataTable>("Settings", _userSettings, null);
			}
		}

		/// <summary>
		/// Same tracking, validation and column rules as UserSettings, applied to the system-wide
		/// rows.
		/// </summary>
		[TrackCollectionChanges]
		[RowValidator("SelectedSettingsRowValidator")]
		[DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.DeniedIfNotIncluded)]
		public MasterPolicyCollections.SettingsDataTable SystemSettings
		{
			get
			{
				return this.GetProperty<MasterPolicyCollections.SettingsDataTable>("Settings", _systemSettings, null);
			}
		}



		#endregion

		#region Public Methods

        /// <summary>
        /// Clears the Business Object's dirty flag and its entire
        /// child chain.<br/>
        /// This resets the object's state back to unmodified.
        /// </summary>
        public void ResetDirty()
        {
            this.ClearDirty();
        }

		/// <summary>
		/// ModifierId and ModifiedOn are passed to the data access Save call in Save_Data as the
		/// audit values for the saved changes.
		/// </summary>
		public int ModifierId
		{
			get
			{
				return base.GetProperty<int>("ModifierId", _modifierId, 0);
			}
			set
			{
				base.SetProperty<int>("ModifierId", ref _modifierId, value);
			}
		}

		public string ModifierName
		{
			get
			{
				return base.GetProperty<string>("ModifierName", _modifierName, "");
			}
			set
			{
				base.SetProperty<string>("ModifierName", ref _modifierName, value);
			}
		}

		public DateTime ModifiedOn
		{
			get
			{
				return GetProperty<DateTime>("ModifiedOn", _modifiedOn, DateTime.Now);
			}
			set
			{
				SetProperty<DateTime>("ModifiedOn", ref _modifiedOn, value);
			}
		}

		/// <summary>
		/// Checks one proposed value against the rules stored in the setting's own row: DataType,
		/// MaxLength, Precision, Mandatory and ValidateFromList. It returns false with a localized
		/// message in reason at the first rule broken; on success reason stays empty.
		/// </summary>
		public bool IsSettingValueValid(string policyType, string policySettingCode, object value, out string reason)
		{
			Guard.ArgumentNotNullOrEmptyString(policySettingCode, "policySettingCode");

			List<String> validatedValues;
			string dataType, validateFromList, rangeValue, tmpString;
			int maxStringLength, precision, isMandatory, maxInt = 0;
			long maxValue;
			decimal maxDecimal, maxValueAllowed, stringValue;
			DateTime stringDateValue;

			DataRow[] rows;

			// 'U' searches the user table; any other type, including 'S', searches the system
			// table. The code must match a loaded row, because rows[0] is read without a length
			// check.
			if (policyType == "U")
				rows = _userSettings.Select("PolicySettingCode = '" + policySettingCode + "'");
			else
				rows = _systemSettings.Select("PolicySettingCode = '" + policySettingCode + "'");

			DataRow dRow = rows[0];

			dataType = DBValueToCLRConverter.ToString(dRow["DataType"], "");
			validateFromList = DBValueToCLRConverter.ToString(dRow["ValidateFromList"], "");
			// ValidateFromList holds the allowed values separated by '|', so 'A|B|C' gives A, B
			// and C. Only data type 'L' uses this list.
			validatedValues = new List<String>(validateFromList.Split('|'));
			maxStringLength = DBValueToCLRConverter.ToInt(dRow["MaxLength"], 0);
			maxDecimal = DBValueToCLRConverter.ToDecimal(dRow["MaxValue"], 0m);
			precision = DBValueToCLRConverter.ToInt(dRow["Precision"], 0);
			isMandatory = DBValueToCLRConverter.ToInt(dRow["Mandatory"], 0);



			stringValue = 0.0m;

			reason = "";

			// decimal
			if ((dataType == "N") && (precision > 0))
			{
				// mandatory
				if (isMandatory == 1 && value.ToString().Length == 0)
				{
					reason = VeldeBex.AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_Mandatory");
					return false;
				}

				// not mandatory
				if (isMandatory == 0  && (value == System.DBNull.Value ||  value.ToString().Length == 0 ))
					{
						// For an optional setting, an empty or null value is accepted at once and
						// no further checks run. The same rule repeats in the percentage, integer
						// and date branches.
						return true;
					}

				if (!decimal.TryParse(value.ToString(), out stringValue))
				{
					reason = VeldeBex.AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_InvalidDecimal");
					return false;
				}

				if (maxStringLength > 0)
				{
					// The ceiling is built from MaxLength integer digits and Precision decimal
					// digits. MaxLength 3 and Precision 2 give 999.99, so 1000 fails and 999.99
					// passes.
					tmpString = new string('9', maxStringLength) + "." + (new string('9', precision));
					maxValueAllowed = decimal.Parse(tmpString);
					if (stringValue > maxValueAllowed)
					{
						reason = string.Format( VeldeBex.AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_ValueExceeds"), 
																		0, maxValueAllowed);
						return false;
					}
				}

				// Decimal settings must be zero or above. This check comes after the upper bound.
				if (stringValue < 0.0m)
				{
					reason = VeldeBex.AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_NegativeInvalid");
					return false;
				}
			}

			// Percentage
			if (dataType == "P")
			{
				if (isMandatory == 1 && value.ToString().Length == 0)
				{
					reason = VeldeBex.AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_Mandatory");
					return false;
				}
				// not mandatory
				if (isMandatory == 0  && (value == System.DBNull.Value ||  value.ToString().Length == 0 ))
					{
						return true;
					}


				if (!decimal.TryParse(value.ToString(), out stringValue))
				{
					reason = VeldeBex.AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_InvalidDecimal");
					return false;
				}

				if (precision > 0)
				{
					// Counts the digits after the first '.'. With Precision 2, '12.345' leaves
					// '345', three digits, and fails, while '12.34' passes.
					if (value.ToString().IndexOf('.') > 0)
					{
						rangeValue = value.ToString().Substring(value.ToString().IndexOf('.') + 1);
						if (rangeValue.Length > precision)
						{
							reason = string.Format( VeldeBex.AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_InvalidPrecision"), 
																			precision);
							return false;
						}
					}
				}

				// Percentages must lie from 0 to 100 inclusive, so 100 passes and 100.01 fails.
				if (stringValue > 100.0m || stringValue < 0.0m)
				{
					reason = string.Format(	VeldeBex.AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_InvalidPercentage"), 
																0,	100);
					return false;
				}
			}

			// integer
			if (dataType == "N" && precision == 0)
			{
				if (isMandatory == 1 && value.ToString().Length == 0)
				{
					reason = VeldeBex.AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_Mandatory");
					return false;
				}
				// not mandatory
				if (isMandatory == 0  && (value == System.DBNull.Value ||  value.ToString().Length == 0 ))
					{
						return true;
					}

				// The value must parse as an int, so text such as '12.0' fails here.
				if (!int.TryParse(value.ToString(), out maxInt))
				{
					reason = VeldeBex.AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_InvalidInteger");
					return false;
				}

				if (maxStringLength > 0)
				{
					// MaxLength 4 gives a ceiling of 9999, so 10000 is rejected.
					tmpString = new string('9', maxStringLength);
					maxValue = long.Parse(tmpString);
					if (maxInt > maxValue)
					{
						reason = string.Format(VeldeBex.AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_ValueExceeds"),
																0, maxValue);;
						return false;
					}
				}

				if (maxInt < 0)
				{
					reason = VeldeBex.AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_NegativeInvalid");
					return false;
				}
			}

			// date
			if (dataType == "D")
			{
				// not mandatory
				if (isMandatory == 0  && (value == System.DBNull.Value ||  value.ToString().Length == 0 ))
					{
						// Dates have no mandatory-message check. A required date left empty fails
						// ParseExact below and reports the invalid-date message instead.
						return true;
					}
				else
				{
				bool isDateValid = true;
				string dateFormat;

				// The application's short date format takes precedence; the current UI culture's
				// pattern is used only when that format is empty. The value must match the chosen
				// format exactly.
				if (VeldeBex.AppContext.ShortDateFormat.Length > 0)
				{
					dateFormat = VeldeBex.AppContext.ShortDateFormat;
				}
				else
				{
					dateFormat = System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern;
				}

				try
				{
                    stringDateValue = DateTime.ParseExact(value.ToString(), dateFormat, System.Globalization.CultureInfo.CurrentCulture);
				}
				catch
				{
					isDateValid = false;
					reason = string.Format(VeldeBex.AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_InvalidDate"),
															dateFormat);
				}
				// The date branch always returns here, so the list, boolean and string checks
				// below never run for a date.
				return isDateValid;
				}
			}
			else if (dataType == "L" && !validatedValues.Contains(value.ToString()))
			{
				// For 'L', the value must equal one of the list entries exactly, with case
				// counted.
				reason = VeldeBex.AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_NotInList");;
				return false;
			}
			else
			{
				if (dataType == "B")
				{
					try
					{
						// A boolean is valid when DBValueToCLRConverter.ToBoolean accepts it; only
						// an exception marks it invalid.
						Boolean bValue = DBValueToCLRConverter.ToBoolean(value);
					}
					catch
					{
						reason = VeldeBex.AppContext.VeldeBexResourceManager.GetString("VeldeBex_BooleanCheck");
						return false;
					}
				}
				if (dataType == "S")
				{
					if (isMandatory == 1 && value.ToString().Length == 0)
					{
						reason = VeldeBex.AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_Mandatory");
						return false;
					}
					// When MaxLength is null it is read as 0, so only an empty string passes this
					// check.
					if (value.ToString().Length > maxStringLength)
					{
						reason = string.Format( VeldeBex.AppContext.VeldeBexResourceManager.GetString("Policy_SettingValue_MaximumStringLength"), 
														maxStringLength);;
						return false;
					}
				}

				// Numeric and percentage values that passed their checks above also end here,
				// since they are neither 'D' nor 'L'.
				return true;
			}
		}

		#endregion

		#region Custom Validation Methods

		public RowValidationResults SelectedSettingsRowValidator(DataRow drow, out string reason)
		{
			// Adapts IsSettingValueValid to the row validator named in the table attributes. It
			// reads the type, code and value from the row being edited.
			if (IsSettingValueValid(DBValueToCLRConverter.ToString(drow["PolicyType"], ""), DBValueToCLRConverter.ToString(drow["PolicySettingCode"], ""), drow["Value"], out reason))
				return RowValidationResults.Valid;
			else
				return RowValidationResults.InValid;
		}


		#endregion

		#region Auth Rules

		protected override void AddMemberAuthorizationRulesForType()
		{
            IModuleRightsReader moduleRightsReader = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();

			// Only the Value column of each table is opened for editing, and only to the roles
			// with edit rights on the MasterPolicy module. With DeniedIfNotIncluded on both
			// tables, the other columns stay read-only.
			AuthorizationRules.AllowEditColumn("UserSettings", "Value", moduleRightsReader.GetEditAllowedRoles(ModuleShortCode).ToArray());
			AuthorizationRules.AllowEditColumn("SystemSettings", "Value", moduleRightsReader.GetEditAllowedRoles(ModuleShortCode).ToArray());
		}

		/// <summary>
		/// Registers type-level rights: the roles that may load the object and the roles that may
		/// save it, both taken from the module's rights.
		/// </summary>
		protected static void AddObjectAuthorizationRules()
		{
            IModuleRightsReader moduleRightsReader = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();

			// Add the roles that are allowed to load the object (run the Get method)
			List<String> getAllowedRoles = moduleRightsReader.GetGetAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowGet(typeof(MasterPolicyModel), getAllowedRoles.ToArray());

			// Add the roles that are allowed to save the object
			List<String> editAllowedRoles = moduleRightsReader.GetEditAllowedRoles(ModuleShortCode);
			VeldeBex.Security.AuthorizationRules.AllowEdit(typeof(MasterPolicyModel), editAllowedRoles.ToArray());
		}

		#endregion

		#region Data Access

		private const string ModuleShortCode = "MasterPolicy";

		/// <summary>
		/// Loads a Master_Policy object from the database.
		/// </summary>
		/// <param name="criteria">The Criteria.</param>
		protected override void Get_Data(FilterCriteria criteria)
		{
			// The user and system queries differ only in the PolicyType filter. Both skip extinct
			// settings and sort by group order, then by display order within the group.
			DataSet dsUserSettings = _DAL.GetMasterPolicy(new ColumnList("PolicyGroup",
														                "PolicySettingCode",
                                                                "PolicySettingName",
																"Description",
																"CanChange",
																"CanDelegate",
																"DataType",
																"MaxLength",
																"Precision",
																"ValidateFromList",
																"Value",
																"Mandatory",
																"PolicyType",
																"PolicyTypeDisplay",
																"DataVersion",
																"MaxValue"),
																new FilterCriteria("PolicyType = 'U' and IsExtinct = 0"),
																new SortOrder("GroupDisplayOrder", "DisplayOrder")
																);


            DataSet dsSystemSettings = _DAL.GetMasterPolicy(new ColumnList("PolicyGroup",
															                "PolicySettingCode",
                                                                "PolicySettingName",
																"Description",
																"CanChange",
                                                                                  "CanDelegate",
																"DataType",
																"MaxLength",
																"Precision",
																"ValidateFromList",
																"Value",
																"Mandatory",
																"PolicyType",
																"PolicyTypeDisplay",
																"DataVersion",
																"MaxValue"),
															new FilterCriteria("PolicyType = 'S' and IsExtinct=0"),
															new SortOrder("GroupDisplayOrder", "DisplayOrder")
															);


			// Load copies the first table of each result into the typed tables created in
			// Initialize.
			Load(dsUserSettings, dsSystemSettings);
		}



		/// <summary>
		/// Saves the object (and any changes made to it) to the database.
		/// </summary>
		protected override void Save_Data()
		{
			// At a store whose record is centrally managed, edits are refused with BLLException
			// before any row is written.
			if (IsSiteUserCentrallyManaged())
				throw new BLLException("Centrally Managed policy data can not be modified at store level.");

			List<DataRow> userSettingsChanges = GetChangedRows("UserSettings");
			List<DataRow> systemSettingsChanges = GetChangedRows("SystemSettings");

			// The policy rows are saved first; the app-setting copy below runs only after this
			// call returns.
			_DAL.Save(userSettingsChanges, systemSettingsChanges, ModifierId, ModifiedOn);

			string policySettingCode;
			int  systemUserId = 0;

			// if a policy setting is marked as 'IsPolicyDriven', 
			// then save them as 'AppSetting'

			// get the app settings which are driven by polices

			DataSet dsAppSettings = _DAL.GetAppSetting(null, new FilterCriteria("IsPolicyDriven = 1"), null);

			// The system user id is fetched only when at least one app setting is marked
			// IsPolicyDriven.
			if (dsAppSettings.Tables[0].Rows.Count > 0)
			{
				systemUserId = _DAL.GetSystemUserId();

				// update the policy driven app settings from the changed system settings
				foreach (DataRow dRow in systemSettingsChanges)
				{
					MasterPolicyCollections.Setting setting = (MasterPolicyCollections.Setting)dRow;
					policySettingCode = setting.PolicySettingCode;

					// A changed system setting is copied when an app setting's AppSettingShortCode
					// equals its PolicySettingCode. Changed user settings are not copied.
					DataRow[] settings = dsAppSettings.Tables[0].Select("AppSettingShortCode = '" + policySettingCode + "'");

					if (settings.Length > 0)
					{
						// The app setting gets the new value stamped with the application's
						// current date and the system user id, not with the modifier.
						_DAL.UpdateAppSettingValue(policySettingCode, setting.Value, AppContext.CurrentDate, systemUserId);
					}
				}
			}
		}
		#endregion
		#region Business Methods

		private void Load(DataSet dstUserSettings, DataSet dstSystemSettings)
		{
			Utilities.BuildTypedDataTable(_userSettings, dstUserSettings.Tables[0]);
			Utilities.BuildTypedDataTable(_systemSettings, dstSystemSettings.Tables[0]);
		}

		#endregion

		#region Private methods

		private bool IsSiteUserCentrallyManaged()
		{
			IParentChildDetectionService ipcServiceUsage = VeldeBex.Unity.Instance.Resolve<IParentChildDetectionService>();

			// Running at the parent always allows edits. Otherwise the answer comes from the
			// IsCentrallyManaged flag in the first row of the store record.
			if (ipcServiceUsage.IsRunningAtParent())
				return false;
			else
			{
				DataSet dsMyStore = _DAL.GetMyStore(new ColumnList("IsCentrallyManaged"), null, null);

				bool blnIsCentrallyManaged = DBValueToCLRConverter.ToBoolean(dsMyStore.Tables[0].Rows[0]["IsCentrallyManaged"]);

				return blnIsCentrallyManaged;
			}
		}




		#endregion

		#region Column authorization rules

        protected override bool AllowColumnValueChange(DataRow drow, string columnName)
		{
		    bool intReturnValue = true;

		    // Only the Value column is restricted: it can change only when the row's CanChange
		    // flag is true. Every other column is allowed.
		    if (columnName == "Value")
		        if (!DBValueToCLRConverter.ToBoolean(drow["CanChange"]))
		        {
		            intReturnValue = false;
		        }
		    return intReturnValue;


		}

		
		#endregion
	} // End Class
} // End Namespace
