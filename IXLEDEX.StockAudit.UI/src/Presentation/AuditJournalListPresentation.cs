using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Lists.Business;
using VeldeBex.Lists.UI.WinForm.Presenter;
using VeldeBex.Security;
using VeldeBex.Types.Lists;
using VeldeBex.UnityInterception.Configuration;
using VeldeBex.WindowsControls;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.EventBroker;

using IXLEDEX.StockAudit.Business;
using NPOS.Types.StockAudit;

using Microsoft.Practices.Unity;

namespace IXLEDEX.StockAudit.UI.Presentation
{
    using C1.Win.C1FlexGrid;

    using Common.Types;

    /// <summary>
    /// This class is the presentation model for the stock audit journal list. It keeps the grid's
    /// data table in step with broker events for added, updated, closed and deleted journals.
    /// </summary>
    public class AuditJournalListPresentation : PresentationModelBase
    {
        private IStockAuditJournal _stockAuditJournalModel;
        private DataSet _stockAuditList;
        private BindingSource _stockAuditListBindingSource;
        private int _selectedJournalId;
 
        private ConfiguredList listConfig;
        private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;

        public event EventHandler<GlobalEventArgs> AuditJournalDeleted;

        /// <summary>
        ///  Constructor
        /// </summary>
        /// <param name="StockAuditJournalModel"></param>
        public AuditJournalListPresentation(IStockAuditJournal StockAuditJournalModel)
        {
            _stockAuditJournalModel = StockAuditJournalModel;
            DisplayName = "Audit Journal";

            _stockAuditListBindingSource = new BindingSource();
            _stockAuditListBindingSource.CurrentChanged += new EventHandler(_stockAuditListBindingSource_CurrentChanged);


            //Register subscribtion and enable event workflow
            ApplicationEventBroker.Instance.RegisterSubscriber("AuditJournalAdded", HandleAuditJournalAdded);
            ApplicationEventBroker.Instance.RegisterSubscriber("AuditJournalUpdated", HandleAuditJournalUpdated);
            ApplicationEventBroker.Instance.RegisterSubscriber("AuditJournalDeleted", HandleAuditJournalDeleted);
            // A closed journal stays in the list, so it reuses the update handler to refresh the
            // row rather than remove it.
            ApplicationEventBroker.Instance.RegisterSubscriber("AuditJournalClosed", HandleAuditJournalUpdated);

            ApplicationEventBroker.Instance.RegisterPublisher("AuditJournalDeleted", this, "AuditJournalDeleted");

            ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", HandleFilterCriteriaChanged);

            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("AuditJournalList");

            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // The filter UI control is disposed before the presenter that owns it.
            _listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
            _listFilterCriteriaBuilderManagerPresenter.Dispose();

            // Removing a new delegate instance works because delegates with the same target and
            // method compare equal.
            _stockAuditListBindingSource.CurrentChanged -= new EventHandler(_stockAuditListBindingSource_CurrentChanged);
            _stockAuditListBindingSource = null;

            //UnRegister  subscribtion and disable event workflow
            ApplicationEventBroker.Instance.UnregisterSubscriber("AuditJournalAdded", HandleAuditJournalAdded);
            ApplicationEventBroker.Instance.UnregisterSubscriber("AuditJournalUpdated", HandleAuditJournalUpdated);
            ApplicationEventBroker.Instance.UnregisterSubscriber("AuditJournalDeleted", HandleAuditJournalDeleted);
            ApplicationEventBroker.Instance.UnregisterSubscriber("AuditJournalClosed", HandleAuditJournalUpdated);

            ApplicationEventBroker.Instance.UnregisterPublisher("AuditJournalDeleted", this, "AuditJournalDeleted");

            ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", HandleFilterCriteriaChanged);

            // The model is disposed only after the broker subscriptions are removed, so no handler
            // can run against a disposed or null model.
            UnbindFromDomainModels();

            base.OnDispose();
        }

        /// <summary>
        /// Gets the model
        /// </summary>
        public BindingSource List
        {
            get
            {
                // The data is loaded the first time the list is read, not in the constructor, and
                // it is loaded with the configured default criteria.
                if (_stockAuditList == null)
                {
                    PrepareList(listConfig.Criteria);

                    OnDataBindingChanged();
                }

                return _stockAuditListBindingSource;
            }
        }

        /// <summary>
        /// Gets the currently selected journalId from the grid.
        /// </summary>
        public int SelectedJournalId
        {
            get { return _selectedJournalId; }
            private set
            {
                _selectedJournalId = value;
                OnPropertyChanged("SelectedJournalId");
            }
        }

        public bool IsClosed { get { return _stockAuditJournalModel.IsClosed; } }

