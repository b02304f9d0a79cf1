/*
 * Presents a filterable, read-only customer list and opens the customer edit, add and download
 * views from it. Customer rows come through the ICustomer model into a DataSet whose first table
 * is decorated from the "CustomerList" list configuration and exposed through one long-lived
 * BindingSource. The list loads on the first read of List, and a broker filter change reloads it
 * through PrepareList. Add, update and download events merge single rows by customer id. The
 * current row sets SelectedCustomerId, which Edit needs, and OnDispose unsubscribes the broker
 * events, removes the named views and regions, and disposes the model.
 */
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Lists.UI.WinForm.Presenter;
using VeldeBex.Types.Lists;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.CompositeUI;
using NPOS.Types.Customer;
using IXLEDEX.Customer.Business;
using IXLEDEX.Common.Interfaces;
using VeldeBex.EventBroker;
using VeldeBex.Lists.Business;

namespace IXLEDEX.Customer.UI.Presentation
{
    /// <summary>
    /// DisplayName, OnPropertyChanged, OnDataBindingChanged and the OnDispose and Bind/Unbind hooks
    /// are used here without being declared, so they come from PresentationModelBase.
    /// </summary>
    public class CustomerListPresentation : PresentationModelBase
    {
        #region Constructor
        /// <summary>
        /// BindToDomainModels runs last and sets listConfig, which List, Refresh, PrepareList and
        /// every broker handler read; no customer data is queried here, only on the first read of
        /// List.
        /// </summary>
        public CustomerListPresentation(ICustomer customerModel)
        {
            _customerModel = customerModel;

            DisplayName = "Customers";

            // Created empty so one instance survives every reload; PrepareList only swaps its
            // DataSource, so bound controls keep their binding.
            _customerListBindingSource = new BindingSource();
            _customerListBindingSource.CurrentChanged += _customerListBindingSource_CurrentChanged;
            ApplicationEventBroker.Instance.RegisterSubscriber("CustomerAdded", HandleCustomerAdded);
            ApplicationEventBroker.Instance.RegisterSubscriber("CustomerUpdated", HandleCustomerUpdated);
            ApplicationEventBroker.Instance.RegisterSubscriber("DownloadedCustomerAdded", HandleDownloadedCustomerAdded);
            ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", HandleFilterCriteriaChanged);

            // Its short code matches the one HandleFilterCriteriaChanged checks, so only filters
            // built by this presenter reload the list.
            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("CustomerList");

            // Customer edit & download in a modal window

            if (!RegionManager.Instance.ContainsRegion("CustomerDownload"))
            {
                // Regions live in the shared RegionManager, so only the first instance to get here
                // creates and registers the form; a later instance reuses the region and leaves
                // its own form field null.
                _customerDownload = new Form();
                _customerDownload.StartPosition = FormStartPosition.CenterScreen;
                RegionManager.Instance.RegisterRegion("CustomerDownload", _customerDownload);
                RegionManager.Instance.GetRegion("CustomerDownload").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            }

            if (!RegionManager.Instance.ContainsRegion("CustomerEdit"))
            {
                _customerEdit = new Form();
                _customerEdit.StartPosition = FormStartPosition.CenterScreen;
                RegionManager.Instance.RegisterRegion("CustomerEdit", _customerEdit);
                RegionManager.Instance.GetRegion("CustomerEdit").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            }

            BindToDomainModels();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Lazy load: the first read queries with the configured criteria and raises
        /// OnDataBindingChanged; later reads return the same binding source without querying, even
        /// after a filter change has replaced the DataSet.
        /// </summary>
        public BindingSource List
        {
            get
            {
                if (_customerList == null)
                {
                    PrepareList(listConfig.Criteria);
                    OnDataBindingChanged();
                }

                return _customerListBindingSource;
            }
        }

        /// <summary>
        /// Only the CurrentChanged handler sets this, so it keeps the last selected id when the
        /// list loses its current row.
        /// </summary>
        public string SelectedCustomerId
        {
            get { return _selectedCustomerId; }
        }
        #endregion

        #region IPresenter Members
        protected override void OnDispose()
        {
            // The filter builder's UI control is disposed before its presenter, and the presenter
            // is disposed before the broker subscriptions are removed.
            _listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
            _listFilterCriteriaBuilderManagerPresenter.Dispose();

            _customerListBindingSource.CurrentChanged -= _customerListBindingSource_CurrentChanged;
            _customerListBindingSource = null;

            ApplicationEventBroker.Instance.UnregisterSubscriber("CustomerAdded", HandleCustomerAdded);
            ApplicationEventBroker.Instance.UnregisterSubscriber("CustomerUpdated", HandleCustomerUpdated);
            ApplicationEventBroker.Instance.UnregisterSubscriber("DownloadedCustomerAdded", HandleDownloadedCustomerAdded);
            ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", HandleFilterCriteriaChanged);

            if (RegionManager.Instance.ContainsRegion("CustomerDownload"))
            {
                // Named views are removed before the region is unregistered; each check lets a
                // second dispose or another instance's earlier cleanup pass through.
                if (RegionManager.Instance.GetRegion("CustomerDownload").ContainsView("CustomerSearchDownloadUI"))
                    RegionManager.Instance.GetRegion("CustomerDownload").RemoveView("CustomerSearchDownloadUI");
                RegionManager.Instance.UnregisterRegion("CustomerDownload");
            }

            if (RegionManager.Instance.ContainsRegion("CustomerEdit"))
            {
                if (RegionManager.Instance.GetRegion("CustomerEdit").ContainsView("CustomerUIEdit"))
                    RegionManager.Instance.GetRegion("CustomerEdit").RemoveView("CustomerUIEdit");
                RegionManager.Instance.UnregisterRegion("CustomerEdit");
            }

            // Runs after the regions are gone and before the base cleanup, and disposes the
            // customer model and sets it to null.
            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        #region Methods
        public void Edit()
        {
            // Guards the filter below: without a current row there is no id to build it from.
            if (string.IsNullOrEmpty(_selectedCustomerId))
                throw new BLLException("No customer is defined");

            // Doubling single quotes keeps the id inside the literal, so an id A'B becomes
            // CUSTOMERID = 'A''B'.
            var filter = new FilterCriteria("CUSTOMERID = '" + _selectedCustomerId.Replace("'", "''") + "'");
            var customerAction = new UserAction(UserActions.Update, filter);

            // Process edit customer
            ViewPart part = Unity.Instance.Resolve<CustomerUI>(new ParameterOverride("action", customerAction));

            // Add customer view to the edit window
            if (!RegionManager.Instance.GetRegion("CustomerEdit").ContainsView("CustomerUI"))
            {
                // A view already registered as "CustomerUI" stays in place, so on later calls the
                // part just resolved is not added and ShowView shows the existing view.
                RegionManager.Instance.GetRegion("CustomerEdit").AddView(part, "CustomerUI");
            }

            RegionManager.Instance.GetRegion("CustomerEdit").ShowView("CustomerUI");
        }

        public void Add()
        {
            // Pairs the Create action with a filter on a NULL id, unlike Edit's filter on the
            // selected id.
            var filter = new FilterCriteria("CUSTOMERID = NULL");
            var customerAction = new UserAction(UserActions.Create, filter);

            //// Process add customer
            ViewPart part = Unity.Instance.Resolve<CustomerUI>(new ParameterOverride("action", customerAction));

            //// Add customer UI to the root window
            if (!RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView("CustomerUI"))
            {
                // Adding goes to the root window, not the modal "CustomerEdit" region that Edit
                // uses.
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(part, "CustomerUI");
            }

            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("CustomerUI");
        }
        
        public void Refresh()
        {
            // Merges a fresh query into the existing DataSet rather than replacing it, so the
            // binding source is kept. With preserveChanges false, incoming values
            // overwrite local ones. Columns absent from the list schema are ignored. Requires List
            // to have been read first, otherwise _customerList is null.
            _customerList.Clear();
            // Uses _listCriteria, so a refresh repeats the last filter PrepareList applied, not
            // the configured default.
            _customerList.Merge(_customerModel.GetList(listConfig.Columns, _listCriteria, listConfig.SortOrder), false, MissingSchemaAction.Ignore);
        }

        public void Download()
        {
            // Local search & download
            ViewPart part = Unity.Instance.Resolve<CustomerSearchDownloadUI>();
            // A new part is resolved on every call, but only the first is added; later calls show
            // the view already in the region.
            if (!RegionManager.Instance.GetRegion("CustomerDownload").ContainsView("CustomerSearchDownloadUI"))
            {
                RegionManager.Instance.GetRegion("CustomerDownload").AddView(part, "CustomerSearchDownloadUI");
            }

            RegionManager.Instance.GetRegion("CustomerDownload").ShowView("CustomerSearchDownloadUI");
        }

        /// <summary>
        /// Loads the filter builder and docks its UI at the left of the caller's panel.
        /// </summary>
        public void NewFilterCriteria(Panel panel)
        {
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;

            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }

        public bool AddEnabled
        {
            // Evaluated on every read, so it follows the authorization rules at the moment a
            // binding asks.
            get { return AuthorizationRules.CanCreateObject(typeof(CustomerModel)); }
        }

        public string EditButtonText
        {
            get
            {
                // Only the button caption changes; the "&" marks the access key in WinForms, and
                // Edit still opens the view with an Update action.
                if (AuthorizationRules.CanEditObject(typeof(CustomerModel)))
                    return "&Edit";
                return "&View";
            }
        }
        #endregion

        #region Private Members
        protected override void BindToDomainModels()
        {
            // With no model, listConfig stays null.
            if (_customerModel == null)
                return;

            // Reads the configuration for the same "CustomerList" short code that the filter
            // presenter and event handler use.
            listConfig = BusinessListConfigReader.GetListConfiguration("CustomerList");
        }

        protected override void UnbindFromDomainModels()
        {
            if (_customerModel == null)
                return;

            // Setting the field to null after disposal makes a second call return early.
            _customerModel.Dispose();
            _customerModel = null;
        }

        /// <summary>
        /// Occurs when the selected object of the Customer list changes.
        /// Setting the SelectedCustomerId property with the selected customer Id
        /// </summary>
        void _customerListBindingSource_CurrentChanged(object sender, System.EventArgs e)
        {
            // Current is null when the list has no rows or no position, and the previous id then
            // stays in place.
            if (_customerListBindingSource.Current != null)
            {
                DataRow row = ((DataRowView) _customerListBindingSource.Current).Row;
                // The "" argument is the fallback value, so SelectedCustomerId may be empty, and
                // Edit then throws.
                _selectedCustomerId = DBValueToCLRConverter.ToString(row["CustomerId"], "");
                OnPropertyChanged("SelectedCustomerId");
            }
        }

        /// <summary>
        /// Add the customer newely added by the CustomerUI
        /// </summary>
        private void HandleCustomerAdded(object sender, GlobalEventArgs e)
        {
            // An empty id string means no row is queried or merged.
            if (!string.IsNullOrEmpty(e.EventData.ToString()))
            {
                FilterCriteria fcCustomerId = new FilterCriteria("CustomerId = '" + e.EventData.ToString().Replace("'", "''") + "'");

                // Retrieve the newly added customer
                DataSet dsCustomer = _customerModel.GetList(listConfig.Columns, fcCustomerId, null);

                // Add the new customer to the customer list table
                _customerList.Tables[0].Merge(dsCustomer.Tables[0]);
            }
        }

        /// <summary>
        /// Update the customer updated by the customer UI
        /// </summary>
        private void HandleCustomerUpdated(object sender, GlobalEventArgs e)
        {
            // The id is quoted the same way as in Edit; the query has no sort order because it
            // targets one customer.
            FilterCriteria fcCustomerId = new FilterCriteria("CustomerId = '" + e.EventData.ToString().Replace("'", "''") + "'");

            // Retrieve the newly updated customer
            DataSet dsCustomer = _customerModel.GetList(listConfig.Columns, fcCustomerId, null);

            // Merge the updated customer into the customer list table
            _customerList.Tables[0].Merge(dsCustomer.Tables[0]);
        }

        /// <summary>
        /// Add the customer downloaded from BackOffice
        /// </summary>
        private void HandleDownloadedCustomerAdded(object sender, GlobalEventArgs e)
        {
            // Same lookup-and-merge path as HandleCustomerAdded, triggered by the download event
            // instead.
            if (!string.IsNullOrEmpty(e.EventData.ToString()))
            {
                FilterCriteria fcCustomerId = new FilterCriteria("CustomerId = '" + e.EventData.ToString().Replace("'", "''") + "'");

                // Retrieve the newly downloaded customer
                DataSet dsCustomer = _customerModel.GetList(listConfig.Columns, fcCustomerId, null);

                // Add the new customer to the customer list table
                _customerList.Tables[0].Merge(dsCustomer.Tables[0]);
            }
        }

        /// <summary>
        /// A null criteria falls back to listConfig.Criteria; the DataSet is replaced on each call
        /// while the binding source object stays the same.
        /// </summary>
        private void PrepareList(FilterCriteria criteria)
        {
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                _customerList = _customerModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else
                _customerList = _customerModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);
            // Saved so Refresh can repeat this query.
            _listCriteria = criteria;

            // Each column gets its caption, format, width percentage and visibility from the list
            // configuration, looked up by column name.
            foreach (DataColumn column in _customerList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Visible, listConfig.IsColumnVisible(column.ColumnName));
            }

            // Set the read only mode
            Utilities.AddTableProperty(_customerList.Tables[0], ExtendedTableProperties.ReadOnly, true);

            // Set the filerStyle to build dynamically the FilterBuilder in the BINDLISTControl
            Utilities.AddTableProperty(_customerList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');

            // Set Primary key
            Utilities.SetPrimaryKey(_customerList.Tables[0], "CustomerId");

            // Change the data source of the list
            _customerListBindingSource.DataSource = _customerList.Tables[0];
        }

        /// <summary>
        /// Filter the customers by criteria
        /// </summary>
        private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            // The cast assumes every FilterCriteriaChanged event carries a ListFilterInfo.
            ListFilterInfo listFilterInfo = (ListFilterInfo) e.EventData;

            // Only treat the criteria for the CustomerList
            if (listFilterInfo.ListShortCode == "CustomerList")
            {
                PrepareList(new FilterCriteria(listFilterInfo.FilterCriteria));

                // The row count is written back onto the event's data object, where the publisher
                // of the event can read it.
                listFilterInfo.RecordCount = _customerList.Tables[0].Rows.Count;
            }
        }
        #endregion

        /// <summary>
        /// Set to null by UnbindFromDomainModels during disposal.
        /// </summary>
        private ICustomer _customerModel;
        private Form _customerDownload = null;
        private Form _customerEdit = null;

        private DataSet _customerList;
        private BindingSource _customerListBindingSource;
        private string _selectedCustomerId;

        /// <summary>
        /// Loaded in BindToDomainModels and supplies the columns, default criteria, sort order and
        /// column display settings.
        /// </summary>
        private ConfiguredList listConfig;
        /// <summary>
        /// The criteria from the latest PrepareList call, which Refresh reuses.
        /// </summary>
        private FilterCriteria _listCriteria;
        private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;
    }
}
