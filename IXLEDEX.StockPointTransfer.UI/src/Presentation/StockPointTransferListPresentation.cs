/*
 * Backs the list of stock point transfer documents and its actions. The constructor reads the
 * "StockTransferList" list configuration in BindToDomainModels, so reading List loads rows only
 * after that. The first read of List fetches and decorates the table and binds it to a
 * BindingSource, whose current row sets SelectedSTFId for Edit, Delete and the report. Broker
 * events for added, updated and deleted transfers patch single rows in place, and
 * FilterCriteriaChanged reloads the whole table. The model passed to the constructor is disposed
 * with this presentation.
 */
using System;
using System.Collections.Generic;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.UI;
using VeldeBex.EventBroker;
using IXLEDEX.StockPointTransfer.Business;
using IXLEDEX.StockPointTransfer;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.CompositeUI;
using NPOS.Types;
using NPOS.Types.StockPointTransfer;

using Microsoft.Practices.Unity;


using System.Data;
using VeldeBex.Security;
using VeldeBex.Types.Data;
using VeldeBex.Types.Lists;

using VeldeBex.Security.Business;

using IXLEDEX.Report.UI;

using VeldeBex.Lists.UI.WinForm.Business;
using VeldeBex.Lists.Business;

using VeldeBex.Lists.UI.WinForm.Presenter;

using VeldeBex.Core.Persistence;

namespace IXLEDEX.StockPointTransfer.UI.Presentation
{
    public class StockPointTransferListPresentation : PresentationModelBase
    {
        #region Data Members

        IStockPointTransfer _stockPointTransferModel;

        DataSet _stockPointTransferList;
        BindingSource _stockPointTransferListBindingSource;

        int _selectedSTFId;
        /// <summary>
        /// Receives the reason text from CanPrint when PrintEnabled is read.
        /// </summary>
        string failure;
        #endregion

        #region Events

        public event EventHandler<GlobalEventArgs> StockPointTransferDeleted;

        private void OnStockPointTransferDeleted(object sender, GlobalEventArgs e)
        {
            if (StockPointTransferDeleted != null) StockPointTransferDeleted(sender, e);
        }

        #endregion

        /// <summary>
        /// Set by BindToDomainModels and stays null when no model was given. List, PrepareList and
        /// the add and update handlers all read it.
        /// </summary>
        private ConfiguredList listConfig;

        #region Constructors

        public StockPointTransferListPresentation(IStockPointTransfer stockPointTransferModel)
        {
            _stockPointTransferModel = stockPointTransferModel;
            DisplayName = "Stock Point Transfer";
            _stockPointTransferListBindingSource = new BindingSource();
            _stockPointTransferListBindingSource.CurrentChanged += new EventHandler(_stockPointTransferListBindingSource_CurrentChanged);

            ApplicationEventBroker.Instance.RegisterSubscriber("StockPointTransferAdded",
                new EventHandler<GlobalEventArgs>(HandleStockPointTransferAdded));

            ApplicationEventBroker.Instance.RegisterSubscriber("StockPointTransferUpdated",
                new EventHandler<GlobalEventArgs>(HandleStockPointTransferUpdated));

            ApplicationEventBroker.Instance.RegisterSubscriber("StockPointTransferDeleted",
                new EventHandler<GlobalEventArgs>(HandleStockPointTransferDeleted));

            ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged",
                new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));

            // Builds filter criteria for the same list short code that HandleFilterCriteriaChanged
            // accepts. NewFilterCriteria places its UI, and OnDispose disposes both.
            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("StockTransferList");

            // Delete does not touch the table itself. Removing the row is left to
            // HandleStockPointTransferDeleted, which is subscribed above to the same event name.
            ApplicationEventBroker.Instance.RegisterPublisher("StockPointTransferDeleted", this, "StockPointTransferDeleted");

