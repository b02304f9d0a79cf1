/*
 * Holds one security role: its name, description, extinct flag, optional local policy, and two
 * typed tables of menus and menu operations whose Selected column marks what the role grants.
 * Initialize resolves the data-access service and creates empty tables. Get_Data reads the role
 * row, or adds a blank row for a new role, then loads every menu and operation, marks the ones
 * already assigned and copies the values into fields through Load. Save_Data sends only the
 * selected rows, the audit values and the row version to the data layer. Checks against the SYSTEM
 * role, the current user's own roles, assigned users and central management limit editing,
 * extinction and deletion.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VeldeBex.Core;
using VeldeBex.Validators;
using VeldeBex.Security.Business.Validators;
using System.ComponentModel;
using System.Data;
using VeldeBex.Security;
using VeldeBex.Types.Security;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
using System.Transactions;
using static VeldeBex.Types.Security.RoleCollections;
using VeldeBex.Globalization;
using System.Threading;

namespace VeldeBex.Security.Business
{
    /// <summary>
    /// Attaches SecurityRoleValidator, which blocks saving an existing role as extinct when the
    /// current user belongs to it.
    /// </summary>
    [SecurityRoleValidator()]
    public class SecurityRoleModel : RootBusinessObjectBase, ISecurityRole
    {
        /// <summary>
        /// Computed once in Initialize; AddMemberAuthorizationRulesForInstance reads it to make the
        /// whole instance read-only.
        /// </summary>
        bool _isSiteUserCentrallyManaged = false;

        #region Class Members
        private bool _isExtinct = false;
        private int _id = 0;
        private string _name;
        private string _description;
        private Menus _roleMenu;
        private MenuOperations _roleMenuOperation;
        
        /// <summary>
        /// Read from the DataVersion column in Load and passed back unchanged to the data layer's
        /// Save.
        /// </summary>
        private long _timestamp = 0L;
        private int _creatorId = 0;
        private string _creatorName;
        private DateTime _createdOn;
        private int _modifierId = 0;
        private string _modifierName;
        private DateTime _modifiedOn;
        /// <summary>
        /// Set by Load through LocalPolicyInfo.Get of the row's LocalPolicyId, which becomes 0 when
        /// the column is null.
        /// </summary>
        private LocalPolicyInfo _policyInfo = null;

        private ISecurityRoleDataAccess _DAL;
        /// <summary>
        /// Key under which the rights reader is asked which roles may create, get, edit or delete
        /// roles.
        /// </summary>
        private const string ModuleShortCode = "SecurityRole";
        #endregion

        protected override void Initialize()
        {
            _DAL = (ISecurityRoleDataAccess)VeldeBex.Unity.Instance.Resolve(typeof(ISecurityRoleDataAccess));
            _roleMenu = new Menus();
            _roleMenuOperation = new MenuOperations();

            // Must come after _DAL is assigned, because IsSiteUserCentrallyManaged queries the
            // store through it.
            _isSiteUserCentrallyManaged = IsSiteUserCentrallyManaged();
        }

        #region Business Properties

        public int Id
        {
            get { return GetProperty<int>("Id", _id, 0); }
        }

       /// <summary>
       /// A name must be 1 to 50 characters long, must have no leading or trailing spaces, and must
       /// pass the RoleNameUnique check.
       /// </summary>
       [LeadingTrailingSpacesValidator(MessageTemplateResourceType = typeof(Contents), MessageTemplateResourceName = "Generic_LeadingTrailingSpaces")]
        [StringLengthValidator(1, 50,
            MessageTemplateResourceType = typeof(Contents),
            MessageTemplateResourceName = "Generic_RequiredStringLength")]
        [RoleNameUnique(MessageTemplateResourceType = typeof(Contents),
            MessageTemplateResourceName = "Generic_UniqueName",
            Tag = "Role name")]
        public string Name
        {
            get {
                return GetProperty<string>("Name", _name, "");
            }
            set {
                SetProperty<string>("Name", ref _name, value);
            }
        }

        [StringLengthValidator(0, 100,
            MessageTemplateResourceType = typeof(Contents),
            MessageTemplateResourceName = "Generic_NullableStringLength")]
        public string Description
        {
            get {
                return GetProperty<string>("Description", _description, "");
            }
            set {
                SetProperty<string>("Description", ref _description, value);
            }
        }

        public LocalPolicyInfo Policy
        {
            get { 
                return GetProperty<LocalPolicyInfo>("Policy", _policyInfo, null); 
            }
            // The setter is private: outside code changes the policy through AssignPolicy, and
            // RemovePolicy resets the held object instead.
            private set {
                SetProperty<LocalPolicyInfo>("Policy", ref _policyInfo, value);
            }
        }

        public bool IsExtinct
        {
            get
            {
                return GetProperty<bool>("IsExtinct", _isExtinct, false);
            }
            set
            {
                SetProperty<bool>("IsExtinct", ref _isExtinct, value);
            }
        }

        //Collections

        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.None)]
        public Menus RoleMenu
        {
            get {
                return GetProperty<Menus>("RoleMenu", _roleMenu, null);
            }
        }

        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.None)]
        public MenuOperations RoleMenuOperation
        {
            get {
                return GetProperty<MenuOperations>("RoleMenuOperation", _roleMenuOperation, null);
            }
        }
        #endregion

        #region Other Public Members
        public void AssignPolicy(int policyId)
        {
            // Zero and negative ids are rejected before any lookup.
            Guard.ArgumentMustBePositiveInteger(policyId, "policyId");

            LocalPolicyInfo policyInfo = LocalPolicyInfo.Get(policyId);
            // HasValue false means no policy was found for the id; the localized message is
            // formatted with that id.
            if (!policyInfo.HasValue)
                throw new BLLException(string.Format(AppContext.VeldeBexResourceManager.GetString("Role_InvalidPolicyId"), policyId));
            
            Policy = policyInfo;      
        }

        public void RemovePolicy()
        {
            // Reset changes the existing policy object in place and skips the setter, so
            // PropertyChanged is raised by hand.
            Policy.Reset();
            OnPropertyChanged("Policy");
        }

        public bool Exists(int roleId)
        {
            DataSet data;

            // The id is joined straight into the filter text; only roles that are not extinct
            // count as existing.
            data = _DAL.GetRoles(null, new FilterCriteria("IsExtinct = 0 AND RoleId = " + roleId), null);

            return (data.Tables[0].Rows.Count > 0);
        }

        public RolesDataTable GetRolesInPolicy(int localPolicyId)
        {
            RolesDataTable roles = new RolesDataTable();
            DataSet data;

            // Only non-extinct roles in the policy are copied into the typed table.
            data = _DAL.GetRoles(null, new FilterCriteria("IsExtinct = 0 AND LocalPolicyId = " + localPolicyId), null);
            Utilities.BuildTypedDataTable(roles, data.Tables[0]);

            return roles;
        }

        public bool CanEditRole(string roleName)
        {
            // The SYSTEM user may not edit the SYSTEM role; both sides are upper-cased, so
            // "system" matches too. Every other case falls to the type-level edit rule.
            if (VeldeBex.AppContext.User.Identity.Name.ToUpper() == "SYSTEM"
                && roleName.ToUpper() == "SYSTEM")
                return false;

            return VeldeBex.Security.AuthorizationRules.CanEditObject(typeof(SecurityRoleModel));
        }

        public bool IsSiteUserCentrallyManaged()
        {
            IParentChildDetectionService service = (IParentChildDetectionService)VeldeBex.Unity.Instance.Resolve(typeof (IParentChildDetectionService));
            
            // At the parent site, site users are never treated as centrally managed.
            if (service.IsRunningAtParent())
                return false;

            // Only the first row of the store query is read, and its IsCentrallyManaged value
            // decides the result.
            DataSet ds = _DAL.GetMyStore(new ColumnList("IsCentrallyManaged"), null, null);

            bool isStoreCentrallyManaged = VeldeBex.DBValueToCLRConverter.ToBoolean(ds.Tables[0].Rows[0]["IsCentrallyManaged"]);

            return isStoreCentrallyManaged;
        }
        #endregion

        #region IRootBusinessObject Members

        public int CreatorId
        {
            get { return GetProperty<int>("CreatorId", _creatorId, 0); }
            set
            {
                SetProperty<int>("CreatorId", ref _creatorId, value);
            }
        }
      
        public string CreatorName
        {
            get { return GetProperty<string>("CreatorName", _creatorName, ""); }
            set
            {
                SetProperty<string>("CreatorName", ref _creatorName, value);
            }
        }

        public DateTime CreatedOn
        {
            get { return GetProperty<DateTime>("CreatedOn", _createdOn, DateTime.Now); }
            set
            {
                SetProperty<DateTime>("CreatedOn", ref _createdOn, value);
            }
        }
       
        public int ModifierId
        {
            get { return GetProperty<int>("ModifierId", _modifierId, 0); }
            set
            {
                SetProperty<int>("ModifierId", ref _modifierId, value);
            }
        }


        public string ModifierName
        {
            get { return GetProperty<string>("ModifierName", _modifierName, ""); }
            set
            {
                SetProperty<string>("ModifierName", ref _modifierName, value);
            }
        }

        public DateTime ModifiedOn
        {
            get { return GetProperty<DateTime>("ModifiedOn", _modifiedOn, DateTime.Now); }
            set
            {
                SetProperty<DateTime>("ModifiedOn", ref _modifiedOn, value);
            }
        }
        #endregion

        #region Validation
        /// <summary>
        /// Refuses extinction when the current principal is in a role with this role's name;
        /// otherwise reason stays empty and the result is true.
        /// </summary>
        public bool CanExtinctRole(out string reason)
        {
            reason = "";
            bool canExtinctRole = true;

            //can not extinct own role
            if (Thread.CurrentPrincipal.IsInRole(this.Name))
            {
                reason = VeldeBex.AppContext.VeldeBexResourceManager.GetString("Role_CannotExtinct_OwnRole");
                canExtinctRole = false;
            }

            return canExtinctRole;
        }

        /// <summary>
        /// Runs three checks in order: own role, SYSTEM role, assigned users. The SYSTEM check
        /// returns at once. In the other cases a later reason replaces an earlier one, so a role
        /// that is both the user's own and has users reports the assigned-users reason.
        /// </summary>
        public bool CanDeleteRole(out string reason)
        {
            bool canDeleteRole = true;
            reason = "";

            //can not delete own role
            if (Thread.CurrentPrincipal.IsInRole(this.Name))
            {
                reason = AppContext.VeldeBexResourceManager.GetString("Role_CannotDelete_OwnRole");
                canDeleteRole = false;
            }
          
            //can not delete system role
            if (this.Name.ToUpper() == "SYSTEM")
            {
                reason = AppContext.VeldeBexResourceManager.GetString("Role_CannotDelete_System");
                return false;
            }

            //can not delete role if it is assigned to some users
            DataSet users = _DAL.GetUsersInRole(this.Id, null);
            // Any user row blocks deletion. This query still runs when the own-role check has
            // already refused.
            if (users.Tables[0].Rows.Count > 0)
            {
                reason = AppContext.VeldeBexResourceManager.GetString("Role_CannotDelete_Active");
                canDeleteRole = false;
            }
            return canDeleteRole;
        }

        public bool IsNameUnique(string nameToCheck, int currentId)
        {
            bool isRoleNameUnique = true;

            // Doubles apostrophes so the name can sit inside a quoted filter literal, for example
            // O'Neil becomes O''Neil.
            nameToCheck = nameToCheck.Replace("'", "''");

            DataSet dsUniqueRole;
            // When AppIsCaseSensitive is true, both sides are upper-cased, so "Admin" finds
            // "ADMIN". When it is false, the raw text is compared.
            if (AppContext.AppIsCaseSensitive)
                dsUniqueRole = _DAL.GetRoles(new ColumnList("RoleId", "RoleName"), 
                    new FilterCriteria("UPPER(RoleName) = '" + nameToCheck.ToUpper() + "'"), null);
            else
                dsUniqueRole = _DAL.GetRoles(new ColumnList("RoleId", "RoleName"),
                    new FilterCriteria("RoleName = '" + nameToCheck + "'"), null);

            
            // No match means unique. One match is unique only if it is the role being checked:
            // renaming role 7 finds row 7 and passes, but a new role with id 0 that finds row 7
            // fails. Two or more matches count as not unique.
            if (dsUniqueRole.Tables[0].Rows.Count == 0)
                isRoleNameUnique = true;
            else if (dsUniqueRole.Tables[0].Rows.Count > 1)    //this should never happen
                isRoleNameUnique = false;
            else if (dsUniqueRole.Tables[0].Rows.Count == 1)
            {
                if (currentId != DBValueToCLRConverter.ToInt(dsUniqueRole.Tables[0].Rows[0]["RoleId"], 0))
                    isRoleNameUnique = false;
                else
                    isRoleNameUnique = true;
            } 
            else
                isRoleNameUnique = false;  //this should never happen

            return isRoleNameUnique;
        }
        #endregion

        #region Authorization

        protected override void AddMemberAuthorizationRulesForType()
        {
            // The Selected column of each table is made editable for roles that hold either the
            // create right or the edit right for this module, with one call per right.
            IModuleRightsReader rightsReader = (IModuleRightsReader)VeldeBex.Unity.Instance.Resolve(typeof(IModuleRightsReader));
            
            AuthorizationRules.AllowEditColumn("RoleMenu",
               RoleMenu.SelectedColumn.ColumnName, 
               rightsReader.GetCreateAllowedRoles(ModuleShortCode).ToArray());

            AuthorizationRules.AllowEditColumn("RoleMenu",
               RoleMenu.SelectedColumn.ColumnName,
               rightsReader.GetEditAllowedRoles(ModuleShortCode).ToArray());

            AuthorizationRules.AllowEditColumn("RoleMenuOperation",
               RoleMenuOperation.SelectedColumn.ColumnName,
               rightsReader.GetCreateAllowedRoles(ModuleShortCode).ToArray());

            AuthorizationRules.AllowEditColumn("RoleMenuOperation",
               RoleMenuOperation.SelectedColumn.ColumnName,
               rightsReader.GetEditAllowedRoles(ModuleShortCode).ToArray());
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {
            // New roles skip these checks. An existing SYSTEM role, or a role the current user
            // belongs to, becomes read-only with a localized reason. The central-management check
            // below applies to every instance.
            if (!IsNew)
            {
                if (Name.ToUpper() == "SYSTEM")
                    AuthorizationRules.InstanceMarkReadOnly(VeldeBex.AppContext.VeldeBexResourceManager.GetString("Role_CannotEdit_System"));

                if (Thread.CurrentPrincipal.IsInRole(Name))
                {
                    AuthorizationRules.InstanceMarkReadOnly(VeldeBex.AppContext.VeldeBexResourceManager.GetString("Role_CannotEdit_OwnRole"));
                }
            }

            //At store, if site user is centrally managed, then role must be read only.
            if (_isSiteUserCentrallyManaged)
                AuthorizationRules.InstanceMarkReadOnly("Centrally Managed role data can not be modified at store level.");
        }

        /// <summary>
        /// Grants create, get, edit and delete on the type to the role lists the rights reader
        /// returns for this module code.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader rightsReader = (IModuleRightsReader)VeldeBex.Unity.Instance.Resolve(typeof(IModuleRightsReader));

            List<string> allowed = rightsReader.GetCreateAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowCreate(typeof(SecurityRoleModel), allowed.ToArray());

            allowed = rightsReader.GetGetAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowGet(typeof(SecurityRoleModel), allowed.ToArray());

            allowed = rightsReader.GetEditAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowEdit(typeof(SecurityRoleModel), allowed.ToArray());

            allowed = rightsReader.GetDeleteAllowedRoles(ModuleShortCode);
            VeldeBex.Security.AuthorizationRules.AllowDelete(typeof(SecurityRoleModel), allowed.ToArray());
        }
        #endregion
        
        #region Overridden methods
        protected override void New_Data()
        {
            // The filter "1 = 2" matches no row, so Get_Data receives an empty role table with its
            // schema and then adds a blank row for the new role.
            this.Get_Data(new FilterCriteria("1 = 2"));
        }

        protected override void Get_Data(FilterCriteria criteria)
        {
            DataSet roleDs;
            DataSet roleMenuDs;
            DataSet roleMenuOperationDs;
            DataSet assignedMenuDs;
            DataSet assignedMenuOperationDs;
            int roleId;

            roleDs = _DAL.GetRoles(null, criteria, null);

            // A new role gets one empty row so Load can read it, and uses id 0 for the
            // assigned-menu queries.
            if (IsNew)
            {
                DataRow newRow = roleDs.Tables[0].NewRow();
                roleDs.Tables[0].Rows.Add(newRow);
                roleId = 0;
            }
            else
            {
                // Takes the first row's RoleId, or 0 when it is null.
                roleId = DBValueToCLRConverter.ToInt(roleDs.Tables[0].Rows[0]["RoleId"], 0);
            }

            // All menus and operations are loaded, and the assigned ones are then marked Selected.
            // This way the role's tables list every option, not only the granted ones.
            roleMenuDs = _DAL.GetAllMenusWithSelection();
            roleMenuOperationDs = _DAL.GetAllMenuOperationsWithSelection();

            assignedMenuDs = _DAL.GetAssignedMenus(roleId);
            assignedMenuOperationDs = _DAL.GetAssignedMenuOperations(roleId);

            MarkAssignedMenus(assignedMenuDs, roleMenuDs);
            MarkAssignedMenuOperations(assignedMenuOperationDs, roleMenuOperationDs);

            // Load reads row 0 of the role table, which both branches above guarantee exists.
            Load(roleDs, roleMenuDs, roleMenuOperationDs);
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            DataSet roleInfo;
            roleInfo = _DAL.GetRoles(columns, criteria, sortOrder);

            return roleInfo;
        }

        protected override void Delete_Data(FilterCriteria criteria)
        {
            // Reloads the role by the delete criteria so that CanDeleteRole checks that role's
            // current name and id. A refusal throws its reason as a BLLException before anything
            // is deleted.
            Get_Data(criteria);
            string reason;
            if (!CanDeleteRole(out reason))
                throw new VeldeBex.Core.BLLException(reason);

            _DAL.Delete(this.Id);
        }

        protected override void Save_Data()
        {
            {
                int roleId;
                // These copies keep only the rows whose Selected value is set, so the data layer
                // receives just the granted menus and operations.
                Menus roleMenuSelected = GetCopyOfSelectedMenus();
                MenuOperations roleMenuOperationsSelected = GetCopyOfSelectedMenuOperations();
                int? localPolicyId = null;

                // With no policy assigned, null is sent as the policy id.
                if (Policy.HasValue)
                    localPolicyId = Policy.PolicyId;
                
                roleId = _DAL.Save(Id, Name, Description, 
                                    localPolicyId,
                                    IsExtinct,
                                    roleMenuSelected, roleMenuOperationsSelected,
                                    CreatorId, CreatedOn, ModifierId, ModifiedOn, _timestamp);

                // Only a new role takes the id returned by Save, and PropertyChanged is raised for
                // Id because the field is set directly.
                if (IsNew)
                {
                    _id = roleId;
                    OnPropertyChanged("Id");
                }
            }
        }
       

        /// <summary>
        /// Writes fields directly rather than through the property setters. For a new role the
        /// creator and modifier fields keep their defaults.
        /// </summary>
        private void Load(DataSet role, DataSet roleMenu, DataSet roleMenuOperation)
        {
            DataRow rsRole = role.Tables[0].Rows[0];
            _id = DBValueToCLRConverter.ToInt(rsRole["RoleId"], 0);
            _name = DBValueToCLRConverter.ToString(rsRole["RoleName"], "");
            _description = DBValueToCLRConverter.ToString(rsRole["Description"], "");
            _isExtinct = DBValueToCLRConverter.ToBoolean(rsRole["IsExtinct"]);
            _timestamp = DBValueToCLRConverter.ToInt64(rsRole["DataVersion"], 0L);
            _policyInfo = LocalPolicyInfo.Get(DBValueToCLRConverter.ToInt(rsRole["LocalPolicyId"], 0));
            
            if(!IsNew)
            {
                _creatorId = DBValueToCLRConverter.ToInt(rsRole["CreatedById"], 0);
                _creatorName = DBValueToCLRConverter.ToString(rsRole["CreatedBy"], "");
                _createdOn = DBValueToCLRConverter.ToDateTime(rsRole["CreatedOn"], DateTime.Now);
            }
            
            if (!IsNew)
            {
                _modifierId = DBValueToCLRConverter.ToInt(rsRole["LastModifiedById"], 0);
                _modifierName = DBValueToCLRConverter.ToString(rsRole["LastModifiedBy"], "");
                _modifiedOn = DBValueToCLRConverter.ToDateTime(rsRole["LastModifiedOn"], DateTime.Now);
            }
            
            // Fills the typed tables from the marked DataSets built in Get_Data.
            Utilities.BuildTypedDataTable(_roleMenu, roleMenu.Tables[0]);
            Utilities.BuildTypedDataTable(_roleMenuOperation, roleMenuOperation.Tables[0]);
        }

        /// <summary>
        /// For each assigned MenuId, the first matching row in the full list gets Selected set to
        /// true, converted to that column's type. Assigned ids missing from the list are skipped.
        /// </summary>
        private void MarkAssignedMenus(DataSet assignedMenu, DataSet menuDatasetToMark)
        {
            int menuId = 0;

            foreach (DataRow drow in assignedMenu.Tables[0].Rows)
            {
                menuId = DBValueToCLRConverter.ToInt(drow["MenuId"], 0);
                DataRow[] drEdit = menuDatasetToMark.Tables[0].Select("MenuId = " + menuId);
                if (drEdit.Length > 0)
                    drEdit[0]["Selected"] = CLRToDBValueConverter.ConvertBool(true, menuDatasetToMark.Tables[0].Columns["Selected"]);
            }
        }

        private void MarkAssignedMenuOperations(DataSet assignedMenuOperation, DataSet menuOperationDatasetToMark)
        {
            int menuId = 0; int appOperationId = 0;
            foreach (DataRow drow in assignedMenuOperation.Tables[0].Rows)
            {
                menuId = DBValueToCLRConverter.ToInt(drow["MenuId"], 0);
                appOperationId = DBValueToCLRConverter.ToInt(drow["AppOperationId"], 0);
                // Finds the row matching both MenuId and AppOperationId; the rest works as in
                // MarkAssignedMenus.
                DataRow[] drEdit = menuOperationDatasetToMark.Tables[0].Select("MenuId = " + menuId + "AND AppOperationId = " + appOperationId);
                if (drEdit.Length > 0)
                    drEdit[0]["Selected"] = CLRToDBValueConverter.ConvertBool(true, menuOperationDatasetToMark.Tables[0].Columns["Selected"]);
            }
        }

        /// <summary>
        /// AcceptChanges on the live table first makes every copied row Unchanged, so Delete only
        /// marks rows. The final AcceptChanges then removes them. A null Selected counts as 0.
        /// Example: Selected values 1, 0, 1 leave a copy of two rows.
        /// </summary>
        private Menus GetCopyOfSelectedMenus()
        {
            _roleMenu.AcceptChanges();
            Menus newRoleMenus = (Menus)_roleMenu.Copy();

            int rowCount = newRoleMenus.Rows.Count;
            for (int rowIndex = rowCount - 1; rowIndex >= 0; rowIndex--)
            {
                if (DBValueToCLRConverter.ToInt(newRoleMenus.Rows[rowIndex]["Selected"], 0) == 0)
                    newRoleMenus.Rows[rowIndex].Delete();
            }
            newRoleMenus.AcceptChanges();

            return newRoleMenus;
        }

        private MenuOperations GetCopyOfSelectedMenuOperations()
        {
            // Same steps as GetCopyOfSelectedMenus, applied to the menu operation table.
            _roleMenuOperation.AcceptChanges();
            MenuOperations newRoleMenuOperations = (MenuOperations)_roleMenuOperation.Copy();
            int rowCount = newRoleMenuOperations.Rows.Count;
            for (int rowIndex = rowCount - 1; rowIndex >= 0; rowIndex--)
            {
                if (DBValueToCLRConverter.ToInt(newRoleMenuOperations.Rows[rowIndex]["Selected"], 0) == 0)
                    newRoleMenuOperations.Rows[rowIndex].Delete();
            }
            newRoleMenuOperations.AcceptChanges();

            return newRoleMenuOperations;
        }
        #endregion
    }
}
