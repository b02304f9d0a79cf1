/*
 * Presentation model behind a WinForms list of sales persons, holding the rows in a DataSet table
 * exposed through a BindingSource. Construction stores the domain model, reads the
 * "SalesPersonList" configuration and registers with the application event broker, but rows are
 * fetched only when List is first read. The binding source's current row sets the selected id that
 * Edit and Delete act on. Add and Edit open a SalesPerson view part in the root window region,
 * while broker notices for added, updated and deleted sales persons keep the loaded table in step.
 */
using System;
using System.Data;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Lists;
using VeldeBex.Lists.Business;
using VeldeBex.Types.Lists;
using VeldeBex.Security;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

using Microsoft.Practices.Unity;

using IXLEDEX.SalesPerson.Business;
using NPOS.Types.SalesPerson;

namespace IXLEDEX.SalesPerson.UI.WinForm.Presentation
{
    public class SalesPersonListPresentation : PresentationModelBase
	{
		#region Event Handlers

		/// <summary>
		/// Backing delegate for SalesPersonDeleted; the explicit accessors route subscriptions here
		/// and OnSalesPersonDeleted invokes it.
		/// </summary>
		EventHandler<GlobalEventArgs> PublishSalesPersonDeleted;
		/// <summary>
		/// The constructor registers this event with the broker as publisher of
		/// "SalesPersonDeleted", the same name this class also subscribes to.
		/// </summary>
		public event EventHandler<GlobalEventArgs> SalesPersonDeleted
		{
		    add	{ PublishSalesPersonDeleted += value; }
		    remove	{ PublishSalesPersonDeleted -= value; }
		}
		private void OnSalesPersonDeleted(object sender, GlobalEventArgs e)
		{
		    if (PublishSalesPersonDeleted != null) PublishSalesPersonDeleted(sender, e);
		}

		#endregion

		#region Domain Models

        /// <summary>
        /// Used for fetching and deleting rows; UnbindFromDomainModels disposes it and sets it to
        /// null.
        /// </summary>
        private ISalesPerson _salesPersonModel;

		#endregion

		#region Table Adapters

		/// <summary>
		/// Stays null until List is first read; HandleSalesPersonAdded treats null as "not loaded
		/// yet".
		/// </summary>
		private DataSet _salesPersonList;

		#endregion

		#region Binding Sources

		private BindingSource _salesPersonListBindingSource;

		#endregion

		#region Table Schema Variables

		/// <summary>
		/// Stays 0 until a row becomes current; Edit and Delete do nothing while it is 0 or less.
		/// </summary>
		private int _selectedSalesPersonId;

		#endregion

		#region Misc Variables
		/// <summary>
		/// Assigned in BindToDomainModels only when a model was given; it supplies the columns,
		/// criteria, sort order and per-column display settings.
		/// </summary>
		private ConfiguredList listConfig;
		#endregion

		#region Constructors

		public SalesPersonListPresentation(ISalesPerson salesPersonModel)
		{
			//Setup all domain objects
			_salesPersonModel = salesPersonModel;

			//Set display name
			DisplayName = "Sales Persons";

			//Setup all binding sources
			_salesPersonListBindingSource = new BindingSource();
			// Keeps _selectedSalesPersonId in step with whichever row the bound control makes
			// current.
			_salesPersonListBindingSource.CurrentChanged += new EventHandler(_salesPersonListBindingSource_CurrentChanged);

			//Subscribe to Events
			ApplicationEventBroker.Instance.RegisterSubscriber("SalesPersonAdded", HandleSalesPersonAdded);
			ApplicationEventBroker.Instance.RegisterSubscriber("SalesPersonUpdated", HandleSalesPersonUpdated);
			ApplicationEventBroker.Instance.RegisterSubscriber("SalesPersonDeleted", HandleSalesPersonDeleted);

			//Publish Events
			ApplicationEventBroker.Instance.RegisterPublisher("SalesPersonDeleted", this, "SalesPersonDeleted");

			//Init domain and table adapter objects
			BindToDomainModels();
		}

		#endregion

