/*
 * Drives the list screen for modes of payment: it fetches rows from the model, adds display
 * settings to each column and exposes them through one BindingSource. The constructor wires up the
 * binding source and the app-wide "FilterCriteriaChanged" subscription, then reads the "MOPList"
 * list configuration. The first read of List loads the data with the configured criteria. Later
 * filter events replace the data, and Refresh reloads it in place. Selection changes feed
 * SelectedId, which Edit uses to open the detail view. OnDispose reverses every subscription and
 * disposes the model.
 */
using System;
using System.Windows.Forms;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lists;
using IXLEDEX.MOP.Business;
using VeldeBex.Lists.Business;
using VeldeBex.EventBroker;
using VeldeBex.Lists.UI.WinForm.Presenter;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using VeldeBex.Windows.Forms.CompositeUI;
using NPOS.Types;
using NPOS.Types.MOP;

namespace IXLEDEX.MOP.UI.Presentation
{
    public class MOPListPresentation : PresentationModelBase
    {
        /// <summary>
        /// Set to null by UnbindFromDomainModels during disposal, so no member may be used after
        /// that.
        /// </summary>
        private IMOPModel _mopModel;
        /// <summary>
        /// Stays null until List is first read; Refresh dereferences it, so List must be read
        /// before Refresh is called.
        /// </summary>
        private DataSet _mopList;
        private BindingSource		_mopListBindingSource;
        /// <summary>
        /// Stays 0 until a row with an MOPId becomes current; Edit treats 0 or less as "nothing
        /// selected".
        /// </summary>
        private Int32 _selectedId;
        /// <summary>
        /// Filled by BindToDomainModels in the constructor; every load reads its columns, criteria,
        /// sort order and per-column settings.
        /// </summary>
        private ConfiguredList listConfig;
        private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;

        public MOPListPresentation(IMOPModel mopModel)
        {
            _mopModel = mopModel;
            DisplayName = "Modes of Payments";
            _mopListBindingSource = new BindingSource();
            // Hooked before any data source is assigned, so the rows bound by PrepareList also
            // update SelectedId.
            _mopListBindingSource.CurrentChanged += _mopListBindingSource_CurrentChanged;
            // The broker is shared by the whole application, so OnDispose must unregister this
            // handler or the broker would go on calling it after disposal.
            ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", HandleFilterCriteriaChanged);
            // Filter Criteria Builder
            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("MOPList");
            // now that the form is read we bind to our data models
        
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // The filter UI control is disposed before its presenter, and the model is disposed
            // last through UnbindFromDomainModels.
            _listFilterCriteriaBuilderManagerPresenter.UI.Dispose(); // discard the control - signals that we are done using this list
            _listFilterCriteriaBuilderManagerPresenter.Dispose();
            _mopListBindingSource.CurrentChanged -= _mopListBindingSource_CurrentChanged;
            _mopListBindingSource = null;
            ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", HandleFilterCriteriaChanged);
            UnbindFromDomainModels();
            base.OnDispose();
        }
      

        public BindingSource List
        {
            get {
                // Lazy load: the first read fetches with the configured criteria and raises a
                // data-binding change. Later reads return the same binding source, whose
                // DataSource PrepareList may since have replaced.
                if (_mopList == null)
                {
                    PrepareList(listConfig.Criteria);
                    OnDataBindingChanged();
                }
                return _mopListBindingSource;
            }
        }

        public int SelectedId
        {
            get { return _selectedId; }
        }

        public void Edit()
        {
            // The reason this method is called edit instead of EditSelectedObjectDetails is because
            // each presenter has to navigate to a different detail form/view.
            if (_selectedId > 0)
            {
                // The criteria is a text expression; for example, a selected id of 42 gives "MOPId
                // = 42".
                FilterCriteria criteria = new FilterCriteria("MOPId = " + _selectedId);
                UserAction action = new UserAction(UserActions.Edit, criteria);
                // The container builds the detail view and passes the Edit action through its
                // "action" constructor parameter.
                ViewPart mopUiPart = VeldeBex.Unity.Instance.Resolve<MOPUI>(new ParameterOverride("action", action));

                // The view is added to the root region under the key "MOPView" and then shown by
                // that same key.
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(mopUiPart, "MOPView");
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("MOPView");
            }
        }

