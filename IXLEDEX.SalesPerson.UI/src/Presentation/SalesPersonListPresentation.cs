/*
 * Loads the sales-person list from the injected model, shows it through a BindingSource, tracks
 * which row's id is selected, and opens or deletes the selected sales person. The constructor
 * reads the list configuration, and the data is loaded lazily on the first read of List. After
 * that, broker events keep the table current: added or updated ids are fetched one row at a time
 * and merged, deleted ids are removed, and a filter change for this list reloads the whole table.
 * The button-state properties combine authorization with whether the model is centrally managed.
 * OnDispose reverses the constructor's subscriptions and disposes the model.
 */
using System;
using System.Windows.Forms;
using System.Data;

using C1.Win.C1FlexGrid;

using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;

using NPOS.Types.SalesPerson;
using IXLEDEX.SalesPerson.Business;
using VeldeBex.Lists;
using VeldeBex.Lists.Business;
using VeldeBex.Types.Lists;
using VeldeBex.Lists.UI.WinForm.Presenter;
using VeldeBex.Security;
using VeldeBex.Windows.Forms.Composite;


namespace IXLEDEX.SalesPerson.UI.Presentation
{
	/// <summary>
	/// Presentation Model is a BindingSource object that encapsulates all presenter logic in a object,
	/// used by UI
	/// </summary>
	//Use data binding on the presentation model properties and objects to
	//setup the communication between the UI and the model
	public class SalesPersonListPresentation : PresentationModelBase
	{
		//Event raised when a sales person is deleted
		public event EventHandler<GlobalEventArgs> SalesPersonDeleted;

		/// <summary>
		/// Delete calls this after the model delete succeeds. Delete never removes the grid row
		/// itself; the row leaves the table only when HandleSalesPersonDeleted receives a broker
		/// event with this name.
		/// </summary>
		private void OnSalesPersonDeleted(object sender, GlobalEventArgs e)
		{
			if(SalesPersonDeleted != null)
				SalesPersonDeleted(sender, e);
		}

		//Domain Models & private members used by this presentation model

		private ISalesPerson _salesPersonModel;

		/// <summary>
		/// This is null until List is first read. PrepareList replaces it on each filter change,
		/// and all handlers work on its first table.
		/// </summary>
		private DataSet _salesPersonList;

		/// <summary>
		/// The same object is kept for the whole lifetime; PrepareList only swaps its DataSource,
		/// so controls bound to it keep working.
		/// </summary>
		private BindingSource _salesPersonListBindingSource;

		/// <summary>
		/// A value of 0 means no row is selected; Edit and Delete return at once while this is 0 or
		/// below.
		/// </summary>
		private int _selectedSalesPersonId = 0;

		/// <summary>
		/// This holds the configuration named "SalesPersonList": columns, default criteria, sort
		/// order, and per-column captions, formats, checkbox flags and widths. BindToDomainModels
		/// sets it, and List and every handler need it.
		/// </summary>
		private ConfiguredList listConfig;

		/// <summary>
		/// NewFilterCriteria adds this presenter's UI to the view's filter panel, and OnDispose
		/// disposes it.
		/// </summary>
		FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;

		#region Constructors
		public SalesPersonListPresentation(ISalesPerson salesPersonModel) 
		{
			//Set private members into the objects
			this._salesPersonModel = salesPersonModel;

			//Initialize presentation info
			DisplayName = "Sales Persons";

			//Initialize the Binding Sources
			_salesPersonListBindingSource = new BindingSource();
			// Keeps _selectedSalesPersonId in step with the grid's current row.
			_salesPersonListBindingSource.CurrentChanged += new EventHandler(_salesPersonListBindingSource_CurrentChanged);
			
			//Register subscriptions for the events that are raised by other compoenents and needs to be handled in this
			//Presentation Model
			ApplicationEventBroker.Instance.RegisterSubscriber("SalesPersonAdded", new EventHandler<GlobalEventArgs>(HandleSalesPersonAdded));
			ApplicationEventBroker.Instance.RegisterSubscriber("SalesPersonUpdated", new EventHandler<GlobalEventArgs>(HandleSalesPersonUpdated));
			ApplicationEventBroker.Instance.RegisterSubscriber("SalesPersonDeleted", new EventHandler<GlobalEventArgs>(HandleSalesPersonDeleted));
			ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));

			// The short code matches the one HandleFilterCriteriaChanged checks, so only filter
			// changes from this builder reload the list.
			_listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("SalesPersonList");

			//Register publications for the events that have to be raised by this Presentation Model
			ApplicationEventBroker.Instance.RegisterPublisher("SalesPersonDeleted", this, "SalesPersonDeleted");

