/*
 * Drives the application-user list screen. It loads a configured list of users into a DataSet
 * bound through a BindingSource, tracks the selected row, and opens or deletes users on request.
 * The rows are built lazily by the List getter from the "UserList" configuration loaded at
 * construction, so List must be read before the broker handlers touch the table. Add, update and
 * delete events from the application event broker patch single rows in place rather than
 * reloading. Delete publishes its own AppUserDeleted event, and disposing undoes every
 * registration and disposes the user model.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.EventBroker;
using VeldeBex.Lists;
using VeldeBex.Types.Lists;
using VeldeBex.Lists.Business;

namespace VeldeBex.Security.UI.WinForm.Presentation
{
	public class AppUserListPresentation: PresentationModelBase
	{
		private VeldeBex.Types.Security.IAppUser _userModel;
		private DataSet _userList;
		private BindingSource _userListBindingSource;
		private int _selectedUserId;
		private string _selectedUserName;
		private string _editButtonText;
		private ConfiguredList listConfig;
		/// <summary>
		/// Read once in the constructor. When true, Add and Delete refuse with a message whatever
		/// AddEnabled or DeleteEnabled report.
		/// </summary>
		private bool _IsSiteUserCentrallyManaged;

		public event EventHandler<GlobalEventArgs> AppUserDeleted;

		public AppUserListPresentation(VeldeBex.Types.Security.IAppUser userModel)
		{
			_userModel = userModel;
			this.DisplayName = "Application Users";

			_IsSiteUserCentrallyManaged = _userModel.IsSiteUserCentrallyManaged();

			//register for events
            _userListBindingSource = new BindingSource();
			// Keeps _selectedUserId, _selectedUserName and the edit button caption in step with
			// the bound row.
			_userListBindingSource.CurrentChanged += new EventHandler(_userListBindingSource_CurrentChanged);
			
            ApplicationEventBroker.Instance.RegisterSubscriber("AppUserAdded", new EventHandler<GlobalEventArgs>(this.HandleAppUserAdded));
			ApplicationEventBroker.Instance.RegisterSubscriber("AppUserUpdated", new EventHandler<GlobalEventArgs>(this.HandleAppUserUpdated));
			ApplicationEventBroker.Instance.RegisterSubscriber("AppUserDeleted", new EventHandler<GlobalEventArgs>(this.HandleAppUserDeleted));
			// Exposes this instance's AppUserDeleted event to the broker under the same name it
			// subscribes to above.
			ApplicationEventBroker.Instance.RegisterPublisher("AppUserDeleted", this, "AppUserDeleted");

			// Only loads the list configuration; the rows wait for the first read of List.
			this.BindToDomainModels();
		}
		protected override void OnDispose()
		{
			_userListBindingSource.CurrentChanged -= new EventHandler(_userListBindingSource_CurrentChanged);
			_userListBindingSource = null;

			// Each broker registration from the constructor is undone with the same event name and
			// handler.
			ApplicationEventBroker.Instance.UnregisterSubscriber("AppUserAdded", new EventHandler<GlobalEventArgs>(this.HandleAppUserAdded));
			ApplicationEventBroker.Instance.UnregisterSubscriber("AppUserUpdated", new EventHandler<GlobalEventArgs>(this.HandleAppUserUpdated));
			ApplicationEventBroker.Instance.UnregisterSubscriber("AppUserDeleted", new EventHandler<GlobalEventArgs>(this.HandleAppUserDeleted));
			ApplicationEventBroker.Instance.UnregisterPublisher("AppUserDeleted", this, "AppUserDeleted");

            // Disposes and drops the user model, so no member may use it after this.
            UnbindFromDomainModels();
			base.OnDispose();
		}

		//properties for data binding
		public BindingSource List
		{
			get {
				// Only on the first read does it build and bind the table and signal that bindings
				// must refresh; later reads return the same BindingSource.
				if (_userList == null) {
                    this.PrepareList();
					base.OnDataBindingChanged();
				}
				return _userListBindingSource;
			}
		}

		public int SelectedUserId {
			get { return _selectedUserId; }
		}
		public override bool IsDirty {
			// Dirtiness comes from the wrapped business object, not from the base class.
			get { return ((VeldeBex.Core.IBusinessObject)_userModel).IsDirty; }
			protected set { base.IsDirty = value; }
		}

		//public methods
		public void Add()
		{
            if (_IsSiteUserCentrallyManaged)
            {
                WindowsHelper.ShowMessage("Site users are centrally managed by Head office. Cannot add any user.", MessageBoxIcon.Error);
                return;
            }

            UserAction action = new UserAction(UserActions.Create, null);
            // The AppUser view is resolved through Unity with the action injected as its "action"
            // parameter. It is then added to the root window region under the key "AppUserView"
            // and shown. Edit opens it the same way.
            ViewPart view = (ViewPart)Unity.Instance.Resolve<AppUser>(new ParameterOverride("action", action));
            RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).AddView(view, "AppUserView");
            RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).ShowView("AppUserView");
		}

		public void Edit()
		{
			// Zero or less means no row is selected, as set by the CurrentChanged handler.
			if (_selectedUserId <= 0) return;

            // With selected id 42 this builds the filter "UserId = 42".
            FilterCriteria criteria = new FilterCriteria("UserId = " + _selectedUserId);
            UserAction action = new UserAction(UserActions.Edit, criteria);
            ViewPart view = (ViewPart)Unity.Instance.Resolve<AppUser>(new ParameterOverride("action", action));
            RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).AddView(view, "AppUserView");
            RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).ShowView("AppUserView");
		}

        public void Delete()
		{
            if (_IsSiteUserCentrallyManaged)
            {
                WindowsHelper.ShowMessage("Site users are centrally managed by Head office. Cannot delete any user.", MessageBoxIcon.Error);
                return;
            }

			if (_selectedUserId <= 0) return;
			// Nothing is deleted unless the user confirms.
			if (!WindowsHelper.ConfirmDelete()) return;

            FilterCriteria criteria = new FilterCriteria("UserId = " + _selectedUserId);
			_userModel.Delete(criteria);

			// Raised only after the model delete, carrying the deleted id for broker subscribers.
			OnAppUserDeleted(this, new GlobalEventArgs(_selectedUserId));
		}

		public bool AddEnabled {
			get {
                return AuthorizationRules.CanCreateObject(typeof(VeldeBex.Security.Business.AppUserModel));
			}
		}
		public string EditButtonText {
			// Recomputed from the model on every read. The setter's effect is the change
			// notification, not the stored value.
			get { return (_userModel.CanEditUser(_selectedUserName))? "&Edit": "&View"; }
			set { 
				_editButtonText = value; 
				OnPropertyChanged("EditButtonText");
			}
		}
		public bool DeleteEnabled {
			get {
                return AuthorizationRules.CanDeleteObject(typeof(VeldeBex.Security.Business.AppUserModel));
			}
		}
		
		//data domain management
		protected override void BindToDomainModels()
		{
			if (_userModel == null) return;
            // The columns, criteria, sort order, captions and widths used by PrepareList and the
            // handlers all come from this configuration.
            listConfig = BusinessListConfigReader.GetListConfiguration("UserList");
		}
		protected override void UnbindFromDomainModels()
		{
			if (_userModel == null) return;
			_userModel.Dispose();
			_userModel = null;
		}

		//event handlers
		private void _userListBindingSource_CurrentChanged(object sender, EventArgs e)
		{
			if (_userListBindingSource.Current != null) {
				// UserId and UserName go through the converter with fallbacks 0 and "", so a
				// DBNull id reads as no selection.
				DataRow row = ((DataRowView)_userListBindingSource.Current).Row;
				_selectedUserId = DBValueToCLRConverter.ToInt(row["UserId"] , 0);
                _selectedUserName = DBValueToCLRConverter.ToString(row["UserName"], "");
			} else {
				_selectedUserId = 0;
                _selectedUserName = "";
			}

			// Assigning through the setter raises the EditButtonText change, so the bound button
			// relabels for the new row.
			this.EditButtonText = (_userModel.CanEditUser(_selectedUserName)) ? "&Edit" : "&View";
			OnPropertyChanged("SelectedUserId");
		}

		private void HandleAppUserAdded(object sender, GlobalEventArgs e)
		{
			int userId;
			// Event data that doesn't parse as an integer is ignored.
			if (int.TryParse(e.EventData.ToString(), out userId)) {
				FilterCriteria criteria = new FilterCriteria("UserId = " + userId);
                DataSet dataset = _userModel.GetList(listConfig.Columns, criteria);
				// Only the one user is fetched. Merge matches it to an existing row by the UserId
				// primary key set in PrepareList, or appends it if none matches.
				_userList.Tables[0].Merge(dataset.Tables[0]);
			}
		}
		private void HandleAppUserUpdated(object sender, GlobalEventArgs e)
		{
			int userId;
			if (int.TryParse(e.EventData.ToString(), out userId)) {
				FilterCriteria criteria = new FilterCriteria("UserId = " + userId);
                DataSet dataset = _userModel.GetList(listConfig.Columns, criteria);
				// Same refresh as for an added user: the fetched row overwrites the one with the
				// same UserId.
				_userList.Tables[0].Merge(dataset.Tables[0]);
			}
		}
		private void HandleAppUserDeleted(object sender, GlobalEventArgs e)
		{
			int userId;
			if (int.TryParse(e.EventData.ToString(), out userId)) {
				// "UserId = 42" finds at most one row because UserId is the primary key. If the id
				// is not in the table, nothing changes.
				DataRow[] oldRow = _userList.Tables[0].Select("UserId = " + userId);
				if (oldRow.Length > 0)
					_userList.Tables[0].Rows.Remove(oldRow[0]);
			}
		}
		private void OnAppUserDeleted(object sender, GlobalEventArgs e)
		{
			if (AppUserDeleted != null)
				AppUserDeleted(sender, e);
		}

        private void PrepareList()
        {
            _userList = _userModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            foreach (DataColumn column in _userList.Tables[0].Columns)
            {
                // Each column gets display metadata from the configuration as extended properties:
                // a caption, a format, a forced boolean flag only for checkbox-formatted columns,
                // and a width in percent.
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));
                if (listConfig.IsCheckboxFormat(column.ColumnName))
                    Utilities.AddColumnProperty(column, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));
            }
            DataTable table = _userList.Tables[0];
            Utilities.AddTableProperty(table, ExtendedTableProperties.FilterStyle, 'D');
            Utilities.AddTableProperty(table, ExtendedTableProperties.ReadOnly, true);
            // The primary key is what lets the broker handlers merge and find rows by UserId.
            Utilities.SetPrimaryKey(table, "UserId");
            // Setting the data source last hands bound controls a table whose metadata and key are
            // already in place.
            _userListBindingSource.DataSource = table;
        }

	}
}
