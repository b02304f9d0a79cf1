/*
 * Presents a list of stock audit journals and starts add, edit and delete actions from it. The
 * list is loaded lazily from the business model on first read of List, using column, criteria and
 * sort settings read from the "AuditJournalList" configuration when the object is built.
 * Application broker topics for added, updated, closed and deleted journals keep the loaded table
 * in step by re-fetching or removing single rows. The current row of the binding source sets
 * SelectedJournalId, which Edit and Delete use. OnDispose undoes every subscription and disposes
 * the model.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Lists.Business;
using VeldeBex.Security;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using IXLEDEX.StockAudit.Business;
using NPOS.Types.StockAudit;

namespace IXLEDEX.StockAudit.UI.WinForm.Presentation
{
    /// <summary>
    /// Holds the model, the lazily loaded DataSet and the selected id that the list, the commands
    /// and the broker handlers share.
    /// </summary>
    public class AuditJournalListPresentation : PresentationModelBase
    {
        /// <summary>
        /// Raised by Delete after a successful delete, carrying the deleted id; the constructor
        /// registers it with the broker as the publisher for the "AuditJournalDeleted" topic.
        /// </summary>
        public event EventHandler<GlobalEventArgs> AuditJournalDeleted;

        private IStockAuditJournal _stockAuditJournalModel;

        /// <summary>
        /// Stays null until the List getter first runs, and the broker handlers use that null as
        /// their "not loaded yet" test.
        /// </summary>
        private DataSet _stockAuditList;
        private BindingSource _stockAuditListBindingSource;
        /// <summary>
        /// Stays 0 until a row becomes current, so Edit and Delete treat any value of 0 or less as
        /// "nothing selected".
        /// </summary>
        private int _selectedJournalId;

        /// <summary>
        /// Filled by BindToDomainModels; PrepareList and the added and updated handlers read its
        /// Columns, so it must be set before either runs.
        /// </summary>
        private ConfiguredList listConfig;

        public AuditJournalListPresentation(IStockAuditJournal StockAuditJournalModel)
        {
            _stockAuditJournalModel = StockAuditJournalModel;
            DisplayName = "Audit Journal";
            // The binding source exists before any data does, so bound controls can attach to List
            // before the DataSet is fetched.
            _stockAuditListBindingSource = new BindingSource();
            _stockAuditListBindingSource.CurrentChanged +=
                new EventHandler(_stockAuditListBindingSource_CurrentChanged);

            ApplicationEventBroker.Instance.RegisterSubscriber(
                "AuditJournalAdded", HandleAuditJournalAdded);

            ApplicationEventBroker.Instance.RegisterSubscriber(
                "AuditJournalUpdated", HandleAuditJournalUpdated);

            ApplicationEventBroker.Instance.RegisterSubscriber(
                "AuditJournalDeleted", HandleAuditJournalDeleted);

            // A closed journal reuses the update handler, so its row is re-fetched the same way as
            // an edited one.
            ApplicationEventBroker.Instance.RegisterSubscriber(
                "AuditJournalClosed", HandleAuditJournalUpdated);

            ApplicationEventBroker.Instance.RegisterPublisher(
                "AuditJournalDeleted", this, "AuditJournalDeleted");

            //Bind the page to the Domain Model
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // A new delegate for the same instance method compares equal to the one added in the
            // constructor, so this removes the original handler.
            _stockAuditListBindingSource.CurrentChanged -=
                new EventHandler(_stockAuditListBindingSource_CurrentChanged);
            _stockAuditListBindingSource = null;

            ApplicationEventBroker.Instance.UnregisterSubscriber(
                "AuditJournalAdded", HandleAuditJournalAdded);
            ApplicationEventBroker.Instance.UnregisterSubscriber(
                "AuditJournalUpdated", HandleAuditJournalUpdated);
            ApplicationEventBroker.Instance.UnregisterSubscriber(
                "AuditJournalDeleted", HandleAuditJournalDeleted);
            ApplicationEventBroker.Instance.UnregisterSubscriber(
                "AuditJournalClosed", HandleAuditJournalUpdated);

            // The arguments match the constructor's RegisterPublisher call, including the event
            // name string.
            ApplicationEventBroker.Instance.UnregisterPublisher(
                "AuditJournalDeleted",
                this,
                "AuditJournalDeleted");

            //Unbind the page from the Domain Model
            UnbindFromDomainModels();

            base.OnDispose();
        }

        public BindingSource List
        {
            get
            {
                // The first read fetches and decorates the table, then raises OnDataBindingChanged
                // once; later reads return the same binding source without going back to the
                // model.
                if (_stockAuditList == null)
                {
                    //Populate _stockAuditList with DataSet returned by the Business Object.
                    PrepareList();
                    OnDataBindingChanged();
                }
                return this._stockAuditListBindingSource;
            }
        }

        public int SelectedJournalId
        {
            get { return this._selectedJournalId; }
            private set
            {
                this._selectedJournalId = value;
                // The setter is private and raises PropertyChanged, so only the CurrentChanged
                // handler moves the selection.
                OnPropertyChanged("SelectedJournalId");
            }
        }

        public bool IsClosed
        {
            get
            {
                return _stockAuditJournalModel.IsClosed;
            }
        }

        public void Add()
        {
            string SuggestedSettlementThreshold = "";
            // The action goes ahead only when this call returns true; on false the text placed in
            // the out argument is shown as an error and no view opens. Edit and Delete start with
            // the same check.
            bool isSettlementThresholdCrossed = _stockAuditJournalModel.IsSettlementThresholdCrossed(out SuggestedSettlementThreshold);
            if (!isSettlementThresholdCrossed)
            {
                WindowsHelper.ShowMessage(SuggestedSettlementThreshold, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            UserAction useraction = new UserAction(UserActions.AddNew, null);
            // The AuditJournalUI view is resolved with an AddNew action and no filter; the
            // "action" override replaces the container's constructor argument of that name.
            ViewPart v = Unity.Instance.Resolve<AuditJournalUI>(new ParameterOverride("action", useraction));
            // The view is added and then shown under the same key, "StockAuditJournalView", which
            // Edit also uses.
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(v, "StockAuditJournalView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("StockAuditJournalView");
        }

        public void Edit()
        {
            string SuggestedSettlementThreshold = "";
            bool isSettlementThresholdCrossed = _stockAuditJournalModel.IsSettlementThresholdCrossed(out SuggestedSettlementThreshold);
            if (!isSettlementThresholdCrossed)
            {
                WindowsHelper.ShowMessage(SuggestedSettlementThreshold, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            if (_selectedJournalId <= 0)
                return;

            // For a selected id of 42 the filter text is "AuditJournalId= 42", passed to the view
            // as an EditExisting action.
            FilterCriteria filter = new FilterCriteria("AuditJournalId= " + _selectedJournalId);
            UserAction useraction = new UserAction(UserActions.EditExisting, filter);
            ViewPart v = Unity.Instance.Resolve<AuditJournalUI>(new ParameterOverride("action", useraction));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(v, "StockAuditJournalView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("StockAuditJournalView");
        }

        public void Delete()
        {
            string SuggestedSettlementThreshold = "";
            bool isSettlementThresholdCrossed = _stockAuditJournalModel.IsSettlementThresholdCrossed(out SuggestedSettlementThreshold);
            if (!isSettlementThresholdCrossed)
            {
                WindowsHelper.ShowMessage(SuggestedSettlementThreshold, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            if (_selectedJournalId <= 0) 
                return;

            string lockedBy = string.Empty;
            // The lock key joins the document type and the id with an underscore, such as
            // StockAudit_42, and must match the key used when the journal is opened for editing.
            string documentId = LockedDocumentTypes.StockAudit + "_" + _selectedJournalId.ToString();

            // A locked journal is not deleted; the out text shown to the user comes from IsLocked.
            if (_stockAuditJournalModel.IsLocked(documentId, out lockedBy))
            {
                WindowsHelper.ShowMessage(lockedBy, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            if (!WindowsHelper.ConfirmDelete()) 
                return;
            
            FilterCriteria filter = new FilterCriteria("AuditJournalId= " + _selectedJournalId);
            // Delete does not touch the local table itself; the row is removed in
            // HandleAuditJournalDeleted, which subscribes to the same topic this class publishes
            // on.
            _stockAuditJournalModel.Delete(filter);

            OnAuditJournalDeleted(this, new GlobalEventArgs(_selectedJournalId));
        }

        /// <summary>
        /// Gets a value indicating whether Add is allowed.
        /// </summary>
        /// <value><c>true</c> if Add is allowed; otherwise, <c>false</c>.</value>
        public Boolean AddEnabled
        {
            get
            {
                // Permission is checked against the StockAuditJournalModel type rather than a
                // particular journal, so the result is the same for every row.
                return AuthorizationRules.CanCreateObject(typeof(StockAuditJournalModel));
            }
        }

        /// <summary>
        /// Gets the text that will appear on the Edit button, depending on whether the
        /// authenticated user has permission to edit the business object.
        /// </summary>
        /// <value>"&amp;View" if the user cannot edit the business object; otherwise, "&amp;Edit"</value>
        public String EditButtonText
        {
            get
            {
                return AuthorizationRules.CanEditObject(typeof(StockAuditJournalModel)) ? "&Edit" : "&View";
            }
        }

        /// <summary>
        /// Gets a value indicating whether Delete is allowed.
        /// </summary>
        /// <value><c>true</c> if Delete is allowed; otherwise, <c>false</c>.</value>
        public Boolean DeleteEnabled
        {
            get
            {
                return AuthorizationRules.CanDeleteObject(typeof(StockAuditJournalModel));
            }
        }

        #region IDataBindable Members
        /// <summary>
        /// Binds to domain models.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_stockAuditJournalModel == null)
                return;

            // Only the list configuration is loaded here; the data itself waits for the first read
            // of List.
            listConfig = BusinessListConfigReader.GetListConfiguration("AuditJournalList");
        }

        /// <summary>
        /// Unbinds from domain models.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_stockAuditJournalModel == null)
                return;

            _stockAuditJournalModel.Dispose();
            _stockAuditJournalModel = null;
        }
        #endregion

        /// <summary>
        /// BindingSource CurrentChanged event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _stockAuditListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list is empty, and then the previous SelectedJournalId is
            // kept.
            if (_stockAuditListBindingSource.Current != null)
            {
                DataRow row = ((DataRowView)this._stockAuditListBindingSource.Current).Row;

                // The AuditJournalId column of the current row is converted with 0 as the fallback
                // value passed in, which Edit and Delete treat as "no selection".
                this.SelectedJournalId = DBValueToCLRConverter.ToInt(row["AuditJournalId"], 0);
            }
        }

        /// <summary>
        /// Event handler for the AuditJournalAdded event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GlobalEventArgs"/> instance containing the event data.</param>
        private void HandleAuditJournalAdded(object sender, GlobalEventArgs e)
        {
            if (_stockAuditList == null)
                return;

            int auditJournalId;

            // EventData is parsed from its string form, so an id that is not an integer is ignored
            // without error.
            if (Int32.TryParse(e.EventData.ToString(), out auditJournalId))
            {
                FilterCriteria filter = new FilterCriteria("AuditJournalId = " + auditJournalId);
                // These handlers do nothing until the list has been loaded through the List
                // property; until then _stockAuditList is null.
                DataSet updatedDataset = _stockAuditJournalModel.GetList(listConfig.Columns, filter, null);

                // Merge matches rows on the AuditJournalId primary key set in PrepareList, so a
                // new id adds a row and an existing id has its values replaced.
                _stockAuditList.Tables[0].Merge(updatedDataset.Tables[0]);
            }
        }

        private void HandleAuditJournalUpdated(object sender, GlobalEventArgs e)
        {
            if (_stockAuditList == null)
                return;

            int auditJournalId;

            if (Int32.TryParse(e.EventData.ToString(), out auditJournalId))
            {
                FilterCriteria filter = new FilterCriteria("AuditJournalId = " + auditJournalId);
                // Only the changed journal is re-fetched, with the configured columns and no sort,
                // instead of reloading the whole list.
                DataSet updatedDataset = _stockAuditJournalModel.GetList(listConfig.Columns, filter, null);

                _stockAuditList.Tables[0].Merge(updatedDataset.Tables[0]);
            }
        }

        private void HandleAuditJournalDeleted(object sender, GlobalEventArgs e)
        {
            if (_stockAuditList == null)
                return;

            int auditJournalId;

            if (Int32.TryParse(e.EventData.ToString(), out auditJournalId))
            {
                // Only the first matching row is removed; with AuditJournalId as primary key there
                // is at most one, and an id not in the table leaves it unchanged.
                DataRow[] rowsToRemove = _stockAuditList.Tables[0].Select("AuditJournalId= " + auditJournalId);
                if (rowsToRemove.Length > 0)
                    _stockAuditList.Tables[0].Rows.Remove(rowsToRemove[0]);

            }
        }

        private void OnAuditJournalDeleted(object sender, GlobalEventArgs e)
        {
            // With no subscribers the event is null and nothing is raised.
            if (AuditJournalDeleted != null)
                AuditJournalDeleted(sender, e);
        }

        #region Private Methods

        /// <summary>
        /// Populates <see cref="_stockAuditList"/> with DataSet returned by the Business Object.
        /// </summary>
        private void PrepareList()
        {
            // The configured columns, criteria and sort order decide which rows and fields appear;
            // only the first table of the returned DataSet is used from here on.
            _stockAuditList = _stockAuditJournalModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);

            foreach (DataColumn column in _stockAuditList.Tables[0].Columns)
            {
                // Each column gets caption, format and width from the configuration by column
                // name, and the ForceBoolean property only when its format is a checkbox.
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));

                if (listConfig.IsCheckboxFormat(column.ColumnName))
                    Utilities.AddColumnProperty(column, ExtendedColumnProperties.ForceBoolean, true);

                Utilities.AddColumnProperty(column, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));
            }

            Utilities.AddTableProperty(_stockAuditList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            Utilities.AddTableProperty(_stockAuditList.Tables[0], ExtendedTableProperties.ReadOnly, true);

            // The primary key lets the Merge calls in the added and updated handlers replace rows
            // instead of duplicating them.
            Utilities.SetPrimaryKey(_stockAuditList.Tables[0], "AuditJournalId");

            // The data source is assigned last, so bound controls see a table that already has its
            // extended properties and key.
            _stockAuditListBindingSource.DataSource = _stockAuditList.Tables[0];
        }
        #endregion
    }
}
