/*
 * Shows a read-only list of list configurations and opens editors for the one that is selected.
 * The rows are loaded the first time List is read, and selection changes update SelectedListId.
 * Edit and EditFieldWidth resolve a view from the Unity container with a Get action filtered on
 * that id and show it in the root window region. When a ListConfigUpdated event arrives, its data
 * is read as a list id, that list's row is fetched again, and the row is merged into the loaded
 * table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using C1.Win.C1FlexGrid;

using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

using VeldeBex.Types.Lists;
using Microsoft.Practices.Unity;

namespace VeldeBex.Lists.UI.WinForm.Presentation
{
    public class ListConfigListPresentation : PresentationModelBase
    {
        private IListConfig _listConfigModel = null;
        /// <summary>
        /// Stays null until List is first read, which triggers PrepareList.
        /// </summary>
        private DataSet _listConfig = null;


        private BindingSource _listConfigBindingSource;

        private int _selectedListId;
        /// <summary>
        /// PrepareList and HandleListUpdated share these columns, so merged rows have the same
        /// shape as the loaded table.
        /// </summary>
        private string _listConfigListColumns;

        public ListConfigListPresentation(IListConfig listConfigModel)
        {
            _listConfigModel = listConfigModel;

            DisplayName = "List Configuratioon";

            _listConfigBindingSource = new BindingSource();
            _listConfigBindingSource.CurrentChanged += new EventHandler(_listConfigBindingSource_CurrentChanged);

            // Subscribes for updates sent as ListConfigUpdated; OnDispose unregisters under the
            // same name.
            ApplicationEventBroker.Instance.RegisterSubscriber("ListConfigUpdated", new EventHandler<GlobalEventArgs>(HandleListUpdated));

            _listConfigListColumns = "ListId, ListShortCode, ListName, Description";

            // create binding to domain lists.
            BindToDomainModels();
        }


        #region Disposal

        protected override void OnDispose()
        {
            _listConfigBindingSource.CurrentChanged -= new EventHandler(_listConfigBindingSource_CurrentChanged);
            _listConfigBindingSource = null;
            ApplicationEventBroker.Instance.UnregisterSubscriber("ListConfigUpdated", new EventHandler<GlobalEventArgs>(HandleListUpdated));
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion


        public BindingSource List
        {
            get 
            {
                // Loads the rows only on the first read and then raises a data binding change so
                // bound views pick up the new DataSource.
                if (_listConfig == null)
                {
                    PrepareList();
                    OnDataBindingChanged();
                }

                return _listConfigBindingSource;
            }
        }


        public int SelectedListId
        {
            get { return _selectedListId; }
        }

        public override bool IsDirty
        {
            get { return _listConfigModel.IsDirty; }
            protected set { base.IsDirty = value; }
        }

        #region Public methods


        public void Edit()
        {
            // A value of 0 means no row is selected, so nothing opens.
            if (_selectedListId <= 0)
                return;

            FilterCriteria criteria = new FilterCriteria(@"ListId = " + _selectedListId);
            UserAction action = new UserAction(UserActions.Get, criteria);
            // The override supplies the Get action to the constructor parameter named action of
            // the resolved view.
            ViewPart view = Unity.Instance.Resolve<ListConfigUI>(new ParameterOverride(@"action", action));
            // The view is added under a name and then shown by that same name.
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(view, "ListConfigView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("ListConfigView");
        }


        public void EditFieldWidth()
        {
            if (_selectedListId <= 0)
                return;

            FilterCriteria criteria = new FilterCriteria(@"ListId = " + _selectedListId);
            UserAction action = new UserAction(UserActions.Get, criteria);
            ViewPart view = Unity.Instance.Resolve<FieldWidthUI>(new ParameterOverride(@"action", action));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(view, "FieldListView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("FieldListView");
        }


        #endregion


        #region Bind/Unbind models


        protected override void BindToDomainModels()
        {
            if (_listConfigModel == null)
                return;
        }



        protected override void UnbindFromDomainModels()
        {
            if (_listConfigModel == null)
                return;
            _listConfigModel.Dispose();
            // Clearing the field makes a repeated unbind return at the null guard.
            _listConfigModel = null;
        }


        #endregion

        private void _listConfigBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_listConfigBindingSource.Current != null)
            {
                System.Data.DataRow row = ((DataRowView)_listConfigBindingSource.Current).Row;
                // A null ListId becomes 0, which Edit and EditFieldWidth treat as no selection.
                _selectedListId = DBValueToCLRConverter.ToInt(row["ListId"], 0);
            }
            else
            {
                _selectedListId = 0;
            }
            OnPropertyChanged("SelectedListId");
        }


        private void HandleListUpdated(object sender, GlobalEventArgs e)
        {
            int listId;
            // Event data that does not parse as an integer is ignored.
            if( int.TryParse(e.EventData.ToString(), out listId))
            {
                FilterCriteria criteria = new FilterCriteria(@"ListId = " + listId);
                ColumnList columns = new ColumnList(_listConfigListColumns);
                DataSet listData = _listConfigModel.GetList(columns, criteria);
                // The list must already have been read so that _listConfig is loaded. Because
                // PrepareList set ListId as the primary key, a row with an existing id is updated
                // in place, while a new id adds a row.
                _listConfig.Tables[0].Merge(listData.Tables[0]);
            }
        }


        private void PrepareList()
        {
            _listConfig = _listConfigModel.GetList(new ColumnList(_listConfigListColumns), null);
            // The 'D' filter style and the ReadOnly flag are attached as table properties for the
            // bound grid to read.
            _listConfig.Tables[0].AddTableProperty(ExtendedTableProperties.FilterStyle, 'D');
            _listConfig.Tables[0].AddTableProperty(ExtendedTableProperties.ReadOnly, true);
            // The primary key is what lets HandleListUpdated merge rows by ListId instead of
            // appending duplicates.
            _listConfig.Tables[0].SetPrimaryKey("ListId");
            _listConfigBindingSource.DataSource = _listConfig.Tables[0];
        }
    }
}