		#region Clean Up
		protected override void OnDispose()
		{
			//Remove binding to events
			_salesPersonListBindingSource.CurrentChanged -= new EventHandler(_salesPersonListBindingSource_CurrentChanged);
			_salesPersonListBindingSource = null;

			//Unsubscribe from events
			ApplicationEventBroker.Instance.UnregisterSubscriber("SalesPersonAdded", HandleSalesPersonAdded);
			ApplicationEventBroker.Instance.UnregisterSubscriber("SalesPersonUpdated", HandleSalesPersonUpdated);
			ApplicationEventBroker.Instance.UnregisterSubscriber("SalesPersonDeleted", HandleSalesPersonDeleted);

			//UnPublish Events
			ApplicationEventBroker.Instance.UnregisterPublisher("SalesPersonDeleted", this, "SalesPersonDeleted");

			//Unbind references to modal and adapter objects
			UnbindFromDomainModels();

			//Call base class
			base.OnDispose();
		}
		#endregion

		#region Public Properties

		public BindingSource List
		{
			get
			{
				// First read fetches the rows, attaches them to the binding source and raises
				// OnDataBindingChanged; later reads return the same binding source without
				// refetching.
				if (_salesPersonList == null)
				{
					PrepareList();
					OnDataBindingChanged();
				}
				return _salesPersonListBindingSource;
			}
		}


		public int SelectedSalesPersonId
		{
			get { return _selectedSalesPersonId; }
		}
		#endregion

		#region Public Methods
		public void Add()
		{
            Form containerForm = new Form();
            UserAction userAction = new UserAction(UserActions.Create, null);
            // The ParameterOverride passes the UserAction into the constructor parameter named
            // "action"; a create action carries no filter because no row exists yet.
            ViewPart salesPerson    = Unity.Instance.Resolve<SalesPerson>(new ParameterOverride("action", userAction));
            // The view is added under the key "SalesPersonView", and ShowView must use that same
            // key.
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(salesPerson, "SalesPersonView");
		    RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("SalesPersonView");
		}

