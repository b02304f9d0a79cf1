/*
 * A presentation model that loads the customer list described by the "CustomerList" list
 * configuration into a DataSet and exposes its first table through a BindingSource. It tracks the
 * current row's CustomerId for editing. The constructor subscribes to three broker events and, if
 * they are absent, registers two blank centred forms as window-modal regions named "CustomerEdit"
 * and "CustomerDownload". It then reads the list configuration. The data is fetched lazily on the
 * first read of List. The broker handlers re-query single customers and merge them into the loaded
 * table. OnDispose undoes the subscriptions and regions, then disposes the customer model.
 */
using VeldeBex.Core;
using VeldeBex.Security;
using System;
using System.Data;
using System.Windows.Forms;
using NPOS.Types.Customer;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.EventBroker;
using IXLEDEX.Customer.Business;
using VeldeBex.Lists.Business;

namespace IXLEDEX.Customer.UI.WinForm.Presentation
{
    public class CustomerListPresentation : PresentationModelBase
    {
        /// <summary>
        /// Queried for every list load and every single-customer refresh; disposed and nulled in
        /// UnbindFromDomainModels.
        /// </summary>
        private ICustomer _customerModel;
        /// <summary>
        /// Null until the first read of List; that null is the signal for the lazy load.
        /// </summary>
        private DataSet _customerList;
        private Form _customerDownload = null;
        private Form _customerEdit = null;
     
        private BindingSource _customerListBindingSource;
        private string _selectedCustomerId;
        /// <summary>
        /// Supplies columns, criteria, sort order and per-column display settings; assigned only
        /// when a customer model was supplied.
        /// </summary>
        private ConfiguredList listConfig;	  

        public CustomerListPresentation(ICustomer customerModel)
        {
            _customerModel = customerModel;
            DisplayName = "Customers";
            _customerListBindingSource = new BindingSource();
            // Keeps _selectedCustomerId in step with the grid's current row.
            _customerListBindingSource.CurrentChanged
                += new EventHandler(_customerListBindingSource_CurrentChanged);

            // Registers to events
            ApplicationEventBroker.Instance.RegisterSubscriber(
                "CustomerAdded", HandleCustomerAdded);

            // Handlers refresh rows in the loaded list when customers are saved elsewhere.
            ApplicationEventBroker.Instance.RegisterSubscriber(
                "CustomerUpdated", HandleCustomerUpdated);
            ApplicationEventBroker.Instance.RegisterSubscriber(
                "DownloadedCustomerAdded", HandleDownloadedCustomerAdded);

            // register an empty form as host region
            if (!RegionManager.Instance.ContainsRegion("CustomerDownload"))
            {
                // The form is only created and registered when no other instance has registered
                // the region already, so this field may stay null.
                _customerDownload = new Form();
                _customerDownload.StartPosition = FormStartPosition.CenterScreen;
                RegionManager.Instance.RegisterRegion("CustomerDownload",
                    _customerDownload);
                
                // add window-modal behavior 
                RegionManager.Instance.GetRegion("CustomerDownload").AddBehavior(
                    RegionBehaviorFactory.CreateWindowModalBehavior(true));
            }

            // Edit views open in this modal form region, not in the main window.
            if (!RegionManager.Instance.ContainsRegion("CustomerEdit"))
            {
                _customerEdit = new Form();
                _customerEdit.StartPosition = FormStartPosition.CenterScreen;
                RegionManager.Instance.RegisterRegion("CustomerEdit", _customerEdit);
                
                RegionManager.Instance.GetRegion("CustomerEdit"
                    ).AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            }

            // setup data binding
            BindToDomainModels();
        }

        /// <summary>
        /// Teardown order matters: the broker subscriptions go first so no event reaches the model
        /// after it is disposed, and views are removed before their regions are unregistered.
        /// </summary>
        protected override void OnDispose()
        {
            _customerListBindingSource.CurrentChanged
                -= new EventHandler(_customerListBindingSource_CurrentChanged);
            _customerListBindingSource = null;

            // unregisters to events
            ApplicationEventBroker.Instance.UnregisterSubscriber(
                "CustomerAdded", HandleCustomerAdded);

            ApplicationEventBroker.Instance.UnregisterSubscriber(
                "CustomerUpdated", HandleCustomerUpdated);
            ApplicationEventBroker.Instance.UnregisterSubscriber(
                "DownloadedCustomerAdded", HandleDownloadedCustomerAdded);

            //unregister host region for "Customer Download" if that exists
            if (RegionManager.Instance.ContainsRegion("CustomerDownload"))
            {
                // The regions are removed whether or not this instance registered them.
                if (RegionManager.Instance.GetRegion("CustomerDownload").
                    ContainsView("CustomerSearchDownloadUI"))
                    RegionManager.Instance.GetRegion("CustomerDownload").RemoveView("CustomerSearchDownloadUI");
                RegionManager.Instance.UnregisterRegion("CustomerDownload");
            }

            //unregister host region for "Customer Edit" if that exists
            if (RegionManager.Instance.ContainsRegion("CustomerEdit"))
            {
                if (RegionManager.Instance.GetRegion("CustomerEdit").
                    ContainsView("CustomerUIEdit"))
                    RegionManager.Instance.GetRegion("CustomerEdit").RemoveView("CustomerUIEdit");
                RegionManager.Instance.UnregisterRegion("CustomerEdit");
            }

            UnbindFromDomainModels();
            base.OnDispose();
        }

