/*
 * Holds one VFD configuration: a named master record with two text lines for each of five display
 * events, plus a child table of name/value settings. It loads, validates, authorizes, saves and
 * deletes that configuration through VFDSettingsDataAccess. New_Data or Get_Data fetch the master
 * row and then the settings rows keyed by its VFDMasterId, and Load copies both into the backing
 * fields and the typed _VFDSettings table. A new record gets a blank master row and built-in
 * default settings instead of stored ones. Each settings row is checked by IsVFDSettingsValid
 * through the row validator named on the VFDSettings property. Save_Data hands every field, the
 * table and the DataVersion read by Load back to the data layer.
 */
using System;
using System.Data;
using System.Collections.Generic;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using Microsoft.Practices.Unity;

using Microsoft.SqlServer.Server;
using NPOS.Types.VFDSettings;
using IXLEDEX.VFDSettings.Business.Validators;
using IXLEDEX.VFDSettings.DataAccess.SQL;
using AppContext = VeldeBex.AppContext;


namespace IXLEDEX.VFDSettings.Business
{
    /// <summary>
    /// Every property reads and writes through the base GetProperty/SetProperty pair under its own
    /// name key. Load writes the backing fields directly instead, so loading does not pass through
    /// those setters.
    /// </summary>
    public class VFDSettingsModel : RootBusinessObjectBase, IVFDSettings
    {
        private int _VFDMasterId;
        private string _VFDMasterName;
        private string _onIdleLine1;
        private string _onIdleLine2;
        private string _onItemEntryLine1;
        private string _onItemEntryLine2;
        private string _onCustomerTagLine1;
        private string _onCustomerTagLine2;
        private string _onPaymentLine1;
        private string _onPaymentLine2;
        private string _onBillSaveLine1;
        private string _onBillSaveLine2;
        /// <summary>
        /// Typed child table of setting rows. It is created empty in Initialize, filled by Load and
        /// exposed only through the VFDSettings getter, so callers edit its rows rather than
        /// replace the table.
        /// </summary>
        private VFDSettingsCollection.VFDSettingsDataTable _VFDSettings;

        private int _creatorId;
        private string _creatorName;
        private DateTime _createdOn;
        private int _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn;
        /// <summary>
        /// DataVersion value read in Load and passed unchanged to Save_Data; nothing else in this
        /// class sets it.
        /// </summary>
        private long _timestamp;

        /// <summary>
        /// Created in Initialize; every load, list, name check, save and delete goes through this
        /// one instance.
        /// </summary>
        private VFDSettingsDataAccess _DAL;


        /// <summary>
        /// Used both as the module key for the rights reader and as the property key of the
        /// VFDSettings table. Because of that, the column rule in
        /// AddMemberAuthorizationRulesForType reaches that table.
        /// </summary>
        private const string ModuleShortCode = "VFDSettings";

        /// <summary>
        /// Creates the data access and an empty settings table before any data method runs. Load
        /// later fills this same table instance rather than making a new one.
        /// </summary>
        protected override void Initialize()
        {
            _DAL = new VFDSettingsDataAccess();
            _VFDSettings = new VFDSettingsCollection.VFDSettingsDataTable();
        }




        #region Properties

        public int VFDMasterId
        {
            get { return base.GetProperty("VFDMasterId", this._VFDMasterId, 0); }
            set { SetProperty("VFDMasterId", ref this._VFDMasterId, value); }
        }

        /// <summary>
        /// The name must be 1 to 500 characters, must have no leading or trailing spaces, and must
        /// not match another master's VFDName. The last check runs IsNameUnique through the
        /// validator in VFDSettingsNameUniqueValidatorAttribute.cs.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(1, 500, MessageTemplateResourceType = typeof(IXLEDEX.Globalization.Contents), MessageTemplateResourceName = "Generic_RequiredStringLength")]
        [VeldeBex.Validators.LeadingTrailingSpacesValidator(MessageTemplateResourceType = typeof(IXLEDEX.Globalization.Contents), MessageTemplateResourceName = "Generic_LeadingTrailingSpaces")]
        [VFDSettingsNameUnique(MessageTemplateResourceType = typeof(IXLEDEX.Globalization.Contents), MessageTemplateResourceName = "VFDSettings_IsVFDSettingsNameUnique")]
        public string VFDMasterName
        {
            get { return base.GetProperty("VFDMasterName", this._VFDMasterName, ""); }
            set { SetProperty("VFDMasterName", ref this._VFDMasterName, value); }
        }

