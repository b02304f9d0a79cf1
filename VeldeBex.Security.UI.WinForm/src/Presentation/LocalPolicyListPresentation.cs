/*
 * Backs a read-only list screen of local policies. The constructor chooses the title, captures
 * whether site users are centrally managed, hooks selection tracking and registers with the event
 * broker. BindToDomainModels then loads the list configuration, which must exist before the list
 * is first read. The List getter fills the data set lazily and binds it. Selection changes feed
 * _selectedLocalPolicyId, which Edit and Delete use. Broker messages merge or remove single rows
 * so the grid stays current without a full reload, and OnDispose undoes each registration and
 * disposes the model.
 */
using System;
using System.Windows.Forms;
using System.Data;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Core;
using VeldeBex.Types.Security;
using VeldeBex.Types.Lists;
using VeldeBex.Lists.Business;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using VeldeBex.Security;

namespace VeldeBex.Security.UI.WinForm.Presentation
{
	public class LocalPolicyListPresentation: PresentationModelBase
	{
		// domain model
		private ILocalPolicy _localPolicyModel = null;

		private DataSet _localPolicyList = null;
		private BindingSource _localPolicyListBindingSource = null;
		
		/// <summary>
		/// Zero means no row is selected; Edit and Delete return early while the id is zero or
		/// less.
		/// </summary>
		private int _selectedLocalPolicyId = 0;
		
		/// <summary>
		/// Set in BindToDomainModels from the "LocalPolicyList" configuration; supplies columns,
		/// criteria, sort order, captions, formats and widths to PrepareList and the row refetch
		/// handlers.
		/// </summary>
		private ConfiguredList listConfig;

		/// <summary>
		/// Read once at construction, so later changes are not seen; Add and Delete check it, Edit
		/// does not.
		/// </summary>
		private bool _IsSiteUserCentrallyManaged;

		/// <summary>
		/// Raised by Delete with the deleted id. The constructor registers it with the broker under
		/// the same message name that HandleLocalPolicyDeleted subscribes to, so Delete itself
		/// never touches the rows.
		/// </summary>
		public event EventHandler<GlobalEventArgs> LocalPolicyDeleted;
		
		public LocalPolicyListPresentation(ILocalPolicy localPolicyModel) : base()
		{
			this._localPolicyModel = localPolicyModel;

			// The parent/child check only affects the screen title.
			var serviceParentChild = Unity.Instance.Resolve<IParentChildDetectionService>();
            if (serviceParentChild.IsRunningAtParent())
				this.DisplayName = "Site Policies";
			else
				this.DisplayName = "Role Policies";

			_IsSiteUserCentrallyManaged = _localPolicyModel.IsSiteUserCentrallyManaged();

			_localPolicyListBindingSource = new BindingSource();
			// Hooked before any data source is set, so the first current row produced by
			// PrepareList already updates the selected id.
			_localPolicyListBindingSource.CurrentChanged += new EventHandler(_localPolicyListBindingSource_CurrentChanged);

			// subscribe for event messages
			ApplicationEventBroker.Instance.RegisterSubscriber("LocalPolicyAdded", HandleLocalPolicyAdded);
			ApplicationEventBroker.Instance.RegisterSubscriber("LocalPolicyUpdated", HandleLocalPolicyUpdated);
			ApplicationEventBroker.Instance.RegisterSubscriber("LocalPolicyDeleted", HandleLocalPolicyDeleted);
			ApplicationEventBroker.Instance.RegisterPublisher("LocalPolicyDeleted", this, "LocalPolicyDeleted");
			
			// Must run before List is read, because PrepareList dereferences listConfig.
			BindToDomainModels();
		}

		protected override void OnDispose()
		{
			// Removing a fresh delegate works because delegates compare equal by target and
			// method.
			_localPolicyListBindingSource.CurrentChanged -= new EventHandler(_localPolicyListBindingSource_CurrentChanged);
			_localPolicyListBindingSource = null;

			// unsubscribe for event messages
			ApplicationEventBroker.Instance.UnregisterSubscriber("LocalPolicyAdded", HandleLocalPolicyAdded);
			ApplicationEventBroker.Instance.UnregisterSubscriber("LocalPolicyUpdated", HandleLocalPolicyUpdated);
			ApplicationEventBroker.Instance.UnregisterSubscriber("LocalPolicyDeleted", HandleLocalPolicyDeleted);
			ApplicationEventBroker.Instance.UnregisterPublisher("LocalPolicyDeleted", this, "LocalPolicyDeleted");

			// Disposes the model and nulls it; nothing may call the model after this.
			this.UnbindFromDomainModels();
			base.OnDispose();
		}
		
