/*
 * Backs the single application-user edit form by wrapping one IAppUser model. Most bindable
 * properties pass straight through to it, lookups assign its role and city, and the enablement
 * properties combine authorization rules with checks on the model. New, Get and Delete record the
 * last action in _lastAction, and Save uses it to publish AppUserAdded for a creation or
 * AppUserUpdated otherwise through the application event broker. After a new user is saved, the
 * model is disposed and replaced by a fresh one from Unity. Binding forwards the model's
 * PropertyChanged notifications and registers the current model in Unity under a fixed name.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;

using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Types;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Lookup;

namespace VeldeBex.Security.UI.WinForm.Presentation
{
	public class AppUserPresentation: PresentationModelBase
	{
		private VeldeBex.Types.Security.IAppUser _user;

		public event EventHandler<GlobalEventArgs> AppUserAdded;
		public event EventHandler<GlobalEventArgs> AppUserUpdated;
		public event EventHandler<GlobalEventArgs> AppUserDeleted;
        /// <summary>
        /// Null until New, Get or Delete runs. While it is null, Save raises neither the added nor
        /// the updated event and keeps the model.
        /// </summary>
        UserAction _lastAction = null;

		public AppUserPresentation(VeldeBex.Types.Security.IAppUser user)
		{
			_user = user;
			this.DisplayName = "Application User";

			ApplicationEventBroker.Instance.RegisterPublisher("AppUserAdded", this, "AppUserAdded");
			ApplicationEventBroker.Instance.RegisterPublisher("AppUserUpdated", this, "AppUserUpdated");
			ApplicationEventBroker.Instance.RegisterPublisher("AppUserDeleted", this, "AppUserDeleted");

			// Hooks the supplied model's change events and registers it in Unity before any form
			// binds.
			this.BindToDomainModels();
		}
		protected override void OnDispose()
		{
			ApplicationEventBroker.Instance.UnregisterPublisher("AppUserAdded", this, "AppUserAdded");
			ApplicationEventBroker.Instance.UnregisterPublisher("AppUserUpdated", this, "AppUserUpdated");
			ApplicationEventBroker.Instance.UnregisterPublisher("AppUserDeleted", this, "AppUserDeleted");

			// Disposes the model once the publishers are removed.
			this.UnbindFromDomainModels();
			base.OnDispose();
		}

		//properties for data binding
		public int Id {
			get { return _user.Id; }
		}

		/// <summary>
		/// Routes validation of Name to the rules declared for AppUserModel's Name property. The
		/// other routed properties work the same way.
		/// </summary>
		[VABPropertyValidationRouter(typeof(VeldeBex.Security.Business.AppUserModel), "Name")]
		public string Name {
			get { return _user.Name; }
			set { _user.Name = value; }
		}

		[VABPropertyValidationRouter(typeof(VeldeBex.Security.Business.AppUserModel), "Password")]
		public string Password {
			get { return _user.Password; }
			set { _user.Password = value; }
		}

		public bool ExtinctChecked {
			get { return _user.IsExtinct; }
			set { _user.IsExtinct = value; }
		}

		/// <summary>
		/// Role and City have no setters here. They change only through LookupRole, LookupCity and
		/// RemoveCity.
		/// </summary>
		public VeldeBex.Types.Security.SecurityRoleInfo Role {
			get { return _user.Role; }
		}

		public string EmpNo {
			get { return _user.EmpNo; }
			set { _user.EmpNo = value; }
		}

		[VABPropertyValidationRouter(typeof(VeldeBex.Security.Business.AppUserModel), "FullName")]
		public string FullName {
			get { return _user.FullName; }
			set { _user.FullName = value; }
		}

		[VABPropertyValidationRouter(typeof(VeldeBex.Security.Business.AppUserModel), "Remarks")]
		public string Remarks {
			get { return _user.Remarks; }
			set { _user.Remarks = value; }
		}

		[VABPropertyValidationRouter(typeof(VeldeBex.Security.Business.AppUserModel), "Address1")]
		public string Address1 {
			get { return _user.Address1; }
			set { _user.Address1 = value; }
		}

		[VABPropertyValidationRouter(typeof(VeldeBex.Security.Business.AppUserModel), "Address2")]
		public string Address2 {
			get { return _user.Address2; }
			set { _user.Address2 = value; }
		}

		[VABPropertyValidationRouter(typeof(VeldeBex.Security.Business.AppUserModel), "Address3")]
		public string Address3 {
			get { return _user.Address3; }
			set { _user.Address3 = value; }
		}

		[VABPropertyValidationRouter(typeof(VeldeBex.Security.Business.AppUserModel), "PIN")]
		public string PIN {
			get { return _user.PIN; }
			set { _user.PIN = value; }
		}

		[VABPropertyValidationRouter(typeof(VeldeBex.Security.Business.AppUserModel), "Phone1")]
		public string Phone1 {
			get { return _user.Phone1; }
			set { _user.Phone1 = value; }
		}

		[VABPropertyValidationRouter(typeof(VeldeBex.Security.Business.AppUserModel), "Phone2")]
		public string Phone2 {
			get { return _user.Phone2; }
			set { _user.Phone2 = value; }
		}

		[VABPropertyValidationRouter(typeof(VeldeBex.Security.Business.AppUserModel), "Mobile")]
		public string Mobile {
			get { return _user.Mobile; }
			set { _user.Mobile = value; }
		}

		[VABPropertyValidationRouter(typeof(VeldeBex.Security.Business.AppUserModel), "Email")]
		public string Email {
			get { return _user.Email; }
			set { _user.Email = value; }
		}

		public byte[] Picture {
			get { return _user.Picture; }
			set { _user.Picture = value; }
		}

		public CityInfo City {
			get { return _user.City; }
		}
		public override bool IsDirty {
			get { return ((VeldeBex.Core.IBusinessObject)_user).IsDirty; }
			protected set { base.IsDirty = value; }
		}

		//public methods
		public void LookupRole()
		{
			LookupManager mgr = new LookupManager();
			mgr.Show(VeldeBexLookups.RoleLookup, LookupSelectionModes.Single);

			//set the selection
			if (mgr.GetSelection().Length == 0) return;
			DataRow selected = mgr.GetSelection()[0];
			// Only the first selected row is used, and a DBNull RoleId converts to 0.
			_user.AssignRole(DBValueToCLRConverter.ToInt(selected["RoleId"] , 0));
		}
		public void LookupCity()
		{
			LookupManager mgr = new LookupManager();
			mgr.Show(VeldeBexLookups.CityLookup, LookupSelectionModes.Single);

			//set the selection
			if (mgr.GetSelection().Length == 0) return;
			DataRow selected = mgr.GetSelection()[0];
			// A DBNull city converts to an empty string.
			_user.AssignCity(DBValueToCLRConverter.ToString(selected["City"], ""));
		}

		public void New()
		{
            // Marks the next Save as a creation, so it raises AppUserAdded.
            _lastAction = new UserAction(UserActions.Create, null);
			((VeldeBex.Core.IRootBusinessObject)_user).New();
			base.OnDataBindingChanged();
		}
		public void Get(FilterCriteria criteria)
		{
            // Recorded without criteria, because Save only checks the kind of action.
            _lastAction = new UserAction(UserActions.Edit, null);
			((VeldeBex.Core.ISavableBusinessObject)_user).Get(criteria);
			// A read-only load still binds, but it shows the reason and SaveEnabled then returns
			// false.
			if (((VeldeBex.Core.ISavableBusinessObject)_user).IsReadOnly) WindowsHelper.ShowReadOnlyInstanceMessage(((VeldeBex.Core.ISavableBusinessObject)_user).ReadOnlyReason);

			base.OnDataBindingChanged();
		}
		public void Delete(FilterCriteria criteria)
		{
            _lastAction = new UserAction(UserActions.Delete, null);
			((VeldeBex.Core.IRootBusinessObject)_user).Delete(criteria);

			// Id is read from the model after its delete call.
			OnAppUserDeleted(this, new GlobalEventArgs(this.Id));
		}
		public void Save()
		{
			((VeldeBex.Core.ISavableBusinessObject)_user).Save();
            // The event is raised after the save, so subscribers such as the user list can fetch
            // the stored row by Id.
            if (_lastAction != null)
            {
                if (_lastAction.Action == UserActions.Create) OnAppUserAdded(this, new GlobalEventArgs(this.Id));
                else OnAppUserUpdated(this, new GlobalEventArgs(this.Id));
            }

			WindowsHelper.ShowSaveSuccessful();

            if (_lastAction != null)
            {
                // After a creation, the saved model is disposed and a blank one is resolved,
                // started with New and re-bound, which re-registers it in Unity and refreshes the
                // form. _lastAction stays Create, so the next save is again published as an
                // addition. Edits keep the loaded model.
                if (_lastAction.Action == UserActions.Create)
                {
                    UnbindFromDomainModels();
                    _user = Unity.Instance.Resolve<VeldeBex.Types.Security.IAppUser>();
                    _user.New();

                    BindToDomainModels();
                    base.OnDataBindingChanged();
                }
            }
		}

		public void RemoveCity()
		{
			_user.RemoveCity();
		}

		//properties for enabling fields
		public bool EmployeeNumberEnabled {
			// Name is compared upper-cased, so a user named "system" in any letter case locks this
			// field.
			get { return ((VeldeBex.Core.IBusinessObject)_user).CanWriteProperty("EmpNo") && (this.Name.ToUpper() != "SYSTEM"); }
		}
		public bool ExtinctEnabled {
			get { 
				string reason;
				// Requires a user that has already been saved. The model's refusal reason is
				// discarded.
				return !((VeldeBex.Core.IRootBusinessObject)_user).IsNew && _user.CanExtinctUser(out reason) && (this.Name.ToUpper() != "SYSTEM"); 
			}
		}
		public bool LoginActiveChecked {
			get { return _user.IsActive; }
			set { _user.IsActive = value; }
		}
		/// <summary>
		/// Complementary view of IsActive: it always reads the opposite of LoginActiveChecked, and
		/// setting it true deactivates the login.
		/// </summary>
		public bool LoginDisabledChecked {
			get { return !_user.IsActive; }
			set { _user.IsActive = !value; }
		}
		public bool LoginDisabledEnabled {
			get { 
				string reason;
				return _user.CanDeactivateUser(out reason) && (this.Name.ToUpper() != "SYSTEM"); 
			}
		}
		public bool SaveEnabled {
			get {
				if (((VeldeBex.Core.ISavableBusinessObject)_user).IsReadOnly) return false;
				return AuthorizationRules.CanCreateObject(typeof(VeldeBex.Security.Business.AppUserModel)) ||
					AuthorizationRules.CanEditObject(typeof(VeldeBex.Security.Business.AppUserModel));
			}
		}
		/// <summary>
		/// Create rights enable fields even for SYSTEM, while edit rights alone enable them only
		/// for other names. For example, an editor without create rights who opens SYSTEM gets
		/// false.
		/// </summary>
		public bool IsPropertyEnabled {
			get {
				return AuthorizationRules.CanCreateObject(typeof(VeldeBex.Security.Business.AppUserModel)) ||
					(AuthorizationRules.CanEditObject(typeof(VeldeBex.Security.Business.AppUserModel))  && (this.Name.ToUpper() != "SYSTEM"));
			}
		}
		
		//data domain management
		protected override void BindToDomainModels()
		{
			if (_user == null) return;
			((VeldeBex.Core.IBusinessObject)_user).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this._user_PropertyChanged);
			// The externally controlled lifetime means Unity does not dispose the model;
			// UnbindFromDomainModels does.
			Unity.Instance.RegisterInstance<VeldeBex.Types.Security.IAppUser>("CurrentAppUserModelInstance", _user, new ExternallyControlledLifetimeManager());
		}
		protected override void UnbindFromDomainModels()
		{
			if (_user == null) return;
			((VeldeBex.Core.IBusinessObject)_user).PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this._user_PropertyChanged);
			_user.Dispose();
			_user = null;
		}

		//event handlers
		private void _user_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Re-raises model changes under the same property name, so bindings on the
			// pass-through properties refresh.
			OnPropertyChanged(e.PropertyName);
		}
		private void OnAppUserAdded(object sender, GlobalEventArgs e)
		{
			if (AppUserAdded != null)
				AppUserAdded(sender, e);
		}
		private void OnAppUserUpdated(object sender, GlobalEventArgs e)
		{
			if (AppUserUpdated != null)
				AppUserUpdated(sender, e);
		}
		private void OnAppUserDeleted(object sender, GlobalEventArgs e)
		{
			if (AppUserDeleted != null)
				AppUserDeleted(sender, e);
		}

	}
}