        public string OnIdleLine1
        {
            get { return base.GetProperty("OnIdleLine1", this._onIdleLine1, ""); }
            set { SetProperty("OnIdleLine1", ref this._onIdleLine1, value); }
        }

        public string OnIdleLine2
        {
            get { return base.GetProperty("OnIdleLine2", this._onIdleLine2, ""); }
            set { SetProperty("OnIdleLine2", ref this._onIdleLine2, value); }
        }

        public string OnItemEntryLine1
        {
            get { return base.GetProperty("OnItemEntryLine1", this._onItemEntryLine1, ""); }
            set { SetProperty("OnItemEntryLine1", ref this._onItemEntryLine1, value); }
        }

        public string OnItemEntryLine2
        {
            get { return base.GetProperty("_OnItemEntryLine2", this._onItemEntryLine2, ""); }
            set { SetProperty("_OnItemEntryLine2", ref this._onItemEntryLine2, value); }
        }

        public string OnCustomerTagLine1
        {
            get { return base.GetProperty("OnCustomerTagLine1", this._onCustomerTagLine1, ""); }
            set { SetProperty("OnCustomerTagLine1", ref this._onCustomerTagLine1, value); }
        }

        public string OnCustomerTagLine2
        {
            get { return base.GetProperty("OnCustomerTagLine2", this._onCustomerTagLine2, ""); }
            set { SetProperty("OnCustomerTagLine2", ref this._onCustomerTagLine2, value); }
        }

        public string OnPaymentLine1
        {
            get { return base.GetProperty("OnPaymentLine1", this._onPaymentLine1, ""); }
            set { SetProperty("OnPaymentLine1", ref this._onPaymentLine1, value); }
        }

        public string OnPaymentLine2
        {
            get { return base.GetProperty("OnPaymentLine2", this._onPaymentLine2, ""); }
            set { SetProperty("OnPaymentLine2", ref this._onPaymentLine2, value); }
        }

        public string OnBillSaveLine1
        {
            get { return base.GetProperty("OnBillSaveLine1", this._onBillSaveLine1, ""); }
            set { SetProperty("OnBillSaveLine1", ref this._onBillSaveLine1, value); }
        }

        public string OnBillSaveLine2
        {
            get { return base.GetProperty("OnBillSaveLine2", this._onBillSaveLine2, ""); }
            set { SetProperty("OnBillSaveLine2", ref this._onBillSaveLine2, value); }
        }

        /// <summary>
        /// AutoCommit and RowValidator are attributes handled by the base framework. The
        /// RowValidator string matches the method name below, so the two must be renamed together.
        /// </summary>
        [AutoCommit]
        [RowValidator("VFDSettingRowValidator")]
        public VFDSettingsCollection.VFDSettingsDataTable VFDSettings
        {
            // The key here is ModuleShortCode, whose value equals the property name;
            // AddMemberAuthorizationRulesForType uses the same key for its Value column rule.
            get { return base.GetProperty(ModuleShortCode, this._VFDSettings, null); }
        }

        /// <summary>
        /// Reads the SettingName and Value columns of one settings row as strings and returns the
        /// verdict of IsVFDSettingsValid. When the row fails, the message text comes back in
        /// reason.
        /// </summary>
        public RowValidationResults VFDSettingRowValidator(DataRow drow, out string reason)
        {
            return IsVFDSettingsValid(DBValueToCLRConverter.ToString(drow["SettingName"]),
                                      DBValueToCLRConverter.ToString(drow["Value"]),
                                     out reason);
        }

