/*
 * Loads a configured list of good receive advices into a DataSet and exposes its first table
 * through a BindingSource for a read-only grid. The constructor subscribes to an update topic on
 * the event broker and reads the "GoodsReceiveAdviceList" list configuration, but the grid data
 * itself is fetched lazily on the first read of List. Moving the current row records that row's
 * advice document id, and View uses that id to build a filter and open the detail view in the root
 * window. When an update carrying an advice id is published, only that row is re-fetched and
 * merged into the loaded table by primary key. Disposal unsubscribes from the topic and disposes
 * the business model.
 */
using System;
using System.Windows;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.GoodReceiveAdvice;
using VeldeBex.Types.Lists;
using VeldeBex.Lists.Business;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms.Composite;
using System.Windows.Forms;
using Microsoft.Practices.Unity;

namespace IXLEDEX.GoodReceiveAdvice.UI.WinForm.Presentation
{
    /// <summary>
    /// Presentation-model for displaying list of good receive advice in a datagrid.
    /// </summary>
    public class GoodReceiveAdviceListPresentation : VeldeBex.Core.PresentationModelBase
    {
        #region Fields

        /// <summary>
        /// Business model behind every list query. UnbindFromDomainModels disposes it and sets it
        /// to null, so no query can run after disposal.
        /// </summary>
        private IGoodReceiveAdviceBusinessModel _adviceModel;
        /// <summary>
        /// Null until List is first read, and that null check is what triggers PrepareList. The
        /// update handler also tests it to skip merges before any data is loaded.
        /// </summary>
        private DataSet _adviceList;
        private BindingSource _adviceListBindingSource;
        /// <summary>
        /// Key of the row last made current in the grid, copied from its GRCAdviceDocId column. It
        /// keeps its previous value when Current becomes null.
        /// </summary>
        private string _selectedAdviceId;
        /// <summary>
        /// Supplies columns, criteria, sort order, captions, formats and widths. It is set in
        /// BindToDomainModels, which the constructor runs before any data can be loaded.
        /// </summary>
        private ConfiguredList listConfig;

        #endregion

        #region Public Constructors

        public GoodReceiveAdviceListPresentation(IGoodReceiveAdviceBusinessModel adviceModel)
            : base()
        {
            _adviceModel = adviceModel;
            DisplayName = "Good Receive Advices";

            _adviceListBindingSource = new BindingSource();
            _adviceListBindingSource.CurrentChanged += _adviceListBindingSource_CurrentChanged;

            // Subscribes by topic name and handler. OnDispose unregisters with the same pair.
            ApplicationEventBroker.Instance.RegisterSubscriber("GoodReceiveAdviceUpdated", HandleGoodReceiveAdviceUpdated);

            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            _adviceListBindingSource.CurrentChanged -= _adviceListBindingSource_CurrentChanged;
            _adviceListBindingSource = null;

            ApplicationEventBroker.Instance.UnregisterSubscriber("GoodReceiveAdviceUpdated", HandleGoodReceiveAdviceUpdated);

            UnbindFromDomainModels();

            base.OnDispose();
        }

        #endregion

        #region Public Properties

        public BindingSource List
        {
            get
            {
                // On the first read this fetches the data, decorates the columns and raises a
                // binding change. Later reads return the same binding source without querying
                // again.
                if (_adviceList == null)
                {
                    PrepareList();
                    OnDataBindingChanged();
                }

                return _adviceListBindingSource;
            }
        }

        public string SelectedAdviceId
        {
            get
            {
                return _selectedAdviceId;
            }
        }

        #endregion

        #region Public Methods

