/*
 * Adapts a single master-policy domain object for a WinForms screen. The user settings table and
 * the system settings table are each exposed through a BindingSource, and the Description of
 * whichever row is current is copied into a matching string property for display.
 * BindToDomainModels writes display metadata onto the columns of both tables and attaches them as
 * data sources, and UnbindFromDomainModels detaches and disposes the domain object. Get loads the
 * policy and arms the edit notification. Save persists the policy, publishes MasterPolicyUpdated
 * and reloads, while CancelChanges discards edits by swapping in a freshly resolved and reloaded
 * policy object. Property changes on the domain object are re-raised from this model so bindings
 * see them.
 */
using System;
using System.ComponentModel;
using VeldeBex.Security.Business;
using VeldeBex.Types.Security;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex.EventBroker;

namespace VeldeBex.Security.UI.WinForm.Presentation
{
    /// <summary>
    /// Holds one IMasterPolicy at a time. _masterPolicy is null after UnbindFromDomainModels until
    /// it is reassigned, and members that read it, such as IsDirty, depend on it being set.
    /// </summary>
    public class MasterPolicyPresentation : Core.PresentationModelBase
    {
        /// <summary>
        /// Owned by this model: UnbindFromDomainModels disposes it, and CancelChanges replaces it
        /// with a new instance resolved from the Unity container.
        /// </summary>
        private IMasterPolicy                       _masterPolicy;
        /// <summary>
        /// Created once in the constructor and kept for the model's life. BindToDomainModels only
        /// repoints its DataSource, so the CurrentChanged subscription made in the constructor
        /// stays attached across a policy swap.
        /// </summary>
        private System.Windows.Forms.BindingSource  _userSettings;
        private System.Windows.Forms.BindingSource  _systemSettings;
        private string                              _userSettingsDescription;
        private string                              _systemSettingsDescription;
        /// <summary>
        /// Set by Get; Save raises the edit notification only after it.
        /// </summary>
        private Core.UserAction                     _lastAction = null;
        private bool                                _isCentrallyManaged;

        #region Events

        /// <summary>
        /// Raised by Save after a successful save that followed Get, with GlobalEventArgs carrying
        /// null. The constructor and OnDispose pass the string "MasterPolicyUpdated" twice to the
        /// broker, so renaming this event means changing those calls too.
        /// </summary>
        public event EventHandler<GlobalEventArgs>  MasterPolicyUpdated;

        #endregion

        #region Constructor

        /// <summary>
        /// The BindingSources and their CurrentChanged handlers are set up before
        /// BindToDomainModels assigns the tables as DataSource, so the handlers are already in
        /// place when rows arrive.
        /// </summary>
        public MasterPolicyPresentation(IMasterPolicy masterPolicy)
        {
            _masterPolicy    = masterPolicy;
            _userSettings    = new System.Windows.Forms.BindingSource();
            _systemSettings  = new System.Windows.Forms.BindingSource();

            _userSettings.CurrentChanged += new EventHandler(_userSettings_CurrentChanged);
            _systemSettings.CurrentChanged += new EventHandler(_systemSettings_CurrentChanged);

            this.DisplayName = "Master Policy";

            // Makes this object's MasterPolicyUpdated available through the application-wide
            // broker. OnDispose removes the registration using identical arguments.
            ApplicationEventBroker.Instance.RegisterPublisher("MasterPolicyUpdated", this, "MasterPolicyUpdated");

            this.BindToDomainModels();
        }

