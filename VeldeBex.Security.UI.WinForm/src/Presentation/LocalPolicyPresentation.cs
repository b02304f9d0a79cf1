/*
 * Presentation model that sits between a WinForms policy editor and an ILocalPolicy domain object.
 * The constructor creates four BindingSources and hooks their CurrentChanged events, registers the
 * three policy events as broker publishers, and binds to the policy. It also registers a
 * window-modal region for the setting-description view. BindToDomainModels tags the policy's data
 * tables with display metadata and feeds them to the BindingSources. The CurrentChanged handlers
 * cache the PolicySettingCode of the current row, which the Add/Remove methods pass back to the
 * policy. Save raises Added or Updated according to _lastAction, and after an Add it swaps in a
 * fresh policy; OnDispose undoes every registration.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.ComponentModel;

using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;

using C1.Win.C1FlexGrid;
using C1.Win.C1Input;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Types.Security;
using VeldeBex.Security;
using VeldeBex.Windows.Forms;

using VeldeBex.EventBroker;

namespace VeldeBex.Security.UI.WinForm.Presentation
{
	/// <summary>
	/// Owns _policy: UnbindFromDomainModels disposes it, and Save replaces it after an Add, so
	/// nothing outside should keep a reference to the old instance.
	/// </summary>
	public class LocalPolicyPresentation : PresentationModelBase
	{
		/// <summary>
		/// Raised from Save and Delete with the policy Id. The constructor registers each event by
		/// the same name with ApplicationEventBroker, so broker subscribers receive them as well as
		/// direct handlers.
		/// </summary>
		public event EventHandler<GlobalEventArgs> LocalPolicyAdded;
		public event EventHandler<GlobalEventArgs> LocalPolicyUpdated;
		public event EventHandler<GlobalEventArgs> LocalPolicyDeleted;


		/// <summary>
		/// Current domain object; null between UnbindFromDomainModels and the next assignment, so
		/// members that read it must not run in that gap.
		/// </summary>
		private ILocalPolicy _policy;

		/// <summary>
		/// The available lists get tables from GetAvailableUserSettings/GetAvailableSystemSettings;
		/// the selected lists are bound straight to the policy's
		/// SelectedUserSettings/SelectedSystemSettings tables.
		/// </summary>
		private BindingSource _availableUserSettings;
		private BindingSource _availableSystemSettings;
		private BindingSource _selectedUserSettings;
		private BindingSource _selectedSystemSettings;

		/// <summary>
		/// PolicySettingCode of each list's current row, set by the CurrentChanged handlers. They
		/// keep their last value when Current becomes null, because the handlers return early
		/// instead of clearing them.
		/// </summary>
		private string _currentAvailableUserSetting;
		private string _currentAvailableSystemSetting;
		private string _currentSelectedUserSetting;
		private string _currentSelectedSystemSetting;
		private string _currentAvailableUserSettingDescription;
		private string _currentAvailableSystemSettingDescription;
		/// <summary>
		/// Stays null until New, Get or Delete runs; Save reads it to pick the event to raise and
		/// to decide whether to start a fresh policy.
		/// </summary>
		private UserAction _lastAction = null;


		/// <summary>
		/// Host form for the "SettingDescription" region, centred on screen; the description views
		/// are shown inside it.
		/// </summary>
		private Form settingDescription;




		/// <summary>
		/// Order matters: the BindingSources and their handlers must exist before
		/// BindToDomainModels sets their DataSource, so the first current row already fills the
		/// cached codes.
		/// </summary>
		public LocalPolicyPresentation( ILocalPolicy policy ) 
		{
			_policy = policy;
			// The display name depends on the policy's IsRunningAtParent flag; ViewWidth,
			// SystemSettingsTabVisible and the column layout also branch on it.
			if( _policy.IsRunningAtParent )
				base.DisplayName = "Site Policy";
			else
				base.DisplayName = "Role Policy";


			_availableUserSettings = new BindingSource();
			_availableUserSettings.CurrentChanged += new EventHandler( _availableUserSettings_CurrentChanged );

			_selectedUserSettings = new BindingSource();
			_selectedUserSettings.CurrentChanged += new EventHandler( _selectedUserSettings_CurrentChanged );

			_availableSystemSettings = new BindingSource();
			_availableSystemSettings.CurrentChanged += new EventHandler( _availableSystemSettings_CurrentChanged );

			_selectedSystemSettings = new BindingSource();
			_selectedSystemSettings.CurrentChanged += new EventHandler( _selectedSystemSettings_CurrentChanged );

			// Each registration names a broker topic and the event on this object; OnDispose
			// unregisters with exactly the same arguments.
			ApplicationEventBroker.Instance.RegisterPublisher( "LocalPolicyAdded", this, "LocalPolicyAdded" );
			ApplicationEventBroker.Instance.RegisterPublisher( "LocalPolicyUpdated", this, "LocalPolicyUpdated" );
			ApplicationEventBroker.Instance.RegisterPublisher( "LocalPolicyDeleted", this, "LocalPolicyDeleted" );


			BindToDomainModels();







			// Only a host is created here; a view is added to it later by
			// ShowUserSettingDescription or ShowSystemSettingDescription.
			settingDescription = new Form();

			settingDescription.StartPosition = FormStartPosition.CenterScreen;

			// The region name is fixed, and OnDispose unregisters it by that name. The AddBehavior
			// call gives the region window-modal behaviour.
			VeldeBex.Windows.Forms.Composite.RegionManager.Instance.RegisterRegion( "SettingDescription", settingDescription );
			Windows.Forms.Composite.RegionManager.Instance.GetRegion( "SettingDescription" ).AddBehavior( VeldeBex.Windows.Forms.Composite.RegionBehaviorFactory.CreateWindowModalBehavior( true ) );





		}

		/// <summary>
		/// Teardown mirrors the constructor: detach handlers, unregister publishers, dispose the
		/// policy, drop the view and region, then let the base class finish.
		/// </summary>
		protected override void OnDispose()
		{
			// Removing with a newly created delegate works because delegates compare equal when
			// they have the same target and method.
			_availableUserSettings.CurrentChanged -= new EventHandler( _availableUserSettings_CurrentChanged );
			_selectedUserSettings.CurrentChanged -= new EventHandler( _selectedUserSettings_CurrentChanged );
			_availableSystemSettings.CurrentChanged -= new EventHandler( _availableSystemSettings_CurrentChanged );
			_selectedSystemSettings.CurrentChanged -= new EventHandler( _selectedSystemSettings_CurrentChanged );


			ApplicationEventBroker.Instance.UnregisterPublisher( "LocalPolicyAdded", this, "LocalPolicyAdded" );
			ApplicationEventBroker.Instance.UnregisterPublisher( "LocalPolicyUpdated", this, "LocalPolicyUpdated" );
			ApplicationEventBroker.Instance.UnregisterPublisher( "LocalPolicyDeleted", this, "LocalPolicyDeleted" );


			// This disposes _policy and sets it to null, so nothing after this line may touch the
			// policy.
			UnbindFromDomainModels();

			// A view exists only if a description was shown during this instance's life, so the
			// removal is guarded by ContainsView.
			if( Windows.Forms.Composite.RegionManager.Instance.GetRegion( "SettingDescription" ).ContainsView( "SettingDescriptionView" ) )
				Windows.Forms.Composite.RegionManager.Instance.GetRegion( "SettingDescription" ).RemoveView( "SettingDescriptionView" );

			Windows.Forms.Composite.RegionManager.Instance.UnregisterRegion( "SettingDescription" );


			base.OnDispose ();
		}

		/// <summary>
		/// Read through to whatever policy is current; after an Add-save this is the new, unsaved
		/// policy.
		/// </summary>
		public int Id
		{
			get 
			{ 
				return _policy.Id;
			}
		}


		/// <summary>
		/// The attribute routes validation for this property to the Name rule of LocalPolicyModel,
		/// so the UI reports the business model's errors.
		/// </summary>
		[VABPropertyValidationRouter( typeof( VeldeBex.Security.Business.LocalPolicyModel ), "Name" )]
		public string Name
		{
			get { return _policy.Name; }
			set 
			{
				_policy.Name = value;
			}
		}

		[VABPropertyValidationRouter( typeof( VeldeBex.Security.Business.LocalPolicyModel ), "Remarks" )]
		public string Remarks
		{
			get { return _policy.Remarks; }
			set 
			{
				_policy.Remarks = value;
			}
		}

		/// <summary>
		/// The view binds its grids to these sources, and the CurrentChanged handlers track their
		/// current rows.
		/// </summary>
		public BindingSource SelectedUserSettings
		{
			get { return _selectedUserSettings; }
		}

		public BindingSource AvailableUserSettings
		{
			get { return _availableUserSettings; }
		}

		public BindingSource SelectedSystemSettings
		{
			get { return _selectedSystemSettings; }
		}

		public BindingSource AvailableSystemSettings
		{
			get { return _availableSystemSettings; }
		}

		/// <summary>
		/// Returns the cached PolicySettingCode of the current available user row, or "" when that
		/// row's code was a database null.
		/// </summary>
		public string CurrentAvailableUserSettingName
		{
			get { return _currentAvailableUserSetting; }
		}

		/// <summary>
		/// Description of the same row, cached together with the code in
		/// _availableUserSettings_CurrentChanged.
		/// </summary>
		public string CurrentAvailableUserSettingDescription
		{
			get { return _currentAvailableUserSettingDescription; }
		}

		public string CurrentAvailableSystemSettingName
		{
			get { return _currentAvailableSystemSetting; }
		}

		public string CurrentAvailableSystemSettingDescription
		{
			get { return _currentAvailableSystemSettingDescription; }
		}



		#region IPresentation Implementations


		/// <summary>
		/// Read-only property that returns True if the current values in the
		/// PresentationModel instance are different from the original values in
		/// the domain model that this PresentationModel instance represents.
		/// </summary>
		public override bool IsDirty
		{
			// Dirtiness comes only from the policy. The setter writes the base value, which this
			// getter never reads.
			get 
			{
				return _policy.IsDirty;
			}
			protected set
			{
				base.IsDirty = value;
			}
		}


		/// <summary>
		/// Create a new instance of the IBusinessObject.
		/// </summary>
		public void New()
		{
			// Marks the session as an Add, so the next Save raises LocalPolicyAdded and then
			// starts a new blank policy.
			_lastAction = new UserAction( UserActions.Add, null );	

			_policy.New();

			base.OnDataBindingChanged();
		}

		/// <summary>
		/// Get the instance of IBusinessObject represented by the Get criteria.
		/// </summary>
		public void Get( FilterCriteria criteria )
		{
			_lastAction = new UserAction( UserActions.Edit, null );

			_policy.Get( criteria );

			// A read-only policy still loads; the user gets a message, and SaveEnabled reports
			// false.
			if( _policy.IsReadOnly ) Windows.Forms.WindowsHelper.ShowReadOnlyInstanceMessage( _policy.ReadOnlyReason );


			base.OnDataBindingChanged();
		}

 
		/// <summary>
		/// Delete the instance of IBusinessObject represented by the delete criteria.
		/// </summary>
		public void Delete( FilterCriteria criteria )
		{
			_lastAction = new UserAction( UserActions.Delete, null );			

			// The event is raised after the delete, using the Id still held by the policy object.
			_policy.Delete( criteria );

			OnLocalPolicyDeleted( this, new GlobalEventArgs( this.Id ) );
		}

		/// <summary>
		/// Save the IBusinessObject.
		/// </summary>
		public void Save()
		{
			// If Save throws, no event is raised, no success message is shown, and the policy is
			// not swapped.
			_policy.Save();

			// With no prior New/Get/Delete, no event is raised. Any action other than Add,
			// including Delete, raises Updated: Delete followed by Save fires LocalPolicyUpdated.
			if( _lastAction != null )
			{
				if( _lastAction.Action == UserActions.Add )
					OnLocalPolicyAdded( this, new GlobalEventArgs( this.Id ) );
				else // Edit
					OnLocalPolicyUpdated( this, new GlobalEventArgs( this.Id ) );
			}

			Windows.Forms.WindowsHelper.ShowSaveSuccessful();

			if( _lastAction != null )
			{
				// After an Add, the saved policy is disposed and a fresh one is resolved from the
				// container. Rebinding re-registers it as "CurrentLocalPolicyModelInstance".
				// _lastAction stays Add, so the next Save again raises Added and resets.
				if( _lastAction.Action == UserActions.Add ) // comes after a Create Instance
				{
					UnbindFromDomainModels();
					_policy = VeldeBex.Unity.Instance.Resolve<ILocalPolicy>();
					_policy.New();
					BindToDomainModels();

					// Tells the view to rebind, since every table behind the BindingSources has
					// been replaced.
					base.OnDataBindingChanged();
				}
			}
		}


		#endregion

		public void AddUserSetting()
		{
			// Does nothing when no row has been current yet or the row's code was null; the policy
			// receives only a non-empty code.
			if( _currentAvailableUserSetting == null || _currentAvailableUserSetting == "" ) return;

			_policy.AddUserSetting( _currentAvailableUserSetting );
		}

		public void RemoveUserSetting()
		{
			// Uses the cached code of the selected row, which can be stale if the list has since
			// emptied.
			if( _currentSelectedUserSetting == null || _currentSelectedUserSetting == "" ) return;

			_policy.RemoveUserSetting( _currentSelectedUserSetting );
		}

		public void AddSystemSetting()
		{
			if( _currentAvailableSystemSetting == null || _currentAvailableSystemSetting == "" ) return;

			_policy.AddSystemSetting( _currentAvailableSystemSetting );
		}

		public void RemoveSystemSetting()
		{
			if( _currentSelectedSystemSetting == null || _currentSelectedSystemSetting == "" ) return;

			_policy.RemoveSystemSetting( _currentSelectedSystemSetting );
		}

		public void ShowUserSettingDescription()
		{
			// The two Show methods differ only in the one-letter flag passed to the view. The view
			// gets this model, so it can read the CurrentAvailable...Name/Description properties.
			PolicySettingDescription view = new PolicySettingDescription( this, "U" );

			// The view key is fixed; OnDispose looks up the same key to remove it.
			Windows.Forms.Composite.RegionManager.Instance.GetRegion( "SettingDescription" ).AddView( view, "SettingDescriptionView" );
			Windows.Forms.Composite.RegionManager.Instance.GetRegion( "SettingDescription" ).ShowView( "SettingDescriptionView" );
		}

		public void ShowSystemSettingDescription()
		{
			PolicySettingDescription view = new PolicySettingDescription( this, "S" );

			Windows.Forms.Composite.RegionManager.Instance.GetRegion( "SettingDescription" ).AddView( view, "SettingDescriptionView" );
			Windows.Forms.Composite.RegionManager.Instance.GetRegion( "SettingDescription" ).ShowView( "SettingDescriptionView" );
		}

		public bool SaveEnabled
		{
			get 
			{ 
				// A read-only policy disables saving whatever the user's rights are. Otherwise,
				// permission to either create or edit LocalPolicyModel is enough.
				if( _policy.IsReadOnly ) return false;

				return AuthorizationRules.CanCreateObject( typeof( VeldeBex.Security.Business.LocalPolicyModel ) ) || AuthorizationRules.CanEditObject( typeof( VeldeBex.Security.Business.LocalPolicyModel ) ); 
			}
		}

		/// <summary>
		/// The parent layout is wider; it pairs with BindToDomainModels, which shows Can Change
		/// (and, for user settings, Can Delegate) only when running at parent.
		/// </summary>
		public int ViewWidth
		{
			get
			{
				if( _policy.IsRunningAtParent )
					return 985;
				else
					return 855;
			}
		}

		/// <summary>
		/// System settings are shown only at parent, matching the display name "Site Policy".
		/// </summary>
		public bool SystemSettingsTabVisible
		{
			get
			{
				return _policy.IsRunningAtParent;
			}
		}

		#region Events Raiser


		/// <summary>
		/// Returns at once when there is no policy. Otherwise it runs on every rebind, including
		/// the one in Save after an Add.
		/// </summary>
		protected override void BindToDomainModels()
		{
			if( _policy == null ) return;


			// Forwards policy property changes through _policy_PropertyChanged;
			// UnbindFromDomainModels removes this handler before disposing the policy.
			_policy.PropertyChanged += new PropertyChangedEventHandler( _policy_PropertyChanged );


			// Info Needed By UserControls
			VeldeBex.Unity.Instance.RegisterInstance<ILocalPolicy>( "CurrentLocalPolicyModelInstance", _policy, new ExternallyControlledLifetimeManager() );


			// Available tables are fetched fresh on each bind, so the metadata below is applied to
			// new tables every time.
			LocalPolicyCollections.AvailableSettingsDataTable availableUserSettings = _policy.GetAvailableUserSettings();
			LocalPolicyCollections.AvailableSettingsDataTable availableSystemSettings = _policy.GetAvailableSystemSettings();

			// Extended properties are metadata read by the grids; here the whole available list is
			// read-only.
			VeldeBex.Utilities.AddTableProperty( availableUserSettings, ExtendedTableProperties.ReadOnly, true );
			VeldeBex.Utilities.AddTableProperty( availableUserSettings, ExtendedTableProperties.GroupBy, 1 ); // use grouping for userPolicy only

			// Of the available user columns, only group, name and value are visible; the
			// name/value widths 80 + 20 fill 100 percent.
			VeldeBex.Utilities.AddColumnProperty( availableUserSettings.PolicyGroupColumn, ExtendedColumnProperties.Visible, true );
			VeldeBex.Utilities.AddColumnProperty( availableUserSettings.PolicySettingCodeColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( availableUserSettings.PolicySettingNameColumn, ExtendedColumnProperties.Visible, true );
			VeldeBex.Utilities.AddColumnProperty( availableUserSettings.DescriptionColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( availableUserSettings.DataTypeColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( availableUserSettings.MaxLengthColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( availableUserSettings.PrecisionColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( availableUserSettings.ValidateFromListColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( availableUserSettings.MandatoryColumn, ExtendedColumnProperties.Visible, false );

			VeldeBex.Utilities.AddColumnProperty( availableUserSettings.ValueColumn, ExtendedColumnProperties.Visible, true );
			// Points the Value column at the DataType column by name, so that column must keep the
			// name "DataType".
			VeldeBex.Utilities.AddColumnProperty( availableUserSettings.ValueColumn, ExtendedColumnProperties.DynamicDataTypeSource, "DataType" );

			VeldeBex.Utilities.AddColumnProperty( availableUserSettings.PolicySettingNameColumn, ExtendedColumnProperties.WidthInPercentage, 80 );
			VeldeBex.Utilities.AddColumnProperty( availableUserSettings.ValueColumn, ExtendedColumnProperties.WidthInPercentage, 20 );

			VeldeBex.Utilities.AddColumnProperty( availableUserSettings.PolicySettingNameColumn, ExtendedColumnProperties.Caption, "Setting" );
			VeldeBex.Utilities.AddColumnProperty( availableUserSettings.ValueColumn, ExtendedColumnProperties.Caption, "Value" );


			_availableUserSettings.DataSource = availableUserSettings;


			VeldeBex.Utilities.AddTableProperty( _policy.SelectedUserSettings, ExtendedTableProperties.GroupBy, 1 ); // use grouping for userPolicy only

			// Permissions: the whole table is read-only if the collection can't be edited, and
			// each column not allowed by CanEditColumn is read-only too.
			if( !_policy.CanEditCollection( "SelectedUserSettings" ) ) VeldeBex.Utilities.AddTableProperty( _policy.SelectedUserSettings, ExtendedTableProperties.ReadOnly, true );

			foreach( DataColumn column in _policy.SelectedUserSettings.Columns )
			{
				if( !_policy.CanEditColumn( "SelectedUserSettings", column.ColumnName ) ) VeldeBex.Utilities.AddColumnProperty( column, ExtendedColumnProperties.ReadOnly, true );
			}


			// Code, type and ordering columns stay hidden; the ordering columns are still used by
			// the Sort below.
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.PolicySettingCodeColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.PolicySettingNameColumn, ExtendedColumnProperties.Visible, true );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.DataTypeColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.MaxLengthColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.PrecisionColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.ValidatefromListColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.ValueColumn, ExtendedColumnProperties.Visible, true );

			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.GroupDisplayOrderColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.DisplayOrderColumn, ExtendedColumnProperties.Visible, false );


			// Width split per mode: not at parent, name 80 + value 20; at parent, name 35 + Can
			// Change 20 + Can Delegate 20 + value 25. Both add up to 100.
			if( !_policy.IsRunningAtParent )
			{
				VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.CanChangeColumn, ExtendedColumnProperties.Visible, false );
				VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.CanDelegateColumn, ExtendedColumnProperties.Visible, false );

				VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.PolicySettingNameColumn, ExtendedColumnProperties.WidthInPercentage, 80 );
				VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.ValueColumn, ExtendedColumnProperties.WidthInPercentage, 20 );
			}

			else
			{
				VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.PolicySettingNameColumn, ExtendedColumnProperties.WidthInPercentage, 35 );
				VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.CanChangeColumn, ExtendedColumnProperties.WidthInPercentage, 20 );
				VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.CanDelegateColumn, ExtendedColumnProperties.WidthInPercentage, 20 );
				VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.ValueColumn, ExtendedColumnProperties.WidthInPercentage, 25 );
			}

			// Both flag columns are forced to boolean display in either mode, even when they are
			// hidden.
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.CanChangeColumn, ExtendedColumnProperties.ForceBoolean, true );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.CanDelegateColumn, ExtendedColumnProperties.ForceBoolean, true );

			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.ValueColumn, ExtendedColumnProperties.DynamicDataTypeSource, "DataType" );

			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.PolicySettingNameColumn, ExtendedColumnProperties.Caption, "Setting" );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.CanChangeColumn, ExtendedColumnProperties.Caption, "Can Change" );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.CanDelegateColumn, ExtendedColumnProperties.Caption, "Can Delegate" );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedUserSettings.ValueColumn, ExtendedColumnProperties.Caption, "Value" );


			// The sort names GroupDisplayOrder then DisplayOrder, so rows show in group order,
			// then in order within the group.
			_selectedUserSettings.DataSource = _policy.SelectedUserSettings;
			_selectedUserSettings.Sort = "GroupDisplayOrder, DisplayOrder";


			// System settings get no GroupBy, and unlike the user list the PolicyGroup column is
			// hidden.
			VeldeBex.Utilities.AddTableProperty( availableSystemSettings, ExtendedTableProperties.ReadOnly, true );

			VeldeBex.Utilities.AddColumnProperty( availableSystemSettings.PolicyGroupColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( availableSystemSettings.PolicySettingCodeColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( availableSystemSettings.PolicySettingNameColumn, ExtendedColumnProperties.Visible, true );
			VeldeBex.Utilities.AddColumnProperty( availableSystemSettings.DescriptionColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( availableSystemSettings.DataTypeColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( availableSystemSettings.MaxLengthColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( availableSystemSettings.PrecisionColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( availableSystemSettings.ValidateFromListColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( availableSystemSettings.MandatoryColumn, ExtendedColumnProperties.Visible, false );

			VeldeBex.Utilities.AddColumnProperty( availableSystemSettings.ValueColumn, ExtendedColumnProperties.Visible, true );
			VeldeBex.Utilities.AddColumnProperty( availableSystemSettings.ValueColumn, ExtendedColumnProperties.DynamicDataTypeSource, "DataType" );

			VeldeBex.Utilities.AddColumnProperty( availableSystemSettings.PolicySettingNameColumn, ExtendedColumnProperties.WidthInPercentage, 80 );
			VeldeBex.Utilities.AddColumnProperty( availableSystemSettings.ValueColumn, ExtendedColumnProperties.WidthInPercentage, 20 );

			VeldeBex.Utilities.AddColumnProperty( availableSystemSettings.PolicySettingNameColumn, ExtendedColumnProperties.Caption, "Setting" );
			VeldeBex.Utilities.AddColumnProperty( availableSystemSettings.ValueColumn, ExtendedColumnProperties.Caption, "Value" );


			_availableSystemSettings.DataSource = availableSystemSettings;


			// The same permission rules as for selected user settings, checked against the
			// "SelectedSystemSettings" collection.
			if( !_policy.CanEditCollection( "SelectedSystemSettings" ) ) VeldeBex.Utilities.AddTableProperty( _policy.SelectedSystemSettings, ExtendedTableProperties.ReadOnly, true );

			foreach( DataColumn column in _policy.SelectedSystemSettings.Columns )
			{
				if( !_policy.CanEditColumn( "SelectedSystemSettings", column.ColumnName ) ) VeldeBex.Utilities.AddColumnProperty( column, ExtendedColumnProperties.ReadOnly, true );
			}



			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.PolicyGroupColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.PolicySettingCodeColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.PolicySettingNameColumn, ExtendedColumnProperties.Visible, true );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.DataTypeColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.MaxLengthColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.PrecisionColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.ValidatefromListColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.ValueColumn, ExtendedColumnProperties.Visible, true );

			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.GroupDisplayOrderColumn, ExtendedColumnProperties.Visible, false );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.DisplayOrderColumn, ExtendedColumnProperties.Visible, false );
			// Can Delegate is hidden for system settings in both modes; Can Change is hidden only
			// when not at parent.
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.CanDelegateColumn, ExtendedColumnProperties.Visible, false );


			if( !_policy.IsRunningAtParent )
			{
                VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.CanChangeColumn, ExtendedColumnProperties.Visible, false );
				
				VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.PolicySettingNameColumn, ExtendedColumnProperties.WidthInPercentage, 80 );
				VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.ValueColumn, ExtendedColumnProperties.WidthInPercentage, 20 );
			}
			else
			{
				// At parent, name 55 + Can Change 20 + value 25 = 100, with no Can Delegate share.
				VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.PolicySettingNameColumn, ExtendedColumnProperties.WidthInPercentage, 55 );
				VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.CanChangeColumn, ExtendedColumnProperties.WidthInPercentage, 20 );
				VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.ValueColumn, ExtendedColumnProperties.WidthInPercentage, 25 );
			}




            VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.CanChangeColumn, ExtendedColumnProperties.ForceBoolean, true );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.CanDelegateColumn, ExtendedColumnProperties.ForceBoolean, true );



			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.ValueColumn, ExtendedColumnProperties.DynamicDataTypeSource, "DataType" );

			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.PolicySettingNameColumn, ExtendedColumnProperties.Caption, "Setting" );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.CanChangeColumn, ExtendedColumnProperties.Caption, "Can Change" );
			VeldeBex.Utilities.AddColumnProperty( _policy.SelectedSystemSettings.ValueColumn, ExtendedColumnProperties.Caption, "Value" );


			// Unlike the selected user list, no Sort is set, so rows keep the table's order.
			_selectedSystemSettings.DataSource = _policy.SelectedSystemSettings;
		}


		/// <summary>
		/// Unbinding ends this model's ownership of the policy: the handler is detached, then the
		/// object is disposed and the field cleared. A caller must assign a new policy before
		/// rebinding.
		/// </summary>
		protected override void  UnbindFromDomainModels()
		{
			if( _policy == null ) return;


			_policy.PropertyChanged -= new PropertyChangedEventHandler( _policy_PropertyChanged );
			_policy.Dispose();
			_policy = null;
		}

		#endregion

		#region PropertyChange Event Pass-Through


		/// <summary>
		/// Re-raises under this model's name, so bindings to Name, Remarks and IsDirty refresh when
		/// the policy changes.
		/// </summary>
		private void _policy_PropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			this.OnPropertyChanged( e.PropertyName );
		}

		#endregion

		#region Local Policy Event Raisers

		/// <summary>
		/// Each raiser checks for null because the events may have no subscribers.
		/// </summary>
		private void OnLocalPolicyAdded( object sender, GlobalEventArgs e )
		{
			if( LocalPolicyAdded != null )
				LocalPolicyAdded( sender, e );
		}

		private void OnLocalPolicyUpdated( object sender, GlobalEventArgs e )
		{
			if( LocalPolicyUpdated != null )
				LocalPolicyUpdated( sender, e );
		}

		private void OnLocalPolicyDeleted( object sender, GlobalEventArgs e )
		{
			if( LocalPolicyDeleted != null )
				LocalPolicyDeleted( sender, e );
		}
		#endregion

		#region Component Events

		private void _availableUserSettings_CurrentChanged( object sender, EventArgs e )
		{
			// Current is null when the list is empty; the cached values are then left as they
			// were.
			if( this.AvailableUserSettings.Current == null ) return;

			// The DataSource is a DataTable, so Current is a DataRowView whose Row holds the
			// columns.
			DataRow row = ((DataRowView)this.AvailableUserSettings.Current).Row;

			// A null code or description becomes "", because "" is passed as the fallback; the
			// guards in the Add methods rely on this.
			_currentAvailableUserSetting = DBValueToCLRConverter.ToString( row[ "PolicySettingCode" ], "" );
			_currentAvailableUserSettingDescription = DBValueToCLRConverter.ToString( row[ "Description" ], "" );
		}

		private void _selectedUserSettings_CurrentChanged( object sender, EventArgs e )
		{
			if( this.SelectedUserSettings.Current == null ) return;

			DataRow row = ((DataRowView)this.SelectedUserSettings.Current).Row;

			// Only the code is cached for selected rows; descriptions are shown only for available
			// settings.
			_currentSelectedUserSetting = DBValueToCLRConverter.ToString( row[ "PolicySettingCode" ], "" );
		}

		private void _selectedSystemSettings_CurrentChanged( object sender, EventArgs e )
		{
			if( this.SelectedSystemSettings.Current == null ) return;

			DataRow row = ((DataRowView)this.SelectedSystemSettings.Current).Row;

			_currentSelectedSystemSetting = DBValueToCLRConverter.ToString( row[ "PolicySettingCode" ], "" );
		}

		private void _availableSystemSettings_CurrentChanged( object sender, EventArgs e )
		{
			if( this.AvailableSystemSettings.Current == null ) return;

			DataRow row = ((DataRowView)this.AvailableSystemSettings.Current).Row;

			// Same as the user handler: code and description come from the same row, so they stay
			// in step.
			_currentAvailableSystemSetting = DBValueToCLRConverter.ToString( row[ "PolicySettingCode" ], "" );
			_currentAvailableSystemSettingDescription = DBValueToCLRConverter.ToString( row[ "Description" ], "" );
		}

		#endregion





	}
}
