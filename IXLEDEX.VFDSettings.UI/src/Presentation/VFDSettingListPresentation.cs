/*
 * Backs a read-only list of VFD settings and keeps it in step with add, update and delete events
 * from the application event broker. The constructor subscribes to those events, registers this
 * object as publisher of its own VFDSettingsDeleted event, and loads the list configuration. The
 * list itself is fetched lazily on the first read of List. The binding source's CurrentChanged
 * handler tracks the selected id that Edit and Delete act on. OnDispose undoes the registrations
 * and disposes the model, which this object owns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using VeldeBex.Core;
using VeldeBex.Lists.Business;
using VeldeBex.Security;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.EventBroker;
using NPOS.Types.VFDSettings;
using SortOrder = VeldeBex.Core.SortOrder;

namespace IXLEDEX.VFDSettings.UI.Presentation
{
    public class VFDSettingListPresentation : PresentationModelBase
    {
        #region Data Members

        /// <summary>
        /// Owned here: UnbindFromDomainModels disposes it and sets it to null, so no list or event
        /// work can run after disposal.
        /// </summary>
        private IVFDSettings _VFDSettingsModel;
        /// <summary>
        /// Stays null until List is first read, and the broker handlers do nothing while it is
        /// null.
        /// </summary>
        private DataSet _VFDSettingsList;
        private BindingSource _VFDSettingsListBindingSource;
        /// <summary>
        /// A value of 0 means nothing is selected, and Edit and Delete only act when it is above 0.
        /// </summary>
        private int _selectedVFDSettingId;

        /// <summary>
        /// Supplies the columns, criteria, sort order and per-column captions, formats and widths
        /// for the list; it is loaded by BindToDomainModels.
        /// </summary>
        private VeldeBex.Types.Lists.ConfiguredList listConfig;


        #endregion

        public event EventHandler<GlobalEventArgs> VFDSettingsDeleted;
        private void OnVFDSettingsDeleted(object sender, GlobalEventArgs e)
        {
            // Raising is skipped when nothing is attached to the event.
            if (VFDSettingsDeleted != null) VFDSettingsDeleted(sender, e);
        }


        public VFDSettingListPresentation(IVFDSettings VFDSettingsModel)
        {
            _VFDSettingsModel = VFDSettingsModel;
            DisplayName = "VFD Setting";
            _VFDSettingsListBindingSource = new BindingSource();
            _VFDSettingsListBindingSource.CurrentChanged += new EventHandler(_VFDSettingsListBindingSource_CurrentChanged);

            ApplicationEventBroker.Instance.RegisterSubscriber("VFDSettingsAdded", new EventHandler<GlobalEventArgs>(HandleVFDSettingsAdded));
            ApplicationEventBroker.Instance.RegisterSubscriber("VFDSettingsUpdated", new EventHandler<GlobalEventArgs>(HandleVFDSettingsUpdated));
            ApplicationEventBroker.Instance.RegisterSubscriber("VFDSettingsDeleted", new EventHandler<GlobalEventArgs>(HandleVFDSettingsDeleted));
            // The deleted event is published under the same broker name that
            // HandleVFDSettingsDeleted subscribes to.
            ApplicationEventBroker.Instance.RegisterPublisher("VFDSettingsDeleted", this, "VFDSettingsDeleted");

            // Runs last so that listConfig is loaded before anything can read List.
            BindToDomainModels();
        }



        protected override void OnDispose()
        {
            // Removing a freshly created delegate works because delegates compare equal by target
            // and method.
            _VFDSettingsListBindingSource.CurrentChanged -= new EventHandler(_VFDSettingsListBindingSource_CurrentChanged);
            _VFDSettingsListBindingSource = null;

            ApplicationEventBroker.Instance.UnregisterSubscriber("VFDSettingsAdded", new EventHandler<GlobalEventArgs>(HandleVFDSettingsAdded));
            ApplicationEventBroker.Instance.UnregisterSubscriber("VFDSettingsUpdated", new EventHandler<GlobalEventArgs>(HandleVFDSettingsUpdated));
            ApplicationEventBroker.Instance.UnregisterSubscriber("VFDSettingsDeleted", new EventHandler<GlobalEventArgs>(HandleVFDSettingsDeleted));
            ApplicationEventBroker.Instance.UnregisterPublisher("VFDSettingsDeleted", this, "VFDSettingsDeleted");

            // Disposes the model, so the broker subscriptions are dropped first to keep handlers
            // from using it.
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #region Properties

        /// <summary>
        /// On the first read this fetches the data through PrepareList and raises the
        /// binding-changed notification. Later reads return the same binding source, whose table
        /// the event handlers update in place.
        /// </summary>
        public BindingSource List
        {
            get
            {
                if (_VFDSettingsList == null)
                {
                    PrepareList();
                    OnDataBindingChanged();
                }
                return _VFDSettingsListBindingSource;
            }
        }

        public int SelectedSalesPersonId
        {
            get
            {
                return _selectedVFDSettingId;
            }
        }

      

        /// <summary>
        /// A VFDMasterId of 0 tells the presenter to open a blank record. The list is not reloaded
        /// here; a new row appears only when a VFDSettingsAdded event reaches
        /// HandleVFDSettingsAdded.
        /// </summary>
        public void Add()
        {
            UserAction userAction = new UserAction(UserActions.AddNewRecord, null);

            IXLEDEX.VFDSettings.UI.Presenter.VFDSettingsPresenter presenter = new IXLEDEX.VFDSettings.UI.Presenter.VFDSettingsPresenter();
            presenter.VFDMasterId = 0;
            presenter.LoadVFDSettings(userAction);

            Form dlg = WindowsHelper.LoadControlInForm(presenter.UI, "VFD Setting", true);
            dlg.MaximizeBox = false;
            dlg.MinimizeBox = false;
            dlg.FormBorderStyle = FormBorderStyle.FixedSingle;
            dlg.ShowDialog();

            WindowsHelper.UnloadControlFromForm(dlg, presenter.UI);
            // The dialog and presenter are disposed once ShowDialog returns, after the control has
            // been detached from the form.
            dlg.Dispose();

            presenter.Dispose();
        }

        public void Edit()
        {
            if (_selectedVFDSettingId > 0)
            {
                // The criteria is built as text, so an id of 7 gives the filter "VFDMasterId = 7".
                FilterCriteria criteria = new FilterCriteria("VFDMasterId = " + _selectedVFDSettingId);
                UserAction action = new UserAction(UserActions.EditRecord, criteria);

                IXLEDEX.VFDSettings.UI.Presenter.VFDSettingsPresenter presenter = new IXLEDEX.VFDSettings.UI.Presenter.VFDSettingsPresenter();
                presenter.VFDMasterId = _selectedVFDSettingId;
                presenter.LoadVFDSettings(action);

                Form dlg = WindowsHelper.LoadControlInForm(presenter.UI, "VFD Setting", true);
                dlg.MaximizeBox = false;
                dlg.MinimizeBox = false;
                dlg.FormBorderStyle = FormBorderStyle.FixedSingle;
                dlg.ShowDialog();

                WindowsHelper.UnloadControlFromForm(dlg, presenter.UI);
                dlg.Dispose();

                presenter.Dispose();
            }
        }

        /// <summary>
        /// Deletes through the model, then raises VFDSettingsDeleted with the id as event data.
        /// That id is the value HandleVFDSettingsDeleted parses.
        /// </summary>
        public void Delete()
        {
            if (_selectedVFDSettingId > 0)
            {
                // If the user declines, nothing is deleted and no event is raised.
                if (!WindowsHelper.ConfirmDelete()) return;

                FilterCriteria criteria = new FilterCriteria("VFDMasterId = " + _selectedVFDSettingId);
                _VFDSettingsModel.Delete(criteria);

                OnVFDSettingsDeleted(this, new GlobalEventArgs(_selectedVFDSettingId));
            }
        }

        public bool VFDSettingsListEditingAllowed
        {
            get { return false; }
        }

        public bool AddEnabled
        {
            get { return AuthorizationRules.CanCreateObject(typeof(IXLEDEX.VFDSettings.Business.VFDSettingsModel)); }
        }

        public string EditButtonText
        {
            // The same Edit action is used either way; only the caption changes, for example
            // "&View" for a user without edit rights.
            get { return AuthorizationRules.CanEditObject(typeof(IXLEDEX.VFDSettings.Business.VFDSettingsModel)) ? "&Edit" : "&View"; }
        }

        public bool DeleteEnabled
        {
            get { return AuthorizationRules.CanDeleteObject(typeof(IXLEDEX.VFDSettings.Business.VFDSettingsModel)); }
        }
        #endregion


        protected override void BindToDomainModels()
        {
            // Without a model there is nothing to list, so listConfig stays null.
            if (_VFDSettingsModel == null) return;

            listConfig = BusinessListConfigReader.GetListConfiguration("VFDSettingsList");
        }

        protected override void UnbindFromDomainModels()
        {
            if (_VFDSettingsModel == null) return;

            _VFDSettingsModel.Dispose();
            _VFDSettingsModel = null;
        }

        private void _VFDSettingsListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_VFDSettingsListBindingSource.Current != null)
            {
                DataRow r = ((DataRowView)_VFDSettingsListBindingSource.Current).Row;
                // The id is read from the row behind the current DataRowView, with 0 passed as the
                // fallback value.
                _selectedVFDSettingId = DBValueToCLRConverter.ToInt(r["VFDMasterId"], 0);
                OnPropertyChanged("SelectedVFDSettingId");
            }
        }


        //Get the list of items
        private void PrepareList()
        {
            // Reads the full list with the configured columns, criteria and sort order. The loop
            // then copies the display settings from listConfig onto each column as extended
            // properties.
            _VFDSettingsList = _VFDSettingsModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);

            foreach (DataColumn dc in _VFDSettingsList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Caption, listConfig.GetCaption(dc.ColumnName));
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Format, listConfig.GetFormat(dc.ColumnName));
                // The ForceBoolean property is added only for columns the configuration marks as
                // checkbox format.
                if (listConfig.IsCheckboxFormat(dc.ColumnName)) Utilities.AddColumnProperty(dc, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(dc.ColumnName));
            }

            //Enable filtering of the datagrid: D = DefaultFilter
            Utilities.AddTableProperty(_VFDSettingsList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            //Set the primary key of the table: This is useful while updating the list table
            Utilities.SetPrimaryKey(_VFDSettingsList.Tables[0], "VFDMasterId");
            // Once the table is bound, CurrentChanged keeps _selectedVFDSettingId following the
            // grid's current row.
            _VFDSettingsListBindingSource.DataSource = _VFDSettingsList.Tables[0];
        }

        private void HandleVFDSettingsAdded(object sender, GlobalEventArgs e)
        {
            int relationId;
            // Event data that does not parse as an int is ignored. Events that arrive before the
            // list is loaded are also ignored, because the first read of List fetches current data
            // anyway.
            if (_VFDSettingsList != null && int.TryParse(e.EventData.ToString(), out relationId))
            {
                FilterCriteria criteria = new FilterCriteria("VFDMasterId = " + relationId);
                // Only the one affected row is fetched, with no sort. DataTable.Merge then uses
                // the primary key set in PrepareList to add the row or overwrite an existing one.
                DataSet tempDS = _VFDSettingsModel.GetList(listConfig.Columns, criteria, (SortOrder)null);
                _VFDSettingsList.Tables[0].Merge(tempDS.Tables[0]);
            }
        }

        private void HandleVFDSettingsUpdated(object sender, GlobalEventArgs e)
        {
            int id;
            if (_VFDSettingsList != null && int.TryParse(e.EventData.ToString(), out id))
            {
                FilterCriteria criteria = new FilterCriteria("VFDMasterId = " + id);
                DataSet tempDS = _VFDSettingsModel.GetList(listConfig.Columns, criteria, (SortOrder)null);
                // Because VFDMasterId is the primary key, merging row 7 replaces the existing row
                // 7 instead of adding a second copy.
                _VFDSettingsList.Tables[0].Merge(tempDS.Tables[0]);
            }
        }

        private void HandleVFDSettingsDeleted(object sender, GlobalEventArgs e)
        {
            int id;
            if (_VFDSettingsList != null && int.TryParse(e.EventData.ToString(), out id))
            {
                // Only the first matching row is removed. Rows.Remove takes it out of the table
                // outright rather than marking it as deleted.
                DataRow[] tmpRows = _VFDSettingsList.Tables[0].Select("VFDMasterId = " + id);
                if (tmpRows.Length > 0) _VFDSettingsList.Tables[0].Rows.Remove(tmpRows[0]);
            }
        }
    }
}