        /// <summary>
        /// Invokes the view workflow to add a new journal
        /// </summary>
        public void Add()
        {
            //Create the Action the view is to carry out
            UserAction action = new UserAction(UserActions.AddNew, null);

            //Get the required ViewPart from the view composition area
            var stockmanageView = UnityContainerExtensions.Resolve<AuditJournalUI>(Unity.Instance, new ParameterOverride("action", action));
            // The view is added and then shown under the same key, "StockAuditJournalView".
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(stockmanageView, "StockAuditJournalView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("StockAuditJournalView");
        }

        /// <summary>
        /// Invokes the view workflow to edit an existing journal.
        /// </summary>
        public void Edit()
        {
            // An id of 0 or less means no row is selected, so nothing is opened.
            if (_selectedJournalId > 0)
            {
                //Create the Action the view is to carry out
                var lFilterCriteria = new FilterCriteria("AuditJournalId= " + _selectedJournalId);
                UserAction action = new UserAction(UserActions.Open, lFilterCriteria);

                //Get the required ViewPart from the view composition area
                var stockmanageView = UnityContainerExtensions.Resolve<AuditJournalUI>(Unity.Instance, new ParameterOverride("action", action));
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(stockmanageView, "StockAuditJournalView");
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("StockAuditJournalView");
            }
        }

        /// <summary>
        /// Deletes the selected journal
        /// </summary>
        public void Delete()
        {
            // An id of 0 or less means no row is selected, so nothing is deleted.
            if (_selectedJournalId > 0)
            {
                String lMessage = String.Empty;
                String lDocIDValue = LockedDocumentTypes.AuditJournal + "_" + _selectedJournalId;

                // The lock check runs before the confirmation prompt, so the user is never asked
                // to confirm a delete that will be refused. The lock key is the document type, an
                // underscore and the id; for id 42 it ends in "_42".
                if (_stockAuditJournalModel.IsLocked(lDocIDValue, out lMessage))
                {
                    WindowsHelper.ShowMessage(lMessage, MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return;
                }

                if (!WindowsHelper.ConfirmDelete()) return;

                var lFilterCriteria = new FilterCriteria("AuditJournalId= " + _selectedJournalId);

                _stockAuditJournalModel.Delete(lFilterCriteria);
                // The constructor registers this event with the broker as the
                // "AuditJournalDeleted" publisher, which is the same name this class subscribes to
                // for removing rows from the grid.
                OnAuditJournalDeleted(this, new GlobalEventArgs(_selectedJournalId));
            }
        }

        /// <summary>
        /// Creates a presenter responsible for showing a User Interface to filter and search records etc.
        /// </summary>
        /// <param name="panel">Control container the UI is to be docked on</param>
        public void NewFilterCriteria(Panel panel)
        {
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }

        ////////////////////////////////////////////////////////////////////////////////
        #region Security Rules

        /// <summary>
        /// Gets true or false if the user has the rights to add/create a new audit journal entry, or otherwise.
        /// </summary>
        public bool AddEnabled
        {
            get
            {
                // The rule is evaluated on every read, so a change of user rights shows the next
                // time the binding reads this value.
                return AuthorizationRules.CanCreateObject(typeof(StockAuditJournalModel));
            }
        }

        /// <summary>
        /// Gets label for edit button, based on user role.
        /// </summary>
        public string EditButtonText
        {
            get
            {
                // Users without edit rights still open the journal through Edit; only the button
                // label changes.
                return AuthorizationRules.CanEditObject(typeof(StockAuditJournalModel)) ? "&Edit" : "&View";
            }
        }

        /// <summary>
        /// Gets true or false if the user has the rights to delete an audit journal entry, or otherwise.
        /// </summary>
        public bool DeleteEnabled
        {
            get
            {
                return AuthorizationRules.CanDeleteObject(typeof(StockAuditJournalModel));
            }
        }

        #endregion
        ////////////////////////////////////////////////////////////////////////////////

        #region Domain Model Bindings and Handling
        /// <summary>
        /// Binds the domain model to the presentation model.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_stockAuditJournalModel == null) return;

            // The "AuditJournalList" short code must match the one given to the filter presenter
            // and the one checked in HandleFilterCriteriaChanged.
            listConfig = VeldeBex.Lists.Business.BusinessListConfigReader.GetListConfiguration("AuditJournalList");
        }

        /// <summary>
        /// Unbinds the domain model and performs any handling before closing.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_stockAuditJournalModel == null) return;

            _stockAuditJournalModel.Dispose();
            _stockAuditJournalModel = null;
        }
        #endregion

        #region Event Handling

        /// <summary>
        /// Handles change of selected item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _stockAuditListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_stockAuditListBindingSource.Current != null)
            {
                DataRow lCurrentRecord = ((DataRowView)_stockAuditListBindingSource.Current).Row;

                // A missing or unconvertible id becomes 0, which Edit and Delete treat as no
                // selection.
                SelectedJournalId = DBValueToCLRConverter.ToInt(lCurrentRecord["AuditJournalId"], 0);
            }
        }