        public int CreatorId
        {
            get { return base.GetProperty("CreatorId", this._creatorId, 0); }
            set { SetProperty("CreatorId", ref this._creatorId, value); }
        }

        public string CreatorName
        {
            get { return base.GetProperty("CreatorName", this._creatorName, ""); }
            set { SetProperty("CreatorName", ref this._creatorName, value); }
        }

        public DateTime CreatedOn
        {
            get { return base.GetProperty("CreatedOn", this._createdOn, DateTime.Now); }
            set { SetProperty("CreatedOn", ref this._createdOn, value); }
        }

        public int ModifierId
        {
            get { return base.GetProperty("ModifierId", this._modifierId, 0); }
            set { SetProperty("ModifierId", ref this._modifierId, value); }
        }

        public string ModifierName
        {
            get { return base.GetProperty("ModifierName", this._modifierName, ""); }
            set { SetProperty("ModifierName", ref this._modifierName, value); }
        }

        public DateTime ModifiedOn
        {
            get { return base.GetProperty("ModifiedOn", this._modifiedOn, DateTime.Now); }
            set { SetProperty("ModifiedOn", ref this._modifiedOn, value); }
        }

        #endregion
        
        #region "Validations"

        /// <summary>
        /// Applies one of two rule sets keyed on SettingName. The thirteen *Length settings must
        /// hold a non-negative whole number; any other name, such as the format strings, must be
        /// non-empty and at most 500 characters. reason stays empty when the row passes.
        /// </summary>
        private RowValidationResults IsVFDSettingsValid(string settingName, string settingValue,
                        out string reason)
        {
            var ret = RowValidationResults.Valid;
            reason = "";

            switch (settingName)
            {
                // Example: Cat1Length with "5" passes, "-3" fails with the negative message, and
                // "abc" fails with the numeric message.
                case "DivisionLength":
                case "SectionLength":
                case "DepartmentLength":
                case "ArticleLength":
                case "BarcodeLength":
                case "ItemNameLength":
                case "ShortnameLength":
                case "Cat1Length":
                case "Cat2Length":
                case "Cat3Length":
                case "Cat4Length":
                case "Cat5Length":
                case "Cat6Length":
                    
                // A null or empty value fails with the required-value message before any parsing
                // is attempted.
                if (string.IsNullOrEmpty(settingValue))
                {
                    reason = AppContext.ResourceManager.GetString("VFDSettings_RquiredValue");
                    ret = RowValidationResults.Invalid;
                }
                else
                {
                    // int.Parse throws both for non-digits and for numbers outside the int range,
                    // such as "99999999999". The catch turns either case into the numeric-check
                    // message instead of letting the exception reach the caller.
                    try
                    {
                        int checkVal = int.Parse(settingValue);
                        if (checkVal < 0)
                        {
                            reason = AppContext.ResourceManager.GetString("VFDSettings_NegativeCheck");
                            ret = RowValidationResults.Invalid;
                        }
                    }
                    catch
                    {
                        reason = AppContext.ResourceManager.GetString("VFDSettings_NumericCheck");
                        ret = RowValidationResults.Invalid;
                    }
                }

                break;

                // Every setting name not listed above lands here, including names this class never
                // creates. Both failure cases use the same LengthCheck message, with the setting
                // name and the 500 limit as its format arguments.
                default:

                if(string.IsNullOrEmpty(settingValue))
                {
                    reason = string.Format(AppContext.ResourceManager.GetString("VFDSettings_LengthCheck"),settingName,500);
                    ret = RowValidationResults.Invalid;
                }

                else
                {
                    // Example: ItemPriceFormat "####0.00" is 8 characters and passes; a
                    // 501-character value fails.
                    if (settingValue.Length > 500)
                    {
                        reason = string.Format(AppContext.ResourceManager.GetString("VFDSettings_LengthCheck"),settingName,500);
                        ret = RowValidationResults.Invalid;


                    }

                }
                 
                break;


            }


            return ret;
        }

