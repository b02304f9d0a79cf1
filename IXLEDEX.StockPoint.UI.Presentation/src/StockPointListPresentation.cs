/*
 * Presentation model for a filterable, read-only list of stock points that a WinForms view binds
 * to through a BindingSource. The rows are loaded on the first read of List, using a list
 * configuration read at construction, and are reloaded when a FilterCriteriaChanged event names
 * the "StockPointList" list. Add, update and delete events from the application event broker
 * change single rows in the cached DataSet instead of reloading it. The binding source's current
 * row sets SelectedStockPointId, which Edit and Delete read. OnDispose undoes the broker
 * registrations made in the constructor and disposes the model.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.EventBroker;
using VeldeBex.Security;
using VeldeBex.Lists.UI.WinForm.Presenter;
using VeldeBex.Lists.Business;
using NPOS.Types.StockPoint;
using NPOS.Types;

namespace IXLEDEX.StockPoint.UI.Presentation
{
	public class StockPointListPresentation : PresentationModelBase
	{
		private IStockPointModel _stockPointModel;
		/// <summary>
		/// Result of the last GetList call. It stays null until List is first read, and the add,
		/// update and delete handlers index straight into its first table.
		/// </summary>
		private DataSet _stockPointList;
		private BindingSource _stockPointListBindingSource;

		/// <summary>
		/// Id of the row under the binding source's cursor, or 0 when no row is current. Edit and
		/// Delete return early while it is 0 or less.
		/// </summary>
		private int _selectedStockPointId;

		/// <summary>
		/// Columns, default criteria, sort order and display settings for "StockPointList".
		/// BindToDomainModels fills it, and it stays null if the constructor was given a null
		/// model.
		/// </summary>
		private ConfiguredList listConfig;
		/// <summary>
		/// List Filter Builder Manager Presenter
		/// </summary>
		private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter = null;

		/// <summary>
		/// The constructor makes this event the broker publisher for "StockPointDeleted", a topic
		/// this class also subscribes to through HandleStockPointDeleted.
		/// </summary>
		public event EventHandler<GlobalEventArgs> StockPointDeleted;
		private void OnStockPointDeleted(object sender, GlobalEventArgs e)
		{
			if (StockPointDeleted != null)
				StockPointDeleted(sender, e);

		}

		/// <summary>
		/// The binding source and its CurrentChanged handler are set up before BindToDomainModels
		/// reads the list configuration. No rows are fetched here; the first read of List does
		/// that.
		/// </summary>
		public StockPointListPresentation(IStockPointModel stockPointModel)
		{
			_stockPointModel = stockPointModel;
			DisplayName = "Stock Points";

			_stockPointListBindingSource = new BindingSource();
			_stockPointListBindingSource.CurrentChanged += new EventHandler(_stockPointListBindingSource_CurrentChanged);

			ApplicationEventBroker.Instance.RegisterSubscriber("StockPointAdded", new EventHandler<GlobalEventArgs>(HandleStockPointAdded));
			ApplicationEventBroker.Instance.RegisterSubscriber("StockPointUpdated", new EventHandler<GlobalEventArgs>(HandleStockPointUpdated));
			ApplicationEventBroker.Instance.RegisterSubscriber("StockPointDeleted", new EventHandler<GlobalEventArgs>(HandleStockPointDeleted));

			ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(this.HandleFilterCriteriaChanged));

			_listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("StockPointList");

			ApplicationEventBroker.Instance.RegisterPublisher("StockPointDeleted", this, "StockPointDeleted");

			this.BindToDomainModels();
		}

		/// <summary>
		/// The CurrentChanged removal works with a newly built delegate because delegates compare
		/// equal by target and method. UnbindFromDomainModels disposes the model, so this instance
		/// can't query it afterwards.
		/// </summary>
		protected override void OnDispose()
		{
			_stockPointListBindingSource.CurrentChanged -= new EventHandler(_stockPointListBindingSource_CurrentChanged);
			_stockPointListBindingSource = null;

			ApplicationEventBroker.Instance.UnregisterSubscriber("StockPointAdded", new EventHandler<GlobalEventArgs>(HandleStockPointAdded));
			ApplicationEventBroker.Instance.UnregisterSubscriber("StockPointUpdated", new EventHandler<GlobalEventArgs>(HandleStockPointUpdated));
			ApplicationEventBroker.Instance.UnregisterSubscriber("StockPointDeleted", new EventHandler<GlobalEventArgs>(HandleStockPointDeleted));

			ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(this.HandleFilterCriteriaChanged));

			ApplicationEventBroker.Instance.UnregisterPublisher("StockPointDeleted", this, "StockPointDeleted");

			this.UnbindFromDomainModels();
			base.OnDispose();
		}

		#region UI Properties

		public BindingSource List
		{
			get
			{
				// The first read fetches with the configured default criteria and raises the
				// binding-changed notification. Later reads return the same binding source, and
				// PrepareList swaps its data source when a filter changes.
				if (_stockPointList == null)
				{
					PrepareList(listConfig.Criteria);
					OnDataBindingChanged();
				}
				return _stockPointListBindingSource;
			}
		}

		public int SelectedStockPointId
		{
			get { return _selectedStockPointId; }
			private set
			{
				_selectedStockPointId = value;
				OnPropertyChanged("SelectedStockPointId");
			}
		}

		#endregion


		#region Actionable methods

		/// <summary>
		/// Opens the detail view in create mode. The view is resolved from the Unity container with
		/// the action passed as its "action" constructor parameter, then added to and shown in the
		/// root window region as "StockPointView".
		/// </summary>
		public void Add()
		{
			var parametersDialog = new Form();
			//Create new user action
			var action = new UserAction(UserActions.Create, null);
			var view = VeldeBex.Unity.Instance.Resolve<StockPointUI>(new ParameterOverride("action", action));

			VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).AddView(view, "StockPointView");
			VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).ShowView("StockPointView");
		}

		public void Edit()
		{
			if (_selectedStockPointId <= 0)
				return;

			//Create filter criteria and user action
			var filterCriteria = new FilterCriteria("StockPointId = " + _selectedStockPointId);
			var action = new UserAction(UserActions.Edit, filterCriteria);

			var view = VeldeBex.Unity.Instance.Resolve<StockPointUI>(new ParameterOverride("action", action));

			VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).AddView(view, "StockPointView");
			VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).ShowView("StockPointView");
		}

		/// <summary>
		/// Deletes through the model only after the user confirms, then raises StockPointDeleted
		/// with the id. Nothing is deleted or raised if no row is selected or the user declines.
		/// </summary>
		public void Delete()
		{
			if (_selectedStockPointId <= 0)
				return;

			if (!VeldeBex.Windows.Forms.WindowsHelper.ConfirmDelete())
				return;

			var filterCriteria = new FilterCriteria("StockPointId = " + _selectedStockPointId);

			_stockPointModel.Delete(filterCriteria);

			OnStockPointDeleted(this, new GlobalEventArgs(_selectedStockPointId));
		}

		/// <summary>
		/// Loads the filter builder control for "StockPointList" and docks it on the left of the
		/// given panel. The criteria built there arrive later through HandleFilterCriteriaChanged.
		/// </summary>
		public void NewFilterCriteria(Panel panel)
		{
			//Load control
			this._listFilterCriteriaBuilderManagerPresenter.Load();

			this._listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;

			panel.Controls.Add(this._listFilterCriteriaBuilderManagerPresenter.UI);
		}

		#endregion


		#region Security

		public bool AddEnabled
		{
			get
			{
				return AuthorizationRules.CanCreateObject(typeof(IXLEDEX.StockPoint.Business.StockPointModel));
			}
		}

		/// <summary>
		/// Users without edit rights still open the detail view, but the button reads "View". The
		/// ampersand marks the access-key letter.
		/// </summary>
		public string EditButtonText
		{
			get
			{
				return AuthorizationRules.CanEditObject(typeof(IXLEDEX.StockPoint.Business.StockPointModel)) ? "&Edit" : "&View";
			}
		}

		public bool DeleteEnabled
		{
			get
			{
				return AuthorizationRules.CanDeleteObject(typeof(IXLEDEX.StockPoint.Business.StockPointModel));
			}
		}

		#endregion


		#region Framework code

		/// <summary>
		/// Only reads the list configuration, and is skipped entirely when no model was supplied.
		/// </summary>
		protected override void BindToDomainModels()
		{
			if (_stockPointModel == null)
				return;

			this.listConfig = BusinessListConfigReader.GetListConfiguration("StockPointList");
		}

		/// <summary>
		/// Disposes the model and drops the reference; after this no further calls to the model are
		/// possible.
		/// </summary>
		protected override void UnbindFromDomainModels()
		{
			if (_stockPointModel == null)
				return;

			_stockPointModel.Dispose();
			_stockPointModel = null;
		}

		#endregion


		#region Internals

		/// <summary>
		/// Keeps SelectedStockPointId in step with the grid cursor. Current is a DataRowView
		/// because the data source is a DataTable, and the converter is given 0 as its fallback
		/// value.
		/// </summary>
		private void _stockPointListBindingSource_CurrentChanged(object sender, EventArgs e)
		{
			if (_stockPointListBindingSource.Current == null)
			{
				SelectedStockPointId = 0;
				return;
			}

			var row = ((DataRowView)_stockPointListBindingSource.Current).Row;

			SelectedStockPointId = DBValueToCLRConverter.ToInt(row["StockPointId"], 0);
		}

		/// <summary>
		/// Fetches only the added row, using the configured columns, and merges it into the cached
		/// table. Event data that doesn't parse as an int is ignored.
		/// </summary>
		private void HandleStockPointAdded(object sender, GlobalEventArgs e)
		{
			int id;
			if (Int32.TryParse(e.EventData.ToString(), out id))
			{
				FilterCriteria filterCriteria = new FilterCriteria("StockPointId = " + id);
				var ds = _stockPointModel.GetList(listConfig.Columns, filterCriteria, null);

				_stockPointList.Tables[0].Merge(ds.Tables[0]);
			}
		}

		/// <summary>
		/// Same query as HandleStockPointAdded. Because PrepareList sets StockPointId as the key,
		/// Merge updates the matching existing row instead of adding a second one.
		/// </summary>
		private void HandleStockPointUpdated(object sender, GlobalEventArgs e)
		{
			int id;
			if (Int32.TryParse(e.EventData.ToString(), out id))
			{
				FilterCriteria filterCriteria = new FilterCriteria("StockPointId = " + id);
				var ds = _stockPointModel.GetList(listConfig.Columns, filterCriteria, null);

				_stockPointList.Tables[0].Merge(ds.Tables[0]);
			}
		}

		/// <summary>
		/// Removes the first row with that id. If the row isn't in the current, possibly filtered,
		/// list, nothing changes.
		/// </summary>
		private void HandleStockPointDeleted(object sender, GlobalEventArgs e)
		{
			int id;
			if (Int32.TryParse(e.EventData.ToString(), out id))
			{
				var row = this._stockPointList.Tables[0].Select("StockPointId = " + id);
				if (row.Length > 0)
					this._stockPointList.Tables[0].Rows.Remove(row[0]);
			}
		}

		/// <summary>
		/// A null criteria falls back to the configured default, and both paths take columns and
		/// sort order from listConfig. Each column then gets caption, format, checkbox and width
		/// metadata for the grid. The table is marked read-only and keyed on StockPointId before it
		/// becomes the binding source's data source.
		/// </summary>
		private void PrepareList(FilterCriteria criteria)
		{
			if (criteria == null)
			{
				criteria = this.listConfig.Criteria;
				this._stockPointList = _stockPointModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
			}
			else
				_stockPointList = _stockPointModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);


			//Extended Properties for DataSet
			foreach (DataColumn column in _stockPointList.Tables[0].Columns)
			{
				Utilities.AddColumnProperty(column, ExtendedColumnProperties.Caption, this.listConfig.GetCaption(column.ColumnName));

				Utilities.AddColumnProperty(column, ExtendedColumnProperties.Format, this.listConfig.GetFormat(column.ColumnName));

				// Only checkbox-format columns get ForceBoolean; all other columns carry no such
				// property.
				if (this.listConfig.IsCheckboxFormat(column.ColumnName))
					Utilities.AddColumnProperty(column, ExtendedColumnProperties.ForceBoolean, true);

				Utilities.AddColumnProperty(column, ExtendedColumnProperties.WidthInPercentage, this.listConfig.GetWidth(column.ColumnName));
			}

			Utilities.AddTableProperty(_stockPointList.Tables[0], ExtendedTableProperties.ReadOnly, true);
			Utilities.AddTableProperty(_stockPointList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');

			Utilities.SetPrimaryKey(_stockPointList.Tables[0], "StockPointId");

			_stockPointListBindingSource.DataSource = _stockPointList.Tables[0];

			return;
		}

		/// <summary>
		/// Other lists publish on the same topic, so only events for "StockPointList" reload this
		/// list. The resulting row count is written back onto the ListFilterInfo object the sender
		/// passed in.
		/// </summary>
		private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
		{
			ListFilterInfo listFilterInfo = (ListFilterInfo)e.EventData;

			if (listFilterInfo.ListShortCode == "StockPointList")
			{
				this.PrepareList(new FilterCriteria(listFilterInfo.FilterCriteria));
				listFilterInfo.RecordCount = _stockPointList.Tables[0].Rows.Count;
			}

		}

		#endregion
	}
}
