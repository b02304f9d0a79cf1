/*
 * Presents a list of security roles: it loads rows through ISecurityRole using the "RoleList" list
 * configuration, tags each column with display metadata, and exposes the table through a
 * BindingSource whose current row sets the selected role id and name. Add and Edit open a
 * SecurityRole view in the root window region, while Delete removes the role through the business
 * object and raises SecurityRoleDeleted, which the constructor registers with the application
 * event broker as a publisher. Broker notifications for added, updated and deleted roles patch the
 * already loaded table in place by RoleId. The constructor must run BindToDomainModels before List
 * is first read, because PrepareList depends on listConfig; OnDispose undoes every broker
 * registration and then disposes the role model.
 */
namespace VeldeBex.Security.UI.WinForm.Presentation
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using VeldeBex.Core;
    using VeldeBex.EventBroker;
    using VeldeBex.Lists.Business;
    using VeldeBex.Security.Business;
    using Microsoft.Practices.Unity;
    using Types.Lists;
    using Types.Security;
    using ExtendedColumnProperties = VeldeBex.ExtendedColumnProperties;
    using ExtendedTableProperties = VeldeBex.ExtendedTableProperties;
    using Utilities = VeldeBex.Utilities;
    using VeldeBex.Windows.Forms;
    using VeldeBex.Windows.Forms.Composite;

    public class SecurityRoleListPresentation : PresentationModelBase
    {
        /// <summary>
        /// Raised by Delete with the deleted RoleId as the event data.
        /// </summary>
        public event EventHandler<GlobalEventArgs> SecurityRoleDeleted;

        public SecurityRoleListPresentation(ISecurityRole roleModel)
        {
            _roleModel = roleModel;
            DisplayName = "Security Roles";
            // Read once at construction; Add and Delete check only this cached value.
            _IsSiteUserCentrallyManaged = _roleModel.IsSiteUserCentrallyManaged();
            _roleListBindingSource = new BindingSource();
            // Hooked before any data source is set, so the first current row that appears when
            // PrepareList assigns the table also sets the selected id and name.
            _roleListBindingSource.CurrentChanged += _roleListBindingSource_CurrentChanged;
            ApplicationEventBroker.Instance.RegisterSubscriber("SecurityRoleAdded", HandleSecurityRoleAdded);
            ApplicationEventBroker.Instance.RegisterSubscriber("SecurityRoleUpdated", HandleSecurityRoleUpdated);
            ApplicationEventBroker.Instance.RegisterSubscriber("SecurityRoleDeleted", HandleSecurityRoleDeleted);

            ApplicationEventBroker.Instance.RegisterPublisher("SecurityRoleDeleted", this, "SecurityRoleDeleted");

            // Loads listConfig, which PrepareList needs when List is first read.
            BindToDomainModels();
        }
        protected override void OnDispose()
        {
            _roleListBindingSource.CurrentChanged -= _roleListBindingSource_CurrentChanged;
            _roleListBindingSource = null;
            ApplicationEventBroker.Instance.UnregisterSubscriber("SecurityRoleAdded", HandleSecurityRoleAdded);
            ApplicationEventBroker.Instance.UnregisterSubscriber("SecurityRoleUpdated", HandleSecurityRoleUpdated);
            ApplicationEventBroker.Instance.UnregisterSubscriber("SecurityRoleDeleted", HandleSecurityRoleDeleted);

            ApplicationEventBroker.Instance.UnregisterPublisher("SecurityRoleDeleted", this, "SecurityRoleDeleted");

            // Runs after the broker registrations are removed, so no broker handler can reach
            // _roleModel once it has been disposed and set to null.
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public BindingSource List
        {
            get
            {
                // Loads lazily: the first read fetches the rows and raises OnDataBindingChanged.
                // Later reads return the same binding source, which changes afterwards only
                // through the broker handlers.
                if (_roleList == null)
                {
                    PrepareList();
                    OnDataBindingChanged();
                }
                return _roleListBindingSource;
            }
        }

        public int SelectedRoleId { get { return _selectedRoleId; } }

        public override bool IsDirty
        {
            get
            {
                // The list holds no edits of its own, so it never reports unsaved changes; the
                // setter still forwards to the base.
                return false;
            }
            protected set
            {
                base.IsDirty = value;
            }
        }

        public void Add()
        {
            if (_IsSiteUserCentrallyManaged)
            {
                WindowsHelper.ShowMessage("Site users are centrally managed by Head office. Cannot add any user.", MessageBoxIcon.Error);
                return;
            }

            // Null criteria means the SecurityRole view starts with no existing role loaded.
            UserAction action = new UserAction(UserActions.Add, null);
            ViewPart viewModel = Unity.Instance.Resolve<SecurityRole>(
                                                                    new ParameterOverride("action", action));
            // The view is registered and shown under the key "AppUserView" in the root window
            // region.
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(viewModel, "AppUserView");

            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("AppUserView");
        }

        public void Edit()
        {

            // A selected id of 0 means no row, so nothing opens. For RoleId 7 the filter is
            // "RoleId = 7" and the view opens in View mode.
            if (_selectedRoleId > 0)
            {
                FilterCriteria criteria = new FilterCriteria("RoleId = " + _selectedRoleId);

                UserAction action = new UserAction(UserActions.View, criteria);
                ViewPart viewModel = Unity.Instance.Resolve<SecurityRole>(
                                                                        new ParameterOverride("action", action));
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(viewModel, "AppUserView");

                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("AppUserView");
            }
        }
        public void Delete()
        {
            if (_IsSiteUserCentrallyManaged)
            {
                WindowsHelper.ShowMessage("Site users are centrally managed by Head office. Cannot delete any user.", MessageBoxIcon.Error);
                return;
            }

            // Short-circuit: the confirmation prompt appears only when a row is selected.
            if (_selectedRoleId > 0
                && WindowsHelper.ConfirmDelete())
            {
                FilterCriteria criteria = new FilterCriteria("RoleId = " + _selectedRoleId);
                ((IRootBusinessObject)_roleModel).Delete(criteria);
                OnSecurityRoleDeleted(this, new GlobalEventArgs(_selectedRoleId));
            }
        }

        public bool AddEnabled
        {
            // Depends only on authorization rules. The central-management check happens inside Add
            // itself.
            get { return AuthorizationRules.CanCreateObject(typeof(SecurityRoleModel)); }
        }

        public string EditButtonText
        {
            // The getter recomputes the text from the selected name and ignores _editButtonText.
            // The setter stores the value and raises PropertyChanged so that bindings read the
            // getter again.
            get { return (_roleModel.CanEditRole(_selectedRoleName)) ? "&Edit" : "&View"; }
            set
            {
                _editButtonText = value;
                OnPropertyChanged("EditButtonText");
            }
        }

        public bool DeleteEnabled
        {
            get { return AuthorizationRules.CanDeleteObject(typeof(SecurityRoleModel)); }
        }

        protected override void BindToDomainModels()
        {
            if (_roleModel == null)
                return;
            // The configuration supplies the columns, criteria, sort order, captions, formats and
            // widths that PrepareList uses.
            listConfig = BusinessListConfigReader.GetListConfiguration("RoleList");
        }

        protected override void UnbindFromDomainModels()
        {
            if (_roleModel == null)
                return;
            // The presentation owns the role model and disposes it here.
            _roleModel.Dispose();
            _roleModel = null;
        }

        private void _roleListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_roleListBindingSource.Current != null)
            {
                DataRow row = ((DataRowView)_roleListBindingSource.Current).Row;
                // Null database values turn into 0 and "", which Edit and Delete treat as having
                // no selection.
                _selectedRoleId = DBValueToCLRConverter.ToInt(row["RoleId"], 0);
                _selectedRoleName = DBValueToCLRConverter.ToString(row["RoleName"], "");
            }
            else
            {
                _selectedRoleId = 0;
                _selectedRoleName = "";
            }
            // The assignment is made to raise the EditButtonText change notification.
            EditButtonText = (_roleModel.CanEditRole(_selectedRoleName)) ? "&Edit" : "&View";
            OnPropertyChanged("SelectedRoleId");
        }

        private void HandleSecurityRoleAdded(object sender, GlobalEventArgs e)
        {
            int roleId;
            // Ignored until List has loaded the table. The event data is parsed through ToString,
            // so a value that is not an integer is skipped.
            if (_roleList != null && int.TryParse(e.EventData.ToString(), out roleId))
            {
                FilterCriteria criteria = new FilterCriteria("RoleId = " + roleId);
                DataSet newRole = _roleModel.GetList(listConfig.Columns, criteria, null);
                // Because PrepareList sets RoleId as the primary key, Merge updates an existing
                // row with the same RoleId and appends the row otherwise.
                _roleList.Tables[0].Merge(newRole.Tables[0]);
            }
        }

        private void HandleSecurityRoleUpdated(object sender, GlobalEventArgs e)
        {
            int roleId;
            if (_roleList != null && int.TryParse(e.EventData.ToString(), out roleId))
            {
                FilterCriteria criteria = new FilterCriteria("RoleId = " + roleId);
                DataSet newRole = _roleModel.GetList(listConfig.Columns, criteria, null);
                // The same fetch and merge as for an added role: the changed row replaces its
                // earlier values by RoleId.
                _roleList.Tables[0].Merge(newRole.Tables[0]);
            }
        }

        private void HandleSecurityRoleDeleted(object sender, GlobalEventArgs e)
        {
            int roleId;
            if (_roleList != null && int.TryParse(e.EventData.ToString(), out roleId))
            {
                // RoleId is the primary key, so at most one row matches; when nothing matches, the
                // table is left as it is.
                DataRow[] rolesToDelete = _roleList.Tables[0].Select("RoleId = " + roleId);
                if (rolesToDelete.Length > 0)
                    _roleList.Tables[0].Rows.Remove(rolesToDelete[0]);
            }
        }

        private void OnSecurityRoleDeleted(object sender, GlobalEventArgs e)
        {
            // A null check guards against raising the event when there are no listeners.
            if (SecurityRoleDeleted != null)
                SecurityRoleDeleted(sender, e);
        }

        private void PrepareList()
        {
            // The configured criteria and sort order decide which roles appear and in what order.
            _roleList = _roleModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);

            //Add extended properties to columns data. 
            foreach (DataColumn col in _roleList.Tables[0].Columns)
            {
                // Each column gets its caption, format, optional checkbox flag and width from the
                // configuration, stored as extended properties for the list view to read.
                Utilities.AddColumnProperty(col, ExtendedColumnProperties.Caption, listConfig.GetCaption(col.ColumnName));
                Utilities.AddColumnProperty(col, ExtendedColumnProperties.Format, listConfig.GetFormat(col.ColumnName));
                if (listConfig.IsCheckboxFormat(col.ColumnName))
                    Utilities.AddColumnProperty(col, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(col, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(col.ColumnName));
            }

            // Table-level properties mark the list as read-only and set its filter style.
            Utilities.AddTableProperty(_roleList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            Utilities.AddTableProperty(_roleList.Tables[0], ExtendedTableProperties.ReadOnly, true);
            // The primary key is needed for the Merge and Select calls in the broker handlers.
            Utilities.SetPrimaryKey(_roleList.Tables[0], "RoleId");
            // Assigned last, so bound controls see the table with all of its metadata already in
            // place.
            _roleListBindingSource.DataSource = _roleList.Tables[0];

        }
        private ISecurityRole _roleModel;
        private DataSet _roleList;
        private BindingSource _roleListBindingSource;
        private int _selectedRoleId;
        private string _selectedRoleName;
        private string _editButtonText;
        private ConfiguredList listConfig;
        private bool _IsSiteUserCentrallyManaged;
    }
}