			//Bind to the domain models provided
			BindToDomainModels();
		
		}
		#endregion

		/// <summary>
		/// Unregistering with new delegate instances works because delegates with the same target
		/// and method compare equal.
		/// </summary>
		protected override void OnDispose()
		{
            // The UI was added to the view's panel, so it is disposed explicitly along with its
            // presenter.
            _listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
			_listFilterCriteriaBuilderManagerPresenter.Dispose();

			//do the un-registrations.
			_salesPersonListBindingSource.CurrentChanged -= new EventHandler(_salesPersonListBindingSource_CurrentChanged);
			_salesPersonListBindingSource = null;

			//Unregister subscriptions for the events that are raised by other components and needs to be handled in this
			//Presentation Model
			ApplicationEventBroker.Instance.UnregisterSubscriber("SalesPersonAdded", new EventHandler<GlobalEventArgs>(HandleSalesPersonAdded));
			ApplicationEventBroker.Instance.UnregisterSubscriber("SalesPersonUpdated", new EventHandler<GlobalEventArgs>(HandleSalesPersonUpdated));
			ApplicationEventBroker.Instance.UnregisterSubscriber("SalesPersonDeleted", new EventHandler<GlobalEventArgs>(HandleSalesPersonDeleted));
			ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));

			//Unregister publications for the events that are raised by this Presentation Model
			ApplicationEventBroker.Instance.UnregisterPublisher("SalesPersonDeleted", this, "SalesPersonDeleted");

			// This runs after the broker handlers are unregistered, so no handler can reach the
			// model once it has been disposed and nulled.
			UnbindFromDomainModels();
			
			//Finally close this presenter
			base.OnDispose();

		}

		#region Presentation Properties

		/// <summary>
		/// The first read loads the table with the configured default criteria and then calls
		/// OnDataBindingChanged so bound views can rebind. It needs listConfig to be set by
		/// BindToDomainModels.
		/// </summary>
		public BindingSource List
		{
			get 
			{                
				if (_salesPersonList == null)
				{
					PrepareList(listConfig.Criteria);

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

		#region Presentation Methods

		public void Add()
		{
			Form window = new Form();
			UserAction action = new VeldeBex.Core.UserAction(UserActions.Create, null);

			// The action override opens the SalesPerson view in create mode with no criteria. The
			// list shows the new row only after HandleSalesPersonAdded runs.
			ViewPart viewPart = VeldeBex.Unity.Instance.Resolve<SalesPerson>(new ParameterOverride("action", action));
			VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).AddView(viewPart, "SalesPersonView");
 			VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).ShowView("SalesPersonView");
		}

		public void Edit()
		{
			if(_selectedSalesPersonId <= 0) return;
			// For example, a selected id of 42 gives the criteria "SalesPersonId = 42", which is
			// passed with the Edit action.
			FilterCriteria criteria = new FilterCriteria("SalesPersonId = " + _selectedSalesPersonId);
			VeldeBex.Core.UserAction action = new VeldeBex.Core.UserAction(UserActions.Edit, criteria);

			ViewPart viewPart = VeldeBex.Unity.Instance.Resolve<SalesPerson>(new ParameterOverride("action", action));
			VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).AddView(viewPart, "SalesPersonView");
 			VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).ShowView("SalesPersonView");
		} 

		public void Delete()
		{
			if(_selectedSalesPersonId <= 0) return;

			// Nothing is deleted unless the user confirms.
			if(!VeldeBex.Windows.Forms.WindowsHelper.ConfirmDelete()) return;

			FilterCriteria criteria = new FilterCriteria("SalesPersonId = " + _selectedSalesPersonId);
			_salesPersonModel.Delete(criteria);

			// The event carries the deleted id, which HandleSalesPersonDeleted parses back with
			// TryParse.
			OnSalesPersonDeleted(this, new GlobalEventArgs(this._selectedSalesPersonId));
		}

		/// <summary>
		/// The view calls this once from its constructor. It loads the builder and docks its UI to
		/// the left of the given panel.
		/// </summary>
		public void NewFilterCriteria(Panel panel)
		{
			_listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
			panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
		}


		#endregion

		#region Presenter Helpers
		//All preparation Methods that help in preparing properties
		//And All handler methods for events

		#region Button State Properties
		public bool SalesPersonListEditingAllowed
		{
			// The list itself is never editable; changes go through the SalesPerson view.
			get { return false; }
		}

		public Boolean AddEnabled
		{
			get 
			{
				// Adding needs create rights and a model that is not centrally managed.
				return AuthorizationRules.CanCreateObject(typeof(SalesPersonModel))
					&& (!_salesPersonModel.IsCentrallyManaged());
			}
		}

		public string EditButtonText
		{
			get 
			{ 
				// Under the same two conditions as Add, the caption reads "&Edit"; otherwise it
				// reads "&View".
				if(AuthorizationRules.CanEditObject(typeof(SalesPersonModel))
					&& (!_salesPersonModel.IsCentrallyManaged()))
					return "&Edit";
				else
					return "&View";
			}
		}

		public Boolean DeleteEnabled
		{
			get 
			{
				return AuthorizationRules.CanDeleteObject(typeof(SalesPersonModel))
					&& (!_salesPersonModel.IsCentrallyManaged());
			}
		}

		#endregion 

		#region Data Binding
		protected override void BindToDomainModels()
		{
			// With a null model, listConfig stays null.
			if(_salesPersonModel == null) return;
			// Only the configuration is read here; loading rows is left to the List getter.
			listConfig = BusinessListConfigReader.GetListConfiguration("SalesPersonList");
		}

		protected override void UnbindFromDomainModels()
		{
			// The null guard makes a second call a no-op.
			if(_salesPersonModel == null) return;
			_salesPersonModel.Dispose();
			_salesPersonModel = null;
                

		}
		#endregion

		#region Event Handling

		private void _salesPersonListBindingSource_CurrentChanged(object sender, EventArgs e)
		{
			if(_salesPersonListBindingSource.Current != null)
			{
				DataRow dr = ((DataRowView)_salesPersonListBindingSource.Current).Row;
				// ToInt falls back to 0, the same value used for "no selection".
				_selectedSalesPersonId = DBValueToCLRConverter.ToInt(dr["SalesPersonId"], 0);
				OnPropertyChanged("SelectedSalesPersonId");
			}
			else if(_selectedSalesPersonId != 0)
			{
				_selectedSalesPersonId = 0;
				OnPropertyChanged("SelectedSalesPersonId");
			}

		}

		private void HandleSalesPersonAdded(object sender, GlobalEventArgs e)
		{
			int SalesPersonId;

			// Event data that does not parse as a number is ignored. For id 42, only the row
			// matching "SalesPersonId = 42" is fetched, with no sort, and merged in.
			if(Int32.TryParse(e.EventData.ToString(), out SalesPersonId))
			{
				FilterCriteria addCriteria = new FilterCriteria("SalesPersonId = " + SalesPersonId);																							
				DataSet ds = _salesPersonModel.GetList(listConfig.Columns, addCriteria, null);                                                                                                       
				// Because PrepareList set SalesPersonId as the primary key, Merge adds the row if
				// it is new and overwrites it if it already exists.
				_salesPersonList.Tables[0].Merge(ds.Tables[0]);

			}
		}

		private void HandleSalesPersonUpdated(object sender, GlobalEventArgs e)
		{
			int SalesPersonId;

			if(Int32.TryParse(e.EventData.ToString(), out SalesPersonId))
			{
				FilterCriteria updatedCriteria = new FilterCriteria("SalesPersonId = " + SalesPersonId);
				DataSet ds  = _salesPersonModel.GetList(listConfig.Columns, updatedCriteria, null);
				// The path is the same as for an add; the primary key makes Merge replace the
				// existing row instead of duplicating it.
				_salesPersonList.Tables[0].Merge(ds.Tables[0]);
			}
		}

		private void HandleSalesPersonDeleted(object sender, GlobalEventArgs e)
		{
			int SalesPersonId;

			if(Int32.TryParse(e.EventData.ToString(), out SalesPersonId))
			{
				// Only the first match is removed; if no row has that id, nothing changes.
				DataRow[] dr = _salesPersonList.Tables[0].Select("SalesPersonId = " + SalesPersonId);
				if(dr.Length > 0)
					_salesPersonList.Tables[0].Rows.Remove(dr[0]);
			}

		}

		private void PrepareList(FilterCriteria criteria)
		{
			// A null criteria falls back to the configured default; otherwise the given filter is
			// used with the configured columns and sort.
			if(criteria == null)
			{
				criteria = listConfig.Criteria;
				_salesPersonList = _salesPersonModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
			}
			else
				_salesPersonList = _salesPersonModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);
			
			// Each column is tagged with the caption, format, checkbox flag and width percentage
			// from the list configuration, for the grid to read.
			foreach(DataColumn dc in _salesPersonList.Tables[0].Columns)
			{
				Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Caption,
					listConfig.GetCaption(dc.ColumnName));
                                      
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Format,
					listConfig.GetFormat(dc.ColumnName));

				if(listConfig.IsCheckboxFormat(dc.ColumnName))
					Utilities.AddColumnProperty(dc, ExtendedColumnProperties.ForceBoolean, true);
                                      
				Utilities.AddColumnProperty(dc, ExtendedColumnProperties.WidthInPercentage,
					listConfig.GetWidth(dc.ColumnName));
			}

			Utilities.AddTableProperty(_salesPersonList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
			// The primary key is what lets the add and update handlers merge by id.
			Utilities.SetPrimaryKey(_salesPersonList.Tables[0], "SalesPersonId");

			// Only the DataSource changes, so the grid bound to this BindingSource shows the new
			// table without rebinding.
			_salesPersonListBindingSource.DataSource = _salesPersonList.Tables[0];
		}
			
		private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
		{
			ListFilterInfo info = (ListFilterInfo)e.EventData;

			// The broker event is shared by all lists, so the short code filters out other lists'
			// changes.
			if(info.ListShortCode == "SalesPersonList") //Only handle filter changes meant for this list
			{
				PrepareList(new FilterCriteria(info.FilterCriteria));
				// The row count is written back into the shared ListFilterInfo so the sender can
				// read it.
				info.RecordCount = _salesPersonList.Tables[0].Rows.Count;
			}
		}
		#endregion
		#endregion
	}
}