        public void Refresh()
        {
            // The new fetch is merged into the existing DataSet instead of replacing it, so the
            // binding source and the column properties stay attached. Columns absent from the
            // table are dropped (MissingSchemaAction.Ignore). This uses the configured criteria,
            // not the last filter received.
            _mopList.Clear();
            _mopList.Merge(_mopModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder), false, MissingSchemaAction.Ignore);
        }

        /// <summary>
        /// Loads the filter builder and docks its control on the left of the caller's panel. The
        /// control is disposed in OnDispose, not by the panel.
        /// </summary>
        public void NewFilterCriteria(Panel panel)
        {
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);

        }
        public bool MOPListEditingAllowed
        {
            get
            {
                // This is a candidate for configuration
                return false;
            }
        }
        public bool AddEnabled
        {
            get
            {
                // The permission checks are made per type (MOPModel), not per row.
                return AuthorizationRules.CanCreateObject(typeof(MOPModel));
            }
        }

        public string EditButtonText
        {
            get
            {
                // The ampersand marks the mnemonic letter; users without edit rights get a "&View"
                // button instead.
                return AuthorizationRules.CanEditObject(typeof(MOPModel)) ? "&Edit" : "&View";
            }
        }

        public bool DeleteEnabled
        {
            get
            {
                return AuthorizationRules.CanDeleteObject(typeof(MOPModel));
            }
        }

        protected override void BindToDomainModels()
        {
            if (_mopModel == null)
                return;
            // The 'as' cast yields null if the stored configuration is not a ConfiguredList.
            listConfig = BusinessListConfigReader.GetListConfiguration("MOPList") as ConfiguredList;
        }

        protected override void UnbindFromDomainModels()
        {
            // The null guard makes a second call a no-op.
            if (_mopModel == null)
                return;
            _mopModel.Dispose();
            _mopModel = null;
        }

        private void _mopListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list is empty; SelectedId then keeps its previous value.
            if (_mopListBindingSource.Current != null)
            {
                DataRow row = ((DataRowView)_mopListBindingSource.Current).Row;
                // A DBNull or unconvertible MOPId becomes 0, which Edit treats as no selection.
                _selectedId = DBValueToCLRConverter.ToInt(row["MOPId"], 0);
                OnPropertyChanged("SelectedId");
            }
        }

        /// <summary>
        /// A null criteria falls back to the configured one, so List and the filter event share
        /// this path. Each call replaces _mopList with a fresh DataSet.
        /// </summary>
        private void PrepareList(FilterCriteria criteria)
        {
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                _mopList = _mopModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else
                _mopList = _mopModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);

            // Each column carries its caption, format, width and checkbox flag from the list
            // configuration, for the grid control to read.
            foreach (DataColumn column in _mopList.Tables[0].Columns)
            {
                column.AddColumnProperty(ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
                column.AddColumnProperty(ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));
                if (listConfig.IsCheckboxFormat(column.ColumnName))
                    column.AddColumnProperty(ExtendedColumnProperties.ForceBoolean, true); // Used by grid control to paint a checkbox
                column.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));
            }

            _mopList.Tables[0].AddTableProperty(ExtendedTableProperties.FilterStyle, 'D');
            _mopList.Tables[0].AddTableProperty(ExtendedTableProperties.ReadOnly, true);
            // The key is MOPId, the same column that the selection handler reads.
            _mopList.Tables[0].SetPrimaryKey("MOPId");
            // Assigning DataSource rebinds every control bound to List to the new table.
            _mopListBindingSource.DataSource = _mopList.Tables[0];
        }

        private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            // Every list on the broker shares this event name, so events whose short code is not
            // "MOPList" are ignored.
            ListFilterInfo filterInfo = (ListFilterInfo)e.EventData;

            if (filterInfo.ListShortCode == "MOPList")
            {
                PrepareList(new FilterCriteria(filterInfo.FilterCriteria));
                // The row count is written back into the event data, where the publisher can read
                // it.
                filterInfo.RecordCount = _mopList.Tables[0].Rows.Count;
            }
        }
    }
}