        /// <summary>
        /// Returns true when no other VFD master has the given name. currentVFDlId is the id of the
        /// record being checked (0 for a new one), so a record can be saved again under its own
        /// name.
        /// </summary>
        public bool IsNameUnique(string nameToCheck, int currentVFDlId)
        {
            var ret = true;
            
            // Single quotes are doubled so the name fits inside the quoted literal of the filter
            // expression. A null name becomes an empty string.
            string safeName = (nameToCheck ?? "").Replace("'", "''");
            string filterExpression = "";
            // The flag picks between an UPPER-on-both-sides match and a plain equality match on
            // VFDName.
            if (AppContext.AppIsCaseSensitive)
                filterExpression = "UPPER(VFDName) = UPPER('" + safeName + "')";
            else
                filterExpression = "VFDName= '" + safeName + "'";

            //try to retrieve data for the given name
            DataSet dsVFDSettings = _DAL.GetVFDMasters(null,
                                                  new FilterCriteria(filterExpression),
                                                  null);

            // Example: editing id 7 named "Front" returns one row with VFDMasterId 7, giving true.
            // A new record (id 0) named "Front" gets that same row and false. Two or more matches
            // give false whatever the id.
            if (dsVFDSettings.Tables[0].Rows.Count == 0)
            {
                //1.No such name exists, its ok to save
                ret = true;
            }
            else if (dsVFDSettings.Tables[0].Rows.Count > 1)
            {
                ret = false;
            }
            else if (dsVFDSettings.Tables[0].Rows.Count == 1)
            {
                //2.name exists but its the same record being edited right now, its ok to save
                if (currentVFDlId != DBValueToCLRConverter.ToInt(dsVFDSettings.Tables[0].Rows[0]["VFDMasterId"]))
                    ret = false;
                else
                    ret = true;
            }
            else
                ret = false;

            return ret;
        }

        #endregion "Validations"

        #region "security"

        /// <summary>
        /// Type-level column rule: roles allowed to create or to edit in this module may edit the
        /// Value column of the settings table. No other column gets an edit rule here, and a role
        /// in both lists is added twice.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            var modRights = Unity.Instance.Resolve<IModuleRightsReader>();
            var rolesCreate = new List<string>();
            rolesCreate.AddRange(modRights.GetCreateAllowedRoles(ModuleShortCode));
            rolesCreate.AddRange(modRights.GetEditAllowedRoles(ModuleShortCode));

            //Value column make editable while create or edit.
            AuthorizationRules.AllowEditColumn(ModuleShortCode, "Value", rolesCreate.ToArray());
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {

        }

        /// <summary>
        /// Registers type-level create, get, edit and delete rights for VFDSettingsModel, each
        /// taken from the matching role list the rights reader returns for this module.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            var modRights = Unity.Instance.Resolve<IModuleRightsReader>();

            //Global rules
            //---Create
            List<string> rolesCreate = modRights.GetCreateAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowCreate(typeof(VFDSettingsModel), rolesCreate.ToArray());
            //---Get
            List<string> rolesGet = modRights.GetGetAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowGet(typeof(VFDSettingsModel), rolesGet.ToArray());
            //---Edit
            List<string> rolesEdit = modRights.GetEditAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowEdit(typeof(VFDSettingsModel), rolesEdit.ToArray());
            //---Delete
            List<string> rolesDelete = modRights.GetDeleteAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowDelete(typeof(VFDSettingsModel), rolesDelete.ToArray());

        }

        #endregion


        #region "Data Handling"
        protected override void New_Data()
        {
            // This filter matches no row, so the master query returns its columns with no data.
            // Get_Data then adds a blank row, and Load supplies the default settings for the new
            // record.
            Get_Data(new FilterCriteria("1 = 2"));
        }