        #region PresentationModelBase Implementation

        public BindingSource List
        {
            get
            {
                // The first read loads the data and calls OnDataBindingChanged; later reads just
                // return the same BindingSource.
                if (_customerList == null)
                {
                    PrepareList();
                    OnDataBindingChanged();
                }
                return _customerListBindingSource;
            }
        }

        public string SelectedCustomerId
        {
            get
            {
                return _selectedCustomerId;
            }
        }

        /// <summary>
        /// Requires a selected row. Otherwise it throws BLLException, which the view passes to its
        /// exception policy.
        /// </summary>
        public void Edit()
        {
            // If no row is selected, throws an exception.
            if (string.IsNullOrEmpty(_selectedCustomerId))
                throw new BLLException("No customer is defined");

            // Single quotes are doubled for the filter text, so O'Brien becomes CUSTOMERID =
            // 'O''Brien'.
            FilterCriteria filterCriteria = new FilterCriteria("CUSTOMERID = '" + _selectedCustomerId.Replace("'", "''") + "'");

            // Creates the UserAction object and sets ViewMode to Edit.
            UserAction userAction = new UserAction(UserActions.Edit, filterCriteria);

            // Resolves the object to create and displays it as a form.
            ViewPart view = Unity.Instance.Resolve<CustomerUI>(
                new ParameterOverride("action", userAction));

            // A view is added only on the first call. Later calls show the view already registered
            // as "CustomerUI", not the one just resolved.
            if (!RegionManager.Instance.GetRegion("CustomerEdit").ContainsView("CustomerUI"))
            {
                RegionManager.Instance.GetRegion("CustomerEdit").AddView(view, "CustomerUI");
            }

            RegionManager.Instance.GetRegion("CustomerEdit").ShowView("CustomerUI");
        }