        /// <summary>
        /// Undoes the constructor: detaches the CurrentChanged handlers, removes the broker
        /// registration, then unbinds, which disposes the domain object and leaves _masterPolicy
        /// null. Removing with a newly created delegate works because delegates compare equal when
        /// they target the same method on the same instance.
        /// </summary>
        protected override void OnDispose()
        {
            _userSettings.CurrentChanged -= new EventHandler(_userSettings_CurrentChanged);
            _systemSettings.CurrentChanged -= new EventHandler(_systemSettings_CurrentChanged);

            ApplicationEventBroker.Instance.UnregisterPublisher("MasterPolicyUpdated", this, "MasterPolicyUpdated");
            this.UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #region Public Properties

        public System.Windows.Forms.BindingSource UserSettings
        {
            get { return _userSettings; }

            private set
            {
                _userSettings = value;
                OnPropertyChanged("UserSettings");
            }
        }

        public System.Windows.Forms.BindingSource SystemSettings
        {
            get { return _systemSettings; }

            private set
            {
                _systemSettings = value;
                OnPropertyChanged("SystemSettings");
            }
        }

        public string UserSettingsDescription
        {
            get { return _userSettingsDescription; }

            private set
            {
                _userSettingsDescription = value;
                OnPropertyChanged("UserSettingsDescription");
            }
        }

        public string SystemSettingsDescription
        {
            get { return _systemSettingsDescription; }

            private set
            {
                _systemSettingsDescription = value;
               OnPropertyChanged("SystemSettingsDescription");
            }
        }

        /// <summary>
        /// Constant false. Nothing in this model changes it, unlike SaveEnabled, which depends on
        /// authorization.
        /// </summary>
        public bool IsEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// Reads dirtiness from the domain object rather than from the base state. The setter
        /// writes only the base value and notifies, so it does not change what this getter returns.
        /// Change notices normally arrive through _masterPolicy_PropertyChanged.
        /// </summary>
        public override bool IsDirty
        {
            get { return _masterPolicy.IsDirty; }

            protected set
            {
                base.IsDirty = value;
                OnPropertyChanged("IsDirty");
            }
        }
        
        #endregion

        #region Public Methods
       
        /// <summary>
        /// Records an edit so that a later Save publishes MasterPolicyUpdated. It then loads the
        /// policy with null criteria and raises the data-binding notification so bound views
        /// refresh.
        /// </summary>
        public void Get()
        {
            _lastAction = new Core.UserAction(UserActions.Edit, null);

            _masterPolicy.Get(null);
            OnDataBindingChanged();
        }

        /// <summary>
        /// Order: persist, show the success message, publish MasterPolicyUpdated if the last
        /// recorded action was an edit, then reload the same domain object and refresh bindings. If
        /// _masterPolicy.Save throws, none of the later steps run, so no notification goes out for
        /// a failed save.
        /// </summary>
        public void Save()
        {
            _masterPolicy.Save();
            WindowsHelper.ShowSaveSuccessful();

            if (_lastAction != null)
            {
                if (_lastAction.Action == UserActions.Edit)
                    OnMasterPolicyUpdated(this, new GlobalEventArgs(null));
            }
            _masterPolicy.Get(null);
            OnDataBindingChanged();

        }

        /// <summary>
        /// Does nothing unless the domain object reports changes. Otherwise the edited instance is
        /// unbound and disposed, a new IMasterPolicy is resolved from Unity and loaded, and
        /// BindToDomainModels attaches its tables, so the BindingSources show stored values again.
        /// _lastAction is left unchanged.
        /// </summary>
        public void CancelChanges()
        {
            if (this.IsDirty)
            {
                this.UnbindFromDomainModels();
                _masterPolicy = Unity.Instance.Resolve<IMasterPolicy>();
                _masterPolicy.Get(null);
                this.BindToDomainModels();
                OnDataBindingChanged();
            }
        }

        /// <summary>
        /// Clears the domain object's dirty state without saving or reloading. This method raises
        /// no notice itself, so bindings hear of the change only through the domain object's
        /// PropertyChanged relay.
        /// </summary>
        public void ResetDirty()
        {
            _masterPolicy.ResetDirty();
        }

        /// <summary>
        /// Depends only on the edit right for MasterPolicyModel, not on dirtiness. It is
        /// re-announced whenever the domain object reports an IsDirty change, so bound controls
        /// query it again.
        /// </summary>
        public bool SaveEnabled
        {
            get
            {
                return AuthorizationRules.CanEditObject(typeof(MasterPolicyModel));
            }
        }

        #endregion

        #region Private Methods
        
        /// <summary>
        /// Returns early when no domain object is held. Otherwise it subscribes to the object's
        /// property changes, then writes display metadata onto the columns of both tables before
        /// assigning them as data sources, so a grid bound to a source finds the metadata already
        /// present.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_masterPolicy == null) return;

            _masterPolicy.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_masterPolicy_PropertyChanged);

            
            // Set table properties for UI bindings: User Settings
            ((System.Data.DataTable)_masterPolicy.UserSettings).ExtendedProperties.Add(ExtendedTableProperties.GroupBy, 1);

            // Visibility flags: only PolicySettingName and Value are set visible, and every other
            // column listed is hidden. Only the user settings table receives the table-level
            // GroupBy entry above.
            Utilities.AddColumnProperty(_masterPolicy.UserSettings.PolicyTypeColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.UserSettings.PolicyTypeDisplayColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.UserSettings.CanChangeColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.UserSettings.CanDelegateColumn, ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_masterPolicy.UserSettings.PolicySettingNameColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_masterPolicy.UserSettings.PolicySettingCodeColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.UserSettings.DescriptionColumn, ExtendedColumnProperties.Visible, false); 
            Utilities.AddColumnProperty(_masterPolicy.UserSettings.DataTypeColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.UserSettings.MaxLengthColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.UserSettings.PrecisionColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.UserSettings.ValidateFromListColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.UserSettings.ValueColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_masterPolicy.UserSettings.DataVersionColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.UserSettings.MandatoryColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.UserSettings.MaxValueColumn, ExtendedColumnProperties.Visible, false);

