/*
 * Supplies the local VAT list, its current selection and its filtering to the list view. The
 * constructor reads the LocalVATList configuration, subscribes to the application-wide
 * FilterCriteriaChanged event and builds the filter builder presenter. The first read of List
 * loads the rows with the configured default criteria. Each later filter change reloads through
 * PrepareList into the same BindingSource and records the criteria that Refresh reuses. Moving the
 * current row updates SelectedId, which ShowSlabs uses to open a slab view, and OnDispose undoes
 * the subscriptions and disposes the filter presenter and the domain model.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Core;
using VeldeBex.Types.Lists;
using VeldeBex.Lists.Business;
using VeldeBex.Lists.UI.WinForm.Presenter;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using NPOS.Types.LocalVAT;
using IXLEDEX.LocalVAT.UI;

namespace IXLEDEX.LocalVAT.UI.Presentation
{
    public class LocalVATListPresentation : PresentationModelBase
    {
        private ILocalVAT _localVATModel;
        private DataSet _localVATList;
        private BindingSource _localVATListBindingSource;
        /// <summary>
        /// VATId of the current row, or empty when there is none; an empty value turns ShowSlabs
        /// into a no-op.
        /// </summary>
        private string _selectedId;
        private ConfiguredList listConfig;
        /// <summary>
        /// Criteria of the last load, reused by Refresh so that a refresh keeps the user's filter.
        /// </summary>
        private FilterCriteria _currentCriteria;
        private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;

        public LocalVATListPresentation(ILocalVAT localVATModel)
        {
            _localVATModel = localVATModel;
            DisplayName = "Local VATs";
            _localVATListBindingSource = new BindingSource();
            _localVATListBindingSource.CurrentChanged += _localVATListBindingSource_CurrentChanged;
            // The broker is application-wide, so this handler receives changes from every list.
            // HandleFilterCriteriaChanged filters them by short code, and OnDispose must
            // unregister it.
            ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", HandleFilterCriteriaChanged);
            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("LocalVATList");
            // Called last so that listConfig is set before anything reads List.
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            _listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
            _listFilterCriteriaBuilderManagerPresenter.Dispose();
            _localVATListBindingSource.CurrentChanged -= _localVATListBindingSource_CurrentChanged;
            ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", HandleFilterCriteriaChanged);
            _localVATListBindingSource = null;
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #region public properties and methods

        /// <summary>
        /// the list
        /// </summary>
        public BindingSource List
        {
            get
            {
                // Only the first read loads. After that the DataSet stays non-null, and reloads
                // come only from filter changes or Refresh.
                if (_localVATList == null)
                {
                    PrepareList(listConfig.Criteria);
                    OnDataBindingChanged();
                }
                return _localVATListBindingSource;
            }
        }

        public string SelectedId
        {
            get
            {
                return _selectedId;
            }
        }
        public void ShowSlabs()
        {
            if (string.IsNullOrEmpty(_selectedId)) return;

            string filter = string.Empty;
            // Single quotes are doubled for the filter expression, so an id of A'1 becomes VATId =
            // 'A''1'.
            filter = "VATId = '" + _selectedId.Replace("'", "''") + "'";

            // Checked before any view is built, so a VAT without slab ranges gets only an
            // information message.
            if (!_localVATModel.isRangeApplicable(_selectedId))
            {
                WindowsHelper.ShowMessage("VAT slab range is not applicable for this VAT",MessageBoxIcon.Information);
                return;
            }
            FilterCriteria criteria = new FilterCriteria(filter);
            // The Add action carries the criteria, and VATRangeUI turns Add into a load of the
            // ranges for this VATId when it is shown.
            var action = new UserAction(UserActions.Add, criteria);
            // The override name action matches VATRangeUI's constructor parameter; its
            // presentation model parameter is left to the container to supply.
            ViewPart entityUI = VeldeBex.Unity.Instance.Resolve<VATRangeUI>(new ParameterOverride("action", action));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(entityUI, "VATView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("VATView");
        }
        
        /// <summary>
        /// Clears the loaded table and merges fresh rows for the active criteria into the DataSet,
        /// keeping its schema; this relies on the
        /// primary key set in PrepareList so that rows match up. It throws if the list has not been
        /// loaded yet.
        /// </summary>
        public void Refresh()
        {
            _localVATList.Tables[0].Clear();
            // Uses _currentCriteria, not the configured default. With preserveChanges false the
            // fresh values win, and MissingSchemaAction.Ignore drops any columns beyond those of
            // the loaded table.
            _localVATList.Merge(_localVATModel.GetList(listConfig.Columns, _currentCriteria, listConfig.SortOrder), false, MissingSchemaAction.Ignore);
        }
            
        public void NewFilterCriteria(Panel panel)
        {
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }

        #endregion

        #region domain model binding methods

        /// <summary>
        /// override binding methods
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_localVATModel == null) return;
            listConfig = BusinessListConfigReader.GetListConfiguration("LocalVATList");
            
        }

        protected override void UnbindFromDomainModels()
        {
            // Disposes the injected domain model, so the instance passed to the constructor must
            // not be used once this model is disposed.
            if (_localVATModel == null) return;
            _localVATModel.Dispose();
            _localVATModel = null;
        }

        #endregion

        #region event handlers
        private void _localVATListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is not a DataRowView when the list is empty or not yet bound; the selection
            // is then cleared and listeners are notified.
            DataRowView rowView = _localVATListBindingSource.Current as DataRowView;
            if (rowView == null)
            {
                _selectedId = string.Empty;
                OnPropertyChanged("SelectedId");
                return;
            }
            DataRow row = rowView.Row;
            _selectedId = DBValueToCLRConverter.ToString(row["VATId"],"");
            OnPropertyChanged("SelectedId");
        }

        #endregion

        #region private methods

        private void PrepareList(FilterCriteria criteria)
        {
            // A null criteria means the configured default. In both branches _currentCriteria then
            // records what was loaded.
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                _localVATList = _localVATModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else
                _localVATList = _localVATModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);
            _currentCriteria = criteria;

            // Each column takes its caption, format and width from the LocalVATList configuration;
            // ForceBoolean is set only on columns the configuration marks as checkboxes.
            foreach (DataColumn column in _localVATList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));
                if (listConfig.IsCheckboxFormat(column.ColumnName)) Utilities.AddColumnProperty(column, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));
            }

            Utilities.AddTableProperty(_localVATList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            Utilities.AddTableProperty(_localVATList.Tables[0], ExtendedTableProperties.ReadOnly, true);
            Utilities.SetPrimaryKey(_localVATList.Tables[0], "VatId");
            // Swaps the new table into the existing BindingSource, so views bound to it show the
            // reloaded rows without rebinding.
            _localVATListBindingSource.DataSource = _localVATList.Tables[0];
        }

        private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            // The cast requires every FilterCriteriaChanged publisher to send a ListFilterInfo.
            ListFilterInfo filterInfo = (ListFilterInfo)e.EventData;
            if (filterInfo.ListShortCode == "LocalVATList")
            {
                PrepareList(new FilterCriteria(filterInfo.FilterCriteria));
                // The row count is written back into the shared event data, where the publisher of
                // the event can read it.
                filterInfo.RecordCount = _localVATList.Tables[0].Rows.Count;
            }
        }
        #endregion
    }
}