        public void Add()
        {
            // to make list to be empty
            // when adding new account
            FilterCriteria filterCriteria = new FilterCriteria("CUSTOMERID = NULL");

            // Creates the UserAction object and sets ViewMode to New.
            UserAction userAction = new UserAction(UserActions.New, filterCriteria);

            ViewPart view = Unity.Instance.Resolve<CustomerUI>(
                new ParameterOverride("action", userAction));

            // New customers open in the root window region, unlike Edit, which uses the modal
            // "CustomerEdit" form.
            if (!RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).
                ContainsView("CustomerUI"))
            {
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).
                    AddView(view, "CustomerUI");
            }

            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).
                ShowView("CustomerUI");
        }

        /// <summary>
        /// Assumes the list has already been loaded through List.
        /// </summary>
        public void Refresh()
        {
            // Clear empties the rows but keeps the schema, extended properties and primary key, so
            // the grid stays bound to the same table.
            _customerList.Clear();
            // With MissingSchemaAction.Ignore, columns not already in the table are dropped
            // instead of added.
            _customerList.Merge(_customerModel.GetList(listConfig.Columns,
                listConfig.Criteria, listConfig.SortOrder), false, MissingSchemaAction.Ignore);
        }

        public void Download()
        {
            // As in Edit, a resolved view is added only if none is already registered under that
            // name.
            ViewPart view = Unity.Instance.Resolve<CustomerSearchDownloadUI>();

            if (!RegionManager.Instance.GetRegion("CustomerDownload"
                ).ContainsView("CustomerSearchDownloadUI"))
            {
                RegionManager.Instance.GetRegion("CustomerDownload"
                    ).AddView(view, "CustomerSearchDownloadUI");
            }

            RegionManager.Instance.GetRegion("CustomerDownload").ShowView("CustomerSearchDownloadUI");
        }

        public bool AddEnabled
        {
            // Re-evaluated on each read, so a bound Enabled value reflects the current user's
            // create permission.
            get { return AuthorizationRules.CanCreateObject(typeof(CustomerModel)); }
        }
        
        public string EditButtonText
        {
            get
            {
                return AuthorizationRules.CanEditObject(typeof(CustomerModel)) ?
                    "&Edit" : "&View";
            }
        }
        #endregion

        #region BindingBase implementation

        protected override void BindToDomainModels()
        {
            // Without a customer model, listConfig stays null.
            if (_customerModel == null)
                return;

            // launch configurator for "CustomerList"
            listConfig = BusinessListConfigReader.GetListConfiguration("CustomerList");
        }

        /// <summary>
        /// The customer model is disposed here, so this presentation cannot reload afterwards.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_customerModel == null)
                return;
            _customerModel.Dispose();
            _customerModel = null;

            // there is no explicit data binding
        }
        #endregion

        #region Event Handlers
        private void _customerListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // An empty list gives a null Current, in which case the previous id is kept.
            if (_customerListBindingSource.Current != null)
            {
                DataRow row = ((DataRowView)_customerListBindingSource.Current).Row;
                // A missing or database-null id is passed with "" as its default.
                _selectedCustomerId = DBValueToCLRConverter.ToString(row["CustomerId"], "");

                // Notifies binding clients that the selection changed.
                OnPropertyChanged("SelectedCustomerId");
            }
        }

        private void HandleCustomerAdded(object sender, GlobalEventArgs e)
        {
            // An empty id in the event data is ignored.
            if(!string.IsNullOrEmpty(e.EventData.ToString()))
            {
                // get the expanded information of account
                FilterCriteria aFilter = new FilterCriteria(
                    "CustomerId = '" + e.EventData.ToString().Replace("'", "''") + "'");
                // Fetches only the affected customer, using the configured columns and no sort
                // order.
                DataSet ds = _customerModel.GetList(listConfig.Columns, aFilter, null);

                // adding an account appears in the alphabet order
                _customerList.Tables[0].Merge(ds.Tables[0]);
            }
        }

        private void HandleCustomerUpdated(object sender, GlobalEventArgs e)
        {
            // get the expanded information of account
            FilterCriteria aFilter = new FilterCriteria(
                "CustomerId = '" + e.EventData.ToString().Replace("'", "''") + "'");
            // Runs the single-customer lookup for whatever id the event carries.
            DataSet ds = _customerModel.GetList(listConfig.Columns, aFilter, null);

            // updating an account appears in the alphabet order
            _customerList.Tables[0].Merge(ds.Tables[0]);
        }

        /// <summary>
        /// Same steps as HandleCustomerAdded, for customers brought in through the download view.
        /// </summary>
        private void HandleDownloadedCustomerAdded(object sender, GlobalEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.EventData.ToString()))
            {
                // get the expanded information of account
                FilterCriteria aFilter = new FilterCriteria(
                    "CustomerId = '" + e.EventData.ToString().Replace("'", "''") + "'");
                DataSet ds = _customerModel.GetList(listConfig.Columns, aFilter, null);

                // adding an account appears in the alphabet order
                _customerList.Tables[0].Merge(ds.Tables[0]);
            }
        }
        #endregion

        #region Local Functions

        private void PrepareList()
        {
            // Uses the configuration read in BindToDomainModels, so BindToDomainModels must have
            // run first.
            _customerList = _customerModel.GetList(listConfig.Columns, listConfig.Criteria,
               listConfig.SortOrder);

            // Set up column headers and widths
            foreach (DataColumn column in _customerList.Tables[0].Columns)
            {
                // Each column gets caption, format, width and visibility as extended properties,
                // looked up by column name in the configuration.
                column.AddColumnProperty(ExtendedColumnProperties.Caption,
                    listConfig.GetCaption(column.ColumnName));
                column.AddColumnProperty(ExtendedColumnProperties.Format,
                    listConfig.GetFormat(column.ColumnName));
                column.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage,
                    listConfig.GetWidth(column.ColumnName));
                column.AddColumnProperty(ExtendedColumnProperties.Visible,
                    listConfig.IsColumnVisible(column.ColumnName));
            }

            // Marks the table read-only, which matches the grid's AllowEditing set to false.
            _customerList.Tables[0].AddTableProperty(ExtendedTableProperties.ReadOnly,
                true);
            _customerList.Tables[0].AddTableProperty(
                ExtendedTableProperties.FilterStyle,
                'D');
            // The key is what lets the event handlers' Merge calls find and replace existing rows.
            _customerList.Tables[0].SetPrimaryKey("CustomerId");
            // The data source is set last, so bound controls see the fully prepared table.
            _customerListBindingSource.DataSource = _customerList.Tables[0];
        }

        #endregion
    }
}