            // PolicySettingName gets a caption, Value takes its editor type per row from the
            // column named "DataType", and CanChange and CanDelegate are marked for boolean
            // display even though they are hidden.
            Utilities.AddColumnProperty(_masterPolicy.UserSettings.PolicySettingNameColumn, ExtendedColumnProperties.Caption, "Policy Setting Name");            
            Utilities.AddColumnProperty(_masterPolicy.UserSettings.ValueColumn, ExtendedColumnProperties.DynamicDataTypeSource, "DataType");
            Utilities.AddColumnProperty(_masterPolicy.UserSettings.CanChangeColumn, ExtendedColumnProperties.ForceBoolean, true);
            Utilities.AddColumnProperty(_masterPolicy.UserSettings.CanDelegateColumn, ExtendedColumnProperties.ForceBoolean, true);
            // ExtendedProperties.Add on a PropertyCollection throws ArgumentException when the key
            // already exists, so these lines expect columns that have not been configured yet.
            // CancelChanges binds a newly resolved object rather than rebinding the same one. The
            // two visible columns split the width 70 + 30 = 100 percent.
            _masterPolicy.UserSettings.PolicySettingNameColumn.ExtendedProperties.Add(ExtendedColumnProperties.WidthInPercentage, 70);
            _masterPolicy.UserSettings.ValueColumn.ExtendedProperties.Add(ExtendedColumnProperties.WidthInPercentage, 30);
            // The DataSource is assigned only after the table is fully configured, so the
            // BindingSource never exposes it half-tagged.
            _userSettings.DataSource = _masterPolicy.UserSettings;

            
            // Set table properties for UI bindings: System: Settings
            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.PolicyGroupColumn, ExtendedColumnProperties.Visible, false);
            // The system settings table gets the same configuration as the user settings table,
            // except that PolicyGroupColumn is also hidden and no table-level GroupBy entry is
            // added.
            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.PolicyTypeColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.PolicyTypeDisplayColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.CanChangeColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.CanDelegateColumn, ExtendedColumnProperties.Visible, false);
        
            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.PolicySettingNameColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.PolicySettingCodeColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.DescriptionColumn, ExtendedColumnProperties.Visible, false); 
            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.DataTypeColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.MaxLengthColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.PrecisionColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.ValidateFromListColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.ValueColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.DataVersionColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.MandatoryColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.MaxValueColumn, ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.PolicySettingNameColumn, ExtendedColumnProperties.Caption, "Policy Setting Name");            
            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.ValueColumn, ExtendedColumnProperties.DynamicDataTypeSource, "DataType");
            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.CanChangeColumn, ExtendedColumnProperties.ForceBoolean, true);
            Utilities.AddColumnProperty(_masterPolicy.SystemSettings.CanDelegateColumn, ExtendedColumnProperties.ForceBoolean, true);
            _masterPolicy.SystemSettings.PolicySettingNameColumn.ExtendedProperties.Add(ExtendedColumnProperties.WidthInPercentage, 70);
            _masterPolicy.SystemSettings.ValueColumn.ExtendedProperties.Add(ExtendedColumnProperties.WidthInPercentage, 30);

            _systemSettings.DataSource = _masterPolicy.SystemSettings;
        }

        /// <summary>
        /// A null _masterPolicy makes this a no-op, so repeated calls do nothing. Otherwise it
        /// detaches the PropertyChanged relay, disposes the domain object and drops the reference.
        /// The BindingSources keep their old DataSource until BindToDomainModels assigns a new one.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_masterPolicy == null) return;

            _masterPolicy.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_masterPolicy_PropertyChanged);

            _masterPolicy.Dispose();
            _masterPolicy = null;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Re-raises every domain property change under the same name, so members such as IsDirty
        /// notify their bindings. An IsDirty change, matched case-insensitively through ToUpper,
        /// also re-announces SaveEnabled and CancelEnabled so dependent buttons re-evaluate.
        /// </summary>
        private void _masterPolicy_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);

            if (e.PropertyName.ToUpper() == "ISDIRTY")
            {
                OnPropertyChanged("SaveEnabled");
                OnPropertyChanged("CancelEnabled");
            }

        }

        /// <summary>
        /// Copies the current row's Description into UserSettingsDescription. The current item is a
        /// DataRowView because the source is a DataTable. With no current row, for example on an
        /// empty table, the previous description stays.
        /// </summary>
        private void _userSettings_CurrentChanged(object sender, EventArgs e)
        {
            if (this.UserSettings.Current == null) return;

            this.UserSettingsDescription = ((System.Data.DataRowView)this.UserSettings.Current).Row["Description"].ToString();
        }

        /// <summary>
        /// Same as the user settings handler, applied to the system settings table and
        /// SystemSettingsDescription.
        /// </summary>
        private void _systemSettings_CurrentChanged(object sender, EventArgs e)
        {
            if (this.SystemSettings.Current == null) return;

            this.SystemSettingsDescription = ((System.Data.DataRowView)this.SystemSettings.Current).Row["Description"].ToString();
        }

        #endregion

        #region Event Publisher

        /// <summary>
        /// Raises MasterPolicyUpdated only when a subscriber exists, since invoking a null event
        /// field would throw.
        /// </summary>
        private void OnMasterPolicyUpdated(object sender, GlobalEventArgs e)
        {
            if (this.MasterPolicyUpdated != null)
                MasterPolicyUpdated(sender, e);
        }

        #endregion

    }
}
