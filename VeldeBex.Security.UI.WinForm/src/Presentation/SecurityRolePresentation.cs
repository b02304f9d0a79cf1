/*
 * Adapts one security role domain object for a WinForms editor. Scalar fields pass straight
 * through to the role, while its menu table and menu-operation table are exposed through two
 * BindingSources. When the current menu row moves, whether by the user or through SelectedMenuId,
 * _selectedMenuId is updated and the operations list is filtered to that menu. The operation and
 * menu methods then flip Selected flags on rows. New, Get and Delete record the last action, which
 * Save uses to choose between the SecurityRoleAdded and SecurityRoleUpdated broker events, and
 * after an add a fresh new role replaces the saved one.
 */
using System;
using System.ComponentModel;
using System.Data;
using VeldeBex.Security.Business;
using VeldeBex.Types.Security;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Lookup;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using Microsoft.Practices.Unity;

namespace VeldeBex.Security.UI.WinForm.Presentation
{
    public class SecurityRolePresentation : Core.PresentationModelBase
    {
        #region Declarations

        /// <summary>
        /// Owned by this model: UnbindFromDomainModels disposes it, and Save replaces it after an
        /// add. It is null after unbinding, and nearly every member dereferences it.
        /// </summary>
        private ISecurityRole _role;
        private System.Windows.Forms.BindingSource _roleMenu;
        private System.Windows.Forms.BindingSource _roleMenuOperation;
        /// <summary>
        /// Menu id of the current role-menu row, kept in step by _roleMenu_CurrentChanged. A value
        /// of 0 or below makes the operation methods and AssignMenu return without acting.
        /// </summary>
        private int _selectedMenuId;
        /// <summary>
        /// Set by New, Get and Delete. While it is still null, Save publishes no event and keeps
        /// the same role.
        /// </summary>
        private Core.UserAction _lastAction = null;

        #endregion

        #region Events

        /// <summary>
        /// Each of the three events is registered with the broker under its own name in the
        /// constructor and unregistered in OnDispose. Each one carries the role Id in
        /// GlobalEventArgs.
        /// </summary>
        public event EventHandler<GlobalEventArgs> SecurityRoleAdded;
        public event EventHandler<GlobalEventArgs> SecurityRoleUpdated;
        public event EventHandler<GlobalEventArgs> SecurityRoleDeleted;

        #endregion

        #region Constructor & Dispose Methods

        /// <summary>
        /// Only _roleMenu gets a CurrentChanged handler; the operation source is driven by the
        /// filter that handler sets. BindToDomainModels runs last, after the sources and broker
        /// registrations exist.
        /// </summary>
        public SecurityRolePresentation(ISecurityRole role)
        {
            _role = role;
            this.DisplayName = "Security Role";
            _roleMenu = new System.Windows.Forms.BindingSource();
            _roleMenu.CurrentChanged += new EventHandler(_roleMenu_CurrentChanged);
            _roleMenuOperation = new System.Windows.Forms.BindingSource();

            ApplicationEventBroker.Instance.RegisterPublisher("SecurityRoleAdded", this, "SecurityRoleAdded");
            ApplicationEventBroker.Instance.RegisterPublisher("SecurityRoleUpdated", this, "SecurityRoleUpdated");
            ApplicationEventBroker.Instance.RegisterPublisher("SecurityRoleDeleted", this, "SecurityRoleDeleted");
            BindToDomainModels();
        }