            BindToDomainModels();
        }

        #endregion

        FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;

        #region IDisposable Members

        protected override void OnDispose()
        {
            _listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
            _listFilterCriteriaBuilderManagerPresenter.Dispose();

            // Removing a newly created delegate works because delegate equality compares target
            // and method.
            _stockPointTransferListBindingSource.CurrentChanged -= new EventHandler(_stockPointTransferListBindingSource_CurrentChanged);
            _stockPointTransferListBindingSource = null;

            ApplicationEventBroker.Instance.UnregisterSubscriber("StockPointTransferAdded",
                new EventHandler<GlobalEventArgs>(HandleStockPointTransferAdded));

            ApplicationEventBroker.Instance.UnregisterSubscriber("StockPointTransferUpdated",
                new EventHandler<GlobalEventArgs>(HandleStockPointTransferUpdated));

            ApplicationEventBroker.Instance.UnregisterSubscriber("StockPointTransferDeleted",
                new EventHandler<GlobalEventArgs>(HandleStockPointTransferDeleted));

            ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged",
                new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));

            ApplicationEventBroker.Instance.UnregisterPublisher("StockPointTransferDeleted", this, "StockPointTransferDeleted");

            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #region Public Presenter Properties

        /// <summary>
        /// The first read loads the table with the configured criteria and raises
        /// OnDataBindingChanged. Later reads return the same BindingSource, whose DataSource
        /// PrepareList replaces on each filter change.
        /// </summary>
        public BindingSource List
        {
            get
            {
                if (_stockPointTransferList == null)
                {
                    PrepareList(listConfig.Criteria);
                    OnDataBindingChanged();
                }
                return _stockPointTransferListBindingSource;
            }
        }

        public int SelectedSTFId
        {
            get { return _selectedSTFId; }
            private set
            {
                _selectedSTFId = value;
                OnPropertyChanged("SelectedSTFId");
            }
        }

        #endregion
        #region Public Presenter Methods

        public void Add()
        {
            UserAction action = new UserAction(UserActions.Create);
            // The ParameterOverride supplies the view's "action" constructor argument. The view is
            // added to the root window region under the key "STFView" and then shown.
            ViewPart container = Unity.Instance.Resolve<StockPointTransferUI>(new ParameterOverride("action", action));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(container, "STFView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("STFView");
        }

        public void Edit()
        {
            // Zero means no row has been selected yet, or the current row's STFDocId was null.
            if (_selectedSTFId <= 0)
                return;

            FilterCriteria filterCriteria = new FilterCriteria("STFDocId= " + _selectedSTFId);
            UserAction action = new UserAction(UserActions.Update, filterCriteria);
            ViewPart container = Unity.Instance.Resolve<StockPointTransferUI>(new ParameterOverride("action", action));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(container, "STFView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("STFView");
        }

        public void Delete()
        {
            if (_selectedSTFId <= 0)
                return;

            string failure = string.Empty;

            // The document-type value, an underscore and the id; for example, id 42 gives the type
            // value followed by "_42".
            string lockId = LockedDocumentTypes.StockPointTransfer + "_" + _selectedSTFId;



            // A locked document is not deleted: the lock's failure message is shown and the
            // confirmation prompt is skipped.
            if (_stockPointTransferModel.IsLocked(lockId, out failure))
            {
                WindowsHelper.ShowMessage(failure, MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }

            if (!WindowsHelper.ConfirmDelete())
                return;

            FilterCriteria filterCriteria = new FilterCriteria("STFDocId = " + _selectedSTFId);
            _stockPointTransferModel.Delete(filterCriteria);

            OnStockPointTransferDeleted(this, new GlobalEventArgs(_selectedSTFId));
        }

        public void ShowSPTReport()
        {
            string message="";
            if (!_stockPointTransferModel.CanPrint(out message))
            {
                WindowsHelper.ShowMessage(message, MessageBoxIcon.Hand);
                return;
            }

            // Opens a preview of the StockTransfer report for the selected document id.
            TerminalPrintManager.Preview(ReportType.StockTransfer, _selectedSTFId);

        }
        #endregion



        /// <summary>
        /// Loads the filter builder and docks its UI on the left of the given panel.
        /// </summary>
        public void NewFilterCriteria(Panel panel)
        {
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }

        public bool AddEnabled
        {
            get { return AuthorizationRules.CanCreateObject(typeof(StockPointTransferModel)); }
        }

        public string EditButtonText
        {
            // The ampersand marks the button's keyboard access key. Users without edit rights get
            // a View caption for the same action.
            get { return AuthorizationRules.CanEditObject(typeof(StockPointTransferModel)) ? "&Edit" : "&View"; }
        }

        public bool DeleteEnabled
        {
            get { return AuthorizationRules.CanDeleteObject(typeof(StockPointTransferModel)); }
        }

        public bool PrintEnabled
        {
            get { return _stockPointTransferModel.CanPrint(out failure); }
        }
        #region Private Methods

        protected override void BindToDomainModels()
        {
            if (_stockPointTransferModel == null)
                return;
            // Must run before List is read, because PrepareList takes columns, criteria and sort
            // order from this configuration.
            listConfig = BusinessListConfigReader.GetListConfiguration("StockTransferList");

        }

        protected override void UnbindFromDomainModels()
        {
            if (_stockPointTransferModel == null)
                return;

            // This presentation takes ownership of the model passed to its constructor and
            // disposes it here.
            _stockPointTransferModel.Dispose();
            _stockPointTransferModel = null;
        }

        private void _stockPointTransferListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list is empty; otherwise an STFDocId that is a database
            // null maps to 0.
            if (_stockPointTransferListBindingSource.Current == null) return;
            DataRow row = ((DataRowView)_stockPointTransferListBindingSource.Current).Row;
            SelectedSTFId = DBValueToCLRConverter.ToInt(row["STFDocId"], 0);
        }

        /// <summary>
        /// Ignores event data that does not parse as an int. Otherwise it fetches that one document
        /// with the list's columns and merges it in. It needs the table to have been loaded through
        /// List first.
        /// </summary>
        private void HandleStockPointTransferAdded(object sender, GlobalEventArgs e)
        {
            int searchCode;
            if (int.TryParse(e.EventData.ToString(), out searchCode))
            {
                FilterCriteria criteria = new FilterCriteria("STFDocId = " + searchCode);
                DataSet stockReceiptData = ((IRootBusinessObject)_stockPointTransferModel).GetList(listConfig.Columns, criteria);
                // Because PrepareList sets STFDocId as the primary key, Merge updates a row with
                // the same id instead of adding a duplicate.
                _stockPointTransferList.Tables[0].Merge(stockReceiptData.Tables[0]);
            }
        }

        private void HandleStockPointTransferUpdated(object sender, GlobalEventArgs e)
        {
            int searchCode;
            if (int.TryParse(e.EventData.ToString(), out searchCode))
            {
                FilterCriteria criteria = new FilterCriteria("STFDocId = " + searchCode);
                DataSet stockPointTransferData = ((IRootBusinessObject)_stockPointTransferModel).GetList(listConfig.Columns, criteria);
                _stockPointTransferList.Tables[0].Merge(stockPointTransferData.Tables[0]);
            }
        }

        /// <summary>
        /// Removes only the first row matching the id; when no row matches, the table is left as it
        /// is.
        /// </summary>
        private void HandleStockPointTransferDeleted(object sender, GlobalEventArgs e)
        {
            int STFId;
            if (int.TryParse(e.EventData.ToString(), out STFId))
            {
                DataRow[] rows = _stockPointTransferList.Tables[0].Select("STFDocId= " + STFId);
                if (rows.Length > 0)
                    _stockPointTransferList.Tables[0].Rows.Remove(rows[0]);
            }
        }

        /// <summary>
        /// A null criteria uses the configured criteria through the model's own GetList; any other
        /// criteria goes through the IRootBusinessObject interface. Either way the columns get
        /// their caption, format, checkbox flag and width from the configuration. The table is
        /// marked read-only, keyed on STFDocId and rebound to the BindingSource.
        /// </summary>
        private void PrepareList(FilterCriteria criteria)
        {
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                _stockPointTransferList = _stockPointTransferModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else
                _stockPointTransferList = ((IRootBusinessObject)_stockPointTransferModel).GetList(listConfig.Columns, criteria, listConfig.SortOrder);

            foreach (DataColumn column in _stockPointTransferList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));
                if (listConfig.IsCheckboxFormat(column.ColumnName)) Utilities.AddColumnProperty(column, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));
            }

            Utilities.AddTableProperty(_stockPointTransferList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            Utilities.AddTableProperty(_stockPointTransferList.Tables[0], ExtendedTableProperties.ReadOnly, true);
            Utilities.SetPrimaryKey(_stockPointTransferList.Tables[0], "STFDocId");
            _stockPointTransferListBindingSource.DataSource = _stockPointTransferList.Tables[0];
        }

        /// <summary>
        /// Reacts only to filters for "StockTransferList". After reloading, it writes the row count
        /// back into the shared ListFilterInfo so the publisher of the event can read it.
        /// </summary>
        private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            ListFilterInfo listFilterInfo = (ListFilterInfo)e.EventData;

            if (listFilterInfo.ListShortCode == "StockTransferList")
            {
                PrepareList(new FilterCriteria(listFilterInfo.FilterCriteria));
                listFilterInfo.RecordCount = _stockPointTransferList.Tables[0].Rows.Count;
            }
        }

        #endregion

    }

}