		public BindingSource List 
		{ 
			get 
			{ 
				// The list is loaded lazily on first read. Policy events that arrive before this
				// find _localPolicyList still null; the added and updated handlers skip them,
				// since the later load reads the current list.
				if (_localPolicyList == null)
				{
					this.PrepareList();
					this.OnDataBindingChanged();
				}
				return _localPolicyListBindingSource; 
			} 
		}

		public int SelectedLocalPolicyId
		{
			get { return _selectedLocalPolicyId; }
		}

		// we override this property to avoid the warring message to 
		// do with IsDirty since we do not dirty for read only screens
		public override bool IsDirty 
		{
			get { return false; }
			protected set 
			{ 
				// The setter still passes the value to the base class, but the getter above
				// ignores it and always reports false.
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
			
			// A New action carries no criteria; the view receives it through the "action"
			// constructor parameter override.
			UserAction userAction = new UserAction(UserActions.New, null);
			ViewPart view = Unity.Instance.Resolve<LocalPolicy>(new ParameterOverride("action", userAction));
			RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(view, "AppUserView");
			RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("AppUserView");
		}

		public void Edit()
		{
			if (_selectedLocalPolicyId <= 0)
				return;

			// Criteria is built as text, e.g. id 42 gives "LocalPolicyId = 42".
			FilterCriteria criteria = new FilterCriteria("LocalPolicyId = " + _selectedLocalPolicyId);
			UserAction userAction = new UserAction(UserActions.Modify, criteria);
			ViewPart view = Unity.Instance.Resolve<LocalPolicy>(new ParameterOverride("action", userAction));
			RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(view, "LocalPolicyView");
			RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("LocalPolicyView");
		}

		public void Delete()
		{
			if (_IsSiteUserCentrallyManaged)
			{
				WindowsHelper.ShowMessage("Site users are centrally managed by Head office. Cannot delete any user.", MessageBoxIcon.Error);
				return;
			}
			
			if (_selectedLocalPolicyId <= 0)
				return;
			
			// Checks run in order: central management, a selection, then user confirmation, before
			// the model delete.
			if (!WindowsHelper.ConfirmDelete())
                return;

            FilterCriteria criteria = new FilterCriteria("LocalPolicyId = " + _selectedLocalPolicyId);
            ((IRootBusinessObject)_localPolicyModel).Delete(criteria);
            
            // The id travels as event data; the handlers recover it with ToString and TryParse.
            OnLocalPolicyDeleted(this, new GlobalEventArgs(_selectedLocalPolicyId));
		}
        
		public bool AddEnabled
		{ 
			// Evaluated on every read, so the button state follows the current authorization
			// rules.
			get	{ return AuthorizationRules.CanCreateObject(typeof(VeldeBex.Security.Business.LocalPolicyModel)); } 
		}

		public string EditButtonText
		{ 
			// Without edit rights the button reads View, though Edit still opens the view with a
			// Modify action.
			get	{ return AuthorizationRules.CanEditObject(typeof(VeldeBex.Security.Business.LocalPolicyModel)) ? "&Edit" : "&View"; } 
		}

		public bool DeleteEnabled
		{ 
			get	{ return AuthorizationRules.CanDeleteObject(typeof(VeldeBex.Security.Business.LocalPolicyModel)); } 
		}
		#region Private Methods and Events

		protected override void BindToDomainModels()
		{
			if (_localPolicyModel == null) return;

			listConfig = VeldeBex.Lists.Business.BusinessListConfigReader.GetListConfiguration("LocalPolicyList");
		}

		protected override void UnbindFromDomainModels()
		{
			if (_localPolicyModel == null) return;

			_localPolicyModel.Dispose();
			_localPolicyModel = null;
		}
		
		private void _localPolicyListBindingSource_CurrentChanged(object sender, EventArgs e)
		{
			if (_localPolicyListBindingSource.Current != null)
			{
				// Current is a DataRowView because the data source is a DataTable.
				DataRow currentRow = ((DataRowView)_localPolicyListBindingSource.Current).Row;
				// A null or DBNull id becomes 0, which reads as no selection.
				_selectedLocalPolicyId = DBValueToCLRConverter.ToInt(currentRow["LocalPolicyId"], 0);
			}
			else
			{
				_selectedLocalPolicyId = 0;
			}
			this.OnPropertyChanged("SelectedSecurityPolicyId");
		}
		
		private void HandleLocalPolicyAdded(object sender, GlobalEventArgs e)
		{
			int LocalPolicyId;
			// E.g. an added id 42 refetches just that row with the configured columns and merges
			// it into the bound table.
			if (_localPolicyList != null && Int32.TryParse(e.EventData.ToString(), out LocalPolicyId))
			{
				FilterCriteria criteria = new FilterCriteria("LocalPolicyId = " + LocalPolicyId);
                DataSet newDataSet = ((IRootBusinessObject)_localPolicyModel).GetList(listConfig.Columns, criteria, null);
				_localPolicyList.Tables[0].Merge(newDataSet.Tables[0]);
			}
		}

		private void HandleLocalPolicyUpdated(object sender, GlobalEventArgs e)
		{
			int LocalPolicyId;
			if (_localPolicyList != null && Int32.TryParse(e.EventData.ToString(), out LocalPolicyId))
			{
				FilterCriteria criteria = new FilterCriteria("LocalPolicyId = " + LocalPolicyId);
                DataSet newDataSet = ((IRootBusinessObject)_localPolicyModel).GetList(listConfig.Columns, criteria, null);
				// Because PrepareList sets LocalPolicyId as primary key, Merge replaces the
				// matching row instead of appending a duplicate.
				_localPolicyList.Tables[0].Merge(newDataSet.Tables[0]);
			}
		}

		private void HandleLocalPolicyDeleted(object sender, GlobalEventArgs e)
		{
			int LocalPolicyId;
			if (Int32.TryParse(e.EventData.ToString(), out LocalPolicyId))
			{
				// With the primary key in place at most one row matches, so removing the first is
				// enough.
				DataRow[] rowToDelete = _localPolicyList.Tables[0].Select("LocalPolicyId = " + LocalPolicyId);
				if (rowToDelete.Length > 0)
					_localPolicyList.Tables[0].Rows.Remove(rowToDelete[0]);
			}
		}

		private void OnLocalPolicyDeleted(object sender, GlobalEventArgs e)
		{
			if (LocalPolicyDeleted != null)
				LocalPolicyDeleted(sender, e);
		}
		
		private void PrepareList()
		{
			// One query using the configured columns, criteria and sort order; its first table is
			// the one shown.
			this._localPolicyList = ((IRootBusinessObject)this._localPolicyModel).GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
		
			foreach (DataColumn column in this._localPolicyList.Tables[0].Columns)
			{
				// Each column gets its display metadata from the list configuration by column
				// name.
				column.AddColumnProperty(ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
				column.AddColumnProperty(ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));
				
				if (listConfig.IsCheckboxFormat(column.ColumnName))
					column.AddColumnProperty(ExtendedColumnProperties.ForceBoolean, true);

				column.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));
			}
		
			this._localPolicyList.Tables[0].AddTableProperty(ExtendedTableProperties.FilterStyle, 'D');
			// Marks the grid read-only, matching IsDirty always returning false.
			this._localPolicyList.Tables[0].AddTableProperty(ExtendedTableProperties.ReadOnly, true);
            // Required for the Merge calls in the added and updated handlers to match existing
            // rows by id.
            Utilities.SetPrimaryKey(this._localPolicyList.Tables[0], "LocalPolicyId");

			// Assigning the data source can move Current, which refreshes the selected id through
			// the CurrentChanged handler.
			this._localPolicyListBindingSource.DataSource = _localPolicyList.Tables[0];
		}
		#endregion
	}
}