		public void Edit()
		{
            if (_selectedSalesPersonId <= 0) return;

            //Construct filer and action parameter objects
            FilterCriteria filter = new FilterCriteria("SalesPersonId = " + _selectedSalesPersonId);
            UserAction     action = new UserAction(UserActions.Write, filter);

            //Create ViewPart
            ViewPart salesPerson = Unity.Instance.Resolve<SalesPerson>(new ParameterOverride("action", action));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(salesPerson, "SalesPersonView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("SalesPersonView");
		}

		public void Delete()
		{
            //Ensure that an item is selected
            if (_selectedSalesPersonId <= 0)
                return;

            //Ask the users ok to proceed?
            if (!WindowsHelper.ConfirmDelete()) return;

            //Execute the delete operation using the filter id
            FilterCriteria filter = new FilterCriteria("SalesPersonId = " + _selectedSalesPersonId);
            // The local table is left unchanged here; HandleSalesPersonDeleted removes the row
            // when a SalesPersonDeleted notice is received.
            _salesPersonModel.Delete(filter);

			//Notify that a row was deleted
            OnSalesPersonDeleted(this, new GlobalEventArgs(_selectedSalesPersonId));
		}
		#endregion

		#region Button State Variables

		public bool SalesPersonListEditingAllowed
		{
            get { return false; }
		}

		public bool AddEnabled
		{
			get { return AuthorizationRules.CanCreateObject(typeof(IXLEDEX.SalesPerson.Business.SalesPersonModel)); }
		}

		public string EditButtonText
		{
		    get
		    {
                bool blnCanEdit = AuthorizationRules.CanEditObject(typeof(IXLEDEX.SalesPerson.Business.SalesPersonModel));
                // Without edit rights the same button opens the record and is labelled "&View";
                // the ampersand marks the WinForms access key.
                return blnCanEdit ? "&Edit" : "&View";
		    }
		}

		public bool DeleteEnabled
		{
            get { return AuthorizationRules.CanDeleteObject(typeof(IXLEDEX.SalesPerson.Business.SalesPersonModel)); }
		}

		#endregion

		#region Private Methods

		#region Domain Model Creation and Cleanup

		protected override void BindToDomainModels()
		{
            // Without a model, listConfig stays null.
            if (_salesPersonModel == null) return;

            //Load the list configuration
            listConfig = BusinessListConfigReader.GetListConfiguration("SalesPersonList");
		}

        protected override void UnbindFromDomainModels()
        {
            //Clean up the domain object models
            if (_salesPersonModel == null) return;
            _salesPersonModel.Dispose();
            _salesPersonModel = null;
        }

		#endregion

		#region Binding Source Events

		private void _salesPersonListBindingSource_CurrentChanged(object sender, EventArgs e)
		{

			//Get record id
			if (_salesPersonListBindingSource.Current != null)
			{
                // The cast holds because PrepareList binds a DataTable, whose items are
                // DataRowView objects.
                DataRow row = ((DataRowView) _salesPersonListBindingSource.Current).Row;
                // The 0 passed here matches the value that Edit and Delete treat as no selection.
                _selectedSalesPersonId = DBValueToCLRConverter.ToInt(row["SalesPersonId"], 0);
                // Lets bound controls refresh anything that depends on the selection.
                OnPropertyChanged("SelectedSalesPersonId");
			}
		}
		#endregion

		#region Event Handlers

		private void HandleSalesPersonAdded(object sender, GlobalEventArgs e)
		{
			if (_salesPersonList == null) return;
			int id;
            // EventData is read through its text form, so a notice whose data does not parse as an
            // int is ignored.
            if (int.TryParse(e.EventData.ToString(), out id))
            {
                FilterCriteria filter = new FilterCriteria("SalesPersonId = " + id);
                DataSet drSalesPersonList = _salesPersonModel.GetList(listConfig.Columns, filter, null);
                // Merge matches on the primary key set in PrepareList, so a repeat notice for the
                // same id updates the row rather than adding a second one. Before the list is first
                // loaded through the List property the notice is skipped, as that load fetches the
                // row.
                _salesPersonList.Tables[0].Merge(drSalesPersonList.Tables[0]);
            }
		}

		private void HandleSalesPersonUpdated(object sender, GlobalEventArgs e)
		{
            int id;
            if (int.TryParse(e.EventData.ToString(), out id))
            {
                FilterCriteria filter = new FilterCriteria("SalesPersonId = " + id);
                DataSet drSalesPersonList = _salesPersonModel.GetList(listConfig.Columns, filter, null);
                // The primary key set in PrepareList makes Merge overwrite the existing row's
                // values with the refetched ones instead of appending a copy.
                _salesPersonList.Tables[0].Merge(drSalesPersonList.Tables[0]);
            }
		}

		private void HandleSalesPersonDeleted(object sender, GlobalEventArgs e)
		{
			int id;
			if (int.TryParse(e.EventData.ToString(), out id))
			{
			    // Because SalesPersonId is the primary key, Select returns at most one row, so
			    // removing only the first match is enough; an unknown id removes nothing.
			    DataRow[] salesPersonRow = _salesPersonList.Tables[0].Select("SalesPersonId = " + id);
                if (salesPersonRow.Length > 0) _salesPersonList.Tables[0].Rows.Remove(salesPersonRow[0]);
			}
		}

		#endregion

        #region Misc Helpers
        private void PrepareList()
        {
            // The configured columns, criteria and sort order decide which rows and fields are
            // loaded.
            _salesPersonList = _salesPersonModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);

            foreach (DataColumn column in _salesPersonList.Tables[0].Columns)
            {
                // Extended properties carry the configured caption, format and width on each
                // column for the bound grid to read.
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));
                // ForceBoolean is added only to columns the configuration marks as checkbox
                // format.
                if (listConfig.IsCheckboxFormat(column.ColumnName)) Utilities.AddColumnProperty(column, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));
            }

            Utilities.AddTableProperty(_salesPersonList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            // The add and update handlers depend on this key so that Merge can match rows by
            // SalesPersonId.
            Utilities.SetPrimaryKey(_salesPersonList.Tables[0], "SalesPersonId");

            // Assigned last, so the table already carries its column metadata and key when the
            // binding source exposes it.
            _salesPersonListBindingSource.DataSource = _salesPersonList.Tables[0];
        }

        #endregion

		#endregion
    }
}