        public void View()
        {
            // Nothing opens until a row has been selected.
            if (String.IsNullOrEmpty(_selectedAdviceId)) return;

            // Single quotes are doubled so the id keeps the filter literal intact. For example,
            // the id AB'1 becomes 'AB''1'.
            FilterCriteria criteria = new FilterCriteria("GRCAdviceDocId = '" + _selectedAdviceId.Replace("'", "''") + "'");

            UserAction action = new UserAction(UserActions.EditView, criteria);

            // The container builds the detail view and receives the EditView action as its
            // "action" constructor argument.
            var page = Unity.Instance.Resolve<UI.WinForm.Views.GoodReceiveAdvice>(new Microsoft.Practices.Unity.ParameterOverride("action", action));

            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow)
                .AddView(page, "GRCAdviceView");

            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow)
                .ShowView("GRCAdviceView");
        }

        public void Refresh()
        {
            // Clearing and then merging refills the same DataSet and table instances, so the
            // binding source stays attached. With preserveChanges false, incoming values win, and
            // MissingSchemaAction.Ignore drops any column the loaded schema lacks.
            _adviceList.Clear();
            _adviceList.Merge(_adviceModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder), false, MissingSchemaAction.Ignore);
        }

        public bool AdviceListEditingAllowed
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region Protected Methods

        protected override void BindToDomainModels()
        {
            if (_adviceModel == null) return;

            listConfig = BusinessListConfigReader.GetListConfiguration("GoodsReceiveAdviceList");
        }

        protected override void UnbindFromDomainModels()
        {
            if (_adviceModel == null) return;

            // The presentation owns the model, so it disposes it here.
            _adviceModel.Dispose();
            _adviceModel = null;
        }

        #endregion

        #region Private Methods

        void _adviceListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_adviceListBindingSource.Current != null)
            {
                // Current is a DataRowView because the DataSource is a DataTable.
                DataRow row = ((DataRowView)_adviceListBindingSource.Current).Row;
                // The converter receives an empty string as its default value.
                _selectedAdviceId = DBValueToCLRConverter.ToString(row["GRCAdviceDocId"], "");
                OnPropertyChanged("SelectedAdviceId");
            }
        }

        private void PrepareList()
        {
            _adviceList = _adviceModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);

            // Each column is looked up in the configuration by name to get its caption, format and
            // width. Checkbox-format columns are additionally forced to display as booleans.
            foreach (DataColumn col in _adviceList.Tables[0].Columns)
            {
                col.AddColumnProperty(ExtendedColumnProperties.Caption, listConfig.GetCaption(col.ColumnName));
                col.AddColumnProperty(ExtendedColumnProperties.Format, listConfig.GetFormat(col.ColumnName));

                if (listConfig.IsCheckboxFormat(col.ColumnName))
                    col.AddColumnProperty(ExtendedColumnProperties.ForceBoolean, true);

                col.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(col.ColumnName));
            }

            _adviceList.Tables[0].AddTableProperty(ExtendedTableProperties.ReadOnly, true);
            _adviceList.Tables[0].AddTableProperty(ExtendedTableProperties.FilterStyle, 'D');

            // The primary key on GRCAdviceDocId lets the update handler's Merge replace an
            // existing row instead of appending a second copy.
            _adviceList.Tables[0].SetPrimaryKey("GRCAdviceDocId");
            _adviceListBindingSource.DataSource = _adviceList.Tables[0];
        }

        private void HandleGoodReceiveAdviceUpdated(object sender, GlobalEventArgs e)
        {
            // Updates that arrive before the first load are ignored, because that load fetches
            // current data anyway.
            if (_adviceList != null && !string.IsNullOrEmpty(e.EventData.ToString()))
            {

                //Get the updated item in filter and merge it into the present list.
                FilterCriteria criteria = new FilterCriteria("GRCAdviceDocId = '" + e.EventData.ToString().Replace("'", "''") + "'");

                // Uses the same configured columns, so the merged row matches the table's schema,
                // but filters to the single id and passes no sort order.
                System.Data.DataSet newList = _adviceModel.GetList(listConfig.Columns, criteria, null);

                // Merge matches rows on the primary key. A known id updates its row in place, and
                // an id not yet in the list is added as a new row.
                _adviceList.Tables[0].Merge(newList.Tables[0]);
            }
        }

        #endregion
    }
}