        /// <summary>
        /// Loads the master first, then the settings for its id. For a stored record an empty
        /// result means the record is gone, and the method throws. For a new record a blank row is
        /// added so that Load can always read Rows[0]. If the criteria match several masters, only
        /// the first row is used.
        /// </summary>
        protected override void Get_Data(FilterCriteria criteria)
        {
            var vfdMasterId = 0;
            DataSet dsVFDMaster = _DAL.GetVFDMasters(null, criteria, null);

            if (!IsNew)
            {
                if (dsVFDMaster.Tables[0].Rows.Count == 0)
                    throw new BLLException("This record is no longer available.");
            }

            if (IsNew)
            {
                DataRow drow = dsVFDMaster.Tables[0].NewRow();
                dsVFDMaster.Tables[0].Rows.Add(drow);

                // A new record has no id yet, so the settings query filters on VFDMasterId = 0.
                // Load then replaces that result with the defaults anyway.
                vfdMasterId = 0;
            }
            else
            {
                vfdMasterId = DBValueToCLRConverter.ToInt(dsVFDMaster.Tables[0].Rows[0]["VFDMasterId"]);
            }

            // vfdMasterId is an int, so the concatenated filter is always a plain numeric
            // comparison.
            var dsVFDSettings = _DAL.GetVFDSettings(null,
                                           new FilterCriteria("VFDMasterId = " + vfdMasterId),
                                                  null);

            Load(dsVFDMaster, dsVFDSettings);
        }