        /// <summary>
        /// Reverses the constructor, then unbinds, which clears both data sources and disposes the
        /// role.
        /// </summary>
        protected override void OnDispose()
        {
            _roleMenu.CurrentChanged -= new EventHandler(_roleMenu_CurrentChanged);
            
            ApplicationEventBroker.Instance.UnregisterPublisher("SecurityRoleAdded", this, "SecurityRoleAdded");
            ApplicationEventBroker.Instance.UnregisterPublisher("SecurityRoleUpdated", this, "SecurityRoleUpdated");
            ApplicationEventBroker.Instance.UnregisterPublisher("SecurityRoleDeleted", this, "SecurityRoleDeleted");
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #region Public Properties

        public int Id
        {
            get { return _role.Id; }
        }

        [VABPropertyValidationRouter(typeof(SecurityRoleModel), "Name")]
        public string Name
        {
            get { return _role.Name; }
            set { _role.Name = value; }
        }

        [VABPropertyValidationRouter(typeof(SecurityRoleModel), "Description")]
        public string Description
        {
            get { return _role.Description; }
            set { _role.Description = value; }
        }

        public LocalPolicyInfo Policy
        {
            get { return _role.Policy; }
        }

        public bool ExtinctChecked
        {
            get { return _role.IsExtinct; }
            set { _role.IsExtinct = value; }
        }

        /// <summary>
        /// Attaches the role's menu table on first access and returns the same source afterwards.
        /// It returns null while the role has no menu table. Because UnbindFromDomainModels clears
        /// DataSource, the first access after a role swap attaches the new role's table.
        /// </summary>
        public System.Windows.Forms.BindingSource RoleMenu
        {
            get
            {
                if (_roleMenu.DataSource != null)
                    return _roleMenu;
                else if (this._role.RoleMenu != null)
                {
                    _roleMenu.DataSource = _role.RoleMenu;
                    return _roleMenu;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Attaches the operation table lazily in the same way RoleMenu attaches the menu table,
        /// returning null while the role has none.
        /// </summary>
        public System.Windows.Forms.BindingSource RoleMenuOperation
        {
            get
            {
                if (_roleMenuOperation.DataSource != null)
                    return _roleMenuOperation;
                else if (this._role.RoleMenuOperation != null)
                {
                    _roleMenuOperation.DataSource = _role.RoleMenuOperation;
                    return _roleMenuOperation;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Setting a positive id stores it and moves RoleMenu to the row whose MenuId matches. If
        /// that changes the current row, _roleMenu_CurrentChanged re-reads the id and filters the
        /// operations. Example: setting 12 finds the row with MenuId 12, moves there, and the
        /// operations list becomes filtered by "MenuId = 12". Zero or negative values are stored
        /// without moving.
        /// </summary>
        public int SelectedMenuId
        {
            get { return _selectedMenuId; }
            set 
            {
                _selectedMenuId = value;
                if (_selectedMenuId > 0)
                    RoleMenu.Position = RoleMenu.Find("MenuId", _selectedMenuId);
            }
        }

        /// <summary>
        /// Dirtiness comes from the role. The setter affects only the base value, not what this
        /// getter returns.
        /// </summary>
        public override bool IsDirty
        {
            get { return _role.IsDirty; }

            protected set { base.IsDirty = value; }
        }

        public string ReadOnlyReason
        {
            get { return _role.ReadOnlyReason; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Shows the policy lookup for a single selection. If nothing is chosen the role is left
        /// untouched; otherwise the first selected row's LocalPolicyId is assigned, with 0 passed
        /// to ToInt as the fallback.
        /// </summary>
        public void LookupPolicy()
        {
            LookupManager lookupManager = new LookupManager();
            lookupManager.Show(VeldeBexLookups.PolicyLookup, LookupSelectionModes.Single);

            if (lookupManager.GetSelection().Length == 0) return;

            DataRow row = lookupManager.GetSelection()[0];
            _role.AssignPolicy(DBValueToCLRConverter.ToInt(row["LocalPolicyId"], 0));
        }

        public void RemovePolicy()
        {
            _role.RemovePolicy();
        }

        /// <summary>
        /// Records an add, so the next Save publishes SecurityRoleAdded and starts another new
        /// role. It then calls New on the role and refreshes bindings.
        /// </summary>
        public  void New()
        {
            _lastAction = new Core.UserAction(UserActions.Add, null);
            _role.New();
            base.OnDataBindingChanged();
        }

        /// <summary>
        /// Records an edit and loads the role matching the criteria. If the loaded role is
        /// read-only it shows the read-only message with the role's reason, and bindings refresh
        /// either way.
        /// </summary>
        public  void Get(Core.FilterCriteria criteria)
        {
            _lastAction = new Core.UserAction(UserActions.Edit, null);  
            _role.Get(criteria);
            if (_role.IsReadOnly)
                WindowsHelper.ShowReadOnlyInstanceMessage(_role.ReadOnlyReason);
            base.OnDataBindingChanged();
        }

        /// <summary>
        /// Deletes through the role, then publishes SecurityRoleDeleted with this.Id as read after
        /// the delete call returns. Because _lastAction becomes Delete, a following Save would
        /// publish SecurityRoleUpdated, since only Add is singled out there.
        /// </summary>
        public void Delete(Core.FilterCriteria criteria)
        {
            _lastAction = new Core.UserAction(UserActions.Delete, null);
            _role.Delete(criteria);
            OnSecurityRoleDeleted(this, new GlobalEventArgs(this.Id));
        }

        /// <summary>
        /// If _role.Save throws, no event is published and no success message appears. The event Id
        /// is read from the saved role before any replacement happens.
        /// </summary>
        public void Save()
        {
            // Save and commit business layer.
            _role.Save();

            // Publish events first.
            if (_lastAction != null)
            {
                // Any recorded action other than Add, including Delete, publishes
                // SecurityRoleUpdated.
                if (_lastAction.Action == UserActions.Add)
                    OnSecurityRoleAdded(this, new GlobalEventArgs(this.Id));
                else
                    OnSecurityRoleUpdated(this, new GlobalEventArgs(this.Id));
            }

            WindowsHelper.ShowSaveSuccessful();

            // If this was "Add", create a new instance so that
            // user can continue saving without having to cancel again.
            if (_lastAction != null)
            {
                if (_lastAction.Action == UserActions.Add)
                {
                    this.UnbindFromDomainModels();
                    // The new role's tables attach lazily through RoleMenu and RoleMenuOperation,
                    // because unbinding cleared both sources. _lastAction stays Add, so the next
                    // Save again publishes SecurityRoleAdded and starts yet another role.
                    _role = Unity.Instance.Resolve<ISecurityRole>();
                    _role.New();
                    this.BindToDomainModels();
                    OnDataBindingChanged();
                }
            }
        }

        /// <summary>
        /// Works on _roleMenuOperation.List, which is the filtered view, so only the selected
        /// menu's operations are set to 1. EndEdit then commits the pending row edit. Returns
        /// without change when no menu is selected.
        /// </summary>
        public void SelectAllOperations()
        {
            if (!(_selectedMenuId > 0)) return;

            foreach (DataRowView row in _roleMenuOperation.List)
            {
                row["Selected"] = 1;
            }

            _roleMenuOperation.EndEdit();
        }

        /// <summary>
        /// Mirror of SelectAllOperations, writing 0 to Selected on the filtered operations.
        /// </summary>
        public void RemoveAllOperations()
        {
            if (!(_selectedMenuId > 0)) return;

            foreach (DataRowView row in _roleMenuOperation.List)
            {
                row["Selected"] = 0;
            }

            _roleMenuOperation.EndEdit();
        }

        /// <summary>
        /// Marks the current menu row as selected. The current row must carry the same MenuId as
        /// _selectedMenuId; otherwise a BLLException is thrown before anything is written.
        /// </summary>
        public void AssignMenu()
        {
            if (!(_selectedMenuId > 0)) return;

            DataRow row = ((DataRowView)_roleMenu.Current).Row;

            if (DBValueToCLRConverter.ToInt(row["MenuId"], 0) != this._selectedMenuId)
                throw new Core.BLLException("UI and DataSource are out of sync. Please check sync routine.");

            row["Selected"] = 1;
        }

        /// <summary>
        /// The guard checks the argument, but the sync check compares the current row with
        /// _selectedMenuId, not with menuId. The row to clear is then found by DataTable.Select on
        /// the underlying table: menuId 7 builds the expression "MenuId = 7", and only the first
        /// match, if there is one, gets Selected = 0.
        /// </summary>
        public void RemoveMenu(int menuId)
        {
            if (!(menuId > 0)) return;

            DataRow row = ((DataRowView)_roleMenu.Current).Row;

            if (DBValueToCLRConverter.ToInt(row["MenuId"], 0) != this._selectedMenuId)
                throw new Core.BLLException("UI and DataSource are out of sync. Please check sync routine.");

            DataRow[] rows = ((DataRowView)_roleMenu.Current).DataView.Table.Select("MenuId = " + menuId);

            if (rows.Length > 0) rows[0]["Selected"] = 0;
        }

        /// <summary>
        /// False for a role that is still new; otherwise whatever CanExtinctRole reports, with its
        /// reason discarded.
        /// </summary>
        public bool ExtinctEnabled
        {
            get
            {
                string reason;
                return !_role.IsNew && _role.CanExtinctRole(out reason);
                
            }
        }

        /// <summary>
        /// A read-only role can never be saved. Otherwise either the create right or the edit right
        /// for SecurityRoleModel is enough.
        /// </summary>
        public bool SaveEnabled
        {
            get
            {
                if (_role.IsReadOnly)
                    return false;
                else
                    return AuthorizationRules.CanCreateObject(typeof(SecurityRoleModel)) 
                        || AuthorizationRules.CanEditObject(typeof(SecurityRoleModel));
            }
        }
       
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns early when there is no role. Otherwise it subscribes to role changes and
        /// registers this role in the Unity container under "CurrentRoleModelInstance";
        /// ExternallyControlledLifetimeManager leaves disposal to this model, which disposes the
        /// role on unbind. Only the operation table's column metadata is written here, and both
        /// data sources attach lazily through their getters.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_role == null) return;

            _role.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_role_PropertyChanged);
            Unity.Instance.RegisterInstance("CurrentRoleModelInstance", (ISecurityRole)_role, new Microsoft.Practices.Unity.ExternallyControlledLifetimeManager());

            // Set default table column properties
            _role.RoleMenuOperation.MenuIDColumn.ExtendedProperties.Add(ExtendedColumnProperties.Visible, false);
            _role.RoleMenuOperation.AppOperationIDColumn.ExtendedProperties.Add(ExtendedColumnProperties.Visible, false);

            // ExtendedProperties.Add throws on a key that already exists, so these columns must
            // not have been configured before. The operation name is read-only and captioned
            // "Operation", while Selected is an editable boolean captioned "Allow". The widths
            // split 75 + 25 = 100 percent.
            _role.RoleMenuOperation.AppOperationNameColumn.ExtendedProperties.Add(ExtendedColumnProperties.ReadOnly, true);
            _role.RoleMenuOperation.SelectedColumn.ExtendedProperties.Add(ExtendedColumnProperties.ReadOnly, false);
            _role.RoleMenuOperation.SelectedColumn.ExtendedProperties.Add(ExtendedColumnProperties.ForceBoolean, true);

            _role.RoleMenuOperation.AppOperationNameColumn.ExtendedProperties.Add(ExtendedColumnProperties.Caption, "Operation");
            _role.RoleMenuOperation.SelectedColumn.ExtendedProperties.Add(ExtendedColumnProperties.Caption, "Allow");

            _role.RoleMenuOperation.AppOperationNameColumn.ExtendedProperties.Add(ExtendedColumnProperties.WidthInPercentage, 75);
            _role.RoleMenuOperation.SelectedColumn.ExtendedProperties.Add(ExtendedColumnProperties.WidthInPercentage, 25);
        }

        /// <summary>
        /// Detaches the change relay and clears both BindingSource data sources, so the lazy
        /// getters attach the next role's tables. It then disposes the role and drops the
        /// reference. The Unity registration stays until the next bind registers a role under the
        /// same name.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_role == null) return;

            _role.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_role_PropertyChanged);

            _roleMenu.DataSource = null;
            _roleMenuOperation.DataSource = null;

            _role.Dispose();
            _role = null;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Re-raises each role property change under the same name, so bindings on the pass-through
        /// properties refresh.
        /// </summary>
        private void _role_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        #endregion

        #region Event Publishers

        /// <summary>
        /// Each of the three publishers raises its event only when a subscriber exists.
        /// </summary>
        private void OnSecurityRoleAdded(object sender, GlobalEventArgs e)
        {
            if (this.SecurityRoleAdded != null)
                SecurityRoleAdded(sender, e);
        }

        private void OnSecurityRoleUpdated(object sender, GlobalEventArgs e)
        {
            if (this.SecurityRoleUpdated != null)
                SecurityRoleUpdated(sender, e);
        }

        private void OnSecurityRoleDeleted(object sender, GlobalEventArgs e)
        {
            if (this.SecurityRoleDeleted != null)
                SecurityRoleDeleted(sender, e);
        }

        /// <summary>
        /// Runs whenever the current menu row changes, whether from the grid or through
        /// SelectedMenuId. It stores that row's MenuId and narrows the operation source to it; for
        /// example, MenuId 5 yields the filter "MenuId = 5". With no current row it returns and
        /// keeps the old id and filter.
        /// </summary>
        private void _roleMenu_CurrentChanged(object sender, EventArgs e)
        {
            if (_roleMenu.Current == null) return;

            DataRow currentRow = ((DataRowView)_roleMenu.Current).Row;

            _selectedMenuId = DBValueToCLRConverter.ToInt(currentRow["MenuId"], 0);

            _roleMenuOperation.Filter = "MenuId = " + _selectedMenuId;
            // don't unbind role menu operation; we're FILTERING, not 
            // re-binding, so this is good to go.
        }

        #endregion
    }
}