        /// <summary>
        /// Performs work when a new Audit journal is created.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event data (int - journal id).</param>
        private void HandleAuditJournalAdded(Object sender, GlobalEventArgs e)
        {
            int lJournalIdValue = 0;
            if (int.TryParse(e.EventData.ToString(), out lJournalIdValue))
            {
                FilterCriteria lFilterCriteria = new FilterCriteria("AuditJournalId = " + lJournalIdValue);
                DataSet lStockAuditListDataSet = _stockAuditJournalModel.GetList(listConfig.Columns, lFilterCriteria, null);

                // This is the same keyed merge as the update handler, so a repeated "added" event
                // for one id updates the row and does not duplicate it.
                _stockAuditList.Tables[0].Merge(lStockAuditListDataSet.Tables[0]); 
            }
        }

        /// <summary>
        /// Performs work when an Audit journal is updated or closed.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event data (int - journal id).</param>
        private void HandleAuditJournalUpdated(Object sender, GlobalEventArgs e)
        {
            int lJournalIdValue = 0;
            if (int.TryParse(e.EventData.ToString(), out lJournalIdValue))
            {
                FilterCriteria lFilterCriteria = new FilterCriteria("AuditJournalId = " + lJournalIdValue);
                DataSet lStockAuditListDataSet = _stockAuditJournalModel.GetList(listConfig.Columns, lFilterCriteria, null);

                // Merge matches rows by the AuditJournalId key, so a changed or closed journal
                // refreshes its row in place; if the row is not in the table yet, it is appended.
                _stockAuditList.Tables[0].Merge(lStockAuditListDataSet.Tables[0]); 
            }
        }

        /// <summary>
        /// Performs work when audit journal is deleted.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event data (int - journal id).</param>
        private void HandleAuditJournalDeleted(Object sender, GlobalEventArgs e)
        {
            int lJournalIdValue = 0;
            if (int.TryParse(e.EventData.ToString(), out lJournalIdValue))
            {
                DataRow[] foundRows;
                // When the current filter hides the journal, the select returns no rows and
                // nothing is removed.
                foundRows = _stockAuditList.Tables[0].Select("AuditJournalId= " + lJournalIdValue);

                if (foundRows.Length != 0) _stockAuditList.Tables[0].Rows.Remove(foundRows[0]);
            }
        }

        /// <summary>
        /// If AuditJournalDeleted is not null then it raises the event. 
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event data (int - journal id).</param>
        private void OnAuditJournalDeleted(object sender, GlobalEventArgs e)
        {
            if (AuditJournalDeleted != null) AuditJournalDeleted(sender, e);
        }

        /// <summary>
        /// Walks to data in an easy to use format for the GridView's datasource
        /// </summary>
        /// <param name="criteria">Selection criteria</param>
        private void PrepareList(FilterCriteria criteria)
        {
            //Prepare the list
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                _stockAuditList = _stockAuditJournalModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else
            {
                _stockAuditList = _stockAuditJournalModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);
            }

            // Caption, format, checkbox display and width come from the list configuration, looked
            // up by each returned column name.
            foreach (System.Data.DataColumn lColumn in _stockAuditList.Tables[0].Columns)
            {
                lColumn.AddColumnProperty(ExtendedColumnProperties.Caption, listConfig.GetCaption(lColumn.ColumnName));
                lColumn.AddColumnProperty(ExtendedColumnProperties.Format, listConfig.GetFormat(lColumn.ColumnName));
                if (listConfig.IsCheckboxFormat(lColumn.ColumnName)) lColumn.AddColumnProperty(ExtendedColumnProperties.ForceBoolean, true);
                lColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(lColumn.ColumnName));
            }

            _stockAuditList.Tables[0].AddTableProperty(ExtendedTableProperties.FilterStyle, 'D');
            // The grid is read-only; changes happen only through the journal view opened by Add or
            // Edit.
            _stockAuditList.Tables[0].AddTableProperty(ExtendedTableProperties.ReadOnly, true);
            // The primary key on AuditJournalId is what lets Merge in the added and updated
            // handlers replace an existing row instead of appending a second copy, and it keeps at
            // most one row per id for the delete handler.
            _stockAuditList.Tables[0].SetPrimaryKey("AuditJournalId");

            _stockAuditListBindingSource.DataSource = _stockAuditList.Tables[0];
        }

        /// <summary>
        /// Event handler for Event 'Filter Criteria Changed'
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            ListFilterInfo lFilterEventData = (ListFilterInfo)e.EventData;
            // Every list raises FilterCriteriaChanged through the same broker, so only events for
            // this list's short code are acted on.
            if (lFilterEventData.ListShortCode == "AuditJournalList")
            {
                PrepareList(new FilterCriteria(lFilterEventData.FilterCriteria));
                // The row count is written back into the event data so the filter UI can show how
                // many records matched.
                lFilterEventData.RecordCount = _stockAuditList.Tables[0].Rows.Count;
            }
        }
        #endregion
    }
}