        /// <summary>
        /// List queries go straight to the master query with the caller's columns, filter and sort;
        /// the settings table is not read.
        /// </summary>
        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder)
        {
            return _DAL.GetVFDMasters(columns,criteria, sortOrder);
        }

        protected override void Delete_Data(FilterCriteria criteria)
        {

            // Loads the record first so that VFDMasterId holds the id matched by criteria. An
            // unmatched filter throws from Get_Data before anything is deleted.
            Get_Data(criteria);

            // Deletion is refused while any terminal refers to this configuration. The check has
            // to come first because DeleteVFDConfiguration receives only the id.
            if (_DAL.GetVFDAttachedTerminal(VFDMasterId).Tables[0].Rows.Count > 0)
                throw new BLLException("This VFD setting is attached with one or more terminal(s), can not delete.");



            _DAL.DeleteVFDConfiguration(VFDMasterId);
        }

        /// <summary>
        /// Sends the master fields, the whole settings table, the audit values and the DataVersion
        /// read by Load in a single call. The returned value is used only when the record is new.
        /// </summary>
        protected override void Save_Data()
        {
           var ret = _DAL.Save(
                                    this.VFDMasterId,
                                    this.VFDMasterName,
                                    this.OnIdleLine1,
                                    this.OnIdleLine2,
                                    this.OnItemEntryLine1,
                                    this.OnItemEntryLine2,
                                    this.OnCustomerTagLine1,
                                    this.OnCustomerTagLine2,
                                    this.OnPaymentLine1,
                                    this.OnPaymentLine2,
                                    this.OnBillSaveLine1,
                                    this.OnBillSaveLine2,
                                    VFDSettings,
                                    CreatorId,
                                    CreatedOn,
                                    ModifierId,
                                    ModifiedOn,
                                    _timestamp);

           if (IsNew)
           {
               // A new record takes the id returned by the data layer, so later saves, deletes and
               // name checks use the stored id rather than 0.
               this.VFDMasterId = ret;
           }
        }

        #endregion

        #region "Private Methods"
        /// <summary>
        /// Copies the first master row into the backing fields, then fills _VFDSettings from the
        /// first table of the settings set. It writes the fields directly, not through the property
        /// setters.
        /// </summary>
        private void Load(DataSet dsVFDMaster, DataSet dsVFDSettings)
        {
            var row = dsVFDMaster.Tables[0].Rows[0];
            _VFDMasterId  = DBValueToCLRConverter.ToInt(row["VFDMasterId"]);
            _VFDMasterName = DBValueToCLRConverter.ToString(row["VFDName"]);
            _onIdleLine1 = DBValueToCLRConverter.ToString(row["OnIdleLine1"]);
            _onIdleLine2 = DBValueToCLRConverter.ToString(row["OnIdleLine2"]);
            _onItemEntryLine1 = DBValueToCLRConverter.ToString(row["OnItemEntryLine1"]);
            _onItemEntryLine2 = DBValueToCLRConverter.ToString(row["OnItemEntryLine2"]);
            _onCustomerTagLine1 = DBValueToCLRConverter.ToString(row["OnCustomerTagLine1"]);
            _onCustomerTagLine2 = DBValueToCLRConverter.ToString(row["OnCustomerTagLine2"]);
            _onPaymentLine1 = DBValueToCLRConverter.ToString(row["OnPaymentLine1"]);
            _onPaymentLine2 = DBValueToCLRConverter.ToString(row["OnPaymentLine2"]);
            _onBillSaveLine1 = DBValueToCLRConverter.ToString(row["OnBillSaveLine1"]);
            _onBillSaveLine2 = DBValueToCLRConverter.ToString(row["OnBillSaveLine2"]);
            

            // Audit columns are read only for stored records; a new record keeps the field
            // defaults.
            if (!IsNew)
            {
                _creatorId   = DBValueToCLRConverter.ToInt(row["CreatedById"]);
                _creatorName = DBValueToCLRConverter.ToString(row["CreatedBy"]);
                _createdOn   = DBValueToCLRConverter.ToDateTime(row["CreatedOn"], DateTime.Now);
            }

            if (!IsNew)
            {
                _modifierId   = DBValueToCLRConverter.ToInt(row["LastModifiedById"]);
                _modifierName = DBValueToCLRConverter.ToString(row["LastModifiedBy"]);
                _modifiedOn   = DBValueToCLRConverter.ToDateTime(row["LastModifiedOn"], DateTime.Now);
            }

            _timestamp = DBValueToCLRConverter.ToInt64(row["DataVersion"], 0);


            // A new record ignores the queried settings and starts from the built-in defaults.
            if (IsNew)
                dsVFDSettings = PopulateDefultVFDSettings();

              // Fills the table instance created in Initialize, which is the one the VFDSettings
              // property returns, from the first table of whichever set was chosen.
              Utilities.BuildTypedDataTable(this._VFDSettings, dsVFDSettings.Tables[0], true);
        }

        #endregion

        #region "Default values"

        /// <summary>
        /// Builds 22 default rows: 13 *Length settings, which match the 13 numeric cases in
        /// IsVFDSettingsValid, and 9 number format strings. Each row has VFDMasterId and
        /// VFDSettingId 0 because the master has no stored id yet. Every default passes
        /// IsVFDSettingsValid.
        /// </summary>
        private DataSet PopulateDefultVFDSettings()
        {
            VFDSettingsCollection.VFDSettingsDataTable dtVFDSettings = new VFDSettingsCollection.VFDSettingsDataTable();
            VFDSettingsCollection.VFDSettingsRow drVFDSettings = dtVFDSettings.NewVFDSettingsRow();

            //--Division Length
            drVFDSettings.VFDMasterId = 0;
            drVFDSettings.VFDSettingId = 0;
            drVFDSettings.SettingName = "DivisionLength";
            drVFDSettings.Value = "5";

            dtVFDSettings.Rows.Add(drVFDSettings);


            //--Section Length
            VFDSettingsCollection.VFDSettingsRow drVFDSettings1 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings1.VFDMasterId = 0;
            drVFDSettings1.VFDSettingId = 0;
            drVFDSettings1.SettingName = "SectionLength";
            drVFDSettings1.Value = "5";

            dtVFDSettings.Rows.Add(drVFDSettings1);


            //--Department Length
            VFDSettingsCollection.VFDSettingsRow drVFDSettings2 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings2.VFDMasterId = 0;
            drVFDSettings2.VFDSettingId = 0;
            drVFDSettings2.SettingName = "DepartmentLength";
            drVFDSettings2.Value = "5";

            dtVFDSettings.Rows.Add(drVFDSettings2);

            //--Article Length
            VFDSettingsCollection.VFDSettingsRow drVFDSettings3 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings3.VFDMasterId = 0;
            drVFDSettings3.VFDSettingId = 0;
            drVFDSettings3.SettingName = "ArticleLength";
            drVFDSettings3.Value = "5";

            dtVFDSettings.Rows.Add(drVFDSettings3);


            //-Barcode Length
            VFDSettingsCollection.VFDSettingsRow drVFDSettings4 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings4.VFDMasterId = 0;
            drVFDSettings4.VFDSettingId = 0;
            drVFDSettings4.SettingName = "BarcodeLength";
            // Zero is a valid length, since the validator rejects only negative values and
            // non-numbers.
            drVFDSettings4.Value = "0";

            dtVFDSettings.Rows.Add(drVFDSettings4);

            //--ItemName Length
            VFDSettingsCollection.VFDSettingsRow drVFDSettings5 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings5.VFDMasterId = 0;
            drVFDSettings5.VFDSettingId = 0;
            drVFDSettings5.SettingName = "ItemNameLength";
            drVFDSettings5.Value = "10";

            dtVFDSettings.Rows.Add(drVFDSettings5);

            //ShortnameLength 
            VFDSettingsCollection.VFDSettingsRow drVFDSettings6 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings6.VFDMasterId = 0;
            drVFDSettings6.VFDSettingId = 0;
            drVFDSettings6.SettingName = "ShortnameLength";
            drVFDSettings6.Value = "10";

            dtVFDSettings.Rows.Add(drVFDSettings6); ;

            //Cat1Length
            VFDSettingsCollection.VFDSettingsRow drVFDSettings7 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings7.VFDMasterId = 0;
            drVFDSettings7.VFDSettingId = 0;
            drVFDSettings7.SettingName = "Cat1Length";
            drVFDSettings7.Value = "5";

            dtVFDSettings.Rows.Add(drVFDSettings7);

            //Cat2Length
            VFDSettingsCollection.VFDSettingsRow drVFDSettings8 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings8.VFDMasterId = 0;
            drVFDSettings8.VFDSettingId = 0;
            drVFDSettings8.SettingName = "Cat2Length";
            drVFDSettings8.Value = "5";

            dtVFDSettings.Rows.Add(drVFDSettings8);

            //Cat3Length
            VFDSettingsCollection.VFDSettingsRow drVFDSettings9 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings9.VFDMasterId = 0;
            drVFDSettings9.VFDSettingId = 0;
            drVFDSettings9.SettingName = "Cat3Length";
            drVFDSettings9.Value = "5";

            dtVFDSettings.Rows.Add(drVFDSettings9);


            //Cat4Length
            VFDSettingsCollection.VFDSettingsRow drVFDSettings10 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings10.VFDMasterId = 0;
            drVFDSettings10.VFDSettingId = 0;
            drVFDSettings10.SettingName = "Cat4Length";
            drVFDSettings10.Value = "5";
                                     
            dtVFDSettings.Rows.Add(drVFDSettings10);

            //Cat5Length
            VFDSettingsCollection.VFDSettingsRow drVFDSettings11 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings11.VFDMasterId = 0;
            drVFDSettings11.VFDSettingId = 0;
            drVFDSettings11.SettingName = "Cat5Length";
            drVFDSettings11.Value = "5";

            dtVFDSettings.Rows.Add(drVFDSettings11);

            //Cat6Length
            VFDSettingsCollection.VFDSettingsRow drVFDSettings12 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings12.VFDMasterId = 0;
            drVFDSettings12.VFDSettingId = 0;
            drVFDSettings12.SettingName = "Cat6Length";
            drVFDSettings12.Value = "5";

            dtVFDSettings.Rows.Add(drVFDSettings12);

            //ItemPriceFormat
            VFDSettingsCollection.VFDSettingsRow drVFDSettings13 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings13.VFDMasterId = 0;
            drVFDSettings13.VFDSettingId = 0;
            drVFDSettings13.SettingName = "ItemPriceFormat";
            // Format settings are free text; the validator checks only that each one is non-empty
            // and at most 500 characters.
            drVFDSettings13.Value = "####0.00";
            dtVFDSettings.Rows.Add(drVFDSettings13);

            //ItemQuantityFormat
            VFDSettingsCollection.VFDSettingsRow drVFDSettings14 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings14.VFDMasterId = 0;
            drVFDSettings14.VFDSettingId = 0;
            drVFDSettings14.SettingName = "ItemQuantityFormat";
            drVFDSettings14.Value = "##0.00";
            dtVFDSettings.Rows.Add(drVFDSettings14);

            //ItemDiscountFormat
            VFDSettingsCollection.VFDSettingsRow drVFDSettings15 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings15.VFDMasterId = 0;
            drVFDSettings15.VFDSettingId = 0;
            drVFDSettings15.SettingName = "ItemDiscountFormat";
            drVFDSettings15.Value = "####0.00";
            dtVFDSettings.Rows.Add(drVFDSettings15);

            //ItemNetAmtFormat
            VFDSettingsCollection.VFDSettingsRow drVFDSettings16 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings16.VFDMasterId = 0;
            drVFDSettings16.VFDSettingId = 0;
            drVFDSettings16.SettingName = "ItemNetAmtFormat";
            drVFDSettings16.Value = "####0.00";
            dtVFDSettings.Rows.Add(drVFDSettings16);

            //BillTotalQuantityFormat
            VFDSettingsCollection.VFDSettingsRow drVFDSettings17 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings17.VFDMasterId = 0;
            drVFDSettings17.VFDSettingId = 0;
            drVFDSettings17.SettingName = "BillTotalQuantityFormat";
            drVFDSettings17.Value = "##0.00";
            dtVFDSettings.Rows.Add(drVFDSettings17);

            //BillTotalDiscountFormat
            VFDSettingsCollection.VFDSettingsRow drVFDSettings18 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings18.VFDMasterId = 0;
            drVFDSettings18.VFDSettingId = 0;
            drVFDSettings18.SettingName = "BillTotalDiscountFormat";
            drVFDSettings18.Value = "####0.00";
            dtVFDSettings.Rows.Add(drVFDSettings18);


            //BillNetPayableFormat
            VFDSettingsCollection.VFDSettingsRow drVFDSettings19 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings19.VFDMasterId = 0;
            drVFDSettings19.VFDSettingId = 0;
            drVFDSettings19.SettingName = "BillNetPayableFormat";
            drVFDSettings19.Value = "####0.00";
            dtVFDSettings.Rows.Add(drVFDSettings19);

            //BillTotalTenderFormat
            VFDSettingsCollection.VFDSettingsRow drVFDSettings20 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings20.VFDMasterId = 0;
            drVFDSettings20.VFDSettingId = 0;
            drVFDSettings20.SettingName = "BillTotalTenderFormat";
            drVFDSettings20.Value = "####0.00";
            dtVFDSettings.Rows.Add(drVFDSettings20);

            //BillChangeFormat
            VFDSettingsCollection.VFDSettingsRow drVFDSettings21 = dtVFDSettings.NewVFDSettingsRow();
            drVFDSettings21.VFDMasterId = 0;
            drVFDSettings21.VFDSettingId = 0;
            drVFDSettings21.SettingName = "BillChangeFormat";
            drVFDSettings21.Value = "###0.00";
            dtVFDSettings.Rows.Add(drVFDSettings21);

            // The table is wrapped in a DataSet so that Load can read Tables[0] the same way it
            // reads a queried result.
            DataSet dsSet = new DataSet();
            dsSet.Tables.Add(dtVFDSettings);

            return dsSet;
        }
        #endregion



    }


}
